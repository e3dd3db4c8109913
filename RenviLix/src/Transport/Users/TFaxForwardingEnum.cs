/*
 * Wraps the rows of the FaxForwarding table of a DataSetUser in serializable entries and writes
 * edits back. Each entry copies the ID, UserID and Type columns, plus the nullable Address and
 * Data columns, each with a flag that records DBNull. An entry created for update registers its
 * source row in DataRowStore.Instance under the Guid kept in m_DataRowId, and Guid.Empty marks an
 * unbound entry. UpdateDataSet adds unbound entries to the given data set, applies field values to
 * bound rows through ExecuteChanges, and deletes the rows of keyed entries in
 * FaxForwardingDeletedEntries.
 */
using System;
using System.Data;
using LanvaNex.Datamanager;
using System.Runtime.Serialization;


namespace RenviLix.Transport.Users
{
	[DataContract]
	public  class TFaxForwardingEnum:TEnum
	{
		[DataMember]
		public TFaxForwardingEntry[] FaxForwardingEntries;
		[DataMember]
		public TFaxForwardingEntry[] FaxForwardingDeletedEntries;
		public TFaxForwardingEnum()
			: base()
		{
		}
		//! enum constructor
		public TFaxForwardingEnum(DataSetUser dataSet)
			: this(dataSet, true)
		{
		}
		//! enum constructor
		public TFaxForwardingEnum(DataSetUser dataSet, bool forUpdate)
		{
			// Entries are collected in the inherited objectList and then copied into a typed
			// array. With forUpdate false, each key is Guid.Empty, so UpdateDataSet would insert
			// copies instead of editing these rows.
			for (int i = 0; i < dataSet.FaxForwarding.Rows.Count; i++)
			{
				objectList.Add(new TFaxForwardingEntry(((DataSetUser.FaxForwardingRow)(dataSet.FaxForwarding).Rows[i]), forUpdate));
			}
			FaxForwardingEntries = new TFaxForwardingEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				FaxForwardingEntries[i] = (TFaxForwardingEntry)objectList[i];
			}
			// A new enum never has pending deletions; for example, 2 rows give 2 entries and a
			// deleted array of length 0.
			FaxForwardingDeletedEntries = new TFaxForwardingEntry[0];  
		}
		//! enum constructor
		public TFaxForwardingEnum(DataRow[] rows) 
		{
			for (int i = 0; i < rows.Length; i++)
			{
				// The one-argument entry constructor registers every row, so this overload always
				// produces bound entries.
				objectList.Add(new TFaxForwardingEntry(((DataSetUser.FaxForwardingRow)(rows[i]))));
			}
			FaxForwardingEntries = new TFaxForwardingEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				FaxForwardingEntries[i] = (TFaxForwardingEntry)objectList[i];
			}
			FaxForwardingDeletedEntries = new TFaxForwardingEntry[0];  
		}
		//! enum constructor
		public TFaxForwardingEnum(DataRow[] rows, bool forUpdate) 
		{
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TFaxForwardingEntry(((DataSetUser.FaxForwardingRow)(rows[i])), forUpdate));
			}
			FaxForwardingEntries = new TFaxForwardingEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				FaxForwardingEntries[i] = (TFaxForwardingEntry)objectList[i];
			}
			FaxForwardingDeletedEntries = new TFaxForwardingEntry[0];  
		}
		/// <summary>
		/// Bound entries write into the data set that holds their registered row, and ds is used
		/// only to receive unbound entries.
		/// </summary>
		public virtual  void UpdateDataSet(ref DataSetUser ds)
		{
			for (int i = 0; i < FaxForwardingEntries.Length; i++)
			{
				if (FaxForwardingEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					// The added row is not registered, so the entry keeps Guid.Empty and calling
					// UpdateDataSet twice adds it twice.
					FaxForwardingEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					FaxForwardingEntries[i].GetBoundDataRow(); //!< Apply changes
				}
			}
			for (int i = 0; i < FaxForwardingDeletedEntries.Length; i++)
			{
				// Deleted entries without a key never had a row and are ignored.
				if (!FaxForwardingDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					FaxForwardingDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Deletes every entry through its bound row; an entry with an empty key has no row and is
		/// skipped.
		/// </summary>
		public virtual  void Delete()
		{
			for (int i = 0; i < FaxForwardingEntries.Length; i++)
			{
				if (!FaxForwardingEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					FaxForwardingEntries[i].Delete();
				}
			}
			for (int i = 0; i < FaxForwardingDeletedEntries.Length; i++)
			{
				if (!FaxForwardingDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					FaxForwardingDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Changes m_UserID on live entries only; the rows change at the next UpdateDataSet or
		/// GetBoundDataRow.
		/// </summary>
		public virtual  void SetForeignKey(Int32 valueUserID)
		{
			for (int i = 0; i < FaxForwardingEntries.Length; i++)
			{
				FaxForwardingEntries[i].SetForeignKey(valueUserID);
			}
		}

		#region Persistence support
		#region TEntries

		/// <summary>
		/// Holds one FaxForwarding row. Init sets the flags for Address and Data, and CreateDataRow
		/// and ExecuteChanges honour them; the flags for FaxForwardingID, UserID and Type are never
		/// set, so those columns are copied as plain values.
		/// </summary>
		[DataContract]
		public  class TFaxForwardingEntry
		{
			//source table FaxForwarding
			//! Persistence FaxForwarding Member m_DataRowId
			[DataMember]
  			public System.Guid m_DataRowId;
			//! Persistence FaxForwarding Member m_FaxForwardingID
			[DataMember]
  			public System.Int32 m_FaxForwardingID;
			//! Persistence FaxForwarding Member m_FaxForwardingID_Is_Null
			[DataMember]
  			public bool m_FaxForwardingID_Is_Null;
			//! Persistence FaxForwarding Member m_UserID
			[DataMember]
  			public System.Int32 m_UserID;
			//! Persistence FaxForwarding Member m_UserID_Is_Null
			[DataMember]
  			public bool m_UserID_Is_Null;
			//! Persistence FaxForwarding Member m_Type
			[DataMember]
  			public System.Int16 m_Type;
			//! Persistence FaxForwarding Member m_Type_Is_Null
			[DataMember]
  			public bool m_Type_Is_Null;
			//! Persistence FaxForwarding Member m_Address
			[DataMember]
  			public System.String m_Address;
			//! Persistence FaxForwarding Member m_Address_Is_Null
			[DataMember]
  			public bool m_Address_Is_Null;
			//! Persistence FaxForwarding Member m_Data
			[DataMember]
  			public System.String m_Data;
			//! Persistence FaxForwarding Member m_Data_Is_Null
			[DataMember]
  			public bool m_Data_Is_Null;

			public TFaxForwardingEntry()
			{
			}
			public TFaxForwardingEntry(DataSetUser.FaxForwardingRow dataRow)
			{
				Init(dataRow, true);
			}
			public TFaxForwardingEntry(DataSetUser.FaxForwardingRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			public virtual  void Init(DataSetUser.FaxForwardingRow dataRow)
			{
				Init (dataRow, true);
			}
			/// <summary>
			/// forUpdate true registers the row so edits can be written back; false leaves a
			/// snapshot keyed by Guid.Empty.
			/// </summary>
			public virtual  void Init(DataSetUser.FaxForwardingRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = System.Guid.Empty;
				}
				m_FaxForwardingID = ((System.Int32)dataRow.FaxForwardingID);
				m_UserID = ((System.Int32)dataRow.UserID);
				m_Type = ((System.Int16)dataRow.Type);
				// When the column is DBNull, only the flag is set and m_Address keeps its previous
				// value.
				m_Address_Is_Null = dataRow.IsAddressNull();
				if (!dataRow.IsAddressNull()) {
					m_Address = ((System.String)dataRow.Address);
				}
				m_Data_Is_Null = dataRow.IsDataNull();
				if (!dataRow.IsDataNull()) {
					m_Data = ((System.String)dataRow.Data);
				}

			}
			/// <summary>
			/// FaxForwardingID is not copied, so the new row keeps whatever value
			/// NewFaxForwardingRow gives it, not the entry's ID.
			/// </summary>
			public virtual  DataSetUser.FaxForwardingRow CreateDataRow(DataSetUser.FaxForwardingDataTable dataTable)
			{
				DataSetUser.FaxForwardingRow row = dataTable.NewFaxForwardingRow();

				row.UserID = m_UserID;
				row.Type = m_Type;
				if (m_Address_Is_Null) {
					row.SetAddressNull();
				} else {
					row.Address = m_Address;
				}
				if (m_Data_Is_Null) {
					row.SetDataNull();
				} else {
					row.Data = m_Data;
				}

				return row;
			}
			//internal
			internal virtual  void ExecuteChanges(ref DataSetUser.FaxForwardingRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Writes UserID, Type, Address and Data only where they differ from the row;
			/// FaxForwardingID is never written. On any exception, RejectChanges undoes every edit
			/// made to the row since its last AcceptChanges, and the exception is rethrown.
			/// </summary>
			internal virtual  void ExecuteChanges(ref DataSetUser.FaxForwardingRow dataRow, bool SetNull)
			{
				DataSetUser ds = (DataSetUser) dataRow.Table.DataSet;
				try
				{
					if (!this.m_UserID.Equals(dataRow.UserID)) {
					dataRow.UserID = this.m_UserID;
				}
				if (!this.m_Type.Equals(dataRow.Type)) {
					dataRow.Type = this.m_Type;
				}
				// For example, with m_Address "a" and a DBNull row value, "a" is written. With the
				// null flag set and a row value of "b", the value is cleared only when SetNull is
				// true, which the one-argument overload passes.
				if (!this.m_Address_Is_Null) {
					if (dataRow.IsAddressNull() || (!this.m_Address.Equals(dataRow.Address))) {
						dataRow.Address = this.m_Address;
					}
				} else if (!dataRow.IsAddressNull()) {
					if (SetNull)
					{
						dataRow.SetAddressNull();
					}
				}
				if (!this.m_Data_Is_Null) {
					if (dataRow.IsDataNull() || (!this.m_Data.Equals(dataRow.Data))) {
						dataRow.Data = this.m_Data;
					}
				} else if (!dataRow.IsDataNull()) {
					if (SetNull)
					{
						dataRow.SetDataNull();
					}
				}
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			// public
			public virtual  DataSetUser.FaxForwardingRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			public virtual  DataSetUser.FaxForwardingRow GetBoundDataRow(bool applyChanges)
			{
				// The store lookup by m_DataRowId returns the registered row; a detached row means
				// the entry is stale and raises a concurrency exception.
				DataSetUser.FaxForwardingRow dataRow = (DataSetUser.FaxForwardingRow)((DataRowStore.Instance[m_DataRowId]).dataRow);
				if ((dataRow).RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxForwardingEntry is no longer valid.", false);
				}
				// Deleted rows are returned without writes, because setting values on a deleted
				// DataRow throws.
				if (applyChanges && (dataRow).RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			public virtual  DataSetUser GetBoundDataSet()
			{
				try
				{
					// Any exception during lookup or cast is reported as the same concurrency
					// exception.
					return (DataSetUser) (DataRowStore.Instance[m_DataRowId].dataRow).Table.DataSet;
				}
				catch (Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxForwardingEntry is no longer valid.", false);
				}
			}

			public virtual  DataSetUser.FaxForwardingRow GetUnboundDataRow()
			{
				DataSetUser ds = new DataSetUser();
				return CreateDataRow(ds.FaxForwarding);
			}
			public virtual  DataSetUser.FaxForwardingRow AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.FaxForwardingRow dataRow = CreateDataRow(dataSet.FaxForwarding);
				dataSet.FaxForwarding.AddFaxForwardingRow(dataRow);
				return dataRow;
			}
			/// <summary>
			/// GetBoundDataRow applies pending field values before the row is marked deleted; a row
			/// in the Added state is detached by this call.
			/// </summary>
			public virtual void Delete()
			{
				(GetBoundDataRow()).Delete();
			}
			/// <summary>
			/// Changes only the field; it reaches the row at the next ExecuteChanges.
			/// </summary>
			public virtual void SetForeignKey(Int32 valueUserID)
			{
				m_UserID = valueUserID;
			}
		}

		#endregion
		#endregion
	}
}
