/*
 * Brings an ippbx SQL Server database up to a current schema by reading its stored schema version
 * and running the matching SQL upgrade script, one step at a time, until a version counted as
 * current is reached. Both constructors build the connection string and, when no
 * TextWriterTraceListener is registered yet, send Trace output to the console and a log file.
 * update501 drives the loop and UpdateToNextVersion performs each single step. The Trace listener
 * collection is process-wide state that SetLogFile replaces.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Global;
using SWConfigDataSharedLib.DataClasses;

namespace ZenmeDor.Update501
{
    public class Update501
    {
        private string m_strConnection;
        public string ConnectionString { get { return m_strConnection; } }
        public Update501(string strInstance)
        {
            // Connects to the ippbx catalog on the given instance with Windows integrated
            // security; with pooling disabled, every opened connection is a new physical
            // connection.
            m_strConnection = "Data Source=" + strInstance + ";Initial Catalog=ippbx;Pooling=false;Integrated Security=True";
            // Listeners are only installed when none writing to a writer exists, so logging set up
            // earlier by the caller or another instance is kept.
            if (!checkForLogFile())
                SetLogFile("");

          
        }
        public Update501(SWConfigDataSharedLib.Config.SDBConnection connection)
        {
            m_strConnection = connection.ConnectionString(false, false);

            if (!checkForLogFile())
                SetLogFile("");


        }

        /// <summary>
        /// Sicherstellen, dass die Datenbank auf dem neusten Stand ist
        /// </summary>
        /// <exception cref="SDatabaseException"/>
        /// <exception cref="SFileException"/>
        public void update501()
        {
            try
            {
                Trace.WriteLine("Starting Database update for older versions");

                //Findet das aktulle Datenbankschema heraus, sowie ob eine neue Version eingespielt wurde
                Boolean isUpToDate = false;
                // Each pass runs at most one script. For example, a database at 440004 runs the
                // v4.40-v5.00 script, and the version that script leaves behind is read on the
                // next pass. The loop ends when 501000 or 510002 is read, or when any exception is
                // thrown.
                while (!isUpToDate)
                {
                    UpdateToNextVersion(out isUpToDate);
                }
            }
            catch(SBaseException ex)
            {
                Trace.TraceError("update501 Failed");
                Trace.TraceError("Message: {0}", ex.MessageSummary);
                throw ex;
            }catch(Exception ex)
            {
                Trace.TraceError("update501 Failed");
                Trace.TraceError("Message: {0}", ex.Message);
                throw ex;
            }
        }


        #region private methods
        /// <summary>
        /// Aktuelle Datenbankschema herausfinden und Datenbank updaten
        /// </summary>
        /// <param name="IsUpToDate"></param>
        /// <exception cref="SDatabaseException"/>
        /// <exception cref="SFileException"/>
        internal void UpdateToNextVersion(out Boolean IsUpToDate)
        {
            try
            {
                Trace.WriteLine("UpdateToNextVersion");               
                DatabaseManager.DatabaseManager UpdateManager = new DatabaseManager.DatabaseManager();
                // The version is re-read from the database on every call rather than kept in a
                // field, so each step sees the result of the previous script.
                int dbVersion = UpdateManager.GetSchemaInfo(m_strConnection);

                // Older schemas carry small numbers (131 to 168), newer ones six-digit numbers.
                // Cases 148 and 160 both run the v4.20-v4.30 script.
                switch (dbVersion)
                {
                    // Both of these versions are accepted as current, and no script runs for them.
                    case 501000:
                    case 510002:
                        IsUpToDate = true;
                        Trace.WriteLine("DB is UpToDate");
                        break;
                    case 500006:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv5.00-v5.01");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv5.00-v5.01.sql");
                        break;
                    case 440004:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv4.40-v5.00");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4.40-v5.00.sql");
                        break;
                    case 433000:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv4.33-v4.40");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4.33-v4.40.sql");
                        break;
                    case 168:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv4.31-v4.33");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4.31-v4.33.sql");
                        break;
                    case 165:
                        IsUpToDate = false;
                        Trace.WriteLine("ppbxupdv4.30-v4.31");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4.30-v4.31.sql");
                        break;
                    case 160:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv4.20-v4.30");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4.20-v4.30.sql");
                        break;
                    case 148:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv4.20-v4.30");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4.20-v4.30.sql");
                        break;
                    case 131:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupdv4-v4.10");
                        UpdateManager.executeSQLScript(m_strConnection, "ippbxupdv4-v4.10.sql");
                        break;
                    default:
                        // Any version without a case ends the whole update. The exception is
                        // caught below, logged and rethrown, so it propagates out of update501.
                        throw new SConfigException("Unkown DB Schema: "+ dbVersion);
                }
            }
            catch (SBaseException ex)
            {
                Trace.TraceError("UpdateToNextVersion Failed");
                Trace.TraceError("Message: {0}", ex.MessageSummary);
                throw ex;
            }
            catch (Exception ex)
            {
                Trace.TraceError("UpdateToNextVersion Failed");
                Trace.TraceError("Message: {0}", ex.Message);
                throw ex;
            }
        }

        public void SetLogFile(string fileName)
        {
            // Removes every listener in the process, including any added by other code, before
            // adding the console listener and exactly one file listener.
            Trace.Listeners.Clear();
            Trace.Listeners.Add(new ConsoleTraceListener());
            if (fileName == null || fileName.Length == 0)
            {
                // A null or empty name falls back to a fixed log file name in the temp directory.
                Trace.Listeners.Add(new TextWriterTraceListener(Path.GetTempPath() + "IpPbxDBConifg.log"));
            }
            else
            {
                Trace.Listeners.Add(new TextWriterTraceListener(fileName));
            }
            // AutoFlush writes each trace line through immediately, so the log is complete even if
            // the update throws.
            Trace.AutoFlush = true;
        }

        private bool checkForLogFile()
        {
            // ConsoleTraceListener derives from TextWriterTraceListener, so a console listener
            // alone also counts here. Once SetLogFile has run, later constructors therefore leave
            // logging unchanged.
            foreach (TraceListener curLsitener in Trace.Listeners)
            {
                if (curLsitener is TextWriterTraceListener)
                    return true;
            }
            return false;
        }

        #endregion

     

        
    }
}
