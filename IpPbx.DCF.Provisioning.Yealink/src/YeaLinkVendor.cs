/*
 * Reads a phone's SIP user-agent string and requested file name to build a DeviceContext, fills a
 * configuration template for that context with "name = value" lines taken from a
 * DeviceConfiguration, and formats call lists as XML. GetDeviceContext splits the user agent into
 * four parts, checks the vendor and device type, and picks a scope, file type and template name.
 * The returned context carries a new builder instance that holds the logger. GetProvisioning loads
 * the template into a map from line number to line text, applies group-wide or per-device settings
 * through SetParam, and writes the lines back in key order. Firmware-dependent choices come from
 * IsDCF2 and from the two bridge-firmware tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using IpPbx.DCF.Provisioning.Model;
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using System.Xml;
using System.Text;

namespace IpPbx.DCF.Provisioning.Yealink
{

    /// <summary>
    /// Exported for composition through the public parameterless constructor. That instance only
    /// answers discovery calls. Each DeviceContext it returns holds a second instance, made by the
    /// private constructor with the caller's logger, and that second instance is the one whose
    /// GetProvisioning writes a masked log copy.
    /// </summary>
    [Export(typeof(IProvisioningFileBuilder))]
    public class YeaLinkVendor : IProvisioningFileBuilder, IDeviceTypeInfo
    {
        /// <summary>
        /// Leaves _logger null. GetProvisioning on this instance therefore skips the masked log
        /// copy, and DetermineFirmwareUrl has no logger for its error trace.
        /// </summary>
        public YeaLinkVendor()
        {
        }

        /// <summary>
        /// Only GetDeviceContext and BuildDeviceContext call this. Each context therefore gets its
        /// own builder bound to the logger passed with that request.
        /// </summary>
        private YeaLinkVendor(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Handles a request that comes with a user agent only. It returns a group-scope
        /// static-configuration context with no template name, or null when the user agent is
        /// empty, malformed, from another vendor or an unlisted device type.
        /// </summary>
        public DeviceContext GetDeviceContext(ILog logger, string userAgent)
        {
            if (string.IsNullOrEmpty(userAgent))
            {
                return null;
            }

            // format: yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5 
            string[] split = userAgent.Split(' ');
            // Split(' ') keeps empty entries, so a doubled or trailing space gives more than four
            // parts and the string is rejected here.
            if (split.Length != 4) return null;

            // Parts are taken by position: vendor, device type, firmware version, then MAC
            // address.
            var userAgentData = new UserAgentData(split[0].Trim(), split[1].Trim(), split[2].Trim(), split[3].Trim());

            // The vendor token must match this literal exactly; string.Equals is ordinal and
            // case-sensitive.
            if (!userAgentData.Vendor.Equals("Yealink")) return null;
            // Passes when some entry of _supportedPhoneTypes begins with the reported type, so a
            // type reported exactly as listed is accepted.
            if (!_supportedPhoneTypes.Any(x => x.StartsWith(userAgentData.PhoneType))) return null;

            // The firmware version is copied as reported. IsDCF2 and DetermineFirmwareUrl later
            // parse it with System.Version, which throws on text it cannot parse.
            return new DeviceContext()
            {
                Builder = new YeaLinkVendor(logger),
                Scope = Scope.Group,
                FileType = FileType.StaticConfiguration,
                Vendor = userAgentData.Vendor,
                MacAddress = userAgentData.MacAddress,
                DeviceTypeId = userAgentData.PhoneType,
                FirmwareVersion = userAgentData.Version
            };
        }

        /// <summary>
        /// Maps a requested file (name plus extension) to a context with a scope, file type and
        /// template name. It applies the same user-agent checks as the other overload, and it logs
        /// and returns null for any file it does not recognise.
        /// </summary>
        public DeviceContext GetDeviceContext(ILog logger, string userAgent, string filename, string ext)
        {
            if (string.IsNullOrEmpty(userAgent))
            {
                return null;
            }

            // format: yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5 
            string[] split = userAgent.Split(' ');
            if (split.Length != 4) return null;

            var userAgentData = new UserAgentData(split[0].Trim(), split[1].Trim(), split[2].Trim(), split[3].Trim());

            if (!userAgentData.Vendor.Equals("Yealink")) return null;
            if (!_supportedPhoneTypes.Any(x => x.StartsWith(userAgentData.PhoneType))) return null;

            // The boot file is requested under the device's bare MAC. The colons are stripped so
            // that "AA:BB:…" becomes "AABB:…"-free text, twelve characters for a full MAC, and
            // that is compared with filename.
            string mac = userAgentData.MacAddress.Replace(":", "");
            // filename and ext must be non-null, because Equals is called on them. Both
            // comparisons are case-sensitive, so the MAC's letter case in the request must match
            // the user agent.
            if (filename.Equals(mac) && ext.Equals("boot"))
            {
                // The boot request is the only one given Global scope. GetProvisioning handles
                // Global in its non-Group branch, the same as Device scope.
                return BuildDeviceContext(logger, Scope.Global, FileType.StaticConfiguration, MacBootFilename, userAgentData);
            }

            // Rejoins the name and extension, so "common" + "cfg" becomes "common.cfg". The result
            // is compared case-sensitively with the template constants below.
            string actualFilename = filename + "." + ext;

            if (actualFilename.Equals(CommonFilename))
            {
                // Global Cfg Template - Call Lists, Transfer, TLS, onBoot
                return BuildDeviceContext(logger, Scope.Group, FileType.Configuration, CommonFilename, userAgentData);
            }
            // Matches only the literal name held in MacFilename. A request named after the
            // device's MAC is caught by the boot check above only when its extension is "boot".
            if (actualFilename.Equals(MacFilename))
            {
                // Device Cfg Template
                return BuildDeviceContext(logger, Scope.Device, FileType.Configuration, MacFilename, userAgentData);
            }
            // The two XML files are given FileType.Log with group scope. The caller decides what
            // that file type means for serving.
            if (actualFilename.Equals(FavoriteSettingFilename))
            {
                return BuildDeviceContext(logger, Scope.Group, FileType.Log, FavoriteSettingFilename, userAgentData);
            }
            if (actualFilename.Equals(SuperSearchFilename))
            {
                return BuildDeviceContext(logger, Scope.Group, FileType.Log, SuperSearchFilename, userAgentData);
            }
            // The wallpaper is served as an image; ConfigureWallpaperSettings points the phone at
            // this same name.
            if (actualFilename.Equals(WallpaperFilename))
            {
                return BuildDeviceContext(logger, Scope.Group, FileType.Image, WallpaperFilename, userAgentData);
            }
            // WebItemsLevel is also joined to the provisioning URL in ConfigureStaticParams, so
            // the name the phone requests matches this check.
            if (actualFilename.Equals(WebItemsLevel))
            {
                return BuildDeviceContext(logger, Scope.Group, FileType.StaticConfiguration, WebItemsLevel, userAgentData);
            }
            // An unrecognised file is logged at Info level and yields null rather than an error.
            logger.Trace(System.Diagnostics.TraceLevel.Info, "GetDeviceContext", $"Unknown Yealink request from {userAgent} for file {filename}.{ext}");
            return null;
        }

        /// <summary>
        /// Same field mapping as the user-agent-only overload, plus the template name. Each call
        /// creates a fresh builder holding the given logger.
        /// </summary>
        public DeviceContext BuildDeviceContext(ILog logger, Scope scope, FileType fileType, string templateFileName, UserAgentData userAgentData)
        {
            return new DeviceContext()
            {
                Builder = new YeaLinkVendor(logger),
                Scope = scope,
                FileType = fileType,
                Vendor = userAgentData.Vendor,
                MacAddress = userAgentData.MacAddress,
                DeviceTypeId = userAgentData.PhoneType,
                FirmwareVersion = userAgentData.Version,
                TemplateFileName = templateFileName
            };
        }

        /// <summary>
        /// Returns the 1-based account number of the first VoIP SIP configuration. Account is
        /// zero-based, so Account 0 gives 1, matching the "account.1." prefix that SetAccountParam
        /// writes for index 0. With no VoIP configuration it falls back to 1.
        /// </summary>
        private int GetMainAccountIdx(DeviceConfiguration config)
        {
            var mainConfig = config.SipConfigurations.FirstOrDefault(x => x.Type == SipConfigurationType.Voip);
            int mainAccountIdx = 1;
            if (mainConfig != null)
            {
                mainAccountIdx = mainConfig.Account + 1;
            }

            return mainAccountIdx;
        }

        private static bool IsDCF2(DeviceContext deviceContext)
        {
            Version firmwareVersion = new Version(deviceContext.FirmwareVersion);
            var isDcf2NotSupportedDevice = (deviceContext.DeviceTypeId == "SIP-CP920" && firmwareVersion <= new Version("78.84.133.4")) ||
                                           (deviceContext.DeviceTypeId == "SIP-T41S" && firmwareVersion <= new Version("66.84.133.3")) ||
                                           (deviceContext.DeviceTypeId == "SIP-T42S" && firmwareVersion <= new Version("66.84.133.3")) ||
                                           (deviceContext.DeviceTypeId == "SIP-T46S" && firmwareVersion <= new Version("66.84.133.3")) ||
                                           (deviceContext.DeviceTypeId == "SIP-T48S" && firmwareVersion <= new Version("66.84.133.3")) ||
                                           (deviceContext.DeviceTypeId == "SIP-CP960" && firmwareVersion <= new Version("73.84.133.2"));
            return !isDcf2NotSupportedDevice;
        }

        /// <summary>
        /// Caps how many extension accounts a device type gets. The comparison ignores case. An
        /// empty or unlisted type gives 0, and then Take(0) in the callers yields no extensions at
        /// all.
        /// </summary>
        private int GetExtensionLimit(string deviceType)
        {
            if (!string.IsNullOrEmpty(deviceType))
            {
                switch (deviceType.ToUpperInvariant())
                {
                    case "SIP-T41S": return 6;
                    case "SIP-T42S": return 9;
                    case "SIP-T46S": return 9;
                    case "SIP-T48S": return 9;
                }
            }

            return 0;
        }

        /// <summary>
        /// Finds the extension's position among the first limit extensions and adds 2. The first
        /// extension gives 2 and the third gives 4. An extension that is absent, or beyond the
        /// limit, gives FindIndex -1 and so returns 1.
        /// </summary>
        private int GetExtensionAccountIdx(DeviceConfiguration config, string extension, string deviceType)
        {
            var accountIndexLimit = GetExtensionLimit(deviceType);

            // 0 = main account / 1 = alternative account on T-series phones but we can use up to 9 accounts -> don't use 1
            // Main account is 0 and 1
            // Ext accounts start at 2
            // so we have to add 2 here
            int accountIndex = config.ExtensionConfigurations.Take(accountIndexLimit).ToList().FindIndex(x => x.Extension == extension);
            return 2 + accountIndex;
        }

        /// <summary>
        /// Assigns each of the first limit extensions the next zero-based account slot, skipping
        /// the VoIP account's slot. With the VoIP Account at 0, the extensions get slots 1, 2, 3,
        /// written as account.2, account.3, account.4, which lines up with GetExtensionAccountIdx's
        /// 2, 3, 4. With the VoIP Account at 1, the slots are 0, 2, 3.
        /// </summary>
        private void ConfigureAllExtensionAccounts(Dictionary<int, string> configList, DeviceConfiguration config, string deviceType)
        {
            var voipConfig = config.SipConfigurations.FirstOrDefault(conf => conf.Type == SipConfigurationType.Voip);

            var accountIndexLimit = GetExtensionLimit(deviceType);

            var extensionConfigs = config.ExtensionConfigurations.Take(accountIndexLimit).ToArray();
            int currentAccountIndex = 0;

            // When voipConfig is null nothing is skipped, and ConfigureExtensionAccount returns
            // without writing anything.
            foreach (ExtensionConfiguration extConfig in extensionConfigs)
            {
                while (voipConfig != null && currentAccountIndex == voipConfig.Account) currentAccountIndex++;

                ConfigureExtensionAccount(
                    configList,
                    currentAccountIndex,
                    extConfig,
                    voipConfig);
                // Advances after each extension so that no two extensions share a slot; the skip
                // above only jumps over the VoIP slot.
                currentAccountIndex++;
            }
        }

        /// <summary>
        /// Fills a template for one context and returns the result. Template lines are loaded by
        /// position, group or device settings are applied through SetParam, and all lines are
        /// written in key order as UTF-8. When a logger is present, a copy with password values
        /// masked is traced. config and its HotdeskingConfiguration must be non-null.
        /// </summary>
        public Stream GetProvisioning(StreamReader defaultConfigFile, DeviceConfiguration config, DeviceContext deviceContext)
        {
            Dictionary<int, string> configList = new Dictionary<int, string>();

            // Save original file
            string line;
            // Keys run 0, 1, 2 … without gaps. SetParam relies on that when it uses Count as the
            // key for an appended line.
            int lineIndex = 0;
            while ((line = defaultConfigFile.ReadLine()) != null)
            {
                configList.Add(lineIndex++, line);
            }

            // Only Group scope takes the shared-settings path. Device and Global contexts,
            // including the boot file, take the per-account path in the else branch.
            if (deviceContext.Scope == Scope.Group)
            {
                bool isDCF2 = IsDCF2(deviceContext);

                // Later Set calls overwrite the line earlier ones wrote when they use the same
                // name. An example is the enhanced_dss_keys entry, which is written once per
                // custom key; the writes repeat the same value.
                ConfigureFunctionKeys(configList, config, deviceContext.DeviceTypeId);
                ConfigureVoicemailCommonSettings(configList);
                // Reads LoggedIn directly, so HotdeskingConfiguration must be set for group files
                // too.
                ConfigureFeatures(configList, config.HotdeskingConfiguration.LoggedIn, isDCF2);
                ConfigureDirectorySettings(configList, isDCF2);
                ConfigureStaticParams(configList, config, deviceContext.FirmwareVersion, deviceContext.DeviceTypeId);
                ConfigureSuperSearch(configList, config);

                ConfigureTimeAndLanguage(configList, config);
                ConfigureLdap(configList, config);
                ConfigureSecuritySettings(configList, config);
                ConfigureWallpaperSettings(configList, config);

                ConfigureDisplaySettings(configList);
                ConfigureRingtoneSettings(configList);
                ConfigureVelvodexCustomSettings(configList);
                // Call-journal URLs are written only for firmware that IsDCF2 accepts. On older
                // firmware the template's own lines stay as they are.
                if (IsDCF2(deviceContext))
                {
                    ConfigureCallJournalSettings(configList, config);
                }
            }
            else
            {
                // Either lookup can return null. The register methods below tolerate that, but the
                // codec, DTMF, session-timer and voicemail calls read voipConfig.Account directly,
                // so this branch needs a VoIP configuration.
                var voipConfig = config.SipConfigurations.FirstOrDefault(conf => conf.Type == SipConfigurationType.Voip);
                var cstaConfig = config.SipConfigurations.FirstOrDefault(conf => conf.Type == SipConfigurationType.Csta);

                ConfigureVoipAccountRegister(configList, voipConfig, config);
                ConfigureCstaAccountRegister(configList, cstaConfig, voipConfig);
                if (IsDCF2(deviceContext))
                {
                    // Extension accounts and hoteling are written only for firmware that IsDCF2
                    // accepts. On older firmware the device file carries just the main account and
                    // its backup server.
                    ConfigureAllExtensionAccounts(configList, config, deviceContext.DeviceTypeId);
                }

                ConfigureCodecSettings(configList, voipConfig);
                ConfigureDtmfSettings(configList, voipConfig);
                ConfigureSessionTimer(configList, voipConfig);
                ConfigureVoicemailMacSettings(configList, voipConfig);

                if (IsDCF2(deviceContext))
                {
                    ConfigureHotdeskingSettings(configList, config);
                }
            }

            // The writer is flushed but not disposed, so the stream stays open for the caller,
            // with its position after the last byte. Encoding.UTF8 makes StreamWriter emit a
            // byte-order mark first.
            var result = new MemoryStream();
            var writer = new StreamWriter(result, Encoding.UTF8);
            // Sorting by key restores the template's line order, with appended parameters after it
            // in the order they were added.
            foreach (var configLine in configList.OrderBy(x => x.Key).ToList())
            {
                writer.WriteLine(configLine.Value);
            }

            // Without this flush the StreamWriter's buffered text never reaches the MemoryStream.
            writer.Flush();

            // _logger is set only by the private constructor, so this runs only for builders taken
            // from a DeviceContext.
            if (_logger != null)
            {
                var memoryLog = new MemoryStream();
                var logWriter = new StreamWriter(memoryLog, Encoding.UTF8);
                foreach (var configLine in configList.OrderBy(x => x.Key).ToList())
                {
                    // Each line goes through MaskSecretValue, so the traced copy hides password
                    // values while the returned stream keeps them.
                    logWriter.WriteLine(MaskSecretValue(configLine.Value));
                }
                logWriter.Flush();
                _logger.Trace(memoryLog, deviceContext);
            }

            return result;
        }

        /// <summary>
        /// Masks a line only when the text before its first '=' contains "password", ignoring case.
        /// "ldap.password = x" becomes "ldap.password = ******", and so does
        /// "static.security.user_password = admin:x". Lines without '=' and other keys are returned
        /// unchanged.
        /// </summary>
        private static string MaskSecretValue(string configLine)
        {
            int separatorIdx = configLine.IndexOf('=');
            if (separatorIdx < 0 || configLine.Substring(0, separatorIdx).IndexOf("password", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return configLine;
            }
            return configLine.Substring(0, separatorIdx + 1) + " ******";
        }

        /// <summary>
        /// Nothing is written when no upload URL is configured, and the template's background
        /// setting is then left as is. Otherwise the background names the same file that
        /// GetDeviceContext serves as an image.
        /// </summary>
        private void ConfigureWallpaperSettings(Dictionary<int, string> configLines, DeviceConfiguration config)
        {
            if (string.IsNullOrEmpty(config.WallpaperUploadUrl))
            {
                return;
            }

            SetParam(configLines, "phone_setting.backgrounds", $"Config:{WallpaperFilename}");

            SetParam(configLines, "wallpaper_upload.url", config.WallpaperUploadUrl);
        }

        /// <summary>
        /// Call history is always on, and search-while-dialing uses it. The local-directory entries
        /// are added only for firmware that IsDCF2 rejects.
        /// </summary>
        private void ConfigureDirectorySettings(Dictionary<int, string> configLines, bool isDCF2)
        {
            SetDirectorySettingParam(configLines, "history.enable", "1");

            if (!isDCF2)
            {
                SetDirectorySettingParam(configLines, "local_directory.enable", "1");
                SetDirectorySettingParam(configLines, "local_directory.priority", "1");
            }

            SetParam(configLines, "search_in_dialing.history.enable", "1");
        }

        /// <summary>
        /// Setup for Featurs, Presence and Pickup
        /// </summary>
        private void ConfigureFeatures(Dictionary<int, string> configLines, bool isLoggedIn, bool isDCF2)
        {
            // Needed for called party info + Call info
            SetFeatureParam(configLines, "csta_control.enable", "1"); //only valid for main ua part of echo

            // Most entries here are fixed. Only the key-sync and DND entries follow the login
            // state, and only the called-party display entry follows isDCF2.
            SetFeatureParam(configLines, "csta.device_id.mode", "1");

            // MICOM Presence & Team-Key Sychnronization
            SetFeatureParam(configLines, "feature_key_sync.enable", isLoggedIn ? "1" : "0");
            // When logged out, every sync entry and dnd.allow are written as "0", so the phone
            // neither syncs nor allows DND.
            SetFeatureParam(configLines, "forward.feature_key_sync.enable", isLoggedIn ? "1" : "0");
            SetFeatureParam(configLines, "dnd.feature_key_sync.enable", isLoggedIn ? "1" : "0");
            SetFeatureParam(configLines, "dnd.feature_key_sync.local_processing.enable", isLoggedIn ? "1" : "0");
            SetFeatureParam(configLines, "dnd.allow", isLoggedIn ? "1" : "0");

            // BLF Pickup
            SetFeatureParam(configLines, "action_uri.enable", "1");

            // workaround for yealing transfer
            SetFeatureParam(configLines, "play_held_tone.enable", "1");

            SetFeatureParam(configLines, "send_pound_key", "1");

            // Play hold tone for call on hold
            SetFeatureParam(configLines, "play_hold_tone.enable", "0");

            // Busy tone instead error code
            SetFeatureParam(configLines, "normal_refuse_code", "603");

            // other settings
            // Enter_as_SEND dialing
            SetFeatureParam(configLines, "key_as_send", "0");

            SetFeatureParam(configLines, "forward_call_popup.enable", "0");
            // The value lists every whole number from 1 to 30, separated by commas.
            SetFeatureParam(configLines, "forward.no_answer.show_ring_times", "1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30");

            // BLF pickup settings
            SetFeatureParam(configLines, "pickup.blf_audio_enable", "1");
            SetFeatureParam(configLines, "blf.ring_type", "1");
            SetFeatureParam(configLines, "pickup.blf_visual_enable", "1");

            // extend the following chars for the dialed numbers in history and directory
            SetFeatureParam(configLines, "call_num_filer", ",()");

            // transfer delay after holding call (ms)
            SetFeatureParam(configLines, "hold_trans_delay", "450");

            // caller name settings
            SetFeatureParam(configLines, "caller_name_type_on_dialing", "2");

            // These use SetParam directly and so carry no "features." prefix, unlike the entries
            // above.
            SetParam(configLines, "transfer.semi_attend_tran_enable", "0");

            SetParam(configLines, "transfer.dsskey_deal_type", "0");

            SetParam(configLines, "push_xml.sip_notify", "1");

            // called party on non owned lines
            SetParam(configLines, "phone_setting.called_party_info_display.enable", isDCF2 ? "1" : "0");

            // remove Pidf
            SetParam(configLines, "sip.switch_server_response.codelist", "%EMPTY%");
        }

        /// <summary>
        /// Writes the time zone, NTP server, daylight-saving rule, UI language and tone country.
        /// TimeZone must be non-null.
        /// </summary>
        private void ConfigureTimeAndLanguage(Dictionary<int, string> configLines, DeviceConfiguration config)
        {
            // Only the whole hours of the base offset are written. +5:30 gives "5", -3:30 gives
            // "-3", and the minutes are dropped.
            SetLocalTimeParam(configLines, "time_zone", config.TimeZone.BaseUtcOffset.Hours.ToString());

            SetLocalTimeParam(configLines, "ntp_server1", config.SntpServer);

            // When the zone has daylight saving, its start, end and offset come from the
            // configuration rather than from the TimeZoneInfo rules.
            if (config.TimeZone.SupportsDaylightSavingTime)
            {
                SetLocalTimeParam(configLines, "summer_time", "1");
                SetLocalTimeParam(configLines, "dst_time_type", "0");
                // Month/day/hour with a 24-hour clock, so 14:00 is written as 14. A
                // null date writes an empty value.
                SetLocalTimeParam(configLines, "start_time", config.DlstStart?.ToString("MM/dd/HH", CultureInfo.InvariantCulture));
                SetLocalTimeParam(configLines, "end_time", config.DlstEnd?.ToString("MM/dd/HH", CultureInfo.InvariantCulture));
                // A null DlstOffset passes null, and SetParam then writes "local_time.offset_time
                // = " with an empty value.
                SetLocalTimeParam(configLines, "offset_time", config.DlstOffset?.ToString());
            }
            else
            {
                SetLocalTimeParam(configLines, "summer_time", "0");
            }
            // An unlisted language falls back to English for the UI, while the tone country falls
            // back to Germany, so the two defaults differ.
            var language = ConvertFromCultureInfo(config.Language);
            SetParam(configLines, "lang.gui", language);
            SetVoiceParam(configLines, "tone.country", ConvertLanguageToCountryTone(config.Language));
        }

        /// <summary>
        /// Any value other than the four named languages, en_EN included, gives "English".
        /// </summary>
        private string ConvertFromCultureInfo(ProvisioningLanguage language)
        {
            switch (language)
            {
                case ProvisioningLanguage.de_DE: return "German";
                case ProvisioningLanguage.fr_FR: return "French";
                case ProvisioningLanguage.it_IT: return "Italian";
                case ProvisioningLanguage.nl_NL: return "Dutch";
                case ProvisioningLanguage.en_EN:
                default: return "English";
            }
        }
        /// <summary>
        /// en_EN maps to "Great Britain"; de_DE and any unlisted value give "Germany".
        /// </summary>
        private string ConvertLanguageToCountryTone(ProvisioningLanguage language)
        {
            switch (language)
            {
                case ProvisioningLanguage.fr_FR: return "France";
                case ProvisioningLanguage.it_IT: return "Italy";
                case ProvisioningLanguage.nl_NL: return "Netherlands";
                case ProvisioningLanguage.en_EN: return "Great Britain";
                case ProvisioningLanguage.de_DE: // default is Germany
                default: return "Germany";
            }
        }

        /// <summary>
        /// The password is always written for the "admin" user. A null or empty
        /// LocalWebAccessPassword leaves just "admin:".
        /// </summary>
        private void ConfigureSecuritySettings(Dictionary<int, string> configLines, DeviceConfiguration config)
        {
            SetSecurityParam(configLines, "trust_certificates", "1");
            SetSecurityParam(configLines, "cn_validation", "1");
            SetSecurityParam(configLines, "user_password", "admin:" + config.LocalWebAccessPassword); // user is "root", "guest" or "admin
        }

        /// <summary>
        /// Writes the auto-provisioning, directory and firmware URLs plus fixed access and schedule
        /// settings under the "static." prefix. AutoProvisioning must be non-null.
        /// </summary>
        private void ConfigureStaticParams(Dictionary<int, string> configList, DeviceConfiguration config, string actualFirmware, string actualDeviceTypeId)
        {
            SetStaticParam(configList, "auto_provision.server.url", config.AutoProvisioning.ProvisioningUrl);
            SetStaticParam(configList, "auto_provision.server.username", config.AutoProvisioning.Username);
            SetStaticParam(configList, "auto_provision.server.password", config.AutoProvisioning.Password);
            SetStaticParam(configList, "directory_setting.url", config.DirectorySettingUrl);
            SetStaticParam(configList, "firmware.url", DetermineFirmwareUrl(config, actualFirmware, config.DeviceTargetFirmwareVersion, actualDeviceTypeId));
            // The URL is joined with no separator, so ProvisioningUrl must end in '/': ".../prov/"
            // gives ".../prov/WebItemsLevel.cfg".
            SetStaticParam(configList, "web_item_level.url", config.AutoProvisioning.ProvisioningUrl + WebItemsLevel);
            SetStaticParam(configList, "security.default_access_level", "2"); //VAR
            SetStaticParam(configList, "auto_provision.flexible.enable", "1");
            SetStaticParam(configList, "auto_provision.flexible.interval", "1"); //VAR in days
            SetStaticParam(configList, "auto_provision.flexible.begin_time", "02:00"); //VAR
            SetStaticParam(configList, "auto_provision.flexible.end_time", "04:00"); //VAR
            SetStaticParam(configList, "auto_provision.aes_key_in_file", "0"); //SECURITY: encrypted file
        }

        /// <summary>
        /// Chooses which firmware file to offer. Firmware below the first bridge version is sent
        /// the first bridge file. Firmware at or above the first bridge but below the second is
        /// sent the second bridge file. In both cases the bridge must be below the target. All
        /// other cases get the configured download URL. An empty current or target version yields
        /// an empty URL.
        /// </summary>
        private string DetermineFirmwareUrl(DeviceConfiguration config, string actualFirmwareVersion, string targetFirmwareVersion, string actualDeviceTypeId)
        {
            if(string.IsNullOrEmpty(actualFirmwareVersion) || string.IsNullOrEmpty(targetFirmwareVersion))
            {
                return string.Empty;
            }
            // Both parses throw if the version text is not a dotted number. The target is read
            // from config, which is the same value the caller passes as targetFirmwareVersion.
            var actualVersion = new Version(actualFirmwareVersion);
            var targetVersion = new Version(config.DeviceTargetFirmwareVersion);

            var bridgeFirmwareCfg = IntermediateFirmwares.FirstOrDefault(ifw => ifw.deviceTypeIds.Contains(actualDeviceTypeId));
            var secondBridgeFirmwareCfg = SecondIntermediateFirmwares.FirstOrDefault(ifw => ifw.deviceTypeIds.Contains(actualDeviceTypeId));
            // A device type that is missing from either table is traced as an error and gets the
            // plain download URL with no bridging.
            if(bridgeFirmwareCfg == null || secondBridgeFirmwareCfg == null)
            {
                _logger.Trace(System.Diagnostics.TraceLevel.Error, "GetDeviceContext", $"bridge firmwares not available: {bridgeFirmwareCfg == null} and {secondBridgeFirmwareCfg == null} ");
                return config.DeviceFirmwareDownloadUrl;
            }

            if (actualVersion < bridgeFirmwareCfg.version && bridgeFirmwareCfg.version < targetVersion)
            {
                return ReplaceFilenameInUrl(config.DeviceFirmwareDownloadUrl, bridgeFirmwareCfg.fileName);
            }

            if (bridgeFirmwareCfg.version <= actualVersion && actualVersion < secondBridgeFirmwareCfg.version && secondBridgeFirmwareCfg.version < targetVersion)
            {
                return ReplaceFilenameInUrl(config.DeviceFirmwareDownloadUrl, secondBridgeFirmwareCfg.fileName);
            }

            return config.DeviceFirmwareDownloadUrl;
        }

        /// <summary>
        /// Keeps everything up to the last '/' and appends the new name, so ".../fw/a.rom" becomes
        /// ".../fw/b.rom". A URL with no '/' is returned unchanged.
        /// </summary>
        public static string ReplaceFilenameInUrl(string url, string newFilename)
        {
            int idxLastSlash = url.LastIndexOf("/");

            if (idxLastSlash < 0)
            {
                return url;
            }
            return url.Substring(0, idxLastSlash) + "/" + newFilename;
        }

        /// <summary>
        /// A null SuperSearchUrl is written as an empty value.
        /// </summary>
        private void ConfigureSuperSearch(Dictionary<int, string> configList, DeviceConfiguration config)
        {
            SetParam(configList, "super_search.url", config.SuperSearchUrl);
        }

        private void ConfigureDisplaySettings(Dictionary<int, string> configList)
        {
            SetParam(configList, "screensaver.wait_time", "300");
            SetParam(configList, "phone_setting.backlight_time", "60");
        }

        /// <summary>
        /// LDAP is switched on only when a password is present and the user is logged in. Otherwise
        /// just "ldap.enable = 0" is written, and any other ldap lines in the template stay as they
        /// were.
        /// </summary>
        private void ConfigureLdap(Dictionary<int, string> configList, DeviceConfiguration config)
        {
            if (string.IsNullOrEmpty(config.LdapConfiguration.LdapPassword)
                || !config.HotdeskingConfiguration.LoggedIn)
            {
                SetLdapParam(configList, "enable", "0");
            }
            else
            {
                SetLdapParam(configList, "enable", "1");
                SetLdapParam(configList, "customize_label", config.LdapConfiguration.LdapLabel);
                SetLdapParam(configList, "user", config.LdapConfiguration.LdapUsername);
                SetLdapParam(configList, "password", config.LdapConfiguration.LdapPassword);
                SetLdapParam(configList, "base", config.LdapConfiguration.LdapBaseDn);
                SetLdapParam(configList, "port", config.LdapConfiguration.LdapPort.ToString());
                SetLdapParam(configList, "host", config.LdapConfiguration.LdapServerAddress);
                SetLdapParam(configList, "tls_mode", "0");
                SetLdapParam(configList, "display_name", "%cn");
                SetLdapParam(configList, "numb_attr", "ipPhone telephoneNumber otherIpPhone otherTelephone");
                SetLdapParam(configList, "name_attr", "cn");
                SetLdapParam(configList, "number_filter", "(|(ipPhone=%)(telephoneNumber=%)(otherIpPhone=%)(otherTelephone=%))");
                SetLdapParam(configList, "name_filter", "(|(&(cn=*%)(ipPhone=*))(&(cn=*%)(telephoneNumber=*)))");
                SetLdapParam(configList, "ldap_sort", "1");
            }
        }

        /// <summary>
        /// For each configured key, converts its function to the phone's key type and writes the
        /// entries under "expansion_module.{module}.key.{index}." when KeyModule &gt; 0, or under
        /// "linekey.{index}." otherwise. Type and label are written for every key. Speed-dial and
        /// BLF keys point at the main account. Line keys point at their extension account. Custom
        /// keys enable the enhanced keys and, for hoteling logoff, define list entry 1.
        /// </summary>
        private void ConfigureFunctionKeys(Dictionary<int, string> configList, DeviceConfiguration deviceConfig, string deviceType)
        {
            foreach (var deviceKey in deviceConfig.KeyConfiguration)
            {
                // The branches below are separate if statements, not an else chain, so a key type
                // that none of them matches still gets its type and label written.
                var functionKeyType = YeaLinkLineKeyConverter.ConvertVelvodexLineKeyToYeaLinkLineKey(deviceKey.Function, deviceKey.BlfNumber);

                if (deviceKey.KeyModule > 0)
                {
                    if (functionKeyType == YeaLinkFunctionKeyType.SpeedDial || functionKeyType == YeaLinkFunctionKeyType.BLF)
                    {
                        // Set voip account
                        int accountIndex = GetMainAccountIdx(deviceConfig);
                        // The line value is the 1-based main account number, for example 1 when
                        // the VoIP Account is 0.
                        SetExpansionKeyParam(configList, deviceKey.KeyModule, deviceKey.KeyIndex, "line", accountIndex.ToString());
                        SetExpansionKeyParam(configList, deviceKey.KeyModule, deviceKey.KeyIndex, "value", deviceKey.DialNumber);
                    }
                    if (functionKeyType == YeaLinkFunctionKeyType.Line)
                    {
                        // Set voip account
                        int accountIndex = GetExtensionAccountIdx(deviceConfig, deviceKey.InternalNumber, deviceType);

                        //SWYXV-22016 show Number at Button if more than one extensions are configured (not the regular number)
                        if (accountIndex > 1)
                        {
                            // This overwrites Label on the caller's key object, so the change
                            // persists beyond this call. For a listed extension the index is at
                            // least 2, so its label becomes the internal number; an unlisted one
                            // gets index 1 and keeps its label.
                            deviceKey.Label = deviceKey.InternalNumber;
                        }

                        SetExpansionKeyParam(configList, deviceKey.KeyModule, deviceKey.KeyIndex, "line", accountIndex.ToString());
                    }
                    if (functionKeyType == YeaLinkFunctionKeyType.Custom)
                    {
                        SetFeatureParam(configList, "enhanced_dss_keys.enable", "1");
                        SetParam(configList, "edk.id_mode.enable", "1");
                        if (deviceKey.Function == DeviceKeyFunction.HotelingLogoff) //See VELVODEX-20012
                        {
                            // Every logoff key reuses list entry 1 with the same values, so
                            // several such keys write identical lines.
                            SetEdkParam(configList, "enable", 1, "1");
                            SetEdkParam(configList, "mname", 1, "edk_logoff");
                            SetEdkParam(configList, "action", 1, "$Sxbhotelinglogout$");
                            SetExpansionKeyParam(configList, deviceKey.KeyModule, deviceKey.KeyIndex, "value", "!edk_logoff");
                        }
                    }

                    // "D" formats the enum's underlying integer in decimal.
                    SetExpansionKeyParam(configList, deviceKey.KeyModule, deviceKey.KeyIndex, "type", ((int)functionKeyType).ToString("D"));
                    SetExpansionKeyParam(configList, deviceKey.KeyModule, deviceKey.KeyIndex, "label", deviceKey.Label);
                }
                else
                {
                    if (functionKeyType == YeaLinkFunctionKeyType.SpeedDial || functionKeyType == YeaLinkFunctionKeyType.BLF)
                    {
                        // Set voip account
                        int accountIndex = GetMainAccountIdx(deviceConfig);
                        // Same account rule as on expansion modules, but written under
                        // "linekey.{index}.".
                        SetLinekeyParam(configList, deviceKey.KeyIndex, "line", accountIndex.ToString());
                        SetLinekeyParam(configList, deviceKey.KeyIndex, "value", deviceKey.DialNumber);
                    }
                    if (functionKeyType == YeaLinkFunctionKeyType.Line)
                    {
                        // Set voip account
                        int accountIndex = GetExtensionAccountIdx(deviceConfig, deviceKey.InternalNumber, deviceType);

                        //SWYXV-22016 show Number at Button if more than one extensions are configured (not the regular number)
                        if (accountIndex > 1)
                        {
                            deviceKey.Label = deviceKey.InternalNumber;
                        }

                        SetLinekeyParam(configList, deviceKey.KeyIndex, "line", accountIndex.ToString());
                    }
                    if (functionKeyType == YeaLinkFunctionKeyType.Custom)
                    {
                        SetFeatureParam(configList, "enhanced_dss_keys.enable", "1");
                        SetParam(configList, "edk.id_mode.enable", "1");
                        if (deviceKey.Function == DeviceKeyFunction.HotelingLogoff) //See VELVODEX-20012
                        {
                            SetEdkParam(configList, "enable", 1, "1");
                            SetEdkParam(configList, "mname", 1, "edk_logoff");
                            SetEdkParam(configList, "action", 1, "$Sxbhotelinglogout$");
                            SetLinekeyParam(configList, deviceKey.KeyIndex, "value", "!edk_logoff");
                        }
                    }

                    SetLinekeyParam(configList, deviceKey.KeyIndex, "type", ((int)functionKeyType).ToString("D"));
                    SetLinekeyParam(configList, deviceKey.KeyIndex, "label", deviceKey.Label);
                }
            }
        }

        /// <summary>
        /// Writes the main account's registration under "account.{Account+1}.", so Account 0
        /// becomes account.1. It returns without writing when there is no VoIP configuration.
        /// SipTransportMode must be non-null: "TCP" in any case gives 1, and anything else gives 0.
        /// MWI and dialog-info pickup follow the login state.
        /// </summary>
        private void ConfigureVoipAccountRegister(Dictionary<int, string> configList, SipConfiguration voipConfig, DeviceConfiguration deviceConfig)
        {
            if (voipConfig == null || voipConfig.Type != SipConfigurationType.Voip) return;

            var index = voipConfig.Account;
            var isLoggedIn = deviceConfig.HotdeskingConfiguration.LoggedIn;

            SetAccountParam(configList, index, "enable", "1");
            SetAccountParam(configList, index, "label", voipConfig.DisplayName);
            SetAccountParam(configList, index, "display_name", voipConfig.DisplayName);
            SetAccountParam(configList, index, "auth_name", voipConfig.SipUserName);
            SetAccountParam(configList, index, "user_name", voipConfig.SipUserId);
            SetAccountParam(configList, index, "password", voipConfig.SipPassword);
            SetAccountParam(configList, index, "sip_server.1.address", voipConfig.SipServerAddress);
            SetAccountParam(configList, index, "sip_server.1.port", voipConfig.SipProxyPort.ToString());
            SetAccountParam(configList, index, "sip_server.1.transport_type", voipConfig.SipTransportMode.ToLowerInvariant().Equals("tcp") ? "1" : "0");
            SetAccountParam(configList, index, "unregister_on_reboot", "1");
            SetAccountParam(configList, index, "outbound_proxy_enable", "0"); // we only support UDP for the main account
            SetAccountParam(configList, index, "subscribe_mwi", isLoggedIn ? "1" : "0");
            SetAccountParam(configList, index, "enable_user_equal_phone", "1");
            SetAccountParam(configList, index, "earlymedia", "1");
            SetAccountParam(configList, index, "cid_source_ppi", "1");
            SetAccountParam(configList, index, "strict_replaces_header.enable", "0");

            SetAccountParam(configList, index, "dialoginfo_callpickup", isLoggedIn ? "1" : "0");
        }

        /// <summary>
        /// Adds the CSTA configuration's address and port as the second server on the VoIP
        /// account's slot. Nothing is written when either configuration is missing or mismatched,
        /// or when the CSTA one is used as the system phone.
        /// </summary>
        private void ConfigureCstaAccountRegister(Dictionary<int, string> configList, SipConfiguration cstaConfig, SipConfiguration voipConfig)
        {
            if (cstaConfig == null || voipConfig == null || cstaConfig.Type != SipConfigurationType.Csta || voipConfig.Type != SipConfigurationType.Voip) return;

            if (cstaConfig.UseAsSystemPhone) return;

            var index = voipConfig.Account;

            //Second SIP Stack is in place and will be configured as backup proxy
            SetAccountParam(configList, index, "sip_server.2.address", cstaConfig.SipServerAddress);
            SetAccountParam(configList, index, "sip_server.2.port", cstaConfig.UaCstaProxyPort.ToString());
            SetAccountParam(configList, index, "sip_server.2.transport_type", cstaConfig.SipTransportMode.ToLowerInvariant().Equals("tcp") ? "1" : "0");
        }

        /// <summary>
        /// Writes one extension account at the given zero-based slot, so slot 1 becomes account.2.
        /// It reuses the main account's user ID and first server and passes the extension as
        /// "x-ippbx-ext={Extension}" on the request URI. No password or auth name is written for
        /// it.
        /// </summary>
        private void ConfigureExtensionAccount(Dictionary<int, string> configList, int accountIndex, ExtensionConfiguration extConfig, SipConfiguration voipConfig)
        {
            if (extConfig == null || voipConfig == null || voipConfig.Type != SipConfigurationType.Voip) return;

            SetAccountParam(configList, accountIndex, "enable", "1");
            SetAccountParam(configList, accountIndex, "label", extConfig.DisplayName);
            SetAccountParam(configList, accountIndex, "display_name", extConfig.DisplayName);

            SetAccountParam(configList, accountIndex, "ext_req_uri_param", "x-ippbx-ext=" + extConfig.Extension);
            SetAccountParam(configList, accountIndex, "enabled_account_send_reg.enable", "0");
            SetAccountParam(configList, accountIndex, "user_name", voipConfig.SipUserId);
            //Set SIP-Stack Server same as the one for the main line
            SetAccountParam(configList, accountIndex, "sip_server.1.address", voipConfig.SipServerAddress);
            SetAccountParam(configList, accountIndex, "sip_server.1.port", voipConfig.SipProxyPort.ToString());
            SetAccountParam(configList, accountIndex, "sip_server.1.transport_type", voipConfig.SipTransportMode.ToLowerInvariant().Equals("tcp") ? "1" : "0");
            SetAccountParam(configList, accountIndex, "outbound_proxy_enable", "0");
            SetAccountParam(configList, accountIndex, "enable_user_equal_phone", "1");
            SetAccountParam(configList, accountIndex, "cid_source_ppi", "1");
            SetAccountParam(configList, accountIndex, "strict_replaces_header.enable", "0");
        }


        /// <summary>
        /// Always targets the VoIP account's slot, so both entries go under "account.{Account+1}.".
        /// </summary>
        private void ConfigureDtmfSettings(Dictionary<int, string> configList, SipConfiguration sipConfiguration)
        {
            SetAccountParam(configList, sipConfiguration.Account, "dtmf.info_type", "1");
            SetAccountParam(configList, sipConfiguration.Account, "dtmf.type", "2");
        }

        private void ConfigureSessionTimer(Dictionary<int, string> configList, SipConfiguration sipConfiguration)
        {
            SetAccountParam(configList, sipConfiguration.Account, "session_timer.enable", "1");
            SetAccountParam(configList, sipConfiguration.Account, "session_timer.expires", "90");
            // Session refresh is requested every 90 seconds, with the refresher value 0.
            SetAccountParam(configList, sipConfiguration.Account, "session_timer.refresher", "0"); //UAC = Wert 0, UAS = Wert 1
        }

        /// <summary>
        /// These three settings are written the same way for every group file, regardless of login
        /// or firmware.
        /// </summary>
        private void ConfigureVoicemailCommonSettings(Dictionary<int, string> configList)
        {
            // Show new voicemail pop up on screen and let the phone beep 
            SetFeatureParam(configList, "voice_mail_alert.enable", "1");
            SetFeatureParam(configList, "voice_mail_popup.enable", "1"); // Irrelevant in DCF2 Survivability and full mode. The phone receives a notify in MAC login
            SetFeatureParam(configList, "voice_mail_tone_enable", "1");
        }

        /// <summary>
        /// Points the main account at the voicemail access code "##10". Account 0 gives
        /// "voice_mail.number.1".
        /// </summary>
        private void ConfigureVoicemailMacSettings(Dictionary<int, string> configList, SipConfiguration sipConfiguration)
        {
            string nameSuffix = $"number.{sipConfiguration.Account + 1}";
            SetParam(configList, $"voice_mail.{nameSuffix}", "##10");
        }

        /// <summary>
        /// Defines distinctive-ring entry 2. The text value matches an Alert-Info header and
        /// selects ringer 2.
        /// </summary>
        private void ConfigureRingtoneSettings(Dictionary<int, string> configList)
        {
            SetDistinctiveRingtoneParam(configList, 2, "text", "urn:alert:source:internal");
            SetDistinctiveRingtoneParam(configList, 2, "ringer", "2"); // Soft ring2
        }

        // Visu:
        // - Enable getting the color for BLF from the Yealink Phones it self.
        private void ConfigureVelvodexCustomSettings(Dictionary<int, string> configList)
        {
            // The full name written is "custom." plus the vendor prefix followed by
            // "pickup.enable".
            SetVelvodexCustomParam(configList, "pickup.enable", "1");
        }

        /// <summary>
        /// Sets the codec order for the main account: PCMA at priority 0, PCMU at 1, G.729 at 2 and
        /// G.722 at 3, with Opus disabled.
        /// </summary>
        private void ConfigureCodecSettings(Dictionary<int, string> configList, SipConfiguration sipConfiguration)
        {
            int index = sipConfiguration.Account;

            SetAccountParam(configList, index, "codec.g729.priority", "2");
            SetAccountParam(configList, index, "codec.g729.enable", "1");
            SetAccountParam(configList, index, "codec.g722.priority", "3");
            SetAccountParam(configList, index, "codec.g722.enable", "1");
            SetAccountParam(configList, index, "codec.pcma.enable", "1");
            SetAccountParam(configList, index, "codec.pcma.priority", "0");
            SetAccountParam(configList, index, "codec.pcmu.enable", "1");
            SetAccountParam(configList, index, "codec.pcmu.priority", "1");
            SetAccountParam(configList, index, "codec.opus.enable", "0");
        }

        /// <summary>
        /// Local call history is always off. When logged in, the network history URLs are written;
        /// when logged out, they are written as empty strings. The get URL gets
        /// "?setAllViewed=true" appended. In the delete-entry URL the configured placeholder is
        /// replaced with "$callLogId". That Replace runs only when logged in, and it throws if the
        /// placeholder is null or empty.
        /// </summary>
        private void ConfigureCallJournalSettings(Dictionary<int, string> configList, DeviceConfiguration config)
        {
            var placeholder = config.CallJournalConfiguration.EntryIdPlaceholder;
            var isLoggedIn = config.HotdeskingConfiguration.LoggedIn;

            SetFeatureParam(configList, "save_call_history", "0"); //Local Call History
            SetFeatureParam(configList, "local_network_history.enable", isLoggedIn ? "1" : "0");
            SetFeatureParam(configList, "local_network_history.get_url", isLoggedIn ? config.CallJournalConfiguration.GetUrl + "?" + "setAllViewed=true" : "");
            SetFeatureParam(configList, "local_network_history.delete_url", isLoggedIn ? config.CallJournalConfiguration.DeleteUrl : "");
            SetFeatureParam(configList, "local_network_history.delete_entry_url", isLoggedIn ? config.CallJournalConfiguration.DeleteEntryUrl.Replace(placeholder, "$callLogId") : "");
        }

        /// <summary>
        /// Writes the phone's hoteling setup. When logged in, the request server is the logoff URL
        /// and the status is 1. When logged out, it is the logon URL and the status is 0.
        /// </summary>
        private void ConfigureHotdeskingSettings(Dictionary<int, string> configList, DeviceConfiguration config)
        {
            var isLoggedIn = config.HotdeskingConfiguration.LoggedIn;
            SetHotelingParam(configList, "authentication_mode", isLoggedIn ? "2" : "0");
            SetHotelingParam(configList, "http_request_mode", "3");
            SetHotelingParam(configList, "http_request_server", isLoggedIn ? config.HotdeskingConfiguration.GetLogoffUrl : config.HotdeskingConfiguration.GetLogonUrl);
            SetHotelingParam(configList, "user_status", isLoggedIn ? "1" : "0");
            SetHotelingParam(configList, "persistent_login", "2");
            SetHotelingParam(configList, "login_status.flash_time", "0"); // status flash interval
            SetHotelingParam(configList, "log_out_prompt.time", "0"); // logout popup interval
        }

        /// <summary>
        /// Each Set…Param helper below only builds a dotted name from its prefix and suffix and
        /// hands it to SetParam.
        /// </summary>
        private void SetLinekeyParam(Dictionary<int, string> configList, int index, string nameSuffix, string value)
        {
            string name = $"linekey.{index}.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetExpansionKeyParam(Dictionary<int, string> configList, int keyModuleIndex, int index, string nameSuffix, string value)
        {
            string name = $"expansion_module.{keyModuleIndex}.key.{index}.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetDirectorySettingParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"directory_setting.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetFeatureParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"features.{nameSuffix}";
            SetParam(configList, name, value);
        }

        /// <summary>
        /// The order of the arguments differs from the other indexed helpers: the suffix comes
        /// before the index.
        /// </summary>
        private void SetEdkParam(Dictionary<int, string> configList, string nameSuffix, int index, string value)
        {
            string name = $"edk.edklist.{index}.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetVoiceParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"voice.{nameSuffix}";
            SetParam(configList, name, value);
        }


        private void SetStaticParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"static.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetLdapParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"ldap.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetLocalTimeParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"local_time.{nameSuffix}";
            SetParam(configList, name, value);
        }

        /// <summary>
        /// The prefix is "static.security.". Its full names contain "password", so MaskSecretValue
        /// masks them in the log.
        /// </summary>
        private void SetSecurityParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"static.security.{nameSuffix}";
            SetParam(configList, name, value);
        }

        /// <summary>
        /// index is zero-based and is written 1-based: index 0 gives "account.1.{suffix}".
        /// </summary>
        private void SetAccountParam(Dictionary<int, string> configList, int index, string nameSuffix, string value)
        {
            string name = $"account.{index + 1}.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetHotelingParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"hoteling.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetDistinctiveRingtoneParam(Dictionary<int, string> configList, int index, string nameSuffix, string value)
        {
            string name = $"distinctive_ring_tones.alert_info.{index}.{nameSuffix}";
            SetParam(configList, name, value);
        }

        private void SetVelvodexCustomParam(Dictionary<int, string> configList, string nameSuffix, string value)
        {
            string name = $"custom.velvodex.{nameSuffix}";
            SetParam(configList, name, value);
        }

        /// <summary>
        /// Replaces the first line whose text begins with name, compared case-insensitively as a
        /// prefix, with "name = value"; otherwise it appends the line. A template line that starts
        /// with '#' does not match, so a commented-out default stays and the new line follows it. A
        /// null value gives "name = ".
        /// </summary>
        private void SetParam(Dictionary<int, string> configList, string name, string value)
        {
            var oldValue = configList.FirstOrDefault(x => x.Value.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            // A missing match returns the default pair, whose Value is null. That null is how "not
            // found" is told apart.
            if (oldValue.Value != null)
            {
                string newValue = $"{name} = {value}";
                configList[oldValue.Key] = newValue;
            }
            else
            {
                string newValue = $"{name} = {value}";
                // Keys run from 0 to Count-1 without gaps, so Count is the next free key and
                // appended lines sort after the template.
                int newKey = configList.Count;
                configList.Add(newKey, newValue);
            }
        }

        public ICollection<VendorDeviceInfo> GetSupportedDeviceInfos()
        {
            return YealinkDevices.GetAll();
        }

        public IDeviceTypeInfo GetDeviceTypeInfo()
        {
            return this;
        }

        /// <summary>
        /// Sorts calls into three lists. Inbound calls that reached Connected are received, inbound
        /// calls in any other state are missed, and outbound calls are placed. Calls with any other
        /// direction are dropped.
        /// </summary>
        private CallLogs BuildCallLogs(ICollection<Call> calls)
        {
            var callLogs = new CallLogs();

            foreach (var call in calls)
            {
                switch (call.Direction)
                {
                    case CallDirection.Inbound:
                        if (call.State == CallState.Connected)
                        {
                            callLogs.AddReceived(call);
                        }
                        else
                        {
                            callLogs.AddMissed(call);
                        }
                        break;
                    case CallDirection.Outbound:
                        callLogs.AddPlaced(call);
                        break;
                }
            }
            return callLogs;
        }

        /// <summary>
        /// Maps the empty prefix to the fixed namespace so that elements are written without a
        /// prefix. Because the writer targets a StringBuilder, the XML declaration names UTF-16.
        /// Close flushes the writer into the builder before it is read.
        /// </summary>
        private string SerializeCallLogs(CallLogs callLogs)
        {
            var xmlNameSpace = new XmlSerializerNamespaces();
            xmlNameSpace.Add("", "http://velvodex.com");

            var settings = new XmlWriterSettings() { Indent = true, NamespaceHandling = NamespaceHandling.OmitDuplicates, };
            StringBuilder sb = new StringBuilder();
            var writer = XmlWriter.Create(sb, settings);
            var serializer = new XmlSerializer(typeof(CallLogs));
            serializer.Serialize(writer, callLogs, xmlNameSpace);
            writer.Close();

            return sb.ToString();
        }

        /// <summary>
        /// Builds the three call lists from calls and returns them as indented XML text.
        /// </summary>
        public string FormatCallJournal(ICollection<Call> calls)
        {
            var callLogs = BuildCallLogs(calls);

            return SerializeCallLogs(callLogs);
        }

        /// <summary>
        /// Always returns an empty string, whatever the user agent.
        /// </summary>
        public string GetMacAddressFromSipUserAgentString(string userAgent)
        {
            // this method will only be used for yealink DCFv1.
            // for YL we only support dcfv2
            return string.Empty;
        }

        #region DCF2

        /// <summary>
        /// One bridge-firmware entry: the device types it applies to, its version, and the file
        /// name that is put in place of the download URL's last segment.
        /// </summary>
        private class IntermediateFW
        {
            public string[] deviceTypeIds;
            public Version version;
            public string fileName;
        }

        // These Firmwares will be used to bridge to old firmwares, which do not support Direct Download
        private readonly IntermediateFW[] IntermediateFirmwares = new[]
        {
            new IntermediateFW {deviceTypeIds = new [] { "SIP-T48S", "SIP-T46S", "SIP-T42S", "SIP-T41S"}, version = new Version("66.84.133.1"), fileName = "T46S(T48S,T42S,T41S)-66.84.133.1.rom"},
            new IntermediateFW {deviceTypeIds = new [] { "SIP-CP920" }, version = new Version("78.84.133.1"),  fileName = "CP960-78.84.133.1.rom"},
            new IntermediateFW {deviceTypeIds = new [] { "SIP-CP960" }, version = new Version("73.84.133.1"),  fileName = "CP960-73.84.133.1.rom"}
        };

        /// <summary>
        /// Lookups take the first entry whose device types contain the reported type. A type must
        /// appear in both tables for bridging to apply.
        /// </summary>
        private readonly IntermediateFW[] SecondIntermediateFirmwares = new[]
        {
            new IntermediateFW {deviceTypeIds = new [] { "SIP-T48S", "SIP-T46S", "SIP-T42S", "SIP-T41S"}, version = new Version("66.84.133.11"), fileName = "T46S(T48S,T42S,T41S)-66.84.133.11.rom"},
            new IntermediateFW {deviceTypeIds = new [] { "SIP-CP920" }, version = new Version("78.84.133.5"),  fileName = "CP920-78.84.133.5.rom"},
            new IntermediateFW {deviceTypeIds = new [] { "SIP-CP960" }, version = new Version("73.84.133.3"),  fileName = "CP960-73.84.133.3.rom"}
        };

        #endregion

        #region T4 files

        //Template file names
        private const string MacBootFilename = "mac.boot"; // file order: 1
        /// <summary>
        /// Requests are matched to these names case-sensitively in GetDeviceContext, after the name
        /// and extension are rejoined.
        /// </summary>
        private const string CommonFilename = "common.cfg"; // file order: 2
        private const string MacFilename = "mac.cfg"; // file order: 3
        private const string FavoriteSettingFilename = "favorite_setting.xml"; // Needed for favourites in BLF on T-Series
        private const string SuperSearchFilename = "super_search.xml";
        private const string WallpaperFilename = "YealinkWallpaper.jpg";
        private const string WebItemsLevel = "WebItemsLevel.cfg";
        #endregion

        #region private props

        /// <summary>
        /// Null when the instance comes from the public constructor.
        /// </summary>
        private readonly ILog _logger;
        /// <summary>
        /// GetDeviceContext accepts a device type when one of these entries begins with it.
        /// </summary>
        private readonly List<string> _supportedPhoneTypes = new List<string>
        {
            "SIP-T48S",
            "SIP-T46S",
            "SIP-T42S",
            "SIP-T41S",
            "SIP-CP920",
            "SIP-CP960"
        };

        #endregion
    }
}
