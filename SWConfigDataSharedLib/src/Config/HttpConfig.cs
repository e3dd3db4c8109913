using System;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text.RegularExpressions;
using SWConfigDataSharedLib.Tracing;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// HTTP configuration of Windows' HTTP.sys for the store's web services: URL reservations
    /// (url acl) of http(s)://+:port/baseUrl/ and the SSL certificate bound to a port
    /// (0.0.0.0:port), done with netsh; answer holds netsh's output. Where HTTP.sys is not there
    /// (not Windows, e.g. under Mono) every call reports failure (false, no certificate) and
    /// traces why.
    /// </summary>
    public static class HttpConfig
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.Datastore, typeof(HttpConfig));

        /// <summary>The reserved URL, e.g. https://+:9100/ippbx/.</summary>
        public static string Url(bool ssl, string baseUrl, int port)
        {
            return string.Format("{0}://+:{1}/{2}/", ssl ? "https" : "http", port, baseUrl.Trim('/'));
        }

        private static string IpPort(int port)
        {
            return "0.0.0.0:" + port;
        }

        /// <summary>
        /// Reserves the URL for the account (default: the network service, as the store's
        /// service runs).
        /// </summary>
        public static bool UrlRegister(bool ssl, string baseUrl, int port, out string answer, NTAccount account = null)
        {
            string user = account != null ? "user=\"" + account.Value + "\"" : "sddl=D:(A;;GX;;;NS)";
            return Netsh("add urlacl url=" + Url(ssl, baseUrl, port) + " " + user, out answer);
        }

        public static bool UrlDeleteRegisteration(bool ssl, string baseUrl, int port, out string answer)
        {
            return Netsh("delete urlacl url=" + Url(ssl, baseUrl, port), out answer);
        }

        /// <summary>
        /// True when HTTP.sys holds a reservation of exactly that URL (for the account, when one is given).
        /// </summary>
        public static bool IsUrlRegistered(bool ssl, string baseUrl, int port, out string answer, NTAccount account = null)
        {
            string url = Url(ssl, baseUrl, port);
            return Netsh("show urlacl url=" + url, out answer) && answer.IndexOf(url, StringComparison.OrdinalIgnoreCase) >= 0
                && (account == null || answer.IndexOf(account.Value, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// The certificate bound to the port (from the machine's personal store) with the binding's
        /// application ID; null when none is bound or it is not in the store.
        /// </summary>
        public static X509Certificate2 GetSslCertificate(int port, out Guid applicationId, out string answer)
        {
            applicationId = Guid.Empty;
            if (!Netsh("show sslcert ipport=" + IpPort(port), out answer))
                return null;
            Match hash = Regex.Match(answer, @"Certificate Hash\s*:\s*([0-9a-fA-F]+)");
            if (!hash.Success)
                return null;
            Match app = Regex.Match(answer, @"Application ID\s*:\s*\{?([0-9a-fA-F\-]{36})\}?");
            if (app.Success)
                applicationId = new Guid(app.Groups[1].Value);
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, hash.Groups[1].Value, false);
                return found.Count > 0 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>Binds the certificate (thumbprint, in the machine's personal store) to the port.</summary>
        public static bool SetSslCertificate(int port, Guid applicationId, string thumbprint, out string answer)
        {
            return Netsh("add sslcert ipport=" + IpPort(port) + " certhash=" + thumbprint + " appid={" + applicationId + "} certstorename=MY", out answer);
        }

        public static bool DeleteSslCertificate(int port, out string answer)
        {
            return Netsh("delete sslcert ipport=" + IpPort(port), out answer);
        }

        /// <summary>Runs "netsh http ..."; true when netsh ends with 0.</summary>
        private static bool Netsh(string arguments, out string answer)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                answer = "HTTP.sys is not available on this platform (" + Environment.OSVersion.Platform + "): netsh http " + arguments;
                ClassTrace.TraceWarning("Netsh", answer);
                return false;
            }
            try
            {
                var info = new ProcessStartInfo("netsh", "http " + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                using (Process process = Process.Start(info))
                {
                    answer = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    ClassTrace.TraceVerbose("Netsh", "netsh http {0}: {1} {2}", arguments, process.ExitCode, answer);
                    return process.ExitCode == 0;
                }
            }
            catch (Exception e)
            {
                answer = e.Message;
                ClassTrace.TraceError("Netsh", "netsh http {0} failed: {1}", arguments, e.Message);
                return false;
            }
        }
    }
}
