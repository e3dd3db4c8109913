/*
 * Carries UserAdminView1 rows of a DataSetAdmin across a data contract and writes the receiver's
 * edits back into a data set. The constructors turn each row into a TUserAdminView1Entry and can
 * register the row in DataRowStore.Instance, so the entry holds a Guid that finds the same row
 * again. On the way back, UpdateDataSet uses that Guid to choose one of three paths: add a fresh
 * row, apply field changes to the bound row through GetBoundDataRow and ExecuteChanges, or delete
 * the row. Most nullable columns travel as a value field plus an _Is_Null flag, and only part of
 * what Init reads is ever written back.
 */
namespace RenviLix.Transport.Admin {
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.ServiceModel;


    /// <summary>
    /// Holds two arrays: UserAdminView1Entries for rows to add or update, and
    /// UserAdminView1DeletedEntries for rows to remove. The row-based constructors first fill the
    /// inherited objectList and then copy it, in order, into UserAdminView1Entries.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TUserAdminView1Enum : TEnum {

        /// <summary>
        /// An entry with Guid.Empty in m_DataRowId is a new row for UpdateDataSet. Any other id
        /// names a row registered in DataRowStore.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TUserAdminView1Entry[] UserAdminView1Entries;

        /// <summary>
        /// Always empty after the row-based constructors, so a caller must fill it with the entries
        /// whose rows should go. UpdateDataSet skips the entries in it that have an empty id, while
        /// Delete processes every one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TUserAdminView1Entry[] UserAdminView1DeletedEntries;

        /// <summary>
        /// Both arrays stay null here. UpdateDataSet, Delete and SetForeignKey read .Length without
        /// a null check, so both arrays must be assigned before any of those methods runs.
        /// </summary>
        public TUserAdminView1Enum() {
        }

        /// <summary>
        /// Binds every entry to its row, so the result is ready for updates and deletes through
        /// UpdateDataSet.
        /// </summary>
        public TUserAdminView1Enum(LanvaNex.Datamanager.DataSetAdmin dataSet) : 
                this(dataSet, true) {
        }

        /// <summary>
        /// Builds one entry per row of dataSet.UserAdminView1, in table order. With forUpdate false
        /// every entry gets Guid.Empty, so sending the result back through UpdateDataSet adds every
        /// row again as a new one. Example: a 2-row table gives a 2-element UserAdminView1Entries
        /// and a 0-element deleted array.
        /// </summary>
        public TUserAdminView1Enum(LanvaNex.Datamanager.DataSetAdmin dataSet, bool forUpdate) {
            int i = 0;
            for (i = 0; (i < dataSet.UserAdminView1.Rows.Count); i = (i + 1)) {
                // The cast requires each row to be a UserAdminView1Row; a row of any other type
                // throws InvalidCastException and stops construction.
                this.objectList.Add(new TUserAdminView1Enum.TUserAdminView1Entry(((LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row)(dataSet.UserAdminView1.Rows[i])), forUpdate));
            }
            // Sized from objectList.Count, then filled by index in the same order the entries were
            // added.
            UserAdminView1Entries = new TUserAdminView1Enum.TUserAdminView1Entry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                UserAdminView1Entries[i] = ((TUserAdminView1Enum.TUserAdminView1Entry)(this.objectList[i]));
            }
            // An empty array rather than null, so the delete loops in UpdateDataSet and Delete run
            // zero times instead of failing.
            UserAdminView1DeletedEntries = new TUserAdminView1Enum.TUserAdminView1Entry[0];
        }

        /// <summary>
        /// Same as the data set form with forUpdate true, but over an explicit row array such as
        /// the result of a table's Select. Every element must be a UserAdminView1Row.
        /// </summary>
        public TUserAdminView1Enum(DataRow[] rows) {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1)) {
                // The one-argument entry constructor binds the row, the same as passing forUpdate
                // true.
                this.objectList.Add(new TUserAdminView1Enum.TUserAdminView1Entry(((LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row)(rows[i]))));
            }
            UserAdminView1Entries = new TUserAdminView1Enum.TUserAdminView1Entry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                UserAdminView1Entries[i] = ((TUserAdminView1Enum.TUserAdminView1Entry)(this.objectList[i]));
            }
            UserAdminView1DeletedEntries = new TUserAdminView1Enum.TUserAdminView1Entry[0];
        }

        /// <summary>
        /// Row-array form with explicit binding. With forUpdate false the entries are detached
        /// copies that UpdateDataSet treats as new rows.
        /// </summary>
        public TUserAdminView1Enum(DataRow[] rows, bool forUpdate) {
            int i = 0;
            for (i = 0; (i < rows.Length); i = (i + 1)) {
                this.objectList.Add(new TUserAdminView1Enum.TUserAdminView1Entry(((LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row)(rows[i])), forUpdate));
            }
            UserAdminView1Entries = new TUserAdminView1Enum.TUserAdminView1Entry[this.objectList.Count];
            for (i = 0; (i < this.objectList.Count); i = (i + 1)) {
                UserAdminView1Entries[i] = ((TUserAdminView1Enum.TUserAdminView1Entry)(this.objectList[i]));
            }
            UserAdminView1DeletedEntries = new TUserAdminView1Enum.TUserAdminView1Entry[0];
        }

        /// <summary>
        /// Applies the transported state in two passes: adds or updates first, then deletes. Only
        /// new entries use ds; bound entries change their row in whichever data set DataRowStore
        /// holds it. Example: entries with ids {Empty, g1} and deleted entries {Empty, g2} add one
        /// row to ds, apply changes to g1's row, delete g2's row and skip the unbound deleted
        /// entry.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetAdmin ds) {
            int i = 0;
            for (i = 0; (i < UserAdminView1Entries.Length); i = (i + 1)) {
                if (UserAdminView1Entries[i].m_DataRowId.Equals(Guid.Empty)) {
                    // AddToDataSet builds the row with CreateDataRow and adds it to
                    // ds.UserAdminView1. The entry is not registered, so its id is still
                    // Guid.Empty afterwards.
                    UserAdminView1Entries[i].AddToDataSet(ref ds);
                }
                else {
                    // Called for its side effect, and the returned row is discarded.
                    // GetBoundDataRow() applies ExecuteChanges to the bound row unless that row is
                    // Deleted, and it throws SDBConcurrencyException if the row is Detached.
                    UserAdminView1Entries[i].GetBoundDataRow();
                }
            }
            for (i = 0; (i < UserAdminView1DeletedEntries.Length); i = (i + 1)) {
                // An unbound deleted entry has no row to remove, so it is skipped.
                if (!UserAdminView1DeletedEntries[i].m_DataRowId.Equals(Guid.Empty)) {
                    // The entry's Delete first runs GetBoundDataRow(), so the entry's field values
                    // are written to the row before the row is marked deleted.
                    UserAdminView1DeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Marks the bound rows behind both arrays as deleted. There is no Guid.Empty check here,
        /// so every entry goes through GetBoundDataRow and needs a row registered under its id. An
        /// exception from one entry stops the loop, and rows handled before it stay deleted.
        /// </summary>
        public virtual void Delete() {
            int i = 0;
            for (i = 0; (i < UserAdminView1Entries.Length); i = (i + 1)) {
                UserAdminView1Entries[i].Delete();
            }
            for (i = 0; (i < UserAdminView1DeletedEntries.Length); i = (i + 1)) {
                UserAdminView1DeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Visits only UserAdminView1Entries; deleted entries are not visited. The entry's
        /// SetForeignKey has an empty body, so this loop changes nothing unless a subclass
        /// overrides it.
        /// </summary>
        public virtual void SetForeignKey() {
            for (int i = 0; (i < UserAdminView1Entries.Length); i = (i + 1)) {
                UserAdminView1Entries[i].SetForeignKey();
            }
        }

        /// <summary>
        /// Serializable flat copy of one UserAdminView1Row. When a _Is_Null flag is true, its value
        /// field carries no meaning. Init fills every value field, but CreateDataRow and
        /// ExecuteChanges never write UserID, InternalNumbers, PublicNumbers, FileSize,
        /// SubstitutedNumbers, InternalFaxNumbers, PublicFaxNumbers, FaxForwarding or
        /// CTIPlusEnabled, so changes to those fields never reach a row.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute()]
        public class TUserAdminView1Entry {

            /// <summary>
            /// Key into DataRowStore.Instance. Guid.Empty, the value when nothing assigns it, marks
            /// the entry as not bound to any row.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public Guid m_DataRowId;

            /// <summary>
            /// Copied from the row by Init but never written back. CreateDataRow does not set
            /// UserID on a new row, and ExecuteChanges does not compare it.
            /// </summary>
            [DataMember()]
            public int m_UserID;

            /// <summary>
            /// Init reads UserID without a null check and never sets this flag. The same holds for
            /// the flags of Name, Location, Profile, Locked, FaxType, ConferenceUser,
            /// LoginDeviceType, FeatureProfileName, FeatureProfileDisplayName, AdminProfileName and
            /// MobileExtensionEnabled, whose columns are always copied as plain values.
            /// </summary>
            [DataMember()]
            public bool m_UserID_Is_Null;

            /// <summary>
            /// Name, Location and Profile have no flag that the code honours. ExecuteChanges calls
            /// Equals on these strings, so a null in any of them throws, and the row's changes are
            /// rolled back.
            /// </summary>
            [DataMember()]
            public string m_Name;

            [DataMember()]
            public bool m_Name_Is_Null;

            [DataMember()]
            public string m_Location;

            [DataMember()]
            public bool m_Location_Is_Null;

            [DataMember()]
            public string m_Profile;

            [DataMember()]
            public bool m_Profile_Is_Null;

            [DataMember()]
            public bool m_Locked;

            [DataMember()]
            public bool m_Locked_Is_Null;

            /// <summary>
            /// When m_LoginTime_Is_Null is true, this keeps its previous value, which is
            /// default(DateTime) for a fresh entry, so readers must check the flag first.
            /// </summary>
            [DataMember()]
            public System.DateTime m_LoginTime;

            [DataMember()]
            public bool m_LoginTime_Is_Null;

            [DataMember()]
            public string m_SIPUserID;

            [DataMember()]
            public bool m_SIPUserID_Is_Null;

            [DataMember()]
            public string m_EMailAddr;

            [DataMember()]
            public bool m_EMailAddr_Is_Null;

            [DataMember()]
            public string m_Comment;

            [DataMember()]
            public bool m_Comment_Is_Null;

            [DataMember()]
            public string m_ScriptPath;

            [DataMember()]
            public bool m_ScriptPath_Is_Null;

            [DataMember()]
            public string m_DefaultFwdNum;

            [DataMember()]
            public bool m_DefaultFwdNum_Is_Null;

            [DataMember()]
            public short m_FwdOnBusy;

            [DataMember()]
            public bool m_FwdOnBusy_Is_Null;

            [DataMember()]
            public short m_FwdOnNoAnswer;

            [DataMember()]
            public bool m_FwdOnNoAnswer_Is_Null;

            [DataMember()]
            public string m_FwdOnBusyNumber;

            [DataMember()]
            public bool m_FwdOnBusyNumber_Is_Null;

            [DataMember()]
            public string m_FwdOnNoAnswerNumber;

            [DataMember()]
            public bool m_FwdOnNoAnswerNumber_Is_Null;

            [DataMember()]
            public int m_FwdOnNoAnswerTimeout;

            [DataMember()]
            public bool m_FwdOnNoAnswerTimeout_Is_Null;

            [DataMember()]
            public string m_H323Alias;

            [DataMember()]
            public bool m_H323Alias_Is_Null;

            [DataMember()]
            public short m_DefaultFwd;

            [DataMember()]
            public bool m_DefaultFwd_Is_Null;

            [DataMember()]
            public short m_SuppressOwnNumber;

            [DataMember()]
            public bool m_SuppressOwnNumber_Is_Null;

            [DataMember()]
            public string m_InternalNumbers;

            [DataMember()]
            public bool m_InternalNumbers_Is_Null;

            [DataMember()]
            public string m_PublicNumbers;

            [DataMember()]
            public bool m_PublicNumbers_Is_Null;

            [DataMember()]
            public string m_Devices;

            [DataMember()]
            public bool m_Devices_Is_Null;

            [DataMember()]
            public string m_NTAccounts;

            [DataMember()]
            public bool m_NTAccounts_Is_Null;

            [DataMember()]
            public byte m_FaxType;

            [DataMember()]
            public bool m_FaxType_Is_Null;

            [DataMember()]
            public bool m_ConferenceUser;

            [DataMember()]
            public bool m_ConferenceUser_Is_Null;

            [DataMember()]
            public byte m_LoginDeviceType;

            [DataMember()]
            public bool m_LoginDeviceType_Is_Null;

            [DataMember()]
            public string m_FeatureProfileName;

            [DataMember()]
            public bool m_FeatureProfileName_Is_Null;

            [DataMember()]
            public string m_FeatureProfileDisplayName;

            [DataMember()]
            public bool m_FeatureProfileDisplayName_Is_Null;

            [DataMember()]
            public string m_AdminProfileName;

            [DataMember()]
            public bool m_AdminProfileName_Is_Null;

            [DataMember()]
            public string m_AdminProfileDisplayName;

            [DataMember()]
            public bool m_AdminProfileDisplayName_Is_Null;

            [DataMember()]
            public bool m_MobileExtensionEnabled;

            [DataMember()]
            public bool m_MobileExtensionEnabled_Is_Null;

            [DataMember()]
            public string m_NumberMobilePhone;

            [DataMember()]
            public bool m_NumberMobilePhone_Is_Null;

            [DataMember()]
            public int m_FileSize;

            [DataMember()]
            public bool m_FileSize_Is_Null;

            [DataMember()]
            public string m_SubstitutedNumbers;

            [DataMember()]
            public bool m_SubstitutedNumbers_Is_Null;

            [DataMember()]
            public string m_Shortname;

            [DataMember()]
            public bool m_Shortname_Is_Null;

            [DataMember()]
            public string m_InternalFaxNumbers;

            [DataMember()]
            public bool m_InternalFaxNumbers_Is_Null;

            [DataMember()]
            public string m_PublicFaxNumbers;

            [DataMember()]
            public bool m_PublicFaxNumbers_Is_Null;

            [DataMember()]
            public string m_FaxForwarding;

            [DataMember()]
            public bool m_FaxForwarding_Is_Null;

            [DataMember()]
            public string m_ControlledNumber;

            [DataMember()]
            public bool m_ControlledNumber_Is_Null;

            [DataMember()]
            public bool m_CTIPlusEnabled;

            [DataMember()]
            public bool m_CTIPlusEnabled_Is_Null;

            [DataMember()]
            public string m_UserEmailAddress;

            [DataMember()]
            public bool m_UserEmailAddress_Is_Null;

            [DataMember()]
            public string m_Login;

            [DataMember()]
            public bool m_Login_Is_Null;

            /// <summary>
            /// m_DataRowId starts as Guid.Empty, so an entry filled by hand counts as new in
            /// UpdateDataSet unless an id is assigned.
            /// </summary>
            public TUserAdminView1Entry() {
            }

            /// <summary>
            /// Always binds the row, the same as Init(dataRow).
            /// </summary>
            public TUserAdminView1Entry(LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow) {
                Init(dataRow, true);
            }

            public TUserAdminView1Entry(LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow, bool forUpdate) {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow) {
                Init(dataRow, true);
            }

            /// <summary>
            /// Captures the row's current values. With forUpdate true the row is registered in
            /// DataRowStore, and the returned Guid is kept so that GetBoundDataRow and
            /// GetBoundDataSet can find the same row later. With forUpdate false the entry stays
            /// unbound. Nullable columns are read only after their Is...Null check passes.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow, bool forUpdate) {
                if (forUpdate)
                    m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;
                // Read with no Is...Null check, as are Name, Location, Profile and Locked below,
                // so this code relies on those columns holding values.
                m_UserID = dataRow.UserID;
                m_Name = dataRow.Name;
                m_Location = dataRow.Location;
                m_Profile = dataRow.Profile;
                m_Locked = dataRow.Locked;
                // Pattern for each flagged column: store the null flag, then read the value only
                // when one is present. Example: a row with a null LoginTime gives
                // m_LoginTime_Is_Null true and leaves m_LoginTime untouched.
                m_LoginTime_Is_Null = dataRow.IsLoginTimeNull();
                if (!dataRow.IsLoginTimeNull()) {
                    m_LoginTime = dataRow.LoginTime;
                }
                m_SIPUserID_Is_Null = dataRow.IsSIPUserIDNull();
                if (!dataRow.IsSIPUserIDNull()) {
                    m_SIPUserID = dataRow.SIPUserID;
                }
                m_EMailAddr_Is_Null = dataRow.IsEMailAddrNull();
                if (!dataRow.IsEMailAddrNull()) {
                    m_EMailAddr = dataRow.EMailAddr;
                }
                m_Comment_Is_Null = dataRow.IsCommentNull();
                if (!dataRow.IsCommentNull()) {
                    m_Comment = dataRow.Comment;
                }
                m_ScriptPath_Is_Null = dataRow.IsScriptPathNull();
                if (!dataRow.IsScriptPathNull()) {
                    m_ScriptPath = dataRow.ScriptPath;
                }
                m_DefaultFwdNum_Is_Null = dataRow.IsDefaultFwdNumNull();
                if (!dataRow.IsDefaultFwdNumNull()) {
                    m_DefaultFwdNum = dataRow.DefaultFwdNum;
                }
                m_FwdOnBusy_Is_Null = dataRow.IsFwdOnBusyNull();
                if (!dataRow.IsFwdOnBusyNull()) {
                    m_FwdOnBusy = dataRow.FwdOnBusy;
                }
                m_FwdOnNoAnswer_Is_Null = dataRow.IsFwdOnNoAnswerNull();
                if (!dataRow.IsFwdOnNoAnswerNull()) {
                    m_FwdOnNoAnswer = dataRow.FwdOnNoAnswer;
                }
                m_FwdOnBusyNumber_Is_Null = dataRow.IsFwdOnBusyNumberNull();
                if (!dataRow.IsFwdOnBusyNumberNull()) {
                    m_FwdOnBusyNumber = dataRow.FwdOnBusyNumber;
                }
                m_FwdOnNoAnswerNumber_Is_Null = dataRow.IsFwdOnNoAnswerNumberNull();
                if (!dataRow.IsFwdOnNoAnswerNumberNull()) {
                    m_FwdOnNoAnswerNumber = dataRow.FwdOnNoAnswerNumber;
                }
                m_FwdOnNoAnswerTimeout_Is_Null = dataRow.IsFwdOnNoAnswerTimeoutNull();
                if (!dataRow.IsFwdOnNoAnswerTimeoutNull()) {
                    m_FwdOnNoAnswerTimeout = dataRow.FwdOnNoAnswerTimeout;
                }
                m_H323Alias_Is_Null = dataRow.IsH323AliasNull();
                if (!dataRow.IsH323AliasNull()) {
                    m_H323Alias = dataRow.H323Alias;
                }
                m_DefaultFwd_Is_Null = dataRow.IsDefaultFwdNull();
                if (!dataRow.IsDefaultFwdNull()) {
                    m_DefaultFwd = dataRow.DefaultFwd;
                }
                m_SuppressOwnNumber_Is_Null = dataRow.IsSuppressOwnNumberNull();
                if (!dataRow.IsSuppressOwnNumberNull()) {
                    m_SuppressOwnNumber = dataRow.SuppressOwnNumber;
                }
                m_InternalNumbers_Is_Null = dataRow.IsInternalNumbersNull();
                if (!dataRow.IsInternalNumbersNull()) {
                    m_InternalNumbers = dataRow.InternalNumbers;
                }
                m_PublicNumbers_Is_Null = dataRow.IsPublicNumbersNull();
                if (!dataRow.IsPublicNumbersNull()) {
                    m_PublicNumbers = dataRow.PublicNumbers;
                }
                m_Devices_Is_Null = dataRow.IsDevicesNull();
                if (!dataRow.IsDevicesNull()) {
                    m_Devices = dataRow.Devices;
                }
                m_NTAccounts_Is_Null = dataRow.IsNTAccountsNull();
                if (!dataRow.IsNTAccountsNull()) {
                    m_NTAccounts = dataRow.NTAccounts;
                }
                // FaxType through AdminProfileName, and MobileExtensionEnabled below, are copied
                // without a null check and without setting their flags.
                m_FaxType = dataRow.FaxType;
                m_ConferenceUser = dataRow.ConferenceUser;
                m_LoginDeviceType = dataRow.LoginDeviceType;
                m_FeatureProfileName = dataRow.FeatureProfileName;
                m_FeatureProfileDisplayName = dataRow.FeatureProfileDisplayName;
                m_AdminProfileName = dataRow.AdminProfileName;
                // AdminProfileDisplayName is the only profile column read through its null check;
                // FeatureProfileDisplayName above is read directly.
                m_AdminProfileDisplayName_Is_Null = dataRow.IsAdminProfileDisplayNameNull();
                if (!dataRow.IsAdminProfileDisplayNameNull()) {
                    m_AdminProfileDisplayName = dataRow.AdminProfileDisplayName;
                }
                m_MobileExtensionEnabled = dataRow.MobileExtensionEnabled;
                m_NumberMobilePhone_Is_Null = dataRow.IsNumberMobilePhoneNull();
                if (!dataRow.IsNumberMobilePhoneNull()) {
                    m_NumberMobilePhone = dataRow.NumberMobilePhone;
                }
                // FileSize and the columns after it up to CTIPlusEnabled are captured here. Apart
                // from Shortname and ControlledNumber, CreateDataRow and ExecuteChanges never
                // write them back.
                m_FileSize_Is_Null = dataRow.IsFileSizeNull();
                if (!dataRow.IsFileSizeNull()) {
                    m_FileSize = dataRow.FileSize;
                }
                m_SubstitutedNumbers_Is_Null = dataRow.IsSubstitutedNumbersNull();
                if (!dataRow.IsSubstitutedNumbersNull()) {
                    m_SubstitutedNumbers = dataRow.SubstitutedNumbers;
                }
                m_Shortname_Is_Null = dataRow.IsShortnameNull();
                if (!dataRow.IsShortnameNull()) {
                    m_Shortname = dataRow.Shortname;
                }
                m_InternalFaxNumbers_Is_Null = dataRow.IsInternalFaxNumbersNull();
                if (!dataRow.IsInternalFaxNumbersNull()) {
                    m_InternalFaxNumbers = dataRow.InternalFaxNumbers;
                }
                m_PublicFaxNumbers_Is_Null = dataRow.IsPublicFaxNumbersNull();
                if (!dataRow.IsPublicFaxNumbersNull()) {
                    m_PublicFaxNumbers = dataRow.PublicFaxNumbers;
                }
                m_FaxForwarding_Is_Null = dataRow.IsFaxForwardingNull();
                if (!dataRow.IsFaxForwardingNull()) {
                    m_FaxForwarding = dataRow.FaxForwarding;
                }
                m_ControlledNumber_Is_Null = dataRow.IsControlledNumberNull();
                if (!dataRow.IsControlledNumberNull()) {
                    m_ControlledNumber = dataRow.ControlledNumber;
                }
                m_CTIPlusEnabled_Is_Null = dataRow.IsCTIPlusEnabledNull();
                if (!dataRow.IsCTIPlusEnabledNull()) {
                    m_CTIPlusEnabled = dataRow.CTIPlusEnabled;
                }
                m_UserEmailAddress_Is_Null = dataRow.IsUserEmailAddressNull();
                if (!dataRow.IsUserEmailAddressNull()) {
                    m_UserEmailAddress = dataRow.UserEmailAddress;
                }
                m_Login_Is_Null = dataRow.IsLoginNull();
                if (!dataRow.IsLoginNull()) {
                    m_Login = dataRow.Login;
                }
            }

            /// <summary>
            /// Builds a new row from dataTable's factory and fills it from the entry, but does not
            /// add it to the table; AddToDataSet does the adding. A true _Is_Null flag becomes the
            /// matching SetXNull call, and otherwise the value field is assigned. When a flag and
            /// its value field disagree, the flag wins.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row CreateDataRow(LanvaNex.Datamanager.DataSetAdmin.UserAdminView1DataTable dataTable) {
                LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow = dataTable.NewUserAdminView1Row();
                // Name, Location, Profile and Locked are assigned straight from the value fields.
                // UserID is not set on the new row.
                dataRow.Name = this.m_Name;
                dataRow.Location = this.m_Location;
                dataRow.Profile = this.m_Profile;
                dataRow.Locked = this.m_Locked;
                if (this.m_LoginTime_Is_Null) {
                    dataRow.SetLoginTimeNull();
                }
                else {
                    dataRow.LoginTime = this.m_LoginTime;
                }
                if (this.m_SIPUserID_Is_Null) {
                    dataRow.SetSIPUserIDNull();
                }
                else {
                    dataRow.SIPUserID = this.m_SIPUserID;
                }
                if (this.m_EMailAddr_Is_Null) {
                    dataRow.SetEMailAddrNull();
                }
                else {
                    dataRow.EMailAddr = this.m_EMailAddr;
                }
                if (this.m_Comment_Is_Null) {
                    dataRow.SetCommentNull();
                }
                else {
                    dataRow.Comment = this.m_Comment;
                }
                if (this.m_ScriptPath_Is_Null) {
                    dataRow.SetScriptPathNull();
                }
                else {
                    dataRow.ScriptPath = this.m_ScriptPath;
                }
                if (this.m_DefaultFwdNum_Is_Null) {
                    dataRow.SetDefaultFwdNumNull();
                }
                else {
                    dataRow.DefaultFwdNum = this.m_DefaultFwdNum;
                }
                if (this.m_FwdOnBusy_Is_Null) {
                    dataRow.SetFwdOnBusyNull();
                }
                else {
                    dataRow.FwdOnBusy = this.m_FwdOnBusy;
                }
                if (this.m_FwdOnNoAnswer_Is_Null) {
                    dataRow.SetFwdOnNoAnswerNull();
                }
                else {
                    dataRow.FwdOnNoAnswer = this.m_FwdOnNoAnswer;
                }
                if (this.m_FwdOnBusyNumber_Is_Null) {
                    dataRow.SetFwdOnBusyNumberNull();
                }
                else {
                    dataRow.FwdOnBusyNumber = this.m_FwdOnBusyNumber;
                }
                if (this.m_FwdOnNoAnswerNumber_Is_Null) {
                    dataRow.SetFwdOnNoAnswerNumberNull();
                }
                else {
                    dataRow.FwdOnNoAnswerNumber = this.m_FwdOnNoAnswerNumber;
                }
                if (this.m_FwdOnNoAnswerTimeout_Is_Null) {
                    dataRow.SetFwdOnNoAnswerTimeoutNull();
                }
                else {
                    dataRow.FwdOnNoAnswerTimeout = this.m_FwdOnNoAnswerTimeout;
                }
                if (this.m_H323Alias_Is_Null) {
                    dataRow.SetH323AliasNull();
                }
                else {
                    dataRow.H323Alias = this.m_H323Alias;
                }
                if (this.m_DefaultFwd_Is_Null) {
                    dataRow.SetDefaultFwdNull();
                }
                else {
                    dataRow.DefaultFwd = this.m_DefaultFwd;
                }
                if (this.m_SuppressOwnNumber_Is_Null) {
                    dataRow.SetSuppressOwnNumberNull();
                }
                else {
                    dataRow.SuppressOwnNumber = this.m_SuppressOwnNumber;
                }
                // InternalNumbers and PublicNumbers are skipped between SuppressOwnNumber and
                // Devices, so the new row gets no value from the entry for them.
                if (this.m_Devices_Is_Null) {
                    dataRow.SetDevicesNull();
                }
                else {
                    dataRow.Devices = this.m_Devices;
                }
                if (this.m_NTAccounts_Is_Null) {
                    dataRow.SetNTAccountsNull();
                }
                else {
                    dataRow.NTAccounts = this.m_NTAccounts;
                }
                // These columns are always assigned from the value fields, whatever their _Is_Null
                // flags hold.
                dataRow.FaxType = this.m_FaxType;
                dataRow.ConferenceUser = this.m_ConferenceUser;
                dataRow.LoginDeviceType = this.m_LoginDeviceType;
                dataRow.FeatureProfileName = this.m_FeatureProfileName;
                dataRow.FeatureProfileDisplayName = this.m_FeatureProfileDisplayName;
                dataRow.AdminProfileName = this.m_AdminProfileName;
                if (this.m_AdminProfileDisplayName_Is_Null) {
                    dataRow.SetAdminProfileDisplayNameNull();
                }
                else {
                    dataRow.AdminProfileDisplayName = this.m_AdminProfileDisplayName;
                }
                dataRow.MobileExtensionEnabled = this.m_MobileExtensionEnabled;
                if (this.m_NumberMobilePhone_Is_Null) {
                    dataRow.SetNumberMobilePhoneNull();
                }
                else {
                    dataRow.NumberMobilePhone = this.m_NumberMobilePhone;
                }
                // FileSize and SubstitutedNumbers are not set; Shortname follows directly, and the
                // fax columns and CTIPlusEnabled are skipped as well.
                if (this.m_Shortname_Is_Null) {
                    dataRow.SetShortnameNull();
                }
                else {
                    dataRow.Shortname = this.m_Shortname;
                }
                if (this.m_ControlledNumber_Is_Null) {
                    dataRow.SetControlledNumberNull();
                }
                else {
                    dataRow.ControlledNumber = this.m_ControlledNumber;
                }
                if (this.m_UserEmailAddress_Is_Null) {
                    dataRow.SetUserEmailAddressNull();
                }
                else {
                    dataRow.UserEmailAddress = this.m_UserEmailAddress;
                }
                if (this.m_Login_Is_Null) {
                    dataRow.SetLoginNull();
                }
                else {
                    dataRow.Login = this.m_Login;
                }
                // Returned unattached; the caller decides whether to add it to a table.
                return dataRow;
            }

            /// <summary>
            /// Passes SetNull true. GetBoundDataRow uses this form, so within this class every
            /// flagged null clears its column.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow) {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Brings the bound row in line with the entry and assigns a column only when its value
            /// differs, so a row that already matches gets no assignments. For flagged columns, the
            /// rules are: flag false with the row column null or different writes the value; flag
            /// true with the row column not null clears it, but only when SetNull is true. Any
            /// exception rolls the row back and is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow, bool SetNull) {
                LanvaNex.Datamanager.DataSetAdmin dataSet = ((LanvaNex.Datamanager.DataSetAdmin)(dataRow.Table.DataSet));
                try {
                    // The entry value is the receiver of Equals, so a null m_Name throws
                    // NullReferenceException and lands in the catch. The same holds for the other
                    // unflagged strings compared this way below.
                    if(!m_Name.Equals(dataRow.Name)) {
                        dataRow.Name = m_Name;
                    }
                    if(!m_Location.Equals(dataRow.Location)) {
                        dataRow.Location = m_Location;
                    }
                    if(!m_Profile.Equals(dataRow.Profile)) {
                        dataRow.Profile = m_Profile;
                    }
                    // bool.Equals compares values, so this comparison cannot throw. The same holds
                    // for FaxType, ConferenceUser, LoginDeviceType and MobileExtensionEnabled.
                    if(!m_Locked.Equals(dataRow.Locked)) {
                        dataRow.Locked = m_Locked;
                    }
                    // Examples: with the flag false and the row's LoginTime null, the entry value
                    // is written without any comparison. With the flag true, the row holding a
                    // time and SetNull true, the column is cleared. With the flag true and the row
                    // already null, nothing happens.
                    if (!m_LoginTime_Is_Null) {
                        if ((dataRow.IsLoginTimeNull() || !m_LoginTime.Equals(dataRow.LoginTime))) {
                            dataRow.LoginTime = m_LoginTime;
                        }
                    }
                    else if ((!dataRow.IsLoginTimeNull() && SetNull)) {
                        dataRow.SetLoginTimeNull();
                    }
                    if (!m_SIPUserID_Is_Null) {
                        // When the row column is null, the value is assigned without calling
                        // Equals. Otherwise a null m_SIPUserID with a false flag makes Equals
                        // throw.
                        if ((dataRow.IsSIPUserIDNull() || !m_SIPUserID.Equals(dataRow.SIPUserID))) {
                            dataRow.SIPUserID = m_SIPUserID;
                        }
                    }
                    else if ((!dataRow.IsSIPUserIDNull() && SetNull)) {
                        dataRow.SetSIPUserIDNull();
                    }
                    if (!m_EMailAddr_Is_Null) {
                        if ((dataRow.IsEMailAddrNull() || !m_EMailAddr.Equals(dataRow.EMailAddr))) {
                            dataRow.EMailAddr = m_EMailAddr;
                        }
                    }
                    else if ((!dataRow.IsEMailAddrNull() && SetNull)) {
                        dataRow.SetEMailAddrNull();
                    }
                    if (!m_Comment_Is_Null) {
                        if ((dataRow.IsCommentNull() || !m_Comment.Equals(dataRow.Comment))) {
                            dataRow.Comment = m_Comment;
                        }
                    }
                    else if ((!dataRow.IsCommentNull() && SetNull)) {
                        dataRow.SetCommentNull();
                    }
                    if (!m_ScriptPath_Is_Null) {
                        if ((dataRow.IsScriptPathNull() || !m_ScriptPath.Equals(dataRow.ScriptPath))) {
                            dataRow.ScriptPath = m_ScriptPath;
                        }
                    }
                    else if ((!dataRow.IsScriptPathNull() && SetNull)) {
                        dataRow.SetScriptPathNull();
                    }
                    if (!m_DefaultFwdNum_Is_Null) {
                        if ((dataRow.IsDefaultFwdNumNull() || !m_DefaultFwdNum.Equals(dataRow.DefaultFwdNum))) {
                            dataRow.DefaultFwdNum = m_DefaultFwdNum;
                        }
                    }
                    else if ((!dataRow.IsDefaultFwdNumNull() && SetNull)) {
                        dataRow.SetDefaultFwdNumNull();
                    }
                    if (!m_FwdOnBusy_Is_Null) {
                        if ((dataRow.IsFwdOnBusyNull() || !m_FwdOnBusy.Equals(dataRow.FwdOnBusy))) {
                            dataRow.FwdOnBusy = m_FwdOnBusy;
                        }
                    }
                    else if ((!dataRow.IsFwdOnBusyNull() && SetNull)) {
                        dataRow.SetFwdOnBusyNull();
                    }
                    if (!m_FwdOnNoAnswer_Is_Null) {
                        if ((dataRow.IsFwdOnNoAnswerNull() || !m_FwdOnNoAnswer.Equals(dataRow.FwdOnNoAnswer))) {
                            dataRow.FwdOnNoAnswer = m_FwdOnNoAnswer;
                        }
                    }
                    else if ((!dataRow.IsFwdOnNoAnswerNull() && SetNull)) {
                        dataRow.SetFwdOnNoAnswerNull();
                    }
                    if (!m_FwdOnBusyNumber_Is_Null) {
                        if ((dataRow.IsFwdOnBusyNumberNull() || !m_FwdOnBusyNumber.Equals(dataRow.FwdOnBusyNumber))) {
                            dataRow.FwdOnBusyNumber = m_FwdOnBusyNumber;
                        }
                    }
                    else if ((!dataRow.IsFwdOnBusyNumberNull() && SetNull)) {
                        dataRow.SetFwdOnBusyNumberNull();
                    }
                    if (!m_FwdOnNoAnswerNumber_Is_Null) {
                        if ((dataRow.IsFwdOnNoAnswerNumberNull() || !m_FwdOnNoAnswerNumber.Equals(dataRow.FwdOnNoAnswerNumber))) {
                            dataRow.FwdOnNoAnswerNumber = m_FwdOnNoAnswerNumber;
                        }
                    }
                    else if ((!dataRow.IsFwdOnNoAnswerNumberNull() && SetNull)) {
                        dataRow.SetFwdOnNoAnswerNumberNull();
                    }
                    // Example: flag false, entry timeout 30 and row value 20. 30.Equals(20) is
                    // false, so the row gets 30; with a row value of 30 the column is left alone.
                    if (!m_FwdOnNoAnswerTimeout_Is_Null) {
                        if ((dataRow.IsFwdOnNoAnswerTimeoutNull() || !m_FwdOnNoAnswerTimeout.Equals(dataRow.FwdOnNoAnswerTimeout))) {
                            dataRow.FwdOnNoAnswerTimeout = m_FwdOnNoAnswerTimeout;
                        }
                    }
                    else if ((!dataRow.IsFwdOnNoAnswerTimeoutNull() && SetNull)) {
                        dataRow.SetFwdOnNoAnswerTimeoutNull();
                    }
                    if (!m_H323Alias_Is_Null) {
                        if ((dataRow.IsH323AliasNull() || !m_H323Alias.Equals(dataRow.H323Alias))) {
                            dataRow.H323Alias = m_H323Alias;
                        }
                    }
                    else if ((!dataRow.IsH323AliasNull() && SetNull)) {
                        dataRow.SetH323AliasNull();
                    }
                    if (!m_DefaultFwd_Is_Null) {
                        if ((dataRow.IsDefaultFwdNull() || !m_DefaultFwd.Equals(dataRow.DefaultFwd))) {
                            dataRow.DefaultFwd = m_DefaultFwd;
                        }
                    }
                    else if ((!dataRow.IsDefaultFwdNull() && SetNull)) {
                        dataRow.SetDefaultFwdNull();
                    }
                    if (!m_SuppressOwnNumber_Is_Null) {
                        if ((dataRow.IsSuppressOwnNumberNull() || !m_SuppressOwnNumber.Equals(dataRow.SuppressOwnNumber))) {
                            dataRow.SuppressOwnNumber = m_SuppressOwnNumber;
                        }
                    }
                    else if ((!dataRow.IsSuppressOwnNumberNull() && SetNull)) {
                        dataRow.SetSuppressOwnNumberNull();
                    }
                    // InternalNumbers and PublicNumbers are not compared here, so their entry
                    // values never reach the bound row.
                    if (!m_Devices_Is_Null) {
                        if ((dataRow.IsDevicesNull() || !m_Devices.Equals(dataRow.Devices))) {
                            dataRow.Devices = m_Devices;
                        }
                    }
                    else if ((!dataRow.IsDevicesNull() && SetNull)) {
                        dataRow.SetDevicesNull();
                    }
                    if (!m_NTAccounts_Is_Null) {
                        if ((dataRow.IsNTAccountsNull() || !m_NTAccounts.Equals(dataRow.NTAccounts))) {
                            dataRow.NTAccounts = m_NTAccounts;
                        }
                    }
                    else if ((!dataRow.IsNTAccountsNull() && SetNull)) {
                        dataRow.SetNTAccountsNull();
                    }
                    if(!m_FaxType.Equals(dataRow.FaxType)) {
                        dataRow.FaxType = m_FaxType;
                    }
                    if(!m_ConferenceUser.Equals(dataRow.ConferenceUser)) {
                        dataRow.ConferenceUser = m_ConferenceUser;
                    }
                    if(!m_LoginDeviceType.Equals(dataRow.LoginDeviceType)) {
                        dataRow.LoginDeviceType = m_LoginDeviceType;
                    }
                    // A string column without a flag: a null value field throws here rather than
                    // clearing the column.
                    if(!m_FeatureProfileName.Equals(dataRow.FeatureProfileName)) {
                        dataRow.FeatureProfileName = m_FeatureProfileName;
                    }
                    if(!m_FeatureProfileDisplayName.Equals(dataRow.FeatureProfileDisplayName)) {
                        dataRow.FeatureProfileDisplayName = m_FeatureProfileDisplayName;
                    }
                    if(!m_AdminProfileName.Equals(dataRow.AdminProfileName)) {
                        dataRow.AdminProfileName = m_AdminProfileName;
                    }
                    // Of the profile columns, only AdminProfileDisplayName follows the flagged
                    // pattern; the other three are compared directly.
                    if (!m_AdminProfileDisplayName_Is_Null) {
                        if ((dataRow.IsAdminProfileDisplayNameNull() || !m_AdminProfileDisplayName.Equals(dataRow.AdminProfileDisplayName))) {
                            dataRow.AdminProfileDisplayName = m_AdminProfileDisplayName;
                        }
                    }
                    else if ((!dataRow.IsAdminProfileDisplayNameNull() && SetNull)) {
                        dataRow.SetAdminProfileDisplayNameNull();
                    }
                    if(!m_MobileExtensionEnabled.Equals(dataRow.MobileExtensionEnabled)) {
                        dataRow.MobileExtensionEnabled = m_MobileExtensionEnabled;
                    }
                    if (!m_NumberMobilePhone_Is_Null) {
                        if ((dataRow.IsNumberMobilePhoneNull() || !m_NumberMobilePhone.Equals(dataRow.NumberMobilePhone))) {
                            dataRow.NumberMobilePhone = m_NumberMobilePhone;
                        }
                    }
                    else if ((!dataRow.IsNumberMobilePhoneNull() && SetNull)) {
                        dataRow.SetNumberMobilePhoneNull();
                    }
                    if (!m_Shortname_Is_Null) {
                        if ((dataRow.IsShortnameNull() || !m_Shortname.Equals(dataRow.Shortname))) {
                            dataRow.Shortname = m_Shortname;
                        }
                    }
                    else if ((!dataRow.IsShortnameNull() && SetNull)) {
                        dataRow.SetShortnameNull();
                    }
                    if (!m_ControlledNumber_Is_Null) {
                        if ((dataRow.IsControlledNumberNull() || !m_ControlledNumber.Equals(dataRow.ControlledNumber))) {
                            dataRow.ControlledNumber = m_ControlledNumber;
                        }
                    }
                    else if ((!dataRow.IsControlledNumberNull() && SetNull)) {
                        dataRow.SetControlledNumberNull();
                    }
                    if (!m_UserEmailAddress_Is_Null) {
                        if ((dataRow.IsUserEmailAddressNull() || !m_UserEmailAddress.Equals(dataRow.UserEmailAddress))) {
                            dataRow.UserEmailAddress = m_UserEmailAddress;
                        }
                    }
                    else if ((!dataRow.IsUserEmailAddressNull() && SetNull)) {
                        dataRow.SetUserEmailAddressNull();
                    }
                    if (!m_Login_Is_Null) {
                        if ((dataRow.IsLoginNull() || !m_Login.Equals(dataRow.Login))) {
                            dataRow.Login = m_Login;
                        }
                    }
                    else if ((!dataRow.IsLoginNull() && SetNull)) {
                        dataRow.SetLoginNull();
                    }
                }
                catch (System.Exception) {
                    if ((dataRow != null)) {
                        // RejectChanges restores the row to its state at the last AcceptChanges.
                        // This also discards edits made to the row before this call, not only the
                        // ones made by this method.
                        dataRow.RejectChanges();
                    }
                    // The original exception goes up unchanged. UpdateDataSet does not catch it,
                    // so the entries after the failing one are not processed.
                    throw;
                }
            }

            /// <summary>
            /// Default path used by UpdateDataSet and by Delete: fetch the row and apply the
            /// entry's changes.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row GetBoundDataRow() {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks the row up by m_DataRowId in DataRowStore.Instance. A Detached row is no
            /// longer in a table, and this is reported as a concurrency conflict. A Deleted row is
            /// returned unchanged, and so is any row when applyChanges is false, which lets a
            /// caller read the bound row without modifying it.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row GetBoundDataRow(bool applyChanges) {
                LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow = ((LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                if ((dataRow.RowState == System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserAdminView1Entry is no longer valid.", false);
                }
                // Reading current values of a Deleted row throws in ADO.NET, so deleted rows skip
                // ExecuteChanges.
                if ((applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))) {
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// Returns the data set that holds the bound row, without applying changes or checking
            /// RowState. Any exception from the lookup chain is replaced by
            /// SDBConcurrencyException, and the original exception is not kept.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetAdmin GetBoundDataSet() {
                try {
                    return ((LanvaNex.Datamanager.DataSetAdmin)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserAdminView1Entry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Creates a throwaway DataSetAdmin only so that CreateDataRow has a table to build
            /// from. The row is never added to it and is not registered in DataRowStore.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row GetUnboundDataRow() {
                LanvaNex.Datamanager.DataSetAdmin dataSet = new LanvaNex.Datamanager.DataSetAdmin();
                return CreateDataRow(dataSet.UserAdminView1);
            }

            /// <summary>
            /// Adds a row built from the entry to dataSet.UserAdminView1 and returns it. The entry
            /// stays unbound, so passing the same entry through UpdateDataSet again adds another
            /// row.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row AddToDataSet(ref LanvaNex.Datamanager.DataSetAdmin dataSet) {
                LanvaNex.Datamanager.DataSetAdmin.UserAdminView1Row dataRow = CreateDataRow(dataSet.UserAdminView1);
                dataSet.UserAdminView1.AddUserAdminView1Row(dataRow);
                return dataRow;
            }

            /// <summary>
            /// GetBoundDataRow() runs first. It throws SDBConcurrencyException for a detached row,
            /// and otherwise writes the entry's values before the row is marked deleted.
            /// </summary>
            public virtual void Delete() {
                this.GetBoundDataRow().Delete();
            }

            public virtual void SetForeignKey() {
            }
        }
    }
}
