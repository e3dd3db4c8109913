using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Builds the components of the data managers whose designer parts (InitializeComponent) are
    /// written here: commands and data adapters on the manager's one connection (DMAdapters builds the
    /// commands and parameters). A table adapter
    /// selects the typed table's columns FROM the table or view named (the callers and SQLFactory
    /// append WHERE and ORDER BY); its insert, update and delete take the columns as parameters
    /// and the key as the original-value parameter. Values always go as parameters.
    /// </summary>
    internal static class DesignerComponents
    {
        /// <summary>
        /// An adapter filling the typed table (also through Fill(DataSet), by its table mapping)
        /// with the table's columns read FROM from, WHERE where (with the parameters).
        /// </summary>
        internal static SqlDataAdapter Select(SqlConnection connection, DataTable table, string from, string where, params SqlParameter[] parameters)
        {
            return DMAdapters.Table(connection, table, from, null, where, parameters);
        }

        /// <summary>An adapter of a free select (a value list, a view); Fill names the table.</summary>
        internal static SqlDataAdapter Select(SqlConnection connection, string text, params SqlParameter[] parameters)
        {
            return new SqlDataAdapter(DMAdapters.Command(connection, text, parameters));
        }

        /// <summary>
        /// Adds to the adapter the insert, update and delete of the typed table's rows in table
        /// into. key names the key columns (comma-separated); an identity key is left out of the
        /// insert and read back into the new row. Update and delete find the row by the original
        /// key values.
        /// </summary>
        internal static SqlDataAdapter Writes(SqlDataAdapter adapter, DataTable table, string into, string key, bool identity)
        {
            SqlConnection connection = adapter.SelectCommand.Connection;
            DataColumn[] keys = key.Split(',').Select(k => table.Columns[k.Trim()]).ToArray();
            if (keys.Contains(null))
                throw new ArgumentException("key column missing in " + table.TableName + ": " + key);
            List<DataColumn> written = DMAdapters.StoredColumns(table).Where(c => !(identity && keys.Contains(c))).ToList();
            string keyWhere = string.Join(" AND ", keys.Select(c => "([" + c.ColumnName + "] = @Original_" + c.ColumnName + ")"));
            Func<SqlParameter[]> originals = () => keys.Select(c => DMAdapters.P(c, "@Original_" + c.ColumnName, DataRowVersion.Original)).ToArray();

            string insert = "INSERT INTO " + into + " (" + string.Join(", ", written.Select(c => "[" + c.ColumnName + "]")) +
                ") VALUES (" + string.Join(", ", written.Select(c => "@" + c.ColumnName)) + ")";
            if (identity)
                insert += "; " + DMAdapters.Select(table, into, "([" + keys[0].ColumnName + "] = SCOPE_IDENTITY())");
            adapter.InsertCommand = DMAdapters.Command(connection, insert, written.Select(c => DMAdapters.P(c, "@" + c.ColumnName, DataRowVersion.Current)).ToArray());
            adapter.InsertCommand.UpdatedRowSource = identity ? UpdateRowSource.FirstReturnedRecord : UpdateRowSource.None;

            adapter.UpdateCommand = DMAdapters.Command(connection,
                "UPDATE " + into + " SET " + string.Join(", ", written.Select(c => "[" + c.ColumnName + "] = @" + c.ColumnName)) + " WHERE " + keyWhere,
                written.Select(c => DMAdapters.P(c, "@" + c.ColumnName, DataRowVersion.Current)).Concat(originals()).ToArray());
            adapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;

            adapter.DeleteCommand = DMAdapters.Command(connection, "DELETE FROM " + into + " WHERE " + keyWhere, originals());
            return adapter;
        }
    }
}
