/*
 * Keeps track of which devices are logged in, per user and per trunk, each keyed by session ID,
 * inside one private singleton that every public member reaches through static methods. Users and
 * trunks each have a two-level map (owner ID, then session ID, then device) and a separate lock,
 * so user and trunk calls never block each other. Add and remove calls change the maps. The query
 * methods read under the matching lock and hand back new lists, arrays or SqlDateTime values, so
 * callers never iterate the live maps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

using SWConfigDataSharedLib.Tracing;

using IpPbxCDSSharedLib;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxCDSLib;

using IpPbxCDSSharedServiceLib;

namespace RenviLix.Server
{
    /// <summary>
    /// All state is instance fields on ms_Singleton, which is created during type initialization,
    /// so every static method can use it with no setup call.
    /// </summary>
    internal class DeviceListManager
    {
        /// <summary>
        /// The capacities 100 and 10 only size the outer maps at the start; both grow as needed.
        /// </summary>
        private DeviceListManager()
        {
            m_UserDeviceMap = new Dictionary<int, Dictionary<string, TUserDevice>>(100);
            m_TrunkDeviceMap = new Dictionary<int, Dictionary<string, TTrunkDevice>>(10);
        }

        /// <summary>
        /// Holds the user lock and then the trunk lock while it clears both maps.
        /// </summary>
        public static void ResetDeviceLists()
        {
            // Any other code that needs both locks must take them in this same user-then-trunk
            // order, or two threads could deadlock.
            lock (ms_Singleton.m_UserDeviceListLock)
            lock (ms_Singleton.m_TrunkDeviceListLock)
            {
                foreach (var val in ms_Singleton.m_UserDeviceMap.Values)
                {
                    val.Clear();
                }

                foreach (var val in ms_Singleton.m_TrunkDeviceMap.Values)
                {
                    val.Clear();
                }

                ms_Singleton.m_UserDeviceMap.Clear();
                ms_Singleton.m_TrunkDeviceMap.Clear();
            }
        }

        public static void AddUserDevice(string sSessionID, TUserDevice tUserDevice)
        {
            lock (ms_Singleton.m_UserDeviceListLock)
            {
                ClassTrace.TraceInfo("AddUserDevice", "( UserID: {0}, DeviceName: {1}, IP:{2}, Session: {3})",
                    tUserDevice.m_iUserID, tUserDevice.m_sDeviceName, tUserDevice.m_sIPAddress, sSessionID);

                // The inner map is created when the first device for a user arrives, sized for
                // four sessions; it is never taken out of the outer map except by
                // ResetDeviceLists.
                if (!ms_Singleton.m_UserDeviceMap.ContainsKey(tUserDevice.m_iUserID))
                {
                    ms_Singleton.m_UserDeviceMap.Add(tUserDevice.m_iUserID, new Dictionary<string, TUserDevice>(4));
                }

                // The indexer assignment replaces any device already stored under this session ID
                // instead of throwing, so re-adding session "A" for user 7 leaves one entry.
                ms_Singleton.m_UserDeviceMap[tUserDevice.m_iUserID][sSessionID] = tUserDevice;

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceVerbose("AddUserDevice", "Verbose List:");
                    // VerboseUserDeviceList takes no lock of its own; it is only safe here because
                    // this method already holds the user lock.
                    ClassTrace.WriteBlock(TraceLevel.Verbose, ms_Singleton.VerboseUserDeviceList());
                }
            }
        }

        public static bool RemoveUserDevice(int iUserID, string sSessionID)
        {
            lock (ms_Singleton.m_UserDeviceListLock)
            {
                ClassTrace.TraceInfo("RemoveUserDevice", "( UserID: {0}, sSessionID: {1})",
                    iUserID, sSessionID);

                if (ms_Singleton.m_UserDeviceMap.ContainsKey(iUserID))
                {
                    // Removing the last session leaves an empty inner map for the user, so
                    // ContainsKey stays true for that user afterwards.
                    return ms_Singleton.m_UserDeviceMap[iUserID].Remove(sSessionID);
                }


                return false;
            }
        }

        public static bool RemoveAllUserDevices(int iUserID)
        {
            lock (ms_Singleton.m_UserDeviceListLock)
            {
                ClassTrace.TraceInfo("RemoveAllUserDevices", "( UserID: {0}",
                    iUserID);

                if (ms_Singleton.m_UserDeviceMap.ContainsKey(iUserID))
                {
                    // The user key is kept with an empty map, and true is returned even if the
                    // user had no sessions left.
                    ms_Singleton.m_UserDeviceMap[iUserID].Clear();
                    return true;
                }

                return false;
            }
        }
        
        public static void AddTrunkDevice(string sSessionID, TTrunkDevice tTrunkDevice)
        {
            lock (ms_Singleton.m_TrunkDeviceListLock)
            {
                if (!ms_Singleton.m_TrunkDeviceMap.ContainsKey(tTrunkDevice.m_iTrunkID))
                {
                    // Trunks are expected to have about one session, so the inner map starts with
                    // capacity 1.
                    ms_Singleton.m_TrunkDeviceMap.Add(tTrunkDevice.m_iTrunkID, new Dictionary<string, TTrunkDevice>(1));
                }

                // As with users, a repeated session ID overwrites the earlier trunk device.
                ms_Singleton.m_TrunkDeviceMap[tTrunkDevice.m_iTrunkID][sSessionID] = tTrunkDevice;
            }
        }
        
        public static bool RemoveTrunkDevice(int iTrunkID, string sSessionID)
        {
            lock (ms_Singleton.m_TrunkDeviceListLock)
            {
                if (ms_Singleton.m_TrunkDeviceMap.ContainsKey(iTrunkID))
                {
                    return ms_Singleton.m_TrunkDeviceMap[iTrunkID].Remove(sSessionID);
                }

                return false;
            }
        }

        internal static System.Data.SqlTypes.SqlDateTime GetLatestUserLoginTime(int iUserID)
        {
            lock (ms_Singleton.m_UserDeviceListLock)
            {
                if (ms_Singleton.m_UserDeviceMap.ContainsKey(iUserID))
                {
                    // MinValue is the starting point for a max search: with login times of 08:00
                    // and 09:30, the loop keeps 09:30.
                    DateTime LatestTime = DateTime.MinValue;

                    foreach (var val in ms_Singleton.m_UserDeviceMap[iUserID].Values)
                    {
                        if (LatestTime < val.m_dLoginTime)
                        {
                            LatestTime = val.m_dLoginTime;
                        }
                    }

                    // This catches a user whose inner map is empty after removals, and also a
                    // device whose login time is MinValue; both give SQL NULL.
                    if (LatestTime == DateTime.MinValue)
                    {
                        return System.Data.SqlTypes.SqlDateTime.Null;
                    }

                    return new System.Data.SqlTypes.SqlDateTime(LatestTime);
                } 
                else
                {
                    return System.Data.SqlTypes.SqlDateTime.Null;
                }
            }
        }
        
        internal static List<TUserDeviceSmall> GetUserSmallDeviceList(int iUserID)
        {
            lock (ms_Singleton.m_UserDeviceListLock)
            {
                // A user ID of 0 is taken to mean all users rather than one user.
                if (iUserID != 0)
                {
                    if (ms_Singleton.m_UserDeviceMap.ContainsKey(iUserID))
                    {
                        List<TUserDeviceSmall> tList = new List<TUserDeviceSmall>(ms_Singleton.m_UserDeviceMap[iUserID].Count);

                        foreach (var val in ms_Singleton.m_UserDeviceMap[iUserID].Values)
                        {
                            tList.Add(val.CreateSmallDevice());
                        }
                        
                        return tList;
                    }

                    return new List<TUserDeviceSmall>(0);
                }

                // Return all user devices
                List<TUserDeviceSmall> tListAllDevices = new List<TUserDeviceSmall>(ms_Singleton.m_UserDeviceMap.Count * 2);

                foreach (var val in ms_Singleton.m_UserDeviceMap.Values)
                {
                    foreach (var val2 in val.Values)
                    {
                        tListAllDevices.Add(val2.CreateSmallDevice());
                    }
                }
                
                return tListAllDevices;

            }
        }
        
        internal static TUserDevice[] GetUserDevices(int iUserID)
        {
            lock (ms_Singleton.m_UserDeviceListLock)
            {
                if (ms_Singleton.m_UserDeviceMap.ContainsKey(iUserID))
                {
                    // A new array is built so the caller can enumerate it after the lock is
                    // released.
                    List<TUserDevice> tList = new List<TUserDevice>(4);

                    foreach (var val in ms_Singleton.m_UserDeviceMap[iUserID].Values)
                    {
                        tList.Add(val);
                    }

                    return tList.ToArray();
                }

                return new TUserDevice[0];
            }
        }
        
        internal static System.Data.SqlTypes.SqlDateTime GetTrunkLoginTime(int iTrunkID)
        {
            lock (ms_Singleton.m_TrunkDeviceListLock)
            {
                // The Count check is needed because inner maps stay behind empty after removals,
                // and First() would throw on an empty collection.
                if (ms_Singleton.m_TrunkDeviceMap.ContainsKey(iTrunkID) && ms_Singleton.m_TrunkDeviceMap[iTrunkID].Count > 0)
                {
                    // If a trunk has more than one session, which device counts as first depends
                    // on the dictionary's enumeration order, not on login time.
                    var v = ms_Singleton.m_TrunkDeviceMap[iTrunkID].Values.First();
                    return new System.Data.SqlTypes.SqlDateTime(v.m_dLoginTime);
                }
                else
                {
                    return System.Data.SqlTypes.SqlDateTime.Null;
                }
            }
        }

        private string VerboseUserDeviceList()
        {
            // The switch is checked again so a direct call does no formatting work when verbose
            // tracing is off.
            if (ClassTrace.TraceSwitch.TraceVerbose)
            {
                StringBuilder sBuilder = new StringBuilder(1000);

                foreach (var vKey in this.m_UserDeviceMap.Keys)
                {
                    sBuilder.AppendFormat("\nUser: {0}\n", vKey);

                    foreach (var vDevice in this.m_UserDeviceMap[vKey].Values)
                    {
                        sBuilder.AppendFormat("\tDev: {0}({1}), IP: {2}, LoginTime: {3}\n",
                            vDevice.m_sDeviceName, vDevice.m_iDeviceType, vDevice.m_sIPAddress, vDevice.m_dLoginTime);
                    }
                }

                return sBuilder.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps user ID to session ID to device; guarded by m_UserDeviceListLock.
        /// </summary>
        private Dictionary<int, Dictionary<string, TUserDevice>> m_UserDeviceMap;
        /// <summary>
        /// Maps trunk ID to session ID to device; guarded by m_TrunkDeviceListLock.
        /// </summary>
        private Dictionary<int, Dictionary<string, TTrunkDevice>> m_TrunkDeviceMap;
        private object m_UserDeviceListLock = new object();
        private object m_TrunkDeviceListLock = new object();

        private static DeviceListManager ms_Singleton = new DeviceListManager();

        /// <summary>
        /// Trace output from every method goes through this shared module-level tracer.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ServerCDSWebServices_DeviceListManager, typeof(DeviceListManager));
    }
}
