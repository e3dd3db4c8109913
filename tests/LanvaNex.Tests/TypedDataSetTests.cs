/*
 * Adds a user and an internal number through the typed DataSetUser, then checks that the child
 * row's UserID, the relation in both directions and the primary-key lookup all agree.
 */
using System.Linq;
using LanvaNex.Datamanager;
using Xunit;

namespace LanvaNexTests
{
    public class TypedDataSetTests
    {
        [Fact]
        public void NumberAddedThroughTheFragmentHangsUnderItsUser()
        {
            var ds = new DataSetUser();
            var user = ds.Users.NewUsersRow();
            user.Name = "Anna";
            ds.Users.AddUsersRow(user);

            // DataSetUser.cs (a fragment of the generated class) copies the parent's first column.
            var number = ds.InternalNumbers.AddInternalNumbersRow("200", false, user, false);

            // The number's UserID equals the parent's, so the relation resolves from either side.
            Assert.Equal(user.UserID, number.UserID);
            Assert.Same(user, ds.InternalNumbers.First().UsersRow);
            Assert.Equal(new[] { "200" }, user.GetInternalNumbersRows().Select(r => r.Number));
            Assert.Same(number, ds.InternalNumbers.FindByInternalNumberID(number.InternalNumberID));
        }
    }
}
