using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration.Install;

[RunInstaller(true)]
public sealed partial class ServiceControlInstaller : Installer
{
    private IContainer components;
    private ServiceProcessInstaller serviceProcessInstaller;
    private ServiceInstaller serviceInstaller;

    public ServiceControlInstaller()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Runs after the base install, so the service is already registered when it is looked up by
    /// name; a running instance is stopped so its files can be replaced.
    /// </summary>
    public override void Install(System.Collections.IDictionary stateSaver)
    {
        base.Install(stateSaver);

        // kill service if running
        ServiceController controller = new ServiceController("Lorvevia Service");
        // Waits until the service has stopped, so Commit finds it stopped and can start it.
        if (controller.Status != ServiceControllerStatus.Stopped)
        {
            controller.Stop();
            controller.WaitForStatus(ServiceControllerStatus.Stopped);
        }
        controller.Dispose();
    }
    /// <summary>
    /// Commit runs only after every installer in the transaction succeeded, so the service is
    /// started only on a complete install.
    /// </summary>
    public override void Commit(System.Collections.IDictionary savedState)
    {
        base.Commit(savedState);

        // start service
        ServiceController controller = new ServiceController("Lorvevia Service");
        // Start does not wait; a service already running is left as it is.
        if (controller.Status != ServiceControllerStatus.Running)
        {
            controller.Start();
        }
        controller.Dispose();
    }
    // Override the 'Rollback' method.
    public override void Rollback(System.Collections.IDictionary savedState)
    {
        base.Rollback(savedState);
    }
    // Override the 'Uninstall' method.
    public override void Uninstall(System.Collections.IDictionary savedState)
    {
        base.Uninstall(savedState);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) { components.Dispose(); }
        base.Dispose(disposing);
    }
}
