/*
 * Moves the PublicAccessPrefix rows of a DataSetLocations across a WCF data contract and applies
 * edits back. Each row becomes a TPublicAccessPrefixEntry with its ID, Prefix and LocationID
 * copied out, plus a DataRowStore key when it is built for update. UpdateDataSet adds entries
 * without a key as new rows and writes changed Prefix and LocationID values into keyed rows. It
 * also deletes the keyed rows listed in PublicAccessPrefixDeletedEntries. SetForeignKey only
 * changes the entries, so new rows carry its LocationID only if it runs before UpdateDataSet.
 */
using System;
using System.Data;

using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

using System.ServiceModel;

using LanvaNex;
using LanvaNex.Datamanager;
using RenviLix;

using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Locations
{
	[DataContract]
	public class TPublicAccessPrefixEnum : TEnum
	{
		[DataMember]
		public TPublicAccessPrefixEntry[] PublicAccessPrefixEntries;
		/// <summary>
		/// Entries whose stored rows the receiver deletes. The constructors leave this array empty.
		/// </summary>
		[DataMember]
		public TPublicAccessPrefixEntry[] PublicAccessPrefixDeletedEntries;

		
		public TPublicAccessPrefixEnum()
		{
		}
		
		public TPublicAccessPrefixEnum(DataSetLocations dataSet) : this(dataSet, true)
		{
		}
		
		/// <summary>
		/// Rows are collected in the base-class objectList and then copied into a typed array. An
		/// empty table gives zero-length arrays.
		/// </summary>
		public TPublicAccessPrefixEnum(DataSetLocations dataSet, bool forUpdate)
		{
			
			for (int i = 0; i <  dataSet.PublicAccessPrefix.Rows.Count; i++)
			{
				objectList.Add(new TPublicAccessPrefixEntry(dataSet.PublicAccessPrefix.Rows[i] as DataSetLocations.PublicAccessPrefixRow, forUpdate));
			}
			PublicAccessPrefixEntries = new TPublicAccessPrefixEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				PublicAccessPrefixEntries[i] = objectList[i] as TPublicAccessPrefixEntry;
			}
			PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEntry[0];
		}
		
		/// <summary>
		/// Each entry is built with forUpdate true.
		/// </summary>
		public TPublicAccessPrefixEnum(DataRow[] rows)
		{
			for (int i = 0; i <  rows.Length; i++)
			{
				objectList.Add(new TPublicAccessPrefixEntry(rows[i] as DataSetLocations.PublicAccessPrefixRow));
			}
			PublicAccessPrefixEntries = new TPublicAccessPrefixEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				PublicAccessPrefixEntries[i] = objectList[i] as TPublicAccessPrefixEntry;
			}
			PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEntry[0];
		}
		
		public TPublicAccessPrefixEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i <  rows.Length; i++)
			{
				objectList.Add(new TPublicAccessPrefixEntry(rows[i] as DataSetLocations.PublicAccessPrefixRow, forUpdate));
			}
			PublicAccessPrefixEntries = new TPublicAccessPrefixEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				PublicAccessPrefixEntries[i] = objectList[i] as TPublicAccessPrefixEntry;
			}
			PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEntry[0];
		}
		
		/// <summary>
		/// An entry keyed Guid.Empty becomes a new row through CreateDataRow. A keyed entry has its
		/// values written into its stored row. A removed entry with no key has nothing to delete
		/// and is skipped.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetLocations ds)
		{
			for (int i = 0; i < PublicAccessPrefixEntries.Length; i++)
			{
				if(PublicAccessPrefixEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PublicAccessPrefixEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is discarded. The call is made only so that ExecuteChanges
					// updates the stored row.
					PublicAccessPrefixEntries[i].GetBoundDataRow();
				}
			}
			
			for (int i = 0; i < PublicAccessPrefixDeletedEntries.Length; i++)
			{
				if(!PublicAccessPrefixDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PublicAccessPrefixDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Deletes every bound row, current and removed alike; an entry with Guid.Empty has no
		/// stored row and is skipped.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < PublicAccessPrefixEntries.Length; i++)
			{
				if(!PublicAccessPrefixEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PublicAccessPrefixEntries[i].Delete();
				}
			}

			for (int i = 0; i < PublicAccessPrefixDeletedEntries.Length; i++)
			{
				if(!PublicAccessPrefixDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					PublicAccessPrefixDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Sets m_LocationID on current entries only. For example, SetForeignKey(7) followed by
		/// UpdateDataSet gives new rows LocationID 7 and sets 7 on any bound row holding another
		/// value.
		/// </summary>
		public virtual void SetForeignKey(int valueLocationID)
		{
			for (int i = 0; i < PublicAccessPrefixEntries.Length; i++)
			{
				PublicAccessPrefixEntries[i].SetForeignKey(valueLocationID);
			}
		}
		
		[DataContract]
		public class TPublicAccessPrefixEntry
		{
			/// <summary>
			/// Holds the DataRowStore key, or Guid.Empty when the entry is not bound.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			/// <summary>
			/// Read from the row in Init, but neither CreateDataRow nor ExecuteChanges writes it
			/// back.
			/// </summary>
			[DataMember]
			public int m_PublicAccessPrefixID;
			[DataMember]
			public bool m_PublicAccessPrefixID_Is_Null;
			[DataMember]
			public string m_Prefix;
			[DataMember]
			public bool m_Prefix_Is_Null;
			[DataMember]
			public int m_LocationID;
			[DataMember]
			public bool m_LocationID_Is_Null;

			
			public TPublicAccessPrefixEntry()
			{
			}
			
			public TPublicAccessPrefixEntry(DataSetLocations.PublicAccessPrefixRow dataRow)
			{
				Init(dataRow, true);
			}
			
			public TPublicAccessPrefixEntry(DataSetLocations.PublicAccessPrefixRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetLocations.PublicAccessPrefixRow dataRow)
			{
				Init(dataRow, true);
			}
			
			/// <summary>
			/// The typed getters throw on DBNull, so all three copied columns must hold values.
			/// </summary>
			public virtual void Init(DataSetLocations.PublicAccessPrefixRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = Guid.Empty;
				}
				
				m_PublicAccessPrefixID = dataRow.PublicAccessPrefixID;
				m_Prefix = dataRow.Prefix;
				m_LocationID = dataRow.LocationID;
			}
			
			/// <summary>
			/// Only Prefix and LocationID are copied. PublicAccessPrefixID stays as
			/// NewPublicAccessPrefixRow set it.
			/// </summary>
			public virtual DataSetLocations.PublicAccessPrefixRow CreateDataRow(DataSetLocations.PublicAccessPrefixDataTable dataTable)
			{
				DataSetLocations.PublicAccessPrefixRow dataRow = dataTable.NewPublicAccessPrefixRow();

				dataRow.Prefix = m_Prefix;
				dataRow.LocationID = m_LocationID;
				
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetLocations.PublicAccessPrefixRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Only Prefix and LocationID are compared and assigned when they differ. On failure,
			/// RejectChanges reverts every pending change on the row and the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetLocations.PublicAccessPrefixRow dataRow, bool SetNull)
			{
				DataSetLocations DataSet = dataRow.Table.DataSet as DataSetLocations;
				
				try
				{
				
					if (m_Prefix.Equals(dataRow.Prefix) == false)
					{
						dataRow.Prefix = m_Prefix;
					}
					
					if (m_LocationID.Equals(dataRow.LocationID) == false)
					{
						dataRow.LocationID = m_LocationID;
					}
					
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}


			public virtual DataSetLocations.PublicAccessPrefixRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			
			public virtual DataSetLocations.PublicAccessPrefixRow GetBoundDataRow(bool applyChanges)
			{
				// A Detached row is no longer in its table, so the entry is stale and a
				// concurrency exception is thrown.
				DataSetLocations.PublicAccessPrefixRow dataRow = DataRowStore.Instance[m_DataRowId].dataRow as DataSetLocations.PublicAccessPrefixRow;

				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TPublicAccessPrefixEntry is no longer valid.", false);
				}
				
				// A Deleted row's values cannot be accessed, so changes are applied only to live
				// rows.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}
			
			/// <summary>
			/// Any failure while reaching the row's data set is reported as a concurrency
			/// exception.
			/// </summary>
			public virtual DataSetLocations GetBoundDataSet()
			{
				DataSetLocations dataSet = null;
				
				try
				{
					dataSet = DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet as DataSetLocations;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TPublicAccessPrefixEntry is no longer valid.", false);
				}
				
				return dataSet;
			}

			/// <summary>
			/// The row is built on a fresh, empty DataSetLocations, detached from any caller's data
			/// set.
			/// </summary>
			public virtual DataSetLocations.PublicAccessPrefixRow GetUnboundDataRow()
			{
				DataSetLocations dataSet = new DataSetLocations();
				
				return CreateDataRow(dataSet.PublicAccessPrefix);
			}
			
			/// <summary>
			/// The added row is not registered in DataRowStore, and the entry keeps its current
			/// key.
			/// </summary>
			public virtual DataSetLocations.PublicAccessPrefixRow AddToDataSet(ref DataSetLocations dataSet)
			{
				DataSetLocations.PublicAccessPrefixRow dataRow = CreateDataRow(dataSet.PublicAccessPrefix);
				dataSet.PublicAccessPrefix.AddPublicAccessPrefixRow(dataRow);
				return dataRow;
			}
			
			/// <summary>
			/// Pending values are written into the stored row first, and then the row is deleted.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}


			public virtual void SetForeignKey(int valueLocationID)
			{
				m_LocationID = valueLocationID;
			}

		}
	}
}
