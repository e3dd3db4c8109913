/*
 * Tests MemTrunkDataAdapter on in-memory data. Ports with their bundles are read back as trunk
 * infos or looked up by name, public numbers are matched against number ranges, and a range is
 * expanded into single numbers.
 */
using System.Collections.Generic;
using System.Linq;
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Configuration.Controller.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class TrunkTests
    {
        [Fact]
        public void TrunkInfosCarryTheirGroupsKind()
        {
            var db = new MemoryDatabase();
            Port port;
            using (var ctx = db.Main())
            {
                // The bundle type is stored as a short and read back as PortBundleType. LocationID
                // 2 later shows up as the trunk's location.
                var bundle = ctx.PortBundles.Add(new PortBundle { LocationID = 2, Name = "SIP", ProviderID = "p", ProviderSettingsName = "s", PortBundleType = (short)PortBundleType.SIP });
                port = ctx.Ports.Add(new Port { PortBundle = bundle, Name = "Provider", Host = "127.0.0.1", MaxCalls = 4, Enabled = true });
                ctx.SaveChanges();
            }

            // One port gives exactly one trunk info.
            var info = new MemTrunkDataAdapter(db).GetAllTrunkInfos().Single();

            Assert.Equal(PortBundleType.SIP, info.TrunkType);
            // The trunk id is the port's id, the group id is its bundle's id, and the location
            // comes from the bundle.
            Assert.Equal(new object[] { port.PortID, "Provider", port.PortBundleID, 2 }, new object[] { info.TrunkId, info.Name, info.TrunkGroupId, info.LocationId });
        }

        [Fact]
        public void TrunkIdByNameIsThePortsOwnId()
        {
            var db = new MemoryDatabase();
            Port port;
            using (var ctx = db.Main())
            {
                // A bundle without ports is saved first, so the SIP bundle gets id 2 while its
                // port gets id 1. A lookup that returned the bundle id would then fail.
                ctx.PortBundles.Add(new PortBundle { LocationID = 2, Name = "ISDN", ProviderID = "p", ProviderSettingsName = "s", PortBundleType = (short)PortBundleType.SIP });
                ctx.SaveChanges();
                var bundle = ctx.PortBundles.Add(new PortBundle { LocationID = 2, Name = "SIP", ProviderID = "p", ProviderSettingsName = "s", PortBundleType = (short)PortBundleType.SIP });
                port = ctx.Ports.Add(new Port { PortBundle = bundle, Name = "Provider", Host = "127.0.0.1", MaxCalls = 4, Enabled = true });
                ctx.SaveChanges();
            }

            Assert.Equal(port.PortID, new MemTrunkDataAdapter(db).GetTrunkIdByName("Provider"));
        }

        [Theory]
        [InlineData("+4930123450", true)]
        [InlineData("+49301234", false)]
        [InlineData("+4930123500", false)]
        [InlineData("+4940123450", false)]
        [InlineData("SIP:alice@pbx.example.org", true)]
        [InlineData("SIP:alice@other.example.org", false)]
        public void NumbersAreMatchedAgainstTheRanges(string number, bool inRange)
        {
            // The first range covers +49 30 1234 with tails 50 to 99, that is +4930123450 to
            // +4930123499. The second matches SIP addresses in its realm, with the head set to
            // "*".
            var ranges = new List<PortNumberRange>
            {
                new PortNumberRange { NumberType = 0, CountryCode = "49", AreaCode = "30", HeadNumber = "1234", TailNumberStart = "50", TailNumberEnd = "99", Realm = "" },
                new PortNumberRange { NumberType = 1, CountryCode = "", AreaCode = "", HeadNumber = "*", TailNumberStart = "", TailNumberEnd = "", Realm = "@pbx.example.org" },
            };

            Assert.Equal(inRange, new MemTrunkDataAdapter(new MemoryDatabase()).CheckPublicNumberForMatchingRange(ranges, number));
        }

        [Fact]
        public void ARangeOfOneNumberMapsOnlyThatNumber()
        {
            // Start and end tail are both 50, so the range holds one number.
            var range = new PortNumberRange { NumberType = 0, CountryCode = "49", AreaCode = "30", HeadNumber = "1234", TailNumberStart = "50", TailNumberEnd = "50" };

            Assert.Equal("+4930123450", range.GetPossibleMappingFromRange(0));
            // Index 1 is past the single number, so no mapping exists.
            Assert.Null(range.GetPossibleMappingFromRange(1));
        }
    }
}
