/*
 * Keeps a process-wide map from phone number strings to the owning site and user ID, held by the
 * static m_sSingleton. The map is either replaced wholesale from presence configuration through
 * SetNumberList, or filled from the database by the first lookup that finds it empty. Clear
 * empties it, so the next lookup reloads from the database. Every access to the dictionary goes
 * through m_Lock.
 */
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using System.Collections.Generic;

namespace RenviLix.Server
{
    internal class NumberList : DMClientUserData.UserNumbers
    {
        public NumberList()
        {
        }

        public static NumberList Instance()
        {
            return m_sSingleton;
        }

        public static void Clear()
        {
            if (m_sSingleton != null)
            {
                m_sSingleton._Clear();
            }
        }

        internal static void SetNumberList(List<TPresenceConfiguration.TUser> list)
        {
            m_sSingleton._SetNumberList(list);
        }

        #region private methods

        private void _Clear()
        {
            lock (m_Lock) { numberList.Clear(); }
            ClassTrace.TraceInfo("_Clear", "done");
        }

        /// <summary>
        /// Clears and rebuilds inside one lock, so a lookup never sees a half-built map. When
        /// several users share a number, the first one listed keeps it unless a later user belongs
        /// to the site in SyncManager.SyncManager.iSideID, which then takes the number over. For
        /// example, '200' listed for site 3 user 9 and then for site 1 user 4, with local site 1,
        /// ends up as (1, 4). An empty list leaves the map empty, so the next lookup loads from the
        /// database.
        /// </summary>
        private void _SetNumberList(List<TPresenceConfiguration.TUser> list)
        {
            lock (m_Lock) 
            {
                numberList.Clear();
                foreach (TPresenceConfiguration.TUser u in list)
                {
                    foreach (string number in u.asNumbers)
                    {
                        if (numberList.ContainsKey(number))
                        {
                            if (u.iSiteID == SyncManager.SyncManager.iSideID)
                            {
                                numberList[number] = new EntityID(u.iSiteID, u.iUserID);
                            }
                        }
                        else
                        {
                            numberList[number] = new EntityID(u.iSiteID, u.iUserID);
                        }
                    }
                }
                ClassTrace.TraceInfo("SetNumberList", "{0} numbers set", numberList.Count);
            }
        }

        /// <summary>
        /// Add cannot hit a duplicate because the keys come from another dictionary. This method
        /// runs with m_Lock already held by GetUserByNumber, which works because Monitor locks are
        /// re-entrant.
        /// </summary>
        private void LoadFromDB()
        {
            lock(m_Lock)
            {
                numberList.Clear();
                Dictionary<string, System.Tuple<int, int>> allNumbersSiteUser = new DMClientUserData().GetAllNumbers();
                foreach (string key in allNumbersSiteUser.Keys)
                {
                    numberList.Add(key, new EntityID(allNumbersSiteUser[key].Item1, allNumbersSiteUser[key].Item2));
                }

                allNumbersSiteUser.Clear();
                ClassTrace.TraceInfo("LoadFromDB", "{0} numbers added", numberList.Count);
            }
        }

        #endregion //private methods

        #region public methods

        /// <summary>
        /// The lookup is exact: number is not trimmed, so ' 100' does not match '100'. Null or
        /// blank input returns false with both IDs set to 0, without taking the lock.
        /// </summary>
        public bool GetUserByNumber(string number, out int iSiteID, out int iUserID)
        {
            if(number == null || number.Trim().Length == 0)
            {
                iSiteID = 0;
                iUserID = 0;
                return false;
            }

            lock(m_Lock)
            {
                // An empty map triggers a database load, so the next lookup reloads after Clear or
                // after an empty SetNumberList. If the database also has no numbers, every lookup
                // repeats the load.
                if(numberList.Count == 0)
                {
                    LoadFromDB();
                }

                if(numberList.ContainsKey(number))
                {
                    EntityID id = numberList[number];
                    iSiteID = id.iSiteID;
                    iUserID = id.iEntityID;
                    return true;
                }
                else
                {
                    iSiteID = 0;
                    iUserID = 0;
                    return false;
                }
            }
        }

        #endregion

        #region properties

        internal static STraceInfo ClassTrace = new STraceInfo(TraceModules.ModPresenceManager, typeof(NumberList));
        /// <summary>
        /// Keyed by the number string with the default comparer. 200 is only the initial capacity,
        /// not a limit.
        /// </summary>
        private Dictionary<string, EntityID> numberList = new Dictionary<string, EntityID>(200);
        private object m_Lock = new object();

        private static NumberList m_sSingleton = new NumberList();

        #endregion
    }
}
