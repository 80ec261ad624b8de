/*
 * Runs the main window: it keeps a list of workstations, each paired with a button in the station
 * panel and a FileEntry connection, and routes commands and events between them. Adding a
 * workstation creates its button, puts it in the list and the panel, then connects. Each
 * connection's messages are passed back to the window's thread and shown on that station's button.
 * The command buttons and the dial send formatted commands to every selected station, and
 * selection is read from the buttons themselves. Closing the window shuts down every remaining
 * station's entry.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pronounce;

/// <summary>
/// The Pronounce manager's main window: one SpeechButton for each workstation, connected through
/// its FileEntry, the commands for the selected workstations, and the dialogs beside them.
/// </summary>
public sealed class MainForm : Form
{
    /// <summary>
    /// A workstation: its button and its connection.
    /// </summary>
    internal sealed class Station
    {
        /// <summary>
        /// Host is the caption shown on the button, and Address is what the FileEntry connects to;
        /// both start as the trimmed name, and Properties can change each one separately.
        /// </summary>
        internal string Host;
        internal string Address;
        /// <summary>
        /// Properties can change the protocol, and the next Connect uses the new value.
        /// </summary>
        internal TransportKind Protocol = TransportKind.net_tcp;
        internal SpeechButton Button;
        /// <summary>
        /// Connect replaces the entry each time, so Reconnect and Remove shut down the current one
        /// first.
        /// </summary>
        internal FileEntry Entry;
    }

    /// <summary>
    /// Its LicenseCount caps how many stations AddWorkstations will add, and its ProductVersion
    /// appears in the About box.
    /// </summary>
    private readonly LicenseForm.LicenseInfo license;
    private readonly string licenseMessage;
    /// <summary>
    /// Remove takes stations out of this list, so OnStationEvent uses it to tell whether a queued
    /// event still belongs to a live station.
    /// </summary>
    internal readonly List<Station> Stations = new List<Station>();

    private MenuStrip menu;
    private ToolStripMenuItem menuFile, menuExit, menuEdit, menuEditSettings, menuWorkstations, menuAddWorkstation, menuProperties, menuRemoveWorkstation, menuReconnect, menuHelp, menuHelpAbout;
    private FlowLayoutPanel commandPanel;
    internal Button btnListen, btnRecord, btnPlay, btnPrevious, btnNext;
    internal RotaryDial dial;
    internal FlowLayoutPanel stationPanel;
    private StatusStrip statusStrip;
    internal ToolStripStatusLabel statusLabel;
    private ToolTip toolTip;

    /// <summary>
    /// The licence and the text Launcher's about splash shows for it.
    /// </summary>
    public MainForm(LicenseForm.LicenseInfo license, string licenseMessage)
    {
        this.license = license;
        this.licenseMessage = licenseMessage;
        InitializeComponent();
        Localize();
        // Removed stations are already shut down and out of the list, so only the live connections
        // are closed here.
        FormClosed += (s, e) => Stations.ForEach(station => station.Entry.Shutdown());
    }

    private void Localize()
    {
        // The English texts set in InitializeComponent are replaced here, so this must run after
        // it.
        ResourceLocalizer texts = Launcher.resources;
        foreach (var item in new[] {
            Tuple.Create(menuFile, LocalizationKeys.menuFile), Tuple.Create(menuExit, LocalizationKeys.menuExit),
            Tuple.Create(menuEdit, LocalizationKeys.menuEdit), Tuple.Create(menuEditSettings, LocalizationKeys.menuEditSettings),
            Tuple.Create(menuWorkstations, LocalizationKeys.menuWorkstations), Tuple.Create(menuAddWorkstation, LocalizationKeys.menuAddWorkstation),
            Tuple.Create(menuProperties, LocalizationKeys.menuProperties), Tuple.Create(menuRemoveWorkstation, LocalizationKeys.menuRemoveWorkstation),
            Tuple.Create(menuReconnect, LocalizationKeys.menuReconnect), Tuple.Create(menuHelp, LocalizationKeys.menuHelp),
            Tuple.Create(menuHelpAbout, LocalizationKeys.menuHelpAbout) })
        {
            texts.LocalizeMenuItem(item.Item1, item.Item2);
        }
        texts.LocalizeControl(btnListen, LocalizationKeys.btnListen);
        texts.LocalizeControl(btnRecord, LocalizationKeys.btnRecord);
        texts.LocalizeControl(btnPlay, LocalizationKeys.btnPlay);
        toolTip.SetToolTip(btnListen, texts.GetString(LocalizationKeys.tipListen));
        toolTip.SetToolTip(btnRecord, texts.GetString(LocalizationKeys.tipRecord));
        toolTip.SetToolTip(btnPlay, texts.GetString(LocalizationKeys.tipPlay));
        toolTip.SetToolTip(btnPrevious, texts.GetString(LocalizationKeys.tipPrevious));
        toolTip.SetToolTip(btnNext, texts.GetString(LocalizationKeys.tipNext));
        toolTip.SetToolTip(dial, texts.GetString(LocalizationKeys.tipNavigationDial));
        statusLabel.Text = texts.GetString(LocalizationKeys.statReady);
    }

    #region Workstations

    /// <summary>
    /// Adds a workstation for each name, up to the licence's number of workstations.
    /// </summary>
    internal void AddWorkstations(IEnumerable<string> names)
    {
        // Blank or whitespace-only names are skipped and do not count toward the licence.
        foreach (string name in names.Where(n => !string.IsNullOrWhiteSpace(n)))
        {
            // The limit is checked before each name: with LicenseCount 3, two stations and names A
            // and B, A is added, then the message shows and B and any later names are dropped.
            if (Stations.Count >= license.LicenseCount)
            {
                MessageBox.Show(this, string.Format(Launcher.resources.GetString(LocalizationKeys.msgMaxIcons), license.LicenseCount), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var station = new Station { Host = name.Trim(), Address = name.Trim(), Button = new SpeechButton() };
            station.Button.SetCaption(station.Host);
            station.Button.SetDefaultCaption(station.Host);
            // The selection state lives on the button, so the click flips it and SelectedStations
            // reads it back from there.
            station.Button.Click += (s, e) => Select(station, !station.Button.IsSelected());
            Stations.Add(station);
            stationPanel.Controls.Add(station.Button);
            // Connect runs after the station is listed, so its first events pass the
            // Stations.Contains check.
            Connect(station);
        }
    }

    private void Connect(Station station)
    {
        // Clears whatever the button showed from an earlier connection.
        station.Button.ResetState();
        station.Entry = new FileEntry(station.Address, station.Protocol);
        // The handler may run off the window's thread; BeginInvoke queues OnStationEvent onto it
        // without waiting.
        station.Entry.AddMessageHandler((sender, message) => BeginInvoke(new Action(() => OnStationEvent(station, message))));
    }

    internal void Reconnect(Station station)
    {
        // The old entry is shut down before Connect replaces it.
        station.Entry.Shutdown();
        Connect(station);
    }

    internal void Remove(Station station)
    {
        // Once the station is out of the list, events already queued for it are ignored by
        // OnStationEvent.
        station.Entry.Shutdown();
        Stations.Remove(station);
        stationPanel.Controls.Remove(station.Button);
        station.Button.Dispose();
        // The removed button may have been selected, so the count is shown again.
        ShowSelectedCount();
    }

    internal void Select(Station station, bool selected)
    {
        station.Button.SetSelected(selected);
        // The border gives the selection a visible mark.
        station.Button.BorderStyle = selected ? BorderStyle.FixedSingle : BorderStyle.None;
        ShowSelectedCount();
    }

    private void ShowSelectedCount()
    {
        // If the key is missing, the format falls back to "{0}", so the status shows just the
        // number.
        statusLabel.Text = string.Format(Launcher.resources.GetStringOrDefault(LocalizationKeys.textNumberOfWorkstations, "{0}"), SelectedStations().Count());
    }

    internal IEnumerable<Station> SelectedStations()
    {
        // ToList takes a copy at call time, so callers can remove stations while they walk the
        // result.
        return Stations.Where(s => s.Button.IsSelected()).ToList();
    }

    /// <summary>
    /// A workstation's event, on the window's thread: its button shows it.
    /// </summary>
    private void OnStationEvent(Station station, string message)
    {
        // An event queued before Remove can still arrive afterwards; it is dropped here.
        if (!Stations.Contains(station)) return;
        SpeechButton button = station.Button;
        string argument = CommandHelper.ParseArguments(message);
        int number;
        // If the argument is not an integer, number stays 0 and is passed on as 0.
        int.TryParse(argument, out number);
        switch (CommandHelper.ParseCommand(message))
        {
            case cmd.status:
                button.SetSubtitle(argument);
                break;
            case cmd.currentposition:
                button.SetValue(number);
                break;
            case cmd.countsentences:
                button.SetSegmentCount(number);
                // The dial is shared, so its step count follows whichever station reported a count
                // last.
                dial.SetStepCount(number);
                break;
            case cmd.score:
                button.SetTitle(argument);
                break;
            case cmd.user:
            case cmd.host:
                // Both user and host events refresh the same text from the entry's userMessage and
                // hostMessage.
                button.SetSecondaryText(station.Entry.userMessage);
                toolTip.SetToolTip(button, station.Entry.userMessage + " @ " + station.Entry.hostMessage);
                break;
            case cmd.errormessage:
                // The button shows the parsed status, while the status bar shows the host and the
                // message body.
                button.SetSubtitle(StatusText.ParseStatus(argument).ToString());
                statusLabel.Text = station.Host + ": " + StatusText.GetMessageBody(argument);
                break;
        }
    }

    internal void Send(string command)
    {
        foreach (Station station in SelectedStations())
        {
            // Each request is sent without waiting; with nothing selected, nothing is sent.
            station.Entry.SendRequestAsync(command);
        }
    }

    #endregion

    #region Menu and command handlers

    private void menuAddWorkstation_Click(object sender, EventArgs e)
    {
        using (var dialog = new WorkstationSelectionForm())
        {
            // A null list of names is treated like a cancel.
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.WorkstationNames != null)
            {
                AddWorkstations(dialog.WorkstationNames);
            }
        }
    }

    private void menuProperties_Click(object sender, EventArgs e)
    {
        // Only the first selected station is edited; with none selected, nothing happens.
        Station station = SelectedStations().FirstOrDefault();
        if (station == null) return;
        using (var picker = new WorkstationPicker())
        {
            // The title falls back to the host name if the key is missing.
            picker.SetTitle(Launcher.resources.GetStringOrDefault(LocalizationKeys.titleWorkstationProperties, station.Host));
            picker.SetSelectedHost(station.Host);
            picker.SetSelectedAddress(station.Address);
            picker.SetProtocol(station.Protocol);
            if (picker.ShowDialog(this) == DialogResult.OK)
            {
                station.Host = picker.GetSelectedHost();
                station.Address = picker.GetSelectedAddress();
                station.Protocol = picker.GetProtocol();
                station.Button.SetCaption(station.Host);
                station.Button.SetDefaultCaption(station.Host);
                // A reconnect makes a changed address or protocol take effect.
                Reconnect(station);
            }
        }
    }

    private void menuRemoveWorkstation_Click(object sender, EventArgs e)
    {
        SelectedStations().ToList().ForEach(Remove);
    }

    private void menuReconnect_Click(object sender, EventArgs e)
    {
        SelectedStations().ToList().ForEach(Reconnect);
    }

    private void menuEditSettings_Click(object sender, EventArgs e)
    {
        Pronounce.Properties.Settings settings = Pronounce.Properties.Settings.Default;
        // Saved for all users: the layout file, collect folder and shared folder, one a line, in the
        // all-users data folder. A user with none of their own starts from those.
        string forAllUsers = Path.Combine(Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[Constants.AllUsersDataPathKey]), "Settings.txt");
        // The concatenation is empty only when all three settings are empty, so any one personal
        // value skips the shared file.
        if (string.IsNullOrEmpty(settings.LayoutFile + settings.CollectFolder + settings.SharedFolder) && File.Exists(forAllUsers))
        {
            string[] lines = File.ReadAllLines(forAllUsers);
            // The line order here (layout, collect, shared) matches the order written below.
            settings.LayoutFile = lines[0];
            settings.CollectFolder = lines[1];
            settings.SharedFolder = lines[2];
        }
        using (var dialog = new SettingsForm())
        {
            dialog.SetLayoutFolder(settings.LayoutFile);
            dialog.SetCollectFolder(settings.CollectFolder);
            dialog.SetSharedFolder(settings.SharedFolder);
            dialog.SetSaveForAll(settings.SaveForAll);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                settings.LayoutFile = dialog.GetLayoutFolder();
                settings.CollectFolder = dialog.GetCollectFolder();
                settings.SharedFolder = dialog.GetSharedFolder();
                settings.SaveForAll = dialog.GetSaveForAll();
                // The settings are always saved per user; the shared file is written as well only
                // when SaveForAll is set.
                settings.Save();
                if (settings.SaveForAll)
                {
                    // The folder is created first, so the write does not fail when the all-users
                    // folder does not yet exist.
                    Directory.CreateDirectory(Path.GetDirectoryName(forAllUsers));
                    File.WriteAllLines(forAllUsers, new[] { settings.LayoutFile, settings.CollectFolder, settings.SharedFolder });
                }
            }
        }
    }

    private void menuHelpAbout_Click(object sender, EventArgs e)
    {
        using (var about = new AboutForm())
        {
            // The About box shows the licence's version and the message given to the constructor.
            about.SetDetails(Application.ProductName, Application.ProductVersion, null, null, license.ProductVersion, licenseMessage, false);
            about.ShowDialog(this);
        }
    }

    #endregion

    /// <summary>
    /// Builds the menus, the command panel and the station panel with English texts that Localize
    /// later replaces; each command button sends its command to the selected stations, and the dial
    /// sends gotoposition with its new value.
    /// </summary>
    private void InitializeComponent()
    {
        this.menu = new MenuStrip();
        this.menuFile = new ToolStripMenuItem("File");
        this.menuExit = new ToolStripMenuItem("Exit", null, (s, e) => Close());
        this.menuEdit = new ToolStripMenuItem("Edit");
        this.menuEditSettings = new ToolStripMenuItem("Settings...", null, menuEditSettings_Click);
        this.menuWorkstations = new ToolStripMenuItem("Workstations");
        this.menuAddWorkstation = new ToolStripMenuItem("Add...", null, menuAddWorkstation_Click);
        this.menuProperties = new ToolStripMenuItem("Properties...", null, menuProperties_Click);
        this.menuRemoveWorkstation = new ToolStripMenuItem("Remove", null, menuRemoveWorkstation_Click);
        this.menuReconnect = new ToolStripMenuItem("Reconnect", null, menuReconnect_Click);
        this.menuHelp = new ToolStripMenuItem("Help");
        this.menuHelpAbout = new ToolStripMenuItem("About...", null, menuHelpAbout_Click);
        this.commandPanel = new FlowLayoutPanel();
        this.btnListen = new Button();
        this.btnRecord = new Button();
        this.btnPlay = new Button();
        this.btnPrevious = new Button();
        this.btnNext = new Button();
        this.dial = new RotaryDial();
        this.stationPanel = new FlowLayoutPanel();
        this.statusStrip = new StatusStrip();
        this.statusLabel = new ToolStripStatusLabel();
        this.toolTip = new ToolTip();
        this.SuspendLayout();

        this.menuFile.DropDownItems.Add(this.menuExit);
        this.menuEdit.DropDownItems.Add(this.menuEditSettings);
        this.menuWorkstations.DropDownItems.AddRange(new ToolStripItem[] { this.menuAddWorkstation, this.menuProperties, this.menuRemoveWorkstation, this.menuReconnect });
        this.menuHelp.DropDownItems.Add(this.menuHelpAbout);
        this.menu.Items.AddRange(new ToolStripItem[] { this.menuFile, this.menuEdit, this.menuWorkstations, this.menuHelp });

        this.btnListen.Text = "Listen";
        this.btnListen.Click += (s, e) => Send(CommandHelper.FormatCommand(cmd.say));
        this.btnRecord.Text = "Record";
        this.btnRecord.Click += (s, e) => Send(CommandHelper.FormatCommand(cmd.record));
        this.btnPlay.Text = "Play";
        this.btnPlay.Click += (s, e) => Send(CommandHelper.FormatCommand(cmd.play));
        this.btnPrevious.Text = "<";
        this.btnPrevious.Click += (s, e) => Send(CommandHelper.FormatCommand(cmd.previous));
        this.btnNext.Text = ">";
        this.btnNext.Click += (s, e) => Send(CommandHelper.FormatCommand(cmd.next));
        foreach (Button button in new[] { this.btnListen, this.btnRecord, this.btnPlay, this.btnPrevious, this.btnNext })
        {
            button.Size = new Size(75, 60);
            this.commandPanel.Controls.Add(button);
        }
        this.dial.Size = new Size(70, 70);
        this.dial.AddValueChangedHandler((s, value) => Send(CommandHelper.FormatCommand(cmd.gotoposition, value.ToString())));
        this.commandPanel.Controls.Add(this.dial);
        this.commandPanel.Dock = DockStyle.Top;
        this.commandPanel.Height = 80;

        this.stationPanel.Dock = DockStyle.Fill;
        this.stationPanel.AutoScroll = true;
        this.stationPanel.BackColor = Color.White;

        this.statusStrip.Items.Add(this.statusLabel);

        this.ClientSize = new Size(640, 420);
        this.Controls.Add(this.stationPanel);
        this.Controls.Add(this.commandPanel);
        this.Controls.Add(this.menu);
        this.Controls.Add(this.statusStrip);
        this.MainMenuStrip = this.menu;
        this.Name = "PronounceMainForm";
        this.Text = Application.ProductName;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
