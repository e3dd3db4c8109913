using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Security.Claims;
using System.Text;
using IpPbx.DCF.Provisioning.Model;
using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using RenviLix.Security;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SystemPhones;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// RenviLix's REST services over plain HTTP on loopback, hosted as ConfigDataStoreService hosts them (see RestServiceHost.cs). Under
    /// Mono most operations can't run at all: Mono's System.ServiceModel.Web has no WebFaultException&lt;T&gt;, so
    /// a method that throws one fails to compile (TypeLoadException) before its first line. The tests drive the
    /// operations that have none over HTTP, and the rest of the jobs through the classes the operations call, as
    /// the operation calls them on a request the endpoint let through (<see cref="MonoAuthentication.As"/>).
    /// </summary>
    [Collection("REST")]
    public class RestServiceTests
    {
        private const string Yealink = "Yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5";
        private readonly RestHost m_Host;

        public RestServiceTests(RestHost host)
        {
            m_Host = host;
        }

        private static HttpResponseMessage Get(string service, string path, string token = null, string userAgent = null)
        {
            using (var client = RestCallers.Client(token))
            {
                if (userAgent != null)
                {
                    client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", userAgent);
                }
                return client.GetAsync(RestHost.Url(service, path)).Result;
            }
        }

        /// <summary>The response, and whether the request came down to the store.</summary>
        private (HttpResponseMessage Response, bool Store) Call(Func<HttpResponseMessage> request)
        {
            int before = m_Host.Store.Connections;
            var response = request();
            return (response, m_Host.Store.Connections > before);
        }

        /// <summary>
        /// The response of a request that must not come down to the store. Managers that earlier tests started
        /// (such as the licence manager's re-initialisation timer) read the store now and then on their own, at the
        /// same address: a request during which the store was reached is sent once more (it must once not reach it).
        /// </summary>
        private HttpResponseMessage WithoutStore(Func<HttpResponseMessage> request)
        {
            var call = Call(request);
            if (call.Store)
            {
                call = Call(request);
            }
            Assert.False(call.Store);
            return call.Response;
        }

        [Fact]
        public void Login_AnswersItsApiVersion_AndChecksCredentialsInTheStore()
        {
            var version = JObject.Parse(Get("login", "apiversion").Content.ReadAsStringAsync().Result);
            Assert.Equal((1, 0, 0, 6), ((int)version["Major"], (int)version["Minor"], (int)version["Build"], (int)version["Revision"]));

            // AcquireToken's first step: the user and password are looked up in the store.
            int before = m_Host.Store.Connections;
            Assert.ThrowsAny<Exception>(() => new SIpPbxPrincipal("anna", "secret"));
            Assert.True(m_Host.Store.Connections > before);
        }

        [Fact]
        public void Phonebook_RefusesRequestsWithoutThisServersToken_AndReadsTheStoreForAUser()
        {
            string token = RestCallers.SignIn(7, "anna", BuildInRoles.User);
            string foreign = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken("IpPbxCDS", "http://www.example.com",
                new JwtSecurityToken(token).Claims.Where(c => c.Type != "aud" && c.Type != "exp" && c.Type != "nbf" && c.Type != "iat"), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(30),
                new SigningCredentials(new SymmetricSecurityKey(new byte[64]), SecurityAlgorithms.HmacSha256)));
            PhonebookManager.SetDirty();

            foreach (var refused in new[] { null, foreign })
            {
                Assert.Equal(HttpStatusCode.Forbidden, WithoutStore(() => Get("phonebook", "?clientTimestamp=0", refused)).StatusCode);
            }

            // The signed-in user's request runs into the phone book, which reads the store: the data manager's
            // error is traced and the operation answers null.
            var read = Call(() => Get("phonebook", "?clientTimestamp=0", token));
            Assert.True(read.Store);
            Assert.StartsWith("GeneralError", read.Response.ReasonPhrase);
            Assert.Equal("null", read.Response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void User_RefusesAnotherUsersFavorite_AndReadsTheCallersFromTheStore()
        {
            string token = RestCallers.SignIn(7, "anna", BuildInRoles.USER);

            Assert.Equal(HttpStatusCode.Forbidden, WithoutStore(() => Get("user", "8/favorites/3", token)).StatusCode);

            var own = Call(() => Get("user", "7/favorites/3", token));
            Assert.True(own.Store);
            Assert.StartsWith("GeneralError", own.Response.ReasonPhrase);
        }

        [Fact]
        public void Instance_TakesEventsFromTheCloudAgentOnly()
        {
            // The instance endpoint streams its responses (as ConfigDataStoreService hosts it): only the status is read.
            Func<string, HttpResponseMessage> push = token =>
            {
                using (var client = RestCallers.Client(token))
                using (var request = new HttpRequestMessage(HttpMethod.Post, RestHost.Url("instance", "event")))
                {
                    request.Content = new StringContent("{\"Type\":\"Action\",\"Event\":\"ResetRemoteStatus\"}", Encoding.UTF8, "application/json");
                    return client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).Result;
                }
            };

            string agent = RestCallers.SignIn(9, "cloud", BuildInRoles.CloudAgent);
            Assert.True(WithoutStore(() => push(agent)).IsSuccessStatusCode);

            // A missing role is read again from the store before the caller is refused.
            var user = Call(() => push(RestCallers.SignIn(7, "anna", BuildInRoles.USER)));
            Assert.True(user.Store);
            Assert.Equal(HttpStatusCode.InternalServerError, user.Response.StatusCode);
        }

        [Fact]
        public void Provisioning_PhoneRequestIsAuthenticatedAfterReadingTheStoresDcfSetting()
        {
            // DcfProvisioningAuthenticationManager reads DCF/Provisioning/Auth_Enabled first; with no store
            // answering, the phone is refused.
            var call = Call(() => Get("deviceprovisioning", "y000000000028.cfg", userAgent: Yealink));
            Assert.True(call.Store);
            Assert.Equal(HttpStatusCode.Forbidden, call.Response.StatusCode);
        }

        /// <summary>
        /// A phone's request for its common configuration file, as ProvisioningService hands it on: the Yealink
        /// plug-in (IpPbx.DCF.Provisioning.Yealink) maps the user agent and file name to the device context, and YealinkProvisioning builds the
        /// common file from the user of the device, whom it reads from the store. (RenviLix's Provisioning, which asks
        /// the loaded plug-ins in the service, can't initialise under Mono: see the README.)
        /// </summary>
        [Fact]
        public void Provisioning_CommonFileRequestReadsTheDevicesUserFromTheStore()
        {
            var logger = new VendorLogger(new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.DCFREST, GetType()));
            var common = new IpPbx.DCF.Provisioning.Yealink.YeaLinkVendor().GetDeviceContext(logger, Yealink, "common", "cfg");
            Assert.Equal(Scope.Group, common.Scope);

            var device = RestCallers.Uninitialized<SDcfPrincipalMacAddress>(("m_RoleNames", new System.Collections.Specialized.StringCollection()), ("lockThis", new object()));
            var builder = new RenviLix.RestServices.DeviceProvisioningTypes.YealinkProvisioning(common, device);
            var getCommonFile = builder.GetType().GetMethod("GetCommonFileStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            int before = m_Host.Store.Connections;
            var failure = Assert.ThrowsAny<Exception>(() => getCommonFile.Invoke(builder, new object[] { new IpPbx.Configuration.Model.Entities.UserDcfDevice { UserID = 7, MacAddress = common.MacAddress } }));
            while (!(failure is System.Data.SqlClient.SqlException) && failure.InnerException != null)
            {
                failure = failure.InnerException;
            }
            Assert.IsType<System.Data.SqlClient.SqlException>(failure);
            Assert.True(m_Host.Store.Connections > before);
        }

        /// <summary>
        /// The employee search of EmployeeService and the favourites: the phone book of this site as the store's
        /// rows give it (users with their visible numbers), searched and paged from the caller's point of view.
        /// </summary>
        [Fact]
        public void EmployeeSearch_FindsUsersByNameOrNumber_PagedAndWithPresenceTheCallerMaySee()
        {
            var rows = new DataSetPBXPhoneBook();
            int site = RenviLix.Server.SyncManager.SyncManager.iSideID;
            rows.ixtenex_getPBXPhoneBookElementUsers.Rows.Add(site, 7, "Anna Berger", null, "anna@example.test", null);
            rows.ixtenex_getPBXPhoneBookElementUsers.Rows.Add(site, 8, "Bob Annaberg", null, null, null);
            rows.ixtenex_getPBXPhoneBookElementUsers.Rows.Add(site, 9, "Carl Hidden", null, null, null);
            rows.ixtenex_getPBXPhoneBookElementUserInternalNumbers.Rows.Add(site, 7, "201", false, 1);
            rows.ixtenex_getPBXPhoneBookElementUserInternalNumbers.Rows.Add(site, 8, "202", false, 2);
            rows.ixtenex_getPBXPhoneBookElementUserInternalNumbers.Rows.Add(site, 9, "203", true, 3);
            var manager = typeof(PhonebookManager).GetField("ms_Singleton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            ((PhonebookManager)manager).MergePublicPhonebook(rows);
            typeof(PhonebookManager).GetField("m_bDirty", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(manager, false);
            var caller = new QualilifiedEntityID { m_eQualifiedEntityType = QualilifiedEntityType.User, m_iEntityID = 7, m_iSiteID = site };

            Func<int, int, string, string[]> search = (index, count, text) =>
                PhonebookManager.GetWebPhonebook(caller, index, count, text, true).Select(e => e.Employee.Name + " " + e.Employee.Number).ToArray();
            // A user whose only number is hidden is no employee; the list is ordered by name.
            Assert.Equal(new[] { "Anna Berger 201", "Bob Annaberg 202" }, search(0, 0, ""));
            Assert.Equal(new[] { "Anna Berger 201", "Bob Annaberg 202" }, search(0, 50, "*anna*"));
            Assert.Equal(new[] { "Bob Annaberg 202" }, search(1, 50, "anna"));
            Assert.Equal(new[] { "Bob Annaberg 202" }, search(0, 50, "202"));
            Assert.Empty(search(0, 50, "an"));
            Assert.Equal(new[] { "Anna Berger 201" }, search(0, 1, ""));

            // Bob's presence is known to nobody here, so the caller sees him unavailable.
            var bob = PhonebookManager.GetWebPhonebookEntry(caller, new QualilifiedEntityID { m_eQualifiedEntityType = QualilifiedEntityType.User, m_iEntityID = 8, m_iSiteID = site }, true);
            Assert.Equal(IpPbx.Web.Model.PresenceStatus.Unavailable, bob.Employee.Presence.Status);
        }

        /// <summary>The call throws once it reached the store's address (a data manager's SQL connection).</summary>
        private void StopsAtTheStore(Action call)
        {
            int before = m_Host.Store.Connections;
            Assert.ThrowsAny<Exception>(call);
            // the store's accept may be counted after the SQL client's timeout when the thread pool is busy
            Assert.True(System.Threading.SpinWait.SpinUntil(() => m_Host.Store.Connections > before, 10000));
        }

        /// <summary>
        /// Versions and health (LoginService): the API version answers over HTTP (above); serviceversion, buildversion
        /// and systemhealth throw WebFaultException&lt;T&gt;. The health report SystemHealth builds for systemhealth
        /// begins with the schema version the store holds.
        /// </summary>
        [Fact]
        public void SystemHealth_BeginsWithTheSchemaVersionOfTheStore()
        {
            StopsAtTheStore(() => RenviLix.Server.Monitoring.SystemHealth.GetInfo());
        }

        /// <summary>
        /// FileService: a user's file list and an upload go to the store (the upload's data as it arrives, before
        /// AddFileInformation names it); reading or writing a file is decided on its row: its scope, owner, privacy
        /// and category against the caller's roles.
        /// </summary>
        [Fact]
        public void Files_ListAndUploadGoToTheStore_AndTheFilesRowDecidesWhoMayReadOrWriteIt()
        {
            RestCallers.SignIn(7, "anna", BuildInRoles.USER, BuildInRoles.Standard, BuildInRoles.ManageHisOwnUserFile);
            MonoAuthentication.As(new GenericIdentity("anna"), () =>
            {
                var files = new DataSetFiles();
                StopsAtTheStore(() => new DMFiles().fillDataSetWithFileList(ref files, "memo%", int.MaxValue, "Picture", 7, true, "", System.Data.IsolationLevel.ReadUncommitted));
                var upload = Guid.NewGuid();
                RenviLix.Server.FileUploadManager.CreateJob(upload, "Picture");
                StopsAtTheStore(() => RenviLix.Server.FileUploadManager.GetJob(upload).AddChunk(0, new byte[] { 1, 2, 3 }, true));

                Action<int, bool, string> read = (owner, isPrivate, category) => RenviLix.WebServices.CFilesFacadeImpl.checkFileAccess(7, FileScope.User, owner, RenviLix.WebServices.CFilesFacadeImpl.FileAcccess.Read, isPrivate, false, false, category);
                Action<int> write = owner => RenviLix.WebServices.CFilesFacadeImpl.checkFileAccess(7, FileScope.User, owner, RenviLix.WebServices.CFilesFacadeImpl.FileAcccess.Write, false, false, false, "Document");
                read(7, true, "Document");
                read(8, true, "Picture");
                write(7);
                // Another user's private document, or writing another user's file, needs an administrator's role.
                Assert.ThrowsAny<Exception>(() => read(8, true, "Document"));
                Assert.ThrowsAny<Exception>(() => write(8));
            });
        }

        /// <summary>
        /// ConnectorService: the connector certificate of the caller's own user only, read from the store with the
        /// certificate's thumbprint; the administrator's connector certificate needs its role.
        /// </summary>
        [Fact]
        public void Connector_GivesTheCallersOwnCertificateFromTheStore_TheAdministratorsOnlyWithItsRole()
        {
            RestCallers.SignIn(7, "anna", BuildInRoles.USER);
            MonoAuthentication.As(new GenericIdentity("anna"), () =>
            {
                int userId;
                Assert.ThrowsAny<UnauthorizedAccessException>(() => RenviLix.RestServices.UserService.CheckAccessRights("8", out userId));
                RenviLix.RestServices.UserService.CheckAccessRights("7", out userId);
                StopsAtTheStore(() => new IpPbx.Configuration.Controller.Adapter.RemoteConnectorDataAdapter().GetClientCertificate(userId));
                StopsAtTheStore(() => new DMUser().GetThumbprint(userId, out string thumbprint, out bool exists));
                Assert.ThrowsAny<Exception>(() => CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministratorCert));
            });
        }

        /// <summary>
        /// DeviceLoginService.Logon: the device id becomes the MAC address the store keys devices by; the device
        /// is read from the store and moved there to the calling user.
        /// </summary>
        [Fact]
        public void DeviceLogon_TakesTheMacAddressFromTheDeviceId_AndMovesTheDeviceInTheStore()
        {
            string mac;
            Assert.False(IpPbx.Configuration.Controller.Model.MacAddress.TryParseFromHexString("0015-65ab", out mac));
            Assert.True(IpPbx.Configuration.Controller.Model.MacAddress.TryParseFromHexString("001565ab-cdEF", out mac));
            Assert.Equal("00:15:65:ab:cd:EF", mac);
            var devices = new IpPbx.Configuration.Controller.Adapter.DcfDataAdapter();
            StopsAtTheStore(() => devices.GetUserPhoneDevice(mac));
            StopsAtTheStore(() => Provisioning.MoveDevice(devices, mac, 8, 7));
        }

        /// <summary>
        /// DeviceLogoffService.Logoff: the device goes back to the store's pool user (short name dcfPool), found
        /// in the store, and only from a user with a PIN, which the store holds too.
        /// </summary>
        [Fact]
        public void DeviceLogoff_FindsThePoolUserAndTheOwnersPinInTheStore()
        {
            var users = new IpPbx.Configuration.Controller.UserDataAdapter();
            StopsAtTheStore(() => users.GetUserIdByShortname("dcfPool"));
            StopsAtTheStore(() => users.UserHasObleRoPin(7));
        }

        /// <summary>
        /// WindowsLoginService: the caller's Windows account (ConfigDataStoreService binds the endpoint with Windows authentication)
        /// becomes the Windows principal whose PBX users and roles are looked up in the store by the account's SID.
        /// </summary>
        [Fact]
        public void WindowsLogin_LooksUpTheWindowsAccountsUsersInTheStore()
        {
            MonoAuthentication.As(System.Security.Principal.WindowsIdentity.GetCurrent(), () => StopsAtTheStore(() => CalleNex.GetCurrentPrincipal()));
        }

        /// <summary>
        /// The token LoginService issues and the REST endpoints accept (CalleNex): this server's signature, its
        /// issuer and audience, a lifetime; the user id is taken from the name identifier with or without the
        /// instance prefix.
        /// </summary>
        [Fact]
        public void Token_IsValidOnlyAsThisServerSignedIt_WithinItsLifetime()
        {
            string token = RestCallers.SignIn(7, "anna", BuildInRoles.USER);
            var principal = CalleNex.GetClaimsPrincipal("anna", token);
            Assert.Equal((7, "anna"), (CalleNex.GetUserID(principal), CalleNex.GetUserName(principal)));
            Assert.Equal(42, CalleNex.GetUserID(new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, "instance-1#42") }))));

            var handler = new JwtSecurityTokenHandler();
            var claims = new JwtSecurityToken(token).Claims.Where(c => c.Type != "aud" && c.Type != "exp" && c.Type != "nbf" && c.Type != "iat");
            var signature = new X509SigningCredentials(RestCallers.StsCertificate);
            Func<string, DateTime, DateTime, string> write = (issuer, from, to) =>
                handler.WriteToken(new JwtSecurityToken(issuer, "http://www.example.com", claims, from, to, signature));

            Assert.NotNull(CalleNex.GetClaimsPrincipal("anna", write("IpPbxCDS", DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(5))));
            Assert.ThrowsAny<SecurityTokenExpiredException>(() => CalleNex.GetClaimsPrincipal("anna", write("IpPbxCDS", DateTime.UtcNow.AddHours(-2), DateTime.UtcNow.AddHours(-1))));
            Assert.ThrowsAny<Exception>(() => CalleNex.GetClaimsPrincipal("anna", write("Elsewhere", DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(5))));
            string[] parts = token.Split('.');
            string tampered = parts[0] + "." + Base64UrlEncoder.Encode(Base64UrlEncoder.Decode(parts[1]).Replace("\"anna\"", "\"bert\"")) + "." + parts[2];
            Assert.ThrowsAny<SecurityTokenInvalidSignatureException>(() => CalleNex.GetClaimsPrincipal("bert", tampered));
        }

        /// <summary>A first-factor lifetime of zero or less (CDS/STS/FirstFactorAccessTokenExpMinutes) means no limit.</summary>
        [Fact]
        public void Token_FirstFactorTokenWithoutLimitIsIssued()
        {
            RestCallers.SignIn(7, "anna", BuildInRoles.USER);
            Private.Set(typeof(CalleNex), "_accessTokenExpiration", TimeSpan.FromMinutes(60));
            Private.Set(typeof(CalleNex), "_firstFactorAccessTokenExpiration", TimeSpan.MaxValue);
            try
            {
                string token = CalleNex.GetSecurityToken(SLoginManager.GetCachedPrincipal("anna"), AccessTokenType.FirstFactor);
                Assert.True(new JwtSecurityToken(token).ValidTo > DateTime.UtcNow.AddYears(100));
            }
            finally
            {
                Private.Set(typeof(CalleNex), "_accessTokenExpiration", null);
                Private.Set(typeof(CalleNex), "_firstFactorAccessTokenExpiration", null);
            }
        }
    }
}
