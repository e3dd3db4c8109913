using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Timers;

using IpPbx.Web.Model;
using Version = System.Version;

using NLog;
using NLog.Config;
#if !(QML)
using NLog.Targets;
#endif
using Timer = System.Timers.Timer;

namespace IpPbx.Web.Client {
    /// <summary>
    /// This class is a proxy for IP-PBX access.
    /// </summary>
    /// <remarks>
    /// The thread safety of RestProxy and its subordinated classes is ensured by the caller of the methods.
    /// This means, the caller is responsible for invoking the methods serial for single user PC clients, where the only thread is the GUI thread,
    /// and for invoking the methods thread safe for multi user Outlook clients, where more than one thread except the GUI thread, exists.
    /// </remarks>
    public class RestProxy : IRestProxy {
        /// <summary>
        /// The logger instance.
        /// </summary>
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        private readonly ApiType apiType;
        private readonly Platform platform;
        private readonly Timer refreshTimer;

        private readonly Resource resource;
        private readonly Version version;
        private string ipPbxServerAddress;
        private bool isLoggedIn;
        private Notification notification;
        private string thumbprint;

        public RestProxy(Version version, Platform platform, ApiType apiType) {
            this.version = version;
            this.platform = platform;
            this.apiType = apiType;

            Trace.Debug("------------------------------------------------------------");
            Trace.Debug("RestProxy Version:  {0}", this.version);
            Trace.Debug("RestProxy Platform: {0}", this.platform);
            Trace.Debug("RestProxy ApiType:  {0}", this.apiType);
            Trace.Debug("------------------------------------------------------------");

            isLoggedIn = false;

            resource = new Resource(version, platform, apiType);
            refreshTimer = new Timer(3000 * 1000);
            refreshTimer.Elapsed += OnRefreshTimedEvent;
        }

        /// <summary>
        /// Returns the resource type for REST interactions.
        /// </summary>
        public IResource Resource {
            get {
                if (!isLoggedIn) {
                    throw new RestProxyException("Not logged in.");
                }
                return resource;
            }
        }

        /// <summary>
        /// Returns the access ticket which was retrieved from the IP PBX during LogIn.
        /// </summary>
        private AuthenticationResult AccessTicket {
            get { return resource.ResourceComposer.AccessTicket; }
        }

        /// <summary>
        /// The X509 certificate used during https communication.
        /// </summary>
        private X509Certificate2 Certificate { get; set; }

        /// <summary>
        /// Returns the notification object.
        /// </summary>
        /// <remarks>
        /// The instance is created on demand on the first call.
        /// </remarks>
        public Notification Notification {
            get {
                if (!isLoggedIn) {
                    throw new RestProxyException("Not logged in.");
                }

                if (notification != null) {
                    return notification;
                }

                Trace.Info("First call on RestProxy.Notification object, Notification instance will be created.");

                var uri = "wss://{serverIP}:9100/{platform}/{apiType}/{version}/callbacks?AccessToken={accessToken}";
                uri = uri.Replace("{serverIP}", ipPbxServerAddress);
                uri = uri.Replace("{platform}", platform.ToString());
                uri = uri.Replace("{apiType}", apiType.ToString());
                uri = uri.Replace("{version}", string.Format("v{0}.{1}", version.Major, version.Minor));
                uri = uri.Replace("{accessToken}", AccessTicket.AccessToken);

                Trace.Debug("Notification Uri: '{0}'", uri.Replace("AccessToken=" + AccessTicket.AccessToken, "AccessToken=*****"));

                notification = new Notification(uri);
                return notification;
            }
        }

        public bool LogIn(string ipPbxServerAddress, string username, SecureString password, string newThumbprint = "", bool isWindowsLogin = true) {
            try {
                Trace.Debug("------------------------------------------------------------");
                Trace.Debug("IpPbx Server:          {0}", ipPbxServerAddress);
                Trace.Debug("RestProxy ThumbPrint:  {0}", newThumbprint);
                Trace.Debug("Username:              {0}", username);
                Trace.Debug("Password:              {0}", (password == null || password.Length == 0) ? string.Empty : "*****");
                Trace.Debug("IsWindowsLogin:        {0}", isWindowsLogin);
                Trace.Debug("------------------------------------------------------------");

                if (ipPbxServerAddress.Contains(":")) {
                    // Remove port, it is only used internally
                    ipPbxServerAddress = ipPbxServerAddress.Substring(0, ipPbxServerAddress.IndexOf(":"));
                    Trace.Info("IpPbx Server address modified: '{0}'", ipPbxServerAddress);
                }

                thumbprint = newThumbprint;
                this.ipPbxServerAddress = ipPbxServerAddress;

                RemoteCertificateValidationCallback validation =
                    (sender, certificate, chain, error) => {
                        // HttpWebRequest through ServicePointManager, HttpRequestMessage through the HttpClient handlers.
                        var requestUri = sender is HttpRequestMessage ? ((HttpRequestMessage)sender).RequestUri : sender is HttpWebRequest ? ((HttpWebRequest)sender).RequestUri : null;
                        if (requestUri == null ||
                            !string.Equals(requestUri.Host, this.ipPbxServerAddress, StringComparison.OrdinalIgnoreCase)) {
                            return error == SslPolicyErrors.None;
                        }

                        if (this.ipPbxServerAddress.Equals("127.0.0.1")) {
                            Trace.Info("Remote Connector is used. Certificate check not required.");
                            return true;
                        }

                        if (certificate != null && Trace.IsDebugEnabled) {
                            Trace.Debug("X509Certificate Issuer:          {0}", certificate.Issuer);
                            Trace.Debug("X509Certificate Expiration Date: {0}", certificate.GetExpirationDateString());
                            Trace.Debug("X509Certificate Subject:         {0}", certificate.Subject);
                            Trace.Debug("X509Certificate Serial Number:   {0}", certificate.GetSerialNumberString());
                        }

                        if (error == SslPolicyErrors.None) {
                            Trace.Info("Certificate is trusted.");
                            return true;
                        }

                        Certificate = new X509Certificate2(certificate);
                        if (Trace.IsDebugEnabled) {
                            Trace.Debug("X509Certificate2 Thumbprint:     {0}", Certificate.Thumbprint);
                            Trace.Debug("RestProxy Thumbprint:            {0}", thumbprint);
                        }

                        if (thumbprint.Contains(Certificate.Thumbprint)) {
                            Trace.Info("Self-signed Certificate is used. Validation against thumbprint from registry was successful.");
                            return true;
                        }

                        Trace.Error("Certificate validation failed: {0}", error);
                        return false;
                    };
                ServicePointManager.ServerCertificateValidationCallback += validation;
                // Mono's HttpClient never calls ServicePointManager's callback: the handlers of the REST calls get the same check.
                resource.ResourceComposer.ServerCertificateValidation = (request, certificate, chain, error) => validation(request, certificate, chain, error);

                resource.LogIn(this.ipPbxServerAddress, username, password, isWindowsLogin);

                isLoggedIn = true;
                refreshTimer.Enabled = true;

                return true;
            }
            catch (InvalidCredentialException exception) {
                Trace.Warn(exception, "LogIn failed.");
                return false;
            }
            catch (Exception exception) {
                Trace.Error(exception, "LogIn failed.");
                // Currently the CertificateValidationException is thrown in a AuthenticationException context!
                for (var innerException = exception.InnerException;
                    innerException != null;
                    innerException = innerException.InnerException) {
                    if (innerException.GetType() == typeof(AuthenticationException)) {
                        throw new RestProxyCertificateValidationException(innerException.Message, Certificate);
                    };
                }
                throw new RestProxyException("LogIn failed.", exception);
            }
        }

        public void LogOut() {
            Trace.Info(string.Empty);

            try {
                if (!isLoggedIn) {
                    Trace.Info("RestProxy already logged out.");
                    return;
                }

                refreshTimer.Enabled = false;
                isLoggedIn = false;

                resource.LogOut();

                if (notification != null) {
                    notification.Disconnect();
                }
            }
            catch (Exception exception) {
                Trace.Error(exception, "LogOut failed.");
                throw new RestProxyException("LogOut failed.", exception);
            }
        }

        private void OnRefreshTimedEvent(object sender, ElapsedEventArgs e) {
            try {
                resource.ResourceComposer.RefreshToken(AccessTicket.RefreshToken);
            }
            catch (Exception exception) {
                Trace.Error("Auto refresh token failed. " + exception);
            }
        }
    }
}
