using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.ServiceModel;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel.Channels;
using System.Threading;
using IpPbxCDSSharedServiceLib.Services;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server.PhonebookManager;
using RenviLix.WebServices;
using RenviLix.WebSockets;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// The change manager, the user notify queue and the push endpoint started as ConfigDataStoreService starts them, and
    /// the callback facade hosted by IpPbxCDSSharedServiceLib's WCFHosting on loopback. ConfigDataStoreService hosts the facade with Windows,
    /// user-name and token security, which Mono's WCF can't open; the endpoint without security opens.
    /// There is no SQL Server: the connection string points at a loopback port nothing listens on, so
    /// ChangeManager.Start ends at its first SQL call (the profile files' SetMissingOrigin), after it
    /// set up the subscriptions and the queue worker; what Start runs after that call is run here.
    /// </summary>
    public sealed class ChangeNotificationFixture : IDisposable
    {
        static readonly int MexPort = TestPorts.Free();
        static readonly int NoDatabasePort = TestPorts.Free();

        int callbackPort;
        public string Address => "net.tcp://127.0.0.1:" + callbackPort + "/ConfigDatastore/CCallbackFacadeImpl";
        public Exception StartFailure { get; }
        public TraceRecorder Trace { get; }
        WCFHosting hosting;

        public ChangeNotificationFixture()
        {
            Trace = TraceRecorder.Attach();
            DBConfig.setDBConnectionString("Data Source=127.0.0.1," + NoDatabasePort + ";Initial Catalog=IpPbx;User ID=cds;Password=cds;Connect Timeout=2");
            try
            {
                ChangeManager.Start();
            }
            catch (Exception ex)
            {
                StartFailure = ex;
                UserNotifyQueue.Start();
            }
            PushNotificationEndpoint.Start();
            Host();
        }

        void Host()
        {
            var callbacks = new WCFHosting.ServiceBindConfig(typeof(CCallbackFacadeImpl), typeof(ICallbackFacade), false, true, false, WCFHosting.tTcpCallbackReceiveTimeout)
            {
                AuthentificationType = WCFHosting.AuthentificationType.None,
                MachineName = "127.0.0.1"
            };
            callbackPort = TestPorts.Free();
            hosting = new WCFHosting(new[] { callbacks }, "ConfigDatastore", callbackPort, MexPort);
            hosting.Start(false);
        }

        /// <summary>
        /// A client connected to the facade. Now and then (seen in the whole test run only) Mono's listener
        /// accepts a connection and never reads it, so the client's open waits for ever: the facade is then
        /// opened anew for a second try.
        /// </summary>
        public ChangeClient Connect()
        {
            for (int attempt = 0; ; attempt++)
            {
                var client = new ChangeClient(Address);
                if (client.Open(TimeSpan.FromSeconds(10)))
                {
                    return client;
                }
                client.Drop();
                Assert.True(attempt == 0, "the callback facade answers no client");
                RestartHost();
            }
        }

        /// <summary>
        /// Opens the facade anew (at another port): after a client cut its duplex connection, Mono's listener
        /// may answer no further client (a new client's open waits for ever).
        /// </summary>
        public void RestartHost()
        {
            hosting.Stop();
            Host();
        }

        public void Dispose()
        {
            hosting.Stop();
            ChangeManager.Stop();
            PushNotificationEndpoint.Stop();
        }
    }

    [CollectionDefinition("ChangeNotification")]
    public class ChangeNotificationCollection : ICollectionFixture<ChangeNotificationFixture>
    {
    }

    /// <summary>The callback contract as a subscribing client declares it (RenviLix's ICDSFacadeCallback is internal).</summary>
    [ServiceContract(Name = "ICDSFacadeCallback")]
    public interface IChangeNotificationCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnNotifyChanged(TChangeInfo info, List<string> ModifiedProperties);

        [OperationContract(IsOneWay = true)]
        void OnNotifyUserStaticChanged(TChangeInfo info, TUserStatic config);

        [OperationContract(IsOneWay = true)]
        void OnNotifyInternalNumberChanged(TChangeInfo info, TInternalNumber config);

        [OperationContract(IsOneWay = true)]
        void OnNotifyLocationEntryChanged(TChangeInfo info, TLocation config);

        /// <summary>Every other notice the server sends.</summary>
        [OperationContract(IsOneWay = true, Action = "*")]
        void OnOtherNotice(Message message);
    }

    [ServiceContract(Name = "ICallbackFacade", CallbackContract = typeof(IChangeNotificationCallback))]
    public interface IChangeSubscriptionFacade
    {
        [OperationContract]
        Guid Subscribe(Guid SubscriberID, SubscriptionType Type, int ID);

        [OperationContract]
        Guid UserSubscribe(int userID, Guid subscriberID, SubscriptionType type, int id);

        [OperationContract]
        void UnSubscribe(SubscriptionType Type, Guid gID);

        [OperationContract]
        void UnSubscribeAll(Guid SubscriberID);
    }

    public sealed class Notice
    {
        public string Operation;
        public TChangeInfo Info;
        public object Config;
    }

    /// <summary>A client of the callback facade over net.tcp that keeps the notices it gets.</summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class ChangeClient : IChangeNotificationCallback, IDisposable
    {
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        readonly BlockingCollection<Notice> notices = new BlockingCollection<Notice>();
        readonly DuplexChannelFactory<IChangeSubscriptionFacade> factory;

        public ChangeClient(string address)
        {
            factory = new DuplexChannelFactory<IChangeSubscriptionFacade>(new InstanceContext(this), new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
            Facade = factory.CreateChannel();
        }

        public Guid SubscriberID { get; } = Guid.NewGuid();

        public IChangeSubscriptionFacade Facade { get; }

        public Guid Subscribe(SubscriptionType type, int entityID)
        {
            return Facade.Subscribe(SubscriberID, type, entityID);
        }

        /// <summary>The next notice of the operation (others are skipped), or null after the wait.</summary>
        public Notice Next(string operation, TimeSpan? wait = null)
        {
            DateTime end = DateTime.UtcNow + (wait ?? Wait);
            Notice notice;
            while (notices.TryTake(out notice, Max(end - DateTime.UtcNow)))
            {
                if (notice.Operation == operation)
                {
                    return notice;
                }
            }
            return null;
        }

        /// <summary>The next notice of any kind, or null after the wait.</summary>
        public Notice Take(TimeSpan? wait = null)
        {
            Notice notice;
            return notices.TryTake(out notice, wait ?? Wait) ? notice : null;
        }

        static TimeSpan Max(TimeSpan t)
        {
            return t < TimeSpan.Zero ? TimeSpan.Zero : t;
        }

        /// <summary>Opens the connection to the facade; false if it isn't open after the wait.</summary>
        public bool Open(TimeSpan wait)
        {
            return System.Threading.Tasks.Task.Run(() => ((IClientChannel)Facade).Open()).Wait(wait);
        }

        /// <summary>The client goes away without unsubscribing (its connection is cut).</summary>
        public void Drop()
        {
            factory.Abort();
        }

        public void Dispose()
        {
            try
            {
                Facade.UnSubscribeAll(SubscriberID);
                factory.Close();
            }
            catch (Exception)
            {
                factory.Abort();
            }
        }

        void Add(string operation, TChangeInfo info, object config)
        {
            notices.Add(new Notice { Operation = operation, Info = info, Config = config });
        }

        public void OnNotifyChanged(TChangeInfo info, List<string> ModifiedProperties) { Add("OnNotifyChanged", info, ModifiedProperties); }
        public void OnNotifyUserStaticChanged(TChangeInfo info, TUserStatic config) { Add("OnNotifyUserStaticChanged", info, config); }
        public void OnNotifyInternalNumberChanged(TChangeInfo info, TInternalNumber config) { Add("OnNotifyInternalNumberChanged", info, config); }
        public void OnNotifyLocationEntryChanged(TChangeInfo info, TLocation config) { Add("OnNotifyLocationEntryChanged", info, config); }
        public void OnOtherNotice(Message message) { Add(message.Headers.Action, null, null); }
    }

    /// <summary>
    /// An in-process subscriber (as the server's own managers subscribe) whose phone book status
    /// notices wait until Release is set, so that it holds the queue's workers.
    /// </summary>
    public sealed class HeldPhonebookSubscriber : RealProxy
    {
        public readonly ManualResetEventSlim Release = new ManualResetEventSlim(false);
        public readonly BlockingCollection<TPBXPhonebookStatusEntry2> Statuses = new BlockingCollection<TPBXPhonebookStatusEntry2>();

        public HeldPhonebookSubscriber() : base(typeof(ICDSFacadeCallback)) { }

        internal ICDSFacadeCallback Callback { get { return (ICDSFacadeCallback)GetTransparentProxy(); } }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (call.MethodName == "OnNotifyPhoneBookStatusChanged")
            {
                Release.Wait(TimeSpan.FromSeconds(30));
                Statuses.Add((TPBXPhonebookStatusEntry2)call.Args[1]);
            }
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>Keeps the trace lines the program writes (System.Diagnostics.Trace, as STrace writes them).</summary>
    public sealed class TraceRecorder : TraceListener
    {
        static TraceRecorder ms_Instance;
        readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();

        public static TraceRecorder Attach()
        {
            lock (typeof(TraceRecorder))
            {
                if (ms_Instance == null)
                {
                    ms_Instance = new TraceRecorder();
                    System.Diagnostics.Trace.Listeners.Add(ms_Instance);
                }
                return ms_Instance;
            }
        }

        public override void Write(string message) { }

        public override void WriteLine(string message)
        {
            lines.Enqueue(message);
        }

        /// <summary>Waits for a line holding every fragment; null when none came.</summary>
        public string WaitFor(params string[] fragments)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(10);
            do
            {
                foreach (string line in lines)
                {
                    if (Array.TrueForAll(fragments, f => line.Contains(f)))
                    {
                        return line;
                    }
                }
                Thread.Sleep(20);
            }
            while (DateTime.UtcNow < end);
            return null;
        }
    }

    /// <summary>
    /// A user change log that shows the changes it collected (its list is protected); it writes to
    /// no database unless WriteChangeLog is called.
    /// </summary>
    public sealed class CollectedUserChangeLog : UserChangeLog
    {
        public CollectedUserChangeLog() : base("admin") { }

        public IEnumerable<Change> Changes { get { return list.Values; } }
    }

    /// <summary>Rows as the data managers fill them from the database: every column set, then accepted.</summary>
    public static class Rows
    {
        /// <summary>Sets each column still null (but keys and byte arrays) to its type's plain value.</summary>
        public static void SetUnsetColumns(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (column.AutoIncrement || !row.IsNull(column) || column.DataType == typeof(byte[]))
                {
                    continue;
                }
                Type type = column.DataType;
                if (type == typeof(string))
                    row[column] = string.Empty;
                else if (type == typeof(DateTime))
                    row[column] = new DateTime(2026, 1, 1);
                else if (type == typeof(Guid))
                    row[column] = Guid.Empty;
                else if (type == typeof(bool))
                    row[column] = false;
                else
                    row[column] = Convert.ChangeType(0, type);
            }
        }

        public static DataSetLocations.LocationsRow Location(DataSetLocations ds, int locationID, string name, string areaCode)
        {
            DataSetLocations.LocationsRow row = ds.Locations.NewLocationsRow();
            row.LocationID = locationID;
            row.Name = name;
            row.CountryCode = "49";
            row.AreaCode = areaCode;
            row.LongDistCallPrefix = "0";
            row.InternationalCallPrefix = "00";
            row.DefaultPublicAccessPrefix = "0";
            SetUnsetColumns(row);
            ds.Locations.AddLocationsRow(row);
            return row;
        }

        public static DataSetLocations.PublicAccessPrefixRow Prefix(DataSetLocations ds, int prefixID, string prefix, int locationID)
        {
            DataSetLocations.PublicAccessPrefixRow row = ds.PublicAccessPrefix.NewPublicAccessPrefixRow();
            row.PublicAccessPrefixID = prefixID;
            row.Prefix = prefix;
            row.LocationID = locationID;
            ds.PublicAccessPrefix.AddPublicAccessPrefixRow(row);
            return row;
        }

        public static DataSetUser.UsersRow User(DataSetUser ds, int userID, string name, int locationID)
        {
            DataSetUser.UsersRow row = ds.Users.NewUsersRow();
            row.UserID = userID;
            row.Name = name;
            row.LocationID = locationID;
            SetUnsetColumns(row);
            ds.Users.AddUsersRow(row);
            return row;
        }

        public static DataSetInternalNumbers.InternalNumbersRow Number(DataSetInternalNumbers ds, int numberID, string number, int? userID, int? groupID)
        {
            DataSetInternalNumbers.InternalNumbersRow row = ds.InternalNumbers.NewInternalNumbersRow();
            row.InternalNumberID = numberID;
            row.Number = number;
            row.Hide = false;
            row.IsFaxNumber = false;
            if (userID.HasValue)
                row.UserID = userID.Value;
            if (groupID.HasValue)
                row.GroupID = groupID.Value;
            ds.InternalNumbers.AddInternalNumbersRow(row);
            return row;
        }
    }
}
