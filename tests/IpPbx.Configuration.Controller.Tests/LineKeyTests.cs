/*
 * Tests the user-profile adapter's two stores: line-key configurations per profile and list name,
 * and key-value client data. Each is written through a Put method and read back through the same
 * adapter.
 */
using System.Linq;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Web.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class LineKeyTests
    {
        [Fact]
        public void ConfiguredKeysAreStoredAndUnusedOnesFilledWithDefaults()
        {
            var adapter = new MemUserProfileDataAdapter(new MemoryDatabase());
            var name = UserProfileDataAdapter.LineKeyListName.@default;
            Assert.Empty(adapter.GetLineKeyConfiguration(3, name));
            // With the maximum set to 3, reads return four keys, indexes 0 to 3, and indexes never
            // written are filled in with defaults.
            adapter.SetMaxLineKeyCount(3, name, null);

            adapter.PutLineKeyConfiguration(3, name, new[]
            {
                new LineKeyConfiguration { Index = 0, Label = "Main", ExtensionOutgoing = "201", ExtensionsIncomming = "201", IsDefault = true },
                new LineKeyConfiguration { Index = 2, Label = "", ExtensionOutgoing = "", ExtensionsIncomming = "300" },
                new LineKeyConfiguration { Index = 1, Label = " ", ExtensionOutgoing = "", ExtensionsIncomming = "" },
            });

            var keys = adapter.GetLineKeyConfiguration(3, name).OrderBy(k => k.Index).ToList();
            Assert.Equal(new[] { 0, 1, 2, 3 }, keys.Select(k => k.Index));
            Assert.True(keys[0].IsDefault);
            Assert.Equal("300", keys[2].ExtensionsIncomming);
            // Index 1, written with a one-space label and empty extensions, reads back with null
            // incoming extensions.
            Assert.Null(keys[1].ExtensionsIncomming);
            // 120 is the default wrap-up timeout given to the filler key at index 3.
            Assert.Equal(120, keys[3].WrapUpTimeout);

            // Writing index 2 again with empty extensions replaces its stored value with null, so
            // a Put overwrites each index it names.
            adapter.PutLineKeyConfiguration(3, name, new[] { new LineKeyConfiguration { Index = 2, Label = "", ExtensionOutgoing = "", ExtensionsIncomming = "" } });
            Assert.Null(adapter.GetLineKeyConfiguration(3, name).Single(k => k.Index == 2).ExtensionsIncomming);
        }

        [Fact]
        public void ClientDataKeepsIntegersUntilGivenAndDefaultsMissingKeys()
        {
            var adapter = new MemUserProfileDataAdapter(new MemoryDatabase());
            var list = UserProfileDataAdapter.KeyValuePairListName.Main;
            Assert.True(adapter.PutKeyValuePairs(3, list, new[] { new ProfileEntry { Key = "Zoom", ValueInt = 150, ValueString = "a" } }));
            // This write has no ValueInt, yet 150 is kept while the string becomes "b": an absent
            // integer leaves the stored one alone.
            adapter.PutKeyValuePairs(3, list, new[] { new ProfileEntry { Key = "Zoom", ValueString = "b" } });

            var pairs = adapter.GetKeyValuePairs(3, list, new[] { "Zoom", Permission.LastLoginInformation.ToString(), "Other" }).ToList();

            // Unwritten keys still come back, the permission key with 1 and an unknown key with 0,
            // both with empty strings; GetAllKeys lists only the written key.
            Assert.Equal(new int?[] { 150, 1, 0 }, pairs.Select(p => p.ValueInt));
            Assert.Equal(new[] { "b", "", "" }, pairs.Select(p => p.ValueString));
            Assert.Equal(new[] { "Zoom" }, adapter.GetAllKeys(3, list));
        }
    }
}
