using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the built programs from the root bin/ folder under Mono, each against the test run's own
/// temporary registry and event-log folders, never the machine's.
/// </summary>
static class Programs
{
    public static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
    public static readonly string Registry = Temp("registry");

    static readonly System.Reflection.FieldInfo ConfigSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
    static readonly object OwnConfiguration = ConfigSystem.GetValue(null);

    static Programs()
    {
        // Mono reads these on first use, so the in-process registry is the same temporary one.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Temp("eventlog"));
        // Per-user settings (Mono keeps them under XDG_DATA_HOME) go to a temporary folder too.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Temp("userdata"));
        // One IPC client channel serves every test that calls a program's remoting object.
        System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel("tests" + Guid.NewGuid(), new System.Runtime.Remoting.Channels.BinaryClientFormatterSinkProvider()), false);
    }

    /// <summary>
    /// Called before a test's first registry access, so the settings above are in place. The first SOAP
    /// client made in this test domain hands Mono's configuration to System.Web, which has none of this
    /// domain's appSettings: the domain's own configuration is put back.
    /// </summary>
    public static void Prepare()
    {
        ConfigSystem.SetValue(null, OwnConfiguration);
    }

    public static string Temp(string name)
    {
        string path = Path.Combine(Path.GetTempPath(), "pridelio-tests-" + Process.GetCurrentProcess().Id, name + "-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>Copies files of bin/ into a new temporary folder, for a program that writes beside itself.</summary>
    public static string CopyOf(params string[] files)
    {
        string folder = Temp("program");
        foreach (string file in files)
        {
            File.Copy(Path.Combine(Bin, file), Path.Combine(folder, file));
        }
        return folder;
    }

    /// <summary>Sets appSettings values in a copied program's configuration file.</summary>
    public static void SetAppSettings(string configFile, System.Collections.Specialized.NameValueCollection settings)
    {
        string text = File.ReadAllText(configFile);
        foreach (string key in settings.AllKeys)
        {
            text = System.Text.RegularExpressions.Regex.Replace(text, "key=\"" + key + "\" value=\"[^\"]*\"", "key=\"" + key + "\" value=\"" + settings[key] + "\"");
        }
        File.WriteAllText(configFile, text);
    }

    /// <summary>Runs a program to its end and returns its exit code.</summary>
    public static int Run(string exe, string arguments = "", int timeoutMs = 60000, string folder = null)
    {
        using (Process p = Start(exe, arguments, folder))
        {
            if (!p.WaitForExit(timeoutMs))
            {
                p.Kill();
                throw new TimeoutException(exe + " did not end");
            }
            return p.ExitCode;
        }
    }

    /// <summary>Starts a program from bin/, or from the folder a test copied it into.</summary>
    public static Process Start(string exe, string arguments = "", string folder = null)
    {
        folder = folder ?? Bin;
        var info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, exe) + "\" " + arguments)
        {
            UseShellExecute = false,
            WorkingDirectory = folder,
        };
        info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
        return Process.Start(info);
    }
}
