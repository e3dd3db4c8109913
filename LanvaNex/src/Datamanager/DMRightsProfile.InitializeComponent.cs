/*
 * Builds the rights-profile adapters on one new connection, taking table shapes from a fresh
 * DataSetRightsProfile; nothing is filled here.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMRightsProfile: tables Profiles (keyed by ProfileID) and ProfileItem
    // (keyed by ProfileItemID, read through a foreign adapter that SQLFactory extends).
    public partial class DMRightsProfile
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterProfiles;
        private SqlDataAdapter sqlDataAdapterProfileByID;
        private SqlDataAdapter sqlDataAdapterProfileItem;
        private SqlDataAdapter sqlDataAdapterProfileItemForForeign;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetRightsProfile schema = new DataSetRightsProfile();
            this.sqlDataAdapterProfiles = DMAdapters.Table(c, schema.Profiles, "Profiles", "ProfileID", null);
            this.sqlDataAdapterProfileByID = DMAdapters.Table(c, schema.Profiles, "Profiles", null,
                "(ProfileID = @ProfileID)", DMAdapters.P("@ProfileID", SqlDbType.Int));
            this.sqlDataAdapterProfileItem = DMAdapters.Table(c, schema.ProfileItem, "ProfileItem", "ProfileItemID", null);
            this.sqlDataAdapterProfileItemForForeign = DMAdapters.Table(c, schema.ProfileItem, "ProfileItem", null, null);
        }
    }
}
