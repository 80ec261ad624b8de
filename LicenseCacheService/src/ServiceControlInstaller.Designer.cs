public sealed partial class ServiceControlInstaller
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
        this.serviceInstaller = new System.ServiceProcess.ServiceInstaller();
        //
        // serviceProcessInstaller
        //
        this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
        this.serviceProcessInstaller.Password = null;
        this.serviceProcessInstaller.Username = null;
        //
        // serviceInstaller
        //
        this.serviceInstaller.ServiceName = "Lorvevia Service";
        this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
        //
        // ServiceControlInstaller
        //
        this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstaller});
    }
}
