#pragma warning disable 1591

namespace LanvaNex.Datamanager.ChangeLog {
    
    
    public partial class DataSetChangeLog : global::System.Data.DataSet {

    public partial class ServerPropertiesGeneralDataTable : global::System.Data.TypedTableBase<ServerPropertiesGeneralRow> {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override global::System.Data.DataTable CreateInstance() {
            return new ServerPropertiesGeneralDataTable();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal void InitVars() {
            this.columnEntryID = base.Columns["EntryID"];
            this.columnNumberRangeStart = base.Columns["NumberRangeStart"];
            this.columnNumberRangeEnd = base.Columns["NumberRangeEnd"];
            this.columnDefaultVoiceMailFile = base.Columns["DefaultVoiceMailFile"];
            this.columnVoiceMailRecCodec = base.Columns["VoiceMailRecCodec"];
            this.columnDefaultRedialListLen = base.Columns["DefaultRedialListLen"];
            this.columnDefaultPhoneCallListLen = base.Columns["DefaultPhoneCallListLen"];
            this.columnLCROwnProviderRateId = base.Columns["LCROwnProviderRateId"];
            this.columnLCREnabled = base.Columns["LCREnabled"];
            this.columnMailServer = base.Columns["MailServer"];
            this.columnSMTPUser = base.Columns["SMTPUser"];
            this.columnSMTPPassword = base.Columns["SMTPPassword"];
            this.columnUseSMTPAuthentication = base.Columns["UseSMTPAuthentication"];
            this.columnVoiceMailSenderAddress = base.Columns["VoiceMailSenderAddress"];
            this.columnHoldMusicFile = base.Columns["HoldMusicFile"];
            this.columnLogCDRMode = base.Columns["LogCDRMode"];
            this.columnCDRFileFolder = base.Columns["CDRFileFolder"];
            this.columnMaxCDRFileSize = base.Columns["MaxCDRFileSize"];
            this.columnDefaultSkinFileName = base.Columns["DefaultSkinFileName"];
            this.columnFTPServerName = base.Columns["FTPServerName"];
            this.columnFTPUserName = base.Columns["FTPUserName"];
            this.columnFTPPassword = base.Columns["FTPPassword"];
            this.columnFTPFirmwarePath = base.Columns["FTPFirmwarePath"];
            this.columnFirmwareUpdateEnabled = base.Columns["FirmwareUpdateEnabled"];
            this.columnChargingUnitValue = base.Columns["ChargingUnitValue"];
            this.columnChargingUnitCurrency = base.Columns["ChargingUnitCurrency"];
            this.columnVoicemailRetrievalDefaultSSL = base.Columns["VoicemailRetrievalDefaultSSL"];
            this.columnLastCallId = base.Columns["LastCallId"];
            this.columnLastCDRFileId = base.Columns["LastCDRFileId"];
            this.columnHoldmusicVolume = base.Columns["HoldmusicVolume"];
            this.columnLoginDeviceType = base.Columns["LoginDeviceType"];
            this.columnNonDeliverableNumber = base.Columns["NonDeliverableNumber"];
            this.columnCDRDBConn = base.Columns["CDRDBConn"];
            this.columnHiddenCDRNumberDigits = base.Columns["HiddenCDRNumberDigits"];
            this.columnSmtpWithTls = base.Columns["SmtpWithTls"];
            this.columnSmtpPort = base.Columns["SmtpPort"];
            this.columnRecEnabled = base.Columns["RecEnabled"];
            this.columnRecFolder = base.Columns["RecFolder"];
            this.columnRecCodec = base.Columns["RecCodec"];
            this.columnRecDTMFOn = base.Columns["RecDTMFOn"];
            this.columnRecDTMFOff = base.Columns["RecDTMFOff"];
            this.columnRecAll = base.Columns["RecAll"];
            this.columnRecAutoNumbers = base.Columns["RecAutoNumbers"];
            this.columnRecDirections = base.Columns["RecDirections"];
            this.columnDefaultConversationRecordingPath = base.Columns["DefaultConversationRecordingPath"];
            this.columnMessagingSystem = base.Columns["MessagingSystem"];
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitClass() {
            this.columnEntryID = new global::System.Data.DataColumn("EntryID", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEntryID);
            this.columnNumberRangeStart = new global::System.Data.DataColumn("NumberRangeStart", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnNumberRangeStart);
            this.columnNumberRangeEnd = new global::System.Data.DataColumn("NumberRangeEnd", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnNumberRangeEnd);
            this.columnDefaultVoiceMailFile = new global::System.Data.DataColumn("DefaultVoiceMailFile", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnDefaultVoiceMailFile);
            this.columnVoiceMailRecCodec = new global::System.Data.DataColumn("VoiceMailRecCodec", typeof(byte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnVoiceMailRecCodec);
            this.columnDefaultRedialListLen = new global::System.Data.DataColumn("DefaultRedialListLen", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnDefaultRedialListLen);
            this.columnDefaultPhoneCallListLen = new global::System.Data.DataColumn("DefaultPhoneCallListLen", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnDefaultPhoneCallListLen);
            this.columnLCROwnProviderRateId = new global::System.Data.DataColumn("LCROwnProviderRateId", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLCROwnProviderRateId);
            this.columnLCREnabled = new global::System.Data.DataColumn("LCREnabled", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLCREnabled);
            this.columnMailServer = new global::System.Data.DataColumn("MailServer", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnMailServer);
            this.columnSMTPUser = new global::System.Data.DataColumn("SMTPUser", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSMTPUser);
            this.columnSMTPPassword = new global::System.Data.DataColumn("SMTPPassword", typeof(byte[]), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSMTPPassword);
            this.columnUseSMTPAuthentication = new global::System.Data.DataColumn("UseSMTPAuthentication", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnUseSMTPAuthentication);
            this.columnVoiceMailSenderAddress = new global::System.Data.DataColumn("VoiceMailSenderAddress", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnVoiceMailSenderAddress);
            this.columnHoldMusicFile = new global::System.Data.DataColumn("HoldMusicFile", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnHoldMusicFile);
            this.columnLogCDRMode = new global::System.Data.DataColumn("LogCDRMode", typeof(byte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLogCDRMode);
            this.columnCDRFileFolder = new global::System.Data.DataColumn("CDRFileFolder", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnCDRFileFolder);
            this.columnMaxCDRFileSize = new global::System.Data.DataColumn("MaxCDRFileSize", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnMaxCDRFileSize);
            this.columnDefaultSkinFileName = new global::System.Data.DataColumn("DefaultSkinFileName", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnDefaultSkinFileName);
            this.columnFTPServerName = new global::System.Data.DataColumn("FTPServerName", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFTPServerName);
            this.columnFTPUserName = new global::System.Data.DataColumn("FTPUserName", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFTPUserName);
            this.columnFTPPassword = new global::System.Data.DataColumn("FTPPassword", typeof(byte[]), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFTPPassword);
            this.columnFTPFirmwarePath = new global::System.Data.DataColumn("FTPFirmwarePath", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFTPFirmwarePath);
            this.columnFirmwareUpdateEnabled = new global::System.Data.DataColumn("FirmwareUpdateEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFirmwareUpdateEnabled);
            this.columnChargingUnitValue = new global::System.Data.DataColumn("ChargingUnitValue", typeof(float), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnChargingUnitValue);
            this.columnChargingUnitCurrency = new global::System.Data.DataColumn("ChargingUnitCurrency", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnChargingUnitCurrency);
            this.columnVoicemailRetrievalDefaultSSL = new global::System.Data.DataColumn("VoicemailRetrievalDefaultSSL", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnVoicemailRetrievalDefaultSSL);
            this.columnLastCallId = new global::System.Data.DataColumn("LastCallId", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLastCallId);
            this.columnLastCDRFileId = new global::System.Data.DataColumn("LastCDRFileId", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLastCDRFileId);
            this.columnHoldmusicVolume = new global::System.Data.DataColumn("HoldmusicVolume", typeof(short), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnHoldmusicVolume);
            this.columnLoginDeviceType = new global::System.Data.DataColumn("LoginDeviceType", typeof(byte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLoginDeviceType);
            this.columnNonDeliverableNumber = new global::System.Data.DataColumn("NonDeliverableNumber", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnNonDeliverableNumber);
            this.columnCDRDBConn = new global::System.Data.DataColumn("CDRDBConn", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnCDRDBConn);
            this.columnHiddenCDRNumberDigits = new global::System.Data.DataColumn("HiddenCDRNumberDigits", typeof(byte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnHiddenCDRNumberDigits);
            this.columnSmtpWithTls = new global::System.Data.DataColumn("SmtpWithTls", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSmtpWithTls);
            this.columnSmtpPort = new global::System.Data.DataColumn("SmtpPort", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSmtpPort);
            this.columnRecEnabled = new global::System.Data.DataColumn("RecEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecEnabled);
            this.columnRecFolder = new global::System.Data.DataColumn("RecFolder", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecFolder);
            this.columnRecCodec = new global::System.Data.DataColumn("RecCodec", typeof(byte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecCodec);
            this.columnRecDTMFOn = new global::System.Data.DataColumn("RecDTMFOn", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecDTMFOn);
            this.columnRecDTMFOff = new global::System.Data.DataColumn("RecDTMFOff", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecDTMFOff);
            this.columnRecAll = new global::System.Data.DataColumn("RecAll", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecAll);
            this.columnRecAutoNumbers = new global::System.Data.DataColumn("RecAutoNumbers", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecAutoNumbers);
            this.columnRecDirections = new global::System.Data.DataColumn("RecDirections", typeof(byte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRecDirections);
            this.columnDefaultConversationRecordingPath = new global::System.Data.DataColumn("DefaultConversationRecordingPath", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnDefaultConversationRecordingPath);
            this.columnMessagingSystem = new global::System.Data.DataColumn("MessagingSystem", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnMessagingSystem);
            this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                            this.columnEntryID}, true));
            this.columnEntryID.AutoIncrement = true;
            this.columnEntryID.AllowDBNull = false;
            this.columnEntryID.ReadOnly = true;
            this.columnEntryID.Unique = true;
            this.columnNumberRangeStart.AllowDBNull = false;
            this.columnNumberRangeStart.MaxLength = 10;
            this.columnNumberRangeEnd.AllowDBNull = false;
            this.columnNumberRangeEnd.MaxLength = 10;
            this.columnDefaultVoiceMailFile.MaxLength = 512;
            this.columnLCROwnProviderRateId.MaxLength = 10;
            this.columnLCREnabled.AllowDBNull = false;
            this.columnMailServer.MaxLength = 128;
            this.columnSMTPUser.MaxLength = 128;
            this.columnUseSMTPAuthentication.AllowDBNull = false;
            this.columnVoiceMailSenderAddress.MaxLength = 128;
            this.columnHoldMusicFile.MaxLength = 512;
            this.columnLogCDRMode.AllowDBNull = false;
            this.columnCDRFileFolder.MaxLength = 512;
            this.columnDefaultSkinFileName.MaxLength = 128;
            this.columnFTPServerName.MaxLength = 128;
            this.columnFTPUserName.MaxLength = 25;
            this.columnFTPFirmwarePath.MaxLength = 256;
            this.columnFirmwareUpdateEnabled.AllowDBNull = false;
            this.columnChargingUnitCurrency.MaxLength = 5;
            this.columnVoicemailRetrievalDefaultSSL.AllowDBNull = false;
            this.columnLoginDeviceType.AllowDBNull = false;
            this.columnNonDeliverableNumber.MaxLength = 30;
            this.columnCDRDBConn.MaxLength = 128;
            this.columnHiddenCDRNumberDigits.AllowDBNull = false;
            this.columnSmtpWithTls.AllowDBNull = false;
            this.columnSmtpPort.AllowDBNull = false;
            this.columnRecFolder.MaxLength = 256;
            this.columnRecDTMFOn.MaxLength = 10;
            this.columnRecDTMFOff.MaxLength = 10;
            this.columnRecAutoNumbers.MaxLength = 256;
            this.columnDefaultConversationRecordingPath.MaxLength = 256;
            this.columnMessagingSystem.AllowDBNull = false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public ServerPropertiesGeneralRow NewServerPropertiesGeneralRow() {
            return ((ServerPropertiesGeneralRow)(this.NewRow()));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
            return new ServerPropertiesGeneralRow(builder);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override global::System.Type GetRowType() {
            return typeof(ServerPropertiesGeneralRow);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.ServerPropertiesGeneralRowChanged != null)) {
                this.ServerPropertiesGeneralRowChanged(this, new ServerPropertiesGeneralRowChangeEvent(((ServerPropertiesGeneralRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.ServerPropertiesGeneralRowChanging != null)) {
                this.ServerPropertiesGeneralRowChanging(this, new ServerPropertiesGeneralRowChangeEvent(((ServerPropertiesGeneralRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.ServerPropertiesGeneralRowDeleted != null)) {
                this.ServerPropertiesGeneralRowDeleted(this, new ServerPropertiesGeneralRowChangeEvent(((ServerPropertiesGeneralRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.ServerPropertiesGeneralRowDeleting != null)) {
                this.ServerPropertiesGeneralRowDeleting(this, new ServerPropertiesGeneralRowChangeEvent(((ServerPropertiesGeneralRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public void RemoveServerPropertiesGeneralRow(ServerPropertiesGeneralRow row) {
            this.Rows.Remove(row);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            DataSetChangeLog ds = new DataSetChangeLog();
            global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
            any1.Namespace = "http://www.w3.org/2001/XMLSchema";
            any1.MinOccurs = new decimal(0);
            any1.MaxOccurs = decimal.MaxValue;
            any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any1);
            global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
            any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            any2.MinOccurs = new decimal(1);
            any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any2);
            global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
            attribute1.Name = "namespace";
            attribute1.FixedValue = ds.Namespace;
            type.Attributes.Add(attribute1);
            global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
            attribute2.Name = "tableTypeName";
            attribute2.FixedValue = "ServerPropertiesGeneralDataTable";
            type.Attributes.Add(attribute2);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace)) {
                global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                try {
                    global::System.Xml.Schema.XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                        schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length)) {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); ) {
                                ;
                            }
                            if ((s1.Position == s1.Length)) {
                                return type;
                            }
                        }
                    }
                }
                finally {
                    if ((s1 != null)) {
                        s1.Close();
                    }
                    if ((s2 != null)) {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
    }
    
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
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

        private global::System.Data.DataColumn columnLastFailedPINAuth;

        private global::System.Data.DataColumn columnNumFailedPINAuth;

        private global::System.Data.DataColumn columnCodecG711;

        private global::System.Data.DataColumn columnCodecG729;

        private global::System.Data.DataColumn columnCodecT38;

        private global::System.Data.DataColumn columnbConferenceUser;

        private global::System.Data.DataColumn columnRecordingCodec;

        private global::System.Data.DataColumn columnSIPAuthMode;

        private global::System.Data.DataColumn columnLoginDeviceType;

        private global::System.Data.DataColumn columnIntrusionNumbers;

        private global::System.Data.DataColumn columnLocationName;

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

        private global::System.Data.DataColumn columnTenantDomain;

        private global::System.Data.DataColumn columnBeginDayLightSavingTime;

        private global::System.Data.DataColumn columnEndDayLightSavingTime;

        private global::System.Data.DataColumn columnbWindowsLoginAllowed;

        private global::System.Data.DataColumn columnRIEnabled;

        private global::System.Data.DataColumn columnRIServername;

        private global::System.Data.DataColumn columnRIUsername;

        private global::System.Data.DataColumn columnRIPassword;

        private global::System.Data.DataColumn columnRIFolder;

        private global::System.Data.DataColumn columnRIUseSSL;

        private global::System.Data.DataColumn columnRIUsePIN;

        private global::System.Data.DataColumn columnRIPIN;

        private global::System.Data.DataColumn columnRIUseFromAddress;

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

        private global::System.Data.DataColumn columnCertificateThumbprint;

        private global::System.Data.DataColumn columnCertificateAvailable;

        private global::System.Data.DataColumn columnPasswordPolicyEnabled;

        private global::System.Data.DataColumn columnIsPasswordPolicyDefault;

        private global::System.Data.DataColumn columnCallAccessProfileID;

        private global::System.Data.DataColumn columnCallAccessProfileName;

        private global::System.Data.DataColumn columnAdminProfileID;

        private global::System.Data.DataColumn columnAdminProfileName;

        private global::System.Data.DataColumn columnUserEmailAddress;

        private global::System.Data.DataColumn columnComment;

        private global::System.Data.DataColumn columnSIPLoginAllowed;

        private global::System.Data.DataColumn columnLogin;

        private global::System.Data.DataColumn columnMessagingSystem;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public PhoneClientViewDataTable() {
            this.TableName = "PhoneClientView";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal PhoneClientViewDataTable(global::System.Data.DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected PhoneClientViewDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
            this.InitVars();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public global::System.Data.DataColumn UserIDColumn {
            get {
                return this.columnUserID;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public global::System.Data.DataColumn NameColumn {
            get {
                return this.columnName;
            }
        }
    }
}
}

#pragma warning restore 1591
