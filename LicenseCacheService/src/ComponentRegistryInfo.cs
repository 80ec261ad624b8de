/*
 * Reads a component's name, folder and file name from an HKEY_LOCAL_MACHINE subkey named after the
 * given key, and joins folder and file name into one path. A null key returns with every field
 * unset; a missing subkey returns with only instanceKey set.
 */
using System.IO;
using Microsoft.Win32;

internal sealed class ComponentRegistryInfo
{
    public string instanceKey;
    private string componentName;
    private string folder;
    private string fileName;
    private string fullPath;
    private bool isLoaded;
    private string status;
    private string baseKey = "REGISTRY_BASE_KEY";

    public ComponentRegistryInfo(string key)
    {
        if (key == null)
        {
            return;
        }
        instanceKey = key;
        RegistryKey root = Registry.LocalMachine;
        // OpenSubKey opens the subkey read-only and returns null, rather than throwing, when it
        // does not exist.
        RegistryKey componentKey = root.OpenSubKey(baseKey + "REGISTRY_SEPARATOR" + key);
        if (componentKey == null)
        {
            return;
        }
        componentName = (string)componentKey.GetValue("VALUE_NAME_19");
        folder = (string)componentKey.GetValue("VALUE_NAME_13");
        fileName = (string)componentKey.GetValue("VALUE_NAME_20");
        componentKey.Close();
        fullPath = Path.Combine(folder, fileName);
    }
}
