/*
 * Server-side routing contract object whose constructor copies the destination site, the site
 * routed through, the trunk port, the hop count and the callback address into inherited fields.
 * The callers shown pass an empty string, not null, when no address is set.
 */
using System;

namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// Object to implement the remote object server side RoutingServerImpl.
    /// </summary>
    /// <seealso cref="T:RenviLix.PresMgr.Transport.TRoutingServerImpl" />
    internal class TRoutingServerImpl : IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TRouting
    {
        public TRoutingServerImpl(int iDestinationSiteID, int iRoutingSiteID, int iRoutingPortID, int iHopCount, string callbackIpAddress)
        {
            m_iDestinationSiteID = iDestinationSiteID;
            m_iRoutingSiteID = iRoutingSiteID;
            m_iHopCount = iHopCount;
            m_iRoutingPortID = iRoutingPortID;
            m_sCallbackIpAddress = callbackIpAddress;
        }
    }
}
