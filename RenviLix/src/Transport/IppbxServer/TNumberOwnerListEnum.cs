/*
 * Carries rows of the NumberOwnerList table of DataSetIppbxServer across a data contract and
 * writes edits back into a data set. Each TNumberOwnerListEntry copies a row's columns into public
 * fields, with a separate null flag for each column. When bound, an entry also keeps a Guid key
 * from DataRowStore that leads back to its source row. The enum builds an entry array from a data
 * set or a row array, and UpdateDataSet later walks that array: unbound entries are appended as
 * new rows, bound ones push their values into their stored row, and entries in the deleted array
 * delete their rows. Creating and writing back rows cover three columns: UserID, InternalNumber
 * and IsFaxNumber.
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
    /// Derives from TEnum, whose objectList the constructors use as a scratch list before filling
    /// the typed entry array.
    /// </summary>
    [DataContract()]
    public class TNumberOwnerListEnum
    	: TEnum
    {
    	///<summary>
    	/// DataContract Serialization Classes
    	///</summary>
    	[DataContract()]
    	public class TNumberOwnerListEntry
    	{
    		/// <summary>
    		/// Key returned by DataRowStore.Instance.Add for the row this entry was read from.
    		/// Guid.Empty marks an unbound entry, which UpdateDataSet adds as a new row and skips
    		/// when it sits among the deleted entries.
    		/// </summary>
    		[DataMember()]
    		public Guid m_DataRowId;
    		/// <summary>
    		/// Each value field is paired with an _Is_Null flag so that DBNull travels separately
    		/// from the value. When a flag is true, Init leaves the value field untouched, so on a
    		/// fresh entry it keeps its default of 0, false or null.
    		/// </summary>
    		[DataMember()]
    		public int m_MatchType;
    		[DataMember()]
    		public bool m_MatchType_Is_Null;
    		[DataMember()]
    		public int m_Position;
    		[DataMember()]
    		public bool m_Position_Is_Null;
    		[DataMember()]
    		public int m_UserID;
    		[DataMember()]
    		public bool m_UserID_Is_Null;
    		[DataMember()]
    		public int m_CallingType;
    		[DataMember()]
    		public bool m_CallingType_Is_Null;
    		[DataMember()]
    		public int m_CallingTimeout;
    		[DataMember()]
    		public bool m_CallingTimeout_Is_Null;
    		[DataMember()]
    		public string m_Number;
    		[DataMember()]
    		public bool m_Number_Is_Null;
    		[DataMember()]
    		public bool m_NumberAccessGranted;
    		[DataMember()]
    		public bool m_NumberAccessGranted_Is_Null;
    		[DataMember()]
    		public int m_GroupID;
    		[DataMember()]
    		public bool m_GroupID_Is_Null;
    		[DataMember()]
    		public string m_InternalNumber;
    		[DataMember()]
    		public bool m_InternalNumber_Is_Null;
    		[DataMember()]
    		public bool m_IsFaxNumber;
    		[DataMember()]
    		public bool m_IsFaxNumber_Is_Null;
    		[DataMember()]
    		public int m_PortID;
    		[DataMember()]
    		public bool m_PortID_Is_Null;
    		[DataMember()]
    		public bool m_IsMemCallAllowed;
    		[DataMember()]
    		public bool m_IsMemCallAllowed_Is_Null;
    		[DataMember()]
    		public int m_Hops;
    		[DataMember()]
    		public bool m_Hops_Is_Null;
    		[DataMember()]
    		public int m_PortBundleID;
    		[DataMember()]
    		public bool m_PortBundleID_Is_Null;
    
    
    		/// <summary> 
    		/// constructor for creating entry out of dataset
    		/// </summary>
    		public TNumberOwnerListEntry() {}
    
    		/// <summary> 
    		/// constructor for creating entry out of dataset
    		/// </summary>
    		public TNumberOwnerListEntry(DataSetIppbxServer.NumberOwnerListRow dataRow)
    		{
    			// Binds the entry to the row, so it gets a DataRowStore key and can later be
    			// written back or deleted.
    			this.Init(dataRow, true);
    		}
    
    		/// <summary> 
    		/// constructor for creating entry out of dataset
    		/// </summary>
    		public TNumberOwnerListEntry(DataSetIppbxServer.NumberOwnerListRow dataRow, bool forUpdate)
    		{
    			this.Init(dataRow, forUpdate);
    		}
    
    		/// <summary> 
    		/// initializes the TNumberOwnerList-Entry with the data of dataRow
    		/// </summary>
    		///<param name="dataRow">bound data row</param>
    		public virtual void Init(DataSetIppbxServer.NumberOwnerListRow dataRow)
    		{
    			this.Init(dataRow, true);
    		}
    
    		/// <summary> 
    		/// initializes the TNumberOwnerList-Entry with the data of dataRow
    		/// </summary>
    		///<param name="dataRow">bound data row</param>
    		public virtual void Init(DataSetIppbxServer.NumberOwnerListRow dataRow, bool forUpdate)
    		{
    			// With forUpdate the entry is bound to its row; without it UpdateDataSet treats
    			// it as a new row.
    			if (forUpdate)
    				this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
    			else
    				this.m_DataRowId = System.Guid.Empty;
    			// For every column the flag is set from IsXxxNull, and the value is copied only
    			// when the flag is false. For example, a row whose MatchType is DBNull gives
    			// m_MatchType_Is_Null = true and leaves m_MatchType as it was.
    			this.m_MatchType_Is_Null = dataRow.IsMatchTypeNull();
    			if (dataRow.IsMatchTypeNull() == false)
    			{
    				this.m_MatchType = dataRow.MatchType;
    			}
    			this.m_Position_Is_Null = dataRow.IsPositionNull();
    			if (dataRow.IsPositionNull() == false)
    			{
    				this.m_Position = dataRow.Position;
    			}
    			this.m_UserID_Is_Null = dataRow.IsUserIDNull();
    			if (dataRow.IsUserIDNull() == false)
    			{
    				this.m_UserID = dataRow.UserID;
    			}
    			this.m_CallingType_Is_Null = dataRow.IsCallingTypeNull();
    			if (dataRow.IsCallingTypeNull() == false)
    			{
    				this.m_CallingType = dataRow.CallingType;
    			}
    			this.m_CallingTimeout_Is_Null = dataRow.IsCallingTimeoutNull();
    			if (dataRow.IsCallingTimeoutNull() == false)
    			{
    				this.m_CallingTimeout = dataRow.CallingTimeout;
    			}
    			this.m_Number_Is_Null = dataRow.IsNumberNull();
    			if (dataRow.IsNumberNull() == false)
    			{
    				this.m_Number = dataRow.Number;
    			}
    			this.m_NumberAccessGranted_Is_Null = dataRow.IsNumberAccessGrantedNull();
    			if (dataRow.IsNumberAccessGrantedNull() == false)
    			{
    				this.m_NumberAccessGranted = dataRow.NumberAccessGranted;
    			}
    			this.m_GroupID_Is_Null = dataRow.IsGroupIDNull();
    			if (dataRow.IsGroupIDNull() == false)
    			{
    				this.m_GroupID = dataRow.GroupID;
    			}
    			this.m_InternalNumber_Is_Null = dataRow.IsInternalNumberNull();
    			if (dataRow.IsInternalNumberNull() == false)
    			{
    				this.m_InternalNumber = dataRow.InternalNumber;
    			}
    			this.m_IsFaxNumber_Is_Null = dataRow.IsIsFaxNumberNull();
    			if (dataRow.IsIsFaxNumberNull() == false)
    			{
    				this.m_IsFaxNumber = dataRow.IsFaxNumber;
    			}
    			this.m_PortID_Is_Null = dataRow.IsPortIDNull();
    			if (dataRow.IsPortIDNull() == false)
    			{
    				this.m_PortID = dataRow.PortID;
    			}
    			this.m_IsMemCallAllowed_Is_Null = dataRow.IsIsMemCallAllowedNull();
    			if (dataRow.IsIsMemCallAllowedNull() == false)
    			{
    				this.m_IsMemCallAllowed = dataRow.IsMemCallAllowed;
    			}
    			this.m_Hops_Is_Null = dataRow.IsHopsNull();
    			if (dataRow.IsHopsNull() == false)
    			{
    				this.m_Hops = dataRow.Hops;
    			}
    			this.m_PortBundleID_Is_Null = dataRow.IsPortBundleIDNull();
    			if (dataRow.IsPortBundleIDNull() == false)
    			{
    				this.m_PortBundleID = dataRow.PortBundleID;
    			}
    		}
    
    		/// <summary>
    		/// creates a data row with the data of the entry
    		/// </summary>
    		///<param name="dataTable">data table to create the row in</param>
    		public virtual DataSetIppbxServer.NumberOwnerListRow CreateDataRow(DataSetIppbxServer.NumberOwnerListDataTable dataTable)
    		{
    			// Builds a new row without adding it to the table. Only UserID, InternalNumber and
    			// IsFaxNumber are set from the entry, so every other column keeps the value the
    			// new row starts with. AddToDataSet adds the result, and GetUnboundDataRow leaves
    			// it detached.
    			DataSetIppbxServer.NumberOwnerListRow dataRow = dataTable.NewNumberOwnerListRow();
    			if (m_UserID_Is_Null == true)
    			{
    				dataRow.SetUserIDNull();
    			}
    			else
    			{
    				dataRow.UserID = this.m_UserID;
    			}
    			if (m_InternalNumber_Is_Null == true)
    			{
    				dataRow.SetInternalNumberNull();
    			}
    			else
    			{
    				dataRow.InternalNumber = this.m_InternalNumber;
    			}
    			if (m_IsFaxNumber_Is_Null == true)
    			{
    				dataRow.SetIsFaxNumberNull();
    			}
    			else
    			{
    				dataRow.IsFaxNumber = this.m_IsFaxNumber;
    			}
    			return dataRow;
    		}
    
    		/// <summary>
    		/// Uses SetNull true, so a null flag on the entry clears a column that holds a value in
    		/// the row.
    		/// </summary>
    		internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberOwnerListRow dataRow)
    		{
    			ExecuteChanges(ref dataRow, true);
    		}
    		internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberOwnerListRow dataRow, bool SetNull)
    		{
    			DataSetIppbxServer dataSet = (DataSetIppbxServer)dataRow.Table.DataSet;
    
    			try
    			{
    				// Writes a column only when it differs from the entry. With m_UserID 7 and row
    				// UserID 5 or null, UserID becomes 7; with both at 7 nothing is assigned. When
    				// the entry's flag is true and the row holds a value, the column is cleared
    				// only if SetNull is true, and otherwise the row keeps its value.
    				if (m_UserID_Is_Null == false)
    				{
    					if ((dataRow.IsUserIDNull() == true) || (!this.m_UserID.Equals(dataRow.UserID)))
    					{
    						dataRow.UserID = this.m_UserID;
    					}
    				}
    				else
    				{
    					if (dataRow.IsUserIDNull() == false)
    					{
    						if (SetNull == true)
    						{
    							dataRow.SetUserIDNull();
    						}
    					}
    				}
    				if (m_InternalNumber_Is_Null == false)
    				{
    					if ((dataRow.IsInternalNumberNull() == true) || (!this.m_InternalNumber.Equals(dataRow.InternalNumber)))
    					{
    						dataRow.InternalNumber = this.m_InternalNumber;
    					}
    				}
    				else
    				{
    					if (dataRow.IsInternalNumberNull() == false)
    					{
    						if (SetNull == true)
    						{
    							dataRow.SetInternalNumberNull();
    						}
    					}
    				}
    				if (m_IsFaxNumber_Is_Null == false)
    				{
    					if ((dataRow.IsIsFaxNumberNull() == true) || (!this.m_IsFaxNumber.Equals(dataRow.IsFaxNumber)))
    					{
    						dataRow.IsFaxNumber = this.m_IsFaxNumber;
    					}
    				}
    				else
    				{
    					if (dataRow.IsIsFaxNumberNull() == false)
    					{
    						if (SetNull == true)
    						{
    							dataRow.SetIsFaxNumberNull();
    						}
    					}
    				}
    			}
    			catch (Exception)
    			{
    				// On any failure the row's pending changes are discarded with RejectChanges,
    				// which also undoes the columns already written in this call, and the
    				// exception is rethrown.
    				if (dataRow != null) dataRow.RejectChanges();
    				throw;
    			}
    		}
    
    		/// <summary> 
    		/// returns the corresponding bound data row and pushes the changed values also
    		/// throws an exception on bound error
    		/// </summary>
    		public virtual DataSetIppbxServer.NumberOwnerListRow GetBoundDataRow()
    		{
    			// Passes true, so fetching a bound entry's row also writes the entry's values into
    			// it.
    			return this.GetBoundDataRow(true);
    		}
    
    		/// <summary> 
    		/// returns the corresponding bound data row 
    		/// throws an exception on bound error
    		/// </summary>
            public virtual DataSetIppbxServer.NumberOwnerListRow GetBoundDataRow(bool applyChanges)
    		{
    			// Looks the row up in DataRowStore by m_DataRowId. A row that has been detached
    			// from its table counts as stale and raises SDBConcurrencyException.
    			DataSetIppbxServer.NumberOwnerListRow dataRow = (DataSetIppbxServer.NumberOwnerListRow)(DataRowStore.Instance[this.m_DataRowId]).dataRow;
    			if (dataRow.RowState == System.Data.DataRowState.Detached)
    			{
    					throw new SDBConcurrencyException("TNumberOwnerListEntry is no longer valid.", false);
    			}
    				// A deleted row is returned without writing, because ADO.NET does not allow
    				// reading the current values of a deleted row, and ExecuteChanges compares
    				// against those values.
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
    				// Any exception on the way from the key to the data set, whether from the
    				// lookup, a null table or the cast, is reported as the same
    				// SDBConcurrencyException.
    				return (DataSetIppbxServer)((DataRowStore.Instance[this.m_DataRowId]).dataRow.Table.DataSet);
    			}
    			catch (System.Exception)
    			{
    				throw new SDBConcurrencyException("TNumberOwnerListEntry is no longer valid.", false);
    			}
    		}
    
    		/// <summary> 
    		/// returns an unbound data row in a datasets, containing the data of the entry
    		/// </summary>
    		public virtual DataSetIppbxServer.NumberOwnerListRow GetUnboundDataRow()
    		{
    			// Creates an empty DataSetIppbxServer only to give the row a table to belong to.
    			// The row is not added to it, so its RowState is Detached.
    			DataSetIppbxServer dataSet = new DataSetIppbxServer();
    			return this.CreateDataRow(dataSet.NumberOwnerList);
    		}
    
    		/// <summary> 
    		/// adds a datarow to dataset
    		/// </summary>
    		///<param name="dataSet">data set to add the data row to</param>
    		public virtual DataSetIppbxServer.NumberOwnerListRow AddToDataSet(ref DataSetIppbxServer dataSet)
    		{
    			DataSetIppbxServer.NumberOwnerListRow dataRow = this.CreateDataRow(dataSet.NumberOwnerList);
    			// Adding gives the row RowState Added. m_DataRowId is not changed, so the entry
    			// itself stays unbound.
    			dataSet.NumberOwnerList.AddNumberOwnerListRow(dataRow);
    			return dataRow;
    		}
    
    		public virtual void Delete()
    		{
    			// Goes through GetBoundDataRow(), so the entry's values are written into the row
    			// before DataRow.Delete. Delete marks the row Deleted, or removes it outright if
    			// it was only Added.
    			this.GetBoundDataRow().Delete();
    		}
    
    		/// <summary>
    		/// Empty body, so calling it on this class changes nothing.
    		/// </summary>
    		public virtual void SetForeignKey()
    		{
    		}
    	}
    
    	/// <summary>
    	/// Entries built from the source rows, in the order those rows were given.
    	/// </summary>
    	[DataMember()]
    	public TNumberOwnerListEntry[] NumberOwnerListEntries;
    	/// <summary>
    	/// Rows are deleted by UpdateDataSet only through the entries placed here. Every
    	/// constructor that reads rows sets this to an empty array.
    	/// </summary>
    	[DataMember()]
    	public TNumberOwnerListEntry[] NumberOwnerListDeletedEntries;
    
    	/// <summary>
    	/// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
    	/// SetForeignKey is called.
    	/// </summary>
    	public TNumberOwnerListEnum()
    	{
    	}
    
    	/// <summary>
    	/// Binds every entry to its row.
    	/// </summary>
    	public TNumberOwnerListEnum(DataSetIppbxServer dataSet)
    		: this(dataSet, true)
    	{
    	}
    
    	public TNumberOwnerListEnum(DataSetIppbxServer dataSet, bool forUpdate)
    	{
    		// Walks the table's Rows collection in order, collecting entries in the inherited
    		// objectList before copying them into the typed array. Each row must be a
    		// NumberOwnerListRow, or the cast throws InvalidCastException.
    		for (int i = 0; i < dataSet.NumberOwnerList.Rows.Count; i++)
    		{
    			objectList.Add(new TNumberOwnerListEntry((DataSetIppbxServer.NumberOwnerListRow)dataSet.NumberOwnerList.Rows[i], forUpdate));
    		}
    		NumberOwnerListEntries = new TNumberOwnerListEntry[objectList.Count];
    		for (int i = 0; i < objectList.Count; i++)
    		{
    			NumberOwnerListEntries[i] = (TNumberOwnerListEntry)objectList[i];
    		}
    		NumberOwnerListDeletedEntries = new TNumberOwnerListEntry[0];
    	}
    
    	/// <summary>
    	/// Works like the data set constructor with forUpdate true, but for a given array of rows.
    	/// </summary>
    	public TNumberOwnerListEnum(DataRow[] rows)
    	{
    		for (int i = 0; i < rows.Length; i++)
    		{
    			objectList.Add(new TNumberOwnerListEntry((DataSetIppbxServer.NumberOwnerListRow)rows[i]));
    		}
    		NumberOwnerListEntries = new TNumberOwnerListEntry[objectList.Count];
    		for (int i = 0; i < objectList.Count; i++)
    		{
    			NumberOwnerListEntries[i] = (TNumberOwnerListEntry)objectList[i];
    		}
    		NumberOwnerListDeletedEntries = new TNumberOwnerListEntry[0];
    	}
    
    	public TNumberOwnerListEnum(DataRow[] rows, bool forUpdate)
    	{
    		for (int i = 0; i < rows.Length; i++)
    		{
    			objectList.Add(new TNumberOwnerListEntry((DataSetIppbxServer.NumberOwnerListRow)rows[i], forUpdate));
    		}
    		NumberOwnerListEntries = new TNumberOwnerListEntry[objectList.Count];
    		for (int i = 0; i < objectList.Count; i++)
    		{
    			NumberOwnerListEntries[i] = (TNumberOwnerListEntry)objectList[i];
    		}
    		NumberOwnerListDeletedEntries = new TNumberOwnerListEntry[0];
    	}
    
    	/// <summary>
    	/// All live entries are handled before any deletions. A bound entry writes into the row
    	/// stored under its key, which belongs to the data set it was read from and is not
    	/// necessarily ds.
    	/// </summary>
    	public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
    	{
    		for (int i = 0; i < NumberOwnerListEntries.Length; i++)
    		{
    			if (NumberOwnerListEntries[i].m_DataRowId.Equals(System.Guid.Empty))
    			{
    				NumberOwnerListEntries[i].AddToDataSet(ref ds);
    			}
    			else
    			{
    				NumberOwnerListEntries[i].GetBoundDataRow();
    			}
    		}
    
    		for (int i = 0; i < NumberOwnerListDeletedEntries.Length; i++)
    		{
    			// Unbound deleted entries have no row to delete, so they are skipped.
    			if (!NumberOwnerListDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
    			{
    				NumberOwnerListDeletedEntries[i].Delete();
    			}
    		}
    	}
    
    	/// <summary>
    	/// Deletes through every entry in both arrays without checking the key. An entry whose row
    	/// is detached throws SDBConcurrencyException and stops the loop.
    	/// </summary>
    	public virtual void Delete()
    	{
    		for (int i = 0; i < NumberOwnerListEntries.Length; i++)
    		{
    			NumberOwnerListEntries[i].Delete();
    		}
    		for (int i = 0; i < NumberOwnerListDeletedEntries.Length; i++)
    		{
    			NumberOwnerListDeletedEntries[i].Delete();
    		}
    	}
    
    	/// <summary>
    	/// Forwards to the live entries only; entries in the deleted array are not visited.
    	/// </summary>
    	public virtual void SetForeignKey()
    	{
    		for (int i = 0; i < NumberOwnerListEntries.Length; i++)
    		{
    			NumberOwnerListEntries[i].SetForeignKey();
    		}
    	}
    }
}
