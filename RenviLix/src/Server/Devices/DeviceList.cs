/*
 * Keeps an in-memory registry of the SIP sessions currently registered for users and trunks, each
 * as a two-level concurrent map from user or trunk ID to session ID to device record. Add and
 * remove calls change the session entries, and the query methods read snapshots of these maps to
 * build login times, device summaries and MAC lookups. When a user device is added, its MAC
 * address is normalised or taken from the user agent. A one-shot per-user flag set by
 * SendNotifyMeOnNextNewUserDevice makes that addition send system phone change notifications for
 * the user's devices. A separate map keyed by MAC holds provisioning notify information that
 * callers set and read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Text;

using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model.Info;
using SWConfigDataSharedLib.Tracing;

using RenviLix.ChangeManagement;
using IpPbx.Configuration.Controller.Model;
using RenviLix.Server.SystemPhones;

namespace RenviLix.Server.Devices
{
    internal class DeviceList
    {
        /// <summary>
        /// The outer key is the user ID and the inner key is the SIP session ID. GetUserDeviceList
        /// creates a user's inner map on first access, and only Clear removes it again.
        /// </summary>
        private ConcurrentDictionary<int, ConcurrentDictionary<string, TUserDevice>> _userDeviceMap;
        private ConcurrentDictionary<int, ConcurrentDictionary<string, TTrunkDevice>> _trunkDeviceMap;

        /// <summary>
        /// One-shot flag per user: SendNotifyMeOnNextNewUserDevice sets it to true, and the next
        /// AddUserDevice for that user consumes it and sets it to false.
        /// </summary>
        private ConcurrentDictionary<int, bool> _usersWithNotifyFlag;

        // Map(MAC Address, Device Information) --> (Used for Provisionig Services)
        private ConcurrentDictionary<string, DcfProvisioningNotifyInfo> _deviceNotifyInfoMap;

        internal DeviceList()
        {
            _userDeviceMap = new ConcurrentDictionary<int, ConcurrentDictionary<string, TUserDevice>>();
            _trunkDeviceMap = new ConcurrentDictionary<int, ConcurrentDictionary<string, TTrunkDevice>>();

            _usersWithNotifyFlag = new ConcurrentDictionary<int, bool>();

            _deviceNotifyInfoMap = new ConcurrentDictionary<string, DcfProvisioningNotifyInfo>();
        }

        public void Clear()
        {
            // Each inner map is emptied before the outer maps are cleared, so code that already
            // fetched an inner map also sees it empty, not only later lookups. The pending flags
            // in _usersWithNotifyFlag are left as they are.
            _userDeviceMap.Values.ToList().ForEach(x => x.Clear());
            _trunkDeviceMap.Values.ToList().ForEach(x => x.Clear());

            _userDeviceMap.Clear();
            _trunkDeviceMap.Clear();

            _deviceNotifyInfoMap.Clear();
        }

        /// <summary>
        /// Get-or-create: a lookup for an unknown user inserts an empty map, so even read-only
        /// callers add outer entries. If another thread adds the same key between TryGetValue and
        /// TryAdd, TryAdd fails and the second TryGetValue returns that thread's map, so all
        /// callers share one inner map per user. Null is returned only if that entry has
        /// disappeared again in between, for example through Clear.
        /// </summary>
        private ConcurrentDictionary<string, TUserDevice> GetUserDeviceList(int userId)
        {
            ConcurrentDictionary<string, TUserDevice> devs;
            if (!_userDeviceMap.TryGetValue(userId, out devs))
            {
                devs = new ConcurrentDictionary<string, TUserDevice>();
                if (!_userDeviceMap.TryAdd(userId, devs))
                {
                    if (!_userDeviceMap.TryGetValue(userId, out devs))
                    {
                        return null;
                    }
                }
            }

            return devs;
        }

        /// <summary>
        /// Uses the same get-or-create pattern as GetUserDeviceList, keyed by trunk ID.
        /// </summary>
        private ConcurrentDictionary<string, TTrunkDevice> GetTrunkDeviceList(int trunkId)
        {
            ConcurrentDictionary<string, TTrunkDevice> devs;
            if (!_trunkDeviceMap.TryGetValue(trunkId, out devs))
            {
                devs = new ConcurrentDictionary<string, TTrunkDevice>();
                if (!_trunkDeviceMap.TryAdd(trunkId, devs))
                {
                    if (!_trunkDeviceMap.TryGetValue(trunkId, out devs))
                    {
                        return null;
                    }
                }
            }

            return devs;
        }

        public void AddUserDevice(string sipSessionId, TUserDevice tUserDevice)
        {
            ClassTrace.TraceInfo("AddUserDevice", "( UserID: {0}, DeviceTypeName: {1}, IP:{2}, Session: {3})", tUserDevice.m_iUserID, tUserDevice.m_sDeviceName, tUserDevice.m_sIPAddress, sipSessionId);
            ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(tUserDevice.m_iUserID);
            if (devs == null) return;
            // The indexer overwrites an existing entry, so re-registering the same session
            // replaces its device record. The record is stored before its MAC is normalised below;
            // TUserDevice is a reference type, so those later m_sMacAddress changes are visible
            // through the map.
            devs[sipSessionId] = tUserDevice;

            string macAddress;
            // A reported MAC that parses as a hex string is replaced by its parsed form. Otherwise
            // the code tries to extract a MAC and a serial number from the plain user agent, and
            // an exception from that parser is traced, not rethrown.
            if (MacAddress.TryParseFromHexString(tUserDevice.m_sMacAddress, out macAddress))
            {
                tUserDevice.m_sMacAddress = macAddress;
            }
            else
            {
                string serialNr = string.Empty;
                try
                {
                    // SIP Useragent contains mac address (e.g. Yealink)
                    macAddress = Provisioning.GetMacAddressFromSipUserAgentString(tUserDevice.m_sPlainUserAgent, out serialNr);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("AddUserDevice","While parsing mac address: {0}", e.Message);
                    ClassTrace.TraceException(e, true);
                }

                // Without a usable MAC, the device stays registered with its original
                // m_sMacAddress value.
                if (string.IsNullOrEmpty(macAddress))
                {
                    ClassTrace.TraceWarning("AddUserDevice","macAddress: {0} is invalid.", tUserDevice.m_sMacAddress);
                    ClassTrace.TraceWarning("AddUserDevice","userAgent: {0} can not be parsed.", tUserDevice.m_sPlainUserAgent);
                }
                else
                {
                    tUserDevice.m_sMacAddress = macAddress;
                    ClassTrace.TraceInfo("AddUserDevice","MacAddress: {0} parsed by {1} from {2}.",
                        tUserDevice.m_sMacAddress, tUserDevice.m_sPlainUserAgent, serialNr);
                }
            }

            bool notify;
            // This runs only when the user's flag is present and true. Every device of the user
            // with a non-empty MAC, not just the new one, triggers a notification when
            // provisioning info exists for it. The flag is then set to false, so later additions
            // send nothing until it is armed again.
            if ((_usersWithNotifyFlag.TryGetValue(tUserDevice.m_iUserID, out notify)) && notify)
            {
                ClassTrace.Trace("AddUserDevice", 
                    string.Format("(UserID: {0}, DeviceTypeName: {1}, IP:{2}, Session: {3}) Send SystemPhoneNotify",
                    tUserDevice.m_iUserID, tUserDevice.m_sDeviceName, tUserDevice.m_sIPAddress, sipSessionId));

                foreach (var item in GetUserDeviceList(tUserDevice.m_iUserID))
                {
                    if(!string.IsNullOrEmpty(item.Value.m_sMacAddress))
                    {
                        DcfProvisioningNotifyInfo info = Provisioning.GetDcfProvisioningNotifyInfo(item.Value.m_iUserID, item.Value.m_sMacAddress);
                        if (info != null)
                        {
                            ChangeManager.NotifyUserSystemPhoneChanged(tUserDevice.m_iUserID, info);
                        }
                    }
                }

                _usersWithNotifyFlag[tUserDevice.m_iUserID] = false;
            }

            // The verbose dump walks every user's devices, so it is built only when verbose
            // tracing is enabled.
            if (ClassTrace.TraceSwitch.TraceVerbose)
            {
                ClassTrace.TraceVerbose("Verbose List:");
                STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, VerboseUserDeviceList());
            }
        }

        public bool RemoveUserDevice(int userId, string sipSessionId)
        {
            ClassTrace.TraceInfo("RemoveUserDevice", "( UserID: {0}, sSessionID: {1})", userId, sipSessionId);
            ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(userId);
            TUserDevice tUserDevice;
            // Because of get-or-create, a removal for an unknown user leaves an empty map for that
            // user. The result is true only if the session existed.
            return (devs != null && devs.TryRemove(sipSessionId, out tUserDevice));
        }

        /// <summary>
        /// Empties the user's inner map but keeps its key, so the user still appears, with no
        /// devices, when IDs are enumerated. Returns false when no map was ever created for the
        /// user.
        /// </summary>
        public bool RemoveAllUserDevices(int userId)
        {
            ClassTrace.TraceInfo("RemoveAllUserDevices", "( UserID: {0}", userId);

            if (_userDeviceMap.ContainsKey(userId))
            {
                _userDeviceMap[userId].Clear();
                return true;
            }
            else
            {
                return false;
            }
        }

        public void AddTrunkDevice(string sipSessionId, TTrunkDevice tTrunkDevice)
        {
            ConcurrentDictionary<string, TTrunkDevice> devs = GetTrunkDeviceList(tTrunkDevice.m_iTrunkID);
            if (devs != null)
            {
                // An existing entry for the same session is replaced.
                devs[sipSessionId] = tTrunkDevice;
            }
        }

        public bool RemoveTrunkDevice(int trunkId, string sipSessionId)
        {
            ConcurrentDictionary<string, TTrunkDevice> devs = GetTrunkDeviceList(trunkId);
            TTrunkDevice tTrunkDevice;
            return (devs != null && devs.TryRemove(sipSessionId, out tTrunkDevice));
        }

        internal SqlDateTime GetLatestUserLoginTime(int userId)
        {
            ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(userId);
            if (devs != null)
            {
                // Returns the newest login across the user's sessions; for example, logins at
                // 08:00 and 09:30 yield 09:30. For an empty map, DefaultIfEmpty yields
                // DateTime.MinValue, which becomes SqlDateTime.Null instead of a date below
                // SqlDateTime's supported range.
                var date =
                    (from d in devs.Values.ToList()
                     select d.m_dLoginTime).DefaultIfEmpty(DateTime.MinValue).Max();

                if (date != DateTime.MinValue)
                {
                    return new SqlDateTime(date);
                }
                else
                {
                    return SqlDateTime.Null;
                }
            }

            return SqlDateTime.Null;
        }

        internal List<TUserDeviceSmall> GetUserSmallDeviceList(int userId)
        {
            // A userId of 0 selects every user's devices. Any other ID selects only that user and
            // creates an empty map for it if none exists.
            if (userId != 0) 
            {
                ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(userId);
                if (devs != null)
                {
                    var devices = new List<TUserDeviceSmall>(devs.Count);
                    foreach (TUserDevice dev in devs.Values.ToList())
                    {
                        devices.Add(dev.CreateSmallDevice());
                    }

                    return devices;
                }

                return new List<TUserDeviceSmall>();
            }
            else
            {
                // get all devices
                var devices = new List<TUserDeviceSmall>(this._userDeviceMap.Count * 2);
                // The initial capacity of twice the user count is only a size hint; the list grows
                // as needed.
                foreach (var map in _userDeviceMap.Values.ToList())
                {
                    foreach (var dev in map.Values.ToList())
                    {
                        devices.Add(dev.CreateSmallDevice());
                    }
                }

                return devices;
            }
        }

        /// <summary>
        /// The result maps SIP session ID to MAC address and includes MACs that are null or empty
        /// as stored.
        /// </summary>
        internal Dictionary<string, string> GetUserMacAddressMap(int userId)
        {
            ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(userId);
            var map = new Dictionary<string, string>{};
            foreach (var pair in devs)
            {
                map[pair.Key] = pair.Value.m_sMacAddress;
            }

            return map;
        }

        internal void SendNotifyMeOnNextNewUserDevice(int userId)
        {
            // Only arms the flag; AddUserDevice acts on it and clears it.
            _usersWithNotifyFlag[userId] = true;
        }

        internal TUserDevice[] GetUserDevices(int userId)
        {
            ConcurrentDictionary<string, TUserDevice> devicesMap = GetUserDeviceList(userId);
            // Returns an array copy, so callers can iterate it without seeing later map changes.
            return devicesMap == null ? new TUserDevice[]{} : devicesMap.Values.ToArray();
        }

        /// <summary>
        /// A null userId gathers all users by calling itself once per known user ID. The key list
        /// is copied first, and each user's map is copied with ToList, so concurrent changes do not
        /// disturb the loops.
        /// </summary>
        internal ICollection<UserDeviceInfo> GetUserDeviceInfoList(int? userId)
        {
            if (userId != null)
            {
                ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(userId.Value);
                if (devs != null)
                {
                    return (from x in devs.ToList()
                            select new UserDeviceInfo
                                {
                                    DeviceName = x.Value.m_sDeviceName,
                                    InternalDeviceType = x.Value.m_iDeviceType,
                                    IpAddress = x.Value.m_sIPAddress,
                                    IsCtiMaster = x.Value.m_bIsCTIMaster,
                                    Language = x.Value.m_sLanguage,
                                    LoginTime = x.Value.m_dLoginTime,
                                    MacAddress = x.Value.m_sMacAddress,
                                    OS = x.Value.m_sOS,
                                    OSVersion = x.Value.m_sOSVersion,
                                    PrivateIpAddress = x.Value.m_sPrivateIPAddress,
                                    UserId = x.Value.m_iUserID,
                                    Version = x.Value.m_sVersion,
                                    SipSessionId = x.Key
                                }).ToList();
                }

                return new Collection<UserDeviceInfo>();
            }
            else
            {
                var devices = new List<UserDeviceInfo>();
                foreach (int theId in _userDeviceMap.Keys.ToList())
                {
                    devices.AddRange(GetUserDeviceInfoList(theId));
                }

                return devices;
            }
        }

        /// <summary>
        /// Follows the same per-trunk or all-trunks scheme as GetUserDeviceInfoList; the parameter
        /// defaults to null, which means all trunks.
        /// </summary>
        internal ICollection<TrunkDeviceInfo> GetTrunkDeviceInfoList(int? trunkId = null)
        {
            if (trunkId != null)
            {
                ConcurrentDictionary<string, TTrunkDevice> devs = GetTrunkDeviceList(trunkId.Value);
                if (devs != null)
                {
                    return (from x in devs.ToList()
                            select new TrunkDeviceInfo
                                       {
                                           InternalDeviceType = x.Value.m_iDeviceType,
                                           IpAddress = x.Value.m_sIPAddress,
                                           LoginTime = x.Value.m_dLoginTime,
                                           Version = x.Value.m_sVersion,
                                           SipSessionId = x.Key,
                                           TrunkId = x.Value.m_iTrunkID
                                       }).ToList();
                }

                return new Collection<TrunkDeviceInfo>();
            }
            else
            {
                var devices = new List<TrunkDeviceInfo>();
                foreach (int theId in _trunkDeviceMap.Keys.ToList())
                {
                    devices.AddRange(GetTrunkDeviceInfoList(theId));
                }

                return devices;
            }
        }

        internal SqlDateTime GetTrunkLoginTime(int trunkId)
        {
            ConcurrentDictionary<string, TTrunkDevice> devs = GetTrunkDeviceList(trunkId);
            if (devs != null)
            {
                // Takes the login time of whichever device the map enumerates first, not the
                // earliest or latest one. With no devices, DefaultIfEmpty yields MinValue and the
                // result is SqlDateTime.Null.
                DateTime date =
                    (from d in devs.Values
                     select d.m_dLoginTime).DefaultIfEmpty(DateTime.MinValue).FirstOrDefault();

                if (date != DateTime.MinValue)
                {
                    return new SqlDateTime(date);
                }
                else
                {
                    return SqlDateTime.Null;
                }
            }

            return SqlDateTime.Null;
        }

        /// <summary>
        /// The comparison ignores case, so a MAC stored in lower case matches a query in upper
        /// case. Returns the first match in the array snapshot, or null; devices with an empty MAC
        /// never match.
        /// </summary>
        internal TUserDevice GetUserDeviceByMacAddress(string macAddress, int userId)
        {
            foreach (TUserDevice device in GetUserDevices(userId))
            {
                if (!string.IsNullOrEmpty(device.m_sMacAddress) && 
                    device.m_sMacAddress.Equals(macAddress, StringComparison.OrdinalIgnoreCase))
                {
                    return device;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up by exact key, unlike the case-insensitive device lookups. Only
        /// SetDcfProvisioningNotifyInfo fills this map.
        /// </summary>
        internal DcfProvisioningNotifyInfo GetDcfProvisioningNotifyInfo(string macAddress)
        {
            DcfProvisioningNotifyInfo info;
            if (_deviceNotifyInfoMap.TryGetValue(macAddress, out info))
            {
                return info;
            }
            return null;
        }

        internal void SetDcfProvisioningNotifyInfo(string macAddress, DcfProvisioningNotifyInfo info)
        {
            _deviceNotifyInfoMap[macAddress] = info;
        }

        /// <summary>
        /// Uses the same case-insensitive MAC match as GetUserDeviceByMacAddress but returns the
        /// matching session ID key. It also creates an empty map for an unknown user.
        /// </summary>
        internal string GetSipUserSessionIdByMacAddress(string macAddress, int userId)
        {
            ConcurrentDictionary<string, TUserDevice> devicesMap = GetUserDeviceList(userId);
            foreach (var pair in devicesMap)
            {
                if (!string.IsNullOrEmpty(pair.Value.m_sMacAddress) &&
                    pair.Value.m_sMacAddress.Equals(macAddress, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Each user is written as a header line followed by one tab-indented line per device.
        /// Enumerating the concurrent Keys tolerates users added or removed during the loop.
        /// </summary>
        private string VerboseUserDeviceList()
        {
            if (ClassTrace.TraceSwitch.TraceVerbose)
            {
                var sb = new StringBuilder(1000);

                foreach (int id in _userDeviceMap.Keys)
                {
                    ConcurrentDictionary<string, TUserDevice> devs = GetUserDeviceList(id);
                    if (devs != null)
                    {
                        sb.AppendFormat("\nUser: {0}\n", id);
                        foreach (TUserDevice dev in devs.Values.ToList())
                        {
                            sb.AppendFormat("\tDev: {0}({1}), IP: {2}, LoginTime: {3}, UserAgent: {4}\n",
                                dev.m_sDeviceName,
                                dev.m_iDeviceType,
                                dev.m_sIPAddress,
                                dev.m_dLoginTime,
                                dev.m_sPlainUserAgent);
                        }
                    }
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Each count is a sum over the inner maps; users emptied by RemoveAllUserDevices
        /// contribute 0.
        /// </summary>
        internal int UserDeviceCount() { return this._userDeviceMap.Values.Sum(x => x.Count); }
        internal int TrunkDeviceCount() { return this._trunkDeviceMap.Values.Sum(x => x.Count); }

        /// <summary>
        /// Shared trace source for all instances. As a static field initializer it is set before
        /// first use, even though it is declared after the methods that use it.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.eDEVICE_MANAGEMENT, typeof(DeviceList));
    }
}
