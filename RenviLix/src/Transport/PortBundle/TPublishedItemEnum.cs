/*
 * Wraps the rows of a PublishedItems table in serializable entries and writes them back into a
 * DataSetPortBundle. Constructors turn each row into a TPublishedItemEntry and store the entries
 * in PublishedItemsEntries. Optionally, each row is also registered in DataRowStore, so the entry
 * holds a Guid for it. SetForeignKey stamps one port id on the current entries, and UpdateDataSet
 * carries values into rows: new entries become new rows, bound entries write their changed fields
 * into their stored rows, and bound entries in PublishedItemsDeletedEntries have their rows
 * deleted. Calling SetForeignKey before UpdateDataSet is what lets a new port id reach the rows.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.PortBundle
{
	[DataContract]
	public class TPublishedItemEnum : TEnum
	{
		/// <summary>
		/// Current entries. UpdateDataSet, Delete and SetForeignKey read this array, not
		/// objectList.
		/// </summary>
		[ DataMember(IsRequired = false) ]
		public TPublishedItemEntry[] PublishedItemsEntries;

		/// <summary>
		/// Entries whose rows are to be removed. Every constructor leaves it empty, and
		/// SetForeignKey does not touch these entries.
		/// </summary>
		[ DataMember(IsRequired = false) ]
		public TPublishedItemEntry[] PublishedItemsDeletedEntries;
	
	
		/// <summary>
		/// This is the Default Constructor
		/// </summary>
		/// 
		public TPublishedItemEnum()
		{
	
		}
	
		/// <summary>
		/// This is the normal constructor
		/// </summary>
		/// <param name="dataSet"></param>
		/// 
		public TPublishedItemEnum(DataSetPortBundle dataSet)
			: this(dataSet, true)
		{
	
		}

		/// <summary>
		/// This is the optimized constructor
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="forUpdate"></param>
		/// 
		public TPublishedItemEnum(DataSetPortBundle dataSet, bool forUpdate)
		{
			// Each row becomes one entry, in table order, and forUpdate decides whether it is
			// registered in DataRowStore.
			for (int i = 0; i < dataSet.PublishedItems.Rows.Count; i++)
			{
				this.objectList.Add(new TPublishedItemEntry(((DataSetPortBundle.PublishedItemsRow)dataSet.PublishedItems.Rows[i]), forUpdate));
			}
			// Copying objectList into the typed array makes the array hold exactly the entries
			// built above.
			this.PublishedItemsEntries = new TPublishedItemEntry[ objectList.Count ];
			for( int i = 0 ; i < objectList.Count ; ++i )
				this.PublishedItemsEntries[ i ] = ( TPublishedItemEntry ) objectList[ i ];
		
			this.PublishedItemsDeletedEntries = new TPublishedItemEntry[ 0 ];

		}
	
		/// <summary>
		/// This is the normal constructor
		/// </summary>
		/// <param name="rows"></param>
		/// 
		public TPublishedItemEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				// A row from another table fails this cast. This overload always binds the row.
				this.objectList.Add(new TPublishedItemEntry((DataSetPortBundle.PublishedItemsRow)rows[i]));
			}
			this.PublishedItemsEntries = new TPublishedItemEntry[ objectList.Count ];
			for( int i = 0 ; i < objectList.Count ; ++i )
				this.PublishedItemsEntries[ i ] = ( TPublishedItemEntry ) objectList[ i ];
		
			this.PublishedItemsDeletedEntries = new TPublishedItemEntry[ 0 ];
		
		}
	
		/// <summary>
		/// This is the optimized constructor
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="forUpdate"></param>
		/// 
		public TPublishedItemEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TPublishedItemEntry((DataSetPortBundle.PublishedItemsRow)rows[i], forUpdate));
			}
			this.PublishedItemsEntries = new TPublishedItemEntry[ objectList.Count ];
			for( int i = 0 ; i < objectList.Count ; ++i )
				this.PublishedItemsEntries[ i ] = ( TPublishedItemEntry ) objectList[ i ];
		
			this.PublishedItemsDeletedEntries = new TPublishedItemEntry[ 0 ];
		
		}

		/// <summary>
		/// Adds new entries, applies changes of bound entries and deletes removed entries
		/// </summary>
		/// <param name="ds"></param>
		///
		public virtual void UpdateDataSet(ref DataSetPortBundle ds)
		{
			// After SetForeignKey(42), a bound entry whose row has PortID 7 gets 42 written by
			// ExecuteChanges, and an unbound entry produces a new row created with PortID 42.
			for (int i = 0; i < this.PublishedItemsEntries.Length; i++)
			{
				if (this.PublishedItemsEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					// The new row is not registered in DataRowStore, so the entry's m_DataRowId
					// stays empty.
					this.PublishedItemsEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.PublishedItemsEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.PublishedItemsDeletedEntries.Length; i++)
			{
				// Only bound entries have a stored row to delete.
				if (!this.PublishedItemsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.PublishedItemsDeletedEntries[i].Delete();
				}
			}
		}
		

		/// <summary>
		/// Calls Delete on every entry in both arrays, so each entry resolves its stored row and
		/// applies its fields before the row is marked deleted.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.PublishedItemsEntries.Length; i++)
			{
				this.PublishedItemsEntries[i].Delete();
			}
			for (int i = 0; i < this.PublishedItemsDeletedEntries.Length; i++)
			{
				this.PublishedItemsDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Sets the port id on all entries
		/// </summary>
		/// <param name="valuePortID"></param>
		///
		public virtual void SetForeignKey(int valuePortID)
		{
			// Only current entries receive the value. The rows change later, when UpdateDataSet
			// writes each entry.
			for (int i = 0; i < this.PublishedItemsEntries.Length; i++)
			{
				this.PublishedItemsEntries[i].SetForeignKey(valuePortID);
			}
		}


		[DataContract]
		public class TPublishedItemEntry
		{
			/// <summary>
			/// Generic ID that refers to the actual datarow
			/// </summary>
			/// 
			[DataMember(IsRequired = false)]
			public Guid m_DataRowId;
			[DataMember(IsRequired = false)]
			public int		m_PortID;
			[DataMember(IsRequired = false)]
			public bool m_PortID_Is_Null;
			[DataMember(IsRequired = false)]
			public short		m_ItemType;			[DataMember(IsRequired = false)]
			public bool m_ItemType_Is_Null;
			[DataMember(IsRequired = false)]
			public int		m_ItemID;			[DataMember(IsRequired = false)]
			public bool m_ItemID_Is_Null;
			[DataMember(IsRequired = false)]
			public int		m_PublishedItemID;			[DataMember(IsRequired = false)]
			public bool m_PublishedItemID_Is_Null;


			/// <summary>
			/// This is the Default Constructor
			/// </summary>
			/// 
			public TPublishedItemEntry()
			{

			}

			/// <summary>
			/// This is the normal constructor
			/// </summary>
			/// <param name="dataRow"></param>
			/// 
			public TPublishedItemEntry(DataSetPortBundle.PublishedItemsRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <summary>
			/// This is the optimized constructor
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			/// 
			public TPublishedItemEntry(DataSetPortBundle.PublishedItemsRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			/// <param name="dataRow"></param>
			/// 
			public virtual void Init(DataSetPortBundle.PublishedItemsRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			/// 
			public virtual void Init(DataSetPortBundle.PublishedItemsRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					this.m_DataRowId = Guid.Empty;
				}
				this.m_PortID = dataRow.PortID;
				this.m_ItemType = dataRow.ItemType;
				this.m_ItemID = dataRow.ItemID;
				// PublishedItemID is read here, but CreateDataRow and ExecuteChanges never write
				// it, so the entry carries it only as a copy of the row's value.
				this.m_PublishedItemID = dataRow.PublishedItemID;
			}

			/// <param name="dataTable"></param>
			///
			public virtual DataSetPortBundle.PublishedItemsRow CreateDataRow(DataSetPortBundle.PublishedItemsDataTable dataTable)
			{
				// PortID, ItemType and ItemID are copied, and PublishedItemID is left at whatever
				// the new row is given. The row is added to a table only by AddToDataSet.
				DataSetPortBundle.PublishedItemsRow dr = dataTable.NewPublishedItemsRow();
				dr.PortID = this.m_PortID;
				dr.ItemType = this.m_ItemType;
				dr.ItemID = this.m_ItemID;
				return dr;
			}

			/// <param name="dataRow"></param>
			/// 
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PublishedItemsRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			/// <param name="dataRow"></param>
			/// <param name="SetNull"></param>
			/// 
			internal virtual void ExecuteChanges(ref DataSetPortBundle.PublishedItemsRow dataRow, bool SetNull)
			{
				DataSetPortBundle ds = (DataSetPortBundle)dataRow.Table.DataSet;
				try
				{
					// Each field is assigned only when it differs, so a port id that already
					// matches leaves that column untouched.
					if (!this.m_PortID.Equals(dataRow.PortID))
					{
						dataRow.PortID = this.m_PortID;
					}
					if (!this.m_ItemType.Equals(dataRow.ItemType))
					{
						dataRow.ItemType = this.m_ItemType;
					}
					if (!this.m_ItemID.Equals(dataRow.ItemID))
					{
						dataRow.ItemID = this.m_ItemID;
					}
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						// RejectChanges rolls back every change on the row since its last
						// AcceptChanges, including assignments that succeeded before the failure,
						// and the exception is then rethrown.
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetPortBundle.PublishedItemsRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}

			/// <param name="applyChanges"></param>
			/// 
			public virtual DataSetPortBundle.PublishedItemsRow GetBoundDataRow(bool applyChanges)
			{
				// A detached row raises SDBConcurrencyException. A deleted row is returned without
				// writing fields into it.
				DataSetPortBundle.PublishedItemsRow dr = (DataSetPortBundle.PublishedItemsRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				if (dr.RowState == DataRowState.Detached)
					throw new SDBConcurrencyException("TPublishedItemEntry is no longer valid.", false);
				if ((applyChanges) && (dr.RowState != DataRowState.Deleted))
				{
					this.ExecuteChanges(ref dr);
				}
				return dr;
			}

			public virtual DataSetPortBundle GetBoundDataSet()
			{
				try
				{
					// Any failure in the store lookup or in reaching the data set surfaces as
					// SDBConcurrencyException.
					return (DataSetPortBundle)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TPublishedItemEntry is no longer valid.", false);
				}
			}

			public virtual DataSetPortBundle.PublishedItemsRow GetUnboundDataRow()
			{
				// The row comes from a fresh, empty data set and is returned without being added
				// to its table.
				DataSetPortBundle ds = new DataSetPortBundle();
				return CreateDataRow(ds.PublishedItems);
			}

			/// <param name="dataSet"></param>
			/// 
			public virtual DataSetPortBundle.PublishedItemsRow AddToDataSet(ref DataSetPortBundle dataSet)
			{
				DataSetPortBundle.PublishedItemsRow dr = this.CreateDataRow(dataSet.PublishedItems);
				dataSet.PublishedItems.AddPublishedItemsRow(dr);
				return dr;
			}

			public virtual void Delete()
			{
				// The entry's current fields, including any port id from SetForeignKey, are
				// applied before the row is marked deleted.
				this.GetBoundDataRow().Delete();
			}

			/// <param name="valuePortID"></param>
			///
			public virtual void SetForeignKey(int valuePortID)
			{
				// Only the entry changes here. The row's PortID follows on the next UpdateDataSet.
				this.m_PortID = valuePortID;
			}
		}
	}
}
