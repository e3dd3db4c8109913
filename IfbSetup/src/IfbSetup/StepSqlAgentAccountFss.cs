/*
 * Standby-side page that asks only for the master's SQL Server Agent account, with no password,
 * and leads straight from the start step to processing. It reuses StepSqlAgentAccount.FillUsers
 * for the Browse list and starts from the same shared IfbSetupMain.ms_sSqlAgentAccount value.
 * Validation requires only a non-blank account, which is read through GetAccount.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Standby only: the account the master's SQL Server Agent runs under; it is made a
    /// sysadmin of this (standby) SQL Server so the merge agent can reach the subscriber.
    /// </summary>
    [Localizable(true)]
    public class StepSqlAgentAccountFss : TSWizards.BaseInteriorStep
    {
        private Label label1;
        private Label labelAccount;
        private ComboBox comboAccount;
        private Button buttonBrowse;
        private Label labelError;

        public StepSqlAgentAccountFss()
        {
            InitializeComponent();
            Name = "step_sqlacct_fss";
            StepTitle = Resources.step_sqlacct_title;
            StepDescription = Resources.step_sqlacct_fss_description;
            label1.Text = Resources.select_sql_agent_account_fss;
            labelAccount.Text = Resources.sql_agent_account_fss;
            buttonBrowse.Text = Resources.browse_user;
            comboAccount.Text = IfbSetupMain.ms_sSqlAgentAccount;
            PreviousStep = "step_start";
            NextStep = "step_processing";
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            ValidateStep += new CancelEventHandler(StepSqlAgentAccountFss_ValidateStep);
        }

        public string GetAccount()
        {
            // Trimmed, so an entry of only spaces counts as empty in validation.
            return comboAccount.Text.Trim();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            StepSqlAgentAccount.FillUsers(comboAccount, labelError);
        }

        private void StepSqlAgentAccountFss_ValidateStep(object sender, CancelEventArgs e)
        {
            // Cleared first so that a message from a failed browse or an earlier attempt does not
            // remain once the account is accepted.
            labelError.Text = "";
            if (GetAccount().Length == 0)
            {
                labelError.Text = Resources.select_account;
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelAccount = new System.Windows.Forms.Label();
            this.comboAccount = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 60);
            this.labelAccount.Location = new System.Drawing.Point(20, 80);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new System.Drawing.Size(400, 16);
            this.comboAccount.Location = new System.Drawing.Point(20, 98);
            this.comboAccount.Name = "comboAccount";
            this.comboAccount.Size = new System.Drawing.Size(420, 21);
            this.buttonBrowse.Location = new System.Drawing.Point(450, 97);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(150, 23);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(20, 132);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(580, 60);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.labelAccount, this.comboAccount,
                this.buttonBrowse, this.labelError });
            this.Name = "StepSqlAgentAccountFss";
            this.ResumeLayout(false);
        }
    }
}
