/*
 * Receives the product's remoting calls and forwards each one unchanged to ActivationToolForm
 * through Post, so the work runs later on the form's UI thread while the remote call returns at
 * once.
 */
using System;
using Pridelio.Shared;

namespace Pridelio.ActivationTool {
    /// <summary>
    /// The tool's IPC service: each call a product makes is handed to the window's thread and
    /// returns at once; the outcome goes back through IApplicationSharedAction.LicenseValidationResult.
    /// </summary>
    public class ActivationToolSharedAction : MarshalByRefObject, IActivationToolSharedAction {
        /// <summary>
        /// The one form that every call is forwarded to; the form's constructor publishes this
        /// object once.
        /// </summary>
        private readonly ActivationToolForm form;

        internal ActivationToolSharedAction(ActivationToolForm form) {
            this.form = form;
        }

        /// <summary>
        /// Lives as long as the tool, not for remoting's default lease.
        /// </summary>
        public override object InitializeLifetimeService() {
            // Returning null gives the object no lease, so remoting never expires it while the
            // channel stays registered.
            return null;
        }

        public void PerformGenericValidation() {
            this.form.Post(this.form.GenericValidation);
        }

        public void ShutDown() {
            // Close leads to OnFormClosed, which unregisters the server channel, so later calls no
            // longer reach the tool.
            this.form.Post(this.form.Close);
        }

        public void StartUpdateLicensesProcess() {
            this.form.Post(this.form.UpdateLicenses);
        }

        public void StartActivationProcess(String[] swids, String languageId) {
            this.form.Post(() => this.form.AskToken(LicenseProcessType.Activation, swids, languageId));
        }

        public void StartBindingProcess(String[] swids, String languageId) {
            this.form.Post(() => this.form.AskToken(LicenseProcessType.Binding, swids, languageId));
        }

        public void StartCancellationProcess(String[] swids, String languageId) {
            this.form.Post(() => this.form.AskToken(LicenseProcessType.Cancellation, swids, languageId));
        }

        public void StartReactivationProcess(String[] swids, String languageId) {
            this.form.Post(() => this.form.AskToken(LicenseProcessType.ReActivation, swids, languageId));
        }

        public void StartSilentActivationProcess(String[] swids, String tokenKey) {
            // The silent path shows no window; the token goes straight to the helper.
            this.form.Post(() => this.form.SilentActivation(swids, tokenKey));
        }

        public void StartUninstallationProcess() {
            // With null SWIDs, the form keeps the SWIDs stored by an earlier call.
            this.form.Post(() => this.form.Uninstall(null, null));
        }

        public void StartUninstallationProcess(String languageId) {
            this.form.Post(() => this.form.Uninstall(null, languageId));
        }

        public void StartUninstallationProcess(String[] swids, String languageId) {
            this.form.Post(() => this.form.Uninstall(swids, languageId));
        }
    }
}
