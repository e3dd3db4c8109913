/*
 * Checks the SQL text and parameters that UserSQLFactory and SQLFactory derive from a master
 * select: filters go into a WHERE clause placed before ORDER BY, an order list replaces the
 * master's ORDER BY, a row limit goes after DISTINCT, and a parameter name is added only once.
 */
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Factories;
using Xunit;

namespace LanvaNexTests
{
    public class SqlFilterBuilderTests
    {
        /// <summary>
        /// The command has no connection; the tests only read the built text, parameters and table
        /// mappings, and nothing is run.
        /// </summary>
        private static SqlDataAdapter Master(string select)
        {
            return new SqlDataAdapter(new SqlCommand(select));
        }

        /// <summary>
        /// Filters are joined with AND unless orJoined is true; userId 0 with an empty name adds no
        /// filter at all, so only the master's ORDER BY stays.
        /// </summary>
        [Theory]
        [InlineData(false, 5, "Ann%", "SELECT * FROM Users  WHERE (UserID = @UserID) AND (Name LIKE @Name) ORDER BY UserID")]
        [InlineData(true, 5, "Ann%", "SELECT * FROM Users  WHERE (UserID = @UserID) OR (Name LIKE @Name) ORDER BY UserID")]
        [InlineData(false, 0, "", "SELECT * FROM Users  ORDER BY UserID")]
        public void UserSearchBuildsWhereClauseBeforeOrderBy(bool orJoined, int userId, string name, string expected)
        {
            SqlDataAdapter da = UserSQLFactory.getDataAdapterUserSearch(new SqlConnection(), Master("SELECT * FROM Users ORDER BY UserID"),
                orJoined, new OrderBy[0], userId, name, "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0, false);

            Assert.Equal(expected, da.SelectCommand.CommandText);
            // Each filter has its own parameter, so parameters exist only when filters were given.
            if (userId > 0)
            {
                Assert.Equal(userId, da.SelectCommand.Parameters["@UserID"].Value);
                Assert.Equal(name, da.SelectCommand.Parameters["@Name"].Value);
            }
            else
            {
                Assert.Empty(da.SelectCommand.Parameters);
            }
        }

        [Fact]
        public void OrderByListReplacesTheMasterOrderAndLoggedOnNeedsNoParameter()
        {
            // The last argument true adds the LoginTime filter, which needs no parameter;
            // OrderBy("Name", false) gives Name DESC.
            SqlDataAdapter da = UserSQLFactory.getDataAdapterUserSearch(new SqlConnection(), Master("SELECT * FROM Users ORDER BY UserID"),
                false, new[] { new OrderBy("Name", false), new OrderBy("ShortName") }, 0, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0, true);

            Assert.Equal("SELECT * FROM Users  WHERE (LoginTime is not null ) ORDER BY Name DESC, ShortName", da.SelectCommand.CommandText);
            Assert.Empty(da.SelectCommand.Parameters);
            // The table mapping takes the name of the master's table.
            Assert.Equal("Users", da.TableMappings[0].DataSetTable);
        }

        [Fact]
        public void TopLimitGoesAfterDistinct()
        {
            // The limit 10 becomes TOP 10, placed after DISTINCT and not after SELECT.
            SqlDataAdapter da = SQLFactory.createDAWithOrder(Master("SELECT DISTINCT NTAccount FROM UserNTAccounts"), 10, new[] { new OrderBy("NTAccount") });

            Assert.Equal("SELECT DISTINCT TOP 10 NTAccount FROM UserNTAccounts ORDER BY NTAccount", da.SelectCommand.CommandText);
        }

        /// <summary>
        /// Subclass used only to reach SQLFactory's protected addParameter.
        /// </summary>
        private class Factory : SQLFactory
        {
            public SqlCommand AddTwice(string name)
            {
                SqlCommand cmd = new SqlCommand();
                addParameter(ref cmd, name, SqlDbType.VarChar, 80);
                addParameter(ref cmd, name, SqlDbType.VarChar, 80);
                return cmd;
            }
        }

        [Fact]
        public void AParameterAddedTwiceIsAddedOnce()
        {
            // The second call with the same name leaves exactly one parameter.
            Assert.Single(new Factory().AddTwice("Name").Parameters);
        }
    }
}
