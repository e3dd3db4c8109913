/*
 * Configures SQL Server merge replication by running the replication system stored procedures
 * through short-lived data contexts. Connect builds the shared m_Connection. Every other public
 * method takes its connection string and database name from that connection, so Connect must
 * succeed first. GetDistributionWorkingDir calls Connect itself against "master" and so replaces
 * that shared connection for all later calls. Each operation returns a bool and, on failure,
 * leaves a description in m_sError for GetErrorText. Several steps first look up what already
 * exists (distributor, distribution publisher, publication, article, subscription) and create only
 * what is missing, so repeating them reports success without duplicating objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Linq;

using System.Diagnostics;

using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Config;

namespace IfbSetup
{
    /// <summary>
    /// The class keeps state between calls: one connection and the text of the last error. Use one
    /// instance for one sequence of calls rather than sharing it across concurrent work.
    /// </summary>
    class DBConfigSQL
    {
        /// <summary>
        /// The trace switch is created with a default value of "3", which TraceSwitch reads as
        /// TraceLevel.Info. Trace and TraceInfo calls below are therefore emitted unless the switch
        /// is configured otherwise.
        /// </summary>
        static STraceInfo ClassTrace = new STraceInfo(new TraceSwitch("DBConfig", "DBConfig", "3"), typeof(DBConfigSQL), true);

        /// <summary>
        /// Stays null until Connect runs. Every method except Connect and Stop dereferences it
        /// inside its try block, so a call made before Connect ends in the catch path and returns
        /// false.
        /// </summary>
        SDBConnection m_Connection = null;

        /// <summary>
        /// Holds the error text of the latest failing call. Most methods clear it on entry, so read
        /// it right after a call returns false.
        /// </summary>
        string m_sError = "";
        /// <summary>
        /// Returns whatever the most recent method left behind: a message, a full exception dump
        /// with context lines appended, or the literal "Stop".
        /// </summary>
        public string GetErrorText()
        {
            return m_sError;
        }

        /// <summary>
        /// Replaces any earlier connection even when the new one fails to test. A failed Connect
        /// therefore leaves m_Connection pointing at the untested server rather than the previous
        /// one. Windows integrated security is forced; no login or password is taken.
        /// </summary>
        public bool Connect(string serverName, string dbname)
        {
            bool bRet = false;
            m_sError = "";

            try
            {
                ClassTrace.Trace("Connect", "({0})", new object[] { serverName });

                m_Connection = new SDBConnection(serverName, dbname);
                m_Connection.IntegratedSecurity = true;

                // TestConnection writes its failure text straight into m_sError through the out
                // parameter. The caller sees that text without any prefix added here.
                if (m_Connection.TestConnection(true, out m_sError) == false)
                {
                    ClassTrace.TraceError("Connect", "Failed {0}", m_sError);
                    return bRet;
                }

                ClassTrace.TraceInfo("Connect", "Done");

                bRet = true;
            }
            catch (Exception exc)
            {
                // The full exception text, including the stack trace, is kept for the caller, and
                // the server name is appended so the failing target is visible. Only the short
                // message goes to the trace.
                m_sError = exc.ToString() + "\r\na_ServerName=" + serverName;
                ClassTrace.TraceError("Connect", "Failed {0}", exc.Message);
            }

            return bRet;
        }

        /// <summary>
        /// Switches the "merge publish" option on for the database named by the current connection.
        /// The a_sDistributionDb argument appears only in the trace line and does not choose the
        /// target database.
        /// </summary>
        public bool EnableMergeReplication(string a_sDistributionDb)
        {
            bool bRet = false;
            m_sError = "";

            ClassTrace.Trace("EnableMergeReplication", "({0})", new object[] { a_sDistributionDb });

            try
            {
                // The first two flags of ConnectionString differ from most other methods here,
                // which pass (false, false). Keep them as they are when touching this call.
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, true)))
                {
                    int result = 0;

                    // The {0}..{2} markers are filled from the trailing arguments by
                    // ExecuteCommand. The database name and option values are not concatenated
                    // into the SQL text.
                    result = dc.ExecuteCommand("exec sp_replicationdboption  @dbname={0},  @optname={1},  @value={2} ", m_Connection.DBName, "merge publish", "true");

                    // Only a returned count of exactly 1 is treated as failure here. Any other
                    // value, including 0, counts as success.
                    if (result == 1)
                    {
                        m_sError = "sp_replicationdboption FAILED";
                        return bRet;
                    }                    
                }
                bRet = true;
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString() + "\r\na_sDbName=" + m_Connection.DBName;
                ClassTrace.TraceError("EnableMergeReplication", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }

            return bRet;
        }

        /// <summary>
        /// Makes the current server its own distributor when sp_get_distributor reports none
        /// installed. It still returns true when the query yields no row, and nothing is executed
        /// in that case.
        /// </summary>
        public bool CreateDistributor()
        {
            bool bRet = false;

            ClassTrace.Trace("CreateDistributor", "()");

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, true)))
                {
                    // FirstOrDefault takes only the first row of the procedure result and gives
                    // null when there are no rows, which the next check relies on.
                    DistributerResult dr = (from d in dc.ExecuteQuery<DistributerResult>("exec sp_get_distributor") select d).FirstOrDefault();
                    if (dr != null)
                    {
                        ClassTrace.Trace("CreateDistributor", "intalled={0}, distribution server={1}, distribution db installed={2}, is distribution publisher={3}, has remote distribution publisher={4}",
                            dr.installed, dr.distribution_server, dr.distribution_db_installed, dr.is_distribution_publisher, dr.has_remote_distribution_publisher);

                        // Passing @@SERVERNAME registers the local instance as distributor. No
                        // remote distributor name can be supplied through this method.
                        if (dr.installed == false)						
							dc.ExecuteCommand("exec sp_adddistributor @distributor=@@SERVERNAME");                        
                    }                    
                    // Success is reported whether the distributor was added or was already
                    // present. Callers cannot tell the two cases apart from the return value.
                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString();
                ClassTrace.TraceError("CreateDistributor", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Creates the distribution database under the given name only when sp_get_distributor says
        /// none is installed yet. If one already exists, the name is not compared and nothing
        /// changes.
        /// </summary>
        public bool CreateDistributionDB(string a_sDistributionDB)
        {
            bool bRet = false;

            ClassTrace.Trace("CreateDistributionDB", "{0}", a_sDistributionDB);

            try
            {
                // Uses the (false, false) connection-string flags, the same as the later
                // publication and article steps.
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    DistributerResult dr = (from d in dc.ExecuteQuery<DistributerResult>("exec sp_get_distributor") select d).FirstOrDefault();
                    ClassTrace.Trace("CreateDistributionDB", "intalled={0}, distribution server={1}, distribution db installed={2}, is distribution publisher={3}, has remote distribution publisher={4}",
                        dr.installed, dr.distribution_server, dr.distribution_db_installed, dr.is_distribution_publisher, dr.has_remote_distribution_publisher);

                    // A null result or an already installed distribution database both skip
                    // creation and still lead to a true return.
                    if (dr != null)
						if (dr.distribution_db_installed == false)
							dc.ExecuteCommand("exec sp_adddistributiondb @database={0}, @security_mode = 1", a_sDistributionDB);

                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString();
                ClassTrace.TraceError("CreateDistributionDB", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Ensures the local server is registered as a publisher at the distributor with the
        /// requested working directory. An existing registration is reused and only its working
        /// directory is updated. Otherwise a new registration is added with integrated security
        /// mode 1.
        /// </summary>
        public bool AddDistributionPublisher(string a_sDistributionDB, string a_sDistributionWorkingDir)
        {
            bool bRet = false;
            ClassTrace.Trace("AddDistributionPublisher", "{0},{1}", a_sDistributionDB, a_sDistributionWorkingDir);
            m_sError = "";

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    DistributionPublisherResult dp = null;
                    // A failing lookup is traced and swallowed on purpose. dp stays null, and the
                    // method goes on to add the publisher as if none were registered.
                    try
                    {
						dp = (from d in dc.ExecuteQuery<DistributionPublisherResult>("exec sp_helpdistpublisher @publisher=@@SERVERNAME ") select d).FirstOrDefault();
					}
                    catch (Exception exc)
                    {
                        ClassTrace.Trace("AddDistributionPublisher", "Publisher not found. Exception Message: {0}", exc.Message);
                    }

                    // Once an existing publisher is found, the method returns from this branch and
                    // never reaches sp_adddistpublisher. The a_sDistributionDB argument is then
                    // ignored.
                    if (dp != null)
                    {
                        ClassTrace.Trace("AddDistributionPublisher", "Found: name={0}, working_directory={1}, publisher_data_source={2}, trusted={3}", 
												dp.name, dp.working_directory, dp.publisher_data_source, dp.trusted);
                        // The comparison is ordinal and case-sensitive, so "C:\ReplData" and
                        // "c:\repldata" count as different. In that case sp_changedistpublisher is
                        // called.
                        if (dp.working_directory.Equals(a_sDistributionWorkingDir) == false)
                        {
                            int retValue = 0;
                            ClassTrace.Trace("AddDistributionPublisher", "Update Working Directory from {0} to {1}", dp.working_directory, a_sDistributionWorkingDir);                            
                            retValue = dc.ExecuteCommand("exec sp_changedistpublisher   @publisher={0},  @property='working_directory',  @value={1}", dp.name, a_sDistributionWorkingDir);
                            // Any positive count from the change command is treated as failure,
                            // with a fixed message and no exception text.
                            if (retValue > 0)
                            {
                                m_sError = "Working Directory could not be set.";
                                return bRet;
                            }
                        }
                        bRet = true;
                        return bRet;
                    }

                    ClassTrace.Trace("AddDistributionPublisher", "sPublisher=@@SERVERNAME");

                    // Reached only when no publisher row was found or the lookup threw. It
                    // registers @@SERVERNAME against the supplied distribution database and
                    // working directory.
                    dc.ExecuteCommand("exec sp_adddistpublisher  @publisher=@@SERVERNAME,  @distribution_db={0},  @security_mode=1,  @working_directory={1}", a_sDistributionDB, a_sDistributionWorkingDir);

                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString();
                ClassTrace.TraceError("AddDistributionPublisher", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Creates a merge publication with the given name unless sp_helpmergepublication already
        /// returns a row for it. An existing publication returns true straight away without
        /// comparing any of its settings.
        /// </summary>
        public bool AddMergePublication(string a_sPublication)
        {
            bool bRet = false;
            m_sError = "";
            Guid? nullGuid = Guid.Empty;

            ClassTrace.Trace("AddMergePublication", "{0}", new object[] { a_sPublication });

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    // The lookup is not wrapped in its own try. If the procedure throws because
                    // the publication does not exist, the outer catch handles it and the method
                    // returns false with the exception text.
                    DistributionPublicationResult pub = (from d in dc.ExecuteQuery<DistributionPublicationResult>("exec sp_helpmergepublication @publication={0}", a_sPublication) select d).FirstOrDefault();
                    if (pub != null)
                    {
                        ClassTrace.Trace("AddMergePublication", "Found Merge Publication {0}", new object[] { a_sPublication });
                        return true;
                    }
                    // The description is built from the connected database name. For DBName
                    // "Sales" it reads "Merge Publication of Sales". The compatibility level
                    // string is passed through unchanged.
                    int result = dc.ExecuteCommand("exec sp_addmergepublication @publication={0},  @description={1},  @publication_compatibility_level={2}",
                                        a_sPublication,
                                        string.Format("Merge Publication of {0}", m_Connection.DBName),
                                        "90RTM");

                    ClassTrace.Trace("AddMergePublication", "Publication added with Result={0}", result);
                    // A count of 1 or more is reported as failure with a message naming the
                    // publication. Zero is success.
                    if (result >= 1)
                    {
                        m_sError = string.Format("Publication {0} could not be added", a_sPublication);
                        return bRet;
                    }
                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString() + "\r\na_sPublication=" + a_sPublication;
                ClassTrace.TraceError("AddMergePublication", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Adds the snapshot agent job for a publication and, if that call throws for any reason,
        /// changes the existing job instead using the same login, password and schedule values. The
        /// schedule arguments are identical in both calls, so edit them together.
        /// </summary>
        public bool AddPublicationSnapshot(string a_sPublication, string a_sJobLogin, string a_sJobPassword)
        {
            bool bRet = false;
            m_sError = "";
            Guid? nullGuid = Guid.Empty;

            ClassTrace.Trace("AddPublicationSnapshot", "{0}", new object[] { a_sPublication });

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    // The bare catch that follows swallows every exception from the add, not only
                    // "already exists". The change call is then attempted in all failure cases.
                    try{
						int result = dc.ExecuteCommand("exec sp_addpublication_snapshot  @publication={0},  @publisher_security_mode =1, @job_login={1},  @job_password={2}, " +
													"@frequency_type=8,  @frequency_subday=1,  @frequency_interval=1,  @frequency_recurrence_factor=1,  @active_start_time_of_day=003000",
										a_sPublication, a_sJobLogin, a_sJobPassword);

						ClassTrace.Trace("AddPublicationSnapshot", "SnapShot added with Result={0}", result);
						if (result >= 1)
						{
							m_sError = string.Format("SnapShot for {0} could not be added", a_sPublication);
							return bRet;
						}
					}
					catch{
	                    // An exception thrown here is not caught by the inner block. It reaches
	                    // the outer catch, which records the exception text together with the
	                    // publication name.
	                    int result = dc.ExecuteCommand("exec sp_changepublication_snapshot   @publication={0},  @publisher_security_mode =1, @job_login={1},  @job_password={2}, " +
													"@frequency_type=8,  @frequency_subday=1,  @frequency_interval=1,  @frequency_recurrence_factor=1,  @active_start_time_of_day=003000",
										a_sPublication, a_sJobLogin, a_sJobPassword);

						ClassTrace.Trace("AddPublicationSnapshot", "SnapShot updated with Result={0}", result);
						if (result >= 1)
						{
							m_sError = string.Format("SnapShot for {0} could not be changed", a_sPublication);
							return bRet;
						}
					}
                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString() + "\r\na_sPublication=" + a_sPublication;
                ClassTrace.TraceError("AddPublicationSnapshot", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Asks the server to start the snapshot agent job of the publication once. It does not
        /// wait for the snapshot to finish or check its outcome.
        /// </summary>
        public bool StartSnapshotAgentJob(string a_sPublication)
        {
            bool bRet = false;
            m_sError = "";
            Guid? nullGuid = Guid.Empty;

            ClassTrace.Trace("StartSnapshotAgentJob", "{0}", new object[] { a_sPublication });

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    // Any count of 1 or more is treated as failure, with a generic message that
                    // does not name the publication.
                    int result = dc.ExecuteCommand("exec sp_startpublication_snapshot  @publication={0}", a_sPublication);

                    ClassTrace.Trace("StartSnapshotAgentJob", "Snapshot Agent Job started with Result={0}", result);
                    if (result >= 1)
                    {
                        m_sError = string.Format("Snapshot Agent Job could not be started", new object[] { });
                        return bRet;
                    }
                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString() + "\r\na_sPublication=" + a_sPublication;
                ClassTrace.TraceError("StartSnapshotAgentJob", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Reconnects to the "master" database of a_ServerName, which overwrites m_Connection for
        /// every later call. It then reads the distribution publisher working directory. An empty
        /// string is returned when the connection fails, when the server is not its own
        /// distributor, when no publisher row exists, or when an exception occurs; only the
        /// exception case sets m_sError.
        /// </summary>
        public string GetDistributionWorkingDir(string a_sDistributionDb, string a_ServerName)
        {
            m_sError = "";

            // Connect already clears and fills m_sError, so a failed connection leaves its message
            // in place for the caller.
            if (Connect(a_ServerName, "master") == true)
            {
                ClassTrace.TraceInfo("GetDistributionWorkingDir", "{0},{1}", a_sDistributionDb, a_ServerName);
                try
                {
                    using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                    {

                        // The server counts as a local distributor only if sys.servers has a
                        // 'repl_distributor' entry whose data_source is this server and whose
                        // is_distributor is true. With no matching row, FirstOrDefault gives
                        // false, not null.
                        bool? bLocalDistributor = (from d in dc.ExecuteQuery<bool>("select is_distributor from sys.servers where name='repl_distributor' and data_source=@@servername") select d).FirstOrDefault();
                        if (bLocalDistributor == true)
                        {
                            DistributionPublisherResult dp = (from d in dc.ExecuteQuery<DistributionPublisherResult>("exec sp_helpdistpublisher   @publisher=@@SERVERNAME") select d).FirstOrDefault();
                            if (dp != null)
                            {
                                ClassTrace.Trace("GetDistributionWorkingDir", "Found: name={0}, working_directory={1}, publisher_data_source={2}, trusted={3}", dp.name, dp.working_directory, dp.publisher_data_source, dp.trusted);
                            }

                            // The trace and the return both check dp for null. A missing publisher
                            // falls through to the empty-string return.
                            if (dp != null)
                                return dp.working_directory;
                        }
                    }
                }
                catch (Exception exc)
                {
                    m_sError = exc.ToString() + "\r\na_sDistributionDb=" + a_sDistributionDb;
                    ClassTrace.TraceError("GetDistributionWorkingDir", "Failed {0}", exc.Message);
                    ClassTrace.TraceException(exc);
                }
            }
            // The single exit for every case that has no working directory, so callers should
            // treat "" as "unknown".
            return "";
        }

        /// <summary>
        /// Adds sAccount to the sysadmin server role unless IS_SRVROLEMEMBER already returns 1 for
        /// it. sInstance is used only in the error text and does not select a server; the current
        /// connection does.
        /// </summary>
        public bool MakeSysAdmin(string sInstance, string sAccount)
        {
            bool bRet = false;
            m_sError = "";

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, true)))
                {
                    // IS_SRVROLEMEMBER gives 1 for a member, 0 for a non-member, and NULL when it
                    // cannot evaluate the account. Both 0 and NULL fall through to the add.
                    Nullable<int> isRole = (from d in dc.ExecuteQuery<int?>("select IS_SRVROLEMEMBER ( 'sysadmin' , {0} )", sAccount) select d).FirstOrDefault();
                    if (isRole != null)
                        if (isRole == 1)
                        {
                            ClassTrace.Trace("MakeSysAdmin", "{0} is already sysadmin", sAccount);
                            return true;
                        }
                    // Any positive count from sp_addsrvrolemember is treated as failure, and both
                    // m_sError and the error trace get the account name.
                    int result = dc.ExecuteCommand("exec sp_addsrvrolemember  @loginame={0},  @rolename={1}", sAccount, "sysadmin");
                    if (result > 0)
                    {
                        m_sError = string.Format("Could not add {0} to sysadmin role.", sAccount);
                        ClassTrace.TraceError("MakeSysAdmin", "Could not add {0} to sysadmin role.", sAccount);
                        return bRet;
                    }
                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                // The catch appends both the instance and the account to the exception text so
                // that a failed setup can be traced to its inputs.
                m_sError = exc.ToString() + "\r\nsInstance=" + sInstance + "\r\nsAccount=" + sAccount;
                ClassTrace.TraceError("MakeSysAdmin", "Failed {0}", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }
        /// <summary>
        /// Adds every user base table of the connected database as a merge article, except those
        /// named in a_sNotReplicatedTables. It stops at the first article that fails and returns
        /// false. Articles added before that point stay in the publication.
        /// </summary>
        public bool CreateMergeArticles(String[] a_sNotReplicatedTables, string a_sPublication)
        {
            ClassTrace.Trace("CreateMergeArticles", "ignores ={0}, pub={1}", a_sNotReplicatedTables.Length, a_sPublication);
            bool bRet = false;

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    // The query joins each table to its first column only, so IdentitiyManaged
                    // reflects whether column 1 is an identity column. An identity column in any
                    // other position is not detected.
                    StringBuilder sbQuery = new StringBuilder();

                    sbQuery.Append("SELECT INFORMATION_SCHEMA.TABLES.TABLE_NAME, ");
                    sbQuery.Append("INFORMATION_SCHEMA.TABLES.TABLE_SCHEMA, ");
                    sbQuery.Append("COLUMNPROPERTY(object_id(INFORMATION_SCHEMA.TABLES.TABLE_NAME), INFORMATION_SCHEMA.COLUMNS.COLUMN_NAME, 'IsIdentity') AS IdentitiyManaged, ");
                    sbQuery.Append("OBJECTPROPERTY(object_id(INFORMATION_SCHEMA.TABLES.TABLE_NAME), 'IsSchemaBound') AS SchemaBound ");
                    sbQuery.Append("FROM INFORMATION_SCHEMA.TABLES ");
                    sbQuery.Append("LEFT OUTER JOIN INFORMATION_SCHEMA.COLUMNS ");
                    sbQuery.Append("ON INFORMATION_SCHEMA.TABLES.TABLE_NAME = INFORMATION_SCHEMA.COLUMNS.TABLE_NAME ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.COLUMNS.ORDINAL_POSITION=1 ");
                    sbQuery.Append("WHERE INFORMATION_SCHEMA.TABLES.TABLE_TYPE = 'BASE TABLE' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.TABLES.TABLE_NAME NOT LIKE '%merge%' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.TABLES.TABLE_NAME NOT LIKE 'sys%' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.TABLES.TABLE_NAME NOT LIKE 'MSrepl%' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.TABLES.TABLE_NAME NOT LIKE 'MSdyn%'");

                    // The NOT LIKE filters in the query drop names containing "merge" or starting
                    // with "sys", "MSrepl" or "MSdyn" before the exclusion list is applied. For
                    // example, "OrderMerge" is never offered as an article.
                    List<MergeArticle> articles = (from d in dc.ExecuteQuery<MergeArticle>(sbQuery.ToString()) select d).ToList();
                    ClassTrace.Trace("CreateMergeArticles", "Found {0} articles", articles.Count);

                    foreach (MergeArticle article in articles)
                    {
                        bool bReplicated = true;
                        ClassTrace.TraceInfo("CreateMergeArticles", "Table: {0}, IdentitiyManaged: {1}, SchemaBound: {2}", article.TABLE_NAME, article.IdentitiyManaged, article.SchemaBound.HasValue ? article.SchemaBound.Value : 0);

                        // The names are compared in upper case, so the exclusion list matches
                        // case-insensitively. An entry "Orders" skips table "ORDERS". The schema
                        // is not compared, so an entry excludes that table name in every schema.
                        String tableName = article.TABLE_NAME.ToUpper();
                        foreach (String ignore in a_sNotReplicatedTables)
                        {
                            if (tableName == ignore.ToUpper())
                            {
                                bReplicated = false;
                                ClassTrace.TraceInfo("CreateMergeArticles", "No Replication for {0}", article.TABLE_NAME);
                                break;
                            }
                        }

                        // A failed article returns false without setting m_sError here. Only an
                        // exception inside CreateMergeArticle leaves text there; a positive return
                        // count leaves it unchanged.
                        if (bReplicated)
                            if (CreateMergeArticle(dc, a_sPublication, article, "table") == false)
                            {
                                ClassTrace.TraceError("CreateMergeArticles", "Failed with table {0}", article.TABLE_NAME);
                                return bRet;
                            }
                    }
                }
                bRet = true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("CreateMergeArticles", "Failed with {0}", exc.Message);
                ClassTrace.TraceException(exc);
                m_sError = exc.ToString();
            }

            return bRet;
        }

        /// <summary>
        /// Works like CreateMergeArticles but over views. Only schema-bound views that are not in
        /// the exclusion list become articles, and they are added with type "indexed view schema
        /// only". The first failure stops the loop and returns false.
        /// </summary>
        public bool CreateMergeArticlesIndexedViews(String[] a_sNotReplicatedTables, string a_sPublication)
        {
            ClassTrace.Trace("CreateMergeArticlesIndexedViews", "ignores ={0}, pub={1}", a_sNotReplicatedTables.Length, a_sPublication);
            bool bRet = false;

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    StringBuilder sbQuery = new StringBuilder();

                    sbQuery.Append("SELECT INFORMATION_SCHEMA.VIEWS.TABLE_NAME, INFORMATION_SCHEMA.VIEWS.TABLE_SCHEMA, ");
                    sbQuery.Append("COLUMNPROPERTY(object_id(INFORMATION_SCHEMA.VIEWS.TABLE_NAME), INFORMATION_SCHEMA.COLUMNS.COLUMN_NAME, 'IsIdentity') as IdentitiyManaged, ");
                    sbQuery.Append("OBJECTPROPERTY(object_id(INFORMATION_SCHEMA.VIEWS.TABLE_NAME), 'IsSchemaBound') as SchemaBound ");
                    sbQuery.Append("FROM INFORMATION_SCHEMA.VIEWS ");
                    sbQuery.Append("LEFT OUTER JOIN INFORMATION_SCHEMA.COLUMNS ");
                    sbQuery.Append("ON INFORMATION_SCHEMA.VIEWS.TABLE_NAME = INFORMATION_SCHEMA.COLUMNS.TABLE_NAME ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.COLUMNS.ORDINAL_POSITION=1 ");
                    sbQuery.Append("WHERE INFORMATION_SCHEMA.VIEWS.TABLE_NAME not like '%merge%' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.VIEWS.TABLE_NAME not like 'sys%' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.VIEWS.TABLE_NAME not like 'MSrepl%' ");
                    sbQuery.Append("AND INFORMATION_SCHEMA.VIEWS.TABLE_NAME not like 'MSdyn%'");

                    // Unlike the table query, this one has no TABLE_TYPE filter. Every row of
                    // INFORMATION_SCHEMA.VIEWS that passes the name filters is read, and the
                    // SchemaBound check below does the selecting.
                    List<MergeArticle> articles = (from d in dc.ExecuteQuery<MergeArticle>(sbQuery.ToString()) select d).ToList();
                    ClassTrace.Trace("CreateMergeArticlesIndexedViews", "Found {0} articles", articles.Count);

                    foreach (MergeArticle article in articles)
                    {
                        bool bReplicated = true;
                        ClassTrace.TraceInfo("CreateMergeArticlesIndexedViews", "View: {0}, IdentitiyManaged: {1}, SchemaBound: {2}", article.TABLE_NAME, article.IdentitiyManaged, article.SchemaBound.HasValue ? article.SchemaBound.Value : 0);

                        // Only schema bound views can be replicated
                        if (article.SchemaBound.HasValue == false || article.SchemaBound.Value == 0) 
                        {
                            ClassTrace.TraceInfo("CreateMergeArticlesIndexedViews", "No Replication for {0} (not schema bound)", article.TABLE_NAME);
                            bReplicated = false;
                        }

                        // A view already rejected as not schema bound is still checked against the
                        // exclusion list. That only adds a second trace line; it does not change
                        // the outcome.
                        String tableName = article.TABLE_NAME.ToUpper();
                        foreach (String ignore in a_sNotReplicatedTables)
                        {
                            if (tableName == ignore.ToUpper())
                            {
                                bReplicated = false;
                                ClassTrace.TraceInfo("CreateMergeArticlesIndexedViews", "No Replication for {0}", article.TABLE_NAME);
                                break;
                            }
                        }

                        // schema only option can only be used for views or functions
                        if (bReplicated)
                            if (CreateMergeArticle(dc, a_sPublication, article, "indexed view schema only") == false)
                            {
                                // Reports the view under the word "table" in the trace. The
                                // failing name is the view name.
                                ClassTrace.TraceError("CreateMergeArticlesIndexedViews", "Failed with table {0}", article.TABLE_NAME);
                                return bRet;
                            }
                    }
                }
                bRet = true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("CreateMergeArticlesIndexedViews", "Failed with {0}", exc.Message);
                ClassTrace.TraceException(exc);
                m_sError = exc.ToString();
            }

            return bRet;
        }

        /// <summary>
        /// Adds one article for a table or view to the publication on the shared context, unless
        /// sp_helpmergearticle already finds an article of the derived name. Returns true for an
        /// existing or newly added article. Returns false on a positive count or an exception, and
        /// only the exception case sets m_sError.
        /// </summary>
        private bool CreateMergeArticle(RMODataContext context, string a_sPublication, MergeArticle article, string type)
        {
            bool bRet = false;
            string query = "";

            try
            {
                // The article name is derived from the upper-cased object name. Table "Customer"
                // becomes "MergeArticle_CUSTOMER". Two objects whose names differ only in case, or
                // that share a name in different schemas, map to the same article name.
                string articleName = "MergeArticle_" + article.TABLE_NAME.ToUpper();

                try
                {
                    // A failing lookup is only traced. The method then tries to add the article,
                    // so an exception from the add is what finally reports a real problem.
                    MergeArticleResult ar = (from d in context.ExecuteQuery<MergeArticleResult>("exec sp_helpmergearticle @publication = {0},  @article = {1}", a_sPublication, articleName) select d).FirstOrDefault();
                    if (ar != null)
                    {
                        ClassTrace.Trace("CreateMergeArticle", "Found {0}", ar.name);
                        return true;
                    }
                }
                catch (Exception exc)
                {
                    ClassTrace.Trace("CreateMergeArticle", "Check for existing article failed with {0}: {1}", exc.GetType().Name, exc.Message);
                }

                // pre_creation_cmd 'drop' is always passed, so the article definition asks for the
                // object to be dropped at the subscriber before it is created.
                query = "exec sp_addmergearticle @publication={0}, @article={1}, @source_object={2}, @source_owner={3}, @type={4}, @pre_creation_cmd='drop'";
                int retValue;

                // With an identity first column, four extra placeholders are appended and filled
                // with automatic range management, ranges of 100000 for publisher and subscribers,
                // and a threshold of 90. The argument order must keep matching {5}..{8}.
                if (article.IdentitiyManaged > 0)
                {
                    query += ", @identityrangemanagementoption={5}, @pub_identity_range={6}, @identity_range = {7}, @threshold = {8} ";
                    retValue = context.ExecuteCommand(query, a_sPublication, articleName, article.TABLE_NAME, article.TABLE_SCHEMA, type, "auto", 100000, 100000, 90);
                }
                else
                {
                    retValue = context.ExecuteCommand(query, a_sPublication, articleName, article.TABLE_NAME, article.TABLE_SCHEMA, type);
                }
                ClassTrace.Trace("CreateMergeArticle", "Article added {0} with retValue {1}", articleName, retValue);

                // Any positive count means failure and returns false directly, without setting
                // m_sError.
                if (retValue > 0)
                {
                    return false;
                }

                bRet = true;
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString();
                ClassTrace.TraceError("CreateMergeArticle", "Adding the merge article {0} failed with {1}.", article.TABLE_NAME, exc.Message);
                ClassTrace.TraceError("CreateMergeArticle", "{0}", query);
            }
            return bRet;
        }

        /// <summary>
        /// Creates a push merge subscription for one subscriber database and then the push agent
        /// job that runs it, with the agent account and password taken from cStepSqlAgentAccount.
        /// An existing subscription found by sp_helpmergesubscription returns true, and in that
        /// case the agent job is not created.
        /// </summary>
        public bool CreateMergeSubscription(StepSqlAgentAccount cStepSqlAgentAccount, string a_sMergePublication, string a_sSubscriber, string a_sSubscriberDb)
        {
            ClassTrace.Trace("CreateMergeSubscription", "a_sMergePublication={0}, a_sSubscriber={1}, a_sSubscriberDb={2}", a_sMergePublication, a_sSubscriber, a_sSubscriberDb);

            bool bRet = false;

            try
            {
                using (RMODataContext dc = new RMODataContext(m_Connection.ConnectionString(false, false)))
                {
                    try
                    {
                        // The lookup matches on publication, subscriber server and subscriber
                        // database together. Changing any one of them leads to a new subscription
                        // being added.
                        MergeSubscriptionResult ar = (from d in dc.ExecuteQuery<MergeSubscriptionResult>(
                        "exec sp_helpmergesubscription  @publication = {0}, @subscriber = {1}, @subscriber_db = {2} ", a_sMergePublication, a_sSubscriber, a_sSubscriberDb) select d).FirstOrDefault();
                        if (ar != null)
                        {
                            ClassTrace.Trace("CreateMergeSubscription", "Found {0}", ar.subscription_name);
                            return true;
                        }
                    }
                    catch (Exception exc)
                    {
                        // A failing lookup is only traced, and the add is attempted next.
                        ClassTrace.Trace("CreateMergeSubscription", "Check for existing subscription failed with {0}: {1}", exc.GetType().Name, exc.Message);
                    }

                    int retValue = dc.ExecuteCommand("exec sp_addmergesubscription" +
                                                        " @publication={0}" +
                                                        ", @subscriber={1}" +
                                                        ", @subscriber_db={2}" +
                                                        ", @subscription_type=N'push' ",
                                                        a_sMergePublication, a_sSubscriber, a_sSubscriberDb);
                    ClassTrace.Trace("CreateMergeSubscription", "Suibscription added with RetValue={0}", retValue);

                    // A positive count from the add returns false before the agent job is created,
                    // and m_sError keeps whatever it held before.
                    if (retValue > 0)
                        return bRet;

                    // The agent job uses integrated security mode 1 on both the subscriber and
                    // publisher side. The schedule values are fixed here and are not read from any
                    // argument.
                    retValue = dc.ExecuteCommand("exec sp_addmergepushsubscription_agent" +
                                                            "  @publication={0}" +
                                                            ", @subscriber={1}" +
                                                            ", @subscriber_db={2}" +
                                                            ", @subscriber_security_mode=1" +
                                                            ", @publisher_security_mode=1" +
                                                            ", @job_login={3}" +
                                                            ", @job_password={4}" +
                                                            ", @frequency_type=4" +
                                                            ", @frequency_subday=4" +
                                                            ", @frequency_subday_interval=5 ",
                                                    a_sMergePublication, a_sSubscriber, a_sSubscriberDb,
                                                    cStepSqlAgentAccount.GetAccount(), cStepSqlAgentAccount.GetPassword());

                    // The count from the agent call is only traced. Reaching the next line without
                    // an exception is reported as success.
                    ClassTrace.Trace("CreateMergeSubscription", "Suibscription agent added with RetValue={0}", retValue);

                    bRet = true;
                }
            }
            catch (Exception exc)
            {
                m_sError = exc.ToString();
                ClassTrace.TraceError("CreateMergeSubscription", "Failed with {0} ", exc.Message);
                ClassTrace.TraceException(exc);
            }
            return bRet;
        }

        /// <summary>
        /// Always returns false and puts the fixed text "Stop" into m_sError, so a caller that
        /// checks GetErrorText sees "Stop" as the reason.
        /// </summary>
        public bool Stop()
        {
            m_sError = "Stop";
            ClassTrace.TraceError("Stop", "Stopped");
            return false;
        }
    }
}
