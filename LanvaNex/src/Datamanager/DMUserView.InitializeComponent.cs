/*
 * Creates DMUserView's connection and its adapters, taking table shapes from a fresh
 * DataSetUserView.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMUserView: the master table Users and the foreign adapters of its
    // subtables, which SQLFactory restricts to the users found.
    public partial class DMUserView
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterUsers;
        private SqlDataAdapter sqlDataAdapterInternalNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterParallelCallsForForeign;
        private SqlDataAdapter sqlDataAdapterMobileIdentificationNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterEnabledCRMRulesForForeign;
        private SqlDataAdapter sqlDataAdapterUserInternals;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetUserView schema = new DataSetUserView();
            this.sqlDataAdapterUsers = DMAdapters.Table(c, schema.Users, "Users", null, null);
            this.sqlDataAdapterInternalNumbersForForeign = DMAdapters.Table(c, schema.InternalNumbers, "InternalNumbers", null, null);
            this.sqlDataAdapterParallelCallsForForeign = DMAdapters.Table(c, schema.ParallelCalls, "ParallelCalls", null, null);
            this.sqlDataAdapterMobileIdentificationNumbersForForeign = DMAdapters.Table(c, schema.MobileIdentificationNumbers, "MobileIdentificationNumbers", null, null);
            this.sqlDataAdapterEnabledCRMRulesForForeign = DMAdapters.Table(c, schema.EnabledCRMRules, "EnabledCRMRules", null, null);
            this.sqlDataAdapterUserInternals = new SqlDataAdapter(DMAdapters.Command(c,
                "SELECT Users.UserID, Users.Name, InternalNumbers.Number FROM Users INNER JOIN InternalNumbers ON (InternalNumbers.UserID = Users.UserID)"));
        }
    }
}
