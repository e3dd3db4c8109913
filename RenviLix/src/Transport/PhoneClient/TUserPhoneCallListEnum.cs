/*
 * Carries the rows of a typed phone-call table as plain serializable entries and writes edited
 * entries back into a DataSet. Each TUserPhoneCallListEntry copies one UserPhoneCallListRow column
 * by column, pairing nullable columns with an _Is_Null flag. It can also register that row in
 * DataRowStore.Instance under a Guid key so it can find the row again later.
 * TUserPhoneCallListEnum builds the entry array from a DataSet or a row array. UpdateDataSet then
 * walks it: unkeyed entries become new rows, keyed entries push their differences into the stored
 * row, and keyed entries in the deleted array delete their rows.
 */
namespace RenviLix.Transport.PhoneClient {
    /// <summary>
    /// Serializable container for a list of call entries; the two public arrays are its data
    /// members, and in this class the inherited objectList is used only as a staging list inside
    /// the constructors.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class TUserPhoneCallListEnum : TEnum {
        /// <summary>
        /// Entries that exist in, or are to be added to, the DataSet; UpdateDataSet inserts or
        /// updates each one depending on whether its m_DataRowId came from a DataRowStore
        /// registration.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TUserPhoneCallListEnum.TUserPhoneCallListEntry[] UserPhoneCallListEntries;
        
        /// <summary>
        /// Entries whose rows are to be removed; every constructor here sets it to an empty array,
        /// so only a caller or deserialization fills it, and UpdateDataSet deletes only those of
        /// its entries that carry a registered key.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TUserPhoneCallListEnum.TUserPhoneCallListEntry[] UserPhoneCallListDeletedEntries;
        
        /// <summary>
        /// Leaves both arrays null; they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey is called, since those read their Length.
        /// </summary>
        public TUserPhoneCallListEnum() {
        }
        
        /// <summary>
        /// Takes every row of the UserPhoneCallList table and registers each with DataRowStore, so
        /// UpdateDataSet can later write the entries back as updates.
        /// </summary>
        public TUserPhoneCallListEnum(LanvaNex.Datamanager.DataSetPhoneCalls dataSet) : 
                this(dataSet, true) {
        }
        
        /// <summary>
        /// With forUpdate false every entry keeps the default key, so UpdateDataSet would later
        /// insert copies as new rows instead of updating the originals.
        /// </summary>
        public TUserPhoneCallListEnum(LanvaNex.Datamanager.DataSetPhoneCalls dataSet, bool forUpdate) {
            int i = 0;
            // Each row is cast to the typed row class, turned into an entry and appended to
            // objectList in table order; a table with three rows appends three entries.
            for (i = 0; (i < dataSet.UserPhoneCallList.Rows.Count); i = (i + 1)) {
                this.objectList.Add(new TUserPhoneCallListEnum.TUserPhoneCallListEntry(((LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow)(dataSet.UserPhoneCallList.Rows[i])), forUpdate));
            }
            // The entries are copied from objectList into a typed array sized to objectList.Count,
            // because UpdateDataSet, Delete and SetForeignKey read this array rather than
            // objectList.
            this.UserPhoneCallListEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.UserPhoneCallListEntries[i] = ((TUserPhoneCallListEnum.TUserPhoneCallListEntry)(this.objectList[i]));
            }
            // A fresh snapshot has nothing marked for removal.
            this.UserPhoneCallListDeletedEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[0];
        }
        
        /// <summary>
        /// Builds entries from an arbitrary row array, such as the rows returned by
        /// DataTable.Select; each row must be a UserPhoneCallListRow or the cast throws
        /// InvalidCastException, and every entry is registered because the one-argument entry
        /// constructor passes forUpdate true.
        /// </summary>
        public TUserPhoneCallListEnum(global::System.Data.DataRow[] rows) {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1)) {
                this.objectList.Add(new TUserPhoneCallListEnum.TUserPhoneCallListEntry(((LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow)(rows[i]))));
            }
            this.UserPhoneCallListEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.UserPhoneCallListEntries[i] = ((TUserPhoneCallListEnum.TUserPhoneCallListEntry)(this.objectList[i]));
            }
            this.UserPhoneCallListDeletedEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[0];
        }
        
        /// <summary>
        /// Same as the row-array constructor, but lets the caller skip registration; with forUpdate
        /// false every entry keeps the default key and UpdateDataSet inserts it as a new row.
        /// </summary>
        public TUserPhoneCallListEnum(global::System.Data.DataRow[] rows, bool forUpdate) {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1)) {
                this.objectList.Add(new TUserPhoneCallListEnum.TUserPhoneCallListEntry(((LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow)(rows[i])), forUpdate));
            }
            this.UserPhoneCallListEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.UserPhoneCallListEntries[i] = ((TUserPhoneCallListEnum.TUserPhoneCallListEntry)(this.objectList[i]));
            }
            this.UserPhoneCallListDeletedEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[0];
        }
        
        /// <summary>
        /// Runs two passes, current entries first and deleted entries second; ds is used only as
        /// the target for inserts, and although it is passed by ref it is never reassigned, so the
        /// caller's reference stays the same.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetPhoneCalls ds) {
            int i = 0;
            for (i = 0; (i < this.UserPhoneCallListEntries.Length); i = (i + 1)) {
                // An entry still holding the default Guid was never registered (built with
                // forUpdate false or through the parameterless constructor), so it is added to ds
                // as a new row.
                if (this.UserPhoneCallListEntries[i].m_DataRowId.Equals(new global::System.Guid())) {
                    this.UserPhoneCallListEntries[i].AddToDataSet(ref ds);
                }
                else {
                    // A registered entry is written through GetBoundDataRow, which runs
                    // ExecuteChanges on the row held by DataRowStore and discards the returned
                    // row; ds plays no part, so the update lands in whichever DataSet owns that
                    // stored row, and a detached stored row raises SDBConcurrencyException.
                    this.UserPhoneCallListEntries[i].GetBoundDataRow();
                }
            }
            for (i = 0; (i < this.UserPhoneCallListDeletedEntries.Length); i = (i + 1)) {
                // An unregistered deleted entry has no stored row to remove, so it is skipped.
                if ((this.UserPhoneCallListDeletedEntries[i].m_DataRowId.Equals(new global::System.Guid()) != true)) {
                    this.UserPhoneCallListDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// Deletes the stored row of every entry in both arrays without the key check used by
        /// UpdateDataSet; each entry's Delete first applies its field values to the row and then
        /// deletes it.
        /// </summary>
        public virtual void Delete() {
            int i = 0;
            for (i = 0; (i < this.UserPhoneCallListEntries.Length); i = (i + 1)) {
                this.UserPhoneCallListEntries[i].Delete();
            }
            for (i = 0; (i < this.UserPhoneCallListDeletedEntries.Length); i = (i + 1)) {
                this.UserPhoneCallListDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        /// Forwards to each current entry only, not to the deleted ones.
        /// </summary>
        public virtual void SetForeignKey() {
            for (int i = 0; (i < this.UserPhoneCallListEntries.Length); i = (i + 1)) {
                this.UserPhoneCallListEntries[i].SetForeignKey();
            }
        }
        
        /// <summary>
        /// One UserPhoneCallList row as serializable fields. Nullable columns pair a value field
        /// with an _Is_Null flag, and CreateDataRow and ExecuteChanges test the flag, not the
        /// value, to decide whether the column is a database null.
        /// </summary>
        [global::System.Runtime.Serialization.DataContractAttribute()]
        public class TUserPhoneCallListEntry {
            /// <summary>
            /// Key into DataRowStore.Instance for the source row, set by Init when forUpdate is
            /// true; an entry still holding the default Guid has no stored row, and UpdateDataSet
            /// inserts it instead of updating.
            /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public global::System.Guid m_DataRowId;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public int m_IpPbxPhoneCallID;
            
            /// <summary>
            /// The _Is_Null flags of IpPbxPhoneCallID, UserID, State, DateTime and Viewed are never
            /// set by Init or read by CreateDataRow or ExecuteChanges; those five columns are
            /// copied as plain values.
            /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_IpPbxPhoneCallID_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public int m_UserID;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_UserID_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public string m_CallingNumber;
            
            /// <summary>
            /// When true, CreateDataRow and ExecuteChanges ignore the paired string; when false,
            /// m_CallingNumber must be non-null, because ExecuteChanges calls Equals on it whenever
            /// the row's column is not null. The same rule holds for the other string columns.
            /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CallingNumber_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public string m_CallingName;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CallingName_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public short m_State;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_State_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public global::System.DateTime m_DateTime;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_DateTime_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Viewed;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Viewed_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public short m_CallbackState;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CallbackState_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public string m_CalledNumber;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CalledNumber_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public string m_CalledName;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CalledName_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public string m_ConnectedName;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_ConnectedName_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public string m_ConnectedNumber;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_ConnectedNumber_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public global::System.DateTime m_StartTime;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_StartTime_Is_Null;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public global::System.DateTime m_EndTime;
            
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EndTime_Is_Null;
            
            /// <summary>
            /// Leaves every field at its default, including m_DataRowId, so UpdateDataSet treats
            /// such an entry as new.
            /// </summary>
            public TUserPhoneCallListEntry() {
            }
            
            /// <summary>
            /// Registers the row with DataRowStore, so the entry can later update or delete it.
            /// </summary>
            public TUserPhoneCallListEntry(LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public TUserPhoneCallListEntry(LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow, bool forUpdate) {
                this.Init(dataRow, forUpdate);
            }
            
            /// <summary>
            /// Re-initializes an existing entry from a row and registers it, like the one-argument
            /// constructor.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow) {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            /// Every call with forUpdate true calls DataRowStore.Instance.Add again and overwrites
            /// m_DataRowId with the returned key.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow, bool forUpdate) {
                if (forUpdate)
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = new global::System.Guid();
                // These five columns are read without null checks, so dataRow must hold values for
                // them; a typed-DataSet getter throws StrongTypingException on a null column.
                this.m_IpPbxPhoneCallID = dataRow.IpPbxPhoneCallID;
                this.m_UserID = dataRow.UserID;
                // For each nullable column the flag is stored first and the value only when the
                // column is not null. On a null column the value field keeps its previous content:
                // a re-initialized entry whose CallingNumber became null keeps the old string, but
                // the set flag makes CreateDataRow and ExecuteChanges ignore it.
                this.m_CallingNumber_Is_Null = dataRow.IsCallingNumberNull();
                if ((dataRow.IsCallingNumberNull() != true)) {
                    this.m_CallingNumber = dataRow.CallingNumber;
                }
                this.m_CallingName_Is_Null = dataRow.IsCallingNameNull();
                if ((dataRow.IsCallingNameNull() != true)) {
                    this.m_CallingName = dataRow.CallingName;
                }
                this.m_State = dataRow.State;
                this.m_DateTime = dataRow.DateTime;
                this.m_Viewed = dataRow.Viewed;
                this.m_CallbackState_Is_Null = dataRow.IsCallbackStateNull();
                if ((dataRow.IsCallbackStateNull() != true)) {
                    this.m_CallbackState = dataRow.CallbackState;
                }
                this.m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
                if ((dataRow.IsCalledNumberNull() != true)) {
                    this.m_CalledNumber = dataRow.CalledNumber;
                }
                this.m_CalledName_Is_Null = dataRow.IsCalledNameNull();
                if ((dataRow.IsCalledNameNull() != true)) {
                    this.m_CalledName = dataRow.CalledName;
                }
                this.m_ConnectedName_Is_Null = dataRow.IsConnectedNameNull();
                if ((dataRow.IsConnectedNameNull() != true)) {
                    this.m_ConnectedName = dataRow.ConnectedName;
                }
                this.m_ConnectedNumber_Is_Null = dataRow.IsConnectedNumberNull();
                if ((dataRow.IsConnectedNumberNull() != true)) {
                    this.m_ConnectedNumber = dataRow.ConnectedNumber;
                }
                this.m_StartTime_Is_Null = dataRow.IsStartTimeNull();
                if ((dataRow.IsStartTimeNull() != true)) {
                    this.m_StartTime = dataRow.StartTime;
                }
                this.m_EndTime_Is_Null = dataRow.IsEndTimeNull();
                if ((dataRow.IsEndTimeNull() != true)) {
                    this.m_EndTime = dataRow.EndTime;
                }
            }
            
            /// <summary>
            /// Builds a row from the fields with the table's factory method, which returns a
            /// detached row that has the table's schema; the row is not part of the table until
            /// AddToDataSet or a caller adds it.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow CreateDataRow(LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListDataTable dataTable) {
                LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow = dataTable.NewUserPhoneCallListRow();
                dataRow.IpPbxPhoneCallID = this.m_IpPbxPhoneCallID;
                dataRow.UserID = this.m_UserID;
                // A true flag writes a database null regardless of what the value field holds.
                if ((this.m_CallingNumber_Is_Null == true)) {
                    dataRow.SetCallingNumberNull();
                }
                else {
                    dataRow.CallingNumber = this.m_CallingNumber;
                }
                if ((this.m_CallingName_Is_Null == true)) {
                    dataRow.SetCallingNameNull();
                }
                else {
                    dataRow.CallingName = this.m_CallingName;
                }
                dataRow.State = this.m_State;
                dataRow.DateTime = this.m_DateTime;
                dataRow.Viewed = this.m_Viewed;
                if ((this.m_CallbackState_Is_Null == true)) {
                    dataRow.SetCallbackStateNull();
                }
                else {
                    dataRow.CallbackState = this.m_CallbackState;
                }
                if ((this.m_CalledNumber_Is_Null == true)) {
                    dataRow.SetCalledNumberNull();
                }
                else {
                    dataRow.CalledNumber = this.m_CalledNumber;
                }
                if ((this.m_CalledName_Is_Null == true)) {
                    dataRow.SetCalledNameNull();
                }
                else {
                    dataRow.CalledName = this.m_CalledName;
                }
                if ((this.m_ConnectedName_Is_Null == true)) {
                    dataRow.SetConnectedNameNull();
                }
                else {
                    dataRow.ConnectedName = this.m_ConnectedName;
                }
                if ((this.m_ConnectedNumber_Is_Null == true)) {
                    dataRow.SetConnectedNumberNull();
                }
                else {
                    dataRow.ConnectedNumber = this.m_ConnectedNumber;
                }
                if ((this.m_StartTime_Is_Null == true)) {
                    dataRow.SetStartTimeNull();
                }
                else {
                    dataRow.StartTime = this.m_StartTime;
                }
                if ((this.m_EndTime_Is_Null == true)) {
                    dataRow.SetEndTimeNull();
                }
                else {
                    dataRow.EndTime = this.m_EndTime;
                }
                return dataRow;
            }
            
            /// <summary>
            /// Uses SetNull true, the form that GetBoundDataRow calls, so entry nulls clear
            /// non-null row columns.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow) {
                this.ExecuteChanges(ref dataRow, true);
            }
            
            /// <summary>
            /// Copies the fields into an existing row, assigning only columns whose values differ.
            /// SetNull decides whether an entry null clears a row value: if m_CallingName_Is_Null
            /// is true and the row holds a name, SetNull true calls SetCallingNameNull and SetNull
            /// false keeps the name. A non-null entry value overwrites a null row column in either
            /// case.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow, bool SetNull) {
                LanvaNex.Datamanager.DataSetPhoneCalls dataSet = ((LanvaNex.Datamanager.DataSetPhoneCalls)(dataRow.Table.DataSet));
                try {
                    // Plain columns are compared with Equals; with m_UserID 7 and a row UserID of
                    // 7, the UserID column is not assigned.
                    if ((this.m_IpPbxPhoneCallID.Equals(dataRow.IpPbxPhoneCallID) != true)) {
                        dataRow.IpPbxPhoneCallID = this.m_IpPbxPhoneCallID;
                    }
                    if ((this.m_UserID.Equals(dataRow.UserID) != true)) {
                        dataRow.UserID = this.m_UserID;
                    }
                    if ((this.m_CallingNumber_Is_Null == true)) {
                        if ((dataRow.IsCallingNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetCallingNumberNull();
                            }
                        }
                    }
                    else {
                        // The row's null test comes first, so the typed getter, which throws on a
                        // null column, is read only when a value exists.
                        if (((dataRow.IsCallingNumberNull() == true) 
                                    || (this.m_CallingNumber.Equals(dataRow.CallingNumber) != true))) {
                            dataRow.CallingNumber = this.m_CallingNumber;
                        }
                    }
                    if ((this.m_CallingName_Is_Null == true)) {
                        if ((dataRow.IsCallingNameNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetCallingNameNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsCallingNameNull() == true) 
                                    || (this.m_CallingName.Equals(dataRow.CallingName) != true))) {
                            dataRow.CallingName = this.m_CallingName;
                        }
                    }
                    if ((this.m_State.Equals(dataRow.State) != true)) {
                        dataRow.State = this.m_State;
                    }
                    if ((this.m_DateTime.Equals(dataRow.DateTime) != true)) {
                        dataRow.DateTime = this.m_DateTime;
                    }
                    if ((this.m_Viewed.Equals(dataRow.Viewed) != true)) {
                        dataRow.Viewed = this.m_Viewed;
                    }
                    if ((this.m_CallbackState_Is_Null == true)) {
                        if ((dataRow.IsCallbackStateNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetCallbackStateNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsCallbackStateNull() == true) 
                                    || (this.m_CallbackState.Equals(dataRow.CallbackState) != true))) {
                            dataRow.CallbackState = this.m_CallbackState;
                        }
                    }
                    if ((this.m_CalledNumber_Is_Null == true)) {
                        if ((dataRow.IsCalledNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetCalledNumberNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsCalledNumberNull() == true) 
                                    || (this.m_CalledNumber.Equals(dataRow.CalledNumber) != true))) {
                            dataRow.CalledNumber = this.m_CalledNumber;
                        }
                    }
                    if ((this.m_CalledName_Is_Null == true)) {
                        if ((dataRow.IsCalledNameNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetCalledNameNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsCalledNameNull() == true) 
                                    || (this.m_CalledName.Equals(dataRow.CalledName) != true))) {
                            dataRow.CalledName = this.m_CalledName;
                        }
                    }
                    if ((this.m_ConnectedName_Is_Null == true)) {
                        if ((dataRow.IsConnectedNameNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetConnectedNameNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsConnectedNameNull() == true) 
                                    || (this.m_ConnectedName.Equals(dataRow.ConnectedName) != true))) {
                            dataRow.ConnectedName = this.m_ConnectedName;
                        }
                    }
                    if ((this.m_ConnectedNumber_Is_Null == true)) {
                        if ((dataRow.IsConnectedNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetConnectedNumberNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsConnectedNumberNull() == true) 
                                    || (this.m_ConnectedNumber.Equals(dataRow.ConnectedNumber) != true))) {
                            dataRow.ConnectedNumber = this.m_ConnectedNumber;
                        }
                    }
                    if ((this.m_StartTime_Is_Null == true)) {
                        if ((dataRow.IsStartTimeNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetStartTimeNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsStartTimeNull() == true) 
                                    || (this.m_StartTime.Equals(dataRow.StartTime) != true))) {
                            dataRow.StartTime = this.m_StartTime;
                        }
                    }
                    if ((this.m_EndTime_Is_Null == true)) {
                        if ((dataRow.IsEndTimeNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetEndTimeNull();
                            }
                        }
                    }
                    else {
                        if (((dataRow.IsEndTimeNull() == true) 
                                    || (this.m_EndTime.Equals(dataRow.EndTime) != true))) {
                            dataRow.EndTime = this.m_EndTime;
                        }
                    }
                }
                catch (global::System.Exception) {
                    // On any failure RejectChanges rolls the whole row back, discarding all its
                    // changes since the last AcceptChanges and not just those made here; for a row
                    // in Added state this removes it from its table. The bare throw rethrows the
                    // original exception with its stack trace.
                    if ((dataRow != null)) {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary>
            /// Resolves the stored row and applies the entry's fields with SetNull true before
            /// returning it.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow GetBoundDataRow() {
                return this.GetBoundDataRow(true);
            }
            
            /// <summary>
            /// Looks up the row by m_DataRowId in DataRowStore.Instance. A detached row, for
            /// example one removed from its table after the entry was built, makes the entry stale,
            /// and SDBConcurrencyException is thrown. With applyChanges false the row is returned
            /// unchanged.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow GetBoundDataRow(bool applyChanges) {
                LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow = ((LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                if ((dataRow.RowState == global::System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserPhoneCallListEntry is no longer valid.", false);
                }
                // A row in Deleted state has no current values to compare or write, so changes are
                // skipped and the deleted row is returned as it is.
                if ((applyChanges && (dataRow.RowState != global::System.Data.DataRowState.Deleted))) {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            
            /// <summary>
            /// Any exception while resolving the key, the row, its table or its DataSet is caught
            /// and replaced by SDBConcurrencyException, so callers see one exception type for a
            /// stale entry.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneCalls GetBoundDataSet() {
                try {
                    return ((LanvaNex.Datamanager.DataSetPhoneCalls)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (global::System.Exception) {
                }
                throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserPhoneCallListEntry is no longer valid.", false);
            }
            
            /// <summary>
            /// Builds the row inside a new, empty DataSetPhoneCalls; the row stays detached from
            /// that table and m_DataRowId is untouched, so the result only shows the values in row
            /// form.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow GetUnboundDataRow() {
                LanvaNex.Datamanager.DataSetPhoneCalls ds = new LanvaNex.Datamanager.DataSetPhoneCalls();
                return this.CreateDataRow(ds.UserPhoneCallList);
            }
            
            /// <summary>
            /// Adding the row gives it Added state and subjects it to the table's constraints;
            /// m_DataRowId is left unchanged, so the entry is still not linked to the new row.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow AddToDataSet(ref LanvaNex.Datamanager.DataSetPhoneCalls dataSet) {
                LanvaNex.Datamanager.DataSetPhoneCalls.UserPhoneCallListRow dataRow = this.CreateDataRow(dataSet.UserPhoneCallList);
                dataSet.UserPhoneCallList.AddUserPhoneCallListRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// Applies the fields first, then deletes the row: a row in Added state is removed from
            /// its table outright, and any other row is marked Deleted. A detached stored row
            /// raises SDBConcurrencyException.
            /// </summary>
            public virtual void Delete() {
                this.GetBoundDataRow().Delete();
            }
            
            /// <summary>
            /// Has an empty body in this class; TUserPhoneCallListEnum.SetForeignKey calls it for
            /// each current entry.
            /// </summary>
            public virtual void SetForeignKey() {
            }
        }
    }
}
