/*
 * Carries the rows of a DataSetGlobalConfig's ServerPropertiesGeneral table as data-contract
 * objects and writes edits back into the rows. The outer enum builds one
 * TServerPropertiesGeneralEntry per row, copying each column into a public field, with an extra
 * _Is_Null flag for the columns that can be null. The entry arrays are the serialized payload. On
 * the way back, UpdateDataSet sorts entries by m_DataRowId. Entries holding Guid.Empty become new
 * rows through CreateDataRow and AddToDataSet; the rest are looked up in DataRowStore and patched
 * column by column by ExecuteChanges; entries in the deleted array delete their bound rows.
 * GetBoundDataRow throws SDBConcurrencyException for a detached row, and a failed patch rolls the
 * row back with RejectChanges before rethrowing.
 */
namespace RenviLix.Transport.GlobalConfig
{
    #region Namespace using
    using System;
    using System.Runtime.Serialization;
    #endregion


    /// <summary>
    /// Holds the live entries and the entries marked for deletion as two arrays. Every constructor
    /// that reads rows leaves the deleted array empty (length 0, not null), so it is filled only by
    /// deserialization or by code that assigns it afterwards.
    /// </summary>
    [DataContractAttribute()]
    public class TServerPropertiesGeneralEnum : TEnum
    {
        #region Member variables.
        // ServerPropertiesGeneral Set
        [DataMemberAttribute()]
        public TServerPropertiesGeneralEntry[] ServerPropertiesGeneralEntries;
        /// <summary>
        /// Entries whose rows are to be removed. UpdateDataSet deletes only those with a non-empty
        /// m_DataRowId, while Delete calls Delete on every element regardless of its id.
        /// </summary>
        [DataMemberAttribute()]
        public TServerPropertiesGeneralEntry[] ServerPropertiesGeneralDeletedEntries;
        #endregion

        #region Constructors.
        /// <summary>
        /// Leaves both arrays null. Calling UpdateDataSet, Delete or SetForeignKey before both
        /// arrays have been assigned throws NullReferenceException on the first Length read.
        /// </summary>
        public TServerPropertiesGeneralEnum()
        {
        }


        /// <summary>
        /// Reads the whole ServerPropertiesGeneral table of dataSet, passing forUpdate as true.
        /// </summary>
        public TServerPropertiesGeneralEnum(LanvaNex.Datamanager.DataSetGlobalConfig dataSet) : this(dataSet, true)
        {
        }


        /// <summary>
        /// Walks every row of dataSet.ServerPropertiesGeneral in table order, wraps each in an
        /// entry, then copies the collected entries into a fixed array. The cast assumes each row
        /// in the typed table is a ServerPropertiesGeneralRow. forUpdate is handed to each entry's
        /// Init, whose body does not read it, so both values build the same entries.
        /// </summary>
        public TServerPropertiesGeneralEnum(
            LanvaNex.Datamanager.DataSetGlobalConfig dataSet,
            bool forUpdate)
        {
            // Each row adds one entry to objectList, and the array below is sized from
            // objectList.Count. Starting from an empty objectList, a table with 2 rows gives
            // ServerPropertiesGeneralEntries a length of 2, and an empty table gives a zero-length
            // array.
            for (int i = 0; i < dataSet.ServerPropertiesGeneral.Rows.Count; i++)
            {
                objectList.Add(new TServerPropertiesGeneralEntry((LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow)dataSet.ServerPropertiesGeneral.Rows[i], forUpdate));
            }
            // Copies out of objectList with a cast per element, so every item held there must be a
            // TServerPropertiesGeneralEntry or the cast throws InvalidCastException.
            ServerPropertiesGeneralEntries = new TServerPropertiesGeneralEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                ServerPropertiesGeneralEntries[i] = (TServerPropertiesGeneralEntry)objectList[i];
            }
            // A zero-length array rather than null lets the loops in UpdateDataSet and Delete run
            // without a null check.
            ServerPropertiesGeneralDeletedEntries = new TServerPropertiesGeneralEntry[0];
        }


        /// <summary>
        /// Builds entries from a caller-chosen set of rows, which need not be all rows of one
        /// table. Each element must be a ServerPropertiesGeneralRow or the cast throws. Uses the
        /// one-argument entry constructor, which passes forUpdate as true.
        /// </summary>
        public TServerPropertiesGeneralEnum(System.Data.DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                // A null element passes the cast and then fails inside Init, whose first column
                // read on the row throws NullReferenceException.
                objectList.Add(new TServerPropertiesGeneralEntry((LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow)rows[i]));
            }
            ServerPropertiesGeneralEntries = new TServerPropertiesGeneralEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                ServerPropertiesGeneralEntries[i] = (TServerPropertiesGeneralEntry)objectList[i];
            }
            ServerPropertiesGeneralDeletedEntries = new TServerPropertiesGeneralEntry[0];
        }


        /// <summary>
        /// Same as the row-array constructor above, except that the caller's forUpdate flag is
        /// forwarded to each entry.
        /// </summary>
        public TServerPropertiesGeneralEnum(
            System.Data.DataRow[] rows,
            bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TServerPropertiesGeneralEntry((LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow)rows[i], forUpdate));
            }
            ServerPropertiesGeneralEntries = new TServerPropertiesGeneralEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                ServerPropertiesGeneralEntries[i] = (TServerPropertiesGeneralEntry)objectList[i];
            }
            ServerPropertiesGeneralDeletedEntries = new TServerPropertiesGeneralEntry[0];
        }
        #endregion

        #region Public methods.
        /// <summary>
        /// Writes the entries back. A live entry whose m_DataRowId is Guid.Empty has no bound row,
        /// so a new row is built and added to ds with RowState Added. Any other entry resolves its
        /// bound row through GetBoundDataRow, which copies changed fields onto that row. Bound rows
        /// are found through DataRowStore, not through ds, so ds itself receives only the new rows.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetGlobalConfig ds)
        {
            for (int i = 0; i < ServerPropertiesGeneralEntries.Length; i++)
            {
                if (ServerPropertiesGeneralEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // The ref parameter is handed straight on to AddToDataSet, which appends the
                    // new row to ds.ServerPropertiesGeneral.
                    ServerPropertiesGeneralEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called only for its side effect. GetBoundDataRow(true) runs ExecuteChanges
                    // with SetNull true, so flagged nulls also clear the row's columns, and the
                    // returned row is discarded. A detached bound row throws
                    // SDBConcurrencyException here, which ends the loop and leaves later entries
                    // and all deletions unprocessed.
                    ServerPropertiesGeneralEntries[i].GetBoundDataRow();
                }
            }
            // Deletions run only after every add and update above has finished.
            for (int i = 0; i < ServerPropertiesGeneralDeletedEntries.Length; i++)
            {
                // An entry holding Guid.Empty was never bound to a row, so there is nothing to
                // delete and it is skipped.
                if (!ServerPropertiesGeneralDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    ServerPropertiesGeneralDeletedEntries[i].Delete();
                }
            }
        }


        /// <summary>
        /// Deletes the bound row of every entry in both arrays, without the Guid.Empty test that
        /// UpdateDataSet makes. Each entry's Delete first patches its row through GetBoundDataRow,
        /// so an exception while patching or a detached row stops the loop part-way, leaving
        /// earlier deletions in place.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < ServerPropertiesGeneralEntries.Length; i++)
            {
                ServerPropertiesGeneralEntries[i].Delete();
            }
            for (int i = 0; i < ServerPropertiesGeneralDeletedEntries.Length; i++)
            {
                ServerPropertiesGeneralDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Forwards to each live entry; entries in ServerPropertiesGeneralDeletedEntries are not
        /// visited.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < ServerPropertiesGeneralEntries.Length; i++)
            {
                ServerPropertiesGeneralEntries[i].SetForeignKey();
            }
        }
        #endregion

        #region Inner Classes.
        /// <summary>
        /// One ServerPropertiesGeneral row as flat public fields. For each nullable column the
        /// value field counts only while its _Is_Null flag is false. These columns are read without
        /// a null check: EntryID, NumberRangeStart, NumberRangeEnd, LCREnabled,
        /// UseSMTPAuthentication, LogCDRMode, FirmwareUpdateEnabled, VoicemailRetrievalDefaultSSL,
        /// LoginDeviceType, HiddenCDRNumberDigits, SmtpWithTls and SmtpPort. They also carry flags,
        /// but Init does not set those flags and neither CreateDataRow nor ExecuteChanges reads
        /// them.
        /// </summary>
        [DataContractAttribute()]
        public class TServerPropertiesGeneralEntry
        {
            #region Member variables.
            /// <summary>
            /// Key into DataRowStore for the row this entry is bound to. Guid.Empty marks an entry
            /// with no bound row: UpdateDataSet adds such an entry as a new row and skips it when
            /// deleting. Init resets it to Guid.Empty.
            /// </summary>
            [DataMemberAttribute()]
            public System.Guid m_DataRowId;

            /// <summary>
            /// Filled by Init but not written by CreateDataRow or ExecuteChanges. A new row
            /// therefore keeps the table's default for EntryID, and an existing row keeps its own
            /// value whatever this field holds.
            /// </summary>
            [DataMemberAttribute()]
            public int m_EntryID;
            [DataMemberAttribute()]
            public bool m_EntryID_Is_Null;

            /// <summary>
            /// Has no null path in either direction. Init copies it straight from the row, and
            /// ExecuteChanges calls Equals on it, so a null here throws inside ExecuteChanges and
            /// triggers its rollback. m_NumberRangeEnd behaves the same way.
            /// </summary>
            [DataMemberAttribute()]
            public string m_NumberRangeStart;
            [DataMemberAttribute()]
            public bool m_NumberRangeStart_Is_Null;

            [DataMemberAttribute()]
            public string m_NumberRangeEnd;
            [DataMemberAttribute()]
            public bool m_NumberRangeEnd_Is_Null;

            /// <summary>
            /// Nullable string settings share one pattern. If the flag is true, CreateDataRow
            /// stores DBNull and ExecuteChanges may clear the column; if it is false, the string is
            /// written.
            /// </summary>
            [DataMemberAttribute()]
            public string m_DefaultVoiceMailFile;
            [DataMemberAttribute()]
            public bool m_DefaultVoiceMailFile_Is_Null;

            /// <summary>
            /// Nullable byte setting; ExecuteChanges compares it with byte.Equals, so only a
            /// different numeric value triggers a write.
            /// </summary>
            [DataMemberAttribute()]
            public byte m_VoiceMailRecCodec;
            [DataMemberAttribute()]
            public bool m_VoiceMailRecCodec_Is_Null;

            /// <summary>
            /// Nullable int setting. When its flag is true, ExecuteChanges clears a populated
            /// column only if SetNull is true.
            /// </summary>
            [DataMemberAttribute()]
            public int m_DefaultRedialListLen;
            [DataMemberAttribute()]
            public bool m_DefaultRedialListLen_Is_Null;

            [DataMemberAttribute()]
            public int m_DefaultPhoneCallListLen;
            [DataMemberAttribute()]
            public bool m_DefaultPhoneCallListLen_Is_Null;

            [DataMemberAttribute()]
            public string m_LCROwnProviderRateId;
            [DataMemberAttribute()]
            public bool m_LCROwnProviderRateId_Is_Null;

            /// <summary>
            /// Flagless bool, copied both ways with no null check; ExecuteChanges assigns it only
            /// when it differs from the row.
            /// </summary>
            [DataMemberAttribute()]
            public bool m_LCREnabled;
            [DataMemberAttribute()]
            public bool m_LCREnabled_Is_Null;

            [DataMemberAttribute()]
            public string m_MailServer;
            [DataMemberAttribute()]
            public bool m_MailServer_Is_Null;

            [DataMemberAttribute()]
            public string m_SMTPUser;
            [DataMemberAttribute()]
            public bool m_SMTPUser_Is_Null;

            /// <summary>
            /// Nullable byte array. ExecuteChanges compares arrays with Equals, which for arrays
            /// compares references rather than contents, so a different array instance counts as a
            /// change even when its bytes match.
            /// </summary>
            [DataMemberAttribute()]
            public byte[] m_SMTPPassword;
            [DataMemberAttribute()]
            public bool m_SMTPPassword_Is_Null;

            [DataMemberAttribute()]
            public bool m_UseSMTPAuthentication;
            [DataMemberAttribute()]
            public bool m_UseSMTPAuthentication_Is_Null;

            [DataMemberAttribute()]
            public string m_VoiceMailSenderAddress;
            [DataMemberAttribute()]
            public bool m_VoiceMailSenderAddress_Is_Null;

            [DataMemberAttribute()]
            public string m_HoldMusicFile;
            [DataMemberAttribute()]
            public bool m_HoldMusicFile_Is_Null;

            /// <summary>
            /// Flagless byte column; m_LogCDRMode_Is_Null is neither set nor read by the row
            /// mapping.
            /// </summary>
            [DataMemberAttribute()]
            public byte m_LogCDRMode;
            [DataMemberAttribute()]
            public bool m_LogCDRMode_Is_Null;

            [DataMemberAttribute()]
            public string m_CDRFileFolder;
            [DataMemberAttribute()]
            public bool m_CDRFileFolder_Is_Null;

            [DataMemberAttribute()]
            public int m_MaxCDRFileSize;
            [DataMemberAttribute()]
            public bool m_MaxCDRFileSize_Is_Null;

            [DataMemberAttribute()]
            public string m_DefaultSkinFileName;
            [DataMemberAttribute()]
            public bool m_DefaultSkinFileName_Is_Null;

            [DataMemberAttribute()]
            public string m_FTPServerName;
            [DataMemberAttribute()]
            public bool m_FTPServerName_Is_Null;

            [DataMemberAttribute()]
            public string m_FTPUserName;
            [DataMemberAttribute()]
            public bool m_FTPUserName_Is_Null;

            /// <summary>
            /// Byte array like m_SMTPPassword, with the same reference-based comparison in
            /// ExecuteChanges.
            /// </summary>
            [DataMemberAttribute()]
            public byte[] m_FTPPassword;
            [DataMemberAttribute()]
            public bool m_FTPPassword_Is_Null;

            [DataMemberAttribute()]
            public string m_FTPFirmwarePath;
            [DataMemberAttribute()]
            public bool m_FTPFirmwarePath_Is_Null;

            [DataMemberAttribute()]
            public bool m_FirmwareUpdateEnabled;
            [DataMemberAttribute()]
            public bool m_FirmwareUpdateEnabled_Is_Null;

            /// <summary>
            /// Nullable float. ExecuteChanges uses float.Equals, so any difference in the stored
            /// value, however small, counts as a change and is written.
            /// </summary>
            [DataMemberAttribute()]
            public float m_ChargingUnitValue;
            [DataMemberAttribute()]
            public bool m_ChargingUnitValue_Is_Null;

            [DataMemberAttribute()]
            public string m_ChargingUnitCurrency;
            [DataMemberAttribute()]
            public bool m_ChargingUnitCurrency_Is_Null;

            [DataMemberAttribute()]
            public bool m_VoicemailRetrievalDefaultSSL;
            [DataMemberAttribute()]
            public bool m_VoicemailRetrievalDefaultSSL_Is_Null;

            /// <summary>
            /// Nullable counter stored like the other nullable ints; with its flag true it maps to
            /// DBNull in CreateDataRow.
            /// </summary>
            [DataMemberAttribute()]
            public int m_LastCallId;
            [DataMemberAttribute()]
            public bool m_LastCallId_Is_Null;

            [DataMemberAttribute()]
            public int m_LastCDRFileId;
            [DataMemberAttribute()]
            public bool m_LastCDRFileId_Is_Null;

            /// <summary>
            /// Nullable short, mapped through its flag like the nullable int settings.
            /// </summary>
            [DataMemberAttribute()]
            public short m_HoldmusicVolume;
            [DataMemberAttribute()]
            public bool m_HoldmusicVolume_Is_Null;

            /// <summary>
            /// Flagless byte copied unconditionally; its _Is_Null flag plays no part in the
            /// mapping.
            /// </summary>
            [DataMemberAttribute()]
            public byte m_LoginDeviceType;
            [DataMemberAttribute()]
            public bool m_LoginDeviceType_Is_Null;

            [DataMemberAttribute()]
            public string m_NonDeliverableNumber;
            [DataMemberAttribute()]
            public bool m_NonDeliverableNumber_Is_Null;

            [DataMemberAttribute()]
            public string m_CDRDBConn;
            [DataMemberAttribute()]
            public bool m_CDRDBConn_Is_Null;

            [DataMemberAttribute()]
            public byte m_HiddenCDRNumberDigits;
            [DataMemberAttribute()]
            public bool m_HiddenCDRNumberDigits_Is_Null;

            /// <summary>
            /// SmtpWithTls and SmtpPort are flagless. Init, CreateDataRow and ExecuteChanges treat
            /// them as always present, unlike most other int and bool settings here.
            /// </summary>
            [DataMemberAttribute()]
            public bool m_SmtpWithTls;
            [DataMemberAttribute()]
            public bool m_SmtpWithTls_Is_Null;

            [DataMemberAttribute()]
            public int m_SmtpPort;
            [DataMemberAttribute()]
            public bool m_SmtpPort_Is_Null;

            /// <summary>
            /// The recording settings from here to the end of the field list are all nullable and
            /// mapped through their flags.
            /// </summary>
            [DataMemberAttribute()]
            public bool m_RecEnabled;
            [DataMemberAttribute()]
            public bool m_RecEnabled_Is_Null;

            [DataMemberAttribute()]
            public string m_RecFolder;
            [DataMemberAttribute()]
            public bool m_RecFolder_Is_Null;

            [DataMemberAttribute()]
            public byte m_RecCodec;
            [DataMemberAttribute()]
            public bool m_RecCodec_Is_Null;

            [DataMemberAttribute()]
            public string m_RecDTMFOn;
            [DataMemberAttribute()]
            public bool m_RecDTMFOn_Is_Null;

            [DataMemberAttribute()]
            public string m_RecDTMFOff;
            [DataMemberAttribute()]
            public bool m_RecDTMFOff_Is_Null;

            [DataMemberAttribute()]
            public bool m_RecAll;
            [DataMemberAttribute()]
            public bool m_RecAll_Is_Null;

            [DataMemberAttribute()]
            public string m_RecAutoNumbers;
            [DataMemberAttribute()]
            public bool m_RecAutoNumbers_Is_Null;

            [DataMemberAttribute()]
            public byte m_RecDirections;
            [DataMemberAttribute()]
            public bool m_RecDirections_Is_Null;

            [DataMemberAttribute()]
            public string m_DefaultConversationRecordingPath;
            [DataMemberAttribute()]
            public bool m_DefaultConversationRecordingPath_Is_Null;

            #endregion

            #region Constructors.
            /// <summary>
            /// Leaves every field at its default: m_DataRowId is Guid.Empty and all null flags are
            /// false. A hand-built entry therefore counts as unbound, and all of its nullable
            /// values count as set.
            /// </summary>
            public TServerPropertiesGeneralEntry()
            {
            }


            /// <summary>
            /// Same as calling the two-argument constructor with forUpdate true.
            /// </summary>
            public TServerPropertiesGeneralEntry(
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow)
            {
                Init(dataRow, true);
            }


            /// <summary>
            /// Delegates to Init, so the entry starts unbound with m_DataRowId set to Guid.Empty.
            /// </summary>
            public TServerPropertiesGeneralEntry(
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow,
                bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }
            #endregion

            #region Public methods.
            /// <summary>
            /// Reloads this entry from dataRow with forUpdate true. It can be called on an existing
            /// entry to refresh it.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow)
            {
                Init(dataRow, true);
            }


            /// <summary>
            /// Resets the binding, then copies each column into its field. For a nullable column,
            /// the flag is taken from the row's IsXNull method and the value is read only when the
            /// flag is false, because a typed row property throws StrongTypingException on a null
            /// column. When a column is null its value field is not assigned, so a reused entry
            /// keeps its previous value there. forUpdate is not read.
            /// </summary>
            public virtual void Init(
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow,
                bool forUpdate)
            {
                // Because of this reset, UpdateDataSet treats an entry built from a row as new
                // unless m_DataRowId is assigned afterwards.
                m_DataRowId = System.Guid.Empty;
                // EntryID and the other columns read without an IsXNull test must hold values; if
                // one of them holds DBNull, the typed getter throws and Init stops part-way.
                m_EntryID = dataRow.EntryID;

                m_NumberRangeStart = dataRow.NumberRangeStart;

                m_NumberRangeEnd = dataRow.NumberRangeEnd;

                // Example: if DefaultVoiceMailFile is DBNull, the flag becomes true and
                // m_DefaultVoiceMailFile is left as it was; if the column holds a path, the flag
                // is false and the path is copied.
                m_DefaultVoiceMailFile_Is_Null = dataRow.IsDefaultVoiceMailFileNull();
                if (!dataRow.IsDefaultVoiceMailFileNull())
                    m_DefaultVoiceMailFile = dataRow.DefaultVoiceMailFile;
                m_VoiceMailRecCodec_Is_Null = dataRow.IsVoiceMailRecCodecNull();
                if (!dataRow.IsVoiceMailRecCodecNull())
                    m_VoiceMailRecCodec = dataRow.VoiceMailRecCodec;
                m_DefaultRedialListLen_Is_Null = dataRow.IsDefaultRedialListLenNull();
                if (!dataRow.IsDefaultRedialListLenNull())
                    m_DefaultRedialListLen = dataRow.DefaultRedialListLen;
                m_DefaultPhoneCallListLen_Is_Null = dataRow.IsDefaultPhoneCallListLenNull();
                if (!dataRow.IsDefaultPhoneCallListLenNull())
                    m_DefaultPhoneCallListLen = dataRow.DefaultPhoneCallListLen;
                m_LCROwnProviderRateId_Is_Null = dataRow.IsLCROwnProviderRateIdNull();
                if (!dataRow.IsLCROwnProviderRateIdNull())
                    m_LCROwnProviderRateId = dataRow.LCROwnProviderRateId;
                // Read without a null check; m_LCREnabled_Is_Null is left untouched.
                m_LCREnabled = dataRow.LCREnabled;


                m_MailServer_Is_Null = dataRow.IsMailServerNull();
                if (!dataRow.IsMailServerNull())
                    m_MailServer = dataRow.MailServer;
                m_SMTPUser_Is_Null = dataRow.IsSMTPUserNull();
                if (!dataRow.IsSMTPUserNull())
                    m_SMTPUser = dataRow.SMTPUser;
                m_SMTPPassword_Is_Null = dataRow.IsSMTPPasswordNull();
                if (!dataRow.IsSMTPPasswordNull())
                    m_SMTPPassword = dataRow.SMTPPassword;
                // Read without a null check, like LCREnabled above.
                m_UseSMTPAuthentication = dataRow.UseSMTPAuthentication;


                m_VoiceMailSenderAddress_Is_Null = dataRow.IsVoiceMailSenderAddressNull();
                if (!dataRow.IsVoiceMailSenderAddressNull())
                    m_VoiceMailSenderAddress = dataRow.VoiceMailSenderAddress;
                m_HoldMusicFile_Is_Null = dataRow.IsHoldMusicFileNull();
                if (!dataRow.IsHoldMusicFileNull())
                    m_HoldMusicFile = dataRow.HoldMusicFile;
                // LogCDRMode is read directly, between two nullable columns.
                m_LogCDRMode = dataRow.LogCDRMode;
                m_CDRFileFolder_Is_Null = dataRow.IsCDRFileFolderNull();
                if (!dataRow.IsCDRFileFolderNull())
                    m_CDRFileFolder = dataRow.CDRFileFolder;
                m_MaxCDRFileSize_Is_Null = dataRow.IsMaxCDRFileSizeNull();
                if (!dataRow.IsMaxCDRFileSizeNull())
                    m_MaxCDRFileSize = dataRow.MaxCDRFileSize;

                m_DefaultSkinFileName_Is_Null = dataRow.IsDefaultSkinFileNameNull();
                if (!dataRow.IsDefaultSkinFileNameNull())
                    m_DefaultSkinFileName = dataRow.DefaultSkinFileName;
                m_FTPServerName_Is_Null = dataRow.IsFTPServerNameNull();
                if (!dataRow.IsFTPServerNameNull())
                    m_FTPServerName = dataRow.FTPServerName;

                m_FTPUserName_Is_Null = dataRow.IsFTPUserNameNull();
                if (!dataRow.IsFTPUserNameNull())
                    m_FTPUserName = dataRow.FTPUserName;
                m_FTPPassword_Is_Null = dataRow.IsFTPPasswordNull();
                if (!dataRow.IsFTPPasswordNull())
                    m_FTPPassword = dataRow.FTPPassword;
                m_FTPFirmwarePath_Is_Null = dataRow.IsFTPFirmwarePathNull();
                if (!dataRow.IsFTPFirmwarePathNull())
                    m_FTPFirmwarePath = dataRow.FTPFirmwarePath;
                // FirmwareUpdateEnabled is read directly; the charging-unit columns that follow
                // are nullable.
                m_FirmwareUpdateEnabled = dataRow.FirmwareUpdateEnabled;
                m_ChargingUnitValue_Is_Null = dataRow.IsChargingUnitValueNull();
                if (!dataRow.IsChargingUnitValueNull())
                    m_ChargingUnitValue = dataRow.ChargingUnitValue;
                m_ChargingUnitCurrency_Is_Null = dataRow.IsChargingUnitCurrencyNull();
                if (!dataRow.IsChargingUnitCurrencyNull())
                    m_ChargingUnitCurrency = dataRow.ChargingUnitCurrency;
                // Read directly; its flag stays as it was.
                m_VoicemailRetrievalDefaultSSL = dataRow.VoicemailRetrievalDefaultSSL;
                m_LastCallId_Is_Null = dataRow.IsLastCallIdNull();
                if (!dataRow.IsLastCallIdNull())
                    m_LastCallId = dataRow.LastCallId;
                m_LastCDRFileId_Is_Null = dataRow.IsLastCDRFileIdNull();
                if (!dataRow.IsLastCDRFileIdNull())
                    m_LastCDRFileId = dataRow.LastCDRFileId;
                m_HoldmusicVolume_Is_Null = dataRow.IsHoldmusicVolumeNull();
                if (!dataRow.IsHoldmusicVolumeNull())
                    m_HoldmusicVolume = dataRow.HoldmusicVolume;
                // LoginDeviceType is read directly, with no null test.
                m_LoginDeviceType = dataRow.LoginDeviceType;
                m_NonDeliverableNumber_Is_Null = dataRow.IsNonDeliverableNumberNull();
                if (!dataRow.IsNonDeliverableNumberNull())
                    m_NonDeliverableNumber = dataRow.NonDeliverableNumber;
                m_CDRDBConn_Is_Null = dataRow.IsCDRDBConnNull();
                if (!dataRow.IsCDRDBConnNull())
                    m_CDRDBConn = dataRow.CDRDBConn;
                // HiddenCDRNumberDigits, SmtpWithTls and SmtpPort are read without null tests, so
                // each must hold a value in the row.
                m_HiddenCDRNumberDigits = dataRow.HiddenCDRNumberDigits;
                m_SmtpWithTls = dataRow.SmtpWithTls;
                m_SmtpPort = dataRow.SmtpPort;
                // From here on every recording column follows the flag-then-value pattern.
                m_RecEnabled_Is_Null = dataRow.IsRecEnabledNull();
                if (!dataRow.IsRecEnabledNull())
                    m_RecEnabled = dataRow.RecEnabled;
                m_RecFolder_Is_Null = dataRow.IsRecFolderNull();
                if (!dataRow.IsRecFolderNull())
                    m_RecFolder = dataRow.RecFolder;
                m_RecCodec_Is_Null = dataRow.IsRecCodecNull();
                if (!dataRow.IsRecCodecNull())
                    m_RecCodec = dataRow.RecCodec;
                m_RecDTMFOn_Is_Null = dataRow.IsRecDTMFOnNull();
                if (!dataRow.IsRecDTMFOnNull())
                    m_RecDTMFOn = dataRow.RecDTMFOn;
                m_RecDTMFOff_Is_Null = dataRow.IsRecDTMFOffNull();
                if (!dataRow.IsRecDTMFOffNull())
                    m_RecDTMFOff = dataRow.RecDTMFOff;
                m_RecAll_Is_Null = dataRow.IsRecAllNull();
                if (!dataRow.IsRecAllNull())
                    m_RecAll = dataRow.RecAll;
                m_RecAutoNumbers_Is_Null = dataRow.IsRecAutoNumbersNull();
                if (!dataRow.IsRecAutoNumbersNull())
                    m_RecAutoNumbers = dataRow.RecAutoNumbers;
                m_RecDirections_Is_Null = dataRow.IsRecDirectionsNull();
                if (!dataRow.IsRecDirectionsNull())
                    m_RecDirections = dataRow.RecDirections;
                m_DefaultConversationRecordingPath_Is_Null = dataRow.IsDefaultConversationRecordingPathNull();
                if (!dataRow.IsDefaultConversationRecordingPathNull())
                    m_DefaultConversationRecordingPath = dataRow.DefaultConversationRecordingPath;
            }


            /// <summary>
            /// Builds a new row from dataTable and copies the entry's fields into it, but does not
            /// add it. AddToDataSet adds the row; GetUnboundDataRow does not. A true null flag
            /// calls SetXNull, so the column holds DBNull rather than the stale value field.
            /// EntryID is not written, leaving the table's default for new rows.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow CreateDataRow(
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow;
                // The new row carries the table's column defaults and is not yet part of the
                // table's Rows collection.
                dataRow = dataTable.NewServerPropertiesGeneralRow();

                // Assigned unconditionally; the number range and the other flagless columns have
                // no null path here.
                dataRow.NumberRangeStart = m_NumberRangeStart;

                dataRow.NumberRangeEnd = m_NumberRangeEnd;

                // Example: with m_DefaultVoiceMailFile_Is_Null true the column becomes DBNull
                // whatever m_DefaultVoiceMailFile holds; with false the field's string is stored.
                if (m_DefaultVoiceMailFile_Is_Null)
                    dataRow.SetDefaultVoiceMailFileNull();
                else
                    dataRow.DefaultVoiceMailFile = m_DefaultVoiceMailFile;
                if (m_VoiceMailRecCodec_Is_Null)
                    dataRow.SetVoiceMailRecCodecNull();
                else
                    dataRow.VoiceMailRecCodec = m_VoiceMailRecCodec;
                if (m_DefaultRedialListLen_Is_Null)
                    dataRow.SetDefaultRedialListLenNull();
                else
                    dataRow.DefaultRedialListLen = m_DefaultRedialListLen;
                if (m_DefaultPhoneCallListLen_Is_Null)
                    dataRow.SetDefaultPhoneCallListLenNull();
                else
                    dataRow.DefaultPhoneCallListLen = m_DefaultPhoneCallListLen;
                if (m_LCROwnProviderRateId_Is_Null)
                    dataRow.SetLCROwnProviderRateIdNull();
                else
                    dataRow.LCROwnProviderRateId = m_LCROwnProviderRateId;
                // Flagless bool columns are copied as they are.
                dataRow.LCREnabled = m_LCREnabled;


                if (m_MailServer_Is_Null)
                    dataRow.SetMailServerNull();
                else
                    dataRow.MailServer = m_MailServer;
                if (m_SMTPUser_Is_Null)
                    dataRow.SetSMTPUserNull();
                else
                    dataRow.SMTPUser = m_SMTPUser;
                if (m_SMTPPassword_Is_Null)
                    dataRow.SetSMTPPasswordNull();
                else
                    dataRow.SMTPPassword = m_SMTPPassword;
                dataRow.UseSMTPAuthentication = m_UseSMTPAuthentication;


                if (m_VoiceMailSenderAddress_Is_Null)
                    dataRow.SetVoiceMailSenderAddressNull();
                else
                    dataRow.VoiceMailSenderAddress = m_VoiceMailSenderAddress;
                if (m_HoldMusicFile_Is_Null)
                    dataRow.SetHoldMusicFileNull();
                else
                    dataRow.HoldMusicFile = m_HoldMusicFile;
                // LogCDRMode is copied without consulting its flag.
                dataRow.LogCDRMode = m_LogCDRMode;
                if (m_CDRFileFolder_Is_Null)
                    dataRow.SetCDRFileFolderNull();
                else
                    dataRow.CDRFileFolder = m_CDRFileFolder;
                if (m_MaxCDRFileSize_Is_Null)
                    dataRow.SetMaxCDRFileSizeNull();
                else
                    dataRow.MaxCDRFileSize = m_MaxCDRFileSize;
                if (m_DefaultSkinFileName_Is_Null)
                    dataRow.SetDefaultSkinFileNameNull();
                else
                    dataRow.DefaultSkinFileName = m_DefaultSkinFileName;
                if (m_FTPServerName_Is_Null)
                    dataRow.SetFTPServerNameNull();
                else
                    dataRow.FTPServerName = m_FTPServerName;

                if (m_FTPUserName_Is_Null)
                    dataRow.SetFTPUserNameNull();
                else
                    dataRow.FTPUserName = m_FTPUserName;
                if (m_FTPPassword_Is_Null)
                    dataRow.SetFTPPasswordNull();
                else
                    dataRow.FTPPassword = m_FTPPassword;
                if (m_FTPFirmwarePath_Is_Null)
                    dataRow.SetFTPFirmwarePathNull();
                else
                    dataRow.FTPFirmwarePath = m_FTPFirmwarePath;
                // FirmwareUpdateEnabled is copied directly.
                dataRow.FirmwareUpdateEnabled = m_FirmwareUpdateEnabled;
                if (m_ChargingUnitValue_Is_Null)
                    dataRow.SetChargingUnitValueNull();
                else
                    dataRow.ChargingUnitValue = m_ChargingUnitValue;
                if (m_ChargingUnitCurrency_Is_Null)
                    dataRow.SetChargingUnitCurrencyNull();
                else
                    dataRow.ChargingUnitCurrency = m_ChargingUnitCurrency;
                dataRow.VoicemailRetrievalDefaultSSL = m_VoicemailRetrievalDefaultSSL;
                if (m_LastCallId_Is_Null)
                    dataRow.SetLastCallIdNull();
                else
                    dataRow.LastCallId = m_LastCallId;
                if (m_LastCDRFileId_Is_Null)
                    dataRow.SetLastCDRFileIdNull();
                else
                    dataRow.LastCDRFileId = m_LastCDRFileId;
                if (m_HoldmusicVolume_Is_Null)
                    dataRow.SetHoldmusicVolumeNull();
                else
                    dataRow.HoldmusicVolume = m_HoldmusicVolume;
                dataRow.LoginDeviceType = m_LoginDeviceType;
                if (m_NonDeliverableNumber_Is_Null)
                    dataRow.SetNonDeliverableNumberNull();
                else
                    dataRow.NonDeliverableNumber = m_NonDeliverableNumber;
                if (m_CDRDBConn_Is_Null)
                    dataRow.SetCDRDBConnNull();
                else
                    dataRow.CDRDBConn = m_CDRDBConn;
                // These three flagless columns are copied directly.
                dataRow.HiddenCDRNumberDigits = m_HiddenCDRNumberDigits;
                dataRow.SmtpWithTls = m_SmtpWithTls;
                dataRow.SmtpPort = m_SmtpPort;
                if (m_RecEnabled_Is_Null)
                    dataRow.SetRecEnabledNull();
                else
                    dataRow.RecEnabled = m_RecEnabled;
                if (m_RecFolder_Is_Null)
                    dataRow.SetRecFolderNull();
                else
                    dataRow.RecFolder = m_RecFolder;
                if (m_RecCodec_Is_Null)
                    dataRow.SetRecCodecNull();
                else
                    dataRow.RecCodec = m_RecCodec;
                if (m_RecDTMFOn_Is_Null)
                    dataRow.SetRecDTMFOnNull();
                else
                    dataRow.RecDTMFOn = m_RecDTMFOn;
                if (m_RecDTMFOff_Is_Null)
                    dataRow.SetRecDTMFOffNull();
                else
                    dataRow.RecDTMFOff = m_RecDTMFOff;
                if (m_RecAll_Is_Null)
                    dataRow.SetRecAllNull();
                else
                    dataRow.RecAll = m_RecAll;
                if (m_RecAutoNumbers_Is_Null)
                    dataRow.SetRecAutoNumbersNull();
                else
                    dataRow.RecAutoNumbers = m_RecAutoNumbers;
                if (m_RecDirections_Is_Null)
                    dataRow.SetRecDirectionsNull();
                else
                    dataRow.RecDirections = m_RecDirections;
                if (m_DefaultConversationRecordingPath_Is_Null)
                    dataRow.SetDefaultConversationRecordingPathNull();
                else
                    dataRow.DefaultConversationRecordingPath = m_DefaultConversationRecordingPath;
                // The returned row is still detached from dataTable until a caller adds it.
                return dataRow;
            }

            /// <summary>
            /// Applies the entry with SetNull true, so flagged nulls also clear populated columns.
            /// </summary>
            internal virtual void ExecuteChanges(
                ref LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }


            /// <summary>
            /// Patches dataRow from this entry, writing only columns whose value differs. For a
            /// nullable column there are three cases. If the flag is false and the row is null or
            /// different, the value is written. If the flag is true and the row has a value, the
            /// column is cleared only when SetNull is true. Otherwise the column is left alone.
            /// With SetNull false, a flagged null therefore means leave as is. Any exception rolls
            /// the row back and is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(
                ref LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow dataRow,
                bool SetNull)
            {
                LanvaNex.Datamanager.DataSetGlobalConfig dataSet;
                // Runs before the try, so a failed cast here propagates without RejectChanges.
                dataSet = ((LanvaNex.Datamanager.DataSetGlobalConfig)(dataRow.Table.DataSet));
                try
                {
                    // Compared and written with no null handling; a null m_NumberRangeStart makes
                    // Equals throw, which lands in the catch.
                    if (!m_NumberRangeStart.Equals(dataRow.NumberRangeStart))
                    {
                        dataRow.NumberRangeStart = m_NumberRangeStart;
                    }

                    if (!m_NumberRangeEnd.Equals(dataRow.NumberRangeEnd))
                    {
                        dataRow.NumberRangeEnd = m_NumberRangeEnd;
                    }
                    // Example: entry 'a.wav' with a null row column writes 'a.wav'; entry 'a.wav'
                    // with row 'a.wav' writes nothing; a flagged-null entry with row 'b.wav'
                    // clears the column only if SetNull is true.
                    if (!m_DefaultVoiceMailFile_Is_Null)
                    {
                        // The null test comes first so that the typed getter is never read on a
                        // null column, which would throw StrongTypingException.
                        if (dataRow.IsDefaultVoiceMailFileNull() || !m_DefaultVoiceMailFile.Equals(dataRow.DefaultVoiceMailFile))
                        {
                            dataRow.DefaultVoiceMailFile = m_DefaultVoiceMailFile;
                        }
                    }
                    else
                        if (!dataRow.IsDefaultVoiceMailFileNull())
                    {
                        if (SetNull)
                            dataRow.SetDefaultVoiceMailFileNull();
                    }
                    if (!m_VoiceMailRecCodec_Is_Null)
                    {
                        if (dataRow.IsVoiceMailRecCodecNull() || !m_VoiceMailRecCodec.Equals(dataRow.VoiceMailRecCodec))
                        {
                            dataRow.VoiceMailRecCodec = m_VoiceMailRecCodec;
                        }
                    }
                    else
                        if (!dataRow.IsVoiceMailRecCodecNull())
                    {
                        if (SetNull)
                            dataRow.SetVoiceMailRecCodecNull();
                    }
                    if (!m_DefaultRedialListLen_Is_Null)
                    {
                        if (dataRow.IsDefaultRedialListLenNull() || !m_DefaultRedialListLen.Equals(dataRow.DefaultRedialListLen))
                        {
                            dataRow.DefaultRedialListLen = m_DefaultRedialListLen;
                        }
                    }
                    else
                        if (!dataRow.IsDefaultRedialListLenNull())
                    {
                        if (SetNull)
                            dataRow.SetDefaultRedialListLenNull();
                    }
                    if (!m_DefaultPhoneCallListLen_Is_Null)
                    {
                        if (dataRow.IsDefaultPhoneCallListLenNull() || !m_DefaultPhoneCallListLen.Equals(dataRow.DefaultPhoneCallListLen))
                        {
                            dataRow.DefaultPhoneCallListLen = m_DefaultPhoneCallListLen;
                        }
                    }
                    else
                        if (!dataRow.IsDefaultPhoneCallListLenNull())
                    {
                        if (SetNull)
                            dataRow.SetDefaultPhoneCallListLenNull();
                    }
                    if (!m_LCROwnProviderRateId_Is_Null)
                    {
                        if (dataRow.IsLCROwnProviderRateIdNull() || !m_LCROwnProviderRateId.Equals(dataRow.LCROwnProviderRateId))
                        {
                            dataRow.LCROwnProviderRateId = m_LCROwnProviderRateId;
                        }
                    }
                    else
                        if (!dataRow.IsLCROwnProviderRateIdNull())
                    {
                        if (SetNull)
                            dataRow.SetLCROwnProviderRateIdNull();
                    }
                    // Flagless columns are compared directly and written only when they differ.
                    if (!m_LCREnabled.Equals(dataRow.LCREnabled))
                    {
                        dataRow.LCREnabled = m_LCREnabled;
                    }
                    if (!m_MailServer_Is_Null)
                    {
                        if (dataRow.IsMailServerNull() || !m_MailServer.Equals(dataRow.MailServer))
                        {
                            dataRow.MailServer = m_MailServer;
                        }
                    }
                    else
                        if (!dataRow.IsMailServerNull())
                    {
                        if (SetNull)
                            dataRow.SetMailServerNull();
                    }
                    if (!m_SMTPUser_Is_Null)
                    {
                        if (dataRow.IsSMTPUserNull() || !m_SMTPUser.Equals(dataRow.SMTPUser))
                        {
                            dataRow.SMTPUser = m_SMTPUser;
                        }
                    }
                    else
                        if (!dataRow.IsSMTPUserNull())
                    {
                        if (SetNull)
                            dataRow.SetSMTPUserNull();
                    }
                    if (!m_SMTPPassword_Is_Null)
                    {
                        // Array Equals compares references, so an array equal in content but a
                        // different object is still assigned.
                        if (dataRow.IsSMTPPasswordNull() || !m_SMTPPassword.Equals(dataRow.SMTPPassword))
                        {
                            dataRow.SMTPPassword = m_SMTPPassword;
                        }
                    }
                    else
                        if (!dataRow.IsSMTPPasswordNull())
                    {
                        if (SetNull)
                            dataRow.SetSMTPPasswordNull();
                    }
                    if (!m_UseSMTPAuthentication.Equals(dataRow.UseSMTPAuthentication))
                    {
                        dataRow.UseSMTPAuthentication = m_UseSMTPAuthentication;
                    }
                    if (!m_VoiceMailSenderAddress_Is_Null)
                    {
                        if (dataRow.IsVoiceMailSenderAddressNull() || !m_VoiceMailSenderAddress.Equals(dataRow.VoiceMailSenderAddress))
                        {
                            dataRow.VoiceMailSenderAddress = m_VoiceMailSenderAddress;
                        }
                    }
                    else
                        if (!dataRow.IsVoiceMailSenderAddressNull())
                    {
                        if (SetNull)
                            dataRow.SetVoiceMailSenderAddressNull();
                    }
                    if (!m_HoldMusicFile_Is_Null)
                    {
                        if (dataRow.IsHoldMusicFileNull() || !m_HoldMusicFile.Equals(dataRow.HoldMusicFile))
                        {
                            dataRow.HoldMusicFile = m_HoldMusicFile;
                        }
                    }
                    else
                        if (!dataRow.IsHoldMusicFileNull())
                    {
                        if (SetNull)
                            dataRow.SetHoldMusicFileNull();
                    }
                    // Byte compared by value; a matching value leaves the column untouched.
                    if (!m_LogCDRMode.Equals(dataRow.LogCDRMode))
                    {
                        dataRow.LogCDRMode = m_LogCDRMode;
                    }
                    if (!m_CDRFileFolder_Is_Null)
                    {
                        if (dataRow.IsCDRFileFolderNull() || !m_CDRFileFolder.Equals(dataRow.CDRFileFolder))
                        {
                            dataRow.CDRFileFolder = m_CDRFileFolder;
                        }
                    }
                    else
                        if (!dataRow.IsCDRFileFolderNull())
                    {
                        if (SetNull)
                            dataRow.SetCDRFileFolderNull();
                    }
                    if (!m_MaxCDRFileSize_Is_Null)
                    {
                        if (dataRow.IsMaxCDRFileSizeNull() || !m_MaxCDRFileSize.Equals(dataRow.MaxCDRFileSize))
                        {
                            dataRow.MaxCDRFileSize = m_MaxCDRFileSize;
                        }
                    }
                    else
                        if (!dataRow.IsMaxCDRFileSizeNull())
                    {
                        if (SetNull)
                            dataRow.SetMaxCDRFileSizeNull();
                    }
                    if (!m_DefaultSkinFileName_Is_Null)
                    {
                        if (dataRow.IsDefaultSkinFileNameNull() || !m_DefaultSkinFileName.Equals(dataRow.DefaultSkinFileName))
                        {
                            dataRow.DefaultSkinFileName = m_DefaultSkinFileName;
                        }
                    }
                    else
                        if (!dataRow.IsDefaultSkinFileNameNull())
                    {
                        if (SetNull)
                            dataRow.SetDefaultSkinFileNameNull();
                    }
                    if (!m_FTPServerName_Is_Null)
                    {
                        if (dataRow.IsFTPServerNameNull() || !m_FTPServerName.Equals(dataRow.FTPServerName))
                        {
                            dataRow.FTPServerName = m_FTPServerName;
                        }
                    }
                    else
                        if (!dataRow.IsFTPServerNameNull())
                    {
                        if (SetNull)
                            dataRow.SetFTPServerNameNull();
                    }
                    if (!m_FTPUserName_Is_Null)
                    {
                        if (dataRow.IsFTPUserNameNull() || !m_FTPUserName.Equals(dataRow.FTPUserName))
                        {
                            dataRow.FTPUserName = m_FTPUserName;
                        }
                    }
                    else
                        if (!dataRow.IsFTPUserNameNull())
                    {
                        if (SetNull)
                            dataRow.SetFTPUserNameNull();
                    }
                    if (!m_FTPPassword_Is_Null)
                    {
                        if (dataRow.IsFTPPasswordNull() || !m_FTPPassword.Equals(dataRow.FTPPassword))
                        {
                            dataRow.FTPPassword = m_FTPPassword;
                        }
                    }
                    else
                        if (!dataRow.IsFTPPasswordNull())
                    {
                        if (SetNull)
                            dataRow.SetFTPPasswordNull();
                    }
                    if (!m_FTPFirmwarePath_Is_Null)
                    {
                        if (dataRow.IsFTPFirmwarePathNull() || !m_FTPFirmwarePath.Equals(dataRow.FTPFirmwarePath))
                        {
                            dataRow.FTPFirmwarePath = m_FTPFirmwarePath;
                        }
                    }
                    else
                        if (!dataRow.IsFTPFirmwarePathNull())
                    {
                        if (SetNull)
                            dataRow.SetFTPFirmwarePathNull();
                    }
                    if (!m_FirmwareUpdateEnabled.Equals(dataRow.FirmwareUpdateEnabled))
                    {
                        dataRow.FirmwareUpdateEnabled = m_FirmwareUpdateEnabled;
                    }
                    // float.Equals is exact, so any difference in the stored value counts as a
                    // change.
                    if (!m_ChargingUnitValue_Is_Null)
                    {
                        if (dataRow.IsChargingUnitValueNull() || !m_ChargingUnitValue.Equals(dataRow.ChargingUnitValue))
                        {
                            dataRow.ChargingUnitValue = m_ChargingUnitValue;
                        }
                    }
                    else
                        if (!dataRow.IsChargingUnitValueNull())
                    {
                        if (SetNull)
                            dataRow.SetChargingUnitValueNull();
                    }
                    if (!m_ChargingUnitCurrency_Is_Null)
                    {
                        if (dataRow.IsChargingUnitCurrencyNull() || !m_ChargingUnitCurrency.Equals(dataRow.ChargingUnitCurrency))
                        {
                            dataRow.ChargingUnitCurrency = m_ChargingUnitCurrency;
                        }
                    }
                    else
                        if (!dataRow.IsChargingUnitCurrencyNull())
                    {
                        if (SetNull)
                            dataRow.SetChargingUnitCurrencyNull();
                    }
                    if (!m_VoicemailRetrievalDefaultSSL.Equals(dataRow.VoicemailRetrievalDefaultSSL))
                    {
                        dataRow.VoicemailRetrievalDefaultSSL = m_VoicemailRetrievalDefaultSSL;
                    }
                    if (!m_LastCallId_Is_Null)
                    {
                        if (dataRow.IsLastCallIdNull() || !m_LastCallId.Equals(dataRow.LastCallId))
                        {
                            dataRow.LastCallId = m_LastCallId;
                        }
                    }
                    else
                        if (!dataRow.IsLastCallIdNull())
                    {
                        if (SetNull)
                            dataRow.SetLastCallIdNull();
                    }
                    if (!m_LastCDRFileId_Is_Null)
                    {
                        if (dataRow.IsLastCDRFileIdNull() || !m_LastCDRFileId.Equals(dataRow.LastCDRFileId))
                        {
                            dataRow.LastCDRFileId = m_LastCDRFileId;
                        }
                    }
                    else
                        if (!dataRow.IsLastCDRFileIdNull())
                    {
                        if (SetNull)
                            dataRow.SetLastCDRFileIdNull();
                    }
                    if (!m_HoldmusicVolume_Is_Null)
                    {
                        if (dataRow.IsHoldmusicVolumeNull() || !m_HoldmusicVolume.Equals(dataRow.HoldmusicVolume))
                        {
                            dataRow.HoldmusicVolume = m_HoldmusicVolume;
                        }
                    }
                    else
                        if (!dataRow.IsHoldmusicVolumeNull())
                    {
                        if (SetNull)
                            dataRow.SetHoldmusicVolumeNull();
                    }
                    if (!m_LoginDeviceType.Equals(dataRow.LoginDeviceType))
                    {
                        dataRow.LoginDeviceType = m_LoginDeviceType;
                    }
                    if (!m_NonDeliverableNumber_Is_Null)
                    {
                        if (dataRow.IsNonDeliverableNumberNull() || !m_NonDeliverableNumber.Equals(dataRow.NonDeliverableNumber))
                        {
                            dataRow.NonDeliverableNumber = m_NonDeliverableNumber;
                        }
                    }
                    else
                        if (!dataRow.IsNonDeliverableNumberNull())
                    {
                        if (SetNull)
                            dataRow.SetNonDeliverableNumberNull();
                    }
                    if (!m_CDRDBConn_Is_Null)
                    {
                        if (dataRow.IsCDRDBConnNull() || !m_CDRDBConn.Equals(dataRow.CDRDBConn))
                        {
                            dataRow.CDRDBConn = m_CDRDBConn;
                        }
                    }
                    else
                        if (!dataRow.IsCDRDBConnNull())
                    {
                        if (SetNull)
                            dataRow.SetCDRDBConnNull();
                    }
                    // HiddenCDRNumberDigits, SmtpWithTls and SmtpPort take the flagless
                    // compare-and-write path.
                    if (!m_HiddenCDRNumberDigits.Equals(dataRow.HiddenCDRNumberDigits))
                    {
                        dataRow.HiddenCDRNumberDigits = m_HiddenCDRNumberDigits;
                    }
                    if (!m_SmtpWithTls.Equals(dataRow.SmtpWithTls))
                    {
                        dataRow.SmtpWithTls = m_SmtpWithTls;
                    }
                    if (!m_SmtpPort.Equals(dataRow.SmtpPort))
                    {
                        dataRow.SmtpPort = m_SmtpPort;
                    }
                    // The recording columns below use the same three-way rule as the earlier
                    // nullable columns.
                    if (!m_RecEnabled_Is_Null)
                    {
                        if (dataRow.IsRecEnabledNull() || !m_RecEnabled.Equals(dataRow.RecEnabled))
                        {
                            dataRow.RecEnabled = m_RecEnabled;
                        }
                    }
                    else
                        if (!dataRow.IsRecEnabledNull())
                    {
                        if (SetNull)
                            dataRow.SetRecEnabledNull();
                    }
                    if (!m_RecFolder_Is_Null)
                    {
                        if (dataRow.IsRecFolderNull() || !m_RecFolder.Equals(dataRow.RecFolder))
                        {
                            dataRow.RecFolder = m_RecFolder;
                        }
                    }
                    else
                        if (!dataRow.IsRecFolderNull())
                    {
                        if (SetNull)
                            dataRow.SetRecFolderNull();
                    }
                    if (!m_RecCodec_Is_Null)
                    {
                        if (dataRow.IsRecCodecNull() || !m_RecCodec.Equals(dataRow.RecCodec))
                        {
                            dataRow.RecCodec = m_RecCodec;
                        }
                    }
                    else
                        if (!dataRow.IsRecCodecNull())
                    {
                        if (SetNull)
                            dataRow.SetRecCodecNull();
                    }
                    if (!m_RecDTMFOn_Is_Null)
                    {
                        if (dataRow.IsRecDTMFOnNull() || !m_RecDTMFOn.Equals(dataRow.RecDTMFOn))
                        {
                            dataRow.RecDTMFOn = m_RecDTMFOn;
                        }
                    }
                    else
                        if (!dataRow.IsRecDTMFOnNull())
                    {
                        if (SetNull)
                            dataRow.SetRecDTMFOnNull();
                    }
                    if (!m_RecDTMFOff_Is_Null)
                    {
                        if (dataRow.IsRecDTMFOffNull() || !m_RecDTMFOff.Equals(dataRow.RecDTMFOff))
                        {
                            dataRow.RecDTMFOff = m_RecDTMFOff;
                        }
                    }
                    else
                        if (!dataRow.IsRecDTMFOffNull())
                    {
                        if (SetNull)
                            dataRow.SetRecDTMFOffNull();
                    }
                    if (!m_RecAll_Is_Null)
                    {
                        if (dataRow.IsRecAllNull() || !m_RecAll.Equals(dataRow.RecAll))
                        {
                            dataRow.RecAll = m_RecAll;
                        }
                    }
                    else
                        if (!dataRow.IsRecAllNull())
                    {
                        if (SetNull)
                            dataRow.SetRecAllNull();
                    }
                    if (!m_RecAutoNumbers_Is_Null)
                    {
                        if (dataRow.IsRecAutoNumbersNull() || !m_RecAutoNumbers.Equals(dataRow.RecAutoNumbers))
                        {
                            dataRow.RecAutoNumbers = m_RecAutoNumbers;
                        }
                    }
                    else
                        if (!dataRow.IsRecAutoNumbersNull())
                    {
                        if (SetNull)
                            dataRow.SetRecAutoNumbersNull();
                    }
                    if (!m_RecDirections_Is_Null)
                    {
                        if (dataRow.IsRecDirectionsNull() || !m_RecDirections.Equals(dataRow.RecDirections))
                        {
                            dataRow.RecDirections = m_RecDirections;
                        }
                    }
                    else
                        if (!dataRow.IsRecDirectionsNull())
                    {
                        if (SetNull)
                            dataRow.SetRecDirectionsNull();
                    }
                    if (!m_DefaultConversationRecordingPath_Is_Null)
                    {
                        if (dataRow.IsDefaultConversationRecordingPathNull() || !m_DefaultConversationRecordingPath.Equals(dataRow.DefaultConversationRecordingPath))
                        {
                            dataRow.DefaultConversationRecordingPath = m_DefaultConversationRecordingPath;
                        }
                    }
                    else
                        if (!dataRow.IsDefaultConversationRecordingPathNull())
                    {
                        if (SetNull)
                            dataRow.SetDefaultConversationRecordingPathNull();
                    }
                }
                catch (System.Exception)
                {
                    // RejectChanges returns the row to its last accepted values. That also undoes
                    // edits made before this call, not only the columns patched here, and a row in
                    // the Added state is removed from its table.
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    // A bare throw rethrows the original exception with its stack trace intact.
                    throw;
                }
            }


            /// <summary>
            /// Returns the bound row after writing this entry's values onto it.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }


            /// <summary>
            /// Finds the row stored under m_DataRowId in DataRowStore. A Detached row is no longer
            /// in its table, so the entry is stale and SDBConcurrencyException is thrown. A Deleted
            /// row is returned unpatched, because assigning to a deleted row's columns throws
            /// DeletedRowInaccessibleException. With applyChanges false, the row is returned
            /// untouched.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow retVal = (LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow)(LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow);
                if (retVal.RowState == System.Data.DataRowState.Detached)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TServerPropertiesGeneralEntry is no longer valid.", false);
                }
                if (applyChanges && retVal.RowState != System.Data.DataRowState.Deleted)
                {
                    ExecuteChanges(ref retVal);
                }
                return retVal;
            }


            /// <summary>
            /// Returns the data set that owns the bound row, without applying changes. Any
            /// exception in the lookup or the casts is reported as SDBConcurrencyException instead.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetGlobalConfig GetBoundDataSet()
            {
                try
                {
                    return (LanvaNex.Datamanager.DataSetGlobalConfig)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TServerPropertiesGeneralEntry is no longer valid.", false);
                }
            }


            /// <summary>
            /// Builds a row from this entry in a fresh, empty DataSetGlobalConfig without adding
            /// it. The result is detached and touches no existing data set.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetGlobalConfig dataSet;
                dataSet = new LanvaNex.Datamanager.DataSetGlobalConfig();
                return CreateDataRow(dataSet.ServerPropertiesGeneral);
            }


            /// <summary>
            /// Creates the row from this entry, appends it to the ServerPropertiesGeneral table of
            /// dataSet so that its RowState becomes Added, and returns it. m_DataRowId is not
            /// changed here.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow AddToDataSet(ref LanvaNex.Datamanager.DataSetGlobalConfig dataSet)
            {
                LanvaNex.Datamanager.DataSetGlobalConfig.ServerPropertiesGeneralRow retVal;
                retVal = CreateDataRow(dataSet.ServerPropertiesGeneral);
                dataSet.ServerPropertiesGeneral.AddServerPropertiesGeneralRow(retVal);
                return retVal;
            }


            /// <summary>
            /// GetBoundDataRow() runs first with applyChanges true, so the entry's values are
            /// written before the row is marked Deleted; a detached row throws
            /// SDBConcurrencyException instead. Deleting a row in the Added state removes it from
            /// its table outright.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Makes no change to the entry; the enum's SetForeignKey calls it for each live entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
            #endregion
        }

        #endregion
    }
}
