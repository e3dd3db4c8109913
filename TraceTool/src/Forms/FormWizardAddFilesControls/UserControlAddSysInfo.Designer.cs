namespace TraceTool.Forms.FormWizardAddFilesControls
{
    partial class UserControlAddSysInfo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlAddSysInfo));
            this.checkBoxSystemInfo = new System.Windows.Forms.CheckBox();
            this.checkBoxIpPbxInfo = new System.Windows.Forms.CheckBox();
            this.checkBoxEventlog = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label label1;
            label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // checkBoxSystemInfo
            // 
            resources.ApplyResources(this.checkBoxSystemInfo, "checkBoxSystemInfo");
            this.checkBoxSystemInfo.Checked = true;
            this.checkBoxSystemInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSystemInfo.Name = "checkBoxSystemInfo";
            this.checkBoxSystemInfo.UseVisualStyleBackColor = true;
            // 
            // checkBoxIpPbxInfo
            // 
            resources.ApplyResources(this.checkBoxIpPbxInfo, "checkBoxIpPbxInfo");
            this.checkBoxIpPbxInfo.Checked = true;
            this.checkBoxIpPbxInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIpPbxInfo.Name = "checkBoxIpPbxInfo";
            this.checkBoxIpPbxInfo.UseVisualStyleBackColor = true;
            // 
            // checkBoxEventlog
            // 
            resources.ApplyResources(this.checkBoxEventlog, "checkBoxEventlog");
            this.checkBoxEventlog.Checked = true;
            this.checkBoxEventlog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEventlog.Name = "checkBoxEventlog";
            this.checkBoxEventlog.UseVisualStyleBackColor = true;
            // 
            // UserControlAddSysInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.checkBoxIpPbxInfo);
            this.Controls.Add(this.checkBoxEventlog);
            this.Controls.Add(this.checkBoxSystemInfo);
            this.Controls.Add(label1);
            this.Name = "UserControlAddSysInfo";
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.CheckBox checkBoxSystemInfo;
        public System.Windows.Forms.CheckBox checkBoxIpPbxInfo;
        public System.Windows.Forms.CheckBox checkBoxEventlog;
    }
}
