/*
 * Single entry point that each offline step implements, given the flow's shared data.
 */
namespace Pridelio.ActivationTool.Core.Offline.Base
{
    internal interface IOfflineProcess
    {
        void Start(OfflineFlowData ofd);
    }
}
