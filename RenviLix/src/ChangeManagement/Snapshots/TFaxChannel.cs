/*
 * Holds one fax channel's configuration as a serializable snapshot. Each property writes its
 * private field only through TConfigBase's Set, and the class reports
 * FaxChannelChanged_PropertyValue as its change kind. Values are copied in by whoever builds the
 * snapshot, and the class does no lookup or validation of its own.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A fax channel's settings (DataSetFaxServer FaxChannels row; the run-time status is left
    /// out).
    /// </summary>
    [DataContract]
    public class TFaxChannel : TConfigBase
    {
        /// <summary>
        /// ChannelID and ServerID are plain ints, so a new snapshot reads 0 for both until a
        /// builder assigns them. An unfilled snapshot therefore carries 0 rather than null.
        /// </summary>
        [DataMember]
        public int ChannelID { get { return m_ChannelID; } set { Set(ref m_ChannelID, value); } }
        private int m_ChannelID;

        [DataMember]
        public int ServerID { get { return m_ServerID; } set { Set(ref m_ServerID, value); } }
        private int m_ServerID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        /// <summary>
        /// SendMode and ReceiveMode are bool?, so null stays distinct from false and is passed to
        /// Set as it is.
        /// </summary>
        [DataMember]
        public bool? SendMode { get { return m_SendMode; } set { Set(ref m_SendMode, value); } }
        private bool? m_SendMode;

        [DataMember]
        public bool? ReceiveMode { get { return m_ReceiveMode; } set { Set(ref m_ReceiveMode, value); } }
        private bool? m_ReceiveMode;

        [DataMember]
        public string StationID { get { return m_StationID; } set { Set(ref m_StationID, value); } }
        private string m_StationID;

        [DataMember]
        public int? ReservationMode { get { return m_ReservationMode; } set { Set(ref m_ReservationMode, value); } }
        private int? m_ReservationMode;

        [DataMember]
        public string ReservedNumbers { get { return m_ReservedNumbers; } set { Set(ref m_ReservedNumbers, value); } }
        private string m_ReservedNumbers;

        [DataMember]
        public string DefaultNumbers { get { return m_DefaultNumbers; } set { Set(ref m_DefaultNumbers, value); } }
        private string m_DefaultNumbers;

        protected override KindOfChange ChangeKind { get { return KindOfChange.FaxChannelChanged_PropertyValue; } }
    }
}
