using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using ChangeLog = LanvaNex.Datamanager.ChangeLog;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Admin
{
	/// <summary>
	/// Transport class for Members of table admin.ChangeLog
	/// </summary>
	[DataContract]
	public class TChangeLogEnum: TEnum
	{
		/// <summary>
		/// Holds the enumeration of TChangeLogEntry transport objects
		/// </summary>
		[DataMember]
		public TChangeLogEntry[] ChangeLogEntries;

		/// <summary>
		/// Holds the enumeration of all deleted TChangeLogEntry transport objects
		/// </summary>
		[DataMember]
		public TChangeLogEntry[] ChangeLogDeletedEntries;

		/// <summary>
		/// Constructor for TChangeLogEnum
		/// </summary>
		public TChangeLogEnum()
		{
		}

		/// <summary>
		/// Constructor for TChangeLogEnum
		/// </summary>
		/// <param name="dataSet"></param>
		public TChangeLogEnum(ChangeLog.DataSetChangeLog dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Constructor for TChangeLogEnum
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="forUpdate"></param>
		public TChangeLogEnum(ChangeLog.DataSetChangeLog dataSet, bool forUpdate)
		{
			// Each row becomes one entry in table order; an empty table yields an empty array,
			// never null.
			for (int i = 0; i < dataSet.ChangeLog.Rows.Count; i++)
			{
				objectList.Add(new TChangeLogEntry((ChangeLog.DataSetChangeLog.ChangeLogRow)dataSet.ChangeLog.Rows[i], forUpdate));
			}
			ChangeLogEntries = new TChangeLogEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				ChangeLogEntries[i] = (TChangeLogEntry)objectList[i];
			}
			// Deleted entries always start empty here; only a client fills this array before
			// sending the object back to UpdateDataSet.
			ChangeLogDeletedEntries = new TChangeLogEntry[0];
		}

		/// <summary>
		/// Constructor for TChangeLogEnum.
		/// </summary>
		/// <param name="rows"></param>
		public TChangeLogEnum(DataRow[] rows)
		{
			// Every row must be a ChangeLogRow or the cast throws InvalidCastException before any
			// array is built.
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TChangeLogEntry((ChangeLog.DataSetChangeLog.ChangeLogRow)rows[i]));
			}
			ChangeLogEntries = new TChangeLogEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				ChangeLogEntries[i] = (TChangeLogEntry)objectList[i];
			}
			ChangeLogDeletedEntries = new TChangeLogEntry[0];
		}

		/// <summary>
		/// Constructor for TChangeLogEnum
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="forUpdate"></param>
		public TChangeLogEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TChangeLogEntry((ChangeLog.DataSetChangeLog.ChangeLogRow)rows[i], forUpdate));
			}
			ChangeLogEntries = new TChangeLogEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				ChangeLogEntries[i] = (TChangeLogEntry)objectList[i];
			}
			ChangeLogDeletedEntries = new TChangeLogEntry[0];
		}

		/// <summary>
		/// Transfers all data that is stored in transport objects to table data set.
		/// </summary>
		/// <param name="ds">Data set to add to</param>
		public virtual void UpdateDataSet(ref ChangeLog.DataSetChangeLog ds)
		{
			// Entries with an empty row id are new and get appended to ds; all others are looked
			// up in DataRowStore, and GetBoundDataRow copies their changed values onto the stored
			// row.
			for (int i = 0; i < ChangeLogEntries.Length; i++)
			{
				if (ChangeLogEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					ChangeLogEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					ChangeLogEntries[i].GetBoundDataRow();
				}
			}
			// A deleted entry with an empty row id was never stored, so there is no row to mark
			// deleted and it is skipped.
			for (int i = 0; i < ChangeLogDeletedEntries.Length; i++)
			{
				if (!ChangeLogDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					ChangeLogDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Delete all Entries
		/// </summary>
		public virtual void Delete()
		{
			// No empty-id check is made here, so every entry must be bound to a stored row.
			for (int i = 0; i < ChangeLogEntries.Length; i++)
			{
				ChangeLogEntries[i].Delete();
			}
			for (int i = 0; i < ChangeLogDeletedEntries.Length; i++)
			{
				ChangeLogDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Set foreign key 
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < ChangeLogEntries.Length; i++)
			{
				ChangeLogEntries[i].SetForeignKey();
			}
		}


		/// <summary>
		/// Transport class for table entry of table admin.changelog
		/// </summary>
		[DataContract]
		public class TChangeLogEntry
		{
			/// <summary>
			/// Id of a data row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public System.DateTime m_Date;
			[DataMember]
			public bool m_Date_Is_Null;
			[DataMember]
			public bool m_BillingRelevant;
			[DataMember]
			public bool m_BillingRelevant_Is_Null;
			[DataMember]
			public string m_User;
			[DataMember]
			public bool m_User_Is_Null;
			[DataMember]
			public short m_Kind;
			[DataMember]
			public bool m_Kind_Is_Null;
			[DataMember]
			public string m_ItemName;
			[DataMember]
			public bool m_ItemName_Is_Null;
			[DataMember]
			public string m_OriginalValue;
			[DataMember]
			public bool m_OriginalValue_Is_Null;
			[DataMember]
			public string m_ModifiedValue;
			[DataMember]
			public bool m_ModifiedValue_Is_Null;
			[DataMember]
			public string m_OwnerName;
			[DataMember]
			public bool m_OwnerName_Is_Null;
			[DataMember]
			public string m_AttributeName;
			[DataMember]
			public bool m_AttributeName_Is_Null;

			/// <summary>
			/// Constructor for TChangeLogEntry
			/// </summary>
			public TChangeLogEntry()
			{
			}

			/// <summary>
			/// Constructor for TChangeLogEntry
			/// </summary>
			/// <param name="dataRow">A DataRow with valid member id(s)</param>
			public TChangeLogEntry(ChangeLog.DataSetChangeLog.ChangeLogRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Constructor for TChangeLogEntry
			/// </summary>
			/// <param name="dataRow">A DataRow with valid member id(s)</param>
			/// <param name="forUpdate"></param>
			public TChangeLogEntry(ChangeLog.DataSetChangeLog.ChangeLogRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			/// <summary>
			/// Initialization.
			/// </summary>
			/// <param name="dataRow"></param>
			public virtual void Init(ChangeLog.DataSetChangeLog.ChangeLogRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Initialization.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			public virtual void Init(ChangeLog.DataSetChangeLog.ChangeLogRow dataRow, bool forUpdate)
			{
				// The row id is reset to empty, so UpdateDataSet treats the entry as new unless
				// the caller sets m_DataRowId afterwards.
				m_DataRowId = Guid.Empty;
				// Date, BillingRelevant, User, Kind and ItemName are read without a null check and
				// their _Is_Null flags stay false; only the last four text columns carry their
				// null state.
				m_Date = dataRow.Date;
				m_BillingRelevant = dataRow.BillingRelevant;
				m_User = dataRow.User;
				m_Kind = dataRow.Kind;
				m_ItemName = dataRow.ItemName;
				// The flag is stored before the value because reading a null column through the
				// typed property throws; m_OriginalValue then stays null.
				m_OriginalValue_Is_Null = dataRow.IsOriginalValueNull();
				if (!dataRow.IsOriginalValueNull())
				{
					m_OriginalValue = dataRow.OriginalValue;
				}
				m_ModifiedValue_Is_Null = dataRow.IsModifiedValueNull();
				if (!dataRow.IsModifiedValueNull())
				{
					m_ModifiedValue = dataRow.ModifiedValue;
				}
				m_OwnerName_Is_Null = dataRow.IsOwnerNameNull();
				if (!dataRow.IsOwnerNameNull())
				{
					m_OwnerName = dataRow.OwnerName;
				}
				m_AttributeName_Is_Null = dataRow.IsAttributeNameNull();
				if (!dataRow.IsAttributeNameNull())
				{
					m_AttributeName = dataRow.AttributeName;
				}
			}

			/// <summary>
			/// Create a new data row from member values.
			/// </summary>
			/// <param name="dataTable">The member table to create the data from</param>
			/// <returns></returns>
			public virtual ChangeLog.DataSetChangeLog.ChangeLogRow CreateDataRow(ChangeLog.DataSetChangeLog.ChangeLogDataTable dataTable)
			{
				ChangeLog.DataSetChangeLog.ChangeLogRow dataRow = dataTable.NewChangeLogRow();
				dataRow.Date = m_Date;
				dataRow.BillingRelevant = m_BillingRelevant;
				dataRow.User = m_User;
				dataRow.Kind = m_Kind;
				dataRow.ItemName = m_ItemName;
				// The _Is_Null flag decides, not the string itself: a flag of false with a null
				// m_OriginalValue hands null to the typed setter.
				if (m_OriginalValue_Is_Null)
				{
					dataRow.SetOriginalValueNull();
				}
				else
				{
					dataRow.OriginalValue = m_OriginalValue;
				}
				if (m_ModifiedValue_Is_Null)
				{
					dataRow.SetModifiedValueNull();
				}
				else
				{
					dataRow.ModifiedValue = m_ModifiedValue;
				}
				if (m_OwnerName_Is_Null)
				{
					dataRow.SetOwnerNameNull();
				}
				else
				{
					dataRow.OwnerName = m_OwnerName;
				}
				if (m_AttributeName_Is_Null)
				{
					dataRow.SetAttributeNameNull();
				}
				else
				{
					dataRow.AttributeName = m_AttributeName;
				}
				return dataRow;
			}

			/// <summary>
			/// Execute changes.
			/// </summary>
			/// <param name="dataRow"></param>
			internal virtual void ExecuteChanges(ref ChangeLog.DataSetChangeLog.ChangeLogRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Execute changes.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="SetNull"> </param>
			internal virtual void ExecuteChanges(ref ChangeLog.DataSetChangeLog.ChangeLogRow dataRow, bool SetNull)
			{
				ChangeLog.DataSetChangeLog dataSet = (ChangeLog.DataSetChangeLog)dataRow.Table.DataSet;
				try
				{
					// Each column is assigned only when it differs. m_User and m_ItemName must not
					// be null here, since Equals is called on them.
					if (!m_Date.Equals(dataRow.Date)) dataRow.Date = m_Date;
					if (!m_BillingRelevant.Equals(dataRow.BillingRelevant)) dataRow.BillingRelevant = m_BillingRelevant;
					if (!m_User.Equals(dataRow.User)) dataRow.User = m_User;
					if (!m_Kind.Equals(dataRow.Kind)) dataRow.Kind = m_Kind;
					if (!m_ItemName.Equals(dataRow.ItemName)) dataRow.ItemName = m_ItemName;
					// When the member is null and the row is not, the column is cleared only if
					// SetNull is true; with false, the row keeps its old value.
					if (!m_OriginalValue_Is_Null)
					{
						// A null column is always overwritten; otherwise the value is compared
						// first, since reading a null column would throw.
						if (dataRow.IsOriginalValueNull() || !m_OriginalValue.Equals(dataRow.OriginalValue)) dataRow.OriginalValue = m_OriginalValue;
					}
					else if (!dataRow.IsOriginalValueNull())
					{
						if (SetNull) dataRow.SetOriginalValueNull();
					}
					if (!m_ModifiedValue_Is_Null)
					{
						if (dataRow.IsModifiedValueNull() || !m_ModifiedValue.Equals(dataRow.ModifiedValue)) dataRow.ModifiedValue = m_ModifiedValue;
					}
					else if (!dataRow.IsModifiedValueNull())
					{
						if (SetNull) dataRow.SetModifiedValueNull();
					}
					if (!m_OwnerName_Is_Null)
					{
						if (dataRow.IsOwnerNameNull() || !m_OwnerName.Equals(dataRow.OwnerName)) dataRow.OwnerName = m_OwnerName;
					}
					else if (!dataRow.IsOwnerNameNull())
					{
						if (SetNull) dataRow.SetOwnerNameNull();
					}
					if (!m_AttributeName_Is_Null)
					{
						if (dataRow.IsAttributeNameNull() || !m_AttributeName.Equals(dataRow.AttributeName)) dataRow.AttributeName = m_AttributeName;
					}
					else if (!dataRow.IsAttributeNameNull())
					{
						if (SetNull) dataRow.SetAttributeNameNull();
					}
				}
				catch (Exception)
				{
					// On any failure all pending changes of the row are undone, including edits
					// made before this call, and the exception is passed on.
					if (dataRow != null) dataRow.RejectChanges();
					throw;
				}
			}

			/// <summary>
			/// Update data source with members
			/// </summary>
			/// <returns></returns>
			public virtual ChangeLog.DataSetChangeLog.ChangeLogRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Update data source with members
			/// </summary>
			/// <param name="applyChanges">Indicated whether to apply changes</param>
			/// <returns></returns>
			public virtual ChangeLog.DataSetChangeLog.ChangeLogRow GetBoundDataRow(bool applyChanges)
			{
				ChangeLog.DataSetChangeLog.ChangeLogRow tmpDataRow =
					(ChangeLog.DataSetChangeLog.ChangeLogRow)DataRowStore.Instance[m_DataRowId].dataRow;
				// A detached row has been removed from its table, so the entry can no longer be
				// written back and a concurrency error is raised instead.
				if (tmpDataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TChangeLogEntry is no longer valid.", false);
				}
				// Rows already marked deleted are returned as they are; writing values into them
				// would throw.
				if (applyChanges && (tmpDataRow.RowState != DataRowState.Deleted)) ExecuteChanges(ref tmpDataRow);
				return tmpDataRow;
			}

			/// <summary>
			/// Get data set
			/// </summary>
			/// <returns></returns>
			public virtual ChangeLog.DataSetChangeLog GetBoundDataSet()
			{
				ChangeLog.DataSetChangeLog dataSet;
				try
				{
					// Any failure of the lookup is reported as the same concurrency error as a
					// detached row.
					dataSet = (ChangeLog.DataSetChangeLog)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TChangeLogEntry is no longer valid.", false);
				}
				return dataSet;
			}

			/// <summary>
			/// Get an unbound data row to create new data.
			/// </summary>
			/// <returns></returns>
			public virtual ChangeLog.DataSetChangeLog.ChangeLogRow GetUnboundDataRow()
			{
				// The row belongs to a fresh, otherwise empty data set and is never added to its
				// table, so it stays detached.
				ChangeLog.DataSetChangeLog dataSet = new ChangeLog.DataSetChangeLog();
				return CreateDataRow(dataSet.ChangeLog);
			}

			/// <summary>
			/// Adds a new row to the dataset.
			/// </summary>
			/// <param name="dataSet">Dataset to add this member to.</param>
			/// <returns>Newly created data row</returns>
			public virtual ChangeLog.DataSetChangeLog.ChangeLogRow AddToDataSet(ref ChangeLog.DataSetChangeLog dataSet)
			{
				ChangeLog.DataSetChangeLog.ChangeLogRow
					dataRow = CreateDataRow(dataSet.ChangeLog);
				dataSet.ChangeLog.AddChangeLogRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// Marks this member as deleted.
			/// </summary>
			public virtual void Delete()
			{
				// The member values are written into the row first, then the row is marked
				// deleted.
				GetBoundDataRow().Delete();
			}

			/// <summary>
			/// Set foreign key 
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
