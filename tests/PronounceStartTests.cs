using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using Pridelio.Shared;
using Xunit;

/// <summary>
/// Pronounce started as its user starts it, with the activation tool beside it and the licence-server
/// stand-in: it starts the tool, which asks it for its SWIDs and hands back the generic validation.
/// Without a licence it then asks to activate, in a message box that is left to a person.
/// </summary>
[Collection("registry")]
public class PronounceStartTests
{
    [Fact]
    public void StartsTheActivationToolWhichValidatesForIt()
    {
        using (var server = new LicenseServer())
        {
            string folder = Programs.CopyOf("Pronounce.exe", "Pronounce.exe.config", "language.en", "libgdi32.so", "Pridelio.Shared.dll", "HiddenStrings.dll",
                "Pridelio.ActivationTool.exe", "Pridelio.ActivationTool.exe.config", "log4net.dll");
            Programs.SetAppSettings(Path.Combine(folder, "Pridelio.ActivationTool.exe.config"), server.Settings);
            Programs.SetAppSettings(Path.Combine(folder, "Pronounce.exe.config"), new NameValueCollection { { "port", server.Settings["port"] }, { "AllUsersDataPath", Programs.Temp("allusers") } });
            string log = Path.Combine(folder, "Pridelio.ActivationTool.log");

            using (Process pronounce = Programs.Start("Pronounce.exe", "", folder))
            {
                try
                {
                    for (int i = 0; i < 300 && !(File.Exists(log) && File.ReadAllText(log).Contains("GenericValidation: True 0/0")); i++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    Assert.Contains("GenericValidation: True 0/0", File.ReadAllText(log));
                    Assert.DoesNotContain("cannot be reached", File.ReadAllText(log));
                    Assert.False(pronounce.HasExited);
                }
                finally
                {
                    var tool = (IActivationToolSharedAction)Activator.GetObject(typeof(IActivationToolSharedAction), "ipc://PridelioActivationTool" + server.Settings["port"] + "/ActivationToolSharedAction");
                    try { tool.ShutDown(); } catch (Exception) { }
                    if (!pronounce.HasExited) pronounce.Kill();
                }
            }
        }
    }
}
