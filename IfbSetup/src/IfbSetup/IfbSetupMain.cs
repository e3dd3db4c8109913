/*
 * Runs a setup wizard that first checks whether this machine can host it, then hands control to a
 * series of wizard steps. Main sets the working directory to the executable folder and runs the
 * form. The constructor picks the UI culture and loads the side bar images. It then opens the
 * configured production database, checks SQL Server version and bitness, and reads the master or
 * standby role, standby server name and DFS root from the registry. It also resolves the SQL agent
 * service account. Any check that rules out this run shows a message, sets ms_bDoNotStart and
 * returns early, sometimes after starting IfbSetup32.exe instead. The results are kept in public
 * static fields, and the steps are registered only later, in the LoadSteps handler.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TSWizards;
using IfbSetup.Properties;
using System.Security.AccessControl;
using System.Diagnostics;
using SWConfigDataSharedLib.Config;
using IpPbx.Win32;
using System.Resources;

namespace IfbSetup
{
    [Localizable(true)]
    public class IfbSetupMain : BaseWizard
    {
        #region Constants

        /// <summary>
        /// Default name and local folder for a DFS root share.
        /// </summary>
        public static string ms_sDefaultDfsRootName = "DFS_ROOT";
        public static string ms_sDefaultDfsRootPath = @"C:\DfsRootShare";
        /// <summary>
        /// Windows service names; ms_sSqlAgentService is replaced in the constructor by the name
        /// that matches the configured instance.
        /// </summary>
        public static string ms_sSqlServerService = "MSSQLSERVER";
        public static string ms_sSqlAgentService = "SQLSERVERAGENT";
        public static string ms_sDFService = "Dfs";
        public static string ms_sNtFrs = "NtFrs";
        public static string ms_sSqlBrowserService = "SQLBrowser";
        /// <summary>
        /// Value names under ms_sRegPathRoot; the constructor reads StandbyServer and StandbyType
        /// and may write StandbyServer back.
        /// </summary>
        public static string ms_sRegistryKeyStandbyServer = "StandbyServer";
        public static string ms_sRegistryKeyStandbyType = "StandbyType";
        public static string ms_sRegistryKeyStandbyDbInstance = "StandbyDbInstance";

        /// <summary>
        /// Distribution database name, passed to GetDistributionWorkingDir to locate its working
        /// folder.
        /// </summary>
        public static string ms_sDistributionDb = "ippbx_distr_db";
        /// <summary>
        /// Filled by GetCurrentDatabaseConfiguration; an empty value ends startup, and
        /// ms_sSubscriberDb is copied from it once the checks pass.
        /// </summary>
        public static string ms_sDbName = "";
        public static string ms_sSubscriberDb = "";
        public static string ms_sMergePublication = "ippbx_merge_publ";
        public static string[] ms_asNotReplicatedTables = new string[] { "NotReplicated", "ChangeNotificationSubscriptions", "dtproperties" };
        public static string[] ms_asIdentityRangeManaged = new string[] { "IdentityRangeManaged" };
        public static string ms_sDistributionWorkingDir = "";
        public static string ms_sDbInstance = "";
        public static string ms_sDbPureInstanceName = "";
        /// <summary>
        /// Set from the StandbyType role: true for MASTER, false for STANDBY.
        /// </summary>
        public static bool ms_bMasterInstallation = true;
        public static string ms_sDfsRoot = "";
        private static System.Version ms_cVersionSql2005SP1 = new System.Version("9.00.2047.00");
        private static System.Version ms_cVersionSql2005Any = new System.Version("9.00.0000.00");
        /// <summary>
        /// Created in the constructor and must be set before GetSqlServerVersion is called, which
        /// reads through it.
        /// </summary>
        public static SDBConnection ms_cProductionDBConnection;
        public static string ms_sSqlAgentAccount = "";

        public static string ms_sCulture = "";
        /// <summary>
        /// Becomes true when a RESTARTED argument is passed, matched case-insensitively.
        /// </summary>
        public bool m_bRestarted = false;
        /// <summary>
        /// Set instead of throwing when startup must stop; the constructor returns right after
        /// setting it in most paths.
        /// </summary>
        public static bool ms_bDoNotStart = false;
        /// <summary>
        /// Fallback heading for Main's error box, replaced by the localized resource once the
        /// constructor reaches that point.
        /// </summary>
        public static string ms_sUnhandledError = "Error";

        public static bool ms_bIsDomainAdminAccount = false;
        public static bool ms_bDisableDbReplication = false;

        /// <summary>
        /// Built in the constructor from the OEM name in Settings; all registry reads and writes
        /// here go through this path.
        /// </summary>
        public static string ms_sRegPathRoot = "";
        public static string ms_sStandbyServerName = "";
        #endregion Constants

        /// <summary>
        /// Assigned early in the constructor, before any check can stop startup, so it is set even
        /// when ms_bDoNotStart ends up true.
        /// </summary>
        public static IfbSetupMain ms_cInstance;

        /// <summary>
        /// a_sCulture must not be null; the constructor only passes values it has already turned
        /// from null into an empty string.
        /// </summary>
        public static void SetCulture(string a_sCulture)
        {
            // An empty culture keeps the system default; an invalid name is swallowed for the same
            // result.
            if (a_sCulture.Length == 0) return;
            try
            {
                System.Globalization.CultureInfo cCulture = new
                   System.Globalization.CultureInfo(a_sCulture);
                // Only lookups through the generated Resources class change language; the thread
                // culture is left as it is.
                Resources.Culture = cCulture;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Trace switch named Main with default level 3.
        /// </summary>
        private SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(new System.Diagnostics.TraceSwitch("Main", "Main", "3"), typeof(IfbSetupMain), true);

        public IfbSetupMain(string[] args)
        {
            try
            {
                ClassTrace.Trace("IfbSetupMain", "(...)");

                // Needed for sql native client to determine unicode/ascii
                AppDomain.CurrentDomain.SetupInformation.ConfigurationFile = "IfbSetup.exe.config";

                Version cSQLVersion = null;

                // Trace configuration reload is set up before the first version line is written.
                SWConfigDataSharedLib.Tracing.STrace.InitConfigFileReloader();
                // Logs the assembly version and the file version of the executable.
                ClassTrace.Trace(string.Format("IfbSetup: PV:{0} FV:{1}\n", typeof(IfbSetupMain).Assembly.GetName().Version.ToString(), System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(IfbSetupMain).Assembly.Location).FileVersion));
                // Pointer size tells a 32-bit process (4) from a 64-bit one (8); the same test
                // later decides whether to relaunch IfbSetup32.exe.
                if (IntPtr.Size == 4) ClassTrace.Trace("IfbSetupMain", "x86");
                if (IntPtr.Size == 8) ClassTrace.Trace("IfbSetupMain", "x64");
                ClassTrace.Trace("IfbSetupMain", AppDomain.CurrentDomain.FriendlyName);

                ms_cInstance = this;
                // The localized error heading is taken only when the resource exists.
                string sRes = Resources.unhandled_error;
                if (sRes != null) ms_sUnhandledError = sRes;

                // A missing or failing Culture setting gives an empty culture, which SetCulture
                // treats as keep the default.
                Settings cCfg = new Settings();
                try
                {
                    ms_sCulture = cCfg.Culture;
                    if (ms_sCulture == null) ms_sCulture = "";
                }
                catch (Exception)
                {
                    ms_sCulture = "";
                }
                // For example LANG=de-DE gives de-DE from Substring(5); ToUpper is used only for
                // the prefix test, so the value keeps its case.
                foreach (string sArg in args)
                {
                    // A LANG= argument overrides the configured culture; with several, the last
                    // one wins.
                    if (sArg.ToUpper().StartsWith("LANG=")) ms_sCulture = sArg.Substring(5);
                }
                SetCulture(ms_sCulture);

                // load side bar picture from resources
                ResourceReader rr = new ResourceReader("oem.resources");
                // oem.resources is opened by relative name, which relies on Main having set the
                // working directory.
                ResourceSet rs = new ResourceSet(rr);
                SideBarImage = (Image)rs.GetObject("W97_Watermark");
                wizardTop.BackgroundImage = (Image)rs.GetObject("W97_Header");
                
                // Steps are not created here; they are only added when LoadSteps fires.
                InitializeComponent();
                // check for 'resume after reboot'
                foreach (string sArg in args)
                    if (sArg.ToUpper() == "RESTARTED") m_bRestarted = true;

                AllowClose = AllowClose.Ask;
                Controls.AddRange(new System.Windows.Forms.Control[] { panelStep, wizardTop });
                Name = "IFB Setup";
                // Must match a key passed to AddStep in IfbSetupMain_LoadSteps.
                FirstStepName = "step_start";
                // steps are added in the 'LoadSteps' Event:
                LoadSteps += new EventHandler(IfbSetupMain_LoadSteps);
                Text = Resources.wizard_title;
                try
                {
                    ClassTrace.TraceInfo("IfbSetupMain", "Retrieving Database");
                    // Both out values may come back empty; this is checked after the try block.
                    Config.GetCurrentDatabaseConfiguration(out ms_sDbInstance, out ms_sDbName);

                    ms_cProductionDBConnection = new SDBConnection(ms_sDbInstance, ms_sDbName);
                    try
                    {
                        string sError;
                        // A failed test becomes an exception so the catch below handles it the
                        // same way as a failed version query.
                        if (!ms_cProductionDBConnection.TestConnection(false, out sError))
                        {
                            throw new Exception(sError);
                        }
                        cSQLVersion = GetSqlServerVersion();
                    }
                    catch (Exception)
                    {
                        // try x32 native client
                        if (IntPtr.Size == 8)
                        {
                            // try again in x32
                            ClassTrace.Trace("IfbSetupMain", "Cannot connect to SQL Server, restarting IfbSetup in x86 because database server my be x32");
                            // On a 64-bit run a failed connection hands over to the 32-bit
                            // executable with the same language; this instance must not show its
                            // wizard.
                            Process.Start("IfbSetup32.exe", "LANG=" + ms_sCulture);
                            ms_bDoNotStart = true;
                            // Returning here exits the constructor, so every later check and the
                            // registry reads are skipped for this instance.
                            return;
                        }
                        else
                        {
                            // On 32-bit the error goes to the outer catch, which shows
                            // no_db_access.
                            throw;
                        }
                    }
                    ClassTrace.TraceInfo("IfbSetupMain", "SQL Server Product Version: {0}", cSQLVersion);

                    // Named instances look like server\name or server/name; anything else is
                    // treated as the default instance ".".
                    if (ms_sDbInstance.Contains("\\"))
                    {
                        // For example SRV\INST gives INST; only the text after the first separator
                        // is kept.
                        ms_sDbPureInstanceName = ms_sDbInstance.Substring(ms_sDbInstance.IndexOf('\\') + 1);
                    }
                    else if (ms_sDbInstance.Contains("/"))
                    {
                        ms_sDbPureInstanceName = ms_sDbInstance.Substring(ms_sDbInstance.IndexOf('/') + 1);
                    }
                    else
                    {
                        // Both values become "." so the agent service name below resolves to the
                        // default instance.
                        ms_sDbInstance = ".";
                        ms_sDbPureInstanceName = ".";
                    }
                }
                catch (Exception cE)
                {
                    // Startup is not stopped here; control falls through to the empty name check
                    // and then the ms_bDoNotStart test.
                    ClassTrace.TraceError("IfbSetupMain", "Cannot read configured connection: {0}", cE.Message);
                    string sMsg = Resources.no_db_access;
                    System.Windows.Forms.MessageBox.Show(sMsg, Resources.wizard_title);
                    ms_bDoNotStart = true;
                }
                ClassTrace.TraceInfo("IfbSetupMain", "Instance: {0}, Pure Instance: {1}, Database: {2}", ms_sDbInstance, ms_sDbPureInstanceName, ms_sDbName);
                // Reached also after a connection failure caught above, so an empty name or
                // instance ends startup here.
                if (ms_sDbInstance == "" || ms_sDbName == "")
                {
                    string sMsg = Resources.no_db_installed;
                    System.Windows.Forms.MessageBox.Show(sMsg, Resources.wizard_title);
                    ms_bDoNotStart = true;
                    return;
                }
                // Stops when the catch above failed but both names were still non-empty.
                if (ms_bDoNotStart) return;
                if (IntPtr.Size == 8)
                {
                    CDatabaseConfig cConfig = new CDatabaseConfig();
                    // Defaults to the 32-bit view, so a SQL Server 2000 instance, which skips the
                    // lookup, always causes a restart in 32-bit mode.
                    RegistryTargetView eView = RegistryTargetView.Only32Bit;
                    bool bSkip = false;
                    if (cSQLVersion.Major == 8)
                    {
                        // SQL2000 only exists in x86
                        bSkip = true;
                    }
                    if (!bSkip)
                    {
                        // The lookup overwrites eView; only a result other than Only32Bit lets the
                        // 64-bit process continue.
                        string sDbInternalInstance = cConfig.GetInternalInstanceName(ms_sDbPureInstanceName, out eView);
                    }
                    else
                    {
                        ClassTrace.TraceInfo("IfbSetupMain", "Found SQL Server 2000 instance");
                    }
                    if (eView == RegistryTargetView.Only32Bit)
                    {
                        ClassTrace.Trace("IfbSetupMain", "Restarting IfbSetup in x86 because database server is x32");
                        Process.Start("IfbSetup32.exe", "LANG=" + ms_sCulture);
                        ms_bDoNotStart = true;
                        return;
                    }
                }
                ProcessStartInfo cProcess = new ProcessStartInfo();

                // On 64-bit, a 2005 build older than 9.00.2047 is refused; 9.00.2047 itself and
                // 2000 builds pass.
                if (
                    (IntPtr.Size == 8) &&
                    (cSQLVersion < ms_cVersionSql2005SP1) &&
                    (cSQLVersion > ms_cVersionSql2005Any))
                {
                    // For example a 64-bit run against 9.0.1399.0 lands here, while 8.0.2039.0 and
                    // 9.0.3042.0 pass.
                    string sMsg = Resources.wrong_SQL2005;
                    System.Windows.Forms.MessageBox.Show(this, sMsg, Resources.wizard_title);
                    ms_bDoNotStart = true;
                    return;
                }

                // The production database doubles as the subscriber database name.
                ms_sSubscriberDb = ms_sDbName;

                ClassTrace.TraceVerbose("IfbSetupMain", "RetrievingDistributionWorkingDir");
                // retrieve some database informations
                DBConfigSQL cDbConfigSql = new DBConfigSQL();
                // Queried on the configured instance for the distribution database named above.
                ms_sDistributionWorkingDir = cDbConfigSql.GetDistributionWorkingDir(ms_sDistributionDb, ms_sDbInstance);
                ClassTrace.TraceInfo("IfbSetupMain", "SQLVersion >= 11, DistributionWorkingDir={0}", ms_sDistributionWorkingDir);
                
                // For an OEMName of Vendor the path is
                // SOFTWARE\Vendor\IpPbxSrv\CurrentVersion\Options, read in the 32-bit registry
                // view.
                ms_sRegPathRoot = "SOFTWARE\\"+cCfg.OEMName+@"\IpPbxSrv\CurrentVersion\Options";
                string sInstallType = null;
                try
                {
                    // Any exception during the read, such as a missing key, leaves the role null,
                    // and it then becomes an empty string.
                    sInstallType = (string)Registry.LocalMachine.OpenSubKey(ms_sRegPathRoot, false, RegistryTargetView.Only32Bit)
                        .GetValue(ms_sRegistryKeyStandbyType);
                }
                catch (Exception) { }
                if (sInstallType == null) sInstallType = "";
                // The role value is compared case-insensitively; any value other than MASTER or
                // STANDBY blocks startup.
                if (sInstallType.ToUpper() == "MASTER")
                {
                    ms_bMasterInstallation = true;
                }
                else if (sInstallType.ToUpper() == "STANDBY")
                {
                    ms_bMasterInstallation = false;
                }
                else
                {
                    // neither master nor standby -> cannot run
                    sInstallType = "";
                }
                
                ClassTrace.TraceInfo("IfbSetupMain", "sInstallType = {0}", sInstallType);
                try
                {
                    // Read the same way as the role; a missing value becomes an empty string
                    // below.
                    ms_sStandbyServerName = (string)Registry.LocalMachine.OpenSubKey(ms_sRegPathRoot, false, RegistryTargetView.Only32Bit)
                        .GetValue(ms_sRegistryKeyStandbyServer);
                }
                catch (Exception) { }
                if (ms_sStandbyServerName == null) ms_sStandbyServerName = "";

                
                // A master needs a standby server name; a standby does not.
                if ((sInstallType == "") ||
                       (sInstallType.ToUpper() == "MASTER") && (ms_sStandbyServerName == ""))
                {
                    string sMsg = Resources.not_installed;
                    System.Windows.Forms.MessageBox.Show(sMsg, Resources.wizard_title);
                    ms_bDoNotStart = true;
                    return;
                }
                // truncate domain name
                if ((sInstallType.ToUpper() == "MASTER") && ms_sStandbyServerName.Contains("."))
                {
                    // Keeps only the host part, so srv2.corp.local becomes srv2; a name that
                    // starts with a dot becomes empty and is refused.
                    ms_sStandbyServerName = ms_sStandbyServerName.Remove(ms_sStandbyServerName.IndexOf('.'));
                    if (ms_sStandbyServerName == "")
                    {
                        string sMsg = Resources.not_installed;
                        System.Windows.Forms.MessageBox.Show(sMsg, Resources.wizard_title);
                        ms_bDoNotStart = true;
                        return;
                    }
                    // Underscores become hyphens, so stand_by becomes stand-by.
                    ms_sStandbyServerName = ms_sStandbyServerName.Replace('_', '-');

                    try
                    {
                        // Stores the shortened name back; a failed write is ignored and the
                        // shortened name is still used in memory.
                        Registry.LocalMachine.CreateSubKey(ms_sRegPathRoot, Microsoft.Win32.RegistryKeyPermissionCheck.Default, RegistryTargetView.Only32Bit)
                            .SetValue(ms_sRegistryKeyStandbyServer, ms_sStandbyServerName);
                    }
                    catch (Exception) { }
                }

                try
                {
                    // Optional DfsRoot value; a missing key or value leaves an empty string.
                    ms_sDfsRoot = (string)Registry.LocalMachine.OpenSubKey(ms_sRegPathRoot, false, RegistryTargetView.Only32Bit).GetValue("DfsRoot");
                }
                catch (Exception) { }
                if (ms_sDfsRoot == null)
                {
                    ms_sDfsRoot = "";
                }

                bool bLoginSystem = false;
                ClassTrace.TraceVerbose("IfbSetupMain", "RerievingServiceConfig");
                // The default instance uses the plain agent service name; a named one uses
                // SQLAgent$ plus the instance name.
                if (ms_sDbPureInstanceName == ".")
                {
                    ms_sSqlAgentService = "SQLSERVERAGENT";

                }
                else
                {
                    ms_sSqlAgentService = "SQLAgent$" + ms_sDbPureInstanceName;
                }
                // Fills ms_sSqlAgentAccount with the account the agent service runs under;
                // bLoginSystem stays local.
                ServiceHandler.GetServiceConfig(ms_sSqlAgentService, ref ms_sSqlAgentAccount, ref bLoginSystem);

                ClassTrace.TraceInfo("IfbSetupMain", "Done");
            }
            catch (Exception e)
            {
                // Logs the exception, then rethrows so Main shows the abort message.
                ClassTrace.TraceException(e, true);
                throw;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; everything else is left to the base
            // wizard.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region "Initialize Component"
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion // "Initialize Component"

        #endregion

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();

                // The working directory is taken from the entry assembly's location.
                string sLocation = Assembly.GetEntryAssembly().Location;
                // The working directory is set to the executable folder so oem.resources and
                // IfbSetup32.exe resolve relative to it.
                sLocation = System.IO.Path.GetDirectoryName(sLocation);
                System.Environment.CurrentDirectory = sLocation;
                // The form is shown even when the constructor set ms_bDoNotStart; Main does not
                // test the flag.
                System.Windows.Forms.Application.Run(new IfbSetupMain(args));
            }
            catch (Exception e)
            {
                // Exceptions from construction or from the message loop end up here, shown with
                // the localized heading and the abort text.
                string sMsg = ms_sUnhandledError+"\r\n" +
                    Resources.abort + "\r\n" + e.Message;
                System.Windows.Forms.MessageBox.Show(sMsg);
            }
        }
        /// <summary>
        /// Add steps to the wizard. We must add the steps in the LoadSteps
        /// event so the fonts and styles have been initialized first.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void IfbSetupMain_LoadSteps(object sender, EventArgs e)
        {
            // All the steps that are possible
            AddStep("step_start", new Step1());
            // Each key is a step name; FirstStepName must match step_start, and the other names
            // are how steps refer to one another.
            AddStep("step_new_account", new Step1a());
            AddStep("step_requirements", new StepRequirements());
            AddStep("step_sqlacct", new StepSqlAgentAccount());
            AddStep("step_sqlacct_fss", new StepSqlAgentAccountFss());
            AddStep("step_snapshotpath", new StepSnapshotPath());
            AddStep("step_root", new Step3());
            AddStep("step_new_root", new Step3a());
            AddStep("step_dfspath", new StepDfsRootPath());
            AddStep("step_db_instance", new StepDbInstance());

            // The summary, processing and two end steps are added after all the input steps.
            AddStep("step_summary", new Step4());

            AddStep("step_processing", new StepProcessing());

            AddStep("step_end", new Step5());
            AddStep("step_end_failed", new StepFinalFailed());
        }

        /// <summary>
        /// Parses the product version string, so a value that is not a dotted number throws.
        /// </summary>
        public static Version GetSqlServerVersion()
        {
            int iPid;
            string sProductLevel;
            string sProductVersion;

            // Only the product version is used; level and process id are discarded.
            ms_cProductionDBConnection.ReadServerInformations(out sProductVersion, out sProductLevel, out iPid);
            // A value like 9.00.2047.00 parses to 9.0.2047.0, which is compared against the bounds
            // above.
            return new Version(sProductVersion);
        }
    }
}
