/*
 * Reads and writes per-user desk phone devices, their phone keys and the firmware catalogue
 * through Entity Framework contexts from the base Controller. Each public method opens its own
 * short-lived context, does its queries and SaveChanges inside it, and disposes it before
 * returning. Returned entities are therefore no longer tracked, and callers pass identifiers such
 * as user ID and MAC address back in on the next call. Device and key methods use CreateContext,
 * while firmware methods use CreateScaleUnitContext. Every public method passes any exception to
 * the inherited HandleException and throws whatever that returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Linq;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    /// Stateless apart from the connection string held by the base class, so one instance can serve
    /// repeated calls; no context or entity is kept between calls.
    /// </summary>
    public class DcfDataAdapter : Common.Controller
    {
        #region Constructors

        public DcfDataAdapter()
        {
            // Default constructor
        }

        /// <summary>
        /// Passes the connection string to the base constructor and also assigns the inherited
        /// ConnectionString property, so the value is stored even if the base constructor does not
        /// store it.
        /// </summary>
        public DcfDataAdapter(string connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        #endregion

        #region DCF Device

        /// <summary>
        /// Deletes the device with this MAC address together with its SIP credential record, if it
        /// has one, in a single SaveChanges. It returns the removed entities so the caller still
        /// has their values after the rows are gone.
        /// </summary>
        public DeleteDcfDeviceResult DeleteDeviceByMacAddress(string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    UserDcfDevice device = null;

                    // A null or empty MAC skips the query, leaving device null, so it ends in the
                    // same not-found exception as an unknown MAC.
                    if (!string.IsNullOrEmpty(macAddress))
                    {
                        device = context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress);
                    }

                    if (device == null)
                    {
                        throw new UserDbException(UserDbException.Err.UNKNOWN_DCFDEVICE, "Dcf device not found");
                    }

                    context.UserDcfDevices.Remove(device);

                    // Only credentials whose DeviceConfigType is DcfDevice are matched, so a
                    // credential row using the same MAC string for another config type is left
                    // alone.
                    var deviceSipCreds = context.SipCredentials.FirstOrDefault(x => x.DeviceID == device.MacAddress && x.DeviceConfigType == DeviceConfigType.DcfDevice);
                    if (deviceSipCreds != null)
                    {
                        context.SipCredentials.Remove(deviceSipCreds);
                    }

                    // SuccessDelete is true when at least one row was deleted; the device removal
                    // alone makes the count 1 or more.
                    var result = context.SaveChanges() > 0;
                    return new DeleteDcfDeviceResult { SuccessDelete = result, RemovedUserDcfDevice = device, RemovedSipCredentials = deviceSipCreds };
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Assigns a new MAC address to the first device found for this user and throws
        /// UNKNOWN_DCFDEVICE when the user has none.
        /// </summary>
        public void SetMacAddress(int userId, string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var dcfDevice = context.UserDcfDevices.FirstOrDefault(x => x.UserID == userId);
                    if (dcfDevice == null)
                    {
                        throw new UserDbException(UserDbException.Err.UNKNOWN_DCFDEVICE, "Dcf device not found");
                    }

                    dcfDevice.MacAddress = macAddress;

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns the devices owned by userid. When userid is null the predicate is false for
        /// every row, so the result is an empty list rather than all devices.
        /// </summary>
        public ICollection<UserDcfDevice> GetUserPhoneDevices(int tenantId, int? userid)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // ToList runs the query before the context is disposed; a deferred query
                    // returned from here would fail once enumerated outside the using block.
                    return context.UserDcfDevices.Where(x => userid.HasValue && x.UserID == userid.Value).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns null when no device has this MAC address.
        /// </summary>
        public UserDcfDevice GetUserPhoneDevice(string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Builds the provisioning notification in two queries: the first projects the device's
        /// ProvisioningEvent, and the second adds the SIP user ID, but only once a device was
        /// found.
        /// </summary>
        public DcfProvisioningNotifyInfo GetDcfProvisioningNotifyInfo(string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var dcfProvisioningNotifyInfo = context.UserDcfDevices
                        .Where(x => x.MacAddress == macAddress)
                        .Select(x => new DcfProvisioningNotifyInfo { EventType = x.ProvisioningEvent })
                        .FirstOrDefault();

                    // With no matching device the method returns null; when a device exists but no
                    // credential matches, SipUserId stays null.
                    if (dcfProvisioningNotifyInfo != null)
                    {
                        dcfProvisioningNotifyInfo.SipUserId = context.SipCredentials
                            .Where(x => x.DeviceID == macAddress)
                            .Select(x => x.SIPUserID)
                            .FirstOrDefault();
                    }

                    return dcfProvisioningNotifyInfo;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Upserts by primary key: an Id with no matching row inserts the passed entity, otherwise
        /// its property values are copied onto the tracked row. The vendor type is overwritten
        /// before either path, so the caller's value never reaches the database.
        /// </summary>
        public bool PutPhoneDevice(UserDcfDevice device)
        {
            try
            {
                using (var context = CreateContext())
                {
                    device.VendorType = VendorType.DinstarT41S;
                    var dev = context.UserDcfDevices.FirstOrDefault(x => x.Id == device.Id);
                    if (dev == null)
                    {
                        context.UserDcfDevices.Add(device);
                    }
                    else
                    {
                        dev.ApplyPropertyValues(device);
                    }

                    // Returns false when the update path copied values identical to the stored
                    // ones, because SaveChanges then writes no rows.
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Inserts a new device and returns its DcfDeviceInfo, read back by MAC after the save. The
        /// result is null if DcfDeviceInfos has no row for that MAC.
        /// </summary>
        public DcfDeviceInfo AddUserPhoneDevice(UserDcfDevice device)
        {
            try
            {
                device.VendorType = VendorType.DinstarT41S;
                using (var context = CreateContext())
                {
                    // An empty or null PIN is replaced by an 8-character numeric string from
                    // SRandomPassword, so every inserted device has a PIN; a PIN the caller
                    // supplies is kept as it is.
                    if (string.IsNullOrEmpty(device.Pin))
                    {
                        device.Pin = SRandomPassword.RandomNumericString(8);
                    }

                    context.UserDcfDevices.Add(device);
                    context.SaveChanges();
                    return context.DcfDeviceInfos.FirstOrDefault(x => x.MacAddress == device.MacAddress);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Records the last key deployment time for one device of one user. It returns false
        /// without writing when the user and MAC pair does not match a device.
        /// </summary>
        public bool SetLastDeploymentDate(int userId, String macaddress, DateTime dateTime)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // The MAC comparison is written as String.Compare with Ordinal; inside an
                    // Entity Framework query it is translated to SQL, so the database collation
                    // decides the match, not .NET ordinal rules.
                    var dev = context.UserDcfDevices.FirstOrDefault(x => x.UserID == userId && String.Compare(x.MacAddress, macaddress, StringComparison.Ordinal) == 0);
                    if (dev != null)
                    {
                        dev.LastKeyDeployment = dateTime;
                        context.SaveChanges();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Called with no argument or only a user ID, this overload is chosen over the
        /// three-parameter one; a null userId returns every device info.
        /// </summary>
        public ICollection<DcfDeviceInfo> GetDcfDeviceInfos(int? userId = null)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return context.DcfDeviceInfos.Where(x => !userId.HasValue || x.UserId == userId.Value).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Runs either the plain user query or one prefix search chosen by filter. userId restricts
        /// rows only when filter is null; each filtered branch searches across all users.
        /// </summary>
        public ICollection<DcfDeviceInfo> GetDcfDeviceInfos(int? userId, DcfDeviceInfoFilter? filter = null, string filterValue = "")
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Change tracking and proxy creation are off because the rows are only read,
                    // so the returned objects are plain entities without lazy-loading proxies.
                    context.Configuration.AutoDetectChangesEnabled = false;
                    context.Configuration.ProxyCreationEnabled = false;

                    if (!filter.HasValue)
                    {
                        return context.DcfDeviceInfos.Where(x => !userId.HasValue || x.UserId == userId.Value).ToList();
                    }

                    switch (filter.Value)
                    {
                        case DcfDeviceInfoFilter.MacAddress:
                            string normalisedMacAdress;
                            // The filter text is normalised by MacAddress.TryParseFromHexString
                            // before the prefix match; its success flag is not checked, so the
                            // query uses whatever string the out parameter holds.
                            MacAddress.TryParseFromHexString(filterValue, out normalisedMacAdress);

                            return context.DcfDeviceInfos.Where(x => x.MacAddress.StartsWith(normalisedMacAdress)).ToList();
                        case DcfDeviceInfoFilter.Name:
                            // StartsWith becomes a SQL LIKE prefix match; for example, filterValue
                            // "Jo" matches the names "John" and "Joan".
                            return context.DcfDeviceInfos.Where(x => x.Name.StartsWith(filterValue)).ToList();
                        case DcfDeviceInfoFilter.InternalNumber:
                            return context.DcfDeviceInfos.Where(x => x.Number.StartsWith(filterValue)).ToList();
                        case DcfDeviceInfoFilter.UserId:
                            // A non-numeric value throws here, inside the try block, so it also
                            // reaches HandleException; for example, "42" matches only UserId 42,
                            // while "4x" throws.
                            var filterUserId = GetUserIdFromString(filterValue);
                            return context.DcfDeviceInfos.Where(x => x.UserId == filterUserId).ToList();
                        // An enum value with no branch yields an empty collection instead of an
                        // exception.
                        default:
                            return new Collection<DcfDeviceInfo>();
                    }
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Get all dcf devices that have been provisioned
        /// </summary>
        /// <returns></returns>
        public ICollection<DcfDeviceInfo> GetProvisionedDcfDevices()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // A device counts as provisioned once its PhoneID is non-empty;
                    // UpdateDcfDevice below only ever writes a non-empty PhoneID.
                    return context.DcfDeviceInfos.Where(x => !string.IsNullOrEmpty(x.PhoneID)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Parses a decimal user ID string and throws a plain Exception on failure rather than
        /// returning a default of 0.
        /// </summary>
        private int GetUserIdFromString(string userIdString)
        {
            var userId = 0;
            if (!int.TryParse(userIdString, out userId))
            {
                throw new Exception("The userId was provided in an invalid format");
            }

            return userId;
        }

        /// <summary>
        /// Returns null when the user does not own a device with this MAC address.
        /// </summary>
        public DcfDeviceInfo GetDcfDeviceInfo(int userId, string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    return context.DcfDeviceInfos.FirstOrDefault(x => x.UserId == userId && x.MacAddress == macAddress);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns the SIP user ID of the DcfDevice credential linked to this MAC, or null when
        /// there is none.
        /// </summary>
        public string GetDcfDeviceSipUserId(string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    return context.SipCredentials
                        .Where(x => x.DeviceID == macAddress && x.DeviceConfigType == DeviceConfigType.DcfDevice)
                        .Select(x => x.SIPUserID)
                        .FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns 0 when no device has this MAC, because FirstOrDefault on an int projection
        /// yields the default value, not null.
        /// </summary>
        public int GetDeviceUserId(string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return context.UserDcfDevices
                        .Where(x => x.MacAddress == macAddress)
                        .Select(x => x.UserID)
                        .FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Reassigns a device and its linked DcfDevice SIP credentials from userId to destUserId in
        /// one SaveChanges, then reloads the device under its new owner.
        /// </summary>
        public UserDcfDevice MoveDcfDevice(int userId, string macAddress, int destUserId, out SipCredentials newSipCredentials)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var userDcfDevice = context.UserDcfDevices.FirstOrDefault(x => x.UserID == userId && x.MacAddress == macAddress);

                    if (userDcfDevice == null)
                    {
                        throw new UserDbException(UserDbException.Err.UNKNOWN_DCFDEVICE, "Dcf device not found");
                    }

                    //Update UserId
                    userDcfDevice.UserID = destUserId;

                    //Update SIP credentials
                    var linkedSipCredentials = context.SipCredentials
                        .FirstOrDefault(x => x.DeviceID == userDcfDevice.MacAddress
                            && x.DeviceConfigType == DeviceConfigType.DcfDevice);

                    if (linkedSipCredentials != null)
                    {
                        linkedSipCredentials.UserID = destUserId;

                        // The clone is taken before SaveChanges but after UserID was changed, so
                        // the out value already carries destUserId; the caller gets a copy rather
                        // than the tracked entity.
                        newSipCredentials = linkedSipCredentials.Clone();
                    }
                    else
                    {
                        newSipCredentials = null;
                    }

                    context.SaveChanges();
                    // Queries again using destUserId; after a successful save this finds the same
                    // device row, now owned by the destination user.
                    return context.UserDcfDevices.FirstOrDefault(x => x.UserID == destUserId && x.MacAddress == macAddress);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Applies only the arguments that carry a value and leaves the other columns untouched.
        /// For example, retryCount 3 with every other argument defaulted changes only PinRetries.
        /// </summary>
        public void UpdateDcfDevice(int userId, string macAddress, int? retryCount, string phoneId = null, string firmwareVersion = null, DcfDeviceAction? action = null, int? state = null)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var dcfDev = context.UserDcfDevices.FirstOrDefault(x => x.UserID == userId && x.MacAddress == macAddress);

                    if (dcfDev == null)
                    {
                        throw new UserDbException(UserDbException.Err.UNKNOWN_DCFDEVICE, "Dcf device not found");
                    }

                    if (retryCount != null)
                    {
                        dcfDev.PinRetries = retryCount;
                    }
                    // An empty phoneId is ignored like null, whereas an empty firmwareVersion
                    // below is written, because that check tests only for null.
                    if (!string.IsNullOrEmpty(phoneId))
                    {
                        dcfDev.PhoneID = phoneId;
                    }

                    if (firmwareVersion != null)
                    {
                        dcfDev.FirmwareVersion = firmwareVersion;
                    }

                    if (action.HasValue)
                    {
                        dcfDev.ActionOnNextConnect = action.Value;
                    }

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gives every device whose next-connect action is Nothing the new action; devices that
        /// already have a pending action keep it. The returned list holds exactly those changed
        /// entities, which are detached once the context closes.
        /// </summary>
        public List<UserDcfDevice> UpdateDevicesSetAction(DcfDeviceAction action)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var changedDevices = context.UserDcfDevices.Where(x => x.ActionOnNextConnect == DcfDeviceAction.Nothing).ToList();
                    foreach (var device in changedDevices)
                    {
                        device.ActionOnNextConnect = action;
                    }
                    context.SaveChanges();
                    return changedDevices;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Reverse of UpdateDevicesSetAction: clears every pending action back to Nothing and
        /// returns the devices that had one. With no pending actions the list is empty and
        /// SaveChanges writes nothing.
        /// </summary>
        public List<UserDcfDevice> UpdateDevicesResetAction()
        {
            try
            {
                using (var context = CreateContext())
                {
                    var changedDevices = context.UserDcfDevices.Where(x => x.ActionOnNextConnect != DcfDeviceAction.Nothing).ToList();
                    foreach (var device in changedDevices)
                    {
                        device.ActionOnNextConnect = DcfDeviceAction.Nothing;
                    }
                    context.SaveChanges();
                    return changedDevices;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Sets the key module and the configured module count for one device of one user and
        /// returns the device after saving.
        /// </summary>
        public UserDcfDevice UpdateDcfDevice(int userId, string macAddress, DcfKeyModule keyModule, int configuredKeyModules)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var dcfDev = context.UserDcfDevices.FirstOrDefault(x => x.UserID == userId && x.MacAddress == macAddress);

                    if (dcfDev == null)
                    {
                        throw new UserDbException(UserDbException.Err.UNKNOWN_DCFDEVICE, "Dcf device not found");
                    }

                    // Equals is used so that null key-module values compare without throwing; a
                    // property is assigned only when it differs from the stored value.
                    if (!Equals(dcfDev.KeyModule, keyModule))
                    {
                        dcfDev.KeyModule = keyModule;
                    }

                    if (!Equals(dcfDev.ConfiguredKeyModules, configuredKeyModules))
                    {
                        dcfDev.ConfiguredKeyModules = configuredKeyModules;
                    }

                    context.SaveChanges();
                    return dcfDev;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Looks the device up by MAC alone, with no user check, and writes all three settings
        /// together when any trigger applies. SaveChanges runs only in that case.
        /// </summary>
        public UserDcfDevice UpdateDcfDevice(string macAddress, UpdateDcfDeviceParameters parameters)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var dcfDev = context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress);

                    if (dcfDev == null)
                    {
                        throw new UserDbException(UserDbException.Err.UNKNOWN_DCFDEVICE, "Dcf device not found");
                    }

                    // A KeyModule that has a value always triggers the write. For example, an
                    // unchanged FirmwareUpdateEnabled, a null KeyModule and an equal
                    // ConfiguredKeyModules skip the save and return the device unchanged.
                    if (dcfDev.FirmwareUpdateEnabled != parameters.FirmwareUpdateEnabled
                        || parameters.KeyModule.HasValue
                            || dcfDev.ConfiguredKeyModules != parameters.ConfiguredKeyModules)
                    {
                        dcfDev.FirmwareUpdateEnabled = parameters.FirmwareUpdateEnabled;
                        // When the write is triggered by one of the other two fields, a null
                        // parameters.KeyModule is copied as well, replacing the stored key module
                        // with null.
                        dcfDev.KeyModule = parameters.KeyModule;
                        dcfDev.ConfiguredKeyModules = parameters.ConfiguredKeyModules;

                        context.SaveChanges();
                    }

                    return dcfDev;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        #endregion

        #region DCF

        /// <summary>
        /// Returns the phone keys of a user's device; each DirectCallBusyLamp key also gets its
        /// internal number from the separate content table.
        /// </summary>
        public ICollection<UserDcfPhoneKey> GetDcfDevicePhoneKeys(int userId, string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    var deviceId =
                        context.UserDcfDevices.Where(x => x.MacAddress == macAddress && x.UserID == userId)
                            .Select(x => x.Id)
                            .FirstOrDefault();
                    // An Id projection returns 0 when no row matches, so 0 is the not-found
                    // signal. This relies on real device IDs never being 0.
                    if (deviceId == 0)
                    {
                        return new List<UserDcfPhoneKey>(); //Empty list
                    }

                    var res = context.DcfPhoneKeys.Where(x => x.DeviceId == deviceId).ToList();

                    foreach (var userDcfPhoneKey in res)
                    {
                        if (userDcfPhoneKey.Function == PhoneKeyFunction.DirectCallBusyLamp)
                        {
                            // One extra query is issued per DirectCallBusyLamp key. The number is
                            // looked up for this user, and the key's Label is replaced by that
                            // number or by an empty string when none is stored.
                            userDcfPhoneKey.InternalNumber = context.InternalNumberPhoneKeyContents.Where(x => x.UserId == userId && x.PhoneKeyId == userDcfPhoneKey.Id).Select(x => x.InternalNumber).FirstOrDefault();
                            userDcfPhoneKey.Label = !string.IsNullOrEmpty(userDcfPhoneKey.InternalNumber) ? userDcfPhoneKey.InternalNumber : "";
                        }
                    }

                    return res;

                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns the key at the given module and key index of a user's device. It returns null
        /// when the device or the key does not exist.
        /// </summary>
        public UserDcfPhoneKey GetDcfDevicePhoneKey(int userId, string macAddress, int moduleIndex, int keyIndex)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    var deviceId = context.UserDcfDevices.Where(x => x.MacAddress == macAddress && x.UserID == userId).Select(x => x.Id).FirstOrDefault();
                    if (deviceId == 0)
                    {
                        return null;
                    }

                    context.Configuration.AutoDetectChangesEnabled = false;
                    //user ID must be checked manually instead of using the aggregate type user!
                    var res = context.DcfPhoneKeys.Where(x => x.DeviceId == deviceId && x.KeyModule == moduleIndex && x.KeyIndex == keyIndex).FirstOrDefault();

                    // The Label is overwritten as in GetDcfDevicePhoneKeys, so a busy-lamp key is
                    // always shown by its internal number.
                    if (res != null && res.Function == PhoneKeyFunction.DirectCallBusyLamp)
                    {
                        res.InternalNumber = context.InternalNumberPhoneKeyContents.Where(x => x.UserId == userId && x.PhoneKeyId == res.Id).Select(x => x.InternalNumber).FirstOrDefault();
                        res.Label = !string.IsNullOrEmpty(res.InternalNumber) ? res.InternalNumber : "";
                    }

                    return res;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Stores one key configuration. Returns true when nothing was left pending; otherwise it
        /// returns whether SaveChanges wrote any row.
        /// </summary>
        public bool PutDcfDevicePhoneKey(int userId, string macAddress, UserDcfPhoneKey keyConfig)
        {
            try
            {
                using (var context = CreateContext())
                {
                    bool pendingChanges;
                    PutSingleDevicePhoneKey(userId, macAddress, keyConfig, context, out pendingChanges);
                    return !pendingChanges || context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Upserts one key on the caller's context, matched by device, module and key index, and
        /// then upserts the busy-lamp content row for that key. pendingChanges tells the caller
        /// whether unsaved changes remain. A newly inserted key is saved here at once, so it is not
        /// reported unless busy-lamp content follows.
        /// </summary>
        private static void PutSingleDevicePhoneKey(int userId, string macAddress, UserDcfPhoneKey keyConfig, IpPbxContext context, out bool pendingChanges)
        {
            pendingChanges = false;
            var device = context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress && x.UserID == userId);

            if (device == null)
            {
                throw new ObjectNotFoundException("No device with macAddress '" + macAddress + "' found");
            }

            var key = context.DcfPhoneKeys.FirstOrDefault(x => x.DeviceId == device.Id && x.KeyModule == keyConfig.KeyModule && x.KeyIndex == keyConfig.KeyIndex);

            if (key == null)
            {
                keyConfig.DeviceId = device.Id;
                key = context.DcfPhoneKeys.Add(keyConfig);
                // The insert is saved immediately so the database assigns key.Id, which the
                // content row created below needs as its PhoneKeyId.
                context.SaveChanges(); //Generate the key ID
            }
            else
            {
                // On update only Function, Label and SpeedDialIndex are copied; DeviceId, module
                // and index already match because they were used to find the key.
                key.Function = keyConfig.Function;
                key.Label = keyConfig.Label;
                key.SpeedDialIndex = keyConfig.SpeedDialIndex;
                pendingChanges = true;
            }

            // Content is written whenever the resulting key is DirectCallBusyLamp. Switching a key
            // to another function leaves any existing content row in place.
            if (key.Function == PhoneKeyFunction.DirectCallBusyLamp)
            {
                var phoneKeyContent = context.InternalNumberPhoneKeyContents.FirstOrDefault(x => x.UserId == userId && x.PhoneKeyId == key.Id);

                if (phoneKeyContent != null)
                {
                    phoneKeyContent.InternalNumber = keyConfig.InternalNumber;
                    pendingChanges = true;
                }
                else
                {
                    context.InternalNumberPhoneKeyContents.Add(new InternalNumberPhoneKeyContent { UserId = userId, PhoneKeyId = key.Id, InternalNumber = keyConfig.InternalNumber });
                    pendingChanges = true;
                }
            }
        }

        /// <summary>
        /// Applies several key configurations on one context and saves once at the end. An empty
        /// sequence returns true without writing.
        /// </summary>
        public bool PutDcfDevicePhoneKeys(int userId, string macAddress, IEnumerable<UserDcfPhoneKey> keyConfig)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Checks up front that the device exists, so an unknown MAC fails before any
                    // key is processed, even though the helper repeats the check for each key.
                    if (context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress && x.UserID == userId) == null)
                    {
                        throw new ObjectNotFoundException("No device with macAddress '" + macAddress + "' found");
                    }

                    var noSavedRequiredChanges = true;
                    foreach (var singlekeyConfig in keyConfig)
                    {
                        bool pendingChanges;
                        // Newly inserted keys are saved inside the helper, so if a later key
                        // fails, the keys already inserted stay in the database.
                        PutSingleDevicePhoneKey(userId, macAddress, singlekeyConfig, context, out pendingChanges);
                        if (pendingChanges)
                        {
                            noSavedRequiredChanges = false;
                        }
                    }

                    return noSavedRequiredChanges || context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Deletes every key on one module of a user's device, plus the busy-lamp content of each,
        /// and stamps LastKeyModification on the device. A module with no keys returns true and
        /// does not touch the timestamp.
        /// </summary>
        public bool RemoveDcfDevicePhoneKeys(int userId, string macAddress, int moduleIndex)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;

                    var device = context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress && x.UserID == userId);

                    if (device == null)
                    {
                        throw new ObjectNotFoundException($"No device with macAddress '{macAddress}' found");
                    }

                    var dbKeysOnModule = context.DcfPhoneKeys.Where(x => x.DeviceId == device.Id && x.KeyModule == moduleIndex);

                    if (!dbKeysOnModule.Any())
                    {
                        return true;
                    }

                    // Enumerating the query loads each key; Remove marks it deleted, and the
                    // content rows linked to it for this user are queued for deletion by
                    // RemoveRange.
                    foreach (var userDcfPhoneKeyDb in dbKeysOnModule)
                    {
                        context.DcfPhoneKeys.Remove(userDcfPhoneKeyDb);

                        if (userDcfPhoneKeyDb.Function == PhoneKeyFunction.DirectCallBusyLamp)
                        {
                            context.InternalNumberPhoneKeyContents.RemoveRange(context.InternalNumberPhoneKeyContents.Where(x => x.UserId == userId && x.PhoneKeyId == userDcfPhoneKeyDb.Id));
                        }
                    }

                    // Change detection is off in this method, so the change is detected explicitly.
                    device.LastKeyModification = DateTime.UtcNow;
                    // Without this call the new LastKeyModification value would not be seen,
                    // because automatic change detection is off in this method and SaveChanges
                    // would not write the timestamp.
                    context.ChangeTracker.DetectChanges();

                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Deletes one key and its busy-lamp content and stamps LastKeyModification. A missing key
        /// returns true and writes nothing, while a missing device throws ObjectNotFoundException.
        /// </summary>
        public bool DeleteDcfDevicePhoneKey(int userId, string macAddress, int moduleIndex, int keyIndex)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;

                    var device = context.UserDcfDevices.FirstOrDefault(x => x.MacAddress == macAddress && x.UserID == userId);

                    if (device == null)
                    {
                        throw new ObjectNotFoundException($"No device with macAddress '{macAddress}' found");
                    }

                    var deleteContent = context.DcfPhoneKeys.FirstOrDefault(x => x.DeviceId == device.Id && x.KeyModule == moduleIndex && x.KeyIndex == keyIndex);

                    if (deleteContent == null)
                    {
                        return true;
                    }
                    context.DcfPhoneKeys.Remove(deleteContent);

                    if (deleteContent.Function == PhoneKeyFunction.DirectCallBusyLamp)
                    {
                        context.InternalNumberPhoneKeyContents.RemoveRange(context.InternalNumberPhoneKeyContents.Where(x => x.UserId == userId && x.PhoneKeyId == deleteContent.Id));
                    }

                    device.LastKeyModification = DateTime.UtcNow;
                    // Needed because automatic change detection is off; otherwise the new
                    // timestamp would not be saved, while the deletions would still be.
                    context.ChangeTracker.DetectChanges();

                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        #endregion

        #region Firmware

        /// <summary>
        /// Maps each PhoneID to the Version of its Dcf_Firmware entry. If several entries share a
        /// PhoneID, the last one read overwrites the earlier ones through the indexer.
        /// </summary>
        public Dictionary<string, string> GetFirmwareVersions()
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    var tmp = new Dictionary<string, string>();
                    foreach (var v in context.FirmwareEntries.Where(x => x.FileType == FirmwareFileType.Dcf_Firmware).Select(x => new { x.PhoneID, x.Version }))
                    {
                        tmp[v.PhoneID] = v.Version;
                    }

                    return tmp;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// With a null or empty phoneId, returns every entry of fileType; otherwise returns only
        /// the entries for that phone. An unknown phoneId gives an empty list.
        /// </summary>
        public ICollection<Firmware> GetFirmwareInfo(string phoneId, FirmwareFileType fileType = FirmwareFileType.Dcf_Firmware)
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    if (string.IsNullOrEmpty(phoneId))
                    {
                        return context.FirmwareEntries.Where(x => x.FileType == fileType).ToList();
                    }
                    else
                    {
                        return context.FirmwareEntries.Where(x => x.PhoneID == phoneId && x.FileType == fileType).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Same lookup as GetFirmwareInfo, with the file type fixed to Dcf_Logo.
        /// </summary>
        public ICollection<Firmware> GetLogoFileInfo(string phoneId)
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    if (string.IsNullOrEmpty(phoneId))
                    {
                        return context.FirmwareEntries.Where(x => x.FileType == FirmwareFileType.Dcf_Logo).ToList();
                    }
                    else
                    {
                        return context.FirmwareEntries.Where(x => x.PhoneID == phoneId && x.FileType == FirmwareFileType.Dcf_Logo).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Upserts a firmware entry keyed by the pair of PhoneID and FileType. It returns false
        /// when an update copies values that are already stored.
        /// </summary>
        public bool PutFirmware(Firmware firmware)
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    var firmDb = context.FirmwareEntries.FirstOrDefault(x => x.PhoneID == firmware.PhoneID && x.FileType == firmware.FileType);
                    if (firmDb == null)
                    {
                        context.FirmwareEntries.Add(firmware);
                    }
                    else
                    {
                        firmDb.ApplyPropertyValues(firmware);
                    }

                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Removes the entry for this phone and file type and returns the removed entity, or null
        /// when there is none.
        /// </summary>
        public Firmware DeleteFirmware(string phoneId, FirmwareFileType fileType = FirmwareFileType.Dcf_Firmware)
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    var firmDb = context.FirmwareEntries.FirstOrDefault(x => x.PhoneID == phoneId && x.FileType == fileType);
                    if (firmDb == null)
                    {
                        return null;
                    }

                    context.FirmwareEntries.Remove(firmDb);
                    context.SaveChanges();
                    return firmDb;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public ICollection<FirmwareDcf> GetFirmwareDcfs()
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    return context.FirmwareDcfEntries.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Upserts each entry, matched by VendorId and DeviceTypeId, and saves after every item, so
        /// a later item sees the effect of earlier ones. For example, two inputs with the same pair
        /// give one insert followed by an update of that same row.
        /// </summary>
        public List<FirmwareDcf> AddFirmwareDcf(IEnumerable<FirmwareDcf> firmwareDcfs)
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    var addedEntries = new List<FirmwareDcf>();

                    foreach(var firmwareDcf in firmwareDcfs)
                    { 
                        var dcfFirmwareExisting = context.FirmwareDcfEntries.FirstOrDefault(firmwareEntry => firmwareEntry.VendorId == firmwareDcf.VendorId && firmwareEntry.DeviceTypeId == firmwareDcf.DeviceTypeId);

                        if (dcfFirmwareExisting == null)
                        {
                            // DbSet.Add returns the entity it was given, so after SaveChanges the
                            // list holds that entity with its generated Id filled in.
                            addedEntries.Add(context.FirmwareDcfEntries.Add(firmwareDcf));
                            context.SaveChanges();
                        }
                        else
                        {
                            //modify to update (id must be set to the id of the existing object)
                            firmwareDcf.Id = dcfFirmwareExisting.Id;
                            // Copying Id first means the copied values leave the tracked key
                            // unchanged, and only the other columns are compared against the
                            // stored row.
                            dcfFirmwareExisting.ApplyPropertyValues(firmwareDcf);

                            // An update is reported only when SaveChanges wrote a row, so an entry
                            // identical to the stored one is left out of the returned list.
                            if (context.SaveChanges() > 0)
                            {
                                addedEntries.Add(dcfFirmwareExisting);
                            }
                        }
                    }

                    return addedEntries;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns false when no entry has this id, since nothing is removed and SaveChanges writes
        /// no rows.
        /// </summary>
        public bool DeleteFirmwareDcfById(int id)
        {
            try
            {
                using (var context = CreateScaleUnitContext())
                {
                    context.FirmwareDcfEntries.RemoveRange(context.FirmwareDcfEntries.Where(dcfFirmware => dcfFirmware.Id == id));

                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns the key configuration rows of the device with this MAC, matched without any user
        /// check, or an empty list when no device has that MAC.
        /// </summary>
        public ICollection<DcfDevicePhoneKeyConfiguration> GetDcfKeyConfiguration(string macAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    var deviceId = context.UserDcfDevices.Where(x => x.MacAddress == macAddress).Select(x => x.Id).FirstOrDefault();
                    // Same 0-as-not-found convention as GetDcfDevicePhoneKeys, relying on device
                    // IDs never being 0.
                    if (deviceId == 0)
                    {
                        return new List<DcfDevicePhoneKeyConfiguration>(); //Empty list
                    }

                    return context.DcfDevicePhoneKeyConfigurations.Where(x => x.DeviceID == deviceId).ToList();

                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        #endregion
    }
}
