/*
 * SOAP client for the licence server's data-exchange operations, built on SoapHttpClientProtocol.
 * Each public method sends its arguments as a document-style call in the shared namespace and
 * casts the first returned part to LicensesResult. The caller supplies the endpoint URL and must
 * construct the client before calling any method. LicensesResult and LicenseData describe the
 * reply, so their field names and namespace have to agree with the server's messages.
 */
#region GeneratedCode
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Pridelio.ActivationTool.Web.Service
{
    /// <summary>
    /// SOAP client of the licence server's data-exchange service; its URL comes from the tool's
    /// configuration.
    /// </summary>
    [WebServiceBinding(Name = "DataExchangeServiceSoap", Namespace = DataExchangeService.Namespace)]
    public class DataExchangeService : SoapHttpClientProtocol
    {
        /// <summary>
        /// This constant is used for the binding, for every action (the namespace followed by the
        /// method name), for the request and response wrappers, and for both result types.
        /// XmlSerializer reads and writes their elements in this namespace.
        /// </summary>
        public const string Namespace = "http://pridelio.com/DataExchangeService/";

        /// <summary>
        /// Only the endpoint is set here, and every other SoapHttpClientProtocol setting keeps its
        /// default.
        /// </summary>
        public DataExchangeService(string url)
        {
            this.Url = url;
        }

        [SoapDocumentMethod(Namespace + "Activate", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult Activate(string clientLangId, string certificate, string token, string mid)
        {
            // Invoke serializes the object array against this method's parameters by position, so
            // the array order must follow the signature. It returns the response parts, and
            // element 0 is the return value.
            return (LicensesResult)this.Invoke("Activate", new object[] { clientLangId, certificate, token, mid })[0];
        }

        [SoapDocumentMethod(Namespace + "Reactivate", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult Reactivate(string clientLangId, string certificate, string token, string mid)
        {
            return (LicensesResult)this.Invoke("Reactivate", new object[] { clientLangId, certificate, token, mid })[0];
        }

        /// <summary>
        /// GetAll and CancelAll send mid together with a swids array, and they take no token.
        /// </summary>
        [SoapDocumentMethod(Namespace + "GetAll", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult GetAll(string clientLangId, string certificate, string mid, string[] swids)
        {
            return (LicensesResult)this.Invoke("GetAll", new object[] { clientLangId, certificate, mid, swids })[0];
        }

        [SoapDocumentMethod(Namespace + "GetInstallationId", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult GetInstallationId(string clientLangId, string certificate, string token, string mid)
        {
            return (LicensesResult)this.Invoke("GetInstallationId", new object[] { clientLangId, certificate, token, mid })[0];
        }

        /// <summary>
        /// Bind is the only call that takes an int installationId, and it sends both token and
        /// swids.
        /// </summary>
        [SoapDocumentMethod(Namespace + "Bind", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult Bind(string clientLangId, string certificate, string token, string mid, int installationId, string[] swids)
        {
            return (LicensesResult)this.Invoke("Bind", new object[] { clientLangId, certificate, token, mid, installationId, swids })[0];
        }

        [SoapDocumentMethod(Namespace + "Cancel", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult Cancel(string clientLangId, string certificate, string token, string mid)
        {
            return (LicensesResult)this.Invoke("Cancel", new object[] { clientLangId, certificate, token, mid })[0];
        }

        [SoapDocumentMethod(Namespace + "CancelAll", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult CancelAll(string clientLangId, string certificate, string mid, string[] swids)
        {
            return (LicensesResult)this.Invoke("CancelAll", new object[] { clientLangId, certificate, mid, swids })[0];
        }

        /// <summary>
        /// CheckConnection sends only the language id and the certificate.
        /// </summary>
        [SoapDocumentMethod(Namespace + "CheckConnection", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public LicensesResult CheckConnection(string clientLangId, string certificate)
        {
            return (LicensesResult)this.Invoke("CheckConnection", new object[] { clientLangId, certificate })[0];
        }
    }

    /// <summary>
    /// XmlSerializer maps these public fields to elements of the same names in the service
    /// namespace.
    /// </summary>
    [XmlType(Namespace = DataExchangeService.Namespace)]
    public class LicensesResult
    {
        public bool ResultValue;
        public int ErrorCode;
        public int ErrorSubCode;
        public string ErrorMessage;
        public LicenseData[] Licenses;
    }

    [XmlType(Namespace = DataExchangeService.Namespace)]
    public class LicenseData
    {
        /// <summary>
        /// Each entry pairs a License string with an InstallationID.
        /// </summary>
        public string License;
        public int InstallationID;
    }
}
#endregion GeneratedCode
