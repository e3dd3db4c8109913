/*
 * Creates every DMGroup adapter on one new SqlConnection. A single DataSetGroups instance is used
 * only to hand table definitions to DMAdapters.Table.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMGroup: the master table Groups and its subtables, each with a
    // by-group adapter (written back) and a foreign adapter (extended by SQLFactory).
    public partial class DMGroup
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterGroups;
        private SqlDataAdapter sqlDataAdapterGroupByID;
        private SqlDataAdapter sqlDataAdapterGroupByName;
        private SqlDataAdapter sqlDataAdapterInternalNumbers;
        private SqlDataAdapter sqlDataAdapterInternalNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterMembership;
        private SqlDataAdapter sqlDataAdapterMembershipForForeign;
        private SqlDataAdapter sqlDataAdapterSubstitutedNumbers;
        private SqlDataAdapter sqlDataAdapterSubstitutedNumbersForForeign;
        private SqlDataAdapter sqlDataAdapterSignalRelations;
        private SqlDataAdapter sqlDataAdapterSignalRelationsForForeign;
        private SqlDataAdapter sqlDataAdapterValueListUserID;
        private SqlDataAdapter sqlDataAdapterValueListInternalNumberID;

        /// <summary>
        /// Groups get a keyed adapter sorted by Name plus filtered views by GroupID and by Name.
        /// The two value lists return an ID and its display text, sorted for look-ups.
        /// </summary>
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetGroups schema = new DataSetGroups();

            this.sqlDataAdapterGroups = DMAdapters.Table(c, schema.Groups, "Groups", "GroupID", null);
            this.sqlDataAdapterGroups.SelectCommand.CommandText += " ORDER BY Name";
            this.sqlDataAdapterGroupByID = DMAdapters.Table(c, schema.Groups, "Groups", null,
                "(GroupID = @GroupID)", DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterGroupByName = DMAdapters.Table(c, schema.Groups, "Groups", null,
                "(Name = @Name)", DMAdapters.P("@Name", SqlDbType.NVarChar));

            this.sqlDataAdapterInternalNumbers = DMAdapters.Table(c, schema.InternalNumbers, "InternalNumbers", "InternalNumberID",
                "(GroupID = @GroupID)", DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterInternalNumbersForForeign = DMAdapters.Table(c, schema.InternalNumbers, "InternalNumbers", null, null);
            this.sqlDataAdapterMembership = DMAdapters.Table(c, schema.Membership, "Membership", "UserID, GroupID",
                "(GroupID = @GroupID)", DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterMembershipForForeign = DMAdapters.Table(c, schema.Membership, "Membership", null, null);
            this.sqlDataAdapterSubstitutedNumbers = DMAdapters.Table(c, schema.SubstitutedNumbers, "SubstitutedNumbers", "SubstitutedNumberID",
                "(GroupID = @GroupID)", DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterSubstitutedNumbersForForeign = DMAdapters.Table(c, schema.SubstitutedNumbers, "SubstitutedNumbers", null, null);
            this.sqlDataAdapterSignalRelations = DMAdapters.Table(c, schema.SignalRelations, "SignalRelations", "SigRelID",
                "(GroupId = @GroupID)", DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlDataAdapterSignalRelationsForForeign = DMAdapters.Table(c, schema.SignalRelations, "SignalRelations", null, null);

            this.sqlDataAdapterValueListUserID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT UserID, Name FROM Users ORDER BY Name"));
            this.sqlDataAdapterValueListInternalNumberID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT InternalNumberID, Number FROM InternalNumbers ORDER BY Number"));
        }
    }
}
