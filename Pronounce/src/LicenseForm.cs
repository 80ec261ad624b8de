/*
 * Runs the launcher's licence check. At construction it restores the trial timestamps from an
 * encrypted file, opens an IPC server channel, starts the activation tool executable and builds a
 * client proxy to the tool's shared object. Results come back through HandleValidationResult. It
 * starts the configured program, sorts licence files into perpetual and unexpired subscription
 * sets and totals them into Launcher.licenseState, or falls back to the seven-day trial and offers
 * activation. Disposing the form runs ReleaseObjects, which shuts the tool down, unregisters both
 * channels, kills the tool process and writes the timestamps back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Pronounce.Communication;
using Pridelio.Shared;

/// <summary>
/// Main form of application
/// </summary>
public sealed class LicenseForm : Form
{
    #region Delegates

    /// <summary>
    /// Delegate used for direct calls
    /// </summary>
    /// <param name="validationResult">contains the result of License request</param>
    private delegate void ValidationResultHandler(ValidationResult validationResult);

    #endregion Delagates

    #region Fields

    /// <summary>
    /// The license information of the current license
    /// </summary>
    public LicenseInfo CurrentLicense;

    /// <summary>
    /// The product codes accepted by this application
    /// </summary>
    public string[] productCodes;

    /// <summary>
    /// The name identification for this calling module
    /// </summary>
    private readonly string callerName = Constants.CallerName + Guid.NewGuid();

    /// <summary>
    /// The port identification for this calling module
    /// </summary>
    private readonly string myServerPort = Constants.ApplicationServerPort + ConfigurationManager.AppSettings[Constants.PortKey];

    /// <summary>
    /// The port identification for the remote object
    /// </summary>
    private readonly string remoteServerPort = Constants.SharedStoreServerPort + ConfigurationManager.AppSettings[Constants.PortKey];

    /// <summary>
    /// The remote object name that will be used for marshalling
    /// </summary>                
    private readonly string remoteObjName = Constants.RemoteObjectName;

    /// <summary>
    /// Memoized old date
    /// </summary>
    private DateTime oldDate;

    /// <summary>
    /// Memoized new date
    /// </summary>
    private DateTime newDate;

    /// <summary>
    /// Proxy to the tool's shared object, set in ShowActivationTool. A null value tells
    /// ReleaseObjects to skip the shutdown call.
    /// </summary>
    private IActivationToolSharedAction SharedActionService;
    /// <summary>
    /// Server channel registered in RegisterSharedActionService, kept so it can be unregistered on
    /// dispose.
    /// </summary>
    private IpcServerChannel appChannel;
    /// <summary>
    /// Client channel behind the proxy, kept for unregistering on dispose.
    /// </summary>
    private IpcClientChannel AppActivationToolClient;

    /// <summary>
    /// The path of the program which is started after a successful validation
    /// </summary>
    private string programStartPath;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// The only control on the form; it shows the check message, then the program-start status or
    /// an exception message.
    /// </summary>
    private Label lblInfo;
    #endregion

    #region Constructor and Destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="LicenseForm" /> class.
    /// </summary>
    public LicenseForm()
    {
        // RestoreTime runs before any result can arrive, because every trial check reads newDate
        // and oldDate. The server channel is registered before the tool process is started, so
        // this process is already listening.
        this.InitializeComponent();

        // The shared data folder comes from configuration with environment variables expanded. A
        // failure to create it is ignored, and the timestamp file written there later sits inside
        // StoreTime's own catch.
        string allUserPath = ConfigurationManager.AppSettings[Constants.AllUsersDataPathKey];
        string realPath = Environment.ExpandEnvironmentVariables(allUserPath);
        if (!string.IsNullOrEmpty(realPath))
        {
            if (!Directory.Exists(realPath))
            {
                try
                {
                    Directory.CreateDirectory(realPath);
                }
                catch
                {
                }
            }
        }

        this.programStartPath = ConfigurationManager.AppSettings[Constants.CopyrightFile];
        this.RestoreTime();

        // set localized messages
        Launcher.resources.LocalizeControl(this.lblInfo, LocalizationKeys.licensecheck);

        this.RegisterSharedActionService();
        this.StartActivationTool();
        this.ShowActivationTool();

        // Cleanup is tied to Disposed, so it runs once the form is disposed, whichever way it was
        // closed.
        this.Disposed += new EventHandler(ReleaseObjects);
    }



    /// <summary>
    /// Handles the Disposed event of the LicenseForm control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    void ReleaseObjects(object sender, EventArgs e)
    {
        // Shutdown and unregistering are skipped when no proxy exists. Any remoting error is
        // swallowed so that the kill and StoreTime below still run.
        if (null != this.SharedActionService)
        {
            try
            {
                this.SharedActionService.ShutDown();
                ChannelServices.UnregisterChannel(this.AppActivationToolClient);
                ChannelServices.UnregisterChannel(this.appChannel);
            }
            catch
            {
            }
        }

        // The extension is removed because Process.ProcessName has no file extension, so matching
        // uses the bare tool name as a prefix.
        this.KillProcessesStartingWith(Constants.ActivationToolExeName.Replace(Constants.ExeExtension, string.Empty));
        // Runs last, so the exit time is stored as the new old date.
        this.StoreTime();
    }

    #endregion Constructor and Destructor

    #region Public Methods

    private void RegisterSharedActionService()
    {
        // Create a new server channel to listen for incoming method invocations
        var channel = new IpcServerChannel(this.myServerPort);

        // Register the channel with ChannelServices
        ChannelServices.RegisterChannel(channel, false);

        // Exposes ApplicationSharedAction as a singleton under Constants.ApplicationObjectName on
        // this process's port, so every incoming call reaches one shared instance.
        RemotingConfiguration.RegisterWellKnownServiceType(typeof(ApplicationSharedAction), Constants.ApplicationObjectName, WellKnownObjectMode.Singleton);

        this.appChannel = channel;
    }

    private void ShowActivationTool()
    {
        // ChannelServices refuses two channels with the same name, and the per-instance GUID in
        // callerName keeps this one unique.
        var client = new IpcClientChannel(this.callerName, new BinaryClientFormatterSinkProvider());
        ChannelServices.RegisterChannel(client, false);
        // GetObject only builds a proxy from the URL pattern, the tool's port and the object name.
        // The tool is first contacted when a method is called on the proxy.
        this.SharedActionService = (IActivationToolSharedAction)Activator.GetObject(typeof(IActivationToolSharedAction), string.Format(Constants.IpcRemoteObjectPattern, this.remoteServerPort, this.remoteObjName));
        this.AppActivationToolClient = client;
    }

    private void StartActivationTool()
    {
        /*
         * This class will contact an other application named ActivationTool
         * (or any other application that responds the registered interface),
         * in order to activate the Pronounce application.
         * The Pronounce will send an array of Path-s to his License files, and
         * several data.
         * The ActivationTool returns the ValidationResult object, which contains
         * all the information about the current status.
         */

        System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(Application.ExecutablePath);
        // The walk starts at the executable's own path, which GetFiles cannot list, so that step
        // returns false. It then moves to the folder holding the executable and upward through
        // each parent until a folder contains the tool.
        while (dir != null && !CheckExecutable(dir, Constants.ActivationToolExeName))
        {
            dir = dir.Parent;
        }
        Process.Start(System.IO.Path.Combine(dir.FullName, Constants.ActivationToolExeName));
    }

    private bool CheckExecutable(DirectoryInfo directory, string executableName)
    {
        try
        {
            // Any file whose full path ends with the tool name counts as a match. An unreadable
            // folder throws inside the try and is reported as false.
            System.Collections.Generic.IEnumerable<System.IO.FileInfo> files = directory.GetFiles(Constants.ExeExtensionPattern);
            foreach (FileInfo fileInfo in files)
            {
                if (fileInfo.FullName.EndsWith(executableName))
                {
                    return true;
                }
            }
        }
        catch (Exception)
        {
        }

        return false;
    }

    public bool KillProcessesStartingWith(string procName)
    {
        try
        {
            // Only the first process whose name starts with procName is killed before returning
            // true. An exception, such as denied access to a process, ends the scan with false.
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.StartsWith(procName))
                {
                    proc.Kill();
                    return true;
                }
            }
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Implements the interface with the ActivationTool
    /// </summary>
    /// <param name="validationResult">The object which contains the validation result</param>
    public void HandleValidationResult(ValidationResult validationResult)
    {
        if (this.InvokeRequired)
        {
            // That's why we invoke, if the Update methods was called, from an another thread.
            ValidationResultHandler invokeUpdate = new ValidationResultHandler(this.HandleValidationResult);
            // BeginInvoke queues the same call on the UI thread and returns at once, so the caller
            // does not wait on the dialogs shown below.
            this.BeginInvoke(invokeUpdate, new object[] { validationResult });
            return;
        }

        // We (the Pronounce aplication) have successfully requested a valid license
        if (validationResult.Result)
        {
            // For these four process types the configured program starts before the licence files
            // are examined, so the launch also happens when the trial path or an activation prompt
            // follows.
            if (validationResult.ProcessType == LicenseProcessType.GenericValidation ||
                validationResult.ProcessType == LicenseProcessType.UpdateLicenses ||
                validationResult.ProcessType == LicenseProcessType.SilentActivation ||
                validationResult.ProcessType == LicenseProcessType.Activation)
            {
                try
                {
                    if (!string.IsNullOrEmpty(this.programStartPath))
                    {
                        lblInfo.Text = Launcher.resources.GetString(LocalizationKeys.refresh);
                        ProcessStartInfo processStartInfo = new ProcessStartInfo(this.programStartPath);
                        Process.Start(processStartInfo);
                        lblInfo.Text = Launcher.resources.GetString(LocalizationKeys.statReady);
                    }
                }
                catch (Exception exc)
                {
                    this.lblInfo.Text = exc.Message;
                }
            }

            // Empty licence list: an update result restarts the tool's update process. Otherwise a
            // trial still under GetNumberOfDays closes quietly with trial values, and an expired
            // trial prompts for activation, where Cancel falls back to the trial values.
            if (validationResult.Licenses.Count <= 0)
            {
                if (validationResult.ProcessType == LicenseProcessType.UpdateLicenses)
                {
                    this.SharedActionService.StartUpdateLicensesProcess();
                }
                else if (GetTrialDays() < GetNumberOfDays())
                {
                    // no available license 
                    this.PopulateTrialLicenceInfo();
                    this.Close();
                }
                else
                {
                    // no available license 
                    var result = MessageBox.Show(Launcher.resources.GetString(LocalizationKeys.msgLicNoneFoundActivate), Launcher.resources.GetString(LocalizationKeys.msgLicTitleActivationRequired), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                    if (result == DialogResult.OK)
                    {
                        this.SharedActionService.StartActivationProcess(GetLicenseFiles(), GetFilePathFromCommandLineForOpenFileDialog());
                    }
                    else
                    {
                        PopulateTrialLicenceInfo();
                        this.Close();
                    }
                }
            }
            else
            {
                List<LicenseInfo> perpetualLicenses = new List<LicenseInfo>();
                List<LicenseInfo> subscriptionLicenses = new List<LicenseInfo>();
                // Counts sum each file's LicenseCount. earliestExpiry starts at the calendar
                // maximum, so the first unexpired subscription always lowers it.
                DateTime today = DateTime.Today;
                int perpetualCount = 0;
                int subscriptionCount = 0;
                int expiredCount = 0;
                DateTime earliestExpiry = CultureInfo.CurrentCulture.Calendar.MaxSupportedDateTime;
                foreach (string file in validationResult.Licenses)
                {
                    FileInfo fi = new FileInfo(file);
                    LicenseInfo licInfo = new LicenseInfo();
                    licInfo = GetLicInfo(fi.FullName);
                    // Files are counted only when their product code is in productCodes, so that
                    // array must be set before a result with licences arrives.
                    if (this.productCodes.Contains(licInfo.ProductCode))
                    {
                        if (licInfo.IsSubscription)
                        {
                            // The expiry is parsed with the invariant culture and the day
                            // difference is truncated: an expiry 5 days after today gives 5 and is
                            // kept, while an expiry of today gives 0 and counts as expired.
                            DateTime expiry = DateTime.Parse(licInfo.ExpiryDate, CultureInfo.InvariantCulture);
                            licInfo.DaysToExpiry = (int)(expiry - today).TotalDays;
                            if (licInfo.DaysToExpiry > 0)
                            {
                                subscriptionLicenses.Add(licInfo);
                                subscriptionCount = subscriptionCount + licInfo.LicenseCount;
                                if (expiry < earliestExpiry)
                                {
                                    earliestExpiry = expiry;
                                }
                            }
                            else
                            {
                                expiredCount++;
                            }
                        }
                        else
                        {
                            perpetualLicenses.Add(licInfo);
                            perpetualCount = perpetualCount + licInfo.LicenseCount;
                        }
                    }
                }

                // Every file was filtered out or had lapsed. The message reports expiry if at
                // least one subscription lapsed, and otherwise reports that none was found.
                if (perpetualLicenses.Count == 0 && subscriptionLicenses.Count == 0)
                {
                    // no available license 
                    string message = expiredCount > 0
                        ? Launcher.resources.GetString(LocalizationKeys.msgLicExpired)
                        : Launcher.resources.GetString(LocalizationKeys.msgLicNoneFoundActivate);
                    var result = MessageBox.Show(message, Launcher.resources.GetString(LocalizationKeys.msgLicTitleActivationRequired), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                    if (result == DialogResult.OK)
                    {
                        this.SharedActionService.StartActivationProcess(GetLicenseFiles(), GetFilePathFromCommandLineForOpenFileDialog());
                    }
                    else
                    {
                        PopulateTrialLicenceInfo();
                        this.Close();
                    }
                }
                else
                {
                    if (subscriptionLicenses.Count > 0)
                    {
                        string expiringList = string.Empty;
                        foreach (LicenseInfo subscription in subscriptionLicenses)
                        {
                            // Subscriptions with 7 or fewer days left are collected, each built
                            // from its count, expiry date and days left, and one reminder box
                            // lists them all.
                            if (subscription.DaysToExpiry <= 7)
                            {
                                expiringList = expiringList + string.Format(Launcher.resources.GetString(LocalizationKeys.msgLicenseExpirationListItem), subscription.LicenseCount, DateTime.Parse(subscription.ExpiryDate, CultureInfo.InvariantCulture), subscription.DaysToExpiry) + Constants.ExpirationItemSeparator;
                            }
                        }

                        if (expiringList.Length > 0)
                        {
                            MessageBox.Show(Launcher.resources.GetString(LocalizationKeys.msgLicExpirationReminder) + Constants.ExpirationMessageSeparator + expiringList, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }

                    // A perpetual licence is preferred as the base record, and its totals are then
                    // replaced by sums over both sets. For example, perpetual counts 1 and 3 with
                    // one subscription of 2 give LicenseCount 6, PerpetualCount 4, ExpiringCount 2
                    // and HasMixedLicenses true. With no subscriptions, ExpiryDate receives the
                    // calendar maximum.
                    if (perpetualLicenses.Count > 0)
                    {
                        Launcher.licenseState = perpetualLicenses[0];
                    }
                    else
                    {
                        Launcher.licenseState = subscriptionLicenses[0];
                    }

                    Launcher.licenseState.LicenseCount = perpetualCount + subscriptionCount;
                    Launcher.licenseState.ExpiringCount = subscriptionCount;
                    Launcher.licenseState.PerpetualCount = perpetualCount;
                    Launcher.licenseState.HasMixedLicenses = perpetualLicenses.Count > 0 && subscriptionLicenses.Count > 0;
                    Launcher.licenseState.ExpiryDate = earliestExpiry.ToShortDateString();
                    this.Close();
                }
            }
        }
        else
        {
            // Only a silent activation that fails with sub-code 500 gets the activation prompt.
            // Every other failure falls through to the error box and closes the form.
            if (validationResult.ProcessType == LicenseProcessType.SilentActivation)
            {
                if (validationResult.ErrorSubCode == 500)
                {
                    // no available license 
                    var result = MessageBox.Show(Launcher.resources.GetString(LocalizationKeys.msgLicNoneFoundActivate), Launcher.resources.GetString(LocalizationKeys.msgLicTitleActivationRequired), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                    if (result == DialogResult.OK)
                    {
                        this.SharedActionService.StartActivationProcess(GetLicenseFiles(), GetFilePathFromCommandLineForOpenFileDialog());
                    }
                    else
                    {
                        PopulateTrialLicenceInfo();
                        this.Close();
                    }

                    return;
                }
            }

            string msg = Launcher.resources.GetString(LocalizationKeys.msgLicActivationProcessError);
            // The error text is built from the process type, error code, sub-code and the
            // localized text for that sub-code.
            MessageBox.Show(string.Format(msg, validationResult.ProcessType, validationResult.ErrorCode, validationResult.ErrorSubCode, this.GetActivationErrorMessage(validationResult.ErrorSubCode) ?? string.Empty), Launcher.resources.GetString(LocalizationKeys.msgTitleError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.Close();
        }
    }
    /// <summary>
    /// Trial values: while GetTrialDays is below 7 the status is 2 with 7 warning days and 37 grace
    /// days, and otherwise it is 1 with both at zero. DaysToExpiry gets the remaining trial days
    /// and LicenseCount gets GetServiceType's 3.
    /// </summary>
    private void PopulateTrialLicenceInfo()
    {
        // If no licence files are found then the trial period applies
        Launcher.licenseState.Status = GetLicenseStatus();
        Launcher.licenseState.DaysToExpiry = GetRemainDays();
        Launcher.licenseState.WarningDays = Launcher.licenseState.Status == 1 ? 0 : 7;
        Launcher.licenseState.GraceDays = Launcher.licenseState.Status == 1 ? 0 : 37;
        Launcher.licenseState.StatusMessage = Launcher.licenseState.Status == 1 ? "feat1580" : "feat1581";
        Launcher.licenseState.LicenseCount = GetServiceType();

    }
    private string GetActivationErrorMessage(int errorCode)
    {
        // The sub-code is zero-padded to three digits, so 510 gives ATErr510 and 5 gives ATErr005.
        // An empty lookup falls back to the generic no-message text.
        string errorMessageKey = "ATErr" + errorCode.ToString("000");

        string errorMessageValue = Launcher.resources.GetValueByKeyPrefix(errorMessageKey);

        if (string.IsNullOrEmpty(errorMessageValue))
        {
            return Launcher.resources.GetString(LocalizationKeys.ATErrNoErrorMessage);
        }
        else
        {
            return errorMessageValue;
        }
    }

    /// <summary>
    /// Gets the license file paths from the configuration.
    /// </summary>
    /// <returns>
    /// The array of file path
    /// </returns>
    public string[] GetLicenseFiles()
    {
        string paths = ConfigurationManager.AppSettings["FilePath"];
        if (!string.IsNullOrEmpty(paths))
        {
            // Splits on spaces, commas and semicolons and drops empty entries, so "a.lic; b.lic"
            // gives two paths. A missing or empty setting gives an empty array, never null.
            string[] arrPaths = paths.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return arrPaths;
        }

        return new string[0];
    }

    private string GetFilePathFromCommandLineForOpenFileDialog()
    {
        // Returns the DefaultPath setting unchanged; AppSettings yields null when the key is
        // absent.
        string path = ConfigurationManager.AppSettings["DefaultPath"];
        return path;
    }

    /// <summary>
    /// Gets license information from license file.
    /// </summary>
    /// <param name="licenseFilePath">license file path</param>
    /// <returns>licence information</returns>
    private LicenseInfo GetLicInfo(string licenseFilePath)
    {
        LicenseInfo LicInfo = new LicenseInfo();
        // Fields are assigned one after another, so a failure partway returns the struct as filled
        // so far. For example, a file that lacks expireDate still reports its product code and
        // counts.
        try
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(licenseFilePath);
            XmlNodeList elemList;
            //Read Product code
            elemList = doc.GetElementsByTagName("featureSet/name");
            LicInfo.ProductCode = elemList[0].InnerXml.ToString();
            //Read license id
            elemList = doc.GetElementsByTagName("versionString");
            LicInfo.LicenseId = elemList[0].InnerXml.ToString();
            //Read customer name
            elemList = doc.GetElementsByTagName("feature/name");
            LicInfo.CustomerName = elemList[0].InnerXml.ToString();
            //Read product version
            elemList = doc.GetElementsByTagName("serial");
            LicInfo.ProductVersion = elemList[0].InnerXml.ToString();
            //Read number of licenses
            elemList = doc.GetElementsByTagName("numberOfUsers");
            LicInfo.LicenseCount = Convert.ToInt32(elemList[0].InnerXml);      
            //Get subscription flag
            elemList = doc.GetElementsByTagName("hasExpireDate");

            LicInfo.IsSubscription = Convert.ToBoolean(elemList[0].InnerXml);
            //Get Expiration date
            elemList = doc.GetElementsByTagName("expireDate");

            LicInfo.ExpiryDate = elemList[0].InnerXml.ToString();

            XmlNode elem = doc.SelectSingleNode("feature/extensions");

            if (elem.HasChildNodes)
            {
                // Extension children are matched by exact element name, and each match overwrites
                // its field, so a repeated element leaves its last value.
                for (int i = 0; i < elem.ChildNodes.Count; i++)
                {
                    if (elem.ChildNodes[i].Name.Equals("e-typeID"))
                    {
                        LicInfo.WarningDays = Convert.ToInt32(elem.ChildNodes[i].InnerText);
                    }
                    if (elem.ChildNodes[i].Name.Equals("e-custID"))
                    {
                        LicInfo.StatusMessage = elem.ChildNodes[i].InnerText;
                    }
                    if (elem.ChildNodes[i].Name.Equals("validDays"))
                    {
                        LicInfo.GraceDays = Convert.ToInt32(elem.ChildNodes[i].InnerText);
                    }
                    if (elem.ChildNodes[i].Name.Equals("trialDays"))
                    {
                        LicInfo.Sequence = Convert.ToInt32(elem.ChildNodes[i].InnerText);
                    }
                }
            }

            return LicInfo;
        }
        catch
        {
            return LicInfo;
        }
    }

    #endregion Public Methods

    #region Helpers
    #region Memoization

    /// <summary>
    /// Restores the memoized time.
    /// </summary>
    private void RestoreTime()
    {
        var rmDict = StringResources.GetResourceManager();
        var allUserPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[Constants.AllUsersDataPathKey]);
        string customCipheredString = string.Empty;
        // The file name is the RegKeyValue value under Constants.XRegistryPath, joined to the
        // shared data folder. A missing key leaves only the folder path.
        string fileName = Path.Combine(allUserPath, (Registry.GetValue(Constants.XRegistryPath, @"RegKeyValue", string.Empty) ?? string.Empty).ToString());
        if (File.Exists(fileName))
        {
            string str = File.ReadAllText(fileName);
            // The key text is itself stored as Base64 in the string resources. After deciphering,
            // the first part is read as newDate and the second as oldDate.
            customCipheredString = BufferStore.Decipher(str, System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(rmDict.GetString(Constants.ProductBase))));
            string[] arr = customCipheredString.Split(Constants.X1XlictimeSeparator.ToCharArray());
            newDate = Convert.ToDateTime(arr[0], CultureInfo.InvariantCulture);
            oldDate = Convert.ToDateTime(arr[1], CultureInfo.InvariantCulture);
        }
        else
        {
            // Without the file, newDate is a random point up to 17,520,000 hours (2000 * 365 * 24)
            // after DateTime.MinValue, and oldDate equals it.
            this.newDate = DateTime.MinValue.AddHours(new Random().Next(2000 * 365 * 24));
            oldDate = newDate;
        }
    }

    /// <summary>
    /// Stores the memoized time.
    /// </summary>
    private void StoreTime()
    {
        var rmDict = StringResources.GetResourceManager();
        var allUserPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[Constants.AllUsersDataPathKey]);
        string customCipheredString =  string.Empty;
        string fileName = Path.Combine(allUserPath, (Registry.GetValue(Constants.XRegistryPath, @"RegKeyValue", string.Empty) ?? string.Empty).ToString());
        // Writes only when the stored old date is in the past. newDate stays the first field and
        // the current time becomes the old date, so a run started with the clock set before the
        // last exit leaves the file unchanged.
        if (oldDate < DateTime.Now)
        {
            try
            {
                string xx = newDate.ToString(Constants.DeFaultDateTimeFormat) + Constants.X1XlictimeSeparator + DateTime.Now.ToString(Constants.DeFaultDateTimeFormat,CultureInfo.InvariantCulture);
                customCipheredString = BufferStore.Cipher(xx, System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(rmDict.GetString(Constants.ProductBase))));
                File.WriteAllText(fileName, customCipheredString);
                FileSecurity fileSecurity = File.GetAccessControl(fileName);
                // Full control is granted to the Everyone SID, so runs under other accounts can
                // read and rewrite the file.
                fileSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(fileName, fileSecurity);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Gets the new time which comes from the file.
    /// </summary>
    /// <returns>The new time</returns>
    private DateTime GetNewDateTime()
    {
        return newDate;
    }

    /// <summary>
    /// Gets the old time which comes from the file.
    /// </summary>
    /// <returns>The old time</returns>
    private DateTime GetOldDateTime()
    {
        return oldDate;
    }

    /// <summary>
    /// Gets the length of the trial period in days.
    /// </summary>
    /// <returns>Number of trial days</returns>
    private int GetNumberOfDays()
    {
        return 7;
    }

    /// <summary>
    /// Gets the status of the license.
    /// </summary>
    /// <returns>The status of the license</returns>
    private int GetLicenseStatus()
    {
        // Status is 2 while fewer than GetNumberOfDays days have passed and 1 afterwards: 3 days
        // gives 2, and 7 days gives 1.
        if (this.GetTrialDays() < this.GetNumberOfDays())
        {
            return 2;
        }

        return 1;
    }

    /// <summary>
    /// Gets the number of days elapsed since the memoized time.
    /// </summary>
    /// <returns>The number of elapsed days</returns>
    private int GetTrialDays()
    {
        DateTime newTime = DateTime.Now;
        int daysFromLastExpired = this.GetNumberOfDays();
        // Days since newDate count only when now is later than both stored dates, and otherwise
        // the full 7 is returned, which ends the trial. For example, newDate 10 days ago and
        // oldDate yesterday give 10, while a clock set before oldDate gives 7.
        if ((newTime > this.GetNewDateTime()) && newTime > this.GetOldDateTime())
        {
            daysFromLastExpired = (DateTime.Now - this.GetNewDateTime()).Days;
        }

        return daysFromLastExpired;
    }

    /// <summary>
    /// Gets the remaining days.
    /// </summary>
    /// <returns>Remaining days of the license</returns>
    private int GetRemainDays()
    {
        // Clamped at zero: 3 days used gives 4, and 10 days used gives 0.
        int a = Math.Max(this.GetNumberOfDays() - this.GetTrialDays(), 0);
        return a;
    }

    /// <summary>
    /// Gets the service type
    /// </summary>
    /// <returns>The service type</returns>
    private int GetServiceType()
    {
        return 3;
    }

    #endregion Memoization

    #endregion Helpers

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed; otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
        this.lblInfo = new System.Windows.Forms.Label();
        this.SuspendLayout();
       
        this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lblInfo.Location = new System.Drawing.Point(0, 0);
        this.lblInfo.Name = "lblInfo";
        this.lblInfo.Size = new System.Drawing.Size(259, 57);
        this.lblInfo.TabIndex = 0;
        this.lblInfo.Text = "Checking license integrity ...";
        this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
       
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(259, 57);
        this.ControlBox = false;
        this.Controls.Add(this.lblInfo);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "MainForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.ResumeLayout(false);
    }

    #endregion Windows Form Designer generated code

    /// <summary>
    /// Information read from a license file
    /// </summary>
    public struct LicenseInfo
    {
        public string ProductCode;
        public string LicenseId;
        public string CustomerName;
        public string ProductVersion;
        public int LicenseCount;
        public bool IsSubscription;
        public string ExpiryDate;
        public int DaysToExpiry;
        public int Status;
        /// <summary>
        /// WarningDays, StatusMessage, GraceDays and Sequence come from extension elements in
        /// GetLicInfo, or from the trial rules in PopulateTrialLicenceInfo. DaysToExpiry is
        /// computed only for subscriptions.
        /// </summary>
        public int WarningDays;
        public int Sequence;
        public int GraceDays;
        public string StatusMessage;
        /// <summary>
        /// These three are set only on Launcher.licenseState after licences are summed.
        /// </summary>
        public bool HasMixedLicenses;
        public int PerpetualCount;
        public int ExpiringCount;
    }
}
