/*
 * Carries a user's phone settings in serializable form, keyed by UserID: list lengths, a PIN
 * string, the login device type, codec switches, recording options, parallel calls, mobile
 * extension and voicemail settings. Every setter passes through the base class's Set. Edits count
 * as a user modification, the same kind that TPhoneUserClient and TUserStaticClient report.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.Users
{
    /// <summary>
    /// A user's phone settings (lists, codecs, login device, mobile extension), the columns that
    /// DataSetUser and DataSetPhoneClient Users rows name alike.
    /// </summary>
    [DataContract]
    public class TPhoneUser : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// The two list lengths also appear in TUserStaticClient, so the same values can arrive
        /// through either record.
        /// </summary>
        [DataMember]
        public int? MaxRedialListLen { get { return m_MaxRedialListLen; } set { Set(ref m_MaxRedialListLen, value); } }
        private int? m_MaxRedialListLen;

        [DataMember]
        public int? MaxPhoneCallListLen { get { return m_MaxPhoneCallListLen; } set { Set(ref m_MaxPhoneCallListLen, value); } }
        private int? m_MaxPhoneCallListLen;

        /// <summary>
        /// The value is kept as a string, so leading zeros in it survive.
        /// </summary>
        [DataMember]
        public string ObleRoPin { get { return m_ObleRoPin; } set { Set(ref m_ObleRoPin, value); } }
        private string m_ObleRoPin;

        /// <summary>
        /// This is a raw byte code, and no range check happens here.
        /// </summary>
        [DataMember]
        public byte? LoginDeviceType { get { return m_LoginDeviceType; } set { Set(ref m_LoginDeviceType, value); } }
        private byte? m_LoginDeviceType;

        /// <summary>
        /// Each codec switch is a separate bool?, so null, false and true are three distinct states
        /// for each codec.
        /// </summary>
        [DataMember]
        public bool? CodecG711 { get { return m_CodecG711; } set { Set(ref m_CodecG711, value); } }
        private bool? m_CodecG711;

        [DataMember]
        public bool? CodecG722 { get { return m_CodecG722; } set { Set(ref m_CodecG722, value); } }
        private bool? m_CodecG722;

        [DataMember]
        public bool? CodecG729 { get { return m_CodecG729; } set { Set(ref m_CodecG729, value); } }
        private bool? m_CodecG729;

        [DataMember]
        public bool? CodecT38 { get { return m_CodecT38; } set { Set(ref m_CodecT38, value); } }
        private bool? m_CodecT38;

        [DataMember]
        public byte? RecordingCodec { get { return m_RecordingCodec; } set { Set(ref m_RecordingCodec, value); } }
        private byte? m_RecordingCodec;

        [DataMember]
        public bool? RecordingWizard { get { return m_RecordingWizard; } set { Set(ref m_RecordingWizard, value); } }
        private bool? m_RecordingWizard;

        [DataMember]
        public bool? EnableParallelCalls { get { return m_EnableParallelCalls; } set { Set(ref m_EnableParallelCalls, value); } }
        private bool? m_EnableParallelCalls;

        /// <summary>
        /// The mobile switch and NumberMobilePhone are set independently, and nothing here requires
        /// a number when the switch is true.
        /// </summary>
        [DataMember]
        public bool? MobileExtensionEnabled { get { return m_MobileExtensionEnabled; } set { Set(ref m_MobileExtensionEnabled, value); } }
        private bool? m_MobileExtensionEnabled;

        [DataMember]
        public string NumberMobilePhone { get { return m_NumberMobilePhone; } set { Set(ref m_NumberMobilePhone, value); } }
        private string m_NumberMobilePhone;

        [DataMember]
        public string VoiceMailFile { get { return m_VoiceMailFile; } set { Set(ref m_VoiceMailFile, value); } }
        private string m_VoiceMailFile;

        /// <summary>
        /// The length limit is an int?, and this record enforces no unit or bound on it.
        /// </summary>
        [DataMember]
        public int? MaxVoiceMailRecLen { get { return m_MaxVoiceMailRecLen; } set { Set(ref m_MaxVoiceMailRecLen, value); } }
        private int? m_MaxVoiceMailRecLen;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
