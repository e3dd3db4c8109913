/*
 * Runs the post-install configuration of the IpPbxSrv service. It returns early when that service
 * is absent. Otherwise it validates the unattended parameters, optionally sends a test mail, and
 * opens a LibManager connection. Through that connection it creates the default access profiles
 * and fills the global config entry, with defaults written only where values are missing. It also
 * patches the CDS service's XML config file, refreshes firmware information in cloud mode, and
 * writes a calendar-access ProgID to the registry. Each step logs and swallows its own failure, so
 * a failure in one step does not stop the steps that follow it.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Authentication;
using System.ServiceProcess;
using System.Text;
using System.Xml.Linq;

using ConfigurationTasks.Properties;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using Microsoft.Win32;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.AccessProfiles;
using SWConfigDataClientLib.Proxies.Dcf;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using ZenmeDor.UpdateDACFx;

namespace ConfigurationTasks
{
	/// <summary>
	/// Configuration task whose steps all read their inputs from the shared Parameters dictionary;
	/// ValidateParameter is expected to pass before DoWork reads those values without further
	/// checks.
	/// </summary>
	[ConfigurationTask]
	public class IpPbxSrvConfigTask : IpPbxBaseConfigurationTask
	{
		/// <summary>
		/// Component ID that PatchCdsConfig passes, in braced "B" format, together with the
		/// UpgradeCode parameter to find the folder that holds the CDS config file.
		/// </summary>
		private readonly Guid configFileComponentGuid = new Guid("{B3CA9657-4C4C-44F4-BB25-ADDB14B3871F}");
		#region constants

		/// <summary>
		/// File name that is joined to the located component folder; the XML patch is applied to
		/// this file only.
		/// </summary>
		private const string ConfigFileName = "IpPbxCDSService.exe.config";
		/// <summary>
		/// Global config section under which the IDs of the default access profiles are stored,
		/// keyed by each profile's GlobalConfigName.
		/// </summary>
		private const string SetupGlobalConfigSectionName = "Setup";

		#endregion

		#region override of IpPbxBaseConfigurationTask

		/// <summary>
		/// Returns true without checking anything when IpPbxSrv is not installed, matching DoWork,
		/// which then skips all of its work.
		/// </summary>
		public override bool ValidateParameter()
		{
			this.LogMessage(TraceEventType.Information, "start...");
			if (!IpPbxServices.IsInstalled("IpPbxSrv"))
			{
				return true;
			}

			bool result = true;
			// The checks are combined with &= rather than returning early, so every one of them
			// runs and logs its own problem in a single pass.
			result &= base.ValidateParameter();

			result &= this.IsParameterPresent("SMTPServerName");
			result &= this.IsParameterPresent("SMTPServerFromAddress");

			// A password is required only when a user is given, because SMTP authentication is
			// turned on by the presence of that user.
			if (this.IsParameterPresent("SMTPServerAuthenticationUser"))
			{
				result &= this.IsParameterPresent("SMTPServerAuthenticationPassword");
			}

			result &= this.IsParameterBoolean("SMTPServerCheck");
			result &= this.IsParameterNumeric("LocationCountryCode", 0, 999, false);
			result &= this.IsParameterPresent("DefaultSkinFileName");
			result &= this.IsParameterPresent("DefaultHoldmusicFile");
			result &= this.IsParameterPresent("DefaultChargingUnitCurrency");
			result &= this.IsParameterPresent("DefaultChargingUnitValue");

			// The transport mode is optional. Its value is trimmed and upper-cased before the
			// check, so " udp " passes, and an empty value is also accepted.
			if (this.Parameters.ContainsKey("DefaultTransportMode"))
			{
				var transportMode = this.Parameters["DefaultTransportMode"].ToString().ToUpper().Trim();
				if (transportMode != string.Empty && !(transportMode.Equals("UDP") || transportMode.Equals("TCP")))
				{
					this.LogMessage(TraceEventType.Error, "Parameter 'DefaultTransportMode' has invalid value: '{0}'. Valid values are 'TCP','UDP' or leave empty.", transportMode);
					result = false;
				}

			}
			this.LogMessage(TraceEventType.Information, "done, result={0}", result);
			return result;
		}

        /// <summary>
        /// Runs the steps in a fixed order on one LibManager: access profiles, global config entry,
        /// portal URI, CDS file patch, then transport mode. An SBaseException skips the remaining
        /// steps inside the try block, but the firmware update and the registry write after it
        /// still run.
        /// </summary>
        protected override void DoWork()
		{
			this.LogMessage(TraceEventType.Information, "starting");
			if (!IpPbxServices.IsInstalled("IpPbxSrv"))
			{
				this.LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "IpPbxSrv");
				return;
			}

			try
			{
				// A failed test mail only logs a warning; configuration goes on either way. The
				// cast assumes ValidateParameter has already checked that the value is a boolean.
				if ((bool)this.Parameters["SMTPServerCheck"])
				{
					if (!this.SendTestEMail())
					{
						this.LogMessage(TraceEventType.Warning, "Sending test email failed.");
					}
				}
				// The empty strings are passed as the second and third arguments; this connection
				// is reused by every step inside this try block.
				LibManager libManager = UtilityMethods.GetDefaultLibManager((string)this.Parameters["IpPbxServerName"], "", "");

				// write default profiles
				this.WriteDefaultRightsProfiles(libManager);

				// this will update all global config parameters, which should be changed
				this.WriteGlobalConfig(libManager);

				// set up link to access ucportal from outside to the service
				this.SetGlobalConfigItemsPortalUri(libManager);

                this.PatchCdsConfig(); 

				// The value written is the raw parameter, not the trimmed, upper-cased form that
				// ValidateParameter checked. An empty value is written as empty.
				if (this.Parameters.ContainsKey("DefaultTransportMode"))
				{
					var cffProxy = libManager.GetGlobalConfigItems();
					var TransportMode = (string)this.Parameters["DefaultTransportMode"];
					this.LogMessage(TraceEventType.Information, "DefaultTransportMode: '{0}'", TransportMode);
					cffProxy.WriteGlobalConfigItem("Client", "SIP", "DefaultTransportMode", TransportMode);
				}
			}
			catch (SBaseException e)
			{
				this.LogException(TraceEventType.Error, e, "Could not connect to ippbx server");
			}

			// Runs outside the try block so it is attempted even when the LibManager steps failed;
			// it opens its own connection and catches its own exceptions.
			this.UpdateDcfFirmwareInfosFromFis();

			//  Only for IPPBX Server
			this.SetExchangeAccessComComponent();
			this.LogMessage(TraceEventType.Information, "finished");
		}
        #endregion

        /// <summary>
        /// Loads the config file, applies the optional settings to the in-memory document, and
        /// saves it only if every applied setting reported success. When neither optional parameter
        /// is present, result stays true and the file is rewritten with its content unchanged.
        /// </summary>
        private void PatchCdsConfig()
        {
            if (!this.IsParameterPresent("UpgradeCode"))
            {
                this.LogMessage(TraceEventType.Information, "UpgradeCode parameter not present in unattended xml");
                return;
            }

            // An empty or null path means the component could not be located, for example because
            // it is not installed under this upgrade code.
            string path = UtilityMethodsTask.GetComponentPath((string)this.Parameters["UpgradeCode"], this.configFileComponentGuid.ToString("B"));

            if (string.IsNullOrEmpty(path))
            {
                this.LogMessage(TraceEventType.Information, "Config file path not found.");
                return;
            }

            try
            {
                var configFile = new FileInfo(Path.Combine(path, ConfigFileName));
                XDocument document = XDocument.Load(configFile.FullName);
                this.LogMessage(TraceEventType.Information, "Updating {0} ...", configFile.FullName);

                bool result = true;
                if (this.IsParameterPresent("Cloud.Fis.Api.Url", true))
                {
                    result &= this.SetWebServiceLibSetting(configFile.Name, document, "Common_FirmwareInfoService_Url", this.Parameters["Cloud.Fis.Api.Url"].ToString());
                }

                if (this.IsParameterPresent("Fis.InstanceId", true))
                {
                    result &= this.SetWebServiceLibSetting(configFile.Name, document, "InstanceId", this.Parameters["Fis.InstanceId"].ToString());
                }

                // A failure of either setting blocks the save, although the message names only the
                // URL key.
                if (result)
                {
                    document.Save(configFile.FullName, SaveOptions.None);
                }
                else
                {
                    this.LogMessage(TraceEventType.Error, "Could not patch Common_FirmwareInfoService_Url in CDS config.");
                }
            }
            catch (Exception e)
            {
                this.LogException(TraceEventType.Error, e, "Could not patch CDS config file. Failed with " + e.Message);
            }
        }

		/// <summary>
		/// Reads the single global config entry, or starts a new one when reading throws
		/// SConfigException. The resulting nonExistGlobalConfigEntry flag makes every helper
		/// overwrite all of its fields on a new entry; on an existing entry, helpers fill only
		/// fields that are null or blank, so values set by an admin survive a rerun.
		/// </summary>
		private void WriteGlobalConfig(LibManager libManager)
		{
			this.LogMessage(TraceEventType.Information, "Write global config");
			GlobalConfigEnum gce = libManager.GetGlobalConfigEnum();
			GlobalConfigEntry gce_entry = null;
			bool nonExistGlobalConfigEntry = true;
			try
			{
				this.LogMessage(TraceEventType.Verbose, "Try to read global config items");
				// GetCurrentObject throws when no entry exists yet; nonExistGlobalConfigEntry only
				// becomes false after it returns.
				gce_entry = gce.GetCurrentObject();
				nonExistGlobalConfigEntry = false;
                    
			}
			catch (SConfigException ex)
			{
				this.LogException(TraceEventType.Information, ex, "Global config not found");
				gce_entry = new GlobalConfigEntry();
			}

			string _defaultSkinFileName = (string)this.Parameters["DefaultSkinFileName"];
			if (nonExistGlobalConfigEntry || gce_entry.IsDefaultSkinFileNameNull || string.IsNullOrWhiteSpace(gce_entry.DefaultSkinFileName))
			{
				gce_entry.DefaultSkinFileName = _defaultSkinFileName;
				this.LogMessage(TraceEventType.Verbose, "Set DefaultSkinFileName = {0}", _defaultSkinFileName);
			}

			// Hold Music Parameter
			this.SetGlobalHoldMusicParameter(gce_entry, nonExistGlobalConfigEntry);

			// ISDN Charges
			this.SetGlobalISDNChargesParameter(gce_entry, nonExistGlobalConfigEntry);

			//  Call Detail Records (CDR)
			this.SetGlobalCDRParameter(gce_entry, nonExistGlobalConfigEntry);

			// Voicemail
			this.SetGlobalVoicemailParameter(gce_entry, nonExistGlobalConfigEntry);

			// SIP Server
			this.SetGlobalSIPParameter(gce_entry, nonExistGlobalConfigEntry);

			//  allowed extension range
			if (nonExistGlobalConfigEntry || gce_entry.IsNumberRangeStartNull || string.IsNullOrWhiteSpace(gce_entry.NumberRangeStart))
			{
				gce_entry.NumberRangeStart = Resources.DefaultNumberRangeStart;
			}

			if (nonExistGlobalConfigEntry || gce_entry.IsNumberRangeEndNull || string.IsNullOrWhiteSpace(gce_entry.NumberRangeEnd))
			{
				gce_entry.NumberRangeEnd = Resources.DefaultNumberRangeEnd;
			}

			// FirmwareUpdateEnabled
			if (nonExistGlobalConfigEntry || gce_entry.IsFirmwareUpdateEnabledNull)
			{
				gce_entry.FirmwareUpdateEnabled = true;
			}

			// MediaEncryptionType
			if (nonExistGlobalConfigEntry || gce_entry.IsMediaEncryptionTypeNull)
			{
				gce_entry.MediaEncryptionType = ServerMediaEncryptionType.Disabled;
			}

			// TenantDomain
			if (nonExistGlobalConfigEntry || gce_entry.IsTenantDomainNull || string.IsNullOrEmpty(gce_entry.TenantDomain))
			{
				gce_entry.TenantDomain = ZenmeDor.UpdateDACFx.Setup.DetermineComputersDomain();
			}

			// Recording parameters
			this.SetGlobalRecordingParameter(gce_entry, nonExistGlobalConfigEntry);

		    if (nonExistGlobalConfigEntry || gce_entry.IsLoginDeviceTypeNull)
		    {
		        gce_entry.LoginDeviceType = LoginDeviceType.LoginAll;
		    }
		
		    // A new entry must be added to PrimaryCollection before Update, otherwise Update would
		    // have nothing to insert; an existing entry is changed in place and saved by the same
		    // Update.
		    if (nonExistGlobalConfigEntry)
			{
				this.LogMessage(TraceEventType.Verbose, "Add global config entry");
				gce.PrimaryCollection.Add(gce_entry);
			}

			// update the required changes
			gce.Update();
			gce.FreeForReuse();
		}

		/// <summary>
		/// Recording-folder defaults apply only when the client component is installed locally. For
		/// example, a client location of C:\App\Client\client.exe gives C:\App\Client\[trunkname];
		/// the bracketed text is appended literally.
		/// </summary>
		private void SetGlobalRecordingParameter(GlobalConfigEntry globalConfig, bool configObjectIsNew)
		{
			MsiLocateComponentResult clientInstallLocationResult =
				NativeMethods.MsiLocateComponent("{4427A954-09F9-4F2A-B6EA-782411D1F384}");
			if (clientInstallLocationResult.State == NativeMethods.InstallState.Local)
			{
				String recordingFolder =
					Path.Combine(Path.GetDirectoryName(clientInstallLocationResult.Location), "[trunkname]");
				if (configObjectIsNew || globalConfig.IsRecFolderNull
					|| string.IsNullOrWhiteSpace(globalConfig.RecFolder))
				{
					globalConfig.RecFolder = recordingFolder;
				}
				else
				{
					// Only an existing path whose root ends in "\" is kept; a rooted Windows path
					// such as "D:\rec" has root "D:\", which passes this test. Any other path is
					// replaced with the client's recording folder.
					if (!Path.GetPathRoot(globalConfig.RecFolder).EndsWith("\\", StringComparison.OrdinalIgnoreCase))
					{
						globalConfig.RecFolder = recordingFolder;
					}
				}

				this.LogMessage(TraceEventType.Verbose, "Set RecFolder = {0}", globalConfig.RecFolder);
			}

			// These flags are set only on a new entry or when they are null, so recording stays as
			// configured on a rerun.
			if (configObjectIsNew || globalConfig.IsRecDirectionsNull)
			{
				globalConfig.RecDirections = SRecDirection.PbxRecRec;
				this.LogMessage(TraceEventType.Verbose, "Set RecDirections = {0}", globalConfig.RecDirections);
			}

			if (configObjectIsNew || globalConfig.IsRecAllNull)
			{
				// don't record all records
				globalConfig.RecAll = false;
				this.LogMessage(TraceEventType.Verbose, "Set RecAll = {0}", globalConfig.RecAll);
			}

			if (configObjectIsNew || globalConfig.IsRecEnabledNull)
			{
				// disable recording
				globalConfig.RecEnabled = false;
				this.LogMessage(TraceEventType.Verbose, "Set RecEnabled = {0}", globalConfig.RecEnabled);
			}

			if (configObjectIsNew || globalConfig.IsDefaultConversationRecordingPathNull
				|| string.IsNullOrWhiteSpace(globalConfig.DefaultConversationRecordingPath))
			{
				// default path
				globalConfig.DefaultConversationRecordingPath =
					Resources.DefaultRecordingFolder.Replace("%1", Resources.ManufacturerName);
				this.LogMessage(
					TraceEventType.Verbose,
					"Set DefaultConversationRecordingPath = {0}",
					globalConfig.DefaultConversationRecordingPath);
			}

			if (configObjectIsNew || globalConfig.IsRecCodecNull)
			{
				// default codec: we use MP3
				globalConfig.RecCodec = RecordingCodec.MP3;
			}
		}

		/// <summary>
		/// Fills the currency, unit value and LCR flag from parameters, but only where the entry
		/// lacks them.
		/// </summary>
		private void SetGlobalISDNChargesParameter(GlobalConfigEntry globalConfig, bool configObjectIsNew)
		{
			if (configObjectIsNew || globalConfig.IsChargingUnitCurrencyNull
				|| string.IsNullOrWhiteSpace(globalConfig.ChargingUnitCurrency))
			{
				// default currency for info/advice charges
				globalConfig.ChargingUnitCurrency = (string)this.Parameters["DefaultChargingUnitCurrency"];
				this.LogMessage(
					TraceEventType.Verbose,
					"Set DefaultChargingUnitCurrency = {0}",
					globalConfig.ChargingUnitCurrency);
			}

			if (configObjectIsNew || globalConfig.IsChargingUnitValueNull)
			{
				// default value for info/advice charges
				NumberFormatInfo numberFormat = new NumberFormatInfo();
				numberFormat.NumberDecimalSeparator = ".";
				numberFormat.NumberGroupSeparator = ",";
				globalConfig.ChargingUnitValue = (float)Convert.ToDouble((string)this.Parameters["DefaultChargingUnitValue"], numberFormat);
				this.LogMessage(
					TraceEventType.Verbose,
					"Set ChargingUnitValue = {0}",
					globalConfig.ChargingUnitValue);
			}

			if (configObjectIsNew || globalConfig.IsLCREnabledNull)
			{
				// deactivate LCR by default; activate it only if its available, and if the country=germany
				globalConfig.LCREnabled = UtilityMethods.IsFeatureInstalled("LeastCostRouting")
					&& string.Compare((string)this.Parameters["LocationCountryCode"], "49", StringComparison.OrdinalIgnoreCase) == 0;
			}
		}

		/// <summary>
		/// Fills the file and volume defaults, then reduces any stored path to its bare file name.
		/// </summary>
		private void SetGlobalHoldMusicParameter(GlobalConfigEntry globalConfig, bool configObjectIsNew)
		{
			// default holdmusic file
			string defaultHoldMusicFile = (string)this.Parameters["DefaultHoldmusicFile"];
			if (configObjectIsNew || globalConfig.IsHoldMusicFileNull || string.IsNullOrWhiteSpace(globalConfig.HoldMusicFile))
			{
				globalConfig.HoldMusicFile = defaultHoldMusicFile;
				this.LogMessage(TraceEventType.Verbose, "Set DefaultHoldmusicFile = {0}", defaultHoldMusicFile);
			}

			// default holdmusic volume
			if (configObjectIsNew || globalConfig.IsHoldmusicVolumeNull)
			{
				globalConfig.HoldmusicVolume = 100;
				this.LogMessage(TraceEventType.Verbose, "Set HoldmusicVolume = 100");
			}

			// Only the filename of the holdmusic wav file is stored
			if (configObjectIsNew || (globalConfig.HoldMusicFile.LastIndexOf('\\') >= 0))
			{
				String shortHMFilename = globalConfig.HoldMusicFile.Substring(globalConfig.HoldMusicFile.LastIndexOf('\\') + 1);
				this.LogMessage(TraceEventType.Information, "Hold music path changed to: '{0}'", shortHMFilename);
				globalConfig.HoldMusicFile = shortHMFilename;
			}
		}

		/// <summary>
		/// Despite its name, CDRFileFolder receives a full file path, such as
		/// &lt;CommonApplicationData&gt;\&lt;manufacturer&gt;\CDRs\&lt;default file name&gt; in a
		/// container. Outside a container the \CDRs part is absent and no folder is created here.
		/// </summary>
		private void SetGlobalCDRParameter(GlobalConfigEntry globalConfig, bool newEntry)
		{
			if (newEntry || globalConfig.IsCDRFileFolderNull || string.IsNullOrWhiteSpace(globalConfig.CDRFileFolder))
			{
				StringBuilder cdrLogPath = new StringBuilder();
				cdrLogPath.AppendFormat("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.ManufacturerName);

                if (this.IsContainerInstallation)
                {
                    // special cdr directory which is not watched by the ITSP-WCF
                    cdrLogPath.Append("\\CDRs");
                    if (!Directory.Exists(cdrLogPath.ToString()))
                    {
                        Directory.CreateDirectory(cdrLogPath.ToString());
                        this.LogMessage(TraceEventType.Information, "Running inside container -> special CDR directory created: {0}", cdrLogPath.ToString());
                    }
                }

                cdrLogPath.AppendFormat("\\{0}", Resources.DefaultCDRFileName);
				globalConfig.CDRFileFolder = cdrLogPath.ToString();
				this.LogMessage(TraceEventType.Information, "CDR file path: {0}", globalConfig.CDRFileFolder);
			}

			if (newEntry || globalConfig.IsLogCDRModeNull)
			{
				// No logging
				globalConfig.LogCDRMode = SLogCDRMode.LogNothing;
			}

			if (newEntry || globalConfig.IsHiddenCDRNumberDigitsNull)
			{
				globalConfig.HiddenCDRNumberDigits = 0;
			}

			// In power-cloud mode this runs on every pass, not just for new entries. Any mode
			// other than LogNatIntExt, including one set by an admin, is reset to LogNothing.
			if (this.IsPowerCloudMode && globalConfig.LogCDRMode != SLogCDRMode.LogNatIntExt)
			{
				globalConfig.LogCDRMode = SLogCDRMode.LogNothing;
			}
		}

		/// <summary>
		/// SMTP credentials are taken only when a user parameter is present. UseSMTPAuthentication
		/// follows whether that user is non-empty, and without a user the SMTPUser and password
		/// fields stay unset.
		/// </summary>
		private void SetGlobalVoicemailParameter(GlobalConfigEntry globalConfig, bool newEntry)
		{
			var smtpUser = string.Empty;
			var smtpPassword = string.Empty;
			if (this.IsParameterPresent("SMTPServerAuthenticationUser"))
			{
				smtpUser = (string)this.Parameters["SMTPServerAuthenticationUser"];
				smtpPassword = (string)this.Parameters["SMTPServerAuthenticationPassword"];
			}

			if (newEntry || globalConfig.IsMailServerNull)
			{
				globalConfig.MailServer = (string)this.Parameters["SMTPServerName"];
				this.LogMessage(TraceEventType.Information, "Set voicemail server={0}", globalConfig.MailServer);
			}

			if (newEntry || globalConfig.IsVoiceMailSenderAddressNull)
			{
				globalConfig.VoiceMailSenderAddress = (string)this.Parameters["SMTPServerFromAddress"];
				this.LogMessage(TraceEventType.Information, "Set voicemail: Sender={0}", globalConfig.VoiceMailSenderAddress);

			}

			if (newEntry || globalConfig.IsSmtpWithTlsNull)
			{
				globalConfig.SmtpWithTls = false;
			}

			if (newEntry || globalConfig.IsSmtpPortNull || globalConfig.SmtpPort == 0)
			{
				// A fresh SmtpClient's Port is 25 unless the application config sets a different
				// default. A stored port of 0 is treated the same as a missing one.
				globalConfig.SmtpPort = new SmtpClient().Port;
			}

			if (newEntry || globalConfig.IsUseSMTPAuthenticationNull)
			{
				globalConfig.UseSMTPAuthentication = !string.IsNullOrEmpty(smtpUser);
			}

			if (newEntry || globalConfig.IsSMTPUserNull)
			{
				if (!string.IsNullOrEmpty(smtpUser))
				{
					globalConfig.SMTPUser = smtpUser;
					this.LogMessage(TraceEventType.Information, "Set voicemail: SMTPUser={0}", smtpUser);
				}
			}

			if (newEntry || globalConfig.IsSMTPPasswordNull)
			{
				if (!string.IsNullOrEmpty(smtpUser))
				{
					globalConfig.SMTPPasswordDecrypted = smtpPassword;
					// Only a mask of the password's length is logged; the clear value goes to
					// SMTPPasswordDecrypted.
					this.LogMessage(TraceEventType.Information, "Set voicemail: SMTPPassword={0}", new string('*', smtpPassword.Length));
				}
			}

			if (newEntry || globalConfig.IsVoicemailRetrievalDefaultSSLNull)
			{
				globalConfig.VoicemailRetrievalDefaultSSL = false;
			}

			// The choice of greeting depends on MailServer, which was filled from SMTPServerName
			// above for a new entry; an empty server selects the no-recording greeting.
			if (newEntry || globalConfig.IsDefaultVoiceMailFileNull)
			{
				// if SMTP was configured in the setup: Store the default voicemail greeting coming with SmartFlow
				if (string.IsNullOrEmpty(globalConfig.MailServer))
				{
					globalConfig.DefaultVoiceMailFile = Resources.DefaultVoicemailFileNoRecording;
				}
				else
				{
					globalConfig.DefaultVoiceMailFile = Resources.DefaultVoicemailFile;
				}
			}
		}

		/// <summary>
		/// The SIP realm starts as the machine name and is replaced by the computer's directory
		/// domain name when one is found. The three caught exception types each leave the machine
		/// name in place.
		/// </summary>
		private void SetGlobalSIPParameter(GlobalConfigEntry globalConfig, bool newEntry)
		{
			if (newEntry || globalConfig.IsDefaultSIPRealmNull)
			{
				var sipRealm = Environment.MachineName;
				try
				{
					sipRealm = Domain.GetComputerDomain().Name;
				}
				catch (ActiveDirectoryObjectNotFoundException e)
				{
					this.LogException(TraceEventType.Information, e, "Computer domain not found");
				}
				catch (DirectoryServicesCOMException e)
				{
					this.LogException(TraceEventType.Information, e, "Computer domain not found");
				}
				catch (AuthenticationException e)
				{
					this.LogException(TraceEventType.Information, e, "Computer domain not found");
				}

				globalConfig.DefaultSIPRealm = sipRealm;
				this.LogMessage(TraceEventType.Information, "Set SIP realm to: '{0}'", globalConfig.DefaultSIPRealm);
			}

			if (newEntry || globalConfig.IsSIPAuthModeNull)
			{
				globalConfig.SIPAuthMode = SWConfigDataClientLib.Proxies.GlobalConfig.SIPAuthMode.AuthPasswordDigestUserCredentials;
			}

			if (newEntry || globalConfig.IsStunServerNull)
			{
				globalConfig.StunServer = string.Empty;
			}

			if (newEntry || globalConfig.IsStunServerPortNull)
			{
				// This is the usual STUN port; it is set independently of StunServer, which is
				// left empty.
				globalConfig.StunServerPort = 3478;
			}
		}

		/// <summary>
		/// Each default profile is an ordered list of called-party prefixes with deny flags, such
		/// as "+" denied followed by "+[cc]" allowed. Every profile is created at most once and is
		/// identified through an ID stored under Setup/AccessProfile/&lt;GlobalConfigName&gt;.
		/// </summary>
		private void WriteDefaultRightsProfiles(LibManager libManager)
		{
			var defaultProfiles = new[]
			{
				new
				{
					Name = SResourceManager.Localize(SStringResources.AccessProfileNoCallsName),
					Description = SResourceManager.Localize(SStringResources.AccessProfileNoCallsDescription),
					GlobalConfigName = "NoCallsId",
					Access = new[] { new { CalledParty = string.Empty, Deny = true } }
				},
				new
				{
					Name = SResourceManager.Localize(SStringResources.AccessProfileInternalCallsName),
					Description = SResourceManager.Localize(SStringResources.AccessProfileInternalCallsDescription),
					GlobalConfigName = "InternalCallsId",
					Access = new[]
					{
						new { CalledParty = "+", Deny = true },
						new { CalledParty = string.Empty, Deny = false }
					}
				},
				new
				{
					Name = SResourceManager.Localize(SStringResources.AccessProfileLocalCallsName),
					Description = SResourceManager.Localize(SStringResources.AccessProfileLocalCallsDescription),
					GlobalConfigName = "LocalCallsId",
					Access = new[]
					{
						new { CalledParty = "+", Deny = true },
						new { CalledParty = "+[cc][ac]", Deny = false },
						new { CalledParty = string.Empty, Deny = false }
					}
				},
				new
				{
					Name = SResourceManager.Localize(SStringResources.AccessProfileNationalCallsName),
					Description = SResourceManager.Localize(SStringResources.AccessProfileNationalCallsDescription),
					GlobalConfigName = "NationalCallsId",
					Access = new[]
					{
						new { CalledParty = "+", Deny = true },
						new { CalledParty = "+[cc]", Deny = false },
						new { CalledParty = string.Empty, Deny = false }
					}
				},
				new
				{
					Name = SResourceManager.Localize(SStringResources.AccessProfileEuropeCallsName),
					Description = SResourceManager.Localize(SStringResources.AccessProfileEuropeCallsDescription),
					GlobalConfigName = "EuropeCallsId",
					Access = new[]
					{
						new { CalledParty = "+", Deny = true },
						new { CalledParty = "+3", Deny = false },
						new { CalledParty = "+4", Deny = false },
						new { CalledParty = string.Empty, Deny = false }
					}
				},
				new
				{
					Name = SResourceManager.Localize(SStringResources.AccessProfileAllCallsName),
					Description = SResourceManager.Localize(SStringResources.AccessProfileAllCallsDescription),
					GlobalConfigName = "AllCallsId",
					Access = new[] { new { CalledParty = string.Empty, Deny = false } }
				}
			};

			try
			{
				GlobalConfigItems configItems = libManager.GetGlobalConfigItems();
				this.LogMessage(TraceEventType.Verbose, "Read all access profiles");
				AccessProfileEnum profileEnum = libManager.GetAccessProfileEnum();
				// All profiles are loaded once; the loop below rewinds this shared enumeration
				// with Reset before each name search.
				profileEnum.ExecuteAllFilter(new OrderByList());

				foreach (var profile in defaultProfiles)
				{
					try
					{
						// -1 is the "not stored" default, so any stored ID of 0 or more means the
						// profile was already handled on an earlier run.
						int profileId = configItems.ReadGlobalConfigIntItem(SetupGlobalConfigSectionName, "AccessProfile", profile.GlobalConfigName, -1);
						if (profileId >= 0)
						{
							continue;
						}

						profileEnum.Reset();
						while (profileEnum.MoveNext())
						{
							// A profile matched by name, ignoring case, is reused and not
							// recreated; its ID is not written to the Setup section on this path.
							if (string.Compare(profileEnum.GetCurrentObject().Name, profile.Name, StringComparison.OrdinalIgnoreCase) == 0)
							{
								this.LogMessage(TraceEventType.Information, "Profile {0} already exists, but ID is not stored in the setup global config table", profile.GlobalConfigName);
								profileId = profileEnum.GetCurrentObject().ProfileID;
								break;
							}
						}

						if (profileId >= 0)
						{
							continue;
						}

						this.LogMessage(TraceEventType.Information, "Create new access profile {0} with name='{1}'", profile.GlobalConfigName, profile.Name);
						AccessProfileEntry profileEntry = new AccessProfileEntry();
						profileEntry.Name = profile.Name;
						profileEntry.Description = profile.Description;
						foreach (var access in profile.Access)
						{
							AccessProfileItemEntry itemEntry = new AccessProfileItemEntry();
							itemEntry.CalledParty = access.CalledParty;
							itemEntry.Deny = access.Deny;
							profileEntry.AccessProfileItemEntryCollection.Add(itemEntry);
						}

						profileEnum.PrimaryCollection.Add(profileEntry);
						// Update persists the new profile, which is what gives profileEntry a
						// ProfileID that can then be stored.
						profileEnum.Update();
						profileId = profileEntry.ProfileID;
						this.LogMessage(TraceEventType.Information, "Profile {0} created (ID={1})", profile.GlobalConfigName, profileId);

						this.LogMessage(TraceEventType.Verbose, "Store profile ID {0} in the global config table", profileId);
						configItems.WriteGlobalConfigItem(SetupGlobalConfigSectionName, "AccessProfile", profile.GlobalConfigName, profileId);
					}
					catch (SBaseException)
					{
						this.LogMessage(TraceEventType.Information, "Calling rights profile not found: '{0}'", profile.Name);
					}
				}

				// Only an unset default (0) is replaced with the AllCallsId profile; if that ID
				// was never stored, the fallback is also 0.
				if (configItems.DefaultCallAccessProfileID == 0)
				{
					int allCallsProfileId = configItems.ReadGlobalConfigIntItem(SetupGlobalConfigSectionName, "AccessProfile", "AllCallsId", 0);
					this.LogMessage(TraceEventType.Information, "Set the default call access profile (ID={0})", allCallsProfileId);
					configItems.DefaultCallAccessProfileID = allCallsProfileId;
				}
			}
			catch (SBaseException e)
			{
				this.LogException(TraceEventType.Error, e, "Rights profiles configuration failed");
			}
		}

		/// <summary>
		/// Writes the portal URI only when the parameter is present and non-empty; otherwise any
		/// existing value is left untouched.
		/// </summary>
		private void SetGlobalConfigItemsPortalUri(LibManager libManager)
		{
			if (!this.IsParameterPresent("UCPortalUri", true))
			{
				return;
			}

			string portalUri = (string)this.Parameters["UCPortalUri"];
			if (string.IsNullOrEmpty(portalUri))
			{
				return;
			}

			GlobalConfigItems configItems = libManager.GetGlobalConfigItems();
			this.LogMessage(TraceEventType.Information, "Set PortalUri :'" + portalUri + "'");
			configItems.WriteGlobalConfigItem("CDS", "GlobalConfig", "UCPortalUri", portalUri);
		}

		/// <summary>
		/// Picks one of two calendar-access ProgIDs: the first when its MSI component is installed
		/// locally, the second otherwise. The choice is written to the service's options registry
		/// key, and nothing is written when that key cannot be opened.
		/// </summary>
		private void SetExchangeAccessComComponent()
		{
			string progId;
			if (NativeMethods.MsiLocateComponent("{C7F75605-B887-42C4-B5FE-30CBFCA9F9A1}").State == NativeMethods.InstallState.Local)
			{
				progId = "ExchangeServerAccess.ESAComponent";
				this.LogMessage(TraceEventType.Information, "Use access for Exchange Server 2003 (and older versions)");
			}
			else
			{
				progId = "EWSAccess.ExchangeServerAccess";
				this.LogMessage(TraceEventType.Information, "Use access for Exchange Server 2007 (and newer versions)");
			}

			RegistryKey optionsKey = UtilityMethods.OpenOEMServiceOptionsKey("IpPbxSrv");
			if (optionsKey != null)
			{
				this.LogMessage(TraceEventType.Verbose, "Set CalendarAccessComponentProgID to: {0}", progId);
				optionsKey.SetValue("CalendarAccessComponentProgID", progId, RegistryValueKind.String);
				optionsKey.Close();
			}
		}

		/// <summary>
		/// Sends a mail from the configured from-address to that same address, adding credentials
		/// only when a user is given. Returns false only on SmtpException; any other exception
		/// leaves the method.
		/// </summary>
		internal bool SendTestEMail()
		{
			try
			{
				var smtpUser = string.Empty;
				var smtpPassword = string.Empty;
				if (this.IsParameterPresent("SMTPServerAuthenticationUser"))
				{
					smtpUser = (string)this.Parameters["SMTPServerAuthenticationUser"];
					smtpPassword = (string)this.Parameters["SMTPServerAuthenticationPassword"];
				}

				using (SmtpClient smtpClient = new SmtpClient((string)this.Parameters["SMTPServerName"]))
				{
					string fromAddress = (string)this.Parameters["SMTPServerFromAddress"];
					string subject = Resources.SMTPTestEMailSubject;
					string body = Resources.SMTPTestEMailBody;
					this.LogMessage(
						TraceEventType.Information,
						"Send test mail SMTP server='{0}', From='{1}', To='{2}', Subject='{3}' ",
						(string)this.Parameters["SMTPServerName"],
						fromAddress,
						fromAddress,
						subject);

					if (!string.IsNullOrEmpty(smtpUser))
					{
						this.LogMessage(TraceEventType.Information, "Send test mail using SMTP AUTH Username='{0}', Password='{1}' ", smtpUser, new string('*', smtpPassword.Length));
						smtpClient.Credentials = new NetworkCredential(smtpUser, smtpPassword);
					}

					smtpClient.Send(fromAddress, fromAddress, subject, body);
				}

				return true;
			}
			catch (SmtpException e)
			{
				this.LogException(TraceEventType.Warning, e, "Sending test mail failed.");
			}

			return false;
		}

		/// <summary>
		/// Runs only in power-cloud mode and opens its own LibManager connection. The 55-second
		/// timeout becomes 55000 ms, and every exception is logged rather than rethrown.
		/// </summary>
		private void UpdateDcfFirmwareInfosFromFis()
		{
			if (!this.IsPowerCloudMode)
			{
				this.LogMessage(TraceEventType.Information, "UpdateDcfFirmwareInfosFromFis skipped");
				return;
			}

			try
			{
				DcfFacade dcfFacade = UtilityMethods.GetDefaultLibManager((string)this.Parameters["IpPbxServerName"], "", "").GetDcfFacade();
				dcfFacade.Timeout = (int)TimeSpan.FromSeconds(55).TotalMilliseconds;
				bool updated = dcfFacade.UpdateDcfFirmwareInfosFromFis();
				this.LogMessage(TraceEventType.Information, string.Format("UpdateDcfFirmwareInfosFromFis: {0}", updated));
			}
			catch (Exception e)
			{
				this.LogException(TraceEventType.Error, e, "Cannot update dcf firmware information from FIS.");
			}
		}
	}
}
