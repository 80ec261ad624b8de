/*
 * Reads twelve string values from an HKEY_LOCAL_MACHINE subkey named after the instance. It then
 * builds a registry path from constant fragments plus one of those values, subKeyName, and a full
 * path by adding a suffix to it.
 */
using Microsoft.Win32;

internal sealed class RegistryInstallInfo
{
    public string instanceName;
    private string displayName;
    private string registryValue2;
    private string registryValue3;
    private string registryValue4;
    private string registryValue5;
    private string registryValue6;
    private string registryValue7;
    private string subKeyName;
    private string registryValue9;
    private string registryValue10;
    private string registryValue11;
    private string registryValue12;
    private bool isLoaded;
    private string status;
    private string registryPath;
    private string registryFullPath;
    private string baseKey = "REGISTRY_BASE_KEY";
    private string rootName = "REGISTRY_ROOT_NAME";

    public RegistryInstallInfo(string name)
    {
        // A null name leaves every field, instanceName included, unset.
        if (name == null)
        {
            return;
        }
        instanceName = name;
        RegistryKey root = Registry.LocalMachine;
        RegistryKey key = root.OpenSubKey(baseKey + "REGISTRY_SEPARATOR" + name);
        // A missing subkey returns with only instanceName set, so both path fields stay null.
        if (key == null)
        {
            return;
        }
        // Each value is cast to string. A value that is absent gives null.
        displayName = (string)key.GetValue("VALUE_NAME_01");
        registryValue2 = (string)key.GetValue("VALUE_NAME_02");
        registryValue3 = (string)key.GetValue("VALUE_NAME_03");
        registryValue4 = (string)key.GetValue("VALUE_NAME_04");
        registryValue5 = (string)key.GetValue("VALUE_NAME_05");
        registryValue6 = (string)key.GetValue("VALUE_NAME_06");
        registryValue7 = (string)key.GetValue("VALUE_NAME_07");
        subKeyName = (string)key.GetValue("VALUE_NAME_08");
        registryValue9 = (string)key.GetValue("VALUE_NAME_09");
        registryValue10 = (string)key.GetValue("VALUE_NAME_10");
        registryValue11 = (string)key.GetValue("VALUE_NAME_11");
        registryValue12 = (string)key.GetValue("VALUE_NAME_12");
        key.Close();
        // If subKeyName came back null, string concatenation treats it as empty, so the path ends
        // at the separator.
        registryPath = "REGISTRY_PATH_PREFIX" + rootName + "REGISTRY_SEPARATOR" + subKeyName;
        registryFullPath = registryPath + "REGISTRY_PATH_SUFFIX";
    }
}
