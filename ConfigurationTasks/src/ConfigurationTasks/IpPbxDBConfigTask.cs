namespace ConfigurationTasks
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.AccessControl;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.ServiceProcess;
    using System.Text;
    using System.Threading;

    using ConfigurationTasks.Properties;

    using IpPbxConfigurationEngine;

    using IpPbxConfigUtility;

    using Microsoft.Win32;

    using LanvaNex.Datamanager;
    using LanvaNex.File;

    using SWConfigDataSharedLib.Config;
    using SWConfigDataSharedLib.Exceptions;

    using ZenmeDor.UpdateDACFx;

    /// <summary>
    /// Configuration task implementation. This tasks configures the database based on the input parameters
    /// configured in the unattended <see cref="IpPbxBaseConfigurationTask.Parameters" /> hash table.
    /// </summary>
    [ConfigurationTask]
    public class IpPbxDBConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Account that gets database access in a docker container installation.
        /// </summary>
        private const string NetworkServiceAccountName = @"NT AUTHORITY\Network Service";

        /// <summary>
        /// SQL admin connection settings for database administration tasks like create, restore, import and backup.
        /// </summary>
        private SDBConnection sqlAdminConnection;

        /// <summary>
        /// SQL connection settings for the ip pbx database when connecting as IpPbxnAdmin user.
        /// </summary>
        private SDBConnection sqlIpPbxConnection;

        /// <summary>
        /// Flag if the SQL server machine is the same than the local computer, even for a named instance.
        /// </summary>
        private bool localSQLServer;

        /// <summary>
        /// Previous database name or empty is no old database exists.
        /// </summary>
        private string existingDatabase;

        private Utilities utils;

        /// <summary>
        /// Gets a value indicating whether true if configuration tasks detects a docker container installation.
        /// </summary>
        private bool IsContainerInstallation
        {
            get
            {
                // Only the exact lowercase string "true" marks a container installation.
                if (this.IsParameterPresent("ContainerInstallation", true) &&
                    this.Parameters["ContainerInstallation"].ToString() == "true")
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether enforce a database schema upgrade. This parameter is only useful when a plugin
        /// defines
        /// a new application schema version but the differences are not applied yet.
        /// </summary>
        protected bool ForceDatabaseUpdate
        {
            get
            {
                // A missing parameter forces the update. When present, only "true" in any letter
                // case forces it.
                return !this.IsParameterPresent("ForceDatabaseUpdate", true) ||
                       string.Compare("true", (string)this.Parameters["ForceDatabaseUpdate"], StringComparison.OrdinalIgnoreCase) == 0;
            }
        }

        /// <summary>
        /// Called before <see cref="DoWork"/> to validate the configuration.
        /// </summary>
        /// <remarks>Name and default value of parameters are visible in the installer too. 
        /// Keep this comment if you change parameter list or default values. </remarks>
        /// <returns>True if the input parameters are valid.</returns>
        public override bool ValidateParameter()
        {
            this.LogMessage(TraceEventType.Information, "start...");

            // no validation if cds is not installed
            if (!IpPbxServices.IsInstalled("IpPbxCDS"))
            {
                return true;
            }

            // Checks keep going after a failure so every invalid parameter is logged in one run.
            bool result = true;

            result &= base.ValidateParameter();

            result &= this.IsParameterPresent("SQLServerInstance");

            // optional:[d]Windows|SQL
            result &= this.IsParameterPresent("SQLAdminLoginMode");
            // Case-insensitive; "Sql" or "windows" are accepted as well.
            string[] loginModes = new string[] { "SQL", "WINDOWS" };
            string mode = (string)this.Parameters["SQLAdminLoginMode"];
            if (!loginModes.Contains(mode, new IpPbxConfigUtility.IgnoreCaseComparer(CultureInfo.InvariantCulture)))
            {
                result = false;
                this.LogMessage(TraceEventType.Error, "Parameter 'SQLAdminLoginMode' value '{0}' is not valid", mode);
            }

            // User and password are required only for SQL login mode.
            if (string.Compare(mode, "SQL", StringComparison.OrdinalIgnoreCase) == 0)
            {
                result &= this.IsParameterPresent("SQLAdminLoginUser");
                result &= this.IsParameterPresent("SQLAdminLoginPassword");
            }

            // optional:[d]true|false
            result &= this.IsParameterBoolean("SQLIpPBxLoginAutoCreate");

            // optional:[d]IpPbxAdmin
            result &= this.IsParameterPresent("SQLIpPbxLoginUser");
            result &= this.IsParameterPresent("SQLIpPbxLoginPassword");

            // optional:[d]IpPBx
            result &= this.IsParameterBoolean("SQLIpPbxDatabaseAutoCreate");
            result &= this.IsParameterPresent("SQLIpPbxDatabaseName");

            // optional:[d]false
            result &= this.IsParameterBoolean("SQLBackupDatabase");

            // optional:
            if (this.IsParameterPresent("SQLDBRestore"))
            {
                string dbpath = (string)this.Parameters["SQLDBRestore"];
                // An empty path means no restore; only a non-empty path that does not exist fails.
                if (!string.IsNullOrEmpty(dbpath) && !File.Exists(dbpath))
                {
                    this.LogMessage(TraceEventType.Error, "Parameter SQLDBRestore: Database file '{0}' does not exist.", dbpath);
                    result = false;
                }
            }

            // optional:[d]true|false
            result &= this.IsParameterBoolean("SQLIpPbxUseFileSystem");
            result &= this.IsParameterPresent("SQLIpPbxFileDataPath");
            result &= this.IsParameterPresent("SQLIpPbxFileStorageUserName");
            result &= this.IsParameterPresent("SQLIpPbxFileStoragePassword");

            this.LogMessage(TraceEventType.Information, "done, result={0}", result);
            return result;
        }

        /// <summary>
        /// Handle log messages from utility component.
        /// </summary>
        /// <param name="sender">not used.</param>
        /// <param name="e">event args.</param>
        private void Utilities_TraceMessage(object sender, LogMessageEventArgs e)
        {
            this.LogMessage(e.TraceEventType, e.Message);
        }

        /// <summary>
        /// Implementation part of this task.
        /// </summary>
        /// <remarks>Keep this comment if you change the algorithm in this method to update the summary documentation: </remarks>
        protected override void DoWork()
        {
            this.LogMessage(TraceEventType.Information, "starting");

            // skip this task if IpPbxCDS is not installed
            // normally the features should be deselected and the task should be skipped, but if used manually the task could be configured explicitly
            if (!IpPbxServices.IsInstalled("IpPbxCDS"))
            {
                this.LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "IpPbxCDS");
                return;
            }

            this.utils = new Utilities();
            // Subscribed before any call so messages from Utilities reach this task's log.
            this.utils.TraceMessage += this.Utilities_TraceMessage;

            this.DumpParameters();

            this.LogMessage(TraceEventType.Information, "Step 0: Set CDS service user account");
            // Runs first so the service account, service SID and certificate rights are in place
            // regardless of what the database steps do later.
            this.SetCDSServiceAccount();

            this.LogMessage(TraceEventType.Information, "Step 1: Check if local sql server is present and (re)start it if necessary.");
            // Both the default instance and SQLEXPRESS are checked. Each one found may get mixed
            // mode enabled and be restarted, so the admin login in Step 3 can use SQL
            // authentication.
            if (this.TryStartSQLServerService("MSSQLSERVER"))
            {
                this.LogMessage(TraceEventType.Information, "Local service MSSQLServer found and running");
            }

            if (this.TryStartSQLServerService(@"MSSQL$SQLEXPRESS"))
            {
                this.LogMessage(TraceEventType.Information, @"Local service MSSQL$SQLEXPRESS found and running");
            }

            this.LogMessage(TraceEventType.Information, "Step 2: Read current configuration");
            // Must run before Step 3: ConfigureAndCheckAdminConnection points the admin connection
            // at the database name read here.
            this.ReadCurrentDBConfiguration();

            this.LogMessage(TraceEventType.Information, "Step 3: Configure and check SQL admin connection.");
            this.ConfigureAndCheckAdminConnection();

            this.LogMessage(TraceEventType.Information, "Step 4: Create IpPbx SQLLogin if it does not exist and test connection to SQLServer.");
            // Needs the admin connection from Step 3, since the new connection takes the admin
            // connection's instance and current database name.
            this.CreateAndCheckIpPbxConnection();

            // database name: from parameter or default
            string database = string.Empty;
            if (this.IsParameterPresent("SQLIpPbxDatabaseName"))
            {
                database = (string)this.Parameters["SQLIpPbxDatabaseName"];
            }

            if (string.IsNullOrEmpty(database))
            {
                database = "IpPbx";
            }

            // check if database should be renamed
            bool databaseAutoCreate = (bool)this.Parameters["SQLIpPbxDatabaseAutoCreate"];
            // existingDatabase holds the name from the registry. When no configuration was found,
            // the comparison never returns 0, so the target counts as a new database.
            bool isNewDatabase = string.Compare(database, this.existingDatabase, StringComparison.OrdinalIgnoreCase) != 0;

            // Switching to a different database name is allowed only when auto-create is enabled.
            if (!databaseAutoCreate && isNewDatabase)
            {
                string msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Existing database name '{0}' different than SQLIpPbxDatabaseName '{1}' and SQLIpPbxDatabaseAutoCreate=false. Cannot continue",
                    this.sqlIpPbxConnection.DBName,
                    database);
                this.LogMessage(TraceEventType.Error, msg);
                throw new IpPbxConfigTaskException(msg);
            }

            // Both connections now target the chosen database. Backup only runs when this equals
            // existingDatabase, so it still backs up the old database.
            this.sqlAdminConnection.DBName = database;
            this.sqlIpPbxConnection.DBName = database;

            this.LogMessage(TraceEventType.Information, "Using database name '{0}'", database);

            Setup databaseSetup = new Setup("127.0.0.1", this.sqlIpPbxConnection, this.sqlAdminConnection);
            bool isDatabaseInstalled;
            bool isSchemaInstalled;
            SDBConnection.ConnectionType connectionType;
            databaseSetup.GetDatabaseSchema(out isDatabaseInstalled, out isSchemaInstalled, out connectionType);
            // Security and static configuration are checked only on a database that already
            // exists, and static configuration only when its schema is present too.
            if (isDatabaseInstalled)
            {
                // here we can safely check database security settings
                databaseSetup.CheckDBSecurity();
                if (isSchemaInstalled)
                {
                    databaseSetup.CheckStaticConfiguration(SDBConnection.ConnectionType.IpPbx);
                }
            }

            this.LogMessage(TraceEventType.Information, "Step 5: When database already exists, create a backup.");
            if (isNewDatabase)
            {
                this.LogMessage(
                    TraceEventType.Information,
                    "Will create a new database '{0}'. Skip backup of old one '{1}'.",
                    database,
                    this.existingDatabase);
            }
            else
            {
                this.BackupDatabase(databaseSetup);
            }

            this.LogMessage(TraceEventType.Information, "Step 6: Create/Update or restore database.");
            // A non-empty restore file takes priority over create or update; RestoreDatabase
            // itself runs the create/update afterwards with force enabled.
            if (this.IsParameterPresent("SQLDBRestore") && !string.IsNullOrEmpty((string)this.Parameters["SQLDBRestore"]))
            {
                this.RestoreDatabase(databaseSetup);
            }
            else
            {
                this.CreateUpdateDatabase(databaseSetup, this.ForceDatabaseUpdate);
            }

            // In a container, Network Service gets admin access; otherwise the Windows user
            // running this task gets it.
            if (this.IsContainerInstallation)
            {
                this.LogMessage(TraceEventType.Information, "Step 7: Set IpPbx access rights in container");
                databaseSetup.GrantAdminAccessToWindowsUser(new GenericIdentity(NetworkServiceAccountName), Setup.DefaultAdminProfile);
            }
            else
            {
                this.LogMessage(TraceEventType.Information, "Step 7: Set IpPbx access rights");

                // grant database access to the user executing database update. Should be able to read current registry settings the next time...
                databaseSetup.GrantAdminAccessToWindowsUser(WindowsIdentity.GetCurrent(), Setup.DefaultAdminProfile);
            }

            this.LogMessage(TraceEventType.Information, "Step 8: Configure CDS file storage mode in container");
            // Runs last because it reads and saves the file manager configuration through the
            // connections that now target the final database.
            this.ConfigureCDSFileManager();

            this.LogMessage(TraceEventType.Information, "finished.");
        }

        /// <summary>
        /// Restore the database from the given backup file.
        /// </summary>
        /// <param name="databaseSetup">setup instance</param>
        private void RestoreDatabase(Setup databaseSetup)
        {
            string dbrestore = (string)this.Parameters["SQLDBRestore"];
            if (string.IsNullOrEmpty(dbrestore))
            {
                return;
            }

            if (!File.Exists(dbrestore))
            {
                // Only logged; restoreDatabase below still runs with this path.
                this.LogMessage(TraceEventType.Error, "File does not exist '{0}'", dbrestore);
            }

            // Restores into the admin connection's database name, which DoWork has already set to
            // the target name.
            databaseSetup.restoreDatabase(this.sqlAdminConnection.DBName, dbrestore, false);

            // set permissions and upgrade database schema if needed
            // force update is enabled because database could contain a newer schema
            this.CreateUpdateDatabase(databaseSetup, true);
        }

        /// <summary>
        /// Create a new database or update current one.
        /// </summary>
        /// <param name="databaseSetup">setup instance</param>
        /// <param name="forceUpdate">set true to force database upgrade.</param>
        private void CreateUpdateDatabase(Setup databaseSetup, bool forceUpdate)
        {
            bool isDatabaseInstalled = false;
            bool isSchemaInstalled = false;
            this.LogMessage(TraceEventType.Information, string.Format("CreateUpdateDatabase: forceUpdate {0}", forceUpdate));

            SDBConnection.ConnectionType currentConnectionType;
            databaseSetup.GetDatabaseSchema(out isDatabaseInstalled, out isSchemaInstalled, out currentConnectionType);

            // create new database with empty schema or detect and upgrade database schema if necessary
            if (!isDatabaseInstalled)
            {
                this.LogMessage(TraceEventType.Information, "Creating new database");
                databaseSetup.CreateDatabase(false, false, false);
            }
            else if (currentConnectionType == SDBConnection.ConnectionType.SqlAdmin)
            {
                this.LogMessage(TraceEventType.Information, "Creating schema in existing database");
                databaseSetup.CreateDatabase(true, false, true);
            }
            else
            {
                // Without forceUpdate an existing schema is left at its current version.
                if (forceUpdate)
                {
                    this.LogMessage(TraceEventType.Information, "Update database");
                    databaseSetup.UpdateFromOlderVersion(false);
                }
            }

            this.DumpDatabaseSetupReport(databaseSetup);

            this.LogMessage(TraceEventType.Information, "Check static configuration and write connection string");
            // Hosted or Essential is chosen by UtilityMethods.IsHostedSetup and passed on to the
            // static configuration check.
            var serverType = UtilityMethods.IsHostedSetup() ? LanvaNex.Datamanager.ServerType.Hosted : LanvaNex.Datamanager.ServerType.Essential;
            this.LogMessage(TraceEventType.Information, "Installation type: {0}", serverType == LanvaNex.Datamanager.ServerType.Hosted ? "Hosted" : "Essential");

            databaseSetup.CheckStaticConfiguration(SDBConnection.ConnectionType.IpPbx, serverType);

            this.LogMessage(TraceEventType.Information, "Checking user configuration");

            databaseSetup.MirgrateAllNameKeyLists();

            // Do a final check of the database, status variables may have changed
            SDBConnection.ConnectionType postConnectionType;
            // Read again because create, update and migration changed the state; the result is
            // only logged.
            databaseSetup.GetDatabaseSchema(out isDatabaseInstalled, out isSchemaInstalled, out postConnectionType);
            if (isDatabaseInstalled && isSchemaInstalled)
            {
                this.LogMessage(TraceEventType.Verbose, "Database create/update succeeded");
            }

            // Also reached from restore, so the current Windows user has admin access on every
            // create, update and restore path.
            databaseSetup.GrantAdminAccessToWindowsUser(WindowsIdentity.GetCurrent(), Setup.DefaultAdminProfile);
        }

        private void DumpDatabaseSetupReport(Setup databaseSetup)
        {
            if (databaseSetup == null)
            {
                return;
            }

            bool hasErrors = !string.IsNullOrEmpty(databaseSetup.Report.Report(ReportEntryType.Error));
            bool hasWarnings = !string.IsNullOrEmpty(databaseSetup.Report.Report(ReportEntryType.Warning));
            string userReport = databaseSetup.Report.Report(ReportEntryType.All);

            if (!string.IsNullOrEmpty(userReport))
            {
                // TraceEventType
                TraceEventType level = TraceEventType.Information;
                // The level is the worst found: errors override warnings, and without either the
                // user report is Information.
                if (hasWarnings)
                {
                    level = TraceEventType.Warning;
                }

                if (hasErrors)
                {
                    level = TraceEventType.Error;
                }

                // report
                foreach (string line in userReport.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    this.LogMessage(level, line);
                }
            }
        }

        /// <summary>
        /// Determines the location of the backup directory.
        /// </summary>
        /// <returns>returns the directory path if found or an empty string.</returns>
        private static string GetMsiBackupPath()
        {
            MsiLocateComponentResult result = NativeMethods.MsiLocateComponent("{1C5F914E-03C0-4730-8540-95FF9A1D5474}");

            // Only a component installed locally gives a usable folder. Any other state throws,
            // which stops the backup.
            if (result.State != NativeMethods.InstallState.Local)
            {
                throw new IpPbxConfigTaskException(
                    string.Format(CultureInfo.InvariantCulture, "Could not locate backup folder, installstate={0}", result.State));
            }

            // The component location is a file path, so its directory is the backup folder.
            return Path.GetDirectoryName(result.Location);
        }

        // ----------------------------- sql server and database access functions ---------------------------
        /// <summary>
        /// Create a database backup of the old database.
        /// </summary>
        /// <param name="databaseSetup">setup instance</param>
        private void BackupDatabase(Setup databaseSetup)
        {
            // The backup path is resolved on this machine but written by SQL Server, so backup is
            // limited to a SQL Server on this computer.
            if (!this.localSQLServer)
            {
                this.LogMessage(TraceEventType.Information, "Backup not supported when using a remote SQL server.");
                return;
            }

            // This cast assumes ValidateParameter passed, which checked SQLBackupDatabase as a
            // boolean.
            if (!(bool)this.Parameters["SQLBackupDatabase"])
            {
                this.LogMessage(TraceEventType.Information, "Configuration defined to skip backup.");
                return;
            }

            if (string.IsNullOrEmpty(this.existingDatabase))
            {
                this.LogMessage(TraceEventType.Information, "No database. Nothing to backup");
                return;
            }

            this.LogMessage(TraceEventType.Information, "Backup existing database");

            // backup path
            string backupFile = (string)this.Parameters["SQLDBBackup"];
            string localDirName = string.Empty;
            string localFileName = string.Empty;

            // get backup file path depending on parameter value
            // path should be a local path on the sql server
            // is param empty, then use msi backup property
            // if point to an existing directory, use default name
            // if points to a filename, use directory of this file and this file name
            if (!string.IsNullOrEmpty(backupFile))
            {
                // For example, an existing directory "D:\Bak" keeps the default file name, while
                // "D:\Bak\db.dat" gives folder "D:\Bak" and name "db.dat".
                if (Directory.Exists(backupFile))
                {
                    localDirName = backupFile;
                }
                else
                {
                    localDirName = Path.GetDirectoryName(backupFile);
                    localFileName = Path.GetFileName(backupFile);
                }
            }

            // A bare file name such as "db.dat" has an empty directory part, so it is written to
            // the MSI backup folder under that name.
            if (string.IsNullOrEmpty(localDirName))
            {
                localDirName = GetMsiBackupPath();
            }

            // set default file name
            if (string.IsNullOrEmpty(localFileName))
            {
                // The default name follows the pattern IpPbxBackup-yyyy-MM-dd-hh-mm-ss.dat, built
                // from local time with invariant culture.
                string timestamp = DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss", CultureInfo.InvariantCulture);
                localFileName = string.Format(CultureInfo.InvariantCulture, "IpPbxBackup-{0}.dat", timestamp);
            }

            string fullpath = Path.Combine(localDirName, localFileName);

            this.LogMessage(TraceEventType.Information, "Create backup of database '{0}' to '{1}'", this.sqlAdminConnection.DBName, fullpath);
            databaseSetup.backupDatabase(this.sqlAdminConnection.DBName, fullpath);
        }

        /// <summary>
        /// Create Ip Pbx SQL login if it does not exist and test connection into the Ip pbx database.
        /// </summary>
        private void CreateAndCheckIpPbxConnection()
        {
            this.LogMessage(TraceEventType.Verbose, "Enumerate database accounts");

            bool sqlIpPBxLoginCreate = (bool)this.Parameters["SQLIpPBxLoginAutoCreate"];
            this.LogMessage(TraceEventType.Information, "SQLIpPBxLoginAutoCreate={0}", sqlIpPBxLoginCreate);
            string sqlIpPBxLoginUser = (string)this.Parameters["SQLIpPbxLoginUser"];

            // check if account exists already, and leave it as it is
            if (!sqlIpPBxLoginCreate)
            {
                bool ipPbxLoginFound = false;
                // Login names are compared case-insensitively, and empty entries are skipped.
                string[] logins = this.sqlAdminConnection.GetLogins(false);
                foreach (string login in logins)
                {
                    if (string.IsNullOrEmpty(login))
                    {
                        continue;
                    }

                    if (string.Compare(login, sqlIpPBxLoginUser, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.LogMessage(TraceEventType.Verbose, "Found existing account '{0}'", login);
                        ipPbxLoginFound = true;
                    }
                }

                if (!ipPbxLoginFound)
                {
                    string msg = string.Format(
                        CultureInfo.InvariantCulture,
                        "Given SQL account '{0}' does not exist and SQLIpPBxLoginAutoCreate is false",
                        (string)this.Parameters["SQLIpPbxLoginUser"]);
                    this.LogMessage(TraceEventType.Error, msg);
                    throw new IpPbxConfigTaskException(msg);
                }
            }
            else
            {
                // CreateLogin returning false throws, so the connection below is built only after
                // the login exists.
                this.CreateIpPbxSqlLogin((string)this.Parameters["SQLIpPbxLoginUser"], (string)this.Parameters["SQLIpPbxLoginPassword"]);
            }

            // test database connection using ip pbx account
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
            connectionString.IntegratedSecurity = false;
            connectionString.UserID = (string)this.Parameters["SQLIpPbxLoginUser"];
            connectionString.Password = (string)this.Parameters["SQLIpPbxLoginPassword"];
            connectionString.DataSource = this.sqlAdminConnection.DBInstance;
            connectionString.InitialCatalog = this.sqlAdminConnection.DBName;

            // Replaces the connection read from the registry with one built from the parameters.
            // Its database is the admin connection's, which is the old database name or none yet.
            this.sqlIpPbxConnection = new SDBConnection(connectionString.ToString());

            this.LogMessage(TraceEventType.Information, "Test database connection");
            string errorMessage;
            if (!this.sqlIpPbxConnection.TestConnection(false, out errorMessage))
            {
                string msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Could not connect to SQLServer instance {0} with user '{1}': {2}",
                    connectionString.DataSource,
                    connectionString.UserID,
                    errorMessage);
                this.LogMessage(TraceEventType.Error, msg);
                throw new IpPbxConfigTaskException(msg);
            }
        }

        /// <summary>
        /// Create ip pbx sql login. Throws exception if something goes wrong.
        /// </summary>
        /// <param name="sqlLoginName">name of the new sql login</param>
        /// <param name="sqlLoginPassword">password of the login</param>
        private void CreateIpPbxSqlLogin(string sqlLoginName, string sqlLoginPassword)
        {
            this.LogMessage(TraceEventType.Information, "Create database login: '{0}'", sqlLoginName);
            if (!this.sqlAdminConnection.CreateLogin(sqlLoginName, sqlLoginPassword))
            {
                string msg = string.Format(CultureInfo.InvariantCulture, "Create login '{0}' failed.", sqlLoginName);
                this.LogMessage(TraceEventType.Error, msg);
                throw new IpPbxConfigTaskException(msg);
            }
        }

        /// <summary>
        /// Reads current database configuration from registry. Assumes database setup and security is configured correctly.
        /// </summary>
        private void ReadCurrentDBConfiguration()
        {
            try
            {
                this.LogMessage(TraceEventType.Verbose, "Read current database configuration");
                // Only SBaseException counts as "no previous configuration"; any other exception
                // ends the task.
                this.sqlIpPbxConnection = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx);
                string currentDBInstance = this.sqlIpPbxConnection.DBInstance;

                this.LogMessage(
                    TraceEventType.Information,
                    "Found existing database connection information: db instance='{0}', db name='{1}', schema version={2}, schema date={3}",
                    currentDBInstance,
                    this.sqlIpPbxConnection.DBName,
                    this.sqlIpPbxConnection.SchemaVersion,
                    this.sqlIpPbxConnection.SchemaDate);

                // apply database name from registry, so it can be checked later
                this.existingDatabase = this.sqlIpPbxConnection.DBName;
            }
            catch (SBaseException)
            {
                this.LogMessage(TraceEventType.Information, "Current database configuration not found or cannot read schema version.");

                // discard any connection object
                this.sqlIpPbxConnection = null;
            }
        }

        /// <summary>
        /// Configure the SQLAdminConnection and check if database server is available and test database account access.
        /// </summary>
        private void ConfigureAndCheckAdminConnection()
        {
            // optional
            string sqlServerAddress = (string)this.Parameters["SQLServerInstance"];
            // An empty instance means the default instance on this machine.
            sqlServerAddress = string.IsNullOrEmpty(sqlServerAddress) ? "(local)" : sqlServerAddress;

            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
            connectionStringBuilder.DataSource = sqlServerAddress;

            // Any mode other than "Windows" uses SQL login with the admin user and password.
            bool useWindows = string.Compare((string)this.Parameters["SQLAdminLoginMode"], "Windows", StringComparison.OrdinalIgnoreCase) == 0;

            connectionStringBuilder.IntegratedSecurity = useWindows;
            if (!useWindows)
            {
                connectionStringBuilder.UserID = (string)this.Parameters["SQLAdminLoginUser"];
                connectionStringBuilder.Password = (string)this.Parameters["SQLAdminLoginPassword"];
                this.LogMessage(TraceEventType.Information, "Use account '{0}' for IpPbx database admin access", connectionStringBuilder.UserID);
            }
            else
            {
                this.LogMessage(TraceEventType.Information, "Use trusted authentication for IpPbx database admin access");
            }

            this.sqlAdminConnection = new SDBConnection(connectionStringBuilder.ToString());

            string errorMessage;
            if (!this.sqlAdminConnection.TestConnection(true, out errorMessage))
            {
                string msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Administrative access to SQLServer instance {0} with user '{1}' failed: {2}",
                    connectionStringBuilder.DataSource,
                    connectionStringBuilder.UserID,
                    errorMessage);
                this.LogMessage(TraceEventType.Error, msg);
                throw new IpPbxConfigTaskException(msg);
            }

            // The server reports its own machine name, so a named instance on this computer also
            // counts as local; a remote server disables backup.
            this.localSQLServer = string.Compare(this.sqlAdminConnection.GetServerPropertyMachineName(), Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0;
            this.LogMessage(TraceEventType.Information, "Local SQL server selected: {0}", this.localSQLServer);

            // there is one administration connection object, but it should work with old and new database and should work
            // use config from old database to perform admin access
            if (this.sqlIpPbxConnection != null && !string.IsNullOrEmpty(this.sqlIpPbxConnection.DBName))
            {
                this.sqlAdminConnection.DBName = this.sqlIpPbxConnection.DBName;
            }
        }

        /// <summary>
        /// Start the sql server service if it exists but is not running. When the sql server is running, wait until it is in running state.
        /// </summary>
        /// <param name="sqlServerServiceName">ServiceName of the SQL service, for example MSSQLSERVER for the default sql server instance.</param>
        /// <returns>True if the service exists, false otherwise.</returns>
        private bool TryStartSQLServerService(string sqlServerServiceName)
        {
            // SQL server service running?
            try
            {
                using (ServiceController sqlService = new ServiceController(sqlServerServiceName))
                {
                    if (!sqlService.IsInstalled())
                    {
                        return false;
                    }

                    // set auth mode
                    bool sqlauthenabled = false;
                    if (sqlServerServiceName == @"MSSQL$SQLEXPRESS")
                    {
                        sqlauthenabled = this.EnableSQLMixedModeAuthentication(".\\SQLEXPRESS");
                    }
                    else
                    {
                        sqlauthenabled = this.EnableSQLMixedModeAuthentication(string.Empty);
                    }

                    // stop service
                    if (sqlauthenabled)
                    {
                        // A changed LoginMode only takes effect after SQL Server restarts, so the
                        // service is stopped only when the value was actually changed; the start
                        // below then brings it back up.
                        this.LogMessage(TraceEventType.Information, "Stop service '{0}'", sqlServerServiceName);
                        sqlService.Stop();
                        // Waits at most 120 seconds; a System.ServiceProcess.TimeoutException is
                        // logged and rethrown below, which ends the whole task.
                        sqlService.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(120));
                    }

                    // start service
                    if (sqlService.Status != ServiceControllerStatus.Running)
                    {
                        this.LogMessage(TraceEventType.Information, "Start service '{0}'", sqlServerServiceName);
                        sqlService.Start();
                        sqlService.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(120));
                        // The service can report Running before it accepts logins, so the extra 5
                        // seconds gives it time before Step 3 opens the admin connection.
                        Thread.Sleep(5000);
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                this.LogException(TraceEventType.Error, ex, string.Empty);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Enable SQL Server mixed mode authentication by setting the registry key to 2.
        /// </summary>
        /// <param name="sqlServerInstanceName">name of the instance.</param>
        /// <returns>true if successful, otherwise false.</returns>
        private bool EnableSQLMixedModeAuthentication(string sqlServerInstanceName)
        {
            // local admin must have already database administration access. use windows authentication
            bool result = false;
            const string MixedModeAuthenticationKeyName = "LoginMode";
            // Registry path of the default instance. It is used as is when the instance name has
            // no backslash, as with the empty name passed for MSSQLSERVER.
            string registryKeyPath = @"SOFTWARE\Microsoft\MSSqlserver\MSSqlserver";

            try
            {
                // try to find language independend registry key path
                // change instance name to a valid part of a registry path
                if (sqlServerInstanceName.Contains("\\"))
                {
                    // instanceName should look like:  .\SQLEXPRESS
                    string[] parts = sqlServerInstanceName.Split('\\');
                    // An instance name such as ".\SQLEXPRESS" splits into exactly two parts, and
                    // the second part is the instance name looked up in the registry.
                    if (parts.Length != 2)
                    {
                        throw new ArgumentException("Invalid instance name", "sqlServerInstanceName");
                    }

                    // use second part of string in path below
                    string mssqlInstance = parts[1];

                    // find registry key to local server list
                    string installedInstancesPath = @"SOFTWARE\Microsoft\Microsoft SQL Server";
                    RegistryKey installedSqlKey = Registry.LocalMachine.OpenSubKey(installedInstancesPath, false);
                    if (installedSqlKey != null)
                    {
                        bool found = false;
                        string[] subkeyNames = installedSqlKey.GetSubKeyNames();
                        foreach (string subKeyName in subkeyNames)
                        {
                            // Only subkeys starting with "MSSQL." or "MSSQL10." are searched; the
                            // default value of each such subkey holds the instance name it belongs
                            // to.
                            if (subKeyName.StartsWith("MSSQL.", StringComparison.OrdinalIgnoreCase)
                                || subKeyName.StartsWith("MSSQL10.", StringComparison.OrdinalIgnoreCase))
                            {
                                RegistryKey instanceKey = installedSqlKey.OpenSubKey(subKeyName, false);
                                if (instanceKey == null)
                                {
                                    this.LogMessage(
                                        TraceEventType.Information,
                                        "Cannot open  registry key '{0}\\{1}'",
                                        instanceKey,
                                        subKeyName);
                                    continue;
                                }

                                string value = (string)instanceKey.GetValue(string.Empty, string.Empty);
                                this.LogMessage(TraceEventType.Information, "Found SQL server instance '{0}' in registry", value);
                                // On a match the instance-specific MSSQLServer key replaces the
                                // default path. If nothing matches, the default instance path is
                                // used.
                                if (string.Compare(value, mssqlInstance, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    registryKeyPath = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\MSSQLServer", installedInstancesPath, subKeyName);
                                    found = true;
                                }

                                instanceKey.Close();
                            }
                        }

                        installedSqlKey.Close();
                        if (!found)
                        {
                            this.LogMessage(
                                TraceEventType.Information,
                                "SQL server registry  '{0}\\MSSQL.*' for instance '{1}' not found",
                                installedInstancesPath,
                                mssqlInstance);
                        }
                    }
                    else
                    {
                        this.LogMessage(TraceEventType.Information, "SQL server registry key '{0}' not found", installedInstancesPath);
                    }
                }

                // try to open registry key where sql server mixed mode authentication is defined
                RegistryKey mssqlServerKey = Registry.LocalMachine.OpenSubKey(registryKeyPath, true);
                if (mssqlServerKey != null)
                {
                    // The cast to int assumes LoginMode is stored as a DWORD; the -1 default
                    // stands for a missing value.
                    int instanceValue = (int)mssqlServerKey.GetValue(MixedModeAuthenticationKeyName, -1);
                    this.LogMessage(TraceEventType.Verbose, "SQL server registry key '{0}:{1}' is {2}", registryKeyPath, MixedModeAuthenticationKeyName, instanceValue);
                    // Only the value 1 (Windows authentication only) is switched to 2; any other
                    // value, including -1 when the value is missing, is left alone and the method
                    // returns false, so no restart is triggered.
                    if (instanceValue == 1)
                    {
                        mssqlServerKey.SetValue(MixedModeAuthenticationKeyName, 2, RegistryValueKind.DWord);
                        result = true;
                        this.LogMessage(
                            TraceEventType.Information,
                            "SQL server mixed mode authentication enabled. Registry value '{0}:{1}' set to 2",
                            registryKeyPath,
                            MixedModeAuthenticationKeyName);
                    }

                    mssqlServerKey.Close();
                }
                else
                {
                    this.LogMessage(TraceEventType.Information, "SQL server registry key '{0}' not found", registryKeyPath);
                }
            }
            catch (Exception e)
            {
                this.LogException(TraceEventType.Error, e, "Error when setting SQLServer mixed mode authentication");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Get account for cds service.
        /// </summary>
        /// <returns>Returns the account for the IpPbxCDS service.</returns>
        private IdentityReference GetCDSServiceAccount()
        {
            IdentityReference identityRef = null;

            // use service sid as user account if available
            if (this.utils.IsWindowsVistaOrNewer())
            {
                // On Vista or newer this matches the service SID granted in SetCDSServiceAccount.
                // On XP the account the service is configured with is used; on older systems the
                // result is null.
                var account = new NTAccount(string.Format("NT Service\\{0}", "IpPbxCDS"));
                identityRef = account.Translate(typeof(SecurityIdentifier));
            }
            else
            {
                if (this.utils.IsWindowsXPOrNewer())
                {
                    using (ServiceController controller = new ServiceController("IpPbxCDS"))
                    {
                        identityRef = controller.GetAccount();
                    }
                }
            }

            return identityRef;
        }

        /// <summary>
        /// Configure cds service account and access to database and certificate.
        /// </summary>
        private void SetCDSServiceAccount()
        {
            // set CDS account, certificate and access rights
            string serviceAccount;

            // which account object to use on which windows version?
            IdentityReference identityRef;
            if (this.utils.IsWindowsVistaOrNewer())
            {
                var account = new NTAccount(string.Format("NT Service\\{0}", "IpPbxCDS"));
                identityRef = account.Translate(typeof(SecurityIdentifier));
                // On Vista or newer, ACLs are granted to the service SID while the service itself
                // runs as Network Service.
                serviceAccount = @"NT AUTHORITY\NetworkService";
            }
            else if (this.utils.IsWindowsXPOrNewer())
            {
                identityRef = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                serviceAccount = @"NT AUTHORITY\NetworkService";
            }
            else
            {
                // Before XP the service runs as LocalSystem and that SID gets the key access.
                identityRef = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                serviceAccount = @".\LocalSystem";
            }

            // set service account ,use service sid account
            using (ServiceController controller = new ServiceController("IpPbxCDS"))
            {
                if (this.utils.IsWindowsVistaOrNewer())
                {
                    // An unrestricted service SID makes "NT Service\IpPbxCDS" usable in ACLs,
                    // which the certificate and file storage grants rely on.
                    controller.SetSidType(ServiceSidType.Unrestricted);
                }

                // install certificate and set access rights to cds service user
                this.InstallIpPbxCertificate();
                this.GrantIpPbxCertificateAccess(identityRef);

                if (controller == null)
                {
                    this.LogMessage(TraceEventType.Error, "IpPbxCDS service not found");
                    return;
                }

                // Built-in accounts take no password, hence the empty string.
                controller.SetAccount(serviceAccount, string.Empty);
            }
        }

        /// <summary>
        /// Install IpPbx certificate to used by cds service.
        /// </summary>
        private void InstallIpPbxCertificate()
        {
            this.LogMessage(TraceEventType.Information, "Install certificate");

            // IpPbx.pfx is read from the folder of this assembly with an empty password.
            // MachineKeySet and PersistKeySet store the private key in the machine key store,
            // which is where GrantIpPbxCertificateAccess looks for it.
            X509Certificate2 certificate = new X509Certificate2(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IpPbx.pfx"), string.Empty, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);

            // remove existing certificate
            X509Store store = new X509Store("My", StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            // FindBySubjectName matches any certificate whose subject contains "IpPbx". Every such
            // certificate is removed from LocalMachine\My so that only the new one is left.
            var enumerator = store.Certificates.Find(X509FindType.FindBySubjectName, "IpPbx", false).GetEnumerator();
            while (enumerator.MoveNext())
            {
                X509Certificate2 cert = enumerator.Current;
                store.Remove(cert);
            }

            store.Close();

            // install new certificate
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            store.Close();
        }

        /// <summary>
        /// Grant ip pbx private key access.
        /// </summary>
        /// <param name="identityRef">identity to grant.</param>
        private void GrantIpPbxCertificateAccess(IdentityReference identityRef)
        {
            string fileName = string.Empty;
            bool localSystem = false;
            const string CertificateFolder = @"Microsoft\Crypto\RSA\MachineKeys\";

            fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CertificateFolder);

            X509Store store = new X509Store("My", StoreLocation.LocalMachine);
            try
            {
                // get filename of the private key
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySubjectName, "IpPbx", false);
                // Exactly one certificate with "IpPbx" in its subject name is expected.
                // InstallIpPbxCertificate removes all earlier matches before adding the new one,
                // so any other count is treated as an error.
                if (found.Count != 1)
                {
                    this.LogMessage(TraceEventType.Error, "Cannot find IpPbx certificate");
                    throw new IpPbxConfigTaskException("Cannot find IpPbx certificate");
                }

                // The private key file lives under the machine key folder and is named by the key
                // container's unique name, so that name is appended to the folder path to get the
                // file whose ACL is changed.
                var key = (RSACryptoServiceProvider)found[0].PrivateKey;
                fileName += key.CspKeyContainerInfo.UniqueKeyContainerName;
                this.LogMessage(TraceEventType.Information, "Certificate file name: {0}", fileName);
            }
            catch (Exception ex)
            {
                this.LogException(TraceEventType.Error, ex, "Error finding private key file");
                throw;
            }
            finally
            {
                store.Close();
            }

            try
            {
                FileInfo fi = new FileInfo(fileName);
                if (!fi.Exists)
                {
                    string msg = string.Format(CultureInfo.InvariantCulture, "Cannot find certificate file: {0}", fileName);
                    this.LogMessage(TraceEventType.Error, msg);
                    throw new IpPbxConfigTaskException(msg);
                }

                // try to add access rule without stronger privileges
                bool retry = false;
                // The loop runs at most twice. The first UnauthorizedAccessException takes
                // ownership of the key file and retries; a second one is rethrown.
                do
                {
                    FileSecurity fs = fi.GetAccessControl();
                    // Adds ReadAndExecute for the CDS identity next to the existing rules; nothing
                    // already on the key file is removed.
                    fs.AddAccessRule(new FileSystemAccessRule(identityRef, FileSystemRights.ReadAndExecute, AccessControlType.Allow));
                    try
                    {
                        fi.SetAccessControl(fs);

                        // yes, success. exit loop
                        retry = false;
                    }
                    catch (System.UnauthorizedAccessException accessException)
                    {
                        if (!retry)
                        {
                            // take ownership and retry the set of security access rule
                            NativeMethods.AdjustTakeOwnershipPrivilege(true);
                            // Remembers that the take-ownership privilege was enabled so the
                            // finally block turns it off again, whether the grant succeeds or
                            // fails.
                            localSystem = true;

                            // take ownership over private key file
                            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                            FileSecurity fileSecurity = fi.GetAccessControl(AccessControlSections.Owner);

                            // currentUser.Owner is of type IdentityReference
                            // since IdentityReference can be translated
                            // to type SecurityIdentifer
                            fileSecurity.SetOwner(currentUser.Owner);

                            // Update the existing FileSecurity object with the filesecurity.SetOwner method................
                            fi.SetAccessControl(fileSecurity);

                            // remember to loop and retry the add access rule.
                            retry = true;
                        }
                        else
                        {
                            // stop this already and rethrow
                            this.LogException(TraceEventType.Error, accessException, "Error setting private key access rights.");
                            throw;
                        }
                    }
                }
                while (retry);

                this.LogMessage(TraceEventType.Verbose, " Certificate file access permissions set");
            }
            catch (Exception ex)
            {
                this.LogException(TraceEventType.Error, ex, "Error setting private key access rights.");
                throw;
            }
            finally
            {
                if (localSystem)
                {
                    NativeMethods.AdjustTakeOwnershipPrivilege(false);
                }
            }
        }

        // ---------------------------------------------   database file and storage configuration -------------------------------------------
        public override void OnLoad()
        {
            base.OnLoad();

            // disable IpPbxServiceControllerExtensions messages
            IpPbxServiceControllerExtensions.GenerateConsoleOutput = false;
        }

        /// <summary>
        /// Configures cds file storage depending on unattended parameters <see cref="IpPbxBaseConfigurationTask.Parameters"/>
        /// </summary>
        private void ConfigureCDSFileManager()
        {
            FileDataManagerConfig check = new Setup("127.0.0.1", this.sqlIpPbxConnection, this.sqlAdminConnection).GetFileDatamanagerConfig();

            bool sqlIpPbxUseFileSystem = (bool)this.Parameters["SQLIpPbxUseFileSystem"];

            // optional:[d]
            string sqlIpPbxFileStorePath = (string)this.Parameters["SQLIpPbxFileDataPath"];
            // Default path is CommonApplicationData\<ManufacturerName>\<DefaultFileStorePath>\,
            // ending in a backslash.
            if (string.IsNullOrEmpty(sqlIpPbxFileStorePath))
            {
                StringBuilder builder = new StringBuilder();

                builder.AppendFormat(
                    "{0}\\{1}\\{2}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    Resources.ManufacturerName,
                    Resources.DefaultFileStorePath);

                sqlIpPbxFileStorePath = builder.ToString();
            }

            if (sqlIpPbxUseFileSystem)
            {
                // The category list is replaced by these five fixed categories; any other category
                // stored before is dropped.
                check.CategoryList.Clear();
                check.CategoryList.Add(PreDefinedFileCategory.CLLService.ToString());
                check.CategoryList.Add(PreDefinedFileCategory.NgaService.ToString());
                check.CategoryList.Add(PreDefinedFileCategory.SdtHubService.ToString());
                check.CategoryList.Add(PreDefinedFileCategory.GreetingService.ToString());
                check.CategoryList.Add(PreDefinedFileCategory.GopherService.ToString());

                // Only logged; the parameter path replaces the stored one in either case.
                if (check.FileDataPath == null || string.Compare(check.FileDataPath.ToString(), sqlIpPbxFileStorePath, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    this.LogMessage(TraceEventType.Information, "Current filestore path different from path defined in unattended configuration.");
                }

                this.LogMessage(TraceEventType.Information, "Use file system storage, path '{0}'", sqlIpPbxFileStorePath);

                // use local file system storage
                DirectoryInfo dirinfo = new DirectoryInfo(sqlIpPbxFileStorePath);
                // The folder is created when missing, so its ACL can be set and checked below.
                if (!dirinfo.Exists)
                {
                    dirinfo.Create();
                }

                check.FileDataPath = dirinfo;

                // set impersonation config and access rights
                try
                {
                    string fileStorageAccount = (string)this.Parameters["SQLIpPbxFileStorageUserName"];

                    if (string.IsNullOrEmpty(fileStorageAccount))
                    {
                        this.LogMessage(TraceEventType.Information, "CDS uses own account to access local file storage");

                        // default: CDS uses own account
                        check.SetImpersonationConfig(string.Empty, string.Empty, string.Empty);

                        // set access to CDS service account
                        this.GrantCDSFileStorageAccess(dirinfo, string.Empty, string.Empty);
                    }
                    else
                    {
                        string fileStoragePassword = (string)this.Parameters["SQLIpPbxFileStoragePassword"];

                        string fileStorageDomainName;
                        string fileStorageUserName;
                        // Throws when the account name has more than one separator, so an invalid
                        // account stops the task before anything is saved.
                        ExtractDomainAndUserName(fileStorageAccount, out fileStorageDomainName, out fileStorageUserName);

                        check.SetImpersonationConfig(fileStorageUserName, fileStorageDomainName, fileStoragePassword);

                        this.LogMessage(TraceEventType.Information, "CDS uses '{0}' to access local file storage", fileStorageAccount);
                        this.GrantCDSFileStorageAccess(dirinfo, fileStorageDomainName, fileStorageUserName);
                    }

                    this.LogMessage(TraceEventType.Information, "Check local file storage access");
                    // Runs after access is granted, so the check sees the new rights.
                    check.CheckFileDataPath(dirinfo);
                }
                catch (IOException ex)
                {
                    this.LogException(TraceEventType.Error, ex, "file storage path invalid. Cannot continue");
                    throw;
                }
                catch (SBaseException ex)
                {
                    this.LogException(TraceEventType.Error, ex, "file storage path invalid. Cannot continue");
                    throw;
                }
            }
            else
            {
                // no file system storage
                check.CategoryList.Clear();
            }

            // Saved in both branches, so switching file storage off also takes effect.
            check.SaveDataManagerConfig();
        }

        /// <summary>
        /// Check and set local file storage access. Assumes that CDS file categories are given and a valid file storage path has been checked.
        /// </summary>
        /// <param name="storageFolder">path</param>
        /// <param name="fileStorageDomainName">user account domain name, or an empty if windows domain is used</param>
        /// <param name="fileStorageUserName">user account, or an empty if windows domain is used</param>
        private void GrantCDSFileStorageAccess(DirectoryInfo storageFolder, string fileStorageDomainName, string fileStorageUserName)
        {
            IdentityReference identityRef = null;

            // An empty user name means the CDS service account, which is null on systems older
            // than XP.
            if (string.IsNullOrEmpty(fileStorageUserName))
            {
                identityRef = this.GetCDSServiceAccount();
            }
            else
            {
                identityRef = new NTAccount(fileStorageDomainName, fileStorageUserName);
            }

            // inheritance flags for all sub folders
            DirectorySecurity directorySecurity = storageFolder.GetAccessControl();

            // Using this instead of the "Everyone" string.......................
            FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(
                identityRef,
                FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);

            directorySecurity.AddAccessRule(fileSystemAccessRule);
            storageFolder.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// Extract user and domain name.
        /// </summary>
        /// <param name="fileStorageAccount">An account name like 'MyDomain\MyUser' or 'MyUser@MyDomain' or 'MyUser'.</param>
        /// <param name="fileStorageDomainName">An empty if not defined</param>
        /// <param name="fileStorageUserName">Account name part</param>
        private static void ExtractDomainAndUserName(string fileStorageAccount, out string fileStorageDomainName, out string fileStorageUserName)
        {
            string[] userNameParts = fileStorageAccount.Split('\\', '/', '@');
            fileStorageDomainName = string.Empty;
            fileStorageUserName = string.Empty;

            // got domain\user or user@domain
            if (userNameParts.Length == 2)
            {
                // The '@' form puts the domain second, the backslash form first.
                if (fileStorageAccount.Contains('@'))
                {
                    fileStorageDomainName = userNameParts[1];
                    fileStorageUserName = userNameParts[0];
                }
                else
                {
                    fileStorageDomainName = userNameParts[0];
                    fileStorageUserName = userNameParts[1];
                }

                return;
            }

            // got user
            if (userNameParts.Length == 1)
            {
                // A bare user name is taken as a local account on this machine.
                fileStorageDomainName = Environment.MachineName;
                fileStorageUserName = userNameParts[0];
                return;
            }

            // Three or more parts, for example "a\b\c", are rejected.
            throw new IpPbxConfigTaskException("Invalid SQLIpPbxFileStorageUserName");
        }
    }
}
