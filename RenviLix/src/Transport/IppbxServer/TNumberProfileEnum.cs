/*
 * Carries rows of the NumberProfiles table of DataSetIppbxServer across a data contract and writes
 * changes back, following the same pattern as the owner list. Each TNumberProfileEntry copies a
 * row into public fields and, when bound, keeps a DataRowStore Guid that leads back to that row.
 * UpdateDataSet appends unbound entries to a data set as new rows, writes bound entries back into
 * their stored rows and deletes the rows behind entries in the deleted array. Unlike the owner
 * list, columns are read and written with no null checks, and NumberProfileID is read but never
 * written back.
 */
namespace RenviLix.Transport.IppbxServer
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using System.Data.SqlClient;
    using System.Data.OleDb;

    /// <summary>
    /// Derives from TEnum, whose objectList serves as a scratch list before the typed array is
    /// filled.
    /// </summary>
    [DataContract()]
    public class TNumberProfileEnum
    	: TEnum
    {
    	///<summary>
    	/// DataContract Serialization Classes
    	///</summary>
    	[DataContract()]
    	public class TNumberProfileEntry
    	{
    		/// <summary>
    		/// DataRowStore key of the source row. Guid.Empty marks an unbound entry, which
    		/// UpdateDataSet adds as a new row.
    		/// </summary>
    		[DataMember()]
    		public Guid m_DataRowId;
    		/// <summary>
    		/// No code here sets the _Is_Null flags, so on an entry built from a row they stay
    		/// false.
    		/// </summary>
    		[DataMember()]
    		public int m_NumberProfileID;
    		[DataMember()]
    		public bool m_NumberProfileID_Is_Null;
    		[DataMember()]
    		public string m_ProfileID;
    		[DataMember()]
    		public bool m_ProfileID_Is_Null;
    		[DataMember()]
    		public string m_ProfileName;
    		[DataMember()]
    		public bool m_ProfileName_Is_Null;
    		[DataMember()]
    		public int m_FileID;
    		[DataMember()]
    		public bool m_FileID_Is_Null;
    		[DataMember()]
    		public string m_Node;
    		[DataMember()]
    		public bool m_Node_Is_Null;
    
    
    		/// <summary> 
    		/// constructor for creating entry out of dataset
    		/// </summary>
    		public TNumberProfileEntry() {}
    
    		/// <summary> 
    		/// constructor for creating entry out of dataset
    		/// </summary>
    		public TNumberProfileEntry(DataSetIppbxServer.NumberProfilesRow dataRow)
    		{
    			this.Init(dataRow, true);
    		}
    
    		/// <summary> 
    		/// constructor for creating entry out of dataset
    		/// </summary>
    		public TNumberProfileEntry(DataSetIppbxServer.NumberProfilesRow dataRow, bool forUpdate)
    		{
    			this.Init(dataRow, forUpdate);
    		}
    
    		/// <summary> 
    		/// initializes the TNumberProfiles-Entry with the data of dataRow
    		/// </summary>
    		///<param name="dataRow">bound data row</param>
    		public virtual void Init(DataSetIppbxServer.NumberProfilesRow dataRow)
    		{
    			this.Init(dataRow, true);
    		}
    
    		/// <summary> 
    		/// initializes the TNumberProfiles-Entry with the data of dataRow
    		/// </summary>
    		///<param name="dataRow">bound data row</param>
    		public virtual void Init(DataSetIppbxServer.NumberProfilesRow dataRow, bool forUpdate)
    		{
    			// With forUpdate the row is registered in DataRowStore and its key kept. Otherwise
    			// the entry is unbound, and UpdateDataSet will add it as a new row.
    			if (forUpdate)
    				this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
    			else
    				this.m_DataRowId = System.Guid.Empty;
    			// Copies each column straight from the typed row, with no IsXxxNull check.
    			this.m_NumberProfileID = dataRow.NumberProfileID;
    			this.m_ProfileID = dataRow.ProfileID;
    			this.m_ProfileName = dataRow.ProfileName;
    			this.m_FileID = dataRow.FileID;
    			this.m_Node = dataRow.Node;
    		}
    
    		/// <summary>
    		/// creates a data row with the data of the entry
    		/// </summary>
    		///<param name="dataTable">data table to create the row in</param>
    		public virtual DataSetIppbxServer.NumberProfilesRow CreateDataRow(DataSetIppbxServer.NumberProfilesDataTable dataTable)
    		{
    			// Sets ProfileID, ProfileName, FileID and Node on a row that has not been added to
    			// the table. NumberProfileID is left at the value the new row starts with.
    			DataSetIppbxServer.NumberProfilesRow dataRow = dataTable.NewNumberProfilesRow();
    			dataRow.ProfileID = this.m_ProfileID;
    			dataRow.ProfileName = this.m_ProfileName;
    			dataRow.FileID = this.m_FileID;
    			dataRow.Node = this.m_Node;
    			return dataRow;
    		}
    
    		internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberProfilesRow dataRow)
    		{
    			// Passes SetNull true, but the overload it calls never reads that flag.
    			ExecuteChanges(ref dataRow, true);
    		}
    		internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberProfilesRow dataRow, bool SetNull)
    		{
    			DataSetIppbxServer dataSet = (DataSetIppbxServer)dataRow.Table.DataSet;
    
    			try
    			{
    				// Assigns a column only when it differs from the entry. For example,
    				// ProfileName "A" against a row holding "B" is overwritten, while "A" against
    				// "A" is left alone. NumberProfileID is not compared or written.
    				if (!this.m_ProfileID.Equals(dataRow.ProfileID))
    				{
    					dataRow.ProfileID = this.m_ProfileID;
    				}
    				if (!this.m_ProfileName.Equals(dataRow.ProfileName))
    				{
    					dataRow.ProfileName = this.m_ProfileName;
    				}
    				if (!this.m_FileID.Equals(dataRow.FileID))
    				{
    					dataRow.FileID = this.m_FileID;
    				}
    				if (!this.m_Node.Equals(dataRow.Node))
    				{
    					dataRow.Node = this.m_Node;
    				}
    			}
    			catch (Exception)
    			{
    				// Discards the row's pending changes, including columns already assigned in
    				// this call, then rethrows.
    				if (dataRow != null) dataRow.RejectChanges();
    				throw;
    			}
    		}
    
    		/// <summary> 
    		/// returns the corresponding bound data row and pushes the changed values also
    		/// throws an exception on bound error
    		/// </summary>
    		public virtual DataSetIppbxServer.NumberProfilesRow GetBoundDataRow()
    		{
    			// Passes true, so fetching the row also writes the entry's values into it.
    			return this.GetBoundDataRow(true);
    		}
    
    		/// <summary> 
    		/// returns the corresponding bound data row 
    		/// throws an exception on bound error
    		/// </summary>
            public virtual DataSetIppbxServer.NumberProfilesRow GetBoundDataRow(bool applyChanges)
    		{
    			// Looks the row up by m_DataRowId. A detached row counts as stale and raises
    			// SDBConcurrencyException.
    			DataSetIppbxServer.NumberProfilesRow dataRow = (DataSetIppbxServer.NumberProfilesRow)(DataRowStore.Instance[this.m_DataRowId]).dataRow;
    			if (dataRow.RowState == System.Data.DataRowState.Detached)
    			{
    					throw new SDBConcurrencyException("TNumberProfileEntry is no longer valid.", false);
    			}
    				// A deleted row is returned unchanged, because its current values cannot be
    				// read for the comparison.
    				if ((applyChanges) && (dataRow.RowState != System.Data.DataRowState.Deleted))
    				{
                        this.ExecuteChanges(ref dataRow);
    				}
    
    			return dataRow;
    		}
    
    		/// <summary> 
    		/// returns the corresponding bound data set - if the entry was initialized out of a dataset
    		/// throws an exception on bound error
    		/// </summary>
    		public virtual DataSetIppbxServer GetBoundDataSet()
    		{
    			try
    			{
    				// Any failure between the key and the data set is reported as
    				// SDBConcurrencyException.
    				return (DataSetIppbxServer)((DataRowStore.Instance[this.m_DataRowId]).dataRow.Table.DataSet);
    			}
    			catch (System.Exception)
    			{
    				throw new SDBConcurrencyException("TNumberProfileEntry is no longer valid.", false);
    			}
    		}
    
    		/// <summary> 
    		/// returns an unbound data row in a datasets, containing the data of the entry
    		/// </summary>
    		public virtual DataSetIppbxServer.NumberProfilesRow GetUnboundDataRow()
    		{
    			// The fresh data set only supplies a table; the row returned stays Detached.
    			DataSetIppbxServer dataSet = new DataSetIppbxServer();
    			return this.CreateDataRow(dataSet.NumberProfiles);
    		}
    
    		/// <summary> 
    		/// adds a datarow to dataset
    		/// </summary>
    		///<param name="dataSet">data set to add the data row to</param>
    		public virtual DataSetIppbxServer.NumberProfilesRow AddToDataSet(ref DataSetIppbxServer dataSet)
    		{
    			DataSetIppbxServer.NumberProfilesRow dataRow = this.CreateDataRow(dataSet.NumberProfiles);
    			// The row becomes Added, while the entry keeps its unbound key.
    			dataSet.NumberProfiles.AddNumberProfilesRow(dataRow);
    			return dataRow;
    		}
    
    		public virtual void Delete()
    		{
    			// Writes the entry's values into the bound row and then deletes it, or removes it
    			// if it was only Added.
    			this.GetBoundDataRow().Delete();
    		}
    
    		/// <summary>
    		/// Empty body, so calling it here changes nothing.
    		/// </summary>
    		public virtual void SetForeignKey()
    		{
    		}
    	}
    
    	/// <summary>
    	/// Entries built from the source rows, in the order given.
    	/// </summary>
    	[DataMember()]
    	public TNumberProfileEntry[] NumberProfilesEntries;
    	/// <summary>
    	/// UpdateDataSet deletes rows only through entries placed here. The row-reading
    	/// constructors leave this array empty.
    	/// </summary>
    	[DataMember()]
    	public TNumberProfileEntry[] NumberProfilesDeletedEntries;
    
    	/// <summary>
    	/// Leaves both arrays null until they are assigned.
    	/// </summary>
    	public TNumberProfileEnum()
    	{
    	}
    
    	public TNumberProfileEnum(DataSetIppbxServer dataSet)
    		: this(dataSet, true)
    	{
    	}
    
    	public TNumberProfileEnum(DataSetIppbxServer dataSet, bool forUpdate)
    	{
    		// Collects entries in objectList in table order, then copies them into the typed
    		// array. A row that is not a NumberProfilesRow fails the cast.
    		for (int i = 0; i < dataSet.NumberProfiles.Rows.Count; i++)
    		{
    			objectList.Add(new TNumberProfileEntry((DataSetIppbxServer.NumberProfilesRow)dataSet.NumberProfiles.Rows[i], forUpdate));
    		}
    		NumberProfilesEntries = new TNumberProfileEntry[objectList.Count];
    		for (int i = 0; i < objectList.Count; i++)
    		{
    			NumberProfilesEntries[i] = (TNumberProfileEntry)objectList[i];
    		}
    		NumberProfilesDeletedEntries = new TNumberProfileEntry[0];
    	}
    
    	/// <summary>
    	/// Binds every entry, as forUpdate true would.
    	/// </summary>
    	public TNumberProfileEnum(DataRow[] rows)
    	{
    		for (int i = 0; i < rows.Length; i++)
    		{
    			objectList.Add(new TNumberProfileEntry((DataSetIppbxServer.NumberProfilesRow)rows[i]));
    		}
    		NumberProfilesEntries = new TNumberProfileEntry[objectList.Count];
    		for (int i = 0; i < objectList.Count; i++)
    		{
    			NumberProfilesEntries[i] = (TNumberProfileEntry)objectList[i];
    		}
    		NumberProfilesDeletedEntries = new TNumberProfileEntry[0];
    	}
    
    	public TNumberProfileEnum(DataRow[] rows, bool forUpdate)
    	{
    		for (int i = 0; i < rows.Length; i++)
    		{
    			objectList.Add(new TNumberProfileEntry((DataSetIppbxServer.NumberProfilesRow)rows[i], forUpdate));
    		}
    		NumberProfilesEntries = new TNumberProfileEntry[objectList.Count];
    		for (int i = 0; i < objectList.Count; i++)
    		{
    			NumberProfilesEntries[i] = (TNumberProfileEntry)objectList[i];
    		}
    		NumberProfilesDeletedEntries = new TNumberProfileEntry[0];
    	}
    
    	/// <summary>
    	/// Adds unbound entries to ds and writes bound entries into their own stored rows.
    	/// Deletions follow only after all live entries are handled, and deleted entries without a
    	/// key are skipped.
    	/// </summary>
    	public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
    	{
    		for (int i = 0; i < NumberProfilesEntries.Length; i++)
    		{
    			if (NumberProfilesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
    			{
    				NumberProfilesEntries[i].AddToDataSet(ref ds);
    			}
    			else
    			{
    				NumberProfilesEntries[i].GetBoundDataRow();
    			}
    		}
    
    		for (int i = 0; i < NumberProfilesDeletedEntries.Length; i++)
    		{
    			if (!NumberProfilesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
    			{
    				NumberProfilesDeletedEntries[i].Delete();
    			}
    		}
    	}
    
    	/// <summary>
    	/// Deletes through every entry in both arrays. A stale entry throws SDBConcurrencyException
    	/// and stops the loop.
    	/// </summary>
    	public virtual void Delete()
    	{
    		for (int i = 0; i < NumberProfilesEntries.Length; i++)
    		{
    			NumberProfilesEntries[i].Delete();
    		}
    		for (int i = 0; i < NumberProfilesDeletedEntries.Length; i++)
    		{
    			NumberProfilesDeletedEntries[i].Delete();
    		}
    	}
    
    	/// <summary>
    	/// Visits live entries only; deleted entries are skipped.
    	/// </summary>
    	public virtual void SetForeignKey()
    	{
    		for (int i = 0; i < NumberProfilesEntries.Length; i++)
    		{
    			NumberProfilesEntries[i].SetForeignKey();
    		}
    	}
    }
}
