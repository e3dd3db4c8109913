/*
 * Copies the phone book table of a DataSetPhoneClient into serializable entry objects and writes
 * edits back into it. A TPBXPhoneBookEnum is built from a data set or an array of rows, and each
 * row becomes a TPBXPhoneBookEntry that copies its columns. When built for update, the entry also
 * registers the row in DataRowStore and keeps the returned Guid. UpdateDataSet later uses that
 * Guid to tell new entries from existing ones: new ones get a fresh row, existing ones have their
 * fields pushed into the bound row, and entries listed as deleted have their bound rows deleted.
 */
namespace RenviLix.Transport.UserPhoneBook
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using LanvaNex.Datamanager;
	using SWConfigDataSharedLib;
	using SWConfigDataSharedLib.Exceptions;
	
	
	/// <summary>
	/// The constructors fill objectList, inherited from TEnum, and then copy it into
	/// PBXPhoneBookEntries, so both hold the same entry objects in row order.
	/// </summary>
	[DataContractAttribute()]
	public class TPBXPhoneBookEnum : TEnum
	{
		
		/// <summary>
		/// Current entries; UpdateDataSet either adds a row for each of these or updates its bound
		/// row.
		/// </summary>
		[DataMemberAttribute()]
		public TPBXPhoneBookEntry[] PBXPhoneBookEntries;
		
		/// <summary>
		/// Entries whose rows UpdateDataSet removes. Every constructor sets this to an empty array,
		/// so it only gains items when assigned from outside.
		/// </summary>
		[DataMemberAttribute()]
		public TPBXPhoneBookEntry[] PBXPhoneBookDeletedEntries;
		
		public TPBXPhoneBookEnum() : 
				base()
		{
		}
		
		/// <summary>
		/// Registers every row for later update, the same as passing forUpdate true.
		/// </summary>
		public TPBXPhoneBookEnum(DataSetPhoneClient dataSet) : 
				this(dataSet, true)
		{
		}
		
		/// <summary>
		/// With forUpdate false no row is registered and each entry keeps Guid.Empty, so a later
		/// UpdateDataSet appends all of them as new rows instead of editing the originals; three
		/// rows read this way give three new rows on write-back.
		/// </summary>
		public TPBXPhoneBookEnum(DataSetPhoneClient dataSet, bool forUpdate) : 
				base()
		{
			int i = 0;
			for (i = 0; (i < dataSet.PBXPhoneBook.Rows.Count); i = (i + 1))
			{
				this.objectList.Add(new TPBXPhoneBookEntry(((DataSetPhoneClient.PBXPhoneBookRow)(dataSet.PBXPhoneBook.Rows[i])), forUpdate));
			}
			this.PBXPhoneBookEntries = new TPBXPhoneBookEntry[this.objectList.Count];
			for (i = 0; (i < this.objectList.Count); i = (i + 1))
			{
				this.PBXPhoneBookEntries[i] = ((TPBXPhoneBookEntry)(this.objectList[i]));
			}
			this.PBXPhoneBookDeletedEntries = new TPBXPhoneBookEntry[0];
		}
		
		/// <summary>
		/// Each item must be a PBXPhoneBookRow or the cast throws InvalidCastException; rows are
		/// always registered, as with forUpdate true.
		/// </summary>
		public TPBXPhoneBookEnum(DataRow[] rows) : 
				base()
		{
			int i = 0;
			for (i = 0; (i < rows.Length); i = (i + 1))
			{
				this.objectList.Add(new TPBXPhoneBookEntry(((DataSetPhoneClient.PBXPhoneBookRow)(rows[i]))));
			}
			this.PBXPhoneBookEntries = new TPBXPhoneBookEntry[this.objectList.Count];
			for (i = 0; (i < this.objectList.Count); i = (i + 1))
			{
				this.PBXPhoneBookEntries[i] = ((TPBXPhoneBookEntry)(this.objectList[i]));
			}
			this.PBXPhoneBookDeletedEntries = new TPBXPhoneBookEntry[0];
		}
		
		/// <summary>
		/// Same as the previous constructor, but forUpdate false skips registration.
		/// </summary>
		public TPBXPhoneBookEnum(DataRow[] rows, bool forUpdate) : 
				base()
		{
			int i = 0;
			for (i = 0; (i < rows.Length); i = (i + 1))
			{
				this.objectList.Add(new TPBXPhoneBookEntry(((DataSetPhoneClient.PBXPhoneBookRow)(rows[i])), forUpdate));
			}
			this.PBXPhoneBookEntries = new TPBXPhoneBookEntry[this.objectList.Count];
			for (i = 0; (i < this.objectList.Count); i = (i + 1))
			{
				this.PBXPhoneBookEntries[i] = ((TPBXPhoneBookEntry)(this.objectList[i]));
			}
			this.PBXPhoneBookDeletedEntries = new TPBXPhoneBookEntry[0];
		}
		
		/// <summary>
		/// Applies the entries to ds in two passes: created and updated entries first, then
		/// deletions.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneClient ds)
		{
			int i = 0;
			// --------- Process created and updated entries.
			for (i = 0; (i < this.PBXPhoneBookEntries.Length); i = (i + 1))
			{
				// An empty id marks an entry that was never bound to a row, so a new row is built
				// from its fields and appended to ds.
				if (this.PBXPhoneBookEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					this.PBXPhoneBookEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// Called only for its side effect: it finds the registered row and copies
					// changed fields into it, and the returned row is discarded. That row is
					// changed wherever it lives, which need not be ds.
					this.PBXPhoneBookEntries[i].GetBoundDataRow();
				}
			}
			// --------- Process deleted entries.
			for (i = 0; (i < this.PBXPhoneBookDeletedEntries.Length); i = (i + 1))
			{
				// Deleted entries with an empty id never had a row, so there is nothing to remove.
				if (!this.PBXPhoneBookDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					this.PBXPhoneBookDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Marks the bound row of every entry, current and deleted, as deleted; through
		/// GetBoundDataRow each entry first has its changes applied.
		/// </summary>
		public virtual void Delete()
		{
			int i = 0;
			for (i = 0; (i < this.PBXPhoneBookEntries.Length); i = (i + 1))
			{
				this.PBXPhoneBookEntries[i].Delete();
			}
			for (i = 0; (i < this.PBXPhoneBookDeletedEntries.Length); i = (i + 1))
			{
				this.PBXPhoneBookDeletedEntries[i].Delete();
			}
		}
		
		/// <summary>
		/// Forwards only to current entries; deleted entries are not visited.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; (i < this.PBXPhoneBookEntries.Length); i = (i + 1))
			{
				this.PBXPhoneBookEntries[i].SetForeignKey();
			}
		}
		
		/// <summary>
		/// One phone book row held as plain fields. Each nullable column has a value field plus an
		/// _Is_Null flag, because value types such as int and bool cannot hold a database null.
		/// </summary>
		[DataContractAttribute()]
		public class TPBXPhoneBookEntry
		{
			
			/// <summary>
			/// Key into DataRowStore for the row this entry came from; Guid.Empty means the entry
			/// is unbound.
			/// </summary>
			[DataMemberAttribute()]
			public Guid m_DataRowId;
			
			[DataMemberAttribute()]
			public int m_UserID;
			
			[DataMemberAttribute()]
			public bool m_UserID_Is_Null;
			
			[DataMemberAttribute()]
			public string m_Name;
			
			[DataMemberAttribute()]
			public bool m_Name_Is_Null;
			
			[DataMemberAttribute()]
			public string m_Number;
			
			[DataMemberAttribute()]
			public bool m_Number_Is_Null;
			
			[DataMemberAttribute()]
			public bool m_Hide;
			
			[DataMemberAttribute()]
			public bool m_Hide_Is_Null;
			
			[DataMemberAttribute()]
			public bool m_Editable;
			
			[DataMemberAttribute()]
			public bool m_Editable_Is_Null;
			
			[DataMemberAttribute()]
			public string m_Description;
			
			[DataMemberAttribute()]
			public bool m_Description_Is_Null;
			
			[DataMemberAttribute()]
			public int m_EditableEntryID;
			
			[DataMemberAttribute()]
			public bool m_EditableEntryID_Is_Null;
			
			[DataMemberAttribute()]
			public short m_UserStatus;
			
			[DataMemberAttribute()]
			public bool m_UserStatus_Is_Null;
			
			public TPBXPhoneBookEntry()
			{
			}
			
			public TPBXPhoneBookEntry(DataSetPhoneClient.PBXPhoneBookRow dataRow)
			{
				this.Init(dataRow, true);
			}
			
			public TPBXPhoneBookEntry(DataSetPhoneClient.PBXPhoneBookRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetPhoneClient.PBXPhoneBookRow dataRow)
			{
				this.Init(dataRow, true);
			}
			
			/// <summary>
			/// Nullable columns are read only when they are not null, because reading a null column
			/// of a typed row throws. In that case the value field keeps its earlier content and
			/// only the flag records the null.
			/// </summary>
			public virtual void Init(DataSetPhoneClient.PBXPhoneBookRow dataRow, bool forUpdate)
			{
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = System.Guid.Empty;
				this.m_UserID = dataRow.UserID;
				this.m_Name = dataRow.Name;
				this.m_Number_Is_Null = dataRow.IsNumberNull();
				if ((!dataRow.IsNumberNull()))
				{
					this.m_Number = dataRow.Number;
				}
				this.m_Hide = dataRow.Hide;
				this.m_Editable_Is_Null = dataRow.IsEditableNull();
				if ((!dataRow.IsEditableNull()))
				{
					this.m_Editable = dataRow.Editable;
				}
				this.m_Description_Is_Null = dataRow.IsDescriptionNull();
				if ((!dataRow.IsDescriptionNull()))
				{
					this.m_Description = dataRow.Description;
				}
				this.m_EditableEntryID_Is_Null = dataRow.IsEditableEntryIDNull();
				if ((!dataRow.IsEditableEntryIDNull()))
				{
					this.m_EditableEntryID = dataRow.EditableEntryID;
				}
				this.m_UserStatus_Is_Null = dataRow.IsUserStatusNull();
				if ((!dataRow.IsUserStatusNull()))
				{
					this.m_UserStatus = dataRow.UserStatus;
				}
			}
			
			/// <summary>
			/// Builds a new row in dataTable that is still detached; the caller must add it to the
			/// table. Each _Is_Null flag decides whether the column is set to null or given the
			/// field value.
			/// </summary>
			public virtual DataSetPhoneClient.PBXPhoneBookRow CreateDataRow(DataSetPhoneClient.PBXPhoneBookDataTable dataTable)
			{
				DataSetPhoneClient.PBXPhoneBookRow dataRow = dataTable.NewPBXPhoneBookRow();
				dataRow.UserID = this.m_UserID;
				dataRow.Name = this.m_Name;
				dataRow.Hide = this.m_Hide;
				if (this.m_Number_Is_Null)
				{
					dataRow.SetNumberNull();
				}
				else
				{
					dataRow.Number = this.m_Number;
				}
				if (this.m_Editable_Is_Null)
				{
					dataRow.SetEditableNull();
				}
				else
				{
					dataRow.Editable = this.m_Editable;
				}
				if (this.m_Description_Is_Null)
				{
					dataRow.SetDescriptionNull();
				}
				else
				{
					dataRow.Description = this.m_Description;
				}
				if (this.m_EditableEntryID_Is_Null)
				{
					dataRow.SetEditableEntryIDNull();
				}
				else
				{
					dataRow.EditableEntryID = this.m_EditableEntryID;
				}
				if (this.m_UserStatus_Is_Null)
				{
					dataRow.SetUserStatusNull();
				}
				else
				{
					dataRow.UserStatus = this.m_UserStatus;
				}
				return dataRow;
			}
			
			/// <summary>
			/// Always clears the columns whose entry flag says null.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.PBXPhoneBookRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}
			
			/// <summary>
			/// Assigns only the columns whose value differs, so a row that already matches is left
			/// unmodified. When the entry flag says null but the row has a value, SetNull decides:
			/// for example, if Number is null in the entry and set in the row, true clears it and
			/// false keeps the row's value.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.PBXPhoneBookRow dataRow, bool SetNull)
			{
				DataSetPhoneClient ds = ((DataSetPhoneClient)(dataRow.Table.DataSet));
				try
				{
					if ((!this.m_UserID.Equals(dataRow.UserID)))
					{
						dataRow.UserID = this.m_UserID;
					}
					if ((!this.m_Name.Equals(dataRow.Name)))
					{
						dataRow.Name = this.m_Name;
					}
					if ((!this.m_Hide.Equals(dataRow.Hide)))
					{
						dataRow.Hide = this.m_Hide;
					}
					if ((this.m_Number_Is_Null == false))
					{
						// A null row value counts as different, and this check also avoids reading
						// the null column.
						if ((dataRow.IsNumberNull() || (this.m_Number.Equals(dataRow.Number) == false)))
						{
							dataRow.Number = this.m_Number;
						}
					}
					else if ((dataRow.IsNumberNull() == false))
					{
						if (SetNull)
						{
							dataRow.SetNumberNull();
						}
					}
					if ((this.m_Editable_Is_Null == false))
					{
						if ((dataRow.IsEditableNull() || (this.m_Editable.Equals(dataRow.Editable) == false)))
						{
							dataRow.Editable = this.m_Editable;
						}
					}
					else if ((dataRow.IsEditableNull() == false))
					{
						if (SetNull)
						{
							dataRow.SetEditableNull();
						}
					}
					if ((this.m_Description_Is_Null == false))
					{
						if ((dataRow.IsDescriptionNull() || (this.m_Description.Equals(dataRow.Description) == false)))
						{
							dataRow.Description = this.m_Description;
						}
					}
					else if ((dataRow.IsDescriptionNull() == false))
					{
						if (SetNull)
						{
							dataRow.SetDescriptionNull();
						}
					}
					if ((this.m_EditableEntryID_Is_Null == false))
					{
						if ((dataRow.IsEditableEntryIDNull() || (this.m_EditableEntryID.Equals(dataRow.EditableEntryID) == false)))
						{
							dataRow.EditableEntryID = this.m_EditableEntryID;
						}
					}
					else if ((dataRow.IsEditableEntryIDNull() == false))
					{
						if (SetNull)
						{
							dataRow.SetEditableEntryIDNull();
						}
					}
					if ((this.m_UserStatus_Is_Null == false))
					{
						if ((dataRow.IsUserStatusNull() || (this.m_UserStatus.Equals(dataRow.UserStatus) == false)))
						{
							dataRow.UserStatus = this.m_UserStatus;
						}
					}
					else if ((dataRow.IsUserStatusNull() == false))
					{
						if (SetNull)
						{
							dataRow.SetUserStatusNull();
						}
					}
				}
				catch (System.Exception takeAction)
				{
					// RejectChanges rolls the whole row back to its last accepted values, undoing
					// every edit since then and not only those of this call, before the exception
					// is rethrown.
					if ((dataRow != null))
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			
			public virtual DataSetPhoneClient.PBXPhoneBookRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}
			
			/// <summary>
			/// Looks up the registered row by m_DataRowId. A detached row is no longer in a table,
			/// so the entry is reported as stale with SDBConcurrencyException.
			/// </summary>
			public virtual DataSetPhoneClient.PBXPhoneBookRow GetBoundDataRow(bool applyChanges)
			{
				DataSetPhoneClient.PBXPhoneBookRow dataRow = ((DataSetPhoneClient.PBXPhoneBookRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
				if ((dataRow.RowState == System.Data.DataRowState.Detached))
				{
					throw new SDBConcurrencyException("TPBXPhoneBookEntry is no longer valid.", false);
				}
				// A row already marked Deleted is returned as is, because reading its current
				// values would throw DeletedRowInaccessibleException.
				if (((applyChanges == true) 
							&& (dataRow.RowState != System.Data.DataRowState.Deleted)))
				{
					this.ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			
			/// <summary>
			/// Any failure while resolving the row, its table or its data set is reported as
			/// SDBConcurrencyException, and the original exception is dropped.
			/// </summary>
			public virtual DataSetPhoneClient GetBoundDataSet()
			{
				try
				{
					return ((DataSetPhoneClient)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
				}
				catch (System.Exception fail)
				{
					throw new SDBConcurrencyException("TPBXPhoneBookEntry is no longer valid.", false);
				}
			}
			
			/// <summary>
			/// The row belongs to a fresh DataSetPhoneClient and is never added to its table, so it
			/// stays detached and separate from any bound data.
			/// </summary>
			public virtual DataSetPhoneClient.PBXPhoneBookRow GetUnboundDataRow()
			{
				DataSetPhoneClient ds = new DataSetPhoneClient();
				return this.CreateDataRow(ds.PBXPhoneBook);
			}
			
			/// <summary>
			/// m_DataRowId is not updated here, so the entry stays unbound after its row has been
			/// added.
			/// </summary>
			public virtual DataSetPhoneClient.PBXPhoneBookRow AddToDataSet(ref DataSetPhoneClient dataSet)
			{
				DataSetPhoneClient.PBXPhoneBookRow dataRow = this.CreateDataRow(dataSet.PBXPhoneBook);
				dataSet.PBXPhoneBook.AddPBXPhoneBookRow(dataRow);
				return dataRow;
			}
			
			/// <summary>
			/// Applies pending field changes to the bound row and then marks it deleted; it throws
			/// if the row is detached.
			/// </summary>
			public virtual void Delete()
			{
				this.GetBoundDataRow().Delete();
			}
			
			/// <summary>
			/// Has no body, so the enum's SetForeignKey has no effect on these entries.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
