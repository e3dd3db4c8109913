using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IdentityModel.Policy;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using IpPbxCDSSharedServiceLib.Services;
using RenviLix.RestServices;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using RenviLix.Security.WCF;
using ServiceAuthenticationManager = RenviLix.Security.WCF.ServiceAuthenticationManager;
using Xunit;

namespace RenviLix.Security.WCF
{
    /// <summary>
    /// Mono's WCF lacks System.ServiceModel.ServiceAuthenticationManager, the base of RenviLix's authentication
    /// managers, so they can't load there. The test assembly compiles their source files (see the csproj) over
    /// this stand-in base in their own namespace; like .NET's, it hands the policies back unchanged.
    /// </summary>
    public class ServiceAuthenticationManager
    {
        public virtual ReadOnlyCollection<IAuthorizationPolicy> Authenticate(ReadOnlyCollection<IAuthorizationPolicy> authPolicy, Uri listenUri, ref Message message)
        {
            return authPolicy;
        }
    }
}

namespace RenviLix.Tests
{
    /// <summary>
    /// The configuration store's address: a loopback port that accepts a connection, counts it and closes it. No SQL
    /// Server runs here, so every data manager's SQL call ends here with a SqlException; the count shows that a
    /// request came down to it.
    /// </summary>
    public sealed class RestStore : IDisposable
    {
        public static readonly int Port = TestPorts.Free();
        public static readonly string ConnectionString = "Data Source=127.0.0.1," + Port + ";Initial Catalog=IpPbx;User ID=cds;Password=cds;Pooling=false;Connect Timeout=5";

        private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, Port);
        private int m_Connections;

        public RestStore()
        {
            m_Listener.Start();
            m_Listener.BeginAcceptTcpClient(Accepted, null);
        }

        public int Connections => Volatile.Read(ref m_Connections);

        private void Accepted(IAsyncResult result)
        {
            try
            {
                var client = m_Listener.EndAcceptTcpClient(result);
                // Counted before it closes: the SQL client fails only once it is closed.
                Interlocked.Increment(ref m_Connections);
                client.Close();
                m_Listener.BeginAcceptTcpClient(Accepted, null);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            m_Listener.Stop();
        }
    }

    /// <summary>
    /// RenviLix's REST services hosted as ConfigDataStoreService's AddRestServices hosts them (WebHttpBinding without transport security
    /// on loopback: the HTTPS bindings need Windows' HTTP.SYS certificate bindings), each service on a port of its
    /// own (Mono's HttpListener gives one base address to one host only). The login runs through IpPbxCDSSharedServiceLib's WCFHosting
    /// as ConfigDataStoreService starts it. The JWT and DCF endpoints need an authentication manager, which WCFHosting sets through
    /// ServiceHostBase.Authentication, a member Mono lacks: they get the same binding and behaviour here, and
    /// <see cref="MonoAuthentication"/> calls RenviLix's manager where .NET's WCF would. Only the services with an
    /// operation Mono can run are hosted (see RestServiceTests); Mono's WCF answers a host's first requests only
    /// after some seconds, a delay that grows with the number of hosts.
    /// </summary>
    public sealed class RestHost : IDisposable
    {
        public readonly RestStore Store = new RestStore();
        private readonly List<ServiceHost> m_Hosts = new List<ServiceHost>();
        private readonly WCFHosting m_Hosting;

        public static readonly Dictionary<string, int> Ports = new Dictionary<string, int>
        {
            { "login", TestPorts.Free() }, { "user", TestPorts.Free() }, { "phonebook", TestPorts.Free() }, { "instance", TestPorts.Free() },
            { "deviceprovisioning", TestPorts.Free() },
        };

        public RestHost()
        {
            LanvaNex.Config.DBConfig.setDBConnectionString(RestStore.ConnectionString);
            IpPbx.Configuration.Controller.Common.ConnectionManager.SetConnectionString(RestStore.ConnectionString);
            IpPbx.Web.Controller.Common.ConnectionManager.SetConnectionString(RestStore.ConnectionString);

            var login = new WCFHosting.ServiceBindConfig(typeof(LoginService), typeof(ILoginService), WCFHosting.AuthentificationType.None, Ports["login"], false, "login") { MachineName = "127.0.0.1" };
            m_Hosting = new WCFHosting(new[] { login }, "ConfigDatastore", 0, 0);
            m_Hosting.Start(false);

            var jwt = new WebServiceAuthenticationManager();
            Open(typeof(UserService), typeof(IUserService), "user", false, jwt);
            Open(typeof(PhonebookService), typeof(IPhonebookService), "phonebook", false, jwt);
            Open(typeof(InstanceService), typeof(IInstanceService), "instance", true, jwt);
            Open(typeof(ProvisioningService), typeof(IProvisioningService), "deviceprovisioning", false, new DcfProvisioningAuthenticationManager());
        }

        public static string Url(string service, string path = "")
        {
            return string.Format("http://127.0.0.1:{0}/ippbx/client/v1.0/{1}/{2}", Ports[service], service, path);
        }

        private void Open(Type service, Type contract, string name, bool streamedResponse, ServiceAuthenticationManager manager)
        {
            var host = new WebServiceHost(service, new Uri(string.Format("http://127.0.0.1:{0}/ippbx/client/v1.0", Ports[name])));
            var binding = new WebHttpBinding(WebHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            if (streamedResponse)
            {
                binding.TransferMode = TransferMode.StreamedResponse;
            }
            var endpoint = host.AddServiceEndpoint(contract, binding, name);
            endpoint.Behaviors.Add(new MonoAuthentication(manager));
            endpoint.Behaviors.Add(new WebHttpBehavior
            {
                HelpEnabled = true,
                AutomaticFormatSelectionEnabled = true,
                FaultExceptionEnabled = false,
                DefaultOutgoingResponseFormat = WebMessageFormat.Json,
            });
            host.Open();
            m_Hosts.Add(host);
        }

        public void Dispose()
        {
            foreach (var host in m_Hosts)
            {
                host.Abort();
            }
            m_Hosting.Stop();
            Store.Dispose();
        }
    }

    /// <summary>
    /// Does for a JWT or DCF endpoint under Mono what .NET's WCF does with the host's authentication manager and
    /// IpPbxCDSSharedServiceLib's SWAuthorizationPolicy: the manager sees the request before the operation (its exception refuses it, as
    /// an operation's exception would), and the principal it leaves in the message properties becomes the caller's
    /// identity (ServiceSecurityContext.PrimaryIdentity, which RenviLix's CalleNex reads). Mono keeps that context in
    /// private fields, set here around the one call.
    /// </summary>
    public sealed class MonoAuthentication : IEndpointBehavior
    {
        private static readonly FieldInfo s_Current = typeof(ServiceSecurityContext).GetField("current", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly FieldInfo s_PrimaryIdentity = typeof(ServiceSecurityContext).GetField("primary_identity", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly ServiceAuthenticationManager m_Manager;

        public MonoAuthentication(ServiceAuthenticationManager manager)
        {
            m_Manager = manager;
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                operation.Invoker = new Invoker(this, operation.Invoker);
            }
        }

        private void Authenticate()
        {
            var policies = new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[0]);
            var message = OperationContext.Current.RequestContext.RequestMessage;
            m_Manager.Authenticate(policies, OperationContext.Current.IncomingMessageHeaders.To, ref message);
            object principal;
            OperationContext.Current.IncomingMessageProperties.TryGetValue("Principal", out principal);
            SetCaller((principal as IPrincipal)?.Identity ?? new GenericIdentity(string.Empty));
        }

        private static void SetCaller(IIdentity caller)
        {
            var context = new ServiceSecurityContext(new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[0]));
            s_PrimaryIdentity.SetValue(context, caller);
            s_Current.SetValue(null, context);
        }

        /// <summary>
        /// Runs <paramref name="call"/> as an operation runs on a request this behaviour let through: in an operation
        /// context (one of a channel to the login endpoint, which the call doesn't use) with the caller's identity.
        /// </summary>
        public static void As(IIdentity caller, Action call)
        {
            var channel = (IClientChannel)new ChannelFactory<ILoginService>(new WebHttpBinding(), RestHost.Url("login")).CreateChannel();
            using (new OperationContextScope(channel))
            {
                SetCaller(caller);
                try
                {
                    call();
                }
                finally
                {
                    s_Current.SetValue(null, null);
                    channel.Abort();
                }
            }
        }

        private sealed class Invoker : IOperationInvoker
        {
            private readonly MonoAuthentication m_Authentication;
            private readonly IOperationInvoker m_Inner;

            public Invoker(MonoAuthentication authentication, IOperationInvoker inner)
            {
                m_Authentication = authentication;
                m_Inner = inner;
            }

            public bool IsSynchronous => true;
            public object[] AllocateInputs() => m_Inner.AllocateInputs();

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                try
                {
                    try
                    {
                        m_Authentication.Authenticate();
                    }
                    catch (Exception refused)
                    {
                        // .NET's WCF answers with a security fault and does not run the operation.
                        WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        WebOperationContext.Current.OutgoingResponse.StatusDescription = refused.GetType().Name;
                        outputs = new object[0];
                        return null;
                    }
                    return m_Inner.Invoke(instance, inputs, out outputs);
                }
                finally
                {
                    s_Current.SetValue(null, null);
                }
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => throw new NotSupportedException();
            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => throw new NotSupportedException();
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>
    /// The callers of the tests: users signed in with the token LoginService issues, as the login cache holds them
    /// after their rows were read (identity and roles), and the token signing certificate (the STS certificate
    /// path of CalleNex, which needs no store).
    /// </summary>
    public static class RestCallers
    {
        public static readonly X509Certificate2 StsCertificate;

        static RestCallers()
        {
            var generator = new IpPbx.Certificate.X509CertGenerator { KeySize = 1024 };
            generator.SetDistinguishedNames("IpPbx STS", null, null, null, null, null);
            StsCertificate = generator.CreateSelfSignedCert(X509KeyStorageFlags.Exportable);
            StsCertCredentials.ApplyCertificate(StsCertificate);
        }

        /// <summary>
        /// A token for the user, and the user's principal in the login cache as SPrincipal.GetFederatedPrincipal
        /// leaves it: SFederatedPrincipal's constructor reads the user and roles from the store, so the principal
        /// is made from the given rows without it.
        /// </summary>
        public static string SignIn(int userId, string name, params LanvaNex.Datamanager.BuildInRoles[] roles)
        {
            var identity = Uninitialized<SIpPbxIndentity>(
                ("_identity", new IpPbx.Configuration.Controller.Model.UserIdentity { UserId = userId, Name = name, Login = name, TenantDomain = "example.test", AdminProfileName = "Standard" }),
                ("m_IsAuthenticated", true), ("m_AuthenticationType", "IpPbx"));
            var roleNames = new StringCollection();
            foreach (var role in roles)
            {
                roleNames.Add(role.ToString());
            }
            var principal = Uninitialized<SFederatedPrincipal>(("m_Identity", identity), ("m_RoleNames", roleNames),
                ("m_InitTime", DateTime.Now), ("lockThis", new object()), ("gc", new GenericIdentity(name, "IpPbxCDS")));
            string token = CalleNex.GetSecurityToken(principal, TimeSpan.FromMinutes(60));
            typeof(SPrincipal).GetField("gc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(principal, CalleNex.GetClaimsPrincipal(name, token).Identity);
            typeof(SFederatedPrincipal).GetField("m_TokenHash", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(principal, SWConfigDataSharedLib.Security.SecurityHelper.GetHash(token));
            SLoginManager.CachePrincipal(principal);
            return token;
        }

        public static T Uninitialized<T>(params (string Field, object Value)[] fields)
        {
            var instance = (T)FormatterServices.GetUninitializedObject(typeof(T));
            foreach (var field in fields)
            {
                for (var type = typeof(T); ; type = type.BaseType)
                {
                    var info = type.GetField(field.Field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (info != null)
                    {
                        info.SetValue(instance, field.Value);
                        break;
                    }
                }
            }
            return instance;
        }

        public static HttpClient Client(string token = null)
        {
            var client = new HttpClient();
            if (token != null)
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            }
            return client;
        }
    }

    [CollectionDefinition("REST")]
    public class RestCollection : ICollectionFixture<RestHost> { }
}
