/*
 * Gathers many per-user settings under the user-modify kind into one serializable snapshot. Every
 * property follows the same pattern: the getter returns the private field, and the setter passes
 * that field by reference, with the new value, to the base class's Set. Only the DataMember
 * properties are serialized, so a received copy is rebuilt through those same setters. Most
 * settings are nullable, which keeps an unset value apart from false or zero. UserID alone is a
 * plain int.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// The static part of a user's configuration (name, location, profiles, logins, lists), copied
    /// from a DataSetUser.Users row; forwarding, media, remote inquiry and voicemail counter have
    /// snapshots of their own.
    /// </summary>
    [DataContract]
    public class TUserStatic : TConfigBase
    {
        /// <summary>
        /// This is the one non-nullable member, so every snapshot carries a user identifier, which
        /// is 0 if never assigned.
        /// </summary>
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Comment { get { return m_Comment; } set { Set(ref m_Comment, value); } }
        private string m_Comment;

        [DataMember]
        public string ShortName { get { return m_ShortName; } set { Set(ref m_ShortName, value); } }
        private string m_ShortName;

        /// <summary>
        /// ScriptPath is a plain string, and this class does not check that it names an existing
        /// path.
        /// </summary>
        [DataMember]
        public string ScriptPath { get { return m_ScriptPath; } set { Set(ref m_ScriptPath, value); } }
        private string m_ScriptPath;

        [DataMember]
        public bool? Locked { get { return m_Locked; } set { Set(ref m_Locked, value); } }
        private bool? m_Locked;

        /// <summary>
        /// These switches are nullable shorts rather than bools. This class does not define which
        /// values they accept, so copy them unchanged.
        /// </summary>
        [DataMember]
        public short? ACDEnabled { get { return m_ACDEnabled; } set { Set(ref m_ACDEnabled, value); } }
        private short? m_ACDEnabled;

        [DataMember]
        public short? DelRedialListOnExit { get { return m_DelRedialListOnExit; } set { Set(ref m_DelRedialListOnExit, value); } }
        private short? m_DelRedialListOnExit;

        [DataMember]
        public short? DelPhoneCallListOnExit { get { return m_DelPhoneCallListOnExit; } set { Set(ref m_DelPhoneCallListOnExit, value); } }
        private short? m_DelPhoneCallListOnExit;

        [DataMember]
        public short? DelPhoneCBListOnExit { get { return m_DelPhoneCBListOnExit; } set { Set(ref m_DelPhoneCBListOnExit, value); } }
        private short? m_DelPhoneCBListOnExit;

        [DataMember]
        public short? EnablePhoneCallList { get { return m_EnablePhoneCallList; } set { Set(ref m_EnablePhoneCallList, value); } }
        private short? m_EnablePhoneCallList;

        [DataMember]
        public short? RedialImmediately { get { return m_RedialImmediately; } set { Set(ref m_RedialImmediately, value); } }
        private short? m_RedialImmediately;

        [DataMember]
        public short? DisableLCRForNextCall { get { return m_DisableLCRForNextCall; } set { Set(ref m_DisableLCRForNextCall, value); } }
        private short? m_DisableLCRForNextCall;

        /// <summary>
        /// These are nullable ints: null means no length was set, which this class keeps distinct
        /// from a length of 0.
        /// </summary>
        [DataMember]
        public int? MaxRedialListLen { get { return m_MaxRedialListLen; } set { Set(ref m_MaxRedialListLen, value); } }
        private int? m_MaxRedialListLen;

        [DataMember]
        public int? MaxPhoneCallListLen { get { return m_MaxPhoneCallListLen; } set { Set(ref m_MaxPhoneCallListLen, value); } }
        private int? m_MaxPhoneCallListLen;

        [DataMember]
        public string ObleRoPin { get { return m_ObleRoPin; } set { Set(ref m_ObleRoPin, value); } }
        private string m_ObleRoPin;

        [DataMember]
        public bool? AutoLogin { get { return m_AutoLogin; } set { Set(ref m_AutoLogin, value); } }
        private bool? m_AutoLogin;

        [DataMember]
        public string AutoLoginPhone { get { return m_AutoLoginPhone; } set { Set(ref m_AutoLoginPhone, value); } }
        private string m_AutoLoginPhone;

        /// <summary>
        /// This is a nullable byte, so values above 255 cannot be stored, and no other range is
        /// enforced here.
        /// </summary>
        [DataMember]
        public byte? AutoLoginEndpoint { get { return m_AutoLoginEndpoint; } set { Set(ref m_AutoLoginEndpoint, value); } }
        private byte? m_AutoLoginEndpoint;

        [DataMember]
        public string H323Alias { get { return m_H323Alias; } set { Set(ref m_H323Alias, value); } }
        private string m_H323Alias;

        /// <summary>
        /// The login permissions (H323LoginAllowed, SIPLoginAllowed, WindowsLoginAllowed and
        /// IpPbxLoginAllowed) are independent nullable flags, and nothing here makes one depend on
        /// another.
        /// </summary>
        [DataMember]
        public bool? H323LoginAllowed { get { return m_H323LoginAllowed; } set { Set(ref m_H323LoginAllowed, value); } }
        private bool? m_H323LoginAllowed;

        [DataMember]
        public byte? FaxType { get { return m_FaxType; } set { Set(ref m_FaxType, value); } }
        private byte? m_FaxType;

        [DataMember]
        public string ExchangeMailbox { get { return m_ExchangeMailbox; } set { Set(ref m_ExchangeMailbox, value); } }
        private string m_ExchangeMailbox;

        [DataMember]
        public string ExchangeMailboxID { get { return m_ExchangeMailboxID; } set { Set(ref m_ExchangeMailboxID, value); } }
        private string m_ExchangeMailboxID;

        [DataMember]
        public bool? ConferenceUser { get { return m_ConferenceUser; } set { Set(ref m_ConferenceUser, value); } }
        private bool? m_ConferenceUser;

        [DataMember]
        public bool? SIPLoginAllowed { get { return m_SIPLoginAllowed; } set { Set(ref m_SIPLoginAllowed, value); } }
        private bool? m_SIPLoginAllowed;

        [DataMember]
        public byte? SIPAuthMode { get { return m_SIPAuthMode; } set { Set(ref m_SIPAuthMode, value); } }
        private byte? m_SIPAuthMode;

        /// <summary>
        /// ProfileID, LocationID, FeatureProfileID and AdminProfileID are nullable ints, so a user
        /// may be linked to none of them.
        /// </summary>
        [DataMember]
        public int? ProfileID { get { return m_ProfileID; } set { Set(ref m_ProfileID, value); } }
        private int? m_ProfileID;

        [DataMember]
        public int? LocationID { get { return m_LocationID; } set { Set(ref m_LocationID, value); } }
        private int? m_LocationID;

        [DataMember]
        public int? FeatureProfileID { get { return m_FeatureProfileID; } set { Set(ref m_FeatureProfileID, value); } }
        private int? m_FeatureProfileID;

        [DataMember]
        public bool? WindowsLoginAllowed { get { return m_WindowsLoginAllowed; } set { Set(ref m_WindowsLoginAllowed, value); } }
        private bool? m_WindowsLoginAllowed;

        [DataMember]
        public int? AdminProfileID { get { return m_AdminProfileID; } set { Set(ref m_AdminProfileID, value); } }
        private int? m_AdminProfileID;

        [DataMember]
        public bool? IpPbxLoginAllowed { get { return m_IpPbxLoginAllowed; } set { Set(ref m_IpPbxLoginAllowed, value); } }
        private bool? m_IpPbxLoginAllowed;

        /// <summary>
        /// The byte array goes through Set as one reference value. This class neither encodes nor
        /// inspects its bytes, and as a DataMember it is serialized with the rest.
        /// </summary>
        [DataMember]
        public byte[] IpPbxPassword { get { return m_IpPbxPassword; } set { Set(ref m_IpPbxPassword, value); } }
        private byte[] m_IpPbxPassword;

        [DataMember]
        public bool? PasswordExpired { get { return m_PasswordExpired; } set { Set(ref m_PasswordExpired, value); } }
        private bool? m_PasswordExpired;

        /// <summary>
        /// Unlike PasswordExpired this is a nullable byte, not a bool, so it can hold more than two
        /// states.
        /// </summary>
        [DataMember]
        public byte? PasswordPolicyEnabled { get { return m_PasswordPolicyEnabled; } set { Set(ref m_PasswordPolicyEnabled, value); } }
        private byte? m_PasswordPolicyEnabled;

        /// <summary>
        /// This is kept exactly as assigned, and nothing here normalizes its case or spacing.
        /// </summary>
        [DataMember]
        public string CertificateThumbprint { get { return m_CertificateThumbprint; } set { Set(ref m_CertificateThumbprint, value); } }
        private string m_CertificateThumbprint;

        /// <summary>
        /// Login is a separate string from Name and ShortName, and this class does not keep them
        /// consistent with each other.
        /// </summary>
        [DataMember]
        public string Login { get { return m_Login; } set { Set(ref m_Login, value); } }
        private string m_Login;

        /// <summary>
        /// All members share one change kind, so the kind alone does not tell which setting
        /// differs.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
