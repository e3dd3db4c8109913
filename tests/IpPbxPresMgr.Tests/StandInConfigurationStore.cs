// Stands in for the configuration store (ConfigDataStoreService hosting RenviLix) as the presence manager reaches it: its presence-manager facade.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;

namespace IpPbxPresMgr.Tests
{
    /// <summary>
    /// The configuration store's presence-manager facade, hosted on loopback HTTP at the address
    /// App.config gives the presence manager. One site (1) with Alice 201, Bob 202, Carol 203; Bob
    /// signals his status to Alice; trunk 7 "TrunkToSite2" carries presence to site 2.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class StandInConfigurationStore : IWCFPresenceManagerFacade
    {
        /// <summary>
        /// Site1 and Site2 are the GUIDs of the two sites built in Config.
        /// </summary>
        public static readonly Guid Site1 = new Guid("11111111-0000-0000-0000-000000000001");
        public static readonly Guid Site2 = new Guid("11111111-0000-0000-0000-000000000002");
        /// <summary>
        /// Read and written only under the ms_Calls lock, which also guards the call log.
        /// </summary>
        private static ServiceHost ms_Host;
        /// <summary>
        /// One entry per logged call: the method name, then its main arguments separated by spaces,
        /// as WaitForCall matches them.
        /// </summary>
        private static readonly List<string> ms_Calls = new List<string>();

        /// <summary>
        /// Calling it more than once does nothing after the first time. InstanceContextMode.Single
        /// requires the instance to be passed in, so every request reaches this one object and its
        /// static log.
        /// </summary>
        public static void EnsureRunning()
        {
            lock (ms_Calls)
            {
                if (ms_Host != null) return;
                ms_Host = new ServiceHost(new StandInConfigurationStore());
                // Plain HTTP: the presence manager opens a client per call and leaves some open,
                // which Mono's net.tcp sessions do not always survive.
                ms_Host.AddServiceEndpoint(typeof(IWCFPresenceManagerFacade), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
                    System.Configuration.ConfigurationManager.AppSettings["CDSPresenceManagerFacadeAddress"]);
                ms_Host.Open();
            }
        }

        /// <summary>
        /// Abort ends the host without waiting for open client sessions, and clearing the field
        /// lets EnsureRunning open a new one.
        /// </summary>
        public static void Stop()
        {
            lock (ms_Calls)
            {
                if (ms_Host != null) ms_Host.Abort();
                ms_Host = null;
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while service threads
        /// keep logging.
        /// </summary>
        public static string[] Calls { get { lock (ms_Calls) return ms_Calls.ToArray(); } }

        public static void ClearCalls() { lock (ms_Calls) ms_Calls.Clear(); }

        /// <summary>Waits up to 5 s for a call starting with <paramref name="prefix"/>.</summary>
        public static bool WaitForCall(string prefix)
        {
            // The prefix is matched ordinally, e.g. "AddUserDevice " plus the session GUID matches
            // that device's registration.
            return Wait.Until(() => Calls.Any(c => c.StartsWith(prefix, StringComparison.Ordinal)));
        }

        static void Log(string call) { lock (ms_Calls) ms_Calls.Add(call); }

        /// <summary>
        /// A new Config is built for each read, so every reload gets the same three users, whatever
        /// happened before.
        /// </summary>
        public TPresenceConfiguration ReadConfiguration() { Log("ReadConfiguration"); return new Config().Clone(); }
        /// <summary>
        /// Logged as comma-separated userId=status pairs.
        /// </summary>
        public void SetMultiplePhonebookStatus(UserPhonebookStatus[] a, UserPhonebookRichStatus[] b) { Log("SetMultiplePhonebookStatus " + string.Join(",", a.Select(s => s.iUserID + "=" + s.eStatus))); }
        public Version GetVersion() { return new Version(1, 0); }
        public void ReceiveSyncMessage(int iPortID, string SyncMessage, string CallbackAddress) { Log("ReceiveSyncMessage " + iPortID + " " + SyncMessage); }
        public void UpdateCallbackAddress(int portId, string callbackAddress) { Log("UpdateCallbackAddress " + portId + " " + callbackAddress); }
        public void SetIpPbxSrvRunningState(bool bIsRunning) { Log("SetIpPbxSrvRunningState " + bIsRunning); }
        public void OnActivate(bool bIsMaster) { Log("OnActivate " + bIsMaster); }
        public void OnDeactivate() { Log("OnDeactivate"); }
        public void UpdateActiveCallList(TActiveCall[] a, int[] b) { Log("UpdateActiveCallList"); }
        public void AddUserDevice(string sSessionID, TUserDevice d) { Log("AddUserDevice " + sSessionID); }
        public void RemoveUserDevice(int iUserID, string sIpAddress, string sSessionID) { Log("RemoveUserDevice " + sSessionID); }
        public void AddTrunkDevice(string sSessionID, TTrunkDevice d) { Log("AddTrunkDevice " + sSessionID + " " + d.m_iTrunkID); }
        public void RemoveTrunkDevice(int iTrunkID, string sIpAddress, string sSessionID) { Log("RemoveTrunkDevice " + sSessionID + " " + iTrunkID); }
        public void AnnounceUserPresenceDataChange(int iUserId) { Log("AnnounceUserPresenceDataChange " + iUserId); }
        /// <summary>
        /// GetVersion and Ping are not logged, so they never show up in the recorded calls.
        /// </summary>
        public void Ping() { }
        public void ResetDeviceLists() { Log("ResetDeviceLists"); }
        public void ReceiveAvatarBitmapsMessage(int iPortID, TAvatarBitmap[] bitmaps) { Log("ReceiveAvatarBitmapsMessage " + iPortID); }

        /// <summary>
        /// Site 1 is the local site; trunk 7 routes to site 2; the one signal relation sends Bob's
        /// status to Alice.
        /// </summary>
        class Config : TPresenceConfiguration
        {
            public Config()
            {
                m_iLocalSiteID = 1;
                m_colSiteList = new List<TIpPbxSite> { new Site(1, Site1, "localhost").Clone(), new Site(2, Site2, "127.0.0.2").Clone() };
                m_colUserList = new List<TUser> { new User(1, "Alice", "201").Clone(), new User(2, "Bob", "202").Clone(), new User(3, "Carol", "203").Clone() };
                m_colGroupList = new List<TGroup>();
                m_colSignalRelationList = new List<TSignalRelation> { new Relation(2, 1).Clone() };
                m_colTrunks = new List<TTrunk> { new Trunk(7, "TrunkToSite2").Clone() };
                // The route to site 2 goes out of site 1 over port 7, the trunk above, with a hop
                // count of 1.
                m_lcRoutings = new List<TRouting> { new Routing(2, 7).Clone() };
            }
        }

        class Site : TPresenceConfiguration.TIpPbxSite
        {
            /// <summary>
            /// The SIP realm is built from the id, e.g. site 1 gets "site1.local"; there is no
            /// standby host.
            /// </summary>
            public Site(int id, Guid guid, string host) { m_iSiteID = id; m_gSiteID = guid; m_sSipRealm = "site" + id + ".local"; m_sServerHost = host; m_sStandbyServerHost = ""; }
        }

        class User : TPresenceConfiguration.TUser
        {
            public User(int id, string name, string number)
            {
                m_iSiteID = 1; m_iUserID = id; m_sName = name; m_asNumbers = new[] { number }; m_asFaxNumbers = new string[0];
                // The three login types are combined as flags, so each user can log in from a COM
                // client, a SIP device or a registration-less application, as the tests do.
                m_iLoginDeviceType = (int)(LoginDeviceType.LoginDeviceTypeCOMClient | LoginDeviceType.LoginDeviceTypeSIP | LoginDeviceType.RegLessApplication);
                m_sAwayText = ""; m_sAppointmentText = ""; m_sForwNum = "";
                // Expiration dates of DateTime.MaxValue mean the away and appointment texts never
                // expire.
                m_dAwayExpirationDate = DateTime.MaxValue; m_dAppointmentExpirationDate = DateTime.MaxValue;
            }
        }

        /// <summary>The sender's Status goes to the receiver.</summary>
        class Relation : TPresenceConfiguration.TSignalRelation
        {
            public Relation(int sender, int receiver)
            {
                // The relation id is always 1, and both ends are on site 1.
                m_iASigRelID = 1; m_iSourceSiteID = 1; m_iDestinationSiteID = 1;
                m_iSourceItemID = sender; m_iDestinationItemID = receiver; m_iSignalType = (int)SignalType.Status;
            }
        }

        class Trunk : TPresenceConfiguration.TTrunk
        {
            public Trunk(int port, string name) { m_iPortID = port; m_sName = name; m_sRemoteMaster = "127.0.0.2"; m_sRemoteStandby = ""; m_bUseForPresenceData = true; m_bUseUpdateBitmaps = true; }
        }

        class Routing : TPresenceConfiguration.TRouting
        {
            public Routing(int destinationSite, int port) { m_iDestinationSiteID = destinationSite; m_iRoutingSiteID = 1; m_iRoutingPortID = port; m_iHopCount = 1; m_sCallbackIpAddress = ""; }
        }
    }

    static class Wait
    {
        /// <summary>Polls <paramref name="condition"/> for up to 5 s (the presence manager batches its work).</summary>
        public static bool Until(Func<bool> condition)
        {
            // 100 tries 50 ms apart come to about 5 s. The last check after the loop means a
            // condition that becomes true right at the end still counts.
            for (int i = 0; i < 100; i++)
            {
                if (condition()) return true;
                Thread.Sleep(50);
            }
            return condition();
        }
    }
}
