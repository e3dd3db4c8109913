/*
 * Generates numbered test users from a UserGenerationTemplate, imports each one into the test
 * Store and checks what the import writes. That covers names, email, internal and public phone and
 * fax numbers, SIP credentials, a random avatar and fax client settings. Other tests cover the
 * text report and the removal of users by name prefix. Manager and GenerateAndImport are internal
 * and static, so any test in the assembly can call them. Generation only fills NewUserList;
 * importUser on each entry writes the user into the store, and every import must succeed.
 */
using System.ComponentModel;
using System.Linq;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Models;
using Xunit;

namespace DirectoryHelper.Tests
{
    public class GenerationTests
    {
        /// <summary>
        /// Besides the defaults used in the directory tests, this turns email notification off and
        /// marks the import source as Test.
        /// </summary>
        internal static UserImportManager Manager(Store store)
        {
            UserImportManager manager = new UserImportManager(store.LibManager);
            manager.UserDefaultValues.DefaultLocationID = 1;
            manager.UserDefaultValues.GroupIDs = new int[0];
            manager.UserDefaultValues.importPublic = true;
            manager.emailNotification = false;
            manager.ImportSource = UserImportManager.ImportSources.Test;
            return manager;
        }

        /// <summary>Generates <paramref name="count"/> test users "Test..." with numbers and fax numbers and imports them.</summary>
        internal static void GenerateAndImport(UserImportManager manager, int count)
        {
            manager.UserGenerationTemplate = new UserGenerationTemplate
            {
                NamePrefix = "Test", FirstPostfix = 1, NumberNewUsers = count,
                GenerateNumber = true, NumberPrefix = "+49 30 1234", FirstNumberPostFix = 100, InternalNumberPrefix = 2,
                GenerateFaxNumber = true, FaxNumberPrefix = "+49 30 5678", FirstFaxNumberPostFix = 100, InternalFaxNumberPrefix = 7,
                AssignUserEmailAddress = true, UserEmailPrefix = "test", UserEmailDomain = "@example.test", UserEmailFirstPostfix = 1,
            };
            manager.UserGenerationTemplate.AddUsers(manager, new BackgroundWorker { WorkerReportsProgress = true });
            foreach (AdvancedUserEntry user in manager.NewUserList)
            {
                string message;
                // The failure message from importUser becomes the assertion message, so a failing
                // import shows its reason.
                Assert.True(manager.importUser(user, out message), message);
            }
        }

        [Fact]
        public void NumberedTestUsersAreImportedWithTheirNumbersAvatarFaxClientAndSipLogin()
        {
            using (Store store = new Store())
            {
                UserImportManager manager = Manager(store);
                manager.GenerateRandomAvatar = true;
                // Each random avatar must be between 16 and 48 pixels in both width and height, as
                // checked below.
                manager.AvatarBitmapMinWidth = manager.AvatarBitmapMinHeight = 16;
                manager.AvatarBitmapMaxWidth = manager.AvatarBitmapMaxHeight = 48;
                GenerateAndImport(manager, 3);

                Assert.Equal(new[] { "Test001", "Test002", "Test003" }, store.Users.Values.Select(u => u.m_Name).OrderBy(n => n));
                var user = store.Users.Values.Single(u => u.m_Name == "Test002");
                Assert.Equal("test2@example.test", user.m_EMailAddr);
                // The phone's internal number comes before the fax's.
                Assert.Equal(new[] { "2101", "7101" }, user.m_TInternalNumberEnum.InternalNumbersEntries.Select(n => n.m_Number));
                Assert.Equal(new[] { "+49301234101" }, store.PublicNumbersOf("2101"));
                Assert.Equal(new[] { "+49305678101" }, store.PublicNumbersOf("7101"));
                Assert.Contains("SetSipCredentials: " + user.m_UserID + ", Test002, Test002, Test002", store.Calls);
                // The avatar is added as a file named Avatar.png of type Avatar. The Store keeps
                // its bytes under "Avatar.png of <user id>", which is decoded as a bitmap below.
                Assert.Contains("AddFileEx: Avatar.png, Avatar, " + user.m_UserID, store.Calls);
                using (var avatar = new System.Drawing.Bitmap(new System.IO.MemoryStream(store.Files["Avatar.png of " + user.m_UserID])))
                {
                    Assert.InRange(avatar.Width, 16, 48);
                    Assert.InRange(avatar.Height, 16, 48);
                }
                // The fax client settings receive the internal number, a company built from it
                // ("FaxConfigCompany2101"), an email built from the name, and the normalised phone
                // and fax numbers.
                Assert.Contains("SetLocalSettings: " + user.m_UserID + ", 2101, FaxConfigCompany2101, Test002FaxConfigEmail, +49301234101, +49305678101", store.Calls);
            }
        }

        [Fact]
        public void ReportListsEachImportedUserInAlignedColumns()
        {
            using (Store store = new Store())
            {
                UserImportManager manager = Manager(store);
                GenerateAndImport(manager, 2);

                string[] lines = manager.GenerateReport().Split('\n');
                Assert.Equal("Velvodex Directory Import Assistant Report", lines[0]);
                // each column starts where the separator's dashes start: the header, then each user's values
                string separator = lines[5];
                // A column starts at a dash that is first on the line or follows a space. For
                // example, "---- ---" gives the starts 0 and 5.
                int[] columns = Enumerable.Range(0, separator.Length).Where(i => separator[i] == '-' && (i == 0 || separator[i - 1] == ' ')).ToArray();
                // Taking the word that begins at each column start shows that the header words
                // line up with the dashes.
                Assert.Equal(new[] { "Name", "Internal", "Public", "Internal", "Public", "Phone" }, columns.Select(c => lines[3].Substring(c).Split(' ')[0]));
                string row = lines.Single(l => l.StartsWith("Test001"));
                // Test001's values start at the same positions, down to "100" in the last column.
                Assert.Equal(new[] { "Test001", "2100", "+49301234100", "7100", "+49305678100", "100" }, columns.Select(c => row.Substring(c).Split(' ')[0]));
                // Each user appears in exactly one row.
                Assert.Single(lines, l => l.StartsWith("Test002"));
            }
        }

        [Fact]
        public void UsersWithAPrefixAreListedAndRemovedFromTheStore()
        {
            using (Store store = new Store())
            {
                store.AddUser("Test001");
                store.AddUser("Anna Berger");
                store.AddUser("test002");
                UserImportManager manager = Manager(store);

                // Matching the prefix ignores case, so "test002" is listed and "Anna Berger" is
                // not. The results keep the store's order.
                Assert.Equal(new[] { "Test001", "test002" }, manager.GetExisitingUsersWithPrefix("Test").Select(u => u.Name));
                // This removes exactly the prefixed users listed above and leaves "Anna Berger" in
                // the store.
                manager.RemoveAllExistingUsers();

                Assert.Equal(new[] { "Anna Berger" }, store.Users.Values.Select(u => u.m_Name));
            }
        }
    }
}
