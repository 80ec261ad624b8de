/*
 * Shows a modal settings dialog for a layout file path, a shared folder, a collect folder and a
 * "save for all" flag. A caller sets values after construction, shows the form, and reads them
 * back through the getters. Each setter writes its field and its control, and btnOk_Click copies
 * the controls back into the fields. The browse buttons only fill text boxes from file or folder
 * dialogs. On Load, the form localizes its text and enables the checkbox only for administrators.
 */
using System;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// Field values change only in btnOk_Click, so after Cancel the getters return what the setters
/// supplied.
/// </summary>
public sealed class SettingsForm : Form {
    /// <summary>
    /// SettingsForm_Load copies this into the checkbox again, so the last value set or confirmed is
    /// what the user sees.
    /// </summary>
    bool saveForAll;
    System.ComponentModel.IContainer components;
    Label lblDefaultLayout;
    TextBox txtCollectFolder;
    Button btnOk;
    Button btnCancel;
    FolderBrowserDialog folderBrowserDialog;
    Button btnBrowseCollectFolder;
    Button btnBrowseLayout;
    Label lblCollectFolder;
    TextBox txtDefaultLayout;
    Label lblTitle;
    OpenFileDialog openFileDialog;
    CheckBox chkSaveForAll;
    ToolTip toolTip;
    Label lblSharedFolder;
    Button btnBrowseSharedFolder;
    TextBox txtSharedFolder;
    /// <summary>
    /// These start empty, so a getter returns an empty string until its setter runs or OK is
    /// pressed.
    /// </summary>
    string collectFolder = string.Empty; string layoutFile = string.Empty; string sharedFolder = string.Empty;
    public SettingsForm() {
        InitializeComponent();
    }
    void SettingsForm_Load(object sender, EventArgs e) {
        LocalizeUi();
        // Only administrators may tick the box; the designer starts it disabled, and the last
        // confirmed choice is restored.
        chkSaveForAll.Enabled = HostDiscovery.IsAdministrator();
        chkSaveForAll.Checked = saveForAll;
    }

    void btnBrowseCollectFolder_Click(object sender, EventArgs e) {
        // If the path is empty or missing, SelectedPath is left alone.
        string path = txtCollectFolder.Text;
        // An existing folder is preselected; otherwise the shared dialog keeps whatever path it
        // last held.
        if (Directory.Exists(path))
            folderBrowserDialog.SelectedPath = txtCollectFolder.Text;
        DialogResult result = folderBrowserDialog.ShowDialog();
        // Cancelling the folder dialog leaves the text box unchanged.
        if (result == DialogResult.OK)
            txtCollectFolder.Text = folderBrowserDialog.SelectedPath;
    }

    public string GetCollectFolder() {
        return collectFolder;
    }
    /// <summary>
    /// The setter needs the controls, so it only works after the constructor has run
    /// InitializeComponent.
    /// </summary>
    public void SetCollectFolder(string value) {
        collectFolder = value;
        txtCollectFolder.Text = collectFolder;
    }
    public string GetSharedFolder() {
        return sharedFolder;
    }
    public void SetSharedFolder(string value) {
        sharedFolder = value;
        txtSharedFolder.Text = sharedFolder;
    }
    public string GetLayoutFolder() {
        return layoutFile;
    }
    /// <summary>
    /// This holds the layout file path shown in txtDefaultLayout.
    /// </summary>
    public void SetLayoutFolder(string value) {
        layoutFile = value;
        txtDefaultLayout.Text = layoutFile;
    }
    public bool GetSaveForAll() {
        return saveForAll;
    }
    /// <summary>
    /// Checked is set even while the box is disabled, so a non-administrator still sees the stored
    /// choice.
    /// </summary>
    public void SetSaveForAll(bool value) {
        saveForAll = value;
        chkSaveForAll.Checked = saveForAll;
    }

    /// <summary>
    /// Runs before the form closes with OK, through btnOk.DialogResult. Text is copied as typed,
    /// and nothing checks that the paths exist.
    /// </summary>
    void btnOk_Click(object sender, EventArgs e) {
        layoutFile = txtDefaultLayout.Text;
        collectFolder = txtCollectFolder.Text;
        sharedFolder = txtSharedFolder.Text;
        // A disabled checkbox is still read here, so non-administrators keep whatever value was
        // set.
        saveForAll = chkSaveForAll.Checked;
    }

    void btnBrowseLayout_Click(object sender, EventArgs e) {
        string path = txtDefaultLayout.Text;
        // A missing file clears FileName, so no stale name is offered.
        if (File.Exists(path)) {
            openFileDialog.FileName = path;
            // InitialDirectory changes only when the file exists; otherwise the previous directory
            // stays for the next open.
            openFileDialog.InitialDirectory = Path.GetDirectoryName(path);
        }
        else
            openFileDialog.FileName = string.Empty;
        // Title and filter are reloaded on every open.
        openFileDialog.Title = Launcher.resources.GetString(LocalizationKeys.titleSelectLabLayout);
        openFileDialog.Filter = Launcher.resources.GetString(LocalizationKeys.filterLayoutFiles);
        DialogResult result = openFileDialog.ShowDialog();
        // If the file dialog is cancelled, the typed path stays.
        if (result == DialogResult.OK)
            txtDefaultLayout.Text = openFileDialog.FileName;
    }

    /// <summary>
    /// This is called from SettingsForm_Load, so the text is applied each time the form loads.
    /// </summary>
    void LocalizeUi() {
        Launcher.resources.LocalizeControl(btnOk, LocalizationKeys.btnOk);
        Launcher.resources.LocalizeControl(btnCancel, LocalizationKeys.btnCancel);
        Launcher.resources.LocalizeControl(lblTitle, LocalizationKeys.titleSettings);
        Launcher.resources.LocalizeControl(lblCollectFolder, LocalizationKeys.lblCollectFolder);
        Launcher.resources.LocalizeControl(lblDefaultLayout, LocalizationKeys.lblDefaultLayout);
        Launcher.resources.LocalizeControl(lblSharedFolder, LocalizationKeys.lblSharedExercisesFolder);
        Launcher.resources.LocalizeControl(chkSaveForAll, LocalizationKeys.lblSaveForAll);
        // This must follow the LocalizeControl call for chkSaveForAll; otherwise the localized
        // text would replace the appended notice.
        if (!HostDiscovery.IsAdministrator())
            chkSaveForAll.Text += StringTable.GetString(471806255) + Launcher.resources.GetString(LocalizationKeys.lblAdminPermissionRequired);
        // Built-in text is used when no translation exists.
        toolTip.SetToolTip(btnBrowseLayout, Launcher.resources.GetStringOrDefault(LocalizationKeys.tipBrowseForFile, StringTable.GetString(471805850)));
        toolTip.SetToolTip(btnBrowseCollectFolder, Launcher.resources.GetStringOrDefault(LocalizationKeys.tipBrowseForFolder, StringTable.GetString(471805553)));
        // Both folder buttons use the same key and built-in default, so they always show the same
        // tooltip.
        toolTip.SetToolTip(btnBrowseSharedFolder, Launcher.resources.GetStringOrDefault(LocalizationKeys.tipBrowseForFolder, StringTable.GetString(471805553)));
    }

    private void btnBrowseSharedFolder_Click(object sender, EventArgs e) {
        string path = txtSharedFolder.Text;
        if (Directory.Exists(path))
            folderBrowserDialog.SelectedPath = txtSharedFolder.Text;
        // The collect-folder browser uses the same dialog, so without an existing path it opens at
        // the folder last chosen for either box.
        DialogResult result = folderBrowserDialog.ShowDialog();
        if (result == DialogResult.OK)
            txtSharedFolder.Text = folderBrowserDialog.SelectedPath;
    }

    /// <summary>
    /// When disposing, the container is released before the base form.
    /// </summary>
    protected override void Dispose(bool disposing) {
        // components owns the tooltip.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Tab indexes run top to bottom: layout 0–1, shared 2–3, collect 4–5, checkbox 6, OK 7, Cancel
    /// 8. Because btnOk has DialogResult.OK, the form closes after btnOk_Click returns, and
    /// btnCancel closes it without copying anything.
    /// </summary>
    void InitializeComponent() {
        components = new System.ComponentModel.Container();
        lblDefaultLayout = new Label();
        txtCollectFolder = new TextBox();
        btnOk = new Button();
        btnCancel = new Button();
        folderBrowserDialog = new FolderBrowserDialog();
        btnBrowseCollectFolder = new Button();
        btnBrowseLayout = new Button();
        lblCollectFolder = new Label();
        txtDefaultLayout = new TextBox();
        lblTitle = new Label();
        openFileDialog = new OpenFileDialog();
        chkSaveForAll = new CheckBox();
        toolTip = new ToolTip(components);
        lblSharedFolder = new Label();
        btnBrowseSharedFolder = new Button();
        txtSharedFolder = new TextBox();
        SuspendLayout();
        lblDefaultLayout.ForeColor = System.Drawing.Color.Black;
        lblDefaultLayout.Location = new System.Drawing.Point(29, 51);
        lblDefaultLayout.Name = StringTable.GetString(471808861);
        lblDefaultLayout.Size = new System.Drawing.Size(294, 14);
        lblDefaultLayout.TabIndex = 10;
        lblDefaultLayout.Text = StringTable.GetString(471805518);
        txtCollectFolder.Location = new System.Drawing.Point(31, 160);
        txtCollectFolder.Name = StringTable.GetString(471804133);
        txtCollectFolder.Size = new System.Drawing.Size(256, 20);
        txtCollectFolder.TabIndex = 4;
        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnOk.DialogResult = DialogResult.OK;
        btnOk.Location = new System.Drawing.Point(98, 260);
        btnOk.Name = StringTable.GetString(471809579);
        btnOk.Size = new System.Drawing.Size(75, 23);
        btnOk.TabIndex = 7;
        btnOk.Text = StringTable.GetString(471804850);
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += new EventHandler(btnOk_Click);
        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new System.Drawing.Point(179, 260);
        btnCancel.Name = StringTable.GetString(471809947);
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.TabIndex = 8;
        btnCancel.Text = StringTable.GetString(471803998);
        btnCancel.UseVisualStyleBackColor = true;
        btnBrowseCollectFolder.Location = new System.Drawing.Point(293, 158);
        btnBrowseCollectFolder.Name = StringTable.GetString(471805485);
        btnBrowseCollectFolder.Size = new System.Drawing.Size(30, 23);
        btnBrowseCollectFolder.TabIndex = 5;
        btnBrowseCollectFolder.Text = StringTable.GetString(471805446);
        btnBrowseCollectFolder.UseVisualStyleBackColor = true;
        btnBrowseCollectFolder.Click += new EventHandler(btnBrowseCollectFolder_Click);
        btnBrowseLayout.Location = new System.Drawing.Point(293, 66);
        btnBrowseLayout.Name = StringTable.GetString(471805452);
        btnBrowseLayout.Size = new System.Drawing.Size(30, 23);
        btnBrowseLayout.TabIndex = 1;
        btnBrowseLayout.Text = StringTable.GetString(471805446);
        btnBrowseLayout.UseVisualStyleBackColor = true;
        btnBrowseLayout.Click += new EventHandler(btnBrowseLayout_Click);
        lblCollectFolder.ForeColor = System.Drawing.Color.Black;
        lblCollectFolder.Location = new System.Drawing.Point(29, 143);
        lblCollectFolder.Name = StringTable.GetString(471804704);
        lblCollectFolder.Size = new System.Drawing.Size(294, 14);
        lblCollectFolder.TabIndex = 15;
        lblCollectFolder.Text = StringTable.GetString(471805671);
        txtDefaultLayout.Location = new System.Drawing.Point(31, 68);
        txtDefaultLayout.Name = StringTable.GetString(471805643);
        txtDefaultLayout.Size = new System.Drawing.Size(256, 20);
        txtDefaultLayout.TabIndex = 0;
        lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        lblTitle.BackColor = System.Drawing.Color.Gray;
        lblTitle.Font = new System.Drawing.Font(StringTable.GetString(471807481), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTitle.ForeColor = System.Drawing.Color.White;
        lblTitle.Location = new System.Drawing.Point(0, 9);
        lblTitle.Name = StringTable.GetString(471805652);
        lblTitle.Size = new System.Drawing.Size(354, 23);
        lblTitle.TabIndex = 27;
        lblTitle.Text = StringTable.GetString(471805613);
        lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        openFileDialog.FileName = StringTable.GetString(471803634);
        chkSaveForAll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        chkSaveForAll.Enabled = false;
        chkSaveForAll.Location = new System.Drawing.Point(29, 204);
        chkSaveForAll.Name = StringTable.GetString(471805630);
        chkSaveForAll.Size = new System.Drawing.Size(279, 54);
        chkSaveForAll.TabIndex = 6;
        chkSaveForAll.Text = StringTable.GetString(471805586);
        chkSaveForAll.UseVisualStyleBackColor = true;
        lblSharedFolder.ForeColor = System.Drawing.Color.Black;
        lblSharedFolder.Location = new System.Drawing.Point(29, 97);
        lblSharedFolder.Name = StringTable.GetString(471805255);
        lblSharedFolder.Size = new System.Drawing.Size(294, 14);
        lblSharedFolder.TabIndex = 31;
        lblSharedFolder.Text = StringTable.GetString(471805266);
        btnBrowseSharedFolder.Location = new System.Drawing.Point(293, 112);
        btnBrowseSharedFolder.Name = StringTable.GetString(471805245);
        btnBrowseSharedFolder.Size = new System.Drawing.Size(30, 23);
        btnBrowseSharedFolder.TabIndex = 3;
        btnBrowseSharedFolder.Text = StringTable.GetString(471805446);
        btnBrowseSharedFolder.UseVisualStyleBackColor = true;
        btnBrowseSharedFolder.Click += new EventHandler(btnBrowseSharedFolder_Click);
        txtSharedFolder.Location = new System.Drawing.Point(31, 114);
        txtSharedFolder.Name = StringTable.GetString(471805214);
        txtSharedFolder.Size = new System.Drawing.Size(256, 20);
        txtSharedFolder.TabIndex = 2;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(354, 295);
        Controls.Add(lblSharedFolder);
        Controls.Add(btnBrowseSharedFolder);
        Controls.Add(txtSharedFolder);
        Controls.Add(chkSaveForAll);
        Controls.Add(lblTitle);
        Controls.Add(btnBrowseLayout);
        Controls.Add(lblCollectFolder);
        Controls.Add(txtDefaultLayout);
        Controls.Add(btnBrowseCollectFolder);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        Controls.Add(lblDefaultLayout);
        Controls.Add(txtCollectFolder);
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(370, 300);
        Name = StringTable.GetString(471805423);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Load += new EventHandler(SettingsForm_Load);
        ResumeLayout(false);
        PerformLayout();
    }
}
