// The product's client library (SWConfigDataClientLib), missing from the repository: written from the
// callers in ZenmeDor, ConfigurationTasks, IpPbxConfig and DirectoryHelper. The addresses are those ConfigDataStoreService hosts the store's contracts at
// (IpPbxCDSSharedServiceLib's WCFHosting with the base name "ConfigDatastore").
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SWConfigDataClientLib.Proxies.AccessProfiles;
using SWConfigDataClientLib.Proxies.Dcf;
using SWConfigDataClientLib.Proxies.FaxClient;
using SWConfigDataClientLib.Proxies.FeatureProfiles;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.Firmware;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PhoneClient;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.Users;

namespace SWConfigDataClientLib
{
    /// <summary>
    /// The connection to one configuration store: where it runs, how to sign in, and the proxies of
    /// its facades and enumerations.
    /// </summary>
    public partial class LibManager
    {
        /// <summary>The store's net.tcp port (ConfigDataStoreService hosts its contracts there).</summary>
        public const int DefaultTCPPort = 9094;

        /// <summary>The store's https port (IpPbxCDSSharedServiceLib's WCFHosting default).</summary>
        internal const int DefaultHttpsPort = 9060;

        /// <summary>The base name ConfigDataStoreService hosts its contracts under.</summary>
        internal const string BaseName = "ConfigDatastore";

        /// <summary>
        /// The pool holds one channel factory per contract interface, keyed by typeof(T).
        /// CreateChannel fills it and ClearPool empties it, both while holding a lock on the
        /// dictionary itself.
        /// </summary>
        private readonly Dictionary<Type, ChannelFactory> m_Pool = new Dictionary<Type, ChannelFactory>();
        /// <summary>
        /// A bare host without ":port" makes GetAddress fall back to 9094 for net.tcp or 9060 for
        /// https.
        /// </summary>
        private string m_WSBaseUrl = "localhost";
        /// <summary>
        /// With the two defaults, Windows over net.tcp, addresses end in ".wnd" and the binding
        /// uses message security with Windows credentials.
        /// </summary>
        private SProxyObject.AuthenticationMode m_AuthenticationMode = SProxyObject.AuthenticationMode.Windows;
        private SProxyObject.BaseProtocol m_BaseProtocol = SProxyObject.BaseProtocol.NetTCP;
        /// <summary>
        /// Username and Password are read only when a factory is built, so their setters must clear
        /// the pool for a change to reach later channels.
        /// </summary>
        private string m_Username;
        private string m_Password;
        /// <summary>
        /// The default is 30000 ms, that is 30 seconds; CreateBinding turns it into the binding's
        /// SendTimeout.
        /// </summary>
        private int m_RequestTimeout = 30000;

        /// <summary>The store's host: a name or address, optionally followed by ":port".</summary>
        public string WSBaseUrl
        {
            get { return m_WSBaseUrl; }
            // Every factory captures its address, binding and credentials when it is built, so
            // each setter drops the pool. Without that, later channels would keep the old host or
            // sign-in.
            set { m_WSBaseUrl = value; ClearPool(); }
        }

        public SProxyObject.AuthenticationMode AuthenticationMode
        {
            get { return m_AuthenticationMode; }
            set { m_AuthenticationMode = value; ClearPool(); }
        }

        public SProxyObject.BaseProtocol BaseProtocol
        {
            get { return m_BaseProtocol; }
            set { m_BaseProtocol = value; ClearPool(); }
        }

        public string Username
        {
            get { return m_Username; }
            set { m_Username = value; ClearPool(); }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; ClearPool(); }
        }

        /// <summary>Time a request may take, in milliseconds.</summary>
        public int RequestTimeout
        {
            get { return m_RequestTimeout; }
            set { m_RequestTimeout = value; ClearPool(); }
        }

        /// <summary>Closes the pooled channel factories; the next proxy call builds new ones.</summary>
        public void ClearPool()
        {
            // The lock keeps CreateChannel from adding a factory while the pool is walked and
            // cleared.
            lock (m_Pool)
            {
                foreach (ChannelFactory factory in m_Pool.Values)
                {
                    try
                    {
                        // Close can throw for a faulted factory or on timeout; Abort then tears it
                        // down at once, so one failure does not stop the remaining factories from
                        // closing.
                        factory.Close();
                    }
                    catch (Exception)
                    {
                        factory.Abort();
                    }
                }
                // Clearing happens after every factory is closed or aborted, so the next
                // CreateChannel for any contract builds a new factory from the current settings.
                m_Pool.Clear();
            }
        }

        /// <summary>
        /// Each call returns a new proxy object bound to this manager; nothing is cached, and all
        /// of these proxies share the manager's factory pool.
        /// </summary>
        public UserEnum GetUserEnum() { return new UserEnum(this); }
        public GroupEnum GetGroupEnum() { return new GroupEnum(this); }
        public GlobalConfigEnum GetGlobalConfigEnum() { return new GlobalConfigEnum(this); }
        public GlobalConfigItems GetGlobalConfigItems() { return new GlobalConfigItems(this); }
        public LocationEnum GetLocationEnum() { return new LocationEnum(this); }
        public AccessProfileEnum GetAccessProfileEnum() { return new AccessProfileEnum(this); }
        public FeatureProfileEnum GetFeatureProfileEnum() { return new FeatureProfileEnum(this); }
        public FirmwareEnum GetFirmwareEnum() { return new FirmwareEnum(this); }
        public PublicNumberEnum GetPublicNumberEnum() { return new PublicNumberEnum(this); }
        public FaxClientFacade GetFaxClientFacade() { return new FaxClientFacade(this); }
        public DcfFacade GetDcfFacade() { return new DcfFacade(this); }
        public FilesFacade GetFilesFacade() { return new FilesFacade(this); }
        public PhoneClientFacade GetPhoneClientFacade() { return new PhoneClientFacade(this); }

        /// <summary>The store's global configuration entry (the single row of its enumeration).</summary>
        public GlobalConfigEntry GetGlobalConfigEntry()
        {
            return GetGlobalConfigEnum().GetCurrentObject();
        }

        /// <summary>
        /// The address of a contract as ConfigDataStoreService hosts it: net.tcp://host:9094/ConfigDatastore/CXxxImpl with
        /// the suffix of the authentication endpoint, or https://host:9060/ConfigDatastore/CXxxImpl.
        /// </summary>
        internal Uri GetAddress(Type contract)
        {
            // The contract's first character is dropped and the rest wrapped, so IUserEnum becomes
            // CUserEnumImpl.
            string service = "C" + contract.Name.Substring(1) + "Impl";
            string host = m_WSBaseUrl;
            // The default port follows the protocol; a port in the host string overrides it.
            int port = m_BaseProtocol == SProxyObject.BaseProtocol.Https ? DefaultHttpsPort : DefaultTCPPort;
            int colon = host.LastIndexOf(':');
            // Only a single colon past the first character counts as a port. "srv:9100" gives host
            // "srv" and port 9100, while "::1" or "fe80::1" (two colons) and ":9100" (colon at 0)
            // stay whole as the host.
            if (colon > 0 && colon == host.IndexOf(':'))
            {
                // int.Parse throws on a non-numeric or empty port such as "srv:" or "srv:abc", so
                // a bad WSBaseUrl fails here when the first channel for a contract is built.
                port = int.Parse(host.Substring(colon + 1));
                host = host.Substring(0, colon);
            }
            if (m_BaseProtocol == SProxyObject.BaseProtocol.Https)
            {
                // Https ignores the authentication mode: the address gets no suffix, CreateBinding
                // gives it transport security only, and CreateChannel sets no credentials for it.
                return new Uri(string.Format("https://{0}:{1}/{2}/{3}", host, port, BaseName, service));
            }
            string suffix;
            switch (m_AuthenticationMode)
            {
                case SProxyObject.AuthenticationMode.Anonymous:
                    suffix = string.Empty;
                    break;
                case SProxyObject.AuthenticationMode.UsernamePassword:
                    suffix = ".wupwd";
                    break;
                case SProxyObject.AuthenticationMode.CDSPasswordAuthentication:
                    suffix = ".upwd";
                    break;
                case SProxyObject.AuthenticationMode.UsernameToken:
                    suffix = ".jwt";
                    break;
                default:
                    suffix = ".wnd";
                    break;
            }
            return new Uri(string.Format("net.tcp://{0}:{1}/{2}/{3}{4}", host, port, BaseName, service, suffix));
        }

        /// <summary>The binding of the endpoint <see cref="GetAddress"/> names, as IpPbxCDSSharedServiceLib hosts it.</summary>
        internal Binding CreateBinding()
        {
            TimeSpan timeout = TimeSpan.FromMilliseconds(m_RequestTimeout);
            if (m_BaseProtocol == SProxyObject.BaseProtocol.Https)
            {
                BasicHttpBinding http = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
                // The int.MaxValue quotas lift the default size limits, so large enumerations are
                // not rejected on receipt.
                http.MaxReceivedMessageSize = int.MaxValue;
                http.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                http.ReaderQuotas.MaxArrayLength = int.MaxValue;
                http.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                http.SendTimeout = timeout;
                http.TextEncoding = System.Text.Encoding.UTF8;
                return http;
            }
            // The binding starts unsecured; anonymous stays that way, matching the suffix-less
            // address GetAddress builds for it.
            NetTcpBinding tcp = new NetTcpBinding(SecurityMode.None);
            tcp.MaxReceivedMessageSize = int.MaxValue;
            tcp.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            tcp.ReaderQuotas.MaxArrayLength = int.MaxValue;
            tcp.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            tcp.SendTimeout = timeout;
            if (m_AuthenticationMode != SProxyObject.AuthenticationMode.Anonymous)
            {
                // Every non-anonymous mode uses message security without transport protection.
                // UsernamePassword, CDSPasswordAuthentication and UsernameToken send a user name
                // credential, and the rest send Windows credentials.
                tcp.Security.Mode = SecurityMode.Message;
                tcp.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
                tcp.Security.Message.ClientCredentialType = UsesWindowsCredentials ? MessageCredentialType.Windows : MessageCredentialType.UserName;
            }
            return tcp;
        }

        /// <summary>
        /// This property is shared by CreateBinding and CreateChannel, so the binding's credential
        /// type, the endpoint identity and the credentials set on the factory always agree.
        /// </summary>
        private bool UsesWindowsCredentials
        {
            get
            {
                return m_AuthenticationMode == SProxyObject.AuthenticationMode.Windows
                    || m_AuthenticationMode == SProxyObject.AuthenticationMode.WindowsIntegrated
                    || m_AuthenticationMode == SProxyObject.AuthenticationMode.CurrentCredentials;
            }
        }

        /// <summary>A channel of <typeparamref name="T"/> from the pooled factory.</summary>
        internal T CreateChannel<T>(int timeout) where T : class
        {
            ChannelFactory<T> factory;
            // Lookup and insert run under one lock, so two threads asking for the same contract do
            // not both build a factory.
            lock (m_Pool)
            {
                ChannelFactory pooled;
                if (m_Pool.TryGetValue(typeof(T), out pooled))
                {
                    // The cast holds because only a ChannelFactory<T> is ever stored under
                    // typeof(T).
                    factory = (ChannelFactory<T>)pooled;
                }
                else
                {
                    Uri address = GetAddress(typeof(T));
                    // Only the user name modes over net.tcp get a DNS identity; Windows, anonymous
                    // and https endpoints keep a plain address.
                    EndpointAddress endpoint = m_BaseProtocol != SProxyObject.BaseProtocol.Https && m_AuthenticationMode != SProxyObject.AuthenticationMode.Anonymous && !UsesWindowsCredentials
                        // The user name endpoints sign with the store's certificate "CN=IpPbx".
                        ? new EndpointAddress(address, EndpointIdentity.CreateDnsIdentity("IpPbx"))
                        : new EndpointAddress(address);
                    factory = new ChannelFactory<T>(CreateBinding(), endpoint);
                    if (m_BaseProtocol != SProxyObject.BaseProtocol.Https && m_AuthenticationMode != SProxyObject.AuthenticationMode.Anonymous)
                    {
                        if (UsesWindowsCredentials)
                        {
                            // With no user name, the Windows credential is left at its default,
                            // the account the code runs under; otherwise the given name and
                            // password are used.
                            if (!string.IsNullOrEmpty(m_Username))
                            {
                                factory.Credentials.Windows.ClientCredential = new NetworkCredential(m_Username, m_Password);
                            }
                        }
                        else
                        {
                            // Null becomes an empty string, so the factory never gets a null user
                            // name or password.
                            factory.Credentials.UserName.UserName = m_Username ?? string.Empty;
                            factory.Credentials.UserName.Password = m_Password ?? string.Empty;
                        }
                    }
                    m_Pool[typeof(T)] = factory;
                }
            }
            // The channel is created after the lock is released, so only the pool lookup is
            // serialized.
            T channel = factory.CreateChannel();
            // A zero or negative timeout keeps the channel's operation timeout at the binding's
            // SendTimeout, which comes from RequestTimeout.
            if (timeout > 0)
            {
                ((IContextChannel)channel).OperationTimeout = TimeSpan.FromMilliseconds(timeout);
            }
            return channel;
        }
    }
}
