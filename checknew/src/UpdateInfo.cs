/*
 * Splits a server version line on the configured delimiter into a version, a date and a download
 * URI.
 */
using System;

internal sealed class UpdateInfo
{
    #region private members

    private Version version;
    private Uri url;
    private DateTime date;
    #endregion

    #region constructor
    public UpdateInfo(string versionInfo)
    {
        // Null input leaves every field at its default.
        if( versionInfo == null )
        {
            return;
        }
        // Failures are swallowed: "1.2|bad|x" keeps Version but leaves Date at DateTime.MinValue
        // and Url null.
        try
        {
            string[] chunks = versionInfo.Split(checknew.Properties.Settings.Default.serverVersionDelimiter.ToCharArray());
            this.version = new Version(chunks[0].ToLower());
            this.date = Convert.ToDateTime(chunks[1], System.Globalization.CultureInfo.InvariantCulture );
            this.url = new Uri(chunks[2]);
        }
        catch { }
    }

    #endregion

    public Version Version
    {
        get { return version; }
    }

    public Uri Url
    {
        get { return url; }
    }

    public DateTime Date
    {
        get { return date; }
    }
}
