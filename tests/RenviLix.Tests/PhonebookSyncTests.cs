/*
 * Runs the LDAP phone book synchronizer against a real slapd, started for each run on a free
 * loopback port, and reads the directory back with ldapsearch. PhonebookDirectory first writes a
 * schema, a slapd.conf and a base entry into a temporary folder. It then loads the base with
 * slapadd, starts slapd and waits until the port accepts connections. Synchronizer builds an
 * LdapSynchronizer without its constructor and sets the connection fields directly. PhoneBook
 * parses the search output into sorted attribute lines per RDN. OnDirectory gives each run a fresh
 * directory, and repeats a run only when the synchronizer's trace shows the client's null
 * reference fault. The last test builds phone client rows from an in-memory group entry without
 * any directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;
using RenviLix.Server.LdapPhonebookSync;
using RenviLix.Server.PhonebookManager;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// The company phone book written to an LDAP directory: Debian's slapd on loopback stands in for the
    /// directory, with the classes and attributes the synchronizer writes (an AD-style container and user
    /// with displayName, ipPhone, otherIpPhone, telephoneNumber, otherTelephone).
    /// </summary>
    sealed class PhonebookDirectory : IDisposable
    {
        /// <summary>
        /// This is the base OID for the test schema: attribute types are numbered .1.n below it and
        /// object classes .2.n.
        /// </summary>
        const string Oid = "2.25.15515185539383684629361054753862553370";
        /// <summary>
        /// The port is taken when the instance is created, before slapd starts, and is used both in
        /// slapd's listen URL and in the synchronizer's fields.
        /// </summary>
        public readonly int Port = TestPorts.Free();
        /// <summary>
        /// slapd.conf uses these as rootdn and rootpw, and the synchronizer binds with them.
        /// </summary>
        public const string BaseDn = "O=velvodex", AdminDn = "CN=Administrator,O=velvodex", AdminPassword = "secret";
        /// <summary>
        /// Each instance gets its own folder, so repeated runs never share a database.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "phonebook-" + Guid.NewGuid().ToString("N"));
        readonly Process server;

        public PhonebookDirectory()
        {
            Directory.CreateDirectory(Path.Combine(dir, "db"));
            // Every attribute is a case-insensitive string with substring matching; only
            // displayName and ipPhone are SINGLE-VALUE, so otherIpPhone and otherTelephone can
            // hold several values.
            string str = "EQUALITY caseIgnoreMatch SUBSTR caseIgnoreSubstringsMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15";
            File.WriteAllLines(F("phonebook.schema"), new[] {
                $"attributetype ( {Oid}.1.1 NAME 'displayName' {str} SINGLE-VALUE )",
                $"attributetype ( {Oid}.1.2 NAME 'ipPhone' {str} SINGLE-VALUE )",
                $"attributetype ( {Oid}.1.3 NAME 'otherIpPhone' {str} )",
                $"attributetype ( {Oid}.1.4 NAME 'otherTelephone' {str} )",
                $"objectclass ( {Oid}.2.1 NAME 'container' SUP top STRUCTURAL MUST cn )",
                $"objectclass ( {Oid}.2.2 NAME 'user' SUP top STRUCTURAL MUST cn MAY ( displayName $ ipPhone $ otherIpPhone $ telephoneNumber $ otherTelephone ) )" });
            // core.schema is included because the user class refers to its telephoneNumber
            // attribute, and "access to * by * read" allows the anonymous ldapsearch (-x without a
            // bind) to read.
            File.WriteAllText(F("slapd.conf"), $"include /etc/ldap/schema/core.schema\ninclude {F("phonebook.schema")}\nmodulepath /usr/lib/ldap\nmoduleload back_mdb\n" +
                $"database mdb\nsuffix \"{BaseDn}\"\nrootdn \"{AdminDn}\"\nrootpw {AdminPassword}\ndirectory {F("db")}\naccess to * by * read\n");
            // Only the base entry is loaded; the GlobalPhonebook container that PhoneBook searches
            // is not created here.
            File.WriteAllText(F("data.ldif"), $"dn: {BaseDn}\nobjectClass: organization\no: velvodex\n\n");
            // slapadd loads the base offline into the mdb folder before slapd starts; its output
            // is not checked.
            Exec("/usr/sbin/slapadd", $"-f {F("slapd.conf")} -l {F("data.ldif")}");
            // -d 0 keeps slapd in the foreground, so this Process stays the server itself and
            // Dispose can kill it.
            server = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", $"-d 0 -f {F("slapd.conf")} -h ldap://127.0.0.1:{Port}/") { UseShellExecute = false });
            // Polls at most 100 times at 50 ms, about 5 s, stopping as soon as a connection
            // succeeds or slapd exits.
            for (int i = 0; !Listening() && !server.HasExited && i < 100; i++) Thread.Sleep(50);
            Assert.False(server.HasExited, "slapd ended");
        }

        string F(string name) => Path.Combine(dir, name);

        bool Listening()
        {
            // A refused connection throws SocketException, which means not listening yet; a
            // successful client is closed at once.
            try { using (new TcpClient("127.0.0.1", Port)) return true; } catch (SocketException) { return false; }
        }

        /// <summary>
        /// The synchronizer with what its constructor reads from the global configuration (Server/Ldap: LdapPort,
        /// LdapDn, LdapAdminDn, LdapAdminPassword) for the host LdapGlobalPhonebookCache gives it ("localhost").
        /// </summary>
        public LdapSynchronizer Synchronizer()
        {
            var synchronizer = (LdapSynchronizer)FormatterServices.GetUninitializedObject(typeof(LdapSynchronizer));
            Private.Set(synchronizer, "ldapHost", "localhost");
            Private.Set(synchronizer, "ldapPort", Port);
            Private.Set(synchronizer, "ldapAdministratorDn", AdminDn);
            Private.Set(synchronizer, "ldapAdminPassword", AdminPassword);
            Private.Set(synchronizer, "ldapRootPath", $"LDAP://localhost:{Port}/{BaseDn}");
            return synchronizer;
        }

        /// <summary>
        /// The phone book as the directory holds it: per entry (its RDN, as ldapsearch escapes it) the sorted
        /// "attribute: value" lines.
        /// </summary>
        public Dictionary<string, string> PhoneBook()
        {
            // -LLL drops comments and the version line, ldif-wrap=no keeps each value on one line,
            // -s one lists only the container's direct children, and the trailing names limit the
            // attributes returned.
            string ldif = Exec("ldapsearch", $"-x -LLL -o ldif-wrap=no -H ldap://127.0.0.1:{Port}/ -b CN=GlobalPhonebook,{BaseDn} -s one objectClass displayName ipPhone otherIpPhone telephoneNumber otherTelephone");
            var book = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Entries are separated by blank lines; any stderr text that Exec appends would form a
            // block that fails the EndsWith check.
            foreach (string block in ldif.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var lines = block.Trim().Split('\n');
                Assert.EndsWith(",cn=GlobalPhonebook,o=velvodex", lines[0], StringComparison.OrdinalIgnoreCase);
                // Skips "dn: " (4 characters) and cuts at the container, so "dn: cn=Smith\2C
                // John,cn=GlobalPhonebook,..." gives "cn=Smith\2C John".
                string rdn = lines[0].Substring(4, lines[0].IndexOf(",cn=GlobalPhonebook", StringComparison.OrdinalIgnoreCase) - 4);
                // Lines are sorted ordinally and joined with "|" so the comparison doesn't depend
                // on the server's attribute order; keys ignore case, so "cn=" and "CN=" match.
                book[rdn] = string.Join("|", lines.Skip(1).OrderBy(line => line, StringComparer.Ordinal));
            }
            return book;
        }

        string Exec(string file, string args)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                // stderr is read asynchronously while stdout is read to the end, so neither pipe
                // can fill up and stall the child.
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output + err.Result;
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if slapd has already exited, and that is
            // ignored; waiting for the exit before deleting lets slapd release the database files.
            try { server.Kill(); } catch (InvalidOperationException) { }
            server.WaitForExit();
            server.Dispose();
            // An IOException while deleting the folder is ignored so cleanup cannot fail the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }

    [Collection(ServerJobs.Collection)]
    public class PhonebookSyncTests
    {
        /// <summary>
        /// The extra arguments become OtherIpPhone, so a call with only name, ipPhone and telephone
        /// gives an empty list.
        /// </summary>
        static LdapPhonebookEntry Entry(string name, string ipPhone, string telephone, params string[] otherIpPhones)
        {
            return new LdapPhonebookEntry { Name = name, IpPhone = ipPhone, TelephoneNumber = telephone, OtherIpPhone = new List<string>(otherIpPhones) };
        }

        /// <summary>
        /// Runs the test on a directory of its own, and on a new one (three runs at the most) when Mono's LDAP client
        /// raced its own reader thread while it disconnected: a NullReferenceException in its Connection.shutdown that
        /// the synchronizer logs and swallows, so an entry is left unwritten. A run that logged none is not repeated.
        /// </summary>
        static void OnDirectory(Action<PhonebookDirectory> test)
        {
            // Reads the synchronizer's static trace switch by reflection. Off is raised to Error
            // so the fault the retry filter looks for is logged, while Warning and above stay as
            // they are. The outer finally restores the original level.
            var trace = Private.Get<TraceSwitch>(Private.Get<object>(typeof(LdapSynchronizer), "ClassTrace"), "m_TraceSwitch");
            TraceLevel level = trace.Level;
            trace.Level = level < TraceLevel.Error ? TraceLevel.Error : level;
            try
            {
                for (int run = 1; ; run++)
                {
                    // A new writer and listener for each run means the retry filter sees only that
                    // run's trace lines.
                    using (var logged = new StringWriter())
                    using (var listener = new TextWriterTraceListener(logged))
                    {
                        Trace.Listeners.Add(listener);
                        try
                        {
                            // The directory is disposed before returning or retrying, so each run
                            // stops its own slapd and deletes its folder.
                            using (var directory = new PhonebookDirectory())
                                test(directory);
                            // A passing run ends the loop. A failing run is repeated only while
                            // run is below 3 and its own log has an LdapSynchronizer line with the
                            // null reference message. Runs 1 and 2 may retry, and a third failure
                            // propagates.
                            return;
                        }
                        catch (Exception) when (run < 3 && logged.ToString().Split('\n').Any(line =>
                            line.Contains("] LdapSynchronizer") && line.Contains("Object reference not set to an instance of an object")))
                        {
                        }
                        finally
                        {
                            // The listener is removed in every case so later trace output doesn't
                            // go to this run's writer.
                            Trace.Listeners.Remove(listener);
                        }
                    }
                }
            }
            finally
            {
                trace.Level = level;
            }
        }

        [Fact]
        public void PhoneBookIsWrittenToTheDirectoryInItsOwnContainer()
        {
            StoreDatabase.AtThisMachine();
            // LdapGlobalPhonebookCache makes the synchronizer 40 s after the start; its settings come from SQL, where it stops here.
            StoreDatabase.StopsAtSql(() => new LdapSynchronizer("localhost"));

            OnDirectory(directory =>
            {
                // The second entry's name contains a comma and its ipPhone is empty.
                directory.Synchronizer().PerformPhonebookSync(new[]
                {
                    Entry("Ann Smith", "201", "+49301234201", "202"),
                    Entry("Smith, John", "", "+4940111222"),
                });

                var book = directory.PhoneBook();
                // A count of exactly 2 also shows that nothing beyond the synced entries sits in
                // the container.
                Assert.Equal(2, book.Count);
                Assert.Equal("displayName: Ann Smith|ipPhone: 201|objectClass: user|otherIpPhone: 202|telephoneNumber: +49301234201", book["cn=Ann Smith"]);
                // The comma is escaped as \2C in the RDN but kept in displayName, and the empty
                // ipPhone is omitted instead of being written empty.
                Assert.Equal("displayName: Smith, John|objectClass: user|telephoneNumber: +4940111222", book["cn=Smith\\2C John"]);
            });
        }

        [Fact]
        public void ChangedNumbersReplaceTheOldOnesAndOnlyExternalEntriesAreRemovedAsExternal()
        {
            OnDirectory(directory =>
            {
                // One synchronizer serves all calls, so the later ones act on what the first sync
                // wrote.
                var synchronizer = directory.Synchronizer();
                synchronizer.PerformPhonebookSync(new[] { Entry("Ann Smith", "201", "+49301234201", "202"), Entry("Carl Jones", "", "+4940333") });

                // Ann's second internal number and her public number changed
                synchronizer.PerformPhonebookSync(Entry("Ann Smith", "201", "+49301234299", "203"));
                // an entry asked to go only if it is external stays while it has an internal number
                synchronizer.RemoveLdapPhonebookEntry("Ann Smith", onlyIfExternal: true);
                // This entry has an empty ipPhone and therefore counts as external, so
                // onlyIfExternal removes it.
                synchronizer.RemoveLdapPhonebookEntry("Carl Jones", onlyIfExternal: true);

                var book = directory.PhoneBook();
                // The single remaining entry carries the second sync's values: 203 replaced 202
                // instead of being added, and +49301234299 replaced the earlier public number.
                Assert.Equal("cn=Ann Smith", Assert.Single(book).Key);
                Assert.Equal("displayName: Ann Smith|ipPhone: 201|objectClass: user|otherIpPhone: 203|telephoneNumber: +49301234299", book["cn=Ann Smith"]);
            });
        }

        [Fact]
        public void ExternalEntriesStayInTheDirectoryWhenTheStoreCannotBeReadOnReload()
        {
            StoreDatabase.AtThisMachine();
            OnDirectory(directory =>
            {
                var synchronizer = directory.Synchronizer();
                var carl = Entry("Carl Jones", "", "+4940333");
                synchronizer.PerformPhonebookSync(new[] { carl });
                // The cache is built without its constructor and given only the synchronizer and
                // one external entry, keyed by site 1, owner 11 and type 1, which the reload must
                // not remove from the directory when SQL fails.
                var cache = (LdapGlobalPhonebookCache)FormatterServices.GetUninitializedObject(typeof(LdapGlobalPhonebookCache));
                Private.Set(cache, "_ldapSynchronizer", synchronizer);
                var externals = new System.Collections.Concurrent.ConcurrentDictionary<ExternalUserKey, LdapPhonebookEntry>();
                externals[new ExternalUserKey { ConnectedSite = 1, OwnerId = 11, OwnerType = 1 }] = carl;
                Private.Set(cache, "_ldapExternalPhonebookEntryDict", externals);

                // the external phone book is read from SQL, where it stops here
                cache.ReloadExternalPhoneBookEntries();

                Assert.Equal("cn=Carl Jones", Assert.Single(directory.PhoneBook()).Key);
            });
        }

        [Fact]
        public void HiddenExternalNumberIsListedOnlyWhenHiddenEntriesAreShown()
        {
            // A group entity with two external numbers, of which only the second has m_bHide set.
            var sales = new QualilifiedEntityID(1, 3, QualilifiedEntityType.Group);
            var entry = new PBXPhonebookDataEntry2(new TPBXPhonebookGroupData { m_EntityID = sales, m_strName = "Sales", m_strDescription = "" }, new TPBXPhonebookDataEntryBase[]
            {
                new TPBXPhonebookExternalNumberData { m_EntityID = sales, m_strNumber = "+4930111" },
                new TPBXPhonebookExternalNumberData { m_EntityID = sales, m_strNumber = "+4930222", m_bHide = true },
            });

            var hidden = new DataSetPhoneClient();
            // Both calls differ only in the fifth argument, which decides whether hidden numbers
            // are added: false for the first set, true for the second.
            entry.AddPBXPhonebookRows(null, 1, 5, hidden, false, false, false, null);
            var shown = new DataSetPhoneClient();
            entry.AddPBXPhonebookRows(null, 1, 5, shown, true, false, false, null);

            Assert.Equal("+4930111", Assert.Single(hidden.PBXPhoneBook).Number);
            // When hidden numbers are shown, both rows appear in input order, and each row's Hide
            // column carries its flag.
            Assert.Equal(new[] { "+4930111:False", "+4930222:True" }, shown.PBXPhoneBook.Select(row => row.Number + ":" + row.Hide));
        }
    }
}
