/*
 * Runs SQL Server administration and deployment work: checking, creating, dropping, renaming,
 * backing up and restoring databases; deploying DAC packages; running script files split on
 * GO/COMMIT lines; and running queries or lists of commands. Each public instance method stores a
 * new SqlConnection in the shared sqlConnection1 field, opens it, runs its statements, and closes
 * it. Most failures are traced and then wrapped in SSystemException or SConfigException. Script
 * batches pass through CheckCommand before they run and grantAccess after they succeed. Failed
 * batches are retried in later passes until all succeed or a pass makes no progress. Static
 * helpers read replication state through RmoDataContext.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using static ZenmeDor.UpdateDACFx.Setup;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.Dac;

namespace ZenmeDor.DatabaseManager
{
    /// <summary>
    /// Derives from Component so it can sit in a designer container; the instance keeps only the
    /// connection of its latest call in sqlConnection1, because each call replaces that field.
    /// </summary>
    public class DatabaseManager : Component
    {
        #region Constructors

        public DatabaseManager()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        public DatabaseManager(System.ComponentModel.IContainer container)
        {
            // Registering with the container makes disposing the container also dispose this
            // instance through Dispose(bool).
            container.Add(this);
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region public Methods
        /// <summary>
        /// Returns true when sp_helpdb returns any rows for the name. An error while executing the
        /// procedure or reading its result is only traced, so the method returns false. Only a
        /// failure outside that inner block, such as opening the connection, is wrapped and
        /// rethrown.
        /// </summary>
        public bool existDatabase(string masterConnectionString, string name)
        {
            bool ret = false;
            sqlConnection1 = new SqlConnection(masterConnectionString);

            Trace.WriteLine(string.Format("existDatabase({0},{1})", SDBConnection.ForTracing(masterConnectionString), name));

            // The name is trimmed and embedded as an N'' literal with single quotes doubled; for
            // example, O'Neil becomes N'O''Neil'.
            SqlCommand sqlCommand = new SqlCommand("exec sp_helpdb N'" + name.Trim().Replace("'", "''") + "'", sqlConnection1);

            try
            {
                sqlConnection1.Open();

                try
                {
                    SqlDataReader reader = sqlCommand.ExecuteReader();

                    Trace.WriteLine(string.Format("execute:{0}", reader.HasRows));
                    if (reader.HasRows)
                    {
                        ret = true;
                    }
                    reader.Close();
                }
                catch (Exception ex1)
                {
                    Trace.TraceError(ex1.Message);
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Reached after the inner finally has closed the connection, whether the reader
                // succeeded or its error was swallowed.
                return ret;
            }
            catch (SqlException ex)
            {
                Trace.TraceError(ex.Message);
                // A SqlException keeps the server's message and is passed on with the extra flag
                // set to true; any other exception gets a fixed message.
                throw new SSystemException(ex.Message, ex, true);

            }
            catch (Exception ex1)
            {
                Trace.TraceError(ex1.Message);
                throw new SSystemException("ExistDatabase failed.", ex1);
            }
        }


        /// <summary>
        /// Issues CREATE DATABASE with the trimmed name in brackets and any ']' doubled, so "a]b"
        /// becomes [a]]b]. There is no inner catch, so execution errors reach the outer handlers
        /// after the connection is closed.
        /// </summary>
        public void createNewDatabase(string masterConnectionString, string name)
        {
            sqlConnection1 = new SqlConnection(masterConnectionString);

            SqlCommand sqlCommand = new SqlCommand("create database [" + name.Trim().Replace("]", "]]") + "]", sqlConnection1);

            try
            {
                sqlConnection1.Open();

                try
                {
                    sqlCommand.ExecuteNonQuery();
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }
            catch (SqlException ex)
            {
                throw new SSystemException(ex.Message, ex, true);
            }
            catch (Exception ex1)
            {
                throw new SSystemException("Create Database failed.", ex1);
            }
        }

        /// <summary>
        /// Removes the database with sp_dbremove. Every exception, including SqlException, is
        /// traced and wrapped with the same fixed message.
        /// </summary>
        public void dropDatabase(string masterConnectionString, string Name)
        {
            sqlConnection1 = new SqlConnection(masterConnectionString);

            Trace.WriteLine("Drop Database " + Name.Trim());
            // The trimmed name goes inside a quoted literal with single quotes doubled, the same
            // way as in existDatabase.
            SqlCommand sqlCommand = new SqlCommand("EXEC sp_dbremove  '" + Name.Trim().Replace("'", "''") + "'", sqlConnection1);

            try
            {
                sqlConnection1.Open();

                try
                {
                    sqlCommand.ExecuteNonQuery();
                    Trace.WriteLine("Dropping Database done");
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }
            catch (Exception ex1)
            {
                Trace.TraceError(ex1.Message);
                throw new SSystemException("Dropping Database failed.", ex1);
            }
        }

        /// <summary>
        /// Renames through sp_renamedb with both names trimmed and quote-doubled. Unlike the other
        /// methods, a SqlException here becomes an SConfigException carrying the server message.
        /// </summary>
        public void renameDatabase(string masterConnectionString, string oldName, string newName)
        {
            sqlConnection1 = new SqlConnection(masterConnectionString);

            Trace.WriteLine("Rename Database " + oldName.Trim() + " -> " + newName.Trim());
            SqlCommand sqlCommand = new SqlCommand("EXEC sp_renamedb  '" + oldName.Trim().Replace("'", "''") + "', '" + newName.Trim().Replace("'", "''") + "'", sqlConnection1);

            try
            {
                sqlConnection1.Open();

                try
                {
                    sqlCommand.ExecuteNonQuery();
                    Trace.WriteLine("Renaming Done");
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }
            catch (SqlException ex)
            {
                Trace.TraceError(ex.Message);
                throw new SConfigException(ex.Message, true);
            }
            catch (Exception ex1)
            {
                Trace.TraceError(ex1.Message);
                throw new SSystemException("Renaming Database failed.", ex1);
            }
        }


        /// <summary>
        /// Wraps TryDeployDacPackage in a retry loop. Only an exception whose runtime type has the
        /// exact full name checked below is retried, after a 3 second pause; any other exception is
        /// rethrown at once.
        /// </summary>
        public void DeployDacPackage(string dbConnectionString, string filename, string databaseName,
                                     OnProgressEventHandler onProgressEventHandler = null, bool isRepairCase = false)
        {
            // With 2 retries, up to three attempts happen. Trace: the first failure leaves 1
            // retry, the second leaves 0, and the third failure hits retries <= 0 and rethrows.
            int retries = 2;
            bool succeeded = false;
            do
            {
                try
                {
                    TryDeployDacPackage(dbConnectionString, filename, databaseName, onProgressEventHandler, isRepairCase);
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    if (retries <= 0)
                    {
                        ClassTrace.Trace("DeployDacPackage", "No retries left");
                        throw;
                    }
                    // The type is matched by its full name string, so this code needs no
                    // compile-time reference to the assembly that defines the exception.
                    if (ex.GetType().FullName == "Microsoft.Isam.Esent.Interop.EsentVersionStoreOutOfMemoryException")
                    {
                        ClassTrace.Trace("DeployDacPackage", "EsentVersionStoreOutOfMemoryException on deploying dacFx package");
                        retries--;
                        ClassTrace.Trace("DeployDacPackage", "Retrying in 3 seconnds. {0} retries left", retries);
                        Thread.Sleep(3000);
                    }
                    else
                        throw;
                }
            } while (!succeeded);
        }

        /// <summary>
        /// Loads the .dacpac from the file and configures the deploy options. It then wires message
        /// and progress events, optionally traces the generated upgrade script, and deploys to
        /// databaseName over dbConnectionString.
        /// </summary>
        private void TryDeployDacPackage(string dbConnectionString, string filename, string databaseName,
                                         OnProgressEventHandler onProgressEventHandler = null, bool isRepairCase = false)
        {
            ClassTrace.Trace("DeployDacPackage", "Connection: {0}, File: {1}, DBName: {2}", SDBConnection.ForTracing(dbConnectionString), filename, databaseName);

            var sdbCon = new SDBConnection(dbConnectionString);
            sdbCon.DBName = databaseName;

            var dacServices = new DacServices(dbConnectionString);
            var dacpac = DacPackage.Load(filename);
            var deployOptions = new DacDeployOptions();
            // The deploy takes no backup first, is not stopped by possible data loss, and does not
            // script database-level options.
            deployOptions.BackupDatabaseBeforeChanges = false;
            deployOptions.BlockOnPossibleDataLoss = false;
            deployOptions.ScriptDatabaseOptions = false;

            // In the repair case, constraints, DML triggers, indexes and other objects that the
            // package does not contain are dropped, so the target ends up matching the package.
            if ( isRepairCase )
            {
                deployOptions.DropConstraintsNotInSource = true;
                deployOptions.DropDmlTriggersNotInSource = true;
                deployOptions.DropIndexesNotInSource = true;
                deployOptions.DropObjectsNotInSource = true;
            }

            // The progress callback reports a running count of ProgressChanged events against a
            // fixed total of 100; for example, the third event reports 3 of 100. The event's own
            // data is not used.
            int estimated = 100;
            int current = 0;

            // Forwards each DacFx message to the verbose trace through dacServices_Message.
            dacServices.Message += dacServices_Message;

            dacServices.ProgressChanged += (sender, e) =>
                {
                    // The callback is optional; with no handler, progress events are simply
                    // counted.
                    if (onProgressEventHandler != null)
                        onProgressEventHandler(this, new ProgressEvent(SStringResources.IDS_UPGRADE_PROGRESS,
                                                                       
                                                                       SStringResources.IDS_DATABASE,
                                                                       estimated,
                                                                       ++current));
                };

            // Only at Verbose level is the deploy script generated separately for tracing. Any
            // error from that generation is swallowed, so tracing cannot stop the actual deploy.
            if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
            {
                try
                {
                    ClassTrace.Trace("DeployDacPackage", "####################################");
                    ClassTrace.Trace("DeployDacPackage", "UpdateScript:");
                    var script = dacServices.GenerateDeployScript(dacpac, databaseName, deployOptions);
                    STrace.WriteBlock(ClassTrace, TraceLevel.Error, script);
                    ClassTrace.Trace("DeployDacPackage", "####################################");

                }
                catch (Exception )
                {
                }
            }
            else
            {
                ClassTrace.Trace("DeployDacPackage", "####################################");
                ClassTrace.Trace("DeployDacPackage", "UpdateScript: (To trace update script set TraceSwitch to Verbose (4))");
                ClassTrace.Trace("DeployDacPackage", "####################################");
            }
            // Passing true for upgradeExisting updates an existing database of that name instead
            // of failing because it already exists.
            dacServices.Deploy(dacpac, databaseName, true, deployOptions);


        }

        /// <summary>
        /// Receives DacServices.Message events and writes their text at verbose level under the
        /// DeployDacPackage tag.
        /// </summary>
        void dacServices_Message(object sender, DacMessageEventArgs e)
        {
            ClassTrace.TraceVerbose("DeployDacPackage", e.Message.Message);
        }

        /// <summary>
        /// Runs a SQL script file batch by batch on one connection. A trimmed, case-insensitive
        /// line equal to GO or COMMIT ends a batch. Each batch is rewritten by CheckCommand, run
        /// with SqlCommandTimeout, and granted access through grantAccess. Batches that fail are
        /// postponed and retried after the whole file has been read.
        /// </summary>
        public void executeSQLScript(string dbConnectionString, string filename)
        {
            ArrayList postPonedCommands = new ArrayList();
            SqlCommand cmd = null;

            StringBuilder cmdText = new StringBuilder();
            sqlConnection1 = new SqlConnection(dbConnectionString);
            try
            {
                // A relative name that does not exist is looked up next to this assembly instead.
                if (!File.Exists(filename))
                {
                    string path = Assembly.GetAssembly(GetType()).Location;
                    // Cutting after the last backslash keeps the directory with its separator; for
                    // example, C:\app\lib.dll plus x.sql gives C:\app\x.sql.
                    path = path.Substring(0, path.LastIndexOf('\\') + 1);
                    string fullname = path + filename;
                    if (!File.Exists(fullname))
                    {
                        throw new SConfigException("Canont find file: " + filename + " or " + fullname);
                    }
                    filename = fullname;
                }
                string[] lines = File.ReadAllLines(filename);
                sqlConnection1.Open();

                try
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Blank or whitespace-only lines are dropped, so they never reach a batch.
                        if (!lines[i].Trim().Equals(""))
                        {
                            if (lines[i].Trim().ToUpper().Equals("GO") ||
                                lines[i].Trim().ToUpper().Equals("COMMIT"))
                            {
                                // A COMMIT line is kept as the last line of the batch it ends; a
                                // GO line is discarded.
                                if (lines[i].Trim().ToUpper().Equals("COMMIT"))
                                {
                                    cmdText.AppendLine(lines[i]);
                                }

                                // Consecutive separators, or a separator at the start of the file,
                                // leave the builder empty, so no empty command is sent.
                                if (!cmdText.Length.Equals(0))
                                {
                                    cmd = new SqlCommand(cmdText.ToString(), sqlConnection1);

                                    CheckCommand(cmd);

                                    ClassTrace.TraceVerbose("****************************\n");
                                    STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, cmd.CommandText);
                                    // The builder is reset before execution, so the next batch
                                    // starts empty whether this one succeeds or is postponed.
                                    cmdText = new StringBuilder();

                                    try
                                    {
                                        cmd.CommandTimeout = SqlCommandTimeout;
                                        cmd.ExecuteNonQuery();

                                        // A failed grant is only traced and does not postpone the
                                        // batch, because the batch itself has already run.
                                        try
                                        {
                                            grantAccess(cmd);
                                        }
                                        catch (Exception ex)
                                        {
                                            Trace.TraceError(ex.Message);
                                        }
                                    }
                                    catch
                                    {
                                        // Any failure postpones the command and drops the
                                        // exception here. This lets a batch that depends on
                                        // objects created later in the file run in a retry pass
                                        // once those objects exist.
                                        postPonedCommands.Add(cmd);
                                    }
                                }
                            }
                            else if (lines[i].Trim().Length > 0)
                            {
                                cmdText.AppendLine(lines[i]);
                            }
                        }
                    }

                    // Each pass runs the remaining commands in order and collects those that fail
                    // again. Example: A needs B and B comes later; pass 1 runs A, fails, and runs
                    // B; pass 2 runs A successfully, and the loop ends. If a pass fails every
                    // remaining command, nothing can progress and the last error is thrown.
                    while (!postPonedCommands.Count.Equals(0))
                    {
                        Exception lastException = null;
                        ArrayList list = new ArrayList();
                        for (int i = 0; i < postPonedCommands.Count; i++)
                        {
                            cmd = (SqlCommand)postPonedCommands[i];
                            try
                            {
                                cmd.ExecuteNonQuery();
                                try
                                {
                                    // Grant errors in retry passes are ignored without tracing.
                                    grantAccess(cmd);
                                }
                                catch
                                {
                                    // nothing todo
                                }
                            }
                            catch (Exception ex)
                            {
                                list.Add(cmd);
                                lastException = ex;
                            }
                        }
                        if (postPonedCommands.Count.Equals(list.Count))
                        {
                            if (lastException != null)
                            {
                                throw lastException;
                            }
                            throw (new SystemException("Unknown error in executing SQL script"));
                        }
                        postPonedCommands = list;
                    }
                }
                finally
                {
                    // The connection is disposed and the field set to null even when a batch error
                    // propagates.
                    sqlConnection1.Close();
                    sqlConnection1.Dispose();
                    sqlConnection1 = null;
                }
            }
            catch (Exception ex)
            {
                // cmd is the command most recently built or retried; its text goes into the
                // message only when shorter than 2000 characters, and longer texts are left out.
                if (cmd != null && cmd.CommandText.Length < 2000)
                {
                    throw new SSystemException("Execution of script failed. Command: " + cmd.CommandText, ex);
                }
                throw new SSystemException("Execution of script failed.", ex);
            }
        }

        /// <summary>
        /// Grants access on an object created by a batch. The code finds the first "CREATE
        /// PROCEDURE " or "CREATE FUNCTION " ignoring case, skips the spaces after it, and reads
        /// the name up to the next delimiter. It then strips brackets and a leading "dbo." and
        /// issues a GRANT on [dbo].[name] to the fixed role, using the batch's connection.
        /// </summary>
        private void grantAccess(SqlCommand cmd)
        {
            if (cmd.CommandText.ToUpper().Contains("CREATE PROCEDURE "))
            {
                // Example: "create procedure [dbo].[GetX] @a int" gives "[dbo].[GetX]", then
                // "dbo.GetX", then "GetX", so the grant is GRANT EXECUTE ON [dbo].[GetX].
                int index = cmd.CommandText.ToUpper().IndexOf("CREATE PROCEDURE ") + "CREATE PROCEDURE ".Length;
                for (; cmd.CommandText[index] == ' '; index++) ;
                // If no delimiter follows the name, IndexOfAny returns -1 and Substring throws;
                // the callers catch that.
                string name =
                    cmd.CommandText.Substring(index,
                                              cmd.CommandText.IndexOfAny(new[] { '\r', '\t', '\n', ' ', '@' }, index) -
                                              index);

                name = name.Replace("[", "");
                name = name.Replace("]", "");
                if (name.StartsWith("dbo."))
                {
                    name = name.Substring(4);
                }

                SqlCommand cmdGrant = new SqlCommand("GRANT  EXECUTE ON [dbo].[" + name + "] TO [IpPbxUser]",
                                                     cmd.Connection);
                cmdGrant.ExecuteNonQuery();
            }
            // A batch that creates both a procedure and a function gets grants for both, since the
            // two checks are independent.
            if (cmd.CommandText.ToUpper().Contains("CREATE FUNCTION "))
            {
                int index = cmd.CommandText.ToUpper().IndexOf("CREATE FUNCTION ") + "CREATE FUNCTION ".Length;
                for (; cmd.CommandText[index] == ' '; index++) ;
                // Here '(' also ends the name; for example, "CREATE FUNCTION dbo.f(@x int)" yields
                // "dbo.f" and then "f".
                string name =
                    cmd.CommandText.Substring(index,
                                              cmd.CommandText.IndexOfAny(new[] { '\r', '\t', '\n', ' ', '@', '(' }, index) - index);

                name = name.Replace("[", "");
                name = name.Replace("]", "");
                if (name.StartsWith("dbo."))
                {
                    name = name.Substring(4);
                }

                SqlCommand cmdGrant;
                // A batch containing RETURNS TABLE anywhere is treated as a table-valued function
                // and gets SELECT; any other function gets EXECUTE.
                if (cmd.CommandText.ToUpper().Contains("RETURNS TABLE"))
                {
                    cmdGrant = new SqlCommand("GRANT  SELECT ON [dbo].[" + name + "] TO [IpPbxUser]", cmd.Connection);
                }
                else
                {
                    cmdGrant = new SqlCommand("GRANT  EXECUTE ON [dbo].[" + name + "] TO [IpPbxUser]", cmd.Connection);
                }
                cmdGrant.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Timeout in seconds (1800 is 30 minutes) for script batches, queries, command lists,
        /// backups and restores; the other commands keep the SqlCommand default.
        /// </summary>
        private static int SqlCommandTimeout = 1800;

        /// <summary>
        /// Rewrites a batch before it runs. An unqualified procedure or function name is prefixed
        /// with [dbo]., and both listed collation names are replaced with database_default
        /// throughout the text, so the objects use the target database's collation.
        /// </summary>
        private void CheckCommand(SqlCommand cmd)
        {
            if (cmd.CommandText.ToUpper().Contains("CREATE PROCEDURE "))
            {
                int index = cmd.CommandText.ToUpper().IndexOf("CREATE PROCEDURE ") + "CREATE PROCEDURE ".Length;
                for (; cmd.CommandText[index] == ' '; index++) ;
                string name =
                    cmd.CommandText.Substring(index,
                                              cmd.CommandText.IndexOfAny(new[] { '\r', '\t', '\n', ' ', '@' }, index) -
                                              index);
                // Names already starting with "[dbo]." or "dbo." are left alone; other
                // schema-qualified names are still prefixed.
                if (!name.StartsWith("[dbo].") && !name.StartsWith("dbo."))
                {
                    StringBuilder cmdB = new StringBuilder(cmd.CommandText);
                    // The replacement is limited to a window that starts at the name and spans its
                    // length plus 10 characters. Example: "CREATE PROCEDURE GetX @a" becomes
                    // "CREATE PROCEDURE [dbo].GetX @a".
                    string cmdTxt = cmdB.Replace(name, "[dbo]." + name, index, name.Length + 10).ToString();

                    cmd.CommandText = cmdTxt;
                }
            }
            if (cmd.CommandText.ToUpper().Contains("CREATE FUNCTION "))
            {
                int index = cmd.CommandText.ToUpper().IndexOf("CREATE FUNCTION ") + "CREATE FUNCTION ".Length;
                for (; cmd.CommandText[index] == ' '; index++) ;
                // Without '(' among the delimiters, "CREATE FUNCTION f(@x int)" gives the name
                // "f(", which is rewritten as "[dbo].f(".
                string name =
                    cmd.CommandText.Substring(index,
                                              cmd.CommandText.IndexOfAny(new[] { '\r', '\t', '\n', ' ', '@' }, index) -
                                              index);
                if (!name.StartsWith("[dbo].") && !name.StartsWith("dbo."))
                {
                    StringBuilder cmdB = new StringBuilder(cmd.CommandText);
                    // This window starts one character before the name, at the space that precedes
                    // it.
                    string cmdTxt = cmdB.Replace(name, "[dbo]." + name, index - 1, name.Length + 10).ToString();

                    cmd.CommandText = cmdTxt;
                }
            }

            StringBuilder cmdstrBuilder = new StringBuilder(cmd.CommandText);
            cmdstrBuilder = cmdstrBuilder.Replace("SQL_Latin1_General_CP1_CI_AS", "database_default");
            cmdstrBuilder = cmdstrBuilder.Replace("Latin1_General_CI_AS", "database_default");

            cmd.CommandText = cmdstrBuilder.ToString();
        }

        public void backupDataBase(string strConnectionString, string strDataBaseName, string strFileName)
        {
            sqlConnection1 = new SqlConnection(strConnectionString);

            Trace.WriteLine(string.Format("Starting Backup Database [{0}] to {1}",strDataBaseName, strFileName));

            SqlCommand sqlCommand = new SqlCommand("BACKUP DATABASE [" + strDataBaseName.Replace("]", "]]") + "] TO DISK = @File", sqlConnection1);

            sqlCommand.Parameters.Add(new SqlParameter("@File", strFileName));

            try
            {
                sqlConnection1.Open();

                try
                {
                    sqlCommand.CommandTimeout = SqlCommandTimeout;
                    sqlCommand.ExecuteNonQuery();
                    Trace.WriteLine("Backup Done");
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }
            catch (SqlException ex)
            {
                // SqlExceptions are wrapped without tracing; other exceptions are traced first.
                throw new SSystemException(ex.Message, ex, true);
            }
            catch (Exception ex1)
            {
                Trace.TraceError(ex1.Message);
                throw new SSystemException("Backup of database failed.", ex1);
            }
        }


        /// <summary>
        /// Restores the database from a backup file WITH REPLACE and moves every file in the backup
        /// into a data directory on this server. An existing database is switched to single-user
        /// mode for the restore and back to multi-user afterwards.
        /// </summary>
        public void restoreDataBase(string strConnectionString, string strDataBaseName, string strFileName)
        {
            sqlConnection1 = new SqlConnection(strConnectionString);

            Trace.WriteLine(string.Format("Start restoring database [{0}] from {1}", strDataBaseName, strFileName));

            SqlDataAdapter adapter = new SqlDataAdapter("RESTORE FILELISTONLY FROM DISK = @File", sqlConnection1);
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@File", strFileName));

            // Reads the primary file path of the target database from sysdatabases; for a database
            // that does not exist yet, the query returns no value.
            SqlCommand cmdDBPath = new SqlCommand("SELECT filename from dbo.SYSDATABASES WHERE NAME = @DBNAME", sqlConnection1);
            cmdDBPath.Parameters.Add(new SqlParameter("@DBNAME", strDataBaseName));

            SqlCommand sqlCommand = new SqlCommand("RESTORE DATABASE [" + strDataBaseName.Replace("]", "]]") + "] FROM DISK = @File With Replace", sqlConnection1);

            sqlCommand.Parameters.Add(new SqlParameter("@File", strFileName));

            bool singleUserMode = false;
            try
            {
                sqlConnection1.Open();
                try
                {
                    string dbPath = "";
                    object o = cmdDBPath.ExecuteScalar();

                    // A found path means the database exists. ROLLBACK IMMEDIATE disconnects other
                    // sessions so the restore can replace it, and the flag ensures multi-user mode
                    // is restored later.
                    if (o is string)
                    {
                        dbPath = (string)o;
                        //set database to single user
                        Trace.WriteLine("Set database to Single User Mode");
                        new SqlCommand(string.Format("ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", strDataBaseName.Replace("]", "]]")), sqlConnection1).ExecuteNonQuery();
                        singleUserMode = true;
                    }
                    else
                    {
                        // For a new database, the same command is reused with master's file path
                        // to pick a data directory.
                        cmdDBPath.Parameters["@DBNAME"].Value = "master";
                        o = cmdDBPath.ExecuteScalar();
                        if (o is string)
                        {
                            dbPath = (string)o;
                        }
                        else
                        {
                            throw new SConfigException("Cannot retrieve databases data path");
                        }
                    }
                    // Keeps only the directory with its trailing backslash; a path without a
                    // backslash is kept whole.
                    if (dbPath.LastIndexOf("\\") >= 0)
                    {
                        dbPath = dbPath.Substring(0, dbPath.LastIndexOf("\\") + 1);
                    }

                    DataSet files = new DataSet();
                    adapter.Fill(files);
                    // FILELISTONLY returns one row per file in the backup, with the LogicalName
                    // and PhysicalName columns used below.
                    foreach (DataRow file in files.Tables[0].Rows)
                    {
                        string PhysicalName = file["PhysicalName"].ToString();
                        if (PhysicalName.LastIndexOf("\\") >= 0)
                        {
                            // Only the file name of the original path is kept. Example: dbPath
                            // D:\Data\ with PhysicalName C:\Old\App.mdf and LogicalName App
                            // appends ", MOVE 'App' TO 'D:\Data\App.mdf'".
                            PhysicalName = dbPath + PhysicalName.Substring(PhysicalName.LastIndexOf("\\") + 1);
                        }
                        else
                        {
                            PhysicalName = dbPath + PhysicalName;
                        }
                        // Each MOVE clause is appended after "With Replace" as a further
                        // comma-separated option, with single quotes doubled.
                        sqlCommand.CommandText += ", MOVE '" + file["LogicalName"].ToString().Replace("'", "''") + "' TO '" + PhysicalName.Replace("'", "''") + "'";
                    }

                    sqlCommand.CommandTimeout = SqlCommandTimeout;
                    sqlCommand.ExecuteNonQuery();
                    Trace.WriteLine("Restore Done");
                }
                finally
                {
                    // Runs in finally, so multi-user mode is set back even if the restore fails;
                    // if this statement throws, its exception replaces the original one.
                    if (singleUserMode)
                    {
                        //set database to multi user
                        Trace.WriteLine("Set database to Multi User Mode");
                        new SqlCommand(string.Format("ALTER DATABASE [{0}] SET MULTI_USER WITH ROLLBACK IMMEDIATE", strDataBaseName.Replace("]", "]]")), sqlConnection1).ExecuteNonQuery();
                    }
                    sqlConnection1.Close();
                }
            }
            catch (SqlException ex)
            {
                throw new SSystemException(ex.Message, ex, true);
            }
            catch (Exception ex1)
            {
                Trace.TraceError(ex1.Message);
                throw new SSystemException("Restore of database failed. " + ex1.Message, ex1);
            }
        }

        /// <summary>
        /// Writes the initial LastCallId entries in the global configuration. The Server entry
        /// starts at 0, and the StandByServer entry starts at the fixed value given below.
        /// </summary>
        public void InitData(string dbConnectionString)
        {
            try
            {
                Trace.Write("Writing Initial Configuration...");
                DMGlobalConfig globalConfig = new DMGlobalConfig(dbConnectionString);
                globalConfig.WriteGlobalConfigItem("Server", "GlobalConfig", "LastCallId", 0);
                globalConfig.WriteGlobalConfigItem("StandByServer", "GlobalConfig", "LastCallId",
                    0x3B9ACA00);
                Trace.WriteLine("Done()");
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw new SSystemException("Writing Initial Configuration Failed.", ex);
            }
        }

        /// <summary>
        /// Runs one select statement inside a transaction and fills a DataSet table named
        /// tableName. The transaction is committed on success and rolled back before rethrowing on
        /// failure. The connection is always disposed, and errors are wrapped with the command
        /// text.
        /// </summary>
        public DataSet executeSQLQuery(string dbConnectionString, string selectStatement, string tableName)
        {
            SqlCommand cmd = null;
            sqlConnection1 = new SqlConnection(dbConnectionString);
            try
            {
                sqlConnection1.Open();
                SqlTransaction transaction = sqlConnection1.BeginTransaction();
                try
                {
                    DataSet dataSet = new DataSet();
                    cmd = new SqlCommand(selectStatement, sqlConnection1);
                    cmd.Transaction = transaction;
                    cmd.CommandTimeout = SqlCommandTimeout;
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(dataSet, tableName);
                    // The commit happens before return; the finally block then closes the
                    // connection.
                    transaction.Commit();
                    return dataSet;
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    throw;
                }
                finally
                {
                    sqlConnection1.Close();
                    sqlConnection1.Dispose();
                    sqlConnection1 = null;
                }
            }
            catch (Exception ex)
            {
                if (cmd != null)
                {
                    throw new SSystemException("Execution of command failed. Command: " + cmd.CommandText, ex);
                }
                throw new SSystemException("Execution of command failed.", ex);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value fits inside a SQL string literal; for example,
        /// it's becomes it''s. No other character is changed.
        /// </summary>
        public static string EscapeDataSet(string name)
        {
            StringBuilder sb = new StringBuilder(name);
            sb.Replace("'", "''");

            return sb.ToString();
        }

        /// <summary>
        /// returns subscription info for the subscription on the standby side.
        /// 
        /// It it returns null, either there is no subscription,
        /// or the subscription info cannot be retrieved.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static ReplSubscriptionInfo GetSubscriptionInfoOnStandby(string connectionString)
        {
            // Any error, including connection failure, is traced and turned into a null result, so
            // callers cannot tell a failure from an absent subscription.
            try
            {
                using (RmoDataContext context = new RmoDataContext(connectionString))
                {
                    // The "both" argument is passed through the data context's {0} parameter.
                    // FirstOrDefault returns the first row, or null when the procedure returns
                    // none.
                    return context.ExecuteQuery<ReplSubscriptionInfo>("sp_MSenumsubscriptions @subscription_type = {0}", "both").FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSubscriptionOnStandby", "Failed with {0}.", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// returns publication info for the publication on the active side.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static ReplPublicationInfo GetPublicationInfoOnStandby(string connectionString)
        {
            // As in the subscription lookup, any exception is traced and the method returns null.
            try
            {
                using (RmoDataContext context = new RmoDataContext(connectionString))
                {
                    // Only the first publication returned is used; null means none was returned.
                    return context.ExecuteQuery<ReplPublicationInfo>("sp_MSrepl_enumpublications").FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPublicationInfoOnStandby", "Failed with {0}.", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Runs the commands in order on one connection with SqlCommandTimeout. With transaction
        /// true, they form one unit that is rolled back on the first failure. With false, commands
        /// that ran before a failure stay applied. An empty array only opens, commits and closes.
        /// </summary>
        public void executeSQLCommand(string dbConnectionString, string[] commands, bool transaction = true)
        {
            SqlCommand cmd = null;

            sqlConnection1 = new SqlConnection(dbConnectionString);
            try
            {
                sqlConnection1.Open();

                SqlTransaction _transaction = null;
                if (transaction)
                {
                    _transaction = sqlConnection1.BeginTransaction();
                }
                try
                {
                    foreach (string commandStr in commands)
                    {
                        cmd = new SqlCommand(commandStr, sqlConnection1);
                        if (_transaction != null)
                        {
                            cmd.Transaction = _transaction;
                        }
                        cmd.CommandTimeout = SqlCommandTimeout;
                        cmd.ExecuteNonQuery();
                    }
                    if (_transaction != null)
                    {
                        _transaction.Commit();
                    }
                }
                catch (Exception)
                {
                    if (_transaction != null)
                    {
                        _transaction.Rollback();
                    }
                    throw;
                }
                finally
                {
                    sqlConnection1.Close();
                    sqlConnection1.Dispose();
                    sqlConnection1 = null;
                }
            }
            catch (Exception ex)
            {
                // cmd is the command that was running or last built, so the message names the
                // failing statement.
                if (cmd != null)
                {
                    throw new SSystemException("Execution of command failed. Command: " + cmd.CommandText, ex);
                }
                throw new SSystemException("Execution of command failed.", ex);
            }
        }

        #endregion

        #region protected Methods

        /// <summary>
        /// When called explicitly, disposes the designer's component container, then runs the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region private Properties

        #region private Datafields

        private System.ComponentModel.IContainer components;
        private static char[] escapeStringChars = new[] { '\'' };
        private static char[] escapeChars = new[] { '~', '(', ')', '#', '/', '=', '>', '<', '+', '-', '*', '%', '&', '|', '^', '\'', '"', '[', ']' };
        /// <summary>
        /// Shared working connection; each instance method replaces it with a new connection. Some
        /// methods dispose it and set it to null, while others only close it.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection1;

        /// <summary>
        /// Static trace source for this type under the DbUpdateLib module; its switch level decides
        /// whether DeployDacPackage traces the full update script.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.DbUpdateLib, typeof(DatabaseManager));

        #endregion

        #endregion

        #region private Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
        }
        #endregion
    }
}
