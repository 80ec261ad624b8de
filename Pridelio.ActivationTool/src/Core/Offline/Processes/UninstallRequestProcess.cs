/*
 * Builds an offline uninstall request for every installation in the flow, not just the selected
 * ones, plus the SWIDs. On completion it removes the local licenses and installation records for
 * those SWIDs.
 */
using System.Linq;
using Pridelio.ActivationTool.Core.Offline.Base;

namespace Pridelio.ActivationTool.Core.Offline.Processes
{
    class UninstallRequestProcess : RequestProcess
    {

        public UninstallRequestProcess() : base()
        {
        }

        protected override Base.RequestFileData GenerateRequest(Base.OfflineFlowData ofd)
        {
            var rfd = base.GenerateRequest(ofd);
            rfd.InstallationIds = ofd.AllInstallations.ToArray();
            rfd.SWIDs = ofd.SWIDs;

            return rfd;
        }

        protected override void Complete(Base.OfflineFlowData ofd)
        {
            FinishFlow(ofd, ofd.ProcessHelper.HandleOfflineUninstallation(ofd.SWIDs));
        }
    }
}
