/*
 * Holds one routing rule of a trunk group as a serializable snapshot tied to its TPortBundle by
 * PortBundleID. Apart from the two int keys, every member may be null, so an unset column stays
 * apart from 0 or false. Setters write through the inherited Set, and changes report
 * PortBundle_Routing_Changed.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A routing rule of a trunk group (DataSetPortBundle RoutedNumbers row).
    /// </summary>
    [DataContract]
    public class TRoutedNumber : TConfigBase
    {
        /// <summary>
        /// The key is named RoutedNumbersEntryID rather than EntryID as in the other per-row
        /// snapshots, so code that matches rows by key must use this name.
        /// </summary>
        [DataMember]
        public int RoutedNumbersEntryID { get { return m_RoutedNumbersEntryID; } set { Set(ref m_RoutedNumbersEntryID, value); } }
        private int m_RoutedNumbersEntryID;

        [DataMember]
        public int PortBundleID { get { return m_PortBundleID; } set { Set(ref m_PortBundleID, value); } }
        private int m_PortBundleID;

        [DataMember]
        public string NumberFilter { get { return m_NumberFilter; } set { Set(ref m_NumberFilter, value); } }
        private string m_NumberFilter;

        [DataMember]
        public string Prefix { get { return m_Prefix; } set { Set(ref m_Prefix, value); } }
        private string m_Prefix;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        /// <summary>
        /// Priority and Retries are short?, with a range of -32768 to 32767; null means no value is
        /// stored.
        /// </summary>
        [DataMember]
        public short? Priority { get { return m_Priority; } set { Set(ref m_Priority, value); } }
        private short? m_Priority;

        [DataMember]
        public short? Retries { get { return m_Retries; } set { Set(ref m_Retries, value); } }
        private short? m_Retries;

        /// <summary>
        /// GrantAccess, NoFurtherRetries and Enabled are bool?, so Enabled here can be null, while
        /// TPort.Enabled cannot.
        /// </summary>
        [DataMember]
        public bool? GrantAccess { get { return m_GrantAccess; } set { Set(ref m_GrantAccess, value); } }
        private bool? m_GrantAccess;

        [DataMember]
        public bool? NoFurtherRetries { get { return m_NoFurtherRetries; } set { Set(ref m_NoFurtherRetries, value); } }
        private bool? m_NoFurtherRetries;

        [DataMember]
        public bool? Enabled { get { return m_Enabled; } set { Set(ref m_Enabled, value); } }
        private bool? m_Enabled;

        /// <summary>
        /// LocationRestriction, UserRestriction and GroupRestriction are int? keys; null means none
        /// is stored.
        /// </summary>
        [DataMember]
        public int? LocationRestriction { get { return m_LocationRestriction; } set { Set(ref m_LocationRestriction, value); } }
        private int? m_LocationRestriction;

        [DataMember]
        public int? UserRestriction { get { return m_UserRestriction; } set { Set(ref m_UserRestriction, value); } }
        private int? m_UserRestriction;

        [DataMember]
        public int? GroupRestriction { get { return m_GroupRestriction; } set { Set(ref m_GroupRestriction, value); } }
        private int? m_GroupRestriction;

        /// <summary>
        /// SourceNumberRestriction is text, unlike the three id restrictions above.
        /// </summary>
        [DataMember]
        public string SourceNumberRestriction { get { return m_SourceNumberRestriction; } set { Set(ref m_SourceNumberRestriction, value); } }
        private string m_SourceNumberRestriction;

        protected override KindOfChange ChangeKind { get { return KindOfChange.PortBundle_Routing_Changed; } }
    }
}
