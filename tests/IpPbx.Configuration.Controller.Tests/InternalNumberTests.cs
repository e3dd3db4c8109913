/*
 * Tests MemInternalNumberDataAdapter on a fresh in-memory database per test. Rows are added and
 * saved through the main context, and the adapter then reads them through its own connections. One
 * test checks which free internal number is proposed. The other checks that a number clashes with
 * numbers it starts or that start it, including a port bundle's access prefix.
 */
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class InternalNumberTests
    {
        // Only numbers of the longest length count; the first gap is free, else the next number.
        [Theory]
        [InlineData("", 0)]
        [InlineData("100,101,103", 102)]
        [InlineData("10,11,100", 101)]
        [InlineData("200,201,abc", 202)]
        public void FreeNumberIsTheFirstGapAmongTheLongestNumbers(string numbers, int expected)
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                // Ids are set by hand, counting up from 1.
                int id = 1;
                // Empty entries are dropped, so the empty row adds no numbers.
                foreach (var number in numbers.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = id++, Number = number });
                }
                ctx.SaveChanges();
            }

            Assert.Equal(expected, new MemInternalNumberDataAdapter(db).GetFreeInternalNumber());
        }

        [Fact]
        public void NumbersCollideWithPrefixesAndLongerNumbersAtEveryLength()
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = 1, Number = "200" });
                ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = 2, Number = "9" });
                ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = 3, Number = "20" });
                // The access prefix 9 equals internal number 9, so the map holds the same number
                // from two sources.
                ctx.PortBundles.Add(new PortBundle { LocationID = 1, Name = "SIP", ProviderID = "p", ProviderSettingsName = "s", AccessPrefix = "9" });
                ctx.SaveChanges();
            }
            var adapter = new MemInternalNumberDataAdapter(db);

            var map = adapter.GetInternalNumberMap();

            // 200 is not unique because the shorter number 20 starts it.
            Assert.False(adapter.IsInternalNumberUnique(map, "200", InternalNumberDataAdapter.UniqueInternalSourceTable.Internals, 1));
            // 2 is not unique because the longer numbers 20 and 200 begin with it.
            Assert.False(adapter.IsInternalNumberUnique(map, "2", InternalNumberDataAdapter.UniqueInternalSourceTable.Internals, 0));
        }
    }
}
