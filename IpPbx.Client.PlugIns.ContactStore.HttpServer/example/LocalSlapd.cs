// Starts Debian's slapd (OpenLDAP) on loopback in a temporary folder, loaded with the contact schema and contacts
// of ldap/ (example and tests only); Dispose stops it and removes the folder.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ContactStoreExample
{
    public sealed class LocalSlapd : IDisposable
    {
        /// <summary>
        /// The running slapd; it is set to null after Dispose, so a second Dispose skips the kill.
        /// </summary>
        private Process process;

        public int Port { get; private set; }
        public string Folder { get; private set; }
        public const string BaseDN = "dc=meta";

        /// <summary>
        /// Gets a free loopback port from the OS by binding port 0, reads the number, then releases
        /// the port so that slapd can bind it.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static LocalSlapd Start(int port, string ldifPath = null)
        {
            var ldapDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ldap");
            // A new GUID-named folder for each instance keeps parallel servers from sharing a
            // database or pid file.
            var s = new LocalSlapd { Port = port, Folder = Path.Combine(Path.GetTempPath(), "slapd-" + Guid.NewGuid().ToString("N")) };
            Directory.CreateDirectory(Path.Combine(s.Folder, "db"));
            var conf = Path.Combine(s.Folder, "slapd.conf");
            // The config lines are joined with "\n", and the trailing empty string ends the file
            // with a newline; the includes and module path point to the system's slapd files,
            // while the contact schema comes from the ldap folder beside the program.
            File.WriteAllText(conf, string.Join("\n",
                "include /etc/ldap/schema/core.schema",
                "include /etc/ldap/schema/cosine.schema",
                "include /etc/ldap/schema/inetorgperson.schema",
                "include " + Path.Combine(ldapDir, "contactperson.schema"),
                "pidfile " + Path.Combine(s.Folder, "slapd.pid"),
                "modulepath /usr/lib/ldap",
                "moduleload back_mdb",
                "database mdb",
                "maxsize 10485760",
                "suffix \"" + BaseDN + "\"",
                "rootdn \"cn=admin," + BaseDN + "\"",
                "rootpw secret",
                "directory " + Path.Combine(s.Folder, "db"), ""));
            // slapadd loads the LDIF into the database before slapd starts, taking contacts.ldif
            // from that folder unless a path is given; a non-zero exit throws with its output.
            Run("slapadd", string.Format("-f \"{0}\" -l \"{1}\"", conf, ldifPath ?? Path.Combine(ldapDir, "contacts.ldif")));
            s.process = Process.Start(new ProcessStartInfo("slapd", string.Format("-f \"{0}\" -h ldap://127.0.0.1:{1}/ -d 0", conf, port))
            {
                UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true
            });
            // Empty handlers plus the Begin...ReadLine calls keep the redirected pipes drained so
            // slapd does not block writing to a full pipe.
            s.process.OutputDataReceived += (o, e) => { };
            s.process.ErrorDataReceived += (o, e) => { };
            s.process.BeginOutputReadLine();
            s.process.BeginErrorReadLine();
            // Polls up to 100 times at 100 ms intervals, about ten seconds in all, for the port to
            // accept a connection; it stops early if slapd has exited, then cleans up and throws.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, port); return s; }
                }
                catch (SocketException) { Thread.Sleep(100); }
                if (s.process.HasExited) break;
            }
            s.Dispose();
            throw new InvalidOperationException("slapd did not start on port " + port);
        }

        private static void Run(string file, string args)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEnd() + p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(file + " failed: " + err);
            }
        }

        public void Dispose()
        {
            if (process != null)
            {
                // Errors while killing, such as the process exiting in the meantime, are ignored
                // so that the folder is still removed.
                try { if (!process.HasExited) { process.Kill(); process.WaitForExit(5000); } } catch (Exception) { }
                process.Dispose();
                process = null;
            }
            try { Directory.Delete(Folder, true); } catch (Exception) { }
        }
    }
}
