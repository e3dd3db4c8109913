using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace TraceTool.WebServiceUpload
{
    /// <summary>
    /// SOAP client of the upload web service: asks whether a trace upload for a ticket id is accepted.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "UploadRequestSoap", Namespace = "http://tempuri.org/")]
    public class UploadRequest : SoapHttpClientProtocol
    {
        /// <summary>
        /// True when the service accepts the upload; result is the service's answer for the user,
        /// details its explanation.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/RequestUpload", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool RequestUpload(string ticketId, out string result, out string details)
        {
            object[] results = Invoke("RequestUpload", new object[] { ticketId });
            result = (string)results[1];
            details = (string)results[2];
            return (bool)results[0];
        }
    }
}
