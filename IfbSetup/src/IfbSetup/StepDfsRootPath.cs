/*
 * Wizard page for the local folder of a new DFS root share, built on the InputPath page whose
 * label1, label2 and textBox1 it gives new texts. It adds its own error label and prefills the
 * folder from IfbSetupMain.ms_sDefaultDfsRootPath. On Next it checks the trimmed path through
 * ValidateFolderPath and keeps the user here when the check fails. Step4 reads the folder back
 * through DfsRootPath.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only, after a new DFS root was asked for: the local folder that is created and
    /// shared as the new root.
    /// </summary>
    [Localizable(true)]
    public class StepDfsRootPath : InputPath
    {
        private Label labelError;

        public StepDfsRootPath()
        {
            // The error label is created here rather than by the base page, so only this step has
            // it; it sits below the base controls at y 232.
            labelError = new Label();
            labelError.ForeColor = System.Drawing.Color.Red;
            labelError.Location = new System.Drawing.Point(20, 232);
            labelError.Name = "labelError";
            labelError.Size = new System.Drawing.Size(580, 40);
            Controls.Add(labelError);

            Name = "step_dfspath";
            StepTitle = Resources.step_dfspath_title;
            StepDescription = Resources.step_dfspath_description;
            label2.Text = Resources.dfs_root_path_explanation;
            label1.Text = Resources.dfs_root_share;
            textBox1.Text = IfbSetupMain.ms_sDefaultDfsRootPath;
            PreviousStep = "step_new_root";
            NextStep = "step_db_instance";
            ValidateStep += new CancelEventHandler(StepDfsRootPath_ValidateStep);
        }

        /// <summary>Folder of the new DFS root share.</summary>
        public string DfsRootPath
        {
            get { return textBox1.Text.Trim(); }
        }

        private void StepDfsRootPath_ValidateStep(object sender, CancelEventArgs e)
        {
            string sPath = DfsRootPath;
            // The short-circuit || means an empty path fails without calling ValidateFolderPath,
            // and the message then ends in "[]". Because sPath is passed by ref, the message shows
            // the path as it stands after that call.
            if (sPath.Length == 0 || !ValidateFolderPath(ref sPath))
            {
                labelError.Text = Resources.create_dir_err + " [" + sPath + "]";
                e.Cancel = true;
                return;
            }
            // Clears a message left by an earlier failed attempt.
            labelError.Text = "";
        }
    }
}
