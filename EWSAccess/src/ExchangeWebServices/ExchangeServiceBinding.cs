using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace EWSAccess.ExchangeWebServices
{
    /// <summary>
    /// SOAP 1.1 client of the mail server's web service (the public 2006 messages/types schema), with
    /// the two operations this library calls. The request carries the RequestServerVersion header.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ExchangeServiceBinding", Namespace = Ns.Messages)]
    public partial class ExchangeServiceBinding : SoapHttpClientProtocol
    {
        public RequestServerVersion RequestServerVersionValue;

        [SoapHeader("RequestServerVersionValue")]
        [SoapDocumentMethod(Ns.Messages + "/GetUserAvailability", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetUserAvailabilityResponse", Namespace = Ns.Messages)]
        public GetUserAvailabilityResponseType GetUserAvailability(
            [XmlElement("GetUserAvailabilityRequest", Namespace = Ns.Messages)] GetUserAvailabilityRequestType GetUserAvailabilityRequest)
        {
            object[] results = this.Invoke("GetUserAvailability", new object[] { GetUserAvailabilityRequest });
            return (GetUserAvailabilityResponseType)results[0];
        }

        [SoapHeader("RequestServerVersionValue")]
        [SoapDocumentMethod(Ns.Messages + "/ResolveNames", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ResolveNamesResponse", Namespace = Ns.Messages)]
        public ResolveNamesResponseType ResolveNames(
            [XmlElement("ResolveNames", Namespace = Ns.Messages)] ResolveNamesType ResolveNames1)
        {
            object[] results = this.Invoke("ResolveNames", new object[] { ResolveNames1 });
            return (ResolveNamesResponseType)results[0];
        }
    }

    /// <summary>The two namespaces of the protocol's schema.</summary>
    internal static class Ns
    {
        public const string Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";
        public const string Types = "http://schemas.microsoft.com/exchange/services/2006/types";
    }

    /// <summary>SOAP header naming the schema version the request is written in.</summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Types)]
    [XmlRoot(Namespace = Ns.Types, IsNullable = false)]
    public partial class RequestServerVersion : SoapHeader
    {
        [XmlAttribute]
        public ExchangeVersionType Version;
    }

    [XmlType(Namespace = Ns.Types)]
    public enum ExchangeVersionType
    {
        Exchange2007_SP1,
    }

    /// <summary>Outcome class of one response message.</summary>
    [XmlType(Namespace = Ns.Types)]
    public enum ResponseClassType
    {
        Success,
        Warning,
        Error,
    }

    /// <summary>Common part of every response message: its class and text.</summary>
    [XmlType(Namespace = Ns.Messages)]
    [XmlInclude(typeof(ResolveNamesResponseMessageType))]
    public partial class ResponseMessageType
    {
        public string MessageText;

        [XmlAttribute]
        public ResponseClassType ResponseClass;
    }
}
