/*
 * Hosts in-memory user and group enumeration services over net.tcp on free local ports and drives
 * them through the client library's LibManager proxies. Each user test first reseeds the shared
 * static state with ResetUsers, then checks both what the service recorded and how the client's
 * own entries look afterwards. Other tests cover how a service-side exception and an unreachable
 * address surface on the client, and how LibManager builds endpoint addresses from the protocol,
 * the authentication mode and the contract type. Hosted owns a host and its manager together and
 * tears both down on disposal.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using IpPbxCDSSharedServiceLib.Services;
using RenviLix.Transport.Users;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace SWConfigDataClientLib.Tests
{
    public class ProxyTests
    {
        [Fact]
        public void UserFilterFetchesTheUsersAndUpdateWritesChangedAndNewOnes()
        {
            // The service state is static and shared by all tests, so it is reseeded before every
            // host starts.
            ResetUsers();
            // Disposing stops the host at the end of the test, even when an assertion fails.
            using (Hosted<CUserEnumImpl, IUserEnum> store = new Hosted<CUserEnumImpl, IUserEnum>())
            {
                UserEnum users = store.LibManager.GetUserEnum();
                // The filter text matches the seeded user's short name, so exactly user 7 is
                // fetched.
                users.ExecuteInternalNameFilter("admin", new OrderByList());

                Assert.Equal("admin", CUserEnumImpl.LastFilter);
                Assert.True(users.MoveFirst());
                UserEntry alice = users.GetCurrentObject();
                Assert.Equal("alice", alice.Name);
                Assert.Equal("S-1-5-21-1", alice.UserNTAccountEntryCollection.Single().NTAccount);

                alice.Comment = "changed";
                UserEntry bob = new UserEntry { Name = "bob", ShortName = "bob" };
                bob.UserNTAccountEntryCollection.Add(new UserNTAccountEntry { NTAccount = "S-1-5-21-2" });
                users.PrimaryCollection.Add(bob);
                // Update sends the whole collection in one updateEnum call; the service gives the
                // new entry, which has no row id, the next free id.
                users.Update();

                TUserEnum sent = CUserEnumImpl.ReceivedEnums.Single();
                Assert.Equal(new[] { "alice", "bob" }, sent.UsersEntries.Select(u => u.m_Name));
                Assert.Equal("changed", sent.UsersEntries[0].m_Comment);
                // The fetched entry keeps the row id the service gave it, which marks it as
                // existing.
                Assert.NotEqual(Guid.Empty, sent.UsersEntries[0].m_DataRowId);
                // a new user: unbound, its unset fields null, its account sent with it
                Assert.Equal(Guid.Empty, sent.UsersEntries[1].m_DataRowId);
                Assert.True(sent.UsersEntries[1].m_Comment_Is_Null);
                Assert.False(sent.UsersEntries[1].m_Name_Is_Null);
                Assert.Equal("S-1-5-21-2", sent.UsersEntries[1].m_TUserNTAccountEnum.UserNTAccountsEntries.Single().m_NTAccount);
                // each entry now holds the store's copy: the new user has the id the store gave it
                Assert.Equal(7, alice.UserID);
                // ResetUsers set NextUserID to 100, so the only new entry gets 100 and the counter
                // moves on to 101.
                Assert.Equal(100, bob.UserID);
            }
        }

        [Fact]
        public void FetchedUserIsWrittenWithItsNewAccountAndARemovedUserIsDeleted()
        {
            ResetUsers();
            using (Hosted<CUserEnumImpl, IUserEnum> store = new Hosted<CUserEnumImpl, IUserEnum>())
            {
                UserEnum users = store.LibManager.GetUserEnum();
                users.ExecuteInternalNameFilter("admin", new OrderByList());
                // On a freshly filtered enumeration, MoveNext is expected to land on the only
                // user, just as MoveFirst does.
                Assert.True(users.MoveNext());
                UserEntry alice = users.GetCurrentObject();
                alice.UserNTAccountEntryCollection.Add(new UserNTAccountEntry { NTAccount = "S-1-5-32-544" });
                // Update(true) on a single entry goes through updateEntry, and the true argument
                // arrives as the recorded flag.
                alice.Update(true);

                Tuple<TUserEnum.TUserEntry, bool> written = CUserEnumImpl.ReceivedEntries.Single();
                Assert.True(written.Item2);
                // Last picks the new account, which sits behind the one seeded with the user.
                TUserNTAccountEnum.TUserNTAccountEntry added = written.Item1.m_TUserNTAccountEnum.UserNTAccountsEntries.Last();
                // an account added to a stored user points at that user
                Assert.Equal("S-1-5-32-544", added.m_NTAccount);
                Assert.Equal(7, added.m_UserID);
                Assert.False(added.m_UserID_Is_Null);

                users.PrimaryCollection.Remove(alice);
                // The removed entry is sent only in the deleted list, and the service drops user 7
                // from its dictionary.
                users.Update();

                // The single-entry write went to ReceivedEntries, so this is the only enumeration
                // received.
                TUserEnum sent = CUserEnumImpl.ReceivedEnums.Single();
                Assert.Empty(sent.UsersEntries);
                Assert.Equal(7, sent.UsersDeletedEntries.Single().m_UserID);
                Assert.False(CUserEnumImpl.Users.ContainsKey(7));
            }
        }

        [Fact]
        public void FailuresArriveAsTheProductsExceptions()
        {
            ResetUsers();
            using (Hosted<CUserEnumImpl, IUserEnum> store = new Hosted<CUserEnumImpl, IUserEnum>())
            {
                // the store's own exception, sent as the fault's detail
                SConfigException refused = Assert.Throws<SConfigException>(() => store.LibManager.GetUserEnum().ExecuteInternalNameFilter("broken"));
                // The message survives the trip as the fault's detail.
                Assert.Equal("no such user list", refused.Message);
            }
            // no store at the address: a transport failure, which callers catch as SBaseException
            LibManager nobody = new LibManager { WSBaseUrl = "localhost:" + FreePort(), AuthenticationMode = SProxyObject.AuthenticationMode.Anonymous };
            // IsAssignableFrom accepts any subtype of SBaseException, and it fails if no exception
            // was thrown at all.
            Assert.IsAssignableFrom<SBaseException>(Record.Exception(() => nobody.GetUserEnum().ExecuteInternalNameFilter("admin")));
        }

        [Fact]
        public void MemberAddedToAGroupIsSentAsOneOfTheGroupsMemberships()
        {
            // The group service keeps no seed data, so only its received list needs clearing.
            CGroupEnumImpl.ReceivedEnums.Clear();
            using (Hosted<CGroupEnumImpl, IGroupEnum> store = new Hosted<CGroupEnumImpl, IGroupEnum>())
            {
                GroupEnum groups = store.LibManager.GetGroupEnum();
                groups.ExceuteEveryoneGroupFilter(true, new OrderByList());
                Assert.True(groups.MoveFirst());
                GroupEntry everyone = groups.GetCurrentObject();
                // The fetched positions are 0 and 4, so the new member gets position 5.
                int maxPosition = everyone.MembershipEntryCollection.Max(m => m.Position);
                everyone.MembershipEntryCollection.Add(new MembershipEntry { UserID = 100, Position = maxPosition + 1 });
                groups.Update();

                var members = CGroupEnumImpl.ReceivedEnums.Single().GroupsEntries.Single().m_TMembershipEnum.MembershipEntries;
                Assert.Equal(new[] { 7, 9, 100 }, members.Select(m => m.m_UserID));
                // The new membership sets only the user and the position; its group id 1 comes
                // from the group it was added to.
                Assert.Equal(new[] { 1, 1, 1 }, members.Select(m => m.m_GroupID));
                Assert.Equal(5, members[2].m_Position);
                // The added membership carries no row id, while the fetched ones keep theirs.
                Assert.Equal(Guid.Empty, members[2].m_DataRowId);
                Assert.NotEqual(Guid.Empty, members[0].m_DataRowId);
            }
        }

        [Fact]
        public void AddressIsTheEndpointTheStoreHostsForTheProtocolAndSignIn()
        {
            // No port is given, so the protocol's default port is used: 9094 for net.tcp and 9060
            // for https, as asserted below.
            LibManager manager = new LibManager { WSBaseUrl = "pbx" };
            // Sets the mode on the shared manager, so the mode stays set for later calls on that
            // manager.
            string Address(SProxyObject.AuthenticationMode mode)
            {
                manager.AuthenticationMode = mode;
                return manager.GetAddress(typeof(IUserEnum)).ToString();
            }

            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl", Address(SProxyObject.AuthenticationMode.Anonymous));
            // The three Windows-based modes share one endpoint suffix.
            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl.wnd", Address(SProxyObject.AuthenticationMode.Windows));
            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl.wnd", Address(SProxyObject.AuthenticationMode.CurrentCredentials));
            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl.wnd", Address(SProxyObject.AuthenticationMode.WindowsIntegrated));
            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl.wupwd", Address(SProxyObject.AuthenticationMode.UsernamePassword));
            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl.upwd", Address(SProxyObject.AuthenticationMode.CDSPasswordAuthentication));
            Assert.Equal("net.tcp://pbx:9094/ConfigDatastore/CUserEnumImpl.jwt", Address(SProxyObject.AuthenticationMode.UsernameToken));

            manager.BaseProtocol = SProxyObject.BaseProtocol.Https;
            // Over https, the authentication mode adds no suffix.
            Assert.Equal("https://pbx:9060/ConfigDatastore/CUserEnumImpl", Address(SProxyObject.AuthenticationMode.CDSPasswordAuthentication));

            manager.BaseProtocol = SProxyObject.BaseProtocol.HTTPTCP;
            manager.AuthenticationMode = SProxyObject.AuthenticationMode.UsernameToken;
            manager.WSBaseUrl = "pbx:9123";
            // An explicit port is kept, and the implementation name follows the contract:
            // IFilesFacade gives CFilesFacadeImpl, just as IUserEnum gives CUserEnumImpl.
            Assert.Equal("net.tcp://pbx:9123/ConfigDatastore/CFilesFacadeImpl.jwt", manager.GetAddress(typeof(IFilesFacade)).ToString());
        }

        /// <summary>
        /// Seeds user 7 with short name admin and one account, empties the recorded calls and
        /// resets the id counter.
        /// </summary>
        private static void ResetUsers()
        {
            CUserEnumImpl.Users.Clear();
            CUserEnumImpl.ReceivedEnums.Clear();
            CUserEnumImpl.ReceivedEntries.Clear();
            CUserEnumImpl.NextUserID = 100;
            TUserEnum.TUserEntry alice = new TUserEnum.TUserEntry { m_UserID = 7, m_Name = "alice", m_ShortName = "admin", m_Comment = "old" };
            alice.m_TUserNTAccountEnum = new TUserNTAccountEnum
            {
                UserNTAccountsEntries = new[] { new TUserNTAccountEnum.TUserNTAccountEntry { m_DataRowId = Guid.NewGuid(), m_UserID = 7, m_NTAccount = "S-1-5-21-1" } },
                UserNTAccountsDeletedEntries = new TUserNTAccountEnum.TUserNTAccountEntry[0],
            };
            CUserEnumImpl.Users[7] = alice;
        }

        private static int FreePort()
        {
            // Binding port 0 lets the system pick a free port, which is read and then released;
            // another process may still take it before the caller binds it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A store double hosted as ConfigDataStoreService hosts its facades (IpPbxCDSSharedServiceLib's WCFHosting, base name "ConfigDatastore",
        /// net.tcp without sign-in) on this machine, and a LibManager pointed at it.
        /// </summary>
        private sealed class Hosted<TImpl, TContract> : IDisposable
        {
            private readonly WCFHosting m_Hosting;

            public Hosted()
            {
                // The service port is taken first and is used for both the host and the manager
                // below.
                int port = FreePort();
                var service = new WCFHosting.ServiceBindConfig(typeof(TImpl), typeof(TContract), false, true, false, TimeSpan.FromSeconds(30))
                    { AuthentificationType = WCFHosting.AuthentificationType.None, MachineName = "localhost" };
                m_Hosting = new WCFHosting(new[] { service }, "ConfigDatastore", port, FreePort());
                m_Hosting.Start(false);
                // Anonymous net.tcp matches the host's binding, which has no authentication.
                LibManager = new LibManager
                {
                    WSBaseUrl = "localhost:" + port,
                    AuthenticationMode = SProxyObject.AuthenticationMode.Anonymous,
                    BaseProtocol = SProxyObject.BaseProtocol.NetTCP,
                };
            }

            public LibManager LibManager { get; private set; }

            public void Dispose()
            {
                LibManager.ClearPool();
                m_Hosting.Stop();
            }
        }
    }
}
