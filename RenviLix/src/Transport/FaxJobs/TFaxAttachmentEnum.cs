/*
 * Carries the rows of a DataSetFaxServer's FaxAttachments table as serializable entries and writes
 * edits back, using the same pattern as TFaxAdminJobQueueViewEnum. The constructors wrap each row
 * in a TFaxAttachmentEntry, bound or not to its row through DataRowStore. UpdateDataSet inserts
 * unbound entries, updates bound ones and deletes bound entries listed as deleted. SetForeignKey
 * differs in kind: it stamps a job id into every live entry, and that id reaches the rows on the
 * next CreateDataRow or ExecuteChanges. To link attachments to a job, a caller calls SetForeignKey
 * before UpdateDataSet.
 */
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs
    {
    /// <summary>
    /// Two arrays: live entries to insert or update, and entries whose rows are to be deleted.
    /// </summary>
    [DataContract]
    public class TFaxAttachmentEnum : TEnum
        {
        [DataMember]
        public TFaxAttachmentEnum.TFaxAttachmentEntry[] FaxAttachmentsEntries = null;
        /// <summary>
        /// Every constructor that takes rows starts this array empty.
        /// </summary>
        [DataMember]
        public TFaxAttachmentEnum.TFaxAttachmentEntry[] FaxAttachmentsDeletedEntries = null;

        /// <summary>
        /// Leaves both arrays null. UpdateDataSet, Delete and SetForeignKey read their Length, so
        /// the arrays must be set first.
        /// </summary>
        public TFaxAttachmentEnum()
            {
            }

        public TFaxAttachmentEnum(DataSetFaxServer dataSet)
            : this(dataSet, true)
            {
            }

        /// <summary>
        /// With forUpdate false, each entry is an unbound copy that UpdateDataSet would insert as a
        /// new row.
        /// </summary>
        public TFaxAttachmentEnum(DataSetFaxServer dataSet, bool forUpdate)
            {
            // fill enum
            for (int i = 0; i < dataSet.FaxAttachments.Rows.Count; i++)
                {
                this.objectList.Add(
                    new TFaxAttachmentEnum.TFaxAttachmentEntry(
                        // bad style cast
                        (DataSetFaxServer.FaxAttachmentsRow)dataSet.FaxAttachments.Rows[i], forUpdate));
                }

            this.FaxAttachmentsEntries = new TFaxAttachmentEnum.TFaxAttachmentEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
                {
                // bad style cast
                this.FaxAttachmentsEntries[i] = (TFaxAttachmentEnum.TFaxAttachmentEntry)this.objectList[i];
                }

            this.FaxAttachmentsDeletedEntries = new TFaxAttachmentEnum.TFaxAttachmentEntry[0];
            }

        /// <summary>
        /// Binds each given row, as with forUpdate true. Each row must be a FaxAttachmentsRow, or
        /// the cast throws.
        /// </summary>
        public TFaxAttachmentEnum(DataRow[] rows)
            {
            // fill enum
            for (int i = 0; i < rows.Length; i++)
                {
                this.objectList.Add(
                    new TFaxAttachmentEnum.TFaxAttachmentEntry(
                        // bad style cast
                        (DataSetFaxServer.FaxAttachmentsRow)rows[i]));
                }

            this.FaxAttachmentsEntries = new TFaxAttachmentEnum.TFaxAttachmentEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
                {
                // bad style cast
                this.FaxAttachmentsEntries[i] = (TFaxAttachmentEnum.TFaxAttachmentEntry)this.objectList[i];
                }

            this.FaxAttachmentsDeletedEntries = new TFaxAttachmentEnum.TFaxAttachmentEntry[0];
            }

        /// <summary>
        /// Builds entries from the given rows in array order, with the caller choosing whether to
        /// bind them.
        /// </summary>
        public TFaxAttachmentEnum(DataRow[] rows, bool forUpdate)
            {
            // fill enum
            for (int i = 0; i < rows.Length; i++)
                {
                this.objectList.Add(
                    new TFaxAttachmentEnum.TFaxAttachmentEntry(
                        // bad style cast
                        (DataSetFaxServer.FaxAttachmentsRow)rows[i], forUpdate));
                }

            this.FaxAttachmentsEntries = new TFaxAttachmentEnum.TFaxAttachmentEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
                {
                // bad style cast
                this.FaxAttachmentsEntries[i] = (TFaxAttachmentEnum.TFaxAttachmentEntry)this.objectList[i];
                }

            this.FaxAttachmentsDeletedEntries = new TFaxAttachmentEnum.TFaxAttachmentEntry[0];
            }

        /// <summary>
        /// Unbound entries are added to ds. Bound entries update the row they were read from, in
        /// whatever dataset holds it. Bound entries in the deleted array have their rows deleted.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFaxServer ds)
            {
            for (int i = 0; i < FaxAttachmentsEntries.Length; i++)
                {
                if (FaxAttachmentsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                    FaxAttachmentsEntries[i].AddToDataSet(ref ds);
                    }
                else
                    {
                    FaxAttachmentsEntries[i].GetBoundDataRow();
                    }
                }
            for (int i = 0; i < this.FaxAttachmentsDeletedEntries.Length; i++)
                {
                if (!FaxAttachmentsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                    FaxAttachmentsDeletedEntries[i].Delete();
                    }
                }
            }

        /// <summary>
        /// Skips unbound entries in both arrays, so a mix of new and loaded entries can be deleted
        /// without looking up a row that was never registered.
        /// </summary>
        public virtual void Delete()
            {
            for (int i = 0; i < FaxAttachmentsEntries.Length; i++)
                {
                if (!FaxAttachmentsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                    this.FaxAttachmentsEntries[i].Delete();
                    }
                }
            for (int i = 0; i < FaxAttachmentsDeletedEntries.Length; i++)
                {
                if (!FaxAttachmentsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                    this.FaxAttachmentsDeletedEntries[i].Delete();
                    }
                }
            }

        /// <summary>
        /// Sets the job id on live entries only; deleted entries keep theirs. For example, an entry
        /// read with JobID 5 gets 12 after SetForeignKey(12). UpdateDataSet then writes 12 into its
        /// bound row, or into the new row when the entry is unbound.
        /// </summary>
        public virtual void SetForeignKey(int valueJobID)
            {
            for (int j = 0; j < FaxAttachmentsEntries.Length; j++)
                {
                FaxAttachmentsEntries[j].SetForeignKey(valueJobID);
                }
            }



        /// <summary>
        /// One FaxAttachments row held as plain fields. m_DataRowId links the entry to its
        /// registered row, and Guid.Empty links it to none.
        /// </summary>
        [DataContract]
        public class TFaxAttachmentEntry
            {
        [DataMember]
        public System.Guid m_DataRowId = System.Guid.Empty;
        /// <summary>
        /// AttachmentID is read by Init, but CreateDataRow and ExecuteChanges never write it, so a
        /// new row keeps whatever NewFaxAttachmentsRow gives it.
        /// </summary>
        [DataMember]
        public int m_AttachmentID = (int)0;
        [DataMember]
        public bool m_AttachmentID_Is_Null = false;
        [DataMember]
        public int m_JobID = (int)0;
        [DataMember]
        public bool m_JobID_Is_Null = false;
        [DataMember]
        public int m_Position = (int)0;
        [DataMember]
        public bool m_Position_Is_Null = false;
        [DataMember]
        public bool m_Cover = (bool)false;
        [DataMember]
        public bool m_Cover_Is_Null = false;
        [DataMember]
        public string m_Description = null;
        /// <summary>
        /// Init sets no null flag other than this one, so the other _Is_Null flags here stay false.
        /// </summary>
        [DataMember]
        public bool m_Description_Is_Null = false;
        [DataMember]
        public int m_Pages = (int)0;
        [DataMember]
        public bool m_Pages_Is_Null = false;
        [DataMember]
        public System.Guid m_FileID = System.Guid.Empty;
        [DataMember]
        public bool m_FileID_Is_Null = false;
        [DataMember]
        public string m_Filename = null;
        [DataMember]
        public bool m_Filename_Is_Null = false;



        public TFaxAttachmentEntry()
            {
            }

        public TFaxAttachmentEntry(DataSetFaxServer.FaxAttachmentsRow dataRow)
            {
            Init(dataRow, true);
            }

        public TFaxAttachmentEntry(DataSetFaxServer.FaxAttachmentsRow dataRow, bool forUpdate)
            {
            Init(dataRow, forUpdate);
            }

        public virtual void Init(DataSetFaxServer.FaxAttachmentsRow dataRow)
            {
            Init(dataRow, true);
            }

        /// <summary>
        /// Description is the one column read with a null check. JobID, Position, Cover, Pages,
        /// FileID and Filename are read directly, and the typed getter throws if any of them holds
        /// DBNull.
        /// </summary>
        public virtual void Init(DataSetFaxServer.FaxAttachmentsRow dataRow, bool forUpdate)
            {
            if (forUpdate)
                {
                // The returned Guid is the key that GetBoundDataRow, GetBoundDataSet and Delete
                // use to find this row.
                m_DataRowId = DataRowStore.Instance.Add(dataRow);
                }
            else
                {
                m_DataRowId = System.Guid.Empty;
                }
            m_AttachmentID = dataRow.AttachmentID;
            m_JobID = dataRow.JobID;
            m_Position = dataRow.Position;
            m_Cover = dataRow.Cover;
            m_Description_Is_Null = dataRow.IsDescriptionNull();
            if (!dataRow.IsDescriptionNull())
                {
                m_Description = dataRow.Description;
                }
            m_Pages = dataRow.Pages;
            m_FileID = dataRow.FileID;
            m_Filename = dataRow.Filename;
            }

        /// <summary>
        /// Builds a Detached row from the fields and skips AttachmentID. Description is the one
        /// column that can be set to DBNull here, according to its flag.
        /// </summary>
        public virtual DataSetFaxServer.FaxAttachmentsRow CreateDataRow(DataSetFaxServer.FaxAttachmentsDataTable dataTable)
            {
            DataSetFaxServer.FaxAttachmentsRow dataRow = (DataSetFaxServer.FaxAttachmentsRow)dataTable.NewFaxAttachmentsRow();

            dataRow.JobID = m_JobID;

            dataRow.Position = m_Position;

            dataRow.Cover = m_Cover;
            if (m_Description_Is_Null)
                {
                dataRow.SetDescriptionNull();
                }
            else
                {
                dataRow.Description = m_Description;
                }

            dataRow.Pages = m_Pages;

            dataRow.FileID = m_FileID;

            dataRow.Filename = m_Filename;
            return dataRow;
            }

        internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxAttachmentsRow dataRow)
            {
            ExecuteChanges(ref dataRow, true);
            }

        /// <summary>
        /// Writes only the fields that differ from dataRow. Description follows its flag, and with
        /// SetNull false a null Description in the entry leaves the row's text in place. The other
        /// columns are compared and copied directly. On failure, the row's pending changes are
        /// rejected and the exception is rethrown.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxAttachmentsRow dataRow, bool SetNull)
            {
            DataSetFaxServer dsServer = (DataSetFaxServer)dataRow.Table.DataSet;
            try
                {
                
                if (!this.m_JobID.Equals(dataRow.JobID))
                    {
                    dataRow.JobID = this.m_JobID;
                    }
                
                if (!this.m_Position.Equals(dataRow.Position))
                    {
                    dataRow.Position = this.m_Position;
                    }
                
                if (!this.m_Cover.Equals(dataRow.Cover))
                    {
                    dataRow.Cover = this.m_Cover;
                    }
                if (!m_Description_Is_Null)
                    {
                    if (dataRow.IsDescriptionNull() || !this.m_Description.Equals(dataRow.Description))
                        {
                        dataRow.Description = this.m_Description;
                        }
                    }
                else if (!dataRow.IsDescriptionNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetDescriptionNull();
                        }
                    }
                
                if (!this.m_Pages.Equals(dataRow.Pages))
                    {
                    dataRow.Pages = this.m_Pages;
                    }
                
                if (!this.m_FileID.Equals(dataRow.FileID))
                    {
                    dataRow.FileID = this.m_FileID;
                    }
                
                if (!this.m_Filename.Equals(dataRow.Filename))
                    {
                    dataRow.Filename = this.m_Filename;
                    }
                }
            catch (System.Exception)
                {
                if (dataRow != null)
                    {
                    dataRow.RejectChanges();
                    }
                throw;
                }
            }

        public virtual DataSetFaxServer.FaxAttachmentsRow GetBoundDataRow()
            {
            return GetBoundDataRow(true);
            }

        /// <summary>
        /// Throws SDBConcurrencyException when the registered row is Detached. It applies the
        /// entry's values unless applyChanges is false or the row is Deleted.
        /// </summary>
        public virtual DataSetFaxServer.FaxAttachmentsRow GetBoundDataRow(bool applyChanges)
            {
            DataSetFaxServer.FaxAttachmentsRow dataRow =
                (DataSetFaxServer.FaxAttachmentsRow)DataRowStore.Instance[m_DataRowId].dataRow;
            if (dataRow.RowState == DataRowState.Detached)
                {
                throw new SDBConcurrencyException("TFaxAttachmentEntry is no longer valid.", false);
                }
            if ((applyChanges) && (dataRow.RowState != DataRowState.Deleted))
                {
                ExecuteChanges(ref dataRow);
                }
            return dataRow;
            }

        /// <summary>
        /// Any failure in finding the dataset becomes SDBConcurrencyException.
        /// </summary>
        public virtual DataSetFaxServer GetBoundDataSet()
            {
            try
                {
                return (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
            catch (System.Exception)
                {
                throw new SDBConcurrencyException("TFaxAttachmentEntry is no longer valid.", false);
                }
            }

        /// <summary>
        /// The row belongs to a throwaway dataset and is never added, so it stays Detached.
        /// </summary>
        public virtual DataSetFaxServer.FaxAttachmentsRow GetUnboundDataRow()
            {
            DataSetFaxServer temp = new DataSetFaxServer();
            return CreateDataRow(temp.FaxAttachments);
            }

        /// <summary>
        /// Adds the row to dataSet with RowState Added. m_DataRowId stays as it was.
        /// </summary>
        public virtual DataSetFaxServer.FaxAttachmentsRow AddToDataSet(ref DataSetFaxServer dataSet)
            {
            DataSetFaxServer.FaxAttachmentsRow dataRow = CreateDataRow(dataSet.FaxAttachments);
            dataSet.FaxAttachments.Rows.Add(dataRow);
            return dataRow;
            }

        /// <summary>
        /// GetBoundDataRow() applies the entry's values first, and the row is then deleted.
        /// </summary>
        public virtual void Delete()
            {
            DataSetFaxServer.FaxAttachmentsRow dataRow = GetBoundDataRow();
            dataRow.Delete();
            }

        /// <summary>
        /// Changes only the field. The row sees the new value on the next GetBoundDataRow or
        /// CreateDataRow.
        /// </summary>
        public virtual void SetForeignKey(int valueJobID)
            {
            m_JobID = valueJobID;
            }
        }


        }
    }
