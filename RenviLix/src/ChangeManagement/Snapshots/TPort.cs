/*
 * Captures every setting of one trunk as a serializable snapshot. Each [DataMember] property
 * stores into its private field through the inherited Set, and DataContract serialization reads
 * and writes the properties rather than the fields, so deserialization also passes through Set.
 * PortBundleID ties the trunk to its TPortBundle, while TPortNumberRange and TPortParameter carry
 * a PortID of their own. Nullable members keep an unset column apart from false or zero, and every
 * change reports KindOfChange.PortChanged_PropertyValue.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A trunk (port) of a trunk group, copied from a DataSetPortBundle Port row.
    /// </summary>
    [DataContract]
    public class TPort : TConfigBase
    {
        /// <summary>
        /// PortID is a plain int, so a snapshot whose PortID was never set holds 0.
        /// </summary>
        [DataMember]
        public int PortID { get { return m_PortID; } set { Set(ref m_PortID, value); } }
        private int m_PortID;

        /// <summary>
        /// Key of the trunk group (TPortBundle.PortBundleID) this trunk belongs to.
        /// </summary>
        [DataMember]
        public int PortBundleID { get { return m_PortBundleID; } set { Set(ref m_PortBundleID, value); } }
        private int m_PortBundleID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Host { get { return m_Host; } set { Set(ref m_Host, value); } }
        private string m_Host;

        /// <summary>
        /// The three call limits are int?, so a limit that is not set (null) stays distinct from a
        /// limit of 0. The spelling MaxIncommingCalls is also the data contract member name,
        /// because the DataMember attribute gives no Name; renaming the property therefore changes
        /// the serialized name.
        /// </summary>
        [DataMember]
        public int? MaxIncommingCalls { get { return m_MaxIncommingCalls; } set { Set(ref m_MaxIncommingCalls, value); } }
        private int? m_MaxIncommingCalls;

        [DataMember]
        public int? MaxOutgoingCalls { get { return m_MaxOutgoingCalls; } set { Set(ref m_MaxOutgoingCalls, value); } }
        private int? m_MaxOutgoingCalls;

        [DataMember]
        public int? MaxCalls { get { return m_MaxCalls; } set { Set(ref m_MaxCalls, value); } }
        private int? m_MaxCalls;

        /// <summary>
        /// Unlike the codec and fax flags below, Enabled is a non-nullable bool, so a value that
        /// was never set reads as false.
        /// </summary>
        [DataMember]
        public bool Enabled { get { return m_Enabled; } set { Set(ref m_Enabled, value); } }
        private bool m_Enabled;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        /// <summary>
        /// Each codec flag is bool? with three states: true, false, or null for not set. Null and
        /// false compare as different values.
        /// </summary>
        [DataMember]
        public bool? CodecG711 { get { return m_CodecG711; } set { Set(ref m_CodecG711, value); } }
        private bool? m_CodecG711;

        [DataMember]
        public bool? CodecG711_A_law { get { return m_CodecG711_A_law; } set { Set(ref m_CodecG711_A_law, value); } }
        private bool? m_CodecG711_A_law;

        [DataMember]
        public bool? CodecG722 { get { return m_CodecG722; } set { Set(ref m_CodecG722, value); } }
        private bool? m_CodecG722;

        [DataMember]
        public bool? CodecG729 { get { return m_CodecG729; } set { Set(ref m_CodecG729, value); } }
        private bool? m_CodecG729;

        [DataMember]
        public bool? CodecT38 { get { return m_CodecT38; } set { Set(ref m_CodecT38, value); } }
        private bool? m_CodecT38;

        [DataMember]
        public bool? CodecTransparent { get { return m_CodecTransparent; } set { Set(ref m_CodecTransparent, value); } }
        private bool? m_CodecTransparent;

        /// <summary>
        /// CodecPreferenceMode and MediaEncryptionType hold raw numeric codes as short?, not enum
        /// values; null means no value was recorded.
        /// </summary>
        [DataMember]
        public short? CodecPreferenceMode { get { return m_CodecPreferenceMode; } set { Set(ref m_CodecPreferenceMode, value); } }
        private short? m_CodecPreferenceMode;

        [DataMember]
        public bool? NoSupportOfInitialInvitesWithG711AndT38 { get { return m_NoSupportOfInitialInvitesWithG711AndT38; } set { Set(ref m_NoSupportOfInitialInvitesWithG711AndT38, value); } }
        private bool? m_NoSupportOfInitialInvitesWithG711AndT38;

        [DataMember]
        public bool? SupportsFaxmethod3 { get { return m_SupportsFaxmethod3; } set { Set(ref m_SupportsFaxmethod3, value); } }
        private bool? m_SupportsFaxmethod3;

        [DataMember]
        public short? MediaEncryptionType { get { return m_MediaEncryptionType; } set { Set(ref m_MediaEncryptionType, value); } }
        private short? m_MediaEncryptionType;

        /// <summary>
        /// byte? limits this code to 0 through 255, and a wider int cannot be assigned without an
        /// explicit cast.
        /// </summary>
        [DataMember]
        public byte? NonMatchingNumberBehavior { get { return m_NonMatchingNumberBehavior; } set { Set(ref m_NonMatchingNumberBehavior, value); } }
        private byte? m_NonMatchingNumberBehavior;

        /// <summary>
        /// Stored alongside NonMatchingNumberBehavior as plain text that may be null.
        /// </summary>
        [DataMember]
        public string NonMatchingNumberCallingNumber { get { return m_NonMatchingNumberCallingNumber; } set { Set(ref m_NonMatchingNumberCallingNumber, value); } }
        private string m_NonMatchingNumberCallingNumber;

        /// <summary>
        /// SiteConnectionType, TransportDataType and SyncDataType are int? codes as well; null
        /// stands for no value.
        /// </summary>
        [DataMember]
        public int? SiteConnectionType { get { return m_SiteConnectionType; } set { Set(ref m_SiteConnectionType, value); } }
        private int? m_SiteConnectionType;

        [DataMember]
        public int? TransportDataType { get { return m_TransportDataType; } set { Set(ref m_TransportDataType, value); } }
        private int? m_TransportDataType;

        [DataMember]
        public int? SyncDataType { get { return m_SyncDataType; } set { Set(ref m_SyncDataType, value); } }
        private int? m_SyncDataType;

        /// <summary>
        /// Changes to this snapshot report PortChanged_PropertyValue, while number ranges and
        /// parameters of the same trunk report their own kinds.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.PortChanged_PropertyValue; } }
    }
}
