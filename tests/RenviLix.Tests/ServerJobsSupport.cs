// Test helpers of the server jobs: the trace lines the code prints, the store's database
// pointed at this machine, private members reached as the host's own code reaches them, and a presence
// manager facade (IpPbxCDSSharedServiceLib's IWCFCDSFacade) on loopback net.tcp that records what the store sends it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;

namespace RenviLix.Tests
{
    /// <summary>What the code traces (STrace writes to the trace listeners).</summary>
    sealed class TraceLines : TraceListener
    {
        static readonly TraceLines Instance = new TraceLines();
        readonly StringBuilder text = new StringBuilder();

        static TraceLines()
        {
            Trace.Listeners.Add(Instance);
            Trace.AutoFlush = true;
        }

        public static void Start() { }

        /// <summary>True once a line holding every part has been traced (waits up to the given time).</summary>
        public static bool Wait(TimeSpan timeout, params string[] parts)
        {
            var until = DateTime.UtcNow + timeout;
            do
            {
                lock (Instance.text)
                {
                    if (Instance.text.ToString().Split('\n').Any(line => parts.All(line.Contains)))
                        return true;
                }
                Thread.Sleep(50);
            } while (DateTime.UtcNow < until);
            return false;
        }

        public override void Write(string message) { lock (text) text.Append(message); }
        public override void WriteLine(string message) { lock (text) text.Append(message).Append('\n'); }
    }

    /// <summary>
    /// The store's databases as its setup leaves them, at an address of this machine where no SQL Server
    /// answers: every data manager gets as far as opening its connection.
    /// </summary>
    static class StoreDatabase
    {
        public static readonly string ConnectionString = "Data Source=tcp:127.0.0.1," + TestPorts.Free() + ";Initial Catalog=IpPbx;User ID=sa;Password=none;Connect Timeout=2";

        public static void AtThisMachine()
        {
            TraceLines.Start();
            LanvaNex.Config.DBConfig.setDBConnectionString(ConnectionString);
            LanvaNex.Config.DBConfig.setReportDBConnectionString(ConnectionString);
            IpPbx.Configuration.Controller.Common.ConnectionManager.SetConnectionString(ConnectionString);
        }

        /// <summary>Runs the code and asserts that it ends where it opens its SQL connection (at this machine's address).</summary>
        public static void StopsAtSql(Action code)
        {
            Exception e = Xunit.Record.Exception(code);
            Xunit.Assert.NotNull(e);
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is System.Data.SqlClient.SqlException || inner.Message.Contains("SNI_ERROR"))
                    return;
            }
            Xunit.Assert.Fail("ended elsewhere: " + e);
        }
    }

    /// <summary>Members the code keeps private, reached by name.</summary>
    static class Private
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethods(All).Single(m => m.Name == method && m.GetParameters().Length == args.Length)
                    .Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(field, All).GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string field, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(field, All).SetValue(target is Type ? null : target, value);
        }
    }

    /// <summary>
    /// The presence manager's facade for the store (IpPbxCDSSharedServiceLib's contract, as IpPbxPresMgr serves it) on loopback net.tcp,
    /// at the address the store's PresMgrCDSFacadeAddress setting then names. It records each call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    sealed class PresenceManagerFacade : IWCFCDSFacade, IDisposable
    {
        public static readonly string Address = "net.tcp://127.0.0.1:" + TestPorts.Free() + "/IpPbxSrv/WCFCDSFacadeImpl";
        public readonly BlockingCollection<string> Calls = new BlockingCollection<string>();
        public readonly BlockingCollection<string> SyncMessages = new BlockingCollection<string>();
        readonly ServiceHost host;
        readonly string previousAddress;

        public PresenceManagerFacade()
        {
            host = new ServiceHost(this);
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 134217728 };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            host.AddServiceEndpoint(typeof(IWCFCDSFacade), binding, Address);
            ServerJobs.OnOwnThread(host.Open);
            previousAddress = RenviLix.Properties.Settings.Default.PresMgrCDSFacadeAddress;
            RenviLix.Properties.Settings.Default["PresMgrCDSFacadeAddress"] = Address;
        }

        /// <summary>The next recorded call, or null when none comes within 10 s.</summary>
        public string Next()
        {
            return Calls.TryTake(out string call, TimeSpan.FromSeconds(10)) ? call : null;
        }

        public void Dispose()
        {
            RenviLix.Properties.Settings.Default["PresMgrCDSFacadeAddress"] = previousAddress;
            ServerJobs.OnOwnThread(host.Close);
        }

        void Record(string call) { Calls.Add(call); }

        public void BroadcastSyncMessage(TSyncMessageReceiver[] aReceivers, string msg)
        {
            Record("BroadcastSyncMessage " + string.Join(",", aReceivers.Select(r => r.sRemoteServer)));
            SyncMessages.Add(msg);
        }
        public void UpdateRoutingConfig(TPresenceConfiguration.TRouting[] acRoutings) { Record("UpdateRoutingConfig " + acRoutings.Length); }
        public void SendAllUserIntersiteStatusOnAllTrunks() { Record("SendAllUserIntersiteStatusOnAllTrunks"); }
        public void SendUserBitmapsOnTrunks(TAvatarBitmap[] bitmaps) { Record("SendUserBitmapsOnTrunks " + bitmaps.Length); }
        public void SetRichStatus(int iUserID, bool bIsAway, bool bDoNotDisturb, string sAwayText, DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
        {
            Record($"SetRichStatus {iUserID} away:{bIsAway} dnd:{bDoNotDisturb} '{sAwayText}' '{sAppointmentText}'");
        }
        public void SetDetectedAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway) { Record($"SetDetectedAwayStatus {iUserID} {sDeviceSessionID} {bIsAway}"); }
        public void RegisterMobileDevice(int userID, string deviceName, string deviceSessionId, string ipAddress, string privateIPAddress, long loginTime, string version, string language, string os, string osVersion)
        {
            Record($"RegisterMobileDevice {userID} {deviceSessionId}");
        }
        public void UnregisterMobileDevice(int userId, string deviceSessionId) { Record($"UnregisterMobileDevice {userId} {deviceSessionId}"); }
        public void UnregisterAllMobileDevices(int userId) { Record($"UnregisterAllMobileDevices {userId}"); }
        public void ReloadUserAndTrunks() { Record("ReloadUserAndTrunks"); }
        public void UpdateUserGroupSignallingConfig(TPresenceConfiguration cConfig) { Record("UpdateUserGroupSignallingConfig"); }
        public void SetNumberAvailableStatus(int iUserID, string sDeviceSessionID, TNumberStatus[] acNumbers, bool bResetAllOldStatusInformation, int iSecondsToLife)
        {
            Record($"SetNumberAvailableStatus {iUserID} {sDeviceSessionID} {string.Join(",", acNumbers.Select(n => n.sNumber + "=" + n.eStatus))} reset:{bResetAllOldStatusInformation}");
        }
        public void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable) { Record($"SetDeviceStateAvailable {iUserID} {sSessionID} {bAvailable}"); }
        public void SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool value) { Record($"SetBusyLineInfo {iUserID} {sDeviceSessionID} {value}"); }
        public void UpdateTrunkConfig(TPresenceConfiguration.TTrunk[] aTrunks) { Record("UpdateTrunkConfig " + aTrunks.Length); }
        public void UpdateSingleUserConfig(QualilifiedEntityID cEntityID, int eLoginDeviceType, bool bFwdToVoiceMail, bool bFwdToNum, string sFwdNum)
        {
            Record($"UpdateSingleUserConfig {cEntityID} device:{eLoginDeviceType} voicemail:{bFwdToVoiceMail} number:{bFwdToNum} '{sFwdNum}'");
        }
        public void AddRegLessPublication(TRegLessPublication publication) { Record("AddRegLessPublication"); }
    }
}

namespace RenviLix.Tests
{
    /// <summary>The server-job tests share process-wide state (settings, managers, loopback ports): one after the other.</summary>
    [Xunit.CollectionDefinition(Collection)]
    public class ServerJobs
    {
        public const string Collection = "Server jobs";

        /// <summary>
        /// Runs WCF hosting and calls on a thread of their own. Under Mono a thread that opens a ServiceHost or
        /// calls through a channel is left with an ambient transaction (completed once the host or channel
        /// closes), and every later SqlConnection.Open on that thread fails with "The current TransactionScope
        /// is already complete": the test's own thread stays clean for the code that goes on to its SQL.
        /// </summary>
        public static void OnOwnThread(System.Action action)
        {
            System.Exception failure = null;
            var thread = new System.Threading.Thread(() =>
            {
                try { action(); }
                catch (System.Exception e) { failure = e; }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }
}
