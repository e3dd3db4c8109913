// Parts of the typed DataSet DataSetUser that its fragment files do not hold, written from DataSetUser.xsd.
// The fragments (DataSetUser.cs) keep their own members; these complete the classes.
namespace LanvaNex.Datamanager {
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("DataSetUser")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class DataSetUser : global::System.Data.DataSet {
        private UsersDataTable tableUsers;
        private FileFolderEntryDataTable tableFileFolderEntry;
        private UserFileFolderDataTable tableUserFileFolder;
        private UserDataDataTable tableUserData;
        private UserNTAccountsDataTable tableUserNTAccounts;
        private InternalNumbersDataTable tableInternalNumbers;
        private MembershipDataTable tableMembership;
        private PhoneBookDataTable tablePhoneBook;
        private RedialItemsDataTable tableRedialItems;
        private SignalRelationsDataTable tableSignalRelations;
        private ParallelCallsDataTable tableParallelCalls;
        private UserIntrusionNumbersDataTable tableUserIntrusionNumbers;
        private SubstitutedNumbersDataTable tableSubstitutedNumbers;
        private UserFileNamesDataTable tableUserFileNames;
        private CurrentUserDevicesDataTable tableCurrentUserDevices;
        private FaxForwardingDataTable tableFaxForwarding;
        private UserEmailAddressesDataTable tableUserEmailAddresses;
        private UserSituationsDataTable tableUserSituations;
        private PublicNumbersWithOwnersViewDataTable tablePublicNumbersWithOwnersView;
        private InternalNumbersWithOwnersViewDataTable tableInternalNumbersWithOwnersView;
        private PSKDataTable tablePSK;
        private FaxChannelsDataTable tableFaxChannels;
        private FeatureProfileDataTable tableFeatureProfile;
        private FeatureProfileEntryDataTable tableFeatureProfileEntry;
        private PortDataTable tablePort;
        private global::System.Data.DataRelation relationUsers_CurrentUserDevices;
        private global::System.Data.DataRelation relationUsers_FaxForwarding;
        private global::System.Data.DataRelation relationUsers_InternalNumbers;
        private global::System.Data.DataRelation relationUsers_Membership;
        private global::System.Data.DataRelation relationUsers_ParallelCalls;
        private global::System.Data.DataRelation relationUsers_PhoneBook;
        private global::System.Data.DataRelation relationUsers_SubstitutedNumbers;
        private global::System.Data.DataRelation relationUsers_UserEmailAddresses;
        private global::System.Data.DataRelation relationUsers_UserFileNames;
        private global::System.Data.DataRelation relationUsers_UserIntrusionNumbers;
        private global::System.Data.DataRelation relationUsers_UserNTAccounts;
        private global::System.Data.DataRelation relationUsers_UserSituations;
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataSetUser() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected DataSetUser(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Users"] != null)) { base.Tables.Add(new UsersDataTable(ds.Tables["Users"])); }
                if ((ds.Tables["FileFolderEntry"] != null)) { base.Tables.Add(new FileFolderEntryDataTable(ds.Tables["FileFolderEntry"])); }
                if ((ds.Tables["UserFileFolder"] != null)) { base.Tables.Add(new UserFileFolderDataTable(ds.Tables["UserFileFolder"])); }
                if ((ds.Tables["UserData"] != null)) { base.Tables.Add(new UserDataDataTable(ds.Tables["UserData"])); }
                if ((ds.Tables["UserNTAccounts"] != null)) { base.Tables.Add(new UserNTAccountsDataTable(ds.Tables["UserNTAccounts"])); }
                if ((ds.Tables["InternalNumbers"] != null)) { base.Tables.Add(new InternalNumbersDataTable(ds.Tables["InternalNumbers"])); }
                if ((ds.Tables["Membership"] != null)) { base.Tables.Add(new MembershipDataTable(ds.Tables["Membership"])); }
                if ((ds.Tables["PhoneBook"] != null)) { base.Tables.Add(new PhoneBookDataTable(ds.Tables["PhoneBook"])); }
                if ((ds.Tables["RedialItems"] != null)) { base.Tables.Add(new RedialItemsDataTable(ds.Tables["RedialItems"])); }
                if ((ds.Tables["SignalRelations"] != null)) { base.Tables.Add(new SignalRelationsDataTable(ds.Tables["SignalRelations"])); }
                if ((ds.Tables["ParallelCalls"] != null)) { base.Tables.Add(new ParallelCallsDataTable(ds.Tables["ParallelCalls"])); }
                if ((ds.Tables["UserIntrusionNumbers"] != null)) { base.Tables.Add(new UserIntrusionNumbersDataTable(ds.Tables["UserIntrusionNumbers"])); }
                if ((ds.Tables["SubstitutedNumbers"] != null)) { base.Tables.Add(new SubstitutedNumbersDataTable(ds.Tables["SubstitutedNumbers"])); }
                if ((ds.Tables["UserFileNames"] != null)) { base.Tables.Add(new UserFileNamesDataTable(ds.Tables["UserFileNames"])); }
                if ((ds.Tables["CurrentUserDevices"] != null)) { base.Tables.Add(new CurrentUserDevicesDataTable(ds.Tables["CurrentUserDevices"])); }
                if ((ds.Tables["FaxForwarding"] != null)) { base.Tables.Add(new FaxForwardingDataTable(ds.Tables["FaxForwarding"])); }
                if ((ds.Tables["UserEmailAddresses"] != null)) { base.Tables.Add(new UserEmailAddressesDataTable(ds.Tables["UserEmailAddresses"])); }
                if ((ds.Tables["UserSituations"] != null)) { base.Tables.Add(new UserSituationsDataTable(ds.Tables["UserSituations"])); }
                if ((ds.Tables["PublicNumbersWithOwnersView"] != null)) { base.Tables.Add(new PublicNumbersWithOwnersViewDataTable(ds.Tables["PublicNumbersWithOwnersView"])); }
                if ((ds.Tables["InternalNumbersWithOwnersView"] != null)) { base.Tables.Add(new InternalNumbersWithOwnersViewDataTable(ds.Tables["InternalNumbersWithOwnersView"])); }
                if ((ds.Tables["PSK"] != null)) { base.Tables.Add(new PSKDataTable(ds.Tables["PSK"])); }
                if ((ds.Tables["FaxChannels"] != null)) { base.Tables.Add(new FaxChannelsDataTable(ds.Tables["FaxChannels"])); }
                if ((ds.Tables["FeatureProfile"] != null)) { base.Tables.Add(new FeatureProfileDataTable(ds.Tables["FeatureProfile"])); }
                if ((ds.Tables["FeatureProfileEntry"] != null)) { base.Tables.Add(new FeatureProfileEntryDataTable(ds.Tables["FeatureProfileEntry"])); }
                if ((ds.Tables["Port"] != null)) { base.Tables.Add(new PortDataTable(ds.Tables["Port"])); }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UsersDataTable Users {
            get { return this.tableUsers; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FileFolderEntryDataTable FileFolderEntry {
            get { return this.tableFileFolderEntry; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserFileFolderDataTable UserFileFolder {
            get { return this.tableUserFileFolder; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserDataDataTable UserData {
            get { return this.tableUserData; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserNTAccountsDataTable UserNTAccounts {
            get { return this.tableUserNTAccounts; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public InternalNumbersDataTable InternalNumbers {
            get { return this.tableInternalNumbers; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public MembershipDataTable Membership {
            get { return this.tableMembership; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PhoneBookDataTable PhoneBook {
            get { return this.tablePhoneBook; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RedialItemsDataTable RedialItems {
            get { return this.tableRedialItems; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SignalRelationsDataTable SignalRelations {
            get { return this.tableSignalRelations; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ParallelCallsDataTable ParallelCalls {
            get { return this.tableParallelCalls; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserIntrusionNumbersDataTable UserIntrusionNumbers {
            get { return this.tableUserIntrusionNumbers; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SubstitutedNumbersDataTable SubstitutedNumbers {
            get { return this.tableSubstitutedNumbers; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserFileNamesDataTable UserFileNames {
            get { return this.tableUserFileNames; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CurrentUserDevicesDataTable CurrentUserDevices {
            get { return this.tableCurrentUserDevices; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FaxForwardingDataTable FaxForwarding {
            get { return this.tableFaxForwarding; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserEmailAddressesDataTable UserEmailAddresses {
            get { return this.tableUserEmailAddresses; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserSituationsDataTable UserSituations {
            get { return this.tableUserSituations; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PublicNumbersWithOwnersViewDataTable PublicNumbersWithOwnersView {
            get { return this.tablePublicNumbersWithOwnersView; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public InternalNumbersWithOwnersViewDataTable InternalNumbersWithOwnersView {
            get { return this.tableInternalNumbersWithOwnersView; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PSKDataTable PSK {
            get { return this.tablePSK; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FaxChannelsDataTable FaxChannels {
            get { return this.tableFaxChannels; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FeatureProfileDataTable FeatureProfile {
            get { return this.tableFeatureProfile; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FeatureProfileEntryDataTable FeatureProfileEntry {
            get { return this.tableFeatureProfileEntry; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PortDataTable Port {
            get { return this.tablePort; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get { return this._schemaSerializationMode; }
            set { this._schemaSerializationMode = value; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public new global::System.Data.DataTableCollection Tables { get { return base.Tables; } }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public new global::System.Data.DataRelationCollection Relations { get { return base.Relations; } }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            DataSetUser cln = ((DataSetUser)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["Users"] != null)) { base.Tables.Add(new UsersDataTable(ds.Tables["Users"])); }
                if ((ds.Tables["FileFolderEntry"] != null)) { base.Tables.Add(new FileFolderEntryDataTable(ds.Tables["FileFolderEntry"])); }
                if ((ds.Tables["UserFileFolder"] != null)) { base.Tables.Add(new UserFileFolderDataTable(ds.Tables["UserFileFolder"])); }
                if ((ds.Tables["UserData"] != null)) { base.Tables.Add(new UserDataDataTable(ds.Tables["UserData"])); }
                if ((ds.Tables["UserNTAccounts"] != null)) { base.Tables.Add(new UserNTAccountsDataTable(ds.Tables["UserNTAccounts"])); }
                if ((ds.Tables["InternalNumbers"] != null)) { base.Tables.Add(new InternalNumbersDataTable(ds.Tables["InternalNumbers"])); }
                if ((ds.Tables["Membership"] != null)) { base.Tables.Add(new MembershipDataTable(ds.Tables["Membership"])); }
                if ((ds.Tables["PhoneBook"] != null)) { base.Tables.Add(new PhoneBookDataTable(ds.Tables["PhoneBook"])); }
                if ((ds.Tables["RedialItems"] != null)) { base.Tables.Add(new RedialItemsDataTable(ds.Tables["RedialItems"])); }
                if ((ds.Tables["SignalRelations"] != null)) { base.Tables.Add(new SignalRelationsDataTable(ds.Tables["SignalRelations"])); }
                if ((ds.Tables["ParallelCalls"] != null)) { base.Tables.Add(new ParallelCallsDataTable(ds.Tables["ParallelCalls"])); }
                if ((ds.Tables["UserIntrusionNumbers"] != null)) { base.Tables.Add(new UserIntrusionNumbersDataTable(ds.Tables["UserIntrusionNumbers"])); }
                if ((ds.Tables["SubstitutedNumbers"] != null)) { base.Tables.Add(new SubstitutedNumbersDataTable(ds.Tables["SubstitutedNumbers"])); }
                if ((ds.Tables["UserFileNames"] != null)) { base.Tables.Add(new UserFileNamesDataTable(ds.Tables["UserFileNames"])); }
                if ((ds.Tables["CurrentUserDevices"] != null)) { base.Tables.Add(new CurrentUserDevicesDataTable(ds.Tables["CurrentUserDevices"])); }
                if ((ds.Tables["FaxForwarding"] != null)) { base.Tables.Add(new FaxForwardingDataTable(ds.Tables["FaxForwarding"])); }
                if ((ds.Tables["UserEmailAddresses"] != null)) { base.Tables.Add(new UserEmailAddressesDataTable(ds.Tables["UserEmailAddresses"])); }
                if ((ds.Tables["UserSituations"] != null)) { base.Tables.Add(new UserSituationsDataTable(ds.Tables["UserSituations"])); }
                if ((ds.Tables["PublicNumbersWithOwnersView"] != null)) { base.Tables.Add(new PublicNumbersWithOwnersViewDataTable(ds.Tables["PublicNumbersWithOwnersView"])); }
                if ((ds.Tables["InternalNumbersWithOwnersView"] != null)) { base.Tables.Add(new InternalNumbersWithOwnersViewDataTable(ds.Tables["InternalNumbersWithOwnersView"])); }
                if ((ds.Tables["PSK"] != null)) { base.Tables.Add(new PSKDataTable(ds.Tables["PSK"])); }
                if ((ds.Tables["FaxChannels"] != null)) { base.Tables.Add(new FaxChannelsDataTable(ds.Tables["FaxChannels"])); }
                if ((ds.Tables["FeatureProfile"] != null)) { base.Tables.Add(new FeatureProfileDataTable(ds.Tables["FeatureProfile"])); }
                if ((ds.Tables["FeatureProfileEntry"] != null)) { base.Tables.Add(new FeatureProfileEntryDataTable(ds.Tables["FeatureProfileEntry"])); }
                if ((ds.Tables["Port"] != null)) { base.Tables.Add(new PortDataTable(ds.Tables["Port"])); }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableUsers = ((UsersDataTable)(base.Tables["Users"]));
            if ((initTable == true)) { if ((this.tableUsers != null)) { this.tableUsers.InitVars(); } }
            this.tableFileFolderEntry = ((FileFolderEntryDataTable)(base.Tables["FileFolderEntry"]));
            if ((initTable == true)) { if ((this.tableFileFolderEntry != null)) { this.tableFileFolderEntry.InitVars(); } }
            this.tableUserFileFolder = ((UserFileFolderDataTable)(base.Tables["UserFileFolder"]));
            if ((initTable == true)) { if ((this.tableUserFileFolder != null)) { this.tableUserFileFolder.InitVars(); } }
            this.tableUserData = ((UserDataDataTable)(base.Tables["UserData"]));
            if ((initTable == true)) { if ((this.tableUserData != null)) { this.tableUserData.InitVars(); } }
            this.tableUserNTAccounts = ((UserNTAccountsDataTable)(base.Tables["UserNTAccounts"]));
            if ((initTable == true)) { if ((this.tableUserNTAccounts != null)) { this.tableUserNTAccounts.InitVars(); } }
            this.tableInternalNumbers = ((InternalNumbersDataTable)(base.Tables["InternalNumbers"]));
            if ((initTable == true)) { if ((this.tableInternalNumbers != null)) { this.tableInternalNumbers.InitVars(); } }
            this.tableMembership = ((MembershipDataTable)(base.Tables["Membership"]));
            if ((initTable == true)) { if ((this.tableMembership != null)) { this.tableMembership.InitVars(); } }
            this.tablePhoneBook = ((PhoneBookDataTable)(base.Tables["PhoneBook"]));
            if ((initTable == true)) { if ((this.tablePhoneBook != null)) { this.tablePhoneBook.InitVars(); } }
            this.tableRedialItems = ((RedialItemsDataTable)(base.Tables["RedialItems"]));
            if ((initTable == true)) { if ((this.tableRedialItems != null)) { this.tableRedialItems.InitVars(); } }
            this.tableSignalRelations = ((SignalRelationsDataTable)(base.Tables["SignalRelations"]));
            if ((initTable == true)) { if ((this.tableSignalRelations != null)) { this.tableSignalRelations.InitVars(); } }
            this.tableParallelCalls = ((ParallelCallsDataTable)(base.Tables["ParallelCalls"]));
            if ((initTable == true)) { if ((this.tableParallelCalls != null)) { this.tableParallelCalls.InitVars(); } }
            this.tableUserIntrusionNumbers = ((UserIntrusionNumbersDataTable)(base.Tables["UserIntrusionNumbers"]));
            if ((initTable == true)) { if ((this.tableUserIntrusionNumbers != null)) { this.tableUserIntrusionNumbers.InitVars(); } }
            this.tableSubstitutedNumbers = ((SubstitutedNumbersDataTable)(base.Tables["SubstitutedNumbers"]));
            if ((initTable == true)) { if ((this.tableSubstitutedNumbers != null)) { this.tableSubstitutedNumbers.InitVars(); } }
            this.tableUserFileNames = ((UserFileNamesDataTable)(base.Tables["UserFileNames"]));
            if ((initTable == true)) { if ((this.tableUserFileNames != null)) { this.tableUserFileNames.InitVars(); } }
            this.tableCurrentUserDevices = ((CurrentUserDevicesDataTable)(base.Tables["CurrentUserDevices"]));
            if ((initTable == true)) { if ((this.tableCurrentUserDevices != null)) { this.tableCurrentUserDevices.InitVars(); } }
            this.tableFaxForwarding = ((FaxForwardingDataTable)(base.Tables["FaxForwarding"]));
            if ((initTable == true)) { if ((this.tableFaxForwarding != null)) { this.tableFaxForwarding.InitVars(); } }
            this.tableUserEmailAddresses = ((UserEmailAddressesDataTable)(base.Tables["UserEmailAddresses"]));
            if ((initTable == true)) { if ((this.tableUserEmailAddresses != null)) { this.tableUserEmailAddresses.InitVars(); } }
            this.tableUserSituations = ((UserSituationsDataTable)(base.Tables["UserSituations"]));
            if ((initTable == true)) { if ((this.tableUserSituations != null)) { this.tableUserSituations.InitVars(); } }
            this.tablePublicNumbersWithOwnersView = ((PublicNumbersWithOwnersViewDataTable)(base.Tables["PublicNumbersWithOwnersView"]));
            if ((initTable == true)) { if ((this.tablePublicNumbersWithOwnersView != null)) { this.tablePublicNumbersWithOwnersView.InitVars(); } }
            this.tableInternalNumbersWithOwnersView = ((InternalNumbersWithOwnersViewDataTable)(base.Tables["InternalNumbersWithOwnersView"]));
            if ((initTable == true)) { if ((this.tableInternalNumbersWithOwnersView != null)) { this.tableInternalNumbersWithOwnersView.InitVars(); } }
            this.tablePSK = ((PSKDataTable)(base.Tables["PSK"]));
            if ((initTable == true)) { if ((this.tablePSK != null)) { this.tablePSK.InitVars(); } }
            this.tableFaxChannels = ((FaxChannelsDataTable)(base.Tables["FaxChannels"]));
            if ((initTable == true)) { if ((this.tableFaxChannels != null)) { this.tableFaxChannels.InitVars(); } }
            this.tableFeatureProfile = ((FeatureProfileDataTable)(base.Tables["FeatureProfile"]));
            if ((initTable == true)) { if ((this.tableFeatureProfile != null)) { this.tableFeatureProfile.InitVars(); } }
            this.tableFeatureProfileEntry = ((FeatureProfileEntryDataTable)(base.Tables["FeatureProfileEntry"]));
            if ((initTable == true)) { if ((this.tableFeatureProfileEntry != null)) { this.tableFeatureProfileEntry.InitVars(); } }
            this.tablePort = ((PortDataTable)(base.Tables["Port"]));
            if ((initTable == true)) { if ((this.tablePort != null)) { this.tablePort.InitVars(); } }
            this.relationUsers_CurrentUserDevices = this.Relations["Users_CurrentUserDevices"];
            this.relationUsers_FaxForwarding = this.Relations["Users_FaxForwarding"];
            this.relationUsers_InternalNumbers = this.Relations["Users_InternalNumbers"];
            this.relationUsers_Membership = this.Relations["Users_Membership"];
            this.relationUsers_ParallelCalls = this.Relations["Users_ParallelCalls"];
            this.relationUsers_PhoneBook = this.Relations["Users_PhoneBook"];
            this.relationUsers_SubstitutedNumbers = this.Relations["Users_SubstitutedNumbers"];
            this.relationUsers_UserEmailAddresses = this.Relations["Users_UserEmailAddresses"];
            this.relationUsers_UserFileNames = this.Relations["Users_UserFileNames"];
            this.relationUsers_UserIntrusionNumbers = this.Relations["Users_UserIntrusionNumbers"];
            this.relationUsers_UserNTAccounts = this.Relations["Users_UserNTAccounts"];
            this.relationUsers_UserSituations = this.Relations["Users_UserSituations"];
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "DataSetUser";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/DataSetUser.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableUsers = new UsersDataTable();
            base.Tables.Add(this.tableUsers);
            this.tableFileFolderEntry = new FileFolderEntryDataTable();
            base.Tables.Add(this.tableFileFolderEntry);
            this.tableUserFileFolder = new UserFileFolderDataTable();
            base.Tables.Add(this.tableUserFileFolder);
            this.tableUserData = new UserDataDataTable();
            base.Tables.Add(this.tableUserData);
            this.tableUserNTAccounts = new UserNTAccountsDataTable();
            base.Tables.Add(this.tableUserNTAccounts);
            this.tableInternalNumbers = new InternalNumbersDataTable();
            base.Tables.Add(this.tableInternalNumbers);
            this.tableMembership = new MembershipDataTable();
            base.Tables.Add(this.tableMembership);
            this.tablePhoneBook = new PhoneBookDataTable();
            base.Tables.Add(this.tablePhoneBook);
            this.tableRedialItems = new RedialItemsDataTable();
            base.Tables.Add(this.tableRedialItems);
            this.tableSignalRelations = new SignalRelationsDataTable();
            base.Tables.Add(this.tableSignalRelations);
            this.tableParallelCalls = new ParallelCallsDataTable();
            base.Tables.Add(this.tableParallelCalls);
            this.tableUserIntrusionNumbers = new UserIntrusionNumbersDataTable();
            base.Tables.Add(this.tableUserIntrusionNumbers);
            this.tableSubstitutedNumbers = new SubstitutedNumbersDataTable();
            base.Tables.Add(this.tableSubstitutedNumbers);
            this.tableUserFileNames = new UserFileNamesDataTable();
            base.Tables.Add(this.tableUserFileNames);
            this.tableCurrentUserDevices = new CurrentUserDevicesDataTable();
            base.Tables.Add(this.tableCurrentUserDevices);
            this.tableFaxForwarding = new FaxForwardingDataTable();
            base.Tables.Add(this.tableFaxForwarding);
            this.tableUserEmailAddresses = new UserEmailAddressesDataTable();
            base.Tables.Add(this.tableUserEmailAddresses);
            this.tableUserSituations = new UserSituationsDataTable();
            base.Tables.Add(this.tableUserSituations);
            this.tablePublicNumbersWithOwnersView = new PublicNumbersWithOwnersViewDataTable();
            base.Tables.Add(this.tablePublicNumbersWithOwnersView);
            this.tableInternalNumbersWithOwnersView = new InternalNumbersWithOwnersViewDataTable();
            base.Tables.Add(this.tableInternalNumbersWithOwnersView);
            this.tablePSK = new PSKDataTable();
            base.Tables.Add(this.tablePSK);
            this.tableFaxChannels = new FaxChannelsDataTable();
            base.Tables.Add(this.tableFaxChannels);
            this.tableFeatureProfile = new FeatureProfileDataTable();
            base.Tables.Add(this.tableFeatureProfile);
            this.tableFeatureProfileEntry = new FeatureProfileEntryDataTable();
            base.Tables.Add(this.tableFeatureProfileEntry);
            this.tablePort = new PortDataTable();
            base.Tables.Add(this.tablePort);
            this.relationUsers_CurrentUserDevices = new global::System.Data.DataRelation("Users_CurrentUserDevices", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableCurrentUserDevices.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_CurrentUserDevices);
            this.relationUsers_FaxForwarding = new global::System.Data.DataRelation("Users_FaxForwarding", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableFaxForwarding.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_FaxForwarding);
            this.relationUsers_InternalNumbers = new global::System.Data.DataRelation("Users_InternalNumbers", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableInternalNumbers.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_InternalNumbers);
            this.relationUsers_Membership = new global::System.Data.DataRelation("Users_Membership", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableMembership.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_Membership);
            this.relationUsers_ParallelCalls = new global::System.Data.DataRelation("Users_ParallelCalls", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableParallelCalls.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_ParallelCalls);
            this.relationUsers_PhoneBook = new global::System.Data.DataRelation("Users_PhoneBook", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tablePhoneBook.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_PhoneBook);
            this.relationUsers_SubstitutedNumbers = new global::System.Data.DataRelation("Users_SubstitutedNumbers", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableSubstitutedNumbers.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_SubstitutedNumbers);
            this.relationUsers_UserEmailAddresses = new global::System.Data.DataRelation("Users_UserEmailAddresses", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableUserEmailAddresses.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_UserEmailAddresses);
            this.relationUsers_UserFileNames = new global::System.Data.DataRelation("Users_UserFileNames", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableUserFileNames.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_UserFileNames);
            this.relationUsers_UserIntrusionNumbers = new global::System.Data.DataRelation("Users_UserIntrusionNumbers", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableUserIntrusionNumbers.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_UserIntrusionNumbers);
            this.relationUsers_UserNTAccounts = new global::System.Data.DataRelation("Users_UserNTAccounts", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableUserNTAccounts.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_UserNTAccounts);
            this.relationUsers_UserSituations = new global::System.Data.DataRelation("Users_UserSituations", new global::System.Data.DataColumn[] { this.tableUsers.UserIDColumn }, new global::System.Data.DataColumn[] { this.tableUserSituations.UserIDColumn }, false);
            this.Relations.Add(this.relationUsers_UserSituations);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUsers() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFileFolderEntry() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserFileFolder() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserData() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserNTAccounts() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInternalNumbers() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeMembership() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePhoneBook() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeRedialItems() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeSignalRelations() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeParallelCalls() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserIntrusionNumbers() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeSubstitutedNumbers() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserFileNames() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCurrentUserDevices() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFaxForwarding() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserEmailAddresses() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserSituations() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePublicNumbersWithOwnersView() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeInternalNumbersWithOwnersView() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePSK() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFaxChannels() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFeatureProfile() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFeatureProfileEntry() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePort() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) { this.InitVars(); }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            DataSetUser ds = new DataSetUser();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
            return type;
        }
        public delegate void UsersRowChangeEventHandler(object sender, UsersRowChangeEvent e);
        public delegate void FileFolderEntryRowChangeEventHandler(object sender, FileFolderEntryRowChangeEvent e);
        public delegate void UserFileFolderRowChangeEventHandler(object sender, UserFileFolderRowChangeEvent e);
        public delegate void UserDataRowChangeEventHandler(object sender, UserDataRowChangeEvent e);
        public delegate void UserNTAccountsRowChangeEventHandler(object sender, UserNTAccountsRowChangeEvent e);
        public delegate void InternalNumbersRowChangeEventHandler(object sender, InternalNumbersRowChangeEvent e);
        public delegate void MembershipRowChangeEventHandler(object sender, MembershipRowChangeEvent e);
        public delegate void PhoneBookRowChangeEventHandler(object sender, PhoneBookRowChangeEvent e);
        public delegate void RedialItemsRowChangeEventHandler(object sender, RedialItemsRowChangeEvent e);
        public delegate void SignalRelationsRowChangeEventHandler(object sender, SignalRelationsRowChangeEvent e);
        public delegate void ParallelCallsRowChangeEventHandler(object sender, ParallelCallsRowChangeEvent e);
        public delegate void UserIntrusionNumbersRowChangeEventHandler(object sender, UserIntrusionNumbersRowChangeEvent e);
        public delegate void SubstitutedNumbersRowChangeEventHandler(object sender, SubstitutedNumbersRowChangeEvent e);
        public delegate void UserFileNamesRowChangeEventHandler(object sender, UserFileNamesRowChangeEvent e);
        public delegate void CurrentUserDevicesRowChangeEventHandler(object sender, CurrentUserDevicesRowChangeEvent e);
        public delegate void FaxForwardingRowChangeEventHandler(object sender, FaxForwardingRowChangeEvent e);
        public delegate void UserEmailAddressesRowChangeEventHandler(object sender, UserEmailAddressesRowChangeEvent e);
        public delegate void UserSituationsRowChangeEventHandler(object sender, UserSituationsRowChangeEvent e);
        public delegate void PublicNumbersWithOwnersViewRowChangeEventHandler(object sender, PublicNumbersWithOwnersViewRowChangeEvent e);
        public delegate void InternalNumbersWithOwnersViewRowChangeEventHandler(object sender, InternalNumbersWithOwnersViewRowChangeEvent e);
        public delegate void PSKRowChangeEventHandler(object sender, PSKRowChangeEvent e);
        public delegate void FaxChannelsRowChangeEventHandler(object sender, FaxChannelsRowChangeEvent e);
        public delegate void FeatureProfileRowChangeEventHandler(object sender, FeatureProfileRowChangeEvent e);
        public delegate void FeatureProfileEntryRowChangeEventHandler(object sender, FeatureProfileEntryRowChangeEvent e);
        public delegate void PortRowChangeEventHandler(object sender, PortRowChangeEvent e);
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UsersDataTable : global::System.Data.TypedTableBase<UsersRow> {
            private global::System.Data.DataColumn columnbDefaultFwd;
            private global::System.Data.DataColumn columnbSuppressOwnNumber;
            private global::System.Data.DataColumn columnbSecondaryCallEnabled;
            private global::System.Data.DataColumn columnbForwardSecondaryCall;
            private global::System.Data.DataColumn columnbEnablePhoneCallList;
            private global::System.Data.DataColumn columnbRedialImmediately;
            private global::System.Data.DataColumn columnDefaultFwdNumber;
            private global::System.Data.DataColumn columnMaxRedialListLen;
            private global::System.Data.DataColumn columnMaxPhoneCallListLen;
            private global::System.Data.DataColumn columnEMailAddress;
            private global::System.Data.DataColumn columnObleRoPin;
            private global::System.Data.DataColumn columnbAutoLogin;
            private global::System.Data.DataColumn columnbFwdOnBusy;
            private global::System.Data.DataColumn columnbFwdOnNoAnswer;
            private global::System.Data.DataColumn columnFwdOnBusyNumber;
            private global::System.Data.DataColumn columnFwdOnNoAnswerNumber;
            private global::System.Data.DataColumn columnFwdOnNoAnswerTimeout;
            private global::System.Data.DataColumn columnVoiceMailFile;
            private global::System.Data.DataColumn columnMaxVoiceMailRecLen;
            private global::System.Data.DataColumn columnNewVoicemail;
            private global::System.Data.DataColumn columnLastFailedPINAuth;
            private global::System.Data.DataColumn columnNumFailedPINAuth;
            private global::System.Data.DataColumn columnCodecG711;
            private global::System.Data.DataColumn columnCodecG729;
            private global::System.Data.DataColumn columnCodecT38;
            private global::System.Data.DataColumn columnRecordingCodec;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnLoginDeviceType;
            private global::System.Data.DataColumn columnRIEnabled;
            private global::System.Data.DataColumn columnRIUsePIN;
            private global::System.Data.DataColumn columnRIPIN;
            private global::System.Data.DataColumn columnEnableParallelCalls;
            private global::System.Data.DataColumn columnMobileExtensionEnabled;
            private global::System.Data.DataColumn columnNumberMobilePhone;
            private global::System.Data.DataColumn columnIpPbxPassword;
            private global::System.Data.DataColumn columnUserMediaEncryptionType;
            private global::System.Data.DataColumn columnCodecG722;
            private global::System.Data.DataColumn columnRecordingWizard;
            private global::System.Data.DataColumn columnVoiceMessageQuotaHandling;
            private global::System.Data.DataColumn columnVoiceTranscriptionEnabled;
            private global::System.Data.DataColumn columnAutoLoginPhone;
            private global::System.Data.DataColumn columnAutoLogin;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnFileFolderEntry;
            private global::System.Data.DataColumn columnUserFileFolder;
            private global::System.Data.DataColumn columnUserFileNames;
            private global::System.Data.DataColumn columnUsers;
            private global::System.Data.DataColumn columnUserData;
            private global::System.Data.DataColumn columnUserNTAccounts;
            private global::System.Data.DataColumn columnScriptPath;
            private global::System.Data.DataColumn columnRow;
            private global::System.Data.DataColumn columnCount;
            private global::System.Data.DataColumn columnFeatureProfileID;
            private global::System.Data.DataColumn columnConferenceUser;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersDataTable() {
                this.TableName = "Users";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UsersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UsersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bDefaultFwdColumn { get { return this.columnbDefaultFwd; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bSuppressOwnNumberColumn { get { return this.columnbSuppressOwnNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bSecondaryCallEnabledColumn { get { return this.columnbSecondaryCallEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bForwardSecondaryCallColumn { get { return this.columnbForwardSecondaryCall; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bEnablePhoneCallListColumn { get { return this.columnbEnablePhoneCallList; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bRedialImmediatelyColumn { get { return this.columnbRedialImmediately; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultFwdNumberColumn { get { return this.columnDefaultFwdNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxRedialListLenColumn { get { return this.columnMaxRedialListLen; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxPhoneCallListLenColumn { get { return this.columnMaxPhoneCallListLen; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EMailAddressColumn { get { return this.columnEMailAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ObleRoPinColumn { get { return this.columnObleRoPin; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bAutoLoginColumn { get { return this.columnbAutoLogin; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bFwdOnBusyColumn { get { return this.columnbFwdOnBusy; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bFwdOnNoAnswerColumn { get { return this.columnbFwdOnNoAnswer; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FwdOnBusyNumberColumn { get { return this.columnFwdOnBusyNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FwdOnNoAnswerNumberColumn { get { return this.columnFwdOnNoAnswerNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FwdOnNoAnswerTimeoutColumn { get { return this.columnFwdOnNoAnswerTimeout; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMailFileColumn { get { return this.columnVoiceMailFile; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxVoiceMailRecLenColumn { get { return this.columnMaxVoiceMailRecLen; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NewVoicemailColumn { get { return this.columnNewVoicemail; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LastFailedPINAuthColumn { get { return this.columnLastFailedPINAuth; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumFailedPINAuthColumn { get { return this.columnNumFailedPINAuth; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG711Column { get { return this.columnCodecG711; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG729Column { get { return this.columnCodecG729; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecT38Column { get { return this.columnCodecT38; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecordingCodecColumn { get { return this.columnRecordingCodec; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LoginDeviceTypeColumn { get { return this.columnLoginDeviceType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIEnabledColumn { get { return this.columnRIEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIUsePINColumn { get { return this.columnRIUsePIN; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIPINColumn { get { return this.columnRIPIN; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EnableParallelCallsColumn { get { return this.columnEnableParallelCalls; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MobileExtensionEnabledColumn { get { return this.columnMobileExtensionEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberMobilePhoneColumn { get { return this.columnNumberMobilePhone; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IpPbxPasswordColumn { get { return this.columnIpPbxPassword; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserMediaEncryptionTypeColumn { get { return this.columnUserMediaEncryptionType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG722Column { get { return this.columnCodecG722; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecordingWizardColumn { get { return this.columnRecordingWizard; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMessageQuotaHandlingColumn { get { return this.columnVoiceMessageQuotaHandling; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceTranscriptionEnabledColumn { get { return this.columnVoiceTranscriptionEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AutoLoginPhoneColumn { get { return this.columnAutoLoginPhone; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AutoLoginColumn { get { return this.columnAutoLogin; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileFolderEntryColumn { get { return this.columnFileFolderEntry; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserFileFolderColumn { get { return this.columnUserFileFolder; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserFileNamesColumn { get { return this.columnUserFileNames; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UsersColumn { get { return this.columnUsers; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserDataColumn { get { return this.columnUserData; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserNTAccountsColumn { get { return this.columnUserNTAccounts; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ScriptPathColumn { get { return this.columnScriptPath; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RowColumn { get { return this.columnRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CountColumn { get { return this.columnCount; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FeatureProfileIDColumn { get { return this.columnFeatureProfileID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ConferenceUserColumn { get { return this.columnConferenceUser; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow this[int index] { get { return ((UsersRow)(this.Rows[index])); } }
            public event UsersRowChangeEventHandler UsersRowChanging;
            public event UsersRowChangeEventHandler UsersRowChanged;
            public event UsersRowChangeEventHandler UsersRowDeleting;
            public event UsersRowChangeEventHandler UsersRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUsersRow(UsersRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow AddUsersRow(short bDefaultFwd, short bSuppressOwnNumber, short bSecondaryCallEnabled, short bForwardSecondaryCall, short bEnablePhoneCallList, short bRedialImmediately, string DefaultFwdNumber, int MaxRedialListLen, int MaxPhoneCallListLen, string EMailAddress, string ObleRoPin, bool bAutoLogin, short bFwdOnBusy, short bFwdOnNoAnswer, string FwdOnBusyNumber, string FwdOnNoAnswerNumber, int FwdOnNoAnswerTimeout, string VoiceMailFile, int MaxVoiceMailRecLen, int NewVoicemail, global::System.DateTime LastFailedPINAuth, int NumFailedPINAuth, bool CodecG711, bool CodecG729, bool CodecT38, byte RecordingCodec, int UserID, byte LoginDeviceType, bool RIEnabled, bool RIUsePIN, byte[] RIPIN, bool EnableParallelCalls, bool MobileExtensionEnabled, string NumberMobilePhone, byte[] IpPbxPassword, short UserMediaEncryptionType, bool CodecG722, bool RecordingWizard, int VoiceMessageQuotaHandling, int VoiceTranscriptionEnabled, string AutoLoginPhone, bool AutoLogin, string Name, string Comment, string FileFolderEntry, string UserFileFolder, string UserFileNames, string Users, string UserData, string UserNTAccounts, string ScriptPath, string Row, string Count, int FeatureProfileID, bool ConferenceUser) {
                UsersRow row = ((UsersRow)(this.NewRow()));
                row.ItemArray = new object[] { bDefaultFwd, bSuppressOwnNumber, bSecondaryCallEnabled, bForwardSecondaryCall, bEnablePhoneCallList, bRedialImmediately, DefaultFwdNumber, MaxRedialListLen, MaxPhoneCallListLen, EMailAddress, ObleRoPin, bAutoLogin, bFwdOnBusy, bFwdOnNoAnswer, FwdOnBusyNumber, FwdOnNoAnswerNumber, FwdOnNoAnswerTimeout, VoiceMailFile, MaxVoiceMailRecLen, NewVoicemail, LastFailedPINAuth, NumFailedPINAuth, CodecG711, CodecG729, CodecT38, RecordingCodec, UserID, LoginDeviceType, RIEnabled, RIUsePIN, RIPIN, EnableParallelCalls, MobileExtensionEnabled, NumberMobilePhone, IpPbxPassword, UserMediaEncryptionType, CodecG722, RecordingWizard, VoiceMessageQuotaHandling, VoiceTranscriptionEnabled, AutoLoginPhone, AutoLogin, Name, Comment, FileFolderEntry, UserFileFolder, UserFileNames, Users, UserData, UserNTAccounts, ScriptPath, Row, Count, FeatureProfileID, ConferenceUser };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UsersDataTable cln = ((UsersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UsersDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnbDefaultFwd = base.Columns["bDefaultFwd"];
                this.columnbSuppressOwnNumber = base.Columns["bSuppressOwnNumber"];
                this.columnbSecondaryCallEnabled = base.Columns["bSecondaryCallEnabled"];
                this.columnbForwardSecondaryCall = base.Columns["bForwardSecondaryCall"];
                this.columnbEnablePhoneCallList = base.Columns["bEnablePhoneCallList"];
                this.columnbRedialImmediately = base.Columns["bRedialImmediately"];
                this.columnDefaultFwdNumber = base.Columns["DefaultFwdNumber"];
                this.columnMaxRedialListLen = base.Columns["MaxRedialListLen"];
                this.columnMaxPhoneCallListLen = base.Columns["MaxPhoneCallListLen"];
                this.columnEMailAddress = base.Columns["EMailAddress"];
                this.columnObleRoPin = base.Columns["ObleRoPin"];
                this.columnbAutoLogin = base.Columns["bAutoLogin"];
                this.columnbFwdOnBusy = base.Columns["bFwdOnBusy"];
                this.columnbFwdOnNoAnswer = base.Columns["bFwdOnNoAnswer"];
                this.columnFwdOnBusyNumber = base.Columns["FwdOnBusyNumber"];
                this.columnFwdOnNoAnswerNumber = base.Columns["FwdOnNoAnswerNumber"];
                this.columnFwdOnNoAnswerTimeout = base.Columns["FwdOnNoAnswerTimeout"];
                this.columnVoiceMailFile = base.Columns["VoiceMailFile"];
                this.columnMaxVoiceMailRecLen = base.Columns["MaxVoiceMailRecLen"];
                this.columnNewVoicemail = base.Columns["NewVoicemail"];
                this.columnLastFailedPINAuth = base.Columns["LastFailedPINAuth"];
                this.columnNumFailedPINAuth = base.Columns["NumFailedPINAuth"];
                this.columnCodecG711 = base.Columns["CodecG711"];
                this.columnCodecG729 = base.Columns["CodecG729"];
                this.columnCodecT38 = base.Columns["CodecT38"];
                this.columnRecordingCodec = base.Columns["RecordingCodec"];
                this.columnUserID = base.Columns["UserID"];
                this.columnLoginDeviceType = base.Columns["LoginDeviceType"];
                this.columnRIEnabled = base.Columns["RIEnabled"];
                this.columnRIUsePIN = base.Columns["RIUsePIN"];
                this.columnRIPIN = base.Columns["RIPIN"];
                this.columnEnableParallelCalls = base.Columns["EnableParallelCalls"];
                this.columnMobileExtensionEnabled = base.Columns["MobileExtensionEnabled"];
                this.columnNumberMobilePhone = base.Columns["NumberMobilePhone"];
                this.columnIpPbxPassword = base.Columns["IpPbxPassword"];
                this.columnUserMediaEncryptionType = base.Columns["UserMediaEncryptionType"];
                this.columnCodecG722 = base.Columns["CodecG722"];
                this.columnRecordingWizard = base.Columns["RecordingWizard"];
                this.columnVoiceMessageQuotaHandling = base.Columns["VoiceMessageQuotaHandling"];
                this.columnVoiceTranscriptionEnabled = base.Columns["VoiceTranscriptionEnabled"];
                this.columnAutoLoginPhone = base.Columns["AutoLoginPhone"];
                this.columnAutoLogin = base.Columns["AutoLogin"];
                this.columnName = base.Columns["Name"];
                this.columnComment = base.Columns["Comment"];
                this.columnFileFolderEntry = base.Columns["FileFolderEntry"];
                this.columnUserFileFolder = base.Columns["UserFileFolder"];
                this.columnUserFileNames = base.Columns["UserFileNames"];
                this.columnUsers = base.Columns["Users"];
                this.columnUserData = base.Columns["UserData"];
                this.columnUserNTAccounts = base.Columns["UserNTAccounts"];
                this.columnScriptPath = base.Columns["ScriptPath"];
                this.columnRow = base.Columns["Row"];
                this.columnCount = base.Columns["Count"];
                this.columnFeatureProfileID = base.Columns["FeatureProfileID"];
                this.columnConferenceUser = base.Columns["ConferenceUser"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnbDefaultFwd = new global::System.Data.DataColumn("bDefaultFwd", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbDefaultFwd);
                this.columnbSuppressOwnNumber = new global::System.Data.DataColumn("bSuppressOwnNumber", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbSuppressOwnNumber);
                this.columnbSecondaryCallEnabled = new global::System.Data.DataColumn("bSecondaryCallEnabled", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbSecondaryCallEnabled);
                this.columnbForwardSecondaryCall = new global::System.Data.DataColumn("bForwardSecondaryCall", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbForwardSecondaryCall);
                this.columnbEnablePhoneCallList = new global::System.Data.DataColumn("bEnablePhoneCallList", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbEnablePhoneCallList);
                this.columnbRedialImmediately = new global::System.Data.DataColumn("bRedialImmediately", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbRedialImmediately);
                this.columnDefaultFwdNumber = new global::System.Data.DataColumn("DefaultFwdNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultFwdNumber);
                this.columnMaxRedialListLen = new global::System.Data.DataColumn("MaxRedialListLen", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxRedialListLen);
                this.columnMaxPhoneCallListLen = new global::System.Data.DataColumn("MaxPhoneCallListLen", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxPhoneCallListLen);
                this.columnEMailAddress = new global::System.Data.DataColumn("EMailAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEMailAddress);
                this.columnObleRoPin = new global::System.Data.DataColumn("ObleRoPin", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnObleRoPin);
                this.columnbAutoLogin = new global::System.Data.DataColumn("bAutoLogin", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbAutoLogin);
                this.columnbFwdOnBusy = new global::System.Data.DataColumn("bFwdOnBusy", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbFwdOnBusy);
                this.columnbFwdOnNoAnswer = new global::System.Data.DataColumn("bFwdOnNoAnswer", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbFwdOnNoAnswer);
                this.columnFwdOnBusyNumber = new global::System.Data.DataColumn("FwdOnBusyNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFwdOnBusyNumber);
                this.columnFwdOnNoAnswerNumber = new global::System.Data.DataColumn("FwdOnNoAnswerNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFwdOnNoAnswerNumber);
                this.columnFwdOnNoAnswerTimeout = new global::System.Data.DataColumn("FwdOnNoAnswerTimeout", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFwdOnNoAnswerTimeout);
                this.columnVoiceMailFile = new global::System.Data.DataColumn("VoiceMailFile", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceMailFile);
                this.columnMaxVoiceMailRecLen = new global::System.Data.DataColumn("MaxVoiceMailRecLen", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxVoiceMailRecLen);
                this.columnNewVoicemail = new global::System.Data.DataColumn("NewVoicemail", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNewVoicemail);
                this.columnLastFailedPINAuth = new global::System.Data.DataColumn("LastFailedPINAuth", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastFailedPINAuth);
                this.columnNumFailedPINAuth = new global::System.Data.DataColumn("NumFailedPINAuth", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumFailedPINAuth);
                this.columnCodecG711 = new global::System.Data.DataColumn("CodecG711", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG711);
                this.columnCodecG729 = new global::System.Data.DataColumn("CodecG729", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG729);
                this.columnCodecT38 = new global::System.Data.DataColumn("CodecT38", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecT38);
                this.columnRecordingCodec = new global::System.Data.DataColumn("RecordingCodec", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordingCodec);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnLoginDeviceType = new global::System.Data.DataColumn("LoginDeviceType", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLoginDeviceType);
                this.columnRIEnabled = new global::System.Data.DataColumn("RIEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIEnabled);
                this.columnRIUsePIN = new global::System.Data.DataColumn("RIUsePIN", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUsePIN);
                this.columnRIPIN = new global::System.Data.DataColumn("RIPIN", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIPIN);
                this.columnEnableParallelCalls = new global::System.Data.DataColumn("EnableParallelCalls", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnableParallelCalls);
                this.columnMobileExtensionEnabled = new global::System.Data.DataColumn("MobileExtensionEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobileExtensionEnabled);
                this.columnNumberMobilePhone = new global::System.Data.DataColumn("NumberMobilePhone", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumberMobilePhone);
                this.columnIpPbxPassword = new global::System.Data.DataColumn("IpPbxPassword", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIpPbxPassword);
                this.columnUserMediaEncryptionType = new global::System.Data.DataColumn("UserMediaEncryptionType", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserMediaEncryptionType);
                this.columnCodecG722 = new global::System.Data.DataColumn("CodecG722", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG722);
                this.columnRecordingWizard = new global::System.Data.DataColumn("RecordingWizard", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordingWizard);
                this.columnVoiceMessageQuotaHandling = new global::System.Data.DataColumn("VoiceMessageQuotaHandling", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceMessageQuotaHandling);
                this.columnVoiceTranscriptionEnabled = new global::System.Data.DataColumn("VoiceTranscriptionEnabled", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceTranscriptionEnabled);
                this.columnAutoLoginPhone = new global::System.Data.DataColumn("AutoLoginPhone", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoLoginPhone);
                this.columnAutoLogin = new global::System.Data.DataColumn("AutoLogin", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoLogin);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnFileFolderEntry = new global::System.Data.DataColumn("FileFolderEntry", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileFolderEntry);
                this.columnUserFileFolder = new global::System.Data.DataColumn("UserFileFolder", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFileFolder);
                this.columnUserFileNames = new global::System.Data.DataColumn("UserFileNames", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFileNames);
                this.columnUsers = new global::System.Data.DataColumn("Users", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsers);
                this.columnUserData = new global::System.Data.DataColumn("UserData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserData);
                this.columnUserNTAccounts = new global::System.Data.DataColumn("UserNTAccounts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserNTAccounts);
                this.columnScriptPath = new global::System.Data.DataColumn("ScriptPath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnScriptPath);
                this.columnRow = new global::System.Data.DataColumn("Row", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRow);
                this.columnCount = new global::System.Data.DataColumn("Count", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCount);
                this.columnFeatureProfileID = new global::System.Data.DataColumn("FeatureProfileID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFeatureProfileID);
                this.columnConferenceUser = new global::System.Data.DataColumn("ConferenceUser", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConferenceUser);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow NewUsersRow() { return ((UsersRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UsersRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UsersRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UsersRowChanged != null)) { this.UsersRowChanged(this, new UsersRowChangeEvent(((UsersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UsersRowChanging != null)) { this.UsersRowChanging(this, new UsersRowChangeEvent(((UsersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UsersRowDeleted != null)) { this.UsersRowDeleted(this, new UsersRowChangeEvent(((UsersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UsersRowDeleting != null)) { this.UsersRowDeleting(this, new UsersRowChangeEvent(((UsersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUsersRow(UsersRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UsersRow : global::System.Data.DataRow {
            private UsersDataTable tableUsers;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UsersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUsers = ((UsersDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bDefaultFwd {
                get {
                    try { return ((short)(this[this.tableUsers.bDefaultFwdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bDefaultFwd' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bDefaultFwdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bSuppressOwnNumber {
                get {
                    try { return ((short)(this[this.tableUsers.bSuppressOwnNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bSuppressOwnNumber' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bSuppressOwnNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bSecondaryCallEnabled {
                get {
                    try { return ((short)(this[this.tableUsers.bSecondaryCallEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bSecondaryCallEnabled' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bSecondaryCallEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bForwardSecondaryCall {
                get {
                    try { return ((short)(this[this.tableUsers.bForwardSecondaryCallColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bForwardSecondaryCall' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bForwardSecondaryCallColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bEnablePhoneCallList {
                get {
                    try { return ((short)(this[this.tableUsers.bEnablePhoneCallListColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bEnablePhoneCallList' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bEnablePhoneCallListColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bRedialImmediately {
                get {
                    try { return ((short)(this[this.tableUsers.bRedialImmediatelyColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bRedialImmediately' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bRedialImmediatelyColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultFwdNumber {
                get {
                    try { return ((string)(this[this.tableUsers.DefaultFwdNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultFwdNumber' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.DefaultFwdNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxRedialListLen {
                get {
                    try { return ((int)(this[this.tableUsers.MaxRedialListLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxRedialListLen' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.MaxRedialListLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxPhoneCallListLen {
                get {
                    try { return ((int)(this[this.tableUsers.MaxPhoneCallListLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxPhoneCallListLen' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.MaxPhoneCallListLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EMailAddress {
                get {
                    try { return ((string)(this[this.tableUsers.EMailAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EMailAddress' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.EMailAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObleRoPin {
                get {
                    try { return ((string)(this[this.tableUsers.ObleRoPinColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ObleRoPin' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.ObleRoPinColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bAutoLogin {
                get {
                    try { return ((bool)(this[this.tableUsers.bAutoLoginColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bAutoLogin' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bAutoLoginColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bFwdOnBusy {
                get {
                    try { return ((short)(this[this.tableUsers.bFwdOnBusyColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bFwdOnBusy' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bFwdOnBusyColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bFwdOnNoAnswer {
                get {
                    try { return ((short)(this[this.tableUsers.bFwdOnNoAnswerColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bFwdOnNoAnswer' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.bFwdOnNoAnswerColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FwdOnBusyNumber {
                get {
                    try { return ((string)(this[this.tableUsers.FwdOnBusyNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FwdOnBusyNumber' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.FwdOnBusyNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FwdOnNoAnswerNumber {
                get {
                    try { return ((string)(this[this.tableUsers.FwdOnNoAnswerNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FwdOnNoAnswerNumber' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.FwdOnNoAnswerNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int FwdOnNoAnswerTimeout {
                get {
                    try { return ((int)(this[this.tableUsers.FwdOnNoAnswerTimeoutColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FwdOnNoAnswerTimeout' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.FwdOnNoAnswerTimeoutColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VoiceMailFile {
                get {
                    try { return ((string)(this[this.tableUsers.VoiceMailFileColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMailFile' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.VoiceMailFileColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxVoiceMailRecLen {
                get {
                    try { return ((int)(this[this.tableUsers.MaxVoiceMailRecLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxVoiceMailRecLen' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.MaxVoiceMailRecLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NewVoicemail {
                get {
                    try { return ((int)(this[this.tableUsers.NewVoicemailColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NewVoicemail' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.NewVoicemailColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime LastFailedPINAuth {
                get {
                    try { return ((global::System.DateTime)(this[this.tableUsers.LastFailedPINAuthColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LastFailedPINAuth' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.LastFailedPINAuthColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NumFailedPINAuth {
                get {
                    try { return ((int)(this[this.tableUsers.NumFailedPINAuthColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumFailedPINAuth' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.NumFailedPINAuthColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG711 {
                get {
                    try { return ((bool)(this[this.tableUsers.CodecG711Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG711' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.CodecG711Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG729 {
                get {
                    try { return ((bool)(this[this.tableUsers.CodecG729Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG729' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.CodecG729Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecT38 {
                get {
                    try { return ((bool)(this[this.tableUsers.CodecT38Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecT38' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.CodecT38Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte RecordingCodec {
                get {
                    try { return ((byte)(this[this.tableUsers.RecordingCodecColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecordingCodec' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.RecordingCodecColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUsers.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte LoginDeviceType {
                get {
                    try { return ((byte)(this[this.tableUsers.LoginDeviceTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LoginDeviceType' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.LoginDeviceTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RIEnabled {
                get {
                    try { return ((bool)(this[this.tableUsers.RIEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIEnabled' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.RIEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RIUsePIN {
                get {
                    try { return ((bool)(this[this.tableUsers.RIUsePINColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIUsePIN' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.RIUsePINColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] RIPIN {
                get {
                    try { return ((byte[])(this[this.tableUsers.RIPINColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIPIN' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.RIPINColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EnableParallelCalls {
                get {
                    try { return ((bool)(this[this.tableUsers.EnableParallelCallsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EnableParallelCalls' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.EnableParallelCallsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool MobileExtensionEnabled {
                get {
                    try { return ((bool)(this[this.tableUsers.MobileExtensionEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MobileExtensionEnabled' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.MobileExtensionEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumberMobilePhone {
                get {
                    try { return ((string)(this[this.tableUsers.NumberMobilePhoneColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumberMobilePhone' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.NumberMobilePhoneColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] IpPbxPassword {
                get {
                    try { return ((byte[])(this[this.tableUsers.IpPbxPasswordColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IpPbxPassword' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.IpPbxPasswordColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short UserMediaEncryptionType {
                get {
                    try { return ((short)(this[this.tableUsers.UserMediaEncryptionTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserMediaEncryptionType' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UserMediaEncryptionTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG722 {
                get {
                    try { return ((bool)(this[this.tableUsers.CodecG722Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG722' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.CodecG722Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RecordingWizard {
                get {
                    try { return ((bool)(this[this.tableUsers.RecordingWizardColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecordingWizard' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.RecordingWizardColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int VoiceMessageQuotaHandling {
                get {
                    try { return ((int)(this[this.tableUsers.VoiceMessageQuotaHandlingColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMessageQuotaHandling' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.VoiceMessageQuotaHandlingColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int VoiceTranscriptionEnabled {
                get {
                    try { return ((int)(this[this.tableUsers.VoiceTranscriptionEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceTranscriptionEnabled' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.VoiceTranscriptionEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AutoLoginPhone {
                get {
                    try { return ((string)(this[this.tableUsers.AutoLoginPhoneColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AutoLoginPhone' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.AutoLoginPhoneColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool AutoLogin {
                get {
                    try { return ((bool)(this[this.tableUsers.AutoLoginColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AutoLogin' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.AutoLoginColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tableUsers.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try { return ((string)(this[this.tableUsers.CommentColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Comment' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.CommentColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileFolderEntry {
                get {
                    try { return ((string)(this[this.tableUsers.FileFolderEntryColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileFolderEntry' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.FileFolderEntryColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserFileFolder {
                get {
                    try { return ((string)(this[this.tableUsers.UserFileFolderColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserFileFolder' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UserFileFolderColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserFileNames {
                get {
                    try { return ((string)(this[this.tableUsers.UserFileNamesColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserFileNames' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UserFileNamesColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Users {
                get {
                    try { return ((string)(this[this.tableUsers.UsersColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Users' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UsersColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserData {
                get {
                    try { return ((string)(this[this.tableUsers.UserDataColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserData' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UserDataColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserNTAccounts {
                get {
                    try { return ((string)(this[this.tableUsers.UserNTAccountsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserNTAccounts' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.UserNTAccountsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ScriptPath {
                get {
                    try { return ((string)(this[this.tableUsers.ScriptPathColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ScriptPath' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.ScriptPathColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Row {
                get {
                    try { return ((string)(this[this.tableUsers.RowColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Row' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.RowColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Count {
                get {
                    try { return ((string)(this[this.tableUsers.CountColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Count' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.CountColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int FeatureProfileID {
                get {
                    try { return ((int)(this[this.tableUsers.FeatureProfileIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FeatureProfileID' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.FeatureProfileIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ConferenceUser {
                get {
                    try { return ((bool)(this[this.tableUsers.ConferenceUserColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ConferenceUser' in table 'Users' is DBNull.", e); }
                }
                set { this[this.tableUsers.ConferenceUserColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbDefaultFwdNull() { return this.IsNull(this.tableUsers.bDefaultFwdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbDefaultFwdNull() { this[this.tableUsers.bDefaultFwdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbSuppressOwnNumberNull() { return this.IsNull(this.tableUsers.bSuppressOwnNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbSuppressOwnNumberNull() { this[this.tableUsers.bSuppressOwnNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbSecondaryCallEnabledNull() { return this.IsNull(this.tableUsers.bSecondaryCallEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbSecondaryCallEnabledNull() { this[this.tableUsers.bSecondaryCallEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbForwardSecondaryCallNull() { return this.IsNull(this.tableUsers.bForwardSecondaryCallColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbForwardSecondaryCallNull() { this[this.tableUsers.bForwardSecondaryCallColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbEnablePhoneCallListNull() { return this.IsNull(this.tableUsers.bEnablePhoneCallListColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbEnablePhoneCallListNull() { this[this.tableUsers.bEnablePhoneCallListColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbRedialImmediatelyNull() { return this.IsNull(this.tableUsers.bRedialImmediatelyColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbRedialImmediatelyNull() { this[this.tableUsers.bRedialImmediatelyColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultFwdNumberNull() { return this.IsNull(this.tableUsers.DefaultFwdNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultFwdNumberNull() { this[this.tableUsers.DefaultFwdNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxRedialListLenNull() { return this.IsNull(this.tableUsers.MaxRedialListLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxRedialListLenNull() { this[this.tableUsers.MaxRedialListLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxPhoneCallListLenNull() { return this.IsNull(this.tableUsers.MaxPhoneCallListLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxPhoneCallListLenNull() { this[this.tableUsers.MaxPhoneCallListLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEMailAddressNull() { return this.IsNull(this.tableUsers.EMailAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEMailAddressNull() { this[this.tableUsers.EMailAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObleRoPinNull() { return this.IsNull(this.tableUsers.ObleRoPinColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObleRoPinNull() { this[this.tableUsers.ObleRoPinColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbAutoLoginNull() { return this.IsNull(this.tableUsers.bAutoLoginColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbAutoLoginNull() { this[this.tableUsers.bAutoLoginColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbFwdOnBusyNull() { return this.IsNull(this.tableUsers.bFwdOnBusyColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbFwdOnBusyNull() { this[this.tableUsers.bFwdOnBusyColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbFwdOnNoAnswerNull() { return this.IsNull(this.tableUsers.bFwdOnNoAnswerColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbFwdOnNoAnswerNull() { this[this.tableUsers.bFwdOnNoAnswerColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFwdOnBusyNumberNull() { return this.IsNull(this.tableUsers.FwdOnBusyNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFwdOnBusyNumberNull() { this[this.tableUsers.FwdOnBusyNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFwdOnNoAnswerNumberNull() { return this.IsNull(this.tableUsers.FwdOnNoAnswerNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFwdOnNoAnswerNumberNull() { this[this.tableUsers.FwdOnNoAnswerNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFwdOnNoAnswerTimeoutNull() { return this.IsNull(this.tableUsers.FwdOnNoAnswerTimeoutColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFwdOnNoAnswerTimeoutNull() { this[this.tableUsers.FwdOnNoAnswerTimeoutColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMailFileNull() { return this.IsNull(this.tableUsers.VoiceMailFileColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMailFileNull() { this[this.tableUsers.VoiceMailFileColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxVoiceMailRecLenNull() { return this.IsNull(this.tableUsers.MaxVoiceMailRecLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxVoiceMailRecLenNull() { this[this.tableUsers.MaxVoiceMailRecLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNewVoicemailNull() { return this.IsNull(this.tableUsers.NewVoicemailColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNewVoicemailNull() { this[this.tableUsers.NewVoicemailColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastFailedPINAuthNull() { return this.IsNull(this.tableUsers.LastFailedPINAuthColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastFailedPINAuthNull() { this[this.tableUsers.LastFailedPINAuthColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumFailedPINAuthNull() { return this.IsNull(this.tableUsers.NumFailedPINAuthColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumFailedPINAuthNull() { this[this.tableUsers.NumFailedPINAuthColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG711Null() { return this.IsNull(this.tableUsers.CodecG711Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG711Null() { this[this.tableUsers.CodecG711Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG729Null() { return this.IsNull(this.tableUsers.CodecG729Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG729Null() { this[this.tableUsers.CodecG729Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecT38Null() { return this.IsNull(this.tableUsers.CodecT38Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecT38Null() { this[this.tableUsers.CodecT38Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecordingCodecNull() { return this.IsNull(this.tableUsers.RecordingCodecColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecordingCodecNull() { this[this.tableUsers.RecordingCodecColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUsers.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUsers.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLoginDeviceTypeNull() { return this.IsNull(this.tableUsers.LoginDeviceTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLoginDeviceTypeNull() { this[this.tableUsers.LoginDeviceTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIEnabledNull() { return this.IsNull(this.tableUsers.RIEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIEnabledNull() { this[this.tableUsers.RIEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIUsePINNull() { return this.IsNull(this.tableUsers.RIUsePINColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIUsePINNull() { this[this.tableUsers.RIUsePINColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIPINNull() { return this.IsNull(this.tableUsers.RIPINColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIPINNull() { this[this.tableUsers.RIPINColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnableParallelCallsNull() { return this.IsNull(this.tableUsers.EnableParallelCallsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEnableParallelCallsNull() { this[this.tableUsers.EnableParallelCallsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMobileExtensionEnabledNull() { return this.IsNull(this.tableUsers.MobileExtensionEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMobileExtensionEnabledNull() { this[this.tableUsers.MobileExtensionEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberMobilePhoneNull() { return this.IsNull(this.tableUsers.NumberMobilePhoneColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberMobilePhoneNull() { this[this.tableUsers.NumberMobilePhoneColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIpPbxPasswordNull() { return this.IsNull(this.tableUsers.IpPbxPasswordColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIpPbxPasswordNull() { this[this.tableUsers.IpPbxPasswordColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserMediaEncryptionTypeNull() { return this.IsNull(this.tableUsers.UserMediaEncryptionTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserMediaEncryptionTypeNull() { this[this.tableUsers.UserMediaEncryptionTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG722Null() { return this.IsNull(this.tableUsers.CodecG722Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG722Null() { this[this.tableUsers.CodecG722Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecordingWizardNull() { return this.IsNull(this.tableUsers.RecordingWizardColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecordingWizardNull() { this[this.tableUsers.RecordingWizardColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMessageQuotaHandlingNull() { return this.IsNull(this.tableUsers.VoiceMessageQuotaHandlingColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMessageQuotaHandlingNull() { this[this.tableUsers.VoiceMessageQuotaHandlingColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceTranscriptionEnabledNull() { return this.IsNull(this.tableUsers.VoiceTranscriptionEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceTranscriptionEnabledNull() { this[this.tableUsers.VoiceTranscriptionEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAutoLoginPhoneNull() { return this.IsNull(this.tableUsers.AutoLoginPhoneColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAutoLoginPhoneNull() { this[this.tableUsers.AutoLoginPhoneColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAutoLoginNull() { return this.IsNull(this.tableUsers.AutoLoginColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAutoLoginNull() { this[this.tableUsers.AutoLoginColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tableUsers.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tableUsers.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() { return this.IsNull(this.tableUsers.CommentColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() { this[this.tableUsers.CommentColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileFolderEntryNull() { return this.IsNull(this.tableUsers.FileFolderEntryColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileFolderEntryNull() { this[this.tableUsers.FileFolderEntryColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserFileFolderNull() { return this.IsNull(this.tableUsers.UserFileFolderColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserFileFolderNull() { this[this.tableUsers.UserFileFolderColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserFileNamesNull() { return this.IsNull(this.tableUsers.UserFileNamesColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserFileNamesNull() { this[this.tableUsers.UserFileNamesColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUsersNull() { return this.IsNull(this.tableUsers.UsersColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUsersNull() { this[this.tableUsers.UsersColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserDataNull() { return this.IsNull(this.tableUsers.UserDataColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserDataNull() { this[this.tableUsers.UserDataColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserNTAccountsNull() { return this.IsNull(this.tableUsers.UserNTAccountsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserNTAccountsNull() { this[this.tableUsers.UserNTAccountsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsScriptPathNull() { return this.IsNull(this.tableUsers.ScriptPathColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetScriptPathNull() { this[this.tableUsers.ScriptPathColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRowNull() { return this.IsNull(this.tableUsers.RowColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRowNull() { this[this.tableUsers.RowColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCountNull() { return this.IsNull(this.tableUsers.CountColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCountNull() { this[this.tableUsers.CountColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFeatureProfileIDNull() { return this.IsNull(this.tableUsers.FeatureProfileIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFeatureProfileIDNull() { this[this.tableUsers.FeatureProfileIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConferenceUserNull() { return this.IsNull(this.tableUsers.ConferenceUserColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConferenceUserNull() { this[this.tableUsers.ConferenceUserColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesRow[] GetCurrentUserDevicesRows() {
                if ((this.Table.ChildRelations["Users_CurrentUserDevices"] == null)) { return new CurrentUserDevicesRow[0]; }
                return ((CurrentUserDevicesRow[])(base.GetChildRows(this.Table.ChildRelations["Users_CurrentUserDevices"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingRow[] GetFaxForwardingRows() {
                if ((this.Table.ChildRelations["Users_FaxForwarding"] == null)) { return new FaxForwardingRow[0]; }
                return ((FaxForwardingRow[])(base.GetChildRows(this.Table.ChildRelations["Users_FaxForwarding"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersRow[] GetInternalNumbersRows() {
                if ((this.Table.ChildRelations["Users_InternalNumbers"] == null)) { return new InternalNumbersRow[0]; }
                return ((InternalNumbersRow[])(base.GetChildRows(this.Table.ChildRelations["Users_InternalNumbers"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipRow[] GetMembershipRows() {
                if ((this.Table.ChildRelations["Users_Membership"] == null)) { return new MembershipRow[0]; }
                return ((MembershipRow[])(base.GetChildRows(this.Table.ChildRelations["Users_Membership"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsRow[] GetParallelCallsRows() {
                if ((this.Table.ChildRelations["Users_ParallelCalls"] == null)) { return new ParallelCallsRow[0]; }
                return ((ParallelCallsRow[])(base.GetChildRows(this.Table.ChildRelations["Users_ParallelCalls"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookRow[] GetPhoneBookRows() {
                if ((this.Table.ChildRelations["Users_PhoneBook"] == null)) { return new PhoneBookRow[0]; }
                return ((PhoneBookRow[])(base.GetChildRows(this.Table.ChildRelations["Users_PhoneBook"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersRow[] GetSubstitutedNumbersRows() {
                if ((this.Table.ChildRelations["Users_SubstitutedNumbers"] == null)) { return new SubstitutedNumbersRow[0]; }
                return ((SubstitutedNumbersRow[])(base.GetChildRows(this.Table.ChildRelations["Users_SubstitutedNumbers"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesRow[] GetUserEmailAddressesRows() {
                if ((this.Table.ChildRelations["Users_UserEmailAddresses"] == null)) { return new UserEmailAddressesRow[0]; }
                return ((UserEmailAddressesRow[])(base.GetChildRows(this.Table.ChildRelations["Users_UserEmailAddresses"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesRow[] GetUserFileNamesRows() {
                if ((this.Table.ChildRelations["Users_UserFileNames"] == null)) { return new UserFileNamesRow[0]; }
                return ((UserFileNamesRow[])(base.GetChildRows(this.Table.ChildRelations["Users_UserFileNames"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersRow[] GetUserIntrusionNumbersRows() {
                if ((this.Table.ChildRelations["Users_UserIntrusionNumbers"] == null)) { return new UserIntrusionNumbersRow[0]; }
                return ((UserIntrusionNumbersRow[])(base.GetChildRows(this.Table.ChildRelations["Users_UserIntrusionNumbers"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsRow[] GetUserNTAccountsRows() {
                if ((this.Table.ChildRelations["Users_UserNTAccounts"] == null)) { return new UserNTAccountsRow[0]; }
                return ((UserNTAccountsRow[])(base.GetChildRows(this.Table.ChildRelations["Users_UserNTAccounts"])));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsRow[] GetUserSituationsRows() {
                if ((this.Table.ChildRelations["Users_UserSituations"] == null)) { return new UserSituationsRow[0]; }
                return ((UserSituationsRow[])(base.GetChildRows(this.Table.ChildRelations["Users_UserSituations"])));
            }
        }
        public class UsersRowChangeEvent : global::System.EventArgs {
            private UsersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRowChangeEvent(UsersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class FileFolderEntryDataTable : global::System.Data.TypedTableBase<FileFolderEntryRow> {
            private global::System.Data.DataColumn columnFileFolderEntry;
            private global::System.Data.DataColumn columnUserFileFolder;
            private global::System.Data.DataColumn columnUserFileNames;
            private global::System.Data.DataColumn columnUsers;
            private global::System.Data.DataColumn columnUserData;
            private global::System.Data.DataColumn columnUserNTAccounts;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnFileData;
            private global::System.Data.DataColumn columnFileName;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnFileId;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileFolderEntryDataTable() {
                this.TableName = "FileFolderEntry";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FileFolderEntryDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected FileFolderEntryDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileFolderEntryColumn { get { return this.columnFileFolderEntry; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserFileFolderColumn { get { return this.columnUserFileFolder; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserFileNamesColumn { get { return this.columnUserFileNames; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UsersColumn { get { return this.columnUsers; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserDataColumn { get { return this.columnUserData; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserNTAccountsColumn { get { return this.columnUserNTAccounts; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileDataColumn { get { return this.columnFileData; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileNameColumn { get { return this.columnFileName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileIdColumn { get { return this.columnFileId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileFolderEntryRow this[int index] { get { return ((FileFolderEntryRow)(this.Rows[index])); } }
            public event FileFolderEntryRowChangeEventHandler FileFolderEntryRowChanging;
            public event FileFolderEntryRowChangeEventHandler FileFolderEntryRowChanged;
            public event FileFolderEntryRowChangeEventHandler FileFolderEntryRowDeleting;
            public event FileFolderEntryRowChangeEventHandler FileFolderEntryRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddFileFolderEntryRow(FileFolderEntryRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileFolderEntryRow AddFileFolderEntryRow(string FileFolderEntry, string UserFileFolder, string UserFileNames, string Users, string UserData, string UserNTAccounts, int UserID, byte[] FileData, string FileName, string Name, int FileId) {
                FileFolderEntryRow row = ((FileFolderEntryRow)(this.NewRow()));
                row.ItemArray = new object[] { FileFolderEntry, UserFileFolder, UserFileNames, Users, UserData, UserNTAccounts, UserID, FileData, FileName, Name, FileId };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                FileFolderEntryDataTable cln = ((FileFolderEntryDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new FileFolderEntryDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnFileFolderEntry = base.Columns["FileFolderEntry"];
                this.columnUserFileFolder = base.Columns["UserFileFolder"];
                this.columnUserFileNames = base.Columns["UserFileNames"];
                this.columnUsers = base.Columns["Users"];
                this.columnUserData = base.Columns["UserData"];
                this.columnUserNTAccounts = base.Columns["UserNTAccounts"];
                this.columnUserID = base.Columns["UserID"];
                this.columnFileData = base.Columns["FileData"];
                this.columnFileName = base.Columns["FileName"];
                this.columnName = base.Columns["Name"];
                this.columnFileId = base.Columns["FileId"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnFileFolderEntry = new global::System.Data.DataColumn("FileFolderEntry", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileFolderEntry);
                this.columnUserFileFolder = new global::System.Data.DataColumn("UserFileFolder", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFileFolder);
                this.columnUserFileNames = new global::System.Data.DataColumn("UserFileNames", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFileNames);
                this.columnUsers = new global::System.Data.DataColumn("Users", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsers);
                this.columnUserData = new global::System.Data.DataColumn("UserData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserData);
                this.columnUserNTAccounts = new global::System.Data.DataColumn("UserNTAccounts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserNTAccounts);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnFileData = new global::System.Data.DataColumn("FileData", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileData);
                this.columnFileName = new global::System.Data.DataColumn("FileName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileName);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnFileId = new global::System.Data.DataColumn("FileId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileId);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileFolderEntryRow NewFileFolderEntryRow() { return ((FileFolderEntryRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FileFolderEntryRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(FileFolderEntryRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FileFolderEntryRowChanged != null)) { this.FileFolderEntryRowChanged(this, new FileFolderEntryRowChangeEvent(((FileFolderEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FileFolderEntryRowChanging != null)) { this.FileFolderEntryRowChanging(this, new FileFolderEntryRowChangeEvent(((FileFolderEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FileFolderEntryRowDeleted != null)) { this.FileFolderEntryRowDeleted(this, new FileFolderEntryRowChangeEvent(((FileFolderEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FileFolderEntryRowDeleting != null)) { this.FileFolderEntryRowDeleting(this, new FileFolderEntryRowChangeEvent(((FileFolderEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveFileFolderEntryRow(FileFolderEntryRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class FileFolderEntryRow : global::System.Data.DataRow {
            private FileFolderEntryDataTable tableFileFolderEntry;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FileFolderEntryRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFileFolderEntry = ((FileFolderEntryDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileFolderEntry {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.FileFolderEntryColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileFolderEntry' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.FileFolderEntryColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserFileFolder {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.UserFileFolderColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserFileFolder' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.UserFileFolderColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserFileNames {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.UserFileNamesColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserFileNames' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.UserFileNamesColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Users {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.UsersColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Users' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.UsersColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserData {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.UserDataColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserData' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.UserDataColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserNTAccounts {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.UserNTAccountsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserNTAccounts' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.UserNTAccountsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableFileFolderEntry.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] FileData {
                get {
                    try { return ((byte[])(this[this.tableFileFolderEntry.FileDataColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileData' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.FileDataColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileName {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.FileNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileName' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.FileNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tableFileFolderEntry.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int FileId {
                get {
                    try { return ((int)(this[this.tableFileFolderEntry.FileIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileId' in table 'FileFolderEntry' is DBNull.", e); }
                }
                set { this[this.tableFileFolderEntry.FileIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileFolderEntryNull() { return this.IsNull(this.tableFileFolderEntry.FileFolderEntryColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileFolderEntryNull() { this[this.tableFileFolderEntry.FileFolderEntryColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserFileFolderNull() { return this.IsNull(this.tableFileFolderEntry.UserFileFolderColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserFileFolderNull() { this[this.tableFileFolderEntry.UserFileFolderColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserFileNamesNull() { return this.IsNull(this.tableFileFolderEntry.UserFileNamesColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserFileNamesNull() { this[this.tableFileFolderEntry.UserFileNamesColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUsersNull() { return this.IsNull(this.tableFileFolderEntry.UsersColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUsersNull() { this[this.tableFileFolderEntry.UsersColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserDataNull() { return this.IsNull(this.tableFileFolderEntry.UserDataColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserDataNull() { this[this.tableFileFolderEntry.UserDataColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserNTAccountsNull() { return this.IsNull(this.tableFileFolderEntry.UserNTAccountsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserNTAccountsNull() { this[this.tableFileFolderEntry.UserNTAccountsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableFileFolderEntry.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableFileFolderEntry.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileDataNull() { return this.IsNull(this.tableFileFolderEntry.FileDataColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileDataNull() { this[this.tableFileFolderEntry.FileDataColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileNameNull() { return this.IsNull(this.tableFileFolderEntry.FileNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileNameNull() { this[this.tableFileFolderEntry.FileNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tableFileFolderEntry.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tableFileFolderEntry.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileIdNull() { return this.IsNull(this.tableFileFolderEntry.FileIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileIdNull() { this[this.tableFileFolderEntry.FileIdColumn] = global::System.Convert.DBNull; }
        }
        public class FileFolderEntryRowChangeEvent : global::System.EventArgs {
            private FileFolderEntryRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileFolderEntryRowChangeEvent(FileFolderEntryRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileFolderEntryRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserFileFolderDataTable : global::System.Data.TypedTableBase<UserFileFolderRow> {
            private global::System.Data.DataColumn columnFileId;
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileFolderDataTable() {
                this.TableName = "UserFileFolder";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserFileFolderDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserFileFolderDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileIdColumn { get { return this.columnFileId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileFolderRow this[int index] { get { return ((UserFileFolderRow)(this.Rows[index])); } }
            public event UserFileFolderRowChangeEventHandler UserFileFolderRowChanging;
            public event UserFileFolderRowChangeEventHandler UserFileFolderRowChanged;
            public event UserFileFolderRowChangeEventHandler UserFileFolderRowDeleting;
            public event UserFileFolderRowChangeEventHandler UserFileFolderRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserFileFolderRow(UserFileFolderRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileFolderRow AddUserFileFolderRow(int FileId, int UserID) {
                UserFileFolderRow row = ((UserFileFolderRow)(this.NewRow()));
                row.ItemArray = new object[] { FileId, UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserFileFolderDataTable cln = ((UserFileFolderDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserFileFolderDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnFileId = base.Columns["FileId"];
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnFileId = new global::System.Data.DataColumn("FileId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileId);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileFolderRow NewUserFileFolderRow() { return ((UserFileFolderRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserFileFolderRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserFileFolderRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserFileFolderRowChanged != null)) { this.UserFileFolderRowChanged(this, new UserFileFolderRowChangeEvent(((UserFileFolderRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserFileFolderRowChanging != null)) { this.UserFileFolderRowChanging(this, new UserFileFolderRowChangeEvent(((UserFileFolderRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserFileFolderRowDeleted != null)) { this.UserFileFolderRowDeleted(this, new UserFileFolderRowChangeEvent(((UserFileFolderRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserFileFolderRowDeleting != null)) { this.UserFileFolderRowDeleting(this, new UserFileFolderRowChangeEvent(((UserFileFolderRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserFileFolderRow(UserFileFolderRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserFileFolderRow : global::System.Data.DataRow {
            private UserFileFolderDataTable tableUserFileFolder;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserFileFolderRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserFileFolder = ((UserFileFolderDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int FileId {
                get {
                    try { return ((int)(this[this.tableUserFileFolder.FileIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileId' in table 'UserFileFolder' is DBNull.", e); }
                }
                set { this[this.tableUserFileFolder.FileIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserFileFolder.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserFileFolder' is DBNull.", e); }
                }
                set { this[this.tableUserFileFolder.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileIdNull() { return this.IsNull(this.tableUserFileFolder.FileIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileIdNull() { this[this.tableUserFileFolder.FileIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserFileFolder.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserFileFolder.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class UserFileFolderRowChangeEvent : global::System.EventArgs {
            private UserFileFolderRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileFolderRowChangeEvent(UserFileFolderRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileFolderRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public partial class UserDataDataTable : global::System.Data.TypedTableBase<UserDataRow> {
            private global::System.Data.DataColumn columnFileFolderEntry;
            private global::System.Data.DataColumn columnUserFileFolder;
            private global::System.Data.DataColumn columnUserFileNames;
            private global::System.Data.DataColumn columnUsers;
            private global::System.Data.DataColumn columnUserData;
            private global::System.Data.DataColumn columnUserNTAccounts;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnConfigData;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserDataDataTable() {
                this.TableName = "UserData";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserDataDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserDataDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileFolderEntryColumn { get { return this.columnFileFolderEntry; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserFileFolderColumn { get { return this.columnUserFileFolder; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserFileNamesColumn { get { return this.columnUserFileNames; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UsersColumn { get { return this.columnUsers; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserDataColumn { get { return this.columnUserData; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserNTAccountsColumn { get { return this.columnUserNTAccounts; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ConfigDataColumn { get { return this.columnConfigData; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserDataRow this[int index] { get { return ((UserDataRow)(this.Rows[index])); } }
            public event UserDataRowChangeEventHandler UserDataRowChanging;
            public event UserDataRowChangeEventHandler UserDataRowChanged;
            public event UserDataRowChangeEventHandler UserDataRowDeleting;
            public event UserDataRowChangeEventHandler UserDataRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserDataRow(UserDataRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserDataRow AddUserDataRow(string FileFolderEntry, string UserFileFolder, string UserFileNames, string Users, string UserData, string UserNTAccounts, int UserID, byte[] ConfigData) {
                UserDataRow row = ((UserDataRow)(this.NewRow()));
                row.ItemArray = new object[] { FileFolderEntry, UserFileFolder, UserFileNames, Users, UserData, UserNTAccounts, UserID, ConfigData };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserDataDataTable cln = ((UserDataDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserDataDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnFileFolderEntry = base.Columns["FileFolderEntry"];
                this.columnUserFileFolder = base.Columns["UserFileFolder"];
                this.columnUserFileNames = base.Columns["UserFileNames"];
                this.columnUsers = base.Columns["Users"];
                this.columnUserData = base.Columns["UserData"];
                this.columnUserNTAccounts = base.Columns["UserNTAccounts"];
                this.columnUserID = base.Columns["UserID"];
                this.columnConfigData = base.Columns["ConfigData"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnFileFolderEntry = new global::System.Data.DataColumn("FileFolderEntry", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileFolderEntry);
                this.columnUserFileFolder = new global::System.Data.DataColumn("UserFileFolder", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFileFolder);
                this.columnUserFileNames = new global::System.Data.DataColumn("UserFileNames", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFileNames);
                this.columnUsers = new global::System.Data.DataColumn("Users", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsers);
                this.columnUserData = new global::System.Data.DataColumn("UserData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserData);
                this.columnUserNTAccounts = new global::System.Data.DataColumn("UserNTAccounts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserNTAccounts);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnConfigData = new global::System.Data.DataColumn("ConfigData", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConfigData);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserDataRow NewUserDataRow() { return ((UserDataRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserDataRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserDataRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserDataRowChanged != null)) { this.UserDataRowChanged(this, new UserDataRowChangeEvent(((UserDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserDataRowChanging != null)) { this.UserDataRowChanging(this, new UserDataRowChangeEvent(((UserDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserDataRowDeleted != null)) { this.UserDataRowDeleted(this, new UserDataRowChangeEvent(((UserDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserDataRowDeleting != null)) { this.UserDataRowDeleting(this, new UserDataRowChangeEvent(((UserDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserDataRow(UserDataRow row) { this.Rows.Remove(row); }
        }
        public partial class UserDataRow : global::System.Data.DataRow {
            private UserDataDataTable tableUserData;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserDataRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserData = ((UserDataDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileFolderEntry {
                get {
                    try { return ((string)(this[this.tableUserData.FileFolderEntryColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FileFolderEntry' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.FileFolderEntryColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserFileFolder {
                get {
                    try { return ((string)(this[this.tableUserData.UserFileFolderColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserFileFolder' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.UserFileFolderColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserFileNames {
                get {
                    try { return ((string)(this[this.tableUserData.UserFileNamesColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserFileNames' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.UserFileNamesColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Users {
                get {
                    try { return ((string)(this[this.tableUserData.UsersColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Users' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.UsersColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserData {
                get {
                    try { return ((string)(this[this.tableUserData.UserDataColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserData' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.UserDataColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserNTAccounts {
                get {
                    try { return ((string)(this[this.tableUserData.UserNTAccountsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserNTAccounts' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.UserNTAccountsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserData.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] ConfigData {
                get {
                    try { return ((byte[])(this[this.tableUserData.ConfigDataColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ConfigData' in table 'UserData' is DBNull.", e); }
                }
                set { this[this.tableUserData.ConfigDataColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileFolderEntryNull() { return this.IsNull(this.tableUserData.FileFolderEntryColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileFolderEntryNull() { this[this.tableUserData.FileFolderEntryColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserFileFolderNull() { return this.IsNull(this.tableUserData.UserFileFolderColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserFileFolderNull() { this[this.tableUserData.UserFileFolderColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserFileNamesNull() { return this.IsNull(this.tableUserData.UserFileNamesColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserFileNamesNull() { this[this.tableUserData.UserFileNamesColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUsersNull() { return this.IsNull(this.tableUserData.UsersColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUsersNull() { this[this.tableUserData.UsersColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserDataNull() { return this.IsNull(this.tableUserData.UserDataColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserDataNull() { this[this.tableUserData.UserDataColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserNTAccountsNull() { return this.IsNull(this.tableUserData.UserNTAccountsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserNTAccountsNull() { this[this.tableUserData.UserNTAccountsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserData.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserData.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConfigDataNull() { return this.IsNull(this.tableUserData.ConfigDataColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConfigDataNull() { this[this.tableUserData.ConfigDataColumn] = global::System.Convert.DBNull; }
        }
        public class UserDataRowChangeEvent : global::System.EventArgs {
            private UserDataRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserDataRowChangeEvent(UserDataRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserDataRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserNTAccountsDataTable : global::System.Data.TypedTableBase<UserNTAccountsRow> {
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnNTAccount;
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnRow;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsDataTable() {
                this.TableName = "UserNTAccounts";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserNTAccountsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserNTAccountsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NTAccountColumn { get { return this.columnNTAccount; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RowColumn { get { return this.columnRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsRow this[int index] { get { return ((UserNTAccountsRow)(this.Rows[index])); } }
            public event UserNTAccountsRowChangeEventHandler UserNTAccountsRowChanging;
            public event UserNTAccountsRowChangeEventHandler UserNTAccountsRowChanged;
            public event UserNTAccountsRowChangeEventHandler UserNTAccountsRowDeleting;
            public event UserNTAccountsRowChangeEventHandler UserNTAccountsRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserNTAccountsRow(UserNTAccountsRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsRow AddUserNTAccountsRow(int UserID, string NTAccount, int EntryID, string Row) {
                UserNTAccountsRow row = ((UserNTAccountsRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID, NTAccount, EntryID, Row };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserNTAccountsDataTable cln = ((UserNTAccountsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserNTAccountsDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
                this.columnNTAccount = base.Columns["NTAccount"];
                this.columnEntryID = base.Columns["EntryID"];
                this.columnRow = base.Columns["Row"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnNTAccount = new global::System.Data.DataColumn("NTAccount", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNTAccount);
                this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntryID);
                this.columnRow = new global::System.Data.DataColumn("Row", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRow);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsRow NewUserNTAccountsRow() { return ((UserNTAccountsRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserNTAccountsRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserNTAccountsRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserNTAccountsRowChanged != null)) { this.UserNTAccountsRowChanged(this, new UserNTAccountsRowChangeEvent(((UserNTAccountsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserNTAccountsRowChanging != null)) { this.UserNTAccountsRowChanging(this, new UserNTAccountsRowChangeEvent(((UserNTAccountsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserNTAccountsRowDeleted != null)) { this.UserNTAccountsRowDeleted(this, new UserNTAccountsRowChangeEvent(((UserNTAccountsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserNTAccountsRowDeleting != null)) { this.UserNTAccountsRowDeleting(this, new UserNTAccountsRowChangeEvent(((UserNTAccountsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserNTAccountsRow(UserNTAccountsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserNTAccountsRow : global::System.Data.DataRow {
            private UserNTAccountsDataTable tableUserNTAccounts;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserNTAccountsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserNTAccounts = ((UserNTAccountsDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserNTAccounts.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserNTAccounts' is DBNull.", e); }
                }
                set { this[this.tableUserNTAccounts.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NTAccount {
                get {
                    try { return ((string)(this[this.tableUserNTAccounts.NTAccountColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NTAccount' in table 'UserNTAccounts' is DBNull.", e); }
                }
                set { this[this.tableUserNTAccounts.NTAccountColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tableUserNTAccounts.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'UserNTAccounts' is DBNull.", e); }
                }
                set { this[this.tableUserNTAccounts.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Row {
                get {
                    try { return ((string)(this[this.tableUserNTAccounts.RowColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Row' in table 'UserNTAccounts' is DBNull.", e); }
                }
                set { this[this.tableUserNTAccounts.RowColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_UserNTAccounts"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_UserNTAccounts"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserNTAccounts.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserNTAccounts.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNTAccountNull() { return this.IsNull(this.tableUserNTAccounts.NTAccountColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNTAccountNull() { this[this.tableUserNTAccounts.NTAccountColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tableUserNTAccounts.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tableUserNTAccounts.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRowNull() { return this.IsNull(this.tableUserNTAccounts.RowColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRowNull() { this[this.tableUserNTAccounts.RowColumn] = global::System.Convert.DBNull; }
        }
        public class UserNTAccountsRowChangeEvent : global::System.EventArgs {
            private UserNTAccountsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsRowChangeEvent(UserNTAccountsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNTAccountsRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public partial class InternalNumbersRow : global::System.Data.DataRow {
            private InternalNumbersDataTable tableInternalNumbers;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InternalNumbersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInternalNumbers = ((InternalNumbersDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int InternalNumberID {
                get {
                    try { return ((int)(this[this.tableInternalNumbers.InternalNumberIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'InternalNumberID' in table 'InternalNumbers' is DBNull.", e); }
                }
                set { this[this.tableInternalNumbers.InternalNumberIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Number {
                get {
                    try { return ((string)(this[this.tableInternalNumbers.NumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Number' in table 'InternalNumbers' is DBNull.", e); }
                }
                set { this[this.tableInternalNumbers.NumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Hide {
                get {
                    try { return ((bool)(this[this.tableInternalNumbers.HideColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Hide' in table 'InternalNumbers' is DBNull.", e); }
                }
                set { this[this.tableInternalNumbers.HideColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableInternalNumbers.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'InternalNumbers' is DBNull.", e); }
                }
                set { this[this.tableInternalNumbers.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFaxNumber {
                get {
                    try { return ((bool)(this[this.tableInternalNumbers.IsFaxNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsFaxNumber' in table 'InternalNumbers' is DBNull.", e); }
                }
                set { this[this.tableInternalNumbers.IsFaxNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_InternalNumbers"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_InternalNumbers"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInternalNumberIDNull() { return this.IsNull(this.tableInternalNumbers.InternalNumberIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInternalNumberIDNull() { this[this.tableInternalNumbers.InternalNumberIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() { return this.IsNull(this.tableInternalNumbers.NumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() { this[this.tableInternalNumbers.NumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHideNull() { return this.IsNull(this.tableInternalNumbers.HideColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHideNull() { this[this.tableInternalNumbers.HideColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableInternalNumbers.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableInternalNumbers.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsFaxNumberNull() { return this.IsNull(this.tableInternalNumbers.IsFaxNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsFaxNumberNull() { this[this.tableInternalNumbers.IsFaxNumberColumn] = global::System.Convert.DBNull; }
        }
        public class InternalNumbersRowChangeEvent : global::System.EventArgs {
            private InternalNumbersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersRowChangeEvent(InternalNumbersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class MembershipDataTable : global::System.Data.TypedTableBase<MembershipRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipDataTable() {
                this.TableName = "Membership";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MembershipDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected MembershipDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipRow this[int index] { get { return ((MembershipRow)(this.Rows[index])); } }
            public event MembershipRowChangeEventHandler MembershipRowChanging;
            public event MembershipRowChangeEventHandler MembershipRowChanged;
            public event MembershipRowChangeEventHandler MembershipRowDeleting;
            public event MembershipRowChangeEventHandler MembershipRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddMembershipRow(MembershipRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipRow AddMembershipRow(int UserID) {
                MembershipRow row = ((MembershipRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                MembershipDataTable cln = ((MembershipDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new MembershipDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipRow NewMembershipRow() { return ((MembershipRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new MembershipRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(MembershipRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.MembershipRowChanged != null)) { this.MembershipRowChanged(this, new MembershipRowChangeEvent(((MembershipRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.MembershipRowChanging != null)) { this.MembershipRowChanging(this, new MembershipRowChangeEvent(((MembershipRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.MembershipRowDeleted != null)) { this.MembershipRowDeleted(this, new MembershipRowChangeEvent(((MembershipRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.MembershipRowDeleting != null)) { this.MembershipRowDeleting(this, new MembershipRowChangeEvent(((MembershipRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveMembershipRow(MembershipRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class MembershipRow : global::System.Data.DataRow {
            private MembershipDataTable tableMembership;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MembershipRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableMembership = ((MembershipDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableMembership.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'Membership' is DBNull.", e); }
                }
                set { this[this.tableMembership.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_Membership"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_Membership"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableMembership.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableMembership.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class MembershipRowChangeEvent : global::System.EventArgs {
            private MembershipRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipRowChangeEvent(MembershipRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MembershipRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PhoneBookDataTable : global::System.Data.TypedTableBase<PhoneBookRow> {
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnSearchNumber;
            private global::System.Data.DataColumn columnHide;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookDataTable() {
                this.TableName = "PhoneBook";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PhoneBookDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PhoneBookDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SearchNumberColumn { get { return this.columnSearchNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HideColumn { get { return this.columnHide; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookRow this[int index] { get { return ((PhoneBookRow)(this.Rows[index])); } }
            public event PhoneBookRowChangeEventHandler PhoneBookRowChanging;
            public event PhoneBookRowChangeEventHandler PhoneBookRowChanged;
            public event PhoneBookRowChangeEventHandler PhoneBookRowDeleting;
            public event PhoneBookRowChangeEventHandler PhoneBookRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPhoneBookRow(PhoneBookRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookRow AddPhoneBookRow(int EntryID, int UserID, string Name, string Number, string SearchNumber, bool Hide) {
                PhoneBookRow row = ((PhoneBookRow)(this.NewRow()));
                row.ItemArray = new object[] { EntryID, UserID, Name, Number, SearchNumber, Hide };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PhoneBookDataTable cln = ((PhoneBookDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new PhoneBookDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEntryID = base.Columns["EntryID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnName = base.Columns["Name"];
                this.columnNumber = base.Columns["Number"];
                this.columnSearchNumber = base.Columns["SearchNumber"];
                this.columnHide = base.Columns["Hide"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntryID);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnSearchNumber = new global::System.Data.DataColumn("SearchNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSearchNumber);
                this.columnHide = new global::System.Data.DataColumn("Hide", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHide);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookRow NewPhoneBookRow() { return ((PhoneBookRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PhoneBookRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(PhoneBookRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PhoneBookRowChanged != null)) { this.PhoneBookRowChanged(this, new PhoneBookRowChangeEvent(((PhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PhoneBookRowChanging != null)) { this.PhoneBookRowChanging(this, new PhoneBookRowChangeEvent(((PhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PhoneBookRowDeleted != null)) { this.PhoneBookRowDeleted(this, new PhoneBookRowChangeEvent(((PhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PhoneBookRowDeleting != null)) { this.PhoneBookRowDeleting(this, new PhoneBookRowChangeEvent(((PhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePhoneBookRow(PhoneBookRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class PhoneBookRow : global::System.Data.DataRow {
            private PhoneBookDataTable tablePhoneBook;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PhoneBookRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePhoneBook = ((PhoneBookDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tablePhoneBook.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'PhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePhoneBook.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tablePhoneBook.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'PhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePhoneBook.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tablePhoneBook.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'PhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePhoneBook.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Number {
                get {
                    try { return ((string)(this[this.tablePhoneBook.NumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Number' in table 'PhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePhoneBook.NumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SearchNumber {
                get {
                    try { return ((string)(this[this.tablePhoneBook.SearchNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SearchNumber' in table 'PhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePhoneBook.SearchNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Hide {
                get {
                    try { return ((bool)(this[this.tablePhoneBook.HideColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Hide' in table 'PhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePhoneBook.HideColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_PhoneBook"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_PhoneBook"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tablePhoneBook.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tablePhoneBook.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tablePhoneBook.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tablePhoneBook.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tablePhoneBook.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tablePhoneBook.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() { return this.IsNull(this.tablePhoneBook.NumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() { this[this.tablePhoneBook.NumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSearchNumberNull() { return this.IsNull(this.tablePhoneBook.SearchNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSearchNumberNull() { this[this.tablePhoneBook.SearchNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHideNull() { return this.IsNull(this.tablePhoneBook.HideColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHideNull() { this[this.tablePhoneBook.HideColumn] = global::System.Convert.DBNull; }
        }
        public class PhoneBookRowChangeEvent : global::System.EventArgs {
            private PhoneBookRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookRowChangeEvent(PhoneBookRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneBookRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class RedialItemsDataTable : global::System.Data.TypedTableBase<RedialItemsRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RedialItemsDataTable() {
                this.TableName = "RedialItems";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal RedialItemsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected RedialItemsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RedialItemsRow this[int index] { get { return ((RedialItemsRow)(this.Rows[index])); } }
            public event RedialItemsRowChangeEventHandler RedialItemsRowChanging;
            public event RedialItemsRowChangeEventHandler RedialItemsRowChanged;
            public event RedialItemsRowChangeEventHandler RedialItemsRowDeleting;
            public event RedialItemsRowChangeEventHandler RedialItemsRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddRedialItemsRow(RedialItemsRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                RedialItemsDataTable cln = ((RedialItemsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new RedialItemsDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RedialItemsRow NewRedialItemsRow() { return ((RedialItemsRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new RedialItemsRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(RedialItemsRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.RedialItemsRowChanged != null)) { this.RedialItemsRowChanged(this, new RedialItemsRowChangeEvent(((RedialItemsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.RedialItemsRowChanging != null)) { this.RedialItemsRowChanging(this, new RedialItemsRowChangeEvent(((RedialItemsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.RedialItemsRowDeleted != null)) { this.RedialItemsRowDeleted(this, new RedialItemsRowChangeEvent(((RedialItemsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.RedialItemsRowDeleting != null)) { this.RedialItemsRowDeleting(this, new RedialItemsRowChangeEvent(((RedialItemsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveRedialItemsRow(RedialItemsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class RedialItemsRow : global::System.Data.DataRow {
            private RedialItemsDataTable tableRedialItems;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal RedialItemsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableRedialItems = ((RedialItemsDataTable)(this.Table)); }
        }
        public class RedialItemsRowChangeEvent : global::System.EventArgs {
            private RedialItemsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RedialItemsRowChangeEvent(RedialItemsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RedialItemsRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class SignalRelationsDataTable : global::System.Data.TypedTableBase<SignalRelationsRow> {
            private global::System.Data.DataColumn columnSigRelID;
            private global::System.Data.DataColumn columnUserId;
            private global::System.Data.DataColumn columnGroupId;
            private global::System.Data.DataColumn columnType;
            private global::System.Data.DataColumn columnSignalToUserId;
            private global::System.Data.DataColumn columnSignalToGroupId;
            private global::System.Data.DataColumn columnSignalToSiteId;
            private global::System.Data.DataColumn columnSiteId;
            private global::System.Data.DataColumn columnGlobalID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SignalRelationsDataTable() {
                this.TableName = "SignalRelations";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SignalRelationsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected SignalRelationsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SigRelIDColumn { get { return this.columnSigRelID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIdColumn { get { return this.columnUserId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GroupIdColumn { get { return this.columnGroupId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TypeColumn { get { return this.columnType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SignalToUserIdColumn { get { return this.columnSignalToUserId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SignalToGroupIdColumn { get { return this.columnSignalToGroupId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SignalToSiteIdColumn { get { return this.columnSignalToSiteId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SiteIdColumn { get { return this.columnSiteId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GlobalIDColumn { get { return this.columnGlobalID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SignalRelationsRow this[int index] { get { return ((SignalRelationsRow)(this.Rows[index])); } }
            public event SignalRelationsRowChangeEventHandler SignalRelationsRowChanging;
            public event SignalRelationsRowChangeEventHandler SignalRelationsRowChanged;
            public event SignalRelationsRowChangeEventHandler SignalRelationsRowDeleting;
            public event SignalRelationsRowChangeEventHandler SignalRelationsRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddSignalRelationsRow(SignalRelationsRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SignalRelationsRow AddSignalRelationsRow(int SigRelID, int UserId, int GroupId, int Type, int SignalToUserId, int SignalToGroupId, int SignalToSiteId, int SiteId, global::System.Guid GlobalID) {
                SignalRelationsRow row = ((SignalRelationsRow)(this.NewRow()));
                row.ItemArray = new object[] { SigRelID, UserId, GroupId, Type, SignalToUserId, SignalToGroupId, SignalToSiteId, SiteId, GlobalID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                SignalRelationsDataTable cln = ((SignalRelationsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new SignalRelationsDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnSigRelID = base.Columns["SigRelID"];
                this.columnUserId = base.Columns["UserId"];
                this.columnGroupId = base.Columns["GroupId"];
                this.columnType = base.Columns["Type"];
                this.columnSignalToUserId = base.Columns["SignalToUserId"];
                this.columnSignalToGroupId = base.Columns["SignalToGroupId"];
                this.columnSignalToSiteId = base.Columns["SignalToSiteId"];
                this.columnSiteId = base.Columns["SiteId"];
                this.columnGlobalID = base.Columns["GlobalID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnSigRelID = new global::System.Data.DataColumn("SigRelID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSigRelID);
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnGroupId = new global::System.Data.DataColumn("GroupId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupId);
                this.columnType = new global::System.Data.DataColumn("Type", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType);
                this.columnSignalToUserId = new global::System.Data.DataColumn("SignalToUserId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSignalToUserId);
                this.columnSignalToGroupId = new global::System.Data.DataColumn("SignalToGroupId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSignalToGroupId);
                this.columnSignalToSiteId = new global::System.Data.DataColumn("SignalToSiteId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSignalToSiteId);
                this.columnSiteId = new global::System.Data.DataColumn("SiteId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSiteId);
                this.columnGlobalID = new global::System.Data.DataColumn("GlobalID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGlobalID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SignalRelationsRow NewSignalRelationsRow() { return ((SignalRelationsRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SignalRelationsRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(SignalRelationsRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.SignalRelationsRowChanged != null)) { this.SignalRelationsRowChanged(this, new SignalRelationsRowChangeEvent(((SignalRelationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.SignalRelationsRowChanging != null)) { this.SignalRelationsRowChanging(this, new SignalRelationsRowChangeEvent(((SignalRelationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.SignalRelationsRowDeleted != null)) { this.SignalRelationsRowDeleted(this, new SignalRelationsRowChangeEvent(((SignalRelationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.SignalRelationsRowDeleting != null)) { this.SignalRelationsRowDeleting(this, new SignalRelationsRowChangeEvent(((SignalRelationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveSignalRelationsRow(SignalRelationsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class SignalRelationsRow : global::System.Data.DataRow {
            private SignalRelationsDataTable tableSignalRelations;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SignalRelationsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableSignalRelations = ((SignalRelationsDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SigRelID {
                get {
                    try { return ((int)(this[this.tableSignalRelations.SigRelIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SigRelID' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.SigRelIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserId {
                get {
                    try { return ((int)(this[this.tableSignalRelations.UserIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserId' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.UserIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupId {
                get {
                    try { return ((int)(this[this.tableSignalRelations.GroupIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'GroupId' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.GroupIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Type {
                get {
                    try { return ((int)(this[this.tableSignalRelations.TypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Type' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.TypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SignalToUserId {
                get {
                    try { return ((int)(this[this.tableSignalRelations.SignalToUserIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SignalToUserId' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.SignalToUserIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SignalToGroupId {
                get {
                    try { return ((int)(this[this.tableSignalRelations.SignalToGroupIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SignalToGroupId' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.SignalToGroupIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SignalToSiteId {
                get {
                    try { return ((int)(this[this.tableSignalRelations.SignalToSiteIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SignalToSiteId' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.SignalToSiteIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SiteId {
                get {
                    try { return ((int)(this[this.tableSignalRelations.SiteIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SiteId' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.SiteIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid GlobalID {
                get {
                    try { return ((global::System.Guid)(this[this.tableSignalRelations.GlobalIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'GlobalID' in table 'SignalRelations' is DBNull.", e); }
                }
                set { this[this.tableSignalRelations.GlobalIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSigRelIDNull() { return this.IsNull(this.tableSignalRelations.SigRelIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSigRelIDNull() { this[this.tableSignalRelations.SigRelIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIdNull() { return this.IsNull(this.tableSignalRelations.UserIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIdNull() { this[this.tableSignalRelations.UserIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIdNull() { return this.IsNull(this.tableSignalRelations.GroupIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIdNull() { this[this.tableSignalRelations.GroupIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() { return this.IsNull(this.tableSignalRelations.TypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() { this[this.tableSignalRelations.TypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSignalToUserIdNull() { return this.IsNull(this.tableSignalRelations.SignalToUserIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSignalToUserIdNull() { this[this.tableSignalRelations.SignalToUserIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSignalToGroupIdNull() { return this.IsNull(this.tableSignalRelations.SignalToGroupIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSignalToGroupIdNull() { this[this.tableSignalRelations.SignalToGroupIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSignalToSiteIdNull() { return this.IsNull(this.tableSignalRelations.SignalToSiteIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSignalToSiteIdNull() { this[this.tableSignalRelations.SignalToSiteIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSiteIdNull() { return this.IsNull(this.tableSignalRelations.SiteIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSiteIdNull() { this[this.tableSignalRelations.SiteIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGlobalIDNull() { return this.IsNull(this.tableSignalRelations.GlobalIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGlobalIDNull() { this[this.tableSignalRelations.GlobalIDColumn] = global::System.Convert.DBNull; }
        }
        public class SignalRelationsRowChangeEvent : global::System.EventArgs {
            private SignalRelationsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SignalRelationsRowChangeEvent(SignalRelationsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SignalRelationsRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public partial class ParallelCallsDataTable : global::System.Data.TypedTableBase<ParallelCallsRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveParallelCallsRow(ParallelCallsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class ParallelCallsRow : global::System.Data.DataRow {
            private ParallelCallsDataTable tableParallelCalls;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ParallelCallsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableParallelCalls = ((ParallelCallsDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tableParallelCalls.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'ParallelCalls' is DBNull.", e); }
                }
                set { this[this.tableParallelCalls.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableParallelCalls.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'ParallelCalls' is DBNull.", e); }
                }
                set { this[this.tableParallelCalls.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Number {
                get {
                    try { return ((string)(this[this.tableParallelCalls.NumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Number' in table 'ParallelCalls' is DBNull.", e); }
                }
                set { this[this.tableParallelCalls.NumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_ParallelCalls"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_ParallelCalls"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tableParallelCalls.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tableParallelCalls.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableParallelCalls.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableParallelCalls.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() { return this.IsNull(this.tableParallelCalls.NumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() { this[this.tableParallelCalls.NumberColumn] = global::System.Convert.DBNull; }
        }
        public class ParallelCallsRowChangeEvent : global::System.EventArgs {
            private ParallelCallsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsRowChangeEvent(ParallelCallsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserIntrusionNumbersDataTable : global::System.Data.TypedTableBase<UserIntrusionNumbersRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersDataTable() {
                this.TableName = "UserIntrusionNumbers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserIntrusionNumbersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserIntrusionNumbersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersRow this[int index] { get { return ((UserIntrusionNumbersRow)(this.Rows[index])); } }
            public event UserIntrusionNumbersRowChangeEventHandler UserIntrusionNumbersRowChanging;
            public event UserIntrusionNumbersRowChangeEventHandler UserIntrusionNumbersRowChanged;
            public event UserIntrusionNumbersRowChangeEventHandler UserIntrusionNumbersRowDeleting;
            public event UserIntrusionNumbersRowChangeEventHandler UserIntrusionNumbersRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserIntrusionNumbersRow(UserIntrusionNumbersRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersRow AddUserIntrusionNumbersRow(int UserID) {
                UserIntrusionNumbersRow row = ((UserIntrusionNumbersRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserIntrusionNumbersDataTable cln = ((UserIntrusionNumbersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserIntrusionNumbersDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersRow NewUserIntrusionNumbersRow() { return ((UserIntrusionNumbersRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserIntrusionNumbersRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserIntrusionNumbersRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserIntrusionNumbersRowChanged != null)) { this.UserIntrusionNumbersRowChanged(this, new UserIntrusionNumbersRowChangeEvent(((UserIntrusionNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserIntrusionNumbersRowChanging != null)) { this.UserIntrusionNumbersRowChanging(this, new UserIntrusionNumbersRowChangeEvent(((UserIntrusionNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserIntrusionNumbersRowDeleted != null)) { this.UserIntrusionNumbersRowDeleted(this, new UserIntrusionNumbersRowChangeEvent(((UserIntrusionNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserIntrusionNumbersRowDeleting != null)) { this.UserIntrusionNumbersRowDeleting(this, new UserIntrusionNumbersRowChangeEvent(((UserIntrusionNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserIntrusionNumbersRow(UserIntrusionNumbersRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserIntrusionNumbersRow : global::System.Data.DataRow {
            private UserIntrusionNumbersDataTable tableUserIntrusionNumbers;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserIntrusionNumbersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserIntrusionNumbers = ((UserIntrusionNumbersDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserIntrusionNumbers.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserIntrusionNumbers' is DBNull.", e); }
                }
                set { this[this.tableUserIntrusionNumbers.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_UserIntrusionNumbers"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_UserIntrusionNumbers"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserIntrusionNumbers.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserIntrusionNumbers.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class UserIntrusionNumbersRowChangeEvent : global::System.EventArgs {
            private UserIntrusionNumbersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersRowChangeEvent(UserIntrusionNumbersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserIntrusionNumbersRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class SubstitutedNumbersDataTable : global::System.Data.TypedTableBase<SubstitutedNumbersRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersDataTable() {
                this.TableName = "SubstitutedNumbers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SubstitutedNumbersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected SubstitutedNumbersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersRow this[int index] { get { return ((SubstitutedNumbersRow)(this.Rows[index])); } }
            public event SubstitutedNumbersRowChangeEventHandler SubstitutedNumbersRowChanging;
            public event SubstitutedNumbersRowChangeEventHandler SubstitutedNumbersRowChanged;
            public event SubstitutedNumbersRowChangeEventHandler SubstitutedNumbersRowDeleting;
            public event SubstitutedNumbersRowChangeEventHandler SubstitutedNumbersRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddSubstitutedNumbersRow(SubstitutedNumbersRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersRow AddSubstitutedNumbersRow(int UserID) {
                SubstitutedNumbersRow row = ((SubstitutedNumbersRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                SubstitutedNumbersDataTable cln = ((SubstitutedNumbersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new SubstitutedNumbersDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersRow NewSubstitutedNumbersRow() { return ((SubstitutedNumbersRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SubstitutedNumbersRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(SubstitutedNumbersRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.SubstitutedNumbersRowChanged != null)) { this.SubstitutedNumbersRowChanged(this, new SubstitutedNumbersRowChangeEvent(((SubstitutedNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.SubstitutedNumbersRowChanging != null)) { this.SubstitutedNumbersRowChanging(this, new SubstitutedNumbersRowChangeEvent(((SubstitutedNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.SubstitutedNumbersRowDeleted != null)) { this.SubstitutedNumbersRowDeleted(this, new SubstitutedNumbersRowChangeEvent(((SubstitutedNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.SubstitutedNumbersRowDeleting != null)) { this.SubstitutedNumbersRowDeleting(this, new SubstitutedNumbersRowChangeEvent(((SubstitutedNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveSubstitutedNumbersRow(SubstitutedNumbersRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class SubstitutedNumbersRow : global::System.Data.DataRow {
            private SubstitutedNumbersDataTable tableSubstitutedNumbers;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SubstitutedNumbersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableSubstitutedNumbers = ((SubstitutedNumbersDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableSubstitutedNumbers.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'SubstitutedNumbers' is DBNull.", e); }
                }
                set { this[this.tableSubstitutedNumbers.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_SubstitutedNumbers"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_SubstitutedNumbers"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableSubstitutedNumbers.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableSubstitutedNumbers.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class SubstitutedNumbersRowChangeEvent : global::System.EventArgs {
            private SubstitutedNumbersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersRowChangeEvent(SubstitutedNumbersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SubstitutedNumbersRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserFileNamesDataTable : global::System.Data.TypedTableBase<UserFileNamesRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesDataTable() {
                this.TableName = "UserFileNames";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserFileNamesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserFileNamesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesRow this[int index] { get { return ((UserFileNamesRow)(this.Rows[index])); } }
            public event UserFileNamesRowChangeEventHandler UserFileNamesRowChanging;
            public event UserFileNamesRowChangeEventHandler UserFileNamesRowChanged;
            public event UserFileNamesRowChangeEventHandler UserFileNamesRowDeleting;
            public event UserFileNamesRowChangeEventHandler UserFileNamesRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserFileNamesRow(UserFileNamesRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesRow AddUserFileNamesRow(int UserID) {
                UserFileNamesRow row = ((UserFileNamesRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserFileNamesDataTable cln = ((UserFileNamesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserFileNamesDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesRow NewUserFileNamesRow() { return ((UserFileNamesRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserFileNamesRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserFileNamesRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserFileNamesRowChanged != null)) { this.UserFileNamesRowChanged(this, new UserFileNamesRowChangeEvent(((UserFileNamesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserFileNamesRowChanging != null)) { this.UserFileNamesRowChanging(this, new UserFileNamesRowChangeEvent(((UserFileNamesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserFileNamesRowDeleted != null)) { this.UserFileNamesRowDeleted(this, new UserFileNamesRowChangeEvent(((UserFileNamesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserFileNamesRowDeleting != null)) { this.UserFileNamesRowDeleting(this, new UserFileNamesRowChangeEvent(((UserFileNamesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserFileNamesRow(UserFileNamesRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserFileNamesRow : global::System.Data.DataRow {
            private UserFileNamesDataTable tableUserFileNames;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserFileNamesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserFileNames = ((UserFileNamesDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserFileNames.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserFileNames' is DBNull.", e); }
                }
                set { this[this.tableUserFileNames.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_UserFileNames"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_UserFileNames"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserFileNames.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserFileNames.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class UserFileNamesRowChangeEvent : global::System.EventArgs {
            private UserFileNamesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesRowChangeEvent(UserFileNamesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserFileNamesRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class CurrentUserDevicesDataTable : global::System.Data.TypedTableBase<CurrentUserDevicesRow> {
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnVersion;
            private global::System.Data.DataColumn columnIPAddress;
            private global::System.Data.DataColumn columnMACAddress;
            private global::System.Data.DataColumn columnLoginTime;
            private global::System.Data.DataColumn columnDeviceType;
            private global::System.Data.DataColumn columnCTIMaster;
            private global::System.Data.DataColumn columnServer;
            private global::System.Data.DataColumn columnLastSignOfLife;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesDataTable() {
                this.TableName = "CurrentUserDevices";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CurrentUserDevicesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected CurrentUserDevicesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VersionColumn { get { return this.columnVersion; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IPAddressColumn { get { return this.columnIPAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MACAddressColumn { get { return this.columnMACAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LoginTimeColumn { get { return this.columnLoginTime; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DeviceTypeColumn { get { return this.columnDeviceType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CTIMasterColumn { get { return this.columnCTIMaster; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ServerColumn { get { return this.columnServer; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LastSignOfLifeColumn { get { return this.columnLastSignOfLife; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesRow this[int index] { get { return ((CurrentUserDevicesRow)(this.Rows[index])); } }
            public event CurrentUserDevicesRowChangeEventHandler CurrentUserDevicesRowChanging;
            public event CurrentUserDevicesRowChangeEventHandler CurrentUserDevicesRowChanged;
            public event CurrentUserDevicesRowChangeEventHandler CurrentUserDevicesRowDeleting;
            public event CurrentUserDevicesRowChangeEventHandler CurrentUserDevicesRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddCurrentUserDevicesRow(CurrentUserDevicesRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesRow AddCurrentUserDevicesRow(int EntryID, int UserID, string Version, string IPAddress, string MACAddress, global::System.DateTime LoginTime, int DeviceType, bool CTIMaster, string Server, global::System.DateTime LastSignOfLife) {
                CurrentUserDevicesRow row = ((CurrentUserDevicesRow)(this.NewRow()));
                row.ItemArray = new object[] { EntryID, UserID, Version, IPAddress, MACAddress, LoginTime, DeviceType, CTIMaster, Server, LastSignOfLife };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                CurrentUserDevicesDataTable cln = ((CurrentUserDevicesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new CurrentUserDevicesDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEntryID = base.Columns["EntryID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnVersion = base.Columns["Version"];
                this.columnIPAddress = base.Columns["IPAddress"];
                this.columnMACAddress = base.Columns["MACAddress"];
                this.columnLoginTime = base.Columns["LoginTime"];
                this.columnDeviceType = base.Columns["DeviceType"];
                this.columnCTIMaster = base.Columns["CTIMaster"];
                this.columnServer = base.Columns["Server"];
                this.columnLastSignOfLife = base.Columns["LastSignOfLife"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntryID);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnVersion = new global::System.Data.DataColumn("Version", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVersion);
                this.columnIPAddress = new global::System.Data.DataColumn("IPAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIPAddress);
                this.columnMACAddress = new global::System.Data.DataColumn("MACAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMACAddress);
                this.columnLoginTime = new global::System.Data.DataColumn("LoginTime", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLoginTime);
                this.columnDeviceType = new global::System.Data.DataColumn("DeviceType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceType);
                this.columnCTIMaster = new global::System.Data.DataColumn("CTIMaster", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCTIMaster);
                this.columnServer = new global::System.Data.DataColumn("Server", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServer);
                this.columnLastSignOfLife = new global::System.Data.DataColumn("LastSignOfLife", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastSignOfLife);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesRow NewCurrentUserDevicesRow() { return ((CurrentUserDevicesRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new CurrentUserDevicesRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(CurrentUserDevicesRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.CurrentUserDevicesRowChanged != null)) { this.CurrentUserDevicesRowChanged(this, new CurrentUserDevicesRowChangeEvent(((CurrentUserDevicesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.CurrentUserDevicesRowChanging != null)) { this.CurrentUserDevicesRowChanging(this, new CurrentUserDevicesRowChangeEvent(((CurrentUserDevicesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.CurrentUserDevicesRowDeleted != null)) { this.CurrentUserDevicesRowDeleted(this, new CurrentUserDevicesRowChangeEvent(((CurrentUserDevicesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.CurrentUserDevicesRowDeleting != null)) { this.CurrentUserDevicesRowDeleting(this, new CurrentUserDevicesRowChangeEvent(((CurrentUserDevicesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveCurrentUserDevicesRow(CurrentUserDevicesRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class CurrentUserDevicesRow : global::System.Data.DataRow {
            private CurrentUserDevicesDataTable tableCurrentUserDevices;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CurrentUserDevicesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableCurrentUserDevices = ((CurrentUserDevicesDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tableCurrentUserDevices.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableCurrentUserDevices.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Version {
                get {
                    try { return ((string)(this[this.tableCurrentUserDevices.VersionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Version' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.VersionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string IPAddress {
                get {
                    try { return ((string)(this[this.tableCurrentUserDevices.IPAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IPAddress' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.IPAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MACAddress {
                get {
                    try { return ((string)(this[this.tableCurrentUserDevices.MACAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MACAddress' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.MACAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime LoginTime {
                get {
                    try { return ((global::System.DateTime)(this[this.tableCurrentUserDevices.LoginTimeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LoginTime' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.LoginTimeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DeviceType {
                get {
                    try { return ((int)(this[this.tableCurrentUserDevices.DeviceTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DeviceType' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.DeviceTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CTIMaster {
                get {
                    try { return ((bool)(this[this.tableCurrentUserDevices.CTIMasterColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CTIMaster' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.CTIMasterColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Server {
                get {
                    try { return ((string)(this[this.tableCurrentUserDevices.ServerColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Server' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.ServerColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime LastSignOfLife {
                get {
                    try { return ((global::System.DateTime)(this[this.tableCurrentUserDevices.LastSignOfLifeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LastSignOfLife' in table 'CurrentUserDevices' is DBNull.", e); }
                }
                set { this[this.tableCurrentUserDevices.LastSignOfLifeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_CurrentUserDevices"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_CurrentUserDevices"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tableCurrentUserDevices.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tableCurrentUserDevices.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableCurrentUserDevices.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableCurrentUserDevices.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVersionNull() { return this.IsNull(this.tableCurrentUserDevices.VersionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVersionNull() { this[this.tableCurrentUserDevices.VersionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIPAddressNull() { return this.IsNull(this.tableCurrentUserDevices.IPAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIPAddressNull() { this[this.tableCurrentUserDevices.IPAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMACAddressNull() { return this.IsNull(this.tableCurrentUserDevices.MACAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMACAddressNull() { this[this.tableCurrentUserDevices.MACAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLoginTimeNull() { return this.IsNull(this.tableCurrentUserDevices.LoginTimeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLoginTimeNull() { this[this.tableCurrentUserDevices.LoginTimeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDeviceTypeNull() { return this.IsNull(this.tableCurrentUserDevices.DeviceTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDeviceTypeNull() { this[this.tableCurrentUserDevices.DeviceTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCTIMasterNull() { return this.IsNull(this.tableCurrentUserDevices.CTIMasterColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCTIMasterNull() { this[this.tableCurrentUserDevices.CTIMasterColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsServerNull() { return this.IsNull(this.tableCurrentUserDevices.ServerColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetServerNull() { this[this.tableCurrentUserDevices.ServerColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastSignOfLifeNull() { return this.IsNull(this.tableCurrentUserDevices.LastSignOfLifeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastSignOfLifeNull() { this[this.tableCurrentUserDevices.LastSignOfLifeColumn] = global::System.Convert.DBNull; }
        }
        public class CurrentUserDevicesRowChangeEvent : global::System.EventArgs {
            private CurrentUserDevicesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesRowChangeEvent(CurrentUserDevicesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentUserDevicesRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class FaxForwardingDataTable : global::System.Data.TypedTableBase<FaxForwardingRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingDataTable() {
                this.TableName = "FaxForwarding";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FaxForwardingDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected FaxForwardingDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingRow this[int index] { get { return ((FaxForwardingRow)(this.Rows[index])); } }
            public event FaxForwardingRowChangeEventHandler FaxForwardingRowChanging;
            public event FaxForwardingRowChangeEventHandler FaxForwardingRowChanged;
            public event FaxForwardingRowChangeEventHandler FaxForwardingRowDeleting;
            public event FaxForwardingRowChangeEventHandler FaxForwardingRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddFaxForwardingRow(FaxForwardingRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingRow AddFaxForwardingRow(int UserID) {
                FaxForwardingRow row = ((FaxForwardingRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                FaxForwardingDataTable cln = ((FaxForwardingDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new FaxForwardingDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingRow NewFaxForwardingRow() { return ((FaxForwardingRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FaxForwardingRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(FaxForwardingRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FaxForwardingRowChanged != null)) { this.FaxForwardingRowChanged(this, new FaxForwardingRowChangeEvent(((FaxForwardingRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FaxForwardingRowChanging != null)) { this.FaxForwardingRowChanging(this, new FaxForwardingRowChangeEvent(((FaxForwardingRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FaxForwardingRowDeleted != null)) { this.FaxForwardingRowDeleted(this, new FaxForwardingRowChangeEvent(((FaxForwardingRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FaxForwardingRowDeleting != null)) { this.FaxForwardingRowDeleting(this, new FaxForwardingRowChangeEvent(((FaxForwardingRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveFaxForwardingRow(FaxForwardingRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class FaxForwardingRow : global::System.Data.DataRow {
            private FaxForwardingDataTable tableFaxForwarding;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FaxForwardingRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFaxForwarding = ((FaxForwardingDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableFaxForwarding.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'FaxForwarding' is DBNull.", e); }
                }
                set { this[this.tableFaxForwarding.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_FaxForwarding"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_FaxForwarding"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableFaxForwarding.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableFaxForwarding.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class FaxForwardingRowChangeEvent : global::System.EventArgs {
            private FaxForwardingRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingRowChangeEvent(FaxForwardingRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxForwardingRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserEmailAddressesDataTable : global::System.Data.TypedTableBase<UserEmailAddressesRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesDataTable() {
                this.TableName = "UserEmailAddresses";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserEmailAddressesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserEmailAddressesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesRow this[int index] { get { return ((UserEmailAddressesRow)(this.Rows[index])); } }
            public event UserEmailAddressesRowChangeEventHandler UserEmailAddressesRowChanging;
            public event UserEmailAddressesRowChangeEventHandler UserEmailAddressesRowChanged;
            public event UserEmailAddressesRowChangeEventHandler UserEmailAddressesRowDeleting;
            public event UserEmailAddressesRowChangeEventHandler UserEmailAddressesRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserEmailAddressesRow(UserEmailAddressesRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesRow AddUserEmailAddressesRow(int UserID) {
                UserEmailAddressesRow row = ((UserEmailAddressesRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserEmailAddressesDataTable cln = ((UserEmailAddressesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserEmailAddressesDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesRow NewUserEmailAddressesRow() { return ((UserEmailAddressesRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserEmailAddressesRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserEmailAddressesRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserEmailAddressesRowChanged != null)) { this.UserEmailAddressesRowChanged(this, new UserEmailAddressesRowChangeEvent(((UserEmailAddressesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserEmailAddressesRowChanging != null)) { this.UserEmailAddressesRowChanging(this, new UserEmailAddressesRowChangeEvent(((UserEmailAddressesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserEmailAddressesRowDeleted != null)) { this.UserEmailAddressesRowDeleted(this, new UserEmailAddressesRowChangeEvent(((UserEmailAddressesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserEmailAddressesRowDeleting != null)) { this.UserEmailAddressesRowDeleting(this, new UserEmailAddressesRowChangeEvent(((UserEmailAddressesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserEmailAddressesRow(UserEmailAddressesRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserEmailAddressesRow : global::System.Data.DataRow {
            private UserEmailAddressesDataTable tableUserEmailAddresses;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserEmailAddressesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserEmailAddresses = ((UserEmailAddressesDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserEmailAddresses.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserEmailAddresses' is DBNull.", e); }
                }
                set { this[this.tableUserEmailAddresses.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_UserEmailAddresses"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_UserEmailAddresses"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserEmailAddresses.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserEmailAddresses.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class UserEmailAddressesRowChangeEvent : global::System.EventArgs {
            private UserEmailAddressesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesRowChangeEvent(UserEmailAddressesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserEmailAddressesRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserSituationsDataTable : global::System.Data.TypedTableBase<UserSituationsRow> {
            private global::System.Data.DataColumn columnUserID;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsDataTable() {
                this.TableName = "UserSituations";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserSituationsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserSituationsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsRow this[int index] { get { return ((UserSituationsRow)(this.Rows[index])); } }
            public event UserSituationsRowChangeEventHandler UserSituationsRowChanging;
            public event UserSituationsRowChangeEventHandler UserSituationsRowChanged;
            public event UserSituationsRowChangeEventHandler UserSituationsRowDeleting;
            public event UserSituationsRowChangeEventHandler UserSituationsRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserSituationsRow(UserSituationsRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsRow AddUserSituationsRow(int UserID) {
                UserSituationsRow row = ((UserSituationsRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserSituationsDataTable cln = ((UserSituationsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserSituationsDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsRow NewUserSituationsRow() { return ((UserSituationsRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserSituationsRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserSituationsRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserSituationsRowChanged != null)) { this.UserSituationsRowChanged(this, new UserSituationsRowChangeEvent(((UserSituationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserSituationsRowChanging != null)) { this.UserSituationsRowChanging(this, new UserSituationsRowChangeEvent(((UserSituationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserSituationsRowDeleted != null)) { this.UserSituationsRowDeleted(this, new UserSituationsRowChangeEvent(((UserSituationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserSituationsRowDeleting != null)) { this.UserSituationsRowDeleting(this, new UserSituationsRowChangeEvent(((UserSituationsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserSituationsRow(UserSituationsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserSituationsRow : global::System.Data.DataRow {
            private UserSituationsDataTable tableUserSituations;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserSituationsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserSituations = ((UserSituationsDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserSituations.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserSituations' is DBNull.", e); }
                }
                set { this[this.tableUserSituations.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get { return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_UserSituations"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Users_UserSituations"]); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserSituations.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserSituations.UserIDColumn] = global::System.Convert.DBNull; }
        }
        public class UserSituationsRowChangeEvent : global::System.EventArgs {
            private UserSituationsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsRowChangeEvent(UserSituationsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserSituationsRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PublicNumbersWithOwnersViewDataTable : global::System.Data.TypedTableBase<PublicNumbersWithOwnersViewRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PublicNumbersWithOwnersViewDataTable() {
                this.TableName = "PublicNumbersWithOwnersView";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PublicNumbersWithOwnersViewDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PublicNumbersWithOwnersViewDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PublicNumbersWithOwnersViewRow this[int index] { get { return ((PublicNumbersWithOwnersViewRow)(this.Rows[index])); } }
            public event PublicNumbersWithOwnersViewRowChangeEventHandler PublicNumbersWithOwnersViewRowChanging;
            public event PublicNumbersWithOwnersViewRowChangeEventHandler PublicNumbersWithOwnersViewRowChanged;
            public event PublicNumbersWithOwnersViewRowChangeEventHandler PublicNumbersWithOwnersViewRowDeleting;
            public event PublicNumbersWithOwnersViewRowChangeEventHandler PublicNumbersWithOwnersViewRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPublicNumbersWithOwnersViewRow(PublicNumbersWithOwnersViewRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PublicNumbersWithOwnersViewDataTable cln = ((PublicNumbersWithOwnersViewDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new PublicNumbersWithOwnersViewDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PublicNumbersWithOwnersViewRow NewPublicNumbersWithOwnersViewRow() { return ((PublicNumbersWithOwnersViewRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PublicNumbersWithOwnersViewRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(PublicNumbersWithOwnersViewRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PublicNumbersWithOwnersViewRowChanged != null)) { this.PublicNumbersWithOwnersViewRowChanged(this, new PublicNumbersWithOwnersViewRowChangeEvent(((PublicNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PublicNumbersWithOwnersViewRowChanging != null)) { this.PublicNumbersWithOwnersViewRowChanging(this, new PublicNumbersWithOwnersViewRowChangeEvent(((PublicNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PublicNumbersWithOwnersViewRowDeleted != null)) { this.PublicNumbersWithOwnersViewRowDeleted(this, new PublicNumbersWithOwnersViewRowChangeEvent(((PublicNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PublicNumbersWithOwnersViewRowDeleting != null)) { this.PublicNumbersWithOwnersViewRowDeleting(this, new PublicNumbersWithOwnersViewRowChangeEvent(((PublicNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePublicNumbersWithOwnersViewRow(PublicNumbersWithOwnersViewRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class PublicNumbersWithOwnersViewRow : global::System.Data.DataRow {
            private PublicNumbersWithOwnersViewDataTable tablePublicNumbersWithOwnersView;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PublicNumbersWithOwnersViewRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePublicNumbersWithOwnersView = ((PublicNumbersWithOwnersViewDataTable)(this.Table)); }
        }
        public class PublicNumbersWithOwnersViewRowChangeEvent : global::System.EventArgs {
            private PublicNumbersWithOwnersViewRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PublicNumbersWithOwnersViewRowChangeEvent(PublicNumbersWithOwnersViewRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PublicNumbersWithOwnersViewRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class InternalNumbersWithOwnersViewDataTable : global::System.Data.TypedTableBase<InternalNumbersWithOwnersViewRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersWithOwnersViewDataTable() {
                this.TableName = "InternalNumbersWithOwnersView";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InternalNumbersWithOwnersViewDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected InternalNumbersWithOwnersViewDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersWithOwnersViewRow this[int index] { get { return ((InternalNumbersWithOwnersViewRow)(this.Rows[index])); } }
            public event InternalNumbersWithOwnersViewRowChangeEventHandler InternalNumbersWithOwnersViewRowChanging;
            public event InternalNumbersWithOwnersViewRowChangeEventHandler InternalNumbersWithOwnersViewRowChanged;
            public event InternalNumbersWithOwnersViewRowChangeEventHandler InternalNumbersWithOwnersViewRowDeleting;
            public event InternalNumbersWithOwnersViewRowChangeEventHandler InternalNumbersWithOwnersViewRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddInternalNumbersWithOwnersViewRow(InternalNumbersWithOwnersViewRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                InternalNumbersWithOwnersViewDataTable cln = ((InternalNumbersWithOwnersViewDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new InternalNumbersWithOwnersViewDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersWithOwnersViewRow NewInternalNumbersWithOwnersViewRow() { return ((InternalNumbersWithOwnersViewRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new InternalNumbersWithOwnersViewRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(InternalNumbersWithOwnersViewRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.InternalNumbersWithOwnersViewRowChanged != null)) { this.InternalNumbersWithOwnersViewRowChanged(this, new InternalNumbersWithOwnersViewRowChangeEvent(((InternalNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.InternalNumbersWithOwnersViewRowChanging != null)) { this.InternalNumbersWithOwnersViewRowChanging(this, new InternalNumbersWithOwnersViewRowChangeEvent(((InternalNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.InternalNumbersWithOwnersViewRowDeleted != null)) { this.InternalNumbersWithOwnersViewRowDeleted(this, new InternalNumbersWithOwnersViewRowChangeEvent(((InternalNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.InternalNumbersWithOwnersViewRowDeleting != null)) { this.InternalNumbersWithOwnersViewRowDeleting(this, new InternalNumbersWithOwnersViewRowChangeEvent(((InternalNumbersWithOwnersViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveInternalNumbersWithOwnersViewRow(InternalNumbersWithOwnersViewRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class InternalNumbersWithOwnersViewRow : global::System.Data.DataRow {
            private InternalNumbersWithOwnersViewDataTable tableInternalNumbersWithOwnersView;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InternalNumbersWithOwnersViewRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInternalNumbersWithOwnersView = ((InternalNumbersWithOwnersViewDataTable)(this.Table)); }
        }
        public class InternalNumbersWithOwnersViewRowChangeEvent : global::System.EventArgs {
            private InternalNumbersWithOwnersViewRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersWithOwnersViewRowChangeEvent(InternalNumbersWithOwnersViewRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InternalNumbersWithOwnersViewRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PSKDataTable : global::System.Data.TypedTableBase<PSKRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PSKDataTable() {
                this.TableName = "PSK";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PSKDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PSKDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PSKRow this[int index] { get { return ((PSKRow)(this.Rows[index])); } }
            public event PSKRowChangeEventHandler PSKRowChanging;
            public event PSKRowChangeEventHandler PSKRowChanged;
            public event PSKRowChangeEventHandler PSKRowDeleting;
            public event PSKRowChangeEventHandler PSKRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPSKRow(PSKRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PSKDataTable cln = ((PSKDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new PSKDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PSKRow NewPSKRow() { return ((PSKRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PSKRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(PSKRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PSKRowChanged != null)) { this.PSKRowChanged(this, new PSKRowChangeEvent(((PSKRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PSKRowChanging != null)) { this.PSKRowChanging(this, new PSKRowChangeEvent(((PSKRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PSKRowDeleted != null)) { this.PSKRowDeleted(this, new PSKRowChangeEvent(((PSKRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PSKRowDeleting != null)) { this.PSKRowDeleting(this, new PSKRowChangeEvent(((PSKRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePSKRow(PSKRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class PSKRow : global::System.Data.DataRow {
            private PSKDataTable tablePSK;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PSKRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePSK = ((PSKDataTable)(this.Table)); }
        }
        public class PSKRowChangeEvent : global::System.EventArgs {
            private PSKRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PSKRowChangeEvent(PSKRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PSKRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class FaxChannelsDataTable : global::System.Data.TypedTableBase<FaxChannelsRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxChannelsDataTable() {
                this.TableName = "FaxChannels";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FaxChannelsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected FaxChannelsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxChannelsRow this[int index] { get { return ((FaxChannelsRow)(this.Rows[index])); } }
            public event FaxChannelsRowChangeEventHandler FaxChannelsRowChanging;
            public event FaxChannelsRowChangeEventHandler FaxChannelsRowChanged;
            public event FaxChannelsRowChangeEventHandler FaxChannelsRowDeleting;
            public event FaxChannelsRowChangeEventHandler FaxChannelsRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddFaxChannelsRow(FaxChannelsRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                FaxChannelsDataTable cln = ((FaxChannelsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new FaxChannelsDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxChannelsRow NewFaxChannelsRow() { return ((FaxChannelsRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FaxChannelsRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(FaxChannelsRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FaxChannelsRowChanged != null)) { this.FaxChannelsRowChanged(this, new FaxChannelsRowChangeEvent(((FaxChannelsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FaxChannelsRowChanging != null)) { this.FaxChannelsRowChanging(this, new FaxChannelsRowChangeEvent(((FaxChannelsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FaxChannelsRowDeleted != null)) { this.FaxChannelsRowDeleted(this, new FaxChannelsRowChangeEvent(((FaxChannelsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FaxChannelsRowDeleting != null)) { this.FaxChannelsRowDeleting(this, new FaxChannelsRowChangeEvent(((FaxChannelsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveFaxChannelsRow(FaxChannelsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class FaxChannelsRow : global::System.Data.DataRow {
            private FaxChannelsDataTable tableFaxChannels;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FaxChannelsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFaxChannels = ((FaxChannelsDataTable)(this.Table)); }
        }
        public class FaxChannelsRowChangeEvent : global::System.EventArgs {
            private FaxChannelsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxChannelsRowChangeEvent(FaxChannelsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FaxChannelsRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class FeatureProfileDataTable : global::System.Data.TypedTableBase<FeatureProfileRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileDataTable() {
                this.TableName = "FeatureProfile";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FeatureProfileDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected FeatureProfileDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileRow this[int index] { get { return ((FeatureProfileRow)(this.Rows[index])); } }
            public event FeatureProfileRowChangeEventHandler FeatureProfileRowChanging;
            public event FeatureProfileRowChangeEventHandler FeatureProfileRowChanged;
            public event FeatureProfileRowChangeEventHandler FeatureProfileRowDeleting;
            public event FeatureProfileRowChangeEventHandler FeatureProfileRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddFeatureProfileRow(FeatureProfileRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                FeatureProfileDataTable cln = ((FeatureProfileDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new FeatureProfileDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileRow NewFeatureProfileRow() { return ((FeatureProfileRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FeatureProfileRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(FeatureProfileRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FeatureProfileRowChanged != null)) { this.FeatureProfileRowChanged(this, new FeatureProfileRowChangeEvent(((FeatureProfileRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FeatureProfileRowChanging != null)) { this.FeatureProfileRowChanging(this, new FeatureProfileRowChangeEvent(((FeatureProfileRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FeatureProfileRowDeleted != null)) { this.FeatureProfileRowDeleted(this, new FeatureProfileRowChangeEvent(((FeatureProfileRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FeatureProfileRowDeleting != null)) { this.FeatureProfileRowDeleting(this, new FeatureProfileRowChangeEvent(((FeatureProfileRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveFeatureProfileRow(FeatureProfileRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class FeatureProfileRow : global::System.Data.DataRow {
            private FeatureProfileDataTable tableFeatureProfile;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FeatureProfileRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFeatureProfile = ((FeatureProfileDataTable)(this.Table)); }
        }
        public class FeatureProfileRowChangeEvent : global::System.EventArgs {
            private FeatureProfileRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileRowChangeEvent(FeatureProfileRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class FeatureProfileEntryDataTable : global::System.Data.TypedTableBase<FeatureProfileEntryRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileEntryDataTable() {
                this.TableName = "FeatureProfileEntry";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FeatureProfileEntryDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected FeatureProfileEntryDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileEntryRow this[int index] { get { return ((FeatureProfileEntryRow)(this.Rows[index])); } }
            public event FeatureProfileEntryRowChangeEventHandler FeatureProfileEntryRowChanging;
            public event FeatureProfileEntryRowChangeEventHandler FeatureProfileEntryRowChanged;
            public event FeatureProfileEntryRowChangeEventHandler FeatureProfileEntryRowDeleting;
            public event FeatureProfileEntryRowChangeEventHandler FeatureProfileEntryRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddFeatureProfileEntryRow(FeatureProfileEntryRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                FeatureProfileEntryDataTable cln = ((FeatureProfileEntryDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new FeatureProfileEntryDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileEntryRow NewFeatureProfileEntryRow() { return ((FeatureProfileEntryRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FeatureProfileEntryRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(FeatureProfileEntryRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FeatureProfileEntryRowChanged != null)) { this.FeatureProfileEntryRowChanged(this, new FeatureProfileEntryRowChangeEvent(((FeatureProfileEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FeatureProfileEntryRowChanging != null)) { this.FeatureProfileEntryRowChanging(this, new FeatureProfileEntryRowChangeEvent(((FeatureProfileEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FeatureProfileEntryRowDeleted != null)) { this.FeatureProfileEntryRowDeleted(this, new FeatureProfileEntryRowChangeEvent(((FeatureProfileEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FeatureProfileEntryRowDeleting != null)) { this.FeatureProfileEntryRowDeleting(this, new FeatureProfileEntryRowChangeEvent(((FeatureProfileEntryRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveFeatureProfileEntryRow(FeatureProfileEntryRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class FeatureProfileEntryRow : global::System.Data.DataRow {
            private FeatureProfileEntryDataTable tableFeatureProfileEntry;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FeatureProfileEntryRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFeatureProfileEntry = ((FeatureProfileEntryDataTable)(this.Table)); }
        }
        public class FeatureProfileEntryRowChangeEvent : global::System.EventArgs {
            private FeatureProfileEntryRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileEntryRowChangeEvent(FeatureProfileEntryRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FeatureProfileEntryRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PortDataTable : global::System.Data.TypedTableBase<PortRow> {
            private global::System.Data.DataColumn columnPortID;
            private global::System.Data.DataColumn columnPortBundleID;
            private global::System.Data.DataColumn columnPortName;
            private global::System.Data.DataColumn columnHost;
            private global::System.Data.DataColumn columnNonMatchingNumberBehavior;
            private global::System.Data.DataColumn columnNonMatchingNumberCallingNumber;
            private global::System.Data.DataColumn columnMaxIncommingCalls;
            private global::System.Data.DataColumn columnMaxOutgoingCalls;
            private global::System.Data.DataColumn columnMaxCalls;
            private global::System.Data.DataColumn columnEnabled;
            private global::System.Data.DataColumn columnPortDescription;
            private global::System.Data.DataColumn columnCodecG711;
            private global::System.Data.DataColumn columnCodecG729;
            private global::System.Data.DataColumn columnCodecT38;
            private global::System.Data.DataColumn columnMasterPBXPublicAccessPrefix;
            private global::System.Data.DataColumn columnLocationID;
            private global::System.Data.DataColumn columnProfileID;
            private global::System.Data.DataColumn columnPortBundleName;
            private global::System.Data.DataColumn columnEnableLCR;
            private global::System.Data.DataColumn columnAccessPrefix;
            private global::System.Data.DataColumn columnPortBundleType;
            private global::System.Data.DataColumn columnProviderID;
            private global::System.Data.DataColumn columnCustomProviderSettingsEnabled;
            private global::System.Data.DataColumn columnProviderSettingsName;
            private global::System.Data.DataColumn columnPortBundleDescription;
            private global::System.Data.DataColumn columnOutBoundCalledNumberConversion;
            private global::System.Data.DataColumn columnOutBoundCallingNumberConversion;
            private global::System.Data.DataColumn columnInBoundCalledNumberConversion;
            private global::System.Data.DataColumn columnInBoundCallingNumberConversion;
            private global::System.Data.DataColumn columnEnableCallRecording;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnCodecG722;
            private global::System.Data.DataColumn columnPSK_S;
            private global::System.Data.DataColumn columnMediaEncryptionType;
            private global::System.Data.DataColumn columnSiteConnectionType;
            private global::System.Data.DataColumn columnTransportDataType;
            private global::System.Data.DataColumn columnSyncDataType;
            private global::System.Data.DataColumn columnCodecTransparent;
            private global::System.Data.DataColumn columnNoSupportOfInitialInvitesWithG711AndT38;
            private global::System.Data.DataColumn columnSupportsFaxmethod3;
            private global::System.Data.DataColumn columnCodecG711_A_law;
            private global::System.Data.DataColumn columnCodecPreferenceMode;
            private global::System.Data.DataColumn columnDescription;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PortDataTable() {
                this.TableName = "Port";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PortDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PortDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortIDColumn { get { return this.columnPortID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortBundleIDColumn { get { return this.columnPortBundleID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortNameColumn { get { return this.columnPortName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HostColumn { get { return this.columnHost; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NonMatchingNumberBehaviorColumn { get { return this.columnNonMatchingNumberBehavior; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NonMatchingNumberCallingNumberColumn { get { return this.columnNonMatchingNumberCallingNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxIncommingCallsColumn { get { return this.columnMaxIncommingCalls; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxOutgoingCallsColumn { get { return this.columnMaxOutgoingCalls; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxCallsColumn { get { return this.columnMaxCalls; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EnabledColumn { get { return this.columnEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortDescriptionColumn { get { return this.columnPortDescription; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG711Column { get { return this.columnCodecG711; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG729Column { get { return this.columnCodecG729; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecT38Column { get { return this.columnCodecT38; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MasterPBXPublicAccessPrefixColumn { get { return this.columnMasterPBXPublicAccessPrefix; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LocationIDColumn { get { return this.columnLocationID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProfileIDColumn { get { return this.columnProfileID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortBundleNameColumn { get { return this.columnPortBundleName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EnableLCRColumn { get { return this.columnEnableLCR; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AccessPrefixColumn { get { return this.columnAccessPrefix; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortBundleTypeColumn { get { return this.columnPortBundleType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProviderIDColumn { get { return this.columnProviderID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CustomProviderSettingsEnabledColumn { get { return this.columnCustomProviderSettingsEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProviderSettingsNameColumn { get { return this.columnProviderSettingsName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PortBundleDescriptionColumn { get { return this.columnPortBundleDescription; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OutBoundCalledNumberConversionColumn { get { return this.columnOutBoundCalledNumberConversion; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OutBoundCallingNumberConversionColumn { get { return this.columnOutBoundCallingNumberConversion; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn InBoundCalledNumberConversionColumn { get { return this.columnInBoundCalledNumberConversion; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn InBoundCallingNumberConversionColumn { get { return this.columnInBoundCallingNumberConversion; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EnableCallRecordingColumn { get { return this.columnEnableCallRecording; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG722Column { get { return this.columnCodecG722; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PSK_SColumn { get { return this.columnPSK_S; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MediaEncryptionTypeColumn { get { return this.columnMediaEncryptionType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SiteConnectionTypeColumn { get { return this.columnSiteConnectionType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TransportDataTypeColumn { get { return this.columnTransportDataType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SyncDataTypeColumn { get { return this.columnSyncDataType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecTransparentColumn { get { return this.columnCodecTransparent; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NoSupportOfInitialInvitesWithG711AndT38Column { get { return this.columnNoSupportOfInitialInvitesWithG711AndT38; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SupportsFaxmethod3Column { get { return this.columnSupportsFaxmethod3; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG711_A_lawColumn { get { return this.columnCodecG711_A_law; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecPreferenceModeColumn { get { return this.columnCodecPreferenceMode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DescriptionColumn { get { return this.columnDescription; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PortRow this[int index] { get { return ((PortRow)(this.Rows[index])); } }
            public event PortRowChangeEventHandler PortRowChanging;
            public event PortRowChangeEventHandler PortRowChanged;
            public event PortRowChangeEventHandler PortRowDeleting;
            public event PortRowChangeEventHandler PortRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPortRow(PortRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PortRow AddPortRow(int PortID, int PortBundleID, string PortName, string Host, string NonMatchingNumberBehavior, string NonMatchingNumberCallingNumber, string MaxIncommingCalls, string MaxOutgoingCalls, string MaxCalls, bool Enabled, string PortDescription, bool CodecG711, bool CodecG729, bool CodecT38, string MasterPBXPublicAccessPrefix, int LocationID, string ProfileID, string PortBundleName, bool EnableLCR, string AccessPrefix, short PortBundleType, string ProviderID, bool CustomProviderSettingsEnabled, string ProviderSettingsName, string PortBundleDescription, string OutBoundCalledNumberConversion, string OutBoundCallingNumberConversion, string InBoundCalledNumberConversion, string InBoundCallingNumberConversion, bool EnableCallRecording, string Name, bool CodecG722, string PSK_S, string MediaEncryptionType, string SiteConnectionType, string TransportDataType, string SyncDataType, bool CodecTransparent, bool NoSupportOfInitialInvitesWithG711AndT38, bool SupportsFaxmethod3, bool CodecG711_A_law, short CodecPreferenceMode, string Description) {
                PortRow row = ((PortRow)(this.NewRow()));
                row.ItemArray = new object[] { PortID, PortBundleID, PortName, Host, NonMatchingNumberBehavior, NonMatchingNumberCallingNumber, MaxIncommingCalls, MaxOutgoingCalls, MaxCalls, Enabled, PortDescription, CodecG711, CodecG729, CodecT38, MasterPBXPublicAccessPrefix, LocationID, ProfileID, PortBundleName, EnableLCR, AccessPrefix, PortBundleType, ProviderID, CustomProviderSettingsEnabled, ProviderSettingsName, PortBundleDescription, OutBoundCalledNumberConversion, OutBoundCallingNumberConversion, InBoundCalledNumberConversion, InBoundCallingNumberConversion, EnableCallRecording, Name, CodecG722, PSK_S, MediaEncryptionType, SiteConnectionType, TransportDataType, SyncDataType, CodecTransparent, NoSupportOfInitialInvitesWithG711AndT38, SupportsFaxmethod3, CodecG711_A_law, CodecPreferenceMode, Description };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PortDataTable cln = ((PortDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new PortDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnPortID = base.Columns["PortID"];
                this.columnPortBundleID = base.Columns["PortBundleID"];
                this.columnPortName = base.Columns["PortName"];
                this.columnHost = base.Columns["Host"];
                this.columnNonMatchingNumberBehavior = base.Columns["NonMatchingNumberBehavior"];
                this.columnNonMatchingNumberCallingNumber = base.Columns["NonMatchingNumberCallingNumber"];
                this.columnMaxIncommingCalls = base.Columns["MaxIncommingCalls"];
                this.columnMaxOutgoingCalls = base.Columns["MaxOutgoingCalls"];
                this.columnMaxCalls = base.Columns["MaxCalls"];
                this.columnEnabled = base.Columns["Enabled"];
                this.columnPortDescription = base.Columns["PortDescription"];
                this.columnCodecG711 = base.Columns["CodecG711"];
                this.columnCodecG729 = base.Columns["CodecG729"];
                this.columnCodecT38 = base.Columns["CodecT38"];
                this.columnMasterPBXPublicAccessPrefix = base.Columns["MasterPBXPublicAccessPrefix"];
                this.columnLocationID = base.Columns["LocationID"];
                this.columnProfileID = base.Columns["ProfileID"];
                this.columnPortBundleName = base.Columns["PortBundleName"];
                this.columnEnableLCR = base.Columns["EnableLCR"];
                this.columnAccessPrefix = base.Columns["AccessPrefix"];
                this.columnPortBundleType = base.Columns["PortBundleType"];
                this.columnProviderID = base.Columns["ProviderID"];
                this.columnCustomProviderSettingsEnabled = base.Columns["CustomProviderSettingsEnabled"];
                this.columnProviderSettingsName = base.Columns["ProviderSettingsName"];
                this.columnPortBundleDescription = base.Columns["PortBundleDescription"];
                this.columnOutBoundCalledNumberConversion = base.Columns["OutBoundCalledNumberConversion"];
                this.columnOutBoundCallingNumberConversion = base.Columns["OutBoundCallingNumberConversion"];
                this.columnInBoundCalledNumberConversion = base.Columns["InBoundCalledNumberConversion"];
                this.columnInBoundCallingNumberConversion = base.Columns["InBoundCallingNumberConversion"];
                this.columnEnableCallRecording = base.Columns["EnableCallRecording"];
                this.columnName = base.Columns["Name"];
                this.columnCodecG722 = base.Columns["CodecG722"];
                this.columnPSK_S = base.Columns["PSK_S"];
                this.columnMediaEncryptionType = base.Columns["MediaEncryptionType"];
                this.columnSiteConnectionType = base.Columns["SiteConnectionType"];
                this.columnTransportDataType = base.Columns["TransportDataType"];
                this.columnSyncDataType = base.Columns["SyncDataType"];
                this.columnCodecTransparent = base.Columns["CodecTransparent"];
                this.columnNoSupportOfInitialInvitesWithG711AndT38 = base.Columns["NoSupportOfInitialInvitesWithG711AndT38"];
                this.columnSupportsFaxmethod3 = base.Columns["SupportsFaxmethod3"];
                this.columnCodecG711_A_law = base.Columns["CodecG711_A_law"];
                this.columnCodecPreferenceMode = base.Columns["CodecPreferenceMode"];
                this.columnDescription = base.Columns["Description"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnPortID = new global::System.Data.DataColumn("PortID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortID);
                this.columnPortBundleID = new global::System.Data.DataColumn("PortBundleID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortBundleID);
                this.columnPortName = new global::System.Data.DataColumn("PortName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortName);
                this.columnHost = new global::System.Data.DataColumn("Host", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHost);
                this.columnNonMatchingNumberBehavior = new global::System.Data.DataColumn("NonMatchingNumberBehavior", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNonMatchingNumberBehavior);
                this.columnNonMatchingNumberCallingNumber = new global::System.Data.DataColumn("NonMatchingNumberCallingNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNonMatchingNumberCallingNumber);
                this.columnMaxIncommingCalls = new global::System.Data.DataColumn("MaxIncommingCalls", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxIncommingCalls);
                this.columnMaxOutgoingCalls = new global::System.Data.DataColumn("MaxOutgoingCalls", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxOutgoingCalls);
                this.columnMaxCalls = new global::System.Data.DataColumn("MaxCalls", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxCalls);
                this.columnEnabled = new global::System.Data.DataColumn("Enabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnabled);
                this.columnPortDescription = new global::System.Data.DataColumn("PortDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortDescription);
                this.columnCodecG711 = new global::System.Data.DataColumn("CodecG711", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG711);
                this.columnCodecG729 = new global::System.Data.DataColumn("CodecG729", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG729);
                this.columnCodecT38 = new global::System.Data.DataColumn("CodecT38", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecT38);
                this.columnMasterPBXPublicAccessPrefix = new global::System.Data.DataColumn("MasterPBXPublicAccessPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMasterPBXPublicAccessPrefix);
                this.columnLocationID = new global::System.Data.DataColumn("LocationID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocationID);
                this.columnProfileID = new global::System.Data.DataColumn("ProfileID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProfileID);
                this.columnPortBundleName = new global::System.Data.DataColumn("PortBundleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortBundleName);
                this.columnEnableLCR = new global::System.Data.DataColumn("EnableLCR", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnableLCR);
                this.columnAccessPrefix = new global::System.Data.DataColumn("AccessPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessPrefix);
                this.columnPortBundleType = new global::System.Data.DataColumn("PortBundleType", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortBundleType);
                this.columnProviderID = new global::System.Data.DataColumn("ProviderID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProviderID);
                this.columnCustomProviderSettingsEnabled = new global::System.Data.DataColumn("CustomProviderSettingsEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCustomProviderSettingsEnabled);
                this.columnProviderSettingsName = new global::System.Data.DataColumn("ProviderSettingsName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProviderSettingsName);
                this.columnPortBundleDescription = new global::System.Data.DataColumn("PortBundleDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPortBundleDescription);
                this.columnOutBoundCalledNumberConversion = new global::System.Data.DataColumn("OutBoundCalledNumberConversion", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutBoundCalledNumberConversion);
                this.columnOutBoundCallingNumberConversion = new global::System.Data.DataColumn("OutBoundCallingNumberConversion", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutBoundCallingNumberConversion);
                this.columnInBoundCalledNumberConversion = new global::System.Data.DataColumn("InBoundCalledNumberConversion", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInBoundCalledNumberConversion);
                this.columnInBoundCallingNumberConversion = new global::System.Data.DataColumn("InBoundCallingNumberConversion", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInBoundCallingNumberConversion);
                this.columnEnableCallRecording = new global::System.Data.DataColumn("EnableCallRecording", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnableCallRecording);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnCodecG722 = new global::System.Data.DataColumn("CodecG722", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG722);
                this.columnPSK_S = new global::System.Data.DataColumn("PSK_S", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPSK_S);
                this.columnMediaEncryptionType = new global::System.Data.DataColumn("MediaEncryptionType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMediaEncryptionType);
                this.columnSiteConnectionType = new global::System.Data.DataColumn("SiteConnectionType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSiteConnectionType);
                this.columnTransportDataType = new global::System.Data.DataColumn("TransportDataType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTransportDataType);
                this.columnSyncDataType = new global::System.Data.DataColumn("SyncDataType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSyncDataType);
                this.columnCodecTransparent = new global::System.Data.DataColumn("CodecTransparent", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecTransparent);
                this.columnNoSupportOfInitialInvitesWithG711AndT38 = new global::System.Data.DataColumn("NoSupportOfInitialInvitesWithG711AndT38", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNoSupportOfInitialInvitesWithG711AndT38);
                this.columnSupportsFaxmethod3 = new global::System.Data.DataColumn("SupportsFaxmethod3", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSupportsFaxmethod3);
                this.columnCodecG711_A_law = new global::System.Data.DataColumn("CodecG711_A_law", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG711_A_law);
                this.columnCodecPreferenceMode = new global::System.Data.DataColumn("CodecPreferenceMode", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecPreferenceMode);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PortRow NewPortRow() { return ((PortRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PortRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(PortRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PortRowChanged != null)) { this.PortRowChanged(this, new PortRowChangeEvent(((PortRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PortRowChanging != null)) { this.PortRowChanging(this, new PortRowChangeEvent(((PortRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PortRowDeleted != null)) { this.PortRowDeleted(this, new PortRowChangeEvent(((PortRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PortRowDeleting != null)) { this.PortRowDeleting(this, new PortRowChangeEvent(((PortRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePortRow(PortRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class PortRow : global::System.Data.DataRow {
            private PortDataTable tablePort;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PortRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePort = ((PortDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PortID {
                get {
                    try { return ((int)(this[this.tablePort.PortIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortID' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PortBundleID {
                get {
                    try { return ((int)(this[this.tablePort.PortBundleIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortBundleID' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortBundleIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PortName {
                get {
                    try { return ((string)(this[this.tablePort.PortNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortName' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Host {
                get {
                    try { return ((string)(this[this.tablePort.HostColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Host' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.HostColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NonMatchingNumberBehavior {
                get {
                    try { return ((string)(this[this.tablePort.NonMatchingNumberBehaviorColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NonMatchingNumberBehavior' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.NonMatchingNumberBehaviorColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NonMatchingNumberCallingNumber {
                get {
                    try { return ((string)(this[this.tablePort.NonMatchingNumberCallingNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NonMatchingNumberCallingNumber' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.NonMatchingNumberCallingNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MaxIncommingCalls {
                get {
                    try { return ((string)(this[this.tablePort.MaxIncommingCallsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxIncommingCalls' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.MaxIncommingCallsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MaxOutgoingCalls {
                get {
                    try { return ((string)(this[this.tablePort.MaxOutgoingCallsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxOutgoingCalls' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.MaxOutgoingCallsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MaxCalls {
                get {
                    try { return ((string)(this[this.tablePort.MaxCallsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxCalls' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.MaxCallsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Enabled {
                get {
                    try { return ((bool)(this[this.tablePort.EnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Enabled' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.EnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PortDescription {
                get {
                    try { return ((string)(this[this.tablePort.PortDescriptionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortDescription' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortDescriptionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG711 {
                get {
                    try { return ((bool)(this[this.tablePort.CodecG711Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG711' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecG711Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG729 {
                get {
                    try { return ((bool)(this[this.tablePort.CodecG729Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG729' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecG729Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecT38 {
                get {
                    try { return ((bool)(this[this.tablePort.CodecT38Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecT38' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecT38Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MasterPBXPublicAccessPrefix {
                get {
                    try { return ((string)(this[this.tablePort.MasterPBXPublicAccessPrefixColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MasterPBXPublicAccessPrefix' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.MasterPBXPublicAccessPrefixColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LocationID {
                get {
                    try { return ((int)(this[this.tablePort.LocationIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LocationID' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.LocationIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProfileID {
                get {
                    try { return ((string)(this[this.tablePort.ProfileIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ProfileID' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.ProfileIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PortBundleName {
                get {
                    try { return ((string)(this[this.tablePort.PortBundleNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortBundleName' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortBundleNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EnableLCR {
                get {
                    try { return ((bool)(this[this.tablePort.EnableLCRColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EnableLCR' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.EnableLCRColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AccessPrefix {
                get {
                    try { return ((string)(this[this.tablePort.AccessPrefixColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AccessPrefix' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.AccessPrefixColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short PortBundleType {
                get {
                    try { return ((short)(this[this.tablePort.PortBundleTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortBundleType' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortBundleTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProviderID {
                get {
                    try { return ((string)(this[this.tablePort.ProviderIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ProviderID' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.ProviderIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CustomProviderSettingsEnabled {
                get {
                    try { return ((bool)(this[this.tablePort.CustomProviderSettingsEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CustomProviderSettingsEnabled' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CustomProviderSettingsEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProviderSettingsName {
                get {
                    try { return ((string)(this[this.tablePort.ProviderSettingsNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ProviderSettingsName' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.ProviderSettingsNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PortBundleDescription {
                get {
                    try { return ((string)(this[this.tablePort.PortBundleDescriptionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PortBundleDescription' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PortBundleDescriptionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string OutBoundCalledNumberConversion {
                get {
                    try { return ((string)(this[this.tablePort.OutBoundCalledNumberConversionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'OutBoundCalledNumberConversion' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.OutBoundCalledNumberConversionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string OutBoundCallingNumberConversion {
                get {
                    try { return ((string)(this[this.tablePort.OutBoundCallingNumberConversionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'OutBoundCallingNumberConversion' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.OutBoundCallingNumberConversionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InBoundCalledNumberConversion {
                get {
                    try { return ((string)(this[this.tablePort.InBoundCalledNumberConversionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'InBoundCalledNumberConversion' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.InBoundCalledNumberConversionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InBoundCallingNumberConversion {
                get {
                    try { return ((string)(this[this.tablePort.InBoundCallingNumberConversionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'InBoundCallingNumberConversion' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.InBoundCallingNumberConversionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EnableCallRecording {
                get {
                    try { return ((bool)(this[this.tablePort.EnableCallRecordingColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EnableCallRecording' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.EnableCallRecordingColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tablePort.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG722 {
                get {
                    try { return ((bool)(this[this.tablePort.CodecG722Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG722' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecG722Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PSK_S {
                get {
                    try { return ((string)(this[this.tablePort.PSK_SColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PSK_S' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.PSK_SColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MediaEncryptionType {
                get {
                    try { return ((string)(this[this.tablePort.MediaEncryptionTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MediaEncryptionType' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.MediaEncryptionTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SiteConnectionType {
                get {
                    try { return ((string)(this[this.tablePort.SiteConnectionTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SiteConnectionType' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.SiteConnectionTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TransportDataType {
                get {
                    try { return ((string)(this[this.tablePort.TransportDataTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'TransportDataType' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.TransportDataTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SyncDataType {
                get {
                    try { return ((string)(this[this.tablePort.SyncDataTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SyncDataType' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.SyncDataTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecTransparent {
                get {
                    try { return ((bool)(this[this.tablePort.CodecTransparentColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecTransparent' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecTransparentColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool NoSupportOfInitialInvitesWithG711AndT38 {
                get {
                    try { return ((bool)(this[this.tablePort.NoSupportOfInitialInvitesWithG711AndT38Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NoSupportOfInitialInvitesWithG711AndT38' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.NoSupportOfInitialInvitesWithG711AndT38Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SupportsFaxmethod3 {
                get {
                    try { return ((bool)(this[this.tablePort.SupportsFaxmethod3Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SupportsFaxmethod3' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.SupportsFaxmethod3Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG711_A_law {
                get {
                    try { return ((bool)(this[this.tablePort.CodecG711_A_lawColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG711_A_law' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecG711_A_lawColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short CodecPreferenceMode {
                get {
                    try { return ((short)(this[this.tablePort.CodecPreferenceModeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecPreferenceMode' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.CodecPreferenceModeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Description {
                get {
                    try { return ((string)(this[this.tablePort.DescriptionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Description' in table 'Port' is DBNull.", e); }
                }
                set { this[this.tablePort.DescriptionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortIDNull() { return this.IsNull(this.tablePort.PortIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortIDNull() { this[this.tablePort.PortIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortBundleIDNull() { return this.IsNull(this.tablePort.PortBundleIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortBundleIDNull() { this[this.tablePort.PortBundleIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortNameNull() { return this.IsNull(this.tablePort.PortNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortNameNull() { this[this.tablePort.PortNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHostNull() { return this.IsNull(this.tablePort.HostColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHostNull() { this[this.tablePort.HostColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNonMatchingNumberBehaviorNull() { return this.IsNull(this.tablePort.NonMatchingNumberBehaviorColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNonMatchingNumberBehaviorNull() { this[this.tablePort.NonMatchingNumberBehaviorColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNonMatchingNumberCallingNumberNull() { return this.IsNull(this.tablePort.NonMatchingNumberCallingNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNonMatchingNumberCallingNumberNull() { this[this.tablePort.NonMatchingNumberCallingNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxIncommingCallsNull() { return this.IsNull(this.tablePort.MaxIncommingCallsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxIncommingCallsNull() { this[this.tablePort.MaxIncommingCallsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxOutgoingCallsNull() { return this.IsNull(this.tablePort.MaxOutgoingCallsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxOutgoingCallsNull() { this[this.tablePort.MaxOutgoingCallsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxCallsNull() { return this.IsNull(this.tablePort.MaxCallsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxCallsNull() { this[this.tablePort.MaxCallsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnabledNull() { return this.IsNull(this.tablePort.EnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEnabledNull() { this[this.tablePort.EnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortDescriptionNull() { return this.IsNull(this.tablePort.PortDescriptionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortDescriptionNull() { this[this.tablePort.PortDescriptionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG711Null() { return this.IsNull(this.tablePort.CodecG711Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG711Null() { this[this.tablePort.CodecG711Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG729Null() { return this.IsNull(this.tablePort.CodecG729Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG729Null() { this[this.tablePort.CodecG729Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecT38Null() { return this.IsNull(this.tablePort.CodecT38Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecT38Null() { this[this.tablePort.CodecT38Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMasterPBXPublicAccessPrefixNull() { return this.IsNull(this.tablePort.MasterPBXPublicAccessPrefixColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMasterPBXPublicAccessPrefixNull() { this[this.tablePort.MasterPBXPublicAccessPrefixColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLocationIDNull() { return this.IsNull(this.tablePort.LocationIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLocationIDNull() { this[this.tablePort.LocationIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProfileIDNull() { return this.IsNull(this.tablePort.ProfileIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProfileIDNull() { this[this.tablePort.ProfileIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortBundleNameNull() { return this.IsNull(this.tablePort.PortBundleNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortBundleNameNull() { this[this.tablePort.PortBundleNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnableLCRNull() { return this.IsNull(this.tablePort.EnableLCRColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEnableLCRNull() { this[this.tablePort.EnableLCRColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessPrefixNull() { return this.IsNull(this.tablePort.AccessPrefixColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessPrefixNull() { this[this.tablePort.AccessPrefixColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortBundleTypeNull() { return this.IsNull(this.tablePort.PortBundleTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortBundleTypeNull() { this[this.tablePort.PortBundleTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProviderIDNull() { return this.IsNull(this.tablePort.ProviderIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProviderIDNull() { this[this.tablePort.ProviderIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCustomProviderSettingsEnabledNull() { return this.IsNull(this.tablePort.CustomProviderSettingsEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCustomProviderSettingsEnabledNull() { this[this.tablePort.CustomProviderSettingsEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProviderSettingsNameNull() { return this.IsNull(this.tablePort.ProviderSettingsNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProviderSettingsNameNull() { this[this.tablePort.ProviderSettingsNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPortBundleDescriptionNull() { return this.IsNull(this.tablePort.PortBundleDescriptionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPortBundleDescriptionNull() { this[this.tablePort.PortBundleDescriptionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOutBoundCalledNumberConversionNull() { return this.IsNull(this.tablePort.OutBoundCalledNumberConversionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOutBoundCalledNumberConversionNull() { this[this.tablePort.OutBoundCalledNumberConversionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOutBoundCallingNumberConversionNull() { return this.IsNull(this.tablePort.OutBoundCallingNumberConversionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOutBoundCallingNumberConversionNull() { this[this.tablePort.OutBoundCallingNumberConversionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInBoundCalledNumberConversionNull() { return this.IsNull(this.tablePort.InBoundCalledNumberConversionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInBoundCalledNumberConversionNull() { this[this.tablePort.InBoundCalledNumberConversionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInBoundCallingNumberConversionNull() { return this.IsNull(this.tablePort.InBoundCallingNumberConversionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInBoundCallingNumberConversionNull() { this[this.tablePort.InBoundCallingNumberConversionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnableCallRecordingNull() { return this.IsNull(this.tablePort.EnableCallRecordingColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEnableCallRecordingNull() { this[this.tablePort.EnableCallRecordingColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tablePort.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tablePort.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG722Null() { return this.IsNull(this.tablePort.CodecG722Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG722Null() { this[this.tablePort.CodecG722Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPSK_SNull() { return this.IsNull(this.tablePort.PSK_SColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPSK_SNull() { this[this.tablePort.PSK_SColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMediaEncryptionTypeNull() { return this.IsNull(this.tablePort.MediaEncryptionTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMediaEncryptionTypeNull() { this[this.tablePort.MediaEncryptionTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSiteConnectionTypeNull() { return this.IsNull(this.tablePort.SiteConnectionTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSiteConnectionTypeNull() { this[this.tablePort.SiteConnectionTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTransportDataTypeNull() { return this.IsNull(this.tablePort.TransportDataTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTransportDataTypeNull() { this[this.tablePort.TransportDataTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSyncDataTypeNull() { return this.IsNull(this.tablePort.SyncDataTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSyncDataTypeNull() { this[this.tablePort.SyncDataTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecTransparentNull() { return this.IsNull(this.tablePort.CodecTransparentColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecTransparentNull() { this[this.tablePort.CodecTransparentColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNoSupportOfInitialInvitesWithG711AndT38Null() { return this.IsNull(this.tablePort.NoSupportOfInitialInvitesWithG711AndT38Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNoSupportOfInitialInvitesWithG711AndT38Null() { this[this.tablePort.NoSupportOfInitialInvitesWithG711AndT38Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSupportsFaxmethod3Null() { return this.IsNull(this.tablePort.SupportsFaxmethod3Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSupportsFaxmethod3Null() { this[this.tablePort.SupportsFaxmethod3Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG711_A_lawNull() { return this.IsNull(this.tablePort.CodecG711_A_lawColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG711_A_lawNull() { this[this.tablePort.CodecG711_A_lawColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecPreferenceModeNull() { return this.IsNull(this.tablePort.CodecPreferenceModeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecPreferenceModeNull() { this[this.tablePort.CodecPreferenceModeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescriptionNull() { return this.IsNull(this.tablePort.DescriptionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescriptionNull() { this[this.tablePort.DescriptionColumn] = global::System.Convert.DBNull; }
        }
        public class PortRowChangeEvent : global::System.EventArgs {
            private PortRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PortRowChangeEvent(PortRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PortRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
    }
}
