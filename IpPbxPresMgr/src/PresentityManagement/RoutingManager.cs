/*
 * Holds the presence routing table loaded from configuration as a static singleton. For each
 * destination site it keeps a list of Routing entries giving the routing site, port, hop count and
 * callback address. A destination counts as nearby when one of its entries reaches it directly in
 * a single hop. All public methods are static and take one shared lock, so a reload through
 * InitFromCDS never interleaves with lookups of nearby sites, ports, peer site IDs or callback
 * addresses.
 */
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IpPbxPresMgr.PresentityManagement
{
    class RoutingManager
    {
        private static object ms_SyncObj = new object();
        /// <summary>
        /// Created by the static initializer before any static method runs.
        /// </summary>
        private static RoutingManager ms_singleton = new RoutingManager();
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.NotApplied, typeof(RoutingManager));

        #region Class Routing
        /// <summary>
        /// Immutable copy of one configured route; bIsNearby is derived from its fields.
        /// </summary>
        internal class Routing
        {
            // readonly, because we currently do not support livetime changes of this table
            private readonly int m_iDestinationSiteID;
            private readonly int m_iRoutingSiteID;
            private readonly int m_iRoutingPortID;
            private readonly int m_iHops;
            private readonly string _callbackAddress;

            internal Routing(TPresenceConfiguration.TRouting tRouting)
            {
                m_iDestinationSiteID = tRouting.iDestinationSiteID;
                m_iRoutingSiteID = tRouting.iRoutingSiteID;
                m_iHops = tRouting.iHopCount;
                m_iRoutingPortID = tRouting.iRoutingPortID;
                _callbackAddress = tRouting.CallbackIpAddress;
            }

            /// <summary>
            /// Example: destination 5 with routing site 5 and 1 hop is nearby. Destination 5
            /// through routing site 3 with 2 hops is not, and neither is destination 5 through site
            /// 5 with 2 hops.
            /// </summary>
            internal bool bIsNearby
            {
                get
                {
                    return (m_iDestinationSiteID == m_iRoutingSiteID) && (m_iHops == 1); // m_iHops = 1: our site is ROUTING site for that
                }
            }

            internal int RoutingPortID
            {
                get
                {
                    return m_iRoutingPortID;
                }
            }

            internal int RoutingSiteID
            {
                get
                {
                    return m_iRoutingSiteID;
                }
            }

            internal int DestinationSiteID
            {
                get
                {
                    return m_iDestinationSiteID;
                }
            }

            internal string CallbackAddress
            {
                get
                {
                    return _callbackAddress;
                }
            }
        }
        #endregion

        #region Class DestinationTable
        // Routing is a table from Sites -> List of hops
        internal class DestinationTable : List<Routing>
        {
            /// <summary>
            /// True if any route of the destination is nearby; an empty table gives false.
            /// </summary>
            internal bool bIsNearby
            {
                get
                {
                    foreach (Routing r in this)
                    {
                        if (r.bIsNearby)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Keyed by destination site ID.
        /// </summary>
        private Dictionary<int, DestinationTable> m_RoutingTable;

        // private constructor
        private RoutingManager()
        {
            m_RoutingTable = new Dictionary<int, DestinationTable>(10);
        }

        /// <summary>
        /// A reload keeps the existing destination keys and only empties their lists before adding
        /// the new routes. A destination missing from the new configuration therefore stays as an
        /// empty table that reports not nearby. New routes are appended per destination in input
        /// order, and duplicates are not merged.
        /// </summary>
        public static void InitFromCDS(List<TPresenceConfiguration.TRouting> colRoutings)
        {
            ClassTrace.TraceInfo("InitFromCDS", "() with {0} incomming routings", colRoutings.Count);

            lock (ms_SyncObj)
            {
                foreach (DestinationTable dt in ms_singleton.m_RoutingTable.Values)
                {
                    dt.Clear();
                }

                foreach (TPresenceConfiguration.TRouting tRouting in colRoutings)
                {
                    ClassTrace.TraceInfo("InitFromCDS", "Adding routing: Destination Site: {0}, Routing Site: {1}, Port:{2}, Hops: {3}, Nearby: {4}, CallbackIpAddress: {5}",
                        tRouting.iDestinationSiteID,
                        tRouting.iRoutingSiteID,
                        tRouting.iRoutingPortID,
                        tRouting.iHopCount,
                        tRouting.iDestinationSiteID == tRouting.iRoutingSiteID && tRouting.iHopCount == 1,
                        tRouting.CallbackIpAddress);

                    // The first route for a destination creates its table.
                    if (!ms_singleton.m_RoutingTable.ContainsKey(tRouting.iDestinationSiteID))
                    {
                        ms_singleton.m_RoutingTable.Add(tRouting.iDestinationSiteID, new DestinationTable());
                    }
                    ms_singleton.m_RoutingTable[tRouting.iDestinationSiteID].Add(new Routing(tRouting));
                }
                ClassTrace.TraceInfo("InitFromCDS", "Done. {0} Routings.", ms_singleton.m_RoutingTable.Count);
            }
        }

        /// <summary>
        /// Returns the destination site IDs that have at least one nearby route, as a new array
        /// built under the lock.
        /// </summary>
        public static int[] GetNearbySites()
        {
            List<int> list = new List<int>(20);

            lock (ms_SyncObj)
            {
                foreach (int dSiteID in ms_singleton.m_RoutingTable.Keys)
                {
                    if (ms_singleton.m_RoutingTable[dSiteID].bIsNearby)
                    {
                        list.Add(dSiteID);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Unknown destinations count as not nearby.
        /// </summary>
        public static bool IsNearbySite(int iDestinationSiteID)
        {
            lock (ms_SyncObj)
            {
                if (ms_singleton.m_RoutingTable.ContainsKey(iDestinationSiteID))
                {
                    return ms_singleton.m_RoutingTable[iDestinationSiteID].bIsNearby;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the distinct ports of all nearby routes in the order first seen; ports used
        /// only by multi-hop routes are left out. Example: nearby routes on ports 2, 4 and 2 give
        /// [2, 4].
        /// </summary>
        public static List<int> GetAllRoutingPortIDs()
        {
            lock (ms_SyncObj)
            {
                if (ms_singleton == null)
                {
                    ClassTrace.TraceWarning("GetAllRoutingPortIDs", "RoutingManager not yet initialized return empty list.");
                    return new List<int>();
                }

                List<int> retValues = new List<int>(10);
                foreach (DestinationTable destTable in ms_singleton.m_RoutingTable.Values)
                {
                    foreach (Routing routing in destTable)
                    {
                        ClassTrace.TraceVerbose("GetAllRoutingPortIDs", "Destination Site ID: {0}, Routing Site: {1}, Port: {2}, Nearby: {3}",
                            routing.DestinationSiteID,
                            routing.RoutingSiteID,
                            routing.RoutingPortID,
                            routing.bIsNearby);

                        if (routing.bIsNearby && !retValues.Contains(routing.RoutingPortID))
                        {
                            retValues.Add(routing.RoutingPortID);
                        }
                    }
                }
                ClassTrace.TraceVerbose("GetAllRoutingPortIDs", "Getting {0} Ports.", retValues.Count);
                return retValues;
            }
        }

        /// <summary>
        /// Get Peer Routing SiteID connected to Port ID.
        /// </summary>
        /// <param name="iPortID">the routing port ID</param>
        /// <returns>0 if not found</returns>
        public static int GetSiteIDByRoutingPortID(int iPortID)
        {
            // Scans nearby routes only and returns the routing site of the first match on the
            // port. The scan follows dictionary enumeration order, so when several routes match,
            // this code does not fix which one wins.
            lock (ms_SyncObj)
            {
                if (ms_singleton == null)
                {
                    return 0;
                }

                foreach (DestinationTable destTable in ms_singleton.m_RoutingTable.Values)
                {
                    foreach (Routing routing in destTable)
                    {
                        if (routing.bIsNearby && routing.RoutingPortID == iPortID)
                        {
                            return routing.RoutingSiteID;
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Same scan as GetSiteIDByRoutingPortID but returns the callback address; string.Empty
        /// stands for no match.
        /// </summary>
        public static string GetCallbackAddressByRoutingPortId(int portId)
        {
            lock (ms_SyncObj)
            {
                if (ms_singleton == null)
                {
                    return string.Empty;
                }

                foreach (DestinationTable destTable in ms_singleton.m_RoutingTable.Values)
                {
                    foreach (Routing routing in destTable)
                    {
                        if (routing.bIsNearby && routing.RoutingPortID == portId)
                        {
                            return routing.CallbackAddress;
                        }
                    }
                }
                return string.Empty;
            }
        }

    }
}
