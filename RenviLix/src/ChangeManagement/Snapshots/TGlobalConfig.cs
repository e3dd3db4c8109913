/*
 * Captures the server-wide configuration as one serializable snapshot with an int key and many
 * nullable members, each stored only through TConfigBase's Set and reported under
 * GlobalConfig_PropertyValue_Changed. TGlobalMediaConfig and TGlobalUserConfig repeat subsets of
 * these members with the same names, types and change kind, so one setting can appear in more than
 * one snapshot. Property names double as the DataContractSerializer element names, and with no
 * Order set they serialize alphabetically. A rename therefore alters both the wire form and the
 * name under which a change is reported.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// The server's global configuration (the GlobalConfig row of DataSetGlobalConfig, or one of
    /// its ServerProperties views); change detection names a changed property
    /// "TGlobalConfig.<column>". The counters the server writes itself (last call and CDR file ids,
    /// CDR file rotation times) are left out.
    /// </summary>
    [DataContract]
    public class TGlobalConfig : TConfigBase
    {
        /// <summary>
        /// EntryID is the only non-nullable member and identifies the row. It starts at 0 on a
        /// fresh instance, while every other member starts as null.
        /// </summary>
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        /// <summary>
        /// NumberRangeStart and NumberRangeEnd are strings, and nothing here checks their order. If
        /// they were compared as strings, "100" would sort before "99".
        /// </summary>
        [DataMember]
        public string NumberRangeStart { get { return m_NumberRangeStart; } set { Set(ref m_NumberRangeStart, value); } }
        private string m_NumberRangeStart;

        [DataMember]
        public string NumberRangeEnd { get { return m_NumberRangeEnd; } set { Set(ref m_NumberRangeEnd, value); } }
        private string m_NumberRangeEnd;

        [DataMember]
        public string DefaultVoiceMailFile { get { return m_DefaultVoiceMailFile; } set { Set(ref m_DefaultVoiceMailFile, value); } }
        private string m_DefaultVoiceMailFile;

        [DataMember]
        public byte? VoiceMailRecCodec { get { return m_VoiceMailRecCodec; } set { Set(ref m_VoiceMailRecCodec, value); } }
        private byte? m_VoiceMailRecCodec;

        /// <summary>
        /// DefaultRedialListLen and DefaultPhoneCallListLen also exist in TGlobalUserConfig with
        /// the same int? type. Each class owns its own fields, so setting the value in one snapshot
        /// leaves the other unchanged.
        /// </summary>
        [DataMember]
        public int? DefaultRedialListLen { get { return m_DefaultRedialListLen; } set { Set(ref m_DefaultRedialListLen, value); } }
        private int? m_DefaultRedialListLen;

        [DataMember]
        public int? DefaultPhoneCallListLen { get { return m_DefaultPhoneCallListLen; } set { Set(ref m_DefaultPhoneCallListLen, value); } }
        private int? m_DefaultPhoneCallListLen;

        [DataMember]
        public string LCROwnProviderRateId { get { return m_LCROwnProviderRateId; } set { Set(ref m_LCROwnProviderRateId, value); } }
        private string m_LCROwnProviderRateId;

        /// <summary>
        /// LCREnabled is bool? and has three states: true, false, and null for a value that was
        /// never copied.
        /// </summary>
        [DataMember]
        public bool? LCREnabled { get { return m_LCREnabled; } set { Set(ref m_LCREnabled, value); } }
        private bool? m_LCREnabled;

        [DataMember]
        public string MailServer { get { return m_MailServer; } set { Set(ref m_MailServer, value); } }
        private string m_MailServer;

        [DataMember]
        public string SMTPUser { get { return m_SMTPUser; } set { Set(ref m_SMTPUser, value); } }
        private string m_SMTPUser;

        /// <summary>
        /// SMTPPassword is held as a byte[] reference. Set sees only the replacement of the whole
        /// array, so writing into the elements of the array already stored never passes through the
        /// setter.
        /// </summary>
        [DataMember]
        public byte[] SMTPPassword { get { return m_SMTPPassword; } set { Set(ref m_SMTPPassword, value); } }
        private byte[] m_SMTPPassword;

        [DataMember]
        public bool? UseSMTPAuthentication { get { return m_UseSMTPAuthentication; } set { Set(ref m_UseSMTPAuthentication, value); } }
        private bool? m_UseSMTPAuthentication;

        /// <summary>
        /// SmtpPort and SmtpWithTls are separate nullable members. Setting one leaves the other as
        /// it was, including null.
        /// </summary>
        [DataMember]
        public int? SmtpPort { get { return m_SmtpPort; } set { Set(ref m_SmtpPort, value); } }
        private int? m_SmtpPort;

        [DataMember]
        public bool? SmtpWithTls { get { return m_SmtpWithTls; } set { Set(ref m_SmtpWithTls, value); } }
        private bool? m_SmtpWithTls;

        [DataMember]
        public string VoiceMailSenderAddress { get { return m_VoiceMailSenderAddress; } set { Set(ref m_VoiceMailSenderAddress, value); } }
        private string m_VoiceMailSenderAddress;

        [DataMember]
        public string HoldMusicFile { get { return m_HoldMusicFile; } set { Set(ref m_HoldMusicFile, value); } }
        private string m_HoldMusicFile;

        /// <summary>
        /// HoldmusicVolume is short?, so it can hold negative numbers. Nothing in this class limits
        /// its range.
        /// </summary>
        [DataMember]
        public short? HoldmusicVolume { get { return m_HoldmusicVolume; } set { Set(ref m_HoldmusicVolume, value); } }
        private short? m_HoldmusicVolume;

        [DataMember]
        public byte? LogCDRMode { get { return m_LogCDRMode; } set { Set(ref m_LogCDRMode, value); } }
        private byte? m_LogCDRMode;

        [DataMember]
        public string CDRFileFolder { get { return m_CDRFileFolder; } set { Set(ref m_CDRFileFolder, value); } }
        private string m_CDRFileFolder;

        /// <summary>
        /// MaxCDRFileSize and CDRRetentionDays are int?, which caps each at 2147483647 when set.
        /// Nothing here rejects 0 or negative values.
        /// </summary>
        [DataMember]
        public int? MaxCDRFileSize { get { return m_MaxCDRFileSize; } set { Set(ref m_MaxCDRFileSize, value); } }
        private int? m_MaxCDRFileSize;

        [DataMember]
        public bool? CDRFileRotation { get { return m_CDRFileRotation; } set { Set(ref m_CDRFileRotation, value); } }
        private bool? m_CDRFileRotation;

        [DataMember]
        public int? CDRRetentionDays { get { return m_CDRRetentionDays; } set { Set(ref m_CDRRetentionDays, value); } }
        private int? m_CDRRetentionDays;

        [DataMember]
        public string CDRDBConn { get { return m_CDRDBConn; } set { Set(ref m_CDRDBConn, value); } }
        private string m_CDRDBConn;

        [DataMember]
        public byte? HiddenCDRNumberDigits { get { return m_HiddenCDRNumberDigits; } set { Set(ref m_HiddenCDRNumberDigits, value); } }
        private byte? m_HiddenCDRNumberDigits;

        [DataMember]
        public string DefaultSkinFileName { get { return m_DefaultSkinFileName; } set { Set(ref m_DefaultSkinFileName, value); } }
        private string m_DefaultSkinFileName;

        [DataMember]
        public string FTPServerName { get { return m_FTPServerName; } set { Set(ref m_FTPServerName, value); } }
        private string m_FTPServerName;

        [DataMember]
        public string FTPUserName { get { return m_FTPUserName; } set { Set(ref m_FTPUserName, value); } }
        private string m_FTPUserName;

        /// <summary>
        /// FTPPassword follows the same byte[] rule as SMTPPassword: only assigning a new array
        /// goes through Set.
        /// </summary>
        [DataMember]
        public byte[] FTPPassword { get { return m_FTPPassword; } set { Set(ref m_FTPPassword, value); } }
        private byte[] m_FTPPassword;

        [DataMember]
        public string FTPFirmwarePath { get { return m_FTPFirmwarePath; } set { Set(ref m_FTPFirmwarePath, value); } }
        private string m_FTPFirmwarePath;

        [DataMember]
        public bool? FirmwareUpdateEnabled { get { return m_FirmwareUpdateEnabled; } set { Set(ref m_FirmwareUpdateEnabled, value); } }
        private bool? m_FirmwareUpdateEnabled;

        /// <summary>
        /// ChargingUnitValue is float?, so a value such as 0.1 is held only approximately.
        /// ChargingUnitCurrency is a separate string, and the two are set independently.
        /// </summary>
        [DataMember]
        public float? ChargingUnitValue { get { return m_ChargingUnitValue; } set { Set(ref m_ChargingUnitValue, value); } }
        private float? m_ChargingUnitValue;

        [DataMember]
        public string ChargingUnitCurrency { get { return m_ChargingUnitCurrency; } set { Set(ref m_ChargingUnitCurrency, value); } }
        private string m_ChargingUnitCurrency;

        [DataMember]
        public bool? VoicemailRetrievalDefaultSSL { get { return m_VoicemailRetrievalDefaultSSL; } set { Set(ref m_VoicemailRetrievalDefaultSSL, value); } }
        private bool? m_VoicemailRetrievalDefaultSSL;

        /// <summary>
        /// SIPAuthMode, LoginDeviceType and DefaultSIPRealm repeat in TGlobalUserConfig with
        /// identical types, so both snapshots can be filled from the same values without
        /// conversion.
        /// </summary>
        [DataMember]
        public byte? SIPAuthMode { get { return m_SIPAuthMode; } set { Set(ref m_SIPAuthMode, value); } }
        private byte? m_SIPAuthMode;

        [DataMember]
        public byte? LoginDeviceType { get { return m_LoginDeviceType; } set { Set(ref m_LoginDeviceType, value); } }
        private byte? m_LoginDeviceType;

        [DataMember]
        public string NonDeliverableNumber { get { return m_NonDeliverableNumber; } set { Set(ref m_NonDeliverableNumber, value); } }
        private string m_NonDeliverableNumber;

        [DataMember]
        public string DefaultSIPRealm { get { return m_DefaultSIPRealm; } set { Set(ref m_DefaultSIPRealm, value); } }
        private string m_DefaultSIPRealm;

        /// <summary>
        /// StunServer through Default_CodecTransparentMode repeat in TGlobalMediaConfig with
        /// identical types. Keeping these types aligned lets the same values be copied between the
        /// two snapshots unchanged.
        /// </summary>
        [DataMember]
        public string StunServer { get { return m_StunServer; } set { Set(ref m_StunServer, value); } }
        private string m_StunServer;

        [DataMember]
        public short? StunServerPort { get { return m_StunServerPort; } set { Set(ref m_StunServerPort, value); } }
        private short? m_StunServerPort;

        [DataMember]
        public short? MediaEncryptionType { get { return m_MediaEncryptionType; } set { Set(ref m_MediaEncryptionType, value); } }
        private short? m_MediaEncryptionType;

        [DataMember]
        public bool? TransparentCodecModeDisabled { get { return m_TransparentCodecModeDisabled; } set { Set(ref m_TransparentCodecModeDisabled, value); } }
        private bool? m_TransparentCodecModeDisabled;

        /// <summary>
        /// Each Default_Codec member is an independent bool?. Nothing here requires at least one
        /// codec to be on, so all of them may be false or null at once.
        /// </summary>
        [DataMember]
        public bool? Default_CodecG711 { get { return m_Default_CodecG711; } set { Set(ref m_Default_CodecG711, value); } }
        private bool? m_Default_CodecG711;

        [DataMember]
        public bool? Default_CodecG711_A_law { get { return m_Default_CodecG711_A_law; } set { Set(ref m_Default_CodecG711_A_law, value); } }
        private bool? m_Default_CodecG711_A_law;

        [DataMember]
        public bool? Default_CodecG722 { get { return m_Default_CodecG722; } set { Set(ref m_Default_CodecG722, value); } }
        private bool? m_Default_CodecG722;

        [DataMember]
        public bool? Default_CodecG729 { get { return m_Default_CodecG729; } set { Set(ref m_Default_CodecG729, value); } }
        private bool? m_Default_CodecG729;

        [DataMember]
        public bool? Default_CodecT38 { get { return m_Default_CodecT38; } set { Set(ref m_Default_CodecT38, value); } }
        private bool? m_Default_CodecT38;

        [DataMember]
        public bool? Default_CodecTransparentMode { get { return m_Default_CodecTransparentMode; } set { Set(ref m_Default_CodecTransparentMode, value); } }
        private bool? m_Default_CodecTransparentMode;

        /// <summary>
        /// DefaultPasswordPolicyEnabled is a byte? rather than a bool?, so it can hold values other
        /// than 0 and 1.
        /// </summary>
        [DataMember]
        public byte? DefaultPasswordPolicyEnabled { get { return m_DefaultPasswordPolicyEnabled; } set { Set(ref m_DefaultPasswordPolicyEnabled, value); } }
        private byte? m_DefaultPasswordPolicyEnabled;

        [DataMember]
        public byte? DefaultInitialPasswordExpiration { get { return m_DefaultInitialPasswordExpiration; } set { Set(ref m_DefaultInitialPasswordExpiration, value); } }
        private byte? m_DefaultInitialPasswordExpiration;

        /// <summary>
        /// MaxFailedLoginAttempts is short?, so when set it can hold up to 32767.
        /// </summary>
        [DataMember]
        public short? MaxFailedLoginAttempts { get { return m_MaxFailedLoginAttempts; } set { Set(ref m_MaxFailedLoginAttempts, value); } }
        private short? m_MaxFailedLoginAttempts;

        /// <summary>
        /// The Rec members hold the recording settings. RecDTMFOn and RecDTMFOff are strings, so
        /// they are stored exactly as given, with no parsing here.
        /// </summary>
        [DataMember]
        public bool? RecEnabled { get { return m_RecEnabled; } set { Set(ref m_RecEnabled, value); } }
        private bool? m_RecEnabled;

        [DataMember]
        public string RecFolder { get { return m_RecFolder; } set { Set(ref m_RecFolder, value); } }
        private string m_RecFolder;

        [DataMember]
        public byte? RecCodec { get { return m_RecCodec; } set { Set(ref m_RecCodec, value); } }
        private byte? m_RecCodec;

        [DataMember]
        public string RecDTMFOn { get { return m_RecDTMFOn; } set { Set(ref m_RecDTMFOn, value); } }
        private string m_RecDTMFOn;

        [DataMember]
        public string RecDTMFOff { get { return m_RecDTMFOff; } set { Set(ref m_RecDTMFOff, value); } }
        private string m_RecDTMFOff;

        [DataMember]
        public bool? RecAll { get { return m_RecAll; } set { Set(ref m_RecAll, value); } }
        private bool? m_RecAll;

        /// <summary>
        /// RecAutoNumbers is a single string rather than a list. Any separator inside it is left to
        /// the code that reads it.
        /// </summary>
        [DataMember]
        public string RecAutoNumbers { get { return m_RecAutoNumbers; } set { Set(ref m_RecAutoNumbers, value); } }
        private string m_RecAutoNumbers;

        [DataMember]
        public byte? RecDirections { get { return m_RecDirections; } set { Set(ref m_RecDirections, value); } }
        private byte? m_RecDirections;

        [DataMember]
        public string DefaultConversationRecordingPath { get { return m_DefaultConversationRecordingPath; } set { Set(ref m_DefaultConversationRecordingPath, value); } }
        private string m_DefaultConversationRecordingPath;

        /// <summary>
        /// TenantDomain and MessagingSystem are the last members. A member added below them must
        /// also carry [DataMember], or DataContractSerializer skips it.
        /// </summary>
        [DataMember]
        public string TenantDomain { get { return m_TenantDomain; } set { Set(ref m_TenantDomain, value); } }
        private string m_TenantDomain;

        [DataMember]
        public int? MessagingSystem { get { return m_MessagingSystem; } set { Set(ref m_MessagingSystem, value); } }
        private int? m_MessagingSystem;

        /// <summary>
        /// All three global snapshots return GlobalConfig_PropertyValue_Changed, so a change in any
        /// of them is reported under the same kind.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.GlobalConfig_PropertyValue_Changed; } }
    }
}
