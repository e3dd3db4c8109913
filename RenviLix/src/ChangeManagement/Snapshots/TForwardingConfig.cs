/*
 * Captures one user's forwarding and voicemail settings as a data contract, keyed by UserID. Every
 * property writes its backing field only through TConfigBase's Set. The class names UserModify as
 * its change kind, so a forwarding change is reported as a user modification rather than under a
 * kind of its own.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's call forwarding settings, copied from a DataSetUser Users row or the data manager's
    /// ForwardingConfig (the phone client row is mapped by its builder).
    /// </summary>
    [DataContract]
    public class TForwardingConfig : TConfigBase
    {
        /// <summary>
        /// UserID is the only identifying member. As a plain int, an unfilled snapshot carries 0.
        /// </summary>
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// LoginDeviceType is a non-nullable byte here, while TGlobalConfig and TGlobalUserConfig
        /// declare a member of the same name as byte?. Copying a null from those snapshots into
        /// this one needs an explicit choice of value.
        /// </summary>
        [DataMember]
        public byte LoginDeviceType { get { return m_LoginDeviceType; } set { Set(ref m_LoginDeviceType, value); } }
        private byte m_LoginDeviceType;

        /// <summary>
        /// The forwarding members come in pairs of a short? mode and a string number:
        /// DefaultFwd/DefaultFwdNum, FwdOnBusy/FwdOnBusyNumber and
        /// FwdOnNoAnswer/FwdOnNoAnswerNumber. Each half is a separate property with its own Set
        /// call, so one half can change while the other stays as it was.
        /// </summary>
        [DataMember]
        public short? DefaultFwd { get { return m_DefaultFwd; } set { Set(ref m_DefaultFwd, value); } }
        private short? m_DefaultFwd;

        [DataMember]
        public string DefaultFwdNum { get { return m_DefaultFwdNum; } set { Set(ref m_DefaultFwdNum, value); } }
        private string m_DefaultFwdNum;

        [DataMember]
        public string EMailAddr { get { return m_EMailAddr; } set { Set(ref m_EMailAddr, value); } }
        private string m_EMailAddr;

        [DataMember]
        public short? FwdOnBusy { get { return m_FwdOnBusy; } set { Set(ref m_FwdOnBusy, value); } }
        private short? m_FwdOnBusy;

        [DataMember]
        public string FwdOnBusyNumber { get { return m_FwdOnBusyNumber; } set { Set(ref m_FwdOnBusyNumber, value); } }
        private string m_FwdOnBusyNumber;

        [DataMember]
        public short? FwdOnNoAnswer { get { return m_FwdOnNoAnswer; } set { Set(ref m_FwdOnNoAnswer, value); } }
        private short? m_FwdOnNoAnswer;

        [DataMember]
        public string FwdOnNoAnswerNumber { get { return m_FwdOnNoAnswerNumber; } set { Set(ref m_FwdOnNoAnswerNumber, value); } }
        private string m_FwdOnNoAnswerNumber;

        /// <summary>
        /// FwdOnNoAnswerTimeout and MaxVoiceMailRecLen are int?, so null means no value was copied
        /// and is kept apart from 0. Neither is range-checked here.
        /// </summary>
        [DataMember]
        public int? FwdOnNoAnswerTimeout { get { return m_FwdOnNoAnswerTimeout; } set { Set(ref m_FwdOnNoAnswerTimeout, value); } }
        private int? m_FwdOnNoAnswerTimeout;

        [DataMember]
        public int? MaxVoiceMailRecLen { get { return m_MaxVoiceMailRecLen; } set { Set(ref m_MaxVoiceMailRecLen, value); } }
        private int? m_MaxVoiceMailRecLen;

        [DataMember]
        public string VoiceMailFile { get { return m_VoiceMailFile; } set { Set(ref m_VoiceMailFile, value); } }
        private string m_VoiceMailFile;

        [DataMember]
        public short? SecondCallEnabled { get { return m_SecondCallEnabled; } set { Set(ref m_SecondCallEnabled, value); } }
        private short? m_SecondCallEnabled;

        [DataMember]
        public short? FwdSecCall { get { return m_FwdSecCall; } set { Set(ref m_FwdSecCall, value); } }
        private short? m_FwdSecCall;

        [DataMember]
        public short? SuppressOwnNumber { get { return m_SuppressOwnNumber; } set { Set(ref m_SuppressOwnNumber, value); } }
        private short? m_SuppressOwnNumber;

        [DataMember]
        public bool? EnableParallelCalls { get { return m_EnableParallelCalls; } set { Set(ref m_EnableParallelCalls, value); } }
        private bool? m_EnableParallelCalls;

        /// <summary>
        /// RecordingCodec is byte?, so when set it holds 0 to 255, and otherwise it is null.
        /// </summary>
        [DataMember]
        public byte? RecordingCodec { get { return m_RecordingCodec; } set { Set(ref m_RecordingCodec, value); } }
        private byte? m_RecordingCodec;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
