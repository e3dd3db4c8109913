/*
 * Builds a TPresenceConfiguration.TIpPbxSite from one ConnectedSitesRow. It copies the site GUID,
 * the numeric ID from ConnectedIpPbxID, the SIP realm, and the master and standby server hosts
 * into the inherited fields.
 */
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using LanvaNex.Datamanager;
using static LanvaNex.Datamanager.DataSetSyncManager;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// Server implementation of a connected site
    /// </summary>
    internal class TIpPbxSiteServerImpl : TPresenceConfiguration.TIpPbxSite
    {
        internal TIpPbxSiteServerImpl(ConnectedSitesRow siteRow)
        {
            m_gSiteID = siteRow.SiteGUID;
            m_iSiteID = siteRow.ConnectedIpPbxID;
            m_sSipRealm = siteRow.SIPRealm;
            m_sServerHost = siteRow.MasterServer;
            m_sStandbyServerHost = siteRow.StandbyServer;
        }
    }
}
