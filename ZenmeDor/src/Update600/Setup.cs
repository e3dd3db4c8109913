/*
 * Drives installation, upgrade, restore and upkeep of the configuration database and the host
 * setup around it. Each instance holds a production connection and an admin connection to the same
 * instance and database. The admin connection creates databases, logins and schema, while the
 * production connection does ordinary data work and is the one written to the registry.
 * CreateDatabase, UpdateFromOlderVersion and restoreDatabase chain the other members: existence
 * and schema checks, SQL scripts, login security, static configuration and registry writes. Long
 * steps report through OnProgress, and Report holds the messages of the most recent update,
 * restore or reporting update.
 */
using System;
using System.IO;
using System.Data;
using System.ServiceProcess;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Data.SqlClient;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Security.Authentication;
using Microsoft.Win32;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Extentions;
using SWConfigDataSharedLib.Security;
using LanvaNex.Factories;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.Linq;
using LanvaNex.File;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Locations;
using IpPbx.Certificate;
namespace ZenmeDor.Update600
{
	public class Setup
	{
		/// <summary>
		/// Pairs a database name with the schema version read from it; GetAllIppbxDatabases builds
		/// these through the internal constructor.
		/// </summary>
		public class IpPbxDataBase
		{
			private string m_Name;

			private int m_SchemaVersion;

			public string Name
			{
				get
				{
					return this.m_Name;
				}
			}

			public int SchemaVersion
			{
				get
				{
					return this.m_SchemaVersion;
				}
			}

			internal IpPbxDataBase(string name, int SchemaVersion)
			{
				this.m_Name = name;
				this.m_SchemaVersion = SchemaVersion;
			}
		}

		/// <summary>
		/// Result type of GetReplicationInfo, which combines these values with bitwise OR (None 0,
		/// Publication 1, Subscriber 2).
		/// </summary>
		public enum ReplicationType
		{
			None,
			Publication,
			Subscriber
		}

		public enum DatabaseType
		{
			IpPbx,
			Reporting
		}

		/// <summary>
		/// Outcome of GetUserCount. Valid means a count came back, UserTableNotFound means the
		/// count was negative, and DatabaseNotReachable means the call threw; Count is 0 in both
		/// failure cases.
		/// </summary>
		public enum GetUserCountResult
		{
			Valid,
			DatabaseNotReachable,
			UserTableNotFound
		}

		/// <summary>
		/// Progress state for CheckDataLocationOffAllFiles. One instance is created per run and
		/// changed for each file before the event is raised, so a handler that keeps the reference
		/// later sees newer values.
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
		/// Snapshot of one progress step handed to OnProgress subscribers. Categories are stored as
		/// resource IDs and localized only when read; RString_INVALID turns into an empty string,
		/// which callers use to mean no subcategory, as at the last step of CreateDatabase.
		/// </summary>
		public class ProgressEvent : EventArgs
		{
			private SStringResources m_MainCategory;

			private SStringResources m_SubCategory;

			private int m_Estimated;

			private int m_Current;

			public string MainCategory
			{
				get
				{
					return (this.m_MainCategory == SStringResources.RString_INVALID) ? "" : SResourceManager.Localize(this.m_MainCategory);
				}
			}

			public string SubCategory
			{
				get
				{
					return (this.m_SubCategory == SStringResources.RString_INVALID) ? "" : SResourceManager.Localize(this.m_SubCategory);
				}
			}

			public int EstimatedCount
			{
				get
				{
					return this.m_Estimated;
				}
			}

			public int CurrentlyDone
			{
				get
				{
					return this.m_Current;
				}
			}

			/// <summary>
			/// Current as a percentage of Estimated, computed in decimal so nothing is truncated:
			/// Current 3 of Estimated 8 gives 37.5. A zero estimate yields 0 instead of dividing by
			/// zero.
			/// </summary>
			public decimal CurrentPercentage
			{
				get
				{
					decimal result;
					if (this.m_Estimated == 0)
					{
						result = 0m;
					}
					else
					{
						result = Convert.ToDecimal(checked((long)this.m_Current)) / Convert.ToDecimal(checked((long)this.m_Estimated)) * 100m;
					}
					return result;
				}
			}

			/// <summary>
			/// Takes Estimated before Current, the reverse of onProgress's parameter order, so
			/// callers must not pass the two in onProgress order.
			/// </summary>
			internal ProgressEvent(SStringResources category, SStringResources subcategory, int Estimated, int Current)
			{
				this.m_Current = Current;
				this.m_Estimated = Estimated;
				this.m_MainCategory = category;
				this.m_SubCategory = subcategory;
			}

			public string Verbose()
			{
				return this.ToString();
			}

			public override string ToString()
			{
				return string.Format("ProgressEvent {0}, {1}: {2}/{3} ({4})", new object[]
				{
					this.MainCategory,
					this.SubCategory,
					this.CurrentlyDone,
					this.EstimatedCount,
					this.CurrentPercentage
				});
			}
		}

		public delegate void OnProgressEventHandler(object sender, Setup.ProgressEvent arg);

		public delegate void CheckDataLocationOffAllFilesProgress(object sender, Setup.CheckDataLocationOffAllFilesProgressArgs args);

		/// <summary>
		/// Tracer shared by every member; most catch blocks write the full exception only when its
		/// switch is at Info or Verbose level.
		/// </summary>
		private static STraceInfo ClassTrace = new STraceInfo(TraceModules.DCClasses, typeof(Setup));

		/// <summary>
		/// Production connection. Integrated security is refused for it, CheckDBSecurity may
		/// generate its password, and WriteConnectionString stores it in the registry.
		/// </summary>
		private SDBConnection m_CDSDBConnection;

		/// <summary>
		/// Admin connection to the same instance and database, used for create, schema, login,
		/// grant and option work. The single-server constructor switches it to integrated security,
		/// so that work runs as the calling Windows user.
		/// </summary>
		private SDBConnection m_CDSDBConnectionAdmin;

		/// <summary>
		/// Registry key name under which GetCurrentDatabaseConfigurationFromRegistry reads
		/// connection settings and WriteConnectionString stores them.
		/// </summary>
		private static string key = "Ippbx ConfigDataStore Configuration";

		/// <summary>
		/// Passed by ref through the old-version import: createGlobalConfigEntry, updateUsers and
		/// updateGroups may each change it before SetUndeliverableNumber stores the final value.
		/// </summary>
		private string m_NonDeliverableNumber;

		private LibManager m_LibManager;

		/// <summary>
		/// Default location and access profile created during the old-version import. Both are
		/// constructor inputs to the PortBundles and Users importers, so they must be set before
		/// those run.
		/// </summary>
		private LocationEntry m_DefaultLocation;

		private int m_DefaultAccessProfile;

		public static string DefaultAdminProfile = "IpPbxAdministrator";

		/// <summary>
		/// Name of the admin profile GetDefaultProfileIds looks up when global config holds no
		/// default admin profile ID.
		/// </summary>
		public static string DefaultUserAdminProfile = "none";

		/// <summary>
		/// Feature profile names GetDefaultProfileIds falls back to when the stored default or
		/// empty profile ID is 0 or points to a deleted profile.
		/// </summary>
		public static string DefaultFeatureProfile = "Advanced";

		public static string DefaultEmptyFeatureProfile = "Empty";

		public static string IpPbxSrvProfile = "IpPbxServer";

		/// <summary>
		/// Schema versions that count as current. GetDatabaseSchema compares against them, and the
		/// create methods record them through insertSchemaInfo.
		/// </summary>
		private static int SchemaVersion = 1000003;

		private static int ReportingSchemaVersion = 1000001;

		private WindowsIdentity m_CurrentUser;

		/// <summary>
		/// Service controller used by restoreDatabase and by the rollback in UpdateFromOlderVersion
		/// to stop the service before databases are swapped.
		/// </summary>
		private ZenmeDor.CDSManager.CDSManager m_CDSManager;

		private string m_CDSServer;

		private ushort m_TCPPort;

		/// <summary>
		/// Replaced by a fresh instance at the start of each update or restore, so Report reflects
		/// only the latest run.
		/// </summary>
		private UpdateReport m_report;

		public string CDSServer
		{
			get
			{
				return this.m_CDSServer;
			}
			set
			{
				this.m_CDSServer = value;
			}
		}

		public ushort TCPPort
		{
			get
			{
				return this.m_TCPPort;
			}
			set
			{
				this.m_TCPPort = value;
			}
		}

		public IIdentity CurrentUser
		{
			get
			{
				return this.m_CurrentUser;
			}
		}

		public UpdateReport Report
		{
			get
			{
				return this.m_report;
			}
		}

		/// <summary>
		/// Targets the loopback address and default port; the chained constructor reads the
		/// database connections from the registry.
		/// </summary>
		public Setup() : this("127.0.0.1", (ushort)LibManager.DefaultTCPPort)
		{
		}

		public Setup(string CDSServer, SDBConnection productionConnection, SDBConnection adminConnection) : this(CDSServer, (ushort)LibManager.DefaultTCPPort, productionConnection, adminConnection)
		{
		}

		/// <summary>
		/// Accepts connections from the caller and requires both to name the same instance and
		/// database, compared case-insensitively, so "SRV\SQL" and "srv\sql" match. The production
		/// connection must not use integrated security, the same rule WriteConnectionString
		/// enforces. Fields are assigned before the checks, but a failed check throws out of the
		/// constructor, so no instance is returned.
		/// </summary>
		public Setup(string CDSServer, ushort TCPPort, SDBConnection productionConnection, SDBConnection adminConnection)
		{
			this.m_CDSServer = CDSServer;
			this.m_TCPPort = TCPPort;
			this.m_CDSManager = new ZenmeDor.CDSManager.CDSManager();
			this.m_LibManager = new LibManager();
			this.m_report = new UpdateReport();
			this.m_CDSDBConnection = productionConnection;
			this.m_CDSDBConnectionAdmin = adminConnection;
			if (!productionConnection.DBInstance.ToLower().Equals(adminConnection.DBInstance.ToLower()))
			{
				throw new SArgumentException("ProductionConnection and AdminConnection must have same DBInstance");
			}
			if (!productionConnection.DBName.ToLower().Equals(adminConnection.DBName.ToLower()))
			{
				throw new SArgumentException("ProductionConnection and AdminConnection must have same DBName");
			}
			if (productionConnection.IntegratedSecurity)
			{
				throw new SArgumentException("ProductionConnection cannot use intergrated Security");
			}
			this.InitMembers();
		}

		public Setup(string CDSServer) : this(CDSServer, (ushort)LibManager.DefaultTCPPort)
		{
		}

		/// <summary>
		/// Reads the production connection from the registry and derives the admin connection from
		/// its connection string with integrated security switched on. A registry failure
		/// propagates out of the constructor.
		/// </summary>
		public Setup(string CDSServer, ushort TCPPort)
		{
			Setup.ClassTrace.TraceInfo("Setup", "({0},{1})", new object[]
			{
				CDSServer,
				TCPPort
			});
			this.m_CDSServer = CDSServer;
			this.m_TCPPort = TCPPort;
			this.m_CDSManager = new ZenmeDor.CDSManager.CDSManager();
			this.m_LibManager = new LibManager();
			this.m_report = new UpdateReport();
			this.m_CDSDBConnection = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx);
			this.m_CDSDBConnectionAdmin = new SDBConnection(this.m_CDSDBConnection.ConnectionString(false));
			this.m_CDSDBConnectionAdmin.IntegratedSecurity = true;
			this.InitMembers();
		}

		/// <summary>
		/// Requires an authenticated Windows identity, which CreateDatabase and restoreDatabase
		/// later register as database administrator. Points the LibManager at this machine over
		/// HTTPS with the current user's identity; the old-version import hands that LibManager to
		/// every importer.
		/// </summary>
		private void InitMembers()
		{
			if (WindowsIdentity.GetCurrent().IsAuthenticated)
			{
				this.m_CurrentUser = WindowsIdentity.GetCurrent();
			}
			else
			{
				throw new SSystemException("Cannot retrieve the current user context");
			}
			this.m_LibManager.WSBaseUrl = Environment.MachineName;
			this.m_LibManager.AuthenticationMode = SProxyObject.AuthenticationMode.CurrentUserIdentity;
			this.m_LibManager.BaseProtocol = SProxyObject.BaseProtocol.Https;
		}

		/// <summary>
		/// Loads the stored connection of the given type under key. A failure is traced, with the
		/// full exception only at verbose level, and rethrown with throw so the original stack is
		/// kept.
		/// </summary>
		public static SDBConnection GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType connectionType)
		{
			SDBConnection result;
			try
			{
				result = SDBConnection.FromRegistry(Setup.key, connectionType);
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceWarning(ex.Message);
				if (Setup.ClassTrace.TraceSwitch.TraceVerbose)
				{
					Setup.ClassTrace.TraceException(ex, true);
				}
				throw;
			}
			return result;
		}

		/// <summary>
		/// Scans every database on the server and keeps those that pass two probes: a count on
		/// RedialItems succeeds, and the latest SchemaVersion row yields an int. Any probe failure
		/// silently skips that database, and the connection is closed in the finally block even
		/// when listing fails.
		/// </summary>
		[Obsolete("Use class SDBConnection to enumerate databases.")]
		public static Setup.IpPbxDataBase[] GetAllIppbxDatabases(SDBConnection connection)
		{
			ArrayList foundDatabases = new ArrayList();
			SqlConnection sqlConnection = new SqlConnection(connection.ConnectionString(false, true));
			sqlConnection.Open();
			try
			{
				// Names are collected and the reader closed before probing, because the probe
				// commands reuse this connection and one connection normally allows only one open
				// reader.
				StringCollection databaseNames = new StringCollection();
				SqlCommand sqlCommand = new SqlCommand("select name from dbo.sysdatabases", sqlConnection);
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				while (sqlDataReader.Read())
				{
					databaseNames.Add(sqlDataReader.GetValue(0).ToString());
				}
				sqlDataReader.Close();
				foreach (string databaseName in databaseNames)
				{
					try
					{
						// Doubles a closing bracket so the name stays inside the bracketed
						// identifier: a database named a]b is written as [a]]b].
						string quotedName = databaseName.Replace("]", "]]");
						string cmdText = string.Format("Select Count(*) from [{0}].dbo.RedialItems", quotedName);
						SqlCommand probeCommand = new SqlCommand(cmdText, sqlConnection);
						// The count itself is discarded; the query only has to succeed, which
						// shows the table exists.
						object scalar = probeCommand.ExecuteScalar();
						// Takes the version from the row with the newest DateTime. A non-int
						// result, such as null when the table has no rows, leaves the database
						// out.
						cmdText = string.Format("Select Version from [{0}].dbo.SchemaVersion where DateTime = (Select Max(DateTime) from [{0}].dbo.SchemaVersion)", quotedName);
						probeCommand = new SqlCommand(cmdText, sqlConnection);
						scalar = probeCommand.ExecuteScalar();
						if (scalar is int)
						{
							foundDatabases.Add(new Setup.IpPbxDataBase(databaseName, (int)scalar));
						}
					}
					catch
					{
					}
				}
			}
			finally
			{
				sqlConnection.Close();
				sqlConnection.Dispose();
				sqlConnection = null;
			}
			Setup.IpPbxDataBase[] databases = new Setup.IpPbxDataBase[foundDatabases.Count];
			int index = 0;
			foreach (Setup.IpPbxDataBase ipPbxDataBase in foundDatabases)
			{
				databases[index++] = ipPbxDataBase;
			}
			return databases;
		}

		/// <summary>
		/// Convenience overload that discards the found schema version.
		/// </summary>
		public void GetDatabaseSchema(out bool databaseExists, out bool databaseIdUpToDate, out SDBConnection.ConnectionType databaseType)
		{
			int foundSchemaVersion;
			this.GetDatabaseSchema(out databaseExists, out databaseIdUpToDate, out databaseType, out foundSchemaVersion);
		}

		/// <summary>
		/// Reports existence, type and currency through the admin connection. A database is current
		/// when its schema version is at least the required one for its type. An IpPbx database at
		/// 1000002 is outdated against SchemaVersion 1000003; a Reporting database is compared with
		/// ReportingSchemaVersion instead.
		/// </summary>
		public void GetDatabaseSchema(out bool databaseExists, out bool databaseIsUpToDate, out SDBConnection.ConnectionType databaseType, out int FoundSchemaVersion)
		{
			Setup.ClassTrace.TraceInfo("GetDatabaseSchema", "()", new object[0]);
			// Outputs start as missing, type NONE and version 0, so a failure before they are set
			// leaves these values.
			databaseExists = false;
			FoundSchemaVersion = 0;
			databaseType = SDBConnection.ConnectionType.NONE;
			try
			{
				ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
				Setup.ClassTrace.TraceInfo("Checking for Database....");
				databaseExists = this.m_CDSDBConnectionAdmin.Exist;
				Setup.ClassTrace.TraceVerbose("Done");
				if (databaseExists)
				{
					Setup.ClassTrace.TraceInfo("Checking for Schema....");
					databaseType = this.m_CDSDBConnectionAdmin.GetDatabaseType();
					int databaseSchemaVersion = this.m_CDSDBConnectionAdmin.SchemaVersion;
					int requiredSchemaVersion = Setup.SchemaVersion;
					if (databaseType == SDBConnection.ConnectionType.Reporting)
					{
						requiredSchemaVersion = Setup.ReportingSchemaVersion;
					}
					if (databaseSchemaVersion >= requiredSchemaVersion)
					{
						databaseIsUpToDate = true;
					}
					else
					{
						databaseIsUpToDate = false;
					}
					FoundSchemaVersion = databaseSchemaVersion;
					Setup.ClassTrace.TraceInfo("GetDatabaseSchema", "Found Schema {0}{1}", new object[]
					{
						databaseType.ToString(),
						FoundSchemaVersion
					});
				}
				else
				{
					databaseIsUpToDate = false;
				}
			}
			catch (SBaseException ex)
			{
				// Library errors are swallowed: the type resets to NONE and the database counts as
				// outdated, so callers that require IpPbx throw their own type error.
				// databaseExists and FoundSchemaVersion keep whatever was set before the failure.
				// Any other exception is traced and rethrown.
				databaseType = SDBConnection.ConnectionType.NONE;
				databaseIsUpToDate = false;
				Setup.ClassTrace.TraceError("GetDatabaseSchema", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("GetDatabaseSchema", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Builds or refreshes the main database. An existing database throws unless
		/// OverrideWhenExits is set, and even then it is not dropped; the scripts run into it.
		/// createSchemaOnly demands an existing database. After that, the production login is
		/// secured, the schema and initial data are created, the current Windows user becomes
		/// administrator, the production connection is stored and triggers are removed.
		/// </summary>
		public void CreateDatabase(bool OverrideWhenExits, bool createAndRename, bool createSchemaOnly)
		{
			Setup.ClassTrace.TraceInfo("CreateDatabase", "{0},{1},{2}", new object[]
			{
				OverrideWhenExits,
				createAndRename,
				createSchemaOnly
			});
			try
			{
				// Reported steps run 0 through 7 of 8. When the database already exists, the
				// create step is skipped but step still advances, so later steps keep the same
				// numbers and the last one reports 87.5 percent.
				int estimated = 8;
				int step = 0;
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase, step++, estimated);
				ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
				Setup.ClassTrace.TraceInfo("Checking existing Database....");
				bool databaseMissing = !this.m_CDSDBConnectionAdmin.Exist;
				Setup.ClassTrace.TraceVerbose("done");
				if (!databaseMissing && !OverrideWhenExits)
				{
					throw new SConfigException("Database already exists.");
				}
				if (databaseMissing)
				{
					if (createSchemaOnly)
					{
						throw new SConfigException("Database does not exists.");
					}
				}
				if (databaseMissing)
				{
					this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_CreateDB, step++, estimated);
					Setup.ClassTrace.TraceInfo("Creating new Database....");
					// With createAndRename, the database is created under the name plus "600" and
					// then renamed, so a database named Pbx is built as Pbx600 and becomes Pbx.
					if (!createAndRename)
					{
						databaseManager.createNewDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName);
					}
					else
					{
						databaseManager.createNewDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName + "600");
						databaseManager.renameDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName + "600", this.m_CDSDBConnection.DBName);
					}
					Setup.ClassTrace.TraceVerbose("done");
				}
				else
				{
					step++;
				}
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_SecurityProgress, step++, estimated);
				// Creates or grants the production login before any table exists;
				// WriteConnectionString repeats the check later, just before storing the
				// connection.
				this.CheckDBSecurity();
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_CreateTables, step++, estimated);
				Setup.ClassTrace.TraceInfo("Creating Tables....");
				// Runs the table script, then the procedure script, then records SchemaVersion and
				// loads initial data. The recorded version is what GetDatabaseSchema later reads
				// as current.
				databaseManager.executeSQLScript(this.m_CDSDBConnectionAdmin.ConnectionString(false), "ippbxv6.00T.sql");
				databaseManager.executeSQLScript(this.m_CDSDBConnectionAdmin.ConnectionString(false), "ippbxv6.00SP.sql");
				databaseManager.insertSchemaInfo(this.m_CDSDBConnectionAdmin.ConnectionString(false), Setup.SchemaVersion);
				databaseManager.InitData(this.m_CDSDBConnectionAdmin.ConnectionString(false));
				Setup.ClassTrace.TraceVerbose("done");
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_SecurityProgress, step++, estimated);
				Security security = new Security(this.m_CDSDBConnectionAdmin.ConnectionString(false));
				Setup.ClassTrace.TraceInfo("Initialize CDS Security....");
				Setup.ClassTrace.TraceInfo(string.Format("Assigning User: {0} to role IpPbxAdministrator....", this.m_CurrentUser.Name));
				// Adds the Windows user running setup as administrator with the IpPbxAdministrator
				// profile, passed by name rather than SID (the false flag, as in
				// GrantAdminAccessToWindowsUser).
				security.addAdminWindowsUser(this.m_CurrentUser.Name, false, Setup.DefaultAdminProfile);
				Setup.ClassTrace.TraceVerbose("done");
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_WriteRegistry, step++, estimated);
				// Stores the production connection only once the database is built. This call
				// reruns CheckDBSecurity and tests the connection, retrying once before it fails.
				this.WriteConnectionString();
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_InitChangeManagement, step++, estimated);
				this.InitChangeManagement(this.m_CDSDBConnectionAdmin);
				Setup.ClassTrace.TraceInfo("Database was created successfully");
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_INVALID, step++, estimated);
				// Option failures are only traced, so they never fail the creation.
				this.SetDefaultDBOptions();
			}
			catch (SBaseException ex)
			{
				// Both catch blocks trace and rethrow; library exceptions are logged by
				// MessageSummary, others by Message.
				Setup.ClassTrace.TraceError("CreateDatabase", ex.MessageSummary, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("CreateDatabase", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Follows the same precondition rules as CreateDatabase, but for the reporting database.
		/// It has no create-and-rename option, runs one script, records ReportingSchemaVersion,
		/// adds no administrator and stores the connection under the Reporting type. The estimate
		/// is 5; when the database exists the create step is not counted, so progress runs 0 to 3
		/// instead of 0 to 4.
		/// </summary>
		public void CreateReportingDatabase(bool OverrideWhenExits, bool createSchemaOnly)
		{
			Setup.ClassTrace.TraceInfo("CreateReportingDatabase", "{0},{1}", new object[]
			{
				OverrideWhenExits,
				createSchemaOnly
			});
			try
			{
				int estimated = 5;
				int step = 0;
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase, step++, estimated);
				ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
				Setup.ClassTrace.TraceInfo("Checking existing Database....");
				bool databaseMissing = !this.m_CDSDBConnectionAdmin.Exist;
				Setup.ClassTrace.TraceVerbose("done");
				if (!databaseMissing && !OverrideWhenExits)
				{
					throw new SConfigException("Database already exists.");
				}
				if (createSchemaOnly)
				{
					if (databaseMissing)
					{
						throw new SConfigException("Database does not exist.");
					}
				}
				if (databaseMissing)
				{
					Setup.ClassTrace.TraceInfo("Creating new Database....");
					this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_CreateDB, step++, estimated);
					databaseManager.createNewDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName);
					Setup.ClassTrace.TraceVerbose("done");
				}
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_SecurityProgress, step++, estimated);
				this.CheckDBSecurity();
				Setup.ClassTrace.TraceInfo("Creating Tables....");
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_CreateTables, step++, estimated);
				databaseManager.executeSQLScript(this.m_CDSDBConnectionAdmin.ConnectionString(false), "ippbxrepv6.10.sql");
				databaseManager.insertSchemaInfo(this.m_CDSDBConnectionAdmin.ConnectionString(false), Setup.ReportingSchemaVersion);
				Setup.ClassTrace.TraceVerbose("done");
				this.onProgress(SStringResources.RString_SWConfigData, SStringResources.RString_CreateDatabase_WriteRegistry, step++, estimated);
				this.WriteConnectionString(this.m_CDSDBConnection, SDBConnection.ConnectionType.Reporting);
				Setup.ClassTrace.TraceInfo("Database was created successfully");
			}
			catch (SBaseException ex)
			{
				Setup.ClassTrace.TraceError("CreateReportingDatabase", ex.MessageSummary, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("CreateReportingDatabase", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Brings the main database up to date along one of three paths chosen from
		/// GetDatabaseSchema. A current database still runs Update600. An outdated version above
		/// 600000 runs Update600 after a replication check. Anything older is upgraded in place to
		/// the 501000 layout, read into memory, renamed aside and imported into a newly created
		/// database. A database that is not IpPbx type, or is unreadable, throws before any change.
		/// </summary>
		public void UpdateFromOlderVersion()
		{
			// Both flags are fixed to true here; they control the rename of the old database, its
			// rollback and its final drop.
			bool renameOldDatabase = true;
			bool dropRenamedDatabase = true;
			try
			{
				Setup.ClassTrace.TraceInfo("UpdateFromOlderVersion", "()", new object[0]);
				ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
				ZenmeDor.CDSManager.CDSManager cDSManager = new ZenmeDor.CDSManager.CDSManager();
				bool databaseExists;
				bool databaseIsUpToDate;
				SDBConnection.ConnectionType connectionType;
				int foundSchemaVersion;
				this.GetDatabaseSchema(out databaseExists, out databaseIsUpToDate, out connectionType, out foundSchemaVersion);
				if (connectionType != SDBConnection.ConnectionType.IpPbx)
				{
					throw new SConfigException("Database is not from type: " + SDBConnection.ConnectionType.IpPbx.ToString());
				}
				bool updateFromVersion600 = false;
				// The threshold is strict: a found version of 600001 that is below SchemaVersion
				// takes the Update600 path, while exactly 600000 falls to the full import.
				if (databaseExists && !databaseIsUpToDate && foundSchemaVersion > 600000)
				{
					updateFromVersion600 = true;
				}
				if (databaseIsUpToDate)
				{
					this.m_report = new UpdateReport();
					this.m_report.AddMessage(ReportEntryType.Info, "Database needs no update.");
					new Update600(this.m_CDSDBConnectionAdmin, this.m_report).update600(this);
				}
				else
				{
					if (updateFromVersion600)
					{
						// Throws with a ready-made command for removing the publication or
						// subscription when replication is configured, before Update600 changes
						// anything.
						this.CheckDBReplicationForUpdate();
						this.m_report = new UpdateReport();
						new Update600(this.m_CDSDBConnectionAdmin, this.m_report).update600(this);
					}
					else
					{
						Setup.ClassTrace.TraceInfo("Updating Database to 501000....");
						// The in-place upgrade runs before the read, and the data set is filled
						// completely before the rename below, so the import afterwards works from
						// the in-memory copy.
						Update501.Update501 update = new Update501.Update501(this.m_CDSDBConnectionAdmin);
						update.update501();
						Setup.ClassTrace.TraceInfo("Reading data from old database...");
						ZenmeDor.DataManager._501.DataSet501 dataSet = new ZenmeDor.DataManager._501.DataSet501();
						ZenmeDor.DataManager._501.DMGlobalConfig dMGlobalConfig = new ZenmeDor.DataManager._501.DMGlobalConfig(update.ConnectionString);
						dMGlobalConfig.fillDataSet(ref dataSet);
						dMGlobalConfig.Dispose();
						dMGlobalConfig = null;
						Setup.ClassTrace.TraceInfo("Reading data done");
						if (renameOldDatabase)
						{
							// Moves the old database aside under the name plus "501", which frees
							// the name for CreateDatabase; the catch below undoes this rename if
							// the import fails.
							databaseManager.renameDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName, this.m_CDSDBConnection.DBName + "501");
						}
						try
						{
							// True for OverrideWhenExits keeps CreateDatabase from throwing if the
							// name still reports as existing, and true for createAndRename builds
							// the database under the "600" suffix first. Static configuration then
							// runs, and the service is stopped and started again.
							this.CreateDatabase(true, true, false);
							this.CheckStaticConfiguration();
							cDSManager.StopService();
							cDSManager.StartService(false);
							// A fresh report replaces the earlier one, so Report holds only the
							// import's messages.
							this.m_report = new UpdateReport();
							GlobalConfig globalConfig = new GlobalConfig(this.m_LibManager, dataSet, this.m_report);
							Setup.ClassTrace.TraceInfo("Writing GlobalConfigData.....");
							// Order matters here. The global entry, default location and access
							// profiles come first because PortBundles and Users take them as
							// constructor inputs. updateNumberRepls and the signal relations run
							// only after users and groups have been written.
							globalConfig.createGlobalConfigEntry(ref this.m_NonDeliverableNumber);
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("Start updating data.....");
							Setup.ClassTrace.TraceInfo("Writing Default Location.....");
							this.m_DefaultLocation = globalConfig.createDefaultLocation();
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("Writing Default Access Profiles.....");
							this.m_DefaultAccessProfile = globalConfig.createDefaultAccessProfiles(this.m_DefaultLocation);
							Setup.ClassTrace.TraceVerbose("done");
							Firmware firmware = new Firmware(this.m_LibManager, dataSet);
							Setup.ClassTrace.TraceInfo("Copy Firmware Informations.....");
							firmware.updateFirmware();
							Setup.ClassTrace.TraceVerbose("done");
							PortBundles portBundles = new PortBundles(this.m_LibManager, dataSet, ((LocationEntryBase)this.m_DefaultLocation).LocationID, this.m_DefaultAccessProfile, this.m_report);
							Setup.ClassTrace.TraceInfo("Creating PortBundles.....");
							portBundles.updatePortBundles();
							Setup.ClassTrace.TraceVerbose("PortBundles done");
							Users users = new Users(this.m_LibManager, dataSet, ((LocationEntryBase)this.m_DefaultLocation).LocationID, this.m_DefaultAccessProfile, this.m_report);
							Setup.ClassTrace.TraceInfo("Updating Users.....");
							users.updateUsers(ref this.m_NonDeliverableNumber);
							Setup.ClassTrace.TraceVerbose("done");
							Groups groups = new Groups(this.m_LibManager, dataSet, this.m_report);
							Setup.ClassTrace.TraceInfo("Updating Groups.....");
							groups.updateGroups(ref this.m_NonDeliverableNumber);
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("Updating Number Repl from GatewayLines");
							portBundles.updateNumberRepls();
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("SetUndeliverableNumber()");
							globalConfig.SetUndeliverableNumber(this.m_NonDeliverableNumber);
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("Updating User SignalRelations.....");
							users.updateUserSignalRelations();
							this.m_report.AddMessage(ReportEntryType.Info, "User signalization imported");
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("Updating Group SignalRelations.....");
							groups.updateGroupSignalRelations();
							this.m_report.AddMessage(ReportEntryType.Info, "Group signalization imported");
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("Checking CDS Security.....");
							globalConfig.addVelvodexWareAdministrators();
							Setup.ClassTrace.TraceVerbose("done");
							EditablePhoneBook editablePhoneBook = new EditablePhoneBook(this.m_LibManager, dataSet, this.m_report);
							Setup.ClassTrace.TraceInfo("Copy EditablePhoneBook.....");
							editablePhoneBook.updateEditablePhoneBook();
							Setup.ClassTrace.TraceVerbose("done");
							Setup.ClassTrace.TraceInfo("UpdateFromOlderVersion finished");
							this.m_report.AddMessage(ReportEntryType.Info, "Import finished.");
							// The renamed old database is dropped only after a complete import; an
							// exception earlier leaves it in place for the rollback.
							if (dropRenamedDatabase)
							{
								databaseManager.dropDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName + "501");
							}
						}
						catch (Exception ex)
						{
							// Rollback stops the service, drops the half-built database and
							// renames the "501" copy back. If any rollback step fails, the
							// original message is rethrown as SConfigException saying the database
							// was not restored; otherwise the original exception is rethrown.
							if (renameOldDatabase)
							{
								try
								{
									this.m_CDSManager.StopService();
									databaseManager.dropDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName);
									databaseManager.renameDatabase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), this.m_CDSDBConnection.DBName + "501", this.m_CDSDBConnection.DBName);
								}
								catch
								{
									throw new SConfigException(ex.Message + " Original database was not restored.");
								}
							}
							throw ex;
						}
					}
				}
			}
			catch (SBaseException ex)
			{
				Setup.ClassTrace.TraceError("UpdateFromOlderVersion", ex.MessageSummary, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("UpdateFromOlderVersion", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Deletes the change-management triggers in the database of the given connection; errors
		/// are traced and rethrown.
		/// </summary>
		private void InitChangeManagement(SDBConnection connection)
		{
			try
			{
				Setup.ClassTrace.TraceInfo("InitChangeManagement", "({0}:{1}", new object[]
				{
					connection.DBInstance,
					connection.DBName
				});
				DMChangeManagement dMChangeManagement = new DMChangeManagement(connection.ConnectionString(false));
				dMChangeManagement.deleteTriggers();
			}
			catch (SBaseException ex)
			{
				Setup.ClassTrace.TraceError("InitChangeManagement", ex.MessageSummary, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("InitChangeManagement", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Performs the same trigger deletion as InitChangeManagement, under the same trace labels.
		/// </summary>
		private void ResetChangeManagement(SDBConnection connection)
		{
			try
			{
				Setup.ClassTrace.TraceInfo("InitChangeManagement", "({0}:{1}", new object[]
				{
					connection.DBInstance,
					connection.DBName
				});
				DMChangeManagement dMChangeManagement = new DMChangeManagement(connection.ConnectionString(false));
				dMChangeManagement.deleteTriggers();
			}
			catch (SBaseException ex)
			{
				Setup.ClassTrace.TraceError("InitChangeManagement", ex.MessageSummary, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("InitChangeManagement", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Backs up the named database, which may differ from the configured one, to a file through
		/// the admin connection.
		/// </summary>
		public void backupDatabase(string strDatabaseName, string strFilename)
		{
			Setup.ClassTrace.TraceInfo("backupDatabase", "({0},{1}", new object[]
			{
				strDatabaseName,
				strFilename
			});
			ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
			databaseManager.backupDataBase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), strDatabaseName, strFilename);
		}

		/// <summary>
		/// Restores a backup as the named database and makes it the configured one. The service is
		/// stopped first and both connections are pointed at the target name. An outdated restored
		/// database is updated before the connection is stored.
		/// </summary>
		public void restoreDatabase(string strDatabaseName, string strFilename, bool SetDBPassword)
		{
			Setup.ClassTrace.TraceInfo("restoreDatabase", "({0},{1},{2}", new object[]
			{
				strDatabaseName,
				strFilename,
				SetDBPassword
			});
			this.m_report = new UpdateReport();
			this.m_CDSManager.StopService();
			this.m_CDSDBConnection.DBName = strDatabaseName;
			this.m_CDSDBConnectionAdmin.DBName = strDatabaseName;
			ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
			databaseManager.restoreDataBase(this.m_CDSDBConnectionAdmin.ConnectionString(false, true), strDatabaseName, strFilename);
			// Here revokeBefore is true, unlike the default CheckDBSecurity; SetDBPassword decides
			// whether a password and login are created.
			this.CheckDBSecurity(SetDBPassword, true);
			bool databaseExists;
			bool databaseIsUpToDate;
			SDBConnection.ConnectionType connectionType;
			int foundSchemaVersion;
			this.GetDatabaseSchema(out databaseExists, out databaseIsUpToDate, out connectionType, out foundSchemaVersion);
			if (connectionType != SDBConnection.ConnectionType.IpPbx)
			{
				throw new SConfigException("Database is not from type: " + SDBConnection.ConnectionType.IpPbx.ToString());
			}
			if (!databaseIsUpToDate)
			{
				this.UpdateFromOlderVersion();
			}
			Security security = new Security(this.m_CDSDBConnectionAdmin.ConnectionString(false));
			// foundSchemaVersion was read before any update, so a backup at 600000 or above gets
			// the current user added here. Older backups went through UpdateFromOlderVersion,
			// whose CreateDatabase already adds that user.
			if (foundSchemaVersion >= 600000)
			{
				security.addAdminWindowsUser(this.m_CurrentUser.Name, false, Setup.DefaultAdminProfile);
			}
			Setup.ClassTrace.TraceInfo("done");
			this.SetDefaultDBOptions();
			// The connection is written last, so any earlier exception leaves the registry
			// untouched; this call also reruns CheckDBSecurity.
			this.WriteConnectionString();
		}

		/// <summary>
		/// Runs a script through the same executeSQLScript call the create methods use, over the
		/// admin connection.
		/// </summary>
		public void ExecuteScript(string Script)
		{
			ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
			Setup.ClassTrace.TraceInfo("Executing Script....");
			databaseManager.executeSQLScript(this.m_CDSDBConnectionAdmin.ConnectionString(false), Script);
			Setup.ClassTrace.TraceVerbose("done");
		}

		/// <summary>
		/// Stores the production connection as the IpPbx type and secures its login first.
		/// </summary>
		public void WriteConnectionString()
		{
			this.WriteConnectionString(this.m_CDSDBConnection, SDBConnection.ConnectionType.IpPbx, true);
		}

		public void WriteConnectionString(SDBConnection connection, SDBConnection.ConnectionType connectionType)
		{
			this.WriteConnectionString(connection, connectionType, true);
		}

		/// <summary>
		/// Validates and stores a connection, refusing integrated security. For IpPbx, the login
		/// can be secured first, always for m_CDSDBConnection rather than the connection argument.
		/// Reporting skips that step and is stored under the Reporting type, and other types store
		/// nothing. Before writing, the connection is tested, and a failed test is retried once.
		/// </summary>
		public void WriteConnectionString(SDBConnection connection, SDBConnection.ConnectionType connectionType, bool SetDBPassword)
		{
			Setup.ClassTrace.TraceInfo("Initialize Database Security....");
			if (connection.IntegratedSecurity)
			{
				throw new SArgumentException("ProductionConnection cannot use intergrated Security");
			}
			if (connectionType != SDBConnection.ConnectionType.IpPbx)
			{
				if (connectionType == SDBConnection.ConnectionType.Reporting)
				{
					string connectionError;
					if (!connection.TestConnection(false, out connectionError))
					{
						// A failed test waits 50 seconds and tries once more; a second failure
						// throws with the last error text.
						Thread.Sleep(50000);
						if (!connection.TestConnection(false, out connectionError))
						{
							throw new SConfigException("Cannot open restored database. Error was: " + connectionError);
						}
					}
					connection.WriteToRegistry(Setup.key, SDBConnection.ConnectionType.Reporting);
					Setup.ClassTrace.TraceInfo("DBConnection written to registry");
				}
			}
			else
			{
				if (SetDBPassword)
				{
					this.CheckDBSecurity();
				}
				string connectionError;
				if (!connection.TestConnection(false, out connectionError))
				{
					Thread.Sleep(50000);
					if (!connection.TestConnection(false, out connectionError))
					{
						throw new SConfigException("Cannot open restored database. Error was: " + connectionError);
					}
				}
				connection.WriteToRegistry(Setup.key);
				Setup.ClassTrace.TraceInfo("DBConnection written to registry");
			}
		}

		/// <summary>
		/// Runs UpdateReportingDB over the admin connection with a fresh report that always starts
		/// with the "needs no update" message, whatever the update adds afterwards.
		/// </summary>
		public void UpdateReportDB()
		{
			try
			{
				Setup.ClassTrace.TraceInfo("UpdateFromOlderVersion....");
				ZenmeDor.DatabaseManager.DatabaseManager databaseManager = new ZenmeDor.DatabaseManager.DatabaseManager();
				ZenmeDor.CDSManager.CDSManager cDSManager = new ZenmeDor.CDSManager.CDSManager();
				this.m_report = new UpdateReport();
				this.m_report.AddMessage(ReportEntryType.Info, "Database needs no update.");
				new UpdateReportingDB(this.m_CDSDBConnectionAdmin, this.m_report).update(this);
			}
			catch (SBaseException ex)
			{
				Setup.ClassTrace.TraceError("UpdateReportDB", ex.MessageSummary, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("UpdateReportDB", ex.Message, new object[0]);
				if (Setup.ClassTrace.TraceSwitch.TraceInfo)
				{
					Setup.ClassTrace.TraceException(ex);
				}
				throw ex;
			}
		}

		/// <summary>
		/// Public entry points that run the trigger deletion through the admin connection.
		/// </summary>
		public void ReinitChangeManagement()
		{
			Setup.ClassTrace.TraceInfo("ReinitChangeManagement....");
			this.InitChangeManagement(this.m_CDSDBConnectionAdmin);
			Setup.ClassTrace.TraceVerbose("done");
		}

		public void ResetChangeManagement()
		{
			Setup.ClassTrace.TraceInfo("RemoveChangeManagement....");
			this.ResetChangeManagement(this.m_CDSDBConnectionAdmin);
			Setup.ClassTrace.TraceVerbose("done");
		}

		/// <summary>
		/// Admin grants go through the production connection. An identity is passed by name with
		/// the flag false, and a SID by its string form with the flag true.
		/// </summary>
		public void GrantAdminAccessToWindowsUser(IIdentity identity, string AdminProfileName)
		{
			Security security = new Security(this.m_CDSDBConnection.ConnectionString(false));
			security.addAdminWindowsUser(identity.Name, false, AdminProfileName);
		}

		public void GrantAdminAccessToWindowsUser(SecurityIdentifier sid, string AdminProfileName)
		{
			Security security = new Security(this.m_CDSDBConnection.ConnectionString(false));
			security.addAdminWindowsUser(sid.ToString(), true, AdminProfileName);
		}

		/// <summary>
		/// Revocation follows the grant overloads: SID strings with true, names with false.
		/// </summary>
		public void RevokeAdminAccessFromWindowsUser(SecurityIdentifier sid)
		{
			Security security = new Security(this.m_CDSDBConnection.ConnectionString(false));
			security.removeAdminWindowsUser(sid.ToString(), true);
		}

		public void RevokeAdminAccessFromWindowsUser(IIdentity windowsIdentity)
		{
			Security security = new Security(this.m_CDSDBConnection.ConnectionString(false));
			security.removeAdminWindowsUser(windowsIdentity.Name, false);
		}

		/// <summary>
		/// Default check: create a password and login if needed, and grant access without revoking
		/// first.
		/// </summary>
		public void CheckDBSecurity()
		{
			this.CheckDBSecurity(true, false);
		}

		/// <summary>
		/// Ensures the production login exists and can use the database. If the production
		/// connection already has a password and passes HasProductionAccess, nothing changes.
		/// Otherwise the admin connection does the work: with SetPassword it creates the login,
		/// then it grants access, passing revokeBefore through.
		/// </summary>
		public void CheckDBSecurity(bool SetPassword, bool revokeBefore)
		{
			Setup.ClassTrace.TraceInfo("Check/Set DBSecurity...", "setPassword: {0}, revokeBefore:  {1}", new object[]
			{
				SetPassword,
				revokeBefore
			});
			if (this.m_CDSDBConnection != null && this.m_CDSDBConnection.Password != null && this.m_CDSDBConnection.HasProductionAccess())
			{
				Setup.ClassTrace.TraceInfo("Check/Set DBSecurity...", "given production connection checked successfully.", new object[0]);
			}
			else
			{
				Security security = new Security(this.m_CDSDBConnectionAdmin.ConnectionString(false));
				if (SetPassword)
				{
					if (this.m_CDSDBConnection.Password == null)
					{
						// A 10-character random password is generated only when none is set. It
						// stays on m_CDSDBConnection, so a later WriteConnectionString stores the
						// same password the login was created with.
						this.m_CDSDBConnection.Password = SRandomPassword.Generate(10);
					}
					try
					{
						this.m_CDSDBConnectionAdmin.CreateLogin(this.m_CDSDBConnection.UserName, this.m_CDSDBConnection.Password);
					}
					catch
					{
						Setup.ClassTrace.TraceInfo("CreateLogin Failed");
					}
				}
				try
				{
					this.m_CDSDBConnectionAdmin.GrantAccess(this.m_CDSDBConnection.UserName, revokeBefore);
				}
				catch
				{
					this.m_CDSDBConnectionAdmin.CheckUserRoles(this.m_CDSDBConnection.UserName);
				}
				Setup.ClassTrace.TraceVerbose("done");
			}
		}

		/// <summary>
		/// Creates a separate login named IpPbxMaintenance, based on the production connection's
		/// settings, with a new 10-character password on every call. It grants that login
		/// maintenance access and stores the connection in the registry. Create and grant failures
		/// are only traced, so the registry is written even when they fail.
		/// </summary>
		private void CreateMaintenanceAccess(bool revokeBefore)
		{
			Setup.ClassTrace.TraceInfo("CreateMaintenanceAccess", "", new object[0]);
			SDBConnection sDBConnection = new SDBConnection(this.m_CDSDBConnection.ConnectionString(false));
			sDBConnection.UserName = "IpPbxMaintenance";
			sDBConnection.Password = SRandomPassword.Generate(10);
			try
			{
				this.m_CDSDBConnectionAdmin.CreateLogin(sDBConnection.UserName, sDBConnection.Password);
			}
			catch
			{
				Setup.ClassTrace.TraceInfo("CreateLogin Failed");
			}
			try
			{
				this.m_CDSDBConnectionAdmin.GrantMaintenanceAccess(sDBConnection.UserName, revokeBefore);
			}
			catch
			{
				Setup.ClassTrace.TraceInfo("Granting Acces Failed");
			}
			Setup.ClassTrace.TraceInfo("CreateMaintenanceAccess", "()", new object[0]);
			sDBConnection.WriteToRegistry("CDSMaintenanceAccessKey", "DBMaintenanceData");
		}

		/// <summary>
		/// Deletes the DBMaintenanceData value under HKLM Software\&lt;localized product
		/// name&gt;\ConfigDataStore\CurrentVersion\Options. Any failure, including an absent key,
		/// is traced and swallowed; the login itself is left in place.
		/// </summary>
		public void RemoveMaintenanceAccess()
		{
			Setup.ClassTrace.TraceInfo("RemoveMaintenanceAccess", "()", new object[0]);
			try
			{
				string productName = SResourceManager.Localize(SStringResources.RString_ManufacturerAndSWProductName);
				string name = "Software\\" + productName + "\\ConfigDataStore\\CurrentVersion\\Options";
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(name, true);
				registryKey.DeleteValue("DBMaintenanceData");
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("RemoveMaintenanceAccess", "Failed with: {0}", new object[]
				{
					ex.Message
				});
				if (Setup.ClassTrace.TraceSwitch.TraceVerbose)
				{
					Setup.ClassTrace.TraceException(ex, true);
				}
			}
		}

		[Obsolete("No longer required")]
		public void CheckAllUsersFoldersPermissions()
		{
		}

		public void CheckStaticConfiguration(ServerType serverType)
		{
			this.CheckStaticConfigurationCDS(serverType);
		}

		/// <summary>
		/// Parameterless form assumes the Classic server type.
		/// </summary>
		public void CheckStaticConfiguration()
		{
			this.CheckStaticConfigurationCDS(ServerType.Classic);
		}

		/// <summary>
		/// Chooses the check by database type; types other than IpPbx and Reporting do nothing.
		/// </summary>
		public void CheckStaticConfiguration(SDBConnection.ConnectionType type)
		{
			if (type == SDBConnection.ConnectionType.IpPbx)
			{
				this.CheckStaticConfigurationCDS(ServerType.Classic);
			}
			if (type == SDBConnection.ConnectionType.Reporting)
			{
				this.CheckStaticConfigurationReport();
			}
		}

		public void CheckStaticConfiguration(SDBConnection.ConnectionType type, ServerType serverType)
		{
			if (type == SDBConnection.ConnectionType.IpPbx)
			{
				this.CheckStaticConfigurationCDS(serverType);
			}
			if (type == SDBConnection.ConnectionType.Reporting)
			{
				this.CheckStaticConfigurationReport();
			}
		}

		/// <summary>
		/// Reporting counterpart: checks the feature list and the accounting item list, reporting
		/// progress 0/2, 1/2 and 2/2.
		/// </summary>
		private void CheckStaticConfigurationReport()
		{
			this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfiguration, 0, 2);
			DMFeatureProfiles dMFeatureProfiles = new DMFeatureProfiles();
			dMFeatureProfiles.CheckFeatureListConfiguration(new SDBConnection(this.m_CDSDBConnection.ConnectionString(false)));
			this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_CheckAccountingItems, 1, 2);
			DMReportLicensing dMReportLicensing = new DMReportLicensing(this.m_CDSDBConnection);
			dMReportLicensing.CheckAccountingItemListConfiguration();
			this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_CheckAccountingItems, 2, 2);
		}

		/// <summary>
		/// Refreshes the fixed configuration a main database needs: feature list, static roles, and
		/// default feature and admin profiles from XML next to the assembly. It continues with
		/// triggers, performance counters, location rows, the maintenance login, default profile
		/// IDs and the URL and certificate setup. Classic reads DefaultFeatureProfiles.xml and
		/// DefaultAdminProfiles.xml, and any other server type reads the Hosted variants. Any
		/// exception is traced and rethrown with its stack.
		/// </summary>
		private void CheckStaticConfigurationCDS(ServerType serverType)
		{
			try
			{
				Setup.ClassTrace.TraceInfo("CheckStaticConfigurationCDS", "CheckStaticConfigurationCDS", new object[0]);
				int step = 0;
				int estimated = 8;
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfiguration, step++, estimated);
				string path = Assembly.GetAssembly(base.GetType()).CodeBase;
				if (path.LastIndexOf('\\') >= 0)
				{
					path = path.Substring(0, path.LastIndexOf('\\') + 1);
				}
				if (path.LastIndexOf('/') >= 0)
				{
					path = path.Substring(0, path.LastIndexOf('/') + 1);
				}
				Setup.ClassTrace.TraceVerbose(string.Format("Filepath: {0}", path));
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "FeatureList", new object[0]);
				DMFeatureProfiles dMFeatureProfiles = new DMFeatureProfiles(this.m_CDSDBConnection.ConnectionString(false));
				DMGlobalConfig dMGlobalConfig = new DMGlobalConfig(this.m_CDSDBConnection.ConnectionString(false));
				dMFeatureProfiles.CheckFeatureListConfiguration(new SDBConnection(this.m_CDSDBConnection.ConnectionString(false)));
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Roles", new object[0]);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_Security, step++, estimated);
				DMSecurity dMSecurity = new DMSecurity(this.m_CDSDBConnection.ConnectionString(false));
				dMSecurity.CheckStaticRoleConfiguration(new SDBConnection(this.m_CDSDBConnection.ConnectionString(false)));
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Feature Profiles", new object[0]);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_Security, step++, estimated);
				DefaultFeatureProfiles defaultFeatureProfiles = new DefaultFeatureProfiles();
				DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
				if (serverType == ServerType.Classic)
				{
					defaultFeatureProfiles.ReadXml(path + "\\DefaultFeatureProfiles.xml");
				}
				else
				{
					defaultFeatureProfiles.ReadXml(path + "\\DefaultFeatureProfilesHosted.xml");
				}
				dMFeatureProfiles.fillDataSetAll(ref dataSetFeatureProfile, DMFeatureProfiles.SubtableNames.Complete);
				// Each XML profile and its feature IDs go through SetProfile into the data set
				// loaded from the database, and updateDataSet saves all changes at once.
				foreach (DefaultFeatureProfiles.FeatureProfileRow featureProfileRow in defaultFeatureProfiles.FeatureProfile.Rows)
				{
					List<Guid> featureIds = new List<Guid>();
					foreach (DefaultFeatureProfiles.FeatureProfileEntryRow featureProfileEntryRow in featureProfileRow.GetFeatureProfileEntryRows())
					{
						featureIds.Add(featureProfileEntryRow.FeatureID);
					}
					// Descriptions of 128 characters or more are cut to exactly 128, so a
					// 200-character description keeps its first 128.
					if (featureProfileRow.Description.Length >= 128)
					{
						featureProfileRow.Description = featureProfileRow.Description.Substring(0, 128);
					}
					dMFeatureProfiles.SetProfile(ref dataSetFeatureProfile, featureProfileRow.Name, featureProfileRow.DisplayName, featureProfileRow.Description, featureIds);
				}
				dMFeatureProfiles.updateDataSet(dataSetFeatureProfile);
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Trigger", new object[0]);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_InitChangeManagement, step++, estimated);
				this.InitChangeManagement(this.m_CDSDBConnectionAdmin);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_INVALID, step++, estimated);
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "PerformanceCounter CDS", new object[0]);
				// This library's counters are removed and set up again, while the shared-service
				// library's counters are only set up.
				SPerformanceCounterManager.Remove();
				SPerformanceCounterManager.Setup();
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "PerformanceCounter PresMgr", new object[0]);
				IpPbxCDSSharedServiceLib.Config.SPerformanceCounterManager.Setup(true);
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Adminstrative Profiles", new object[0]);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_Security, step++, estimated);
				DefaultAdminProfiles defaultAdminProfiles = new DefaultAdminProfiles();
				DataSetSecurity dataSetSecurity = new DataSetSecurity();
				if (serverType == ServerType.Classic)
				{
					defaultAdminProfiles.ReadXml(path + "\\DefaultAdminProfiles.xml");
				}
				else
				{
					defaultAdminProfiles.ReadXml(path + "\\DefaultAdminProfilesHosted.xml");
				}
				dMSecurity.fillDataSetWithAdminProfiles(ref dataSetSecurity);
				foreach (DefaultAdminProfiles.AdminProfileRow adminProfileRow in defaultAdminProfiles.AdminProfile.Rows)
				{
					List<string> apiRoleNames = new List<string>();
					foreach (DefaultAdminProfiles.AdminProfileEntryRow adminProfileEntryRow in adminProfileRow.GetAdminProfileEntryRows())
					{
						apiRoleNames.Add(adminProfileEntryRow.APIRoleName);
					}
					dMSecurity.SetProfile(ref dataSetSecurity, (AdminProfileClass)adminProfileRow.Type, adminProfileRow.Name, adminProfileRow.DisplayName, adminProfileRow.bHidden, adminProfileRow.bSystem, adminProfileRow.Description, adminProfileRow.RequiredSecurityLevel, apiRoleNames);
				}
				dMSecurity.updateAdminRows(dataSetSecurity);
				Setup.ClassTrace.TraceVerbose("CheckStaticConfigurationCDS", "Location TimeZones", new object[0]);
				DMLocation dMLocation = new DMLocation(this.m_CDSDBConnection.ConnectionString(false));
				DataSetLocations dataSetLocations = new DataSetLocations();
				// Location rows are loaded completely and passed straight back to updateDataSet,
				// with no changes made in this method.
				dMLocation.fillDataSet(ref dataSetLocations, new OrderBy[0], DMLocation.SubtableNames.Complete);
				dMLocation.updateDataSet(dataSetLocations);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_Security, step++, estimated);
				this.CreateMaintenanceAccess(true);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_Security, step++, estimated);
				int defaultFeatureProfileId;
				int defaultEmptyFeatureProfileId;
				int defaultAdminProfileId;
				// Called for its side effect of repairing missing or stale default profile IDs in
				// global config; the returned IDs are not used here.
				this.GetDefaultProfileIds(out defaultFeatureProfileId, out defaultEmptyFeatureProfileId, out defaultAdminProfileId);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_Security, step++, estimated);
				this.onProgress(SStringResources.RString_CheckStaticCDS, SStringResources.RString_CheckStaticConfig_UrlRegister, step++, estimated);
				this.AddUrlAndSslCertificate();
			}
			catch (Exception e)
			{
				Setup.ClassTrace.TraceException(e, true);
				throw;
			}
		}

		/// <summary>
		/// Returns the default feature, empty feature and admin profile IDs from global config and
		/// writes back any it had to replace. Fallbacks are: an admin ID of 0 becomes the profile
		/// named "none", else 1. A feature ID that is 0 or deleted becomes "Advanced", else the
		/// first profile, else 1. An empty-profile ID that is 0 or deleted becomes "Empty", else
		/// the default feature ID. Exceptions are traced and swallowed.
		/// </summary>
		public void GetDefaultProfileIds(out int DefaultFeatureProfileID, out int DefaultEmptyFeatureProfileID, out int DefaultAdminProfileID)
		{
			// These presets are returned if the first global config read throws: feature 1, admin
			// 1, empty 0.
			DefaultFeatureProfileID = 1;
			DefaultAdminProfileID = 1;
			DefaultEmptyFeatureProfileID = 0;
			try
			{
				DMGlobalConfig dMGlobalConfig = new DMGlobalConfig(this.m_CDSDBConnection.ConnectionString(false));
				DefaultFeatureProfileID = (int)dMGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", 0);
				DefaultAdminProfileID = (int)dMGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultAdminProfile", 0);
				DefaultEmptyFeatureProfileID = (int)dMGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", 0);
				if (DefaultAdminProfileID == 0)
				{
					DMSecurity dMSecurity = new DMSecurity(this.m_CDSDBConnection.ConnectionString(false));
					DataSetSecurity dataSetSecurity = new DataSetSecurity();
					dMSecurity.fillDataSetWithAdminProfiles(ref dataSetSecurity);
					// The profile name is placed inside single quotes in a DataTable filter
					// expression.
					DataRow[] matchingProfiles = dataSetSecurity.AdminProfiles.Select("Name='" + Setup.DefaultUserAdminProfile + "'");
					if (matchingProfiles.Length == 0)
					{
						DefaultAdminProfileID = 1;
					}
					else
					{
						DefaultAdminProfileID = ((DataSetSecurity.AdminProfilesRow)matchingProfiles[0]).AdminProfileID;
					}
					dMGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultAdminProfile", DefaultAdminProfileID);
				}
				// Example: a stored feature ID 7 whose profile was deleted is reset to 0 here, so
				// the name lookup below picks a replacement and writes it back.
				if (DefaultFeatureProfileID != 0)
				{
					DMFeatureProfiles dMFeatureProfiles = new DMFeatureProfiles(this.m_CDSDBConnection);
					DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
					dMFeatureProfiles.fillDataSetByFeatureProfileID(ref dataSetFeatureProfile, DefaultFeatureProfileID, DMFeatureProfiles.SubtableNames.Profile);
					if (dataSetFeatureProfile.FeatureProfile.Count == 0)
					{
						Setup.ClassTrace.Trace("GetDefaultProfileIds", "Current Default Feature Profile does not longer exist", new object[0]);
						DefaultFeatureProfileID = 0;
					}
				}
				if (DefaultFeatureProfileID == 0)
				{
					DMFeatureProfiles dMFeatureProfiles = new DMFeatureProfiles(this.m_CDSDBConnection);
					DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
					dMFeatureProfiles.fillDataSetByFeatureProfileName(ref dataSetFeatureProfile, Setup.DefaultFeatureProfile, DMFeatureProfiles.SubtableNames.Profile);
					if (dataSetFeatureProfile.FeatureProfile.Rows.Count == 0)
					{
						dMFeatureProfiles.fillDataSetAll(ref dataSetFeatureProfile, DMFeatureProfiles.SubtableNames.Profile);
					}
					if (dataSetFeatureProfile.FeatureProfile.Rows.Count == 0)
					{
						Setup.ClassTrace.TraceWarning("GetDefaultProfileIds", "No Feature Profile found", new object[0]);
						DefaultFeatureProfileID = 1;
					}
					else
					{
						Setup.ClassTrace.Trace("GetDefaultProfileIds", "New Default FeatureProfile: {0}", new object[]
						{
							dataSetFeatureProfile.FeatureProfile[0].Name
						});
						DefaultFeatureProfileID = ((DataSetFeatureProfile.FeatureProfileRow)dataSetFeatureProfile.FeatureProfile.Rows[0]).FeatureProfileID;
					}
					dMGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", DefaultFeatureProfileID);
				}
				if (DefaultEmptyFeatureProfileID != 0)
				{
					DMFeatureProfiles dMFeatureProfiles = new DMFeatureProfiles(this.m_CDSDBConnection);
					DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
					dMFeatureProfiles.fillDataSetByFeatureProfileID(ref dataSetFeatureProfile, DefaultEmptyFeatureProfileID, DMFeatureProfiles.SubtableNames.Profile);
					if (dataSetFeatureProfile.FeatureProfile.Count == 0)
					{
						Setup.ClassTrace.Trace("GetDefaultProfileIds", "Current Empty Feature Profile does not longer exist", new object[0]);
						DefaultEmptyFeatureProfileID = 0;
					}
				}
				if (DefaultEmptyFeatureProfileID == 0)
				{
					DMFeatureProfiles dMFeatureProfiles = new DMFeatureProfiles(this.m_CDSDBConnection);
					DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
					dMFeatureProfiles.fillDataSetByFeatureProfileName(ref dataSetFeatureProfile, Setup.DefaultEmptyFeatureProfile, DMFeatureProfiles.SubtableNames.Profile);
					if (dataSetFeatureProfile.FeatureProfile.Rows.Count == 0)
					{
						// Without an "Empty" profile, the default feature profile also serves as
						// the empty one.
						DefaultEmptyFeatureProfileID = DefaultFeatureProfileID;
						Setup.ClassTrace.TraceWarning("GetDefaultProfileIds", "No Empty Feature Profile found using default feature profile", new object[0]);
					}
					else
					{
						DefaultEmptyFeatureProfileID = ((DataSetFeatureProfile.FeatureProfileRow)dataSetFeatureProfile.FeatureProfile.Rows[0]).FeatureProfileID;
						Setup.ClassTrace.Trace("GetDefaultProfileIds", "New Empty FeatureProfile: {0}", new object[]
						{
							dataSetFeatureProfile.FeatureProfile[0].Name
						});
					}
					dMGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", DefaultEmptyFeatureProfileID);
				}
			}
			catch (Exception e)
			{
				Setup.ClassTrace.TraceError("GetDefaultProfileIds failed");
				Setup.ClassTrace.TraceException(e);
			}
		}

		/// <summary>
		/// Setting this replaces the connection used by every later admin operation, without the
		/// same-instance and same-name checks the validating constructor performs.
		/// </summary>
		public SDBConnection AdminCDSConnection
		{
			get
			{
				return this.m_CDSDBConnectionAdmin;
			}
			set
			{
				this.m_CDSDBConnectionAdmin = value;
			}
		}

		/// <summary>
		/// Setting this changes which connection is secured, tested and stored by CheckDBSecurity
		/// and WriteConnectionString.
		/// </summary>
		public SDBConnection ProductionCDSConnection
		{
			get
			{
				return this.m_CDSDBConnection;
			}
			set
			{
				this.m_CDSDBConnection = value;
			}
		}

		/// <summary>
		/// Delegates the role grant to Security over the production connection.
		/// </summary>
		public void GrantRoleInstallAdministrator(IIdentity adminIdentitiy)
		{
			SqlConnection sqlConnection = new SqlConnection(this.m_CDSDBConnection.ConnectionString(false));
			Security security = new Security(this.m_CDSDBConnection.ConnectionString(false));
			security.GrantRoleInstallAdministrator(adminIdentitiy);
		}

		public void RevokeRoleInstallAdministrator()
		{
			SqlConnection sqlConnection = new SqlConnection(this.m_CDSDBConnection.ConnectionString(false));
			Security security = new Security(this.m_CDSDBConnection.ConnectionString(false));
			security.RevokeRoleInstallAdministrator();
		}

		/// <summary>
		/// Counts users through the admin connection and maps failures as described on
		/// GetUserCountResult.
		/// </summary>
		public Setup.GetUserCountResult GetUserCount(out int Count)
		{
			Setup.GetUserCountResult result = Setup.GetUserCountResult.Valid;
			try
			{
				DMUser dMUser = new DMUser(this.m_CDSDBConnectionAdmin.ConnectionString(false));
				new DataSetUser();
				Count = dMUser.GetUserCount();
				if (Count < 0)
				{
					Count = 0;
					result = Setup.GetUserCountResult.UserTableNotFound;
				}
			}
			catch
			{
				Count = 0;
				result = Setup.GetUserCountResult.DatabaseNotReachable;
			}
			return result;
		}

		/// <summary>
		/// Reads and writes Server/Licensing/ServerType in global config through the admin
		/// connection on every access; an unset value reads as 0 cast to ServerType.
		/// </summary>
		public ServerType ServerType
		{
			get
			{
				DMGlobalConfig dMGlobalConfig = new DMGlobalConfig(this.m_CDSDBConnectionAdmin.ConnectionString(false));
				return (ServerType)dMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing", "ServerType", 0);
			}
			set
			{
				DMGlobalConfig dMGlobalConfig = new DMGlobalConfig(this.m_CDSDBConnectionAdmin.ConnectionString(false));
				dMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing", "ServerType", (int)value);
			}
		}

		public void TestLicenseConnection(string host)
		{
			try
			{
				DMGlobalConfig dMGlobalConfig = new DMGlobalConfig(this.m_CDSDBConnection.ConnectionString(false));
				WSServerRegistration.ServerRegistrationFacadeClient serverRegistrationFacadeClient = null;
				bool flag = host.ToLower().Equals("local");
				if (flag)
				{
					host = "localhost";
				}
				int port = (int)dMGlobalConfig.ReadGlobalConfigItem("Server", "LicenseServer", "Port", 9095);
				NetTcpBinding netTcpBinding = new NetTcpBinding();
				// Transport security is off, and message size and reader quotas are raised to
				// Int32.MaxValue.
				netTcpBinding.MaxReceivedMessageSize = 2147483647L;
				netTcpBinding.ReaderQuotas.MaxStringContentLength = 2147483647;
				netTcpBinding.ReaderQuotas.MaxArrayLength = 2147483647;
				netTcpBinding.ReaderQuotas.MaxBytesPerRead = 2147483647;
				netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.None;
				netTcpBinding.Security.Mode = SecurityMode.None;
				netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
				string remoteAddress = "";
				remoteAddress = string.Format("net.tcp://{0}:{1}/{2}", host, port, "ConfigDataStore/CServerRegistrationFacadeImpl");
				netTcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.None;
				EndpointAddress remoteAddress2 = new EndpointAddress(new Uri(remoteAddress), new AddressHeader[0]);
				serverRegistrationFacadeClient = new WSServerRegistration.ServerRegistrationFacadeClient(netTcpBinding, remoteAddress2);
				Setup.ClassTrace.TraceVerbose("_initializeReportingProxy", "{0}: Uri:{1}", new object[]
				{
					serverRegistrationFacadeClient.GetType().Name,
					remoteAddress2.Uri.ToString()
				});
				serverRegistrationFacadeClient.ClientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Identification;
				// A client certificate with subject CN=IpPbx is looked up in the local machine's
				// personal store; if none is found the exception surfaces through the catch below.
				serverRegistrationFacadeClient.ClientCredentials.ClientCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectDistinguishedName, "CN=IpPbx");
				serverRegistrationFacadeClient.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
				serverRegistrationFacadeClient.TestConnection();
				serverRegistrationFacadeClient.Close();
			}
			catch (Exception ex)
			{
				throw SSoapException.getException(ex, Setup.ClassTrace);
			}
		}

		/// <summary>
		/// Treats any completed GetSetupModusEnabled call as proof that the service answers,
		/// whatever value it returns; any exception means not running.
		/// </summary>
		public static bool IsCDSRunning(string Host, ushort TCPPort)
		{
			Setup.ClassTrace.TraceInfo("IsCDSRunning", "({0},{1}", new object[]
			{
				Host,
				TCPPort
			});
			bool result;
			try
			{
				Config.GetSetupModusEnabled(Setup.GetIpAddress(Host), (int)TCPPort);
				result = true;
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceInfo("IsCDSRunning", "Caling GetSetupModusEnabled. Getting execption {0}:{1}", new object[]
				{
					ex.GetType().Name,
					ex.Message
				});
				if (Setup.ClassTrace.TraceSwitch.TraceVerbose)
				{
					Setup.ClassTrace.TraceException(ex, true);
				}
				result = false;
			}
			return result;
		}

		public static bool IsCDSSetupModusEnabled(string Host)
		{
			return Setup.IsCDSSetupModusEnabled(Host, (ushort)LibManager.DefaultTCPPort);
		}

		/// <summary>
		/// Returns the service's setup-mode flag, or false when the call fails for any reason, so
		/// false alone does not tell disabled from unreachable.
		/// </summary>
		public static bool IsCDSSetupModusEnabled(string Host, ushort TCPPort)
		{
			bool result = false;
			try
			{
				result = Config.GetSetupModusEnabled(Setup.GetIpAddress(Host), (int)TCPPort);
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceInfo("IsCDSSetupModusEnabled", "Caling GetSetupModusEnabled. Getting execption {0}: {1}", new object[]
				{
					ex.GetType().Name,
					ex.Message
				});
				if (Setup.ClassTrace.TraceSwitch.TraceVerbose)
				{
					Setup.ClassTrace.TraceException(TraceLevel.Verbose, ex, true);
				}
				result = false;
			}
			Setup.ClassTrace.TraceInfo(SWConfigDataSharedLib.Tracing.STrace.GetCurrentMethodName(), "Setup Modus on ({0},{1}) enabled: {2}", new object[]
			{
				Host,
				TCPPort,
				result
			});
			return result;
		}

		/// <summary>
		/// Turns AUTO_CLOSE and AUTO_SHRINK off on the configured database; failures are only
		/// traced.
		/// </summary>
		public void SetDefaultDBOptions()
		{
			try
			{
				this.m_CDSDBConnectionAdmin.SetDatabaseOption("AUTO_CLOSE", false);
				this.m_CDSDBConnectionAdmin.SetDatabaseOption("AUTO_SHRINK", false);
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("SetDefaultDBOptions", "Setting of datbase options failed with: {0}", new object[]
				{
					ex.Message
				});
			}
		}

		private static string GetIpAddress(string host)
		{
			string result;
			if (string.IsNullOrEmpty(host) || host.ToLower().Equals("localhost") || host.ToLower().Equals("local") || host.ToLower().Equals("loopback"))
			{
				result = "127.0.0.1";
			}
			else
			{
				IPAddress iPAddress;
				if (!IPAddress.TryParse(host, out iPAddress))
				{
					IPAddress[] hostAddresses = Dns.GetHostAddresses(host);
					if (hostAddresses.Length == 0)
					{
						throw new SSystemException("DNS resolution of reporting service failed");
					}
					result = hostAddresses[0].ToString();
				}
				else
				{
					result = host;
				}
			}
			return result;
		}

		public FileDataManagerConfig GetFileDatamanagerConfig()
		{
			return new FileDataManagerConfig();
		}

		public event Setup.CheckDataLocationOffAllFilesProgress checkDataLocationOffAllFilesProgress;

		private void OnCheckDataLocationOffAllFilesProgress(Setup.CheckDataLocationOffAllFilesProgressArgs args)
		{
			if (this.checkDataLocationOffAllFilesProgress != null)
			{
				this.checkDataLocationOffAllFilesProgress(this, args);
			}
		}

		/// <summary>
		/// Walks every file row and sets its data location by whether FileDataManager handles its
		/// category: handled categories go to Database, others to File. A handled file stored as 2,
		/// or an unhandled one stored as 1, is passed its stored value. A failing file is traced,
		/// adds a line to messages and makes the result false, but the loop continues.
		/// </summary>
		public bool CheckDataLocationOffAllFiles(bool bCheckUnchangedFiles, out string messages)
		{
			bool result = true;
			StringBuilder stringBuilder = new StringBuilder();
			DataSetFiles dataSetFiles = new DataSetFiles();
			DMFiles dMFiles = new DMFiles(this.ProductionCDSConnection);
			// Loads the data manager configuration before IsResponsibleForCategory is asked below.
			FileDataManager.LoadFileDataManagerConfig();
			// Guid.Empty is passed as the file filter, and the progress total is the number of
			// rows returned.
			dMFiles.fillDataSetWithFile(ref dataSetFiles, Guid.Empty, IsolationLevel.ReadCommitted);
			Setup.CheckDataLocationOffAllFilesProgressArgs checkDataLocationOffAllFilesProgressArgs = new Setup.CheckDataLocationOffAllFilesProgressArgs(dataSetFiles.Files.Rows.Count);
			foreach (DataSetFiles.FilesRow filesRow in dataSetFiles.Files.Rows)
			{
				try
				{
					checkDataLocationOffAllFilesProgressArgs.LastFile = filesRow.Name;
					// Counted before the work, so failed files are included; the event is raised
					// only after a successful update.
					checkDataLocationOffAllFilesProgressArgs.FilesChecked++;
					if (FileDataManager.IsResponsibleForCategory(filesRow.Category) && filesRow.FileDataLocation != 2)
					{
						dMFiles.SetDataLocation(filesRow.FileID, FileDataLocation.Database, bCheckUnchangedFiles);
						checkDataLocationOffAllFilesProgressArgs.LastAction = SResourceManager.Localize(SStringResources.RString_CheckStaticCDS_DataLocDatabase);
					}
					else
					{
						if (!FileDataManager.IsResponsibleForCategory(filesRow.Category) && filesRow.FileDataLocation != 1)
						{
							dMFiles.SetDataLocation(filesRow.FileID, FileDataLocation.File, bCheckUnchangedFiles);
							checkDataLocationOffAllFilesProgressArgs.LastAction = SResourceManager.Localize(SStringResources.RString_CheckStaticCDS_DataLocFile);
						}
						else
						{
							dMFiles.SetDataLocation(filesRow.FileID, (FileDataLocation)filesRow.FileDataLocation, bCheckUnchangedFiles);
							checkDataLocationOffAllFilesProgressArgs.LastAction = SResourceManager.Localize(SStringResources.RString_CheckStaticCDS_DataLocUnchanged);
						}
					}
					this.OnCheckDataLocationOffAllFilesProgress(checkDataLocationOffAllFilesProgressArgs);
				}
				catch (Exception e)
				{
					Setup.ClassTrace.TraceError("CheckDataLocationOffAllFiles", "File {0}.dat, {1} failed", new object[]
					{
						filesRow.FileDataID,
						filesRow.Name
					});
					Setup.ClassTrace.TraceException(e, true);
					result = false;
					stringBuilder.AppendLine(string.Format("File {0}.dat, {1} failed with {2}", filesRow.FileDataID, filesRow.Name, e.Message));
				}
			}
			messages = stringBuilder.ToString();
			return result;
		}

		/// <summary>
		/// Adds a file through the admin connection with a 60-second command timeout; the returned
		/// ID and timestamp are discarded.
		/// </summary>
		public void AddFileEx(string Name, FileScope Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, bool bCompressed, string Culture, string SourceFileName, bool Overwrite)
		{
			Guid guid;
			DateTime dateTime;
			DMFiles dMFiles = new DMFiles(this.AdminCDSConnection);
			dMFiles.SetCommandTimeout(60);
			dMFiles.AddFileEx(Name, (int)Scope, Category, UserID, bHidden, bPrivate, Description, bSystem, bReadOnly, bCompressed, Culture, SourceFileName, Overwrite, out guid, out dateTime);
		}

		/// <summary>
		/// Same as the overload above, with a command timeout chosen by the caller.
		/// </summary>
		public void AddFileEx(string Name, FileScope Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, bool bCompressed, string Culture, string SourceFileName, bool Overwrite, int SqlCommandTimeout)
		{
			Guid guid;
			DateTime dateTime;
			DMFiles dMFiles = new DMFiles(this.AdminCDSConnection);
			dMFiles.SetCommandTimeout(SqlCommandTimeout);
			dMFiles.AddFileEx(Name, (int)Scope, Category, UserID, bHidden, bPrivate, Description, bSystem, bReadOnly, bCompressed, Culture, SourceFileName, Overwrite, out guid, out dateTime);
		}

		/// <summary>
		/// Passes user ID 0, whereas DeleteAllSystemFilesForUser passes the given ID; in both,
		/// errors are traced and rethrown.
		/// </summary>
		public void DeleteAllSystemFiles()
		{
			try
			{
				DMFiles dMFiles = new DMFiles(this.AdminCDSConnection);
				dMFiles.DeleteAllSystemFiles(0);
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("DeleteAllSystemFiles", "Failed {0}", new object[]
				{
					ex.Message
				});
				throw;
			}
		}

		public void DeleteAllSystemFilesForUser(int UserID)
		{
			try
			{
				DMFiles dMFiles = new DMFiles(this.AdminCDSConnection);
				dMFiles.DeleteAllSystemFiles(UserID);
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("DeleteAllSystemFiles", "Failed {0}", new object[]
				{
					ex.Message
				});
				throw;
			}
		}

		/// <summary>
		/// Deletes every file-data ID reported as abandoned, one at a time, through a DMFiles built
		/// without this instance's connections. The first failure stops the loop and is only
		/// traced, so the remaining IDs stay for a later run.
		/// </summary>
		public void RemoveAbandonedFileData()
		{
			try
			{
				DMFiles dMFiles = new DMFiles();
				Guid[] abandonedFileDataIds = dMFiles.GetAbandonedFileDataIds();
				for (int i = 0; i < abandonedFileDataIds.Length; i++)
				{
					Guid fileDataID = abandonedFileDataIds[i];
					Setup.ClassTrace.TraceInfo("RemoveAbandonedFileData", "Abandoned FileData {0} will be removed", new object[]
					{
						fileDataID
					});
					int removedCount = dMFiles.DeleteFileData(fileDataID);
					Setup.ClassTrace.TraceVerbose("RemoveAbandonedFileData", "Abandoned FileData removed={0}", new object[]
					{
						removedCount
					});
				}
			}
			catch (Exception ex)
			{
				Setup.ClassTrace.TraceError("RemoveAbandonedFileData", "Failed with {0}", new object[]
				{
					ex.Message
				});
				if (Setup.ClassTrace.TraceSwitch.TraceVerbose)
				{
					Setup.ClassTrace.TraceException(ex, true);
				}
			}
		}

		/// <summary>
		/// Removes an existing URL reservation for baseUrl and port in both variants selected by
		/// the boolean flag. A failed delete is traced together with its answer text and does not
		/// throw.
		/// </summary>
		private static void CleanUp(string baseUrl, int port)
		{
			string answer;
			if (HttpConfig.IsUrlRegistered(true, baseUrl, port, out answer))
			{
				if (!HttpConfig.UrlDeleteRegisteration(true, baseUrl, port, out answer))
				{
					Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "delete urlacl failed:", new object[0]);
					STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
				}
			}
			if (HttpConfig.IsUrlRegistered(false, baseUrl, port, out answer))
			{
				if (!HttpConfig.UrlDeleteRegisteration(false, baseUrl, port, out answer))
				{
					Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "delete urlacl failed:", new object[0]);
					STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
				}
			}
		}

		/// <summary>
		/// Clears URL reservations for "cirrus" and "ippbx" on ports 9100 and 9101, registers
		/// "ippbx" on both ports, then ensures each port has an SSL certificate binding. Every
		/// stage has its own try block, so a failure is traced, the next stage still runs and
		/// nothing is rethrown.
		/// </summary>
		public void AddUrlAndSslCertificate()
		{
			// Declared outside both retry loops, so one generated certificate serves 9100 and
			// 9101; it is reset to null only when a binding with it fails.
			X509Certificate2 cert = null;
			string answer = string.Empty;
			try
			{
				Setup.CleanUp("cirrus", 9100);
				Setup.CleanUp("cirrus", 9101);
				Setup.CleanUp("ippbx", 9100);
				Setup.CleanUp("ippbx", 9101);
			}
			catch (Exception e)
			{
				Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "CleanUp Failes", new object[0]);
				Setup.ClassTrace.TraceException(e, true);
			}
			try
			{
				if (!HttpConfig.UrlRegister(true, "ippbx", 9100, out answer))
				{
					Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl for 9100 failed:", new object[0]);
					STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
				}
				else
				{
					Setup.ClassTrace.Trace("AddUrlAndSslCertificate", "add urlacl for 9100:", new object[0]);
					STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
				}
			}
			catch (Exception e)
			{
				Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl 9100 failed", new object[0]);
				Setup.ClassTrace.TraceException(e, true);
			}
			try
			{
				if (!HttpConfig.UrlRegister(true, "ippbx", 9101, out answer))
				{
					Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl for 9101 failed:", new object[0]);
					STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
				}
				else
				{
					Setup.ClassTrace.Trace("AddUrlAndSslCertificate", "add urlacl for 9101:", new object[0]);
					STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
				}
			}
			catch (Exception e)
			{
				Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add urlacl 9101 failed", new object[0]);
				Setup.ClassTrace.TraceException(e, true);
			}
			// Up to four attempts are made to bind a certificate to port 9100: previousAttempt
			// holds the count before it is raised, and the loop continues while it is below 3 and
			// no binding exists.
			int attempt = 0;
			int previousAttempt;
			bool port9100Bound = false;
			do
			{
				try
				{
					Guid applicationId;
					X509Certificate2 sslCertificate = HttpConfig.GetSslCertificate(9100, out applicationId, out answer);
					if (sslCertificate != null)
					{
						Setup.ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} is already bound to 9100. Valid until {1}", new object[]
						{
							sslCertificate.Subject,
							sslCertificate.NotAfter
						});
						port9100Bound = true;
					}
					else
					{
						// With no certificate bound, any leftover binding entry is deleted first.
						// answer is then cleared, so on failure the log shows only the text from
						// the binding attempt.
						HttpConfig.DeleteSslCertificate(9100, out answer);
						answer = string.Empty;
						if (cert == null)
						{
							// The certificate subject uses the machine's DNS host name, or the
							// localized client string if that lookup throws.
							string hostName = string.Empty;
							try
							{
								IPHostEntry hostEntry = Dns.GetHostEntry(Environment.MachineName);
								hostName = hostEntry.HostName;
							}
							catch (Exception e)
							{
								Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "Cannot get FQDN of this machine: {0}", new object[]
								{
									e.Message
								});
								hostName = SResourceManager.Localize(SStringResources.RString_Client);
							}
							X509CertGenerator x509CertGenerator = new X509CertGenerator();
							x509CertGenerator.SetDistinguishedNames(hostName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
							// A new root certificate with an exportable, persisted machine key is
							// added to the local machine's personal store before binding, because
							// the binding refers to it by thumbprint.
							cert = x509CertGenerator.CreateRootCert(X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
							X509Store x509Store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
							x509Store.Open(OpenFlags.MaxAllowed);
							x509Store.Add(cert);
							x509Store.Close();
						}
						if (cert != null)
						{
							// Each binding gets a new GUID as application ID. If binding fails,
							// the certificate is removed from the store and cleared, so the next
							// attempt generates a fresh one.
							if (!HttpConfig.SetSslCertificate(9100, Guid.NewGuid(), cert.Thumbprint, out answer))
							{
								X509Store x509Store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
								x509Store.Open(OpenFlags.MaxAllowed);
								x509Store.Remove(cert);
								x509Store.Close();
								cert = null;
							}
							else
							{
								port9100Bound = true;
								Setup.ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} newly bound to 9100. Valid until {1}", new object[]
								{
									cert.Subject,
									cert.NotAfter
								});
							}
						}
					}
				}
				catch (Exception e)
				{
					Setup.ClassTrace.TraceException(e, true);
				}
				previousAttempt = attempt;
				attempt = previousAttempt + 1;
			}
			while (previousAttempt < 3 && !port9100Bound);
			if (!port9100Bound)
			{
				Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert for 9100 failed", new object[0]);
				STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
			}
			// The attempt counter restarts for port 9101, and the second loop repeats the same
			// steps with the same limit.
			attempt = 0;
			bool port9101Bound = false;
			do
			{
				try
				{
					Guid applicationId;
					X509Certificate2 sslCertificate = HttpConfig.GetSslCertificate(9101, out applicationId, out answer);
					if (sslCertificate != null)
					{
						Setup.ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} is already bound to 9101. Valid until {1}", new object[]
						{
							sslCertificate.Subject,
							sslCertificate.NotAfter
						});
						port9101Bound = true;
					}
					else
					{
						HttpConfig.DeleteSslCertificate(9101, out answer);
						answer = string.Empty;
						if (cert == null)
						{
							string hostName = string.Empty;
							try
							{
								IPHostEntry hostEntry = Dns.GetHostEntry(Environment.MachineName);
								hostName = hostEntry.HostName;
							}
							catch (Exception e)
							{
								Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "Cannot get FQDN of this machine: {0}", new object[]
								{
									e.Message
								});
								hostName = SResourceManager.Localize(SStringResources.RString_Client);
							}
							X509CertGenerator x509CertGenerator = new X509CertGenerator();
							x509CertGenerator.SetDistinguishedNames(hostName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
							cert = x509CertGenerator.CreateRootCert(X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
							X509Store x509Store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
							x509Store.Open(OpenFlags.MaxAllowed);
							x509Store.Add(cert);
							x509Store.Close();
						}
						if (cert != null)
						{
							if (!HttpConfig.SetSslCertificate(9101, Guid.NewGuid(), cert.Thumbprint, out answer))
							{
								X509Store x509Store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
								x509Store.Open(OpenFlags.MaxAllowed);
								x509Store.Remove(cert);
								x509Store.Close();
								cert = null;
							}
							else
							{
								Setup.ClassTrace.Trace("AddUrlAndSslCertificate", "Cert {0} newly bound to 9101. Valid until {1}", new object[]
								{
									cert.Subject,
									cert.NotAfter
								});
								port9101Bound = true;
							}
						}
					}
				}
				catch (Exception e)
				{
					Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert 9101 failed", new object[0]);
					Setup.ClassTrace.TraceException(e, true);
				}
				previousAttempt = attempt;
				attempt = previousAttempt + 1;
			}
			while (previousAttempt < 3 && !port9101Bound);
			if (!port9101Bound)
			{
				Setup.ClassTrace.TraceError("AddUrlAndSslCertificate", "add ssl cert for 9101 failed", new object[0]);
				STrace.WriteBlock(Setup.ClassTrace, TraceLevel.Error, answer);
			}
		}

		/// <summary>
		/// Blocks an update while the database takes part in merge replication. A publisher gets an
		/// osql command that disables merge publishing on its database. A subscriber gets one that
		/// cleans up its subscription to publication ippbx_merge_publ. The command travels inside
		/// the SBaseException for an operator to run.
		/// </summary>
		public void CheckDBReplicationForUpdate()
		{
			string distributerInstance;
			string distributerDB;
			string subscriberInstance;
			string subscriberDB;
			Setup.ReplicationType replicationInfo = this.GetReplicationInfo(out distributerInstance, out distributerDB, out subscriberInstance, out subscriberDB);
			if (replicationInfo != Setup.ReplicationType.None)
			{
				if (replicationInfo == Setup.ReplicationType.Publication)
				{
					// For instance SRV1\INST with database Pbx gives: osql -S SRV1\INST -E -Q
					// "EXEC sp_replicationdboption 'Pbx', 'merge publish', false".
					string removeReplicationCommand = string.Format("osql -S {0} -E -Q \"EXEC sp_replicationdboption '{1}', 'merge publish', false\"", distributerInstance, distributerDB);
					throw new SBaseException(SMessageResources.MString_UpdateFromOlderVersion_PublisherDetected, new object[]
					{
						removeReplicationCommand
					});
				}
				if (replicationInfo == Setup.ReplicationType.Subscriber)
				{
					string removeReplicationCommand = string.Format("osql -S {0} -E -d {1} -Q \"EXEC sp_mergesubscription_cleanup '{2}', '{3}', 'ippbx_merge_publ'\"", new object[]
					{
						subscriberInstance,
						subscriberDB,
						distributerInstance,
						distributerDB
					});
					throw new SBaseException(SMessageResources.MString_UpdateFromOlderVersion_SubscriberDetected, new object[]
					{
						removeReplicationCommand
					});
				}
			}
		}

		/// <summary>
		/// Queries three replication procedures over one admin connection, each in its own try
		/// block, so a missing procedure or permission error keeps the earlier findings. Rows from
		/// sp_helpmergepublication mark a publisher with itself as distributer. Rows from
		/// sp_MSenumsubscriptions mark a subscriber and take names from the first row.
		/// sp_helpmergesubscription then overrides the publisher and subscriber names. A
		/// SqlException that escapes, such as from Open, is wrapped in UserDbException.
		/// </summary>
		public Setup.ReplicationType GetReplicationInfo(out string DistributerInstance, out string DistributerDB, out string SubscriberInstance, out string SubscriberDB)
		{
			SqlConnection sqlConnection = new SqlConnection(this.AdminCDSConnection.ConnectionString(false, false));
			Setup.ReplicationType replicationType = Setup.ReplicationType.None;
			SqlCommand mergePublicationCommand = new SqlCommand();
			mergePublicationCommand.Connection = sqlConnection;
			mergePublicationCommand.CommandType = CommandType.StoredProcedure;
			mergePublicationCommand.CommandText = "sp_helpmergepublication";
			SqlCommand enumSubscriptionsCommand = new SqlCommand();
			enumSubscriptionsCommand.Connection = sqlConnection;
			enumSubscriptionsCommand.CommandType = CommandType.StoredProcedure;
			enumSubscriptionsCommand.CommandText = "sp_MSenumsubscriptions";
			SqlCommand mergeSubscriptionCommand = new SqlCommand();
			mergeSubscriptionCommand.Connection = sqlConnection;
			mergeSubscriptionCommand.CommandType = CommandType.StoredProcedure;
			mergeSubscriptionCommand.CommandText = "sp_helpmergesubscription";
			SubscriberInstance = string.Empty;
			SubscriberDB = string.Empty;
			DistributerInstance = string.Empty;
			DistributerDB = string.Empty;
			Setup.ReplicationType result;
			try
			{
				sqlConnection.Open();
				try
				{
					try
					{
						SqlDataReader sqlDataReader = mergePublicationCommand.ExecuteReader(CommandBehavior.Default);
						if (sqlDataReader.HasRows)
						{
							replicationType |= Setup.ReplicationType.Publication;
							DistributerInstance = this.AdminCDSConnection.DBInstance;
							DistributerDB = this.AdminCDSConnection.DBName;
							// A leading "." for the local server is replaced by the machine name,
							// so ".\INST" on machine SRV1 is reported as "SRV1\INST".
							if (DistributerInstance.StartsWith("."))
							{
								DistributerInstance = Environment.MachineName + DistributerInstance.Substring(1);
							}
							SubscriberInstance = "";
							SubscriberDB = "";
						}
						sqlDataReader.Close();
					}
					catch
					{
					}
					try
					{
						SqlDataReader sqlDataReader = enumSubscriptionsCommand.ExecuteReader(CommandBehavior.Default);
						if (sqlDataReader.HasRows)
						{
							replicationType |= Setup.ReplicationType.Subscriber;
							sqlDataReader.Read();
							SubscriberInstance = this.AdminCDSConnection.DBInstance;
							if (SubscriberInstance.StartsWith("."))
							{
								SubscriberInstance = Environment.MachineName + SubscriberInstance.Substring(1);
							}
							SubscriberDB = sqlDataReader.GetString(sqlDataReader.GetOrdinal("subscriber_db"));
							DistributerInstance = sqlDataReader.GetString(sqlDataReader.GetOrdinal("publisher"));
							DistributerDB = sqlDataReader.GetString(sqlDataReader.GetOrdinal("publisher_db"));
						}
						sqlDataReader.Close();
					}
					catch
					{
					}
					if (((int)replicationType | 1) > 0)
					{
						try
						{
							SqlDataReader sqlDataReader = mergeSubscriptionCommand.ExecuteReader(CommandBehavior.Default);
							if (sqlDataReader.HasRows)
							{
								sqlDataReader.Read();
								DistributerInstance = sqlDataReader.GetString(sqlDataReader.GetOrdinal("publisher"));
								SubscriberInstance = sqlDataReader.GetString(sqlDataReader.GetOrdinal("subscriber"));
								SubscriberDB = sqlDataReader.GetString(sqlDataReader.GetOrdinal("subscriber_db"));
							}
							sqlDataReader.Close();
						}
						catch
						{
						}
					}
				}
				finally
				{
					sqlConnection.Close();
				}
				result = replicationType;
			}
			catch (SqlException innerException)
			{
				throw new UserDbException(innerException);
			}
			return result;
		}

		public static string CurrentUserName
		{
			get
			{
				string result;
				try
				{
					result = string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);
				}
				catch
				{
					result = string.Format("{0}\\{1}", Environment.MachineName, Environment.UserName);
				}
				return result;
			}
		}

		/// <summary>
		/// Copies per-user settings out of each user's stored blob into separate tables. Every blob
		/// is first loaded into a dictionary keyed by user ID, and then eleven import passes run
		/// over the same blobs, one kind of data each. A user with a null or empty blob is skipped
		/// by every import pass.
		/// </summary>
		public int MirgrateAllNameKeyLists()
		{
			int usersDone = 0;
			DMClientUserData dMClientUserData = new DMClientUserData(this.m_CDSDBConnection.ConnectionString(false));
			DMUser dMUser = new DMUser(this.m_CDSDBConnection.ConnectionString(false));
			// The user number list is read once and used only by the name-key import.
			DMClientUserData.UserNumbers userNumberList = dMClientUserData.GetUserNumberList();
			List<int> allUserIDsForMigratingBlob = dMClientUserData.GetAllUserIDsForMigratingBlob();
			// A repeated user ID overwrites its dictionary entry, so the duplicate keeps the last
			// blob read while each pass still visits it twice.
			Dictionary<int, byte[]> blobsByUserID = new Dictionary<int, byte[]>(allUserIDsForMigratingBlob.Count);
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_GetBlobUserData, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				blobsByUserID[userID] = dMUser.getUserData(userID);
				usersDone = checked(usersDone + 1);
			}
			// usersDone counts only users with a non-empty blob and restarts at 0 for each pass,
			// so the return value is the count from the final callback pass: three users, one with
			// a null blob, return 2. Because it does not advance on empty blobs, the progress
			// value can repeat within a pass.
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateGenericList, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportGenericListFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} GenericList", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateNameKey, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportNameKeyListFromBlob(userID, blob, userNumberList))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} NameKeys", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateLineKey, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportLineKeyListFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} LineKeys", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateHotKeys, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportHotKeyListFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} HotKeys", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_PhoneSettings, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportPhoneSettingsFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} PhoneSettings", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateUrlKeys, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImporUrlKeyListFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} UrlKeys", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateRedirectionHistory, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportRedirectionHistoryFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} RedirectionHistory", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateRingtones, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportRingingSettingsFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} RingingSounds", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateSpecialRelations, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportSpecialRealtionsFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} SpecialRelations", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateTabs, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportTabsFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} Tabs", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			usersDone = 0;
			foreach (int userID in allUserIDsForMigratingBlob)
			{
				this.onProgress(SStringResources.RString_MigrateUserData, SStringResources.RString_MigrateCallbacks, checked(usersDone + 1), allUserIDsForMigratingBlob.Count);
				byte[] blob = blobsByUserID[userID];
				if (blob != null && blob.Length > 0)
				{
					if (dMClientUserData.ImportCallbackOnBusyItemsFromBlob(userID, blob))
					{
						Setup.ClassTrace.Trace("MirgrateAllNameKeyLists", "UserID: {0} Callbacks", new object[]
						{
							userID
						});
					}
					usersDone = checked(usersDone + 1);
				}
			}
			return usersDone;
		}

		public event Setup.OnProgressEventHandler OnProgress;

		/// <summary>
		/// Builds a ProgressEvent only when OnProgress has subscribers, passing Current and
		/// Estimated in the constructor's reversed order.
		/// </summary>
		internal void onProgress(SStringResources maincategory, SStringResources subcategory, int Current, int Estimated)
		{
			if (this.OnProgress != null)
			{
				this.OnProgress(this, new Setup.ProgressEvent(maincategory, subcategory, Estimated, Current));
			}
		}
	}
}
