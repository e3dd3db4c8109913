/*
 * Drives the Excel user import wizard through its controls and checks what lands in a Store. Each
 * test writes a temporary workbook with a "Staff" sheet and opens a WizzardForm over a
 * UserImportManager bound to the store. ChooseSheet sets the workbook on the ExcelImportForm page
 * by reflection and selects the sheet in its combo box. ClickNext then presses Next while a timer
 * closes and records any modal box, and it waits for the import report. The assertions check the
 * report lines, the users in the store and the calls the store recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Wizzard;
using OfficeOpenXml;
using SWConfigDataSharedLib.Security;
using Xunit;

namespace DirectoryHelper.Tests
{
    /// <summary>
    /// Joins the Display fixture, so an X display exists before any form is created, and the tests
    /// of this collection run one after another.
    /// </summary>
    [Collection("Display")]
    public class ExcelImportTests
    {
        /// <summary>
        /// Searches depth first: each child is tested, then its own children, before the next
        /// sibling; the first match in that order is returned, and null if there is none.
        /// </summary>
        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                T found = control as T;
                if (found != null && match(found)) return found;
                found = Find(control, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A workbook with the sheet "Staff" holding the rows (null cells stay empty) from column <paramref name="firstColumn"/> on.</summary>
        private static string Workbook(int firstColumn, params object[][] rows)
        {
            // A GUID in the name keeps repeated or concurrent runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "staff-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (ExcelPackage package = new ExcelPackage(new FileInfo(file)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Staff");
                // Sheet cells are 1-based: row r goes to sheet row r+1 and value c to column
                // c+firstColumn, so with firstColumn 2 the first header lands in B1.
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        sheet.Cells[r + 1, c + firstColumn].Value = rows[r][c];
                package.Save();
            }
            return file;
        }

        /// <summary>What choosing the file and its sheet "Staff" on the page does.</summary>
        private static ExcelImportForm ChooseSheet(WizzardForm wizard, string file)
        {
            // Show creates the controls, so that Find can reach the page and its buttons.
            wizard.Show();
            ExcelImportForm page = Find<ExcelImportForm>(wizard, p => true);
            // Sets the page's private package directly, instead of going through a file dialog.
            typeof(ExcelImportForm).GetField("excelPackage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new ExcelPackage(new FileInfo(file)));
            ComboBox sheets = (ComboBox)page.Controls.Find("comboBoxSelectedSheet", true)[0];
            sheets.Items.Add("Staff");
            sheets.SelectedIndex = 0;
            ((IWizzard)wizard).nextEnabled = true;
            return page;
        }

        /// <summary>Runs the action, closing the message boxes it shows, and adds their captions to <paramref name="captions"/>.</summary>
        private static void ClosingMessageBoxes(List<string> captions, Action action)
        {
            // A Forms timer ticks on the UI thread, and a modal box runs its own message loop
            // there, so ticks still come while the action blocks on the box.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Every modal form open at a tick is taken as a message box; ToList copies
                    // them first because closing a form changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // The captions are kept in order, so a test can assert which boxes
                        // appeared and how many.
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>Clicks Next (see ClosingMessageBoxes) and returns the import's report, empty when the wizard stays on the page.</summary>
        private static string ClickNext(WizzardForm wizard, List<string> captions)
        {
            ClosingMessageBoxes(captions, () => Find<Button>(wizard, b => b.Text == "Next >").PerformClick());
            // The report is the first multiline TextBox found; without one the wizard is taken to
            // have stayed on the page.
            TextBox report = Find<TextBox>(wizard, t => t.Multiline);
            // Waits up to 600 × 50 ms = 30 s for report text, with DoEvents letting queued UI work
            // run in between.
            for (int i = 0; report != null && i < 600 && report.Text.Length == 0; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return report == null ? string.Empty : report.Text;
        }

        [Fact]
        public void SheetColumnsAreMappedByTheirHeadersAndTheRowsImportedIntoTheStore()
        {
            // The headers name the columns in the order the mapping should find them; the padded "
            // Anna Berger " must come out trimmed in the store.
            string file = Workbook(1,
                new object[] { "User Name", "Password", "EMail", "Phone Number", "Internal Number", "Mobile Number", "SIP User ID", "SIP User Name", "SIP Password", "Comment", "Feature Profile" },
                new object[] { " Anna Berger ", "pw1", "anna@example.test", "+49 30 1234-567", "", "+49 170 1111", "anna.b", "anna b", "sip1", "Sales", "office" },
                new object[] { "Bob Smith", "", "", "030 7654", "42", "", "", "", "", "", "" });

            using (Store store = new Store())
            using (WizzardForm wizard = new WizzardForm(new UserImportManager(store.LibManager)))
            {
                ChooseSheet(wizard, file);
                string report = ClickNext(wizard, new List<string>());

                Assert.Contains("Anna Berger: Imported succesfully", report);
                Assert.Contains("Bob Smith: Imported succesfully", report);
                var anna = store.Users.Values.Single(u => u.m_Name == "Anna Berger");
                var bob = store.Users.Values.Single(u => u.m_Name == "Bob Smith");
                // The password is stored DES-encrypted, and decrypting it must give back the
                // sheet's value.
                Assert.Equal("pw1", new SCrypt().DecryptDES(anna.m_IpPbxPassword));
                Assert.Equal("anna@example.test", anna.m_EMailAddr);
                Assert.Equal("Sales", anna.m_Comment);
                Assert.Equal(6, anna.m_FeatureProfileID);
                Assert.Equal(5, bob.m_FeatureProfileID);
                Assert.Equal(1, bob.m_ProfileID);
                // the internal number is the last digits of the phone number unless the sheet gives one
                Assert.Equal("567", anna.m_TInternalNumberEnum.InternalNumbersEntries.Single().m_Number);
                Assert.Equal("42", bob.m_TInternalNumberEnum.InternalNumbersEntries.Single().m_Number);
                // Public numbers keep only the sign and the digits: "+49 30 1234-567" becomes
                // "+49301234567" and "030 7654" becomes "0307654".
                Assert.Equal(new[] { "+49301234567" }, store.PublicNumbersOf("567"));
                Assert.Equal(new[] { "0307654" }, store.PublicNumbersOf("42"));
                // The SIP user name "anna b" reaches the store as "annab", while the mobile number
                // "+49 170 1111" is passed unchanged.
                Assert.Contains("SetSipCredentials: " + anna.m_UserID + ", anna.b, annab, sip1", store.Calls);
                Assert.Contains("SetUserMINs: " + anna.m_UserID + ", +49 170 1111", store.Calls);
                Assert.Contains(report.Split('\n'), l => l.StartsWith("Anna Berger 567      +49301234567"));
            }
            File.Delete(file);
        }

        [Fact]
        public void ColumnsAreReadWhereTheirHeadersAre_WhenTheSheetStartsAtColumnBAndHasAColumnWithoutHeader()
        {
            // Headers sit in B1 to E1, and D1 is empty; the Comment value from column E must still
            // reach m_Comment.
            string file = Workbook(2,
                new object[] { "User Name", "EMail", null, "Comment" },
                new object[] { "Anna Berger", "anna@example.test", "note", "Sales" });
            using (Store store = new Store())
            using (WizzardForm wizard = new WizzardForm(new UserImportManager(store.LibManager)))
            {
                ChooseSheet(wizard, file);
                Assert.Contains("Anna Berger: Imported succesfully", ClickNext(wizard, new List<string>()));
                var anna = store.Users.Values.Single();
                Assert.Equal("anna@example.test", anna.m_EMailAddr);
                Assert.Equal("Sales", anna.m_Comment);
            }
            File.Delete(file);
        }

        [Fact]
        public void NextAgainAfterAnEmptyUserName_ImportsOnlyTheRowsOfTheLastRead()
        {
            string file = Workbook(1,
                new object[] { "User Name", "Login" },
                new object[] { "Anna Berger", "anna" },
                new object[] { null, "bob" });
            using (Store store = new Store())
            using (WizzardForm wizard = new WizzardForm(new UserImportManager(store.LibManager)))
            {
                ExcelImportForm page = ChooseSheet(wizard, file);
                var captions = new List<string>();
                // The empty user name in the third row stops the first Next: one error box is
                // shown, no report appears and the wizard stays on the page.
                Assert.Equal(string.Empty, ClickNext(wizard, captions));
                Assert.Equal(new[] { "User Import Error" }, captions);
                // the user takes the other column for the user names
                ((DataGridView)page.Controls.Find("excelDataGridView", true)[0]).Rows[0].Cells["GridExcelColumn"].Value = "Login";
                ClickNext(wizard, captions);
                // Exactly anna and bob: nothing from the first, failed read ("Anna Berger") was
                // stored.
                Assert.Equal(new[] { "anna", "bob" }, store.Users.Values.Select(u => u.m_Name).OrderBy(n => n));
            }
            File.Delete(file);
        }

        [Fact]
        public void NextOnAnEmptySheet_StaysOnThePageWithAMessage()
        {
            // No rows means the sheet holds no cells at all.
            string file = Workbook(1);
            using (Store store = new Store())
            using (WizzardForm wizard = new WizzardForm(new UserImportManager(store.LibManager)))
            {
                var captions = new List<string>();
                // Choosing the sheet is wrapped too, since for an empty workbook it may already
                // show a box that would otherwise block the test.
                ClosingMessageBoxes(captions, () => ChooseSheet(wizard, file));
                Assert.Equal(string.Empty, ClickNext(wizard, captions));
                Assert.Equal(new[] { "ExcelFileReadError", "ExcelFileReadError" }, captions);
            }
            File.Delete(file);
        }

        [Fact]
        public void ExistingUsersAreNotImportedAgain_AfterARowWithADefaultUser()
        {
            string file = Workbook(1,
                new object[] { "User Name", "Default User" },
                new object[] { "Carl Meyer", "Template" },
                new object[] { "Anna Berger", null });
            using (Store store = new Store())
            using (WizzardForm wizard = new WizzardForm(new UserImportManager(store.LibManager)))
            {
                store.AddUser("Template");
                store.AddUser("Anna Berger");
                // Gives the getUserData and setUserData calls replies (an empty byte array and
                // null) for the row that names a default user.
                store.On("IUserEnum.getUserData", a => new byte[0]);
                store.On("IUserEnum.setUserData", a => null);
                ChooseSheet(wizard, file);
                Assert.Contains("Carl Meyer: Imported succesfully", ClickNext(wizard, new List<string>()));
                // Anna, who already existed, is not added a second time; only Carl is new.
                Assert.Equal(new[] { "Anna Berger", "Carl Meyer", "Template" }, store.Users.Values.Select(u => u.m_Name).OrderBy(n => n));
            }
            File.Delete(file);
        }
    }
}
