/*
 * Carries one firmware entry's fields as a data contract, and every setter goes through
 * TConfigBase's Set. Unlike its sibling snapshots it declares no ChangeKind, so it uses whatever
 * TConfigBase provides.
 */
using System.Runtime.Serialization;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A phone firmware entry (DataSetFirmware Firmware row).
    /// </summary>
    [DataContract]
    public class TFirmware : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public string PhoneID { get { return m_PhoneID; } set { Set(ref m_PhoneID, value); } }
        private string m_PhoneID;

        [DataMember]
        public string FirmwareFile { get { return m_FirmwareFile; } set { Set(ref m_FirmwareFile, value); } }
        private string m_FirmwareFile;

        [DataMember]
        public string FirmwareVersion { get { return m_FirmwareVersion; } set { Set(ref m_FirmwareVersion, value); } }
        private string m_FirmwareVersion;

        /// <summary>
        /// Enabled is a non-nullable bool, so an entry that was never assigned reads as false.
        /// </summary>
        [DataMember]
        public bool Enabled { get { return m_Enabled; } set { Set(ref m_Enabled, value); } }
        private bool m_Enabled;
    }
}
