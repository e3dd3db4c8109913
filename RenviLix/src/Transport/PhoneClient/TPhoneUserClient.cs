/*
 * Carries the few phone settings the phone client may edit for one user, keyed by UserID, through
 * data-contract serialization. Setters go through the base class's Set, and edits count as a user
 * modification.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.PhoneClient
{
    /// <summary>
    /// The phone settings the phone client edits (its builder maps bAutoLogin,
    /// bSecondaryCallEnabled and bSuppressOwnNumber).
    /// </summary>
    [DataContract]
    public class TPhoneUserClient : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public bool AutoLogin { get { return m_AutoLogin; } set { Set(ref m_AutoLogin, value); } }
        private bool m_AutoLogin;

        [DataMember]
        public string AutoLoginPhone { get { return m_AutoLoginPhone; } set { Set(ref m_AutoLoginPhone, value); } }
        private string m_AutoLoginPhone;

        /// <summary>
        /// These two flags are short? while AutoLogin is bool, so code that maps them to booleans
        /// must convert them. Only these two can be null.
        /// </summary>
        [DataMember]
        public short? SecondCallEnabled { get { return m_SecondCallEnabled; } set { Set(ref m_SecondCallEnabled, value); } }
        private short? m_SecondCallEnabled;

        [DataMember]
        public short? SuppressOwnNumber { get { return m_SuppressOwnNumber; } set { Set(ref m_SuppressOwnNumber, value); } }
        private short? m_SuppressOwnNumber;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
