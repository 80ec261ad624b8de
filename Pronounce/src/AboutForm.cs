/*
 * Shows a borderless About window that is rounded at the corners and stacks its labels and images
 * over one background picture. The designer's timer, enabled with a 3000 ms interval, closes the
 * form about three seconds after it appears unless OK closes it sooner. Callers may use SetDetails
 * to override the designer text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed partial class AboutForm : Form
{
	[DllImport("Gdi32.dll")]
	private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

	[DllImport("gdi32.dll")]
	private static extern bool DeleteObject(IntPtr hObject);

	public AboutForm()
	{
		InitializeComponent();
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void AboutForm_Load(object sender, EventArgs e)
	{
		Localize();
		base.Size = new Size(_imgBackground.Size.Width, _imgBackground.Size.Height);
		TopMost = true;
		// Labels have a Transparent back colour, so they only show the picture through them once
		// it is their parent. Because the picture sits at (0,0), their locations stay the same.
		_lblVersion.Parent = _imgBackground;
		_lblDescription.Parent = _imgBackground;
		_lblCopyright.Parent = _imgBackground;
		_lblTrademark.Parent = _imgBackground;
		_lblLicenseTitle.Parent = _imgBackground;
		_lblLicenseTitleValue.Parent = _imgBackground;
		_lblLicenseValue.Parent = _imgBackground;
		_lblTrial.Parent = _imgBackground;
		_imgPoweredBy.Parent = _imgBackground;
		OkButton.Parent = _imgBackground;
		_lblPoweredValue.Parent = _imgBackground;
		_imgProPack.Parent = _imgBackground;
	}

	private void AboutForm_Paint(object sender, PaintEventArgs e)
	{
		// Adding 1 to the width and height lets the rounded region cover the last pixel row and
		// column. The handle is deleted once the managed Region has been built from it.
		IntPtr rgn = CreateRoundRectRgn(0, 0, base.Width + 1, base.Height + 1, 11, 11);
		base.Region = Region.FromHrgn(rgn);
		DeleteObject(rgn);
	}

	private void AboutForm_Shown(object sender, EventArgs e)
	{
		// Forces a Paint so the rounded region is applied as soon as the window is visible.
		Invalidate();
		TopMost = true;
	}

	private void CloseTimer_Tick(object sender, EventArgs e)
	{
		Close();
	}

	public void SetDetails(string version, string description, string copyright, string trademark, string license, string trial, bool showPoweredBy)
	{
		if (version != null)
		{
			_lblVersion.Text = version;
		}
		if (description != null)
		{
			_lblDescription.Text = description;
		}
		if (copyright != null)
		{
			_lblCopyright.Text = copyright;
		}
		if (trademark != null)
		{
			_lblTrademark.Text = trademark;
		}
		// A null or empty license shows the localized "unregistered" text. Other null arguments
		// leave the designer text in place.
		if (license != null)
		{
			if (license.Length > 0)
			{
				_lblLicenseValue.Text = license;
			}
			else
			{
				_lblLicenseValue.Text = Launcher.resources.GetString(LocalizationKeys.unregistered);
			}
		}
		else
		{
			_lblLicenseValue.Text = Launcher.resources.GetString(LocalizationKeys.unregistered);
		}
		if (trial != null)
		{
			_lblTrial.Text = trial;
		}
		// Only the pro-pack image and its label change here; _imgPoweredBy stays hidden.
		_imgProPack.Visible = showPoweredBy;
		_lblPoweredValue.Visible = showPoweredBy;
	}

	private void Localize()
	{
		Launcher.resources.LocalizeControl(OkButton, LocalizationKeys.btnOk);
		_lblCopyright.Text = StringTable.lc(471804696) + Launcher.resources.GetStringOrDefault(LocalizationKeys.allrightsreserved, StringTable.lc(471804868));
		Launcher.resources.LocalizeControl(_lblTrademark, LocalizationKeys.sanakotrademark);
		Launcher.resources.LocalizeControl(_lblLicenseTitle, LocalizationKeys.licensedto);
		Launcher.resources.LocalizeControl(_lblLicenseTitleValue, LocalizationKeys.licensetype);
	}
}
