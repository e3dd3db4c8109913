/*
 * Hosts each presence manager facade on a free loopback net.tcp port and drives it from a client.
 * The tests check results, callbacks, faults and the calls that reach StandInConfigurationStore.
 * Host picks the port, opens a ServiceHost with SCustomBehavior on the endpoint and returns the
 * URL. Each test closes the host in finally, so a failing assert still frees the port. The
 * subscriber test talks through ISubscriberFacadeClient, with Watcher receiving the callbacks; the
 * sync facade tests go through ConnectionFactory.GetRemoteSyncFacade.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.PresMgr;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using IpPbxPresMgr.WCFFacades;
using Xunit;

namespace IpPbxPresMgr.Tests
{
    /// <summary>Client side of the subscriber facade (its contract and callback are internal to IpPbxPresMgr).</summary>
    [ServiceContract(Name = "ISubscriberFacade", ProtectionLevel = ProtectionLevel.None, CallbackContract = typeof(INotifyCallback))]
    public interface ISubscriberFacadeClient
    {
        /// <summary>
        /// WCF matches operations by contract Name and operation name, so these must stay identical
        /// to the service's own contract for calls to reach it.
        /// </summary>
        [OperationContract] void SubscribeForUserState(QualilifiedEntityID entityID);
        [OperationContract] void TestRegisterDevice(int userId, string deviceSessionId, int deviceType);
        [OperationContract] bool IsPresentity(string number);
        [OperationContract] void Reset();
    }

    /// <summary>
    /// OnNotify is one-way, so the server does not wait for the client, and a notification can
    /// arrive after the call that caused it has returned; hence Wait.Until in the test.
    /// </summary>
    public interface INotifyCallback
    {
        [OperationContract(IsOneWay = true)] void OnNotify(QualilifiedEntityID entityID, string strNotiyMessage);
    }

    public class Watcher : INotifyCallback
    {
        /// <summary>
        /// A concurrent queue, because callbacks run on WCF threads while the test thread polls;
        /// each entry reads entity ID, '=', message, e.g. "2=LoggedOn".
        /// </summary>
        public readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();
        public void OnNotify(QualilifiedEntityID entityID, string message) { Messages.Enqueue(entityID.iEntityID + "=" + message); }
    }

    /// <summary>
    /// The facades the presence manager hosts, each on its own loopback net.tcp port (under Mono a
    /// port carries one service host; named pipes open but carry no calls).
    /// </summary>
    public class WcfFacadeTests : PresenceTestBase
    {
        static string Host(Type service, Type contract, out ServiceHost host)
        {
            // Binding to port 0 makes the OS pick a free port; the listener is stopped at once so
            // the service host can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = string.Format("net.tcp://127.0.0.1:{0}/IpPbxSrv/{1}", port, service.Name);
            host = new ServiceHost(service);
            // No security on either side of the binding; the behaviour is added before Open,
            // because endpoint behaviours are applied when the host opens.
            host.AddServiceEndpoint(contract, new NetTcpBinding(SecurityMode.None), url).Behaviors.Add(new SCustomBehavior());
            host.Open();
            return url;
        }

        [Fact]
        public void SubscriberFacade_NotifiesTheWatcherOverItsCallback()
        {
            ServiceHost host;
            string url = Host(typeof(WCFSubscriberFacadeImpl), typeof(WCFFacades.interfaces.ISubscriberFacade), out host);
            var watcher = new Watcher();
            var factory = new DuplexChannelFactory<ISubscriberFacadeClient>(new InstanceContext(watcher), new NetTcpBinding(SecurityMode.None), url);
            try
            {
                var client = factory.CreateChannel();
                // The facade answers from the presence data PresenceTestBase sets up: "202" counts
                // as a presentity and "999" does not.
                Assert.True(client.IsPresentity("202"));
                Assert.False(client.IsPresentity("999"));
                // Subscribing for user 2 and then registering a device for that user makes the
                // manager report the user as logged on, which reaches the watcher as "2=LoggedOn".
                client.SubscribeForUserState(new QualilifiedEntityID(1, 2, QualilifiedEntityType.User));
                client.TestRegisterDevice(2, "bob-test", SIPClient3rdPty);
                Assert.True(Wait.Until(() => watcher.Messages.Contains("2=LoggedOn")));
                // After Reset, subscribing for an entity comes back to the client as a
                // FaultException rather than doing nothing.
                client.Reset();
                Assert.Throws<FaultException>(() => client.SubscribeForUserState(new QualilifiedEntityID(1, 99, QualilifiedEntityType.User)));
            }
            finally
            {
                // Abort rather than Close, so teardown neither blocks nor throws on a channel that
                // has already carried a fault.
                factory.Abort();
                host.Close();
            }
        }

        [Fact]
        public void PresenceSyncFacade_TakesMessagesFromAnotherSite()
        {
            ServiceHost host;
            string url = Host(typeof(WCFPresenceSyncFacadeImpl), typeof(IWCFPresenceSyncFacade), out host);
            try
            {
                using (var remote = ConnectionFactory.GetRemoteSyncFacade(url))
                {
                    Version file;
                    // The reported version must be the assembly version of the facade
                    // implementation; the file version comes back through the out parameter and is
                    // not checked.
                    Assert.Equal(typeof(WCFPresenceSyncFacadeImpl).Assembly.GetName().Version, remote.GetPresMgrVersion(out file));
                    // A known trunk name is accepted, while an unknown one faults; the accepted
                    // message reaches the store as ReceiveSyncMessage with the trunk's ID, 7.
                    remote.IntersiteSyncMessage("TrunkToSite2", "hello");
                    Assert.Throws<FaultException>(() => remote.IntersiteSyncMessage("NoSuchTrunk", "hello"));
                }
                // WaitForCall polls, since the store may record the message after the call has
                // returned.
                Assert.True(StandInConfigurationStore.WaitForCall("ReceiveSyncMessage 7 hello"));

                // The configuration store's broadcast goes out through the sync queue to the
                // receiver's address and comes back in on the trunk of the same name.
                new WCFCDSFacadeImpl().BroadcastSyncMessage(new[] { new TSyncMessageReceiver(url, 7, true, true, 1, false, null) }, "broadcast");
                // The 7 given to TSyncMessageReceiver matches the trunk ID in the expected call,
                // so this proves the full round trip back in.
                Assert.True(StandInConfigurationStore.WaitForCall("ReceiveSyncMessage 7 broadcast"));
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void PresenceSyncFacade_TakesUserStatusOfAnotherSite_AndDropsLoops()
        {
            ServiceHost host;
            string url = Host(typeof(WCFPresenceSyncFacadeImpl), typeof(IWCFPresenceSyncFacade), out host);
            try
            {
                using (var remote = ConnectionFactory.GetRemoteSyncFacade(url))
                {
                    var looped = new[] { new TRichUserStatus { gSiteID = StandInConfigurationStore.Site2, iUserID = 5, eStatus = RichUserState.Away, cDateTime = DateTime.UtcNow } };
                    // This route already holds Site1 as well as the sender Site2, so the message
                    // has come back around and is dropped, even though it carries a status.
                    remote.IntersiteUserStatus2(new[] { StandInConfigurationStore.Site2, StandInConfigurationStore.Site1 }, "TrunkToSite2", looped);
                    // This route holds only Site2, and the status array is empty; being accepted
                    // is still enough to update the callback address.
                    remote.IntersiteUserStatus2(new[] { StandInConfigurationStore.Site2 }, "TrunkToSite2", new TRichUserStatus[0]);
                }
                // Only the second message is taken: it names this site's callback address (header).
                Assert.True(StandInConfigurationStore.WaitForCall("UpdateCallbackAddress 7 127.0.0.1"));
                // Exactly one UpdateCallbackAddress call shows the looped message left no trace;
                // the wait above would pass for either message on its own.
                Assert.Single(StandInConfigurationStore.Calls, c => c.StartsWith("UpdateCallbackAddress", StringComparison.Ordinal));
            }
            finally
            {
                host.Close();
            }
        }
    }
}
