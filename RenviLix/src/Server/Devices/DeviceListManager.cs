using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model.Info;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System.Collections.Generic;
using System.Data.SqlTypes;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.Devices
{
    /// <summary>
    /// Singleton class for managing lists of local user devices and local trunk devices.
    /// </summary>
    internal class DeviceListManager
    {
        /// <summary>
        /// Private so that the static instance below is the only one; all access goes through the
        /// static methods.
        /// </summary>
        private DeviceListManager()
        {
            _DeviceList = new DeviceList();
        }

        private DeviceList _DeviceList;
        /// <summary>
        /// Created during type initialization, so every static method shares this one device list.
        /// </summary>
        private static DeviceListManager _singleton = new DeviceListManager();

        private static STraceInfo ClassTrace =
            new STraceInfo((TraceModules) (int) TraceModules.TRACE_VELVODEX_MODULE_CONTROLLER_RP_USERDEVICE, typeof(DeviceListManager));

        /// <summary>
        /// Clear sip user device and sip trunk device lists.
        /// </summary>
        public static void ResetDeviceLists()
        {
            // Clears the user device list and the trunk device list together.
            _singleton._DeviceList.Clear();
        }

        /// <summary>
        /// Add a new sip user device to the device list.
        /// </summary>
        /// <param name="sipSessionId">The session-id of the sip register. Each sip user device is unique because we create a new 'sipSessionId' when the network device performs a SIP Register request.</param>
        /// <param name="tUserDevice">The user device to add.</param>
        public static void AddUserDevice(string sipSessionId, TUserDevice tUserDevice)
        {
            // Keyed by the SIP session id, so a device that registers again under a new session is
            // added as a separate entry.
            _singleton._DeviceList.AddUserDevice(sipSessionId, tUserDevice);
        }

        /// <summary>
        /// Remove user device with given CDS-User-Id and PBX session-id from the device list.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        /// <param name="sipSessionId">PBX session-id</param>
        public static bool RemoveUserDevice(int userId, string sipSessionId)
        {
            // The bool result is passed through unchanged from DeviceList.RemoveUserDevice.
            return _singleton._DeviceList.RemoveUserDevice(userId, sipSessionId);
        }

        /// <summary>
        /// Remove all user devices for given CDS-User-id from the device list.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        public static bool RemoveAllUserDevices(int userId)
        {
            return _singleton._DeviceList.RemoveAllUserDevices(userId);
        }

        /// <summary>
        /// Get latest login time of any user deice of given CDS-User-Id. 
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        internal static SqlDateTime GetLatestUserLoginTime(int userId)
        {
            // Returns a SqlDateTime, so the result can be stored as a SQL date value.
            return _singleton._DeviceList.GetLatestUserLoginTime(userId);
        }

        /// <summary>
        /// Get small versions of all objects of class TUserDeviceInternal for given CDS-User-Id.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        internal static List<TUserDeviceSmall> GetUserSmallDeviceList(int userId)
        {
            return _singleton._DeviceList.GetUserSmallDeviceList(userId);
        }

        /// <summary>
        /// Get map of network device mac address and PBX session-id for all user network devices of the user with given CDS-User-Id.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        internal static Dictionary<string, string> GetUserMacAddressMap(int userId)
        {
            return _singleton._DeviceList.GetUserMacAddressMap(userId);
        }

        /// <summary>
        /// Get all network devices of the user with given CDS-User-Id.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        internal static TUserDevice[] GetUserDevices(int userId)
        {
            return _singleton._DeviceList.GetUserDevices(userId);
        }

        /// <summary>
        /// Get first network device with given network device mac-address from the network devices of the user with given CDS-User-Id.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        /// <param name="macAddress">Mac-Address of the network device</param>
        internal static TUserDevice GetUserDeviceByMacAddress(int userId, string macAddress)
        {
            // The argument order is reversed compared to this method's own signature: DeviceList
            // takes the mac address first, then the user id.
            return _singleton._DeviceList.GetUserDeviceByMacAddress(macAddress, userId);
        }

        /// <summary>
        /// Get PBX session-id of network device with given mac-address of the user with given CDS-User-Id.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        /// <param name="macAddress">mac-Address of the network device</param>
        internal static string GetSipUserSessionIdByMacAddress(int userId, string macAddress)
        {
            // As above, the mac address is passed before the user id.
            return _singleton._DeviceList.GetSipUserSessionIdByMacAddress(macAddress, userId);
        }

        /// <summary>
        /// Set flag that in case of a new user device of user with given CDS-User-Id 'AsyncInfoReconnect' 
        /// needs to be sent independent whether some network device of that user is currently is active.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        internal static void SendNotifyMeOnNextNewUserDevice(int userId)
        {
            // Only sets the flag on the shared list; the notification itself is sent when that
            // user's next device is added.
            _singleton._DeviceList.SendNotifyMeOnNextNewUserDevice(userId);
        }

        /// <summary>
        /// Get all user device info of the user with given CDS-User-Id.
        /// </summary>
        /// <param name="userId">CDS-User-Id</param>
        internal static ICollection<UserDeviceInfo> GetUserDeviceInfoList(int? userId = null)
        {
            // userId is nullable here, unlike the other user queries.
            return _singleton._DeviceList.GetUserDeviceInfoList(userId);
        }

        /// <summary>
        /// Returns count of user devices
        /// </summary>
        internal static int UserDeviceCount()
        {
            return _singleton._DeviceList.UserDeviceCount();
        }

        /// <summary>
        /// Returns count of trunk devices
        /// </summary>
        internal static int TrunkDeviceCount()
        {
            return _singleton._DeviceList.TrunkDeviceCount();
        }

        /// <summary>
        /// Add new trunk device to the trunk device list.
        /// </summary>
        /// <param name="sipSessionId">Session-id of the SIP REGISTER request.</param>
        /// <param name="tTrunkDevice">The trunk device to add.</param>
        public static void AddTrunkDevice(string sipSessionId, TTrunkDevice tTrunkDevice)
        {
            // Trunk devices are kept apart from user devices and are also keyed by the SIP session
            // id.
            _singleton._DeviceList.AddTrunkDevice(sipSessionId, tTrunkDevice);
        }

        /// <summary>
        /// Remove trunk device with given CDS-Trunk-Id and PBX session-id from the trunk device list.
        /// </summary>
        /// <param name="trunkId">CDS-Trunk-Id</param>
        /// <param name="sipSessionId">PBX session-id</param>
        public static bool RemoveTrunkDevice(int trunkId, string sipSessionId)
        {
            return _singleton._DeviceList.RemoveTrunkDevice(trunkId, sipSessionId);
        }

        /// <summary>
        /// Get all trunk device info objects of all trunk devices. 
        /// </summary>
        internal static ICollection<TrunkDeviceInfo> GetTrunkDeviceInfoList()
        {
            return _singleton._DeviceList.GetTrunkDeviceInfoList();
        }

        /// <summary>
        /// Get latest login time of trunk with given CDS-Trunk-Id. 
        /// </summary>
        /// <param name="trunkId">CDS-Trunk-Id</param>
        internal static SqlDateTime GetTrunkLoginTime(int trunkId)
        {
            return _singleton._DeviceList.GetTrunkLoginTime(trunkId);
        }

		/// <summary>
		/// Get the cached DCF provisioning notify info for the given device.
		/// </summary>
		internal static DcfProvisioningNotifyInfo GetDcfProvisioningNotifyInfo(string macAddress)
		{
			// Reads from the same shared list, keyed by mac address only and not by user id.
			return _singleton._DeviceList.GetDcfProvisioningNotifyInfo(macAddress);
		}

		/// <summary>
		/// Store the given DCF provisioning notify info for the given device.
		/// </summary>
		internal static void SetDcfProvisioningNotifyInfo(string macAddress, DcfProvisioningNotifyInfo info)
		{
			_singleton._DeviceList.SetDcfProvisioningNotifyInfo(macAddress, info);
		}
    }
}
