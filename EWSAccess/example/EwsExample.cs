// Example of the COM client's part (the PBX server creates EWSAccess.ExchangeServerAccess by ProgID):
// starts the loopback stand-in of the mail server's web service and runs the jobs against it.
// Usage: mono EwsExample.exe [user ...]
using System;
using EwsResponder;
using EWSAccess;

public static class EwsExample
{
    public static int Main(string[] args)
    {
        DateTime now = DateTime.UtcNow;
        using (Responder server = new Responder(new[]
        {
            new Mailbox("Alice Meeting", "alice", "alice@example.test", new CalendarEvent(now.AddMinutes(-15), now.AddMinutes(45), BusyType.Busy)),
            new Mailbox("Olga Away", "olga", "olga@example.test", new CalendarEvent(now.AddDays(-1), now.AddDays(2), BusyType.OOF)),
            new Mailbox("Ann Smith", "asmith", "ann.smith@example.test"),
            new Mailbox("Bob Smith", "bsmith", "bob.smith@example.test"),
        }).Start())
        {
            ExchangeServerAccess access = new ExchangeServerAccess();
            Console.WriteLine("LogOn({0}) = 0x{1:X8}", server.ServerName, access.LogOn(server.ServerName));
            foreach (string user in args.Length > 0 ? args : new[] { "alice@example.test", "olga", "Smith", "nobody" })
            {
                object busy = null, away = null, displayName = null, uniqueName = null;
                access.IsOutlookBusy(user, ref busy);
                access.IsOutlookOutOfOffice(user, ref away);
                access.GetMailboxUniqueName(user, ref displayName, ref uniqueName);
                Console.WriteLine("{0}: busy={1} out-of-office={2} name='{3}' address='{4}'", user, busy, away, displayName, uniqueName);
            }
            Console.WriteLine("LogOff() = 0x{0:X8}", access.LogOff());
        }
        return 0;
    }
}
