/*
 * Carries a callback IP address between sites in a custom WCF message header. The data object is
 * XML-serialized to a string and written as the text of a single element inside the header.
 * Reading finds the header by the same name and namespace, takes the inner text of the first node
 * and deserializes it back. Writing and reading must agree on these constants and on the data
 * type.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.ServiceModel.Channels;

namespace IpPbxCDSSharedServiceLib.Services.WCFUtils.Header
{
  public class InterSiteCustomHeaderData
  {
    // Workaround to be able to serialize an IPAddress
    [XmlElement("CallbackAddress")]
    public string CallbackAddressString
    {
      get { return this.CallbackAddress == null ? null : this.CallbackAddress.ToString(); }
      // A null or empty string maps to a null address; any other text goes through
      // IPAddress.Parse, which throws on an invalid address.
      set { this.CallbackAddress = string.IsNullOrEmpty(value) ? null : IPAddress.Parse(value); }
    }

    [XmlIgnore]
    public IPAddress CallbackAddress
    {
      get;
      set;
    }
  }
  
  public class InterSiteCustomHeader : MessageHeader
  {
    private const string CUSTOM_HEADER_NAME      = "IPPBX_IS_HEADER";
    private const string CUSTOM_HEADER_NAMESPACE = "OBLERO.COM";

    private readonly InterSiteCustomHeaderData _customData;
    public InterSiteCustomHeaderData CustomData
    {
      get { return _customData; }
    }

    public InterSiteCustomHeader() { }

    public InterSiteCustomHeader(InterSiteCustomHeaderData customData)
    {
      _customData = customData;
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
      XmlSerializer serializer = new XmlSerializer(typeof(InterSiteCustomHeaderData));
      StringWriter stringWriter = new StringWriter();
      serializer.Serialize(stringWriter, _customData);
      stringWriter.Close();
      // The string is a whole XML document, so it is stored escaped as element text.
      string headerData = stringWriter.ToString();
      // write the header data
      writer.WriteElementString(CUSTOM_HEADER_NAME, "Key", headerData.Trim());
    }

    public static InterSiteCustomHeaderData ReadHeader(Message request)
    {
      //Find the index to read the header
      int headerIndex = request.Headers.FindHeader(CUSTOM_HEADER_NAME, CUSTOM_HEADER_NAMESPACE);
      // Callers get null when the message carries no such header.
      if (headerIndex == -1) return null;
      //Get an XML readable version of the header data
      string headerData = request.Headers.GetHeader<XmlNode[]>(headerIndex)[0].InnerText;
      //Deserialize this back into a UserHeaderData object
      XmlSerializer serializer = new XmlSerializer(typeof(InterSiteCustomHeaderData));
      // InnerText un-escapes the element text back into the XML written by OnWriteHeaderContents.
      StringReader stringReader = new StringReader(headerData);
      InterSiteCustomHeaderData headerObject = (InterSiteCustomHeaderData)serializer.Deserialize(stringReader);
      stringReader.Close();
      //Return the object
      return headerObject;
    }
  }
}
