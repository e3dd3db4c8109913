/*
 * Builds data-manager adapters and commands on connections that are never opened, then asserts
 * their command text, parameters and table mappings, so every test runs without a database. The
 * table adapter takes its column list from a typed DataTable. The IN restriction and the member
 * query are derived from the SELECT of an existing adapter. The user condition and the global
 * config procedure come from static helpers whose argument decides which SQL is produced.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using Xunit;

namespace LanvaNexTests
{
    /// <summary>
    /// The commands the data managers written from their callers send: checked on the command
    /// objects (no SQL Server here).
    /// </summary>
    public class DataManagerCommandTests
    {
        private const string ConnectionString = "Data Source=localhost;Initial Catalog=IpPbx;Integrated Security=True";

        [Fact]
        public void TableAdapterSelectsTheTypedColumnsAndWritesByTheOriginalKey()
        {
            DataTable table = new DataSetEditablePhoneBook().EditablePhonebook;
            // The arguments are the connection, the typed table that supplies the columns, the
            // database table name, the key column, the WHERE text and its parameters. Naming
            // EntryID as the key is what gives the update and delete commands their key condition.
            SqlDataAdapter da = DMAdapters.Table(new SqlConnection(), table, "EditablePhonebook", "EntryID",
                "(Name = @Name)", DMAdapters.P("@Name", SqlDbType.NVarChar));

            Assert.Equal("SELECT [EntryID], [Name], [Number], [SearchNumber], [Description], [Hide] FROM EditablePhonebook WHERE (Name = @Name)",
                da.SelectCommand.CommandText);
            // The identity key is not inserted; the insert reads the row back to learn it.
            Assert.Equal("INSERT INTO EditablePhonebook ([Name], [Number], [SearchNumber], [Description], [Hide]) VALUES (@Name, @Number, @SearchNumber, @Description, @Hide); " +
                "SELECT [EntryID], [Name], [Number], [SearchNumber], [Description], [Hide] FROM EditablePhonebook WHERE ([EntryID] = SCOPE_IDENTITY())",
                da.InsertCommand.CommandText);
            // FirstReturnedRecord makes the adapter copy the row read back by the insert into the
            // DataRow, which is how the new EntryID reaches the DataSet.
            Assert.Equal(UpdateRowSource.FirstReturnedRecord, da.InsertCommand.UpdatedRowSource);
            Assert.EndsWith("WHERE ([EntryID] = @Original_EntryID)", da.UpdateCommand.CommandText);
            Assert.Equal("DELETE FROM EditablePhonebook WHERE ([EntryID] = @Original_EntryID)", da.DeleteCommand.CommandText);
            // Binding the key to the Original version keeps the WHERE matching the stored row even
            // after the key column was edited in the DataSet.
            Assert.Equal(DataRowVersion.Original, da.DeleteCommand.Parameters["@Original_EntryID"].SourceVersion);
            Assert.Equal("EntryID", da.DeleteCommand.Parameters["@Original_EntryID"].SourceColumn);
            // Mapping the default source table "Table" to the typed table's name makes Fill load
            // the typed table instead of creating a new one.
            Assert.Equal("EditablePhonebook", da.TableMappings["Table"].DataSetTable);

            // A null key and a null WHERE give a read-only adapter: no update or delete command is
            // built.
            SqlDataAdapter readOnly = DMAdapters.Table(new SqlConnection(), table, "EditablePhonebook", null, null);
            Assert.Null(readOnly.UpdateCommand);
            Assert.Null(readOnly.DeleteCommand);
        }

        [Fact]
        public void RestrictionToIdsAddsOneParameterPerIdAndSkipsAnEmptyList()
        {
            SqlDataAdapter template = new SqlDataAdapter(new SqlCommand("SELECT [PortID] FROM PortParameters WHERE (Name = @Name)"));
            template.SelectCommand.Parameters.Add("@Name", SqlDbType.NVarChar).Value = "SIPPassword";

            // The ids 7, 9, 7 become two parameters, @In0 = 7 and @In1 = 9, because the repeated 7
            // is dropped. The IN clause is joined to the template's WHERE with AND, and the
            // template's @Name parameter and its value are kept.
            SqlDataAdapter da = DMAdapters.WhereIn(template, "PortID", new[] { 7, 9, 7 });

            Assert.Equal("SELECT [PortID] FROM PortParameters WHERE (Name = @Name) AND (PortID IN (@In0, @In1))", da.SelectCommand.CommandText);
            Assert.Equal(9, da.SelectCommand.Parameters["@In1"].Value);
            Assert.Equal("SIPPassword", da.SelectCommand.Parameters["@Name"].Value);
            // An empty id list yields null rather than an adapter with an empty IN list, so
            // callers must check for null before filling.
            Assert.Null(DMAdapters.WhereIn(template, "PortID", new int[0]));
        }

        [Fact]
        public void GroupSearchPutsTheFilterBeforeTheOrderAndTheMembersFollowTheGroupsFound()
        {
            DMGroup dm = new DMGroup(ConnectionString);

            SqlDataAdapter groups = dm.search(new OrderBy[0], 0, "Sales%", "", SBoolean.NullBoolean);
            // membersOf reuses the group search's WHERE as a subquery over GroupID and leaves out
            // its ORDER BY, which SQL Server does not accept in a subquery without TOP. The @Name
            // parameter is copied along.
            SqlDataAdapter members = dm.membersOf(groups);

            // Zero, the empty string and NullBoolean add no condition, so only the name pattern
            // does. The double space marks where the WHERE was spliced in ahead of ORDER BY.
            Assert.Equal("SELECT [GroupID], [Name], [Comment], [InternalName], [IsEveryoneGroup], [CallingType], [CallingTimeout], [LastCalledPosition], [AllowMemCalls] " +
                "FROM Groups  WHERE (Name LIKE @Name) ORDER BY Name", groups.SelectCommand.CommandText);
            Assert.Equal("Sales%", groups.SelectCommand.Parameters["@Name"].Value);
            Assert.Equal("SELECT [UserID], [GroupID], [Position] FROM Membership WHERE (GroupID IN (SELECT GroupID FROM Groups  WHERE (Name LIKE @Name) ))",
                members.SelectCommand.CommandText);
            Assert.Equal("Sales%", members.SelectCommand.Parameters["@Name"].Value);
        }

        [Theory]
        [InlineData(UserViewQuery.UserID, "(UserID = @Value)")]
        [InlineData(UserViewQuery.NTAccount, "(UserID IN (SELECT UserID FROM UserNTAccounts WHERE (NTAccount = @Value)))")]
        [InlineData(UserViewQuery.ALL, "")]
        public void UserViewQueryChoosesTheUsersCondition(UserViewQuery query, string expected)
        {
            // UserWhere only returns condition text. ALL gives an empty string, which means no
            // condition is added.
            Assert.Equal(expected, DMUserView.UserWhere(query));
        }

        [Fact]
        public void UserViewQueryTheDatabaseCannotAnswerIsRefused()
        {
            // LoginID has no condition that can be expressed in SQL, so it is refused with
            // SArgumentException instead of producing an empty or wrong filter.
            Assert.Throws<SWConfigDataSharedLib.Exceptions.SArgumentException>(() => DMUserView.UserWhere(UserViewQuery.LoginID));
        }

        [Theory]
        [InlineData(42, "@ValueInt", DMGlobalConfig.GlobalConfigDataType.INT)]
        [InlineData("on", "@ValueString", DMGlobalConfig.GlobalConfigDataType.STR)]
        public void GlobalConfigItemGoesToTheColumnOfItsType(object value, string column, DMGlobalConfig.GlobalConfigDataType type)
        {
            // The runtime type of the value selects @ValueType and the single @Value parameter
            // that carries it. The int 42 goes to @ValueInt and the string "on" to @ValueString;
            // every other value parameter is DBNull.
            SqlCommand cmd = DMGlobalConfig.GlobalConfigItemProcedure(new SqlConnection(), "CDS", "GlobalConfig", "Key", value);

            Assert.Equal(CommandType.StoredProcedure, cmd.CommandType);
            Assert.Equal("dbo.ixtenex_SetGlobalConfigItem", cmd.CommandText);
            Assert.Equal((int)type, cmd.Parameters["@ValueType"].Value);
            // @ValueType shares the @Value prefix, so it is excluded. Each remaining value
            // parameter must hold either the given value or DBNull.
            foreach (SqlParameter p in cmd.Parameters)
                if (p.ParameterName.StartsWith("@Value") && p.ParameterName != "@ValueType")
                    Assert.Equal(p.ParameterName == column ? value : DBNull.Value, p.Value);
        }

        [Fact]
        public void GlobalConfigItemOfAnUnsupportedTypeIsRefused()
        {
            // A short is mapped to no value column even though it is an integer, so the helper
            // throws instead of storing it.
            Assert.Throws<SWConfigDataSharedLib.Exceptions.SArgumentException>(() =>
                DMGlobalConfig.GlobalConfigItemProcedure(new SqlConnection(), "CDS", "GlobalConfig", "Key", (short)1));
        }
    }
}
