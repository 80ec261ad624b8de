/*
 * Runs the tool's licence processes for a product that talks to it over .NET remoting IPC. The
 * constructor builds the helpers around one ConfigurationHelper. It then publishes
 * ActivationToolSharedAction on a server channel and builds a proxy to the product's
 * IApplicationSharedAction, both named with the configured port. Incoming calls are queued onto
 * the UI thread with Post. Token-driven processes go through AskToken and the action button, which
 * uses the online helper calls when ServiceHelper.CheckConnection succeeds and the offline request
 * and licence-file flows otherwise. Every path ends in Deliver, which logs the ValidationResult
 * and hands it to the product, while swids, mode and defaultPath carry one request's context
 * between these steps.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using Pridelio.ActivationTool.Core;
using Pridelio.ActivationTool.Core.Offline.Base;
using Pridelio.ActivationTool.Core.Offline.Processes;
using Pridelio.ActivationTool.Exceptions;
using Pridelio.ActivationTool.Properties;
using Pridelio.Shared;

namespace Pridelio.ActivationTool {
    /// <summary>
    /// The tool's window. It serves IActivationToolSharedAction over IPC, reaches the product's
    /// IApplicationSharedAction, and shows itself only while it asks for a token.
    /// </summary>
    public partial class ActivationToolForm : Form {
        // The IPC names the product uses too, each followed by the shared "port" setting.
        internal const string ServerPortName = "PridelioActivationTool";
        internal const string ServiceObjectName = "ActivationToolSharedAction";
        internal const string ProductPortName = "PridelioApplication";
        internal const string ProductObjectName = "ApplicationSharedAction";

        private readonly ProcessesHelper processesHelper;
        private readonly ServiceHelper serviceHelper;
        private readonly InstallationHelper installationHelper;
        private readonly LicenseHelper licenseHelper;
        private readonly ClientMachineIdHelper midHelper;
        /// <summary>
        /// A remoting proxy: creating it does not contact the product, so a product that is not
        /// listening only shows up as exceptions on calls, which GenericValidation and Deliver
        /// catch and log.
        /// </summary>
        private readonly IApplicationSharedAction product;
        /// <summary>
        /// Kept so that OnFormClosed can unregister this same channel.
        /// </summary>
        private readonly IpcServerChannel serverChannel;

        /// <summary>
        /// Set by AskToken and read when the action or close button is pressed, so both buttons
        /// report under the process the window was opened for.
        /// </summary>
        private LicenseProcessType mode;
        /// <summary>
        /// Starts empty rather than null; GenericValidation turns a null answer into an empty
        /// array, and AskToken and Uninstall keep the previous value when passed null.
        /// </summary>
        private string[] swids = new string[0];
        /// <summary>
        /// Initial directory for the save and open file dialogs of the offline flows.
        /// </summary>
        private string defaultPath;
        /// <summary>
        /// True only from AskToken until HideWindow; SetVisibleCore reads it to keep the form
        /// hidden at all other times.
        /// </summary>
        private bool asking;

        public ActivationToolForm() {
            InitializeComponent();

            // One configuration object is shared by all helpers, and they are built in dependency
            // order, since LicenseHelper takes the InstallationHelper and ProcessesHelper takes
            // every other helper.
            ConfigurationHelper config = new ConfigurationHelper();
            this.serviceHelper = new ServiceHelper(config);
            this.midHelper = new ClientMachineIdHelper();
            this.installationHelper = new InstallationHelper(config);
            this.licenseHelper = new LicenseHelper(config, this.installationHelper, new XmlRsaManager());
            this.processesHelper = new ProcessesHelper(this.serviceHelper, this.midHelper, this.installationHelper, this.licenseHelper, config);

            this.serverChannel = new IpcServerChannel(ServerPortName + config.Port);
            ChannelServices.RegisterChannel(this.serverChannel, false);
            // A single instance is published as a well-known object, so every call the product
            // makes lands on the same object, which holds this form.
            RemotingServices.Marshal(new ActivationToolSharedAction(this), ServiceObjectName);
            // The client channel that calls the product gets a unique name from a new Guid, so it
            // cannot clash with the server channel registered above, and it serialises calls with
            // the binary formatter.
            ChannelServices.RegisterChannel(new IpcClientChannel(ServerPortName + Guid.NewGuid(), new BinaryClientFormatterSinkProvider()), false);
            this.product = (IApplicationSharedAction)Activator.GetObject(typeof(IApplicationSharedAction), "ipc://" + ProductPortName + config.Port + "/" + ProductObjectName);

            // The first validation runs once the message loop does.
            this.CreateHandle();
            // BeginInvoke needs a window handle, which is why CreateHandle runs just before this
            // call even though the form stays hidden.
            this.Post(this.GenericValidation);
        }

        /// <summary>
        /// BeginInvoke queues the action on the UI thread and returns at once, so remoting threads
        /// never touch controls and the product's call does not wait for a process to finish.
        /// </summary>
        internal void Post(Action action) {
            this.BeginInvoke(action);
        }

        /// <summary>
        /// The window stays hidden unless a token is asked.
        /// </summary>
        protected override void SetVisibleCore(bool value) {
            // Every request to show the form becomes a hide while asking is false, so the tool
            // runs its message loop with no visible window.
            base.SetVisibleCore(value && this.asking);
        }

        /// <summary>
        /// Asks the product for its SWIDs, validates the licences on this machine and hands the
        /// result back.
        /// </summary>
        internal void GenericValidation() {
            try {
                // The product is asked first; if it cannot be reached, the failure is logged, no
                // result is delivered, and swids keeps its old value.
                this.swids = this.product.GetSWIDs() ?? new string[0];
            } catch (Exception ex) {
                LoggerHelper.LogError("The product cannot be reached.", ex);
                return;
            }
            // The generic validation itself takes no SWIDs; the fetched array serves later
            // processes that read this.swids.
            this.Deliver(this.processesHelper.HandleGenericValidation());
        }

        internal void UpdateLicenses() {
            // Uses whatever SWIDs the last validation, token request or silent activation stored.
            this.Deliver(this.processesHelper.HandleUpdateLicenses(this.swids));
        }

        internal void SilentActivation(string[] productSwids, string token) {
            // Stored as given, so here a null array replaces the previous one, unlike in AskToken
            // and Uninstall.
            this.swids = productSwids;
            this.Deliver(this.processesHelper.HandleSilentActivation(token));
        }

        /// <summary>
        /// Shows the window for the process; the user's token is taken by the action button.
        /// </summary>
        internal void AskToken(LicenseProcessType process, string[] productSwids, string folder) {
            this.mode = process;
            this.swids = productSwids ?? this.swids;
            this.defaultPath = folder;
            switch (process) {
                case LicenseProcessType.Activation:
                    this.SetTexts(Resources.ActivationHeaderText, Resources.ActivateBtnTitle);
                    break;
                case LicenseProcessType.Binding:
                    this.SetTexts(Resources.BindingHeaderText, Resources.BindBtnTitle);
                    break;
                case LicenseProcessType.Cancellation:
                    this.SetTexts(Resources.CancellationHeaderText, Resources.CancelBtnTitle);
                    break;
                // ReActivation, and any value not listed above, gets the reactivation texts.
                default:
                    this.SetTexts(Resources.ReactivationHeaderText, Resources.ReactivateBtnTitle);
                    break;
            }
            // The old token is cleared, and asking is set before Show because SetVisibleCore would
            // otherwise keep the window hidden; Activate brings the window to the front.
            this.tokenTextBox.Text = string.Empty;
            this.asking = true;
            this.Show();
            this.Activate();
        }

        private void SetTexts(string header, string action) {
            this.Text = Resources.FormTitle;
            this.headerLabel.Text = header;
            this.messageLabel.Text = Resources.InputTokenMessageText;
            this.actionButton.Text = action;
            this.closeButton.Text = Resources.CloseBtnTitle;
        }

        private void actionButton_Click(object sender, EventArgs e) {
            // Surrounding spaces are trimmed before validation, and when ValidateToken rejects the
            // token the window stays open for another try.
            string token = this.tokenTextBox.Text.Trim();
            if (!new ValidationHelper(this.swids, true, this).ValidateToken(token)) {
                return;
            }
            // The window is hidden before any network work, so asking is false again and the
            // dialogs that follow open over a hidden owner.
            this.HideWindow();
            // When the service is reachable, the online helper call for the current mode runs and
            // its result is delivered directly.
            if (this.serviceHelper.CheckConnection()) {
                this.Deliver(this.RunOnline(token));
            } else if (this.mode == LicenseProcessType.Binding) {
                this.ShowError(Resources.BindingNoConnectionMessageText);
                this.Deliver(RequestProcess.Result(this.mode, new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS)));
            } else {
                // Activation and cancellation each have their own message; every other mode that
                // reaches here gets the reactivation text.
                string message = this.mode == LicenseProcessType.Activation ? Resources.ActivationOfflineModeMessageText
                    : this.mode == LicenseProcessType.Cancellation ? Resources.CancellationOfflineModeMessageText
                    : Resources.ReactivationOfflineModeMessageText;
                // One callback starts the offline flow with the same mode and token; the other
                // reports OfflineModeFlowCancel, so the product still receives an outcome.
                MessageDialog.ShowMessage(this, message, false, r => this.RunOffline(this.mode, token), r => this.Deliver(RequestProcess.Result(this.mode, new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.OfflineModeFlowCancel))), null);
            }
        }

        private ValidationResult RunOnline(string token) {
            // Only the binding case catches ErrorCodeException, because it first reads the CMID,
            // whose lookup throws that type; exceptions from the other helpers rise to the click
            // handler.
            switch (this.mode) {
                case LicenseProcessType.Activation:
                    return this.processesHelper.HandleActivation(token);
                case LicenseProcessType.Cancellation:
                    return this.processesHelper.HandleCancellation(token);
                case LicenseProcessType.Binding:
                    try {
                        return this.processesHelper.HandleBinding(token, this.midHelper.GetCMID(), this.swids);
                    } catch (ErrorCodeException ec) {
                        return RequestProcess.Result(this.mode, ec);
                    }
                default:
                    return this.processesHelper.HandleReactivation(token);
            }
        }

        /// <summary>
        /// The offline flows: a request file to take to the licence server, and for activation and
        /// reactivation the licence file it sent back.
        /// </summary>
        internal void RunOffline(LicenseProcessType process, string token) {
            // The flow captures the current SWIDs array and the window's dialog callbacks now, so
            // a later reassignment of this.swids does not reach it.
            OfflineFlowData ofd = this.NewFlow(process, token);
            try {
                // The CMID is read before any dialog, so a failing lookup ends the flow at once
                // through the catch below.
                ofd.Mid = this.midHelper.GetCMID();
                switch (process) {
                    case LicenseProcessType.Activation:
                        // The licence-file process runs first; when the user has no licence file,
                        // it falls back to the request process passed in here.
                        new ActivationLicenseProcess(new RequestProcess()).Start(ofd);
                        break;
                    case LicenseProcessType.ReActivation:
                        new ReactivationLicenseProcess(new ReactivationRequestProcess()).Start(ofd);
                        break;
                    case LicenseProcessType.Cancellation:
                        int installationId;
                        // A cancelled prompt gives null and an entry such as "abc" fails to parse,
                        // and both are reported as CannotParseInstallationId; an entry of "42"
                        // cancels installation 42 only.
                        if (!int.TryParse(ofd.AskInstallationId(), out installationId)) {
                            throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotParseInstallationId);
                        }
                        ofd.InstallationIds = new[] { installationId };
                        new CancellationRequestProcess().Start(ofd);
                        break;
                    default:
                        // Uninstallation, the remaining case, sends a request covering every
                        // installation id in the installations file.
                        ofd.AllInstallations = this.installationHelper.GetAllIds(this.installationHelper.GetAll());
                        new UninstallRequestProcess().Start(ofd);
                        break;
                }
            } catch (ErrorCodeException ec) {
                this.Deliver(RequestProcess.Result(process, ec));
            }
        }

        /// <summary>
        /// Never shows the token window: online it delivers the helper's uninstall result, and
        /// offline it offers the uninstall request flow, which runs with no token.
        /// </summary>
        internal void Uninstall(string[] productSwids, string folder) {
            this.swids = productSwids ?? this.swids;
            this.defaultPath = folder;
            if (this.serviceHelper.CheckConnection()) {
                this.Deliver(this.processesHelper.HandleUnistallation(this.swids));
            } else {
                MessageDialog.ShowMessage(this, Resources.UninstallationOfflineModeMessageText, false, r => this.RunOffline(LicenseProcessType.Uninstallation, null), r => this.Deliver(RequestProcess.Result(LicenseProcessType.Uninstallation, new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.OfflineModeFlowCancel))), null);
            }
        }

        /// <summary>
        /// The offline process classes reach the helpers, the user and the product only through
        /// these members, and Finished is Deliver, so each process reports its own outcome.
        /// </summary>
        internal OfflineFlowData NewFlow(LicenseProcessType process, string token) {
            return new OfflineFlowData {
                ProcessHelper = this.processesHelper,
                LicenseHelper = this.licenseHelper,
                ProcessType = process,
                SWIDs = this.swids,
                Token = token,
                ChooseRequestFile = this.ChooseRequestFile,
                ChooseLicenseFile = this.ChooseLicenseFile,
                AskInstallationId = () => this.AskText(Resources.InputInstallationIdMessageText),
                Finished = this.Deliver,
            };
        }

        /// <summary>
        /// Proposes request.xml in defaultPath; if the dialog is cancelled, an error is shown and
        /// null goes back to the flow.
        /// </summary>
        private string ChooseRequestFile() {
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Title = Resources.SaveRequestMessageText;
                dialog.InitialDirectory = this.defaultPath;
                dialog.FileName = "request.xml";
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    return dialog.FileName;
                }
            }
            this.ShowError(Resources.RequestNotSavedMessageText);
            return null;
        }

        /// <summary>
        /// path is set only inside the callback, so it stays null if the callback has not run by
        /// the time ShowMessage returns or the open dialog is cancelled; ActivationLicenseProcess
        /// treats null as having no licence file yet.
        /// </summary>
        private string ChooseLicenseFile() {
            string path = null;
            MessageDialog.ShowMessage(this, Resources.AskLicenseMessageText, false, r => {
                using (OpenFileDialog dialog = new OpenFileDialog()) {
                    dialog.InitialDirectory = this.defaultPath;
                    if (dialog.ShowDialog(this) == DialogResult.OK) {
                        path = dialog.FileName;
                    }
                }
            }, null, null);
            return path;
        }

        /// <summary>
        /// A small modal box with one text field; null when the user cancels.
        /// </summary>
        private string AskText(string message) {
            // Only the OK button sets a dialog result, so closing the box any other way returns
            // null; the entered text is trimmed.
            using (Form box = new Form()) {
                Label label = new Label { Text = message, Dock = DockStyle.Top, AutoSize = true };
                TextBox text = new TextBox { Dock = DockStyle.Top };
                Button ok = new Button { Text = Resources.ActivateBtnTitle, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                box.Controls.AddRange(new Control[] { text, label, ok });
                box.AcceptButton = ok;
                box.ClientSize = new System.Drawing.Size(300, 80);
                box.StartPosition = FormStartPosition.CenterParent;
                return box.ShowDialog(this) == DialogResult.OK ? text.Text.Trim() : null;
            }
        }

        private void ShowError(string message) {
            // Blocks until the user closes the box, then disposes it.
            CustomMessageBox box = new CustomMessageBox(message);
            box.StartPosition = FormStartPosition.CenterParent;
            box.ShowDialog(this);
            box.Dispose();
        }

        private void closeButton_Click(object sender, EventArgs e) {
            // Closing the window also ends the request with a delivered result under the current
            // mode.
            this.HideWindow();
            this.Deliver(RequestProcess.Result(this.mode, new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.OfflineModeFlowCancel)));
        }

        private void HideWindow() {
            // asking is cleared before Hide, so any later request to show the form stays
            // suppressed until the next AskToken.
            this.asking = false;
            this.Hide();
        }

        /// <summary>
        /// Hands a process's outcome to the product.
        /// </summary>
        internal void Deliver(ValidationResult result) {
            // Every outcome is logged with its process type, result and error code/sub-code before
            // delivery.
            LoggerHelper.LogInfo(string.Format("{0}: {1} {2}/{3}", result.ProcessType, result.Result, result.ErrorCode, result.ErrorSubCode));
            try {
                // If the product cannot be reached, this only writes a log entry; the result is
                // neither kept nor sent again.
                this.product.LicenseValidationResult(result);
            } catch (Exception ex) {
                LoggerHelper.LogError("The product cannot be reached.", ex);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e) {
            // Frees the tool's IPC port name when the window closes, for example after the product
            // calls ShutDown.
            ChannelServices.UnregisterChannel(this.serverChannel);
            base.OnFormClosed(e);
        }
    }
}
