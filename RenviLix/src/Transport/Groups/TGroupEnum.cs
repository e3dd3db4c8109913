/*
 * Turns rows of the Groups table, with each group's membership, internal-number and
 * substituted-number rows, into serializable entries that can be sent and later written back. With
 * forUpdate true, each source row is registered in DataRowStore and its entry keeps the returned
 * Guid; otherwise the Guid stays empty. UpdateDataSet later walks the entries. An empty Guid makes
 * the entry a new row, and a stored Guid makes the differing columns be written to the registered
 * row. Each entry carries its three child collections through the same DataSetGroups.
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
	public class TGroupEnum: TEnum
	{
		[DataMember]
		public TGroupEntry[] GroupsEntries;
		/// <summary>
		/// Entries whose rows UpdateDataSet removes; every constructor here sets it to an empty
		/// array, so items arrive only by assignment or deserialization.
		/// </summary>
		[DataMember]
		public TGroupEntry[] GroupsDeletedEntries;
		public TGroupEnum(): base()
		{
		}
		public TGroupEnum(DataSetGroups dataSet): this(dataSet, true)
		{
		}
		public TGroupEnum(DataSetGroups dataSet, bool forUpdate): base()
		{
			int tempRow;
			// Entries are gathered in the inherited objectList first and then copied, in the same
			// order, into GroupsEntries, the DataMember that carries them.
			for (tempRow=0; tempRow<dataSet.Groups.Rows.Count; tempRow++)
			{
			objectList.Add(new TGroupEntry((DataSetGroups.GroupsRow)dataSet.Groups.Rows[tempRow], forUpdate));
			}
			GroupsEntries = new TGroupEntry[objectList.Count];
			for (tempRow=0; tempRow<objectList.Count; tempRow++)
			{
			GroupsEntries[tempRow] = (TGroupEntry)objectList[tempRow];
			}
			GroupsDeletedEntries = new TGroupEntry[0];
		}
		/// <summary>
		/// Behaves as the (rows, forUpdate) constructor with forUpdate true; each DataRow must be a
		/// GroupsRow or the cast throws InvalidCastException.
		/// </summary>
		public TGroupEnum(DataRow[] rows): base()
		{
			int tempRow;
			for (tempRow=0; tempRow<rows.Length; tempRow++)
			{
			objectList.Add(new TGroupEntry((DataSetGroups.GroupsRow)rows[tempRow]));
			}
			GroupsEntries = new TGroupEntry[objectList.Count];
			for (tempRow=0; tempRow<objectList.Count; tempRow++)
			{
			GroupsEntries[tempRow] = (TGroupEntry)objectList[tempRow];
			}
			GroupsDeletedEntries = new TGroupEntry[0];
		}
		public TGroupEnum(DataRow[] rows, bool forUpdate): base()
		{
			int tempRow;
			for (tempRow=0; tempRow<rows.Length; tempRow++)
			{
			objectList.Add(new TGroupEntry((DataSetGroups.GroupsRow)rows[tempRow], forUpdate));
			}
			GroupsEntries = new TGroupEntry[objectList.Count];
			for (tempRow=0; tempRow<objectList.Count; tempRow++)
			{
			GroupsEntries[tempRow] = (TGroupEntry)objectList[tempRow];
			}
			GroupsDeletedEntries = new TGroupEntry[0];
		}
		/// <summary>
		/// Example: entries A and B come from a forUpdate constructor and C was built on the client
		/// with an empty Guid; A and B get their changed columns written through GetBoundDataRow,
		/// and C is appended to ds with its children. Deleted entries with an empty Guid are
		/// skipped because they never had a stored row.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetGroups ds)
		{
			int tempRow;
			for (tempRow=0; tempRow<GroupsEntries.Length; tempRow++)
			{
			if (GroupsEntries[tempRow].m_DataRowId.Equals(Guid.Empty))
			{
			GroupsEntries[tempRow].AddToDataSet(ref ds);
			}
			else
			{
			// The returned row is ignored; the call runs ExecuteChanges on the stored row and
			// throws SDBConcurrencyException if that row is detached.
			GroupsEntries[tempRow].GetBoundDataRow();
			}
			}
			for (tempRow=0; tempRow<GroupsDeletedEntries.Length; tempRow++)
			{
			if (!GroupsDeletedEntries[tempRow].m_DataRowId.Equals(Guid.Empty))
			{
			GroupsDeletedEntries[tempRow].Delete();
			}
			}
		}
		/// <summary>
		/// Every entry in both arrays must carry a registered Guid, since each is looked up in
		/// DataRowStore without a Guid.Empty check.
		/// </summary>
		public virtual void Delete()
		{
			int tempRow;
			for (tempRow=0; tempRow<GroupsEntries.Length; tempRow++)
			{
			GroupsEntries[tempRow].Delete();
			}
			for (tempRow=0; tempRow<GroupsDeletedEntries.Length; tempRow++)
			{
			GroupsDeletedEntries[tempRow].Delete();
			}
		}
		/// <summary>
		/// The entries' SetForeignKey has an empty body, so this call leaves every field as it is.
		/// </summary>
		public virtual void SetForeignKey()
		{
			int tempRow;
			for (tempRow=0; tempRow<GroupsEntries.Length; tempRow++)
			{
			GroupsEntries[tempRow].SetForeignKey();
			}
		}
		/// <summary>
		/// Holds one Groups row as plain fields; nullable columns get a paired _Is_Null flag, and
		/// m_DataRowId links the entry to its row in DataRowStore.
		/// </summary>
		[DataContract]
		public class TGroupEntry
		{
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public TMembershipEnum m_TMembershipEnum;
			[DataMember]
			public TInternalNumberEnum m_TInternalNumberEnum;
			[DataMember]
			public TSubstitutedNumberEnum m_TSubstitutedNumberEnum;
			[DataMember]
			public int m_GroupID;
			[DataMember]
			public bool m_GroupID_Is_Null;
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool m_Name_Is_Null;
			[DataMember]
			public string m_Comment;
			[DataMember]
			public bool m_Comment_Is_Null;
			[DataMember]
			public string m_InternalName;
			[DataMember]
			public bool m_InternalName_Is_Null;
			[DataMember]
			public bool m_IsEveryoneGroup;
			[DataMember]
			public bool m_IsEveryoneGroup_Is_Null;
			[DataMember]
			public int m_CallingType;
			[DataMember]
			public bool m_CallingType_Is_Null;
			[DataMember]
			public int m_CallingTimeout;
			[DataMember]
			public bool m_CallingTimeout_Is_Null;
			[DataMember]
			public int m_LastCalledPosition;
			[DataMember]
			public bool m_LastCalledPosition_Is_Null;
			[DataMember]
			public bool m_AllowMemCalls;
			[DataMember]
			public bool m_AllowMemCalls_Is_Null;
			public TGroupEntry(): base()
			{
			}
			public TGroupEntry(DataSetGroups.GroupsRow dataRow): base()
			{
				this.Init(dataRow, true);
			}
			public TGroupEntry(DataSetGroups.GroupsRow dataRow, bool forUpdate): base()
			{
				this.Init(dataRow, forUpdate);
			}
			public virtual void Init(DataSetGroups.GroupsRow dataRow)
			{
				this.Init(dataRow, true);
			}
			/// <summary>
			/// Comment, InternalName and IsEveryoneGroup are copied only when not null, with their
			/// null state recorded; the other columns are read directly and their _Is_Null flags
			/// stay false.
			/// </summary>
			public virtual void Init(DataSetGroups.GroupsRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = Guid.Empty;
				}
				m_GroupID = dataRow.GroupID;
				m_Name = dataRow.Name;
				m_Comment_Is_Null = dataRow.IsCommentNull();
				if (!dataRow.IsCommentNull())
				{
				m_Comment = dataRow.Comment;
				}
				m_InternalName_Is_Null = dataRow.IsInternalNameNull();
				if (!dataRow.IsInternalNameNull())
				{
				m_InternalName = dataRow.InternalName;
				}
				m_IsEveryoneGroup_Is_Null = dataRow.IsIsEveryoneGroupNull();
				if (!dataRow.IsIsEveryoneGroupNull())
				{
				m_IsEveryoneGroup = dataRow.IsEveryoneGroup;
				}
				m_CallingType = dataRow.CallingType;
				m_CallingTimeout = dataRow.CallingTimeout;
				m_LastCalledPosition = dataRow.LastCalledPosition;
				m_AllowMemCalls = dataRow.AllowMemCalls;
				// Children are built from this group's related rows with the same forUpdate, so a
				// registered group registers its children too.
				DataRow[] tempRows;
				tempRows = dataRow.GetMembershipRows();
				m_TMembershipEnum = new TMembershipEnum(tempRows, forUpdate);
				tempRows = dataRow.GetInternalNumbersRows();
				m_TInternalNumberEnum = new TInternalNumberEnum(tempRows, forUpdate);
				tempRows = dataRow.GetSubstitutedNumbersRows();
				m_TSubstitutedNumberEnum = new TSubstitutedNumberEnum(tempRows, forUpdate);
			}
			/// <summary>
			/// GroupID is not copied, so the new row keeps whatever value the table supplies, which
			/// AddToDataSet reads back after adding it.
			/// </summary>
			public virtual DataSetGroups.GroupsRow CreateDataRow(DataSetGroups.GroupsDataTable dataTable)
			{
				DataSetGroups.GroupsRow newDataRow;
				newDataRow = dataTable.NewGroupsRow();
				newDataRow.Name = this.m_Name;
				if (m_Comment_Is_Null)
				{
					newDataRow.SetCommentNull();
				}
				else
				{
				newDataRow.Comment = this.m_Comment;
				}
				if (m_InternalName_Is_Null)
				{
					newDataRow.SetInternalNameNull();
				}
				else
				{
				newDataRow.InternalName = this.m_InternalName;
				}
				if (m_IsEveryoneGroup_Is_Null)
				{
					newDataRow.SetIsEveryoneGroupNull();
				}
				else
				{
				newDataRow.IsEveryoneGroup = this.m_IsEveryoneGroup;
				}
				newDataRow.CallingType = this.m_CallingType;
				newDataRow.CallingTimeout = this.m_CallingTimeout;
				newDataRow.LastCalledPosition = this.m_LastCalledPosition;
				newDataRow.AllowMemCalls = this.m_AllowMemCalls;
				return newDataRow;
			}
			internal virtual void ExecuteChanges(ref DataSetGroups.GroupsRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Assigns only columns whose values differ. For the three nullable columns, a null
			/// entry value clears the column only when SetNull is true. After its own columns, the
			/// group pushes each child collection into the same DataSetGroups.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetGroups.GroupsRow dataRow, bool SetNull)
			{
				DataSetGroups ds;
				// Taken from the row because the children's UpdateDataSet needs the DataSetGroups
				// by reference.
				ds = (DataSetGroups)dataRow.Table.DataSet;
				try
				{
					// A null m_Name makes this Equals throw, which goes through the catch below.
					if (!(this.m_Name.Equals(dataRow.Name)))
					{
					dataRow.Name = this.m_Name;
					}
					if (!(m_Comment_Is_Null))
					{
						if ((dataRow.IsCommentNull() || !(this.m_Comment.Equals(dataRow.Comment))))
						{
						dataRow.Comment = this.m_Comment;
						}
					}
					else if ((!(dataRow.IsCommentNull())))
					{
						if (SetNull)
						{
						dataRow.SetCommentNull();
						}
					}
					if (!(m_InternalName_Is_Null))
					{
						if ((dataRow.IsInternalNameNull() || !(this.m_InternalName.Equals(dataRow.InternalName))))
						{
						dataRow.InternalName = this.m_InternalName;
						}
					}
					else if ((!(dataRow.IsInternalNameNull())))
					{
						if (SetNull)
						{
						dataRow.SetInternalNameNull();
						}
					}
					if (!(m_IsEveryoneGroup_Is_Null))
					{
						if ((dataRow.IsIsEveryoneGroupNull() || !(this.m_IsEveryoneGroup.Equals(dataRow.IsEveryoneGroup))))
						{
						dataRow.IsEveryoneGroup = this.m_IsEveryoneGroup;
						}
					}
					else if ((!(dataRow.IsIsEveryoneGroupNull())))
					{
						if (SetNull)
						{
						dataRow.SetIsEveryoneGroupNull();
						}
					}
					if (!(this.m_CallingType.Equals(dataRow.CallingType)))
					{
					dataRow.CallingType = this.m_CallingType;
					}
					if (!(this.m_CallingTimeout.Equals(dataRow.CallingTimeout)))
					{
					dataRow.CallingTimeout = this.m_CallingTimeout;
					}
					if (!(this.m_LastCalledPosition.Equals(dataRow.LastCalledPosition)))
					{
					dataRow.LastCalledPosition = this.m_LastCalledPosition;
					}
					if (!(this.m_AllowMemCalls.Equals(dataRow.AllowMemCalls)))
					{
					dataRow.AllowMemCalls = this.m_AllowMemCalls;
					}
					if (m_TMembershipEnum != null)
					{
						m_TMembershipEnum.UpdateDataSet(ref ds);
					}
					if (m_TInternalNumberEnum != null)
					{
						m_TInternalNumberEnum.UpdateDataSet(ref ds);
					}
					if (m_TSubstitutedNumberEnum != null)
					{
						m_TSubstitutedNumberEnum.UpdateDataSet(ref ds);
					}
				}
				catch (Exception)
				{
					// RejectChanges restores the row to its values as of the last AcceptChanges,
					// so earlier edits are undone too; child rows already changed are not rolled
					// back here.
					if ((dataRow != null))
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			public virtual DataSetGroups.GroupsRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}
			/// <summary>
			/// A detached row has left its table since registration and raises
			/// SDBConcurrencyException; a deleted row is returned without applying changes, since
			/// its values can no longer be set.
			/// </summary>
			public virtual DataSetGroups.GroupsRow GetBoundDataRow(bool applyChanges)
			{
				DataSetGroups.GroupsRow dataRow;
				dataRow = (DataSetGroups.GroupsRow)DataRowStore.Instance[m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TGroupEntry is no longer valid.", false);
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
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TGroupEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// The row is created from a fresh, empty DataSetGroups and never added, so it stays
			/// detached and only holds the entry's values.
			/// </summary>
			public virtual DataSetGroups.GroupsRow GetUnboundDataRow()
			{
				DataSetGroups ds;
				ds = new DataSetGroups();
				return CreateDataRow(ds.Groups);
			}
			/// <summary>
			/// The parent is added first so the table has given it a GroupID before the children
			/// need one. Example: if the new row gets GroupID 7, every child entry is set to 7.
			/// Children with an empty Guid then become rows with GroupID 7, and registered children
			/// have 7 written to their stored rows.
			/// </summary>
			public virtual DataSetGroups.GroupsRow AddToDataSet(ref DataSetGroups dataSet)
			{
				DataSetGroups.GroupsRow newDataRow;
				newDataRow = CreateDataRow(dataSet.Groups);
				dataSet.Groups.AddGroupsRow(newDataRow);
				this.m_GroupID = newDataRow.GroupID;
				if (m_TMembershipEnum != null)
				{
					m_TMembershipEnum.SetForeignKey(newDataRow.GroupID);
					m_TMembershipEnum.UpdateDataSet(ref dataSet);
				}
				this.m_GroupID = newDataRow.GroupID;
				if (m_TInternalNumberEnum != null)
				{
					m_TInternalNumberEnum.SetForeignKey(newDataRow.GroupID);
					m_TInternalNumberEnum.UpdateDataSet(ref dataSet);
				}
				this.m_GroupID = newDataRow.GroupID;
				if (m_TSubstitutedNumberEnum != null)
				{
					m_TSubstitutedNumberEnum.SetForeignKey(newDataRow.GroupID);
					m_TSubstitutedNumberEnum.UpdateDataSet(ref dataSet);
				}
				return newDataRow;
			}
			/// <summary>
			/// Children are removed before the group row so their rows are deleted while the parent
			/// still exists. Pending changes are not applied, so children the client added or
			/// removed are not written first.
			/// </summary>
			public virtual void Delete()
			{
				DataSetGroups.GroupsRow dataRow;
				// Passing false still throws SDBConcurrencyException on a detached row but skips
				// ExecuteChanges.
				dataRow = GetBoundDataRow(false);
				if (m_TMembershipEnum != null)
				{
					m_TMembershipEnum.Delete();
				}
				if (m_TInternalNumberEnum != null)
				{
					m_TInternalNumberEnum.Delete();
				}
				if (m_TSubstitutedNumberEnum != null)
				{
					m_TSubstitutedNumberEnum.Delete();
				}
				dataRow.Delete();
			}
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
