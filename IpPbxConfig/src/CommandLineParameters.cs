using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Permissions;
using RJH.CommandLineHelper;

namespace IpPbxConfig
{
    /// <summary>
    /// Command line parameters of the IpPbx manager.
    /// </summary>
    internal class CommandLineParameters
    {
        #region Private Members

        /// <summary>
        /// Store database instance for IpPbx and report.
        /// </summary>
        private string[] databaseInstance = new string[2];

        /// <summary>
        /// Store database names for IpPbx and report.
        /// </summary>
        private string[] databaseNames = new string[2];

        /// <summary>
        /// Store database user names for IpPbx and report.
        /// </summary>
        private string[] databaseUserNames = new string[2];

        /// <summary>
        /// Store database passwords for IpPbx and report.
        /// </summary>
        private string[] databasePasswords = new string[2];

        /// <summary>
        /// Store database test flags for IpPbx and report.
        /// </summary>
        private bool[] testDb = new bool[2];

        /// <summary>
        /// If true show help message.
        /// </summary>
        private bool showHelp;

        /// <summary>
        /// If true view database configuration.
        /// </summary>
        private bool viewConf;

        /// <summary>
        /// If set show extended exceptions.
        /// </summary>
        private bool exception;

        /// <summary>
        /// If set prompts are skipped and assume yes as answer.
        /// </summary>
        private bool assumeYes;

        /// <summary>
        /// Whether to configure local security or not.
        /// </summary>
        private bool configureSecurity;

        /// <summary>
        /// If true to reset the local license ID.
        /// </summary>
        private bool resetLicenseID;

        /// <summary>
        /// If true start or stop all services.
        /// </summary>
        private bool serviceStart, serviceStop;

        /// <summary>
        /// Set to true to configure IpPbx database.
        /// </summary>
        private bool configureIpPbxDb;

        /// <summary>
        /// Set to true to configure report database.
        /// </summary>
        private bool configureReportDb;

        /// <summary>
        /// If set specify unattended configuration.
        /// </summary>
        private string configurationFile;

        /// <summary>
        /// If set use the specified configuration file for validation.
        /// </summary>
        private string validateConfigurationFile;

        /// <summary>
        /// If set perform IpPbx database backup.
        /// </summary>
        private bool backupDB;

        /// <summary>
        /// If set perform IpPbx database restore.
        /// </summary>
        private bool restoreDB;

        /// <summary>
        /// If set the filename for database backup/restore.
        /// </summary>
        private string backupFile;

        /// <summary>
        /// Pass these arguments to an unattended execution usually of validation of
        /// a custom file.
        /// </summary>
        private string unattendedArguments;

        /// <summary>
        /// If set to true write verbose output to the console.
        /// </summary>
        private bool verboseOutput;

        #endregion

        #region Switch Attributes

        /// <summary>
        /// Show help message.
        /// </summary>
        [CommandLineSwitch(@"\?", "/?\tShow this help", SwitchAttribute.ElevationNotRequired)]
        public bool ShowHelp
        {
            get { return this.showHelp; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.showHelp = value; }
        }

        /// <summary>
        /// View database configuration.
        /// </summary>
        [CommandLineSwitch("v", "/v\tView IpPbx and Report database configuration", SwitchAttribute.ElevationNotRequired)]
        public bool ViewConfiguration
        {
            get { return this.viewConf; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.viewConf = value; }
        }

        /// <summary>
        /// IpPbx database instance
        /// </summary>
        [CommandLineSwitch("ii", "/ii \"Server Instance\"\tSet name of the SQL server instance (IpPbx database)", SwitchAttribute.ElevationRequired)]
        public string InstanceIpPbx
        {
            // Index 0 of the per-database arrays always holds the IpPbx database settings and
            // index 1 the Report database settings; every array has exactly these two slots.
            get { return this.databaseInstance[0]; }

            // The parser sets this through reflection, so the setter has no direct callers and the
            // CA1811 warning is suppressed.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databaseInstance[0] = value;
                // Any of the /ii, /di, /ui or /pi switches marks the IpPbx database for
                // configuration, even when the value given is empty. The flag is never cleared
                // again, so one such switch is enough.
                this.configureIpPbxDb = true;
            }
        }

        /// <summary>
        /// Database name
        /// </summary>
        [CommandLineSwitch("di", "/di \"Database\"\tSet name of the database (IpPbx database)", SwitchAttribute.ElevationRequired)]
        public string DatabaseIpPbx
        {
            get { return this.databaseNames[0]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databaseNames[0] = value;
                // Same rule as the instance: setting only the database name still turns on IpPbx
                // configuration, and the other settings stay null unless given.
                this.configureIpPbxDb = true;
            }
        }

        /// <summary>
        /// User name
        /// </summary>
        [CommandLineSwitch("ui", "/ui \"User\"\tSet name of the user account (IpPbx database)", SwitchAttribute.ElevationRequired)]
        public string UserIpPbx
        {
            get { return this.databaseUserNames[0]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databaseUserNames[0] = value;
                // Supplying just a user name also marks the IpPbx database for configuration.
                this.configureIpPbxDb = true;
            }
        }

        /// <summary>
        /// Set password for the IpPbx database.
        /// </summary>
        [CommandLineSwitch("pi", "/pi \"Password\"\tSet password of the user account (IpPbx database)", SwitchAttribute.ElevationRequired)]
        public string PasswordIpPbx
        {
            get { return this.databasePasswords[0]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databasePasswords[0] = value;
                // The password takes part in the same rule, so /pi alone is enough to mark the
                // IpPbx database for configuration.
                this.configureIpPbxDb = true;
            }
        }

        /// <summary>
        /// Test the IpPbx datbase connection.
        /// </summary>
        [CommandLineSwitch("ti", "/ti\tTest the IpPbx database connection", SwitchAttribute.ElevationNotRequired)]
        public bool TestIpPbxDB
        {
            // Testing is kept apart from configuring: /ti does not set the IpPbx configure flag.
            get { return this.testDb[0]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.testDb[0] = value; }
        }

        /// <summary>
        /// Database Backup
        /// </summary>
        [CommandLineSwitch("backup", "/backup \tCreate a database backup of the IpPbx database\nWhen filename is not set an unique filename will be used", SwitchAttribute.ElevationRequired)]
        public bool BackupDatabase
        {
            // The description says a unique filename is used when /file is not given.
            get { return this.backupDB; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.backupDB = value; }
        }

        /// <summary>
        /// Database Restore
        /// </summary>
        [CommandLineSwitch("restore", "/restore \tRestore a IpPbx database from a backup file\nMust set the backup filename (/file)", SwitchAttribute.ElevationRequired)]
        public bool RestoreDatabase
        {
            // The description says a restore needs /file to be set.
            get { return this.restoreDB; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.restoreDB = value; }
        }

        /// <summary>
        /// Database Backup/Restore filename
        /// </summary>
        [CommandLineSwitch("file", "/file \"Backup File\"\tSet filename for database backup or restore\nBackup and Restore use the default IpPbx backup folder", SwitchAttribute.Additional)]
        public string BackupFile
        {
            // This one value is shared by /backup and /restore.
            get { return this.backupFile; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.backupFile = value; }
        }

        /// <summary>
        /// Report database instance
        /// </summary>
        [CommandLineSwitch("ir", "/ir \"Server Instance\"\tSet name of the SQL server instance (Report database)", SwitchAttribute.ElevationRequired)]
        public string InstanceReport
        {
            get { return this.databaseInstance[1]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                // The Report switches mirror the IpPbx ones but write slot 1 and set the Report
                // configure flag, so both databases can be configured in one run.
                this.databaseInstance[1] = value;
                this.configureReportDb = true;
            }
        }

        /// <summary>
        /// Database name
        /// </summary>
        [CommandLineSwitch("dr", "/dr \"Database\"\tSet name of the database (Report database)", SwitchAttribute.ElevationRequired)]
        public string DatabaseReport
        {
            get { return this.databaseNames[1]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databaseNames[1] = value;
                // Setting only the Report database name still marks the Report database for
                // configuration.
                this.configureReportDb = true;
            }
        }

        /// <summary>
        /// User name
        /// </summary>
        [CommandLineSwitch("ur", "/ur \"User\"\tSet name of the user account (Report database)", SwitchAttribute.ElevationRequired)]
        public string UserReport
        {
            get { return this.databaseUserNames[1]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databaseUserNames[1] = value;
                // Supplying just a Report user name also marks the Report database for
                // configuration.
                this.configureReportDb = true;
            }
        }

        /// <summary>
        /// Set password for the report database.
        /// </summary>
        [CommandLineSwitch("pr", "/pr \"Password\"\tSet password of the user account (Report database)", SwitchAttribute.ElevationRequired)]
        public string PasswordReport
        {
            get { return this.databasePasswords[1]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set
            {
                this.databasePasswords[1] = value;
                // The Report password follows the same rule and turns on Report configuration by
                // itself.
                this.configureReportDb = true;
            }
        }

        /// <summary>
        /// Test the report datbase connection.
        /// </summary>
        [CommandLineSwitch("tr", "/tr\tTest the Report database connection", SwitchAttribute.ElevationNotRequired)]
        public bool TestReportDB
        {
            // /tr only tests the connection and leaves the Report configure flag unchanged.
            get { return this.testDb[1]; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.testDb[1] = value; }
        }

        /// <summary>
        /// Reset Licensing Identity
        /// </summary>
        [CommandLineSwitch("r", "/r\tReset the local computer licensing identity", SwitchAttribute.ElevationRequired)]
        public bool ResetLicenseID
        {
            get { return this.resetLicenseID; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.resetLicenseID = value; }
        }

        /// <summary>
        /// Configure security Local Security
        /// </summary>
        [CommandLineSwitch("l", "/l\tConfigure local security settings", SwitchAttribute.ElevationRequired)]
        public bool ConfigureSecurity
        {
            get { return this.configureSecurity; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.configureSecurity = value; }
        }

        /// <summary>
        /// Start Service.
        /// </summary>
        [CommandLineSwitch("start", "/start\tStart all IpPbx Services", SwitchAttribute.ElevationRequired)]
        public bool ServiceStart
        {
            // Start and stop are separate flags, so both can be set at once.
            get { return this.serviceStart; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.serviceStart = value; }
        }

        /// <summary>
        /// Stop Service.
        /// </summary>
        [CommandLineSwitch("stop", "/stop\tStop all IpPbx Services", SwitchAttribute.ElevationRequired)]
        public bool ServiceStop
        {
            get { return this.serviceStop; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.serviceStop = value; }
        }

        /// <summary>
        /// Unattended Configuration File
        /// </summary>
        [CommandLineSwitch("c", "/c \"Config File\"\tUse \"Config File\" to perform unattended configuration", SwitchAttribute.ElevationRequired)]
        public string ConfigurationFile
        {
            get { return this.configurationFile; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.configurationFile = value; }
        }

        /// <summary>
        /// Unattended Configuration Parameters
        /// </summary>
        [CommandLineSwitch("cp", "/cp \"name=value;n2=value2\"\tArguments to pass to unattended configuration. Names are case-sensitive", SwitchAttribute.ElevationRequired)]
        public string UnattendedArguments
        {
            // The value is passed on as one raw string in the form "name=value;n2=value2"; it is
            // not split here.
            get { return this.unattendedArguments; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.unattendedArguments = value; }
        }

        /// <summary>
        /// Validate Custom Configuration File
        /// </summary>
        [CommandLineSwitch("vc", "/vc \"Config File\"\tValidate configuration file. Does not execute the file", SwitchAttribute.ElevationNotRequired)]
        public string ValidateConfigurationFile
        {
            // Validation is its own switch, separate from /c, and does not require elevation.
            get { return this.validateConfigurationFile; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.validateConfigurationFile = value; }
        }

        /// <summary>
        /// Show extended exception
        /// </summary>
        [CommandLineSwitch("ex", "/ex\tShow extended exception messages", SwitchAttribute.Additional)]
        public bool ExtendedExceptions
        {
            get { return this.exception; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.exception = value; }
        }

        /// <summary>
        /// Skip prompts and assume yes
        /// </summary>
        [CommandLineSwitch("y", "/y\tSuppress all prompts and assume yes as answer", SwitchAttribute.Additional)]
        public bool AssumeYes
        {
            get { return this.assumeYes; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.assumeYes = value; }
        }

        /// <summary>
        /// Write Debug Output
        /// </summary>
        [CommandLineSwitch("verbose", "/verbose\tWrite verbose output to the console", SwitchAttribute.Additional)]
        public bool DebugOutput
        {
            get { return this.verboseOutput; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Used by parser via reflection")]
            set { this.verboseOutput = value; }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// True when configure IpPbx database.
        /// </summary>
        public bool ConfigureIpPbxDB
        {
            // Read-only: this is true only when at least one IpPbx connection switch was given on
            // the command line.
            get { return this.configureIpPbxDb; }
        }

        /// <summary>
        /// True when configure report database.
        /// </summary>
        public bool ConfigureReportDB
        {
            // Read-only: this is true only when at least one Report connection switch was given.
            get { return this.configureReportDb; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method prints the help section.
        /// </summary>
        /// <param name="p">instance of the parser.</param>
        public static void PrintHelp(Parser p)
        {
            // The list is sized to hold one entry per switch.
            List<HelpLine> help = new List<HelpLine>(p.Switches.Count);
            int maxSwitchLength = 0;

            foreach (SwitchInfo si in p.Switches)
            {
                HelpLine h;
                // Each description has the form "switch text<TAB>help text". String.Split always
                // returns at least one element, so lines[0] is always there. A description with no
                // tab gets empty help text, and any text after a second tab is not printed.
                String[] lines = si.Description.Split('\t');

                h.CommandSwitch = lines.Length >= 1 ? lines[0] : String.Empty;
                h.CommandText = lines.Length >= 2 ? lines[1] : String.Empty;
                help.Add(h);

                // The widest switch text sets the column width, so all help text lines up in one
                // column.
                maxSwitchLength = Math.Max(maxSwitchLength, h.CommandSwitch.Length);
            }

            Console.WriteLine(Console.Title);
            Console.WriteLine("Changes the IpPbx configuration.\n");

            // Print command line options.
            String formatString = "  {0,-" + maxSwitchLength.ToString(CultureInfo.InvariantCulture) + "} {1}";
            // The indent for continuation lines is the column width plus 3: two spaces of leading
            // indent and one separator space. With a width of 20, lines after the first start at
            // column 23, under the first line's text.
            String crNewLine = Environment.NewLine + new String(' ', maxSwitchLength + 3);
            foreach (HelpLine l in help)
            {
                // A "\n" inside the help text starts a continuation line that is aligned with the
                // text column.
                String commandText = l.CommandText.Replace("\n", crNewLine);
                Console.WriteLine(formatString, l.CommandSwitch, commandText);
            }
        }
        #endregion

        #region Private Structure

        /// <summary>
        /// Help information for a switch
        /// </summary>
        private struct HelpLine
        {
            /// <summary>
            /// These are public fields of a private struct. PrintHelp assigns both fields before it
            /// uses h, which C# requires for a struct local.
            /// </summary>
            public String CommandSwitch;
            public String CommandText;
        }
        #endregion
    }
}
