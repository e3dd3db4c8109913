// The product's client library (SWConfigDataClientLib), missing from the repository: written from
// ConfigWiz's callers (Module1.GetDateTime, Module1.GetEmptyFaxJob), only the members they use.
using System;

namespace SWConfigDataClientLib.Proxies.ComplexDataTypes
{
    public class SDateTime
    {
        private readonly DateTime m_Value;

        public SDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond, bool isUtc)
        {
            m_Value = new DateTime(year, month, day, hour, minute, second, millisecond, isUtc ? DateTimeKind.Utc : DateTimeKind.Local);
        }

        public static SDateTime NowUTC
        {
            get
            {
                DateTime now = DateTime.UtcNow;
                return new SDateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond, true);
            }
        }
    }
}
