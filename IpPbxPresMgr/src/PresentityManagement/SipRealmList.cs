/*
 * Registry of configured sites, reachable by both Guid and integer site ID and held in one static
 * singleton. Two dictionaries, Guid to int and int to site record, are updated together under a
 * static mutex so the two mappings stay consistent. The static methods forward to private instance
 * methods, and a missing site yields null, Guid.Empty or 0.
 */
using System;
using System.Collections.Generic;
using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;

namespace IpPbxPresMgr.PresentityManagement
{
    class SipRealmList
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Presence, typeof(SipRealmList));

        /// <summary>
        /// Maps each site Guid to its current integer site ID.
        /// </summary>
        Dictionary<Guid, int> m_SiteIntIDList;
        /// <summary>
        /// Maps each integer site ID to its site record.
        /// </summary>
        Dictionary<int, TPresenceConfiguration.TIpPbxSite> m_SiteList;
        private static object ms_Mutex = new object();

        public static SipRealmList ms_Singleton = new SipRealmList();

        private SipRealmList()
        {
            m_SiteIntIDList = new Dictionary<Guid, int>(10);
            m_SiteList = new Dictionary<int, TPresenceConfiguration.TIpPbxSite>(10);
        }

        /// <summary>
        /// The Guid identifies a site. A new Guid adds an entry to both maps. A known Guid with the
        /// same integer ID replaces the record. A known Guid with a changed integer ID drops the
        /// old integer entry and remaps the Guid. If another Guid already holds the new integer ID,
        /// Dictionary.Add throws ArgumentException.
        /// </summary>
        private void _AddSite(TPresenceConfiguration.TIpPbxSite site)
        {
            lock (ms_Mutex)
            {
                ClassTrace.TraceInfo("_AddSite", "({0})", site.sServerHost);
                if ( ! m_SiteIntIDList.ContainsKey(site.gSiteID) )
                {
                    m_SiteIntIDList.Add(site.gSiteID, site.iSiteID);
                    m_SiteList.Add(site.iSiteID, site);
                }
                else
                {
                    if (m_SiteList[m_SiteIntIDList[site.gSiteID]].iSiteID == site.iSiteID)
                    {
                        m_SiteList[m_SiteIntIDList[site.gSiteID]] = site;
                        ClassTrace.TraceInfo("_AddSite", "Updating Site");
                    }
                    else
                    {
                        // Remove old peer and add new
                        m_SiteList.Remove(m_SiteIntIDList[site.gSiteID]);
                        m_SiteIntIDList[site.gSiteID] = site.iSiteID;
                        m_SiteList.Add(site.iSiteID, site);
                        ClassTrace.TraceInfo("_AddSite", "Replacing Site");
                    }
                }
            }
        }

        private TPresenceConfiguration.TIpPbxSite _GetSite(int iSiteID)
        {
            lock (ms_Mutex)
            {
                if (m_SiteList.ContainsKey(iSiteID))
                {
                    return m_SiteList[iSiteID];
                }
                else
                {
                    return null;
                }
            }
        }

        private TPresenceConfiguration.TIpPbxSite _GetSite(Guid gSiteID)
        {
            lock (ms_Mutex)
            {
                if (m_SiteIntIDList.ContainsKey(gSiteID))
                {
                    // Taking the same mutex again on this thread is allowed, because Monitor locks
                    // are reentrant.
                    return _GetSite(m_SiteIntIDList[gSiteID]);
                }
                else
                {
                    return null;
                }
            }
        }

        private void _Clear()
        {
            lock (ms_Mutex)
            {
                m_SiteIntIDList.Clear();
                m_SiteList.Clear();
            }
        }

#region Static Interface Functions
        public static void AddSite(TPresenceConfiguration.TIpPbxSite site)
        {
            ms_Singleton._AddSite(site);
        }

        /// <summary>
        /// Guid.Empty means the integer ID is not registered.
        /// </summary>
        public static Guid GetGuidSiteID(int iSiteID)
        {
            TPresenceConfiguration.TIpPbxSite site = ms_Singleton._GetSite(iSiteID);
            if (site != null)
            {
                return site.gSiteID;
            }
            else
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// 0 means the Guid is not registered.
        /// </summary>
        public static int GetIntSiteID(Guid gSiteID)
        {
            TPresenceConfiguration.TIpPbxSite site = ms_Singleton._GetSite(gSiteID);
            if (site != null)
            {
                return site.iSiteID;
            }
            else
            {
                return 0;
            }
        }

        public static TPresenceConfiguration.TIpPbxSite GetSite( int iSiteID )
        {
            return ms_Singleton._GetSite(iSiteID);
        }

        public static void Clear()
        {
            ms_Singleton._Clear();
        }


#endregion
    }
}
