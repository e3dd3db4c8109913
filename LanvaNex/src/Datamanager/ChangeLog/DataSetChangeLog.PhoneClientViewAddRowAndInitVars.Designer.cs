namespace LanvaNex.Datamanager.ChangeLog {
    

    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("DataSetChangeLog")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class DataSetChangeLog : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class PhoneClientViewDataTable : global::System.Data.TypedTableBase<PhoneClientViewRow> {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn CommentColumn {
                get {
                    return this.columnComment;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn SIPLoginAllowedColumn {
                get {
                    return this.columnSIPLoginAllowed;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn LoginColumn {
                get {
                    return this.columnLogin;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn MessagingSystemColumn {
                get {
                    return this.columnMessagingSystem;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public PhoneClientViewRow this[int index] {
                get {
                    return ((PhoneClientViewRow)(this.Rows[index]));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowChanging;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowChanged;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowDeleting;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event PhoneClientViewRowChangeEventHandler PhoneClientViewRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void AddPhoneClientViewRow(PhoneClientViewRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public PhoneClientViewRow AddPhoneClientViewRow(string Name, short bDefaultFwd, short bSuppressOwnNumber, short bSecondaryCallEnabled, short bForwardSecondaryCall, short bEnablePhoneCallList, short bRedialImmediately, string DefaultFwdNumber, int MaxRedialListLen, int MaxPhoneCallListLen, string EMailAddress, string ShortName, string ObleRoPin, bool bLocked, bool bAutoLogin, string AutoLoginPhone, byte AutoLoginEndpoint, short bFwdOnBusy, short bFwdOnNoAnswer, string FwdOnBusyNumber, string FwdOnNoAnswerNumber, int FwdOnNoAnswerTimeout, string VoiceMailFile, string H323Alias, int MaxVoiceMailRecLen, bool bH323LoginAllowed, int NewVoicemail, System.DateTime LastFailedPINAuth, int NumFailedPINAuth, bool CodecG711, bool CodecG729, bool CodecT38, bool bConferenceUser, byte RecordingCodec, byte SIPAuthMode, byte LoginDeviceType, string IntrusionNumbers, string LocationName, string LongDistCallPrefix, string InternationalCallPrefix, string CountryCode, string AreaCode, int TimeZoneDelta, int DayLightSavingTimeDelta, string DefaultPublicAccessPrefix, string PublicAccessPrefixes, string DefaultVoiceMailFile, byte DefaultVoiceMailRecCodec, string VoiceMailSenderAddress, string VoiceMailServer, string DefaultHoldMusicFile, string DefaultSkinFileName, short DefaultHoldmusicVolume, byte DefaultLoginDeviceType, byte DefaultSIPAuthMode, string DefaultSIPRealm, string DefaultConversationRecordingPath, string StunServer, short StunServerPort, string TenantDomain, System.DateTime BeginDayLightSavingTime, System.DateTime EndDayLightSavingTime, bool bWindowsLoginAllowed, bool RIEnabled, string RIServername, string RIUsername, byte[] RIPassword, string RIFolder, bool RIUseSSL, bool RIUsePIN, byte[] RIPIN, bool RIUseFromAddress, bool EnableParallelCalls, bool MobileExtensionEnabled, string NumberMobilePhone, bool IpPbxLoginAllowed, bool CodecG722, short UserMediaEncryptionType, short ServerMediaEncryptionType, bool CodecTransparent, bool NoSupportOfInitialInvitesWithG711AndT38, bool SupportsFaxmethod3, bool CodecG711_A_law, short CodecPreferenceMode, bool IsAway, string AwayText, int iLocalSiteID, bool DoNotDisturb, bool RecordingWizard, bool PasswordExpired, string CertificateThumbprint, bool CertificateAvailable, byte PasswordPolicyEnabled, bool IsPasswordPolicyDefault, string CallAccessProfileName, int AdminProfileID, string AdminProfileName, string UserEmailAddress, string Comment, bool SIPLoginAllowed, string Login, int MessagingSystem) {
                PhoneClientViewRow rowPhoneClientViewRow = ((PhoneClientViewRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        Name,
                        bDefaultFwd,
                        bSuppressOwnNumber,
                        bSecondaryCallEnabled,
                        bForwardSecondaryCall,
                        bEnablePhoneCallList,
                        bRedialImmediately,
                        DefaultFwdNumber,
                        MaxRedialListLen,
                        MaxPhoneCallListLen,
                        EMailAddress,
                        ShortName,
                        ObleRoPin,
                        bLocked,
                        bAutoLogin,
                        AutoLoginPhone,
                        AutoLoginEndpoint,
                        bFwdOnBusy,
                        bFwdOnNoAnswer,
                        FwdOnBusyNumber,
                        FwdOnNoAnswerNumber,
                        FwdOnNoAnswerTimeout,
                        VoiceMailFile,
                        H323Alias,
                        MaxVoiceMailRecLen,
                        bH323LoginAllowed,
                        NewVoicemail,
                        LastFailedPINAuth,
                        NumFailedPINAuth,
                        CodecG711,
                        CodecG729,
                        CodecT38,
                        bConferenceUser,
                        RecordingCodec,
                        SIPAuthMode,
                        LoginDeviceType,
                        IntrusionNumbers,
                        LocationName,
                        LongDistCallPrefix,
                        InternationalCallPrefix,
                        CountryCode,
                        AreaCode,
                        TimeZoneDelta,
                        DayLightSavingTimeDelta,
                        DefaultPublicAccessPrefix,
                        PublicAccessPrefixes,
                        DefaultVoiceMailFile,
                        DefaultVoiceMailRecCodec,
                        VoiceMailSenderAddress,
                        VoiceMailServer,
                        DefaultHoldMusicFile,
                        DefaultSkinFileName,
                        DefaultHoldmusicVolume,
                        DefaultLoginDeviceType,
                        DefaultSIPAuthMode,
                        DefaultSIPRealm,
                        DefaultConversationRecordingPath,
                        StunServer,
                        StunServerPort,
                        TenantDomain,
                        BeginDayLightSavingTime,
                        EndDayLightSavingTime,
                        bWindowsLoginAllowed,
                        RIEnabled,
                        RIServername,
                        RIUsername,
                        RIPassword,
                        RIFolder,
                        RIUseSSL,
                        RIUsePIN,
                        RIPIN,
                        RIUseFromAddress,
                        EnableParallelCalls,
                        MobileExtensionEnabled,
                        NumberMobilePhone,
                        IpPbxLoginAllowed,
                        CodecG722,
                        UserMediaEncryptionType,
                        ServerMediaEncryptionType,
                        CodecTransparent,
                        NoSupportOfInitialInvitesWithG711AndT38,
                        SupportsFaxmethod3,
                        CodecG711_A_law,
                        CodecPreferenceMode,
                        IsAway,
                        AwayText,
                        iLocalSiteID,
                        DoNotDisturb,
                        RecordingWizard,
                        null,
                        PasswordExpired,
                        CertificateThumbprint,
                        CertificateAvailable,
                        PasswordPolicyEnabled,
                        IsPasswordPolicyDefault,
                        null,
                        CallAccessProfileName,
                        AdminProfileID,
                        AdminProfileName,
                        UserEmailAddress,
                        Comment,
                        SIPLoginAllowed,
                        Login,
                        MessagingSystem};
                rowPhoneClientViewRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowPhoneClientViewRow);
                return rowPhoneClientViewRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                PhoneClientViewDataTable cln = ((PhoneClientViewDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new PhoneClientViewDataTable();
            }
            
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
                this.columnIntrusionNumbers = base.Columns["IntrusionNumbers"];
                this.columnLocationName = base.Columns["LocationName"];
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
                this.columnTenantDomain = base.Columns["TenantDomain"];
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

                this.columnCertificateThumbprint = base.Columns["CertificateThumbprint"];

                this.columnCertificateAvailable = base.Columns["CertificateAvailable"];

                this.columnPasswordPolicyEnabled = base.Columns["PasswordPolicyEnabled"];

                this.columnIsPasswordPolicyDefault = base.Columns["IsPasswordPolicyDefault"];

                this.columnCallAccessProfileID = base.Columns["CallAccessProfileID"];

                this.columnCallAccessProfileName = base.Columns["CallAccessProfileName"];

                this.columnAdminProfileID = base.Columns["AdminProfileID"];

                this.columnAdminProfileName = base.Columns["AdminProfileName"];

                this.columnUserEmailAddress = base.Columns["UserEmailAddress"];

                this.columnComment = base.Columns["Comment"];

                this.columnSIPLoginAllowed = base.Columns["SIPLoginAllowed"];

                this.columnLogin = base.Columns["Login"];

                this.columnMessagingSystem = base.Columns["MessagingSystem"];
            }
        }
    }
}

#pragma warning restore 1591
