/*
 * Brings a reporting database schema up to revision 1000001 one script at a time, recording each
 * step in a shared UpdateReport. update keeps calling UpdateToNextVersion, which reads the current
 * revision, runs the single SQL script that moves it on, adds an Info message and reports whether
 * it is finished. The upgrade path is fixed: 600100, 600101, 600102, 600103, then 1000001. Any
 * other revision stops the run with an SConfigException.
 */
using System;
using System.Security.Cryptography;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using ZenmeDor.DatabaseManager;
using ZenmeDor.Properties;

namespace ZenmeDor.Update600
{
    internal class UpdateReportingDB
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CDS_UPDATESERVER,
            typeof (UpdateReportingDB));

        private string m_strConnection;
        /// <summary>
        /// Report shared with the caller, which receives one Info entry per script that has been
        /// run.
        /// </summary>
        private UpdateReport m_report;

        public string ConnectionString
        {
            get { return m_strConnection; }
        }

        public UpdateReportingDB(SDBConnection connection, UpdateReport report)
        {
            // The connection string is taken once here and used for every revision read and script
            // run.
            m_strConnection = connection.ConnectionString(false);
            m_report = report;
        }

        public void update(Setup setup)
        {
            try
            {
                ClassTrace.TraceInfo("Starting reporting database update for old versions");

                bool IsUpToDate = false;
                // Each pass applies at most one script. The loop ends only when the revision reads
                // 1000001, and any exception leaves it after being traced and rethrown.
                while (!IsUpToDate)
                    UpdateToNextVersion(out IsUpToDate, setup);
            }
            catch (SBaseException exc)
            {
                ClassTrace.TraceError("UpdateReportingDB Failed");
                ClassTrace.TraceError(string.Format("Message: {0}", exc.MessageSummary));
                throw exc;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("UpdateReportingDB Failed");
                ClassTrace.TraceError("Message: {0}", exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// Performs one upgrade step. IsUpToDate is set only on revision 1000001, and every other
        /// path either runs a script or throws.
        /// </summary>
        internal void UpdateToNextVersion(out bool IsUpToDate, Setup setup)
        {
            try
            {
                ClassTrace.TraceInfo("UpdateToNextVersion");
                var dbmgr = new DatabaseManager.DatabaseManager();
                var set = new Properties.Settings();
                // The revision is read fresh on every call, so each pass acts on whatever revision
                // the previous script left.
                int rev = dbmgr.GetSchemaInfo(m_strConnection);

                // Revisions 600000 to 600021 are rejected here unless EnableIUpdate is set. None
                // of them has a case below, so with the setting on they reach the default branch
                // and throw there instead.
                if (rev >= 600000 && rev < 600022 && !set.EnableIUpdate)
                    throw new SConfigException("Update of DB Schema " + rev + " is not supported");
                // Example: starting at 600101, pass one runs 600101-600102, pass two
                // 600102-600103, pass three 600103-1000001, and pass four finds 1000001 and ends
                // the loop.
                switch (rev)
                {
                    case 1000001:
                        IsUpToDate = true;
                        ClassTrace.TraceInfo("DB is UpToDate");
                        break;
                    case 600103:
                        IsUpToDate = false;
                        ClassTrace.TraceInfo("repupd600103-1000001.sql");
                        dbmgr.executeSQLScript(m_strConnection, "repupd600103-1000001.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update ReportingDB repupd600103-1000001 Done");
                        break;
                    case 600102:
                        IsUpToDate = false;
                        ClassTrace.TraceInfo("repupd600102-600103.sql");
                        dbmgr.executeSQLScript(m_strConnection, "repupd600102-600103.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update ReportingDB 600102-600103 Done");
                        break;
                    case 600101:
                        IsUpToDate = false;
                        ClassTrace.TraceInfo("repupd600101-600102.sql");
                        dbmgr.executeSQLScript(m_strConnection, "repupd600101-600102.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update ReportingDB 600101-600102 Done");
                        break;
                    case 600100:
                        IsUpToDate = false;
                        ClassTrace.TraceInfo("repupd600100-600101.sql");
                        dbmgr.executeSQLScript(m_strConnection, "repupd600100-600101.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update ReportingDB 600100-600101 Done");
                        break;
                    default:
                        // Reached for any revision not listed, including those below 600100.
                        throw new SConfigException("Unkown DB Schema: " + rev);
                }
            }
            catch (SBaseException exc)
            {
                ClassTrace.TraceError("UpdateToNextVersion Failed");
                ClassTrace.TraceError("Message: {0}", exc.MessageSummary);
                throw exc;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("UpdateToNextVersion Failed");
                ClassTrace.TraceError("Message: {0}", exc.Message);
                throw exc;
            }
        }
    }
}
