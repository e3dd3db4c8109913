/*
 * Shows the trace and memory-dump folders with their disk usage, the auto clean-up limit and any
 * custom trace levels, and lets the user pick new folders and apply them. Each folder is held in a
 * Folder pair: the applied path and the path picked in the dialog. Every browse and every apply
 * ends by calling OnShow, which redraws the page from that state and enables Apply only while a
 * pick is pending. While the page is shown, a one-second timer refreshes the usage figures. It
 * plays a sound file when the dump folder grows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Media;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;
using TraceTool.Classes;
using TraceTool.Forms.FormMainControls;
using TraceTool.Properties;

namespace TraceTool.Forms.FormMainControls
{
    public class UserControlInfo : UserControlTraceTool
    {
        /// <summary>
        /// Created once, on the first OnShow. It keeps the applied folder paths, and every usage
        /// figure shown on this page comes from it.
        /// </summary>
        private IpPbxConfiguration ipPbxConfig;
        /// <summary>
        /// Null when the configured trace folder could not be read. A later browse creates it
        /// again.
        /// </summary>
        private Folder traceFolder;
        private Folder memoryDumpFolder;
        /// <summary>
        /// Null when no dump.wav sits next to the executable; then the growth of the dump folder is
        /// not tracked.
        /// </summary>
        private SoundPlayer dumpAlertSound;
        /// <summary>
        /// Dump folder size at the previous timer tick, reset to null by each OnShow. The first
        /// tick after showing the page therefore only records a baseline and never plays the sound.
        /// </summary>
        private long? lastSizeDumpFiles;

        public UserControlInfo()
        {
            this.InitializeComponent();
            this.linkLabelTraceFolder.Text = "";
            this.labelTraceFolderUsed.Text = "";
            this.linkLabelMemoryDumpsFolder.Text = "";
            this.labelMemoryDumpsUsed.Text = "";
        }

        public override void OnShow()
        {
            // The configuration and both Folder objects are built only once per control. Later
            // calls reuse them, so pending picks survive the redraw.
            if (this.ipPbxConfig == null)
            {
                this.ipPbxConfig = new IpPbxConfiguration(Settings.Default.OemName);
                try
                {
                    this.traceFolder = new Folder(this.ipPbxConfig.TraceFolder);
                }
                catch (Exception e)
                {
                    HandleException(e);
                    this.traceFolder = null;
                }
                try
                {
                    this.memoryDumpFolder = new Folder(this.ipPbxConfig.MemoryDumpFolder);
                }
                catch (Exception e)
                {
                    HandleException(e);
                    this.memoryDumpFolder = null;
                }
            }

            ToolTip toolTip = new ToolTip();
            if (this.traceFolder != null)
            {
                this.linkLabelTraceFolder.Text = this.traceFolder.GetSelected();
                toolTip.SetToolTip(this.linkLabelTraceFolder, string.Format(Resources.StringToolTipBrowseFolder, this.linkLabelTraceFolder.Text));
                // While a different path is picked but not applied, the usage label and link are
                // disabled. The size still comes from the applied folder in ipPbxConfig, so it
                // would not match the path on display.
                if (this.traceFolder.Changed())
                {
                    this.labelTraceFolderUsed.Enabled = false;
                    this.linkLabelTraceFolder.Enabled = false;
                }
                else
                {
                    this.labelTraceFolderUsed.Enabled = true;
                    this.linkLabelTraceFolder.Enabled = true;
                    this.labelTraceFolderUsed.Text = this.ipPbxConfig.GetSumOfFilesTraceFolder();
                }
            }
            if (this.memoryDumpFolder != null)
            {
                this.linkLabelMemoryDumpsFolder.Text = this.memoryDumpFolder.GetSelected();
                toolTip.SetToolTip(this.linkLabelMemoryDumpsFolder, string.Format(Resources.StringToolTipBrowseFolder, this.linkLabelMemoryDumpsFolder.Text));
                if (this.memoryDumpFolder.Changed())
                {
                    this.labelMemoryDumpsUsed.Enabled = false;
                    this.linkLabelMemoryDumpsFolder.Enabled = false;
                }
                else
                {
                    this.labelMemoryDumpsUsed.Enabled = true;
                    this.linkLabelMemoryDumpsFolder.Enabled = true;
                    this.labelMemoryDumpsUsed.Text = this.ipPbxConfig.GetSumOfFilesMemoryDumpFolder();
                }
            }

            AutoCleanUp autoCleanUp = new AutoCleanUp();
            switch (autoCleanUp.LimitSchema)
            {
                case TraceToolSettings.CleanUpLimit.Days:
                    // A limit of 1 takes the singular text. Any other value, e.g. 7, is formatted
                    // into the plural text as "7".
                    if (autoCleanUp.LimitValue == 1)
                        this.labelCleanUp.Text = Resources.StringLimitDay;
                    else
                        this.labelCleanUp.Text = string.Format(Resources.StringLimitDays, autoCleanUp.LimitValue);
                    break;
                case TraceToolSettings.CleanUpLimit.Files:
                    if (autoCleanUp.LimitValue == 1)
                        this.labelCleanUp.Text = Resources.StringLimitFile;
                    else
                        this.labelCleanUp.Text = string.Format(Resources.StringLimitFiles, autoCleanUp.LimitValue);
                    break;
                case TraceToolSettings.CleanUpLimit.Unlimited:
                    this.labelCleanUp.Text = Resources.StringLimitNo;
                    break;
            }

            try
            {
                // Items are cleared first so that repeated calls to OnShow do not list the same
                // settings twice.
                this.listViewTraceLevel.Items.Clear();
                TraceLevel traceLevel = new TraceLevel();
                if (traceLevel.IsDefault)
                {
                    this.listViewTraceLevel.Hide();
                    this.labelTraceLevel.Text = Resources.StringTraceLevelDefault;
                }
                else
                {
                    this.listViewTraceLevel.Show();
                    this.labelTraceLevel.Text = Resources.StringTraceLevelCustom;
                    // Each setting becomes one row: the key in the first column and the value in
                    // the second.
                    foreach (KeyValuePair<string, string> setting in traceLevel)
                    {
                        ListViewItem itemRow = new ListViewItem(setting.Key);
                        itemRow.SubItems.Add(setting.Value);
                        this.listViewTraceLevel.Items.Add(itemRow);
                    }
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            // Apply stays disabled when either folder failed to load. Otherwise it is enabled only
            // while at least one pick differs from its applied path.
            if (this.memoryDumpFolder == null || this.traceFolder == null)
            {
                this.buttonApply.Enabled = false;
            }
            else
            {
                this.buttonApply.Enabled =
                    this.memoryDumpFolder.Changed() ||
                    this.traceFolder.Changed();
            }

            string path = Path.Combine(Application.StartupPath, "dump.wav");
            if (File.Exists(path))
            {
                this.dumpAlertSound = new SoundPlayer(path);
            }
            else
            {
                this.dumpAlertSound = null;
            }
            this.lastSizeDumpFiles = null;
            // Start has no effect on a timer that is already running, so calling OnShow again is
            // harmless. If neither configured folder is valid, the timer is not started.
            if (this.ipPbxConfig.ValidTraceFolder || this.ipPbxConfig.ValidMemoryDumpFolder)
            {
                this.timerRefreshSize.Start();
            }
        }

        public override void OnHide()
        {
            // Stops the refreshing while the page is hidden. OnShow starts it again.
            if (this.timerRefreshSize.Enabled)
            {
                this.timerRefreshSize.Stop();
            }
        }

        /// <summary>
        /// Runs every 1000 ms. Each folder with no pending pick gets its usage label refreshed.
        /// </summary>
        private void timerRefreshSize_Tick(object sender, EventArgs e)
        {
            if (!this.Visible) return;

            if (this.traceFolder != null && !this.traceFolder.Changed())
            {
                this.labelTraceFolderUsed.Text = this.ipPbxConfig.GetSumOfFilesTraceFolder();
            }

            if (this.memoryDumpFolder != null && !this.memoryDumpFolder.Changed())
            {
                this.labelMemoryDumpsUsed.Text = this.ipPbxConfig.GetSumOfFilesMemoryDumpFolder();
                if (this.dumpAlertSound != null)
                {
                    long currentSizeDumpFiles = this.ipPbxConfig.GetSumOfFilesMemoryDumpFolderLong();
                    if(this.lastSizeDumpFiles.HasValue)
                    {
                        // The sound plays only when the total size grew since the last tick. A
                        // shrinking or unchanged folder just updates the baseline.
                        if(currentSizeDumpFiles>this.lastSizeDumpFiles)
                        {
                            this.dumpAlertSound.Play();
                        }
                    }
                    this.lastSizeDumpFiles = currentSizeDumpFiles;
                }
            }
        }

        /// <summary>
        /// Opens the path in Explorer. A failure to start the process goes to HandleException
        /// instead of escaping the event handler.
        /// </summary>
        private void ExploreFolder(string path)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", path);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Pairs the applied path (current) with the path picked in the dialog (selected). Both
        /// start equal, and OnAccept copies selected into current.
        /// </summary>
        private class Folder
        {
            public string current;
            public string selected;

            public Folder(string folder)
            {
                this.current = folder;
                this.selected = folder;
            }

            public bool Changed()
            {
                // Paths are compared through IpPbxConfiguration.CompareDirectory rather than by
                // plain string equality.
                return !IpPbxConfiguration.CompareDirectory(this.current, this.selected);
            }

            /// <summary>
            /// When the two paths count as equal, the applied string is returned, so the display
            /// keeps its original form.
            /// </summary>
            public string GetSelected()
            {
                if (this.Changed())
                    return this.selected;
                return this.current;
            }
        }

        private void linkLabelFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sender is LinkLabel)
            {
                // The link text is the path on display. Links are disabled while a pick is
                // pending, so a click opens the applied folder.
                this.ExploreFolder(((LinkLabel)sender).Text);
            }
        }

        private void buttonBrowseTraceDir_Click(object sender, EventArgs e)
        {
            if (this.traceFolder != null)
            {
                // The dialog opens at the pending pick, or at the applied folder when nothing is
                // pending.
                this.folderBrowserDialog.SelectedPath = this.traceFolder.GetSelected();
            }
            this.folderBrowserDialog.Description = StringConfigParser.Replace(Resources.StringDescriptionBrowseTraceFolder);
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // Creates the Folder when the configured path could not be read, so that the pick
                // can still be kept in selected.
                if (this.traceFolder == null)
                    this.traceFolder = new Folder("<NULL>");
                this.traceFolder.selected = this.folderBrowserDialog.SelectedPath;
            }
            // Runs even when the dialog is cancelled; the redraw then simply repeats the current
            // state.
            this.OnShow();
        }

        private void buttonBrowseDumpDir_Click(object sender, EventArgs e)
        {
            if (this.memoryDumpFolder != null)
            {
                this.folderBrowserDialog.SelectedPath = this.memoryDumpFolder.GetSelected();
            }
            this.folderBrowserDialog.Description = StringConfigParser.Replace(Resources.StringDescriptionBrowseMemoryDumpFolder);
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                if (this.memoryDumpFolder == null)
                    this.memoryDumpFolder = new Folder("<NULL>");
                this.memoryDumpFolder.selected = this.folderBrowserDialog.SelectedPath;
            }
            this.OnShow();
        }

        public override bool CanHide()
        {
            // Apply is enabled exactly while picks are pending, so a disabled button means nothing
            // would be lost.
            if (!this.buttonApply.Enabled)
                return true;
            return MessageBox.Show(Resources.StringAskContinueWithoutApply, labelCaption.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public override void OnAccept()
        {
            try
            {
                bool savedConfig = false;
                TraceToolSettings traceToolSettings = new TraceToolSettings();
                // For each changed folder, the pick is written to the configuration and to the
                // stored settings, and it becomes the new applied path.
                if (this.traceFolder.Changed())
                {
                    this.ipPbxConfig.TraceFolder = this.traceFolder.selected;
                    this.traceFolder.current = this.traceFolder.selected;
                    traceToolSettings.TraceFolder = this.traceFolder.selected;
                    savedConfig = true;
                }
                if (this.memoryDumpFolder.Changed())
                {
                    this.ipPbxConfig.MemoryDumpFolder = this.memoryDumpFolder.selected;
                    this.memoryDumpFolder.current = this.memoryDumpFolder.selected;
                    traceToolSettings.MemoryDumpFolder = this.memoryDumpFolder.selected;
                    savedConfig = true;
                }
                // The settings are saved and the user is told only when at least one path changed.
                if (savedConfig)
                {
                    traceToolSettings.Save();

                    MessageBox.Show(StringConfigParser.Replace(Resources.StringInfoPathChanged), labelCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Redraws the page; with both paths now in step, Apply becomes disabled again.
                this.OnShow();

            }
            catch (Exception e)
            {
                this.HandleException(e);
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            this.OnAccept();
        }

        #region STANDARD CODE: INITIALIZATION AND DISPOSAL

        // Die Designervariable wird vom Visual Studio Designer benötigt.
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label labelTraceFolderUsed;
        private System.Windows.Forms.LinkLabel linkLabelTraceFolder;
        private System.Windows.Forms.Label labelMemoryDumpsUsed;
        private System.Windows.Forms.LinkLabel linkLabelMemoryDumpsFolder;
        private System.Windows.Forms.Label labelCleanUp;
        private System.Windows.Forms.Label labelTraceLevel;
        private System.Windows.Forms.ListView listViewTraceLevel;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label labelCaption;
        /// <summary>
        /// Drives timerRefreshSize_Tick; its interval is set to 1000 ms in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer timerRefreshSize;
        private System.Windows.Forms.Button buttonBrowseDumpDir;
        private System.Windows.Forms.Button buttonBrowseTraceDir;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// Den verwendeten Ressourcen die abschließende Bereinigung durchführen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung - 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.GroupBox groupBox2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlInfo));
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelTraceFolderUsed = new System.Windows.Forms.Label();
            this.linkLabelTraceFolder = new System.Windows.Forms.LinkLabel();
            this.labelMemoryDumpsUsed = new System.Windows.Forms.Label();
            this.linkLabelMemoryDumpsFolder = new System.Windows.Forms.LinkLabel();
            this.labelCleanUp = new System.Windows.Forms.Label();
            this.labelTraceLevel = new System.Windows.Forms.Label();
            this.listViewTraceLevel = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.timerRefreshSize = new System.Windows.Forms.Timer(this.components);
            this.buttonBrowseDumpDir = new System.Windows.Forms.Button();
            this.buttonBrowseTraceDir = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // labelCaption
            // 
            this.labelCaption.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // labelTraceFolderUsed
            // 
            resources.ApplyResources(this.labelTraceFolderUsed, "labelTraceFolderUsed");
            this.labelTraceFolderUsed.Name = "labelTraceFolderUsed";
            // 
            // linkLabelTraceFolder
            // 
            resources.ApplyResources(this.linkLabelTraceFolder, "linkLabelTraceFolder");
            this.linkLabelTraceFolder.Name = "linkLabelTraceFolder";
            this.linkLabelTraceFolder.TabStop = true;
            this.linkLabelTraceFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFolder_LinkClicked);
            // 
            // labelMemoryDumpsUsed
            // 
            resources.ApplyResources(this.labelMemoryDumpsUsed, "labelMemoryDumpsUsed");
            this.labelMemoryDumpsUsed.Name = "labelMemoryDumpsUsed";
            // 
            // linkLabelMemoryDumpsFolder
            // 
            resources.ApplyResources(this.linkLabelMemoryDumpsFolder, "linkLabelMemoryDumpsFolder");
            this.linkLabelMemoryDumpsFolder.Name = "linkLabelMemoryDumpsFolder";
            this.linkLabelMemoryDumpsFolder.TabStop = true;
            this.linkLabelMemoryDumpsFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFolder_LinkClicked);
            // 
            // labelCleanUp
            // 
            resources.ApplyResources(this.labelCleanUp, "labelCleanUp");
            this.labelCleanUp.Name = "labelCleanUp";
            // 
            // labelTraceLevel
            // 
            resources.ApplyResources(this.labelTraceLevel, "labelTraceLevel");
            this.labelTraceLevel.Name = "labelTraceLevel";
            // 
            // listViewTraceLevel
            // 
            resources.ApplyResources(this.listViewTraceLevel, "listViewTraceLevel");
            this.listViewTraceLevel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeader1});
            this.listViewTraceLevel.Name = "listViewTraceLevel";
            this.listViewTraceLevel.UseCompatibleStateImageBehavior = false;
            this.listViewTraceLevel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // timerRefreshSize
            // 
            this.timerRefreshSize.Interval = 1000;
            this.timerRefreshSize.Tick += new System.EventHandler(this.timerRefreshSize_Tick);
            // 
            // buttonBrowseDumpDir
            // 
            resources.ApplyResources(this.buttonBrowseDumpDir, "buttonBrowseDumpDir");
            this.buttonBrowseDumpDir.Image = global::TraceTool.Properties.Resources.FileOpen;
            this.buttonBrowseDumpDir.Name = "buttonBrowseDumpDir";
            this.buttonBrowseDumpDir.UseVisualStyleBackColor = true;
            this.buttonBrowseDumpDir.Click += new System.EventHandler(this.buttonBrowseDumpDir_Click);
            // 
            // buttonBrowseTraceDir
            // 
            resources.ApplyResources(this.buttonBrowseTraceDir, "buttonBrowseTraceDir");
            this.buttonBrowseTraceDir.Image = global::TraceTool.Properties.Resources.FileOpen;
            this.buttonBrowseTraceDir.Name = "buttonBrowseTraceDir";
            this.buttonBrowseTraceDir.UseVisualStyleBackColor = true;
            this.buttonBrowseTraceDir.Click += new System.EventHandler(this.buttonBrowseTraceDir_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // UserControlInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonBrowseTraceDir);
            this.Controls.Add(this.buttonBrowseDumpDir);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.listViewTraceLevel);
            this.Controls.Add(this.labelTraceLevel);
            this.Controls.Add(this.labelCleanUp);
            this.Controls.Add(this.labelMemoryDumpsUsed);
            this.Controls.Add(this.labelTraceFolderUsed);
            this.Controls.Add(label7);
            this.Controls.Add(label6);
            this.Controls.Add(label3);
            this.Controls.Add(label4);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.linkLabelMemoryDumpsFolder);
            this.Controls.Add(this.linkLabelTraceFolder);
            this.Name = "UserControlInfo";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
