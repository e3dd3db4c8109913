using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller.Common;
using LanvaNex.Datamanager;
using RenviLix.Properties;
using RenviLix.Server.Licensing;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.Config
{
    /// <summary>
    /// How this server reaches its license service: the base address, the credentials or client
    /// certificate it authenticates with, the outbound proxy and whether the service's certificate
    /// is checked. A cloud-licensed server takes them from the global config and its activation
    /// document; a hosted cloud server from the RenviLix settings that setup writes.
    /// </summary>
    public class ServerConnectionSettings
    {
        public string BaseAddress { get; set; }

        public string LicenseServerUsername { get; set; }

        public string LicenseServerPassword { get; set; }

        public bool CheckServerSslCertificate { get; set; } = true;

        public IWebProxy Proxy { get; set; }

        public X509Certificate2 ClientCertificate { get; set; }

        /// <summary>
        /// Development switch (global config Server/Licensing/DebugMode): lets the license manager
        /// take a debug serial number when the PBX server reports none.
        /// </summary>
        public static bool DebugMode
        {
            get
            {
                object value = new DMGlobalConfig().ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "DebugMode", false, false);
                return value is bool && (bool)value;
            }
        }

        /// <summary>
        /// The license service from the global config (LicensingServerBaseAddress), authenticated
        /// with the client certificate of the activation document; without an activation document
        /// there is no client certificate yet (activation itself goes this way).
        /// </summary>
        public static ServerConnectionSettings CreateServerConnectionSettingsCloudLicensed(STraceInfo trace, ActivationDocument activationDocument)
        {
            DMGlobalConfig config = new DMGlobalConfig();
            var settings = new ServerConnectionSettings
            {
                BaseAddress = (string)config.ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "LicensingServerBaseAddress", string.Empty, false),
                ClientCertificate = GetClientCertificate(trace, activationDocument),
                Proxy = CreateProxy(trace, config)
            };
            trace.TraceInfo("CreateServerConnectionSettingsCloudLicensed", "BaseAddress: '{0}', ClientCertificate: {1}, Proxy: {2}",
                settings.BaseAddress, settings.ClientCertificate != null, settings.Proxy != null);
            return settings;
        }

        /// <summary>
        /// The cloud back end named by the PowerCloud_License* settings. Setup stores the password
        /// protected for this machine (DPAPI, local machine scope, base64).
        /// </summary>
        public static ServerConnectionSettings CreateServerConnectionSettingsPowerCloud(STraceInfo trace)
        {
            string server = Settings.Default.PowerCloud_LicenseServer;
            var settings = new ServerConnectionSettings
            {
                BaseAddress = string.IsNullOrEmpty(server) || server.Contains("://") ? server : "https://" + server,
                LicenseServerUsername = Settings.Default.PowerCloud_LicenseUser,
                LicenseServerPassword = UnprotectPassword(trace, Settings.Default.PowerCloud_LicensePassword),
                Proxy = CreateProxy(trace, new DMGlobalConfig())
            };
            trace.TraceInfo("CreateServerConnectionSettingsPowerCloud", "BaseAddress: '{0}', User: '{1}'", settings.BaseAddress, settings.LicenseServerUsername);
            return settings;
        }

        /// <summary>
        /// The client certificate of the activation document, opened with this machine's activation
        /// password; null when there is no document or the password does not open it.
        /// </summary>
        public static X509Certificate2 GetClientCertificate(STraceInfo trace, ActivationDocument activationDocument)
        {
            if (activationDocument == null)
            {
                return null;
            }
            string password = RemoteStatus.GetActivationPassword(trace, false);
            if (string.IsNullOrEmpty(password))
            {
                trace.TraceWarning("GetClientCertificate", "No activation password");
                return null;
            }
            try
            {
                return activationDocument.GetCertificate(password);
            }
            catch (Exception ex)
            {
                trace.TraceError("GetClientCertificate", "Cannot open the client certificate: {0}", ex.Message);
                return null;
            }
        }

        private static IWebProxy CreateProxy(STraceInfo trace, DMGlobalConfig config)
        {
            string address = (string)config.ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyAddress", string.Empty, false);
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }
            var proxy = new WebProxy(address);
            string user = (string)config.ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyUser", string.Empty, false);
            if (!string.IsNullOrEmpty(user))
            {
                string password = (string)config.ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyPassword", string.Empty, false);
                proxy.Credentials = new NetworkCredential(user, password.Unprotect());
            }
            trace.TraceVerbose("CreateProxy", "Proxy: '{0}', User: '{1}'", address, user);
            return proxy;
        }

        private static string UnprotectPassword(STraceInfo trace, string protectedPassword)
        {
            if (string.IsNullOrEmpty(protectedPassword))
            {
                return protectedPassword;
            }
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword), null, DataProtectionScope.LocalMachine));
            }
            catch (Exception ex)
            {
                trace.TraceError("UnprotectPassword", "Cannot read the license server password: {0}", ex.Message);
                return null;
            }
        }
    }
}
