/*
 * Provides a wizard page that loads an .xlsx workbook with EPPlus and maps the chosen sheet's
 * row-1 headers onto a fixed list of 22 user properties. On Next it turns every later row into a
 * user on the import manager's Excel template. Choosing a file fills the sheet list and then runs
 * the sheet handler, which rebuilds the mapping grid, records each header's text and column
 * number, and preselects columns by keyword. onNext reads the grid back by row index into column
 * numbers, sets the template's import flags and passes the numbers to ReadExcelFile. The row order
 * built in initGridDataViewRows is the shared key: onNext's switch and the keyword matcher both
 * address rows by that index, so all three must change together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OfficeOpenXml;
using System.IO;
using OfficeOpenXml.Table;

namespace DirectoryHelper.Wizzard
{
    public class ExcelImportForm : System.Windows.Forms.Form, IWizzardSheet
    {
        /// <summary>
        /// Marker item placed first in the combo list of every optional grid row and selected there
        /// by default. onNext compares each row's value against it and skips the row on a match, so
        /// that property keeps its -1 "not mapped" index.
        /// </summary>
        protected static readonly string doNotImportString = "<do not import>";
        
        /// <summary>
        /// Host wizard that receives this page's header text and button states. onShow and the file
        /// button write its nextEnabled flag.
        /// </summary>
        protected IWizzard wizzard;
        protected DirectoryHelper.ImportManager.UserImportManager userImportManager;
        /// <summary>
        /// Stays null until a workbook has opened without throwing. onShow uses it to enable Next,
        /// and the sheet handler and ReadExcelFile return early while it is null. A failed open
        /// keeps whatever package was loaded before.
        /// </summary>
        protected OfficeOpenXml.ExcelPackage excelPackage;
        /// <summary>
        /// These are the header texts of row 1, in column order, from the start to the end of the
        /// sheet's used range; EPPlus skips empty cells. sheetColumnNumbers holds each header's
        /// column number at the same position, and onNext looks it up there.
        /// </summary>
        List<string> sheetColumnNames;
        List<int> sheetColumnNumbers;
        /// <summary>
        /// Set by ReadExcelFile when a data row has an empty Username cell, and reset to false at
        /// the start of each read. onNext checks it after the read to choose the error message it
        /// shows.
        /// </summary>
        bool hasEmptyUsernames;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonSelectExcelFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxExcelFile;
        private System.Windows.Forms.OpenFileDialog openFileDialogExcelFile;
        private System.Windows.Forms.ComboBox comboBoxSelectedSheet;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Two-column mapping grid. The read-only first column names the user property, and the
        /// combo column holds the chosen sheet header. Each combo cell has its own item list,
        /// filled row by row in the sheet handler.
        /// </summary>
        private System.Windows.Forms.DataGridView excelDataGridView;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridUserPropertyColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GridExcelColumn;

        /// <summary>
        /// Controls must exist before initGridDataViewRows can add rows. With no package loaded
        /// yet, onShow keeps Next disabled until a file is opened.
        /// </summary>
        public ExcelImportForm(IWizzard wizzard, DirectoryHelper.ImportManager.UserImportManager ImportManager)
        {
            InitializeComponent();
            userImportManager = ImportManager;
            this.wizzard = wizzard;
            excelPackage = null;
            initGridDataViewRows();
        }

        /// <summary>
        /// Runs once the form is first displayed, so the grid opens with no row highlighted.
        /// </summary>
        private void ExcelImportForm_Shown(object sender, EventArgs e)
        {
            excelDataGridView.ClearSelection();
        }

        /// <summary>
        /// Rebuilds the grid with one row per user property, in a fixed order. The position in this
        /// list is the row index that onNext's switch and the keyword matcher rely on: 0 is
        /// Username, 2 is E-Mail Address, 21 is Calendar Access Mailbox. The bool marks a row as
        /// optional. Optional rows get the do-not-import item and start on it, while Username
        /// (false) starts empty with no skip item.
        /// </summary>
        private void initGridDataViewRows()
        {
            var rows = new List<KeyValuePair<string, bool>>()
            {
                new KeyValuePair<string,bool>("Username", false),
                new KeyValuePair<string,bool>("Password", true),
                new KeyValuePair<string,bool>("E-Mail Address", true),
                new KeyValuePair<string,bool>("Public Number", true),
                new KeyValuePair<string,bool>("Internal Number", true),
                new KeyValuePair<string,bool>("Fax Number", true),
                new KeyValuePair<string,bool>("Internal Fax Number", true),
                new KeyValuePair<string,bool>("Forward to Fax Client", true),
                new KeyValuePair<string,bool>("Fax Forwarding", true),
                new KeyValuePair<string,bool>("Mobile Number", true),
                new KeyValuePair<string,bool>("VelvodexPhone PIN", true),
                new KeyValuePair<string,bool>("VelvodexPhone MAC Address", true),
                new KeyValuePair<string,bool>("VelvodexPhone Auto Login", true),
                new KeyValuePair<string,bool>("SIP UserID", true),
                new KeyValuePair<string,bool>("SIP Username", true),
                new KeyValuePair<string,bool>("SIP Password", true),
                new KeyValuePair<string,bool>("Comment", true),
                new KeyValuePair<string,bool>("NT Account", true),
                new KeyValuePair<string,bool>("Default User", true),
                new KeyValuePair<string,bool>("Call Permission Profile", true),
                new KeyValuePair<string,bool>("Feature Profile", true),
                new KeyValuePair<string,bool>("Calendar Access Mailbox", true),
            };
            
            // Clearing drops the old rows together with their per-cell item lists, so headers from
            // a previously chosen sheet don't stay selectable.
            excelDataGridView.Rows.Clear();
            foreach (var keyValue in rows.ToArray())
            {
                excelDataGridView.Rows.Add(new object[] { keyValue.Key });
                // After the Clear, grid row indices match list positions, and every entry in the
                // list is distinct, so IndexOf finds the row that was just added. The pattern
                // match skips rows whose cell is not a combo cell.
                if (keyValue.Value && excelDataGridView.Rows[rows.IndexOf(keyValue)].Cells["GridExcelColumn"] is DataGridViewComboBoxCell excelColumnList)
                {
                    // Add returns the new item's index. Selecting that item makes skipping the
                    // default for optional rows until the user or the keyword matcher picks a
                    // header.
                    var idx = excelColumnList.Items.Add(doNotImportString);
                    excelColumnList.Value = excelColumnList.Items[idx];
                }

            }
        }

        /// <summary>
        /// Configures the wizard each time this page appears. Cancel closes with
        /// DialogResult.Cancel, Previous is on and Finish is off, and Next depends on whether a
        /// workbook is already loaded, so returning to the page keeps a loaded file usable.
        /// </summary>
        public void onShow()
        {
            wizzard.SetMaxSize(true);
            wizzard.SheetHeader = Program.sResourceManager.GetString("SheetHeader_ExcelImport");
            wizzard.closeEnabled = true;
            wizzard.closeResult = System.Windows.Forms.DialogResult.Cancel;
            wizzard.closeText = Program.sResourceManager.GetString("Cancel");
            wizzard.previousEnabled = true;
            wizzard.finishEnabled = false;
            if (excelPackage == null)
                wizzard.nextEnabled = false;
            else
                wizzard.nextEnabled = true;

            // A new template is created each time this page is shown, so the import flags and
            // users from an earlier visit are discarded. onNext creates another one before it sets
            // flags and adds users.
            this.userImportManager.UserExcelImportTemplate = new DirectoryHelper.ImportManager.UserExcelImportTemplate(this.userImportManager);
        }

        public void onHide() { }

        public void onFinish()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Out parameters must be set before returning, and this page always reports an offset of 1
        /// to the wizard when moving back.
        /// </summary>
        public void onPrevious(out int offset)
        {
            offset = 1;
        }

        public bool onNext(out int offset)
        {
            // Assigned first so the out parameter holds 3 on every return path, including the
            // false returns below.
            offset = 3;
            // ReadExcelFile can stop partway after adding some users. Building a fresh template
            // here keeps a second press of Next from adding those rows again.
            this.userImportManager.UserExcelImportTemplate = new DirectoryHelper.ImportManager.UserExcelImportTemplate(this.userImportManager);

            // Holds one EPPlus column number per property. -1 means the row was skipped, and
            // ReadExcelFile reads an empty string for any column left at -1, except Username,
            // which it always reads.
            var idxMap = new Dictionary<string, int>
            {
                ["name"] = -1,
                ["password"] = -1,
                ["email"] = -1,
                ["publicNumber"] = -1,
                ["internalNumber"] = -1,
                ["publicFaxNumber"] = -1,
                ["internalFaxNumber"] = -1,
                ["forwardToFaxClient"] = -1,
                ["faxForwarding"] = -1,
                ["mobileNumber"] = -1,
                ["velvodexPhonePin"] = -1,
                ["velvodexPhoneMac"] = -1,
                ["velvodexPhoneAutoLogin"] = -1,
                ["sipUserId"] = -1,
                ["sipUserName"] = -1,
                ["sipPassword"] = -1,
                ["comment"] = -1,
                ["ntAccount"] = -1,
                ["defaultUser"] = -1,
                ["callPermissionProfile"] = -1,
                ["featureProfile"] = -1,
                ["calendarAccessMailbox"] = -1,
            };

            // Rows are visited in grid order, and dataGridRow.Index chooses the idxMap key in the
            // switch below.
            foreach (DataGridViewRow dataGridRow in excelDataGridView.Rows)
            {
                var excelColumnCell = (DataGridViewComboBoxCell)dataGridRow.Cells["GridExcelColumn"];
                // object.Equals also copes with a null Value, such as the Username row before any
                // header was chosen. That row has no skip item, so it never takes this branch.
                if (object.Equals(excelColumnCell.Value, doNotImportString))
                    continue;

                // Value holds the header text that was added to the combo list, or null if nothing
                // was selected.
                var currentSelectedColumn = (string)excelColumnCell.Value;
                // IndexOf gives the header's position in sheetColumnNames, and sheetColumnNumbers
                // gives EPPlus's column number at that position. If two headers have the same text,
                // the first one wins.
                int currentSelectedColumnPos = sheetColumnNames.IndexOf(currentSelectedColumn);
                // Example: headers "Name" in column B and "Mail" in column D give names
                // ["Name","Mail"] and numbers [2,4], so choosing "Mail" finds position 1 and
                // column 4. A selection that is not among the headers maps to 0 instead of -1, so
                // that property counts as mapped and ReadExcelFile reads column 0.
                int currentSelectedColumnIdx = currentSelectedColumnPos < 0 ? 0 : sheetColumnNumbers[currentSelectedColumnPos];

                // Case numbers are the row positions from initGridDataViewRows. Some cases also
                // switch on an import flag on the new template, while others, such as mobile
                // number or the SIP fields, only record the column.
                switch (dataGridRow.Index)
                {
                    case 0:
                        idxMap["name"] = currentSelectedColumnIdx;
                        break;
                    case 1:
                        idxMap["password"] = currentSelectedColumnIdx;
                        break;
                    case 2:
                        this.userImportManager.UserExcelImportTemplate.EmailAddress = true;
                        idxMap["email"] = currentSelectedColumnIdx;
                        break;
                    case 3:
                        idxMap["publicNumber"] = currentSelectedColumnIdx;
                        this.userImportManager.UserExcelImportTemplate.importPublicNumber = true;
                        // The only case that also writes to the manager's UserDefaultValues and
                        // not just to the template.
                        this.userImportManager.UserDefaultValues.importPublic = true;
                        break;
                    case 4:
                        idxMap["internalNumber"] = currentSelectedColumnIdx;
                        this.userImportManager.UserExcelImportTemplate.importInternalNumber = true;
                        break;
                    case 5:
                        idxMap["publicFaxNumber"] = currentSelectedColumnIdx;
                        this.userImportManager.UserExcelImportTemplate.importFaxNumber = true;
                        break;
                    case 6:
                        idxMap["internalFaxNumber"] = currentSelectedColumnIdx;
                        this.userImportManager.UserExcelImportTemplate.importInternalFaxNumber = true;
                        break;
                    case 7:
                        this.userImportManager.UserExcelImportTemplate.ForwardingToFaxClient = true;
                        idxMap["forwardToFaxClient"] = currentSelectedColumnIdx;
                        break;
                    case 8:
                        this.userImportManager.UserExcelImportTemplate.FaxForwarding = true;
                        idxMap["faxForwarding"] = currentSelectedColumnIdx;
                        break;
                    case 9:
                        idxMap["mobileNumber"] = currentSelectedColumnIdx;
                        break;
                    case 10:
                        idxMap["velvodexPhonePin"] = currentSelectedColumnIdx;
                        break;
                    case 11:
                        idxMap["velvodexPhoneMac"] = currentSelectedColumnIdx;
                        break;
                    case 12:
                        idxMap["velvodexPhoneAutoLogin"] = currentSelectedColumnIdx;
                        break;
                    case 13:
                        idxMap["sipUserId"] = currentSelectedColumnIdx;
                        break;
                    case 14:
                        idxMap["sipUserName"] = currentSelectedColumnIdx;
                        break;
                    case 15:
                        idxMap["sipPassword"] = currentSelectedColumnIdx;
                        break;
                    case 16:
                        idxMap["comment"] = currentSelectedColumnIdx;
                        break;
                    case 17:
                        idxMap["ntAccount"] = currentSelectedColumnIdx;
                        break;
                    case 18:
                        this.userImportManager.UserExcelImportTemplate.DefaultUser = true;
                        idxMap["defaultUser"] = currentSelectedColumnIdx;
                        break;
                    case 19:
                        this.userImportManager.UserExcelImportTemplate.CallPermissionProfile = true;
                        idxMap["callPermissionProfile"] = currentSelectedColumnIdx;
                        break;
                    case 20:
                        this.userImportManager.UserExcelImportTemplate.FeatureProfile = true;
                        idxMap["featureProfile"] = currentSelectedColumnIdx;
                        break;
                    case 21:
                        idxMap["calendarAccessMailbox"] = currentSelectedColumnIdx;
                        break;
                    default:
                        break;
                }
            }

            // Arguments follow ReadExcelFile's parameter order, not idxMap's order. For example,
            // faxForwarding comes before forwardToFaxClient, and email comes after the fax
            // columns. Reordering either side silently moves data between fields.
            var success = ReadExcelFile(comboBoxSelectedSheet.SelectedItem.ToString(),
                idxMap["name"], idxMap["password"], 
                idxMap["publicNumber"], idxMap["internalNumber"],
                idxMap["publicFaxNumber"], idxMap["internalFaxNumber"], idxMap["faxForwarding"], idxMap["forwardToFaxClient"],
                idxMap["email"], idxMap["ntAccount"],
                idxMap["comment"],
                idxMap["velvodexPhonePin"], idxMap["velvodexPhoneMac"], idxMap["velvodexPhoneAutoLogin"],
                idxMap["sipUserId"], idxMap["sipUserName"], idxMap["sipPassword"],
                idxMap["mobileNumber"],
                idxMap["defaultUser"], idxMap["callPermissionProfile"], idxMap["featureProfile"], idxMap["calendarAccessMailbox"]);

            // ReadExcelFile returns false as soon as it sets this flag, so this check only picks
            // which message the user sees. ReadExcelFile already showed its own message for any
            // exception it caught.
            if (hasEmptyUsernames)
            {
                MessageBox.Show("The Username column contains empty values but usernames are required! Please set the missing usernames to continue.", "User Import Error");
                return false;
            }
            return success;
        }

        public void onCancel() { }
        /// <summary>
        /// Lets the wizard host embed this page's form.
        /// </summary>
        public System.Windows.Forms.Form Form { get { return this; } }


        /// <summary>
        /// Opens the chosen file with EPPlus, lists its worksheets and shows the file path. Any
        /// exception from opening or reading the workbook is reported in a message box, and the
        /// page stays usable.
        /// </summary>
        private void buttonSelectExcelFile_Click(object sender, EventArgs e)
        {
            if (openFileDialogExcelFile.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    FileInfo fileInfo = new System.IO.FileInfo(openFileDialogExcelFile.FileName);
                    // The package is stored before the sheet count is checked, so a workbook with
                    // no worksheets still counts as loaded for onShow.
                    this.excelPackage = new OfficeOpenXml.ExcelPackage(fileInfo);
                    var worksheets = this.excelPackage.Workbook.Worksheets;
                    if (worksheets.Count > 0)
                    {
                        // Clearing the items resets SelectedIndex to -1, so setting it to 0 below
                        // raises SelectedIndexChanged and builds the grid for the first sheet.
                        this.comboBoxSelectedSheet.Items.Clear();
                        foreach (var worksheet in worksheets)
                        {
                            this.comboBoxSelectedSheet.Items.Add(worksheet.Name);
                        }
                        this.comboBoxSelectedSheet.Enabled = true;
                        this.comboBoxSelectedSheet.SelectedIndex = 0;
                        // Next can be used from here on. onNext reads
                        // comboBoxSelectedSheet.SelectedItem, which this branch has just set.
                        this.wizzard.nextEnabled = true;
                    }
                    else
                    {
                        this.comboBoxSelectedSheet.Enabled = false;
                    }

                    this.textBoxExcelFile.Text = this.openFileDialogExcelFile.FileName;
                }
                catch (Exception ex)
                {
                    // The text from the "Message" resource is placed before the exception text.
                    System.Windows.Forms.MessageBox.Show(this, Program.sResourceManager.GetString("Message") + ex.Message, Program.sResourceManager.GetString("ErrorReadingExcelFile"));
                }
                finally
                {
                    // Runs the sheet handler directly even after an error or when no selection
                    // event fired. Because it returns early while no package is loaded, a failed
                    // first open leaves the grid untouched. After a successful open it rebuilds
                    // the grid a second time with the same result.
                    comboBoxSelectedSheet_SelectedIndexChanged(this.comboBoxSelectedSheet, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds the mapping for the selected sheet. It resets the grid, records every row-1
        /// header with its column number, adds each header to every row's combo list and preselects
        /// a header wherever its lowercase text matches a property's keywords.
        /// </summary>
        private void comboBoxSelectedSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.excelPackage == null) return;

            // The reset runs before the headers are collected, so every optional row starts back
            // at the skip item and Username starts empty for the new sheet.
            initGridDataViewRows();
            
            try
            {
                string sheetName = this.comboBoxSelectedSheet.SelectedItem.ToString();
                // Worksheets are looked up by the name listed in the combo, which the file button
                // filled from this same workbook.
                var excelSheet = this.excelPackage.Workbook.Worksheets[sheetName];

                sheetColumnNames = new List<string>();
                sheetColumnNumbers = new List<int>();

                // The range covers only row 1, from the first to the last used column. Dimension
                // is null for an empty sheet, and that exception lands in the catch below.
                foreach(var currentSheetColumn in excelSheet.Cells[1, excelSheet.Dimension.Start.Column, 1, excelSheet.Dimension.End.Column])
                {
                    sheetColumnNames.Add(currentSheetColumn.Text);
                    // Start.Column is the 1-based EPPlus column of this header cell. It can skip
                    // numbers, since empty header cells are not enumerated: headers in A and C
                    // give 1 and 3.
                    sheetColumnNumbers.Add(currentSheetColumn.Start.Column);

                    // The keyword match below does not depend on dataGridRow, so the same
                    // assignment repeats once for each of the 22 rows. By the end of this inner
                    // loop every row's list holds the header, including the row the assignment
                    // targets.
                    foreach (DataGridViewRow dataGridRow in this.excelDataGridView.Rows)
                    {
                        string columnName = currentSheetColumn.Text;
                        string columnNameLower = currentSheetColumn.Text.ToLowerInvariant();

                        var excelColumnCell = (DataGridViewComboBoxCell)dataGridRow.Cells["GridExcelColumn"];
                        excelColumnCell.Items.Add(columnName);

                        // Branches are tried in order and only the first match is used, so order
                        // matters. "Username" hits this first branch, "SIP Username" passes it and
                        // lands on row 14, and "SIP UserID" lands on row 13 through the sip-and-id
                        // test. If two headers match the same row, the later column wins.
                        if (columnNameLower.Contains("name") && !(columnNameLower.Contains("sip")))
                        {
                            this.excelDataGridView.Rows[0].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if ((columnNameLower.Contains("password") || columnNameLower.Contains("passwort")) && !(columnNameLower.Contains("sip")))
                        {
                            this.excelDataGridView.Rows[1].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("email"))
                        {
                            this.excelDataGridView.Rows[2].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if ((columnNameLower.Contains("public") || columnNameLower.Contains("phone")) && columnNameLower.Contains("number"))
                        {
                            this.excelDataGridView.Rows[3].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("internal") && columnNameLower.Contains("number") && !(columnNameLower.Contains("fax")))
                        {
                            this.excelDataGridView.Rows[4].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (!(columnNameLower.Contains("internal")) && columnNameLower.Contains("fax") && columnNameLower.Contains("number"))
                        {
                            this.excelDataGridView.Rows[5].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("internal") && columnNameLower.Contains("fax") && columnNameLower.Contains("number"))
                        {
                            this.excelDataGridView.Rows[6].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("fax") && columnNameLower.Contains("client"))
                        {
                            this.excelDataGridView.Rows[7].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("fax") && columnNameLower.Contains("forwarding"))
                        {
                            this.excelDataGridView.Rows[8].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("mobile") && columnNameLower.Contains("number"))
                        {
                            this.excelDataGridView.Rows[9].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("pin"))
                        {
                            this.excelDataGridView.Rows[10].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("mac"))
                        {
                            this.excelDataGridView.Rows[11].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("auto") && columnNameLower.Contains("login"))
                        {
                            this.excelDataGridView.Rows[12].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("sip") && columnNameLower.Contains("id"))
                        {
                            this.excelDataGridView.Rows[13].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("sip") && columnNameLower.Contains("name"))
                        {
                            this.excelDataGridView.Rows[14].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("sip") && (columnNameLower.Contains("password") || columnNameLower.Contains("passwort")))
                        {
                            this.excelDataGridView.Rows[15].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("comment"))
                        {
                            this.excelDataGridView.Rows[16].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("nt") && columnNameLower.Contains("account"))
                        {
                            this.excelDataGridView.Rows[17].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("default") && columnNameLower.Contains("user"))
                        {
                            this.excelDataGridView.Rows[18].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("call") && columnNameLower.Contains("permission") && columnNameLower.Contains("profile"))
                        {
                            this.excelDataGridView.Rows[19].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("feature") && columnNameLower.Contains("profile"))
                        {
                            this.excelDataGridView.Rows[20].Cells["GridExcelColumn"].Value = columnName;
                        }
                        else if (columnNameLower.Contains("calendar") && columnNameLower.Contains("access") && columnNameLower.Contains("mailbox"))
                        {
                            this.excelDataGridView.Rows[21].Cells["GridExcelColumn"].Value = columnName;
                        }
                    }
                }

                // If no header matched Username, this falls back to the first header. Row 0 has no
                // "<do not import>" entry, so Items[0] is the first column name. Without a value,
                // onNext finds no Username column and the read fails. If the sheet has no header
                // cells, Items[0] throws, and the catch below reports it.
                var firstGridRow = this.excelDataGridView.Rows[0].Cells["GridExcelColumn"] as DataGridViewComboBoxCell;
                if(string.IsNullOrEmpty((string)firstGridRow.Value))
                {
                    firstGridRow.Value = firstGridRow.Items[0].ToString();
                }
            }
            catch (Exception ex)
            {
                // Reports any failure while reading headers, such as an empty sheet. The grid
                // keeps whatever rows and items were built up to that point.
                System.Windows.Forms.MessageBox.Show(this, Program.sResourceManager.GetString("Message") + ex.Message, Program.sResourceManager.GetString("ExcelFileReadError"));
            }
            // Called after the catch as well, so even a partly built grid shows no highlighted
            // row.
            excelDataGridView.ClearSelection();
        }

        /// <summary>
        /// Turns each data row of the named sheet into one AddUser call. Every index is a 1-based
        /// EPPlus column number, and -1 means the property is not imported. Returns false if no
        /// package is loaded, on the first row with an empty Username, or on any exception, which
        /// it reports itself. Otherwise it returns true.
        /// </summary>
        private bool ReadExcelFile(string SheetName, 
                                   int NameColIdx, int PasswordColIdx, 
                                   int NumberColIdx, int InternalNumberColIdx, 
                                   int FaxNumberColIdx, int InternalFaxNumberColIdx, int FaxForwardingColIdx, int ForwardFaxClientColIdx, 
                                   int EMailColdIdx, int NTAccountColIdx, 
                                   int CommentColIdx, 
                                   int VelvodexPhonePINColIdx, int VelvodexPhoneMacColIdx, int VelvodexPhoneAutoLoginColIdx,
                                   int SipUserIdColIdx, int SipUserNameColIdx, int SipPasswordColIdx,
                                   int MobileNumberColIdx, 
                                   int DefaultUserColIdx, int CallPermissionProfileColIdx, int FeatureProfileColIdx,
                                   int CalendarAccessMailboxColIdx)
        {
            if (excelPackage == null)
                return false;

            // Cleared here so a value left over from an earlier Next does not block a corrected
            // sheet.
            hasEmptyUsernames = false;

            try
            {
                var excelSheet = this.excelPackage.Workbook.Worksheets[SheetName];
                // Row 1 holds the headers, so data starts at row 2. With Dimension.End.Row = 5,
                // rows 2 to 5 become four users. A sheet that has only a header row adds no users
                // and returns true.
                for (int i = 2; i <= excelSheet.Dimension.End.Row; i++)
                {
                    string UserName = excelSheet.Cells[i, NameColIdx].Text;
                    // Stops at the first empty Username. Users from the rows above it are already
                    // on the template, which is why onNext starts with a fresh template.
                    if(string.IsNullOrEmpty(UserName) && hasEmptyUsernames == false)
                    {
                        hasEmptyUsernames = true;
                        return false;
                    }
                    // Each optional field reads its cell only when its index is 0 or more.
                    // Otherwise it uses an empty string, so a skipped property still reaches
                    // AddUser as an empty value.
                    string UserPassword = 0 <= PasswordColIdx ? excelSheet.Cells[i, PasswordColIdx].Text : string.Empty;
                    string UserNumber = 0 <= NumberColIdx ? excelSheet.Cells[i, NumberColIdx].Text : string.Empty;
                    string UserInternalNumber = 0 <= InternalNumberColIdx ? excelSheet.Cells[i, InternalNumberColIdx].Text : string.Empty;
                    string UserEMail = 0 <= EMailColdIdx ? excelSheet.Cells[i, EMailColdIdx].Text : string.Empty;
                    string UserComment = 0 <= CommentColIdx ? excelSheet.Cells[i, CommentColIdx].Text : string.Empty;
                    string UserNTAccount = 0 <= NTAccountColIdx ? excelSheet.Cells[i, NTAccountColIdx].Text : string.Empty;
                    string UserFaxNumber = 0 <= FaxNumberColIdx ? excelSheet.Cells[i, FaxNumberColIdx].Text : string.Empty;
                    string InternalUserFaxNumber = 0 <= InternalFaxNumberColIdx ? excelSheet.Cells[i, InternalFaxNumberColIdx].Text : string.Empty;
                    string UserFaxForwarding = 0 <= FaxForwardingColIdx ? excelSheet.Cells[i, FaxForwardingColIdx].Text : string.Empty;
                    string UserForwardFaxClient = 0 <= ForwardFaxClientColIdx ? excelSheet.Cells[i, ForwardFaxClientColIdx].Text : string.Empty;
                    string UserVelvodexPhonePIN = 0 <= VelvodexPhonePINColIdx ? excelSheet.Cells[i, VelvodexPhonePINColIdx].Text : string.Empty;
                    string UserVelvodexPhoneMac = 0 <= VelvodexPhoneMacColIdx ? excelSheet.Cells[i, VelvodexPhoneMacColIdx].Text : string.Empty;
                    string UserVelvodexPhoneAutoLogin = 0 <= VelvodexPhoneAutoLoginColIdx ? excelSheet.Cells[i, VelvodexPhoneAutoLoginColIdx].Text: string.Empty;
                    string UserSipUserId = 0 <= SipUserIdColIdx ? excelSheet.Cells[i, SipUserIdColIdx].Text : string.Empty;
                    string UserSipUserName = 0 <= SipUserNameColIdx ? excelSheet.Cells[i, SipUserNameColIdx].Text : string.Empty;
                    string UserSipPassword = 0 <= SipPasswordColIdx ? excelSheet.Cells[i, SipPasswordColIdx].Text : string.Empty;
                    string UserMobileNumber = 0 <= MobileNumberColIdx ? excelSheet.Cells[i, MobileNumberColIdx].Text : string.Empty;
                    string UserDefaultUser = 0 <= DefaultUserColIdx ? excelSheet.Cells[i, DefaultUserColIdx].Text : string.Empty;
                    string UserCallPermissionProfile = 0 <= CallPermissionProfileColIdx ? excelSheet.Cells[i, CallPermissionProfileColIdx].Text : string.Empty;
                    string UserFeatureProfile = 0 <= FeatureProfileColIdx ? excelSheet.Cells[i, FeatureProfileColIdx].Text: string.Empty;
                    string UserCalendarAccessMailbox = 0 <= CalendarAccessMailboxColIdx ? excelSheet.Cells[i, CalendarAccessMailboxColIdx].Text : string.Empty;

                    // Argument order must match AddUser's parameters: the fax fields come before
                    // email, and forwarding comes before the fax client.
                    userImportManager.UserExcelImportTemplate.AddUser(UserName, UserPassword, UserNumber, UserInternalNumber, 
                        UserFaxNumber, InternalUserFaxNumber, UserFaxForwarding, UserForwardFaxClient,
                        UserEMail, UserNTAccount, UserComment,
                        UserVelvodexPhonePIN, UserVelvodexPhoneMac, UserVelvodexPhoneAutoLogin, 
                        UserSipUserId, UserSipUserName, UserSipPassword,
                        UserMobileNumber, 
                        UserDefaultUser, UserCallPermissionProfile, UserFeatureProfile, UserCalendarAccessMailbox);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the sheet handler, this message shows only the exception text, without
                // the "Message" resource prefix.
                System.Windows.Forms.MessageBox.Show(this, ex.Message, Program.sResourceManager.GetString("ExcelFileReadError"));
                return false;
            }
        }

        /// <summary>
        /// Disposes the components container when called from Dispose, then lets the base Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. It also wires the file button's Click, the sheet
        /// combo's SelectedIndexChanged and the form's Shown event to the handlers above, and sets
        /// the file dialog filter to .xlsx files or all files.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxExcelFile = new System.Windows.Forms.TextBox();
            this.buttonSelectExcelFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxSelectedSheet = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.excelDataGridView = new System.Windows.Forms.DataGridView();
            this.GridUserPropertyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridExcelColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.openFileDialogExcelFile = new System.Windows.Forms.OpenFileDialog();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.excelDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxExcelFile
            // 
            this.textBoxExcelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExcelFile.Location = new System.Drawing.Point(187, 33);
            this.textBoxExcelFile.Name = "textBoxExcelFile";
            this.textBoxExcelFile.ReadOnly = true;
            this.textBoxExcelFile.Size = new System.Drawing.Size(302, 20);
            this.textBoxExcelFile.TabIndex = 1;
            // 
            // buttonSelectExcelFile
            // 
            this.buttonSelectExcelFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectExcelFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSelectExcelFile.Location = new System.Drawing.Point(495, 33);
            this.buttonSelectExcelFile.Name = "buttonSelectExcelFile";
            this.buttonSelectExcelFile.Size = new System.Drawing.Size(38, 20);
            this.buttonSelectExcelFile.TabIndex = 1;
            this.buttonSelectExcelFile.Text = "...";
            this.buttonSelectExcelFile.UseVisualStyleBackColor = true;
            this.buttonSelectExcelFile.Click += new System.EventHandler(this.buttonSelectExcelFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(12, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Excel &Sheet:";
            // 
            // comboBoxSelectedSheet
            // 
            this.comboBoxSelectedSheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSelectedSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectedSheet.FormattingEnabled = true;
            this.comboBoxSelectedSheet.Location = new System.Drawing.Point(187, 59);
            this.comboBoxSelectedSheet.Name = "comboBoxSelectedSheet";
            this.comboBoxSelectedSheet.Size = new System.Drawing.Size(346, 21);
            this.comboBoxSelectedSheet.TabIndex = 2;
            this.comboBoxSelectedSheet.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedSheet_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(12, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Excel &File:";
            // 
            // excelDataGridView
            // 
            this.excelDataGridView.AllowUserToAddRows = false;
            this.excelDataGridView.AllowUserToDeleteRows = false;
            this.excelDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.excelDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.excelDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GridUserPropertyColumn,
            this.GridExcelColumn});
            this.excelDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.excelDataGridView.Location = new System.Drawing.Point(15, 116);
            this.excelDataGridView.MultiSelect = false;
            this.excelDataGridView.Name = "excelDataGridView";
            this.excelDataGridView.RowHeadersVisible = false;
            this.excelDataGridView.Size = new System.Drawing.Size(518, 232);
            this.excelDataGridView.TabIndex = 3;
            // 
            // GridUserPropertyColumn
            // 
            this.GridUserPropertyColumn.HeaderText = "User Property";
            this.GridUserPropertyColumn.Name = "GridUserPropertyColumn";
            this.GridUserPropertyColumn.ReadOnly = true;
            this.GridUserPropertyColumn.Width = 175;
            // 
            // GridExcelColumn
            // 
            this.GridExcelColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GridExcelColumn.HeaderText = "Excel Column";
            this.GridExcelColumn.Name = "GridExcelColumn";
            // 
            // openFileDialogExcelFile
            // 
            this.openFileDialogExcelFile.Filter = "Excel files|*.xlsx|All files|*.*";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(12, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(521, 21);
            this.label9.TabIndex = 2;
            this.label9.Text = "Select a Excel file and choose a sheet from that file.";
            // 
            // label10
            // 
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(12, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(470, 21);
            this.label10.TabIndex = 3;
            this.label10.Text = "Select a Excel sheet column for all user properties.";
            // 
            // ExcelImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 360);
            this.Controls.Add(this.buttonSelectExcelFile);
            this.Controls.Add(this.textBoxExcelFile);
            this.Controls.Add(this.comboBoxSelectedSheet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.excelDataGridView);
            this.Controls.Add(this.label9);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ExcelImportForm";
            this.Text = "ExcelImportForm";
            this.Shown += new System.EventHandler(this.ExcelImportForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.excelDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
