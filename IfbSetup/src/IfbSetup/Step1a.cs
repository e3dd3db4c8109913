using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Shown when the wizard does not run under a domain administrator account: it tells the user
    /// to start the setup again under such an account. The wizard ends here.
    /// </summary>
    [Localizable(true)]
    public class Step1a : TSWizards.BaseExteriorStep
    {
        private Label label1;

        public Step1a()
        {
            InitializeComponent();
            Name = "step_new_account";
            StepTitle = Resources.step1a_title;
            StepDescription = Resources.step1a_description;
            label1.Text = Resources.domain_admin_acc_needed;
            PreviousStep = "step_start";
            NextStep = "";
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.Description.Location = new System.Drawing.Point(20, 12);
            this.Description.Size = new System.Drawing.Size(440, 40);
            this.label1.Location = new System.Drawing.Point(20, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 160);
            this.Controls.Add(this.label1);
            this.Name = "Step1a";
            this.ResumeLayout(false);
        }
    }
}
