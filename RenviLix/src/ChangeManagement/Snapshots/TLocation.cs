/*
 * Snapshots one location's dialing prefixes, time-zone data and undeliverable-call numbers as a
 * data contract keyed by LocationID. Every setter stores its value through TConfigBase's Set, and
 * changes are reported under Location_PopertyChanged. Nothing here checks members against each
 * other, so the daylight saving begin and end dates may be in any order.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A location's settings (DataSetLocations Locations row).
    /// </summary>
    [DataContract]
    public class TLocation : TConfigBase
    {
        [DataMember]
        public int LocationID { get { return m_LocationID; } set { Set(ref m_LocationID, value); } }
        private int m_LocationID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        /// <summary>
        /// The prefixes and codes are strings, so leading zeros survive. A prefix of "00" stays
        /// "00" rather than becoming 0, as it would if stored as an integer.
        /// </summary>
        [DataMember]
        public string LongDistCallPrefix { get { return m_LongDistCallPrefix; } set { Set(ref m_LongDistCallPrefix, value); } }
        private string m_LongDistCallPrefix;

        [DataMember]
        public string InternationalCallPrefix { get { return m_InternationalCallPrefix; } set { Set(ref m_InternationalCallPrefix, value); } }
        private string m_InternationalCallPrefix;

        [DataMember]
        public string CountryCode { get { return m_CountryCode; } set { Set(ref m_CountryCode, value); } }
        private string m_CountryCode;

        [DataMember]
        public string AreaCode { get { return m_AreaCode; } set { Set(ref m_AreaCode, value); } }
        private string m_AreaCode;

        /// <summary>
        /// TimeZoneDelta, DayLightSavingTimeDelta, TimeZoneIndex and SystemTimeZoneID are four
        /// separate members. Setting one does not update the others, so a builder must copy all of
        /// them for the snapshot to stay consistent.
        /// </summary>
        [DataMember]
        public int? TimeZoneDelta { get { return m_TimeZoneDelta; } set { Set(ref m_TimeZoneDelta, value); } }
        private int? m_TimeZoneDelta;

        /// <summary>
        /// The daylight saving bounds are DateTime? values. DataContractSerializer writes a
        /// DateTime's Kind along with it, so a Local and a Utc value with the same clock time
        /// serialize differently.
        /// </summary>
        [DataMember]
        public DateTime? BeginDayLightSavingTime { get { return m_BeginDayLightSavingTime; } set { Set(ref m_BeginDayLightSavingTime, value); } }
        private DateTime? m_BeginDayLightSavingTime;

        [DataMember]
        public DateTime? EndDayLightSavingTime { get { return m_EndDayLightSavingTime; } set { Set(ref m_EndDayLightSavingTime, value); } }
        private DateTime? m_EndDayLightSavingTime;

        [DataMember]
        public int? DayLightSavingTimeDelta { get { return m_DayLightSavingTimeDelta; } set { Set(ref m_DayLightSavingTimeDelta, value); } }
        private int? m_DayLightSavingTimeDelta;

        [DataMember]
        public int? TimeZoneIndex { get { return m_TimeZoneIndex; } set { Set(ref m_TimeZoneIndex, value); } }
        private int? m_TimeZoneIndex;

        [DataMember]
        public string SystemTimeZoneID { get { return m_SystemTimeZoneID; } set { Set(ref m_SystemTimeZoneID, value); } }
        private string m_SystemTimeZoneID;

        /// <summary>
        /// The two undeliverable-call number ids are int?, so null, meaning no number chosen, stays
        /// distinct from an id of 0.
        /// </summary>
        [DataMember]
        public int? InternalNumberIDForUndeliverableCalls { get { return m_InternalNumberIDForUndeliverableCalls; } set { Set(ref m_InternalNumberIDForUndeliverableCalls, value); } }
        private int? m_InternalNumberIDForUndeliverableCalls;

        [DataMember]
        public int? ExternalNumberIDForUndeliverableCalls { get { return m_ExternalNumberIDForUndeliverableCalls; } set { Set(ref m_ExternalNumberIDForUndeliverableCalls, value); } }
        private int? m_ExternalNumberIDForUndeliverableCalls;

        /// <summary>
        /// The member name is used exactly as spelled. Because DataMember sets no Name, renaming it
        /// would change the serialized element name.
        /// </summary>
        [DataMember]
        public bool? UndeliverableCallNumberNeedsConfigurarion { get { return m_UndeliverableCallNumberNeedsConfigurarion; } set { Set(ref m_UndeliverableCallNumberNeedsConfigurarion, value); } }
        private bool? m_UndeliverableCallNumberNeedsConfigurarion;

        [DataMember]
        public string DefaultPublicAccessPrefix { get { return m_DefaultPublicAccessPrefix; } set { Set(ref m_DefaultPublicAccessPrefix, value); } }
        private string m_DefaultPublicAccessPrefix;

        [DataMember]
        public int? MaxInterlocationCalls { get { return m_MaxInterlocationCalls; } set { Set(ref m_MaxInterlocationCalls, value); } }
        private int? m_MaxInterlocationCalls;

        protected override KindOfChange ChangeKind { get { return KindOfChange.Location_PopertyChanged; } }
    }
}
