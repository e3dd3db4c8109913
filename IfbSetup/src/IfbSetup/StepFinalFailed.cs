/*
 * Shown as the wizard's last page when processing fails. Each time it is shown, it locks the
 * wizard so that it can only be closed and sets the failure text. It also copies the report held
 * by the processing step into a read-only box, which Result then returns. It reaches that report
 * only through the step registered as "step_processing", so a step of that name and type must be
 * in the same wizard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Last step after a failed configuration: the failure notice and the report of the processing
    /// step with the error the configuration met.
    /// </summary>
    [Localizable(true)]
    public class StepFinalFailed : TSWizards.BaseExteriorStep
    {
        private Label label1;
        private TextBox textResult;

        public StepFinalFailed()
        {
            InitializeComponent();
            Name = "step_end_failed";
            StepTitle = Resources.step5_title;
            StepDescription = Resources.step5_description;
            NextStep = "";
            ShowStep += new TSWizards.ShowStepEventHandler(StepFinalFailed_ShowStep);
        }

        /// <summary>The configuration report of the processing step.</summary>
        public string Result
        {
            get { return textResult.Text; }
        }

        private void StepFinalFailed_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
        {
            // The configuration cannot be undone from here: the wizard can only be finished.
            Wizard.BackEnabled = false;
            Wizard.ShowCancelButton(false);
            Wizard.ControlBox = true;
            label1.Text = Resources.config_failure + "\r\n" + Resources.config_failure_info;
            // The report is read on every showing, not in the constructor, because the processing
            // step fills it only when it runs; the cast throws if the step of that name is of
            // another type.
            textResult.Text = ((StepProcessing)Wizard.GetStep("step_processing")).Result;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textResult = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.Description.Location = new System.Drawing.Point(20, 12);
            this.Description.Size = new System.Drawing.Size(440, 40);
            this.label1.Location = new System.Drawing.Point(20, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 60);
            this.textResult.Location = new System.Drawing.Point(20, 120);
            this.textResult.Multiline = true;
            this.textResult.Name = "textResult";
            this.textResult.ReadOnly = true;
            this.textResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textResult.Size = new System.Drawing.Size(440, 180);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.textResult });
            this.Name = "StepFinalFailed";
            this.ResumeLayout(false);
        }
    }
}
