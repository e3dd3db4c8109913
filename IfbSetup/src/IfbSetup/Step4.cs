/*
 * Summary page. Each time it is shown, it collects the values of the earlier pages and of shared
 * IfbSetupMain fields into a read-only text, which Summary hands out. The page only reads: it sets
 * no state on the other pages. Next leads to step_processing.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only: shows what the steps before collected; Next starts the configuration.
    /// </summary>
    [Localizable(true)]
    public class Step4 : TSWizards.BaseInteriorStep
    {
        private Label label1;
        private TextBox textSummary;

        public Step4()
        {
            InitializeComponent();
            Name = "step_summary";
            StepTitle = Resources.step4_title;
            StepDescription = Resources.step4_description;
            label1.Text = Resources.summary_explanation;
            NextStep = "step_processing";
            // The summary is rebuilt on every show rather than once, so a page changed after going
            // back shows its new value on return here.
            ShowStep += new TSWizards.ShowStepEventHandler(Step4_ShowStep);
        }

        /// <summary>The summary text, one "name: value" line per setting.</summary>
        public string Summary
        {
            get { return textSummary.Text; }
        }

        private void Step4_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
        {
            // Each lookup casts to the page's class, so a step registered under one of these names
            // with another type throws InvalidCastException here.
            StepSqlAgentAccount cAccount = (StepSqlAgentAccount)Wizard.GetStep("step_sqlacct");
            Step3 cRoot = (Step3)Wizard.GetStep("step_root");
            Step3a cNewRoot = (Step3a)Wizard.GetStep("step_new_root");
            StepDfsRootPath cRootPath = (StepDfsRootPath)Wizard.GetStep("step_dfspath");
            StepDbInstance cInstance = (StepDbInstance)Wizard.GetStep("step_db_instance");

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Resources.db_instance + ": " + IfbSetupMain.ms_sDbInstance + " / " + IfbSetupMain.ms_sDbName);
            sb.AppendLine(Resources.sql_agent_account + ": " + cAccount.GetAccount());
            sb.AppendLine(Resources.snapshotpath + ": " + IfbSetupMain.ms_sDistributionWorkingDir);
            // Only the branch chosen on step_root is listed. A new root shows its name and folder,
            // an existing root shows its path, so leftover input from the other branch never
            // appears.
            if (cRoot.CreateNewRoot)
            {
                sb.AppendLine(Resources.label_new_root + ": " + cNewRoot.GetNewDfsRoot());
                sb.AppendLine(Resources.dfs_root_share + ": " + cRootPath.DfsRootPath);
            }
            else
            {
                sb.AppendLine(Resources.dfs_root + ": " + cRoot.GetSelectedDfsRoot());
            }
            // The instance is read from the step_db_instance page, while the database comes from
            // IfbSetupMain.ms_sSubscriberDb; the two are joined as "instance / database".
            sb.AppendLine(Resources.backup_server + ": " + cInstance.GetInstance() + " / " + IfbSetupMain.ms_sSubscriberDb);
            textSummary.Text = sb.ToString();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textSummary = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 40);
            this.textSummary.Location = new System.Drawing.Point(20, 56);
            this.textSummary.Multiline = true;
            this.textSummary.Name = "textSummary";
            this.textSummary.ReadOnly = true;
            this.textSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textSummary.Size = new System.Drawing.Size(580, 220);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.textSummary });
            this.Name = "Step4";
            this.ResumeLayout(false);
        }
    }
}
