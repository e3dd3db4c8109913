/*
 * Runs DMLocation.computeDLSTAndSetDefaultAccessPrefix on a one-location DataSet built in memory.
 * The method fills in the zone offsets, the current year's daylight saving dates and the default
 * public access prefix, and reports whether it changed anything. The connection string names no
 * usable database, so only the DataSet work is tested.
 */
using System;
using System.Linq;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace LanvaNexTests
{
    public class DaylightSavingTests
    {
        /// <summary>
        /// Starts at the month's last day at the given hour and steps back one day at a time until
        /// it reaches a Sunday. For example, a month ending on a Tuesday yields the Sunday two days
        /// earlier.
        /// </summary>
        private static DateTime LastSunday(int year, int month, int hour)
        {
            var d = new DateTime(year, month, DateTime.DaysInMonth(year, month), hour, 0, 0);
            while (d.DayOfWeek != DayOfWeek.Sunday) d = d.AddDays(-1);
            return d;
        }

        /// <summary>
        /// Builds one location with ID 1 and the given zone, plus one PublicAccessPrefix row per
        /// prefix, numbered from 1.
        /// </summary>
        private static DataSetLocations Locations(string zone, string defaultPrefix, params string[] prefixes)
        {
            var ds = new DataSetLocations();
            var row = ds.Locations.NewLocationsRow();
            row.LocationID = 1;
            row.Name = "Site";
            row.SystemTimeZoneID = zone;
            row.DefaultPublicAccessPrefix = defaultPrefix;
            ds.Locations.AddLocationsRow(row);
            int id = 1;
            foreach (string p in prefixes)
            {
                var pr = ds.PublicAccessPrefix.NewPublicAccessPrefixRow();
                pr.PublicAccessPrefixID = id++;
                pr.LocationID = 1;
                pr.Prefix = p;
                ds.PublicAccessPrefix.AddPublicAccessPrefixRow(pr);
            }
            return ds;
        }

        [Fact]
        public void CentralEuropeanZoneGetsItsDaylightSavingDates()
        {
            var dm = new DMLocation("Data Source=localhost;Initial Catalog=none;Integrated Security=true");
            DataSetLocations ds = Locations("Europe/Berlin", "", "0", "9");
            // The dates are computed for the current year, so the expectations use the current
            // year too.
            int year = DateTime.Now.Year;

            Assert.True(dm.computeDLSTAndSetDefaultAccessPrefix(ref ds));

            var row = ds.Locations[0];
            // Deltas are in minutes, with the sign opposite to the UTC offset. The zone's standard
            // UTC+1 gives -60, and the extra hour of summer time is also stored as -60.
            Assert.Equal(-60, row.TimeZoneDelta);
            Assert.Equal(-60, row.DayLightSavingTimeDelta);
            // Summer time starts at 02:00 on the last Sunday of March and ends at 03:00 on the
            // last Sunday of October, both in local time.
            Assert.Equal(LastSunday(year, 3, 2), row.BeginDayLightSavingTime);
            Assert.Equal(LastSunday(year, 10, 3), row.EndDayLightSavingTime);
            // The empty default is filled from the location's prefix list; with "0" and "9" listed
            // it becomes "0".
            Assert.Equal("0", row.DefaultPublicAccessPrefix);
            // The second run finds nothing to change.
            Assert.False(dm.computeDLSTAndSetDefaultAccessPrefix(ref ds));
        }

        [Theory]
        [InlineData("Asia/Tokyo", true)]
        [InlineData("America/New_York", false)]
        public void ZoneWithoutDaylightTimeHasNoDelta(string zone, bool expectNone)
        {
            var dm = new DMLocation("Data Source=localhost;Initial Catalog=none;Integrated Security=true");
            DataSetLocations ds = Locations(zone, "0", "0");

            dm.computeDLSTAndSetDefaultAccessPrefix(ref ds);

            // Tokyo has no summer time and must get a zero delta, while New York has summer time
            // and must not.
            Assert.Equal(expectNone, ds.Locations[0].DayLightSavingTimeDelta == 0);
        }

        [Fact]
        public void DefaultPrefixOutsideTheListIsRejected()
        {
            var dm = new DMLocation("Data Source=localhost;Initial Catalog=none;Integrated Security=true");
            DataSetLocations ds = Locations("Europe/Berlin", "8", "0", "9");

            // A default prefix that is not among the location's prefixes is refused with
            // SConfigException instead of being replaced.
            Assert.Throws<SConfigException>(() => dm.computeDLSTAndSetDefaultAccessPrefix(ref ds));
        }
    }
}
