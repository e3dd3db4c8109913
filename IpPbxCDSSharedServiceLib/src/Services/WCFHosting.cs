/*
 * Builds, opens, closes and rebuilds a list of WCF service hosts, one per ServiceBindConfig, each
 * exposing one contract over REST, WebSocket, HTTPS, named pipes and/or TCP with a chosen
 * authentication mode. WCFHosting owns the list, the shared ports and base name, and the static
 * validators, authentication managers and certificate that every host reads while it is built.
 * Start builds all hosts on first use through CreateService, opens them in order, and if MEX was
 * requested and anything throws, stops everything and retries without MEX. The validators,
 * managers, certificate and machine name must be set before the hosts are built, because each host
 * copies them in at that point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Description;
using SWConfigDataSharedLib.Tracing;
using System.ServiceProcess;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.IdentityModel.Selectors;
using System.ServiceModel.Web;
using IpPbxCDSSharedServiceLib.Security;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;

namespace IpPbxCDSSharedServiceLib.Services
{
    public class WCFHosting
    {
        /// <summary>
        /// Authentication mode of one ServiceBindConfig; it decides the binding security, the
        /// endpoint address suffix and whether an endpoint is created at all. The REST path handles
        /// None, Windows, JasonWebToken and the two device modes, and the TCP path handles None,
        /// NoneEncrypted, Windows, the two user name modes and JasonWebToken.
        /// </summary>
        public enum AuthentificationType
        {
            None = 0x00,
            Windows = 0x01,
            IpPbxUserNamePassword = 0x02,
            WindowsUserNamePassword = 0x03,
            NoneEncrypted = 0x04,
            JasonWebToken = 0x05,
            BasicDeviceMacAddressPin = 0x06,
            DigestDeviceInternalNumberWithPin = 0x07,
        };

        /// <summary>
        /// Shared trace source for the class and its nested ServiceBindConfig; every log line in
        /// this file goes through it.
        /// </summary>
        static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace =
            new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.MOD_INDEPENDENTSERVICE, typeof(WCFHosting));

        /// <summary>
        /// Default receive timeout of the classic bindings, copied into each ServiceBindConfig when
        /// it is constructed, so a change here reaches only configs created afterwards.
        /// </summary>
        public static System.TimeSpan tTcpReceiveTimeout = System.TimeSpan.FromSeconds(8);
        public static System.TimeSpan tTcpFileReceiveTimeout = System.TimeSpan.FromSeconds(25);
        /// <summary>
        /// 11 minutes plus 10 seconds, 670 seconds in all; the next two add 30 and 50 seconds to
        /// the same 11 minutes.
        /// </summary>
        public static System.TimeSpan tNamedPipesReceiveTimeout = System.TimeSpan.FromMinutes(11).Add(System.TimeSpan.FromSeconds(10));
        public static System.TimeSpan tTcpCallbackReceiveTimeout = System.TimeSpan.FromMinutes(11).Add(System.TimeSpan.FromSeconds(30));
        public static System.TimeSpan tNamedPipesCallbackReceiveTimeout = System.TimeSpan.FromMinutes(11).Add(System.TimeSpan.FromSeconds(50));
        public static System.TimeSpan tTcpAdminReceiveTimeout = System.TimeSpan.FromMinutes(1);

        /// <summary>
        /// Throttling values read whenever a pipe or TCP host is built, including the rebuilds done
        /// by Stop, so a change affects every host built after it. Types whose name contains
        /// "Callback" take their instance and session limits from a fixed 2000 instead.
        /// </summary>
        public static int iMaxConcurrentCalls = 1000;
        public static int iMaxConcurrentInstances = 100;
        public static int iMaxConcurrentSessions = 100;

        /// <summary>
        /// The list is copied from the constructor array and fixes the order in which hosts are
        /// built, opened and stopped.
        /// </summary>
        private List<ServiceBindConfig> m_lServiceHostList;
        /// <summary>
        /// Set after the first successful build; later Start calls reuse the hosts that Stop has
        /// already rebuilt instead of building them again.
        /// </summary>
        private bool m_bInitDone = false;

        /// <summary>
        /// These ports and m_BaseName are read only by the classic path of CreateService, through
        /// each config's parent reference.
        /// </summary>
        private int m_iTcpPort;
        private int m_iHttpPort;
        private int m_iHttpsPort;

        private string m_BaseName;

        /// <summary>
        /// Needed before an IpPbxUserNamePassword pipe or TCP endpoint is built; while it is null
        /// that endpoint is skipped instead of opened without a validator.
        /// </summary>
        internal static UserNamePasswordValidator ms_UserNameValidator = null;

        /// <summary>
        /// Validator for JasonWebToken TCP endpoints; while it is null no JWT TCP endpoint is
        /// created.
        /// </summary>
        internal static UserNamePasswordValidator ms_JasonWebTokenValidator = null;

        internal static object ms_ServiceAuthenticationManager = null; // object: Mono lacks the type, and a static field of it stops the class from loading
        /// <summary>
        /// Held as object for the same reason as the field above and cast back only inside
        /// SetServiceAuthenticationManager; a null value makes the matching REST or pipe endpoint
        /// be skipped.
        /// </summary>
        internal static object ms_DcfMacAddressWithDevicePinAuthenticationManager = null;
        internal static object ms_DcfInternalWithUserPinAuthenticationManager = null;
        internal static object ms_NamedPipesAuthenticationManager = null;

        /// <summary>
        /// When null, each host that needs a certificate looks one up by subject name in the local
        /// machine's personal store instead.
        /// </summary>
        public static X509Certificate2 ServiceCertificate { get; set; }

        /// <summary>
        /// Write-only entry points for the validators and managers; hosts read them only while they
        /// are built, so they must be assigned before Start.
        /// </summary>
        public static UserNamePasswordValidator UserNameValidator
        {
            set
            {
                ms_UserNameValidator = value;
            }
        }

        public static UserNamePasswordValidator JasonWebTokenValidator
        {
            set
            {
                ms_JasonWebTokenValidator = value;
            }
        }

        public static ServiceAuthenticationManager ServiceAuthenticationManager
        {
            set
            {
                ms_ServiceAuthenticationManager = value;
            }
        }

        public static ServiceAuthenticationManager DcfAddressWithPinAuthenticationManager
        {
            set
            {
                ms_DcfMacAddressWithDevicePinAuthenticationManager = value;
            }
        }

        public static ServiceAuthenticationManager DcfInternalWithUserPinAuthenticationManager
        {
            set
            {
                ms_DcfInternalWithUserPinAuthenticationManager = value;
            }
        }

        public static ServiceAuthenticationManager NamedPipesAuthenticationManager
        {
            set
            {
                ms_NamedPipesAuthenticationManager = value;
            }
        }

        /// <summary>
        /// Passes 9060 as the HTTPS port, which only the HTTPS branch of CreateService reads.
        /// </summary>
        public WCFHosting(ServiceBindConfig[] aServiceConfigurations, String BaseName, int iTcpPort, int iHttpPort)
            : this(aServiceConfigurations, BaseName, iTcpPort, iHttpPort, 9060)
        {

        }


        /// <summary>
        /// Gives each config a reference back to this instance before anything is built, because
        /// the classic path of CreateService reads the ports and base name through it.
        /// </summary>
        public WCFHosting(ServiceBindConfig[] aServiceConfigurations, String BaseName, int iTcpPort, int iHttpPort, int iHttpsPort)
        {
            m_lServiceHostList = new List<ServiceBindConfig>(aServiceConfigurations);
            m_iHttpPort = iHttpPort;
            m_iTcpPort = iTcpPort;
            m_iHttpsPort = iHttpsPort;
            m_BaseName = BaseName;

            foreach (ServiceBindConfig svcbc in m_lServiceHostList)
            {
                svcbc.SetParent(this);
            }
        }

        /// <summary>
        /// Builds every host in list order; bHttpAvailable decides whether classic hosts get an
        /// HTTP base address and a MEX endpoint.
        /// </summary>
        private void init(bool bHttpAvailable)
        {
            foreach (ServiceBindConfig svcbc in m_lServiceHostList)
            {
                svcbc.CreateService(bHttpAvailable);
            }

            m_bInitDone = true;
        }

        public void Start(bool bTryMEXBinding)
        {
            Start(null, bTryMEXBinding);
        }

        /// <summary>
        /// The optional ServiceBase is used only to request more time from the service control
        /// manager when opening is slow. The estimate runs at most once, at the first config that
        /// finishes after 5 seconds: with 3 of 10 done after 6000 ms it takes 2000 ms per config
        /// and requests 2000 × 7 = 14000 ms.
        /// </summary>
        public void Start(ServiceBase service, bool bTryMEXBinding)
        {
            int configurationDoneCounter = 0;
            bool bEstimationWarningDone = false;
            ClassTrace.Trace("Start", "(mex:{0})", bTryMEXBinding);
            try
            {
                // The first call builds the hosts with the MEX flag; after that Stop keeps the
                // hosts rebuilt, so a restart skips this step.
                if (!m_bInitDone)
                {
                    init(bTryMEXBinding);
                }

                DateTime dtStart = DateTime.Now;

                foreach (ServiceBindConfig svcbc in m_lServiceHostList)
                {
                    svcbc.Start();
                    configurationDoneCounter++;
                    if ((service != null) && (!bEstimationWarningDone))
                    {
                        if ((DateTime.Now - dtStart).TotalMilliseconds > 5000)
                        {
                            bEstimationWarningDone = true;
                            TimeSpan tsForXConfigurations = DateTime.Now - dtStart;
                            TimeSpan tsPerConfiguration = TimeSpan.FromMilliseconds(tsForXConfigurations.TotalMilliseconds / configurationDoneCounter);
                            TimeSpan tsAdditionalTime = TimeSpan.FromMilliseconds(tsPerConfiguration.TotalMilliseconds * (m_lServiceHostList.Count - configurationDoneCounter));
                            service.RequestAdditionalTime((int)tsAdditionalTime.TotalMilliseconds);
                            ClassTrace.TraceWarning("Start", "Web services are starting slowly {0} ms per web service. Request additional {1} ms for service start.",
                                                    tsPerConfiguration.TotalMilliseconds,
                                                    tsAdditionalTime.TotalMilliseconds);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure while building or opening with MEX triggers one retry without it:
                // every config is stopped, the whole list is rebuilt with no HTTP base address and
                // opened again. That second pass is not guarded, so its exceptions reach the
                // caller.
                if (bTryMEXBinding)
                {
                    ClassTrace.Trace("WCFHosting", "MEX Binding not available.");
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(exc, true);

                    foreach (ServiceBindConfig svcbc in m_lServiceHostList)
                    {
                        svcbc.Stop();
                    }

                    init(false);

                    foreach (ServiceBindConfig svcbc in m_lServiceHostList)
                    {
                        svcbc.Start();
                    }
                }
                else
                {
                    // Without MEX there is no fallback and the first exception goes straight to
                    // the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Each config closes its host and then builds a fresh one, which leaves the list ready for
        /// another Start.
        /// </summary>
        public void Stop()
        {
            ClassTrace.TraceInfo("Stop", "()");
            foreach (ServiceBindConfig svcbc in m_lServiceHostList)
            {
                ClassTrace.TraceVerbose("Stop", "Stopping {0}", svcbc.ToString());
                svcbc.Stop();
            }
        }

        /// <summary>
        /// One service type and contract plus the settings that decide how CreateService exposes
        /// it. The first constructor yields a WebSocket host, the third a REST host, and the second
        /// the classic mix of HTTPS, named pipe, TCP and MEX endpoints.
        /// </summary>
        public class ServiceBindConfig
        {
            internal string ServiceName
            {
                get { return m_ServiceName; }
            }

            private readonly String m_ServiceName;
            /// <summary>
            /// Used as the host name in every http, https and net.tcp address; named pipe addresses
            /// always use localhost.
            /// </summary>
            private string m_MachineName = Environment.MachineName;
            private WCFHosting m_glHosting;
            private readonly Type m_ServiceType;
            private readonly Type m_InterfaceType;
            private readonly bool m_bNamedPipes;
            private readonly bool m_bTcp;
            private readonly bool m_bHttp;
            private WCFHosting.AuthentificationType m_AuthenticationType;
            /// <summary>
            /// Replaced by a new instance on every build, including the rebuilds in Stop and in the
            /// Faulted handler, so event handlers are attached to each new host again.
            /// </summary>
            private ServiceHost m_ServiceHost;
            /// <summary>
            /// True between Start and Stop; the Faulted handler restarts the host only while this
            /// is set.
            /// </summary>
            private bool m_bShouldInOpenedState;
            /// <summary>
            /// Records the bHttpAvailable value of the last build so that Stop and the Faulted
            /// restart rebuild the host in the same shape.
            /// </summary>
            private bool m_bMexAvailable;
            private bool m_bDisableMex;
            private readonly bool m_bRestFull;
            private readonly bool m_bWebSocket;
            private readonly bool m_bSsl;
            private readonly int m_iPort;
            private readonly TransferMode _transferMode;

            /// <summary>
            /// Read only by CreateRestFullService; the WebSocket address is built from its own
            /// fixed path.
            /// </summary>
            public String RestApiBasePath { get; set; }

            public string MachineName
            {
                get { return m_MachineName; }
                set { m_MachineName = value; }
            }

            /// <summary>
            /// When non-null it is applied only to the device and JasonWebToken REST bindings;
            /// other REST bindings keep the binding default.
            /// </summary>
            public TimeSpan? RestReceiveTimeout
            {
                get;
                set;
            }

            /// <summary>
            /// Read by the classic bindings; the second constructor overrides it, while the others
            /// keep the static default copied here.
            /// </summary>
            private TimeSpan receiveTimeout = tTcpReceiveTimeout;

            /// <summary>
            /// Sets m_bWebSocket, so CreateService takes the WebSocket path; ssl and port pick the
            /// scheme and port of the base address.
            /// </summary>
            public ServiceBindConfig(Type ServiceType, Type InterfaceType, bool ssl, int port)
            {
                this.m_ServiceName = ServiceType.Name;

                this.m_ServiceType = ServiceType;
                this.m_InterfaceType = InterfaceType;
                this.m_bNamedPipes = false;
                this.m_bTcp = false;
                this.m_bHttp = false;
                this.m_ServiceHost = null;
                this.m_bShouldInOpenedState = false;
                this.m_bMexAvailable = false;
                this.m_AuthenticationType = AuthentificationType.None;
                this.m_bDisableMex = false;
                this.m_bWebSocket = true;
                this.m_bSsl = ssl;
                this.m_iPort = port;
                this.RestApiBasePath = "ippbx/client/v1.0";
            }

            /// <summary>
            /// The only constructor that sets the pipe, TCP and HTTP flags. REST and WebSocket stay
            /// off, so CreateService takes the classic path.
            /// </summary>
            public ServiceBindConfig(Type ServiceType,
                                     Type InterfaceType,
                                     bool bNamedPipes,
                                     bool bTcp,
                                     bool bHttp,
                                     TimeSpan receiveTimeout)
            {
                this.m_ServiceName = ServiceType.Name;

                this.m_ServiceType = ServiceType;
                this.m_InterfaceType = InterfaceType;
                this.m_bNamedPipes = bNamedPipes;
                this.m_bTcp = bTcp;
                this.m_bHttp = bHttp;
                this.m_ServiceHost = null;
                this.m_bShouldInOpenedState = false;
                this.m_bMexAvailable = false;
                this.m_AuthenticationType = AuthentificationType.None;
                this.m_bDisableMex = false;
                this.receiveTimeout = receiveTimeout;
                this.RestApiBasePath = "ippbx/client/v1.0";
            }

            /// <summary>
            /// Sets m_bRestFull, so CreateService takes the REST path. An empty or null serviceName
            /// falls back to the type name, and that name also becomes the endpoint address under
            /// the base path.
            /// </summary>
            public ServiceBindConfig(Type serviceType,
                                     Type interfaceType,
                                     WCFHosting.AuthentificationType authMode,
                                     int port,
                                     bool streamedResponse,
                                     string serviceName = null,
                                     bool ssl = false)
            {
                if (string.IsNullOrEmpty(serviceName))
                {
                    this.m_ServiceName = serviceType.Name;
                }
                else
                {
                    this.m_ServiceName = serviceName;
                }

                this.m_ServiceType = serviceType;
                this.m_InterfaceType = interfaceType;
                this.m_bNamedPipes = false;
                this.m_bTcp = false;
                this.m_bHttp = false;
                this.m_ServiceHost = null;
                this.m_bShouldInOpenedState = false;
                this.m_bMexAvailable = false;
                this.m_AuthenticationType = authMode;
                this.m_bDisableMex = false;
                this.m_bRestFull = true;
                this.m_bSsl = ssl;
                this.m_iPort = port;
                this.RestApiBasePath = "ippbx/client/v1.0";

                // Without a streamed response the field keeps the enum default, Buffered. Only the
                // JasonWebToken REST binding reads it.
                if (streamedResponse)
                {
                    _transferMode = TransferMode.StreamedResponse;
                }
            }

            public AuthentificationType AuthentificationType
            {
                get { return this.m_AuthenticationType; }
                set { this.m_AuthenticationType = value; }
            }

            /// <summary>
            /// When set, the classic path adds no HTTP base address, no HTTPS metadata and no MEX
            /// endpoint, even if HTTP is available.
            /// </summary>
            public bool bDisableMex
            {
                get { return this.m_bDisableMex; }
                set { this.m_bDisableMex = value; }
            }

            internal ServiceHost CreateWebSocketService()
            {
                ClassTrace.TraceInfo("CreateWebSocketService", "{0}", m_ServiceName);
                string baseUri;

                if (m_bSsl)
                    baseUri = String.Format("https://{0}:{1}/{2}/", m_MachineName, m_iPort, "ippbx/client/v1.0");
                else
                    baseUri = String.Format("http://{0}:{1}/{2}/", m_MachineName, m_iPort, "ippbx/client/v1.0");

                this.m_ServiceHost = new ServiceHost(m_ServiceType, new Uri(baseUri));

                var binding = new System.ServiceModel.Channels.CustomBinding("webSocket");

                if (m_bSsl)
                    binding = new System.ServiceModel.Channels.CustomBinding("webSocketSsl");

                if (binding.Elements.Count == 0)
                {
                    // Mono's WCF reads no named binding from the configuration (the binding stays empty):
                    // the WebSocket endpoint stays closed as on an unsupported platform.
                    ClassTrace.TraceError("CreateWebSocketService", "{0} Failed: binding {1} not available on this platform", m_ServiceName, binding.Name);
                    // The host is returned with no endpoint, so Start later logs the empty
                    // endpoint list and never opens it.
                    return m_ServiceHost;
                }

                var epNotifyResult = m_ServiceHost.AddServiceEndpoint(m_InterfaceType, binding, "callbacks");

                ClassTrace.TraceInfo("init", "WebSocket: Uri: {0}", epNotifyResult.ListenUri.AbsoluteUri);

                return m_ServiceHost;
            }

            internal ServiceHost CreateRestFullService(bool ssl, TransferMode transferMode)
            {
                ClassTrace.TraceInfo("CreateRestFullService", "{0} ssl: {1}", m_ServiceName, ssl);

                string extBaseUri;
                WebHttpSecurityMode securityMode;

                if (ssl)
                {
                    securityMode = WebHttpSecurityMode.Transport;
                    extBaseUri = String.Format("https://{0}:{1}/{2}", m_MachineName, m_iPort, RestApiBasePath);
                }
                else
                {
                    securityMode = WebHttpSecurityMode.TransportCredentialOnly;
                    extBaseUri = String.Format("http://{0}:{1}/{2}", m_MachineName, m_iPort, RestApiBasePath);
                }

                var _host = new WebServiceHost(m_ServiceType, new Uri(extBaseUri));
                m_ServiceHost = _host;

                // BasicDeviceMacAddressPin selects the MAC address manager; every other mode
                // selects the internal number manager, which the condition below uses only for
                // DigestDeviceInternalNumberWithPin.
                object dcfAuthenticationManager = m_AuthenticationType == AuthentificationType.BasicDeviceMacAddressPin
                                                      ? ms_DcfMacAddressWithDevicePinAuthenticationManager
                                                      : ms_DcfInternalWithUserPinAuthenticationManager;

                // Like a JWT endpoint, a DCF endpoint needs its authentication manager (a host that runs
                // without the managers' type, as under Mono, hosts no DCF endpoint).
                if (((m_AuthenticationType == AuthentificationType.DigestDeviceInternalNumberWithPin) ||
                    (m_AuthenticationType == AuthentificationType.BasicDeviceMacAddressPin)) && (dcfAuthenticationManager != null))
                {
                    var dcfAddressWithDevicePinBinding = new WebHttpBinding(securityMode);
                    // The transport asks for no HTTP credential; the custom authentication manager
                    // set on the host authenticates the caller instead.
                    dcfAddressWithDevicePinBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

                    if (RestReceiveTimeout != null)
                        dcfAddressWithDevicePinBinding.ReceiveTimeout = RestReceiveTimeout.Value;

                    _host.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.Custom;
                    _host.AddServiceEndpoint(m_InterfaceType, dcfAddressWithDevicePinBinding, m_ServiceName);
                    SetServiceAuthenticationManager(_host, dcfAuthenticationManager);

                    _host.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.Custom;

                    var policies = new List<System.IdentityModel.Policy.IAuthorizationPolicy>();
                    policies.Add(new SWAuthorizationPolicy());
                    // The single external authorization policy replaces any list the host already
                    // had.
                    _host.Authorization.ExternalAuthorizationPolicies = policies.AsReadOnly();

                    ClassTrace.TraceInfo("init", "DCF RestService: {0} Uri: {1}/{2}", m_ServiceName, extBaseUri, m_ServiceName);
                }
                else if ((m_AuthenticationType == AuthentificationType.JasonWebToken) && (ms_ServiceAuthenticationManager != null))
                {
                    var jasonWebTokenBinding = new WebHttpBinding(securityMode);
                    jasonWebTokenBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

                    // Only this REST branch applies the transfer mode chosen in the constructor.
                    jasonWebTokenBinding.TransferMode = transferMode;

                    if (RestReceiveTimeout != null)
                        jasonWebTokenBinding.ReceiveTimeout = RestReceiveTimeout.Value;

                    _host.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.Custom;
                    _host.AddServiceEndpoint(m_InterfaceType, jasonWebTokenBinding, m_ServiceName);
                    SetServiceAuthenticationManager(_host, ms_ServiceAuthenticationManager);

                    _host.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.Custom;

                    var policies = new List<System.IdentityModel.Policy.IAuthorizationPolicy>();
                    policies.Add(new SWAuthorizationPolicy());
                    _host.Authorization.ExternalAuthorizationPolicies = policies.AsReadOnly();

                    ClassTrace.TraceInfo("init", "RestService: {0} Uri: {1}/{2}", m_ServiceName, extBaseUri, m_ServiceName);
                }
                else if (m_AuthenticationType == AuthentificationType.None)
                {
                    // Anonymous endpoint: no credential type, no authentication manager and no
                    // authorization policy.
                    var restfullBinding = new WebHttpBinding(securityMode);
                    restfullBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

                    _host.AddServiceEndpoint(m_InterfaceType, restfullBinding, m_ServiceName);

                    ClassTrace.TraceInfo("init", "RestService: {0} Uri: {1}/{2}", m_ServiceName, extBaseUri, m_ServiceName);
                }
                else if (m_AuthenticationType == AuthentificationType.Windows)
                {
                    var windowsAuthRestFullBinding = new WebHttpBinding(securityMode);

                    // HTTP Windows authentication is negotiated by the transport itself, with no
                    // custom manager.
                    windowsAuthRestFullBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;

                    _host.AddServiceEndpoint(m_InterfaceType, windowsAuthRestFullBinding, m_ServiceName);

                    // Writes failed authorization and message authentication attempts to the
                    // Application event log, and does not suppress audit failures.
                    _host.Description.Behaviors.Add(new ServiceSecurityAuditBehavior
                    {
                        SuppressAuditFailure = false,
                        ServiceAuthorizationAuditLevel = System.ServiceModel.AuditLevel.Failure,
                        AuditLogLocation = System.ServiceModel.AuditLogLocation.Application,
                        MessageAuthenticationAuditLevel = System.ServiceModel.AuditLevel.Failure
                    });

                    ClassTrace.TraceInfo("init", "RestService: {0} Uri: {1}/{2}", m_ServiceName, extBaseUri, m_ServiceName);
                }

                // Runs over every endpoint the branches above added, at most one, giving it JSON
                // replies by default, format selection from the request, and the help page.
                foreach (ServiceEndpoint ep in m_ServiceHost.Description.Endpoints)
                {
                    ep.EndpointBehaviors.Add(new WebHttpBehavior
                    {
                        HelpEnabled = true,
                        AutomaticFormatSelectionEnabled = true,
                        FaultExceptionEnabled = false,
                        DefaultOutgoingResponseFormat = WebMessageFormat.Json,
                    });
                }


                return m_ServiceHost;
            }


            // The two helpers hold members that Mono's WCF lacks: Mono fails a whole method that names
            // one, so they stay out of the methods that build every endpoint.
            private static void SetServiceAuthenticationManager(ServiceHostBase host, object manager)
            {
                // The cast restores the type that the static fields hold as object.
                host.Authentication.ServiceAuthenticationManager = (ServiceAuthenticationManager)manager;
            }

            private static void SetPolicy15(ServiceMetadataBehavior smb)
            {
                try
                {
                    // The member is named only inside the called method, so a runtime without it
                    // fails when that method is first compiled, which surfaces here as a
                    // MissingMemberException that can be caught.
                    SetPolicyVersion15(smb);
                }
                catch (MissingMemberException)
                {
                    // Mono's metadata exporter has no policy version to set: it exports with its own.
                }
            }

            private static void SetPolicyVersion15(ServiceMetadataBehavior smb)
            {
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
            }

            /// <summary>
            /// REST is tested first, then WebSocket; only a config from the second constructor
            /// reaches the classic path. The HTTPS flag returns a host with just the HTTPS
            /// endpoint; otherwise pipe, TCP and MEX endpoints are added to one host as their flags
            /// and preconditions allow.
            /// </summary>
            internal ServiceHost CreateService(bool bHttpAvailable)
            {
                if (m_bRestFull)
                {
                    return CreateRestFullService(m_bSsl, _transferMode);
                }
                if (m_bWebSocket)
                {
                    return CreateWebSocketService();
                }

                ClassTrace.TraceInfo("CreateService", "{0}", m_ServiceType.Name);

                if (m_bHttp)
                {
                    string httpUri = string.Format("https://{0}:{1}/{2}/{3}", m_MachineName, m_glHosting.m_iHttpsPort, m_glHosting.m_BaseName, m_ServiceType.Name);
                    this.m_ServiceHost = new ServiceHost(m_ServiceType, new Uri(httpUri));
                    ClassTrace.TraceVerbose("CreateService", "Https");

                    {
                        BasicHttpBinding svcBind = new BasicHttpBinding();
                        // Message size and reader quotas are raised to Int32.MaxValue, so the
                        // binding limits no message or string size; the pipe and TCP bindings do
                        // the same.
                        svcBind.MaxReceivedMessageSize = Int32.MaxValue;
                        svcBind.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                        svcBind.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                        svcBind.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                        svcBind.ReceiveTimeout = receiveTimeout;
                        svcBind.TextEncoding = Encoding.UTF8;

                        // Transport mode runs the binding over TLS, matching the https address
                        // above.
                        svcBind.Security.Mode = BasicHttpSecurityMode.Transport;

                        m_ServiceHost.AddServiceEndpoint(m_InterfaceType, svcBind, "");

                        if (!this.m_bDisableMex)
                        {
                            // Metadata is published with an HTTPS GET at the service address
                            // instead of through a separate MEX endpoint.
                            ServiceMetadataBehavior smb = this.m_ServiceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();

                            if (smb == null)
                                smb = new ServiceMetadataBehavior();

                            smb.HttpsGetEnabled = true;
                            SetPolicy15(smb);

                            this.m_ServiceHost.Description.Behaviors.Add(smb);
                        }

                        // The last address assigned to description is what ToString returns and
                        // what the Start and Stop traces print.
                        description = httpUri;

                        ClassTrace.TraceInfo("init", "Https ServiceEndpoint added for {0}: {1}, ReceiveTimeout={2}", m_ServiceType.Name, httpUri, svcBind.ReceiveTimeout);
                    }

                    // This return skips the pipe, TCP and MEX steps and the Opened subscription,
                    // and leaves m_bMexAvailable unchanged.
                    return m_ServiceHost;
                }

                if ((bHttpAvailable == true) && (!m_bDisableMex))
                {//MEX-Endpoint anlegen, wenn http möglich, damit der Proxy-Generator WCFProxyGen.exe die benötigten Informationen findet
                    // The HTTP base address is what lets the HttpGet metadata and the relative
                    // "mex" endpoint below resolve; without it the host gets no base address and
                    // only absolute pipe and TCP addresses.
                    string httpUri = string.Format("http://{0}:{1}/{2}/{3}", m_MachineName, m_glHosting.m_iHttpPort, m_glHosting.m_BaseName, m_ServiceType.Name);
                    ClassTrace.TraceVerbose("CreateService", "MEX: {0}", httpUri);
                    this.m_ServiceHost = new ServiceHost(m_ServiceType, new Uri(httpUri));
                }
                else
                {
                    this.m_ServiceHost = new ServiceHost(m_ServiceType);
                }

                if (m_bNamedPipes == true)
                {//Named Pipe Endpoint anlegen, ist bei HTTP=false auch der einzige, damit ist das Binding für Clients vereinfacht, benötigen die config durch ProxyGen nicht mehr
                    // The endpoint is skipped when an IpPbxUserNamePassword config has no user
                    // name validator, or a JWT config has no named pipe authentication manager.
                    if (((m_AuthenticationType != AuthentificationType.IpPbxUserNamePassword) || (ms_UserNameValidator != null)) &&
                        ((m_AuthenticationType != AuthentificationType.JasonWebToken) || (ms_NamedPipesAuthenticationManager != null)))
                    {
                        NetNamedPipeBinding pipeBind = new NetNamedPipeBinding();
                        pipeBind.MaxReceivedMessageSize = Int32.MaxValue;
                        pipeBind.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                        pipeBind.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                        pipeBind.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                        pipeBind.ReceiveTimeout = receiveTimeout;
                        // At most 190 connections per pipe endpoint; the TCP binding uses the same
                        // limit.
                        pipeBind.MaxConnections = 190;

                        // JWT pipe endpoints get a ".jwt" suffix, so one base name and type can
                        // serve a plain and a JWT pipe under different addresses.
                        string pipeUri = string.Format("net.pipe://localhost/{0}/{1}", m_glHosting.m_BaseName, m_ServiceType.Name);

                        if (m_AuthenticationType == AuthentificationType.JasonWebToken)
                        {
                            pipeUri += ".jwt";
                        }

                        description = pipeUri;

                        ServiceEndpoint se = m_ServiceHost.AddServiceEndpoint(m_InterfaceType, pipeBind, pipeUri);
                        se.Behaviors.Add(new SCustomBehavior());

                        // One throttling behavior per host is shared by the pipe and TCP
                        // endpoints; whichever runs later sets the same values again.
                        ServiceThrottlingBehavior stbPipe = m_ServiceHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();

                        if (stbPipe == null)
                        {
                            stbPipe = new ServiceThrottlingBehavior();
                            m_ServiceHost.Description.Behaviors.Add(stbPipe);
                        }

                        // A type name containing "Callback" keeps the shared call limit but raises
                        // instances and sessions to 2000 each.
                        if (!this.m_ServiceType.Name.Contains("Callback"))
                        {
                            stbPipe.MaxConcurrentCalls = WCFHosting.iMaxConcurrentCalls;    //Anzahl gelichzeitiger Anfragen
                            stbPipe.MaxConcurrentInstances = WCFHosting.iMaxConcurrentInstances; //Anzahl an konkreten Services gesamt (Ausreizung)
                            stbPipe.MaxConcurrentSessions = WCFHosting.iMaxConcurrentSessions; //Anzahl an konkreten Services pro Anfrage (Aufrufer)
                        }
                        else
                        {
                            stbPipe.MaxConcurrentCalls = WCFHosting.iMaxConcurrentCalls;    //Anzahl gelichzeitiger Anfragen
                            stbPipe.MaxConcurrentInstances = 2000; //Anzahl an konkreten Services gesamt (Ausreizung)
                            stbPipe.MaxConcurrentSessions = 2000; //Anzahl an konkreten Services pro Anfrage (Aufrufer)
                        }

                        if (m_AuthenticationType == AuthentificationType.JasonWebToken)
                        {
                            // JWT pipe calls are authenticated by the named pipe manager, and the
                            // principal is set by the external policy; all other modes get no
                            // principal permission handling.
                            m_ServiceHost.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.Custom;
                            SetServiceAuthenticationManager(m_ServiceHost, ms_NamedPipesAuthenticationManager);

                            var policies = new List<System.IdentityModel.Policy.IAuthorizationPolicy>();
                            policies.Add(new SWAuthorizationPolicy());
                            m_ServiceHost.Authorization.ExternalAuthorizationPolicies = policies.AsReadOnly();
                        }
                        else
                        {
                            m_ServiceHost.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.None;
                        }

                        ClassTrace.TraceInfo("init", "Named Pipe ServiceEndpoint added for {0}: {1}, ReceiveTimeout={2}", m_ServiceType.Name, pipeUri, pipeBind.ReceiveTimeout);
                    }
                }

                if (m_bTcp)
                {//TCP-Endpoint anlegen, damit sind auch Clients außerhalb des Hosts (anderer Rechner im Netzwerk) möglich
                    // Same gate as the pipe endpoint, except that JWT over TCP needs the JWT user
                    // name validator instead of the pipe manager.
                    if (((m_AuthenticationType != AuthentificationType.IpPbxUserNamePassword) || (ms_UserNameValidator != null)) &&
                        ((m_AuthenticationType != AuthentificationType.JasonWebToken) || (ms_JasonWebTokenValidator != null)))
                    {
                        NetTcpBinding netTcpBinding = new NetTcpBinding(SecurityMode.None);
                        netTcpBinding.MaxReceivedMessageSize = Int32.MaxValue;
                        netTcpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                        netTcpBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                        netTcpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                        netTcpBinding.MaxConnections = 190;

                        // The suffixes added below keep each authentication mode at its own
                        // address: ".wnd" for Windows, ".upwd" and ".wupwd" for the user name
                        // modes, ".jwt" for JWT; None and NoneEncrypted keep the bare address.
                        string tcpUri = string.Format("net.tcp://{0}:{1}/{2}/{3}", m_MachineName, m_glHosting.m_iTcpPort, m_glHosting.m_BaseName, m_ServiceType.Name);

                        // NoneEncrypted configures the binding exactly like None; it differs only
                        // by loading a service certificate further down.
                        if (m_AuthenticationType == AuthentificationType.NoneEncrypted)
                        {
                            netTcpBinding.Security.Mode = SecurityMode.None;
                            netTcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.None;
                            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.None;
                        }
                        else if (m_AuthenticationType == AuthentificationType.None)
                        {
                            netTcpBinding.Security.Mode = SecurityMode.None;
                            netTcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.None;
                            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.None;
                        }
                        else if (m_AuthenticationType == AuthentificationType.Windows)
                        {
                            // Windows mode uses message security with Windows credentials and
                            // needs no certificate.
                            netTcpBinding.Security.Mode = SecurityMode.Message;
                            netTcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.None;
                            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
                            tcpUri += (".wnd");

                            netTcpBinding.ReceiveTimeout = receiveTimeout;
                        }
                        else if ((m_AuthenticationType == AuthentificationType.IpPbxUserNamePassword) || (m_AuthenticationType == AuthentificationType.WindowsUserNamePassword))
                        {
                            // Both user name modes use message security with user name
                            // credentials, which needs the service certificate set below.
                            netTcpBinding.Security.Mode = SecurityMode.Message;
                            netTcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.None;

                            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

                            if (m_AuthenticationType == AuthentificationType.IpPbxUserNamePassword)
                            {
                                tcpUri += (".upwd");
                            }
                            else
                            {
                                tcpUri += (".wupwd");
                            }

                            netTcpBinding.ReceiveTimeout = receiveTimeout;
                        }
                        else if (m_AuthenticationType == AuthentificationType.JasonWebToken)
                        {
                            // The token travels as a user name credential, checked by the JWT
                            // validator set further down.
                            netTcpBinding.Security.Mode = SecurityMode.Message;
                            netTcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.None;
                            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                            tcpUri += (".jwt");

                            netTcpBinding.ReceiveTimeout = receiveTimeout;
                        }

                        description = tcpUri;

                        // Each endpoint gets SCustomBehavior, as the pipe endpoint does.
                        ServiceEndpoint se = m_ServiceHost.AddServiceEndpoint(m_InterfaceType, netTcpBinding, tcpUri);
                        se.Behaviors.Add(new SCustomBehavior());

                        ServiceThrottlingBehavior stbTcp = m_ServiceHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();

                        if (stbTcp == null)
                        {
                            stbTcp = new ServiceThrottlingBehavior();
                            m_ServiceHost.Description.Behaviors.Add(stbTcp);
                        }

                        if (!this.m_ServiceType.Name.Contains("Callback"))
                        {
                            stbTcp.MaxConcurrentCalls = WCFHosting.iMaxConcurrentCalls;    //Anzahl gelichzeitiger Anfragen 
                            stbTcp.MaxConcurrentInstances = WCFHosting.iMaxConcurrentInstances; //Anzahl an konkreten Services gesamt (Ausreizung)
                            stbTcp.MaxConcurrentSessions = WCFHosting.iMaxConcurrentSessions; //Anzahl an konkreten Services pro Anfrage (Aufrufer)
                        }
                        else
                        {
                            stbTcp.MaxConcurrentCalls = WCFHosting.iMaxConcurrentCalls;    //Anzahl gelichzeitiger Anfragen 
                            stbTcp.MaxConcurrentInstances = 2000; //Anzahl an konkreten Services gesamt (Ausreizung)
                            stbTcp.MaxConcurrentSessions = 2000; //Anzahl an konkreten Services pro Anfrage (Aufrufer)
                        }

                        if ((m_bHttp) || (m_AuthenticationType == AuthentificationType.IpPbxUserNamePassword) || (m_AuthenticationType == AuthentificationType.WindowsUserNamePassword) || (m_AuthenticationType == AuthentificationType.JasonWebToken))
                        {
                            // The static certificate wins; otherwise it is found by subject
                            // distinguished name in the local machine's personal store, and a
                            // missing one fails when the host opens.
                            if (WCFHosting.ServiceCertificate != null)
                            {
                                this.m_ServiceHost.Credentials.ServiceCertificate.Certificate = WCFHosting.ServiceCertificate;
                            }
                            else
                            {
                                this.m_ServiceHost.Credentials.ServiceCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectDistinguishedName, "CN=IpPbx");
                            }

                            if (m_AuthenticationType == AuthentificationType.IpPbxUserNamePassword)
                            {
                                // Custom mode is needed so that the assigned validator, not
                                // Windows accounts, checks the user name and password;
                                // WindowsUserNamePassword keeps the default validation.
                                this.m_ServiceHost.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = ms_UserNameValidator;
                                this.m_ServiceHost.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = System.ServiceModel.Security.UserNamePasswordValidationMode.Custom;
                            }

                            if (m_AuthenticationType == AuthentificationType.JasonWebToken)
                            {
                                this.m_ServiceHost.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = ms_JasonWebTokenValidator;
                                this.m_ServiceHost.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = System.ServiceModel.Security.UserNamePasswordValidationMode.Custom;
                            }
                        }
                        else if (m_AuthenticationType == AuthentificationType.NoneEncrypted)
                        {
                            if (WCFHosting.ServiceCertificate != null)
                            {
                                this.m_ServiceHost.Credentials.ServiceCertificate.Certificate = WCFHosting.ServiceCertificate;
                            }
                            else
                            {
                                this.m_ServiceHost.Credentials.ServiceCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectDistinguishedName, "CN=IpPbx");
                            }
                        }

                        // The TCP step runs after the pipe step, so on a host with both endpoints
                        // these authorization settings are the ones that remain.
                        m_ServiceHost.Authorization.PrincipalPermissionMode = System.ServiceModel.Description.PrincipalPermissionMode.None;
                        var policies = new List<System.IdentityModel.Policy.IAuthorizationPolicy>();
                        policies.Add(new SWAuthorizationPolicy());
                        m_ServiceHost.Authorization.ExternalAuthorizationPolicies = policies.AsReadOnly();

                        ClassTrace.TraceInfo("init", "TCP ServiceEndpoint added for {0}: {1}, ReceiveTimeout={2}", m_ServiceType.Name, tcpUri, netTcpBinding.ReceiveTimeout);
                    }
                }

                if ((bHttpAvailable == true) && (!m_bDisableMex))
                {
                    ServiceMetadataBehavior smb = m_ServiceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();

                    if (smb == null)
                        smb = new ServiceMetadataBehavior();

                    // HTTP GET metadata needs the HTTP base address that was set only under this
                    // same condition above.
                    smb.HttpGetEnabled = true;
                    SetPolicy15(smb);

                    m_ServiceHost.Description.Behaviors.Add(smb);

                    description = string.Format("MEX Endpoint for {0}", m_ServiceType.Name);

                    // "IMetadataExchange" names the standard metadata contract by its
                    // configuration name.
                    m_ServiceHost.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexHttpBinding(), "mex");
                    ClassTrace.TraceInfo("init", "HTTP MEX Endpoint added for {0}", m_ServiceType.Name);
                }

                // Only classic hosts get the Opened trace; REST, WebSocket and HTTPS hosts return
                // before this line.
                m_ServiceHost.Opened += new EventHandler(m_ServiceHost_Opened);

                m_bMexAvailable = bHttpAvailable;

                return m_ServiceHost;
            }

            void m_ServiceHost_Opened(object sender, EventArgs e)
            {
                ClassTrace.TraceInfo("Opened", "Service {0} has reached state: {1}", m_ServiceType.Name, m_ServiceHost.State);
            }

            /// <summary>
            /// The flag is set even when the host is not opened, so a host with no endpoints still
            /// counts as meant to be open. The listed platform exceptions are logged and swallowed
            /// so the remaining configs still open; any other exception goes to WCFHosting.Start,
            /// which may fall back to building without MEX.
            /// </summary>
            public void Start()
            {
                m_bShouldInOpenedState = true;
                if (m_ServiceHost.Description.Endpoints.Count == 0)
                {
                    // Every endpoint of the host needs what this platform lacks (a JWT or DCF endpoint
                    // without its authentication manager, a WebSocket binding Mono can't read): it stays closed.
                    ClassTrace.TraceError("Start", "{0} Failed: no endpoint available on this platform", m_ServiceName);
                    return;
                }
                try
                {
                    ClassTrace.Trace("Start", string.Format("{0} State: {1} Auth: {2} NamedPipes: {3} Description {4}",
                        ServiceName, m_ServiceHost.State, m_AuthenticationType, this.m_bNamedPipes, this.description));
                    m_ServiceHost.Open();

                    // Attached after a successful Open, once per host instance; a rebuilt host
                    // gets it again on its next Start.
                    m_ServiceHost.Faulted += new EventHandler(m_ServiceHost_Faulted);
                }
                catch (PlatformNotSupportedException pexc)
                {
                    ClassTrace.TraceError("Start", "{0} Failed: {1}", m_ServiceName, pexc.Message);
                }
                catch (NotImplementedException nexc)
                {
                    // Mono's WCF throws this where it lacks the endpoint's security (Windows message security):
                    // that endpoint stays closed as on an unsupported platform, the others open.
                    ClassTrace.TraceError("Start", "{0} Failed: {1}", m_ServiceName, nexc.Message);
                }
                catch (System.Net.Sockets.SocketException sexc) when (sexc.SocketErrorCode == System.Net.Sockets.SocketError.AddressAlreadyInUse)
                {
                    // Mono's net.tcp does not share a port between the service hosts of one process (.NET does,
                    // and reports a real conflict as AddressAlreadyInUseException): the first host keeps the port.
                    ClassTrace.TraceError("Start", "{0} Failed: {1}", m_ServiceName, sexc.Message);
                }
                catch (System.Net.HttpListenerException hexc)
                {
                    // Mono's WebServiceHost also listens on its base address, which the REST services of a port
                    // share ("Prefix already in use"; .NET's WCF reports its own HTTP errors otherwise): the
                    // first host keeps it.
                    ClassTrace.TraceError("Start", "{0} Failed: {1}", m_ServiceName, hexc.Message);
                }
            }

            /// <summary>
            /// A closed or aborted host cannot be reopened, so a fresh one is built with the last
            /// MEX setting right away, ready for the next Start.
            /// </summary>
            public void Stop()
            {
                m_bShouldInOpenedState = false;

                try
                {
                    // Close waits up to 2 seconds; on timeout or any other failure Abort tears the
                    // host down at once.
                    m_ServiceHost.Close(TimeSpan.FromSeconds(2));
                    ClassTrace.TraceInfo("Stop", "Closed successfully");
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceWarning("Stop", "Failed with {0}", exc.Message);
                    m_ServiceHost.Abort();
                    ClassTrace.TraceWarning("Stop", "Aborted successfully");
                }

                m_ServiceHost = CreateService(m_bMexAvailable);
                ClassTrace.TraceInfo("Stop", "{0} State: {1}", m_ServiceType.Name, m_ServiceHost.State);
            }

            internal void SetParent(WCFHosting hosting)
            {
                m_glHosting = hosting;
            }

            /// <summary>
            /// Only a host that should be open, is Faulted and was built without HTTP is rebuilt
            /// and reopened; hosts built with HTTP are only logged. A failed restart is traced and
            /// not rethrown, so the event never ends in an exception.
            /// </summary>
            void m_ServiceHost_Faulted(object sender, EventArgs e)
            {
                ClassTrace.TraceError("Faulted", "Service {0} has state: {1},{2}", m_ServiceType.Name, m_ServiceHost.State, e.ToString());
                if ((m_bShouldInOpenedState == true) && (m_ServiceHost.State == CommunicationState.Faulted) && (m_bMexAvailable == false))
                {
                    //Remoting fehlerhaft, Windows-Sperrabfrage, bei http keine Restart notwendig, da mit Windows-Ressource belegt

                    try
                    {
                        ClassTrace.Trace("Faulted", "Restarting Service {0}.", m_ServiceType.Name);
                        m_ServiceHost.Abort();
                        m_ServiceHost = CreateService(m_bMexAvailable);
                        Start();
                    }
                    catch (Exception exc)
                    {
                        ClassTrace.TraceError("Faulted", "Restart failed with {0}.", exc.Message);
                        if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(exc, true);
                    }
                }
            }

            /// <summary>
            /// Reads the current host, which Stop and the Faulted restart replace; it is a fresh,
            /// unopened host right after Stop.
            /// </summary>
            public bool IsOpened
            {
                get { return m_ServiceHost.State == CommunicationState.Opened; }
            }

            /// <summary>
            /// Stays null for REST and WebSocket configs, so their ToString returns the type name.
            /// </summary>
            private string description = null;

            public override string ToString()
            {
                if (this.description != null) return description;
                return base.ToString();
            }
        }
    }
}
