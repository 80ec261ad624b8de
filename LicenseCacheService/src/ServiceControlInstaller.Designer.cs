public sealed partial class ServiceControlInstaller
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
        this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
        //
        // serviceProcessInstaller1
        //
        this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
        this.serviceProcessInstaller1.Password = null;
        this.serviceProcessInstaller1.Username = null;
        //
        // serviceInstaller1
        //
        this.serviceInstaller1.ServiceName = "Lorvevia Service";
        this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
        //
        // ServiceControlInstaller
        //
        this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
    }
}
