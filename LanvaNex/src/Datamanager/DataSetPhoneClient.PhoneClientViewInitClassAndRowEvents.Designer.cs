namespace LanvaNex.Datamanager
{
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("DataSetPhoneClient")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class DataSetPhoneClient : global::System.Data.DataSet
    {
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PhoneClientViewDataTable : global::System.Data.TypedTableBase<PhoneClientViewRow>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass()
            {
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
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
                this.columnShortName = new global::System.Data.DataColumn("ShortName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShortName);
                this.columnObleRoPin = new global::System.Data.DataColumn("ObleRoPin", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnObleRoPin);
                this.columnbLocked = new global::System.Data.DataColumn("bLocked", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbLocked);
                this.columnbAutoLogin = new global::System.Data.DataColumn("bAutoLogin", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbAutoLogin);
                this.columnAutoLoginPhone = new global::System.Data.DataColumn("AutoLoginPhone", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoLoginPhone);
                this.columnAutoLoginEndpoint = new global::System.Data.DataColumn("AutoLoginEndpoint", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoLoginEndpoint);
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
                this.columnH323Alias = new global::System.Data.DataColumn("H323Alias", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnH323Alias);
                this.columnMaxVoiceMailRecLen = new global::System.Data.DataColumn("MaxVoiceMailRecLen", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxVoiceMailRecLen);
                this.columnbH323LoginAllowed = new global::System.Data.DataColumn("bH323LoginAllowed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbH323LoginAllowed);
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
                this.columnbConferenceUser = new global::System.Data.DataColumn("bConferenceUser", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbConferenceUser);
                this.columnRecordingCodec = new global::System.Data.DataColumn("RecordingCodec", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordingCodec);
                this.columnSIPAuthMode = new global::System.Data.DataColumn("SIPAuthMode", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSIPAuthMode);
                this.columnLoginDeviceType = new global::System.Data.DataColumn("LoginDeviceType", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLoginDeviceType);
                this.columnLongDistCallPrefix = new global::System.Data.DataColumn("LongDistCallPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLongDistCallPrefix);
                this.columnInternationalCallPrefix = new global::System.Data.DataColumn("InternationalCallPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInternationalCallPrefix);
                this.columnCountryCode = new global::System.Data.DataColumn("CountryCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCountryCode);
                this.columnAreaCode = new global::System.Data.DataColumn("AreaCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAreaCode);
                this.columnTimeZoneDelta = new global::System.Data.DataColumn("TimeZoneDelta", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeZoneDelta);
                this.columnDayLightSavingTimeDelta = new global::System.Data.DataColumn("DayLightSavingTimeDelta", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDayLightSavingTimeDelta);
                this.columnDefaultPublicAccessPrefix = new global::System.Data.DataColumn("DefaultPublicAccessPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultPublicAccessPrefix);
                this.columnPublicAccessPrefixes = new global::System.Data.DataColumn("PublicAccessPrefixes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPublicAccessPrefixes);
                this.columnDefaultVoiceMailFile = new global::System.Data.DataColumn("DefaultVoiceMailFile", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultVoiceMailFile);
                this.columnDefaultVoiceMailRecCodec = new global::System.Data.DataColumn("DefaultVoiceMailRecCodec", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultVoiceMailRecCodec);
                this.columnVoiceMailSenderAddress = new global::System.Data.DataColumn("VoiceMailSenderAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceMailSenderAddress);
                this.columnVoiceMailServer = new global::System.Data.DataColumn("VoiceMailServer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceMailServer);
                this.columnDefaultHoldMusicFile = new global::System.Data.DataColumn("DefaultHoldMusicFile", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultHoldMusicFile);
                this.columnDefaultSkinFileName = new global::System.Data.DataColumn("DefaultSkinFileName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultSkinFileName);
                this.columnDefaultHoldmusicVolume = new global::System.Data.DataColumn("DefaultHoldmusicVolume", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultHoldmusicVolume);
                this.columnDefaultLoginDeviceType = new global::System.Data.DataColumn("DefaultLoginDeviceType", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultLoginDeviceType);
                this.columnDefaultSIPAuthMode = new global::System.Data.DataColumn("DefaultSIPAuthMode", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultSIPAuthMode);
                this.columnDefaultSIPRealm = new global::System.Data.DataColumn("DefaultSIPRealm", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultSIPRealm);
                this.columnDefaultConversationRecordingPath = new global::System.Data.DataColumn("DefaultConversationRecordingPath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultConversationRecordingPath);
                this.columnStunServer = new global::System.Data.DataColumn("StunServer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStunServer);
                this.columnStunServerPort = new global::System.Data.DataColumn("StunServerPort", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStunServerPort);
                this.columnIntrusionNumbers = new global::System.Data.DataColumn("IntrusionNumbers", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIntrusionNumbers);
                this.columnBeginDayLightSavingTime = new global::System.Data.DataColumn("BeginDayLightSavingTime", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBeginDayLightSavingTime);
                this.columnEndDayLightSavingTime = new global::System.Data.DataColumn("EndDayLightSavingTime", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEndDayLightSavingTime);
                this.columnbWindowsLoginAllowed = new global::System.Data.DataColumn("bWindowsLoginAllowed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbWindowsLoginAllowed);
                this.columnRIEnabled = new global::System.Data.DataColumn("RIEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIEnabled);
                this.columnRIServername = new global::System.Data.DataColumn("RIServername", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIServername);
                this.columnRIUsername = new global::System.Data.DataColumn("RIUsername", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUsername);
                this.columnRIPassword = new global::System.Data.DataColumn("RIPassword", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIPassword);
                this.columnRIFolder = new global::System.Data.DataColumn("RIFolder", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIFolder);
                this.columnRIUseSSL = new global::System.Data.DataColumn("RIUseSSL", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUseSSL);
                this.columnRIUsePIN = new global::System.Data.DataColumn("RIUsePIN", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUsePIN);
                this.columnRIPIN = new global::System.Data.DataColumn("RIPIN", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIPIN);
                this.columnRIUseFromAddress = new global::System.Data.DataColumn("RIUseFromAddress", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUseFromAddress);
                this.columnEnableParallelCalls = new global::System.Data.DataColumn("EnableParallelCalls", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnableParallelCalls);
                this.columnMobileExtensionEnabled = new global::System.Data.DataColumn("MobileExtensionEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobileExtensionEnabled);
                this.columnNumberMobilePhone = new global::System.Data.DataColumn("NumberMobilePhone", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumberMobilePhone);
                this.columnIpPbxLoginAllowed = new global::System.Data.DataColumn("IpPbxLoginAllowed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIpPbxLoginAllowed);
                this.columnCodecG722 = new global::System.Data.DataColumn("CodecG722", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodecG722);
                this.columnUserMediaEncryptionType = new global::System.Data.DataColumn("UserMediaEncryptionType", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserMediaEncryptionType);
                this.columnServerMediaEncryptionType = new global::System.Data.DataColumn("ServerMediaEncryptionType", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerMediaEncryptionType);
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
                this.columnIsAway = new global::System.Data.DataColumn("IsAway", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsAway);
                this.columnAwayText = new global::System.Data.DataColumn("AwayText", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAwayText);
                this.columniLocalSiteID = new global::System.Data.DataColumn("iLocalSiteID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columniLocalSiteID);
                this.columnDoNotDisturb = new global::System.Data.DataColumn("DoNotDisturb", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDoNotDisturb);
                this.columnRecordingWizard = new global::System.Data.DataColumn("RecordingWizard", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordingWizard);
                this.columnLocationID = new global::System.Data.DataColumn("LocationID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocationID);
                this.columnPasswordExpired = new global::System.Data.DataColumn("PasswordExpired", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPasswordExpired);
                this.columnPasswordPolicyEnabled = new global::System.Data.DataColumn("PasswordPolicyEnabled", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPasswordPolicyEnabled);
                this.columnCertificateThumbprint = new global::System.Data.DataColumn("CertificateThumbprint", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCertificateThumbprint);
                this.columnCertificateAvailable = new global::System.Data.DataColumn("CertificateAvailable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCertificateAvailable);
                this.columnCallAccessProfileID = new global::System.Data.DataColumn("CallAccessProfileID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCallAccessProfileID);
                this.columnCallAccessProfileName = new global::System.Data.DataColumn("CallAccessProfileName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCallAccessProfileName);
                this.columnAdminProfileID = new global::System.Data.DataColumn("AdminProfileID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAdminProfileID);
                this.columnAdminProfileName = new global::System.Data.DataColumn("AdminProfileName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAdminProfileName);
                this.columnUserEmailAddress = new global::System.Data.DataColumn("UserEmailAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserEmailAddress);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnSIPLoginAllowed = new global::System.Data.DataColumn("SIPLoginAllowed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSIPLoginAllowed);
                this.columnIsPasswordPolicyDefault = new global::System.Data.DataColumn("IsPasswordPolicyDefault", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsPasswordPolicyDefault);
                this.columnLogin = new global::System.Data.DataColumn("Login", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogin);
                this.columnLocationName = new global::System.Data.DataColumn("LocationName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocationName);
                this.columnTenantDomain = new global::System.Data.DataColumn("TenantDomain", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTenantDomain);
                this.columnMessagingSystem = new global::System.Data.DataColumn("MessagingSystem", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMessagingSystem);
                this.columnExtendedCallJournal = new global::System.Data.DataColumn("ExtendedCallJournal", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtendedCallJournal);
                this.columnbFederatedLoginAllowed = new global::System.Data.DataColumn("bFederatedLoginAllowed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbFederatedLoginAllowed);
                this.columnVoiceMessageQuotaHandling = new global::System.Data.DataColumn("VoiceMessageQuotaHandling", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceMessageQuotaHandling);
                this.columnAppMode = new global::System.Data.DataColumn("AppMode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAppMode);
                this.columnVoiceTranscriptionEnabled = new global::System.Data.DataColumn("VoiceTranscriptionEnabled", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVoiceTranscriptionEnabled);
                this.columnServerDefaultVoiceTranscriptionEnabled = new global::System.Data.DataColumn("ServerDefaultVoiceTranscriptionEnabled", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerDefaultVoiceTranscriptionEnabled);
                this.columnEntraIdUniquePrincipalName = new global::System.Data.DataColumn("EntraIdUniquePrincipalName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEntraIdUniquePrincipalName);
                this.columnNumberRangeStartsForExtensions = new global::System.Data.DataColumn("NumberRangeStartsForExtensions", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumberRangeStartsForExtensions);
                this.columnNumberRangeEndsForExtensions = new global::System.Data.DataColumn("NumberRangeEndsForExtensions", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumberRangeEndsForExtensions);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnUserID}, true));
                this.columnUserID.AutoIncrement = true;
                this.columnUserID.AllowDBNull = false;
                this.columnUserID.ReadOnly = true;
                this.columnUserID.Unique = true;
                this.columnName.AllowDBNull = false;
                this.columnName.MaxLength = 80;
                this.columnDefaultFwdNumber.MaxLength = 30;
                this.columnEMailAddress.MaxLength = 128;
                this.columnShortName.MaxLength = 8;
                this.columnObleRoPin.MaxLength = 16;
                this.columnbLocked.AllowDBNull = false;
                this.columnbAutoLogin.AllowDBNull = false;
                this.columnAutoLoginPhone.MaxLength = 20;
                this.columnFwdOnBusyNumber.MaxLength = 30;
                this.columnFwdOnNoAnswerNumber.MaxLength = 30;
                this.columnVoiceMailFile.MaxLength = 512;
                this.columnH323Alias.MaxLength = 256;
                this.columnbH323LoginAllowed.AllowDBNull = false;
                this.columnNewVoicemail.AllowDBNull = false;
                this.columnCodecG711.AllowDBNull = false;
                this.columnCodecG729.AllowDBNull = false;
                this.columnCodecT38.AllowDBNull = false;
                this.columnbConferenceUser.AllowDBNull = false;
                this.columnSIPAuthMode.AllowDBNull = false;
                this.columnLoginDeviceType.AllowDBNull = false;
                this.columnLongDistCallPrefix.AllowDBNull = false;
                this.columnLongDistCallPrefix.MaxLength = 10;
                this.columnInternationalCallPrefix.AllowDBNull = false;
                this.columnInternationalCallPrefix.MaxLength = 10;
                this.columnCountryCode.AllowDBNull = false;
                this.columnCountryCode.MaxLength = 10;
                this.columnAreaCode.AllowDBNull = false;
                this.columnAreaCode.MaxLength = 10;
                this.columnTimeZoneDelta.AllowDBNull = false;
                this.columnDefaultPublicAccessPrefix.AllowDBNull = false;
                this.columnDefaultPublicAccessPrefix.MaxLength = 10;
                this.columnPublicAccessPrefixes.ReadOnly = true;
                this.columnPublicAccessPrefixes.MaxLength = 512;
                this.columnDefaultVoiceMailFile.MaxLength = 512;
                this.columnVoiceMailSenderAddress.MaxLength = 128;
                this.columnVoiceMailServer.MaxLength = 128;
                this.columnDefaultHoldMusicFile.MaxLength = 512;
                this.columnDefaultSkinFileName.MaxLength = 128;
                this.columnDefaultLoginDeviceType.AllowDBNull = false;
                this.columnDefaultSIPAuthMode.AllowDBNull = false;
                this.columnDefaultSIPRealm.MaxLength = 128;
                this.columnDefaultConversationRecordingPath.MaxLength = 256;
                this.columnStunServer.MaxLength = 128;
                this.columnIntrusionNumbers.ReadOnly = true;
                this.columnbWindowsLoginAllowed.AllowDBNull = false;
                this.columnMobileExtensionEnabled.AllowDBNull = false;
                this.columnNumberMobilePhone.MaxLength = 128;
                this.columnIpPbxLoginAllowed.AllowDBNull = false;
                this.columnCodecG722.AllowDBNull = false;
                this.columnUserMediaEncryptionType.AllowDBNull = false;
                this.columnServerMediaEncryptionType.AllowDBNull = false;
                this.columnCodecTransparent.AllowDBNull = false;
                this.columnNoSupportOfInitialInvitesWithG711AndT38.AllowDBNull = false;
                this.columnSupportsFaxmethod3.AllowDBNull = false;
                this.columnCodecG711_A_law.AllowDBNull = false;
                this.columnCodecPreferenceMode.AllowDBNull = false;
                this.columnAwayText.MaxLength = 512;
                this.columniLocalSiteID.ReadOnly = true;
                this.columnDoNotDisturb.ReadOnly = true;
                this.columnRecordingWizard.AllowDBNull = false;
                this.columnLocationID.AutoIncrement = true;
                this.columnLocationID.AutoIncrementSeed = -1L;
                this.columnLocationID.AutoIncrementStep = -1L;
                this.columnLocationID.AllowDBNull = false;
                this.columnLocationID.ReadOnly = true;
                this.columnPasswordExpired.AllowDBNull = false;
                this.columnPasswordPolicyEnabled.AllowDBNull = false;
                this.columnPasswordPolicyEnabled.DefaultValue = ((byte)(0));
                this.columnCertificateThumbprint.MaxLength = 256;
                this.columnCertificateAvailable.AllowDBNull = false;
                this.columnCertificateAvailable.ReadOnly = true;
                this.columnCallAccessProfileID.ReadOnly = true;
                this.columnCallAccessProfileName.ReadOnly = true;
                this.columnCallAccessProfileName.MaxLength = 30;
                this.columnAdminProfileID.ReadOnly = true;
                this.columnAdminProfileName.ReadOnly = true;
                this.columnAdminProfileName.MaxLength = 128;
                this.columnUserEmailAddress.ReadOnly = true;
                this.columnUserEmailAddress.MaxLength = 256;
                this.columnComment.ReadOnly = true;
                this.columnComment.MaxLength = 256;
                this.columnSIPLoginAllowed.AllowDBNull = false;
                this.columnLocationName.AllowDBNull = false;
                this.columnLocationName.MaxLength = 256;
                this.columnMessagingSystem.AllowDBNull = false;
                this.columnExtendedCallJournal.AllowDBNull = false;
                this.columnbFederatedLoginAllowed.AllowDBNull = false;
                this.columnVoiceMessageQuotaHandling.AllowDBNull = false;
                this.columnAppMode.ReadOnly = true;
                this.columnVoiceTranscriptionEnabled.ReadOnly = true;
                this.columnServerDefaultVoiceTranscriptionEnabled.AllowDBNull = false;
                this.columnEntraIdUniquePrincipalName.MaxLength = 50;
                this.columnNumberRangeStartsForExtensions.AllowDBNull = false;
                this.columnNumberRangeStartsForExtensions.MaxLength = 10;
                this.columnNumberRangeEndsForExtensions.AllowDBNull = false;
                this.columnNumberRangeEndsForExtensions.MaxLength = 10;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public PhoneClientViewRow NewPhoneClientViewRow()
            {
                return ((PhoneClientViewRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder)
            {
                return new PhoneClientViewRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Type GetRowType()
            {
                return typeof(PhoneClientViewRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if ((this.PhoneClientViewRowChanged != null))
                {
                    this.PhoneClientViewRowChanged(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if ((this.PhoneClientViewRowChanging != null))
                {
                    this.PhoneClientViewRowChanging(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if ((this.PhoneClientViewRowDeleted != null))
                {
                    this.PhoneClientViewRowDeleted(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if ((this.PhoneClientViewRowDeleting != null))
                {
                    this.PhoneClientViewRowDeleting(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
        }
    }
}

#pragma warning restore 1591
