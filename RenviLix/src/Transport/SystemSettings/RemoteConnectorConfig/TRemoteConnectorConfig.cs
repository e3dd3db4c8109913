/*
 * Keeps a snapshot of the remote connector's settings in serializable form: the three certificate
 * thumbprints, the certificate mode, the enable switch, the switch for system-managed certificate
 * security, and primary and fallback endpoints for authentication and for the connector. Setters
 * route through the base class's Set, and edits are reported under the global-configuration kind.
 * Only the system-managed flag is held here; there is no key or password member.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.SystemSettings.RemoteConnectorConfig
{
    /// <summary>
    /// The remote connector's settings as change detection keeps them (copied from
    /// IpPbx.Configuration.Model.Entities.RemoteConnectorConfig).
    /// </summary>
    [DataContract]
    public class TRemoteConnectorConfig : TConfigBase
    {
        [DataMember]
        public int Id { get { return m_Id; } set { Set(ref m_Id, value); } }
        private int m_Id;

        /// <summary>
        /// Thumbprints are kept as the strings given, with no case folding or length check. The
        /// admin facade's SetThumbprint applies a 40-hex-digit rule to user thumbprints, but that
        /// rule is not applied here.
        /// </summary>
        [DataMember]
        public string RootCertificateThumbprint { get { return m_RootCertificateThumbprint; } set { Set(ref m_RootCertificateThumbprint, value); } }
        private string m_RootCertificateThumbprint;

        [DataMember]
        public string ServerCertificateThumbprint { get { return m_ServerCertificateThumbprint; } set { Set(ref m_ServerCertificateThumbprint, value); } }
        private string m_ServerCertificateThumbprint;

        [DataMember]
        public string ClientCertificateThumbprint { get { return m_ClientCertificateThumbprint; } set { Set(ref m_ClientCertificateThumbprint, value); } }
        private string m_ClientCertificateThumbprint;

        /// <summary>
        /// The mode is a plain int, and its values are not checked here.
        /// </summary>
        [DataMember]
        public int CertificateMode { get { return m_CertificateMode; } set { Set(ref m_CertificateMode, value); } }
        private int m_CertificateMode;

        [DataMember]
        public bool Enabled { get { return m_Enabled; } set { Set(ref m_Enabled, value); } }
        private bool m_Enabled;

        [DataMember]
        public bool SystemManagedCertificateSecurity { get { return m_SystemManagedCertificateSecurity; } set { Set(ref m_SystemManagedCertificateSecurity, value); } }
        private bool m_SystemManagedCertificateSecurity;

        /// <summary>
        /// Endpoints come as a primary and a fallback for authentication and again for the
        /// connector, and each of the four is set on its own.
        /// </summary>
        [DataMember]
        public EndPoint AuthenticationEndpoint { get { return m_AuthenticationEndpoint; } set { Set(ref m_AuthenticationEndpoint, value); } }
        private EndPoint m_AuthenticationEndpoint;

        [DataMember]
        public EndPoint AuthenticationFallbackEndpoint { get { return m_AuthenticationFallbackEndpoint; } set { Set(ref m_AuthenticationFallbackEndpoint, value); } }
        private EndPoint m_AuthenticationFallbackEndpoint;

        [DataMember]
        public EndPoint ConnectorEndpoint { get { return m_ConnectorEndpoint; } set { Set(ref m_ConnectorEndpoint, value); } }
        private EndPoint m_ConnectorEndpoint;

        [DataMember]
        public EndPoint ConnectorFallbackEndpoint { get { return m_ConnectorFallbackEndpoint; } set { Set(ref m_ConnectorFallbackEndpoint, value); } }
        private EndPoint m_ConnectorFallbackEndpoint;

        protected override KindOfChange ChangeKind { get { return KindOfChange.GlobalConfig_PropertyValue_Changed; } }
    }
}
