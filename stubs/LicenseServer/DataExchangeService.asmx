<%@ WebService Language="C#" Class="DataExchangeService" %>
// STAND-IN, not the licence server: the product's licence server is outside this repository. This web
// service answers the operations the activation tool's SOAP proxy calls, and always refuses: it is
// reachable (CheckConnection), but every licence operation answers ResultValue=false with the error
// codes (Pridelio.Shared.ErrorCodes) that fit the request. It never hands out a licence.
// Hosted on 127.0.0.1 by stubs/LicenseServerHost (ASP.NET's own runtime): mono bin/LicenseServerHost.exe PORT stubs/LicenseServer
using System.Web.Services;

[WebService(Namespace = "http://pridelio.com/DataExchangeService/")]
public class DataExchangeService : WebService
{
    [WebMethod]
    public LicensesResult CheckConnection(string clientLangId, string certificate)
    {
        return new LicensesResult { ResultValue = true, Licenses = new LicenseData[0] };
    }

    [WebMethod]
    public LicensesResult Activate(string clientLangId, string certificate, string token, string mid)
    {
        return RefuseToken(token);
    }

    [WebMethod]
    public LicensesResult Reactivate(string clientLangId, string certificate, string token, string mid)
    {
        return RefuseToken(token);
    }

    [WebMethod]
    public LicensesResult GetInstallationId(string clientLangId, string certificate, string token, string mid)
    {
        return RefuseToken(token);
    }

    [WebMethod]
    public LicensesResult Bind(string clientLangId, string certificate, string token, string mid, int installationId, string[] swids)
    {
        return RefuseToken(token);
    }

    [WebMethod]
    public LicensesResult Cancel(string clientLangId, string certificate, string token, string mid)
    {
        return RefuseToken(token);
    }

    /// <summary>No installation of this machine is known here: 2/201.</summary>
    [WebMethod]
    public LicensesResult GetAll(string clientLangId, string certificate, string mid, string[] swids)
    {
        return Refuse(2, 201, "No installation is registered for this machine.");
    }

    [WebMethod]
    public LicensesResult CancelAll(string clientLangId, string certificate, string mid, string[] swids)
    {
        return Refuse(2, 201, "No installation is registered for this machine.");
    }

    /// <summary>An empty token is 1/102; any other token is unknown here, 1/101.</summary>
    static LicensesResult RefuseToken(string token)
    {
        return string.IsNullOrEmpty(token)
            ? Refuse(1, 102, "The token is empty.")
            : Refuse(1, 101, "The token does not exist.");
    }

    static LicensesResult Refuse(int code, int subCode, string message)
    {
        return new LicensesResult { ResultValue = false, ErrorCode = code, ErrorSubCode = subCode, ErrorMessage = message };
    }
}

public class LicensesResult
{
    public bool ResultValue;
    public int ErrorCode;
    public int ErrorSubCode;
    public string ErrorMessage;
    public LicenseData[] Licenses;
}

public class LicenseData
{
    public string License;
    public int InstallationID;
}
