/*
 * Declares the contract between the activation tool and the host application. The tool exposes one
 * entry point per licensing process, and the application receives each ValidationResult and
 * supplies the software IDs. The enums record a result's progress and which process produced it.
 */
using System;
using System.Xml.Serialization;

namespace Pridelio.Shared
{
    public interface IActivationToolSharedAction
    {
        void PerformGenericValidation();
        void ShutDown();
        void StartUpdateLicensesProcess();
        void StartActivationProcess(String[] swids, String languageId);
        void StartBindingProcess(String[] swids, String languageId);
        void StartCancellationProcess(String[] swids, String languageId);
        void StartUninstallationProcess();
        void StartUninstallationProcess(String languageId);
        void StartUninstallationProcess(String[] swids, String languageId);
        void StartReactivationProcess(String[] swids, String languageId);
        void StartSilentActivationProcess(String[] swids, String tokenKey);


    }

    public interface IApplicationSharedAction
    {
        void LicenseValidationResult(ValidationResult result);
        String[] GetSWIDs();
    }

    /// <summary>
    /// Finished is 0, so it is the default for a ProcessStatus field, and a new ValidationResult
    /// reports Finished until its status is set.
    /// </summary>
    public enum ProcessStatus{
        Finished = 0,
        Running = 1
    }

    public enum LicenseProcessType
    {
        /// <summary>
        /// XmlSerializer reads and writes these strings instead of the member names, so
        /// Cancellation appears in XML as "Cancelation". Renaming a member leaves the XML
        /// unchanged, but editing a string stops older documents from parsing.
        /// </summary>
        [XmlEnum("Activation")]
        Activation,
        [XmlEnum("Cancelation")]
        Cancellation,
        [XmlEnum("ReActivation")]
        ReActivation,
        [XmlEnum("GenericValidation")]
        GenericValidation,
        [XmlEnum("Uninstallation")]
        Uninstallation,
        [XmlEnum("Binding")]
        Binding,
        [XmlEnum("UpdateLicenses")]
        UpdateLicenses,
        [XmlEnum("SilentActivation")]
        SilentActivation
        
    }
}
