/*
 * Holds one account-to-user link: EntryID identifies the row and UserID the owning user. Nothing
 * here stops several snapshots from sharing one UserID.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A Windows account assigned to a user (DataSetUser UserNTAccounts row).
    /// </summary>
    [DataContract]
    public class TUserNTAccount : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// The account is kept as the raw string, and this class does no parsing into parts.
        /// </summary>
        [DataMember]
        public string NTAccount { get { return m_NTAccount; } set { Set(ref m_NTAccount, value); } }
        private string m_NTAccount;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
