/*
 * Runs LDAPContactStore against the local slapd from ContactStoreFixture, covering search by name,
 * number, ID and all, literal search text, a connection check that stops after three failures, and
 * attributes turned into ContactData with labels from a resources XML. Each test builds its own
 * store through Store.
 */
using System.IO;
using System.Linq;
using IpPbx.Client.PlugIns.ContactStore.LDAP;
using IpPbx.Client.PlugIns.Contacts;
using IpPbx.Client.PlugIns.Tools;
using ContactStoreExample;
using Xunit;

namespace ContactStore.Tests
{
    /// <summary>IpPbx.Client.PlugIns.ContactStore.LDAP against slapd, and IpPbx.Client.PlugIns.Contacts's look-up by name.</summary>
    [Collection("ldap")]
    public class LdapContactStoreTests
    {
        /// <summary>
        /// Shared through the "ldap" collection; gives the slapd port and the company name used for
        /// the temp file name.
        /// </summary>
        private readonly ContactStoreFixture f;

        public LdapContactStoreTests(ContactStoreFixture f) { this.f = f; }

        private LDAPContactStore Store(ContactStoreRessources res = null, int port = 0)
        {
            // A port of 0 selects the fixture's slapd; any other port, such as a free one, gives a
            // store whose connection fails.
            var info = new LDAPConnectionInfo { Host = "127.0.0.1", Port = (ushort)(port == 0 ? f.Slapd.Port : port), BaseDN = LocalSlapd.BaseDN, ConnectionTestTimeout = 500 };
            // Enhanced search is on unless a test turns it off.
            return new LDAPContactStore(info, res) { UseEnhancedSearch = true };
        }

        [Theory]
        [InlineData("name", "berger", "Anna Berger")]
        [InlineData("name", "NORDWIND", "Anna Berger,Bernd Carstens")]
        [InlineData("number", "+49301234568", "Bernd Carstens")]
        [InlineData("id", "meta-0003", "Clara Dietz")]
        [InlineData("all", null, "Anna Berger,Bernd Carstens,Clara Dietz")]
        public void Search_FindsContacts(string by, string arg, string expected)
        {
            var store = Store();
            // An ID search gives one contact, so it is wrapped in an array to give a sequence like
            // the other searches.
            var found = by == "name" ? store.GetContactsByName(arg)
                : by == "number" ? store.GetContactsByNumber(arg)
                : by == "id" ? new[] { store.GetContactByID(arg) }
                : store.GetAllContacts();
            // Names are sorted and joined, so result order does not matter: "NORDWIND" is expected
            // to match two contacts whatever order the server returns them in.
            Assert.Equal(expected, string.Join(",", found.Select(c => c.DisplayName).OrderBy(n => n)));
        }

        [Fact]
        public void SearchText_IsEscaped_NotAWildcard()
        {
            var store = Store();
            store.UseEnhancedSearch = false;
            // With enhanced search off, "*" is searched as plain text and matches nothing, while
            // the full display name still gives one hit.
            Assert.Empty(store.GetContactsByName("*"));
            Assert.Single(store.GetContactsByName("Anna Berger"));
        }

        [Fact]
        public void ConnectionCheck_StopsAfterThreeFailures_UntilReactivated()
        {
            var store = Store(port: LocalSlapd.FreePort());
            for (var i = 0; i < 3; i++)
            {
                // Each failed search adds one failure; the check stays valid through the third.
                Assert.True(store.IsLdapConnectionValid());
                Assert.Throws<LdapException>(() => store.GetContactsByName("x"));
            }
            Assert.False(store.IsLdapConnectionValid());
            // Once the check has failed, the next search throws with a message starting "Too
            // many".
            Assert.StartsWith("Too many", Assert.Throws<LdapException>(() => store.GetContactsByNumber("1")).Message);
            store.ReactivateServerConnectionCheck();
            Assert.True(store.IsLdapConnectionValid());
        }

        [Fact]
        public void Attributes_BecomeContactData_WithLabelsFromResources()
        {
            // The company in the name keeps this temp file apart from other runs.
            var xml = Path.Combine(Path.GetTempPath(), "cs-labels-" + f.Company + ".xml");
            File.WriteAllText(xml, "<LDAPContactStoreRessources><Strings><String name=\"displayName\">Name</String></Strings></LDAPContactStoreRessources>");
            var c = (ContactData)Store(new ContactStoreRessources(xml)).GetContactByID("meta-0001");
            File.Delete(xml);

            Assert.Equal("+49 171 5550101", c.Phonemobile);
            Assert.Equal("c-0001", c.EntryID);
            Assert.Equal("Anna Berger", c.GetFieldValueByName("DisplayName"));
            // Field look-up is case-sensitive, and an unknown name gives "" rather than null.
            Assert.Equal("", c.GetFieldValueByName("displayname"));
            Assert.Equal("Name", c.GetFieldLabelValueByFieldName("DisplayName"));
            // A field with no label in the XML takes its own name as its label.
            Assert.Equal("Company", c.GetFieldLabelValueByFieldName("Company"));
        }
    }
}
