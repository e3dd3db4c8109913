/*
 * Exercises three licence-reduction paths over an in-memory database: trimming trunk voice
 * channels, disabling fax channels and deleting conference-room numbers. Each test seeds rows
 * through a context and calls the adapter. It then checks both what the call returned and what a
 * new context reads back, so the adapter must have saved its changes.
 */
using System.Linq;
using IpPbx.Configuration.Controller.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class LicenceReductionTests
    {
        /// <summary>
        /// Creates one bundle with one enabled port per argument, numbered from 1 in argument
        /// order, so PortID matches the argument's position.
        /// </summary>
        static MemoryDatabase Ports(params int[] maxCalls)
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                ctx.PortBundles.Add(new PortBundle { PortBundleID = 1, Name = "Trunks", ProviderID = "p", ProviderSettingsName = "s" });
                for (int i = 0; i < maxCalls.Length; i++)
                {
                    ctx.Ports.Add(new Port { PortID = i + 1, PortBundleID = 1, Name = "Port" + (i + 1), Host = "127.0.0.1", MaxCalls = maxCalls[i], Enabled = true });
                }
                ctx.SaveChanges();
            }
            return db;
        }

        // Channels are taken from the largest enabled trunk first: a trunk that covers the rest is
        // reduced, one that is used up exactly or is smaller is disabled.
        [Theory]
        [InlineData(8, "30:22", "30>22,10,8")]
        [InlineData(30, "30:off", "off,10,8")]
        [InlineData(35, "30:off 10:5", "off,5,8")]
        [InlineData(60, "30:off 10:off 8:off", "off,off,off")]
        public void VoiceChannelsAreReducedFromTheLargestTrunk(int amount, string changes, string after)
        {
            var db = Ports(30, 10, 8);
            // Trace for 35: the 30-channel port is used up and disabled, leaving 5, so the
            // 10-channel port drops to 5 and the 8-channel one is untouched. For 60, more than the
            // 48 channels there are, all three end disabled.
            var result = new MemPortDataAdapter(db).ReduceVoiceChannelUsage(amount);

            // Each change reads as old amount, colon, then "off" or the port's new MaxCalls, in
            // the order the adapter returned them.
            Assert.Equal(changes, string.Join(" ", result.Select(c => c.OldAmount + ":" + (c.Disabled ? "off" : c.Port.MaxCalls.ToString()))));
            using (var ctx = db.Main())
            {
                // The "30>" prefix only marks the reduced port's old value in the expected text
                // and is stripped before the stored ports are compared.
                Assert.Equal(after.Replace("30>", ""), string.Join(",", ctx.Ports.OrderBy(p => p.PortID).ToList().Select(p => p.Enabled ? p.MaxCalls.ToString() : "off")));
            }
        }

        [Fact]
        public void SendOnlyFaxChannelsAreDisabledFirst()
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                ctx.FaxServerConfigs.Add(new FaxServerConfig { ServerId = 1, H323Alias = "fax" });
                ctx.FaxChannels.Add(new FaxChannel { ChannelId = 1, ServerId = 1, Name = "1", Description = "", StationId = "", SendMode = true, ReceiveMode = true });
                ctx.FaxChannels.Add(new FaxChannel { ChannelId = 2, ServerId = 1, Name = "2", Description = "", StationId = "", SendMode = true });
                ctx.FaxChannels.Add(new FaxChannel { ChannelId = 3, ServerId = 1, Name = "3", Description = "", StationId = "", SendMode = true, ReceiveMode = true });
                ctx.FaxChannels.Add(new FaxChannel { ChannelId = 4, ServerId = 1, Name = "4", Description = "", StationId = "" });
                ctx.SaveChanges();
            }

            var adapter = new MemFaxServerDataAdapter(db);
            // The send-only channel 2 goes first, then 3, the higher-numbered of the two
            // send-and-receive channels; channel 4, with neither mode, is not picked.
            Assert.Equal(new[] { 2, 3 }, adapter.DisableAmountOfFaxChannelsForReducingUsage(2).Select(c => c.ChannelId));
            Assert.Equal(new[] { 1 }, adapter.GetFaxChannelEnabledInfos().Where(i => i.Enabled == true).Select(i => (int)i.FaxChannelId));
        }

        [Fact]
        public void NewestConferenceRoomNumbersAreDeletedFirst()
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                Seed.Profiles(ctx);
                Seed.User(ctx, 1, "Conference", conferenceUser: true);
                Seed.User(ctx, 2, "Alice");
                ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = 10, Number = "800", UserID = 1 });
                ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = 11, Number = "801", UserID = 1 });
                ctx.InternalNumbers.Add(new InternalNumber { InternalNumberID = 12, Number = "200", UserID = 2 });
                ctx.SaveChanges();
            }

            // Of the conference user's numbers, the one with the higher ID, 11, is deleted; the
            // out names are looked up here by user ID 1.
            var deleted = new MemUserDataAdapter(db).DeleteAmountOfConferenceRoomsForReducingUsage(1, out var names);

            Assert.Equal("801", deleted.Single().Number);
            Assert.Equal("Conference", names[1]);
            using (var ctx = db.Main())
            {
                Assert.Equal(new[] { "200", "800" }, ctx.InternalNumbers.OrderBy(n => n.Number).Select(n => n.Number).ToArray());
            }
        }
    }
}
