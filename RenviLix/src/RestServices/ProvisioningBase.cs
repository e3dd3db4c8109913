/*
 * Builds the configuration a phone receives when it asks for its provisioning file. The protected
 * Set* methods each fill one part of a DeviceConfiguration: provisioning login, certificates,
 * firmware, LDAP phonebook, call journal and hot-desking URLs, language and time, SIP accounts and
 * function keys. GetFileStream then renders that configuration through the device's builder from a
 * stored template. Every method reads the shared deviceContext (MAC address, device type,
 * firmware, template, builder). SIP accounts are either generated, cached by MAC address and
 * stored as a hash, or reused from that cache. Function keys are stored per MAC address and given
 * an initial layout the first time they are needed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Timers;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using Location = IpPbx.Configuration.Controller.Model.Location;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.DCF.Provisioning.Model;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ClientUserData;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Win32;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices;
using RenviLix.WebServices.WCFUtils;
using WCFUtils = RenviLix.WebServices.WCFUtils;
using SystemPhonesProvisioning = RenviLix.Server.SystemPhones.Provisioning;
using UserInfo = IpPbx.Configuration.Model.Info.UserInfo;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.Security;
using Xceed.Compression;

namespace RenviLix.RestServices
{
    public abstract partial class ProvisioningBase
    {
        /// <summary>
        /// Trace source shared by every method, tagged with the device configuration file service
        /// module.
        /// </summary>
        private static readonly STraceInfo ClassTrace =
            new STraceInfo(TraceModules.DEVICE_CONFIGURATION_FILE_SERVICE, typeof(ProvisioningBase));

        /// <summary>
        /// The requesting phone: its MAC address, device type, firmware version, template file name
        /// and builder. Most methods read it, usually keyed by the MAC address.
        /// </summary>
        protected DeviceContext deviceContext;
        /// <summary>
        /// The authenticated caller. It is read only when GetRequestedUserDcfDevice checks that the
        /// caller owns the device.
        /// </summary>
        protected SDcfPrincipal dcfPrincipal;

        /// <summary>
        /// Both values are stored without checks, so a null deviceContext fails only later, at the
        /// first MacAddress or DeviceTypeId access.
        /// </summary>
        protected ProvisioningBase(DeviceContext deviceContext, SDcfPrincipal dcfPrincipal)
        {
            this.deviceContext = deviceContext;
            this.dcfPrincipal = dcfPrincipal;
        }

        /// <summary>
        /// The phone logs in to the provisioning URL with its MAC address as the user name and the
        /// device PIN as the password.
        /// </summary>
        protected void SetProvisioningConfiguration(DeviceConfiguration deviceConfiguration,
            UserDcfDevice userDcfDevice,
            string provisioningUri)
        {
            ClassTrace.TraceVerbose(nameof(SetProvisioningConfiguration), "()", string.Empty);

            deviceConfiguration.AutoProvisioning.ProvisioningUrl = provisioningUri;
            // Colons are stripped, so "00:11:22:33:44:55" becomes "001122334455". The same form is
            // used for the SIP user name and inside the journal and hot-desking URLs, so all of
            // these must change together.
            deviceConfiguration.AutoProvisioning.Username = deviceContext.MacAddress.Replace(":", "");
            deviceConfiguration.AutoProvisioning.Password = userDcfDevice.Pin;
        }

        /// <summary>
        /// Fills both TLS thumbprints: the client one from the user's certificate and the server
        /// one from the remote connector adapter. Both values are copied as returned.
        /// </summary>
        protected void SetCertificateThumbprints(DeviceConfiguration deviceConfig, int userId)
        {
            ClassTrace.TraceVerbose(nameof(SetCertificateThumbprints), "()", string.Empty);

            UserDataAdapter userDataAdapter = new UserDataAdapter();
            RemoteConnectorDataAdapter remoteConnectorDataAdapter = new RemoteConnectorDataAdapter();
            deviceConfig.SipTlsClientCertificateThumbprint = userDataAdapter.GetUserCertificateThumbprint(userId);
            deviceConfig.SipTlsServerCertificateThumbprint = remoteConnectorDataAdapter.GetServerTumbprint();
        }

        /// <summary>
        /// If a stored firmware record exists for the device type, its URL and target version are
        /// used, and only while updates are enabled for it. Without a record, the vendor package's
        /// default URL is used and a new record with updates enabled and auto-sync off is stored,
        /// so later requests take the first branch.
        /// </summary>
        protected void SetFirmwareConfiguration(DeviceConfiguration deviceConfig, UserDcfDevice userDcfDevice)
        {
            ClassTrace.TraceVerbose(nameof(SetFirmwareConfiguration), "()", string.Empty);

            DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
            // If several stored records match the device type, the first one returned wins.
            FirmwareDcf firmwareDcf =
                dcfDataAdapter.GetFirmwareDcfs().FirstOrDefault(x => x.DeviceTypeId == deviceContext.DeviceTypeId);

            if (firmwareDcf != null)
            {
                if (firmwareDcf.UpdateEnabled)
                {
                    deviceConfig.DeviceFirmwareDownloadUrl = firmwareDcf.FwUrl;
                    deviceConfig.DeviceTargetFirmwareVersion = firmwareDcf.FwVersion;
                }
            }
            else
            {
                VendorDeviceInfo vendorDeviceInfo = SystemPhonesProvisioning
                    .GetAllGenericVendorDeviceInfos()
                    .FirstOrDefault(x => x.DeviceClass == DeviceClass.Phone &&
                                         x.DeviceTypeId == deviceContext.DeviceTypeId);

                // A device type that is neither stored nor a phone in the vendor package gets no
                // firmware settings at all.
                if (vendorDeviceInfo == null) return;

                // Only the URL is set on this path. The target version reaches the phone only once
                // the record added below is read on a later request.
                deviceConfig.DeviceFirmwareDownloadUrl = vendorDeviceInfo.DefaultFirmwareUrl;

                // Failure to store the record is only traced, so provisioning still continues with
                // the default URL.
                try
                {
                    FirmwareDcf firmwareDcfToAdd = new FirmwareDcf
                    {
                        VendorId = vendorDeviceInfo.VendorName,
                        DeviceTypeId = vendorDeviceInfo.DeviceTypeId,
                        FwUrl = vendorDeviceInfo.DefaultFirmwareUrl,
                        FwVersion = vendorDeviceInfo.DefaultFirmwareVersion,
                        UpdateEnabled = true,
                        AutoSyncEnabled = false,
                        LastSync = null
                    };

                    dcfDataAdapter.AddFirmwareDcf(new List<FirmwareDcf> { firmwareDcfToAdd });
                    // The change manager is told about the new record only after AddFirmwareDcf
                    // returned without throwing.
                    ChangeManager.NotifyDcfFirmwareChanged(firmwareDcfToAdd, false, true);
                }
                catch (Exception addFWEx)
                {
                    ClassTrace.TraceWarning($"Add firmware information for device type {vendorDeviceInfo.DeviceTypeId} failed with: {addFWEx.Message}");
                }
            }
        }

        /// <summary>
        /// The phonebook is served by this server, so its address is the server's own IP. The
        /// reader's DN, the password and the global phonebook DN and port come from the LDAP cache
        /// singleton.
        /// </summary>
        protected void SetLdapConfiguration(DeviceConfiguration deviceConfig)
        {
            ClassTrace.TraceVerbose(nameof(SetLdapConfiguration), "()", string.Empty);

            LdapConfigurationCache cache = LdapConfigurationCache.Instance;
            // Without a reader password the phone could not bind, so LdapConfiguration is left
            // untouched rather than filled partly.
            if (string.IsNullOrEmpty(cache.LdapReaderPassword))
            {
                ClassTrace.TraceError(nameof(SetLdapConfiguration), "LdapReaderPassword is not set -> skip Ldap configuration");
                return;
            }

            deviceConfig.LdapConfiguration.LdapServerAddress = GetOwnIpAddress();
            deviceConfig.LdapConfiguration.LdapLabel = SResourceManager.Localize(SStringResources.CompanyPhonebook);
            deviceConfig.LdapConfiguration.LdapBaseDn = cache.LdapGlobalPhonebookDistinguishedName;
            deviceConfig.LdapConfiguration.LdapPort = cache.LdapGlobalPhonebookPort;
            deviceConfig.LdapConfiguration.LdapUsername = cache.LdapReaderDistinguishedName;
            deviceConfig.LdapConfiguration.LdapPassword = cache.LdapReaderPassword;
        }

        /// <summary>
        /// The URLs are formed by plain concatenation, so provisioningUrl must already end with a
        /// separator. With base "P/" and MAC "001122334455", GetUrl is "P/001122334455/calls" and
        /// PutEntryViewedUrl is "P/001122334455/call/{velvodexEntryId}/viewed".
        /// </summary>
        protected void SetCallJournalConfiguration(DeviceConfiguration deviceConfig, string provisioningUrl)
        {
            ClassTrace.TraceVerbose(nameof(SetCallJournalConfiguration), "()", string.Empty);

            string macAddress = deviceContext.MacAddress.Replace(":", "");

            // Reading and deleting the whole journal share the same URL.
            deviceConfig.CallJournalConfiguration.GetUrl = provisioningUrl + macAddress + "/calls";
            deviceConfig.CallJournalConfiguration.DeleteUrl = provisioningUrl + macAddress + "/calls";
            // The braces token is kept literally in the URL. The same string is set as
            // EntryIdPlaceholder below, so the two must stay identical.
            deviceConfig.CallJournalConfiguration.DeleteEntryUrl = provisioningUrl + macAddress + "/call/{velvodexEntryId}";
            deviceConfig.CallJournalConfiguration.PutEntryViewedUrl =
                provisioningUrl + macAddress + "/call/{velvodexEntryId}/viewed";
            deviceConfig.CallJournalConfiguration.EntryIdPlaceholder = "{velvodexEntryId}";
        }
        /// <summary>
        /// Unlike the journal URLs, this one starts from the system-wide provisioning URL rather
        /// than a parameter.
        /// </summary>
        protected void SetHotdeskingConfiguration(DeviceConfiguration deviceConfig)
        {
            ClassTrace.TraceVerbose("SetHotDeskingConfiguration", "()", string.Empty);

            string provisioningUrl = SystemPhonesProvisioning.GetProvisioningUrl();
            string macAddress = deviceContext.MacAddress.Replace(":", "");

            // The string Replace is case-sensitive and replaces every occurrence. If
            // "deviceprovisioning" is not in the URL, the logon and logoff URLs both end up as the
            // provisioning URL plus the MAC address.
            string getLogoffUrl = provisioningUrl.Replace("deviceprovisioning", "devicelogoff");
            deviceConfig.HotdeskingConfiguration.GetLogoffUrl = getLogoffUrl + macAddress;

            string getLogonUrl = provisioningUrl.Replace("deviceprovisioning", "devicelogon");
            deviceConfig.HotdeskingConfiguration.GetLogonUrl = getLogonUrl + macAddress;
        }

        /// <summary>
        /// Language comes from the resource manager's culture and Region from the server's current
        /// region. The SNTP server comes from global configuration, and time zone plus daylight
        /// saving data come from the user's location.
        /// </summary>
        protected void SetLanguageAndCultureConfiguration(DeviceConfiguration deviceConfiguration, int locationId)
        {
            ClassTrace.TraceVerbose(nameof(SetLanguageAndCultureConfiguration), "()", string.Empty);

            // A fresh CultureInfo built from the name gives ConvertFromCultureInfo a culture that
            // compares equal to those it creates.
            CultureInfo cultureInfo = new CultureInfo(SResourceManager.Culture().Name);
            deviceConfiguration.Language = ConvertFromCultureInfo(cultureInfo);

            deviceConfiguration.Region = RegionInfo.CurrentRegion;

            DMGlobalConfig globalConfig = new DMGlobalConfig();
            // "pool.ntp.org" is only the default passed to the global config read. The (string)
            // cast throws if the stored item has another type.
            deviceConfiguration.SntpServer = (string)globalConfig.ReadGlobalConfigItem("DCF", "System", "SNTP", "pool.ntp.org", true);

            Location location = new LocationDataAdapter().GetLocation(locationId);

            try
            {
                // FindSystemTimeZoneById throws for an unknown, invalid or null ID. All of these
                // fall back to the server's local zone.
                deviceConfiguration.TimeZone = TimeZoneInfo.FindSystemTimeZoneById(location.SystemTimeZoneID);
            }
            catch (Exception timezoneEx)
            {
                deviceConfiguration.TimeZone = TimeZoneInfo.Local; // Fallback
                ClassTrace.TraceError("SetLanguageConfiguration", "Timezone on location is invalid: {0}", location.SystemTimeZoneID);
                ClassTrace.TraceException(timezoneEx, true);
            }

            // The daylight saving fields are copied from the location as stored, even when the
            // time zone fell back to the local one.
            deviceConfiguration.DlstStart = location.BeginDayLightSavingTime;
            deviceConfiguration.DlstEnd = location.EndDayLightSavingTime;
            deviceConfiguration.DlstOffset = location.DayLightSavingTimeDelta;
        }

        /// <summary>
        /// The password is stored DES-encrypted as bytes. An empty array gives an empty password
        /// instead of calling decrypt.
        /// </summary>
        protected void SetLocalWebAccessSettings(DeviceConfiguration deviceConfiguration)
        {
            var localWebAccessCredentials = (byte[])new DMGlobalConfig().ReadGlobalConfigItem("DCF", "System",
                "LocalWebAccessPassword", "", true);

            Func<byte[], string> fct = x => new SCrypt().DecryptDES(x);

            deviceConfiguration.LocalWebAccessPassword = localWebAccessCredentials.Any()
                ? fct.Invoke(localWebAccessCredentials)
                : string.Empty;
        }

        /// <summary>
        /// Only these five exact cultures are recognised. Any other culture, including "de-AT" or
        /// "en-US", gives English, the same result as "en-GB".
        /// </summary>
        private ProvisioningLanguage ConvertFromCultureInfo(CultureInfo cultureInfo)
        {
            if (cultureInfo.Equals(new CultureInfo("en-GB")))
                return ProvisioningLanguage.English;
            if (cultureInfo.Equals(new CultureInfo("de-DE")))
                return ProvisioningLanguage.German;
            if (cultureInfo.Equals(new CultureInfo("nl-NL")))
                return ProvisioningLanguage.Dutch;
            if (cultureInfo.Equals(new CultureInfo("fr-FR")))
                return ProvisioningLanguage.French;
            if (cultureInfo.Equals(new CultureInfo("it-IT")))
                return ProvisioningLanguage.Italian;
            return ProvisioningLanguage.English;
        }

        /// <summary>
        /// Reuses the SIP accounts cached for this device's MAC address, so no new password is
        /// generated. It returns false when there are no stored credentials or no cache entry,
        /// which tells the caller to create accounts instead.
        /// </summary>
        protected bool SetSipConfigurationFromCache(DeviceConfiguration deviceConfiguration,
            SipCredentials sipCredentialsFromDb, bool useAsSystemPhone, string transportMode)
        {
            ClassTrace.TraceVerbose(nameof(SetSipConfigurationFromCache), "()", string.Empty);

            if (sipCredentialsFromDb == null) return false;

            // The cache is keyed by the credentials' DeviceID, which CreateOrUpdateSipCredentials
            // sets to the MAC address.
            IEnumerable<SipConfiguration> sipConfigurationsFromCache
                = GetSipConfigurationFromCache(sipCredentialsFromDb.DeviceID);

            if (sipConfigurationsFromCache == null) return false;

            // The cached entries are changed in place: the system phone flag only on the uaCSTA
            // account, the transport mode on every account. Each one is then appended to the
            // configuration.
            foreach (var sipConfiguration in sipConfigurationsFromCache)
            {
                if (sipConfiguration.Type == SipConfigurationType.UaCsta)
                    sipConfiguration.UseAsSystemPhone = useAsSystemPhone;
                sipConfiguration.SipTransportMode = transportMode;
                deviceConfiguration.SipConfigurations.Add(sipConfiguration);
            }

            return true;
        }

        /// <summary>
        /// Shared guard for both key builders. It returns false, with a trace, when the device type
        /// is not a phone in the vendor package or has no programmable keys.
        /// </summary>
        private bool IsFunctionKeyConfigurationValid(VendorDeviceInfo phone)
        {
            ClassTrace.TraceVerbose(nameof(IsFunctionKeyConfigurationValid), "()");

            if (phone == null)
            {
                ClassTrace.TraceWarning(nameof(IsFunctionKeyConfigurationValid),
                    "No device with id $" + deviceContext.DeviceTypeId +
                    " found in vendor package -> Skip function key configuration");
                return false;
            }

            if (phone.ProgrammableKeysCount == 0)
            {
                ClassTrace.TraceInfo(nameof(IsFunctionKeyConfigurationValid),
                    "Function Keys not supported for phone with id " + phone.DeviceTypeId +
                    " -> Skip function key configuration");
                return false;
            }

            return true;
        }

        /// <summary>
        /// For pool users every key stored for this MAC address is sent as unused. No stored keys
        /// means no keys are added, because unlike SetFunctionKeyConfiguration this path never
        /// creates an initial layout.
        /// </summary>
        protected void SetPoolUserFunctionKeyConfiguration(DeviceConfiguration config)
        {
            ClassTrace.TraceVerbose(nameof(SetPoolUserFunctionKeyConfiguration), "()");

            VendorDeviceInfo phone = SystemPhonesProvisioning
                .GetAllGenericVendorDeviceInfos()
                .FirstOrDefault(x =>
                    x.DeviceClass == DeviceClass.Phone &&
                    x.DeviceTypeId == deviceContext.DeviceTypeId);

            if (!IsFunctionKeyConfigurationValid(phone)) return;

            foreach (var deviceKey in CreatePoolUserKeyConfiguration(phone))
            {
                config.KeyConfiguration.Add(deviceKey);
            }
        }

        /// <summary>
        /// The zero-key check repeats the guard, so the method also returns an empty list when
        /// called on its own.
        /// </summary>
        private List<DeviceKey> CreatePoolUserKeyConfiguration(VendorDeviceInfo phone)
        {
            List<DeviceKey> deviceKeys = new List<DeviceKey>();

            if (phone.ProgrammableKeysCount == 0)
            {
                ClassTrace.TraceInfo("Function Keys not supported for phone with id " + phone.DeviceTypeId + "-> Skip function key configuration");
                return deviceKeys;
            }

            DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
            var dcfDevicePhoneKeyConfigurations = dcfDataAdapter.GetDcfKeyConfiguration(deviceContext.MacAddress);

            foreach (var keyConfig in dcfDevicePhoneKeyConfigurations)
            {
                // Only the key positions are kept. Function None, no number and a localized "not
                // used" label blank out whatever the stored key held.
                deviceKeys.Add(new DeviceKey()
                {
                    KeyModule = keyConfig.KeyModule,
                    KeyIndex = keyConfig.KeyIndex,
                    Function = DeviceKeyFunction.None,
                    Label = SResourceManager.Localize(SStringResources.NotUsed),
                    DialNumber = null,
                    BlfNumber = false
                });
            }

            return deviceKeys;
        }

        /// <summary>
        /// Stored keys are read by MAC address. On the first connect there are none, so an initial
        /// layout is built, stored and read back. The keys are then localized and converted, with
        /// the server's IP used for directed pickup.
        /// </summary>
        protected void SetFunctionKeyConfiguration(DeviceConfiguration config, int userId)
        {
            ClassTrace.TraceVerbose(nameof(SetFunctionKeyConfiguration), "(), deviceTypeId=" + deviceContext.DeviceTypeId);

            VendorDeviceInfo phone = SystemPhonesProvisioning
                .GetAllGenericVendorDeviceInfos()
                .FirstOrDefault(x => x.DeviceClass == DeviceClass.Phone &&
                                     x.DeviceTypeId == deviceContext.DeviceTypeId);

            if (!IsFunctionKeyConfigurationValid(phone)) return;

            DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
            ICollection<DcfDevicePhoneKeyConfiguration> dcfDevicePhoneKeyConfigurations =
                dcfDataAdapter.GetDcfKeyConfiguration(deviceContext.MacAddress);

            if (!dcfDevicePhoneKeyConfigurations.Any())
            {
                List<UserDcfPhoneKey> userDcfPhoneKeys = CreateInitialKeyConfigration(userId, phone);
                // If storing fails, the method returns without adding any keys, and the next
                // request tries the initial layout again.
                if (!UpdateDcfDevicePhoneKeyConfiguration(userId, dcfDataAdapter, userDcfPhoneKeys))
                {
                    ClassTrace.TraceError(nameof(SetFunctionKeyConfiguration),
                        "Could not add dcf device phone key for device with mac address " +
                        deviceContext.MacAddress +
                        " to database");
                    return;
                }

                // The keys are read back so that conversion works on the stored form, which
                // carries DialNumber and InternalNumber, rather than on the UserDcfPhoneKey list.
                dcfDevicePhoneKeyConfigurations = dcfDataAdapter.GetDcfKeyConfiguration(deviceContext.MacAddress);
            }

            SystemPhonesProvisioning.LocalizeKeyConfig(dcfDevicePhoneKeyConfigurations);
            string ownIpAddress = GetOwnIpAddress();

            foreach (var keyConfig in dcfDevicePhoneKeyConfigurations)
            {
                var deviceKey = CreateDeviceKeyFromKeyConfig(keyConfig, ownIpAddress);
                config.KeyConfiguration.Add(deviceKey);
            }
        }

        /// <summary>
        /// Any exception from the adapter becomes false after tracing, so the caller handles both
        /// failure kinds the same way.
        /// </summary>
        private bool UpdateDcfDevicePhoneKeyConfiguration(int userId, DcfDataAdapter dcfDataAdapter,
            List<UserDcfPhoneKey> userDcfPhoneKeys)
        {
            try
            {
                return dcfDataAdapter.PutDcfDevicePhoneKeys(userId, deviceContext.MacAddress, userDcfPhoneKeys);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(nameof(UpdateDcfDevicePhoneKeyConfiguration), exception.Message);
                return false;
            }
        }

        /// <summary>
        /// For N programmable keys, keys 1 to min(N-1, max name keys) become speed dials for name
        /// keys 0 upwards, the rest up to N-1 stay empty, and key N is directed call pickup.
        /// Example: N=8 and 5 name keys give speed dials 1-5 (name keys 0-4), empty keys 6-7 and
        /// pickup on 8.
        /// </summary>
        private static List<UserDcfPhoneKey> CreateInitialKeyConfigration(int userId, VendorDeviceInfo phone)
        {
            List<UserDcfPhoneKey> userDcfPhoneKeys = new List<UserDcfPhoneKey>();

            int numberOfKeys = phone.ProgrammableKeysCount;
            if (numberOfKeys == 0)
            {
                ClassTrace.TraceInfo("Function Keys not supported for phone with id " + phone.DeviceTypeId +
                                     "-> Skip function key configuration");
                return userDcfPhoneKeys;
            }

            NameKeyList nameKeyList = new DMClientUserData().GetNameKeyList(userId, "default");

            // A missing name key list counts as zero name keys, so all keys except the last start
            // empty.
            int maxNameKeyCount = nameKeyList?.MaxNameKeyCount ?? 0;
            // N-1 keeps the last key free for pickup. With N=1 the loops below do nothing and only
            // the pickup key is created.
            int keyCountUsedForNameKeys = Math.Min(numberOfKeys - 1, maxNameKeyCount);

            for (int index = 1; index <= keyCountUsedForNameKeys; index++)
            {
                AddSpeedDialKeyForIndex(userDcfPhoneKeys, nameKeyList, index, index - 1);
            }

            // Starting one past the speed dials and stopping at N-1 fills exactly the gap. No key
            // index is skipped or used twice.
            for (int phoneKeyIndex = keyCountUsedForNameKeys + 1; phoneKeyIndex <= numberOfKeys - 1; phoneKeyIndex++)
            {
                AddEmptyKeyForIndex(userDcfPhoneKeys, phoneKeyIndex);
            }

            AddCallPickupKeyForIndex(userDcfPhoneKeys, numberOfKeys);

            return userDcfPhoneKeys;
        }

        /// <summary>
        /// Every key in the initial layout is on module 0. The pickup label is the enum member
        /// name, while empty keys get localized text.
        /// </summary>
        private static void AddCallPickupKeyForIndex(List<UserDcfPhoneKey> userDcfPhoneKeys, int keyIndex)
        {
            userDcfPhoneKeys.Add(new UserDcfPhoneKey()
            {
                KeyModule = 0,
                KeyIndex = keyIndex,
                Function = PhoneKeyFunction.DirectedCallPickup,
                Label = PhoneKeyFunction.DirectedCallPickup.ToString(),
                SpeedDialIndex = null
            });
        }

        private static void AddEmptyKeyForIndex(List<UserDcfPhoneKey> userDcfPhoneKeys, int keyIndex)
        {
            userDcfPhoneKeys.Add(new UserDcfPhoneKey()
            {
                KeyModule = 0,
                KeyIndex = keyIndex,
                Function = PhoneKeyFunction.None,
                Label = SResourceManager.Localize(SStringResources.NotUsed),
                SpeedDialIndex = null
            });
        }

        /// <summary>
        /// The phone key index starts at 1, while the speed dial index is the 0-based name key
        /// number. A missing name key entry falls back to the enum name as label.
        /// </summary>
        private static void AddSpeedDialKeyForIndex(List<UserDcfPhoneKey> userDcfPhoneKeys, NameKeyList nameKeyList,
            int phoneKeyIndex, int speedDialIndex)
        {
            NameKeyListEntry entry =
                nameKeyList?.NameKeyListEntries?.FirstOrDefault(x => x.NameKeyNumber == speedDialIndex);

            userDcfPhoneKeys.Add(new UserDcfPhoneKey()
            {
                KeyModule = 0,
                KeyIndex = phoneKeyIndex,
                Function = PhoneKeyFunction.SpeedDial,
                Label = entry != null ? entry.Label : PhoneKeyFunction.SpeedDial.ToString(),
                SpeedDialIndex = speedDialIndex
            });
        }

        /// <summary>
        /// A directed pickup key does not dial its stored number but "call-notifications@" plus the
        /// server IP. With IP A it dials "call-notifications@A". Other keys keep their stored
        /// number, and the busy lamp flag is then derived from function and number.
        /// </summary>
        private static DeviceKey CreateDeviceKeyFromKeyConfig(DcfDevicePhoneKeyConfiguration keyConfig,
            string ownIpAddress)
        {
            var deviceKeyFunction = ToDeviceKeyFunction(keyConfig.Function);
            bool isDirectedCallPickup = deviceKeyFunction ==
                                        DeviceKeyFunction.DirectedCallPickup;
            var uriCallPickup = "call-notifications@" + ownIpAddress;

            var dialNumber = isDirectedCallPickup ? uriCallPickup : keyConfig.DialNumber;

            var isBlfNumber = IsBlfNumber(deviceKeyFunction, dialNumber);

            return new DeviceKey()
            {
                KeyModule = keyConfig.KeyModule,
                KeyIndex = keyConfig.KeyIndex,
                Function = deviceKeyFunction,
                Label = keyConfig.Label,
                DialNumber = dialNumber,
                BlfNumber = isBlfNumber,
                InternalNumber = keyConfig.InternalNumber
            };
        }

        /// <summary>
        /// The plug-ins' key function of a stored key function: the one of the same name; Transfer
        /// is CallTransfer, and a direct call busy lamp key is a single call appearance (which
        /// IsBlfNumber gives its lamp). A function the plug-ins don't know is None.
        /// </summary>
        private static DeviceKeyFunction ToDeviceKeyFunction(PhoneKeyFunction function)
        {
            switch (function)
            {
                case PhoneKeyFunction.Transfer:
                    return DeviceKeyFunction.CallTransfer;
                case PhoneKeyFunction.DirectCallBusyLamp:
                    return DeviceKeyFunction.SingleCallAppearanceFeature;
            }
            DeviceKeyFunction deviceKeyFunction;
            return Enum.TryParse(function.ToString(), out deviceKeyFunction) ? deviceKeyFunction : DeviceKeyFunction.None;
        }

        /// <summary>
        /// A single call appearance key gets a busy lamp when it dials an internal number of this
        /// PBX; other keys never do.
        /// </summary>
        private static bool IsBlfNumber(DeviceKeyFunction deviceKeyFunction, string dialNumber)
        {
            // The checks short-circuit, so the internal number database lookup runs only for
            // single call appearance keys that have a number.
            return deviceKeyFunction == DeviceKeyFunction.SingleCallAppearanceFeature
                   && !string.IsNullOrEmpty(dialNumber)
                   && new InternalNumberDataAdapter().IsInternalPhoneNumber(dialNumber);
        }

        /// <summary>
        /// Builds two accounts sharing one freshly generated 12-character password: account 0 for
        /// VoIP under the user's name and account 1 for uaCSTA. Each call therefore replaces the
        /// previous password. The accounts are appended, the whole list is cached by MAC address,
        /// and only an MD5 hash is stored in the database.
        /// </summary>
        protected SipCredentials CreateOrUpdateSipCredentials(DeviceConfiguration deviceConfiguration,
            UserInfo userInfo, bool useAsSystemPhone, string transportMode)
        {
            ClassTrace.TraceVerbose(nameof(CreateOrUpdateSipCredentials), "(userId: '{0}', mac address: {1})", userInfo.UserId, deviceContext.MacAddress);

            DataSetGlobalConfig dataSetGlobalConfig = new DataSetGlobalConfig();
            DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();

            // The default SIP realm comes from the first global config row, and indexing it throws
            // if that table is empty.
            dmGlobalConfig.fillDataSet(ref dataSetGlobalConfig);
            string defaultSipRealm = dataSetGlobalConfig.GlobalConfig[0].DefaultSIPRealm;

            string ownIpAddress = GetOwnIpAddress();

            string sipUserName = deviceContext.MacAddress.Replace(":", "");

            // Pool user phone will be announced with company name instead of pool user name
            bool isPoolUser = !string.IsNullOrEmpty(userInfo.ShortName) &&
                                userInfo.ShortName.Equals("dcfPool", StringComparison.InvariantCultureIgnoreCase);

            SipConfiguration remoteK = new SipConfiguration()
            {
                Account = 0,
                UseAsSystemPhone = false,
                Type = SipConfigurationType.Voip,
                DisplayName = isPoolUser ? SResourceManager.Localize(SStringResources.CompanyName) : userInfo.Name,
                SipUserId = sipUserName,
                SipUserName = sipUserName,
                SipPassword = IpPbx.Cloud.RegistrationApi.DataAnnotations.Base58.GenerateDeploymentPin(12),
                SipServerAddress = ownIpAddress,
                SipTransportMode = transportMode
            };

            deviceConfiguration.SipConfigurations.Add(remoteK);

            // The uaCSTA account copies user, password and server from the VoIP account, so the
            // phone registers both with the same credentials.
            SipConfiguration telephony = new SipConfiguration()
            {
                Account = 1,
                UseAsSystemPhone = useAsSystemPhone,
                Type = SipConfigurationType.UaCsta,
                DisplayName = "uaCSTA",
                SipUserId = remoteK.SipUserId,
                SipUserName = remoteK.SipUserName,
                SipPassword = remoteK.SipPassword,
                SipServerAddress = remoteK.SipServerAddress,
                SipTransportMode = transportMode
            };

            deviceConfiguration.SipConfigurations.Add(telephony);

            // This loop only traces a running index per entry and changes nothing.
            int index = 0;
            foreach (var sipConfiguration in deviceConfiguration.SipConfigurations)
            {
                ClassTrace.TraceVerbose(nameof(CreateOrUpdateSipCredentials), "(entry: '{0}'", index++);
            }

            // The full list is cached, including entries the configuration held before this call.
            // SetSipConfigurationFromCache later replays all of them.
            SipConfigurationCache.Instance.AddOrReplaceSipConfiguration(deviceContext.MacAddress,
                deviceConfiguration.SipConfigurations.ToList());

            // Only the hash of user name, default realm and password is kept here. The plain
            // password lives only in the configuration and the cache.
            SipCredentials sipCredentials = new SipCredentials()
            {
                UserID = userInfo.UserId,
                DeviceConfigType = DeviceConfigType.DCFDeviceVendorProfile,
                DeviceID = deviceContext.MacAddress,
                SIPUserID = remoteK.SipUserId,
                SIPUserName = remoteK.SipUserName,
                SipPasswordHash =
                    PasswordHasher.Md5HashPassword(remoteK.SipUserName, defaultSipRealm, remoteK.SipPassword)
            };

            try
            {
                UserDataAdapter userDataAdapter = new UserDataAdapter();
                userDataAdapter.PutSipCredentials(sipCredentials);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(nameof(CreateOrUpdateSipCredentials), "Failed with {0}", exception.Message);
                // The cache has already been updated at this point, so a failed store leaves a
                // cached password with no matching stored hash. The caller receives a
                // FaultException.
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }

            return sipCredentials;
        }


        /// <summary>
        /// Brings the stored device record in line with what the phone reports. The record is
        /// saved, and a change notification sent only if PutPhoneDevice returns true.
        /// </summary>
        protected void UpdateUserDcfDeviceByDeviceContext(UserDcfDevice userDcfDevice)
        {
            ClassTrace.TraceVerbose(nameof(UpdateUserDcfDeviceByDeviceContext), "()", string.Empty);

            // This lookup uses the builder's supported device list, while the key and firmware
            // methods use the generic vendor list.
            VendorDeviceInfo vendorDeviceInfo = deviceContext.Builder.GetDeviceTypeInfo()
                .GetSupportedDeviceInfos()
                .FirstOrDefault(x => x.DeviceTypeId.Equals(deviceContext.DeviceTypeId));

            // A provisioning event already set on the record is kept. Only an unset one is taken
            // from the vendor info.
            if (!userDcfDevice.ProvisioningEvent.HasValue)
            {
                if (vendorDeviceInfo != null)
                {
                    userDcfDevice.ProvisioningEvent = vendorDeviceInfo.ProvisioningEvent;
                }
                else
                {
                    ClassTrace.TraceError("GetProvisioningFile", $"DeviceTypeId '{deviceContext.DeviceTypeId}' is not member for the supported device list of the vendor!");
                }
            }

            // These checks only skip an assignment that would not change anything. Afterwards the
            // field always equals the context's value.
            if (string.IsNullOrEmpty(userDcfDevice.PhoneID) ||
                !userDcfDevice.PhoneID.Equals(deviceContext.DeviceTypeId))
            {
                userDcfDevice.PhoneID = deviceContext.DeviceTypeId;
            }

            if (string.IsNullOrEmpty(userDcfDevice.FirmwareVersion) ||
                !userDcfDevice.FirmwareVersion.Equals(deviceContext.FirmwareVersion))
            {
                userDcfDevice.FirmwareVersion = deviceContext.FirmwareVersion;
            }
            if (vendorDeviceInfo != null)
            {
                userDcfDevice.MaxNumberOfKeyModules = vendorDeviceInfo.MaxKeyModuleCount;
                userDcfDevice.SupportedKeyModules = vendorDeviceInfo.SupportedKeyModules;
            }
            // A pending update request is consumed by this provisioning, so the next connect does
            // not trigger it again.
            if (userDcfDevice.ActionOnNextConnect == DcfDeviceAction.Update)
            {
                userDcfDevice.ActionOnNextConnect = DcfDeviceAction.NoRequestedAction;
                ClassTrace.TraceInfo("GetProvisioningFile", $"ActionOnNextConnect {DcfDeviceAction.Update} --> {DcfDeviceAction.NoRequestedAction} ");
            }

            DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
            if (dcfDataAdapter.PutPhoneDevice(userDcfDevice))
            {
                ChangeManager.NotifyDcfDeviceConfigurationChanged(userDcfDevice.UserID,
                    dcfDataAdapter.GetDcfDeviceInfo(userDcfDevice.UserID, userDcfDevice.MacAddress),
                    DataModification.Modified);
            }

        }

        /// <summary>
        /// The device is looked up by MAC address. The request fails with 404 when the device is
        /// unknown and with 403 when it belongs to another user. Existence is checked first, so an
        /// unknown MAC address gives 404 whoever asks.
        /// </summary>
        protected UserDcfDevice GetRequestedUserDcfDevice()
        {
            ClassTrace.TraceVerbose(nameof(GetRequestedUserDcfDevice), "()");

            DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
            UserDcfDevice userDcfDevice = dcfDataAdapter.GetUserPhoneDevice(deviceContext.MacAddress);
            if (userDcfDevice == null)
            {
                WebApiFault apiFault =
                    WCFUtils.SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound,
                        "GetRequestedUserDcfDevice: The phone couldn't be found in the database!");
                throw new WebFaultException<WebApiFault>(apiFault, apiFault.HttpStatusCode);
            }

            ClassTrace.TraceInfo(nameof(GetRequestedUserDcfDevice), "Device found: id: {0} type:{1}", userDcfDevice.Id,
                userDcfDevice.PhoneID);

            if (userDcfDevice.UserID != dcfPrincipal.GetIpPbxUserID())
            {
                ClassTrace.TraceWarning(nameof(GetRequestedUserDcfDevice),
                    "Authenticated user '" + dcfPrincipal.GetIpPbxUserName() +
                    "' is not owning addresses device '" + userDcfDevice.MacAddress);

                WebApiFault apiFault =
                    WCFUtils.SDiagnostics.CreateWebApiFault(HttpStatusCode.Forbidden,
                        "GetRequestedUserDcfDevice: Authenticated user is not owning addresses device.");
                throw new WebFaultException<WebApiFault>(apiFault, apiFault.HttpStatusCode);
            }

            return userDcfDevice;
        }


        /// <summary>
        /// Credentials are looked up by user, the DCF vendor profile type and this device's MAC
        /// address, the same keys CreateOrUpdateSipCredentials stores them under.
        /// </summary>
        protected SipCredentials GetSipCredentialsFromDatabase(int userId)
        {
            ClassTrace.TraceVerbose(nameof(GetSipCredentialsFromDatabase), "()", string.Empty);
            return new UserDataAdapter().GetSipCredentials(userId,
                DeviceConfigType.DCFDeviceVendorProfile, deviceContext.MacAddress);
        }

        protected IEnumerable<SipConfiguration> GetSipConfigurationFromCache(string macAddress)
        {
            ClassTrace.TraceVerbose(nameof(GetSipConfigurationFromCache), "()", string.Empty);

            // The try result is ignored and whatever the out parameter holds is returned.
            // SetSipConfigurationFromCache treats null as a miss.
            SipConfigurationCache.Instance.TryGetSipConfiguration(macAddress, out var sipConfigurations);
            return sipConfigurations;
        }

        /// <summary>
        /// Forwards the change to the change manager and writes a change log. The log gets three
        /// entries for user ID, user name and password, with the password only as a mask.
        /// </summary>
        protected void HandleChangeManagementForSipCredentials(UserInfo userInfo,
            SipCredentials newOrUpdatedSipCredentials, DataModification dataModification)
        {
            ClassTrace.TraceVerbose(nameof(HandleChangeManagementForSipCredentials), "()", string.Empty);

            // Change Management: Forward received event
            ChangeManager.NotifyUserSipCredentialsChanged(newOrUpdatedSipCredentials.EntryID,
                newOrUpdatedSipCredentials, dataModification);

            // Change Management: Write ChangeLog
            ChangeLog changeLog = new ChangeLog(userInfo.Name) { CurrentName = userInfo.Name };
            changeLog.Add(KindOfChange.UCPhoneConfig, newOrUpdatedSipCredentials.SIPUserID, "SIPUserID", null,
                Change.ForeignKeyType.None);
            changeLog.Add(KindOfChange.UCPhoneConfig, newOrUpdatedSipCredentials.SIPUserName, "SIPUserName", null,
                Change.ForeignKeyType.None);
            changeLog.Add(KindOfChange.UCPhoneConfig, "*****", "SIPUserPassword", null, Change.ForeignKeyType.None);
            changeLog.WriteChangeLog();
        }

        /// <summary>
        /// Finds the device template by name in the DCF file category and reads the whole file in
        /// one chunk from offset 0. A compressed file is inflated, and the builder renders the
        /// configuration from it. No template gives null, but a null builder result gives a 404
        /// fault.
        /// </summary>
        protected Stream GetFileStream(DeviceConfiguration deviceConfiguration)
        {
            ClassTrace.TraceVerbose(nameof(GetFileStream), "()", string.Empty);

            DMFiles dmFiles = new DMFiles();
            DataSetFiles dataSetFiles = new DataSetFiles();

            dmFiles.fillDataSetWithFileList(ref dataSetFiles, deviceContext.TemplateFileName, int.MaxValue,
                PreDefinedFileCategory.DCF.ToString(), 0, false, string.Empty, IsolationLevel.ReadUncommitted);

            if (dataSetFiles.FileList.Count == 0)
            {
                return null;
            }

            CFilesFacadeImpl cFilesFacade = new CFilesFacadeImpl();
            // Only the first listed file is used if several match the name.
            byte[] fileChunk = cFilesFacade.GetFileChunk(dataSetFiles.FileList[0].FileID, 0,
                dataSetFiles.FileList[0].FileSize, dataSetFiles.FileList[0].LastModification);

            Stream stream = null;
            // The memory stream and reader are disposed once GetProvisioning returns, so the
            // builder must return a stream that does not depend on them.
            using (MemoryStream memoryStream = new MemoryStream(fileChunk))
            {
                if (dataSetFiles.FileList[0].Compressed)
                {

                    using (StreamReader reader = new StreamReader(new CompressedStream(memoryStream),
                               Encoding.Default))
                    {
                        stream = deviceContext.Builder.GetProvisioning(reader, deviceConfiguration,
                            deviceContext);
                    }
                }
                else
                {
                    using (StreamReader reader = new StreamReader(memoryStream, Encoding.Default))
                    {
                        stream = deviceContext.Builder.GetProvisioning(reader, deviceConfiguration,
                            deviceContext);
                    }
                }
            }

            if (stream == null)
            {
                WebApiFault apiFault =
                    WCFUtils.SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "GetFileStream: File not found!");
                throw new WebFaultException<WebApiFault>(apiFault, apiFault.HttpStatusCode);
            }

            // The stream is rewound because the builder may leave its position at the end after
            // writing.
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Returns the raw file of the given category without rendering, throwing no fault, and
        /// returns null when nothing is found. The caller owns the stream. Compressed files come
        /// wrapped in a decompressing stream that reads the in-memory chunk.
        /// </summary>
        protected Stream GetFileStream(PreDefinedFileCategory preDefinedFileCategory)
        {
            ClassTrace.TraceVerbose(nameof(GetFileStream), "()", string.Empty);

            DMFiles dmFiles = new DMFiles();
            DataSetFiles dataSetFiles = new DataSetFiles();

            dmFiles.fillDataSetWithFileList(ref dataSetFiles, deviceContext.TemplateFileName, int.MaxValue,
                preDefinedFileCategory.ToString(), 0, false, string.Empty, IsolationLevel.ReadUncommitted);

            if (dataSetFiles.FileList.Count == 0)
            {
                return null;
            }

            CFilesFacadeImpl cFilesFacade = new CFilesFacadeImpl();
            byte[] fileChunk = cFilesFacade.GetFileChunk(dataSetFiles.FileList[0].FileID, 0,
                dataSetFiles.FileList[0].FileSize, dataSetFiles.FileList[0].LastModification);

            Stream stream = null;
            stream = new MemoryStream(fileChunk);
            if (dataSetFiles.FileList[0].Compressed)
            {
                stream = new CompressedStream(stream);
            }

            return stream;
        }

        internal string GetOwnIpAddress()
        {
            ClassTrace.TraceVerbose(nameof(GetOwnIpAddress), "()", string.Empty);

            string registeredIp = IpAddressHelper.GetLocalIpAddressFromRegistry();
            if (!string.IsNullOrEmpty(registeredIp))
            {
                ClassTrace.TraceVerbose(nameof(GetOwnIpAddress), "{0} selected as ip address (from registry)", registeredIp);
                return registeredIp;
            }

            IPHostEntry localIpHostEntry = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var address in localIpHostEntry.AddressList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !address.ToString().Equals("127.0.0.1"))
                {
                    ClassTrace.TraceVerbose(nameof(GetOwnIpAddress), "{0} selected as ip address", address);
                    return address.ToString();
                }
            }

            ClassTrace.TraceError(nameof(GetOwnIpAddress), "No ip address found");
            // When no address is found, callers get an empty string, not an exception. A pickup
            // key would then dial "call-notifications@".
            return string.Empty;
        }
    }
}
