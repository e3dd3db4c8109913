/*
 * Carries the static user settings the phone client may edit, keyed by UserID: two flag-like
 * values and the redial and call-list lengths. Setters go through the base class's Set, and edits
 * count as a user modification.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.Users
{
    /// <summary>
    /// The static user settings the phone client edits (its builder maps bRedialImmediately and
    /// bEnablePhoneCallList).
    /// </summary>
    [DataContract]
    public class TUserStaticClient : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// The flags are short? rather than bool, so a mapper to booleans must convert them. A null
        /// value means unset.
        /// </summary>
        [DataMember]
        public short? RedialImmediately { get { return m_RedialImmediately; } set { Set(ref m_RedialImmediately, value); } }
        private short? m_RedialImmediately;

        [DataMember]
        public short? EnablePhoneCallList { get { return m_EnablePhoneCallList; } set { Set(ref m_EnablePhoneCallList, value); } }
        private short? m_EnablePhoneCallList;

        [DataMember]
        public int? MaxRedialListLen { get { return m_MaxRedialListLen; } set { Set(ref m_MaxRedialListLen, value); } }
        private int? m_MaxRedialListLen;

        [DataMember]
        public int? MaxPhoneCallListLen { get { return m_MaxPhoneCallListLen; } set { Set(ref m_MaxPhoneCallListLen, value); } }
        private int? m_MaxPhoneCallListLen;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
