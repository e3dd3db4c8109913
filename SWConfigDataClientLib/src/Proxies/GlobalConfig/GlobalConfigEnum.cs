// The product's client library (SWConfigDataClientLib), missing from the repository: the store's
// global configuration over RenviLix's IGlobalConfigEnum, written from the callers in ConfigurationTasks, IpPbxConfig and DirectoryHelper.
using System;
using RenviLix.Transport.GlobalConfig;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;

namespace SWConfigDataClientLib.Proxies.GlobalConfig
{
    /// <summary>
    /// The global configuration: a single entry, fetched when a caller first asks for it.
    /// </summary>
    public class GlobalConfigEnumBase : SEnumProxy<IGlobalConfigEnum, TGlobalConfigEnum, TGlobalConfigEnum.TGlobalConfigEntry, GlobalConfigEntry, SEntryCollection<GlobalConfigEntry>>
    {
        /// <summary>
        /// Set true only after Load has returned. If Call or Load throws, it stays false and the
        /// next GetCurrentObject fetches again.
        /// </summary>
        private bool m_Loaded;

        internal GlobalConfigEnumBase(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>The global configuration entry; SConfigException when the store holds none.</summary>
        public override GlobalConfigEntry GetCurrentObject()
        {
            // The store is asked at most once per proxy after a successful load. Later calls reuse
            // PrimaryCollection, so changes made by others since then are not seen here.
            if (!m_Loaded)
            {
                // Fetches with Guid.Empty, the same argument on every first call.
                Load(Call(c => c.getEnum(Guid.Empty)));
                m_Loaded = true;
            }
            // Checked on every call, not only after loading. Once an empty result has been loaded,
            // m_Loaded stays true, so later calls throw again without asking the store again.
            if (PrimaryCollection.Count == 0)
            {
                throw new SConfigException("The store holds no global configuration");
            }
            // Only the first entry is used. If the store returned more, the rest stay in
            // PrimaryCollection and are never read through this method.
            return PrimaryCollection[0];
        }

        protected override GlobalConfigEntry Wrap(TGlobalConfigEnum.TGlobalConfigEntry data)
        {
            return new GlobalConfigEntry(data);
        }

        protected override int Key(TGlobalConfigEnum.TGlobalConfigEntry data)
        {
            // Entries are keyed by m_EntryID.
            return data.m_EntryID;
        }

        protected override TGlobalConfigEnum UpdateEnum(TGlobalConfigEnum tEnum)
        {
            // The lambda captures tEnum, so what updateEnum writes back through ref is returned.
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TGlobalConfigEnum.TGlobalConfigEntry UpdateEntry(TGlobalConfigEnum.TGlobalConfigEntry data, bool validateAndSave)
        {
            // validateAndSave is passed through. Changes the service writes back into data through
            // ref are returned to the caller.
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>The global configuration (LibManager.GetGlobalConfigEnum).</summary>
    public class GlobalConfigEnum : GlobalConfigEnumBase
    {
        /// <summary>
        /// Adds nothing to GlobalConfigEnumBase. The internal constructor keeps creation inside
        /// this library.
        /// </summary>
        internal GlobalConfigEnum(LibManager libManager) : base(libManager)
        {
        }
    }

    /// <summary>The store's global configuration, over RenviLix's TGlobalConfigEntry.</summary>
    public class GlobalConfigEntry : SEnumEntry<TGlobalConfigEnum.TGlobalConfigEntry>
    {
        public GlobalConfigEntry()
        {
        }

        internal GlobalConfigEntry(TGlobalConfigEnum.TGlobalConfigEntry data) : base(data)
        {
        }

        /// <summary>
        /// Every plain setter here clears the matching _Is_Null flag, so assigning null to a string
        /// still counts as a value. Only the two password setters below can set a flag true.
        /// </summary>
        public string CDRFileFolder { get { return m_Data.m_CDRFileFolder; } set { m_Data.m_CDRFileFolder = value; m_Data.m_CDRFileFolder_Is_Null = false; } }
        public string ChargingUnitCurrency { get { return m_Data.m_ChargingUnitCurrency; } set { m_Data.m_ChargingUnitCurrency = value; m_Data.m_ChargingUnitCurrency_Is_Null = false; } }
        /// <summary>
        /// A float, so currency amounts are held in binary floating point: 0.1 is stored as the
        /// nearest float, not exactly 0.1.
        /// </summary>
        public float ChargingUnitValue { get { return m_Data.m_ChargingUnitValue; } set { m_Data.m_ChargingUnitValue = value; m_Data.m_ChargingUnitValue_Is_Null = false; } }
        public string DefaultConversationRecordingPath { get { return m_Data.m_DefaultConversationRecordingPath; } set { m_Data.m_DefaultConversationRecordingPath = value; m_Data.m_DefaultConversationRecordingPath_Is_Null = false; } }
        /// <summary>
        /// A byte, so only 0 to 255 can be assigned.
        /// </summary>
        public byte DefaultInitialPasswordExpiration { get { return m_Data.m_DefaultInitialPasswordExpiration; } set { m_Data.m_DefaultInitialPasswordExpiration = value; m_Data.m_DefaultInitialPasswordExpiration_Is_Null = false; } }
        /// <summary>
        /// Stored as a byte and cast back on read. In the default unchecked context, an enum value
        /// above 255 keeps only its low byte (300 becomes 44). A stored number that names no member
        /// still comes back cast to the enum.
        /// </summary>
        public DefaultPasswordPolicyEnabled DefaultPasswordPolicyEnabled { get { return (DefaultPasswordPolicyEnabled)m_Data.m_DefaultPasswordPolicyEnabled; } set { m_Data.m_DefaultPasswordPolicyEnabled = (byte)value; m_Data.m_DefaultPasswordPolicyEnabled_Is_Null = false; } }
        public string DefaultSIPRealm { get { return m_Data.m_DefaultSIPRealm; } set { m_Data.m_DefaultSIPRealm = value; m_Data.m_DefaultSIPRealm_Is_Null = false; } }
        public string DefaultSkinFileName { get { return m_Data.m_DefaultSkinFileName; } set { m_Data.m_DefaultSkinFileName = value; m_Data.m_DefaultSkinFileName_Is_Null = false; } }
        public string DefaultVoiceMailFile { get { return m_Data.m_DefaultVoiceMailFile; } set { m_Data.m_DefaultVoiceMailFile = value; m_Data.m_DefaultVoiceMailFile_Is_Null = false; } }
        /// <summary>
        /// Plain bool. Like the other value-type properties, its getter ignores the _Is_Null flag,
        /// so check IsFirmwareUpdateEnabledNull to tell an unset field from false.
        /// </summary>
        public bool FirmwareUpdateEnabled { get { return m_Data.m_FirmwareUpdateEnabled; } set { m_Data.m_FirmwareUpdateEnabled = value; m_Data.m_FirmwareUpdateEnabled_Is_Null = false; } }
        public string FTPServerName { get { return m_Data.m_FTPServerName; } set { m_Data.m_FTPServerName = value; m_Data.m_FTPServerName_Is_Null = false; } }
        public string FTPUserName { get { return m_Data.m_FTPUserName; } set { m_Data.m_FTPUserName = value; m_Data.m_FTPUserName_Is_Null = false; } }
        /// <summary>
        /// Kept encrypted in m_FTPPassword. Each read decrypts with a new SCrypt, and each write
        /// encrypts. Null is passed through without encryption, and it sets m_FTPPassword_Is_Null
        /// true, so clearing the password marks the field null while any other value clears the
        /// flag.
        /// </summary>
        public string FTPPasswordDecrypted { get { return m_Data.m_FTPPassword == null ? null : new SCrypt().DecryptDES(m_Data.m_FTPPassword); } set { m_Data.m_FTPPassword = value == null ? null : new SCrypt().EncryptDES(value); m_Data.m_FTPPassword_Is_Null = value == null; } }
        public string FTPFirmwarePath { get { return m_Data.m_FTPFirmwarePath; } set { m_Data.m_FTPFirmwarePath = value; m_Data.m_FTPFirmwarePath_Is_Null = false; } }
        /// <summary>
        /// A byte, so 0 to 255 digits.
        /// </summary>
        public byte HiddenCDRNumberDigits { get { return m_Data.m_HiddenCDRNumberDigits; } set { m_Data.m_HiddenCDRNumberDigits = value; m_Data.m_HiddenCDRNumberDigits_Is_Null = false; } }
        public string HoldMusicFile { get { return m_Data.m_HoldMusicFile; } set { m_Data.m_HoldMusicFile = value; m_Data.m_HoldMusicFile_Is_Null = false; } }
        /// <summary>
        /// A short, so -32768 to 32767.
        /// </summary>
        public short HoldmusicVolume { get { return m_Data.m_HoldmusicVolume; } set { m_Data.m_HoldmusicVolume = value; m_Data.m_HoldmusicVolume_Is_Null = false; } }
        public bool LCREnabled { get { return m_Data.m_LCREnabled; } set { m_Data.m_LCREnabled = value; m_Data.m_LCREnabled_Is_Null = false; } }
        /// <summary>
        /// Like the other byte-backed enums (LoginDeviceType, RecCodec, RecDirections,
        /// SIPAuthMode), only the low byte of the enum value is kept.
        /// </summary>
        public SLogCDRMode LogCDRMode { get { return (SLogCDRMode)m_Data.m_LogCDRMode; } set { m_Data.m_LogCDRMode = (byte)value; m_Data.m_LogCDRMode_Is_Null = false; } }
        public LoginDeviceType LoginDeviceType { get { return (LoginDeviceType)m_Data.m_LoginDeviceType; } set { m_Data.m_LoginDeviceType = (byte)value; m_Data.m_LoginDeviceType_Is_Null = false; } }
        public string MailServer { get { return m_Data.m_MailServer; } set { m_Data.m_MailServer = value; m_Data.m_MailServer_Is_Null = false; } }
        /// <summary>
        /// Held as a short, not a byte, so enum values up to 32767 survive the cast.
        /// </summary>
        public ServerMediaEncryptionType MediaEncryptionType { get { return (ServerMediaEncryptionType)m_Data.m_MediaEncryptionType; } set { m_Data.m_MediaEncryptionType = (short)value; m_Data.m_MediaEncryptionType_Is_Null = false; } }
        /// <summary>
        /// Held as an int, so any enum value of int range round-trips unchanged.
        /// </summary>
        public MessagingSystem MessagingSystem { get { return (MessagingSystem)m_Data.m_MessagingSystem; } set { m_Data.m_MessagingSystem = (int)value; m_Data.m_MessagingSystem_Is_Null = false; } }
        public string NumberRangeEnd { get { return m_Data.m_NumberRangeEnd; } set { m_Data.m_NumberRangeEnd = value; m_Data.m_NumberRangeEnd_Is_Null = false; } }
        public string NumberRangeStart { get { return m_Data.m_NumberRangeStart; } set { m_Data.m_NumberRangeStart = value; m_Data.m_NumberRangeStart_Is_Null = false; } }
        public bool RecAll { get { return m_Data.m_RecAll; } set { m_Data.m_RecAll = value; m_Data.m_RecAll_Is_Null = false; } }
        /// <summary>
        /// Cast to a byte on write. The getter returns whatever number the store holds, cast to
        /// RecordingCodec.
        /// </summary>
        public RecordingCodec RecCodec { get { return (RecordingCodec)m_Data.m_RecCodec; } set { m_Data.m_RecCodec = (byte)value; m_Data.m_RecCodec_Is_Null = false; } }
        /// <summary>
        /// Stored as a byte through the same cast. If SRecDirection is used as combined flags, the
        /// combination must still fit in 0 to 255.
        /// </summary>
        public SRecDirection RecDirections { get { return (SRecDirection)m_Data.m_RecDirections; } set { m_Data.m_RecDirections = (byte)value; m_Data.m_RecDirections_Is_Null = false; } }
        public bool RecEnabled { get { return m_Data.m_RecEnabled; } set { m_Data.m_RecEnabled = value; m_Data.m_RecEnabled_Is_Null = false; } }
        public string RecFolder { get { return m_Data.m_RecFolder; } set { m_Data.m_RecFolder = value; m_Data.m_RecFolder_Is_Null = false; } }
        public SIPAuthMode SIPAuthMode { get { return (SIPAuthMode)m_Data.m_SIPAuthMode; } set { m_Data.m_SIPAuthMode = (byte)value; m_Data.m_SIPAuthMode_Is_Null = false; } }
        /// <summary>
        /// Same pattern as FTPPasswordDecrypted: decrypt with a new SCrypt on read, encrypt on
        /// write. Null is stored unencrypted and sets m_SMTPPassword_Is_Null true.
        /// </summary>
        public string SMTPPasswordDecrypted { get { return m_Data.m_SMTPPassword == null ? null : new SCrypt().DecryptDES(m_Data.m_SMTPPassword); } set { m_Data.m_SMTPPassword = value == null ? null : new SCrypt().EncryptDES(value); m_Data.m_SMTPPassword_Is_Null = value == null; } }
        public string SMTPUser { get { return m_Data.m_SMTPUser; } set { m_Data.m_SMTPUser = value; m_Data.m_SMTPUser_Is_Null = false; } }
        /// <summary>
        /// An int, unlike StunServerPort, so any port number fits.
        /// </summary>
        public int SmtpPort { get { return m_Data.m_SmtpPort; } set { m_Data.m_SmtpPort = value; m_Data.m_SmtpPort_Is_Null = false; } }
        public bool SmtpWithTls { get { return m_Data.m_SmtpWithTls; } set { m_Data.m_SmtpWithTls = value; m_Data.m_SmtpWithTls_Is_Null = false; } }
        public string StunServer { get { return m_Data.m_StunServer; } set { m_Data.m_StunServer = value; m_Data.m_StunServer_Is_Null = false; } }
        /// <summary>
        /// A short, so ports above 32767 must be cast by the caller and are stored negative. For
        /// example, (short)40000 is -25536.
        /// </summary>
        public short StunServerPort { get { return m_Data.m_StunServerPort; } set { m_Data.m_StunServerPort = value; m_Data.m_StunServerPort_Is_Null = false; } }
        public string TenantDomain { get { return m_Data.m_TenantDomain; } set { m_Data.m_TenantDomain = value; m_Data.m_TenantDomain_Is_Null = false; } }
        public bool UseSMTPAuthentication { get { return m_Data.m_UseSMTPAuthentication; } set { m_Data.m_UseSMTPAuthentication = value; m_Data.m_UseSMTPAuthentication_Is_Null = false; } }
        public string VoiceMailSenderAddress { get { return m_Data.m_VoiceMailSenderAddress; } set { m_Data.m_VoiceMailSenderAddress = value; m_Data.m_VoiceMailSenderAddress_Is_Null = false; } }
        public bool VoicemailRetrievalDefaultSSL { get { return m_Data.m_VoicemailRetrievalDefaultSSL; } set { m_Data.m_VoicemailRetrievalDefaultSSL = value; m_Data.m_VoicemailRetrievalDefaultSSL_Is_Null = false; } }

        /// <summary>
        /// Read-only views of the _Is_Null flags. None of the getters above consult them, so a
        /// caller that must tell an unset field from a real value checks the matching flag first.
        /// </summary>
        public bool IsCDRFileFolderNull { get { return m_Data.m_CDRFileFolder_Is_Null; } }
        public bool IsChargingUnitCurrencyNull { get { return m_Data.m_ChargingUnitCurrency_Is_Null; } }
        public bool IsChargingUnitValueNull { get { return m_Data.m_ChargingUnitValue_Is_Null; } }
        public bool IsDefaultConversationRecordingPathNull { get { return m_Data.m_DefaultConversationRecordingPath_Is_Null; } }
        public bool IsDefaultSIPRealmNull { get { return m_Data.m_DefaultSIPRealm_Is_Null; } }
        public bool IsDefaultSkinFileNameNull { get { return m_Data.m_DefaultSkinFileName_Is_Null; } }
        public bool IsDefaultVoiceMailFileNull { get { return m_Data.m_DefaultVoiceMailFile_Is_Null; } }
        public bool IsFirmwareUpdateEnabledNull { get { return m_Data.m_FirmwareUpdateEnabled_Is_Null; } }
        public bool IsHiddenCDRNumberDigitsNull { get { return m_Data.m_HiddenCDRNumberDigits_Is_Null; } }
        public bool IsHoldMusicFileNull { get { return m_Data.m_HoldMusicFile_Is_Null; } }
        public bool IsHoldmusicVolumeNull { get { return m_Data.m_HoldmusicVolume_Is_Null; } }
        public bool IsLCREnabledNull { get { return m_Data.m_LCREnabled_Is_Null; } }
        public bool IsLogCDRModeNull { get { return m_Data.m_LogCDRMode_Is_Null; } }
        public bool IsLoginDeviceTypeNull { get { return m_Data.m_LoginDeviceType_Is_Null; } }
        public bool IsMailServerNull { get { return m_Data.m_MailServer_Is_Null; } }
        public bool IsMediaEncryptionTypeNull { get { return m_Data.m_MediaEncryptionType_Is_Null; } }
        public bool IsNumberRangeEndNull { get { return m_Data.m_NumberRangeEnd_Is_Null; } }
        public bool IsNumberRangeStartNull { get { return m_Data.m_NumberRangeStart_Is_Null; } }
        public bool IsRecAllNull { get { return m_Data.m_RecAll_Is_Null; } }
        public bool IsRecCodecNull { get { return m_Data.m_RecCodec_Is_Null; } }
        public bool IsRecDirectionsNull { get { return m_Data.m_RecDirections_Is_Null; } }
        public bool IsRecEnabledNull { get { return m_Data.m_RecEnabled_Is_Null; } }
        public bool IsRecFolderNull { get { return m_Data.m_RecFolder_Is_Null; } }
        public bool IsSIPAuthModeNull { get { return m_Data.m_SIPAuthMode_Is_Null; } }
        /// <summary>
        /// After SMTPPasswordDecrypted is set to null this is true and that getter returns null.
        /// Any non-null assignment makes it false.
        /// </summary>
        public bool IsSMTPPasswordNull { get { return m_Data.m_SMTPPassword_Is_Null; } }
        public bool IsSMTPUserNull { get { return m_Data.m_SMTPUser_Is_Null; } }
        public bool IsSmtpPortNull { get { return m_Data.m_SmtpPort_Is_Null; } }
        public bool IsSmtpWithTlsNull { get { return m_Data.m_SmtpWithTls_Is_Null; } }
        public bool IsStunServerNull { get { return m_Data.m_StunServer_Is_Null; } }
        public bool IsStunServerPortNull { get { return m_Data.m_StunServerPort_Is_Null; } }
        public bool IsTenantDomainNull { get { return m_Data.m_TenantDomain_Is_Null; } }
        public bool IsUseSMTPAuthenticationNull { get { return m_Data.m_UseSMTPAuthentication_Is_Null; } }
        public bool IsVoiceMailSenderAddressNull { get { return m_Data.m_VoiceMailSenderAddress_Is_Null; } }
        public bool IsVoicemailRetrievalDefaultSSLNull { get { return m_Data.m_VoicemailRetrievalDefaultSSL_Is_Null; } }
    }
}
