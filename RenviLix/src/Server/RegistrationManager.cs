/*
 * Keeps one server-side instance that polls the licence, runs daily client accounting inside a
 * configured time window and triggers reseller reports when that window closes. A 5-minute control
 * timer re-reads the licence when it is missing or older than 6 hours. It then compares local time
 * with the window. On entering the window it starts a 10-minute accounting timer and runs an
 * immediate pass; on leaving it stops that timer and generates automatic reports. Each accounting
 * pass verifies every selected client's database connection through CheckClientRegistration and
 * writes the results back, while a watcher on license.dat forces an early licence re-read.
 */
using System;
using System.Linq;
using System.Collections;
using System.Diagnostics;
using System.Timers;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.ServiceModel;
using System.DirectoryServices;
using System.Security.Principal;
using System.IO;

using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Extensions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Config;
using RenviLix;
using RenviLix.WebServices;

using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.File;



namespace RenviLix.Server
{
    public partial class RegistrationManager
    {
        #region Fields

        /// <summary>
        /// Trace source used by both the static and the instance members of this class.
        /// </summary>
        protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.RegistrationManager, typeof(RegistrationManager));
        /// <summary>
        /// Validity granted by each successful client check: ExpirationDate becomes the current UTC
        /// time plus 7 days.
        /// </summary>
        protected static TimeSpan RegistrationTimeOut = new TimeSpan(7, 0, 0, 0);

        /// <summary>
        /// The one live instance. InitRegistrationManager replaces it and DeInitRegistrationManager
        /// clears it; most static members work through it.
        /// </summary>
        static private RegistrationManager singelton;

        /// <summary>
        /// Global config store on the licensing connection. It supplies ProviderID and the
        /// Reporting window settings.
        /// </summary>
        private readonly LanvaNex.Datamanager.DMGlobalConfig m_DMGlobalConfig;
        /// <summary>
        /// Within a pass for today, a client whose LastClientCheck is under 4 hours old is skipped.
        /// For example, last check 08:00 UTC and a pass at 11:30 gives 3.5 h, so the client is
        /// skipped.
        /// </summary>
        private static TimeSpan MinAccountingInterval = new TimeSpan(4, 0, 0);

        /// <summary>
        /// Drives repeated accounting passes. It is only enabled while the control tick finds the
        /// accounting window open.
        /// </summary>
        private System.Timers.Timer timerAccounting;
        /// <summary>
        /// Drives licence refresh and switching accounting on and off.
        /// </summary>
        private System.Timers.Timer timerControl;
        /// <summary>
        /// Cached licence result. Once true, InitAlbinoniLicense stops querying; a failed or
        /// negative CheckAlbinoniLicense sets it false again.
        /// </summary>
        private bool m_AlbinoniLicensed;
        /// <summary>
        /// Local time of the last successful licence query. DateTime.MinValue, which is both the
        /// initial value and what the watcher writes, makes the next control tick re-read the
        /// licence.
        /// </summary>
        private DateTime m_LastLicenseRead;
        /// <summary>
        /// Set only by a licensed CheckAlbinoniLicense; null before that.
        /// </summary>
        private string m_ServerSerialNumber;
        /// <summary>
        /// Reseller id kept under Server/Licensing/ProviderID. It is passed to AddReseller and
        /// replaced when AddReseller returns a different id.
        /// </summary>
        private Guid m_FirstResellerID;
        private FileSystemWatcher fileSystemWatcherLicenseDat;

        #endregion

        #region Properties

        #endregion

        #region Methods

        #region public members

        /// <summary>
        /// Throws for detached or deleted rows. Returns false for deactivated clients without
        /// touching the row; otherwise tests the client's database connection. Only success changes
        /// the row (Status, ExpirationDate, LastClientCheck, all UTC), and the caller must persist
        /// the data set.
        /// </summary>
        public static bool CheckClientRegistration(DataSetReportLicensing.ClientRow clientRow)
        {
            if (clientRow.RowState.Equals(DataRowState.Detached))
            {
                throw new SArgumentException("DataSetReportLicensing.ClientRow is detached");
            }
            if (clientRow.RowState.Equals(DataRowState.Deleted))
            {
                throw new SArgumentException("DataSetReportLicensing.ClientRow is deleted");
            }

            if (clientRow.Status == (short)HSWClient.StatusValue.Deactivated)
            {
                ClassTrace.TraceInfo("CheckClientRegistration", "Client verification of {0} failed because HSWClient is deactivated.",
                    clientRow.Name);
                return false;
            }

            // The stored connection string is encrypted with CServerRegistrationFacadeImpl.key and
            // is decrypted here before testing.
            SDBConnection connection = SDBConnection.FromCryptedString(CServerRegistrationFacadeImpl.key, clientRow.ClientConnection);
            string message;
            // On failure, message carries the reason that is written to the trace below.
            bool success = connection.TestConnection(false, out message);

            if (success)
            {
                ClassTrace.TraceInfo(String.Format("Client verification of {0} succeeded.", clientRow.Name));
                clientRow.Status = (short)HSWClient.StatusValue.Registered;
                clientRow.ExpirationDate = DateTime.UtcNow.Add(RegistrationTimeOut);
                // LastClientCheck is stamped only on success, so a failing client is never held
                // back by MinAccountingInterval and is retried on every pass.
                clientRow.LastClientCheck = DateTime.UtcNow;
            }
            else
            {
                // A failed check leaves the row exactly as loaded.
                ClassTrace.Trace("CheckClientRegistration","Client verification of {0} failed. Message: {1}, Instance: {2}, DbName: {3}",
                    clientRow.Name, message, connection.DBInstance, connection.DBName);
            }

            return success;
        }

        /// <summary>
        /// No licence query happens here. m_LastLicenseRead stays at MinValue, so the first control
        /// tick, after 5 minutes, reads the licence.
        /// </summary>
        public RegistrationManager()
        {
            m_DMGlobalConfig = new DMGlobalConfig(SDBConnection.ConnectionType.LicensingConnection);
            m_AlbinoniLicensed = false;

            timerControl = new System.Timers.Timer();
            timerAccounting = new System.Timers.Timer();

            // 600000 ms = 10 minutes between passes while the window is open.
            timerAccounting.Interval = 600000; // 10 Minutes
            // Stays off until timerControl_Elapsed sees the window open.
            timerAccounting.Enabled = false;
            timerAccounting.AutoReset = true;
            timerAccounting.Elapsed += new ElapsedEventHandler(timerAccounting_Elapsed);

            timerControl.AutoReset = true;
            // 300000 ms = 5 minutes.
            timerControl.Interval = 300000;
            timerControl.Enabled = true;
            timerControl.Elapsed += new ElapsedEventHandler(timerControl_Elapsed);
            timerControl.Start();
            fileSystemWatcherLicenseDat = new FileSystemWatcher();
            // Watches license.dat in the standard documents path; only Changed events are handled.
            fileSystemWatcherLicenseDat.Path = DirectoryHelper.GetStdDocumentAndSettingsPath();
            fileSystemWatcherLicenseDat.Filter = "license.dat";
            fileSystemWatcherLicenseDat.Changed += new FileSystemEventHandler(fileSystemWatcherLicenseDat_Changed);
            fileSystemWatcherLicenseDat.EnableRaisingEvents = true;

            // Guid.Empty when ProviderID is not configured. The cast expects the stored item to be
            // a Guid.
            m_FirstResellerID = (Guid)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing", "ProviderID", Guid.Empty, false);
        }

        /// <summary>
        /// Resetting to MinValue makes the elapsed time exceed 6 hours on the next control tick, so
        /// the licence is re-read within about 5 minutes. m_AlbinoniLicensed is untouched, so the
        /// old result holds until then.
        /// </summary>
        private void fileSystemWatcherLicenseDat_Changed(object sender, FileSystemEventArgs e)
        {
            m_LastLicenseRead = DateTime.MinValue;
            ClassTrace.TraceInfo("OnLicenseDatChnaged", "LicenseDat has been modified, License will be read into next 10 minutes.");
        }

        #region Service Control
        
        /// <summary>
        /// Stops the previous instance's timers before replacing it, so its ticks end. The new
        /// instance starts its own control timer in the constructor.
        /// </summary>
        public static void InitRegistrationManager()
        {
            if (singelton != null)
            {
                Stop();
            }
            singelton = new RegistrationManager();
        }

        /// <summary>
        /// Does nothing when no instance exists.
        /// </summary>
        public static void DeInitRegistrationManager()
        {
            if (singelton != null)
            {
                Stop();
                singelton = null;
            }
        }

        /// <summary>
        /// Empty string without an instance. It is null until a licensed licence read has happened.
        /// </summary>
        public static string ServerSerialNumber
        {
            get
            {
                if (singelton != null)
                {
                    return singelton.m_ServerSerialNumber;
                }
                return "";
            }
        }

        /// <summary>
        /// Only the timers are stopped; the instance stays in singelton.
        /// </summary>
        public static void Stop()
        {
            if (singelton != null)
            {
                singelton.timerAccounting.Stop();
                singelton.timerControl.Stop();
                ClassTrace.TraceInfo("RegistrationManager Stopped");
            }
        }

        /// <summary>
        /// Triggers a licence query while not licensed, so reading this property can wait on the
        /// server call and pass on its exception.
        /// </summary>
        public static bool AlbinoniLicenseExists
        {
            get
            {
                if (singelton != null)
                {
                    singelton.InitAlbinoniLicense();
                    return singelton.m_AlbinoniLicensed;
                }
                return false;
            }
        }

        #region Accounting

        /// <summary>
        /// Returns false without an instance. Otherwise it runs a pass for today (UTC) for one
        /// client, or for all clients when given Guid.Empty. Exceptions reach the caller.
        /// </summary>
        public static bool StartAccounting(Guid ClientID)
        {
            try
            {
                if (singelton == null)
                {
                    return false;
                }
                return singelton._StartAccounting(ClientID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a pass over all clients for the given date. For a date other than today the 4-hour
        /// skip does not apply, so every active client is checked.
        /// </summary>
        public static bool GenerateAccountings(DateTime datetime)
        {
            try
            {
                if (singelton == null)
                {
                    return false;
                }
                return singelton._StartAccounting(Guid.Empty, datetime);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private bool _StartAccounting(Guid clientGuid)
        {
            // Today comes from Config.UTCToday, matching the UTC comparison in the pass.
            return _StartAccounting(clientGuid, SWConfigDataSharedLib.Config.Config.UTCToday);
        }

        /// <summary>
        /// One accounting pass for the day: each registered client (all of them for Guid.Empty)
        /// that is not deactivated by then is verified against its database, the check is stored
        /// with the client and a verified client's access is accounted for the day. A client
        /// checked less than MinAccountingInterval ago is left for a later pass of today. Nothing
        /// is accounted without the licence. True when every client of the pass was verified.
        /// </summary>
        private bool _StartAccounting(Guid clientGuid, DateTime day)
        {
            // The licence is checked first and can throw from CheckAlbinoniLicense before any
            // client is loaded.
            InitAlbinoniLicense();
            if (!m_AlbinoniLicensed)
            {
                ClassTrace.TraceWarning("_StartAccounting", "No license: no accounting for {0}", day);
                return false;
            }
            DMReportLicensing dmReportLicensing = new DMReportLicensing();
            DataSetReportLicensing ds = new DataSetReportLicensing();
            if (clientGuid == Guid.Empty)
                dmReportLicensing.fillDataSetWithAllClients(ds);
            else
                dmReportLicensing.fillDataSetWithClientsByClientID(ds, clientGuid);

            bool allVerified = true;
            foreach (DataSetReportLicensing.ClientRow clientRow in ds.Client.Rows)
            {
                // A client deactivated on the 10th is still included in a pass for the 9th but is
                // excluded from the pass for the 10th.
                if (!clientRow.IsDeactivationDateNull() && clientRow.DeactivationDate <= day)
                    continue;
                // The throttle applies only when the pass is for the current UTC date.
                if (day.Date == DateTime.UtcNow.Date && DateTime.UtcNow - clientRow.LastClientCheck < MinAccountingInterval)
                    continue;
                // CheckClientRegistration changes the row in ds, while the accounting entry is
                // written directly through dmReportLicensing.
                bool verified = CheckClientRegistration(clientRow);
                if (verified)
                    dmReportLicensing.AddClientAccessAccounting(clientRow.ClientID, day);
                // One failed client makes the result false, but the loop still continues with the
                // rest.
                allVerified &= verified;
            }
            // Row changes from all checks are saved in one update after the loop. An exception
            // earlier in the pass leaves them unsaved.
            dmReportLicensing.updateDataSet(ds);
            // The count includes rows that were skipped above.
            ClassTrace.TraceInfo("_StartAccounting", "({0}, {1}) {2} clients, all verified: {3}", clientGuid, day, ds.Client.Rows.Count, allVerified);
            return allVerified;
        }


        /// <summary>
        /// Reads configuration on each access through the singleton instance, so the instance must
        /// exist.
        /// </summary>
        public static bool AccountingEnabled
        {
            get
            {
                return singelton._AccountingEnabled;
            }
        }

        /// <summary>
        /// The window is centred on AccountingTime minutes after local midnight and extends Period
        /// minutes on each side. With the defaults 720 and 60 it runs from 11:00 to 13:00 local
        /// time.
        /// </summary>
        private bool _AccountingEnabled
        {
            get
            {
                int desiredAccountingTime = (int)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Reporting", "AccountingTime", 720, false);
                int accountingPeriod = (int)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Reporting", "Period", 60, false);
                DateTime start = DateTime.Today.AddMinutes(desiredAccountingTime - accountingPeriod);
                DateTime end = DateTime.Today.AddMinutes(desiredAccountingTime + accountingPeriod);
                ClassTrace.TraceVerbose(string.Format("Checking enabled accounting (all local time): Start: {0} End: {1} Now: {2}", start, end, DateTime.Now));
                return IsInTimeFrame(DateTime.Now, start, end);
            }
        }

        /// <summary>
        /// Inclusive at both ends, so a tick at exactly 13:00 still counts as inside the window.
        /// </summary>
        private bool IsInTimeFrame(DateTime datetime, DateTime start, DateTime end)
        {
            return (start <= datetime) && (datetime <= end);
        }


        #endregion

        #endregion Service Control

        #endregion

        #region private members
        #region timerControl
        private void timerControl_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Measured in local time, like m_LastLicenseRead.
                TimeSpan DtLastLicenseRead = DateTime.Now - m_LastLicenseRead;
                // Last read at 02:00 with a tick at 08:05 gives 6h05, so the licence is read
                // again. An unlicensed state is re-queried on every tick.
                if (!m_AlbinoniLicensed || DtLastLicenseRead > new TimeSpan(6,0,0))
                {
                    // Licence errors are only logged, so the accounting window check below still
                    // runs.
                    try
                    {
                        ClassTrace.TraceVerbose("timerControl_Elapsed", "Checking License again.");
                        CheckAlbinoniLicense();
                    }
                    catch (Exception exception)
                    {
                        ClassTrace.TraceError(exception.Message);
                        if (ClassTrace.TraceSwitch.TraceInfo)
                        {
                            ClassTrace.TraceException(exception);
                        }
                    }
                }

                bool accountingEnabled = AccountingEnabled;

                // On entering the window, the 10-minute timer starts and an immediate pass runs
                // for today.
                if (!timerAccounting.Enabled && accountingEnabled)
                {
                    SEventLog.Log(SEventLog.IpPbxService.CDSService, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.AccountingEnabled);
                    ClassTrace.TraceVerbose("Accounting will be enabled");
                    timerAccounting.Enabled = true;
                    timerAccounting.Start();
                    // Runs on this tick's thread. Its exception goes to the outer catch and is
                    // logged.
                    _StartAccounting(Guid.Empty);
                }
                // On leaving the window, the timer stops and automatic reports are generated, once
                // for each transition.
                if (timerAccounting.Enabled && !accountingEnabled)
                {
                    SEventLog.Log(SEventLog.IpPbxService.CDSService, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.AccountingDisabled);
                    ClassTrace.TraceVerbose("Accounting will be disabled");
                    timerAccounting.Enabled = false;
                    timerAccounting.Stop();
                    _GenerateReports(true);
                }

                if (timerAccounting.Enabled)
                {
                    ClassTrace.TraceVerbose("Accounting: Enabled");
                }
                else
                {
                    ClassTrace.TraceVerbose("Accounting: Disabled");
                }
            }
            catch (Exception exception)
            {
                // Nothing escapes, so the AutoReset timer keeps ticking.
                ClassTrace.TraceError("timerControl Elapsed failed");
                ClassTrace.TraceException(exception);
            }
        }
        /// <summary>
        /// Goes through the static StartAccounting, so it acts on whichever instance singelton
        /// holds. Errors are logged and the timer keeps firing.
        /// </summary>
        private void timerAccounting_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                StartAccounting(Guid.Empty);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("Accounting failed");
                ClassTrace.TraceException(exception);
            }
        }
        #endregion

        #region Automatic Reports
        /// <summary>
        /// No-op without an instance. The flag chooses between automatic and manual report sending.
        /// </summary>
        public static void GenerateReports(bool a_bAutomaticReport)
        {
            if (singelton != null)
            {
                singelton._GenerateReports(a_bAutomaticReport);
            }
        }

        /// <summary>
        /// Repairs stuck automatic reports first. On a due day, or always in interval mode, it
        /// sends a report to each reseller not yet served. No exception leaves this method.
        /// </summary>
        private void _GenerateReports(bool a_bAutomaticReport)
        {
            try
            {
                DateTime utctimestamp = DateTime.UtcNow;
                // Day of the month on which the monthly report is due.
                int nextReportDay = DateTimeExtensions.Last(DateTime.Today).Day;
                UInt32 periodMinutes = Properties.Settings.Default.ReportPeriodMinutes;
                // A nonzero ReportPeriodMinutes switches to interval reports, checked on every
                // call.
                bool hourlyReports = periodMinutes != 0;
                int daysInCurrentMonth = DateTime.DaysInMonth(utctimestamp.Year, utctimestamp.Month);
                TimeSpan hourlySpan = TimeSpan.FromMinutes(periodMinutes);

                try
                {
                    Report report = new Report();
                    Guid repairedReport;
                    // A repair failure is only logged, and report generation still goes on.
                    report.RepairInvalidAutomaticReports(Guid.Empty, out repairedReport);
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceError("GenerateReports", "Checking whether there is a old report that could not be send because of missing documents. Failed with {0}", exc.Message);
                }


                // If nextReportDay is 31 in a 30-day month, day 30 qualifies as the report day.
                if (hourlyReports || (nextReportDay == utctimestamp.Day) || ((nextReportDay > daysInCurrentMonth) && utctimestamp.Day == daysInCurrentMonth))
                {
                    ClassTrace.TraceInfo("GenerateReports", "Checking whether reports have already been generated.");
                    Report report = new Report();
                    // One entry per reseller: the key is the reseller Guid and the value is its
                    // last report time.
                    Hashtable dicReportTime = report.LastReportTimes();
                    ClassTrace.TraceVerbose("GenerateReports", "Resellers: " + dicReportTime.Count.ToString());
                    foreach (DictionaryEntry keypair in dicReportTime)
                    {
                        DateTime reportTime = (DateTime)keypair.Value;
                        bool createReport = false;
                        if (hourlyReports)
                        {
                            // With a 60-minute period, a last report at 09:10 and a current time
                            // of 10:15 give 65 min, so a report is created.
                            if ((utctimestamp - reportTime) >= hourlySpan)
                            {
                                createReport = true;
                            }
                        }
                        else
                        {
                            // Compares UTC dates, so each reseller gets at most one report per day
                            // in monthly mode.
                            if (!reportTime.Date.Equals(utctimestamp.Date))
                            {
                                createReport = true;
                            }
                        }

                        if (createReport) // monthly or if next monthly report was not created  in past OR hourly report
                        {
                            string resellerName = null;
                            // The reseller name is looked up only when a trace will use it.
                            if (ClassTrace.TraceSwitch.TraceInfo)
                            {
                                resellerName = report.GetResellerName((Guid)keypair.Key);
                                ClassTrace.TraceInfo("GenerateReports", "Creating report for " + resellerName);
                            }
                            try
                            {
                                if (a_bAutomaticReport)
                                {
                                    report.GenerateAndSendAutomaticReport((Guid)keypair.Key);
                                }
                                else
                                {
                                    report.GenerateAndSendManualReport((Guid)keypair.Key);
                                }
                            }
                            catch (Exception exc)
                            {
                                if (resellerName == null && ClassTrace.TraceSwitch.TraceError)
                                {
                                    resellerName = report.GetResellerName((Guid)keypair.Key);
                                }
                                ClassTrace.TraceError("GenerateReports", "Report generation failed for '" + resellerName + "' " + ((Guid)keypair.Key).ToString() + ". Exception: " + exc.Message + "\r\nStack: " + exc.StackTrace);
                                ClassTrace.TraceException(exc);

                                // A manual report failure is rethrown and leaves the loop. The
                                // outer catch logs it, so the remaining resellers are not served
                                // and the caller sees no exception.
                                if (!a_bAutomaticReport)
                                {
                                    throw exc;
                                }
                            }

                        }
                        else
                        {
                            if (ClassTrace.TraceSwitch.TraceVerbose)
                            {
                                ClassTrace.TraceVerbose("GenerateReports", "Not creating report for " + report.GetResellerName((Guid)keypair.Key));
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GenerateReports", "Reporting failed: " + exc.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
            }
        }

        #endregion

        #region Albinoni
        /// <summary>
        /// Queries only while unlicensed. Each such call writes an event log entry, either
        /// MissingLicense or LicenseFound.
        /// </summary>
        private void InitAlbinoniLicense()
        {
            if (!m_AlbinoniLicensed)
            {
                CheckAlbinoniLicense();
                if (!m_AlbinoniLicensed)
                {
                    ClassTrace.TraceError("No valid license found for Licensing and Reporting Service");
                    SEventLog.Log(SEventLog.IpPbxService.CDSService, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.MissingLicense);
                }
                else
                {
                    SEventLog.Log(SEventLog.IpPbxService.CDSService, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.LicenseFound);
                }
            }
        }

        /// <summary>
        /// Asks the IpPbx server for its enabled features and sets m_AlbinoniLicensed from them.
        /// When licensed, it also records the customer as reseller and fetches the server serial
        /// number. Any failure leaves the state unlicensed and is rethrown.
        /// </summary>
        void CheckAlbinoniLicense()
        {
            IpPbxSrvRCW.TSClEnabledFeature[] albinoniFeatures = null;
            try
            {
                ClassTrace.TraceInfo("CheckAlbinoniLicense", "()");
                IpPbxSrvRCW.SClLicense license = new IpPbxSrvRCW.SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
                license.GetEnabledFeaturesList(ref albinoniFeatures);

                // A null list counts as unlicensed.
                if ((null == albinoniFeatures))
                {
                    m_AlbinoniLicensed = false;
                    ClassTrace.TraceInfo("CheckAlbinoniLicense", "GetEnabledFeaturesList returns null list.");
                }
                else
                {
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceVerbose("CheckAlbinoniLicense", "SclLicense dump:");
                        // The dump has its own try, so a failing trace cannot affect the licence
                        // result.
                        try
                        {
                            foreach (IpPbxSrvRCW.TSClEnabledFeature feature in albinoniFeatures)
                            {
                                ClassTrace.TraceVerbose("CheckAlbinoniLicense", "{0}:{1}", feature.m_GUID.ToString(), feature.m_FeatureName);
                            }
                        }
                        catch
                        {
                            ClassTrace.TraceVerbose("CheckAlbinoniLicense", "trace broken");
                        }
                    }

                    // Reset before scanning, so a feature that has been removed clears the
                    // licence.
                    m_AlbinoniLicensed = false;
                    foreach (IpPbxSrvRCW.TSClEnabledFeature feature in albinoniFeatures)
                    {
                        System.Guid guid = new Guid(feature.m_GUID);
                        // Any one matching feature GUID is enough.
                        if (guid.Equals(FeatureListBase.SClFeatureAlbinoni))
                        {
                            m_AlbinoniLicensed = true;
                        }
                    }

                }
                if (m_AlbinoniLicensed)
                {
                    ClassTrace.TraceInfo("CheckAlbinoniLicense", string.Format("Albinoni is licensed: {0}", m_AlbinoniLicensed));
                }
                else
                {
                    ClassTrace.TraceWarning("CheckAlbinoniLicense", string.Format("Albinoni is licensed: {0}", m_AlbinoniLicensed));
                }
                // Stamped only after a successful query, even when the licence is not found. A
                // failure keeps the earlier time.
                m_LastLicenseRead = DateTime.Now;
                if (m_AlbinoniLicensed)
                {
                    IpPbxSrvRCW.TSCl6LicenseCustomer customer = null;
                    DMReportLicensing provider = new DMReportLicensing();

                    license.GetCustomerInformation(ref customer);

                    DataSetReportLicensing.ResellerRow provider1;
                    // AddReseller gets the stored id plus the customer details. The returned row's
                    // id may differ from the stored one.
                    provider1 = provider.AddReseller(m_FirstResellerID, customer.m_CompanyName, customer.m_EmailAddress, customer.m_ContactName,
                                                            customer.m_StreetAddress, customer.m_ZIPCode, customer.m_City);
                    ClassTrace.TraceInfo("CheckAlbinoniLicense", "Reseller: {0}:{1}", provider1.Name, provider1.ResellerID);
                    // A changed id is written to config so later instances start with it.
                    if (!m_FirstResellerID.Equals(provider1.ResellerID))
                    {
                        m_FirstResellerID = provider1.ResellerID;
                        m_DMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing", "ProviderID", m_FirstResellerID);
                    }

                    uint flags = 0;
                    // The serial number is filled through the ref argument; flags is not used
                    // afterwards.
                    license.GetServerSerialNumber(ref m_ServerSerialNumber, ref flags);
                    ClassTrace.TraceInfo("CheckAlbinoniLicense", "Serial: {0}", m_ServerSerialNumber);
                }

                license.Dispose();
            }
            catch (SCOMException exc)
            {
                albinoniFeatures = new IpPbxSrvRCW.TSClEnabledFeature[0];
                // Any failure leaves the state unlicensed and is rethrown. The control tick logs
                // it and retries on its next run.
                m_AlbinoniLicensed = false;
                ClassTrace.TraceError("CheckAlbinoniLicense", string.Format("Retrieving License failed: {0} Hresult {1:x}", exc.Message, exc.HResult));
                throw;
            }
            catch (Exception exc)
            {
                albinoniFeatures = new IpPbxSrvRCW.TSClEnabledFeature[0];
                m_AlbinoniLicensed = false;
                ClassTrace.TraceError("CheckAlbinoniLicense", string.Format("Retrieving License failed: {0}", exc.Message));
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw;
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
