/*
 * Builds one query that counts the rows of each table in SummaryTables, joined by UNION ALL, so
 * each row it returns holds a table name and its count.
 */
using System.Data.SqlClient;
using System.Linq;

namespace LanvaNex.Datamanager
{
    // Designer part of DMConfigurationSummary: one row (name, count) per counted table.
    public partial class DMConfigurationSummary
    {
        private SqlConnection sqlConnection1;
        private SqlCommand sqlCommandConfigurationSummary;

        /// <summary>The tables the summary counts.</summary>
        internal static readonly string[] SummaryTables = { "Users", "Groups", "InternalNumbers", "PublicNumbers", "PortBundle", "Port", "Locations" };

        /// <summary>
        /// Each table yields "SELECT 'Users' AS Name, COUNT(*) AS Count FROM Users", with the parts
        /// joined by " UNION ALL ".
        /// </summary>
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            this.sqlCommandConfigurationSummary = DMAdapters.Command(c,
                string.Join(" UNION ALL ", SummaryTables.Select(t => "SELECT '" + t + "' AS Name, COUNT(*) AS Count FROM " + t)));
        }
    }
}
