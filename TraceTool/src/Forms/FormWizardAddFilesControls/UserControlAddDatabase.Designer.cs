namespace TraceTool.Forms.FormWizardAddFilesControls
{
    partial class UserControlAddDatabase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlAddDatabase));
            this.labelDatabaseWarning = new System.Windows.Forms.Label();
            this.checkBoxBackupIpPbx = new System.Windows.Forms.CheckBox();
            this.groupBoxNoDbAccess = new System.Windows.Forms.GroupBox();
            this.backgroundWorkerCheckDatabase = new System.ComponentModel.BackgroundWorker();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Panel panelIcon;
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            panelIcon = new System.Windows.Forms.Panel();
            this.groupBoxNoDbAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // panelIcon
            // 
            panelIcon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(panelIcon, "panelIcon");
            panelIcon.Name = "panelIcon";
            panelIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.panelIcon_Paint);
            // 
            // labelDatabaseWarning
            // 
            resources.ApplyResources(this.labelDatabaseWarning, "labelDatabaseWarning");
            this.labelDatabaseWarning.Name = "labelDatabaseWarning";
            // 
            // checkBoxBackupIpPbx
            // 
            resources.ApplyResources(this.checkBoxBackupIpPbx, "checkBoxBackupIpPbx");
            this.checkBoxBackupIpPbx.Name = "checkBoxBackupIpPbx";
            this.checkBoxBackupIpPbx.UseVisualStyleBackColor = true;
            // 
            // groupBoxNoDbAccess
            // 
            resources.ApplyResources(this.groupBoxNoDbAccess, "groupBoxNoDbAccess");
            this.groupBoxNoDbAccess.Controls.Add(panelIcon);
            this.groupBoxNoDbAccess.Controls.Add(this.labelDatabaseWarning);
            this.groupBoxNoDbAccess.Name = "groupBoxNoDbAccess";
            this.groupBoxNoDbAccess.TabStop = false;
            // 
            // backgroundWorkerCheckDatabase
            // 
            this.backgroundWorkerCheckDatabase.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckDatabase_DoWork);
            this.backgroundWorkerCheckDatabase.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckDatabase_RunWorkerCompleted);
            // 
            // UserControlAddDatabase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxNoDbAccess);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.checkBoxBackupIpPbx);
            this.Name = "UserControlAddDatabase";
            this.groupBoxNoDbAccess.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private bool initDone = false;
        public System.Windows.Forms.CheckBox checkBoxBackupIpPbx;
        private System.Windows.Forms.GroupBox groupBoxNoDbAccess;
        private System.Windows.Forms.Label labelDatabaseWarning;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckDatabase;

        #region Private attributes

        private enum DatabaseAccess
        {
            Success = 0,
            NoDatabaseConfigured = 1,
            NoDatabaseAccess = 2,
            NoLocalDatabase = 3,
            Exception = 4
        }

        #endregion
    }
}
