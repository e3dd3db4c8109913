/*
 * Wizard page that chooses how the replicated folder reaches DFS: through an existing root, typed
 * in or picked from a directory search, or through a new root. The constructor preselects the
 * existing root when the shared IfbSetupMain.ms_sDfsRoot holds one, and the new-root option
 * otherwise. Validation decides the route: a new root leads to step_new_root, an existing root
 * skips straight to step_db_instance, and an empty choice keeps the user on this page. Later pages
 * read the choice back through CreateNewRoot and GetSelectedDfsRoot.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
    /// <summary>
    /// Master only: link the replicated folder into an existing DFS root of the domain, or create
    /// a new root (next steps "step_new_root" and "step_dfspath"). Starts with the root stored in
    /// the registry by an earlier run, if any.
    /// </summary>
    [Localizable(true)]
    public class Step3 : TSWizards.BaseInteriorStep
    {
        private Label label1;
        private RadioButton radioExisting;
        private ComboBox comboRoots;
        private Button buttonSearch;
        private RadioButton radioNew;
        private Label labelError;

        public Step3()
        {
            InitializeComponent();
            Name = "step_root";
            StepTitle = Resources.step3_title;
            StepDescription = Resources.step3_description;
            label1.Text = Resources.dfs_root_explanation;
            radioExisting.Text = Resources.step3_radio1;
            radioNew.Text = Resources.step3_radio2;
            buttonSearch.Text = Resources.select_dfs_root;
            if (IfbSetupMain.ms_sDfsRoot.Length > 0)
            {
                comboRoots.Text = IfbSetupMain.ms_sDfsRoot;
                radioExisting.Checked = true;
            }
            else
            {
                radioNew.Checked = true;
            }
            PreviousStep = "step_snapshotpath";
            // Default route, matching the new-root choice; Step3_ValidateStep overwrites it on
            // every Next.
            NextStep = "step_new_root";
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            ValidateStep += new CancelEventHandler(Step3_ValidateStep);
        }

        /// <summary>True when a new DFS root is to be created.</summary>
        public bool CreateNewRoot
        {
            get { return radioNew.Checked; }
        }

        /// <summary>The existing root chosen; "" when a new root is to be created.</summary>
        public string GetSelectedDfsRoot()
        {
            // With radioNew checked the combo text is ignored even if it is filled, so Step4 and
            // the validation see no existing root. Otherwise the trimmed combo text is returned.
            return CreateNewRoot ? "" : comboRoots.Text.Trim();
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            labelError.Text = Resources.searching_dfs_roots;
            // Refresh paints the searching message at once, because the search below runs on the
            // UI thread and blocks repainting until it returns.
            labelError.Refresh();
            try
            {
                ArrayList cRoots = new ArrayList();
                // The foreach below casts each entry found to string, so a non-string entry would
                // throw and land in the catch.
                new CActiveDir().DfsRoots(cRoots);
                comboRoots.Items.Clear();
                foreach (string sRoot in cRoots) comboRoots.Items.Add(sRoot);
                labelError.Text = "";
                // After a successful search, the existing-root option is selected so that the
                // listed roots become the active choice.
                radioExisting.Checked = true;
                if (comboRoots.Items.Count > 0) comboRoots.DroppedDown = true;
            }
            catch (Exception cE)
            {
                // A failed search is shown on the page instead of ending the wizard. The combo
                // keeps its old items if DfsRoots threw, because Clear had not run yet.
                labelError.Text = cE.Message;
            }
        }

        private void Step3_ValidateStep(object sender, CancelEventArgs e)
        {
            labelError.Text = "";
            if (CreateNewRoot)
            {
                // NextStep is reassigned every time, because an earlier Next with an existing root
                // may have left it at step_db_instance.
                NextStep = "step_new_root";
            }
            else if (GetSelectedDfsRoot().Length == 0)
            {
                labelError.Text = Resources.select_dfs_root;
                e.Cancel = true;
            }
            else
            {
                // This skips step_new_root and step_dfspath, which serve only a new root.
                NextStep = "step_db_instance";
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.radioExisting = new System.Windows.Forms.RadioButton();
            this.comboRoots = new System.Windows.Forms.ComboBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.radioNew = new System.Windows.Forms.RadioButton();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 60);
            this.radioExisting.Location = new System.Drawing.Point(20, 80);
            this.radioExisting.Name = "radioExisting";
            this.radioExisting.Size = new System.Drawing.Size(580, 20);
            this.comboRoots.Location = new System.Drawing.Point(40, 104);
            this.comboRoots.Name = "comboRoots";
            this.comboRoots.Size = new System.Drawing.Size(400, 21);
            this.buttonSearch.Location = new System.Drawing.Point(450, 103);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(150, 23);
            this.radioNew.Location = new System.Drawing.Point(20, 140);
            this.radioNew.Name = "radioNew";
            this.radioNew.Size = new System.Drawing.Size(580, 20);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(20, 180);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(580, 60);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.radioExisting, this.comboRoots,
                this.buttonSearch, this.radioNew, this.labelError });
            this.Name = "Step3";
            this.ResumeLayout(false);
        }
    }
}
