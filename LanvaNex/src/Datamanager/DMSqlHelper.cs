using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// The SQL work shared by DMSecurity, DMFeatureProfiles, DMFiles and DMReportLicensing: fill a
    /// typed table from a select, write a DataSet's changed rows back to their tables (one
    /// connection and transaction; deletes child first, inserts and updates parent first; new
    /// identity values written back into the rows, so child rows follow their parent), and single
    /// commands. All values go in as parameters.
    /// </summary>
    internal static class DMSqlHelper
    {
        /// <summary>One table to write: the DataTable, the database table and its identity column (or null).</summary>
        internal sealed class TableMap
        {
            public DataTable Table;
            public string DbTable;
            public string Identity;

            public TableMap(DataTable table, string dbTable = null, string identity = null)
            {
                Table = table;
                DbTable = dbTable ?? table.TableName;
                Identity = identity;
            }
        }

        internal static SqlParameter P(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>" ORDER BY [a], [b] DESC" for the given columns; "" for none.</summary>
        internal static string OrderBy(LanvaNex.Factories.OrderBy[] orderBy)
        {
            if (orderBy == null || orderBy.Length == 0) return "";
            var parts = new string[orderBy.Length];
            for (int i = 0; i < orderBy.Length; i++)
                parts[i] = "[" + orderBy[i].ColumnName.Replace("]", "]]") + "]" + (orderBy[i].Ascending ? "" : " DESC");
            return " ORDER BY " + string.Join(", ", parts);
        }

        /// <summary>Fills table from the select; only the typed table's columns are taken.</summary>
        internal static void Fill(string connectionString, DataTable table, string sql, params SqlParameter[] parameters)
        {
            Fill(connectionString, table, sql, IsolationLevel.ReadCommitted, 0, parameters);
        }

        internal static void Fill(string connectionString, DataTable table, string sql, IsolationLevel level, int commandTimeout, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction(level))
                using (var cmd = new SqlCommand(sql, connection, transaction))
                {
                    if (commandTimeout > 0) cmd.CommandTimeout = commandTimeout;
                    cmd.Parameters.AddRange(parameters);
                    var adapter = new SqlDataAdapter(cmd);
                    adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
                    adapter.TableMappings.Add(new DataTableMapping("Table", table.TableName));
                    adapter.Fill(table.DataSet ?? new DataSet(), table.TableName);
                    transaction.Commit();
                }
            }
        }

        internal static object Scalar(string connectionString, string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(sql, connection))
            {
                cmd.Parameters.AddRange(parameters);
                connection.Open();
                object result = cmd.ExecuteScalar();
                return result == DBNull.Value ? null : result;
            }
        }

        internal static int Execute(string connectionString, string sql, params SqlParameter[] parameters)
        {
            return Execute(connectionString, sql, 0, parameters);
        }

        internal static int Execute(string connectionString, string sql, int commandTimeout, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(sql, connection))
            {
                if (commandTimeout > 0) cmd.CommandTimeout = commandTimeout;
                cmd.Parameters.AddRange(parameters);
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the changed rows of the tables (given parent first) in one transaction. Rows
        /// that were not changed are not touched; on failure nothing is written and the rows keep
        /// their changes.
        /// </summary>
        internal static void Update(string connectionString, int commandTimeout, params TableMap[] tables)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var adapters = new SqlDataAdapter[tables.Length];
                    for (int i = 0; i < tables.Length; i++)
                        adapters[i] = CreateAdapter(connection, transaction, tables[i], commandTimeout);

                    for (int i = tables.Length - 1; i >= 0; i--)
                    {
                        DataRow[] deleted = tables[i].Table.Select(null, null, DataViewRowState.Deleted);
                        if (deleted.Length > 0) adapters[i].Update(deleted);
                    }
                    for (int i = 0; i < tables.Length; i++)
                    {
                        DataRow[] changed = tables[i].Table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
                        if (changed.Length > 0) adapters[i].Update(changed);
                    }
                    transaction.Commit();
                }
            }
        }

        internal static void Update(string connectionString, params TableMap[] tables)
        {
            Update(connectionString, 0, tables);
        }

        private static SqlDataAdapter CreateAdapter(SqlConnection connection, SqlTransaction transaction, TableMap map, int commandTimeout)
        {
            var select = new SqlCommand("SELECT * FROM [" + map.DbTable.Replace("]", "]]") + "]", connection, transaction);
            var adapter = new SqlDataAdapter(select);
            adapter.TableMappings.Add(new DataTableMapping("Table", map.Table.TableName));
            var builder = new SqlCommandBuilder(adapter);
            adapter.InsertCommand = builder.GetInsertCommand(true);
            adapter.UpdateCommand = builder.GetUpdateCommand(true);
            adapter.DeleteCommand = builder.GetDeleteCommand(true);
            foreach (var cmd in new[] { adapter.InsertCommand, adapter.UpdateCommand, adapter.DeleteCommand })
            {
                cmd.Transaction = transaction;
                if (commandTimeout > 0) cmd.CommandTimeout = commandTimeout;
            }
            if (map.Identity != null)
            {
                // The new identity comes back as the insert's first record and is written into
                // the row, so child rows (cascading relations) are inserted with it.
                adapter.InsertCommand.CommandText += "; SELECT CAST(SCOPE_IDENTITY() AS int) AS [" + map.Identity + "]";
                adapter.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            }
            return adapter;
        }
    }
}
