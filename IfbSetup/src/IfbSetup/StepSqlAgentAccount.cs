/*
 * Collects the Windows account and password for the master's SQL Server Agent and blocks leaving
 * the step until both are valid. The account box starts from the shared
 * IfbSetupMain.ms_sSqlAgentAccount. The Browse button fills it from the domain directory through
 * FillUsers, which the standby page reuses, and AccountFromUserEntry reduces each directory entry
 * to the bare account. Other steps read the result through GetAccount and GetPassword.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only: the Windows account (and its password) that SQL Server Agent, the snapshot
    /// job and the merge agent run under. Starts with the agent's current account.
    /// </summary>
    [Localizable(true)]
    public class StepSqlAgentAccount : TSWizards.BaseInteriorStep
    {
        private Label label1;
        private Label labelAccount;
        private ComboBox comboAccount;
        private Button buttonBrowse;
        private Label labelPassword;
        private TextBox textPassword;
        private Label labelRepeat;
        private TextBox textRepeat;
        private Label labelError;

        public StepSqlAgentAccount()
        {
            InitializeComponent();
            Name = "step_sqlacct";
            StepTitle = Resources.step_sqlacct_title;
            StepDescription = Resources.step_sqlacct_description;
            label1.Text = Resources.select_sql_agent_account;
            labelAccount.Text = Resources.sql_agent_account;
            buttonBrowse.Text = Resources.browse_user;
            labelPassword.Text = Resources.password;
            labelRepeat.Text = Resources.repeat_password;
            comboAccount.Text = IfbSetupMain.ms_sSqlAgentAccount;
            PreviousStep = "step_requirements";
            NextStep = "step_snapshotpath";
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            ValidateStep += new CancelEventHandler(StepSqlAgentAccount_ValidateStep);
        }

        /// <summary>The account as entered, e.g. "DOMAIN\user".</summary>
        public string GetAccount()
        {
            return comboAccount.Text.Trim();
        }

        public string GetPassword()
        {
            // Not trimmed, unlike the account, so spaces in a password are kept and compared
            // exactly as typed.
            return textPassword.Text;
        }

        /// <summary>
        /// The account of a directory user entry "Display Name (user@domain)": the part in the
        /// last parentheses; an entry without them is taken as it is.
        /// </summary>
        public static string AccountFromUserEntry(string a_sEntry)
        {
            // Uses the last '(' and the last ')' so a display name that itself holds parentheses
            // still yields the final part: "User (IT) (user@domain)" gives "user@domain". With no
            // '(', or with the last ')' before the last '(', the whole entry is returned trimmed;
            // a null entry throws.
            int iOpen = a_sEntry.LastIndexOf('(');
            int iClose = a_sEntry.LastIndexOf(')');
            if (iOpen < 0 || iClose < iOpen) return a_sEntry.Trim();
            return a_sEntry.Substring(iOpen + 1, iClose - iOpen - 1).Trim();
        }

        /// <summary>Fills the drop-down with the users of the domain directory.</summary>
        public static void FillUsers(ComboBox a_cCombo, Label a_cError)
        {
            // The search text is painted at once with Refresh because the directory query runs on
            // the UI thread, and the label would not otherwise redraw before the query ends.
            a_cError.Text = Resources.searching_users;
            a_cError.Refresh();
            try
            {
                ArrayList cUsers = new ArrayList();
                new CActiveDir().Users(cUsers);
                // The list is cleared only after the query returns, so a failing search keeps the
                // earlier items and shows the exception message in the error label instead.
                a_cCombo.Items.Clear();
                foreach (string sUser in cUsers) a_cCombo.Items.Add(AccountFromUserEntry(sUser));
                a_cError.Text = "";
                if (a_cCombo.Items.Count > 0) a_cCombo.DroppedDown = true;
            }
            catch (Exception e)
            {
                a_cError.Text = e.Message;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FillUsers(comboAccount, labelError);
        }

        /// <summary>An account and a password typed twice alike are needed to go on.</summary>
        private void StepSqlAgentAccount_ValidateStep(object sender, CancelEventArgs e)
        {
            labelError.Text = "";
            if (GetAccount().Length == 0)
            {
                labelError.Text = Resources.select_account;
                e.Cancel = true;
            }
            else if (textPassword.Text.Length == 0 || textPassword.Text != textRepeat.Text)
            {
                labelError.Text = Resources.enter_password;
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelAccount = new System.Windows.Forms.Label();
            this.comboAccount = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.labelRepeat = new System.Windows.Forms.Label();
            this.textRepeat = new System.Windows.Forms.TextBox();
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
            this.labelPassword.Location = new System.Drawing.Point(20, 132);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(400, 16);
            this.textPassword.Location = new System.Drawing.Point(20, 150);
            this.textPassword.Name = "textPassword";
            this.textPassword.PasswordChar = '*';
            this.textPassword.Size = new System.Drawing.Size(420, 20);
            this.labelRepeat.Location = new System.Drawing.Point(20, 180);
            this.labelRepeat.Name = "labelRepeat";
            this.labelRepeat.Size = new System.Drawing.Size(400, 16);
            this.textRepeat.Location = new System.Drawing.Point(20, 198);
            this.textRepeat.Name = "textRepeat";
            this.textRepeat.PasswordChar = '*';
            this.textRepeat.Size = new System.Drawing.Size(420, 20);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(20, 232);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(580, 60);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.labelAccount, this.comboAccount,
                this.buttonBrowse, this.labelPassword, this.textPassword, this.labelRepeat, this.textRepeat, this.labelError });
            this.Name = "StepSqlAgentAccount";
            this.ResumeLayout(false);
        }
    }
}
