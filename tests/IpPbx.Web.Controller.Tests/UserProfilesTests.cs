/*
 * Checks UserProfiles over an in-memory database seeded with one Users row whose ID, 7, every call
 * passes. One test replaces a line key list and reads it back. The other stores a profile entry
 * twice and reads it back, showing how a second write merges into the first.
 */
using System.Collections.Generic;
using System.Linq;
using IpPbx.Web.Model;
using Xunit;

namespace IpPbx.Web.Controller.Tests
{
    public class UserProfilesTests
    {
        static UserProfiles Profiles()
        {
            return new UserProfiles(InMemoryDatabase.New(new Rows().Add("Users", new { UserID = 7, Name = "Anna" })));
        }

        [Fact]
        public void LineKeysAreUpdatedAddedAndDeletedByIndex()
        {
            UserProfiles profiles = Profiles();
            var name = UserProfiles.LineKeyListName.Mobile;
            // The first list holds indexes 1, 2 and 3. The put below sends 1, 3 and 4, so 1 and 3
            // are updated, 2 is deleted and 4 is added.
            profiles.PutLineKeyConfiguration(7, name, new[] { 1, 2, 3 }.Select(i => new LineKeyConfiguration { Index = i, Label = "L" + i, ExtensionOutgoing = "100", ExtensionsIncomming = "100" }).ToList());

            Assert.True(profiles.PutLineKeyConfiguration(7, name, new[] { 1, 3, 4 }.Select(i => new LineKeyConfiguration { Index = i, Label = "N" + i, ExtensionOutgoing = "100", ExtensionsIncomming = "100" }).ToList()));

            var keys = profiles.GetLineKeyConfiguration(7, name).OrderBy(x => x.Index).ToList();
            Assert.Equal(new[] { "N1", "N3", "N4" }, keys.Select(x => x.Label));
            // Line key lists are kept apart by name, so the Mobile writes leave the Mac list
            // empty.
            Assert.Empty(profiles.GetLineKeyConfiguration(7, UserProfiles.LineKeyListName.Mac));
        }

        [Fact]
        public void ProfileEntriesKeepTheNumberWhenNoneIsGiven()
        {
            UserProfiles profiles = Profiles();
            var name = UserProfiles.KeyValuePairListName.Main;
            profiles.PutKeyValuePairs(7, name, new List<ProfileEntry> { new ProfileEntry { Key = "volume", ValueInt = 5, ValueString = "loud" } });

            // A null ValueInt leaves the stored number in place, while ValueString is replaced.
            profiles.PutKeyValuePairs(7, name, new List<ProfileEntry> { new ProfileEntry { Key = "volume", ValueInt = null, ValueString = "soft" } });

            // Keys with no stored entry are left out of the result, so asking for two keys yields
            // one entry.
            ProfileEntry entry = profiles.GetKeyValuePairs(7, name, new[] { "volume", "missing" }).Single();
            Assert.Equal(5, entry.ValueInt);
            Assert.Equal("soft", entry.ValueString);
        }
    }
}
