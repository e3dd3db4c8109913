/*
 * Wraps the rows of the FaxChannelStatus table of DataSetFaxServer as serializable
 * TFaxChannelStatusEntry objects and writes them back. Each entry copies the row's columns into
 * public fields. A bound entry also keeps the Guid returned by DataRowStore.Instance.Add, which
 * later finds that same row again. The enum constructors build one entry per row into the
 * inherited objectList and copy them into FaxChannelStatusEntries, leaving
 * FaxChannelStatusDeletedEntries empty. UpdateDataSet then adds unbound entries as new rows,
 * pushes field values into bound rows, and deletes the rows of bound entries in the deleted list.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using System.Data;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxServerConfig
{
    [DataContract]
    public class TFaxChannelStatusEnum : TEnum
    {
        /// <summary>
        /// Holds one FaxChannelStatus row's values as public data members, so it serializes without
        /// the DataRow itself.
        /// </summary>
        [DataContract] 
        public class TFaxChannelStatusEntry
        {
			/// <summary>
			/// Key into DataRowStore.Instance for the row this entry was read from; Guid.Empty
			/// marks an entry with no row.
			/// </summary>
			[DataMember]
			public System.Guid   m_DataRowId;
			[DataMember]
			public int m_ChannelID;
			[DataMember]
			public bool m_ChannelID_Is_Null;
			[DataMember]
			public int m_Status;
			[DataMember]
			public bool m_Status_Is_Null;
			[DataMember]
			public string m_StatusString;
			[DataMember]
			public bool m_StatusString_Is_Null;
		
			/// <summary>
			/// Leaves every field at its default, including m_DataRowId as Guid.Empty, so
			/// UpdateDataSet treats such an entry as a new row.
			/// </summary>
			public TFaxChannelStatusEntry()
            {
            }
            public TFaxChannelStatusEntry(DataSetFaxServer.FaxChannelStatusRow dataRow)
            {
		Init(dataRow, true);
            }
            public TFaxChannelStatusEntry(DataSetFaxServer.FaxChannelStatusRow dataRow, bool forUpdate)
            {
		Init(dataRow, forUpdate);
            }
            public virtual void Init(DataSetFaxServer.FaxChannelStatusRow dataRow)
            {
                Init(dataRow, true);
            }
            /// <summary>
            /// With forUpdate the entry is bound to its row through DataRowStore; without it
            /// m_DataRowId is Guid.Empty, so UpdateDataSet treats the entry as a new row.
            /// </summary>
            public virtual void Init(DataSetFaxServer.FaxChannelStatusRow dataRow, bool forUpdate)
            {
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;
				m_ChannelID = dataRow.ChannelID;
				m_Status = dataRow.Status;
				m_StatusString = dataRow.StatusString;
            }


            /// <summary>
            /// Builds a new row from the table's schema and fills Status and StatusString, but does
            /// not add it; the caller must add it to the table, as AddToDataSet does.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelStatusRow CreateDataRow(DataSetFaxServer.FaxChannelStatusDataTable dataTable)
            {
                DataSetFaxServer.FaxChannelStatusRow dataRow = dataTable.NewFaxChannelStatusRow();
				dataRow.Status = m_Status;
				dataRow.StatusString = m_StatusString;
                return dataRow;
            }
    
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxChannelStatusRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// Assigns Status and StatusString only where they differ from the row, so unchanged
            /// columns are left untouched. If an assignment throws, RejectChanges rolls the row
            /// back to its last accepted values before the exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxChannelStatusRow dataRow, bool SetNull)
            {
                DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;
                try
                {
					if ( m_Status != dataRow.Status )
					{
						dataRow.Status = 	 m_Status;
					}
					if ( m_StatusString != dataRow.StatusString )
					{
						dataRow.StatusString = 	 m_StatusString;
					}
                }
                catch (Exception)
                {
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    throw;
                }
            }
            public virtual DataSetFaxServer.FaxChannelStatusRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }
            /// <summary>
            /// Resolves m_DataRowId through DataRowStore to the live row. A Detached row has been
            /// removed from its table and is reported as SDBConcurrencyException. With
            /// applyChanges, the entry's fields are first pushed into the row, except when the row
            /// is already Deleted, because a deleted row's values cannot be read or edited.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelStatusRow GetBoundDataRow(bool applyChanges)
            {
                DataSetFaxServer.FaxChannelStatusRow dataRow = (DataSetFaxServer.FaxChannelStatusRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                   throw new SDBConcurrencyException("TFaxChannelStatusEntry is no longer valid.", false);
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                    ExecuteChanges(ref dataRow);
                return dataRow;
            }
            /// <summary>
            /// Any exception while following the stored key to its row's DataSet is replaced by
            /// SDBConcurrencyException.
            /// </summary>
            public virtual DataSetFaxServer GetBoundDataSet()
            {
                try
                {
                    return (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
		}
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TFaxChannelStatusEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Creates the row in a fresh DataSetFaxServer that nothing else refers to, so no
            /// shared data set is touched.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelStatusRow GetUnboundDataRow()
            {
                DataSetFaxServer dataSet = new DataSetFaxServer();
                return this.CreateDataRow(dataSet.FaxChannelStatus);
            }
            /// <summary>
            /// Appends the new row to the given data set's table, where it has RowState Added;
            /// m_DataRowId of the entry is not changed.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelStatusRow AddToDataSet(ref DataSetFaxServer dataSet)
            {
                DataSetFaxServer.FaxChannelStatusRow dataRow = CreateDataRow(dataSet.FaxChannelStatus);
                dataSet.FaxChannelStatus.AddFaxChannelStatusRow(dataRow);
                return dataRow;
            }
            /// <summary>
            /// Goes through GetBoundDataRow, which applies the entry's fields first, then marks the
            /// row Deleted; a detached row raises SDBConcurrencyException instead.
            /// </summary>
            public virtual void Delete()
            {
                DataSetFaxServer.FaxChannelStatusRow dataRow = GetBoundDataRow();
                dataRow.Delete();
            }
        /// <summary>
        /// Empty hook, called for each live entry by the enum's SetForeignKey.
        /// </summary>
        public virtual void SetForeignKey()
		{
		}
        }



        // members
        [DataMember]
	    public TFaxChannelStatusEntry[]  FaxChannelStatusEntries;
        /// <summary>
        /// Entries whose rows UpdateDataSet deletes; every constructor sets it to an empty array,
        /// so it must be filled before an update.
        /// </summary>
        [DataMember]
        public TFaxChannelStatusEntry[] FaxChannelStatusDeletedEntries;

        public TFaxChannelStatusEnum()
        {
        }
        public TFaxChannelStatusEnum(DataSetFaxServer dataSet)
            : this(dataSet, true)
        {
        }
        /// <summary>
        /// Wraps every row of the table in order. objectList collects the entries and is then
        /// copied into the typed array, so both hold the same objects; a table with 3 rows gives
        /// objectList.Count 3 and FaxChannelStatusEntries[0] to [2].
        /// </summary>
        public TFaxChannelStatusEnum(DataSetFaxServer dataSet, bool forUpdate)
        {
            int c = 0;
		            for (c = 0; c < dataSet.FaxChannelStatus.Rows.Count; c++)
            {
		                this.objectList.Add(new TFaxChannelStatusEntry((DataSetFaxServer.FaxChannelStatusRow)dataSet.FaxChannelStatus.Rows[c], forUpdate));
            }
            this.FaxChannelStatusEntries = new TFaxChannelStatusEntry[this.objectList.Count];
            for (c = 0; c < this.objectList.Count; c++)
            {
                this.FaxChannelStatusEntries[c] = (TFaxChannelStatusEntry)this.objectList[c];
            }
            this.FaxChannelStatusDeletedEntries = new TFaxChannelStatusEntry[0];
        }

        /// <summary>
        /// Same as the data-set constructor but over a given row array, binding each entry; every
        /// element must be a FaxChannelStatusRow or the cast throws InvalidCastException.
        /// </summary>
        public TFaxChannelStatusEnum(DataRow[] rows)
        {
		int c = 0;
        for (c = 0; c < rows.Length; c++)
            {
	            this.objectList.Add(new TFaxChannelStatusEntry((DataSetFaxServer.FaxChannelStatusRow)rows[c]));
            }
            this.FaxChannelStatusEntries = new TFaxChannelStatusEntry[this.objectList.Count];
            for (c = 0; c < this.objectList.Count; c++)
            {
                this.FaxChannelStatusEntries[c] = (TFaxChannelStatusEntry)this.objectList[c];
            }
            this.FaxChannelStatusDeletedEntries = new TFaxChannelStatusEntry[0];	}
        public TFaxChannelStatusEnum(DataRow[] rows, bool forUpdate)
        {
		int c = 0;
        for (c = 0; c < rows.Length; c++)
            {
	            this.objectList.Add(new TFaxChannelStatusEntry((DataSetFaxServer.FaxChannelStatusRow)rows[c], forUpdate));
            }
            this.FaxChannelStatusEntries = new TFaxChannelStatusEntry[this.objectList.Count];
            for (c = 0; c < this.objectList.Count; c++)
            {
                this.FaxChannelStatusEntries[c] = (TFaxChannelStatusEntry)this.objectList[c];
            }
            this.FaxChannelStatusDeletedEntries = new TFaxChannelStatusEntry[0];	}

        /// <summary>
        /// Handles live entries first: an entry with Guid.Empty is appended to ds as a new row, and
        /// any other has its fields copied into its bound row via GetBoundDataRow. Then bound
        /// deleted entries have their rows deleted; those with Guid.Empty never had a row and are
        /// skipped. Only added rows go into ds, while bound rows are changed in whichever data set
        /// DataRowStore holds them.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFaxServer ds) {
		int c = 0;
		for (c = 0; c < this.FaxChannelStatusEntries.Length; c++)
		{
            if (this.FaxChannelStatusEntries[c].m_DataRowId.Equals(System.Guid.Empty))
            {
                this.FaxChannelStatusEntries[c].AddToDataSet(ref ds);
            }
            else
            {
                this.FaxChannelStatusEntries[c].GetBoundDataRow();
            }
		}
        for (c = 0; c < this.FaxChannelStatusDeletedEntries.Length; c++)
        {
            if (!this.FaxChannelStatusDeletedEntries[c].m_DataRowId.Equals(System.Guid.Empty))
            {
                this.FaxChannelStatusDeletedEntries[c].Delete();
            }
        }
    	}
        
        /// <summary>
        /// Marks the bound row of every entry in both arrays as Deleted, each through
        /// GetBoundDataRow.
        /// </summary>
        public virtual void Delete() {
        int c = 0;
        for (c = 0; c < this.FaxChannelStatusEntries.Length; c++)
        {
        		this.FaxChannelStatusEntries[c].Delete();
        }
                for (c = 0; c < this.FaxChannelStatusDeletedEntries.Length; c++)
        {
        		this.FaxChannelStatusDeletedEntries[c].Delete();
        }
        }

        /// <summary>
        /// Visits live entries only; deleted entries are not passed to SetForeignKey.
        /// </summary>
        public virtual void SetForeignKey()
		{
		for (int c = 0; c < this.FaxChannelStatusEntries.Length; c++)
            {
                this.FaxChannelStatusEntries[c].SetForeignKey();
            }
		}
    }
}
