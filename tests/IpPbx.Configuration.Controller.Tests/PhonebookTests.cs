/*
 * Tests the two phonebook adapters on seeded rows: the global phonebook with user, group and
 * editable entries, and the external number list built from connected sites.
 */
using System.Linq;
using IpPbx.Configuration.Controller.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class PhonebookTests
    {
        [Fact]
        public void GlobalPhonebookIsReadByUserAndByGroup()
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                ctx.GlobalPhonebookEntries.Add(new GlobalPhonebookEntry { GlobalPhonebookId = "u1", UserId = 1, Username = "Alice", InternalNumber = "201", PublicNumber = "+4930201" });
                ctx.GlobalPhonebookEntries.Add(new GlobalPhonebookEntry { GlobalPhonebookId = "g1", GroupId = 1, GroupName = "Sales", InternalNumber = "300" });
                ctx.EditablePhonebookEntries.Add(new EditablePhonebookEntry { EntryId = 1, Name = "Taxi", Number = "+4930555" });
                ctx.SaveChanges();
            }

            var adapter = new MemGlobalPhonebookAdapter(db);
            // The count of 2 covers only the user and group entries; the editable entry is reached
            // separately, by name, which returns its EntryId.
            Assert.Equal(2, adapter.GetGlobalPhonebookEntries().Count);
            Assert.Equal("+4930201", adapter.GetGlobalPhonebookEntriesByUserId(1).Single().PublicNumber);
            Assert.Equal("Sales", adapter.GetGlobalPhonebookEntriesByGroupId(1).Single().GroupName);
            Assert.Equal(1, adapter.GetEditablePhonebookIdByName("Taxi"));
        }

        [Fact]
        public void ExternalPhonebookHoldsTheVisibleTelephoneNumbersOfConnectedSitesUsers()
        {
            // what the LDAP global phonebook cache loads for the users of other sites
            var db = new MemoryDatabase();
            int siteId;
            using (var ctx = db.Main())
            {
                var site = new ConnectedSite { SiteGUID = System.Guid.NewGuid(), LastConfirmation = System.DateTime.Now };
                site.ExternalUsers.Add(new ExternalUser { ExternalUserID = 1, UserID = 42, Name = "Remote Rita" });
                site.ExternalNumbers.Add(new ExternalNumber { ExternalNumberID = 1, OwnerID = 42, Number = "+4940100" });
                site.ExternalNumbers.Add(new ExternalNumber { ExternalNumberID = 2, OwnerID = 42, Number = "+4940199", IsFaxNumber = true });
                site.ExternalNumbers.Add(new ExternalNumber { ExternalNumberID = 3, OwnerID = 42, Number = "+4940188", Hide = true });
                site.ExternalNumbers.Add(new ExternalNumber { ExternalNumberID = 4, OwnerID = 9, Number = "+4940177", Hide = true });
                ctx.ConnectedSites.Add(site);
                ctx.SaveChanges();
                // ConnectedIpPbxID is left unset and assigned by the store, so it is read only
                // after SaveChanges for the final comparison.
                siteId = site.ConnectedIpPbxID;
            }

            // Of the four numbers only the first is listed: the fax number and both hidden ones
            // are left out, and owner 9 has no user on the site at all. Single also checks that
            // nothing else slips through.
            var entry = new MemExternalPhonebookAdapter(db).GetExternalNumList().Single();

            // Name and number are joined through OwnerId matching the site user's UserID, 42, not
            // its ExternalUserID.
            Assert.Equal(("Remote Rita", "+4940100", 42, siteId), (entry.Name, entry.TelephoneNumber, entry.OwnerId, entry.ConnectedSite));
        }
    }
}
