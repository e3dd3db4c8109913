/*
 * Sets up DMPublicNumbers' adapters and check commands on one connection; the check procedures
 * answer only through their Bit output parameters, which hold values only after the command has
 * run.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMPublicNumbers: table PublicNumbers (extended by PublicNumberSQLFactory)
    // and the stored procedures of the checks.
    public partial class DMPublicNumbers
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterPublicNumbers;
        private SqlDataAdapter sqlDataAdapterValueListInternalNumberID;
        private SqlCommand sqlCommandCheckNewPublicNumber;
        private SqlCommand sqlCommandCheckOverlappedDialingIntegrity;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            this.sqlDataAdapterPublicNumbers = DMAdapters.Table(c, new DataSetPublicNumbers().PublicNumbers, "PublicNumbers", "PublicNumberID", null);
            this.sqlDataAdapterValueListInternalNumberID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT InternalNumberID, Number FROM InternalNumbers ORDER BY Number"));
            this.sqlCommandCheckNewPublicNumber = DMAdapters.Procedure(c, "dbo.ixtenex_CheckNewPublicNumber",
                DMAdapters.P("@PublicNumber", SqlDbType.NVarChar),
                new SqlParameter("@IsNew", SqlDbType.Bit) { Direction = ParameterDirection.Output },
                new SqlParameter("@Ambiguous", SqlDbType.Bit) { Direction = ParameterDirection.Output });
            this.sqlCommandCheckOverlappedDialingIntegrity = DMAdapters.Procedure(c, "dbo.ixtenex_CheckPublicNumberForOverlappedDialingIntegrity",
                DMAdapters.P("@PublicNumber", SqlDbType.NVarChar),
                new SqlParameter("@IsValid", SqlDbType.Bit) { Direction = ParameterDirection.Output });
        }
    }
}
