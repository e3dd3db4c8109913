/*
 * Holds the remote inquiry columns of one user as a serializable snapshot keyed by UserID. Its
 * setters write through the inherited Set, and changes report UserModify like the other per-user
 * snapshots.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's remote inquiry settings (the RI* columns of the Users row): the mail box the user's
    /// voicemail is read from.
    /// </summary>
    [DataContract]
    public class TRemoteInquiry : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// All the flags are bool?, so a user with no stored setting holds null rather than false.
        /// </summary>
        [DataMember]
        public bool? RIEnabled { get { return m_RIEnabled; } set { Set(ref m_RIEnabled, value); } }
        private bool? m_RIEnabled;

        [DataMember]
        public string RIServername { get { return m_RIServername; } set { Set(ref m_RIServername, value); } }
        private string m_RIServername;

        [DataMember]
        public string RIUsername { get { return m_RIUsername; } set { Set(ref m_RIUsername, value); } }
        private string m_RIUsername;

        /// <summary>
        /// RIPassword and RIPIN are byte arrays rather than strings, no member here turns them into
        /// text, and as [DataMember] properties they are serialized in whatever form they hold.
        /// </summary>
        [DataMember]
        public byte[] RIPassword { get { return m_RIPassword; } set { Set(ref m_RIPassword, value); } }
        private byte[] m_RIPassword;

        [DataMember]
        public string RIFolder { get { return m_RIFolder; } set { Set(ref m_RIFolder, value); } }
        private string m_RIFolder;

        [DataMember]
        public bool? RIUseSSL { get { return m_RIUseSSL; } set { Set(ref m_RIUseSSL, value); } }
        private bool? m_RIUseSSL;

        /// <summary>
        /// RIUsePIN and RIPIN are stored independently; nothing here requires RIPIN to be set when
        /// RIUsePIN is true.
        /// </summary>
        [DataMember]
        public bool? RIUsePIN { get { return m_RIUsePIN; } set { Set(ref m_RIUsePIN, value); } }
        private bool? m_RIUsePIN;

        [DataMember]
        public byte[] RIPIN { get { return m_RIPIN; } set { Set(ref m_RIPIN, value); } }
        private byte[] m_RIPIN;

        [DataMember]
        public bool? RIUseFromAddress { get { return m_RIUseFromAddress; } set { Set(ref m_RIUseFromAddress, value); } }
        private bool? m_RIUseFromAddress;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
