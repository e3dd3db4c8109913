/*
 * Wizard page that chooses the SQL Server instance on the standby server. The combo starts with
 * DefaultInstance, which prefers the value saved by an earlier accepted Next and otherwise
 * combines IfbSetupMain.ms_sStandbyServerName with this server's instance name. A directory search
 * can fill the combo with computer names that carry the same instance suffix. Validation requires
 * a non-empty instance and saves it in the registry under IfbSetupMain.ms_sRegPathRoot, so the
 * next run starts from it; Step4 reads it through GetInstance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;
using IpPbx.Win32;

namespace IfbSetup
{
    /// <summary>
    /// Master only: the SQL Server instance of the standby server that becomes the merge
    /// subscriber. Starts with the instance stored by an earlier run, else the standby server
    /// with this server's instance name. The accepted value is stored in the registry.
    /// </summary>
    [Localizable(true)]
    public class StepDbInstance : TSWizards.BaseInteriorStep
    {
        private Label label1;
        private Label labelBackup;
        private Label labelInstance;
        private ComboBox comboInstance;
        private Button buttonSelect;
        private Label labelError;

        public StepDbInstance()
        {
            InitializeComponent();
            Name = "step_db_instance";
            StepTitle = Resources.step_db_instance_title;
            StepDescription = Resources.step_db_instance_description;
            label1.Text = Resources.db_instance_explanation;
            labelBackup.Text = Resources.backup_server + " " + IfbSetupMain.ms_sStandbyServerName;
            labelInstance.Text = Resources.db_instance;
            buttonSelect.Text = Resources.select_server;
            comboInstance.Text = DefaultInstance();
            NextStep = "step_summary";
            buttonSelect.Click += new EventHandler(buttonSelect_Click);
            ValidateStep += new CancelEventHandler(StepDbInstance_ValidateStep);
        }

        /// <summary>Subscriber instance, e.g. "STANDBY\SQLEXPRESS" or "STANDBY".</summary>
        public string GetInstance()
        {
            return comboInstance.Text.Trim();
        }

        /// <summary>
        /// The registry value StandbyDbInstance, else the standby server plus this server's
        /// instance name ("." stands for the default instance and adds nothing).
        /// </summary>
        public static string DefaultInstance()
        {
            string sStored = null;
            try
            {
                // With no registry path known, the read is skipped and the computed default is
                // used.
                if (IfbSetupMain.ms_sRegPathRoot.Length > 0)
                    sStored = (string)Registry.LocalMachine.OpenSubKey(IfbSetupMain.ms_sRegPathRoot, false, RegistryTargetView.Only32Bit)
                        .GetValue(IfbSetupMain.ms_sRegistryKeyStandbyDbInstance);
            }
            catch (Exception) { }
            // Any exception while reading, including a failed cast of a non-string value, leaves
            // sStored null, so an empty or unreadable stored value falls back to the computed
            // default.
            if (!string.IsNullOrEmpty(sStored)) return sStored;

            // Example: standby STANDBY with instance SQLEXPRESS gives STANDBY\SQLEXPRESS, while
            // "." or an empty instance name gives just STANDBY.
            if (IfbSetupMain.ms_sDbPureInstanceName == "." || IfbSetupMain.ms_sDbPureInstanceName.Length == 0)
                return IfbSetupMain.ms_sStandbyServerName;
            return IfbSetupMain.ms_sStandbyServerName + "\\" + IfbSetupMain.ms_sDbPureInstanceName;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            labelError.Text = Resources.searching_computers;
            // The refresh paints the searching message before the blocking directory search runs
            // on the UI thread.
            labelError.Refresh();
            try
            {
                ArrayList cComputers = new ArrayList();
                new CActiveDir().Computers(cComputers);
                comboInstance.Items.Clear();
                // The suffix appended to every computer is a backslash plus the instance name, or
                // nothing for ".".
                string sInstance = (IfbSetupMain.ms_sDbPureInstanceName == ".") ? "" : "\\" + IfbSetupMain.ms_sDbPureInstanceName;
                foreach (string sComputer in cComputers)
                {
                    // entries read "NAME (dns.name)"
                    int iBlank = sComputer.IndexOf(' ');
                    // Only the part before the first blank is kept, so "PC7 (…)" with instance
                    // SQLEXPRESS becomes PC7\SQLEXPRESS. An entry with no blank, or with a blank
                    // at index 0, is kept whole.
                    comboInstance.Items.Add((iBlank > 0 ? sComputer.Substring(0, iBlank) : sComputer) + sInstance);
                }
                labelError.Text = "";
                if (comboInstance.Items.Count > 0) comboInstance.DroppedDown = true;
            }
            catch (Exception cE)
            {
                // A failed search is reported on the page and the wizard stays usable; the combo
                // text the user typed is kept.
                labelError.Text = cE.Message;
            }
        }

        private void StepDbInstance_ValidateStep(object sender, CancelEventArgs e)
        {
            labelError.Text = "";
            if (GetInstance().Length == 0)
            {
                labelError.Text = Resources.select_fss;
                e.Cancel = true;
                // Returning here also skips the registry write, so an empty value is never saved.
                return;
            }
            // Without a registry path the value is accepted but not saved.
            if (IfbSetupMain.ms_sRegPathRoot.Length == 0) return;
            try
            {
                // The accepted value is written where DefaultInstance reads it. A failed write is
                // swallowed, so it never blocks Next.
                Registry.LocalMachine.CreateSubKey(IfbSetupMain.ms_sRegPathRoot, Microsoft.Win32.RegistryKeyPermissionCheck.Default, RegistryTargetView.Only32Bit)
                    .SetValue(IfbSetupMain.ms_sRegistryKeyStandbyDbInstance, GetInstance());
            }
            catch (Exception) { }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelBackup = new System.Windows.Forms.Label();
            this.labelInstance = new System.Windows.Forms.Label();
            this.comboInstance = new System.Windows.Forms.ComboBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 60);
            this.labelBackup.Location = new System.Drawing.Point(20, 76);
            this.labelBackup.Name = "labelBackup";
            this.labelBackup.Size = new System.Drawing.Size(580, 16);
            this.labelInstance.Location = new System.Drawing.Point(20, 100);
            this.labelInstance.Name = "labelInstance";
            this.labelInstance.Size = new System.Drawing.Size(400, 16);
            this.comboInstance.Location = new System.Drawing.Point(20, 118);
            this.comboInstance.Name = "comboInstance";
            this.comboInstance.Size = new System.Drawing.Size(420, 21);
            this.buttonSelect.Location = new System.Drawing.Point(450, 117);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(150, 23);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(20, 152);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(580, 60);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.labelBackup, this.labelInstance,
                this.comboInstance, this.buttonSelect, this.labelError });
            this.Name = "StepDbInstance";
            this.ResumeLayout(false);
        }
    }
}
