/*
 * Starts a throwaway slapd LDAP server on a free loopback port, loads two inetOrgPerson entries
 * into it and points the static DBConfig.DirectoryPath at it, then looks up names by telephone
 * number. xUnit creates the fixture once for the test class and disposes it afterwards. Disposal
 * kills the server and deletes its temporary folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanvaNex.Config;
using LanvaNex.Directory;
using Xunit;

namespace LanvaNexTests
{
    /// <summary>A private slapd on loopback holding two people with telephone numbers.</summary>
    public sealed class LocalDirectory : IDisposable
    {
        /// <summary>
        /// A unique folder per fixture holds the config, the LDIF and the database, so separate
        /// runs do not share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "lanvanex-ldap-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;
        private readonly int port;

        public LocalDirectory()
        {
            Directory.CreateDirectory(Path.Combine(dir, "db"));
            // Binding to port 0 lets the operating system pick a free port, which is read and then
            // released for slapd to take.
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            File.WriteAllText(Path.Combine(dir, "slapd.conf"),
                "include /etc/ldap/schema/core.schema\ninclude /etc/ldap/schema/cosine.schema\ninclude /etc/ldap/schema/inetorgperson.schema\n" +
                "modulepath /usr/lib/ldap\nmoduleload back_mdb\ndatabase mdb\nsuffix \"dc=example,dc=test\"\n" +
                $"directory {Path.Combine(dir, "db")}\naccess to * by * read\n");
            File.WriteAllText(Path.Combine(dir, "data.ldif"),
                "dn: dc=example,dc=test\nobjectClass: dcObject\nobjectClass: organization\no: example\ndc: example\n\n" +
                "dn: cn=Ann Smith,dc=example,dc=test\nobjectClass: inetOrgPerson\ncn: Ann Smith\nsn: Smith\ntelephoneNumber: +49 711 1234\n\n" +
                "dn: cn=Star,dc=example,dc=test\nobjectClass: inetOrgPerson\ncn: Star\nsn: Star\ntelephoneNumber: 12(34)\n\n");
            // slapadd loads the LDIF offline before the server starts, and Run waits for it to
            // exit.
            Run("/usr/sbin/slapadd", $"-f {dir}/slapd.conf -l {dir}/data.ldif");
            server = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", $"-d 0 -f {dir}/slapd.conf -h ldap://127.0.0.1:{port}/") { UseShellExecute = false });
            // Polls the port up to 100 times at 50 ms intervals, about five seconds in all, and
            // carries on even if the server never answers.
            for (int i = 0; !Listening() && i < 100; i++) Thread.Sleep(50);
            // The lookup reads this static setting, so it must be set before any test runs.
            DBConfig.DirectoryPath = $"LDAP://127.0.0.1:{port}/dc=example,dc=test";
        }

        private bool Listening()
        {
            // A completed TCP connect means slapd is accepting connections; a refused connect
            // raises SocketException.
            try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; }
        }

        private static void Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        public void Dispose()
        {
            // slapd was started in the foreground with -d, so it has to be killed. Deleting the
            // folder is best effort.
            server.Kill();
            server.WaitForExit();
            server.Dispose();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }

    public class DirectoryLookupTests : IClassFixture<LocalDirectory>
    {
        [Theory]
        [InlineData("+49 711 1234", "Smith")]
        [InlineData("12(34)", "Star")]
        [InlineData("*", "")]
        [InlineData("0000", "")]
        public void NameIsFoundByItsTelephoneNumber(string number, string expected)
        {
            // The expected result is the matching entry's sn value, not its full cn. The
            // parentheses and star cases check that filter characters in the number are matched
            // literally: "*" must find nothing instead of every entry, and a number with no match
            // gives an empty string.
            Assert.Equal(expected, new DirectoryManagerBase().GetNameByNumber(number));
        }
    }
}
