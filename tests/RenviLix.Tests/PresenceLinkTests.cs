/*
 * Checks that PresMgrAPIManager forwards queued actions to a loopback presence-manager facade in
 * the order they were added. It also checks that actions queued while the PBX server is reported
 * stopped are dropped, and later ones are forwarded again. PresenceManagerFacade records each call
 * it receives as one text line, which Next() returns in arrival order.
 */
using System;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using RenviLix.PresMgr;
using RenviLix.Server.PresMgrManager;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>The presence link: PresMgrAPIManager feeding the presence manager's facade over loopback net.tcp.</summary>
    [Collection(ServerJobs.Collection)]
    public class PresenceLinkTests
    {
        [Fact]
        public void ReloadOfUsersAndTrunksAndTheDeviceStatesReachThePresenceManagerInTheirOrder()
        {
            using (var presMgr = new PresenceManagerFacade())
            {
                // Clears the down state first, so the actions below are forwarded rather than
                // dropped.
                PresMgrAPIManager.SetPresMgrDown(false);
                PresMgrAPIManager.Start();

                // as ConfigDataStoreService does once the PBX server runs, then what the facades hand on from the devices
                PresMgrAPIManager.ReloadUserAndTrunks();
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetNumberState(7, "dev-1",
                    new[] { new TNumberStatus { sNumber = "201", eStatus = ENumberStatus.Busy } }, true));
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetPersistentRichPresenceInformationAction(7, true, false, "lunch",
                    DateTime.UtcNow.AddHours(1), "meeting", DateTime.UtcNow.AddHours(2)));
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetBusyLineInfo(7, "dev-1", true));
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetDeviceStateAvailable(7, "dev-1", false));
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetDetectedDeviceAwayStatusAction(7, "dev-1", true));

                // The reload is queued before the actions, so it must arrive first.
                Assert.Equal("ReloadUserAndTrunks", presMgr.Next());
                Assert.Equal("SetNumberAvailableStatus 7 dev-1 201=Busy reset:True", presMgr.Next());
                // The recorded line holds the flags and both texts but not the times.
                Assert.Equal("SetRichStatus 7 away:True dnd:False 'lunch' 'meeting'", presMgr.Next());
                Assert.Equal("SetBusyLineInfo 7 dev-1 True", presMgr.Next());
                Assert.Equal("SetDeviceStateAvailable 7 dev-1 False", presMgr.Next());
                Assert.Equal("SetDetectedAwayStatus 7 dev-1 True", presMgr.Next());
            }
        }

        [Fact]
        public void StatesGivenWhileThePbxServerIsStoppedAreDroppedAndSentAgainOnceItRuns()
        {
            StoreDatabase.AtThisMachine();
            using (var presMgr = new PresenceManagerFacade())
            {
                PresMgrAPIManager.Start();
                // The store's facade relays the PBX server's running state to PresMgrAPIManager's
                // down state.
                var store = new WCFPresenceManagerFacadeImpl();

                // the presence manager reports the PBX server's state to the store
                store.SetIpPbxSrvRunningState(false);
                // Added while the server is reported stopped, so it is dropped: the first call the
                // facade sees is the one with False.
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetBusyLineInfo(8, "dev-2", true));
                store.SetIpPbxSrvRunningState(true);
                PresMgrAPIManager.AddAction(new PresMgrAPIManager.SetBusyLineInfo(8, "dev-2", false));

                Assert.Equal("SetBusyLineInfo 8 dev-2 False", presMgr.Next());
                // Reporting the server running clears the down state again.
                Assert.False(PresMgrAPIManager.IsPresMgrDown);
            }
        }
    }
}
