/*
 * Runs the access class against a loopback responder holding six mailboxes whose calendar events
 * are placed relative to the moment the fixture is built. The test class shares one MailServer
 * fixture, which sets the EwsUrl setting in code, starts the responder and hands out logged-on
 * instances; each test logs on, queries and logs off. TlsFront puts TLS with a self-signed
 * certificate in front of the same responder and relays raw bytes both ways, so the certificate
 * setting can be tried over HTTPS. The certificate test switches the process-wide settings and
 * restores the plain HTTP values afterwards, because every test reads them.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using EwsResponder;
using EWSAccess;
using Xunit;

namespace EWSAccess.Tests
{
    /// <summary>The loopback stand-in of the mail server's web service, with the mailboxes the tests ask about.</summary>
    public sealed class MailServer : IDisposable
    {
        public MailServer()
        {
            // Mono reads applicationSettings from the entry program's configuration only (here the test host),
            // so the setting is given in code: plain HTTP to the server that LogOn gets.
            EWSAccess.Properties.Settings.Default["EwsUrl"] = "http://{0}/EWS/Exchange.asmx";
            // The time is taken once so all events share one reference instant. The later event
            // starts at +7 minutes, and the 5-minute slot holding the current time ends at most 5
            // minutes after it, so that mailbox reads as not busy for at least two minutes after
            // construction.
            DateTime now = DateTime.UtcNow;
            // Start returns the responder itself, so it can be stored directly. The last two
            // mailboxes have no events and share a surname, which gives the ambiguous-name case.
            Responder = new Responder(new[]
            {
                new Mailbox("Alice Meeting", "alice", "alice@example.test", new CalendarEvent(now.AddMinutes(-30), now.AddMinutes(30), BusyType.Busy)),
                new Mailbox("Tom Maybe", "tom", "tom@example.test", new CalendarEvent(now.AddMinutes(-30), now.AddMinutes(30), BusyType.Tentative)),
                new Mailbox("Larry Later", "larry", "larry@example.test", new CalendarEvent(now.AddMinutes(7), now.AddMinutes(60), BusyType.Busy)),
                new Mailbox("Olga Away", "olga", "olga@example.test", new CalendarEvent(now.AddDays(-1), now.AddDays(1), BusyType.OOF)),
                new Mailbox("Ann Smith", "asmith", "ann.smith@example.test"),
                new Mailbox("Bob Smith", "bsmith", "bob.smith@example.test"),
            }).Start();
        }

        /// <summary>
        /// ServerName is host:port text; LogOn and TlsFront both use it.
        /// </summary>
        public Responder Responder { get; }

        public ExchangeServerAccess LogOn()
        {
            ExchangeServerAccess access = new ExchangeServerAccess();
            // A non-zero result fails the calling test here, before any query runs.
            Assert.Equal(0u, access.LogOn(Responder.ServerName));
            return access;
        }

        public void Dispose()
        {
            // Called once, after every test of the class has run.
            Responder.Dispose();
        }
    }

    /// <summary>TLS with a self-signed certificate on a loopback port, passing the plain bytes on to the stand-in.</summary>
    public sealed class TlsFront : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free loopback port; the actual port is read back after
        /// Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly X509Certificate2 certificate;
        private readonly int backendPort;

        public TlsFront(Responder responder)
        {
            var generator = new IpPbx.Certificate.X509CertGenerator { KeySize = 1024 };
            // The certificate's subject is the loopback address the clients connect to.
            generator.SetDistinguishedNames("127.0.0.1", null, null, null, null, null);
            certificate = generator.CreateSelfSignedCert(X509KeyStorageFlags.Exportable);
            backendPort = int.Parse(responder.ServerName.Substring(responder.ServerName.LastIndexOf(':') + 1));
            listener.Start();
            ServerName = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            // The accept loop runs in the background, so the constructor returns once the listener
            // is started.
            Task.Run(Accept);
        }

        public string ServerName { get; }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                // Each connection gets its own task, so the loop goes straight back to accepting.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        using (client)
                        using (SslStream tls = new SslStream(client.GetStream()))
                        using (TcpClient backend = new TcpClient())
                        {
                            // The handshake completes before the backend connection opens, so a
                            // client that refuses the certificate ends up in the catch without
                            // ever reaching the responder.
                            await tls.AuthenticateAsServerAsync(certificate);
                            await backend.ConnectAsync(IPAddress.Loopback, backendPort);
                            NetworkStream plain = backend.GetStream();
                            // WhenAny ends the relay as soon as either direction finishes; leaving
                            // the using blocks then closes both sockets, which ends the other
                            // copy.
                            await Task.WhenAny(tls.CopyToAsync(plain), plain.CopyToAsync(tls));
                        }
                    }
                    catch (Exception)
                    {
                        // the client refused the certificate or went away
                    }
                });
            }
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending accept throw, ending the loop; relays
            // already running are not awaited.
            listener.Stop();
        }
    }

    public class ExchangeServerAccessTests : IClassFixture<MailServer>
    {
        private readonly MailServer server;

        public ExchangeServerAccessTests(MailServer server)
        {
            this.server = server;
        }

        [Fact]
        public void LogOnQueriesTheServerTheSettingNamesAndLogOffEnds()
        {
            ExchangeServerAccess access = new ExchangeServerAccess();
            Assert.Equal(0u, access.LogOn(server.Responder.ServerName));
            object displayName = null, uniqueName = null;
            // The result comes back through the ref parameters; the return code is not checked
            // here.
            access.GetMailboxUniqueName("tom", ref displayName, ref uniqueName);
            Assert.Equal("tom@example.test", uniqueName);
            Assert.Equal(0u, access.LogOff());
        }

        // Only the 5-minute slot holding the current time counts, and tentative is not busy.
        [Theory]
        [InlineData("alice@example.test", true)]
        [InlineData("tom@example.test", false)]
        [InlineData("larry@example.test", false)]
        [InlineData("Alice Meeting", true)]
        public void IsOutlookBusyReadsTheCurrentSlot(string user, bool busy)
        {
            ExchangeServerAccess access = server.LogOn();
            object isBusy = null;
            // IsOutlookBusy returns a signed code, unlike LogOn, hence the plain 0.
            Assert.Equal(0, access.IsOutlookBusy(user, ref isBusy));
            Assert.Equal(busy, isBusy);
            access.LogOff();
        }

        [Theory]
        [InlineData("olga@example.test", true)]
        [InlineData("alice@example.test", false)]
        [InlineData("nobody@example.test", false)]
        public void IsOutlookOutOfOfficeReadsTheCurrentSlot(string user, bool away)
        {
            ExchangeServerAccess access = server.LogOn();
            object isAway = null;
            Assert.Equal(0, access.IsOutlookOutOfOffice(user, ref isAway));
            Assert.Equal(away, isAway);
            access.LogOff();
        }

        // An ambiguous name gives the first entry the server lists; an unknown one gives empty strings.
        [Theory]
        [InlineData("olga", "Olga Away", "olga@example.test")]
        [InlineData("Smith", "Ann Smith", "ann.smith@example.test")]
        [InlineData("zed", "", "")]
        public void GetMailboxUniqueNameResolvesAgainstTheDirectory(string user, string display, string unique)
        {
            ExchangeServerAccess access = server.LogOn();
            object displayName = null, uniqueName = null;
            Assert.Equal(0u, access.GetMailboxUniqueName(user, ref displayName, ref uniqueName));
            Assert.Equal(display, displayName);
            Assert.Equal(unique, uniqueName);
            access.LogOff();
        }

        [Fact]
        public void AnUnreachableServerGivesNotBusyAndNoName()
        {
            ExchangeServerAccess access = new ExchangeServerAccess();
            // Nothing listens on port 1, yet LogOn still reports 0; the failure only appears in
            // the queries, which return default values.
            Assert.Equal(0u, access.LogOn("127.0.0.1:1"));
            object isBusy = null, displayName = null, uniqueName = null;
            Assert.Equal(0, access.IsOutlookBusy("alice@example.test", ref isBusy));
            Assert.Equal(false, isBusy);
            Assert.Equal(0u, access.GetMailboxUniqueName("alice", ref displayName, ref uniqueName));
            Assert.Equal(string.Empty, uniqueName);
            access.LogOff();
        }

        // The setting accepts the mail server's invalid certificate for the queries only: another HTTPS request
        // of the process, here to another server with such a certificate, still rejects it.
        [Fact]
        public void AcceptInvalidCertificateCoversTheQueriesOnly()
        {
            // Both fronts relay to the same responder, but only the first one's name is given to
            // LogOn.
            using (TlsFront front = new TlsFront(server.Responder))
            using (TlsFront otherServer = new TlsFront(server.Responder))
            {
                // The settings change before the access object is created and logs on.
                EWSAccess.Properties.Settings.Default["EwsUrl"] = "https://{0}/EWS/Exchange.asmx";
                EWSAccess.Properties.Settings.Default["AcceptInvalidEWSCertificate"] = true;
                try
                {
                    ExchangeServerAccess access = new ExchangeServerAccess();
                    Assert.Equal(0u, access.LogOn(front.ServerName));
                    object displayName = null, uniqueName = null;
                    access.GetMailboxUniqueName("tom", ref displayName, ref uniqueName);
                    Assert.Equal("tom@example.test", uniqueName);

                    WebRequest other = WebRequest.Create("https://" + otherServer.ServerName + "/EWS/Exchange.asmx");
                    // A status other than ProtocolError means the request failed before any HTTP
                    // response came back, at the connection or TLS stage, not with an error status
                    // from the responder.
                    WebException refused = Assert.Throws<WebException>(() => other.GetResponse().Dispose());
                    Assert.NotEqual(WebExceptionStatus.ProtocolError, refused.Status);
                    access.LogOff();
                }
                finally
                {
                    // Restored in finally so the other tests of the shared fixture go back to
                    // plain HTTP even if an assertion fails.
                    EWSAccess.Properties.Settings.Default["EwsUrl"] = "http://{0}/EWS/Exchange.asmx";
                    EWSAccess.Properties.Settings.Default["AcceptInvalidEWSCertificate"] = false;
                }
            }
        }
    }
}
