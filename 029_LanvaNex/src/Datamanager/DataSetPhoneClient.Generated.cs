// Parts of the typed DataSet DataSetPhoneClient that its fragment files do not hold, written from DataSetPhoneClient.xsd.
// The fragments (DataSetPhoneClient.Designer.cs, DataSetPhoneClient.2.Designer.cs) keep their own members; these complete the classes.
namespace LanvaNex.Datamanager {
    public partial class DataSetPhoneClient : global::System.Data.DataSet {
        private PhoneBookDataTable tablePhoneBook;
        private PhoneClientViewDataTable tablePhoneClientView;
        private UserNumberMappingViewDataTable tableUserNumberMappingView;
        private UsersDataTable tableUsers;
        private ParallelCallsDataTable tableParallelCalls;
        private EnabledCRMRulesDataTable tableEnabledCRMRules;
        private MobileIdentificationNumbersDataTable tableMobileIdentificationNumbers;
        private PBXPhoneBookDataTable tablePBXPhoneBook;
        private NarrowUserListDataTable tableNarrowUserList;
        private UserObleRoPINMACListDataTable tableUserObleRoPINMACList;
        private UserPresenceDataDataTable tableUserPresenceData;
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataSetPhoneClient() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected DataSetPhoneClient(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context, false) {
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
                if ((ds.Tables["PhoneBook"] != null)) { base.Tables.Add(new PhoneBookDataTable(ds.Tables["PhoneBook"])); }
                if ((ds.Tables["PhoneClientView"] != null)) { base.Tables.Add(new PhoneClientViewDataTable(ds.Tables["PhoneClientView"])); }
                if ((ds.Tables["UserNumberMappingView"] != null)) { base.Tables.Add(new UserNumberMappingViewDataTable(ds.Tables["UserNumberMappingView"])); }
                if ((ds.Tables["Users"] != null)) { base.Tables.Add(new UsersDataTable(ds.Tables["Users"])); }
                if ((ds.Tables["ParallelCalls"] != null)) { base.Tables.Add(new ParallelCallsDataTable(ds.Tables["ParallelCalls"])); }
                if ((ds.Tables["EnabledCRMRules"] != null)) { base.Tables.Add(new EnabledCRMRulesDataTable(ds.Tables["EnabledCRMRules"])); }
                if ((ds.Tables["MobileIdentificationNumbers"] != null)) { base.Tables.Add(new MobileIdentificationNumbersDataTable(ds.Tables["MobileIdentificationNumbers"])); }
                if ((ds.Tables["PBXPhoneBook"] != null)) { base.Tables.Add(new PBXPhoneBookDataTable(ds.Tables["PBXPhoneBook"])); }
                if ((ds.Tables["NarrowUserList"] != null)) { base.Tables.Add(new NarrowUserListDataTable(ds.Tables["NarrowUserList"])); }
                if ((ds.Tables["UserObleRoPINMACList"] != null)) { base.Tables.Add(new UserObleRoPINMACListDataTable(ds.Tables["UserObleRoPINMACList"])); }
                if ((ds.Tables["UserPresenceData"] != null)) { base.Tables.Add(new UserPresenceDataDataTable(ds.Tables["UserPresenceData"])); }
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
        public PhoneBookDataTable PhoneBook {
            get { return this.tablePhoneBook; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PhoneClientViewDataTable PhoneClientView {
            get { return this.tablePhoneClientView; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserNumberMappingViewDataTable UserNumberMappingView {
            get { return this.tableUserNumberMappingView; }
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
        public ParallelCallsDataTable ParallelCalls {
            get { return this.tableParallelCalls; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public EnabledCRMRulesDataTable EnabledCRMRules {
            get { return this.tableEnabledCRMRules; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public MobileIdentificationNumbersDataTable MobileIdentificationNumbers {
            get { return this.tableMobileIdentificationNumbers; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PBXPhoneBookDataTable PBXPhoneBook {
            get { return this.tablePBXPhoneBook; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public NarrowUserListDataTable NarrowUserList {
            get { return this.tableNarrowUserList; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserObleRoPINMACListDataTable UserObleRoPINMACList {
            get { return this.tableUserObleRoPINMACList; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserPresenceDataDataTable UserPresenceData {
            get { return this.tableUserPresenceData; }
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
            DataSetPhoneClient cln = ((DataSetPhoneClient)(base.Clone()));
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
                if ((ds.Tables["PhoneBook"] != null)) { base.Tables.Add(new PhoneBookDataTable(ds.Tables["PhoneBook"])); }
                if ((ds.Tables["PhoneClientView"] != null)) { base.Tables.Add(new PhoneClientViewDataTable(ds.Tables["PhoneClientView"])); }
                if ((ds.Tables["UserNumberMappingView"] != null)) { base.Tables.Add(new UserNumberMappingViewDataTable(ds.Tables["UserNumberMappingView"])); }
                if ((ds.Tables["Users"] != null)) { base.Tables.Add(new UsersDataTable(ds.Tables["Users"])); }
                if ((ds.Tables["ParallelCalls"] != null)) { base.Tables.Add(new ParallelCallsDataTable(ds.Tables["ParallelCalls"])); }
                if ((ds.Tables["EnabledCRMRules"] != null)) { base.Tables.Add(new EnabledCRMRulesDataTable(ds.Tables["EnabledCRMRules"])); }
                if ((ds.Tables["MobileIdentificationNumbers"] != null)) { base.Tables.Add(new MobileIdentificationNumbersDataTable(ds.Tables["MobileIdentificationNumbers"])); }
                if ((ds.Tables["PBXPhoneBook"] != null)) { base.Tables.Add(new PBXPhoneBookDataTable(ds.Tables["PBXPhoneBook"])); }
                if ((ds.Tables["NarrowUserList"] != null)) { base.Tables.Add(new NarrowUserListDataTable(ds.Tables["NarrowUserList"])); }
                if ((ds.Tables["UserObleRoPINMACList"] != null)) { base.Tables.Add(new UserObleRoPINMACListDataTable(ds.Tables["UserObleRoPINMACList"])); }
                if ((ds.Tables["UserPresenceData"] != null)) { base.Tables.Add(new UserPresenceDataDataTable(ds.Tables["UserPresenceData"])); }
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
            this.tablePhoneBook = ((PhoneBookDataTable)(base.Tables["PhoneBook"]));
            if ((initTable == true)) { if ((this.tablePhoneBook != null)) { this.tablePhoneBook.InitVars(); } }
            this.tablePhoneClientView = ((PhoneClientViewDataTable)(base.Tables["PhoneClientView"]));
            if ((initTable == true)) { if ((this.tablePhoneClientView != null)) { this.tablePhoneClientView.InitVars(); } }
            this.tableUserNumberMappingView = ((UserNumberMappingViewDataTable)(base.Tables["UserNumberMappingView"]));
            if ((initTable == true)) { if ((this.tableUserNumberMappingView != null)) { this.tableUserNumberMappingView.InitVars(); } }
            this.tableUsers = ((UsersDataTable)(base.Tables["Users"]));
            if ((initTable == true)) { if ((this.tableUsers != null)) { this.tableUsers.InitVars(); } }
            this.tableParallelCalls = ((ParallelCallsDataTable)(base.Tables["ParallelCalls"]));
            if ((initTable == true)) { if ((this.tableParallelCalls != null)) { this.tableParallelCalls.InitVars(); } }
            this.tableEnabledCRMRules = ((EnabledCRMRulesDataTable)(base.Tables["EnabledCRMRules"]));
            if ((initTable == true)) { if ((this.tableEnabledCRMRules != null)) { this.tableEnabledCRMRules.InitVars(); } }
            this.tableMobileIdentificationNumbers = ((MobileIdentificationNumbersDataTable)(base.Tables["MobileIdentificationNumbers"]));
            if ((initTable == true)) { if ((this.tableMobileIdentificationNumbers != null)) { this.tableMobileIdentificationNumbers.InitVars(); } }
            this.tablePBXPhoneBook = ((PBXPhoneBookDataTable)(base.Tables["PBXPhoneBook"]));
            if ((initTable == true)) { if ((this.tablePBXPhoneBook != null)) { this.tablePBXPhoneBook.InitVars(); } }
            this.tableNarrowUserList = ((NarrowUserListDataTable)(base.Tables["NarrowUserList"]));
            if ((initTable == true)) { if ((this.tableNarrowUserList != null)) { this.tableNarrowUserList.InitVars(); } }
            this.tableUserObleRoPINMACList = ((UserObleRoPINMACListDataTable)(base.Tables["UserObleRoPINMACList"]));
            if ((initTable == true)) { if ((this.tableUserObleRoPINMACList != null)) { this.tableUserObleRoPINMACList.InitVars(); } }
            this.tableUserPresenceData = ((UserPresenceDataDataTable)(base.Tables["UserPresenceData"]));
            if ((initTable == true)) { if ((this.tableUserPresenceData != null)) { this.tableUserPresenceData.InitVars(); } }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "DataSetPhoneClient";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/DataSetPhoneClient.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tablePhoneBook = new PhoneBookDataTable();
            base.Tables.Add(this.tablePhoneBook);
            this.tablePhoneClientView = new PhoneClientViewDataTable();
            base.Tables.Add(this.tablePhoneClientView);
            this.tableUserNumberMappingView = new UserNumberMappingViewDataTable();
            base.Tables.Add(this.tableUserNumberMappingView);
            this.tableUsers = new UsersDataTable();
            base.Tables.Add(this.tableUsers);
            this.tableParallelCalls = new ParallelCallsDataTable();
            base.Tables.Add(this.tableParallelCalls);
            this.tableEnabledCRMRules = new EnabledCRMRulesDataTable();
            base.Tables.Add(this.tableEnabledCRMRules);
            this.tableMobileIdentificationNumbers = new MobileIdentificationNumbersDataTable();
            base.Tables.Add(this.tableMobileIdentificationNumbers);
            this.tablePBXPhoneBook = new PBXPhoneBookDataTable();
            base.Tables.Add(this.tablePBXPhoneBook);
            this.tableNarrowUserList = new NarrowUserListDataTable();
            base.Tables.Add(this.tableNarrowUserList);
            this.tableUserObleRoPINMACList = new UserObleRoPINMACListDataTable();
            base.Tables.Add(this.tableUserObleRoPINMACList);
            this.tableUserPresenceData = new UserPresenceDataDataTable();
            base.Tables.Add(this.tableUserPresenceData);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePhoneBook() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePhoneClientView() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserNumberMappingView() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUsers() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeParallelCalls() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeEnabledCRMRules() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeMobileIdentificationNumbers() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePBXPhoneBook() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeNarrowUserList() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserObleRoPINMACList() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUserPresenceData() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) { this.InitVars(); }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            DataSetPhoneClient ds = new DataSetPhoneClient();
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
        public delegate void PhoneBookRowChangeEventHandler(object sender, PhoneBookRowChangeEvent e);
        public delegate void PhoneClientViewRowChangeEventHandler(object sender, PhoneClientViewRowChangeEvent e);
        public delegate void UserNumberMappingViewRowChangeEventHandler(object sender, UserNumberMappingViewRowChangeEvent e);
        public delegate void UsersRowChangeEventHandler(object sender, UsersRowChangeEvent e);
        public delegate void ParallelCallsRowChangeEventHandler(object sender, ParallelCallsRowChangeEvent e);
        public delegate void EnabledCRMRulesRowChangeEventHandler(object sender, EnabledCRMRulesRowChangeEvent e);
        public delegate void MobileIdentificationNumbersRowChangeEventHandler(object sender, MobileIdentificationNumbersRowChangeEvent e);
        public delegate void PBXPhoneBookRowChangeEventHandler(object sender, PBXPhoneBookRowChangeEvent e);
        public delegate void NarrowUserListRowChangeEventHandler(object sender, NarrowUserListRowChangeEvent e);
        public delegate void UserObleRoPINMACListRowChangeEventHandler(object sender, UserObleRoPINMACListRowChangeEvent e);
        public delegate void UserPresenceDataRowChangeEventHandler(object sender, UserPresenceDataRowChangeEvent e);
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
                DataSetPhoneClient ds = new DataSetPhoneClient();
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
        public partial class PhoneClientViewDataTable : global::System.Data.TypedTableBase<PhoneClientViewRow> {
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnName;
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
            private global::System.Data.DataColumn columnShortName;
            private global::System.Data.DataColumn columnObleRoPin;
            private global::System.Data.DataColumn columnbLocked;
            private global::System.Data.DataColumn columnbAutoLogin;
            private global::System.Data.DataColumn columnAutoLoginPhone;
            private global::System.Data.DataColumn columnAutoLoginEndpoint;
            private global::System.Data.DataColumn columnbFwdOnBusy;
            private global::System.Data.DataColumn columnbFwdOnNoAnswer;
            private global::System.Data.DataColumn columnFwdOnBusyNumber;
            private global::System.Data.DataColumn columnFwdOnNoAnswerNumber;
            private global::System.Data.DataColumn columnFwdOnNoAnswerTimeout;
            private global::System.Data.DataColumn columnVoiceMailFile;
            private global::System.Data.DataColumn columnH323Alias;
            private global::System.Data.DataColumn columnMaxVoiceMailRecLen;
            private global::System.Data.DataColumn columnbH323LoginAllowed;
            private global::System.Data.DataColumn columnNewVoicemail;
            private global::System.Data.DataColumn columnNumFailedPINAuth;
            private global::System.Data.DataColumn columnCodecG711;
            private global::System.Data.DataColumn columnCodecG729;
            private global::System.Data.DataColumn columnCodecT38;
            private global::System.Data.DataColumn columnbConferenceUser;
            private global::System.Data.DataColumn columnRecordingCodec;
            private global::System.Data.DataColumn columnSIPAuthMode;
            private global::System.Data.DataColumn columnLoginDeviceType;
            private global::System.Data.DataColumn columnLongDistCallPrefix;
            private global::System.Data.DataColumn columnInternationalCallPrefix;
            private global::System.Data.DataColumn columnCountryCode;
            private global::System.Data.DataColumn columnAreaCode;
            private global::System.Data.DataColumn columnTimeZoneDelta;
            private global::System.Data.DataColumn columnDayLightSavingTimeDelta;
            private global::System.Data.DataColumn columnDefaultPublicAccessPrefix;
            private global::System.Data.DataColumn columnPublicAccessPrefixes;
            private global::System.Data.DataColumn columnDefaultVoiceMailFile;
            private global::System.Data.DataColumn columnDefaultVoiceMailRecCodec;
            private global::System.Data.DataColumn columnVoiceMailSenderAddress;
            private global::System.Data.DataColumn columnVoiceMailServer;
            private global::System.Data.DataColumn columnDefaultHoldMusicFile;
            private global::System.Data.DataColumn columnDefaultSkinFileName;
            private global::System.Data.DataColumn columnDefaultHoldmusicVolume;
            private global::System.Data.DataColumn columnDefaultLoginDeviceType;
            private global::System.Data.DataColumn columnDefaultSIPAuthMode;
            private global::System.Data.DataColumn columnDefaultSIPRealm;
            private global::System.Data.DataColumn columnDefaultConversationRecordingPath;
            private global::System.Data.DataColumn columnStunServer;
            private global::System.Data.DataColumn columnStunServerPort;
            private global::System.Data.DataColumn columnIntrusionNumbers;
            private global::System.Data.DataColumn columnbWindowsLoginAllowed;
            private global::System.Data.DataColumn columnRIEnabled;
            private global::System.Data.DataColumn columnRIUsePIN;
            private global::System.Data.DataColumn columnRIPIN;
            private global::System.Data.DataColumn columnEnableParallelCalls;
            private global::System.Data.DataColumn columnMobileExtensionEnabled;
            private global::System.Data.DataColumn columnNumberMobilePhone;
            private global::System.Data.DataColumn columnIpPbxLoginAllowed;
            private global::System.Data.DataColumn columnCodecG722;
            private global::System.Data.DataColumn columnUserMediaEncryptionType;
            private global::System.Data.DataColumn columnServerMediaEncryptionType;
            private global::System.Data.DataColumn columnCodecTransparent;
            private global::System.Data.DataColumn columnNoSupportOfInitialInvitesWithG711AndT38;
            private global::System.Data.DataColumn columnSupportsFaxmethod3;
            private global::System.Data.DataColumn columnCodecG711_A_law;
            private global::System.Data.DataColumn columnCodecPreferenceMode;
            private global::System.Data.DataColumn columnIsAway;
            private global::System.Data.DataColumn columnAwayText;
            private global::System.Data.DataColumn columniLocalSiteID;
            private global::System.Data.DataColumn columnDoNotDisturb;
            private global::System.Data.DataColumn columnRecordingWizard;
            private global::System.Data.DataColumn columnLocationID;
            private global::System.Data.DataColumn columnPasswordExpired;
            private global::System.Data.DataColumn columnPasswordPolicyEnabled;
            private global::System.Data.DataColumn columnCertificateThumbprint;
            private global::System.Data.DataColumn columnCertificateAvailable;
            private global::System.Data.DataColumn columnCallAccessProfileID;
            private global::System.Data.DataColumn columnCallAccessProfileName;
            private global::System.Data.DataColumn columnAdminProfileID;
            private global::System.Data.DataColumn columnAdminProfileName;
            private global::System.Data.DataColumn columnUserEmailAddress;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnSIPLoginAllowed;
            private global::System.Data.DataColumn columnIsPasswordPolicyDefault;
            private global::System.Data.DataColumn columnLogin;
            private global::System.Data.DataColumn columnLocationName;
            private global::System.Data.DataColumn columnTenantDomain;
            private global::System.Data.DataColumn columnMessagingSystem;
            private global::System.Data.DataColumn columnExtendedCallJournal;
            private global::System.Data.DataColumn columnbFederatedLoginAllowed;
            private global::System.Data.DataColumn columnVoiceMessageQuotaHandling;
            private global::System.Data.DataColumn columnAppMode;
            private global::System.Data.DataColumn columnVoiceTranscriptionEnabled;
            private global::System.Data.DataColumn columnServerDefaultVoiceTranscriptionEnabled;
            private global::System.Data.DataColumn columnEntraIdUniquePrincipalName;
            private global::System.Data.DataColumn columnNumberRangeStartsForExtensions;
            private global::System.Data.DataColumn columnNumberRangeEndsForExtensions;
            private global::System.Data.DataColumn columnRIServername;
            private global::System.Data.DataColumn columnRIUsername;
            private global::System.Data.DataColumn columnRIPassword;
            private global::System.Data.DataColumn columnRIFolder;
            private global::System.Data.DataColumn columnRIUseSSL;
            private global::System.Data.DataColumn columnRIUseFromAddress;
            private global::System.Data.DataColumn columnLastFailedPINAuth;
            private global::System.Data.DataColumn columnBeginDayLightSavingTime;
            private global::System.Data.DataColumn columnEndDayLightSavingTime;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneClientViewDataTable() {
                this.TableName = "PhoneClientView";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PhoneClientViewDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PhoneClientViewDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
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
            public global::System.Data.DataColumn ShortNameColumn { get { return this.columnShortName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ObleRoPinColumn { get { return this.columnObleRoPin; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bLockedColumn { get { return this.columnbLocked; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bAutoLoginColumn { get { return this.columnbAutoLogin; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AutoLoginPhoneColumn { get { return this.columnAutoLoginPhone; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AutoLoginEndpointColumn { get { return this.columnAutoLoginEndpoint; } }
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
            public global::System.Data.DataColumn H323AliasColumn { get { return this.columnH323Alias; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxVoiceMailRecLenColumn { get { return this.columnMaxVoiceMailRecLen; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bH323LoginAllowedColumn { get { return this.columnbH323LoginAllowed; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NewVoicemailColumn { get { return this.columnNewVoicemail; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumFailedPINAuthColumn { get { return this.columnNumFailedPINAuth; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG711Column { get { return this.columnCodecG711; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG729Column { get { return this.columnCodecG729; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecT38Column { get { return this.columnCodecT38; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bConferenceUserColumn { get { return this.columnbConferenceUser; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecordingCodecColumn { get { return this.columnRecordingCodec; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SIPAuthModeColumn { get { return this.columnSIPAuthMode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LoginDeviceTypeColumn { get { return this.columnLoginDeviceType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LongDistCallPrefixColumn { get { return this.columnLongDistCallPrefix; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn InternationalCallPrefixColumn { get { return this.columnInternationalCallPrefix; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CountryCodeColumn { get { return this.columnCountryCode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AreaCodeColumn { get { return this.columnAreaCode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TimeZoneDeltaColumn { get { return this.columnTimeZoneDelta; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DayLightSavingTimeDeltaColumn { get { return this.columnDayLightSavingTimeDelta; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultPublicAccessPrefixColumn { get { return this.columnDefaultPublicAccessPrefix; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PublicAccessPrefixesColumn { get { return this.columnPublicAccessPrefixes; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultVoiceMailFileColumn { get { return this.columnDefaultVoiceMailFile; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultVoiceMailRecCodecColumn { get { return this.columnDefaultVoiceMailRecCodec; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMailSenderAddressColumn { get { return this.columnVoiceMailSenderAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMailServerColumn { get { return this.columnVoiceMailServer; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultHoldMusicFileColumn { get { return this.columnDefaultHoldMusicFile; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultSkinFileNameColumn { get { return this.columnDefaultSkinFileName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultHoldmusicVolumeColumn { get { return this.columnDefaultHoldmusicVolume; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultLoginDeviceTypeColumn { get { return this.columnDefaultLoginDeviceType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultSIPAuthModeColumn { get { return this.columnDefaultSIPAuthMode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultSIPRealmColumn { get { return this.columnDefaultSIPRealm; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultConversationRecordingPathColumn { get { return this.columnDefaultConversationRecordingPath; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StunServerColumn { get { return this.columnStunServer; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StunServerPortColumn { get { return this.columnStunServerPort; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IntrusionNumbersColumn { get { return this.columnIntrusionNumbers; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bWindowsLoginAllowedColumn { get { return this.columnbWindowsLoginAllowed; } }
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
            public global::System.Data.DataColumn IpPbxLoginAllowedColumn { get { return this.columnIpPbxLoginAllowed; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CodecG722Column { get { return this.columnCodecG722; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserMediaEncryptionTypeColumn { get { return this.columnUserMediaEncryptionType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ServerMediaEncryptionTypeColumn { get { return this.columnServerMediaEncryptionType; } }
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
            public global::System.Data.DataColumn IsAwayColumn { get { return this.columnIsAway; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AwayTextColumn { get { return this.columnAwayText; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn iLocalSiteIDColumn { get { return this.columniLocalSiteID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DoNotDisturbColumn { get { return this.columnDoNotDisturb; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecordingWizardColumn { get { return this.columnRecordingWizard; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LocationIDColumn { get { return this.columnLocationID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PasswordExpiredColumn { get { return this.columnPasswordExpired; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PasswordPolicyEnabledColumn { get { return this.columnPasswordPolicyEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CertificateThumbprintColumn { get { return this.columnCertificateThumbprint; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CertificateAvailableColumn { get { return this.columnCertificateAvailable; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CallAccessProfileIDColumn { get { return this.columnCallAccessProfileID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CallAccessProfileNameColumn { get { return this.columnCallAccessProfileName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AdminProfileIDColumn { get { return this.columnAdminProfileID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AdminProfileNameColumn { get { return this.columnAdminProfileName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserEmailAddressColumn { get { return this.columnUserEmailAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SIPLoginAllowedColumn { get { return this.columnSIPLoginAllowed; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IsPasswordPolicyDefaultColumn { get { return this.columnIsPasswordPolicyDefault; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LoginColumn { get { return this.columnLogin; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LocationNameColumn { get { return this.columnLocationName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TenantDomainColumn { get { return this.columnTenantDomain; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MessagingSystemColumn { get { return this.columnMessagingSystem; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ExtendedCallJournalColumn { get { return this.columnExtendedCallJournal; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn bFederatedLoginAllowedColumn { get { return this.columnbFederatedLoginAllowed; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMessageQuotaHandlingColumn { get { return this.columnVoiceMessageQuotaHandling; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AppModeColumn { get { return this.columnAppMode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceTranscriptionEnabledColumn { get { return this.columnVoiceTranscriptionEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ServerDefaultVoiceTranscriptionEnabledColumn { get { return this.columnServerDefaultVoiceTranscriptionEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntraIdUniquePrincipalNameColumn { get { return this.columnEntraIdUniquePrincipalName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberRangeStartsForExtensionsColumn { get { return this.columnNumberRangeStartsForExtensions; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberRangeEndsForExtensionsColumn { get { return this.columnNumberRangeEndsForExtensions; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIServernameColumn { get { return this.columnRIServername; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIUsernameColumn { get { return this.columnRIUsername; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIPasswordColumn { get { return this.columnRIPassword; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIFolderColumn { get { return this.columnRIFolder; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIUseSSLColumn { get { return this.columnRIUseSSL; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RIUseFromAddressColumn { get { return this.columnRIUseFromAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LastFailedPINAuthColumn { get { return this.columnLastFailedPINAuth; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BeginDayLightSavingTimeColumn { get { return this.columnBeginDayLightSavingTime; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EndDayLightSavingTimeColumn { get { return this.columnEndDayLightSavingTime; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneClientViewRow this[int index] { get { return ((PhoneClientViewRow)(this.Rows[index])); } }
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowChanging;
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowChanged;
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowDeleting;
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPhoneClientViewRow(PhoneClientViewRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneClientViewRow AddPhoneClientViewRow(int UserID, string Name, short bDefaultFwd, short bSuppressOwnNumber, short bSecondaryCallEnabled, short bForwardSecondaryCall, short bEnablePhoneCallList, short bRedialImmediately, string DefaultFwdNumber, int MaxRedialListLen, int MaxPhoneCallListLen, string EMailAddress, string ShortName, string ObleRoPin, bool bLocked, bool bAutoLogin, string AutoLoginPhone, byte AutoLoginEndpoint, short bFwdOnBusy, short bFwdOnNoAnswer, string FwdOnBusyNumber, string FwdOnNoAnswerNumber, int FwdOnNoAnswerTimeout, string VoiceMailFile, string H323Alias, int MaxVoiceMailRecLen, bool bH323LoginAllowed, int NewVoicemail, int NumFailedPINAuth, bool CodecG711, bool CodecG729, bool CodecT38, bool bConferenceUser, byte RecordingCodec, byte SIPAuthMode, byte LoginDeviceType, string LongDistCallPrefix, string InternationalCallPrefix, string CountryCode, string AreaCode, int TimeZoneDelta, int DayLightSavingTimeDelta, string DefaultPublicAccessPrefix, string PublicAccessPrefixes, string DefaultVoiceMailFile, byte DefaultVoiceMailRecCodec, string VoiceMailSenderAddress, string VoiceMailServer, string DefaultHoldMusicFile, string DefaultSkinFileName, short DefaultHoldmusicVolume, byte DefaultLoginDeviceType, byte DefaultSIPAuthMode, string DefaultSIPRealm, string DefaultConversationRecordingPath, string StunServer, short StunServerPort, string IntrusionNumbers, bool bWindowsLoginAllowed, bool RIEnabled, bool RIUsePIN, byte[] RIPIN, bool EnableParallelCalls, bool MobileExtensionEnabled, string NumberMobilePhone, bool IpPbxLoginAllowed, bool CodecG722, short UserMediaEncryptionType, short ServerMediaEncryptionType, bool CodecTransparent, bool NoSupportOfInitialInvitesWithG711AndT38, bool SupportsFaxmethod3, bool CodecG711_A_law, short CodecPreferenceMode, bool IsAway, string AwayText, int iLocalSiteID, bool DoNotDisturb, bool RecordingWizard, int LocationID, bool PasswordExpired, byte PasswordPolicyEnabled, string CertificateThumbprint, bool CertificateAvailable, int CallAccessProfileID, string CallAccessProfileName, int AdminProfileID, string AdminProfileName, string UserEmailAddress, string Comment, bool SIPLoginAllowed, bool IsPasswordPolicyDefault, string Login, string LocationName, string TenantDomain, int MessagingSystem, bool ExtendedCallJournal, bool bFederatedLoginAllowed, int VoiceMessageQuotaHandling, int AppMode, int VoiceTranscriptionEnabled, int ServerDefaultVoiceTranscriptionEnabled, string EntraIdUniquePrincipalName, string NumberRangeStartsForExtensions, string NumberRangeEndsForExtensions, string RIServername, string RIUsername, byte[] RIPassword, string RIFolder, bool RIUseSSL, bool RIUseFromAddress, global::System.DateTime LastFailedPINAuth, global::System.DateTime BeginDayLightSavingTime, global::System.DateTime EndDayLightSavingTime) {
                PhoneClientViewRow row = ((PhoneClientViewRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID, Name, bDefaultFwd, bSuppressOwnNumber, bSecondaryCallEnabled, bForwardSecondaryCall, bEnablePhoneCallList, bRedialImmediately, DefaultFwdNumber, MaxRedialListLen, MaxPhoneCallListLen, EMailAddress, ShortName, ObleRoPin, bLocked, bAutoLogin, AutoLoginPhone, AutoLoginEndpoint, bFwdOnBusy, bFwdOnNoAnswer, FwdOnBusyNumber, FwdOnNoAnswerNumber, FwdOnNoAnswerTimeout, VoiceMailFile, H323Alias, MaxVoiceMailRecLen, bH323LoginAllowed, NewVoicemail, NumFailedPINAuth, CodecG711, CodecG729, CodecT38, bConferenceUser, RecordingCodec, SIPAuthMode, LoginDeviceType, LongDistCallPrefix, InternationalCallPrefix, CountryCode, AreaCode, TimeZoneDelta, DayLightSavingTimeDelta, DefaultPublicAccessPrefix, PublicAccessPrefixes, DefaultVoiceMailFile, DefaultVoiceMailRecCodec, VoiceMailSenderAddress, VoiceMailServer, DefaultHoldMusicFile, DefaultSkinFileName, DefaultHoldmusicVolume, DefaultLoginDeviceType, DefaultSIPAuthMode, DefaultSIPRealm, DefaultConversationRecordingPath, StunServer, StunServerPort, IntrusionNumbers, bWindowsLoginAllowed, RIEnabled, RIUsePIN, RIPIN, EnableParallelCalls, MobileExtensionEnabled, NumberMobilePhone, IpPbxLoginAllowed, CodecG722, UserMediaEncryptionType, ServerMediaEncryptionType, CodecTransparent, NoSupportOfInitialInvitesWithG711AndT38, SupportsFaxmethod3, CodecG711_A_law, CodecPreferenceMode, IsAway, AwayText, iLocalSiteID, DoNotDisturb, RecordingWizard, LocationID, PasswordExpired, PasswordPolicyEnabled, CertificateThumbprint, CertificateAvailable, CallAccessProfileID, CallAccessProfileName, AdminProfileID, AdminProfileName, UserEmailAddress, Comment, SIPLoginAllowed, IsPasswordPolicyDefault, Login, LocationName, TenantDomain, MessagingSystem, ExtendedCallJournal, bFederatedLoginAllowed, VoiceMessageQuotaHandling, AppMode, VoiceTranscriptionEnabled, ServerDefaultVoiceTranscriptionEnabled, EntraIdUniquePrincipalName, NumberRangeStartsForExtensions, NumberRangeEndsForExtensions, RIServername, RIUsername, RIPassword, RIFolder, RIUseSSL, RIUseFromAddress, LastFailedPINAuth, BeginDayLightSavingTime, EndDayLightSavingTime };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PhoneClientViewDataTable cln = ((PhoneClientViewDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new PhoneClientViewDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePhoneClientViewRow(PhoneClientViewRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class PhoneClientViewRow : global::System.Data.DataRow {
            private PhoneClientViewDataTable tablePhoneClientView;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PhoneClientViewRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePhoneClientView = ((PhoneClientViewDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bDefaultFwd {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bDefaultFwdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bDefaultFwd' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bDefaultFwdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bSuppressOwnNumber {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bSuppressOwnNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bSuppressOwnNumber' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bSuppressOwnNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bSecondaryCallEnabled {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bSecondaryCallEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bSecondaryCallEnabled' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bSecondaryCallEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bForwardSecondaryCall {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bForwardSecondaryCallColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bForwardSecondaryCall' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bForwardSecondaryCallColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bEnablePhoneCallList {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bEnablePhoneCallListColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bEnablePhoneCallList' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bEnablePhoneCallListColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bRedialImmediately {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bRedialImmediatelyColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bRedialImmediately' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bRedialImmediatelyColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultFwdNumber {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultFwdNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultFwdNumber' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultFwdNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxRedialListLen {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.MaxRedialListLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxRedialListLen' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.MaxRedialListLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxPhoneCallListLen {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.MaxPhoneCallListLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxPhoneCallListLen' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.MaxPhoneCallListLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EMailAddress {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.EMailAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EMailAddress' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.EMailAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ShortName {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.ShortNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ShortName' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.ShortNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObleRoPin {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.ObleRoPinColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ObleRoPin' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.ObleRoPinColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bLocked {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.bLockedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bLocked' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bLockedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bAutoLogin {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.bAutoLoginColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bAutoLogin' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bAutoLoginColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AutoLoginPhone {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.AutoLoginPhoneColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AutoLoginPhone' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AutoLoginPhoneColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte AutoLoginEndpoint {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.AutoLoginEndpointColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AutoLoginEndpoint' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AutoLoginEndpointColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bFwdOnBusy {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bFwdOnBusyColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bFwdOnBusy' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bFwdOnBusyColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short bFwdOnNoAnswer {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.bFwdOnNoAnswerColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bFwdOnNoAnswer' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bFwdOnNoAnswerColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FwdOnBusyNumber {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.FwdOnBusyNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FwdOnBusyNumber' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.FwdOnBusyNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FwdOnNoAnswerNumber {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.FwdOnNoAnswerNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FwdOnNoAnswerNumber' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.FwdOnNoAnswerNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int FwdOnNoAnswerTimeout {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.FwdOnNoAnswerTimeoutColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FwdOnNoAnswerTimeout' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.FwdOnNoAnswerTimeoutColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VoiceMailFile {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.VoiceMailFileColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMailFile' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.VoiceMailFileColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string H323Alias {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.H323AliasColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'H323Alias' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.H323AliasColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxVoiceMailRecLen {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.MaxVoiceMailRecLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxVoiceMailRecLen' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.MaxVoiceMailRecLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bH323LoginAllowed {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.bH323LoginAllowedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bH323LoginAllowed' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bH323LoginAllowedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NewVoicemail {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.NewVoicemailColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NewVoicemail' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NewVoicemailColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NumFailedPINAuth {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.NumFailedPINAuthColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumFailedPINAuth' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NumFailedPINAuthColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG711 {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CodecG711Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG711' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecG711Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG729 {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CodecG729Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG729' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecG729Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecT38 {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CodecT38Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecT38' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecT38Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bConferenceUser {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.bConferenceUserColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bConferenceUser' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bConferenceUserColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte RecordingCodec {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.RecordingCodecColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecordingCodec' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RecordingCodecColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte SIPAuthMode {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.SIPAuthModeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SIPAuthMode' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.SIPAuthModeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte LoginDeviceType {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.LoginDeviceTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LoginDeviceType' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.LoginDeviceTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LongDistCallPrefix {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.LongDistCallPrefixColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LongDistCallPrefix' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.LongDistCallPrefixColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InternationalCallPrefix {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.InternationalCallPrefixColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'InternationalCallPrefix' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.InternationalCallPrefixColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CountryCode {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.CountryCodeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CountryCode' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CountryCodeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AreaCode {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.AreaCodeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AreaCode' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AreaCodeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int TimeZoneDelta {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.TimeZoneDeltaColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'TimeZoneDelta' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.TimeZoneDeltaColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DayLightSavingTimeDelta {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.DayLightSavingTimeDeltaColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DayLightSavingTimeDelta' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DayLightSavingTimeDeltaColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultPublicAccessPrefix {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultPublicAccessPrefixColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultPublicAccessPrefix' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultPublicAccessPrefixColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PublicAccessPrefixes {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.PublicAccessPrefixesColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PublicAccessPrefixes' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.PublicAccessPrefixesColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultVoiceMailFile {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultVoiceMailFileColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultVoiceMailFile' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultVoiceMailFileColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte DefaultVoiceMailRecCodec {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.DefaultVoiceMailRecCodecColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultVoiceMailRecCodec' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultVoiceMailRecCodecColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VoiceMailSenderAddress {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.VoiceMailSenderAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMailSenderAddress' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.VoiceMailSenderAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VoiceMailServer {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.VoiceMailServerColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMailServer' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.VoiceMailServerColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultHoldMusicFile {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultHoldMusicFileColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultHoldMusicFile' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultHoldMusicFileColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultSkinFileName {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultSkinFileNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultSkinFileName' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultSkinFileNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short DefaultHoldmusicVolume {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.DefaultHoldmusicVolumeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultHoldmusicVolume' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultHoldmusicVolumeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte DefaultLoginDeviceType {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.DefaultLoginDeviceTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultLoginDeviceType' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultLoginDeviceTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte DefaultSIPAuthMode {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.DefaultSIPAuthModeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultSIPAuthMode' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultSIPAuthModeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultSIPRealm {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultSIPRealmColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultSIPRealm' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultSIPRealmColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultConversationRecordingPath {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.DefaultConversationRecordingPathColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultConversationRecordingPath' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DefaultConversationRecordingPathColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StunServer {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.StunServerColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'StunServer' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.StunServerColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short StunServerPort {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.StunServerPortColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'StunServerPort' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.StunServerPortColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string IntrusionNumbers {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.IntrusionNumbersColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IntrusionNumbers' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.IntrusionNumbersColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bWindowsLoginAllowed {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.bWindowsLoginAllowedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bWindowsLoginAllowed' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bWindowsLoginAllowedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RIEnabled {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.RIEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIEnabled' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RIUsePIN {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.RIUsePINColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIUsePIN' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIUsePINColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] RIPIN {
                get {
                    try { return ((byte[])(this[this.tablePhoneClientView.RIPINColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIPIN' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIPINColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EnableParallelCalls {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.EnableParallelCallsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EnableParallelCalls' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.EnableParallelCallsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool MobileExtensionEnabled {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.MobileExtensionEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MobileExtensionEnabled' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.MobileExtensionEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumberMobilePhone {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.NumberMobilePhoneColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumberMobilePhone' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NumberMobilePhoneColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IpPbxLoginAllowed {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.IpPbxLoginAllowedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IpPbxLoginAllowed' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.IpPbxLoginAllowedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG722 {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CodecG722Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG722' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecG722Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short UserMediaEncryptionType {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.UserMediaEncryptionTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserMediaEncryptionType' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.UserMediaEncryptionTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short ServerMediaEncryptionType {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.ServerMediaEncryptionTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ServerMediaEncryptionType' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.ServerMediaEncryptionTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecTransparent {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CodecTransparentColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecTransparent' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecTransparentColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool NoSupportOfInitialInvitesWithG711AndT38 {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.NoSupportOfInitialInvitesWithG711AndT38Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NoSupportOfInitialInvitesWithG711AndT38' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NoSupportOfInitialInvitesWithG711AndT38Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SupportsFaxmethod3 {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.SupportsFaxmethod3Column])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SupportsFaxmethod3' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.SupportsFaxmethod3Column] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CodecG711_A_law {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CodecG711_A_lawColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecG711_A_law' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecG711_A_lawColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short CodecPreferenceMode {
                get {
                    try { return ((short)(this[this.tablePhoneClientView.CodecPreferenceModeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CodecPreferenceMode' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CodecPreferenceModeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAway {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.IsAwayColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsAway' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.IsAwayColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AwayText {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.AwayTextColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AwayText' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AwayTextColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int iLocalSiteID {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.iLocalSiteIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'iLocalSiteID' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.iLocalSiteIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DoNotDisturb {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.DoNotDisturbColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DoNotDisturb' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.DoNotDisturbColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RecordingWizard {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.RecordingWizardColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecordingWizard' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RecordingWizardColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LocationID {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.LocationIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LocationID' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.LocationIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool PasswordExpired {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.PasswordExpiredColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PasswordExpired' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.PasswordExpiredColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte PasswordPolicyEnabled {
                get {
                    try { return ((byte)(this[this.tablePhoneClientView.PasswordPolicyEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PasswordPolicyEnabled' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.PasswordPolicyEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CertificateThumbprint {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.CertificateThumbprintColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CertificateThumbprint' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CertificateThumbprintColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CertificateAvailable {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.CertificateAvailableColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CertificateAvailable' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CertificateAvailableColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CallAccessProfileID {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.CallAccessProfileIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CallAccessProfileID' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CallAccessProfileIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CallAccessProfileName {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.CallAccessProfileNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CallAccessProfileName' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CallAccessProfileNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int AdminProfileID {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.AdminProfileIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AdminProfileID' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AdminProfileIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AdminProfileName {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.AdminProfileNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AdminProfileName' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AdminProfileNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserEmailAddress {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.UserEmailAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserEmailAddress' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.UserEmailAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.CommentColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Comment' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.CommentColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SIPLoginAllowed {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.SIPLoginAllowedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SIPLoginAllowed' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.SIPLoginAllowedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordPolicyDefault {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.IsPasswordPolicyDefaultColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsPasswordPolicyDefault' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.IsPasswordPolicyDefaultColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Login {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.LoginColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Login' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.LoginColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LocationName {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.LocationNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LocationName' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.LocationNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TenantDomain {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.TenantDomainColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'TenantDomain' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.TenantDomainColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MessagingSystem {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.MessagingSystemColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MessagingSystem' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.MessagingSystemColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ExtendedCallJournal {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.ExtendedCallJournalColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ExtendedCallJournal' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.ExtendedCallJournalColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool bFederatedLoginAllowed {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.bFederatedLoginAllowedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'bFederatedLoginAllowed' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.bFederatedLoginAllowedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int VoiceMessageQuotaHandling {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.VoiceMessageQuotaHandlingColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMessageQuotaHandling' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.VoiceMessageQuotaHandlingColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int AppMode {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.AppModeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AppMode' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.AppModeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int VoiceTranscriptionEnabled {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.VoiceTranscriptionEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceTranscriptionEnabled' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.VoiceTranscriptionEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerDefaultVoiceTranscriptionEnabled {
                get {
                    try { return ((int)(this[this.tablePhoneClientView.ServerDefaultVoiceTranscriptionEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ServerDefaultVoiceTranscriptionEnabled' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.ServerDefaultVoiceTranscriptionEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EntraIdUniquePrincipalName {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.EntraIdUniquePrincipalNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntraIdUniquePrincipalName' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.EntraIdUniquePrincipalNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumberRangeStartsForExtensions {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.NumberRangeStartsForExtensionsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumberRangeStartsForExtensions' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NumberRangeStartsForExtensionsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumberRangeEndsForExtensions {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.NumberRangeEndsForExtensionsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumberRangeEndsForExtensions' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.NumberRangeEndsForExtensionsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RIServername {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.RIServernameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIServername' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIServernameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RIUsername {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.RIUsernameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIUsername' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIUsernameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] RIPassword {
                get {
                    try { return ((byte[])(this[this.tablePhoneClientView.RIPasswordColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIPassword' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIPasswordColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RIFolder {
                get {
                    try { return ((string)(this[this.tablePhoneClientView.RIFolderColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIFolder' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIFolderColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RIUseSSL {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.RIUseSSLColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIUseSSL' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIUseSSLColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RIUseFromAddress {
                get {
                    try { return ((bool)(this[this.tablePhoneClientView.RIUseFromAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RIUseFromAddress' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.RIUseFromAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime LastFailedPINAuth {
                get {
                    try { return ((global::System.DateTime)(this[this.tablePhoneClientView.LastFailedPINAuthColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LastFailedPINAuth' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.LastFailedPINAuthColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime BeginDayLightSavingTime {
                get {
                    try { return ((global::System.DateTime)(this[this.tablePhoneClientView.BeginDayLightSavingTimeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'BeginDayLightSavingTime' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.BeginDayLightSavingTimeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime EndDayLightSavingTime {
                get {
                    try { return ((global::System.DateTime)(this[this.tablePhoneClientView.EndDayLightSavingTimeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EndDayLightSavingTime' in table 'PhoneClientView' is DBNull.", e); }
                }
                set { this[this.tablePhoneClientView.EndDayLightSavingTimeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tablePhoneClientView.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tablePhoneClientView.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tablePhoneClientView.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tablePhoneClientView.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbDefaultFwdNull() { return this.IsNull(this.tablePhoneClientView.bDefaultFwdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbDefaultFwdNull() { this[this.tablePhoneClientView.bDefaultFwdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbSuppressOwnNumberNull() { return this.IsNull(this.tablePhoneClientView.bSuppressOwnNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbSuppressOwnNumberNull() { this[this.tablePhoneClientView.bSuppressOwnNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbSecondaryCallEnabledNull() { return this.IsNull(this.tablePhoneClientView.bSecondaryCallEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbSecondaryCallEnabledNull() { this[this.tablePhoneClientView.bSecondaryCallEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbForwardSecondaryCallNull() { return this.IsNull(this.tablePhoneClientView.bForwardSecondaryCallColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbForwardSecondaryCallNull() { this[this.tablePhoneClientView.bForwardSecondaryCallColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbEnablePhoneCallListNull() { return this.IsNull(this.tablePhoneClientView.bEnablePhoneCallListColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbEnablePhoneCallListNull() { this[this.tablePhoneClientView.bEnablePhoneCallListColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbRedialImmediatelyNull() { return this.IsNull(this.tablePhoneClientView.bRedialImmediatelyColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbRedialImmediatelyNull() { this[this.tablePhoneClientView.bRedialImmediatelyColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultFwdNumberNull() { return this.IsNull(this.tablePhoneClientView.DefaultFwdNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultFwdNumberNull() { this[this.tablePhoneClientView.DefaultFwdNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxRedialListLenNull() { return this.IsNull(this.tablePhoneClientView.MaxRedialListLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxRedialListLenNull() { this[this.tablePhoneClientView.MaxRedialListLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxPhoneCallListLenNull() { return this.IsNull(this.tablePhoneClientView.MaxPhoneCallListLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxPhoneCallListLenNull() { this[this.tablePhoneClientView.MaxPhoneCallListLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEMailAddressNull() { return this.IsNull(this.tablePhoneClientView.EMailAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEMailAddressNull() { this[this.tablePhoneClientView.EMailAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsShortNameNull() { return this.IsNull(this.tablePhoneClientView.ShortNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetShortNameNull() { this[this.tablePhoneClientView.ShortNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObleRoPinNull() { return this.IsNull(this.tablePhoneClientView.ObleRoPinColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObleRoPinNull() { this[this.tablePhoneClientView.ObleRoPinColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbLockedNull() { return this.IsNull(this.tablePhoneClientView.bLockedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbLockedNull() { this[this.tablePhoneClientView.bLockedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbAutoLoginNull() { return this.IsNull(this.tablePhoneClientView.bAutoLoginColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbAutoLoginNull() { this[this.tablePhoneClientView.bAutoLoginColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAutoLoginPhoneNull() { return this.IsNull(this.tablePhoneClientView.AutoLoginPhoneColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAutoLoginPhoneNull() { this[this.tablePhoneClientView.AutoLoginPhoneColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAutoLoginEndpointNull() { return this.IsNull(this.tablePhoneClientView.AutoLoginEndpointColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAutoLoginEndpointNull() { this[this.tablePhoneClientView.AutoLoginEndpointColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbFwdOnBusyNull() { return this.IsNull(this.tablePhoneClientView.bFwdOnBusyColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbFwdOnBusyNull() { this[this.tablePhoneClientView.bFwdOnBusyColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbFwdOnNoAnswerNull() { return this.IsNull(this.tablePhoneClientView.bFwdOnNoAnswerColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbFwdOnNoAnswerNull() { this[this.tablePhoneClientView.bFwdOnNoAnswerColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFwdOnBusyNumberNull() { return this.IsNull(this.tablePhoneClientView.FwdOnBusyNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFwdOnBusyNumberNull() { this[this.tablePhoneClientView.FwdOnBusyNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFwdOnNoAnswerNumberNull() { return this.IsNull(this.tablePhoneClientView.FwdOnNoAnswerNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFwdOnNoAnswerNumberNull() { this[this.tablePhoneClientView.FwdOnNoAnswerNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFwdOnNoAnswerTimeoutNull() { return this.IsNull(this.tablePhoneClientView.FwdOnNoAnswerTimeoutColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFwdOnNoAnswerTimeoutNull() { this[this.tablePhoneClientView.FwdOnNoAnswerTimeoutColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMailFileNull() { return this.IsNull(this.tablePhoneClientView.VoiceMailFileColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMailFileNull() { this[this.tablePhoneClientView.VoiceMailFileColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsH323AliasNull() { return this.IsNull(this.tablePhoneClientView.H323AliasColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetH323AliasNull() { this[this.tablePhoneClientView.H323AliasColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxVoiceMailRecLenNull() { return this.IsNull(this.tablePhoneClientView.MaxVoiceMailRecLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxVoiceMailRecLenNull() { this[this.tablePhoneClientView.MaxVoiceMailRecLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbH323LoginAllowedNull() { return this.IsNull(this.tablePhoneClientView.bH323LoginAllowedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbH323LoginAllowedNull() { this[this.tablePhoneClientView.bH323LoginAllowedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNewVoicemailNull() { return this.IsNull(this.tablePhoneClientView.NewVoicemailColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNewVoicemailNull() { this[this.tablePhoneClientView.NewVoicemailColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumFailedPINAuthNull() { return this.IsNull(this.tablePhoneClientView.NumFailedPINAuthColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumFailedPINAuthNull() { this[this.tablePhoneClientView.NumFailedPINAuthColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG711Null() { return this.IsNull(this.tablePhoneClientView.CodecG711Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG711Null() { this[this.tablePhoneClientView.CodecG711Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG729Null() { return this.IsNull(this.tablePhoneClientView.CodecG729Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG729Null() { this[this.tablePhoneClientView.CodecG729Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecT38Null() { return this.IsNull(this.tablePhoneClientView.CodecT38Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecT38Null() { this[this.tablePhoneClientView.CodecT38Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbConferenceUserNull() { return this.IsNull(this.tablePhoneClientView.bConferenceUserColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbConferenceUserNull() { this[this.tablePhoneClientView.bConferenceUserColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecordingCodecNull() { return this.IsNull(this.tablePhoneClientView.RecordingCodecColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecordingCodecNull() { this[this.tablePhoneClientView.RecordingCodecColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSIPAuthModeNull() { return this.IsNull(this.tablePhoneClientView.SIPAuthModeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSIPAuthModeNull() { this[this.tablePhoneClientView.SIPAuthModeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLoginDeviceTypeNull() { return this.IsNull(this.tablePhoneClientView.LoginDeviceTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLoginDeviceTypeNull() { this[this.tablePhoneClientView.LoginDeviceTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLongDistCallPrefixNull() { return this.IsNull(this.tablePhoneClientView.LongDistCallPrefixColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLongDistCallPrefixNull() { this[this.tablePhoneClientView.LongDistCallPrefixColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInternationalCallPrefixNull() { return this.IsNull(this.tablePhoneClientView.InternationalCallPrefixColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInternationalCallPrefixNull() { this[this.tablePhoneClientView.InternationalCallPrefixColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCountryCodeNull() { return this.IsNull(this.tablePhoneClientView.CountryCodeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCountryCodeNull() { this[this.tablePhoneClientView.CountryCodeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAreaCodeNull() { return this.IsNull(this.tablePhoneClientView.AreaCodeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAreaCodeNull() { this[this.tablePhoneClientView.AreaCodeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeZoneDeltaNull() { return this.IsNull(this.tablePhoneClientView.TimeZoneDeltaColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeZoneDeltaNull() { this[this.tablePhoneClientView.TimeZoneDeltaColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDayLightSavingTimeDeltaNull() { return this.IsNull(this.tablePhoneClientView.DayLightSavingTimeDeltaColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDayLightSavingTimeDeltaNull() { this[this.tablePhoneClientView.DayLightSavingTimeDeltaColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultPublicAccessPrefixNull() { return this.IsNull(this.tablePhoneClientView.DefaultPublicAccessPrefixColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultPublicAccessPrefixNull() { this[this.tablePhoneClientView.DefaultPublicAccessPrefixColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPublicAccessPrefixesNull() { return this.IsNull(this.tablePhoneClientView.PublicAccessPrefixesColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPublicAccessPrefixesNull() { this[this.tablePhoneClientView.PublicAccessPrefixesColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultVoiceMailFileNull() { return this.IsNull(this.tablePhoneClientView.DefaultVoiceMailFileColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultVoiceMailFileNull() { this[this.tablePhoneClientView.DefaultVoiceMailFileColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultVoiceMailRecCodecNull() { return this.IsNull(this.tablePhoneClientView.DefaultVoiceMailRecCodecColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultVoiceMailRecCodecNull() { this[this.tablePhoneClientView.DefaultVoiceMailRecCodecColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMailSenderAddressNull() { return this.IsNull(this.tablePhoneClientView.VoiceMailSenderAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMailSenderAddressNull() { this[this.tablePhoneClientView.VoiceMailSenderAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMailServerNull() { return this.IsNull(this.tablePhoneClientView.VoiceMailServerColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMailServerNull() { this[this.tablePhoneClientView.VoiceMailServerColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultHoldMusicFileNull() { return this.IsNull(this.tablePhoneClientView.DefaultHoldMusicFileColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultHoldMusicFileNull() { this[this.tablePhoneClientView.DefaultHoldMusicFileColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultSkinFileNameNull() { return this.IsNull(this.tablePhoneClientView.DefaultSkinFileNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultSkinFileNameNull() { this[this.tablePhoneClientView.DefaultSkinFileNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultHoldmusicVolumeNull() { return this.IsNull(this.tablePhoneClientView.DefaultHoldmusicVolumeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultHoldmusicVolumeNull() { this[this.tablePhoneClientView.DefaultHoldmusicVolumeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultLoginDeviceTypeNull() { return this.IsNull(this.tablePhoneClientView.DefaultLoginDeviceTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultLoginDeviceTypeNull() { this[this.tablePhoneClientView.DefaultLoginDeviceTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultSIPAuthModeNull() { return this.IsNull(this.tablePhoneClientView.DefaultSIPAuthModeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultSIPAuthModeNull() { this[this.tablePhoneClientView.DefaultSIPAuthModeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultSIPRealmNull() { return this.IsNull(this.tablePhoneClientView.DefaultSIPRealmColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultSIPRealmNull() { this[this.tablePhoneClientView.DefaultSIPRealmColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultConversationRecordingPathNull() { return this.IsNull(this.tablePhoneClientView.DefaultConversationRecordingPathColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultConversationRecordingPathNull() { this[this.tablePhoneClientView.DefaultConversationRecordingPathColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStunServerNull() { return this.IsNull(this.tablePhoneClientView.StunServerColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStunServerNull() { this[this.tablePhoneClientView.StunServerColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStunServerPortNull() { return this.IsNull(this.tablePhoneClientView.StunServerPortColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStunServerPortNull() { this[this.tablePhoneClientView.StunServerPortColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIntrusionNumbersNull() { return this.IsNull(this.tablePhoneClientView.IntrusionNumbersColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIntrusionNumbersNull() { this[this.tablePhoneClientView.IntrusionNumbersColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbWindowsLoginAllowedNull() { return this.IsNull(this.tablePhoneClientView.bWindowsLoginAllowedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbWindowsLoginAllowedNull() { this[this.tablePhoneClientView.bWindowsLoginAllowedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIEnabledNull() { return this.IsNull(this.tablePhoneClientView.RIEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIEnabledNull() { this[this.tablePhoneClientView.RIEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIUsePINNull() { return this.IsNull(this.tablePhoneClientView.RIUsePINColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIUsePINNull() { this[this.tablePhoneClientView.RIUsePINColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIPINNull() { return this.IsNull(this.tablePhoneClientView.RIPINColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIPINNull() { this[this.tablePhoneClientView.RIPINColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnableParallelCallsNull() { return this.IsNull(this.tablePhoneClientView.EnableParallelCallsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEnableParallelCallsNull() { this[this.tablePhoneClientView.EnableParallelCallsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMobileExtensionEnabledNull() { return this.IsNull(this.tablePhoneClientView.MobileExtensionEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMobileExtensionEnabledNull() { this[this.tablePhoneClientView.MobileExtensionEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberMobilePhoneNull() { return this.IsNull(this.tablePhoneClientView.NumberMobilePhoneColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberMobilePhoneNull() { this[this.tablePhoneClientView.NumberMobilePhoneColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIpPbxLoginAllowedNull() { return this.IsNull(this.tablePhoneClientView.IpPbxLoginAllowedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIpPbxLoginAllowedNull() { this[this.tablePhoneClientView.IpPbxLoginAllowedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG722Null() { return this.IsNull(this.tablePhoneClientView.CodecG722Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG722Null() { this[this.tablePhoneClientView.CodecG722Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserMediaEncryptionTypeNull() { return this.IsNull(this.tablePhoneClientView.UserMediaEncryptionTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserMediaEncryptionTypeNull() { this[this.tablePhoneClientView.UserMediaEncryptionTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsServerMediaEncryptionTypeNull() { return this.IsNull(this.tablePhoneClientView.ServerMediaEncryptionTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetServerMediaEncryptionTypeNull() { this[this.tablePhoneClientView.ServerMediaEncryptionTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecTransparentNull() { return this.IsNull(this.tablePhoneClientView.CodecTransparentColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecTransparentNull() { this[this.tablePhoneClientView.CodecTransparentColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNoSupportOfInitialInvitesWithG711AndT38Null() { return this.IsNull(this.tablePhoneClientView.NoSupportOfInitialInvitesWithG711AndT38Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNoSupportOfInitialInvitesWithG711AndT38Null() { this[this.tablePhoneClientView.NoSupportOfInitialInvitesWithG711AndT38Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSupportsFaxmethod3Null() { return this.IsNull(this.tablePhoneClientView.SupportsFaxmethod3Column); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSupportsFaxmethod3Null() { this[this.tablePhoneClientView.SupportsFaxmethod3Column] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecG711_A_lawNull() { return this.IsNull(this.tablePhoneClientView.CodecG711_A_lawColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecG711_A_lawNull() { this[this.tablePhoneClientView.CodecG711_A_lawColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodecPreferenceModeNull() { return this.IsNull(this.tablePhoneClientView.CodecPreferenceModeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodecPreferenceModeNull() { this[this.tablePhoneClientView.CodecPreferenceModeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsAwayNull() { return this.IsNull(this.tablePhoneClientView.IsAwayColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsAwayNull() { this[this.tablePhoneClientView.IsAwayColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAwayTextNull() { return this.IsNull(this.tablePhoneClientView.AwayTextColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAwayTextNull() { this[this.tablePhoneClientView.AwayTextColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsiLocalSiteIDNull() { return this.IsNull(this.tablePhoneClientView.iLocalSiteIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetiLocalSiteIDNull() { this[this.tablePhoneClientView.iLocalSiteIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDoNotDisturbNull() { return this.IsNull(this.tablePhoneClientView.DoNotDisturbColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDoNotDisturbNull() { this[this.tablePhoneClientView.DoNotDisturbColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecordingWizardNull() { return this.IsNull(this.tablePhoneClientView.RecordingWizardColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecordingWizardNull() { this[this.tablePhoneClientView.RecordingWizardColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLocationIDNull() { return this.IsNull(this.tablePhoneClientView.LocationIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLocationIDNull() { this[this.tablePhoneClientView.LocationIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordExpiredNull() { return this.IsNull(this.tablePhoneClientView.PasswordExpiredColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordExpiredNull() { this[this.tablePhoneClientView.PasswordExpiredColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordPolicyEnabledNull() { return this.IsNull(this.tablePhoneClientView.PasswordPolicyEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordPolicyEnabledNull() { this[this.tablePhoneClientView.PasswordPolicyEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCertificateThumbprintNull() { return this.IsNull(this.tablePhoneClientView.CertificateThumbprintColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCertificateThumbprintNull() { this[this.tablePhoneClientView.CertificateThumbprintColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCertificateAvailableNull() { return this.IsNull(this.tablePhoneClientView.CertificateAvailableColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCertificateAvailableNull() { this[this.tablePhoneClientView.CertificateAvailableColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCallAccessProfileIDNull() { return this.IsNull(this.tablePhoneClientView.CallAccessProfileIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCallAccessProfileIDNull() { this[this.tablePhoneClientView.CallAccessProfileIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCallAccessProfileNameNull() { return this.IsNull(this.tablePhoneClientView.CallAccessProfileNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCallAccessProfileNameNull() { this[this.tablePhoneClientView.CallAccessProfileNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAdminProfileIDNull() { return this.IsNull(this.tablePhoneClientView.AdminProfileIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAdminProfileIDNull() { this[this.tablePhoneClientView.AdminProfileIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAdminProfileNameNull() { return this.IsNull(this.tablePhoneClientView.AdminProfileNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAdminProfileNameNull() { this[this.tablePhoneClientView.AdminProfileNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserEmailAddressNull() { return this.IsNull(this.tablePhoneClientView.UserEmailAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserEmailAddressNull() { this[this.tablePhoneClientView.UserEmailAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() { return this.IsNull(this.tablePhoneClientView.CommentColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() { this[this.tablePhoneClientView.CommentColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSIPLoginAllowedNull() { return this.IsNull(this.tablePhoneClientView.SIPLoginAllowedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSIPLoginAllowedNull() { this[this.tablePhoneClientView.SIPLoginAllowedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsPasswordPolicyDefaultNull() { return this.IsNull(this.tablePhoneClientView.IsPasswordPolicyDefaultColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsPasswordPolicyDefaultNull() { this[this.tablePhoneClientView.IsPasswordPolicyDefaultColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLoginNull() { return this.IsNull(this.tablePhoneClientView.LoginColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLoginNull() { this[this.tablePhoneClientView.LoginColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLocationNameNull() { return this.IsNull(this.tablePhoneClientView.LocationNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLocationNameNull() { this[this.tablePhoneClientView.LocationNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTenantDomainNull() { return this.IsNull(this.tablePhoneClientView.TenantDomainColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTenantDomainNull() { this[this.tablePhoneClientView.TenantDomainColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMessagingSystemNull() { return this.IsNull(this.tablePhoneClientView.MessagingSystemColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMessagingSystemNull() { this[this.tablePhoneClientView.MessagingSystemColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExtendedCallJournalNull() { return this.IsNull(this.tablePhoneClientView.ExtendedCallJournalColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExtendedCallJournalNull() { this[this.tablePhoneClientView.ExtendedCallJournalColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsbFederatedLoginAllowedNull() { return this.IsNull(this.tablePhoneClientView.bFederatedLoginAllowedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetbFederatedLoginAllowedNull() { this[this.tablePhoneClientView.bFederatedLoginAllowedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMessageQuotaHandlingNull() { return this.IsNull(this.tablePhoneClientView.VoiceMessageQuotaHandlingColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMessageQuotaHandlingNull() { this[this.tablePhoneClientView.VoiceMessageQuotaHandlingColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAppModeNull() { return this.IsNull(this.tablePhoneClientView.AppModeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAppModeNull() { this[this.tablePhoneClientView.AppModeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceTranscriptionEnabledNull() { return this.IsNull(this.tablePhoneClientView.VoiceTranscriptionEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceTranscriptionEnabledNull() { this[this.tablePhoneClientView.VoiceTranscriptionEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsServerDefaultVoiceTranscriptionEnabledNull() { return this.IsNull(this.tablePhoneClientView.ServerDefaultVoiceTranscriptionEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetServerDefaultVoiceTranscriptionEnabledNull() { this[this.tablePhoneClientView.ServerDefaultVoiceTranscriptionEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntraIdUniquePrincipalNameNull() { return this.IsNull(this.tablePhoneClientView.EntraIdUniquePrincipalNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntraIdUniquePrincipalNameNull() { this[this.tablePhoneClientView.EntraIdUniquePrincipalNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberRangeStartsForExtensionsNull() { return this.IsNull(this.tablePhoneClientView.NumberRangeStartsForExtensionsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberRangeStartsForExtensionsNull() { this[this.tablePhoneClientView.NumberRangeStartsForExtensionsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberRangeEndsForExtensionsNull() { return this.IsNull(this.tablePhoneClientView.NumberRangeEndsForExtensionsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberRangeEndsForExtensionsNull() { this[this.tablePhoneClientView.NumberRangeEndsForExtensionsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIServernameNull() { return this.IsNull(this.tablePhoneClientView.RIServernameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIServernameNull() { this[this.tablePhoneClientView.RIServernameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIUsernameNull() { return this.IsNull(this.tablePhoneClientView.RIUsernameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIUsernameNull() { this[this.tablePhoneClientView.RIUsernameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIPasswordNull() { return this.IsNull(this.tablePhoneClientView.RIPasswordColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIPasswordNull() { this[this.tablePhoneClientView.RIPasswordColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIFolderNull() { return this.IsNull(this.tablePhoneClientView.RIFolderColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIFolderNull() { this[this.tablePhoneClientView.RIFolderColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIUseSSLNull() { return this.IsNull(this.tablePhoneClientView.RIUseSSLColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIUseSSLNull() { this[this.tablePhoneClientView.RIUseSSLColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRIUseFromAddressNull() { return this.IsNull(this.tablePhoneClientView.RIUseFromAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRIUseFromAddressNull() { this[this.tablePhoneClientView.RIUseFromAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastFailedPINAuthNull() { return this.IsNull(this.tablePhoneClientView.LastFailedPINAuthColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastFailedPINAuthNull() { this[this.tablePhoneClientView.LastFailedPINAuthColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBeginDayLightSavingTimeNull() { return this.IsNull(this.tablePhoneClientView.BeginDayLightSavingTimeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBeginDayLightSavingTimeNull() { this[this.tablePhoneClientView.BeginDayLightSavingTimeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEndDayLightSavingTimeNull() { return this.IsNull(this.tablePhoneClientView.EndDayLightSavingTimeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEndDayLightSavingTimeNull() { this[this.tablePhoneClientView.EndDayLightSavingTimeColumn] = global::System.Convert.DBNull; }
        }
        public class PhoneClientViewRowChangeEvent : global::System.EventArgs {
            private PhoneClientViewRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneClientViewRowChangeEvent(PhoneClientViewRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PhoneClientViewRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserNumberMappingViewDataTable : global::System.Data.TypedTableBase<UserNumberMappingViewRow> {
            private global::System.Data.DataColumn columnGroupNumber;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnInternalNumber;
            private global::System.Data.DataColumn columnPublicNumber;
            private global::System.Data.DataColumn columnIsSubstituteNumber;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNumberMappingViewDataTable() {
                this.TableName = "UserNumberMappingView";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserNumberMappingViewDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserNumberMappingViewDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GroupNumberColumn { get { return this.columnGroupNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn InternalNumberColumn { get { return this.columnInternalNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PublicNumberColumn { get { return this.columnPublicNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IsSubstituteNumberColumn { get { return this.columnIsSubstituteNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNumberMappingViewRow this[int index] { get { return ((UserNumberMappingViewRow)(this.Rows[index])); } }
            public event UserNumberMappingViewRowChangeEventHandler UserNumberMappingViewRowChanging;
            public event UserNumberMappingViewRowChangeEventHandler UserNumberMappingViewRowChanged;
            public event UserNumberMappingViewRowChangeEventHandler UserNumberMappingViewRowDeleting;
            public event UserNumberMappingViewRowChangeEventHandler UserNumberMappingViewRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserNumberMappingViewRow(UserNumberMappingViewRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNumberMappingViewRow AddUserNumberMappingViewRow(string GroupNumber, string Name, string InternalNumber, string PublicNumber, bool IsSubstituteNumber) {
                UserNumberMappingViewRow row = ((UserNumberMappingViewRow)(this.NewRow()));
                row.ItemArray = new object[] { GroupNumber, Name, InternalNumber, PublicNumber, IsSubstituteNumber };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserNumberMappingViewDataTable cln = ((UserNumberMappingViewDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserNumberMappingViewDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnGroupNumber = base.Columns["GroupNumber"];
                this.columnName = base.Columns["Name"];
                this.columnInternalNumber = base.Columns["InternalNumber"];
                this.columnPublicNumber = base.Columns["PublicNumber"];
                this.columnIsSubstituteNumber = base.Columns["IsSubstituteNumber"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnGroupNumber = new global::System.Data.DataColumn("GroupNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupNumber);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnInternalNumber = new global::System.Data.DataColumn("InternalNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInternalNumber);
                this.columnPublicNumber = new global::System.Data.DataColumn("PublicNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPublicNumber);
                this.columnIsSubstituteNumber = new global::System.Data.DataColumn("IsSubstituteNumber", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSubstituteNumber);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNumberMappingViewRow NewUserNumberMappingViewRow() { return ((UserNumberMappingViewRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserNumberMappingViewRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserNumberMappingViewRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserNumberMappingViewRowChanged != null)) { this.UserNumberMappingViewRowChanged(this, new UserNumberMappingViewRowChangeEvent(((UserNumberMappingViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserNumberMappingViewRowChanging != null)) { this.UserNumberMappingViewRowChanging(this, new UserNumberMappingViewRowChangeEvent(((UserNumberMappingViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserNumberMappingViewRowDeleted != null)) { this.UserNumberMappingViewRowDeleted(this, new UserNumberMappingViewRowChangeEvent(((UserNumberMappingViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserNumberMappingViewRowDeleting != null)) { this.UserNumberMappingViewRowDeleting(this, new UserNumberMappingViewRowChangeEvent(((UserNumberMappingViewRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserNumberMappingViewRow(UserNumberMappingViewRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserNumberMappingViewRow : global::System.Data.DataRow {
            private UserNumberMappingViewDataTable tableUserNumberMappingView;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserNumberMappingViewRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserNumberMappingView = ((UserNumberMappingViewDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string GroupNumber {
                get {
                    try { return ((string)(this[this.tableUserNumberMappingView.GroupNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'GroupNumber' in table 'UserNumberMappingView' is DBNull.", e); }
                }
                set { this[this.tableUserNumberMappingView.GroupNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tableUserNumberMappingView.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'UserNumberMappingView' is DBNull.", e); }
                }
                set { this[this.tableUserNumberMappingView.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InternalNumber {
                get {
                    try { return ((string)(this[this.tableUserNumberMappingView.InternalNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'InternalNumber' in table 'UserNumberMappingView' is DBNull.", e); }
                }
                set { this[this.tableUserNumberMappingView.InternalNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PublicNumber {
                get {
                    try { return ((string)(this[this.tableUserNumberMappingView.PublicNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'PublicNumber' in table 'UserNumberMappingView' is DBNull.", e); }
                }
                set { this[this.tableUserNumberMappingView.PublicNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSubstituteNumber {
                get {
                    try { return ((bool)(this[this.tableUserNumberMappingView.IsSubstituteNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsSubstituteNumber' in table 'UserNumberMappingView' is DBNull.", e); }
                }
                set { this[this.tableUserNumberMappingView.IsSubstituteNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupNumberNull() { return this.IsNull(this.tableUserNumberMappingView.GroupNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupNumberNull() { this[this.tableUserNumberMappingView.GroupNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tableUserNumberMappingView.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tableUserNumberMappingView.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInternalNumberNull() { return this.IsNull(this.tableUserNumberMappingView.InternalNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInternalNumberNull() { this[this.tableUserNumberMappingView.InternalNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPublicNumberNull() { return this.IsNull(this.tableUserNumberMappingView.PublicNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPublicNumberNull() { this[this.tableUserNumberMappingView.PublicNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsSubstituteNumberNull() { return this.IsNull(this.tableUserNumberMappingView.IsSubstituteNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsSubstituteNumberNull() { this[this.tableUserNumberMappingView.IsSubstituteNumberColumn] = global::System.Convert.DBNull; }
        }
        public class UserNumberMappingViewRowChangeEvent : global::System.EventArgs {
            private UserNumberMappingViewRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNumberMappingViewRowChangeEvent(UserNumberMappingViewRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserNumberMappingViewRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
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
            public UsersRow AddUsersRow(short bDefaultFwd, short bSuppressOwnNumber, short bSecondaryCallEnabled, short bForwardSecondaryCall, short bEnablePhoneCallList, short bRedialImmediately, string DefaultFwdNumber, int MaxRedialListLen, int MaxPhoneCallListLen, string EMailAddress, string ObleRoPin, bool bAutoLogin, short bFwdOnBusy, short bFwdOnNoAnswer, string FwdOnBusyNumber, string FwdOnNoAnswerNumber, int FwdOnNoAnswerTimeout, string VoiceMailFile, int MaxVoiceMailRecLen, int NewVoicemail, global::System.DateTime LastFailedPINAuth, int NumFailedPINAuth, bool CodecG711, bool CodecG729, bool CodecT38, byte RecordingCodec, int UserID, byte LoginDeviceType, bool RIEnabled, bool RIUsePIN, byte[] RIPIN, bool EnableParallelCalls, bool MobileExtensionEnabled, string NumberMobilePhone, byte[] IpPbxPassword, short UserMediaEncryptionType, bool CodecG722, bool RecordingWizard, int VoiceMessageQuotaHandling, int VoiceTranscriptionEnabled, string AutoLoginPhone, bool AutoLogin, string Name, string Comment) {
                UsersRow row = ((UsersRow)(this.NewRow()));
                row.ItemArray = new object[] { bDefaultFwd, bSuppressOwnNumber, bSecondaryCallEnabled, bForwardSecondaryCall, bEnablePhoneCallList, bRedialImmediately, DefaultFwdNumber, MaxRedialListLen, MaxPhoneCallListLen, EMailAddress, ObleRoPin, bAutoLogin, bFwdOnBusy, bFwdOnNoAnswer, FwdOnBusyNumber, FwdOnNoAnswerNumber, FwdOnNoAnswerTimeout, VoiceMailFile, MaxVoiceMailRecLen, NewVoicemail, LastFailedPINAuth, NumFailedPINAuth, CodecG711, CodecG729, CodecT38, RecordingCodec, UserID, LoginDeviceType, RIEnabled, RIUsePIN, RIPIN, EnableParallelCalls, MobileExtensionEnabled, NumberMobilePhone, IpPbxPassword, UserMediaEncryptionType, CodecG722, RecordingWizard, VoiceMessageQuotaHandling, VoiceTranscriptionEnabled, AutoLoginPhone, AutoLogin, Name, Comment };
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
                DataSetPhoneClient ds = new DataSetPhoneClient();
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
        public partial class ParallelCallsDataTable : global::System.Data.TypedTableBase<ParallelCallsRow> {
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnNumber;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsDataTable() {
                this.TableName = "ParallelCalls";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ParallelCallsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ParallelCallsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsRow this[int index] { get { return ((ParallelCallsRow)(this.Rows[index])); } }
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowChanging;
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowChanged;
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowDeleting;
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddParallelCallsRow(ParallelCallsRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsRow AddParallelCallsRow(int EntryID, int UserID, string Number) {
                ParallelCallsRow row = ((ParallelCallsRow)(this.NewRow()));
                row.ItemArray = new object[] { EntryID, UserID, Number };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ParallelCallsDataTable cln = ((ParallelCallsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new ParallelCallsDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEntryID = base.Columns["EntryID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnNumber = base.Columns["Number"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntryID);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ParallelCallsRow NewParallelCallsRow() { return ((ParallelCallsRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ParallelCallsRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(ParallelCallsRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ParallelCallsRowChanged != null)) { this.ParallelCallsRowChanged(this, new ParallelCallsRowChangeEvent(((ParallelCallsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ParallelCallsRowChanging != null)) { this.ParallelCallsRowChanging(this, new ParallelCallsRowChangeEvent(((ParallelCallsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ParallelCallsRowDeleted != null)) { this.ParallelCallsRowDeleted(this, new ParallelCallsRowChangeEvent(((ParallelCallsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ParallelCallsRowDeleting != null)) { this.ParallelCallsRowDeleting(this, new ParallelCallsRowChangeEvent(((ParallelCallsRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveParallelCallsRow(ParallelCallsRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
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
        public partial class EnabledCRMRulesDataTable : global::System.Data.TypedTableBase<EnabledCRMRulesRow> {
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnRuleName;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EnabledCRMRulesDataTable() {
                this.TableName = "EnabledCRMRules";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EnabledCRMRulesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected EnabledCRMRulesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RuleNameColumn { get { return this.columnRuleName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EnabledCRMRulesRow this[int index] { get { return ((EnabledCRMRulesRow)(this.Rows[index])); } }
            public event EnabledCRMRulesRowChangeEventHandler EnabledCRMRulesRowChanging;
            public event EnabledCRMRulesRowChangeEventHandler EnabledCRMRulesRowChanged;
            public event EnabledCRMRulesRowChangeEventHandler EnabledCRMRulesRowDeleting;
            public event EnabledCRMRulesRowChangeEventHandler EnabledCRMRulesRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddEnabledCRMRulesRow(EnabledCRMRulesRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EnabledCRMRulesRow AddEnabledCRMRulesRow(int EntryID, int UserID, string RuleName) {
                EnabledCRMRulesRow row = ((EnabledCRMRulesRow)(this.NewRow()));
                row.ItemArray = new object[] { EntryID, UserID, RuleName };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                EnabledCRMRulesDataTable cln = ((EnabledCRMRulesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new EnabledCRMRulesDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEntryID = base.Columns["EntryID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnRuleName = base.Columns["RuleName"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntryID);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnRuleName = new global::System.Data.DataColumn("RuleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRuleName);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EnabledCRMRulesRow NewEnabledCRMRulesRow() { return ((EnabledCRMRulesRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new EnabledCRMRulesRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(EnabledCRMRulesRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.EnabledCRMRulesRowChanged != null)) { this.EnabledCRMRulesRowChanged(this, new EnabledCRMRulesRowChangeEvent(((EnabledCRMRulesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.EnabledCRMRulesRowChanging != null)) { this.EnabledCRMRulesRowChanging(this, new EnabledCRMRulesRowChangeEvent(((EnabledCRMRulesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.EnabledCRMRulesRowDeleted != null)) { this.EnabledCRMRulesRowDeleted(this, new EnabledCRMRulesRowChangeEvent(((EnabledCRMRulesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.EnabledCRMRulesRowDeleting != null)) { this.EnabledCRMRulesRowDeleting(this, new EnabledCRMRulesRowChangeEvent(((EnabledCRMRulesRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveEnabledCRMRulesRow(EnabledCRMRulesRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class EnabledCRMRulesRow : global::System.Data.DataRow {
            private EnabledCRMRulesDataTable tableEnabledCRMRules;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EnabledCRMRulesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableEnabledCRMRules = ((EnabledCRMRulesDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tableEnabledCRMRules.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'EnabledCRMRules' is DBNull.", e); }
                }
                set { this[this.tableEnabledCRMRules.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableEnabledCRMRules.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'EnabledCRMRules' is DBNull.", e); }
                }
                set { this[this.tableEnabledCRMRules.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RuleName {
                get {
                    try { return ((string)(this[this.tableEnabledCRMRules.RuleNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RuleName' in table 'EnabledCRMRules' is DBNull.", e); }
                }
                set { this[this.tableEnabledCRMRules.RuleNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tableEnabledCRMRules.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tableEnabledCRMRules.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableEnabledCRMRules.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableEnabledCRMRules.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRuleNameNull() { return this.IsNull(this.tableEnabledCRMRules.RuleNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRuleNameNull() { this[this.tableEnabledCRMRules.RuleNameColumn] = global::System.Convert.DBNull; }
        }
        public class EnabledCRMRulesRowChangeEvent : global::System.EventArgs {
            private EnabledCRMRulesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EnabledCRMRulesRowChangeEvent(EnabledCRMRulesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EnabledCRMRulesRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class MobileIdentificationNumbersDataTable : global::System.Data.TypedTableBase<MobileIdentificationNumbersRow> {
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnMIN;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MobileIdentificationNumbersDataTable() {
                this.TableName = "MobileIdentificationNumbers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MobileIdentificationNumbersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected MobileIdentificationNumbersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MINColumn { get { return this.columnMIN; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MobileIdentificationNumbersRow this[int index] { get { return ((MobileIdentificationNumbersRow)(this.Rows[index])); } }
            public event MobileIdentificationNumbersRowChangeEventHandler MobileIdentificationNumbersRowChanging;
            public event MobileIdentificationNumbersRowChangeEventHandler MobileIdentificationNumbersRowChanged;
            public event MobileIdentificationNumbersRowChangeEventHandler MobileIdentificationNumbersRowDeleting;
            public event MobileIdentificationNumbersRowChangeEventHandler MobileIdentificationNumbersRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddMobileIdentificationNumbersRow(MobileIdentificationNumbersRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MobileIdentificationNumbersRow AddMobileIdentificationNumbersRow(int EntryID, int UserID, string MIN) {
                MobileIdentificationNumbersRow row = ((MobileIdentificationNumbersRow)(this.NewRow()));
                row.ItemArray = new object[] { EntryID, UserID, MIN };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                MobileIdentificationNumbersDataTable cln = ((MobileIdentificationNumbersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new MobileIdentificationNumbersDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnEntryID = base.Columns["EntryID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnMIN = base.Columns["MIN"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntryID);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnMIN = new global::System.Data.DataColumn("MIN", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMIN);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MobileIdentificationNumbersRow NewMobileIdentificationNumbersRow() { return ((MobileIdentificationNumbersRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new MobileIdentificationNumbersRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(MobileIdentificationNumbersRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.MobileIdentificationNumbersRowChanged != null)) { this.MobileIdentificationNumbersRowChanged(this, new MobileIdentificationNumbersRowChangeEvent(((MobileIdentificationNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.MobileIdentificationNumbersRowChanging != null)) { this.MobileIdentificationNumbersRowChanging(this, new MobileIdentificationNumbersRowChangeEvent(((MobileIdentificationNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.MobileIdentificationNumbersRowDeleted != null)) { this.MobileIdentificationNumbersRowDeleted(this, new MobileIdentificationNumbersRowChangeEvent(((MobileIdentificationNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.MobileIdentificationNumbersRowDeleting != null)) { this.MobileIdentificationNumbersRowDeleting(this, new MobileIdentificationNumbersRowChangeEvent(((MobileIdentificationNumbersRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveMobileIdentificationNumbersRow(MobileIdentificationNumbersRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class MobileIdentificationNumbersRow : global::System.Data.DataRow {
            private MobileIdentificationNumbersDataTable tableMobileIdentificationNumbers;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MobileIdentificationNumbersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableMobileIdentificationNumbers = ((MobileIdentificationNumbersDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tableMobileIdentificationNumbers.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'MobileIdentificationNumbers' is DBNull.", e); }
                }
                set { this[this.tableMobileIdentificationNumbers.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableMobileIdentificationNumbers.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'MobileIdentificationNumbers' is DBNull.", e); }
                }
                set { this[this.tableMobileIdentificationNumbers.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MIN {
                get {
                    try { return ((string)(this[this.tableMobileIdentificationNumbers.MINColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MIN' in table 'MobileIdentificationNumbers' is DBNull.", e); }
                }
                set { this[this.tableMobileIdentificationNumbers.MINColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tableMobileIdentificationNumbers.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tableMobileIdentificationNumbers.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableMobileIdentificationNumbers.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableMobileIdentificationNumbers.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMINNull() { return this.IsNull(this.tableMobileIdentificationNumbers.MINColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMINNull() { this[this.tableMobileIdentificationNumbers.MINColumn] = global::System.Convert.DBNull; }
        }
        public class MobileIdentificationNumbersRowChangeEvent : global::System.EventArgs {
            private MobileIdentificationNumbersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MobileIdentificationNumbersRowChangeEvent(MobileIdentificationNumbersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MobileIdentificationNumbersRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PBXPhoneBookDataTable : global::System.Data.TypedTableBase<PBXPhoneBookRow> {
            private global::System.Data.DataColumn columniSiteID;
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnHide;
            private global::System.Data.DataColumn columnEditable;
            private global::System.Data.DataColumn columnDescription;
            private global::System.Data.DataColumn columnEditableEntryID;
            private global::System.Data.DataColumn columnInternal;
            private global::System.Data.DataColumn columnPublic;
            private global::System.Data.DataColumn columnExternal;
            private global::System.Data.DataColumn columnDialNumber;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PBXPhoneBookDataTable() {
                this.TableName = "PBXPhoneBook";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PBXPhoneBookDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PBXPhoneBookDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn iSiteIDColumn { get { return this.columniSiteID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HideColumn { get { return this.columnHide; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EditableColumn { get { return this.columnEditable; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DescriptionColumn { get { return this.columnDescription; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EditableEntryIDColumn { get { return this.columnEditableEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn InternalColumn { get { return this.columnInternal; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PublicColumn { get { return this.columnPublic; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ExternalColumn { get { return this.columnExternal; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DialNumberColumn { get { return this.columnDialNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PBXPhoneBookRow this[int index] { get { return ((PBXPhoneBookRow)(this.Rows[index])); } }
            public event PBXPhoneBookRowChangeEventHandler PBXPhoneBookRowChanging;
            public event PBXPhoneBookRowChangeEventHandler PBXPhoneBookRowChanged;
            public event PBXPhoneBookRowChangeEventHandler PBXPhoneBookRowDeleting;
            public event PBXPhoneBookRowChangeEventHandler PBXPhoneBookRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPBXPhoneBookRow(PBXPhoneBookRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PBXPhoneBookRow AddPBXPhoneBookRow(int iSiteID, int UserID, string Name, string Number, bool Hide, string Editable, string Description, int EditableEntryID, string Internal, string Public, string External, string DialNumber) {
                PBXPhoneBookRow row = ((PBXPhoneBookRow)(this.NewRow()));
                row.ItemArray = new object[] { iSiteID, UserID, Name, Number, Hide, Editable, Description, EditableEntryID, Internal, Public, External, DialNumber };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PBXPhoneBookDataTable cln = ((PBXPhoneBookDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new PBXPhoneBookDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columniSiteID = base.Columns["iSiteID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnName = base.Columns["Name"];
                this.columnNumber = base.Columns["Number"];
                this.columnHide = base.Columns["Hide"];
                this.columnEditable = base.Columns["Editable"];
                this.columnDescription = base.Columns["Description"];
                this.columnEditableEntryID = base.Columns["EditableEntryID"];
                this.columnInternal = base.Columns["Internal"];
                this.columnPublic = base.Columns["Public"];
                this.columnExternal = base.Columns["External"];
                this.columnDialNumber = base.Columns["DialNumber"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columniSiteID = new global::System.Data.DataColumn("iSiteID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columniSiteID);
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnHide = new global::System.Data.DataColumn("Hide", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHide);
                this.columnEditable = new global::System.Data.DataColumn("Editable", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEditable);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnEditableEntryID = new global::System.Data.DataColumn("EditableEntryID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEditableEntryID);
                this.columnInternal = new global::System.Data.DataColumn("Internal", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInternal);
                this.columnPublic = new global::System.Data.DataColumn("Public", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPublic);
                this.columnExternal = new global::System.Data.DataColumn("External", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExternal);
                this.columnDialNumber = new global::System.Data.DataColumn("DialNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDialNumber);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PBXPhoneBookRow NewPBXPhoneBookRow() { return ((PBXPhoneBookRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PBXPhoneBookRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(PBXPhoneBookRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PBXPhoneBookRowChanged != null)) { this.PBXPhoneBookRowChanged(this, new PBXPhoneBookRowChangeEvent(((PBXPhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PBXPhoneBookRowChanging != null)) { this.PBXPhoneBookRowChanging(this, new PBXPhoneBookRowChangeEvent(((PBXPhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PBXPhoneBookRowDeleted != null)) { this.PBXPhoneBookRowDeleted(this, new PBXPhoneBookRowChangeEvent(((PBXPhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PBXPhoneBookRowDeleting != null)) { this.PBXPhoneBookRowDeleting(this, new PBXPhoneBookRowChangeEvent(((PBXPhoneBookRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePBXPhoneBookRow(PBXPhoneBookRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class PBXPhoneBookRow : global::System.Data.DataRow {
            private PBXPhoneBookDataTable tablePBXPhoneBook;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PBXPhoneBookRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePBXPhoneBook = ((PBXPhoneBookDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int iSiteID {
                get {
                    try { return ((int)(this[this.tablePBXPhoneBook.iSiteIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'iSiteID' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.iSiteIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tablePBXPhoneBook.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Number {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.NumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Number' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.NumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Hide {
                get {
                    try { return ((bool)(this[this.tablePBXPhoneBook.HideColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Hide' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.HideColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Editable {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.EditableColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Editable' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.EditableColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Description {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.DescriptionColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Description' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.DescriptionColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EditableEntryID {
                get {
                    try { return ((int)(this[this.tablePBXPhoneBook.EditableEntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EditableEntryID' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.EditableEntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Internal {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.InternalColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Internal' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.InternalColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Public {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.PublicColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Public' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.PublicColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string External {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.ExternalColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'External' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.ExternalColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DialNumber {
                get {
                    try { return ((string)(this[this.tablePBXPhoneBook.DialNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DialNumber' in table 'PBXPhoneBook' is DBNull.", e); }
                }
                set { this[this.tablePBXPhoneBook.DialNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsiSiteIDNull() { return this.IsNull(this.tablePBXPhoneBook.iSiteIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetiSiteIDNull() { this[this.tablePBXPhoneBook.iSiteIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tablePBXPhoneBook.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tablePBXPhoneBook.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tablePBXPhoneBook.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tablePBXPhoneBook.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() { return this.IsNull(this.tablePBXPhoneBook.NumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() { this[this.tablePBXPhoneBook.NumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHideNull() { return this.IsNull(this.tablePBXPhoneBook.HideColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHideNull() { this[this.tablePBXPhoneBook.HideColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEditableNull() { return this.IsNull(this.tablePBXPhoneBook.EditableColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEditableNull() { this[this.tablePBXPhoneBook.EditableColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescriptionNull() { return this.IsNull(this.tablePBXPhoneBook.DescriptionColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescriptionNull() { this[this.tablePBXPhoneBook.DescriptionColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEditableEntryIDNull() { return this.IsNull(this.tablePBXPhoneBook.EditableEntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEditableEntryIDNull() { this[this.tablePBXPhoneBook.EditableEntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInternalNull() { return this.IsNull(this.tablePBXPhoneBook.InternalColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInternalNull() { this[this.tablePBXPhoneBook.InternalColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPublicNull() { return this.IsNull(this.tablePBXPhoneBook.PublicColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPublicNull() { this[this.tablePBXPhoneBook.PublicColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExternalNull() { return this.IsNull(this.tablePBXPhoneBook.ExternalColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExternalNull() { this[this.tablePBXPhoneBook.ExternalColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDialNumberNull() { return this.IsNull(this.tablePBXPhoneBook.DialNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDialNumberNull() { this[this.tablePBXPhoneBook.DialNumberColumn] = global::System.Convert.DBNull; }
        }
        public class PBXPhoneBookRowChangeEvent : global::System.EventArgs {
            private PBXPhoneBookRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PBXPhoneBookRowChangeEvent(PBXPhoneBookRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PBXPhoneBookRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class NarrowUserListDataTable : global::System.Data.TypedTableBase<NarrowUserListRow> {
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnEMailAddr;
            private global::System.Data.DataColumn columnShortName;
            private global::System.Data.DataColumn columnLocked;
            private global::System.Data.DataColumn columnFaxType;
            private global::System.Data.DataColumn columnLoginTime;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NarrowUserListDataTable() {
                this.TableName = "NarrowUserList";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NarrowUserListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected NarrowUserListDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EMailAddrColumn { get { return this.columnEMailAddr; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShortNameColumn { get { return this.columnShortName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LockedColumn { get { return this.columnLocked; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FaxTypeColumn { get { return this.columnFaxType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LoginTimeColumn { get { return this.columnLoginTime; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NarrowUserListRow this[int index] { get { return ((NarrowUserListRow)(this.Rows[index])); } }
            public event NarrowUserListRowChangeEventHandler NarrowUserListRowChanging;
            public event NarrowUserListRowChangeEventHandler NarrowUserListRowChanged;
            public event NarrowUserListRowChangeEventHandler NarrowUserListRowDeleting;
            public event NarrowUserListRowChangeEventHandler NarrowUserListRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddNarrowUserListRow(NarrowUserListRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NarrowUserListRow AddNarrowUserListRow(int UserID, string Name, string Comment, string EMailAddr, string ShortName, string Locked, string FaxType, global::System.DateTime LoginTime) {
                NarrowUserListRow row = ((NarrowUserListRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID, Name, Comment, EMailAddr, ShortName, Locked, FaxType, LoginTime };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                NarrowUserListDataTable cln = ((NarrowUserListDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new NarrowUserListDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
                this.columnName = base.Columns["Name"];
                this.columnComment = base.Columns["Comment"];
                this.columnEMailAddr = base.Columns["EMailAddr"];
                this.columnShortName = base.Columns["ShortName"];
                this.columnLocked = base.Columns["Locked"];
                this.columnFaxType = base.Columns["FaxType"];
                this.columnLoginTime = base.Columns["LoginTime"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnEMailAddr = new global::System.Data.DataColumn("EMailAddr", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEMailAddr);
                this.columnShortName = new global::System.Data.DataColumn("ShortName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShortName);
                this.columnLocked = new global::System.Data.DataColumn("Locked", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocked);
                this.columnFaxType = new global::System.Data.DataColumn("FaxType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFaxType);
                this.columnLoginTime = new global::System.Data.DataColumn("LoginTime", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLoginTime);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NarrowUserListRow NewNarrowUserListRow() { return ((NarrowUserListRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new NarrowUserListRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(NarrowUserListRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.NarrowUserListRowChanged != null)) { this.NarrowUserListRowChanged(this, new NarrowUserListRowChangeEvent(((NarrowUserListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.NarrowUserListRowChanging != null)) { this.NarrowUserListRowChanging(this, new NarrowUserListRowChangeEvent(((NarrowUserListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.NarrowUserListRowDeleted != null)) { this.NarrowUserListRowDeleted(this, new NarrowUserListRowChangeEvent(((NarrowUserListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.NarrowUserListRowDeleting != null)) { this.NarrowUserListRowDeleting(this, new NarrowUserListRowChangeEvent(((NarrowUserListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveNarrowUserListRow(NarrowUserListRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class NarrowUserListRow : global::System.Data.DataRow {
            private NarrowUserListDataTable tableNarrowUserList;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NarrowUserListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNarrowUserList = ((NarrowUserListDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableNarrowUserList.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try { return ((string)(this[this.tableNarrowUserList.NameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Name' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.NameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try { return ((string)(this[this.tableNarrowUserList.CommentColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Comment' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.CommentColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EMailAddr {
                get {
                    try { return ((string)(this[this.tableNarrowUserList.EMailAddrColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EMailAddr' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.EMailAddrColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ShortName {
                get {
                    try { return ((string)(this[this.tableNarrowUserList.ShortNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ShortName' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.ShortNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Locked {
                get {
                    try { return ((string)(this[this.tableNarrowUserList.LockedColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'Locked' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.LockedColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FaxType {
                get {
                    try { return ((string)(this[this.tableNarrowUserList.FaxTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FaxType' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.FaxTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime LoginTime {
                get {
                    try { return ((global::System.DateTime)(this[this.tableNarrowUserList.LoginTimeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LoginTime' in table 'NarrowUserList' is DBNull.", e); }
                }
                set { this[this.tableNarrowUserList.LoginTimeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableNarrowUserList.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableNarrowUserList.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() { return this.IsNull(this.tableNarrowUserList.NameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() { this[this.tableNarrowUserList.NameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() { return this.IsNull(this.tableNarrowUserList.CommentColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() { this[this.tableNarrowUserList.CommentColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEMailAddrNull() { return this.IsNull(this.tableNarrowUserList.EMailAddrColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEMailAddrNull() { this[this.tableNarrowUserList.EMailAddrColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsShortNameNull() { return this.IsNull(this.tableNarrowUserList.ShortNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetShortNameNull() { this[this.tableNarrowUserList.ShortNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLockedNull() { return this.IsNull(this.tableNarrowUserList.LockedColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLockedNull() { this[this.tableNarrowUserList.LockedColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFaxTypeNull() { return this.IsNull(this.tableNarrowUserList.FaxTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFaxTypeNull() { this[this.tableNarrowUserList.FaxTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLoginTimeNull() { return this.IsNull(this.tableNarrowUserList.LoginTimeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLoginTimeNull() { this[this.tableNarrowUserList.LoginTimeColumn] = global::System.Convert.DBNull; }
        }
        public class NarrowUserListRowChangeEvent : global::System.EventArgs {
            private NarrowUserListRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NarrowUserListRowChangeEvent(NarrowUserListRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NarrowUserListRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserObleRoPINMACListDataTable : global::System.Data.TypedTableBase<UserObleRoPINMACListRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserObleRoPINMACListDataTable() {
                this.TableName = "UserObleRoPINMACList";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserObleRoPINMACListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserObleRoPINMACListDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserObleRoPINMACListRow this[int index] { get { return ((UserObleRoPINMACListRow)(this.Rows[index])); } }
            public event UserObleRoPINMACListRowChangeEventHandler UserObleRoPINMACListRowChanging;
            public event UserObleRoPINMACListRowChangeEventHandler UserObleRoPINMACListRowChanged;
            public event UserObleRoPINMACListRowChangeEventHandler UserObleRoPINMACListRowDeleting;
            public event UserObleRoPINMACListRowChangeEventHandler UserObleRoPINMACListRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserObleRoPINMACListRow(UserObleRoPINMACListRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserObleRoPINMACListDataTable cln = ((UserObleRoPINMACListDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserObleRoPINMACListDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserObleRoPINMACListRow NewUserObleRoPINMACListRow() { return ((UserObleRoPINMACListRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserObleRoPINMACListRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserObleRoPINMACListRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserObleRoPINMACListRowChanged != null)) { this.UserObleRoPINMACListRowChanged(this, new UserObleRoPINMACListRowChangeEvent(((UserObleRoPINMACListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserObleRoPINMACListRowChanging != null)) { this.UserObleRoPINMACListRowChanging(this, new UserObleRoPINMACListRowChangeEvent(((UserObleRoPINMACListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserObleRoPINMACListRowDeleted != null)) { this.UserObleRoPINMACListRowDeleted(this, new UserObleRoPINMACListRowChangeEvent(((UserObleRoPINMACListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserObleRoPINMACListRowDeleting != null)) { this.UserObleRoPINMACListRowDeleting(this, new UserObleRoPINMACListRowChangeEvent(((UserObleRoPINMACListRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserObleRoPINMACListRow(UserObleRoPINMACListRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserObleRoPINMACListRow : global::System.Data.DataRow {
            private UserObleRoPINMACListDataTable tableUserObleRoPINMACList;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserObleRoPINMACListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserObleRoPINMACList = ((UserObleRoPINMACListDataTable)(this.Table)); }
        }
        public class UserObleRoPINMACListRowChangeEvent : global::System.EventArgs {
            private UserObleRoPINMACListRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserObleRoPINMACListRowChangeEvent(UserObleRoPINMACListRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserObleRoPINMACListRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UserPresenceDataDataTable : global::System.Data.TypedTableBase<UserPresenceDataRow> {
            private global::System.Data.DataColumn columnUserID;
            private global::System.Data.DataColumn columnIsAway;
            private global::System.Data.DataColumn columnAwayText;
            private global::System.Data.DataColumn columnExpirationDate;
            private global::System.Data.DataColumn columnDoNotDisturb;
            private global::System.Data.DataColumn columnAppointmentText;
            private global::System.Data.DataColumn columnAppointmentExpirationDate;
            private global::System.Data.DataColumn columnShowMeAwayFromFederatedAppointments;
            private global::System.Data.DataColumn columnShowFederatedAppointmentAsAwayText;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserPresenceDataDataTable() {
                this.TableName = "UserPresenceData";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserPresenceDataDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected UserPresenceDataDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserIDColumn { get { return this.columnUserID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IsAwayColumn { get { return this.columnIsAway; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AwayTextColumn { get { return this.columnAwayText; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ExpirationDateColumn { get { return this.columnExpirationDate; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DoNotDisturbColumn { get { return this.columnDoNotDisturb; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AppointmentTextColumn { get { return this.columnAppointmentText; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AppointmentExpirationDateColumn { get { return this.columnAppointmentExpirationDate; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShowMeAwayFromFederatedAppointmentsColumn { get { return this.columnShowMeAwayFromFederatedAppointments; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShowFederatedAppointmentAsAwayTextColumn { get { return this.columnShowFederatedAppointmentAsAwayText; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserPresenceDataRow this[int index] { get { return ((UserPresenceDataRow)(this.Rows[index])); } }
            public event UserPresenceDataRowChangeEventHandler UserPresenceDataRowChanging;
            public event UserPresenceDataRowChangeEventHandler UserPresenceDataRowChanged;
            public event UserPresenceDataRowChangeEventHandler UserPresenceDataRowDeleting;
            public event UserPresenceDataRowChangeEventHandler UserPresenceDataRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddUserPresenceDataRow(UserPresenceDataRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserPresenceDataRow AddUserPresenceDataRow(int UserID, bool IsAway, string AwayText, global::System.DateTime ExpirationDate, bool DoNotDisturb, string AppointmentText, global::System.DateTime AppointmentExpirationDate, bool ShowMeAwayFromFederatedAppointments, bool ShowFederatedAppointmentAsAwayText) {
                UserPresenceDataRow row = ((UserPresenceDataRow)(this.NewRow()));
                row.ItemArray = new object[] { UserID, IsAway, AwayText, ExpirationDate, DoNotDisturb, AppointmentText, AppointmentExpirationDate, ShowMeAwayFromFederatedAppointments, ShowFederatedAppointmentAsAwayText };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                UserPresenceDataDataTable cln = ((UserPresenceDataDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() { return new UserPresenceDataDataTable(); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
                this.columnIsAway = base.Columns["IsAway"];
                this.columnAwayText = base.Columns["AwayText"];
                this.columnExpirationDate = base.Columns["ExpirationDate"];
                this.columnDoNotDisturb = base.Columns["DoNotDisturb"];
                this.columnAppointmentText = base.Columns["AppointmentText"];
                this.columnAppointmentExpirationDate = base.Columns["AppointmentExpirationDate"];
                this.columnShowMeAwayFromFederatedAppointments = base.Columns["ShowMeAwayFromFederatedAppointments"];
                this.columnShowFederatedAppointmentAsAwayText = base.Columns["ShowFederatedAppointmentAsAwayText"];
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnIsAway = new global::System.Data.DataColumn("IsAway", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsAway);
                this.columnAwayText = new global::System.Data.DataColumn("AwayText", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAwayText);
                this.columnExpirationDate = new global::System.Data.DataColumn("ExpirationDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpirationDate);
                this.columnDoNotDisturb = new global::System.Data.DataColumn("DoNotDisturb", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDoNotDisturb);
                this.columnAppointmentText = new global::System.Data.DataColumn("AppointmentText", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAppointmentText);
                this.columnAppointmentExpirationDate = new global::System.Data.DataColumn("AppointmentExpirationDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAppointmentExpirationDate);
                this.columnShowMeAwayFromFederatedAppointments = new global::System.Data.DataColumn("ShowMeAwayFromFederatedAppointments", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShowMeAwayFromFederatedAppointments);
                this.columnShowFederatedAppointmentAsAwayText = new global::System.Data.DataColumn("ShowFederatedAppointmentAsAwayText", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShowFederatedAppointmentAsAwayText);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserPresenceDataRow NewUserPresenceDataRow() { return ((UserPresenceDataRow)(this.NewRow())); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UserPresenceDataRow(builder); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() { return typeof(UserPresenceDataRow); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserPresenceDataRowChanged != null)) { this.UserPresenceDataRowChanged(this, new UserPresenceDataRowChangeEvent(((UserPresenceDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserPresenceDataRowChanging != null)) { this.UserPresenceDataRowChanging(this, new UserPresenceDataRowChangeEvent(((UserPresenceDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserPresenceDataRowDeleted != null)) { this.UserPresenceDataRowDeleted(this, new UserPresenceDataRowChangeEvent(((UserPresenceDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserPresenceDataRowDeleting != null)) { this.UserPresenceDataRowDeleting(this, new UserPresenceDataRowChangeEvent(((UserPresenceDataRow)(e.Row)), e.Action)); }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveUserPresenceDataRow(UserPresenceDataRow row) { this.Rows.Remove(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = ds.Namespace;
                sequence.Items.Add(any);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (!xs.Contains(dsSchema.TargetNamespace)) { xs.Add(dsSchema); }
                return type;
            }
        }
        public partial class UserPresenceDataRow : global::System.Data.DataRow {
            private UserPresenceDataDataTable tableUserPresenceData;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserPresenceDataRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUserPresenceData = ((UserPresenceDataDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    try { return ((int)(this[this.tableUserPresenceData.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UserID' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.UserIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAway {
                get {
                    try { return ((bool)(this[this.tableUserPresenceData.IsAwayColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'IsAway' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.IsAwayColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AwayText {
                get {
                    try { return ((string)(this[this.tableUserPresenceData.AwayTextColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AwayText' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.AwayTextColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime ExpirationDate {
                get {
                    try { return ((global::System.DateTime)(this[this.tableUserPresenceData.ExpirationDateColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ExpirationDate' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.ExpirationDateColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DoNotDisturb {
                get {
                    try { return ((bool)(this[this.tableUserPresenceData.DoNotDisturbColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DoNotDisturb' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.DoNotDisturbColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AppointmentText {
                get {
                    try { return ((string)(this[this.tableUserPresenceData.AppointmentTextColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AppointmentText' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.AppointmentTextColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime AppointmentExpirationDate {
                get {
                    try { return ((global::System.DateTime)(this[this.tableUserPresenceData.AppointmentExpirationDateColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'AppointmentExpirationDate' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.AppointmentExpirationDateColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ShowMeAwayFromFederatedAppointments {
                get {
                    try { return ((bool)(this[this.tableUserPresenceData.ShowMeAwayFromFederatedAppointmentsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ShowMeAwayFromFederatedAppointments' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.ShowMeAwayFromFederatedAppointmentsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ShowFederatedAppointmentAsAwayText {
                get {
                    try { return ((bool)(this[this.tableUserPresenceData.ShowFederatedAppointmentAsAwayTextColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ShowFederatedAppointmentAsAwayText' in table 'UserPresenceData' is DBNull.", e); }
                }
                set { this[this.tableUserPresenceData.ShowFederatedAppointmentAsAwayTextColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserIDNull() { return this.IsNull(this.tableUserPresenceData.UserIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserIDNull() { this[this.tableUserPresenceData.UserIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsAwayNull() { return this.IsNull(this.tableUserPresenceData.IsAwayColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsAwayNull() { this[this.tableUserPresenceData.IsAwayColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAwayTextNull() { return this.IsNull(this.tableUserPresenceData.AwayTextColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAwayTextNull() { this[this.tableUserPresenceData.AwayTextColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpirationDateNull() { return this.IsNull(this.tableUserPresenceData.ExpirationDateColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpirationDateNull() { this[this.tableUserPresenceData.ExpirationDateColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDoNotDisturbNull() { return this.IsNull(this.tableUserPresenceData.DoNotDisturbColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDoNotDisturbNull() { this[this.tableUserPresenceData.DoNotDisturbColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAppointmentTextNull() { return this.IsNull(this.tableUserPresenceData.AppointmentTextColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAppointmentTextNull() { this[this.tableUserPresenceData.AppointmentTextColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAppointmentExpirationDateNull() { return this.IsNull(this.tableUserPresenceData.AppointmentExpirationDateColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAppointmentExpirationDateNull() { this[this.tableUserPresenceData.AppointmentExpirationDateColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsShowMeAwayFromFederatedAppointmentsNull() { return this.IsNull(this.tableUserPresenceData.ShowMeAwayFromFederatedAppointmentsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetShowMeAwayFromFederatedAppointmentsNull() { this[this.tableUserPresenceData.ShowMeAwayFromFederatedAppointmentsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsShowFederatedAppointmentAsAwayTextNull() { return this.IsNull(this.tableUserPresenceData.ShowFederatedAppointmentAsAwayTextColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetShowFederatedAppointmentAsAwayTextNull() { this[this.tableUserPresenceData.ShowFederatedAppointmentAsAwayTextColumn] = global::System.Convert.DBNull; }
        }
        public class UserPresenceDataRowChangeEvent : global::System.EventArgs {
            private UserPresenceDataRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserPresenceDataRowChangeEvent(UserPresenceDataRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserPresenceDataRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
    }
}
