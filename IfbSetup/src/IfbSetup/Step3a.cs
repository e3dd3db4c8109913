/*
 * Wizard page that asks for the name of the DFS root to create, prefilled with
 * IfbSetupMain.ms_sDefaultDfsRootName. Its only check is that the trimmed name is not empty.
 * GetNewDfsRoot reads the choice on the step_root page, so the name counts only when that page
 * asked for a new root; Step4 calls it for the summary.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only, when Step3 asked for a new DFS root: the name of the new root (and of its
    /// share).
    /// </summary>
    [Localizable(true)]
    public class Step3a : TSWizards.BaseInteriorStep
    {
        private Label label1;
        private Label labelRoot;
        private TextBox textRoot;
        private Label labelError;

        public Step3a()
        {
            InitializeComponent();
            Name = "step_new_root";
            StepTitle = Resources.step3a_title;
            StepDescription = Resources.step3a_description;
            label1.Text = Resources.dfs_new_root_explanation;
            labelRoot.Text = Resources.label_new_root;
            textRoot.Text = IfbSetupMain.ms_sDefaultDfsRootName;
            PreviousStep = "step_root";
            NextStep = "step_dfspath";
            ValidateStep += new CancelEventHandler(Step3a_ValidateStep);
        }

        /// <summary>
        /// Name of the DFS root to create; "" when Step3 chose an existing root.
        /// </summary>
        public string GetNewDfsRoot()
        {
            Step3 cStepRoot = (Step3)Wizard.GetStep("step_root");
            // Example: with the new-root option checked and the box holding " Files ", the result
            // is "Files". With an existing root chosen, the result is "" whatever the box holds.
            // The cast throws if step_root is not a Step3.
            return cStepRoot.CreateNewRoot ? textRoot.Text.Trim() : "";
        }

        private void Step3a_ValidateStep(object sender, CancelEventArgs e)
        {
            labelError.Text = "";
            // Whitespace-only input counts as empty, which matches the trim in GetNewDfsRoot.
            if (textRoot.Text.Trim().Length == 0)
            {
                labelError.Text = Resources.dfs_new_root_needed_explanation;
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelRoot = new System.Windows.Forms.Label();
            this.textRoot = new System.Windows.Forms.TextBox();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 60);
            this.labelRoot.Location = new System.Drawing.Point(20, 80);
            this.labelRoot.Name = "labelRoot";
            this.labelRoot.Size = new System.Drawing.Size(400, 16);
            this.textRoot.Location = new System.Drawing.Point(20, 98);
            this.textRoot.Name = "textRoot";
            this.textRoot.Size = new System.Drawing.Size(420, 20);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(20, 132);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(580, 60);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.labelRoot, this.textRoot, this.labelError });
            this.Name = "Step3a";
            this.ResumeLayout(false);
        }
    }
}
