/*
 * Defines integer error codes in two levels: a group code from 0 to 6 names an area, and the
 * nested classes hold detailed sub-codes. For the groups that have a nested class, sub-codes start
 * at the group code times 100. For example, Token (group 1) uses 100–107 and ActivationTool (group
 * 5) uses 500–519, while Common (group 0) uses 0–2. ValidationResult stores the pair in ErrorCode
 * and ErrorSubCode and starts with both at zero.
 */
namespace Pridelio.Shared
{
    public class ErrorCodes
    {
        /// <summary>
        /// Zero here, together with Common.NoError, is the pair a newly constructed
        /// ValidationResult reports, so changing either value changes what a default result means.
        /// </summary>
        public const int CommonCode = 0;
        public const int TokenCode = 1;
        public const int InstallationCode = 2;
        public const int ResignedLicenseCode = 3;
        public const int UserCode = 4;
        public const int ActivationToolCode = 5;
        public const int OfflineCode = 6;

        public class Common
        {
            public const int NoError = 0;
            public const int UnspecifiedError = 1;
            public const int InvalidCredentials = 2;
        }

        public class Token
        {
            /// <summary>
            /// Token sub-codes 100–107 pair with TokenCode 1, so the next free value that stays
            /// inside this block is 108.
            /// </summary>
            public const int IsNotValid = 100;
            public const int DoesNotExist = 101;
            public const int IsEmpty = 102;
            public const int ActivationsLimit = 103;
            public const int NotValidForThisProduct = 104;
            public const int IsUsedForAnotherUser = 105;
            public const int AlreadyBound = 106;
            public const int IsBlocked = 107;
        }

        public class Installation
        {
            public const int Exist = 200;
            public const int NotExist = 201;
            public const int MoreThanOneExist = 202;
            public const int IsSignedWithAnotherMachineKey = 203;
            public const int SigningFailed = 204;
            public const int AlreadyCancelled = 205;
        }

        public class ResignedLicense
        {
            public const int NotValidXML = 300;
            public const int IsEmpty = 301;
        }

        public class User
        {
            public const int NameIsEmpty = 400;
            public const int PasswordIsEmpty = 401;
            public const int AuthenticationFailed = 402;
            public const int AccountIsDeleted = 403;
            public const int NameIsInvalid = 404;
        }

        public class ActivationTool
        {
            /// <summary>
            /// These are const fields, so referencing assemblies compile the literal numbers in,
            /// and changing a value here has no effect on them until they are rebuilt.
            /// </summary>
            public const int CannotConnectToWS = 500;
            public const int CannotReadLicense = 501;
            public const int CannotDeleteLicense = 502;
            public const int GeneratedLicenseVerificationFailed = 503;
            public const int CannotDeleteInstallationFile = 504;
            public const int InstallationFileMissingId = 505;
            public const int CannotReadCMID = 506;
            public const int CannotCreateLicenseFolder = 507;
            public const int CannotUpdateInstallationsFile = 508;
            public const int RequestFileGenerated = 509;
            public const int OfflineModeFlowCancel = 510;
            public const int InvalidResponseFromWS = 511;
            public const int CMIDVerificationFailed = 512;
            public const int CannotParseInstallationId = 513;
            public const int LicenseHasInvalidXml = 514;
            public const int XmlSignatureVerificationFailed = 515;
            public const int CannotCreateInstallationsFileFolder = 516;
            public const int CannotSaveLicense = 517;
            public const int NoAccessToLicensesFolder = 518;
            public const int NoAccessToInstallationsFileFolder = 519;
        }
    }
}
