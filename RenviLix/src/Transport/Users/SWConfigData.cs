/*
 * Wraps the Membership, ParallelCalls and PhoneBook tables of a DataSetUser in data-contract
 * classes that can be serialized and later written back to a dataset. Each Enum class turns table
 * rows into an array of Entry objects. With forUpdate true, each entry registers its source row in
 * DataRowStore and keeps the Guid it gets back; with forUpdate false the Guid stays empty and the
 * entry is a plain copy. UpdateDataSet later walks the arrays: entries with an empty Guid become
 * new rows in the given dataset, bound entries push their values onto the stored row through
 * GetBoundDataRow and ExecuteChanges, and bound entries in the deleted array have their rows
 * deleted.
 */
#pragma warning disable 1591

namespace RenviLix.Transport.Users {
    
    
    /// <summary>
    ///Object oriented representation of LanvaNex.Datamanager.DataSetUser.Membership
    ///</summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TMembershipEnum : RenviLix.Transport.TEnum {
        
        /// <summary>
        /// Entries built from the source rows, in the order the rows were read. UpdateDataSet,
        /// Delete and SetForeignKey work from this array, not from objectList.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TMembershipEnum.TMembershipEntry[] MembershipEntries;
        
        /// <summary>
        /// Entries whose stored rows are removed by UpdateDataSet and Delete. The row-reading
        /// constructors set it to an empty array, so deletions happen only after a caller assigns
        /// entries to it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TMembershipEnum.TMembershipEntry[] MembershipDeletedEntries;
        
        /// <summary>
        /// Leaves both arrays null. UpdateDataSet, Delete and SetForeignKey read their Length, so
        /// both arrays must be assigned before any of those methods is called.
        /// </summary>
        public TMembershipEnum() {
        }
        
        /// <summary>
        /// Binds every row of the Membership table, because forUpdate is passed as true.
        /// </summary>
        public TMembershipEnum(LanvaNex.Datamanager.DataSetUser dataSet) 
            : 
                this(dataSet, true) {
        }
        
        /// <summary>
        /// Wraps each row of dataSet.Membership in an entry, then copies objectList into
        /// MembershipEntries. Example: a table with 3 rows and forUpdate false gives 3 entries
        /// whose m_DataRowId is Guid.Empty, so a later UpdateDataSet adds 3 new rows instead of
        /// updating these.
        /// </summary>
        public TMembershipEnum(LanvaNex.Datamanager.DataSetUser dataSet, bool forUpdate) {
            int e = 0;
            for (e = 0; (e < dataSet.Membership.Rows.Count); e = (e + 1)) {
                this.objectList.Add(new TMembershipEnum.TMembershipEntry(((LanvaNex.Datamanager.DataSetUser.MembershipRow)(dataSet.Membership.Rows[e])), forUpdate));
            }
            // The array is sized from objectList after the fill, so it holds exactly what the list
            // holds at this point, in the same order.
            this.MembershipEntries = new TMembershipEnum.TMembershipEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.MembershipEntries[e] = ((TMembershipEnum.TMembershipEntry)(this.objectList[e]));
            }
            this.MembershipDeletedEntries = new TMembershipEnum.TMembershipEntry[0];
        }
        
        /// <summary>
        /// Each element must be a MembershipRow or the cast throws InvalidCastException. Entries
        /// are bound, because the single-argument entry constructor passes forUpdate as true.
        /// </summary>
        public TMembershipEnum(System.Data.DataRow[] rows) {
            int e = 0;
            for (e = 0; (e < rows.Length); e = (e + 1)) {
                this.objectList.Add(new TMembershipEnum.TMembershipEntry(((LanvaNex.Datamanager.DataSetUser.MembershipRow)(rows[e]))));
            }
            this.MembershipEntries = new TMembershipEnum.TMembershipEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.MembershipEntries[e] = ((TMembershipEnum.TMembershipEntry)(this.objectList[e]));
            }
            this.MembershipDeletedEntries = new TMembershipEnum.TMembershipEntry[0];
        }
        
        /// <summary>
        /// Works like the previous constructor but lets the caller choose binding. With forUpdate
        /// false, no row is registered in DataRowStore.
        /// </summary>
        public TMembershipEnum(System.Data.DataRow[] rows, bool forUpdate) {
            int e = 0;
            for (e = 0; (e < rows.Length); e = (e + 1)) {
                this.objectList.Add(new TMembershipEnum.TMembershipEntry(((LanvaNex.Datamanager.DataSetUser.MembershipRow)(rows[e])), forUpdate));
            }
            this.MembershipEntries = new TMembershipEnum.TMembershipEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.MembershipEntries[e] = ((TMembershipEnum.TMembershipEntry)(this.objectList[e]));
            }
            this.MembershipDeletedEntries = new TMembershipEnum.TMembershipEntry[0];
        }
        
        /// <summary>
        /// <para>
        /// Sets dataset to what it is suppossed to be after the Set-/InitWorkDataset if no further changes will be made.
        /// The resulting (bound) rows can be accessed using the *Entry.GetBoundDataRow() function
        /// </para>
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetUser ds) {
            int i = 0;
            for (i = 0; (i < this.MembershipEntries.Length); i = (i + 1)) {
                // An empty id marks an entry that was never bound, either built with forUpdate
                // false or made through the parameterless constructor. A new row is built from its
                // fields and added to ds. Bound entries instead reach their stored row, which may
                // belong to a dataset other than ds.
                if (this.MembershipEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
                    this.MembershipEntries[i].AddToDataSet(ref ds);
                }
                else {
                    // The return value is ignored; the call matters for its side effect, since
                    // GetBoundDataRow(true) copies the entry's fields onto the stored row through
                    // ExecuteChanges. It throws SDBConcurrencyException if the stored row has
                    // become detached.
                    this.MembershipEntries[i].GetBoundDataRow();
                }
            }
            // Deletions run after all additions and updates above. Deleted entries with an empty
            // id have no stored row and are skipped.
            for (i = 0; (i < this.MembershipDeletedEntries.Length); i = (i + 1)) {
                if ((this.MembershipDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.MembershipDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// <para>
        /// Deletes the corresponding rows in the bound dataset.
        /// </para>
        /// </summary>
        public virtual void Delete() {
            int i = 0;
            for (i = 0; (i < this.MembershipEntries.Length); i = (i + 1)) {
                // Only bound entries have a stored row to delete; unbound entries in either array
                // are passed over.
                if ((this.MembershipEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.MembershipEntries[i].Delete();
                }
            }
            for (i = 0; (i < this.MembershipDeletedEntries.Length); i = (i + 1)) {
                if ((this.MembershipDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.MembershipDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// Overwrites m_UserID on the live entries only, not on the deleted ones. The rows see the
        /// new value only when the entries are written back, because AddToDataSet and
        /// ExecuteChanges copy m_UserID onto the row.
        /// </summary>
        public virtual void SetForeignKey(int valueUserID) {
            for (int i = 0; (i < this.MembershipEntries.Length); i = (i + 1)) {
                this.MembershipEntries[i].SetForeignKey(valueUserID);
            }
        }
        
        /// <summary>
        ///Object oriented representation of LanvaNex.Datamanager.DataSetUser.MembershipRow
        ///</summary>
        [System.Runtime.Serialization.DataContractAttribute()]
        public class TMembershipEntry {
            
            /// <summary>
            /// Key into DataRowStore.Instance for the row this entry was read from. Guid.Empty
            /// means the entry is not bound to a row.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Guid m_DataRowId;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_UserID;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_UserID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_GroupID;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_GroupID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_Position;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Position_Is_Null;
            
            public TMembershipEntry() {
            }
            
            public TMembershipEntry(LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public TMembershipEntry(LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow, bool forUpdate) {
                this.Init(dataRow, forUpdate);
            }
            
            public virtual void Init(LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public virtual void Init(LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow, bool forUpdate) {
                // With forUpdate true, the row is stored and the returned Guid is kept, so
                // GetBoundDataRow can find the same row later. The column values are copied in
                // either case.
                if (forUpdate) {
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                }
                else {
                    this.m_DataRowId = System.Guid.Empty;
                }
                this.m_UserID = dataRow.UserID;
                this.m_GroupID = dataRow.GroupID;
                this.m_Position = dataRow.Position;
            }
            
            /// <summary>
            /// Builds a detached row through NewMembershipRow with all three values copied. The row
            /// is not part of the table until a caller adds it, as AddToDataSet does.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.MembershipRow CreateDataRow(LanvaNex.Datamanager.DataSetUser.MembershipDataTable dataTable) {
                LanvaNex.Datamanager.DataSetUser.MembershipRow d = dataTable.NewMembershipRow();
                d.UserID = this.m_UserID;
                d.GroupID = this.m_GroupID;
                d.Position = this.m_Position;
                return d;
            }
            
            /// <summary><para>
            /// Executes all changes from unbound rows.
            /// </para>
            /// <para>
            /// This effectively copies data from the unbound dataset and sets the bound rows columns accordingly.
            /// </para></summary>
            /// <remarks>
            /// For internal use
            /// </remarks>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow) {
                this.ExecuteChanges(ref dataRow, true);
            }
            
            /// <summary><para>
            /// Executes all changes from unbound rows.
            /// </para>
            /// <para>
            /// This effectively copies data from the unbound dataset and sets the bound rows columns accordingly.
            /// </para></summary>
            /// <remarks>
            /// For internal use
            /// </remarks>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow, bool SetNull) {
                LanvaNex.Datamanager.DataSetUser ds = ((LanvaNex.Datamanager.DataSetUser)(dataRow.Table.DataSet));
                try {
                    // Each column is written only when its value differs from the entry's, so
                    // columns that already match are not written. Example: entry m_Position 2
                    // against row Position 2 leaves Position alone, while m_GroupID 5 against row
                    // GroupID 4 writes 5.
                    if ((this.m_UserID.Equals(dataRow.UserID) != true)) {
                        dataRow.UserID = this.m_UserID;
                    }
                    if ((this.m_GroupID.Equals(dataRow.GroupID) != true)) {
                        dataRow.GroupID = this.m_GroupID;
                    }
                    if ((this.m_Position.Equals(dataRow.Position) != true)) {
                        dataRow.Position = this.m_Position;
                    }
                }
                    /* Take over DataSet ConstraintException */
                catch (System.Exception) {
                    // If writing fails, for instance on a constraint violation raised by the
                    // dataset, RejectChanges returns the row to its values as of the last
                    // AcceptChanges. This drops every pending edit on that row, not only the ones
                    // made here, and the original exception is then rethrown.
                    if ((dataRow != null)) {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary><para>
            /// Gets the bound dataRow based on the <see cref="m_DataRowId"/> member
            /// </para></summary>
            public virtual LanvaNex.Datamanager.DataSetUser.MembershipRow GetBoundDataRow() {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary><para>
            /// Gets the bound dataRow based on the <see cref="m_DataRowId"/> member
            /// </para></summary>
            public virtual LanvaNex.Datamanager.DataSetUser.MembershipRow GetBoundDataRow(bool applyChanges) {
                LanvaNex.Datamanager.DataSetUser.MembershipRow d = ((LanvaNex.Datamanager.DataSetUser.MembershipRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A detached row is no longer in its table, for example an added row that was
                // later deleted. The entry can then no longer be written back, so a concurrency
                // exception is raised.
                if ((d.RowState == System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TMembershipEntry is no longer valid.", false);
                }
                // The values of a deleted row cannot be read or set, so changes are applied only
                // to rows in other states. A deleted row is still returned to the caller.
                if ((applyChanges && (d.RowState != System.Data.DataRowState.Deleted))) {
                    this.ExecuteChanges(ref d);
                }
                return d;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser GetBoundDataSet() {
                LanvaNex.Datamanager.DataSetUser dataSet = null;
                try {
                    // Any exception along the lookup chain is turned into SDBConcurrencyException.
                    // Unlike GetBoundDataRow, this method does not check the row state.
                    dataSet = ((LanvaNex.Datamanager.DataSetUser)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TMembershipEntry is no longer valid.", false);
                }
                return dataSet;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser.MembershipRow GetUnboundDataRow() {
                // Builds the row in a new, empty DataSetUser. The result is detached, independent
                // of any bound dataset, and reflects the entry's current fields.
                LanvaNex.Datamanager.DataSetUser dataSet = new LanvaNex.Datamanager.DataSetUser();
                return this.CreateDataRow(dataSet.Membership);
            }
            
            /// <summary>
            /// <para>
            /// Adds a new row built from this entry to the selected dataset (in <paramref name="dataSet"/> parameter).
            /// </para>
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.MembershipRow AddToDataSet(ref LanvaNex.Datamanager.DataSetUser dataSet) {
                // The new row is added to the given table, but m_DataRowId is not changed, so the
                // entry stays unbound after this call.
                LanvaNex.Datamanager.DataSetUser.MembershipRow dataRow = this.CreateDataRow(dataSet.Membership);
                dataSet.Membership.AddMembershipRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// <para>
            /// Deletes the corresponding row in the bound dataset.
            /// </para>
            /// </summary>
            public virtual void Delete() {
                // GetBoundDataRow() applies pending field changes before the delete and throws if
                // the stored row is detached. Deleting a row added since the last AcceptChanges
                // detaches it; other rows are marked Deleted.
                this.GetBoundDataRow().Delete();
            }
            
            public virtual void SetForeignKey(int valueUserID) {
                // Only the field changes here; the row picks up the new value on the next write
                // back.
                this.m_UserID = valueUserID;
            }
        }
    }
    
    /// <summary>
    ///Object oriented representation of LanvaNex.Datamanager.DataSetUser.ParallelCalls
    ///</summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TParallelCallEnum : RenviLix.Transport.TEnum {
        
        /// <summary>
        /// Live entries for the ParallelCalls table, in table order, as filled by the row-reading
        /// constructors.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TParallelCallEnum.TParallelCallEntry[] ParallelCallsEntries;
        
        /// <summary>
        /// Entries whose stored rows are deleted by UpdateDataSet and Delete. The row-reading
        /// constructors leave it as an empty array.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TParallelCallEnum.TParallelCallEntry[] ParallelCallsDeletedEntries;
        
        /// <summary>
        /// Both arrays stay null here and must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey, which all read their Length.
        /// </summary>
        public TParallelCallEnum() {
        }
        
        /// <summary>
        /// Binds every row of the ParallelCalls table by passing forUpdate as true.
        /// </summary>
        public TParallelCallEnum(LanvaNex.Datamanager.DataSetUser dataSet) 
            : 
                this(dataSet, true) {
        }
        
        /// <summary>
        /// Example: 2 rows read with forUpdate true give 2 entries, each holding the Guid that
        /// DataRowStore returned for its row. With false, both ids are Guid.Empty.
        /// </summary>
        public TParallelCallEnum(LanvaNex.Datamanager.DataSetUser dataSet, bool forUpdate) {
            int e = 0;
            for (e = 0; (e < dataSet.ParallelCalls.Rows.Count); e = (e + 1)) {
                this.objectList.Add(new TParallelCallEnum.TParallelCallEntry(((LanvaNex.Datamanager.DataSetUser.ParallelCallsRow)(dataSet.ParallelCalls.Rows[e])), forUpdate));
            }
            this.ParallelCallsEntries = new TParallelCallEnum.TParallelCallEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.ParallelCallsEntries[e] = ((TParallelCallEnum.TParallelCallEntry)(this.objectList[e]));
            }
            this.ParallelCallsDeletedEntries = new TParallelCallEnum.TParallelCallEntry[0];
        }
        
        /// <summary>
        /// Each element is cast to ParallelCallsRow and bound to the store, since the
        /// single-argument entry constructor uses forUpdate true.
        /// </summary>
        public TParallelCallEnum(System.Data.DataRow[] rows) {
            int e = 0;
            for (e = 0; (e < rows.Length); e = (e + 1)) {
                this.objectList.Add(new TParallelCallEnum.TParallelCallEntry(((LanvaNex.Datamanager.DataSetUser.ParallelCallsRow)(rows[e]))));
            }
            this.ParallelCallsEntries = new TParallelCallEnum.TParallelCallEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.ParallelCallsEntries[e] = ((TParallelCallEnum.TParallelCallEntry)(this.objectList[e]));
            }
            this.ParallelCallsDeletedEntries = new TParallelCallEnum.TParallelCallEntry[0];
        }
        
        /// <summary>
        /// Lets the caller decide whether the rows are registered in DataRowStore.
        /// </summary>
        public TParallelCallEnum(System.Data.DataRow[] rows, bool forUpdate) {
            int e = 0;
            for (e = 0; (e < rows.Length); e = (e + 1)) {
                this.objectList.Add(new TParallelCallEnum.TParallelCallEntry(((LanvaNex.Datamanager.DataSetUser.ParallelCallsRow)(rows[e])), forUpdate));
            }
            this.ParallelCallsEntries = new TParallelCallEnum.TParallelCallEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.ParallelCallsEntries[e] = ((TParallelCallEnum.TParallelCallEntry)(this.objectList[e]));
            }
            this.ParallelCallsDeletedEntries = new TParallelCallEnum.TParallelCallEntry[0];
        }
        
        /// <summary>
        /// <para>
        /// Sets dataset to what it is suppossed to be after the Set-/InitWorkDataset if no further changes will be made.
        /// The resulting (bound) rows can be accessed using the *Entry.GetBoundDataRow() function
        /// </para>
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetUser ds) {
            int i = 0;
            for (i = 0; (i < this.ParallelCallsEntries.Length); i = (i + 1)) {
                // Unbound entries are added as new ParallelCalls rows. These rows do not take
                // EntryID from the entry, because CreateDataRow does not copy it.
                if (this.ParallelCallsEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
                    this.ParallelCallsEntries[i].AddToDataSet(ref ds);
                }
                else {
                    // Called for its side effect of copying UserID and Number onto the stored row.
                    this.ParallelCallsEntries[i].GetBoundDataRow();
                }
            }
            // Runs after every live entry has been handled. Entries with an empty id have no
            // stored row to delete.
            for (i = 0; (i < this.ParallelCallsDeletedEntries.Length); i = (i + 1)) {
                if ((this.ParallelCallsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.ParallelCallsDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// <para>
        /// Deletes the corresponding rows in the bound dataset.
        /// </para>
        /// </summary>
        public virtual void Delete() {
            int i = 0;
            for (i = 0; (i < this.ParallelCallsEntries.Length); i = (i + 1)) {
                // Deletes the stored row of each bound live entry, then of each bound deleted
                // entry.
                if ((this.ParallelCallsEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.ParallelCallsEntries[i].Delete();
                }
            }
            for (i = 0; (i < this.ParallelCallsDeletedEntries.Length); i = (i + 1)) {
                if ((this.ParallelCallsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.ParallelCallsDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// Sets the UserID on live entries only. The value reaches the rows through CreateDataRow
        /// or ExecuteChanges during a later UpdateDataSet.
        /// </summary>
        public virtual void SetForeignKey(int valueUserID) {
            for (int i = 0; (i < this.ParallelCallsEntries.Length); i = (i + 1)) {
                this.ParallelCallsEntries[i].SetForeignKey(valueUserID);
            }
        }
        
        /// <summary>
        ///Object oriented representation of LanvaNex.Datamanager.DataSetUser.ParallelCallsRow
        ///</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        [System.Runtime.Serialization.DataContractAttribute()]
        public class TParallelCallEntry {
            
            /// <summary>
            /// Guid.Empty unless Init was called with forUpdate true, in which case it is the
            /// DataRowStore key of the source row.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Guid m_DataRowId;
            
            /// <summary>
            /// Copied from the row by Init but never written back: neither CreateDataRow nor
            /// ExecuteChanges sets EntryID on a row.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_EntryID;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EntryID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_UserID;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_UserID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_Number;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Number_Is_Null;
            
            public TParallelCallEntry() {
            }
            
            public TParallelCallEntry(LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public TParallelCallEntry(LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow, bool forUpdate) {
                this.Init(dataRow, forUpdate);
            }
            
            public virtual void Init(LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public virtual void Init(LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow, bool forUpdate) {
                // Binding stores the row and keeps its Guid; otherwise the entry just copies the
                // three values.
                if (forUpdate) {
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                }
                else {
                    this.m_DataRowId = System.Guid.Empty;
                }
                this.m_EntryID = dataRow.EntryID;
                this.m_UserID = dataRow.UserID;
                this.m_Number = dataRow.Number;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser.ParallelCallsRow CreateDataRow(LanvaNex.Datamanager.DataSetUser.ParallelCallsDataTable dataTable) {
                // Only UserID and Number are copied into the new detached row. EntryID keeps
                // whatever NewParallelCallsRow gives it.
                LanvaNex.Datamanager.DataSetUser.ParallelCallsRow d = dataTable.NewParallelCallsRow();
                d.UserID = this.m_UserID;
                d.Number = this.m_Number;
                return d;
            }
            
            /// <summary><para>
            /// Executes all changes from unbound rows.
            /// </para>
            /// <para>
            /// This effectively copies data from the unbound dataset and sets the bound rows columns accordingly.
            /// </para></summary>
            /// <remarks>
            /// For internal use
            /// </remarks>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow) {
                this.ExecuteChanges(ref dataRow, true);
            }
            
            /// <summary><para>
            /// Executes all changes from unbound rows.
            /// </para>
            /// <para>
            /// This effectively copies data from the unbound dataset and sets the bound rows columns accordingly.
            /// </para></summary>
            /// <remarks>
            /// For internal use
            /// </remarks>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow, bool SetNull) {
                LanvaNex.Datamanager.DataSetUser ds = ((LanvaNex.Datamanager.DataSetUser)(dataRow.Table.DataSet));
                try {
                    // UserID and Number are compared and written one by one, so columns that
                    // already match are not written. EntryID is never touched.
                    if ((this.m_UserID.Equals(dataRow.UserID) != true)) {
                        dataRow.UserID = this.m_UserID;
                    }
                    // string.Equals compares ordinally and is case-sensitive. Example: entry
                    // "123A" against row "123a" counts as a change and is written.
                    if ((this.m_Number.Equals(dataRow.Number) != true)) {
                        dataRow.Number = this.m_Number;
                    }
                }
                    /* Take over DataSet ConstraintException */
                catch (System.Exception) {
                    // RejectChanges rolls back every pending edit on the row, not just those from
                    // this call, before the exception goes on to the caller.
                    if ((dataRow != null)) {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary><para>
            /// Gets the bound dataRow based on the <see cref="m_DataRowId"/> member
            /// </para></summary>
            public virtual LanvaNex.Datamanager.DataSetUser.ParallelCallsRow GetBoundDataRow() {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary><para>
            /// Gets the bound dataRow based on the <see cref="m_DataRowId"/> member
            /// </para></summary>
            public virtual LanvaNex.Datamanager.DataSetUser.ParallelCallsRow GetBoundDataRow(bool applyChanges) {
                LanvaNex.Datamanager.DataSetUser.ParallelCallsRow d = ((LanvaNex.Datamanager.DataSetUser.ParallelCallsRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A row that has left its table can no longer receive changes, so the entry is
                // reported as invalid.
                if ((d.RowState == System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TParallelCallEntry is no longer valid.", false);
                }
                // Deleted rows are returned as they are, because their column values cannot be
                // set.
                if ((applyChanges && (d.RowState != System.Data.DataRowState.Deleted))) {
                    this.ExecuteChanges(ref d);
                }
                return d;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser GetBoundDataSet() {
                LanvaNex.Datamanager.DataSetUser dataSet = null;
                try {
                    // Every failure in this lookup surfaces as SDBConcurrencyException; the row
                    // state is not checked here.
                    dataSet = ((LanvaNex.Datamanager.DataSetUser)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TParallelCallEntry is no longer valid.", false);
                }
                return dataSet;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser.ParallelCallsRow GetUnboundDataRow() {
                // The throwaway dataset makes the returned row detached and unrelated to the bound
                // row.
                LanvaNex.Datamanager.DataSetUser dataSet = new LanvaNex.Datamanager.DataSetUser();
                return this.CreateDataRow(dataSet.ParallelCalls);
            }
            
            /// <summary>
            /// <para>
            /// Adds a new row built from this entry to the selected dataset (in <paramref name="dataSet"/> parameter).
            /// </para>
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.ParallelCallsRow AddToDataSet(ref LanvaNex.Datamanager.DataSetUser dataSet) {
                // m_DataRowId stays as it was, so a second UpdateDataSet on the same unbound entry
                // adds another row.
                LanvaNex.Datamanager.DataSetUser.ParallelCallsRow dataRow = this.CreateDataRow(dataSet.ParallelCalls);
                dataSet.ParallelCalls.AddParallelCallsRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// <para>
            /// Deletes the corresponding row in the bound dataset.
            /// </para>
            /// </summary>
            public virtual void Delete() {
                // Pending changes are applied first, then the stored row is deleted; a detached
                // row throws instead.
                this.GetBoundDataRow().Delete();
            }
            
            public virtual void SetForeignKey(int valueUserID) {
                // The row sees this only when the entry is written back.
                this.m_UserID = valueUserID;
            }
        }
    }
    
    /// <summary>
    ///Object oriented representation of LanvaNex.Datamanager.DataSetUser.PhoneBook
    ///</summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TPhoneBookEnum : RenviLix.Transport.TEnum {
        
        /// <summary>
        /// Live entries for the PhoneBook table, in the order the rows were read.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TPhoneBookEnum.TPhoneBookEntry[] PhoneBookEntries;
        
        /// <summary>
        /// Entries whose stored rows are deleted by UpdateDataSet and Delete. The row-reading
        /// constructors set it to an empty array.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TPhoneBookEnum.TPhoneBookEntry[] PhoneBookDeletedEntries;
        
        /// <summary>
        /// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey is called.
        /// </summary>
        public TPhoneBookEnum() {
        }
        
        /// <summary>
        /// Binds every PhoneBook row by passing forUpdate as true.
        /// </summary>
        public TPhoneBookEnum(LanvaNex.Datamanager.DataSetUser dataSet) 
            : 
                this(dataSet, true) {
        }
        
        /// <summary>
        /// Example: a PhoneBook table with 4 rows gives 4 entries; with forUpdate false none of
        /// them is registered in DataRowStore.
        /// </summary>
        public TPhoneBookEnum(LanvaNex.Datamanager.DataSetUser dataSet, bool forUpdate) {
            int e = 0;
            for (e = 0; (e < dataSet.PhoneBook.Rows.Count); e = (e + 1)) {
                this.objectList.Add(new TPhoneBookEnum.TPhoneBookEntry(((LanvaNex.Datamanager.DataSetUser.PhoneBookRow)(dataSet.PhoneBook.Rows[e])), forUpdate));
            }
            this.PhoneBookEntries = new TPhoneBookEnum.TPhoneBookEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.PhoneBookEntries[e] = ((TPhoneBookEnum.TPhoneBookEntry)(this.objectList[e]));
            }
            this.PhoneBookDeletedEntries = new TPhoneBookEnum.TPhoneBookEntry[0];
        }
        
        /// <summary>
        /// Each element must be a PhoneBookRow. Entries are bound through the single-argument entry
        /// constructor.
        /// </summary>
        public TPhoneBookEnum(System.Data.DataRow[] rows) {
            int e = 0;
            for (e = 0; (e < rows.Length); e = (e + 1)) {
                this.objectList.Add(new TPhoneBookEnum.TPhoneBookEntry(((LanvaNex.Datamanager.DataSetUser.PhoneBookRow)(rows[e]))));
            }
            this.PhoneBookEntries = new TPhoneBookEnum.TPhoneBookEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.PhoneBookEntries[e] = ((TPhoneBookEnum.TPhoneBookEntry)(this.objectList[e]));
            }
            this.PhoneBookDeletedEntries = new TPhoneBookEnum.TPhoneBookEntry[0];
        }
        
        /// <summary>
        /// Same as the previous constructor, with binding chosen by forUpdate.
        /// </summary>
        public TPhoneBookEnum(System.Data.DataRow[] rows, bool forUpdate) {
            int e = 0;
            for (e = 0; (e < rows.Length); e = (e + 1)) {
                this.objectList.Add(new TPhoneBookEnum.TPhoneBookEntry(((LanvaNex.Datamanager.DataSetUser.PhoneBookRow)(rows[e])), forUpdate));
            }
            this.PhoneBookEntries = new TPhoneBookEnum.TPhoneBookEntry[this.objectList.Count];
            for (e = 0; (e < this.objectList.Count); e = (e + 1)) {
                this.PhoneBookEntries[e] = ((TPhoneBookEnum.TPhoneBookEntry)(this.objectList[e]));
            }
            this.PhoneBookDeletedEntries = new TPhoneBookEnum.TPhoneBookEntry[0];
        }
        
        /// <summary>
        /// <para>
        /// Sets dataset to what it is suppossed to be after the Set-/InitWorkDataset if no further changes will be made.
        /// The resulting (bound) rows can be accessed using the *Entry.GetBoundDataRow() function
        /// </para>
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetUser ds) {
            int i = 0;
            for (i = 0; (i < this.PhoneBookEntries.Length); i = (i + 1)) {
                // Unbound entries become new PhoneBook rows in ds. Bound entries get their values
                // copied onto the stored row, null flags included.
                if (this.PhoneBookEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
                    this.PhoneBookEntries[i].AddToDataSet(ref ds);
                }
                else {
                    this.PhoneBookEntries[i].GetBoundDataRow();
                }
            }
            // Bound deleted entries are removed after all live entries have been handled.
            for (i = 0; (i < this.PhoneBookDeletedEntries.Length); i = (i + 1)) {
                if ((this.PhoneBookDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.PhoneBookDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// <para>
        /// Deletes the corresponding rows in the bound dataset.
        /// </para>
        /// </summary>
        public virtual void Delete() {
            int i = 0;
            for (i = 0; (i < this.PhoneBookEntries.Length); i = (i + 1)) {
                // This method has no empty-id check: every entry in both arrays is deleted through
                // its bound row.
                this.PhoneBookEntries[i].Delete();
            }
            for (i = 0; (i < this.PhoneBookDeletedEntries.Length); i = (i + 1)) {
                this.PhoneBookDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        /// Calls each live entry's parameterless SetForeignKey; no key value is passed in.
        /// </summary>
        public virtual void SetForeignKey() {
            for (int i = 0; (i < this.PhoneBookEntries.Length); i = (i + 1)) {
                this.PhoneBookEntries[i].SetForeignKey();
            }
        }
        
        /// <summary>
        ///Object oriented representation of LanvaNex.Datamanager.DataSetUser.PhoneBookRow
        ///</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        [System.Runtime.Serialization.DataContractAttribute()]
        public class TPhoneBookEntry {
            
            /// <summary>
            /// DataRowStore key of the source row, or Guid.Empty for an entry that is not bound.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Guid m_DataRowId;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_UserID;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_UserID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_Name;
            
            /// <summary>
            /// True when the row's Name column is DBNull. In that case Init does not copy m_Name
            /// from the row, and CreateDataRow and ExecuteChanges treat the column as null.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Name_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_Number;
            
            /// <summary>
            /// Same role as m_Name_Is_Null, for Number.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Number_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_SearchNumber;
            
            /// <summary>
            /// Same role as m_Name_Is_Null, for SearchNumber.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_SearchNumber_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_EntryID;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EntryID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Hide;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Hide_Is_Null;
            
            public TPhoneBookEntry() {
            }
            
            public TPhoneBookEntry(LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public TPhoneBookEntry(LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow, bool forUpdate) {
                this.Init(dataRow, forUpdate);
            }
            
            public virtual void Init(LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public virtual void Init(LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow, bool forUpdate) {
                // Binding stores the row and keeps its Guid; otherwise the id is empty and the
                // entry is a plain copy.
                if (forUpdate) {
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                }
                else {
                    this.m_DataRowId = System.Guid.Empty;
                }
                this.m_UserID = dataRow.UserID;
                // The null flag is read first and the value copied only when the flag is false,
                // because reading a null column through the typed property throws
                // StrongTypingException.
                this.m_Name_Is_Null = dataRow.IsNameNull();
                if ((dataRow.IsNameNull() != true)) {
                    this.m_Name = dataRow.Name;
                }
                this.m_Number_Is_Null = dataRow.IsNumberNull();
                if ((dataRow.IsNumberNull() != true)) {
                    this.m_Number = dataRow.Number;
                }
                this.m_SearchNumber_Is_Null = dataRow.IsSearchNumberNull();
                if ((dataRow.IsSearchNumberNull() != true)) {
                    this.m_SearchNumber = dataRow.SearchNumber;
                }
                // EntryID is read here but not written back by CreateDataRow or ExecuteChanges.
                this.m_EntryID = dataRow.EntryID;
                this.m_Hide = dataRow.Hide;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser.PhoneBookRow CreateDataRow(LanvaNex.Datamanager.DataSetUser.PhoneBookDataTable dataTable) {
                LanvaNex.Datamanager.DataSetUser.PhoneBookRow d = dataTable.NewPhoneBookRow();
                d.UserID = this.m_UserID;
                // Each nullable column is either set to DBNull or given the entry's value. The
                // _Is_Null flag decides which, not whether the string field is null.
                if ((this.m_Name_Is_Null == true)) {
                    d.SetNameNull();
                }
                else {
                    d.Name = this.m_Name;
                }
                if ((this.m_Number_Is_Null == true)) {
                    d.SetNumberNull();
                }
                else {
                    d.Number = this.m_Number;
                }
                if ((this.m_SearchNumber_Is_Null == true)) {
                    d.SetSearchNumberNull();
                }
                else {
                    d.SearchNumber = this.m_SearchNumber;
                }
                // Hide is copied directly. EntryID is not set on the new row.
                d.Hide = this.m_Hide;
                return d;
            }
            
            /// <summary><para>
            /// Executes all changes from unbound rows.
            /// </para>
            /// <para>
            /// This effectively copies data from the unbound dataset and sets the bound rows columns accordingly.
            /// </para></summary>
            /// <remarks>
            /// For internal use
            /// </remarks>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow) {
                // Passes SetNull as true, so a null flag on the entry also clears a non-null
                // column in the row.
                this.ExecuteChanges(ref dataRow, true);
            }
            
            /// <summary><para>
            /// Executes all changes from unbound rows.
            /// </para>
            /// <para>
            /// This effectively copies data from the unbound dataset and sets the bound rows columns accordingly.
            /// </para></summary>
            /// <remarks>
            /// For internal use
            /// </remarks>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow, bool SetNull) {
                LanvaNex.Datamanager.DataSetUser ds = ((LanvaNex.Datamanager.DataSetUser)(dataRow.Table.DataSet));
                try {
                    // UserID and Hide are compared and written without null handling, because the
                    // entry keeps no null state for them.
                    if ((this.m_UserID.Equals(dataRow.UserID) != true)) {
                        dataRow.UserID = this.m_UserID;
                    }
                    // For a non-null entry value, the row is written when its column is null or
                    // holds a different string. IsNameNull is tested first, so the typed Name
                    // getter is never read on a null column. Example: entry "Ann" against a null
                    // column writes "Ann"; against "Ann" nothing is written.
                    if ((this.m_Name_Is_Null != true)) {
                        if (((dataRow.IsNameNull() == true) 
                                    || (this.m_Name.Equals(dataRow.Name) != true))) {
                            dataRow.Name = this.m_Name;
                        }
                    }
                    else {
                        // A null entry value clears the row column only when SetNull is true.
                        // Example: m_Name_Is_Null true, row Name "Bob" and SetNull false leave
                        // "Bob" in place.
                        if ((dataRow.IsNameNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetNameNull();
                            }
                        }
                    }
                    // Number follows the same three-way rule as Name: write when different or null
                    // in the row, clear only under SetNull, otherwise leave.
                    if ((this.m_Number_Is_Null != true)) {
                        if (((dataRow.IsNumberNull() == true) 
                                    || (this.m_Number.Equals(dataRow.Number) != true))) {
                            dataRow.Number = this.m_Number;
                        }
                    }
                    else {
                        if ((dataRow.IsNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetNumberNull();
                            }
                        }
                    }
                    // SearchNumber follows the same rule, so it can differ from Number in the row
                    // if only one of them changes on the entry.
                    if ((this.m_SearchNumber_Is_Null != true)) {
                        if (((dataRow.IsSearchNumberNull() == true) 
                                    || (this.m_SearchNumber.Equals(dataRow.SearchNumber) != true))) {
                            dataRow.SearchNumber = this.m_SearchNumber;
                        }
                    }
                    else {
                        if ((dataRow.IsSearchNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetSearchNumberNull();
                            }
                        }
                    }
                    // Hide is written only when the booleans differ.
                    if ((this.m_Hide.Equals(dataRow.Hide) != true)) {
                        dataRow.Hide = this.m_Hide;
                    }
                }
                    /* Take over DataSet ConstraintException */
                catch (System.Exception) {
                    // The row is rolled back to its last accepted values before the exception is
                    // rethrown, so a failure here leaves no partial PhoneBook edit behind.
                    if ((dataRow != null)) {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary><para>
            /// Gets the bound dataRow based on the <see cref="m_DataRowId"/> member
            /// </para></summary>
            public virtual LanvaNex.Datamanager.DataSetUser.PhoneBookRow GetBoundDataRow() {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary><para>
            /// Gets the bound dataRow based on the <see cref="m_DataRowId"/> member
            /// </para></summary>
            public virtual LanvaNex.Datamanager.DataSetUser.PhoneBookRow GetBoundDataRow(bool applyChanges) {
                LanvaNex.Datamanager.DataSetUser.PhoneBookRow d = ((LanvaNex.Datamanager.DataSetUser.PhoneBookRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A detached PhoneBook row cannot take changes or be deleted again, so the entry
                // is reported as no longer valid.
                if ((d.RowState == System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPhoneBookEntry is no longer valid.", false);
                }
                // Changes are applied only to rows that are not deleted, since a deleted row's
                // columns cannot be written.
                if ((applyChanges && (d.RowState != System.Data.DataRowState.Deleted))) {
                    this.ExecuteChanges(ref d);
                }
                return d;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser GetBoundDataSet() {
                LanvaNex.Datamanager.DataSetUser dataSet = null;
                try {
                    // Any failure while resolving the row or its dataset becomes
                    // SDBConcurrencyException.
                    dataSet = ((LanvaNex.Datamanager.DataSetUser)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPhoneBookEntry is no longer valid.", false);
                }
                return dataSet;
            }
            
            public virtual LanvaNex.Datamanager.DataSetUser.PhoneBookRow GetUnboundDataRow() {
                // The returned row lives only in a new dataset, detached, and shows the entry's
                // fields with nulls applied.
                LanvaNex.Datamanager.DataSetUser dataSet = new LanvaNex.Datamanager.DataSetUser();
                return this.CreateDataRow(dataSet.PhoneBook);
            }
            
            /// <summary>
            /// <para>
            /// Adds a new row built from this entry to the selected dataset (in <paramref name="dataSet"/> parameter).
            /// </para>
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetUser.PhoneBookRow AddToDataSet(ref LanvaNex.Datamanager.DataSetUser dataSet) {
                // The added row is not registered in DataRowStore, and m_DataRowId is left
                // unchanged.
                LanvaNex.Datamanager.DataSetUser.PhoneBookRow dataRow = this.CreateDataRow(dataSet.PhoneBook);
                dataSet.PhoneBook.AddPhoneBookRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// <para>
            /// Deletes the corresponding row in the bound dataset.
            /// </para>
            /// </summary>
            public virtual void Delete() {
                // Pending changes are written first; the delete then detaches an added row or
                // marks any other row Deleted.
                this.GetBoundDataRow().Delete();
            }
            
            public virtual void SetForeignKey() {
            }
        }
    }
}

#pragma warning restore 1591
