/*
 * These tests check the rules of change notification against the running ChangeManager and
 * UserNotifyQueue that the shared ChangeNotificationFixture starts. The subscription tests open
 * real net.tcp clients through fixture.Connect, subscribe, and read the notices they get with Next
 * or Take. The detection tests build typed rows with the Rows helpers, snapshot them with
 * getConfig, change the row and inspect what a CollectedUserChangeLog gathered. The queue tests
 * send notices and then watch their order, the trace lines, or a held in-process subscriber.
 */
using System;
using System.Linq;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.CDS;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server.PhonebookManager;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>The rules change notification rests on: who is subscribed, what counts as a change, the queues.</summary>
    [Collection("ChangeNotification")]
    public class ChangeNotificationRuleTests
    {
        /// <summary>
        /// One fixture instance serves every test of the collection, so a subscription a test
        /// leaves behind stays for the later tests; each client is disposed, which unsubscribes it.
        /// </summary>
        readonly ChangeNotificationFixture fixture;

        public ChangeNotificationRuleTests(ChangeNotificationFixture fixture)
        {
            this.fixture = fixture;
        }

        #region Subscriptions

        [Fact]
        public void UnSubscribeAllEndsEverySubscriptionOfTheSubscriber()
        {
            using (var client = fixture.Connect())
            {
                // Entity ID 0 subscribes to every entity of the type, as the "all" client below
                // shows.
                Guid locations = client.Subscribe(SubscriptionType.LocationEntry, 0);
                Guid numbers = client.Subscribe(SubscriptionType.InternalNumbers, 0);

                client.Facade.UnSubscribeAll(client.SubscriberID);

                // The subscription lists are checked directly, since the absence of a notice could
                // only be shown by waiting.
                Assert.False(ChangeManager.GetSubscriptionList(SubscriptionType.LocationEntry).ContainsKey(locations));
                Assert.False(ChangeManager.GetSubscriptionList(SubscriptionType.InternalNumbers).ContainsKey(numbers));
            }
        }

        [Fact]
        public void SubscriptionForOneEntityGetsOnlyItsNotices()
        {
            using (var one = fixture.Connect())
            using (var all = fixture.Connect())
            {
                one.Subscribe(SubscriptionType.LocationEntry, 17);
                all.Subscribe(SubscriptionType.LocationEntry, 0);

                // Location 18 is sent first, so a wrong notice would reach the client filtered to
                // 17 before the right one.
                ChangeManager.NotifyLocationEntryChanged(18, new TLocation { LocationID = 18 }, false, false);
                ChangeManager.NotifyLocationEntryChanged(17, new TLocation { LocationID = 17 }, false, false);

                // The client subscribed to all gets both notices, in the order they were sent.
                Assert.Equal(18, all.Next("OnNotifyLocationEntryChanged").Info.EntityID);
                Assert.Equal(17, all.Next("OnNotifyLocationEntryChanged").Info.EntityID);
                // Next skips only other operations, so if the notice for 18 had reached this
                // client it would be returned here and fail the check.
                Assert.Equal(17, one.Next("OnNotifyLocationEntryChanged").Info.EntityID);
            }
        }

        [Fact]
        public void GuardedSubscriptionWithoutCallingPrincipalIsRefused()
        {
            using (var client = fixture.Connect())
            {
                // The count is taken first because the shared fixture may already hold
                // subscriptions of this type.
                int before = ChangeManager.GetSubscriptionList(SubscriptionType.UserStaticConfig).Count;

                // UserStaticConfig is guarded: without a user, as UserSubscribe passes one, the
                // facade refuses, and ThrowsAny also accepts derived FaultException<T> faults.
                Assert.ThrowsAny<FaultException>(() => client.Subscribe(SubscriptionType.UserStaticConfig, 0));

                Assert.Equal(before, ChangeManager.GetSubscriptionList(SubscriptionType.UserStaticConfig).Count);
            }
        }

        #endregion

        #region Snapshot change detection

        /// <summary>
        /// User 21 is built at location 7 with a comment and password, then accepted so that the
        /// snapshot matches the row.
        /// </summary>
        static DataSetUser.UsersRow User(out TUserStatic snapshot)
        {
            var ds = new DataSetUser();
            DataSetUser.UsersRow row = Rows.User(ds, 21, "Bob Jones", 7);
            row.Comment = "Support";
            row.IpPbxPassword = new byte[] { 1, 2, 3 };
            ds.AcceptChanges();
            snapshot = UserStaticConfigChangeDetection.getConfig(row);
            return row;
        }

        [Fact]
        public void OnlyTheSnapshotsColumnsCount()
        {
            TUserStatic snapshot;
            DataSetUser.UsersRow row = User(out snapshot);
            var log = new CollectedUserChangeLog();
            var detection = new UserStaticConfigChangeDetection(row, log);

            // The unchanged row reports no change.
            Assert.False(detection.changedUserStaticConfig(snapshot, row));
            row.DefaultFwdNum = "0301234";   // forwarding: not part of the user's static config
            Assert.False(detection.changedUserStaticConfig(snapshot, row));

            row.Comment = "Sales";
            Assert.True(detection.changedUserStaticConfig(snapshot, row));
            // Exactly one Change is logged, carrying the column name and both values.
            Change change = Assert.Single(log.Changes);
            Assert.Equal("Comment", change.AttributeName);
            Assert.Equal("Support", change.OldValue);
            Assert.Equal("Sales", change.NewValue);

            row.SetCommentNull();
            Assert.True(detection.changedUserStaticConfig(snapshot, row));
            // The snapshot held "Support" and is now null, so changedUserStaticConfig writes the
            // row's current values into the snapshot it was given.
            Assert.Null(snapshot.Comment);
        }

        [Fact]
        public void ByteArraysCountByContentAndAreLoggedHidden()
        {
            TUserStatic snapshot;
            DataSetUser.UsersRow row = User(out snapshot);
            var log = new CollectedUserChangeLog();
            var detection = new UserStaticConfigChangeDetection(row, log);

            // A new array with the same bytes counts as unchanged: arrays are compared by content,
            // not by reference.
            row.IpPbxPassword = new byte[] { 1, 2, 3 };
            Assert.False(detection.changedUserStaticConfig(snapshot, row));

            row.IpPbxPassword = new byte[] { 1, 2, 4 };
            Assert.True(detection.changedUserStaticConfig(snapshot, row));
            Change change = Assert.Single(log.Changes);
            Assert.Equal("IpPbxPassword", change.AttributeName);
            // The new value is masked as "*****" and the old value is left null.
            Assert.Equal("*****", change.NewValue);
            Assert.Null(change.OldValue);
        }

        /// <summary>
        /// Each call uses a fresh log and expects exactly one change; the row and snapshot carry
        /// over between calls, so each change starts from the value the previous call set.
        /// </summary>
        static Change LogOneChange(TUserStatic snapshot, DataSetUser.UsersRow row, Action<DataSetUser.UsersRow> change)
        {
            var log = new CollectedUserChangeLog();
            var detection = new UserStaticConfigChangeDetection(row, log);
            change(row);
            Assert.True(detection.changedUserStaticConfig(snapshot, row));
            return Assert.Single(log.Changes);
        }

        [Fact]
        public void LookupKeysAreLoggedOnlyBetweenTwoValues()
        {
            TUserStatic snapshot;
            DataSetUser.UsersRow row = User(out snapshot);

            Change moved = LogOneChange(snapshot, row, r => r.LocationID = 8);
            Assert.Equal(Change.ForeignKeyType.Location, moved.ForeignKey);
            // Old value 7 comes from the location User gave the row.
            Assert.Equal(7, moved.OldValue);
            Assert.Equal(8, moved.NewValue);

            // The log turns a key into its name by casting both values: a null side stays a plain value.
            Assert.Equal(Change.ForeignKeyType.None, LogOneChange(snapshot, row, r => r.SetProfileIDNull()).ForeignKey);
            // Here the old value is null after the previous call, so the key stays a plain value.
            Assert.Equal(Change.ForeignKeyType.None, LogOneChange(snapshot, row, r => r.ProfileID = 3).ForeignKey);
            // From 3 to 4 both sides are values, so the change is logged as a CallProfile key.
            Assert.Equal(Change.ForeignKeyType.CallProfile, LogOneChange(snapshot, row, r => r.ProfileID = 4).ForeignKey);
        }

        [Fact]
        public void NumberChangesAreLoggedUnderTheirOwnersKind()
        {
            var ds = new DataSetInternalNumbers();
            // Number 41 belongs to user 5 and number 42 to group 3, and the same change to each is
            // logged under its owner's kind.
            DataSetInternalNumbers.InternalNumbersRow users = Rows.Number(ds, 41, "241", 5, null);
            DataSetInternalNumbers.InternalNumbersRow groups = Rows.Number(ds, 42, "242", null, 3);
            ds.AcceptChanges();
            var log = new CollectedUserChangeLog();
            var detection = new InternalNumberChangeDetection(ds, new Transport.InternalNumbers.TInternalNumberEnum(ds), log);
            TInternalNumber usersNumber = InternalNumberChangeDetection.getConfig(users);
            TInternalNumber groupsNumber = InternalNumberChangeDetection.getConfig(groups);

            users.Hide = true;
            groups.Hide = true;
            Assert.True(detection.changedInternalNumberConfig(usersNumber, users));
            Assert.True(detection.changedInternalNumberConfig(groupsNumber, groups));

            // ItemID is the number's ID, so each number's change can be picked out.
            Assert.Equal(KindOfChange.UserChanged_InternalNumberChanged, log.Changes.Single(c => c.ItemID == 41).KindOfChange);
            Assert.Equal(KindOfChange.GroupChanged_InternalNumberChanged, log.Changes.Single(c => c.ItemID == 42).KindOfChange);
        }

        [Fact]
        public void ParallelCallsOfAKeptUserAreNotReportedRemoved()
        {
            var ds = new DataSetUser();
            Rows.User(ds, 22, "Dan Lee", 7);
            DataSetUser.ParallelCallsRow call = ds.ParallelCalls.NewParallelCallsRow();
            call.EntryID = 51;
            call.UserID = 22;
            call.Number = "0301234";
            ds.ParallelCalls.AddParallelCallsRow(call);
            ds.AcceptChanges();
            var log = new CollectedUserChangeLog();
            // The detection sees an accepted dataset in which the user and the parallel call row
            // both remain.
            var detection = new ParallelCallChangeDetection(ds, new Transport.Users.TUserEnum(ds), log);

            detection.DetectChanges(ds);

            // Because the user is kept, its parallel call is not logged as removed.
            Assert.Empty(log.Changes);
        }

        [Fact]
        public void PhoneClientRowWithoutSecondCallSettingIsCompared()
        {
            var ds = new DataSetPhoneClient();
            DataSetPhoneClient.UsersRow row = ds.Users.NewUsersRow();
            row.UserID = 23;
            Rows.SetUnsetColumns(row);
            // The secondary call setting is left null, so the comparison has to get past a null
            // column.
            row.SetbSecondaryCallEnabledNull();
            ds.Users.AddUsersRow(row);
            ds.AcceptChanges();
            var log = new CollectedUserChangeLog();
            log.AddUserName(23, "Eve Brown");
            var detection = new ForwardingChangeDetection(row, log);

            // The comparison completes on the null column and reports no change.
            Assert.False(detection.changedForwarding(ForwardingChangeDetection.getForwardingConfig(row), row));
        }

        #endregion

        #region Queues

        [Fact]
        public void NoticesKeepTheirOrderPastAFailingNotice()
        {
            using (var client = fixture.Connect())
            {
                // UserSubscribe names user 6, so the guarded type is accepted here even though
                // plain Subscribe was refused.
                client.Facade.UserSubscribe(6, client.SubscriberID, SubscriptionType.UserStaticConfig, 6);
                client.Subscribe(SubscriptionType.LocationEntry, 26);

                // After the subscribers, the user's notice asks the user's devices, which ends at SQL.
                ChangeManager.NotifyUserStaticChanged(6, new TUserStatic { UserID = 6, Name = "Carl" }, false, false, true);
                // This notice is sent after the one that will fail.
                ChangeManager.NotifyLocationEntryChanged(26, new TLocation { LocationID = 26 }, false, false);

                // Both notices reach the client in the order they were sent.
                Assert.Equal("OnNotifyUserStaticChanged", client.Take().Operation);
                Assert.Equal("OnNotifyLocationEntryChanged", client.Take().Operation);
                // The trace shows the worker's "action failed" for the user's notice, so the
                // failure came after the subscribers were notified and did not hold back the next
                // notice.
                Assert.NotNull(fixture.Trace.WaitFor("ChangeManager.worker", "action failed", "UserStaticNotifyAction"));
            }
        }

        [Fact]
        public void PendingStatusOfAUserIsReplacedByTheNewerOne()
        {
            // Each phone book status notice this subscriber gets blocks until Release is set, for
            // up to thirty seconds.
            var subscriber = new HeldPhonebookSubscriber();
            Guid subscription = ChangeManager.AddSubscription(Guid.NewGuid(), SubscriptionType.PhoneBook, subscriber.Callback, 0);
            try
            {
                // One status per other user for each processor holds every worker of the queue.
                int holders = Environment.ProcessorCount;
                // Statuses for users 1001 to 1000 plus the processor count keep the workers busy.
                for (int user = 1; user <= holders; user++)
                {
                    UserNotifyQueue.NotifyPhonebookChanged(new TPBXPhonebookStatusEntry2(1, 1000 + user, PhonebookStatus.LoggedOn), false, false);
                }
                // User 77's two statuses are queued while every worker is held.
                UserNotifyQueue.NotifyPhonebookChanged(new TPBXPhonebookStatusEntry2(1, 77, PhonebookStatus.LoggedOn), false, false);
                UserNotifyQueue.NotifyPhonebookChanged(new TPBXPhonebookStatusEntry2(1, 77, PhonebookStatus.Active), false, false);
                // Releasing the subscriber lets the held workers, and then the pending statuses,
                // go through.
                subscriber.Release.Set();

                TPBXPhonebookStatusEntry2 status;
                // Statuses are drained until user 77's appears; if ten seconds pass, TryTake
                // leaves status null.
                while (subscriber.Statuses.TryTake(out status, TimeSpan.FromSeconds(10)) && status.m_EntityID.m_iEntityID != 77)
                {
                }
                Assert.NotNull(status);
                // Active, the newer status, is the one delivered.
                Assert.Equal(PhonebookStatus.Active, status.m_eStatus);
                // No second status for user 77 arrives, because the pending LoggedOn status was
                // replaced and never sent.
                Assert.False(subscriber.Statuses.TryTake(out status, TimeSpan.FromMilliseconds(500)) && status.m_EntityID.m_iEntityID == 77);
            }
            finally
            {
                subscriber.Release.Set();
                // Removing the subscription keeps later tests of the shared ChangeManager from
                // notifying this subscriber.
                ChangeManager.RemoveSubscription(SubscriptionType.PhoneBook, subscription);
            }
        }

        #endregion
    }
}
