/*
 * Handles a license file for an offline reactivation. It reuses its base's activation license
 * handling and fixes the process type to ReActivation.
 */
using Pridelio.ActivationTool.Core.Offline.Base;
using Pridelio.Shared;

namespace Pridelio.ActivationTool.Core.Offline.Processes
{
    class ReactivationLicenseProcess : ActivationLicenseProcess
    {
        public ReactivationLicenseProcess(IOfflineProcess callingProcess)
            : base(callingProcess)
        {
        }

        protected override ValidationResult ProcessLicence(Base.OfflineFlowData ofd, string filePath)
        {
            return base.ProcessLicence(ofd, filePath, LicenseProcessType.ReActivation);
        }
    }
}
