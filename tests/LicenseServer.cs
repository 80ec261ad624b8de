using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using Pridelio.ActivationTool.Core;

/// <summary>
/// The licence-server stand-in (stubs/LicenseServer) served on a free port of 127.0.0.1 for the
/// tests, with the activation tool's settings that point at it and at temporary folders.
/// </summary>
sealed class LicenseServer : IDisposable
{
    readonly Process host;
    public readonly NameValueCollection Settings = new NameValueCollection();

    public LicenseServer()
    {
        Programs.Prepare();
        int port = HttpFiles.FreePort();
        host = Programs.Start("LicenseServerHost.exe", port + " \"" + Path.Combine(Programs.Bin, "..", "stubs", "LicenseServer") + "\"");
        string data = Programs.Temp("data");
        Settings["DataExchangeServiceUrl"] = "http://127.0.0.1:" + port + "/DataExchangeService.asmx";
        Settings["LicensesFolder"] = Path.Combine(data, "Licenses");
        Settings["InstallationsFile"] = Path.Combine(data, "Installations", "installations.xml");
        Settings["port"] = port.ToString();
        var service = new ServiceHelper(new ConfigurationHelper(Settings));
        for (int i = 0; i < 100 && !service.CheckConnection(); i++) System.Threading.Thread.Sleep(200);
    }

    public void Dispose()
    {
        if (!host.HasExited) host.Kill();
        host.WaitForExit();
    }
}
