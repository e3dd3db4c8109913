/*
 * Imports people from a live LDAP directory served by Slapd into a UserImportManager backed by the
 * test Store. The tests check which entries become new users, which attributes are copied and how
 * phone numbers are normalised. The People LDIF holds three persons: Anna with every attribute and
 * an account name, Bob with only a phone number, and Carl with no number. Each test sets the
 * manager's defaults through Manager, points a UserDirectoryImportTemplate at the people container
 * and calls AddDirectoryUsers, which fills the manager's NewUserList.
 */
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using DirectoryHelper.Dialogs;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Models;
using Xunit;

namespace DirectoryHelper.Tests
{
    public class DirectoryImportTests
    {
        /// <summary>
        /// Entries are separated by blank lines, and each dn is relative to ou=people, which Slapd
        /// completes. Carl has no telephoneNumber, so he is left out when only users with a number
        /// are imported. Only Anna carries the windowsAccount class and so a sAMAccountName.
        /// </summary>
        private const string People =
            "dn: cn=Anna Berger,ou=people\nobjectClass: inetOrgPerson\nobjectClass: windowsAccount\ncn: Anna Berger\nsn: Berger\ngivenName: Anna\n" +
            "sAMAccountName: aberger\ntelephoneNumber: +49 30 1234-567\nfacsimileTelephoneNumber: +49 30 1234-599\nmobile: +49 170 1111 111\n" +
            "mail: anna@example.test\ndescription: Sales\n\n" +
            "dn: cn=Bob Smith,ou=people\nobjectClass: inetOrgPerson\ncn: Bob Smith\nsn: Smith\ntelephoneNumber: 030 7654\n\n" +
            "dn: cn=Carl Meyer,ou=people\nobjectClass: inetOrgPerson\ncn: Carl Meyer\nsn: Meyer\ngivenName: Carl\n";

        /// <summary>
        /// Unlike GenerationTests.Manager, this leaves email notification and the import source
        /// unchanged.
        /// </summary>
        private static UserImportManager Manager(Store store)
        {
            UserImportManager manager = new UserImportManager(store.LibManager);
            manager.UserDefaultValues.DefaultLocationID = 1;
            manager.UserDefaultValues.GroupIDs = new int[0];
            manager.UserDefaultValues.importPublic = true;
            return manager;
        }

        /// <summary>
        /// ReportProgress throws InvalidOperationException on a worker without
        /// WorkerReportsProgress, so the worker passed to the import allows progress reports. The
        /// import itself runs on the test thread.
        /// </summary>
        private static BackgroundWorker Worker()
        {
            return new BackgroundWorker { WorkerReportsProgress = true };
        }

        [Fact]
        public void PeopleWithANumberAreReadWithTheChosenAttributesAndTheirNumbers()
        {
            using (Slapd slapd = new Slapd(People))
            using (Store store = new Store())
            {
                UserImportManager manager = Manager(store);
                // This drops Carl, who has no telephone number.
                manager.ImportOnlyUsersWithPhoneNumber = true;
                // the directory is taken from the stored profiles (the user's settings)
                UserDirectoryImportTemplate profiles = new UserDirectoryImportTemplate();
                // The profile is saved and then read back by a second template, so the RootDN used
                // below has gone through the stored settings rather than coming from the object
                // just built.
                profiles.LDAPProfiles[slapd.People] = new LDAPProfile { RootDN = slapd.People };
                profiles.saveLdapProfiles();
                LDAPProfile profile = (LDAPProfile)new UserDirectoryImportTemplate().LDAPProfiles[slapd.People];
                UserDirectoryImportTemplate template = new UserDirectoryImportTemplate
                {
                    RootEntry = new DirectoryEntry(profile.RootDN),
                    importPublicNumber = true,
                    importFaxNumber = true,
                    importMobileNumber = true,
                    importEmailAddress = true,
                    importComment = true,
                };
                template.AddDirectoryUsers(manager, Worker());

                // Carl is missing because he has no number. The names are sorted because the
                // directory's order isn't fixed.
                Assert.Equal(new[] { "Anna Berger", "Bob Smith" }, manager.NewUserList.Select(u => u.Name).OrderBy(n => n));
                AdvancedUserEntry anna = manager.NewUserList.Single(u => u.Name == "Anna Berger");
                Assert.Equal("anna@example.test", anna.EMailAddr);
                Assert.Equal("Sales", anna.Comment);
                Assert.True(anna.MobileExtensionEnabled);
                // The directory value "+49 170 1111 111" has its spaces removed to give
                // "+491701111111", and having a mobile number enables the mobile extension.
                Assert.Equal("+491701111111", anna.NumberMobilePhone);
                // The location comes from the manager's defaults. The voicemail file and the
                // four-character PIN are set by the import, although the directory supplies
                // neither.
                Assert.Equal(1, anna.LocationID);
                Assert.Equal("Welcome.wav", anna.VoiceMailFile);
                Assert.Equal(4, anna.ObleRoPin.Length);
                UserNumbers numbers = manager.getUserNumbers("Anna Berger");
                // Anna's phone "+49 30 1234-567" loses its spaces and dash to give "+49301234567",
                // and its last three digits "567" become the internal number. The fax "+49 30
                // 1234-599" gives "+49301234599" and "599" the same way.
                Assert.Equal(new[] { "+49301234567", "567", "+49301234599", "599" },
                    new[] { numbers.PublicNumber, numbers.InternalNumber, numbers.PublicFaxNumber, numbers.InternalFaxNumber });
                numbers = manager.getUserNumbers("Bob Smith");
                // Bob's phone "030 7654" gives "0307654" and internal number "654". With no fax in
                // the directory, both fax fields are empty strings, not null.
                Assert.Equal(new[] { "0307654", "654", "", "" },
                    new[] { numbers.PublicNumber, numbers.InternalNumber, numbers.PublicFaxNumber, numbers.InternalFaxNumber });
            }
        }

        [Fact]
        public void NameTemplatesBuildTheNameFromTheirAttributesAndFallBackToTheCommonName()
        {
            using (Slapd slapd = new Slapd(People))
            using (Store store = new Store())
            {
                UserImportManager manager = Manager(store);
                UserDirectoryImportTemplate template = new UserDirectoryImportTemplate { RootEntry = new DirectoryEntry(slapd.People) };
                // Clears NewUserList before every run, so each result holds only that template's
                // names. Carl is included here because ImportOnlyUsersWithPhoneNumber is left
                // unset.
                string Names(UserNameTemplate nameTemplate)
                {
                    manager.clearNewUsers();
                    template.UserNameTemplate = nameTemplate;
                    template.AddDirectoryUsers(manager, Worker());
                    return string.Join("; ", manager.NewUserList.Select(u => u.Name).OrderBy(n => n));
                }

                Assert.Equal("Anna Berger; Bob Smith; Carl Meyer", Names(UserNameTemplate.CommonName));
                // Bob and Carl have no sAMAccountName, so their names fall back to the common
                // name.
                Assert.Equal("aberger; Bob Smith; Carl Meyer", Names(UserNameTemplate.sAMAccountName));
                Assert.Equal("Berger; Meyer; Smith", Names(UserNameTemplate.SN));
                // SNGN gives "surname, given name". Bob has no givenName, so he falls back to his
                // cn "Bob Smith" rather than becoming "Smith,".
                Assert.Equal("Berger, Anna; Bob Smith; Meyer, Carl", Names(UserNameTemplate.SNGN));
            }
        }
    }
}
