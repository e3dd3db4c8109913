/*
 * Carries rows of the InternalNumbers table through data contract serialization and writes client
 * edits back into a DataSetInternalNumbers. The outer enum builds one TInternalNumberEntry per
 * row. Each entry copies the row's columns with null flags and wraps the row's child public-number
 * rows in a TPublicNumberEnum. An entry built for update registers its source row in DataRowStore
 * and keeps the returned Guid, so UpdateDataSet can later find that row and copy changed fields
 * into it. Entries holding Guid.Empty are inserted as new rows instead, and entries in the deleted
 * array are removed only when they still refer to a stored row.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;
using LanvaNex.Datamanager;


namespace RenviLix.Transport.InternalNumbers
{
	[DataContract]
	public class TInternalNumberEnum : TEnum
	{
	/// <summary>
	/// Live entries that are serialized; the constructors fill this from objectList in the same
	/// order as the source rows.
	/// </summary>
	[DataMember]
	public TInternalNumberEntry[] InternalNumbersEntries;
	/// <summary>
	/// Entries removed by the client; every constructor sets this to an empty array, so a freshly
	/// built enum deletes nothing until a caller fills it.
	/// </summary>
	[DataMember]
	public TInternalNumberEntry[] InternalNumbersDeletedEntries;

	
		public TInternalNumberEnum()
		{
		}

		/// <summary>
		/// Passes forUpdate as true, so every entry is bound to its row.
		/// </summary>
		public TInternalNumberEnum(DataSetInternalNumbers dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Walks every row of the InternalNumbers table; with forUpdate false the entries keep
		/// Guid.Empty, and a later UpdateDataSet inserts them as new rows rather than editing the
		/// originals.
		/// </summary>
		public TInternalNumberEnum(DataSetInternalNumbers dataSet, bool forUpdate)
		{
			for (int i = 0; i < dataSet.InternalNumbers.Rows.Count; i++)
			{
				this.objectList.Add(new TInternalNumberEntry((DataSetInternalNumbers.InternalNumbersRow)dataSet.InternalNumbers.Rows[i], forUpdate));
			}
			// The typed array is what gets serialized, so objectList is copied into it; an empty
			// table gives a zero-length array, not null.
			this.InternalNumbersEntries = new TInternalNumberEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.InternalNumbersEntries[i] = (TInternalNumberEntry)this.objectList[i];
			}
			this.InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
		}


		
		/// <summary>
		/// Takes rows already selected by a caller; each must be an InternalNumbersRow or the cast
		/// throws, and the entries are always bound.
		/// </summary>
		public TInternalNumberEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TInternalNumberEntry((DataSetInternalNumbers.InternalNumbersRow)rows[i]));
			}
			this.InternalNumbersEntries = new TInternalNumberEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.InternalNumbersEntries[i] = (TInternalNumberEntry)this.objectList[i];
			}
			this.InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
		}
		
		public TInternalNumberEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TInternalNumberEntry((DataSetInternalNumbers.InternalNumbersRow)rows[i], forUpdate));
			}
			this.InternalNumbersEntries = new TInternalNumberEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.InternalNumbersEntries[i] = (TInternalNumberEntry)this.objectList[i];
			}
			this.InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
		}

		/// <summary>
		/// Live entries are inserted or updated before deleted ones are removed. A bound entry is
		/// updated as a side effect of GetBoundDataRow, which copies its fields into the stored
		/// row; the returned row is not needed. Example: entries with ids {Empty, G1} add one new
		/// row and update the row stored under G1.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetInternalNumbers ds)
		{
			for (int i = 0; i < this.InternalNumbersEntries.Length; i++)
			{
				if (this.InternalNumbersEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.InternalNumbersEntries[i].AddToDataSet(ref ds);
				}
				else 
				{
					this.InternalNumbersEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.InternalNumbersDeletedEntries.Length; i++)
			{
				// An entry with Guid.Empty never had a stored row, so there is nothing to delete.
				if (!this.InternalNumbersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.InternalNumbersDeletedEntries[i].Delete();
				}
			}
		}


		/// <summary>
		/// Removes the rows of both arrays through each entry's Delete, which also removes that
		/// entry's public numbers.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.InternalNumbersEntries.Length; i++)
			{
				this.InternalNumbersEntries[i].Delete();
			}
			for (int i = 0; i < this.InternalNumbersDeletedEntries.Length; i++)
			{
				this.InternalNumbersDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Forwards to the live entries only; deleted entries are not visited.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.InternalNumbersEntries.Length; i++)
			{
				this.InternalNumbersEntries[i].SetForeignKey();
			}
		}

		[DataContract]
		public class TInternalNumberEntry
		{
			/// <summary>
			/// Key into DataRowStore for the row this entry was read from; Guid.Empty marks an
			/// entry with no row, which UpdateDataSet inserts.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;

	    	/// <summary>
	    	/// Child public-number rows, built from GetPublicNumbersRows with the same forUpdate
	    	/// setting as the entry.
	    	/// </summary>
	    	[DataMember]
	    	public TPublicNumberEnum m_TPublicNumberEnum;

	    	[DataMember]
	    	public System.Int32 m_InternalNumberID;

	    	[DataMember]
	    	public bool m_InternalNumberID_Is_Null;

	    	[DataMember]
	    	public System.String m_Number;

	    	[DataMember]
	    	public bool m_Number_Is_Null;

	    	[DataMember]
	    	public System.Boolean m_Hide;

	    	[DataMember]
	    	public bool m_Hide_Is_Null;

	    	[DataMember]
	    	public System.Int32 m_UserID;

	    	/// <summary>
	    	/// Set from IsUserIDNull in Init; while true, m_UserID is left at its default and
	    	/// CreateDataRow and ExecuteChanges treat the column as null. GroupID and Pin follow
	    	/// the same pattern.
	    	/// </summary>
	    	[DataMember]
	    	public bool m_UserID_Is_Null;

	    	[DataMember]
	    	public System.Int32 m_GroupID;

	    	[DataMember]
	    	public bool m_GroupID_Is_Null;

	    	[DataMember]
	    	public System.Boolean m_IsFaxNumber;

	    	[DataMember]
	    	public bool m_IsFaxNumber_Is_Null;

	    	/// <summary>
	    	/// Compared by content in ExecuteChanges, not by reference.
	    	/// </summary>
	    	[DataMember]
	    	public System.Byte[] m_Pin;

	    	[DataMember]
	    	public bool m_Pin_Is_Null;



			public TInternalNumberEntry()
			{
			}

			public TInternalNumberEntry(DataSetInternalNumbers.InternalNumbersRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public TInternalNumberEntry(DataSetInternalNumbers.InternalNumbersRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetInternalNumbers.InternalNumbersRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <summary>
			/// Most columns are copied directly. UserID, GroupID and Pin are nullable, so their
			/// flag is taken first and the value is read only when the row has one, because reading
			/// a null column from a typed row throws.
			/// </summary>
			public virtual void Init(DataSetInternalNumbers.InternalNumbersRow dataRow, bool forUpdate)
	    {
				if(forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				m_InternalNumberID = dataRow.InternalNumberID;
				m_Number = dataRow.Number;
				m_Hide = dataRow.Hide;
				this.m_UserID_Is_Null = dataRow.IsUserIDNull();
				if (!dataRow.IsUserIDNull())
				{
					m_UserID = dataRow.UserID;
				}
				this.m_GroupID_Is_Null = dataRow.IsGroupIDNull();
				if (!dataRow.IsGroupIDNull())
				{
					m_GroupID = dataRow.GroupID;
				}
				m_IsFaxNumber = dataRow.IsFaxNumber;
				this.m_Pin_Is_Null = dataRow.IsPinNull();
				if (!dataRow.IsPinNull())
				{
					m_Pin = dataRow.Pin;
				}
				DataRow[] dataRows;
				dataRows = dataRow.GetPublicNumbersRows();
	    	// Child rows are converted after this row's own columns, and the nested enum shares
	    	// this entry's binding mode.
	    	this.m_TPublicNumberEnum = new TPublicNumberEnum(dataRows, forUpdate);
			}

	    /// <summary>
	    /// Builds a detached row from the entry's values. InternalNumberID is not set here, so the
	    /// row keeps whatever the table supplies for it.
	    /// </summary>
	    public virtual DataSetInternalNumbers.InternalNumbersRow CreateDataRow(DataSetInternalNumbers.InternalNumbersDataTable dataTable)
	    {
	        DataSetInternalNumbers.InternalNumbersRow dataRow = dataTable.NewInternalNumbersRow();
	        dataRow.Number = m_Number;
	        dataRow.Hide = m_Hide;
	        if (this.m_UserID_Is_Null)
	        {
	            dataRow.SetUserIDNull();
	        }
	        else
	        {
	            dataRow.UserID = m_UserID;
	        }
	        if (this.m_GroupID_Is_Null)
	        {
	            dataRow.SetGroupIDNull();
	        }
	        else
	        {
	            dataRow.GroupID = m_GroupID;
	        }
	        dataRow.IsFaxNumber = m_IsFaxNumber;
	        if (this.m_Pin_Is_Null)
	        {
	            dataRow.SetPinNull();
	        }
	        else
	        {
	            dataRow.Pin = m_Pin;
	        }
	        return dataRow;
	    }

			/// <summary>
			/// Uses SetNull true, so a null flag on the entry clears a value the row still holds.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetInternalNumbers.InternalNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}



	   	/// <summary>
	   	/// Writes only fields that differ from the row and leaves unchanged columns alone. SetNull
	   	/// decides whether a null on the entry side overwrites a value in the row. With
	   	/// m_UserID_Is_Null true and a row UserID of 5, SetNull true makes the row null and false
	   	/// keeps 5. InternalNumberID is never written.
	   	/// </summary>
	   	internal virtual void ExecuteChanges(ref DataSetInternalNumbers.InternalNumbersRow dataRow, bool SetNull)
	    {
	        DataSetInternalNumbers ds = (DataSetInternalNumbers)dataRow.Table.DataSet;
	        try
	        {

		        if (!this.m_Number.Equals(dataRow.Number))
		        {
		          dataRow.Number = this.m_Number;
		        }
		        if (!this.m_Hide.Equals(dataRow.Hide))
		        {
		          dataRow.Hide = this.m_Hide;
		        }
	        	if (!this.m_UserID_Is_Null)
	        	{
	          		if (dataRow.IsUserIDNull() || !this.m_UserID.Equals(dataRow.UserID))
	         		{
		        	    dataRow.UserID = this.m_UserID;
		            }
		        }
		        else if (!dataRow.IsUserIDNull())
		        {
		            if (SetNull)
		            {
		                dataRow.SetUserIDNull();
		            }
		        }
	        	if (!this.m_GroupID_Is_Null)
	        	{
	          		if (dataRow.IsGroupIDNull() || !this.m_GroupID.Equals(dataRow.GroupID))
	         		{
		        	    dataRow.GroupID = this.m_GroupID;
		            }
		        }
		        else if (!dataRow.IsGroupIDNull())
		        {
		            if (SetNull)
		            {
		                dataRow.SetGroupIDNull();
		            }
		        }
		        if (!this.m_IsFaxNumber.Equals(dataRow.IsFaxNumber))
		        {
		          dataRow.IsFaxNumber = this.m_IsFaxNumber;
		        }
	        	if (!this.m_Pin_Is_Null)
	        	{
	          		// The bytes are compared, so a PIN received from the client with the same
	          		// content as the row is not written again.
	          		if (dataRow.IsPinNull() || !System.Linq.Enumerable.SequenceEqual(this.m_Pin, dataRow.Pin))
	         		{
		        	    dataRow.Pin = this.m_Pin;
		            }
		        }
		        else if (!dataRow.IsPinNull())
		        {
		            if (SetNull)
		            {
		                dataRow.SetPinNull();
		            }
		        }
                // Child entries are applied to the same DataSet as the parent row, so new public
                // numbers are added there and bound ones updated.
                if (this.m_TPublicNumberEnum != null)
                    this.m_TPublicNumberEnum.UpdateDataSet(ref ds);
	        }
	        catch (System.Exception)
	        {
	            // RejectChanges reverts every pending edit on the row, not only the edits from
	            // this call, before the exception is rethrown.
	            if (dataRow != null)
		            {
		                dataRow.RejectChanges();
		            }
	            throw;
	        }
	    }


	    public virtual DataSetInternalNumbers.InternalNumbersRow GetBoundDataRow()
	    {
	        return this.GetBoundDataRow(true);
	    }

	    /// <summary>
	    /// Fetches the stored row by m_DataRowId and, unless applyChanges is false, copies the
	    /// entry's fields into it. A detached row is reported as a concurrency conflict. A row
	    /// already deleted is returned unchanged, since editing a deleted row would throw.
	    /// </summary>
	    public virtual DataSetInternalNumbers.InternalNumbersRow GetBoundDataRow(bool applyChanges)
	    {
	        DataSetInternalNumbers.InternalNumbersRow dataRow = (DataSetInternalNumbers.InternalNumbersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

	        if (dataRow.RowState == DataRowState.Detached)
	        {
	            throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
	        }

	        if (applyChanges && dataRow.RowState != DataRowState.Deleted)
	            ExecuteChanges(ref dataRow);

	        return dataRow;
	    }

	    public virtual DataSetInternalNumbers GetBoundDataSet()
	    {
	        try
	        {
	            // Any exception from the lookup or the casts is turned into the same concurrency
	            // exception that GetBoundDataRow raises.
	            return (DataSetInternalNumbers)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
	        }
	        catch (System.Exception)
	        {
	            throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
	        }
	    }


		/// <summary>
		/// The row belongs to a new, empty DataSet's table but is not added to it, so it stays
		/// detached.
		/// </summary>
		public virtual DataSetInternalNumbers.InternalNumbersRow GetUnboundDataRow()
		{
			DataSetInternalNumbers ds = new DataSetInternalNumbers();
			return CreateDataRow(ds.InternalNumbers);
		}

		/// <summary>
		/// The row is added before its ID is read, so m_InternalNumberID takes the value the row
		/// holds once it is in the table. That ID becomes the foreign key of the public numbers
		/// before they are added to the same DataSet.
		/// </summary>
		public virtual DataSetInternalNumbers.InternalNumbersRow AddToDataSet(ref DataSetInternalNumbers dataSet)
		{
		    DataSetInternalNumbers.InternalNumbersRow dataRow = CreateDataRow(dataSet.InternalNumbers);
			dataSet.InternalNumbers.AddInternalNumbersRow(dataRow);
			this.m_InternalNumberID = dataRow.InternalNumberID;
        	if (this.m_TPublicNumberEnum != null)
        	{
            	this.m_TPublicNumberEnum.SetForeignKey(dataRow.InternalNumberID);
            	this.m_TPublicNumberEnum.UpdateDataSet(ref dataSet);
        	}

			return dataRow;
		}

		public virtual void Delete()
		{
			// GetBoundDataRow also applies the entry's pending changes before the delete; the
			// child public numbers are removed before this row.
			DataSetInternalNumbers.InternalNumbersRow dataRow = GetBoundDataRow();
            if (this.m_TPublicNumberEnum != null)
                this.m_TPublicNumberEnum.Delete();
			dataRow.Delete();
		}

		public virtual void SetForeignKey()
		{
		}
		}
	}
}
