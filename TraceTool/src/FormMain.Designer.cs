namespace TraceTool
{
    partial class FormMain
    {
        private TraceTool.Forms.FormMainControls.UserControlTraceTool userControlActive;
        private System.Windows.Forms.ToolStripButton toolStripButtonActive;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Die unter Windows Form-Designer generierten Codebereiche
        /// </summary>
        private System.Windows.Forms.ToolStripButton ButtonLevel;
        private System.Windows.Forms.ToolStripButton ButtonScheduler;
        private System.Windows.Forms.ToolStripButton ButtonSendTrace;
        private TraceTool.Forms.FormMainControls.UserControlInfo userControlInfo;
        private TraceTool.Forms.FormMainControls.UserControlTraceLevel userControlTraceLevel;
        private TraceTool.Forms.FormMainControls.UserControlCleanUp userControlCleanUp;
        private TraceTool.Forms.FormMainControls.UserControlUpload userControlUpload;
        private System.Windows.Forms.ToolStripButton toolStripButtonInfo;
        private System.Windows.Forms.ToolStripButton toolStripButtonTraceLevel;
        private System.Windows.Forms.ToolStripButton toolStripButtonCleanUp;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpload;
        private System.Windows.Forms.ToolStrip toolStripMainForm;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCleanupWarning;
        private System.Windows.Forms.StatusStrip statusStrip;

        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.ButtonLevel = new System.Windows.Forms.ToolStripButton();
            this.ButtonScheduler = new System.Windows.Forms.ToolStripButton();
            this.ButtonSendTrace = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTraceLevel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCleanUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpload = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainForm = new System.Windows.Forms.ToolStrip();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.toolStripStatusLabelCleanupWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.userControlUpload = new TraceTool.Forms.FormMainControls.UserControlUpload();
            this.userControlInfo = new TraceTool.Forms.FormMainControls.UserControlInfo();
            this.userControlCleanUp = new TraceTool.Forms.FormMainControls.UserControlCleanUp();
            this.userControlTraceLevel = new TraceTool.Forms.FormMainControls.UserControlTraceLevel();

            System.Windows.Forms.Panel panelForUserControls = new System.Windows.Forms.Panel();
            panelForUserControls.SuspendLayout();
            this.toolStripMainForm.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelForUserControls
            // 
            resources.ApplyResources(panelForUserControls, "panelForUserControls");
            panelForUserControls.BackColor = System.Drawing.Color.Transparent;
            panelForUserControls.Controls.Add(this.userControlUpload);
            panelForUserControls.Controls.Add(this.userControlInfo);
            panelForUserControls.Controls.Add(this.userControlCleanUp);
            panelForUserControls.Controls.Add(this.userControlTraceLevel);
            panelForUserControls.Name = "panelForUserControls";
            // 
            // ButtonLevel
            // 
            this.ButtonLevel.Image = global::TraceTool.Properties.Resources.TraceLevel;
            resources.ApplyResources(this.ButtonLevel, "ButtonLevel");
            this.ButtonLevel.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.ButtonLevel.Name = "ButtonLevel";
            // 
            // ButtonScheduler
            // 
            this.ButtonScheduler.Image = global::TraceTool.Properties.Resources.AutomaticCleanUp;
            resources.ApplyResources(this.ButtonScheduler, "ButtonScheduler");
            this.ButtonScheduler.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.ButtonScheduler.Name = "ButtonScheduler";
            // 
            // ButtonSendTrace
            // 
            this.ButtonSendTrace.Image = global::TraceTool.Properties.Resources.Upload;
            resources.ApplyResources(this.ButtonSendTrace, "ButtonSendTrace");
            this.ButtonSendTrace.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.ButtonSendTrace.Name = "ButtonSendTrace";
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.Image = global::TraceTool.Properties.Resources.ConfigInfo;
            resources.ApplyResources(this.toolStripButtonInfo, "toolStripButtonInfo");
            this.toolStripButtonInfo.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
            // 
            // toolStripButtonTraceLevel
            // 
            this.toolStripButtonTraceLevel.Image = global::TraceTool.Properties.Resources.TraceLevel;
            resources.ApplyResources(this.toolStripButtonTraceLevel, "toolStripButtonTraceLevel");
            this.toolStripButtonTraceLevel.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.toolStripButtonTraceLevel.Name = "toolStripButtonTraceLevel";
            this.toolStripButtonTraceLevel.Click += new System.EventHandler(this.toolStripButtonTraceLevel_Click);
            // 
            // toolStripButtonCleanUp
            // 
            this.toolStripButtonCleanUp.Image = global::TraceTool.Properties.Resources.AutomaticCleanUp;
            resources.ApplyResources(this.toolStripButtonCleanUp, "toolStripButtonCleanUp");
            this.toolStripButtonCleanUp.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.toolStripButtonCleanUp.Name = "toolStripButtonCleanUp";
            this.toolStripButtonCleanUp.Click += new System.EventHandler(this.toolStripButtonCleanUp_Click);
            // 
            // toolStripButtonUpload
            // 
            this.toolStripButtonUpload.Image = global::TraceTool.Properties.Resources.Upload;
            resources.ApplyResources(this.toolStripButtonUpload, "toolStripButtonUpload");
            this.toolStripButtonUpload.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.toolStripButtonUpload.Name = "toolStripButtonUpload";
            this.toolStripButtonUpload.Click += new System.EventHandler(this.toolStripButtonUpload_Click);
            // 
            // toolStripMainForm
            // 
            resources.ApplyResources(this.toolStripMainForm, "toolStripMainForm");
            this.toolStripMainForm.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.toolStripMainForm.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonInfo,
            this.toolStripButtonTraceLevel,
            this.toolStripButtonCleanUp,
            this.toolStripButtonUpload});
            this.toolStripMainForm.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStripMainForm.Name = "toolStripMainForm";
            // 
            // buttonAccept
            // 
            resources.ApplyResources(this.buttonAccept, "buttonAccept");
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // toolStripStatusLabelCleanupWarning
            // 
            resources.ApplyResources(this.toolStripStatusLabelCleanupWarning, "toolStripStatusLabelCleanupWarning");
            this.toolStripStatusLabelCleanupWarning.Image = global::TraceTool.Properties.Resources.Info;
            this.toolStripStatusLabelCleanupWarning.Margin = new System.Windows.Forms.Padding(3, 3, 0, 2);
            this.toolStripStatusLabelCleanupWarning.Name = "toolStripStatusLabelCleanupWarning";
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCleanupWarning});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // userControlUpload
            // 
            this.userControlUpload.AllowDrop = true;
            resources.ApplyResources(this.userControlUpload, "userControlUpload");
            this.userControlUpload.Name = "userControlUpload";
            // 
            // userControlInfo
            // 
            this.userControlInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.userControlInfo, "userControlInfo");
            this.userControlInfo.Name = "userControlInfo";
            // 
            // userControlCleanUp
            // 
            resources.ApplyResources(this.userControlCleanUp, "userControlCleanUp");
            this.userControlCleanUp.Name = "userControlCleanUp";
            // 
            // userControlTraceLevel
            // 
            this.userControlTraceLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.userControlTraceLevel, "userControlTraceLevel");
            this.userControlTraceLevel.Name = "userControlTraceLevel";
            // 
            // FormMain
            // 
            this.AcceptButton = this.buttonAccept;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::TraceTool.Properties.Resources.bg;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripMainForm);
            this.Controls.Add(panelForUserControls);
            this.Controls.Add(this.buttonAccept);
            this.Name = "FormMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);

            panelForUserControls.ResumeLayout(false);
            this.toolStripMainForm.ResumeLayout(false);
            this.toolStripMainForm.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
