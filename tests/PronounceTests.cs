using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The rules Pronounce's start rests on: the trial-time file, the language file and
/// the activation tool's error texts. The start itself waits on a message box and runs in
/// PronounceStartTests up to it.
/// </summary>
[Collection("registry")]
public class PronounceTests
{
    readonly string data = Programs.Temp("allusers");

    public PronounceTests()
    {
        Programs.Prepare();
        Environment.SetEnvironmentVariable("PRONOUNCE_TEST_DATA", data);
        Registry.SetValue(Constants.XRegistryPath, "RegKeyValue", "trial.dat");
        Launcher.resources = new ResourceLocalizer(Path.Combine(Programs.Bin, "language.en"));
    }

    /// <summary>The licence form's rules without its window, its IPC or the activation tool.</summary>
    static LicenseForm Form()
    {
        return (LicenseForm)FormatterServices.GetUninitializedObject(typeof(LicenseForm));
    }

    static object Call(LicenseForm form, string method, params object[] args)
    {
        return typeof(LicenseForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
    }

    static string Key()
    {
        return System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(StringResources.GetResourceManager().GetString(Constants.ProductBase)));
    }

    [Fact]
    public void TrialTimeFileIsStoredAndANewMachineStartsLimited()
    {
        LicenseForm form = Form();
        Call(form, "RestoreTime");
        // Without a trial-time file the trial counts as over: the limited free mode.
        Assert.Equal(1, Call(form, "GetLicenseStatus"));
        Assert.Equal(0, Call(form, "GetRemainDays"));

        Call(form, "StoreTime");
        string[] dates = BufferStore.Decipher(File.ReadAllText(Path.Combine(data, "trial.dat")), Key()).Split(';');
        DateTime stored = DateTime.ParseExact(dates[1], Constants.DeFaultDateTimeFormat, CultureInfo.InvariantCulture);
        Assert.True(Math.Abs((DateTime.Now - stored).TotalMinutes) < 5);

        LicenseForm next = Form();
        Call(next, "RestoreTime");
        Assert.Equal(1, Call(next, "GetLicenseStatus"));
    }

    [Fact]
    public void ClockTurnedBackEndsTheTrial()
    {
        // The last run lies in the future: the trial days count as used up.
        string future = DateTime.Now.AddDays(3).ToString(Constants.DeFaultDateTimeFormat, CultureInfo.InvariantCulture);
        File.WriteAllText(Path.Combine(data, "trial.dat"), BufferStore.Cipher(future + ";" + future, Key()));
        LicenseForm form = Form();
        Call(form, "RestoreTime");
        Assert.Equal(7, Call(form, "GetTrialDays"));
        Assert.Equal(1, Call(form, "GetLicenseStatus"));
    }

    [Fact]
    public void ActivationErrorsReadTheirATErrText()
    {
        Assert.Equal("The activation token does not exist.", Call(Form(), "GetActivationErrorMessage", 101));
        Assert.Equal("No further information.", Call(Form(), "GetActivationErrorMessage", 999));
    }

    [Fact]
    public void LanguageFileNamesItsCulture()
    {
        string unknown = Path.Combine(Programs.Temp("languages"), "language.zz");
        File.Copy(Path.Combine(Programs.Bin, "language.en"), unknown);
        Assert.Equal("en", Launcher.resources.cultureName);
        Assert.Equal(CultureInfo.CurrentUICulture.Name, new ResourceLocalizer(unknown).cultureName);
        Assert.Equal("Listen", Launcher.resources.GetString(LocalizationKeys.btnListen));
        Assert.Equal("fallback", new ResourceLocalizer(null).GetStringOrDefault(LocalizationKeys.btnListen, "fallback"));
    }
}
