/*
 * Runs ExchangeServerAccess against a loopback responder that serves a fixed set of mailboxes. One
 * MailServer is shared by all tests in the class. Its calendar events are placed relative to the
 * moment it starts, so busy and out-of-office answers depend on the current five-minute slot. Each
 * test logs on, queries through ref object arguments, checks the 0 result code and the values, and
 * logs off.
 */
using System;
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
            DateTime now = DateTime.UtcNow;
            // The busy, tentative and away events cover the present. The event starting seven
            // minutes ahead lies outside the current five-minute slot, so it does not count as
            // busy. The last two mailboxes share a surname for the ambiguity test.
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

        public Responder Responder { get; }

        public ExchangeServerAccess LogOn()
        {
            ExchangeServerAccess access = new ExchangeServerAccess();
            // A result of 0 is the success code that every test expects from LogOn.
            Assert.Equal(0u, access.LogOn(Responder.ServerName));
            return access;
        }

        public void Dispose()
        {
            Responder.Dispose();
        }
    }

    /// <summary>
    /// xunit creates a single MailServer for this class and disposes it once all of its tests have
    /// finished.
    /// </summary>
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
            Assert.Equal(0, access.IsOutlookBusy(user, ref isBusy));
            // isBusy is boxed as an object, so the expected value is compared as a boxed bool.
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
            // A name matches a mailbox either by its alias or by part of its display name, so
            // "Smith" finds both of the last two mailboxes.
            Assert.Equal(0u, access.GetMailboxUniqueName(user, ref displayName, ref uniqueName));
            Assert.Equal(display, displayName);
            Assert.Equal(unique, uniqueName);
            access.LogOff();
        }

        [Fact]
        public void AnUnreachableServerGivesNotBusyAndNoName()
        {
            ExchangeServerAccess access = new ExchangeServerAccess();
            // Port 1 on loopback has no listener, yet LogOn still returns 0.
            Assert.Equal(0u, access.LogOn("127.0.0.1:1"));
            object isBusy = null, displayName = null, uniqueName = null;
            Assert.Equal(0, access.IsOutlookBusy("alice@example.test", ref isBusy));
            Assert.Equal(false, isBusy);
            Assert.Equal(0u, access.GetMailboxUniqueName("alice", ref displayName, ref uniqueName));
            // The failure yields empty strings, not null.
            Assert.Equal(string.Empty, uniqueName);
            access.LogOff();
        }
    }
}
