using System;
using System.Linq;
using System.Runtime.InteropServices;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxPresMgr.SyncManagement;
using IpPbxPresMgr.WCFFacades;
using IpPbxPresMgrSubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IpPbxPresMgr.Tests
{
    /// <summary>
    /// The telephony server's calls on IPresenceManager, with the configuration store stand-in on
    /// loopback HTTP. Each test reloads the configuration (SetActiveState(true)), which drops
    /// all devices and states. The sync queue runs as Init starts it (started once for all
    /// tests, as only the Init test calls Init).
    /// </summary>
    /// <summary>Ends what the tests started (the telephony server would call Stop).</summary>
    public sealed class PresenceRun : IDisposable
    {
        public void Dispose()
        {
            PresentityManagement.PresenceManager.GetPresentitiyManager().Stop();
            SyncMessageManager.Stop();
            StandInConfigurationStore.Stop();
        }
    }

    /// <summary>
    /// Ties the name "presence" to PresenceRun, so all classes marked [Collection("presence")]
    /// share one PresenceRun instance.
    /// </summary>
    [CollectionDefinition("presence")]
    public class PresenceCollection : ICollectionFixture<PresenceRun> { }

    [Collection("presence")]
    public abstract class PresenceTestBase
    {
        /// <summary>
        /// Device type codes that Login passes as deviceType to RegisterUserDevice.
        /// </summary>
        internal const int COMClient = 1, SIPClient3rdPty = 27;
        /// <summary>
        /// xUnit builds a new test class instance per test, so each test gets its own
        /// PresenceManagerImpl, while the manager it drives is reached through the shared
        /// GetPresentitiyManager().
        /// </summary>
        internal readonly PresenceManagerImpl Pm = new PresenceManagerImpl();

        static PresenceTestBase()
        {
            StandInConfigurationStore.EnsureRunning();
            new PresenceManagerImpl().Setup(false);
            // Init's steps but its WCF start: counters, master flag, sync queue.
            PresentityManagement.PresenceManager.ResetAllCounters();
            PresentityManagement.PresenceManager.GetPresentitiyManager().IsMasterOrStandalone = true;
            SyncMessageManager.Start();
        }

        protected PresenceTestBase()
        {
            // Reloading drops the devices and states left by the previous test; polling for Alice
            // as LoggedOff waits until the reloaded users answer.
            Pm.SetActiveState(true);
            Assert.True(StateBecomes("Alice", RichUserState.LoggedOff));
            // Drops the store calls recorded so far, including those made by the reload, so a
            // later WaitForCall cannot match them.
            StandInConfigurationStore.ClearCalls();
        }

        /// <summary>
        /// Takes a user name or number, as in "Alice" or "203".
        /// </summary>
        internal RichUserState State(string who) { return (RichUserState)Pm.GetSimpleUserState(who); }

        internal bool StateBecomes(string who, RichUserState state) { return Wait.Until(() => State(who) == state); }

        internal void Login(int user, string session, int deviceType)
        {
            // The session string is the device identifier that the store calls and later
            // unregistering use; the registration time is the current UTC time as a file time.
            Pm.RegisterUserDevice(user, session, "dev", "127.0.0.1", "127.0.0.1", deviceType, "1.0", "", false, DateTime.UtcNow.ToFileTimeUtc(), "en", "", "", "");
        }
    }

    public class PresenceManagerTests : PresenceTestBase
    {
        [Theory]
        [InlineData(null)]
        [InlineData("not the telephony server's subscription manager")]
        public void Init_RefusesAMissingOrForeignSubscriptionManager(object host)
        {
            // This is the same error code that an unknown user name gives in the SetActiveState
            // test.
            var ex = Assert.Throws<COMException>(() => Pm.Init(host, true));
            Assert.Equal(unchecked((int)0x80070057), ex.ErrorCode);
        }

        /// <summary>
        /// Init opens the subscriber facade (net.tcp 9093) and the sync facade (IntersiteSyncPort
        /// of App.config), tells the store the server runs and starts the sync queue; the sync
        /// facade answers another site once the server is active.
        /// </summary>
        [Fact]
        public void Init_StartsTheFacades_AndTellsTheStoreTheServerRuns()
        {
            // The subscription manager passed here is of the expected kind, unlike the ones the
            // Init theory passes.
            Assert.True(Pm.Init(new StandInIntersiteSubscriptionManager(), true));
            Assert.True(StandInConfigurationStore.WaitForCall("SetIpPbxSrvRunningState True"));
            // The sync facade only answers once the server is active.
            Pm.SetActiveState(true);
            // Connects to this machine's own sync facade, so the call below goes through the
            // facade that Init opened.
            using (var remote = ConnectionFactory.GetRemoteSyncFacade(Environment.MachineName))
            {
                Version file;
                Assert.Equal(typeof(PresenceManagerImpl).Assembly.GetName().Version, remote.GetPresMgrVersion(out file));
            }
        }

        [Fact]
        public void SetActiveState_LoadsTheUsersFromTheConfigurationStore()
        {
            Assert.True(StateBecomes("203", RichUserState.LoggedOff));
            var ex = Assert.Throws<COMException>(() => Pm.GetSimpleUserState("Nobody"));
            Assert.Equal(unchecked((int)0x80070057), ex.ErrorCode);
            // Deactivating makes the manager call ResetDeviceLists on the store.
            Pm.SetActiveState(false);
            Assert.True(StandInConfigurationStore.WaitForCall("ResetDeviceLists"));
        }

        [Fact]
        public void UserDevices_AndSpeakingState_DecideTheUserState()
        {
            Guid bobPhone = Guid.NewGuid();
            // The Guid's string form is the session, so the store call text below contains the
            // same Guid.
            Login(2, bobPhone.ToString(), SIPClient3rdPty);
            Assert.True(StateBecomes("202", RichUserState.LoggedOn));
            Assert.True(StandInConfigurationStore.WaitForCall("AddUserDevice " + bobPhone));

            // SetSpeakingState takes the session as a Guid and SetSpeakingState2 as a string; user
            // 2 is found both as "202" and as "Bob".
            Pm.SetSpeakingState(2, bobPhone, (int)SimpleUserCallState.ActiveExternal);
            Assert.True(StateBecomes("Bob", RichUserState.ActiveExternal));
            Pm.SetSpeakingState2(2, bobPhone.ToString(), (int)SimpleUserCallState.None);
            Assert.True(StateBecomes("Bob", RichUserState.LoggedOn));

            Pm.UnregisterUserDevice(2, bobPhone.ToString());
            Assert.True(StateBecomes("Bob", RichUserState.LoggedOff));
            Assert.True(StandInConfigurationStore.WaitForCall("RemoveUserDevice " + bobPhone));
        }

        [Fact]
        public void TrunkDevices_AreReportedToTheConfigurationStore()
        {
            Pm.RegisterTrunkDevice(7, "trunk-7", "127.0.0.1", 10, "1.0", "", DateTime.UtcNow.ToFileTimeUtc());
            // The recorded call text is the trunk name followed by its id.
            Assert.True(StandInConfigurationStore.WaitForCall("AddTrunkDevice trunk-7 7"));
            Pm.UnregisterTrunkDevice(7, "trunk-7");
            Assert.True(StandInConfigurationStore.WaitForCall("RemoveTrunkDevice trunk-7 7"));
        }

        [Fact]
        public void BusyState_FollowsNumberStatusAndDeviceAvailability()
        {
            Login(1, "alice-pc", COMClient);
            Assert.True(StateBecomes("Alice", RichUserState.LoggedOn));
            Assert.Equal(BusyStatus.Free, Pm.GetBusyState(1, "201"));

            var cds = new WCFCDSFacadeImpl();
            // Marking number 201 busy changes what GetBusyState returns, which is polled because
            // the change is not read back at once.
            cds.SetNumberAvailableStatus(1, "alice-pc", new[] { new TNumberStatus { sNumber = "201", eStatus = ENumberStatus.Busy } }, true, 60);
            Assert.True(Wait.Until(() => Pm.GetBusyState(1, "201") == BusyStatus.Busy));

            cds.SetDeviceStateAvailable(1, "alice-pc", false);
            Assert.True(Wait.Until(() => !Pm.IsDeviceInStateAvailable(1, "alice-pc")));
            // After the device is marked unavailable, GetBusyState returns NotLoggedIn for the
            // number "other".
            Assert.Equal(BusyStatus.NotLoggedIn, Pm.GetBusyState(1, "other"));
        }

        /// <summary>Bob signals his status to Alice (1) only; Carol (3) sees nothing.</summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(3, false)]
        public void StatusOfBob_IsShownOnlyWhereASignalRelationAllowsIt(int requester, bool allowed)
        {
            Login(2, "bob-phone", SIPClient3rdPty);
            new WCFCDSFacadeImpl().SetRichStatus(2, true, false, "At lunch", DateTime.MaxValue, "", DateTime.MinValue);
            Assert.True(StateBecomes("Bob", RichUserState.Away));

            // Without a signal relation the requester gets 0 and an empty text instead of Bob's
            // state and text.
            Assert.Equal(allowed ? (int)RichUserState.Away : 0, Pm.GetSimpleUserStateWithAuthorization(requester, "202"));
            Assert.Equal(allowed ? "At lunch" : "", Pm.GetFreeStatusText(requester, "Bob"));
            Assert.Equal(allowed, Pm.IsDirectCallAllowedToUser(requester, 2));
            Assert.Equal(allowed, Pm.IsDirectCallAllowedToAddress(requester, "202"));
            // These two lookups take no requester, so they give the text for both values of the
            // theory.
            Assert.Equal("At lunch", Pm.GetUserFreeStatusTextByNameOrNumber("202"));
            Assert.Equal("At lunch", Pm.GetUserFreeStatusTextByUserID(2));
        }

        [Fact]
        public void SiteSubscriptions_NotifyTheWatcherUntilUnsubscribed()
        {
            Login(1, "alice-pc", COMClient);
            Assert.True(StateBecomes("Alice", RichUserState.LoggedOn));
            object disp;
            Pm.GetSiteSubscriptionManager(out disp);
            var ssm = (ISiteSubscriptionManager)disp;
            var byName = new StandInSubscription();
            var byId = new StandInSubscription();
            int type, site, entity;
            // The out values name what was subscribed to; entity 2 is Bob's user id, found from
            // the name "Bob".
            ssm.SubscribeByNameOrNumber2(1, "Bob", byName, 3600, false, false, out type, out site, out entity);
            Assert.Equal(new[] { 0, 1, 2 }, new[] { type, site, entity });
            ssm.SubscribeByUserID2(1, 2, byId, 3600, false, false);

            Login(2, "bob-phone", SIPClient3rdPty);
            // Bob's login reaches both subscriptions, one made by name and one made by user id.
            Assert.True(Wait.Until(() => byName.LastStatus == (int)RichUserState.LoggedOn && byId.LastStatus == (int)RichUserState.LoggedOn));

            ssm.UnSubscribe(byName);
            Assert.True(byName.UnSubscribed);
            Pm.SetSpeakingState2(2, "bob-phone", (int)SimpleUserCallState.ActiveExternal);
            Assert.True(Wait.Until(() => byId.LastStatus == (int)RichUserState.ActiveExternal));
            // The subscription ended before the speaking state change keeps its last status,
            // LoggedOn.
            Assert.Equal((int)RichUserState.LoggedOn, byName.LastStatus);

            ssm.UnSubscribeAll();
            // UnSubscribeAll ends the remaining subscription with the Shutdown reason.
            Assert.Equal((int)EUnsubscribeReasonShutdown, byId.UnSubscribeReason);
        }

        const int EUnsubscribeReasonShutdown = (int)PresentityManagement.EUnsubscribeReason.Shutdown;

        /// <summary>A queued unsubscribe action ends a callback-on-busy subscription; an ActiveInternal state that reaches it later is dropped.</summary>
        [Fact]
        public void UnsubscribeAction_EndsTheSubscription()
        {
            // Context for user 2, opened directly on the manager rather than through the site
            // subscription manager.
            var context = PresentityManagement.PresenceManager.GetPresentitiyManager().GetPresentityContext(Guid.Empty, 2);
            var watcher = new StandInSubscription();
            var subscription = context.EnqueueSubscribe(watcher, 3600, new QualilifiedEntityID(0, 1, QualilifiedEntityType.User), true);

            // The action is queued on the site manager and carried out later, so the test polls
            // for the unsubscribe.
            context.PresentitiySiteManager.AddAction(new PresentityManagement.ActionItems.UnSubscribeAction(context, subscription));
            Assert.True(Wait.Until(() => watcher.UnSubscribed));

            subscription.Notify(RichUserState.ActiveInternal);
            // A notify after the unsubscribe must not reach the watcher's list of notified states.
            Assert.DoesNotContain((int)RichUserState.ActiveInternal, watcher.Notified);
        }

        [Fact]
        public void SubscriptionWithoutSignalRelation_IsRefused()
        {
            object disp;
            Pm.GetSiteSubscriptionManager(out disp);
            var watcher = new StandInSubscription();
            // Carol (3) has no signal relation to Bob (2), so the subscribe throws, and the
            // watcher is still told it was unsubscribed.
            Assert.Throws<COMException>(() => ((ISiteSubscriptionManager)disp).SubscribeByUserID2(3, 2, watcher, 3600, false, false));
            Assert.True(watcher.UnSubscribed);
        }

        [Fact]
        public void RegLessPublications_OfAWebClient_LogInAndMakeBusy()
        {
            var cds = new WCFCDSFacadeImpl();
            // The two publications are sent in turn for the same device: LoggedIn must give
            // LoggedOn, then Speaking must give ActiveInternal.
            foreach (var type in new[] { ERegLessPublicationType.LoggedIn, ERegLessPublicationType.Speaking })
            {
                cds.AddRegLessPublication(new TRegLessPublication
                {
                    UserId = 3, PublicationType = type, PeriodOfValidity = TimeSpan.FromMinutes(5),
                    DeviceName = "browser", DeviceUuId = "web-1", IpAddress = "127.0.0.1", Version = "1", Language = "en", Os = "", OsVersion = ""
                });
                Assert.True(StateBecomes("Carol", type == ERegLessPublicationType.LoggedIn ? RichUserState.LoggedOn : RichUserState.ActiveInternal));
            }
        }

        [Fact]
        public void CreateTestRepository_ReplacesTheUsersWithGeneratedOnes()
        {
            int bytes;
            // Asks for 5 generated users; the reported byte count only has to be above zero.
            Pm.CreateTestRepository(5, out bytes);
            Assert.True(bytes > 0);
            Assert.True(StateBecomes("TestUser5", RichUserState.LoggedOff));
            Assert.True(StateBecomes("1003", RichUserState.LoggedOff));
            // The generated users replace the ones loaded from the store, so "Alice" is no longer
            // known.
            Assert.Throws<COMException>(() => Pm.GetSimpleUserState("Alice"));
        }
    }
}
