/*
 * Prepares the two commands that write a provider profile by ProviderID; both set Removed to 0, so
 * writing a profile also clears an earlier removal.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMProviderProfiles: update and insert of a ProviderProfiles row by provider ID.
    public partial class DMProviderProfiles
    {
        private SqlConnection sqlConnection1;
        private SqlCommand sqlCommandUpdateProviderProfile;
        private SqlCommand sqlCommandInsertProviderProfile;

        /// <summary>
        /// Returns a new array on each call because a SqlParameter can belong to only one command's
        /// collection.
        /// </summary>
        private static SqlParameter[] ProfileParameters()
        {
            return new[] {
                DMAdapters.P("@ProviderID", SqlDbType.NVarChar), DMAdapters.P("@ProviderName", SqlDbType.NVarChar),
                DMAdapters.P("@PortBundleType", SqlDbType.SmallInt), DMAdapters.P("@ProfileType", SqlDbType.NVarChar),
                DMAdapters.P("@Node", SqlDbType.NVarChar) };
        }

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            this.sqlCommandUpdateProviderProfile = DMAdapters.Command(c,
                "UPDATE ProviderProfiles SET ProviderName = @ProviderName, PortBundleType = @PortBundleType, ProfileType = @ProfileType, " +
                "Node = @Node, Removed = 0 WHERE (ProviderID = @ProviderID)", ProfileParameters());
            this.sqlCommandInsertProviderProfile = DMAdapters.Command(c,
                "INSERT INTO ProviderProfiles (ProviderID, ProviderName, PortBundleType, ProfileType, Node, Removed) " +
                "VALUES (@ProviderID, @ProviderName, @PortBundleType, @ProfileType, @Node, 0)", ProfileParameters());
        }
    }
}
