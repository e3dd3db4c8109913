using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CheckDbUpdate;
using System.Drawing.Imaging;
using TraceTool.Classes;
using TraceTool.Forms.FormWizardAddFilesControls;
using TraceTool.Properties;


namespace TraceTool.Forms.FormMainControls {
    public partial class FormWizardAddFiles : Form {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelUserControl;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelHeading;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Label labelSubHeading;
		private TraceTool.Forms.FormWizardAddFilesControls.UserControlAddTraceFiles userControlAddTraceFiles;
		private TraceTool.Forms.FormWizardAddFilesControls.UserControlAddDatabase userControlAddDatabase;
		private TraceTool.Forms.FormWizardAddFilesControls.UserControlAddSysInfo userControlSysInfo;
		private TraceTool.Forms.FormWizardAddFilesControls.UserControlCreateFileList userControlCreateFileList;
		private TraceTool.Forms.FormWizardAddFilesControls.UserControlProblemDescription userControlProblemDescription;
		private System.ComponentModel.BackgroundWorker backgroundWorkerCreateFiles;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWizardAddFiles));
			this.panelTop = new System.Windows.Forms.Panel();
			this.labelSubHeading = new System.Windows.Forms.Label();
			this.labelHeading = new System.Windows.Forms.Label();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelUserControl = new System.Windows.Forms.Panel();
			this.userControlProblemDescription = new TraceTool.Forms.FormWizardAddFilesControls.UserControlProblemDescription();
			this.userControlCreateFileList = new TraceTool.Forms.FormWizardAddFilesControls.UserControlCreateFileList();
			this.userControlSysInfo = new TraceTool.Forms.FormWizardAddFilesControls.UserControlAddSysInfo();
			this.userControlAddDatabase = new TraceTool.Forms.FormWizardAddFilesControls.UserControlAddDatabase();
			this.userControlAddTraceFiles = new TraceTool.Forms.FormWizardAddFilesControls.UserControlAddTraceFiles();
			this.backgroundWorkerCreateFiles = new System.ComponentModel.BackgroundWorker();
			System.Windows.Forms.GroupBox groupBoxLineTop = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBoxLineBottom = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Panel panelIcon = new System.Windows.Forms.Panel();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelUserControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxLineTop
			// 
			resources.ApplyResources(groupBoxLineTop, "groupBoxLineTop");
			groupBoxLineTop.Name = "groupBoxLineTop";
			groupBoxLineTop.TabStop = false;
			// 
			// groupBoxLineBottom
			// 
			resources.ApplyResources(groupBoxLineBottom, "groupBoxLineBottom");
			groupBoxLineBottom.Name = "groupBoxLineBottom";
			groupBoxLineBottom.TabStop = false;
			// 
			// panelIcon
			// 
			resources.ApplyResources(panelIcon, "panelIcon");
			panelIcon.BackColor = System.Drawing.SystemColors.Control;
			panelIcon.BackgroundImage = global::TraceTool.Properties.Resources.AddFiles;
			panelIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelIcon.Name = "panelIcon";
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelTop.Controls.Add(panelIcon);
			this.panelTop.Controls.Add(this.labelSubHeading);
			this.panelTop.Controls.Add(this.labelHeading);
			this.panelTop.Controls.Add(groupBoxLineTop);
			this.panelTop.Name = "panelTop";
			// 
			// labelSubHeading
			// 
			resources.ApplyResources(this.labelSubHeading, "labelSubHeading");
			this.labelSubHeading.Name = "labelSubHeading";
			// 
			// labelHeading
			// 
			resources.ApplyResources(this.labelHeading, "labelHeading");
			this.labelHeading.Name = "labelHeading";
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(groupBoxLineBottom);
			this.panelBottom.Controls.Add(this.buttonBack);
			this.panelBottom.Controls.Add(this.buttonNext);
			this.panelBottom.Controls.Add(this.buttonCancel);
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.Name = "panelBottom";
			// 
			// buttonBack
			// 
			resources.ApplyResources(this.buttonBack, "buttonBack");
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.UseVisualStyleBackColor = true;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonNext
			// 
			resources.ApplyResources(this.buttonNext, "buttonNext");
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// panelUserControl
			// 
			resources.ApplyResources(this.panelUserControl, "panelUserControl");
			this.panelUserControl.BackColor = System.Drawing.Color.Transparent;
			this.panelUserControl.Controls.Add(this.userControlProblemDescription);
			this.panelUserControl.Controls.Add(this.userControlCreateFileList);
			this.panelUserControl.Controls.Add(this.userControlSysInfo);
			this.panelUserControl.Controls.Add(this.userControlAddDatabase);
			this.panelUserControl.Controls.Add(this.userControlAddTraceFiles);
			this.panelUserControl.Name = "panelUserControl";
			// 
			// userControlProblemDescription
			// 
			resources.ApplyResources(this.userControlProblemDescription, "userControlProblemDescription");
			this.userControlProblemDescription.Name = "userControlProblemDescription";
			this.userControlProblemDescription.WizardBackControl = null;
			this.userControlProblemDescription.WizardNextControl = null;
			// 
			// userControlCreateFileList
			// 
			resources.ApplyResources(this.userControlCreateFileList, "userControlCreateFileList");
			this.userControlCreateFileList.Name = "userControlCreateFileList";
			this.userControlCreateFileList.WizardBackControl = null;
			this.userControlCreateFileList.WizardNextControl = null;
			// 
			// userControlSysInfo
			// 
			resources.ApplyResources(this.userControlSysInfo, "userControlSysInfo");
			this.userControlSysInfo.Name = "userControlSysInfo";
			this.userControlSysInfo.WizardBackControl = null;
			this.userControlSysInfo.WizardNextControl = null;
			// 
			// userControlAddDatabase
			// 
			resources.ApplyResources(this.userControlAddDatabase, "userControlAddDatabase");
			this.userControlAddDatabase.Name = "userControlAddDatabase";
			this.userControlAddDatabase.WizardBackControl = null;
			this.userControlAddDatabase.WizardNextControl = null;
			// 
			// userControlAddTraceFiles
			// 
			resources.ApplyResources(this.userControlAddTraceFiles, "userControlAddTraceFiles");
			this.userControlAddTraceFiles.Name = "userControlAddTraceFiles";
			this.userControlAddTraceFiles.WizardBackControl = null;
			this.userControlAddTraceFiles.WizardNextControl = null;
			// 
			// backgroundWorkerCreateFiles
			// 
			this.backgroundWorkerCreateFiles.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCreateFiles_DoWork);
			this.backgroundWorkerCreateFiles.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCreateFiles_RunWorkerCompleted);
			// 
			// FormWizardAddFiles
			// 
			this.AcceptButton = this.buttonNext;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackgroundImage = global::TraceTool.Properties.Resources.bg;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.panelUserControl);
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panelBottom);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormWizardAddFiles";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelUserControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
    }
}
