/*
 * Carries the rows of a matching-routed-numbers table from an IPPBX data set as serializable
 * entries, and writes edits back to the rows. Each entry copies a row's columns into public
 * fields. When built for update, an entry also registers its row in DataRowStore and keeps the
 * returned Guid. GetBoundDataRow later uses that Guid to find the same row, push changed fields
 * into it, or delete it. The enum wraps a table or an array of rows into
 * MatchingRoutedNumbersEntries and starts MatchingRoutedNumbersDeletedEntries empty. UpdateDataSet
 * replays both lists: unbound entries become new rows, bound entries update their rows, and bound
 * deleted entries delete theirs.
 */
using System;
using System.Xml.Serialization; 
using System.Data;
using System.Runtime.Serialization; 
using LanvaNex.Datamanager; 
namespace RenviLix.Transport.IppbxServer
{
	/// <summary>
	/// Both arrays are serialized members, and UpdateDataSet reads them as they stand when it runs,
	/// so entries added to the first array or moved into the second drive the inserts and deletes.
	/// </summary>
	[DataContract]
	public class TMatchingRoutedNumberEnum : TEnum
	{
		[DataMember]
		public TMatchingRoutedNumberEntry[] MatchingRoutedNumbersEntries;
		[DataMember]
		public TMatchingRoutedNumberEntry[] MatchingRoutedNumbersDeletedEntries;
		[DataContract]
		public class TMatchingRoutedNumberEntry
		{
			/// <summary>
			/// Key into DataRowStore for the source row; Guid.Empty marks an entry with no bound
			/// row, which UpdateDataSet treats as an insert.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public Boolean m_RoutingAccessGranted;
			/// <summary>
			/// Each _Is_Null flag pairs with the field before it. Only the flags for
			/// PublicAccessPrefix, PortAccessPrefix, MatchType and NumberAccessGranted are set by
			/// Init and read by CreateDataRow and ExecuteChanges; the other flags are left at false
			/// by this class.
			/// </summary>
			[DataMember]
			public Boolean m_RoutingAccessGranted_Is_Null;
			[DataMember]
			public Int16 m_Priority;
			[DataMember]
			public Boolean m_Priority_Is_Null;
			[DataMember]
			public Boolean m_NoFurtherRetries;
			[DataMember]
			public Boolean m_NoFurtherRetries_Is_Null;
			[DataMember]
			public string m_Prefix;
			[DataMember]
			public Boolean m_Prefix_Is_Null;
			[DataMember]
			public int m_ItemID;
			[DataMember]
			public Boolean m_ItemID_Is_Null;
			[DataMember]
			public string m_NumberFilter;
			[DataMember]
			public Boolean m_NumberFilter_Is_Null;
			[DataMember]
			public Int16 m_Retries;
			[DataMember]
			public Boolean m_Retries_Is_Null;
			[DataMember]
			public string m_Description;
			[DataMember]
			public Boolean m_Description_Is_Null;
			[DataMember]
			public string m_PublicAccessPrefix;
			[DataMember]
			public Boolean m_PublicAccessPrefix_Is_Null;
			[DataMember]
			public string m_PortAccessPrefix;
			[DataMember]
			public Boolean m_PortAccessPrefix_Is_Null;
			[DataMember]
			public int m_MatchType;
			[DataMember]
			public Boolean m_MatchType_Is_Null;
			[DataMember]
			public Boolean m_NumberAccessGranted;
			[DataMember]
			public Boolean m_NumberAccessGranted_Is_Null;
			public TMatchingRoutedNumberEntry()
			{
			}
			/// <summary>
			/// Same as passing forUpdate true.
			/// </summary>
			public TMatchingRoutedNumberEntry(DataSetIppbxServer.MatchingRoutedNumbersRow dataRow)
			{
				Init(dataRow,true);
			}
			public TMatchingRoutedNumberEntry(DataSetIppbxServer.MatchingRoutedNumbersRow dataRow, bool forUpdate)
			{
				Init(dataRow,forUpdate);
			}
			public virtual void Init(DataSetIppbxServer.MatchingRoutedNumbersRow dataRow)
			{
				Init(dataRow,true);
			}
			/// <summary>
			/// With forUpdate the entry is bound to its row through DataRowStore; without it
			/// m_DataRowId is empty and the entry is treated as new.
			/// </summary>
			public virtual void Init(DataSetIppbxServer.MatchingRoutedNumbersRow dataRow, bool forUpdate)
			{
				// Adding the row to the store here is what lets GetBoundDataRow, Delete and
				// UpdateDataSet find it later; an entry made with forUpdate false can only be
				// inserted as a new row.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
				// These eight columns are read through the typed accessors with no null check, so
				// a DBNull in any of them throws here.
				m_RoutingAccessGranted = dataRow.RoutingAccessGranted;
				m_Priority = dataRow.Priority;
				m_NoFurtherRetries = dataRow.NoFurtherRetries;
				m_Prefix = dataRow.Prefix;
				m_ItemID = dataRow.ItemID;
				m_NumberFilter = dataRow.NumberFilter;
				m_Retries = dataRow.Retries;
				m_Description = dataRow.Description;
				// For each nullable column the flag is stored first and the value only when
				// present, so a null column leaves the field at its default; for example
				// m_MatchType stays 0 with m_MatchType_Is_Null true.
				m_PublicAccessPrefix_Is_Null = dataRow.IsPublicAccessPrefixNull();
				if (!dataRow.IsPublicAccessPrefixNull())
					m_PublicAccessPrefix = dataRow.PublicAccessPrefix;
				m_PortAccessPrefix_Is_Null = dataRow.IsPortAccessPrefixNull();
				if (!dataRow.IsPortAccessPrefixNull())
					m_PortAccessPrefix = dataRow.PortAccessPrefix;
				m_MatchType_Is_Null = dataRow.IsMatchTypeNull();
				if (!dataRow.IsMatchTypeNull())
					m_MatchType = dataRow.MatchType;
				m_NumberAccessGranted_Is_Null = dataRow.IsNumberAccessGrantedNull();
				if (!dataRow.IsNumberAccessGrantedNull())
					m_NumberAccessGranted = dataRow.NumberAccessGranted;
			}
			public virtual DataSetIppbxServer.MatchingRoutedNumbersRow CreateDataRow(DataSetIppbxServer.MatchingRoutedNumbersDataTable dataTable)
			{
				// Copies all columns; PublicAccessPrefix, PortAccessPrefix, MatchType and
				// NumberAccessGranted are set to null when flagged as null.
				DataSetIppbxServer.MatchingRoutedNumbersRow newRow = dataTable.NewMatchingRoutedNumbersRow();
				// The row comes from NewMatchingRoutedNumbersRow and is not added to dataTable
				// here; AddToDataSet does that, GetUnboundDataRow does not.
				newRow.RoutingAccessGranted = m_RoutingAccessGranted;
				newRow.Priority = m_Priority;
				newRow.NoFurtherRetries = m_NoFurtherRetries;
				newRow.Prefix = m_Prefix;
				newRow.ItemID = m_ItemID;
				newRow.NumberFilter = m_NumberFilter;
				newRow.Retries = m_Retries;
				newRow.Description = m_Description;
				if (m_PublicAccessPrefix_Is_Null)
					newRow.SetPublicAccessPrefixNull();
				else
					newRow.PublicAccessPrefix = m_PublicAccessPrefix;
				if (m_PortAccessPrefix_Is_Null)
					newRow.SetPortAccessPrefixNull();
				else
					newRow.PortAccessPrefix = m_PortAccessPrefix;
				if (m_MatchType_Is_Null)
					newRow.SetMatchTypeNull();
				else
					newRow.MatchType = m_MatchType;
				if (m_NumberAccessGranted_Is_Null)
					newRow.SetNumberAccessGrantedNull();
				else
					newRow.NumberAccessGranted = m_NumberAccessGranted;
				return newRow;
			}
			/// <summary>
			/// The one-argument overload passes SetNull true, so a field flagged as null clears the
			/// matching column.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.MatchingRoutedNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow,true);
			}
			/// <summary>
			/// Writes only fields that differ, so unchanged columns keep their original version and
			/// do not raise change events. SetNull lets a column flagged as null be cleared.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.MatchingRoutedNumbersRow dataRow, bool SetNull)
			{
				DataSetIppbxServer dataSet = (DataSetIppbxServer)dataRow.Table.DataSet;
				try
				{
					if(!m_RoutingAccessGranted.Equals(dataRow.RoutingAccessGranted))
						dataRow.RoutingAccessGranted = m_RoutingAccessGranted;
					if(!m_Priority.Equals(dataRow.Priority))
						dataRow.Priority = m_Priority;
					if(!m_NoFurtherRetries.Equals(dataRow.NoFurtherRetries))
						dataRow.NoFurtherRetries = m_NoFurtherRetries;
					// m_Prefix, m_NumberFilter and m_Description are compared with instance
					// Equals, so each must be non-null here or the call throws into the catch
					// below.
					if(!m_Prefix.Equals(dataRow.Prefix))
						dataRow.Prefix = m_Prefix;
					if(!m_ItemID.Equals(dataRow.ItemID))
						dataRow.ItemID = m_ItemID;
					if(!m_NumberFilter.Equals(dataRow.NumberFilter))
						dataRow.NumberFilter = m_NumberFilter;
					if(!m_Retries.Equals(dataRow.Retries))
						dataRow.Retries = m_Retries;
					if(!m_Description.Equals(dataRow.Description))
						dataRow.Description = m_Description;
					// With SetNull false a flagged null leaves the row's value as it is; a
					// non-null field is written when the column is null or holds a different
					// value.
					if(m_PublicAccessPrefix_Is_Null)
					{
						if(SetNull && !dataRow.IsPublicAccessPrefixNull())
							dataRow.SetPublicAccessPrefixNull();
					}
					else if(dataRow.IsPublicAccessPrefixNull() || !string.Equals(m_PublicAccessPrefix, dataRow.PublicAccessPrefix))
						dataRow.PublicAccessPrefix = m_PublicAccessPrefix;
					if(m_PortAccessPrefix_Is_Null)
					{
						if(SetNull && !dataRow.IsPortAccessPrefixNull())
							dataRow.SetPortAccessPrefixNull();
					}
					else if(dataRow.IsPortAccessPrefixNull() || !string.Equals(m_PortAccessPrefix, dataRow.PortAccessPrefix))
						dataRow.PortAccessPrefix = m_PortAccessPrefix;
					if(m_MatchType_Is_Null)
					{
						if(SetNull && !dataRow.IsMatchTypeNull())
							dataRow.SetMatchTypeNull();
					}
					else if(dataRow.IsMatchTypeNull() || m_MatchType != dataRow.MatchType)
						dataRow.MatchType = m_MatchType;
					if(m_NumberAccessGranted_Is_Null)
					{
						if(SetNull && !dataRow.IsNumberAccessGrantedNull())
							dataRow.SetNumberAccessGrantedNull();
					}
					else if(dataRow.IsNumberAccessGrantedNull() || m_NumberAccessGranted != dataRow.NumberAccessGranted)
						dataRow.NumberAccessGranted = m_NumberAccessGranted;
				}
				catch(Exception)
				{
					// RejectChanges returns the row to its last accepted values, undoing the
					// columns set earlier in this call and any other pending edits on the row,
					// before the exception is rethrown.
					if(dataRow != null)
						dataRow.RejectChanges();
					throw;
				}
			}
			public virtual DataSetIppbxServer.MatchingRoutedNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			public virtual DataSetIppbxServer.MatchingRoutedNumbersRow GetBoundDataRow(bool applyChanges)
			{
				// The Guid from Init finds the row in DataRowStore; that row may sit in a
				// different data set than the one later passed to UpdateDataSet.
				DataSetIppbxServer.MatchingRoutedNumbersRow foundRow = (DataSetIppbxServer.MatchingRoutedNumbersRow) DataRowStore.Instance[m_DataRowId].dataRow;
				// A detached row has been removed from its table, so the entry cannot be applied
				// and a concurrency exception is raised instead.
				if (((DataRow)foundRow).RowState == DataRowState.Detached)
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TMatchingRoutedNumberEntry is no longer valid.", false);
				// Deleted rows are skipped because their current values can no longer be read;
				// such a row is returned as it is.
				if (applyChanges && ((DataRow)foundRow).RowState != DataRowState.Deleted)
					this.ExecuteChanges(ref foundRow);
				return foundRow;
			}
			public virtual DataSetIppbxServer GetBoundDataSet()
			{
				try
				{
					// Any failure of the lookup or the casts is reported as the same concurrency
					// exception as a detached row.
					return (DataSetIppbxServer) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TMatchingRoutedNumberEntry is no longer valid.", false);
				}
			}
			public virtual DataSetIppbxServer.MatchingRoutedNumbersRow GetUnboundDataRow()
			{
				// The row belongs to a fresh data set and is never added to its table, so it stays
				// detached and is not tracked by DataRowStore.
				DataSetIppbxServer dataSet = new DataSetIppbxServer();
				return CreateDataRow(dataSet.MatchingRoutedNumbers);
			}
			public virtual DataSetIppbxServer.MatchingRoutedNumbersRow AddToDataSet(ref DataSetIppbxServer dataSet)
			{
				DataSetIppbxServer.MatchingRoutedNumbersRow newRow = this.CreateDataRow(dataSet.MatchingRoutedNumbers);
				dataSet.MatchingRoutedNumbers.AddMatchingRoutedNumbersRow(newRow);
				return newRow;
			}
			public virtual void Delete()
			{
				// GetBoundDataRow() with applyChanges true writes pending field values into the
				// row before deleting it; a row still in the Added state is removed outright by
				// DataRow.Delete rather than marked as deleted.
				this.GetBoundDataRow().Delete();
			}
			/// <summary>
			/// No foreign key is set for this entry type; the enum's SetForeignKey calls this for
			/// each live entry.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
		public TMatchingRoutedNumberEnum()
		{
		}
		public TMatchingRoutedNumberEnum(DataSetIppbxServer dataSet)
			: this(dataSet,true)
		{
		}
		/// <summary>
		/// objectList is inherited from TEnum and collects the wrapped rows before they are copied
		/// into the typed array. Rows are taken in table order, and the cast throws if a row is not
		/// a MatchingRoutedNumbersRow.
		/// </summary>
		public TMatchingRoutedNumberEnum(DataSetIppbxServer dataSet, bool forUpdate)
		{
			int rowCount = 0;
			for(rowCount = 0;  rowCount < dataSet.MatchingRoutedNumbers.Rows.Count;  rowCount++)
				objectList.Add(new TMatchingRoutedNumberEntry((DataSetIppbxServer.MatchingRoutedNumbersRow) dataSet.MatchingRoutedNumbers.Rows[rowCount],forUpdate));
			MatchingRoutedNumbersEntries = new TMatchingRoutedNumberEntry[objectList.Count];
			for(rowCount = 0;  rowCount < objectList.Count;  rowCount++)
				MatchingRoutedNumbersEntries[rowCount] = (TMatchingRoutedNumberEntry) objectList[rowCount];
			// The deleted list starts empty; only entries placed in it afterwards are deleted by
			// UpdateDataSet.
			MatchingRoutedNumbersDeletedEntries = new TMatchingRoutedNumberEntry[0];
		}
		public TMatchingRoutedNumberEnum(DataRow[] rows)
		{
			int rowCount = 0;
			// Without forUpdate, each row goes through the one-argument entry constructor, which
			// binds it to DataRowStore just as forUpdate true would.
			for(rowCount = 0;  rowCount < rows.Length;  rowCount++)
				objectList.Add(new TMatchingRoutedNumberEntry((DataSetIppbxServer.MatchingRoutedNumbersRow) rows[rowCount]));
			MatchingRoutedNumbersEntries = new TMatchingRoutedNumberEntry[objectList.Count];
			for(rowCount = 0;  rowCount < objectList.Count;  rowCount++)
				MatchingRoutedNumbersEntries[rowCount] = (TMatchingRoutedNumberEntry) objectList[rowCount];
			MatchingRoutedNumbersDeletedEntries = new TMatchingRoutedNumberEntry[0];
		}
		public TMatchingRoutedNumberEnum(DataRow[] rows, bool forUpdate)
		{
			int rowCount = 0;
			for(rowCount = 0;  rowCount < rows.Length;  rowCount++)
				objectList.Add(new TMatchingRoutedNumberEntry((DataSetIppbxServer.MatchingRoutedNumbersRow) rows[rowCount],forUpdate));
			MatchingRoutedNumbersEntries = new TMatchingRoutedNumberEntry[objectList.Count];
			for(rowCount = 0;  rowCount < objectList.Count;  rowCount++)
				MatchingRoutedNumbersEntries[rowCount] = (TMatchingRoutedNumberEntry) objectList[rowCount];
			MatchingRoutedNumbersDeletedEntries = new TMatchingRoutedNumberEntry[0];
		}
		/// <summary>
		/// Inserts and updates run before deletes. For example, three entries (two with Guid.Empty,
		/// one bound) plus one bound deleted entry give two new rows in ds, one updated row and one
		/// deleted row.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			int i = 0;
			for(i = 0;i < MatchingRoutedNumbersEntries.Length;i++)
			{
				if(MatchingRoutedNumbersEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					MatchingRoutedNumbersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					MatchingRoutedNumbersEntries[i].GetBoundDataRow();
				}
			}
			for(i = 0;i < MatchingRoutedNumbersDeletedEntries.Length;i++)
			{
				// A deleted entry with Guid.Empty never had a stored row, so it is dropped with no
				// effect.
				if(!MatchingRoutedNumbersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					MatchingRoutedNumbersDeletedEntries[i].Delete();
				}
			}
		}
		public virtual void Delete()
		{
			int i = 0;
			// Unlike UpdateDataSet, this deletes through every entry in both arrays without
			// checking m_DataRowId, so all entries are expected to be bound.
			for(i = 0;i < MatchingRoutedNumbersEntries.Length;i++)
			{
				MatchingRoutedNumbersEntries[i].Delete();
			}
			for(i = 0;i < MatchingRoutedNumbersDeletedEntries.Length;i++)
			{
				MatchingRoutedNumbersDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Only MatchingRoutedNumbersEntries are visited; the deleted entries are left unchanged.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for(int i = 0;i < MatchingRoutedNumbersEntries.Length;i++)
			{
				MatchingRoutedNumbersEntries[i].SetForeignKey();
			}
		}
	}//End of Transport Class Block
}//End of Namespace 
