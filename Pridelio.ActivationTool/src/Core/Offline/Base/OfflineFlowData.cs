using System;
using System.Collections.Generic;
using Pridelio.Shared;

namespace Pridelio.ActivationTool.Core.Offline.Base
{
    /// <summary>
    /// What an offline flow works on, and how it asks the user: the window fills the questions in.
    /// </summary>
    internal class OfflineFlowData
    {
        internal ProcessesHelper ProcessHelper;
        internal LicenseHelper LicenseHelper;
        internal LicenseProcessType ProcessType;
        internal string[] SWIDs;
        internal string Token;
        internal string Mid;
        internal int[] InstallationIds;
        internal List<int> AllInstallations;

        /// <summary>Where the request file goes; null when the user cancels.</summary>
        internal Func<string> ChooseRequestFile;

        /// <summary>The licence file received for a request; null when the user has none yet.</summary>
        internal Func<string> ChooseLicenseFile;

        /// <summary>The installation id as the user types it.</summary>
        internal Func<string> AskInstallationId;

        /// <summary>Receives the flow's outcome.</summary>
        internal Action<ValidationResult> Finished;
    }
}
