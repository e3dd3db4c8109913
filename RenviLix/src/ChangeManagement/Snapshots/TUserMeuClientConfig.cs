/*
 * Holds the phone client's view of a user's mobile extension and media encryption. Unlike
 * TUserMeuConfig it carries no Name. The base class's Set receives each backing field by
 * reference.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's mobile extension and media encryption settings as the phone client's Users row
    /// holds them.
    /// </summary>
    [DataContract]
    public class TUserMeuClientConfig : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public short? MediaEncryptionType { get { return m_MediaEncryptionType; } set { Set(ref m_MediaEncryptionType, value); } }
        private short? m_MediaEncryptionType;

        [DataMember]
        public bool? MobileExtensionEnabled { get { return m_MobileExtensionEnabled; } set { Set(ref m_MobileExtensionEnabled, value); } }
        private bool? m_MobileExtensionEnabled;

        /// <summary>
        /// This is kept as a string, so the number's formatting and leading characters stay as
        /// given.
        /// </summary>
        [DataMember]
        public string NumberMobilePhone { get { return m_NumberMobilePhone; } set { Set(ref m_NumberMobilePhone, value); } }
        private string m_NumberMobilePhone;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
