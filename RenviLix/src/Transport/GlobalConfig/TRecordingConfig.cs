/*
 * Holds the call-recording part of the global configuration as a serializable record: an on/off
 * switch, folders, codec, DTMF strings, directions and auto-record settings. Every setter passes
 * through the base class's Set. ChangeKind files edits under the same global-configuration kind as
 * the firmware and remote connector records.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.GlobalConfig
{
    /// <summary>
    /// The call recording part of the global configuration.
    /// </summary>
    [DataContract]
    public class TRecordingConfig : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public bool? RecEnabled { get { return m_RecEnabled; } set { Set(ref m_RecEnabled, value); } }
        private bool? m_RecEnabled;

        [DataMember]
        public string RecFolder { get { return m_RecFolder; } set { Set(ref m_RecFolder, value); } }
        private string m_RecFolder;

        /// <summary>
        /// Codec and directions are raw byte codes that this record neither checks nor interprets,
        /// so any byte from 0 to 255 passes through.
        /// </summary>
        [DataMember]
        public byte? RecCodec { get { return m_RecCodec; } set { Set(ref m_RecCodec, value); } }
        private byte? m_RecCodec;

        /// <summary>
        /// The DTMF on and off values are free strings and are kept exactly as given.
        /// </summary>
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
        /// The auto-record numbers are kept as one string, and this record does not split it into a
        /// list.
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

        protected override KindOfChange ChangeKind { get { return KindOfChange.GlobalConfig_PropertyValue_Changed; } }
    }
}
