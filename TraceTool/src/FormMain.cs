using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using TraceTool.Properties;
using TraceTool.Classes;
using TraceTool.Forms.FormMainControls;

namespace TraceTool
{
    /// <summary>
    /// Main window of the trace tool
    /// 1) Information
    /// 2) Trace level
    /// 3) Cleanup of trace files
    /// 4) Upload trace files
    /// 
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormMain()
        {
            //Init.
            InitializeComponent();

            //Event with Handler FormMain_Load
            Load += FormMain_Load;

        }

        /// <summary>
        /// FormMain_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // In the designer Load also runs, so return before server configuration and files are
            // read.
            if (DesignMode)
                return;

            // Below 24 bits per pixel the background image is dropped and the plain back color
            // shows instead.
            if (SystemInformationEx.GetColorDepthInt() < 24)
                BackgroundImage = null;

            IpPbxConfiguration cConfig = new IpPbxConfiguration(Settings.Default.OemName);
            // Zero or less means no traced application is installed, so only the upload page stays
            // usable.
            if (cConfig.InstalledTraceApplication <= 0)
            {
                toolStripButtonInfo.Enabled = false;
                toolStripButtonTraceLevel.Enabled = false;
                toolStripButtonCleanUp.Enabled = false;

                SelectUserControl(toolStripButtonUpload, userControlUpload);
                // Without a traced application the upload page must not offer its default files.
                userControlUpload.DisableAddDefaultFiles();
            }
            else
            {
                SelectUserControl(toolStripButtonInfo, userControlInfo);
            }

            bool visible = true;
            var currentCleanUp = new AutoCleanUp();
            if (!currentCleanUp.IsSchedulerInstalled())
            {
                visible = false;
                toolStripButtonCleanUp.Enabled = false;
            }
            else
            {
                // The hint shows only when a scheduler is installed and a limit other than
                // Unlimited is set.
                visible = (currentCleanUp.LimitSchema != TraceToolSettings.CleanUpLimit.Unlimited);
            }

            toolStripStatusLabelCleanupWarning.Visible = visible;

            Text = StringConfigParser.Replace(Text);
            StringConfigParser.ReplaceControlText(Controls);


            // Tool strip items are not in Controls, so their tooltips are replaced here
            // separately.
            foreach (ToolStripItem tsi in toolStripMainForm.Items)
            {
                if (!String.IsNullOrEmpty(tsi.ToolTipText))
                {
                    tsi.ToolTipText = StringConfigParser.Replace(tsi.ToolTipText);
                }
            }

            var thisAssemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            //remove extension
            var extLength = System.IO.Path.GetExtension(thisAssemblyPath).Length;
            // For "C:\Tools\TraceTool.exe" the extension length is 4, giving "C:\Tools\TraceTool"
            // + ".ico".
            int validPathLength = thisAssemblyPath.Length - extLength;

            //add ico
            string iconPath = thisAssemblyPath.Substring(0, validPathLength) + ".ico";

            // The icon file is optional; without it the form keeps its resource icon.
            if (System.IO.File.Exists((iconPath)))
            {
                Icon = new Icon(iconPath);
            }
        }

        /// <summary>
        /// FormMain_FormClosing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (userControlActive != null)
            {
                // The active page can veto closing, for example when it refuses to be hidden.
                e.Cancel = !userControlActive.CanHide();
            }

            //Delete Files from Temporary Directory
            if (!e.Cancel)
            {
                // Temporary files are deleted only when the close actually goes ahead.
                userControlUpload.DeleteTemporaryFiles();
            }
        }

        /// <summary>
        /// toolStripButtonInfo_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonInfo_Click(object sender, EventArgs e)
        {
            // These handlers cast sender, so they must only be wired to ToolStripButtons.
            SelectUserControl((ToolStripButton)sender, userControlInfo);
        }

        /// <summary>
        /// toolStripButtonTraceLevel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonTraceLevel_Click(object sender, EventArgs e)
        {
            SelectUserControl((ToolStripButton)sender, userControlTraceLevel);
        }

        /// <summary>
        /// toolStripButtonCleanUp_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonCleanUp_Click(object sender, EventArgs e)
        {
            SelectUserControl((ToolStripButton)sender, userControlCleanUp);
        }

        /// <summary>
        /// toolStripButtonUpload_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonUpload_Click(object sender, EventArgs e)
        {
            SelectUserControl((ToolStripButton)sender, userControlUpload);
        }

        /// <summary>
        /// Hides the last visible UserControl and its button and shows the selected one.
        /// </summary>
        /// <param name="toolStripButtonSelected">ToolStripButton to be selected</param>
        /// <param name="userControlSelected">UserControl to be selected </param>
        private void SelectUserControl(ToolStripButton toolStripButtonSelected, UserControlTraceTool userControlSelected)
        {
            //Nur Ausfuehren, wenn ausgewaehltes Control nicht dem dem aktuellen entspricht
            if (userControlActive != null && toolStripButtonActive != null)
            {
                // Reselecting the current page does nothing, so OnHide and OnShow are not called
                // again.
                if (userControlActive.Equals(userControlSelected))
                    return;

                // If the active page refuses to hide, the switch is dropped and the old button
                // stays checked.
                if (!userControlActive.CanHide())
                    return;

                //Hide old Control
                userControlActive.Hide();

                //Deselect old Button
                toolStripButtonActive.Checked = false;

                userControlActive.OnHide();
            }

            //Show new UserControl
            userControlSelected.Show();

            //Select new Button
            toolStripButtonSelected.Checked = true;

            // The active fields are set before OnShow, so the new page already counts as active
            // while OnShow runs.
            userControlActive = userControlSelected;
            toolStripButtonActive = toolStripButtonSelected;

            userControlSelected.OnShow();

        }

        /// <summary>
        /// buttonAccept_Click, accepts all in the tracetool, to return to startview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAccept_Click(object sender, EventArgs e)
        {
            // Accept applies only to the page currently shown.
            if (userControlActive != null)
            {
                userControlActive.OnAccept();
            }
        }

        /// <summary>
        /// UpdateAutoUpdateMessage
        /// </summary>
        private void UpdateAutoUpdateMessage()
        {
            var currentCleanUp = new TraceTool.Classes.AutoCleanUp();
            var visible = currentCleanUp.IsSchedulerInstalled();


            if (visible)
            {
                visible = (currentCleanUp.LimitSchema != TraceToolSettings.CleanUpLimit.Unlimited);
            }

            toolStripStatusLabelCleanupWarning.Enabled = visible;
        }
    }
}
