// Test helper: a private OpenLDAP slapd on 127.0.0.1 holding people (inetOrgPerson) below
// ou=people,dc=example,dc=test, with the directory's account name (sAMAccountName) where given.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DirectoryHelper.Tests
{
    /// <summary>
    /// Needs slapadd and slapd under /usr/sbin, the standard schemas under /etc/ldap/schema and
    /// back_mdb under /usr/lib/ldap. Each instance runs its own server until Dispose.
    /// </summary>
    public sealed class Slapd : IDisposable
    {
        /// <summary>
        /// The prefix for the two schema definitions below, which append .1 and .2 to it.
        /// </summary>
        private const string Oid = "2.25.186541729870419386553106367180281472311";
        /// <summary>
        /// Holds the configuration, the LDIF and the database, all deleted on Dispose.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "slapd-" + Guid.NewGuid().ToString("N"));
        private readonly Process m_Server;

        /// <summary>entries: LDIF of the people (dn relative to ou=people), separated by empty lines.</summary>
        public Slapd(string entries)
        {
            Directory.CreateDirectory(Path.Combine(m_Dir, "db"));
            // Binding to port 0 lets the system pick a free port. The listener is stopped again so
            // slapd can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Defines sAMAccountName as a single-valued attribute compared without regard to case,
            // and windowsAccount as an auxiliary class that may carry it.
            File.WriteAllLines(F("account.schema"), new[] {
                $"attributetype ( {Oid}.1 NAME 'sAMAccountName' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )",
                $"objectclass ( {Oid}.2 NAME 'windowsAccount' SUP top AUXILIARY MAY sAMAccountName )" });
            // The configuration grants read access to every entry for any client, anonymous binds
            // included.
            File.WriteAllText(F("slapd.conf"), "include /etc/ldap/schema/core.schema\ninclude /etc/ldap/schema/cosine.schema\n" +
                $"include /etc/ldap/schema/inetorgperson.schema\ninclude {F("account.schema")}\nmodulepath /usr/lib/ldap\nmoduleload back_mdb\n" +
                $"database mdb\nsuffix \"dc=example,dc=test\"\ndirectory {F("db")}\naccess to * by * read\n");
            // Adds the suffix and ou=people entries in front of the people, and completes each
            // relative dn. For example, "dn: cn=Bob Smith,ou=people" becomes
            // "...,ou=people,dc=example,dc=test". The final newline ends the last entry.
            File.WriteAllText(F("data.ldif"), "dn: dc=example,dc=test\nobjectClass: dcObject\nobjectClass: organization\ndc: example\no: Example\n\n" +
                "dn: ou=people,dc=example,dc=test\nobjectClass: organizationalUnit\nou: people\n\n" + entries.Replace(",ou=people\n", ",ou=people,dc=example,dc=test\n") + "\n");
            // slapadd loads the data offline, so it must run before the server starts.
            Exec("/usr/sbin/slapadd", $"-f {F("slapd.conf")} -l {F("data.ldif")}");
            // -d 0 keeps slapd in the foreground, so this Process is the server itself and Kill
            // stops it. -h limits it to the chosen loopback port.
            m_Server = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", $"-d 0 -f {F("slapd.conf")} -h ldap://127.0.0.1:{Port}/") { UseShellExecute = false, RedirectStandardError = true });
            // Waits at most 100 × 50 ms, about 5 seconds, for the port to accept connections; the
            // constructor returns either way.
            for (int i = 0; !Listening() && i < 100; i++) Thread.Sleep(50);
        }

        public int Port { get; private set; }

        /// <summary>The LDAP path of the people.</summary>
        public string People
        {
            // The ADSI path form that DirectoryEntry takes: host and port, then the dn of the
            // people container.
            get { return $"LDAP://127.0.0.1:{Port}/ou=people,dc=example,dc=test"; }
        }

        private string F(string name)
        {
            return Path.Combine(m_Dir, name);
        }

        private bool Listening()
        {
            // A refused connection throws SocketException, which counts as not yet listening.
            try { using (new TcpClient("127.0.0.1", Port)) return true; } catch (SocketException) { return false; }
        }

        private void Exec(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                // Reading standard error to the end before WaitForExit stops the child from
                // blocking on a full pipe.
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit code throws with the tool's error text, which stops the
                // constructor.
                if (p.ExitCode != 0) throw new InvalidOperationException(file + ": " + error);
            }
        }

        public void Dispose()
        {
            // Waiting for the exit releases the database files before the directory is deleted. If
            // deletion fails with an IOException, the directory is left behind.
            m_Server.Kill();
            m_Server.WaitForExit();
            m_Server.Dispose();
            try { Directory.Delete(m_Dir, true); } catch (IOException) { }
        }
    }
}
