/*
 * Completes an offline reactivation request by passing the helper's reactivation result, with its
 * current valid license list, to FinishFlow.
 */
using Pridelio.ActivationTool.Core.Offline.Base;

namespace Pridelio.ActivationTool.Core.Offline.Processes
{
    class ReactivationRequestProcess : RequestProcess
    {
        public ReactivationRequestProcess() : base()
        {
        }

        protected override void Complete(Base.OfflineFlowData ofd)
        {
            FinishFlow(ofd, ofd.ProcessHelper.HandleOfflineReactivation());
        }
    }
}
