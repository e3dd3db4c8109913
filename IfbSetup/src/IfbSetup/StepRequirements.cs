/*
 * An information page on the master path with no input and no validation: the constructor fills
 * its one label with the requirements text and places it between the start step and the SQL agent
 * account step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only: lists what must be in place before the replication is set up.
    /// </summary>
    [Localizable(true)]
    public class StepRequirements : TSWizards.BaseInteriorStep
    {
        private Label label1;

        public StepRequirements()
        {
            InitializeComponent();
            Name = "step_requirements";
            StepTitle = Resources.step_requirements_title;
            StepDescription = Resources.step_requirements_description;
            label1.Text = Resources.requirements;
            PreviousStep = "step_start";
            NextStep = "step_sqlacct";
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 240);
            this.Controls.Add(this.label1);
            this.Name = "StepRequirements";
            this.ResumeLayout(false);
        }
    }
}
