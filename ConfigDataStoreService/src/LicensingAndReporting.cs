/*
 * Implements a Windows service named "IpPbxReport". OnStart reads setup and mex modes from the
 * first argument, traces assembly versions, starts a background worker and checks that the exe
 * config file exists. The worker picks a local IP address, waits until the call-data-store
 * database answers, then, depending on the mode, builds the WCF service list with AddWCFServices,
 * starts hosting and initializes the registration manager. Errors from OnStart, or from the worker
 * as surfaced in RunWorkerCompleted, go to the event log and stop the service. OnStop
 * deinitializes the registration manager, cancels a waiting worker and stops the WCF host held in
 * m_cWCFHosting.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Net;
using System.Collections.Generic;

using SWConfigData = LanvaNex.Config;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.Services;

namespace ConfigDataStoreService
{
    class LicensingAndReporting : ServiceBase
    {
        /// <summary>
        /// Created by the worker on its first successful start and cleared by OnStop after a
        /// successful Stop, so the next start builds a fresh host.
        /// </summary>
        private WCFHosting m_cWCFHosting = null;
        private STraceInfo ClassTrace = new STraceInfo(TraceModules.ConfigDataService, typeof(LicensingAndReporting));

        /// <summary>
        /// True when the first argument contains "setup" or "mex"; while true, the normal hosting
        /// branch in the worker is skipped.
        /// </summary>
        private bool setupFlag = false;
        /// <summary>
        /// True only for a "mex" argument, which also sets setupFlag, so in mex mode only the
        /// second hosting branch runs, with Start(true) and metadata enabled on the provider
        /// facade.
        /// </summary>
        private bool mexFlag = false;

        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.BackgroundWorker backgroundWorkerStart;

        public LicensingAndReporting()
        {
            InitializeComponent();

            try
            {
                SEventLog.InitEventSources();
            }
            catch { /* Ignore (Already init-ed and executed by another service module) */ }

        }

        public void CheckConfiguration()
        {
            // With ConfigurationUserLevel.None this is the executable's own .config file path,
            // whether or not the file exists.
            string cfgFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            if (!File.Exists(cfgFile))
            {
                // OnStart catches this, logs ServiceStoppedError and stops the service.
                throw new SConfigException("Missing Assembly Config");
            }
        }

        protected override void OnStart(string[] args)
        {
            this.setupFlag = false;
            // The match is case-insensitive and partial, so "/Setup" or "setup-mode" both select
            // setup mode; only args[0] is examined.
            if (args.Length > 0 && args[0].ToLower().Contains("setup"))
            {
                this.setupFlag = true;
            }

            this.mexFlag = false;
            if (args.Length > 0 && args[0].ToLower().Contains("mex"))
            {
                this.setupFlag = true;
                this.mexFlag = true;
            }

            try
            {

                SWConfigDataSharedLib.Config.LoadSettingsSync.Init();

                ClassTrace.Trace("");
                ClassTrace.Trace("");
                ClassTrace.Trace("**********************");
                ClassTrace.Trace("Starting IppbxCDSReport....");
                // Each line records the product version and the file version of one assembly,
                // found through a type it contains.
                ClassTrace.Trace(string.Format("IppbxCDSService: PV:{0} FV:{1}\n", typeof(ConfigDataStore).Assembly.GetName().Version.ToString(), FileVersionInfo.GetVersionInfo(typeof(ConfigDataStore).Assembly.Location).FileVersion));
                ClassTrace.Trace(string.Format("IppbxCDSWebServiceLib: PV:{0} FV:{1}\n", typeof(RenviLix.WebServices.CUserEnumImpl).Assembly.GetName().Version.ToString(), FileVersionInfo.GetVersionInfo(typeof(RenviLix.WebServices.CUserEnumImpl).Assembly.Location).FileVersion));
                ClassTrace.Trace(string.Format("IppbxCDSDataLib: PV:{0} FV:{1}\n", typeof(LanvaNex.Config.DBConfig).Assembly.GetName().Version.ToString(), FileVersionInfo.GetVersionInfo(typeof(LanvaNex.Config.DBConfig).Assembly.Location).FileVersion));
                ClassTrace.Trace(string.Format("IppbxCDSSharedLib: PV:{0} FV:{1}\n", typeof(SWConfigDataSharedLib.Common.ClientDataKey).Assembly.GetName().Version.ToString(), FileVersionInfo.GetVersionInfo(typeof(SWConfigDataSharedLib.Common.ClientDataKey).Assembly.Location).FileVersion));
                ClassTrace.Trace(string.Format("Product: {0},{1}\n", SResourceManager.Localize(SStringResources.Product_00), SResourceManager.Localize(SStringResources.ProductDescription_01)));

                // The handler is attached before RunWorkerAsync so an exception thrown in DoWork
                // reaches backgroundWorkerSart_RunWorkerCompleted.
                this.backgroundWorkerStart.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSart_RunWorkerCompleted);
                this.backgroundWorkerStart.RunWorkerAsync();

                // Runs after the worker has started, so a missing config file stops the service
                // while the database check may already be running.
                CheckConfiguration();

                ClassTrace.TraceInfo("Starting IppbxSDSReport....done");

                // ServiceStarted is logged before the worker has finished the database check or
                // started hosting.
                SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.ServiceStarted, "");

                SWConfigDataSharedLib.Tracing.STrace.InitConfigFileReloader();

            }
            catch (SConfigException sCfgException)
            {
                ClassTrace.TraceError(sCfgException.Message);
                Trace.Flush();
                SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedError, sCfgException.Message);
                this.Stop();
            }
            catch (SConfigDataException sCfgException)
            {
                // A data exception whose MessageResource names SDatabaseException is logged as
                // ServiceStoppedDBError; any other as ServiceStoppedError.
                if (sCfgException.MessageResource.Equals(SMessageResources.SDatabaseException.ToString()))
                    SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedDBError, sCfgException.Message);
                else
                    SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedError, sCfgException.Message);

                Trace.Flush();
                this.Stop();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                Trace.Flush();
                SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedError, ex.Message);
                this.Stop();
            }
        }

        /// <summary>
        /// Always adds the server-registration facade over TCP only, with NoneEncrypted
        /// authentication and metadata enabled. When EnableProviderFacade is set, it also adds the
        /// provider facade over HTTP only, with a one-minute receive timeout and metadata exposed
        /// only in mex mode.
        /// </summary>
        private void AddWCFServices(ref List<WCFHosting.ServiceBindConfig> services)
        {
            WCFHosting.ServiceBindConfig config = new WCFHosting.ServiceBindConfig(
            typeof(RenviLix.WebServices.CServerRegistrationFacadeImpl),
            typeof(RenviLix.WebServices.Interfaces.IServerRegistrationFacade),
            bNamedPipes: false,
            bTcp: true,
            bHttp: false,
            receiveTimeout: WCFHosting.tTcpReceiveTimeout);
            config.AuthentificationType = WCFHosting.AuthentificationType.NoneEncrypted;
            config.bDisableMex = false;
            services.Add(config);

            if (LoadSettingsSync.GetSettings().EnableProviderFacade)
            {
                config = new WCFHosting.ServiceBindConfig(
                typeof(RenviLix.WebServices.CSDCProviderFacadeImpl),
                typeof(RenviLix.WebServices.Interfaces.ISDCProviderFacade),
                bNamedPipes: false,
                bTcp: false,
                bHttp: true,
                receiveTimeout: TimeSpan.FromMinutes(1));
                config.bDisableMex = !this.mexFlag;
                services.Add(config);
                // An empty ProviderFacadeMachineName leaves the binding's MachineName at its
                // default.
                if (LoadSettingsSync.GetSettings().ProviderFacadeMachineName.Length > 0)
                {
                    config.MachineName = LoadSettingsSync.GetSettings().ProviderFacadeMachineName;
                }
            }
        }

        protected override void OnStop()
        {
            ClassTrace.Trace("Stopping IpPbxCDSReport");

            // Runs first, before the worker is cancelled and the host stopped, reversing the
            // worker's final step.
            RenviLix.Server.RegistrationManager.DeInitRegistrationManager();

            // CancelAsync only sets CancellationPending; the worker notices it at its next
            // database-retry check, which may be up to five seconds later.
            if (this.backgroundWorkerStart.IsBusy)
                this.backgroundWorkerStart.CancelAsync();

            try
            {
                if (m_cWCFHosting != null)
                {
                    m_cWCFHosting.Stop();
                }
                m_cWCFHosting = null;
            }
            catch (Exception ex)
            {
                // A failing host stop is only traced; the ServiceStopped event below is still
                // logged.
                ClassTrace.TraceException(ex, true);
            }
            SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.ServiceStopped, "");
        }

        private void backgroundWorkerStart_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // A null result means no address is configured, which selects the first-non-loopback
            // branch below.
            IPAddress cfgAsslIPAddress = LanvaNex.Config.DBConfig.getIPAddress();
            IPAddress localAsslIPAddress = null;
            IPAddress loIPAddress = IPAddress.Loopback;

            IPAddress[] ipHostAddrs = Dns.GetHostAddresses(Dns.GetHostName());
            // If the host lookup returns no addresses, localAsslIPAddress stays null.
            if (ipHostAddrs.Length > 0)
            {
                if (cfgAsslIPAddress == null)
                {
                    foreach (IPAddress ipAddress in ipHostAddrs)
                    {
                        if (!IPAddress.IsLoopback(ipAddress))
                        {
                            localAsslIPAddress = ipAddress;
                            break;
                        }
                    }
                }
                else
                {
                    bool cfgIPAddrExist = false;
                    // Uses the configured address only if it is one of this host's addresses.
                    foreach (IPAddress ipAddress in ipHostAddrs)
                    {
                        if (cfgAsslIPAddress.Equals(ipAddress))
                        {
                            cfgIPAddrExist = true;
                            localAsslIPAddress = ipAddress;
                            break;
                        }
                    }
                    if (!cfgIPAddrExist)
                    {
                        foreach (IPAddress ipAddress in ipHostAddrs)
                        {
                            if (!IPAddress.IsLoopback(ipAddress))
                            {
                                localAsslIPAddress = ipAddress;
                            }

                        }
                        ClassTrace.TraceWarning("OnStart", string.Format("Configured IPAddress in registry is not assigned to this host. The CDS Service will use {0} instead", localAsslIPAddress));
                    }
                }
            }


            int asslTCPPort = SWConfigData.DBConfig.getReportingTCPPort();

            ClassTrace.TraceInfo("Checking Database Access");
            bool bDBAccessOK = false;
            string strReason = "";
            // Repeats the call-data-store connection test every 5 seconds until it succeeds.
            // A cancellation request from OnStop also ends this loop.
            while (!bDBAccessOK && !this.backgroundWorkerStart.CancellationPending)
            {
                bool bAuthError;

                bDBAccessOK = ConnectionManager.TestConnection(out strReason, out bAuthError, SDBConnection.ConnectionType.CallDataStore);
                if (!bDBAccessOK)
                {
                    ClassTrace.TraceWarning("Checking Database Access Failed: " + strReason);
                    System.Threading.Thread.Sleep(5000);
                }
            }
            // A cancelled wait skips hosting and registration-manager initialization;
            // RunWorkerCompleted then sees no Error.
            if (this.backgroundWorkerStart.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            ClassTrace.TraceInfo("Checking Database Access Succeeded");

            ConfigDataStore.TraceBindingAdresses(this.ClassTrace, 9095);

            // Normal mode: neither "setup" nor "mex" was passed.
            if (!setupFlag && !mexFlag)
            {
                try
                {
                    // Reuses an existing host; it is built only when none exists from an earlier
                    // start.
                    if (m_cWCFHosting == null)
                    {
                        WCFHosting.UserNameValidator = new RenviLix.Security.SWCFUserNameValidator();
                        List<WCFHosting.ServiceBindConfig> diServices = new List<WCFHosting.ServiceBindConfig>(20);
                        AddWCFServices(ref diServices);
                        m_cWCFHosting = new WCFHosting(diServices.ToArray(), "ConfigDataStore", 9095, 8095, LoadSettingsSync.GetSettings().ProviderFacadePort);
                    }
                    m_cWCFHosting.Start(false);

                }
                catch (Exception ex)
                {
                    // A hosting failure is only traced, so the service keeps running and still
                    // initializes the registration manager below. The full exception is written
                    // only when the trace switch is verbose.
                    ClassTrace.TraceError("WCF WebServices could not be started: {0}", ex.Message);
                    if (this.ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        this.ClassTrace.TraceException(ex, true);
                    }
                }

            }
            if (this.mexFlag)
            {
                try
                {
                    if (m_cWCFHosting == null)
                    {
                        WCFHosting.UserNameValidator = new RenviLix.Security.SWCFUserNameValidator();
                        List<WCFHosting.ServiceBindConfig> diServices = new List<WCFHosting.ServiceBindConfig>(20);
                        AddWCFServices(ref diServices);
                        m_cWCFHosting = new WCFHosting(diServices.ToArray(), "ConfigDatastore", 9095, 8095, LoadSettingsSync.GetSettings().ProviderFacadePort);
                    }
                    m_cWCFHosting.Start(true);
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("WCF WebServices could not be started: {0}", ex.Message);
                    if (this.ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        this.ClassTrace.TraceException(ex, true);
                    }
                }

            }

            // Reached in every non-cancelled run, including setup mode and after a failed hosting
            // start.
            RenviLix.Server.RegistrationManager.InitRegistrationManager();
            ClassTrace.TraceInfo("RegistrationManager Initialization");
        }

        /// <summary>
        /// e.Error is rethrown so the typed catch clauses can handle it with the same event mapping
        /// OnStart uses; a cancelled or successful run has no Error and does nothing.
        /// </summary>
        private void backgroundWorkerSart_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                    throw e.Error;
            }
            catch (SConfigException sCfgException)
            {
                ClassTrace.TraceError(sCfgException.Message);
                Trace.Flush();
                SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedError, sCfgException.Message);
                this.Stop();
            }
            catch (SConfigDataException sCfgException)
            {
                if (sCfgException.MessageResource.Equals(SMessageResources.SDatabaseException.ToString()))
                    SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedDBError, sCfgException.Message);
                else
                    SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedError, sCfgException.Message);

                Trace.Flush();
                this.Stop();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                Trace.Flush();
                SEventLog.Log(SEventLog.IpPbxService.LicensingAndReporting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ServiceStoppedError, ex.Message);
                this.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.backgroundWorkerStart = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerStart.WorkerSupportsCancellation = true;
            this.backgroundWorkerStart.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerStart_DoWork);
            this.AutoLog = false;
            this.CanPauseAndContinue = true;
            this.ServiceName = "IpPbxReport";
        }
    }
}
