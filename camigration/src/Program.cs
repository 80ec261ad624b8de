/*
 * Gathers license subkeys from separate local machine registry keys into one shared key. Main runs
 * each migration in turn, and the pronounce and voices steps both pass their source path to
 * copyLocalMachineSubKeys. Only subkey names are recreated; their values and nested keys are not
 * copied.
 */
using Microsoft.Win32;

namespace camigration
{
    class Program
    {
        static void Main(string[] args)
        {
            migratePronounce();
            migrateVoices();
            migrateStudy();
        }

        static void migratePronounce()
        {

           copyLocalMachineSubKeys("SOFTWARE\\Pridelio\\Licenses\\Pronounce", "SOFTWARE\\Pridelio\\Licenses\\Common");
        }

        static void migrateVoices()
        {
            copyLocalMachineSubKeys("SOFTWARE\\Pridelio\\Licenses\\Voices", "SOFTWARE\\Pridelio\\Licenses\\Common");
        }

        static void migrateStudy()
        {

        }

        /// <summary>
        /// Writes nothing when the source key is absent or has no subkeys, so the target is created
        /// only when there is something to copy.
        /// </summary>
        static void copyLocalMachineSubKeys(string keyFrom, string keyTo)
        {
            RegistryKey sourceKey = Registry.LocalMachine.OpenSubKey(keyFrom);
            if (sourceKey != null)
            {
                string[] subKeys = sourceKey.GetSubKeyNames();
                if (subKeys.Length > 0)
                {
                    RegistryKey targetKey = Registry.LocalMachine.CreateSubKey(keyTo);
                    if (targetKey != null)
                    {
                        foreach (string subKey in subKeys)
                        {
                            // CreateSubKey opens a subkey that already exists, so a name found
                            // under both sources ends up as a single entry.
                            targetKey.CreateSubKey(subKey);
                        }
                    }
                }
            }
        }
    }
}
