/*
 * Turns one SignalRelationsRow into a TSignalRelation, deciding for each end whether it names a
 * group or a user, and copies the site IDs and signal type.
 */
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using static LanvaNex.Datamanager.DataSetSyncManager;

namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// Server implementation of a signal relation
    /// </summary>
    internal class TSignalRelationServerImpl : TPresenceConfiguration.TSignalRelation
    {
        public TSignalRelationServerImpl(SignalRelationsRow row)
        {
            // A non-null group column marks that end as a group, and otherwise the user column
            // supplies the ID, so a row with both columns set is read as a group.
            m_bDestinationIsGroup = !row.IsSignalToGroupIdNull();
            m_bSourceIsGroup = !row.IsGroupIdNull();
            m_iDestinationItemID = m_bDestinationIsGroup ? row.SignalToGroupId : row.SignalToUserId;
            m_iSourceItemID = m_bSourceIsGroup ? row.GroupId : row.UserId;
            m_iDestinationSiteID = row.SignalToSiteId;
            m_iSourceSiteID = row.SiteId;
            m_iSignalType = row.Type;
        }
    }
}
