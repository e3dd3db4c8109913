/*
 * A wizard page that holds a multi-line text box for describing a problem. The field is public, so
 * other code can read the text typed in.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TraceTool.Classes;
using TraceTool.Forms.FormMainControls;
using TraceTool.Properties;

namespace TraceTool.Forms.FormWizardAddFilesControls
{
    public class UserControlProblemDescription : UserControlAddFilesWiz
    {
        private System.ComponentModel.IContainer components;

        public TextBox textBoxDescription;

        public UserControlProblemDescription()
        {
            this.InitializeComponent();
        }

        private void UserControlProblemDescription_Load(object sender, EventArgs e)
        {
            // On Windows versions with a major version of 6 or higher, the description box gets a
            // single-line border.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                this.textBoxDescription.BorderStyle = BorderStyle.FixedSingle;
            }
        }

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
            System.Windows.Forms.Label label1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProblemDescription));
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AcceptsReturn = true;
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            // 
            // UserControlProblemDescription
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(label1);
            this.Name = "UserControlProblemDescription";
            this.Load += new System.EventHandler(this.UserControlProblemDescription_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
