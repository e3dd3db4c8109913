using System;
using System.Data;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.PortBundle {

	/// <summary>
	/// Class contains an enumeration of an data set of type DataSetPortBundle and offers fuctions to convert it in a CDS transport object which 
	/// is serializable and transfareable via web service. Updateing an told CDS transport object is possible.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute] 	public class TPortBundleParameterEnum : TEnum
	{	
		#region "Member variables and properties"
	
		/// <summary>
		/// Contains all contained object instances of type DataRow.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] public TPortBundleParameterEnum.TPortBundleParameterEntry[] PortBundleParametersEntries;
		/// <summary>
		/// Contains all object instances of type DataRow which are deleted.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute] public TPortBundleParameterEnum.TPortBundleParameterEntry[] PortBundleParametersDeletedEntries;
	
		#endregion
	
		#region "Constructors"
		/// <summary>
		/// Default constructor. Initialize all member variables.
		/// </summary>
		public TPortBundleParameterEnum()
		{
		}
	
		/// <summary>
		/// Constructor with known data set. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="dataSet">Data set to parse.</param>
		public TPortBundleParameterEnum(DataSetPortBundle dataSet): this( dataSet, true)
		{
		}
	
		/// <summary>
		/// Constructor with known data set. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="dataSet">Data set to parse.</param>
		public TPortBundleParameterEnum(DataSetPortBundle dataSet, bool forUpdate)
		{
			// The parameter entries are collected in objectList from TEnum, and that list is not
			// cleared first, so anything already in it is carried over into the array.
			int i = 0;
			// Rows marked deleted are skipped, and each other one is cast to
			// PortBundleParametersRow.
			for (i = 0; i < dataSet.PortBundleParameters.Rows.Count; i = i+1)
			{
				if (dataSet.PortBundleParameters.Rows[i].RowState == DataRowState.Deleted) continue;
				objectList.Add(new TPortBundleParameterEnum.TPortBundleParameterEntry( (DataSetPortBundle.PortBundleParametersRow )(dataSet.PortBundleParameters.Rows[i]), forUpdate ));
			}
			this.PortBundleParametersEntries = new TPortBundleParameterEnum.TPortBundleParameterEntry[objectList.Count];
			for(i=0; i < objectList.Count; i++)
			{
				this.PortBundleParametersEntries[i] = (TPortBundleParameterEnum.TPortBundleParameterEntry)objectList[i]; 
			}
			// This starts empty; the client fills it with the parameter entries it removed, so
			// UpdateDataSet can delete their bound rows.
			this.PortBundleParametersDeletedEntries = new TPortBundleParameterEnum.TPortBundleParameterEntry[0];
		}
	
		/// <summary>
		/// Constructor with known data rows. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="rows">Data rows to parse.</param>
		public TPortBundleParameterEnum(DataRow[] rows)
		{
			int i = 0;
			for (i = 0; i < rows.Length; i = i+1)
			{
				// The single-argument entry constructor always binds the row in DataRowStore.
				objectList.Add(new TPortBundleParameterEnum.TPortBundleParameterEntry( (DataSetPortBundle.PortBundleParametersRow )(rows[i])));
			}
			this.PortBundleParametersEntries = new TPortBundleParameterEnum.TPortBundleParameterEntry[objectList.Count];
			for(i=0; i < objectList.Count; i++)
			{
				this.PortBundleParametersEntries[i] = (TPortBundleParameterEnum.TPortBundleParameterEntry)objectList[i]; 
			}
			this.PortBundleParametersDeletedEntries = new TPortBundleParameterEnum.TPortBundleParameterEntry[0];
		}
	
		/// <summary>
		/// Constructor with known data rows. It will extract all data rows into the enumeration with update able rows.
		/// </summary>
		/// <param name="rows">Data rows to parse.</param>
		public TPortBundleParameterEnum(DataRow[] rows, bool forUpdate)
		{
			// The caller decides whether the rows get registered for update; with false, every
			// entry is later inserted as a new row.
			int i = 0;
			for (i = 0; i < rows.Length; i = i+1)
			{
				objectList.Add(new TPortBundleParameterEnum.TPortBundleParameterEntry( (DataSetPortBundle.PortBundleParametersRow )(rows[i]), forUpdate ));
			}
			this.PortBundleParametersEntries = new TPortBundleParameterEnum.TPortBundleParameterEntry[objectList.Count];
			for(i=0; i < objectList.Count; i++)
			{
				this.PortBundleParametersEntries[i] = (TPortBundleParameterEnum.TPortBundleParameterEntry)objectList[i]; 
			}
			this.PortBundleParametersDeletedEntries = new TPortBundleParameterEnum.TPortBundleParameterEntry[0];
		}
		#endregion
	
		#region "Public methodes"
		/// <summary>
		/// Update all data row entries of an enumeration to a given data set.
		/// </summary>
		/// <param name="ds">Data set to update.</param>
		public virtual void UpdateDataSet(ref DataSetPortBundle ds) 
		{
			// New or unbound entries are appended to ds. Bound entries push their values into
			// their own stored row, which may sit in a different data set than ds.
			int i = 0;
			for (i = 0; i < this.PortBundleParametersEntries.Length; i++)
			{
				if ( this.PortBundleParametersEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortBundleParametersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// This call is made only to apply the entry's values through ExecuteChanges;
					// the row it returns is not used.
					PortBundleParametersEntries[i].GetBoundDataRow();
				}
			}
			// Removals run after adds and updates. Entries that were never bound are skipped
			// because they have no stored row.
			for (i = 0; i < this.PortBundleParametersDeletedEntries.Length; i++)
			{
				if ( !this.PortBundleParametersDeletedEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					this.PortBundleParametersDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Deletes each entry in enumeration.
		/// </summary>
		public virtual void Delete() 
		{
			int i = 0;
			// Entries that were never bound are skipped because they have no stored row.
			for (i = 0; i < this.PortBundleParametersEntries.Length; i++)
			{
				if ( !this.PortBundleParametersEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortBundleParametersEntries[i].Delete();
				}
			}
			for (i = 0; i < this.PortBundleParametersDeletedEntries.Length; i++)
			{
				if ( !this.PortBundleParametersDeletedEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					this.PortBundleParametersDeletedEntries[i].Delete();
				}
			}
		}
	
		/// <summary>
		/// Synchronize foreign keys with master data row.
		/// </summary>
		/// <param name="valuePortBundleID">Value for PortBundleID field.</param>
		public virtual void SetForeignKey(System.Int32 valuePortBundleID) 
		{
			// Deleted entries are left with their old foreign key, since they are not going to be
			// written back.
			for(int i = 0; i < this.PortBundleParametersEntries.Length; i++)
			{
				PortBundleParametersEntries[i].SetForeignKey(valuePortBundleID);
			}
		}
		#endregion
	
		#region TPortBundleParameterEntry
		/// <summary>
		/// Class contains one data row of a data set of type DataSetPortBundle and offers fuctions to convert it in a CDS transport object which 
		/// is serializable and transfareable via web service. Updateing an told CDS transport object is possible.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute] 	public class TPortBundleParameterEntry
		{	
		
			#region "Member variables and properties"
		
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Guid m_DataRowId;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int32 m_EntryID;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_EntryID_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int32 m_PortBundleID;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_PortBundleID_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.String m_Name;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_Name_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int16 m_ValueType;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueType_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.String m_ValueString;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueString_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.String m_ValueText;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueText_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Int32 m_ValueInt;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueInt_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Decimal m_ValueDecimal;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueDecimal_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Guid m_ValueGuid;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueGuid_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Byte[] m_ValueBinary;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueBinary_Is_Null;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public System.Boolean m_ValueBit;
			/// <summary>
			/// Member variables for data table PortBundleParameters.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute] public bool m_ValueBit_Is_Null;
			#endregion
		
			#region "Constructors"
			/// <summary>
			/// Default constructor. Initialize all member variables.
			/// </summary>
			public TPortBundleParameterEntry()
			{
			}
		
			/// <summary>
			/// Constructor with known data rows.
			/// </summary>
			/// <param name="dataRow">PortBundleParametersRow data row.</param>
			public TPortBundleParameterEntry(DataSetPortBundle.PortBundleParametersRow dataRow)
			{
				Init(dataRow, true);
			}
		
			/// <summary>
			/// Constructor with known data rows.
			/// </summary>
			/// <param name="dataRow">PortBundleParametersRow data row.</param>
			public TPortBundleParameterEntry(DataSetPortBundle.PortBundleParametersRow dataRow, bool forUpdate)
			{
				// Init decides whether the row gets a DataRowStore key or Guid.Empty.
				Init(dataRow, forUpdate);
			}
			#endregion
		
			#region "Public methodes"
			/// <summary>
			/// Initialize all member variables with a given data row.
			/// </summary>
			/// <param name="dataRow">PortBundleParametersRow data row.</param>
			public virtual void Init(DataSetPortBundle.PortBundleParametersRow dataRow) 
			{
				Init(dataRow, true);
			}
		
			/// <summary>
			/// Initialize all member variables with a given data row.
			/// </summary>
			/// <param name="dataRow">PortBundleParametersRow data row.</param>
			public virtual void Init(DataSetPortBundle.PortBundleParametersRow dataRow, bool forUpdate) 
			{
				if (forUpdate == true)
				{
					// The returned key is how this entry finds its live row again later, including
					// after it has been serialized and sent back.
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					this.m_DataRowId = Guid.Empty;
				}
				// EntryID, PortBundleID, Name and ValueType are read without null checks, so the
				// typed accessors throw if any of these columns is DBNull.
				this.m_EntryID = dataRow.EntryID;
				this.m_PortBundleID = dataRow.PortBundleID;
				this.m_Name = dataRow.Name;
				this.m_ValueType = dataRow.ValueType;
				// Each nullable value column gets a flag. The value field is set only when the
				// column is not null, so a null column leaves the field at its default, for
				// example 0 or null, with the flag set to true.
				this.m_ValueString_Is_Null = dataRow.IsValueStringNull();
				if (dataRow.IsValueStringNull() == false) 
				{
					this.m_ValueString = dataRow.ValueString;
				}
				this.m_ValueText_Is_Null = dataRow.IsValueTextNull();
				if (dataRow.IsValueTextNull() == false) 
				{
					this.m_ValueText = dataRow.ValueText;
				}
				this.m_ValueInt_Is_Null = dataRow.IsValueIntNull();
				if (dataRow.IsValueIntNull() == false) 
				{
					this.m_ValueInt = dataRow.ValueInt;
				}
				this.m_ValueDecimal_Is_Null = dataRow.IsValueDecimalNull();
				if (dataRow.IsValueDecimalNull() == false) 
				{
					this.m_ValueDecimal = dataRow.ValueDecimal;
				}
				this.m_ValueGuid_Is_Null = dataRow.IsValueGuidNull();
				if (dataRow.IsValueGuidNull() == false) 
				{
					this.m_ValueGuid = dataRow.ValueGuid;
				}
				this.m_ValueBinary_Is_Null = dataRow.IsValueBinaryNull();
				if (dataRow.IsValueBinaryNull() == false) 
				{
					// The byte array is the one the row holds, so changing its contents also
					// changes the row's data.
					this.m_ValueBinary = dataRow.ValueBinary;
				}
				this.m_ValueBit_Is_Null = dataRow.IsValueBitNull();
				if (dataRow.IsValueBitNull() == false) 
				{
					this.m_ValueBit = dataRow.ValueBit;
				}
			}
		
			/// <summary>
			/// Create a data row for a given data set with all member variables of this enumeration.
			/// </summary>
			/// <param name="dataTable">PortBundleParametersDataTable data table.</param>
			/// <returns>PortBundleParameters row with all values.</returns>
			public virtual DataSetPortBundle.PortBundleParametersRow CreateDataRow(DataSetPortBundle.PortBundleParametersDataTable dataTable) 
			{
				// EntryID is left out, so the table supplies its value for the new row.
				DataSetPortBundle.PortBundleParametersRow dataRow;
				dataRow = dataTable.NewPortBundleParametersRow();
			
				dataRow.PortBundleID = this.m_PortBundleID;
				dataRow.Name = this.m_Name;
				dataRow.ValueType = this.m_ValueType;
				// The _Is_Null flags decide what is written, not the value fields; a flag of true
				// stores DBNull even when a value is present.
				if (this.m_ValueString_Is_Null)
				{
					dataRow.SetValueStringNull();
				}
				else
				{
					dataRow.ValueString = this.m_ValueString;
				}
				if (this.m_ValueText_Is_Null)
				{
					dataRow.SetValueTextNull();
				}
				else
				{
					dataRow.ValueText = this.m_ValueText;
				}
				if (this.m_ValueInt_Is_Null)
				{
					dataRow.SetValueIntNull();
				}
				else
				{
					dataRow.ValueInt = this.m_ValueInt;
				}
				if (this.m_ValueDecimal_Is_Null)
				{
					dataRow.SetValueDecimalNull();
				}
				else
				{
					dataRow.ValueDecimal = this.m_ValueDecimal;
				}
				if (this.m_ValueGuid_Is_Null)
				{
					dataRow.SetValueGuidNull();
				}
				else
				{
					dataRow.ValueGuid = this.m_ValueGuid;
				}
				if (this.m_ValueBinary_Is_Null)
				{
					dataRow.SetValueBinaryNull();
				}
				else
				{
					dataRow.ValueBinary = this.m_ValueBinary;
				}
				if (this.m_ValueBit_Is_Null)
				{
					dataRow.SetValueBitNull();
				}
				else
				{
					dataRow.ValueBit = this.m_ValueBit;
				}
				return dataRow;
			}
		
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PortBundleParametersRow dataRow) 
			{
				ExecuteChanges(ref dataRow, true);
			}
		
			/// <summary>
			/// With SetNull false, an entry whose flag is null leaves the row's existing value
			/// alone instead of clearing it. Every entry point shown here passes true.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PortBundleParametersRow dataRow, bool SetNull) 
			{
				DataSetPortBundle xdataSet = (DataSetPortBundle)( dataRow.Table.DataSet );
				try
				{
					if (!this.m_PortBundleID.Equals(dataRow.PortBundleID)) {dataRow.PortBundleID = this.m_PortBundleID;}
					// A null m_Name throws NullReferenceException here, and the catch then rolls
					// the row back.
					if (!this.m_Name.Equals(dataRow.Name)) {dataRow.Name = this.m_Name;}
					if (!this.m_ValueType.Equals(dataRow.ValueType)) {dataRow.ValueType = this.m_ValueType;}
					// A field is written only when the entry has a value and the row is null or
					// holds a different value. This way, fields that are unchanged are not marked
					// as modified.
					if (this.m_ValueString_Is_Null == false) 
					{
						if (dataRow.IsValueStringNull() ||  !this.m_ValueString.Equals(dataRow.ValueString))
						{
							dataRow.ValueString = this.m_ValueString;
						}
					} 
					else if (dataRow.IsValueStringNull() == false) 
					{
						if (SetNull){dataRow.SetValueStringNull();}
					}
					if (this.m_ValueText_Is_Null == false) 
					{
						if (dataRow.IsValueTextNull() ||  !this.m_ValueText.Equals(dataRow.ValueText))
						{
							dataRow.ValueText = this.m_ValueText;
						}
					} 
					else if (dataRow.IsValueTextNull() == false) 
					{
						if (SetNull){dataRow.SetValueTextNull();}
					}
					if (this.m_ValueInt_Is_Null == false) 
					{
						if (dataRow.IsValueIntNull() ||  !this.m_ValueInt.Equals(dataRow.ValueInt))
						{
							dataRow.ValueInt = this.m_ValueInt;
						}
					} 
					else if (dataRow.IsValueIntNull() == false) 
					{
						if (SetNull){dataRow.SetValueIntNull();}
					}
					if (this.m_ValueDecimal_Is_Null == false) 
					{
						if (dataRow.IsValueDecimalNull() ||  !this.m_ValueDecimal.Equals(dataRow.ValueDecimal))
						{
							dataRow.ValueDecimal = this.m_ValueDecimal;
						}
					} 
					else if (dataRow.IsValueDecimalNull() == false) 
					{
						if (SetNull){dataRow.SetValueDecimalNull();}
					}
					if (this.m_ValueGuid_Is_Null == false) 
					{
						if (dataRow.IsValueGuidNull() ||  !this.m_ValueGuid.Equals(dataRow.ValueGuid))
						{
							dataRow.ValueGuid = this.m_ValueGuid;
						}
					} 
					else if (dataRow.IsValueGuidNull() == false) 
					{
						if (SetNull){dataRow.SetValueGuidNull();}
					}
					if (this.m_ValueBinary_Is_Null == false) 
					{
						// The contents are compared, because an array that has come back across the
						// service is never the same instance; unchanged content is not written.
						if (dataRow.IsValueBinaryNull() ||  !System.Linq.Enumerable.SequenceEqual(this.m_ValueBinary, dataRow.ValueBinary))
						{
							dataRow.ValueBinary = this.m_ValueBinary;
						}
					} 
					else if (dataRow.IsValueBinaryNull() == false) 
					{
						if (SetNull){dataRow.SetValueBinaryNull();}
					}
					if (this.m_ValueBit_Is_Null == false) 
					{
						if (dataRow.IsValueBitNull() ||  !this.m_ValueBit.Equals(dataRow.ValueBit))
						{
							dataRow.ValueBit = this.m_ValueBit;
						}
					} 
					else if (dataRow.IsValueBitNull() == false) 
					{
						if (SetNull){dataRow.SetValueBitNull();}
					}
				}
				catch(Exception)
				{
					// RejectChanges undoes every change since the last AcceptChanges, not just the
					// fields assigned in this call, and the exception is then rethrown.
					if (dataRow != null){dataRow.RejectChanges();}
					throw;
				}
			}
		
			/// <summary>
			/// Return a bound data row with the changes of the enumeration entry.
			/// </summary>
			/// <returns>PortBundleParametersRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleParametersRow GetBoundDataRow() 
			{
				return GetBoundDataRow(true);
			}
		
			/// <summary>
			/// Return a bound data row.
			/// </summary>
			/// <returns>PortBundleParametersRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleParametersRow GetBoundDataRow(bool applyChanges) 
			{
				// The key must belong to a row registered in DataRowStore; this method does not
				// handle Guid.Empty.
				DataSetPortBundle.PortBundleParametersRow dataRow = (DataSetPortBundle.PortBundleParametersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				// A detached row means the entry is out of date, and this is reported as a
				// concurrency exception instead of making a silent edit.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleParameterEntry is no longer valid.", false);
				}
				// Deleted rows are returned without writing to them, because writing to a deleted
				// row's fields throws.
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
					// Any failure in this lookup chain is reported as the same concurrency
					// exception.
					return (DataSetPortBundle)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleParameterEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// Return an unbound data row with all member variables of this enumeration.
			/// </summary>
			/// <returns>PortBundleParametersRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleParametersRow GetUnboundDataRow() 
			{
				// The row is created from the table of a new data set but is not added to it, so
				// it stays Detached.
				DataSetPortBundle dataSet = new DataSetPortBundle();
				return CreateDataRow(dataSet.PortBundleParameters);
			}
		
			/// <summary>
			/// Add the enumeration to a given data set.
			/// </summary>
			/// <param name="dataSet">DataSetPortBundle data set.</param>
			/// <returns>PortBundleParametersRow data row.</returns>
			public virtual DataSetPortBundle.PortBundleParametersRow AddToDataSet(ref DataSetPortBundle dataSet) 
			{
				DataSetPortBundle.PortBundleParametersRow dataRow = CreateDataRow(dataSet.PortBundleParameters);
				dataSet.PortBundleParameters.AddPortBundleParametersRow(dataRow);
				return dataRow;
			}
			/// <summary>
			/// Delete this entry.
			/// </summary>
			public virtual void Delete() 
			{
				// The entry's changes are applied first and then the row is deleted; a row that
				// was added and never saved is detached instead of being marked Deleted.
				GetBoundDataRow().Delete();
			}
		
			/// <summary>
			/// Synchronize foreign keys with master data row.
			/// </summary>
			/// <param name="valuePortBundleID">Value for PortBundleID field.</param>
			public virtual void SetForeignKey(System.Int32 valuePortBundleID) 
			{
				this.m_PortBundleID = valuePortBundleID;
			}
			#endregion
		}
		#endregion
	}
}
