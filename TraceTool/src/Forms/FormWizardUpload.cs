/*
 * Runs one zip-and-send job per Start click. The click locks the buttons and packs the ticket id,
 * target and folder into an UploadOptions object. A BackgroundWorker then builds a
 * CommandLineCollector from that object and the file list, and calls Upload. The completion
 * handler reads the shared failed flag to decide whether the dialog ends with OK or lets the user
 * start again. Progress and output arrive on the worker thread and are passed to the UI thread by
 * Invoke before they touch any control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using CheckDbUpdate;
using TraceTool.CommandLine;
using TraceTool.Properties;

namespace TraceTool.Forms
{
    /// <summary>
    /// Dialog that zips the files of the upload page with a ticket id and uploads the zip (to the
    /// manufacturer or the partner, each after its ticket check) or saves it in a folder. The result
    /// is OK once that has worked.
    /// </summary>
    public class FormWizardUpload : Form
    {
        /// <summary>
        /// The worker hands this list itself to the collector, so it must not be changed while a
        /// run is going on.
        /// </summary>
        private List<string> fileListUpload = new List<string>();
        /// <summary>
        /// Reset by each Start click; set on the worker thread by any error message and on the UI
        /// thread by an exception; read when the run completes.
        /// </summary>
        private bool failed;

        private TextBox textBoxTicketId;
        private RadioButton radioButtonUpload;
        private RadioButton radioButtonUploadPartner;
        private RadioButton radioButtonSave;
        private TextBox textBoxFolder;
        private RichTextBox richTextBoxOutput;
        private ProgressBar progressBar;
        private Button buttonStart;
        private Button buttonClose;
        private BackgroundWorker backgroundWorkerUpload;

        public FormWizardUpload()
        {
            InitializeComponent();
            // With the default empty partner URL this option stays disabled.
            radioButtonUploadPartner.Enabled = !string.IsNullOrEmpty(Settings.Default.UploadPartnerUrl);
            textBoxFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// The files to zip
        /// </summary>
        public List<string> FileListUpload
        {
            // The getter returns a copy, so a caller's edits never reach the list the worker uses;
            // the setter turns null into an empty list.
            get { return new List<string>(fileListUpload); }
            set { fileListUpload = value ?? new List<string>(); }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            buttonStart.Enabled = false;
            buttonClose.Enabled = false;
            Cursor = Cursors.WaitCursor;
            failed = false;
            // The control values are read here on the UI thread, because the worker must not touch
            // controls. Upload is true for both upload options, and the ticket id loses its
            // surrounding spaces.
            backgroundWorkerUpload.RunWorkerAsync(new UploadOptions
            {
                TicketId = textBoxTicketId.Text.Trim(),
                Upload = !radioButtonSave.Checked,
                Partner = radioButtonUploadPartner.Checked,
                FilePath = textBoxFolder.Text
            });
        }

        private void backgroundWorkerUpload_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker runs on a pool thread with its own culture, so it is set from the setting
            // ("en-US" by default); an unknown name throws and ends up in e.Error.
            CultureInfo culture = new CultureInfo(Settings.Default.Culture);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            UploadOptions options = (UploadOptions)e.Argument;
            RtfLineWriter rtfOut = new RtfLineWriter(WriteRtfBox);
            // Any error message marks the run as failed, even if Upload returns without an
            // exception.
            CommandLineCollector.Print errorOut = delegate(string msg) { failed = true; rtfOut.Write(msg, RtfLineWriter.LineState.Error); };

            CommandLineCollector collect = new CommandLineCollector(rtfOut.Write, errorOut, null, null);
            collect.SetProgressHandler(ShowProgress);
            collect.FileList = fileListUpload;
            collect.TicketId = options.TicketId;
            collect.UploadZipFile = options.Upload;
            // IpPbxUpload and URLUpload are always opposites; when saving, UploadZipFile is false
            // and FilePath carries the chosen folder.
            collect.IpPbxUpload = !options.Partner;
            collect.URLUpload = options.Partner;
            collect.URL = Settings.Default.UploadPartnerUrl;
            collect.FilePath = options.FilePath;
            collect.Upload();
        }

        private void backgroundWorkerUpload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            buttonClose.Enabled = true;
            // An exception thrown in DoWork arrives here instead of crashing the worker thread.
            if (e.Error != null)
            {
                failed = true;
                MessageBox.Show(e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // After a failure the user can correct the ticket id or the target and start again.
            buttonStart.Enabled = failed;
            if (!failed)
            {
                // On a form shown with ShowDialog, setting DialogResult closes it with OK; the
                // Close button is switched from Cancel to OK too, so leaving through it also
                // reports success.
                DialogResult = DialogResult.OK;
                buttonClose.DialogResult = DialogResult.OK;
            }
        }

        private void ShowProgress(int min, int max, int current)
        {
            if (progressBar.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has applied the values.
                Invoke(new CommandLineCollector.Progress(ShowProgress), min, max, current);
                return;
            }
            progressBar.Minimum = min;
            progressBar.Maximum = max;
            // Clamped because ProgressBar.Value throws outside Minimum..Maximum: min 0, max 10,
            // current 12 shows 10.
            progressBar.Value = Math.Max(min, Math.Min(max, current));
        }

        private void WriteRtfBox(string rtf)
        {
            if (richTextBoxOutput.InvokeRequired)
            {
                // Each call carries the whole box content, which replaces the old text rather than
                // being appended to it.
                Invoke(new RtfLineWriter.WriteRtf(WriteRtfBox), rtf);
                return;
            }
            // The box can already be disposed when the dialog is closing while a write is still
            // queued.
            if (richTextBoxOutput.IsDisposed)
                return;
            richTextBoxOutput.Rtf = rtf;
            RtfLineWriter.ScrollToBottom(richTextBoxOutput.Handle);
        }

        private void radioButtonSave_CheckedChanged(object sender, EventArgs e)
        {
            // The folder can be edited only when saving; it starts disabled because upload is the
            // default choice.
            textBoxFolder.Enabled = radioButtonSave.Checked;
        }

        /// <summary>
        /// Passed as the worker's argument, so DoWork never has to read the controls.
        /// </summary>
        private class UploadOptions
        {
            public string TicketId;
            public bool Upload;
            public bool Partner;
            public string FilePath;
        }

        private void InitializeComponent()
        {
            Label labelTicketId = new Label();
            textBoxTicketId = new TextBox();
            radioButtonUpload = new RadioButton();
            radioButtonUploadPartner = new RadioButton();
            radioButtonSave = new RadioButton();
            textBoxFolder = new TextBox();
            richTextBoxOutput = new RichTextBox();
            progressBar = new ProgressBar();
            buttonStart = new Button();
            buttonClose = new Button();
            backgroundWorkerUpload = new BackgroundWorker();
            SuspendLayout();
            labelTicketId.Location = new Point(12, 15);
            labelTicketId.Size = new Size(120, 20);
            labelTicketId.Text = "labelTicketId";
            textBoxTicketId.Location = new Point(140, 12);
            textBoxTicketId.Size = new Size(240, 22);
            textBoxTicketId.Name = "textBoxTicketId";
            radioButtonUpload.Location = new Point(12, 44);
            radioButtonUpload.Size = new Size(460, 22);
            radioButtonUpload.Name = "radioButtonUpload";
            radioButtonUpload.Text = "radioButtonUpload";
            radioButtonUpload.Checked = true;
            radioButtonUploadPartner.Location = new Point(12, 68);
            radioButtonUploadPartner.Size = new Size(460, 22);
            radioButtonUploadPartner.Name = "radioButtonUploadPartner";
            radioButtonUploadPartner.Text = "radioButtonUploadPartner";
            radioButtonSave.Location = new Point(12, 92);
            radioButtonSave.Size = new Size(200, 22);
            radioButtonSave.Name = "radioButtonSave";
            radioButtonSave.Text = "radioButtonSave";
            radioButtonSave.CheckedChanged += radioButtonSave_CheckedChanged;
            textBoxFolder.Location = new Point(220, 92);
            textBoxFolder.Size = new Size(252, 22);
            textBoxFolder.Name = "textBoxFolder";
            textBoxFolder.Enabled = false;
            richTextBoxOutput.Location = new Point(12, 124);
            richTextBoxOutput.Size = new Size(460, 200);
            richTextBoxOutput.Name = "richTextBoxOutput";
            richTextBoxOutput.ReadOnly = true;
            progressBar.Location = new Point(12, 332);
            progressBar.Size = new Size(460, 16);
            progressBar.Name = "progressBar";
            buttonStart.Location = new Point(316, 358);
            buttonStart.Size = new Size(75, 25);
            buttonStart.Name = "buttonStart";
            buttonStart.Text = "buttonStart";
            buttonStart.Click += buttonStart_Click;
            buttonClose.Location = new Point(397, 358);
            buttonClose.Size = new Size(75, 25);
            buttonClose.Name = "buttonClose";
            buttonClose.Text = "buttonClose";
            buttonClose.DialogResult = DialogResult.Cancel;
            backgroundWorkerUpload.DoWork += backgroundWorkerUpload_DoWork;
            backgroundWorkerUpload.RunWorkerCompleted += backgroundWorkerUpload_RunWorkerCompleted;
            AcceptButton = buttonStart;
            CancelButton = buttonClose;
            ClientSize = new Size(484, 395);
            Controls.Add(labelTicketId);
            Controls.Add(textBoxTicketId);
            Controls.Add(radioButtonUpload);
            Controls.Add(radioButtonUploadPartner);
            Controls.Add(radioButtonSave);
            Controls.Add(textBoxFolder);
            Controls.Add(richTextBoxOutput);
            Controls.Add(progressBar);
            Controls.Add(buttonStart);
            Controls.Add(buttonClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormWizardUpload";
            Text = "FormWizardUpload";
            ResumeLayout(false);
        }
    }
}
