/*
 * Creates every DMInternalNumbers adapter and command on one new SqlConnection, with a single
 * DataSetInternalNumbers used only for table definitions. It also sets up a stored-procedure
 * adapter for the port bundles valid for a number, and three scalar or procedure commands.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMInternalNumbers: the master table InternalNumbers, its subtables (each
    // written back, and read through a foreign adapter that SQLFactory extends), the look-ups
    // and the stored procedures of the checks.
    public partial class DMInternalNumbers
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterInternalNumbers;
        private SqlDataAdapter sqlDataAdapterPublicNumbers;
        private SqlDataAdapter sqlDataAdapterPublicNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterPreferredPublicNumbers;
        private SqlDataAdapter sqlDataAdapterPreferredPublicNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterPortPublicNumbers;
        private SqlDataAdapter sqlDataAdapterPortPublicNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterUsersForForeign;
        private SqlDataAdapter sqlDataAdapterValidPortBundles;
        private SqlDataAdapter sqlDataAdapterValueListUserID;
        private SqlDataAdapter sqlDataAdapterValueListGroupID;
        private SqlCommand sqlCommandCheckInternalNumber;
        private SqlCommand sqlCommandGetInternalFaxNumberOwnerID;
        private SqlCommand sqlCommandGetInternalNumberByID;

        /// <summary>
        /// Every adapter and command created here shares the connection c, so one open connection
        /// serves them all.
        /// </summary>
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetInternalNumbers schema = new DataSetInternalNumbers();

            this.sqlDataAdapterInternalNumbers = DMAdapters.Table(c, schema.InternalNumbers, "InternalNumbers", "InternalNumberID", null);
            this.sqlDataAdapterPublicNumbers = DMAdapters.Table(c, schema.PublicNumbers, "PublicNumbers", "PublicNumberID", null);
            this.sqlDataAdapterPublicNumbersForForeign = DMAdapters.Table(c, schema.PublicNumbers, "PublicNumbers", null, null);
            this.sqlDataAdapterPreferredPublicNumbers = DMAdapters.Table(c, schema.PreferredPublicNumbers, "PreferredPublicNumbers", "EntryID", null);
            this.sqlDataAdapterPreferredPublicNumbersForForeign = DMAdapters.Table(c, schema.PreferredPublicNumbers, "PreferredPublicNumbers", null, null);
            this.sqlDataAdapterPortPublicNumbers = DMAdapters.Table(c, schema.PortPublicNumbers, "PortPublicNumbers", "EntryID", null);
            this.sqlDataAdapterPortPublicNumbersForForeign = DMAdapters.Table(c, schema.PortPublicNumbers, "PortPublicNumbers", null, null);
            this.sqlDataAdapterUsersForForeign = DMAdapters.Table(c, schema.Users, "Users", null, null);
            this.sqlDataAdapterValidPortBundles = DMAdapters.ProcedureAdapter(c, "PortBundle", "dbo.ixtenex_getValidPortBundlesForPublicNumber",
                DMAdapters.P("@Number", SqlDbType.NVarChar));

            this.sqlDataAdapterValueListUserID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT UserID, Name FROM Users ORDER BY Name"));
            this.sqlDataAdapterValueListGroupID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT GroupID, Name FROM Groups ORDER BY Name"));

            this.sqlCommandCheckInternalNumber = DMAdapters.Procedure(c, "dbo.ixtenex_CheckInternalNumber",
                DMAdapters.P("@Number", SqlDbType.NVarChar),
                new SqlParameter("@Available", SqlDbType.Bit) { Direction = ParameterDirection.Output },
                new SqlParameter("@Required", SqlDbType.Bit) { Direction = ParameterDirection.Output });
            this.sqlCommandGetInternalFaxNumberOwnerID = DMAdapters.Command(c,
                "SELECT UserID FROM InternalNumbers WHERE (Number = @Number) AND (IsFaxNumber = 1)", DMAdapters.P("@Number", SqlDbType.NVarChar));
            this.sqlCommandGetInternalNumberByID = DMAdapters.Command(c,
                "SELECT Number FROM InternalNumbers WHERE (InternalNumberID = @InternalNumberID)", DMAdapters.P("@InternalNumberID", SqlDbType.Int));
        }
    }
}
