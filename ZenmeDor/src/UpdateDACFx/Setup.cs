/*
 * Installs, updates, restores and repairs the configuration SQL database, and prepares the host
 * around it. Two SDBConnection fields carry the shared state. The admin connection performs
 * deployments, grants and option changes. The production connection is a SQL login that
 * CheckDBSecurity maps and that WriteConnectionString tests and stores in the registry. The
 * database flows run create or update first, then login setup, then the registry write, and
 * CheckStaticConfiguration afterwards fills ids, profiles, HTTP URL reservations and SSL bindings
 * using files beside the assembly. Other members upload vendor packages, move file data between
 * database and disk, set up two LDAP directory users and raise OnProgress during long runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Extensions;
using LanvaNex.File;
using LanvaNex.Factories;
using LanvaNex.Config;

namespace ZenmeDor.UpdateDACFx
{
	/// <summary>
    /// Verwaltung der Initialisierung und des Updates
	/// </summary>
	public class Setup
	{
        /// <summary>
        /// ClassTrace for Tracing. The TraceLevel is set via the IpPbx administration tool
        /// </summary>
        static private STraceInfo ClassTrace = new STraceInfo(TraceModules.MODULE, typeof(Setup));

        /// <summary>
        /// Compared only in UpdateFromOlderVersion, against the SchemaVersion read before any
        /// update step runs. The abort test is a strict less-than, so a database at exactly this
        /// version is still allowed the repair.
        /// </summary>
        private const int MinimumRepairSchemaVersion = 900008;
        /// <summary>
        /// Option codes and the encoding value passed to the ADSI SetOption call in
        /// SetAdLdsUserPassword. The first two select which option is set, and the third is the
        /// value given for the password method option.
        /// </summary>
        private const long ADS_OPTION_PASSWORD_PORTNUMBER = 6L;
        private const long ADS_OPTION_PASSWORD_METHOD = 7L;
        private const int ADS_PASSWORD_ENCODE_CLEAR = 1;
        /// <summary>
        /// Relative names used by ConfigureAdLds. The two user names get a CN= prefix there, while
        /// the phonebook container already carries it. With base DN O=pbx they give
        /// CN=Administrator,O=pbx, CN=Reader,O=pbx and CN=GlobalPhonebook,O=pbx.
        /// </summary>
        private const string AdLdsAdministratorName = "Administrator";
        private const string AdLdsReaderName = "Reader";
        private const string AdLdsGlobalPhonebookContainerName = "CN=GlobalPhonebook";

        /// <summary>
        /// Production connection: the SQL login the service uses. It must not use integrated
        /// security when it is written to the registry. CheckDBSecurity may fill in its password,
        /// and restoreDatabase changes its DBName together with that of the admin connection.
        /// </summary>
        private SDBConnection				m_CDSDBConnection;
        /// <summary>
        /// Connection for every schema, deployment, grant and option step. The single-argument
        /// constructor derives it from the registry connection with Windows authentication. The
        /// four-argument constructor takes it from the caller after checking that it names the same
        /// instance and database as the production connection.
        /// </summary>
        private SDBConnection m_CDSDBConnectionAdmin;

        /// <summary>
        /// Client library manager that InitMembers configures for anonymous TCP calls to this
        /// machine. UploadVendorPackages does not use it and instead takes the manager to use as a
        /// parameter.
        /// </summary>
        private SWConfigDataClientLib.LibManager m_LibManager;
        /// <summary>
        /// Authenticated Windows identity captured once in InitMembers. CreateDatabase and
        /// restoreDatabase grant its name the DefaultAdminProfile, and CurrentUser exposes it.
        /// </summary>
        private WindowsIdentity m_CurrentUser;
        /// <summary>
        /// Used by restoreDatabase to stop the service before the database is replaced.
        /// </summary>
        private ZenmeDor.CDSManager.CDSManager m_CDSManager;
		/// <summary>
		/// Set by the constructors and read back through the CDSServer and TCPPort properties.
		/// </summary>
		private string m_CDSServer;
        private ushort m_TCPPort;

        /// <summary>
        /// Created in each constructor. restoreDatabase and UpdateFromOlderVersion each replace it.
        /// Because a restore calls the update, Report after a restore holds only the entries
        /// written during that update.
        /// </summary>
        private UpdateReport                m_report;

        /// <summary>
        /// the registry key containing the IpPbx Database connection
        /// </summary>
        static string key = "Ippbx ConfigDataStore Configuration";

        /// <summary>
        /// Server to use for Operation
        /// </summary>
        public string CDSServer { get { return m_CDSServer; } set { m_CDSServer = value; } }
        /// <summary>
        /// TCP port to use for Operation
        /// </summary>
        public ushort TCPPort { get { return m_TCPPort; } set { m_TCPPort = value; } }

        /// <summary>
        /// Current Windows user
        /// </summary>
        public IIdentity CurrentUser { get { return m_CurrentUser; } }

        /// <summary>
        /// Report of last Update-Operation
        /// </summary>
        public UpdateReport Report { get { return m_report; } }

        /// <summary>
        /// Default Profile to use
        /// </summary>
        public static string DefaultAdminProfile = "IpPbxAdministrator";

        /// <summary>
        /// Default Profile to use
        /// </summary>
        public static string DefaultUserAdminProfile = "none";

        /// <summary>
        /// Default Profile to use
        /// </summary>
        public static string DefaultFeatureProfile = "Advanced";

        /// <summary>
        /// Default Profile to use
        /// </summary>
        public static string DefaultEmptyFeatureProfile = "Empty";

        /// <summary>
        /// Default Profile for the srv.exe
        /// </summary>
        public static string IpPbxSrvProfile = "IpPbxServer";
		
		/// <summary>
		/// Initialize Setup-Object "localhost" is used as computername
		/// </summary>
		public Setup() : this("127.0.0.1", (ushort)SWConfigDataClientLib.LibManager.DefaultTCPPort)
		{
		}

        /// <summary>
        /// Uses the client library's default TCP port. Field setup and all connection checks happen
        /// in the four-argument constructor.
        /// </summary>
        public Setup(string CDSServer, SDBConnection productionConnection, SDBConnection adminConnection) : this(CDSServer, (ushort) SWConfigDataClientLib.LibManager.DefaultTCPPort, productionConnection, adminConnection)
        {
        }

        /// <summary>
        /// Builds the object from caller-supplied connections instead of the registry. Fields are
        /// assigned before the checks. A failed check throws SArgumentException before InitMembers
        /// runs, so no current user is captured for such an object.
        /// </summary>
        public Setup(string CDSServer, ushort TCPPort, SDBConnection productionConnection, SDBConnection adminConnection)
        {
            m_CDSServer = CDSServer;
            m_TCPPort = TCPPort;
            m_CDSManager = new ZenmeDor.CDSManager.CDSManager();
            m_LibManager = new SWConfigDataClientLib.LibManager();
            m_report = new UpdateReport();
            m_CDSDBConnection = productionConnection;
            m_CDSDBConnectionAdmin = adminConnection;

            // Both connections must point at the same instance and database (compared
            // case-insensitively). The admin connection deploys and grants while the production
            // connection is the one stored for the service.
            if (!productionConnection.DBInstance.ToLower().Equals(adminConnection.DBInstance.ToLower()))
                throw new SArgumentException("ProductionConnection and AdminConnection must have same DBInstance");
            if (!productionConnection.DBName.ToLower().Equals(adminConnection.DBName.ToLower()))
                throw new SArgumentException("ProductionConnection and AdminConnection must have same DBName");
            // The production connection is written to the registry and uses a SQL login whose
            // password CheckDBSecurity may create. Integrated security is therefore rejected here
            // and in WriteConnectionString.
            if (productionConnection.IntegratedSecurity)
                throw new SArgumentException("ProductionConnection cannot use intergrated Security");

            // Must follow the assignments above, because InitMembers configures m_LibManager and
            // throws when the Windows identity is not authenticated.
            InitMembers();
        }

		/// <summary>
        /// Initialize Setup-Object
		/// </summary>
        /// <param name="CDSServer">ComputerName of Server</param>
		public Setup(string CDSServer) : this(CDSServer, (ushort)SWConfigDataClientLib.LibManager.DefaultTCPPort)
		{
		}

        /// <summary>
        /// Initialize Setup-Object
        /// </summary>
        /// <param name="CDSServer">ComputerName of Server</param>
        /// <param name="TCPPort">TCP port of Server</param>
        public Setup(string CDSServer, ushort TCPPort)
        {
            ClassTrace.TraceInfo("Setup", "({0},{1})", CDSServer, TCPPort);

            m_CDSServer = CDSServer;
            m_TCPPort = TCPPort;
            m_CDSManager = new ZenmeDor.CDSManager.CDSManager();
            m_LibManager = new SWConfigDataClientLib.LibManager();
            m_report = new UpdateReport();

            // A missing or unreadable registry entry makes this call rethrow, so this constructor
            // cannot complete without a stored IpPbx connection.
            m_CDSDBConnection = GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx);
            // The admin connection copies the registry connection without its password and
            // switches to Windows authentication. Schema work then runs as the current Windows
            // user.
            m_CDSDBConnectionAdmin = new SDBConnection(m_CDSDBConnection.ConnectionString(false));
            m_CDSDBConnectionAdmin.IntegratedSecurity = true;

            InitMembers();
        }

        #region Database functions
        /// <summary>
        /// Initializes all members of the Setup class
        /// MUST be called after m_CDSDBConnection, m_CDSDBConnectionAdmin, m_LibManager and m_CDSManager were set
        /// </summary>
        private void InitMembers()
        {
            // A non-authenticated identity aborts construction. The current user is later granted
            // the IpPbxAdministrator profile, so an anonymous context would be useless.
            if (WindowsIdentity.GetCurrent().IsAuthenticated)
                m_CurrentUser = WindowsIdentity.GetCurrent();
            else throw new SSystemException("Cannot retrieve the current user context");

            // Only the machine name is set as base URL, so the client library always talks to the
            // local server over TCP without authentication, whatever CDSServer holds.
            m_LibManager.WSBaseUrl = Environment.MachineName;

            // Anonymous authentication and plain TCP are set after the base URL. m_LibManager
            // keeps these settings for the lifetime of this object.
            m_LibManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.Anonymous;
            m_LibManager.BaseProtocol = SWConfigDataClientLib.SProxyObject.BaseProtocol.Tcp;

        }

        /// <summary>
        /// This function Reads the Connection-Data from Registry
        /// </summary>
        /// <returns>Connection of the given type</returns>
        public static SDBConnection GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType connectionType)
        {
            try
            {
                // Reads the entry of the given type under the registry key name held in key, which
                // is the same key WriteConnectionString writes to.
                return SDBConnection.FromRegistry(key, connectionType);
            }
            catch (Exception e)
            {
                // Only the message is traced as a warning, and the full exception appears only at
                // verbose level. throw; then passes the original exception with its stack to the
                // caller.
                ClassTrace.TraceWarning(e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                throw;
            }
        }

        #region public static IpPbxDateBase[] GetAllIppbx()
        /// <summary>
        /// Lists every database on the instance that answers both probe queries, each with its
        /// latest schema version. One SqlConnection serves the whole scan. Only errors inside a
        /// single database probe are swallowed, so an unreadable database is left out rather than
        /// failing the call.
        /// </summary>
        [Obsolete("Use class SDBConnection to enumerate databases.")]
        public static IpPbxDataBase[] GetAllIppbxDatabases(SDBConnection connection)
        {
            #region local Variables
            ArrayList Result = new ArrayList();
            // The same two-flag ConnectionString form is passed to createNewDatabase,
            // DeployDacPackage, backup and restore.
            SqlConnection dbConnection = new SqlConnection(connection.ConnectionString(false, true));
            #endregion
            #region Code
            // Open runs before the try, so a failed open throws straight to the caller with
            // nothing to close.
            dbConnection.Open();
            try
            {
                // Names are collected and the reader is closed before the per-database queries,
                // because the same SqlConnection cannot run further commands while a reader is
                // open on it.
                StringCollection names = new StringCollection();

                SqlCommand command = new SqlCommand("select name from dbo.sysdatabases", dbConnection);
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    names.Add(reader.GetValue(0).ToString());
                }
                reader.Close();

                foreach (string name in names)
                {
                    try
                    {
                        // The name is bracket-quoted with ']' doubled. A database named a]b
                        // becomes [a]]b].
                        string quotedName = "[" + name.Replace("]", "]]") + "]";
                        // Test if RedialDB
                        object count = new SqlCommand(string.Format("Select Count(*) from {0}.dbo.RedialItems", quotedName), dbConnection).ExecuteScalar();
                        // The RedialItems query only has to succeed. A database without that table
                        // throws, the empty catch skips it, and its count is never used because
                        // this line overwrites it. The version comes from the SchemaVersion row
                        // with the largest DateTime.
                        count = new SqlCommand(string.Format("Select Version from {0}.dbo.SchemaVersion where DateTime = (Select Max(DateTime) from {0}.dbo.SchemaVersion)", quotedName), dbConnection).ExecuteScalar();
                        // Only databases whose newest SchemaVersion row holds an int are listed. A
                        // NULL result or another type skips the database.
                        if (count is int)
                            Result.Add(new IpPbxDataBase(name, (int)count));
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // Runs even when the sysdatabases query throws. That exception then reaches the
                // caller after the connection has been closed and disposed.
                dbConnection.Close();
                dbConnection.Dispose();
                dbConnection = null;
            }
            // Copies the ArrayList into a typed array, in the same order the names were read.
            IpPbxDataBase[] ret = new IpPbxDataBase[Result.Count];
            int j = 0;
            foreach (IpPbxDataBase db in Result)
            {
                ret[j++] = db;
            }
            return ret;
            #endregion
        }

        /// <summary>
        /// Read-only name and version pair returned by GetAllIppbxDatabases. The internal
        /// constructor keeps code outside this assembly from creating one.
        /// </summary>
        public class IpPbxDataBase
        {
            private string m_Name;
            private int m_SchemaVersion;

            public string Name { get { return m_Name; } }
            public int SchemaVersion { get { return m_SchemaVersion; } }

            internal IpPbxDataBase(string name, int SchemaVersion)
            {
                m_Name = name;
                m_SchemaVersion = SchemaVersion;
            }
        };
        #endregion

        #region public void UploadVendorPackages(SWConfigDataClientLib.LibManager libManager)

        /// <summary>
        /// Extracts every matching zip beside the application into the temp folder, reads its
        /// content.xml and keeps one package per PackageId. It then rebuilds, uploads, imports and
        /// activates each package through libManager. Nothing catches exceptions here, so a bad
        /// archive or a failed upload stops the run and leaves later packages untouched.
        /// </summary>
        public void UploadVendorPackages(SWConfigDataClientLib.LibManager libManager)
        {
            ClassTrace.Trace("UploadVendorPackages", string.Empty, string.Empty);
            // Searches the AppDomain base directory, not the current working directory.
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            ClassTrace.Trace("UploadVendorPackages", "Working dir is: {0}", dir);
            System.IO.FileInfo[] files = dir.GetFiles("IpPbx.DCF.Provisioning.*.zip");
            // With no packages the method returns before libManager is touched, so its pool and
            // request timeout stay as they were.
            if (files.Length == 0)
            {
                ClassTrace.TraceWarning("UploadVendorPackages", "No vendor packages found in {0}", dir.FullName);
                return;
            }

            ClassTrace.Trace(string.Format("{0} vendor packages found for possible upload", files.Length));

            Dictionary<string, IpPbx.DCF.Provisioning.Model.Content> packageContentDict = new Dictionary<string, IpPbx.DCF.Provisioning.Model.Content>();
            foreach (System.IO.FileInfo vendorPackage in files)
            {
                // The vendor name is the file name without the fixed prefix.
                // IpPbx.DCF.Provisioning.Acme.zip gives "Acme", which also names the temp
                // extraction folder.
                string vendorName = System.IO.Path.GetFileNameWithoutExtension(vendorPackage.Name)
                                    .Substring("IpPbx.DCF.Provisioning.".Length);

                // A package without content.xml returns null and is skipped. Its extracted folder
                // stays in the temp path until the next extraction for the same vendor deletes it.
                var packageContent = GetVendorPackageContent(vendorName, vendorPackage.FullName);
                if (packageContent != null)
                {
                    // Packages are keyed by PackageId. When two zip files carry the same id, the
                    // one enumerated last wins.
                    packageContentDict[packageContent.PackageId] = packageContent;
                }
            }

            int count = 0;

            libManager.ClearPool();
            // Uploading and importing a package can take long, so the request timeout is raised to
            // 50000 ms after the pool is cleared.
            libManager.RequestTimeout = 50000;

            // This adapter is created without a connection string. The adapters in CreateDatabase
            // and UpdateReportDB pass the admin connection instead.
            IpPbx.Configuration.Controller.Adapter.PlatformDataAdatper configAdapter = new IpPbx.Configuration.Controller.Adapter.PlatformDataAdatper();

            // Dictionary enumeration order is not defined, so the upload order across vendors is
            // not fixed.
            foreach (var packageContent in packageContentDict.Values)
            {
                // Draft packages in the database are ignored. Only a non-draft package with the
                // same id is replaced.
                IpPbx.Configuration.Model.Entities.VendorPackage packageInDb = configAdapter.GetVendorPackages()
                            .FirstOrDefault(x => x.PackageId == packageContent.PackageId && x.State != IpPbx.Configuration.Model.Entities.VendorPackageState.Draft);
                var tempDirectory = new System.IO.DirectoryInfo(System.IO.Path.GetTempPath());
                // The directory is the one GetVendorPackageContent extracted into. Both use the
                // temp path plus the vendor name, so the two must stay in step.
                var unzippedDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(tempDirectory.FullName, packageContent.VendorName));
                // packageInDb comes from a fresh GetVendorPackages call on every iteration. When
                // it is null, the package is added as new. Otherwise the stored non-draft version
                // is removed before the upload.
                var uploadResult = this.UploadVendorPackage(libManager, tempDirectory, packageContent, unzippedDirectory, packageInDb);
                if (uploadResult)
                {
                    count++;
                }
            }

            ClassTrace.Trace("UploadVendorPackages", "{0} packages uploaded.", count);
        }

        /// <summary>
        /// Extracts the archive into &lt;temp&gt;\&lt;vendorName&gt; and deserializes content.xml
        /// from its root. The extracted tree stays on disk because UploadVendorPackages later
        /// rezips that same folder, so it must survive until the upload.
        /// </summary>
        private IpPbx.DCF.Provisioning.Model.Content GetVendorPackageContent(string vendorName, string vendorPackagePath)
        {
            ClassTrace.Trace("GetVendorPackageContent", string.Empty, string.Empty);

            ClassTrace.Trace("GetVendorPackageContent", "Check vendor package {0}", vendorPackagePath);

            var tempDirectory = new System.IO.DirectoryInfo(System.IO.Path.GetTempPath());
            var unzippedDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(tempDirectory.FullName, vendorName));
            // An old extraction is removed first, because ExtractToDirectory throws when a target
            // file already exists.
            if (unzippedDirectory.Exists)
            {
                //cleanup
                unzippedDirectory.Delete(true);
            }
            // Recreated empty, so only files from this archive are present when content.xml is
            // looked up.
            unzippedDirectory.Create();
            System.IO.Compression.ZipFile.ExtractToDirectory(vendorPackagePath, unzippedDirectory.FullName);
            // Only a content.xml at the root of the archive is found. One inside a subfolder makes
            // the package count as invalid.
            if (!new System.IO.FileInfo(System.IO.Path.Combine(unzippedDirectory.FullName, "content.xml")).Exists)
            {
                ClassTrace.TraceError("GetVendorPackageContent", "No content.xml found in {0}", unzippedDirectory.FullName);
                return null;
            }
            else
            {
                // Deserialization errors are not caught and propagate through UploadVendorPackages
                // to its caller.
                return IpPbx.DCF.Provisioning.Model.Content.DeserializeFromFile(System.IO.Path.Combine(unzippedDirectory.FullName, "content.xml"));
            }
        }

        /// <summary>
        /// Replaces or adds one vendor package. It removes the stored copy if there is one, zips
        /// the extracted folder as &lt;PackageId&gt;.zip in the temp path, adds that zip as a file,
        /// imports it by its file id and activates the new version.
        /// </summary>
        private bool UploadVendorPackage(SWConfigDataClientLib.LibManager libManager, System.IO.DirectoryInfo tempDirectory, IpPbx.DCF.Provisioning.Model.Content vendorContent,
            System.IO.DirectoryInfo unzippedDirectory, IpPbx.Configuration.Model.Entities.VendorPackage packageInDb)
        {
            ClassTrace.Trace("UploadVendorPackage", string.Empty, string.Empty);

            if (packageInDb != null)
            {
                ClassTrace.Trace("Update existing vendor package for vendor " + vendorContent.VendorName);
                // An active package is deactivated before it is deleted. Deletion follows in both
                // states.
                if (packageInDb.State == IpPbx.Configuration.Model.Entities.VendorPackageState.Active)
                {
                    // The false flag deactivates the stored version. The same call with true at
                    // the end activates the new one.
                    libManager.GetDcfFacade().ActivateVendorPackage(packageInDb.PackageId, packageInDb.Version, false);
                }

                // Deletion uses the version stored in the database, which can differ from the
                // version in the new content.xml.
                libManager.GetDcfFacade().DeleteVendorPackage(packageInDb.PackageId, packageInDb.Version);
            }
            else
            {
                ClassTrace.Trace("Upload new vendor package for vendor " + vendorContent.VendorName);
            }

            //Create zip file
            var zipFile = new System.IO.FileInfo(System.IO.Path.Combine(tempDirectory.FullName, string.Format("{0}.zip", vendorContent.PackageId)));
            // An older zip with the same name is deleted first, because
            // ZipFile.CreateFromDirectory throws when the destination file exists.
            if (zipFile.Exists)
            {
                zipFile.Delete();
            }
            // The archive holds the folder's contents without the folder itself, so content.xml
            // sits at the root again, as GetVendorPackageContent expects.
            System.IO.Compression.ZipFile.CreateFromDirectory(unzippedDirectory.FullName, zipFile.FullName);

            // The zip is stored with the vendor-package scope and the Builder category. The import
            // below reads the FileID of the returned entry.
            var fileListEntry = libManager.GetFilesFacade().AddIpPbxFile(zipFile.Name,
                SWConfigDataClientLib.Proxies.Files.FileScope.FileDataFileDCFVendorPackage,
                SWConfigDataClientLib.Proxies.Files.PreDefinedFileCategory.Builder,
                0, false, false, "Builder package", false, false, string.Empty, zipFile.FullName, true, true);

            // The new package is imported from the uploaded file and then activated. The result is
            // always true, and failures surface as exceptions.
            libManager.GetDcfFacade().ImportVendorPackageFile(fileListEntry.FileID);
            // Activation uses the id and version from content.xml, so the version made active is
            // the one just imported.
            libManager.GetDcfFacade().ActivateVendorPackage(vendorContent.PackageId,vendorContent.Version, true);

            return true;
        }

        #endregion

        #region public void GetDatabaseSchema(out bool databaseExists, out bool databaseIdUpToDate)
        /// <summary>
        /// Reads the current schema of the Dabase
        /// </summary>
        /// <param name="databaseExists">Identify if Database already exists</param>
        /// <param name="databaseIdUpToDate">Identify if Database has the newest status</param> 
        public void GetDatabaseSchema(out bool databaseExists, out bool databaseIdUpToDate, out SDBConnection.ConnectionType databaseType)
        {
            // Same as the four-output overload, with the found schema version discarded.
            int count;
            GetDatabaseSchema(out databaseExists, out databaseIdUpToDate, out databaseType, out count);
        }

        /// <summary>
        /// Reads the current schema of the Dabase
        /// </summary>
        /// <param name="databaseExists">Identify if Database already exists</param>
        /// <param name="databaseIsUpToDate">Identify if Database has the newest status</param> 
        public void GetDatabaseSchema(out bool databaseExists, out bool databaseIsUpToDate, out SDBConnection.ConnectionType databaseType, out int FoundSchemaVersion)
        {
            // Fills four outputs from the admin connection: existence, database type, whether the
            // bundled dacpac version equals the one recorded in the database, and the integer
            // schema version. SBaseException failures are reported through the outputs. Any other
            // exception is traced and rethrown.
            ClassTrace.TraceInfo("()");

            // These values stay when the existence check itself throws an SBaseException.
            // databaseIsUpToDate is assigned on every path below instead.
            databaseExists = false;
            FoundSchemaVersion = 0;
            databaseType = SDBConnection.ConnectionType.Undefined;
            try
            {
                ClassTrace.TraceInfo("Checking for Database....");
                // Existence, type, schema version and recorded dacpac version are all read through
                // the admin connection.
                databaseExists = m_CDSDBConnectionAdmin.Exist;
                ClassTrace.TraceVerbose("Done");

                if (databaseExists)
                {
                    ClassTrace.TraceInfo("Checking for Schema....");
                    databaseType = m_CDSDBConnectionAdmin.GetDatabaseType();
                    // count is the integer schema version. It is reported through
                    // FoundSchemaVersion and kept separate from the dacpac Version compared below.
                    int count = m_CDSDBConnectionAdmin.SchemaVersion;
                    // The dacpac files are looked up beside this assembly's location, not in the
                    // AppDomain base directory that UploadVendorPackages and
                    // RepairDbCollationConsistency use.
                    System.IO.FileInfo fi = new System.IO.FileInfo(GetType().Assembly.Location);

                    string dacpacFile = fi.DirectoryName;
                    // For a database type other than IpPbx or Reporting, dacpacFile stays the
                    // directory path and loading it fails. That exception goes to the generic
                    // handler and is rethrown.
                    if (databaseType == SDBConnection.ConnectionType.IpPbx)
                        dacpacFile = System.IO.Path.Combine(dacpacFile, "IpPbx.Database.dacpac");
                    else if (databaseType == SDBConnection.ConnectionType.Reporting)
                        dacpacFile = System.IO.Path.Combine(dacpacFile, "IpPbx.Sdc.Reporting.Database.dacpac");

                    // The expected version is written to the config file on every check, so the
                    // file always matches the dacpac that ships next to this assembly.
                    Version newVersion = GetVersion(dacpacFile, out _);
                    ConfigFile.WriteExpectedDatabaseVersion(newVersion);

                    Version currentVersion = m_CDSDBConnectionAdmin.GetCurrentDacPackVersion();
                    databaseIsUpToDate = newVersion.Equals(currentVersion);
                    FoundSchemaVersion = count;

                    ClassTrace.TraceInfo("GetDatabaseSchema", string.Format("Found Schema {0} {1} Schema {2}",
                        databaseType, currentVersion, FoundSchemaVersion));
                }
                else
                {
                    databaseIsUpToDate = false;
                }
            }
            catch (SBaseException e)
            {
                // The type is reset and the database is reported as not up to date. databaseExists
                // keeps whatever the existence check already found.
                databaseType = SDBConnection.ConnectionType.Undefined;
                databaseIsUpToDate = false;
                ClassTrace.TraceError("GetDatabaseSchema", e.Message);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);
            }
            catch (Exception e)
            {
                // Any other failure, such as a dacpac that cannot be loaded, is traced and passed
                // on to the caller.
                ClassTrace.TraceError("GetDatabaseSchema", e.Message);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
            
        }
        #endregion

        #region public void CreateDatabase(bool overrideWhenExits)
        /// <summary>
        /// Creates the main database if needed, deploys the bundled dacpac and records its version.
        /// It then sets database options, maps the production login, initializes data, makes the
        /// current Windows user an administrator, stores the connection and removes
        /// change-management triggers, in that order. Any failure is traced through TraceException
        /// and rethrown, and steps already done stay in place.
        /// </summary>
        public void CreateDatabase(bool overrideWhenExits, bool createAndRename, bool createSchemaOnly)
        {
            ClassTrace.Trace("CreateDatabase", "{0},{1},{2}", overrideWhenExits, createAndRename, createSchemaOnly);

            try
            {
                // The last progress report passes Current 7 of Estimated 8, so CurrentPercentage
                // ends at 7 / 8 * 100 = 87.5 for this method.
                int Estimated = 8;
                int Current = 0;

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.CheckingDatabasePleaseWait, Current++, Estimated);

                ZenmeDor.DatabaseManager.DatabaseManager dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
                bool need;

                ClassTrace.TraceInfo("Checking existing Database....");
                // need is true when the database is missing. It drives both the abort checks and
                // whether createNewDatabase runs.
                need = !m_CDSDBConnectionAdmin.Exist;
                ClassTrace.TraceVerbose("done");

                // Existing database without override: abort. Missing database with
                // createSchemaOnly: abort, because there is nothing to put a schema into.
                if (!need && !overrideWhenExits)
                    throw new SConfigException("Database already exists.");

                if (need && createSchemaOnly)
                    throw new SConfigException("Database does not exists.");


                // With overrideWhenExits the schema is redeployed onto the existing database. Only
                // a missing database is created first.
                if (need | overrideWhenExits)
                {
                    onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.InitializingDatabasePleaseWait, Current++, Estimated);
                    if (need)
                    {
                        ClassTrace.Trace("Creating Database...");
                        // The database is created through the server-level connection string and
                        // named by the admin connection's DBName.
                        dbmgr.createNewDatabase(m_CDSDBConnectionAdmin.ConnectionString(false, true), m_CDSDBConnectionAdmin.DBName);
                    }
                    // QUOTED_IDENTIFIER is set on the database before the dacpac deployment, so
                    // objects created by the deployment are built under that setting.
                    if (AdminCDSConnection.Exist)
                    {
                        ClassTrace.Trace("SetDatabaseOption: QUOTED_IDENTIFIER ON");
                        AdminCDSConnection.SetDatabaseOption("QUOTED_IDENTIFIER", true);
                    }

                    ClassTrace.Trace("Creating Database Schema....");
                    System.IO.FileInfo fi = new System.IO.FileInfo(GetType().Assembly.Location);
                    string dacpacFile = fi.DirectoryName + @"\IpPbx.Database.dacpac";
                    ClassTrace.Trace("CreateDatabase", SDBConnection.ForTracing(m_CDSDBConnectionAdmin.ConnectionString(false, true)));
                    // Deployment runs through the admin connection into the production
                    // connection's DBName. The constructors keep both DBNames equal, and
                    // restoreDatabase sets them together.
                    dbmgr.DeployDacPackage(m_CDSDBConnectionAdmin.ConnectionString(false, true), dacpacFile, m_CDSDBConnection.DBName, null, false);

                    // Admin account is allowed to insert current schema version
                    var connectionString = m_CDSDBConnectionAdmin.ConnectionString(false);
                    var configAdapter = new IpPbx.Configuration.Controller.Adapter.PlatformDataAdatper(connectionString);
                    Version newVersion = GetVersion(dacpacFile, out _);
                    // The version written is read from the same dacpac file just deployed, so it
                    // matches what GetDatabaseSchema compares later.
                    configAdapter.SetSchemaVersion(newVersion);
                    //add expected version to cds.config
                    ConfigFile.WriteExpectedDatabaseVersion(newVersion);
                    
                    // Runs after deployment. A failure there is only traced and does not stop
                    // database creation.
                    EnableCommittedSnapshot();

                    ClassTrace.TraceVerbose("done");
                }
                else
                {
                    // When no deployment happens, Current is still advanced, so the progress
                    // counter keeps the same step numbers (0..7 of Estimated 8).
                    Current++;
                }

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.CheckingUserAccess, Current++, Estimated);
                // The login must exist and be mapped before InitData and before the connection is
                // written to the registry, because WriteConnectionString tests it.
                CheckDBSecurity();

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.InitializingDatabaseTables, Current++, Estimated);
                // InitData runs as admin after the login is mapped. If it throws, the registry
                // connection has not been written yet.
                dbmgr.InitData(m_CDSDBConnectionAdmin.ConnectionString(false));
                ClassTrace.TraceVerbose("done");

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.CheckingUserAccess, Current++, Estimated);

                // This Security object uses the admin connection. GrantAdminAccessToWindowsUser
                // builds its own on the production connection.
                Security security = new Security(m_CDSDBConnectionAdmin.ConnectionString(false));
                ClassTrace.TraceInfo("Initialize CDS Security....");
                ClassTrace.TraceInfo(string.Format("Assigning User: {0} to role IpPbxAdministrator....", m_CurrentUser.Name));
                // The Windows name is passed with false, as in the IIdentity overload of
                // GrantAdminAccessToWindowsUser. The SID overloads pass true.
                security.addAdminWindowsUser(m_CurrentUser.Name, false, DefaultAdminProfile);
                ClassTrace.TraceVerbose("done");

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.WritingConnectionString, Current++, Estimated);
                // Stores the production connection as the IpPbx entry. This calls CheckDBSecurity
                // again, which returns early when a password is set and production access already
                // works, and then tests the connection before writing.
                WriteConnectionString();

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.InitializingChangeManagement, Current++, Estimated);
                // Triggers are removed through the admin connection.
                InitChangeManagement(m_CDSDBConnectionAdmin);

                ClassTrace.TraceInfo("Database was created successfully");
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, 0, Current++, Estimated);

                // AUTO_CLOSE and AUTO_SHRINK are switched off last. Failures are only traced.
                SetDefaultDBOptions();
            }
            catch(Exception ex)
            {
                // TraceException reports the innermost cause. throw; then passes the original
                // exception on with its stack intact.
                Setup.TraceException(ex, "CreateDatabase");
                throw;
            }
        }
        #endregion

        #region public void CreateReportingDatabase(bool OverrideWhenExits) throws XmlException SQLException, IOException, SEnvironmentException, SArgumentException;
        /// <summary>
        /// Creates a whole new empty Reporting Database
        /// </summary>
        /// <param name="OverrideWhenExits">if a database under the assigned name already exists, it gets overriden</param>
        public void CreateReportingDatabase(bool OverrideWhenExits, bool createSchemaOnly)
        {
            // Reporting counterpart of CreateDatabase with five progress steps. It deploys the
            // reporting dacpac, records its version, maps the login and stores the connection
            // under the Reporting type. It does not create the database separately, initialize
            // data, add a Windows administrator, set database options or write the expected
            // version to the config file.
            ClassTrace.TraceInfo("CreateReportingDatabase", "{0},{1}", OverrideWhenExits, createSchemaOnly);

            try
            {
                // Four reports are raised here, with Current 0 to 3 of Estimated 5.
                int Estimated = 5;
                int Current = 0;

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.CheckingDatabasePleaseWait, Current++, Estimated);

                ZenmeDor.DatabaseManager.DatabaseManager dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
                bool need;

                ClassTrace.TraceInfo("Checking existing Database....");
                need = !m_CDSDBConnectionAdmin.Exist;
                ClassTrace.TraceVerbose("done");

                if (!need && !OverrideWhenExits)
                    throw new SConfigException("Database already exists.");

                if (createSchemaOnly && need)
                    throw new SConfigException("Database does not exist.");

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.InitializingDatabasePleaseWait, Current++, Estimated);

                ClassTrace.TraceInfo("Creating new Database....");
                System.IO.FileInfo fi = new System.IO.FileInfo(GetType().Assembly.Location);
                // Windows file names are not case-sensitive, so this spelling and the IpPbx.Sdc
                // spelling in GetDatabaseSchema and UpdateReportDB name the same file.
                string dacpacFile = fi.DirectoryName + @"\IpPbx.SDC.Reporting.Database.dacpac";
                // Unlike CreateDatabase, no explicit createNewDatabase or QUOTED_IDENTIFIER step
                // happens here. The dacpac deployment is given the database name directly.
                dbmgr.DeployDacPackage(m_CDSDBConnectionAdmin.ConnectionString(false, true), dacpacFile, m_CDSDBConnection.DBName, null, false);

                // Admin account is allowed to insert current schema version
                var connectionString = m_CDSDBConnectionAdmin.ConnectionString(false);
                var configAdapter = new IpPbx.Configuration.Controller.Adapter.PlatformDataAdatper(connectionString);
                Version newVersion = GetVersion(dacpacFile,out _);
                configAdapter.SetSchemaVersion(newVersion);

                ClassTrace.TraceVerbose("done");

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.CheckingUserAccess, Current++, Estimated);
                // Maps the production login before WriteConnectionString tests it.
                CheckDBSecurity();
                ClassTrace.TraceVerbose("done");

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CreateDBAccess, SWConfigDataSharedLib.Globalization.SStringResources.WritingConnectionString, Current++, Estimated);
                // The two-argument overload sets SetDBPassword to true, but the Reporting branch
                // does not call CheckDBSecurity. The mapping done just above is what lets the
                // connection test pass.
                WriteConnectionString(m_CDSDBConnection, SDBConnection.ConnectionType.Reporting);

                ClassTrace.TraceInfo("Database was created successfully");
            }
            catch (Exception ex)
            {
                Setup.TraceException(ex, "CreateReportingDatabase");
                throw;
            }
        }
        #endregion

        #region public void UpdateFromOlderVersion(bool)
        /// <summary>
        /// Updates router database inplace preserving Data,
        /// you need an intialized setup object, having set valid production database and admin connection,
        /// otherwise you get an exception 
        /// </summary>
        public void UpdateFromOlderVersion(bool force = false)
        {
            // Brings an existing database to the current schema while keeping its data. It refuses
            // replicated databases, creates an empty database when none exists and repairs column
            // collations when needed. It then runs UpdateDacFx, reapplies options and stores the
            // connection. force is handed to UpdateSchemaAndData, and restoreDatabase passes true.
            try
            {
                ClassTrace.Trace("UpdateFromOlderVersion", "()");

                var dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
                
                // The schema version is read before any other step, so the repair check below sees
                // the value the database had when the update started.
                int schemaVersion = m_CDSDBConnectionAdmin.SchemaVersion;

                // Throws for a publication or a subscription before anything is changed or
                // m_report is replaced.
                CheckDBReplicationForUpdate();
                m_report = new UpdateReport();
                
                // An empty database is created when none exists, so the collation check and
                // UpdateDacFx have a target.
                if (!m_CDSDBConnectionAdmin.Exist)
                {
                    ClassTrace.Trace("Creating Database...");
                    dbmgr.createNewDatabase(m_CDSDBConnectionAdmin.ConnectionString(false, true), m_CDSDBConnectionAdmin.DBName);
                }

                string log;
                // A collation mismatch is not fatal. Only databases at schema version
                // MinimumRepairSchemaVersion or higher get repaired. Older ones stop here with
                // NoDbRepairPossible.
                if (!IsDatabaseUpdateSw11Possible(out log))
                {
                    //check schema version (schema version represents "IpPbx collation is correct")
                    if (schemaVersion < MinimumRepairSchemaVersion)
                    {
                        ClassTrace.TraceError("UpdateFromOlderVersion", "Current DB schema version does not allow repair action!");
                        // The NoDbRepairPossible code lets callers tell this case apart from a
                        // failed repair, which throws SConfigException below.
                        throw new UserDbException(UserDbException.Err.NoDbRepairPossible, "Current DB schema version does not allow repair action!");
                    }
                    
                    //repair of DB
                    if (!RepairDbCollationConsistency(out log))
                    {
                        // log holds the exception text from the repair here and is carried into
                        // the SConfigException.
                        ClassTrace.TraceError("UpdateFromOlderVersion", log);
                        throw new SConfigException("Repair of database collation failed: " + log);
                    }
                    // After a successful repair, log holds the repair's progress lines. They are
                    // traced as a warning so the repair shows in the log.
                    ClassTrace.TraceWarning("UpdateFromOlderVersion", log);
                    ClassTrace.TraceInfo("UpdateFromOlderVersion", "Dacpac deployment completed. Now restoring user mapping for \"IpPbxUser\".");
                    // The legacy dacpac deployment can drop the mapping of the production login.
                    // Access is granted again, and on failure the existing roles are checked
                    // instead.
                    try
                    {
                        m_CDSDBConnectionAdmin.GrantAccess(m_CDSDBConnection.UserName, false);
                    }
                    catch (Exception e)
                    {
                        Setup.ClassTrace.TraceException(e);
                        m_CDSDBConnectionAdmin.CheckUserRoles(m_CDSDBConnection.UserName);
                    }
                    ClassTrace.TraceInfo("UpdateFromOlderVersion", "Successfully restored user mapping.");
                }

                // UpdateDacFx writes into m_report, which was replaced just above. Report
                // therefore shows only this run.
                UpdateDacFx updateDacFx = new UpdateDacFx(m_CDSDBConnectionAdmin, m_report);
                // ClassTrace is handed over, so the update's messages appear in this class's trace
                // module.
                updateDacFx.UpdateSchemaAndData(ClassTrace, force);

                // These database options and the registry connection are set after the schema
                // update, so they apply to the final schema even when the dacpac deployment reset
                // them.
                EnableCommittedSnapshot();
                // Set unconditionally here, while CreateDatabase first checks that the database
                // exists.
                AdminCDSConnection.SetDatabaseOption("QUOTED_IDENTIFIER", true);
                WriteConnectionString();

                // Added only when every step succeeded. After an exception, Report holds whatever
                // UpdateDacFx wrote before the failure.
                m_report.AddMessage(ReportEntryType.Info, "Update database done.");

            }
            catch (Exception ex)
            {
                Setup.TraceException(ex, "UpdateFromOlderVersion");
                throw;
            }
        }

        /// <summary>
        /// Returns true when every varchar or nvarchar column of a user table uses the database
        /// default collation, and message then ends up empty. Otherwise it returns false, and
        /// message lists the offending columns or carries an error text. Any exception, including a
        /// failed open, also yields false.
        /// </summary>
        public bool IsDatabaseUpdateSw11Possible(out string message)
        {
            message = string.Empty;
            
            ClassTrace.Trace("IsDatabaseUpdateSW11Possible", "()");
            
            #region prepare CHECK
            string collation = string.Empty;
            // DB_ID() in the queries refers to the database this connection opens, so the string
            // must name the configuration database itself.
            SqlConnection myConnection = new SqlConnection(m_CDSDBConnectionAdmin.ConnectionString(false));
            #endregion

            try
            {
                // The outer try covers only Open. The inner try also closes and disposes the
                // connection on every path once it is open.
                myConnection.Open();
                try
                {
                    #region prepare CHECK
                    
                    SqlCommand command = new SqlCommand("SELECT collation_name FROM sys.databases WHERE database_id = DB_ID()", myConnection);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        collation = reader.GetValue(0).ToString();
                    }
                    reader.Close();

                    if (String.IsNullOrEmpty(collation))
                    {
                        message = string.Format("Cannot get default collation from database '{0}'", m_CDSDBConnectionAdmin.DBName);
                    }

                    // Columns whose collation is NULL drop out, because <> with NULL is never
                    // true. Only varchar and nvarchar columns of non-system tables are listed.
                    SqlCommand checkCollationCommand = new SqlCommand(
                        "SELECT t.Name [Table], c.Name [Columnn], ty.name [Type] " +
                        "FROM sys.columns c " +
                            "INNER JOIN sys.tables t ON c.object_id = t.object_id " +
                            "INNER JOIN sys.types ty ON c.system_type_id = ty.system_type_id " +
                        "WHERE t.is_ms_shipped = 0 " +
                            "AND c.collation_name <> @DatabaseCollation " +
                            "AND (ty.name = 'varchar' or ty.name = 'nvarchar')", myConnection);
                    // The collation name is passed as a parameter rather than spliced into the
                    // SQL, and it is limited to 100 characters.
                    SqlParameter collationParameter = new SqlParameter("@DatabaseCollation", System.Data.SqlDbType.VarChar, 100);
                    collationParameter.Value = collation;
                    checkCollationCommand.Parameters.Add(collationParameter);
                    #endregion

                    #region check
                    bool isAllCollationCorrect = true;
                    reader = checkCollationCommand.ExecuteReader();
                    StringBuilder collationMessageBuilder = new StringBuilder();

                    // HasRows is read before the loop so the heading appears once. For example,
                    // one mismatch in Users.Name gives the heading line followed by a tab-indented
                    // Users.Name line.
                    if (reader.HasRows)
                    {
                        collationMessageBuilder.AppendLine("Update not possible because of wrong collation in these columns:");
                        isAllCollationCorrect = false;
                    }

                    while (reader.Read())
                    {
                        string tableName = reader.GetValue(0).ToString();
                        string columnName = reader.GetValue(1).ToString();
                        collationMessageBuilder.AppendLine(string.Format("\t{0}.{1}", tableName, columnName));
                    }
                    reader.Close();

                    message = collationMessageBuilder.ToString();
                    // Returns from inside the inner try. The finally still closes and disposes the
                    // connection.
                    return isAllCollationCorrect;
                    #endregion

                }
                catch (Exception e)
                {
                    // Query errors return false with the exception text. UpdateFromOlderVersion
                    // then treats them like a collation mismatch and goes on to the repair path.
                    message = e.Message;
                    return false;
                }
                finally
                {
                    myConnection.Close();
                    myConnection.Dispose();
                }
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deploys the legacy dacpac, then generates and runs one ALTER COLUMN statement for each
        /// varchar or nvarchar user-table column whose collation differs from the database default.
        /// Returns true with a short progress log, or false with the exception text.
        /// </summary>
        public bool RepairDbCollationConsistency(out string message)
        {
            ClassTrace.Trace("RepairDbCollationConsistency", "()");

            #region define variables
            // Built by plain concatenation, so it relies on BaseDirectory ending in a directory
            // separator.
            string dacpacFile = AppDomain.CurrentDomain.BaseDirectory + @"IpPbx.DataBase.Legacy.dacpac";
            ZenmeDor.DatabaseManager.DatabaseManager dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
            string connectionString = m_CDSDBConnectionAdmin.ConnectionString(false);
            string databaseName = m_CDSDBConnectionAdmin.DBName;
            message = string.Empty;
            StringBuilder consoleLog = new StringBuilder(100);
            string collation = string.Empty;

            SqlConnection sqlconnection = new SqlConnection(connectionString);

            SqlCommand checkCollationOnDbLevel = new SqlCommand(
                "SELECT collation_name FROM sys.databases WHERE database_id = DB_ID()", sqlconnection);

            // Each row is a complete ALTER TABLE statement. It keeps the column's type, length and
            // nullability and switches only the collation to DATABASE_DEFAULT.
            SqlCommand getAlterVarcharCommands = new SqlCommand(
               "SELECT 'ALTER TABLE dbo.' + t.Name + ' ALTER COLUMN [' + c.Name + '] ' + ty.name " +
               "+ '(' + LTRIM(STR(c.max_length))  + ') COLLATE DATABASE_DEFAULT " +
               "' + CASE (c.is_nullable) WHEN 1 THEN 'NULL' ELSE ' NOT NULL' END " +
               "FROM sys.columns c " +
                   "INNER JOIN sys.tables t ON c.object_id = t.object_id " +
                   "INNER JOIN sys.types ty ON c.system_type_id = ty.system_type_id " +
               "WHERE t.is_ms_shipped = 0 " +
                   "AND c.collation_name <> @DatabaseCollation " +
                   "AND ty.name = 'varchar'",
                   sqlconnection);

            // max_length counts bytes and nvarchar stores two bytes per character, hence the
            // division. An nvarchar(50) column has max_length 100 and is rewritten as
            // nvarchar(50).
            SqlCommand getAlterNVarcharCommands = new SqlCommand(
               "SELECT 'ALTER TABLE dbo.' + t.Name + ' ALTER COLUMN [' + c.Name + '] ' + ty.name " +
               "+ '(' + LTRIM(STR(c.max_length/2)) + ') COLLATE DATABASE_DEFAULT " +
               "' + CASE (c.is_nullable) WHEN 1 THEN 'NULL' ELSE ' NOT NULL' END " +
               "FROM sys.columns c " +
                   "INNER JOIN sys.tables t ON c.object_id = t.object_id " +
                   "INNER JOIN sys.types ty ON c.system_type_id = ty.system_type_id " +
               "WHERE t.is_ms_shipped = 0 " +
                   "AND c.collation_name <> @DatabaseCollation " +
                   "AND ty.name = 'nvarchar'",
                   sqlconnection);
            #endregion

            try
            {
                #region check default collation, based on it alter commands will be retrieved
                sqlconnection.Open();

                SqlDataReader reader = checkCollationOnDbLevel.ExecuteReader();
                while (reader.Read())
                {
                    collation = reader.GetValue(0).ToString();
                }
                reader.Close();

                // The same parameter object is added to two commands one after the other.
                // Parameters.Clear() after each use detaches it so it can be added to the next.
                SqlParameter collationParameter = new SqlParameter("@DatabaseCollation", System.Data.SqlDbType.VarChar, 100);
                collationParameter.Value = collation;
                #endregion

                #region 1. deploy dacpac, this will insert alter commands into the DB
                ClassTrace.Trace("RepairDbCollationConsistency", "Now deploying dacpac to the DB.");

                // The last argument differs from the normal deployments, which pass false. In the
                // repair path the legacy dacpac is deployed with this flag set to true.
                dbmgr.DeployDacPackage(connectionString, dacpacFile, databaseName, null, true);

                consoleLog.AppendLine("Succesfully deployed dacpac to the DB.");
                ClassTrace.Trace("RepairDbCollationConsistency", "Now executing the required SQL commands.");
                #endregion

                #region 2. query for all alter commands
                List<string> alterCommands = new List<string>();

                // The ALTER statements are queried only after the legacy dacpac is deployed, so
                // they reflect the columns as they exist after deployment.
                getAlterVarcharCommands.Parameters.Add(collationParameter);
                reader = getAlterVarcharCommands.ExecuteReader();
                while (reader.Read())
                {
                    alterCommands.Add(reader.GetValue(0).ToString());
                }
                getAlterVarcharCommands.Parameters.Clear();
                reader.Close();

                getAlterNVarcharCommands.Parameters.Add(collationParameter);
                reader = getAlterNVarcharCommands.ExecuteReader();
                while (reader.Read())
                {
                    alterCommands.Add(reader.GetValue(0).ToString());
                }
                getAlterNVarcharCommands.Parameters.Clear();
                reader.Close();
                #endregion

                #region 3. execute all alter commands
                ClassTrace.Trace("RepairDbCollationConsistency", "Successfully retrieved all alter commands. Now starting execution...");

                // The statements run one by one with no transaction. If one fails, the earlier
                // ones stay applied and the method returns false with the error text.
                foreach (string alterCommand in alterCommands)
                {
                    // Each statement runs on the same open connection with the default command
                    // timeout.
                    SqlCommand alterTable = new SqlCommand(alterCommand, sqlconnection);
                    alterTable.ExecuteNonQuery();
                }

                ClassTrace.Trace("RepairDbCollationConsistency", "Successfully executed all alter commands.");
                consoleLog.AppendLine("Successfully repaired the DB collation consistency.");
                #endregion
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex);
                message += ex.Message;
                return false;
            }
            finally
            {
                // Closes the connection whether the deployment, a query or an ALTER statement
                // failed.
                sqlconnection.Close();
            }

            #region everything ok -> return ok
            // On success the exception text gathered so far is replaced by the progress log.
            message = consoleLog.ToString();
            return true;
            #endregion
        }

        /// <summary>
        /// Switches READ_COMMITTED_SNAPSHOT on through the admin connection, only when it is off.
        /// It never throws, so callers go on even when the option stays off.
        /// </summary>
        private void EnableCommittedSnapshot()
        {
            try
            {
                // check read committed snapshot option
                bool bReadCommitedSnapshotOn = m_CDSDBConnectionAdmin.IsReadCommittedSnapshotOn();
                ClassTrace.TraceInfo("EnableCommittedSnapshot", "DbOption READ_COMMITTED_SNAPSHOT={0}", bReadCommitedSnapshotOn);

                if (!bReadCommitedSnapshotOn)
                {
                    m_CDSDBConnectionAdmin.SetDatabaseOption("READ_COMMITTED_SNAPSHOT", true);
                    ClassTrace.TraceInfo("EnableCommittedSnapshot", "DbOption READ_COMMITTED_SNAPSHOT enabled");
                }

            }
            catch (Exception exp)
            {
                // ignore and continue
                ClassTrace.TraceError("EnableCommittedSnapshot", "Reading or setting option READ_COMMITTED_SNAPSHOT failed: {0}", exp.Message);
            }

        }
        
        #endregion

        #endregion

        #region private void InitChangeManagement(SDBConnection connection)
        /// <summary>
        /// Removes change-management triggers through DMChangeManagement on the given connection.
        /// Errors are traced, an SBaseException with its MessageSummary, and then rethrown.
        /// </summary>
        private void InitChangeManagement(SDBConnection connection)
        {
            try
            {
                ClassTrace.TraceInfo("InitChangeManagement", "({0}:{1}", connection.DBInstance, connection.DBName);

                LanvaNex.Datamanager.DMChangeManagement dmCM = new LanvaNex.Datamanager.DMChangeManagement(connection.ConnectionString(false));
                dmCM.deleteTriggers();
            }
            catch (SBaseException e)
            {
                ClassTrace.TraceError("InitChangeManagement", e.MessageSummary);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("InitChangeManagement", e.Message);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
        }
        /// <summary>
        /// Performs the same trigger deletion as InitChangeManagement. The public
        /// ResetChangeManagement() calls it with the admin connection.
        /// </summary>
        private void ResetChangeManagement(SDBConnection connection)
        {
            try
            {
                ClassTrace.TraceInfo("InitChangeManagement", "({0}:{1}", connection.DBInstance, connection.DBName);

                LanvaNex.Datamanager.DMChangeManagement dmCM = new LanvaNex.Datamanager.DMChangeManagement(connection.ConnectionString(false));
                dmCM.deleteTriggers();
            }
            catch (SBaseException e)
            {
                ClassTrace.TraceError("InitChangeManagement", e.MessageSummary);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("InitChangeManagement", e.Message);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
        }
        #endregion

        #region public void backupDatabase(string Filename)
        /// <summary>
        /// Creates a DataBase-Backup Dump assigned by the connection information in setup-object
        /// </summary>
        /// <param name="strFilename">Backupfilename</param>
        /// <throws>Reports any failures regarding Backup</throws>
        public void backupDatabase(string strDatabaseName, string strFilename)
        {
            // Runs the backup through the server-level admin connection string. strDatabaseName is
            // passed separately, so it need not be the configured database.
            ClassTrace.TraceInfo("backupDatabase", "({0},{1}", strDatabaseName, strFilename);

            ZenmeDor.DatabaseManager.DatabaseManager dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
            dbmgr.backupDataBase(m_CDSDBConnectionAdmin.ConnectionString(false, true), strDatabaseName, strFilename);
        }
        #endregion

        #region public void restoreDatabase(string strDatabaseName, string Filename) throws InvalidOperationException, SArgumentException, SConfigException, SecurityException, FileNotFoundException, IOException, XmlException SqlException
        /// <summary>
        /// Restores a DataBase from a Backup Dump and updates it to the current version
        /// </summary>
        /// <param name="strDatabaseName">Database to restore to</param>
        /// <param name="strFilename">Backupfilename</param>
        /// <throws>Reports any failures regarding Restore</throws>
        public void restoreDatabase(string strDatabaseName, string strFilename, bool SetDBPassword)
        {
            // Restores a backup over strDatabaseName and makes it usable. It stops the service,
            // points both connections at the new name, restores, maps the login, checks the type,
            // updates the schema with force, grants the current user administrator rights, sets
            // options and stores the connection. Nothing is caught here, and the service is not
            // started again in this method.
            ClassTrace.TraceInfo("restoreDatabase", "({0},{1},{2}", strDatabaseName, strFilename, SetDBPassword);

            m_report = new UpdateReport();

            // The service is stopped before the restore, so it does not hold the database open
            // while it is being replaced.
            m_CDSManager.StopService();

            // From here on both connections name the restored database, and
            // WriteConnectionString at the end stores that name.
            m_CDSDBConnection.DBName = strDatabaseName;
            m_CDSDBConnectionAdmin.DBName = strDatabaseName;

            ZenmeDor.DatabaseManager.DatabaseManager dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
            // Runs through the server-level admin connection string while the service is stopped.
            dbmgr.restoreDataBase(m_CDSDBConnectionAdmin.ConnectionString(false, true), strDatabaseName, strFilename);

            // After a restore the logins inside the backup may not match this server. The user is
            // mapped again, and revokeBefore=true drops the old mapping first.
            CheckDBSecurity(SetDBPassword, true);

            // The type is checked only after security is set up. A restored reporting backup
            // throws here and remains on the server under strDatabaseName.
            if (m_CDSDBConnectionAdmin.GetDatabaseType() != SDBConnection.ConnectionType.IpPbx)
                throw new SConfigException("Database is not from type: " + SDBConnection.ConnectionType.IpPbx.ToString());

            // A restored backup can come from an older version. force=true runs the full schema
            // and data update even when versions look equal.
            UpdateFromOlderVersion(true);

            // The current Windows user is given the DefaultAdminProfile again after the update, as
            // CreateDatabase does.
            Security security = new Security(m_CDSDBConnectionAdmin.ConnectionString(false));
            security.addAdminWindowsUser(m_CurrentUser.Name, false, DefaultAdminProfile);
            ClassTrace.TraceInfo("done");

            // AUTO_CLOSE and AUTO_SHRINK are turned off, and errors are only traced.
            SetDefaultDBOptions();
            // UpdateFromOlderVersion already wrote the connection. This writes it once more after
            // the administrator grant.
            WriteConnectionString();
        }
        #endregion

        #region public void ExecuteScript(string Script)
        /// <summary>
        /// Runs the script text through the admin connection. Errors are not caught here.
        /// </summary>
        public void ExecuteScript(string Script)
        {
            ZenmeDor.DatabaseManager.DatabaseManager dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();
            ClassTrace.TraceInfo("Executing Script....");
            dbmgr.executeSQLScript(m_CDSDBConnectionAdmin.ConnectionString(false),Script);
            ClassTrace.TraceVerbose("done");
        }
        #endregion

        #region public void WriteConnectionString()
        /// <summary>
        /// Stores the production connection as the IpPbx entry, running CheckDBSecurity first.
        /// </summary>
        public void WriteConnectionString()
        {
            WriteConnectionString(m_CDSDBConnection, SDBConnection.ConnectionType.IpPbx, true);
        }
        #endregion

        #region public void WriteConnectionString(SDBConnection connection)
        /// <summary>
        /// SetDBPassword defaults to true.
        /// </summary>
        public void WriteConnectionString(SDBConnection connection, SDBConnection.ConnectionType connectionType)
        {
            WriteConnectionString(connection, connectionType, true);
        }
        #endregion

        #region public void WriteConnectionString(SDBConnection connection, SetDBPassword)
        /// <summary>
        /// Traces how the new connection differs from the stored one. For IpPbx or Reporting it
        /// then tests the connection and writes it under the registry key held in key. A failed
        /// first test waits 50 seconds before the single retry.
        /// </summary>
        public void WriteConnectionString(SDBConnection connection, SDBConnection.ConnectionType connectionType, bool SetDBPassword)
        {
            string error;

            ClassTrace.TraceInfo("WriteConnectionString", "Initialize Database Security....");

            if (connection.IntegratedSecurity)
                throw new SArgumentException("ProductionConnection cannot use intergrated Security");

            // check old connection values

            SDBConnection oldConnection = null;
            // A missing or unreadable previous entry is not an error here. It only changes what
            // gets traced.
            try
            {
                oldConnection = SDBConnection.FromRegistry(key, connectionType);
            }
            catch (Exception e)
            {
                ClassTrace.TraceWarning("WriteConnectionString", "Cannot read connection from registry: {0}", e.Message);
            }

            if (oldConnection != null)
            {
                // Equals only picks the trace text. The connection is written below either way.
                if (!oldConnection.Equals(connection))
                {
                    ClassTrace.Trace("WriteConnectionString", "{0}: Connection Changed", connectionType.ToString());
                    ClassTrace.Trace("WriteConnectionString", "Old Connection: {0}", oldConnection.ToString());
                    ClassTrace.Trace("WriteConnectionString", "New Connection: {0}", connection.ToString());
                }
                else
                {
                    ClassTrace.Trace("WriteConnectionString", "{0}: Connection Unchanged", connectionType.ToString());
                    ClassTrace.Trace("WriteConnectionString", "Connection: {0}", connection.ToString());
                }
            }
            else
            {
                ClassTrace.Trace("WriteConnectionString", "{0}: No Old Connection Exists", connectionType.ToString());
                ClassTrace.Trace("WriteConnectionString", "New Connection: {0}", connection.ToString());
            }

            // Any other connection type falls through, so nothing is tested or written.
            switch (connectionType)
            {
                case SDBConnection.ConnectionType.IpPbx:
                    // With SetDBPassword false, no login is created or mapped, so the test below
                    // relies on the login already working.
                    if (SetDBPassword)
                        CheckDBSecurity();

                    // The first test may fail right after a restore or creation. One retry follows
                    // after 50 seconds, and only then does the method throw.
                    if (!connection.TestConnection(false, out error))
                    {
                        // stop 50 s, sqlserver sometimes needs for some reason some seconds before opening connection,
                        // this fails on first try, but works on 2d attempt
                        System.Threading.Thread.Sleep(50000);

                        if (!connection.TestConnection(false, out error))
                            throw new SConfigException("Cannot open restored database. Error was: " + error);
                    }

                    // The registry is written only after a connection test has passed, so a
                    // connection that cannot open is never stored.
                    connection.WriteToRegistry(key);
                    ClassTrace.TraceInfo("WriteConnectionString", "{0} DBConnection written to registry", connectionType);
                    break;

                case SDBConnection.ConnectionType.Reporting:
                    // Same retry as the IpPbx branch, but without CheckDBSecurity.
                    if (!connection.TestConnection(false, out error))
                    {
                        // stop 50 s, sqlserver sometimes needs for some reason some seconds before opening connection,
                        // this fails on first try, but works on 2d attempt
                        System.Threading.Thread.Sleep(50000);
                        if (!connection.TestConnection(false, out error))
                            throw new SConfigException("Cannot open restored database. Error was: " + error);
                    }

                    // Written with the Reporting type, while the IpPbx branch uses the
                    // one-argument WriteToRegistry.
                    connection.WriteToRegistry(key, SDBConnection.ConnectionType.Reporting);
                    ClassTrace.TraceInfo("WriteConnectionString", "{0} DBConnection written to registry", connectionType);
                    break;
            }

        }
        #endregion

        /// <summary>
        /// Reads the version and description from a dacpac's metadata. DacPackage.Load throws for a
        /// missing or invalid file, and every caller lets that propagate.
        /// </summary>
        internal static Version GetVersion(string filename, out string description)
        {
            // Only the package metadata is needed. The model is loaded in memory, read-only, so
            // the file is not locked for writing.
            Microsoft.SqlServer.Dac.DacPackage p = Microsoft.SqlServer.Dac.DacPackage.Load(filename, Microsoft.SqlServer.Dac.DacSchemaModelStorageType.Memory, System.IO.FileAccess.Read);
            description = p.Description;
            return p.Version;
        }

        /// <summary>
        /// Updates a reporting database in place. It deploys the bundled reporting dacpac only when
        /// its version differs from the one recorded in the database, then records the new version.
        /// Failures are traced and rethrown.
        /// </summary>
        public void UpdateReportDB()
        {
            try
            {
                ClassTrace.Trace("UpdateReportDB", "()");

                var dbmgr = new ZenmeDor.DatabaseManager.DatabaseManager();

                System.IO.FileInfo fi = new System.IO.FileInfo(GetType().Assembly.Location);
                string dacpacFile = fi.DirectoryName + @"\IpPbx.Sdc.Reporting.Database.dacpac";

                Version newVersion = GetVersion(dacpacFile, out _);
                // One version comes from the file beside this assembly, the other from the
                // database through the admin connection.
                Version currentVersion = m_CDSDBConnectionAdmin.GetCurrentDacPackVersion();
                ClassTrace.Trace("UpdateReportDB", string.Format("oldVersion = {0}, newVersion = {1}", currentVersion, newVersion));
                // The reporting dacpac is deployed only when its version differs from the one
                // recorded in the database. Equal versions mean nothing to do.
                if (!newVersion.Equals(currentVersion))
                {
                    // Deployed through the admin connection into the production connection's
                    // DBName, as in CreateReportingDatabase.
                    dbmgr.DeployDacPackage(m_CDSDBConnectionAdmin.ConnectionString(false, true), dacpacFile, m_CDSDBConnection.DBName, null, false);

                    // Admin account is allowed to insert current schema version
                    var connectionString = m_CDSDBConnectionAdmin.ConnectionString(false);
                    var configAdapter = new IpPbx.Configuration.Controller.Adapter.PlatformDataAdatper(connectionString);
                    configAdapter.SetSchemaVersion(newVersion);
                }
                ClassTrace.TraceVerbose("done");
            }
            catch (SBaseException e)
            {
                ClassTrace.TraceError("UpdateReportDB", e.MessageSummary);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UpdateReportDB", e.Message);
                if (ClassTrace.TraceSwitch.TraceInfo)
                    ClassTrace.TraceException(e);

                throw e;
            }
        }

        #region public void ReinitChangeManagement()
        /// <summary>
        /// Public entry to InitChangeManagement with the admin connection.
        /// </summary>
        public void ReinitChangeManagement()
        {
            ClassTrace.TraceInfo("ReinitChangeManagement....");
            InitChangeManagement(m_CDSDBConnectionAdmin);
            ClassTrace.TraceVerbose("done");
        }
        #endregion

        #region public void ResetChangeManagement()
        public void ResetChangeManagement()
        {
            ClassTrace.TraceInfo("RemoveChangeManagement....");
            ResetChangeManagement(m_CDSDBConnectionAdmin);
            ClassTrace.TraceVerbose("done");
        }
        #endregion
        #region public void GrantAdminAccessToWindowsUser(WindowsIdentity user, string AdminProfileName) throws XmlException SQLException, 

        /// <summary>
        /// Grants an admin profile to a Windows account by name, through the production connection.
        /// The name is passed with false, while the SID overload below passes the SID string with
        /// true.
        /// </summary>
        public void GrantAdminAccessToWindowsUser(IIdentity identity, string AdminProfileName)
        {
            Security security = new Security(m_CDSDBConnection.ConnectionString(false));
            security.addAdminWindowsUser(identity.Name, false, AdminProfileName);
        }

        /// <summary>
        /// Grants the profile by the account's SID string, on the production connection.
        /// </summary>
        public void GrantAdminAccessToWindowsUser(System.Security.Principal.SecurityIdentifier sid, string AdminProfileName)
        {
            Security security = new Security(m_CDSDBConnection.ConnectionString(false));
            security.addAdminWindowsUser(sid.ToString(),true, AdminProfileName);
        }
        #endregion

        #region public void RevokeAdminAccessFromWindowsUser(string WindowsUserName) throws XmlException SQLException, 

        /// <summary>
        /// Removes administrator access by SID or by name. The two overloads mirror the grant
        /// overloads and their true and false flags.
        /// </summary>
        public void RevokeAdminAccessFromWindowsUser(System.Security.Principal.SecurityIdentifier sid)
        {
            Security security = new Security(m_CDSDBConnection.ConnectionString(false));
            security.removeAdminWindowsUser(sid.ToString(),true);
        }

        public void RevokeAdminAccessFromWindowsUser(IIdentity windowsIdentity)
        {
            Security security = new Security(m_CDSDBConnection.ConnectionString(false));
            security.removeAdminWindowsUser(windowsIdentity.Name,false);
        }
        #endregion

        #region public void CheckDBSecurity()

        /// <summary>
        /// Checks Database Security and all prerequisites for work of CDS
        /// </summary>
        public void CheckDBSecurity()
        {
            // Creates the login with a password when needed and maps it without dropping an
            // existing mapping first.
            CheckDBSecurity(true, false);
        }
        #endregion

        #region public void CheckDBSecurity(bool SetPassword, bool revokeBefore)
        /// <summary>
        /// Checks Database Security and all prerequisites for work of CDS
        /// </summary>
        /// <param name="SetPassword">Flag indicating to set or reset database user password</param>
        public void CheckDBSecurity(bool SetPassword, bool revokeBefore)
        {
            ClassTrace.TraceInfo("Check/Set DBSecurity...", "setPassword: {0}, revokeBefore:  {1}", SetPassword, revokeBefore);
            // A missing production connection is traced and ignored rather than thrown.
            if(m_CDSDBConnection==null)
            {
                ClassTrace.TraceError("Check/Set DBSecurity...", "No connection");
                return;
            }

            // When a password is already known and the production login still has access, nothing
            // is created or granted. This keeps an existing login and password untouched.
            if (m_CDSDBConnection.Password != null && m_CDSDBConnection.HasProductionAccess())
            {
                ClassTrace.TraceInfo("Check/Set DBSecurity...", "given production connection checked successfully.");
                return;
            }

            Security security = new Security(m_CDSDBConnectionAdmin.ConnectionString(false));

            // richte einen Connection Login ein
            if (SetPassword)
            {
                // A new 10-character password is generated only when none is known. CreateLogin
                // failures are only traced, because the login may already exist.
                if (m_CDSDBConnection.Password == null)
                {
                    m_CDSDBConnection.Password = SWConfigDataSharedLib.Security.SRandomPassword.Generate(10);
                }
                try
                {
                    // The login gets the production connection's user name and the password it now
                    // holds. WriteConnectionString later stores that password in the registry.
                    m_CDSDBConnectionAdmin.CreateLogin(m_CDSDBConnection.UserName, m_CDSDBConnection.Password);
                }
                catch
                {
                    ClassTrace.TraceInfo("CreateLogin Failed");
                }
            }
            // Db User im IpPbx Datenbank einrichten und den Db docWriter Rollen zuweisen

            try
            {
                // When granting fails, for example because the user is already mapped,
                // CheckUserRoles checks the existing role membership instead.
                m_CDSDBConnectionAdmin.GrantAccess(m_CDSDBConnection.UserName, revokeBefore);
            }
            catch
            {
                // Errors from CheckUserRoles are not caught and leave this method.
                m_CDSDBConnectionAdmin.CheckUserRoles(m_CDSDBConnection.UserName);
            }
            ClassTrace.TraceVerbose("done");
        }

        /// <summary>
        /// Creates a separate maintenance SQL login with a fresh 10-character password, grants it
        /// maintenance access and writes it to the registry under DBMaintenanceData. If granting or
        /// writing fails, RemoveMaintenanceAccess deletes that registry value.
        /// </summary>
        private void CreateMaintenanceAccess(bool revokeBefore)
        {
            ClassTrace.TraceInfo("CreateMaintenanceAccess", "");
            // A copy of the production connection, so server and database match and only the user
            // name and password change.
            SDBConnection maintenenaceConnection = 
                new SDBConnection(m_CDSDBConnection.ConnectionString(false));
            maintenenaceConnection.UserName = "IpPbxMaintenance";
            maintenenaceConnection.Password = SWConfigDataSharedLib.Security.SRandomPassword.Generate(10);

            try
            {
                m_CDSDBConnectionAdmin.CreateLogin(maintenenaceConnection.UserName, maintenenaceConnection.Password);
            }
            catch
            {
                ClassTrace.TraceInfo("CreateLogin Failed");
            }
            try
            {
                // revokeBefore is passed through to GrantMaintenanceAccess.
                m_CDSDBConnectionAdmin.GrantMaintenanceAccess(maintenenaceConnection.UserName, revokeBefore);

                // RemoveMaintenanceAccess deletes the value with this same name.
                maintenenaceConnection.WriteToRegistry("CDSMaintenanceAccessKey", "DBMaintenanceData");
                ClassTrace.TraceInfo("CreateMaintenanceAccess", "()");

            }
            catch
            {
                ClassTrace.TraceInfo("Granting Acces Failed");
                RemoveMaintenanceAccess();
            }
        }

        /// <summary>
        /// Deletes the DBMaintenanceData value under HKLM Software\&lt;localized company
        /// key&gt;\ConfigDataStore\CurrentVersion\Options. It never throws.
        /// </summary>
        public void RemoveMaintenanceAccess()
        {
            ClassTrace.TraceInfo("RemoveMaintenanceAccess", "()");
            try
            {
                // The company key name comes from a localized resource string.
                string companyRegistryKeyName = SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.RegistryIpPbx);
                // Key exists, so let's get its value.
                string configDataStoreRegistryKey = @"Software\" + companyRegistryKeyName + @"\ConfigDataStore\CurrentVersion\Options";
                // OpenSubKey returns null for a missing key. The DeleteValue call then throws and
                // lands in the catch.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(configDataStoreRegistryKey, true);

                // Only the DBMaintenanceData value is deleted. A missing key or value is traced
                // and ignored.
                rk.DeleteValue("DBMaintenanceData");

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RemoveMaintenanceAccess", "Failed with: {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(ex, true);
            }
        }
        #endregion

        #region public void CheckAllUsersFoldersPermissions()
        /// <summary>
        /// no longer required
        /// </summary>
        [Obsolete("No longer required")]
        public void CheckAllUsersFoldersPermissions()
        {
        }

        #endregion

        #region public void CheckStaticConfiguration()
        public void CheckStaticConfiguration(LanvaNex.Datamanager.ServerType serverType)
        {
            CheckStaticConfigurationCDS(serverType);
        }

        /// <summary>
        /// Uses the Client server type.
        /// </summary>
        public void CheckStaticConfiguration()
        {
            CheckStaticConfigurationCDS(LanvaNex.Datamanager.ServerType.Client);
        }

        /// <summary>
        /// IpPbx runs the main check with the Client type, and Reporting runs the reporting check.
        /// Any other type does nothing.
        /// </summary>
        public void CheckStaticConfiguration(SDBConnection.ConnectionType type)
        {
            if (type == SDBConnection.ConnectionType.IpPbx)
                CheckStaticConfigurationCDS(LanvaNex.Datamanager.ServerType.Client);

            if (type == SDBConnection.ConnectionType.Reporting)
                CheckStaticConfigurationReport();
        }

        public void CheckStaticConfiguration(SDBConnection.ConnectionType type, LanvaNex.Datamanager.ServerType serverType)
        {
            if (type == SDBConnection.ConnectionType.IpPbx)
                CheckStaticConfigurationCDS(serverType);

            if (type == SDBConnection.ConnectionType.Reporting)
                CheckStaticConfigurationReport();
        }

        /// <summary>
        /// Checks the feature list and the accounting item list on the production connection. It
        /// reports 0, 1 and 2 of 2, and the last report marks completion.
        /// </summary>
        private void CheckStaticConfigurationReport()
        {
            onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingFeatures, 0, 2);
            // A fresh SDBConnection is built from the production connection string here.
            // DMReportLicensing below receives the connection object itself.
            new LanvaNex.Datamanager.DMFeatureProfiles().CheckFeatureListConfiguration(new SDBConnection(m_CDSDBConnection.ConnectionString(false)));

            onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingAccountItemList, 1, 2);
            new LanvaNex.Datamanager.DMReportLicensing(m_CDSDBConnection).CheckAccountingItemListConfiguration();

            onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingAccountItemList, 2, 2);
        }

        /// <summary>
        /// Brings the static configuration of the main database up to date. This covers the client
        /// id, server type, feature list and default feature profiles, roles, triggers, performance
        /// counters, admin profiles and locations. It also covers the maintenance login, default
        /// profile ids, HTTP setup, DCF ids and password, the device reconnect action and the
        /// two-factor setting. Any exception is traced and rethrown, so later steps are skipped.
        /// </summary>
        private void CheckStaticConfigurationCDS(LanvaNex.Datamanager.ServerType serverType)
        {
            try
            {
                ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "CheckStaticConfigurationCDS");

                // write client id only once

                LanvaNex.Datamanager.DMGlobalConfig cfgManager = new LanvaNex.Datamanager.DMGlobalConfig(m_CDSDBConnection.ConnectionString(false));
                // The client id is created only once. An existing id is never replaced, because it
                // identifies this installation.
                Guid clientID = (Guid)cfgManager.ReadGlobalConfigItem("Server", "Licensing", "ClientID", Guid.Empty, false);
                if (clientID != Guid.Empty)
                {
                    ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "ClientID exists: {0} ", clientID);
                }
                else
                {
                    clientID = Guid.NewGuid();
                    ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "ClientID not exists - new ID to be written ID:{0}", clientID);

                    cfgManager.WriteGlobalConfigItem("Server", "Licensing", "ClientID", clientID);

                }

                // Only Publisher is written. A stored Publisher value stays in place when a later
                // run passes another type.
                if (serverType == LanvaNex.Datamanager.ServerType.Publisher)
                    cfgManager.WriteGlobalConfigItem("Server", "Licensing", "ServerType", (int)serverType);

                int Estimated = 8;
                int Current = 0;

                // Entferne ggf. Features welche es nicht mehr in der FeatureListe gibt
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingFeatures, Current++, Estimated);

                // CodeBase is a file URI. The part after the last '\' or '/' is cut off, leaving
                // the directory with a trailing separator that the XML file names are appended to.
                string filepath = System.Reflection.Assembly.GetAssembly(this.GetType()).CodeBase;
                if (filepath.LastIndexOf('\\') >= 0)
                    filepath = filepath.Substring(0, filepath.LastIndexOf('\\') + 1);
                if (filepath.LastIndexOf('/') >= 0)
                    filepath = filepath.Substring(0, filepath.LastIndexOf('/') + 1);

                ClassTrace.TraceVerbose(string.Format("Filepath: {0}", filepath));

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "FeatureList");
                var featureListConfigAdapter = new IpPbx.Configuration.Controller.Adapter.FeatureProfileDataAdapter(m_CDSDBConnection.ConnectionString(false));
                // Obsolete features are removed from the list and from all profiles before the
                // feature list is rebuilt, so no profile still refers to a removed feature.
                featureListConfigAdapter.RemoveFeaturesFromListAndProfiles(SWConfigDataSharedLib.Config.FeatureListBase.ObsoleteUserFeatureIDs);

                LanvaNex.Datamanager.DMFeatureProfiles dmProf = new LanvaNex.Datamanager.DMFeatureProfiles(m_CDSDBConnection.ConnectionString(false));

                // Erneuern der Datenbank kompletten Feature - Liste
                dmProf.CheckFeatureListConfiguration(new SDBConnection(m_CDSDBConnection.ConnectionString(false)));

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Roles");
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingProfiles, Current++, Estimated);
                // dmSecurity is kept for the admin profile step further down. The role check gets
                // its own SDBConnection built from the production string.
                LanvaNex.Datamanager.DMSecurity dmSecurity = new LanvaNex.Datamanager.DMSecurity(m_CDSDBConnection.ConnectionString(false));
                dmSecurity.CheckStaticRoleConfiguration(new SDBConnection(m_CDSDBConnection.ConnectionString(false)));

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Feature Profiles");
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingProfiles, Current++, Estimated);
                // Typed datasets filled from XML files in the assembly folder found above.
                DefaultFeatureProfiles dfp = new DefaultFeatureProfiles();
                LanvaNex.Datamanager.DataSetFeatureProfile dsp = new LanvaNex.Datamanager.DataSetFeatureProfile();

                // Client servers read the standard default profiles. Every other server type reads
                // the Hosted variants.
                if (serverType == LanvaNex.Datamanager.ServerType.Client)
                {
                    dfp.ReadXml(filepath + @"\DefaultFeatureProfiles.xml");
                }
                else
                {
                    dfp.ReadXml(filepath + @"\DefaultFeatureProfilesHosted.xml");
                }

                // All stored profiles are loaded first, so SetProfile works against the existing
                // rows and a single updateDataSet call writes the result.
                dmProf.fillDataSetAll(ref dsp, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.All);

                foreach (DefaultFeatureProfiles.FeatureProfileRow p in dfp.FeatureProfile.Rows)
                {
                    // The feature ids of one profile come from its entry rows, in file order.
                    List<Guid> IDsX = new List<Guid>();
                    foreach (DefaultFeatureProfiles.FeatureProfileEntryRow e in p.GetFeatureProfileEntryRows())
                    {
                        IDsX.Add(e.FeatureID);
                    }
                    // A description of 128 characters or more is cut to 128 characters before it
                    // is stored.
                    if (p.Description.Length >= 128)
                        p.Description = p.Description.Substring(0, 128);
                    dmProf.SetProfile(ref dsp, p.Name, p.DisplayName, p.Description, IDsX);
                }
                // One write covers all feature profiles, after every XML row has been applied.
                dmProf.updateDataSet(dsp);

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Trigger");
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.InitializingChangeManagement, Current++, Estimated);
                // Triggers are removed through the admin connection, as in CreateDatabase.
                InitChangeManagement(m_CDSDBConnectionAdmin);

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, 0, Current++, Estimated);

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "PerformanceCounter CDS");
                // Update Performance Counter
                SPerformanceCounterManager.Remove();
                SPerformanceCounterManager.Setup();

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "PerformanceCounter PresMgr");
                IpPbxCDSSharedServiceLib.Config.SPerformanceCounterManager.Setup(true);

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Adminstrative Profiles");
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingProfiles, Current++, Estimated);
                // Überprüfe ob alle Werte in der APIProfilesliste vorhanden sind, wenn nicht, dann lege null Profile an
                DefaultAdminProfiles dp = new DefaultAdminProfiles();
                LanvaNex.Datamanager.DataSetSecurity ds = new LanvaNex.Datamanager.DataSetSecurity();

                if (serverType == LanvaNex.Datamanager.ServerType.Client)
                {
                    dp.ReadXml(filepath + @"\DefaultAdminProfiles.xml");
                }
                else
                {
                    dp.ReadXml(filepath + @"\DefaultAdminProfilesHosted.xml");
                }
                // Stored admin profiles are loaded before the XML rows are applied, as with the
                // feature profiles.
                dmSecurity.fillDataSetWithAdminProfiles(ref ds);

                foreach (DefaultAdminProfiles.AdminProfileRow p in dp.AdminProfile.Rows)
                {
                    List<string> IDsAdmX = new List<string>();
                    foreach (DefaultAdminProfiles.AdminProfileEntryRow ae in p.GetAdminProfileEntryRows())
                        IDsAdmX.Add(ae.APIRoleName);
                    // p.Type is cast to AdminProfileClass. The hidden, system, description and
                    // required security level values come straight from the XML row.
                    dmSecurity.SetProfile(ref ds, (LanvaNex.Datamanager.AdminProfileClass)p.Type, p.Name, p.DisplayName, p.bHidden, p.bSystem, p.Description, p.RequiredSecurityLevel, IDsAdmX);
                }
                // One write covers all admin profiles.
                dmSecurity.updateAdminRows(ds);

                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Location TimeZones");
                LanvaNex.Datamanager.DMLocation dm = new LanvaNex.Datamanager.DMLocation(m_CDSDBConnection.ConnectionString(false));
                LanvaNex.Datamanager.DataSetLocations dsx = new LanvaNex.Datamanager.DataSetLocations();
                // The dataset is filled and written back with no edits in between.
                dm.fillDataSet(ref dsx, new OrderBy[0], LanvaNex.Datamanager.DMLocation.SubtableNames.All);
                dm.updateDataSet(dsx);
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingProfiles, Current++, Estimated);

                // revokeBefore=true: the maintenance login gets a new random password on every
                // run, and its registry entry is rewritten.
                CreateMaintenanceAccess(true);

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingProfiles, Current++, Estimated);
                int DefaultFeatureProfileID;
                int DefaultEmptyFeatureProfileID;
                int DefaultAdminProfileID;

                // Writes corrected ids back to global config when a stored default profile id is
                // missing or refers to a deleted profile.
                GetDefaultProfileIds(out DefaultFeatureProfileID, out DefaultEmptyFeatureProfileID, out DefaultAdminProfileID);

                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingProfiles, Current++, Estimated);
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.CheckingStaticConfiguration, SWConfigDataSharedLib.Globalization.SStringResources.CheckingHttpConfig, Current++, Estimated);

                // A false result from ConfigureHttp does not stop this method. HTTP problems are
                // only traced.
                this.ConfigureHttp();

                // The three DCF provisioning values are read with the flag set to true, after
                // which they are traced.
                var authenticationEnabled = cfgManager.ReadGlobalConfigItem("DCF", "Provisioning", "Auth_Enabled", 1, true);
                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", string.Format("Provisioning authentication enabled flag: {0}", authenticationEnabled));
                var autoDetectEnabled = cfgManager.ReadGlobalConfigItem("DCF", "Provisioning", "AutoDetectUrl", 1, true);
                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", string.Format("Provisioning url auto detect flag: {0}", autoDetectEnabled));
                var provisioningUri = cfgManager.ReadGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", string.Empty, true);
                ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", string.Format("Provisioning url is: {0}", provisioningUri));

                // Same create-once rule as ClientID, under DCF/System/RpsClientId.
                Guid rpsClientID = (Guid)cfgManager.ReadGlobalConfigItem("DCF", "System", "RpsClientId", Guid.Empty, false);
                if (rpsClientID != Guid.Empty)
                {
                    ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "RpsClientId exists: {0} ", rpsClientID);
                }
                else
                {
                    rpsClientID = Guid.NewGuid();
                    ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "RpsClientId not exists - new ID to be written ID:{0}", rpsClientID);
                    cfgManager.WriteGlobalConfigItem("DCF", "System", "RpsClientId", rpsClientID);
                }

                var crypt = new SWConfigDataSharedLib.Security.SCrypt();
                // Only the DES-encrypted form of the 6-digit local web password is stored. A
                // password that already exists is kept.
                byte[] pass = (byte[])cfgManager.ReadGlobalConfigItem("DCF", "System", "LocalWebAccessPassword");
                if (pass != null)
                {
                    ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "password for local web access exists");
                }
                else
                {
                    string newPass = SWConfigDataSharedLib.Security.SRandomPassword.RandomNumericString(6);
                    ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "password for local web access generated");
                    cfgManager.WriteGlobalConfigItem("DCF", "System", "LocalWebAccessPassword", crypt.EncryptDES(newPass));
                }

                //check if reconnect is enabled, if yes set all DCF Devices with Action to Reconnect
                bool reconnectEnabled = (bool)cfgManager.ReadGlobalConfigItem("Server", "Registration", "ReconnectEnabled", true, true);
                if (reconnectEnabled)
                {
                    // The adapter returns the updated devices, which are counted and traced below.
                    var devices = new IpPbx.Configuration.Controller.Adapter.DcfDataAdapter(m_CDSDBConnection.ConnectionString(false))
                        .UpdateDevicesSetAction(IpPbx.Configuration.Model.Entities.DcfDeviceAction.Reconnect);

                    ClassTrace.Trace("CheckStaticConfigurationCDS", $"Reconnect Action set for {devices.Count} devices");
                    // The MAC address list is traced only at verbose level.
                    ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Reconnect Action set for :" + string.Join(", ", devices.Select(x=>x.MacAddress)));
                }

                //check if 2FA for non admin user is enabled, if yes, disable it and log it (does not affect VelvodexON, because requirements are already changed in AdminProfile.xml
                if (GetTwoFactorAuthenticationRequiredForNonAdminProfiles(m_CDSDBConnection.ConnectionString(false)))
                {
                    ClassTrace.TraceWarning("CheckStaticConfigurationCDS", "TwoFactor authentication is for non admins is activated, TwoFactor authentication will be deactivated. (Not relevant for VelvodexON)");
                    // Passing false sets the T2A value of every profile, administrators included,
                    // to 0.
                    SetTwoFactorAuthenticationRequiredForAllAdminProfiles(m_CDSDBConnection.ConnectionString(false), false);
                }
            }
            catch (Exception e)
            {
                // Traced with full detail and rethrown unchanged.
                ClassTrace.TraceException(e, true);
                throw;
            }
        }

        /// <summary>
        /// Configures HttpServices
        /// </summary>
        public bool ConfigureHttp()
        {
            // Reads the remote connector settings from the production database and passes their
            // FQDN list to AddUrlAndSslCertificate, which binds certificates on ports 9100 and
            // 9101.
            try
            {
                var remoteConnectorConfig = new IpPbx.Configuration.Controller.Adapter.RemoteConnectorDataAdapter(m_CDSDBConnection.ConnectionString(false))
                    .GetRemoteConnectorConfig(false);

                // With no stored remote connector config, an empty one is used, so the certificate
                // still covers this host's own names and address.
                if (remoteConnectorConfig == null)
                {
                    remoteConnectorConfig = new IpPbx.Configuration.Model.Entities.RemoteConnectorConfig();
                }

                // The result is false when a bound certificate fails the checks, or when any step
                // throws. Exceptions never leave this method.
                return this.AddUrlAndSslCertificate(remoteConnectorConfig.GetFqdnList());
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("ConfigureHttp", "Failed with: " + exc.Message);
                ClassTrace.TraceException(exc, true);
                return false;
            }
        }

        /// <summary>
        /// Returns this machine's DNS domain from IPGlobalProperties. It returns an empty string
        /// when no domain is set or DomainAttribute rejects it; for example, a machine in a
        /// workgroup has an empty DomainName and gets string.Empty.
        /// </summary>
        public static string DetermineComputersDomain()
        {
            var computerProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
            string domainName = computerProperties.DomainName;

            if (string.IsNullOrEmpty(domainName))
            {
                return string.Empty;
            }

            IpPbx.Configuration.Model.DataAnnotations.DomainAttribute domainValidator = new IpPbx.Configuration.Model.DataAnnotations.DomainAttribute();
            if (!domainValidator.IsValid(domainName))
            {
                return string.Empty;
            }

            return domainName;
        }

        /// <summary>
        /// Resolves the default feature, empty feature and admin profile ids from global config. A
        /// missing or stale id is replaced with one found by name or by the first available
        /// profile, and each replacement is written back.
        /// </summary>
        public void GetDefaultProfileIds(out int DefaultFeatureProfileID,
                                        out int DefaultEmptyFeatureProfileID,
                                        out int DefaultAdminProfileID)
        {
            // These are fallbacks for a failure in the try block. Exceptions are traced only, so
            // callers may get 1/0/1.
            DefaultFeatureProfileID = 1;
            DefaultAdminProfileID = 1;
            DefaultEmptyFeatureProfileID = 0;
            try
            {
                LanvaNex.Datamanager.DMGlobalConfig gb = new LanvaNex.Datamanager.DMGlobalConfig(m_CDSDBConnection.ConnectionString(false));
                // A missing item reads as 0, which the checks below treat as not configured.
                DefaultFeatureProfileID = (int)gb.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", 0, false);
                DefaultAdminProfileID = (int)gb.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultAdminProfile", 0, false);
                DefaultEmptyFeatureProfileID = (int)gb.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", 0, false);

                // Admin profile id 0 means not configured. The profile named by
                // DefaultUserAdminProfile is looked up, falling back to id 1, and the result is
                // written back.
                if (DefaultAdminProfileID == 0)
                {
                    LanvaNex.Datamanager.DMSecurity dm = new LanvaNex.Datamanager.DMSecurity(m_CDSDBConnection.ConnectionString(false));
                    LanvaNex.Datamanager.DataSetSecurity ds = new LanvaNex.Datamanager.DataSetSecurity();
                    dm.fillDataSetWithAdminProfiles(ref ds);
                    // The filter is built from DefaultUserAdminProfile. With its initial value it
                    // reads Name='none'.
                    DataRow[] rs = ds.AdminProfiles.Select("Name='" + DefaultUserAdminProfile + "'");
                    if (rs.Length == 0)
                        DefaultAdminProfileID = 1;
                    else
                        DefaultAdminProfileID = ((LanvaNex.Datamanager.DataSetSecurity.AdminProfilesRow)rs[0]).AdminProfileID;
                    gb.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultAdminProfile", DefaultAdminProfileID);
                }

                // A configured feature profile id that no longer exists is reset to 0, so the
                // block below picks a new default.
                if (DefaultFeatureProfileID != 0)
                {
                    LanvaNex.Datamanager.DMFeatureProfiles dm = new LanvaNex.Datamanager.DMFeatureProfiles(m_CDSDBConnection);
                    LanvaNex.Datamanager.DataSetFeatureProfile ds = new LanvaNex.Datamanager.DataSetFeatureProfile();
                    dm.fillDataSetByFeatureProfileID(ref ds, DefaultFeatureProfileID, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.None);
                    // For example, a stored id 7 whose profile was deleted gives an empty table.
                    // The id then becomes 0 and the block below picks a new default.
                    if (ds.FeatureProfile.Count == 0)
                    {
                        ClassTrace.Trace("GetDefaultProfileIds", "Current Default Feature Profile does not longer exist");
                        DefaultFeatureProfileID = 0;
                    }
                }

                if (DefaultFeatureProfileID == 0)
                {
                    LanvaNex.Datamanager.DMFeatureProfiles dm = new LanvaNex.Datamanager.DMFeatureProfiles(m_CDSDBConnection);
                    LanvaNex.Datamanager.DataSetFeatureProfile ds = new LanvaNex.Datamanager.DataSetFeatureProfile();

                    // The name looked up is DefaultFeatureProfile, initially Advanced.
                    dm.fillDataSetByFeatureProfileName(ref ds, DefaultFeatureProfile, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.None);
                    // When no profile has the default name, any existing profile is taken (the
                    // first row). With none at all, id 1 is stored.
                    if (ds.FeatureProfile.Rows.Count == 0)
                        dm.fillDataSetAll(ref ds, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.None);

                    if (ds.FeatureProfile.Rows.Count == 0)
                    {
                        ClassTrace.TraceWarning("GetDefaultProfileIds", "No Feature Profile found");
                        DefaultFeatureProfileID = 1;
                    }
                    else
                    {
                        ClassTrace.Trace("GetDefaultProfileIds", "New Default FeatureProfile: {0}", ds.FeatureProfile[0].Name);
                        DefaultFeatureProfileID = ((LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow)ds.FeatureProfile.Rows[0]).FeatureProfileID;
                    }
                    // Written back even when the fallback id 1 was chosen.
                    gb.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", DefaultFeatureProfileID);
                }

                // Same stale-id check for the empty profile. An id whose profile is gone is reset
                // to 0 and chosen again below.
                if (DefaultEmptyFeatureProfileID != 0)
                {
                    LanvaNex.Datamanager.DMFeatureProfiles dm = new LanvaNex.Datamanager.DMFeatureProfiles(m_CDSDBConnection);
                    LanvaNex.Datamanager.DataSetFeatureProfile ds = new LanvaNex.Datamanager.DataSetFeatureProfile();
                    dm.fillDataSetByFeatureProfileID(ref ds, DefaultEmptyFeatureProfileID, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.None);
                    if (ds.FeatureProfile.Count == 0)
                    {
                        ClassTrace.Trace("GetDefaultProfileIds", "Current Empty Feature Profile does not longer exist");
                        DefaultEmptyFeatureProfileID = 0;
                    }
                    else
                    {
                        // The stored empty profile still exists but carries another name. When a
                        // profile named DefaultEmptyFeatureProfile exists, it replaces the stored
                        // id. Otherwise the stored id stays.
                        if (!ds.FeatureProfile.First().Name.Equals(DefaultEmptyFeatureProfile))
                        {
                            ds.Clear();
                            dm.fillDataSetByFeatureProfileName(ref ds, DefaultEmptyFeatureProfile, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.None);
                            var fp = ds.FeatureProfile.FirstOrDefault();
                            if (fp != null)
                            {
                                DefaultEmptyFeatureProfileID = fp.FeatureProfileID;
                                ClassTrace.Trace("GetDefaultProfileIds", "New Empty FeatureProfile: '{0}':{1}", fp.Name, fp.FeatureProfileID);
                                gb.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", DefaultEmptyFeatureProfileID);
                            }
                        }
                    }
                }

                if (DefaultEmptyFeatureProfileID == 0)
                {
                    LanvaNex.Datamanager.DMFeatureProfiles dm = new LanvaNex.Datamanager.DMFeatureProfiles(m_CDSDBConnection);
                    LanvaNex.Datamanager.DataSetFeatureProfile ds = new LanvaNex.Datamanager.DataSetFeatureProfile();

                    dm.fillDataSetByFeatureProfileName(ref ds, DefaultEmptyFeatureProfile, LanvaNex.Datamanager.DMFeatureProfiles.SubtableNames.None);
                    if (ds.FeatureProfile.Rows.Count == 0)
                    {
                        // With no empty profile, the default feature profile id is used and
                        // stored.
                        DefaultEmptyFeatureProfileID = DefaultFeatureProfileID;
                        ClassTrace.TraceWarning("GetDefaultProfileIds", "No Empty Feature Profile found using default feature profile");
                    }
                    else
                    {
                        DefaultEmptyFeatureProfileID = ((LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow)ds.FeatureProfile.Rows[0]).FeatureProfileID;
                        ClassTrace.Trace("GetDefaultProfileIds", "New Empty FeatureProfile: {0}", ds.FeatureProfile[0].Name);
                    }
                    // The chosen id is stored, including the case where the default feature
                    // profile id was copied.
                    gb.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", DefaultEmptyFeatureProfileID);
                }
            }
            catch (Exception e)
            {
                // The ids keep whatever values were reached before the failure. They are not reset
                // to the 1/0/1 fallbacks.
                ClassTrace.TraceError("GetDefaultProfileIds failed");
                ClassTrace.TraceException(e);
            }
        }
        #endregion

        #region public SDBConnection AdminCDSConnection { set&get }
        /// <summary>
        /// The setters replace the connection objects without the same-instance, same-database and
        /// integrated-security checks that the four-argument constructor applies.
        /// </summary>
        public SDBConnection AdminCDSConnection
        {
            get { return m_CDSDBConnectionAdmin; }
            set { m_CDSDBConnectionAdmin = value; }
        }

        public SDBConnection ProductionCDSConnection
        {
            get { return m_CDSDBConnection; }
            set { m_CDSDBConnection = value; }
        }
        #endregion

        #region public void GrantRoleInstallAdministrator(IIdentity adminIdentitiy) throws XmlException SQLException, SecurityException, FileNotFoundException
        /// <summary>
        /// Delegates to Security on the production connection.
        /// </summary>
        public void GrantRoleInstallAdministrator(IIdentity adminIdentitiy)
        {
            SqlConnection dneCon = new SqlConnection(m_CDSDBConnection.ConnectionString(false));
            Security security = new Security(m_CDSDBConnection.ConnectionString(false));
            security.GrantRoleInstallAdministrator(adminIdentitiy);
        }
        #endregion

        #region public void RevokeRoleInstallAdministrator() throws XmlException SQLException, SecurityException, FileNotFoundException

        public void RevokeRoleInstallAdministrator()
        {
            SqlConnection dneCon = new SqlConnection(m_CDSDBConnection.ConnectionString(false));
            Security security = new Security(m_CDSDBConnection.ConnectionString(false));
            security.RevokeRoleInstallAdministrator();
        }
        #endregion
        /// <summary>
        /// Outcome of GetUserCount. Valid covers a normal count, UserTableNotFound covers a
        /// negative count from the data manager, and DatabaseNotReachable covers any exception.
        /// </summary>
        public enum GetUserCountResult {Valid, DatabaseNotReachable, UserTableNotFound}
        #region public int GetUserCount()
        /// <summary>
        /// Count is always set. For example, dm.GetUserCount() returning -1 gives Count 0 and
        /// UserTableNotFound. Any exception gives Count 0 and DatabaseNotReachable, whatever its
        /// cause.
        /// </summary>
        public GetUserCountResult GetUserCount(out int Count)
        {
            GetUserCountResult ret = GetUserCountResult.Valid;
            try
            {
                LanvaNex.Datamanager.DMUser dm = new LanvaNex.Datamanager.DMUser(m_CDSDBConnectionAdmin.ConnectionString(false));
                LanvaNex.Datamanager.DataSetUser ds = new LanvaNex.Datamanager.DataSetUser();
                Count = dm.GetUserCount();
                if (Count < 0)
                {
                    Count = 0;
                    ret = GetUserCountResult.UserTableNotFound;
                }
            }
            catch
            {
                Count = 0;
                ret = GetUserCountResult.DatabaseNotReachable;
            }
            return ret;
        }

        /// <summary>
        /// Read and written through the admin connection. CheckStaticConfigurationCDS writes the
        /// same item through the production connection.
        /// </summary>
        public LanvaNex.Datamanager.ServerType ServerType
        {
            get
            {
                LanvaNex.Datamanager.DMGlobalConfig d = new LanvaNex.Datamanager.DMGlobalConfig(m_CDSDBConnectionAdmin.ConnectionString(false));
                // When nothing is stored, Client is the default. CheckStaticConfigurationCDS
                // writes the value only for Publisher.
                return (LanvaNex.Datamanager.ServerType)((int)d.ReadGlobalConfigItem("Server", "Licensing", "ServerType", (int)LanvaNex.Datamanager.ServerType.Client, false));
            }
            // Writes any value, including Client, so it can reset a stored Publisher.
            set
            {

                LanvaNex.Datamanager.DMGlobalConfig d = new LanvaNex.Datamanager.DMGlobalConfig(m_CDSDBConnectionAdmin.ConnectionString(false));

                d.WriteGlobalConfigItem("Server", "Licensing", "ServerType", (int)value);
            }
        }
        #endregion

        #region public void TestLicenseConnection(string host)
        /// <summary>
        /// Calls TestConnection on the server registration facade at host over net.tcp, with
        /// security mode None and a client certificate from the machine store. Every error is
        /// converted by SSoapException.getException and thrown.
        /// </summary>
        public void TestLicenseConnection(string host)
        {
            try
            {
                LanvaNex.Datamanager.DMGlobalConfig d = new LanvaNex.Datamanager.DMGlobalConfig(m_CDSDBConnection.ConnectionString(false));
                ZenmeDor.WSServerRegistration.ServerRegistrationFacadeClient isFacade = null;

                // "local" is accepted as a shortcut and sent as localhost.
                if (host.ToLower().Equals("local"))
                    host = "localhost";

                // The port comes from global config, with 9095 as the default when no value is
                // set.
                int port = (int)d.ReadGlobalConfigItem("Server", "LicenseServer", "Port", 9095, false);

                // Set up our target endpoint.
                NetTcpBinding tcpBinding = new NetTcpBinding();
                // Message size and reader quotas are raised to Int32.MaxValue, so the default size
                // limits do not reject large replies.
                tcpBinding.MaxReceivedMessageSize = System.Int32.MaxValue;

                tcpBinding.ReaderQuotas.MaxStringContentLength = System.Int32.MaxValue;
                tcpBinding.ReaderQuotas.MaxArrayLength = System.Int32.MaxValue;
                tcpBinding.ReaderQuotas.MaxBytesPerRead = System.Int32.MaxValue;


                tcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.None;

                // With mode None, the binding uses neither transport nor message security.
                tcpBinding.Security.Mode = SecurityMode.None;
                tcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;

                // Define the default endpoint for this client.
                string endpoint = string.Format("net.tcp://{0}:{1}/{2}", host, port, "ConfigDataStore/CServerRegistrationFacadeImpl");
                tcpBinding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;

                System.ServiceModel.EndpointAddress endpointAddress = new EndpointAddress(new Uri(endpoint));

                isFacade = new ZenmeDor.WSServerRegistration.ServerRegistrationFacadeClient(tcpBinding, endpointAddress);
                ClassTrace.TraceVerbose("_initializeReportingProxy", "{0}: Uri:{1}", isFacade.GetType().Name, endpointAddress.Uri.ToString());

                isFacade.ClientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Identification;

                // Looks up a certificate with subject CN=IpPbx in the machine's personal store.
                // SetCertificate throws when none matches, and that error goes through the catch.
                isFacade.ClientCredentials.ClientCertificate.SetCertificate(
                    System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
                    System.Security.Cryptography.X509Certificates.StoreName.My,
                    System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName,
                    "CN=IpPbx");

                isFacade.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;

                // The success of this call is the whole test. No returned value is examined.
                isFacade.TestConnection();
                isFacade.Close();
            }
            catch (Exception ex)
            {
                throw SSoapException.getException(ex, ClassTrace);
            }
        }
        #endregion

        #region public static bool IsCDSRunning(string Host)
        /// <summary>
        /// Checks if Service is Running on Remote host
        /// </summary>
        /// <param name="Host">DNS-Name of Remote Host</param>
        /// <param name="TCPPort">Port number of host</param>
        public static bool IsCDSRunning(string Host, ushort TCPPort)
        {
            // The host goes through GetIpAddress first, so a name that DNS cannot resolve also
            // gives false.
            ClassTrace.TraceInfo("IsCDSRunning", "({0},{1}", Host, TCPPort);

            try
            {
                // The service counts as running when the setup-mode query returns at all. Its
                // value is not used.
                SWConfigDataSharedLib.Config.Config.GetSetupModusEnabled(GetIpAddress(Host), (int)TCPPort);
                return true;
            }
            catch (Exception e)
            {
                ClassTrace.TraceInfo("IsCDSRunning", "Caling GetSetupModusEnabled. Getting execption {0}:{1}",
                                     e.GetType().Name, e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(e, true);

                return false;
            }
        }
        #endregion

        #region public static bool IsCDSSetupModusEnabled(string Host)

        /// <summary>
        /// Checks if the setup modus is enabled on Remote host
        /// </summary>
        public static bool IsCDSSetupModusEnabled(string Host)
        {
            // Uses the client library's default TCP port.
            return IsCDSSetupModusEnabled(Host, (ushort)SWConfigDataClientLib.LibManager.DefaultTCPPort);
        }
        #endregion

        #region public static bool IsCDSSetupModusEnabled(string Host, ushort TCPPort)

        /// <summary>
        /// Checks if the setup modus is enabled on Remote host
        /// </summary>
        /// <param name="Host">DNS-Name of Remote Host</param>
        /// <param name="TCPPort">Port number of host</param>
        public static bool IsCDSSetupModusEnabled(string Host, ushort TCPPort)
        {
            // Any failure, including name resolution, is reported as false, the same as setup mode
            // being off.
            bool result;
            try
            {
                result = SWConfigDataSharedLib.Config.Config.GetSetupModusEnabled(GetIpAddress(Host), (int)TCPPort);
            }
            catch (Exception e)
            {
                ClassTrace.TraceInfo("IsCDSSetupModusEnabled", "Caling GetSetupModusEnabled. Getting execption {0}: {1}",
                                        e.GetType().Name, e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(TraceLevel.Verbose, e, true);
                result = false;
            }

            ClassTrace.TraceInfo(STrace.GetCurrentMethodName(), "Setup Modus on ({0},{1}) enabled: {2}", Host, TCPPort, result);
            return result;
        }
        #endregion

        #region public void SetDefaultDBOptions()
        /// <summary>
        /// Both options are set in order. If AUTO_CLOSE fails, AUTO_SHRINK is not tried, and errors
        /// are only traced.
        /// </summary>
        public void SetDefaultDBOptions()
        {
            try
            {
                m_CDSDBConnectionAdmin.SetDatabaseOption("AUTO_CLOSE", false);
                m_CDSDBConnectionAdmin.SetDatabaseOption("AUTO_SHRINK", false);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetDefaultDBOptions", "Setting of datbase options failed with: {0}", e.Message);
            }
        }
        #endregion

        #region private static string GetIpAddress(string host)
        private static string GetIpAddress(string host)
        {
            // Empty, "localhost", "local" and "loopback" (in any case) all map to 127.0.0.1. Other
            // names are resolved by DNS and the first address is used.
            if (string.IsNullOrEmpty(host) || host.ToLower().Equals("localhost") || host.ToLower().Equals("local") || host.ToLower().Equals("loopback"))
                return "127.0.0.1";
            else
            {
                System.Net.IPAddress ipAddress;
                // A literal IPv4 or IPv6 address is returned as given, without a DNS call.
                if (!System.Net.IPAddress.TryParse(host, out ipAddress))
                {
                    // No address family filter is applied, so the first address can be IPv6.
                    // GetOwnIpAddress, by contrast, takes only IPv4.
                    System.Net.IPAddress[] hostIPs = System.Net.Dns.GetHostAddresses(host);
                    if (hostIPs.Length == 0)
                        throw new SSystemException("DNS resolution of reporting service failed");

                    return hostIPs[0].ToString();
                }
                else
                    return host;
            }
        }
        #endregion

        #region public void EnsureAdminProfile(string name)
        /// <summary>
        /// Makes sure an admin profile with this name exists. It looks the profile up with all sub
        /// tables and adds a row only when none came back.
        /// </summary>
        public void EnsureAdminProfile(string name)
        {
            try
            {
                LanvaNex.Datamanager.DMSecurity dmg = new LanvaNex.Datamanager.DMSecurity(m_CDSDBConnection.ConnectionString(false));
                LanvaNex.Datamanager.DataSetSecurity ds = new LanvaNex.Datamanager.DataSetSecurity();

                dmg.fillDataSetByName(ref ds, name, LanvaNex.Datamanager.DMSecurity.SubtableNames.All);
                if (ds.AdminProfiles.Count == 0)
                {
                    // A missing profile is created with fixed setup values. Errors are traced
                    // only, so callers cannot tell whether the profile exists.
                    ds.AdminProfiles.AddAdminProfilesRow(name, false, (short)1, "setup", false, "setup", (short)1);
                    dmg.updateAdminRows(ds);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("EnsureAdminProfiles", "Admin Profile could not be found or crreated: Message: {0}", e.Message);
                ClassTrace.TraceException(e, true);
            }
        }
        #endregion

        /// <summary>
        /// Returns a new FileDataManagerConfig on each call. Nothing is read or loaded here.
        /// </summary>
        public LanvaNex.File.FileDataManagerConfig GetFileDatamanagerConfig()
        {
            return new LanvaNex.File.FileDataManagerConfig();
        }
        /// <summary>
        /// Raised once for each file that was processed without error, carrying the running
        /// FilesChecked count.
        /// </summary>
        public delegate void CheckDataLocationOffAllFilesProgress(object sender, CheckDataLocationOffAllFilesProgressArgs args);
        public event CheckDataLocationOffAllFilesProgress checkDataLocationOffAllFilesProgress;
        /// <summary>
        /// One instance is created per run and raised for every file, so a handler that keeps it
        /// sees later changes.
        /// </summary>
        public class CheckDataLocationOffAllFilesProgressArgs : EventArgs
        {
            public int FilesToCheck;
            public int FilesChecked;
            public string LastFile;
            public string LastAction;

            internal CheckDataLocationOffAllFilesProgressArgs(int FilesToCheck)
            {
                this.FilesToCheck = FilesToCheck;
                this.FilesChecked = 0;
                this.LastAction = "";
                this.LastFile = "";
            }
        }
        /// <summary>
        /// Handlers run synchronously on the calling thread before the next file is processed.
        /// </summary>
        private void OnCheckDataLocationOffAllFilesProgress(CheckDataLocationOffAllFilesProgressArgs args)
        {
            if (checkDataLocationOffAllFilesProgress != null)
            {
                checkDataLocationOffAllFilesProgress(this, args);
            }
        }
        /// <summary>
        /// Moves each stored file's data to the database when FileDataManager handles its category,
        /// and to disk otherwise. Every file goes through SetDataLocation, and one failing file
        /// does not stop the loop. The result is false, with one message line per failure, when any
        /// file fails.
        /// </summary>
        public bool CheckDataLocationOffAllFiles(bool bCheckUnchangedFiles, out string messages)
        {
            bool success = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LanvaNex.Datamanager.DataSetFiles data = new LanvaNex.Datamanager.DataSetFiles();
            // DMFiles on the production connection, with true passed as in AddFileEx.
            LanvaNex.Datamanager.DMFiles dmf = new LanvaNex.Datamanager.DMFiles(ProductionCDSConnection, true);
            // The manager configuration is loaded once, before IsResponsibleForCategory is asked
            // about any file.
            LanvaNex.File.FileDataManager.LoadFileDataManagerConfig();
            // Filled with Guid.Empty under ReadCommitted. FilesToCheck is the row count that comes
            // back.
            dmf.fillDataSetWithFile(ref data, System.Guid.Empty, System.Data.IsolationLevel.ReadCommitted);
            CheckDataLocationOffAllFilesProgressArgs progArgs = new CheckDataLocationOffAllFilesProgressArgs(data.Files.Rows.Count);
            foreach (LanvaNex.Datamanager.DataSetFiles.FilesRow file in data.Files.Rows)
            {
                try
                {
                    progArgs.LastFile = file.Name;
                    // FilesChecked grows before the work, so a failing file is still counted, but
                    // no event is raised for it.
                    progArgs.FilesChecked++;
                    LanvaNex.File.FileDataManager fdMgr = new LanvaNex.File.FileDataManager();

                    // Categories the file data manager is responsible for go to the database, all
                    // others to disk. Files already in the right place are still passed to
                    // SetDataLocation with their current location.
                    if (LanvaNex.File.FileDataManager.IsResponsibleForCategory((FileCategory)file.Category)
                        && file.FileDataLocation != (int)LanvaNex.Datamanager.FileDataLocation.Database)
                    {
                        // bCheckUnchangedFiles is passed on all three branches.
                        dmf.SetDataLocation(file.FileID, LanvaNex.Datamanager.FileDataLocation.Database, bCheckUnchangedFiles);
                        progArgs.LastAction = SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.LocationToDatabase);
                    }
                    else if (!LanvaNex.File.FileDataManager.IsResponsibleForCategory((FileCategory)file.Category)
                        && file.FileDataLocation != (int)LanvaNex.Datamanager.FileDataLocation.Disk)
                    {
                        dmf.SetDataLocation(file.FileID, LanvaNex.Datamanager.FileDataLocation.Disk, bCheckUnchangedFiles);
                        progArgs.LastAction = SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.LocationToDisk);
                    }
                    else
                    {
                        // For example, a file of a handled category that is already stored in the
                        // database takes this branch, with Database as its target.
                        dmf.SetDataLocation(file.FileID, (LanvaNex.Datamanager.FileDataLocation)file.FileDataLocation, bCheckUnchangedFiles);
                        progArgs.LastAction = SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.LocationAlreadySet);
                    }
                    OnCheckDataLocationOffAllFilesProgress(progArgs);
                }
                catch (Exception e)
                {
                    // One failing file does not stop the loop. The method returns false and lists
                    // each failure in messages.
                    ClassTrace.TraceError("CheckDataLocationOffAllFiles", "File {0}.dat, {1} failed", file.FileDataID, file.Name);
                    ClassTrace.TraceException(e, true);
                    success = false;
                    sb.AppendLine(string.Format("File {0}.dat, {1} failed with {2}", file.FileDataID, file.Name, e.Message));
                }
            }
            messages = sb.ToString();
            return success;
        }
        /// <summary>
        /// Adds a file through DMFiles on the admin connection. The new file id and change time are
        /// discarded.
        /// </summary>
        public void AddFileEx(string Name, LanvaNex.Datamanager.FileScope Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, bool bCompressed, string Culture, string SourceFileName, bool Overwrite)
        {
            LanvaNex.Datamanager.DMFiles dmf = new LanvaNex.Datamanager.DMFiles(AdminCDSConnection, true);
            // This overload always uses a 60-second command timeout. The overload below takes the
            // timeout as a parameter.
            dmf.SetCommandTimeout(60);
            System.Guid fileID;
            System.DateTime lastChange;
            dmf.AddFileEx(Name, (int)Scope, Category, UserID, bHidden, bPrivate, Description, bSystem, bReadOnly, bCompressed, Culture, SourceFileName, Overwrite, out fileID, out lastChange);
        }
        /// <summary>
        /// Same as the overload above, but the caller chooses the command timeout in seconds.
        /// </summary>
        public void AddFileEx(string Name, LanvaNex.Datamanager.FileScope Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, bool bCompressed, string Culture, string SourceFileName, bool Overwrite, int SqlCommandTimeout)
        {
            LanvaNex.Datamanager.DMFiles dmf = new LanvaNex.Datamanager.DMFiles(AdminCDSConnection, true);
            dmf.SetCommandTimeout(SqlCommandTimeout);
            System.Guid fileID;
            System.DateTime lastChange;
            dmf.AddFileEx(Name, (int)Scope, Category, UserID, bHidden, bPrivate, Description, bSystem, bReadOnly, bCompressed, Culture, SourceFileName, Overwrite, out fileID, out lastChange);
        }
        /// <summary>
        /// Passes user id 0, while DeleteAllSystemFilesForUser passes the given id. Failures are
        /// traced and rethrown.
        /// </summary>
        public void DeleteAllSystemFiles()
        {
            try
            {
                LanvaNex.Datamanager.DMFiles dmf = new LanvaNex.Datamanager.DMFiles(AdminCDSConnection, true);
                dmf.DeleteAllSystemFiles(0);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteAllSystemFiles", "Failed {0}", e.Message);
                throw;
            }
        }
        public void DeleteAllSystemFilesForUser(int UserID)
        {
            try
            {
                LanvaNex.Datamanager.DMFiles dmf = new LanvaNex.Datamanager.DMFiles(AdminCDSConnection, true);
                dmf.DeleteAllSystemFiles(UserID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteAllSystemFiles", "Failed {0}", e.Message);
                throw;
            }
        }


        /// <summary>
        /// Remove abandoned FileData that may still exist after activating vendor package
        /// </summary>
        public void RemoveAbandonedFileData()
        {
            try
            {
                // Created with the parameterless constructor. The other file methods pass
                // AdminCDSConnection instead.
                LanvaNex.Datamanager.DMFiles dmf = new LanvaNex.Datamanager.DMFiles();

                // Each abandoned id is deleted separately. An error ends the loop and leaves the
                // rest, and it is only traced.
                foreach (Guid id in dmf.GetAbandonedFileDataIds())
                {
                    ClassTrace.TraceInfo("RemoveAbandonedFileData", "Abandoned FileData {0} will be removed", id);
                    int count = dmf.DeleteFileData(id);
                    ClassTrace.TraceVerbose("RemoveAbandonedFileData", "Abandoned FileData removed={0}", count);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RemoveAbandonedFileData", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e, true);
                }
            }
        }
        #region UrlAcl

        /// <summary>
        /// Removes the URL reservation for baseUrl and port in both modes of the first flag, each
        /// only when IsUrlRegistered reports it. A failed delete is traced, not thrown.
        /// </summary>
        private static void CleanUp(string baseUrl, int port)
        {
            string answer;

            if (SWConfigDataSharedLib.Config.HttpConfig.IsUrlRegistered(true, baseUrl, port, out answer))
            {
                if (!SWConfigDataSharedLib.Config.HttpConfig.UrlDeleteRegisteration(true, baseUrl, port, out answer))
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "delete urlacl failed:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
            }

            if (SWConfigDataSharedLib.Config.HttpConfig.IsUrlRegistered(false, baseUrl, port, out answer))
            {
                if (!SWConfigDataSharedLib.Config.HttpConfig.UrlDeleteRegisteration(false, baseUrl, port, out answer))
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "delete urlacl failed:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
            }
        }

        /// <summary>
        /// Reserves URLs on 9100, 9101 and 9200 and makes sure ports 9100 and 9101 carry an
        /// acceptable SSL certificate, generating and storing a self-signed one when needed. Each
        /// step has its own try, so a failure in one does not skip the next.
        /// </summary>
        private bool AddUrlAndSslCertificate(List<string> fqdnCollection)
        {
            bool success = true;
            // CompleteFqdnCollection changes fqdnCollection itself, adding the host name first and
            // an IP address last. Both the certificate checks and any new certificate use that
            // extended list.
            string completeFqdn = CompleteFqdnCollection(fqdnCollection);

            X509Certificate2 cert = null;
            string answer = string.Empty;

            // clean up old certs
            try
            {
                // Registrations on these base URLs and ports are removed first, in both modes
                // (true and false). Registering the same URL again would otherwise fail.
                CleanUp("cirrus", 9100);
                CleanUp("cirrus", 9101);
                CleanUp("ippbx", 9100);
                CleanUp("ippbx", 9101);
                CleanUp("ippbx", 9200);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "CleanUp Failes");
                ClassTrace.TraceException(exc, true);
            }

            // add urlAcl
            try
            {

                if (!SWConfigDataSharedLib.Config.HttpConfig.UrlRegister(true, "ippbx", 9100, out answer))
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl for 9100 failed:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
                else
                {
                    ClassTrace.Trace("AddUrlAndSslCertificate", "add urlacl for 9100:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl 9100 failed");
                ClassTrace.TraceException(ex, true);
            }

            try
            {

                if (!SWConfigDataSharedLib.Config.HttpConfig.UrlRegister(true, "ippbx", 9101, out answer))
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl for 9101 failed:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
                else
                {
                    ClassTrace.Trace("AddUrlAndSslCertificate", "add urlacl for 9101:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl 9101 failed");
                ClassTrace.TraceException(ex, true);
            }


            try
            {

                // Port 9200 is registered with the first argument false. Ports 9100 and 9101 use
                // true.
                if (!SWConfigDataSharedLib.Config.HttpConfig.UrlRegister(false, "ippbx", 9200, out answer))
                {
                    ClassTrace.TraceError("AddUrlAndSslCeritficate", "add urlacl for 9200 failed:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
                else
                {
                    ClassTrace.Trace("AddUrlAndSslCeritficate", "add urlacl for 9200:");
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUrlAndSslCeritficate", "add urlacl 9200 failed");
                ClassTrace.TraceException(ex, true);
            }


            // create cert, add it, bind it
            int trialCounter = 0;
            // Each port gets at most four attempts: the test trialCounter++ < 3 passes for 0, 1
            // and 2 and fails at 3.
            bool isBound = false;

            // bind cert to 9100
            do
            {
                try
                {
                    ClassTrace.Trace("AddUrlAndSslCertificate", "Cert 9100");

                    // answer receives the message text that is traced if every attempt fails.
                    var existingCert = SWConfigDataSharedLib.Config.HttpConfig.GetSslCertificate(9100, out _, out answer);

                    var checkedCert = CheckExistingCertificate(fqdnCollection, existingCert, out var certValid);

                    // An invalid certificate on the port makes the result false even when it stays
                    // bound. CheckExistingCertificate keeps non-self-signed certificates that fail
                    // the checks.
                    if (!certValid)
                    {
                        success = false;
                    }

                    //SSL certificate is already bound and usable, so don't bind it again
                    if (checkedCert != null)
                    {
                        ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} is already bound to 9100. Valid until {1}",
                            checkedCert.Subject, checkedCert.NotAfter);

                        isBound = true;
                    }
                    else
                    {
                        // The old binding is removed before binding a new one, because a port can
                        // carry only one SSL binding.
                        SWConfigDataSharedLib.Config.HttpConfig.DeleteSslCertificate(9100, out answer);
                        answer = string.Empty;

                        // One generated certificate is shared between ports 9100 and 9101. It is
                        // created only while cert is null.
                        if (cert == null)
                        {
                            IpPbx.Certificate.X509CertGenerator generator = new IpPbx.Certificate.X509CertGenerator();
                            // 820 days lies inside the 365..825 day range that
                            // CheckExistingCertificate accepts, so the new certificate passes on
                            // the next run.
                            generator.ValiditySpan = TimeSpan.FromDays(820);
                            // The extended fqdnCollection is passed as the last argument.
                            // CheckExistingCertificate later requires each of those names as a
                            // subject alternative name.
                            generator.SetDistinguishedNames(completeFqdn, string.Empty /*Organization*/,
                                string.Empty /*OrgUnit*/, string.Empty /*City*/ , string.Empty /*State*/, string.Empty /*Country*/, fqdnCollection);
                            // MachineKeySet and PersistKeySet keep the private key in the machine
                            // key store after this object is released. An HTTP binding that
                            // outlives this process needs that.
                            cert = generator.CreateSelfSignedCert(X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                            if (cert == null)
                            {
                                throw new SystemException("No certificate created");
                            }

                            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                            // MaxAllowed opens the store with the highest access the current
                            // account has.
                            store.Open(OpenFlags.MaxAllowed);
                            store.Add(cert);
                            store.Close();

                            ClassTrace.Trace("AddUrlAndSslCertificate", "Set Cert {0} as DCF root certificate in global config", cert.Subject);
                        }
                        
                        // bind it
                        if (cert != null)
                        {
                            // Each binding gets a new random application GUID.
                            if (!SWConfigDataSharedLib.Config.HttpConfig.SetSslCertificate(9100, Guid.NewGuid(), cert.Thumbprint, out answer))
                            {
                                // When binding fails, the new certificate is removed from the
                                // store and cert is cleared. The next attempt then generates a
                                // fresh one.
                                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                                store.Open(OpenFlags.MaxAllowed);
                                store.Remove(cert);
                                store.Close();
                                cert = null;
                            }
                            else
                            {
                                isBound = true;
                                ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} newly bound to 9100. Valid until {1}", cert.Subject, cert.NotAfter);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceException(TraceLevel.Error, exc, true);
                    ClassTrace.Trace("AddUrlAndSslCertificate", $"Try {trialCounter}");
                }

            } while (trialCounter++ < 3 && !isBound);

            // After four failed attempts the last answer text is traced, and the method still goes
            // on to port 9101.
            if (!isBound)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert for 9100 failed");
                STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
            }


            // bind cert to 9101
            trialCounter = 0;
            isBound = false;

            ClassTrace.Trace("AddUrlAndSslCertificate", "Cert 9101");
            do
            {
                try
                {
                    var existingCert = SWConfigDataSharedLib.Config.HttpConfig.GetSslCertificate(9101, out _, out answer);

                    var checkedCert = CheckExistingCertificate(fqdnCollection, existingCert, out var valid);

                    if (!valid)
                    {
                        success = false;
                    }

                    //SSL certificate is already bound and usable, so don't bind it again
                    if (checkedCert != null)
                    {
                        ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} is already bound to 9101. Valid until {1}",
                            checkedCert.Subject, checkedCert.NotAfter);

                        isBound = true;
                    }
                    else
                    {
                        SWConfigDataSharedLib.Config.HttpConfig.DeleteSslCertificate(9101, out answer);
                        answer = string.Empty;

                        // cert is null here only when port 9100 kept its existing certificate or
                        // every bind for it failed. A new certificate is then generated for 9101.
                        if (cert == null)
                        {
                            IpPbx.Certificate.X509CertGenerator generator = new IpPbx.Certificate.X509CertGenerator();
                            generator.ValiditySpan = TimeSpan.FromDays(820);
                            generator.SetDistinguishedNames(completeFqdn, string.Empty /*Organization*/,
                              string.Empty /*OrgUnit*/, string.Empty /*City*/ , string.Empty /*State*/, string.Empty /*Country*/, fqdnCollection);
                            cert = generator.CreateSelfSignedCert(X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                            if (cert == null)
                            {
                                throw new SystemException("No certificate created");
                            }

                            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                            store.Open(OpenFlags.MaxAllowed);
                            store.Add(cert);
                            store.Close();
                        }

                        if (cert != null)
                        {
                            if (!SWConfigDataSharedLib.Config.HttpConfig.SetSslCertificate(9101, Guid.NewGuid(), cert.Thumbprint, out answer))
                            {
                                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                                store.Open(OpenFlags.MaxAllowed);
                                store.Remove(cert);
                                store.Close();
                                cert = null;
                            }
                            else
                            {
                                ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} newly bound to 9101. Valid until {1}", cert.Subject, cert.NotAfter);
                                isBound = true;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert 9101 failed");
                    ClassTrace.TraceException(exc, true);
                }

            } while (trialCounter++ < 3 && !isBound);

            if (!isBound)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert for 9101 failed");
                STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
            }

       // false when, on either port, an attempt found no certificate or an unacceptable one, even
       // if a new one was bound afterwards.
       return success;
      }

    /// <summary>
    /// Returns the certificate to keep, or null to have it replaced, and sets valid to whether
    /// every check passed. For example, a self-signed certificate expiring in 200 days fails the
    /// 12-month check, so valid is false and null is returned.
    /// </summary>
    private static X509Certificate2 CheckExistingCertificate(List<string> fqdnCollection, X509Certificate2 cert, out bool valid)
      {
          if (cert == null)
          {
              valid = false;
              return null;
          }

          valid = true;

          //validity of cert has to be at least 1 year
          if (cert != null)
          {
              // A remaining lifetime under 12 months makes the certificate invalid. The comparison
              // is against today's date at midnight.
              if (cert.NotAfter < System.DateTime.Today.AddMonths(12))
              {
                  valid = false;
                  ClassTrace.TraceWarning("AddUrlAndSslCertificate", $"certificate {cert.Subject} is valid for less than 365 days");
              }
          }

          //validity of cert has not to be longer than 825 days
          if (cert != null)
          {
              // A lifetime over 825 days from today is also invalid.
              if (cert.NotAfter > System.DateTime.Today.AddDays(825))
              {
                  valid = false;
                  ClassTrace.TraceWarning("AddUrlAndSslCertificate", $"certificate {cert.Subject} is valid for more than 825 days");
              }
          }

          //checking if cert is in all given domains
          if (cert != null)
          {
              // Every requested name is checked and each missing one is traced, so the log lists
              // all gaps, not only the first.
              var sanCollection = cert.ParseSubjectAlternativeName();
              ClassTrace.Trace("AddUrlAndSslCertificate", "fqdns: " + string.Join(",", fqdnCollection) +
                               ". Subject alternative names: " + string.Join(",", sanCollection)
                              );

              // Every requested name, including hostname and IP address added by
              // CompleteFqdnCollection, must appear as a subject alternative name.
              foreach (string fqdn in fqdnCollection)
              {
                  if (!sanCollection.Contains(fqdn))
                  {
                      valid = false;
                      ClassTrace.TraceWarning("AddUrlAndSslCertificate", $"certificate {cert.Subject} does not contain subject alternative name {fqdn}");
                  }
              }
          }

          if (valid)
          {
              return cert;
          }

          // Invalid self-signed certificates return null so they get replaced. Invalid
          // certificates from other issuers are returned and stay bound, with valid=false.
          if (cert.IsSelfSigned())
          {
            ClassTrace.Trace("AddUrlAndSslCertificate", "Existing self signed certificate: " + cert.SubjectName.Name + " issuer: " + cert.IssuerName.Name +
                           " will be replaced.");
            return null;
          }

          ClassTrace.Trace("AddUrlAndSslCertificate", "Existing certificate " + cert.SubjectName.Name + " issuer: " + cert.IssuerName.Name +
                          " does ot fulfill all requirements");
          return cert;
      }

    /// <summary>
    /// Adds this machine's host name at the front of fqdnCollection and one IP address at the end.
    /// It returns the host name, which becomes the certificate subject.
    /// </summary>
    private static string CompleteFqdnCollection(List<string> fqdnCollection)
    {
        string hostname = string.Empty;
        
        try
        {
            // GetHostEntry on the machine name returns its fully qualified name, for example
            // srv01.corp for a machine srv01 in domain corp.
            hostname = System.Net.Dns.GetHostEntry(System.Environment.MachineName).HostName;
        }
        catch (System.Exception exc)
        {
            ClassTrace.TraceError("AddUrlAndSslCertificate", $"Cannot get FQDN of this machine: {exc.Message}");
            // Falls back to a localized default host name.
            hostname = SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.DefaultHostname);
        }
        

        // Support for connection via fqdn or hostname
        fqdnCollection.Insert(0, hostname);

        // Add ip address from registry if available
        string ipaddress = SWConfigDataSharedLib.Win32.IpAddressHelper.GetLocalIpAddressFromRegistry();
        // An IP address from the registry takes priority. The DNS-derived address is used only
        // when the registry has none, and it is skipped if already listed.
        if (!string.IsNullOrEmpty(ipaddress))
        {
            fqdnCollection.Add(ipaddress);
        }
        else
        {
            // Add ip address from dns to certificate
            IPAddress ownIpAddress = GetOwnIpAddress();
            if (ownIpAddress != null && !fqdnCollection.Contains(ownIpAddress.ToString()))
            {
                fqdnCollection.Add(ownIpAddress.ToString());
            }
        }

        return hostname;
    }
    #endregion UrlAcl

    /// <summary>
    /// Must be done after first install
    /// </summary>
    public static void AddUrlAndSslCertificate(HttpConfiguration configurationType = HttpConfiguration.IpPbxCds, System.Security.Principal.NTAccount account = null, int newPort = 9201)
        {
            // Static variant for a single port. It cleans up old reservations and reserves baseUrl
            // on the chosen port for the optional account. When no certificate is bound it binds a
            // new self-signed one, with up to four attempts. Unlike the instance method, an
            // already bound certificate is kept without any check of its lifetime or names, and
            // nothing is returned.
            ClassTrace.Trace("AddUrlAndSslCertificate", "configurationType = {0}, account = {1}", configurationType, account == null ? "null" : account.Value);

            // Default port 9201. Only the Mgmt and CertDownload configurations use newPort,
            // together with base URL "ippbx". Other configurations clean up "ConfigDataStore" but
            // register "ippbx".
            int port = 9201;
            string baseUrl = "ippbx";
            X509Certificate2 cert = null;

            if (configurationType == HttpConfiguration.IpPbxMgmt
                || configurationType == HttpConfiguration.IpPbxCertDownload)
            {
                // For example, IpPbxMgmt with newPort 9300 reserves ippbx on 9300. Any other
                // configuration stays on 9201.
                port = newPort;
            }

            // clean up old certs
            try
            {
                if (configurationType == HttpConfiguration.IpPbxMgmt
                    || configurationType == HttpConfiguration.IpPbxCertDownload)
                {
                    CleanUp(baseUrl, port);
                }
                else
                {
                    CleanUp("ConfigDataStore", port);
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "CleanUp Failes");
                ClassTrace.TraceException(exc, true);
            }

            // add urlAcl
            try
            {
                string answer;
                // account is passed on to UrlRegister and is null when the caller gave none.
                if (!SWConfigDataSharedLib.Config.HttpConfig.UrlRegister(true, baseUrl, port, out answer, account))
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl for {0} failed:", port);
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
                else
                {
                    ClassTrace.Trace("AddUrlAndSslCertificate", "add urlacl for {0}:", port);
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, answer);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl {0} failed", port);
                ClassTrace.TraceException(ex, true);
            }

            // create cert, add it, bind it
            int trialCounter = 0;
            bool isBound = false;

            do
            {
                try
                {
                    var existingCert = SWConfigDataSharedLib.Config.HttpConfig.GetSslCertificate(port, out _, out var existingMessage);

                    //SSL certificate is already bound, so don't bind it again
                    if (existingCert != null)
                    {
                        ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} is already bound to {1}. Valid until {2}", existingCert.Subject, port, existingCert.NotAfter);
                        isBound = true;
                    }
                    else
                    {
                        SWConfigDataSharedLib.Config.HttpConfig.DeleteSslCertificate(port, out existingMessage);

                        // A certificate created in an earlier failed attempt is removed from the
                        // store before a new one is made.
                        if (cert != null)
                        {
                            X509Store oldStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                            oldStore.Open(OpenFlags.MaxAllowed);
                            oldStore.Remove(cert);
                            oldStore.Close();
                        }

                        // create a self signed cert
                        string hostname = string.Empty;
                        try
                        {
                            hostname = System.Net.Dns.GetHostEntry(System.Environment.MachineName).HostName;
                        }
                        catch (Exception exc)
                        {
                            ClassTrace.TraceError("AddUrlAndSslCertificate", "Cannot get FQDN of this machine: {0}", exc.Message);
                            hostname = SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.DefaultHostname); ;
                        }

                        IpPbx.Certificate.X509CertGenerator generator = new IpPbx.Certificate.X509CertGenerator();                        
                        // Only the host name is set as subject and null is passed for the name
                        // list. No ValiditySpan is set, so the generator's own default lifetime
                        // applies.
                        generator.SetDistinguishedNames(hostname, string.Empty /*Organization*/,
                          string.Empty /*OrgUnit*/, string.Empty /*City*/ , string.Empty /*State*/, string.Empty /*Country*/, null);
                        cert = generator.CreateSelfSignedCert(X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);

                        ClassTrace.Trace("AddUrlAndSslCertificate", "New certificate created {0}", cert.Subject);

                        X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                        // Opened ReadWrite here, where the instance method uses MaxAllowed.
                        store.Open(OpenFlags.ReadWrite);
                        store.Add(cert);
                        store.Close();

                        ClassTrace.Trace("AddUrlAndSslCertificate", "New certificate added to store {0}", cert.Subject);

                        // bind it
                        if (!SWConfigDataSharedLib.Config.HttpConfig.SetSslCertificate(port, Guid.NewGuid(), cert.Thumbprint, out existingMessage))
                        {
                            // The unbound certificate stays in the store until the next attempt
                            // removes it before creating another.
                            ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert for {0} failed, will retry({1}):", port, trialCounter + 1);
                            STrace.WriteBlock(ClassTrace, TraceLevel.Error, existingMessage);
                        }
                        else
                        {
                            ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} newly bound to {1}. Valid until {2}", cert.Subject, port, cert.NotAfter);
                            STrace.WriteBlock(ClassTrace, TraceLevel.Error, existingMessage);
                            isBound = true;
                        }
                    }
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert {0} failed", port);
                    ClassTrace.TraceException(exc, true);
                }

            } while (trialCounter++ < 3 && !isBound);
        }

        #region Database and Replication functions

        /// <summary>
        /// Checks the current replication state of the database and fails if the database is replicated
        /// </summary>
        public void CheckDBReplicationForUpdate()
        {
            string DistributerInstance;
            string DistributerDB;
            string SubscriberInstance;
            string SubscriberDB;

            // The four names filled here go straight into the osql command lines in the exception
            // text.
            ReplicationType r = GetReplicationInfo(out DistributerInstance, out DistributerDB, out SubscriberInstance, out SubscriberDB);

            if (r == ReplicationType.None)
                return;

            if (r == ReplicationType.Publication)
            {
                // Neither branch repairs anything. Each throws with a ready osql command line that
                // the operator must run to remove the publication or subscription before the
                // update can go on.
                string cmd = string.Format( "osql -S {0} -E -Q \"EXEC sp_replicationdboption '{1}', 'merge publish', false\"", DistributerInstance, DistributerDB);
                // For example, instance SRV01\SQL and database cfg give osql -S SRV01\SQL -E -Q
                // "EXEC sp_replicationdboption 'cfg', 'merge publish', false".
                throw new SBaseException(SMessageResources.rep_Err03, cmd);
            }

            if (r == ReplicationType.Subscriber)
            {
                // For example, subscriber SRV02 with database cfgsub and publisher SRV01 with cfg
                // give osql -S SRV02 -E -d cfgsub -Q "EXEC sp_mergesubscription_cleanup 'SRV01',
                // 'cfg', 'ippbx_merge_publ'".
                string cmd = string.Format("osql -S {0} -E -d {1} -Q \"EXEC sp_mergesubscription_cleanup '{2}', '{3}', 'ippbx_merge_publ'\"", SubscriberInstance, SubscriberDB, DistributerInstance, DistributerDB);
                throw new SBaseException(SMessageResources.rep_Err04, cmd);
            }
        }

        /// <summary>
        /// None, Publication and Subscriber have the values 0, 1 and 2 and are combined with |= in
        /// GetReplicationInfo.
        /// </summary>
        public enum ReplicationType { None, Publication, Subscriber };

        public enum DatabaseType { IpPbx, Reporting };

        /// <summary>
        /// Probes the admin connection's database with three replication stored procedures. It
        /// returns whether the database publishes, subscribes or neither, together with the
        /// instance and database names needed to undo it. A failed open becomes UserDbException,
        /// and failures of single probes are ignored.
        /// </summary>
        public ReplicationType GetReplicationInfo(out string DistributerInstance, out string DistributerDB, out string SubscriberInstance, out string SubscriberDB)
        {
            SqlConnection dbConnection = new SqlConnection(AdminCDSConnection.ConnectionString(false, false));
            ReplicationType r = ReplicationType.None;

            SqlCommand mergePublicationCommand = new SqlCommand();
            mergePublicationCommand.Connection = dbConnection;
            mergePublicationCommand.CommandType = System.Data.CommandType.StoredProcedure;
            mergePublicationCommand.CommandText = "sp_helpmergepublication";

            SqlCommand enumSubscriptionsCommand = new SqlCommand();
            enumSubscriptionsCommand.Connection = dbConnection;
            enumSubscriptionsCommand.CommandType = System.Data.CommandType.StoredProcedure;
            enumSubscriptionsCommand.CommandText = "sp_MSenumsubscriptions";

            SqlCommand mergeSubscriptionCommand = new SqlCommand();
            mergeSubscriptionCommand.Connection = dbConnection;
            mergeSubscriptionCommand.CommandType = System.Data.CommandType.StoredProcedure;
            mergeSubscriptionCommand.CommandText = "sp_helpmergesubscription";

            SubscriberInstance = string.Empty;
            SubscriberDB = string.Empty;
            DistributerInstance = string.Empty;
            DistributerDB = string.Empty;

            try
            {
                // Open sits inside the outer try, so a SqlException from it becomes
                // UserDbException. Probe failures never reach that catch.
                dbConnection.Open();
                try
                {
                    #region Check for Publication
                    // Each replication probe swallows its own exception. A missing procedure or
                    // missing rights then counts as "not replicated" for that kind, and the other
                    // probes still run.
                    try
                    {
                        SqlDataReader dr = mergePublicationCommand.ExecuteReader(CommandBehavior.Default);
                        if (dr.HasRows)
                        {
                            // ReplicationType is combined with |=. If both checks return rows, r
                            // holds the bits of Publication and Subscriber together.
                            // CheckDBReplicationForUpdate then compares r with each single value
                            // using ==.
                            r |= ReplicationType.Publication;
                            DistributerInstance = AdminCDSConnection.DBInstance;
                            DistributerDB = AdminCDSConnection.DBName;
                            // An instance given as "." (or ".\NAME") is rewritten to the machine
                            // name, so the osql command line in the exception can be run from
                            // another host.
                            if (DistributerInstance.StartsWith("."))
                                DistributerInstance = Environment.MachineName + DistributerInstance.Substring(1);
                            SubscriberInstance = "";
                            SubscriberDB = "";
                        }
                        dr.Close();
                    }
                    catch
                    {
                    }
                    #endregion
                    #region Check for Subscriptions
                    try
                    {
                        // Only the first subscription row is read. It supplies the subscriber
                        // database and the publisher names.
                        SqlDataReader dr = enumSubscriptionsCommand.ExecuteReader(CommandBehavior.Default);
                        if (dr.HasRows)
                        {
                            r |= ReplicationType.Subscriber;
                            dr.Read();
                            SubscriberInstance = AdminCDSConnection.DBInstance;
                            if (SubscriberInstance.StartsWith("."))
                                SubscriberInstance = Environment.MachineName + SubscriberInstance.Substring(1);
                            SubscriberDB = dr.GetString(dr.GetOrdinal("subscriber_db"));

                            DistributerInstance = dr.GetString(dr.GetOrdinal("publisher"));
                            DistributerDB = dr.GetString(dr.GetOrdinal("publisher_db"));
                        }
                        dr.Close();
                    }
                    catch
                    {
                    }
                    #endregion

                    // The third query fills in publisher, subscriber and subscriber database from
                    // sp_helpmergesubscription. When it returns rows, its values overwrite those
                    // found by the two checks above.
                    if ((r | ReplicationType.Publication) > 0)
                    {
                        try
                        {
                            SqlDataReader dr = mergeSubscriptionCommand.ExecuteReader(CommandBehavior.Default);
                            if (dr.HasRows)
                            {
                                dr.Read();
                                DistributerInstance = dr.GetString(dr.GetOrdinal("publisher"));
                                SubscriberInstance = dr.GetString(dr.GetOrdinal("subscriber"));
                                SubscriberDB = dr.GetString(dr.GetOrdinal("subscriber_db"));
                            }
                            dr.Close();
                        }
                        catch
                        {

                        }
                    }
                }
                finally
                {
                    dbConnection.Close();
                }
                return r;
            }
            catch (SqlException e)
            {
                throw new UserDbException(e);
            }
        }
        #endregion

        #region access control

        public static string CurrentUserName
        {
            get
            {
                try
                {
                    return string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);
                }
                catch
                {
                    return string.Format("{0}\\{1}", Environment.MachineName, Environment.UserName);
                }
            }
        }
        #endregion

        #region MigrateNameKeyLists
        /// <summary>
        /// Copies each user's stored data blob into separate tables, one import kind per pass over
        /// all users, after every blob has been read once. The returned count comes from the
        /// callback pass.
        /// </summary>
        public int MirgrateAllNameKeyLists()
        {
            int count = 0;

            LanvaNex.Datamanager.DMClientUserData dmUsers = new LanvaNex.Datamanager.DMClientUserData(m_CDSDBConnection.ConnectionString(false));
            LanvaNex.Datamanager.DMUser dmBlobL = new LanvaNex.Datamanager.DMUser(m_CDSDBConnection.ConnectionString(false));

            // The user number list is read once and used only by the name key import.
            LanvaNex.Datamanager.DMClientUserData.UserNumbers userNumberBy = dmUsers.GetUserNumberList();

            List<int> m_ids = dmUsers.GetAllUserIDsForMigratingBlob();

            // All user blobs are read first. Every import pass below then works from the same
            // snapshot, and each pass restarts count so progress runs 1..n per category.
            Dictionary<int, byte[]> m_ClientUserDataActions = new Dictionary<int, byte[]>(m_ids.Count);

            foreach (int id in m_ids)
            {
                // Progress passes count + 1 of m_ids.Count, so the third of ten users reports 3 of
                // 10.
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateReadUserData, count + 1, m_ids.Count);
                m_ClientUserDataActions[id] = dmBlobL.getUserData(id);
                count++;
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateGenericLists, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                // A null or empty blob is skipped without advancing count, so the next user
                // reports the same progress number again.
                if (BlobData!=null && BlobData.Length>0)
                {
                    // The import's bool only decides whether a trace line is written. count grows
                    // either way.
                    if(dmUsers.ImportGenericListFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} GenericList", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateNameList, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    // Each later pass repeats the same skip and count rules for its own data kind.
                    if (dmUsers.ImportNameKeyListFromBlob(id, BlobData, userNumberBy))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} NameKeys", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateLineKeys, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportLineKeyListFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} LineKeys", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateHotKeys, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportHotKeyListFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} HotKeys", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigratePhoneSettings, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportPhoneSettingsFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} PhoneSettings", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateUrlLists, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImporUrlKeyListFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} UrlKeys", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateRedirectionHistory, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportRedirectionHistoryFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} RedirectionHistory", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateRingingSettings, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportRingingSettingsFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} RingingSounds", id);
                    count++;
                }
            }


            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateSpecialRealtions, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportSpecialRealtionsFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} SpecialRelations", id);
                    count++;
                }
            }

            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateTabs, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportTabsFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} Tabs", id);
                    count++;
                }
            }
            count = 0;
            foreach (int id in m_ids)
            {
                onProgress(SWConfigDataSharedLib.Globalization.SStringResources.MigrateNamekeyLists, SWConfigDataSharedLib.Globalization.SStringResources.MigrateCallbacks, count + 1, m_ids.Count);
                byte[] BlobData = m_ClientUserDataActions[id];
                if (BlobData != null && BlobData.Length > 0)
                {
                    if (dmUsers.ImportCallbackOnBusyItemsFromBlob(id, BlobData))
                        ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} Callbacks", id);
                    count++;
                }
            }
            // Only the last pass (callbacks) decides the return value: the number of users with a
            // non-empty blob.
            return count;
        }
#endregion

        #region Ldap

        /// <summary>
        /// Creates Administrator and Reader users under baseDn on the directory service at this
        /// host's IP address and the given port, and sets their passwords. It adds them to the
        /// Administrators and Readers roles and stores newly generated passwords DES-encrypted in
        /// global config.
        /// </summary>
        public void ConfigureAdLds(int port, string baseDn)
        {
            ClassTrace.TraceVerbose("ConfigureAdLds", "(port = {0}, baseDn = {1})", port, baseDn);

            //Generate two new  passwords 
            SWConfigDataSharedLib.Security.SCrypt crypt = new SWConfigDataSharedLib.Security.SCrypt();
            // Both passwords are generated on every call but used only where no encrypted password
            // is stored yet.
            string adminDefaultPassword = SWConfigDataSharedLib.Security.SRandomPassword.Generate(20);
            string readerDefaultPassword = SWConfigDataSharedLib.Security.SRandomPassword.Generate(20);

            // The first non-loopback IPv4 address of this host names the server in every LDAP path
            // built below.
            System.Net.IPAddress ipAddress = GetOwnIpAddress();

            //Create some names
            string globalPhonebookName = string.Format("{0},{1}", AdLdsGlobalPhonebookContainerName, baseDn);
            string adminName = string.Format("CN={0},{1}", AdLdsAdministratorName, baseDn);
            string readerName = string.Format("CN={0},{1}", AdLdsReaderName, baseDn);
            string ldapPath = string.Format("LDAP://{0}:{1}/{2}", ipAddress, port, baseDn);

            ClassTrace.TraceVerbose("ConfigureAdLds", "Ldap path: {0}", ldapPath);

            //Read global configuration
            LanvaNex.Datamanager.DMGlobalConfig dmGlobalConfig =
                new LanvaNex.Datamanager.DMGlobalConfig(m_CDSDBConnection.ConnectionString(false));

            // Existing config values win. The arguments passed in serve only as defaults when no
            // value is stored.
            object dbLdapPort = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapPort", port, true);
            object dbLdapBase = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapDn", baseDn, true);
            object dbGlobalPhonebook = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapGlobalPhonebookDn", globalPhonebookName, true);
            object dbLdapAdmin = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapAdminDn", adminName, true);
            object dbLdapReader = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapReaderDn", readerName, true);
            object encodeDbLdapAdminPass = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapAdminPassword");
            object encodeDbLdapReaderPass = dmGlobalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapReaderPassword");

            //Decode config values
            string newAdminPassword = null != encodeDbLdapAdminPass ?
                crypt.DecryptDES((byte[])encodeDbLdapAdminPass) : adminDefaultPassword;

            string newReaderPassword = null != encodeDbLdapReaderPass ?
                crypt.DecryptDES((byte[])encodeDbLdapReaderPass) : readerDefaultPassword;

            //Create AdLds types

            System.DirectoryServices.AuthenticationTypes authType = System.DirectoryServices.AuthenticationTypes.Secure |
                                System.DirectoryServices.AuthenticationTypes.Signing |
                                System.DirectoryServices.AuthenticationTypes.Sealing;

            // The root entry is disposed by the using block. The user entries returned from it are
            // closed explicitly below.
            using (System.DirectoryServices.DirectoryEntry rootDirectory =
                new System.DirectoryServices.DirectoryEntry(ldapPath, null, null, authType))
            {
                // RefreshCache binds to the directory immediately. An unreachable server therefore
                // throws here, before any user is created, and the exception leaves the method.
                rootDirectory.RefreshCache();

                System.DirectoryServices.DirectoryEntry adminUser = CreateAdLdsAdministrator(rootDirectory, newAdminPassword);

                //If the config value have not been set, seting the password
                if (null != adminUser && null == encodeDbLdapAdminPass)
                {
                    dmGlobalConfig.WriteGlobalConfigItem("Server", "Ldap", "LdapAdminPassword", crypt.EncryptDES(newAdminPassword));
                }

                //Setting admin roles to the administrator user
                string adminRoleDn = string.Format("LDAP://{0}:{1}/CN=Administrators,CN=Roles,{2}", ipAddress, port, baseDn);
                // SetAdLdsUserRole catches its own errors. A null adminUser makes it fail and
                // return false without throwing.
                SetAdLdsUserRole(adminRoleDn, adminUser);

                //Creating AdLds reader user (reader user role is created autmatically)
                System.DirectoryServices.DirectoryEntry readerUser = CreateAdLdsReader(rootDirectory, newReaderPassword);

                //Setting reader roles to the reader user
                string readerRoleDn = string.Format("LDAP://{0}:{1}/CN=Readers,CN=Roles,{2}", ipAddress, port, baseDn);
                SetAdLdsUserRole(readerRoleDn, readerUser);

                //If the config value have not been set, seting the password
                if (null != readerUser && null == encodeDbLdapReaderPass)
                {
                    dmGlobalConfig.WriteGlobalConfigItem("Server", "Ldap", "LdapReaderPassword", crypt.EncryptDES(newReaderPassword));
                }

                //------Closing unused stuff-----
                if (null != adminUser)
                    adminUser.Close();

                if (null != readerUser)
                    readerUser.Close();
            }
        }

        /// <summary>
        /// Creates the Administrator user, sets its password, enables it and makes the password
        /// non-expiring. Returns the committed entry, or null at the first step that fails.
        /// </summary>
        private System.DirectoryServices.DirectoryEntry CreateAdLdsAdministrator(System.DirectoryServices.DirectoryEntry rootDirectory, string adminPassword)
        {
            if (null == rootDirectory)
            {
                ClassTrace.TraceError("CreateAdLdsAdministrator", "The rootDirectory is null.");
                return null;
            }

            ClassTrace.TraceVerbose("CreateAdLdsAdministrator", "Create: {0}", AdLdsAdministratorName);

            System.DirectoryServices.DirectoryEntry adminUser = CreateAdLdsUser(rootDirectory, AdLdsAdministratorName);

            if (null == adminUser)
            {
                ClassTrace.TraceError("CreateAdLdsAdministrator", "The ldap administrator user couldn't be created.");
                return null;
            }

            if (false == SetAdLdsUserPassword(adminUser, adminPassword))
            {
                ClassTrace.TraceError("CreateAdLdsAdministrator", "The ldap administrator password couldn't be set.");
                return null;
            }

            //marking admin account as "ok" to use so once we send admin back we know 
            //its usable to continue with db setup
            adminUser.Properties["msDS-UserAccountDisabled"].Value = false;
            // Enabling the account and setting its password to never expire is committed in one
            // step, together with the password set before.
            adminUser.Properties["msDS-UserDontExpirePassword"].Value = true;
            adminUser.CommitChanges();
            return adminUser;
        }

        /// <summary>
        /// Same steps as CreateAdLdsAdministrator, for the Reader name.
        /// </summary>
        private System.DirectoryServices.DirectoryEntry CreateAdLdsReader(System.DirectoryServices.DirectoryEntry rootDirectory, string readerPassword)
        {
            if (null == rootDirectory)
            {
                ClassTrace.TraceError("CreateAdLdsReader", "The rootDirectory is null.");
                return null;
            }

            ClassTrace.TraceVerbose("CreateAdLdsReader", "Create: {0}", AdLdsReaderName);

            System.DirectoryServices.DirectoryEntry readerUser = CreateAdLdsUser(rootDirectory, AdLdsReaderName);

            if (null == readerUser)
            {
                ClassTrace.TraceError("CreateAdLdsReader", "The ldap reader user couldn't be created.");
                return null;
            }

            if (false == SetAdLdsUserPassword(readerUser, readerPassword))
            {
                ClassTrace.TraceError("CreateAdLdsReader", "The ldap reader password couldn't be set.");
                return null;
            }

            //marking reader account as "ok" to use so once we send admin back we know 
            //its usable to continue with db setup
            readerUser.Properties["msDS-UserAccountDisabled"].Value = false;
            readerUser.Properties["msDS-UserDontExpirePassword"].Value = true;
            readerUser.CommitChanges();
            return readerUser;
        }

        private System.DirectoryServices.DirectoryEntry CreateAdLdsUser(System.DirectoryServices.DirectoryEntry userDirectory, string username)
        {
            if (null == userDirectory)
            {
                ClassTrace.TraceError("CreateAdLdsUser", "The userDirectory is null.");
                return null;
            }

            System.DirectoryServices.DirectoryEntry userObject = null;

            try
            {
                // The user is created under the base DN as CN=<name>. If the entry already exists,
                // the add fails and null is returned.
                userObject = userDirectory.Children.Add(string.Format("CN={0}", username), "user");

                userObject.Properties["displayName"].Add(username);
                // Committing creates the entry on the server, with displayName set to the plain
                // user name.
                userObject.CommitChanges();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CreateAdLdsUser", "Adding user {0} failed.", username);
                ClassTrace.TraceException(ex);
                return null;
            }

            ClassTrace.TraceVerbose("CreateAdLdsUser", "Success: Create succeeded.");
            ClassTrace.TraceVerbose("CreateAdLdsUser", "Name:    {0}", userObject.Name);
            // Reloads the new entry's properties from the server before the password and role
            // steps use it.
            userObject.RefreshCache();
            return userObject;
        }

        private bool SetAdLdsUserPassword(System.DirectoryServices.DirectoryEntry userObject, string password)
        {
            //Note: This method doesn't commit changes.

            if (null == userObject)
            {
                ClassTrace.TraceError("SetAdLdsUserPassword", "The userObject is null.");
                return false;
            }

            try
            {
                // The password is sent over port 389 with clear-text encoding. The session sealing
                // set up in ConfigureAdLds protects it.
                userObject.Invoke("SetOption", new object[] { ADS_OPTION_PASSWORD_PORTNUMBER, 389 });
                userObject.Invoke("SetOption", new object[] { ADS_OPTION_PASSWORD_METHOD, ADS_PASSWORD_ENCODE_CLEAR });
                // DirectoryEntry.Invoke calls the named ADSI method on the underlying object. The
                // two options are set before SetPassword so that they apply to it.
                userObject.Invoke("SetPassword", new object[] { password });
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetAdLdsUserPassword", "Setting password failed.");
                ClassTrace.TraceException(ex);
                return false;
            }

            ClassTrace.TraceVerbose("SetAdLdsUserPassword", "Success: Password set succeeded.");
            ClassTrace.TraceVerbose("SetAdLdsUserPassword", "Name:    {0}", userObject.Name);
            userObject.RefreshCache();
            return true;
        }

        private bool SetAdLdsUserRole(string roleDn, System.DirectoryServices.DirectoryEntry userObj)
        {
            try
            {
                // roleDn is a full LDAP URL with host and port, built by ConfigureAdLds.
                using (System.DirectoryServices.DirectoryEntry roleEntry = new System.DirectoryServices.DirectoryEntry(roleDn))
                {
                    roleEntry.RefreshCache();
                    // The user's distinguished name is added to the role's member list. The role
                    // entry is opened without explicit credentials.
                    roleEntry.Properties["member"].Add(userObj.Properties["distinguishedName"].Value);
                    roleEntry.CommitChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetAdLdsUserRole", "Setting user role failed.");
                ClassTrace.TraceException(ex);
                return false;
            }
        }
        #endregion

        #region GetOwnIpAddress
        /// <summary>
        /// Identify IpAddress for identification at RC.
        /// Later we use this address for adlds too.
        /// Be sure to have unique usa, ipv4 address
        /// </summary>
        internal static IPAddress GetOwnIpAddress()
        {
            IPAddress ipAddress = null;

            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                // validate only ipv4
                if (ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    continue;

                // exclude possible localhost address
                if (ip.ToString().Equals("127.0.0.1"))
                    continue;

                ipAddress = ip;
                ClassTrace.Trace("GetIP", "{0} selected for identification at RC", ipAddress);
                break;
            }

            if (ipAddress == null)
            {
                ClassTrace.TraceError("GetIP", "No IpAddress found for identification at RC", ipAddress);
            }

            return ipAddress;
        }
        #endregion GetOwnIpAddress

        #region Exception tracing
        /// <summary>
        /// Helper for extended tracing of exceptions.
        /// Extended tracing shows messages of inner exception and also validation results if available.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="method"></param>
        public static void TraceException(Exception ex, string method)
        {
            // Only the innermost exception is examined and traced. For validation errors the
            // validation message is also written.
            Exception inner = ex;
            while (inner.InnerException != null)
            {
                inner = inner.InnerException;
            }

            // The validation and SBaseException checks are independent. A ValidationException gets
            // its two lines and then also the generic Failed line from the else branch below.
            var vex = inner as System.ComponentModel.DataAnnotations.ValidationException;
            if (vex != null)
            {
                ClassTrace.TraceError(method, "Failed: " + vex.Message);
                ClassTrace.TraceError(method, "ValidationResult: " + vex.ValidationResult.ErrorMessage);
            }

            var sex = inner as SWConfigDataSharedLib.Exceptions.SBaseException;
            if (sex != null)
            {
                ClassTrace.TraceError(method, "Failed: " + sex.MessageSummary);
            }
            else
            {
                ClassTrace.TraceError(method, "Failed: " + inner.Message);
            }

            ClassTrace.TraceException(inner, true);
        }
        #endregion Exception tracing

        #region Events
        /// <summary>
        /// Raised by onProgress from the create, static configuration and migration methods.
        /// Handlers run on the calling thread.
        /// </summary>
        public delegate void OnProgressEventHandler(object sender, ProgressEvent arg);
        public event OnProgressEventHandler OnProgress;
        /// <summary>
        /// Progress snapshot whose fields are set only by its constructor. Category texts are
        /// localized and the percentage is computed when read.
        /// </summary>
        public class ProgressEvent : EventArgs
        {
            private SWConfigDataSharedLib.Globalization.SStringResources m_MainCategory;
            private SWConfigDataSharedLib.Globalization.SStringResources m_SubCategory;
            private int m_Estimated;
            private int m_Current;

            internal ProgressEvent(SWConfigDataSharedLib.Globalization.SStringResources category, SWConfigDataSharedLib.Globalization.SStringResources subcategory, int Estimated, int Current)
            {
                m_Current = Current;
                m_Estimated = Estimated;
                m_MainCategory = category;
                m_SubCategory = subcategory;
            }
            public string MainCategory
            {
                get
                {
                    // UNKNOWN gives an empty string instead of a resource lookup.
                    if (m_MainCategory != SWConfigDataSharedLib.Globalization.SStringResources.UNKNOWN)
                        return SWConfigDataSharedLib.Globalization.SResourceManager.Localize(m_MainCategory);

                    return "";
                }
            }

            public string SubCategory
            {
                get
                {
                    if(m_SubCategory!=SWConfigDataSharedLib.Globalization.SStringResources.UNKNOWN)
                        return SWConfigDataSharedLib.Globalization.SResourceManager.Localize(m_SubCategory);

                    return "";
                }
            }
            public int EstimatedCount
            {
                get { return m_Estimated;}
            }
            public int CurrentlyDone
            {
                get { return m_Current; }
            }
            public decimal CurrentPercentage
            {
                get 
                {
                    // A zero estimate gives 0 % instead of dividing by zero. Current 3 of
                    // Estimated 8 gives 37.5.
                    if (m_Estimated == 0)
                        return 0;
                    return (decimal)m_Current / m_Estimated * 100;
                }
            }
            public string Verbose()
            {
                return ToString();
            }

            public override string ToString()
            {
                return string.Format("ProgressEvent {0}, {1}: {2}/{3} ({4})", this.MainCategory, this.SubCategory, CurrentlyDone, this.EstimatedCount, this.CurrentPercentage);
            }
        }
        internal void onProgress(SWConfigDataSharedLib.Globalization.SStringResources maincategory, SWConfigDataSharedLib.Globalization.SStringResources subcategory, int Current, int Estimated)
        {
            if (OnProgress!=null)
            {
                // The ProgressEvent constructor takes Estimated before Current, the reverse of
                // this method's parameter order.
                OnProgress(this, new ProgressEvent(maincategory, subcategory, Estimated, Current));
            }
        }
        #endregion  

        /// <summary>
        /// Writes one CDS/STS T2A_&lt;DisplayName&gt; item for every profile returned by
        /// GetAdministratorProfiles(true).
        /// </summary>
        public static void SetTwoFactorAuthenticationRequiredForAllAdminProfiles(string connectionString, bool value)
        {
            var userDataAdapter = new IpPbx.Configuration.Controller.UserDataAdapter(connectionString);
            var globalConfigDataManager = new LanvaNex.Datamanager.DMGlobalConfig(connectionString);

            var administratorProfiles = userDataAdapter.GetAdministratorProfiles(true);
            foreach (var profile in administratorProfiles)
            {
                // Role names are compared with the name of the built-in administrator enum member.
                if (profile.AdminProfileEntries.Any(x => x.APIRoleName == LanvaNex.Datamanager.BuildInRoles.administrator.ToString()))
                {
                    // Only profiles holding the built-in administrator role get the requested
                    // value. All others are set to 0 under key "T2A_<DisplayName>".
                    globalConfigDataManager.WriteGlobalConfigItem("CDS", "STS", "T2A_" + profile.DisplayName, value ? 1 : 0);
                }
                else
                { 
                    globalConfigDataManager.WriteGlobalConfigItem("CDS", "STS", "T2A_" + profile.DisplayName, 0);
                }
            }
        }
        
        public static bool GetTwoFactorAuthenticationRequiredForNonAdminProfiles(string connectionString)
        {
            var userDataAdapter = new IpPbx.Configuration.Controller.UserDataAdapter(connectionString);
            var globalConfigDataManager = new LanvaNex.Datamanager.DMGlobalConfig(connectionString);

            bool result = false;
            var administratorProfiles = userDataAdapter.GetAdministratorProfiles(true);
            foreach (var profile in administratorProfiles)
            {
                // Only profiles without the administrator role are checked. A single one with a
                // positive T2A value makes the result true.
                if (profile.AdminProfileEntries.All(x => x.APIRoleName != LanvaNex.Datamanager.BuildInRoles.administrator.ToString()))
                {
                    // A missing item reads as 0, which counts as disabled.
                    var t2f = (int)globalConfigDataManager.ReadGlobalConfigItem("CDS", "STS", $"T2A_{profile.DisplayName}", 0, false);
                    ClassTrace.Trace("AdminProfileEnabledMap", "{0}{1}:\t{2}", profile.DisplayName, profile.AdminProfileID, t2f > 0);

                    result |= t2f > 0;
                }
            }
            return result;
        }
    }
}
