/*
 * Sets up the updater window from command-line arguments and a localized string table, then starts
 * the download step. The first three arguments are the update URL, the installed version and the
 * application name. Later ones may turn on silent mode or replace the release-info file name. The
 * string table path is built from a settings pattern and the release-info name, with a fallback.
 * Both WebClient events are routed to Downloadfile, which either waits on the shown form or is
 * called at once in silent mode.
 */
using System;
using System.ComponentModel;
using System.Configuration.Assemblies;
using System.IO;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

[assembly: AssemblyTitle("checkNew")]
[assembly: AssemblyDescription("An updater for Plush for BravoBex")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("checkNew")]
[assembly: AssemblyCopyright("Copyright © ZenleRio 2012")]
[assembly: AssemblyTrademark("")]
[assembly: Guid("544ed326-6bd5-4a63-b217-f653206a164c")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("2.2.0.0")]
[assembly: AssemblyFileVersion("2.2.0.0")]

public sealed partial class UpdateForm : Form
{
    #region fields

    private WebClient webclient;

    private string url = string.Empty;
    private string installedver = string.Empty;
    private string appname = string.Empty;
    private bool silentmode;
    private Version installedversion;
    private LocalizationResolver stringResources;
    private System.ComponentModel.IContainer components;
    private Label statusLabel;
    private System.Windows.Forms.Timer timer;
    private string strRunfile = "launch.bat";
    private string strReleaseInfoFile = "checknew_release.xml";

    #endregion

    #region constructor


    public UpdateForm(string[] args)
    {
        Initialize();
        InitializeComponent();

        // At least three arguments are required; fewer throw IndexOutOfRangeException, and an
        // unparsable version makes the Version constructor throw.
        this.url = args[0];
        this.installedversion = new Version(args[1].ToLower());
        this.appname = args[2];

        if( args.Length > 3)
        {
            for( int i = 3; i < args.Length; i++ )
            {
                if( args[i].ToLower().Equals( "/silent" ) )
                {
                    this.silentmode = true;
                }
                if( args[i].ToLower().StartsWith("/res=") )
                {
                    // The text after the first '=' becomes the file name, so "/res=beta.xml" gives
                    // "beta.xml", and a later /res= overrides an earlier one.
                    this.strReleaseInfoFile = args[i].Split( '=' )[1];
                }
            }
        }

        // With the default pattern "strings%1.en.resx" and the default release file, this gives
        // "stringschecknew_release.xml.en.resx" beside the executable.
        string stringsFile = Path.Combine( Path.GetDirectoryName( Application.ExecutablePath ), checknew.Properties.Settings.Default.stringTableFile.Replace( "%1" , strReleaseInfoFile) );

        if (File.Exists(stringsFile))
        {
            this.stringResources = new LocalizationResolver(stringsFile);
        }
        else
        {
            // Removing the placeholder yields "strings.en.resx" with the default pattern.
            this.stringResources = new LocalizationResolver( Path.Combine( Path.GetDirectoryName( Application.ExecutablePath ), checknew.Properties.Settings.Default.stringTableFile.Replace("%1", String.Empty) ) );
        }
        
        this.Text = appname;
        
        webclient = new WebClient();
        webclient.DownloadFileCompleted += new AsyncCompletedEventHandler(Downloadfile);
        webclient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Downloadfile);
        this.FormClosed += new FormClosedEventHandler(this.UpdateForm_Closed);
        if (!this.silentmode)
        {
            this.Show();
        }
        else
        {
            // Silent mode never shows the form and calls the handler directly with null event
            // arguments.
            Downloadfile(this, null);
        }
    }

    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion
}
