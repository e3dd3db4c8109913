// Stands in for the TSWizards wizard library (not served): one page of a wizard. Written from the
// callers in IfbSetup (StepTitle, StepDescription, NextStep, PreviousStep, Description,
// Wizard, ShowStep, ValidateStep).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards
{
    public class BaseStep : UserControl
    {
        /// <summary>The step's description text, shown at the top of the page.</summary>
        protected Label Description;

        private string m_sStepTitle = "";
        private string m_sStepDescription = "";

        public BaseStep()
        {
            Description = new Label();
            Description.Name = "Description";
            Description.Location = new Point(20, 8);
            Description.Size = new Size(440, 30);
            Controls.Add(Description);
            Size = new Size(480, 300);
            NextStep = "";
            PreviousStep = "";
        }

        /// <summary>The wizard the step was added to; set by BaseWizard.AddStep.</summary>
        [Browsable(false)]
        public BaseWizard Wizard { get; internal set; }

        /// <summary>Name of the step that Next moves to; empty on the last step (Finish).</summary>
        public string NextStep { get; set; }

        /// <summary>Name of the step that Back moves to; empty means the step shown before.</summary>
        public string PreviousStep { get; set; }

        public string StepTitle
        {
            get { return m_sStepTitle; }
            set { m_sStepTitle = value ?? ""; if (Wizard != null && Wizard.CurrentStep == this) Wizard.UpdateHeader(); }
        }

        public string StepDescription
        {
            get { return m_sStepDescription; }
            set
            {
                m_sStepDescription = value ?? "";
                Description.Text = m_sStepDescription;
                if (Wizard != null && Wizard.CurrentStep == this) Wizard.UpdateHeader();
            }
        }

        /// <summary>Raised each time the step becomes the current one.</summary>
        public event ShowStepEventHandler ShowStep;

        /// <summary>Raised when Next is pressed; setting Cancel keeps the wizard on this step.</summary>
        public event CancelEventHandler ValidateStep;

        internal void RaiseShowStep(string sPreviousStep)
        {
            if (ShowStep != null) ShowStep(this, new ShowStepEventArgs(sPreviousStep));
        }

        internal bool RaiseValidateStep()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (ValidateStep != null) ValidateStep(this, e);
            return !e.Cancel;
        }
    }

    /// <summary>An inner page: the wizard shows its title and description in the top band.</summary>
    public class BaseInteriorStep : BaseStep
    {
        public BaseInteriorStep()
        {
            Description.Visible = false;
        }
    }

    /// <summary>A start or end page: shown beside the wizard's side bar image, with its own
    /// description label.</summary>
    public class BaseExteriorStep : BaseStep
    {
        public BaseExteriorStep()
        {
            Description.Font = new Font(Description.Font, FontStyle.Bold);
        }
    }
}
