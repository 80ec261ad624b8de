/*
 * Runs the executable against the licence keys under HKLM and checks the result. Subkey names
 * under Pronounce and Voices must be gathered into Common, and no Common key may be created when
 * the only source has no subkeys. Each test deletes the whole Licenses tree when it ends. The
 * "registry" collection keeps these tests from running alongside others that use the same keys.
 */
using System.Linq;
using Microsoft.Win32;
using Xunit;

[Collection("registry")]
public class CamigrationTests
{
    const string Licenses = @"SOFTWARE\Pridelio\Licenses\";

    public CamigrationTests()
    {
        Programs.Prepare();
    }

    [Fact]
    public void CopiesSubkeyNamesOfBothProductsIntoCommon()
    {
        // Common is removed first, so only subkeys copied by this run can appear. Names are
        // compared lower-cased and sorted, so neither case nor order matters.
        Registry.LocalMachine.DeleteSubKeyTree(Licenses + "Common", false);
        Registry.LocalMachine.CreateSubKey(Licenses + @"Pronounce\LIC-P1").Close();
        Registry.LocalMachine.CreateSubKey(Licenses + @"Voices\LIC-V1").Close();

        Assert.Equal(0, Programs.Run("camigration.exe"));

        using (RegistryKey common = Registry.LocalMachine.OpenSubKey(Licenses + "Common"))
        {
            Assert.Equal(new[] { "lic-p1", "lic-v1" }, common.GetSubKeyNames().Select(n => n.ToLowerInvariant()).OrderBy(n => n));
        }
        Registry.LocalMachine.DeleteSubKeyTree(Licenses.TrimEnd('\\'), false);
    }

    [Fact]
    public void EmptyOrMissingSourcesLeaveCommonUntouched()
    {
        // Pronounce exists but is empty and Voices is absent, which covers both source cases in
        // one run. The exit code is still 0.
        Registry.LocalMachine.DeleteSubKeyTree(Licenses.TrimEnd('\\'), false);
        Registry.LocalMachine.CreateSubKey(Licenses + "Pronounce").Close();

        Assert.Equal(0, Programs.Run("camigration.exe"));

        Assert.Null(Registry.LocalMachine.OpenSubKey(Licenses + "Common"));
        Registry.LocalMachine.DeleteSubKeyTree(Licenses.TrimEnd('\\'), false);
    }
}
