/*
 * Splits the user defaults of the global configuration, such as SIP authentication, realm and
 * login device, into their own serializable snapshot. Member names and types match
 * TGlobalConfig's, so the same values fill both. Each setter goes through TConfigBase's Set, and
 * changes are reported under GlobalConfig_PropertyValue_Changed, the same kind as the full
 * configuration.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// The user defaults of the global configuration: password policy, login and list settings.
    /// </summary>
    [DataContract]
    public class TGlobalUserConfig : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        /// <summary>
        /// DefaultPasswordPolicyEnabled is a byte?, so it is not limited to two states. Copy it as
        /// a byte rather than converting it through a bool.
        /// </summary>
        [DataMember]
        public byte? DefaultPasswordPolicyEnabled { get { return m_DefaultPasswordPolicyEnabled; } set { Set(ref m_DefaultPasswordPolicyEnabled, value); } }
        private byte? m_DefaultPasswordPolicyEnabled;

        [DataMember]
        public byte? DefaultInitialPasswordExpiration { get { return m_DefaultInitialPasswordExpiration; } set { Set(ref m_DefaultInitialPasswordExpiration, value); } }
        private byte? m_DefaultInitialPasswordExpiration;

        [DataMember]
        public short? MaxFailedLoginAttempts { get { return m_MaxFailedLoginAttempts; } set { Set(ref m_MaxFailedLoginAttempts, value); } }
        private short? m_MaxFailedLoginAttempts;

        /// <summary>
        /// LoginDeviceType is byte? here, while TForwardingConfig's member of the same name is a
        /// plain byte. A null copied across to TForwardingConfig needs a chosen value there.
        /// </summary>
        [DataMember]
        public byte? LoginDeviceType { get { return m_LoginDeviceType; } set { Set(ref m_LoginDeviceType, value); } }
        private byte? m_LoginDeviceType;

        [DataMember]
        public byte? SIPAuthMode { get { return m_SIPAuthMode; } set { Set(ref m_SIPAuthMode, value); } }
        private byte? m_SIPAuthMode;

        [DataMember]
        public string DefaultSIPRealm { get { return m_DefaultSIPRealm; } set { Set(ref m_DefaultSIPRealm, value); } }
        private string m_DefaultSIPRealm;

        /// <summary>
        /// The list lengths are int? and are not range-checked here, so 0 or a negative number is
        /// stored as given.
        /// </summary>
        [DataMember]
        public int? DefaultRedialListLen { get { return m_DefaultRedialListLen; } set { Set(ref m_DefaultRedialListLen, value); } }
        private int? m_DefaultRedialListLen;

        [DataMember]
        public int? DefaultPhoneCallListLen { get { return m_DefaultPhoneCallListLen; } set { Set(ref m_DefaultPhoneCallListLen, value); } }
        private int? m_DefaultPhoneCallListLen;

        protected override KindOfChange ChangeKind { get { return KindOfChange.GlobalConfig_PropertyValue_Changed; } }
    }
}
