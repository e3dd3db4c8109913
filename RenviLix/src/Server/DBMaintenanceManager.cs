/*
 * Keeps one shared instance that collects size, version and option data about the configuration
 * database, so callers can report it and the service can warn before space runs out. Init creates
 * the instance with or without a maintenance connection. The constructor reads the warning
 * thresholds, refreshes once and, only when a connection exists, starts an hourly timer. Every
 * refresh resets all cached values, reads the server through the connection, feeds the size
 * counter and raises rate-limited event log warnings for low database and file system space. The
 * timer follows each refresh with a statistics update, which runs only if that refresh recorded no
 * error, and Init must run before any other static member is called.
 */
using System;
using System.Diagnostics;

using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;

using LanvaNex;
using LanvaNex.Datamanager;

using RenviLix.Properties;
using Settings = RenviLix.Properties.Settings;
using System.Timers;

namespace RenviLix.Server
{
    public class DBMaintenanceManager
    {
        static public void Init(SDBConnection con)
        {
            singleton = new DBMaintenanceManager(con);
        }
        static public void Init()
        {
            singleton = new DBMaintenanceManager(null);
        }
        static public void Deinit()
        {
            // Stops only the hourly refresh; the instance stays in place, so GetCurrentDBSize and
            // TraceDBInfo still refresh on demand afterwards.
            singleton.updateInfoTimer.Enabled = false;
            singleton.updateInfoTimer.Stop();
        }
        static public void GetCurrentDBSize(out Int64 DBUsedSpaceKB, out Int64 DBMaxSpaceKB, out string DatabaseProduct)
        {
            // Refreshes on every call, so each size query costs a server round trip; without a
            // connection the results are zero sizes and the product text "unavailable
            // unavailable".
            singleton.UpdateInformations();

            // Database version
            DatabaseProduct = string.Format("{0} {1}", singleton.sqlProductName, singleton.sqlEdition);

            DBUsedSpaceKB = singleton.sqlUsedSizeKB;
            // The maximum is held as int and widened here; it stays 0 when no limit was read.
            DBMaxSpaceKB = singleton.sqlMaxFileSizeKB;
        }
        public static void TraceDBInfo(STraceInfo trace, bool updateInfo)
        {
            string traceString = STrace.GetCurrentMethodName();

            // Any exception, including the one raised when Init has not run and the singleton is
            // null, is traced and swallowed instead of reaching the caller.
            try
            {
                if (updateInfo)
                    singleton.UpdateInformations();

                ClassTrace.Trace(traceString, "Database Product Name: {0} {1}", singleton.sqlProductName, singleton.sqlEdition);
                ClassTrace.Trace(traceString, "Database Product Version: {0}", singleton.sqlProductVersion);
                string MaxFileSize;
                // Only a throttled database has a meaningful maximum; otherwise the text is
                // "unlimited" whatever sqlMaxFileSizeKB holds.
                if (singleton.isThrottled)
                    MaxFileSize = string.Format("{0:n0} kb", singleton.sqlMaxFileSizeKB);
                else
                    MaxFileSize = "unlimited";
                ClassTrace.Trace(traceString, "Database Size: Used {0:n0} kb / Max {1}", singleton.sqlUsedSizeKB, MaxFileSize);
                ClassTrace.Trace(traceString, "Current Database File Size: {0:n0} kb ", singleton.sqlFileSizeKB);
                ClassTrace.Trace(traceString, "Database Options: Autoclose: {0}, Autoshrink: {1}", singleton.autoclose, singleton.autoshrink);
                if (singleton.m_Connection != null)
                    ClassTrace.Trace(traceString, "Maintenance Connection Instance: {0}, Database: {1}"
                        , singleton.m_Connection.DBInstance, singleton.m_Connection.DBName);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(traceString, "Failed: {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(ex);
            }
        }

        #region Settings
        private static readonly STraceInfo ClassTrace
            = new STraceInfo(TraceModules.WSWorkerThread, typeof(DBMaintenanceManager));

        /// <summary>
        /// Set only by Init; every static member reads it without a null check.
        /// </summary>
        private static DBMaintenanceManager singleton = null;
        #endregion

        #region class instances
        /// <summary>
        /// Maintenance connection to operate with the database. If null more limited operations are possible
        /// </summary>
        private SDBConnection m_Connection;

        /// <summary>
        /// Set by a failed refresh; statistics updates are skipped until a later refresh reads the
        /// database again and clears it.
        /// </summary>
        private Exception m_LastException;

        /// <summary>
        /// database product name (MSSQL / MSSQL Express)
        /// </summary>
        private string sqlProductName;
        /// <summary>
        ///  product edition / version
        /// </summary>
        private string sqlEdition;

        private string sqlProductVersion;
        private string sqlFileVersion;
        private Int64 sqlFileSizeKB;
        private Int64 sqlUsedSizeKB;
        private bool isThrottled;
        private int sqlServerMajorVersion;
        /// <summary>
        /// Stays 0 when unread; it takes part in the low-space check only when isThrottled is true.
        /// </summary>
        private int sqlMaxFileSizeKB;

        private bool autoshrink;
        private bool autoclose;

        /// <summary>
        /// Receives sqlUsedSizeKB after each successful read; the refresh tolerates it being null.
        /// </summary>
        private PerformanceCounter m_PerfCounter;

        /// <summary>
        /// Created after the constructor's first refresh, so that refresh never runs alongside a
        /// timer callback.
        /// </summary>
        private System.Timers.Timer updateInfoTimer;

        /// <summary>
        /// Both start at DateTime.MinValue, so the first low-space condition is logged at once;
        /// afterwards they limit warnings to one per day for the database and one per six hours for
        /// the file system.
        /// </summary>
        private System.DateTime m_LastDBWarningEventLog;
        private System.DateTime m_LastFSWarningEventLog;

        /// <summary>
        /// Both thresholds are in KB, converted from settings given in MB; for example, a setting
        /// of 100 gives 102400.
        /// </summary>
        private int DBFreeSpaceWarning;
        private long m_lFSMinFreeSpace;

        #endregion
        #region Construcor
        private DBMaintenanceManager(SDBConnection Connection)
        {
            m_PerfCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.DatabaseCurrentSizeKB, false);
            m_LastDBWarningEventLog = DateTime.MinValue;
            m_LastFSWarningEventLog = DateTime.MinValue;

            DBFreeSpaceWarning = LoadSettingsSync.GetWSLibSettings().FreeDBSpaceWarning * 1024; // Convert From MB to KB
            m_lFSMinFreeSpace = LoadSettingsSync.GetWSLibSettings().FreeFSSpaceWarning * 1024; // Convert From MB to KB

            m_Connection = Connection;
            m_LastException = null;
            UpdateInformations();

            // Start update timer
            updateInfoTimer = new System.Timers.Timer();
            updateInfoTimer.Elapsed += new ElapsedEventHandler(updateInfoTimer_Elapsed);
            updateInfoTimer.AutoReset = true;
            updateInfoTimer.Enabled = (m_Connection != null);
            // AutoReset repeats the refresh every hour. The timer is enabled only when a
            // connection exists, because the handler dereferences m_Connection.
            updateInfoTimer.Interval = 3600000; // one hour in milliseconds
            if (m_Connection != null)
                updateInfoTimer.Start();
        }

        private void updateInfoTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateInformations();
            // Statistics run after the refresh so they can check the error that this refresh has
            // just recorded.
            UpdateStatistics();
            ClassTrace.Trace("updateInfoTimer_Elapsed", "(Instance:{0})", m_Connection.DBInstance);
        }

        /// <summary>
        /// Resets every cached value first, so a failed or skipped refresh reports these defaults
        /// instead of an earlier run's values. The database read and the file system check each
        /// catch their own errors and store them in m_LastException.
        /// </summary>
        private void UpdateInformations()
        {
            // First set informations to unavailable
            sqlProductName = "unavailable";
            sqlEdition = "unavailable";
            sqlProductVersion = "unavailable";
            sqlFileVersion = "unavailable";
            sqlFileSizeKB = 0;
            sqlUsedSizeKB = 0;
            isThrottled = false;
            sqlServerMajorVersion = 0;
            sqlMaxFileSizeKB = 0;
            autoshrink = false;
            autoclose = false;

            // Skipped without a connection, or when a PowerCloud instance id is configured; the
            // file system check below is skipped as well.
            if (m_Connection == null || !string.IsNullOrEmpty(LoadSettingsSync.GetWSLibSettings().PowerCloud_InstanceId))
            {
                ClassTrace.TraceWarning("UpdateInformations", "() Connection null");
                // This early return leaves m_LastException unchanged.
                return;
            }

            // Read out informations
            try
            {
                // All server values arrive through out parameters directly into the fields.
                m_Connection.ReadServerInformations(out sqlProductName, out sqlEdition, out sqlProductVersion, out sqlFileVersion,
                    out sqlFileSizeKB, out sqlUsedSizeKB, out isThrottled, out sqlServerMajorVersion, out sqlMaxFileSizeKB);
                autoshrink = m_Connection.IsDatabaseOptionSet("IsAutoShrink");
                autoclose = m_Connection.IsDatabaseOptionSet("IsAutoClose");
                // Clears a failure recorded by an earlier refresh.
                m_LastException = null; // Clear information if database connection can be read again
                // Performance Counter
                if (m_PerfCounter != null)
                    m_PerfCounter.RawValue = sqlUsedSizeKB;
                // Warns only for a size-limited database whose free space is at or under the
                // threshold, and at most once a day. With max 10485760 KB, used 10400000 KB and a
                // 102400 KB threshold, free space is 85760 KB, so the warning is logged if the
                // last one is more than a day old.
                if (isThrottled && (sqlMaxFileSizeKB - sqlUsedSizeKB) <= this.DBFreeSpaceWarning  && m_LastDBWarningEventLog.AddDays(1) < DateTime.Now)
                {
                    m_LastDBWarningEventLog = DateTime.Now;
                    SWConfigDataSharedLib.Tracing.SEventLog.Log(SWConfigDataSharedLib.Tracing.SEventLog.IpPbxService.WSConfigDataStore, EventLogEntryType.Warning
                        , EventCategoryConfigDataStore.MessageIDs.DBHardLimit, "");
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceWarning("Update DB Information", "Failed : {0}", exc.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(exc);
                m_LastException = exc;
            }

            // File System Information
            try
            {
                // Runs even after a failed database read, so file system warnings do not depend on
                // the database being reachable.
                if (LanvaNex.File.FileDataManager.IsEnabled())
                {
                    long size = LanvaNex.File.FileDataManager.GetAvailableSpace();
                    int iDriveType = LanvaNex.File.FileDataManager.GetDriveType();
                    // CD and network drives and negative sizes are skipped. The available space is
                    // divided by 1024 before it is compared with the KB threshold: 40000000 gives
                    // 39062, which is under the 51200 that a 50 MB setting produces.
                    if (iDriveType != (int)System.IO.DriveType.CDRom && iDriveType != (int)System.IO.DriveType.Network &&
                        size >= 0 && (size / 1024) < this.m_lFSMinFreeSpace && m_LastFSWarningEventLog.AddHours(6) < System.DateTime.Now)
                    {
                        m_LastFSWarningEventLog = DateTime.Now;
                        SWConfigDataSharedLib.Tracing.SEventLog.Log(SWConfigDataSharedLib.Tracing.SEventLog.IpPbxService.WSConfigDataStore, EventLogEntryType.Warning
                            , EventCategoryConfigDataStore.MessageIDs.FSHardLimit, "");
                    }
                }

            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("Update FS Information", "Failed : {0}", exc.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(exc);
                // A file system failure also skips the following statistics update, because its
                // guard checks m_LastException.
                m_LastException = exc;
            }

            ClassTrace.TraceInfo("UpdateInformation", "()");
        }
        #endregion
        /// <summary>
        /// Creates a DMChangeManagement on the connection string and asks it to update statistics.
        /// Any failure is only traced and leaves the cached values alone.
        /// </summary>
        private void UpdateStatistics()
        {
            // The guard of UpdateInformations plus the last refresh's error, so statistics only
            // run after a refresh without errors.
            if (m_Connection == null || m_LastException != null 
                || !string.IsNullOrEmpty(LoadSettingsSync.GetWSLibSettings().PowerCloud_InstanceId))
            {
                ClassTrace.TraceWarning("UpdateStatistics", "() Connection null");
                return;
            }
            try
            {
                ClassTrace.TraceInfo("UpdateStatistics", "()");
                DMChangeManagement cm = new DMChangeManagement(m_Connection.ConnectionString(false));
                cm.UpdateStatistics();
                ClassTrace.TraceInfo("UpdateStatistics", "done");
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UpdataStatistics failed with: {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(ex);
            }
        }
    }
}
