/*
 * Maps string keys to enum Type objects so callers can find the enum behind a data column, or the
 * enums grouped under a name. The constructor fills one inherited hashtable with two shapes of
 * entry: "Table.Column" keys holding a single Type, and keys ending in "Enums" holding a Type[]
 * built by one of the private helper methods. getColumnType rebuilds the first shape from a
 * DataColumn's table and column names. getEnumTypes rebuilds the second by appending "Enums" to
 * the name it is given. Lookups are exact, case-sensitive string matches; a missing key yields
 * null from the first query and an empty array from the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// The inherited protected Dictionary is the only store for both entry shapes. Its values are
    /// typed as object, so each public query casts on the way out, and a key's value shape must
    /// match the query that reads it.
    /// </summary>
    public class EnumMapper : System.Collections.DictionaryBase
    {

        /// <summary>
        /// Every key goes in through Dictionary.Add, which throws ArgumentException when the key
        /// already exists, so a repeated key anywhere in this list makes construction itself fail.
        /// Several enum types appear under more than one key, such as RecordingCodec under Users,
        /// Groups, GlobalConfig and both ServerProperties tables; this is allowed because only keys
        /// must be unique.
        /// </summary>
        public EnumMapper()
        {
            // Each key is the DataTable name and the column name joined by a dot, exactly as
            // getColumnType forms them. A table or column renamed in the data layer stops matching
            // here, and the column lookup then returns null.
            Dictionary.Add("Users.FaxType", typeof(FaxType));
            Dictionary.Add("Users.CallPermission", typeof(CallPermission));
            Dictionary.Add("Users.RecordingCodec", typeof(RecordingCodec));
            Dictionary.Add("Users.SIPAuthMode", typeof(SIPAuthMode));	
            Dictionary.Add("Users.PasswordPolicyEnabled", typeof(PasswordPolicyEnabled));
            Dictionary.Add("Users.LoginDeviceType", typeof(LoginDeviceType));
            Dictionary.Add("Users.MediaEncryptionType", typeof(UserMediaEncryptionType));
            Dictionary.Add("Users.CodecPreferenceMode", typeof(CodecUserPreferenceModeType));
            Dictionary.Add("Users.UserEmailAddressType", typeof(UserEmailAddressType));
            Dictionary.Add("Users.MessagingSystem", typeof(MessagingSystem));
            Dictionary.Add("Users.VoiceMessageQuotaHandling", typeof(VoiceMessageQuotaHandling));
            Dictionary.Add("Users.AppMode", typeof(AppMode));
            Dictionary.Add("Users.VoiceTranscriptionEnabled", typeof(VoiceTranscriptionEnabled));
            // The Port table reuses the user-level media encryption enum, while
            // GlobalConfig.MediaEncryptionType maps to ServerMediaEncryptionType, so the enum is
            // chosen per table and not per column name.
            Dictionary.Add("Port.MediaEncryptionType", typeof(UserMediaEncryptionType));
            Dictionary.Add("Port.ConnectionType", typeof(STrunkConnectionType));
            Dictionary.Add("Port.PortBundleType", typeof(PortBundleType));
            Dictionary.Add("Port.NonMatchingNumberBehavior", typeof(SCallingPartyNumberSignalingTemplate));
            Dictionary.Add("Port.SiteConnectionType", typeof(SiteConnectionType));
            Dictionary.Add("Port.TransportDataType", typeof(TransportDataType));
            // The TrunkAdminView1 entries repeat Port's mappings for the same column names, giving
            // columns of that table the same enums as the matching Port columns.
            Dictionary.Add("TrunkAdminView1.SiteConnectionType", typeof(SiteConnectionType));
            Dictionary.Add("TrunkAdminView1.SyncDataType", typeof(SyncDataType));
            Dictionary.Add("TrunkAdminView1.TransportDataType", typeof(TransportDataType));
            Dictionary.Add("Port.SyncDataType", typeof(SyncDataType));
            // This maps to CodecPreferenceModeType, whereas Users.CodecPreferenceMode maps to
            // CodecUserPreferenceModeType; the two columns share a name but not an enum.
            Dictionary.Add("Port.CodecPreferenceMode", typeof(CodecPreferenceModeType));
            Dictionary.Add("LinkPort.LinkType", typeof(SLinkType));
            Dictionary.Add("SignalRelations.Type", typeof(SignalType));
            Dictionary.Add("PortBundleLineOutNumRepl.PartyType", typeof(PartyType));
            Dictionary.Add("PortBundleLineOutNumRepl.ReplacementType", typeof(ReplacementType));
            Dictionary.Add("Groups.CallingType", typeof(GroupCallingType));
            Dictionary.Add("Groups.RecordingCodec", typeof(RecordingCodec));
            Dictionary.Add("NumberOwnerList.CallingType", typeof(GroupCallingType));
            Dictionary.Add("NumberOwnerList.MatchType", typeof(InternalMatchType));
            Dictionary.Add("MatchingRoutedNumbers.MatchType", typeof(RoutingMatchType));
            Dictionary.Add("Profiles.CallPermission", typeof(CallPermission));
            Dictionary.Add("TimeSlices.DayOfWeek", typeof(SDayOfWeek));
            Dictionary.Add("RoleMembers.Type", typeof(RoleMembershipType));
            Dictionary.Add("PortNumberRanges.NumberType", typeof(PortNumberRangeType));
            Dictionary.Add("UserPhoneCallList.State", typeof(SPCState));
            Dictionary.Add("UserPhoneCallList.CallbackState", typeof(SPCBState));
            Dictionary.Add("UserPhoneCallbackRequests.State", typeof(SPCBState));
            Dictionary.Add("GlobalConfig.RecCodec", typeof(RecordingCodec));
            Dictionary.Add("GlobalConfig.RecDirections", typeof(SRecDirection));
            Dictionary.Add("GlobalConfig.SIPAuthMode", typeof(SIPAuthMode));
            Dictionary.Add("GlobalConfig.LogCDRMode", typeof(SLogCDRMode));
            Dictionary.Add("GlobalConfig.LoginDeviceType", typeof(LoginDeviceType));
            Dictionary.Add("GlobalConfig.MediaEncryptionType", typeof(ServerMediaEncryptionType));
            Dictionary.Add("GlobalConfig.DefaultPasswordPolicyEnabled", typeof(DefaultPasswordPolicyEnabled));
            Dictionary.Add("GlobalConfig.MessagingSystem", typeof(MessagingSystem));
            Dictionary.Add("GlobalConfig.RecFileHandling", typeof(RecFileHandling));
            Dictionary.Add("GlobalConfig.ServerDefaultAppMode", typeof(DefaultAppMode));
            Dictionary.Add("GlobalConfig.ServerDefaultVoiceTranscriptionEnabled", typeof(DefaultVoiceTranscriptionEnabled));
            Dictionary.Add("PortBundle.PortBundleType", typeof(PortBundleType));
            Dictionary.Add("PortBundleParameters.ValueType", typeof(PortParameterType));
            Dictionary.Add("PortParameters.ValueType", typeof(PortParameterType));
            // "PortBundleLineOutNumRepls", with a trailing s, is a different key from
            // "PortBundleLineOutNumRepl" above. Both are kept, and each resolves to the same
            // PartyType and ReplacementType enums.
            Dictionary.Add("PortBundleLineOutNumRepls.PartyType", typeof(PartyType));
            Dictionary.Add("PortBundleLineOutNumRepls.ReplacementType", typeof(ReplacementType));
            Dictionary.Add("CurrentUserDevices.DeviceType", typeof(DeviceType));
            Dictionary.Add("CurrentPortDevices.DeviceType", typeof(DeviceType));
            Dictionary.Add("UserAdminView1.FaxType", typeof(FaxType));
            Dictionary.Add("UserAdminView1.LoginDeviceType", typeof(LoginDeviceType));
            Dictionary.Add("FileList.Scope", typeof(FileScope));
            Dictionary.Add("ActiveCalls.CallStatus", typeof(CallStatus));
            
            // ReportingFacade
            Dictionary.Add("Report.Status", typeof(ReportStatus));
            Dictionary.Add("Report.ReportType", typeof(ReportType));
            Dictionary.Add("ReportList.Status", typeof(ReportStatus));
            Dictionary.Add("ReportList.ReportType", typeof(ReportType));
            Dictionary.Add("ReportDoc.Status", typeof(ReportDocStatus));
            Dictionary.Add("Client.Status", typeof(SRLClientStatus));
            Dictionary.Add("AdminProfiles.Type", typeof(AdminProfileClass));

            // IPPBX Logconfig
            {
                // The surrounding braces form a plain statement block that only groups these
                // additions; the entries land in the same hashtable as all the others.
                Dictionary.Add("ServerPropertiesGeneral.RecCodec", typeof(RecordingCodec));
                Dictionary.Add("ServerPropertiesRecording.RecCodec", typeof(RecordingCodec));
                Dictionary.Add("ServerPropertiesGeneral.RecDirections", typeof(SRecDirection));
                Dictionary.Add("ServerPropertiesSip.SIPAuthMode", typeof(SIPAuthMode));
                Dictionary.Add("ServerPropertiesGeneral.LogCDRMode", typeof(SLogCDRMode));
                Dictionary.Add("ServerPropertiesGeneral.LoginDeviceType", typeof(LoginDeviceType));
                Dictionary.Add("NumberRangeAdminView.NumberType", typeof(PortNumberRangeType));
                Dictionary.Add("PortSelection.MatchType", typeof(PortSelectionMatchType));
                Dictionary.Add("SignalRelationView.Type", typeof(SignalType));
            }

            // Fax
            Dictionary.Add("FaxJobs.OwnerType", typeof(EFaxJobOwnerType));
            Dictionary.Add("FaxJobs.DestinationType", typeof(EFaxJobDestinationType));
            Dictionary.Add("FaxJobs.Priority", typeof(EFaxJobPriority));
            Dictionary.Add("FaxJobs.RetryMode", typeof(EFaxJobRetryMode));
            Dictionary.Add("FaxJobs.Status", typeof(EFaxJobStatus));
            Dictionary.Add("FaxJobs.FaxResolution", typeof(EFaxJobFaxResolution));
            // The four confirmation and notification mode columns of FaxJobs share
            // EFaxJobConfirmationMode, and its two attachment format columns share
            // EFaxJobConfirmationToEmailAttachmentFormat.
            Dictionary.Add("FaxJobs.SucceedConfirmationToEmailMode", typeof(EFaxJobConfirmationMode));
            Dictionary.Add("FaxJobs.SucceedConfirmationToEmailAttachmentFormat", typeof(EFaxJobConfirmationToEmailAttachmentFormat));
            Dictionary.Add("FaxJobs.SucceedConfirmationToPrinterMode", typeof(EFaxJobConfirmationMode));
            Dictionary.Add("FaxJobs.FailedNotificationToEmailMode", typeof(EFaxJobConfirmationMode));
            Dictionary.Add("FaxJobs.FailedNotificationToEmailAttachmentFormat", typeof(EFaxJobConfirmationToEmailAttachmentFormat));
            Dictionary.Add("FaxJobs.FailedNotificationToPrinterMode", typeof(EFaxJobConfirmationMode));
            Dictionary.Add("FaxAttachments.Type", typeof(EFaxAttachementType));
            Dictionary.Add("FaxChannels.Status", typeof(EFaxChannelStatus));
            Dictionary.Add("FaxChannels.ReservationMode", typeof(EFaxChannelReservationMode));
            // FaxServerConfig maps its confirmation columns to its own EFaxServerConfig enums
            // rather than to the FaxJobs ones.
            Dictionary.Add("FaxServerConfig.TxConfAllToEmailMode", typeof(EFaxServerConfigConfirmationMode));
            Dictionary.Add("FaxServerConfig.TxConfAllToEmailAttachmentFormat", typeof(EFaxServerConfigConfirmationToEmailAttachmentFormat));
            Dictionary.Add("FaxServerConfig.TxConfAllToPrinterMode", typeof(EFaxServerConfigConfirmationMode));
            Dictionary.Add("FaxServerConfig.ActivityLogType", typeof(EActivityLogType));
            Dictionary.Add("FaxJournal.Direction", typeof(EFaxDirectionType));

            // Written with its namespace; getEnumForAdminFacade lists the same type, so
            // ChangeLog.Kind and the AdminFacade group share one enum.
            Dictionary.Add("ChangeLog.Kind", typeof(LanvaNex.Datamanager.KindOfChange));

            // This allows us to retrieve the set of enums based on a type name independent of 
            // the attaching column name. (ENUM type + Constant Enums as a literal for the Type Name)
            Dictionary.Add("UsersEnums", getEnumForUsers());
            // None of these keys contain a dot, while every key getColumnType builds does, so the
            // two queries never read each other's entries and their casts to Type and Type[] hold.
            // Each helper runs once here, and the array it returns is the very object getEnumTypes
            // later hands out.
            Dictionary.Add("SignalRelationsEnums", getEnumForSignalRelation());
            Dictionary.Add("PortBundleLineOutNumReplEnums", getEnumForLineOutNumRepl());
            Dictionary.Add("GroupsEnums", getEnumForGroups());
            Dictionary.Add("NumberOwnerListEnums", getEnumOwnerNumberList());
            Dictionary.Add("MatchingRoutedNumbersEnums", getEnumRoutedNumberList());
            Dictionary.Add("ProfileItemEnums", getEnumAccessProfileItem());
            Dictionary.Add("ProfilesEnums", getEnumAccessProfile());
            Dictionary.Add("TimeSlicesEnums", getEnumTimeSlices());
            // Not every prefix names a table from the column keys; IppbxServerFacade,
            // PortManagerFacade and the like are only the strings callers must pass to
            // getEnumTypes.
            Dictionary.Add("IppbxServerFacadeEnums", getIppbxServerEnums());
            Dictionary.Add("PortManagerFacadeEnums", getPortManagerFacadeEnums());
            Dictionary.Add("RoleMembersEnums", getRoleMemberEnums());
            Dictionary.Add("PortNumberRangesEnums", getPortNumberRangesEnums());
            Dictionary.Add("RolesEnums", getSecurityEnums());
            Dictionary.Add("GlobalConfigEnums", getGlobalConfigEnums());
            Dictionary.Add("PortBundleEnums", getEnumForPortBundle());
            Dictionary.Add("AdminFacadeEnums", getEnumForAdminFacade());
            Dictionary.Add("FilesFacadeEnums", getEnumForFileFacade());
            Dictionary.Add("UserPhoneBookEnums", getEnumForUserPhoneBook());
            Dictionary.Add("ReportingFacadeEnums", getEnumForUserReporting());
            Dictionary.Add("FaxJobsEnums", getEnumForFaxJobs());
            Dictionary.Add("FaxServerConfigEnums", getEnumForFaxConfig());
            Dictionary.Add("FaxServerEnums", getEnumForFaxServer());
            // Adding a group takes both a helper that returns its array and an Add here whose key
            // is the name plus "Enums", because getEnumTypes appends that suffix itself.
            Dictionary.Add("FaxAdminFacadeEnums", getEnumForFaxAdmin());
        }

        /// <summary>
        /// Builds the FaxJobs group by filling slots with a running index. The length of 13 must
        /// equal the number of assignments: one more throws IndexOutOfRangeException, and one fewer
        /// leaves a trailing null slot that callers receive.
        /// </summary>
        private Type[] getEnumForFaxJobs()
        {
            int i = 0;
            var types = new Type[13];

            types[i++] = typeof(EFaxJobConfirmationMode);
            types[i++] = typeof(EFaxJobConfirmationToEmailAttachmentFormat);
            types[i++] = typeof(EFaxJobDestinationType);
            types[i++] = typeof(EFaxJobFaxResolution);
            types[i++] = typeof(EFaxJobOwnerType);
            types[i++] = typeof(EFaxJobPriority);
            types[i++] = typeof(EFaxJobRetryMode);
            types[i++] = typeof(EFaxJobStatus);
            // The group also holds enums that no FaxJobs column maps to, such as FaxType,
            // EFaxJobControlAction and StandbyServerType, so it is wider than the column mappings.
            types[i++] = typeof(FaxType);
            types[i++] = typeof(EFaxAttachementType);
            types[i++] = typeof(EFaxJobControlAction);
            types[i++] = typeof(StandbyServerType);
            types[i++] = typeof(EFaxDirectionType);

            return types;
        }

        /// <summary>
        /// Holds only SDriveType, which no column key maps to, so it is reachable only through
        /// getEnumTypes("FaxAdminFacade").
        /// </summary>
        private Type[] getEnumForFaxAdmin()
        {
            int i = 0;
            var types = new Type[1];

            types[i++] = typeof(SDriveType);

            return types;
        }
        
        /// <summary>
        /// Besides the FaxServerConfig enums, this group carries the channel enums that the column
        /// keys attach to FaxChannels, plus EFaxChannelControlAction, which no column uses.
        /// </summary>
        private Type[] getEnumForFaxConfig()
        {
            int i = 0;
            var types = new Type[6];

            types[i++] = typeof(EFaxServerConfigConfirmationMode);
            types[i++] = typeof(EFaxServerConfigConfirmationToEmailAttachmentFormat);
            types[i++] = typeof(EFaxChannelReservationMode);
            types[i++] = typeof(EFaxChannelStatus);
            types[i++] = typeof(EFaxChannelControlAction);
            types[i++] = typeof(EActivityLogType);

            return types;
        }

        /// <summary>
        /// Holds only EFaxJobOwnerType, the same enum that FaxJobs.OwnerType maps to.
        /// </summary>
        private Type[] getEnumForFaxServer()
        {
            int i = 0;
            var types = new Type[1];

            types[i++] = typeof(EFaxJobOwnerType);

            return types;
        }

        /// <summary>
        /// ReportStatus and ReportType also back the Report and ReportList columns, ReportDocStatus
        /// backs ReportDoc.Status, and SRLClientStatus backs Client.Status.
        /// </summary>
        private Type[] getEnumForUserReporting()
        {
            // With fixed indexes the length must stay equal to the highest index plus one: 4 here,
            // for indexes 0 to 3.
            var types = new Type[4];
            types[0] = typeof(ReportType);
            types[1] = typeof(ReportDocStatus);
            types[2] = typeof(ReportStatus);
            types[3] = typeof(SRLClientStatus);

            return types;
        }

        /// <summary>
        /// SPhoneBookEntryStatus has no column mapping, so only getEnumTypes("UserPhoneBook")
        /// exposes it.
        /// </summary>
        private Type[] getEnumForUserPhoneBook()
        {
            var types = new Type[1];
            types[0] = typeof(SPhoneBookEntryStatus);

            return types;
        }

        /// <summary>
        /// FileScope also backs FileList.Scope; PreDefinedFileCategory appears again in the
        /// IppbxServerFacade group.
        /// </summary>
        private Type[] getEnumForFileFacade()
        {
            var types = new Type[2];
            types[0] = typeof(FileScope);
            types[1] = typeof(PreDefinedFileCategory);

            return types;
        }

        /// <summary>
        /// Holds the same 17 types as getPortManagerFacadeEnums, with the first five and
        /// SIPAuthMode placed differently. The two arrays are separate objects, so editing one list
        /// does not change the other.
        /// </summary>
        private Type[] getEnumForPortBundle()
        {
            var types = new Type[17];
            types[0] = typeof(PortBundleType);
            types[1] = typeof(PortParameterType);
            types[2] = typeof(SIPAuthMode);
            types[3] = typeof(SIPDTMFMode);
            types[4] = typeof(SLinkType);
            types[5] = typeof(STrunkConnectionType);
            types[6] = typeof(SIPNumberFormat);
            types[7] = typeof(PartyType);
            types[8] = typeof(ReplacementType);
            types[9] = typeof(SCallingPartyNumberSignalingTemplate);
            types[10] = typeof(UserMediaEncryptionType);
            types[11] = typeof(SiteConnectionType);
            types[12] = typeof(TransportDataType);
            types[13] = typeof(SyncDataType);
            types[14] = typeof(CodecPreferenceModeType);
            types[15] = typeof(ProviderEncryptionMode);
            types[16] = typeof(SipTransportType);
            return types;
        }

        /// <summary>
        /// Covers the enums behind all eleven GlobalConfig column keys plus ServerType, which no
        /// column maps to, for 12 slots.
        /// </summary>
        private Type[] getGlobalConfigEnums()
        {
            var types = new Type[12];
            types[0] = typeof(RecordingCodec);
            types[1] = typeof(SRecDirection);
            types[2] = typeof(SIPAuthMode);
            types[3] = typeof(SLogCDRMode);
            types[4] = typeof(LoginDeviceType);
            types[5] = typeof(ServerType);
            types[6] = typeof(ServerMediaEncryptionType);
            types[7] = typeof(DefaultPasswordPolicyEnabled);
            types[8] = typeof(MessagingSystem);
            types[9] = typeof(RecFileHandling);
            types[10] = typeof(DefaultAppMode);
            types[11] = typeof(DefaultVoiceTranscriptionEnabled);
            return types;
        }

        /// <summary>
        /// Stored under "RolesEnums", so the name to pass to getEnumTypes is "Roles".
        /// </summary>
        private Type[] getSecurityEnums()
        {
            var types = new Type[1];
            types[0] = typeof(BuildInRoles);
            return types;
        }

        /// <summary>
        /// PortNumberRangeType also backs PortNumberRanges.NumberType and
        /// NumberRangeAdminView.NumberType.
        /// </summary>
        private Type[] getPortNumberRangesEnums()
        {
            var types = new Type[1];
            types[0] = typeof(PortNumberRangeType);
            return types;
        }

        private Type[] getRoleMemberEnums()
        {
            var types = new Type[1];
            types[0] = typeof(RoleMembershipType);
            return types;
        }

        /// <summary>
        /// Shares 15 types with the PortManagerFacade group and adds CallingPartyType, SignalType,
        /// UserViewQuery, PreDefinedFileCategory and PortSelectionMatchType. Unlike that group, it
        /// leaves out SIPAuthMode and UserMediaEncryptionType.
        /// </summary>
        private Type[] getIppbxServerEnums()
        {
            // Indexes 0 to 19 fill all 20 slots; inserting a type in the middle means shifting
            // every later index and raising the length.
            var types = new Type[20];
            types[0] = typeof(CallingPartyType);
            types[1] = typeof(SLinkType);
            types[2] = typeof(PortParameterType);
            types[3] = typeof(SIPDTMFMode);
            types[4] = typeof(STrunkConnectionType);
            types[5] = typeof(PortBundleType);
            types[6] = typeof(SIPNumberFormat);
            types[7] = typeof(PartyType);
            types[8] = typeof(ReplacementType);
            types[9] = typeof(SignalType);
            types[10] = typeof(UserViewQuery);
            types[11] = typeof(PreDefinedFileCategory);
            types[12] = typeof(SCallingPartyNumberSignalingTemplate);
            types[13] = typeof(PortSelectionMatchType);
            types[14] = typeof(SiteConnectionType);
            types[15] = typeof(TransportDataType);
            types[16] = typeof(SyncDataType);
            types[17] = typeof(CodecPreferenceModeType);
            types[18] = typeof(ProviderEncryptionMode);
            types[19] = typeof(SipTransportType);
            return types;
        }
        private Type[] getPortManagerFacadeEnums()
        {
            var types = new Type[17];
            types[0] = typeof(SLinkType);
            types[1] = typeof(PortParameterType);
            types[2] = typeof(SIPDTMFMode);
            types[3] = typeof(STrunkConnectionType);
            types[4] = typeof(PortBundleType);
            types[5] = typeof(SIPNumberFormat);
            types[6] = typeof(PartyType);
            types[7] = typeof(ReplacementType);
            types[8] = typeof(SIPAuthMode);
            types[9] = typeof(SCallingPartyNumberSignalingTemplate);
            types[10] = typeof(UserMediaEncryptionType);
            types[11] = typeof(SiteConnectionType);
            types[12] = typeof(TransportDataType);
            types[13] = typeof(SyncDataType);
            types[14] = typeof(CodecPreferenceModeType);
            types[15] = typeof(ProviderEncryptionMode);
            types[16] = typeof(SipTransportType);
            return types;
        }
        private Type[] getEnumAccessProfile()
        {
            var types = new Type[1];
            types[0] = typeof(CallPermission);
            return types;
        }
        /// <summary>
        /// SDayOfWeek also backs TimeSlices.DayOfWeek.
        /// </summary>
        private Type[] getEnumTimeSlices()
        {
            var types = new Type[1];
            types[0] = typeof(SDayOfWeek);
            return types;
        }
        /// <summary>
        /// Returns an empty array, so getEnumTypes("ProfileItem") gives the same result as a name
        /// with no entry, and a caller cannot tell the two apart.
        /// </summary>
        private Type[] getEnumAccessProfileItem()
        {
            var types = new Type[0];
            return types;
        }
        private Type[] getEnumRoutedNumberList()
        {
            var types = new Type[1];
            types[0] = typeof(RoutingMatchType);
            return types;
        }
        /// <summary>
        /// Holds the 13 enums behind the Users column keys plus SPCBState, SPCState and DeviceType,
        /// which back the UserPhoneCallList, UserPhoneCallbackRequests and Current*Devices columns.
        /// </summary>
        private Type[] getEnumForUsers()
        {
            var types = new Type[16];
            types[0] = typeof(FaxType);
            types[1] = typeof(CallPermission);
            types[2] = typeof(RecordingCodec);
            types[3] = typeof(SIPAuthMode);
            types[4] = typeof(LoginDeviceType);
            types[5] = typeof(SPCBState); 
            types[6] = typeof(SPCState);
            types[7] = typeof(DeviceType);
            types[8] = typeof(UserMediaEncryptionType);
            types[9] = typeof(CodecUserPreferenceModeType);
            types[10] = typeof(PasswordPolicyEnabled);
            types[11] = typeof(UserEmailAddressType);
            types[12] = typeof(MessagingSystem);
            types[13] = typeof(VoiceMessageQuotaHandling);
            types[14] = typeof(AppMode);
            types[15] = typeof(VoiceTranscriptionEnabled);
            return types;
        }

        /// <summary>
        /// Holds license, standby and phone-control enums alongside both PasswordPolicyEnabled and
        /// DefaultPasswordPolicyEnabled, which back the Users and GlobalConfig columns
        /// respectively.
        /// </summary>
        private Type[] getEnumForAdminFacade()
        {
            Type[] types = new Type[18];
            types[0] = typeof(FaxType);
            types[1] = typeof(LoginDeviceType);
            types[2] = typeof(CallStatus);
            types[3] = typeof(SCl4LicenseLimitType);
            types[4] = typeof(SCl4LicenseType);
            types[5] = typeof(SPhoneCtrlState);
            types[6] = typeof(AdminProfileClass);
            types[7] = typeof(SCl5CheckLinkAddressResult);
            types[8] = typeof(SCl4LicenseResult);
            types[9] = typeof(PortNumberRangeType);
            types[10] = typeof(StandbyClientType);
            types[11] = typeof(StandbyServerType);
            types[12] = typeof(LanvaNex.Datamanager.KindOfChange);
            types[13] = typeof(SiteConnectionType);
            types[14] = typeof(TransportDataType);
            types[15] = typeof(SyncDataType);
            types[16] = typeof(DefaultPasswordPolicyEnabled);
            types[17] = typeof(PasswordPolicyEnabled);
            return types;
        }
        /// <summary>
        /// Stored under "NumberOwnerListEnums". Its two types match the NumberOwnerList CallingType
        /// and MatchType columns, and GroupCallingType is shared with the Groups group.
        /// </summary>
        private Type[] getEnumOwnerNumberList()
        {
            var types = new Type[2];
            types[0] = typeof(GroupCallingType);
            types[1] = typeof(InternalMatchType);           
            return types;
        }
        private Type[] getEnumForGroups()
        {
            var types = new Type[2];
            types[0] = typeof(GroupCallingType);
            types[1] = typeof(RecordingCodec);
            return types;
        }
        /// <summary>
        /// Matches the enums of both the singular and plural PortBundleLineOutNumRepl column keys.
        /// </summary>
        private Type[] getEnumForLineOutNumRepl()
        {
            var types = new Type[2];
            types[0] = typeof(PartyType);
            types[1] = typeof(ReplacementType);            
            return types;
        }
        private Type[] getEnumForSignalRelation()
        {
            var types = new Type[1];
            types[0] = typeof(SignalType);
            return types;
        }
        /// <summary>
        /// Forms "TableName.ColumnName" and returns the mapped Type, or null when no entry exists.
        /// For a column "FaxType" in a table named "Users", the key is "Users.FaxType" and the
        /// result is typeof(FaxType); in a table named "users" the result is null, because keys
        /// compare case-sensitively. The column must belong to a table, since col.Table is
        /// dereferenced directly.
        /// </summary>
        public Type getColumnType(System.Data.DataColumn col)
        {
            string enumName = col.Table.TableName + "." + col.ColumnName;

            // The cast to Type holds because every dotted key stores a single Type rather than an
            // array.
            if (Dictionary.Contains(enumName))
                return (Type)Dictionary[enumName];
            else
                return null;
        }

        /// <summary>
        /// Appends "Enums" and returns the stored array, or a new empty array when no group exists,
        /// so callers never get null. getEnumTypes("Users") returns the 16 types of
        /// getEnumForUsers, while getEnumTypes("Port") returns an empty array because only
        /// "PortBundleEnums" and "PortManagerFacadeEnums" exist. A null TypeName concatenates to
        /// just "Enums", which has no entry, so it also yields an empty array.
        /// </summary>
        public Type[] getEnumTypes(string TypeName)
        {
            string enumName = TypeName + "Enums";

            // On a hit the stored array itself is returned, so writing into it changes what every
            // later call for that name returns.
            if (Dictionary.Contains(enumName))
                return (Type[])Dictionary[enumName];
            else
                return new Type[0];
        }

    }

}
