/*
 * Holds one extra number that a user's calls ring at as a serializable snapshot. Its EntryID,
 * UserID and Number properties write through the inherited Set, and it reports
 * KindOfChange.UserModify like the other per-user snapshots.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A number a user's calls also ring at (ParallelCalls row).
    /// </summary>
    [DataContract]
    public class TParallelCall : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// Number is kept as a string, so leading zeros or a plus sign survive unchanged.
        /// </summary>
        [DataMember]
        public string Number { get { return m_Number; } set { Set(ref m_Number, value); } }
        private string m_Number;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
