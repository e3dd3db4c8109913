/*
 * Converts role rows of a security data set into serializable transport entries and later writes
 * edited entries back. The constructors wrap each role row in a TRoleEntry. When forUpdate is true
 * the entry registers its row in DataRowStore and keeps the returned Guid; it also copies the
 * columns with explicit null flags and builds a nested TRoleMemberEnum from the row's member child
 * rows. UpdateDataSet then adds entries whose id is Guid.Empty as new rows. For bound entries it
 * looks up the stored row and applies any differing fields through ExecuteChanges, and it deletes
 * the rows of removed entries that are bound. The Guid in each entry is the only link between the
 * transport object and its live row.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;

namespace RenviLix.Transport.Security
{
    [DataContract]
    public class TRoleEnum : TEnum
    {
        /// <summary>
        /// Current entries, the array that UpdateDataSet, Delete and SetForeignKey walk.
        /// </summary>
        [DataMember]
        public TRoleEntry[] RoleEntries;
        /// <summary>
        /// Entries removed on the receiving side; every populating constructor leaves this empty,
        /// so deletions arrive only in an instance filled by the other end.
        /// </summary>
        [DataMember]
        public TRoleEntry[] RoleDeletedEntries;

        /// <summary>
        /// Used by the serializer; both arrays stay null until assigned, so UpdateDataSet or Delete
        /// would throw on an instance built only this way.
        /// </summary>
        public TRoleEnum()
        {
        }

        /// <summary>
        /// Defaults forUpdate to true, so every entry is bound to its stored row and can be written
        /// back.
        /// </summary>
        public TRoleEnum(DataSetSecurity dataSet) : this(dataSet, true)
        {
        }

        /// <summary>
        /// With forUpdate false every entry gets Guid.Empty, and UpdateDataSet would later treat
        /// such entries as new rows rather than edits.
        /// </summary>
        public TRoleEnum(DataSetSecurity dataSet, bool forUpdate)
        {
            int i = 0;

            for(i = 0; i < dataSet.Roles.Rows.Count; i++)
            {
                // Each row must be a RolesRow, or the cast throws InvalidCastException.
                this.objectList.Add(new TRoleEntry((DataSetSecurity.RolesRow)dataSet.Roles.Rows[i], forUpdate));
            }

            // RoleEntries is the data-contract member, so the wrapped entries are copied into it
            // from objectList in the same order.
            this.RoleEntries = new TRoleEntry[this.objectList.Count];
            for(i = 0; i < this.objectList.Count; i++)
            {
                this.RoleEntries[i] = (TRoleEntry)this.objectList[i];
            }
            this.RoleDeletedEntries = new TRoleEntry[0];
        }

        /// <summary>
        /// Takes an arbitrary set of rows, for example the result of a Select; each element must be
        /// a RolesRow, and the entries are bound because TRoleEntry(row) passes forUpdate true.
        /// </summary>
        public TRoleEnum(DataRow[] rows)
        {
            int i = 0;

            for(i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TRoleEntry((DataSetSecurity.RolesRow)rows[i]));
            }

            this.RoleEntries = new TRoleEntry[this.objectList.Count];
            for(i = 0; i < this.objectList.Count; i++)
            {
                this.RoleEntries[i] = (TRoleEntry)this.objectList[i];
            }
            this.RoleDeletedEntries = new TRoleEntry[0];
        }

        /// <summary>
        /// Same as the row-array constructor, but the caller chooses whether entries are registered
        /// in DataRowStore.
        /// </summary>
        public TRoleEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0;

            for(i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TRoleEntry((DataSetSecurity.RolesRow)rows[i], forUpdate));
            }

            this.RoleEntries = new TRoleEntry[this.objectList.Count];
            for(i = 0; i < this.objectList.Count; i++)
            {
                this.RoleEntries[i] = (TRoleEntry)this.objectList[i];
            }
            this.RoleDeletedEntries = new TRoleEntry[0];
        }

        /// <summary>
        /// The data set is used only to add new rows. Bound entries are changed in whatever data
        /// set holds their stored row, which need not be ds. A stored row that has become Detached
        /// makes GetBoundDataRow throw SDBConcurrencyException partway through the loop, and rows
        /// already changed stay changed.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetSecurity ds)
        {
            int i = 0;

            // clientobject ids are either guid's or empty.
            for(i = 0; i < this.RoleEntries.Length; i++)
            {
                if(this.RoleEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.RoleEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The returned row is discarded; the call is made because GetBoundDataRow
                    // applies the entry's values through ExecuteChanges.
                    this.RoleEntries[i].GetBoundDataRow();
                }
            }

            // you cant delete a not bindable dataobject
            for(i = 0; i < this.RoleDeletedEntries.Length; i++)
            {
                // An entry with Guid.Empty never had a stored row, so there is nothing to delete.
                if(!this.RoleDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.RoleDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Deletes the rows of both current and removed entries; each entry's Delete first applies
        /// its pending values and removes its members before the role row.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0;

            for(i = 0; i < this.RoleEntries.Length; i++)
            {
                this.RoleEntries[i].Delete();
            }

            for(i = 0; i < this.RoleDeletedEntries.Length; i++)
            {
                this.RoleDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Forwards to each entry; TRoleEntry.SetForeignKey is empty, so this has no effect unless
        /// an entry type overrides it.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for(int i = 0; i < this.RoleEntries.Length; i++)
            {
                RoleEntries[i].SetForeignKey();
            }
        }

        /// <summary>
        /// One role row in transport form. Each nullable column travels with a companion _Is_Null
        /// flag, because a plain string or bool field cannot carry DBNull across the contract.
        /// </summary>
        [DataContract]
        public class TRoleEntry
        {
            /// <summary>
            /// Key of the source row in DataRowStore, or Guid.Empty when the entry is unbound
            /// because it was built with forUpdate false or created on the other end.
            /// </summary>
            [DataMember]
            public Guid m_DataRowId;
            [DataMember]
            public TRoleMemberEnum m_TRoleMemberEnum;
            /// <summary>
            /// Copied from the row by Init and overwritten by AddToDataSet with the id the table
            /// assigned; CreateDataRow and ExecuteChanges never write it to a row.
            /// </summary>
            [DataMember]
            public int m_RoleID;
            [DataMember]
            public bool m_RoleID_Is_Null;
            [DataMember]
            public String m_Name;
            [DataMember]
            public bool m_Name_Is_Null;
            [DataMember]
            public String m_DisplayName;
            [DataMember]
            public bool m_DisplayName_Is_Null;
            [DataMember]
            public String m_Description;
            [DataMember]
            public bool m_Description_Is_Null;
            [DataMember]
            public bool m_Hidden;
            [DataMember]
            public bool m_Hidden_Is_Null;

            /// <summary>
            /// Used by the serializer; all fields keep their defaults.
            /// </summary>
            public TRoleEntry()
            {
            }

            public TRoleEntry(DataSetSecurity.RolesRow dataRow)
            {
                Init(dataRow, true);
            }

            public TRoleEntry(DataSetSecurity.RolesRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetSecurity.RolesRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// Nullable columns set their flag first and copy the value only when it is not null,
            /// because a typed accessor throws StrongTypingException on DBNull. For example, a
            /// DBNull DisplayName gives m_DisplayName_Is_Null true and leaves m_DisplayName null.
            /// </summary>
            public virtual void Init(DataSetSecurity.RolesRow dataRow, bool forUpdate)
            {
                if(forUpdate)
                {
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    m_DataRowId = Guid.Empty;
                }

                // RoleID and Name are read without a null check, so a DBNull in either throws
                // here.
                m_RoleID = dataRow.RoleID;
                m_Name = dataRow.Name;

                m_DisplayName_Is_Null = dataRow.IsDisplayNameNull();
                if(dataRow.IsDisplayNameNull() == false)
                {
                    {
                        m_DisplayName = dataRow.DisplayName;
                    }
                }
                m_Description_Is_Null = dataRow.IsDescriptionNull();
                if(dataRow.IsDescriptionNull() == false)
                {
                    {
                        m_Description = dataRow.Description;
                    }
                }
                m_Hidden_Is_Null = dataRow.IsHiddenNull();
                if(dataRow.IsHiddenNull() == false)
                {
                    {
                        m_Hidden = dataRow.Hidden;
                    }
                }

                {
                    // Members are built with the same forUpdate value, so a role and its members
                    // are either all bound or all unbound.
                    DataRow[] relRows = dataRow.GetRoleMembersRows();
                    m_TRoleMemberEnum = new TRoleMemberEnum(relRows, forUpdate);
                }

            }

            /// <summary>
            /// Builds a new, detached row from the entry, mapping each null flag to the matching
            /// SetXNull call. RoleID is not set and is left to the table's default. The row is not
            /// added to the table; AddToDataSet does that.
            /// </summary>
            public virtual DataSetSecurity.RolesRow CreateDataRow(DataSetSecurity.RolesDataTable dataTable)
            {
                DataSetSecurity.RolesRow dataRow = dataTable.NewRolesRow();

                dataRow.Name = m_Name;
                if(m_DisplayName_Is_Null)
                {
                    dataRow.SetDisplayNameNull();
                }
                else
                {
                    dataRow.DisplayName = m_DisplayName;
                }

                if(m_Description_Is_Null)
                {
                    dataRow.SetDescriptionNull();
                }
                else
                {
                    dataRow.Description = m_Description;
                }

                if(m_Hidden_Is_Null)
                {
                    dataRow.SetHiddenNull();
                }
                else
                {
                    dataRow.Hidden = m_Hidden;
                }


                return dataRow;
            }

            internal virtual void ExecuteChanges(ref DataSetSecurity.RolesRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes only the columns whose values differ, so columns that already match are not
            /// touched. SetNull controls whether a null flag clears a non-null column. For example,
            /// with m_DisplayName_Is_Null true and the row holding a name, SetNull true makes it
            /// DBNull, while false keeps the name. m_Name must be non-null here, because Equals is
            /// called on it.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetSecurity.RolesRow dataRow, bool SetNull)
            {
                // Taken from the row's own table, so member updates go into the same data set as
                // the bound role row.
                DataSetSecurity ds = (DataSetSecurity)dataRow.Table.DataSet;
                try
                {
                    if(m_Name.Equals(dataRow.Name) == false)
                    {
                        dataRow.Name = m_Name;
                    }
                    if(m_DisplayName_Is_Null == false)
                    {
                        // IsDisplayNameNull is tested first so the typed getter is never read
                        // while the column is DBNull.
                        if(dataRow.IsDisplayNameNull() || m_DisplayName.Equals(dataRow.DisplayName) == false)
                        {
                            dataRow.DisplayName = m_DisplayName;
                        }
                    }
                    else
                    {
                        if(dataRow.IsDisplayNameNull() == false)
                        {
                            if(SetNull)
                            {
                                dataRow.SetDisplayNameNull();
                            }
                        }
                    }
                    if(m_Description_Is_Null == false)
                    {
                        if(dataRow.IsDescriptionNull() || m_Description.Equals(dataRow.Description) == false)
                        {
                            dataRow.Description = m_Description;
                        }
                    }
                    else
                    {
                        if(dataRow.IsDescriptionNull() == false)
                        {
                            if(SetNull)
                            {
                                dataRow.SetDescriptionNull();
                            }
                        }
                    }
                    if(m_Hidden_Is_Null == false)
                    {
                        if(dataRow.IsHiddenNull() || m_Hidden.Equals(dataRow.Hidden) == false)
                        {
                            dataRow.Hidden = m_Hidden;
                        }
                    }
                    else
                    {
                        if(dataRow.IsHiddenNull() == false)
                        {
                            if(SetNull)
                            {
                                dataRow.SetHiddenNull();
                            }
                        }
                    }

                    // Member rows are updated after the role's own columns.
                    if(m_TRoleMemberEnum != null)
                    {
                        m_TRoleMemberEnum.UpdateDataSet(ref ds);
                    }
                }
                catch(Exception)
                {
                    if(dataRow != null)
                    {
                        // RejectChanges restores the row's last accepted values, which discards
                        // this call's edits and also any earlier edits not yet accepted; the
                        // exception is then rethrown unchanged.
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetSecurity.RolesRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// A Detached row has been removed from its table, so the entry can no longer be
            /// applied and a concurrency exception is raised. A Deleted row is returned without
            /// applying changes, because writing to a deleted row throws.
            /// </summary>
            public virtual DataSetSecurity.RolesRow GetBoundDataRow(bool applyChanges)
            {
                DataSetSecurity.RolesRow dataRow = (DataSetSecurity.RolesRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if(dataRow.RowState == DataRowState.Detached)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRoleEntry is no longer valid.", false);
                }
                if(applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            /// <summary>
            /// Any failure while following the store entry to its data set, such as a row no longer
            /// in a table, is reported as a concurrency exception.
            /// </summary>
            public virtual DataSetSecurity GetBoundDataSet()
            {
                try
                {
                    return (DataSetSecurity)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch(Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRoleEntry is no longer valid.", false);
                }
            }
            /// <summary>
            /// Each call creates a new DataSetSecurity; the returned row is not added to its table.
            /// </summary>
            public virtual DataSetSecurity.RolesRow GetUnboundDataRow()
            {
                DataSetSecurity ds = new DataSetSecurity();
                return CreateDataRow(ds.Roles);
            }

            /// <summary>
            /// Adds the new row and reads back the RoleID the table gave it. The members' foreign
            /// key is set to that id before they are written, so new member rows point at this
            /// role. m_DataRowId is not set, so the entry stays unbound.
            /// </summary>
            public virtual DataSetSecurity.RolesRow AddToDataSet(ref DataSetSecurity dataSet)
            {
                DataSetSecurity.RolesRow dataRow = CreateDataRow(dataSet.Roles);
                dataSet.Roles.AddRolesRow(dataRow);
                m_RoleID = dataRow.RoleID;
                if(m_TRoleMemberEnum != null)
                {
                    m_TRoleMemberEnum.SetForeignKey(dataRow.RoleID);
                    m_TRoleMemberEnum.UpdateDataSet(ref dataSet);
                }
                return dataRow;
            }

            /// <summary>
            /// Pending values are applied first through GetBoundDataRow, then the member rows are
            /// deleted before the role row itself.
            /// </summary>
            public virtual void Delete()
            {
                DataSetSecurity.RolesRow dataRow = GetBoundDataRow();
                if(m_TRoleMemberEnum != null)
                {
                    m_TRoleMemberEnum.Delete();
                }
                dataRow.Delete();
            }

            /// <summary>
            /// Intentionally empty; TRoleEnum.SetForeignKey calls it for each entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
