// The wizard shell (not in the code): hosts the sheets the code has (the Excel import page) and, after
// the last one, imports the users the sheets collected and shows the report.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DirectoryHelper.Helper;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Models;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Navigation runs through IWizzardSheet callbacks. Next and Back ask the current sheet for a
    /// step offset, Show hides the old sheet and embeds the new one, and stepping past the last
    /// sheet starts Import.
    /// </summary>
    public class WizzardForm : Form, IWizzard
    {
        private readonly UserImportManager userImportManager;
        private readonly List<IWizzardSheet> sheets = new List<IWizzardSheet>();
        /// <summary>
        /// This is the index of the sheet on screen. It is -1 before the first Show, so Show skips
        /// onHide, and sheets.Count once Import runs, so Cancel skips onCancel.
        /// </summary>
        private int current = -1;

        private readonly Label header = new Label();
        private readonly Panel sheetPanel = new Panel();
        private readonly ProgressBar progress = new ProgressBar();
        private readonly TextBox report = new TextBox();
        private readonly Button buttonPrevious = new Button();
        private readonly Button buttonNext = new Button();
        private readonly Button buttonFinish = new Button();
        private readonly Button buttonClose = new Button();

        public WizzardForm(UserImportManager importManager)
        {
            userImportManager = importManager;

            Text = "Directory Import Assistant";
            ClientSize = new Size(560, 460);
            MinimumSize = new Size(400, 300);
            StartPosition = FormStartPosition.CenterScreen;
            header.Dock = DockStyle.Top;
            header.Height = 32;
            header.Font = new Font(Font, FontStyle.Bold);
            header.TextAlign = ContentAlignment.MiddleLeft;
            sheetPanel.Dock = DockStyle.Fill;
            report.Multiline = true;
            report.ReadOnly = true;
            report.ScrollBars = ScrollBars.Both;
            report.WordWrap = false;
            report.Font = new Font(FontFamily.GenericMonospace, 8.25f);
            report.Dock = DockStyle.Fill;
            progress.Dock = DockStyle.Top;

            // With RightToLeft flow the first button added sits rightmost. Adding Cancel, Finish,
            // Next, Back therefore shows them left to right as Back, Next, Finish, Cancel.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4, 8, 4, 0) };
            foreach (Button button in new[] { buttonClose, buttonFinish, buttonNext, buttonPrevious })
            {
                button.Size = new Size(75, 24);
                buttons.Controls.Add(button);
            }
            buttonPrevious.Text = "< Back";
            buttonNext.Text = "Next >";
            buttonFinish.Text = "Finish";
            buttonClose.Text = "Cancel";
            buttonPrevious.Click += delegate { Previous(); };
            buttonNext.Click += delegate { Next(); };
            buttonFinish.Click += delegate { DialogResult = DialogResult.OK; Close(); };
            buttonClose.Click += delegate
            {
                if (current >= 0 && current < sheets.Count)
                {
                    sheets[current].onCancel();
                }
                Close();
            };

            // WinForms docks the last-added control first, so the bottom buttons and the top
            // header take their space before the Fill panel gets the rest. Adding sheetPanel later
            // would let it cover them.
            Controls.Add(sheetPanel);
            Controls.Add(header);
            Controls.Add(buttons);

            // What the import takes for every user: the store's first location, no extra groups, and
            // the welcome mail where the store has a mail server.
            foreach (SWConfigDataClientLib.Proxies.Locations.LocationEntry location in userImportManager.GetAllLocations())
            {
                // Only the first location is taken. With no locations, DefaultLocationID keeps
                // whatever value it already had.
                userImportManager.UserDefaultValues.DefaultLocationID = location.LocationID;
                break;
            }
            userImportManager.UserDefaultValues.GroupIDs = new int[0];
            userImportManager.emailNotification = EMailConfig.Configure(userImportManager);

            sheets.Add(new ExcelImportForm(this, userImportManager));
            Show(0);
        }

        private void Show(int index)
        {
            if (current >= 0)
            {
                sheets[current].onHide();
                sheetPanel.Controls.Clear();
            }
            current = index;
            // A Form must have TopLevel set to false before it can be added as a child control, or
            // WinForms throws.
            Form sheet = sheets[current].Form;
            sheet.TopLevel = false;
            sheet.Dock = DockStyle.Fill;
            sheetPanel.Controls.Add(sheet);
            // onShow runs while the sheet is docked but before it becomes visible.
            sheets[current].onShow();
            sheet.Show();
        }

        private void Previous()
        {
            int offset;
            sheets[current].onPrevious(out offset);
            // Back moves offset sheets back. If that would go below 0, e.g. current 0 with offset
            // 1, the current sheet stays.
            if (current - offset >= 0)
            {
                Show(current - offset);
            }
        }

        private void Next()
        {
            int offset;
            // A false onNext keeps the current sheet in place.
            if (!sheets[current].onNext(out offset))
            {
                return;
            }
            // With the single sheet, current 0 plus offset 1 gives 1, which is not below Count 1,
            // so Next starts the import.
            if (current + offset < sheets.Count)
            {
                Show(current + offset);
                return;
            }
            Import();
        }

        /// <summary>Adds the users the sheet collected, writes each to the store and shows the report.</summary>
        private void Import()
        {
            sheets[current].onHide();
            current = sheets.Count;
            sheetPanel.Controls.Clear();
            sheetPanel.Controls.Add(report);
            // The report is added before the progress bar, so the bar, docked Top, is laid out
            // first and the report fills the rest.
            sheetPanel.Controls.Add(progress);
            SheetHeader = "Import";
            // All buttons stay disabled while the worker runs, and only Finish is enabled again on
            // completion.
            previousEnabled = nextEnabled = finishEnabled = closeEnabled = false;

            // This is filled on the worker thread and read only in RunWorkerCompleted, after
            // DoWork has ended.
            StringBuilder messages = new StringBuilder();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            // DoWork runs on a thread-pool thread and touches no controls. Progress reaches the UI
            // only through ReportProgress.
            worker.DoWork += delegate
            {
                userImportManager.ImportSource = UserImportManager.ImportSources.Excel;
                userImportManager.UserExcelImportTemplate.AddExcelUsers(userImportManager, worker);
                worker.ReportProgress(0, userImportManager.NewUserList.Count);
                foreach (AdvancedUserEntry userEntry in userImportManager.NewUserList)
                {
                    string message;
                    userImportManager.importUser(userEntry, out message);
                    messages.AppendLine(userEntry.Name + ": " + message);
                    worker.ReportProgress(-1, 1);
                }
            };
            // The templates report the number of users with 0, then each user with -1.
            worker.ProgressChanged += (sender, e) =>
            {
                if (e.ProgressPercentage == 0)
                {
                    // Example: 3 users make Maximum 3, while 0 users still give 1, so the range is
                    // never empty.
                    progress.Value = 0;
                    progress.Maximum = Math.Max(1, (int)e.UserState);
                }
                else if (progress.Value < progress.Maximum)
                {
                    progress.Value++;
                }
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                // If DoWork threw, e.Error's message comes first. The report's bare \n become CRLF
                // because the multiline TextBox breaks lines only on CRLF.
                report.Text = (e.Error != null ? e.Error.Message + Environment.NewLine : string.Empty)
                    + messages + Environment.NewLine + userImportManager.GenerateReport().Replace("\n", Environment.NewLine);
                finishEnabled = true;
            };
            worker.RunWorkerAsync();
        }

        public void SetMaxSize(bool max)
        {
            MaximizeBox = max;
            // Resizing is allowed only together with the maximize box; otherwise the border is a
            // fixed dialog frame.
            FormBorderStyle = max ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// These write-only setters map straight onto the header and button controls.
        /// </summary>
        public string SheetHeader { set { header.Text = value; } }

        public bool closeEnabled { set { buttonClose.Enabled = value; } }

        public DialogResult closeResult { set { buttonClose.DialogResult = value; } }

        public string closeText { set { buttonClose.Text = value; } }

        public bool finishEnabled { set { buttonFinish.Enabled = value; } }

        public bool nextEnabled { set { buttonNext.Enabled = value; } }

        public bool previousEnabled { set { buttonPrevious.Enabled = value; } }
    }
}
