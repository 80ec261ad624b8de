using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text.RegularExpressions;
using System.Timers;
using Microsoft.Win32;
using RObjects;

public sealed partial class LicenseCacheService
{
    // Where the monitor process finds RemoteActionObject: ipc://LorveViaMonitor/RemoteActionObject
    internal const string MonitorPortName = "LorveViaMonitor";
    internal const string MonitorObjectName = "RemoteActionObject";

    private IpcServerChannel monitorChannel;
    private RemoteActionObject monitorObject;

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.eventLog1 = new System.Diagnostics.EventLog();
        ((ISupportInitialize)(this.eventLog1)).BeginInit();
        this.ServiceName = "Lorvevia Service";
        ((ISupportInitialize)(this.eventLog1)).EndInit();
    }

    /// <summary>
    /// Appends a dated line to the service's log in the fallback folder; logging never stops the
    /// service.
    /// </summary>
    private void Logger(string message)
    {
        try
        {
            Directory.CreateDirectory(fallbackFolder);
            File.AppendAllText(Path.Combine(fallbackFolder, "LicenseCacheService.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + Environment.NewLine);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The service's arguments as the service manager keeps them: what follows the program in the
    /// ImagePath of the service's key.
    /// </summary>
    private void readRegistry()
    {
        string imagePath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + ServiceName, "ImagePath", null) as string;
        commandList = imagePath == null ? null : Regex.Matches(imagePath, "\"[^\"]*\"|\\S+").Cast<Match>().Skip(1).Select(m => m.Value.Trim('"')).ToArray();
    }

    /// <summary>
    /// Publishes RemoteActionObject over IPC, so the monitor process can hand its messages and
    /// licence list to this service.
    /// </summary>
    private void StartMonitor()
    {
        monitorChannel = new IpcServerChannel(MonitorPortName);
        ChannelServices.RegisterChannel(monitorChannel, false);
        monitorObject = new RemoteActionObject();
        RemotingServices.Marshal(monitorObject, MonitorObjectName);
        Logger("Monitor endpoint: ipc://" + MonitorPortName + "/" + MonitorObjectName);
    }

    private void StopMonitor()
    {
        if (monitorChannel != null)
        {
            RemotingServices.Disconnect(monitorObject);
            ChannelServices.UnregisterChannel(monitorChannel);
            monitorChannel = null;
            Logger("Monitor endpoint withdrawn");
        }
    }

    /// <summary>
    /// Records the service's state: the notifier's and the licence list last received.
    /// </summary>
    private void RefreshState()
    {
        string licences = lics == null ? "no licence list" : lics.Count + " licence(s): " + String.Join(", ", lics.Select(l => l.swid + (l.timelimited ? " expires " + l.expires : string.Empty)).ToArray());
        Logger("State: " + (licReq.isValidNotifier() ? "notifier valid" : "degraded mode") + ", " + licences);
    }

    /// <summary>
    /// Commands 128 and 129: the restart timer reloads the service's work.
    /// </summary>
    private void ScheduleReload()
    {
        Logger("Reload scheduled by command " + commandId);
        reStartService.Start();
    }

    /// <summary>
    /// Fires once after a licence list arrived or a reload was asked: a reload restarts the monitor
    /// (which reports anew); either way the state is recorded.
    /// </summary>
    private void OnReStartService(object sender, ElapsedEventArgs e)
    {
        reStartService.Stop();
        if (commandId != 0)
        {
            Logger("Reloading");
            StopMonitor();
            OnStart(commandList);
        }
        RefreshState();
    }
}
