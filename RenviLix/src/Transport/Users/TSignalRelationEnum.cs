/*
 * Turns the signal relation rows of a user data set into serializable data-contract objects and
 * writes them back. Each TSignalRelationEntry copies one SignalRelationsRow into public fields,
 * with an _Is_Null flag for each nullable column. When made for update, it also registers the row
 * in DataRowStore.Instance and keeps the returned Guid as its only link to that row.
 * TSignalRelationEnum builds entries from a table or a row array. Its UpdateDataSet adds unbound
 * entries as new rows to a given data set, pushes changed fields into bound rows through
 * GetBoundDataRow and ExecuteChanges, and deletes the rows of entries in the deleted array.
 */
using System.Runtime.Serialization;

using System;
using System.Data;

namespace RenviLix.Transport.Users
{
    [DataContract]
    public class TSignalRelationEnum : TEnum
    {
        /// <summary>
        /// Leaves both entry arrays unset, so UpdateDataSet, Delete and SetForeignKey throw on
        /// their Length reads until the arrays are assigned, for example by deserialization.
        /// </summary>
        public TSignalRelationEnum()
            : base()
        {
        }

        /// <summary>
        /// Defaults forUpdate to true, so every entry is bound to its row in the store.
        /// </summary>
        public TSignalRelationEnum(LanvaNex.Datamanager.DataSetUser dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// Wraps every row of the SignalRelations table in table order. Init reads current values,
        /// so the table is expected to hold no rows already in Deleted state.
        /// </summary>
        public TSignalRelationEnum(LanvaNex.Datamanager.DataSetUser dataSet, bool forUpdate)
        {

            // Map all DataRows to TSignalRelationEntry objects.
            for (int i = 0; i < dataSet.SignalRelations.Rows.Count; i++)
            {
                // With forUpdate false, each entry keeps Guid.Empty, so a later UpdateDataSet adds
                // it as a new row instead of editing this one.
                objectList.Add(new TSignalRelationEntry((LanvaNex.Datamanager.DataSetUser.SignalRelationsRow)dataSet.SignalRelations.Rows[i], forUpdate));
            }
            // Finally, set the Entries array.
            SignalRelationsEntries = new TSignalRelationEntry[objectList.Count];
            // SignalRelationsEntries is the serialized member, so the collected entries are copied
            // into a typed array of the same length and order.
            for (int i = 0; i < objectList.Count; i++)
            {
                SignalRelationsEntries[i] = (TSignalRelationEntry)objectList[i];
            }
            // Starts empty; entries placed here later have their bound rows deleted by
            // UpdateDataSet.
            SignalRelationsDeletedEntries = new TSignalRelationEntry[0];
        }

        /// <summary>
        /// Maps a chosen set of rows, always binding them. Each element must be a
        /// SignalRelationsRow or the cast throws InvalidCastException.
        /// </summary>
        public TSignalRelationEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TSignalRelationEntry((LanvaNex.Datamanager.DataSetUser.SignalRelationsRow)rows[i]));
            }
            // Finally, set the Entries array.
            SignalRelationsEntries = new TSignalRelationEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                SignalRelationsEntries[i] = (TSignalRelationEntry)objectList[i];
            }
            SignalRelationsDeletedEntries = new TSignalRelationEntry[0];
        }

        /// <summary>
        /// Same as above, but forUpdate chooses bound or unbound entries. An empty rows array gives
        /// an empty Entries array.
        /// </summary>
        public TSignalRelationEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TSignalRelationEntry((LanvaNex.Datamanager.DataSetUser.SignalRelationsRow)rows[i], forUpdate));
            }
            // Finally, set the Entries array.
            SignalRelationsEntries = new TSignalRelationEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                SignalRelationsEntries[i] = (TSignalRelationEntry)objectList[i];
            }
            SignalRelationsDeletedEntries = new TSignalRelationEntry[0];
        }

        [DataContract]
        public class TSignalRelationEntry
        {
            /// <summary>
            /// Every field keeps its default, including Guid.Empty for m_DataRowId, so such an
            /// entry is treated as unbound.
            /// </summary>
            public TSignalRelationEntry()
            {
            }

		public TSignalRelationEntry(LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow)
            {
                Init(dataRow, true);
            }

		public TSignalRelationEntry(LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

		public virtual void Init(LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow)
            {
                Init(dataRow, true);
            }
		/// <summary>
		/// With forUpdate, the row is added to DataRowStore and the returned Guid kept for
		/// GetBoundDataRow and Delete; otherwise the Guid stays empty. SigRelID, Type,
		/// SignalToSiteId and SiteId are copied without null checks. For UserId, GroupId,
		/// SignalToUserId and SignalToGroupId a DBNull sets the flag and leaves the int field at 0.
		/// </summary>
		public virtual void Init(LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                {
                    m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    m_DataRowId = System.Guid.Empty;
                }
                m_SigRelID = dataRow.SigRelID;
                // A null UserId keeps m_UserId at 0, so the flag, not the value, tells null from a
                // real 0.
                if (dataRow.IsUserIdNull())
                {
                    m_UserId_Is_Null = true;
                }
                else
                {
                    m_UserId_Is_Null = false;
                    m_UserId = dataRow.UserId;
                }
                if (dataRow.IsGroupIdNull())
                {
                    m_GroupId_Is_Null = true;
                }
                else
                {
                    m_GroupId_Is_Null = false;
                    m_GroupId = dataRow.GroupId;
                }
                m_Type = dataRow.Type;
                if (dataRow.IsSignalToUserIdNull())
                {
                    m_SignalToUserId_Is_Null = true;
                }
                else
                {
                    m_SignalToUserId_Is_Null = false;
                    m_SignalToUserId = dataRow.SignalToUserId;
                }
                if (dataRow.IsSignalToGroupIdNull())
                {
                    m_SignalToGroupId_Is_Null = true;
                }
                else
                {
                    m_SignalToGroupId_Is_Null = false;
                    m_SignalToGroupId = dataRow.SignalToGroupId;
                }
                m_SignalToSiteId = dataRow.SignalToSiteId;
                m_SiteId = dataRow.SiteId;
            }

            /// <summary>
            /// Builds a new row in dataTable from the fields without adding it to the table.
            /// m_SigRelID is not copied, so the key column gets whatever the table gives new rows.
            /// Each nullable column becomes DBNull when its flag is set, whatever its int field
            /// holds.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.SignalRelationsRow CreateDataRow(LanvaNex.Datamanager.DataSetUser.SignalRelationsDataTable dataTable)
            {
			LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow = dataTable.NewSignalRelationsRow();
                if (m_UserId_Is_Null)
                {
                    dataRow.SetUserIdNull();
                }
                else
                {
                    dataRow.UserId = m_UserId;
                }
                if (m_GroupId_Is_Null)
                {
                    dataRow.SetGroupIdNull();
                }
                else
                {
                    dataRow.GroupId = m_GroupId;
                }
                dataRow.Type = m_Type;
                if (m_SignalToUserId_Is_Null)
                {
                    dataRow.SetSignalToUserIdNull();
                }
                else
                {
                    dataRow.SignalToUserId = m_SignalToUserId;
                }
                if (m_SignalToGroupId_Is_Null)
                {
                    dataRow.SetSignalToGroupIdNull();
                }
                else
                {
                    dataRow.SignalToGroupId = m_SignalToGroupId;
                }
                dataRow.SignalToSiteId = m_SignalToSiteId;
                dataRow.SiteId = m_SiteId;
                return dataRow;
            }
            /// <summary>
            /// Defaults SetNull to true, so null flags clear values held by the row.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes a field into dataRow only when it differs from the row's current value;
            /// SigRelID is never written. Example: entry GroupId 7 and row GroupId 5 sets 7. Entry
            /// GroupId null and row GroupId 5 gives DBNull when SetNull is true, and keeps 5 when
            /// it is false. Type, SignalToSiteId and SiteId have no null handling and are compared
            /// directly.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow, bool SetNull)
            {
                DataSet ds = dataRow.Table.DataSet;
                try
                {
                    // A row holding DBNull counts as different, so the entry's value is written.
                    if (m_UserId_Is_Null == false)
                    {
                        if (dataRow.IsUserIdNull() || !m_UserId.Equals(dataRow.UserId))
                        {
                            dataRow.UserId = m_UserId;
                        }
                    }
                    else if (!dataRow.IsUserIdNull())
                    {
                        if (SetNull) dataRow.SetUserIdNull();
                    }
                    if (m_GroupId_Is_Null == false)
                    {
                        if (dataRow.IsGroupIdNull() || !m_GroupId.Equals(dataRow.GroupId))
                        {
                            dataRow.GroupId = m_GroupId;
                        }
                    }
                    else if (!dataRow.IsGroupIdNull())
                    {
                        if (SetNull) dataRow.SetGroupIdNull();
                    }
                    if (!m_Type.Equals(dataRow.Type))
                    {
                        dataRow.Type = m_Type;
                    }
                    if (m_SignalToUserId_Is_Null == false)
                    {
                        if (dataRow.IsSignalToUserIdNull() || !m_SignalToUserId.Equals(dataRow.SignalToUserId))
                        {
                            dataRow.SignalToUserId = m_SignalToUserId;
                        }
                    }
                    else if (!dataRow.IsSignalToUserIdNull())
                    {
                        if (SetNull) dataRow.SetSignalToUserIdNull();
                    }
                    if (m_SignalToGroupId_Is_Null == false)
                    {
                        if (dataRow.IsSignalToGroupIdNull() || !m_SignalToGroupId.Equals(dataRow.SignalToGroupId))
                        {
                            dataRow.SignalToGroupId = m_SignalToGroupId;
                        }
                    }
                    else if (!dataRow.IsSignalToGroupIdNull())
                    {
                        if (SetNull) dataRow.SetSignalToGroupIdNull();
                    }
                    if (!m_SignalToSiteId.Equals(dataRow.SignalToSiteId))
                    {
                        dataRow.SignalToSiteId = m_SignalToSiteId;
                    }
                    if (!m_SiteId.Equals(dataRow.SiteId))
                    {
                        dataRow.SiteId = m_SiteId;
                    }
                }
                catch (Exception ex)
                {
                    // RejectChanges rolls the row back to its last accepted values, dropping this
                    // call's partial edits and any earlier unaccepted ones, before rethrowing the
                    // original exception.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }


            public virtual LanvaNex.Datamanager.DataSetUser.SignalRelationsRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks up the row by m_DataRowId. A Detached row, one no longer in a table, raises
            /// SDBConcurrencyException. A Deleted row is returned without writing, since ADO.NET
            /// forbids editing it. Otherwise, with applyChanges, the fields are pushed into the row
            /// first.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.SignalRelationsRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow = (LanvaNex.Datamanager.DataSetUser.SignalRelationsRow)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TSignalRelationEntry is no longer valid.", false);
                }
                if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
                {
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// Wraps any exception from the store lookup, or from the row-to-table-to-data-set
            /// walk, in SDBConcurrencyException.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser GetBoundDataSet()
            {
                try
                {
                    return (LanvaNex.Datamanager.DataSetUser)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TSignalRelationEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Builds the row in a fresh DataSetUser on each call and never adds it, so the row
            /// stays Detached and unconnected to any existing data.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.SignalRelationsRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetUser ds = new LanvaNex.Datamanager.DataSetUser();
                return CreateDataRow(ds.SignalRelations);
            }

            /// <summary>
            /// Adds the row in Added state. The entry's m_DataRowId is not changed, so the entry
            /// remains unbound after the call.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.SignalRelationsRow AddToDataSet(ref LanvaNex.Datamanager.DataSetUser dataSet)
            {
                LanvaNex.Datamanager.DataSetUser.SignalRelationsRow newRow = CreateDataRow(dataSet.SignalRelations);
                dataSet.SignalRelations.AddSignalRelationsRow(newRow);
                return newRow;
            }

            /// <summary>
            /// GetBoundDataRow(true) applies field changes before deletion. DataRow.Delete removes
            /// an Added row outright and marks other rows Deleted until changes are accepted.
            /// </summary>
            public virtual void Delete() {
                      LanvaNex.Datamanager.DataSetUser.SignalRelationsRow dataRow = GetBoundDataRow();
                      dataRow.Delete();
                }    


	/// <summary>
	/// Key into DataRowStore.Instance; Guid.Empty means unbound, which UpdateDataSet treats as a
	/// row to add.
	/// </summary>
	[DataMember]
            public System.Guid m_DataRowId;

		[DataMember]
            public int m_SigRelID;

		[DataMember]
            public bool m_SigRelID_Is_Null;

		[DataMember]
            public int m_UserId;

		/// <summary>
		/// When true, m_UserId is ignored and the UserId column is written as DBNull.
		/// </summary>
		[DataMember]
            public bool m_UserId_Is_Null;

		[DataMember]
            public int m_GroupId;

		[DataMember]
            public bool m_GroupId_Is_Null;

		[DataMember]
            public int m_Type;

		[DataMember]
            public bool m_Type_Is_Null;

		[DataMember]
            public int m_SignalToUserId;

		[DataMember]
            public bool m_SignalToUserId_Is_Null;

		[DataMember]
            public int m_SignalToGroupId;

		[DataMember]
            public bool m_SignalToGroupId_Is_Null;

		[DataMember]
            public int m_SignalToSiteId;

		[DataMember]
            public bool m_SignalToSiteId_Is_Null;

		[DataMember]
            public int m_SiteId;

		[DataMember]
            public bool m_SiteId_Is_Null;

            public virtual void SetForeignKey() {
                
            }

        }

	/// <summary>
	/// Entries that UpdateDataSet adds when unbound or writes into their rows when bound.
	/// </summary>
	[DataMember]
        public TSignalRelationEntry[] SignalRelationsEntries;
	/// <summary>
	/// Entries whose bound rows UpdateDataSet deletes; entries here with an empty m_DataRowId are
	/// skipped.
	/// </summary>
	[DataMember]
        public TSignalRelationEntry[] SignalRelationsDeletedEntries;
	

        /// <summary>
        /// Adds each unbound entry to ds. A bound entry is written into the row the store holds for
        /// it, which need not be in ds. Deletions run after all additions and updates. An exception
        /// from one entry stops the loop, leaving earlier entries already applied.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetUser ds)
        {
                for (int i = 0; i < SignalRelationsEntries.Length; i++)
                {
                   if (SignalRelationsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                        SignalRelationsEntries[i].AddToDataSet(ref ds);
                    }
                    else
                    {
                        // Called for its side effect: GetBoundDataRow runs ExecuteChanges on the
                        // bound row.
                        SignalRelationsEntries[i].GetBoundDataRow();
                    }
            }
                for (int i = 0; i < SignalRelationsDeletedEntries.Length; i++)
                {
				if (!SignalRelationsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
						SignalRelationsDeletedEntries[i].Delete();
				}
			}
        }

        /// <summary>
        /// Deletes the bound rows of entries in both arrays. Unlike UpdateDataSet, it has no check
        /// for an empty m_DataRowId.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < SignalRelationsEntries.Length; i++)
            {
    					SignalRelationsEntries[i].Delete();
    			}
            for (int i = 0; i < SignalRelationsDeletedEntries.Length; i++)
            {
								SignalRelationsDeletedEntries[i].Delete();
						}
        }

        /// <summary>
        /// Forwards only to entries in SignalRelationsEntries; the deleted array is not visited.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < SignalRelationsEntries.Length; i++)
            {
					SignalRelationsEntries[i].SetForeignKey();
			}
        }
    }

}
