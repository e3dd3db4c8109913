/*
 * Turns InternalNumbers rows, each tied to a group by GroupID, into serializable entries that can
 * be written back later. Rows registered in DataRowStore keep their Guid. UpdateDataSet adds
 * entries with an empty Guid as new rows, writes differing columns to registered ones, and removes
 * deleted entries that carry a Guid. When a parent group is added, SetForeignKey stamps its new
 * GroupID on every entry before UpdateDataSet runs. Entries have no child collections, so writing
 * back stops at their own columns.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex;
using LanvaNex.Datamanager;
using System.Data;
using System.ServiceModel;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Groups
{
	[DataContract]
	public class TInternalNumberEnum: TEnum
	{
		/// <summary>
		/// Current entries; UpdateDataSet adds or updates each of them.
		/// </summary>
		[DataMember]
		public TInternalNumberEntry[] InternalNumbersEntries;
		/// <summary>
		/// Entries whose rows UpdateDataSet removes; the constructors here start it empty.
		/// </summary>
		[DataMember]
		public TInternalNumberEntry[] InternalNumbersDeletedEntries;
		public TInternalNumberEnum(): base()
		{
		}
		public TInternalNumberEnum(DataSetGroups dataSet): this(dataSet, true)
		{
		}
		/// <summary>
		/// Reads every InternalNumbers row of the DataSet, not only the rows of one group.
		/// </summary>
		public TInternalNumberEnum(DataSetGroups dataSet, bool forUpdate): base()
		{
			int tempRow;
			for (tempRow=0; tempRow<dataSet.InternalNumbers.Rows.Count; tempRow++)
			{
			objectList.Add(new TInternalNumberEntry((DataSetGroups.InternalNumbersRow)dataSet.InternalNumbers.Rows[tempRow], forUpdate));
			}
			InternalNumbersEntries = new TInternalNumberEntry[objectList.Count];
			for (tempRow=0; tempRow<objectList.Count; tempRow++)
			{
			InternalNumbersEntries[tempRow] = (TInternalNumberEntry)objectList[tempRow];
			}
			InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
		}
		/// <summary>
		/// forUpdate defaults to true through the entry constructor; each DataRow must be an
		/// InternalNumbersRow or the cast throws.
		/// </summary>
		public TInternalNumberEnum(DataRow[] rows): base()
		{
			int tempRow;
			for (tempRow=0; tempRow<rows.Length; tempRow++)
			{
			objectList.Add(new TInternalNumberEntry((DataSetGroups.InternalNumbersRow)rows[tempRow]));
			}
			InternalNumbersEntries = new TInternalNumberEntry[objectList.Count];
			for (tempRow=0; tempRow<objectList.Count; tempRow++)
			{
			InternalNumbersEntries[tempRow] = (TInternalNumberEntry)objectList[tempRow];
			}
			InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
		}
		public TInternalNumberEnum(DataRow[] rows, bool forUpdate): base()
		{
			int tempRow;
			for (tempRow=0; tempRow<rows.Length; tempRow++)
			{
			objectList.Add(new TInternalNumberEntry((DataSetGroups.InternalNumbersRow)rows[tempRow], forUpdate));
			}
			InternalNumbersEntries = new TInternalNumberEntry[objectList.Count];
			for (tempRow=0; tempRow<objectList.Count; tempRow++)
			{
			InternalNumbersEntries[tempRow] = (TInternalNumberEntry)objectList[tempRow];
			}
			InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
		}
		public virtual void UpdateDataSet(ref DataSetGroups ds)
		{
			int tempRow;
			for (tempRow=0; tempRow<InternalNumbersEntries.Length; tempRow++)
			{
			if (InternalNumbersEntries[tempRow].m_DataRowId.Equals(Guid.Empty))
			{
			InternalNumbersEntries[tempRow].AddToDataSet(ref ds);
			}
			else
			{
			InternalNumbersEntries[tempRow].GetBoundDataRow();
			}
			}
			for (tempRow=0; tempRow<InternalNumbersDeletedEntries.Length; tempRow++)
			{
			if (!InternalNumbersDeletedEntries[tempRow].m_DataRowId.Equals(Guid.Empty))
			{
			InternalNumbersDeletedEntries[tempRow].Delete();
			}
			}
		}
		/// <summary>
		/// Entries with an empty Guid have no stored row and are skipped in both arrays, so a
		/// collection mixing new and registered entries can be deleted.
		/// </summary>
		public virtual void Delete()
		{
			int tempRow;
			for (tempRow=0; tempRow<InternalNumbersEntries.Length; tempRow++)
			{
			if (!InternalNumbersEntries[tempRow].m_DataRowId.Equals(Guid.Empty))
			{
			InternalNumbersEntries[tempRow].Delete();
			}
			}
			for (tempRow=0; tempRow<InternalNumbersDeletedEntries.Length; tempRow++)
			{
			if (!InternalNumbersDeletedEntries[tempRow].m_DataRowId.Equals(Guid.Empty))
			{
			InternalNumbersDeletedEntries[tempRow].Delete();
			}
			}
		}
		/// <summary>
		/// The parent group's AddToDataSet passes its new GroupID here; the deleted entries are
		/// left untouched.
		/// </summary>
		public virtual void SetForeignKey(int valueGroupID)
		{
			int tempRow;
			for (tempRow=0; tempRow<InternalNumbersEntries.Length; tempRow++)
			{
			InternalNumbersEntries[tempRow].SetForeignKey(valueGroupID);
			}
		}
		[DataContract]
		public class TInternalNumberEntry
		{
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public int m_InternalNumberID;
			[DataMember]
			public bool m_InternalNumberID_Is_Null;
			[DataMember]
			public string m_Number;
			[DataMember]
			public bool m_Number_Is_Null;
			[DataMember]
			public bool m_Hide;
			[DataMember]
			public bool m_Hide_Is_Null;
			[DataMember]
			public int m_GroupID;
			[DataMember]
			public bool m_GroupID_Is_Null;
			public TInternalNumberEntry(): base()
			{
			}
			public TInternalNumberEntry(DataSetGroups.InternalNumbersRow dataRow): base()
			{
				this.Init(dataRow, true);
			}
			public TInternalNumberEntry(DataSetGroups.InternalNumbersRow dataRow, bool forUpdate): base()
			{
				this.Init(dataRow, forUpdate);
			}
			public virtual void Init(DataSetGroups.InternalNumbersRow dataRow)
			{
				this.Init(dataRow, true);
			}
			/// <summary>
			/// InternalNumberID, Number and Hide are read directly; GroupID is copied only when not
			/// null, otherwise m_GroupID keeps its previous value.
			/// </summary>
			public virtual void Init(DataSetGroups.InternalNumbersRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = Guid.Empty;
				}
				m_InternalNumberID = dataRow.InternalNumberID;
				m_Number = dataRow.Number;
				m_Hide = dataRow.Hide;
				m_GroupID_Is_Null = dataRow.IsGroupIDNull();
				if (!dataRow.IsGroupIDNull())
				{
				m_GroupID = dataRow.GroupID;
				}
			}
			/// <summary>
			/// InternalNumberID is not copied, so the row keeps the value the table supplies.
			/// </summary>
			public virtual DataSetGroups.InternalNumbersRow CreateDataRow(DataSetGroups.InternalNumbersDataTable dataTable)
			{
				DataSetGroups.InternalNumbersRow newDataRow;
				newDataRow = dataTable.NewInternalNumbersRow();
				newDataRow.Number = this.m_Number;
				newDataRow.Hide = this.m_Hide;
				if (m_GroupID_Is_Null)
				{
					newDataRow.SetGroupIDNull();
				}
				else
				{
				newDataRow.GroupID = this.m_GroupID;
				}
				return newDataRow;
			}
			internal virtual void ExecuteChanges(ref DataSetGroups.InternalNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Only differing columns are assigned, and a null GroupID in the entry clears the
			/// column only when SetNull is true. A null m_Number throws at the first Equals. On any
			/// failure the row's pending changes are rejected and the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetGroups.InternalNumbersRow dataRow, bool SetNull)
			{
				DataSetGroups ds;
				ds = (DataSetGroups)dataRow.Table.DataSet;
				try
				{
					if (!(this.m_Number.Equals(dataRow.Number)))
					{
					dataRow.Number = this.m_Number;
					}
					if (!(this.m_Hide.Equals(dataRow.Hide)))
					{
					dataRow.Hide = this.m_Hide;
					}
					if (!(m_GroupID_Is_Null))
					{
						if ((dataRow.IsGroupIDNull() || !(this.m_GroupID.Equals(dataRow.GroupID))))
						{
						dataRow.GroupID = this.m_GroupID;
						}
					}
					else if ((!(dataRow.IsGroupIDNull())))
					{
						if (SetNull)
						{
						dataRow.SetGroupIDNull();
						}
					}
				}
				catch (Exception)
				{
					if ((dataRow != null))
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			public virtual DataSetGroups.InternalNumbersRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}
			/// <summary>
			/// A detached row raises SDBConcurrencyException; a deleted row is returned without
			/// applying changes.
			/// </summary>
			public virtual DataSetGroups.InternalNumbersRow GetBoundDataRow(bool applyChanges)
			{
				DataSetGroups.InternalNumbersRow dataRow;
				dataRow = (DataSetGroups.InternalNumbersRow)DataRowStore.Instance[m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
				}
				if ((applyChanges && (dataRow.RowState != DataRowState.Deleted)))
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			public virtual DataSetGroups GetBoundDataSet()
			{
				try
				{
					return (DataSetGroups)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// Detached row from a fresh DataSetGroups, holding only the entry's values.
			/// </summary>
			public virtual DataSetGroups.InternalNumbersRow GetUnboundDataRow()
			{
				DataSetGroups ds;
				ds = new DataSetGroups();
				return CreateDataRow(ds.InternalNumbers);
			}
			/// <summary>
			/// m_DataRowId is not set here, so the entry is not bound to the row it just added.
			/// </summary>
			public virtual DataSetGroups.InternalNumbersRow AddToDataSet(ref DataSetGroups dataSet)
			{
				DataSetGroups.InternalNumbersRow newDataRow;
				newDataRow = CreateDataRow(dataSet.InternalNumbers);
				dataSet.InternalNumbers.AddInternalNumbersRow(newDataRow);
				return newDataRow;
			}
			/// <summary>
			/// GetBoundDataRow applies changes, so the entry's edited values are written to the row
			/// just before deletion, whereas the group's Delete skips that step.
			/// </summary>
			public virtual void Delete()
			{
				DataSetGroups.InternalNumbersRow dataRow;
				dataRow = GetBoundDataRow();
				dataRow.Delete();
			}
			/// <summary>
			/// Sets the field and clears m_GroupID_Is_Null, so CreateDataRow writes the given GroupID.
			/// </summary>
			public virtual void SetForeignKey(int valueGroupID)
			{
				this.m_GroupID = valueGroupID;
				this.m_GroupID_Is_Null = false;
			}
		}
	}
}
