/*
 * Upgrades a database schema one version at a time until it reaches 1000003. On each pass it reads
 * the stored schema version, runs a fixed set of repair steps, runs the one SQL script mapped to
 * that version, and then reads the version again. update600 drives the loop and
 * UpdateToNextVersion performs a single pass. Some passes wrap extra C# work around their script:
 * constraint rebuilds before 700007-700008, and file data moves before and duplicate prefix
 * removal after 600113-600114. Every step uses the connection string fixed in the constructor,
 * except the local-site repair, which uses the admin connection from setup, and all steps write
 * progress to the same report and to Trace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using ZenmeDor.DatabaseManager;
using ZenmeDor.Properties;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Tracing;
using System.Data.Linq;
using System.Linq;

namespace ZenmeDor.Update600
{
    /// <summary>
    /// One instance serves one upgrade run against one database. The connection string and the
    /// report are set in the constructor and never replaced. update600 is the entry point that
    /// callers use.
    /// </summary>
    internal class Update600
    {
        /// <summary>
        /// Assigned only in the constructor. The repairs, the version read and every script run use
        /// this string. The one exception is the sync manager repair in UpdateToNextVersion, which
        /// uses the admin connection from setup.
        /// </summary>
        private string m_strConnection;
        /// <summary>
        /// The caller supplies this report and it is only appended to here. Each finished script
        /// adds an Info line. Each trunk group that loses its access prefix in PostUpdate600114
        /// adds a Warning line.
        /// </summary>
        private readonly UpdateReport m_report;

        /// <summary>
        /// Read-only view of the connection string the upgrade writes to. It has no setter, so the
        /// target database cannot change partway through a run.
        /// </summary>
        public string ConnectionString
        {
            get { return m_strConnection; }
        }


        /// <summary>
        /// Apart from reading the connection string, the constructor only stores state. No schema
        /// version is read and no script runs until update600 is called.
        /// </summary>
        public Update600(SDBConnection connection, UpdateReport report)
        {
            // The connection string is read once here. Every step of this upgrade uses this same
            // database.
            m_strConnection = connection.ConnectionString(false);
            m_report = report;
        }

        /// <summary>
        /// Runs the upgrade to the end. On a normal return the stored version is 1000003, change
        /// management has been reinitialised, and the SP script has run once more. A database
        /// already at 1000003 still gets one full pass, with the repairs and the terminal case. Any
        /// exception from a pass is traced and passed on to the caller. Scripts that finished
        /// before the failure stay applied, because nothing here rolls them back.
        /// </summary>
        public void update600(Setup setup)
        {
            try
            {
                Trace.WriteLine("Starting Database update for old versions");
                // Starts false so that the loop body runs at least once, even when the database
                // needs no script.
                var isUpToDate = false;
                // Each pass runs exactly one upgrade step, then reads the schema version again.
                // The loop relies on every script raising the stored version. A script that left
                // the version unchanged would run the same step again on the next pass. An unknown
                // or unsupported version throws, which ends the loop.
                while (!isUpToDate)
                {
                    // IsUpToDate is assigned in every case that does not throw, so the out
                    // parameter is always set on return.
                    UpdateToNextVersion(out isUpToDate, setup);

                }
            }
            catch (SBaseException e)
            {
                // SBaseException is caught first because it carries MessageSummary. Any other
                // exception falls through to the general handler below, which traces Message
                // instead. Both handlers pass the exception on, so the caller still sees the
                // failure.
                Trace.TraceError("update600 Failed");
                Trace.TraceError("Message: {0}", e.MessageSummary);
                throw e;
            }
            catch (Exception e)
            {
                // Covers every exception type that is not an SBaseException, for example errors
                // raised while a SQL script runs. It is traced and passed on in the same way.
                Trace.TraceError("update600 Failed");
                Trace.TraceError("Message: {0}", e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Performs one pass. It reads the version, refuses blocked versions, runs the repairs, and
        /// then runs the single case that matches the version. The out flag only says whether the
        /// terminal version was found. The new version comes from what each script stores in the
        /// database, and the next pass reads it again. Example: at 900008 this pass runs
        /// ippbxupd900008-900009.sql and sets the flag to false, and the next pass reads 900009.
        /// </summary>
        internal void UpdateToNextVersion(out bool IsUpToDate, Setup setup)
        {
            try
            {
                // Traced once per pass. The number of these lines in a trace therefore shows how
                // many steps a run took.
                Trace.WriteLine("UpdateToNextVersion");

                // A new manager and a new settings object are created on every pass. Nothing from
                // an earlier pass is reused except the database itself.
                var databaseManager = new DatabaseManager.DatabaseManager();
                // EnableIUpdate is read from this object, so the setting is checked again on every
                // pass rather than once per run.
                var settings = new Settings();

                //GetDBSchema
                var dbSchemaVersion = databaseManager.GetSchemaInfo(m_strConnection);
                // Schema versions 600000 to 600021 are refused here unless EnableIUpdate is set.
                // With the setting on, 600005 to 600021 reach their upgrade cases below, and
                // 600000 to 600004 are still refused by the switch.
                if (dbSchemaVersion >= 600000 && dbSchemaVersion < 600022 && !settings.EnableIUpdate)
                {
                    // This throw happens before the repairs, so a refused version gets no repairs
                    // or script from this pass. Example: 600010 with EnableIUpdate off throws
                    // here, and with the setting on it reaches the 600010 case and runs
                    // ippbxupd600010-600011.sql.
                    throw new SConfigException("Update of DB Schema " + dbSchemaVersion + " is not supported");
                }

                // These repairs run on every pass, before the version switch. That includes the
                // final pass on an up-to-date database, so they must stay repeatable without harm.
                PrelimaryUpdate();
                // RepairFavorits catches its own errors, but PrelimaryUpdate before it does not.
                // Of these two, only a failure in PrelimaryUpdate ends the pass, through the
                // handlers at the end of this method.
                RepairFavorits();

                // The sync manager works on the admin CDS connection from setup, not on
                // m_strConnection.
                var syncManager = new DMSyncManager(setup.AdminCDSConnection.ConnectionString(false));
                // Any exception raised here ends the pass before the version switch, so no script
                // runs on that pass. Because the connection comes from setup, this repair can
                // target a different database than the scripts do.
                syncManager.CheckAndRepairMultipleLocalSites();


                // Each case upgrades one version to the next. The case labels must match the
                // versions the scripts write, or the loop reaches the default branch and throws.
                switch (dbSchemaVersion)
                {
                    // This is the terminal version. It is the only case that sets IsUpToDate to
                    // true. Change management is reinitialised, and the SP script is applied each
                    // time the loop finishes.
                    case 1000003:
                        IsUpToDate = true;
                        Trace.WriteLine("DB is UpToDate");
                        // Change management is reinitialised before the SP script runs. If the SP
                        // script then fails, the reinitialisation has already taken place.
                        setup.ReinitChangeManagement();
                        m_report.AddMessage(ReportEntryType.Info, "ReinitChangeManagement. Done");

                        // Runs after every version script of this run, so it works against the
                        // final schema. Because this case ends every run, the SP script must stay
                        // safe to apply again on a database that already has it.
                        databaseManager.executeSQLScript(m_strConnection, "ippbxv6.00SP.sql");
                        Trace.WriteLine("ippbxv6.00SP.sql");
                        m_report.AddMessage(ReportEntryType.Info, "ippbxv6.00SP.sql Done");

                        break;
                    // This case and each case below it do the same three things: set the flag to
                    // false, run one script, and report it. The loop then reads whatever version
                    // the script stored. The top of the chain runs 1000001 to 1000002 to 1000003.
                    case 1000002:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd1000002-1000003.sql");
                        // Each case spells out its own script name, trace text and report text.
                        // Adding a version therefore means a new case with all three, plus a
                        // script that stores the version the next case expects.
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd1000002-1000003.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 1000002-1000003.sql Done");

                        break;
                    case 1000001:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd1000001-1000002.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd1000001-1000002.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 1000001-1000002 Done");

                        break;

                    // No 1000000 case exists. After this script the next pass must find 1000001,
                    // or the default branch throws.
                    case 900010:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900010-1000001.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900010-1000001.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900010-1000001 Done");

                        break;

                    // The 900000 chain climbs one number per script from 900000 to 900010, and
                    // each script moves the version up by exactly one.
                    case 900009:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900009-900010.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900009-900010.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900009-900010 Done");

                        break;

                    case 900008:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900008-900009.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900008-900009.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900008-900009 Done");

                        break;

                    case 900007:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900007-900008.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900007-900008.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900007-900008 Done");

                        break;

                    case 900006:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900006-900007.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900006-900007.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900006-900007 Done");

                        break;

                    case 900005:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900005-900006.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900005-900006.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900005-900006 Done");

                        break;

                    case 900004:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900004-900005.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900004-900005.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900004-900005 Done");

                        break;

                    case 900003:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900003-900004.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900003-900004.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900003-900004 Done");

                        break;

                    case 900002:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900002-900003.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900002-900003.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900002-900003 Done");

                        break;
                    case 900001:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900001-900002.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900001-900002.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900001-900002 Done");

                        break;
                    // 900000 is the entry point of the 900000 chain. Databases reach it from
                    // 800015 through the script below.
                    case 900000:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd900000-900001.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd900000-900001.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 900000-900001 Done");

                        break;

                    // The script named 800015-900000 leaves the 800000 chain. The next pass
                    // therefore lands on the 900000 case, not on an 800016 case, which does not
                    // exist.
                    case 800015:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800014-900000.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800015-900000.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800015-900000 Done");

                        break;

                    case 800014:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800014-800015.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800014-800015.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800014-800015 Done");

                        break;

                    case 800013:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800013-800014.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800013-800014.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800013-800014 Done");

                        break;

                    case 800012:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800012-800013.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800012-800013.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800012-800013 Done");

                        break;

                    case 800011:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800011-800012.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800011-800012.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800011-800012 Done");

                        break;

                    case 800010:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800010-800011.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800010-800011.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800010-800011 Done");

                        break;

                    case 800009:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800009-800010.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800009-800010.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800009-800010 Done");

                        break;

                    case 800008:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800008-800009.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800008-800009.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800008-800009 Done");

                        break;

                    case 800007:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800007-800008.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800007-800008.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800007-800008 Done");

                        break;

                    case 800006:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800006-800007.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800006-800007.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800006-800007 Done");

                        break;

                    case 800005:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800005-800006.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800005-800006.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800005-800006 Done");

                        break;

                    case 800004:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800004-800005.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800004-800005.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800004-800005 Done");

                        break;

                    case 800003:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800003-800004.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800003-800004.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800003-800004 Done");

                        break;

                    case 800002:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800002-800003.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800002-800003.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800002-800003 Done");

                        break;

                    case 800001:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800001-800002.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800001-800002.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800001-800002 Done");

                        break;

                    // 800000 opens the 800000 chain. It is reached from 700011, and from here the
                    // steps go one by one up to 800015.
                    case 800000:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd800000-800001.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd800000-800001.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 800000-800001 Done");

                        break;

                    // 700011 jumps to 800000. No 700012 case exists, so this script must store
                    // 800000 for the loop to continue.
                    case 700011:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700011-800000.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700011-800000.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700011-700000 Done");

                        break;

                    case 700010:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700010-700011.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700010-700011.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700010-700011 Done");

                        break;

                    case 700009:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700009-700010.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700009-700010.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700009-700010 Done");

                        break;

                    case 700008:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700008-700009.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700008-700009.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700008-700009 Done");

                        break;

                    // The SignalRelations constraints are rebuilt before the 700007-700008 script
                    // runs against that table.
                    case 700007:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700007-700008.sql");
                        // PrelimaryUpdate700008 catches and traces its own errors. The script on
                        // the next line therefore runs even when the constraint rebuild failed on
                        // both tries.
                        PrelimaryUpdate700008();
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700007-700008.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700007-700008 Done");

                        break;

                    case 700006:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700006-700007.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700006-700007.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700006-700007 Done");

                        break;

                    case 700005:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700005-700006.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700005-700006.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700005-700006 Done");

                        break;

                    case 700004:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700004-700005.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700004-700005.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700004-700005 Done");

                        break;

                    case 700003:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700003-700004.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700003-700004.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700003-700004 Done");

                        break;

                    case 700002:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700002-700003.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700002-700003.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700002-700003 Done");
                        break;

                    // 700001 is the lowest version of the 700000 chain. It is reached from 600116,
                    // because no 700000 case exists.
                    case 700001:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd700001-700002.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd700001-700002.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 700001-700002 Done");
                        break;

                    // 600116 jumps to 700001, skipping 700000. The script must store 700001 so
                    // that the next pass matches the case above.
                    case 600116:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600116-700001.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600116-700001.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600116-700001 Done");
                        break;

                    case 600115:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600115-600116.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600115-600116.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600115-600116 Done");
                        break;

                    case 600114:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600114-600115.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600114-600115.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600114-600115 Done");
                        break;

                    // The order matters here. The prelim step adds the Files columns and the
                    // FileData table and moves the data before the script runs. The post step
                    // clears duplicate access prefixes only after the script has run.
                    case 600113:
                        IsUpToDate = false;
                        Trace.WriteLine("Proceessing preliminary update step.");
                        m_report.AddMessage(ReportEntryType.Info, "Proceessing preliminary update step.");
                        // Most of its steps catch their own errors, so the script on the next
                        // lines still runs if some preliminary steps fail. Reading the list of
                        // file IDs is not caught there, and a failure in that read ends the pass
                        // before the script.
                        PrelimaryUpdate600114();
                        Trace.WriteLine("ippbxupd600113-600114.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600113-600114.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600113-600114 Done");
                        Trace.WriteLine("Proceessing post update step.");
                        // PostUpdate600114 catches its own errors. A failed cleanup is only traced
                        // and does not end the run.
                        PostUpdate600114();
                        break;

                    // From 600100 to 600113 each script again moves the version up by one, apart
                    // from the 600108 jump handled further down.
                    case 600112:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600112-600113.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600112-600113.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600112-600113 Done");
                        break;

                    case 600111:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600111-600112.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600111-600112.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600111-600112 Done");
                        break;

                    case 600110:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600110-600111.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600110-600111.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600110-600111 Done");
                        break;

                    // No 600109 case exists. This script takes 600108 straight to 600110.
                    case 600108:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600108-600110.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600108-600110.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600108-600110 Done");
                        break;

                    case 600107:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600107-600108.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600107-600108.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600107-600108 Done");
                        break;

                    case 600106:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600106-600107.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600106-600107.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600106-600107 Done");
                        break;

                    case 600105:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600105-600106.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600105-600106.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600105-600106 Done");
                        break;

                    case 600104:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600104-600105.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600104-600105.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600104-600105 Done");
                        break;

                    case 600103:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600103-600104.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600103-600104.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600103-600104 Done");
                        break;

                    case 600102:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600102-600103.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600102-600103.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600102-600103 Done");
                        break;

                    case 600101:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600101-600102.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600101-600102.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600101-600102 Done");
                        break;

                    case 600100:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600100-600101.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600100-600101.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600100-600101 Done");
                        break;

                    // Change management is reset before the jump to 600100, so it is not running
                    // against the schema this script rewrites.
                    case 600024:
                        IsUpToDate = false;
                        setup.ResetChangeManagement();

                        Trace.WriteLine("ippbxupd6000xx-600100sql");
                        // This script is the only route from the 6000xx range into the 600100
                        // chain. On the next pass the loop expects 600100.
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd6000xx-600100.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 6000xx-600100 Done");
                        break;

                    case 600023:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600023-600024sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600023-600024.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600023-600024 Done");
                        break;

                    // 600022 and 600023 are the first versions that pass the EnableIUpdate check
                    // at the top without the setting. Databases below 600022 only get here after
                    // the setting let them climb through the cases below.
                    case 600022:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600022-600023sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600022-600023.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600022-600023 Done");
                        break;

                    // From here down to 600005 each case is reached only when EnableIUpdate is on.
                    // The steps climb one by one until 600022, where the check at the top no
                    // longer applies.
                    case 600021:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600021-600022sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600021-600022.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600021-600022 Done");
                        break;

                    case 600020:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600020-600021sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600020-600021.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600020-600021 Done");
                        break;

                    case 600019:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600019-600020sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600019-600020.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600019-600020 Done");
                        break;

                    case 600018:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600018-600019sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600018-600019.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600018-600019 Done");
                        break;

                    case 600017:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600017-600018sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600017-600018.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600017-600018 Done");
                        break;

                    case 600016:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600016-600017sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600016-600017.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600016-600017 Done");
                        break;

                    case 600015:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600015-600016sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600015-600016.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600015-600016 Done");
                        break;

                    case 600014:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600014-600015sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600014-600015.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600014-600015 Done");
                        break;

                    case 600013:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600013-600014sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600013-600014.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600013-600014 Done");
                        break;

                    case 600012:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600012-600013sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600012-600013.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600012-600013 Done");
                        break;

                    case 600011:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600011-600012sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600011-600012.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600011-600012 Done");
                        break;

                    case 600010:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600010-600011sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600010-600011.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600010-600011 Done");
                        break;

                    case 600009:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600009-600010.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600009-600010.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600009-600010 Done");
                        break;

                    case 600008:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600008-600009.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600008-600009.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600008-600009 Done");
                        break;

                    case 600007:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600007-600008.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600007-600008.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600007-600008 Done");
                        break;

                    case 600006:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600006-600007.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600006-600007.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600006-600007 Done");
                        break;

                    case 600005:
                        IsUpToDate = false;
                        Trace.WriteLine("ippbxupd600005-600006.sql");
                        databaseManager.executeSQLScript(m_strConnection, "ippbxupd600005-600006.sql");
                        m_report.AddMessage(ReportEntryType.Info, "Update 600005-600006 Done");
                        break;

                    // These versions are listed so that they get the "not supported" message
                    // instead of the unknown-schema message. They can only reach the switch when
                    // EnableIUpdate is on. Without the setting the check at the top throws first.
                    case 600000:
                    case 600001:
                    case 600002:
                    case 600003:
                    case 600004:
                        throw new SConfigException("Update of DB Schema " + dbSchemaVersion + " not supported");

                    default:
                        // Every version without a case ends here. That includes versions above
                        // 1000003, versions below 600000, and numbers skipped by a jump, such as
                        // 600109 or 700000.
                        throw new SConfigException("Unkown DB Schema: " + dbSchemaVersion);
                }
            }
            catch (SBaseException e)
            {
                // Both handlers only trace and rethrow. The out flag is never read after a throw,
                // because update600 leaves its loop through its own rethrow.
                Trace.TraceError("UpdateToNextVersion Failed");
                Trace.TraceError("Message: {0}", e.MessageSummary);
                throw e;
            }
            catch (Exception e)
            {
                Trace.TraceError("UpdateToNextVersion Failed");
                Trace.TraceError("Message: {0}", e.Message);
                throw e;
            }
        }


        /// <summary>
        /// Each repair has its own try block, so one failure is traced and the others still run.
        /// </summary>
        private void HotFix1DB600022()
        {
            // One manager serves every block in this method. Each block builds its own command
            // array and sends it in one executeSQLCommand call.
            DatabaseManager.DatabaseManager databaseManager = new DatabaseManager.DatabaseManager();
            try
            {
                String[] sqlCommands = new String[1];
                // Only rows still set to 23 are changed. Other port values are kept.
                sqlCommands[0] = "Update dbo.GlobalConfig Set SmtpPort=25 Where SmtpPort=23";
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                // A failed block is only traced, and the next block still runs. The port rewrite
                // is harmless to repeat, because once no row holds 23 it changes nothing.
                Trace.TraceError("SmtpPort HotFix Failed: " + e.Message);
            }

            try
            {
                String[] sqlCommands = new String[2];
                var sb = new StringBuilder("");
                sb.AppendLine("CREATE VIEW dbo.InternalNumbersView");
                sb.AppendLine("AS");
                sb.AppendLine("SELECT     Number");
                sb.AppendLine("FROM         dbo.InternalNumbers");
                // UNION ALL keeps duplicates. A number that is both an internal number and an
                // access prefix therefore appears twice in the view, which lets a count on the
                // view reveal the clash.
                sb.AppendLine("UNION ALL");
                // The COLLATE fixes the collation of the prefix column, so both halves of the
                // UNION ALL give Number a single collation.
                sb.AppendLine("SELECT     AccessPrefix COLLATE SQL_Latin1_General_Cp850_CI_AI AS Number");
                sb.AppendLine("FROM         dbo.PortBundle");
                // Empty prefixes are left out. NULL prefixes are left out as well, because
                // LEN(NULL) is NULL and the comparison with 0 is not true, so a trunk group
                // without a prefix adds no row.
                sb.AppendLine("WHERE     (LEN(AccessPrefix) > 0)");
                // The view is dropped and then created again in one call, because CREATE VIEW
                // fails while the old view exists.
                sqlCommands[0] = "drop view dbo.InternalNumbersView";
                sqlCommands[1] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                Trace.TraceError("InternalNumbersView HotFix Failed: " + e.Message);
            }

            // Dropping the trigger is a separate step, so a missing trigger does not prevent it
            // from being created below.
            try
            {
                String[] sqlCommands = new String[1];
                sqlCommands[0] = "drop trigger dbo.ixtenex_ValidatePortParameters";
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                // A failed drop is logged at information level only, and the create in the next
                // block runs whether or not the drop succeeded.
                Trace.TraceInformation("dropping ixtenex_ValidatePortParameters Failed: " + e.Message);
            }

            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");
                sb.AppendLine("CREATE TRIGGER dbo.ixtenex_ValidatePortParameters");
                sb.AppendLine("ON dbo.PortParameters ");
                sb.AppendLine("FOR INSERT, UPDATE");
                // NOT FOR REPLICATION stops the trigger from firing when replication agents write
                // PortParameters rows.
                sb.AppendLine("NOT FOR REPLICATION");
                sb.AppendLine("AS");
                sb.AppendLine("");
                sb.AppendLine("declare @numNonUniqueSIPUserIDs int");
                sb.AppendLine("");
                // The count covers all rows the statement inserted or updated. One rejected
                // SIPUserID row is enough to raise the error for the whole statement.
                sb.AppendLine("select @numNonUniqueSIPUserIDs = count(PortID)");
                sb.AppendLine("from  inserted");
                // Counts the inserted SIPUserID rows that the uniqueness function rejects. Any
                // such row raises an error.
                sb.AppendLine("where inserted.Name = 'SIPUserID' AND dbo.ixtenex_CheckUniqueSIPUserIDForSIPGW(inserted.ValueString, inserted.PortID)=Cast(0 as bit)");
                sb.AppendLine("\t");
                sb.AppendLine("if (@numNonUniqueSIPUserIDs>0)");
                sb.AppendLine("begin");
                // Severity 16 marks a user error. Unlike the phonebook trigger below, this trigger
                // raises the error without an explicit rollback.
                sb.AppendLine(" raiserror ('SIPUserID is already configured by another SIP Gateway Trunk.',16,1)");
                sb.AppendLine("");
                sb.AppendLine("end");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                Trace.TraceError("Creating ixtenex_ValidatePortParameters Failed: " + e.Message);
            }


            try
            {
                String[] sqlCommands = new String[1];
                // Trailing blanks are trimmed so equal filters with and without padding compare
                // the same.
                sqlCommands[0] = "UPDATE dbo.RoutedNumbers SET NumberFilter = RTRIM(NumberFilter)";
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                Trace.TraceInformation("Triming NumberFilters in RoutedNumbers Failed: " + e.Message);
            }

            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");
                // No drop comes before this create. If the trigger already exists the create
                // fails, and that failure is only traced at information level.
                sb.AppendLine("CREATE TRIGGER [ixtenex_uniqueEditablePhoneBook]  ");
                sb.AppendLine("ON dbo.EditablePhonebook ");
                sb.AppendLine("FOR INSERT, UPDATE");
                sb.AppendLine("NOT FOR REPLICATION");
                sb.AppendLine("AS");
                sb.AppendLine("declare @numUserAliases int,");
                sb.AppendLine("  @numPortNames int,");
                sb.AppendLine("  @numUserNames int,");
                sb.AppendLine("  @numGroupNames int,");
                sb.AppendLine("  @numSIPUserIDs int");
                sb.AppendLine("set @numUserAliases   = 0");
                sb.AppendLine("set @numPortNames     = 0");
                sb.AppendLine("set @numUserNames  = 0");
                sb.AppendLine("set @numGroupNames    = 0");
                sb.AppendLine("set @numSIPUserIDs    = 0");
                sb.AppendLine("");
                // Each count is the number of inserted rows whose Name collides with one source.
                // The sources are checked in turn: user H323 aliases, port names, user names, then
                // group names.
                sb.AppendLine("select @numUserAliases = count(Name)");
                sb.AppendLine("  from  inserted");
                sb.AppendLine("  where Name in (select H323Alias from Users)");
                // Each category is checked only while no duplicate has been found, so the first
                // match skips the rest. @numSIPUserIDs stays 0 and adds nothing to the total.
                sb.AppendLine("/* if no duplicate found yet, continue */");
                sb.AppendLine("if (@numUserAliases = 0)");
                sb.AppendLine("  begin");
                sb.AppendLine("      select @numPortNames = count(Name)");
                sb.AppendLine("          from  inserted");
                sb.AppendLine("          where Name in (select Name from Port)");
                sb.AppendLine("      /* if no duplicate found yet, continue */");
                sb.AppendLine("     if (@numPortNames = 0)");
                sb.AppendLine("     begin");
                sb.AppendLine("         select @numUserNames = count(Name)");
                sb.AppendLine("          from  inserted");
                sb.AppendLine("          where Name in (select Name from Users)");
                sb.AppendLine("         /* if no duplicate found yet, continue */");
                sb.AppendLine("          if (@numUserNames = 0)");
                sb.AppendLine("              begin");
                sb.AppendLine("                  select @numGroupNames = count(Name)");
                sb.AppendLine("                  from  inserted");
                sb.AppendLine("                  where Name in (select Name from Groups)");
                sb.AppendLine("              end");
                sb.AppendLine("      end");
                sb.AppendLine("  end");
                // Any count above zero fails the statement. For example, one inserted entry named
                // like an existing group gives 1 and triggers the error.
                sb.AppendLine("  if ( (@numUserAliases + @numPortNames + @numUserNames + @numGroupNames + @numSIPUserIDs)>0)");
                sb.AppendLine("  begin");
                sb.AppendLine("      raiserror ('Name of phonebook entry is not unique. It is already defined for another user, port or phonebook entry.',16,1)");
                // The rollback undoes the insert or update that fired the trigger.
                sb.AppendLine("      rollback transaction");
                sb.AppendLine(" end");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                Trace.TraceInformation("Creating Trigger on EditablePhoneBook failed: " + e.Message);
            }
        }


        /// <summary>
        /// Every step has its own try block, so one failure is traced and the later steps still
        /// run. On a repeated run, for example, the ALTER fails on the existing columns but the
        /// table creation and file moves still go ahead.
        /// </summary>
        private void PrelimaryUpdate600114()
        {
            // The steps run in a fixed order: add the columns, fill defaults, set sizes, create
            // FileData, add its key, then move the data. The data moves come last, after the new
            // columns and the FileData table exist.
            DatabaseManager.DatabaseManager databaseManager = new DatabaseManager.DatabaseManager();

            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");
                // All three new columns allow NULL, so the ALTER succeeds on a table that already
                // holds rows. On a second run it fails because the columns exist, and that failure
                // is only traced.
                sb.AppendLine("ALTER TABLE dbo.Files ADD");
                sb.AppendLine("    FileSize int NULL,");
                sb.AppendLine("    FileDataLocation tinyint NULL,");
                sb.AppendLine("    FileDataID uniqueidentifier NULL");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                // The next blocks still run after this failure. If the columns were never added,
                // their UPDATE statements fail in turn and are traced the same way.
                Trace.TraceError("Updating File table failed: " + e.Message);
            }


            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");
                // Every row first gets size 0, storage location 1, and a FileDataID equal to its
                // FileID. This links each file to its FileData row by the same GUID.
                sb.AppendLine("UPDATE Files Set FileSize = 0, FileDataLocation = 1, FileDataID=FileID");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                // This UPDATE has no WHERE clause, so on a repeated run it resets every row to
                // size 0 again. The next block then restores the real size wherever FileData still
                // holds data.
                Trace.TraceError("Setting default values for new columns failed: " + e.Message);
            }

            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");
                // Only rows whose FileData is not null get their real byte length, so rows without
                // data keep size 0.
                sb.AppendLine("UPDATE Files Set FileSize = DATALENGTH(FileData) WHERE DATALENGTH(FileData) is not null");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                Trace.TraceError("Setting new column values failed: " + e.Message);
            }

            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");
                // The table is created only when it is missing, so this step can run more than
                // once.
                sb.AppendLine("if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[FileData]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)");
                sb.AppendLine("CREATE TABLE [dbo].[FileData] (");
                sb.AppendLine("    [FileDataID] [uniqueidentifier] NOT NULL ,");
                sb.AppendLine("    [Valid] [bit] NOT NULL ,");
                sb.AppendLine("    [LastUploadTime] [datetime] NOT NULL ,");
                // The content column allows NULL, so a FileData row can exist before its bytes are
                // stored.
                sb.AppendLine("    [FileData] [image] NULL ");
                sb.AppendLine(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                Trace.TraceError("Creating FileData table failed: " + e.Message);
            }

            try
            {
                String[] sqlCommands = new String[1];
                var sb = new StringBuilder("");

                // WITH NOCHECK adds the primary key without checking rows already in the table.
                sb.AppendLine("ALTER TABLE [dbo].[FileData] WITH NOCHECK ADD ");
                sb.AppendLine("    CONSTRAINT [PK_FileData] PRIMARY KEY  CLUSTERED ");
                sb.AppendLine("(");
                sb.AppendLine("    [FileDataID]");
                sb.AppendLine(")  ON [PRIMARY] ");
                sqlCommands[0] = sb.ToString();
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                // A failure to add the key is traced under the same text as the table creation, so
                // the trace alone does not tell the two apart.
                Trace.TraceError("Creating FileData table failed: " + e.Message);
            }

            // Files are moved one by one, so a single failed move is traced and the rest still
            // move.
            DMFiles dmFiles = new DMFiles(new SDBConnection(m_strConnection));
            // The IDs are read once, before the loop. An exception from this call is not caught in
            // this method and ends the pass through the handlers in UpdateToNextVersion.
            Guid[] fileIDs = dmFiles.GetAllFileIDs();
            foreach (Guid fileID in fileIDs)
            {
                try
                {
                    // Each file is moved in its own call. Earlier moves stay done if a later one
                    // fails.
                    dmFiles.MoveFileFromFiles2FileData(fileID);
                }
                catch (Exception e)
                {
                    Trace.TraceInformation("Moving FileData failed: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Finds trunk groups whose access prefix appears more than once among all internal
        /// numbers, and removes that prefix. Every trunk group in a duplicate set loses it, not
        /// just one. Example: two groups both using "0" are both left without a prefix.
        /// </summary>
        private void PostUpdate600114()
        {
            // A single manager runs the duplicate query. Changes to trunk groups go through
            // DMPortBundle, not through raw SQL.
            DatabaseManager.DatabaseManager databaseManager = new DatabaseManager.DatabaseManager();
            try
            {
                String[] sqlCommands = new String[1];
                StringBuilder sb = new StringBuilder("");
                // The COLLATE clause compares the prefix under the same collation as the view's
                // Number column. Without it the IN comparison can fail on a collation conflict.
                sb.AppendLine("Select PortBundleID from PortBundle where AccessPrefix COLLATE SQL_Latin1_General_Cp850_CI_AI in (");
                sb.AppendLine("SELECT AllInternalNumbersView.Number");
                sb.AppendLine("FROM         AllInternalNumbersView");
                sb.AppendLine("GROUP BY Number");
                // HAVING COUNT > 1 keeps only numbers that occur more than once in
                // AllInternalNumbersView. Example: if "0" appears twice, every trunk group whose
                // prefix is "0" is selected.
                sb.AppendLine("HAVING COUNT(AllInternalNumbersView.Number)>1)");
                sqlCommands[0] = sb.ToString();

                // The query text is taken from the array, but only the SELECT string is passed
                // here. The array itself is never sent as a command. Only the first result table
                // is read.
                DataSet ds = databaseManager.executeSQLQuery(m_strConnection, sqlCommands[0], "PortBundle");
                // With no duplicates nothing is loaded or changed, and no warning is written.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DMPortBundle dmPortBundle = new DMPortBundle(m_strConnection);
                    DataSetPortBundle dataSetPortBundle = new DataSetPortBundle();

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The dataset is reused, so it is cleared before each load. Index 0 is
                        // then the single loaded trunk group.
                        dataSetPortBundle.Clear();
                        // The cast expects PortBundleID as an int. Any other type would throw and
                        // fall to the catch below, which also skips the rows not yet handled.
                        int id = (int)dr[0];
                        // Loads just the one trunk group row, with no subtables and no ordering,
                        // into the cleared dataset.
                        dmPortBundle.fillDataSetByID(ref dataSetPortBundle, new OrderBy[0], id, DMPortBundle.SubtableNames.None);
                        // The prefix becomes NULL, not an empty string, so the trunk group is left
                        // with no access prefix at all.
                        dataSetPortBundle.PortBundle[0].SetAccessPrefixNull();
                        // Each trunk group is saved immediately. Groups handled before a failure
                        // keep their change even if a later one fails.
                        dmPortBundle.updateDataSet(dataSetPortBundle);

                        // The warning goes to both the event log and the report, so the
                        // administrator learns which trunk group lost its prefix.
                        string message = string.Format("The AccessPrefix of the TrunkGroup '{0}' has been removed because the AccessPrefix was not unique. A non unique access prefix will removed from all TrunkGroups.", dataSetPortBundle.PortBundle[0].Name);
                        SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Warning, SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs.DatabaseUpgradeProblem, message);
                        m_report.AddMessage(ReportEntryType.Warning, message);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one in the query itself, is only traced. The upgrade goes
                // on, and the prefixes not yet handled keep their values.
                Trace.TraceInformation("PostUpdate600114 failed: " + e.Message);
            }
        }

        /// <summary>
        /// Drops the SignalRelations site foreign key and the old unique constraint. It then
        /// recreates the unique constraint with SiteId included, and adds a foreign key from
        /// SignalToSiteId to ConnectedSites.
        /// </summary>
        private void PrelimaryUpdate700008()
        {
            DatabaseManager.DatabaseManager databaseManager = new DatabaseManager.DatabaseManager();
            // The array is declared outside the try so that the catch can reuse the two add
            // statements from it.
            String[] sqlCommands = new String[4];
            try
            {
                var sb = new StringBuilder("");
                // The foreign key to Sites is dropped first. A rerun fails at this statement once
                // the key is gone, which sends the work to the retry in the catch.
                sb.AppendLine("ALTER TABLE dbo.SignalRelations");
                sb.AppendLine("DROP CONSTRAINT FK_SignalRelations_Sites");


                sqlCommands[0] = sb.ToString();
                // The old unique constraint must be dropped before one with the same name and a
                // wider key can be added in the third statement.
                sqlCommands[1] = "ALTER TABLE dbo.SignalRelations DROP CONSTRAINT IX_SignalRelationsUnique";

                sb = new StringBuilder("");
                sb.AppendLine("ALTER TABLE dbo.SignalRelations ADD CONSTRAINT");
                sb.AppendLine("IX_SignalRelationsUnique UNIQUE NONCLUSTERED ");
                sb.AppendLine("(");
                sb.AppendLine("UserId,");
                sb.AppendLine("GroupId,");
                sb.AppendLine("Type,");
                sb.AppendLine("SignalToUserId,");
                sb.AppendLine("SignalToGroupId,");
                sb.AppendLine("SignalToSiteId,");
                // SiteId is the last key column. Relations that are equal in every other column
                // but belong to different sites no longer collide.
                sb.AppendLine("SiteId ) ON [PRIMARY]");
                sqlCommands[2] = sb.ToString();

                sb = new StringBuilder("");
                sb.AppendLine("ALTER TABLE [dbo].[SignalRelations] ADD ");
                sb.AppendLine("CONSTRAINT [FK_SignalRelations_ConnectedSites] FOREIGN KEY ");
                sb.AppendLine("(");
                sb.AppendLine("[SignalToSiteId]");
                sb.AppendLine(") REFERENCES [dbo].[ConnectedSites] (");
                // Every existing SignalToSiteId must match a ConnectedIpPbxID, or adding this
                // foreign key fails.
                sb.AppendLine("[ConnectedIpPbxID]");
                sb.AppendLine(")");
                sqlCommands[3] = sb.ToString();

                // All four statements go to the database in one call, in array order: two drops,
                // then two adds.
                databaseManager.executeSQLCommand(m_strConnection, sqlCommands);
            }
            catch (Exception e)
            {
                // If the full batch fails, for example because the drops were already done on an
                // earlier run, only the two add statements are tried again.
                try
                {
                    String[] addCommand = new String[2];
                    addCommand[0] = sqlCommands[2];
                    addCommand[1] = sqlCommands[3];

                    databaseManager.executeSQLCommand(m_strConnection, addCommand);
                }
                catch (Exception e2)
                {
                    // If the retry fails too, both errors are traced and the method returns
                    // normally. The 700007-700008 script still runs after it.
                    Trace.WriteLine("PrelimaryUpdate700008 action failed:");
                    Trace.WriteLine("First try: {0}", e.InnerException.Message);
                    Trace.WriteLine("Second try: {0}", e2.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Holds one row of the duplicate SIP user ID query. Type is "trunk" or "user", and Id is
        /// the PortID or the UserID to match.
        /// </summary>
        private class SipUserID
        {
            public string Type { get; set; }
            /// <summary>
            /// Holds the PortID for trunk rows and the UserID for user rows. Only trunk rows are
            /// used by makeUnqique.
            /// </summary>
            public int Id { get; set; }
            public string SipUserId { get; set; }
        }

        /// <summary>
        /// Appends a running number to every trunk entry of one duplicate group. The counter
        /// restarts at 1 for each group, and user entries are left as they are. Example: "abc" held
        /// by a user, trunk 12 and trunk 15 becomes user "abc", trunk 12 "abc(1)" and trunk 15
        /// "abc(2)".
        /// </summary>
        private void makeUnqique(DataContext dc, List<SipUserID> notUniqueSipUserId)
        {
            // The counter is local to each call. Numbers are therefore counted within one
            // duplicate group and never across groups.
            int i = 0;
            string command;
            foreach (var item in notUniqueSipUserId)
            {
                // User rows are skipped without using a number, so the suffixes stay consecutive
                // among trunks. If a group holds only trunks, every trunk is renamed, including
                // the first. Example: trunks 3 and 4 sharing "x" become "x(1)" and "x(2)".
                if (item.Type.Equals("trunk", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The counter is pre-incremented, so the first trunk gets "(1)" rather than
                    // "(0)".
                    command = string.Format("update dbo.PortParameters set [ValueString] =  [ValueString] +'({0})' where PortID = {1} and Name = 'SipUserID' ", ++i, item.Id);
                    Trace.WriteLine(command);
                    // Each rename is sent at once through the caller's DataContext. Renames made
                    // before a failure stay in place, and the exception goes back through
                    // PrelimaryUpdate.
                    dc.ExecuteCommand(command, new object[0]);
                }
            }
        }



        /// <summary>
        /// Finds SIP user IDs shared by trunks (PortParameters) and users, then makes the trunk
        /// values distinct. Duplicates are handled one run of equal IDs at a time.
        /// </summary>
        private void PrelimaryUpdate()
        {
            // The same DataContext runs the query and, through makeUnqique, every rename. It is
            // disposed when this block ends.
            using (DataContext dc = new DataContext(m_strConnection))
            {
                // Only IDs that occur more than once are returned. The ORDER BY puts all rows with
                // the same ID next to each other, and the grouping loop below depends on that.
                var sqlCmd = @"DECLARE @SipUserIDs TABLE ( [Type] nvarchar(40), [Id] int, [SipUserID] nvarchar(40))
insert into  @SipUserIDs ([Type], Id, SipUserID)
     Select 'trunk', PortID, [ValueString] as SipUserID
    FROM         dbo.PortParameters
    WHERE     (Name = 'SipUserID') and [ValueString] is not null
    union all
    Select 'user' Typ, UserID, SipUserID from users where SIPUserID is not null

Select * from @SipUserIDs where SipUserID in 
	(Select SipUserID from @SipUserIDs group by SipUserID having COUNT(1) > 1)
order by  SipUserID ";


                // Rows are mapped onto SipUserID by column name. Renaming a column in the query or
                // a property in the class breaks the mapping.
                var notUniqueSipUserId = dc.ExecuteQuery<SipUserID>(sqlCmd).ToList();
                // ToList reads all duplicate rows before any rename runs, so the renames cannot
                // change the rows being grouped. An empty result means there are no duplicates and
                // nothing is written.
                if (notUniqueSipUserId.Count > 0)
                {
                    Trace.WriteLine(string.Format("Found {0} unique SipUserIDs", notUniqueSipUserId.Count));

                    var sb = new StringBuilder();
                    var sameUsers = new List<SipUserID>();
                    // Consecutive rows with an equal ID, ignoring case, form one group. When the
                    // ID changes, the group collected so far is processed and a new group starts
                    // with the current row.
                    foreach (var item in notUniqueSipUserId)
                    {
                        // The first row in the list, or the first row after a group was handled,
                        // opens a new group.
                        if (sameUsers.Count == 0)
                        {
                            sameUsers.Add(item);
                            Trace.WriteLine(string.Format("Not unique SipUserID on {0}: {1}", item.Type, item.SipUserId));
                        }
                        else if (sameUsers.Last().SipUserId.Equals(item.SipUserId, StringComparison.InvariantCultureIgnoreCase))
                        {
                            sameUsers.Add(item);
                            Trace.WriteLine(string.Format("Not unique SipUserID on {0}: {1}", item.Type, item.SipUserId));
                        }
                        else
                        {
                            // A different ID closes the previous group. Example: the rows abc,
                            // ABC, xyz form the group abc/ABC, which is renamed here when xyz
                            // arrives, and xyz then starts the next group. A row that starts a
                            // group this way is not traced.
                            makeUnqique(dc, sameUsers);
                            sameUsers.Clear();
                            sameUsers.Add(item);
                        }
                    }

                    // The last group never meets a following row with a different ID, so it is
                    // processed here after the loop.
                    if (sameUsers.Count > 0)
                    {
                        makeUnqique(dc, sameUsers);
                    }

                    sameUsers.Clear();
                }
            }
        }


        /// <summary>
        /// Favourites in users' "mobile" name key lists that point to an entity but have no site
        /// are given the local site. If no local site exists, the subquery yields NULL and the
        /// entries stay without a site. If several sites are marked local, TOP 1 picks one of them.
        /// </summary>
        private void RepairFavorits()
        {

            // Failures are only traced, so a failed repair does not stop the upgrade.
            try
            {
                // Opens its own DataContext on the same connection string, separate from the one
                // PrelimaryUpdate used.
                using (DataContext dc = new DataContext(m_strConnection))
                {
                    // The inner join to users limits the repair to name key lists that belong to
                    // an existing user. Once a site is set, the IS NULL test skips the entry, so
                    // running this on every pass changes nothing further. Entries stay NULL only
                    // while no local site exists.
                    var sqlCmd = @"update [dbo].[NameKeyListEntry] set IpPbxSiteID = (select top 1 ConnectedIpPbxID from dbo.ConnectedSites where IsLocalSite = 1) where NameKeyListEntryID in (
SELECT [NameKeyListEntry].NameKeyListEntryID
  FROM [dbo].[NameKeyListEntry]
inner join [dbo].[NameKeyList] on NameKeyList.NameKeyListID=NameKeyListEntry.NameKeyListID
inner join dbo.users on users.userID = [NameKeyList].UserID
where IpPbxSiteID is null
and NameKeyList.Name = 'mobile'
and IpPbxEntityID is not null)
";
                    Trace.WriteLine(sqlCmd);
                    // The number of rows changed is not used. A run that changes nothing looks the
                    // same in the trace as one that changes many rows.
                    dc.ExecuteCommand(sqlCmd, new object[0]);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

    }
}
