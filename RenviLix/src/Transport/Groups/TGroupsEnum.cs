/*
 * Carries rows of two typed DataTables across a DataContract boundary as arrays of plain entry
 * objects: the internal-numbers-with-owners view of DataSetUser and the membership table of
 * DataSetGroups. Each Enum constructor wraps every source row in an entry, collects the entries in
 * the base-class objectList and copies them into a serializable array, leaving the deleted-entries
 * array empty. An entry holds either a Guid key into the shared DataRowStore singleton, which
 * links it back to its live row, or Guid.Empty, which means it carries values only. On the way
 * back, UpdateDataSet adds key-less entries as new rows, pushes field values into bound rows
 * through GetBoundDataRow and ExecuteChanges, and deletes the bound rows listed in the deleted
 * array.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Groups
{
    #region InternalNumbersWithOwnersView

    /// <summary>
    /// This class is used to transport InternalNumbersWithOwnersView object(s) through passing a datarow(s)
    /// </summary>
    [DataContract()]
    public class TInternalNumbersWithOwnersViewEnum : TEnum
    {
        #region data members

        /// <summary>
        /// Serialized copies of the source rows, in table or array order; UpdateDataSet, Delete and
        /// SetForeignKey work from this array, not from objectList.
        /// </summary>
        [DataMember()]
        public TInternalNumbersWithOwnersViewEntry[] InternalNumbersWithOwnersViewEntries;
        /// <summary>
        /// Entries whose rows UpdateDataSet should remove; every constructor here sets it to an
        /// empty array, so it holds items only when it is assigned after construction or filled by
        /// deserialization.
        /// </summary>
        [DataMember()]
        public TInternalNumbersWithOwnersViewEntry[] InternalNumbersWithOwnersViewDeletedEntries;
        #endregion

        #region constructor
        /// <summary>
        /// Leaves both arrays null, and UpdateDataSet, Delete and SetForeignKey read their Length,
        /// so both must be assigned before any of those calls.
        /// </summary>
        public TInternalNumbersWithOwnersViewEnum()
        {
        }

        /// <summary>
        /// Defaults forUpdate to true.
        /// </summary>
        public TInternalNumbersWithOwnersViewEnum(DataSetUser dataSet)
            : this(dataSet, true)
        {
        }
        /// <summary>
        /// Walks the table's Rows in index order, so entry i matches Rows[i]; a table with zero
        /// rows yields an empty entries array, not null.
        /// </summary>
        public TInternalNumbersWithOwnersViewEnum(DataSetUser dataSet, bool forUpdate)
        {
            int i = 0;
            for (i = 0; i < dataSet.InternalNumbersWithOwnersView.Rows.Count; i++)
            {
                // The cast throws InvalidCastException if the table yields a row of any other
                // type.
                this.objectList.Add(new TInternalNumbersWithOwnersViewEntry((DataSetUser.InternalNumbersWithOwnersViewRow)dataSet.InternalNumbersWithOwnersView.Rows[i], forUpdate));
            }
            // The contract exposes a typed array, so objectList is copied into one and each item
            // is cast back to the entry type.
            this.InternalNumbersWithOwnersViewEntries = new TInternalNumbersWithOwnersViewEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.InternalNumbersWithOwnersViewEntries[i] = (TInternalNumbersWithOwnersViewEntry)this.objectList[i];
            }
            // An empty array rather than null lets UpdateDataSet and Delete loop over it without a
            // null check.
            this.InternalNumbersWithOwnersViewDeletedEntries = new TInternalNumbersWithOwnersViewEntry[0];
        }
        /// <summary>
        /// Same as the DataSet constructor, but over any row array, for example the result of
        /// DataTable.Select; each element must be an InternalNumbersWithOwnersViewRow or the cast
        /// throws.
        /// </summary>
        public TInternalNumbersWithOwnersViewEnum(DataRow[] rows)
        {
            int i = 0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TInternalNumbersWithOwnersViewEntry((DataSetUser.InternalNumbersWithOwnersViewRow)rows[i]));
            }
            this.InternalNumbersWithOwnersViewEntries = new TInternalNumbersWithOwnersViewEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.InternalNumbersWithOwnersViewEntries[i] = (TInternalNumbersWithOwnersViewEntry)this.objectList[i];
            }
            this.InternalNumbersWithOwnersViewDeletedEntries = new TInternalNumbersWithOwnersViewEntry[0];
        }
        /// <summary>
        /// Row-array variant that hands forUpdate on to each entry.
        /// </summary>
        public TInternalNumbersWithOwnersViewEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TInternalNumbersWithOwnersViewEntry((DataSetUser.InternalNumbersWithOwnersViewRow)rows[i], forUpdate));
            }
            this.InternalNumbersWithOwnersViewEntries = new TInternalNumbersWithOwnersViewEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.InternalNumbersWithOwnersViewEntries[i] = (TInternalNumbersWithOwnersViewEntry)this.objectList[i];
            }
            this.InternalNumbersWithOwnersViewDeletedEntries = new TInternalNumbersWithOwnersViewEntry[0];
        }

        #endregion

        #region Instance Methods
        /// <summary>
        /// The function updates changes to this TInternalNumbersWithOwnersViewEnum object in the given dataSet
        /// </summary>
        /// <param name="ds">dataset</param>
        public virtual void UpdateDataSet(ref DataSetUser ds)
        {
            // An entry with Guid.Empty has no stored row, so it is appended to ds as a new row; a
            // keyed entry is resolved through DataRowStore, and GetBoundDataRow(true) copies its
            // differing fields into that row. The returned row is dropped because the write is the
            // point of the call.
            for (int i = 0; i < this.InternalNumbersWithOwnersViewEntries.Length; i++)
            {
                if (this.InternalNumbersWithOwnersViewEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.InternalNumbersWithOwnersViewEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    this.InternalNumbersWithOwnersViewEntries[i].GetBoundDataRow();
                }
            }
            // A deleted entry without a key never had a row, so there is nothing to remove; a
            // keyed one has its stored row deleted.
            for (int i = 0; i < this.InternalNumbersWithOwnersViewDeletedEntries.Length; i++)
            {
                if (!this.InternalNumbersWithOwnersViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.InternalNumbersWithOwnersViewDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// This function executes the change(delete) on the internaldataset
        /// </summary>
        public virtual void Delete()
        {
            // Each entry's Delete goes through GetBoundDataRow(true), so the entry's field values
            // are written into the row just before the row is marked.
            for (int i = 0; i < this.InternalNumbersWithOwnersViewEntries.Length; i++)
            {
                this.InternalNumbersWithOwnersViewEntries[i].Delete();
            }

            for (int i = 0; i < this.InternalNumbersWithOwnersViewDeletedEntries.Length; i++)
            {
                this.InternalNumbersWithOwnersViewDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// This function executes the changes on the internal dataset
        /// </summary>
        public virtual void SetForeignKey()
        {
            // Passes through to each entry; the entry's SetForeignKey has an empty body, so
            // nothing changes.
            for (int i = 0; i < this.InternalNumbersWithOwnersViewEntries.Length; i++)
            {
                this.InternalNumbersWithOwnersViewEntries[i].SetForeignKey();
            }
        }

        #endregion

        #region inner classes

        /// <summary>
        /// Serializable snapshot of one view row, with one public field per column, a matching
        /// _Is_Null flag per column, and m_DataRowId as the link to a stored row.
        /// </summary>
        [DataContract()]
        public class TInternalNumbersWithOwnersViewEntry
        {
            #region data members
            /// <summary>
            /// Key into DataRowStore; Guid.Empty means values only, and UpdateDataSet then inserts
            /// the entry as a new row.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;
            [DataMember()]
            public int m_InternalNumberID;
            /// <summary>
            /// The _Is_Null flags exist because value-type fields cannot hold null; Init sets only
            /// the IsGroup and PublicNumberList flags from the row.
            /// </summary>
            [DataMember()]
            public bool m_InternalNumberID_Is_Null;
            [DataMember()]
            public string m_Number;
            [DataMember()]
            public bool m_Number_Is_Null;
            [DataMember()]
            public bool m_Hide;
            [DataMember()]
            public bool m_Hide_Is_Null;
            [DataMember()]
            public int m_OwnerID;
            [DataMember()]
            public bool m_OwnerID_Is_Null;
            [DataMember()]
            public string m_OwnerName;
            [DataMember()]
            public bool m_OwnerName_Is_Null;
            [DataMember()]
            public bool m_IsGroup;
            [DataMember()]
            public bool m_IsGroup_Is_Null;
            [DataMember()]
            public string m_PublicNumberList;
            [DataMember()]
            public bool m_PublicNumberList_Is_Null;
            [DataMember()]
            public bool m_IsFaxNumber;
            [DataMember()]
            public bool m_IsFaxNumber_Is_Null;
            #endregion

            #region constructor
            /// <summary>
            /// All fields keep their defaults, so m_DataRowId is Guid.Empty and the bool fields are
            /// false.
            /// </summary>
            public TInternalNumbersWithOwnersViewEntry()
            {
            }

            public TInternalNumbersWithOwnersViewEntry(DataSetUser.InternalNumbersWithOwnersViewRow dataRow)
            {
                this.Init(dataRow, true);
            }
            public TInternalNumbersWithOwnersViewEntry(DataSetUser.InternalNumbersWithOwnersViewRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            #endregion

            #region Instance Methods

            /// <summary>
            /// This function intilizes the local instance of TInternalNumbersWithOwnersViewEntry with the InternalNumbersWithOwnersViewRow.
            /// The datarow values are copied into the TInternalNumbersWithOwnersViewEntry instance; the entry is never bound to the datarow.
            /// </summary>
            /// <param name="dataRow">InternalNumbersWithOwnersViewRow</param>
            public virtual void Init(DataSetUser.InternalNumbersWithOwnersViewRow dataRow)
            {
                this.Init(dataRow, true);
            }
            public virtual void Init(DataSetUser.InternalNumbersWithOwnersViewRow dataRow, bool forUpdate)
            {
                // Guid.Empty is assigned whatever forUpdate is, so the key-based paths in
                // UpdateDataSet treat every entry of this type as new.
                this.m_DataRowId = Guid.Empty; ;
                // These columns are read without null checks; the typed-row getters throw
                // StrongTypingException when a column holds DBNull.
                this.m_InternalNumberID = (int)dataRow.InternalNumberID;
                this.m_Number = (string)dataRow.Number;
                this.m_Hide = (bool)dataRow.Hide;
                this.m_OwnerID = (int)dataRow.OwnerID;
                this.m_OwnerName = (string)dataRow.OwnerName;
                // IsGroup may be null: the flag records that, and the value is read only when
                // present, so a null leaves m_IsGroup unchanged, which is false on a fresh entry.
                this.m_IsGroup_Is_Null = dataRow.IsIsGroupNull();
                if (!dataRow.IsIsGroupNull())
                {
                    this.m_IsGroup = (bool)dataRow.IsGroup;
                }
                // Same pattern for PublicNumberList: a null column leaves m_PublicNumberList as it
                // was, which is null on a fresh entry.
                this.m_PublicNumberList_Is_Null = dataRow.IsPublicNumberListNull();
                if (!dataRow.IsPublicNumberListNull())
                {
                    this.m_PublicNumberList = (string)dataRow.PublicNumberList;
                }
                this.m_IsFaxNumber = (bool)dataRow.IsFaxNumber;
            }

            /// <summary>
            /// This function creates a new InternalNumbersWithOwnersViewRow in the given InternalNumbersWithOwnersViewDataTable
            /// The datarow is intilized with the values of this TInternalNumbersWithOwnersViewEntry instance.
            /// </summary>
            /// <param name="dataTable">InternalNumbersWithOwnersViewDataTable</param>        
            /// <returns>InternalNumbersWithOwnersViewRow</returns>
            public virtual DataSetUser.InternalNumbersWithOwnersViewRow CreateDataRow(DataSetUser.InternalNumbersWithOwnersViewDataTable dataTable)
            {
                // NewInternalNumbersWithOwnersViewRow returns a detached row with the table's
                // schema and defaults; the caller decides whether to add it.
                DataSetUser.InternalNumbersWithOwnersViewRow dataRow = dataTable.NewInternalNumbersWithOwnersViewRow();

                // Only Number, Hide, OwnerName and IsFaxNumber are copied, so the ID columns and
                // the other columns keep the table's default values in the new row.
                dataRow.Number = this.m_Number;

                dataRow.Hide = this.m_Hide;

                dataRow.OwnerName = this.m_OwnerName;

                dataRow.IsFaxNumber = this.m_IsFaxNumber;

                return dataRow;
            }

            /// <summary>
            /// This function changes the InternalNumbersWithOwnersViewRow values according to this TInternalNumbersWithOwnersViewEntry instance
            /// </summary>
            /// <param name="dataRow">DataSetUser.InternalNumbersWithOwnersViewRow</param>        
            internal virtual void ExecuteChanges(ref DataSetUser.InternalNumbersWithOwnersViewRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// Writes a column only when its value differs, so unchanged columns get no proposed
            /// value. Example: if m_Hide is true and the row's Hide is false, only Hide is assigned
            /// and the other three columns stay as they are.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetUser.InternalNumbersWithOwnersViewRow dataRow, bool SetNull)
            {
                DataSetUser ds = (DataSetUser)dataRow.Table.DataSet;
                try
                {
                    // string.Equals(string) compares ordinally, so a change in letter case alone
                    // counts as a change.
                    if (!this.m_Number.Equals(dataRow.Number))
                    {
                        dataRow.Number =
                         (string)(m_Number);
                    }
                    if (!this.m_Hide.Equals(dataRow.Hide))
                    {
                        dataRow.Hide =
                         (bool)(m_Hide);
                    }
                    if (!this.m_OwnerName.Equals(dataRow.OwnerName))
                    {
                        dataRow.OwnerName =
                         (string)(m_OwnerName);
                    }
                    if (!this.m_IsFaxNumber.Equals(dataRow.IsFaxNumber))
                    {
                        dataRow.IsFaxNumber =
                         (bool)(m_IsFaxNumber);
                    }
                }
                catch (Exception)
                {
                    // If any assignment throws, for example on a constraint violation,
                    // RejectChanges rolls the whole row back to its last accepted values, undoing
                    // the columns set earlier in this call and any older pending edits, and a row
                    // in Added state is detached instead; then the exception is rethrown.
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    throw;
                }
            }

            /// <summary>
            /// This function returns the datarow that is bound to the TInternalNumbersWithOwnersViewEntry  instance.
            /// </summary>            
            /// <returns>DataSetUser.InternalNumbersWithOwnersViewRow</returns>
            public virtual DataSetUser.InternalNumbersWithOwnersViewRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }
            /// <summary>
            /// Resolves m_DataRowId through the DataRowStore singleton to the stored typed row; the
            /// parameterless overload always applies the entry's values.
            /// </summary>
            public virtual DataSetUser.InternalNumbersWithOwnersViewRow GetBoundDataRow(bool applyChanges)
            {
                DataSetUser.InternalNumbersWithOwnersViewRow dataRow = (DataSetUser.InternalNumbersWithOwnersViewRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
                // A detached row is no longer in its table, for example after DataTable.Remove or
                // after RejectChanges on an added row, so the entry is reported as stale.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TInternalNumbersWithOwnersViewEntry is no longer valid.", false);
                }
                else if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    // A row in Deleted state cannot have its values written, so changes are pushed
                    // only to live rows; with applyChanges false the row comes back as it is
                    // stored.
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// This function returns the dataset to which the TInternalNumbersWithOwnersViewEntry is bound.
            /// </summary>            
            /// <returns>DataSetUser</returns>
            public virtual DataSetUser GetBoundDataSet()
            {
                // Any exception while resolving the key to its DataSet becomes
                // SDBConcurrencyException, so callers see one error type; the original exception
                // is not attached.
                try
                {
                    return (DataSetUser)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TInternalNumbersWithOwnersViewEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// This function returns an unbinded datarow. That is, the datarow is not part of a dataset.
            /// </summary>            
            /// <returns>DataSetUser.InternalNumbersWithOwnersViewRow</returns>
            public virtual DataSetUser.InternalNumbersWithOwnersViewRow GetUnboundDataRow()
            {
                // A fresh, empty DataSetUser supplies the schema, and the returned row is never
                // added to that table, so it stays detached and touches no other data.
                DataSetUser dataSet = new DataSetUser();
                return CreateDataRow(dataSet.InternalNumbersWithOwnersView);
            }

            /// <summary>
            /// This function accepts a dataset and adds a TInternalNumbersWithOwnersViewEntry instance to it
            /// </summary>
            /// <param name="dataSet">DataSetUser</param>
            /// <returns>DataSetUser.InternalNumbersWithOwnersViewRow</returns>            
            public virtual DataSetUser.InternalNumbersWithOwnersViewRow AddToDataSet(ref DataSetUser dataSet)
            {
                // The row is created and then added, so it ends in Added state; m_DataRowId is not
                // changed, so the entry stays unlinked to the new row.
                DataSetUser.InternalNumbersWithOwnersViewRow dataRow = CreateDataRow(dataSet.InternalNumbersWithOwnersView);
                dataSet.InternalNumbersWithOwnersView.AddInternalNumbersWithOwnersViewRow(dataRow);
                return dataRow;
            }

            /// <summary>
            /// This function executes the change(delete) on the dataset bound to this TInternalNumbersWithOwnersViewEntry instance.
            /// </summary>
            public virtual void Delete()
            {
                // GetBoundDataRow(true) writes the entry's values before the row is marked; for a
                // row in Added state, DataRow.Delete detaches it rather than marking it Deleted.
                DataSetUser.InternalNumbersWithOwnersViewRow dataRow = GetBoundDataRow();
                dataRow.Delete();
            }

            /// <summary>
            /// This function executes the changes on the dataset bound to this TInternalNumbersWithOwnersViewEntry instance.
            /// </summary>
            public virtual void SetForeignKey()
            {

            }
            #endregion
        }



        #endregion

    }

    #endregion

    #region Membership

    /// <summary>
    /// This class is used to transport Membership object(s) through passing a datarow(s)
    /// </summary>
    [DataContract()]
    public class TMembershipEnum : TEnum
    {
        #region data members

        /// <summary>
        /// Membership rows wrapped as entries; UpdateDataSet, Delete and SetForeignKey work from
        /// this array.
        /// </summary>
        [DataMember()]
        public TMembershipEntry[] MembershipEntries;
        /// <summary>
        /// Entries whose rows should be removed; the constructors leave it empty.
        /// </summary>
        [DataMember()]
        public TMembershipEntry[] MembershipDeletedEntries;
        #endregion

        #region constructor
        /// <summary>
        /// Leaves both arrays null; they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey reads their Length.
        /// </summary>
        public TMembershipEnum()
        {
        }

        public TMembershipEnum(DataSetGroups dataSet)
            : this(dataSet, true)
        {
        }
        /// <summary>
        /// With forUpdate true, the default of the one-argument constructor, each entry registers
        /// its row in DataRowStore and keeps the returned key.
        /// </summary>
        public TMembershipEnum(DataSetGroups dataSet, bool forUpdate)
        {
            int i = 0;
            for (i = 0; i < dataSet.Membership.Rows.Count; i++)
            {
                this.objectList.Add(new TMembershipEntry((DataSetGroups.MembershipRow)dataSet.Membership.Rows[i], forUpdate));
            }
            this.MembershipEntries = new TMembershipEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.MembershipEntries[i] = (TMembershipEntry)this.objectList[i];
            }
            // An empty array rather than null, so the loops over deleted entries need no null
            // check.
            this.MembershipDeletedEntries = new TMembershipEntry[0];
        }
        /// <summary>
        /// Uses the one-argument entry constructor, which binds, so this behaves like passing
        /// forUpdate true.
        /// </summary>
        public TMembershipEnum(DataRow[] rows)
        {
            int i = 0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TMembershipEntry((DataSetGroups.MembershipRow)rows[i]));
            }
            this.MembershipEntries = new TMembershipEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.MembershipEntries[i] = (TMembershipEntry)this.objectList[i];
            }
            this.MembershipDeletedEntries = new TMembershipEntry[0];
        }
        /// <summary>
        /// With forUpdate false the entries carry values only, and UpdateDataSet then adds them as
        /// new rows instead of editing the rows they came from.
        /// </summary>
        public TMembershipEnum(DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TMembershipEntry((DataSetGroups.MembershipRow)rows[i], forUpdate));
            }
            this.MembershipEntries = new TMembershipEntry[this.objectList.Count];
            for (i = 0; i < this.objectList.Count; i++)
            {
                this.MembershipEntries[i] = (TMembershipEntry)this.objectList[i];
            }
            this.MembershipDeletedEntries = new TMembershipEntry[0];
        }

        #endregion

        #region Instance Methods
        /// <summary>
        /// The function updates changes to this TMembershipEnum object in the given dataSet
        /// </summary>
        /// <param name="ds">dataset</param>
        public virtual void UpdateDataSet(ref DataSetGroups ds)
        {
            // Example: with one bound entry and one entry at Guid.Empty, the bound one gets
            // UserID, GroupID and Position written into its stored row wherever they differ, and
            // the other is appended to ds.Membership as a new Added row.
            for (int i = 0; i < this.MembershipEntries.Length; i++)
            {
                if (this.MembershipEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.MembershipEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    this.MembershipEntries[i].GetBoundDataRow();
                }
            }
            // Only keyed deleted entries have a stored row to delete; the rest are skipped.
            for (int i = 0; i < this.MembershipDeletedEntries.Length; i++)
            {
                if (!this.MembershipDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.MembershipDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// This function executes the change(delete) on the internaldataset
        /// </summary>
        public virtual void Delete()
        {
            // Entries with an empty id have no row in DataRowStore and are skipped.
            for (int i = 0; i < this.MembershipEntries.Length; i++)
            {
                if (!this.MembershipEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.MembershipEntries[i].Delete();
                }
            }

            for (int i = 0; i < this.MembershipDeletedEntries.Length; i++)
            {
                if (!this.MembershipDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.MembershipDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// This function executes the changes on the internal dataset
        /// </summary>
        public virtual void SetForeignKey(int valueGroupID)
        {
            // Gives every current entry the same GroupID; deleted entries are left alone. Only the
            // entry fields change here, and rows receive the value on the next UpdateDataSet.
            for (int i = 0; i < this.MembershipEntries.Length; i++)
            {
                this.MembershipEntries[i].SetForeignKey(valueGroupID);
            }
        }

        #endregion

        #region inner classes

        /// <summary>
        /// Serializable snapshot of one membership row: user, group and position values, their
        /// _Is_Null flags, and m_DataRowId as the link to a stored row.
        /// </summary>
        [DataContract()]
        public class TMembershipEntry
        {
            #region data members
            /// <summary>
            /// Key returned by DataRowStore.Add when the entry was built for update; Guid.Empty
            /// marks a value-only entry.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;
            [DataMember()]
            public int m_UserID;
            [DataMember()]
            public bool m_UserID_Is_Null;
            [DataMember()]
            public int m_GroupID;
            [DataMember()]
            public bool m_GroupID_Is_Null;
            [DataMember()]
            public int m_Position;
            [DataMember()]
            public bool m_Position_Is_Null;
            #endregion

            #region constructor
            /// <summary>
            /// All fields keep their defaults, so m_DataRowId is Guid.Empty and UpdateDataSet would
            /// insert this entry.
            /// </summary>
            public TMembershipEntry()
            {
            }

            public TMembershipEntry(DataSetGroups.MembershipRow dataRow)
            {
                this.Init(dataRow, true);
            }
            public TMembershipEntry(DataSetGroups.MembershipRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }
            #endregion

            #region Instance Methods

            /// <summary>
            /// This function intilizes the local instance of TMembershipEntry with the MembershipRow.
            /// If forUpdate is true then the datarow is binded with the TMembershipEntry instance.
            /// If forUpdate is false then the datarow is copied(values only) into the TMembershipEntry instance.
            /// </summary>
            /// <param name="dataRow">MembershipRow</param>
            public virtual void Init(DataSetGroups.MembershipRow dataRow)
            {
                this.Init(dataRow, true);
            }
            public virtual void Init(DataSetGroups.MembershipRow dataRow, bool forUpdate)
            {
                // Binding stores the row and keeps only the Guid, so the entry can be serialized
                // while the row stays where it is.
                if (forUpdate)
                {
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    this.m_DataRowId = Guid.Empty;
                }
                // The three columns are read without null checks; a DBNull value makes the typed
                // getter throw StrongTypingException, and the _Is_Null flags are left at false.
                this.m_UserID = (int)dataRow.UserID;
                this.m_GroupID = (int)dataRow.GroupID;
                this.m_Position = (int)dataRow.Position;
            }

            /// <summary>
            /// This function creates a new MembershipRow in the given MembershipDataTable
            /// The datarow is intilized with the values of this TMembershipEntry instance.
            /// </summary>
            /// <param name="dataTable">MembershipDataTable</param>        
            /// <returns>MembershipRow</returns>
            public virtual DataSetGroups.MembershipRow CreateDataRow(DataSetGroups.MembershipDataTable dataTable)
            {
                // All three columns are copied, so a GroupID set through SetForeignKey reaches the
                // new row.
                DataSetGroups.MembershipRow dataRow = dataTable.NewMembershipRow();
                dataRow.UserID = this.m_UserID;

                dataRow.GroupID = this.m_GroupID;

                dataRow.Position = this.m_Position;

                return dataRow;
            }

            /// <summary>
            /// This function changes the MembershipRow values according to this TMembershipEntry instance
            /// </summary>
            /// <param name="dataRow">DataSetGroups.MembershipRow</param>        
            internal virtual void ExecuteChanges(ref DataSetGroups.MembershipRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// Example: an entry holding UserID 5, GroupID 7 and Position 2, compared with a row
            /// holding 5, 3 and 2, assigns only GroupID, so only that column gets a proposed
            /// change.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetGroups.MembershipRow dataRow, bool SetNull)
            {
                DataSetGroups ds = (DataSetGroups)dataRow.Table.DataSet;
                try
                {
                    if (!this.m_UserID.Equals(dataRow.UserID))
                    {
                        dataRow.UserID =
                         (int)(m_UserID);
                    }
                    if (!this.m_GroupID.Equals(dataRow.GroupID))
                    {
                        dataRow.GroupID =
                         (int)(m_GroupID);
                    }
                    if (!this.m_Position.Equals(dataRow.Position))
                    {
                        dataRow.Position =
                         (int)(m_Position);
                    }
                }
                catch (Exception)
                {
                    // RejectChanges undoes every pending edit on the row, not just this call's,
                    // and it detaches an Added row, after which GetBoundDataRow reports the entry
                    // as stale.
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    throw;
                }
            }

            /// <summary>
            /// This function returns the datarow that is bound to the TMembershipEntry  instance.
            /// </summary>            
            /// <returns>DataSetGroups.MembershipRow</returns>
            public virtual DataSetGroups.MembershipRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }
            /// <summary>
            /// UpdateDataSet and Delete reach this with applyChanges true, so fetching the row also
            /// brings it in line with the entry.
            /// </summary>
            public virtual DataSetGroups.MembershipRow GetBoundDataRow(bool applyChanges)
            {
                DataSetGroups.MembershipRow dataRow = (DataSetGroups.MembershipRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
                // A detached row was taken out of its table, so the entry can no longer be applied
                // and is reported with SDBConcurrencyException.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TMembershipEntry is no longer valid.", false);
                }
                else if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    // Changes are skipped for a Deleted row, whose values can no longer be set.
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// This function returns the dataset to which the TMembershipEntry is bound.
            /// </summary>            
            /// <returns>DataSetGroups</returns>
            public virtual DataSetGroups GetBoundDataSet()
            {
                // Failures in the key lookup or in the row-to-DataSet chain are all reported as
                // SDBConcurrencyException, without the original exception.
                try
                {
                    return (DataSetGroups)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TMembershipEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// This function returns an unbinded datarow. That is, the datarow is not part of a dataset.
            /// </summary>            
            /// <returns>DataSetGroups.MembershipRow</returns>
            public virtual DataSetGroups.MembershipRow GetUnboundDataRow()
            {
                // A new, empty DataSetGroups only supplies the schema; the row is never added, so
                // it stays detached.
                DataSetGroups dataSet = new DataSetGroups();
                return CreateDataRow(dataSet.Membership);
            }

            /// <summary>
            /// This function accepts a dataset and adds a TMembershipEntry instance to it
            /// </summary>
            /// <param name="dataSet">DataSetGroups</param>
            /// <returns>DataSetGroups.MembershipRow</returns>            
            public virtual DataSetGroups.MembershipRow AddToDataSet(ref DataSetGroups dataSet)
            {
                // The new row is in Added state; the entry's m_DataRowId is left as it was.
                DataSetGroups.MembershipRow dataRow = CreateDataRow(dataSet.Membership);
                dataSet.Membership.AddMembershipRow(dataRow);
                return dataRow;
            }

            /// <summary>
            /// This function executes the change(delete) on the dataset bound to this TMembershipEntry instance.
            /// </summary>
            public virtual void Delete()
            {
                // The entry's values are written into the row first, then the row is deleted; an
                // Added row is detached rather than marked Deleted.
                DataSetGroups.MembershipRow dataRow = GetBoundDataRow();
                dataRow.Delete();
            }

            /// <summary>
            /// This function executes the changes on the dataset bound to this TMembershipEntry instance.
            /// </summary>
            public virtual void SetForeignKey(int valueGroupID)
            {
                // Only the field changes. A bound row receives it the next time
                // GetBoundDataRow(true) runs, and a value-only entry carries it into the row that
                // AddToDataSet creates.
                this.m_GroupID = valueGroupID;
            }
            #endregion
        }



        #endregion

    }

    #endregion

}
