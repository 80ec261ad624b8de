/*
 * Builds error messages from the errormessage command, a status and a description. It reads status
 * and body back by splitting a message on '¤' into at most two parts, so a body may itself contain
 * '¤'.
 */
using System;
using System.Linq;

public sealed class StatusText
{
    public StatusText() { }
    public static String BuildErrorMessage(Pronounce.status status, String description)
    {
        return Pronounce.cmd.errormessage + StringTable.lc(471806255) + status + StringTable.lc(471798720) + description;
    }

    public static Pronounce.status ParseStatus(String errormessage)
    {
        String[] tokens = errormessage.Split(new char[] { '¤' }, 2);
        String inputstatus = tokens[0];
        Pronounce.status status;

        try
        {
            status = (Pronounce.status)Enum.Parse(typeof(Pronounce.status), inputstatus);
        }
        catch
        {
            // Input that does not parse, such as an unknown status name, yields errgeneric.
            status = Pronounce.status.errgeneric;
        }

        return status;
    }

    public static String GetMessageBody(String errormessage)
    {
        String[] tokens = errormessage.Split(new char[] { '¤' }, 2);
        // Without a '¤' there is no second part, and the body is empty.
        String description = tokens.Count() > 1 ? tokens[1] : String.Empty;

        return description;
    }
}
