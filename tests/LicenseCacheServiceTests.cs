/*
 * Drives LicenseCacheService in process by invoking its OnStart, OnStop and OnCustomCommand
 * through reflection and reading its private fields. The monitor's calls are made over IPC to the
 * RemoteActionObject that the service publishes. The constructor points the notifier's install
 * path in the registry at an empty temporary folder, so the notifier is missing unless a test
 * copies RObjects.dll there. Effects are observed in private fields, in the service's fallback log
 * file and in the event log. WaitFor polls for results that the service's timers produce later.
 * Tests that start the service call OnStop in finally, so the endpoint is free for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using Microsoft.Win32;
using RObjects;
using Xunit;

/// <summary>
/// The licence cache service through its own OnStart, OnStop and OnCustomCommand, with the monitor's
/// side played through RemoteActionObject over IPC.
/// </summary>
[Collection("registry")]
public class LicenseCacheServiceTests
{
    readonly string notifierFolder = Programs.Temp("notifier");

    public LicenseCacheServiceTests()
    {
        Programs.Prepare();
        Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LorveVia", "InstallPath", notifierFolder);
    }

    /// <summary>
    /// Searches public and non-public instance members, so protected lifecycle methods and private
    /// fields are both reachable. A wrong name yields null and then a NullReferenceException.
    /// </summary>
    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    static string Log(LicenseCacheService service)
    {
        // The log lives in the service's fallbackFolder. A missing file reads as empty, so a
        // Contains check fails instead of throwing.
        string file = Path.Combine((string)Field(service, "fallbackFolder"), "LicenseCacheService.log");
        return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
    }

    static string[] EventLogMessages()
    {
        return new EventLog("LorveVia").Entries.Cast<EventLogEntry>().Select(e => e.Message).ToArray();
    }

    static RemoteActionObject Monitor()
    {
        // GetObject only builds a proxy and connects at the first call, which is why the call
        // after OnStop throws there.
        return (RemoteActionObject)Activator.GetObject(typeof(RemoteActionObject), "ipc://LorveViaMonitor/RemoteActionObject");
    }

    /// <summary>
    /// Polls every 100 ms for about 10 seconds, then asserts once more, so a condition that never
    /// holds fails the test.
    /// </summary>
    static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++) System.Threading.Thread.Sleep(100);
        Assert.True(condition());
    }

    [Fact]
    public void MonitorsLicenceListReachesTheServiceUntilItStops()
    {
        var service = new LicenseCacheService();
        // OnStart takes its arguments as one string array, so the empty array is wrapped to keep
        // params from spreading it.
        Call(service, "OnStart", new object[] { new string[0] });
        try
        {
            // Published without a lease, so a monitor that reports after remoting's idle minutes is still heard.
            Assert.Null(RemotingServices.GetLifetimeService((MarshalByRefObject)Field(service, "monitorObject")));
            Monitor().SetMessage("hello from the monitor");
            Monitor().SetLicenseResult(new List<LicInfo> { new LicInfo { swid = "PRON-TEST", timelimited = true, expires = "2001-01-01" } });

            var timer = (System.Timers.Timer)Field(service, "reStartService");
            // The list is stored as soon as SetLicenseResult returns. The log line appears only
            // after the restart timer has fired.
            Assert.Equal("PRON-TEST", ((List<LicInfo>)Field(service, "lics")).Single().swid);
            // The restart timer fires once, 500 ms later, and records the list.
            WaitFor(() => !timer.Enabled);
            Assert.Contains("1 licence(s): PRON-TEST expires 2001-01-01", Log(service));
            Assert.Contains("Received message : hello from the monitor", EventLogMessages());
        }
        finally
        {
            Call(service, "OnStop");
        }
        // After OnStop the IPC endpoint is gone, so a call through a fresh proxy throws
        // RemotingException.
        Assert.Throws<RemotingException>(() => Monitor().SetMessage("after the stop"));
    }

    [Fact]
    public void CustomCommandsReloadAndOthersAreRefused()
    {
        var service = new LicenseCacheService();
        Call(service, "OnStart", new object[] { new string[0] });
        try
        {
            // Command 129 is accepted and held in commandId until the reload finishes and sets it
            // back to 0.
            Call(service, "OnCustomCommand", 129);
            Assert.Equal(129, Field(service, "commandId"));
            // The reload restarts the monitor endpoint, which ends the command.
            WaitFor(() => (int)Field(service, "commandId") == 0);
            Assert.Contains("Reloading", Log(service));
            Monitor().SetMessage("reachable after the reload");

            // Command 131 is not accepted, and its only trace is the event log entry.
            Call(service, "OnCustomCommand", 131);
            Assert.Contains("131 is an invalid Service command!", EventLogMessages());
        }
        finally
        {
            Call(service, "OnStop");
        }
    }

    [Fact]
    public void MissingOrUnsignedNotifierMeansDegradedMode()
    {
        var missing = new LicenseCacheService();
        // With no RObjects.dll in the notifier folder, the check fails and the retry timer is
        // running.
        object checker = Field(missing, "licReq");
        Assert.False((bool)Call(checker, "isValidNotifier"));
        Assert.True(((System.Timers.Timer)Field(checker, "retryTimer")).Enabled);
        Assert.Contains("Automated Installation Notifier does not exists or is expired on " + notifierFolder + ", and runs in degraded mode starting from now on", EventLogMessages());

        // Once the library is copied the notifier loads but is reported as expired. The check
        // still fails, yet unlike the missing case the retry timer is not running.
        File.Copy(Path.Combine(Programs.Bin, "RObjects.dll"), Path.Combine(notifierFolder, "RObjects.dll"));
        object present = Field(new LicenseCacheService(), "licReq");
        Assert.True((bool)Field(present, "notifierLoaded"));
        Assert.True((bool)Field(present, "expired"));
        Assert.False((bool)Call(present, "isValidNotifier"));
        Assert.False(((System.Timers.Timer)Field(present, "retryTimer")).Enabled);
    }
}
