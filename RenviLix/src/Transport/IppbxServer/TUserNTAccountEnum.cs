/*
 * Carries rows of the UserNTAccounts table through data contract serialization and writes client
 * edits back into a DataSetIppbxServer. The enum makes one TUserNTAccountEntry per row, copying
 * UserID, NTAccount and EntryID. Entries built for update keep a DataRowStore Guid so that their
 * original row can be found again. UpdateDataSet inserts entries without a Guid as new rows,
 * updates bound ones through GetBoundDataRow and deletes the rows behind entries in
 * UserNTAccountsDeletedEntries. These entries carry no nested collection, so adding, updating or
 * deleting one touches only its own row.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;
using LanvaNex.Datamanager;


namespace RenviLix.Transport.IppbxServer
{
	[DataContract]
	public class TUserNTAccountEnum : TEnum
	{
	/// <summary>
	/// Live entries that are serialized, in the order of the source rows.
	/// </summary>
	[DataMember]
	public TUserNTAccountEntry[] UserNTAccountsEntries;
	/// <summary>
	/// Starts empty in every constructor; only entries a caller places here are deleted by
	/// UpdateDataSet.
	/// </summary>
	[DataMember]
	public TUserNTAccountEntry[] UserNTAccountsDeletedEntries;

	
		public TUserNTAccountEnum()
		{
		}

		public TUserNTAccountEnum(DataSetIppbxServer dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// With forUpdate false every entry holds Guid.Empty, so a later UpdateDataSet adds copies
		/// instead of editing these rows.
		/// </summary>
		public TUserNTAccountEnum(DataSetIppbxServer dataSet, bool forUpdate)
		{
			for (int i = 0; i < dataSet.UserNTAccounts.Rows.Count; i++)
			{
				this.objectList.Add(new TUserNTAccountEntry((DataSetIppbxServer.UserNTAccountsRow)dataSet.UserNTAccounts.Rows[i], forUpdate));
			}
			this.UserNTAccountsEntries = new TUserNTAccountEntry[this.objectList.Count];
			// An empty table gives a zero-length array, never null.
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.UserNTAccountsEntries[i] = (TUserNTAccountEntry)this.objectList[i];
			}
			this.UserNTAccountsDeletedEntries = new TUserNTAccountEntry[0];
		}


		
		/// <summary>
		/// Entries are always bound here; each row must be a UserNTAccountsRow or the cast throws.
		/// </summary>
		public TUserNTAccountEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TUserNTAccountEntry((DataSetIppbxServer.UserNTAccountsRow)rows[i]));
			}
			this.UserNTAccountsEntries = new TUserNTAccountEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.UserNTAccountsEntries[i] = (TUserNTAccountEntry)this.objectList[i];
			}
			this.UserNTAccountsDeletedEntries = new TUserNTAccountEntry[0];
		}
		
		public TUserNTAccountEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TUserNTAccountEntry((DataSetIppbxServer.UserNTAccountsRow)rows[i], forUpdate));
			}
			this.UserNTAccountsEntries = new TUserNTAccountEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.UserNTAccountsEntries[i] = (TUserNTAccountEntry)this.objectList[i];
			}
			this.UserNTAccountsDeletedEntries = new TUserNTAccountEntry[0];
		}

		/// <summary>
		/// New entries are added first, then bound entries are updated through GetBoundDataRow's
		/// side effect, and deleted entries are removed last.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			for (int i = 0; i < this.UserNTAccountsEntries.Length; i++)
			{
				if (this.UserNTAccountsEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.UserNTAccountsEntries[i].AddToDataSet(ref ds);
				}
				else 
				{
					this.UserNTAccountsEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.UserNTAccountsDeletedEntries.Length; i++)
			{
				// Entries with Guid.Empty have no stored row to delete.
				if (!this.UserNTAccountsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.UserNTAccountsDeletedEntries[i].Delete();
				}
			}
		}


		/// <summary>
		/// Deletes the rows of both arrays; each delete first applies the entry's fields through
		/// GetBoundDataRow.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.UserNTAccountsEntries.Length; i++)
			{
				this.UserNTAccountsEntries[i].Delete();
			}
			for (int i = 0; i < this.UserNTAccountsDeletedEntries.Length; i++)
			{
				this.UserNTAccountsDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Visits live entries only.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.UserNTAccountsEntries.Length; i++)
			{
				this.UserNTAccountsEntries[i].SetForeignKey();
			}
		}

		[DataContract]
		public class TUserNTAccountEntry
		{
			/// <summary>
			/// Key into DataRowStore for the source row; Guid.Empty means the entry is inserted as
			/// a new row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;

	    	[DataMember]
	    	public System.Int32 m_UserID;

	    	[DataMember]
	    	public bool m_UserID_Is_Null;

	    	[DataMember]
	    	public System.String m_NTAccount;

	    	[DataMember]
	    	public bool m_NTAccount_Is_Null;

	    	/// <summary>
	    	/// Read in Init but written by neither CreateDataRow nor ExecuteChanges, so a new row
	    	/// keeps whatever the table supplies for EntryID.
	    	/// </summary>
	    	[DataMember]
	    	public System.Int32 m_EntryID;

	    	[DataMember]
	    	public bool m_EntryID_Is_Null;



			public TUserNTAccountEntry()
			{
			}

			public TUserNTAccountEntry(DataSetIppbxServer.UserNTAccountsRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public TUserNTAccountEntry(DataSetIppbxServer.UserNTAccountsRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetIppbxServer.UserNTAccountsRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public virtual void Init(DataSetIppbxServer.UserNTAccountsRow dataRow, bool forUpdate)
	    {
				// With forUpdate the row is registered in DataRowStore and the entry is bound to
				// it; without it UpdateDataSet adds the entry as a new row.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				m_UserID = dataRow.UserID;
				m_NTAccount = dataRow.NTAccount;
				m_EntryID = dataRow.EntryID;
			}

	    /// <summary>
	    /// Builds a detached row holding only UserID and NTAccount.
	    /// </summary>
	    public virtual DataSetIppbxServer.UserNTAccountsRow CreateDataRow(DataSetIppbxServer.UserNTAccountsDataTable dataTable)
	    {
	        DataSetIppbxServer.UserNTAccountsRow dataRow = dataTable.NewUserNTAccountsRow();
	        dataRow.UserID = m_UserID;
	        dataRow.NTAccount = m_NTAccount;
	        return dataRow;
	    }

			internal virtual void ExecuteChanges(ref DataSetIppbxServer.UserNTAccountsRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}



	   	/// <summary>
	   	/// Compares and writes UserID and NTAccount only; columns that already match are not
	   	/// touched.
	   	/// </summary>
	   	internal virtual void ExecuteChanges(ref DataSetIppbxServer.UserNTAccountsRow dataRow, bool SetNull)
	    {
	        DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
	        try
	        {
	        	if (!this.m_UserID.Equals(dataRow.UserID))
	            {
		            dataRow.UserID = this.m_UserID;
	            }
		        if (!this.m_NTAccount.Equals(dataRow.NTAccount))
		        {
		          dataRow.NTAccount = this.m_NTAccount;
		        }
	        }
	        catch (System.Exception)
	        {
	            // RejectChanges reverts all pending edits on the row before the exception is
	            // rethrown.
	            if (dataRow != null)
		            {
		                dataRow.RejectChanges();
		            }
	            throw;
	        }
	    }


	    public virtual DataSetIppbxServer.UserNTAccountsRow GetBoundDataRow()
	    {
	        return this.GetBoundDataRow(true);
	    }

	    /// <summary>
	    /// Fetches the row stored under m_DataRowId. A detached row raises a concurrency exception,
	    /// and a deleted row is returned without applying changes.
	    /// </summary>
	    public virtual DataSetIppbxServer.UserNTAccountsRow GetBoundDataRow(bool applyChanges)
	    {
	        DataSetIppbxServer.UserNTAccountsRow dataRow = (DataSetIppbxServer.UserNTAccountsRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

	        if (dataRow.RowState == DataRowState.Detached)
	        {
	            throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserNTAccountEntry is no longer valid.", false);
	        }

	        if (applyChanges && dataRow.RowState != DataRowState.Deleted)
	            ExecuteChanges(ref dataRow);

	        return dataRow;
	    }

	    public virtual DataSetIppbxServer GetBoundDataSet()
	    {
	        try
	        {
	            // Any failure in the lookup or casts becomes the same concurrency exception.
	            return (DataSetIppbxServer)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
	        }
	        catch (System.Exception)
	        {
	            throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserNTAccountEntry is no longer valid.", false);
	        }
	    }


		/// <summary>
		/// The row's table belongs to a new DataSet, but the row is not added, so it stays
		/// detached.
		/// </summary>
		public virtual DataSetIppbxServer.UserNTAccountsRow GetUnboundDataRow()
		{
			DataSetIppbxServer ds = new DataSetIppbxServer();
			return CreateDataRow(ds.UserNTAccounts);
		}

		/// <summary>
		/// Adds the new row to the caller's UserNTAccounts table; the entry stays unbound, since
		/// m_DataRowId is not updated.
		/// </summary>
		public virtual DataSetIppbxServer.UserNTAccountsRow AddToDataSet(ref DataSetIppbxServer dataSet)
		{
		    DataSetIppbxServer.UserNTAccountsRow dataRow = CreateDataRow(dataSet.UserNTAccounts);
			dataSet.UserNTAccounts.AddUserNTAccountsRow(dataRow);

			return dataRow;
		}

		public virtual void Delete()
		{
			// Fetching through GetBoundDataRow applies the entry's changes first and throws if the
			// row is detached.
			DataSetIppbxServer.UserNTAccountsRow dataRow = GetBoundDataRow();
			dataRow.Delete();
		}

		public virtual void SetForeignKey()
		{
		}
		}
	}
}
