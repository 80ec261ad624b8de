using Pridelio.Shared;

namespace Pridelio.ActivationTool.Core.Offline.Base
{
    /// <summary>
    /// The request file's content, serialized as XML and encrypted with the product's public key,
    /// which the user takes to the licence server.
    /// </summary>
    public class RequestFileData
    {
        public LicenseProcessType ProcessType;
        public string Mid;
        public string Token;
        public string[] SWIDs;
        public int[] InstallationIds;
    }
}
