/*
 * Reads and writes fax jobs, their attachments, their status rows, and several filtered queue and
 * mailbox views between SQL Server and a typed DataSetFaxServer. Most public methods open the
 * shared ConnectionManager, work through one of the preconfigured SqlDataAdapters or commands, and
 * close the connection in a finally block, so no call relies on a connection left open by another.
 * Job fills go through the private fillDataSet, which can also pull attachments through an adapter
 * derived from the job query. Job and attachment writes run in one transaction that sends
 * deletions first. Failures surface as the program's own UserDbException, SDBConcurrencyException
 * or SSystemException types rather than raw ADO.NET exceptions.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;


namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Summary description for DMFaxJob.
    /// </summary>
    public partial class DMFaxJob : System.ComponentModel.Component
    {
        /// <summary>
        /// Wraps sqlConnection1; every open, close and transaction call in this class goes through
        /// it, so all adapters share one connection and one transaction.
        /// </summary>
        protected ConnectionManager connectionManager;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
        private System.Data.SqlClient.SqlConnection sqlConnection1;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
        /// <summary>
        /// Base adapter for the FaxJobs table. It is used directly for whole-table writes and
        /// single-row updates, and as the template that SQLFactory derives filtered or ordered
        /// adapters from.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxJobs;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxAttachements;
        private System.Data.SqlClient.SqlCommand sqlCommandGetJobByID;
        /// <summary>
        /// Template for the attachment fill that follows a job fill; SQLFactory combines it with
        /// the job adapter on the JobID column.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxAttachementsForForeign;
        private System.Data.SqlClient.SqlCommand sqlCommand1;
        private System.Data.SqlClient.SqlCommand sqlCommand2;
        private System.Data.SqlClient.SqlCommand sqlCommand3;
        private System.Data.SqlClient.SqlCommand sqlCommand4;
        /// <summary>
        /// Adapter for FaxJobStatus rows, used both for the filtered read by job and for the
        /// transactional write-back.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxJobStatus;
        private System.Data.SqlClient.SqlCommand sqlCommand5;
        private System.Data.SqlClient.SqlCommand sqlCommand7;
        private System.Data.SqlClient.SqlCommand sqlCommand8;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
        /// <summary>
        /// Full queue view adapter, chosen when StatusMask falls outside the bits that select the
        /// ActiveOnly variant below.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxServerQueueView;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand;
        /// <summary>
        /// Admin queue view adapter; like the server queue it has an ActiveOnly twin, and the same
        /// mask test picks between them.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxAdminJobQueueView;
        private System.Data.SqlClient.SqlCommand sqlCommand6;
        private System.Data.SqlClient.SqlCommand sqlCommand9;
        private System.Data.SqlClient.SqlCommand sqlCommand10;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxClientInboxView;
        private System.Data.SqlClient.SqlCommand sqlCommand11;
        private System.Data.SqlClient.SqlCommand sqlCommand12;
        private System.Data.SqlClient.SqlCommand sqlCommand13;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxClientOutboxView;
        private System.Data.SqlClient.SqlCommand sqlCommand14;
        private System.Data.SqlClient.SqlCommand sqlCommand15;
        private System.Data.SqlClient.SqlCommand sqlCommand16;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxClientArchiveView;
        private System.Data.SqlClient.SqlCommand sqlCommand17;
        private System.Data.SqlClient.SqlCommand sqlCommand18;
        private System.Data.SqlClient.SqlCommand sqlCommand19;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxPrinterGatewayView;
        private System.Data.SqlClient.SqlCommand sqlCommand20;
        private System.Data.SqlClient.SqlCommand sqlCommand21;
        private System.Data.SqlClient.SqlCommand sqlCommand22;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand3;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
        /// <summary>
        /// Attachment adapter used for all attachment writes, both in the transactional
        /// updateDataSet and in updateSubtableDataRows.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxAttachmentsSP;
        /// <summary>
        /// Command run by unlockAllJobs; its ExecuteNonQuery row count is returned to the caller.
        /// </summary>
        private System.Data.SqlClient.SqlCommand sqlCommandUnlockAllFaxJobs;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxServerQueueViewActiveOnly;
        private System.Data.SqlClient.SqlCommand sqlCommand24;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxAdminJobQueueViewActiveOnly;
        private System.Data.SqlClient.SqlCommand sqlCommand25;

        #region nested Types
        /// <summary>
        /// Static, so one assignment changes which subtables selectSingleEntry loads for every
        /// instance; it starts with no embedded subtables.
        /// </summary>
        public static SubtableNames embeddedSubTables = SubtableNames.NoEmbeddedSubTables;
        #endregion

        private System.ComponentModel.IContainer components = null;

        #region constructors
        /// <summary>
        /// InitializeComponent must run first so that sqlConnection1 is assigned before its
        /// reference is handed to the ConnectionManager.
        /// </summary>
        public DMFaxJob()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref sqlConnection1);
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but the component is first added to the
        /// given container, which then owns its disposal.
        /// </summary>
        public DMFaxJob(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref sqlConnection1);

        }
        #endregion

        /// <summary>
        /// Shared fill path. It opens the connection, fills FaxJobs through the given adapter, and,
        /// when the FaxJobAttachements flag is set, fills FaxAttachments through an adapter
        /// SQLFactory derives from that same job adapter on JobID. Any failure, including SQL
        /// errors, is rethrown as UserDbException SELECT_FAILED carrying only the original message.
        /// The connection is closed in every case.
        /// </summary>
        private void fillDataSet(System.Data.SqlClient.SqlDataAdapter da, ref DataSetFaxServer ds, SubtableNames subtables) 
        {
            try 
            {
                connectionManager.open();
                da.Fill(ds.FaxJobs);

                // A bit test, so other flags combined with FaxJobAttachements still trigger the
                // attachment fill.
                if ((subtables & SubtableNames.FaxJobAttachements) != SubtableNames.None)
                {                        
                    SqlDataAdapter daGeneratedForForeignSelect = SQLFactory.createDA4ForeignSelect(sqlDataAdapterFaxAttachementsForForeign, "JobID", da,"JobID");
                    daGeneratedForForeignSelect.Fill(ds.FaxAttachments);                    
                }
            } 
            catch(System.Exception e) 
            {
                throw new UserDbException( UserDbException.Err.SELECT_FAILED, e.Message);
            }
            finally 
            {
                connectionManager.close();
            }                        
        }
        /// <summary>
        /// Loads one job, plus the requested subtables, into ds without clearing it. Rows already
        /// present stay, and a job already loaded is merged by the adapter's usual Fill rules.
        /// </summary>
        public void fillDataSetByJobID(DataSetFaxServer ds, int JobID, SubtableNames subtables)
        {
            sqlCommandGetJobByID.Parameters["@JobID"].Value = JobID;
            SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterFaxJobs, "JobID", sqlCommandGetJobByID, "JobID");
            fillDataSet( da, ref ds, subtables);

        }
        /// <summary>
        /// Fills all jobs in the order given by orderByList. SQLFactory returns a derived adapter,
        /// so sqlDataAdapterFaxJobs itself keeps its unordered select.
        /// </summary>
        public void fillDataSet(ref DataSetFaxServer ds, OrderBy[] orderByList, SubtableNames subtables) 
        {
            SqlDataAdapter da = SQLFactory.createDAWithOrder(sqlDataAdapterFaxJobs, orderByList);
            fillDataSet(da, ref ds, subtables);
        }
        /// <summary>
        /// Reloads the children of one job already held in ds. The row check runs before the try,
        /// so a mismatch reaches the caller as SBaseException and is not wrapped.
        /// </summary>
        public void fillDataSetWithChildData(ref DataSetFaxServer ds, DataSetFaxServer.FaxJobsRow jobRow, SubtableNames sub)
        {
            if( jobRow.Table.DataSet != ds) throw new SBaseException("fillDataSetWithChildData invoked with disjointed DataSet and DataRow parameter.");
            try 
            {
                connectionManager.open();

                // Compared against 0 directly here, while fillDataSet compares against
                // SubtableNames.None.
                if ((sub & SubtableNames.FaxJobAttachements) != 0)
                {
                    // GetFaxAttachmentsRows returns an array, so removing rows inside the loop
                    // does not disturb the iteration. Rows.Remove drops them outright rather than
                    // marking them Deleted, so a later update sends no delete for them.
                    foreach (System.Data.DataRow rw in jobRow.GetFaxAttachmentsRows())
                    {
                        ds.FaxAttachments.Rows.Remove(rw);
                    }
                    // The shared attachment adapter keeps this @JobID value after the call.
                    sqlDataAdapterFaxAttachements.SelectCommand.Parameters["@JobID"].Value = jobRow.JobID;
                    sqlDataAdapterFaxAttachements.Fill(ds.FaxAttachments);
                }
            } 
            catch( System.InvalidOperationException e) 
            {
                throw new UserDbException( UserDbException.Err.ARGUMENT_EXCEPTION, e.Message);
            } 
            catch(System.Data.SqlClient.SqlException e) 
            {
                throw new UserDbException(e);

            } 
            catch(System.Exception e) 
            {
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }                                    
        }
        /// <summary>
        /// Delegates the whole write of one job row, including connection handling, to
        /// ConnectionManager.updateSingleRow using the FaxJobs adapter.
        /// </summary>
        public void updateSingleBoundEntry(DataSetFaxServer.FaxJobsRow modifiedRow)
        {
            connectionManager.updateSingleRow(sqlDataAdapterFaxJobs, modifiedRow);
        }
        /// <summary>
        /// Writes job and attachment changes in a single transaction. Both adapters are registered
        /// with it, so every statement runs inside it, and any exception rolls it back before being
        /// rethrown.
        /// </summary>
        public void updateDataSet(DataSetFaxServer ds) 
        {
            try 
            {
                connectionManager.open();
                connectionManager.beginTransaction();
                
                connectionManager.registerTransactionConnection(sqlDataAdapterFaxAttachmentsSP);
                connectionManager.registerTransactionConnection(sqlDataAdapterFaxJobs);

                // GetChanges returns a separate copy containing only Deleted rows, or null when
                // nothing was deleted, in which case this phase is skipped.
                DataSet deletedAttRows = ds.GetChanges(System.Data.DataRowState.Deleted);
                if( deletedAttRows != null)
                {
                    // Attachments are deleted before jobs, and below jobs are written before
                    // attachments. This way a job row is never removed while attachment rows
                    // referring to it are still pending, and it exists before new attachments are
                    // written.
                    sqlDataAdapterFaxAttachmentsSP.Update(deletedAttRows.Tables[ds.FaxAttachments.TableName]);
                    sqlDataAdapterFaxJobs.Update( deletedAttRows.Tables[ ds.FaxJobs.TableName]);
                    // The deletions were sent from the copy, so ds still holds its own Deleted
                    // rows. They are handed to RemoveDeletedRows before the full Update passes
                    // below run on ds.
                    connectionManager.RemoveDeletedRows(ds);
                }
                // These passes send the remaining inserts and updates. Commit happens only after
                // both succeed.
                sqlDataAdapterFaxJobs.Update(ds.FaxJobs);
                sqlDataAdapterFaxAttachmentsSP.Update(ds.FaxAttachments);
                connectionManager.commitTransaction();
            }
            catch(SBaseException e) 
            {
                connectionManager.rollbackTransaction();
                throw e;
            }
            catch(System.Data.DBConcurrencyException e) 
            {
                connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException( e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }
        /// <summary>
        /// Writes the given rows outside any transaction. Only FaxJobAttachements is handled; any
        /// other value just opens and closes the connection and writes nothing.
        /// </summary>
        public void updateSubtableDataRows(System.Data.DataRow [] rows, SubtableNames tableName)
        {
            try
            {
                connectionManager.open();
                switch( tableName)
                {
                    case SubtableNames.FaxJobAttachements:
                        sqlDataAdapterFaxAttachmentsSP.Update(rows);
                        break;
                }
            }
            catch(System.Data.DBConcurrencyException e) 
            {
                throw new SDBConcurrencyException(e);
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                throw new UserDbException( UserDbException.Err.ARGUMENT_EXCEPTION, e.Message);
            }
            finally 
            {
                connectionManager.close();
            }
        }
        /// <summary>
        /// Returns the number of rows the unlock command affected. The value is taken before the
        /// finally block closes the connection.
        /// </summary>
        public int unlockAllJobs()
        {
            try
            {
                connectionManager.open();
                return sqlCommandUnlockAllFaxJobs.ExecuteNonQuery();
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                throw new UserDbException( UserDbException.Err.SELECT_FAILED, e.Message);
            }
            finally 
            {
                connectionManager.close();
            }
        }
        
        /// <summary>
        /// Replaces the contents of FaxJobStatus with the status rows of one job. It reuses
        /// sqlCommandGetJobByID as the JobID source for an adapter derived from the status adapter.
        /// </summary>
        public void fillDataSetWithFaxJobStatusByJobID(DataSetFaxServer ds, int JobID) 
        {
            try 
            {
                // Cleared before opening, so a failed open or fill still leaves the table empty
                // rather than holding another job's rows.
                ds.FaxJobStatus.Clear();
                connectionManager.open();

                sqlCommandGetJobByID.Parameters["@JobID"].Value = JobID;
                SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterFaxJobStatus, "JobID", sqlCommandGetJobByID, "JobID");
                da.Fill(ds.FaxJobStatus);
            }
            catch(System.Data.DBConcurrencyException e) 
            {
                connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }
        /// <summary>
        /// Sends all FaxJobStatus changes in one transaction registered on the status adapter. It
        /// commits only if the whole Update succeeds and rolls back on any exception.
        /// </summary>
        public void updateDataSetWithFaxJobStatus(DataSetFaxServer ds) 
        {
            try 
            {
                connectionManager.open();
                connectionManager.beginTransaction();
                connectionManager.registerTransactionConnection(sqlDataAdapterFaxJobStatus);
                
                sqlDataAdapterFaxJobStatus.Update(ds.FaxJobStatus);
                
                connectionManager.commitTransaction();
            }
            catch(SBaseException e) 
            {
                connectionManager.rollbackTransaction();
                throw e;
            }
            catch(System.Data.DBConcurrencyException e) 
            {
                connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException( e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Replaces FaxServerQueueView with rows filtered by the two masks, choosing between the
        /// full and ActiveOnly adapters from StatusMask alone. PriorityMask is passed through
        /// unchanged.
        /// </summary>
        public void fillDataSetWithFaxServerQueueView(DataSetFaxServer ds, int PriorityMask,int StatusMask)
        {
            try 
            {
                ds.FaxServerQueueView.Clear();
                connectionManager.open();

                // The two constants share no bits and together cover the low 32 bits, so this
                // holds only when StatusMask has at least one bit in 0x10BF and none outside it.
                // For example, 0x0003 gives 0x0003 & 0x10BF = 3 and 0x0003 & 0xFFFFEF40 = 0, which
                // selects ActiveOnly. By contrast, 0x0041 has bit 0x40 outside the set, which
                // selects the full view.
                if( (StatusMask & 0x10BF) > 0 && (StatusMask & 0xFFFFEF40 ) == 0)
                {
                    sqlDataAdapterFaxServerQueueViewActiveOnly.SelectCommand.Parameters["@PriorityMask"].Value = PriorityMask;
                    sqlDataAdapterFaxServerQueueViewActiveOnly.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                    sqlDataAdapterFaxServerQueueViewActiveOnly.Fill(ds.FaxServerQueueView);
                }
                else
                {
                    sqlDataAdapterFaxServerQueueView.SelectCommand.Parameters["@PriorityMask"].Value = PriorityMask;
                    sqlDataAdapterFaxServerQueueView.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                    sqlDataAdapterFaxServerQueueView.Fill(ds.FaxServerQueueView);
                }
            }
            catch(System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
			}
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Replaces FaxAdminJobQueueView with rows filtered by StatusMask and ordered on
        /// CreationDate. It applies the same mask test as the server queue view to choose the
        /// ActiveOnly adapter.
        /// </summary>
        public void fillDataSetWithFaxAdminQueueView(DataSetFaxServer ds, int StatusMask, int top, bool OldestOnTop)
        {
            try 
            {
                ds.FaxAdminJobQueueView.Clear();
                connectionManager.open();

                if( (StatusMask & 0x10BF) > 0 && (StatusMask & 0xFFFFEF40 ) == 0)
                { 
                    // The order flag passed to OrderBy is the negation of OldestOnTop, so true and
                    // false requests produce the two opposite CreationDate sort directions.
                    // Because SQLFactory returns a derived adapter, the parameter is set on that
                    // copy's select command.
                    SqlDataAdapter daReflectingOrder = SQLFactory.createDAWithOrder(sqlDataAdapterFaxAdminJobQueueViewActiveOnly, 
                        new OrderBy[]{
                            new OrderBy("CreationDate", OldestOnTop == false)});
                    daReflectingOrder.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                    daReflectingOrder.Fill(ds.FaxAdminJobQueueView);
                }
                else
                {
                    SqlDataAdapter daReflectingOrder = SQLFactory.createDAWithOrder(sqlDataAdapterFaxAdminJobQueueView, 
                        new OrderBy[]{
                            new OrderBy("CreationDate", OldestOnTop == false)});
                    daReflectingOrder.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                    daReflectingOrder.Fill(ds.FaxAdminJobQueueView);
                }
            }
            catch(System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
			}
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Replaces FaxClientInboxView with the rows for one user, filtered by StatusMask. Both
        /// parameters stay set on the shared adapter after the call.
        /// </summary>
        public void fillDataSetWithFaxClientInboxView(DataSetFaxServer ds, int UserID, int StatusMask)
        {
            try 
            {
                ds.FaxClientInboxView.Clear();
                connectionManager.open();

                sqlDataAdapterFaxClientInboxView.SelectCommand.Parameters["@UserID"].Value = UserID;
                sqlDataAdapterFaxClientInboxView.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                sqlDataAdapterFaxClientInboxView.Fill(ds.FaxClientInboxView);
            }
            catch(System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
			}
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        public void fillDataSetWithFaxClientOutboxView(DataSetFaxServer ds, int UserID, int StatusMask)
        {
            try 
            {
                ds.FaxClientOutboxView.Clear();
                connectionManager.open();

                sqlDataAdapterFaxClientOutboxView.SelectCommand.Parameters["@UserID"].Value = UserID;
                sqlDataAdapterFaxClientOutboxView.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                sqlDataAdapterFaxClientOutboxView.Fill(ds.FaxClientOutboxView);
            }
            catch(System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
			}
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Same pattern for the archive view: the table is cleared first, so a failed fill leaves
        /// it empty.
        /// </summary>
        public void fillDataSetWithFaxClientArchiveView(DataSetFaxServer ds, int UserID, int StatusMask)
        {
            try 
            {
                ds.FaxClientArchiveView.Clear();
                connectionManager.open();

                sqlDataAdapterFaxClientArchiveView.SelectCommand.Parameters["@UserID"].Value = UserID;
                sqlDataAdapterFaxClientArchiveView.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                sqlDataAdapterFaxClientArchiveView.Fill(ds.FaxClientArchiveView);
            }
            catch(System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
			}
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Filters the printer gateway view by gateway name and StatusMask. The name is passed as
        /// given, so a null string is assigned as the parameter value unchanged.
        /// </summary>
        public void fillDataSetWithFaxPrinterGatewayView(DataSetFaxServer ds, int StatusMask, string strGatewayName )
        {
            try 
            {
                ds.FaxPrinterGatewayView.Clear();
                connectionManager.open();

                sqlDataAdapterFaxPrinterGatewayView.SelectCommand.Parameters["@FaxPrinterGateway"].Value = strGatewayName;
                sqlDataAdapterFaxPrinterGatewayView.SelectCommand.Parameters["@StatusMask"].Value = StatusMask;
                sqlDataAdapterFaxPrinterGatewayView.Fill(ds.FaxPrinterGatewayView);
            }
            catch(System.Data.DBConcurrencyException e)
			{
				connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e);
			}
            catch(System.Data.SqlClient.SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch(System.Exception e) 
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException( e.Message, e);
            }
            finally 
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Convenience overload that loads into a fresh DataSet, so the returned row belongs to a
        /// dataset no other caller holds.
        /// </summary>
        public DataSetFaxServer.FaxJobsRow selectSingleEntry(int JobID)
        {
            DataSetFaxServer ds = new DataSetFaxServer();
            return selectSingleEntry(ref ds, JobID, false);
        }
        /// <summary>
        /// Loads one job through fillDataSet, including whichever subtables embeddedSubTables
        /// selects, then finds it in ds.FaxJobs. When clearDataSet is false, rows from earlier
        /// loads stay in ds alongside it.
        /// </summary>
        public DataSetFaxServer.FaxJobsRow selectSingleEntry( ref DataSetFaxServer ds, int JobID, bool clearDataSet) 
        {
            try 
            {
                if( clearDataSet)
                    ds.Clear();

                sqlCommandGetJobByID.Parameters["@JobID"].Value = JobID;
                SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterFaxJobs, "JobID", sqlCommandGetJobByID, "JobID");

                fillDataSet(da, ref ds, embeddedSubTables);

                // The search runs over the whole FaxJobs table, so it finds the job whether it
                // came from this fill or was already present. The integer formats into a plain
                // filter such as JobID=42.
                System.Data.DataRow [] rows = ds.FaxJobs.Select("JobID="+JobID.ToString());
                // No matching row is reported as UserDbException SELECT_FAILED naming the JobID,
                // rather than by returning null.
                if( rows.Length == 0)
                    throw new UserDbException( UserDbException.Err.SELECT_FAILED,"FaxJob not found by JobID: " + JobID.ToString());
                
                return (DataSetFaxServer.FaxJobsRow)rows[0];
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.SELECT_FAILED, e.Message);
            }
        }

        #region Retrieving value lists for optional/settable table fields

        /// <summary>
        /// Use the argument from the predefined values in the ValueLists class
        /// to retrieve the required value list from the database and encapsulate
        /// it inside a DataSet object.
        /// </summary>
        /// <param name="valueLists">Identifier for the DataTables you want to retrieve</param>
        /// <returns>A strong named DataSet containing the required DataTables</returns>
        public DataSet getValueLists(ValueLists valueLists)
        {
            // Returns an empty DataSet whatever valueLists asks for, because this table defines no
            // value lists.
            DataSet ds = new DataSet();
            try
            {

                #region no value lists
                //
                // there are no value lists in this database table
                #endregion

                return ds;
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.SELECT_FAILED, e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container only on an explicit dispose. Base Component cleanup runs
        /// in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

    }
}
