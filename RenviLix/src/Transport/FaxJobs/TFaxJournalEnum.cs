using System;
using System.Data;
using System.Data.SqlClient;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs 
{
	#region Transport classes
	/// <summary>
	/// The endpoint response class that is used to transfer multiple TFaxJournalEntry objects.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TFaxJournalEnum : TEnum
	{
		/// <summary>Holds the enumerable TFaxJournalEntry objects.</summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TFaxJournalEntry[] FaxJournalEntries;

		/// <summary>Holds the enumerable TFaxJournalEntry objects that are marked for deletion.</summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TFaxJournalEntry[] FaxJournalDeletedEntries;

		/// <summary>The standard constructor.</summary>
		public TFaxJournalEnum() 
		{
		} // constructor

		/// <summary>Creates a TFaxJournalEnum object based on the Data held within the dataset provided.</summary>
		/// <param name="dataSet">DataSetFaxServer</param>
		public TFaxJournalEnum(DataSetFaxServer dataSet)
			: this(dataSet, true)
		{
		} // constructor

		/// <summary>Creates a TFaxJournalEnum object based on the Data held within the dataset provided.</summary>
		/// <param name="dataSet">DataSetFaxServer</param>
		/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
		public TFaxJournalEnum(DataSetFaxServer dataSet, bool forUpdate)
		{
			int i;
			for (i=0; i<dataSet.FaxJournal.Rows.Count; i++)
				this.objectList.Add( new TFaxJournalEntry( (DataSetFaxServer.FaxJournalRow) dataSet.FaxJournal.Rows[i], forUpdate ) );
			// objectList comes from TEnum; it is copied into a typed array because only the
			// DataMember arrays are serialized. With zero rows the array is empty, not null.
			this.FaxJournalEntries = new TFaxJournalEntry[ objectList.Count ];
			for (i=0; i<objectList.Count; i++)
				this.FaxJournalEntries[i] = (TFaxJournalEntry)this.objectList[i];
			// An empty array rather than null, so UpdateDataSet and Delete can loop over it
			// without a null check.
			this.FaxJournalDeletedEntries = new TFaxJournalEntry[0]; // No deleted items
		} // constructor

		/// <summary>Populates the structure with the given set of rows.</summary>
		/// <param name="rows">Rows of data</param>
		public TFaxJournalEnum(DataRow[] rows)
		{
			int i;
			for (i=0; i<rows.Length; i++)
				this.objectList.Add( new TFaxJournalEntry( (DataSetFaxServer.FaxJournalRow) rows[i] ) );
			this.FaxJournalEntries = new TFaxJournalEntry[ objectList.Count ];
			for (i=0; i<objectList.Count; i++)
				this.FaxJournalEntries[i] = (TFaxJournalEntry)this.objectList[i];
			this.FaxJournalDeletedEntries = new TFaxJournalEntry[0]; // No deleted items
		} // constructor

		/// <summary>Populates the structure with the given set of rows.</summary>
		/// <param name="rows">Rows of data</param>
		/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
		public TFaxJournalEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			for (i=0; i<rows.Length; i++)
				this.objectList.Add( new TFaxJournalEntry( (DataSetFaxServer.FaxJournalRow) rows[i], forUpdate ) );
			this.FaxJournalEntries = new TFaxJournalEntry[ objectList.Count ];
			for (i=0; i<objectList.Count; i++)
				this.FaxJournalEntries[i] = (TFaxJournalEntry)this.objectList[i];
			this.FaxJournalDeletedEntries = new TFaxJournalEntry[0]; // No deleted items
		} // constructor

		/// <summary>updates the DataSetFaxServer object with the incoming data.</summary>
		/// <param name="ds">DataSetFaxServer to be updated</param>
		public virtual void UpdateDataSet(ref DataSetFaxServer ds)
		{
			int i;

			for(i=0; i < this.FaxJournalEntries.Length; i++)
			{
				// Guid.Empty marks an entry the client created; any other id has to resolve in the
				// DataRowStore, or the lookup in GetBoundDataRow fails.
				if(this.FaxJournalEntries[i].m_DataRowId.Equals(Guid.Empty))
				{ // Add a new row
					this.FaxJournalEntries[i].AddToDataSet(ref ds);
				} 
				else
				{ // Update existing data
					// The return value is dropped; the call is made only because
					// GetBoundDataRow(true) copies the entry's values into the bound row.
					this.FaxJournalEntries[i].GetBoundDataRow();
				} // if
			} // for

			// Deletions run after additions and updates. An entry with an empty id never had a
			// stored row, so there is nothing to delete and it is skipped.
			for(i=0; i < this.FaxJournalDeletedEntries.Length; i++)
			{ // Delete marked rows
				if (!this.FaxJournalDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
					this.FaxJournalDeletedEntries[i].Delete();
			} // for
		} // UpdateDataSet

		/// <summary>Delete all objects in this enumeration.</summary>
		public virtual void Delete()
		{
			int i;
			// Every entry here must already be bound; unlike UpdateDataSet, there is no check for
			// Guid.Empty before the lookup.
			for (i=0; i < this.FaxJournalEntries.Length; i++)
				this.FaxJournalEntries[i].Delete();
			for (i=0; i < this.FaxJournalDeletedEntries.Length; i++)
				this.FaxJournalDeletedEntries[i].Delete();
		} // Delete

		/// <summary>Sets the ForeignKey values in the objects to the rowids of the loaded master in the DataRowStore</summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.FaxJournalEntries.Length; i++)
				this.FaxJournalEntries[i].SetForeignKey();
		} // SetForeignKey

		/// <summary>
		/// The  response class that is used to transfer TFaxJournalEntry objects.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TFaxJournalEntry
		{
			/// <summary>m_DataRowId</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public Guid m_DataRowId;

			/// <summary>m_JournalEntryID</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_JournalEntryID;
			/// <summary>Set to true if m_JournalEntryID contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_JournalEntryID_Is_Null;

			/// <summary>m_JobID</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_JobID;
			/// <summary>Set to true if m_JobID contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_JobID_Is_Null;

			/// <summary>m_Date</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public System.DateTime m_Date;
			/// <summary>Set to true if m_Date contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_Date_Is_Null;

			/// <summary>m_Direction</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_Direction;
			/// <summary>Set to true if m_Direction contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_Direction_Is_Null;

			/// <summary>m_OwnerName</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_OwnerName;
			/// <summary>Set to true if m_OwnerName contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_OwnerName_Is_Null;

			/// <summary>m_CallingNumber</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_CallingNumber;
			/// <summary>Set to true if m_CallingNumber contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_CallingNumber_Is_Null;

			/// <summary>m_CalledNumber</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_CalledNumber;
			/// <summary>Set to true if m_CalledNumber contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_CalledNumber_Is_Null;

			/// <summary>m_Status</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_Status;
			/// <summary>Set to true if m_Status contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_Status_Is_Null;

			/// <summary>m_Pages</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_Pages;
			/// <summary>Set to true if m_Pages contains a null value.</summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_Pages_Is_Null;
			
			/// <summary>The standard constructor</summary>
			public TFaxJournalEntry()
			{
			} // Constructor

			/// <summary>Creates a TFaxJournalEntry based on a DataSetFaxServer.FaxJournalRow object.</summary>
			/// <param name="dataRow">DataSetFaxServer.FaxJournalRow object coming from the DataBase.</param>
			public TFaxJournalEntry(DataSetFaxServer.FaxJournalRow dataRow)
			{
				this.Init(dataRow, true);
			} // Constructor

			/// <summary>Creates a TFaxJournalEntry based on a DataSetFaxServer.FaxJournalRow object.</summary>
			/// <param name="dataRow">DataSetFaxServer.FaxJournalRow object coming from the DataBase.</param>
			/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
			public TFaxJournalEntry(DataSetFaxServer.FaxJournalRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			} // Constructor

			/// <summary>Populates the structure with the given DataRow.</summary>
			/// <param name="dataRow">Active data row</param>
			public virtual void Init(DataSetFaxServer.FaxJournalRow dataRow)
			{
				this.Init(dataRow, true);
			} // Init

			/// <summary>Populates the structure with the given DataRow.</summary>
			/// <param name="dataRow">Active data row</param>
			/// <param name="forUpdate">should be set to true if this data will be beeing updated later on otherwise set it to false.</param>
			public virtual void Init(DataSetFaxServer.FaxJournalRow dataRow, bool forUpdate)
			{
				// The row carries no store id, so the entry stays unbound until the caller assigns
				// one.
				this.m_DataRowId = Guid.Empty; // Needs to be filled in from the DataRowStore
				// No column is null-checked: every typed getter is read directly, so a null in any
				// column makes that getter throw. None of the *_Is_Null flags is set here, so they
				// all stay false.
				this.m_JournalEntryID = dataRow.JournalEntryID;
				this.m_JobID = dataRow.JobID;
				this.m_Date = dataRow.Date;
				this.m_Direction = dataRow.Direction;
				this.m_OwnerName = dataRow.OwnerName;
				this.m_CallingNumber = dataRow.CallingNumber;
				this.m_CalledNumber = dataRow.CalledNumber;
				this.m_Status = dataRow.Status;
				this.m_Pages = dataRow.Pages;
			} // Init

			/// <summary>Creates a new unbound data row based on the current values.</summary>
			/// <param name="dataTable">Parent data table</param>
			/// <returns>Data row (DataSetFaxServer.FaxJournalRow)</returns>
			public virtual DataSetFaxServer.FaxJournalRow CreateDataRow(DataSetFaxServer.FaxJournalDataTable dataTable)
			{
				// JournalEntryID is left for the table to fill in, and the *_Is_Null flags are
				// ignored, so a new row always takes the plain field values.
				DataSetFaxServer.FaxJournalRow dataRow = dataTable.NewFaxJournalRow();

				dataRow.JobID = this.m_JobID;
				dataRow.Date = this.m_Date;
				dataRow.Direction = this.m_Direction;
				dataRow.OwnerName = this.m_OwnerName;
				dataRow.CallingNumber = this.m_CallingNumber;
				dataRow.CalledNumber = this.m_CalledNumber;
				dataRow.Status = this.m_Status;
				dataRow.Pages = this.m_Pages;

				return dataRow;
			} // CreateDataRow

			/// <summary>Executes the changes on a given data row.</summary>
			/// <param name="dataRow">Data row to be changed (DataSetFaxServer.FaxJournalRow)</param>
			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxJournalRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			} // ExecuteChanges

			/// <summary>Executes the changes on a given data row.</summary>
			/// <param name="dataRow">Data row to be changed (DataSetFaxServer.FaxJournalRow)</param>
			/// <param name="SetNull">If set to true will set a value to NULL.</param>
			internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxJournalRow dataRow, bool SetNull) 
			{
				// Each column is written only when it differs, so columns that did not change keep
				// their value in the row.
				DataSetFaxServer scr = (DataSetFaxServer) dataRow.Table.DataSet;
				try 
				{
					if (!this.m_JobID.Equals( dataRow.JobID ) )
						dataRow.JobID = this.m_JobID;
					if (!this.m_Date.Equals( dataRow.Date ) )
						dataRow.Date = this.m_Date;
					if (!this.m_Direction.Equals( dataRow.Direction ) )
						dataRow.Direction = this.m_Direction;
					// The string fields must not be null here, or the Equals call throws and the
					// catch rolls the row back; SetNull has no effect in this class.
					if (!this.m_OwnerName.Equals( dataRow.OwnerName ) )
						dataRow.OwnerName = this.m_OwnerName;
					if (!this.m_CallingNumber.Equals( dataRow.CallingNumber ) )
						dataRow.CallingNumber = this.m_CallingNumber;
					if (!this.m_CalledNumber.Equals( dataRow.CalledNumber ) )
						dataRow.CalledNumber = this.m_CalledNumber;
					if (!this.m_Status.Equals( dataRow.Status ) )
						dataRow.Status = this.m_Status;
					if (!this.m_Pages.Equals( dataRow.Pages ) )
						dataRow.Pages = this.m_Pages;
				} // try
				catch (Exception) 
				{
					// RejectChanges rolls back every pending change on the row since its last
					// AcceptChanges, including changes made before this call, not just the ones
					// this method wrote.
					if (dataRow != null) dataRow.RejectChanges();
					throw; // Rethrow
				} // catch
			} // ExecuteChanges

			/// <summary>Returns the connected data row from the DataRowStore. The connected data row will be updated based on any change in this structure.</summary>
			/// <returns>Data row (DataSetFaxServer.FaxJournalRow)</returns>
			public virtual DataSetFaxServer.FaxJournalRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			} // GetBoundDataRow()

			/// <summary>Returns the connected data row from the DataRowStore. Changes are applied to the data row only if requested.</summary>
			/// <param name="applyChanges">applies the changes to the data row</param>
			/// <returns>Data row (DataSetFaxServer.FaxJournalRow)</returns>
			public virtual DataSetFaxServer.FaxJournalRow GetBoundDataRow(bool applyChanges)
			{
				DataSetFaxServer.FaxJournalRow dataRow = (DataSetFaxServer.FaxJournalRow) DataRowStore.Instance[this.m_DataRowId].dataRow;
				// A Detached row has been removed from its table, so the entry no longer refers to
				// stored data and is reported as a concurrency conflict.
				if (dataRow.RowState == DataRowState.Detached) throw new SDBConcurrencyException("TFaxJournalEntry is no longer valid.", false);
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
				catch (Exception) { throw new SDBConcurrencyException("TFaxJournalEntry is no longer valid.", false); }
			} // GetBoundDataSet

			/// <summary>Returns an unbound data row that contains the current changes applied to it.</summary>
			/// <returns>Data row (DataSetFaxServer.FaxJournalRow)</returns>
			public virtual DataSetFaxServer.FaxJournalRow GetUnboundDataRow()
			{
				// A fresh dataset is created for every call, so the returned row belongs to a
				// table of its own and is never added to it.
				DataSetFaxServer dataSet = new DataSetFaxServer();
				return this.CreateDataRow(dataSet.FaxJournal);
			} // GetUnboundDataRow

			/// <summary>Creates a data row from the TFaxJournalEntry structure an adds it to the dataset.</summary>
			/// <param name="dataSet">DataSetFaxServer</param>
			/// <returns>Data row (DataSetFaxServer.FaxJournalRow)</returns>
			public virtual DataSetFaxServer.FaxJournalRow AddToDataSet(ref DataSetFaxServer dataSet)
			{
				DataSetFaxServer.FaxJournalRow dataRow = this.CreateDataRow(dataSet.FaxJournal);
				dataSet.FaxJournal.AddFaxJournalRow(dataRow);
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
		} // class FaxJournalEntry
	} // class TFaxJournalEnum
	#endregion
}
