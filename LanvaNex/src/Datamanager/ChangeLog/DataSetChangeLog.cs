/*
 * Builds the schema of a typed table of phone-client rows inside DataSetChangeLog and turns the
 * base DataTable row events into strongly typed ones. InitClass creates 105 columns in a fixed
 * order and then sets null, length, auto-increment and read-only rules on them, so those rules are
 * in place for any row added afterwards. New rows come from NewPhoneClientViewRow, which goes
 * through NewRow and the NewRowFromBuilder override, so every row in the table is a
 * PhoneClientViewRow, and GetRowType gives arrays built by the base class that same element type.
 * Each of the four On… overrides lets the base class raise its untyped event first and then passes
 * the same row and action to the matching typed event when it has subscribers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace LanvaNex.Datamanager.ChangeLog
{
    public partial class DataSetChangeLog
    {
        public partial class PhoneClientViewDataTable : global::System.Data.TypedTableBase<PhoneClientViewRow>
        {
            /// <summary>
            /// Fills Columns in two passes: each column field is created and added at once, so a
            /// column's ordinal is its position in this sequence, and only after all 105 are in the
            /// collection are the constraints set on them. Moving an Add call shifts the ordinal of
            /// every column after it, which changes the result of any code that reads columns by
            /// index rather than by name or field. The DebuggerNonUserCode attribute makes the
            /// debugger step over this method.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass()
            {
                // UserID is added first, so it has ordinal 0 and Name has ordinal 1. The null
                // expression means the column stores values rather than computing them, and
                // MappingType.Element means WriteXml writes it as a child element of the row.
                this.columnUserID = new global::System.Data.DataColumn("UserID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserID);
                // Name becomes required and limited to 80 characters in the rule pass below.
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                // bDefaultFwd and the flag columns that follow it are typed short, not bool, so
                // code reading them gets a short and must compare with numbers; bLocked,
                // bAutoLogin and bH323LoginAllowed further down are bool columns instead.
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
                // DefaultFwdNumber is later capped at 30 characters, the same cap that
                // FwdOnBusyNumber and FwdOnNoAnswerNumber get.
                this.columnDefaultFwdNumber = new global::System.Data.DataColumn("DefaultFwdNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultFwdNumber);
                // MaxRedialListLen and MaxPhoneCallListLen get no null rule, so a row may hold
                // DBNull in them and typed reads must check for it first.
                this.columnMaxRedialListLen = new global::System.Data.DataColumn("MaxRedialListLen", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxRedialListLen);
                this.columnMaxPhoneCallListLen = new global::System.Data.DataColumn("MaxPhoneCallListLen", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxPhoneCallListLen);
                this.columnEMailAddress = new global::System.Data.DataColumn("EMailAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEMailAddress);
                this.columnShortName = new global::System.Data.DataColumn("ShortName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShortName);
                // ObleRoPin is a string column, later capped at 16 characters and left nullable.
                this.columnObleRoPin = new global::System.Data.DataColumn("ObleRoPin", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnObleRoPin);
                // bLocked is one of the bool columns and is made required below.
                this.columnbLocked = new global::System.Data.DataColumn("bLocked", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbLocked);
                this.columnbAutoLogin = new global::System.Data.DataColumn("bAutoLogin", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbAutoLogin);
                this.columnAutoLoginPhone = new global::System.Data.DataColumn("AutoLoginPhone", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoLoginPhone);
                // AutoLoginEndpoint is typed byte, so it holds only values from 0 to 255.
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
                // FwdOnNoAnswerTimeout is an int with no null rule, unlike NewVoicemail, which is
                // required.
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
                // LastFailedPINAuth is a nullable DateTime column; with no DateTimeMode set it
                // keeps the default UnspecifiedLocal.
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
                // RecordingCodec is a nullable byte, while SIPAuthMode and LoginDeviceType right
                // after it are byte columns made required below.
                this.columnRecordingCodec = new global::System.Data.DataColumn("RecordingCodec", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordingCodec);
                this.columnSIPAuthMode = new global::System.Data.DataColumn("SIPAuthMode", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSIPAuthMode);
                this.columnLoginDeviceType = new global::System.Data.DataColumn("LoginDeviceType", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLoginDeviceType);
                // IntrusionNumbers is later made read-only with a 4000-character cap, the longest
                // string limit in this table.
                this.columnIntrusionNumbers = new global::System.Data.DataColumn("IntrusionNumbers", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIntrusionNumbers);
                // LocationName, at ordinal 38, starts a run of columns named for location
                // settings; LocationName, the two call prefixes, CountryCode and AreaCode are all
                // made required below.
                this.columnLocationName = new global::System.Data.DataColumn("LocationName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocationName);
                this.columnLongDistCallPrefix = new global::System.Data.DataColumn("LongDistCallPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLongDistCallPrefix);
                this.columnInternationalCallPrefix = new global::System.Data.DataColumn("InternationalCallPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInternationalCallPrefix);
                this.columnCountryCode = new global::System.Data.DataColumn("CountryCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCountryCode);
                this.columnAreaCode = new global::System.Data.DataColumn("AreaCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAreaCode);
                // TimeZoneDelta is a required int, while DayLightSavingTimeDelta after it carries
                // no null rule.
                this.columnTimeZoneDelta = new global::System.Data.DataColumn("TimeZoneDelta", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeZoneDelta);
                this.columnDayLightSavingTimeDelta = new global::System.Data.DataColumn("DayLightSavingTimeDelta", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDayLightSavingTimeDelta);
                this.columnDefaultPublicAccessPrefix = new global::System.Data.DataColumn("DefaultPublicAccessPrefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultPublicAccessPrefix);
                // PublicAccessPrefixes is later made read-only and capped at 512 characters.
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
                // StunServerPort is typed short, so it can hold only values from -32768 to 32767.
                this.columnStunServerPort = new global::System.Data.DataColumn("StunServerPort", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStunServerPort);
                // TenantDomain, at ordinal 60, is later made required and capped at 120
                // characters.
                this.columnTenantDomain = new global::System.Data.DataColumn("TenantDomain", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTenantDomain);
                // BeginDayLightSavingTime and EndDayLightSavingTime are DateTime columns with no
                // null rule.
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
                // RIPassword is typed byte[], and MaxLength applies only to string columns, so no
                // length rule is placed on it.
                this.columnRIPassword = new global::System.Data.DataColumn("RIPassword", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIPassword);
                this.columnRIFolder = new global::System.Data.DataColumn("RIFolder", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIFolder);
                this.columnRIUseSSL = new global::System.Data.DataColumn("RIUseSSL", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUseSSL);
                this.columnRIUsePIN = new global::System.Data.DataColumn("RIUsePIN", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRIUsePIN);
                // RIPIN is typed byte[] like RIPassword and gets no rules in the pass below.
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
                // UserMediaEncryptionType and ServerMediaEncryptionType are short columns, both
                // made required below.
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
                // IsAway, AwayText, iLocalSiteID and DoNotDisturb are all made read-only below but
                // not required, so they may stay DBNull.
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
                // LocationID is the second auto-increment column, counted apart from UserID.
                this.columnLocationID = new global::System.Data.DataColumn("LocationID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocationID);
                this.columnPasswordExpired = new global::System.Data.DataColumn("PasswordExpired", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPasswordExpired);
                this.columnCertificateThumbprint = new global::System.Data.DataColumn("CertificateThumbprint", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCertificateThumbprint);
                this.columnCertificateAvailable = new global::System.Data.DataColumn("CertificateAvailable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCertificateAvailable);
                this.columnPasswordPolicyEnabled = new global::System.Data.DataColumn("PasswordPolicyEnabled", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPasswordPolicyEnabled);
                this.columnIsPasswordPolicyDefault = new global::System.Data.DataColumn("IsPasswordPolicyDefault", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsPasswordPolicyDefault);
                // CallAccessProfileID is the third auto-increment column; CallAccessProfileName
                // after it is required with a 30-character cap.
                this.columnCallAccessProfileID = new global::System.Data.DataColumn("CallAccessProfileID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCallAccessProfileID);
                this.columnCallAccessProfileName = new global::System.Data.DataColumn("CallAccessProfileName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCallAccessProfileName);
                // AdminProfileID is an int that becomes required without being auto-increment, so
                // code must set it on every new row.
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
                this.columnLogin = new global::System.Data.DataColumn("Login", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogin);
                // MessagingSystem is the last column added, so it takes ordinal 104 of the 105.
                this.columnMessagingSystem = new global::System.Data.DataColumn("MessagingSystem", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMessagingSystem);
                // With AutoIncrement on and the default seed 0 and step 1, rows added to a fresh
                // table get UserID 0, 1, 2 and so on unless a value is set; that is why the column
                // can be non-null while callers never fill it. ReadOnly lets the value be set
                // while a row is detached but rejects changes once the row is in the table.
                this.columnUserID.AutoIncrement = true;
                this.columnUserID.AllowDBNull = false;
                this.columnUserID.ReadOnly = true;
                // A value longer than 80 characters set on Name is rejected with an
                // ArgumentException, and a new row left with DBNull here cannot be added.
                this.columnName.AllowDBNull = false;
                this.columnName.MaxLength = 80;
                this.columnDefaultFwdNumber.MaxLength = 30;
                this.columnEMailAddress.MaxLength = 128;
                // ShortName takes at most 8 characters, so a 9-character value such as "ABCDEFGHI"
                // is rejected.
                this.columnShortName.MaxLength = 8;
                this.columnObleRoPin.MaxLength = 16;
                // NewRow leaves DBNull in every column without a default value, and none is set
                // here, so a row added with bLocked, bAutoLogin or any other required,
                // non-auto-increment column unset fails with a NoNullAllowedException.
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
                // IntrusionNumbers can be filled on a detached row, but once the row is in the
                // table, writing to it throws ReadOnlyException.
                this.columnIntrusionNumbers.ReadOnly = true;
                this.columnIntrusionNumbers.MaxLength = 4000;
                // The location strings from LocationName to DefaultPublicAccessPrefix are
                // required, and all but LocationName are capped at 10 characters.
                this.columnLocationName.AllowDBNull = false;
                this.columnLocationName.MaxLength = 120;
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
                // PublicAccessPrefixes is read-only like IntrusionNumbers, so it can only be set
                // before the row joins the table.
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
                // TenantDomain must be set on every new row and may not exceed 120 characters.
                this.columnTenantDomain.AllowDBNull = false;
                this.columnTenantDomain.MaxLength = 120;
                this.columnbWindowsLoginAllowed.AllowDBNull = false;
                this.columnRIServername.MaxLength = 256;
                this.columnRIUsername.MaxLength = 256;
                this.columnRIFolder.MaxLength = 128;
                this.columnMobileExtensionEnabled.AllowDBNull = false;
                this.columnNumberMobilePhone.MaxLength = 128;
                this.columnIpPbxLoginAllowed.AllowDBNull = false;
                this.columnCodecG722.AllowDBNull = false;
                // Both encryption-type columns are required shorts, so new rows must set them
                // before being added.
                this.columnUserMediaEncryptionType.AllowDBNull = false;
                this.columnServerMediaEncryptionType.AllowDBNull = false;
                this.columnCodecTransparent.AllowDBNull = false;
                this.columnNoSupportOfInitialInvitesWithG711AndT38.AllowDBNull = false;
                this.columnSupportsFaxmethod3.AllowDBNull = false;
                this.columnCodecG711_A_law.AllowDBNull = false;
                this.columnCodecPreferenceMode.AllowDBNull = false;
                // These read-only columns carry no null rule, so a row may be added with them
                // unset, but once it is in the table they can no longer be written.
                this.columnIsAway.ReadOnly = true;
                this.columnAwayText.ReadOnly = true;
                this.columnAwayText.MaxLength = 512;
                this.columniLocalSiteID.ReadOnly = true;
                this.columnDoNotDisturb.ReadOnly = true;
                this.columnRecordingWizard.AllowDBNull = false;
                // LocationID counts on its own with the same default seed and step, so the first
                // row added to a fresh table gets 0 in UserID, LocationID and CallAccessProfileID
                // alike.
                this.columnLocationID.AutoIncrement = true;
                this.columnLocationID.AllowDBNull = false;
                this.columnLocationID.ReadOnly = true;
                this.columnPasswordExpired.AllowDBNull = false;
                this.columnCertificateThumbprint.MaxLength = 256;
                this.columnCertificateAvailable.ReadOnly = true;
                this.columnPasswordPolicyEnabled.ReadOnly = true;
                this.columnIsPasswordPolicyDefault.ReadOnly = true;
                // CallAccessProfileID follows the same auto-increment, required and read-only
                // pattern as UserID and LocationID.
                this.columnCallAccessProfileID.AutoIncrement = true;
                this.columnCallAccessProfileID.AllowDBNull = false;
                this.columnCallAccessProfileID.ReadOnly = true;
                this.columnCallAccessProfileName.AllowDBNull = false;
                this.columnCallAccessProfileName.MaxLength = 30;
                // AdminProfileID must be supplied because, unlike the three ID columns above, it
                // has no auto-increment.
                this.columnAdminProfileID.AllowDBNull = false;
                this.columnAdminProfileName.MaxLength = 128;
                // UserEmailAddress is read-only with a 256-character cap, separate from
                // EMailAddress, which stays writable with a 128-character cap.
                this.columnUserEmailAddress.ReadOnly = true;
                this.columnUserEmailAddress.MaxLength = 256;
                this.columnComment.MaxLength = 256;
                this.columnSIPLoginAllowed.AllowDBNull = false;
                this.columnLogin.MaxLength = 80;
                // MessagingSystem is the last column to get a rule; it is required.
                this.columnMessagingSystem.AllowDBNull = false;
            }
            
            /// <summary>
            /// Returns a detached row that has this table's columns but is not in Rows until it is
            /// passed to Rows.Add, where the null rules set in InitClass are checked.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public PhoneClientViewRow NewPhoneClientViewRow()
            {
                // The cast succeeds because NewRow builds its row through the NewRowFromBuilder
                // override below.
                return ((PhoneClientViewRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base DataTable calls this whenever it needs a new row object, which is what
            /// makes every row in this table a PhoneClientViewRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder)
            {
                return new PhoneClientViewRow(builder);
            }
            
            /// <summary>
            /// The base class uses this type when it builds arrays of rows, such as the results of
            /// Select, so those arrays hold PhoneClientViewRow elements.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Type GetRowType()
            {
                return typeof(PhoneClientViewRow);
            }
            
            /// <summary>
            /// Runs after a row change has been applied; the base call raises the untyped
            /// RowChanged event first, so its handlers run before the typed ones.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                // With no subscriber the typed event is skipped and no event object is created.
                if ((this.PhoneClientViewRowChanged != null))
                {
                    // The cast holds because every row comes from NewRowFromBuilder, and e.Action
                    // is passed on unchanged, for example DataRowAction.Add when a row is added
                    // through Rows.Add.
                    this.PhoneClientViewRowChanged(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs before a change is applied, with the same order: untyped RowChanging handlers
            /// first, then the typed event.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                // Typed handlers run only when at least one is attached.
                if ((this.PhoneClientViewRowChanging != null))
                {
                    // The handler gets the row before the change, together with the pending
                    // action.
                    this.PhoneClientViewRowChanging(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs after a row has been marked deleted, so reading the current values of e.Row in
            /// a handler throws DeletedRowInaccessibleException; only the original version can be
            /// read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                // The typed event is raised only if something subscribed.
                if ((this.PhoneClientViewRowDeleted != null))
                {
                    // The row passed here is already in the Deleted state.
                    this.PhoneClientViewRowDeleted(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs before the delete is applied, so handlers can still read the row's current
            /// values.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                // As in the other overrides, the base event has already fired when this check
                // runs.
                if ((this.PhoneClientViewRowDeleting != null))
                {
                    // The row and action are passed unchanged, with the row not yet marked
                    // deleted.
                    this.PhoneClientViewRowDeleting(this, new PhoneClientViewRowChangeEvent(((PhoneClientViewRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Takes the row out of this table entirely; Rows.Remove acts like Delete followed by
            /// AcceptChanges, so the delete events above fire, but no Deleted row stays behind to
            /// record the removal.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void RemovePhoneClientViewRow(PhoneClientViewRow row)
            {
                // Once removed, the row is detached, and its values are no longer tracked as a
                // pending change in this table.
                this.Rows.Remove(row);
            }
        }
    }
}
