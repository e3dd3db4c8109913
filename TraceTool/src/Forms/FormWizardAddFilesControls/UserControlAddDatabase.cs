/*
 * Checks on a background thread whether the admin database is configured, runs on this machine and
 * grants the current user admin access, and enables the backup checkbox only when all three hold.
 * OnShow starts the worker. DoWork stores a DatabaseAccess code in e.Result. RunWorkerCompleted
 * turns that code into UI state on the UI thread: the checkbox, the warning group box and its
 * text. It then sets initDone so the check runs once. The icon panel's paint handler reads the
 * worker's busy state, so its icon depends on whether the check is still running.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TraceTool.Classes;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using ZenmeDor.UpdateDACFx;

namespace TraceTool.Forms.FormWizardAddFilesControls
{
    public partial class UserControlAddDatabase : UserControlAddFilesWiz
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public UserControlAddDatabase()
        {
            InitializeComponent();
        }

        public override void OnShow()
        {
            //if this is the first showing of this page then run a backgroundworker to 
            //check for if there is access to teh database
            if (initDone || backgroundWorkerCheckDatabase.IsBusy)
            {
                // Skips when the check has already finished or is still running; calling
                // RunWorkerAsync on a busy worker would throw InvalidOperationException.
                return;
            }

            backgroundWorkerCheckDatabase.RunWorkerAsync();
        }

        /// <summary>
        /// Keep the icon alive by drawing it on panel invalidates
        /// </summary> 
        private void panelIcon_Paint(object sender, PaintEventArgs e)
        {
            // Shows the information icon while the check runs and the warning icon after it.
            if (backgroundWorkerCheckDatabase.IsBusy)
            {
                e.Graphics.DrawIcon(SystemIcons.Information, e.ClipRectangle);
                return;
            }
            e.Graphics.DrawIcon(SystemIcons.Warning, e.ClipRectangle);
        }

        private void backgroundWorkerCheckDatabase_DoWork(object sender, DoWorkEventArgs e)
        {
            // Preset so that an exception caught below still leaves a failure code in e.Result
            // after HandleException reports it.
            e.Result = DatabaseAccess.Exception;

            try
            {
                //get the configuration from the registry
                try
                {
                    // A SConfigException here means no database is configured; any other exception
                    // goes to the outer catch.
                    Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.AdminCDS);
                }
                catch (SConfigException)
                {
                    e.Result = DatabaseAccess.NoDatabaseConfigured;
                    return;
                }

                Setup dataAccessComponentSetup = new Setup();

                //check if database access is remote
                if (string.Compare(dataAccessComponentSetup.AdminCDSConnection.GetServerPropertyMachineName(), Environment.MachineName, true) != 0)
                {
                    // The server name is compared with the local machine name ignoring case; any
                    // difference counts as a remote database.
                    e.Result = DatabaseAccess.NoLocalDatabase;
                    return;
                }

                //check if this user has access
                if (!dataAccessComponentSetup.AdminCDSConnection.HasAdminAccess())
                {
                    e.Result = DatabaseAccess.NoDatabaseAccess;
                    return;
                }
                // Reached only when the configuration, locality and access checks all pass.
                e.Result = DatabaseAccess.Success;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void backgroundWorkerCheckDatabase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Every path through DoWork that returns normally leaves a DatabaseAccess value in
            // Result.
            DatabaseAccess r = (DatabaseAccess)e.Result;

            switch (r)
            {
                //we have access, enable the checkbox and hide the groupbox
                case DatabaseAccess.Success:
                    groupBoxNoDbAccess.Visible = false;
                    checkBoxBackupIpPbx.Enabled = true;
                    break;
                default:
                    groupBoxNoDbAccess.Visible = true;
                    checkBoxBackupIpPbx.Enabled = false;
                    // Unchecked as well as disabled, so a failed check cannot leave a backup
                    // selected.
                    checkBoxBackupIpPbx.Checked = false;

                    string sText = "";
                    switch (r)
                    {
                        case DatabaseAccess.NoDatabaseAccess:
                        // A failed check that threw shows the same text as missing access.
                        case DatabaseAccess.Exception:
                            sText = StringConfigParser.Replace(TraceTool.Properties.Resources.StringWarningDatabaseNoAccess);
                            break;
                        case DatabaseAccess.NoLocalDatabase:
                            sText = StringConfigParser.Replace(TraceTool.Properties.Resources.StringWarningDatabaseRemote);
                            break;
                        case DatabaseAccess.NoDatabaseConfigured:
                            sText = StringConfigParser.Replace(TraceTool.Properties.Resources.StringWarningDatabaseNotConfigured);
                            break;
                    }
                 
                    labelDatabaseWarning.Text = sText;  
                    break;
            }
            // Repaints the control; the worker is no longer busy, so panelIcon_Paint now draws the
            // warning icon.
            Refresh();
            // Set last, so OnShow skips the check on every later showing.
            initDone = true;
        }
    }
}
