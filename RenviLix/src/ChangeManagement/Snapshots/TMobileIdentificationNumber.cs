/*
 * Holds one user's mobile identification number as a serializable snapshot. Each setter writes
 * through the inherited Set, and every change reports KindOfChange.UserModify, the same kind
 * TParallelCall and TRemoteInquiry report.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A mobile identification number of a user (MobileIdentificationNumbers row).
    /// </summary>
    [DataContract]
    public class TMobileIdentificationNumber : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        /// <summary>
        /// UserID is the owning user's key, which fits ChangeKind filing edits here as user
        /// modifications rather than under a kind of their own.
        /// </summary>
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public string MIN { get { return m_MIN; } set { Set(ref m_MIN, value); } }
        private string m_MIN;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
