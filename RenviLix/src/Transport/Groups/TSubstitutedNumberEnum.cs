using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;
using LanvaNex.Datamanager;
using RenviLix.Transport;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Groups
{
	///<summary>
	/// An enumeration structure for the SubstitutedNumbers table in the SDB.
	/// The DataTable contains Columns and PrimaryKeys in addition to the data rows,
	/// so an enumeration structure is needed to present one field in a field-value type program
	/// interface or protocol. The enumeration structure can transport any set of field-value data
	/// in a simple structure.
	///</summary>
	[DataContract]
	public class TSubstitutedNumberEnum : TEnum
	{
		/// <summary>
		/// Entries are current or new rows. An entry with an empty DataRowId is added as a new row
		/// by UpdateDataSet.
		/// </summary>
		[DataMember]
		public TSubstitutedNumberEntry[] SubstitutedNumbersEntries;
		/// <summary>
		/// Entries whose bound rows are deleted by UpdateDataSet.
		/// </summary>
		[DataMember]
		public TSubstitutedNumberEntry[] SubstitutedNumbersDeletedEntries;

		///<summary>
		/// Default constructor for serialization.
		/// </summary>
		public TSubstitutedNumberEnum()
		{
		}

		///<summary>
		/// Read the content of the DataTable parameter into the TSubstitutedNumberEnum.
		/// The enumeration is created for updating.
		/// </summary>
		///<param name="dataSet"> A populated dataset to read the content from.</param>
		public TSubstitutedNumberEnum( DataSetGroups dataSet)
			:
			this( dataSet, true )
		{
		}

		///<summary>
		/// Read the content of the DataTable parameter into the TSubstitutedNumberEnum.
		/// If forUpdate is true, then the enumeration holds a reference to the data set and data rows 
		/// so it can update the values in the data set, otherwise it is for Read-Only use.
		/// </summary>
		///<param name="dataSet"> A populated dataset to read the content from.</param>
		///<param name="forUpdate">if true, then create an enumerator for updating, 
		/// otherwise create one for read-only purposes. </param>
		public TSubstitutedNumberEnum( DataSetGroups dataSet, bool forUpdate )
		{
			// Rows are read in table order, so entry i matches table row i.
			for( int i = 0; i < dataSet.SubstitutedNumbers.Rows.Count; i++ )
			{
				objectList.Add( new TSubstitutedNumberEntry( (DataSetGroups.SubstitutedNumbersRow)dataSet.SubstitutedNumbers.Rows[i], forUpdate ) );
			}
			SubstitutedNumbersEntries = new TSubstitutedNumberEntry[objectList.Count];
			for( int i = 0; i < objectList.Count; i++ )
			{
				SubstitutedNumbersEntries[i] = (TSubstitutedNumberEntry)objectList[i];
			}
			// A new enumeration starts with no pending deletions. Callers fill this array before
			// calling UpdateDataSet.
			SubstitutedNumbersDeletedEntries = new TSubstitutedNumberEntry[0];
		}

		///<summary>
		/// Read the content of the DataRow[] parameter into the TSubstitutedNumberEnum.
		/// The enumeration is created for updating.
		/// </summary>
		///<param name="rows"> Populated rows from a dataset to read the content from.</param>
		public TSubstitutedNumberEnum( DataRow[] rows )
		{
			for( int i = 0; i < rows.Length; i++ )
			{
				// This overload always binds, so every row is added to DataRowStore.
				objectList.Add( new TSubstitutedNumberEntry( (DataSetGroups.SubstitutedNumbersRow)rows[i] ) );
			}
			SubstitutedNumbersEntries = new TSubstitutedNumberEntry[objectList.Count];
			for( int i = 0; i < objectList.Count; i++ )
			{
				SubstitutedNumbersEntries[i] = (TSubstitutedNumberEntry)objectList[i];
			}
			SubstitutedNumbersDeletedEntries = new TSubstitutedNumberEntry[0];
		}

		///<summary>
		/// Read the content of the DataRow[] parameter into the TSubstitutedNumberEnum.
		/// If forUpdate is true, then the enumeration holds a reference to the data set and data rows 
		/// so it can update the values in the data set, otherwise it is for Read-Only use.
		/// </summary>
		///<param name="rows"> Populated rows from a dataset to read the content from.</param>
		///<param name="forUpdate">if true, then create an enumerator for updating, 
		/// otherwise create one for read-only purposes. </param>
		public TSubstitutedNumberEnum( DataRow[] rows, bool forUpdate )
		{
			for( int i = 0; i < rows.Length; i++ )
			{
				objectList.Add( new TSubstitutedNumberEntry( (DataSetGroups.SubstitutedNumbersRow)rows[i], forUpdate ) );
			}
			SubstitutedNumbersEntries = new TSubstitutedNumberEntry[objectList.Count];
			for( int i = 0; i < objectList.Count; i++ )
			{
				SubstitutedNumbersEntries[i] = (TSubstitutedNumberEntry)objectList[i];
			}
			SubstitutedNumbersDeletedEntries = new TSubstitutedNumberEntry[0];
		}

		///<summary>
		/// Update the given dataSet with the items in the enumeration structure.
		/// New items are added to the dataset, bound items get their changes applied
		/// and bound deleted items are deleted.
		/// </summary>
		///<param name="ds"> The dataset to be updated.</param>
		public virtual void UpdateDataSet( ref DataSetGroups ds )
		{
			for( int i = 0; i < SubstitutedNumbersEntries.Length; i++ )
			{
				// An empty DataRowId means the entry was never bound to a stored row. This happens
				// for entries built read-only or created by the client, so they are added as new
				// rows instead of updated.
				if( SubstitutedNumbersEntries[i].m_DataRowId.Equals( System.Guid.Empty ) )
				{
					// Add a new dataset row from the entry.
					SubstitutedNumbersEntries[i].AddToDataSet( ref ds );
				}
				else
				{
					// GetBoundDataRow applies this entry's values to the bound row, so this call
					// is what updates the row in the data set. It throws SDBConcurrencyException
					// if the bound row has been detached since the entry was read.
					DataSetGroups.SubstitutedNumbersRow row =
						SubstitutedNumbersEntries[i].GetBoundDataRow();
				}
			}
			for( int i = 0; i < SubstitutedNumbersDeletedEntries.Length; i++ )
			{
				// Deleted entries that were never bound have no row in the data set, so there is
				// nothing to delete and they are skipped.
				if( !SubstitutedNumbersDeletedEntries[i].m_DataRowId.Equals( System.Guid.Empty ) )
				{
					// Delete the dataset row.
					SubstitutedNumbersDeletedEntries[i].Delete( );
				}
			}
		}
		
		///<summary>
		/// Deletes all items in the enumeration. See TSubstitutedNumberEntry.Delete() for details.
		/// </summary>
		public virtual void Delete( )
		{
			for( int i = 0; i < this.SubstitutedNumbersEntries.Length; i++ )
			{
				// An unbound entry has no row to delete and is skipped.
				if( !this.SubstitutedNumbersEntries[i].m_DataRowId.Equals( System.Guid.Empty ) )
				{
					this.SubstitutedNumbersEntries[i].Delete( );
				}
			}
			for( int i = 0; i < this.SubstitutedNumbersDeletedEntries.Length; i++ )
			{
				if( !this.SubstitutedNumbersDeletedEntries[i].m_DataRowId.Equals( System.Guid.Empty ) )
				{
					this.SubstitutedNumbersDeletedEntries[i].Delete( );
				}
			}
		}

		///<summary>
		/// Sets the value of the foreign key in all entries.
		/// </summary>
		///<param name="valueGroupID">The value to be set into the foreign key.</param>
		public virtual void SetForeignKey( int valueGroupID )
		{
			for( int i = 0; i < SubstitutedNumbersEntries.Length; i++ )
				SubstitutedNumbersEntries[i].SetForeignKey( valueGroupID );
		}

		/// <summary>
		/// One row serialized as plain fields. Each nullable column has a matching _Is_Null flag.
		/// </summary>
		[DataContract]
		public class TSubstitutedNumberEntry
		{
			[DataMember]
			public System.Guid m_DataRowId;
			[DataMember]
			public int m_SubstitutedNumberID;
			[DataMember]
			public bool m_SubstitutedNumberID_Is_Null;
			[DataMember]
			public int m_InternalNumberID;
			[DataMember]
			public bool m_InternalNumberID_Is_Null;
			[DataMember]
			public int m_GroupID;
			[DataMember]
			public bool m_GroupID_Is_Null;

			///<summary>
			/// Default constructor for serialization.
			/// </summary>
			public TSubstitutedNumberEntry()
			{
			}

			///<summary>
			/// Creates an enumeration structure associated with the DataRow set by dataRow parameter.
			/// The provided instance is created for updating. 
			/// </summary>
			///<param name="dataRow">A dataRow to be read into the enumeration structure.</param>
			public TSubstitutedNumberEntry( DataSetGroups.SubstitutedNumbersRow dataRow )
			{
				Init( dataRow, true );
			}

			///<summary>
			/// Creates an enumeration structure associated with the DataRow set by dataRow parameter.
			/// If forUpdate is true, then the enumeration holds a reference to the data set and data row 
			/// so it can update the values in the data set, otherwise it is for Read-Only use.
			/// </summary>
			///<param name="dataRow">A dataRow to be read into the enumeration structure.</param>
			///<param name="forUpdate">if true, then create an enumerator for updating, 
			/// otherwise create one read-only. </param>
			public TSubstitutedNumberEntry( DataSetGroups.SubstitutedNumbersRow dataRow, bool forUpdate )
			{
				Init( dataRow, forUpdate );
			}

			///<summary>
			/// Initiates the enumerator with the provided dataRow. Initiates for updating by default.
			/// </summary>
			///<param name="dataRow">The dataRow that that member data is according to.</param>
			public virtual void Init( DataSetGroups.SubstitutedNumbersRow dataRow )
			{
				Init( dataRow, true );
			}

			///<summary>
			/// Initiates the enumerator with the provided dataRow. 
			/// If forUpdate is true, then  initiate for updating
			/// </summary>
			///<param name="dataRow">The dataRow that that member data is according to.</param>
			///<param name="forUpdate">if true, then create an enumerator for updating 
			/// otherwise iniate for read-only use. </param>
			public virtual void Init( DataSetGroups.SubstitutedNumbersRow dataRow, bool forUpdate )
			{
				// Add the dataRow to the data row store and save its unique guid.
				// This way we don't keep a reference to the data set and data row
				// that will be used as an instance identification for update.
				if( forUpdate )
				{
					// Only the Guid key is kept and serialized. The row itself stays in
					// DataRowStore, so an entry sent over a web service can still find its row
					// later through that key.
					m_DataRowId = DataRowStore.Instance.Add( dataRow );
				}
				else
				{
                    // Read-only entries get the empty Guid. UpdateDataSet then treats them as new
                    // rows, and GetBoundDataRow cannot find a row for them.
                    m_DataRowId = System.Guid.Empty;
                }
				this.m_SubstitutedNumberID = dataRow.SubstitutedNumberID;
				this.m_InternalNumberID = dataRow.InternalNumberID;
				// The null flag is read before GroupID because reading a null typed column throws.
				// When the column is null, m_GroupID keeps its default value.
				this.m_GroupID_Is_Null = dataRow.IsGroupIDNull();
				if( !dataRow.IsGroupIDNull() )
				{
					this.m_GroupID = dataRow.GroupID;
				}
			}

			///<summary>
			/// Creates a new DataRow in the provided DataTable.
			/// Initiates the DataRow column values with the member data.
			/// The new DataRow is returned.
			///</summary>
			///<param name="dataTable">A DataTable to use as a prototype table.</param>
			///<returns>A new DataRow created for the DataTable.</returns>
			public virtual DataSetGroups.SubstitutedNumbersRow CreateDataRow( DataSetGroups.SubstitutedNumbersDataTable dataTable )
			{
				DataSetGroups.SubstitutedNumbersRow row = dataTable.NewSubstitutedNumbersRow();
		
				row.InternalNumberID = this.m_InternalNumberID;
				// A null GroupID must be set through SetGroupIDNull, because the int field cannot
				// hold a null.
				if( m_GroupID_Is_Null )
				{
					row.SetGroupIDNull();
				}
				else
				{
					row.GroupID = this.m_GroupID;
				}
				return row;
			}

			///<summary>
			/// Applies the DataRow values to the DataRow provided.
			///</summary>
			///<param name="dataRow">A DataRow only containing old data that needs new data from this Entry.</param>
			internal virtual void ExecuteChanges( ref DataSetGroups.SubstitutedNumbersRow dataRow )
			{
				ExecuteChanges( ref dataRow, true );
			}

			///<summary>
			/// Applies the DataRow values to the DataRow provided.
			///</summary>
			///<param name="dataRow">A DataRow only containing old data that needs new data from this Entry.</param>
			internal virtual void ExecuteChanges( ref DataSetGroups.SubstitutedNumbersRow dataRow, bool SetNull )
			{
				DataSetGroups ds = (DataSetGroups) dataRow.Table.DataSet;

				try
				{
						// Columns are written only when their values differ, so rows that are
						// unchanged keep their current RowState.
						if( !this.m_InternalNumberID.Equals( dataRow.InternalNumberID ) )
						{
							dataRow.InternalNumberID = this.m_InternalNumberID;
						}
						if( !m_GroupID_Is_Null )
						{
							// A null GroupID in the row is checked first because reading GroupID
							// while it is null throws.
							if( dataRow.IsGroupIDNull() || !this.m_GroupID.Equals( dataRow.GroupID ) )
							{
								dataRow.GroupID = this.m_GroupID;
							}
						}
						else
						{
							if( !dataRow.IsGroupIDNull() )
							{
								// With SetNull false, a null GroupID in the entry leaves the row's
								// existing GroupID unchanged instead of clearing it.
								if( SetNull )
								{
									dataRow.SetGroupIDNull();
								}
							}
						}
				}
				catch( Exception )
				{
					// RejectChanges rolls back every pending change on the row, including changes
					// made before this call, and the exception is then thrown again.
					if( dataRow != null ) 
						dataRow.RejectChanges ();
					throw;
				}
			}

			///<summary>
			/// Gets the DataRow bound to this structure and applies a possible update.
			/// The row is bound as long as the structure instance is not retrieved 
			/// from a buffer.
			///</summary>
			///<returns>The DataRow bound to this structure.</returns>
			public virtual DataSetGroups.SubstitutedNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow( true );
			}

			///<summary>
			/// Gets the DataRow bound to this structure and applies a possible update.
			/// The row is bound as long as the object instance is not retrieved from a buffer.
			///</summary>
			///<param name="applyChanges">If false, the Changes are not applied after the row is created.</param>
			///<returns>The updated DataRow bound to this structure.</returns>
			public virtual DataSetGroups.SubstitutedNumbersRow GetBoundDataRow( bool applyChanges )
			{
				DataSetGroups.SubstitutedNumbersRow dataRow;
				dataRow = (DataSetGroups.SubstitutedNumbersRow) DataRowStore.Instance[ m_DataRowId ].dataRow;

				// A detached row has been removed from its table, so the stored entry no longer
				// matches the data set.
				if( dataRow.RowState == DataRowState.Detached )
				{
					throw new SDBConcurrencyException( "TSubstitutedNumberEntry is no longer valid.", false );
				}

				// Deleted rows cannot have their values read or set, so changes are applied only
				// to rows that still exist.
				if( applyChanges && dataRow.RowState != DataRowState.Deleted )
				{
					ExecuteChanges( ref dataRow );
				}
				return dataRow;
			}

			///<summary>
			/// Gets the Dataset of the DataRow bound to this structure.
			///</summary>
			///<returns>The Dataset to which the bound DataRow belongs.</returns>
			public virtual DataSetGroups GetBoundDataSet()
			{
				DataSetGroups o;
				try
				{
					// Any failure here, such as an unknown Guid or a row without a table, is
					// reported as SDBConcurrencyException.
					o = (DataSetGroups) DataRowStore.Instance[ m_DataRowId ].dataRow.Table.DataSet; 
				}
				catch( Exception )
				{
					throw new SDBConcurrencyException( "TSubstitutedNumberEntry is no longer valid.", false );
				}
				return o;
			}

			///<summary>
			/// Creates an unbound DataRow based on this structure.
			///</summary>
			///<returns>A new DataRow unbound to any DataTable containing the structure data.</returns>
			public virtual DataSetGroups.SubstitutedNumbersRow GetUnboundDataRow()
			{
				// Note that the DataRow created with just DataTable doesn't 
				// reside in the DataTable of that DataSet and a new DataTable and 
				// DataSet was create as well. The GetBoundDataSet will not work on
				// a created DataRow using this method. 
				DataSetGroups ds = new DataSetGroups();
				// The row belongs to a new, separate DataSetGroups and is never added to its
				// table, so it is not bound to any stored row.
				return CreateDataRow( (DataSetGroups.SubstitutedNumbersDataTable) ds.SubstitutedNumbers) ;
			}

			///<summary>
			/// Adds a DataRow with the values of the structure to the provided 
			/// dataset.
			///</summary>
			///<param name="dataSet">A dataset to add the new DataRow to.</param>
			///<returns>The DataRow created and added to the dataset.</returns>
			public virtual DataSetGroups.SubstitutedNumbersRow AddToDataSet( ref DataSetGroups dataSet )
			{
				DataSetGroups.SubstitutedNumbersRow row = CreateDataRow( dataSet.SubstitutedNumbers );
				// The row is attached here, so it appears in the table as Added.
				dataSet.SubstitutedNumbers.AddSubstitutedNumbersRow( row );
				return row;
			}

			///<summary>
			/// Calls the Delete method on the DataRow matching this structure.
			///</summary>
			public virtual void Delete( )
			{
				// GetBoundDataRow applies the entry's values to the row first, then the row is
				// deleted.
				this.GetBoundDataRow().Delete();
			}

			///<summary>
			/// Sets the value of the foreign key of this entry.
			///</summary>
			///<param name="valueGroupID">The value to be set into the foreign key.</param>
			public virtual void SetForeignKey( int valueGroupID )
			{
				// The value is set and the GroupID null flag is cleared.
				this.m_GroupID = valueGroupID;
				this.m_GroupID_Is_Null = false;
			}
		}
	}
}
