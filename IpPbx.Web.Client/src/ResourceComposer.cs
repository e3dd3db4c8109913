using System;
using System.Collections.Generic;
using System.Drawing;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Globalization;
using System.Web.Script.Serialization;

using IpPbx.Web.Model;
using Version = System.Version;

using NLog;
#if !(QML)
using NLog.Targets;
#endif

#pragma warning disable 1591

namespace IpPbx.Web.Client {
    internal partial class ResourceComposer {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        private static Dictionary<Type, string> urlMap;

        private readonly ApiType apiType;
        private readonly Platform platform;
        private readonly Version version;

        private AuthenticationResult accessTicket;
        private string ipPbxServerAddress = string.Empty;

        internal ResourceComposer(Version version, Platform platform, ApiType apiType) {
            Trace.Info(string.Empty);

            this.version = version;
            this.platform = platform;
            this.apiType = apiType;
        }

        internal AuthenticationResult AccessTicket {
            get { return accessTicket; }
            set { accessTicket = value; }
        }

        internal HttpClient DataHttpClient { get; set; }

        /// <summary>The server certificate check of RestProxy.LogIn, given to each handler of the REST calls.</summary>
        internal Func<HttpRequestMessage, X509Certificate2, X509Chain, SslPolicyErrors, bool> ServerCertificateValidation { get; set; }

        public Phonebook GlobalPhonebook { get; set; }

        /// <summary>
        /// Changes the user password.
        /// </summary>
        /// <param name="username">The login name of the user who owns the password.</param>
        /// <param name="oldPassword">The current password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <exception cref="InvalidCredentialException">Cannot login because of wrong account credentials (name or password).</exception>
        /// <returns>True if password was changed successfully; otherwise, false.</returns>
        public bool ChangePassword(string username, SecureString oldPassword, SecureString newPassword) {
            Trace.Info(string.Empty);

            var newPasswordPointer = IntPtr.Zero;
            var oldPasswordPointer = IntPtr.Zero;
            var baseUri = new Uri(GetBaseUri(ipPbxServerAddress));

            using (var httpClient = new HttpClient(new HttpClientHandler { UseProxy = false, ServerCertificateCustomValidationCallback = ServerCertificateValidation }, true)) {
                httpClient.BaseAddress = baseUri;

                HttpResponseMessage response;
                try {
                    newPasswordPointer = Marshal.SecureStringToGlobalAllocUnicode(newPassword);
                    oldPasswordPointer = Marshal.SecureStringToGlobalAllocUnicode(oldPassword);

                    var serializer = new JavaScriptSerializer();
                    var content = new StringContent(
                        serializer.Serialize(
                            new CredentialChange {
                                UserName = username,
                                OldPassword = Marshal.PtrToStringUni(oldPasswordPointer),
                                NewPassword = Marshal.PtrToStringUni(newPasswordPointer),
                            }), Encoding.UTF8, "application/json");
                    response = httpClient.PostAsync("login/credentials", content).Result;
                }
                finally {
                    Marshal.ZeroFreeGlobalAllocUnicode(newPasswordPointer);
                    Marshal.ZeroFreeGlobalAllocUnicode(oldPasswordPointer);
                }

                if (response.StatusCode == HttpStatusCode.Forbidden ||
                    response.StatusCode == HttpStatusCode.Unauthorized) {
                    throw new InvalidCredentialException("Cannot get authentication result from CDS.");
                }

                response.EnsureSuccessStatusCode();
            }

            return true;
        }

        internal void Delete<T>(int id = 0) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var httpBody = UriForModel<T>(null, id);

            var response = DataHttpClient.DeleteAsync(httpBody.ToString()).Result;
            response.EnsureSuccessStatusCode();
        }

        internal List<T> GetArrayOfModel<T>(Dictionary<string, string> parameters = null) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var uri = UriForModel<T>(parameters);

            var response = DataHttpClient.GetAsync(uri.ToString()).Result;
            response.EnsureSuccessStatusCode();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<T>>(response.Content.ReadAsStringAsync().Result);
        }

        internal string GetBaseUri(string serverIp) {
            // "https://{serverIP}:9100/{platform}/{apiType}/v{version.Major}.{version.Minor}/"
            var baseUri = new StringBuilder("https://{serverIP}:9100/{platform}/{apiType}/{version}/");
            baseUri.Replace("{serverIP}", serverIp);
            baseUri.Replace("{platform}", platform.ToString());
            baseUri.Replace("{apiType}", apiType.ToString());
            baseUri.Replace("{version}", string.Format("v{0}.{1}", version.Major, version.Minor));
            Trace.Trace("Base Uri: '{0}'", baseUri.ToString());

            return baseUri.ToString();
        }

        internal Image GetImage() {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var response = DataHttpClient.GetAsync(string.Format("user/{0}/image", accessTicket.UserId)).Result;
            response.EnsureSuccessStatusCode();

            using (var memoryStream = new MemoryStream()) {
                using (var stream = response.Content.ReadAsStreamAsync().Result) {
                    stream.CopyTo(memoryStream);
                    memoryStream.Flush();
                }
                return Image.FromStream(memoryStream);
            }
        }

        internal T GetModel<T>(int id = 0, int id2 = 0) {
            return GetModel<T>(id, null, id2);
        }

        internal T GetModel<T>(Dictionary<string, string> parameters) {
            return GetModel<T>(0, parameters, 0);
        }

        internal SipRegisterToken GetSipRegisterToken() {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var content = new StringContent(string.Empty);
            var response =
                DataHttpClient.PostAsync(string.Format("user/{0}/sipregistertoken", accessTicket.UserId), content).Result;
            response.EnsureSuccessStatusCode();
            return
                Newtonsoft.Json.JsonConvert.DeserializeObject<SipRegisterToken>(response.Content.ReadAsStringAsync().Result);
        }

        internal void PostPresencePublication(PresencePublication presencePublication) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var serializer = new JavaScriptSerializer();
            var content = new StringContent(serializer.Serialize(presencePublication), Encoding.UTF8, "application/json");
            var uri = UriForModel<PresencePublication>();

            var response = DataHttpClient.PostAsync(uri.ToString(), content).Result;
            response.EnsureSuccessStatusCode();
        }

        internal void LogIn(string ipPbxServerAddress, string username, SecureString password, bool isWindowsLogin) {
            Trace.Debug("------------------------------------------------------------");
            Trace.Debug("IpPbx Server:   {0}", ipPbxServerAddress);
            Trace.Debug("Username:       {0}", username);
            Trace.Debug("IsWindowsLogin: {0}", isWindowsLogin);
            Trace.Debug("------------------------------------------------------------");

            this.ipPbxServerAddress = ipPbxServerAddress;

            var baseUri = GetBaseUri(this.ipPbxServerAddress);
            Trace.Info("Base Uri: '{0}'", baseUri);

            // Get authentication result from CDS.
            //.NET framework: This class supports the Mono runtime, but the proxy semantics are different when running under Mono.
            //A proxy server can be explicitly set by creating a WebProxy instance, or the proxy server can be set at the process
            //level for all HttpWebRequest instances created. Proxy can be set at the HttpWebRequest level, or using the default
            //global proxy value.
            var httpClientHandler = new HttpClientHandler {
                UseProxy = false,
                AllowAutoRedirect = false,
                ServerCertificateCustomValidationCallback = ServerCertificateValidation,
            };

            DataHttpClient = new HttpClient(httpClientHandler) {
                BaseAddress = new Uri(baseUri),
            };

            accessTicket = isWindowsLogin
                ? AcquireTokenWithWindowsLogin(username)
                : AcquireTokenWithUsernamePassword(username, password);

            DataHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", accessTicket.AccessToken);

            BuildUrlMap();
        }

        internal void PutListOfModels<T>(List<T> modelList) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            // Body of put request is a list of a single type
            var uri = UriForModel<T>();
            var serializer = new JavaScriptSerializer();
            var content = new StringContent(serializer.Serialize(modelList), Encoding.UTF8, "application/json");
            var response = DataHttpClient.PutAsync(uri.ToString(), content).Result;
            response.EnsureSuccessStatusCode();
        }

        internal void PutModel<T>(T model = default(T), int id = 0, string optionalUri = null, object optionalBody = null) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var uri = UriForModel<T>(null, id, 0, optionalUri);
            var serializer = new JavaScriptSerializer();
            var content = new StringContent(serializer.Serialize(optionalBody ?? model), Encoding.UTF8, "application/json");

            var response = DataHttpClient.PutAsync(uri.ToString(), content).Result;
            response.EnsureSuccessStatusCode();
        }

        internal void RefreshToken(string refreshtoken) {
            Trace.Info(string.Empty);

            var baseUri = new Uri(GetBaseUri(ipPbxServerAddress));

            using (var httpClient = new HttpClient(new HttpClientHandler { UseProxy = false, ServerCertificateCustomValidationCallback = ServerCertificateValidation }, true)) {
                httpClient.BaseAddress = baseUri;

                var actionUri = string.Format("login/refreshtoken?token={0}", refreshtoken);

                var response = httpClient.PostAsync(actionUri, new StringContent(string.Empty, Encoding.UTF8, "application/json")).Result;
                response.EnsureSuccessStatusCode();
                var result = response.Content.ReadAsStringAsync().Result;

                accessTicket = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthenticationResult>(result);
                DataHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", accessTicket.AccessToken);
            }
        }

        internal void SetImage(Image image) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            using (var memoryStream = new MemoryStream()) {
                image.Save(memoryStream, image.RawFormat);
                memoryStream.Seek(0, SeekOrigin.Begin);
                var content = new StreamContent(memoryStream);

                var response = DataHttpClient.PutAsync(string.Format("user/{0}/image", accessTicket.UserId), content).Result;
                response.EnsureSuccessStatusCode();
            }
        }

        internal StringBuilder UriForModel<T>(Dictionary<string, string> parameters = null, int id = 0, int id2 = 0, string optionalUri = "") {
            Trace.Info("<" + typeof(T) + ">()");

            var type = typeof(T);
            if (!urlMap.ContainsKey(type)) {
                throw new ArgumentException(string.Format("Cannot find url for type {0}.", type.FullName));
            }

            var uri = new StringBuilder();
            uri.Append(urlMap[type]);

            // Include id
            if (id != 0) {
                uri.Append("/");
                uri.Append(id.ToString(CultureInfo.InvariantCulture));
            }

            // Include 2nd id
            if (id2 != 0) {
                uri.Append("/");
                uri.Append(id2.ToString(CultureInfo.InvariantCulture));
            }

            // Include query parameters.
            if (parameters != null && parameters.Count > 0) {
                if (type == typeof(Employee)) uri.Append("/");
                uri.Append("?");
                foreach (var parameter in parameters) {
                    uri.AppendFormat("{0}={1}&", parameter.Key, parameter.Value);
                }
                // Remove trailing &.
                uri.Remove(uri.Length - 1, 1);
            }

            // Include optionalUri.
            if (!string.IsNullOrEmpty(optionalUri)) {
                uri.Append("/");
                uri.Append(optionalUri);
            }

            // Replace {userid}.
            uri.Replace("{userid}", AccessTicket.UserId.ToString(CultureInfo.InvariantCulture));

            return uri;
        }

        private static void BuildUrlMap() {
            Trace.Info(string.Empty);

            urlMap = new Dictionary<Type, string> {
                { typeof(Credentials),                  "login/acquiretoken" },
                { typeof(CredentialChange),             "login/credentials" },
                { typeof(TenantInfo),                   "login/tenantinfo" },
                { typeof(User),                         "user/{userid}" },
                { typeof(Call),                         "user/{userid}/calls" },
                { typeof(CallConfiguration),            "user/{userid}/callconfiguration" },
                { typeof(CtiConfiguration),             "user/{userid}/cticonfiguration" },
                { typeof(Employee),                     "employees" },
                { typeof(Favorite),                     "user/{userid}/favorites" },
                { typeof(FaxConfiguration),             "user/{userid}/faxconfiguration" },
                { typeof(FeatureProfile),               "user/{userid}/featureprofile" },
                { typeof(ForwardingConfiguration),      "user/{userid}/forwardingconfiguration" },
                { typeof(Group),                        "user/{userid}/groups" },
                { typeof(Location),                     "user/{userid}/location" },
                { typeof(Number),                       "user/{userid}/numbers" },
                { typeof(PresenceConfiguration),        "user/{userid}/presenceconfiguration" },
                { typeof(PresencePublication),          "user/{userid}/presencepublication" },
                { typeof(RemoteInquiryConfiguration),   "user/{userid}/remoteinquiryconfiguration" },
                { typeof(RemoteInquiryCredentials),     "user/{userid}/remoteinquirycredentials" },
                { typeof(SipRegisterToken),             "user/{userid}/sipregistertoken" },
                { typeof(Tenant),                       "user/{userid}/tenant" },
                { typeof(ProfileEntry),                 "user/{userid}/userprofile" }
            };
        }

        private static bool IsTokenExpired(string token) {
            var jwt = (JwtSecurityToken)new JwtSecurityTokenHandler().ReadToken(token);
            return DateTime.UtcNow > jwt.ValidTo;
        }

        private AuthenticationResult AcquireTokenWithUsernamePassword(string username, SecureString password) {
            Trace.Info("Username: {0}", username);

            var passwordPointer = IntPtr.Zero;
            var baseUri = new Uri(GetBaseUri(ipPbxServerAddress));

            Trace.Info("Base Uri: {0}", baseUri);
            using (var httpClient = new HttpClient(new HttpClientHandler { UseProxy = false, ServerCertificateCustomValidationCallback = ServerCertificateValidation }, true)) {
                httpClient.BaseAddress = baseUri;

                HttpResponseMessage response;

                try {
                    passwordPointer = Marshal.SecureStringToGlobalAllocUnicode(password);

                    var serializer = new JavaScriptSerializer();
                    var content = new StringContent(
                        serializer.Serialize(
                            new Credentials {
                                UserName = username,
                                Password = Marshal.PtrToStringUni(passwordPointer),
                            }), Encoding.UTF8, "application/json");
                    response = httpClient.PostAsync("login/AcquireToken", content).Result;
                }
                finally {
                    Marshal.ZeroFreeGlobalAllocUnicode(passwordPointer);
                }

                if (response.StatusCode == HttpStatusCode.Forbidden ||
                    response.StatusCode == HttpStatusCode.Unauthorized) {
                    throw new InvalidCredentialException("Cannot get authentication result from CDS.");
                }

                response.EnsureSuccessStatusCode();
                var result = response.Content.ReadAsStringAsync().Result;
                var auth = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthenticationResult>(result);
                Trace.Debug("UserId:       {0}", auth.UserId);
                Trace.Debug("AccessToken:  {0}", string.IsNullOrEmpty(auth.AccessToken) ? string.Empty : "*****");
                Trace.Debug("RefreshToken: {0}", string.IsNullOrEmpty(auth.RefreshToken) ? string.Empty : "*****");

                return auth;
            }
        }

        private AuthenticationResult AcquireTokenWithWindowsLogin(string username) {
            Trace.Info(string.Empty);
            var handler = new HttpClientHandler();
            handler.UseDefaultCredentials = true;
            // .NET framework: This class supports the Mono runtime, but the proxy semantics are different when running under
            // Mono. A proxy server can be explicitly set by creating a WebProxy instance, or the proxy server can be set at the
            // process level for all HttpWebRequest instances created. Proxy can be set at the HttpWebRequest level, or using the
            // default global proxy value.
            handler.UseProxy = false;
            handler.ServerCertificateCustomValidationCallback = ServerCertificateValidation;
            var baseUri = new Uri(GetBaseUri(ipPbxServerAddress));

            using (var httpClient = new HttpClient(handler, true)) {
                httpClient.BaseAddress = baseUri;
                var serializer = new JavaScriptSerializer();
                var content = new StringContent(username != string.Empty ? serializer.Serialize(
                            new WindowsLoginCredentials {
                                UserName = username
                            }) : string.Empty, Encoding.UTF8, "application/json");
                var response =
                    httpClient.PostAsync("windowslogin/AcquireToken", content).Result;
                if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized) {
                    throw new InvalidCredentialException("Cannot get authentication result from CDS.");
                }

                response.EnsureSuccessStatusCode();
                var result = response.Content.ReadAsStringAsync().Result;
                return Newtonsoft.Json.JsonConvert.DeserializeObject<AuthenticationResult>(result);
            }
        }

        private T GetModel<T>(int id, Dictionary<string, string> parameters, int id2) {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var uri = UriForModel<T>(parameters, id, id2);

            var response = DataHttpClient.GetAsync(uri.ToString()).Result;
            response.EnsureSuccessStatusCode();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
        }
    }
}
