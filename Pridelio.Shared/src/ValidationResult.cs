/*
 * Carries the outcome of one licensing process between the tool and the application. It holds a
 * success flag, a group and sub-code pair from ErrorCodes, a message, an installation ID, license
 * strings, which process ran, and whether that process is still running. A new instance starts as
 * a success with both codes at zero.
 */
using System;
using System.Collections.Generic;

namespace Pridelio.Shared
{
    [Serializable]
    public class ValidationResult
    {
        private bool result;
        private int errorCode;
        private int errorSubCode;
        private string errorMessage;
        private int installationId;
        private List<String> licenses;
        private ProcessStatus processStatus;
        private LicenseProcessType processType;

        /// <summary>
        /// Only result and the two codes are set here. errorMessage and licenses stay null,
        /// installationId is 0, and the enum fields default to Finished and Activation, their zero
        /// members.
        /// </summary>
        public ValidationResult()
        {
            this.result = true;
            this.errorCode = ErrorCodes.CommonCode;
            this.errorSubCode = ErrorCodes.Common.NoError;
        }

        public Boolean Result
        {
            get { return result; }
            set { result = value; }
        }

        public int ErrorCode
        {
            get{ return errorCode;}
            set {errorCode = value;}
        }

        public int ErrorSubCode
        {
            get{ return errorSubCode;}
            set{ errorSubCode = value;}
        }

        public String ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public int InstallationID
        {
            get { return installationId; }
            set { installationId = value; }
        }

        public List<String> Licenses
        {
            get { return licenses; }
            set { licenses = value;  }
        }



        public LicenseProcessType ProcessType
        {
                    get { return processType; }
                    set { processType = value; }
        }

        public ProcessStatus ProcessStatus
        {
                    get { return processStatus; }
                    set { processStatus = value; }
        }
    }
}
