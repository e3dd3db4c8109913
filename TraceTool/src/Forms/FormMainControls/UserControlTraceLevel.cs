/*
 * Lets the user switch between the default trace levels and custom levels loaded from a settings
 * file, and writes the change only on Apply. Load creates one TraceLevel object and sets the radio
 * buttons from its IsDefault flag. The radio and file-open handlers then call SetStateApplyButton,
 * so Apply shows whether the current choice differs from the stored state. OnAccept either resets
 * that same TraceLevel to default or loads the picked file into it, shows a message and recomputes
 * Apply. CanHide asks for confirmation only while Apply is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TraceTool.Classes;
using TraceTool.Properties;

namespace TraceTool.Forms.FormMainControls
{
    /// <summary>
    /// Page for choosing between the default trace levels and custom levels loaded from a settings
    /// file.
    /// </summary>
    public class UserControlTraceLevel : UserControlTraceTool
    {
        /// <summary>
        /// Created once in Load. SetStateApplyButton and OnAccept both read it, so they expect Load
        /// to have run first.
        /// </summary>
        private TraceLevel traceLevel;

        public UserControlTraceLevel()
        {
            this.InitializeComponent();
        }

        private void UserControlTraceLevel_Load(object sender, EventArgs e)
        {
            // Keeps the designer from building a TraceLevel while the page is edited.
            if (DesignMode) return;

            this.traceLevel = new TraceLevel();
            // Setting Checked raises CheckedChanged, and that handler calls SetStateApplyButton,
            // which reads traceLevel. This is why traceLevel is assigned on the line above.
            this.radioButtonDefault.Checked = this.traceLevel.IsDefault;
            this.radioButtonFile.Checked = !this.traceLevel.IsDefault;
            this.SetStateApplyButton();
            this.OpenFileTraceSettings.InitialDirectory = Application.StartupPath;
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The file picker can be used only in file mode. Leaving file mode keeps any picked
            // name in the box, which still counts if the user switches back.
            this.panelFile.Enabled = this.radioButtonFile.Checked;
            this.SetStateApplyButton();
        }

        private void buttonFileOpen_Click(object sender, EventArgs e)
        {
            if (this.OpenFileTraceSettings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.textBoxFileName.Text = this.OpenFileTraceSettings.FileName;
            }
            // Runs even when the dialog is cancelled. A cancel keeps the previously picked name.
            this.SetStateApplyButton();
        }

        private void SetStateApplyButton()
        {
            // Enabled when the radio choice differs from the stored state, or in file mode once a
            // file is picked. For example, stored custom with the file radio checked and no file
            // picked leaves Apply disabled.
            this.buttonApply.Enabled = (this.traceLevel.IsDefault != this.radioButtonDefault.Checked || this.radioButtonFile.Checked && this.textBoxFileName.Text.Length > 0);
        }

        public override bool CanHide()
        {
            // A disabled Apply means nothing is pending, so the page hides without asking.
            // Answering No keeps the page open.
            if (!this.buttonApply.Enabled)
                return true;
            return MessageBox.Show(Resources.StringAskContinueWithoutApply, labelCaption.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public override void OnAccept()
        {
            try
            {
                string info = "";
                if (this.radioButtonDefault.Checked)
                {
                    this.traceLevel.ResetToDefault();
                    info = string.Format(Resources.StringInfoSetDefaultTraceLevel);
                }
                else
                {
                    if (string.IsNullOrEmpty(this.textBoxFileName.Text))
                    {
                        // Reaches the user through HandleException like any load failure.
                        throw new ApplicationException(Resources.StringErrorNoCustomTraceFile);
                    }

                    // The box is cleared only after Load returns. If Load throws, the name stays
                    // so the user can retry.
                    string name = this.traceLevel.Load(this.textBoxFileName.Text);
                    this.textBoxFileName.Text = "";

                    info = string.Format(Resources.StringInfoTraveLevelLoaded, name);
                }
                MessageBox.Show(info, labelCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Recomputes the state from traceLevel as it is after the change. Because the file
                // box was cleared, loading again needs a new file pick.
                this.SetStateApplyButton();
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

        /// <summary>
        /// Container for the designer's components. It is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog OpenFileTraceSettings;
        private System.Windows.Forms.RadioButton radioButtonDefault;
        private System.Windows.Forms.RadioButton radioButtonFile;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Button buttonFileOpen;
        private System.Windows.Forms.Panel panelFile;
        private System.Windows.Forms.Label labelCaption;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.GroupBox GroupBoxLevel;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.PictureBox pictureBoxFile;
            System.Windows.Forms.PictureBox pictureBoxDefault;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTraceLevel));
            this.panelFile = new System.Windows.Forms.Panel();
            this.buttonFileOpen = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonFile = new System.Windows.Forms.RadioButton();
            this.radioButtonDefault = new System.Windows.Forms.RadioButton();
            this.labelCaption = new System.Windows.Forms.Label();
            this.OpenFileTraceSettings = new System.Windows.Forms.OpenFileDialog();
            this.buttonApply = new System.Windows.Forms.Button();
            GroupBoxLevel = new System.Windows.Forms.GroupBox();
            label7 = new System.Windows.Forms.Label();
            pictureBoxFile = new System.Windows.Forms.PictureBox();
            pictureBoxDefault = new System.Windows.Forms.PictureBox();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            GroupBoxLevel.SuspendLayout();
            this.panelFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxDefault)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBoxLevel
            // 
            resources.ApplyResources(GroupBoxLevel, "GroupBoxLevel");
            GroupBoxLevel.Controls.Add(this.panelFile);
            GroupBoxLevel.Controls.Add(pictureBoxFile);
            GroupBoxLevel.Controls.Add(pictureBoxDefault);
            GroupBoxLevel.Controls.Add(label6);
            GroupBoxLevel.Controls.Add(label5);
            GroupBoxLevel.Controls.Add(this.radioButtonFile);
            GroupBoxLevel.Controls.Add(this.radioButtonDefault);
            GroupBoxLevel.Name = "GroupBoxLevel";
            GroupBoxLevel.TabStop = false;
            // 
            // panelFile
            // 
            resources.ApplyResources(this.panelFile, "panelFile");
            this.panelFile.Controls.Add(label7);
            this.panelFile.Controls.Add(this.buttonFileOpen);
            this.panelFile.Controls.Add(this.textBoxFileName);
            this.panelFile.Name = "panelFile";
            // 
            // label7
            // 
            label7.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // buttonFileOpen
            // 
            resources.ApplyResources(this.buttonFileOpen, "buttonFileOpen");
            this.buttonFileOpen.Image = global::TraceTool.Properties.Resources.FileOpen;
            this.buttonFileOpen.Name = "buttonFileOpen";
            this.buttonFileOpen.UseVisualStyleBackColor = true;
            this.buttonFileOpen.Click += new System.EventHandler(this.buttonFileOpen_Click);
            // 
            // textBoxFileName
            // 
            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            // 
            // pictureBoxFile
            // 
            pictureBoxFile.Image = global::TraceTool.Properties.Resources.TraceLevelFile;
            resources.ApplyResources(pictureBoxFile, "pictureBoxFile");
            pictureBoxFile.Name = "pictureBoxFile";
            pictureBoxFile.TabStop = false;
            // 
            // pictureBoxDefault
            // 
            pictureBoxDefault.Image = global::TraceTool.Properties.Resources.TraceLevelDefault;
            resources.ApplyResources(pictureBoxDefault, "pictureBoxDefault");
            pictureBoxDefault.Name = "pictureBoxDefault";
            pictureBoxDefault.TabStop = false;
            // 
            // label6
            // 
            label6.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label5
            // 
            label5.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // radioButtonFile
            // 
            resources.ApplyResources(this.radioButtonFile, "radioButtonFile");
            this.radioButtonFile.Name = "radioButtonFile";
            this.radioButtonFile.UseVisualStyleBackColor = true;
            this.radioButtonFile.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonDefault
            // 
            resources.ApplyResources(this.radioButtonDefault, "radioButtonDefault");
            this.radioButtonDefault.Name = "radioButtonDefault";
            this.radioButtonDefault.UseVisualStyleBackColor = true;
            this.radioButtonDefault.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // label1
            // 
            label1.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // labelCaption
            // 
            this.labelCaption.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // OpenFileTraceSettings
            // 
            resources.ApplyResources(this.OpenFileTraceSettings, "OpenFileTraceSettings");
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // UserControlTraceLevel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(GroupBoxLevel);
            this.Controls.Add(label1);
            this.Name = "UserControlTraceLevel";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.UserControlTraceLevel_Load);
            GroupBoxLevel.ResumeLayout(false);
            this.panelFile.ResumeLayout(false);
            this.panelFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxDefault)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
