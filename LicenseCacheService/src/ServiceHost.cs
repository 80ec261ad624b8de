/*
 * The static field builds the service before Main runs, so event-source setup and the license
 * check happen first. ServiceBase.Run then blocks while Windows drives the service.
 */
using RObjects;
using System.ServiceProcess;

internal static class ServiceHost
{
    internal static LicenseCacheService service = new LicenseCacheService();
    static void Main()
    {
        ServiceBase[] ServicesToRun;
        ServicesToRun = new ServiceBase[] { service };

        ServiceBase.Run(ServicesToRun);
    }
}
