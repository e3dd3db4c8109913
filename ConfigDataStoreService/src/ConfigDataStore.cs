/*
 * Runs a Windows service that, on start, reads its mode from the first command-line argument and
 * checks that the executable's configuration file exists. In normal mode it then retries a
 * database connection test before starting a fixed sequence of static managers. It then builds one
 * list of WCFHosting.ServiceBindConfig entries (TCP and named-pipe contracts through the
 * AddWCFServices overloads, REST endpoints through AddRestServices) and gives it to a single
 * WCFHosting instance, after the static validators and authentication managers on WCFHosting are
 * assigned. Setup mode hosts only the setup and login contracts, while mex mode also sets the
 * setup flag, skips the database and managers, and hosts the full contract set. OnStop stops the
 * managers only when the setup flag is clear, then the hosting. Start failures are sorted by
 * exception type into event log entries, and every branch calls Stop except an
 * SConfigDataException whose resource is MigrationNeeded.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IdentityModel.Selectors;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using IpPbxCDSSharedServiceLib.Services;
using IpPbxCDSSharedServiceLib.CDS;
using SWConfigDataSharedLib.Common;
using SWConfigDataSharedLib.Config;
using RenviLix;
using RenviLix.WebServices;
using RenviLix.Server;
using RenviLix.WebSockets;
using Timer = System.Timers.Timer;
using Trace = System.Diagnostics.Trace;
using Exceptions = SWConfigDataSharedLib.Exceptions;
using Tracing = SWConfigDataSharedLib.Tracing;
using Server = RenviLix.Server;
using System.Security.Cryptography.X509Certificates;
using LanvaNex.Datamanager;
using RenviLix.Async;
using SwaggerWcf;
using IpPbxCDSSharedServiceLib;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.PresMgr;
using RenviLix.RestServices;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security.WCF;
using RenviLix.Server.PresMgrManager;
using RenviLix.Server.SyncManager;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.Interfaces;
using LoginService = RenviLix.RestServices.LoginService;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.Server.LdapPhonebookSync;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebSockets;

namespace ConfigDataStoreService
{
    /// <summary>
    /// This class implements the ConfigDataStore IPPBX Service.
    /// </summary>
    public class ConfigDataStore : ServiceBase
    {
        #region private properties

        //Generische Einstellungen für den Dienst, die zur Laufzeit aktualisiert werden können
        private ConfigDataStoreService.Properties.Settings m_Settings;
        /// <summary>
        /// Trace channel shared by every static and instance member. Being a static field, it is
        /// initialized before the first instance is built, so the constructor's first line can
        /// already trace through it.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CDSServiceModuleID, typeof(ConfigDataStore));

        /// <summary>
        /// Failsafe-Timer:
        /// Beim Ablauf wird der eigene Prozess beendet.
        /// </summary>
        private Timer m_timerControlForSelfDestruction;
        /// <summary>
        /// Keeps the delegate that OnStart adds to AppDomain.UnhandledException so OnStop can
        /// remove the same handler. It stays null until OnStart subscribes, which OnStop checks
        /// before unsubscribing.
        /// </summary>
        private UnhandledExceptionEventHandler unhandledExceptionEventHandler;

        /// <summary>
        /// Created at most once: each of the three hosting blocks in OnStart builds it only while
        /// it is still null. If OnStart runs again on the same instance, the existing hosting and
        /// the endpoint list chosen the first time are reused.
        /// </summary>
        private WCFHosting m_cWCFHosting;
        /// <summary>
        /// Set in OnStart when the first argument contains "setup" or "mex". While true, OnStart
        /// skips the database check and every manager start, and OnStop skips every manager stop.
        /// </summary>
        private bool m_bSetupFlag;
        /// <summary>
        /// Set only together with m_bSetupFlag, so mex mode is a setup mode that still hosts the
        /// full contract set. Any test of m_bSetupFlag alone therefore also matches mex mode.
        /// </summary>
        private bool m_bMexFlag;

        /// <summary>
        /// Designer container that Dispose releases when present. InitializeComponent below never
        /// assigns it, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ConfigDataStore()
        {
            // Runs when the service object is created, before OnStart can be called on it, so the
            // trace, event sources, settings and timer are ready before any start logic.
            ClassTrace.Trace("ConfigDataStore()", "++++++++++ IpPbxCDS is starting ++++++++++");

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // With AutoLog false, ServiceBase writes no automatic start and stop entries to the
            // event log. The service reports its own start and stop through SEventLog in OnStart
            // and OnStop instead.
            AutoLog = false;

            // Event sources are prepared here so that every failure path in OnStart, each of which
            // writes through SEventLog.Log, has them available.
            SEventLog.InitEventSources();

            // OnStart reads the thread-pool limits and UseMigratedBlob from this object.
            m_Settings = LoadSettingsSync.GetSettings();

            // One-shot timer: a 1000 ms interval with AutoReset false, so once started it raises
            // Elapsed a single time, one second later. Constructing it does not start it.
            m_timerControlForSelfDestruction = new Timer(1000);
            m_timerControlForSelfDestruction.Elapsed += m_timerControlForSelfDestruction_Elapsed;
            m_timerControlForSelfDestruction.AutoReset = false;
        }

        /// <summary>
        /// Process.Kill ends the process immediately, so neither OnStop nor any manager's Stop
        /// method runs after the "Bye" trace line.
        /// </summary>
        private void m_timerControlForSelfDestruction_Elapsed(object sender, ElapsedEventArgs e)
        {
            ClassTrace.TraceInfo("m_timerControlForSelfDestruction_Elapsed", "Bye");
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Check the interal configuration.
        /// </summary>
        public void CheckConfiguration()
        {
            // OpenExeConfiguration with ConfigurationUserLevel.None describes the running
            // executable's configuration. Its FilePath is the expected path of the .config file
            // whether or not that file exists, so File.Exists is the actual test.
            string cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            // The SConfigException thrown here is caught by OnStart's first catch, which logs a
            // ConfigModuleMissingError event and stops the service.
            if (!File.Exists(cfg))
                throw new Exceptions.SConfigException("Missing Assembly Config");
        }

        /// <summary>
        /// Called on start of the service after the instance has been created.
        /// </summary>
        /// <remarks>
        /// Performs tasks to configure the service (e.g. initialize the EventLog, parse command line arguments, initialize networking sockets) and start the service operating.
        /// </remarks>
        /// <param name="args">Data passed by the start command.</param>
        protected override void OnStart(string[] args)
        {
            string sMethod = STrace.GetCurrentMethodName();

            try
            {
                // Subscribing as the first step means that exceptions raised on other threads
                // during the rest of startup are already traced in detail by
                // CurrentDomain_UnhandledException.
                unhandledExceptionEventHandler = CurrentDomain_UnhandledException;
                AppDomain.CurrentDomain.UnhandledException += unhandledExceptionEventHandler;

                // Initializes the configuration library's settings loader before the rest of
                // OnStart reads settings.
                SWConfigDataSharedLib.Config.LoadSettingsSync.Init();

                // Traces product and file versions of four assemblies, each located through a type
                // it contains. This happens before any other start work, so even a start that
                // fails later leaves the loaded versions in the trace.
                ClassTrace.Trace(sMethod, "IppbxCDSService:       PV:{0} FV:{1}", typeof(ConfigDataStore).Assembly.GetName().Version.ToString(), FileVersionInfo.GetVersionInfo(typeof(ConfigDataStore).Assembly.Location).FileVersion);
                ClassTrace.Trace(sMethod, "IppbxCDSWebServiceLib: PV:{0} FV:{1}", typeof(CUserEnumImpl).Assembly.GetName().Version.ToString(), FileVersionInfo.GetVersionInfo(typeof(CUserEnumImpl).Assembly.Location).FileVersion);
                ClassTrace.Trace(sMethod, "IppbxCDSDataLib:       PV:{0} FV:{1}", typeof(DBConfig).Assembly.GetName().Version.ToString(),                 FileVersionInfo.GetVersionInfo(typeof(DBConfig).Assembly.Location).FileVersion);
                ClassTrace.Trace(sMethod, "IppbxCDSSharedLib:     PV:{0} FV:{1}", typeof(FeatureListBase).Assembly.GetName().Version.ToString(),          FileVersionInfo.GetVersionInfo(typeof(ClientDataKey).Assembly.Location).FileVersion);

                ClassTrace.Trace(sMethod, "Product: {0}, {1}", SResourceManager.Localize(SStringResources.SProductName), SResourceManager.Localize(SStringResources.SProductDescription));
                ClassTrace.Trace(sMethod, "ProcessID: {0}", System.Diagnostics.Process.GetCurrentProcess().Id);

                // Flushes right after the version lines so they are written out before the
                // database check, which can block for a long time.
                ClassTrace.Flush();

                // Only the first argument selects the mode, by case-insensitive substring.
                // "/Setup" or "SETUPRUN" enables setup mode, "mex" enables both flags, and a first
                // argument containing both words also enables both. Any later arguments are only
                // traced.
                if (args.Length > 0)
                {
                    // Aggregate joins all arguments with single spaces. It is reached only when
                    // there is at least one element, since Aggregate without a seed throws on an
                    // empty sequence.
                    ClassTrace.Trace(sMethod, "Command Line: {0}", args.Aggregate((a, b) => a + " " + b));
                    if (args[0].ToLower().Contains("setup")) //Command line argument "setup"
                    {
                        m_bSetupFlag = true;

                        ClassTrace.Trace(sMethod, "Setup Modus enabled!");
                    }
                    if (args[0].ToLower().Contains("mex")) //Command line argument "mex"
                    {
                        m_bSetupFlag = true;
                        m_bMexFlag = true;
                    }
                }

                ClassTrace.Trace(sMethod, "ServerGC: {0}", GCSettings.IsServerGC);
                // In setup mode the stored connection settings are only traced. An SBaseException
                // from the DBConfig getters means no connection is configured, and here that is
                // not an error.
                if (m_bSetupFlag)
                {
                    try
                    {
                        ClassTrace.Trace(sMethod, "CDS DBConnection: {0}", DBConfig.getCSSDBConnectionInfo());
                        ClassTrace.Trace(sMethod, "TCPPort: {0}", DBConfig.getTCPPort());
                        // A configured IP address is traced. A null address is traced as
                        // "default".
                        if (DBConfig.getIPAddress() != null)
                            ClassTrace.TraceError(sMethod, "IpAddress: {0}", DBConfig.getIPAddress().ToString());
                        else
                            ClassTrace.Trace(sMethod, "IpAddress: default");
                        ClassTrace.Trace(sMethod, "FaxServer: {0}", DBConfig.FaxSrvName);
                    }
                    catch (SBaseException e)
                    {
                        ClassTrace.Trace(sMethod, "No CDS DBConnection configured");
                    }

                    // Static switch on the setup facade, set in both setup and mex mode before any
                    // endpoint is hosted.
                    CSetupFacadeImpl.SetupModusEnabled = true;
                }

                try
                {
                    // Building these two serializers up front surfaces their type problems in the
                    // trace at startup. The instances are discarded, and any exception is traced
                    // together with each nested InnerException in turn, after which startup
                    // continues.
                    new System.Xml.Serialization.XmlSerializer(typeof(SyncMessage));
                    new System.Xml.Serialization.XmlSerializer(typeof(FullSyncMessagePayLoad));
                }
                catch (Exception ex1)
                {
                    ClassTrace.TraceException(ex1);

                    Exception ex = ex1.InnerException;
                    while (ex != null)
                    {
                        ClassTrace.TraceException(ex);
                        ex = ex.InnerException;
                    }
                }

                // Runs in every mode, after the setup tracing. An SConfigException here ends
                // OnStart through the first catch.
                CheckConfiguration();

                if (!m_bSetupFlag)
                {
                    ClassTrace.TraceInfo(sMethod, "Checking Database Access");

                    bool timerExpired = false;
                    // Worked numbers: with 8 retries and a 20000 ms pacing per failed attempt, the
                    // check gives up after about 160 s. When the license server setting is
                    // non-empty, 32767 retries stretch that to about 655340 s, some 7.6 days.
                    int retries = 8;

                    // The retry budget rises from 8 to 32767 only when PowerCloud_LicenseServer
                    // from GetWSLibSettings is neither null nor empty.
                    if (!string.IsNullOrEmpty(RenviLix.Server.LoadSettingsSync.GetWSLibSettings().PowerCloud_LicenseServer))
                    {
                        retries = 32767;
                    }
                    string resultMessage = "";
                    DateTime startAttempt = DateTime.Now;
                    const int millisecondsInterval = 20000;

                    // The loop ends on the first attempt where TestConnection returns true, or
                    // when retries reaches 0.
                    while (!timerExpired && retries > 0)
                    {
                        // Each attempt asks the service control manager for 40 s more start time,
                        // which is more than the 20 s pacing interval. The RequestAdditionalTime
                        // wrapper below swallows the NotImplementedException raised where no such
                        // manager exists.
                        RequestAdditionalTime(40000);

                        bool isDatabaseFailure;

                        // TestConnection reports success through its return value, stored in
                        // timerExpired. When it returns false, isDatabaseFailure decides between
                        // retrying and failing at once.
                        timerExpired = ConnectionManager.TestConnection(out resultMessage, out isDatabaseFailure);
                        if (!timerExpired)
                        {
                            retries--;
                            // Only database failures are retried. Any other failure throws
                            // SSystemException at once with the result message, and the general
                            // catch turns that into an event log entry and Stop.
                            if (isDatabaseFailure)
                            {
                                ClassTrace.TraceWarning("OnStart", "Checking Database Access Failed: " + resultMessage);
                                ClassTrace.Trace("OnStart", $"Checking Database Access Retrys Left: {retries}");
                                // Pacing pads each failed attempt to 20000 ms, measured from the
                                // attempt's start. For example, a test that fails after 3500 ms
                                // leads to a sleep of 16500 ms, and one that fails after 25000 ms
                                // leads to no sleep.
                                TimeSpan duration = DateTime.Now - startAttempt;
                                if (duration.TotalMilliseconds < millisecondsInterval)
                                {
                                    int adjustedMilliseconds = millisecondsInterval - (int)duration.TotalMilliseconds;
                                    ClassTrace.Trace("OnStart", $"Waiting {adjustedMilliseconds} ms before next retry");
                                    Thread.Sleep(adjustedMilliseconds);
                                }
                                // The clock restarts after the optional sleep, so the next
                                // attempt's 20 s window starts here.
                                startAttempt = DateTime.Now;
                            }
                            else
                            {
                                throw new SSystemException(resultMessage);
                            }
                        }
                    }

                    // Reached with timerExpired false only when every retry ended in a database
                    // failure. The last result message becomes the exception text.
                    if (!timerExpired)
                    {
                        throw new SSystemException(resultMessage);
                    }

                    ClassTrace.TraceInfo("Checking Database Access Succeeded");
                    // This and the database setup below run only after a connection test has
                    // succeeded.
                    WSConfig.CheckDBTime(ClassTrace);

                    DBConfig.ProviderProfileManager.ImportFiles();

                    // The maintenance manager gets its own connection from WSConfig. Its database
                    // trace goes through a separate STraceInfo under the database module ID rather
                    // than this class's service module ID.
                    Server.DBMaintenanceManager.Init(WSConfig.GetMaintenanceConnection());
                    Server.DBMaintenanceManager.TraceDBInfo(new STraceInfo(TraceModules.CDSDatabaseModuleID, typeof(ConfigDataStore)), false);
                    ClassTrace.Trace($"CDS DBConnection: {DBConfig.getCSSDBConnectionInfo()}");

                    // Each pair of thread-pool limits is applied only when both of its values are
                    // non-zero; a zero leaves the runtime defaults. For example, MaxWorkerThreads
                    // 200 with MaxPortCompletionThreads 0 changes nothing. SetMaxThreads and
                    // SetMinThreads return false and change nothing for values the runtime
                    // rejects.
                    if (m_Settings.MaxWorkerThreads != 0 &&
                        m_Settings.MaxPortCompletionThreads != 0)
                    {
                         System.Threading.ThreadPool.SetMaxThreads(m_Settings.MaxWorkerThreads, m_Settings.MaxPortCompletionThreads);
                    }
                    if (m_Settings.MinWorkerThreads != 0 &&
                        m_Settings.MinPortCompletionThreads != 0)
                    {
                        System.Threading.ThreadPool.SetMinThreads(m_Settings.MinWorkerThreads, m_Settings.MinPortCompletionThreads);
                    }
                }

                if (!m_bSetupFlag)
                {
                    // Only writes one trace line per local address, using port 9094, the same port
                    // later given to WCFHosting. An exception from the DNS lookup goes to the
                    // general catch and stops the service.
                    TraceBindingAdresses(ClassTrace, 9094);

                    //Konfiguration neu laden
                    STrace.InitConfigFileReloader();

                    // An exception from any manager Start call below goes to the general catch.
                    // The managers after it are not started, and Stop is called.
                    ClassTrace.TraceInfo("Start", "Starting manager...");

                    //Subscription Manager muss vor SyncManager gestartet werden
                    ChangeManager.Start();
                    ClassTrace.TraceInfo("Start", "WCFSubscriptionManager started");

                    CallEntryManager.Start();
                    ClassTrace.TraceInfo("Start", "CallEntryManager started");

                    Server.CallDetailRecords.Start();
                    ClassTrace.TraceInfo("Start", "CallDetailRecords started");

                    FileUploadManager.Start();
                    ClassTrace.TraceInfo("Start", "FileUploadManager started");

                    // Requests a further 30 s of start time midway, before LoginIDManager,
                    // SyncManager and the remaining managers start.
                    RequestAdditionalTime(30000);

                    LoginIDManager.Start();
                    ClassTrace.TraceInfo("Start", "LoginIDManager started");

                    SyncManager.Start();
                    ClassTrace.TraceInfo("Start", "SyncManager started");

                    PresMgrAPIManager.Start();
                    ClassTrace.TraceInfo("Start", "PresMgrAPIManager started");

                    // Migrate BLOBs from old cache
                    BlobManager.Start(m_Settings.UseMigratedBlob);
                    ClassTrace.Trace("OnStart", "BlobManager started with Blob Cache Migration=: {0}",
                        m_Settings.UseMigratedBlob);

                    // BlobManager receives two calls: Start above with the migration flag, and
                    // OnServiceStart after FailedAttempts.Init.
                    FailedAttempts.Init();

                    BlobManager.OnServiceStart();

                    PushNotificationEndpoint.Start();
                    ClassTrace.TraceInfo("OnStart", "PushNotificationEndpoint started");

                    try
                    {
                        // A failure here, like one in the licensing step below, is traced and
                        // startup continues. This differs from the manager starts above, whose
                        // exceptions stop the service.
                        ClassTrace.Trace("OnStart", $"InitializeFederationSecurity {CalleNex.InitializeFederationSecurity()}");
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceError("OnStart", "InitializeFederationSecurity failed: {0}", ex.Message);
                        ClassTrace.TraceException(ex);
                    }

                    try {
                        // Licensing is initialized only for the two cloud server types. Every
                        // other server type skips it without a trace line.
                        if (LicenseManager.ServerType == ServerType.CloudPublic || LicenseManager.ServerType == ServerType.CloudBridge) {
                            ClassTrace.Trace("OnStart", "InitializeLicensing");
                            LicenseManager.Initialize();
                        }
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceError("OnStart", "InitializeLicensing failed: {0}", ex.Message);
                        ClassTrace.TraceException(ex);
                    }

                    Provisioning.OnServiceStart();
                    ClassTrace.TraceInfo("Start", "Provisioning started");

                    ClassTrace.TraceInfo("Start", "Starting manager...done");
                }

                // Normal mode, full hosting. The three fixed entries are the presence-manager
                // facade on named pipes, plus the setup and login contracts on TCP without
                // authentication. The shared contracts, their named-pipe set and the REST
                // endpoints are appended after them. The capacity of 20 is only the list's initial
                // size.
                if (!m_bSetupFlag && !m_bMexFlag) {
                    try {
                        if (m_cWCFHosting == null) {
                            // Validators and authentication managers are static properties of
                            // WCFHosting. Each of the three hosting blocks assigns them before
                            // building its WCFHosting instance.
                            WCFHosting.UserNameValidator = new SWCFUserNameValidator();
                            WCFHosting.JasonWebTokenValidator = new JasonWebTokenValidator();
                            // Only normal mode passes true, which also installs the two DCF
                            // managers. Setup and mex mode pass false, so there the DCF managers
                            // stay unset.
                            SetAuthenticationManagers(true);

                            var services = new System.Collections.Generic.List<WCFHosting.ServiceBindConfig>(20)
                            {
                                new WCFHosting.ServiceBindConfig(typeof(WCFPresenceManagerFacadeImpl),
                                    typeof(IWCFPresenceManagerFacade), true, false, false,
                                    WCFHosting.tNamedPipesReceiveTimeout),

                                new WCFHosting.ServiceBindConfig(typeof(CSetupFacadeImpl), typeof(ISetupFacade), false,
                                    true, false, WCFHosting.tTcpReceiveTimeout)
                                { AuthentificationType = WCFHosting.AuthentificationType.None },

                                new WCFHosting.ServiceBindConfig(typeof(CLoginImpl), typeof(ILogin), false, true, false,
                                    WCFHosting.tTcpReceiveTimeout)
                                { AuthentificationType = WCFHosting.AuthentificationType.None }
                            };

                            // Receives false, because this block runs only when m_bMexFlag is
                            // false, so the named-pipe endpoints of the shared contracts are
                            // included.
                            AddWCFServices(services, m_bMexFlag);

                            // False keeps mex off on the windowslogin REST endpoint.
                            AddRestServices(services, false);

                            // 9094 and 8094 go to WCFHosting as given. The REST and DCF entries
                            // carry their own ports 9100, 9101 and 9200.
                            m_cWCFHosting = new WCFHosting(services.ToArray(), "ConfigDatastore", 9094, 8094);
                        }

                        // Only normal mode passes the service instance to Start. Setup mode calls
                        // Start(false) and mex mode calls Start(true).
                        m_cWCFHosting.Start(this, false);
                    }
                    catch (Exception ex)
                    {
                        // Hosting failures are traced but not rethrown, so the service keeps
                        // running with its managers even when no endpoint opened. The full
                        // exception is traced only when the trace switch is verbose.
                        ClassTrace.TraceError("WCF WebServices could not be started: {0}", ex.Message);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                            ClassTrace.TraceException(ex);
                    }

                    // The certificates bound to ports 9100 and 9101 are stored in static fields on
                    // CAdminFacadeImpl. A missing binding gives a warning. An exception from
                    // either read skips the rest of this block and is traced by message only.
                    try {
                        // Read SSL certificate (thumbprint and port are read from here)
                        var certificate = HttpConfig.GetSslCertificate(9100, out var appId, out var thumbprint);
                        if (certificate != null) {
                            ClassTrace.Trace("OnStart", $"SSL certificate on port 9100: {certificate.Subject}, Valid until: {certificate.NotAfter}");
                            CAdminFacadeImpl.m_SslCertificateForPort9100 = certificate;
                        }
                        else {
                            ClassTrace.TraceWarning("OnStart", $"No SSL certificate on port 9100");
                        }
                        certificate = HttpConfig.GetSslCertificate(9101, out appId, out thumbprint);
                        if (certificate != null) {
                            ClassTrace.Trace("OnStart", $"SSL certificate on port 9101: {certificate.Subject}, Valid until: {certificate.NotAfter}");
                            CAdminFacadeImpl.m_SslCertificateForPort9101 = certificate;
                        }
                        else {
                            ClassTrace.TraceWarning("OnStart", $"No SSL certificate on port 9101");
                        }
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceError("SSL configuration could not be read: {0}", ex.Message);
                    }

                    try {
                        // Reads Instance only for the side effect of that read; the value is
                        // discarded. An exception is traced and does not stop startup.
                        var unused = LdapGlobalPhonebookCache.Instance;
                    }
                    catch (Exception ex) {
                        ClassTrace.TraceError("OnStart", $"Could not initialize GlobalPhonebookCache: {ex.Message}");
                    }
                }

                // Setup without mex hosts only the setup and login contracts, both on TCP without
                // authentication. No shared contracts and no REST endpoints are added.
                if (m_bSetupFlag && !m_bMexFlag)
                {
                    try
                    {
                        if (m_cWCFHosting == null)
                        {
                            WCFHosting.UserNameValidator = new SWCFUserNameValidator();
                            WCFHosting.JasonWebTokenValidator = new JasonWebTokenValidator();
                            SetAuthenticationManagers(false);

                            var services = new System.Collections.Generic.List<WCFHosting.ServiceBindConfig>(20);

                            services.Add(new WCFHosting.ServiceBindConfig(typeof(CSetupFacadeImpl), typeof(ISetupFacade), false, true, false, WCFHosting.tTcpReceiveTimeout) { AuthentificationType = WCFHosting.AuthentificationType.None });
                            services.Add(new WCFHosting.ServiceBindConfig(typeof(CLoginImpl), typeof(ILogin), false, true, false, WCFHosting.tTcpReceiveTimeout) { AuthentificationType = WCFHosting.AuthentificationType.None });

                            m_cWCFHosting = new WCFHosting(services.ToArray(), "ConfigDatastore", 9094, 8094);
                        }

                        // Starts without the service instance, like mex mode below but with false.
                        m_cWCFHosting.Start(false);
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceError("WCF WebServices (Setup) could not be started: {0}", ex.Message);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                            ClassTrace.TraceException(ex);
                    }
                }

                // Mex mode builds the normal list, but AddWCFServices receives true and therefore
                // skips the named-pipe shared set. AddRestServices receives true, which enables
                // mex on the windowslogin endpoint.
                if (m_bMexFlag)
                {
                    try
                    {
                        if (m_cWCFHosting == null)
                        {
                            WCFHosting.UserNameValidator = new SWCFUserNameValidator();
                            WCFHosting.JasonWebTokenValidator = new JasonWebTokenValidator();
                            SetAuthenticationManagers(false);

                            var services = new System.Collections.Generic.List<WCFHosting.ServiceBindConfig>(20);

                            services.Add(new WCFHosting.ServiceBindConfig(typeof(WCFPresenceManagerFacadeImpl), typeof(IWCFPresenceManagerFacade), true, false, false, WCFHosting.tNamedPipesReceiveTimeout));

                            services.Add(new WCFHosting.ServiceBindConfig(typeof (CSetupFacadeImpl), typeof(ISetupFacade), false, true, false, WCFHosting.tTcpReceiveTimeout) { AuthentificationType = WCFHosting.AuthentificationType.None});

                            services.Add(new WCFHosting.ServiceBindConfig(typeof(CLoginImpl), typeof(ILogin), false, true, false, WCFHosting.tTcpReceiveTimeout) { AuthentificationType = WCFHosting.AuthentificationType.None });

                            AddWCFServices(services, m_bMexFlag);

                            AddRestServices(services, true);

                            m_cWCFHosting = new WCFHosting(services.ToArray(), "ConfigDatastore", 9094, 8094);
                        }
                        m_cWCFHosting.Start(true);

                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceError("WCF WebServices could not be started: {0}", ex.Message);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                            ClassTrace.TraceException(ex);
                    }
                }

                if (!m_bSetupFlag && !m_bMexFlag)
                {
                    // Runs only in normal mode, and only when IsIpPbxSrvRunning reports that
                    // service as running. Then the state and the user and trunk data are loaded at
                    // startup.
                    if (IsIpPbxSrvRunning())
                    {
                        ClassTrace.TraceWarning("IpPbxSrv Service is running, get IFB state from IpPbxSrv.");
                        IFBSetup.SetState();

                        ClassTrace.TraceWarning("IpPbxSrv Service is running, load user and trunk information from Presence Manager.");
                        PresMgrAPIManager.ReloadUserAndTrunks();
                    }
                }

                // Reached whenever nothing escaped to the catches below, even when one of the
                // caught hosting, certificate or cache blocks above failed.
                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.InformationalProcessStarted, "");
                ClassTrace.Trace("ConfigDataStore()", "++++++++++ IpPbxCDS started ++++++++++");
            }
            catch (SConfigException cfgEx)
            {
                // Missing configuration is logged as ConfigModuleMissingError and Stop runs, which
                // leads to OnStop.
                ClassTrace.TraceError(cfgEx.Message);

                Trace.Flush();

                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ConfigModuleMissingError, cfgEx.Message);

                Stop();
            }
            catch (SConfigDataException cfgEx)
            {
                ClassTrace.TraceError(cfgEx.Message);

                // A required migration is logged as ConfigDBMigration and the service is not
                // stopped. Every other SConfigDataException is logged as a missing module and
                // stops the service.
                if (cfgEx.MessageResource.Equals(SMessageResources.MigrationNeeded.ToString()))
                {
                    SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ConfigDBMigration, cfgEx.Message);
                }
                else
                {
                    SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ConfigModuleMissingError, cfgEx.Message);

                    Trace.Flush();

                    Stop();
                }
            }
            catch (Exception ex1)
            {
                // For any other exception, the exception itself and one level of inner exception
                // are traced before the event entry and Stop.
                ClassTrace.TraceException(ex1);
                HandleInnerException(ex1);

                Trace.Flush();

                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ConfigModuleMissingError, ex1.Message);

                Stop();
            }
        }

        /// <summary>
        /// Looks only one level down the InnerException chain, unlike the serializer block in
        /// OnStart, which walks every level. For a ReflectionTypeLoadException it also traces the
        /// message of each loader exception.
        /// </summary>
        private static void HandleInnerException(Exception ex1)
        {
            if (ex1.InnerException != null)
            {
                ClassTrace.TraceError("OnStart", "Inner Exception: {0}", ex1.InnerException.Message);
                ClassTrace.TraceException(ex1.InnerException);
                if (ex1.InnerException is ReflectionTypeLoadException rtle)
                {
                    foreach (var ex2 in rtle.LoaderExceptions)
                    {
                        ClassTrace.TraceError("OnStart", "Loader Exception: {0}", ex2.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The authentication managers derive from ServiceAuthenticationManager, which Mono's WCF lacks, and
        /// Mono fails a whole method that names such a type: they are created in methods of their own, and
        /// where their type can't load the endpoints that need them stay closed (WCFHosting adds no REST or
        /// named-pipe JWT endpoint and no DCF endpoint without its manager).
        /// </summary>
        internal static void SetAuthenticationManagers(bool dcf)
        {
            // Both calls share one try, so if the service managers cannot load, the DCF managers
            // are not attempted either. Only a TypeLoadException is caught and traced; other
            // exception types reach the caller.
            try
            {
                SetServiceAuthenticationManagers();
                if (dcf)
                    SetDcfAuthenticationManagers();
            }
            catch (TypeLoadException ex)
            {
                ClassTrace.TraceError("SetAuthenticationManagers", "Authentication managers not available on this platform: {0}", ex.Message);
            }
        }

        private static void SetServiceAuthenticationManagers()
        {
            WCFHosting.ServiceAuthenticationManager = new WebServiceAuthenticationManager();
            WCFHosting.NamedPipesAuthenticationManager = new NamedPipesAuthenticationManager();
        }

        private static void SetDcfAuthenticationManagers()
        {
            WCFHosting.DcfAddressWithPinAuthenticationManager = new DcfProvisioningAuthenticationManager();
            WCFHosting.DcfInternalWithUserPinAuthenticationManager = new DcfDeviceAuthenticationManager();
        }

        internal static void AddWCFServices(System.Collections.Generic.List<WCFHosting.ServiceBindConfig> services, Type cServiceInterfaceType, Type cServiceImpType, System.TimeSpan receiveTimeout)
        {
            // Shorthand for a TCP registration: namedPipes is false, so four endpoints are added.
            AddWCFServices(services, cServiceInterfaceType, cServiceImpType, false, receiveTimeout);
        }

        /// <summary>
        /// A TCP registration adds four endpoints for the same contract. The first uses Windows
        /// authentication and is the only one that keeps mex. The others use Windows user name and
        /// password, JSON web token, and the IpPbx user name and password. A named-pipe registration
        /// adds only the Windows and the JSON web token endpoints.
        /// </summary>
        internal static void AddWCFServices(System.Collections.Generic.List<WCFHosting.ServiceBindConfig> services, Type cServiceInterfaceType, Type cServiceImpType, bool namedPipes, System.TimeSpan receiveTimeout)
        {
            ClassTrace.TraceInfo("AddWCFServices", "({0},{1})", cServiceInterfaceType.Name, cServiceImpType.Name);

            WCFHosting.ServiceBindConfig cServiceBind;
            // In ServiceBindConfig, the first flag true selects named pipes and the second selects
            // TCP, as the two branches show.
            if (!namedPipes)
            {
                cServiceBind = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, false, true, false, receiveTimeout);
            }
            else {
                cServiceBind = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, true, false, false, receiveTimeout);
            }
            // The first entry keeps its default mex setting, and every entry after it disables
            // mex. So a TCP registration adds four entries with one keeping mex, and a named-pipe
            // registration adds two entries with one keeping mex.
            cServiceBind.AuthentificationType = WCFHosting.AuthentificationType.Windows;
            services.Add(cServiceBind);

            if (!namedPipes) {
                //Ohne Login MEX macht keinen Sinn
                cServiceBind = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, false, true, false, receiveTimeout);
                cServiceBind.AuthentificationType = WCFHosting.AuthentificationType.WindowsUserNamePassword;
                cServiceBind.bDisableMex = true;
                services.Add(cServiceBind);
            }

            if (!namedPipes) {
                //Ohne Login MEX macht keinen Sinn
                cServiceBind = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, false, true, false, receiveTimeout);
                cServiceBind.AuthentificationType = WCFHosting.AuthentificationType.JasonWebToken;
                cServiceBind.bDisableMex = true;
                services.Add(cServiceBind);
            }

            if (!namedPipes) {
                //Ohne Login MEX macht keinen Sinn

                cServiceBind = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, false, true, false, receiveTimeout);
                cServiceBind.AuthentificationType = WCFHosting.AuthentificationType.IpPbxUserNamePassword;
                cServiceBind.bDisableMex = true;
                services.Add(cServiceBind);
            }
            else {
                // The second named-pipe entry uses JSON web token authentication on the same pipe
                // transport as the first.
                cServiceBind = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, true, false, false, receiveTimeout);
                cServiceBind.AuthentificationType = WCFHosting.AuthentificationType.JasonWebToken;
                cServiceBind.bDisableMex = true;
                services.Add(cServiceBind);
            }
        }

        /// <summary>
        /// Adds one endpoint with only the third transport flag set, a fixed 1 minute receive
        /// timeout and no authentication of its own. Mex is off unless enableMex is true.
        /// </summary>
        internal static void AddHTTPSWCFService(ref System.Collections.Generic.List<WCFHosting.ServiceBindConfig> services, Type cServiceInterfaceType, Type cServiceImpType, bool enableMex)
        {
            ClassTrace.TraceInfo("AddWCFServices", "({0},{1})", cServiceInterfaceType.Name, cServiceImpType.Name);

            var sbc = new WCFHosting.ServiceBindConfig(cServiceImpType, cServiceInterfaceType, false, false, true, TimeSpan.FromMinutes(1));
            sbc.AuthentificationType = WCFHosting.AuthentificationType.None;
            sbc.bDisableMex = !enableMex;
            services.Add(sbc);
        }

        /// <summary>
        /// Worked count: the TCP part registers 27 contracts at four entries each, 108 entries. The
        /// named-pipe part adds 11 contracts at two entries each, 22 entries. That gives 130
        /// entries when bMexFlag is false and 108 when it is true. Entries appear in the list in
        /// call order.
        /// </summary>
        internal static void AddWCFServices(System.Collections.Generic.List<WCFHosting.ServiceBindConfig> services, bool bMexFlag)
        {
            AddWCFServices(services, typeof(IPhoneClientFacade), typeof(CPhoneClientFacadeImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IUserPhoneBookEnum), typeof(CUserPhoneBookEnumImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IFilesFacade), typeof(CFilesFacadeImpl), WCFHosting.tTcpFileReceiveTimeout);
            AddWCFServices(services, typeof(IPortManagerFacade), typeof(CPortManagerFacadeImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IGlobalConfigEnum), typeof(CGlobalConfigEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IAccessProfileEnum), typeof(CAccessProfileEnumImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IAdminFacade), typeof(CAdminFacadeImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IEditablePhonebookEnum), typeof(CEditablePhonebookEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IFeatureProfileEnum), typeof(CFeatureProfileEnumImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IFirmwareEnum), typeof(CFirmwareEnumImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IGroupEnum), typeof(CGroupEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IIppbxServerFacade), typeof(CIppbxServerFacadeImpl), WCFHosting.tTcpFileReceiveTimeout);
            AddWCFServices(services, typeof(IInternalNumberEnum), typeof(CInternalNumberEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(ILocationEnum), typeof(CLocationEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IPortBundleEnum), typeof(CPortBundleEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IPublicNumberEnum), typeof(CPublicNumberEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);
            AddWCFServices(services, typeof(IReportingFacade), typeof(CReportingFacadeImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IRoleEnum), typeof(CRoleEnumImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IUserEnum), typeof(CUserEnumImpl), WCFHosting.tTcpAdminReceiveTimeout);

            // The DCF facade is registered on TCP in every mode that calls this method, mex
            // included.
            AddWCFServices(services, typeof(IDcfFacade), typeof(CDcfFacadeImpl), WCFHosting.tTcpAdminReceiveTimeout);

            // Separate endpoints without authentification for Client-Client communication and pure local communication only!
            if (!bMexFlag)
            {
                // Every contract registered on named pipes here is also registered on TCP in this
                // method. The pipe versions use the named-pipe timeouts, and the callback contract
                // uses its own callback timeout.
                AddWCFServices(services, typeof(IGlobalConfigEnum), typeof(CGlobalConfigEnumImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IIppbxServerFacade), typeof(CIppbxServerFacadeImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IPortManagerFacade),
                    typeof(CPortManagerFacadeImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IPhoneClientFacade),
                    typeof(CPhoneClientFacadeImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IFilesFacade), typeof(CFilesFacadeImpl),
                    true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(ICallbackFacade), typeof(CCallbackFacadeImpl), true, WCFHosting.tNamedPipesCallbackReceiveTimeout);
                AddWCFServices(services, typeof(IFaxServerFacade), typeof(CFaxServerFacadeImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IFaxJobEnum), typeof(CFaxJobEnumImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IFaxServerConfigEnum), typeof(CFaxServerConfigEnumImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IUserEnum), typeof(CUserEnumImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
                AddWCFServices(services, typeof(IPortBundleEnum), typeof(CPortBundleEnumImpl), true, WCFHosting.tNamedPipesReceiveTimeout);
            }

            // Webserver-Stuff
            AddWCFServices(services, typeof(IFaxJobEnum), typeof(CFaxJobEnumImpl), WCFHosting.tTcpReceiveTimeout);
            // The fax contracts are registered on TCP regardless of bMexFlag, including the two
            // that also receive named-pipe entries above.
            AddWCFServices(services, typeof(IFaxServerConfigEnum), typeof(CFaxServerConfigEnumImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IFaxAdminFacade), typeof(CFaxAdminFacadeImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IFaxClientFacade), typeof(CFaxClientFacadeImpl), WCFHosting.tTcpReceiveTimeout);
            AddWCFServices(services, typeof(IFaxPrinterGatewayFacade), typeof(CFaxPrinterGatewayFacadeImpl), WCFHosting.tTcpReceiveTimeout);

            //Callbacks:
            AddWCFServices(services, typeof(IFaxServerFacade), typeof(CFaxServerFacadeImpl), WCFHosting.tTcpCallbackReceiveTimeout);
            // Both callback contracts use the TCP callback timeout instead of the general one.
            AddWCFServices(services, typeof(ICallbackFacade), typeof(CCallbackFacadeImpl), WCFHosting.tTcpCallbackReceiveTimeout);
        }

        /// <summary>
        /// Endpoints on the main port 9100 and the public port 9101; the public port carries only
        /// login and connector. The DCF port 9200 carries the provisioning, logon and logoff
        /// endpoints, registered there with ssl false. Each of these is also registered on
        /// 9100 with the final flag set to true.
        /// </summary>
        internal static void AddRestServices(System.Collections.Generic.List<WCFHosting.ServiceBindConfig> services, bool enableMex, int port = 9100, int publicPort = 9101, int dcfPort = 9200) {
            // The Swagger switch is read from the application settings default instance, not from
            // m_Settings. In total this method adds 16 entries, or 17 with Swagger.
            if (ConfigDataStoreService.Properties.Settings.Default.SwaggerEnabled) {
                var swagger = new WCFHosting.ServiceBindConfig(typeof(SwaggerWcfEndpoint), typeof(ISwaggerWcfEndpoint), WCFHosting.AuthentificationType.None, port, false, "swagger"); //http://serverIP:9100/swagger/
                swagger.RestApiBasePath = "ippbx";
                services.Add(swagger);
            }

            var login = new WCFHosting.ServiceBindConfig(typeof(LoginService), typeof(ILoginService), WCFHosting.AuthentificationType.None, port, false, "login"); //http://serverIP:9100/login/
            services.Add(login);

            var connector = new WCFHosting.ServiceBindConfig(typeof(ConnectorService), typeof(IConnectorService), WCFHosting.AuthentificationType.JasonWebToken, port, false, "connector"); //http://serverIP:9100/connector/
            services.Add(connector);

            var windowsLogin = new WCFHosting.ServiceBindConfig(typeof(WindowsLoginService), typeof(IWindowsLoginService), WCFHosting.AuthentificationType.Windows, port, false, "windowslogin"); //http://serverIP:9100/windowslogin/
            services.Add(windowsLogin);
            // enableMex affects only this endpoint; every other REST entry keeps its default mex
            // setting.
            windowsLogin.bDisableMex = !enableMex;

            var users = new WCFHosting.ServiceBindConfig(typeof(UserService), typeof(IUserService), WCFHosting.AuthentificationType.JasonWebToken, port, false, "user"); //http://serverIP:9100/user/
            services.Add(users);

            var employees = new WCFHosting.ServiceBindConfig(typeof(EmployeeService), typeof(IEmployeeService), WCFHosting.AuthentificationType.JasonWebToken, port, false, "employees"); //http://serverIP:9100/employees/
            services.Add(employees);

            var phonebookOld = new WCFHosting.ServiceBindConfig(typeof(PhonebookService), typeof(IPhonebookService), WCFHosting.AuthentificationType.JasonWebToken, port, false, "phonebook"); //http://serverIP:9100/phonebook/
            services.Add(phonebookOld);

            var files = new WCFHosting.ServiceBindConfig(typeof(FileService), typeof(IFileService), WCFHosting.AuthentificationType.JasonWebToken, port, false, "files"); //http://serverIP:9100/files/
            services.Add(files);

            // The public port gets its own login entry without authentication and its own
            // connector entry with JSON web token authentication; no other REST contract is placed
            // on it.
            var publicloginService = new WCFHosting.ServiceBindConfig(typeof(RenviLix.RestServices.LoginService), typeof(ILoginService), WCFHosting.AuthentificationType.None, publicPort, false, "login"); //http://serverIP:9101/login/
            services.Add(publicloginService);

            var publicconnectorService = new WCFHosting.ServiceBindConfig(typeof(RenviLix.RestServices.ConnectorService), typeof(IConnectorService), WCFHosting.AuthentificationType.JasonWebToken, publicPort, false, "connector"); //http://serverIP:9101/connector/
            services.Add(publicconnectorService);

            var instance = new WCFHosting.ServiceBindConfig(typeof(InstanceService), typeof(IInstanceService), WCFHosting.AuthentificationType.JasonWebToken, port, true, "instance"); //http://serverIP:9100/instance/
            instance.RestReceiveTimeout = TimeSpan.FromMinutes(5); // this is important. otherwise, the secured waitForPublicLogin-GET will terminate.
            services.Add(instance);

            // The push endpoint uses a shorter constructor that takes no path and no
            // authentication type.
            var pushNotification = new WCFHosting.ServiceBindConfig(typeof(PushNotificationSubscription), typeof(IPushNotification), true, port); //http://serverIP:9100/PushNotification/
            services.Add(pushNotification);

            //Port 9200 (DCF) is outside the local net and thus internal authentication methods shall not used! For that purpose the port 9100 is still open.
            var deviceprovisioningDCF = new WCFHosting.ServiceBindConfig(typeof(ProvisioningService), typeof(IProvisioningService), WCFHosting.AuthentificationType.BasicDeviceMacAddressPin, dcfPort, false, "deviceprovisioning", ssl: false); //http://serverIP:9200/deviceprovisioning/
            // Provisioning and logoff use BasicDeviceMacAddressPin on both ports, and logon uses
            // DigestDeviceInternalNumberWithPin. The DCF and 9100 copies of each endpoint share
            // implementation and authentication type.
            services.Add(deviceprovisioningDCF);
            var deviceprovisioning = new WCFHosting.ServiceBindConfig(typeof(ProvisioningService), typeof(IProvisioningService), WCFHosting.AuthentificationType.BasicDeviceMacAddressPin, port, false, "deviceprovisioning", true); //http://serverIP:9100/deviceprovisioning/
            services.Add(deviceprovisioning);

            var devicelogonDCF = new WCFHosting.ServiceBindConfig(typeof(DeviceLoginService), typeof(IDeviceLogonService), WCFHosting.AuthentificationType.DigestDeviceInternalNumberWithPin, dcfPort, false, "devicelogon", ssl: false); //http://serverIP:9200/devicelogon/
            services.Add(devicelogonDCF);
            var devicelogon = new WCFHosting.ServiceBindConfig(typeof(DeviceLoginService), typeof(IDeviceLogonService), WCFHosting.AuthentificationType.DigestDeviceInternalNumberWithPin, port, false, "devicelogon", true); //http://serverIP:9100/devicelogon/
            services.Add(devicelogon);

            var devicelogoffDCF = new WCFHosting.ServiceBindConfig(typeof(DeviceLogoffService), typeof(IDeviceLogoffService), WCFHosting.AuthentificationType.BasicDeviceMacAddressPin, dcfPort, false, "devicelogoff", ssl: false); //http://serverIP:9200/devicelogoff/
            services.Add(devicelogoffDCF);
            var devicelogoff = new WCFHosting.ServiceBindConfig(typeof(DeviceLogoffService), typeof(IDeviceLogoffService), WCFHosting.AuthentificationType.BasicDeviceMacAddressPin, port, false, "devicelogoff", true); //http://serverIP:9100/devicelogoff/
            services.Add(devicelogoff);
        }

        /// <summary>
        /// Only writes to the trace; it does not stop the service and does not change what the
        /// runtime does with the unhandled exception. When ExceptionObject is not an Exception,
        /// only the banners and the first error line are written.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            STrace.WriteLine(ClassTrace, "*******************************************************************");
            STrace.WriteLine(ClassTrace, "*******************************************************************");
            STrace.WriteLine(ClassTrace, "*******************************************************************");

            ClassTrace.TraceError("UnhandledException", "An unhandled exception occurred");
            if (e.ExceptionObject is Exception)
            {
                var ue = (Exception)e.ExceptionObject;
                ClassTrace.TraceException(ue);
                if (ue.Source != null)
                    ClassTrace.TraceError("UnhandledException", "Source: {0}", ue.Source);
                if (ue.TargetSite != null)
                    ClassTrace.TraceError("UnhandledException", "TargetSite: {0}", ue.TargetSite.Name);
                // The sender is traced by type name only.
                if (sender != null)
                    ClassTrace.TraceError("UnhandledException", "Sender Type: {0}", sender.GetType().FullName);
                if (ue.TargetSite != null)
                    ClassTrace.TraceError("UnhandledException", "TargetSite: {0}", ue.TargetSite.Name);
            }

            STrace.WriteLine(ClassTrace, "*******************************************************************");
            STrace.WriteLine(ClassTrace, "*******************************************************************");
            STrace.WriteLine(ClassTrace, "*******************************************************************");
        }

        /// <summary>
        /// Called on stop of the service.
        /// </summary>
        /// <remarks>
        /// Initiates the orderly shutdown of the IPPBX Service.
        /// </remarks>
        protected override void OnStop()
        {
            string sMethod = STrace.GetCurrentMethodName();

            ClassTrace.Trace(sMethod, "Stopping IpPbxCDS");

            // Removes the handler added in OnStart, so a stopped service no longer traces
            // unhandled exceptions through this instance.
            if (unhandledExceptionEventHandler != null) {
                AppDomain.CurrentDomain.UnhandledException -= unhandledExceptionEventHandler;
            }

            // Mirrors OnStart: the managers were started only when the setup flag was clear, and
            // mex sets that flag too, so setup and mex modes call no manager Stop.
            if (!m_bSetupFlag)
            {
                ClassTrace.TraceInfo("Start", "Stopping manager...");

                // ChangeManager is stopped first, as it was started first; the other managers
                // follow an order of their own.
                ChangeManager.Stop();
                ClassTrace.TraceInfo(sMethod, "WCFSubscriptionManager stopped");

                PresMgrAPIManager.Stop();
                ClassTrace.TraceInfo(sMethod, "PresMgrAPIManager stopped");

                SyncManager.Stop();
                ClassTrace.TraceInfo(sMethod, "SyncManager stopped");

                CallEntryManager.Stop();
                ClassTrace.TraceInfo(sMethod, "CallEntryManager stopped");

                Server.CallDetailRecords.Stop();
                ClassTrace.TraceInfo(sMethod, "CallDetailRecords stopped");

                BlobManager.Stop();
                ClassTrace.TraceInfo(sMethod, "BlobManager stopped");

                FileUploadManager.Stop();
                ClassTrace.TraceInfo(sMethod, "FileUploadManager stopped");

                LoginIDManager.Stop();
                ClassTrace.TraceInfo(sMethod, "LoginIDManager stopped");

                FaxServerManager.Stop();
                ClassTrace.TraceInfo(sMethod, "FaxServerManager stopped");

                PushNotificationEndpoint.Stop();
                ClassTrace.TraceInfo(sMethod, "PushNotificationEndpoint stopped");

                ClassTrace.TraceInfo("Start", "All managers stopped");
            }

            // Hosting is stopped after the managers, and its exceptions are caught so the stop
            // event is still logged.
            try
            {
                if(m_cWCFHosting != null)
                    m_cWCFHosting.Stop();
            }
            catch (Exception e)
            {
                ClassTrace.TraceException(e);
            }

            SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.InformationalProcessStopping, "");
            ClassTrace.Trace(sMethod, "++++++++++ IpPbxCDS stopped ++++++++++");
        }

        /// <summary>
        /// Only traces; it binds nothing. For example, a host with one IPv4 and one IPv6 address
        /// yields two lines for the given port. Dns.GetHostAddresses can throw a SocketException,
        /// which reaches the caller.
        /// </summary>
        public static void TraceBindingAdresses(STraceInfo trace, int port)
        {
            var host = Dns.GetHostName();
            var ips = Dns.GetHostAddresses(host);
            foreach (var ip in ips)
            {
                trace.Trace("", "Binding to {0}:{1}", ip, port);
            }
        }

        /// <summary>
        /// ServiceController.Status throws InvalidOperationException when no service of that name
        /// is installed. That case, like any other failure, is traced and counts as not running.
        /// </summary>
        private static bool IsIpPbxSrvRunning() {
            try {
                var sc = new ServiceController("IpPbxSrv");
                return sc.Status == ServiceControllerStatus.Running;
            }
            catch (Exception ex){
                ClassTrace.TraceError("Could not read IpPbxSrv service state: {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(ex);
                return false;
            }
        }

        /// <summary>
        /// The new modifier hides ServiceBase.RequestAdditionalTime instead of overriding it. Calls
        /// made through this class, as in OnStart, reach this wrapper, while a call through a
        /// ServiceBase reference reaches the base method directly.
        /// </summary>
        public new void RequestAdditionalTime(int milliseconds)
        {
            try
            {
                base.RequestAdditionalTime(milliseconds);
            }
            catch (NotImplementedException)
            {
                // Mono's ServiceBase has no service control manager that times the start.
            }
        }

        /// <summary>
        /// Designer pattern: components is disposed only when disposing is true and the container
        /// exists, then the base class releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName identifies the service to the service control manager and must match the
        /// name the service is installed under.
        /// </summary>
        private void InitializeComponent()
        {
            ServiceName = "IpPbxCDS";
        }
    }
}
