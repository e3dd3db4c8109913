/*
 * Builds a fixed layout of two file-kind check boxes, two mutually exclusive radio buttons and two
 * date pickers, and keeps the pickers enabled only while the limit option is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceTool.Forms.FormWizardAddFilesControls
{
    /// <summary>
    /// Wizard page choosing the trace files and process dumps to add, all of them or those of a date
    /// range. The wizard reads the public controls.
    /// </summary>
    public class UserControlAddTraceFiles : UserControlAddFilesWiz
    {
        public CheckBox checkBoxTraceFiles;
        public CheckBox checkBoxProcessDumps;
        public RadioButton radioButtonLimit;
        public DateTimePicker DateTimePickerBegin;
        public DateTimePicker DateTimePickerEnd;
        private RadioButton radioButtonAll;

        public UserControlAddTraceFiles()
        {
            InitializeComponent();
            // The range defaults to today.
            DateTimePickerBegin.Value = DateTime.Today;
            DateTimePickerEnd.Value = DateTime.Today;
            // InitializeComponent checks radioButtonAll before hooking this handler, so no event
            // has fired yet; this call disables both pickers at start.
            radioButton_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both radio buttons share this handler, and a switch fires it on each of them with the
        /// same result.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            DateTimePickerBegin.Enabled = radioButtonLimit.Checked;
            DateTimePickerEnd.Enabled = radioButtonLimit.Checked;
        }

        private void InitializeComponent()
        {
            checkBoxTraceFiles = new CheckBox();
            checkBoxProcessDumps = new CheckBox();
            radioButtonAll = new RadioButton();
            radioButtonLimit = new RadioButton();
            DateTimePickerBegin = new DateTimePicker();
            DateTimePickerEnd = new DateTimePicker();
            SuspendLayout();
            checkBoxTraceFiles.Location = new Point(16, 12);
            checkBoxTraceFiles.Size = new Size(400, 22);
            checkBoxTraceFiles.Name = "checkBoxTraceFiles";
            checkBoxTraceFiles.Text = "checkBoxTraceFiles";
            checkBoxTraceFiles.Checked = true;
            checkBoxProcessDumps.Location = new Point(16, 40);
            checkBoxProcessDumps.Size = new Size(400, 22);
            checkBoxProcessDumps.Name = "checkBoxProcessDumps";
            checkBoxProcessDumps.Text = "checkBoxProcessDumps";
            checkBoxProcessDumps.Checked = true;
            radioButtonAll.Location = new Point(16, 80);
            radioButtonAll.Size = new Size(400, 22);
            radioButtonAll.Name = "radioButtonAll";
            radioButtonAll.Text = "radioButtonAll";
            radioButtonAll.Checked = true;
            radioButtonAll.CheckedChanged += radioButton_CheckedChanged;
            radioButtonLimit.Location = new Point(16, 108);
            radioButtonLimit.Size = new Size(400, 22);
            radioButtonLimit.Name = "radioButtonLimit";
            radioButtonLimit.Text = "radioButtonLimit";
            radioButtonLimit.CheckedChanged += radioButton_CheckedChanged;
            DateTimePickerBegin.Location = new Point(36, 136);
            DateTimePickerBegin.Size = new Size(180, 22);
            DateTimePickerBegin.Name = "DateTimePickerBegin";
            DateTimePickerBegin.Format = DateTimePickerFormat.Short;
            DateTimePickerEnd.Location = new Point(236, 136);
            DateTimePickerEnd.Size = new Size(180, 22);
            DateTimePickerEnd.Name = "DateTimePickerEnd";
            DateTimePickerEnd.Format = DateTimePickerFormat.Short;
            Controls.Add(checkBoxTraceFiles);
            Controls.Add(checkBoxProcessDumps);
            Controls.Add(radioButtonAll);
            Controls.Add(radioButtonLimit);
            Controls.Add(DateTimePickerBegin);
            Controls.Add(DateTimePickerEnd);
            Name = "UserControlAddTraceFiles";
            Size = new Size(460, 200);
            ResumeLayout(false);
        }
    }
}
