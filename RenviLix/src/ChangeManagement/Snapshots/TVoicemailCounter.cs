/*
 * Holds a user's new-voicemail count apart from TUserStatic. Both fields are non-nullable ints, so
 * a value never assigned reads as 0.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// The number of new voicemails of a user.
    /// </summary>
    [DataContract]
    public class TVoicemailCounter : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// This is a signed int, and nothing in this class rejects a negative count.
        /// </summary>
        [DataMember]
        public int NewVoicemail { get { return m_NewVoicemail; } set { Set(ref m_NewVoicemail, value); } }
        private int m_NewVoicemail;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
