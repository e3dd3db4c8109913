/*
 * Holds one outgoing number replacement of a trunk group as a serializable snapshot, tied to its
 * group by PortBundleID. Its setters write through the inherited Set, and every change reports
 * PortBundle_NumRepl_Changed.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// An outgoing number replacement of a trunk group (PortBundleLineOutNumRepls row).
    /// </summary>
    [DataContract]
    public class TPortBundleLineOutNumRepl : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int PortBundleID { get { return m_PortBundleID; } set { Set(ref m_PortBundleID, value); } }
        private int m_PortBundleID;

        [DataMember]
        public string Number { get { return m_Number; } set { Set(ref m_Number, value); } }
        private string m_Number;

        /// <summary>
        /// PartyType and ReplacementType are raw short codes, not enums, so any value the column
        /// held is kept as is; 0 if never set.
        /// </summary>
        [DataMember]
        public short PartyType { get { return m_PartyType; } set { Set(ref m_PartyType, value); } }
        private short m_PartyType;

        [DataMember]
        public short ReplacementType { get { return m_ReplacementType; } set { Set(ref m_ReplacementType, value); } }
        private short m_ReplacementType;

        /// <summary>
        /// Replacement is stored next to the Number it applies to. Both are strings, and either may
        /// be null.
        /// </summary>
        [DataMember]
        public string Replacement { get { return m_Replacement; } set { Set(ref m_Replacement, value); } }
        private string m_Replacement;

        protected override KindOfChange ChangeKind { get { return KindOfChange.PortBundle_NumRepl_Changed; } }
    }
}
