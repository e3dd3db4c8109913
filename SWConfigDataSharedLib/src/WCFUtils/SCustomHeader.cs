using System.IO;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;

namespace SWConfigDataSharedLib.WCFUtils
{
    /// <summary>Per-call data a client sends to the services in a SOAP header.</summary>
    public partial class SCustomHeaderData
    {
        /// <summary>Version of the calling client.</summary>
        public string ClientVersion { get; set; }

        /// <summary>The user the caller acts for, when it selected one.</summary>
        public string SelectedIpPbxUserName { get; set; }

        /// <summary>The caller's bearer token (JSON web token).</summary>
        public string AccessToken { get; set; }
    }

    /// <summary>
    /// The SOAP header that carries <see cref="SCustomHeaderData"/>: the data, XML-serialized, as the
    /// text of a "Key" element.
    /// </summary>
    public partial class SCustomHeader : MessageHeader
    {
        public const string CUSTOM_HEADER_NAME = "IPPBX_HEADER";
        public const string CUSTOM_HEADER_NAMESPACE = "OBLERO.COM";

        private readonly SCustomHeaderData _customData;

        public SCustomHeader(SCustomHeaderData customData)
        {
            _customData = customData;
        }

        public SCustomHeaderData CustomData
        {
            get { return _customData; }
        }

        public override string Name
        {
            get { return CUSTOM_HEADER_NAME; }
        }

        public override string Namespace
        {
            get { return CUSTOM_HEADER_NAMESPACE; }
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SCustomHeaderData));
            StringWriter stringWriter = new StringWriter();
            serializer.Serialize(stringWriter, _customData);
            writer.WriteElementString(CUSTOM_HEADER_NAME, "Key", stringWriter.ToString().Trim());
        }

        /// <summary>The header's data in <paramref name="request"/>, or null when it has none.</summary>
        public static SCustomHeaderData ReadHeader(Message request)
        {
            int headerIndex = request.Headers.FindHeader(CUSTOM_HEADER_NAME, CUSTOM_HEADER_NAMESPACE);
            if (headerIndex == -1)
            {
                return null;
            }
            string headerData = request.Headers.GetHeader<XmlNode[]>(headerIndex)[0].InnerText;
            XmlSerializer serializer = new XmlSerializer(typeof(SCustomHeaderData));
            using (StringReader stringReader = new StringReader(headerData))
            {
                return (SCustomHeaderData)serializer.Deserialize(stringReader);
            }
        }
    }
}
