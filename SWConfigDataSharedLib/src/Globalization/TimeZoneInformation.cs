using System;
using System.Collections.Generic;
using System.Linq;

namespace SWConfigDataSharedLib.Globalization
{
    /// <summary>
    /// A time zone described the way the Win32 TIME_ZONE_INFORMATION record does: Bias in minutes
    /// (UTC = local time + Bias), DaylightBias added during daylight saving time (usually -60),
    /// DayLightDate the change to daylight time in local standard time and StandardDate the change
    /// back in local daylight time, both for the current year.
    /// </summary>
    public class TimeZoneInformation
    {
        private readonly TimeZoneInfo m_Zone;
        private readonly int m_Year;
        private bool m_Computed;
        private bool m_HasDaylight;
        private DateTime m_DayLightDate;
        private DateTime m_StandardDate;
        private int m_DaylightBias;

        public TimeZoneInformation(TimeZoneInfo zone) : this(zone, DateTime.Now.Year) { }

        /// <summary>The daylight saving dates are those of year.</summary>
        public TimeZoneInformation(TimeZoneInfo zone, int year)
        {
            if (zone == null) throw new ArgumentNullException("zone");
            m_Zone = zone;
            m_Year = year;
        }

        /// <summary>System time zone ID.</summary>
        public string Name { get { return m_Zone.Id; } }

        public string DisplayName { get { return m_Zone.DisplayName; } }

        public string StandardName { get { return m_Zone.StandardName; } }

        public string DaylightName { get { return m_Zone.DaylightName; } }

        /// <summary>Minutes to add to local standard time to get UTC.</summary>
        public int Bias { get { return -(int)Math.Round(m_Zone.BaseUtcOffset.TotalMinutes); } }

        /// <summary>Minutes added to Bias during daylight saving time; 0 without it.</summary>
        public int DaylightBias { get { Compute(); return m_DaylightBias; } }

        /// <summary>Start of daylight saving time (local standard time); MinValue without it.</summary>
        public DateTime DayLightDate { get { Compute(); return m_DayLightDate; } }

        /// <summary>End of daylight saving time (local daylight time); MinValue without it.</summary>
        public DateTime StandardDate { get { Compute(); return m_StandardDate; } }

        /// <summary>True when the zone changes to daylight saving time in the year.</summary>
        public bool HasDayLightTime()
        {
            Compute();
            return m_HasDaylight;
        }

        public static TimeZoneInformation CurrentTimeZone
        {
            get { return new TimeZoneInformation(TimeZoneInfo.Local); }
        }

        /// <summary>
        /// The zone with the system time zone ID (or, failing that, with that standard or display
        /// name). Throws TimeZoneNotFoundException for an unknown zone.
        /// </summary>
        public static TimeZoneInformation FromSystemTimeZoneID(string id)
        {
            TimeZoneInfo zone = null;
            try
            {
                zone = TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (TimeZoneNotFoundException)
            {
                zone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.StandardName == id || z.DisplayName == id);
                if (zone == null) throw;
            }
            return new TimeZoneInformation(zone);
        }

        /// <summary>Every zone of the system by its Name.</summary>
        public static Dictionary<string, TimeZoneInformation> EnumZones()
        {
            var zones = new Dictionary<string, TimeZoneInformation>();
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
                zones[zone.Id] = new TimeZoneInformation(zone);
            return zones;
        }

        /// <summary>Every zone of the system, west to east (largest Bias first), then by name.</summary>
        public static TimeZoneInformation[] GetAllTimeZoneInformationSortedByBIAS()
        {
            return EnumZones().Values.OrderByDescending(z => z.Bias).ThenBy(z => z.Name, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Finds the year's changes of daylight saving time by stepping through it hour by hour
        /// in UTC and narrowing each change down to the minute.
        /// </summary>
        private void Compute()
        {
            if (m_Computed) return;
            m_Computed = true;
            if (!m_Zone.SupportsDaylightSavingTime) return;

            DateTime start = new DateTime(m_Year, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add(-m_Zone.BaseUtcOffset);
            DateTime end = start.AddYears(1);
            bool previous = m_Zone.IsDaylightSavingTime(start);
            bool foundStart = false, foundEnd = false;
            for (DateTime t = start.AddHours(1); t <= end; t = t.AddHours(1))
            {
                bool current = m_Zone.IsDaylightSavingTime(t);
                if (current != previous)
                {
                    DateTime change = FindChange(t.AddHours(-1), t, previous);
                    if (current)
                    {
                        TimeSpan delta = m_Zone.GetUtcOffset(change) - m_Zone.BaseUtcOffset;
                        m_DaylightBias = -(int)Math.Round(delta.TotalMinutes);
                        m_DayLightDate = DateTime.SpecifyKind(change + m_Zone.BaseUtcOffset, DateTimeKind.Unspecified);
                        foundStart = true;
                    }
                    else
                    {
                        m_StandardDate = DateTime.SpecifyKind(change + m_Zone.GetUtcOffset(change.AddMinutes(-1)), DateTimeKind.Unspecified);
                        foundEnd = true;
                    }
                    previous = current;
                }
            }
            m_HasDaylight = foundStart && foundEnd;
            if (!m_HasDaylight)
            {
                m_DaylightBias = 0;
                m_DayLightDate = DateTime.MinValue;
                m_StandardDate = DateTime.MinValue;
            }
        }

        /// <summary>First UTC minute in (from, to] whose daylight state differs from before.</summary>
        private DateTime FindChange(DateTime from, DateTime to, bool before)
        {
            while ((to - from).TotalMinutes > 1)
            {
                DateTime middle = from.AddMinutes(Math.Floor((to - from).TotalMinutes / 2));
                if (m_Zone.IsDaylightSavingTime(middle) == before) from = middle; else to = middle;
            }
            return to;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
