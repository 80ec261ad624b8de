/// <summary>
/// Names and keys LicenseForm uses. The IPC names are agreed with the activation tool: both sides
/// follow them with the "port" setting of their own App.config.
/// </summary>
internal static class Constants
{
    // IPC: this program serves ApplicationSharedAction on PridelioApplication<port>, the activation
    // tool serves ActivationToolSharedAction on PridelioActivationTool<port>.
    internal const string CallerName = "PronounceClient";
    internal const string ApplicationServerPort = "PridelioApplication";
    internal const string SharedStoreServerPort = "PridelioActivationTool";
    internal const string ApplicationObjectName = "ApplicationSharedAction";
    internal const string RemoteObjectName = "ActivationToolSharedAction";
    internal const string IpcRemoteObjectPattern = "ipc://{0}/{1}";
    internal const string PortKey = "port";

    internal const string ActivationToolExeName = "Pridelio.ActivationTool.exe";
    internal const string ExeExtension = ".exe";
    internal const string ExeExtensionPattern = "*.exe";

    // App.config keys.
    internal const string AllUsersDataPathKey = "AllUsersDataPath";
    internal const string CopyrightFile = "ProgramStartPath";

    // The trial-time file: its name is the RegKeyValue of this key, its content two dates, ciphered
    // with the key StringResources holds under ProductBase.
    internal const string XRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Pridelio\Pronounce";
    internal const string ProductBase = "ProductBase";
    internal const string X1XlictimeSeparator = ";";
    internal const string DeFaultDateTimeFormat = "yyyy-MM-dd HH:mm:ss";

    internal const string ExpirationItemSeparator = "\n";
    internal const string ExpirationMessageSeparator = "\n\n";
}
