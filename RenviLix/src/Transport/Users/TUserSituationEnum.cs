/*
 * Copies the UserSituations table of a DataSetUser into serializable entries and writes their
 * changes back. Each TUserSituationEntry copies one row and, when built for update, registers that
 * row in DataRowStore under a Guid. TUserSituationEnum collects the entries, and its UpdateDataSet
 * uses each Guid to append a new row, update the registered row, or delete it. A bound entry is
 * only valid while its registered row stays attached to a table.
 */
namespace RenviLix.Transport.Users
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using LanvaNex.Datamanager;
	using SWConfigDataSharedLib;
	using SWConfigDataSharedLib.Exceptions;
	
	
	/// <summary>
	/// The constructors fill the inherited objectList first and then copy it into
	/// UserSituationsEntries, keeping row order.
	/// </summary>
	[DataContractAttribute()]
	public class TUserSituationEnum : TEnum
	{
		
		[DataMemberAttribute()]
		public TUserSituationEntry[] UserSituationsEntries;
		
		/// <summary>
		/// Always starts empty; only entries assigned here from outside are deleted by
		/// UpdateDataSet.
		/// </summary>
		[DataMemberAttribute()]
		public TUserSituationEntry[] UserSituationsDeletedEntries;
		
		public TUserSituationEnum() : 
				base()
		{
		}
		
		public TUserSituationEnum(DataSetUser dataSet) : 
				this(dataSet, true)
		{
		}
		
		/// <summary>
		/// With forUpdate false every entry keeps Guid.Empty, so writing back later adds copies of
		/// the rows instead of updating them.
		/// </summary>
		public TUserSituationEnum(DataSetUser dataSet, bool forUpdate) : 
				base()
		{
			int i = 0;
			for (i = 0; (i < dataSet.UserSituations.Rows.Count); i = (i + 1))
			{
				this.objectList.Add(new TUserSituationEntry(((DataSetUser.UserSituationsRow)(dataSet.UserSituations.Rows[i])), forUpdate));
			}
			this.UserSituationsEntries = new TUserSituationEntry[this.objectList.Count];
			for (i = 0; (i < this.objectList.Count); i = (i + 1))
			{
				this.UserSituationsEntries[i] = ((TUserSituationEntry)(this.objectList[i]));
			}
			this.UserSituationsDeletedEntries = new TUserSituationEntry[0];
		}
		
		/// <summary>
		/// Each row must be a UserSituationsRow or the cast throws; every row is registered for
		/// update.
		/// </summary>
		public TUserSituationEnum(DataRow[] rows) : 
				base()
		{
			int i = 0;
			for (i = 0; (i < rows.Length); i = (i + 1))
			{
				this.objectList.Add(new TUserSituationEntry(((DataSetUser.UserSituationsRow)(rows[i]))));
			}
			this.UserSituationsEntries = new TUserSituationEntry[this.objectList.Count];
			for (i = 0; (i < this.objectList.Count); i = (i + 1))
			{
				this.UserSituationsEntries[i] = ((TUserSituationEntry)(this.objectList[i]));
			}
			this.UserSituationsDeletedEntries = new TUserSituationEntry[0];
		}
		
		public TUserSituationEnum(DataRow[] rows, bool forUpdate) : 
				base()
		{
			int i = 0;
			for (i = 0; (i < rows.Length); i = (i + 1))
			{
				this.objectList.Add(new TUserSituationEntry(((DataSetUser.UserSituationsRow)(rows[i])), forUpdate));
			}
			this.UserSituationsEntries = new TUserSituationEntry[this.objectList.Count];
			for (i = 0; (i < this.objectList.Count); i = (i + 1))
			{
				this.UserSituationsEntries[i] = ((TUserSituationEntry)(this.objectList[i]));
			}
			this.UserSituationsDeletedEntries = new TUserSituationEntry[0];
		}
		
		/// <summary>
		/// New and changed entries are handled before deletions.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds)
		{
			int i = 0;
			// --------- Process created and updated entries.
			for (i = 0; (i < this.UserSituationsEntries.Length); i = (i + 1))
			{
				// Unbound entries get a new row built from their fields and appended to ds.
				if (this.UserSituationsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					this.UserSituationsEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The result is discarded; the call pushes the entry's changed fields into its
					// registered row, which may belong to a data set other than ds.
					this.UserSituationsEntries[i].GetBoundDataRow();
				}
			}
			// --------- Process deleted entries.
			for (i = 0; (i < this.UserSituationsDeletedEntries.Length); i = (i + 1))
			{
				// Unbound deleted entries never had a row, so they are skipped.
				if (!this.UserSituationsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					this.UserSituationsDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Deletes the bound rows of both lists; through GetBoundDataRow, each row first receives
		/// the entry's pending changes.
		/// </summary>
		public virtual void Delete()
		{
			int i = 0;
			for (i = 0; (i < this.UserSituationsEntries.Length); i = (i + 1))
			{
				this.UserSituationsEntries[i].Delete();
			}
			for (i = 0; (i < this.UserSituationsDeletedEntries.Length); i = (i + 1))
			{
				this.UserSituationsDeletedEntries[i].Delete();
			}
		}
		
		/// <summary>
		/// Visits current entries only; each entry's SetForeignKey has no body.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; (i < this.UserSituationsEntries.Length); i = (i + 1))
			{
				this.UserSituationsEntries[i].SetForeignKey();
			}
		}
		
		/// <summary>
		/// Plain copy of one situation row. The Description field is paired with an _Is_Null flag
		/// because the column may hold a database null.
		/// </summary>
		[DataContractAttribute()]
		public class TUserSituationEntry
		{
			
			/// <summary>
			/// DataRowStore key of the source row; Guid.Empty means there is no bound row.
			/// </summary>
			[DataMemberAttribute()]
			public Guid m_DataRowId;
			
			[DataMemberAttribute()]
			public int m_SituationId;
			
			[DataMemberAttribute()]
			public bool m_SituationId_Is_Null;
			
			[DataMemberAttribute()]
			public int m_UserId;
			
			[DataMemberAttribute()]
			public bool m_UserId_Is_Null;
			
			[DataMemberAttribute()]
			public string m_Name;
			
			[DataMemberAttribute()]
			public bool m_Name_Is_Null;
			
			[DataMemberAttribute()]
			public string m_Description;
			
			[DataMemberAttribute()]
			public bool m_Description_Is_Null;
			
			public TUserSituationEntry()
			{
			}
			
			public TUserSituationEntry(DataSetUser.UserSituationsRow dataRow)
			{
				this.Init(dataRow, true);
			}
			
			public TUserSituationEntry(DataSetUser.UserSituationsRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetUser.UserSituationsRow dataRow)
			{
				this.Init(dataRow, true);
			}
			
			/// <summary>
			/// Registration with forUpdate true is what later lets GetBoundDataRow find the same
			/// row again.
			/// </summary>
			public virtual void Init(DataSetUser.UserSituationsRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					this.m_DataRowId = System.Guid.Empty;
				}
				this.m_SituationId = dataRow.SituationId;
				this.m_UserId = dataRow.UserId;
				this.m_Name = dataRow.Name;
				// Description is read only when it is not null, since reading a null typed column
				// throws; otherwise the field keeps its earlier value.
				this.m_Description_Is_Null = dataRow.IsDescriptionNull();
				if ((!dataRow.IsDescriptionNull()))
				{
					this.m_Description = dataRow.Description;
				}
			}
			
			/// <summary>
			/// Returns a detached row that is not yet part of dataTable; AddToDataSet or the caller
			/// must add it.
			/// </summary>
			public virtual DataSetUser.UserSituationsRow CreateDataRow(DataSetUser.UserSituationsDataTable dataTable)
			{
				DataSetUser.UserSituationsRow dataRow = dataTable.NewUserSituationsRow();
				dataRow.UserId = this.m_UserId;
				dataRow.Name = this.m_Name;
				if (this.m_Description_Is_Null)
				{
					dataRow.SetDescriptionNull();
				}
				else
				{
					dataRow.Description = this.m_Description;
				}
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetUser.UserSituationsRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}
			
			/// <summary>
			/// Writes only the columns that differ, so matching columns do not mark the row
			/// modified. A null Description in the entry clears the row's value only when SetNull
			/// is true.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.UserSituationsRow dataRow, bool SetNull)
			{
				DataSetUser ds = ((DataSetUser)(dataRow.Table.DataSet));
				try
				{
					if ((!this.m_UserId.Equals(dataRow.UserId)))
					{
						dataRow.UserId = this.m_UserId;
					}
					if ((!this.m_Name.Equals(dataRow.Name)))
					{
						dataRow.Name = this.m_Name;
					}
					if ((this.m_Description_Is_Null == false))
					{
						// A null row value counts as different and also must not be read.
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
				}
				catch (System.Exception takeAction)
				{
					// Rolls the row back to its last accepted state, losing all of its unaccepted
					// edits, then rethrows.
					if ((dataRow != null))
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			
			public virtual DataSetUser.UserSituationsRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}
			
			/// <summary>
			/// A detached row means the entry is stale, which is reported as
			/// SDBConcurrencyException.
			/// </summary>
			public virtual DataSetUser.UserSituationsRow GetBoundDataRow(bool applyChanges)
			{
				DataSetUser.UserSituationsRow dataRow = ((DataSetUser.UserSituationsRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
				if ((dataRow.RowState == System.Data.DataRowState.Detached))
				{
					throw new SDBConcurrencyException("TUserSituationEntry is no longer valid.", false);
				}
				// Deleted rows are returned without applying changes, since their current values
				// cannot be read.
				if (((applyChanges == true) 
							&& (dataRow.RowState != System.Data.DataRowState.Deleted)))
				{
					this.ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			
			/// <summary>
			/// Wraps any lookup failure as SDBConcurrencyException.
			/// </summary>
			public virtual DataSetUser GetBoundDataSet()
			{
				try
				{
					return ((DataSetUser)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
				}
				catch (System.Exception fail)
				{
					throw new SDBConcurrencyException("TUserSituationEntry is no longer valid.", false);
				}
			}
			
			/// <summary>
			/// The row comes from a new, unrelated DataSetUser and remains detached.
			/// </summary>
			public virtual DataSetUser.UserSituationsRow GetUnboundDataRow()
			{
				DataSetUser ds = new DataSetUser();
				return this.CreateDataRow(ds.UserSituations);
			}
			
			/// <summary>
			/// The entry keeps its old m_DataRowId; the new row is not registered in DataRowStore.
			/// </summary>
			public virtual DataSetUser.UserSituationsRow AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.UserSituationsRow dataRow = this.CreateDataRow(dataSet.UserSituations);
				dataSet.UserSituations.AddUserSituationsRow(dataRow);
				return dataRow;
			}
			
			/// <summary>
			/// Pending changes are applied to the bound row before it is marked deleted.
			/// </summary>
			public virtual void Delete()
			{
				this.GetBoundDataRow().Delete();
			}
			
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
