using System;
using System.Data;
using System.Data.SqlClient;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs 
{
	#region Transport classes
	/// <summary>
	/// The endpoint response class that is used to transfer multiple TFaxJobStatusEntry objects.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TFaxJobStatusEnum : TEnum
	{
		/// <summary>Holds the enumerable TFaxJobStatusEntry objects.</summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TFaxJobStatusEntry[] FaxJobStatusEntries;

		/// <summary>Holds the enumerable TFaxJobStatusEntry objects that are marked for deletion.</summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TFaxJobStatusEntry[] FaxJobStatusDeletedEntries;

		/// <summary>The standard constructor.</summary>
		public TFaxJobStatusEnum() 
		{
		} // constructor

		/// <summary>Creates a TFaxJobStatusEnum object based on the Data held within the dataset provided.</summary>
		/// <param name="dataSet">DataSetFaxServer</param>
		public TFaxJobStatusEnum(DataSetFaxServer dataSet)
			: this(dataSet, true)
		{
		} // constructor

		/// <summary>Creates a TFaxJobStatusEnum object based on the Data held within the dataset provided.</summary>
		/// <param name="dataSet">DataSetFaxServer</param>
		/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
		public TFaxJobStatusEnum(DataSetFaxServer dataSet, bool forUpdate)
		{
			int i;
			for (i=0; i<dataSet.FaxJobStatus.Rows.Count; i++)
			{
				// Each row becomes an entry whose m_DataRowId is Guid.Empty (Init clears it), so
				// UpdateDataSet treats these entries as new rows unless the id is filled in from
				// the DataRowStore before the object goes back to a client.
				this.objectList.Add( new TFaxJobStatusEntry( (DataSetFaxServer.FaxJobStatusRow) dataSet.FaxJobStatus.Rows[i], forUpdate ) );
			} // for
			// objectList comes from TEnum; it is copied into a typed array because only the
			// DataMember arrays are serialized. With zero rows both arrays are empty rather than
			// null.
			this.FaxJobStatusEntries = new TFaxJobStatusEntry[ objectList.Count ];
			for (i=0; i<objectList.Count; i++)
			{
				this.FaxJobStatusEntries[i] = (TFaxJobStatusEntry)this.objectList[i];
			} // for
			// An empty array rather than null, so UpdateDataSet and Delete can loop over it
			// without a null check after a round trip.
			this.FaxJobStatusDeletedEntries = new TFaxJobStatusEntry[0]; // No deleted items
		} // constructor

		/// <summary>Populates the structure with the given set of rows.</summary>
		/// <param name="rows">Rows of data</param>
		public TFaxJobStatusEnum(DataRow[] rows)
		{
			int i;
			for (i=0; i<rows.Length; i++)
				this.objectList.Add( new TFaxJobStatusEntry( (DataSetFaxServer.FaxJobStatusRow) rows[i] ) );
			this.FaxJobStatusEntries = new TFaxJobStatusEntry[ objectList.Count ];
			for (i=0; i<objectList.Count; i++)
				this.FaxJobStatusEntries[i] = (TFaxJobStatusEntry)this.objectList[i];
			this.FaxJobStatusDeletedEntries = new TFaxJobStatusEntry[0]; // No deleted items
		} // constructor

		/// <summary>Populates the structure with the given set of rows.</summary>
		/// <param name="rows">Rows of data</param>
		/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
		public TFaxJobStatusEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			for (i=0; i<rows.Length; i++)
				this.objectList.Add( new TFaxJobStatusEntry( (DataSetFaxServer.FaxJobStatusRow) rows[i], forUpdate ) );
			this.FaxJobStatusEntries = new TFaxJobStatusEntry[ objectList.Count ];
			for (i=0; i<objectList.Count; i++)
				this.FaxJobStatusEntries[i] = (TFaxJobStatusEntry)this.objectList[i];
			this.FaxJobStatusDeletedEntries = new TFaxJobStatusEntry[0]; // No deleted items
		} // constructor

		/// <summary>updates the DataSetFaxServer object with the incoming data.</summary>
		/// <param name="ds">DataSetFaxServer to be updated</param>
		public virtual void UpdateDataSet(ref DataSetFaxServer ds)
		{
			int i;

			for(i=0; i < this.FaxJobStatusEntries.Length; i++)
			{
				// Guid.Empty marks an entry the client created; any other id must resolve in the
				// DataRowStore, or GetBoundDataRow fails.
				if(this.FaxJobStatusEntries[i].m_DataRowId.Equals(Guid.Empty))
				{ // Add a new row
					this.FaxJobStatusEntries[i].AddToDataSet(ref ds);
				} 
				else
				{ // Update existing data
					// The return value is dropped: the call is made only because
					// GetBoundDataRow(true) copies the entry's values into the bound row.
					this.FaxJobStatusEntries[i].GetBoundDataRow();
				} // if
			} // for

			// Deletions run after additions and updates. A deleted entry with an empty id never
			// had a stored row, so there is nothing to delete and it is skipped.
			for(i=0; i < this.FaxJobStatusDeletedEntries.Length; i++)
			{ // Delete marked rows
				if (!this.FaxJobStatusDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
					this.FaxJobStatusDeletedEntries[i].Delete();
			} // for
		} // UpdateDataSet

		/// <summary>Delete all objects in this enumeration.</summary>
		public virtual void Delete()
		{
			int i;
			// Every entry here must be bound to a stored row; an entry with an empty id goes
			// through the DataRowStore lookup like any other, unlike the guarded loop in
			// UpdateDataSet.
			for (i=0; i < this.FaxJobStatusEntries.Length; i++)
				this.FaxJobStatusEntries[i].Delete();
			for (i=0; i < this.FaxJobStatusDeletedEntries.Length; i++)
				this.FaxJobStatusDeletedEntries[i].Delete();
		} // Delete

		/// <summary>Sets the ForeignKey values in the objects to the rowids of the loaded master in the DataRowStore</summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.FaxJobStatusEntries.Length; i++)
				this.FaxJobStatusEntries[i].SetForeignKey();
		} // SetForeignKey

		/// <summary>
		/// The  response class that is used to transfer TFaxJobStatusEntry objects.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TFaxJobStatusEntry
		{
			/// <summary>m_DataRowId</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public Guid m_DataRowId;

			/// <summary>m_JobID</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_JobID;
			/// <summary>Set to true if m_JobID contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_JobID_Is_Null;

			/// <summary>m_Status</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_Status;
			/// <summary>Set to true if m_Status contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_Status_Is_Null;

			/// <summary>m_StatusString</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_StatusString;
			/// <summary>Set to true if m_StatusString contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_StatusString_Is_Null;

			/// <summary>m_ChannelID</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_ChannelID;
			/// <summary>Set to true if m_ChannelID contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_ChannelID_Is_Null;
			
			/// <summary>The standard constructor</summary>
			public TFaxJobStatusEntry()
			{
			} // Constructor

			/// <summary>Creates a TFaxJobStatusEntry based on a DataSetFaxServer.FaxJobStatusRow object.</summary>
			/// <param name="dataRow">DataSetFaxServer.FaxJobStatusRow object coming from the DataBase.</param>
			public TFaxJobStatusEntry(DataSetFaxServer.FaxJobStatusRow dataRow)
			{
				this.Init(dataRow, true);
			} // Constructor

			/// <summary>Creates a TFaxJobStatusEntry based on a DataSetFaxServer.FaxJobStatusRow object.</summary>
			/// <param name="dataRow">DataSetFaxServer.FaxJobStatusRow object coming from the DataBase.</param>
			/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
			public TFaxJobStatusEntry(DataSetFaxServer.FaxJobStatusRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			} // Constructor

			/// <summary>Populates the structure with the given DataRow.</summary>
			/// <param name="dataRow">Active data row</param>
			public virtual void Init(DataSetFaxServer.FaxJobStatusRow dataRow)
			{
				this.Init(dataRow, true);
			} // Init

			/// <summary>Populates the structure with the given DataRow.</summary>
			/// <param name="dataRow">Active data row</param>
			/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
			public virtual void Init(DataSetFaxServer.FaxJobStatusRow dataRow, bool forUpdate)
			{
				// With forUpdate the entry is bound to its row through DataRowStore; else it
				// starts unbound until the caller assigns it.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				// Only ChannelID is null-checked; the typed getters for the other columns are read
				// directly, and the *_Is_Null flags for JobID, Status and StatusString are never
				// set here, so they stay false.
				this.m_JobID = dataRow.JobID;
				this.m_Status = dataRow.Status;
				this.m_StatusString = dataRow.StatusString;
				// The flag is read first so that m_ChannelID is assigned only when the column
				// holds a value and keeps its default 0 otherwise.
				this.m_ChannelID_Is_Null = dataRow.IsChannelIDNull();
				if (!dataRow.IsChannelIDNull()) this.m_ChannelID = dataRow.ChannelID;
			} // Init

			/// <summary>Creates a new unbound data row based on the current values.</summary>
			/// <param name="dataTable">Parent data table</param>
			/// <returns>Data row (DataSetFaxServer.FaxJobStatusRow)</returns>
			public virtual DataSetFaxServer.FaxJobStatusRow CreateDataRow(DataSetFaxServer.FaxJobStatusDataTable dataTable)
			{
				DataSetFaxServer.FaxJobStatusRow dataRow = dataTable.NewFaxJobStatusRow();

				// JobID is not copied, so a new row gets whatever the table gives it by default
				// rather than the client's m_JobID.
				dataRow.Status = this.m_Status;
				dataRow.StatusString = this.m_StatusString;
				// The null flag wins over m_ChannelID: when it is true, any value in m_ChannelID
				// is ignored.
				if (this.m_ChannelID_Is_Null) dataRow.SetChannelIDNull();
				else dataRow.ChannelID = this.m_ChannelID;

				return dataRow;
			} // CreateDataRow

			/// <summary>Executes the changes on a given data row.</summary>
			/// <param name="dataRow">Data row to be changed (DataSetFaxServer.FaxJobStatusRow)</param>
			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxJobStatusRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			} // ExecuteChanges

			/// <summary>Executes the changes on a given data row.</summary>
			/// <param name="dataRow">Data row to be changed (DataSetFaxServer.FaxJobStatusRow)</param>
			/// <param name="SetNull">If set to true will set a value to NULL.</param>
			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxJobStatusRow dataRow, bool SetNull) 
			{
				DataSetFaxServer scr = (DataSetFaxServer) dataRow.Table.DataSet;
				try 
				{
					// Each column is written only when it differs, so unchanged columns do not
					// take a new value in the row.
					if (!this.m_Status.Equals( dataRow.Status ) )
						dataRow.Status = this.m_Status;
					// m_StatusString must not be null here, or the Equals call throws and the
					// catch rolls the row back.
					if (!this.m_StatusString.Equals( dataRow.StatusString ) )
						dataRow.StatusString = this.m_StatusString;
					if (!this.m_ChannelID_Is_Null)
					{
						// When the row's ChannelID is null, reading dataRow.ChannelID would throw,
						// so the null test has to come first in the condition.
						if (dataRow.IsChannelIDNull() || !this.m_ChannelID.Equals( dataRow.ChannelID ) )
							dataRow.ChannelID = this.m_ChannelID;
					}
					else if (!dataRow.IsChannelIDNull())
					{
						// With SetNull false, a null ChannelID from the client leaves the stored
						// value as it is instead of clearing it.
						if (SetNull) dataRow.SetChannelIDNull();
					}
				} // try
				catch (Exception) 
				{
					// RejectChanges rolls back every pending change on the row since its last
					// AcceptChanges, including changes made before this call, not only the ones
					// this method wrote.
					if (dataRow != null) dataRow.RejectChanges();
					throw; // Rethrow
				} // catch
			} // ExecuteChanges

			/// <summary>Returns the connected data row from the DataRowStore. The connected data row will be updated based on any change in this structure.</summary>
			/// <returns>Data row (DataSetFaxServer.FaxJobStatusRow)</returns>
			public virtual DataSetFaxServer.FaxJobStatusRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			} // GetBoundDataRow()

			/// <summary>Returns the connected data row from the DataRowStore. Changes are applied to the data row only if requested.</summary>
			/// <param name="applyChanges">applies the changes to the data row</param>
			/// <returns>Data row (DataSetFaxServer.FaxJobStatusRow)</returns>
			public virtual DataSetFaxServer.FaxJobStatusRow GetBoundDataRow(bool applyChanges)
			{
				DataSetFaxServer.FaxJobStatusRow dataRow = (DataSetFaxServer.FaxJobStatusRow) DataRowStore.Instance[this.m_DataRowId].dataRow;
				// A Detached row has been removed from its table, so the entry no longer refers to
				// stored data and is reported as a concurrency conflict.
				if (dataRow.RowState == DataRowState.Detached) throw new SDBConcurrencyException("TFaxJobStatusEntry is no longer valid.", false);
				// A row already marked Deleted has no current version to write to, so changes are
				// applied only to rows that are not deleted.
				if (applyChanges && (dataRow.RowState != DataRowState.Deleted)) this.ExecuteChanges(ref dataRow);
				
				return dataRow;
			} // GetBoundDataRow()

			/// <summary>Returns the connected dataset from the DataRowStore.</summary>
			/// <returns>DataSet</returns>
			public virtual DataSetFaxServer GetBoundDataSet()
			{
				try
				{
					// Any failure in the lookup, such as an unknown id, is reported as the same
					// concurrency exception.
					return (DataSetFaxServer) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet; // This doesn't change anything
				} // try
				catch (Exception) { throw new SDBConcurrencyException("TFaxJobStatusEntry is no longer valid.", false); }
			} // GetBoundDataSet

			/// <summary>Returns an unbound data row that contains the current changes applied to it.</summary>
			/// <returns>Data row (DataSetFaxServer.FaxJobStatusRow)</returns>
			public virtual DataSetFaxServer.FaxJobStatusRow GetUnboundDataRow()
			{
				// A fresh dataset is created for every call, so the returned row belongs to a
				// table of its own and is never added to it.
				DataSetFaxServer dataSet = new DataSetFaxServer();
				return this.CreateDataRow(dataSet.FaxJobStatus);
			} // GetUnboundDataRow

			/// <summary>Creates a data row from the TFaxJobStatusEntry structure an adds it to the dataset.</summary>
			/// <param name="dataSet">DataSetFaxServer</param>
			/// <returns>Data row (DataSetFaxServer.FaxJobStatusRow)</returns>
			public virtual DataSetFaxServer.FaxJobStatusRow AddToDataSet(ref DataSetFaxServer dataSet)
			{
				DataSetFaxServer.FaxJobStatusRow dataRow = this.CreateDataRow(dataSet.FaxJobStatus);
				dataSet.FaxJobStatus.AddFaxJobStatusRow(dataRow);
				return dataRow;
			} // AddToDataSet

			/// <summary>Mark for deletion.</summary>
			public virtual void Delete()
			{
				// This goes through GetBoundDataRow(), which first writes this entry's values into
				// the row and only then marks it Deleted.
				this.GetBoundDataRow().Delete();
			} // Delete
			/// <summary>Sets the ForeignKey values in the object to the rowids of the loaded master in the DataRowStore</summary>
			public virtual void SetForeignKey()
			{
			} // SetForeignKey
		} // class FaxJobStatusEntry
	} // class TFaxJobStatusEnum
	#endregion
}
