// The project's SOAP client proxy for the update service (.../S045/services/ClientUpdateService; document/literal),
// whose generated file is missing: written from its callers (Html2Pdf/MainForm.Designer.cs, util/Util_001.cs).
// Url, Credentials, UseDefaultCredentials, Timeout, Proxy and Dispose come from SoapHttpClientProtocol.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DalvaTec.UpdateService
{
    /// <summary>
    /// The binding namespace must match the one used in the method attributes below, or the server
    /// will not recognise the requests.
    /// </summary>
    [WebServiceBinding(Name = "ClientUpdateServiceSoapBinding", Namespace = "http://services.S045/")]
    public class ClientUpdateService : SoapHttpClientProtocol
    {
        public ClientUpdateService()
        {
            // Url is passed through Util.Config.ServerUrl. Each call is sent to whatever Url holds
            // at call time, so a caller may replace it after construction.
            this.Url = Util.Config.ServerUrl("https://updates.example/S045/services/ClientUpdateService");
        }

        /// <summary>
        /// With the wrapped style, arg0 goes inside an element named after the method in the
        /// request namespace. The unqualified return child of the response holds the string.
        /// </summary>
        [SoapDocumentMethod("urn:queryVersionHandler", RequestNamespace = "http://services.S045/", ResponseNamespace = "http://services.S045/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public string queryVersionHandler([XmlElement(Form = XmlSchemaForm.Unqualified)] string arg0)
        {
            // Invoke sends the request synchronously and returns the deserialized results, with
            // the return value at index 0.
            return (string)this.Invoke("queryVersionHandler", new object[] { arg0 })[0];
        }

        /// <summary>
        /// With the bare style and no parameters, the request body carries no element. The whole
        /// response element is deserialized into the class of the same name below.
        /// </summary>
        [SoapDocumentMethod("urn:queryUpdateXMLHtml2Pdf", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("queryUpdateXMLHtml2PdfResponse", Namespace = "http://services.S045/")]
        public queryUpdateXMLHtml2PdfResponse queryUpdateXMLHtml2Pdf()
        {
            // Callers read the string from the @return field of the result.
            return (queryUpdateXMLHtml2PdfResponse)this.Invoke("queryUpdateXMLHtml2Pdf", new object[0])[0];
        }

        /// <summary>
        /// Same bare shape as queryUpdateXMLHtml2Pdf. Only the action and the response element
        /// differ.
        /// </summary>
        [SoapDocumentMethod("urn:queryCheck045NewsList", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("queryCheck045NewsListResponse", Namespace = "http://services.S045/")]
        public queryCheck045NewsListResponse queryCheck045NewsList()
        {
            return (queryCheck045NewsListResponse)this.Invoke("queryCheck045NewsList", new object[0])[0];
        }
    }

    /// <summary>
    /// This namespace must match the one on the method's return element, or the serializer cannot
    /// map the response.
    /// </summary>
    [XmlType(Namespace = "http://services.S045/")]
    public class queryUpdateXMLHtml2PdfResponse
    {
        /// <summary>
        /// The @ prefix escapes the keyword, so the XML element is still named return and is
        /// unqualified.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string @return;
    }

    [XmlType(Namespace = "http://services.S045/")]
    public class queryCheck045NewsListResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string @return;
    }
}
