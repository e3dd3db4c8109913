using System;
using System.Net;
using ContactStoreExample;
using IpPbx.CLMgrLib;
using IpPbx.Client.PlugIns.ContactStore.HttpServer;
using Microsoft.Win32;
using Xunit;

namespace ContactStore.Tests
{
    /// <summary>IpPbx.Client.PlugIns.ContactStore.HttpServer over HTTP, with the stand-in line manager and slapd.</summary>
    [Collection("ldap")]
    public class ContactStoreHttpServerTests
    {
        private readonly ContactStoreFixture f;

        public ContactStoreHttpServerTests(ContactStoreFixture f) { this.f = f; }

        [Theory]
        [InlineData("+49 30 1234567", "Displayed name: Anna Berger")]
        [InlineData("+49 40 9999", "<h1>Unknown number</h1>")]
        public void IncomingCall_LooksUpTheCallerOfTheCurrentLine(string peer, string expected)
        {
            f.Clmgr.SetCall(0, peer, CLMgrLineStates.CLMgr_LineState_Call);
            Assert.Contains(expected, f.Get("IncomingCall"));
        }

        [Theory]
        [InlineData("searchText=Anna+Berger", "1 contact(s)", "Anna Berger")]
        [InlineData("searchText=nordwind", "2 contact(s)", "Bernd Carstens")]
        [InlineData("searchText=%2B49+89+7654321", "1 contact(s)", "Clara Dietz")]
        public void Search_ListsContacts(string form, string count, string name)
        {
            var page = f.Post("search", form);
            Assert.Contains(count, page);
            Assert.Contains(name, page);
        }

        [Fact]
        public void LineDetailsChanged_LooksUpOnlyANewPeer()
        {
            f.Clmgr.SetCall(0, "+49 89 7654321", CLMgrLineStates.CLMgr_LineState_Call);
            Assert.Contains("Clara Dietz", f.Get("LineDetailsChanged"));
            // This number differs from the one before, so a fresh lookup is expected.
            f.Clmgr.SetCall(0, "+49 30 1234568", CLMgrLineStates.CLMgr_LineState_Call);
            Assert.Contains("Bernd Carstens", f.Get("LineDetailsChanged"));
            // Asking again with the same peer must still show the name found for it.
            Assert.Contains("Bernd Carstens", f.Get("LineDetailsChanged"));
        }

        [Fact]
        public void PluginMethodAndActions_GoThroughThePlugin()
        {
            // An empty line keeps a current caller from taking part in the search page.
            f.Clmgr.SetCall(0, "", CLMgrLineStates.CLMgr_LineState_Empty);
            Assert.Contains("Echo Clara Dietz Manual", f.Post("search", "searchText=dietz"));
            Assert.Contains("got hi", f.Get("echo?text=hi"));
            // A method name the server does not know produces no action output.
            Assert.DoesNotContain("Action ", f.Get("unknownMethod"));
        }

        [Fact]
        public void SelectItem_MarksTheRow()
        {
            f.Post("search", "searchText=nordwind");
            f.Post("selectItem", "id=c-0002");
            var page = f.Get("");
            // The [^/]* allows no closing tag between the selected row and its form, so the hidden
            // id must sit in that same row.
            Assert.Matches("<tr class=\"selected\">[^/]*<form[^>]*>\\s*<input type=\"hidden\" name=\"id\" value=\"c-0002\"", page);
        }

        [Fact]
        public void Settings_SavedEncryptedInTheUserHive_AndReset()
        {
            f.Post("saveSettings", "ldapConnection=127.0.0.1%3A" + f.Slapd.Port + "&ldapUsername=cn%3Dreader&ldapPW=pw&ldapBaseDN=dc%3Dmeta&LDAPEnabled=on");
            using (var key = Registry.CurrentUser.OpenSubKey(f.Root + @"\LDAP"))
            {
                // The registry value L1 must not hold the user name as plain text.
                Assert.NotEqual("cn=reader", key.GetValue("L1"));
            }
            Assert.Contains("value=\"cn=reader\"", f.Get("showSettings"));
            f.Get("resetSettings");
            Assert.Contains("name=\"ldapUsername\" value=\"\"", f.Get("showSettings"));
            // After the reset, the search still finds contacts.
            Assert.Contains("Nordwind", f.Post("search", "searchText=nordwind"));
        }

        [Theory]
        [InlineData(true, "pbx.test")]
        [InlineData(false, "127.0.0.1")]
        public void ReadSettings_RemoteConnectorReplacesTheLdapHost(bool cloud, string host)
        {
            // With the cloud flag the host becomes the given server name while the port stays the
            // slapd port.
            var s = ContactStoreSettings.ReadSettings("pbx.test", f.Company, cloud);
            Assert.Equal(host, s.ConnectionInfo.Host);
            Assert.Equal(f.Slapd.Port, s.ConnectionInfo.Port);
        }

        /// <summary>Settings of a company of its own, changed in the registry before they are read.</summary>
        private ContactStoreSettings ReadChanged(bool cloud, Action<string> change)
        {
            // An 8-hex-digit random suffix gives each call a registry tree of its own.
            var company = "CsRead" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ExampleSettings.Write(company, 8996, "127.0.0.1", f.Slapd.Port, LocalSlapd.BaseDN);
            try
            {
                change(new ContactStoreSettings(company).RegistryRootKey);
                return ContactStoreSettings.ReadSettings("pbx.test", company, cloud);
            }
            finally
            {
                // Runs even if the change throws; the settings have already been read by then.
                ExampleSettings.Delete(company);
            }
        }

        [Theory]
        [InlineData("False", "pbx.test")]
        [InlineData("True", "127.0.0.1")]
        public void ReadSettings_RemoteConnector_StoredOverrideFlagDecides(string flag, string host)
        {
            var s = ReadChanged(true, root =>
            {
                // The flag is stored as text; "True" keeps the configured LDAP host even with the
                // cloud flag set.
                using (var key = Registry.CurrentUser.CreateSubKey(root)) key.SetValue("OverrideRemoteConnectorLDAP", flag);
            });
            Assert.Equal(host, s.ConnectionInfo.Host);
        }

        [Fact]
        public void ReadSettings_TimeoutWithoutLdapHost_UsesTheDefaultServer()
        {
            var s = ReadChanged(false, root =>
            {
                // Removing the LDAP subkey leaves no host, and the timeout text "500" has to come
                // back as 500.
                Registry.LocalMachine.DeleteSubKeyTree(root + @"\LDAP");
                using (var key = Registry.LocalMachine.OpenSubKey(root, true)) key.SetValue("ConnectionTestTimeout", "500");
            });
            Assert.Equal("pbx.test", s.ConnectionInfo.Host);
            Assert.Equal(500, s.ConnectionInfo.ConnectionTestTimeout);
        }

        [Theory]
        [InlineData("files/style.css", HttpStatusCode.OK)]
        [InlineData("files/xslt/Default.xslt", HttpStatusCode.NotFound)]
        [InlineData("files/missing.css", HttpStatusCode.NotFound)]
        public void Files_ServedFromTheContentFolder_ButNotTemplates(string path, HttpStatusCode expected)
        {
            HttpStatusCode status;
            // The status code comes back through the out parameter, not as an exception.
            f.Get(path, out status);
            Assert.Equal(expected, status);
        }
    }
}
