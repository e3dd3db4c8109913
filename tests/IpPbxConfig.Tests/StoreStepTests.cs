/*
 * Runs two private steps of the IpPbxConfig program against fake stores hosted in the test process
 * over net.tcp without security. Host opens a ServiceHost around one store instance and returns a
 * LibManager pointed at it. Step then invokes the program's static method by reflection with that
 * LibManager. Each fake records what the step asked for and wrote, so the tests check both a first
 * run, which changes data, and a second run, which must find nothing left to do and return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.ServiceModel;
using RenviLix.Transport;
using RenviLix.Transport.Users;
using SWConfigDataClientLib;
using Xunit;

namespace IpPbxConfig.Tests
{
    /// <summary>
    /// The steps of /r and /l that go through the store's client library (ResetClientAndResellerID,
    /// AddAccountToIpPbxUsers), run against a store on this machine: the operations they call, hosted as ConfigDataStoreService hosts
    /// them (net.tcp, base name ConfigDatastore) without sign-in, which is what connects under Mono.
    /// </summary>
    public class StoreStepTests
    {
        /// <summary>
        /// Looks the method up by name among the non-public statics of IpPbxConfig.Program, which
        /// is found through the assembly that defines ExitCode, and returns its bool result.
        /// </summary>
        static bool Step(string name, params object[] arguments)
        {
            try
            {
                return (bool)typeof(ExitCode).Assembly.GetType("IpPbxConfig.Program")
                    .GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the method's own exception, so a failing step shows its real error
                // instead of the reflection wrapper.
                throw ex.InnerException;
            }
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Hosts <paramref name="store"/> at the address the LibManager gives the contract, and that LibManager.</summary>
        static LibManager Host<TContract>(object store, string implementation, out ServiceHost host)
        {
            int port = FreePort();
            // Hosting an instance needs InstanceContextMode.Single on the service class, which
            // both fakes declare. The test can then inspect the same object that the service
            // changed.
            host = new ServiceHost(store);
            host.AddServiceEndpoint(typeof(TContract), new NetTcpBinding(SecurityMode.None),
                "net.tcp://localhost:" + port + "/ConfigDatastore/" + implementation);
            host.Open();
            return new LibManager { WSBaseUrl = "localhost:" + port, AuthenticationMode = SProxyObject.AuthenticationMode.Anonymous };
        }

        [Fact]
        public void ResetLicenseID_ClearsTheStoredIdentitiesOnce()
        {
            var store = new GlobalConfigStore();
            Guid client = Guid.NewGuid();
            // Only the client ID exists, so every other identity read by the step returns null.
            store.Items["Server/Licensing/ClientID"] = client;
            ServiceHost host;
            LibManager libManager = Host<IGlobalConfigItemStore>(store, "CGlobalConfigEnumImpl", out host);
            try
            {
                Assert.True(Step("ResetClientAndResellerID", libManager));
                // only the identity that was set is written back, as empty
                Assert.Equal(new[] { "Server/Licensing/ClientID" }, store.Written);
                Assert.Equal(Guid.Empty, store.Items["Server/Licensing/ClientID"]);

                // The second run finds the ID already empty, writes nothing and returns false.
                Assert.False(Step("ResetClientAndResellerID", libManager));
                Assert.Single(store.Written);
            }
            finally
            {
                libManager.ClearPool();
                host.Close();
            }
        }

        [Fact]
        public void Security_GrantsTheServiceAccountToTheSystemUsersLackingIt()
        {
            var store = new UserStore();
            // There are four users: one already holding the account's SID, one with another SID,
            // one holding it in lower case, and one with a name the step does not ask for.
            store.Add(1, "Conf", "S-1-5-20");
            store.Add(2, "Fax", "S-1-5-21-7");
            store.Add(3, "MEMU", "s-1-5-20");
            store.Add(4, "operator");
            var account = new NTAccount(@"NT AUTHORITY\NETWORK SERVICE");
            ServiceHost host;
            LibManager libManager = Host<IUserStore>(store, "CUserEnumImpl", out host);
            try
            {
                Assert.True(Step("AddAccountToIpPbxUsers", account, libManager));
                // The step filters by these four internal names in this order. No user has the
                // name 3pcc, and operator is never asked for.
                Assert.Equal(new[] { "Conf", "Fax", "MEMU", "3pcc" }, store.Filters);
                // the account is added as its SID, to the one system user that lacked it (case ignored)
                TUserEnum.TUserEntry fax = store.Written.Single();
                Assert.Equal("Fax", fax.m_ShortName);
                // The existing account stays first and the new SID is appended after it.
                Assert.Equal(new[] { "S-1-5-21-7", "S-1-5-20" }, fax.m_TUserNTAccountEnum.UserNTAccountsEntries.Select(a => a.m_NTAccount));
            }
            finally
            {
                libManager.ClearPool();
                host.Close();
            }

            // A second run, against the store hosted anew: Mono's net.tcp listener now and then never accepts a
            // connection that follows several closed ones to the same host.
            libManager = Host<IUserStore>(store, "CUserEnumImpl", out host);
            try
            {
                // Against the same store, now updated, the step finds every system user covered,
                // writes nothing and returns false.
                Assert.False(Step("AddAccountToIpPbxUsers", account, libManager));
                Assert.Single(store.Written);
            }
            finally
            {
                libManager.ClearPool();
                host.Close();
            }
        }
    }

    /// <summary>The global configuration items of the store's IGlobalConfigEnum that /r calls.</summary>
    [ServiceContract(Name = "IGlobalConfigEnum")]
    public interface IGlobalConfigItemStore
    {
        [OperationContract]
        object ReadGlobalConfigItem(string section, string subsection, string key);

        [OperationContract]
        void WriteGlobalConfigItem(string section, string subsection, string key, object value);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class GlobalConfigStore : IGlobalConfigItemStore
    {
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
        public readonly List<string> Written = new List<string>();

        /// <summary>
        /// Items are keyed by section, subsection and key joined with slashes, and a missing key
        /// reads as null.
        /// </summary>
        public object ReadGlobalConfigItem(string section, string subsection, string key)
        {
            object value;
            return Items.TryGetValue(section + "/" + subsection + "/" + key, out value) ? value : null;
        }

        public void WriteGlobalConfigItem(string section, string subsection, string key, object value)
        {
            // Every write is logged in order, even when the value is unchanged, so tests can count
            // the writes.
            Written.Add(section + "/" + subsection + "/" + key);
            Items[section + "/" + subsection + "/" + key] = value;
        }
    }

    /// <summary>The user operations of the store's IUserEnum that /l calls.</summary>
    [ServiceContract(Name = "IUserEnum")]
    public interface IUserStore
    {
        [OperationContract]
        TUserEnum getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szInternalName, TOrderBy[] orderByList);

        [OperationContract]
        void updateEntry(ref TUserEnum.TUserEntry entry, bool validateAndSave);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class UserStore : IUserStore
    {
        readonly Dictionary<int, TUserEnum.TUserEntry> users = new Dictionary<int, TUserEnum.TUserEntry>();
        public readonly List<string> Filters = new List<string>();
        public readonly List<TUserEnum.TUserEntry> Written = new List<TUserEnum.TUserEntry>();

        public void Add(int id, string shortName, params string[] accounts)
        {
            // Builds the entry with a display name derived from the short name, one NT account row
            // per given string with a fresh row ID, and an empty deleted list.
            users[id] = new TUserEnum.TUserEntry
            {
                m_UserID = id,
                m_Name = shortName + " user",
                m_ShortName = shortName,
                m_TUserNTAccountEnum = new TUserNTAccountEnum
                {
                    UserNTAccountsEntries = accounts.Select(a => new TUserNTAccountEnum.TUserNTAccountEntry { m_DataRowId = Guid.NewGuid(), m_UserID = id, m_NTAccount = a }).ToArray(),
                    UserNTAccountsDeletedEntries = new TUserNTAccountEnum.TUserNTAccountEntry[0],
                },
            };
        }

        public TUserEnum getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szInternalName, TOrderBy[] orderByList)
        {
            // Every requested name is logged before matching, even when no user has it.
            Filters.Add(szInternalName);
            return new TUserEnum
            {
                UsersEntries = users.Values.Where(u => string.Equals(u.m_ShortName, szInternalName, StringComparison.OrdinalIgnoreCase)).Select(Bind).ToArray(),
                UsersDeletedEntries = new TUserEnum.TUserEntry[0],
            };
        }

        public void updateEntry(ref TUserEnum.TUserEntry entry, bool validateAndSave)
        {
            // The entry is logged as received, before it is stored and replaced by a bound copy.
            Written.Add(entry);
            users[entry.m_UserID] = entry;
            // The caller gets back, through the ref parameter, a copy with a new row ID.
            entry = Bind(entry);
        }

        /// <summary>A copy of the entry bound to a row, as the store sends its entries.</summary>
        static TUserEnum.TUserEntry Bind(TUserEnum.TUserEntry entry)
        {
            // A DataContractSerializer round trip gives a deep copy, so the returned entry shares
            // no arrays with the stored one.
            var serializer = new DataContractSerializer(typeof(TUserEnum.TUserEntry));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, entry);
                stream.Position = 0;
                var copy = (TUserEnum.TUserEntry)serializer.ReadObject(stream);
                copy.m_DataRowId = Guid.NewGuid();
                return copy;
            }
        }
    }
}
