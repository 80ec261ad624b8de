using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// checkNew runs in silent mode (no window, no questions) against release files served from 127.0.0.1.
/// </summary>
public class CheckNewTests
{
    readonly string folder = Programs.CopyOf("checkNew.exe", "checkNew.exe.config", "strings.en.resx");

    public CheckNewTests()
    {
        // The run file the updater starts after a download: it leaves a mark beside the program.
        string runFile = Path.Combine(folder, "launch.bat");
        File.WriteAllText(runFile, "#!/bin/sh\necho started > launched.txt\n");
        System.Diagnostics.Process.Start("chmod", "+x " + runFile).WaitForExit();
    }

    int Check(string url, string options = "")
    {
        return Programs.Run("checkNew.exe", url + " 1.2.0.0 Demo /silent " + options, folder: folder);
    }

    [Fact]
    public void UpToDateReleaseDownloadsNothing()
    {
        using (var server = new HttpFiles())
        {
            // The URL's path keeps its capitals.
            server.Files["Demo/checknew_release.xml"] = "1.2.0.0|2024-05-01|" + server.Url + "setup.zip";
            Assert.Equal(0, Check(server.Url + "Demo/"));
            Assert.Equal(new[] { "Demo/checknew_release.xml" }, server.Requested);
            Assert.False(File.Exists(Path.Combine(folder, "launched.txt")));
        }
    }

    [Fact]
    public void NewerReleaseIsDownloadedAndLaunched()
    {
        using (var server = new HttpFiles())
        {
            server.Files["checknew_release.xml"] = "1.10.0.0|2024-05-01|" + server.Url + "setup.zip";
            server.Files["setup.zip"] = "new version";
            Assert.Equal(0, Check(server.Url));
            Assert.Equal("new version", File.ReadAllText(Path.Combine(folder, "setup.zip")));
            // The run file goes on by itself once started; give it a moment to leave its mark.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(folder, "launched.txt")); i++) System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(folder, "launched.txt")));
        }
    }

    [Fact]
    public void FailedDownloadLaunchesNothing()
    {
        using (var server = new HttpFiles())
        {
            server.Files["checknew_release.xml"] = "2.0.0.0|2024-05-01|" + server.Url + "missing.zip";
            Assert.Equal(0, Check(server.Url));
            Assert.False(File.Exists(Path.Combine(folder, "launched.txt")));
        }
        // With the server gone, the check itself fails and the program still ends.
        Assert.Equal(0, Check("http://127.0.0.1:" + HttpFiles.FreePort() + "/"));
    }

    [Fact]
    public void ResOptionNamesTheReleaseFile()
    {
        using (var server = new HttpFiles())
        {
            Assert.Equal(0, Check(server.Url, "/res=other_release.xml"));
            Assert.Equal(new[] { "other_release.xml" }, server.Requested);
        }
    }

    /// <summary>Whether the display holds a window with this title (xwininfo, from x11-utils).</summary>
    static bool WindowShown(string title)
    {
        var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(info))
        {
            string tree = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return tree.Contains("\"" + title + "\"");
        }
    }

    [Fact]
    public void MalformedReleaseFileEndsInTheFailureBox()
    {
        using (var server = new HttpFiles())
        {
            foreach (string release in new[] { "garbage", "", "3.0.0.0|not-a-date|" + server.Url + "setup.zip", "3.0.0.0|2024-05-01|" })
            {
                server.Files["checknew_release.xml"] = release;
                // Window mode: the failure box carries the error title, the up-to-date box the program's name.
                using (Process p = Programs.Start("checkNew.exe", server.Url + " 1.2.0.0 Demo", folder))
                {
                    for (int i = 0; i < 100 && !WindowShown("Update error"); i++) System.Threading.Thread.Sleep(100);
                    bool failed = WindowShown("Update error");
                    p.Kill();
                    p.WaitForExit();
                    Assert.True(failed, "no failure box for: " + release);
                }
            }
            Assert.DoesNotContain("setup.zip", server.Requested);
        }
    }
}
