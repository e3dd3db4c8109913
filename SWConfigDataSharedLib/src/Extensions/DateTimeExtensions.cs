using System;

namespace SWConfigDataSharedLib.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>The last day of the month of <paramref name="date"/> (same time of day and kind).</summary>
        public static DateTime Last(this DateTime date)
        {
            return date.AddDays(DateTime.DaysInMonth(date.Year, date.Month) - date.Day);
        }

        /// <summary>
        /// The time as an offset: a local time gets the local offset; a UTC time, or one of no
        /// kind (as read back from the database, where UTC times are stored), offset zero.
        /// </summary>
        public static DateTimeOffset ToDateTimeOffset(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
                return new DateTimeOffset(dateTime);
            return new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
        }
    }
}
