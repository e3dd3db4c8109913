using System.Xml.Serialization;

namespace EWSAccess.ExchangeWebServices
{
    /// <summary>Body of the ResolveNames request: the text to resolve and where to search.</summary>
    [XmlType(Namespace = Ns.Messages)]
    public partial class ResolveNamesType
    {
        public string UnresolvedEntry;

        // Required attribute of the schema; false asks for mailbox data only.
        [XmlAttribute]
        public bool ReturnFullContactData;

        [XmlAttribute]
        public ResolveNamesSearchScopeType SearchScope;
    }

    [XmlType(Namespace = Ns.Types)]
    public enum ResolveNamesSearchScopeType
    {
        ActiveDirectoryContacts,
    }

    [XmlType(Namespace = Ns.Messages)]
    public partial class ResolveNamesResponseType
    {
        public ArrayOfResponseMessagesType ResponseMessages;
    }

    [XmlType(Namespace = Ns.Messages)]
    public partial class ArrayOfResponseMessagesType
    {
        [XmlElement("ResolveNamesResponseMessage", typeof(ResolveNamesResponseMessageType))]
        public ResponseMessageType[] Items;
    }

    [XmlType(Namespace = Ns.Messages)]
    public partial class ResolveNamesResponseMessageType : ResponseMessageType
    {
        public ArrayOfResolutionType ResolutionSet;
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class ArrayOfResolutionType
    {
        [XmlElement("Resolution")]
        public ResolutionType[] Resolution;
    }

    [XmlType(Namespace = Ns.Types)]
    public partial class ResolutionType
    {
        public EmailAddressType Mailbox;
    }

    /// <summary>A resolved mailbox: its display name and SMTP address.</summary>
    [XmlType(Namespace = Ns.Types)]
    public partial class EmailAddressType
    {
        public string Name;

        public string EmailAddress;
    }
}
