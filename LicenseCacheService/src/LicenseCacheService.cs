/*
 * Runs as a Windows service. The constructor sets up the event log, a restart timer and a license
 * checker. OnStart reads the registry, starts the monitor, attaches this instance to the cache and
 * launches a companion executable from the service's own folder. Custom commands 128 and 129
 * schedule a reload. License results arrive through LicenseResult, which starts the restart timer.
 * Shutdown sets isStopping and then goes through Stop, so OnStop still runs.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Timers;
using RObjects;
using Microsoft.Win32;
using System.Net.NetworkInformation;

public sealed partial class LicenseCacheService : ServiceBase, IServiceSharedAction
{
    /// <summary>
    /// The executable is looked up next to the service's entry assembly and started with these
    /// arguments.
    /// </summary>
    public string processFileName = "VbMonitor.exe";
    public string processArguments = " -service";

    /// <summary>
    /// Set only by OnShutdown, so OnStop can tell an OS shutdown from a direct stop request.
    /// </summary>
    bool isStopping = false;

    // SharedActions
    private List<LicInfo> lics;

    // error reporting
    private EventLog eventLog1;
    // service command list
    private string[] commandList;
    // fallback folder
    string fallbackFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+@"\VMonitor";
    // staging folder
    string stagingFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\VMonitorStaging", "STAGING_PREFIX" + Path.GetRandomFileName());
    List<string> stagingFiles = new List<string>();
    // timer used for "loop" which restarts service
    System.Timers.Timer reStartService;

    int commandId = 0;
    System.Resources.ResourceManager rm = ResourceStrings.ResourceManager;
    bool doNotStop;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Windows only accepts custom service commands from 128 to 255, so the numbering starts at
    /// 128. The members that follow take the values 129 to 133.
    /// </summary>
    public enum ServiceCommands
    {
        LorveViaReload = 128,
        LorveViaReloadNow,
        LorveViaSplunkStart,
        LorveViaSplunkStop,
        LorveViaSplunkRestart,
        LorveViaSplunkTask
    }

    #region construction
    public LicenseCacheService()
    {
        InitializeComponent();
        this.CanStop = true;
        this.CanShutdown = true;
        this.CanPauseAndContinue = false;
        this.CanHandlePowerEvent = false;
        this.CanHandleSessionChangeEvent = false;

        // A missing value yields the default 0, and a missing key yields null, which ?? maps to 0.
        // Any nonzero DWORD, for example 1, sets doNotStop to true.
        doNotStop = (((int?)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LorveVia", "DONOTSTOP", 0)) ?? 0) != 0;
        // Setup ErrorManager
        if (!System.Diagnostics.EventLog.SourceExists("TelnoLio"))
        {
            System.Diagnostics.EventLog.CreateEventSource("TelnoLio", "LorveVia");
        }
        eventLog1.Source = "TelnoLio";
        eventLog1.Log = "LorveVia";

        // Logging starts only after the source and log are set, so every entry lands in the
        // LorveVia log.
        Logger("creating : ");

        // create reStart timer
        this.reStartService = new System.Timers.Timer(500);
        // The timer stays disabled until LicenseResult starts it. Because AutoReset defaults to
        // true, OnReStartService then fires every 500 ms on a pool thread until something disables
        // it.
        this.reStartService.Elapsed += new ElapsedEventHandler(this.OnReStartService);

        // License Request
        licReq = new LicenseChecker();
        // An invalid notifier does not stop construction; the service only records that it runs
        // degraded.
        if (!licReq.isValidNotifier())
        {
            eventLog1.WriteEntry("Automated Installation Notifier does not exists or is expired on " + licReq.GetInstallPath() + ", and runs in degraded mode starting from now on");
        }
        RefreshState();
    }
    #endregion

    protected override void OnStart(string[] args)
    {
        Logger("Starting Service");
        // initialized command ID
        commandId = 0;
        // read registry
        readRegistry();


        // debugging
        eventLog1.WriteEntry(string.Format("Service was started with {0} args : {1}", commandList != null ? commandList.Length : 0, commandList != null ? String.Join(",", commandList) : "<NULL>"));
        Logger(string.Format("Service was started with {0} args", commandList != null ? commandList.Length : 0));

        // Start script
        StartMonitor();

        RObjects.Cache.Attach(this);


        // Start vMonitor Process
        try
        {
            // Location is the file path of the entry assembly, so Parent is the folder that holds
            // it; for example, C:\App\svc.exe gives C:\App.
            DirectoryInfo folder = new DirectoryInfo(System.Reflection.Assembly.GetEntryAssembly().Location).Parent;
            eventLog1.WriteEntry("Starting : " + Path.Combine(folder.FullName, processFileName));
            Logger("Starting : " + Path.Combine(folder.FullName, processFileName));
            Process.Start(Path.Combine(folder.FullName, processFileName), processArguments);
        }
        catch (Exception ex) 
        {
            eventLog1.WriteEntry(ex.Message);
            Logger("Error Starting Service: " + ex.Message);
        }
        
        base.OnStart(args);
    }
    protected override void OnStop()
    {
        Logger("Stop called by OS");
        // After a shutdown isStopping is true, and this entry is skipped.
        if (!isStopping)
        {
            eventLog1.WriteEntry("Stop called by OS. Continuing!");
        }

        StopMonitor();
        RefreshState();

        base.OnStop();
    }
    protected override void OnShutdown()
    {
        Logger("Shutdown called by OS. Ignoring DONOTSTOP!");
        isStopping = true;


        // Stop goes through the service controller path that calls OnStop, so the monitor is
        // stopped and the state is refreshed on shutdown too.
        Stop();
        base.OnShutdown();
    }
    protected override void OnCustomCommand(int command)
    {
        base.OnCustomCommand(command);
        eventLog1.WriteEntry("Processing Service command : " + command.ToString());
        // Both reload commands take the same path and record the command in commandId. Any other
        // value, including the remaining enum members, is logged as invalid and otherwise ignored.
        switch ((ServiceCommands)command)
        {
            case ServiceCommands.LorveViaReload:
                commandId = command;
                ScheduleReload();
                return;
            case ServiceCommands.LorveViaReloadNow:
                commandId = command;
                ScheduleReload();
                return;
            default:
                eventLog1.WriteEntry(command.ToString() + " is an invalid Service command!");
                break;
        }
    }
    public void LicenseResult(List<LicInfo> list)
    {
        lics = list;
        // lics is written on the caller's thread and is then visible to the timer handler, which
        // runs on a pool thread.
        reStartService.Enabled = true;
        reStartService.Start();
    }
    public void RemoteMessage(string message)
    {
        Logger("Received message : " + message);
        eventLog1.WriteEntry("Received message : " + message);
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) { components.Dispose(); }
        base.Dispose(disposing);
    }
    LicenseChecker licReq;
}
