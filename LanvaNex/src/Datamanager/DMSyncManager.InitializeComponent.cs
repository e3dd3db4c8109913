/*
 * Creates the sync manager's connection and every adapter and command on it, then hands that
 * connection to ConnectionManager.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMSyncManager: the tables of DataSetSyncManager with their keys, the sync
    // port view joined with the ports, and the stored procedures of the local and global lists.
    public partial class DMSyncManager
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterConnectedSites;
        private SqlDataAdapter sqlDataAdapterRemoteSites;
        private SqlDataAdapter sqlDataAdapterSyncPorts;
        private SqlDataAdapter sqlDataAdapterSyncPortsView;
        private SqlDataAdapter sqlDataAdapterExternalUsers;
        private SqlDataAdapter sqlDataAdapterExternalGroup;
        private SqlDataAdapter sqlDataAdapterExternalMembership;
        private SqlDataAdapter sqlDataAdapterExternalNumbers;
        private SqlDataAdapter sqlDataAdapterExternalUserEmailAddresses;
        private SqlDataAdapter sqlDataAdapterSignalRelations;
        private SqlDataAdapter sqlDataAdapterUserPresenceData;
        private SqlDataAdapter sqlDataAdapterLocalItems;
        private SqlDataAdapter sqlDataAdapterGlobalLists;
        private SqlCommand sqlCommandGetExternalNumberByID;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetSyncManager schema = new DataSetSyncManager();

            this.sqlDataAdapterConnectedSites = DMAdapters.Table(c, schema.ConnectedSites, "ConnectedSites", "ConnectedIpPbxID", null);
            this.sqlDataAdapterRemoteSites = DMAdapters.Table(c, schema.ConnectedSites, "ConnectedSites", null,
                "(IsLocalSite = @IsLocalSite)", new SqlParameter("@IsLocalSite", SqlDbType.Bit) { Value = false });
            this.sqlDataAdapterSyncPorts = DMAdapters.Table(c, schema.SyncPorts, "SyncPorts", "PortID, ConnectedIpPbxID", null);
            this.sqlDataAdapterSyncPortsView = new SqlDataAdapter(DMAdapters.Command(c,
                "SELECT SyncPorts.PortID, SyncPorts.ConnectedIpPbxID, SyncPorts.Hops, SyncPorts.Timestamp, SyncPorts.RoutingIpPbxID, " +
                "Port.SiteConnectionType, Port.SyncDataType, Port.TransportDataType FROM SyncPorts INNER JOIN Port ON (Port.PortID = SyncPorts.PortID)"));
            this.sqlDataAdapterSyncPortsView.TableMappings.Add("Table", "SyncPortsView");
            this.sqlDataAdapterExternalUsers = DMAdapters.Table(c, schema.ExternalUsers, "ExternalUsers", "ExternalUserID", null);
            this.sqlDataAdapterExternalGroup = DMAdapters.Table(c, schema.ExternalGroup, "ExternalGroup", "ExternalGroupID", null);
            this.sqlDataAdapterExternalMembership = DMAdapters.Table(c, schema.ExternalMembership, "ExternalMembership", "ConnectedIpPbxID, UserID, GroupID", null);
            this.sqlDataAdapterExternalNumbers = DMAdapters.Table(c, schema.ExternalNumbers, "ExternalNumbers", "ExternalNumberID", null);
            this.sqlDataAdapterExternalUserEmailAddresses = DMAdapters.Table(c, schema.ExternalUserEmailAddresses, "ExternalUserEmailAddresses", "ExternalAddressID", null);
            this.sqlDataAdapterSignalRelations = DMAdapters.Table(c, schema.SignalRelations, "SignalRelations", "SigRelID", null);
            this.sqlDataAdapterUserPresenceData = DMAdapters.Table(c, schema.UserPresenceData, "UserPresenceData", null, null);

            this.sqlDataAdapterLocalItems = DMAdapters.ProcedureAdapter(c, "LocalUserList", "dbo.ixtenex_GetLocalSyncItems",
                DMAdapters.P("@PortID", SqlDbType.Int), DMAdapters.P("@WithHidden", SqlDbType.Bit));
            this.sqlDataAdapterLocalItems.TableMappings.AddRange(new[] {
                new DataTableMapping("Table1", "LocalUserNumberList"), new DataTableMapping("Table2", "LocalUserEmailAddressList"),
                new DataTableMapping("Table3", "LocalGroupList"), new DataTableMapping("Table4", "LocalGroupNumberList"),
                new DataTableMapping("Table5", "Membership") });
            this.sqlDataAdapterGlobalLists = DMAdapters.ProcedureAdapter(c, "GlobalUserList", "dbo.ixtenex_GetGlobalSyncLists",
                DMAdapters.P("@WithHidden", SqlDbType.Bit));
            this.sqlDataAdapterGlobalLists.TableMappings.AddRange(new[] {
                new DataTableMapping("Table1", "GlobalGroupList"), new DataTableMapping("Table2", "GlobalNumberList"),
                new DataTableMapping("Table3", "GlobalUserEmailAddressList") });

            this.sqlCommandGetExternalNumberByID = DMAdapters.Command(c,
                "SELECT Number FROM ExternalNumbers WHERE (ExternalNumberID = @ExternalNumberID)", DMAdapters.P("@ExternalNumberID", SqlDbType.Int));

            this.connectionManager = new ConnectionManager(ref this.sqlConnection1, m_ConnectionString);
        }
    }
}
