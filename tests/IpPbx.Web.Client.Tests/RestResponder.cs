/*
 * Runs an HTTPS server on loopback port 9100 that answers like the REST API the client tests call,
 * plus a callbacks websocket. Every request goes through Answer, which reads the body, logs
 * method, path and body, and picks a route by string or regex matching. The login routes issue
 * tickets without a bearer check. Every other route first requires the Authorization header to
 * equal the last issued token. The state the routes read and write (log, settings documents, call
 * journal, favorites, image, tokens) sits in public fields so tests can seed and inspect it, and
 * Reset restores the seed data.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using IpPbx.Web.Model;
using Group = IpPbx.Web.Model.Group;
using Mono.Security.X509;
using Newtonsoft.Json;
using WebSocketSharp.Server;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace IpPbx.Web.Client.Tests
{
    /// <summary>
    /// Answers on loopback as the per-user REST API (RenviLix RestServices/Interfaces: login, windowslogin, user,
    /// employees, phonebook) and its callbacks websocket. The client builds https://{server}:9100/IpPbx/Client/v1.0/,
    /// so it listens on 127.0.0.1:9100 with a self-signed certificate (CN=127.0.0.1) that nothing trusts: the
    /// client's own check decides (no check for the remote connector 127.0.0.1, else the thumbprint given to LogIn).
    /// </summary>
    public sealed class RestResponder : IDisposable
    {
        /// <summary>
        /// Prefix stripped from each RawUrl before routing, and the mount point of the callbacks
        /// websocket.
        /// </summary>
        public const string Base = "/IpPbx/Client/v1.0/";
        /// <summary>
        /// Put into every ticket and into every per-user route, which therefore begins with user/5.
        /// </summary>
        public const int UserId = 5;
        public const string Password = "secret";

        private readonly HttpServer server;

        /// <summary>
        /// Every read and write of the log locks the list itself.
        /// </summary>
        public readonly List<string> Log = new List<string>();   // "METHOD path?query body"
        /// <summary>
        /// Settings are keyed by their lower-case route segment, profile entries by profile: plus
        /// the entry key. Values are the JSON text exactly as seeded or received.
        /// </summary>
        public readonly Dictionary<string, string> Documents = new Dictionary<string, string>();
        public readonly List<Call> Calls = new List<Call>();
        /// <summary>
        /// Not readonly, because a PUT of the whole list replaces the instance.
        /// </summary>
        public List<Favorite> Favorites = new List<Favorite>();
        /// <summary>
        /// One-shot: NewToken reads the flag and clears it.
        /// </summary>
        public bool IssueExpiredToken;
        public byte[] Image;
        /// <summary>
        /// The only token accepted in the bearer header. Every new ticket overwrites it, so an
        /// older token fails after a refresh.
        /// </summary>
        public string CurrentToken;
        public string CallbackQueryToken;
        /// <summary>
        /// Tests Reset these events themselves before waiting, because Reset leaves them as they
        /// are.
        /// </summary>
        public readonly ManualResetEventSlim CallbackOpened = new ManualResetEventSlim();
        public readonly ManualResetEventSlim CallbackClosed = new ManualResetEventSlim();
        public readonly X509Certificate2 Certificate;

        public RestResponder()
        {
            // A new certificate is made for each fixture, so its thumbprint differs between runs
            // and tests must read it from here.
            Certificate = CreateCertificate();
            // The third argument switches the server to TLS, using the certificate set on the next
            // line.
            server = new HttpServer(IPAddress.Loopback, 9100, true);
            server.SslConfiguration.ServerCertificate = Certificate;
            server.OnGet += (s, e) => Answer(e);
            server.OnPost += (s, e) => Answer(e);
            server.OnPut += (s, e) => Answer(e);
            server.OnDelete += (s, e) => Answer(e);
            // The factory gives each websocket session a back reference to this responder.
            server.AddWebSocketService<Callbacks>(Base + "callbacks", () => new Callbacks { Responder = this });
            // Another run may still hold the port for a moment.
            for (var attempt = 0; ; attempt++)
            {
                // Up to 20 retries, half a second apart. The exception from the 21st failed start
                // leaves the constructor.
                try { server.Start(); break; }
                catch (InvalidOperationException) when (attempt < 20) { Thread.Sleep(500); }
            }
        }

        /// <summary>
        /// Restores the seed state. CurrentToken, CallbackQueryToken and both events are left as
        /// they are.
        /// </summary>
        public void Reset()
        {
            lock (Log) Log.Clear();
            IssueExpiredToken = false;
            Documents.Clear();
            Image = null;
            Documents["callconfiguration"] = Json(new CallConfiguration { IsSecondCallEnabled = true, UserIntrusionNumbers = new List<string>() });
            Documents["cticonfiguration"] = Json(new CtiConfiguration { ControlledNumber = "201" });
            Documents["faxconfiguration"] = Json(new FaxConfiguration { FaxStationId = "FAX-5" });
            Documents["forwardingconfiguration"] = Json(new ForwardingConfiguration { Busy = new Forwarding { State = ForwardingState.ToVoiceMail, Number = "voicemail" } });
            Documents["presenceconfiguration"] = Json(new PresenceConfiguration { IsAway = true, AwayText = "lunch" });
            Documents["remoteinquiryconfiguration"] = Json(new RemoteInquiryConfiguration { Enabled = true, PIN = "1234" });
            Calls.Clear();
            Calls.Add(new Call { CallId = 1, UserId = UserId, CallingNumber = "0301234", Direction = CallDirection.MissedCall });
            Calls.Add(new Call { CallId = 2, UserId = UserId, CalledNumber = "0405678", Direction = CallDirection.Outgoing });
            // A new list instead of Clear, since a whole-list PUT may have swapped the instance.
            Favorites = new List<Favorite> { new Favorite { FavoriteId = 7, Index = 0, Number = "200", Label = "Anna" } };
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while further requests
        /// are logged.
        /// </summary>
        public string[] Requests { get { lock (Log) return Log.ToArray(); } }

        public static string Json(object value) => JsonConvert.SerializeObject(value);

        /// <summary>
        /// Sessions of the callbacks websocket, which tests use to push notifications to connected
        /// clients.
        /// </summary>
        public WebSocketSessionManager CallbackSessions => server.WebSocketServices[Base + "callbacks"].Sessions;

        /// <summary>
        /// The expiry is 60 minutes ahead, or 5 minutes past when the flag was set, and the client
        /// reads it from the token. The token also becomes CurrentToken, replacing the previous
        /// one.
        /// </summary>
        private string NewToken()
        {
            var expires = IssueExpiredToken ? DateTime.UtcNow.AddMinutes(-5) : DateTime.UtcNow.AddMinutes(60);
            IssueExpiredToken = false;
            var jwt = new JwtSecurityToken("cds", "client", new[] { new System.Security.Claims.Claim("sub", UserId.ToString()) }, null, expires);
            return CurrentToken = new JwtSecurityTokenHandler().WriteToken(jwt);
        }

        /// <summary>
        /// The refresh token is chosen by the calling route: refresh-1 for password login,
        /// refresh-w for Windows login, refresh-2 after a refresh.
        /// </summary>
        private AuthenticationResult Ticket(string refreshToken) =>
            new AuthenticationResult { AccessToken = NewToken(), RefreshToken = refreshToken, UserId = UserId };

        private void Answer(HttpRequestEventArgs e)
        {
            // The body is read in full first. Image PUTs need the raw bytes; every other route
            // uses the UTF-8 text.
            var content = new MemoryStream();
            e.Request.InputStream.CopyTo(content);
            var body = Encoding.UTF8.GetString(content.ToArray());
            var method = e.Request.HttpMethod;
            var raw = e.Request.RawUrl;
            // Example: /IpPbx/Client/v1.0/employees/?paginationCount=1 becomes the path
            // employees/?paginationCount=1. The route then drops the query, unescapes, trims the
            // trailing slash and lower-cases, giving employees.
            var path = raw.StartsWith(Base, StringComparison.OrdinalIgnoreCase) ? raw.Substring(Base.Length) : raw;
            var route = Uri.UnescapeDataString(path.Split('?')[0]).TrimEnd('/').ToLowerInvariant();
            // The log keeps the raw path with its query but leaves out image bodies. Trim removes
            // the trailing space when the body is empty, giving entries like GET user/5.
            lock (Log) Log.Add((method + " " + path + " " + (route.EndsWith("/image") ? "" : body)).Trim());

            // If bytes is set it is sent as is; otherwise a non-null result is sent as JSON; with
            // neither the body is empty.
            int status = 200;
            object result = null;
            byte[] bytes = null;
            var query = path.Contains("?") ? path.Substring(path.IndexOf('?') + 1) : string.Empty;
            var user = "user/" + UserId;
            Match m;

            if (route == "login/acquiretoken")
            {
                var credentials = JsonConvert.DeserializeObject<Credentials>(body);
                // The null-conditional covers a body that deserializes to null. Only the password
                // is compared, not the user name.
                if (credentials?.Password == Password) result = Ticket("refresh-1");
                else { status = 401; result = Fault(HttpStatusCode.Unauthorized, "Unauthorized: wrong user name or password"); }
            }
            else if (route == "windowslogin/acquiretoken") result = Ticket("refresh-w");
            else if (route == "login/refreshtoken") result = Ticket("refresh-2");
            else if (route == "login/credentials")
            {
                // A matching old password gives 200 with an empty body, because result stays null.
                // The new password is not stored.
                if (JsonConvert.DeserializeObject<CredentialChange>(body).OldPassword != Password) { status = 403; result = Fault(HttpStatusCode.Forbidden, "Forbidden"); }
            }
            else if (e.Request.Headers["Authorization"] != "bearer " + CurrentToken)
            {
                status = 401; result = Fault(HttpStatusCode.Unauthorized, "SecurityTokenExpired");
            }
            else if (route == user) result = new User { UserId = UserId, Name = "Bob", EmailAddress = "bob@example.test" };
            else if (route == user + "/tenant") result = new Tenant { TenantId = 1, Name = "Tenant", SiteId = 3 };
            else if (route == user + "/location") result = new Location { LocationId = 2, CountryCode = "49", AreaCode = "30" };
            else if (route == user + "/groups") result = new[] { new Group { GroupId = 4, Name = "Sales" } };
            else if (route == user + "/numbers") result = new[] { new Number { InternalNumber = "201", Owner = "Bob", Type = NumberType.Default, PublicNumbers = new[] { "+49301234201" } } };
            else if (route == user + "/featureprofile") result = new FeatureProfile { FeatureProfileId = 9, Name = "Std", EnabledFeatures = new[] { Feature.BasicFunctionality, Feature.VelvodexCTI } };
            else if (route == user + "/sipregistertoken" && method == "POST") result = new SipRegisterToken { SipRegisterId = "{0D5E}", PresharedKey = System.Text.Encoding.ASCII.GetBytes("psk") };
            else if (route == user + "/presencepublication" && method == "POST") JsonConvert.DeserializeObject<PresencePublication>(body);
            else if (route == user + "/image")
            {
                // PUT stores the raw request bytes, and GET returns them without a content type.
                // Before any PUT, GET gets a 404 with an empty body.
                if (method == "PUT") Image = content.ToArray();
                else if (Image != null) bytes = Image;
                else status = 404;
            }
            else if (route == user + "/userprofile")
            {
                // PUT replaces the entry stored under its key and answers true. For GET,
                // keys=Theme,Missing yields only Theme's entry. Without a keys parameter the split
                // gives one empty key, so the list is empty.
                if (method == "PUT") { var entry = JsonConvert.DeserializeObject<ProfileEntry>(body); Documents["profile:" + entry.Key] = body; result = true; }
                else result = Regex.Match(query, "keys=([^&]*)").Groups[1].Value.Split(',')
                    .Where(k => Documents.ContainsKey("profile:" + k)).Select(k => JsonConvert.DeserializeObject<ProfileEntry>(Documents["profile:" + k])).ToList();
            }
            else if ((m = Regex.Match(route, "^" + user + "/(callconfiguration|cticonfiguration|faxconfiguration|forwardingconfiguration|presenceconfiguration|remoteinquiryconfiguration|remoteinquirycredentials)$")).Success)
            {
                if (method == "PUT") { Documents[m.Groups[1].Value] = body; result = true; }
                else if (!Documents.TryGetValue(m.Groups[1].Value, out var document)) { status = 404; result = Fault(HttpStatusCode.NotFound, "NotExisting"); }
                else bytes = Encoding.UTF8.GetBytes(document);
            }
            else if ((m = Regex.Match(route, "^" + user + @"/calls(?:/(\d+))?(/viewed)?$")).Success)
            {
                var call = m.Groups[1].Success ? Calls.FirstOrDefault(c => c.CallId == int.Parse(m.Groups[1].Value)) : null;
                // An unknown id gets a 404. DELETE without an id clears the whole journal, and
                // DELETE answers with an empty body.
                if (m.Groups[1].Success && call == null) { status = 404; result = Fault(HttpStatusCode.NotFound, "NotExisting: call " + m.Groups[1].Value); }
                else if (method == "GET") result = call ?? (object)Calls;
                else if (method == "DELETE") { if (call == null) Calls.Clear(); else Calls.Remove(call); }
                else if (method == "PUT" && m.Groups[2].Success) { call.Viewed = JsonConvert.DeserializeObject<bool>(body); result = true; }
            }
            else if ((m = Regex.Match(route, "^" + user + @"/favorites(?:/(\d+))?$")).Success)
            {
                // No id in the path becomes 0, so id 0 stands for the whole list.
                var id = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0;
                var favorite = Favorites.FirstOrDefault(f => f.FavoriteId == id);
                if (method == "PUT" && id == 0) { Favorites = JsonConvert.DeserializeObject<List<Favorite>>(body); result = true; }
                else if (id != 0 && favorite == null) { status = 404; result = Fault(HttpStatusCode.NotFound, "NotExisting"); }
                else if (method == "GET") result = favorite ?? (object)Favorites;
                else if (method == "PUT") { Favorites[Favorites.IndexOf(favorite)] = JsonConvert.DeserializeObject<Favorite>(body); result = true; }
                else if (method == "DELETE") { Favorites.Remove(favorite); result = true; }
            }
            else if ((m = Regex.Match(route, @"^employees/(\d+)/(\d+)$")).Success)
                result = new Employee { SiteId = int.Parse(m.Groups[1].Value), EmployeeId = int.Parse(m.Groups[2].Value), Name = "Carl" };
            else if (route == "employees")
            {
                // The search text is unescaped and matched against names; paginationIndex is
                // ignored, and the count defaults to 50 when the parameter is missing.
                var search = Uri.UnescapeDataString(Regex.Match(query, "search=([^&]*)").Groups[1].Value);
                var count = Regex.Match(query, "paginationCount=(\\d+)");
                var all = new[] { new Employee { SiteId = 1, EmployeeId = 11, Name = "Dora 210" }, new Employee { SiteId = 1, EmployeeId = 12, Name = "Emil 211" } };
                result = all.Where(x => search.Length == 0 || x.Name.Contains(search)).Take(count.Success ? int.Parse(count.Groups[1].Value) : 50).ToList();
            }
            else if (route == "phonebook")
                result = new Phonebook { ServerProcessRef = 1, Timstamp = 100, RemovedGlobalPhonebookEntryReferenceIds = new List<long>(),
                    GlobalPhonebookEntries = new List<PhonebookEntry> { new PhonebookEntry { PhonebookId = 31, SiteId = 1, Name = "Pizza", DialNumber = "0307777" } } };
            else { status = 404; result = Fault(HttpStatusCode.NotFound, "Endpoint not found"); }

            e.Response.StatusCode = status;
            e.Response.KeepAlive = false;
            // The JSON content type is set only for serialized results; raw bytes from documents
            // and the image go out without one.
            if (bytes == null && result != null) { bytes = Encoding.UTF8.GetBytes(Json(result)); e.Response.ContentType = "application/json"; }
            // With neither bytes nor result, the content length is 0.
            bytes = bytes ?? new byte[0];
            e.Response.ContentLength64 = bytes.Length;
            e.Response.OutputStream.Write(bytes, 0, bytes.Length);
            e.Response.Close();
        }

        /// <summary>
        /// Error body for the 401, 403 and 404 answers, repeating the status code next to the
        /// phrase.
        /// </summary>
        private static WebApiFault Fault(HttpStatusCode code, string phrase) =>
            new WebApiFault { HttpStatusCode = code, HttpStatusReasonPhrase = phrase };

        /// <summary>
        /// Records the token a client opens the push connection with and signals the open and close
        /// events that tests wait on.
        /// </summary>
        private class Callbacks : WebSocketBehavior
        {
            public RestResponder Responder;
            protected override void OnOpen()
            {
                Responder.CallbackQueryToken = Context.QueryString["AccessToken"];
                Responder.CallbackOpened.Set();
            }
            protected override void OnClose(WebSocketSharp.CloseEventArgs e) => Responder.CallbackClosed.Set();
        }

        /// <summary>
        /// Builds a v3 self-signed certificate with issuer equal to subject, signed with its own
        /// 2048-bit RSA key using SHA-256, valid from one day before now to one day after. Packing
        /// the certificate and its private key into a password-protected PKCS#12 blob and loading
        /// that blob is what gives the X509Certificate2 the private key a TLS server needs.
        /// </summary>
        private static X509Certificate2 CreateCertificate()
        {
            var rsa = new RSACryptoServiceProvider(2048);
            var builder = new X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(), IssuerName = "CN=127.0.0.1", SubjectName = "CN=127.0.0.1",
                NotBefore = DateTime.UtcNow.AddDays(-1), NotAfter = DateTime.UtcNow.AddDays(1), SubjectPublicKey = rsa, Hash = "SHA256"
            };
            var pkcs12 = new PKCS12 { Password = "responder" };
            pkcs12.AddCertificate(new X509Certificate(builder.Sign(rsa)));
            pkcs12.AddPkcs8ShroudedKeyBag(rsa);
            return new X509Certificate2(pkcs12.GetBytes(), "responder");
        }

        public void Dispose()
        {
            // Runs when xUnit disposes the fixture after the class's tests, stopping the server
            // and freeing the port.
            server.Stop();
        }
    }
}
