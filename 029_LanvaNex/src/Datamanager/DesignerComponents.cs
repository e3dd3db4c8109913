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
    /// written here: commands and data adapters on the manager's one connection. A table adapter
    /// selects the typed table's columns FROM the table or view named (the callers and SQLFactory
    /// append WHERE and ORDER BY); its insert, update and delete take the columns as parameters
    /// and the key as the original-value parameter. Values always go as parameters.
    /// </summary>
    internal static class DesignerComponents
    {
        /// <summary>The typed table's columns that the database holds (expression columns left out).</summary>
        internal static IEnumerable<DataColumn> StoredColumns(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Where(c => string.IsNullOrEmpty(c.Expression));
        }

        /// <summary>"SELECT [c1], [c2], ... FROM from" over the typed table's columns, with " WHERE where" if given.</summary>
        internal static string SelectText(DataTable table, string from, string where)
        {
            string text = "SELECT " + string.Join(", ", StoredColumns(table).Select(c => "[" + c.ColumnName + "]")) + " FROM " + from;
            return string.IsNullOrEmpty(where) ? text : text + " WHERE " + where;
        }

        /// <summary>The SqlDbType of a typed column's data type.</summary>
        internal static SqlDbType DbType(Type type)
        {
            if (type == typeof(int)) return SqlDbType.Int;
            if (type == typeof(short)) return SqlDbType.SmallInt;
            if (type == typeof(byte)) return SqlDbType.TinyInt;
            if (type == typeof(long)) return SqlDbType.BigInt;
            if (type == typeof(bool)) return SqlDbType.Bit;
            if (type == typeof(DateTime)) return SqlDbType.DateTime;
            if (type == typeof(decimal)) return SqlDbType.Decimal;
            if (type == typeof(double)) return SqlDbType.Float;
            if (type == typeof(Guid)) return SqlDbType.UniqueIdentifier;
            if (type == typeof(byte[])) return SqlDbType.VarBinary;
            return SqlDbType.NVarChar;
        }

        /// <summary>A parameter whose value the caller sets.</summary>
        internal static SqlParameter P(string name, SqlDbType type)
        {
            return new SqlParameter(name, type);
        }

        /// <summary>A parameter bound to a column of the row being written.</summary>
        internal static SqlParameter P(DataColumn column, string name, DataRowVersion version)
        {
            return new SqlParameter(name, DbType(column.DataType), 0, ParameterDirection.Input, false, 0, 0, column.ColumnName, version, null);
        }

        /// <summary>A command of this text on the connection, with the parameters.</summary>
        internal static SqlCommand Command(SqlConnection connection, string text, params SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(text, connection);
            command.Parameters.AddRange(parameters);
            return command;
        }

        /// <summary>A stored procedure command on the connection, with the parameters.</summary>
        internal static SqlCommand Procedure(SqlConnection connection, string name, params SqlParameter[] parameters)
        {
            SqlCommand command = Command(connection, name, parameters);
            command.CommandType = CommandType.StoredProcedure;
            return command;
        }

        /// <summary>
        /// An adapter filling the typed table (also through Fill(DataSet), by its table mapping)
        /// with the table's columns read FROM from, WHERE where (with the parameters).
        /// </summary>
        internal static SqlDataAdapter Select(SqlConnection connection, DataTable table, string from, string where, params SqlParameter[] parameters)
        {
            SqlDataAdapter adapter = new SqlDataAdapter(Command(connection, SelectText(table, from, where), parameters));
            adapter.TableMappings.Add(new DataTableMapping("Table", table.TableName));
            return adapter;
        }

        /// <summary>An adapter of a free select (a value list, a view); Fill names the table.</summary>
        internal static SqlDataAdapter Select(SqlConnection connection, string text, params SqlParameter[] parameters)
        {
            return new SqlDataAdapter(Command(connection, text, parameters));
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
            List<DataColumn> written = StoredColumns(table).Where(c => !(identity && keys.Contains(c))).ToList();
            string keyWhere = string.Join(" AND ", keys.Select(c => "([" + c.ColumnName + "] = @Original_" + c.ColumnName + ")"));
            Func<SqlParameter[]> originals = () => keys.Select(c => P(c, "@Original_" + c.ColumnName, DataRowVersion.Original)).ToArray();

            string insert = "INSERT INTO " + into + " (" + string.Join(", ", written.Select(c => "[" + c.ColumnName + "]")) +
                ") VALUES (" + string.Join(", ", written.Select(c => "@" + c.ColumnName)) + ")";
            if (identity)
                insert += "; " + SelectText(table, into, "([" + keys[0].ColumnName + "] = SCOPE_IDENTITY())");
            adapter.InsertCommand = Command(connection, insert, written.Select(c => P(c, "@" + c.ColumnName, DataRowVersion.Current)).ToArray());
            adapter.InsertCommand.UpdatedRowSource = identity ? UpdateRowSource.FirstReturnedRecord : UpdateRowSource.None;

            adapter.UpdateCommand = Command(connection,
                "UPDATE " + into + " SET " + string.Join(", ", written.Select(c => "[" + c.ColumnName + "] = @" + c.ColumnName)) + " WHERE " + keyWhere,
                written.Select(c => P(c, "@" + c.ColumnName, DataRowVersion.Current)).Concat(originals()).ToArray());
            adapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;

            adapter.DeleteCommand = Command(connection, "DELETE FROM " + into + " WHERE " + keyWhere, originals());
            return adapter;
        }
    }
}
