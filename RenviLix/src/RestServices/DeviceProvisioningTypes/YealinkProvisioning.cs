/*
 * Answers phone provisioning requests over a web service. GetProvisioningFile checks that the
 * request has a MAC address, then picks a template or builds a device configuration from the file
 * type and scope, sets the response content type and returns the stream. For configuration files,
 * group scope gets a common file built from the user's settings, and a reduced variant when the
 * short name is dcfPool; other scopes get a per-MAC file that also loads or creates SIP
 * credentials and announces changes. Failures reach the caller as a WebFaultException carrying a
 * WebApiFault status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using IpPbx.Configuration.Controller;
using IpPbx.DCF.Provisioning.Model;
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Devices;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.WCFUtils;
using UserInfo = IpPbx.Configuration.Model.Info.UserInfo;

namespace RenviLix.RestServices.DeviceProvisioningTypes
{
    /// <summary>
    /// Holds the DistinctBy extension that SetInternalNumberConfiguration uses to drop numbers that
    /// repeat an InternalNumber.
    /// </summary>
    public static class EnumExtension
    {
        /// <summary>
        /// Yields each element whose key has not been seen yet, so the first element per key wins
        /// and input order is kept; with keys 5, 7, 5 only the first two elements come out.
        /// Execution is deferred, and each enumeration starts with an empty set.
        /// </summary>
        public static
            IEnumerable<TSource>
            DistinctBy<TSource, TKey>
            (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already present, which is what filters out
                // duplicates; keys are compared with the default equality comparer.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
    /// <summary>
    /// Builds Yealink provisioning responses for one request, driven by deviceContext.FileType and
    /// Scope from ProvisioningBase.
    /// </summary>
    public class YealinkProvisioning : ProvisioningBase, IProvisioningBase
    {
        private static readonly STraceInfo ClassTrace
            = new STraceInfo(TraceModules.RestServiceModule, typeof(YealinkProvisioning));

        public YealinkProvisioning(DeviceContext deviceContext, SDcfPrincipal dcfPrincipal) : base(deviceContext, dcfPrincipal)
        {
        }

        /// <summary>
        /// Sets the response content type on the given WebOperationContext and returns the file
        /// stream, or throws a WebFaultException.
        /// </summary>
        public Stream GetProvisioningFile(WebOperationContext webOperationContext)
        {
            try
            {
                // Runs first, so a request without a MAC address fails with 404 before any user or
                // device lookup.
                InitialValidation();
                var userDcfDevice = GetRequestedUserDcfDevice();
                Stream fileStream = null;

                // File types not listed here leave fileStream null and end in the 404 below.
                switch (deviceContext.FileType)
                {
                    case FileType.General:
                        fileStream = GetFileStream(PreDefinedFileCategory.Template_General);
                        webOperationContext.OutgoingResponse.ContentType = "application/xml";
                        break;

                    // These three types use the same general template as FileType.General but are
                    // sent as text/html instead of application/xml.
                    case FileType.Favorite:
                    case FileType.SuperSearch:
                    case FileType.Wizard:
                        fileStream = GetFileStream(PreDefinedFileCategory.Template_General);
                        webOperationContext.OutgoingResponse.ContentType = "text/html";
                        break;

                    case FileType.SuperSearchEntry:
                        fileStream = GetFileStream(PreDefinedFileCategory.Template_YealinkMphone);
                        webOperationContext.OutgoingResponse.ContentType = "text/html";
                        break;

                    case FileType.Configuration:
                        // Group scope (the common file IpPbx.DCF.Provisioning.Yealink names) gets the common file, built from the user's stored settings.
                        // Any other scope gets the per-MAC file, which also sets up SIP
                        // credentials.
                        fileStream = deviceContext.Scope == IpPbx.DCF.Provisioning.Model.Scope.Group ? GetCommonFileStream(userDcfDevice) : GetMacFileStream(userDcfDevice);
                        webOperationContext.OutgoingResponse.ContentType = "text/html";
                        break;
                }

                // A null stream, whether from an unlisted file type or from GetFileStream, becomes
                // a 404 fault.
                if (fileStream != null)
                {
                    return fileStream;
                }
                var webApiFault = SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, "GetProvisioningFile: Requested file not found!");
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
            catch (WebFaultException<WebApiFault>)
            {
                // Faults raised on purpose, such as the 404s from InitialValidation or above, are
                // rethrown unchanged so they keep their status and do not pass through
                // HandleException.
                throw;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("GetProvisioningFile", "Failed with {0}", exception.Message);
                // Any other exception is traced and mapped by SDiagnostics.HandleException to a
                // WebApiFault whose HttpStatusCode becomes the response status.
                var webApiFault = SDiagnostics.HandleException(exception);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }

        private void InitialValidation()
        {
            // Only a null or empty MAC address fails; any other string passes, with no format
            // check here.
            if (!string.IsNullOrEmpty(deviceContext.MacAddress))
            {
                return;
            }

            var webApiFault = SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, "InitialValidation: Phone has no mac address set!");
            throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
        }

        /// <summary>
        /// Builds the group-scope file from the user tied to the requested device and chooses the
        /// pool or regular variant by short name.
        /// </summary>
        private Stream GetCommonFileStream(IpPbx.Configuration.Model.Entities.UserDcfDevice userDcfDevice)
        {
            ClassTrace.TraceVerbose("GetCommonFileStream", "()", string.Empty);
            var userInfo = new UserDataAdapter().GetUserInfoByUserId(userDcfDevice.UserID);

            // The dcfPool test ignores case, so DCFPOOL also selects the pool variant; a null or
            // empty short name falls through to the regular path.
            if (!string.IsNullOrEmpty(userInfo.ShortName) && userInfo.ShortName.Equals("dcfPool", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetFileStream(ConfigureDeviceForPoolUser(userDcfDevice, userInfo));
            }
            return GetFileStream(ConfigureDeviceForRegularUser(userDcfDevice, userInfo));
        }

        /// <summary>
        /// Produces a logged-in configuration. Compared with the pool variant, it adds TLS
        /// certificate download paths, call journal, user function keys, LDAP, extensions, and
        /// directory and super search URLs.
        /// </summary>
        private DeviceConfiguration ConfigureDeviceForRegularUser(IpPbx.Configuration.Model.Entities.UserDcfDevice userDcfDevice, UserInfo userInfo)
        {
            // The provisioning base is joined to file names by plain concatenation here and in the
            // URL setters, so it must already end where a file name can follow.
            string provisioningUri = Provisioning.GetProvisioningUrl();
            var deviceConfiguration = new DeviceConfiguration
            {
                HotdeskingConfiguration = {LoggedIn = true},
                SipTlsClientCertificateChainDownloadPath = provisioningUri + "sipsclientcertificates.p12",
                SipTlsServerCertificateChainDownloadPath = provisioningUri + "sipsservercertificates.p12",
            };

            SetProvisioningConfiguration(deviceConfiguration, userDcfDevice, provisioningUri);
            SetCallJournalConfiguration(deviceConfiguration, provisioningUri);
            SetLanguageAndCultureConfiguration(deviceConfiguration, userInfo.LocationId);
            SetLocalWebAccessSettings(deviceConfiguration);
            // Updates the device entity from the request context before the firmware step, which
            // receives the same device object.
            UpdateUserDcfDeviceByDeviceContext(userDcfDevice);
            SetFirmwareConfiguration(deviceConfiguration, userDcfDevice);
            SetCertificateThumbprints(deviceConfiguration, userDcfDevice.UserID);
            SetFunctionKeyConfiguration(deviceConfiguration, userDcfDevice.UserID);
            SetLdapConfiguration(deviceConfiguration);
            SetInternalNumberConfiguration(deviceConfiguration, userDcfDevice);
            SetDirectorySettingUrl(deviceConfiguration, provisioningUri);
            SetSuperSearchUrl(deviceConfiguration, provisioningUri);

            return deviceConfiguration;
        }

        /// <summary>
        /// Produces a logged-out configuration with only provisioning, language, web access,
        /// firmware, certificate thumbprints and pool function keys, and leaves out user numbers
        /// and URLs.
        /// </summary>
        private DeviceConfiguration ConfigureDeviceForPoolUser(IpPbx.Configuration.Model.Entities.UserDcfDevice userDcfDevice, UserInfo userInfo)
        {
            var deviceConfiguration = new DeviceConfiguration
            {
                HotdeskingConfiguration = { LoggedIn = false },
            };
            
            SetProvisioningConfiguration(deviceConfiguration, userDcfDevice, Provisioning.GetProvisioningUrl());
            SetLanguageAndCultureConfiguration(deviceConfiguration, userInfo.LocationId);
            SetLocalWebAccessSettings(deviceConfiguration);
            UpdateUserDcfDeviceByDeviceContext(userDcfDevice);
            SetFirmwareConfiguration(deviceConfiguration, userDcfDevice);
            SetCertificateThumbprints(deviceConfiguration, userDcfDevice.UserID);
            SetPoolUserFunctionKeyConfiguration(deviceConfiguration);
            return deviceConfiguration;
        }

        /// <summary>
        /// Builds the per-MAC file: hot-desking state, extensions and SIP settings. It creates or
        /// updates stored SIP credentials when the cached configuration cannot be applied.
        /// </summary>
        private Stream GetMacFileStream(IpPbx.Configuration.Model.Entities.UserDcfDevice userDcfDevice)
        {
            ClassTrace.TraceVerbose("GetMacFileStream", "()", string.Empty);
            var userInfo = new UserDataAdapter().GetUserInfoByUserId(userDcfDevice.UserID);

            // Uses the same case-insensitive dcfPool test as GetCommonFileStream; a pool user gets
            // LoggedIn false.
            bool isPooluser = !string.IsNullOrEmpty(userInfo.ShortName) && userInfo.ShortName.Equals("dcfPool", StringComparison.InvariantCultureIgnoreCase);

            var deviceConfiguration = new DeviceConfiguration
            {
                HotdeskingConfiguration = { LoggedIn = !isPooluser },
            };
            
            SetHotdeskingConfiguration(deviceConfiguration);

            var ctiConfigurationResult = new IpPbx.Web.Controller.MobileClientDataAdapter().GetCtiConfiguration(userDcfDevice.UserID);
            // A missing UseAsSystemPhone value counts as false.
            bool useAsSystemPhone = ctiConfigurationResult.UseAsSystemPhone ?? false;

            SetInternalNumberConfiguration(deviceConfiguration, userDcfDevice);

            string sipTransportMode = GetSipTransportMode(userInfo.UserId, "UDP");
            // Read before the cache attempt, so the Created or Modified choice below reflects the
            // database state before any setup; null means no stored credentials.
            IpPbx.Configuration.Model.SipCredentials sipCredentialsFromDatabase = GetSipCredentialsFromDatabase(userInfo.UserId);

            // A false result triggers the database path; a true result skips all change
            // notifications.
            if (!SetSipConfigurationFromCache(deviceConfiguration, sipCredentialsFromDatabase, useAsSystemPhone, sipTransportMode))
            {
                ClassTrace.TraceInfo("GetMacFileStream", "Load Sip Configuration from cache failed -> Create new or update existing DB sip credentials!", string.Empty);
                IpPbx.Configuration.Model.SipCredentials sipCredentialsAfterSetup = CreateOrUpdateSipCredentials(deviceConfiguration, userInfo, useAsSystemPhone, sipTransportMode);

                // If no credentials were found earlier, the new ones are announced as Created;
                // otherwise they are announced as Modified.
                if (sipCredentialsFromDatabase == null)
                {
                    ClassTrace.TraceInfo("GetMacFileStream", "Notify data caches that new sip credentials have been created.", string.Empty);
                    HandleChangeManagementForSipCredentials(userInfo, sipCredentialsAfterSetup, DataModification.Created);
                }
                else
                {
                    ClassTrace.TraceInfo("GetMacFileStream", "Notify data caches that sip credentials have been modified.", string.Empty);
                    HandleChangeManagementForSipCredentials(userInfo, sipCredentialsAfterSetup, DataModification.Modified);
                }

                // Device configuration listeners are told about the change whenever credentials
                // were set up, in both the Created and Modified branches.
                ChangeManager.NotifyDcfDeviceConfigurationChanged(userDcfDevice.UserID, IpPbx.Configuration.Model.Info.DcfDeviceInfo.FromUserDevice(userDcfDevice, sipCredentialsAfterSetup), DataModification.Modified);

                // Notify info may be absent for this MAC; when it is present, its SipUserId is
                // kept in step with the new credentials.
                var dcfProvisioningNotifyInfo = DeviceListManager.GetDcfProvisioningNotifyInfo(deviceContext.MacAddress);
                if (dcfProvisioningNotifyInfo != null)
                {
                    dcfProvisioningNotifyInfo.SipUserId = sipCredentialsAfterSetup.SIPUserID;
                }
            }
            
            return GetFileStream(deviceConfiguration);
        }

        /// <summary>
        /// Resolves the transport mode in three steps: the user's SIPTransportMode profile element,
        /// then the global Client/SIP/DefaultTransportMode item, then defaultTransportMode. With
        /// neither setting present, a call with "UDP" returns "UDP".
        /// </summary>
        private string GetSipTransportMode(int userId, string defaultTransportMode)
        {
            ClassTrace.TraceVerbose("GetSipTransportMode", "()", string.Empty);
            
            string sipTransportMode = string.Empty;

            string[] elementNames = { "SIPTransportMode" };
            var userProfileElements = BlobManager.GetUserProfileElements(userId, elementNames);
            if (userProfileElements != null && userProfileElements.Length > 0)
            {
                // The array is non-empty here, but its first element or ValueString may still be
                // null, and null is treated like empty below.
                sipTransportMode = userProfileElements.FirstOrDefault()?.ValueString;
            }

            if (!string.IsNullOrEmpty(sipTransportMode))
            {
                ClassTrace.TraceVerbose($"SipTransportMode determined for user with id {userId}: {sipTransportMode}");
                return sipTransportMode;
            }
            string globalTransportMode = new DMGlobalConfig().ReadGlobalConfigItem(
                "Client",
                "SIP",
                "DefaultTransportMode",
                string.Empty,
                false).ToString();
            // An empty global value falls through to the caller's default.
            if (!string.IsNullOrEmpty(globalTransportMode))
            {
                ClassTrace.TraceVerbose("No user specific transport mode set but found global setting: " + globalTransportMode);
                return globalTransportMode;
            }
            
            ClassTrace.TraceVerbose("No setting for transport type in database found -> Use default: " + defaultTransportMode);
            return defaultTransportMode;

        }

        private static void SetDirectorySettingUrl(DeviceConfiguration deviceConfiguration, string provisioningUri)
        {
            ClassTrace.TraceInfo("SetDirectorySettingUrl", "Settings Directory Setting Url.", string.Empty);
            deviceConfiguration.DirectorySettingUrl = $"{provisioningUri}" + "favorite_setting.xml";
        }

        private static void SetSuperSearchUrl(DeviceConfiguration deviceConfiguration, string provisioningUri)
        {
            ClassTrace.TraceInfo("SetSuperSearchUrl", "Settings Supersearch Url.", string.Empty);
            deviceConfiguration.SuperSearchUrl = $"{provisioningUri}" + "super_search.xml";
        }

        /// <summary>
        /// Fills ExtensionConfigurations with the user's internal, private and public numbers, one
        /// entry per distinct InternalNumber.
        /// </summary>
        private static void SetInternalNumberConfiguration(
            DeviceConfiguration deviceConfiguration,
            IpPbx.Configuration.Model.Entities.UserDcfDevice userDcfDevice)
        {
            ClassTrace.TraceVerbose("SetInternalNumberConfiguration", "()", string.Empty);
            var numbers = new IpPbx.Web.Controller.MobileClientDataAdapter().GetNumbers(userDcfDevice.UserID);
            ClassTrace.TraceInfo("SetInternalNumberConfiguration", $"Found {numbers.Count} numbers for User {userDcfDevice.UserID}", string.Empty);
            // Duplicates are dropped before sorting, so the first entry per InternalNumber in the
            // adapter's order survives. The sort key is the type's integer followed by the number,
            // compared as text: with type value 1, numbers 200 and 30 give "1200" and "130", so
            // 200 sorts first.
            deviceConfiguration.ExtensionConfigurations = numbers.Where(n => n.Type == NumberType.Internal || n.Type == NumberType.Private || n.Type == NumberType.Public)
                .DistinctBy(n => n.InternalNumber).OrderBy(n => $"{(int)n.Type}{n.InternalNumber}")
                .Select(n => new ExtensionConfiguration { DisplayName = DisplayNameFromNumber(n), Extension = n.InternalNumber }).ToList();
            ClassTrace.TraceInfo("SetInternalNumberConfiguration", $"Created {deviceConfiguration.ExtensionConfigurations.Count} ExtensionConfigurations from these numbers", string.Empty);
        }

        /// <summary>
        /// Formats a label as number, dash, owner; for example, 123 with owner Reception gives "123
        /// - Reception".
        /// </summary>
        private static string DisplayNameFromNumber(Number n)
        {
            switch (n.Type)
            {
                case NumberType.Internal:
                case NumberType.Private:
                case NumberType.Public:
                    return $"{n.InternalNumber} - {n.Owner}";
                // Unreachable from SetInternalNumberConfiguration, whose filter passes only the
                // three types above.
                default:
                    return string.Empty;
            }
        }
    }
}
