/*
 * Copies rows of the Users table of a DataSetPhoneClient into serializable TUserEntry objects and
 * writes them back again. A TUserEnum is built from the whole Users table or from an array of
 * rows, and each row becomes a TUserEntry. That entry copies every column into a public field and,
 * for a nullable column, also sets a matching _Is_Null flag. When an entry is bound, Init
 * registers its row with DataRowStore.Instance and keeps the returned Guid in m_DataRowId, and
 * GetBoundDataRow later finds that row again so ExecuteChanges can merge the entry's values into
 * it. UpdateDataSet applies the collection: unbound entries become new rows through CreateDataRow
 * and AddToDataSet, bound ones update their stored row, and bound entries in UsersDeletedEntries
 * have their rows deleted.
 */
namespace RenviLix.Transport.PhoneClient {

    /// <summary>
    /// Of this class's own members, only the two entry arrays carry DataMemberAttribute.
    /// UpdateDataSet, Delete and SetForeignKey read only those arrays and never objectList, so the
    /// arrays are the working state once a TUserEnum has been built or received.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TUserEnum : TEnum {
        
        /// <summary>
        /// Entries to keep. UpdateDataSet adds each unbound one as a new row and writes each bound
        /// one into its stored row. The constructors fill it in the same order as the source rows.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TUserEnum.TUserEntry[] UsersEntries;
        
        /// <summary>
        /// Entries whose rows are to be removed. Every constructor here sets it to an empty array,
        /// so it holds entries only if a caller or the serializer fills it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TUserEnum.TUserEntry[] UsersDeletedEntries;
        
        /// <summary>
        /// Leaves both arrays null. UpdateDataSet, Delete and SetForeignKey read .Length on them,
        /// so both must be assigned before any of those methods is called on an instance made this
        /// way.
        /// </summary>
        public TUserEnum() {
        }
        
        /// <summary>
        /// Binds every entry, because forUpdate is passed as true: each row is registered in
        /// DataRowStore and UpdateDataSet will later update it in place rather than add a copy.
        /// </summary>
        public TUserEnum(LanvaNex.Datamanager.DataSetPhoneClient dataSet) : 
                this(dataSet, true) {
        }
        
        /// <summary>
        /// Walks dataSet.Users.Rows by index, so the entries follow the table's row order, and
        /// casts each row to UsersRow. With forUpdate false the entries carry values only,
        /// m_DataRowId stays Guid.Empty, and UpdateDataSet later treats each of them as a new row.
        /// An empty Users table adds no entries.
        /// </summary>
        public TUserEnum(LanvaNex.Datamanager.DataSetPhoneClient dataSet, bool forUpdate) {
            int i;
            for (i = 0; (i < dataSet.Users.Rows.Count); i = (i + 1)) {
                this.objectList.Add(new TUserEnum.TUserEntry(((LanvaNex.Datamanager.DataSetPhoneClient.UsersRow)(dataSet.Users.Rows[i])), forUpdate));
            }
            // The array is sized from objectList.Count and copied from objectList in order, so it
            // holds everything in that list, including anything already there before the loop
            // above. The array, not the list, is what the other methods read.
            this.UsersEntries = new TUserEnum.TUserEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.UsersEntries[i] = ((TUserEnum.TUserEntry)(this.objectList[i]));
            }
            // A freshly built collection has nothing marked for deletion.
            this.UsersDeletedEntries = new TUserEnum.TUserEntry[0];
        }
        
        /// <summary>
        /// Uses the one-argument TUserEntry constructor, which calls Init with forUpdate true, so
        /// every row is registered in DataRowStore and bound. Each element must be a UsersRow or
        /// the cast throws InvalidCastException, and a null array throws on rows.Length.
        /// </summary>
        public TUserEnum(System.Data.DataRow[] rows) {
            int i;
            for (i = 0; (i < rows.Length); i = (i + 1)) {
                this.objectList.Add(new TUserEnum.TUserEntry(((LanvaNex.Datamanager.DataSetPhoneClient.UsersRow)(rows[i]))));
            }
            this.UsersEntries = new TUserEnum.TUserEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.UsersEntries[i] = ((TUserEnum.TUserEntry)(this.objectList[i]));
            }
            this.UsersDeletedEntries = new TUserEnum.TUserEntry[0];
        }
        
        /// <summary>
        /// Same loop as the constructor above, but the caller chooses binding. With false,
        /// m_DataRowId stays Guid.Empty and the entries are detached copies of the values.
        /// </summary>
        public TUserEnum(System.Data.DataRow[] rows, bool forUpdate) {
            int i;
            for (i = 0; (i < rows.Length); i = (i + 1)) {
                this.objectList.Add(new TUserEnum.TUserEntry(((LanvaNex.Datamanager.DataSetPhoneClient.UsersRow)(rows[i])), forUpdate));
            }
            this.UsersEntries = new TUserEnum.TUserEntry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.UsersEntries[i] = ((TUserEnum.TUserEntry)(this.objectList[i]));
            }
            this.UsersDeletedEntries = new TUserEnum.TUserEntry[0];
        }
        
        /// <summary>
        /// Guid.Empty in m_DataRowId marks an entry that was built without binding, and such an
        /// entry is added to ds as a new row. Any other id refers to a stored row, and
        /// GetBoundDataRow() is called for its side effect: it runs ExecuteChanges with SetNull
        /// true on that row. That row belongs to whatever DataSet it was registered from, which
        /// need not be ds. Entries are handled in array order with no rollback here, so an
        /// exception part way leaves the earlier entries applied.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetPhoneClient ds) {
            int i;
            for (i = 0; (i < this.UsersEntries.Length); i = (i + 1)) {
                if (this.UsersEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
                    // AddToDataSet does not record a row id, so the entry is still unbound
                    // afterwards; calling UpdateDataSet again with the same entry adds a second
                    // row.
                    this.UsersEntries[i].AddToDataSet(ref ds);
                }
                else {
                    // Throws SDBConcurrencyException if the stored row is Detached. A row already
                    // in the Deleted state is returned without any values being written.
                    this.UsersEntries[i].GetBoundDataRow();
                }
            }
            // Deleted entries that were never bound have no row to remove and are skipped. For a
            // bound one, Delete first runs GetBoundDataRow, which writes the entry's values into
            // the row, and then deletes it.
            for (i = 0; (i < this.UsersDeletedEntries.Length); i = (i + 1)) {
                if ((this.UsersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) != true)) {
                    this.UsersDeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// Deletes the rows of both arrays, the kept and the deleted entries alike. Unlike
        /// UpdateDataSet it does not test m_DataRowId, so every entry, including one whose id is
        /// Guid.Empty, goes through the DataRowStore lookup in GetBoundDataRow.
        /// </summary>
        public virtual void Delete() {
            int i;
            for (i = 0; (i < this.UsersEntries.Length); i = (i + 1)) {
                this.UsersEntries[i].Delete();
            }
            for (i = 0; (i < this.UsersDeletedEntries.Length); i = (i + 1)) {
                this.UsersDeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        /// Forwards to each kept entry; entries in UsersDeletedEntries are not visited.
        /// TUserEntry.SetForeignKey has an empty body, so this loop changes nothing as the code
        /// stands.
        /// </summary>
        public virtual void SetForeignKey() {
            for (int i = 0; (i < this.UsersEntries.Length); i = (i + 1)) {
                this.UsersEntries[i].SetForeignKey();
            }
        }
        
        /// <summary>
        /// One Users row held as public fields; only the fields are serialized, and the DataRow
        /// itself is reached through m_DataRowId and DataRowStore. A nullable column has a value
        /// field plus a _Is_Null flag, because value types such as short and int cannot hold a
        /// database null. The value field counts only while its flag is false.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute()]
        public class TUserEntry {
            
            /// <summary>
            /// Key into DataRowStore.Instance for the row this entry was read from, or Guid.Empty
            /// when unbound. UpdateDataSet uses it to choose between adding a new row and updating
            /// the stored one, and the GetBound methods look the row up by it.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Guid m_DataRowId;

            /// <summary>
            /// Stored as short to match the type of the row's bDefaultFwd column, and the other
            /// b-prefixed short fields follow the same pattern. When m_bDefaultFwd_Is_Null is true,
            /// Init does not write this field and CreateDataRow and ExecuteChanges ignore it.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bDefaultFwd;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bDefaultFwd_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bSuppressOwnNumber;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bSuppressOwnNumber_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bSecondaryCallEnabled;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bSecondaryCallEnabled_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bForwardSecondaryCall;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bForwardSecondaryCall_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bEnablePhoneCallList;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bEnablePhoneCallList_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bRedialImmediately;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bRedialImmediately_Is_Null;
            
            /// <summary>
            /// A string column also has a flag. A database null is carried by the flag rather than
            /// by a null string, and CreateDataRow and ExecuteChanges always check the flag before
            /// they touch the value.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_DefaultFwdNumber;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_DefaultFwdNumber_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_MaxRedialListLen;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_MaxRedialListLen_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_MaxPhoneCallListLen;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_MaxPhoneCallListLen_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_EMailAddress;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EMailAddress_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_ObleRoPin;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_ObleRoPin_Is_Null;
            
            /// <summary>
            /// Init reads bAutoLogin without a null test and never sets m_bAutoLogin_Is_Null. For
            /// an entry built by Init that flag therefore stays false, and ExecuteChanges compares
            /// this value and writes it if it differs.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bAutoLogin;

            /// <summary>
            /// Only ExecuteChanges reads this flag. When it is true the row's bAutoLogin is left
            /// unchanged rather than cleared, and CreateDataRow ignores the flag and always writes
            /// m_bAutoLogin.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bAutoLogin_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bFwdOnBusy;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bFwdOnBusy_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_bFwdOnNoAnswer;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_bFwdOnNoAnswer_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_FwdOnBusyNumber;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_FwdOnBusyNumber_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_FwdOnNoAnswerNumber;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_FwdOnNoAnswerNumber_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_FwdOnNoAnswerTimeout;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_FwdOnNoAnswerTimeout_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_VoiceMailFile;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_VoiceMailFile_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_MaxVoiceMailRecLen;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_MaxVoiceMailRecLen_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_NewVoicemail;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_NewVoicemail_Is_Null;
            
            /// <summary>
            /// ExecuteChanges compares this value with DateTime.Equals, which compares ticks only.
            /// Two values that differ only in Kind count as equal, so the row's value is not
            /// rewritten.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.DateTime m_LastFailedPINAuth;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_LastFailedPINAuth_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_NumFailedPINAuth;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_NumFailedPINAuth_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecG711;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecG711_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecG729;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecG729_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecT38;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecT38_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public byte m_RecordingCodec;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RecordingCodec_Is_Null;
            
            /// <summary>
            /// Copied from the row in Init but never written back. CreateDataRow leaves UserID as
            /// NewUsersRow set it, and ExecuteChanges neither compares nor changes it.
            /// m_UserID_Is_Null is never set or read.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_UserID;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_UserID_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public byte m_LoginDeviceType;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_LoginDeviceType_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIEnabled;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIEnabled_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_RIServername;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIServername_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_RIUsername;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUsername_Is_Null;
            
            /// <summary>
            /// ExecuteChanges compares this field with Equals, which for arrays tests reference
            /// identity. An array that did not come from this very row counts as different even
            /// when its bytes match, and it is written to the row. The same holds for m_RIPIN and
            /// m_IpPbxPassword.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public byte[] m_RIPassword;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIPassword_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_RIFolder;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIFolder_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUseSSL;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUseSSL_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUsePIN;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUsePIN_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public byte[] m_RIPIN;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIPIN_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUseFromAddress;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RIUseFromAddress_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EnableParallelCalls;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EnableParallelCalls_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_MobileExtensionEnabled;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_MobileExtensionEnabled_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_NumberMobilePhone;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_NumberMobilePhone_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public byte[] m_IpPbxPassword;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_IpPbxPassword_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecG722;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CodecG722_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_UserMediaEncryptionType;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_UserMediaEncryptionType_Is_Null;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RecordingWizard;

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_RecordingWizard_Is_Null;
            
            /// <summary>
            /// Leaves m_DataRowId at Guid.Empty and every flag false. An entry made this way is
            /// unbound and claims a non-null value for every nullable column until its fields are
            /// set.
            /// </summary>
            public TUserEntry() {
            }
            
            /// <summary>
            /// Binds: Init runs with forUpdate true, so the row is registered in DataRowStore.
            /// </summary>
            public TUserEntry(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow) {
                this.Init(dataRow, true);
            }
            
            public TUserEntry(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow, bool forUpdate) {
                this.Init(dataRow, forUpdate);
            }
            
            /// <summary>
            /// Always binds. Use the two-argument form with false for a copy that UpdateDataSet
            /// will treat as a new row.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow) {
                this.Init(dataRow, true);
            }
            
            /// <summary>
            /// Copies one row's columns into this entry; with forUpdate it is bound to the row, else
            /// m_DataRowId is Guid.Empty. For
            /// each nullable column the flag is set first, and the value is read only when the
            /// column is not null. Reading a typed DataSet property on a null column throws.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow, bool forUpdate) {
                // Registration happens before any column is read, so if a read below throws, the
                // row is already in DataRowStore even though this entry is only partly filled.
                if (forUpdate)
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = System.Guid.Empty;
                // The flag is assigned whether it is true or false, so an entry built by Init
                // states every nullable column explicitly. When the column is null the value field
                // keeps its previous content, which is 0 or null for a new entry.
                this.m_bDefaultFwd_Is_Null = dataRow.IsbDefaultFwdNull();
                if ((dataRow.IsbDefaultFwdNull() != true)) {
                    this.m_bDefaultFwd = dataRow.bDefaultFwd;
                }
                this.m_bSuppressOwnNumber_Is_Null = dataRow.IsbSuppressOwnNumberNull();
                if ((dataRow.IsbSuppressOwnNumberNull() != true)) {
                    this.m_bSuppressOwnNumber = dataRow.bSuppressOwnNumber;
                }
                this.m_bSecondaryCallEnabled_Is_Null = dataRow.IsbSecondaryCallEnabledNull();
                if ((dataRow.IsbSecondaryCallEnabledNull() != true)) {
                    this.m_bSecondaryCallEnabled = dataRow.bSecondaryCallEnabled;
                }
                this.m_bForwardSecondaryCall_Is_Null = dataRow.IsbForwardSecondaryCallNull();
                if ((dataRow.IsbForwardSecondaryCallNull() != true)) {
                    this.m_bForwardSecondaryCall = dataRow.bForwardSecondaryCall;
                }
                this.m_bEnablePhoneCallList_Is_Null = dataRow.IsbEnablePhoneCallListNull();
                if ((dataRow.IsbEnablePhoneCallListNull() != true)) {
                    this.m_bEnablePhoneCallList = dataRow.bEnablePhoneCallList;
                }
                this.m_bRedialImmediately_Is_Null = dataRow.IsbRedialImmediatelyNull();
                if ((dataRow.IsbRedialImmediatelyNull() != true)) {
                    this.m_bRedialImmediately = dataRow.bRedialImmediately;
                }
                this.m_DefaultFwdNumber_Is_Null = dataRow.IsDefaultFwdNumberNull();
                if ((dataRow.IsDefaultFwdNumberNull() != true)) {
                    this.m_DefaultFwdNumber = dataRow.DefaultFwdNumber;
                }
                this.m_MaxRedialListLen_Is_Null = dataRow.IsMaxRedialListLenNull();
                if ((dataRow.IsMaxRedialListLenNull() != true)) {
                    this.m_MaxRedialListLen = dataRow.MaxRedialListLen;
                }
                this.m_MaxPhoneCallListLen_Is_Null = dataRow.IsMaxPhoneCallListLenNull();
                if ((dataRow.IsMaxPhoneCallListLenNull() != true)) {
                    this.m_MaxPhoneCallListLen = dataRow.MaxPhoneCallListLen;
                }
                this.m_EMailAddress_Is_Null = dataRow.IsEMailAddressNull();
                if ((dataRow.IsEMailAddressNull() != true)) {
                    this.m_EMailAddress = dataRow.EMailAddress;
                }
                this.m_ObleRoPin_Is_Null = dataRow.IsObleRoPinNull();
                if ((dataRow.IsObleRoPinNull() != true)) {
                    this.m_ObleRoPin = dataRow.ObleRoPin;
                }
                // The columns read here without an Is...Null test are bAutoLogin, NewVoicemail,
                // CodecG711, CodecG729, CodecT38, UserID, LoginDeviceType and
                // MobileExtensionEnabled. Init assigns none of their _Is_Null flags.
                this.m_bAutoLogin = dataRow.bAutoLogin;
                this.m_bFwdOnBusy_Is_Null = dataRow.IsbFwdOnBusyNull();
                if ((dataRow.IsbFwdOnBusyNull() != true)) {
                    this.m_bFwdOnBusy = dataRow.bFwdOnBusy;
                }
                this.m_bFwdOnNoAnswer_Is_Null = dataRow.IsbFwdOnNoAnswerNull();
                if ((dataRow.IsbFwdOnNoAnswerNull() != true)) {
                    this.m_bFwdOnNoAnswer = dataRow.bFwdOnNoAnswer;
                }
                this.m_FwdOnBusyNumber_Is_Null = dataRow.IsFwdOnBusyNumberNull();
                if ((dataRow.IsFwdOnBusyNumberNull() != true)) {
                    this.m_FwdOnBusyNumber = dataRow.FwdOnBusyNumber;
                }
                this.m_FwdOnNoAnswerNumber_Is_Null = dataRow.IsFwdOnNoAnswerNumberNull();
                if ((dataRow.IsFwdOnNoAnswerNumberNull() != true)) {
                    this.m_FwdOnNoAnswerNumber = dataRow.FwdOnNoAnswerNumber;
                }
                this.m_FwdOnNoAnswerTimeout_Is_Null = dataRow.IsFwdOnNoAnswerTimeoutNull();
                if ((dataRow.IsFwdOnNoAnswerTimeoutNull() != true)) {
                    this.m_FwdOnNoAnswerTimeout = dataRow.FwdOnNoAnswerTimeout;
                }
                this.m_VoiceMailFile_Is_Null = dataRow.IsVoiceMailFileNull();
                if ((dataRow.IsVoiceMailFileNull() != true)) {
                    this.m_VoiceMailFile = dataRow.VoiceMailFile;
                }
                this.m_MaxVoiceMailRecLen_Is_Null = dataRow.IsMaxVoiceMailRecLenNull();
                if ((dataRow.IsMaxVoiceMailRecLenNull() != true)) {
                    this.m_MaxVoiceMailRecLen = dataRow.MaxVoiceMailRecLen;
                }
                this.m_NewVoicemail = dataRow.NewVoicemail;
                this.m_LastFailedPINAuth_Is_Null = dataRow.IsLastFailedPINAuthNull();
                if ((dataRow.IsLastFailedPINAuthNull() != true)) {
                    this.m_LastFailedPINAuth = dataRow.LastFailedPINAuth;
                }
                this.m_NumFailedPINAuth_Is_Null = dataRow.IsNumFailedPINAuthNull();
                if ((dataRow.IsNumFailedPINAuthNull() != true)) {
                    this.m_NumFailedPINAuth = dataRow.NumFailedPINAuth;
                }
                this.m_CodecG711 = dataRow.CodecG711;
                this.m_CodecG729 = dataRow.CodecG729;
                this.m_CodecT38 = dataRow.CodecT38;
                this.m_RecordingCodec_Is_Null = dataRow.IsRecordingCodecNull();
                if ((dataRow.IsRecordingCodecNull() != true)) {
                    this.m_RecordingCodec = dataRow.RecordingCodec;
                }
                this.m_UserID = dataRow.UserID;
                this.m_LoginDeviceType = dataRow.LoginDeviceType;
                this.m_RIEnabled_Is_Null = dataRow.IsRIEnabledNull();
                if ((dataRow.IsRIEnabledNull() != true)) {
                    this.m_RIEnabled = dataRow.RIEnabled;
                }
                this.m_RIServername_Is_Null = dataRow.IsRIServernameNull();
                if ((dataRow.IsRIServernameNull() != true)) {
                    this.m_RIServername = dataRow.RIServername;
                }
                this.m_RIUsername_Is_Null = dataRow.IsRIUsernameNull();
                if ((dataRow.IsRIUsernameNull() != true)) {
                    this.m_RIUsername = dataRow.RIUsername;
                }
                this.m_RIPassword_Is_Null = dataRow.IsRIPasswordNull();
                if ((dataRow.IsRIPasswordNull() != true)) {
                    this.m_RIPassword = dataRow.RIPassword;
                }
                this.m_RIFolder_Is_Null = dataRow.IsRIFolderNull();
                if ((dataRow.IsRIFolderNull() != true)) {
                    this.m_RIFolder = dataRow.RIFolder;
                }
                this.m_RIUseSSL_Is_Null = dataRow.IsRIUseSSLNull();
                if ((dataRow.IsRIUseSSLNull() != true)) {
                    this.m_RIUseSSL = dataRow.RIUseSSL;
                }
                this.m_RIUsePIN_Is_Null = dataRow.IsRIUsePINNull();
                if ((dataRow.IsRIUsePINNull() != true)) {
                    this.m_RIUsePIN = dataRow.RIUsePIN;
                }
                this.m_RIPIN_Is_Null = dataRow.IsRIPINNull();
                if ((dataRow.IsRIPINNull() != true)) {
                    this.m_RIPIN = dataRow.RIPIN;
                }
                this.m_RIUseFromAddress_Is_Null = dataRow.IsRIUseFromAddressNull();
                if ((dataRow.IsRIUseFromAddressNull() != true)) {
                    this.m_RIUseFromAddress = dataRow.RIUseFromAddress;
                }
                this.m_EnableParallelCalls_Is_Null = dataRow.IsEnableParallelCallsNull();
                if ((dataRow.IsEnableParallelCallsNull() != true)) {
                    this.m_EnableParallelCalls = dataRow.EnableParallelCalls;
                }
                this.m_MobileExtensionEnabled = dataRow.MobileExtensionEnabled;
                this.m_NumberMobilePhone_Is_Null = dataRow.IsNumberMobilePhoneNull();
                if ((dataRow.IsNumberMobilePhoneNull() != true)) {
                    this.m_NumberMobilePhone = dataRow.NumberMobilePhone;
                }
                this.m_IpPbxPassword_Is_Null = dataRow.IsIpPbxPasswordNull();
                if ((dataRow.IsIpPbxPasswordNull() != true)) {
                    this.m_IpPbxPassword = dataRow.IpPbxPassword;
                }
                this.m_CodecG722_Is_Null = dataRow.IsCodecG722Null();
                if ((dataRow.IsCodecG722Null() != true)) {
                    this.m_CodecG722 = dataRow.CodecG722;
                }
                this.m_UserMediaEncryptionType_Is_Null = dataRow.IsUserMediaEncryptionTypeNull();
                if ((dataRow.IsUserMediaEncryptionTypeNull() != true)) {
                    this.m_UserMediaEncryptionType = dataRow.UserMediaEncryptionType;
                }
                this.m_RecordingWizard_Is_Null = dataRow.IsRecordingWizardNull();
                if ((dataRow.IsRecordingWizardNull() != true)) {
                    this.m_RecordingWizard = dataRow.RecordingWizard;
                }
            }
            
            /// <summary>
            /// NewUsersRow gives a row with the table's schema and column defaults that is not yet
            /// in the table. This method only fills it, and the caller decides whether to add it. A
            /// true flag calls the matching Set...Null and a false one assigns the value, while
            /// columns without a null check are assigned directly. Unlike ExecuteChanges, nothing
            /// is compared, so every column it handles is written.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneClient.UsersRow CreateDataRow(LanvaNex.Datamanager.DataSetPhoneClient.UsersDataTable dataTable) {
                LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow = dataTable.NewUsersRow();
                if ((this.m_bDefaultFwd_Is_Null == true)) {
                    dataRow.SetbDefaultFwdNull();
                }
                else {
                    dataRow.bDefaultFwd = this.m_bDefaultFwd;
                }
                if ((this.m_bSuppressOwnNumber_Is_Null == true)) {
                    dataRow.SetbSuppressOwnNumberNull();
                }
                else {
                    dataRow.bSuppressOwnNumber = this.m_bSuppressOwnNumber;
                }
                if ((this.m_bSecondaryCallEnabled_Is_Null == true)) {
                    dataRow.SetbSecondaryCallEnabledNull();
                }
                else {
                    dataRow.bSecondaryCallEnabled = this.m_bSecondaryCallEnabled;
                }
                if ((this.m_bForwardSecondaryCall_Is_Null == true)) {
                    dataRow.SetbForwardSecondaryCallNull();
                }
                else {
                    dataRow.bForwardSecondaryCall = this.m_bForwardSecondaryCall;
                }
                if ((this.m_bEnablePhoneCallList_Is_Null == true)) {
                    dataRow.SetbEnablePhoneCallListNull();
                }
                else {
                    dataRow.bEnablePhoneCallList = this.m_bEnablePhoneCallList;
                }
                if ((this.m_bRedialImmediately_Is_Null == true)) {
                    dataRow.SetbRedialImmediatelyNull();
                }
                else {
                    dataRow.bRedialImmediately = this.m_bRedialImmediately;
                }
                if ((this.m_DefaultFwdNumber_Is_Null == true)) {
                    dataRow.SetDefaultFwdNumberNull();
                }
                else {
                    dataRow.DefaultFwdNumber = this.m_DefaultFwdNumber;
                }
                if ((this.m_MaxRedialListLen_Is_Null == true)) {
                    dataRow.SetMaxRedialListLenNull();
                }
                else {
                    dataRow.MaxRedialListLen = this.m_MaxRedialListLen;
                }
                if ((this.m_MaxPhoneCallListLen_Is_Null == true)) {
                    dataRow.SetMaxPhoneCallListLenNull();
                }
                else {
                    dataRow.MaxPhoneCallListLen = this.m_MaxPhoneCallListLen;
                }
                if ((this.m_EMailAddress_Is_Null == true)) {
                    dataRow.SetEMailAddressNull();
                }
                else {
                    dataRow.EMailAddress = this.m_EMailAddress;
                }
                if ((this.m_ObleRoPin_Is_Null == true)) {
                    dataRow.SetObleRoPinNull();
                }
                else {
                    dataRow.ObleRoPin = this.m_ObleRoPin;
                }
                // bAutoLogin has a flag field, but this method ignores it and always writes
                // m_bAutoLogin. The same goes for NewVoicemail, the G711, G729 and T38 codec
                // flags, LoginDeviceType and MobileExtensionEnabled.
                dataRow.bAutoLogin = this.m_bAutoLogin;
                if ((this.m_bFwdOnBusy_Is_Null == true)) {
                    dataRow.SetbFwdOnBusyNull();
                }
                else {
                    dataRow.bFwdOnBusy = this.m_bFwdOnBusy;
                }
                if ((this.m_bFwdOnNoAnswer_Is_Null == true)) {
                    dataRow.SetbFwdOnNoAnswerNull();
                }
                else {
                    dataRow.bFwdOnNoAnswer = this.m_bFwdOnNoAnswer;
                }
                if ((this.m_FwdOnBusyNumber_Is_Null == true)) {
                    dataRow.SetFwdOnBusyNumberNull();
                }
                else {
                    dataRow.FwdOnBusyNumber = this.m_FwdOnBusyNumber;
                }
                if ((this.m_FwdOnNoAnswerNumber_Is_Null == true)) {
                    dataRow.SetFwdOnNoAnswerNumberNull();
                }
                else {
                    dataRow.FwdOnNoAnswerNumber = this.m_FwdOnNoAnswerNumber;
                }
                if ((this.m_FwdOnNoAnswerTimeout_Is_Null == true)) {
                    dataRow.SetFwdOnNoAnswerTimeoutNull();
                }
                else {
                    dataRow.FwdOnNoAnswerTimeout = this.m_FwdOnNoAnswerTimeout;
                }
                if ((this.m_VoiceMailFile_Is_Null == true)) {
                    dataRow.SetVoiceMailFileNull();
                }
                else {
                    dataRow.VoiceMailFile = this.m_VoiceMailFile;
                }
                if ((this.m_MaxVoiceMailRecLen_Is_Null == true)) {
                    dataRow.SetMaxVoiceMailRecLenNull();
                }
                else {
                    dataRow.MaxVoiceMailRecLen = this.m_MaxVoiceMailRecLen;
                }
                // m_NewVoicemail is written as is; for an entry made with the parameterless
                // constructor and never filled, that is 0.
                dataRow.NewVoicemail = this.m_NewVoicemail;
                if ((this.m_LastFailedPINAuth_Is_Null == true)) {
                    dataRow.SetLastFailedPINAuthNull();
                }
                else {
                    dataRow.LastFailedPINAuth = this.m_LastFailedPINAuth;
                }
                if ((this.m_NumFailedPINAuth_Is_Null == true)) {
                    dataRow.SetNumFailedPINAuthNull();
                }
                else {
                    dataRow.NumFailedPINAuth = this.m_NumFailedPINAuth;
                }
                dataRow.CodecG711 = this.m_CodecG711;
                dataRow.CodecG729 = this.m_CodecG729;
                dataRow.CodecT38 = this.m_CodecT38;
                if ((this.m_RecordingCodec_Is_Null == true)) {
                    dataRow.SetRecordingCodecNull();
                }
                else {
                    dataRow.RecordingCodec = this.m_RecordingCodec;
                }
                // UserID is skipped between the codec and device-type columns, so the new row
                // keeps whatever UserID value NewUsersRow gave it.
                dataRow.LoginDeviceType = this.m_LoginDeviceType;
                if ((this.m_RIEnabled_Is_Null == true)) {
                    dataRow.SetRIEnabledNull();
                }
                else {
                    dataRow.RIEnabled = this.m_RIEnabled;
                }
                if ((this.m_RIServername_Is_Null == true)) {
                    dataRow.SetRIServernameNull();
                }
                else {
                    dataRow.RIServername = this.m_RIServername;
                }
                if ((this.m_RIUsername_Is_Null == true)) {
                    dataRow.SetRIUsernameNull();
                }
                else {
                    dataRow.RIUsername = this.m_RIUsername;
                }
                if ((this.m_RIPassword_Is_Null == true)) {
                    dataRow.SetRIPasswordNull();
                }
                else {
                    dataRow.RIPassword = this.m_RIPassword;
                }
                if ((this.m_RIFolder_Is_Null == true)) {
                    dataRow.SetRIFolderNull();
                }
                else {
                    dataRow.RIFolder = this.m_RIFolder;
                }
                if ((this.m_RIUseSSL_Is_Null == true)) {
                    dataRow.SetRIUseSSLNull();
                }
                else {
                    dataRow.RIUseSSL = this.m_RIUseSSL;
                }
                if ((this.m_RIUsePIN_Is_Null == true)) {
                    dataRow.SetRIUsePINNull();
                }
                else {
                    dataRow.RIUsePIN = this.m_RIUsePIN;
                }
                if ((this.m_RIPIN_Is_Null == true)) {
                    dataRow.SetRIPINNull();
                }
                else {
                    dataRow.RIPIN = this.m_RIPIN;
                }
                if ((this.m_RIUseFromAddress_Is_Null == true)) {
                    dataRow.SetRIUseFromAddressNull();
                }
                else {
                    dataRow.RIUseFromAddress = this.m_RIUseFromAddress;
                }
                if ((this.m_EnableParallelCalls_Is_Null == true)) {
                    dataRow.SetEnableParallelCallsNull();
                }
                else {
                    dataRow.EnableParallelCalls = this.m_EnableParallelCalls;
                }
                dataRow.MobileExtensionEnabled = this.m_MobileExtensionEnabled;
                if ((this.m_NumberMobilePhone_Is_Null == true)) {
                    dataRow.SetNumberMobilePhoneNull();
                }
                else {
                    dataRow.NumberMobilePhone = this.m_NumberMobilePhone;
                }
                if ((this.m_IpPbxPassword_Is_Null == true)) {
                    dataRow.SetIpPbxPasswordNull();
                }
                else {
                    dataRow.IpPbxPassword = this.m_IpPbxPassword;
                }
                if ((this.m_CodecG722_Is_Null == true)) {
                    dataRow.SetCodecG722Null();
                }
                else {
                    dataRow.CodecG722 = this.m_CodecG722;
                }
                if ((this.m_UserMediaEncryptionType_Is_Null == true)) {
                    dataRow.SetUserMediaEncryptionTypeNull();
                }
                else {
                    dataRow.UserMediaEncryptionType = this.m_UserMediaEncryptionType;
                }
                if ((this.m_RecordingWizard_Is_Null == true)) {
                    dataRow.SetRecordingWizardNull();
                }
                else {
                    dataRow.RecordingWizard = this.m_RecordingWizard;
                }
                // The row is returned still outside any table. AddToDataSet then adds it, while
                // GetUnboundDataRow does not.
                return dataRow;
            }

            /// <summary>
            /// Used by GetBoundDataRow. SetNull true means that a null flag in the entry clears the
            /// matching column in the row.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow) {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Merges the entry into an existing row one column at a time. A non-null entry value
            /// is written only when the row's column is null or holds a different value. A null
            /// entry value clears the column only when SetNull is true; with false the row keeps
            /// its value, so columns the entry leaves null are not wiped. Example: with
            /// m_EMailAddress_Is_Null true and an address in the row, SetNull true leaves the
            /// column DBNull, while false keeps the address.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow, bool SetNull) {
                LanvaNex.Datamanager.DataSetPhoneClient DataSource;
                DataSource = ((LanvaNex.Datamanager.DataSetPhoneClient)(dataRow.Table.DataSet));
                try {
                    if ((this.m_bDefaultFwd_Is_Null != true)) {
                        // The row's null test comes first, and with || the typed getter is read
                        // only when the column holds a value, so a DBNull column is never read
                        // through its property.
                        if (((dataRow.IsbDefaultFwdNull() == true) 
                                    || (this.m_bDefaultFwd.Equals(dataRow.bDefaultFwd) != true))) {
                            dataRow.bDefaultFwd = this.m_bDefaultFwd;
                        }
                    }
                    else {
                        if ((dataRow.IsbDefaultFwdNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbDefaultFwdNull();
                            }
                        }
                    }
                    if ((this.m_bSuppressOwnNumber_Is_Null != true)) {
                        if (((dataRow.IsbSuppressOwnNumberNull() == true) 
                                    || (this.m_bSuppressOwnNumber.Equals(dataRow.bSuppressOwnNumber) != true))) {
                            dataRow.bSuppressOwnNumber = this.m_bSuppressOwnNumber;
                        }
                    }
                    else {
                        if ((dataRow.IsbSuppressOwnNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbSuppressOwnNumberNull();
                            }
                        }
                    }
                    if ((this.m_bSecondaryCallEnabled_Is_Null != true)) {
                        if (((dataRow.IsbSecondaryCallEnabledNull() == true) 
                                    || (this.m_bSecondaryCallEnabled.Equals(dataRow.bSecondaryCallEnabled) != true))) {
                            dataRow.bSecondaryCallEnabled = this.m_bSecondaryCallEnabled;
                        }
                    }
                    else {
                        if ((dataRow.IsbSecondaryCallEnabledNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbSecondaryCallEnabledNull();
                            }
                        }
                    }
                    if ((this.m_bForwardSecondaryCall_Is_Null != true)) {
                        if (((dataRow.IsbForwardSecondaryCallNull() == true) 
                                    || (this.m_bForwardSecondaryCall.Equals(dataRow.bForwardSecondaryCall) != true))) {
                            dataRow.bForwardSecondaryCall = this.m_bForwardSecondaryCall;
                        }
                    }
                    else {
                        if ((dataRow.IsbForwardSecondaryCallNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbForwardSecondaryCallNull();
                            }
                        }
                    }
                    if ((this.m_bEnablePhoneCallList_Is_Null != true)) {
                        if (((dataRow.IsbEnablePhoneCallListNull() == true) 
                                    || (this.m_bEnablePhoneCallList.Equals(dataRow.bEnablePhoneCallList) != true))) {
                            dataRow.bEnablePhoneCallList = this.m_bEnablePhoneCallList;
                        }
                    }
                    else {
                        if ((dataRow.IsbEnablePhoneCallListNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbEnablePhoneCallListNull();
                            }
                        }
                    }
                    if ((this.m_bRedialImmediately_Is_Null != true)) {
                        if (((dataRow.IsbRedialImmediatelyNull() == true) 
                                    || (this.m_bRedialImmediately.Equals(dataRow.bRedialImmediately) != true))) {
                            dataRow.bRedialImmediately = this.m_bRedialImmediately;
                        }
                    }
                    else {
                        if ((dataRow.IsbRedialImmediatelyNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbRedialImmediatelyNull();
                            }
                        }
                    }
                    if ((this.m_DefaultFwdNumber_Is_Null != true)) {
                        // string.Equals compares ordinally and case-sensitively, so a change only
                        // in letter case still counts as different and is written.
                        if (((dataRow.IsDefaultFwdNumberNull() == true) 
                                    || (this.m_DefaultFwdNumber.Equals(dataRow.DefaultFwdNumber) != true))) {
                            dataRow.DefaultFwdNumber = this.m_DefaultFwdNumber;
                        }
                    }
                    else {
                        if ((dataRow.IsDefaultFwdNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetDefaultFwdNumberNull();
                            }
                        }
                    }
                    if ((this.m_MaxRedialListLen_Is_Null != true)) {
                        if (((dataRow.IsMaxRedialListLenNull() == true) 
                                    || (this.m_MaxRedialListLen.Equals(dataRow.MaxRedialListLen) != true))) {
                            dataRow.MaxRedialListLen = this.m_MaxRedialListLen;
                        }
                    }
                    else {
                        if ((dataRow.IsMaxRedialListLenNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetMaxRedialListLenNull();
                            }
                        }
                    }
                    if ((this.m_MaxPhoneCallListLen_Is_Null != true)) {
                        if (((dataRow.IsMaxPhoneCallListLenNull() == true) 
                                    || (this.m_MaxPhoneCallListLen.Equals(dataRow.MaxPhoneCallListLen) != true))) {
                            dataRow.MaxPhoneCallListLen = this.m_MaxPhoneCallListLen;
                        }
                    }
                    else {
                        if ((dataRow.IsMaxPhoneCallListLenNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetMaxPhoneCallListLenNull();
                            }
                        }
                    }
                    if ((this.m_EMailAddress_Is_Null != true)) {
                        if (((dataRow.IsEMailAddressNull() == true) 
                                    || (this.m_EMailAddress.Equals(dataRow.EMailAddress) != true))) {
                            dataRow.EMailAddress = this.m_EMailAddress;
                        }
                    }
                    else {
                        if ((dataRow.IsEMailAddressNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetEMailAddressNull();
                            }
                        }
                    }
                    if ((this.m_ObleRoPin_Is_Null != true)) {
                        if (((dataRow.IsObleRoPinNull() == true) 
                                    || (this.m_ObleRoPin.Equals(dataRow.ObleRoPin) != true))) {
                            dataRow.ObleRoPin = this.m_ObleRoPin;
                        }
                    }
                    else {
                        if ((dataRow.IsObleRoPinNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetObleRoPinNull();
                            }
                        }
                    }
                    // A column that has no Is...Null test here is updated only when the entry's
                    // flag is false and the value differs. It is never cleared, whatever SetNull
                    // says.
                    if (((this.m_bAutoLogin_Is_Null != true) 
                                && (this.m_bAutoLogin.Equals(dataRow.bAutoLogin) != true))) {
                        dataRow.bAutoLogin = this.m_bAutoLogin;
                    }
                    if ((this.m_bFwdOnBusy_Is_Null != true)) {
                        if (((dataRow.IsbFwdOnBusyNull() == true) 
                                    || (this.m_bFwdOnBusy.Equals(dataRow.bFwdOnBusy) != true))) {
                            dataRow.bFwdOnBusy = this.m_bFwdOnBusy;
                        }
                    }
                    else {
                        if ((dataRow.IsbFwdOnBusyNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbFwdOnBusyNull();
                            }
                        }
                    }
                    if ((this.m_bFwdOnNoAnswer_Is_Null != true)) {
                        if (((dataRow.IsbFwdOnNoAnswerNull() == true) 
                                    || (this.m_bFwdOnNoAnswer.Equals(dataRow.bFwdOnNoAnswer) != true))) {
                            dataRow.bFwdOnNoAnswer = this.m_bFwdOnNoAnswer;
                        }
                    }
                    else {
                        if ((dataRow.IsbFwdOnNoAnswerNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetbFwdOnNoAnswerNull();
                            }
                        }
                    }
                    if ((this.m_FwdOnBusyNumber_Is_Null != true)) {
                        if (((dataRow.IsFwdOnBusyNumberNull() == true) 
                                    || (this.m_FwdOnBusyNumber.Equals(dataRow.FwdOnBusyNumber) != true))) {
                            dataRow.FwdOnBusyNumber = this.m_FwdOnBusyNumber;
                        }
                    }
                    else {
                        if ((dataRow.IsFwdOnBusyNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetFwdOnBusyNumberNull();
                            }
                        }
                    }
                    if ((this.m_FwdOnNoAnswerNumber_Is_Null != true)) {
                        if (((dataRow.IsFwdOnNoAnswerNumberNull() == true) 
                                    || (this.m_FwdOnNoAnswerNumber.Equals(dataRow.FwdOnNoAnswerNumber) != true))) {
                            dataRow.FwdOnNoAnswerNumber = this.m_FwdOnNoAnswerNumber;
                        }
                    }
                    else {
                        if ((dataRow.IsFwdOnNoAnswerNumberNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetFwdOnNoAnswerNumberNull();
                            }
                        }
                    }
                    if ((this.m_FwdOnNoAnswerTimeout_Is_Null != true)) {
                        if (((dataRow.IsFwdOnNoAnswerTimeoutNull() == true) 
                                    || (this.m_FwdOnNoAnswerTimeout.Equals(dataRow.FwdOnNoAnswerTimeout) != true))) {
                            dataRow.FwdOnNoAnswerTimeout = this.m_FwdOnNoAnswerTimeout;
                        }
                    }
                    else {
                        if ((dataRow.IsFwdOnNoAnswerTimeoutNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetFwdOnNoAnswerTimeoutNull();
                            }
                        }
                    }
                    if ((this.m_VoiceMailFile_Is_Null != true)) {
                        if (((dataRow.IsVoiceMailFileNull() == true) 
                                    || (this.m_VoiceMailFile.Equals(dataRow.VoiceMailFile) != true))) {
                            dataRow.VoiceMailFile = this.m_VoiceMailFile;
                        }
                    }
                    else {
                        if ((dataRow.IsVoiceMailFileNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetVoiceMailFileNull();
                            }
                        }
                    }
                    if ((this.m_MaxVoiceMailRecLen_Is_Null != true)) {
                        if (((dataRow.IsMaxVoiceMailRecLenNull() == true) 
                                    || (this.m_MaxVoiceMailRecLen.Equals(dataRow.MaxVoiceMailRecLen) != true))) {
                            dataRow.MaxVoiceMailRecLen = this.m_MaxVoiceMailRecLen;
                        }
                    }
                    else {
                        if ((dataRow.IsMaxVoiceMailRecLenNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetMaxVoiceMailRecLenNull();
                            }
                        }
                    }
                    // Init never sets m_NewVoicemail_Is_Null, so for an entry read from a row this
                    // test comes down to the value comparison alone.
                    if (((this.m_NewVoicemail_Is_Null != true) 
                                && (this.m_NewVoicemail.Equals(dataRow.NewVoicemail) != true))) {
                        dataRow.NewVoicemail = this.m_NewVoicemail;
                    }
                    if ((this.m_LastFailedPINAuth_Is_Null != true)) {
                        if (((dataRow.IsLastFailedPINAuthNull() == true) 
                                    || (this.m_LastFailedPINAuth.Equals(dataRow.LastFailedPINAuth) != true))) {
                            dataRow.LastFailedPINAuth = this.m_LastFailedPINAuth;
                        }
                    }
                    else {
                        if ((dataRow.IsLastFailedPINAuthNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetLastFailedPINAuthNull();
                            }
                        }
                    }
                    if ((this.m_NumFailedPINAuth_Is_Null != true)) {
                        if (((dataRow.IsNumFailedPINAuthNull() == true) 
                                    || (this.m_NumFailedPINAuth.Equals(dataRow.NumFailedPINAuth) != true))) {
                            dataRow.NumFailedPINAuth = this.m_NumFailedPINAuth;
                        }
                    }
                    else {
                        if ((dataRow.IsNumFailedPINAuthNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetNumFailedPINAuthNull();
                            }
                        }
                    }
                    // The three codec booleans are checked independently, and each is written only
                    // when its own value differs from the row.
                    if (((this.m_CodecG711_Is_Null != true) 
                                && (this.m_CodecG711.Equals(dataRow.CodecG711) != true))) {
                        dataRow.CodecG711 = this.m_CodecG711;
                    }
                    if (((this.m_CodecG729_Is_Null != true) 
                                && (this.m_CodecG729.Equals(dataRow.CodecG729) != true))) {
                        dataRow.CodecG729 = this.m_CodecG729;
                    }
                    if (((this.m_CodecT38_Is_Null != true) 
                                && (this.m_CodecT38.Equals(dataRow.CodecT38) != true))) {
                        dataRow.CodecT38 = this.m_CodecT38;
                    }
                    if ((this.m_RecordingCodec_Is_Null != true)) {
                        if (((dataRow.IsRecordingCodecNull() == true) 
                                    || (this.m_RecordingCodec.Equals(dataRow.RecordingCodec) != true))) {
                            dataRow.RecordingCodec = this.m_RecordingCodec;
                        }
                    }
                    else {
                        if ((dataRow.IsRecordingCodecNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRecordingCodecNull();
                            }
                        }
                    }
                    if (((this.m_LoginDeviceType_Is_Null != true) 
                                && (this.m_LoginDeviceType.Equals(dataRow.LoginDeviceType) != true))) {
                        dataRow.LoginDeviceType = this.m_LoginDeviceType;
                    }
                    if ((this.m_RIEnabled_Is_Null != true)) {
                        if (((dataRow.IsRIEnabledNull() == true) 
                                    || (this.m_RIEnabled.Equals(dataRow.RIEnabled) != true))) {
                            dataRow.RIEnabled = this.m_RIEnabled;
                        }
                    }
                    else {
                        if ((dataRow.IsRIEnabledNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIEnabledNull();
                            }
                        }
                    }
                    if ((this.m_RIServername_Is_Null != true)) {
                        if (((dataRow.IsRIServernameNull() == true) 
                                    || (this.m_RIServername.Equals(dataRow.RIServername) != true))) {
                            dataRow.RIServername = this.m_RIServername;
                        }
                    }
                    else {
                        if ((dataRow.IsRIServernameNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIServernameNull();
                            }
                        }
                    }
                    if ((this.m_RIUsername_Is_Null != true)) {
                        if (((dataRow.IsRIUsernameNull() == true) 
                                    || (this.m_RIUsername.Equals(dataRow.RIUsername) != true))) {
                            dataRow.RIUsername = this.m_RIUsername;
                        }
                    }
                    else {
                        if ((dataRow.IsRIUsernameNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIUsernameNull();
                            }
                        }
                    }
                    if ((this.m_RIPassword_Is_Null != true)) {
                        // For byte arrays this Equals is a reference comparison. After a
                        // DataContract round trip the entry holds a new array, so this branch
                        // writes the password even when the bytes are unchanged.
                        if (((dataRow.IsRIPasswordNull() == true) 
                                    || (this.m_RIPassword.Equals(dataRow.RIPassword) != true))) {
                            dataRow.RIPassword = this.m_RIPassword;
                        }
                    }
                    else {
                        if ((dataRow.IsRIPasswordNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIPasswordNull();
                            }
                        }
                    }
                    if ((this.m_RIFolder_Is_Null != true)) {
                        if (((dataRow.IsRIFolderNull() == true) 
                                    || (this.m_RIFolder.Equals(dataRow.RIFolder) != true))) {
                            dataRow.RIFolder = this.m_RIFolder;
                        }
                    }
                    else {
                        if ((dataRow.IsRIFolderNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIFolderNull();
                            }
                        }
                    }
                    if ((this.m_RIUseSSL_Is_Null != true)) {
                        if (((dataRow.IsRIUseSSLNull() == true) 
                                    || (this.m_RIUseSSL.Equals(dataRow.RIUseSSL) != true))) {
                            dataRow.RIUseSSL = this.m_RIUseSSL;
                        }
                    }
                    else {
                        if ((dataRow.IsRIUseSSLNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIUseSSLNull();
                            }
                        }
                    }
                    if ((this.m_RIUsePIN_Is_Null != true)) {
                        if (((dataRow.IsRIUsePINNull() == true) 
                                    || (this.m_RIUsePIN.Equals(dataRow.RIUsePIN) != true))) {
                            dataRow.RIUsePIN = this.m_RIUsePIN;
                        }
                    }
                    else {
                        if ((dataRow.IsRIUsePINNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIUsePINNull();
                            }
                        }
                    }
                    if ((this.m_RIPIN_Is_Null != true)) {
                        // The same reference comparison applies to RIPIN, so a received array is
                        // written back even when its content matches the row's.
                        if (((dataRow.IsRIPINNull() == true) 
                                    || (this.m_RIPIN.Equals(dataRow.RIPIN) != true))) {
                            dataRow.RIPIN = this.m_RIPIN;
                        }
                    }
                    else {
                        if ((dataRow.IsRIPINNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIPINNull();
                            }
                        }
                    }
                    if ((this.m_RIUseFromAddress_Is_Null != true)) {
                        if (((dataRow.IsRIUseFromAddressNull() == true) 
                                    || (this.m_RIUseFromAddress.Equals(dataRow.RIUseFromAddress) != true))) {
                            dataRow.RIUseFromAddress = this.m_RIUseFromAddress;
                        }
                    }
                    else {
                        if ((dataRow.IsRIUseFromAddressNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRIUseFromAddressNull();
                            }
                        }
                    }
                    if ((this.m_EnableParallelCalls_Is_Null != true)) {
                        if (((dataRow.IsEnableParallelCallsNull() == true) 
                                    || (this.m_EnableParallelCalls.Equals(dataRow.EnableParallelCalls) != true))) {
                            dataRow.EnableParallelCalls = this.m_EnableParallelCalls;
                        }
                    }
                    else {
                        if ((dataRow.IsEnableParallelCallsNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetEnableParallelCallsNull();
                            }
                        }
                    }
                    if (((this.m_MobileExtensionEnabled_Is_Null != true) 
                                && (this.m_MobileExtensionEnabled.Equals(dataRow.MobileExtensionEnabled) != true))) {
                        dataRow.MobileExtensionEnabled = this.m_MobileExtensionEnabled;
                    }
                    if ((this.m_NumberMobilePhone_Is_Null != true)) {
                        if (((dataRow.IsNumberMobilePhoneNull() == true) 
                                    || (this.m_NumberMobilePhone.Equals(dataRow.NumberMobilePhone) != true))) {
                            dataRow.NumberMobilePhone = this.m_NumberMobilePhone;
                        }
                    }
                    else {
                        if ((dataRow.IsNumberMobilePhoneNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetNumberMobilePhoneNull();
                            }
                        }
                    }
                    if ((this.m_IpPbxPassword_Is_Null != true)) {
                        // The same reference comparison applies to IpPbxPassword.
                        if (((dataRow.IsIpPbxPasswordNull() == true) 
                                    || (this.m_IpPbxPassword.Equals(dataRow.IpPbxPassword) != true))) {
                            dataRow.IpPbxPassword = this.m_IpPbxPassword;
                        }
                    }
                    else {
                        if ((dataRow.IsIpPbxPasswordNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetIpPbxPasswordNull();
                            }
                        }
                    }
                    if ((this.m_CodecG722_Is_Null != true)) {
                        if (((dataRow.IsCodecG722Null() == true) 
                                    || (this.m_CodecG722.Equals(dataRow.CodecG722) != true))) {
                            dataRow.CodecG722 = this.m_CodecG722;
                        }
                    }
                    else {
                        if ((dataRow.IsCodecG722Null() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetCodecG722Null();
                            }
                        }
                    }
                    if ((this.m_UserMediaEncryptionType_Is_Null != true)) {
                        if (((dataRow.IsUserMediaEncryptionTypeNull() == true) 
                                    || (this.m_UserMediaEncryptionType.Equals(dataRow.UserMediaEncryptionType) != true))) {
                            dataRow.UserMediaEncryptionType = this.m_UserMediaEncryptionType;
                        }
                    }
                    else {
                        if ((dataRow.IsUserMediaEncryptionTypeNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetUserMediaEncryptionTypeNull();
                            }
                        }
                    }
                    if ((this.m_RecordingWizard_Is_Null != true)) {
                        if (((dataRow.IsRecordingWizardNull() == true) 
                                    || (this.m_RecordingWizard.Equals(dataRow.RecordingWizard) != true))) {
                            dataRow.RecordingWizard = this.m_RecordingWizard;
                        }
                    }
                    else {
                        if ((dataRow.IsRecordingWizardNull() != true)) {
                            if ((SetNull == true)) {
                                dataRow.SetRecordingWizardNull();
                            }
                        }
                    }
                }
                catch (System.Exception) {
                    // RejectChanges reverts the row to its values as of the last AcceptChanges, so
                    // edits made to the row before this call are lost as well, and a row in the
                    // Added state is removed from its table. The exception is then rethrown with
                    // throw; which keeps its original stack trace.
                    if ((dataRow != null)) {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }
            
            /// <summary>
            /// Each call without an argument applies the entry's values to the row, so even a plain
            /// lookup changes it. Pass false to only fetch the row.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneClient.UsersRow GetBoundDataRow() {
                return this.GetBoundDataRow(true);
            }
            
            public virtual LanvaNex.Datamanager.DataSetPhoneClient.UsersRow GetBoundDataRow(bool applyChanges) {
                // The stored row is cast to UsersRow, and the cast throws InvalidCastException if
                // the id refers to a row of another type.
                LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow = ((LanvaNex.Datamanager.DataSetPhoneClient.UsersRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A Detached row is no longer in a table, so instead of writing into it the entry
                // is reported as stale with SDBConcurrencyException.
                if ((dataRow.RowState == System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserEntry is no longer valid.", false);
                }
                // ADO.NET throws DeletedRowInaccessibleException when the current values of a
                // Deleted row are read. So ExecuteChanges is skipped for such a row, which is
                // returned as it is.
                if ((applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))) {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }
            
            /// <summary>
            /// Has no RowState check: the DataSet is reached through the row's Table whatever state
            /// the row is in. Any exception from the store lookup or the Table and DataSet chain is
            /// replaced by SDBConcurrencyException, and the original exception is dropped.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneClient GetBoundDataSet() {
                try {
                    return ((LanvaNex.Datamanager.DataSetPhoneClient)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserEntry is no longer valid.", false);
                }
            }
            
            /// <summary>
            /// Builds the row against a new, empty DataSetPhoneClient and never adds it, so the
            /// result is independent of any stored row and of DataRowStore. It works the same for
            /// bound and unbound entries, and each call creates a new DataSet.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneClient.UsersRow GetUnboundDataRow() {
                LanvaNex.Datamanager.DataSetPhoneClient dataSet = new LanvaNex.Datamanager.DataSetPhoneClient();
                return this.CreateDataRow(dataSet.Users);
            }
            
            /// <summary>
            /// Adding the row puts it in the Added state in dataSet.Users. The entry is not
            /// registered with DataRowStore and m_DataRowId is unchanged, and although dataSet is
            /// passed by ref it is not reassigned.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetPhoneClient.UsersRow AddToDataSet(ref LanvaNex.Datamanager.DataSetPhoneClient dataSet) {
                LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow = this.CreateDataRow(dataSet.Users);
                dataSet.Users.AddUsersRow(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// GetBoundDataRow() runs ExecuteChanges first, so the row is updated and then deleted;
            /// for a Detached row it throws before anything is deleted. DataRow.Delete removes an
            /// Added row from its table outright and marks any other row Deleted until
            /// AcceptChanges.
            /// </summary>
            public virtual void Delete() {
                LanvaNex.Datamanager.DataSetPhoneClient.UsersRow dataRow = this.GetBoundDataRow();
                dataRow.Delete();
            }
            
            /// <summary>
            /// Has an empty body. TUserEnum.SetForeignKey calls it for each kept entry, and that
            /// pass leaves every entry unchanged.
            /// </summary>
            public virtual void SetForeignKey() {
            }
        }
    }
}
