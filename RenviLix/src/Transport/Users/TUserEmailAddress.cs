/*
 * Carries one extra e-mail address of a user, linked to its owner by UserID and identified by
 * EntryID, through data-contract serialization. Edits are reported under the user e-mail-address
 * change kind.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.Users
{
    /// <summary>
    /// An additional e-mail address of a user (DataSetUser UserEmailAddresses row).
    /// </summary>
    [DataContract]
    public class TUserEmailAddress : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public string Address { get { return m_Address; } set { Set(ref m_Address, value); } }
        private string m_Address;

        /// <summary>
        /// Type is a short code that this record neither checks nor interprets.
        /// </summary>
        [DataMember]
        public short Type { get { return m_Type; } set { Set(ref m_Type, value); } }
        private short m_Type;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserChanged_UserEmailAddressNumber_Changed; } }
    }
}
