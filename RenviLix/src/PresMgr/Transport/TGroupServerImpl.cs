/*
 * Fills the inherited fields of TPresenceConfiguration.TGroup straight from constructor arguments.
 * The number and member arrays are stored as references, so later changes the caller makes to
 * those arrays also show here.
 */
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// Server implementation of a group
    /// </summary>
    internal class TGroupServerImpl : TPresenceConfiguration.TGroup
    {
        public TGroupServerImpl(
            int iSiteID,
            string sName,
            string[] asNumbers,
            int iGroupID, 
            int[] aUserMemberIDs)
        {
            m_iSiteID = iSiteID;
            m_sName = sName;
            m_asNumbers = asNumbers;
            m_iGroupID = iGroupID;
            // The parameter aUserMemberIDs goes into m_asMemberUserIDs.
            m_asMemberUserIDs = aUserMemberIDs;
        }
    }
}
