/*
 * Offline step entered through Start: it asks the flow data for a target path, builds a
 * RequestFileData from the flow's process type, Mid, Token and SWIDs, serializes it into an
 * XmlDocument and passes that document to XmlRsaManager to be encrypted into the chosen file.
 * Every path ends in exactly one ofd.Finished call, either directly with an error result or
 * through Complete. Subclasses change the request through GenerateRequest and the ending through
 * Complete.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Pridelio.ActivationTool.Exceptions;
using Pridelio.ActivationTool.Extensions;
using Pridelio.Shared;

namespace Pridelio.ActivationTool.Core.Offline.Base
{
    /// <summary>
    /// Writes the encrypted request file where the user picks, then completes the process locally;
    /// as it stands it is the activation request. A cancelled choice ends the flow with 5/510.
    /// </summary>
    class RequestProcess : IOfflineProcess
    {
        public void Start(OfflineFlowData ofd)
        {
            string path = ofd.ChooseRequestFile();
            // A null or empty path means no file was chosen, so nothing is written and Complete is
            // not reached.
            if (string.IsNullOrEmpty(path))
            {
                FinishFlow(ofd, Result(ofd.ProcessType, new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.OfflineModeFlowCancel)));
                return;
            }
            try
            {
                var doc = new XmlDocument();
                // The writer must be disposed before the document is encrypted, because nodes
                // written through AppendChild are added to the document only when the writer
                // closes.
                using (XmlWriter writer = doc.CreateNavigator().AppendChild())
                {
                    new XmlSerializer(typeof(RequestFileData)).Serialize(writer, GenerateRequest(ofd));
                }
                // FileMode.Create overwrites any existing file at the chosen path.
                using (var file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                {
                    new XmlRsaManager().Encrypt(doc, file);
                }
            }
            catch (Exception ex)
            {
                // Serialization, file and encryption failures all end up here, and the flow
                // finishes with the common unspecified error, which carries the exception text.
                LoggerHelper.LogError("The request file cannot be saved.", ex);
                FinishFlow(ofd, Result(ofd.ProcessType, new ErrorCodeException(ErrorCodes.CommonCode, ErrorCodes.Common.UnspecifiedError, ex.Message, ex)));
                return;
            }
            // Reached only after the encrypted file has been written.
            Complete(ofd);
        }

        /// <summary>
        /// The base version copies four values from the flow data, and overrides can fill the
        /// request differently.
        /// </summary>
        protected virtual RequestFileData GenerateRequest(OfflineFlowData ofd)
        {
            return new RequestFileData { ProcessType = ofd.ProcessType, Mid = ofd.Mid, Token = ofd.Token, SWIDs = ofd.SWIDs };
        }

        /// <summary>
        /// The default runs the process helper's offline activation and finishes with its result,
        /// so an override must still call FinishFlow once.
        /// </summary>
        protected virtual void Complete(OfflineFlowData ofd)
        {
            FinishFlow(ofd, ofd.ProcessHelper.HandleOfflineActivation());
        }

        protected void FinishFlow(OfflineFlowData ofd, ValidationResult result)
        {
            ofd.Finished(result);
        }

        /// <summary>
        /// Static, so other classes can build the same error result from a process type and an
        /// exception.
        /// </summary>
        internal static ValidationResult Result(LicenseProcessType type, ErrorCodeException ec)
        {
            var result = new ValidationResult();
            result.ProcessType = type;
            result.InitValidationResultFromException(ec);
            return result;
        }
    }
}
