/*
 * Checks two adapter operations against an in-memory database: moving system users to a feature
 * profile, and granting and removing add-on features subject to a licence callback while reporting
 * each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using IpPbx.Configuration.Controller.Model;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class FeatureProfileTests
    {
        [Fact]
        public void SystemUsersAreMovedToTheGivenProfile()
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                ctx.UserProfileInfos.Add(new UserProfileInfo { UserID = 1, Name = "Alice", FeatureProfileID = 1 });
                ctx.UserProfileInfos.Add(new UserProfileInfo { UserID = 2, Name = "Fax", ShortName = "FAX", FeatureProfileID = 1 });
                ctx.UserProfileInfos.Add(new UserProfileInfo { UserID = 3, Name = "Conference", ConferenceUser = true, FeatureProfileID = 1 });
                ctx.UserProfileInfos.Add(new UserProfileInfo { UserID = 4, Name = "Pool", ShortName = "dcfPool", FeatureProfileID = 9 });
                ctx.SaveChanges();
            }

            // Users 2 (short name FAX) and 3 (conference user) move from profile 1 to 9; user 4 is
            // already in 9 and is not returned, and ordinary user 1 stays in 1.
            var moved = new MemUserDataAdapter(db).MoveSystemUsersToProfile(9);

            Assert.Equal(new[] { 2, 3 }, moved.Select(u => u.UserID).OrderBy(i => i));
            using (var ctx = db.Main())
            {
                Assert.Equal(1, ctx.UserProfileInfos.Single(u => u.UserID == 1).FeatureProfileID);
                Assert.Equal(9, ctx.UserProfileInfos.Single(u => u.UserID == 2).FeatureProfileID);
            }
        }
    

        [Fact]
        public void AddOnFeaturesFollowTheLicenceCallbackAndReportEachChange()
        {
            var db = new MemoryDatabase();
            using (var ctx = db.Main())
            {
                Seed.Profiles(ctx);
                Seed.User(ctx, 1, "Alice");
            }
            var adapter = new MemAddOnFeatureDataAdapter(db);
            var feature = Guid.NewGuid();
            var changes = new List<ChangeInfo>();

            // The callback gets the feature and a holder count: refusing when holders < 0 but
            // accepting when holders < 1 shows the count is 0 for a feature nobody holds.
            Assert.False(adapter.AssignAddOnFeature(1, feature, (f, holders) => holders < 0, changes.Add));
            Assert.True(adapter.AssignAddOnFeature(1, feature, (f, holders) => holders < 1, changes.Add));
            // Assigning a feature the user already has succeeds even with a refusing callback and
            // records no further change.
            Assert.True(adapter.AssignAddOnFeature(1, feature, (f, holders) => false, changes.Add));
            Assert.Equal(new[] { feature }, adapter.GetAddOnFeatures(1));
            Assert.Equal(1, adapter.DeleteAddOnFeatures(1, new List<Guid> { feature }, changes.Add));

            // Only the first grant and the deletion produce changes, both named after the user.
            Assert.Equal(new[] { KindOfChange.GeneralCreated, KindOfChange.GeneralDeleted }, changes.Select(c => c.Type).ToArray());
            Assert.All(changes, c => Assert.Equal("Alice", c.ItemName));
        }
    }
}
