/*
 * Runs each license operation against the web service, the license files and the installation
 * records, and reports the outcome as a ValidationResult. Every Handle method starts from
 * PrePopulateResult, and most check the directories first. Most of them turn an ErrorCodeException
 * into result fields instead of letting it escape, and end by listing the remaining valid license
 * paths. Online cancellation and uninstallation read the license bytes before deleting anything,
 * so they can put files and records back if the service call fails. The offline variants change
 * only local state, or just mark that a request file was generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pridelio.Shared;
using Pridelio.ActivationTool.Exceptions;
using Pridelio.ActivationTool.Extensions;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Pridelio.ActivationTool.Core
{
    internal class ProcessesHelper
    {
        #region Vars

        /// <summary>
        /// Collaborators supplied by the constructor; the helper keeps no other state, so every
        /// operation works through these.
        /// </summary>
        readonly ServiceHelper _serviceHelper;
        readonly ConfigurationHelper _configHelper;
        readonly InstallationHelper _installationHelper;
        readonly LicenseHelper _licenseHelper;
        readonly ClientMachineIdHelper _midHelper;

        #endregion

        internal ProcessesHelper(ServiceHelper serviceHelper, ClientMachineIdHelper midHelper, InstallationHelper installationHelper, LicenseHelper licenseHelper, ConfigurationHelper configHelper)
        {
            _serviceHelper = serviceHelper;
            _configHelper = configHelper;
            _installationHelper = installationHelper;
            _licenseHelper = licenseHelper;
            _midHelper = midHelper;
        }

        #region Common

        /// <summary>
        /// Downloads every license the service holds for this machine and these SWIDs, and stores
        /// each file and installation record. It then saves those installations against the SWIDs.
        /// An empty answer stores nothing and still reaches InitResultIfOk.
        /// </summary>
        internal virtual ValidationResult HandleUpdateLicenses(string[] swIds)
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.UpdateLicenses);
            try
            {
                DirectoryCheck();

                List<int> installationIds = new List<int>();
                foreach (ServiceHelper.LicenseInfo licInfo in _serviceHelper.GetAllLicenses(_midHelper.GetCMID(), swIds))
                {
                    // We need to initialize at each iteration, for "InstallationID" to hold proper values
                    res.InstallationID = licInfo.InstallationId;
                    // Parsing comes before any write, so if it throws, nothing is stored for this
                    // installation, though earlier iterations stay stored.
                    XmlDocument newlicense = _licenseHelper.ParseToValidXmlLicense(licInfo.LicenseContent);
                    SaveOrUpdateLicenseAndRegisterInstallation(newlicense, licInfo.InstallationId);
                    installationIds.Add(licInfo.InstallationId);
                }

                // Runs only after the whole loop; an exception inside the loop skips it.
                _installationHelper.SaveAllForProducts(_installationHelper.GetAllByIds(installationIds), swIds);

                InitResultIfOk(res);
                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }
            // The id is cleared only when Result ends up true. Otherwise it keeps the installation
            // being processed when something threw; e.g. with licenses for 7 and 9 and a parse
            // error on 9, the result keeps 9.
            if (res.Result) res.InstallationID = 0;

            return res;
        }

        internal virtual ValidationResult HandleActivation(string token)
        {
            return HandleWebLicenseProcess(token, LicenseProcessType.Activation);
        }

        internal virtual ValidationResult HandleSilentActivation(string token)
        {
            return HandleWebLicenseProcess(token, LicenseProcessType.SilentActivation);
        }

        /// <summary>
        /// Shared by activation, silent activation and reactivation. Only ReActivation calls the
        /// service's reactivate endpoint; Activation and SilentActivation both call activate. The
        /// returned license is then parsed, stored and registered under the id the service gave.
        /// </summary>
        private ValidationResult HandleWebLicenseProcess(string token, LicenseProcessType lt)
        {
            // Any other process type is rejected before any directory or service work takes place.
            if(lt != LicenseProcessType.Activation
                && lt != LicenseProcessType.ReActivation
                && lt != LicenseProcessType.SilentActivation)
            {
                throw new ArgumentNullException("lt", "Enum '" + lt + "' is not supported for this method.");
            }

            ValidationResult res = PrePopulateResult(lt);
            try
            {
                DirectoryCheck();

                string mid = _midHelper.GetCMID();
                ServiceHelper.LicenseInfo info;

                if (lt == LicenseProcessType.ReActivation)
                    info = _serviceHelper.ReactivateLicense(token, mid);
                else
                    info = _serviceHelper.ActivateLicense(token, mid);

                // Set before parsing, so a failure in the following steps still reports which
                // installation was involved.
                res.InstallationID = info.InstallationId;

                XmlDocument newlicense = _licenseHelper.ParseToValidXmlLicense(info.LicenseContent);

                SaveOrUpdateLicenseAndRegisterInstallation(newlicense, info.InstallationId);

                InitResultIfOk(res);
                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }

            
            return res;
        }

        internal virtual ValidationResult HandleOfflineActivation()
        {
            return PrepareOfflineResult(LicenseProcessType.Activation);
        }

        /// <summary>
        /// Writes the license file first, then registers the installation with the path that write
        /// returned, so the record points where the file was actually saved.
        /// </summary>
        internal virtual void SaveOrUpdateLicenseAndRegisterInstallation(XmlDocument xmlLicense, int installationId)
        {
            string path = _licenseHelper.SaveOrUpdateLicense(xmlLicense, installationId);
            _installationHelper.AddOrUpdate(new Installation(installationId, path));
        }

        /// <summary>
        /// Marks the result with the RequestFileGenerated sub-code instead of calling
        /// InitResultIfOk. Result is not set here, and there is no directory check or exception
        /// handling.
        /// </summary>
        ValidationResult PrepareOfflineResult(LicenseProcessType type)
        {
            ValidationResult res = PrePopulateResult(type);
            var licensesPathes = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();

            res.ErrorCode = ErrorCodes.ActivationToolCode;
            res.ErrorSubCode = ErrorCodes.ActivationTool.RequestFileGenerated;
            res.Licenses = licensesPathes;

            return res;
        }

        internal virtual ValidationResult HandleReactivation(string token)
        {
            return HandleWebLicenseProcess(token, LicenseProcessType.ReActivation);
        }

        /// <summary>
        /// Same outcome as PrepareOfflineResult, but an ErrorCodeException from the listing is
        /// turned into result fields.
        /// </summary>
        internal virtual ValidationResult HandleOfflineReactivation()
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.ReActivation);
            try
            {
                List<string> licensesPathes = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();

                res.ErrorCode = ErrorCodes.ActivationToolCode;
                res.ErrorSubCode = ErrorCodes.ActivationTool.RequestFileGenerated;
                res.Licenses = licensesPathes;
            }
            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }

            return res;
        }

        /// <summary>
        /// Binds each valid, unbound installation of the given SWIDs to the machine id mid, and
        /// stores the license the service returns for each. When none qualify, the service is not
        /// called and only the listing runs.
        /// </summary>
        internal virtual ValidationResult HandleBinding(string token, string mid, string[] swIds)
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.Binding);
            try
            {
                DirectoryCheck();

                var installations = _installationHelper.GetAllForProduct(swIds);
                var valInstallations = _licenseHelper.GetAllValidAndUnboundInstallations(installations);

                foreach (var ins in valInstallations)
                {
                    var info = _serviceHelper.BindLicense(token, mid, ins.InstallationId, swIds);
                    var licDoc = _licenseHelper.ParseToValidXmlLicense(info.LicenseContent);

                    SaveOrUpdateLicenseAndRegisterInstallation(licDoc, info.InstallationId);

                    // A returned code is copied only when both code and sub-code are non-zero;
                    // with several installations, the last such pair wins.
                    if (info.ErrorCode != 0 && info.ErrorSubCode != 0)
                    {
                        res.ErrorCode = info.ErrorCode;
                        res.ErrorSubCode = info.ErrorSubCode;
                    }
                }
                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }
            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }
            // Called after the catch, so when default results are enabled they overwrite the codes
            // even after an exception or a copied bind code.
            InitResultIfOk(res);
            return res;
        }

        /// <summary>
        /// Online cancellation. The service maps the token to an installation id, then the local
        /// file and record are removed, and only then is the license cancelled on the service.
        /// </summary>
        internal virtual ValidationResult HandleCancellation(string token)
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.Cancellation);
            try
            {
                DirectoryCheck();
                var mid = _midHelper.GetCMID();
                var iID = _serviceHelper.GetInstallationId(token, mid);

                var installations = _installationHelper.GetAll();
                var installation = _installationHelper.GetOneById(installations, iID);

                // The service recognised the token, but this machine has no installation record
                // with that id.
                if (installation == null) throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InstallationFileMissingId);

                res.InstallationID = installation.InstallationId;
                // The bytes are read before deletion so the file can be written back if a later
                // step fails.
                var license = _licenseHelper.FileToBytes(installation.Path);

                try
                {
                    _licenseHelper.DeleteXmlLicense(installation.Path);
                    RemoveIfInstalationContainsPath(installations, installation.InstallationId);
                    _serviceHelper.CancelLicense(token, _midHelper.GetCMID());
                }

                catch (ErrorCodeException ec)
                {
                    // Puts the record and the file back in reverse of the removal.
                    try
                    {
                        _installationHelper.AddOrUpdate(installation);
                        _licenseHelper.SaveOrUpdateLicense(installation.Path, license);
                        // This bare rethrow is itself caught by the inner catch. So when restoring
                        // succeeds or fails with an ErrorCodeException, a new exception with ec's
                        // codes leaves here, its message joining ec's with the one the inner catch
                        // received.
                        throw;
                    }
                    catch (ErrorCodeException ecIn)
                    {
                        throw new ErrorCodeException(ec.ErrorCode, ec.ErrorSubCode, string.Format(CultureInfo.InvariantCulture, "{0} At file reverse: {1}", ec.Message, ecIn.Message));
                    }
                }

                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }

            // As in HandleBinding, this runs whether or not an exception was caught.
            InitResultIfOk(res);

            return res;
        }

        /// <summary>
        /// Offline counterpart of HandleCancellation. It removes the file and record for the given
        /// installation without contacting the service and without any rollback.
        /// </summary>
        internal virtual ValidationResult HandleOfflineCancellation(int installationId)
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.Cancellation);
            try
            {
                DirectoryCheck();

                var installations = _installationHelper.GetAll();
                var installation = _installationHelper.GetOneById(installations, installationId);

                if (installation == null) throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InstallationFileMissingId);

                res.InstallationID = installation.InstallationId;
               
                _licenseHelper.DeleteXmlLicense(installation.Path);
                // The installation list is saved only when it actually held this id.
                RemoveIfInstalationContainsPath(installations, installation.InstallationId);

                InitResultIfOk(res);
                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }

            return res;
        }

        /// <summary>
        /// Removes every license of the given SWIDs locally, then cancels them all on the service.
        /// It rolls the local removal back if any of that fails.
        /// </summary>
        internal virtual ValidationResult HandleUnistallation(string[] swIds)
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.Uninstallation);
            try
            {
                DirectoryCheck();

                var mid = _midHelper.GetCMID();
                var installations = _installationHelper.GetAllForProduct(swIds);

                // With no installations for these SWIDs, nothing is deleted and the service is not
                // called, yet the result is still initialised and listed.
                if (installations.Count > 0)
                {
                    // Every license is read into memory before the first delete, so all can be
                    // restored if a later step throws.
                    Dictionary<Installation, byte[]> licenses = new Dictionary<Installation, byte[]>();
                    foreach (var ins in installations)
                    {
                        licenses.Add(ins, _licenseHelper.FileToBytes(ins.Path));
                    }

                    // Local removal comes first and CancelAllLicenses last, so the service is only
                    // told once the files and records are gone.
                    try
                    {
                        foreach (var ins in installations)
                        {
                            _licenseHelper.DeleteXmlLicense(ins.Path);
                        }
                        _installationHelper.RemoveAll(installations);
                        installations.Clear();
                        _installationHelper.ClearIfEmpty();
                        _serviceHelper.CancelAllLicenses(mid, swIds);
                    }

                    catch (ErrorCodeException ec)
                    {
                        try
                        {
                            // Writes the saved bytes back and re-registers the installations; as
                            // in HandleCancellation, the rethrow below is caught by the inner
                            // catch and wrapped.
                            RestoreLicenses(licenses, swIds);
                            throw;
                        }
                        catch(ErrorCodeException ecIn)
                        {
                            throw new ErrorCodeException(ec.ErrorCode, ec.ErrorSubCode, string.Format(CultureInfo.InvariantCulture, "{0} At file reverse: {1}", ec.Message, ecIn.Message));
                        }
                    }
                }

                InitResultIfOk(res);
                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }

            return res;
        }

        /// <summary>
        /// Writes each saved license back to its original path, then saves all restored
        /// installations against the SWIDs in one call. If a write throws, earlier files are back
        /// on disk but no record has been saved yet.
        /// </summary>
        void RestoreLicenses(Dictionary<Installation, byte[]> licenses, IEnumerable<string> swIds)
        {
            List<Installation> restored = new List<Installation>();
            foreach (var kvp in licenses)
            {
                restored.Add(kvp.Key);
                _licenseHelper.SaveOrUpdateLicense(kvp.Key.Path, licenses[kvp.Key]);
            }
            _installationHelper.SaveAllForProducts(restored, swIds);
        }


        /// <summary>
        /// Local-only uninstall. It deletes every license file of the SWIDs' installations and
        /// removes their records, with no service call and no rollback.
        /// </summary>
        internal virtual ValidationResult HandleOfflineUninstallation(string[] swIds)
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.Uninstallation);
            try
            {
                DirectoryCheck();
                var installations = _installationHelper.GetAllForProduct(swIds);
                var installationIds = _installationHelper.GetAllIds(installations);

                Installation installation;
                // Each id is looked up again in the same list; a missing match throws before the
                // remaining files are deleted, while earlier ones are already gone.
                foreach (int iId in installationIds)
                {
                    installation = _installationHelper.GetOneById(installations, iId);
                    if(installation == null) throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InstallationFileMissingId);
                    _licenseHelper.DeleteXmlLicense(installation.Path);
                }

                _installationHelper.RemoveAll(installations);
                installations.Clear();
                _installationHelper.ClearIfEmpty();

                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }

            // Applied after the catch, so enabled defaults replace even an error result.
            InitResultIfOk(res);

            return res;
        }

        /// <summary>
        /// Only checks directories and lists valid licenses; InitResultIfOk is not applied, so
        /// configured defaults never affect this result.
        /// </summary>
        internal virtual ValidationResult HandleGenericValidation()
        {
            ValidationResult res = PrePopulateResult(LicenseProcessType.GenericValidation);
            try
            {
                DirectoryCheck();
                res.Licenses = _licenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }

            catch (ErrorCodeException ec)
            {
                res.InitValidationResultFromException(ec);
            }
            
            return res;
        }

        /// <summary>
        /// Makes sure the installations and licenses directories exist and can be accessed.
        /// </summary>
        void DirectoryCheck()
        {
            _installationHelper.CreateDirectoryAndCheckAccessRights();
            _licenseHelper.CreateDirectoryAndCheckAccessRights();
        }

        /// <summary>
        /// It does not inspect the result. When EnableDefaultResult is on, it replaces Result and
        /// both codes with the configured defaults; otherwise it leaves them unchanged.
        /// </summary>
        void InitResultIfOk(ValidationResult valRes)
        {
            if (_configHelper.EnableDefaultResult)
            {
                valRes.Result = _configHelper.DefaultResult;
                valRes.ErrorCode = _configHelper.DefaultErrorCode;
                valRes.ErrorSubCode = _configHelper.DefaultErrorSubCode;
            }
        }

        /// <summary>
        /// Only ProcessType is set; every other field keeps its default until a Handle method fills
        /// it.
        /// </summary>
        ValidationResult PrePopulateResult(LicenseProcessType type)
        {
            var valRes = new ValidationResult();
            valRes.ProcessType = type;
            return valRes;
        }

        /// <summary>
        /// Removes the installation with this id from the list and persists the list; when the id
        /// is absent, neither step runs and nothing is written.
        /// </summary>
        void RemoveIfInstalationContainsPath(System.Collections.Generic.List<Installation> licenseInfo, int installationId)
        {
            if (_installationHelper.Contains(licenseInfo, installationId))
            {
                _installationHelper.RemoveIfContains(licenseInfo, installationId);
                _installationHelper.SaveAll(licenseInfo);
            }
        }

        #endregion


    }
}
