/*
 * Builds the CtiSettings adapters and commands on one new connection.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMCtiSettings: table CtiSettings, keyed by UserID, and the commands that
    // find and clear a controlled number held by other users.
    public partial class DMCtiSettings
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterCtiSettings;
        private SqlDataAdapter sqlDataAdapterCtiSettingsByUserID;
        private SqlCommand sqlCommandGetDuplicateUsers;
        private SqlCommand sqlCommandRemoveDuplicates;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataTable table = new DataSetCtiSettings().CtiSettings;
            this.sqlDataAdapterCtiSettings = DMAdapters.Table(c, table, "CtiSettings", "UserID", null);
            this.sqlDataAdapterCtiSettingsByUserID = DMAdapters.Table(c, table, "CtiSettings", null,
                "(UserID = @UserID)", DMAdapters.P("@UserID", SqlDbType.Int));
            const string others = " WHERE (SearchControlledNumber = @SearchControlledNumber) AND (UserID <> @UserID)";
            this.sqlCommandGetDuplicateUsers = DMAdapters.Command(c, "SELECT UserID FROM CtiSettings" + others,
                DMAdapters.P("@SearchControlledNumber", SqlDbType.NVarChar), DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlCommandRemoveDuplicates = DMAdapters.Command(c,
                "UPDATE CtiSettings SET ControlledNumber = @Empty, SearchControlledNumber = @Empty" + others,
                new SqlParameter("@Empty", SqlDbType.NVarChar) { Value = "" },
                DMAdapters.P("@SearchControlledNumber", SqlDbType.NVarChar), DMAdapters.P("@UserID", SqlDbType.Int));
        }
    }
}
