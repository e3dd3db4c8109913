/*
 * Captures the settings of one trunk group as a serializable snapshot whose properties all store
 * through the inherited Set. PortBundleID is the key that TPort, TPortBundleParameter,
 * TPortBundleLineOutNumRepl and TRoutedNumber carry to name their group, and TProfileItem carries
 * it as an optional int?. Changes report PortBundle_Property_Changed, separate from the kinds used
 * for the group's routing, replacements and parameters.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A trunk group's settings (DataSetPortBundle PortBundle row).
    /// </summary>
    [DataContract]
    public class TPortBundle : TConfigBase
    {
        [DataMember]
        public int PortBundleID { get { return m_PortBundleID; } set { Set(ref m_PortBundleID, value); } }
        private int m_PortBundleID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        /// <summary>
        /// LocationID and ProfileID are int?, so a group tied to no location or profile holds null
        /// rather than 0.
        /// </summary>
        [DataMember]
        public int? LocationID { get { return m_LocationID; } set { Set(ref m_LocationID, value); } }
        private int? m_LocationID;

        [DataMember]
        public int? ProfileID { get { return m_ProfileID; } set { Set(ref m_ProfileID, value); } }
        private int? m_ProfileID;

        /// <summary>
        /// PortBundleType is a non-nullable short code, so a snapshot that was never given one
        /// holds 0.
        /// </summary>
        [DataMember]
        public short PortBundleType { get { return m_PortBundleType; } set { Set(ref m_PortBundleType, value); } }
        private short m_PortBundleType;

        [DataMember]
        public bool? EnableLCR { get { return m_EnableLCR; } set { Set(ref m_EnableLCR, value); } }
        private bool? m_EnableLCR;

        /// <summary>
        /// AccessPrefix is kept as text, so prefixes with leading zeros keep them.
        /// </summary>
        [DataMember]
        public string AccessPrefix { get { return m_AccessPrefix; } set { Set(ref m_AccessPrefix, value); } }
        private string m_AccessPrefix;

        [DataMember]
        public string ProviderID { get { return m_ProviderID; } set { Set(ref m_ProviderID, value); } }
        private string m_ProviderID;

        /// <summary>
        /// CustomProviderSettingsEnabled and ProviderSettingsName are stored independently; nothing
        /// here keeps them consistent with each other.
        /// </summary>
        [DataMember]
        public bool? CustomProviderSettingsEnabled { get { return m_CustomProviderSettingsEnabled; } set { Set(ref m_CustomProviderSettingsEnabled, value); } }
        private bool? m_CustomProviderSettingsEnabled;

        [DataMember]
        public string ProviderSettingsName { get { return m_ProviderSettingsName; } set { Set(ref m_ProviderSettingsName, value); } }
        private string m_ProviderSettingsName;

        /// <summary>
        /// The four conversion strings cover outbound and inbound, called and calling numbers. Each
        /// is stored as given, and null means not set.
        /// </summary>
        [DataMember]
        public string OutBoundCalledNumberConversion { get { return m_OutBoundCalledNumberConversion; } set { Set(ref m_OutBoundCalledNumberConversion, value); } }
        private string m_OutBoundCalledNumberConversion;

        [DataMember]
        public string OutBoundCallingNumberConversion { get { return m_OutBoundCallingNumberConversion; } set { Set(ref m_OutBoundCallingNumberConversion, value); } }
        private string m_OutBoundCallingNumberConversion;

        [DataMember]
        public string InBoundCalledNumberConversion { get { return m_InBoundCalledNumberConversion; } set { Set(ref m_InBoundCalledNumberConversion, value); } }
        private string m_InBoundCalledNumberConversion;

        [DataMember]
        public string InBoundCallingNumberConversion { get { return m_InBoundCallingNumberConversion; } set { Set(ref m_InBoundCallingNumberConversion, value); } }
        private string m_InBoundCallingNumberConversion;

        [DataMember]
        public bool? EnableCallRecording { get { return m_EnableCallRecording; } set { Set(ref m_EnableCallRecording, value); } }
        private bool? m_EnableCallRecording;

        /// <summary>
        /// Location prefixes are held in TPublicAccessPrefix and per-entry prefixes in
        /// TProfileItem.PublicAccessPrefix; this one belongs to the group.
        /// </summary>
        [DataMember]
        public string MasterPBXPublicAccessPrefix { get { return m_MasterPBXPublicAccessPrefix; } set { Set(ref m_MasterPBXPublicAccessPrefix, value); } }
        private string m_MasterPBXPublicAccessPrefix;

        protected override KindOfChange ChangeKind { get { return KindOfChange.PortBundle_Property_Changed; } }
    }
}
