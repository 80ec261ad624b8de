/*
 * Builds an offline cancellation request from the flow's installation ids and SWIDs. On completion
 * it cancels only the first listed installation locally and passes that result to FinishFlow.
 */
using Pridelio.ActivationTool.Core.Offline.Base;

namespace Pridelio.ActivationTool.Core.Offline.Processes
{
    class CancellationRequestProcess : RequestProcess
    {
        public CancellationRequestProcess()
        {
        }

        protected override Base.RequestFileData GenerateRequest(Base.OfflineFlowData ofd)
        {
            var rfd = base.GenerateRequest(ofd);
            rfd.InstallationIds = ofd.InstallationIds;
            rfd.SWIDs = ofd.SWIDs;

            return rfd;
        }

        protected override void Complete(Base.OfflineFlowData ofd)
        {
            FinishFlow(ofd, ofd.ProcessHelper.HandleOfflineCancellation(ofd.InstallationIds[0]));
        }

    }
}
