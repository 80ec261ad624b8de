/*
 * Runs an update check behind a small status window. The timer's first tick fetches the release
 * information from url, compares its version with installedversion, asks the user unless in silent
 * mode, and starts an asynchronous download into the program folder. Progress and completion come
 * back through Downloadfile. On success the run file is started; every path ends in Close, and
 * closing exits the application. In silent mode, messages are never shown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

public sealed partial class UpdateForm
{
    private void Initialize()
    {
        this.components = new System.ComponentModel.Container();
        // A window handle, even one never shown, makes Close raise FormClosed, which ends the
        // program in silent mode too.
        this.CreateHandle();
    }

    private void InitializeComponent()
    {
        this.statusLabel = new Label();
        this.timer = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();

        this.statusLabel.Dock = DockStyle.Fill;
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        // The check starts from the first tick, once the window is up.
        this.timer.Interval = 500;
        this.timer.Enabled = true;
        this.timer.Tick += new EventHandler(this.Downloadfile);

        this.ClientSize = new System.Drawing.Size(320, 60);
        this.Controls.Add(this.statusLabel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UpdateForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.ResumeLayout(false);
    }

    /// <summary>
    /// The first call (null, or the timer's tick) checks the release information; then the
    /// download reports its progress and its completion here.
    /// </summary>
    private void Downloadfile(object sender, EventArgs e)
    {
        // The type of the event arguments picks the branch: progress, completion, or anything else
        // (such as the timer tick), which starts the check.
        DownloadProgressChangedEventArgs progress = e as DownloadProgressChangedEventArgs;
        AsyncCompletedEventArgs completed = e as AsyncCompletedEventArgs;
        if (progress != null)
        {
            statusLabel.Text = stringResources.GetString(UpdateState.gettingversiondata) + " " + progress.ProgressPercentage + "%";
        }
        else if (completed != null)
        {
            if (completed.Error != null)
            {
                // A failed download does not start the run file.
                ShowMessage(UpdateState.msgLoadFailed, MessageBoxIcon.Error);
            }
            else
            {
                statusLabel.Text = stringResources.GetString(UpdateState.donegettingversiondata);
                Launch();
            }
            // The form closes on both success and failure, and closing ends the program.
            this.Close();
        }
        else
        {
            // Stopping the timer makes the check run only once.
            timer.Stop();
            CheckForUpdate();
        }
    }

    private void CheckForUpdate()
    {
        statusLabel.Text = stringResources.GetString(UpdateState.checkingnew);
        UpdateInfo info;
        try
        {
            // TrimEnd keeps the path to a single slash: both "base" and "base/" become "base/"
            // followed by the file name.
            info = new UpdateInfo(webclient.DownloadString(url.TrimEnd('/') + "/" + strReleaseInfoFile));
        }
        catch (WebException)
        {
            ShowMessage(UpdateState.msgLoadFailed, MessageBoxIcon.Error);
            this.Close();
            return;
        }

        // Release information without a version or a download address counts as a failed load.
        if (info.Version == null || info.Url == null)
        {
            ShowMessage(UpdateState.msgLoadFailed, MessageBoxIcon.Error);
            this.Close();
            return;
        }

        // A version equal to or older than the installed one is reported as up to date.
        if (info.Version <= installedversion)
        {
            ShowMessage(UpdateState.msgVersionIsUpToDate, MessageBoxIcon.Information);
            this.Close();
            return;
        }

        // Silent mode asks nothing and takes the new version.
        if (!silentmode && MessageBox.Show(this, string.Format(stringResources.GetString(UpdateState.msgNewVersionFound), appname, info.Version, info.Date.ToShortDateString()), appname, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
            this.Close();
            return;
        }

        statusLabel.Text = stringResources.GetString(UpdateState.gettingversiondata);
        // The file is saved in the startup folder under the name from the address's path; the
        // download's progress and completion then arrive in Downloadfile.
        webclient.DownloadFileAsync(info.Url, Path.Combine(Application.StartupPath, Path.GetFileName(info.Url.LocalPath)));
    }

    /// <summary>
    /// Starts the run file beside the program, which installs what was downloaded.
    /// </summary>
    private void Launch()
    {
        try
        {
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(Application.StartupPath, strRunfile));
            start.WorkingDirectory = Application.StartupPath;
            // With UseShellExecute off, the file is started directly as a process.
            start.UseShellExecute = false;
            Process.Start(start);
        }
        catch (Exception)
        {
            ShowMessage(UpdateState.msgLaunchFailed, MessageBoxIcon.Error);
        }
    }

    private void ShowMessage(UpdateState state, MessageBoxIcon icon)
    {
        if (!silentmode)
        {
            // Error messages get the error title; all others use the application name.
            string title = icon == MessageBoxIcon.Error ? stringResources.GetString(UpdateState.msgTitleError) : appname;
            MessageBox.Show(this, string.Format(stringResources.GetString(state), appname), title, MessageBoxButtons.OK, icon);
        }
    }

    private void UpdateForm_Closed(object sender, FormClosedEventArgs e)
    {
        Application.Exit();
    }
}
