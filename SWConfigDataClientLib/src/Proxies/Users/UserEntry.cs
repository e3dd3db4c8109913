// The product's client library (SWConfigDataClientLib), missing from the repository: a user of the
// store over RenviLix's TUserEnum.TUserEntry, with the fields ConfigurationTasks, IpPbxConfig and DirectoryHelper use.
using System;
using System.IO;
using System.Runtime.Serialization;
using RenviLix.Transport.Users;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataSharedLib.Security;

namespace SWConfigDataClientLib.Proxies.Users
{
    /// <summary>A user; its lists (accounts, numbers, groups, ...) are written with it.</summary>
    public class UserEntry : SEnumEntry<TUserEnum.TUserEntry>
    {
        /// <summary>The forwarding timeout a user gets by default, in seconds.</summary>
        internal const int DefaultFwdOnNoAnswerTimeout = 15;

        /// <summary>
        /// Each of these five caches stays null until its collection property is first read;
        /// ToTransport writes back only the non-null ones and FromTransport resets all of them.
        /// </summary>
        private SEntryCollection<UserNTAccountEntry> m_NTAccounts;
        private SEntryCollection<InternalNumberEntry> m_InternalNumbers;
        private SEntryCollection<MembershipEntry> m_Memberships;
        private SEntryCollection<FaxForwardingEntry> m_FaxForwardings;
        /// <summary>
        /// Unlike the others, this one has its own collection type,
        /// UserEmailAddressesEntryCollection, which its property creates and returns.
        /// </summary>
        private UserEmailAddressesEntryCollection m_EmailAddresses;

        public UserEntry()
        {
        }

        internal UserEntry(TUserEnum.TUserEntry data) : base(data)
        {
        }

        public int UserID { get { return m_Data.m_UserID; } }
        /// <summary>
        /// Each setter stores the value and clears the matching _Is_Null flag, so assigning a
        /// property is what marks that field as present in the transport data.
        /// </summary>
        public string Name { get { return m_Data.m_Name; } set { m_Data.m_Name = value; m_Data.m_Name_Is_Null = false; } }
        public short ACDEnabled { get { return m_Data.m_ACDEnabled; } set { m_Data.m_ACDEnabled = value; m_Data.m_ACDEnabled_Is_Null = false; } }
        public short DefaultFwd { get { return m_Data.m_DefaultFwd; } set { m_Data.m_DefaultFwd = value; m_Data.m_DefaultFwd_Is_Null = false; } }
        public short SuppressOwnNumber { get { return m_Data.m_SuppressOwnNumber; } set { m_Data.m_SuppressOwnNumber = value; m_Data.m_SuppressOwnNumber_Is_Null = false; } }
        public short DelRedialListOnExit { get { return m_Data.m_DelRedialListOnExit; } set { m_Data.m_DelRedialListOnExit = value; m_Data.m_DelRedialListOnExit_Is_Null = false; } }
        public short DelPhoneCallListOnExit { get { return m_Data.m_DelPhoneCallListOnExit; } set { m_Data.m_DelPhoneCallListOnExit = value; m_Data.m_DelPhoneCallListOnExit_Is_Null = false; } }
        public short DelPhoneCBListOnExit { get { return m_Data.m_DelPhoneCBListOnExit; } set { m_Data.m_DelPhoneCBListOnExit = value; m_Data.m_DelPhoneCBListOnExit_Is_Null = false; } }
        public short SecondCallEnabled { get { return m_Data.m_SecondCallEnabled; } set { m_Data.m_SecondCallEnabled = value; m_Data.m_SecondCallEnabled_Is_Null = false; } }
        public short FwdSecCall { get { return m_Data.m_FwdSecCall; } set { m_Data.m_FwdSecCall = value; m_Data.m_FwdSecCall_Is_Null = false; } }
        public short EnablePhoneCallList { get { return m_Data.m_EnablePhoneCallList; } set { m_Data.m_EnablePhoneCallList = value; m_Data.m_EnablePhoneCallList_Is_Null = false; } }
        public short RedialImmediately { get { return m_Data.m_RedialImmediately; } set { m_Data.m_RedialImmediately = value; m_Data.m_RedialImmediately_Is_Null = false; } }
        public short DisableLCRForNextCall { get { return m_Data.m_DisableLCRForNextCall; } set { m_Data.m_DisableLCRForNextCall = value; m_Data.m_DisableLCRForNextCall_Is_Null = false; } }
        public string DefaultFwdNum { get { return m_Data.m_DefaultFwdNum; } set { m_Data.m_DefaultFwdNum = value; m_Data.m_DefaultFwdNum_Is_Null = false; } }
        public int MaxRedialListLen { get { return m_Data.m_MaxRedialListLen; } set { m_Data.m_MaxRedialListLen = value; m_Data.m_MaxRedialListLen_Is_Null = false; } }
        public int MaxPhoneCallListLen { get { return m_Data.m_MaxPhoneCallListLen; } set { m_Data.m_MaxPhoneCallListLen = value; m_Data.m_MaxPhoneCallListLen_Is_Null = false; } }
        public string Comment { get { return m_Data.m_Comment; } set { m_Data.m_Comment = value; m_Data.m_Comment_Is_Null = false; } }
        public string EMailAddr { get { return m_Data.m_EMailAddr; } set { m_Data.m_EMailAddr = value; m_Data.m_EMailAddr_Is_Null = false; } }
        public string ShortName { get { return m_Data.m_ShortName; } set { m_Data.m_ShortName = value; m_Data.m_ShortName_Is_Null = false; } }
        public string ObleRoPin { get { return m_Data.m_ObleRoPin; } set { m_Data.m_ObleRoPin = value; m_Data.m_ObleRoPin_Is_Null = false; } }
        public bool Locked { get { return m_Data.m_Locked; } set { m_Data.m_Locked = value; m_Data.m_Locked_Is_Null = false; } }
        public bool AutoLogin { get { return m_Data.m_AutoLogin; } set { m_Data.m_AutoLogin = value; m_Data.m_AutoLogin_Is_Null = false; } }
        public string AutoLoginPhone { get { return m_Data.m_AutoLoginPhone; } set { m_Data.m_AutoLoginPhone = value; m_Data.m_AutoLoginPhone_Is_Null = false; } }
        public short FwdOnBusy { get { return m_Data.m_FwdOnBusy; } set { m_Data.m_FwdOnBusy = value; m_Data.m_FwdOnBusy_Is_Null = false; } }
        public short FwdOnNoAnswer { get { return m_Data.m_FwdOnNoAnswer; } set { m_Data.m_FwdOnNoAnswer = value; m_Data.m_FwdOnNoAnswer_Is_Null = false; } }
        public string FwdOnBusyNumber { get { return m_Data.m_FwdOnBusyNumber; } set { m_Data.m_FwdOnBusyNumber = value; m_Data.m_FwdOnBusyNumber_Is_Null = false; } }
        public string FwdOnNoAnswerNumber { get { return m_Data.m_FwdOnNoAnswerNumber; } set { m_Data.m_FwdOnNoAnswerNumber = value; m_Data.m_FwdOnNoAnswerNumber_Is_Null = false; } }
        /// <summary>
        /// Holds whatever is assigned, with no range check; SetFwdOnNoAnswerTimeoutDefaultValue
        /// assigns the 15-second DefaultFwdOnNoAnswerTimeout through this setter.
        /// </summary>
        public int FwdOnNoAnswerTimeout { get { return m_Data.m_FwdOnNoAnswerTimeout; } set { m_Data.m_FwdOnNoAnswerTimeout = value; m_Data.m_FwdOnNoAnswerTimeout_Is_Null = false; } }
        public string VoiceMailFile { get { return m_Data.m_VoiceMailFile; } set { m_Data.m_VoiceMailFile = value; m_Data.m_VoiceMailFile_Is_Null = false; } }
        public int MaxVoiceMailRecLen { get { return m_Data.m_MaxVoiceMailRecLen; } set { m_Data.m_MaxVoiceMailRecLen = value; m_Data.m_MaxVoiceMailRecLen_Is_Null = false; } }
        public bool H323LoginAllowed { get { return m_Data.m_H323LoginAllowed; } set { m_Data.m_H323LoginAllowed = value; m_Data.m_H323LoginAllowed_Is_Null = false; } }
        /// <summary>
        /// The transport keeps FaxType as a byte and casts it back on read, so only values that fit
        /// in a byte come back as set; RecordingCodec, SIPAuthMode, LoginDeviceType and
        /// PasswordPolicyEnabled follow the same pattern.
        /// </summary>
        public FaxType FaxType { get { return (FaxType)m_Data.m_FaxType; } set { m_Data.m_FaxType = (byte)value; m_Data.m_FaxType_Is_Null = false; } }
        public string ExchangeMailbox { get { return m_Data.m_ExchangeMailbox; } set { m_Data.m_ExchangeMailbox = value; m_Data.m_ExchangeMailbox_Is_Null = false; } }
        public string ExchangeMailboxID { get { return m_Data.m_ExchangeMailboxID; } set { m_Data.m_ExchangeMailboxID = value; m_Data.m_ExchangeMailboxID_Is_Null = false; } }
        public bool CodecG711 { get { return m_Data.m_CodecG711; } set { m_Data.m_CodecG711 = value; m_Data.m_CodecG711_Is_Null = false; } }
        public bool CodecG729 { get { return m_Data.m_CodecG729; } set { m_Data.m_CodecG729 = value; m_Data.m_CodecG729_Is_Null = false; } }
        public bool CodecT38 { get { return m_Data.m_CodecT38; } set { m_Data.m_CodecT38 = value; m_Data.m_CodecT38_Is_Null = false; } }
        public bool ConferenceUser { get { return m_Data.m_ConferenceUser; } set { m_Data.m_ConferenceUser = value; m_Data.m_ConferenceUser_Is_Null = false; } }
        public RecordingCodec RecordingCodec { get { return (RecordingCodec)m_Data.m_RecordingCodec; } set { m_Data.m_RecordingCodec = (byte)value; m_Data.m_RecordingCodec_Is_Null = false; } }
        public bool SIPLoginAllowed { get { return m_Data.m_SIPLoginAllowed; } set { m_Data.m_SIPLoginAllowed = value; m_Data.m_SIPLoginAllowed_Is_Null = false; } }
        public SIPAuthMode SIPAuthMode { get { return (SIPAuthMode)m_Data.m_SIPAuthMode; } set { m_Data.m_SIPAuthMode = (byte)value; m_Data.m_SIPAuthMode_Is_Null = false; } }
        public LoginDeviceType LoginDeviceType { get { return (LoginDeviceType)m_Data.m_LoginDeviceType; } set { m_Data.m_LoginDeviceType = (byte)value; m_Data.m_LoginDeviceType_Is_Null = false; } }
        public int ProfileID { get { return m_Data.m_ProfileID; } set { m_Data.m_ProfileID = value; m_Data.m_ProfileID_Is_Null = false; } }
        public int LocationID { get { return m_Data.m_LocationID; } set { m_Data.m_LocationID = value; m_Data.m_LocationID_Is_Null = false; } }
        public int NewVoicemail { get { return m_Data.m_NewVoicemail; } set { m_Data.m_NewVoicemail = value; m_Data.m_NewVoicemail_Is_Null = false; } }
        public int FeatureProfileID { get { return m_Data.m_FeatureProfileID; } set { m_Data.m_FeatureProfileID = value; m_Data.m_FeatureProfileID_Is_Null = false; } }
        public bool WindowsLoginAllowed { get { return m_Data.m_WindowsLoginAllowed; } set { m_Data.m_WindowsLoginAllowed = value; m_Data.m_WindowsLoginAllowed_Is_Null = false; } }
        public int AdminProfileID { get { return m_Data.m_AdminProfileID; } set { m_Data.m_AdminProfileID = value; m_Data.m_AdminProfileID_Is_Null = false; } }
        public bool EnableParallelCalls { get { return m_Data.m_EnableParallelCalls; } set { m_Data.m_EnableParallelCalls = value; m_Data.m_EnableParallelCalls_Is_Null = false; } }
        public bool MobileExtensionEnabled { get { return m_Data.m_MobileExtensionEnabled; } set { m_Data.m_MobileExtensionEnabled = value; m_Data.m_MobileExtensionEnabled_Is_Null = false; } }
        public string NumberMobilePhone { get { return m_Data.m_NumberMobilePhone; } set { m_Data.m_NumberMobilePhone = value; m_Data.m_NumberMobilePhone_Is_Null = false; } }
        public bool IpPbxLoginAllowed { get { return m_Data.m_IpPbxLoginAllowed; } set { m_Data.m_IpPbxLoginAllowed = value; m_Data.m_IpPbxLoginAllowed_Is_Null = false; } }
        /// <summary>
        /// Only the encrypted form is stored: reads decrypt with SCrypt.DecryptDES, and writes
        /// encrypt with EncryptDES. This is the only setter here that can mark its field null;
        /// assigning null stores null and sets m_IpPbxPassword_Is_Null to true, while any other
        /// string clears it.
        /// </summary>
        public string IpPbxPasswordDecrypted { get { return m_Data.m_IpPbxPassword == null ? null : new SCrypt().DecryptDES(m_Data.m_IpPbxPassword); } set { m_Data.m_IpPbxPassword = value == null ? null : new SCrypt().EncryptDES(value); m_Data.m_IpPbxPassword_Is_Null = value == null; } }
        /// <summary>
        /// Stored as a short, unlike the byte-backed enums above.
        /// </summary>
        public UserMediaEncryptionType MediaEncryptionType { get { return (UserMediaEncryptionType)m_Data.m_MediaEncryptionType; } set { m_Data.m_MediaEncryptionType = (short)value; m_Data.m_MediaEncryptionType_Is_Null = false; } }
        public bool PasswordExpired { get { return m_Data.m_PasswordExpired; } set { m_Data.m_PasswordExpired = value; m_Data.m_PasswordExpired_Is_Null = false; } }
        public PasswordPolicyEnabled PasswordPolicyEnabled { get { return (PasswordPolicyEnabled)m_Data.m_PasswordPolicyEnabled; } set { m_Data.m_PasswordPolicyEnabled = (byte)value; m_Data.m_PasswordPolicyEnabled_Is_Null = false; } }
        public string Login { get { return m_Data.m_Login; } set { m_Data.m_Login = value; m_Data.m_Login_Is_Null = false; } }

        /// <summary>
        /// These read the transport null flags directly; a field can be flagged null while still
        /// holding an old value, so callers check the flag and not the value.
        /// </summary>
        public bool IsCommentNull { get { return m_Data.m_Comment_Is_Null; } }
        public bool IsFeatureProfileIDNull { get { return m_Data.m_FeatureProfileID_Is_Null; } }
        public bool IsLocationIDNull { get { return m_Data.m_LocationID_Is_Null; } }
        public bool IsMediaEncryptionTypeNull { get { return m_Data.m_MediaEncryptionType_Is_Null; } }
        public bool IsVoiceMailFileNull { get { return m_Data.m_VoiceMailFile_Is_Null; } }

        /// <summary>
        /// Each of these only sets the flag, leaving the value in place; the matching getter still
        /// returns the old value, and assigning the property again clears the flag.
        /// </summary>
        public void SetDefaultFwdNull() { m_Data.m_DefaultFwd_Is_Null = true; }
        public void SetFwdOnBusyNull() { m_Data.m_FwdOnBusy_Is_Null = true; }
        public void SetFwdOnNoAnswerNull() { m_Data.m_FwdOnNoAnswer_Is_Null = true; }
        public void SetFwdOnNoAnswerTimeoutNull() { m_Data.m_FwdOnNoAnswerTimeout_Is_Null = true; }
        public void SetFwdSecCallNull() { m_Data.m_FwdSecCall_Is_Null = true; }
        public void SetH323AliasNull() { m_Data.m_H323Alias_Is_Null = true; }
        public void SetVoiceMailFileNull() { m_Data.m_VoiceMailFile_Is_Null = true; }

        /// <summary>Clears the user's values (a new user takes the store's defaults).</summary>
        public void SetDefaultValues()
        {
            // Only the fields of m_Data are affected; cached collections that were already built
            // stay and are still written back by ToTransport.
            TransportFields.SetAllNull(m_Data);
        }

        public void SetFwdOnNoAnswerTimeoutDefaultValue()
        {
            // Goes through the property setter, so the timeout becomes 15 and its null flag is
            // cleared in one step.
            FwdOnNoAnswerTimeout = DefaultFwdOnNoAnswerTimeout;
        }

        public SEntryCollection<UserNTAccountEntry> UserNTAccountEntryCollection
        {
            // Built on first read from the transport list and reused afterwards; the four
            // properties below follow the same pattern for their own lists.
            get { return m_NTAccounts ?? (m_NTAccounts = TransportFields.Load(new SEntryCollection<UserNTAccountEntry>(), m_Data.m_TUserNTAccountEnum, (TUserNTAccountEnum.TUserNTAccountEntry e) => new UserNTAccountEntry(e))); }
        }

        public SEntryCollection<InternalNumberEntry> InternalNumberEntryCollection
        {
            // Internal numbers are wrapped as InternalNumberEntry, so each one carries its own
            // lazily built list of public numbers.
            get { return m_InternalNumbers ?? (m_InternalNumbers = TransportFields.Load(new SEntryCollection<InternalNumberEntry>(), m_Data.m_TInternalNumberEnum, (TInternalNumberEnum.TInternalNumberEntry e) => new InternalNumberEntry(e))); }
        }

        public SEntryCollection<MembershipEntry> MembershipEntryCollection
        {
            get { return m_Memberships ?? (m_Memberships = TransportFields.Load(new SEntryCollection<MembershipEntry>(), m_Data.m_TMembershipEnum, (TMembershipEnum.TMembershipEntry e) => new MembershipEntry(e))); }
        }

        public SEntryCollection<FaxForwardingEntry> FaxForwardingEntryCollection
        {
            get { return m_FaxForwardings ?? (m_FaxForwardings = TransportFields.Load(new SEntryCollection<FaxForwardingEntry>(), m_Data.m_TFaxForwardingEnum, (TFaxForwardingEnum.TFaxForwardingEntry e) => new FaxForwardingEntry(e))); }
        }

        public UserEmailAddressesEntryCollection UserEmailAddressesEntryCollection
        {
            // Same lazy pattern, but it creates a UserEmailAddressesEntryCollection, so readers
            // get that type rather than a plain SEntryCollection.
            get { return m_EmailAddresses ?? (m_EmailAddresses = TransportFields.Load(new UserEmailAddressesEntryCollection(), m_Data.m_TUserEmailAddressesEnum, (TUserEmailAddressesEnum.TUserEmailAddressesEntry e) => new UserEmailAddressesEntry(e))); }
        }

        /// <summary>A copy of this user with the same values.</summary>
        public UserEntry Clone()
        {
            // Copies the user by serializing its transport data and reading it back, so the copy
            // shares no objects with this user, child lists included.
            DataContractSerializer serializer = new DataContractSerializer(typeof(TUserEnum.TUserEntry));
            using (MemoryStream stream = new MemoryStream())
            {
                // ToTransport runs first, so edits in built collections go into the copy; it also
                // writes those lists into this user's own m_Data.
                serializer.WriteObject(stream, ToTransport());
                // Rewinds the stream so ReadObject starts at the beginning of what was just
                // written; without it, the read would start at the end and fail.
                stream.Position = 0;
                // The copy is built from the deserialized data through the internal constructor
                // and starts with all collection caches unbuilt.
                return new UserEntry((TUserEnum.TUserEntry)serializer.ReadObject(stream));
            }
        }

        /// <summary>The user's configuration data (the settings the client keeps in the store).</summary>
        public byte[] GetUserConfigData()
        {
            // Sends the current transport data, pending collection edits included, and returns the
            // bytes that UserEnum.GetUserData yields; it throws through Enum when m_Enum is null.
            return Enum.GetUserData(ToTransport());
        }

        public void SetUserConfigData(byte[] data)
        {
            // Same path as GetUserConfigData, but it hands the given bytes to
            // UserEnum.SetUserData.
            Enum.SetUserData(ToTransport(), data);
        }

        private UserEnum Enum
        {
            get
            {
                // An entry without m_Enum cannot reach the service, so it throws instead of
                // calling through null; otherwise m_Enum is assumed to be a UserEnum.
                if (m_Enum == null)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SConfigDataException("UserEntry was not fetched from the store");
                }
                return (UserEnum)m_Enum;
            }
        }


        internal override TUserEnum.TUserEntry ToTransport()
        {
            // The user ID is read once and passed, under the field name m_UserID, to every child
            // list that is written back.
            int userID = m_Data.m_UserID;
            // A list that was never read is left as it came from the transport, so only the
            // collections a caller touched are rebuilt from their wrapped entries.
            if (m_NTAccounts != null)
            {
                m_Data.m_TUserNTAccountEnum = TransportFields.Enum<TUserNTAccountEnum, UserNTAccountEntry, TUserNTAccountEnum.TUserNTAccountEntry>(m_NTAccounts, "m_UserID", userID);
            }
            if (m_InternalNumbers != null)
            {
                m_Data.m_TInternalNumberEnum = TransportFields.Enum<TInternalNumberEnum, InternalNumberEntry, TInternalNumberEnum.TInternalNumberEntry>(m_InternalNumbers, "m_UserID", userID);
            }
            if (m_Memberships != null)
            {
                m_Data.m_TMembershipEnum = TransportFields.Enum<TMembershipEnum, MembershipEntry, TMembershipEnum.TMembershipEntry>(m_Memberships, "m_UserID", userID);
            }
            if (m_FaxForwardings != null)
            {
                m_Data.m_TFaxForwardingEnum = TransportFields.Enum<TFaxForwardingEnum, FaxForwardingEntry, TFaxForwardingEnum.TFaxForwardingEntry>(m_FaxForwardings, "m_UserID", userID);
            }
            if (m_EmailAddresses != null)
            {
                m_Data.m_TUserEmailAddressesEnum = TransportFields.Enum<TUserEmailAddressesEnum, UserEmailAddressesEntry, TUserEmailAddressesEnum.TUserEmailAddressesEntry>(m_EmailAddresses, "m_UserID", userID);
            }
            return m_Data;
        }

        internal override void FromTransport(TUserEnum.TUserEntry data)
        {
            // All five caches are cleared after the new data is taken, so each collection is
            // wrapped fresh on its next read and an old list cannot overwrite the new data in the
            // next ToTransport.
            base.FromTransport(data);
            m_NTAccounts = null;
            m_InternalNumbers = null;
            m_Memberships = null;
            m_FaxForwardings = null;
            m_EmailAddresses = null;
        }
    }
}
