/*
 * Wraps a caller-supplied SqlConnection and sets its connection string at construction, either
 * from configuration or from an explicit string. It tracks open state through the base class
 * flags, so repeated open() calls do no harm. One SqlTransaction at a time is begun on an opened
 * connection. Commands and adapters registered after that are bound either to it or to another
 * manager's connection and transaction, and are remembered so that commit, rollback or detaching
 * puts them back on this connection with no transaction. Row-writing helpers push DataRows through
 * a SqlDataAdapter and turn adapter and SQL errors into UserDbException, while static helpers test
 * connectivity and find child rows by relation-name conventions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Collections;
using System.Diagnostics;

using LanvaNex.Config;
using SWConfigDataSharedLib.Config;
using System.Runtime.CompilerServices;

namespace LanvaNex.Datamanager
{
    public class ConnectionManager : ConnectionManagerBase
    {
        internal static Int32 ExtendedCommandTimeout = 60;
        /// <summary>
        /// This is the same object the caller passed in by reference, so the caller's variable and
        /// this manager share one connection.
        /// </summary>
        private SqlConnection connection;
        /// <summary>
        /// Set by beginTransaction and set back to null by commit, rollback and close. Null means
        /// registered commands run without a transaction.
        /// </summary>
        private SqlTransaction transaction;
        /// <summary>
        /// Every command touched by registerTransactionConnection, kept so that
        /// resetChangedCommands and setTransactionTimeout can reach them later.
        /// </summary>
        private ArrayList changedCommnads;

        public SqlConnection Connection
        {
            get
            {
                return connection;
            }
        }

        public SqlTransaction Transaction
        {
            get
            {
                return transaction;
            }
        }

        /// <summary>
        /// When set, registerTransactionConnection binds commands to this other manager's
        /// connection and transaction instead of this manager's own.
        /// </summary>
        ConnectionManager externTransactionConnection = null;

        public ConnectionManager(ref SqlConnection connection)
        {
            this.connection = connection;
            // Assigning ConnectionString requires a closed connection, because SqlConnection
            // throws if it is already open.
            this.connection.ConnectionString = DBConfig.getDBConnectionString();

            changedCommnads = new ArrayList();

            // Server info messages, such as low-severity messages and PRINT output, are forwarded
            // to Trace.
            this.connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);
        }

        public ConnectionManager(ref SqlConnection connection, SDBConnection.ConnectionType type)
        {
            this.connection = connection;

            // Only these two types are mapped; any other value leaves the connection's existing
            // connection string in place.
            switch(type)
            {
                case SDBConnection.ConnectionType.DefaultConnection: this.connection.ConnectionString = DBConfig.getDBConnectionString();
                    break;
                case SDBConnection.ConnectionType.ReportConnection: this.connection.ConnectionString = DBConfig.getReportDBConnectionString();
                    break;
            }

            changedCommnads = new ArrayList();

            this.connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);
        }

        public ConnectionManager(ref SqlConnection connection, string connectionString)
        {
            this.connection = connection;
            this.connection.ConnectionString = connectionString;

            changedCommnads = new ArrayList();

            this.connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);
        }

        private void connection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            Trace.Write("Connection info: " + e.Message);
        }

        /// <summary>
        /// Detaches each registered command from any transaction and points it back at this
        /// manager's own connection, undoing what registerTransactionConnection did for an outer
        /// manager.
        /// </summary>
        void resetChangedCommands()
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

        public void registerOuterTransactionConnection(ConnectionManager externManager)
        {
            // Resetting first returns commands registered for a previous outer manager to this
            // connection. Only commands registered after this call use the new manager.
            removeOuterTranactionConnection();
            externTransactionConnection = externManager;
        }

        /// <summary>
        /// Each of the four adapter commands goes through the SqlCommand overload, which skips null
        /// ones.
        /// </summary>
        public void registerTransactionConnection(SqlDataAdapter da)
        {
            registerTransactionConnection(da.SelectCommand);
            registerTransactionConnection(da.InsertCommand);
            registerTransactionConnection(da.DeleteCommand);
            registerTransactionConnection(da.UpdateCommand);
        }

        public void registerTransactionConnection(SqlCommand cmd)
        {
            if(cmd != null)
            {
                // With an outer manager, both the connection and the transaction are replaced, so
                // the command joins that manager's transaction.
                if (externTransactionConnection != null)
                {
                    cmd.Connection = externTransactionConnection.Connection;
                    cmd.Transaction = externTransactionConnection.Transaction;
                }
                else
                {
                    // Only the transaction is set here, so the command must already use this
                    // connection (see SetConnection). Before beginTransaction this is null, and
                    // the command then runs outside any transaction.
                    cmd.Transaction = Transaction;
                }
                changedCommnads.Add(cmd);
            }
        }

        /// <summary>
        /// v is applied as CommandTimeout, in seconds, to each command in changedCommnads.
        /// </summary>
        public void setTransactionTimeout(int v)
        {
            foreach (SqlCommand cmd in changedCommnads)
                setCommandTimeout(cmd, v);
        }

        public void setCommandTimeout(SqlDataAdapter da, int v)
        {
            setCommandTimeout(da.SelectCommand, v);
            setCommandTimeout(da.InsertCommand, v);
            setCommandTimeout(da.DeleteCommand, v);
            setCommandTimeout(da.UpdateCommand, v);
        }

        public void setCommandTimeout(SqlCommand cmd, int v)
        {
            if (cmd != null) cmd.CommandTimeout = v;
        }

        public override void open()
        {
            // The flag keeps a second open() from calling SqlConnection.Open on a connection that
            // is already open, which would throw.
            if (!connectionOpened)
            {
                connection.Open();
                // A failing SET ARITHABORT ON is swallowed, so the connection stays open and
                // usable.
                try
                {
                    // SQL -8625 Kein Datensatz gefunden
                    // Transaction aborted when the ANSI_WARNINGS is set to OFF
                    SqlCommand cmd = new SqlCommand("SET ARITHABORT ON", connection); 
                    cmd.ExecuteNonQuery();
                }
                catch {};
            }
            connectionIdle = false;
            connectionOpened = true; 
        }

        public override void close()
        {
            if (connectionOpened)
            {
                // Closing drops the transaction reference. SqlConnection rolls back a transaction
                // that is still pending when the connection closes.
                connection.Close();
                connectionIdle = false;
                connectionOpened = false;
                transaction = null;
            }
        }
        public void setIsolationLevel(IsolationLevel level)
        {
            if (connectionOpened)
            {
                SqlCommand cmd;
                // Only ReadUncommitted maps to READ UNCOMMITTED; every other level, Serializable
                // for example, is sent as READ COMMITTED.
                if(level == IsolationLevel.ReadUncommitted)
                    cmd = new SqlCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED", connection);
                else
                    cmd = new SqlCommand("SET TRANSACTION ISOLATION LEVEL READ COMMITTED", connection);
                cmd.ExecuteNonQuery();
            }
            else
                throw new SWConfigDataSharedLib.Exceptions.SBaseException("Cannot open transaction on closed connection.");
        }
        /// <summary>
        /// Requires open() first. Commands pick up the transaction only if they are registered
        /// after this call.
        /// </summary>
        public void beginTransaction()
        {
            if (connectionOpened)
            {
                transaction = connection.BeginTransaction();
            }
            else
                throw new SWConfigDataSharedLib.Exceptions.SBaseException("Cannot open transaction on closed connection.");
        }

        public void beginTransaction(string name, IsolationLevel level)
        {
            if (connectionOpened)
            {
                // name labels the transaction so that rollbackTransaction(name) can address it.
                transaction = connection.BeginTransaction(level, name);
            }
            else
                throw new SWConfigDataSharedLib.Exceptions.SBaseException("Cannot open transaction on closed connection.");
        }
        public void commitTransaction()
        {
            if(transaction != null)
            {
                transaction.Commit();
                // After commit, the registered commands are put back on this connection without a
                // transaction, so later executions no longer reference the finished one.
                resetChangedCommands();
                transaction = null;
            }
        }

        public void rollbackTransaction()
        {
            if(transaction != null)
            {
                transaction.Rollback();
                resetChangedCommands();
                transaction = null;
            }
        }

        public void rollbackTransaction(string name)
        {
            if (transaction != null)
            {
                transaction.Rollback(name);
                resetChangedCommands();
                transaction = null;
            }  
        }

        internal void updateSingleRow(SqlDataAdapter da, DataRow modifiedRow)
        {
            // An Unchanged row gives Update nothing to write, and a Detached row belongs to no
            // table. Both are rejected as user errors before any database work.
            if (modifiedRow.RowState == DataRowState.Unchanged)
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.writeAbortedNoChange, "The entry has not been changed. Unchanged data will not be written to database");
            else if (modifiedRow.RowState == DataRowState.Detached)
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.writeDbTableItemError, "Critical Error: trying to update unbound DataRow.");
            // A one-element array makes the adapter write only this row rather than every change
            // in its table.
            DataRow[] rows = new DataRow[1];
            rows[0] = modifiedRow;
            try
            {
                open();
                da.Update(rows);
            }
            catch (DBConcurrencyException)
            {
                // The adapter raises DBConcurrencyException when an update or delete affects no
                // rows; this reports it as a change made by someone else.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.writeDbConcurrency, "Data was changed by third party. Update data from server before writing changes.");
            }
            catch (SqlException err)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.writeDbTableItemError, err.Message);
            }
            finally
            {
                // close() runs even if the connection was already open before this call, so
                // afterwards the connection is closed and any transaction reference is dropped.
                close();
            }   
        }
		
		/// <summary>
		/// Uses the same error mapping as the single-row overload but skips the state checks. The
		/// adapter writes the changed rows in the array and passes over unchanged ones.
		/// </summary>
		internal void updateSingleRow(SqlDataAdapter da, DataRow[] modifiedRows)
        {
           
            try
            {
                open();
                da.Update(modifiedRows);
            }
            catch (DBConcurrencyException)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.writeDbConcurrency, "Data was changed by third party. Update data from server before writing changes.");
            }
            catch (SqlException err)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.writeDbTableItemError, err.Message);
            }
            finally
            {
                close();
            }   
        }

        /// <summary>
        /// Unlike updateSingleRow, this neither opens nor closes the connection, so the caller must
        /// already have it open and any transaction begun.
        /// </summary>
        private void updateForDeleteForOpenConnection(SqlDataAdapter da, DataTable dt, DataRowState states)
        {
            // GetChanges returns a copy holding only rows in the given states, or null when there
            // are none; in that case nothing is written.
            DataTable changedTable = dt.GetChanges(states);
            if(changedTable != null)
            {
                // The copy takes the source table's name, so the adapter looks up its table
                // mapping under the original name.
                changedTable.TableName = dt.TableName;
                da.Update(changedTable);
                // The written rows are removed from dt itself, as the copy's rows do not belong
                // to it; DataViewRowState has the same values for Added, Deleted and Modified.
                foreach (DataRow row in dt.Select("", "", (DataViewRowState)states))
                    dt.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Updates only the Deleted rows. Commit changes is pending.
        /// Internal wrapper to manage the open close connection.
        /// Helper method, should never called directly.
        /// </summary>
        internal void updateHelperForDelete(SqlDataAdapter da, DataTable dt)
        {
            // Writing deletions separately from the insert/modify pass lets the caller choose
            // which of the two runs first on one open connection.
            updateForDeleteForOpenConnection(da, dt, DataRowState.Deleted);
        }

        /// <summary>
        /// Updates only the Inserted/Modified rows. Commit changes is pending.
        /// Internal wrapper to manage the open close connection.
        /// Helper method, should never called directly.
        /// </summary>
        internal void updateHelperForNoDelete(SqlDataAdapter da, DataTable dt)
        {
           // Added and Modified are flags, so OR-ing them selects both kinds of row in a single
           // GetChanges call.
           updateForDeleteForOpenConnection(da, dt, DataRowState.Added | DataRowState.Modified);
        }

        /// <summary>
        /// Remove the deleted rows out of DataSet
        /// </summary>
        internal void RemoveDeletedRows(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                RemoveDeletedRows(dt);
            }
        }
        internal void RemoveDeletedRows(DataTable table)
        {
            // Select returns an array snapshot, so rows can be removed from the collection during
            // the loop. Remove drops a deleted row outright without writing anything to the
            // database.
            foreach (DataRow row in table.Select("", "", DataViewRowState.Deleted))
            {
                table.Rows.Remove(row);
            }
        }

        /// <summary>
        /// sets global connection to all dataadapter.
        /// Required if the dataadapter would be manually tweaked.
        /// </summary>
        internal void SetConnection(SqlDataAdapter da)
        {
            // Null adapter commands are skipped because the SqlCommand overload would dereference
            // them.
            if (da.SelectCommand != null)
                SetConnection(da.SelectCommand);
            if (da.InsertCommand != null)
                SetConnection(da.InsertCommand);
            if (da.UpdateCommand != null)
                SetConnection(da.UpdateCommand);
            if (da.DeleteCommand != null)
                SetConnection(da.DeleteCommand);
        }

        internal void SetConnection(SqlCommand cmd)
        {
            cmd.Connection = Connection;
        }

        /// <summary>Tests the configuration database's connection (see the overload with a type).</summary>
        public static bool TestConnection(out String message, out Boolean TimeOutOccured)
        {
            return TestConnection(out message, out TimeOutOccured, SDBConnection.ConnectionType.DefaultConnection);
        }

        /// <summary>
        /// Opens and immediately closes a fresh connection, choosing the connection string the same
        /// way as the constructor. message is "OK" on success. Any SqlException sets TimeOutOccured
        /// to true, whatever its cause; other exceptions only fill message.
        /// </summary>
        public static bool TestConnection(out String message, out Boolean TimeOutOccured, SDBConnection.ConnectionType type)
        {

            TimeOutOccured = false;
            try
            {
                SqlConnection connection = new SqlConnection();
                switch (type)
                {
                    case SDBConnection.ConnectionType.DefaultConnection: connection.ConnectionString = DBConfig.getDBConnectionString();
                        break;
                    case SDBConnection.ConnectionType.ReportConnection: connection.ConnectionString = DBConfig.getReportDBConnectionString();
                        break;
                }
                connection.Open();
                connection.Close();

                message = "OK";
                return true;
            }
            catch (SqlException e)
            {
                message = e.Message;
                TimeOutOccured = true;
            }
            catch (Exception e)
            {
                message = e.Message;
            }

            return false;

        }

        public static DataRow[] GetChildRows(DataRow row, DataTable SubTable)
        {
            DataTable table = row.Table;
            
            // Name of the Relation 
            // Case 1: Name of Table and SubTable
            string relationName = table.TableName + SubTable.TableName;
            DataRelation dr = null;
            // The DataRelationCollection indexer returns null for an unknown name, which lets the
            // next naming convention be tried.
            dr = table.ChildRelations[relationName];

            if (dr == null)
            {
                // Case 2: since 3.5.4000.0-2.0 -> PREFIX(FK_): FK_Gruppe_Mitarbeiter
                relationName = "FK_" + table.TableName + "_" + SubTable.TableName;
                dr = table.ChildRelations[relationName];
            }

            if (dr == null)
            {
                relationName = table.TableName + "_" + SubTable.TableName;
                dr = table.ChildRelations[relationName];
            }

            // If none of the three names exists, the lookup fails with an argument exception
            // naming both tables.
            if(dr == null)
                throw new SWConfigDataSharedLib.Exceptions.SArgumentException(
                    String.Format("Cannont find Relation for Table: {0} SubTable:{1}", table.TableName, SubTable.TableName));

            // The result lists deleted children found through the parent's original values first,
            // then deleted children found through its current values, then all non-deleted current
            // children.
            ArrayList ChildRows = new ArrayList();

            DataRow[] originalChildRows = row.GetChildRows(dr, DataRowVersion.Original); //gets child rows based on parent's Original version of data
            foreach (DataRow cr in originalChildRows)
            {
                if (cr.RowState == DataRowState.Deleted) ChildRows.Add(cr);
            }

            DataRow[] currentChildRows = row.GetChildRows(dr, DataRowVersion.Current); //gets child rows based on parent's Current version of data

            for (int r = 0; r < currentChildRows.Length; r++)
            {
                if (currentChildRows[r].RowState == DataRowState.Deleted) ChildRows.Add(currentChildRows[r]);
            }

            for (int r = 0; r < currentChildRows.Length; r++)
            {
                if (!(currentChildRows[r].RowState == DataRowState.Deleted)) ChildRows.Add(currentChildRows[r]);
            }

            // Copies the ArrayList into a typed array, keeping the same order.
            DataRow[] rows = new DataRow[ChildRows.Count];
            int j = 0;
            foreach (DataRow x in ChildRows) rows[j++] = x; 

            return rows;
        }
    }
}


namespace LanvaNex.Datamanager
{
    /// <summary>
    /// connectionOpened records that open() has run without a later close(). Derived classes
    /// maintain both flags.
    /// </summary>
    public abstract class ConnectionManagerBase
    {
        protected Boolean connectionOpened;
        protected Boolean connectionIdle;

        public abstract void open();
        public abstract void close();
    }
}
