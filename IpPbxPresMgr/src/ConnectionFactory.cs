using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using IpPbxCDSSharedServiceLib.Services;
using IpPbxCDSSharedServiceLib.Services.WCFUtils.Header;
using IpPbxPresMgr.SyncManagement.Header;
using IpPbxPresMgr.WCFPresMgrFacade;
using IpPbxPresMgr.WCFPresenceSyncFacade;

namespace IpPbxPresMgr
{
    /// <summary>
    /// Builds the WCF client proxies of the presence manager: to the configuration store (CDS) on
    /// the same machine, and to the presence managers of other sites. Addresses and timeouts come
    /// from the host's appSettings where set (the binding follows the address: net.tcp, http, else
    /// named pipe):
    /// CDSPresenceManagerFacadeAddress (default net.pipe://localhost/ConfigDatastore/WCFPresenceManagerFacadeImpl),
    /// CDSSendTimeoutSeconds (default 60), IntersiteSyncPort (default 9093),
    /// IntersiteSendTimeoutSeconds (default 30), IntersiteCallbackAddress (default: this machine's first IPv4 address).
    /// </summary>
    internal static class ConnectionFactory
    {
        public const string DefaultCDSAddress = "net.pipe://localhost/ConfigDatastore/WCFPresenceManagerFacadeImpl";
        public const int DefaultIntersiteSyncPort = 9093;

        /// <summary>The TCP port of the presence sync facades (this site's and the other sites').</summary>
        public static int IntersiteSyncPort
        {
            get { return IntSetting("IntersiteSyncPort", DefaultIntersiteSyncPort); }
        }

        /// <summary>A new connection to the configuration store, with the normal send timeout.</summary>
        public static WCFPresenceManagerFacadeClient GetPresencePresMgrFacadeFromCDS()
        {
            return GetPresencePresMgrFacadeFromCDS(false);
        }

        /// <summary>
        /// A new connection to the configuration store. bLongOperation: the call carries much data
        /// (whole configuration, batched status lists) and gets the long named-pipe timeout.
        /// </summary>
        public static WCFPresenceManagerFacadeClient GetPresencePresMgrFacadeFromCDS(bool bLongOperation)
        {
            string strUrl = Setting("CDSPresenceManagerFacadeAddress", DefaultCDSAddress);
            TimeSpan tSendTimeout = bLongOperation
                ? WCFHosting.tNamedPipesReceiveTimeout
                : TimeSpan.FromSeconds(IntSetting("CDSSendTimeoutSeconds", 60));
            WCFPresenceManagerFacadeClient newCnx = new WCFPresenceManagerFacadeClient(CreateBinding(strUrl, tSendTimeout), new EndpointAddress(strUrl));
            ConfigureClientEndPoint(newCnx.Endpoint);
            return newCnx;
        }

        /// <summary>
        /// A new connection to the presence sync facade of another site. address: host name or IP
        /// address of its presence manager (or a full net.tcp URL).
        /// </summary>
        public static WCFPresenceSyncFacadeClient GetRemoteSyncFacade(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentException("No address of the remote presence manager", "address");
            }
            string strUrl = address;
            if (!address.Contains("://"))
            {
                string host = address.Contains(":") && !address.StartsWith("[", StringComparison.Ordinal) ? "[" + address + "]" : address;
                strUrl = string.Format(CultureInfo.InvariantCulture, "net.tcp://{0}:{1}/IpPbxSrv/WCFPresenceSyncFacadeImpl",
                    host, IntersiteSyncPort);
            }
            WCFPresenceSyncFacadeClient newCnx = new WCFPresenceSyncFacadeClient(
                CreateBinding(strUrl, TimeSpan.FromSeconds(IntSetting("IntersiteSendTimeoutSeconds", 30))), new EndpointAddress(strUrl));
            ConfigureClientEndPoint(newCnx.Endpoint);
            // The receiving site learns from this header where to call this site back.
            newCnx.Endpoint.Behaviors.Add(new IntersiteBehaviorAttribute(new InterSiteCustomHeaderData { CallbackAddress = GetCallbackAddress() }));
            return newCnx;
        }

        /// <summary>The address other sites call this site back on.</summary>
        internal static IPAddress GetCallbackAddress()
        {
            string configured = ConfigurationManager.AppSettings["IntersiteCallbackAddress"];
            IPAddress result;
            if (!string.IsNullOrEmpty(configured) && IPAddress.TryParse(configured, out result))
            {
                return result;
            }
            try
            {
                return Dns.GetHostAddresses(Dns.GetHostName())
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            }
            catch (SocketException)
            {
                return null;
            }
        }

        private static System.ServiceModel.Channels.Binding CreateBinding(string strUrl, TimeSpan tSendTimeout)
        {
            if (strUrl.StartsWith("net.tcp:", StringComparison.OrdinalIgnoreCase))
            {
                // The presence manager's and the CDS's TCP endpoints run without security.
                NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.None);
                tcpBinding.MaxReceivedMessageSize = int.MaxValue;
                tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                tcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                tcpBinding.SendTimeout = tSendTimeout;
                tcpBinding.OpenTimeout = tSendTimeout < TimeSpan.FromSeconds(10) ? tSendTimeout : TimeSpan.FromSeconds(10);
                return tcpBinding;
            }
            if (strUrl.StartsWith("http:", StringComparison.OrdinalIgnoreCase))
            {
                // A configuration store reached over plain HTTP (no transport session).
                BasicHttpBinding httpBinding = new BasicHttpBinding();
                httpBinding.MaxReceivedMessageSize = int.MaxValue;
                httpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                httpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                httpBinding.SendTimeout = tSendTimeout;
                return httpBinding;
            }
            NetNamedPipeBinding pipeBinding = new NetNamedPipeBinding();
            // 128 MB, so large payloads such as the whole configuration or avatar bitmaps fit.
            pipeBinding.MaxReceivedMessageSize = 134217728;
            pipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            pipeBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            pipeBinding.SendTimeout = tSendTimeout;
            pipeBinding.OpenTimeout = tSendTimeout < TimeSpan.FromSeconds(10) ? tSendTimeout : TimeSpan.FromSeconds(10);
            return pipeBinding;
        }

        /// <summary>Raises the object graph limit, so lists with many users and groups go through.</summary>
        private static void ConfigureClientEndPoint(ServiceEndpoint endPoint)
        {
            foreach (OperationDescription opDescr in endPoint.Contract.Operations)
            {
                DataContractSerializerOperationBehavior dcsBehavior = opDescr.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (dcsBehavior != null)
                {
                    dcsBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }
        }

        private static string Setting(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private static int IntSetting(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value > 0 ? value : defaultValue;
        }
    }
}
