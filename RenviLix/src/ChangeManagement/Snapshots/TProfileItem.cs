/*
 * Holds one entry of a call profile as a serializable snapshot tied to its TProfile by ProfileID.
 * Its setters write through the inherited Set, and every change reports CallProfile_Entry_Changed.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// An entry of a call profile (DataSetRightsProfile ProfileItem row).
    /// </summary>
    [DataContract]
    public class TProfileItem : TConfigBase
    {
        [DataMember]
        public int ProfileItemID { get { return m_ProfileItemID; } set { Set(ref m_ProfileItemID, value); } }
        private int m_ProfileItemID;

        [DataMember]
        public int ProfileID { get { return m_ProfileID; } set { Set(ref m_ProfileID, value); } }
        private int m_ProfileID;

        [DataMember]
        public string CalledParty { get { return m_CalledParty; } set { Set(ref m_CalledParty, value); } }
        private string m_CalledParty;

        /// <summary>
        /// PortBundleID is int? here, unlike the required key in TPort, so an entry can name no
        /// trunk group.
        /// </summary>
        [DataMember]
        public int? PortBundleID { get { return m_PortBundleID; } set { Set(ref m_PortBundleID, value); } }
        private int? m_PortBundleID;

        /// <summary>
        /// Deny is a plain bool, so an entry where it was never set reads false.
        /// </summary>
        [DataMember]
        public bool Deny { get { return m_Deny; } set { Set(ref m_Deny, value); } }
        private bool m_Deny;

        /// <summary>
        /// This prefix belongs to the entry, separate from the location prefixes in
        /// TPublicAccessPrefix.
        /// </summary>
        [DataMember]
        public string PublicAccessPrefix { get { return m_PublicAccessPrefix; } set { Set(ref m_PublicAccessPrefix, value); } }
        private string m_PublicAccessPrefix;

        protected override KindOfChange ChangeKind { get { return KindOfChange.CallProfile_Entry_Changed; } }
    }
}
