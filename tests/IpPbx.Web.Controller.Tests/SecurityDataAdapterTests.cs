/*
 * Checks SecurityDataAdapter's per-user token references on an in-memory database, and that the
 * parameterless constructor needs a configuration database on the machine.
 */
using System;
using IpPbx.Web.Controller.Entities;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace IpPbx.Web.Controller.Tests
{
    public class SecurityDataAdapterTests
    {
        [Fact]
        public void TokenReferencesPerUser()
        {
            var rows = new Rows().Add("Users", new { UserID = 7, Name = "Anna" }, new { UserID = 8, Name = "Bob" });
            var adapter = new SecurityDataAdapter(InMemoryDatabase.New(rows));
            Guid second = Guid.NewGuid();

            // User 7 gets two references. The lookup by user returns the later one (key 2), and
            // the lookup by the second reference resolves to user 7.
            adapter.PutUserTokenReference(new UserTokenReference { UserID = 7, Reference = Guid.NewGuid(), Key = new byte[] { 1 } });
            adapter.PutUserTokenReference(new UserTokenReference { UserID = 7, Reference = second, Key = new byte[] { 2 } });
            adapter.PutUserTokenReference(new UserTokenReference { UserID = 8, Reference = Guid.NewGuid(), Key = new byte[] { 3 } });

            Assert.Equal(new byte[] { 2 }, adapter.GetUserTokenReference(7).Key);
            Assert.Equal(7, adapter.GetUserTokenReference(second).UserID);
            Assert.Equal("Anna", adapter.GetUserNameByUserId(7));

            // Deleting by user id removes only that user's references; passing null then removes
            // the rest.
            adapter.DeleteUserTokenReference(7);
            Assert.Null(adapter.GetUserTokenReference(7));
            Assert.NotNull(adapter.GetUserTokenReference(8));
            adapter.DeleteUserTokenReference(null);
            Assert.Null(adapter.GetUserTokenReference(8));
        }

        [Fact]
        public void WithoutConnectionStringTheMachinesDatabaseIsRequired()
        {
            // No configuration database is set up on this machine.
            Assert.Throws<SConfigException>(() => new SecurityDataAdapter());
        }
    }
}
