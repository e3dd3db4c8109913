/*
 * Carries the rows of a user data set's InternalNumbers table across a data-contract boundary and
 * writes client changes back. The list constructors wrap each row in a TInternalNumberEntry. The
 * entry either registers the row in DataRowStore to get a Guid handle or stays unbound with
 * Guid.Empty, and the entries are copied into a serializable array. On the way back, UpdateDataSet
 * adds unbound entries as new rows, pushes field values into bound rows through GetBoundDataRow
 * and ExecuteChanges, and deletes the rows behind the deleted array. SetForeignKey has to run
 * before UpdateDataSet for a new UserID to reach the rows.
 */
namespace RenviLix.Transport.Users
{
	using System;
	using System.Security;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using System.Xml.Xsl;
	using System.Data;
	using System.Collections;
	using LanvaNex.Datamanager;
	
	
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TInternalNumberEnum : RenviLix.Transport.TEnum
	{
		/// <summary>
		/// Live entries, in the order of their source rows; UpdateDataSet either adds or updates a
		/// row for each one.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public TInternalNumberEnum.TInternalNumberEntry[] InternalNumbersEntries;
		
		/// <summary>
		/// Every constructor sets this to an empty array, so any content arrives through the data
		/// contract or direct assignment; UpdateDataSet and Delete delete the bound rows behind
		/// these entries.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public TInternalNumberEnum.TInternalNumberEntry[] InternalNumbersDeletedEntries;
		
		/// <summary>
		/// Leaves both arrays null; they must be assigned before UpdateDataSet, Delete or
		/// SetForeignKey, which index them without null checks.
		/// </summary>
		public TInternalNumberEnum()
		{
		}
		
		// Constructor for update
		public TInternalNumberEnum(DataSetUser dataSet) : 
				this(dataSet, true)
		{
		}
		
		/// <summary>
		/// With forUpdate true each row is registered in DataRowStore and the entry keeps its Guid;
		/// with false the entries are unbound and UpdateDataSet adds them as new rows. Entry i is
		/// built from InternalNumbers.Rows[i].
		/// </summary>
		public TInternalNumberEnum(DataSetUser dataSet, bool forUpdate)
		{
			int i;
			// Retrieve data
			for(i=0; (i < dataSet.InternalNumbers.Rows.Count); i=(i + 1))
			{
				this.objectList.Add(new TInternalNumberEnum.TInternalNumberEntry(((DataSetUser.InternalNumbersRow)(dataSet.InternalNumbers.Rows[i])), forUpdate));
			}
			// Create array
			InternalNumbersEntries = new TInternalNumberEnum.TInternalNumberEntry[this.objectList.Count];
			// Convert ArrayList to array
			for(i=0; (i < this.objectList.Count); i=(i + 1))
			{
				// objectList is inherited from TEnum and only stages the entries here; the typed
				// array is the member that gets serialized.
				InternalNumbersEntries[i] = ((TInternalNumberEnum.TInternalNumberEntry)(this.objectList[i]));
			}
			InternalNumbersDeletedEntries = new TInternalNumberEnum.TInternalNumberEntry[0];
		}
		
		// Constructor for getting a list
		public TInternalNumberEnum(DataRow[] rows)
		{
			int i;
			// Uses the one-argument entry constructor, whose Init passes forUpdate true, so these
			// entries are bound despite the label. Each row must be an InternalNumbersRow, or the
			// cast throws InvalidCastException.
			for(i=0; (i < rows.Length); i=(i + 1))
			{
				this.objectList.Add(new TInternalNumberEnum.TInternalNumberEntry(((DataSetUser.InternalNumbersRow)(rows[i]))));
			}
			// Create array
			InternalNumbersEntries = new TInternalNumberEnum.TInternalNumberEntry[this.objectList.Count];
			// Convert ArrayList to array
			for(i=0; (i < this.objectList.Count); i=(i + 1))
			{
				InternalNumbersEntries[i] = ((TInternalNumberEnum.TInternalNumberEntry)(this.objectList[i]));
			}
			InternalNumbersDeletedEntries = new TInternalNumberEnum.TInternalNumberEntry[0];
		}
		
		// Constructor for getting a list
		public TInternalNumberEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			// Lets the caller choose binding: three rows with forUpdate false give three entries
			// with Guid.Empty, and a later UpdateDataSet appends three new rows to its data set.
			for(i=0; (i < rows.Length); i=(i + 1))
			{
				this.objectList.Add(new TInternalNumberEnum.TInternalNumberEntry(((DataSetUser.InternalNumbersRow)(rows[i])), forUpdate));
			}
			// Create array
			InternalNumbersEntries = new TInternalNumberEnum.TInternalNumberEntry[this.objectList.Count];
			// Convert ArrayList to array
			for(i=0; (i < this.objectList.Count); i=(i + 1))
			{
				InternalNumbersEntries[i] = ((TInternalNumberEnum.TInternalNumberEntry)(this.objectList[i]));
			}
			InternalNumbersDeletedEntries = new TInternalNumberEnum.TInternalNumberEntry[0];
		}
		
		/// <summary>
		/// Only unbound entries land in ds; a bound entry is updated in whichever data set its
		/// stored row belongs to, found through DataRowStore.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds)
		{
			for(int i=0; i < InternalNumbersEntries.Length; i=(i + 1))
			{
				// Guid.Empty marks an entry never registered in DataRowStore, so CreateDataRow
				// builds a fresh row from its fields.
				if (InternalNumbersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					InternalNumbersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is ignored; the call is made so that ExecuteChanges copies
					// the entry's fields into the bound row, and it throws SDBConcurrencyException
					// if that row is detached.
					InternalNumbersEntries[i].GetBoundDataRow();
				}
			}
			for(int i=0; i < InternalNumbersDeletedEntries.Length; i=(i + 1))
			{
				// A deleted entry without a row id never had a stored row, so there is nothing to
				// delete.
				if (!InternalNumbersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					InternalNumbersDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Each entry is looked up through its bound row; an unbound entry has none and is skipped.
		/// </summary>
		public virtual void Delete()
		{
			for(int i=0; i < InternalNumbersEntries.Length; i=(i + 1))
			{
				if (!InternalNumbersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					InternalNumbersEntries[i].Delete();
				}
			}
			for(int i=0; i < InternalNumbersDeletedEntries.Length; i=(i + 1))
			{
				if (!InternalNumbersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					InternalNumbersDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Only live entries get the new UserID; entries in the deleted array keep theirs.
		/// </summary>
		public virtual void SetForeignKey(int valueUserID)
		{
			for(int i=0; i < InternalNumbersEntries.Length; i=(i + 1))
			{
				InternalNumbersEntries[i].SetForeignKey(valueUserID);
			}
		}
		
		// Wrapping of an InternalNumbers entry
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TInternalNumberEntry
		{
			/// <summary>
			/// Handle returned by DataRowStore.Add; Guid.Empty means unbound, which makes
			/// UpdateDataSet add the entry as a new row.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Guid m_DataRowId;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public int m_InternalNumberID;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_InternalNumberID_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_Number;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_Number_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_Hide;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_Hide_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public int m_UserID;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_UserID_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_IsFaxNumber;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_IsFaxNumber_Is_Null;
			
			public TInternalNumberEntry()
			{
			}
			
			// Constructor for unbound data
			public TInternalNumberEntry(DataSetUser.InternalNumbersRow dataRow)
			{
				Init(dataRow);
			}
			
			// Constructor for unbound data or the purpose of update
			public TInternalNumberEntry(DataSetUser.InternalNumbersRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetUser.InternalNumbersRow dataRow)
			{
				Init(dataRow, true);
			}
			
			public virtual void Init(DataSetUser.InternalNumbersRow dataRow, bool forUpdate)
			{
				// For new DataRow do not bind
				if ((forUpdate == true))
				{
					// Registering yields the Guid that GetBoundDataRow, GetBoundDataSet and Delete
					// later use to find this row again.
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					this.m_DataRowId = System.Guid.Empty;
				}
				this.m_InternalNumberID = dataRow.InternalNumberID;
				
				this.m_Number = dataRow.Number;
				
				this.m_Hide = dataRow.Hide;
				
				// UserID is the only column here read through a null test; when it is null,
				// m_UserID keeps its previous value (0 for a fresh entry) and only the flag
				// records the null.
				this.m_UserID_Is_Null = dataRow.IsUserIDNull();
				if ((dataRow.IsUserIDNull() == false))
				{
					this.m_UserID = dataRow.UserID;
				}
				this.m_IsFaxNumber = dataRow.IsFaxNumber;
			}
			
			// Update DataSet
			public virtual DataSetUser.InternalNumbersRow CreateDataRow(DataSetUser.InternalNumbersDataTable dataTable)
			{
				// Create new DataRow
				DataSetUser.InternalNumbersRow dataRow = dataTable.NewInternalNumbersRow();
				// Set data
				dataRow.Number = this.m_Number;
				
				dataRow.Hide = this.m_Hide;
				
				// UserID follows its flag, storing DBNull through SetUserIDNull when the flag is
				// true; Number, Hide and IsFaxNumber are copied as they stand.
				if ((this.m_UserID_Is_Null == true))
				{
					dataRow.SetUserIDNull();
				}
				else
				{
					dataRow.UserID = this.m_UserID;
				}
				dataRow.IsFaxNumber = this.m_IsFaxNumber;
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetUser.InternalNumbersRow dataRow)
			{
				// Forward to FW interface
				ExecuteChanges(ref dataRow, true);
			}
			
			// Update DataSet
			internal virtual void ExecuteChanges(ref DataSetUser.InternalNumbersRow dataRow, bool SetNull)
			{
				// Get DataSet
				DataSetUser dataSet = ((DataSetUser)(dataRow.Table.DataSet));
				// Each value is written only when it differs from the row's current one, so
				// unchanged columns are not assigned; string comparison is ordinal and case
				// sensitive.
				try
				{
					// Set data
					if ((this.m_Number.Equals(dataRow.Number) == false))
					{
						dataRow.Number = this.m_Number;
					}
					if ((this.m_Hide.Equals(dataRow.Hide) == false))
					{
						dataRow.Hide = this.m_Hide;
					}
					// A non-null entry UserID is written when the row is null or holds another id,
					// e.g. entry 7 over row 5 writes 7. A null entry clears the row only when
					// SetNull is true; otherwise the row keeps its value.
					if ((this.m_UserID_Is_Null == false))
					{
						if (((dataRow.IsUserIDNull() == true) 
									|| (this.m_UserID.Equals(dataRow.UserID) == false)))
						{
							dataRow.UserID = this.m_UserID;
						}
					}
					else
					{
						if ((dataRow.IsUserIDNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetUserIDNull();
							}
						}
					}
					if ((this.m_IsFaxNumber.Equals(dataRow.IsFaxNumber) == false))
					{
						dataRow.IsFaxNumber = this.m_IsFaxNumber;
					}
				}
				catch (Exception e)
				{
					// Roll back changes, if an exception occur during processing
					if ((dataRow != null))
					{
						// RejectChanges reverts the whole row to its last accepted values,
						// including columns set earlier in this call; throw then rethrows the
						// original exception with its stack.
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			
			public virtual DataSetUser.InternalNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			
			public virtual DataSetUser.InternalNumbersRow GetBoundDataRow(bool applyChanges)
			{
				// Get the DataRow
				DataSetUser.InternalNumbersRow dataRow = ((DataSetUser.InternalNumbersRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
				// Test, if the DataRow is still valid
				if ((dataRow.RowState == System.Data.DataRowState.Detached))
				{
					// A detached row is no longer in any table, so the entry's handle no longer
					// points at live data.
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
				}
				// A row already marked Deleted skips ExecuteChanges, because ADO.NET throws when
				// values of a deleted row are read or set.
				if (((applyChanges == true) 
								&& (dataRow.RowState != System.Data.DataRowState.Deleted)))
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			
			public virtual DataSetUser GetBoundDataSet()
			{
				try
				{
					// Any exception while resolving the stored row, its table or its data set is
					// reported as SDBConcurrencyException.
					return ((DataSetUser)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
				}
				catch (Exception ex)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
				}
			}
			
			public virtual DataSetUser.InternalNumbersRow GetUnboundDataRow()
			{
				// Creates a fresh data set on each call and never adds the row to its table, so
				// the row stays Detached and is not registered in DataRowStore.
				DataSetUser dataSet = new DataSetUser();
				return this.CreateDataRow(dataSet.InternalNumbers);
			}
			
			public virtual DataSetUser.InternalNumbersRow AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.InternalNumbersRow dataRow = this.CreateDataRow(dataSet.InternalNumbers);
				// The row enters the Added state; m_DataRowId is not changed, and the row is not
				// registered in DataRowStore.
				dataSet.InternalNumbers.AddInternalNumbersRow(dataRow);
				return dataRow;
			}
			
			public virtual void Delete()
			{
				// GetBoundDataRow() first applies this entry's values unless the row is already
				// Deleted; DataRow.Delete then detaches a row in the Added state and marks any
				// other row as Deleted.
				this.GetBoundDataRow().Delete();
			}
			
			public virtual void SetForeignKey(int valueUserID)
			{
				// Sets the UserID field and clears m_UserID_Is_Null, so CreateDataRow and
				// ExecuteChanges write the new UserID.
				this.m_UserID = valueUserID;
				this.m_UserID_Is_Null = false;
			}
		}
	}
}
