/*
 * Wraps one SqlConnection with open/close bookkeeping and an optional local SqlTransaction, and
 * points SqlCommand and SqlDataAdapter commands at that transaction or at one borrowed from
 * another ConnectionManager. Each command passed to registerTransactionConnection is remembered,
 * so commit, rollback and removing the outer manager can detach those commands and point them back
 * at this instance's own connection. The usual order is open, beginTransaction, register commands,
 * run updates, then commit or roll back. Registration reads the transaction at call time, so it
 * must come after beginTransaction. The update helpers call open and close around a single
 * DataAdapter.Update and turn database errors into UserDbException.
 */
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using SWConfigDataSharedLib.Defaults;
using SWConfigDataSharedLib.Exceptions;

#pragma warning disable 1591

namespace ZenmeDor.DataManager
{
    public class ConnectionManager : ConnectionManagerBase
    {
        #region Members

        /// <summary>
        /// The caller's SqlConnection object itself is kept, and both constructors overwrite its
        /// ConnectionString.
        /// </summary>
        private SqlConnection connection;
        /// <summary>
        /// Shared by all instances and read only by the one-argument constructor, so changing it
        /// later does not affect managers already built.
        /// </summary>
        private static string connectionString;
        /// <summary>
        /// Null whenever no local transaction is active: beginTransaction sets it, and
        /// commitTransaction, rollbackTransaction and close clear it.
        /// </summary>
        private SqlTransaction transaction;
        /// <summary>
        /// When set, commands registered from then on use this manager's Connection and Transaction
        /// instead of this instance's own.
        /// </summary>
        private ConnectionManager externTransactionConnection;
        /// <summary>
        /// Holds every non-null command passed to registerTransactionConnection and is never
        /// cleared, so a command registered twice appears twice and is simply reset twice.
        /// </summary>
        private ArrayList changedCommnads;
        #endregion
        #region Accessors

        /// <summary>
        /// Write-only; set it before using the one-argument constructor, because the value is
        /// copied into the connection only at construction.
        /// </summary>
        public static string ConnectionString
        {
            set { connectionString = value; }
        }

        public SqlConnection Connection
        {
            get { return connection; }
        }

        public SqlTransaction Transaction
        {
            get { return transaction; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Copies the static connection string at this moment; if it was never assigned, the
        /// connection receives null.
        /// </summary>
        public ConnectionManager(ref SqlConnection connection)
        {
            this.connection = connection;
            this.connection.ConnectionString = connectionString;
            changedCommnads = new ArrayList();
        }

        /// <summary>
        /// The parameter hides the static field, so this overload uses the argument and ignores the
        /// static value.
        /// </summary>
        public ConnectionManager(ref SqlConnection connection, string connectionString)
        {
            this.connection = connection;
            this.connection.ConnectionString = connectionString;
            changedCommnads = new ArrayList();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Detaches every remembered command from whatever transaction it holds and points it back
        /// at this instance's connection; the list itself is kept.
        /// </summary>
        private void resetChangedCommands()
        {
            foreach (SqlCommand cmd in changedCommnads)
            {
                cmd.Transaction = null;
                cmd.Connection = connection;
            }
        }

        public void removeOuterTranactionConnection()
        {
            resetChangedCommands();
            externTransactionConnection = null;
        }

        /// <summary>
        /// Resets first so that commands bound to a previous outer manager do not stay on it.
        /// Commands registered before this call are not moved to the new manager; only later
        /// registrations use it.
        /// </summary>
        public void registerOuterTransactionConnection(ConnectionManager externManager)
        {
            removeOuterTranactionConnection();
            externTransactionConnection = externManager;
        }

        /// <summary>
        /// Null commands of the adapter are skipped by the single-command overload.
        /// </summary>
        public void registerTransactionConnection(SqlDataAdapter da)
        {
            registerTransactionConnection(da.SelectCommand);
            registerTransactionConnection(da.InsertCommand);
            registerTransactionConnection(da.DeleteCommand);
            registerTransactionConnection(da.UpdateCommand);
        }

        /// <summary>
        /// With an outer manager, both Connection and Transaction are taken from it as they are
        /// now. Without one, only Transaction is set, so cmd must already use this instance's
        /// connection.
        /// </summary>
        public void registerTransactionConnection(SqlCommand cmd)
        {
            if (cmd != null)
            {
                if (externTransactionConnection != null)
                {
                    cmd.Connection = externTransactionConnection.Connection;
                    cmd.Transaction = externTransactionConnection.Transaction;
                }
                else
                {
                    cmd.Transaction = Transaction;
                }
                changedCommnads.Add(cmd);
            }
        }

        /// <summary>
        /// Affects only registered commands, not every command that uses the connection.
        /// </summary>
        public void setTransactionTimeout(int v)
        {
            foreach (SqlCommand cmd in changedCommnads)
            {
                setCommandTimeout(cmd, v);
            }
        }

        /// <summary>
        /// All four commands must be non-null, because the single-command overload dereferences cmd
        /// without a check.
        /// </summary>
        public void setCommandTimeout(SqlDataAdapter da, int v)
        {
            setCommandTimeout(da.SelectCommand, v);
            setCommandTimeout(da.InsertCommand, v);
            setCommandTimeout(da.DeleteCommand, v);
            setCommandTimeout(da.UpdateCommand, v);
        }

        public void setCommandTimeout(SqlCommand cmd, int v)
        {
            // CommandTimeout is in seconds; 0 means no limit.
            cmd.CommandTimeout = v;
        }

        /// <summary>
        /// Idempotent: the connection is opened only on the first call, and later calls only
        /// refresh the flags.
        /// </summary>
        public override void open()
        {
            if (!connectionOpened)
            {
                connection.Open();
            }

            connectionIdle = false;
            connectionOpened = true;
        }

        /// <summary>
        /// The connection is closed only when connectionOpened is true, so calling close without
        /// open does nothing.
        /// </summary>
        public override void close()
        {
            if (connectionOpened)
            {
                connection.Close();
                connectionIdle = false;
                connectionOpened = false;
                // Only the reference is dropped, so later commitTransaction or rollbackTransaction
                // calls see null and do nothing.
                transaction = null;
            }
        }

        public void beginTransaction()
        {
            // Only valid after open(); otherwise SBaseException is thrown and no transaction is
            // started.
            if (connectionOpened)
            {
                transaction = connection.BeginTransaction();
            }
            else
            {
                throw new SBaseException("Cannot open transaction on closed connection.");
            }
        }

        /// <summary>
        /// Commit transaction changes
        /// </summary>
        public void commitTransaction()
        {
            // A no-op when no transaction is active.
            if (transaction != null)
            {
                transaction.Commit();
                // Commands are reset after Commit so that none of them keeps a reference to the
                // finished transaction.
                resetChangedCommands();
                transaction = null;
            }
        }

        /// <summary>
        /// Rollback transaction changes
        /// </summary>
        public void rollbackTransaction()
        {
            if (transaction != null)
            {
                transaction.Rollback();
                resetChangedCommands();
                transaction = null;
            }
        }

        /// <summary>
        /// Updates single a row in a table to a data base
        /// </summary>
        /// <param name="da">the already prepared data adapter</param>
        /// <param name="modifiedRow">the row to fill</param>
        internal void updateSingleRow(SqlDataAdapter da, DataRow modifiedRow)
        {
            // Unchanged rows are reported as a warning and Detached rows as an error; Added,
            // Modified and Deleted rows go on to Update.
            if (modifiedRow.RowState == DataRowState.Unchanged)
            {
                throw new UserDbException(UserDbException.Err.Warning, "The entry has not been changed. Unchanged data will not be written to database");
            }

            if (modifiedRow.RowState == DataRowState.Detached)
            {
                throw new UserDbException(UserDbException.Err.SccpApiError, "Critical Error: trying to update unbound DataRow.");
            }

            // Wrapped in a one-element array to use the Update(DataRow[]) overload.
            DataRow[] updatedRows = new DataRow[1];
            updatedRows[0] = modifiedRow;
            try
            {
                // Because close() in finally closes the connection whenever connectionOpened is
                // true, it also closes a connection the caller had opened before and drops its
                // transaction reference.
                open();
                da.Update(updatedRows);
            }
            catch (DBConcurrencyException)
            {
                throw new UserDbException(UserDbException.Err.DBConcurrency,
                    "Data was changed by third party. Update data from server before writing changes.");
            }
            catch (SqlException sqlEx)
            {
                // Only the SqlException message is kept; other exception types propagate unchanged
                // and still pass through the finally.
                throw new UserDbException(UserDbException.Err.SccpApiError, sqlEx.Message);
            }
            finally
            {
                close();
            }
        }

        /// <summary>
        /// Updates single or multi rows in a table to a data base
        /// </summary>
        internal void updateSingleRow(SqlDataAdapter da, DataRow[] modifiedRows)
        {
            try
            {
                open();
                // Unlike the single-row overload, RowState is not checked here; Update skips
                // unchanged rows.
                da.Update(modifiedRows);
            }
            catch (DBConcurrencyException)
            {
                throw new UserDbException(UserDbException.Err.DBConcurrency,
                    "Data was changed by third party. Update data from server before writing changes.");
            }
            catch (SqlException sqlEx)
            {
                throw new UserDbException(UserDbException.Err.SccpApiError, sqlEx.Message);
            }
            finally
            {
                close();
            }
        }

        /// <summary>
        /// Sends a copy of the rows matching states to the adapter and then removes the originals
        /// from dt. It does not call open() or close().
        /// </summary>
        private void updateForDeleteForOpenConnection(SqlDataAdapter da, DataTable dt, DataRowState states)
        {
            // GetChanges returns null when no row matches, and then nothing is written or removed.
            DataTable delTable = dt.GetChanges(states);

            if (delTable != null)
            {
                ArrayList srcRows = new ArrayList();
                foreach (DataRow row in dt.Rows)
                {
                    // The same bit test picks the source rows that GetChanges copied; for example,
                    // a Modified row under the mask Added|Modified gives a non-zero result.
                    if ((row.RowState & states) != 0)
                    {
                        srcRows.Add(row);
                    }
                }
                // The copy takes the source table's name so that the adapter's table mapping
                // resolves as it would for dt.
                delTable.TableName = dt.TableName;
                // Update works on the copy, so values the database writes back land in delTable,
                // not in dt.
                da.Update(delTable);

                // Runs only after Update succeeded; if Update throws, dt keeps all its rows.
                foreach (DataRow row in srcRows)
                {
                    dt.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Writes the deleted rows of a table to a data base and removes them from the table.
        /// </summary>
        internal void updateHelperForDelete(SqlDataAdapter da, DataTable dt)
        {
            updateForDeleteForOpenConnection(da, dt, DataRowState.Deleted);
        }

        /// <summary>
        /// Writes the added and modified rows of a table to a data base and removes them from the table.
        /// </summary>
        internal void updateHelperForNoDelete(SqlDataAdapter da, DataTable dt)
        {
            updateForDeleteForOpenConnection(da, dt, DataRowState.Added | DataRowState.Modified);
        }

        /// <summary>
        ///	Removes rows from the tables, which are previously marked for deleting
        /// </summary>
        /// <param name="ds"></param>
        internal void RemoveDeletedRows(DataSet ds)
        {
            // Applies the removal to every table of the set.
            foreach (DataTable table in ds.Tables)
                RemoveDeletedRows(table);
        }

        /// <summary>
        /// Removes rows from the table, which are previously marked for deleting
        /// </summary>
        /// <param name="table"></param>
        internal void RemoveDeletedRows(DataTable table)
        {
            // Select returns a separate array of the deleted rows, so the collection can be
            // changed while that array is walked.
            DataRow[] rowsToDelete = table.Select("", "", DataViewRowState.Deleted);
            foreach (DataRow row in rowsToDelete)
            {
                table.Rows.Remove(row);
            }
        }
        #endregion
    }
}
