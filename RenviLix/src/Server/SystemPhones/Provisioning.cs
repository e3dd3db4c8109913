/*
 * Finds and holds the vendor provisioning builders loaded as MEF parts, and answers device, MAC
 * and vendor questions by asking each builder in turn. A single instance, created by the static
 * initializer, owns an aggregate catalog; folders are added to or removed from it, and the
 * container is composed again so the builder list reflects the catalogs. At service start the
 * package folder is cleared, enabled vendor packages are activated, the builders are composed and
 * traced, and the stored provisioning URL is brought into the expected form. Other helpers
 * localize phone key labels, turn them back into enum names, and move a device between users with
 * the cache refreshes and notifications that need.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.DCF.Provisioning.Model;
using RenviLix.ChangeManagement;
using RenviLix.RestServices;
using RenviLix.Security;
using RenviLix.Server.Devices;
using RenviLix.Server.SystemPhones;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Win32;
using LanvaNex.Datamanager;

namespace RenviLix.Server.SystemPhones
{

    public class Provisioning
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Phones, typeof(Provisioning));

        private CompositionContainer _compositionContainer;
        /// <summary>
        /// The aggregate catalog that directory catalogs are added to and removed from; the
        /// container reads from it, so catalog changes are seen on the next composition.
        /// </summary>
        private AggregateCatalog _catalog;

        /// <summary>
        /// Every static member below works on this one instance, and nothing replaces it.
        /// </summary>
        private static Provisioning _singleton = new Provisioning();

        /// <summary>
        /// %HOST% is replaced by an IP address or host name while the rest stays fixed, so two URLs
        /// made for the same host are equal text.
        /// </summary>
        private const string ProvisioningUrl = @"http://%HOST%:9200/ippbx/client/v1.0/deviceprovisioning/";

        /// <summary>
        /// Filled by composition with every exported builder; TraceExports treats null as not yet
        /// initialized.
        /// </summary>
        [ImportMany(AllowRecomposition = true)]
        private IEnumerable<IProvisioningFileBuilder> vendorImplementations;

        private Provisioning()
        {
            try
            {
                _catalog = new AggregateCatalog();
                // At first the own assembly is the only catalog; vendor folders are added later
                // through AddFolderCompositionContainer.
                _catalog.Catalogs.Add(new AssemblyCatalog(typeof(Provisioning).Assembly));
                _compositionContainer = new CompositionContainer(_catalog);

                AttributedModelServices.ComposeParts(_compositionContainer, this);
            }
            catch (CompositionException compositionException)
            {
                // A composition failure is only reported on the console; the instance is still
                // created, so later compositions can fill the builders.
                Console.WriteLine(compositionException.ToString());
            }
            catch (ReflectionTypeLoadException typeLoadException)
            {
                // Mono lacks ServiceAuthenticationManager, the base of this assembly's authentication managers, so
                // its types do not all load. The assembly exports no builder: the vendor folders are composed alone.
                ClassTrace.TraceWarning("Provisioning", "Own assembly left out of the catalog: {0}", typeLoadException.Message);
                _catalog = new AggregateCatalog();
                _compositionContainer = new CompositionContainer(_catalog);
                AttributedModelServices.ComposeParts(_compositionContainer, this);
            }
        }

        /// <summary>
        /// Lists each composed builder's type name, assembly name, version and location as one
        /// trace block at Error level, or "none" when the list is empty.
        /// </summary>
        private void TraceExports()
        {
            ClassTrace.Trace("TraceExports", "()", string.Empty);

            if (_singleton?.vendorImplementations == null)
            {
                ClassTrace.Trace("Not yet initialized");
                return;
            }

            ClassTrace.Trace("Active Builder Assemblies:");

            var builder = new StringBuilder();
            if (!_singleton.vendorImplementations.Any())
            {
                builder.AppendLine("none");
            }

            foreach (var provisioning in _singleton.vendorImplementations)
            {
                var version = provisioning.GetType().Assembly.GetName().Version;
                builder.AppendLine($@"{provisioning.GetType().Name} (Assembly:{provisioning.GetType().Assembly.FullName}, {version}) Location: {provisioning.GetType().Assembly.Location}");
            }
           
            STrace.WriteBlock(ClassTrace, TraceLevel.Error, builder.ToString());

        }

        /// <summary>
        /// Everything runs inside one try, so a failure in any step skips the steps after it and is
        /// only traced.
        /// </summary>
        public static void OnServiceStart()
        {
            ClassTrace.Trace("OnServiceStart", "()", string.Empty);

            try
            {
                var baseFolder = new DirectoryInfo(PackageHandler.DllBaseFolder);
                if (!baseFolder.Exists)
                    baseFolder.Create();

                // Every subfolder of the package base folder is removed before packages are
                // activated again; a folder that cannot be deleted stays in place and is only
                // warned about.
                foreach (var directory in new DirectoryInfo(PackageHandler.DllBaseFolder).GetDirectories())
                {
                    try
                    {
                        directory.Delete(true);
                        ClassTrace.Trace("OnServiceStart", "Folder deleted:  {0}", directory.FullName);
                    }
                    catch (Exception exception)
                    {
                        ClassTrace.TraceWarning("OnServiceStart", "Deleting folder {0} failed with {1}", directory.FullName, exception.Message);
                    }
                }

                // activate all installed and enabled packages
                var packages = new PlatformDataAdatper().GetVendorPackages().Where(x => x.State == VendorPackageState.Enabled).ToList();
                foreach (var package in packages)
                    PackageHandler.Activate(package.FileID, false);

                ClassTrace.Trace("Builder implementations found");

                // After all enabled packages are activated, the container is composed once more
                // and the resulting builder list is traced.
                AttributedModelServices.ComposeParts(_singleton._compositionContainer, _singleton);
                _singleton.TraceExports();

                var gc = new DMGlobalConfig();
                // The flag defaults to 1. A stored value that is not an int becomes null through
                // the cast and so takes the else branch.
                var autoDetectUrlData = gc.ReadGlobalConfigItem("DCF", "Provisioning", "AutoDetectUrl", 1, false) as int?;

                var detectedUrl = GetAutoDetectedProvisioningUrl();

                // With auto detection on, the stored URL is overwritten with the detected one at
                // every start.
                if (autoDetectUrlData == 1)
                {
                    gc.WriteGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", detectedUrl);
                }
                else
                {
                    // Without auto detection, the stored URL (or the detected one when none is
                    // stored) is kept if it already equals the template filled with its own host,
                    // ignoring case. Otherwise only its host is kept and the rest is rebuilt from
                    // the template. A stored value that does not parse as a URI makes the Uri
                    // constructor throw, and the outer catch traces it.
                    var urlInDb = gc.ReadGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", detectedUrl, true).ToString();
                    var uri = new Uri(urlInDb);
                    var recreatedUrl = CreateProvisioningUrl(uri.Host);
                    if (recreatedUrl.Equals(urlInDb, StringComparison.InvariantCultureIgnoreCase))
                        return;

                    ClassTrace.TraceWarning($"Format of provisioning url is not valid -> Replace by valid provisioning url. Old url: {urlInDb}, New url: {recreatedUrl}");
                    gc.WriteGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", recreatedUrl);
                }
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("OnServiceStart", "Initializing the device connection framework failed: {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
            }
        }

        /// <summary>
        /// Prefers the IP address stored in the registry; if that is null or empty, uses the host
        /// name DNS returns for "localhost".
        /// </summary>
        public static string GetAutoDetectedProvisioningUrl()
        {
            var ipAddress = IpAddressHelper.GetLocalIpAddressFromRegistry();
            var hostName = !string.IsNullOrEmpty(ipAddress) ? ipAddress : Dns.GetHostEntry("localhost").HostName;
            return ProvisioningUrl.Replace("%HOST%", hostName);
        }

        /// <summary>
        /// Adds a directory catalog for the folder unless one with the same full path, compared
        /// without case, is already present, so repeated calls add it only once. With recompose
        /// set, the container is also composed again and the builders are traced.
        /// </summary>
        internal static void AddFolderCompositionContainer(string folder, bool recompose)
        {
            var directoryCatalog = _singleton._catalog.Catalogs
                .OfType<DirectoryCatalog>()
                .FirstOrDefault(x => x.FullPath.Equals(folder, StringComparison.OrdinalIgnoreCase));

            if (directoryCatalog == null)
                _singleton._catalog.Catalogs.Add(new DirectoryCatalog(folder));

            if (!recompose) return;

            // composition of container
            AttributedModelServices.ComposeParts(_singleton._compositionContainer, _singleton);
            _singleton.TraceExports();
        }

        /// <summary>
        /// Does nothing when no directory catalog has that full path; otherwise removes it and,
        /// with recompose set, composes again and traces the builder list.
        /// </summary>
        internal static void RemoveFolderFromCompositionContainer(string folder, bool recompose)
        {
            var directoryCatalog = _singleton._catalog.Catalogs
                .OfType<DirectoryCatalog>()
                .FirstOrDefault(x => x.FullPath.Equals(folder, StringComparison.OrdinalIgnoreCase));

            if (directoryCatalog == null) return;

            _singleton._catalog.Catalogs.Remove(directoryCatalog);

            if (!recompose) return;

            // composition of container
            AttributedModelServices.ComposeParts(_singleton._compositionContainer, _singleton);
            _singleton.TraceExports();
        }

        /// <summary>
        /// Asks the builders in enumeration order and returns the first non-null context, or null
        /// when none recognizes the request. Select is lazy, so builders after the first match are
        /// not called.
        /// </summary>
        internal static DeviceContext GetVendorDeviceContext(ILog logger, string userAgent, string filename, string ext)
        {
            return _singleton.vendorImplementations
                .Select(x => x.GetDeviceContext(logger, userAgent, filename, ext))
                .FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Uses the same first-match rule as the overload above, but passes only the user agent.
        /// </summary>
        internal static DeviceContext GetVendorDeviceContext(ILog logger, string userAgent)
        {
            return _singleton.vendorImplementations
                .Select(vendorProvisioning => vendorProvisioning.GetDeviceContext(logger, userAgent))
                .FirstOrDefault(context => context != null);
        }

        /// <summary>
        /// Returns the MAC from the first builder that extracts one. vendor becomes the vendor name
        /// of that builder's first supported device info, or stays empty when it lists none. When
        /// no builder matches, the result is null and vendor is empty.
        /// </summary>
        internal static string GetMacAddressFromSipUserAgentString(string userAgent, out string vendor)
        {
            vendor = string.Empty;

            foreach (var vendorProvisioning in _singleton.vendorImplementations)
            {
                var mac= vendorProvisioning.GetDeviceTypeInfo().GetMacAddressFromSipUserAgentString(userAgent);
                if (string.IsNullOrEmpty(mac))
                    continue;

                var info = vendorProvisioning.GetDeviceTypeInfo().GetSupportedDeviceInfos().FirstOrDefault();
                if (info != null)
                    vendor = info.VendorName;
                return mac;
            }

            return null;
        }

        /// <summary>
        /// Concatenates the supported device infos of all builders. A builder that throws is traced
        /// and left out, so the others are still returned.
        /// </summary>
        internal static ICollection<VendorDeviceInfo> GetAllGenericVendorDeviceInfos()
        {
            var res = new List<VendorDeviceInfo>();
            foreach (var vendorProvisioning in _singleton.vendorImplementations)
            {
                try
                {
                    var deviceTypeInfo = vendorProvisioning.GetDeviceTypeInfo();
                    res.AddRange(deviceTypeInfo.GetSupportedDeviceInfos());
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("GetAllGenericVendorDeviceInfos", "Error in vendor assembly: {0}", vendorProvisioning.GetType().Name);
                    ClassTrace.TraceException(ex, true);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the first builder whose supported devices include the device type id, or null
        /// when no builder lists it.
        /// </summary>
        internal static IProvisioningFileBuilder GetVendorImpl(string deviceTypeId, out FirmwareFileType firmwareFileType)
        {
            foreach (var vendorProvisioning in _singleton.vendorImplementations)
            {
                firmwareFileType = FirmwareFileType.Dcf_Firmware;
                // Device type ids are matched without regard to case; firmwareFileType is always
                // Dcf_Firmware whether or not a builder is found.
                if (vendorProvisioning.GetDeviceTypeInfo().GetSupportedDeviceInfos().Any(x => x.DeviceTypeId.Equals(deviceTypeId, StringComparison.OrdinalIgnoreCase)))
                    return vendorProvisioning;
            }

            firmwareFileType = FirmwareFileType.Dcf_Firmware;
            return null;
        }

        /// <summary>
        /// Normalizes the MAC when it parses as hex and otherwise uses it unchanged. It then looks
        /// in the device list cache and falls back to the database, caching what the database
        /// returns. The session id and provisioning URL are set on the returned object on every
        /// call; null is returned when neither source knows the MAC.
        /// </summary>
        internal static DcfProvisioningNotifyInfo GetDcfProvisioningNotifyInfo(int userId, string macAddress)
        {
            string normalizedMacAddress;
            if (MacAddress.TryParseFromHexString(macAddress, out normalizedMacAddress))
            {
                macAddress = normalizedMacAddress;
            }

            var dcfProvisioningNotifyInfo = DeviceListManager.GetDcfProvisioningNotifyInfo(macAddress);
            if (dcfProvisioningNotifyInfo == null)
            {
                dcfProvisioningNotifyInfo = new DcfDataAdapter().GetDcfProvisioningNotifyInfo(macAddress);
                if (dcfProvisioningNotifyInfo != null)
                    DeviceListManager.SetDcfProvisioningNotifyInfo(macAddress, dcfProvisioningNotifyInfo);
            }

            if (dcfProvisioningNotifyInfo == null) return null;

            // The session id is looked up for the given user under the normalized MAC.
            dcfProvisioningNotifyInfo.SipRegisterCallId = DeviceListManager.GetSipUserSessionIdByMacAddress(userId, macAddress);
            dcfProvisioningNotifyInfo.Uri = GetProvisioningUrl();

            return dcfProvisioningNotifyInfo;
        }

        /// <summary>
        /// Returns the stored URL, or an empty string with a warning when none is stored; it does
        /// not fall back to auto detection.
        /// </summary>
        public static string GetProvisioningUrl()
        {
            var url = new DMGlobalConfig().ReadGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", string.Empty, false).ToString();
            if (!string.IsNullOrEmpty(url))
                return url;

            ClassTrace.TraceWarning("ProvisioningUri","Provisioning Uri not set in global config items!");
            return string.Empty;
        }

        /// <summary>
        /// OnServiceStart compares stored URLs against this result to decide whether they need
        /// rewriting.
        /// </summary>
        public static string CreateProvisioningUrl(string host)
        {
            return ProvisioningUrl.Replace("%HOST%", host);
        }

        /// <summary>
        /// Sets each key's label to the localized name of its function. Functions without a
        /// resource keep their label, and a speed dial key keeps its label when it has a dial
        /// number, so only an empty speed dial key gets the generic text.
        /// </summary>
        public static void LocalizeKeyConfig(ICollection<DcfDevicePhoneKeyConfiguration> dcfConfig)
        {
            foreach (var dcfDevicePhoneKeyConfiguration in dcfConfig)
            {
                var res = KeyFunctionToStringResource(dcfDevicePhoneKeyConfiguration.Function);
                if (res == SStringResources.Unknown) continue;

                if (dcfDevicePhoneKeyConfiguration.Function != PhoneKeyFunction.SpeedDial)
                    dcfDevicePhoneKeyConfiguration.Label = SResourceManager.Localize(res);
                // Localize key label for standard speed dial entries
                else if (string.IsNullOrEmpty(dcfDevicePhoneKeyConfiguration.DialNumber))
                    dcfDevicePhoneKeyConfiguration.Label = SResourceManager.Localize(res);
            }
        }

        /// <summary>
        /// Maps each listed key function to its string resource; any other value returns Unknown,
        /// which LocalizeKeyConfig takes as "leave the label unchanged".
        /// </summary>
        public static SStringResources KeyFunctionToStringResource(PhoneKeyFunction function)
        {
            switch (function)
            {
                case PhoneKeyFunction.CallForward:
                    return SStringResources.CallForward;
                case PhoneKeyFunction.CallPickup:
                    return SStringResources.CallPickup;
                case PhoneKeyFunction.Custom:
                    return SStringResources.Custom;
                case PhoneKeyFunction.DND:
                    return SStringResources.DND;
                case PhoneKeyFunction.Headset:
                    return SStringResources.Headset;
                case PhoneKeyFunction.Hold:
                    return SStringResources.Hold;
                case PhoneKeyFunction.Hotline:
                    return SStringResources.Hotline;
                case PhoneKeyFunction.Parking:
                    return SStringResources.Parking;
                case PhoneKeyFunction.Redial:
                    return SStringResources.Redial;
                case PhoneKeyFunction.Speaker:
                    return SStringResources.Speaker;
                case PhoneKeyFunction.SpeedDial:
                    return SStringResources.SpeedDial;
                case PhoneKeyFunction.Transfer:
                    return SStringResources.Transfer;
                case PhoneKeyFunction.UserDefined:
                    return SStringResources.UserDefined;
            }
            return SStringResources.Unknown;
        }

        /// <summary>
        /// Reverses LocalizeKeyConfig: a label equal to the localized function name is replaced by
        /// the enum name, so a Hold key with the localized Hold text becomes "Hold". Speed dial and
        /// user defined keys whose label differs keep it as user text. Every other function gets
        /// the enum name whatever its label was.
        /// </summary>
        internal static void KeyConfigLabelToEnumValue(IEnumerable<UserDcfPhoneKey> keyConfig)
        {
            foreach (var userDcfPhoneKey in keyConfig)
            {
                var functionLabel = SResourceManager.Localize(KeyFunctionToStringResource(userDcfPhoneKey.Function));

                // special handling for speed dial buttons
                if (userDcfPhoneKey.Function == PhoneKeyFunction.SpeedDial && !userDcfPhoneKey.Label.Equals(functionLabel))
                    continue;

                // special handling for user defined keys (which enable individual users to define a name for the key)
                // so don't overwrite the custom user key defined label
                if (userDcfPhoneKey.Function == PhoneKeyFunction.UserDefined && !userDcfPhoneKey.Label.Equals(functionLabel))
                    continue;

                userDcfPhoneKey.Label = userDcfPhoneKey.Function.ToString();
            }
        }

        /// <summary>
        /// Copies the device's speed dial keys to the target user, capped by the target's maximum
        /// name key count. A key whose speed dial index is at or above that count becomes an empty
        /// Custom key at the same position: with a maximum of 10, index 9 is kept and index 10 is
        /// cleared. Without a name key list the maximum is 0, so every speed dial key is cleared.
        /// </summary>
        public static void UpdatePhoneSpeedDialConfiguration(DcfDataAdapter da, string macAddress, int targetUserId)
        {

            // Adopt existing SpeedDial Keys for DefaultDCFUser, when phone is moved to new User user...The limit of SpeedDialKeys has to be checked.. 
            var nameKeyList = new DMClientUserData().GetNameKeyList(targetUserId, "default");
            var maxSpeedDialKeys = nameKeyList?.MaxNameKeyCount ?? 0;

            // Only speed dial keys that have an index are read and written back; the device's
            // other keys are not in the list passed to PutDcfDevicePhoneKeys.
            var currentFunctionList = da.GetDcfKeyConfiguration(macAddress).Where(x => x.Function == PhoneKeyFunction.SpeedDial && x.SpeedDialIndex.HasValue);

            var dcfDevicePhoneKeys = new List<UserDcfPhoneKey>();
            foreach (var funcKey in currentFunctionList)
            {
                if (funcKey.SpeedDialIndex >= maxSpeedDialKeys)
                {
                    dcfDevicePhoneKeys.Add(
                        new UserDcfPhoneKey
                        {
                            Function = PhoneKeyFunction.Custom,
                            SpeedDialIndex = null,
                            Label = string.Empty,
                            DeviceId = funcKey.DeviceID,
                            KeyIndex = funcKey.KeyIndex,
                            KeyModule = funcKey.KeyModule
                        });
                }
                else
                {
                    dcfDevicePhoneKeys.Add(
                        new UserDcfPhoneKey
                        {
                            Function = funcKey.Function,
                            SpeedDialIndex = funcKey.SpeedDialIndex,
                            Label = funcKey.Label,
                            DeviceId = funcKey.DeviceID,
                            KeyIndex = funcKey.KeyIndex,
                            KeyModule = funcKey.KeyModule

                        });
                }
            }

            da.PutDcfDevicePhoneKeys(targetUserId, macAddress, dcfDevicePhoneKeys);
        }

        /// <summary>
        /// Moves the device in the database first, then drops its cached SIP configurations and
        /// refreshes any cached DCF principal for the MAC. Returns false when the device has no
        /// phone id, after the move and credential notification have already happened, and true
        /// once the key update and change notifications are done.
        /// </summary>
        public static bool MoveDevice(DcfDataAdapter da, string macAddress, int sourceUserId, int targetUserId)
        {
            SipCredentials sipCredentials;
            var userDcfDevice = da.MoveDcfDevice(sourceUserId, macAddress, targetUserId, out sipCredentials);
            SipConfigurationCache.Instance.RemoveSipConfigurations(macAddress);
            if (SLoginManager.GetCachedPrincipal(userDcfDevice.MacAddress) is SDcfPrincipal principal)
                principal.Refresh();

            // The credential change is announced only when the move returned credentials.
            if (sipCredentials != null)
                ChangeManager.NotifyUserSipCredentialsChanged(sipCredentials.EntryID, sipCredentials, DataModification.Modified);

            // no phone key configuration without configured phone
            if (string.IsNullOrEmpty(userDcfDevice.PhoneID)) return false;

            var userInfo = new UserDataAdapter().GetUserInfoByUserId(targetUserId);
            // The speed dial update is skipped only when the target user's short name is dcfPool,
            // compared without case; an empty short name still gets the update.
            if (string.IsNullOrEmpty(userInfo.ShortName) || !userInfo.ShortName.Equals("dcfPool", StringComparison.InvariantCultureIgnoreCase))
            {
                UpdatePhoneSpeedDialConfiguration(da, macAddress, targetUserId);
            }

            // The notify info is built with the source user's id, so the SIP session id is looked
            // up under the previous owner, and that user is notified of the change.
            var dcfProvisioningInfo = GetDcfProvisioningNotifyInfo(sourceUserId, userDcfDevice.MacAddress);
            ChangeManager.NotifyUserSystemPhoneChanged(sourceUserId, dcfProvisioningInfo);

            DeviceListManager.SendNotifyMeOnNextNewUserDevice(targetUserId);

            return true;
        }
    }
}
