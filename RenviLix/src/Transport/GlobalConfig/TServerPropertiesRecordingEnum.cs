/*
 * Converts rows of the ServerPropertiesRecording table in DataSetGlobalConfig into serializable
 * TServerPropertiesRecordingEntry objects and writes edited entries back. The enum constructors
 * wrap rows into the inherited objectList, copy them into ServerPropertiesRecordingEntries and
 * start with an empty deleted array. UpdateDataSet then walks both arrays. It inserts entries
 * whose m_DataRowId is empty through CreateDataRow and AddToDataSet, and patches entries with an
 * id by finding their row in DataRowStore and running ExecuteChanges on it. It also deletes the
 * rows of deleted entries. Each nullable column travels as a value plus an _Is_Null flag, so a
 * DBNull column round-trips as a flag rather than as a value.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using RenviLix.Transport.GlobalConfig;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.GlobalConfig
{
	[DataContract]
	public class TServerPropertiesRecordingEnum : TEnum
	{
		/// <summary>
		/// The parameterless constructor leaves both arrays null, so UpdateDataSet, Delete and
		/// SetForeignKey need them assigned before they run, because each reads Length.
		/// </summary>
		[DataMember]
		public TServerPropertiesRecordingEntry[] ServerPropertiesRecordingEntries;

		/// <summary>
		/// The row-based constructors always start this empty, so any entries in it are placed
		/// there outside those constructors.
		/// </summary>
		[DataMember]
		public TServerPropertiesRecordingEntry[] ServerPropertiesRecordingDeletedEntries;

		public TServerPropertiesRecordingEnum()
		{}
		
		public TServerPropertiesRecordingEnum( DataSetGlobalConfig dataSet )
			:this(dataSet, true)
		{}

		/// <summary>
		/// Wraps every row of the table not marked deleted, and starts with an empty deleted list,
		/// so UpdateDataSet never sees a null array from a server-built instance.
		/// </summary>
		public TServerPropertiesRecordingEnum( DataSetGlobalConfig dataSet, bool forUpdate )
		{
			
			// Rows marked Deleted are skipped because their current values cannot be read; a table
			// of 4 rows with 1 deleted yields 3 entries in table order.
			for (int i = 0; i < dataSet.ServerPropertiesRecording.Rows.Count; i++)
				if (dataSet.ServerPropertiesRecording.Rows[i].RowState != DataRowState.Deleted)
					this.objectList.Add( new TServerPropertiesRecordingEntry((DataSetGlobalConfig.ServerPropertiesRecordingRow)(dataSet.ServerPropertiesRecording.Rows[i]), forUpdate) );

			// Copies objectList into the typed array in the same order, since UpdateDataSet,
			// Delete and SetForeignKey read only the arrays.
			this.ServerPropertiesRecordingEntries = new TServerPropertiesRecordingEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
				this.ServerPropertiesRecordingEntries[i] = ((TServerPropertiesRecordingEntry)(this.objectList[i]));
			this.ServerPropertiesRecordingDeletedEntries = new TServerPropertiesRecordingEntry[0];
		}

		/// <summary>
		/// Wraps every given row with no RowState check, using the one-argument entry constructor,
		/// which passes forUpdate true; each element must be a ServerPropertiesRecordingRow or the
		/// cast throws InvalidCastException, and an empty array yields empty entry and deleted
		/// arrays.
		/// </summary>
		public TServerPropertiesRecordingEnum(DataRow[] rows)
		{

			for (int i = 0; i < rows.Length; i++)
				this.objectList.Add( new TServerPropertiesRecordingEntry((DataSetGlobalConfig.ServerPropertiesRecordingRow)(rows[i])) );

			this.ServerPropertiesRecordingEntries = new TServerPropertiesRecordingEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
				this.ServerPropertiesRecordingEntries[i] = ((TServerPropertiesRecordingEntry)(this.objectList[i]));
			this.ServerPropertiesRecordingDeletedEntries = new TServerPropertiesRecordingEntry[0];
		}

		/// <summary>
		/// Same as the DataRow[] constructor, but forwards forUpdate to each entry.
		/// </summary>
		public TServerPropertiesRecordingEnum(DataRow[] rows, bool forUpdate)
		{

			for (int i = 0; i < rows.Length; i++)
				this.objectList.Add( new TServerPropertiesRecordingEntry((DataSetGlobalConfig.ServerPropertiesRecordingRow)(rows[i]), forUpdate) );

			this.ServerPropertiesRecordingEntries = new TServerPropertiesRecordingEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
				this.ServerPropertiesRecordingEntries[i] = ((TServerPropertiesRecordingEntry)(this.objectList[i]));
			this.ServerPropertiesRecordingDeletedEntries = new TServerPropertiesRecordingEntry[0];
		}

		/// <summary>
		/// Live entries are handled first, then deletions. An empty m_DataRowId marks an entry with
		/// no row yet, so it is added to ds. Any other id is resolved through DataRowStore, and
		/// GetBoundDataRow copies the entry's values onto that row, which lives in whatever data
		/// set the store holds rather than necessarily in ds.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetGlobalConfig ds)
		{
			for (int i = 0; i < this.ServerPropertiesRecordingEntries.Length; i++)
			{
				if (this.ServerPropertiesRecordingEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.ServerPropertiesRecordingEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.ServerPropertiesRecordingEntries[i].GetBoundDataRow();
				}
			}
			// A deleted entry with an empty id never had a row, so there is nothing to remove and
			// it is skipped.
			for (int i = 0; i < this.ServerPropertiesRecordingDeletedEntries.Length; i++)
			{
				if (!this.ServerPropertiesRecordingDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.ServerPropertiesRecordingDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Deletes the bound row of every entry in both arrays through GetBoundDataRow; a detached
		/// row makes it throw SDBConcurrencyException partway, leaving the rows before it already
		/// deleted.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.ServerPropertiesRecordingEntries.Length; i++)
			{
				this.ServerPropertiesRecordingEntries[i].Delete();
			}
			for (int i = 0; i < this.ServerPropertiesRecordingDeletedEntries.Length; i++)
			{
				this.ServerPropertiesRecordingDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Forwards only to live entries, not to deleted ones.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.ServerPropertiesRecordingEntries.Length; i++)
			{
				this.ServerPropertiesRecordingEntries[i].SetForeignKey();
			}
		}

		/// <summary>
		/// Flat, serializable copy of one ServerPropertiesRecordingRow; m_DataRowId keys the source
		/// row in DataRowStore, and Guid.Empty means UpdateDataSet inserts the entry as a new row.
		/// </summary>
		[DataContract]
		public class TServerPropertiesRecordingEntry
		{
			[DataMember] 
			public Guid m_DataRowId;

			[DataMember] 
			public String m_RecFolder;

			/// <summary>
			/// When a _Is_Null flag is true, its value field is ignored: CreateDataRow writes
			/// DBNull, and ExecuteChanges may clear the column instead of writing the value.
			/// </summary>
			[DataMember]
			public Boolean m_RecFolder_Is_Null ;

			[DataMember] 
			public Boolean m_RecEnabled;

			[DataMember]
			public Boolean m_RecEnabled_Is_Null ;

			/// <summary>
			/// Byte column, so the value is limited to 0..255; m_RecDirections below has the same
			/// range.
			/// </summary>
			[DataMember] 
			public Byte m_RecCodec;

			[DataMember]
			public Boolean m_RecCodec_Is_Null ;

			[DataMember] 
			public String m_RecDTMFOn;

			[DataMember]
			public Boolean m_RecDTMFOn_Is_Null ;

			[DataMember] 
			public String m_RecDTMFOff;

			[DataMember]
			public Boolean m_RecDTMFOff_Is_Null ;

			[DataMember] 
			public Boolean m_RecAll;

			[DataMember]
			public Boolean m_RecAll_Is_Null ;

			[DataMember] 
			public String m_RecAutoNumbers;

			[DataMember]
			public Boolean m_RecAutoNumbers_Is_Null ;

			[DataMember] 
			public Byte m_RecDirections;

			[DataMember]
			public Boolean m_RecDirections_Is_Null ;

			/// <summary>
			/// Init reads EntryID from the row, but neither CreateDataRow nor ExecuteChanges writes
			/// it; a new row gets whatever EntryID its table supplies.
			/// </summary>
			[DataMember] 
			public int m_EntryID;

			[DataMember]
			public Boolean m_EntryID_Is_Null ;

			public TServerPropertiesRecordingEntry()
			{}
		
			public TServerPropertiesRecordingEntry( DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow )
			{
				Init(dataRow, true);
			}

			public TServerPropertiesRecordingEntry( DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow, bool forUpdate )
			{
				this.Init(dataRow, forUpdate);
			}

			public virtual void Init( DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Resets m_DataRowId to Guid.Empty, so an entry built from a row is treated as new by
			/// UpdateDataSet until the id is assigned. For each nullable column the flag is always
			/// set, but the value is copied only when the column is not DBNull; otherwise the field
			/// keeps its prior value, which is the type default on a fresh entry.
			/// </summary>
			public virtual void Init( DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow, bool forUpdate)
			{	
				this.m_DataRowId = System.Guid.Empty;
				
				this.m_RecFolder_Is_Null = dataRow.IsRecFolderNull();
				// The typed getter throws StrongTypingException on DBNull, so each value is read
				// only after its null test.
				if ( !dataRow.IsRecFolderNull() )
				{
					this.m_RecFolder = dataRow.RecFolder;
				}
				
				this.m_RecEnabled_Is_Null = dataRow.IsRecEnabledNull();
				if ( !dataRow.IsRecEnabledNull() )
				{
					this.m_RecEnabled = dataRow.RecEnabled;
				}
				
				this.m_RecCodec_Is_Null = dataRow.IsRecCodecNull();
				if ( !dataRow.IsRecCodecNull() )
				{
					this.m_RecCodec = dataRow.RecCodec;
				}
				
				this.m_RecDTMFOn_Is_Null = dataRow.IsRecDTMFOnNull();
				if ( !dataRow.IsRecDTMFOnNull() )
				{
					this.m_RecDTMFOn = dataRow.RecDTMFOn;
				}
				
				this.m_RecDTMFOff_Is_Null = dataRow.IsRecDTMFOffNull();
				if ( !dataRow.IsRecDTMFOffNull() )
				{
					this.m_RecDTMFOff = dataRow.RecDTMFOff;
				}
				
				this.m_RecAll_Is_Null = dataRow.IsRecAllNull();
				if ( !dataRow.IsRecAllNull() )
				{
					this.m_RecAll = dataRow.RecAll;
				}
				
				this.m_RecAutoNumbers_Is_Null = dataRow.IsRecAutoNumbersNull();
				if ( !dataRow.IsRecAutoNumbersNull() )
				{
					this.m_RecAutoNumbers = dataRow.RecAutoNumbers;
				}
				
				this.m_RecDirections_Is_Null = dataRow.IsRecDirectionsNull();
				if ( !dataRow.IsRecDirectionsNull() )
				{
					this.m_RecDirections = dataRow.RecDirections;
				}
				
				// EntryID is read with no null test, so a DBNull in that column throws here.
				this.m_EntryID = dataRow.EntryID;
			}

			///<summary>
			///Create a new data row.
			///</summary>
			public virtual DataSetGlobalConfig.ServerPropertiesRecordingRow CreateDataRow( DataSetGlobalConfig.ServerPropertiesRecordingDataTable dataTable )
			{
				// NewServerPropertiesRecordingRow returns a detached row; this method fills it but
				// leaves adding it to AddToDataSet or the caller.
				DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow = dataTable.NewServerPropertiesRecordingRow();
				// Each column is either set to DBNull or assigned, never both, so the new row
				// mirrors the entry's flags; EntryID is not assigned.
				if ( m_RecFolder_Is_Null )
				{
					dataRow.SetRecFolderNull();
				}
				else
				{
					dataRow.RecFolder = this.m_RecFolder;
				}
				if ( m_RecEnabled_Is_Null )
				{
					dataRow.SetRecEnabledNull();
				}
				else
				{
					dataRow.RecEnabled = this.m_RecEnabled;
				}
				if ( m_RecCodec_Is_Null )
				{
					dataRow.SetRecCodecNull();
				}
				else
				{
					dataRow.RecCodec = this.m_RecCodec;
				}
				if ( m_RecDTMFOn_Is_Null )
				{
					dataRow.SetRecDTMFOnNull();
				}
				else
				{
					dataRow.RecDTMFOn = this.m_RecDTMFOn;
				}
				if ( m_RecDTMFOff_Is_Null )
				{
					dataRow.SetRecDTMFOffNull();
				}
				else
				{
					dataRow.RecDTMFOff = this.m_RecDTMFOff;
				}
				if ( m_RecAll_Is_Null )
				{
					dataRow.SetRecAllNull();
				}
				else
				{
					dataRow.RecAll = this.m_RecAll;
				}
				if ( m_RecAutoNumbers_Is_Null )
				{
					dataRow.SetRecAutoNumbersNull();
				}
				else
				{
					dataRow.RecAutoNumbers = this.m_RecAutoNumbers;
				}
				if ( m_RecDirections_Is_Null )
				{
					dataRow.SetRecDirectionsNull();
				}
				else
				{
					dataRow.RecDirections = this.m_RecDirections;
				}
				return dataRow;
			}
			
			
			///<summary>
			///Copy the data from the entry an update the associated datarow.
			///</summary>
			internal virtual void ExecuteChanges( ref DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow )
			{
				// This overload always clears the columns that the entry marks null.
				ExecuteChanges(ref dataRow, true);
			}

			///<summary>
			///Copy the data from the entry an update the associated datarow.
			///</summary>
			internal virtual void ExecuteChanges( ref DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow, bool SetNull)
			{
				DataSetGlobalConfig ds = (DataSetGlobalConfig) dataRow.Table.DataSet;
				try
				{
					// For each column, a non-null entry value is written only if the row is null
					// or holds a different value, so equal columns are not reassigned. A null
					// entry value clears the column only when SetNull is true. For example, entry
					// RecCodec 3 against row RecCodec 5 writes 3, while a null entry RecCodec
					// against row 5 with SetNull false leaves 5.
					if ( !m_RecFolder_Is_Null )
					{
						// String.Equals is ordinal and case-sensitive, so a folder that differs
						// only in letter case is still written.
						if ( dataRow.IsRecFolderNull() || !this.m_RecFolder.Equals(dataRow.RecFolder) )
						{
							dataRow.RecFolder = this.m_RecFolder;
						}
					}
					else if ( !dataRow.IsRecFolderNull() )
					{
						if (SetNull)
							dataRow.SetRecFolderNull();
					}
					if ( !m_RecEnabled_Is_Null )
					{
						if ( dataRow.IsRecEnabledNull() || !this.m_RecEnabled.Equals(dataRow.RecEnabled) )
						{
							dataRow.RecEnabled = this.m_RecEnabled;
						}
					}
					else if ( !dataRow.IsRecEnabledNull() )
					{
						if (SetNull)
							dataRow.SetRecEnabledNull();
					}
					if ( !m_RecCodec_Is_Null )
					{
						if ( dataRow.IsRecCodecNull() || !this.m_RecCodec.Equals(dataRow.RecCodec) )
						{
							dataRow.RecCodec = this.m_RecCodec;
						}
					}
					else if ( !dataRow.IsRecCodecNull() )
					{
						if (SetNull)
							dataRow.SetRecCodecNull();
					}
					if ( !m_RecDTMFOn_Is_Null )
					{
						if ( dataRow.IsRecDTMFOnNull() || !this.m_RecDTMFOn.Equals(dataRow.RecDTMFOn) )
						{
							dataRow.RecDTMFOn = this.m_RecDTMFOn;
						}
					}
					else if ( !dataRow.IsRecDTMFOnNull() )
					{
						if (SetNull)
							dataRow.SetRecDTMFOnNull();
					}
					if ( !m_RecDTMFOff_Is_Null )
					{
						if ( dataRow.IsRecDTMFOffNull() || !this.m_RecDTMFOff.Equals(dataRow.RecDTMFOff) )
						{
							dataRow.RecDTMFOff = this.m_RecDTMFOff;
						}
					}
					else if ( !dataRow.IsRecDTMFOffNull() )
					{
						if (SetNull)
							dataRow.SetRecDTMFOffNull();
					}
					if ( !m_RecAll_Is_Null )
					{
						if ( dataRow.IsRecAllNull() || !this.m_RecAll.Equals(dataRow.RecAll) )
						{
							dataRow.RecAll = this.m_RecAll;
						}
					}
					else if ( !dataRow.IsRecAllNull() )
					{
						if (SetNull)
							dataRow.SetRecAllNull();
					}
					if ( !m_RecAutoNumbers_Is_Null )
					{
						if ( dataRow.IsRecAutoNumbersNull() || !this.m_RecAutoNumbers.Equals(dataRow.RecAutoNumbers) )
						{
							dataRow.RecAutoNumbers = this.m_RecAutoNumbers;
						}
					}
					else if ( !dataRow.IsRecAutoNumbersNull() )
					{
						if (SetNull)
							dataRow.SetRecAutoNumbersNull();
					}
					if ( !m_RecDirections_Is_Null )
					{
						if ( dataRow.IsRecDirectionsNull() || !this.m_RecDirections.Equals(dataRow.RecDirections) )
						{
							dataRow.RecDirections = this.m_RecDirections;
						}
					}
					else if ( !dataRow.IsRecDirectionsNull() )
					{
						if (SetNull)
							dataRow.SetRecDirectionsNull();
					}
				}
				catch( Exception )
				{
					// RejectChanges reverts every change made to this row since its last
					// AcceptChanges, not just the ones from this call, and the bare throw keeps
					// the original exception and stack trace.
					if ( dataRow != null ) 
						dataRow.RejectChanges();
					throw;
				}
			}

			public virtual DataSetGlobalConfig.ServerPropertiesRecordingRow GetBoundDataRow()
			{
				return GetBoundDataRow( true );
			}

			public virtual DataSetGlobalConfig.ServerPropertiesRecordingRow GetBoundDataRow( bool applyChanges )
			{
				// Resolves the row through the shared DataRowStore by m_DataRowId; the row may
				// belong to a data set other than the one passed to UpdateDataSet.
				DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow = (DataSetGlobalConfig.ServerPropertiesRecordingRow) DataRowStore.Instance[this.m_DataRowId].dataRow;				
				
				// A detached row is not in any table, so the entry no longer refers to stored
				// data.
				if ( dataRow.RowState == DataRowState.Detached )
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TServerPropertiesRecordingEntry is no longer valid.", false);
				}
				// A Deleted row's current values cannot be read, so changes are applied only to
				// live rows, and a deleted row is returned unchanged.
				if ( applyChanges && dataRow.RowState != DataRowState.Deleted ) 
				{
					this.ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			
			public virtual DataSetGlobalConfig GetBoundDataSet()
			{
				try
				{
					// Any exception from the store lookup, a null row or a row without a table or
					// data set is turned into SDBConcurrencyException.
					return (DataSetGlobalConfig) ( DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet );
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TServerPropertiesRecordingEntry is no longer valid.", false);
				}
			}
	
			public virtual DataSetGlobalConfig.ServerPropertiesRecordingRow GetUnboundDataRow()
			{
				// Builds the row from a fresh, empty DataSetGlobalConfig and leaves it detached,
				// giving a standalone copy of the entry's values that touches no existing data
				// set.
				DataSetGlobalConfig ds = new DataSetGlobalConfig();
				return this.CreateDataRow( ds.ServerPropertiesRecording );
			}
			
			public virtual DataSetGlobalConfig.ServerPropertiesRecordingRow AddToDataSet( ref DataSetGlobalConfig dataSet)
			{
				// The row enters dataSet in the Added state; the dataSet reference itself is not
				// reassigned.
				DataSetGlobalConfig.ServerPropertiesRecordingRow dataRow = this.CreateDataRow( dataSet.ServerPropertiesRecording );
				dataSet.ServerPropertiesRecording.AddServerPropertiesRecordingRow(dataRow);
				return dataRow;
			}

			public virtual void Delete()
			{
				// GetBoundDataRow() first applies the entry's values and throws
				// SDBConcurrencyException if the row is detached; only then is the row marked
				// deleted.
				this.GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{
			}
		}
	}
	
}
