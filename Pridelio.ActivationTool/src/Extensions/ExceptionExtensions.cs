/*
 * Turns exceptions into text and into failed validation results. An exception's code pair is
 * copied into the result, and only the common unspecified pair also gets the joined messages of
 * its whole inner-exception chain.
 */
namespace Pridelio.ActivationTool.Extensions {
    using System;

    using Exceptions;

    using Pridelio.Shared;

    public static class ExceptionExtensions {
        /// <summary>
        /// Walks the inner-exception chain from outer to inner. With outer "A", inner "B",
        /// innermost "C" and separator "|", the result is "A|B|C".
        /// </summary>
        public static string GetDetailedMessage(Exception ex, string detailSeparator) {
            string returnMessage = ex.Message;
            Exception curEx = ex;
            while (curEx.InnerException != null) {
                returnMessage = returnMessage + detailSeparator + curEx.InnerException.Message;
                curEx = curEx.InnerException;
            }
            return returnMessage;
        }

        public static void InitValidationResultFromException(this ValidationResult report, ErrorCodeException e) {
            report.Result = false;
            report.ErrorCode = e.ErrorCode;
            report.ErrorSubCode = e.ErrorSubCode;
            // For any other code pair, ErrorMessage is left as it was.
            if (e.ErrorCode == ErrorCodes.CommonCode && e.ErrorSubCode == ErrorCodes.Common.UnspecifiedError) {
                report.ErrorMessage = GetDetailedMessage(e, CallerValidator.al(394622003));
            }
        }
    }
}
