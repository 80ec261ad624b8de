// STAND-IN, not the product's monitor: VbMonitor.exe is outside this repository. The licence cache
// service starts it from its own folder with -service; this stand-in reports to the service through
// RObjects' RemoteActionObject (ipc://LorveViaMonitor/RemoteActionObject): a message that it started,
// then the licence list it reads from the licence keys under HKLM SOFTWARE\Pridelio\Licenses\Common
// (one subkey a licence, named by its SWID; its "expires" value, where present, makes it time-limited).
// It fills only what the service reads of each LicInfo: swid, timelimited and expires.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Microsoft.Win32;
using RObjects;

public static class VbMonitor
{
    public static int Main(string[] args)
    {
        ChannelServices.RegisterChannel(new IpcClientChannel("VbMonitor" + Guid.NewGuid(), new BinaryClientFormatterSinkProvider()), false);
        var service = (RemoteActionObject)Activator.GetObject(typeof(RemoteActionObject), "ipc://LorveViaMonitor/RemoteActionObject");
        service.SetMessage("VbMonitor started with " + String.Join(" ", args));
        service.SetLicenseResult(ReadLicences());
        return 0;
    }

    static List<LicInfo> ReadLicences()
    {
        var licences = new List<LicInfo>();
        using (RegistryKey common = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pridelio\Licenses\Common"))
        {
            if (common == null) return licences;
            foreach (string swid in common.GetSubKeyNames())
            {
                using (RegistryKey key = common.OpenSubKey(swid))
                {
                    var licence = new LicInfo { swid = swid, expires = key.GetValue("expires") as string };
                    DateTime expires;
                    licence.timelimited = DateTime.TryParse(licence.expires, out expires);
                    licences.Add(licence);
                }
            }
        }
        return licences;
    }
}
