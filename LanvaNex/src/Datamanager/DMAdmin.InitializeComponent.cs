/*
 * Builds every adapter and command of DMAdmin on one new SqlConnection that has no connection
 * string yet, so one must be set before any of them runs. The DataSetAdmin instance only supplies
 * the table shapes for the two PhoneController adapters.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMAdmin: the views come from stored procedures named after their
    // tables; PhoneController and PhoneControllerAddressRange are read and written directly.
    public partial class DMAdmin
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterUserAdminView1;
        private SqlDataAdapter sqlDataAdapterGroupAdminView1;
        private SqlDataAdapter sqlDataAdapterTrunkGroupAdminView1;
        private SqlDataAdapter sqlDataAdapterTrunkAdminView1;
        private SqlDataAdapter sqlDataAdapterTrunkAdminView1ByPublicNumber;
        private SqlDataAdapter sqlDataAdapterSignalRelationView;
        private SqlDataAdapter sqlDataAdapterNumberRangeAdminView;
        private SqlDataAdapter sqlDataAdapterNumberMappingAdminView;
        private SqlDataAdapter sqlDataAdapterRoutingTableAdminView1;
        private SqlDataAdapter sqlDataAdapterAutomaticRoutingTableAdminView;
        private SqlDataAdapter sqlDataAdapterInternalAndExternalNumbersView;
        private SqlDataAdapter sqlDataAdapterUsedSubstitutionNumbersByGroupID;
        private SqlDataAdapter sqlDataAdapterUsedSubstitutionNumbersByUserID;
        private SqlDataAdapter sqlDataAdapterUsedSubstitutionNumbersByInternalNumberID;
        private SqlDataAdapter sqlDataAdapterPhoneController;
        private SqlDataAdapter sqlDataAdapterPhoneControllerAddressRange;
        private SqlCommand sqlCommandGetPublicNumbers;
        private SqlCommand sqlCommandGetDependantPublicNumbers;
        private SqlCommand sqlCommandGetDependantPublicNumbersByPortNumberRange;
        private SqlCommand sqlCommandGetDirectlyDependantPublicNumbersByPortNumberRange;
        private SqlCommand sqlCommandGetLooseConnectedSiteIDs;
        private SqlCommand sqlCommandGetNumberOfConferenceRooms;

        /// <summary>
        /// Several adapters fill the same table name: TrunkAdminView1 by port or by matching public
        /// number, and UsedSubstitutionNumbers by group, user or internal number.
        /// PhoneControllerAddressRange is keyed by its own ID but selected by PhoneControllerID, so
        /// it returns all ranges of one controller.
        /// </summary>
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetAdmin schema = new DataSetAdmin();

            this.sqlDataAdapterUserAdminView1 = DMAdapters.ProcedureAdapter(c, "UserAdminView1", "dbo.ixtenex_getUserAdminView1",
                DMAdapters.P("@UserID", SqlDbType.Int), DMAdapters.P("@GroupID", SqlDbType.Int),
                DMAdapters.P("@LocationID", SqlDbType.Int), DMAdapters.P("@ShowUserFileSize", SqlDbType.Bit));
            this.sqlDataAdapterGroupAdminView1 = DMAdapters.ProcedureAdapter(c, "GroupAdminView1", "dbo.ixtenex_getGroupAdminView1",
                DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterTrunkGroupAdminView1 = DMAdapters.ProcedureAdapter(c, "TrunkGroupAdminView1", "dbo.ixtenex_getTrunkGroupAdminView1",
                DMAdapters.P("@PortBundleID", SqlDbType.Int));
            this.sqlDataAdapterTrunkAdminView1 = DMAdapters.ProcedureAdapter(c, "TrunkAdminView1", "dbo.ixtenex_getTrunkAdminView1",
                DMAdapters.P("@PortID", SqlDbType.Int));
            this.sqlDataAdapterTrunkAdminView1ByPublicNumber = DMAdapters.ProcedureAdapter(c, "TrunkAdminView1", "dbo.ixtenex_getTrunkAdminView1ByMatchingPublicNumber",
                DMAdapters.P("@PublicNumber", SqlDbType.NVarChar));
            this.sqlDataAdapterSignalRelationView = DMAdapters.ProcedureAdapter(c, "SignalRelationView", "dbo.ixtenex_getSignalRelationView",
                DMAdapters.P("@GroupID", SqlDbType.Int), DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlDataAdapterNumberRangeAdminView = DMAdapters.ProcedureAdapter(c, "NumberRangeAdminView", "dbo.ixtenex_getNumberRangeAdminView",
                DMAdapters.P("@PortID", SqlDbType.Int));
            this.sqlDataAdapterNumberMappingAdminView = DMAdapters.ProcedureAdapter(c, "NumberMappingAdminView", "dbo.ixtenex_getNumberMappingAdminView");
            this.sqlDataAdapterRoutingTableAdminView1 = DMAdapters.ProcedureAdapter(c, "RoutingTableAdminView1", "dbo.ixtenex_getRoutingTableAdminView1");
            this.sqlDataAdapterAutomaticRoutingTableAdminView = DMAdapters.ProcedureAdapter(c, "AutomaticRoutingTableAdminView", "dbo.ixtenex_getAutomaticRoutingTableAdminView");
            this.sqlDataAdapterInternalAndExternalNumbersView = DMAdapters.ProcedureAdapter(c, "InternalAndExternalNumbersView", "dbo.ixtenex_getInternalAndExternalNumbersView");
            this.sqlDataAdapterUsedSubstitutionNumbersByGroupID = DMAdapters.ProcedureAdapter(c, "UsedSubstitutionNumbers", "dbo.ixtenex_getUsedSubstitutionNumbersByGroupID",
                DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterUsedSubstitutionNumbersByUserID = DMAdapters.ProcedureAdapter(c, "UsedSubstitutionNumbers", "dbo.ixtenex_getUsedSubstitutionNumbersByUserID",
                DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlDataAdapterUsedSubstitutionNumbersByInternalNumberID = DMAdapters.ProcedureAdapter(c, "UsedSubstitutionNumbers", "dbo.ixtenex_getUsedSubstitutionNumbersByInternalNumberID",
                DMAdapters.P("@InternalNumberID", SqlDbType.Int));

            this.sqlDataAdapterPhoneController = DMAdapters.Table(c, schema.PhoneController, "PhoneController", "PhoneControllerID",
                "(PhoneControllerID = @PhoneControllerID)", DMAdapters.P("@PhoneControllerID", SqlDbType.Int));
            this.sqlDataAdapterPhoneControllerAddressRange = DMAdapters.Table(c, schema.PhoneControllerAddressRange, "PhoneControllerAddressRange", "PhoneControllerAddressRangeID",
                "(PhoneControllerID = @PhoneControllerID)", DMAdapters.P("@PhoneControllerID", SqlDbType.Int));

            this.sqlCommandGetPublicNumbers = DMAdapters.Command(c, "SELECT PublicNumberID, Number FROM PublicNumbers");
            this.sqlCommandGetDependantPublicNumbers = DMAdapters.Procedure(c, "dbo.ixtenex_GetDependantPublicNumbers",
                DMAdapters.P("@PortID", SqlDbType.Int));
            this.sqlCommandGetDependantPublicNumbersByPortNumberRange = DMAdapters.Procedure(c, "dbo.ixtenex_GetDependantPublicNumbersByPortNumberRange",
                DMAdapters.P("@NumberType", SqlDbType.Int), DMAdapters.P("@CountryCode", SqlDbType.NVarChar),
                DMAdapters.P("@AreaCode", SqlDbType.NVarChar), DMAdapters.P("@HeadNumber", SqlDbType.NVarChar),
                DMAdapters.P("@TailNumberStart", SqlDbType.NVarChar), DMAdapters.P("@TailNumberEnd", SqlDbType.NVarChar),
                DMAdapters.P("@Realm", SqlDbType.NVarChar));
            this.sqlCommandGetDirectlyDependantPublicNumbersByPortNumberRange = DMAdapters.Procedure(c, "dbo.ixtenex_GetDirectlyDependantPublicNumbersByPortNumberRange",
                DMAdapters.P("@PortNumberRangeID", SqlDbType.Int));
            this.sqlCommandGetLooseConnectedSiteIDs = DMAdapters.Procedure(c, "dbo.ixtenex_GetLooseConnectedSiteIDs");
            this.sqlCommandGetNumberOfConferenceRooms = DMAdapters.Command(c, "SELECT COUNT(*) FROM ConferenceRooms");
        }
    }
}
