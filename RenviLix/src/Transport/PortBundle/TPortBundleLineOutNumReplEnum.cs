using System;
using System.Data;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.PortBundle {

	/// <summary>
	/// Class contains an enumeration of an data set of type DataSetPortBundle and offers fuctions to convert it in a CDS transport object which 
	/// is serializable and transfareable via web service. Updateing an told CDS transport object is possible.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute] 	public class TPortBundleLineOutNumReplEnum : TEnum
	{	
		#region "Member variables and properties"
	
		/// <summary>
		/// Contains all contained object instances of type DataRow.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] public TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[] PortBundleLineOutNumReplsEntries;
		/// <summary>
		/// Contains all object instances of type DataRow which are deleted.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] public TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[] PortBundleLineOutNumReplsDeletedEntries;
	
		#endregion
	
		#region "Constructors"
		/// <summary>
		/// Default constructor. Initialize all member variables.
		/// </summary>
		public TPortBundleLineOutNumReplEnum()
		{
		}
	
		/// <summary>
		/// Constructor with known data set. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="dataSet">Data set to parse.</param>
		public TPortBundleLineOutNumReplEnum(DataSetPortBundle dataSet): this( dataSet, true)
		{
		}
	
		/// <summary>
		/// Constructor with known data set. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="dataSet">Data set to parse.</param>
		public TPortBundleLineOutNumReplEnum(DataSetPortBundle dataSet, bool forUpdate)
		{
			// The entries are collected in objectList, which comes from TEnum, and are copied into
			// the serializable array afterwards; objectList is never cleared here, so whatever it
			// already holds ends up in the array as well.
			int i = 0;
			// Rows in the table that are marked deleted are skipped, because their fields can no
			// longer be read; every other row is passed on to the entry constructor.
			for (i = 0; i < dataSet.PortBundleLineOutNumRepls.Rows.Count; i = i+1)
			{
				if (dataSet.PortBundleLineOutNumRepls.Rows[i].RowState == DataRowState.Deleted) { continue; }
				objectList.Add(new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry( (DataSetPortBundle.PortBundleLineOutNumReplsRow )(dataSet.PortBundleLineOutNumRepls.Rows[i]), forUpdate ));
			}
			// This array, not objectList, is the data member that crosses the service boundary, so
			// it has to be filled before the object is serialized.
			this.PortBundleLineOutNumReplsEntries = new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[objectList.Count];
			for(i=0; i < objectList.Count; i++)
			{
				this.PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry)objectList[i]; 
			}
			// A freshly built enumeration has no deleted entries; the receiving side fills this
			// array with the entries it removed, and UpdateDataSet then deletes them.
			this.PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[0];
		}
	
		/// <summary>
		/// Constructor with known data rows. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="rows">Data rows to parse.</param>
		public TPortBundleLineOutNumReplEnum(DataRow[] rows)
		{
			// This overload always binds every row for update, because the single-argument entry
			// constructor passes true to Init.
			int i = 0;
			for (i = 0; i < rows.Length; i = i+1)
			{
				// The cast fails with InvalidCastException if any row in the array does not come
				// from the PortBundleLineOutNumRepls table.
				objectList.Add(new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry( (DataSetPortBundle.PortBundleLineOutNumReplsRow )(rows[i])));
			}
			this.PortBundleLineOutNumReplsEntries = new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[objectList.Count];
			for(i=0; i < objectList.Count; i++)
			{
				this.PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry)objectList[i]; 
			}
			this.PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[0];
		}
	
		/// <summary>
		/// Constructor with known data rows. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="rows">Data rows to parse.</param>
		public TPortBundleLineOutNumReplEnum(DataRow[] rows, bool forUpdate)
		{
			// This is the same as the row-array constructor above, except that the caller chooses
			// whether the rows get registered in DataRowStore.
			int i = 0;
			for (i = 0; i < rows.Length; i = i+1)
			{
				objectList.Add(new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry( (DataSetPortBundle.PortBundleLineOutNumReplsRow )(rows[i]), forUpdate ));
			}
			this.PortBundleLineOutNumReplsEntries = new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[objectList.Count];
			for(i=0; i < objectList.Count; i++)
			{
				this.PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry)objectList[i]; 
			}
			this.PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEnum.TPortBundleLineOutNumReplEntry[0];
		}
		#endregion
	
		#region "Public methodes"
		/// <summary>
		/// Update all data row entries of an enumeration to a given data set.
		/// </summary>
		/// <param name="ds">Data set to update.</param>
		public virtual void UpdateDataSet(ref DataSetPortBundle ds) 
		{
			// Entries with an empty row id are new, or were built without binding, so they are
			// added as new rows to ds. Entries with a row id write their values back into the row
			// they are bound to, which may belong to a data set other than ds.
			int i = 0;
			for (i = 0; i < this.PortBundleLineOutNumReplsEntries.Length; i++)
			{
				if ( this.PortBundleLineOutNumReplsEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortBundleLineOutNumReplsEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is ignored; this call is made only for its side effect,
					// which is to apply the entry's fields to the stored row through
					// ExecuteChanges.
					PortBundleLineOutNumReplsEntries[i].GetBoundDataRow();
				}
			}
			// Deletions run after the adds and updates. Entries that were never bound have no
			// stored row to remove, so they are skipped.
			for (i = 0; i < this.PortBundleLineOutNumReplsDeletedEntries.Length; i++)
			{
				if ( !this.PortBundleLineOutNumReplsDeletedEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					this.PortBundleLineOutNumReplsDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Deletes each entry in enumeration.
		/// </summary>
		public virtual void Delete() 
		{
			// The live and deleted entries are deleted with no empty-id check, so an unbound entry
			// here fails when its row is looked up in DataRowStore.
			int i = 0;
			for (i = 0; i < this.PortBundleLineOutNumReplsEntries.Length; i++)
			{
				PortBundleLineOutNumReplsEntries[i].Delete();
			}
			for (i = 0; i < this.PortBundleLineOutNumReplsDeletedEntries.Length; i++)
			{
				this.PortBundleLineOutNumReplsDeletedEntries[i].Delete();
			}
		}
	
		/// <summary>
		/// Synchronize foreign keys with master data row.
		/// </summary>
		/// <param name="valuePortBundleID">Value for PortBundleID field.</param>
		public virtual void SetForeignKey(System.Int32 valuePortBundleID) 
		{
			// Only live entries get the new key. Deleted entries keep their old PortBundleID,
			// because their rows are only going to be removed.
			for(int i = 0; i < this.PortBundleLineOutNumReplsEntries.Length; i++)
			{
				PortBundleLineOutNumReplsEntries[i].SetForeignKey(valuePortBundleID);
			}
		}
		#endregion
	
		#region TPortBundleLineOutNumReplEntry
		/// <summary>
		/// Class contains one data row of a data set of type DataSetPortBundle and offers fuctions to convert it in a CDS transport object which 
		/// is serializable and transfareable via web service. Updateing an told CDS transport object is possible.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute] 	public class TPortBundleLineOutNumReplEntry
		{	
		
			#region "Member variables and properties"
		
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Guid m_DataRowId;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int32 m_EntryID;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_EntryID_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int32 m_PortBundleID;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_PortBundleID_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.String m_Number;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_Number_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int16 m_PartyType;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_PartyType_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int16 m_ReplacementType;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ReplacementType_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.String m_Replacement;
			/// <summary>
			/// Member variables for data table PortBundleLineOutNumRepls.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_Replacement_Is_Null;
			#endregion
		
			#region "Constructors"
			/// <summary>
			/// Default constructor. Initialize all member variables.
			/// </summary>
			public TPortBundleLineOutNumReplEntry()
			{
			}
		
			/// <summary>
			/// Constructor with known data rows.
			/// </summary>
			/// <param name="dataRow">PortBundleLineOutNumReplsRow data row.</param>
			public TPortBundleLineOutNumReplEntry(DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow)
			{
				// Passing true here means a row built through this constructor is always
				// registered in DataRowStore and gets a non-empty row id.
				Init(dataRow, true);
			}
		
			/// <summary>
			/// Constructor with known data rows.
			/// </summary>
			/// <param name="dataRow">PortBundleLineOutNumReplsRow data row.</param>
			public TPortBundleLineOutNumReplEntry(DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			#endregion
		
			#region "Public methodes"
			/// <summary>
			/// Initialize all member variables with a given data row.
			/// </summary>
			/// <param name="dataRow">PortBundleLineOutNumReplsRow data row.</param>
			public virtual void Init(DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow) 
			{
				Init(dataRow, true);
			}
		
			/// <summary>
			/// Initialize all member variables with a given data row.
			/// </summary>
			/// <param name="dataRow">PortBundleLineOutNumReplsRow data row.</param>
			public virtual void Init(DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow, bool forUpdate) 
			{
				if (forUpdate == true)
				{
					// DataRowStore keeps the live row and hands back its key. Later calls to
					// GetBoundDataRow, GetBoundDataSet and Delete find the row again through this
					// key.
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					// An empty id marks the entry as unbound, so UpdateDataSet inserts it as a new
					// row instead of updating an existing one.
					this.m_DataRowId = Guid.Empty;
				}
				// Unlike the parameter entries, none of the _Is_Null flags are filled in here, so
				// they stay false after Init.
				this.m_EntryID = dataRow.EntryID;
				this.m_PortBundleID = dataRow.PortBundleID;
				this.m_Number = dataRow.Number;
				this.m_PartyType = dataRow.PartyType;
				this.m_ReplacementType = dataRow.ReplacementType;
				this.m_Replacement = dataRow.Replacement;
			}
		
			/// <summary>
			/// Create a data row for a given data set with all member variables of this enumeration.
			/// </summary>
			/// <param name="dataTable">PortBundleLineOutNumReplsDataTable data table.</param>
			/// <returns>PortBundleLineOutNumRepls row with all values.</returns>
			public virtual DataSetPortBundle.PortBundleLineOutNumReplsRow CreateDataRow(DataSetPortBundle.PortBundleLineOutNumReplsDataTable dataTable) 
			{
				// EntryID is not copied, so the new row gets whatever default or auto value the
				// table gives it.
				DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow;
				dataRow = dataTable.NewPortBundleLineOutNumReplsRow();
			
				dataRow.PortBundleID = this.m_PortBundleID;
				dataRow.Number = this.m_Number;
				dataRow.PartyType = this.m_PartyType;
				dataRow.ReplacementType = this.m_ReplacementType;
				dataRow.Replacement = this.m_Replacement;
				return dataRow;
			}
		
			/// <summary>
			/// SetNull is passed as true, but this table's ExecuteChanges never reads it.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow) 
			{
				ExecuteChanges(ref dataRow, true);
			}
		
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow, bool SetNull) 
			{
				// The xdataSet local is not used anywhere in this method.
				DataSetPortBundle xdataSet = (DataSetPortBundle)( dataRow.Table.DataSet );
				try
				{
					if (!this.m_PortBundleID.Equals(dataRow.PortBundleID)) {dataRow.PortBundleID = this.m_PortBundleID;}
					// A null m_Number throws NullReferenceException on this Equals call. The catch
					// then rolls the row back and rethrows.
					if (!this.m_Number.Equals(dataRow.Number)) {dataRow.Number = this.m_Number;}
					if (!this.m_PartyType.Equals(dataRow.PartyType)) {dataRow.PartyType = this.m_PartyType;}
					if (!this.m_ReplacementType.Equals(dataRow.ReplacementType)) {dataRow.ReplacementType = this.m_ReplacementType;}
					if (!this.m_Replacement.Equals(dataRow.Replacement)) {dataRow.Replacement = this.m_Replacement;}
				}
				catch(Exception)
				{
					// RejectChanges undoes every change to the row since its last AcceptChanges,
					// including edits made before this call, not just the fields set above.
					if (dataRow != null){dataRow.RejectChanges();}
					throw;
				}
			}
		
			/// <summary>
			/// Return a bound data row with the changes of the enumeration entry.
			/// </summary>
			/// <returns>PortBundleLineOutNumReplsRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleLineOutNumReplsRow GetBoundDataRow() 
			{
				return GetBoundDataRow(true);
			}
		
			/// <summary>
			/// Return a bound data row.
			/// </summary>
			/// <returns>PortBundleLineOutNumReplsRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleLineOutNumReplsRow GetBoundDataRow(bool applyChanges) 
			{
				// The indexer is read without checking for Guid.Empty, so this call only works for
				// entries that were built with forUpdate set to true.
				DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow = (DataSetPortBundle.PortBundleLineOutNumReplsRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				// A detached row has been removed from its table, so the transport entry is stale
				// and is reported as a concurrency conflict.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleLineOutNumReplEntry is no longer valid.", false);
				}
				// A row that is already Deleted is returned as it is, because assigning to a
				// deleted row's fields throws.
				if ((applyChanges == true) && (dataRow.RowState != DataRowState.Deleted)) 
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
		
			/// <summary>
			/// Return the bound data set.
			/// </summary>
			/// <returns>DataSetPortBundle data set.</returns>
			public virtual DataSetPortBundle GetBoundDataSet() 
			{
				try
				{
					// Any failure while looking up the row, such as a missing key or a row with no
					// table or data set, is turned into the same concurrency exception.
					return (DataSetPortBundle)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleLineOutNumReplEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// Return an unbound data row with all member variables of this enumeration.
			/// </summary>
			/// <returns>PortBundleLineOutNumReplsRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleLineOutNumReplsRow GetUnboundDataRow() 
			{
				// The row is created from the table of a new, empty data set and is never added to
				// it, so it stays Detached.
				DataSetPortBundle dataSet = new DataSetPortBundle();
				return CreateDataRow(dataSet.PortBundleLineOutNumRepls);
			}
		
			/// <summary>
			/// Add the enumeration to a given data set.
			/// </summary>
			/// <param name="dataSet">DataSetPortBundle data set.</param>
			/// <returns>PortBundleLineOutNumReplsRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleLineOutNumReplsRow AddToDataSet(ref DataSetPortBundle dataSet) 
			{
				DataSetPortBundle.PortBundleLineOutNumReplsRow dataRow = CreateDataRow(dataSet.PortBundleLineOutNumRepls);
				// The typed Add method adds the row to the table, and the row's RowState becomes
				// Added.
				dataSet.PortBundleLineOutNumRepls.AddPortBundleLineOutNumReplsRow(dataRow);
				return dataRow;
			}
			/// <summary>
			/// Delete this entry.
			/// </summary>
			public virtual void Delete() 
			{
				// GetBoundDataRow applies the pending field changes before the row is marked
				// deleted. If the row is new (Added), Delete detaches it instead.
				GetBoundDataRow().Delete();
			}
		
			/// <summary>
			/// Synchronize foreign keys with master data row.
			/// </summary>
			/// <param name="valuePortBundleID">Value for PortBundleID field.</param>
			public virtual void SetForeignKey(System.Int32 valuePortBundleID) 
			{
				// Only the transport field changes here; the bound row picks the key up the next
				// time its changes are applied.
				this.m_PortBundleID = valuePortBundleID;
			}
			#endregion
		}
		#endregion
	}
}
