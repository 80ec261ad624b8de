/*
 * Exception that carries an error code and sub-code pair, readable through two properties. The
 * pair can be copied into a ValidationResult.
 */
namespace Pridelio.ActivationTool.Exceptions {
    using System;

    public class ErrorCodeException : Exception {
        private readonly int errorCode;

        private readonly int errorSubCode;

        public ErrorCodeException(int errorCode, int errorSubCode, string message, Exception exc)
            : base(message, exc) {
            this.errorCode = errorCode;
            this.errorSubCode = errorSubCode;
        }

        /// <summary>
        /// Unlike the constructor above, a null message becomes an empty string here.
        /// </summary>
        public ErrorCodeException(int errorCode, int errorSubCode, string message)
            : base(message ?? string.Empty) {
            this.errorCode = errorCode;
            this.errorSubCode = errorSubCode;
        }

        /// <summary>
        /// Used when only the code pair matters; the message is empty.
        /// </summary>
        public ErrorCodeException(int errorCode, int errorSubCode)
            : base(string.Empty) {
            this.errorCode = errorCode;
            this.errorSubCode = errorSubCode;
        }

        public int ErrorCode {
            get {
                return this.errorCode;
            }
        }

        public int ErrorSubCode {
            get {
                return this.errorSubCode;
            }
        }
    }
}
