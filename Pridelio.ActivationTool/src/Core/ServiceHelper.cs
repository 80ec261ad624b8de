using System;
using System.Linq;
using Pridelio.ActivationTool.Exceptions;
using Pridelio.Shared;
#region GeneratedCode
using Pridelio.ActivationTool.Web.Service;
#endregion GeneratedCode
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// Wraps the SOAP data-exchange service: each call maps a null reply or missing licences to
    /// 5/511, a service error to its own codes, and any other exception to 5/500.
    /// </summary>
    internal class ServiceHelper
    {
        #region Vars

        readonly DataExchangeService _service;

        readonly string _clientLangId;
        readonly string _certificate;
        #endregion

        internal ServiceHelper(ConfigurationHelper configHelper)
        {
            // The default system proxy is used and given the logged-on user's default credentials.
            _service = new DataExchangeService(configHelper.DataExchangeServiceUrl);
            _service.Proxy = WebRequest.DefaultWebProxy;

            // we want to use the default credentials of the user that is currently logged in, or the user that is 
            // running the webserivce process on the web server.
            _service.Proxy.Credentials = CredentialCache.DefaultCredentials;

            // Sent with every call as the client language and certificate identification.
            _clientLangId = "1"; 
            _certificate = "CLIENT_CERTIFICATE_PLACEHOLDER";
        }

        #region License Activation/Reactivation

        /// <summary>
        /// Activates a License.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="mid"></param>
        /// <returns></returns>
        internal virtual LicenseInfo ActivateLicense(string token, string mid)
        {
            LicensesResult ls;
            try
            {
                ls = _service.Activate(_clientLangId, _certificate, token, mid);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }

                // sanity checks of the supplied data before storing
                if (ls.Licenses == null || ls.Licenses.Length != 1) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }
                
            } catch (ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("Service activation failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service activation failed.", ex);
            }

            // Only the first and only licence is returned, with its installation id.
            return new LicenseInfo(ls.Licenses[0].License, ls.Licenses[0].InstallationID);
        }

        /// <summary>
        /// Reactivates a License.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="mid"></param>
        /// <returns></returns>
        internal virtual LicenseInfo ReactivateLicense(string token, string mid)
        {
            LicensesResult ls;
            try
            {
                ls = _service.Reactivate(_clientLangId, _certificate, token, mid);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }

                // sanity checks of the supplied data before storing
                if (ls.Licenses == null || ls.Licenses.Length != 1) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }
                
            }
            catch (ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("Service reactivation failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service reactivation failed.", ex);
            }

            return new LicenseInfo(ls.Licenses[0].License, ls.Licenses[0].InstallationID);
        }

        #endregion

        #region Get License(s)

        /// <summary>
        /// Receives all licenses from the Web Service
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="swids"></param>
        /// <returns></returns>
        internal virtual LicenseInfo[] GetAllLicenses(string mid, string[] swids)
        {
            LicensesResult ls;
            try
            {
                ls = _service.GetAll(_clientLangId, _certificate, mid, swids);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }

                // sanity check without the update license end-point is a different story
                if (ls.Licenses == null) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

            }
            catch (ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("Service updating failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service updating failed.", ex);
            }

            var licInfos = new LicenseInfo[ls.Licenses.Length];
            for (int i = 0; i < ls.Licenses.Length; i++)
            {
                licInfos[i] = new LicenseInfo(ls.Licenses[i].License, ls.Licenses[i].InstallationID);
            }
            return licInfos;
        }

        /// <summary>
        /// Receives an Installation ID from the Web Service
        /// </summary>
        /// <param name="token"></param>
        /// <param name="mid"></param>
        /// <returns></returns>
        internal virtual int GetInstallationId(string token, string mid)
        {
            LicensesResult ls;
            try
            {
                ls = _service.GetInstallationId(_clientLangId, _certificate, token, mid);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }

                // sanity checks of the supplied data
                if (ls.Licenses == null || ls.Licenses.Length != 1) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

            }
            catch (ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The log text and message say cancellation although this call only looks up an
                // id.
                LoggerHelper.LogError("Service cancellation failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service cancellation failed.", ex);
            }
            return ls.Licenses[0].InstallationID;
        }

        #endregion

        #region Bind License

        internal virtual LicenseOperationInfo BindLicense(string token, string mid, int installationId, string[] swids)
        {
            LicensesResult ls;
            try
            {
                ls = _service.Bind(_clientLangId, _certificate, token, mid, installationId, swids);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }

                // sanity checks of the supplied data before storing
                if (ls.Licenses == null || ls.Licenses.Length != 1) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }
                
            }
            catch (ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("Service licence binding failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service licence binding failed.", ex);
            }

            // The error codes from a successful reply are passed on, so the caller can treat
            // non-zero values as warnings.
            return new LicenseOperationInfo(ls.Licenses[0].License, ls.Licenses[0].InstallationID, ls.ErrorCode, ls.ErrorSubCode);
        }

        #endregion

        #region Cancel License(s)

        internal virtual int CancelLicense(string token, string mid)
        {
            LicensesResult ls;
            try
            {
                ls = _service.Cancel(_clientLangId, _certificate, token, mid);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }

                // sanity checks of the supplied data
                if (ls.Licenses == null || ls.Licenses.Length != 1) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }
                
            }
            catch(ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("Service cancellation failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service cancellation failed.", ex);
            }
            // Returns the id the service cancelled; the caller ignores it.
            return ls.Licenses[0].InstallationID;
        }

        internal virtual int[] CancelAllLicenses(string mid, string[] swIds)
        {
            LicensesResult ls;
            try
            {
                ls = _service.CancelAll(_clientLangId, _certificate, mid, swIds);

                // sanity check
                if (ls == null)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

                // in this call ResultValue is false if there is an error,
                // error message has to be handled separately.
                if (!ls.ResultValue)
                {
                    throw new ErrorCodeException(ls.ErrorCode, ls.ErrorSubCode, ls.ErrorMessage);
                }                

                // sanity check without the update license end-point is a different story
                if (ls.Licenses == null) // no valid data
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InvalidResponseFromWS);
                }

            }
            catch (ErrorCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("Service uninstallation failed.", ex);
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotConnectToWS,
                        "Service uninstallation failed.", ex);
            }
            
            int[] iids = new int[ls.Licenses.Length];
            for (int i = 0; i < ls.Licenses.Length; i++)
            {
                iids[i] = ls.Licenses[i].InstallationID;
            }
            return iids;
        }
        #endregion

        /// <summary>
        /// Any exception, including a null reply, is treated as no connection.
        /// </summary>
        internal bool CheckConnection()
        {
            bool result;
            try
            {
                LicensesResult ls = _service.CheckConnection(_clientLangId, _certificate);

                result = ls.ResultValue;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        public class LicenseInfo
        {
            private readonly string _licenseContent;
            private readonly int _installationId;

            public LicenseInfo(string licenseContent, int installationId)
            {
                this._licenseContent = licenseContent;
                this._installationId = installationId;
            }

            public string LicenseContent
            {
                get { return _licenseContent; }
            }

            public int InstallationId
            {
                get { return _installationId; }
            }
        }

        public class LicenseOperationInfo : LicenseInfo
        {
            private readonly int _errorCode;
            private readonly int _errorSubCode;

            public LicenseOperationInfo(string licenseContent, int installationId, int errorCode, int errorSubCode) :
                base(licenseContent, installationId)
            {
                this._errorCode = errorCode;
                this._errorSubCode = errorSubCode;
            }

            public int ErrorCode
            {
                get { return _errorCode; }
            }

            public int ErrorSubCode
            {
                get { return _errorSubCode; }
            }
        }

    }
}
