/*
 * Decides whether this server may run and which features it has, by one of four paths chosen from
 * the ServerType value in global configuration. Standalone reads local license keys through the
 * SClLicense COM wrapper, Hosted registers with a reporting service over net.tcp, and
 * HostedPowerCloud and CloudLicensed fetch signed license documents through PbxRegisterApi. A
 * single lazily created instance keeps the outcome in m_ServerAccessGranted and m_FeatureList, and
 * static properties expose both to the rest of the server. Initialize must run first: _Initialize
 * starts a periodic re-registration timer that repeats the chosen path, and a license.dat watcher
 * can trigger a one-shot re-init timer. Activation documents, stored license documents and a
 * signing-certificate check feed the cloud paths, and each change in access state is announced
 * through ChangeManager.
 */
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbxSrvRCW;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using LanvaNex.File;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Extensions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Win32;
using RenviLix.Properties;
using RenviLix.RestServices;
using RenviLix.Server.Config;
using RenviLix.Server.Licensing;
using RenviLix.Server.PowerCloud;
using RenviLix.Server.PowerCloud.Profiles;
using RenviLix.WebServices;
using RenviLix.WebServices.Adapters;
using RenviLix.Transport;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using MessageIDs = SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs;
using ServerRegistrationFacadeClient = RenviLix.WSServerRegistration.ServerRegistrationFacadeClient;

namespace RenviLix.Server
{
	/// <summary>
	/// All licensing state lives on the one static singelton instance. The constructor is private,
	/// so instances come only from Initialize or OnActivationDone, and nothing is licensed until
	/// _Initialize has run under the instance monitor.
	/// </summary>
	public class LicenseManager
	{
		#region FeatureList definition
		/// <summary>
		/// Feature dictionary keyed by feature Guid, built by the base class from AllFeatureIDs.
		/// The Standalone path fills a fresh instance and then assigns it to m_FeatureList in one
		/// step, so readers of LicensedFeatureList never see a half-built list from that step.
		/// </summary>
		internal class FeatureList : FeatureListBase
		{
			public FeatureList():base(AllFeatureIDs)
			{}
		}
		#endregion

		#region fields
		protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.DMTraceModule, typeof(LicenseManager));
		/// <summary>
		/// Null until Initialize or OnActivationDone creates it, and set back to null by Stop.
		/// Initialized, Licensed and LastRegistration test this null to report a manager that is
		/// not running.
		/// </summary>
		protected static LicenseManager singelton = null;
		/// <summary>
		/// Passed together with the crypted connection string to SDBConnection.FromCryptedString
		/// whenever the database connection string is sent to a license service (RegisterClient and
		/// GetPowerCloudLicenseDocument).
		/// </summary>
		static string additionalKey = "<ADDITIONAL_KEY_PLACEHOLDER>";
        /// <summary>
        /// Grace period for the Hosted path. After a failed connection, access stays granted while
        /// the last successful registration is less than seven days old.
        /// </summary>
        static TimeSpan MaxRegistrationInterval = new TimeSpan(7, 0, 0, 0);	//TimeSpan to wait for successful registrations
        /// <summary>
        /// Normal one-shot period of the re-init timer in milliseconds (3,600,000 ms = 60 min).
        /// Both timer handlers compare the current Interval against this value to tell a normal
        /// cycle from a shortened one.
        /// </summary>
        static int ReInitLicenseManagerInterval = 3600000; // 60 minutes
        /// <summary>
        /// Shortened re-init delay used after license.dat changes, so a burst of file events
        /// collapses into one re-initialization five seconds after the first event.
        /// </summary>
        static int ReInitLicenseManagerIntervalOnLicenseDatChanged = 5000; // 5 seconds

        /// <summary>
        /// Cached license-server connection settings. LicenseServerAddress builds them lazily,
        /// InitializeFromActivationDocument replaces them, and Stop clears them so the next
        /// instance rebuilds them.
        /// </summary>
        static Config.ServerConnectionSettings _licenseServerAddress = null;
        /// <summary>
        /// Instance id sent to the license server. The InstanceId getter refills it from
        /// Settings.Default.PowerCloud_InstanceId whenever it is null or empty.
        /// </summary>
        static String _instanceId = null;

        /// <summary>
        /// Result of GetOwnIpAddress. It stays null when no license server is configured or when
        /// only a loopback address was found.
        /// </summary>
        private static IPAddress _ownIpAddress = null;
        /// <summary>
        /// Marks GetOwnIpAddress as computed. It is set even when no usable address was found, so a
        /// null result is cached as well and never recomputed in this process.
        /// </summary>
        private static bool _ownIpAddressSet = false;

        /// <summary>
        /// Created once, and only on the Standalone path of _Initialize, which checks for null
        /// before creating it.
        /// </summary>
        private System.IO.FileSystemWatcher fileSystemWatcherLicenseDat;
        /// <summary>
        /// Cached net.tcp client for the Hosted reporting service. _initializeReportingProxy
        /// assigns a new client only after that client's TestConnection has succeeded.
        /// </summary>
        private ServerRegistrationFacadeClient m_ServerRegistrationProxy;
        private ServerType m_ServerType;
        private DMGlobalConfig m_DMGlobalConfig;
        private FeatureList m_FeatureList;
        /// <summary>
        /// Outcome of the last licensing check. Licensed reads it, and the Hosted and cloud paths
        /// copy it into every Feature.Licensed flag.
        /// </summary>
        private bool m_ServerAccessGranted;
        /// <summary>
        /// Time of the last successful registration. It starts at DateTimeOffset.MaxValue, and
        /// config or the license document overwrites it before the grace-period check and the
        /// LastRegistration property read it.
        /// </summary>
        private DateTimeOffset m_LastRegistration;
        /// <summary>
        /// Periodic timer (AutoReset) that drives m_TimerReRegistration_Elapsed. The Hosted and
        /// cloud paths rewrite its Interval after every attempt, from fixed values, the document's
        /// NextConnectAt or the randomized retry delay.
        /// </summary>
        private System.Timers.Timer m_TimerReRegistration;
        /// <summary>
        /// One-shot timer (AutoReset false) that reruns _Initialize. Its own handler and the
        /// license.dat watcher are the only code that starts it.
        /// </summary>
        private System.Timers.Timer m_TimerReInitLicenseManager;
        /// <summary>
        /// Server serial number. It comes from the COM license on the Standalone path, from
        /// RegisterClient on the Hosted path, and on the cloud paths it becomes the TenantDomain of
        /// a license document that is still current.
        /// </summary>
        private string _serverSerialNumber;
        /// <summary>
        /// Customer and reseller names, filled only on the Standalone path when
        /// GetCustomerInformation returns 0. AddEnterpriseLicenses copies them into usage
        /// documents.
        /// </summary>
        private string _licenseCustomerName;
        private string _licenseResellerName;
        /// <summary>
        /// DocumentDate of the last license document handled by SaveToAndMergeWithDatabase. It is
        /// sent back as LastDocumentFrom in the next license and reactivation requests, and it is
        /// null until a document has been saved in this process.
        /// </summary>
        private DateTimeOffset? _lastDocumentFrom;
        /// <summary>
        /// Activation document read from the database. CheckCloudLicense,
        /// DownloadCloudLicenseInEnterpriseMode and DownloadReactivationCodeInEnterpriseMode return
        /// at once while it is null, and GetOnPremisesCloudLicenseDocument throws.
        /// </summary>
        private ActivationDocument _activationDocument;
        /// <summary>
        /// Number of _Initialize runs. It is incremented in a finally block, so failed runs count
        /// too, and it is 0 during the first run; the cloud cases use it to decide whether to force
        /// a download.
        /// </summary>
        private int _initializeCount;

        /// <summary>
        /// Used only by SetNewRetryIntervalOnError, to add 0 to 599 seconds of spread to retry
        /// intervals.
        /// </summary>
        private readonly Random _random = new Random(DateTime.Now.Millisecond);
        /// <summary>
        /// Write lock taken, with a 10 ms wait, by both RegisterClientAtPowerCloudWithLock and
        /// CheckCloudLicenseWithLock. Because they share it, a second caller gives up and gets
        /// false instead of running alongside the first.
        /// </summary>
        private readonly System.Threading.ReaderWriterLockSlim _registerAtPowerCloudLock = new System.Threading.ReaderWriterLockSlim();
        /// <summary>
        /// Held for a whole re-registration tick. An overlapping timer tick or a
        /// StartReregistration call made during a tick gives up after 100 ms instead of queueing.
        /// </summary>
        private readonly System.Threading.ReaderWriterLockSlim _reregisterLock = new System.Threading.ReaderWriterLockSlim();
        /// <summary>
        /// Hash returned with the last admin profile list that was imported. It starts empty, so
        /// the first request after start carries no known hash, and it is updated only when the
        /// server reports Changed.
        /// </summary>
        private string _adminProfileTimestamp = string.Empty;
        /// <summary>
        /// Same scheme as _adminProfileTimestamp, for the SIP provider profile list.
        /// </summary>
        private string _sipProviderProfileTimestamp = string.Empty;
        /// <summary>
        /// Day on which a license-server alert was last written to the event log. It starts ten
        /// days before today, so the first alert of the process is logged; after that at most one
        /// is logged per day.
        /// </summary>
        private DateTime _lastEventLog = DateTime.Today.Subtract(TimeSpan.FromDays(10));
        #endregion

        #region Constructor

        /// <summary>
        /// Only prepares state. Both timers are created disabled, so no licensing work happens
        /// until _Initialize runs. The re-registration timer starts with a one-hour period, and the
        /// re-init timer is set to one-shot with the 60-minute period.
        /// </summary>
        private LicenseManager()
		{
			_serverSerialNumber = "";
            m_ServerRegistrationProxy = null;
            // The DMGlobalConfig used for every global-config read and write made by this
            // instance.
            m_DMGlobalConfig = new DMGlobalConfig(SDBConnection.ConnectionType.Default);
			m_FeatureList = new FeatureList();

            m_TimerReRegistration = new System.Timers.Timer();
            m_TimerReRegistration.Interval = TimeSpan.FromHours(1).TotalMilliseconds;
            m_TimerReRegistration.Enabled = false;
            m_TimerReRegistration.AutoReset = true;
            m_TimerReRegistration.Elapsed += new ElapsedEventHandler(m_TimerReRegistration_Elapsed);

            m_TimerReInitLicenseManager = new System.Timers.Timer();
            m_TimerReInitLicenseManager.Interval = ReInitLicenseManagerInterval;
            m_TimerReInitLicenseManager.Enabled = false;
            m_TimerReInitLicenseManager.AutoReset = false;
            m_TimerReInitLicenseManager.Elapsed += new ElapsedEventHandler(m_TimerReInitLicenseManager_Elapsed);
            // Placeholder only. ReadLastRegistrationFromGlobalConfigItems or a loaded license
            // document replaces it before any elapsed time is computed from it.
            m_LastRegistration = DateTimeOffset.MaxValue;

            ClassTrace.TraceInfo();
        }

        #endregion

        #region License Manager Common

        /// <summary>
        /// Reruns the whole _Initialize and then starts the timer again, because it is one-shot. If
        /// a license.dat change had shortened the period to five seconds, it sets the 60-minute
        /// period back and notifies LicenseAndFeatures subscribers once more. If _Initialize
        /// throws, the exception leaves the handler before Start is reached.
        /// </summary>
        void m_TimerReInitLicenseManager_Elapsed(object sender, ElapsedEventArgs e)
        {
            _Initialize();

            // standard values is 60mins , otherwise it is set to 5 seconds and we have to reset it.
            if (m_TimerReInitLicenseManager.Interval != ReInitLicenseManagerInterval)
            {
                m_TimerReInitLicenseManager.Interval = ReInitLicenseManagerInterval;
                RenviLix.ChangeManagement.ChangeManager.NotifyChanged(RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
            }
            m_TimerReInitLicenseManager.Start();
        }

        /// <summary>
        /// Returns with m_ServerRegistrationProxy holding a client that answered TestConnection. An
        /// existing client is kept when its test passes; otherwise a new net.tcp client is built
        /// from the LicenseServer Host and Port entries in global config. Exceptions from the new
        /// client's test reach the caller: RegisterClient turns them into a failed registration,
        /// and _GetReportingPeriods falls back to monthly periods.
        /// </summary>
        void _initializeReportingProxy()
		{
			if (m_ServerRegistrationProxy != null)
			{
				try
				{
					m_ServerRegistrationProxy.TestConnection();
					ClassTrace.TraceVerbose("Current client still valid.");
					return;
				}
				catch 
				{
					ClassTrace.TraceVerbose("Creating new client...");
				}
			}

            String host = m_DMGlobalConfig.ReadGlobalConfigItem("Server",
                "LicenseServer",
                "Host",
                "127.0.0.1") as String;

            // The comparison goes through ToLower, so "Local" and "LOCAL" are mapped to localhost
            // as well.
            if (host.ToLower().Equals("local"))
            {
                host = "localhost";
            }

            // The stored value is cast to Int32, and 9095 is used when no Port entry exists.
            Int32 port = (Int32)m_DMGlobalConfig.ReadGlobalConfigItem("Server",
                "LicenseServer",
                "Port",
                9095);

            ServerRegistrationFacadeClient srProxy = null;
        
            System.ServiceModel.NetTcpBinding tcpBinding = new System.ServiceModel.NetTcpBinding();
            // All message and reader quotas are raised to int.MaxValue, so large replies such as
            // reporting-period arrays are not rejected for size.
            tcpBinding.MaxReceivedMessageSize = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            tcpBinding.Security.Message.ClientCredentialType = System.ServiceModel.MessageCredentialType.None;
            tcpBinding.Security.Mode = System.ServiceModel.SecurityMode.None;
            tcpBinding.Security.Transport.ClientCredentialType = System.ServiceModel.TcpClientCredentialType.None;

            // The endpoint is the configured host and port followed by the fixed
            // ConfigDataStore/CServerRegistrationFacadeImpl service path.
            string url = String.Format("net.tcp://{0}:{1}/{2}", host, port, "ConfigDataStore/CServerRegistrationFacadeImpl");
            tcpBinding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
            System.ServiceModel.EndpointAddress srEndpoint = new System.ServiceModel.EndpointAddress(new Uri(url));
            srProxy = new ServerRegistrationFacadeClient(tcpBinding, srEndpoint);

            ClassTrace.TraceVerbose("{0}: Uri:{1}", srProxy.GetType().Name, srEndpoint.Uri.ToString());
            // Must run after the client exists, because it edits the operation behaviors of this
            // client's endpoint contract.
            ConfigureClientEndPoint(srProxy.Endpoint);
            srProxy.ClientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Identification;
            // Selects the client certificate from the LocalMachine personal store by the subject
            // name CN=IpPbx.
            srProxy.ClientCredentials.ClientCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectDistinguishedName, "CN=IpPbx");
            srProxy.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;

            // Test if we have to create a new client 
            srProxy.TestConnection();
            ClassTrace.TraceVerbose("Done");

            // Assigned only after the test call above returned. If that test throws, the field
            // keeps the previous client and the exception goes to the caller.
            m_ServerRegistrationProxy = srProxy;
		}
		/// <summary>
		/// Raises MaxItemsInObjectGraph to Int32.MaxValue on every operation that carries a
		/// DataContractSerializerOperationBehavior; operations without that behavior are skipped.
		/// </summary>
		private void ConfigureClientEndPoint(System.ServiceModel.Description.ServiceEndpoint endPoint)
		{
			foreach (System.ServiceModel.Description.OperationDescription op in endPoint.Contract.Operations)
			{
				System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
					op.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
					as System.ServiceModel.Description.DataContractSerializerOperationBehavior;         
				if (dataContractBehavior != null)
				{
					dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
				}
			}
		}

		/// <summary>
		/// Starts watching license.dat in the directory that
		/// DirectoryHelper.GetStdDocumentAndSettingsPath returns. A failure is only traced, so
		/// Standalone initialization goes on without file change detection.
		/// </summary>
		void _InitializeLiceneDatFileWatcher()
		{
			try
			{
				ClassTrace.TraceVerbose();
				fileSystemWatcherLicenseDat = new System.IO.FileSystemWatcher();
                fileSystemWatcherLicenseDat.Path = DirectoryHelper.GetStdDocumentAndSettingsPath();
				fileSystemWatcherLicenseDat.Filter = "license.dat";
				// Changed and Created share one handler, so both a rewritten and a newly placed
				// license.dat schedule a re-init.
				fileSystemWatcherLicenseDat.Changed += new System.IO.FileSystemEventHandler(fileSystemWatcherLicenseDat_Changed);
				fileSystemWatcherLicenseDat.Created += new System.IO.FileSystemEventHandler(fileSystemWatcherLicenseDat_Changed);
				fileSystemWatcherLicenseDat.EnableRaisingEvents = true;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("_InitializeLiceneDatFileWatcher failed with {0}", e.Message);
				if( ClassTrace.TraceSwitch.TraceVerbose )
				{
					ClassTrace.TraceException(e);
				}
			}
		}

		/// <summary>
		/// Runs on a FileSystemWatcher thread and serializes with _Initialize through the instance
		/// monitor. The timer is restarted with 5 s only while it still holds the 60-minute period.
		/// A second event inside those five seconds finds the shortened period and leaves the
		/// countdown alone, so several writes give one re-init. The handler starts the timer even
		/// if it was not running before.
		/// </summary>
		private void fileSystemWatcherLicenseDat_Changed(object sender, FileSystemEventArgs e)
		{
            var mutex = MonitorEnter("LicenseDat_Changed");
            try
            {
                if (m_TimerReInitLicenseManager.Interval == ReInitLicenseManagerInterval)
                {
                    ClassTrace.TraceInfo("The file license.dat has been changed. The LicenseManager will reinitialized in 5 seconds");

                    m_TimerReInitLicenseManager.Stop();
                    m_TimerReInitLicenseManager.Interval = ReInitLicenseManagerIntervalOnLicenseDatChanged;
                    m_TimerReInitLicenseManager.Start();
                }
            }
            finally
            {
                this.MonitorExit(mutex);
            }

            ClassTrace.TraceInfo();
		}

		/// <summary>
		/// Re-reads the ServerType from global config and runs its licensing path under the
		/// instance monitor. It first loads cached state: the activation document for the non-cloud
		/// types, or the stored license document for the cloud types. The switch then queries the
		/// license source, and LicenseAndFeatures is announced for the Standalone and Hosted cases.
		/// Any failure is written to the event log and rethrown, while the finally block still
		/// counts the run and releases the monitor.
		/// </summary>
		private void _Initialize()
		{
			bool notifyChanged = false;
			var mutex = MonitorEnter("Initialize");
			try
			{
				LicenseDocument licenseDocument = null;
				// Reset before the switch, so a ServerType without a case, or a path that grants
				// nothing, leaves the server unlicensed. RegisterClient then sees false as the
				// previous state.
				m_ServerAccessGranted = false;
				m_ServerType = (ServerType)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing", "ServerType", ServerType.Standalone);
				// For Standalone and Hosted, the last registration time comes from global config;
				// for the two cloud types it comes from the stored license document.
				if (m_ServerType != ServerType.HostedPowerCloud && m_ServerType != ServerType.CloudLicensed)
				{
					ReadLastRegistrationFromGlobalConfigItems();
					ClassTrace.Trace("Initialize", $"ServerType: {m_ServerType}, Initialize count: {_initializeCount}, Last 'Registration' {m_LastRegistration}");
					// The activation document is loaded only while none is held, so later runs
					// keep the first one loaded in this instance.
					if (_activationDocument == null && TryLoadActivationDocument(out _activationDocument))
					{
						InitializeFromActivationDocument(false);
					}
				}
				else
				{
					licenseDocument = LoadExistingLicenseDocument();
					// A stored document still within LicensedUntil feeds CloudLicenseBroker before
					// any network call, so licensing works from cached data while the server is
					// unreachable.
					if (licenseDocument != null && licenseDocument.LicensedUntil >= DateTime.UtcNow)
					{
						CloudLicenseBroker.Init(licenseDocument);
						m_LastRegistration = licenseDocument.LicenseRequestDate;
					}
					ClassTrace.Trace("Initialize", $"ServerType: {m_ServerType}, Initialize count: {_initializeCount}, Last 'Registration' {m_LastRegistration}");
				}

				// ServerType values without a case leave access false, keep the current feature
				// list and start no timer.
				switch (m_ServerType)
				{
					case ServerType.Standalone:
						// The watcher is created on the first Standalone run only; later runs
						// reuse it.
						if (fileSystemWatcherLicenseDat == null)
						{
							_InitializeLiceneDatFileWatcher();
						}
						SClLicense license = new SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
						TSClEnabledFeature[] enabledFeatures = null;
						// Fills enabledFeatures through a ref parameter. The loops below read its
						// Length and enumerate it directly.
						license.GetEnabledFeaturesList(ref enabledFeatures);
						try
						{
							uint result = 0;
							// Any nonzero result code discards the returned serial and leaves it
							// empty.
							license.GetServerSerialNumber(ref _serverSerialNumber, ref result);
							if (result != 0)
							{
								_serverSerialNumber = "";
							}
							TSCl6LicenseCustomer customer = new TSCl6LicenseCustomer();
							// A return value of 0 means the customer record was read; otherwise
							// the cached customer and reseller names keep their previous values.
							if (license.GetCustomerInformation(ref customer) == 0)
							{
								_licenseCustomerName = customer.m_CompanyName;
								_licenseResellerName = customer.m_DealerCompanyName;
							}
						}
						catch (Exception ex)
						{
							ClassTrace.TraceError("_Initialize", "Failed getting ServerSerialNumber with {0}", ex.Message);
							if (ClassTrace.TraceSwitch.TraceVerbose)
							{
								ClassTrace.TraceException(ex);
							}
							_serverSerialNumber = "";
						}

						// Only in debug mode, and only when no serial was obtained, does the
						// ServerLicenseSerialDebug value from the licensing section replace the
						// serial.
						if (String.IsNullOrEmpty(_serverSerialNumber) && Config.ServerConnectionSettings.DebugMode)
						{
							DMGlobalConfig debugConfig = new DMGlobalConfig();
							_serverSerialNumber = (string)debugConfig.ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "ServerLicenseSerialDebug", "", true);
							ClassTrace.Trace("_Initialize", "Reading debug ServerSerialNumber");
						}
						ClassTrace.Trace("_Initialize", "ServerSerialNumber = '" + _serverSerialNumber + "'");

						// An empty feature list is only traced. Initialization goes on, and the
						// server then gets no edition key and no access.
						if (enabledFeatures.Length == 0)
						{
							ClassTrace.TraceError("No enabled features received!");
						}
						if (ClassTrace.TraceSwitch.TraceVerbose)
						{
							ClassTrace.TraceVerbose("SclLicense dump:");
							try
							{
								foreach (TSClEnabledFeature enabledFeature in enabledFeatures)
								{
									ClassTrace.TraceVerbose(String.Format("{0}:{1}", enabledFeature.m_GUID, enabledFeature.m_FeatureName));
								}
							}
							catch
							{
								ClassTrace.TraceVerbose("_Initialize", "verbose tracing broken");
							}
						}

						// The new list is built locally and swapped in below. A Guid already in
						// the list has Licensed set to true; an unknown Guid gets a new Feature
						// entry.
						FeatureList featureList = new FeatureList();
						foreach (TSClEnabledFeature enabledFeature in enabledFeatures)
						{
							// Each COM feature id is a Guid string. A malformed one makes new Guid
							// throw, which the general catch logs and rethrows.
							Guid featureId = new Guid(enabledFeature.m_GUID);
							if (featureList.ContainsKey(featureId))
								featureList[featureId].Licensed = true;
							else
								featureList.Add(featureId, new Feature(featureId, false, true));
						}
						m_FeatureList = featureList;

						// Access is granted when any one of the three edition feature keys is
						// present; order does not matter, since every branch sets the same flag.
						if (m_FeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexWareClassic))
						{
							m_ServerAccessGranted = true;
						}
						else if (m_FeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexWareCompact))
						{
							m_ServerAccessGranted = true;
						}
						else if (m_FeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexWareEssential))
						{
							m_ServerAccessGranted = true;
						}

						// Standalone has no periodic re-registration, so the timer may have been
						// left running by an earlier run under another ServerType and is stopped
						// here.
						m_TimerReRegistration.Enabled = false;
						m_TimerReRegistration.Stop();
						SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Information, MessageIDs.IPPBX_SERVICE_SERVERTYPE_INFO,
							m_ServerType.ToString());
						// Must follow the access decision above, because SClFeatureCallRouting
						// copies m_ServerAccessGranted.
						CheckEssentialKeyRelations();
						// The COM object is released before the possible network call that
						// follows.
						license.Dispose();
						notifyChanged = true;
						// Does nothing until an activation document is loaded. When one is loaded,
						// a current cloud license document is fetched and passed to
						// CloudLicenseBroker alongside the local keys.
						DownloadCloudLicenseInEnterpriseMode();
						break;
					case ServerType.Hosted:
						// InitialCall true lets RegisterClient write event-log entries even though
						// the state before this call is unlicensed.
						RegisterClient(true);
						m_TimerReRegistration.Enabled = true;
						m_TimerReRegistration.Start();
						notifyChanged = true;
						break;
					case ServerType.HostedPowerCloud:
						// Forced only on the first run (count 0). Later runs, including re-inits,
						// skip the download while the stored document is still valid and the STS
						// certificate is configured.
						RegisterClientAtPowerCloud(_initializeCount < 1);
						m_TimerReRegistration.Enabled = true;
						m_TimerReRegistration.Start();
						break;
					case ServerType.CloudLicensed:
						// The first run has count 0 and the second has count 1, so only the second
						// run can force. Example: on the second run, a stored document requested
						// on an earlier day gives force = true; one requested today gives force =
						// false.
						bool force = _initializeCount == 1 && (licenseDocument == null || !licenseDocument.LicenseRequestDate.Date.Equals(DateTime.Today));
						CheckCloudLicense(force, false);
						m_TimerReRegistration.Enabled = true;
						m_TimerReRegistration.Start();
						break;
				}

				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceVerbose("LicenseManager initialized:");
					ClassTrace.WriteLineIf(TraceLevel.Verbose, 0, m_FeatureList.Verbose());
				}

				// A DLSTCalculation failure is only traced, so it cannot undo a licensing result
				// that has already been reached.
				try
				{
					DLSTManager.DLSTCalculation();
				}
				catch (Exception ex)
				{
					ClassTrace.TraceError("DLSTCalculation failed: " + ex.Message);
				}

				// Only Standalone and Hosted set this flag. The cloud paths notify inside their
				// own methods, and only when the access state flips.
				if (notifyChanged)
				{
					RenviLix.ChangeManagement.ChangeManager.NotifyChanged(RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
				}
			}
			catch (COMException ex)
			{
				SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Warning, MessageIDs.IPPBX_SERVICE_LICENSE_COM_ERROR,
					String.Format("{0:x}", ex.ErrorCode));
				ClassTrace.TraceWarning("_Initialize", "Exception: {0}:{1} HResult{2:X}", ex.GetType().Name, ex.Message, ex.ErrorCode);
				throw;
			}
			catch (SCOMException ex)
			{
				SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Warning, MessageIDs.IPPBX_SERVICE_LICENSE_COM_ERROR,
					String.Format("{0:x}", ex.HResult));
				ClassTrace.TraceWarning("_Initialize", "Exception: {0}:{1} HResult{2:X}", ex.GetType().Name, ex.Message, ex.HResult);
				throw;
			}
			catch (Exception ex)
			{
				SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, MessageIDs.IPPBX_SERVICE_LICENSE_ERROR,
					ex.Message);
				ClassTrace.TraceError("_Initialize", "Exception: {0}:{1}", ex.GetType().Name, ex.Message);
				throw;
			}
			finally
			{
				// Counted even when the run failed, so a failed first run still makes the next run
				// the second one for the cloud force rules.
				_initializeCount++;
				MonitorExit(mutex);
			}

			ClassTrace.TraceInfo("_Initialize", "()");
		}

		#endregion

		#region Timer Methods
		/// <summary>
		/// Timer called TimerReRegistration
		/// Reregisters depending on the server type
		/// </summary>
		void m_TimerReRegistration_Elapsed(object sender, ElapsedEventArgs e)
		{
            // The handler runs on a thread-pool thread for each tick, and StartReregistration
            // calls it directly. A caller that cannot get the lock within 100 ms returns, because
            // a registration is already in progress.
            if (!_reregisterLock.TryEnterWriteLock(100))
            {
                ClassTrace.TraceWarning("Ongoing....");
                return;
            }

            try
            {
                // e is null when StartReregistration calls the handler directly, so the current
                // UTC time is traced instead of SignalTime.
                var signalTime = e?.SignalTime ?? DateTime.UtcNow;
                ClassTrace.Trace("Timer elapsed: {0} SignalTime: {1}", sender.GetHashCode(), signalTime);

                switch (m_ServerType)
                {
                    // Standalone has no case and does nothing here; the Standalone path stops this
                    // timer anyway.
                    case ServerType.Hosted:
						RegisterClient(false);
						break;
					case ServerType.HostedPowerCloud:
                        // The wrapper returns false only when the shared cloud lock is busy.
                        // Failures inside the registration are handled inside it and do not show
                        // up here.
                        if (!RegisterClientAtPowerCloudWithLock(true))
                        {
                            ClassTrace.TraceWarning("Timer elapsed while registration ongoing. Sender: {0} SignalTime: {1}", sender.GetHashCode(), signalTime);
                        }
                        break;
                    case ServerType.CloudLicensed:
                        if (!CheckCloudLicenseWithLock(true, true))
                        {
                            ClassTrace.TraceWarning("Timer elapsed while registration ongoing. Sender: {0} SignalTime: {1}", sender.GetHashCode(), signalTime);
                        }
                        break;
                }
            }
			catch (Exception ex)
			{
				ClassTrace.TraceError("ReRegistration Failed: " + ex.Message);
				ClassTrace.TraceException(ex);
            }
            finally
            {
                // Reached only after TryEnterWriteLock succeeded, because the early return above
                // lies outside the try.
                this._reregisterLock.ExitWriteLock();
            }
		}
		#endregion

		#region Licensing via License&ReportServer
		/// <summary>
		/// Register this Client 
		/// Method RegisterClient of ServerRegistration WebService is called
		/// </summary>
		private void RegisterClient(bool InitialCall)
		{
			// Registers with the Hosted reporting service and turns the reply into access and
			// feature flags. A failure before any reply gets the seven-day grace period; a reply
			// that denies access gets none. The re-registration period becomes 10 minutes while
			// unlicensed and 60 minutes while licensed, and subscribers hear about it only when
			// the access state changed. Unexpected errors are rethrown through
			// SSoapException.getException.
			ClassTrace.TraceInfo("(InitialCall:{0})", InitialCall);
			try
			{
				// Remember old License state
				bool AccessGranted = m_ServerAccessGranted;
				// AccessGranted holds the state from before this attempt. It limits event-log
				// entries to initial calls or servers that were licensed, so an unlicensed server
				// does not log again on every 10-minute retry.
				ClassTrace.TraceInfo("Current ServerAccessGranted state is {0}", AccessGranted);

				// Guid.Empty is sent on first registration. The service returns the client id and,
				// through the out parameter, the reseller id, and both are written back only after
				// access is granted.
				Guid ClientId = (Guid)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing", "ClientID", Guid.Empty);
				Guid ResellerID = (Guid)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing", "ResellerID", Guid.Empty);
                // Loads LastAccess, so the grace check below measures from the last successful
                // registration that was stored, even across restarts.
                this.ReadLastRegistrationFromGlobalConfigItems();

				ClassTrace.TraceInfo("{0},{1},{2}", ClientId, ResellerID, Environment.MachineName);
				SDBConnection sdb = SDBConnection.FromCryptedString(additionalKey, DBConfig.getCryptedDBConnectionString());
				// Register Client
                bool serverConnect = false;
				try
				{
					_initializeReportingProxy();
					// On success this one call sets the client id, reseller id, access flag and
					// serial number, and serverConnect marks that the service answered.
					ClientId = m_ServerRegistrationProxy.RegisterClient(out ResellerID,
						out m_ServerAccessGranted,
						out _serverSerialNumber,
						ClientId,
						ResellerID,
						Environment.MachineName,
						Environment.MachineName,
						sdb.ConnectionString(false));
                    serverConnect = true;
                }
				// Special handling of connection exceptions 
				catch(Exception e)
				{
                    ClassTrace.TraceWarning("Web service call RegisterClient at License And Reporting Service failed with exception: {0}", e.Message );
					if (ClassTrace.TraceSwitch.TraceVerbose)
					{
						ClassTrace.TraceException(e);
					}
					m_ServerAccessGranted = false;

					
					// Two exception messages count as answers from the service, so serverConnect
					// is set and no grace period applies: a duplicate data-source key
					// (IX_ClientDataSource) and a deactivated client. Any other exception counts
					// as a connection failure.
					if(e.Message.Contains("IX_ClientDataSource"))
					{
						SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, MessageIDs.IPPBX_SERVICE_ID_PROFILE_GUID_REASSIGNMENT, 
							Environment.MachineName);
                        serverConnect = true;
					}
					else if(e.Message.Equals("HSW Client is deactivated."))
					{
                        if (InitialCall || AccessGranted)
                        {
						SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, MessageIDs.IPPBX_SERVICE_CLIENT_DEACTIVATED, 
							Environment.MachineName);
                        }
						serverConnect = true;
					}
					else 
					{
                        if (InitialCall || AccessGranted)
                        {
						SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, MessageIDs.IPPBX_SERVICE_REGISTRATION_FAILED, 
							Environment.MachineName);
                        }
					}
				}

				// If a connection exception has occured we neither change nor delete global config settings (LM has cached them with last valid settings)
				if(m_ServerAccessGranted)
				{
					// Ids and LastAccess are written only on success. A failed attempt keeps the
					// last valid values, so the grace period keeps counting from the true last
					// success.
					m_DMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing", "ClientID", ClientId);
					m_DMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing", "ResellerID", ResellerID);

					// Update last registration time
					m_LastRegistration = DateTimeOffset.UtcNow;
                    this.WriteLastRegistrationToGlobalConfigItems();
				}
				else
				{
					// Log an error message that registration failed and the system is currently not running.
                    if (serverConnect && (InitialCall || AccessGranted))
					{
						// This not-running warning is logged only when the service answered and
						// refused, and only for initial calls or servers that were licensed
						// before.
						SEventLog.Log(SEventLog.IpPbxService.NotRunning, EventLogEntryType.Warning, MessageIDs.IPPBX_SERVICE_REGISTRATION_FAILED, 
							Environment.MachineName);
					}

                    ClassTrace.TraceWarning("RegisterClient at License And Reporting Service failed. (No exception)");
				}

				if (!m_ServerAccessGranted && !serverConnect)
				{
					// Example: with the last success three days ago, span is 3 days, which is
					// under 7, and the trace reports 4 days of licensing left. With the default
					// SqlDateTime.MinValue from a never-registered server, span is far beyond 7
					// days.
					TimeSpan span = DateTime.UtcNow - m_LastRegistration;
					if (span < MaxRegistrationInterval)
					{
						TimeSpan remainingTime = MaxRegistrationInterval - span;
						ClassTrace.TraceWarning("Connection to License and Reporting Service failed. HSWClient will be licensed for {0}", 
							remainingTime.ToString());
					}
					else
					{
						ClassTrace.TraceWarning("Connection to License and Reporting Service failed. HSWClient no longer be licensed");
					}
				}

				// only sets the registration interval for reregistration to 10 minutes in case of a problem
				if (!m_ServerAccessGranted)
				{
					// A failed or refused registration is retried after 10 minutes; the period
					// goes back to 60 minutes on the next success.
					m_TimerReRegistration.Interval = TimeSpan.FromMinutes(10).TotalMilliseconds;
					ClassTrace.TraceInfo("Because of failed registration the reregistration interval is set to 10 minutes.");
				}
				else
				{
					m_TimerReRegistration.Interval = TimeSpan.FromMinutes(60).TotalMilliseconds;
					ClassTrace.TraceInfo("Reregistration interval is set to 60 minutes.");
				}
				// In case of an exception waiting period is utilized
				if (!m_ServerAccessGranted &&
					((DateTimeOffset.UtcNow - m_LastRegistration) < MaxRegistrationInterval) && 
					 !serverConnect)
				{
					// Grace applies only when the service was not reached at all and the last
					// success is less than seven days old. Access is then reported as granted
					// although this registration failed.
					m_ServerAccessGranted = true;
					ClassTrace.TraceInfo("New ServerAccessGranted state is {0} because of waiting period.", m_ServerAccessGranted);
				}
				else
				{
					ClassTrace.TraceInfo("New ServerAccessGranted state is {0}", m_ServerAccessGranted);
				}

				// Update license information
				foreach(Feature f in m_FeatureList.Values)
				{
					// On this path every feature follows the single access flag; there is no
					// per-feature licensing.
					if(m_ServerAccessGranted)
						f.Licensed = true;
					else
						f.Licensed = false;
				}

				// Subscribers are notified only when the state differs from the one before the
				// call. Repeated failures, or repeated successes, send no notification.
				if(AccessGranted != m_ServerAccessGranted)
				{
					RenviLix.ChangeManagement.ChangeManager.NotifyChanged(RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
				}

				DLSTManager.DLSTCalculation();
			}
			catch (Exception ex)
			{
				// Wraps any unexpected error, including those raised while writing config, in the
				// exception type that SSoapException.getException builds for this trace, and
				// rethrows it to the caller.
				throw SSoapException.getException(ex, ClassTrace);
			}
        }

		/// <summary>
		/// Sets and returns a retry period of 15 minutes plus a random 0 to 599 seconds. Example:
		/// Next returns 300, so the period is 15 min + 5 min = 20 minutes (1,200,000 ms); the
		/// longest possible period is 24 min 59 s.
		/// </summary>
		TimeSpan SetNewRetryIntervalOnError()
		{
			TimeSpan ts = TimeSpan.FromMinutes(15);
			ts += TimeSpan.FromSeconds(_random.Next(0, 600));
			m_TimerReRegistration.Interval = ts.TotalMilliseconds;
			return ts;
		}

		/// <summary>
		/// Returns false without calling anything when another cloud registration or license check
		/// holds the lock for more than 10 ms. It returns true after the call, whatever the
		/// outcome.
		/// </summary>
		bool RegisterClientAtPowerCloudWithLock(bool force)
		{
			if (!_registerAtPowerCloudLock.TryEnterWriteLock(10))
			{
				return false;
			}

			try
			{
				RegisterClientAtPowerCloud(force);
			}
			finally
			{
				_registerAtPowerCloudLock.ExitWriteLock();
			}

			return true;
		}

		/// <summary>
		/// Same lock and return rule as RegisterClientAtPowerCloudWithLock, so a license check and
		/// a cloud registration never overlap when both come through these wrappers.
		/// </summary>
		bool CheckCloudLicenseWithLock(bool force, bool reregistrationTimerElapsed)
		{
			if (!_registerAtPowerCloudLock.TryEnterWriteLock(10))
			{
				return false;
			}
			try
			{
				CheckCloudLicense(force, reregistrationTimerElapsed);
			}
			finally
			{
				_registerAtPowerCloudLock.ExitWriteLock();
			}

			return true;
		}

		/// <summary>
		/// Register this Client at PowerCloud
		/// </summary>
		private void RegisterClientAtPowerCloud(bool force)
		{
			// Registers with the cloud backend and downloads the current license document. It then
			// updates access, features, the timer period, usage, reseller info and the admin and
			// SIP provider profile lists. A failure before or during the download falls back to
			// the stored document and schedules a randomized retry.
			ClassTrace.Trace("(force: {0})", force);
			// Loaded before the try, so both catch blocks can fall back to the stored document.
			LicenseDocument licenseDocument = LoadExistingLicenseDocument();

			try
			{
				// Remember old License state
				bool AccessGranted = m_ServerAccessGranted;
				// Without force, the backend is skipped while the stored document is still
				// licensed and enabled and the STS certificate is configured.
				// IsRegistrationStillValid also updates access and features as a side effect.
				if (!force && IsRegistrationStillValid(licenseDocument) && Security.StsCertCredentials.IsConfigured())
				{
					ClassTrace.TraceInfo("Backend server access granted till: {0}", licenseDocument.LicensedUntil);
					return;
				}

				// A missing document gives DateTimeOffset.MinValue, so LastRegistration then
				// reports no registration.
				m_LastRegistration = licenseDocument?.LicenseRequestDate ?? DateTimeOffset.MinValue;

				ClassTrace.TraceInfo("Current ServerAccessGranted state is {0}", AccessGranted);

				// Each registration opens its own PbxRegisterApi, and using disposes it on every
				// return path.
				using (var registerPbxApi = new PbxRegisterApi(true))
				{
					IpPbx.Web.Model.Version backendVersion = registerPbxApi.GetApiVersion();
					bool connected = registerPbxApi.Connected;
					ClassTrace.Trace("Found BackendVersion: {0}.{1}.{2}.{3}, Connection confirmed: {4}", backendVersion.Major, backendVersion.Minor, backendVersion.Revision, backendVersion.Build, connected);
					// Without a confirmed connection only the retry period is set. Access keeps
					// the value that IsRegistrationStillValid or the previous run left.
					if (!connected)
					{
						TimeSpan newInterval = SetNewRetryIntervalOnError();
						ClassTrace.TraceWarning($"No Connection to LicenseServer: Reregistration interval is set to {newInterval}.");
						return;
					}

					// Without a configured STS certificate, the stored activation document is
					// applied first. Only when none can be loaded is a new one requested from the
					// backend.
					if (!Security.StsCertCredentials.IsConfigured())
					{
						ClassTrace.Trace("STS certificate is not yet configured");
						if (TryLoadActivationDocument(out _activationDocument))
						{
							InitializeFromActivationDocument(false);
						}
						else
						{
							DownloadPowerCloudActivationDocument(registerPbxApi);
						}
					}

					ClassTrace.Trace("Register...");
					licenseDocument = GetPowerCloudLicenseDocument(registerPbxApi);
					// A null document means no license was obtained, not even a stored one. Access
					// is denied and a retry is scheduled.
					if (licenseDocument == null)
					{
						ClassTrace.TraceWarning("VelvodexWare installation is not licensed");
						// License state is not unlicensed. HSW is Deactived.
						m_ServerAccessGranted = false;
						SetNewRetryIntervalOnError();
					}
					else
					{
						// Access needs both a LicensedUntil of today or later and an enabled
						// tenant.
						m_ServerAccessGranted = licenseDocument.LicensedUntil >= DateTime.Today && licenseDocument.TenantEnabled;

						// Example: NextConnectAt 90 minutes from now gives a period of 5,400,000
						// ms. A NextConnectAt in the past gives a negative span, which is replaced
						// by the 15 to 25 minute retry period.
						TimeSpan span = licenseDocument.NextConnectAt.Subtract(DateTime.UtcNow);
						if (span.TotalMilliseconds < 0)
						{
							span = SetNewRetryIntervalOnError();
						}

						m_TimerReRegistration.Interval = span.TotalMilliseconds;

						// Every received document is handed to CloudLicenseBroker, whether access
						// is granted or not.
						CloudLicenseBroker.Init(licenseDocument);


                        ClassTrace.Trace("Access Granted. New reregistration interval is set to {0} minutes. ServerSerial: '{1}', Licensed till {2}, TenantEnabled: {3} ", span.TotalMinutes, _serverSerialNumber, licenseDocument.LicensedUntil, licenseDocument.TenantEnabled);

                        ClassTrace.Trace($"Access Granted: {m_ServerAccessGranted}");
						if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
						{
							ClassTrace.Trace("RegisterInfo:");
							STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, licenseDocument.ToTraceString());
						}

						// Update license information
						foreach (Feature f in m_FeatureList.Values)
						{
							if (m_ServerAccessGranted)
								f.Licensed = true;
							else
								f.Licensed = false;
						}

						if (AccessGranted != m_ServerAccessGranted)
						{
							RenviLix.ChangeManagement.ChangeManager.NotifyChanged(RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
						}

						// When access is denied, usage upload, reseller download and profile sync
						// are all skipped.
						if (!m_ServerAccessGranted)
							return;

						// A forced registration also forces the usage upload and reseller
						// download. Otherwise each runs at most once per UTC day.
						UploadUsage(force);
						DownloadResellerInfo(force);

						try
						{
							// request AdminProfiles
							AdminProfileInfoList adminProfileInfoList = registerPbxApi.GetAdminProfileInfoList(_adminProfileTimestamp);
							// Each profile list sits in its own try, so a failed admin profile
							// import does not block the SIP provider profiles, and neither failure
							// touches the license result.
							if (adminProfileInfoList != null)
							{
								// The hash is stored only after a change, and before the import.
								// If the import then throws, the next request already carries the
								// new hash.
								if (adminProfileInfoList.Changed)
								{
									ClassTrace.Trace("AdminProfiles changed");

									_adminProfileTimestamp = adminProfileInfoList.Hash;

									AdminProfileImport.ImportListFromPowerCloud(adminProfileInfoList);
								}
								else
								{
									ClassTrace.Trace("AdminProfiles unchanged");
									ClassTrace.Trace("LocalHash: {0}", _adminProfileTimestamp);
									ClassTrace.Trace("ServerHash: {0}", adminProfileInfoList.Hash);
								}
							}
						}
						catch (Exception ex1)
						{
							ClassTrace.TraceError("Error on processing AdminProfiles: '{0}'", ex1.Message);
							ClassTrace.TraceException(ex1);
						}

						try
						{
							// request SipProviderProfiles
							SipProviderProfileInfoList sipProviderProfileInfoList = registerPbxApi.GetSipProviderProfileInfoList(_sipProviderProfileTimestamp);
							if (sipProviderProfileInfoList != null)
							{
								if (sipProviderProfileInfoList.Changed)
								{
									ClassTrace.Trace("Sip Provider Profiles changed");

									_sipProviderProfileTimestamp = sipProviderProfileInfoList.Hash;

									SipProviderProfiles.ImportListFromPowerCloud(sipProviderProfileInfoList);
								}
								else
								{
									ClassTrace.Trace("SipProviderProfiles unchanged");
									ClassTrace.Trace("LocalHash: {0}", _sipProviderProfileTimestamp);
									ClassTrace.Trace("ServerHash: {0}", sipProviderProfileInfoList.Hash);
								}
							}
						}
						catch (Exception ex1)
						{
							ClassTrace.TraceError("Error on processing SipProviderProfiles: '{0}'", ex1.Message);
							ClassTrace.TraceException(ex1);
						}
					}
				}
			}
			catch (AggregateException ex)
			{
				// Flattens nested aggregates and traces each inner exception with a running
				// number.
				ClassTrace.TraceError("Failed: '{0}", ex.Message);

				int i = 1;
				foreach (Exception ex1 in ex.Flatten().InnerExceptions)
				{
					ClassTrace.TraceError("Exception {0}:", i++);
					ClassTrace.TraceException(ex1);
				}

				// Re-evaluates access from the document loaded before the attempt, so a failed
				// registration keeps a still-valid cached license.
				IsRegistrationStillValid(licenseDocument);
				var nextInterval = SetNewRetryIntervalOnError();
				ClassTrace.Trace($"Reregistration interval is set to {nextInterval} after aggregate exception.");
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Failed: '{0}", ex.Message);
				ClassTrace.TraceException(ex);
				IsRegistrationStillValid(licenseDocument);
				var nextInterval = SetNewRetryIntervalOnError();
				ClassTrace.Trace($"Reregistration interval is set to {nextInterval} after exception.");
			}
		}

        /// <summary>
        /// Checks the license of a CloudLicensed server; it does nothing until an activation
        /// document is loaded. It follows the same outline as RegisterClientAtPowerCloud, but
        /// without the STS certificate and profile steps, and it also checks for a license-server
        /// alert. When called from the timer (reregistrationTimerElapsed true), the request is
        /// marked not manual.
        /// </summary>
        private void CheckCloudLicense(bool force, bool reregistrationTimerElapsed)
        {
            if (_activationDocument == null)
            {
                ClassTrace.Trace("() no yet activated");
                return;
            }
            LicenseDocument licenseDocument = LoadExistingLicenseDocument();

			ClassTrace.Trace("(force: {0})", force);

            try
            {
                // Remember old License state
                bool AccessGranted = m_ServerAccessGranted;
                // Without force, a stored document that is still licensed and enabled avoids any
                // network call; IsRegistrationStillValid updates access as a side effect.
                if (!force && IsRegistrationStillValid(licenseDocument))
                {
                    ClassTrace.TraceInfo("License server access granted till: {0}", licenseDocument.LicensedUntil);
                    return;
                }

                m_LastRegistration = licenseDocument?.LicenseRequestDate ?? DateTimeOffset.MinValue;

                ClassTrace.TraceInfo("Current ServerAccessGranted state is {0}", AccessGranted);

                using (var registerPbxApi = new PbxRegisterApi(true))
                {
                    IpPbx.Web.Model.Version licenseServerVersion = registerPbxApi.GetApiVersion();
                    bool connected = registerPbxApi.Connected;
                    ClassTrace.Trace("Found license server version: {0}.{1}.{2}.{3}, Connection confirmed: {4}", licenseServerVersion.Major, licenseServerVersion.Minor, licenseServerVersion.Revision, licenseServerVersion.Build, connected);
                    if (!connected)
                    {
                        TimeSpan newInterval = SetNewRetryIntervalOnError();
                        ClassTrace.TraceWarning($"No Connection to LicenseServer: Reregistration interval is set to {newInterval}.");
                        // Even when the server is unreachable, the stored document is checked, so
                        // the alert about a soon-expiring license is still raised.
                        CheckLicenseServerConnectionAlert(licenseDocument);
                        return;
                    }

                    // Manual is the inverse of reregistrationTimerElapsed: timer ticks send false,
                    // and _Initialize and direct calls send true.
                    licenseDocument = GetOnPremisesCloudLicenseDocument(registerPbxApi, !reregistrationTimerElapsed);
                    if (licenseDocument == null)
                    {
                        ClassTrace.TraceWarning("VelvodexWare installation is not licensed");
                        // License state is not unlicensed. HSW is Deactivated.
                        m_ServerAccessGranted = false;
                        SetNewRetryIntervalOnError();
                    }
                    else
                    {
                        // Same rule as the HostedPowerCloud path: LicensedUntil of today or later,
                        // and an enabled tenant.
                        m_ServerAccessGranted = licenseDocument.LicensedUntil >= DateTime.Today && licenseDocument.TenantEnabled;

                        TimeSpan span = licenseDocument.NextConnectAt.Subtract(DateTime.UtcNow);
                        if (span.TotalMilliseconds < 0)

                        {
                            span = SetNewRetryIntervalOnError();
                        }

                        m_TimerReRegistration.Interval = span.TotalMilliseconds;

                        CloudLicenseBroker.Init(licenseDocument);


                        ClassTrace.Trace("Access Granted. New reregistration interval is set to {0} minutes. ServerSerial: '{1}', Licensed till {2}, TenantEnabled: {3} ", span.TotalMinutes, _serverSerialNumber, licenseDocument.LicensedUntil, licenseDocument.TenantEnabled);
                        ClassTrace.Trace($"Access Granted: {m_ServerAccessGranted}");
                    }

                    // Update license information
                    foreach (Feature f in m_FeatureList.Values)
                    {
                        // Applied even when no document arrived, so every feature then becomes
                        // unlicensed.
                        f.Licensed = m_ServerAccessGranted;
                    }

                    if (AccessGranted != m_ServerAccessGranted)
                    {
						RenviLix.ChangeManagement.ChangeManager.NotifyChanged(RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
                    }

                    // Unlike the HostedPowerCloud path, these run even when access is denied or no
                    // document was obtained. CheckLicenseServerConnectionAlert returns at once for
                    // a null document.
                    UploadUsage(force);
                    CheckLicenseServerConnectionAlert(licenseDocument);
                    DownloadResellerInfo(force);
                }
            }
			catch (AggregateException ex)
			{
				ClassTrace.TraceError("Failed: '{0}", ex.Message);

				int i = 1;
				foreach (Exception ex1 in ex.Flatten().InnerExceptions)
				{
					ClassTrace.TraceError("Exception {0}:", i++);
					ClassTrace.TraceException(ex1);
				}

				// On failure the retry period is set first. Access is then re-evaluated from the
				// stored document, and the alert check runs with it.
				var nextInterval = SetNewRetryIntervalOnError();
				IsRegistrationStillValid(licenseDocument);
				CheckLicenseServerConnectionAlert(licenseDocument);
				ClassTrace.Trace($"Reregistration interval is set to {nextInterval} after aggregate exception.");
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Failed: '{0}", ex.Message);
				ClassTrace.TraceException(ex);
				var nextInterval = SetNewRetryIntervalOnError();
				IsRegistrationStillValid(licenseDocument);
				CheckLicenseServerConnectionAlert(licenseDocument);
				ClassTrace.Trace($"Reregistration interval is set to {nextInterval} after exception.");
			}
		}

		/// <summary>
		/// Returns the stored license document to use now, or null. When a partial document exists,
		/// it is returned with FeatureProfiles and Licenses taken from the full document; otherwise
		/// the full document is returned. Every failure, including a signature mismatch or a
		/// missing activation document outside HostedPowerCloud, is traced and turned into null.
		/// </summary>
		private LicenseDocument LoadExistingLicenseDocument()
		{
			try
			{
				ClassTrace.TraceInfo();
				var licenseDataAdapter = new LicenseDataAdapter();
                // check if we are activated
                if (_activationDocument == null && m_ServerType == ServerType.CloudLicensed)
                {
                    // For CloudLicensed, the activation document is loaded here when none is held,
                    // because the signature checks below need it.
                    if (TryLoadActivationDocument(out _activationDocument))
                    {
                        InitializeFromActivationDocument(false);
                    }
                }
				// No full document means nothing is stored yet, so the partial document is not
				// consulted at all.
				var licenseDocument = licenseDataAdapter.GetFullLicenseDocument(out var licenseDocumentSigningCertificate);
				var returnDocument = licenseDocument;
				if (licenseDocument == null)
				{
					ClassTrace.TraceInfo("No existing license document found");
					return null;
				}

                // Both signatures must match the activation document's server certificate;
                // ValidateSigningCertificate returns without checking on HostedPowerCloud.
                ValidateSigningCertificate(_activationDocument, licenseDocumentSigningCertificate);
				var partialLicenseDocument = licenseDataAdapter.GetPartialLicenseDocument(out var partialDocumentSigningCertificate);
				ValidateSigningCertificate(_activationDocument, partialDocumentSigningCertificate);

				// The partial document carries the newest header values, while the profile and
				// license lists exist only in the full document, so the two are combined.
				if (partialLicenseDocument != null)
				{
					partialLicenseDocument.FeatureProfiles = licenseDocument.FeatureProfiles;
					partialLicenseDocument.Licenses = licenseDocument.Licenses;
                    // just to be sure we check again here (in case update was canceled in PBX the domain may has not been applied there)
                    this.ApplyTenantDomain(partialLicenseDocument);
					returnDocument = partialLicenseDocument;
				}

				return returnDocument;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Failed: " + ex.Message);
			}

			return null;
		}

		/// <summary>
		/// For Standalone servers that also hold an activation document, downloads the current
		/// cloud license and passes it to CloudLicenseBroker when LicensedUntil has not passed. It
		/// changes no access flags, and every failure is only traced.
		/// </summary>
		private void DownloadCloudLicenseInEnterpriseMode()
		{
            if (_activationDocument == null)
            {
                ClassTrace.Trace("() no yet activated");
                return;
            }

            ClassTrace.Trace("()");
			try
			{
				// Refreshes m_LastRegistration from LastAccess before the download.
				ReadLastRegistrationFromGlobalConfigItems();
				using (var registerPbxApi = new PbxRegisterApi(true))
				{
					IpPbx.Web.Model.Version licenseServerVersion = registerPbxApi.GetApiVersion();
					bool connected = registerPbxApi.Connected;
					ClassTrace.Trace("Found license server version: {0}.{1}.{2}.{3}, Connection confirmed: {4}", licenseServerVersion.Major, licenseServerVersion.Minor, licenseServerVersion.Revision, licenseServerVersion.Build, connected);
					if (connected)
					{
						ClassTrace.Trace("Download...");
						// Always sent as manual (true), since this is called only from
						// initialization and activation.
						var licenseDocument = GetOnPremisesCloudLicenseDocument(registerPbxApi, true);
						if (licenseDocument != null && licenseDocument.LicensedUntil >= DateTime.UtcNow)
						{
							CloudLicenseBroker.Init(licenseDocument);
						}
					}
				}
			}
			catch (AggregateException ex)
			{
				ClassTrace.TraceError("Failed: '{0}", ex.Message);

				int i = 1;
				foreach (Exception ex1 in ex.Flatten().InnerExceptions)
				{
					ClassTrace.TraceError("Exception {0}:", i++);
					ClassTrace.TraceException(ex1);
				}
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Failed: '{0}", ex.Message);
				ClassTrace.TraceException(ex);
            }
		}

		/// <summary>
		/// Registers this PBX with the cloud backend and stores the license document that comes
		/// back. The request carries the instance id, this machine's address and current usage
		/// counts, and it returns the merged document. Any failure is traced and answered with the
		/// stored document, which may be null.
		/// </summary>
		internal LicenseDocument GetPowerCloudLicenseDocument(PbxRegisterApi registerPbxApi)
		{
			// LicenseDataAdapter is called on every request because the internals will be initialized after activation
			var licenseDataAdapter = new LicenseDataAdapter();
			try
			{
				var ownIpAddress = registerPbxApi.GetOwnIpAddress();

				var val = SDBConnection.FromCryptedString(additionalKey, DBConfig.getCryptedDBConnectionString());

				var userAdapter = new UserDataAdapter();
				// Only conference rooms that have a number count.
				var numberConfiguredConferenceRooms = userAdapter.GetConferenceRooms().Count(x => !String.IsNullOrEmpty(x.Number));

				var featureProfileUsage = userAdapter.GetFeatureProfileUsage();
				var numberConfiguredFaxChannels = new FaxServerDataAdapter().GetFaxChannelEnabledInfos().Count;
				ClassTrace.Trace("LastDocumentFrom: {0}", _lastDocumentFrom);
				// Users are summed over all feature profiles, and a null count adds 0. Example:
				// counts 5, null and 3 report 8 users. LastDocumentFrom returns the date of the
				// last stored document.
				var licenseDocumentDto = registerPbxApi.RegisterPbxAndGetLicenseDocument(
					new TenantPbxInstanceRegisterParametersV2()
					{
						TenantName = InstanceId,
						Address = ownIpAddress != null ? ownIpAddress.ToString() : String.Empty,
						NumberConfiguredDevices = 0,
						NumberConfiguredUsers = featureProfileUsage.Sum(x => x.UserCount.GetValueOrDefault()),
						NumberConfiguredConferenceRooms = numberConfiguredConferenceRooms,
						NumberConfiguredFaxChannels = numberConfiguredFaxChannels,
						PbxVersion = GetProductVersion(),
						StartTime = Process.GetCurrentProcess().StartTime.ToUniversalTime(),
						DatabaseConnection = val.ConnectionString(false),
						FeatureProfileUsages = featureProfileUsage.Select(x => new TenantFeatureProfileUsage { Name = x.Name, UserCount = x.UserCount.GetValueOrDefault() }).ToList(),
						LastDocumentFrom = _lastDocumentFrom,
						MachineHash = IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider.CreateRequestHash(PbxRegisterApi.BaseAddress)
					});
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceVerbose("Result:");
					STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, licenseDocumentDto?.LicenseXmlDocument);
				}

				// The activation document is null here, which passes only because
				// ValidateSigningCertificate returns early on HostedPowerCloud.
				var licenseDocument = SaveToAndMergeWithDatabase(licenseDataAdapter, licenseDocumentDto?.LicenseXmlDocument, null);
				// Tenant domain, serial and CDR retention limit are applied only from a document
				// whose LicensedUntil has not passed.
				if (licenseDocument.LicensedUntil >= DateTime.UtcNow)
				{
					_serverSerialNumber = licenseDocument.TenantDomain;
					this.ApplyTenantDomain(licenseDocument);
                    SetCdrMaxRetentionDays(licenseDocumentDto);
                }
				ClassTrace.Trace("Document downloaded. Changed: {0}, RequestDate {1},LicensedUntil: {2}", licenseDocument.Changed, licenseDocument.LicenseRequestDate, licenseDocument.LicensedUntil);
				return licenseDocument;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Error on getting license document from license server: " + ex.Message);
				ClassTrace.TraceException(ex);
				// A failed download falls back to the stored document instead of throwing.
				return LoadExistingLicenseDocument();
			}
		}
		/// <summary>
		/// Requests an activation document from the backend for this instance and password. It
		/// stores the document with its password and applies the certificate it contains as the STS
		/// certificate. It returns true only when all of that succeeded; a null document, a null
		/// password or any exception give false.
		/// </summary>
		internal bool DownloadPowerCloudActivationDocument(PbxRegisterApi registerPbxApi)
		{
			try
			{
				var requestDocumentProvider = new IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider(new TraceAdapter(ClassTrace));
				var activationPassword = RemoteStatus.GetActivationPassword(ClassTrace, true);
				var swyxwareInstanceId = GetLocalVelvodexInstanceId(requestDocumentProvider);

				var activationRequest = requestDocumentProvider.CreateInfoActivationRequest(swyxwareInstanceId, activationPassword);
				var activationDocument = registerPbxApi.GetTenantActivationDocument(activationRequest, out var activationDocumentXml);
				if (activationDocument == null)
				{
					return false;
				}

				// Validate throwing is caught below, so an invalid document is neither stored nor
				// applied.
				activationDocument.Validate();

				var licenseDataAdapter = new LicenseDataAdapter();
				if (activationPassword == null)
				{
					ClassTrace.TraceError("Could not find Activation Password for Request");
					return false;
				}
				// The certificate is applied only after the document is stored with its password,
				// so a later TryLoadActivationDocument can read it back.
				licenseDataAdapter.SetActivationDocument(activationDocumentXml, activationPassword);
				Security.StsCertCredentials.ApplyCertificate(activationDocument.GetCertificate(activationPassword));
				ClassTrace.Trace("STS certificate is now configured from activation document from VelvodexON backend.");
				return true;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Error on getting activation document from license server: " + ex.Message);
				ClassTrace.TraceException(ex);
				return false;
			}
		}

        /// <summary>
        /// Fetches a reactivation code from the license server and stores it through
        /// RemoteStatus.SetReactivationCode. It runs only with an activation document, and failures
        /// are only traced.
        /// </summary>
        private void DownloadReactivationCodeInEnterpriseMode()
        {
            if (_activationDocument == null)
            {
                ClassTrace.Trace("() no yet activated");
                return;
            }

            ClassTrace.Trace("()");
            try
            {
                using (var registerPbxApi = new PbxRegisterApi(true))
                {
                    IpPbx.Web.Model.Version licenseServerVersion = registerPbxApi.GetApiVersion();
                    bool connected = registerPbxApi.Connected;
                    ClassTrace.Trace("Found license server version: {0}.{1}.{2}.{3}, Connection confirmed: {4}", licenseServerVersion.Major, licenseServerVersion.Minor, licenseServerVersion.Revision, licenseServerVersion.Build, connected);
                    // Only major and minor are compared. Versions strictly between 1.0 and 2.5
                    // clear the stored code. Example: 2.4 clears it, while 2.5 and 1.0 itself go
                    // on to the request.
                    var lsVersion = new System.Version(licenseServerVersion.Major, licenseServerVersion.Minor);
                    if (lsVersion < new System.Version(2, 5) && lsVersion>new System.Version(1,0))
                    {
                        ClassTrace.Trace("License is not supporting reactivation.");
                        RemoteStatus.SetReactivationCode(null);
                        return;
                    }
                    // Runs after the version check, so an unconfirmed connection to an older
                    // server still clears the code.
                    if (connected)
                    {
                        var licenseRequest = new IpPbx.Cloud.RegistrationApi.Model.Licensing.LicenseRequest()
                        {
                            IpPbxVersion = GetProductVersion(),
                            Manual = false,
                            TenantInstanceId = InstanceId,
                            LastDocumentFrom = _lastDocumentFrom,
                            MachineHash = IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider.CreateRequestHash(PbxRegisterApi.BaseAddress)
                        };
                        RemoteStatus.SetReactivationCode(registerPbxApi.GetReactivationCode(licenseRequest));
                    }
                }
            }
            catch (AggregateException ex)
            {
                ClassTrace.TraceError("Failed: '{0}", ex.Message);

                int i = 1;
                foreach (Exception ex1 in ex.Flatten().InnerExceptions)
                {
                    ClassTrace.TraceError("Exception {0}:", i++);
                    ClassTrace.TraceException(ex1);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("Failed: '{0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }
		/// <summary>
		/// Returns the persisted local instance id. On first use it creates one with
		/// CreateLocalInstanceId and saves it to Settings.Default, so later activation requests
		/// reuse the same id.
		/// </summary>
		private static string GetLocalVelvodexInstanceId(IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider requestDocumentProvider)
		{
			var localInstanceId = Settings.Default.VelvodexWareInstanceId;
			if (String.IsNullOrEmpty(localInstanceId))
			{
				localInstanceId = requestDocumentProvider.CreateLocalInstanceId();
				Settings.Default.VelvodexWareInstanceId = localInstanceId;
				Settings.Default.Save();
			}

			return localInstanceId;
		}

		/// <summary>
		/// Reads the activation document from the database with the stored activation password. It
		/// returns false and sets document to null when no password can be found or obtained, when
		/// reading throws, or when no document is stored.
		/// </summary>
		internal bool TryLoadActivationDocument(out ActivationDocument document)
		{
			document = null;
			var licenseDataAdapter = new LicenseDataAdapter();
           
            var dmGlobalConfig = new DMGlobalConfig();
          
            var activationPassword = RemoteStatus.GetActivationPassword(ClassTrace, dmGlobalConfig, false);
            if (string.IsNullOrEmpty(activationPassword))
            {
                // With no password but a stored reactivation code, a reactivation is attempted,
                // and its new password, or null, is used.
                if (!String.IsNullOrEmpty(RemoteStatus.GetReactivationCode()))
                {
                    ClassTrace.TraceWarning("No password for activation document. Probably the hardware has been changed.");
                    activationPassword = this.SendReactivationRequest();
                }
                if (string.IsNullOrEmpty(activationPassword))
                {
                    ClassTrace.TraceWarning("No password for activation document. Probably the system is not yet activated.");

                    return false;
                }
            }

			ActivationDocument activationDocument = null;
			try
			{
				// A wrong password or unreadable data is caught here and reported as false.
				activationDocument = licenseDataAdapter.GetActivationDocument(activationPassword, out var signingCertificate);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Could not read Activation Document: " + ex.Message);
				return false;
			}

			if (activationDocument == null)
			{
				ClassTrace.TraceInfo("Not activated. No activation document");
				return false;
			}

            document = activationDocument;
			return true;
		}

		/// <summary>
		/// Loads the activation document and applies it: license-server settings and instance id
		/// for the non-HostedPowerCloud types, or the STS certificate for HostedPowerCloud. Without
		/// downloadLicense, or in Enterprise mode, it applies the tenant domain from the federation
		/// config and fetches a missing reactivation code. Otherwise it downloads the license for
		/// Standalone or starts re-registration for CloudLicensed. It returns false only when no
		/// activation document could be loaded.
		/// </summary>
		internal bool InitializeFromActivationDocument(bool downloadLicense)
		{
			if (!TryLoadActivationDocument(out ActivationDocument activationDocument))
			{
				return false;
			}

			_activationDocument = activationDocument;

			// The static ServerType property is used here, which reads the instance's m_ServerType
			// once an instance exists.
			if (ServerType != ServerType.HostedPowerCloud)
			{
				// Configure client certificate and serverpath from activation
				LicenseServerAddress = Config.ServerConnectionSettings.CreateServerConnectionSettingsCloudLicensed(ClassTrace,
					_activationDocument);
				InstanceId = activationDocument.VelvodexOnInstanceId;
			}
			else
			{
				// Without a stored password the certificate is not applied, but the method still
				// goes on and returns true.
				var activationPassword = RemoteStatus.GetActivationPassword(ClassTrace, false);
				// Apply certificate
				if (!string.IsNullOrEmpty(activationPassword))
				{
					Security.StsCertCredentials.ApplyCertificate(activationDocument.GetCertificate(activationPassword));
					ClassTrace.Trace("STS certificate is now configured from activation document from database");
				}
			}

			ClassTrace.Trace($"InstanceId: {InstanceId} Mode: ${_activationDocument.Mode}");

			// In Enterprise mode the method always returns here, whatever downloadLicense says.
			if (!downloadLicense || activationDocument.Mode == ActivationMode.Enterprise)
			{
				this.GetAndApplyTenantDomainFromLicenseServer();
                if (String.IsNullOrEmpty(RemoteStatus.GetReactivationCode()))
                {
                    this.DownloadReactivationCodeInEnterpriseMode();
                }
                return true;
			}

			// Registration cannot be made without valid activation document
			switch (ServerType)
			{
				case ServerType.Standalone:
					DownloadCloudLicenseInEnterpriseMode();
					break;
				case ServerType.CloudLicensed:
					// Runs the re-registration handler synchronously on the calling thread, under
					// the re-registration lock.
					StartReregistration();
					break;
			}
			return true;
		}

		/// <summary>
		/// Reads the federation config from the license server and applies its tenant domain. A
		/// failed request is traced and leaves the domain unchanged.
		/// </summary>
		private void GetAndApplyTenantDomainFromLicenseServer()
		{
			IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig federationConfig = null;
			try
			{
				using (var registerPbxApi = new PbxRegisterApi(true))
				{
					federationConfig = registerPbxApi.GetFederationConfig(out var federationConfigXml);
				}
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetFederationConfig", "Failed: '{0}", ex.Message);
				ClassTrace.TraceException(ex);
            }
            if (federationConfig != null)
            {
                ApplyTenantDomain(federationConfig);
            }
        }

		/// <summary>
		/// Requests the on-premises license document, stores it merged with the database copy, and
		/// returns it. It throws CloudLicenseException when no activation document is loaded. A
		/// null reply returns the stored document. On an exception the stored document is returned
		/// when one exists; otherwise the exception is rethrown.
		/// </summary>
		internal LicenseDocument GetOnPremisesCloudLicenseDocument(PbxRegisterApi registerPbxApi,
			bool manual)
		{
			// LicenseDataAdapter is called on every request because the internals will be initialized after activation
			var licenseDataAdapter = new LicenseDataAdapter();

			// check if we are activated
			if (_activationDocument == null)
			{
				throw new CloudLicenseException(CloudLicenseException.ErrCode.InvalidOrMissingActivation, "Activation document is missing or LicenseManager is not initialized correctly");
			}

			try
			{
				ClassTrace.Trace("Manual: {0}, LastDocumentFrom: {1}", manual, _lastDocumentFrom);
				var licenseXmlDocument = registerPbxApi.GetLicenseDocument(
					new IpPbx.Cloud.RegistrationApi.Model.Licensing.LicenseRequest()
					{
						IpPbxVersion = GetProductVersion(),
						Manual = manual,
						TenantInstanceId = InstanceId,
						LastDocumentFrom = _lastDocumentFrom,
						MachineHash = IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider.CreateRequestHash(PbxRegisterApi.BaseAddress)
					});
				if (licenseXmlDocument == null)
				{
					return LoadExistingLicenseDocument();
				}

				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceVerbose("Result:");
					STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, licenseXmlDocument);
				}

				// The activation document is passed in so the signature of the new document, and
				// of the stored full document when merging, is checked against it.
				var licenseDocument = SaveToAndMergeWithDatabase(licenseDataAdapter, licenseXmlDocument,
					_activationDocument);
				// Tenant domain and serial number are updated only from a document whose
				// LicensedUntil has not passed.
				if (licenseDocument.LicensedUntil >= DateTime.UtcNow)
				{
					_serverSerialNumber = licenseDocument.TenantDomain;
                    this.ApplyTenantDomain(licenseDocument);
                }
				ClassTrace.Trace("Document downloaded. Changed: {0}, RequestDate {1},LicensedUntil: {2}", licenseDocument.Changed, licenseDocument.LicenseRequestDate, licenseDocument.LicensedUntil);

				return licenseDocument;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Error on getting license document from license server: " + ex.Message);
				ClassTrace.TraceException(ex);
				LicenseDocument existingLicenseDocment = LoadExistingLicenseDocument();
				if (existingLicenseDocment != null)
				{
					return existingLicenseDocment;
				}
				// Only when there is no stored document to fall back to does the caller see the
				// original exception.
				throw;
			}
		}

		/// <summary>
		/// Deserializes the downloaded XML and checks its signer, then stores it. A changed
		/// document replaces both the full and the partial copy. An unchanged one takes
		/// FeatureProfiles, Licenses and DefaultFeatureProfileId from the stored full copy and
		/// overwrites only the partial copy. In both cases it records DocumentDate for the next
		/// request's LastDocumentFrom.
		/// </summary>
		private LicenseDocument SaveToAndMergeWithDatabase(LicenseDataAdapter licenseDataAdapter, string licenseXmlDocument, ActivationDocument activationDocument)
		{
			var licenseDocument = LicenseDocument.DeserializeFromXml(licenseXmlDocument, out var licenseDocumentSigningCertificate);
			ValidateSigningCertificate(activationDocument, licenseDocumentSigningCertificate);
			// Changed is taken from the downloaded document itself, so this method does not
			// compare it with the stored copy.
			if (licenseDocument.Changed)
			{
				licenseDataAdapter.SetFullLicenseDocument(licenseXmlDocument);
				// the changed document will also be written to PartialLicenseDocument field
				licenseDataAdapter.SetPartialLicenseDocument(licenseXmlDocument);
			}
			else
			{
				// The stored full document's signature is checked too, before its lists are merged
				// into the returned document.
				var fullLicenseDocument = licenseDataAdapter.GetFullLicenseDocument(out var fullDocumentSigningCertificate);
				ValidateSigningCertificate(activationDocument, fullDocumentSigningCertificate);
				licenseDocument.FeatureProfiles = fullLicenseDocument.FeatureProfiles;
				licenseDocument.Licenses = fullLicenseDocument.Licenses;
				licenseDocument.DefaultFeatureProfileId = fullLicenseDocument.DefaultFeatureProfileId;

				// a unchanged document will only overwrite PartialLicenseDocument field
				licenseDataAdapter.SetPartialLicenseDocument(licenseXmlDocument);
			}

			_lastDocumentFrom = licenseDocument.DocumentDate;

			return licenseDocument;
		}

        /// <summary>
        /// Warns only for CloudLicensed and only when LicensedUntil is ten days or fewer away, or
        /// already past. The warning is traced on every call, but written to the event log and
        /// mailed to the reseller at most once per day. Example: request date four days ago and
        /// license until six days ahead give 4 days unreachable and 6 days left; at 0 days or fewer
        /// the expired text is used.
        /// </summary>
        private void CheckLicenseServerConnectionAlert(LicenseDocument licenseDocument)
        {
            if (licenseDocument == null)
            {
                return;
            }

            if (m_ServerType != ServerType.CloudLicensed)
            {
                return;
            }

            if (licenseDocument.LicensedUntil.Subtract(DateTime.Today).TotalDays <= 10)
            {
                var dayDocWasCreated =
                    new DateTime(
                        licenseDocument.LicenseRequestDate.Year,
                        licenseDocument.LicenseRequestDate.Month,
                        licenseDocument.LicenseRequestDate.Day);
                // The request date is cut to its calendar day before subtracting, so a document
                // requested earlier today counts as 0 days unreachable.
                var daysSinceLicenceServerHasBeenUnreachable = (int) DateTime.Today.Subtract(dayDocWasCreated).TotalDays;
                var daysUntilLicenseExpireDate =
                    (int) licenseDocument.LicensedUntil.Subtract(DateTime.Today).TotalDays;

                var sb =
                    new StringBuilder(
                        $"VelvodexWare is unable to update license information from licensing server for {daysSinceLicenceServerHasBeenUnreachable} days now");
                if (daysUntilLicenseExpireDate > 0)
                    sb.Append(
                        $"The license server is unreachable. VelvodexWare will become inoperative, if the license server can not be reached within the next {daysUntilLicenseExpireDate} days.");
                else
                    sb.Append("The VelvodexWare functionality is disabled, because the license has expired");

                ClassTrace.TraceWarning(sb.ToString());
                // Compares with today's date, so an alert sent at any time today blocks further
                // alerts until the date changes.
                if (_lastEventLog >= DateTime.Today) 
                {
                    ClassTrace.TraceInfo($"Alerts already sent today (Last EventLog: {_lastEventLog}."); 
                    return;
                }

                SEventLog.Log(
                    SEventLog.IpPbxService.ConfigDataStore,
                    EventLogEntryType.Error,
                    sb.ToString());

                _lastEventLog = DateTime.Today;
                // inform the reseller by mail
                var resellerInfoDocument = new LicenseDataAdapter().GetResellerInfoDocument();
                // The mail is sent only when reseller info has been downloaded and stored before;
                // the event-log entry does not depend on it.
                if (resellerInfoDocument != null)
                {
                    ClassTrace.TraceInfo($"Sending license alert to.{resellerInfoDocument.EMail}.");
                    RenviLix.Server.Licensing.LicenseAlertMailer.SendLicenseServerConnectionAlertToPartner(
                        resellerInfoDocument, daysSinceLicenceServerHasBeenUnreachable,
                        daysUntilLicenseExpireDate);
                }
            }
        }

        /// <summary>
        /// Throws unless the certificate that signed a document has exactly the thumbprint recorded
        /// in the activation document. Outside HostedPowerCloud, a null activation document or a
        /// null certificate throws ArgumentException, and a different thumbprint throws
        /// CloudLicenseException. On HostedPowerCloud it returns without any check.
        /// </summary>
        private void ValidateSigningCertificate(ActivationDocument activationDocument, X509Certificate2 actualSigningCertificate)
		{
			if (ServerType == ServerType.HostedPowerCloud)
			{
				return;
			}

			if (activationDocument == null)
			{
				throw new ArgumentException("parameter activationDocument is null");
			}

			if (actualSigningCertificate == null)
			{
				throw new ArgumentException("parameter actualSigningCertificate is null");
			}

			// Ordinal comparison, so the thumbprints must match character for character, including
			// case.
			if (String.CompareOrdinal(activationDocument.ServerCertificateThumbprint, actualSigningCertificate.Thumbprint) != 0)
			{
				throw new CloudLicenseException(CloudLicenseException.ErrCode.InvalidLicenseSignature,
																	 "Invalid license signature on license document name: '" + actualSigningCertificate.SubjectName.Name + "' Thumbprint: '" + actualSigningCertificate.Thumbprint + "'");
			}
		}

		/// <summary>
		/// Sets access from a license document without contacting any server and returns the new
		/// state. Null means unlicensed; otherwise access needs LicensedUntil of today or later and
		/// an enabled tenant. Every Feature.Licensed flag follows, and subscribers are notified
		/// only when the state flipped.
		/// </summary>
		private bool IsRegistrationStillValid(LicenseDocument document)
		{
			// Remember old License state
			var oldState = m_ServerAccessGranted;
			if (document == null)
			{
				ClassTrace.Trace("No current license document, access not granted");
				m_ServerAccessGranted = false;
			}
			else
			{
				// The comparison is against the start of today, so a document licensed until today
				// keeps access for the whole day.
				m_ServerAccessGranted = document.LicensedUntil >= DateTime.Today && document.TenantEnabled;
				ClassTrace.Trace("Backend license valid till: {0}, Tenant enabled: {1}, Access Granted: {2}", document.LicensedUntil, document.TenantEnabled, m_ServerAccessGranted);
			}

			// Update license information
			foreach (Feature f in m_FeatureList.Values)
			{
				if (m_ServerAccessGranted)
					f.Licensed = true;
				else
					f.Licensed = false;
			}

			if (oldState != m_ServerAccessGranted)
			{
				RenviLix.ChangeManagement.ChangeManager.NotifyChanged(RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
			}
			return m_ServerAccessGranted;
		}

        /// <summary>
        /// Applies the backend's limit on CDR retention to the read-only global config and changes
        /// nothing when the backend sent no limit. When the current retention exceeds the new
        /// limit, retention is cut down to it and a change-log entry attributed to the backend is
        /// written. Example: limit 90 and retention 180 make retention 90; limit 365 and retention
        /// 180 change only the limit.
        /// </summary>
        private void SetCdrMaxRetentionDays(TenantPbxInstanceRegistrationInfoV2 regInfo)
        {
            if (!regInfo.CdrRetentionMaxDays.HasValue)
            {
                return;
            }

            try
            {
                DataSetGlobalConfig readDataSet = new DataSetGlobalConfig();
                m_DMGlobalConfig.fillDataSetReadOnlySettings(ref readDataSet);
                // Updated only when exactly one read-only settings row exists; zero or several
                // rows are left untouched.
                if (readDataSet.GlobalConfigReadOnly.Count == 1)
                {
                    if (readDataSet.GlobalConfigReadOnly[0].CDRRetentionMaxDays != regInfo.CdrRetentionMaxDays.Value)
                    {
                        readDataSet.GlobalConfigReadOnly[0].CDRRetentionMaxDays = (Int32)regInfo.CdrRetentionMaxDays.Value;
                        if (readDataSet.GlobalConfigReadOnly[0].CDRRetentionMaxDays < readDataSet.GlobalConfigReadOnly[0].CDRRetentionDays)
                        {
                            readDataSet.GlobalConfigReadOnly[0].CDRRetentionDays = readDataSet.GlobalConfigReadOnly[0].CDRRetentionMaxDays;
                            
                            LanvaNex.Datamanager.ChangeLog.DMChangeLog dmChangelog = new LanvaNex.Datamanager.ChangeLog.DMChangeLog("VelvodexOn Backend");
                            dmChangelog.AddLogEntry(LanvaNex.Datamanager.KindOfChange.ModifyDatabase, 
                                string.Empty, 
                                "GlobalConfig", 
                                "CDRRetentionDays",
                                readDataSet.GlobalConfigReadOnly[0].CDRRetentionDays.ToString(),
                                readDataSet.GlobalConfigReadOnly[0].CDRRetentionMaxDays.ToString());
                            dmChangelog.WriteLogEntries();
                        }

                        // Saved only when the limit actually differs from the stored one, so an
                        // unchanged limit causes no database write.
                        m_DMGlobalConfig.updateDataSetReadOnlySettings(readDataSet);
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetCdrMaxRetentionDays", "Failed with: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Marks as Enabled the features in the caller's dictionary that come from the user's
        /// add-on features or from the user's feature profile. Ids not already in the dictionary
        /// are ignored, never added. It returns the profile name, which is also set through the out
        /// parameter and is empty when the user has no profile.
        /// </summary>
        internal static string FillFeatureList(int userId, ref Dictionary<Guid, TFeature> featureList, out string profileName)
		{
			profileName = String.Empty;
			var featureProfiles = new DMFeatureProfiles();
			var dataSetFeatureProfile = new DataSetFeatureProfile();

			var addOnFeatures = new AddOnFeatureDataAdapter().GetAddOnFeatures(userId);
			// Add-on features are applied even when the user has no feature profile.
			foreach (Guid addOnFeatureId in addOnFeatures)
			{
				if (featureList.ContainsKey(addOnFeatureId))
				{
					ClassTrace.TraceInfo($"UserId:{userId} User add on feature enabled: {new Feature(addOnFeatureId).NameLocalized}");
					featureList[addOnFeatureId].Enabled = true;
				}
			}

			// Only the first returned profile row is used.
			featureProfiles.fillDataSetByUserID(ref dataSetFeatureProfile, userId, DMFeatureProfiles.embeddedSubTables);

			if (dataSetFeatureProfile.FeatureProfile.Rows.Count > 0)
			{
				var profile = (DataSetFeatureProfile.FeatureProfileRow)dataSetFeatureProfile.FeatureProfile.Rows[0];
				var featureProfileRows = profile.GetFeatureProfileEntryRows();
				foreach (var featureProfile in featureProfileRows)
				{
					if (featureList.ContainsKey(featureProfile.FeatureID))
					{
						ClassTrace.TraceInfo($"UserId:{userId} User profile feature enabled: {new Feature(featureProfile.FeatureID).NameLocalized}");
						featureList[featureProfile.FeatureID].Enabled = true;
					}
				}

				// special handling for Visual Contacts DATEV
				if (featureList.ContainsKey(FeatureListBase.SClFeatureVelvodexPlusVisualContacts))
				{
					ClassTrace.TraceInfo("List contains SClFeatureVelvodexPlusVisualContacts");
					// SClFeatureVelvodexPlusVisualContacts is enabled when the profile holds
					// SClFeatureVelvodexPlusDATEV and the server's licensed list contains that
					// feature. Reading LicensedFeatureList here may run Initialize when no manager
					// exists yet.
					if (featureProfileRows.Any(x => x.FeatureID == FeatureListBase.SClFeatureVelvodexPlusDATEV) &&
						LicensedFeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexPlusDATEV))
					{
						ClassTrace.TraceInfo("Profile contains SClFeatureVelvodexPlusDATEV");
						featureList[FeatureListBase.SClFeatureVelvodexPlusVisualContacts].Enabled = true;
					}
				}

				// Get profile name
				profileName = profile.Name;
			}

			return profileName;
		}

        /// <summary>
        /// Writes the document's tenant domain into global config and LoginService.TenantDomain.
        /// This happens only when a config row exists, the domain is not empty and it differs from
        /// the stored one; the case-sensitive Equals treats a change in case as a change.
        /// </summary>
        private void ApplyTenantDomain(LicenseDocument licenseDocument)
        {
            ClassTrace.Trace("Domain: {0}", licenseDocument.TenantDomain);
            DataSetGlobalConfig dataSetGlobalConfig = new DataSetGlobalConfig();
            m_DMGlobalConfig.fillDataSet(ref dataSetGlobalConfig);
            if (dataSetGlobalConfig.GlobalConfig.Count > 0  && !String.IsNullOrEmpty(licenseDocument.TenantDomain)
                && !dataSetGlobalConfig.GlobalConfig[0].TenantDomain.Equals(licenseDocument.TenantDomain))
            {
                dataSetGlobalConfig.GlobalConfig[0].TenantDomain = licenseDocument.TenantDomain;
                m_DMGlobalConfig.updateDataSet(dataSetGlobalConfig);
                LoginService.TenantDomain = dataSetGlobalConfig.GlobalConfig[0].TenantDomain;
                ClassTrace.Trace("Domain: {0} Done", licenseDocument.TenantDomain);
            }
        }

        /// <summary>
        /// Same update as the instance overload, but for a federation config and through a new
        /// DMGlobalConfig, so it can run without a LicenseManager instance.
        /// </summary>
        internal static void ApplyTenantDomain(IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig federationConfig)
        {
            ClassTrace.Trace("Domain: {0}", federationConfig.TenantDomain);
            DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
            DataSetGlobalConfig dataSetGlobalConfig = new DataSetGlobalConfig();
            dmGlobalConfig.fillDataSet(ref dataSetGlobalConfig);
            if (dataSetGlobalConfig.GlobalConfig.Count > 0 && !String.IsNullOrEmpty(federationConfig.TenantDomain)
                && !dataSetGlobalConfig.GlobalConfig[0].TenantDomain.Equals(federationConfig.TenantDomain))
            {
                dataSetGlobalConfig.GlobalConfig[0].TenantDomain = federationConfig.TenantDomain;
                dmGlobalConfig.updateDataSet(dataSetGlobalConfig);
                LoginService.TenantDomain = dataSetGlobalConfig.GlobalConfig[0].TenantDomain;
                ClassTrace.Trace("Domain: {0} Done", federationConfig.TenantDomain);
            }
        }
        #endregion


        #region public

        /// <summary>
        /// True once an instance exists, even if its _Initialize has not finished or has failed.
        /// </summary>
        internal static bool Initialized
		{
			get { return singelton != null; }
		}
		
		/// <summary>
		/// Creates and initializes the manager on first access. An exception from _Initialize
		/// reaches the caller, and the instance stays in place for the next call.
		/// </summary>
		internal static FeatureList LicensedFeatureList
		{
			get
			{
				if (singelton == null)
				{
					Initialize();
				}
				return singelton.m_FeatureList;
			}
		}

		/// <summary>
		/// Before initialization it reads the ServerType directly from global config each time;
		/// afterwards it returns the value read by the last _Initialize run.
		/// </summary>
		public static ServerType ServerType
		{
			get
			{
				if (singelton == null)
				{
				    var serverType = (ServerType)new DMGlobalConfig()
                        .ReadGlobalConfigItem("Server", "Licensing", "ServerType", ServerType.Standalone);
					ClassTrace.TraceInfo($"={serverType} (license manager not yet initialized");
					return serverType;
				}
				ClassTrace.Trace($"={singelton.m_ServerType}");
				return singelton.m_ServerType;
			}
		}

        /// <summary>
        /// False when no instance exists; otherwise the result of the last licensing check.
        /// </summary>
        public static bool Licensed
        {
            get
            {
                return (Initialized && singelton.m_ServerAccessGranted);
            }
        }

        /// <summary>
        /// Null when no instance exists. Otherwise the last successful registration, which on the
        /// cloud paths is the request date of the license document.
        /// </summary>
        public static DateTimeOffset? LastRegistration
        {
            get
            {
                if (!Initialized)
                {
                    return null;
                }

                return singelton.m_LastRegistration;
            }
        }

		/// <summary>
		/// Initializes the manager on first use and returns the cached serial. Any failure,
		/// including one from Initialize, becomes an empty string.
		/// </summary>
		internal static String ServerSerialNumber
		{
			get
			{
				try
				{
					if (singelton == null) Initialize();

					ClassTrace.TraceInfo("={0}", singelton._serverSerialNumber);
					return singelton._serverSerialNumber;
				}
				catch (Exception)
				{
					ClassTrace.TraceWarning("Cannot get server serial number returning empty string");
					return String.Empty;
				}
			}
		}

		/// <summary>
		/// Built lazily, from the PowerCloud settings on HostedPowerCloud or from the activation
		/// document otherwise, and kept until Stop or the setter replaces it. If no instance exists
		/// yet, a null activation document is passed.
		/// </summary>
		internal static Config.ServerConnectionSettings LicenseServerAddress
		{
			get
			{
				if (_licenseServerAddress == null)
				{
					_licenseServerAddress = (ServerType == ServerType.HostedPowerCloud ?
						Config.ServerConnectionSettings.CreateServerConnectionSettingsPowerCloud(ClassTrace) :
						Config.ServerConnectionSettings.CreateServerConnectionSettingsCloudLicensed(ClassTrace, singelton?._activationDocument));
				}
				return _licenseServerAddress;
			}

			set
			{
				_licenseServerAddress = value;
			}
		}

		/// <summary>
		/// Not cached; each call asks ServerConnectionSettings again with the current activation
		/// document, or null when no instance exists.
		/// </summary>
		internal static X509Certificate2 ClientCertificate
		{
			get
			{
				return Config.ServerConnectionSettings.GetClientCertificate(ClassTrace, singelton?._activationDocument);
			}
		}
		/// <summary>
		/// Falls back to the value saved in Settings whenever the cached id is null or empty; the
		/// setter can override it until Stop clears it.
		/// </summary>
		internal static String InstanceId
		{
			get
			{
				if (String.IsNullOrEmpty(_instanceId))
				{
					_instanceId = Settings.Default.PowerCloud_InstanceId;
				}
				return _instanceId;
			}
			set
			{
				_instanceId = value;
			}
		}

		/// <summary>
		/// Initializes the manager on first use. Standalone servers get monthly periods built from
		/// the change log; the other types ask the reporting service.
		/// </summary>
		internal static TReportingPeriod[] GetReportingPeriods()
		{
			if (singelton == null)
			{
				Initialize();
			}

			if (singelton.m_ServerType == ServerType.Standalone)
			{
				return LicenseManager.GetMonthlyPeriods();
			}

			return singelton._GetReportingPeriods();
		}

		/// <summary>
		/// Asks the reporting service for the periods of the stored client id and wraps each one in
		/// a TReportingPeriod. Any failure, including a proxy that cannot connect, falls back to
		/// monthly periods from the change log.
		/// </summary>
		private TReportingPeriod[] _GetReportingPeriods()
		{
			ClassTrace.TraceInfo();
			try
			{
				var ClientId = (Guid)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing",
					"ClientID", Guid.Empty);

				_initializeReportingProxy();
				var periods = m_ServerRegistrationProxy.GetReportingPeriods(ClientId);
				var retVal = new List<TReportingPeriod>(periods.Length + 1);
				foreach (var p in periods)
				{
					var period = new TReportingPeriod(p);
					retVal.Add(period);
				}
				return retVal.ToArray();
			}
			catch (Exception ex)
			{
                ClassTrace.TraceWarning("GetReportingPeriods", "Failed with: {0}", ex.Message);
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(ex);
				}
                return GetMonthlyPeriods();
            }
		}



		/// <summary>
		/// Builds one period per calendar month, from the month of the oldest change-log entry
		/// through the month of the newest. Example: entries from the 15th of month 3 to the 2nd of
		/// month 5 give month1 = 1st of month 3 and month2 = 1st of month 6, which yields three
		/// periods. Failures are traced and rethrown.
		/// </summary>
		private static TReportingPeriod[] GetMonthlyPeriods()
		{
			ClassTrace.TraceInfo();
			try
			{
				DateTime datefrom, dateuntil;

				var clog = new LanvaNex.Datamanager.ChangeLog.DMChangeLog();
				clog.GetMinAndMaxDate(out datefrom, out dateuntil);

				var month1 = new DateTime(datefrom.Year, datefrom.Month, 1);
				var month2 = new DateTime(dateuntil.Year, dateuntil.Month, 1);
				// Moved one month on so the loop's exclusive bound still includes the month of the
				// newest entry.
				month2 = month2.AddMonths(1);
				var retVal = new List<TReportingPeriod>(24);
				for (var d = month1; d < month2; d = d.AddMonths(1))
				{
					var period = new TReportingPeriod(d, d.AddMonths(1));
					retVal.Add(period);
				}
				return retVal.ToArray();
			}
			catch (Exception ex)
			{
                ClassTrace.TraceWarning("Failed with: {0}", ex.Message);
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(ex);
				}
				throw;
			}
		}

		/// <summary>
		/// Locks on the instance itself, so _Initialize and the license.dat handler run one at a
		/// time. Monitor locks are re-entrant, so a nested call on the same thread does not
		/// deadlock. Virtual, so a subclass may replace the locking.
		/// </summary>
		internal virtual object MonitorEnter(string methodName)
		{
            object mutex = this;
			if (mutex == null)
				return null;

			Monitor.Enter(mutex);
			return mutex;
		}

		/// <summary>
		/// Releases the lock that MonitorEnter took; a null mutex is ignored.
		/// </summary>
		internal virtual void MonitorExit(object mutex)
		{
			if (mutex == null)
				return;

			Monitor.Exit(mutex);
		}

        /// <summary>
        /// Reads the ProductVersion of the executing assembly's file once and caches it for every
        /// license and registration request.
        /// </summary>
        public static String GetProductVersion()
        {
            if (String.IsNullOrEmpty(_productVersion))
            {
                _productVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            }
            return _productVersion;
        }

        /// <summary>
        /// Finds the local address used to reach the configured license server and caches it on the
        /// first call. A loopback result is not stored, and the computed flag is set in every case,
        /// so later calls return the cached value or null without retrying.
        /// </summary>
        public static IPAddress GetOwnIpAddress()
        {
            if (!_ownIpAddressSet)
            {
                var licenseServerHost = Settings.Default.PowerCloud_LicenseServer;

                if (!String.IsNullOrEmpty(licenseServerHost))
                {
                    ClassTrace.Trace("Local Address for connecting '{0}'", licenseServerHost);
                    var ownIp = IpAddressHelper.GetLocalIpAddress(licenseServerHost);
                    if (!IPAddress.IsLoopback(ownIp))
                    {
                        ClassTrace.Trace("Local Address for connecting '{0}' is '{1}'", licenseServerHost, ownIp);
                        _ownIpAddress = ownIp;
                    }
                    else
                    {
                        ClassTrace.TraceWarning("Local Address for connecting '{0}' is '{1}'. But this is loopback address.", licenseServerHost, ownIp);
                    }
                }
                else
                {
                    ClassTrace.TraceInfo("No license server address configured");
                }

                _ownIpAddressSet = true;
            }

            return _ownIpAddress;
            
        }

        private static string _productVersion;
        private static string _version;

        /// <summary>
        /// Assembly version of this library, read once and cached; this differs from
        /// GetProductVersion, which reads the file's product version.
        /// </summary>
        internal static String GetVersion()
        {
            if (_version == null)
            {
                _version = System.Reflection.Assembly.GetAssembly(typeof(LicenseManager)).GetName().Version.ToString();
            }
            return _version;
        }


        /// <summary>
        /// Uploads the usage document at most once per UTC day unless force is set. It is flagged
        /// ForAccounting only when no accounting upload has happened today, and only such uploads
        /// move the LastUpload date. All failures, including an unreachable server, are only
        /// traced.
        /// </summary>
        internal void UploadUsage(bool force)
        {
            try
            {   
                // check if in last 24 hours already uploaded, than skip usage upload
                var lastUpload = (DateTime)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing",
                    "LastUpload", SqlDateTime.MinValue.Value);
                // With no LastUpload stored, the default SqlDateTime.MinValue counts as never
                // uploaded.
                if (lastUpload >= DateTime.UtcNow.Date && !force)
                {
                    ClassTrace.TraceVerbose("Usage has been already uploaded today");
                    return;
                }

                var userDataAdapter = new UserDataAdapter();

                // Example: a forced upload later on a day that already had an accounting upload is
                // sent with ForAccounting false, and LastUpload stays unchanged.
                var forAccountingUpload = (lastUpload < DateTime.UtcNow.Date);
                // do usage logic
                var usageDocument = new UsageDocument
                {
                    ForAccounting = forAccountingUpload,
                    InstanceId = InstanceId,
                    MachineHash = IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider.CreateRequestHash(PbxRegisterApi.BaseAddress),
                    UsageList = CloudLicenseBroker.Get().GetUsageList(),
                    NumberConfiguredUsers = userDataAdapter.CountNonServiceUsers()
                };
                // Enterprise license details from the local COM license are attached only for
                // CloudLicensed and Standalone servers.
                if (ServerType == ServerType.CloudLicensed || ServerType == ServerType.Standalone)
                {
                    AddEnterpriseLicenses(usageDocument);
                }
                using (var registerPbxApi = new PbxRegisterApi(true))
                {
                    IpPbx.Web.Model.Version licenseServerVersion = registerPbxApi.GetApiVersion();
                    bool connected = registerPbxApi.Connected;
                    ClassTrace.TraceInfo("Found license server version: {0}.{1}.{2}.{3}, Connection confirmed: {4}", licenseServerVersion.Major, licenseServerVersion.Minor, licenseServerVersion.Revision, licenseServerVersion.Build, connected);
                    if (connected)
                    {
                        registerPbxApi.UploadUsageDocument(usageDocument.ToDocumentDto());
                        // LastUpload is written only after UploadUsageDocument returned, so a
                        // failed upload is retried as an accounting upload on the next call.
                        if (forAccountingUpload)
                        {
                            m_DMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing",
                                "LastUpload", DateTime.UtcNow.Date);
                        }
                        ClassTrace.Trace($"Done (ForAccounting = {forAccountingUpload})");
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UploadUsage", "Failed with " + ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Loads LastAccess from global config; when none is stored, SqlDateTime.MinValue is used,
        /// which lies far outside the grace period.
        /// </summary>
        private void ReadLastRegistrationFromGlobalConfigItems()
        {
            this.m_LastRegistration = ((DateTime)m_DMGlobalConfig.ReadGlobalConfigItem("Server",
                "Licensing",
                "LastAccess",
                SqlDateTime.MinValue.Value)).ToDateTimeOffset();
        }

        /// <summary>
        /// Stores only the DateTime part of m_LastRegistration, so the offset is dropped;
        /// RegisterClient sets it from UtcNow.
        /// </summary>
        private void WriteLastRegistrationToGlobalConfigItems()
        {
            m_DMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing",
                "LastAccess", m_LastRegistration.DateTime);
        }
        /// <summary>
        /// Downloads and stores the reseller info document once per UTC day for the two cloud
        /// types; other types return at once. The date is recorded only when a document arrived, so
        /// a failed or empty download is retried on the next call.
        /// </summary>
        internal void DownloadResellerInfo(bool force)
        {
            if (m_ServerType != ServerType.CloudLicensed && m_ServerType != ServerType.HostedPowerCloud)
            {
                return;
            }
            ClassTrace.Trace("(force:  {0})", force);
            try
            {
                // check if already downloaded today, than skip the download
                var lastDownload = (DateTime)m_DMGlobalConfig.ReadGlobalConfigItem("Server", "Licensing",
                    "LastResellerInfo", SqlDateTime.MinValue.Value);
                if (lastDownload >= DateTime.UtcNow.Date && !force)
                {
                    ClassTrace.Trace($"Reseller info has been already downloaded today: {lastDownload}");
                    return;
                }

                using (var registerPbxApi = new PbxRegisterApi(true))
                {
                    IpPbx.Web.Model.Version licenseServerVersion = registerPbxApi.GetApiVersion();
                    bool connected = registerPbxApi.Connected;
                    ClassTrace.TraceInfo("Found license server version: {0}.{1}.{2}.{3}, Connection confirmed: {4}", licenseServerVersion.Major, licenseServerVersion.Minor, licenseServerVersion.Revision, licenseServerVersion.Build, connected);
                    if (connected)
                    {
                        var resellerInfoDocument = registerPbxApi.GetOnPremiseResellerInfo(string.Empty);
                        if (resellerInfoDocument != null)
                        {
                            ClassTrace.Trace($"Done force =  {force}");
                            new LicenseDataAdapter().SetResellerInfoDocument(resellerInfoDocument);
                            m_DMGlobalConfig.WriteGlobalConfigItem("Server", "Licensing",
                                "LastResellerInfo", DateTime.UtcNow.Date);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UploadUsage", "Failed with " + ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Needs an existing instance, since it reads the field straight from singelton.
        /// </summary>
        internal static DateTimeOffset? GetLastLicenseDocumentTimestamp()
        {
            return LicenseManager.singelton._lastDocumentFrom;
        }

        /// <summary>
        /// Copies the Standalone customer, reseller and serial values and the local COM feature and
        /// license lists into the usage document. The two lists are read in separate try blocks, so
        /// a failure in one leaves the other filled; a failed list stays empty instead of null.
        /// </summary>
        internal void AddEnterpriseLicenses(UsageDocument doc)
        {
            doc.LicenseCustomerName = _licenseCustomerName;
            doc.LicenseResellerName = _licenseResellerName;
            doc.LicenseServerSerial = _serverSerialNumber;
            doc.EnterpriseLicenses = new List<EnterpriseLicense>();
            doc.EnterpriseEnabledFeatures = new List<EnterpriseEnabledFeature>();
            try
            {
                SClLicense license = new SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
                TSClEnabledFeature[] enabledFeatures = null;
                var retval = license.GetEnabledFeaturesList(ref enabledFeatures);
                // A nonzero result code is only traced; the loop below still runs over whatever
                // array was returned.
                if (retval != 0)
                {
                    ClassTrace.TraceInfo($"Cannot load enabled features: {retval:X}");
                }
                foreach (var enabledFeature in enabledFeatures)
                {
                    doc.EnterpriseEnabledFeatures.Add(new EnterpriseEnabledFeature()
                    {
                        FeatureId = Guid.Parse(enabledFeature.m_GUID),
                        EntryId = enabledFeature.m_EntryID,
                        ParentId = enabledFeature.m_ParentID
                    });
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceInfo($"Cannot load enabled features: {ex.Message}");
            }
            try
            {
                SClLicense license = new SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
                TSCl4LicenseInfo[] licenseInfo = null;
                var retval = license.GetAllLicenses(ref licenseInfo);
                if (retval != 0)
                {
                    ClassTrace.TraceInfo($"Cannot load license list: {retval:X}");
                }
                // m_bEvaluation is numeric, and any value above 0 becomes Evaluation true.
                foreach (var licInfo in licenseInfo)
                {
                    doc.EnterpriseLicenses.Add(new EnterpriseLicense()
                    {
                        ExpirationDate = licInfo.m_ExpirationDate,
                        Type = (EnterpriseLicenseType)licInfo.m_Type,
                        SerialNumber = licInfo.m_SerialNumber,
                        Evaluation = licInfo.m_bEvaluation>0,
                        ExpirationDays = licInfo.m_ExpirationDays,
                        ExpiresOnDate = licInfo.m_ExpiresOnDate,
                        FriendlyName = licInfo.m_FriendlyName,
                        LicenseCount = licInfo.m_LicenseCount,
                        LicenseId = licInfo.m_LicenseId,
                        LimitationType = (EnterpriseLicenseLimitType)licInfo.m_LimitationType,
                        Oemid = licInfo.m_OEMID,
                        ProductId = licInfo.m_ProductID,
                        VersionNumber = licInfo.m_VersionNumber
                    });
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceInfo($"Cannot load license list: {ex.Message}");
            }
        }

        /// <summary>
        /// Requests a new activation document using the stored reactivation code and a new
        /// activation password. On success it stores the document with that password, clears the
        /// reactivation code and returns the password. It returns null for a server type other than
        /// HostedPowerCloud or Standalone, when no code is stored, or on any failure.
        /// </summary>
        public string SendReactivationRequest()
        {
            ClassTrace.Trace("Start sending reactivation request");
            try
            {
                if (m_ServerType!=ServerType.HostedPowerCloud && m_ServerType != ServerType.Standalone)
                {
                    ClassTrace.TraceError($"Wrong server type {m_ServerType}");
                    return null;

                }
                if (String.IsNullOrEmpty(RemoteStatus.GetReactivationCode()))
                {
                    ClassTrace.TraceError("No reactivation code available");
                    return null;
                }
                var requestDocumentProvider = new IpPbx.Cloud.RegistrationApi.Domain.RequestDocumentProvider(new TraceAdapter(ClassTrace));
                // Creates and saves the local instance id when none exists, the same way
                // GetLocalVelvodexInstanceId does.
                var instanceId = Settings.Default.VelvodexWareInstanceId;
                if (String.IsNullOrEmpty(instanceId))
                {
                    instanceId = requestDocumentProvider.CreateLocalInstanceId();
                    Settings.Default.VelvodexWareInstanceId = instanceId;
                    Settings.Default.Save();
                }

                var newActivationPassword = RemoteStatus.GetActivationPassword(ClassTrace, true);

                // The request carries ServerSerialNumber, whose getter can run Initialize when no
                // manager exists yet.
                var activationRequest = requestDocumentProvider.CreateTrustedRelationActivationRequest(instanceId,
                    newActivationPassword, ServerSerialNumber, RemoteStatus.GetReactivationCode());
                using (var activationApi = new Licensing.PublicActivationApi())
                {
                    var newActivationDocument = activationApi.GetActivationDocument(activationRequest,
                        out var activationDocumentXml, out var backendResult);
                    if (newActivationDocument != null)
                    {
                        newActivationDocument.Validate();
                        var licenseDataAdapter = new LicenseDataAdapter();
                        // store new passwords
                        
                        licenseDataAdapter.SetActivationDocument(activationDocumentXml, newActivationPassword);
                        // The code is cleared only after the new document and password were
                        // stored, so a failed request keeps the code for another attempt.
                        licenseDataAdapter.SetReactivationCode(null);
                        ClassTrace.Trace($"Done");
                        return newActivationPassword;
                    }
                    else
                    {
                        ClassTrace.TraceError($"Failed no activation document");
                    }
                }

            }
            catch (AggregateException ex)
            {
                var flattend = ex.Flatten();
                ClassTrace.TraceError($"Failed: {flattend.Message}");
                ClassTrace.TraceException(flattend);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("Failed: " + ex.Message);
                ClassTrace.TraceException(ex);
            }

            return null;
        }
        #endregion

        #region Tripple Bit Methods Globaldata
        /// <summary>
        /// Ensures that the Standalone feature list holds certain feature keys that the local
        /// license may not contain. SClFeatureConferencing, SClFeatureBasicFunctionality and
        /// SClFeatureVelvodexSkypeConnector end up licensed whether or not they were present.
        /// SClFeatureCallRouting follows the server's access flag, and the other keys are only
        /// added when missing, with their licensed state left unchanged.
        /// </summary>
        private void CheckEssentialKeyRelations()
		{
			// to enable call routing feature you need to licensed conferencing on your server
			// added basic functionality, too
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureOptionPackVelvodexConference))
			{
				// Added only when missing; an existing conference option-pack entry keeps the
				// licensed state that the local license gave it.
				m_FeatureList.Add(FeatureListBase.SClFeatureOptionPackVelvodexConference, 
					new Feature(FeatureListBase.SClFeatureOptionPackVelvodexConference, false, false));
				ClassTrace.TraceVerbose("SClFeatureOptionPackVelvodexConference added to list licensed: {0}", "false");
			}

			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureConferencing))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureConferencing, 
					new Feature(FeatureListBase.SClFeatureConferencing, false, true));
				ClassTrace.TraceVerbose("SClFeatureConferencing added to list licensed: {0}", m_FeatureList[FeatureListBase.SClFeatureConferencing].Licensed.ToString());
			}
			else
				m_FeatureList[FeatureListBase.SClFeatureConferencing].Licensed = true;

			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureCallRouting))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureCallRouting,
					new Feature(FeatureListBase.SClFeatureCallRouting));
			}
			// Call routing copies m_ServerAccessGranted, which is why _Initialize calls this
			// method only after the access decision.
			m_FeatureList[FeatureListBase.SClFeatureCallRouting].Licensed =
				m_ServerAccessGranted;
			ClassTrace.TraceVerbose("SClFeatureCallRouting added to list licensed: {0}", 
				m_FeatureList[FeatureListBase.SClFeatureCallRouting].Licensed.ToString());

			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureThirdPartyVelvodexPhone))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureThirdPartyVelvodexPhone, 
					new Feature(FeatureListBase.SClFeatureThirdPartyVelvodexPhone));
			}
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexPhoneDCF))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureVelvodexPhoneDCF, 
					new Feature(FeatureListBase.SClFeatureVelvodexPhoneDCF));
			}
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexMobile))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureVelvodexMobile, 
					new Feature(FeatureListBase.SClFeatureVelvodexMobile));
			}
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureOptionPackVelvodexMonitor))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureOptionPackVelvodexMonitor, 
					new Feature(FeatureListBase.SClFeatureOptionPackVelvodexMonitor));
			}
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureOptionPackVelvodexVoicemail))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureOptionPackVelvodexVoicemail, 
					new Feature(FeatureListBase.SClFeatureOptionPackVelvodexVoicemail));
			}
			
			// Whether it is added or already present, this feature ends up licensed.
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureBasicFunctionality))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureBasicFunctionality, 
					new Feature(FeatureListBase.SClFeatureBasicFunctionality, false, true));
			}
			else
				m_FeatureList[FeatureListBase.SClFeatureBasicFunctionality].Licensed = true;

			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureOptionPackLotusNotesAccess))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureOptionPackLotusNotesAccess,
					new Feature(FeatureListBase.SClFeatureOptionPackLotusNotesAccess));
			}
			if (!m_FeatureList.ContainsKey(FeatureListBase.SClFeatureVelvodexSkypeConnector))
			{
				m_FeatureList.Add(FeatureListBase.SClFeatureVelvodexSkypeConnector,
					new Feature(FeatureListBase.SClFeatureVelvodexSkypeConnector, false, true));
			}
			else
				m_FeatureList[FeatureListBase.SClFeatureVelvodexSkypeConnector].Licensed = true;
		}
        #endregion

        #region Tipple Bit Methods License Manager
        /// <summary>
        /// Creates the instance on first use, then runs _Initialize on every call, so calling it
        /// again re-reads configuration and licensing. Exceptions from _Initialize reach the
        /// caller.
        /// </summary>
        public static void Initialize()
		{
			if (singelton == null)
			{
				singelton = new LicenseManager();
			}
			singelton._Initialize();
		}

		/// <summary>
		/// Stops both timers and drops the instance, then resets the PbxRegisterApi, RemoteStatus
		/// and CloudLicenseBroker state and clears the cached instance id and server address. It is
		/// safe to call without an instance, because the static resets still run.
		/// </summary>
		public static void Stop()
		{
			if (singelton != null)
			{
                singelton.m_TimerReRegistration.Stop();
                singelton.m_TimerReInitLicenseManager.Stop();
                singelton = null;
            }
			PowerCloud.PbxRegisterApi.Reset();
			RemoteStatus.Reset();
			_instanceId = null;
			_licenseServerAddress = null;
			CloudLicenseBroker.Stop();
		}

		/// <summary>
		/// Resets the API and remote-status caches so the new activation is read. A missing
		/// instance is created and, unless this is a renewal, initialized. Then the activation
		/// document is applied, and the license is downloaded only when this is not a renewal.
		/// </summary>
		public static void OnActivationDone(ActivationType mode)
		{
			ClassTrace.Trace("OnActivationDone", "()");
			PowerCloud.PbxRegisterApi.Reset();
			RemoteStatus.Reset();

			if (singelton == null)
			{
				singelton = new LicenseManager();
				if (mode != ActivationType.Renewal)
				{
					singelton._Initialize();
				}
			}
			singelton.InitializeFromActivationDocument(mode != ActivationType.Renewal);

		}

		/// <summary>
		/// Stop followed by Initialize builds a new instance from current configuration;
		/// subscribers are notified after it, even when nothing changed.
		/// </summary>
		public static void Reset()
		{
			LicenseManager.Stop();
			LicenseManager.singelton = null;
			LicenseManager.Initialize();
			global::RenviLix.ChangeManagement.ChangeManager.NotifyChanged(global::RenviLix.ChangeManagement.SubscriptionType.LicenseAndFeatures);
		}

		/// <summary>
		/// Runs one re-registration synchronously on the calling thread, passing null event
		/// arguments; the handler then traces the current time in place of SignalTime. Without an
		/// instance it does nothing.
		/// </summary>
		public static void StartReregistration()
		{
			if (singelton != null)
			{
				ClassTrace.Trace("StartReregistration", "()");
				singelton.m_TimerReRegistration_Elapsed(singelton, null);
			}
		}

		/// <summary>
		/// Thread entry point that ignores the document date ReloadLicenseDocument returns.
		/// </summary>
		public static void ReloadLicenseDocumentThreadMain()
		{
			ReloadLicenseDocument();
		}

		/// <summary>
		/// Downloads the license document on request, manual for on-premises types, and
		/// re-evaluates access from it. With a document, usage and reseller info are forced and the
		/// alert check runs. It returns the document's DocumentDate, or null when there is no
		/// instance, no document or a failure, which is only traced.
		/// </summary>
		public static DateTimeOffset? ReloadLicenseDocument()
		{
			if (singelton != null)
			{
				ClassTrace.Trace("ReloadLicenseDocument", "()");
				try
				{
					using (var pbxRegisterApi = new PbxRegisterApi(true))
					{
						LicenseDocument licenseDocument = null;
                        if (ServerType == ServerType.HostedPowerCloud)
                        {
							licenseDocument = singelton.GetPowerCloudLicenseDocument(pbxRegisterApi);
                            singelton.IsRegistrationStillValid(licenseDocument);
                        }
                        else
						{
								licenseDocument = singelton.GetOnPremisesCloudLicenseDocument(pbxRegisterApi, true);
								singelton.IsRegistrationStillValid(licenseDocument);
						}
						if (licenseDocument != null)
						{
							// CloudLicenseBroker is re-initialized only for a document marked
							// Changed; an unchanged one keeps the broker's current state.
							if (licenseDocument.Changed)
							{
								CloudLicenseBroker.Init(licenseDocument);
							}
							singelton.UploadUsage(true);
							singelton.CheckLicenseServerConnectionAlert(licenseDocument);
							singelton.DownloadResellerInfo(true);

						}
						return licenseDocument?.DocumentDate;
					}
				}
				catch (AggregateException ex)
				{
					ClassTrace.TraceError("ReloadLicenseDocument", "Failed: '{0}", ex.Message);

					int i = 1;
					foreach (Exception ex1 in ex.Flatten().InnerExceptions)
					{
						ClassTrace.TraceError("ReloadLicenseDocument", "Exception {0}:", i++);
						ClassTrace.TraceException(ex1);
					}
				}
				catch (CloudLicenseException ex)
				{
					ClassTrace.TraceError("ReloadLicenseDocument", "Failed: '{0}", ex.Message);
				}
				catch (Exception ex)
				{
					ClassTrace.TraceError("ReloadLicenseDocument", "Failed: '{0}", ex.Message);
					ClassTrace.TraceException(ex);
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the current instance, or null before Initialize and after Stop; unlike
		/// LicensedFeatureList it never creates one.
		/// </summary>
		internal static LicenseManager Get()
		{
			return LicenseManager.singelton;
        }
		#endregion
	}
}
