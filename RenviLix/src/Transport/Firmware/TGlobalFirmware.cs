/*
 * Holds the firmware-download settings of the global configuration as a serializable record:
 * server, user name, password, path, an on/off switch and the entry ID. Setters go through the
 * base class's Set, and edits are reported under the global-configuration property-value kind.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.Firmware
{
    /// <summary>
    /// The firmware download part of the global configuration (FTP server and path).
    /// </summary>
    [DataContract]
    public class TGlobalFirmware : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public string FTPServerName { get { return m_FTPServerName; } set { Set(ref m_FTPServerName, value); } }
        private string m_FTPServerName;

        [DataMember]
        public string FTPUserName { get { return m_FTPUserName; } set { Set(ref m_FTPUserName, value); } }
        private string m_FTPUserName;

        /// <summary>
        /// The password is carried as a byte array, not a string, and this record neither encodes
        /// nor decodes it.
        /// </summary>
        [DataMember]
        public byte[] FTPPassword { get { return m_FTPPassword; } set { Set(ref m_FTPPassword, value); } }
        private byte[] m_FTPPassword;

        [DataMember]
        public string FTPFirmwarePath { get { return m_FTPFirmwarePath; } set { Set(ref m_FTPFirmwarePath, value); } }
        private string m_FTPFirmwarePath;

        /// <summary>
        /// Nullable, so null means the setting is absent, which is not the same as false.
        /// </summary>
        [DataMember]
        public bool? FirmwareUpdateEnabled { get { return m_FirmwareUpdateEnabled; } set { Set(ref m_FirmwareUpdateEnabled, value); } }
        private bool? m_FirmwareUpdateEnabled;

        protected override KindOfChange ChangeKind { get { return KindOfChange.GlobalConfig_PropertyValue_Changed; } }
    }
}
