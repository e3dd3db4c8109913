/*
 * Lets the user pick the distributor's snapshot folder, using the InputPath page's labels and text
 * box and adding a red error label below them. The box starts from the shared static
 * IfbSetupMain.ms_sDistributionWorkingDir. Only a path that passes validation is written back
 * there, and the step cannot be left until one does.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only: the snapshot folder of the distributor (its working directory). Starts with
    /// the working directory the distributor already has; the accepted path becomes
    /// IfbSetupMain.ms_sDistributionWorkingDir.
    /// </summary>
    [Localizable(true)]
    public class StepSnapshotPath : InputPath
    {
        private Label labelError;

        public StepSnapshotPath()
        {
            // Placed below the base page's controls; it stays empty until a validation fails and
            // is cleared again once a path is accepted.
            labelError = new Label();
            labelError.ForeColor = System.Drawing.Color.Red;
            labelError.Location = new System.Drawing.Point(20, 232);
            labelError.Name = "labelError";
            labelError.Size = new System.Drawing.Size(580, 40);
            Controls.Add(labelError);

            Name = "step_snapshotpath";
            StepTitle = Resources.step_snapshotpath_title;
            StepDescription = Resources.step_snapshotpath_description;
            label2.Text = Resources.snapshot_explanation;
            label1.Text = Resources.snapshotpath;
            textBox1.Text = IfbSetupMain.ms_sDistributionWorkingDir;
            PreviousStep = "step_sqlacct";
            NextStep = "step_root";
            ValidateStep += new CancelEventHandler(StepSnapshotPath_ValidateStep);
        }

        public string SnapshotPath
        {
            get { return textBox1.Text.Trim(); }
        }

        private void StepSnapshotPath_ValidateStep(object sender, CancelEventArgs e)
        {
            string sPath = SnapshotPath;
            // Empty input is refused before ValidateFolderPath runs; that call gets sPath by ref
            // and may change it, so the error text and the stored value show the path as it leaves
            // that call. A typed " C:\snap " is already trimmed to "C:\snap" by SnapshotPath.
            if (sPath.Length == 0 || !ValidateFolderPath(ref sPath))
            {
                labelError.Text = Resources.create_dir_err + " [" + sPath + "]";
                e.Cancel = true;
                return;
            }
            labelError.Text = "";
            IfbSetupMain.ms_sDistributionWorkingDir = sPath;
        }
    }
}
