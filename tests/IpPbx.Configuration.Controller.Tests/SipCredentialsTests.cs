/*
 * Checks that putting SIP credentials again for the same user, device configuration type and
 * device id updates the stored entry instead of adding a second one. It also checks that removing
 * the device configuration credentials leaves the third-party ones in place.
 */
using System.Linq;
using IpPbx.Configuration.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class SipCredentialsTests
    {
        [Fact]
        public void PutUpdatesTheEntryOfUserTypeAndDevice()
        {
            var adapter = new MemUserDataAdapter(new MemoryDatabase());
            Assert.True(adapter.PutSipCredentials(new SipCredentials { UserID = 1, DeviceConfigType = DeviceConfigType.ThirdParty, DeviceID = "", SIPUserID = "alice", SipPasswordHash = "h1" }));
            adapter.PutSipCredentials(new SipCredentials { UserID = 1, DeviceConfigType = DeviceConfigType.Dcf_Presence, DeviceID = "00:11:22:33:44:55", SIPUserID = "alice-desk" });

            // This has the same user, type and empty device id as the first entry but a new hash,
            // so the put is expected to give it the stored entry's id.
            var update = new SipCredentials { UserID = 1, DeviceConfigType = DeviceConfigType.ThirdParty, DeviceID = "", SIPUserID = "alice", SipPasswordHash = "h2" };
            Assert.True(adapter.PutSipCredentials(update));

            var stored = adapter.GetSipCredentials(1, DeviceConfigType.ThirdParty, "");
            Assert.Equal(stored.EntryID, update.EntryID);
            Assert.Equal("h2", stored.SipPasswordHash);
            Assert.Equal(2, adapter.GetUserSipCredentials(1).Count);

            // Only the Dcf_Presence entry is expected back from the removal, and afterwards the
            // user keeps only the third-party entry.
            Assert.Equal("alice-desk", adapter.RemoveAllDcfSipCredentials().Single().SIPUserID);
            Assert.Equal("alice", adapter.GetUserSipCredentials(1).Single().SIPUserID);
        }
    }
}
