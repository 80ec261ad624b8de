using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

public sealed partial class AboutForm : Form
{
	private IContainer components;

	private PictureBox _imgBackground;

	internal Timer CloseTimer;

	internal Button OkButton;

	private Label _lblVersion;

	private Label _lblDescription;

	private Label _lblCopyright;

	private Label _lblTrademark;

	private Label _lblLicenseTitle;

	private Label _lblLicenseTitleValue;

	private Label _lblLicenseValue;

	private Label _lblTrial;

	private PictureBox _imgPoweredBy;

	private Label _lblPoweredValue;

	private PictureBox _imgProPack;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
		this._imgBackground = new System.Windows.Forms.PictureBox();
		this.OkButton = new System.Windows.Forms.Button();
		this.CloseTimer = new System.Windows.Forms.Timer(this.components);
		this._lblVersion = new System.Windows.Forms.Label();
		this._lblDescription = new System.Windows.Forms.Label();
		this._lblCopyright = new System.Windows.Forms.Label();
		this._lblTrademark = new System.Windows.Forms.Label();
		this._lblLicenseTitle = new System.Windows.Forms.Label();
		this._lblLicenseTitleValue = new System.Windows.Forms.Label();
		this._lblLicenseValue = new System.Windows.Forms.Label();
		this._lblTrial = new System.Windows.Forms.Label();
		this._imgPoweredBy = new System.Windows.Forms.PictureBox();
		this._lblPoweredValue = new System.Windows.Forms.Label();
		this._imgProPack = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)this._imgBackground).BeginInit();
		((System.ComponentModel.ISupportInitialize)this._imgPoweredBy).BeginInit();
		((System.ComponentModel.ISupportInitialize)this._imgProPack).BeginInit();
		base.SuspendLayout();
		this._imgBackground.Image = (System.Drawing.Image)resources.GetObject(StringTable.lc(471803396));
		this._imgBackground.Location = new System.Drawing.Point(0, 0);
		this._imgBackground.Name = StringTable.lc(471803420);
		this._imgBackground.Size = new System.Drawing.Size(500, 322);
		this._imgBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this._imgBackground.TabIndex = 0;
		this._imgBackground.TabStop = false;
		this.OkButton.BackColor = System.Drawing.Color.Transparent;
		this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.OkButton.Location = new System.Drawing.Point(429, 284);
		this.OkButton.Name = StringTable.lc(471804833);
		this.OkButton.Size = new System.Drawing.Size(56, 23);
		this.OkButton.TabIndex = 2;
		this.OkButton.Text = StringTable.lc(471804850);
		this.OkButton.UseVisualStyleBackColor = false;
		this.OkButton.Visible = false;
		this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
		this.CloseTimer.Enabled = true;
		this.CloseTimer.Interval = 3000;
		this.CloseTimer.Tick += new System.EventHandler(this.CloseTimer_Tick);
		this._lblVersion.BackColor = System.Drawing.Color.Transparent;
		this._lblVersion.Font = new System.Drawing.Font(StringTable.lc(471807481), 22f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblVersion.ForeColor = System.Drawing.Color.White;
		this._lblVersion.Location = new System.Drawing.Point(178, 119);
		this._lblVersion.Name = StringTable.lc(471804857);
		this._lblVersion.Size = new System.Drawing.Size(319, 36);
		this._lblVersion.TabIndex = 3;
		this._lblVersion.Text = StringTable.lc(471804808);
		this._lblDescription.BackColor = System.Drawing.Color.Transparent;
		this._lblDescription.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblDescription.ForeColor = System.Drawing.Color.White;
		this._lblDescription.Location = new System.Drawing.Point(184, 155);
		this._lblDescription.Name = StringTable.lc(471804512);
		this._lblDescription.Size = new System.Drawing.Size(313, 33);
		this._lblDescription.TabIndex = 4;
		this._lblDescription.Text = StringTable.lc(471804540);
		this._lblCopyright.BackColor = System.Drawing.Color.Transparent;
		this._lblCopyright.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblCopyright.ForeColor = System.Drawing.Color.LightCoral;
		this._lblCopyright.Location = new System.Drawing.Point(12, 284);
		this._lblCopyright.Name = StringTable.lc(471804501);
		this._lblCopyright.Size = new System.Drawing.Size(412, 16);
		this._lblCopyright.TabIndex = 5;
		this._lblCopyright.Text = StringTable.lc(471804466);
		this._lblTrademark.BackColor = System.Drawing.Color.Transparent;
		this._lblTrademark.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblTrademark.ForeColor = System.Drawing.Color.LightCoral;
		this._lblTrademark.Location = new System.Drawing.Point(12, 299);
		this._lblTrademark.Name = StringTable.lc(471804658);
		this._lblTrademark.Size = new System.Drawing.Size(412, 16);
		this._lblTrademark.TabIndex = 6;
		this._lblTrademark.Text = StringTable.lc(471804623);
		this._lblLicenseTitle.BackColor = System.Drawing.Color.Transparent;
		this._lblLicenseTitle.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblLicenseTitle.ForeColor = System.Drawing.Color.LightCoral;
		this._lblLicenseTitle.Location = new System.Drawing.Point(12, 250);
		this._lblLicenseTitle.Name = StringTable.lc(471804553);
		this._lblLicenseTitle.Size = new System.Drawing.Size(99, 16);
		this._lblLicenseTitle.TabIndex = 7;
		this._lblLicenseTitle.Text = StringTable.lc(471804259);
		this._lblLicenseTitleValue.BackColor = System.Drawing.Color.Transparent;
		this._lblLicenseTitleValue.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblLicenseTitleValue.ForeColor = System.Drawing.Color.LightCoral;
		this._lblLicenseTitleValue.Location = new System.Drawing.Point(12, 266);
		this._lblLicenseTitleValue.Name = StringTable.lc(471804272);
		this._lblLicenseTitleValue.Size = new System.Drawing.Size(99, 16);
		this._lblLicenseTitleValue.TabIndex = 8;
		this._lblLicenseTitleValue.Text = StringTable.lc(471804233);
		this._lblLicenseValue.BackColor = System.Drawing.Color.Transparent;
		this._lblLicenseValue.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		this._lblLicenseValue.ForeColor = System.Drawing.Color.White;
		this._lblLicenseValue.Location = new System.Drawing.Point(117, 250);
		this._lblLicenseValue.Name = StringTable.lc(471804253);
		this._lblLicenseValue.Size = new System.Drawing.Size(368, 16);
		this._lblLicenseValue.TabIndex = 9;
		this._lblLicenseValue.Text = StringTable.lc(471809704);
		this._lblTrial.BackColor = System.Drawing.Color.Transparent;
		this._lblTrial.Font = new System.Drawing.Font(StringTable.lc(471807481), 8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		this._lblTrial.ForeColor = System.Drawing.Color.White;
		this._lblTrial.Location = new System.Drawing.Point(117, 266);
		this._lblTrial.Name = StringTable.lc(471807410);
		this._lblTrial.Size = new System.Drawing.Size(368, 18);
		this._lblTrial.TabIndex = 10;
		this._lblTrial.Text = StringTable.lc(471804213);
		this._imgPoweredBy.BackColor = System.Drawing.Color.Transparent;
		this._imgPoweredBy.Image = (System.Drawing.Image)resources.GetObject(StringTable.lc(471804164));
		this._imgPoweredBy.Location = new System.Drawing.Point(411, 190);
		this._imgPoweredBy.Name = StringTable.lc(471804188);
		this._imgPoweredBy.Size = new System.Drawing.Size(75, 21);
		this._imgPoweredBy.TabIndex = 11;
		this._imgPoweredBy.TabStop = false;
		this._imgPoweredBy.Visible = false;
		this._lblPoweredValue.BackColor = System.Drawing.Color.Transparent;
		this._lblPoweredValue.Font = new System.Drawing.Font(StringTable.lc(471802692), 7.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this._lblPoweredValue.ForeColor = System.Drawing.Color.Black;
		this._lblPoweredValue.Location = new System.Drawing.Point(332, 224);
		this._lblPoweredValue.Name = StringTable.lc(471804402);
		this._lblPoweredValue.Size = new System.Drawing.Size(100, 12);
		this._lblPoweredValue.TabIndex = 12;
		this._lblPoweredValue.Text = StringTable.lc(471804362);
		this._lblPoweredValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this._imgProPack.BackColor = System.Drawing.Color.Transparent;
		this._imgProPack.Image = (System.Drawing.Image)resources.GetObject(StringTable.lc(471804380));
		this._imgProPack.Location = new System.Drawing.Point(433, 220);
		this._imgProPack.Name = StringTable.lc(471804291);
		this._imgProPack.Size = new System.Drawing.Size(55, 16);
		this._imgProPack.TabIndex = 13;
		this._imgProPack.TabStop = false;
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		base.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		base.ClientSize = new System.Drawing.Size(509, 333);
		base.Controls.Add(this._imgProPack);
		base.Controls.Add(this._lblPoweredValue);
		base.Controls.Add(this._imgPoweredBy);
		base.Controls.Add(this._lblTrial);
		base.Controls.Add(this._lblLicenseValue);
		base.Controls.Add(this._lblLicenseTitleValue);
		base.Controls.Add(this._lblLicenseTitle);
		base.Controls.Add(this._lblTrademark);
		base.Controls.Add(this._lblCopyright);
		base.Controls.Add(this._lblDescription);
		base.Controls.Add(this._lblVersion);
		base.Controls.Add(this.OkButton);
		base.Controls.Add(this._imgBackground);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		base.Name = StringTable.lc(471804312);
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		base.Load += new System.EventHandler(this.AboutForm_Load);
		base.Shown += new System.EventHandler(this.AboutForm_Shown);
		base.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutForm_Paint);
		((System.ComponentModel.ISupportInitialize)this._imgBackground).EndInit();
		((System.ComponentModel.ISupportInitialize)this._imgPoweredBy).EndInit();
		((System.ComponentModel.ISupportInitialize)this._imgProPack).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
