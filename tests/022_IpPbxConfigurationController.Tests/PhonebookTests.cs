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
            Assert.Equal(2, adapter.GetGlobalPhonebookEntries().Count);
            Assert.Equal("+4930201", adapter.GetGlobalPhonebookEntriesByUserId(1).Single().PublicNumber);
            Assert.Equal("Sales", adapter.GetGlobalPhonebookEntriesByGroupId(1).Single().GroupName);
            Assert.Equal(1, adapter.GetEditablePhonebookIdByName("Taxi"));
        }
    }
}
