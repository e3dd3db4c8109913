// Parts of the typed DataSet DataSetChangeLog that its fragment files do not hold, written from DataSetChangeLog.xsd.
// The fragments (DataSetChangeLog.cs, DataSetChangeLog.Designer.cs, DataSetChangeLog.2.Designer.cs) keep their own members; these complete the classes.
namespace LanvaNex.Datamanager.ChangeLog {
    public partial class DataSetChangeLog : global::System.Data.DataSet {
        private ServerPropertiesGeneralDataTable tableServerPropertiesGeneral;
        private PhoneClientViewDataTable tablePhoneClientView;
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataSetChangeLog() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected DataSetChangeLog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context, false) {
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
                if ((ds.Tables["ServerPropertiesGeneral"] != null)) { base.Tables.Add(new ServerPropertiesGeneralDataTable(ds.Tables["ServerPropertiesGeneral"])); }
                if ((ds.Tables["PhoneClientView"] != null)) { base.Tables.Add(new PhoneClientViewDataTable(ds.Tables["PhoneClientView"])); }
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
        public ServerPropertiesGeneralDataTable ServerPropertiesGeneral {
            get { return this.tableServerPropertiesGeneral; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PhoneClientViewDataTable PhoneClientView {
            get { return this.tablePhoneClientView; }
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
            DataSetChangeLog cln = ((DataSetChangeLog)(base.Clone()));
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
                if ((ds.Tables["ServerPropertiesGeneral"] != null)) { base.Tables.Add(new ServerPropertiesGeneralDataTable(ds.Tables["ServerPropertiesGeneral"])); }
                if ((ds.Tables["PhoneClientView"] != null)) { base.Tables.Add(new PhoneClientViewDataTable(ds.Tables["PhoneClientView"])); }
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
            this.tableServerPropertiesGeneral = ((ServerPropertiesGeneralDataTable)(base.Tables["ServerPropertiesGeneral"]));
            if ((initTable == true)) { if ((this.tableServerPropertiesGeneral != null)) { this.tableServerPropertiesGeneral.InitVars(); } }
            this.tablePhoneClientView = ((PhoneClientViewDataTable)(base.Tables["PhoneClientView"]));
            if ((initTable == true)) { if ((this.tablePhoneClientView != null)) { this.tablePhoneClientView.InitVars(); } }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "DataSetChangeLog";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/DataSetChangeLog.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableServerPropertiesGeneral = new ServerPropertiesGeneralDataTable();
            base.Tables.Add(this.tableServerPropertiesGeneral);
            this.tablePhoneClientView = new PhoneClientViewDataTable();
            base.Tables.Add(this.tablePhoneClientView);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeServerPropertiesGeneral() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePhoneClientView() { return false; }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) { this.InitVars(); }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            DataSetChangeLog ds = new DataSetChangeLog();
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
        public delegate void ServerPropertiesGeneralRowChangeEventHandler(object sender, ServerPropertiesGeneralRowChangeEvent e);
        public delegate void PhoneClientViewRowChangeEventHandler(object sender, PhoneClientViewRowChangeEvent e);
        public partial class ServerPropertiesGeneralDataTable : global::System.Data.TypedTableBase<ServerPropertiesGeneralRow> {
            private global::System.Data.DataColumn columnEntryID;
            private global::System.Data.DataColumn columnNumberRangeStart;
            private global::System.Data.DataColumn columnNumberRangeEnd;
            private global::System.Data.DataColumn columnDefaultVoiceMailFile;
            private global::System.Data.DataColumn columnVoiceMailRecCodec;
            private global::System.Data.DataColumn columnDefaultRedialListLen;
            private global::System.Data.DataColumn columnDefaultPhoneCallListLen;
            private global::System.Data.DataColumn columnLCROwnProviderRateId;
            private global::System.Data.DataColumn columnLCREnabled;
            private global::System.Data.DataColumn columnMailServer;
            private global::System.Data.DataColumn columnSMTPUser;
            private global::System.Data.DataColumn columnSMTPPassword;
            private global::System.Data.DataColumn columnUseSMTPAuthentication;
            private global::System.Data.DataColumn columnVoiceMailSenderAddress;
            private global::System.Data.DataColumn columnHoldMusicFile;
            private global::System.Data.DataColumn columnLogCDRMode;
            private global::System.Data.DataColumn columnCDRFileFolder;
            private global::System.Data.DataColumn columnMaxCDRFileSize;
            private global::System.Data.DataColumn columnDefaultSkinFileName;
            private global::System.Data.DataColumn columnFTPServerName;
            private global::System.Data.DataColumn columnFTPUserName;
            private global::System.Data.DataColumn columnFTPPassword;
            private global::System.Data.DataColumn columnFTPFirmwarePath;
            private global::System.Data.DataColumn columnFirmwareUpdateEnabled;
            private global::System.Data.DataColumn columnChargingUnitValue;
            private global::System.Data.DataColumn columnChargingUnitCurrency;
            private global::System.Data.DataColumn columnVoicemailRetrievalDefaultSSL;
            private global::System.Data.DataColumn columnLastCallId;
            private global::System.Data.DataColumn columnLastCDRFileId;
            private global::System.Data.DataColumn columnHoldmusicVolume;
            private global::System.Data.DataColumn columnLoginDeviceType;
            private global::System.Data.DataColumn columnNonDeliverableNumber;
            private global::System.Data.DataColumn columnCDRDBConn;
            private global::System.Data.DataColumn columnHiddenCDRNumberDigits;
            private global::System.Data.DataColumn columnSmtpWithTls;
            private global::System.Data.DataColumn columnSmtpPort;
            private global::System.Data.DataColumn columnRecEnabled;
            private global::System.Data.DataColumn columnRecFolder;
            private global::System.Data.DataColumn columnRecCodec;
            private global::System.Data.DataColumn columnRecDTMFOn;
            private global::System.Data.DataColumn columnRecDTMFOff;
            private global::System.Data.DataColumn columnRecAll;
            private global::System.Data.DataColumn columnRecAutoNumbers;
            private global::System.Data.DataColumn columnRecDirections;
            private global::System.Data.DataColumn columnDefaultConversationRecordingPath;
            private global::System.Data.DataColumn columnMessagingSystem;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerPropertiesGeneralDataTable() {
                this.TableName = "ServerPropertiesGeneral";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerPropertiesGeneralDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ServerPropertiesGeneralDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
                this.InitVars();
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EntryIDColumn { get { return this.columnEntryID; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberRangeStartColumn { get { return this.columnNumberRangeStart; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NumberRangeEndColumn { get { return this.columnNumberRangeEnd; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultVoiceMailFileColumn { get { return this.columnDefaultVoiceMailFile; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMailRecCodecColumn { get { return this.columnVoiceMailRecCodec; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultRedialListLenColumn { get { return this.columnDefaultRedialListLen; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultPhoneCallListLenColumn { get { return this.columnDefaultPhoneCallListLen; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LCROwnProviderRateIdColumn { get { return this.columnLCROwnProviderRateId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LCREnabledColumn { get { return this.columnLCREnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MailServerColumn { get { return this.columnMailServer; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SMTPUserColumn { get { return this.columnSMTPUser; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SMTPPasswordColumn { get { return this.columnSMTPPassword; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UseSMTPAuthenticationColumn { get { return this.columnUseSMTPAuthentication; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoiceMailSenderAddressColumn { get { return this.columnVoiceMailSenderAddress; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HoldMusicFileColumn { get { return this.columnHoldMusicFile; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LogCDRModeColumn { get { return this.columnLogCDRMode; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CDRFileFolderColumn { get { return this.columnCDRFileFolder; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaxCDRFileSizeColumn { get { return this.columnMaxCDRFileSize; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultSkinFileNameColumn { get { return this.columnDefaultSkinFileName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FTPServerNameColumn { get { return this.columnFTPServerName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FTPUserNameColumn { get { return this.columnFTPUserName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FTPPasswordColumn { get { return this.columnFTPPassword; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FTPFirmwarePathColumn { get { return this.columnFTPFirmwarePath; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FirmwareUpdateEnabledColumn { get { return this.columnFirmwareUpdateEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ChargingUnitValueColumn { get { return this.columnChargingUnitValue; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ChargingUnitCurrencyColumn { get { return this.columnChargingUnitCurrency; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VoicemailRetrievalDefaultSSLColumn { get { return this.columnVoicemailRetrievalDefaultSSL; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LastCallIdColumn { get { return this.columnLastCallId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LastCDRFileIdColumn { get { return this.columnLastCDRFileId; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HoldmusicVolumeColumn { get { return this.columnHoldmusicVolume; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LoginDeviceTypeColumn { get { return this.columnLoginDeviceType; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NonDeliverableNumberColumn { get { return this.columnNonDeliverableNumber; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CDRDBConnColumn { get { return this.columnCDRDBConn; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HiddenCDRNumberDigitsColumn { get { return this.columnHiddenCDRNumberDigits; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SmtpWithTlsColumn { get { return this.columnSmtpWithTls; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SmtpPortColumn { get { return this.columnSmtpPort; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecEnabledColumn { get { return this.columnRecEnabled; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecFolderColumn { get { return this.columnRecFolder; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecCodecColumn { get { return this.columnRecCodec; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecDTMFOnColumn { get { return this.columnRecDTMFOn; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecDTMFOffColumn { get { return this.columnRecDTMFOff; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecAllColumn { get { return this.columnRecAll; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecAutoNumbersColumn { get { return this.columnRecAutoNumbers; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RecDirectionsColumn { get { return this.columnRecDirections; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DefaultConversationRecordingPathColumn { get { return this.columnDefaultConversationRecordingPath; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MessagingSystemColumn { get { return this.columnMessagingSystem; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerPropertiesGeneralRow this[int index] { get { return ((ServerPropertiesGeneralRow)(this.Rows[index])); } }
            public event ServerPropertiesGeneralRowChangeEventHandler ServerPropertiesGeneralRowChanging;
            public event ServerPropertiesGeneralRowChangeEventHandler ServerPropertiesGeneralRowChanged;
            public event ServerPropertiesGeneralRowChangeEventHandler ServerPropertiesGeneralRowDeleting;
            public event ServerPropertiesGeneralRowChangeEventHandler ServerPropertiesGeneralRowDeleted;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddServerPropertiesGeneralRow(ServerPropertiesGeneralRow row) { this.Rows.Add(row); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerPropertiesGeneralRow AddServerPropertiesGeneralRow(int EntryID, string NumberRangeStart, string NumberRangeEnd, string DefaultVoiceMailFile, byte VoiceMailRecCodec, int DefaultRedialListLen, int DefaultPhoneCallListLen, string LCROwnProviderRateId, bool LCREnabled, string MailServer, string SMTPUser, byte[] SMTPPassword, bool UseSMTPAuthentication, string VoiceMailSenderAddress, string HoldMusicFile, byte LogCDRMode, string CDRFileFolder, int MaxCDRFileSize, string DefaultSkinFileName, string FTPServerName, string FTPUserName, byte[] FTPPassword, string FTPFirmwarePath, bool FirmwareUpdateEnabled, float ChargingUnitValue, string ChargingUnitCurrency, bool VoicemailRetrievalDefaultSSL, int LastCallId, int LastCDRFileId, short HoldmusicVolume, byte LoginDeviceType, string NonDeliverableNumber, string CDRDBConn, byte HiddenCDRNumberDigits, bool SmtpWithTls, int SmtpPort, bool RecEnabled, string RecFolder, byte RecCodec, string RecDTMFOn, string RecDTMFOff, bool RecAll, string RecAutoNumbers, byte RecDirections, string DefaultConversationRecordingPath, int MessagingSystem) {
                ServerPropertiesGeneralRow row = ((ServerPropertiesGeneralRow)(this.NewRow()));
                row.ItemArray = new object[] { EntryID, NumberRangeStart, NumberRangeEnd, DefaultVoiceMailFile, VoiceMailRecCodec, DefaultRedialListLen, DefaultPhoneCallListLen, LCROwnProviderRateId, LCREnabled, MailServer, SMTPUser, SMTPPassword, UseSMTPAuthentication, VoiceMailSenderAddress, HoldMusicFile, LogCDRMode, CDRFileFolder, MaxCDRFileSize, DefaultSkinFileName, FTPServerName, FTPUserName, FTPPassword, FTPFirmwarePath, FirmwareUpdateEnabled, ChargingUnitValue, ChargingUnitCurrency, VoicemailRetrievalDefaultSSL, LastCallId, LastCDRFileId, HoldmusicVolume, LoginDeviceType, NonDeliverableNumber, CDRDBConn, HiddenCDRNumberDigits, SmtpWithTls, SmtpPort, RecEnabled, RecFolder, RecCodec, RecDTMFOn, RecDTMFOff, RecAll, RecAutoNumbers, RecDirections, DefaultConversationRecordingPath, MessagingSystem };
                this.Rows.Add(row);
                return row;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ServerPropertiesGeneralDataTable cln = ((ServerPropertiesGeneralDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
        }
        public partial class ServerPropertiesGeneralRow : global::System.Data.DataRow {
            private ServerPropertiesGeneralDataTable tableServerPropertiesGeneral;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerPropertiesGeneralRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableServerPropertiesGeneral = ((ServerPropertiesGeneralDataTable)(this.Table)); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EntryID {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.EntryIDColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'EntryID' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.EntryIDColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumberRangeStart {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.NumberRangeStartColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumberRangeStart' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.NumberRangeStartColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumberRangeEnd {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.NumberRangeEndColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NumberRangeEnd' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.NumberRangeEndColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultVoiceMailFile {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.DefaultVoiceMailFileColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultVoiceMailFile' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.DefaultVoiceMailFileColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte VoiceMailRecCodec {
                get {
                    try { return ((byte)(this[this.tableServerPropertiesGeneral.VoiceMailRecCodecColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMailRecCodec' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.VoiceMailRecCodecColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DefaultRedialListLen {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.DefaultRedialListLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultRedialListLen' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.DefaultRedialListLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DefaultPhoneCallListLen {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.DefaultPhoneCallListLenColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultPhoneCallListLen' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.DefaultPhoneCallListLenColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LCROwnProviderRateId {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.LCROwnProviderRateIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LCROwnProviderRateId' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.LCROwnProviderRateIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LCREnabled {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.LCREnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LCREnabled' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.LCREnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MailServer {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.MailServerColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MailServer' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.MailServerColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SMTPUser {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.SMTPUserColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SMTPUser' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.SMTPUserColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] SMTPPassword {
                get {
                    try { return ((byte[])(this[this.tableServerPropertiesGeneral.SMTPPasswordColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SMTPPassword' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.SMTPPasswordColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool UseSMTPAuthentication {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.UseSMTPAuthenticationColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'UseSMTPAuthentication' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.UseSMTPAuthenticationColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VoiceMailSenderAddress {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.VoiceMailSenderAddressColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoiceMailSenderAddress' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.VoiceMailSenderAddressColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string HoldMusicFile {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.HoldMusicFileColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'HoldMusicFile' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.HoldMusicFileColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte LogCDRMode {
                get {
                    try { return ((byte)(this[this.tableServerPropertiesGeneral.LogCDRModeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LogCDRMode' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.LogCDRModeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CDRFileFolder {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.CDRFileFolderColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CDRFileFolder' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.CDRFileFolderColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaxCDRFileSize {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.MaxCDRFileSizeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MaxCDRFileSize' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.MaxCDRFileSizeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultSkinFileName {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.DefaultSkinFileNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultSkinFileName' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.DefaultSkinFileNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FTPServerName {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.FTPServerNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FTPServerName' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.FTPServerNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FTPUserName {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.FTPUserNameColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FTPUserName' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.FTPUserNameColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] FTPPassword {
                get {
                    try { return ((byte[])(this[this.tableServerPropertiesGeneral.FTPPasswordColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FTPPassword' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.FTPPasswordColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FTPFirmwarePath {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.FTPFirmwarePathColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FTPFirmwarePath' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.FTPFirmwarePathColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool FirmwareUpdateEnabled {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.FirmwareUpdateEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'FirmwareUpdateEnabled' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.FirmwareUpdateEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float ChargingUnitValue {
                get {
                    try { return ((float)(this[this.tableServerPropertiesGeneral.ChargingUnitValueColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ChargingUnitValue' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.ChargingUnitValueColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ChargingUnitCurrency {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.ChargingUnitCurrencyColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'ChargingUnitCurrency' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.ChargingUnitCurrencyColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool VoicemailRetrievalDefaultSSL {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.VoicemailRetrievalDefaultSSLColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'VoicemailRetrievalDefaultSSL' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.VoicemailRetrievalDefaultSSLColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LastCallId {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.LastCallIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LastCallId' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.LastCallIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LastCDRFileId {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.LastCDRFileIdColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LastCDRFileId' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.LastCDRFileIdColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short HoldmusicVolume {
                get {
                    try { return ((short)(this[this.tableServerPropertiesGeneral.HoldmusicVolumeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'HoldmusicVolume' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.HoldmusicVolumeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte LoginDeviceType {
                get {
                    try { return ((byte)(this[this.tableServerPropertiesGeneral.LoginDeviceTypeColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'LoginDeviceType' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.LoginDeviceTypeColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NonDeliverableNumber {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.NonDeliverableNumberColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'NonDeliverableNumber' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.NonDeliverableNumberColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CDRDBConn {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.CDRDBConnColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'CDRDBConn' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.CDRDBConnColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte HiddenCDRNumberDigits {
                get {
                    try { return ((byte)(this[this.tableServerPropertiesGeneral.HiddenCDRNumberDigitsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'HiddenCDRNumberDigits' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.HiddenCDRNumberDigitsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SmtpWithTls {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.SmtpWithTlsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SmtpWithTls' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.SmtpWithTlsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SmtpPort {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.SmtpPortColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'SmtpPort' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.SmtpPortColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RecEnabled {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.RecEnabledColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecEnabled' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecEnabledColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RecFolder {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.RecFolderColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecFolder' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecFolderColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte RecCodec {
                get {
                    try { return ((byte)(this[this.tableServerPropertiesGeneral.RecCodecColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecCodec' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecCodecColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RecDTMFOn {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.RecDTMFOnColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecDTMFOn' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecDTMFOnColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RecDTMFOff {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.RecDTMFOffColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecDTMFOff' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecDTMFOffColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RecAll {
                get {
                    try { return ((bool)(this[this.tableServerPropertiesGeneral.RecAllColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecAll' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecAllColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RecAutoNumbers {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.RecAutoNumbersColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecAutoNumbers' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecAutoNumbersColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte RecDirections {
                get {
                    try { return ((byte)(this[this.tableServerPropertiesGeneral.RecDirectionsColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'RecDirections' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.RecDirectionsColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultConversationRecordingPath {
                get {
                    try { return ((string)(this[this.tableServerPropertiesGeneral.DefaultConversationRecordingPathColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'DefaultConversationRecordingPath' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.DefaultConversationRecordingPathColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MessagingSystem {
                get {
                    try { return ((int)(this[this.tableServerPropertiesGeneral.MessagingSystemColumn])); }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column 'MessagingSystem' in table 'ServerPropertiesGeneral' is DBNull.", e); }
                }
                set { this[this.tableServerPropertiesGeneral.MessagingSystemColumn] = value; }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEntryIDNull() { return this.IsNull(this.tableServerPropertiesGeneral.EntryIDColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEntryIDNull() { this[this.tableServerPropertiesGeneral.EntryIDColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberRangeStartNull() { return this.IsNull(this.tableServerPropertiesGeneral.NumberRangeStartColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberRangeStartNull() { this[this.tableServerPropertiesGeneral.NumberRangeStartColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberRangeEndNull() { return this.IsNull(this.tableServerPropertiesGeneral.NumberRangeEndColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberRangeEndNull() { this[this.tableServerPropertiesGeneral.NumberRangeEndColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultVoiceMailFileNull() { return this.IsNull(this.tableServerPropertiesGeneral.DefaultVoiceMailFileColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultVoiceMailFileNull() { this[this.tableServerPropertiesGeneral.DefaultVoiceMailFileColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMailRecCodecNull() { return this.IsNull(this.tableServerPropertiesGeneral.VoiceMailRecCodecColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMailRecCodecNull() { this[this.tableServerPropertiesGeneral.VoiceMailRecCodecColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultRedialListLenNull() { return this.IsNull(this.tableServerPropertiesGeneral.DefaultRedialListLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultRedialListLenNull() { this[this.tableServerPropertiesGeneral.DefaultRedialListLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultPhoneCallListLenNull() { return this.IsNull(this.tableServerPropertiesGeneral.DefaultPhoneCallListLenColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultPhoneCallListLenNull() { this[this.tableServerPropertiesGeneral.DefaultPhoneCallListLenColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLCROwnProviderRateIdNull() { return this.IsNull(this.tableServerPropertiesGeneral.LCROwnProviderRateIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLCROwnProviderRateIdNull() { this[this.tableServerPropertiesGeneral.LCROwnProviderRateIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLCREnabledNull() { return this.IsNull(this.tableServerPropertiesGeneral.LCREnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLCREnabledNull() { this[this.tableServerPropertiesGeneral.LCREnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMailServerNull() { return this.IsNull(this.tableServerPropertiesGeneral.MailServerColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMailServerNull() { this[this.tableServerPropertiesGeneral.MailServerColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSMTPUserNull() { return this.IsNull(this.tableServerPropertiesGeneral.SMTPUserColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSMTPUserNull() { this[this.tableServerPropertiesGeneral.SMTPUserColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSMTPPasswordNull() { return this.IsNull(this.tableServerPropertiesGeneral.SMTPPasswordColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSMTPPasswordNull() { this[this.tableServerPropertiesGeneral.SMTPPasswordColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUseSMTPAuthenticationNull() { return this.IsNull(this.tableServerPropertiesGeneral.UseSMTPAuthenticationColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUseSMTPAuthenticationNull() { this[this.tableServerPropertiesGeneral.UseSMTPAuthenticationColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoiceMailSenderAddressNull() { return this.IsNull(this.tableServerPropertiesGeneral.VoiceMailSenderAddressColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoiceMailSenderAddressNull() { this[this.tableServerPropertiesGeneral.VoiceMailSenderAddressColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHoldMusicFileNull() { return this.IsNull(this.tableServerPropertiesGeneral.HoldMusicFileColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHoldMusicFileNull() { this[this.tableServerPropertiesGeneral.HoldMusicFileColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLogCDRModeNull() { return this.IsNull(this.tableServerPropertiesGeneral.LogCDRModeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLogCDRModeNull() { this[this.tableServerPropertiesGeneral.LogCDRModeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCDRFileFolderNull() { return this.IsNull(this.tableServerPropertiesGeneral.CDRFileFolderColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCDRFileFolderNull() { this[this.tableServerPropertiesGeneral.CDRFileFolderColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxCDRFileSizeNull() { return this.IsNull(this.tableServerPropertiesGeneral.MaxCDRFileSizeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxCDRFileSizeNull() { this[this.tableServerPropertiesGeneral.MaxCDRFileSizeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultSkinFileNameNull() { return this.IsNull(this.tableServerPropertiesGeneral.DefaultSkinFileNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultSkinFileNameNull() { this[this.tableServerPropertiesGeneral.DefaultSkinFileNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFTPServerNameNull() { return this.IsNull(this.tableServerPropertiesGeneral.FTPServerNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFTPServerNameNull() { this[this.tableServerPropertiesGeneral.FTPServerNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFTPUserNameNull() { return this.IsNull(this.tableServerPropertiesGeneral.FTPUserNameColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFTPUserNameNull() { this[this.tableServerPropertiesGeneral.FTPUserNameColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFTPPasswordNull() { return this.IsNull(this.tableServerPropertiesGeneral.FTPPasswordColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFTPPasswordNull() { this[this.tableServerPropertiesGeneral.FTPPasswordColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFTPFirmwarePathNull() { return this.IsNull(this.tableServerPropertiesGeneral.FTPFirmwarePathColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFTPFirmwarePathNull() { this[this.tableServerPropertiesGeneral.FTPFirmwarePathColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFirmwareUpdateEnabledNull() { return this.IsNull(this.tableServerPropertiesGeneral.FirmwareUpdateEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFirmwareUpdateEnabledNull() { this[this.tableServerPropertiesGeneral.FirmwareUpdateEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChargingUnitValueNull() { return this.IsNull(this.tableServerPropertiesGeneral.ChargingUnitValueColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChargingUnitValueNull() { this[this.tableServerPropertiesGeneral.ChargingUnitValueColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChargingUnitCurrencyNull() { return this.IsNull(this.tableServerPropertiesGeneral.ChargingUnitCurrencyColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChargingUnitCurrencyNull() { this[this.tableServerPropertiesGeneral.ChargingUnitCurrencyColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVoicemailRetrievalDefaultSSLNull() { return this.IsNull(this.tableServerPropertiesGeneral.VoicemailRetrievalDefaultSSLColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVoicemailRetrievalDefaultSSLNull() { this[this.tableServerPropertiesGeneral.VoicemailRetrievalDefaultSSLColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastCallIdNull() { return this.IsNull(this.tableServerPropertiesGeneral.LastCallIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastCallIdNull() { this[this.tableServerPropertiesGeneral.LastCallIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastCDRFileIdNull() { return this.IsNull(this.tableServerPropertiesGeneral.LastCDRFileIdColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastCDRFileIdNull() { this[this.tableServerPropertiesGeneral.LastCDRFileIdColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHoldmusicVolumeNull() { return this.IsNull(this.tableServerPropertiesGeneral.HoldmusicVolumeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHoldmusicVolumeNull() { this[this.tableServerPropertiesGeneral.HoldmusicVolumeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLoginDeviceTypeNull() { return this.IsNull(this.tableServerPropertiesGeneral.LoginDeviceTypeColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLoginDeviceTypeNull() { this[this.tableServerPropertiesGeneral.LoginDeviceTypeColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNonDeliverableNumberNull() { return this.IsNull(this.tableServerPropertiesGeneral.NonDeliverableNumberColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNonDeliverableNumberNull() { this[this.tableServerPropertiesGeneral.NonDeliverableNumberColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCDRDBConnNull() { return this.IsNull(this.tableServerPropertiesGeneral.CDRDBConnColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCDRDBConnNull() { this[this.tableServerPropertiesGeneral.CDRDBConnColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHiddenCDRNumberDigitsNull() { return this.IsNull(this.tableServerPropertiesGeneral.HiddenCDRNumberDigitsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHiddenCDRNumberDigitsNull() { this[this.tableServerPropertiesGeneral.HiddenCDRNumberDigitsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSmtpWithTlsNull() { return this.IsNull(this.tableServerPropertiesGeneral.SmtpWithTlsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSmtpWithTlsNull() { this[this.tableServerPropertiesGeneral.SmtpWithTlsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSmtpPortNull() { return this.IsNull(this.tableServerPropertiesGeneral.SmtpPortColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSmtpPortNull() { this[this.tableServerPropertiesGeneral.SmtpPortColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecEnabledNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecEnabledColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecEnabledNull() { this[this.tableServerPropertiesGeneral.RecEnabledColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecFolderNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecFolderColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecFolderNull() { this[this.tableServerPropertiesGeneral.RecFolderColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecCodecNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecCodecColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecCodecNull() { this[this.tableServerPropertiesGeneral.RecCodecColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecDTMFOnNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecDTMFOnColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecDTMFOnNull() { this[this.tableServerPropertiesGeneral.RecDTMFOnColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecDTMFOffNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecDTMFOffColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecDTMFOffNull() { this[this.tableServerPropertiesGeneral.RecDTMFOffColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecAllNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecAllColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecAllNull() { this[this.tableServerPropertiesGeneral.RecAllColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecAutoNumbersNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecAutoNumbersColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecAutoNumbersNull() { this[this.tableServerPropertiesGeneral.RecAutoNumbersColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRecDirectionsNull() { return this.IsNull(this.tableServerPropertiesGeneral.RecDirectionsColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRecDirectionsNull() { this[this.tableServerPropertiesGeneral.RecDirectionsColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultConversationRecordingPathNull() { return this.IsNull(this.tableServerPropertiesGeneral.DefaultConversationRecordingPathColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultConversationRecordingPathNull() { this[this.tableServerPropertiesGeneral.DefaultConversationRecordingPathColumn] = global::System.Convert.DBNull; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMessagingSystemNull() { return this.IsNull(this.tableServerPropertiesGeneral.MessagingSystemColumn); }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMessagingSystemNull() { this[this.tableServerPropertiesGeneral.MessagingSystemColumn] = global::System.Convert.DBNull; }
        }
        public class ServerPropertiesGeneralRowChangeEvent : global::System.EventArgs {
            private ServerPropertiesGeneralRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerPropertiesGeneralRowChangeEvent(ServerPropertiesGeneralRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerPropertiesGeneralRow Row { get { return this.eventRow; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public partial class PhoneClientViewDataTable : global::System.Data.TypedTableBase<PhoneClientViewRow> {
            private global::System.Data.DataColumn columnExtendedCallJournal;
            private global::System.Data.DataColumn columnbFederatedLoginAllowed;
            private global::System.Data.DataColumn columnVoiceMessageQuotaHandling;
            private global::System.Data.DataColumn columnAppMode;
            private global::System.Data.DataColumn columnVoiceTranscriptionEnabled;
            private global::System.Data.DataColumn columnServerDefaultVoiceTranscriptionEnabled;
            private global::System.Data.DataColumn columnEntraIdUniquePrincipalName;
            private global::System.Data.DataColumn columnNumberRangeStartsForExtensions;
            private global::System.Data.DataColumn columnNumberRangeEndsForExtensions;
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
            public global::System.Data.DataColumn IsPasswordPolicyDefaultColumn { get { return this.columnIsPasswordPolicyDefault; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LocationNameColumn { get { return this.columnLocationName; } }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TenantDomainColumn { get { return this.columnTenantDomain; } }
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
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetChangeLog ds = new DataSetChangeLog();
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
    }
}
