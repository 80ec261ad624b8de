using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Pronounce's main window as Launcher creates it (the trial's licence state: 3 workstations), with
/// two workstation stand-ins.
/// </summary>
[Collection("registry")]
public class MainFormTests : IDisposable
{
    readonly Process[] workstations;
    readonly string[] names;
    MainForm form;

    public MainFormTests()
    {
        Programs.Prepare();
        Launcher.resources = new ResourceLocalizer(Path.Combine(Programs.Bin, "language.en"));
        names = new string[2];
        workstations = new Process[2];
        for (int i = 0; i < 2; i++)
        {
            int port = HttpFiles.FreePort();
            names[i] = "localhost:" + port;
            workstations[i] = Programs.Start("Workstation.exe", port.ToString());
            for (int tries = 0; tries < 100 && !Listening(port); tries++) Thread.Sleep(100);
        }
        var ui = new Thread(() =>
        {
            form = new MainForm(new LicenseForm.LicenseInfo { LicenseCount = 3, Status = 1 }, "Limited free version");
            Application.Run(form);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        for (int tries = 0; tries < 100 && (form == null || !form.IsHandleCreated); tries++) Thread.Sleep(100);
    }

    static bool Listening(int port)
    {
        try
        {
            using (new TcpClient("127.0.0.1", port)) return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        form.Invoke(new Action(form.Close));
        foreach (Process p in workstations.Where(p => !p.HasExited)) p.Kill();
    }

    T Ui<T>(Func<T> read)
    {
        return (T)form.Invoke(read);
    }

    void Ui(Action action)
    {
        form.Invoke(action);
    }

    void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !Ui(condition); i++) Thread.Sleep(100);
        Assert.True(Ui(condition));
    }

    static string Text(Control control, string field)
    {
        return ((Control)control.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control)).Text;
    }

    [Fact]
    public void WorkstationsFollowTheCommandsOfTheSelectedOnes()
    {
        Ui(() => form.AddWorkstations(new[] { names[0], " ", names[1] }));
        MainForm.Station first = Ui(() => form.Stations[0]);
        MainForm.Station second = Ui(() => form.Stations[1]);
        Assert.Equal(2, Ui(() => form.Stations.Count));
        WaitFor(() => form.Stations.All(s => s.Button.GetSegmentCount() == 10 && Text(s.Button, "labSubtitle") == "ready"));
        Assert.Equal(names[0], Ui(() => first.Button.GetCaption()));

        // A click on a button selects it; the commands go to the selected ones only.
        Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first.Button, new object[] { EventArgs.Empty }));
        Ui(() => form.btnNext.PerformClick());
        WaitFor(() => first.Button.GetValue() == 1);
        string unscored = Ui(() => Text(second.Button, "labNumber"));
        Ui(() => form.btnRecord.PerformClick());
        // The score the workstation reports shows on its own button only.
        WaitFor(() => Text(first.Button, "labNumber") != unscored);
        Assert.Equal(unscored, Ui(() => Text(second.Button, "labNumber")));
        Assert.Equal(0, Ui(() => second.Button.GetValue()));

        // The dial: a click low in its ring is step 5 of 10.
        Action<int, int> click = (x, y) => Ui(() => form.dial.GetType().GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(MouseEventArgs) }, null).Invoke(form.dial, new object[] { form.dial, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) }));
        click(35, 60);
        WaitFor(() => first.Button.GetValue() == 5);
        // Of 7 steps, a click just left of the top is the last, 6, and the dial keeps it as its value.
        Ui(() => form.dial.SetStepCount(7));
        click(34, 10);
        WaitFor(() => first.Button.GetValue() == 6);
        Assert.Equal(6, Ui(() => form.dial.GetCurrentValue()));

        // A command the workstation does not know comes back as an errormessage.
        Ui(() => form.Send("bogus"));
        WaitFor(() => form.statusLabel.Text.Contains("unknown command: bogus") && Text(first.Button, "labSubtitle") == "errgeneric");

        // Properties: the other workstation's address reconnects this button there.
        Ui(() => { first.Address = names[1]; form.Reconnect(first); });
        WaitFor(() => first.Button.GetSegmentCount() == 10);
        Ui(() => form.btnNext.PerformClick());
        WaitFor(() => first.Button.GetValue() == 1 && second.Button.GetValue() == 1);

        // Removing the selected workstation leaves none selected, and the status bar says so.
        Ui(() => form.Remove(first));
        Assert.Equal(new[] { second }, Ui(() => form.Stations.ToArray()));
        Assert.Equal("0 workstations selected", Ui(() => form.statusLabel.Text));

        // Reconnected where no workstation answers (the port takes the connection, then resets it): the
        // button's dial is cleared and the failure shows.
        var grid = (ColorGrid)typeof(SpeechButton).GetField("dialGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(second.Button);
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        Assert.Equal(new[] { 0, 0 }, Ui(() => { second.Address = "localhost:" + ((IPEndPoint)silent.LocalEndpoint).Port; form.Reconnect(second); return new[] { grid.Slices, grid.Slice }; }));
        silent.Stop();
        WaitFor(() => Text(second.Button, "labSubtitle") == "errchannelnotopen");
    }

    /// <summary>
    /// Edit → Settings as the menu opens it: once its dialog is shown and idle, the dialog is filled or
    /// read, then closed with OK; the menu handler saves after that.
    /// </summary>
    void Settings(Action<SettingsForm> use)
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            SettingsForm dialog = Application.OpenForms.OfType<SettingsForm>().FirstOrDefault(f => f.Visible);
            if (dialog == null) return;
            Application.Idle -= idle;
            use(dialog);
            typeof(SettingsForm).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            dialog.DialogResult = DialogResult.OK;
        };
        Ui(() => Application.Idle += idle);
        IAsyncResult handled = form.BeginInvoke(new Action(() => typeof(MainForm).GetMethod("menuEditSettings_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty })));
        Assert.True(handled.AsyncWaitHandle.WaitOne(10000), "the settings dialog stayed open");
    }

    [Fact]
    public void SettingsSavedForAllUsersAreWhereAnotherUserStarts()
    {
        Environment.SetEnvironmentVariable("PRONOUNCE_TEST_DATA", Programs.Temp("allusers"));
        Settings(dialog =>
        {
            dialog.SetLayoutFolder("/lab/layout.xml");
            dialog.SetCollectFolder("/lab/collect");
            dialog.SetSharedFolder("/lab/shared");
            dialog.SetSaveForAll(true);
        });
        // Another user, with no settings of their own, finds each folder in its own box.
        Ui(() => Pronounce.Properties.Settings.Default.Reset());
        string[] seen = null;
        Settings(dialog => seen = new[] { dialog.GetLayoutFolder(), dialog.GetCollectFolder(), dialog.GetSharedFolder() });
        Assert.Equal(new[] { "/lab/layout.xml", "/lab/collect", "/lab/shared" }, seen);
    }

    [Fact]
    public void ColorGridDrawsItsRingInsetFromTheEdge()
    {
        var grid = new ColorGrid(70, 70, 5, 10) { Slices = 10, MarkerColour = Color.Black, DefaultSliceColour = Color.Red, Background = Color.White };
        grid.Slice = -1;
        Assert.Equal(9, grid.Slice);
        grid.Slice = 0;
        using (Bitmap image = grid.GetImage())
        {
            Assert.Equal(Color.Black.ToArgb(), image.GetPixel(37, 10).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(31, 60).ToArgb());
            Assert.Equal(Color.White.ToArgb(), image.GetPixel(35, 35).ToArgb());
            Assert.Equal(Color.White.ToArgb(), image.GetPixel(35, 2).ToArgb());
        }
    }
}
