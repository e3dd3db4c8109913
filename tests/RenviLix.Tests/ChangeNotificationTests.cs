using System;
using System.Data.SqlClient;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.InternalNumbers;
using RenviLix.Transport.Locations;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// Change notification: a client subscribes through the callback facade, a change to a location, a user
    /// or a number is detected in the rows the facade hands the detection (after its SQL write), and the
    /// subscriber gets the notice with the snapshot; a subscriber that drops is removed; the web clients'
    /// push endpoint gets the notify action.
    /// </summary>
    [Collection("ChangeNotification")]
    public class ChangeNotificationTests
    {
        readonly ChangeNotificationFixture fixture;

        public ChangeNotificationTests(ChangeNotificationFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LocationChangeReachesTheSubscriber()
        {
            // ConfigDataStoreService's start of the change manager ends at the database; the parts it set up before run on.
            Assert.IsType<SqlException>(fixture.StartFailure);
            Assert.Contains("SetMissingOrigin", fixture.StartFailure.StackTrace);

            using (var client = fixture.Connect())
            {
                Guid subscription = client.Subscribe(SubscriptionType.LocationEntry, 7);

                // As ILocationEnum.updateEnum: detection over the rows read, the client's edit applied to them.
                var ds = new DataSetLocations();
                Rows.Location(ds, 7, "Berlin", "30");
                ds.AcceptChanges();
                var tEnum = new TLocationEnum(ds);
                var detection = new LocationEntryChangeDetection(ds, tEnum);
                tEnum.LocationsEntries[0].m_AreaCode = "40";
                tEnum.UpdateDataSet(ref ds);
                detection.DetectChanges(ds);

                Notice notice = client.Next("OnNotifyLocationEntryChanged");
                Assert.NotNull(notice);
                Assert.Equal(subscription, notice.Info.SubscriptionID);
                Assert.Equal(7, notice.Info.EntityID);
                Assert.False(notice.Info.Created || notice.Info.Deleted);
                var location = (TLocation)notice.Config;
                Assert.Equal("40", location.AreaCode);
                Assert.Equal("Berlin", location.Name);
            }
        }

        [Fact]
        public void UserChangeReachesTheUsersSubscriber()
        {
            using (var client = fixture.Connect())
            {
                // A client subscribing for one user's events (no role needed).
                Guid subscription = client.Facade.UserSubscribe(5, client.SubscriberID, SubscriptionType.UserStaticConfig, 5);

                var ds = new DataSetUser();
                DataSetUser.UsersRow row = Rows.User(ds, 5, "Ann Smith", 7);
                ds.AcceptChanges();
                // The change log's author is named: no caller principal can be had without the database.
                var detector = new UserEnumChangeDetector(row, "admin");
                row.Comment = "Sales";
                detector.detectChanges(row);

                Notice notice = client.Next("OnNotifyUserStaticChanged");
                Assert.NotNull(notice);
                Assert.Equal(subscription, notice.Info.SubscriptionID);
                Assert.Equal(5, notice.Info.EntityID);
                var user = (TUserStatic)notice.Config;
                Assert.Equal("Sales", user.Comment);
                Assert.Equal("Ann Smith", user.Name);
            }
        }

        [Fact]
        public void NumberChangeReachesTheSubscriber()
        {
            using (var client = fixture.Connect())
            {
                client.Subscribe(SubscriptionType.InternalNumbers, 0);

                // As IInternalNumberEnum.updateEnum: the number enum read, changed by the client, applied.
                var ds = new DataSetInternalNumbers();
                Rows.Number(ds, 31, "231", 5, null);
                ds.AcceptChanges();
                var tEnum = new TInternalNumberEnum(ds);
                var detection = new InternalNumberChangeDetection(ds, tEnum, new ChangeLog("admin"));
                tEnum.InternalNumbersEntries[0].m_Hide = true;
                tEnum.UpdateDataSet(ref ds);
                detection.DetectChanges(ds);

                Notice notice = client.Next("OnNotifyInternalNumberChanged");
                Assert.NotNull(notice);
                Assert.Equal(31, notice.Info.EntityID);
                var number = (TInternalNumber)notice.Config;
                Assert.Equal("231", number.Number);
                Assert.True(number.Hide);
                Assert.Equal(5, number.UserID);
            }
        }

        [Fact]
        public void DroppedSubscriberIsRemoved()
        {
            using (var staying = fixture.Connect())
            {
                var leaving = fixture.Connect();
                Guid stayingID = staying.Subscribe(SubscriptionType.LocationEntry, 9);
                Guid leavingID = leaving.Subscribe(SubscriptionType.LocationEntry, 9);
                leaving.Drop();

                // The first notice after the drop may still be written to the connection; the one the
                // server can no longer send removes the subscription. The other subscriber gets each.
                for (int notices = 0; notices < 5 && ChangeManager.GetSubscriptionList(SubscriptionType.LocationEntry).ContainsKey(leavingID); notices++)
                {
                    ChangeManager.NotifyLocationEntryChanged(9, new TLocation { LocationID = 9, Name = "Bonn" }, false, false);
                    Assert.NotNull(staying.Next("OnNotifyLocationEntryChanged"));
                }

                Assert.False(ChangeManager.RemoveSubscription(SubscriptionType.LocationEntry, leavingID));
                Assert.True(ChangeManager.GetSubscriptionList(SubscriptionType.LocationEntry).ContainsKey(stayingID));
            }
            fixture.RestartHost();
        }

        [Fact]
        public void LocationChangeGoesToThePushEndpoint()
        {
            // The same detection hands the changed location to the web clients' push endpoint, whose
            // worker sends it to the sessions of that location. Mono's WCF has no WebSocket transport,
            // so no web client session exists here (see README).
            var ds = new DataSetLocations();
            DataSetLocations.LocationsRow row = Rows.Location(ds, 8, "Hamburg", "40");
            ds.AcceptChanges();
            var detection = new LocationEntryChangeDetection(row);
            row.AreaCode = "41";
            detection.DetectChanges(row);

            Assert.NotNull(fixture.Trace.WaitFor("PushNotificationEndpoint", "Action done: Location: 8:Hamburg"));
        }
    }
}
