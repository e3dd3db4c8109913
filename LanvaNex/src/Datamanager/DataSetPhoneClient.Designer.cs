namespace LanvaNex.Datamanager {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class DataSetPhoneClient : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class PhoneClientViewDataTable : global::System.Data.TypedTableBase<PhoneClientViewRow> {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
                this.columnName = base.Columns["Name"];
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
                this.columnShortName = base.Columns["ShortName"];
                this.columnObleRoPin = base.Columns["ObleRoPin"];
                this.columnbLocked = base.Columns["bLocked"];
                this.columnbAutoLogin = base.Columns["bAutoLogin"];
                this.columnAutoLoginPhone = base.Columns["AutoLoginPhone"];
                this.columnAutoLoginEndpoint = base.Columns["AutoLoginEndpoint"];
                this.columnbFwdOnBusy = base.Columns["bFwdOnBusy"];
                this.columnbFwdOnNoAnswer = base.Columns["bFwdOnNoAnswer"];
                this.columnFwdOnBusyNumber = base.Columns["FwdOnBusyNumber"];
                this.columnFwdOnNoAnswerNumber = base.Columns["FwdOnNoAnswerNumber"];
                this.columnFwdOnNoAnswerTimeout = base.Columns["FwdOnNoAnswerTimeout"];
                this.columnVoiceMailFile = base.Columns["VoiceMailFile"];
                this.columnH323Alias = base.Columns["H323Alias"];
                this.columnMaxVoiceMailRecLen = base.Columns["MaxVoiceMailRecLen"];
                this.columnbH323LoginAllowed = base.Columns["bH323LoginAllowed"];
                this.columnNewVoicemail = base.Columns["NewVoicemail"];
                this.columnLastFailedPINAuth = base.Columns["LastFailedPINAuth"];
                this.columnNumFailedPINAuth = base.Columns["NumFailedPINAuth"];
                this.columnCodecG711 = base.Columns["CodecG711"];
                this.columnCodecG729 = base.Columns["CodecG729"];
                this.columnCodecT38 = base.Columns["CodecT38"];
                this.columnbConferenceUser = base.Columns["bConferenceUser"];
                this.columnRecordingCodec = base.Columns["RecordingCodec"];
                this.columnSIPAuthMode = base.Columns["SIPAuthMode"];
                this.columnLoginDeviceType = base.Columns["LoginDeviceType"];
                this.columnLongDistCallPrefix = base.Columns["LongDistCallPrefix"];
                this.columnInternationalCallPrefix = base.Columns["InternationalCallPrefix"];
                this.columnCountryCode = base.Columns["CountryCode"];
                this.columnAreaCode = base.Columns["AreaCode"];
                this.columnTimeZoneDelta = base.Columns["TimeZoneDelta"];
                this.columnDayLightSavingTimeDelta = base.Columns["DayLightSavingTimeDelta"];
                this.columnDefaultPublicAccessPrefix = base.Columns["DefaultPublicAccessPrefix"];
                this.columnPublicAccessPrefixes = base.Columns["PublicAccessPrefixes"];
                this.columnDefaultVoiceMailFile = base.Columns["DefaultVoiceMailFile"];
                this.columnDefaultVoiceMailRecCodec = base.Columns["DefaultVoiceMailRecCodec"];
                this.columnVoiceMailSenderAddress = base.Columns["VoiceMailSenderAddress"];
                this.columnVoiceMailServer = base.Columns["VoiceMailServer"];
                this.columnDefaultHoldMusicFile = base.Columns["DefaultHoldMusicFile"];
                this.columnDefaultSkinFileName = base.Columns["DefaultSkinFileName"];
                this.columnDefaultHoldmusicVolume = base.Columns["DefaultHoldmusicVolume"];
                this.columnDefaultLoginDeviceType = base.Columns["DefaultLoginDeviceType"];
                this.columnDefaultSIPAuthMode = base.Columns["DefaultSIPAuthMode"];
                this.columnDefaultSIPRealm = base.Columns["DefaultSIPRealm"];
                this.columnDefaultConversationRecordingPath = base.Columns["DefaultConversationRecordingPath"];
                this.columnStunServer = base.Columns["StunServer"];
                this.columnStunServerPort = base.Columns["StunServerPort"];
                this.columnIntrusionNumbers = base.Columns["IntrusionNumbers"];
                this.columnBeginDayLightSavingTime = base.Columns["BeginDayLightSavingTime"];
                this.columnEndDayLightSavingTime = base.Columns["EndDayLightSavingTime"];
                this.columnbWindowsLoginAllowed = base.Columns["bWindowsLoginAllowed"];
                this.columnRIEnabled = base.Columns["RIEnabled"];
                this.columnRIServername = base.Columns["RIServername"];
                this.columnRIUsername = base.Columns["RIUsername"];
                this.columnRIPassword = base.Columns["RIPassword"];
                this.columnRIFolder = base.Columns["RIFolder"];
                this.columnRIUseSSL = base.Columns["RIUseSSL"];
                this.columnRIUsePIN = base.Columns["RIUsePIN"];
                this.columnRIPIN = base.Columns["RIPIN"];
                this.columnRIUseFromAddress = base.Columns["RIUseFromAddress"];
                this.columnEnableParallelCalls = base.Columns["EnableParallelCalls"];
                this.columnMobileExtensionEnabled = base.Columns["MobileExtensionEnabled"];
                this.columnNumberMobilePhone = base.Columns["NumberMobilePhone"];
                this.columnIpPbxLoginAllowed = base.Columns["IpPbxLoginAllowed"];
                this.columnCodecG722 = base.Columns["CodecG722"];
                this.columnUserMediaEncryptionType = base.Columns["UserMediaEncryptionType"];
                this.columnServerMediaEncryptionType = base.Columns["ServerMediaEncryptionType"];
                this.columnCodecTransparent = base.Columns["CodecTransparent"];
                this.columnNoSupportOfInitialInvitesWithG711AndT38 = base.Columns["NoSupportOfInitialInvitesWithG711AndT38"];
                this.columnSupportsFaxmethod3 = base.Columns["SupportsFaxmethod3"];
                this.columnCodecG711_A_law = base.Columns["CodecG711_A_law"];
                this.columnCodecPreferenceMode = base.Columns["CodecPreferenceMode"];
                this.columnIsAway = base.Columns["IsAway"];
                this.columnAwayText = base.Columns["AwayText"];
                this.columniLocalSiteID = base.Columns["iLocalSiteID"];
                this.columnDoNotDisturb = base.Columns["DoNotDisturb"];
                this.columnRecordingWizard = base.Columns["RecordingWizard"];
                this.columnLocationID = base.Columns["LocationID"];
                this.columnPasswordExpired = base.Columns["PasswordExpired"];
                this.columnPasswordPolicyEnabled = base.Columns["PasswordPolicyEnabled"];
                this.columnCertificateThumbprint = base.Columns["CertificateThumbprint"];
                this.columnCertificateAvailable = base.Columns["CertificateAvailable"];
                this.columnCallAccessProfileID = base.Columns["CallAccessProfileID"];
                this.columnCallAccessProfileName = base.Columns["CallAccessProfileName"];
                this.columnAdminProfileID = base.Columns["AdminProfileID"];
                this.columnAdminProfileName = base.Columns["AdminProfileName"];
                this.columnUserEmailAddress = base.Columns["UserEmailAddress"];
                this.columnComment = base.Columns["Comment"];
                this.columnSIPLoginAllowed = base.Columns["SIPLoginAllowed"];
                this.columnIsPasswordPolicyDefault = base.Columns["IsPasswordPolicyDefault"];
                this.columnLogin = base.Columns["Login"];
                this.columnLocationName = base.Columns["LocationName"];
                this.columnTenantDomain = base.Columns["TenantDomain"];
                this.columnMessagingSystem = base.Columns["MessagingSystem"];
                this.columnExtendedCallJournal = base.Columns["ExtendedCallJournal"];
                this.columnbFederatedLoginAllowed = base.Columns["bFederatedLoginAllowed"];
                this.columnVoiceMessageQuotaHandling = base.Columns["VoiceMessageQuotaHandling"];
                this.columnAppMode = base.Columns["AppMode"];
                this.columnVoiceTranscriptionEnabled = base.Columns["VoiceTranscriptionEnabled"];
                this.columnServerDefaultVoiceTranscriptionEnabled = base.Columns["ServerDefaultVoiceTranscriptionEnabled"];
                this.columnEntraIdUniquePrincipalName = base.Columns["EntraIdUniquePrincipalName"];
                this.columnNumberRangeStartsForExtensions = base.Columns["NumberRangeStartsForExtensions"];
                this.columnNumberRangeEndsForExtensions = base.Columns["NumberRangeEndsForExtensions"];
            }
        }
    }
}
