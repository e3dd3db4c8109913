/*
 * Runs the client end to end against the one shared RestResponder fixture. Each test builds a
 * RestProxy, logs in, and drives Resource or Notification, then checks both the returned model
 * objects and the request log the responder kept. xUnit creates a new test class instance per test
 * but keeps the same fixture, so the constructor's Reset gives every test the seeded calls,
 * favorites and settings and an empty log. Several assertions skip the first log entry, which is
 * the AcquireToken request made by logging in, so what remains is exactly the calls the test made,
 * in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Threading;
using IpPbx.Web.Model;
using Version = System.Version;
using IpPbx.Web.Model.Events;
using Xunit;

namespace IpPbx.Web.Client.Tests
{
    /// <summary>
    /// Runs the client as its users do: new RestProxy, LogIn, then RestProxy.Resource and RestProxy.Notification,
    /// against the loopback responder. One class, so the tests share the responder one at a time.
    /// </summary>
    public class RestProxyTests : IClassFixture<RestResponder>
    {
        /// <summary>
        /// Shared by every test of the class; some tests set its fields or events directly before
        /// the proxy acts, and none undo that themselves.
        /// </summary>
        private readonly RestResponder server;

        public RestProxyTests(RestResponder server)
        {
            this.server = server;
            // Without this, log entries, edited documents and deleted calls from an earlier test
            // would still be seen by the next test's assertions, because the fixture instance
            // outlives each test.
            server.Reset();
        }

        /// <summary>
        /// Copies the plain test text into a SecureString, the type LogIn and ChangePassword take;
        /// an empty text gives an empty SecureString.
        /// </summary>
        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text) secure.AppendChar(c);
            return secure;
        }

        /// <summary>
        /// Logs in with the correct password on port 9100 and an empty thumbprint, and fails the
        /// test at once if LogIn returns false, so a later failure points at the operation under
        /// test rather than at the login.
        /// </summary>
        private RestProxy LoggedIn()
        {
            var proxy = new RestProxy(new Version(1, 0), Platform.IpPbx, ApiType.Client);
            Assert.True(proxy.LogIn("127.0.0.1:9100", "bob", Secure(RestResponder.Password), "", false));
            return proxy;
        }

        [Theory]
        [InlineData(false, "POST login/AcquireToken {\"UserName\":\"bob\",\"Password\":\"secret\"}")]
        [InlineData(true, "POST windowslogin/AcquireToken {\"UserName\":\"bob\"}")]
        public void LogIn_GetsTicketThatLaterCallsCarry_AndLogOutEndsTheSession(bool isWindowsLogin, string expectedRequest)
        {
            // Both login routes must leave the same two-entry log: the AcquireToken post and one
            // GET of the user resource. The password route sends the password in the body, the
            // Windows route only the user name. LogOut adds no HTTP request to the log, and
            // afterwards Resource throws.
            var proxy = new RestProxy(new Version(1, 0), Platform.IpPbx, ApiType.Client);

            // The responder issues a ticket on the Windows route without looking at a password, so
            // the same secure password serves both cases.
            Assert.True(proxy.LogIn("127.0.0.1", "bob", Secure(RestResponder.Password), "", isWindowsLogin));
            Assert.Equal("Bob", proxy.Resource.GetUser().Name);
            proxy.LogOut();

            // The path user/5 shows that the user id from the ticket (5) is used in the paths of
            // later calls.
            Assert.Equal(new[] { expectedRequest, "GET user/5" }, server.Requests);
            Assert.Equal("Not logged in.", Assert.Throws<RestProxyException>(() => proxy.Resource).Message);
        }

        [Fact]
        public void LogIn_WithWrongPassword_ReturnsFalse()
        {
            var proxy = new RestProxy(new Version(1, 0), Platform.IpPbx, ApiType.Client);

            // A 401 answer from AcquireToken makes LogIn return false instead of throwing, and no
            // session is kept, so Resource still throws.
            Assert.False(proxy.LogIn("127.0.0.1", "bob", Secure("wrong"), "", false));
            Assert.Throws<RestProxyException>(() => proxy.Resource);
        }

        /// <summary>Reached as localhost, the self-signed certificate is taken only by the thumbprint LogIn is given.</summary>
        [Fact]
        public void LogIn_ToASelfSignedServer_IsTakenByItsThumbprintOnly()
        {
            var proxy = new RestProxy(new Version(1, 0), Platform.IpPbx, ApiType.Client);

            // Thumbprint 0123 matches nothing, so the connection is refused during the TLS
            // handshake, before any request reaches the responder; the exception carries the
            // certificate the server presented, and the log stays empty.
            var refused = Assert.Throws<RestProxyCertificateValidationException>(() => proxy.LogIn("localhost", "bob", Secure(RestResponder.Password), "0123", false));
            Assert.Equal(server.Certificate.Thumbprint, refused.Certificate.Thumbprint);
            Assert.Empty(server.Requests);

            // With the server's real thumbprint, which differs on every run, the same proxy
            // instance logs in after the refused attempt.
            Assert.True(proxy.LogIn("localhost", "bob", Secure(RestResponder.Password), server.Certificate.Thumbprint, false));
            Assert.Equal("Bob", proxy.Resource.GetUser().Name);
            proxy.LogOut();
        }

        [Theory]
        [InlineData("secret", true)]
        [InlineData("wrong", false)]
        public void ChangePassword_IsFalseOnlyWhenTheOldPasswordIsRejected(string oldPassword, bool expected)
        {
            var proxy = LoggedIn();

            // The responder answers 403 only when OldPassword differs from its fixed password, so
            // the wrong old password yields false rather than an exception.
            Assert.Equal(expected, proxy.Resource.ChangePassword("bob", Secure(oldPassword), Secure("n3w-Passw0rd")));
            // The full logged body shows that the secure strings go out as plain JSON fields, in
            // the order user name, old password, new password.
            Assert.Equal("POST login/credentials {\"UserName\":\"bob\",\"OldPassword\":\"" + oldPassword + "\",\"NewPassword\":\"n3w-Passw0rd\"}", server.Requests.Last());
        }

        [Fact]
        public void ExpiredAccessToken_IsRefreshedBeforeTheCall()
        {
            // The flag makes the next token the responder issues expire five minutes in the past
            // and then clears itself, so only the login ticket is expired and the refreshed token
            // is valid.
            server.IssueExpiredToken = true;
            var proxy = LoggedIn();

            // The log, not the answer, proves the refresh happened: the responder compares the
            // bearer header only with its latest token and does not check expiry.
            var tenant = proxy.Resource.GetTenant();

            Assert.Equal(3, tenant.SiteId);
            // The refresh carries the refresh token that AcquireToken returned, refresh-1, as a
            // query parameter, and comes before the tenant request.
            Assert.Equal(new[] { "POST login/refreshtoken?token=refresh-1", "GET user/5/tenant" }, server.Requests.Skip(1));
        }

        [Fact]
        public void FaultAnswer_BecomesRestProxyExceptionOfTheOperation()
        {
            var proxy = LoggedIn();

            // Call 99 is not in the seeded journal, so the responder answers 404 with a fault
            // body. The client turns this into a RestProxyException named after the operation,
            // with the HTTP error as its inner exception.
            var exception = Assert.Throws<RestProxyException>(() => proxy.Resource.GetCallById(99));

            Assert.Equal("GetCallById failed.", exception.Message);
            Assert.Contains("404", Assert.IsType<HttpRequestException>(exception.InnerException).Message);
        }

        [Fact]
        public void CallJournal_GetViewDeleteOneAndAll()
        {
            // Calls 1 and 2 come from Reset. Each step changes server.Calls directly, so the test
            // checks server state as well as the answers.
            var resource = LoggedIn().Resource;

            Assert.Equal(new[] { 1, 2 }, resource.GetCalls().Select(c => c.CallId));
            Assert.Equal("0405678", resource.GetCallById(2).CalledNumber);
            resource.SetCallAsViewed(1);
            Assert.True(server.Calls[0].Viewed);
            // After call 2 is deleted only call 1 remains, so the next GetCalls returns a single
            // entry. DeleteAllCalls then uses the collection path without an id, which clears the
            // journal.
            resource.DeleteCallById(2);
            Assert.Single(resource.GetCalls());
            resource.DeleteAllCalls();

            Assert.Empty(server.Calls);
            // The viewed flag travels as a bare JSON true in the PUT body.
            Assert.Equal(new[] { "GET user/5/calls", "GET user/5/calls/2", "PUT user/5/calls/1/viewed true", "DELETE user/5/calls/2", "GET user/5/calls", "DELETE user/5/calls" },
                server.Requests.Skip(1));
        }

        [Fact]
        public void Favorites_GetSetAndDelete()
        {
            // Favorite 7 is the only seeded entry. SetFavorites replaces the whole list with the
            // two sent, so afterwards only 7 and 8 exist, and deleting 7 leaves 8 with employee
            // 12.
            var resource = LoggedIn().Resource;

            var favorite = resource.GetFavoriteById(7);
            favorite.Label = "Anna B.";
            resource.SetFavorite(favorite);
            resource.SetFavorites(new List<Favorite> { favorite, new Favorite { FavoriteId = 8, Index = 1, Number = "300", Employee = new Employee { SiteId = 1, EmployeeId = 12 } } });
            // Favorite 8 was sent without a label, so it comes back null.
            Assert.Equal(new[] { "Anna B.", null }, resource.GetFavorites().Select(f => f.Label));
            resource.DeleteFavoriteById(7);

            Assert.Equal(12, server.Favorites.Single().Employee.EmployeeId);
            // Only method and path are compared, because the PUT bodies carry whole serialized
            // favorites.
            Assert.Equal(new[] { "GET user/5/favorites/7", "PUT user/5/favorites/7", "PUT user/5/favorites", "GET user/5/favorites", "DELETE user/5/favorites/7" },
                server.Requests.Skip(1).Select(r => string.Join(" ", r.Split(' ').Take(2))));
        }

        [Fact]
        public void Settings_AreReadAndWrittenBack()
        {
            var resource = LoggedIn().Resource;

            // Six configuration documents are seeded by Reset. The remote inquiry credentials are
            // not seeded, so they exist only after the set call below.
            var call = resource.GetCallConfiguration();
            var cti = resource.GetCtiConfiguration();
            var fax = resource.GetFaxConfiguration();
            var forwarding = resource.GetForwardingConfiguration();
            var presence = resource.GetPresenceConfiguration();
            var inquiry = resource.GetRemoteInquiryConfiguration();
            Assert.True(call.IsSecondCallEnabled);
            Assert.Equal(ForwardingState.ToVoiceMail, forwarding.Busy.State);
            Assert.Equal(("201", "FAX-5", "lunch", "1234"), (cti.ControlledNumber, fax.FaxStationId, presence.AwayText, inquiry.PIN));

            // Only forwarding is changed. The other documents are written back as they were read.
            forwarding.Unconditional = new Forwarding { State = ForwardingState.Enabled, Number = "0301111" };
            resource.SetForwardingConfiguration(forwarding);
            resource.SetCallConfiguration(call);
            resource.SetCtiConfiguration(cti);
            resource.SetFaxConfiguration(fax);
            resource.SetPresenceConfiguration(presence);
            resource.SetRemoteInquiryConfiguration(inquiry);
            resource.SetRemoteInquiryCredentials(new RemoteInquiryCredentials { UserName = "bob", Password = "pw", ServerName = "mail" });
            // Profile entries are stored under their key. This entry has only an int value, so its
            // ValueString comes back null.
            resource.SetUserProfileEntry(new ProfileEntry { Key = "LastLoginInformation", ValueInt = 1 });
            resource.SetUserProfileEntry(new ProfileEntry { Key = "Theme", ValueString = "dark" });

            Assert.Equal("0301111", resource.GetForwardingConfiguration().Unconditional.Number);
            Assert.Contains("\"ServerName\":\"mail\"", server.Documents["remoteinquirycredentials"]);
            // Missing was never stored and is left out by the responder rather than returned as
            // null. Two entries come back in the order of the keys asked for: Theme (dark), then
            // LastLoginInformation (null).
            var entries = resource.GetUserProfileEntriesByKeys(new List<string> { "Theme", "Missing", "LastLoginInformation" });
            Assert.Equal(new[] { "dark", null }, entries.Select(e => e.ValueString));
            // The keys are joined with commas into one query parameter, unchanged.
            Assert.Equal("GET user/5/userprofile?keys=Theme,Missing,LastLoginInformation", server.Requests.Last());
        }

        [Fact]
        public void Directory_PagesEmployeesAndFetchesOne()
        {
            var resource = LoggedIn().Resource;

            // Page index 0 with count 1 returns only the first of the two employees, and the empty
            // search parameter is still sent.
            Assert.Equal(new[] { "Dora 210" }, resource.GetEmployees(0, 1).Select(e => e.Name));
            Assert.Equal(("Carl", 42), (resource.GetEmployee(1, 42).Name, resource.GetEmployee(1, 42).EmployeeId));
            Assert.Equal("GET employees/?paginationIndex=0&paginationCount=1&search=", server.Requests[1]);
            Assert.Equal("GET employees/1/42", server.Requests[2]);
        }

        /// <summary>
        /// 211 is found by the employee search, whose name match hits one employee. 0307777 matches
        /// no employee but matches the loaded global phonebook entry. 0309999 matches neither, so
        /// ResolveNumber gives null.
        /// </summary>
        [Theory]
        [InlineData("211", "Emil 211")]
        [InlineData("0307777", "Pizza")]
        [InlineData("0309999", null)]
        public void ResolveNumber_TriesEmployeesFirstThenTheGlobalPhonebook(string number, string expectedName)
        {
            var resource = LoggedIn().Resource;
            // LoadGlobalPhonebook has to come first; it fetches the phonebook with timestamp 0,
            // the first request after login.
            resource.LoadGlobalPhonebook();

            Assert.Equal(expectedName, resource.ResolveNumber(number)?.Name);
            Assert.Equal("GET phonebook/?clientTimestamp=0", server.Requests[1]);
        }

        [Fact]
        public void UserData_TenantLocationGroupsNumbersAndFeatureProfile()
        {
            // Each per-user read route is called once, and one field of each answer is compared
            // with the responder's fixed data.
            var resource = LoggedIn().Resource;

            Assert.Equal("bob@example.test", resource.GetUser().EmailAddress);
            Assert.Equal("Tenant", resource.GetTenant().Name);
            Assert.Equal("30", resource.GetLocation().AreaCode);
            Assert.Equal("Sales", resource.GetGroups().Single().Name);
            Assert.Equal("+49301234201", resource.GetNumbers().Single().PublicNumbers.Single());
            Assert.Equal(new[] { Feature.BasicFunctionality, Feature.VelvodexCTI }, resource.GetFeatureProfile().EnabledFeatures);
        }

        [Fact]
        public void Picture_IsStoredAndReadBack()
        {
            var resource = LoggedIn().Resource;
            // A 4x3 PNG with one red pixel. PNG is lossless, so the exact color can be compared
            // after the round trip through the responder, which stores and returns the raw PUT
            // bytes.
            using (var picture = new Bitmap(4, 3))
            using (var png = new MemoryStream())
            {
                picture.SetPixel(1, 1, Color.Red);
                picture.Save(png, ImageFormat.Png);
                png.Position = 0;
                // SetImage runs inside the using block, while the stream Image.FromStream reads
                // from is still open.
                resource.SetImage(Image.FromStream(png));
            }

            using (var back = (Bitmap)resource.GetImage())
            {
                Assert.Equal((4, 3), (back.Width, back.Height));
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void SipRegisterTokenAndPresencePublication()
        {
            var resource = LoggedIn().Resource;

            // The preshared key arrives as bytes; here they are the ASCII bytes of psk set by the
            // responder.
            Assert.Equal("psk", System.Text.Encoding.ASCII.GetString(resource.GetSipRegisterToken().PresharedKey));
            resource.PostPresencePublication(new PresencePublication { DeviceUuid = "dev-1", Type = PresencePublicationType.LoggedIn, PeriodInSeconds = 300 });

            // The presence type is sent as its numeric enum value, 1, rather than as its name.
            Assert.Equal(new[] { "POST user/5/sipregistertoken", "POST user/5/presencepublication {\"DeviceUuid\":\"dev-1\",\"Type\":1,\"PeriodInSeconds\":300}" },
                server.Requests.Skip(1));
        }

        [Fact]
        public void PushNotifications_ReachSubscribersUntilLogOut()
        {
            // The event stays set after an earlier test opened a callback, so without this Reset
            // the Wait below could return before this login's push connection opens.
            server.CallbackOpened.Reset();
            var proxy = LoggedIn();
            var received = new List<PushNotification>();
            var arrived = new ManualResetEventSlim();
            // The handler may run on a thread other than the test's, so the test waits on the
            // event before reading the list.
            proxy.Notification.OnNotifyCallback += (sender, notify) => { received.Add(notify); arrived.Set(); };

            // the server takes up the push connection after the log-in has returned
            Assert.True(server.CallbackOpened.Wait(10000));
            // The push connection carries the current access token as its AccessToken query
            // parameter.
            Assert.Equal(server.CurrentToken, server.CallbackQueryToken);
            // Broadcast sends to every open session on the callbacks path; the client parses the
            // JSON into a PushNotification and raises the event.
            server.CallbackSessions.Broadcast(RestResponder.Json(new PushNotification { Type = "ForwardingConfiguration", Event = "Changed", Data = "{}" }));
            Assert.True(arrived.Wait(10000));
            Assert.Equal("ForwardingConfiguration", received.Single().Type);

            server.CallbackClosed.Reset();
            // LogOut closes the push connection, which the responder's OnClose reports by setting
            // CallbackClosed.
            proxy.LogOut();
            Assert.True(server.CallbackClosed.Wait(10000));
        }
    }
}
