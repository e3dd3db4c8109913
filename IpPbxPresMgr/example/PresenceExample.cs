// Example of the telephony server's part (README): it creates the presence manager (COM class
// PresenceManagerImpl), calls Setup and Init with the stand-in IIntersiteSubscriptionManager,
// makes it active, registers devices, sets states and reads them back.
// The configuration store (ConfigDataStoreService) is not running here: this program hosts a small stand-in of
// its presence-manager facade (IWCFPresenceManagerFacade) on loopback HTTP; the setting
// CDSPresenceManagerFacadeAddress in PresenceExample.exe.config points the presence manager at it.
// Without that setting the presence manager calls the named pipe net.pipe://localhost/ConfigDatastore/...
// Build and run (from the repository root):
//   dotnet build IpPbxPresMgr/IpPbxPresMgr.csproj
//   cd IpPbxPresMgr/bin/Debug/net48 && cp ../../../example/PresenceExample.exe.config . &&
//   mcs -out:PresenceExample.exe -r:IpPbxPresMgr.dll -r:IpPbxPresMgrSubs.dll -r:IpPbxCDSSharedServiceLib.dll \
//       -r:SWConfigDataSharedLib.dll -r:System.ServiceModel.dll -r:System.Runtime.Serialization.dll \
//       -r:System.Configuration.dll ../../../example/PresenceExample.cs && mono PresenceExample.exe
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxPresMgr;
using IpPbxPresMgrSubs;

class PresenceExample
{
    const int COMClient = 1, SIPClient3rdPty = 27;     // device types of the telephony server

    static void Main()
    {
        var cds = new ServiceHost(typeof(StandInConfigurationStore));
        cds.AddServiceEndpoint(typeof(IWCFPresenceManagerFacade), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
            System.Configuration.ConfigurationManager.AppSettings["CDSPresenceManagerFacadeAddress"]);
        cds.Open();
        Console.WriteLine("stand-in configuration store: " + cds.Description.Endpoints[0].Address);

        var pm = new PresenceManagerImpl();
        Console.WriteLine("Setup(false) = " + pm.Setup(false));
        var host = new StandInIntersiteSubscriptionManager();
        try
        {
            Console.WriteLine("Init = " + pm.Init(host, true));
        }
        catch (System.Runtime.InteropServices.COMException e)
        {
            // Under Mono each net.tcp service host needs a port of its own: the presence sync
            // facade listens on IntersiteSyncPort (PresenceExample.exe.config), not on 9093.
            Console.WriteLine("Init failed: 0x{0:X8} {1}", e.ErrorCode, e.Message.Split(new[] { " at " }, StringSplitOptions.None)[0]);
        }
        pm.SetActiveState(true);
        Console.WriteLine("SetActiveState(true): users read from the configuration store");

        Show(pm, "before any device");
        long now = DateTime.UtcNow.ToFileTimeUtc();
        pm.RegisterUserDevice(1, "alice-pc", "Alice PC", "127.0.0.1", "127.0.0.1", COMClient, "13.0", "", true, now, "en", "Linux", "", "");
        pm.RegisterUserDevice(2, "bob-phone", "Bob phone", "127.0.0.1", "127.0.0.1", SIPClient3rdPty, "1.0", "", false, now, "en", "", "", "");
        Show(pm, "devices registered");

        // Alice watches Bob (a subscriber with no device loses its subscriptions).
        object disp;
        pm.GetSiteSubscriptionManager(out disp);
        var ssm = (ISiteSubscriptionManager)disp;
        var watcher = new StandInSubscription();
        watcher.StatusNotified += s => Console.WriteLine("  notify to Alice's watcher of Bob: " + (RichUserState)s);
        ssm.SubscribeByUserID2(1, 2, watcher, 3600, true, false);
        Thread.Sleep(300);   // the subscription sends Bob's current state first
        pm.SetSpeakingState2(2, "bob-phone", (int)SimpleUserCallState.ActiveExternal);
        Show(pm, "Bob talks (external call)");
        pm.SetSpeakingState2(2, "bob-phone", (int)SimpleUserCallState.None);
        Show(pm, "Bob idle again");
        // The subscriber facade's net.tcp endpoint opened in Init: ask it over the wire.
        var subscriber = new ChannelFactory<ISubscriberFacade>(new NetTcpBinding(SecurityMode.None),
            "net.tcp://" + Environment.MachineName + ":9093/IpPbxSrv/WCFSubscriberFacadeImpl");
        Console.WriteLine("subscriber facade over net.tcp: IsPresentity(\"202\") = " + subscriber.CreateChannel().IsPresentity("202"));
        subscriber.Abort();
        Console.WriteLine("IsDirectCallAllowedToUser(1,2) = " + pm.IsDirectCallAllowedToUser(1, 2));
        Console.WriteLine("GetFreeStatusText(1,\"Bob\") = '" + pm.GetFreeStatusText(1, "Bob") + "'");
        ssm.UnSubscribe(watcher);
        Thread.Sleep(300);
        Console.WriteLine("watcher unsubscribed: " + watcher.UnSubscribed);
        pm.UnregisterUserDevice(1, "alice-pc");
        Show(pm, "Alice's device gone");
        Thread.Sleep(700);
        pm.Stop();
        Console.WriteLine("Stop done; the configuration store saw: " + string.Join(", ", StandInConfigurationStore.Calls.ToArray()));
        cds.Close();
        Environment.Exit(0);   // under Mono a plain return now and then aborts while unloading (pending pipe accepts)
    }

    static void Show(PresenceManagerImpl pm, string step)
    {
        Thread.Sleep(400);   // device and state changes are queued and batched for 120 ms
        Console.WriteLine(step + ":");
        foreach (string who in new[] { "Alice", "201", "Bob", "202" })
        {
            Console.WriteLine("  {0,-5} state={1,-14} busy={2}", who, (RichUserState)pm.GetSimpleUserState(who),
                pm.GetBusyState(who == "Alice" || who == "201" ? 1 : 2, who == "Alice" || who == "Bob" ? "" : who));
        }
    }
}

/// <summary>Stand-in of the configuration store's presence-manager facade: one site, two users.</summary>
[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
public class StandInConfigurationStore : IWCFPresenceManagerFacade
{
    public static readonly List<string> Calls = new List<string>();
    static void Log(string call) { lock (Calls) Calls.Add(call); }

    public TPresenceConfiguration ReadConfiguration() { Log("ReadConfiguration"); return new Config().Clone(); }
    public void SetMultiplePhonebookStatus(UserPhonebookStatus[] a, UserPhonebookRichStatus[] b) { Log("SetMultiplePhonebookStatus(" + a.Length + ")"); }
    public Version GetVersion() { return new Version(1, 0); }
    public void ReceiveSyncMessage(int iPortID, string SyncMessage, string CallbackAddress) { Log("ReceiveSyncMessage"); }
    public void UpdateCallbackAddress(int portId, string callbackAddress) { Log("UpdateCallbackAddress"); }
    public void SetIpPbxSrvRunningState(bool bIsRunning) { Log("SetIpPbxSrvRunningState(" + bIsRunning + ")"); }
    public void OnActivate(bool bIsMaster) { Log("OnActivate(" + bIsMaster + ")"); }
    public void OnDeactivate() { Log("OnDeactivate"); }
    public void UpdateActiveCallList(TActiveCall[] a, int[] b) { Log("UpdateActiveCallList"); }
    public void AddUserDevice(string sSessionID, TUserDevice d) { Log("AddUserDevice(" + sSessionID + ")"); }
    public void RemoveUserDevice(int iUserID, string sIpAddress, string sSessionID) { Log("RemoveUserDevice(" + sSessionID + ")"); }
    public void AddTrunkDevice(string sSessionID, TTrunkDevice d) { Log("AddTrunkDevice"); }
    public void RemoveTrunkDevice(int iTrunkID, string sIpAddress, string sSessionID) { Log("RemoveTrunkDevice"); }
    public void AnnounceUserPresenceDataChange(int iUserId) { Log("AnnounceUserPresenceDataChange"); }
    public void Ping() { }
    public void ResetDeviceLists() { Log("ResetDeviceLists"); }
    public void ReceiveAvatarBitmapsMessage(int iPortID, TAvatarBitmap[] bitmaps) { Log("ReceiveAvatarBitmapsMessage"); }

    class Config : TPresenceConfiguration
    {
        public Config()
        {
            m_iLocalSiteID = 1;
            m_colSiteList = new List<TIpPbxSite> { new Site().Clone() };
            m_colUserList = new List<TUser> { new User(1, "Alice", "201").Clone(), new User(2, "Bob", "202").Clone() };
            m_colGroupList = new List<TGroup>();
            m_colSignalRelationList = new List<TSignalRelation>();
            m_colTrunks = new List<TTrunk>();
            m_lcRoutings = new List<TRouting>();
        }
    }
    class Site : TPresenceConfiguration.TIpPbxSite
    {
        public Site() { m_iSiteID = 1; m_gSiteID = new Guid("11111111-2222-3333-4444-555555555555"); m_sSipRealm = "example.local"; m_sServerHost = "localhost"; m_sStandbyServerHost = ""; }
    }
    class User : TPresenceConfiguration.TUser
    {
        public User(int id, string name, string number)
        {
            m_iSiteID = 1; m_iUserID = id; m_sName = name; m_asNumbers = new[] { number }; m_asFaxNumbers = new string[0];
            m_iLoginDeviceType = (int)(LoginDeviceType.LoginDeviceTypeCOMClient | LoginDeviceType.LoginDeviceTypeSIP);
            m_sAwayText = ""; m_sAppointmentText = ""; m_sForwNum = "";
            m_dAwayExpirationDate = DateTime.MaxValue; m_dAppointmentExpirationDate = DateTime.MaxValue;
        }
    }
}

/// <summary>Client side of the presence manager's subscriber facade (request part only).</summary>
[ServiceContract(Name = "ISubscriberFacade", ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
public interface ISubscriberFacade
{
    [OperationContract] bool IsPresentity(string number);
}
