/*
 * Wraps rows of the PortNumberRanges and PortParameters tables of a DataSetPortManager in
 * serializable entry objects and writes edits back to those rows. Each enum class builds an
 * entries array from a whole table or from a row array. When forUpdate is true, each entry copies
 * its row's columns and registers the row in DataRowStore, keeping the returned Guid as its
 * binding. UpdateDataSet appends unbound entries (Guid.Empty) as new rows. For bound entries it
 * looks the row up again through GetBoundDataRow, which pushes changed field values in via
 * ExecuteChanges. Bound entries in the DeletedEntries array have their rows deleted.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.PortManager
{
	/// <summary>
	/// TPortNumberRangeEnum
	/// </summary>
	[DataContract()]
	public class TPortNumberRangeEnum : TEnum
	{
		/// <summary>
		/// Entries that UpdateDataSet adds or applies, in the same order as the source rows.
		/// </summary>
		[DataMember()]
		public TPortNumberRangeEntry[] PortNumberRangesEntries;
		/// <summary>
		/// Entries whose bound rows UpdateDataSet deletes; every constructor that takes rows starts
		/// this empty, so callers fill it before calling UpdateDataSet.
		/// </summary>
		[DataMember()]
		public TPortNumberRangeEntry[] PortNumberRangesDeletedEntries;
		
		/// <summary>
		/// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
		/// SetForeignKey runs.
		/// </summary>
		public TPortNumberRangeEnum()
			: base()
		{}
		
		/// <summary>
		/// Binds every entry, so a later UpdateDataSet edits the existing rows instead of appending
		/// copies.
		/// </summary>
		public TPortNumberRangeEnum( DataSetPortManager dataSet )
			 : this( dataSet, true )
		{}
		
		/// <summary>
		/// With forUpdate false each entry gets Guid.Empty, so UpdateDataSet appends every entry as
		/// a new row, for instance after SetForeignKey gives them another PortID.
		/// </summary>
		public TPortNumberRangeEnum( DataSetPortManager dataSet, bool forUpdate )
		{
			for(int i = 0; i < dataSet.PortNumberRanges.Rows.Count; i++)
			{
				objectList.Add( new TPortNumberRangeEntry( (DataSetPortManager.PortNumberRangesRow) dataSet.PortNumberRanges.Rows[i], forUpdate ) );
			}
			
			// An empty table gives a zero-length array rather than null, so the loops in
			// UpdateDataSet, Delete and SetForeignKey simply run zero times.
			PortNumberRangesEntries = new TPortNumberRangeEntry[objectList.Count];
			
			for(int i = 0; i < objectList.Count; i++)
			{
				PortNumberRangesEntries[i] = (TPortNumberRangeEntry) objectList[i];
			}
			
			PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
		}

		/// <summary>
		/// Takes a subset of rows; each one is cast to PortNumberRangesRow, so a row from any other
		/// table throws InvalidCastException. Every entry is bound.
		/// </summary>
		public TPortNumberRangeEnum( DataRow[] rows )
		{
		  for(int i = 0; i < rows.Length; i++)
		  {
		    objectList.Add( new TPortNumberRangeEntry( (DataSetPortManager.PortNumberRangesRow) rows[i] ) );
		  }
 
 			PortNumberRangesEntries = new TPortNumberRangeEntry[objectList.Count];
 			
			for(int i = 0; i < objectList.Count; i++)
			{
				PortNumberRangesEntries[i] = (TPortNumberRangeEntry) objectList[i];
			}
 			
			PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
		}  

		public TPortNumberRangeEnum( DataRow[] rows, bool forUpdate )
		{
		  for(int i = 0; i < rows.Length; i++)
		  {
		    objectList.Add( new TPortNumberRangeEntry( (DataSetPortManager.PortNumberRangesRow) rows[i], forUpdate ) );
		  }
 
			PortNumberRangesEntries = new TPortNumberRangeEntry[objectList.Count];
 			
			for(int i = 0; i < objectList.Count; i++)
			{
				PortNumberRangesEntries[i] = (TPortNumberRangeEntry) objectList[i];
			}
 			
			PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
		} 

		/// <summary>
		/// Additions and updates run before deletions. ds receives only the new rows; bound entries
		/// write into whatever dataset their stored row belongs to.
		/// </summary>
		public virtual void UpdateDataSet( ref DataSetPortManager ds )
		{
			for(int i = 0; i < PortNumberRangesEntries.Length; i++)
			{
				// Guid.Empty marks an entry that has no row yet.
				if( PortNumberRangesEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortNumberRangesEntries[i].AddToDataSet( ref ds );
				}
				else
				{
					// The returned row is discarded; the call is made for its effect of copying
					// the entry's fields into the row, and it throws SDBConcurrencyException if
					// the row has been detached.
					PortNumberRangesEntries[i].GetBoundDataRow();
				}
			}
			
			for(int i = 0; i < PortNumberRangesDeletedEntries.Length; i++)
			{
				// A deleted entry that was never bound has no row to remove, so it is skipped.
				if( ! PortNumberRangesDeletedEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortNumberRangesDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Unlike UpdateDataSet, this has no Guid.Empty check, so every entry in both arrays is
		/// expected to be bound.
		/// </summary>
		public virtual void Delete()
		{
			for(int i = 0; i < PortNumberRangesEntries.Length; i++)
			{
				PortNumberRangesEntries[i].Delete();
			}

			for(int i = 0; i < PortNumberRangesDeletedEntries.Length; i++)
			{
				PortNumberRangesDeletedEntries[i].Delete();
			}
		}
      
      /// <summary>
      /// Only the live entries receive the new PortID. Bound rows take it on the next
      /// GetBoundDataRow call, and new rows take it in CreateDataRow.
      /// </summary>
      public virtual void SetForeignKey( int valuePortID )
      {
         for(int i = 0; i < PortNumberRangesEntries.Length; i++)
         {
            PortNumberRangesEntries[i].SetForeignKey( valuePortID );
         }
      }

		/// <summary>
		/// Flat snapshot of one PortNumberRanges row plus the DataRowStore key that links it back
		/// to that row.
		/// </summary>
		[DataContract()]
			public class TPortNumberRangeEntry
		{
		//--- Data member ---
		[DataMember()]
		public Guid m_DataRowId;
		/// <summary>
		/// Read from the row in Init, but CreateDataRow and ExecuteChanges never write it back, so
		/// a new row keeps whatever key value the table gives it.
		/// </summary>
		[DataMember()]
		public Int32 m_PortNumberRangeID;
		[DataMember()]
		public bool m_PortNumberRangeID_Is_Null;
		[DataMember()]
		public Int32 m_PortID;
		[DataMember()]
		public bool m_PortID_Is_Null;
		[DataMember()]
		public Int32 m_NumberType;
		[DataMember()]
		public bool m_NumberType_Is_Null;
		[DataMember()]
		public string m_CountryCode;
		[DataMember()]
		public bool m_CountryCode_Is_Null;
		[DataMember()]
		public string m_AreaCode;
		[DataMember()]
		public bool m_AreaCode_Is_Null;
		[DataMember()]
		public string m_HeadNumber;
		[DataMember()]
		public bool m_HeadNumber_Is_Null;
		[DataMember()]
		public string m_TailNumberStart;
		[DataMember()]
		public bool m_TailNumberStart_Is_Null;
		[DataMember()]
		public string m_TailNumberEnd;
		[DataMember()]
		public bool m_TailNumberEnd_Is_Null;
		[DataMember()]
		public string m_Realm;
		[DataMember()]
		public bool m_Realm_Is_Null;
		
		//--- Constructor ---
		public TPortNumberRangeEntry()
			: base()
		{}
		
		//--- Copy constructor ---
		public TPortNumberRangeEntry( DataSetPortManager.PortNumberRangesRow dataRow )
		{
			// Binds the entry to dataRow, as forUpdate true does.
			Init( dataRow, true );
		}
		
		public TPortNumberRangeEntry( DataSetPortManager.PortNumberRangesRow dataRow, bool forUpdate )
		{
			Init( dataRow, forUpdate );
		}
		//--- Methods ---
		public virtual void Init( DataSetPortManager.PortNumberRangesRow dataRow )
		{
			Init( dataRow, true );
		}
		
		public virtual void Init( DataSetPortManager.PortNumberRangesRow dataRow, bool forUpdate )
		{
			// With forUpdate the entry is bound to its row; without it UpdateDataSet treats it as
			// new.
			if (forUpdate)
				m_DataRowId = DataRowStore.Instance.Add(dataRow);
			else
				m_DataRowId = Guid.Empty;
			// Every column is copied here, including the key, regardless of the forUpdate choice
			// above.
			m_PortNumberRangeID = dataRow.PortNumberRangeID;
			m_PortID = dataRow.PortID;
			m_NumberType = dataRow.NumberType;
			m_CountryCode = dataRow.CountryCode;
			m_AreaCode = dataRow.AreaCode;
			m_HeadNumber = dataRow.HeadNumber;
			m_TailNumberStart = dataRow.TailNumberStart;
			m_TailNumberEnd = dataRow.TailNumberEnd;
			m_Realm = dataRow.Realm;
		}
		
		/// <summary>
		/// Returns a row that is not yet in dataTable; AddToDataSet and GetUnboundDataRow decide
		/// where it ends up.
		/// </summary>
		public virtual DataSetPortManager.PortNumberRangesRow CreateDataRow( DataSetPortManager.PortNumberRangesDataTable dataTable )
		{
			DataSetPortManager.PortNumberRangesRow dataRow = dataTable.NewPortNumberRangesRow();
			dataRow.PortID = m_PortID;
			dataRow.NumberType = m_NumberType;
			dataRow.CountryCode = m_CountryCode;
			dataRow.AreaCode = m_AreaCode;
			dataRow.HeadNumber = m_HeadNumber;
			dataRow.TailNumberStart = m_TailNumberStart;
			dataRow.TailNumberEnd = m_TailNumberEnd;
			dataRow.Realm = m_Realm;
			return dataRow;
		}
		
		/// <summary>
		/// Defaults SetNull to true.
		/// </summary>
		internal virtual void ExecuteChanges( ref DataSetPortManager.PortNumberRangesRow dataRow )
		{
			ExecuteChanges( ref dataRow, true );
		}
		
		/// <summary>
		/// A column is assigned only when its value differs from the entry's field, so an entry
		/// with no edits leaves the row untouched.
		/// </summary>
		internal virtual void ExecuteChanges( ref DataSetPortManager.PortNumberRangesRow dataRow, bool SetNull )
		{
			DataSetPortManager ds = (DataSetPortManager) dataRow.Table.DataSet;
			
			try
			{
				if( ! m_PortID.Equals( dataRow.PortID ) ) dataRow.PortID = m_PortID;
				if( ! m_NumberType.Equals( dataRow.NumberType ) ) dataRow.NumberType = m_NumberType;
				if( ! m_CountryCode.Equals( dataRow.CountryCode ) ) dataRow.CountryCode = m_CountryCode;
				if( ! m_AreaCode.Equals( dataRow.AreaCode ) ) dataRow.AreaCode = m_AreaCode;
				if( ! m_HeadNumber.Equals( dataRow.HeadNumber ) ) dataRow.HeadNumber = m_HeadNumber;
				if( ! m_TailNumberStart.Equals( dataRow.TailNumberStart ) ) dataRow.TailNumberStart = m_TailNumberStart;
				if( ! m_TailNumberEnd.Equals( dataRow.TailNumberEnd ) ) dataRow.TailNumberEnd = m_TailNumberEnd;
				if( ! m_Realm.Equals( dataRow.Realm ) ) dataRow.Realm = m_Realm;
			}
			catch(Exception)
			{
				// RejectChanges returns the row to its values as of the last AcceptChanges,
				// undoing these assignments and any earlier pending edits. For an Added row it
				// detaches the row. The bare throw then rethrows the original exception with its
				// stack.
				if (dataRow != null) dataRow.RejectChanges();
				throw;
			}
		}
		
		/// <summary>
		/// Defaults applyChanges to true, so fetching the row also applies the entry's field values
		/// to it.
		/// </summary>
		public virtual DataSetPortManager.PortNumberRangesRow GetBoundDataRow()
		{
			return GetBoundDataRow( true );
		}
		
		public virtual DataSetPortManager.PortNumberRangesRow GetBoundDataRow( bool applyChanges )
		{
			// Looks up the stored row by the binding Guid recorded in Init.
			DataSetPortManager.PortNumberRangesRow dataRow = (DataSetPortManager.PortNumberRangesRow) DataRowStore.Instance[m_DataRowId].dataRow;
			
			// A detached row is no longer in its table, so the entry can no longer be applied and
			// the call reports a concurrency conflict.
			if( dataRow.RowState == DataRowState.Detached )
			{
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException( "TPortNumberRangeEntry is no longer valid.", false );
			}
			
			// Values cannot be assigned to a Deleted row, so such a row is returned as it is.
			if( applyChanges && dataRow.RowState != DataRowState.Deleted )
			{
				ExecuteChanges( ref dataRow );
			}
			
			return dataRow;
		}
		
		/// <summary>
		/// Any failure while resolving the row's table and dataset is replaced by
		/// SDBConcurrencyException, and the original exception is dropped.
		/// </summary>
		public virtual DataSetPortManager GetBoundDataSet()
		{
			DataSetPortManager ds;
			
			try
			{
				ds = (DataSetPortManager) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
			}
			catch(Exception)
			{
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException( "TPortNumberRangeEntry is no longer valid.", false );
			}
			
			return ds;
		}
		
		/// <summary>
		/// A fresh DataSetPortManager supplies a table with the right schema, so the row is built
		/// and shaped correctly without touching any caller's dataset.
		/// </summary>
		public virtual DataSetPortManager.PortNumberRangesRow GetUnboundDataRow()
		{
			DataSetPortManager ds = new DataSetPortManager();
			return CreateDataRow( ds.PortNumberRanges );
		}
		
		/// <summary>
		/// The new row is not registered in DataRowStore, so m_DataRowId stays Guid.Empty and a
		/// second UpdateDataSet call appends the entry again.
		/// </summary>
		public virtual DataSetPortManager.PortNumberRangesRow AddToDataSet( ref DataSetPortManager dataSet )
		{
			DataSetPortManager.PortNumberRangesRow dataRow = CreateDataRow( dataSet.PortNumberRanges );
			dataSet.PortNumberRanges.AddPortNumberRangesRow ( dataRow );
			return dataRow;
		}
		
		/// <summary>
		/// Goes through GetBoundDataRow(true), so pending field edits are applied before the row is
		/// deleted. DataRow.Delete detaches an Added row and marks any other row Deleted until
		/// AcceptChanges.
		/// </summary>
		public virtual void Delete()
		{
			DataSetPortManager.PortNumberRangesRow dataRow = GetBoundDataRow();
			dataRow.Delete();
		}
		
		/// <summary>
		/// Changes only the field; the row changes when ExecuteChanges or CreateDataRow next runs.
		/// </summary>
		public virtual void SetForeignKey( int valuePortID )
		{
			m_PortID = valuePortID;
		}
		}
	}
	
	/// <summary>
	/// TPortParameterEnum
	/// </summary>
	[DataContract()]
	public class TPortParameterEnum : TEnum
	{
		/// <summary>
		/// Entries that UpdateDataSet adds or applies for PortParameters.
		/// </summary>
		[DataMember()]
		public TPortParameterEntry[] PortParametersEntries;
		/// <summary>
		/// Bound entries whose rows UpdateDataSet deletes; empty after construction.
		/// </summary>
		[DataMember()]
		public TPortParameterEntry[] PortParametersDeletedEntries;
		
		public TPortParameterEnum()
			: base()
		{}
		
		public TPortParameterEnum( DataSetPortManager dataSet )
			 : this( dataSet, true )
		{}
		
		/// <summary>
		/// forUpdate false leaves every entry unbound, so UpdateDataSet appends it as a new
		/// PortParameters row.
		/// </summary>
		public TPortParameterEnum( DataSetPortManager dataSet, bool forUpdate )
		{
			for(int i = 0; i < dataSet.PortParameters.Rows.Count; i++)
			{
				objectList.Add( new TPortParameterEntry( (DataSetPortManager.PortParametersRow) dataSet.PortParameters.Rows[i], forUpdate ) );
			}
			
			PortParametersEntries = new TPortParameterEntry[objectList.Count];
			
			for(int i = 0; i < objectList.Count; i++)
			{
				PortParametersEntries[i] = (TPortParameterEntry) objectList[i];
			}
			
			PortParametersDeletedEntries = new TPortParameterEntry[0];
		}

		/// <summary>
		/// Each row must be a PortParametersRow or the cast throws; every entry is bound.
		/// </summary>
		public TPortParameterEnum( DataRow[] rows )
		{
		  for(int i = 0; i < rows.Length; i++)
		  {
		    objectList.Add( new TPortParameterEntry( (DataSetPortManager.PortParametersRow) rows[i] ) );
		  }
 
 			PortParametersEntries = new TPortParameterEntry[objectList.Count];
 			
			for(int i = 0; i < objectList.Count; i++)
			{
				PortParametersEntries[i] = (TPortParameterEntry) objectList[i];
			}
 			
			PortParametersDeletedEntries = new TPortParameterEntry[0];
		}  

		public TPortParameterEnum( DataRow[] rows, bool forUpdate )
		{
		  for(int i = 0; i < rows.Length; i++)
		  {
		    objectList.Add( new TPortParameterEntry( (DataSetPortManager.PortParametersRow) rows[i], forUpdate ) );
		  }
 
			PortParametersEntries = new TPortParameterEntry[objectList.Count];
 			
			for(int i = 0; i < objectList.Count; i++)
			{
				PortParametersEntries[i] = (TPortParameterEntry) objectList[i];
			}
 			
			PortParametersDeletedEntries = new TPortParameterEntry[0];
		} 

		/// <summary>
		/// Same two passes as the number-range version: add or apply first, then delete bound
		/// removed entries.
		/// </summary>
		public virtual void UpdateDataSet( ref DataSetPortManager ds )
		{
			for(int i = 0; i < PortParametersEntries.Length; i++)
			{
				if( PortParametersEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortParametersEntries[i].AddToDataSet( ref ds );
				}
				else
				{
					PortParametersEntries[i].GetBoundDataRow();
				}
			}
			
			for(int i = 0; i < PortParametersDeletedEntries.Length; i++)
			{
				if( ! PortParametersDeletedEntries[i].m_DataRowId.Equals( Guid.Empty ) )
				{
					PortParametersDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Every entry in both arrays goes through GetBoundDataRow, so each must be bound.
		/// </summary>
		public virtual void Delete()
		{
			for(int i = 0; i < PortParametersEntries.Length; i++)
			{
				PortParametersEntries[i].Delete();
			}

			for(int i = 0; i < PortParametersDeletedEntries.Length; i++)
			{
				PortParametersDeletedEntries[i].Delete();
			}
		}
      
      /// <summary>
      /// Only PortParametersEntries are updated; deleted entries keep their old PortID.
      /// </summary>
      public virtual void SetForeignKey( int valuePortID )
      {
         for(int i = 0; i < PortParametersEntries.Length; i++)
         {
            PortParametersEntries[i].SetForeignKey( valuePortID );
         }
      }

		/// <summary>
		/// Snapshot of one PortParameters row. Its nullable value columns carry an _Is_Null flag
		/// beside each field, so DBNull survives serialization.
		/// </summary>
		[DataContract()]
			public class TPortParameterEntry
		{
		//--- Data member ---
		[DataMember()]
		public Guid m_DataRowId;
		/// <summary>
		/// Captured by Init but never written back, like PortNumberRangeID.
		/// </summary>
		[DataMember()]
		public Int32 m_EntryID;
		[DataMember()]
		public bool m_EntryID_Is_Null;
		[DataMember()]
		public Int32 m_PortID;
		[DataMember()]
		public bool m_PortID_Is_Null;
		[DataMember()]
		public string m_Name;
		[DataMember()]
		public bool m_Name_Is_Null;
		[DataMember()]
		public Int16 m_ValueType;
		[DataMember()]
		public bool m_ValueType_Is_Null;
		[DataMember()]
		public string m_ValueString;
		[DataMember()]
		public bool m_ValueString_Is_Null;
		[DataMember()]
		public string m_ValueText;
		[DataMember()]
		public bool m_ValueText_Is_Null;
		[DataMember()]
		public Int32 m_ValueInt;
		[DataMember()]
		public bool m_ValueInt_Is_Null;
		[DataMember()]
		public decimal m_ValueDecimal;
		[DataMember()]
		public bool m_ValueDecimal_Is_Null;
		[DataMember()]
		public Guid m_ValueGuid;
		[DataMember()]
		public bool m_ValueGuid_Is_Null;
		[DataMember()]
		public byte[] m_ValueBinary;
		[DataMember()]
		public bool m_ValueBinary_Is_Null;
		[DataMember()]
		public bool m_ValueBit;
		[DataMember()]
		public bool m_ValueBit_Is_Null;
		
		//--- Constructor ---
		public TPortParameterEntry()
			: base()
		{}
		
		//--- Copy constructor ---
		public TPortParameterEntry( DataSetPortManager.PortParametersRow dataRow )
		{
			Init( dataRow, true );
		}
		
		public TPortParameterEntry( DataSetPortManager.PortParametersRow dataRow, bool forUpdate )
		{
			Init( dataRow, forUpdate );
		}
		//--- Methods ---
		public virtual void Init( DataSetPortManager.PortParametersRow dataRow )
		{
			Init( dataRow, true );
		}
		
		/// <summary>
		/// Name and ValueType are read directly; each Value column first records its null flag and
		/// is read only when present.
		/// </summary>
		public virtual void Init( DataSetPortManager.PortParametersRow dataRow, bool forUpdate )
		{
			// With forUpdate the entry is bound to its row; without it UpdateDataSet adds it as
			// a new row.
			if (forUpdate)
				m_DataRowId = DataRowStore.Instance.Add(dataRow);
			else
				m_DataRowId = Guid.Empty;
			m_EntryID = dataRow.EntryID;
			m_PortID = dataRow.PortID;
			m_Name = dataRow.Name;
			m_ValueType = dataRow.ValueType;
			// For example, a row whose ValueInt is DBNull sets m_ValueInt_Is_Null to true and
			// leaves m_ValueInt at 0. CreateDataRow then calls SetValueIntNull instead of writing
			// 0.
			m_ValueString_Is_Null = dataRow.IsValueStringNull();
			if (! dataRow.IsValueStringNull()) m_ValueString = dataRow.ValueString;
			m_ValueText_Is_Null = dataRow.IsValueTextNull();
			if (! dataRow.IsValueTextNull()) m_ValueText = dataRow.ValueText;
			m_ValueInt_Is_Null = dataRow.IsValueIntNull();
			if (! dataRow.IsValueIntNull()) m_ValueInt = dataRow.ValueInt;
			m_ValueDecimal_Is_Null = dataRow.IsValueDecimalNull();
			if (! dataRow.IsValueDecimalNull()) m_ValueDecimal = dataRow.ValueDecimal;
			m_ValueGuid_Is_Null = dataRow.IsValueGuidNull();
			if (! dataRow.IsValueGuidNull()) m_ValueGuid = dataRow.ValueGuid;
			m_ValueBinary_Is_Null = dataRow.IsValueBinaryNull();
			if (! dataRow.IsValueBinaryNull()) m_ValueBinary = dataRow.ValueBinary;
			m_ValueBit_Is_Null = dataRow.IsValueBitNull();
			if (! dataRow.IsValueBitNull()) m_ValueBit = dataRow.ValueBit;
		}
		
		/// <summary>
		/// Columns with a null flag get SetXNull when the flag is set, and the field value
		/// otherwise.
		/// </summary>
		public virtual DataSetPortManager.PortParametersRow CreateDataRow( DataSetPortManager.PortParametersDataTable dataTable )
		{
			DataSetPortManager.PortParametersRow dataRow = dataTable.NewPortParametersRow();
			dataRow.PortID = m_PortID;
			dataRow.Name = m_Name;
			dataRow.ValueType = m_ValueType;
			// The flag wins over the field, so a stale value left in m_ValueString is ignored
			// while m_ValueString_Is_Null is true.
			if (m_ValueString_Is_Null) dataRow.SetValueStringNull(); else dataRow.ValueString = m_ValueString;
			if (m_ValueText_Is_Null) dataRow.SetValueTextNull(); else dataRow.ValueText = m_ValueText;
			if (m_ValueInt_Is_Null) dataRow.SetValueIntNull(); else dataRow.ValueInt = m_ValueInt;
			if (m_ValueDecimal_Is_Null) dataRow.SetValueDecimalNull(); else dataRow.ValueDecimal = m_ValueDecimal;
			if (m_ValueGuid_Is_Null) dataRow.SetValueGuidNull(); else dataRow.ValueGuid = m_ValueGuid;
			if (m_ValueBinary_Is_Null) dataRow.SetValueBinaryNull(); else dataRow.ValueBinary = m_ValueBinary;
			if (m_ValueBit_Is_Null) dataRow.SetValueBitNull(); else dataRow.ValueBit = m_ValueBit;
			return dataRow;
		}
		
		internal virtual void ExecuteChanges( ref DataSetPortManager.PortParametersRow dataRow )
		{
			ExecuteChanges( ref dataRow, true );
		}
		
		/// <summary>
		/// SetNull only affects the case where the entry says null and the row holds a value. With
		/// true the column is cleared; with false the row keeps its value. For example, an entry
		/// with m_ValueString_Is_Null true and a row holding "abc" clears the column when SetNull
		/// is true and leaves "abc" when it is false.
		/// </summary>
		internal virtual void ExecuteChanges( ref DataSetPortManager.PortParametersRow dataRow, bool SetNull )
		{
			DataSetPortManager ds = (DataSetPortManager) dataRow.Table.DataSet;
			
			try
			{
				if( ! m_PortID.Equals( dataRow.PortID ) ) dataRow.PortID = m_PortID;
				if( ! m_Name.Equals( dataRow.Name ) ) dataRow.Name = m_Name;
				if( ! m_ValueType.Equals( dataRow.ValueType ) ) dataRow.ValueType = m_ValueType;
				
				// A non-null entry value is written when the row is null or holds a different
				// value.
				if( ! m_ValueString_Is_Null )
				{ if( dataRow.IsValueStringNull() || ! m_ValueString.Equals( dataRow.ValueString ) ) dataRow.ValueString = m_ValueString; }
				else if( ! dataRow.IsValueStringNull() ) { if ( SetNull ) dataRow.SetValueStringNull(); }
				
				if( ! m_ValueText_Is_Null )
				{ if( dataRow.IsValueTextNull() || ! m_ValueText.Equals( dataRow.ValueText ) ) dataRow.ValueText = m_ValueText; }
				else if( ! dataRow.IsValueTextNull() ) { if ( SetNull ) dataRow.SetValueTextNull(); }
				
				if( ! m_ValueInt_Is_Null )
				{ if( dataRow.IsValueIntNull() || ! m_ValueInt.Equals( dataRow.ValueInt ) ) dataRow.ValueInt = m_ValueInt; }
				else if( ! dataRow.IsValueIntNull() ) { if ( SetNull ) dataRow.SetValueIntNull(); }
				
				if( ! m_ValueDecimal_Is_Null )
				{ if( dataRow.IsValueDecimalNull() || ! m_ValueDecimal.Equals( dataRow.ValueDecimal ) ) dataRow.ValueDecimal = m_ValueDecimal; }
				else if( ! dataRow.IsValueDecimalNull() ) { if ( SetNull ) dataRow.SetValueDecimalNull(); }
				
				if( ! m_ValueGuid_Is_Null )
				{ if( dataRow.IsValueGuidNull() || ! m_ValueGuid.Equals( dataRow.ValueGuid ) ) dataRow.ValueGuid = m_ValueGuid; }
				else if( ! dataRow.IsValueGuidNull() ) { if ( SetNull ) dataRow.SetValueGuidNull(); }
				
				if( ! m_ValueBinary_Is_Null )
				{ if( dataRow.IsValueBinaryNull() || ! m_ValueBinary.Equals(dataRow.ValueBinary) ) dataRow.ValueBinary = m_ValueBinary; }
				else if( ! dataRow.IsValueBinaryNull() ) { if ( SetNull ) dataRow.SetValueBinaryNull(); }
				
				if( ! m_ValueBit_Is_Null )
				{ if( dataRow.IsValueBitNull() || ! m_ValueBit.Equals( dataRow.ValueBit ) ) dataRow.ValueBit = m_ValueBit; }
				else if( ! dataRow.IsValueBitNull() ) { if ( SetNull ) dataRow.SetValueBitNull(); }
			}
			catch(Exception)
			{
				// Rolls the row back to its last accepted values, or detaches it if it was Added,
				// then rethrows the original exception.
				if (dataRow != null) dataRow.RejectChanges();
				throw;
			}
		}
		
		public virtual DataSetPortManager.PortParametersRow GetBoundDataRow()
		{
			return GetBoundDataRow( true );
		}
		
		public virtual DataSetPortManager.PortParametersRow GetBoundDataRow( bool applyChanges )
		{
			// Resolves the row through the Guid stored by Init; the handling that follows matches
			// the number-range entry.
			DataSetPortManager.PortParametersRow dataRow = (DataSetPortManager.PortParametersRow) DataRowStore.Instance[m_DataRowId].dataRow;
			
			if( dataRow.RowState == DataRowState.Detached )
			{
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException( "TPortParameterEntry is no longer valid.", false );
			}
			
			// Deleted rows reject assignments, so they are returned without applying changes.
			if( applyChanges && dataRow.RowState != DataRowState.Deleted )
			{
				ExecuteChanges( ref dataRow );
			}
			
			return dataRow;
		}
		
		/// <summary>
		/// Any lookup or navigation failure becomes SDBConcurrencyException.
		/// </summary>
		public virtual DataSetPortManager GetBoundDataSet()
		{
			DataSetPortManager ds;
			
			try
			{
				ds = (DataSetPortManager) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
			}
			catch(Exception)
			{
				throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException( "TPortParameterEntry is no longer valid.", false );
			}
			
			return ds;
		}
		
		/// <summary>
		/// Builds the row against a throwaway dataset, so it carries the PortParameters schema but
		/// belongs to no caller's data.
		/// </summary>
		public virtual DataSetPortManager.PortParametersRow GetUnboundDataRow()
		{
			DataSetPortManager ds = new DataSetPortManager();
			return CreateDataRow( ds.PortParameters );
		}
		
		/// <summary>
		/// Leaves the entry unbound; m_DataRowId is not updated to point at the new row.
		/// </summary>
		public virtual DataSetPortManager.PortParametersRow AddToDataSet( ref DataSetPortManager dataSet )
		{
			DataSetPortManager.PortParametersRow dataRow = CreateDataRow( dataSet.PortParameters );
			dataSet.PortParameters.AddPortParametersRow ( dataRow );
			return dataRow;
		}
		
		/// <summary>
		/// Applies pending field edits, then deletes the row; an Added row is detached rather than
		/// marked Deleted.
		/// </summary>
		public virtual void Delete()
		{
			DataSetPortManager.PortParametersRow dataRow = GetBoundDataRow();
			dataRow.Delete();
		}
		
		/// <summary>
		/// Takes effect on the row only when it is next applied or created.
		/// </summary>
		public virtual void SetForeignKey( int valuePortID )
		{
			m_PortID = valuePortID;
		}
		}
	}
}
