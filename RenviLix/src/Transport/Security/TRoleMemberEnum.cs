/*
 * Carries RoleMembers rows of the Security DataSet across serialization as TRoleMemberEntry
 * objects and writes them back. Construction reads each row into an entry, optionally binding it
 * to its source row through a Guid from DataRowStore. The entries are then copied from the
 * inherited objectList into the serialized array. Before UpdateDataSet, SetForeignKey can stamp a
 * parent RoleID onto every entry. UpdateDataSet then adds unbound entries as new rows, applies
 * changed fields to bound rows, and deletes bound rows from the deleted array. Nullable columns
 * travel as a value plus an _Is_Null flag, and byte columns are compared by content.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;

namespace RenviLix.Transport.Security
{
	[DataContractAttribute]
	public class TRoleMemberEnum: TEnum
	{
		#region public properties
		[DataMemberAttribute]
		public TRoleMemberEntry[] RoleMemberEntries;
		[DataMemberAttribute]
		public TRoleMemberEntry[] RoleMemberDeletedEntries; //holds deleting data rows
		#endregion
		
		#region constructors
		public TRoleMemberEnum()
		{
		}
		public TRoleMemberEnum(DataSetSecurity dataSet)
			: this(dataSet, true)
		{
		}
		/// <summary>
		/// Rows are read in table order. With forUpdate false the entries stay unbound, so
		/// UpdateDataSet would later insert them as new rows instead of updating the originals.
		/// </summary>
		public TRoleMemberEnum(DataSetSecurity dataSet, bool forUpdate)
		{
			int i;

			for (i = 0;i < dataSet.RoleMembers.Rows.Count;i++)
			{
				this.objectList.Add(new TRoleMemberEntry((DataSetSecurity.RoleMembersRow) dataSet.RoleMembers.Rows[i], forUpdate));
			}

			this.RoleMemberEntries = new TRoleMemberEntry[this.objectList.Count];

			for (i = 0;i < this.objectList.Count;i++)
			{
				this.RoleMemberEntries[i] = ((TRoleMemberEntry) (this.objectList[i]));
			}

			// Starts empty; UpdateDataSet removes only entries that a caller moves in here.
			this.RoleMemberDeletedEntries = new TRoleMemberEntry[0];
		}
		/// <summary>
		/// Binds every row; each element must be a RoleMembersRow or the cast throws
		/// InvalidCastException.
		/// </summary>
		public TRoleMemberEnum(DataRow[] rows)
		{
			int i;

			for (i = 0;i < rows.Length;i++)
			{
				this.objectList.Add(new TRoleMemberEntry((DataSetSecurity.RoleMembersRow) rows[i]));
			}

			this.RoleMemberEntries = new TRoleMemberEntry[this.objectList.Count];

			for (i = 0;i < this.objectList.Count;i++)
			{
				this.RoleMemberEntries[i] = ((TRoleMemberEntry) (this.objectList[i]));
			}

			this.RoleMemberDeletedEntries = new TRoleMemberEntry[0];
		}
		public TRoleMemberEnum(DataRow[] rows, bool forUpdate)
		{
			int i;

			for (i = 0;i < rows.Length;i++)
			{
				this.objectList.Add(new TRoleMemberEntry((DataSetSecurity.RoleMembersRow) rows[i], forUpdate));
			}

			this.RoleMemberEntries = new TRoleMemberEntry[this.objectList.Count];

			for (i = 0;i < this.objectList.Count;i++)
			{
				this.RoleMemberEntries[i] = ((TRoleMemberEntry) (this.objectList[i]));
			}

			this.RoleMemberDeletedEntries = new TRoleMemberEntry[0];
		}
		#endregion

		#region public functions
		/// <summary>
		/// Updates a DataSet with any record changes.  Adds new objects to the
		/// DataSet.
		/// </summary>
		/// <param name="ds">The data set.</param>
		public virtual void UpdateDataSet(ref DataSetSecurity ds)
		{
			int i;

			// Unbound entries are inserted into ds. Bound ones write into their stored row, which
			// may sit in a different DataSet than ds.
			for (i = 0;i < this.RoleMemberEntries.Length;i++)
			{
				if (this.RoleMemberEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.RoleMemberEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.RoleMemberEntries[i].GetBoundDataRow(); // This applies any changes, does not really get the row.
				}
			}

			// Runs after all inserts and updates; deleted entries without a Guid are skipped
			// because they never had a row.
			for (i = 0;i < this.RoleMemberDeletedEntries.Length;i++)
			{
				if (!this.RoleMemberDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.RoleMemberDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Deletes all data rows.
		/// </summary>
		public virtual void Delete()
		{
			int i;

			// No Guid check here: every entry in both arrays, including unbound ones, goes through
			// DataRowStore.
			for (i = 0;i < this.RoleMemberEntries.Length;i++)
			{
				this.RoleMemberEntries[i].Delete();
			}

			for (i = 0;i < this.RoleMemberDeletedEntries.Length;i++)
			{
				this.RoleMemberDeletedEntries[i].Delete();
			}
		}
		
		/// <summary>
		/// Only the entries' fields change. Call this before UpdateDataSet so that inserted rows
		/// and updated rows both receive the given RoleID.
		/// </summary>
		public virtual void SetForeignKey(System.Int32 valueRoleID)
		{
			for (int i = 0;i < this.RoleMemberEntries.Length;i++)
			{
				this.RoleMemberEntries[i].SetForeignKey(valueRoleID);
			}
		}
		#endregion

		#region TRoleMemberEntry
		[DataContractAttribute]
		public class TRoleMemberEntry
		{
			/// <summary>
			/// DataRowStore key; Guid.Empty means the entry is unbound.
			/// </summary>
			[DataMemberAttribute]
			public Guid m_DataRowId;

			[DataMemberAttribute]
			public System.Int32 m_EntryId; // Key
			[DataMemberAttribute]
			public bool m_EntryId_Is_Null;

			/// <summary>
			/// Copied from the row, possibly replaced by SetForeignKey, and written back without
			/// any null check.
			/// </summary>
			[DataMemberAttribute]
			public System.Int32 m_RoleID; // FK, Required
			[DataMemberAttribute]
			public bool m_RoleID_Is_Null;

			[DataMemberAttribute]
			public System.Int16 m_Type; // Required
			[DataMemberAttribute]
			public bool m_Type_Is_Null;

			[DataMemberAttribute]
			public System.String m_MemberString; // Null
			[DataMemberAttribute]
			public bool m_MemberString_Is_Null;

			[DataMemberAttribute]
			public System.Byte[] m_MemberBytes; // Null
			[DataMemberAttribute]
			public bool m_MemberBytes_Is_Null;

			[DataMemberAttribute]
			public System.Int32 m_MemberID; // Null
			[DataMemberAttribute]
			public bool m_MemberID_Is_Null;

			public TRoleMemberEntry()
			{
			}
			public TRoleMemberEntry(DataSetSecurity.RoleMembersRow dataRow)
			{
				this.Init(dataRow, true);
			}
			public TRoleMemberEntry(DataSetSecurity.RoleMembersRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			public virtual void Init(DataSetSecurity.RoleMembersRow dataRow)
			{
				this.Init(dataRow, true);
			}
			/// <summary>
			/// Binding stores the row and keeps its Guid, which later lets the entry update or
			/// delete that exact row.
			/// </summary>
			public virtual void Init(DataSetSecurity.RoleMembersRow dataRow, bool forUpdate)
			{
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;

                this.m_EntryId = dataRow.EntryId;

                this.m_RoleID = dataRow.RoleID;

                this.m_Type = dataRow.Type;

				// Each nullable column sets its flag first; when the column is DBNull, the value
				// field keeps its default of null or 0.
				this.m_MemberString_Is_Null = dataRow.IsMemberStringNull();
				if (!dataRow.IsMemberStringNull())
				{
					this.m_MemberString = dataRow.MemberString;
                }

				this.m_MemberBytes_Is_Null = dataRow.IsMemberBytesNull();
				if (!dataRow.IsMemberBytesNull())
				{
					this.m_MemberBytes = dataRow.MemberBytes;
                }

				this.m_MemberID_Is_Null = dataRow.IsMemberIDNull();
				if (!dataRow.IsMemberIDNull())
				{
					this.m_MemberID = dataRow.MemberID;
                }
			}
			public virtual DataSetSecurity.RoleMembersRow CreateDataRow(DataSetSecurity.RoleMembersDataTable dataTable)
			{
				DataSetSecurity.RoleMembersRow dataRow = dataTable.NewRoleMembersRow();

				// EntryId is not written, so the new row keeps whatever value the table gives a
				// new row.
				dataRow.RoleID = this.m_RoleID;

				dataRow.Type = this.m_Type;

				if (this.m_MemberString_Is_Null)
				{
					dataRow.SetMemberStringNull();
				}
				else
				{
					dataRow.MemberString = this.m_MemberString;
				}

				if (this.m_MemberBytes_Is_Null)
				{
					dataRow.SetMemberBytesNull();
				}
				else
				{
					dataRow.MemberBytes = this.m_MemberBytes;
				}

				if (this.m_MemberID_Is_Null)
				{
					dataRow.SetMemberIDNull();
				}
				else
				{
					dataRow.MemberID = this.m_MemberID;
				}

				return dataRow;
			}
			internal virtual void ExecuteChanges(ref DataSetSecurity.RoleMembersRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// RoleID and Type are compared and written directly. The three nullable columns follow
			/// the flag, and with SetNull false a null entry never clears a non-null row value.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetSecurity.RoleMembersRow dataRow, bool SetNull)
			{
				DataSetSecurity ds = (DataSetSecurity) dataRow.Table.DataSet;

				try
				{
					if (!this.m_RoleID.Equals(dataRow.RoleID))
					 {
						dataRow.RoleID = this.m_RoleID;
					}

					if (!this.m_Type.Equals(dataRow.Type))
					 {
						dataRow.Type = this.m_Type;
					}

					if (!this.m_MemberString_Is_Null)
					{
						// String Equals compares ordinally, so for example "abc" against "ABC"
						// counts as a change and the value is rewritten.
						if (dataRow.IsMemberStringNull() || !(this.m_MemberString.Equals(dataRow.MemberString)))
						{
							dataRow.MemberString = this.m_MemberString;
						}
					}
					else if (!dataRow.IsMemberStringNull())
					{
						if (SetNull)
							dataRow.SetMemberStringNull();
					}

					if (!this.m_MemberBytes_Is_Null)
					{
						// Arrays are compared by content, not by reference, so an entry holding
						// {1,2} leaves a row holding a different array {1,2} untouched.
						if (dataRow.IsMemberBytesNull() || !BytesEqual(this.m_MemberBytes, dataRow.MemberBytes))
						{
							dataRow.MemberBytes = this.m_MemberBytes;
						}
					}
					else if (!dataRow.IsMemberBytesNull())
					{
						if (SetNull)
							dataRow.SetMemberBytesNull();
					}

					if (!this.m_MemberID_Is_Null)
					{
						if (dataRow.IsMemberIDNull() || !(this.m_MemberID.Equals(dataRow.MemberID)))
						{
							dataRow.MemberID = this.m_MemberID;
						}
					}
					else if (!dataRow.IsMemberIDNull())
					{
						if (SetNull)
							dataRow.SetMemberIDNull();
					}
				}
				catch(Exception)
				{
					// Undoes the row's pending edits so a partly applied entry is rolled back,
					// then rethrows with the original stack trace.
					if (dataRow != null) dataRow.RejectChanges();

					throw;
				}
			}
			public virtual DataSetSecurity.RoleMembersRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}
			public virtual DataSetSecurity.RoleMembersRow GetBoundDataRow(bool applyChanges)
			{
				DataSetSecurity.RoleMembersRow dataRow;

				dataRow = (DataSetSecurity.RoleMembersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

				// A Detached row is no longer in its table, so the entry has nothing left to apply
				// to.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRoleMemberEntry is no longer valid.", false);
				}

				// ADO.NET refuses column access on a Deleted row, so such a row is returned
				// without writing any fields.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}
			public virtual DataSetSecurity GetBoundDataSet()
			{
				try
				{
					// Any failure here, including a Guid the store does not know, is reported as
					// the concurrency exception.
					return (DataSetSecurity) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRoleMemberEntry is no longer valid.", false);
				}
			}
			public virtual DataSetSecurity.RoleMembersRow GetUnboundDataRow()
			{
				// The new row is never added to the throwaway DataSet, so it remains Detached.
				DataSetSecurity ds = new DataSetSecurity();

				return this.CreateDataRow(ds.RoleMembers);
			}
			public virtual DataSetSecurity.RoleMembersRow AddToDataSet(ref DataSetSecurity dataSet)
			{
				DataSetSecurity.RoleMembersRow dataRow = this.CreateDataRow(dataSet.RoleMembers);

				dataSet.RoleMembers.AddRoleMembersRow(dataRow);

				return dataRow;
			}
			public virtual void Delete()
			{
				// Pending fields are written before ADO.NET marks the row Deleted, or removes it
				// if it was still Added.
				this.GetBoundDataRow().Delete();	
			}
			/// <summary>
			/// The bound row sees the new RoleID only at the next ExecuteChanges or CreateDataRow.
			/// </summary>
			public virtual void SetForeignKey(System.Int32 valueRoleID)
			{
				this.m_RoleID = valueRoleID;
			}
			/// <summary>
			/// Two nulls count as equal and one null as unequal. For example, {1,2} against {1,3}
			/// has matching length 2 but differs at index 1, so the result is false, while {}
			/// against {} gives true.
			/// </summary>
			private static bool BytesEqual(System.Byte[] a, System.Byte[] b)
			{
				if (a == null || b == null) return a == b;
				if (a.Length != b.Length) return false;
				for (int i = 0; i < a.Length; i++)
				{
					if (a[i] != b[i]) return false;
				}
				return true;
			}

		}
		#endregion
	}
}
