/*
 * Wraps the rows of the FaxFwdTableView table of DataSetFaxServer as serializable
 * TFaxFwdTableViewEntry objects and writes them back. Each entry copies Name, Number, Hide and
 * UserID, plus four nullable forwarding columns, each with a companion _Is_Null flag. Init sets
 * m_DataRowId to Guid.Empty whatever forUpdate is, so every entry read from rows is unbound.
 * UpdateDataSet therefore appends such entries as new rows and skips them in the deleted list. The
 * enum constructors collect entries in the inherited objectList, copy them into
 * FaxFwdTableViewEntries and leave FaxFwdTableViewDeletedEntries empty.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using System.Data;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxServerConfig
{
    [DataContract]
    public class TFaxFwdTableViewEnum : TEnum
    {
        /// <summary>
        /// Holds one FaxFwdTableView row's values as public data members, so it serializes without
        /// the DataRow itself.
        /// </summary>
        [DataContract] 
        public class TFaxFwdTableViewEntry
        {
			/// <summary>
			/// Key into DataRowStore.Instance for a bound row; Guid.Empty means no row, which is
			/// what Init always stores.
			/// </summary>
			[DataMember]
			public System.Guid   m_DataRowId;
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool m_Name_Is_Null;
			[DataMember]
			public string m_Number;
			[DataMember]
			public bool m_Number_Is_Null;
			[DataMember]
			public bool m_Hide;
			[DataMember]
			public bool m_Hide_Is_Null;
			[DataMember]
			public string m_PublicNumbers;
			[DataMember]
			public bool m_PublicNumbers_Is_Null;
			[DataMember]
			public bool m_FaxClientForwarding;
			[DataMember]
			public bool m_FaxClientForwarding_Is_Null;
			[DataMember]
			public string m_EmailForwardings;
			[DataMember]
			public bool m_EmailForwardings_Is_Null;
			[DataMember]
			public string m_PrinterForwardings;
			[DataMember]
			public bool m_PrinterForwardings_Is_Null;
			[DataMember]
			public int m_UserID;
			[DataMember]
			public bool m_UserID_Is_Null;
		
			/// <summary>
			/// Leaves every field at its default, with m_DataRowId as Guid.Empty.
			/// </summary>
			public TFaxFwdTableViewEntry()
            {
            }
            public TFaxFwdTableViewEntry(DataSetFaxServer.FaxFwdTableViewRow dataRow)
            {
		Init(dataRow, true);
            }
            public TFaxFwdTableViewEntry(DataSetFaxServer.FaxFwdTableViewRow dataRow, bool forUpdate)
            {
		Init(dataRow, forUpdate);
            }
            public virtual void Init(DataSetFaxServer.FaxFwdTableViewRow dataRow)
            {
                Init(dataRow, true);
            }
            /// <summary>
            /// DataRowStore is not used on either forUpdate path, so the entry stays unbound. Each
            /// nullable column is read only after its Is...Null check, because a typed row's
            /// property throws on DBNull by default. When the column is null, the flag is set and
            /// the value field keeps its previous content.
            /// </summary>
            public virtual void Init(DataSetFaxServer.FaxFwdTableViewRow dataRow, bool forUpdate)
            {
				m_DataRowId = System.Guid.Empty;
				m_Name = dataRow.Name;
				m_Number = dataRow.Number;
				m_Hide = dataRow.Hide;
				m_PublicNumbers_Is_Null = dataRow.IsPublicNumbersNull();
				if (!dataRow.IsPublicNumbersNull())
				m_PublicNumbers = dataRow.PublicNumbers;
				m_FaxClientForwarding_Is_Null = dataRow.IsFaxClientForwardingNull();
				if (!dataRow.IsFaxClientForwardingNull())
				m_FaxClientForwarding = dataRow.FaxClientForwarding;
				m_EmailForwardings_Is_Null = dataRow.IsEmailForwardingsNull();
				if (!dataRow.IsEmailForwardingsNull())
				m_EmailForwardings = dataRow.EmailForwardings;
				m_PrinterForwardings_Is_Null = dataRow.IsPrinterForwardingsNull();
				if (!dataRow.IsPrinterForwardingsNull())
				m_PrinterForwardings = dataRow.PrinterForwardings;
				m_UserID = dataRow.UserID;
            }


            /// <summary>
            /// Sets only Name, Number and Hide on the new row; PublicNumbers, the forwarding
            /// columns and UserID keep whatever NewFaxFwdTableViewRow gives them, and the row is
            /// not yet added.
            /// </summary>
            public virtual DataSetFaxServer.FaxFwdTableViewRow CreateDataRow(DataSetFaxServer.FaxFwdTableViewDataTable dataTable)
            {
                DataSetFaxServer.FaxFwdTableViewRow dataRow = dataTable.NewFaxFwdTableViewRow();
				dataRow.Name = m_Name;
				dataRow.Number = m_Number;
				dataRow.Hide = m_Hide;
                return dataRow;
            }
    
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxFwdTableViewRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// Compares and assigns only Name, Number and Hide. String != compares by value, so
            /// equal text causes no assignment. On any exception the row's pending edits are rolled
            /// back with RejectChanges and the error is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxFwdTableViewRow dataRow, bool SetNull)
            {
                DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;
                try
                {
					if ( m_Name != dataRow.Name )
					{
						dataRow.Name = 	 m_Name;
					}
					if ( m_Number != dataRow.Number )
					{
						dataRow.Number = 	 m_Number;
					}
					if ( m_Hide != dataRow.Hide )
					{
						dataRow.Hide = 	 m_Hide;
					}
                }
                catch (Exception)
                {
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    throw;
                }
            }
            public virtual DataSetFaxServer.FaxFwdTableViewRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }
            /// <summary>
            /// Looks up the row by m_DataRowId in DataRowStore. A Detached row is reported as
            /// SDBConcurrencyException. With applyChanges, the three writable fields are pushed in
            /// first, unless the row is marked Deleted and so cannot be edited.
            /// </summary>
            public virtual DataSetFaxServer.FaxFwdTableViewRow GetBoundDataRow(bool applyChanges)
            {
                DataSetFaxServer.FaxFwdTableViewRow dataRow = (DataSetFaxServer.FaxFwdTableViewRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                   throw new SDBConcurrencyException("TFaxFwdTableViewEntry is no longer valid.", false);
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                    ExecuteChanges(ref dataRow);
                return dataRow;
            }
            /// <summary>
            /// Any exception while following the stored key to the row's DataSet becomes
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
                    throw new SDBConcurrencyException("TFaxFwdTableViewEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Builds the row inside a new DataSetFaxServer of its own, leaving any shared data set
            /// untouched.
            /// </summary>
            public virtual DataSetFaxServer.FaxFwdTableViewRow GetUnboundDataRow()
            {
                DataSetFaxServer dataSet = new DataSetFaxServer();
                return this.CreateDataRow(dataSet.FaxFwdTableView);
            }
            /// <summary>
            /// Adds the new row to the given table with RowState Added; the entry's m_DataRowId
            /// stays as it was.
            /// </summary>
            public virtual DataSetFaxServer.FaxFwdTableViewRow AddToDataSet(ref DataSetFaxServer dataSet)
            {
                DataSetFaxServer.FaxFwdTableViewRow dataRow = CreateDataRow(dataSet.FaxFwdTableView);
                dataSet.FaxFwdTableView.AddFaxFwdTableViewRow(dataRow);
                return dataRow;
            }
            /// <summary>
            /// Needs a bound row: GetBoundDataRow applies the fields and then the row is marked
            /// Deleted.
            /// </summary>
            public virtual void Delete()
            {
                DataSetFaxServer.FaxFwdTableViewRow dataRow = GetBoundDataRow();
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
	    public TFaxFwdTableViewEntry[]  FaxFwdTableViewEntries;
        /// <summary>
        /// Entries whose bound rows UpdateDataSet deletes; every constructor starts it as an empty
        /// array.
        /// </summary>
        [DataMember]
        public TFaxFwdTableViewEntry[] FaxFwdTableViewDeletedEntries;

        public TFaxFwdTableViewEnum()
        {
        }
        public TFaxFwdTableViewEnum(DataSetFaxServer dataSet)
            : this(dataSet, true)
        {
        }
        /// <summary>
        /// One entry per table row, in table order; objectList and FaxFwdTableViewEntries end up
        /// holding the same objects, so 5 rows give 5 entries in each.
        /// </summary>
        public TFaxFwdTableViewEnum(DataSetFaxServer dataSet, bool forUpdate)
        {
            int c = 0;
		            for (c = 0; c < dataSet.FaxFwdTableView.Rows.Count; c++)
            {
		                this.objectList.Add(new TFaxFwdTableViewEntry((DataSetFaxServer.FaxFwdTableViewRow)dataSet.FaxFwdTableView.Rows[c], forUpdate));
            }
            this.FaxFwdTableViewEntries = new TFaxFwdTableViewEntry[this.objectList.Count];
            for (c = 0; c < this.objectList.Count; c++)
            {
                this.FaxFwdTableViewEntries[c] = (TFaxFwdTableViewEntry)this.objectList[c];
            }
            this.FaxFwdTableViewDeletedEntries = new TFaxFwdTableViewEntry[0];
        }

        /// <summary>
        /// Same as the data-set constructor over a given row array; each element must be a
        /// FaxFwdTableViewRow, or the cast throws InvalidCastException.
        /// </summary>
        public TFaxFwdTableViewEnum(DataRow[] rows)
        {
		int c = 0;
        for (c = 0; c < rows.Length; c++)
            {
	            this.objectList.Add(new TFaxFwdTableViewEntry((DataSetFaxServer.FaxFwdTableViewRow)rows[c]));
            }
            this.FaxFwdTableViewEntries = new TFaxFwdTableViewEntry[this.objectList.Count];
            for (c = 0; c < this.objectList.Count; c++)
            {
                this.FaxFwdTableViewEntries[c] = (TFaxFwdTableViewEntry)this.objectList[c];
            }
            this.FaxFwdTableViewDeletedEntries = new TFaxFwdTableViewEntry[0];	}
        public TFaxFwdTableViewEnum(DataRow[] rows, bool forUpdate)
        {
		int c = 0;
        for (c = 0; c < rows.Length; c++)
            {
	            this.objectList.Add(new TFaxFwdTableViewEntry((DataSetFaxServer.FaxFwdTableViewRow)rows[c], forUpdate));
            }
            this.FaxFwdTableViewEntries = new TFaxFwdTableViewEntry[this.objectList.Count];
            for (c = 0; c < this.objectList.Count; c++)
            {
                this.FaxFwdTableViewEntries[c] = (TFaxFwdTableViewEntry)this.objectList[c];
            }
            this.FaxFwdTableViewDeletedEntries = new TFaxFwdTableViewEntry[0];	}

        /// <summary>
        /// An entry with Guid.Empty is appended to ds, and any other is refreshed through
        /// GetBoundDataRow. Because Init leaves the key empty, entries built by these constructors
        /// always take the append branch; only an entry whose key was set otherwise, such as one
        /// received through the data contract, reaches a bound row. Deleted entries are removed
        /// only when they carry a key.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFaxServer ds) {
		int c = 0;
		for (c = 0; c < this.FaxFwdTableViewEntries.Length; c++)
		{
            if (this.FaxFwdTableViewEntries[c].m_DataRowId.Equals(System.Guid.Empty))
            {
                this.FaxFwdTableViewEntries[c].AddToDataSet(ref ds);
            }
            else
            {
                this.FaxFwdTableViewEntries[c].GetBoundDataRow();
            }
		}
        for (c = 0; c < this.FaxFwdTableViewDeletedEntries.Length; c++)
        {
            if (!this.FaxFwdTableViewDeletedEntries[c].m_DataRowId.Equals(System.Guid.Empty))
            {
                this.FaxFwdTableViewDeletedEntries[c].Delete();
            }
        }
    	}
        
        /// <summary>
        /// Deletes the bound row of every entry in both arrays, each through GetBoundDataRow.
        /// </summary>
        public virtual void Delete() {
        int c = 0;
        for (c = 0; c < this.FaxFwdTableViewEntries.Length; c++)
        {
        		this.FaxFwdTableViewEntries[c].Delete();
        }
                for (c = 0; c < this.FaxFwdTableViewDeletedEntries.Length; c++)
        {
        		this.FaxFwdTableViewDeletedEntries[c].Delete();
        }
        }

        /// <summary>
        /// Visits live entries only; deleted entries are not passed to SetForeignKey.
        /// </summary>
        public virtual void SetForeignKey()
		{
		for (int c = 0; c < this.FaxFwdTableViewEntries.Length; c++)
            {
                this.FaxFwdTableViewEntries[c].SetForeignKey();
            }
		}
    }
}
