/*
 * Exposes DCF desk-phone administration as a single shared WCF service instance that takes
 * concurrent calls: provisioning and firmware URLs, device records and their assignment to users,
 * phone keys and key modules, vendor packages, firmware and logo entries, the HTTPS root
 * certificate and RPS registration. Most operations follow one pattern: record the call for
 * diagnostics, assert the caller's role, do the work through a data adapter, a DMGlobalConfig
 * section or the Provisioning helpers created per call, then raise a ChangeManager notification so
 * dependent components and phones pick up the change. User id 0 means "unassigned" to callers, and
 * the service translates it to and from the id of the user with short name "dcfPool". Most
 * operations trace failures and rethrow them to the client as FaultException<TException> built by
 * SSoapException.CreateTException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using IpPbxCDSSharedServiceLib.Services;
using IpPbx.Cloud.RegistrationApi;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.Configuration.Model.RedirectProvisioningService;
using IpPbx.DCF.Provisioning.Model;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using IpPbx.Configuration.Controller.Model;
using RenviLix.ChangeManagement;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.PowerCloud;
using RenviLix.Server.Devices;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using SServerContext = IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext;

namespace RenviLix.WebServices
{
    /// <summary>
    /// WCF DCF Webservice which is responsible for:
    /// - Managing DCF HW-Phone specific device admin settings
    /// - Managing DCF HW-Phone Device specific settings
    /// - Managing DCF HW-Phone settings
    /// - Managing DCF HW-Phone Keys (favourites)
    /// - Managing DCF HW-Phone Firmware
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue)]
    public class CDcfFacadeImpl : IDcfFacade
    {
        /// <summary>
        /// Static trace source shared by every operation. It is the only static state the class
        /// owns; the role arrays below are instance fields of the one shared service object and are
        /// never written here.
        /// </summary>
        static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new STraceInfo(TraceModules.AdministrationService, typeof(CDcfFacadeImpl));

        /// <summary>
        /// Allowed login roles are membership of admin or user
        /// </summary>
        public BuildInRoles[] accessRoles = {BuildInRoles.RoleAnyUser};

        /// <summary>
        /// Allowed write login roles are 'IPPBX DCF Manager', 'IPPBX Administrator' or 'IPPBX System Administrator' 
        /// </summary>
        public BuildInRoles[] writeRoles = {BuildInRoles.RoleDcfManager, BuildInRoles.RoleAdministrator, BuildInRoles.RoleSystemAdministrator};

        #region Common
        /// <summary>
        /// Simple web service connectivity 
        /// </summary>
        public void Ping()
        {
        }

        /// <summary>
        /// Get supported client versions
        /// </summary>
        /// <returns>List of all client versions supported by the server</returns>
        public string[] GetSupportedClientVersions()
        {
            // Registers the incoming call with the diagnostics helper before any work is done. The
            // same call opens most operations.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // No role check is made, so a client can learn which client versions the server
                // accepts before it has any specific role.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                // Any failure is traced and turned into a SOAP fault, so the client always sees a
                // FaultException<TException> rather than a raw .NET exception.
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                // no exceptions known here
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the id of the current user
        /// </summary>
        /// <returns>User id from IpPBX</returns>
        public int GetCurrentUserID()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // Only an authenticated caller may learn its own IpPbx user id; the assertion
                // throws when this role is missing, and the catch below turns that into a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAuthenticatedUser);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the current user's id and hands back the user name through the out parameter;
        /// both come from the calling principal after the same authenticated-user check as
        /// GetCurrentUserID.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAuthenticatedUser);
                int UserID = CalleNex.GetCurrentIpPbxUserID();
                // The out parameter is assigned only on success; when an exception is raised the
                // method leaves by the throw, so no value reaches the client.
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return UserID;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Check the versions of the IpPBXCDSSharedServiceLib and the IpPBXSharedLib used in the admin client. If the admin client is too old, an exception is thrown
        /// </summary>
        public void CheckVersion()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The client version carried in the current server context must be an exact key of
                // the supported-versions dictionary; any other value, including an unknown or
                // newer one, is rejected.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))
                {
                    // The error carries the list of supported versions and the version the client
                    // sent, so the admin client can show both.
                    throw new SConfigDataException(SMessageResources.IDS_ADMIN_TOO_OLD_ERROR, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns false if the current user does not have the specified role;
        /// returns true if the current user has either the specified role or
        /// a higher role.
        /// </summary>
        /// <param name="role">Role to check</param>
        /// <returns>true if current user has role; otherwise false.</returns>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                // The role assertion doubles as the check: if it returns without throwing, the
                // caller holds the role.
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                // A security access failure is the expected "no" answer and becomes false; any
                // other failure is still reported to the client as a fault.
                return false;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the possible IpPbxCds server user names of the current user (IpPbxCds server user name may differ from login name under certain circumstances; e.g. when active directory users are used)
        /// </summary>
        /// <returns>List of possible names</returns>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                // No role assertion is made here; the names are derived from the calling principal
                // itself.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Get the request time out
        /// </summary>
        /// <returns>Request timeout </returns>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                // The shared helper reads the timeout; this facade only adds the diagnostics and
                // the fault conversion.
                return WCFUtils.SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #endregion

        #region DCF device administration

        /// <summary>
        /// Get provisioning URL to be used by the IpPbxCds services for DCF. (used to update phone configurations)
        /// </summary>
        /// <returns>The current provisioning URL.</returns>
        public string GetProvisioningUrl()
        {
            // Read-only access: no role is asserted, so any caller that reaches the service can
            // read the URL.
            ClassTrace.TraceVerbose("GetProvisioningUrl", "()", string.Empty);
            try
            {
                return Provisioning.GetProvisioningUrl();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetProvisioningUrl", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Set provisioning URL to be used by the IpPbxCds services for DCF. (used to update phone configurations)
        /// </summary>
        public void SetProvisioningUrl(string provisioningUrl)
        {
            ClassTrace.TraceVerbose("SetProvisioningUrl", "()", string.Empty);
            try
            {
                // Changing the URL requires one of the write roles (DCF manager, administrator or
                // system administrator).
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                if (string.IsNullOrWhiteSpace(provisioningUrl))
                {
                    throw new System.ComponentModel.DataAnnotations.ValidationException("Provisioning Url must not be null or empty.");
                }
                // The Uri constructor throws on text that is not an absolute URI; that exception
                // reaches the catch below and is reported like the validation errors.
                Uri inputProvUri = new Uri(provisioningUrl);
                // A reference URL is built for the same host as the input, so the host is free to
                // choose while scheme, port and path must match the server's own layout. For
                // example, if the input differs from the reference only in its port, the port
                // check below rejects it and names the required port.
                Uri defaultProvUri = new Uri(Provisioning.CreateProvisioningUrl(inputProvUri.Host));
                // Scheme and path are compared case-insensitively; the port is compared as a
                // number.
                if (!inputProvUri.Scheme.Equals(defaultProvUri.Scheme, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new System.ComponentModel.DataAnnotations.ValidationException("Provisioning Url scheme does not match. Scheme '" + defaultProvUri.Scheme + "' must be used.");
                }
                if (inputProvUri.Port != defaultProvUri.Port)
                {
                    throw new System.ComponentModel.DataAnnotations.ValidationException(String.Format("Provisioning Url port does not match. Port '{0}' must be used.", defaultProvUri.Port));
                }
                if (!inputProvUri.AbsolutePath.Equals(defaultProvUri.AbsolutePath, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new System.ComponentModel.DataAnnotations.ValidationException("Provisioning Url suffix does not match. Suffix '" + defaultProvUri.AbsolutePath + "' must be used.");
                }

                DMGlobalConfig configManager = new DMGlobalConfig();
                // Stored under section DCF, group Provisioning, key ProvisioningUri;
                // SetProvisioningUrlByAutoDetection writes the same key, so whichever of the two
                // runs last wins.
                configManager.WriteGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", provisioningUrl);

                // Listeners are told about the new URL only after it has been written, so they
                // read a stored value.
                ChangeManager.NotifyProvisioningSettingsChanged(new IpPbx.Configuration.Model.Info.ProvisioningSettings { ProvisioningUrl = provisioningUrl }, DataModification.Modified);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetProvisioningUrl", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                // Unlike the other operations, the exception message is also passed as the fault
                // reason, so the client can show the validation text directly.
                throw new FaultException<TException>(SSoapException.CreateTException(ex), ex.Message);
            }
        }

        /// <summary>
        /// Replaces the stored provisioning URL with the one Provisioning detects automatically and
        /// notifies listeners, exactly as SetProvisioningUrl does but without any scheme, port or
        /// path validation.
        /// </summary>
        public void SetProvisioningUrlByAutoDetection()
        {
            ClassTrace.TraceVerbose("SetProvisioningUrlByAutoDetection", "()", string.Empty);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                // The detected value is written as returned; it is not checked against the
                // reference URL as a hand-entered one is.
                string autoProvUrl = Provisioning.GetAutoDetectedProvisioningUrl();
                DMGlobalConfig configManager = new DMGlobalConfig();
                configManager.WriteGlobalConfigItem("DCF", "Provisioning", "ProvisioningUri", autoProvUrl);

                ChangeManager.NotifyProvisioningSettingsChanged(new IpPbx.Configuration.Model.Info.ProvisioningSettings { ProvisioningUrl = autoProvUrl }, DataModification.Modified);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetProvisioningUrlByAutoDetection", "Failed with {0}",ex.Message);
                 ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Persists whether the provisioning URL should be detected automatically; this only stores
        /// the flag and does not itself change the stored URL.
        /// </summary>
        public void SetAutoDetectUrlFlag(bool autoDetect)
        {
            ClassTrace.TraceVerbose("SetAutoDetectUrlFlag", "()", string.Empty);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMGlobalConfig configManager = new DMGlobalConfig();
                // The flag is stored as an integer: true becomes 1 and false becomes 0.
                configManager.WriteGlobalConfigItem("DCF", "Provisioning", "AutoDetectUrl", Convert.ToInt32(autoDetect));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetAutoDetectUrlFlag", "Failed with {0}", ex.Message);
                 ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool GetAutoDetectUrlFlag()
        {
            ClassTrace.TraceVerbose("GetAutoDetectUrlFlag", "()", string.Empty);
            try
            {
                DMGlobalConfig configManager = new DMGlobalConfig();
                // When nothing is stored the default 1 is used, so automatic detection counts as
                // on until it is explicitly switched off; any non-zero stored value also reads as
                // true.
                return Convert.ToBoolean(configManager.ReadGlobalConfigItem("DCF", "Provisioning", "AutoDetectUrl", 1, false));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAutoDetectUrlFlag", "Failed with {0}", ex.Message);
                 ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Change action of dcf device
        /// </summary>
        public DcfDeviceInfo PutDcfDeviceAction(int? userId, string macAddress, DcfDeviceAction action)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "PutDcfDeviceAction", false);
            try
            {
                // Device actions may only be changed by a caller holding the DCF client role.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // A missing user id is resolved from the device's MAC address; the resolved id
                // then passes through the same "0 means unassigned" mapping as an id supplied by
                // the client.
                if (!userId.HasValue) //appClient doesn't know assigned userId -> lookup at server
                    userId = dcfDataAdapter.GetDeviceUserId(macAddress);
                if (userId.Value == 0) //unassigned
                {
                    UserDataAdapter userAdapter = new UserDataAdapter();
                    // Unassigned devices live under the user whose short name is "dcfPool", so 0
                    // is replaced by that user's real id before the database is touched.
                    userId = userAdapter.GetUserIdByShortname("dcfPool");
                }
                ClassTrace.TraceVerbose("PutDcfDeviceAction", "(userId: '{0}', macAddress: {1}, action: {2})", userId.Value, macAddress, action);
                // Only the action column is changed; the three null arguments leave the device's
                // other settings as they are.
                dcfDataAdapter.UpdateDcfDevice(userId.Value, macAddress, null, null, null, action);
                // The device is re-read after the update so the notification and the return value
                // show the stored state, not the request.
                var deviceInfo = dcfDataAdapter.GetDcfDeviceInfo(userId.Value, macAddress);
                ChangeManager.NotifyDcfDeviceConfigurationChanged(deviceInfo.UserId, deviceInfo, DataModification.Modified);
                // The cached login principal for the MAC address is dropped so the device's next
                // login is evaluated against the changed action.
                SLoginManager.RemovePrincipalFromCache(deviceInfo.MacAddress);
                return deviceInfo;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("PutDcfDeviceAction", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Create a new DcfDevice.
        /// </summary>
        public DcfDeviceInfo CreateUserPhone(int userId, string macAddress, string pin)
        {
            // The diagnostics call sits inside the try here, so even a failure while recording the
            // call becomes a fault.
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "CreateUserPhone", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                string parsedMacAddress;
                // The MAC address is normalised by the parser; the parsed form, not the raw input,
                // is what gets stored. Input the parser rejects stops the call before anything is
                // written.
                if (!MacAddress.TryParseFromHexString(macAddress, out parsedMacAddress))
                {
                    throw new SArgumentException(string.Format("MacAddress '{0}' is invalid", macAddress));
                }

                if (userId == 0)
                {
                    UserDataAdapter userAdapter = new UserDataAdapter();
                    // As in PutDcfDeviceAction, user id 0 is mapped to the "dcfPool" user, and
                    // that mapped id is also the one used in the creation notification below.
                    userId = userAdapter.GetUserIdByShortname("dcfPool");
                }

                // The adapter returns the stored device info, which is what both the notification
                // and the caller receive.
                DcfDeviceInfo deviceInfo = dcfDataAdapter.AddUserPhoneDevice(new UserDcfDevice { UserID = userId, MacAddress = parsedMacAddress, Pin = pin });
                ChangeManager.NotifyDcfDeviceConfigurationChanged(userId, deviceInfo, DataModification.Created);
                return deviceInfo;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CreatePhone", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Records the call and returns null without inspecting or replacing anything; no role is
        /// asserted and none of the arguments is used.
        /// </summary>
        public DcfFirmwareReplacementInfo GetFirmwareInfoAndReplace(string phoneTypeId, string originalfilename, Guid tempFileId, bool replace)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetFirmwareReplacementInfo", false);
            ClassTrace.TraceVerbose("GetFirmwareReplacementInfo", "()");
            return null;
        }

        public bool ReplaceDeviceLogo(string phoneTypeId, string originalfilename, Guid tempFileId)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "ReplaceDeviceLogo", false);
            ClassTrace.TraceVerbose("ReplaceDeviceLogo", "()");
            try
            {
                // Replacing a logo is limited to the DCF manager role.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);

                FirmwareFileType fileType = FirmwareFileType.Dcf_Logo;
                // The vendor lookup reports through the out parameter which file type the vendor
                // handles for this phone type; the initial value is overwritten by that call.
                IpPbx.DCF.Provisioning.Model.IProvisioningFileBuilder vendorImpl = Provisioning.GetVendorImpl(phoneTypeId, out fileType);
                if (vendorImpl == null)
                {
                    throw new SArgumentException(string.Format("No vendor found supporting deviceTypId: {0}", phoneTypeId));
                }
                // Only a vendor reporting the firmware file type is accepted, and the type is then
                // switched to logo for the rest of the method; every other reported type ends the
                // call with an argument exception.
                if (fileType == FirmwareFileType.Dcf_Firmware)
                {
                    fileType = FirmwareFileType.Dcf_Logo;
                }
                else
                {
                    throw new SArgumentException("Not support logo files");
                }

                // The phone type must also appear among the vendor's supported devices; otherwise
                // the call fails before any file is touched.
                var deviceInfo = vendorImpl.GetDeviceTypeInfo().GetSupportedDeviceInfos().FirstOrDefault(x => x.DeviceTypeId == phoneTypeId);
                if (deviceInfo == null)
                {
                    throw new SArgumentException("Unknon device");
                }

                // A device type without logo support is a normal "no" answer: it returns false
                // instead of raising a fault.
                if (!deviceInfo.SupportsLogoOnDevice)
                {
                    ClassTrace.TraceError("ReplaceDeviceLogo", "DeviceType: {0} does not support logofiles.", new object[] { phoneTypeId });
                    return false;
                }

                // Register replaced firmware in the server
                DcfDataAdapter dataAdapter = new DcfDataAdapter();
                // An existing logo entry for this phone type is reused and pointed at the new
                // file; otherwise a new, disabled entry with an empty version is built.
                var firmware = dataAdapter.GetFirmwareInfo(phoneTypeId, fileType).FirstOrDefault();
                if (firmware != null)
                {
                    firmware.FileID = tempFileId;
                    firmware.FileType = fileType;
                }
                else
                {
                    firmware = new Firmware
                    {
                        Enabled = false,
                        FileID = tempFileId,
                        FileType = fileType,
                        PhoneID = phoneTypeId,
                        Version = string.Empty
                    };
                }
                
                DMFiles filesObj = new DMFiles();
                DataSetFiles dataSetFiles = new DataSetFiles();

                // Loads the metadata of the uploaded temporary file; the rename below runs only
                // when exactly one file row is found.
                filesObj.fillDataSetWithFile(ref dataSetFiles, tempFileId);
                if (dataSetFiles.Files.Count == 1)
                {
                    // The global file name is derived from the phone type and the extension of the
                    // uploaded file's name, so each phone type has at most one global logo name.
                    string fileName = string.Format("{0}_{1}.{2}", phoneTypeId, "logo", System.IO.Path.GetExtension(dataSetFiles.Files[0].Name));
                    string category = PreDefinedFileCategory.FileCategoryLogoFiles.ToString();
                    filesObj.fillDataSetWithFileList(ref dataSetFiles, fileName, (int)FileScope.Global, category, 0, true, "");
                    // Any existing global file with that name in the logo category is deleted
                    // first, so renaming the uploaded file to the same name does not clash with
                    // it.
                    if (dataSetFiles.FileList.Count > 0 && dataSetFiles.FileList.First().Scope == (int)FileScope.Global)
                    {
                        DMFiles.DeleteFile(dataSetFiles.FileList.First().FileID);    // force delete global file only with the same name to be able to replace it.
                    }
                    //New file List entry must be different from the existing
                    dataSetFiles.Files[0].Name = fileName;
                    dataSetFiles.Files[0].Category = category;
                    // Clearing the owner and setting the global scope turn the uploaded file into
                    // a shared file; only the metadata is updated, the file content is left as it
                    // is.
                    dataSetFiles.Files[0].SetUserIDNull();   //set to global
                    dataSetFiles.Files[0].Scope = (int)FileScope.Global;
                    filesObj.updateDataSetWithoutFileData(dataSetFiles);
                }

                // The entry always ends up pointing at the uploaded file id, including the case
                // where the rename step above was skipped.
                firmware.FileID = tempFileId;

                // The adapter's result for storing the entry is returned unchanged to the client.
                var result = dataAdapter.PutFirmware(firmware);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ReplaceDeviceLogo", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Get the list of user phones. OwnerID of the phone device can be 0, which means an unassigned device
        /// </summary>
        /// <param name="userId">Id of the owner of the phone device</param>
        /// <returns></returns>
        public ICollection<DcfDeviceInfo> GetDeviceInfos(int? userId, DcfDeviceInfoFilter? filter = null, string filterValue = "")
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetDeviceInfos", false);
            try
            {

                // The "dcfPool" id is looked up once because it is needed both to translate the
                // input and to translate the results back.
                UserDataAdapter userAdapter = new UserDataAdapter();
                int unassignedUserId = userAdapter.GetUserIdByShortname("dcfPool");
                // An explicit 0 means "the unassigned devices", so it is replaced by the pool
                // user's real id; null keeps its own meaning and is passed on unchanged.
                if (userId.HasValue && userId.Value == 0) userId = unassignedUserId;
                //must be own device info with dcf client app rights ore with max admin rights
                if ((!userId.HasValue || userId.Value != CalleNex.GetCurrentIpPbxUserID()))
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient, BuildInRoles.RoleSuperAdministrator);

                List<DcfDeviceInfo> infos = new DcfDataAdapter().GetDcfDeviceInfos(userId, filter, filterValue).ToList();
                // Results are mapped back so unassigned devices report user id 0. For example, if
                // the pool user has id 17, each device stored under 17 is returned with UserId 0
                // and all other ids are left alone.
                infos.ForEach(x => x.UserId = x.UserId != unassignedUserId ? x.UserId : 0); //assure expected unasigned user id for unassigned devices
                return infos;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDeviceInfos", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Delete a DCF device
        /// </summary>
        /// <param name="macAddress">Mac address of the device to delete</param>
        /// <returns></returns>
        public bool DeleteDcfDeviceByMacAddress(string macAddress)
        {
            // Removes a device by MAC address, drops its cached login, announces the removed
            // device and SIP credentials, and asks the server to log the device off. A device that
            // does not exist yields false instead of a fault.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteDcfDeviceByMacAddress", false);
            ClassTrace.TraceVerbose("DeleteDcfDeviceByMacAddress", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                // The result reports separately what was removed, so each follow-up below runs
                // only for the parts that actually existed.
                DeleteDcfDeviceResult deleteResult = new DcfDataAdapter().DeleteDeviceByMacAddress(macAddress);
                ClassTrace.TraceVerbose(String.Format("MacAddress={0} Result={1}", macAddress, deleteResult.SuccessDelete));
                if (deleteResult.RemovedUserDcfDevice != null)
                {
                    // The cached login principal for the removed device is dropped so it cannot
                    // keep using a stale login.
                    SLoginManager.RemovePrincipalFromCache(deleteResult.RemovedUserDcfDevice.MacAddress);
                    // Only the user id and MAC address are known after deletion, so the
                    // notification carries a minimal device info built from them.
                    var removedDcfDevice = new DcfDeviceInfo
                    {
                        UserId = deleteResult.RemovedUserDcfDevice.UserID,
                        MacAddress = deleteResult.RemovedUserDcfDevice.MacAddress
                    };
                    ChangeManager.NotifyDcfDeviceConfigurationChanged(deleteResult.RemovedUserDcfDevice.UserID, removedDcfDevice, DataModification.Deleted);
                }

                if (deleteResult.RemovedSipCredentials != null)
                {
                    ChangeManager.NotifyUserSipCredentialsChanged(deleteResult.RemovedSipCredentials.EntryID, deleteResult.RemovedSipCredentials, DataModification.Deleted);
                }

                // The SIP session id is looked up only when a device record was removed; without
                // one there is no session to end.
                string sipUserCallId = deleteResult.RemovedUserDcfDevice != null ? DeviceListManager.GetSipUserSessionIdByMacAddress(deleteResult.RemovedUserDcfDevice.UserID, deleteResult.RemovedUserDcfDevice.MacAddress) : null;
                // The server callback is optional; when none is registered the device-list cleanup
                // is skipped and the delete still succeeds.
                if (CAdminFacadeImpl.ServerControlCallback != null)
                    try
                    {
                        // AdminClient needs to force server to remove device from DeviceLists -> call here
                        if (!String.IsNullOrEmpty(sipUserCallId))
                        {
                            ClassTrace.TraceVerbose("Notify server to remove binding and subscriptions for device with callid " + sipUserCallId);
                            CAdminFacadeImpl.ServerControlCallback.OnLogoffDevice(deleteResult.RemovedUserDcfDevice.UserID, sipUserCallId);
                        }
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        // An aborted channel means the registered callback is dead, so it is
                        // cleared for all later calls before the exception is rethrown; the outer
                        // catch then turns it into a fault.
                        CAdminFacadeImpl.ServerControlCallback = null;
                        throw;
                    }
                return deleteResult.SuccessDelete;
            }
            catch (UserDbException tvcex)
            {
                // A "not found" database error is treated as an ordinary outcome and returns
                // false; any other database error is reported as a fault.
                if (tvcex.ErrorCode == UserDbException.Err.TvNotFound)
                {
                    ClassTrace.TraceWarning("DeleteDcfDeviceByMacAddress", "(macAddress='{0}') result: false (device not found)", macAddress);
                    return false;
                }
                ClassTrace.TraceError("DeleteDcfDeviceByMacAddress", "Failed with {0}", tvcex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(tvcex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteDcfDeviceByMacAddress", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public DcfDeviceInfo UpdateDcfDevice(string macAddress, UpdateDcfDeviceParameters parameters)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UpdateDcfDevice", false);
            ClassTrace.TraceVerbose("UpdateDcfDevice", "(macAddress: {0},)", macAddress);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // Name or password may be updated, and name update may result in updated pass depending on update parameters; the result of the update is return in the form of a DcfDevice object
                UserDcfDevice updatedDevice = dcfDataAdapter.UpdateDcfDevice(macAddress, parameters);
                // Two notifications follow in order: first the device-configuration change, then a
                // phone-change notification built from the current provisioning data so the phone
                // is prompted to fetch its new configuration.
                ChangeManager.NotifyDcfDeviceConfigurationChanged(updatedDevice.UserID, dcfDataAdapter.GetDcfDeviceInfo(updatedDevice.UserID, updatedDevice.MacAddress), DataModification.Modified);

                DcfProvisioningNotifyInfo dcfProvisioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(updatedDevice.UserID, macAddress);
                ChangeManager.NotifyUserSystemPhoneChanged(updatedDevice.UserID, dcfProvisioningNotifyInfo);
                // The device info is read again for the return value rather than reusing the one
                // built for the notification.
                return dcfDataAdapter.GetDcfDeviceInfo(updatedDevice.UserID, updatedDevice.MacAddress);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UpdateDcfDevice", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Move a DCF device from one user to another. Set userId=0 to move to the unassigned user.
        /// </summary>
        /// <param name="fromUserId"></param>
        /// <param name="macAddress"></param>
        /// <param name="toUserId"></param>
        public void MoveDcfDeviceToUser(int fromUserId, string macAddress, int toUserId)
        {
            // The diagnostics and trace entries use the name "MoveDeviceToUser", not the method's
            // own name; search logs for that.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "MoveDeviceToUser", false);
            ClassTrace.TraceVerbose("MoveDeviceToUser", "(fromUserId: '{0}', macAddress: {1}, toUserId: {2} )", fromUserId, macAddress, toUserId);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                bool toUnassigned = (toUserId == 0);
                bool fromUnassigned = (fromUserId == 0);
                // The MAC address is checked only after the role assertion, so a caller without
                // the role gets the access error first.
                if (string.IsNullOrEmpty(macAddress)) throw new SArgumentException("The macAddress must be set");
                // The "dcfPool" id is looked up only when at least one side is 0; either side, or
                // both, can then be the pool user.
                if (toUnassigned || fromUnassigned)
                {
                    int unassignedUserId = new UserDataAdapter().GetUserIdByShortname("dcfPool");
                    if (toUnassigned) toUserId = unassignedUserId;
                    if (fromUnassigned) fromUserId = unassignedUserId;
                }
                // The move itself, including any notifications it raises, is done by
                // Provisioning.MoveDevice with a fresh data adapter.
                Provisioning.MoveDevice(new DcfDataAdapter(), macAddress, fromUserId, toUserId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("MoveDeviceToUser", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <inheritdoc />
        public void SetSntpServer(string sntpServer)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetSntpServer", false);
            try
            {
                // The SNTP server is stored as given; no format check is made and no change
                // notification is sent.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();

                dmGlobalConfig.WriteGlobalConfigItem("DCF", "System", "SNTP", sntpServer);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetSntpServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <inheritdoc />
        public string GetFirmwareUri()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetFirmwareUri", false);
            try
            {
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                // The stored value is converted to a string; when nothing is stored the default
                // empty string is returned.
                var uri = dmGlobalConfig.ReadGlobalConfigItem("DCF", "System", "FirmwareUri", string.Empty, false).ToString();
                ClassTrace.TraceVerbose("GetFirmwareUri", "() : '{0}' ", uri);
                return uri;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFirmwareUri", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <inheritdoc />
        public void SetFirmwareUri(string uri)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetFirmwareUri", false);
            try
            {
                // Like SetSntpServer, this stores the URI as given with no validation and no
                // notification.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                dmGlobalConfig.WriteGlobalConfigItem("DCF", "System", "FirmwareUri", uri);
                ClassTrace.TraceVerbose("SetFirmwareUri", "() : '{0}' ", uri);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetFirmwareUri", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        #endregion

        #region Phone related
        /// <inheritdoc />
        public bool CanUseRps()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "CanUseRps", false);
            try
            {
                // Even this read-only question requires the DCF client role.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);

                // When no server type is stored, Base is assumed, which answers false.
                ServerType serverType = (ServerType)new DMGlobalConfig().ReadGlobalConfigItem("Server", "Licensing", "ServerType", (int)ServerType.Base, false);
                // RPS may be used only on PowerCloud and Enterprise servers; every other server
                // type returns false.
                return serverType == ServerType.PowerCloud || serverType == ServerType.Enterprise;
            }
            catch (Exception ex)
            {
                // The error trace uses the name "RpsRegister" even though it belongs to CanUseRps.
                ClassTrace.TraceError("RpsRegister", "Failure on sending rps register");
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Register devices at Rps
        /// </summary>
        public DeviceRegistrationResponse RpsRegister(DevicesRegistrationInfo devicesRegistrationInfo)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "RpsRegister", false);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                // A registration API client is created per call and disposed when the using block
                // ends, even when the call fails.
                using (PbxRegisterApi apiService = new PbxRegisterApi(true))
                {
                    // A client that failed to connect is reported as an unavailable service rather
                    // than attempted.
                    if (!apiService.Connected)
                    {
                        throw new SSystemException("RPS Service is not available");
                    }
                    // Result blocks until the asynchronous registration finishes; a failure inside
                    // the task surfaces as an AggregateException, which the catch below converts
                    // like any other exception.
                    return apiService.RpsRegister(devicesRegistrationInfo).Result;
                }   
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RpsRegister", "Failure on sending rps register");
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Update devices registration at Rps
        /// </summary>
        public  DeviceRegistrationResponse RpsUpdateRegistration(DevicesRegistrationInfo devicesRegistrationInfo)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "RpsUpdateRegistration", false);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                using (PbxRegisterApi apiService = new PbxRegisterApi(true))
                {
                    if (!apiService.Connected)
                    {
                        throw new SSystemException("RPS Service is not available");
                    }
                    // Same blocking pattern as RpsRegister, for an update of existing
                    // registrations.
                    return apiService.RpsUpdateRegistration(devicesRegistrationInfo).Result;
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RpsUpdateRegistration", "Failure on sending rps register");
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Unregister devices at Rps
        /// </summary>
        public DeviceRegistrationResponse RpsUnregister(DevicesRegistrationInfo devicesRegistrationInfo)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "RpsUnregister", false);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                using (PbxRegisterApi apiService = new PbxRegisterApi(true))
                {
                    if (!apiService.Connected)
                    {
                        throw new SSystemException("RPS Service is not available");
                    }
                    // Same blocking pattern as RpsRegister, for removing registrations.
                    return apiService.RpsUnregister(devicesRegistrationInfo).Result;
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RpsUnregister", "Failure on sending rps register");
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Get devices registration status from Rps
        /// </summary>
        public DeviceStatusResponse RpsGetDeviceRegistrationStatus(string vendorId, string deviceTypeId, string macAddress)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "RpsGetDeviceRegistrationStatus", false);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                using (PbxRegisterApi apiService = new PbxRegisterApi(true))
                {
                    if (!apiService.Connected)
                    {
                        throw new SSystemException("RPS Service is not available");
                    }
                    // The status request is awaited through Result just like the other RPS calls.
                    var m = apiService.RpsGetDeviceRegistrationStatus(vendorId, deviceTypeId, macAddress);
                    return m.Result;
                }
            }
            catch (Exception ex)
            {
                // The error trace is labelled "RpsUpdateRegistration" although it belongs to the
                // status query.
                ClassTrace.TraceError("RpsUpdateRegistration", "Failure on sending rps register");
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>Get all instaled vendor packages</summary>
        public ICollection<VendorPackage> GetInstalledVendorPackages()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetInstalledVendorPackages", false);
            try
            {
                // Any user may list the installed packages.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAnyUser);
                PlatformDataAdatper dcfDataAdapter = new PlatformDataAdatper();
                return dcfDataAdapter.GetVendorPackages();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportVendorPackageFile", "Failure on list vendor packages");
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Registers the vendor package of an uploaded package file (scope
        /// FileDataFileDCFVendorPackage) as a draft under the package id and version its content.xml
        /// names; an installed package of the same id and version is replaced.
        /// </summary>
        public bool ImportVendorPackageFile(Guid fileId)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "ImportVendorPackageFile", false);
            ClassTrace.TraceVerbose("ImportVendorPackageFile", "(fileId: '{0}')", fileId);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                // The package content description is read from the uploaded file; a file without
                // usable content returns false and stores nothing.
                Content content = PackageHandler.GetContent(fileId);
                if (content == null)
                    return false;
                // The package is always stored as a draft, so importing never activates it;
                // ActivateVendorPackage does that in a separate step.
                new PlatformDataAdatper().PutVendorPackage(new VendorPackage
                {
                    PackageId = content.PackageId,
                    Version = content.Version,
                    VendorName = content.VendorName,
                    State = VendorPackageState.Draft,
                    FileID = fileId
                });
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportVendorPackageFile", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Enables an imported vendor package (its builder is loaded, its images, templates and
        /// language files are stored) or disables it again; false for an unknown package.
        /// </summary>
        public bool ActivateVendorPackage(string packageId, string version, bool enabled)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "ActivateVendorPackage", false);
            ClassTrace.TraceVerbose("ActivateVendorPackage", "(packageId: '{0}', version: '{1}', enabled: {2})", packageId, version, enabled);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                PlatformDataAdatper platformDataAdapter = new PlatformDataAdatper();
                // Packages are identified by the pair of package id and version; an unknown pair
                // returns false.
                VendorPackage package = platformDataAdapter.GetVendorPackage(packageId, version);
                if (package == null)
                    return false;
                if (enabled)
                {
                    // Activation runs before the state is saved, and a null result from the
                    // handler returns false without changing the stored state.
                    if (PackageHandler.Activate(package.FileID, true) == null)
                        return false;
                    package.State = VendorPackageState.Enabled;
                }
                else
                {
                    // Disabling returns the package to the draft state rather than to a separate
                    // disabled state, so Draft means "imported but not active".
                    PackageHandler.Deactivate(package.FileID, true);
                    package.State = VendorPackageState.Draft;
                }
                // The state change is persisted only after the handler step above has succeeded.
                platformDataAdapter.PutVendorPackage(package);
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ActivateVendorPackage", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Removes a vendor package and its package file; an enabled one is disabled first. False
        /// for an unknown package.
        /// </summary>
        public bool DeleteVendorPackage(string packageId, string version)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteVendorPackage", false);
            ClassTrace.TraceVerbose("DeleteVendorPackage", "(packageId: '{0}', version: '{1}')", packageId, version);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                PlatformDataAdatper platformDataAdapter = new PlatformDataAdatper();
                VendorPackage package = platformDataAdapter.GetVendorPackage(packageId, version);
                if (package == null)
                    return false;
                // Any package not in the draft state is deactivated before its record is removed,
                // so no active package loses its record while still loaded.
                if (package.State != VendorPackageState.Draft)
                    PackageHandler.Deactivate(package.FileID, true);
                // The package file is deleted only after the record is gone; if the record cannot
                // be removed, false is returned and the file is kept.
                if (!platformDataAdapter.DeleteVendorPackage(package))
                    return false;
                DMFiles.DeleteFile(package.FileID);
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteVendorPackage", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary> Get all generic vendor devicee Infos </summary>
        public List<VendorDeviceInfo> GetAllGenericVendorDeviceInfos()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetAllGenericVendorDeviceInfos", false);
            ClassTrace.TraceVerbose("GetAllGenericVendorDeviceInfos", "()");
            try
            {
                // No role is asserted; the list comes straight from Provisioning.
                return Provisioning.GetAllGenericVendorDeviceInfos().ToList();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllGenericVendorDeviceInfos", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// The configuration model's key function of a device key function: the one of the same
        /// name (DoNotDisturb: DND, CallTransfer: Transfer); None where the model has none.
        /// </summary>
        private static PhoneKeyFunction ToPhoneKeyFunction(DeviceKeyFunction function)
        {
            // The two cases where the names differ are mapped explicitly; every other value is
            // matched by name.
            switch (function)
            {
                case DeviceKeyFunction.DoNotDisturb:
                    return PhoneKeyFunction.DND;
                case DeviceKeyFunction.CallTransfer:
                    return PhoneKeyFunction.Transfer;
            }
            PhoneKeyFunction phoneKeyFunction;
            // Name matching covers the functions both enums share; a device function with no
            // same-named model function becomes None. For example, DoNotDisturb gives DND by the
            // case above, while a value with no counterpart falls through to None.
            return Enum.TryParse(function.ToString(), out phoneKeyFunction) ? phoneKeyFunction : PhoneKeyFunction.None;
        }

        /// <summary>Gets the localized values entries. The Library returns just the resource ids</summary>
        /// <param name="deviceKeyFunctions">Key functions whose resourceIds should be localized</param>
        /// <returns>Dictionary containing the deviceKeyFunction as key and the localized resource as value</returns>
        public IDictionary<DeviceKeyFunction, string> GetLocalizedKeyFunctions(IEnumerable<DeviceKeyFunction> deviceKeyFunctions)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetLocalizedKeyFunctions", false);
            ClassTrace.TraceVerbose("GetLocalizedKeyFunctions", "()", string.Empty);
            try
            {
                // The keys of the result are the values passed in, in their own enum, not the
                // model functions they are mapped to.
                Dictionary<DeviceKeyFunction, string> dictionary = new Dictionary<DeviceKeyFunction, string>();
                foreach (var keyFunction in deviceKeyFunctions)
                {
                    // Each device function is mapped to the model function, then to its resource
                    // id, then localized. A duplicate in the input makes Add throw, and the whole
                    // call fails as a fault.
                    dictionary.Add(keyFunction, SResourceManager.Localize(Provisioning.KeyFunctionToStringResource(ToPhoneKeyFunction(keyFunction))));
                }
                return dictionary;
            }
            catch (Exception ex)
            {
                // The error trace is labelled "GetAllGenericVendorDeviceInfos".
                ClassTrace.TraceError("GetAllGenericVendorDeviceInfos", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Add new phone key module or add a new key module.</summary>
        public void UpdateDcfDeviceByUserId(int userId, string macAddress, DcfKeyModule keyModule, int configuredKeyModules)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UpdateDcfDeviceByUser", false);
            ClassTrace.TraceVerbose("UpdateDcfDeviceByUserId", "(userIdId: '{0}', macAddress: {1})", userId, macAddress);
            try
            {
                // Callers changing their own device need no role; changing another user's device
                // requires the DCF client role.
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                if (string.IsNullOrEmpty(macAddress)) throw new SArgumentException("The macAddress must be set");

                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // The adapter stores the key module type and the module count passed in; the
                // updated device it returns supplies the user id for the notifications.
                UserDcfDevice updatedDevice = dcfDataAdapter.UpdateDcfDevice(userId, macAddress, keyModule, configuredKeyModules);
                ChangeManager.NotifyDcfDeviceConfigurationChanged(updatedDevice.UserID, dcfDataAdapter.GetDcfDeviceInfo(updatedDevice.UserID, updatedDevice.MacAddress), DataModification.Modified);

                // After the configuration notification, a phone-change notification is sent so the
                // phone is prompted to re-provision with the new key module layout.
                DcfProvisioningNotifyInfo dcfProvisioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(updatedDevice.UserID, macAddress);
                ChangeManager.NotifyUserSystemPhoneChanged(updatedDevice.UserID, dcfProvisioningNotifyInfo);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UpdateDcfDeviceByUserId", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Remove key module from the DCF device.
        /// <param name="userId">The user Id used during the creation of the device. Can be 0 for devices under the NoUser</param>
        /// <param name="macAddress">The mac address of the device</param>
        /// <param name="keyModuleToRemove">The key module to remove</param>
        /// </summary>
        public void RemoveKeyModule(int userId, string macAddress, int keyModuleToRemove)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "RemoveKeyModule", false);
            ClassTrace.TraceVerbose("RemoveKeyModule", "(userId: '{0}', macAddress: {1}, KeyModule: {2})", userId, macAddress, keyModuleToRemove);
            try
            {
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);

                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // The current module type and count are read first because the checks and the
                // renumbering below depend on them.
                DcfDeviceInfo deviceInfo = dcfDataAdapter.GetDcfDeviceInfo(userId, macAddress);

                // A device with no module type, type None or a count of 0 has nothing to remove,
                // so the call fails before any key is touched.
                if (deviceInfo.KeyModule == null || deviceInfo.KeyModule == DcfKeyModule.None || deviceInfo.ConfiguredKeyModules == 0)
                {
                    throw new SBaseException(String.Format("Could not delete key module for user with id {0} and desk phone with MAC address {1}. There are no configured key modules.", userId, macAddress));
                }

                int configuredKeyModules = deviceInfo.ConfiguredKeyModules;
                // Module numbers run from 1 to the configured count. For example, with 3 modules
                // configured, 0 and 4 are rejected and 1 to 3 are accepted.
                if (keyModuleToRemove <= 0 || keyModuleToRemove > configuredKeyModules)
                {
                    throw new SBaseException(String.Format("Could not delete key module for user with id {0} and desk phone with MAC address {1}. The key modules should be between 1 and {2}.", userId, macAddress, configuredKeyModules));
                }

                // first remove the Keys for the key module
                var keys = dcfDataAdapter.GetDcfDevicePhoneKeys(deviceInfo.UserId, deviceInfo.MacAddress).Where(x => x.KeyModule > keyModuleToRemove).ToList();

                // remove all keys of the module to be deleted
                if (dcfDataAdapter.RemoveDcfDevicePhoneKeys(userId, macAddress, configuredKeyModules) == false)
                {
                    throw new SBaseException(String.Format("Could not delete key module for user with id {0} and desk phone with MAC address {1}. RemoveDcfDevicePhoneKeys returned false", userId, macAddress));
                }

                // move the modules after
                keys.ForEach(x => x.KeyModule -= 1);
                dcfDataAdapter.PutDcfDevicePhoneKeys(deviceInfo.UserId, deviceInfo.MacAddress, keys);

                // update the DcfDevice
                dcfDataAdapter.UpdateDcfDevice(deviceInfo.UserId, deviceInfo.MacAddress, deviceInfo.ConfiguredKeyModules-1 == 0 ? DcfKeyModule.None : deviceInfo.KeyModule.Value, 
                    deviceInfo.ConfiguredKeyModules-1);

                // The notification carries the device info read at the start of the method.
                ChangeManager.NotifyDcfDeviceConfigurationChanged(deviceInfo.UserId, deviceInfo, DataModification.Modified);

                var dcfProvisioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(deviceInfo.UserId, macAddress);
                // The phone-change notification uses the userId argument, while the provisioning
                // data above is built from the stored device's user id.
                ChangeManager.NotifyUserSystemPhoneChanged(userId, dcfProvisioningNotifyInfo);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RemoveKeyModule", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Add a new key module to the DCF device.
        /// <param name="userId">The user Id used during the creation of the device. Can be 0 for device attached to the NoUser</param>
        /// <param name="macAddress">The mac address of the device</param>
        /// <param name="module">The key module to add</param>
        /// </summary>
        public void AddKeyModule(int userId, string macAddress, DcfKeyModule module)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "AddKeyModule", false);
            ClassTrace.TraceVerbose("AddKeyModule", "(userId: '{0}', macAddress: {1}, KeyModule: {2})", userId, macAddress, module);
            try
            {
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);

                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // The device is looked up by MAC address alone; the userId argument is used only
                // for the access check and the error texts.
                UserDcfDevice deviceInfo = dcfDataAdapter.GetUserPhoneDevice(macAddress);

                // Adding stops once the configured count has reached the device's maximum number
                // of modules.
                if (deviceInfo.ConfiguredKeyModules >= deviceInfo.MaxNumberOfKeyModules)
                {
                    throw new SBaseException(String.Format("Could not add a new key module for user with id {0} and desk phone with MAC address {1}. All the supported key modules are already configured.",
                        userId, macAddress));
                }

                // All modules on a device must be of the same type; a different type is accepted
                // only while no module is configured yet.
                if (deviceInfo.ConfiguredKeyModules > 0 && (module != deviceInfo.KeyModule))
                {
                    throw new SBaseException(String.Format("Could not add the {0} key module for user with id {1} and desk phone with MAC address {2}. Only {3} key modules are supported.",
                        module.ToString(), userId, macAddress, deviceInfo.KeyModule.ToString()));
                }

                // check the supported number of key modules
                int numberOfSupportedKeys = 0;
                // Only the Confort module has a known key count (40); for any other type no keys
                // are created.
                if (module == DcfKeyModule.Confort)
                    numberOfSupportedKeys = 40;

                // create the new keys
                List<UserDcfPhoneKey> keys = new List<UserDcfPhoneKey>();
                for (int i = 1; i <= numberOfSupportedKeys; i++)
                {
                    // The new keys are empty (function None, no label, no speed dial) and numbered
                    // 1 to 40 on the next module number. For example, with 1 module configured,
                    // the new keys get KeyModule 2.
                    keys.Add(new UserDcfPhoneKey { Function = PhoneKeyFunction.None, KeyIndex = i, Label = String.Empty, SpeedDialIndex = null, KeyModule = deviceInfo.ConfiguredKeyModules+1 , DeviceId = deviceInfo.Id});
                }

                // put the keys in the database
                if (!dcfDataAdapter.PutDcfDevicePhoneKeys(deviceInfo.UserID, deviceInfo.MacAddress, keys))
                {
                    throw new SBaseException(String.Format("Could not add key module for user with id {0} and desk phone with MAC address {1}. PutDcfDevicePhoneKeys returned false", userId, macAddress));
                }

                // update the key module  
                dcfDataAdapter.UpdateDcfDevice(deviceInfo.UserID, deviceInfo.MacAddress, module, deviceInfo.ConfiguredKeyModules + 1);
                ChangeManager.NotifyDcfDeviceConfigurationChanged(deviceInfo.UserID, dcfDataAdapter.GetDcfDeviceInfo(deviceInfo.UserID, deviceInfo.MacAddress), DataModification.Modified);

                DcfProvisioningNotifyInfo dcfProvisioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(deviceInfo.UserID, deviceInfo.MacAddress);
                ChangeManager.NotifyUserSystemPhoneChanged(deviceInfo.UserID, dcfProvisioningNotifyInfo);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddKeyModule", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Get all Phone key functions</summary>
        public ICollection<DcfPhoneKeyFunctionInfo> GetPhoneKeyFunctions(string culture, string phoneId)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPhoneKeyFunctions", false);
            try
            {
                List<DcfPhoneKeyFunctionInfo> infos = new List<DcfPhoneKeyFunctionInfo>();
                // GetCultureInfo throws for a null or unknown culture name, so such a request ends
                // as a fault before any function is listed.
                CultureInfo cultureInfo = CultureInfo.GetCultureInfo(culture);
                var keyFunctions = Enum.GetValues(typeof(PhoneKeyFunction)).Cast<PhoneKeyFunction>();
                foreach (PhoneKeyFunction key in keyFunctions)
                {
                    // Reserved is never offered to clients.
                    if (key == PhoneKeyFunction.Reserved)
                        continue;
                    // timer function is only for OpenStage 15
                    if (key == PhoneKeyFunction.Timer && phoneId.Equals("OpenStage 15") == false)
                        continue;
                    // line function is not offered for OpenStage 15
                    if (key == PhoneKeyFunction.Line && phoneId.Equals("OpenStage 15"))
                        continue;
                    // Labels and descriptions come from resource ids built from the function name
                    // with the prefixes IDS_LABEL_ and IDS_DESC_. The requested culture is only
                    // copied into each entry.
                    infos.Add(new DcfPhoneKeyFunctionInfo { Function = key, Culture = culture, DefaultLabel = SResourceManager.Localize("IDS_LABEL_" + key.ToString()), Description = SResourceManager.Localize("IDS_DESC_" + key.ToString()) });
                }
                return infos;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPhoneKeys", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Get all Phone keys</summary>
        public ICollection<UserDcfPhoneKey> GetPhoneKeys(int userId, string macAddress)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPhoneKeys", false);
            try
            {
                // Reading another user's keys requires the super administrator role; reading your
                // own needs none.
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleSuperAdministrator);
                return new DcfDataAdapter().GetDcfDevicePhoneKeys(userId, macAddress);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPhoneKeys", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Get a specific Phone key</summary>
        public UserDcfPhoneKey GetPhoneKey(int userId, string macAddress, int keyModule, int keyIndex)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPhoneKey", false);
            try
            {
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleSuperAdministrator);
                // Same access rule as GetPhoneKeys, for a single key chosen by module number and
                // key index.
                return new DcfDataAdapter().GetDcfDevicePhoneKey(userId, macAddress, keyModule, keyIndex);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPhoneKey", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Put Phone key configuration for a device</summary>
        public bool PutPhoneKeyConfiguration(int userId, string macAddress, IEnumerable<UserDcfPhoneKey> keyConfig)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "PutPhoneKey", false);
            try
            {
                // The access check compares the id as given, before 0 is mapped to the pool user,
                // so writing keys of an unassigned device needs the DCF client role unless the
                // current user id is itself 0.
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);

                if (userId == 0) //unassigned
                {
                    UserDataAdapter userAdapter = new UserDataAdapter();
                    userId = userAdapter.GetUserIdByShortname("dcfPool");
                }

                DcfDataAdapter dDataAdapter = new DcfDataAdapter();

                // The key list is passed through this Provisioning step before it is stored.
                Provisioning.KeyConfigLabelToEnumValue(keyConfig);

                bool result = dDataAdapter.PutDcfDevicePhoneKeys(userId, macAddress, keyConfig);
                // The phone is notified only when the keys were stored; a false result is returned
                // without any notification.
                if (result)
                {
                    DcfProvisioningNotifyInfo dcfProvisioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(userId, macAddress);
                    ChangeManager.NotifyUserSystemPhoneChanged(userId, dcfProvisioningNotifyInfo);
                }
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("PutPhoneKey", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Delete Phone key configuration for a device</summary>
        public bool DeletePhoneKey(int userId, string macAddress, int moduleIndex, int keyIndex)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeletePhoneKey", false);
            try
            {
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfClient);
                DcfDataAdapter dDataAdapter = new DcfDataAdapter();
                // Only a successful delete leads to re-reading the device and sending the
                // configuration notification; otherwise false is returned and nothing is
                // announced.
                if (dDataAdapter.DeleteDcfDevicePhoneKey(userId, macAddress, moduleIndex, keyIndex))
                {
                    DcfDeviceInfo deviceInfo = dDataAdapter.GetDcfDeviceInfo(userId, macAddress);
                    ChangeManager.NotifyDcfDeviceConfigurationChanged(deviceInfo.UserId, deviceInfo, DataModification.Modified);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeletePhoneKey", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        #endregion

        /// <summary>
        /// Returns all the configuration for the keys of a phone for a specific phone type. The phoneId has to be specified
        /// when there is a specific key configuration for a phone type
        /// </summary>
        /// <param name="macAddress"> The mac address of the phone device</param>
        public ICollection<DcfDevicePhoneKeyConfiguration> GetDcfDevicePhoneKeyConfigurationByMacAddress(string macAddress)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetDcfDevicePhoneKeyConfigurationByMacAddress", false);
            ClassTrace.TraceInfo("GetDcfDevicePhoneKeyConfigurationByMacAddress", "(macAddress: {0})", macAddress);
            try
            {
                DcfDataAdapter dDataAdapter = new DcfDataAdapter();
                // The owner is derived from the device; a result of 0 is reported as an error, so
                // this call does not serve devices whose user is resolved as 0.
                int userId = dDataAdapter.GetDeviceUserId(macAddress);
                if (userId == 0)
                {
                    throw new SBaseException("Could not find a user id for device with mac address " + macAddress);
                }
                // Owners read their own configuration freely; for another user's device the super
                // administrator role is required.
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleSuperAdministrator);
                ICollection<DcfDevicePhoneKeyConfiguration> allconfigs = dDataAdapter.GetDcfKeyConfiguration(macAddress);
                // The stored configuration is localized before it is returned to the caller.
                Provisioning.LocalizeKeyConfig(allconfigs);
                return allconfigs;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDcfDevicePhoneKeyConfigurationByMacAddress", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Sets the https root certificate used by all version 2.1 devices registered at the current server. The certificate
        /// is conatained in the response of the next provisioning. Devices using http communicaiton will receive the certificate
        /// as well
        /// </summary>
        /// <param name="certificate"></param>
        public void SetHttpsRootCertificate(byte[] certificate)
        {
            // The trace entry is labelled "SetTenantRootCertificate".
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetHttpsRootCertificate", false);
            ClassTrace.TraceVerbose("SetTenantRootCertificate", "()");
            try
            {
                // Only the DCF manager role may replace the root certificate.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                X509Certificate2Collection certificates = new X509Certificate2Collection();
                // The bytes are parsed with an empty password; anything that does not parse as
                // certificate data fails here before the stored value is touched.
                certificates.Import(certificate, "", X509KeyStorageFlags.Exportable);
                // Whatever format came in, it is stored as a PFX exported with an empty password,
                // so GetHttpsRootCertificate can always import it the same way.
                byte[] certExport = certificates.Export(X509ContentType.Pfx, "");

                // Store the pfx. THis is an empty list until set via this api
                dmGlobalConfig.WriteGlobalConfigItem("DCF", "System", "HttpsRootCert", certExport);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetHttpsRootCertificate", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Get Https root certificate</summary>
        /// <returns>The base64 encoded string for xml containing the certificate(s)</returns>
        public bool GetHttpsRootCertificate(out string certificate)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetHttpsRootCertificate", false);
            ClassTrace.TraceVerbose("GetHttpsRootCertificate", "()");
            try
            {
                // Readable by users and by DCF devices themselves.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleUser, BuildInRoles.RoleDcfDevice);
                // The out parameter is set first so the caller receives an empty string, not null,
                // when no certificate is stored.
                certificate = string.Empty;
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                byte[] certBytes = dmGlobalConfig.ReadGlobalConfigItem("DCF", "System", "HttpsRootCert", new byte[0], false) as byte[];
                // Returns false when no certificate has been stored yet, since the read falls back
                // to an empty byte array.
                if (certBytes == null || certBytes.Length == 0)
                    return false;
                X509Certificate2Collection certificates = new X509Certificate2Collection();
                certificates.Import(certBytes, "", X509KeyStorageFlags.Exportable);
                // The stored certificates are exported again as PFX and returned as Base64 text.
                byte[] certExported = certificates.Export(X509ContentType.Pfx);
                certificate = Convert.ToBase64String(certExported);
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetHttpsRootCertificate", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the beginning of a stored file without loading it all; it returns null when the
        /// file id is unknown or the file is stored compressed.
        /// </summary>
        static byte[] GetFirstBytesFromFirmwareFile(Guid id, int length)
        {
            DMFiles filesObj = new DMFiles();
            DataSetFiles dataSetFiles = new DataSetFiles();
            filesObj.fillDataSetWithFile(ref dataSetFiles, id);
            if (dataSetFiles.Files.Count == 0)
            {
                ClassTrace.TraceError("GetFirstBytesFromFirmwareFile", "No firmware file found with id='{0}'", id);
                return null;
            }
            if (dataSetFiles.Files[0].Compressed)
            {
                ClassTrace.TraceError("GetFirstBytesFromFirmwareFile", "Compressed firmware files are not supported");
                return null;
            }
            // The file's last modification time is passed along with the chunk request.
            DateTime lmdt = dataSetFiles.Files[0].LastModification;
            CFilesFacadeImpl filesFacade = new CFilesFacadeImpl();
            // The chunk is read from offset 0 through the files facade.
            return filesFacade.GetFileChunk(id, 0, 300, lmdt);
        }

        #region DCF Firmware administration
        /// <summary>
        /// Get all firmware information
        /// </summary>
        /// <param name="phoneId">DCF phone Type Id</param>
        /// <param name="fileType">TYpe of the file: Firmware or Logo</param>
        /// <returns></returns>
        public ICollection<Firmware> GetFirmwareEntries(string phoneId, FirmwareFileType fileType)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetFirmware", false);
            ClassTrace.TraceVerbose("GetFirmware", "(phoneId: '{0}', fileType: {1}", phoneId, fileType);
            try
            {
                // Readable by DCF devices and by users.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfDevice, BuildInRoles.RoleUser);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();

                if (fileType == FirmwareFileType.Dcf_Logo)
                {
                    // Logo entries come from their own query; for device types that support logos,
                    // the matching entries are marked with that flag.
                    List<Firmware> firmwares = dcfDataAdapter.GetLogoFileInfo(phoneId).ToList();
                    // add all devices which supports logo file, but there is no entry in the DB
                    foreach (var info in Provisioning.GetAllGenericVendorDeviceInfos().Where(x => x.SupportsLogoOnDevice))
                    {
                        Firmware firmware = firmwares.FirstOrDefault(x => x.PhoneID == info.DeviceTypeId);
                        // Device types with logo support but no stored entry get no entry here;
                        // only entries already in the list are flagged.
                        if (firmware != null) firmware.SupportsLogoOnDevice = true;
                    }
                    return firmwares;
                }
                else
                {
                    // Firmware entries are always read with the firmware type, whatever fileType
                    // was passed in this branch.
                    List<Firmware> firmwares = dcfDataAdapter.GetFirmwareInfo(phoneId, FirmwareFileType.Dcf_Firmware).ToList();
                    // Placeholders are added only for an explicit firmware request; any other
                    // non-logo type returns just the stored entries.
                    if (fileType == FirmwareFileType.Dcf_Firmware)
                    {
                        // add all devices with not installed firmware
                        var unkownFw = Provisioning.GetAllGenericVendorDeviceInfos().Where(x => x.DeviceClass == DeviceClass.OpenStage
                            && !firmwares.Exists(y => y.PhoneID == x.DeviceTypeId)).ToList();
                        firmwares.AddRange(unkownFw.Select(x => new Firmware { PhoneID = x.DeviceTypeId, Enabled = false, FileType = FirmwareFileType.Dcf_Firmware, Version = "0" }));
                    }
                    return firmwares;
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFirmware", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Delete a DCF firmware. 
        /// Files with Logo files the Enabled flag will be toggled.
        /// Files with Firmware the corresponding firmware Entry will be deleted. 
        /// </summary>
        /// <param name="phoneId">DCF phone Type Id</param>
        /// <param name="fileType">Type of the file: Firmware or Logo</param>
        /// <returns>True if the firmware file could be deleted otherwise False</returns>
        public bool DeleteDcfFirmwareEntry(string phoneId, FirmwareFileType fileType)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteDcfFirmware", false);
            ClassTrace.TraceVerbose("DeleteDcfFirmware", "()");
            try
            {
                // Deleting firmware or logo entries is limited to the DCF manager role.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // The adapter returns the affected entry, or null when there was none, in which
                // case false is returned without a notification.
                Firmware deletedFirmware = dcfDataAdapter.DeleteFirmware(phoneId, fileType);
                if (deletedFirmware == null)
                {
                    return false;
                }
                else
                {
                    // The affected entry is announced to listeners; the two flags passed here
                    // differ from those AddFirmwareDcfs uses for changed rows.
                    ChangeManager.NotifyDcfFirmwareChanged(deletedFirmware, true, false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteDcfFirmware", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Get Dcf firmware enties</summary>
        /// <returns></returns>
        public ICollection<FirmwareDcf> GetFirmwareDcfEnties()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetFirmwareDcfEnties", false);
            ClassTrace.TraceVerbose("GetFirmwareDcfEnties");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfDevice, BuildInRoles.RoleUser);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                List<FirmwareDcf> dcfFirmwares = dcfDataAdapter.GetFirmwareDcfs().ToList();
                // Every OpenStage device type without a stored vendor and device type pair is
                // added as a default entry built from its default firmware version and URL, with
                // updates on and automatic sync off.
                var vendorFlags = Provisioning.GetAllGenericVendorDeviceInfos().Where(x => x.DeviceClass == DeviceClass.OpenStage
                    && !dcfFirmwares.Any(d => d.VendorId == x.VendorName && d.DeviceTypeId == x.DeviceTypeId))
                    .Select(supportedDevice =>
                        new FirmwareDcf
                        {
                            VendorId = supportedDevice.VendorName,
                            DeviceTypeId = supportedDevice.DeviceTypeId,
                            FwVersion = supportedDevice.DefaultFirmwareVersion,
                            FwUrl = supportedDevice.DefaultFirmwareUrl,
                            UpdateEnabled = true,
                            AutoSyncEnabled = false,
                            LastSync = null
                        }).ToList();
                dcfFirmwares.AddRange(vendorFlags);
                return dcfFirmwares;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFirmware", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Add dcf firmware flags</summary>
        /// <param name="firmwareDcf">List of DcfFirmwares</param>
        /// <returns></returns>
        public bool AddFirmwareDcfs(IEnumerable<FirmwareDcf> firmwareDcf)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "AddFirmwareDcf", false);
            ClassTrace.TraceVerbose("AddFirmwareDcf", "");
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // The adapter returns the rows it actually changed, and each one is announced
                // before any phone is notified.
                List<FirmwareDcf> changedRows = dcfDataAdapter.AddFirmwareDcf(firmwareDcf).ToList();
                changedRows.ForEach(x => ChangeManager.NotifyDcfFirmwareChanged(x, false, created: false));

                // Get info of the phones who have successfully been provisioned
                if (changedRows.Count == 0)
                {
                    //let's not create overhead just for the case that sync flags are set and no firmware available
                    return true;
                }
                // Only devices that have already been provisioned are considered; the list is read
                // once and filtered for every changed row.
                ICollection<DcfDeviceInfo> provisionedDcfDevices = dcfDataAdapter.GetProvisionedDcfDevices();
                // check for every changed row, if it matter and if so, notify each phone, which is affected
                foreach (var firmware in changedRows)
                {
                    // A row with updates disabled does not trigger phone notifications.
                    if (firmware.UpdateEnabled)
                    {
                        // Devices are matched by phone type; several changed rows for the same
                        // type notify those devices once per row.
                        var affectedDevices = provisionedDcfDevices.Where(device => device.PhoneID == firmware.DeviceTypeId);
                        foreach (var device in affectedDevices)
                        {
                            DcfProvisioningNotifyInfo dcfProvioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(device.UserId, device.MacAddress);
                            ChangeManager.NotifyUserSystemPhoneChanged(device.UserId, dcfProvioningNotifyInfo);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddFirmwareDcf", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Delete dcf firwmare id </summary>
        /// <param name="id">Id of firmwareEntry</param>
        /// <returns></returns>
        public bool DeleteFirmwareDcfById(int id)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteFirmwareDcfById", false);
            ClassTrace.TraceVerbose("DeleteFirmwareDcfById", "(firmwareId: '{0}')", id);
            try
            {
                // Only the DCF manager role may delete entries; no change notification is sent,
                // unlike AddFirmwareDcfs.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // The adapter's result is returned unchanged.
                return dcfDataAdapter.DeleteFirmwareDcfById(id);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddFirmwareDcf", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Force DCF device custom configuration update notification to all DCF devices</summary>
        /// <returns></returns>
        public bool NotifyAllDcfPhones()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "NotifyAllDcfPhones", false);
            ClassTrace.TraceVerbose("NotifyAllDcfPhones", "");
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DcfDataAdapter dcfDataAdapter = new DcfDataAdapter();
                // Get info of the phones who have successfully been provisioned
                foreach (var device in dcfDataAdapter.GetProvisionedDcfDevices())
                {
                    DcfProvisioningNotifyInfo dcfProvioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(device.UserId, device.MacAddress);
                    ChangeManager.NotifyUserSystemPhoneChanged(device.UserId, dcfProvioningNotifyInfo);
                }
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("NotifyAllDcfPhones", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        
        public bool UpdateDcfFirmwareInfosFromFis()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UpdateDcfFirmwareInfosFromFis", false);
                ClassTrace.TraceVerbose("UpdateDcfFirmwareInfosFromFis", "");
                // Limited to the DCF manager role; the update itself and its result come from
                // Instance.UpdateDcfFirmwareInfos.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleDcfManager);
                return Instance.UpdateDcfFirmwareInfos();
            }
            catch (Exception ex)
            {
                // The error trace is labelled "NotifyAllDcfPhones".
                ClassTrace.TraceError("NotifyAllDcfPhones", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        #endregion

        #region DCF Global Configuration

        /// <inheritdoc />
        public string GetSntpServer()
        {
            // No role is asserted, unlike SetSntpServer.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetSntpServer", false);
            try
            {
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                // The stored value is returned through ToString; when nothing is stored, the
                // fallback passed here is converted instead.
                var sntpServer = dmGlobalConfig.ReadGlobalConfigItem("DCF", "System", "SNTP", true, false).ToString();
                ClassTrace.TraceVerbose("GetSntpServer", "() : '{0}' ", sntpServer);
                return sntpServer;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSntpServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        #endregion
    }
}
