using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.IdentityModel.Policy;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Claims;
using System.Security.Principal;
using System.ServiceModel;
using IpPbx.Configuration.Controller.Model;
using IpPbxCDSSharedServiceLib.Services;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using RenviLix.Security;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.WCFUtils;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// The caller of a SOAP facade as ConfigDataStoreService's hosting hands it to the facade: the security context's
    /// primary identity and the principal that signed in under that name, cached by SLoginManager
    /// where CalleNex.GetCurrentPrincipal looks. Mono's WCF gives a call no security identity
    /// (ServiceSecurityContext.Current is a process-wide static that it never sets), so the context
    /// is set there, which the service threads of the loopback channels read. The store is a SQL
    /// Server address on this machine where none listens: a data manager's call ends at its
    /// connection. Tests that use it run one at a time (collection "Facade callers").
    /// </summary>
    internal static class FacadeCaller
    {
        /// <summary>A version every client type accepts (WSConfig).</summary>
        public const string ClientVersion = "12.7.0.1";

        /// <summary>Where the store would be: a loopback port nothing listens on.</summary>
        public static readonly int StorePort = TestPorts.Free();
        public static readonly string StoreConnectionString = "Data Source=127.0.0.1," + StorePort + ";Initial Catalog=IpPbx;User ID=cds;Password=cds;Connect Timeout=1";

        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static readonly Lazy<string> s_StoreFailure = new Lazy<string>(() =>
        {
            try
            {
                new SqlConnection(StoreConnectionString).Open();
            }
            catch (SqlException e)
            {
                return e.Errors[0].Message;
            }
            throw new InvalidOperationException("A SQL Server answers at " + StoreConnectionString);
        });

        /// <summary>
        /// A user signed in with name and password holding <paramref name="roles"/>: the state
        /// SIpPbxPrincipal's sign-in leaves once it read the user and roles from the store.
        /// </summary>
        public static SPrincipal User(string name, int userId, params BuildInRoles[] roles)
        {
            return User(name, userId, "", roles);
        }

        public static SPrincipal User(string name, int userId, string password, params BuildInRoles[] roles)
        {
            SIpPbxPrincipal principal = (SIpPbxPrincipal)FormatterServices.GetUninitializedObject(typeof(SIpPbxPrincipal));
            SIpPbxIndentity identity = (SIpPbxIndentity)FormatterServices.GetUninitializedObject(typeof(SIpPbxIndentity));
            Set(identity, "_identity", new UserIdentity { UserId = userId, Name = name, Login = name, TenantDomain = "example.com" });
            Set(identity, "m_IsAuthenticated", true);
            Set(identity, "m_AuthenticationType", "IpPbx");
            StringCollection roleNames = new StringCollection();
            roleNames.AddRange(roles.Select(r => r.ToString()).ToArray());
            Set(principal, "gc", new GenericIdentity(name, "IpPbx"));
            Set(principal, "m_RoleNames", roleNames);
            Set(principal, "m_InitTime", DateTime.Now);
            Set(principal, "lockThis", new object());
            Set(principal, "m_Identity", identity);
            Set(principal, "m_SHA1", SecurityHelper.GetHash(password));
            Set(principal, "hashesOfOldValidPasswords", new ConcurrentDictionary<int, DateTime>());
            return principal;
        }

        /// <summary>
        /// A caller signed in with a token of the cloud back end that grants no administrator
        /// profile: it holds no role, and reading its roles again needs no store.
        /// </summary>
        public static SPrincipal WithoutRoles(string name, int userId)
        {
            ClaimsIdentity identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, name), new Claim(ClaimTypes.NameIdentifier, userId.ToString()) }, "jwt");
            return new SPowerCloudPrincipal(new ClaimsPrincipal(identity), "token-of-" + name);
        }

        /// <summary>
        /// Makes <paramref name="principal"/> the caller of the following facade calls and points
        /// the data managers (LanvaNex's DBConfig, IpPbx.Configuration.Controller's and IpPbx.Web.Controller's adapters) at the store.
        /// </summary>
        public static void SignIn(SPrincipal principal)
        {
            UseStore();
            typeof(SLoginManager).GetMethod("CachePrincipal", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { principal });
            ServiceSecurityContext context = new ServiceSecurityContext(new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[0]));
            Set(context, "primary_identity", new GenericIdentity(principal.Identity.Name, principal.Identity.AuthenticationType));
            typeof(ServiceSecurityContext).GetField("current", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, context);
        }

        public static void UseStore()
        {
            DBConfig.setDBConnectionString(StoreConnectionString);
            DBConfig.setReportDBConnectionString(StoreConnectionString);
            IpPbx.Configuration.Controller.Common.ConnectionManager.SetConnectionString(StoreConnectionString);
            IpPbx.Web.Controller.Common.ConnectionManager.SetConnectionString(StoreConnectionString);
        }

        /// <summary>The service contract a facade implements (in RenviLix.WebServices.Interfaces).</summary>
        public static Type ContractOf(Type facade)
        {
            return facade.GetInterfaces().Single(i => i.Namespace == "RenviLix.WebServices.Interfaces"
                && i.GetCustomAttributes(typeof(ServiceContractAttribute), false).Length > 0);
        }

        /// <summary>A free loopback port.</summary>
        public static int NextPort()
        {
            return TestPorts.Free();
        }

        /// <summary>Hosts <paramref name="facade"/> on the next port.</summary>
        public static IHostedFacade Host(Type facade)
        {
            return (IHostedFacade)Activator.CreateInstance(typeof(HostedFacade<>).MakeGenericType(ContractOf(facade)), facade, NextPort());
        }

        /// <summary>The fault detail <paramref name="call"/> ended with.</summary>
        public static TException Fault(Action call)
        {
            return Assert.Throws<FaultException<TException>>(call).Detail;
        }

        /// <summary>Asserts the caller was refused for a missing role.</summary>
        public static void AssertRefused(TException fault)
        {
            Assert.True(fault.ExceptionType == typeof(SSecurityAccessException).FullName, fault.ToString());
            Assert.Equal(SSecurityAccessException.AccessErr.Forbidden.ToString(), fault.ErrorCode);
            // The web interface role has a message of its own; every other role the general one.
            Assert.Contains(fault.MessageResource, new[] { SMessageResources.AccessDenied.ToString(), SMessageResources.SvcPermissionDeniedByAdminRestriction.ToString() });
        }

        /// <summary>
        /// Asserts the call got past its checks down to a data manager and failed there at the
        /// store's connection (the SqlException, or the manager's exception carrying its message).
        /// </summary>
        public static void AssertReachedStore(TException fault)
        {
            Assert.True(fault.Message != null && fault.Message.Contains(s_StoreFailure.Value), fault.ToString());
        }

        /// <summary>
        /// The job of a facade operation that reads or writes the store: a caller without
        /// <paramref name="role"/> is refused; a caller holding only that role gets down to the data
        /// manager's SQL call, and its role sufficed (its principal was not read again).
        /// </summary>
        public static void RefusedThenReachesStore(Type facade, BuildInRoles role, string operation, object[] arguments)
        {
            using (IHostedFacade hosted = Host(facade))
            {
                SignIn(WithoutRoles("nobody", 9));
                AssertRefused(Fault(() => hosted.Invoke(operation, ClientVersion, arguments)));

                SPrincipal user = User("alice", 7, role);
                SignIn(user);
                AssertReachedStore(Fault(() => hosted.Invoke(operation, ClientVersion, arguments)));
                Assert.False(user.IsExpired, operation + " asked for more than " + role);
            }
        }

        private static void Set(object target, string name, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Fields | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }

    [CollectionDefinition("Facade callers", DisableParallelization = true)]
    public class FacadeCallers
    {
    }

    /// <summary>A facade hosted for the calls of a test, whatever its contract.</summary>
    internal interface IHostedFacade : IDisposable
    {
        /// <summary>
        /// Calls the contract's operation <paramref name="operation"/> as a client of
        /// <paramref name="clientVersion"/>. Arguments a test attribute can't hold are given in a
        /// plain form: a Guid or DateTime as text, a list as an array, an empty array as null.
        /// </summary>
        object Invoke(string operation, string clientVersion, params object[] arguments);
    }

    /// <summary>
    /// A facade hosted as ConfigDataStoreService hosts it (IpPbxCDSSharedServiceLib's WCFHosting, base name "ConfigDatastore", a net.tcp
    /// endpoint on this machine) without sign-in, the one form Mono's WCF opens, and a client
    /// channel to it that sends the client's header (SCustomHeader) with each call.
    /// </summary>
    internal sealed class HostedFacade<TContract> : IHostedFacade
    {
        private readonly WCFHosting m_Hosting;
        private readonly ChannelFactory<TContract> m_Factory;
        private readonly TContract m_Channel;

        public HostedFacade(Type implementation, int port)
        {
            var service = new WCFHosting.ServiceBindConfig(implementation, typeof(TContract), false, true, false, WCFHosting.tTcpAdminReceiveTimeout)
                { AuthentificationType = WCFHosting.AuthentificationType.None, MachineName = "localhost" };
            m_Hosting = new WCFHosting(new[] { service }, "ConfigDatastore", port, port);
            m_Hosting.Start(false);
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, SendTimeout = TimeSpan.FromSeconds(60) };
            m_Factory = new ChannelFactory<TContract>(binding, string.Format("net.tcp://localhost:{0}/ConfigDatastore/{1}", port, implementation.Name));
            m_Channel = m_Factory.CreateChannel();
        }

        public TResult Call<TResult>(Func<TContract, TResult> operation, string clientVersion = FacadeCaller.ClientVersion)
        {
            using (new OperationContextScope((IContextChannel)m_Channel))
            {
                OperationContext.Current.OutgoingMessageHeaders.Add(new SCustomHeader(new SCustomHeaderData { ClientVersion = clientVersion }));
                return operation(m_Channel);
            }
        }

        public void Call(Action<TContract> operation, string clientVersion = FacadeCaller.ClientVersion)
        {
            Call<object>(c => { operation(c); return null; }, clientVersion);
        }

        public object Invoke(string operation, string clientVersion, params object[] arguments)
        {
            MethodInfo method = typeof(TContract).GetMethods().Single(m => m.Name == operation && m.GetParameters().Length == arguments.Length);
            object[] values = method.GetParameters().Select((p, i) => Argument(p.ParameterType, arguments[i])).ToArray();
            return Call<object>(c =>
            {
                try
                {
                    return method.Invoke(c, values);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }, clientVersion);
        }

        private static object Argument(Type type, object value)
        {
            if (type.IsByRef)
            {
                return value;
            }
            if (value is string text && type == typeof(Guid))
            {
                return Guid.Parse(text);
            }
            if (value is string date && type == typeof(DateTime))
            {
                return DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (value == null && type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (value is Array items && !type.IsArray && type.IsGenericType)
            {
                Type list = typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]);
                object result = Activator.CreateInstance(list);
                foreach (object item in items)
                {
                    list.GetMethod("Add").Invoke(result, new[] { item });
                }
                return result;
            }
            return value;
        }

        public void Dispose()
        {
            ((ICommunicationObject)m_Channel).Abort();
            m_Factory.Abort();
            m_Hosting.Stop();
        }
    }
}
