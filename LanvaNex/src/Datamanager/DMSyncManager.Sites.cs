using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    // The fills and the update of DataSetSyncManager that the sync manager, its messages and the
    // facades call: the connected sites with their sync ports and their external users, groups,
    // numbers and e-mail addresses, the local items a site publishes, the global lists of all
    // sites and the users' presence data.
    public partial class DMSyncManager
    {
        private ConnectionManager connectionManager;

        /// <summary>
        /// Fills ConnectedSites (SiteID 0: all sites); with bWithSubtables also the sites' sync
        /// ports, external users, groups, memberships, numbers, e-mail addresses and signal
        /// relations. The other two flags are the callers' (see the report): the fill is the same.
        /// </summary>
        public void fillDataSetWithConnectedSites(DataSetSyncManager ds, int SiteID, bool bWithSubtables, bool bWithoutInternalRouting, bool bForUpdate)
        {
            SqlDataAdapter sites = SiteID == 0 ? this.sqlDataAdapterConnectedSites : DMAdapters.WhereIn(this.sqlDataAdapterConnectedSites, "ConnectedIpPbxID", new[] { SiteID });
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                sites.Fill(ds);
                if (!bWithSubtables)
                    return;
                int[] siteIDs = ds.ConnectedSites.Rows.Cast<DataRow>().Select(r => (int)r["ConnectedIpPbxID"]).ToArray();
                foreach (SqlDataAdapter child in new[] { this.sqlDataAdapterSyncPorts, this.sqlDataAdapterExternalUsers, this.sqlDataAdapterExternalGroup,
                    this.sqlDataAdapterExternalMembership, this.sqlDataAdapterExternalNumbers, this.sqlDataAdapterExternalUserEmailAddresses })
                    DMAdapters.WhereIn(child, "ConnectedIpPbxID", siteIDs)?.Fill(ds);
                DMAdapters.WhereIn(this.sqlDataAdapterSignalRelations, "SiteId", siteIDs)?.Fill(ds);
            });
        }

        /// <summary>Fills ConnectedSites (without the local site if bExcludeLocalSite) and their SyncPorts.</summary>
        public void fillDataSetWithConnectedSitesAndSyncPorts(DataSetSyncManager ds, bool bExcludeLocalSite)
        {
            fillSitesWith(ds, bExcludeLocalSite, this.sqlDataAdapterSyncPorts);
        }

        /// <summary>Fills ConnectedSites (without the local site if bExcludeLocalSite) and SyncPortsView (the sync ports with their port's kind).</summary>
        public void fillDataSetWithConnectedSitesAndSyncPortsView(DataSetSyncManager ds, bool bExcludeLocalSite)
        {
            fillSitesWith(ds, bExcludeLocalSite, this.sqlDataAdapterSyncPortsView);
        }

        /// <summary>Fills ConnectedSites (SiteID 0: all; without the local site if bExcludeLocalSite) and the sites' SignalRelations.</summary>
        public void fillDataSetWithSiteAndSignalRelations(DataSetSyncManager ds, int SiteID, bool bExcludeLocalSite)
        {
            SqlDataAdapter sites = bExcludeLocalSite ? this.sqlDataAdapterRemoteSites : this.sqlDataAdapterConnectedSites;
            if (SiteID != 0)
                sites = DMAdapters.WhereIn(sites, "ConnectedIpPbxID", new[] { SiteID });
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                sites.Fill(ds);
                DMAdapters.WhereIn(this.sqlDataAdapterSignalRelations, "SiteId", ds.ConnectedSites.Rows.Cast<DataRow>().Select(r => (int)r["ConnectedIpPbxID"]))?.Fill(ds);
            });
        }

        private void fillSitesWith(DataSetSyncManager ds, bool bExcludeLocalSite, SqlDataAdapter ports)
        {
            SqlDataAdapter sites = bExcludeLocalSite ? this.sqlDataAdapterRemoteSites : this.sqlDataAdapterConnectedSites;
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                sites.Fill(ds);
                DMAdapters.WhereIn(ports, "SyncPorts.ConnectedIpPbxID", ds.ConnectedSites.Rows.Cast<DataRow>().Select(r => (int)r["ConnectedIpPbxID"]))?.Fill(ds);
            });
        }

        /// <summary>Fills ExternalUsers with the site's user of this ID.</summary>
        public void FillDataSetWithExternalUser(DataSetSyncManager ds, int SiteID, int UserID)
        {
            fillExternal(ds, this.sqlDataAdapterExternalUsers, SiteID, "UserID", UserID);
        }

        /// <summary>Fills ExternalGroup with the site's group of this ID.</summary>
        public void FillDataSetWithExternalGroup(DataSetSyncManager ds, int SiteID, int GroupID)
        {
            fillExternal(ds, this.sqlDataAdapterExternalGroup, SiteID, "GroupID", GroupID);
        }

        private void fillExternal(DataSetSyncManager ds, SqlDataAdapter table, int SiteID, string column, int id)
        {
            SqlDataAdapter da = DMAdapters.WhereIn(table, "ConnectedIpPbxID", new[] { SiteID });
            da.SelectCommand.CommandText += " AND ([" + column + "] = @ID)";
            da.SelectCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int) { Value = id });
            DMAdapters.Fill(connectionManager, ds, da);
        }

        /// <summary>The external number of this ID; null for none.</summary>
        public string GetExternalNumberByID(int ExternalNumberID)
        {
            this.sqlCommandGetExternalNumberByID.Parameters["@ExternalNumberID"].Value = ExternalNumberID;
            return (string)DMAdapters.Scalar(connectionManager, this.sqlCommandGetExternalNumberByID);
        }

        /// <summary>
        /// Fills the local lists this site publishes through the sync port (0: all ports): users with
        /// their numbers and e-mail addresses, groups with their numbers and memberships (stored
        /// procedure ixtenex_GetLocalSyncItems, one result set per list).
        /// </summary>
        public void FillDataSetWithLocalItems(DataSetSyncManager ds, int PortID, bool bWithHidden)
        {
            this.sqlDataAdapterLocalItems.SelectCommand.Parameters["@PortID"].Value = PortID;
            this.sqlDataAdapterLocalItems.SelectCommand.Parameters["@WithHidden"].Value = bWithHidden;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterLocalItems);
        }

        /// <summary>
        /// Fills the global lists of all sites, this one included: users, groups, numbers and e-mail
        /// addresses (stored procedure ixtenex_GetGlobalSyncLists, one result set per list).
        /// </summary>
        public void FillDataSetWithGlobalLists(DataSetSyncManager ds, bool bWithHidden)
        {
            this.sqlDataAdapterGlobalLists.SelectCommand.Parameters["@WithHidden"].Value = bWithHidden;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterGlobalLists);
        }

        /// <summary>Fills UserPresenceData with the presence of the local users.</summary>
        public void fillDataSetLocalUserPresenceData(DataSetSyncManager ds)
        {
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterUserPresenceData);
        }

        /// <summary>Writes the sites and their subtables in one transaction; returns the rows written.</summary>
        public int UpdateDataSet(DataSetSyncManager ds)
        {
            return DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterConnectedSites, this.sqlDataAdapterSyncPorts,
                this.sqlDataAdapterExternalUsers, this.sqlDataAdapterExternalGroup, this.sqlDataAdapterExternalMembership,
                this.sqlDataAdapterExternalNumbers, this.sqlDataAdapterExternalUserEmailAddresses, this.sqlDataAdapterSignalRelations);
        }
    }
}
