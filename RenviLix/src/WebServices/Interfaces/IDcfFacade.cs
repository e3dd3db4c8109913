namespace RenviLix.WebServices.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using IpPbx.Configuration.Model.Entities;
    using IpPbx.Configuration.Model.Info;
    using IpPbx.Configuration.Model.Parameters;
    using SWConfigDataSharedLib.Exceptions;
    using System.ServiceModel.Web;
    using System.Net.Security;
    using IpPbx.Configuration.Controller.Model;
    using IpPbx.Configuration.Model;
    using IpPbx.Configuration.Model.RedirectProvisioningService;
    using IpPbx.DCF.Provisioning.Model;
    using LanvaNex.Datamanager;

    /// <summary>
    /// Represents the DCF facade service interface
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.EncryptAndSign)]
    public interface IDcfFacade
    {
        /// <summary>
        /// Pings this instance.
        /// </summary>
        [OperationContract]
        void Ping();

        /// <summary>
        /// Gets supported client versions
        /// </summary>
        /// <returns>A array of version strings</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        /// <summary>
        /// Gets the ID of the current user.
        /// </summary>
        /// <returns>Current User ID</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// Gets the name of the current user.
        /// </summary>
        /// <param name="UserName">The name of the current user</param>
        /// <returns>Current User ID</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);

        /// <summary>
        /// Check if the version of the client and webservice are equal
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        /// <summary>
        /// Check if the current authenticated windows user has the given role
        /// </summary>
        /// <param name="role">The role to check</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(BuildInRoles role);

        /// <summary>
        /// Get a array of possible IpPbx user available in Active directory
        /// </summary>
        /// <returns>he ip pbx user.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        /// <summary>
        /// Gets the server request time out.
        /// </summary>
        /// <returns>The server response timeout in seconds</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        /// <summary>
        /// Gets provisioning server url. (https://10.1.5.9:8085/prov)
        /// </summary>
        /// <returns>prov server url</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetProvisioningUrl();

        /// <summary>
        /// Sets the prov server url. (https://10.1.5.9:8085/prov)
        /// </summary>
        /// <param name="provisioningUrl">The provisioning URL.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetProvisioningUrl(string provisioningUrl);

        /// <summary>
        /// Sets the provisioning URL by auto detection.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetProvisioningUrlByAutoDetection();

        /// <summary>
        /// Sets the auto detect URL flag.
        /// </summary>
        /// <param name="autoDetect">The auto detect.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetAutoDetectUrlFlag(bool autoDetect);

        /// <summary>
        /// Gets the auto detect URL flag.
        /// </summary>
        /// <returns>True, if the auto detection flag is set</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool GetAutoDetectUrlFlag();

        /// <summary>
        /// Creates the user phone.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="pin">The pin.</param>
        /// <returns>The created device info</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DcfDeviceInfo CreateUserPhone(int userId, string macAddress, string pin);

        /// <summary>
        /// Gets the firmware info and replaces the dcf firmware info.
        /// </summary>
        /// <param name="phoneTypeId">The phone type id.</param>
        /// <param name="originalfilename">The originalfilename.</param>
        /// <param name="tempFileId">The temporary file id.</param>
        /// <param name="replace">If true, replaces the dcf firmware</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DcfFirmwareReplacementInfo GetFirmwareInfoAndReplace(string phoneTypeId, string originalfilename, Guid tempFileId, bool replace);

        /// <summary>
        /// Replaces the device logo.
        /// </summary>
        /// <param name="phoneTypeId">The phone type id.</param>
        /// <param name="originalfilename">The originalfilename.</param>
        /// <param name="tempFileId">The temporary file id.</param>
        /// <returns>True if a logo was replaced. Otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool ReplaceDeviceLogo(string phoneTypeId, string originalfilename, Guid tempFileId);

        /// <summary>
        /// Gets the device infos.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="filterValue">The filter value.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<DcfDeviceInfo> GetDeviceInfos(int? userId, DcfDeviceInfoFilter? filter = null, string filterValue = "");

        /// <summary>
        /// Deletes the DCF device by mac address.
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <returns>True, when successful, otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteDcfDeviceByMacAddress(string macAddress);

        /// <summary>
        /// Puts the DCF device action.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="action">The action.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DcfDeviceInfo PutDcfDeviceAction(int? userId, string macAddress, DcfDeviceAction action);

        /// <summary>
        /// Updates the DCF device.
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="parameters">The parameters.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DcfDeviceInfo UpdateDcfDevice(string macAddress, UpdateDcfDeviceParameters parameters);

        /// <summary>
        /// Moves the DCF device to user.
        /// </summary>
        /// <param name="fromUserId">From user id.</param>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="toUserId">To user id.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void MoveDcfDeviceToUser(int fromUserId, string macAddress, int toUserId);

        /// <summary>
        /// Gets the DCF SNTP server which will be used if no SNTP objects is created by administrative user.
        /// </summary>
        /// <returns>The SNTP Server address</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetSntpServer();

        /// <summary>
        /// Sets the DCF SNTP server which will be used if no SNTP objects is created by administrative user.
        /// </summary>
        /// <param name="sntpServer">The SNTP server.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetSntpServer(string sntpServer);

        /// <summary>
        /// Registers a device at the Zero Touch provisioning server.
        /// </summary>
        /// <param name="devicesRegistrationInfo">The information of all device specified to be registered at RPS.</param>
        /// <returns>The response message and a list of all registered devices.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DeviceRegistrationResponse RpsRegister(DevicesRegistrationInfo devicesRegistrationInfo);

        /// <summary>
        /// Updates the registration of a device at the Zero Touch provisioning server.
        /// </summary>
        /// <param name="devicesRegistrationInfo">Information of all devices specified to be updated at RPS.</param>
        /// <returns>Response message as well as a list of updated devices.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DeviceRegistrationResponse RpsUpdateRegistration(DevicesRegistrationInfo devicesRegistrationInfo);

        /// <summary>
        /// Unregisters a device at the Zero Touch provisioning server.
        /// </summary>
        /// <param name="devicesRegistrationInfo">The information of all devices specified to be unregistered at RPS.</param>
        /// <returns>The response message and a list of all unregistered devices.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DeviceRegistrationResponse RpsUnregister(DevicesRegistrationInfo devicesRegistrationInfo);

        /// <summary>
        /// Gets the status of a device specified by its MAC address.
        /// </summary>
        /// <param name="vendorId">ID of the vendor</param>
        /// <param name="deviceTypeId">ID of the DCF device type</param>
        /// <param name="macAddress">MAC address of the device</param>
        /// <returns>Containing the information weather the device is registered at the ZTP cloud.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        DeviceStatusResponse RpsGetDeviceRegistrationStatus(string vendorId, string deviceTypeId, string macAddress);

        /// <summary>
        /// Checks if a device registration is possible, True if there is a exception and is considering it as possible when there is a network error
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool CanUseRps();

        /// <summary>
        /// Imports a vendor package file
        /// </summary>
        /// <param name="fileId">The file guid.</param>
        /// <returns>True, when successfully installed and otherwise false.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool ImportVendorPackageFile(Guid fileId);

        /// <summary>
        /// Gets a list of all installed vendor packages
        /// </summary>
        /// <returns>List of all installed vendor packages</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<VendorPackage> GetInstalledVendorPackages();

        /// <summary>
        /// Activates a vendor package.
        /// </summary>
        /// <param name="packageId">The package id.</param>
        /// <param name="version">The version.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns>True, when successful, otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool ActivateVendorPackage(string packageId, string version, bool enabled);

        /// <summary>
        /// Deletes a vendor package.
        /// </summary>
        /// <param name="packageId">The package id.</param>
        /// <param name="version">The version.</param>
        /// <returns>True, when successful, otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteVendorPackage(string packageId, string version);

        /// <summary>
        /// Gets all generic vendor device infos.
        /// </summary>
        /// <returns>A list of all generic vendor device infos.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        List<VendorDeviceInfo> GetAllGenericVendorDeviceInfos();

        /// <summary>
        /// Gets the localized key functions.
        /// </summary>
        /// <param name="deviceKeyFunctions">The device key functions.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IDictionary<DeviceKeyFunction, string> GetLocalizedKeyFunctions(IEnumerable<DeviceKeyFunction> deviceKeyFunctions);

        /// <summary>
        /// Updates the DCF device by user identifier.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="keyModule">The key module.</param>
        /// <param name="configuredKeyModules">The configured key modules.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void UpdateDcfDeviceByUserId(int userId, string macAddress, DcfKeyModule keyModule, int configuredKeyModules);

        /// <summary>
        /// Removes the key module.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="keyModuleToRemove">The key module to remove.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void RemoveKeyModule(int userId, string macAddress, int keyModuleToRemove);

        /// <summary>
        /// Adds the key module.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="module">The module.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddKeyModule(int userId, string macAddress, DcfKeyModule module);

        /// <summary>
        /// Gets the phone key functions.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="phoneId">The phone identifier.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<DcfPhoneKeyFunctionInfo> GetPhoneKeyFunctions(string culture, string phoneId);

        /// <summary>
        /// Gets the phone keys.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<UserDcfPhoneKey> GetPhoneKeys(int userId, string macAddress);

        /// <summary>
        /// Gets the phone key.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="keyModule">The key module.</param>
        /// <param name="keyIndex">Index of the key.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        UserDcfPhoneKey GetPhoneKey(int userId, string macAddress, int keyModule, int keyIndex);

        /// <summary>
        /// Puts the phone key configuration.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="keyConfig">The key configuration.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool PutPhoneKeyConfiguration(int userId, string macAddress, IEnumerable<UserDcfPhoneKey> keyConfig);

        /// <summary>
        /// Deletes the phone key.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="moduleIndex">Index of the module.</param>
        /// <param name="keyIndex">Index of the key.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeletePhoneKey(int userId, string macAddress, int moduleIndex, int keyIndex);

        /// <summary>
        /// Gets the dcf device phone key configuration by mac address.
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <returns>Empty list, when no key configuration is stored for this device, otherwise the stored key configuration</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<DcfDevicePhoneKeyConfiguration> GetDcfDevicePhoneKeyConfigurationByMacAddress(string macAddress);

        /// <summary>
        /// Sets the HTTPS root certificate.
        /// </summary>
        /// <param name="certificate">The certificate. (base64 encoded string binary data) </param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetHttpsRootCertificate(byte[] certificate);

        /// <summary>
        /// Gets the HTTPS root certificate.
        /// </summary>
        /// <param name="certificate">The certificate as base64 encoded string.</param>
        /// <returns>True, if the certificate exits. Otherwise false</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool GetHttpsRootCertificate(out string certificate);

        /// <summary>
        /// Gets the firmware URI.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetFirmwareUri();

        /// <summary>
        /// Sets the firmware URI.
        /// </summary>
        /// <param name="uri">The firmware URI.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetFirmwareUri(string uri);

        /// <summary>
        /// Gets the firmware entries for the phone. 
        /// </summary>
        /// <param name="phoneId">The phone id.</param>
        /// <param name="fileType">The file type.</param>
        /// <returns>List of local firmwares.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<Firmware> GetFirmwareEntries(string phoneId, FirmwareFileType fileType);

        /// <summary>
        /// Deletes the DCF firmware entry.
        /// </summary>
        /// <param name="phoneId">The phone id.</param>
        /// <param name="fileType">Type of the file.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteDcfFirmwareEntry(string phoneId, FirmwareFileType fileType);

        /// <summary>
        /// Gets the firmware DCF enties.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<FirmwareDcf> GetFirmwareDcfEnties();

        /// <summary>
        /// Adds the firmware DCFS.
        /// </summary>
        /// <param name="firmwareDcf">The firmware DCF.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool AddFirmwareDcfs(IEnumerable<FirmwareDcf> firmwareDcf);

        /// <summary>
        /// Deletes the firmware DCF by id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteFirmwareDcfById(int id);

        /// <summary>
        /// Notifies all dcf phones.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool NotifyAllDcfPhones();

        /// <summary>
        /// Update the DCF firmware informations and allow to downloads from FIS
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool UpdateDcfFirmwareInfosFromFis();
    }
}
