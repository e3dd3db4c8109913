// README example of IpPbx.Client.PlugIns.ContactStore.HttpServer: hosts ContactStoreHttpServer the way the missing desktop-client plug-in would.
//   mono ContactStoreExample.exe [-start-slapd] [-ldap-host H] [-ldap-port P] [-base-dn DN] [-http-port P]
//                                [-caller NUMBER] [-seconds N] [-debug]
using System;
using System.Diagnostics;
using System.Threading;
using IpPbx.CLMgrLib;
using IpPbx.Client.PlugIns.ContactStore.HttpServer;

namespace ContactStoreExample
{
    public static class Program
    {
        public const string OemCompany = "ExampleCompany";

        public static int Main(string[] args)
        {
            string ldapHost = "127.0.0.1", baseDN = LocalSlapd.BaseDN, caller = null;
            int ldapPort = 3890, httpPort = 8996, seconds = 0;
            bool startSlapd = false, debug = false;
            // A flag that takes a value reads the next argument through ++i, so "-http-port 9000"
            // consumes two entries. A value flag given last throws IndexOutOfRangeException, and a
            // non-numeric port or second count throws FormatException from int.Parse.
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-start-slapd": startSlapd = true; break;
                    case "-debug": debug = true; break;
                    case "-ldap-host": ldapHost = args[++i]; break;
                    case "-ldap-port": ldapPort = int.Parse(args[++i]); break;
                    case "-base-dn": baseDN = args[++i]; break;
                    case "-http-port": httpPort = int.Parse(args[++i]); break;
                    case "-caller": caller = args[++i]; break;
                    case "-seconds": seconds = int.Parse(args[++i]); break;
                    default:
                        Console.WriteLine("usage: ContactStoreExample [-start-slapd] [-ldap-host H] [-ldap-port P] [-base-dn DN] [-http-port P] [-caller NUMBER] [-seconds N] [-debug]");
                        return 1;
                }
            }
            // Trace output reaches the console only with -debug.
            if (debug) Trace.Listeners.Add(new ConsoleTraceListener());

            // slapd is declared outside the try so that the finally block can dispose it even when
            // writing the settings or starting the server throws.
            LocalSlapd slapd = null;
            try
            {
                if (startSlapd)
                {
                    slapd = LocalSlapd.Start(ldapPort);
                    // This prints LocalSlapd.BaseDN, not a DN given with -base-dn.
                    Console.WriteLine("slapd on ldap://127.0.0.1:{0}/{1}", ldapPort, LocalSlapd.BaseDN);
                }
                // The settings are written under the same company name that is then handed to
                // ContactStoreHttpServer.
                ExampleSettings.Write(OemCompany, httpPort, ldapHost, ldapPort, baseDN, debug);

                var clmgr = new StandInClientLineManager("127.0.0.1");
                // Without -caller, every line keeps an empty peer number and its initial state.
                if (!string.IsNullOrEmpty(caller))
                {
                    clmgr.SetCall(0, caller, CLMgrLineStates.CLMgr_LineState_Call);
                }
                using (var server = new ContactStoreHttpServer(clmgr, OemCompany, "Example", null))
                {
                    server.Start();
                    Console.WriteLine("Listening on {0}", server.Prefix);
                    // Any value of zero or below, including the default 0, waits for Enter instead
                    // of sleeping.
                    if (seconds > 0) Thread.Sleep(seconds * 1000);
                    else { Console.WriteLine("Press Enter to stop."); Console.ReadLine(); }
                }
                return 0;
            }
            finally
            {
                // This runs after the using block has disposed the server, and also when anything
                // above threw.
                if (slapd != null) slapd.Dispose();
            }
        }
    }
}
