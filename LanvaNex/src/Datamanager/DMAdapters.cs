using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Builds the designer components of the data managers whose designer parts are written
    /// here: the adapters over a typed DataSet table and the stored procedure commands, all on
    /// the data manager's one connection. A table's select lists the typed table's columns;
    /// insert, update and delete take the columns as parameters and the primary key as the
    /// original-value parameter (no key: select only). Values always go as parameters.
    /// </summary>
    internal static class DMAdapters
    {
        /// <summary>The typed table's columns that the database holds (no expression columns).</summary>
        internal static IEnumerable<DataColumn> StoredColumns(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Where(c => string.IsNullOrEmpty(c.Expression));
        }

        /// <summary>"SELECT c1, c2 FROM from [WHERE where]" over the typed table's columns.</summary>
        internal static string Select(DataTable table, string from, string where)
        {
            string text = "SELECT " + string.Join(", ", StoredColumns(table).Select(c => "[" + c.ColumnName + "]")) + " FROM " + from;
            return string.IsNullOrEmpty(where) ? text : text + " WHERE " + where;
        }

        /// <summary>The SqlDbType of a typed column.</summary>
        internal static SqlDbType DbType(Type type)
        {
            if (type == typeof(int)) return SqlDbType.Int;
            if (type == typeof(long)) return SqlDbType.BigInt;
            if (type == typeof(short)) return SqlDbType.SmallInt;
            if (type == typeof(byte)) return SqlDbType.TinyInt;
            if (type == typeof(bool)) return SqlDbType.Bit;
            if (type == typeof(DateTime)) return SqlDbType.DateTime;
            if (type == typeof(decimal)) return SqlDbType.Decimal;
            if (type == typeof(double)) return SqlDbType.Float;
            if (type == typeof(float)) return SqlDbType.Real;
            if (type == typeof(Guid)) return SqlDbType.UniqueIdentifier;
            if (type == typeof(byte[])) return SqlDbType.VarBinary;
            if (type == typeof(TimeSpan)) return SqlDbType.Time;
            if (type == typeof(string)) return SqlDbType.NVarChar;
            return SqlDbType.Variant;
        }

        /// <summary>A parameter (value set by the caller).</summary>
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
        /// An adapter that fills the typed table (Fill(ds) goes to the table by its mapping) with
        /// the columns of table read FROM from (WHERE where, with the parameters). With a key
        /// (its columns, comma-separated) it also writes the table named from: insert, and the
        /// update and delete by the original key values. A null key gives a read-only adapter.
        /// </summary>
        internal static SqlDataAdapter Table(SqlConnection connection, DataTable table, string from, string key, string where, params SqlParameter[] parameters)
        {
            SqlDataAdapter adapter = new SqlDataAdapter(Command(connection, Select(table, from, where), parameters));
            adapter.TableMappings.Add(new DataTableMapping("Table", table.TableName));
            if (key != null)
                AddWriteCommands(adapter, connection, table, from, key.Split(',').Select(k => table.Columns[k.Trim()]).ToArray());
            return adapter;
        }

        /// <summary>
        /// A copy of the adapter's select restricted to rows whose column is one of the values
        /// (each value a parameter); null when there are no values.
        /// </summary>
        internal static SqlDataAdapter WhereIn(SqlDataAdapter template, string column, IEnumerable<int> values)
        {
            List<int> list = values.Distinct().ToList();
            if (list.Count == 0)
                return null;
            SqlDataAdapter adapter = LanvaNex.Factories.SQLFactory.cloneDataAdapaterSelectCommandOnly(template);
            SqlCommand select = adapter.SelectCommand;
            select.CommandText += (select.CommandText.ToUpper().Contains(" WHERE ") ? " AND " : " WHERE ") +
                "(" + column + " IN (" + string.Join(", ", list.Select((v, i) => "@In" + i)) + "))";
            for (int i = 0; i < list.Count; i++)
                select.Parameters.Add(new SqlParameter("@In" + i, SqlDbType.Int) { Value = list[i] });
            return adapter;
        }

        /// <summary>An adapter filling the DataSet's table of this name (Fill(ds)) from a stored procedure.</summary>
        internal static SqlDataAdapter ProcedureAdapter(SqlConnection connection, string tableName, string procedure, params SqlParameter[] parameters)
        {
            SqlDataAdapter adapter = new SqlDataAdapter(Procedure(connection, procedure, parameters));
            adapter.TableMappings.Add(new DataTableMapping("Table", tableName));
            return adapter;
        }

        /// <summary>
        /// The insert (all written columns; an identity key is read back into the row), the update
        /// (all written columns) and the delete, both keyed by the original key values.
        /// </summary>
        internal static void AddWriteCommands(SqlDataAdapter adapter, SqlConnection connection, DataTable table, string into, DataColumn[] key)
        {
            if (key.Contains(null))
                throw new ArgumentException("key column missing in " + table.TableName);
            List<DataColumn> written = StoredColumns(table).Where(c => !c.AutoIncrement && !c.ReadOnly).ToList();
            if (written.Count == 0)
                return;

            string insert = "INSERT INTO " + into + " (" + string.Join(", ", written.Select(c => "[" + c.ColumnName + "]")) +
                ") VALUES (" + string.Join(", ", written.Select(c => "@" + c.ColumnName)) + ")";
            if (key.Length == 1 && key[0].AutoIncrement)
                insert += "; " + Select(table, into, "([" + key[0].ColumnName + "] = SCOPE_IDENTITY())");
            adapter.InsertCommand = Command(connection, insert, written.Select(c => P(c, "@" + c.ColumnName, DataRowVersion.Current)).ToArray());
            adapter.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;

            string keyWhere = string.Join(" AND ", key.Select(c => "([" + c.ColumnName + "] = @Original_" + c.ColumnName + ")"));
            List<SqlParameter> update = written.Select(c => P(c, "@" + c.ColumnName, DataRowVersion.Current)).ToList();
            update.AddRange(key.Select(c => P(c, "@Original_" + c.ColumnName, DataRowVersion.Original)));
            adapter.UpdateCommand = Command(connection,
                "UPDATE " + into + " SET " + string.Join(", ", written.Select(c => "[" + c.ColumnName + "] = @" + c.ColumnName)) + " WHERE " + keyWhere,
                update.ToArray());
            adapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;
            adapter.DeleteCommand = Command(connection, "DELETE FROM " + into + " WHERE " + keyWhere,
                key.Select(c => P(c, "@Original_" + c.ColumnName, DataRowVersion.Original)).ToArray());
        }
            /// <summary>Fills the DataSet's tables through the adapters (by their mappings) on the manager's connection.</summary>
        internal static void Fill(ConnectionManager connectionManager, DataSet ds, params SqlDataAdapter[] adapters)
        {
            Run(connectionManager, UserDbException.Err.GENERAL_DB_READ_ERROR, () =>
            {
                foreach (SqlDataAdapter adapter in adapters)
                    adapter.Fill(ds);
            });
        }

        /// <summary>The first column of the first row the command returns (null for none or DBNull).</summary>
        internal static object Scalar(ConnectionManager connectionManager, SqlCommand command)
        {
            object result = null;
            Run(connectionManager, UserDbException.Err.GENERAL_DB_READ_ERROR, () => result = command.ExecuteScalar());
            return result == DBNull.Value ? null : result;
        }

        /// <summary>Runs the command; returns the rows it affected.</summary>
        internal static int Execute(ConnectionManager connectionManager, SqlCommand command)
        {
            int result = 0;
            Run(connectionManager, UserDbException.Err.GENERAL_DB_UPDATE_ERROR, () => result = command.ExecuteNonQuery());
            return result;
        }

        /// <summary>Reads every row the command returns into a list.</summary>
        internal static List<T> Read<T>(ConnectionManager connectionManager, SqlCommand command, Func<IDataRecord, T> item)
        {
            List<T> result = new List<T>();
            Run(connectionManager, UserDbException.Err.GENERAL_DB_READ_ERROR, () =>
            {
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(item(reader));
            });
            return result;
        }

        /// <summary>
        /// Writes the DataSet's changes through the adapters in one transaction: the deletes
        /// first, children before parents (the adapters are given parents first), then the
        /// inserts and updates, parents before children. Returns the rows written.
        /// </summary>
        internal static int Update(ConnectionManager connectionManager, DataSet ds, params SqlDataAdapter[] parentsFirst)
        {
            int count = 0;
            try
            {
                connectionManager.open();
                connectionManager.beginTransaction();
                foreach (SqlDataAdapter adapter in parentsFirst)
                    connectionManager.registerTransactionConnection(adapter);
                DataSet deletes = ds.GetChanges(DataRowState.Deleted);
                if (deletes != null)
                {
                    foreach (SqlDataAdapter adapter in parentsFirst.Reverse())
                        count += adapter.Update(deletes);
                    connectionManager.RemoveDeletedRows(ds);
                }
                foreach (SqlDataAdapter adapter in parentsFirst)
                    count += adapter.Update(ds);
                connectionManager.commitTransaction();
                return count;
            }
            catch (DBConcurrencyException e)
            {
                connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e.Message, e);
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(UserDbException.Err.GENERAL_DB_UPDATE_ERROR, e.Message);
            }
            catch (SBaseException)
            {
                connectionManager.rollbackTransaction();
                throw;
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                connectionManager.close();
            }
        }

        /// <summary>Opens the connection, runs the action, closes; maps the errors as the data managers do.</summary>
        internal static void Run(ConnectionManager connectionManager, UserDbException.Err error, Action action)
        {
            try
            {
                connectionManager.open();
                action();
            }
            catch (SqlException e)
            {
                throw new UserDbException(error, e.Message);
            }
            catch (InvalidOperationException e)
            {
                throw new UserDbException(error, e.Message);
            }
            catch (SBaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                connectionManager.close();
            }
        }
    }
}
