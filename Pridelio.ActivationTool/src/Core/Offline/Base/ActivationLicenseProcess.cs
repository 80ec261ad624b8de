/*
 * Starts an offline activation by asking for the licence file. With a file, it checks and stores
 * the licence and reports the result through ofd.Finished; without one, it hands the flow to the
 * request process it was built with.
 */
using System;
using System.IO;
using Pridelio.ActivationTool.Exceptions;
using Pridelio.ActivationTool.Extensions;
using Pridelio.Shared;

namespace Pridelio.ActivationTool.Core.Offline.Base
{
    /// <summary>
    /// Takes in the licence file the licence server sent for a request. A user who has none yet is
    /// handed to the calling request process, which writes the request.
    /// </summary>
    class ActivationLicenseProcess : IOfflineProcess
    {
        readonly IOfflineProcess _callingProcess;

        public ActivationLicenseProcess(IOfflineProcess callingProcess)
        {
            _callingProcess = callingProcess;
        }

        public void Start(OfflineFlowData ofd)
        {
            string path = ofd.ChooseLicenseFile();
            // A null or empty path, from a cancelled dialog or from a user who has no file, means
            // the request has to be written first.
            if (string.IsNullOrEmpty(path))
            {
                _callingProcess.Start(ofd);
                return;
            }
            ofd.Finished(ProcessLicence(ofd, path));
        }

        protected virtual ValidationResult ProcessLicence(OfflineFlowData ofd, string filePath)
        {
            // This class reports its results as Activation, and a subclass can override this
            // method to report another type.
            return ProcessLicence(ofd, filePath, LicenseProcessType.Activation);
        }

        /// <summary>
        /// Stores a licence file that verifies, under the installation id the user enters.
        /// </summary>
        protected ValidationResult ProcessLicence(OfflineFlowData ofd, string filePath, LicenseProcessType type)
        {
            // The result is created before the try, so an error result still carries the process
            // type and, once parsed, the installation id.
            var result = new ValidationResult();
            result.ProcessType = type;
            try
            {
                int installationId;
                // The id is asked for before the file is read; a cancelled prompt gives null and
                // fails the parse.
                if (!int.TryParse(ofd.AskInstallationId(), out installationId))
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotParseInstallationId);
                }
                result.InstallationID = installationId;
                string content;
                try
                {
                    content = File.ReadAllText(filePath);
                }
                catch (Exception ex)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotReadLicense, ex.Message, ex);
                }
                // The licence is parsed and checked first and only then stored and registered
                // under the id; the valid licence paths are collected after the save.
                var license = ofd.LicenseHelper.ParseToValidXmlLicense(content);
                ofd.ProcessHelper.SaveOrUpdateLicenseAndRegisterInstallation(license, installationId);
                result.Licenses = ofd.LicenseHelper.GetValidXmlLicensePathesAndRemoveInvalidInstallations();
            }
            catch (ErrorCodeException ec)
            {
                // Only ErrorCodeException is turned into a result here; any other exception
                // reaches the caller.
                result.InitValidationResultFromException(ec);
            }
            return result;
        }
    }
}
