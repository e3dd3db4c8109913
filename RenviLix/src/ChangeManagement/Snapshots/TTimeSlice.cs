/*
 * Holds one time slice row as a serializable snapshot. Each public property hands its backing
 * field by reference, with the new value, to the base class's Set. The override below gives every
 * instance the routing change kind.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A time slice of a routing rule (DataSetPortBundle TimeSlices row).
    /// </summary>
    [DataContract]
    public class TTimeSlice : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int RoutedNumbersEntryID { get { return m_RoutedNumbersEntryID; } set { Set(ref m_RoutedNumbersEntryID, value); } }
        private int m_RoutedNumbersEntryID;

        [DataMember]
        public byte DayOfWeek { get { return m_DayOfWeek; } set { Set(ref m_DayOfWeek, value); } }
        private byte m_DayOfWeek;

        [DataMember]
        public short StartMinOfDay { get { return m_StartMinOfDay; } set { Set(ref m_StartMinOfDay, value); } }
        private short m_StartMinOfDay;

        /// <summary>
        /// Unlike StartMinOfDay this is nullable, so a slice can carry a start with no end.
        /// </summary>
        [DataMember]
        public short? EndMinOfDay { get { return m_EndMinOfDay; } set { Set(ref m_EndMinOfDay, value); } }
        private short? m_EndMinOfDay;

        protected override KindOfChange ChangeKind { get { return KindOfChange.PortBundle_Routing_Changed; } }
    }
}
