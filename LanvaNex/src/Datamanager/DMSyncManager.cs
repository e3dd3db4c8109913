using System.Data;
using System.Data.SqlClient;
using LanvaNex.Config;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the connected sites (table ConnectedSites): the local site of this
    /// configuration store. Written from the callers in this part and in the setup.
    /// </summary>
    public partial class DMSyncManager
    {
        private readonly string m_ConnectionString;

        public DMSyncManager() : this(DBConfig.getDBConnectionString()) { }

        public DMSyncManager(string connectionString)
        {
            m_ConnectionString = connectionString;
            InitializeComponent();
        }

        /// <summary>ID of the local site (the lowest if several are marked local); 0 without one.</summary>
        public int GetLocalSiteID()
        {
            using (var connection = new SqlConnection(m_ConnectionString))
            using (var cmd = new SqlCommand("SELECT MIN(ConnectedIpPbxID) FROM ConnectedSites WHERE IsLocalSite = @IsLocalSite", connection))
            {
                cmd.Parameters.Add("@IsLocalSite", SqlDbType.Bit).Value = true;
                connection.Open();
                object result = cmd.ExecuteScalar();
                return result == null || result == System.DBNull.Value ? 0 : (int)result;
            }
        }

        /// <summary>
        /// Keeps one local site: when several sites are marked local, all but the lowest ID lose
        /// the mark. Returns how many sites were changed.
        /// </summary>
        public int CheckAndRepairMultipleLocalSites()
        {
            using (var connection = new SqlConnection(m_ConnectionString))
            using (var cmd = new SqlCommand(
                "UPDATE ConnectedSites SET IsLocalSite = @NotLocal WHERE IsLocalSite = @IsLocalSite AND ConnectedIpPbxID > " +
                "(SELECT MIN(ConnectedIpPbxID) FROM ConnectedSites WHERE IsLocalSite = @IsLocalSite)", connection))
            {
                cmd.Parameters.Add("@IsLocalSite", SqlDbType.Bit).Value = true;
                cmd.Parameters.Add("@NotLocal", SqlDbType.Bit).Value = false;
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
