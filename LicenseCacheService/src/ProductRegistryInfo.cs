/*
 * Loads one product's description from the registry: the constructor opens a subkey of HKLM named
 * by the base key, a separator and the given key, copies seven string values into public fields,
 * then derives the executable's file name from its path. Fields stay null when the key is null,
 * the subkey is absent, or a value is missing.
 */
using System.IO;
using Microsoft.Win32;

internal sealed class ProductRegistryInfo
{
    public string instanceKey;
    public string displayName;
    public string vendor;
    public string version;
    public string installPath;
    public string language;
    public string executablePath;
    public string executableName;
    public string serviceKey;
    public string notes;
    private bool isLoaded;
    private string status;
    private string baseKey = "REGISTRY_BASE_KEY";
    private string primarySetting = "PRODUCT_SETTING_1";
    private string secondarySetting = "PRODUCT_SETTING_2";

    /// <summary>
    /// A null key, or no key found in HKLM, leaves all public fields null.
    /// </summary>
    public ProductRegistryInfo(string key)
    {
        if (key == null)
        {
            return;
        }
        instanceKey = key;
        RegistryKey root = Registry.LocalMachine;
        // OpenSubKey opens the key read-only and returns null rather than throwing when the subkey
        // does not exist.
        RegistryKey productKey = root.OpenSubKey(baseKey + "REGISTRY_SEPARATOR" + key);
        if (productKey == null)
        {
            return;
        }
        displayName = (string)productKey.GetValue("VALUE_NAME_01");
        vendor = (string)productKey.GetValue("VALUE_NAME_13");
        version = (string)productKey.GetValue("VALUE_NAME_14");
        installPath = (string)productKey.GetValue("VALUE_NAME_15");
        language = (string)productKey.GetValue("VALUE_NAME_16");
        executablePath = (string)productKey.GetValue("VALUE_NAME_17");
        serviceKey = (string)productKey.GetValue("VALUE_NAME_18");
        // The handle is released once every value is copied; nothing after this line reads the
        // key.
        productKey.Close();
        // GetFileName returns null when executablePath is null, so a missing VALUE_NAME_17 leaves
        // executableName null.
        executableName = Path.GetFileName(executablePath);
    }
}
