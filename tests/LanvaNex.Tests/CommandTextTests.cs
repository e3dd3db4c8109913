/*
 * Checks the SQL held by the data managers without a database. One test creates every component in
 * the data manager assembly that has SqlCommand or SqlDataAdapter fields and collects those
 * commands by reflection. It parses each text command with the T-SQL parser, reporting empty
 * texts, parse errors and variables with no matching parameter. The other builds filtered reads
 * through UserSQLFactory and SQLFactory from the managers' adapters. It compares the generated
 * SELECT texts and the parameter values carried into subtable reads. Both set DBConfig's static
 * connection string, so they share the DBConfig collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace LanvaNexTests
{
    /// <summary>
    /// The data managers' command texts (no SQL Server here: the command objects are checked).
    /// </summary>
    [Collection("DBConfig")]
    public class CommandTextTests
    {
        /// <summary>
        /// Passed to the managers and to DBConfig so the commands get built; no check here executes
        /// a command.
        /// </summary>
        private const string ConnectionString = "Data Source=localhost;Initial Catalog=IpPbx;Integrated Security=True";
        /// <summary>
        /// Public and non-public instance fields, so private command and adapter fields are found
        /// too.
        /// </summary>
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static T Field<T>(object component, string name)
        {
            // Reads a named field, public or not; a wrong name makes GetField return null and this
            // line throw.
            return (T)component.GetType().GetField(name, Fields).GetValue(component);
        }

        /// <summary>The commands of a component: its SqlCommand fields and its adapters' commands.</summary>
        private static IEnumerable<KeyValuePair<string, SqlCommand>> Commands(object component)
        {
            // An adapter yields all four commands, any of which may be null, and the caller drops
            // the nulls; keys read like "sqlDataAdapterUser.Select".
            foreach (FieldInfo f in component.GetType().GetFields(Fields))
            {
                object value = f.GetValue(component);
                if (value is SqlCommand command)
                    yield return new KeyValuePair<string, SqlCommand>(f.Name, command);
                if (value is SqlDataAdapter adapter)
                {
                    yield return new KeyValuePair<string, SqlCommand>(f.Name + ".Select", adapter.SelectCommand);
                    yield return new KeyValuePair<string, SqlCommand>(f.Name + ".Insert", adapter.InsertCommand);
                    yield return new KeyValuePair<string, SqlCommand>(f.Name + ".Update", adapter.UpdateCommand);
                    yield return new KeyValuePair<string, SqlCommand>(f.Name + ".Delete", adapter.DeleteCommand);
                }
            }
        }

        /// <summary>What is wrong with one command text: lost, no T-SQL, or a variable no parameter declares.</summary>
        private static IEnumerable<string> Faults(string name, SqlCommand command)
        {
            string text = command.CommandText;
            // A text that ends in ".CommandText" is reported just like an empty one.
            if (string.IsNullOrWhiteSpace(text) || text.EndsWith(".CommandText"))
            {
                yield return name + ": no text [" + text + "]";
                yield break;
            }
            // Stored procedure and table commands have no T-SQL to parse, so only the presence of
            // their text is checked.
            if (command.CommandType != CommandType.Text)
                yield break;
            IList<ParseError> errors;
            // The true argument turns on quoted identifiers, so double-quoted names parse as
            // identifiers.
            TSqlFragment script = new TSql150Parser(true).Parse(new StringReader(text), out errors);
            foreach (ParseError e in errors)
                yield return name + ": " + e.Message + " [" + text + "]";
            // After a parse error the fragment tree may be incomplete, so its variables are not
            // checked.
            if (errors.Count > 0)
                yield break;
            Variables variables = new Variables();
            script.Accept(variables);
            // Each variable is checked once, ignoring case; names keep their @, as parameter names
            // do, so @Name must be in Parameters.
            foreach (string variable in variables.Names.Distinct(StringComparer.OrdinalIgnoreCase))
                if (!command.Parameters.Contains(variable))
                    yield return name + ": " + variable + " is not a parameter [" + text + "]";
        }

        private class Variables : TSqlFragmentVisitor
        {
            public readonly List<string> Names = new List<string>();
            /// <summary>
            /// Called for every variable reference in the script, including those in subqueries.
            /// </summary>
            public override void Visit(VariableReference node) { Names.Add(node.Name); }
        }

        [Fact]
        public void EveryCommandOfTheDataManagersHasWorkingText()
        {
            // DMUser's assembly is the data manager assembly; only non-abstract components with at
            // least one command or adapter field are kept.
            Type[] managers = typeof(DMUser).Assembly.GetTypes()
                .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                .Where(t => t.GetFields(Fields).Any(f => f.FieldType == typeof(SqlCommand) || f.FieldType == typeof(SqlDataAdapter)))
                .ToArray();
            List<string> faults = new List<string>();
            int checkedCommands = 0;
            // Set before any manager is created, and cleared in finally so the static value does
            // not carry into other tests.
            DBConfig.setDBConnectionString(ConnectionString);
            try
            {
                foreach (Type type in managers)
                {
                    // The true argument allows a non-public parameterless constructor.
                    object manager = Activator.CreateInstance(type, true);
                    foreach (KeyValuePair<string, SqlCommand> command in Commands(manager).Where(c => c.Value != null))
                    {
                        checkedCommands++;
                        faults.AddRange(Faults(type.Name + "." + command.Key, command.Value));
                    }
                }
            }
            finally
            {
                DBConfig.setDBConnectionString(null);
            }

            Assert.Contains(managers, t => t == typeof(DMUser));
            // The floor of 400 catches a discovery that quietly finds almost nothing; the fault
            // list becomes the failure message, one line per fault.
            Assert.True(checkedCommands > 400, checkedCommands + " commands");
            Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));
        }

        private static string Columns(DataTable table)
        {
            // Bracketed column names in table order, e.g. "[A], [B]".
            return string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => "[" + c.ColumnName + "]"));
        }

        [Fact]
        public void FilteredReadsSelectTheDataSetTablesWithTheFilterAsParameters()
        {
            // DMUser's user search (fillDataSet) and its e-mail address subtable.
            DMUser users = new DMUser(ConnectionString);
            // Of the filter arguments, only "Ann%" and location 3 are set; the empty strings and
            // NullBoolean values add no condition, as the expected text shows.
            SqlDataAdapter search = UserSQLFactory.getDataAdapterUserSearch(new SqlConnection(), Field<SqlDataAdapter>(users, "sqlDataAdapterUser"), false,
                new[] { new OrderBy("Name") }, 0, "Ann%", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 3, 0, false);
            // The subtable read wraps the search's WHERE clause in an IN subquery on UserID and
            // copies its parameter values in order: "Ann%", then 3.
            SqlDataAdapter addresses = SQLFactory.createDA4ForeignSelect(Field<SqlDataAdapter>(users, "sqlDataAdapterUserEmailAddressesForForeign"), "UserID", search, "UserID");
            DataSetUser userSet = new DataSetUser();

            Assert.Equal("SELECT " + Columns(userSet.Users) + " FROM Users WHERE (Name LIKE @Name) AND (LocationID = @LocationID) ORDER BY Name",
                search.SelectCommand.CommandText);
            Assert.Equal("SELECT " + Columns(userSet.UserEmailAddresses) + " FROM UserEmailAddresses WHERE (UserID IN (SELECT UserID FROM Users WHERE (Name LIKE @Name) AND (LocationID = @LocationID) ))",
                addresses.SelectCommand.CommandText);
            Assert.Equal(new object[] { "Ann%", 3 }, addresses.SelectCommand.Parameters.Cast<SqlParameter>().Select(p => p.Value).ToArray());

            // DMLocation's list by name (fillDataSetByName) and its access prefix subtable.
            DMLocation locations = new DMLocation(ConnectionString);
            // OrderBy with false sorts in descending order, hence ORDER BY Name DESC.
            SqlDataAdapter byName = SQLFactory.createDAWithOrder(Field<SqlDataAdapter>(locations, "sqlDataAdapterLocationByName"), new[] { new OrderBy("Name", false) });
            // The value is set before createDA4ForeignSelect, and the prefix command must carry it
            // over.
            byName.SelectCommand.Parameters["@Name"].Value = "Berlin";
            SqlDataAdapter prefixes = SQLFactory.createDA4ForeignSelect(Field<SqlDataAdapter>(locations, "sqlDataAdapterPublicAccessPrefixForForeign"), "LocationID", byName, "LocationID");
            DataSetLocations locationSet = new DataSetLocations();

            string selected = byName.SelectCommand.CommandText;
            Assert.StartsWith("SELECT ", selected);
            Assert.EndsWith(" FROM Locations WHERE (Name = @Name) ORDER BY Name DESC", selected);
            // These columns are unbracketed and their order is not fixed, so both lists are
            // sorted; 7 is the length of "SELECT ".
            Assert.Equal(locationSet.Locations.Columns.Cast<DataColumn>().Select(c => c.ColumnName).OrderBy(n => n),
                selected.Substring(7, selected.IndexOf(" FROM ") - 7).Split(new[] { ", " }, StringSplitOptions.None).OrderBy(n => n));
            // This adapter keeps its own text with its spacing and line break, and only the IN
            // subquery on LocationID is appended.
            Assert.Equal("SELECT     PublicAccessPrefix.*\r\nFROM         PublicAccessPrefix WHERE (LocationID IN (SELECT LocationID FROM Locations WHERE (Name = @Name) ))",
                prefixes.SelectCommand.CommandText);
            Assert.Equal("Berlin", prefixes.SelectCommand.Parameters["@Name"].Value);
        }
    }
}
