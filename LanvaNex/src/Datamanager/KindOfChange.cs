/*
 * Defines one enum that names each kind of configuration change as a distinct integer. Only the
 * first member has an explicit value; every later member takes the previous value plus one. The
 * numbers therefore run from 1 up to Last with no gaps. Inserting, removing or reordering a member
 * changes the number of every member after it.
 */
using System.Xml.Serialization;




namespace LanvaNex.Datamanager
{
    #region Enums
    /// <summary>
    /// Zero is not a member, because numbering starts at 1. So default(KindOfChange), or an
    /// uninitialised field of this type, holds 0 and matches no name. NONE is not that default.
    /// </summary>
    public enum KindOfChange
    {
        /// <summary>
        /// The explicit 1 sets the base for the chain. ProfileChanged_FeatureRemoved is 2,
        /// ProfileChanged_NameModified is 4 and UserChanged_UserAdded is 5.
        /// </summary>
        ProfileChanged_FeatureAdded = 1,
        ProfileChanged_FeatureRemoved,
        ProfileChanged_MaxUsersModified,
        ProfileChanged_NameModified,

        UserChanged_UserAdded,
        UserChanged_UserRemoved,
        UserChanged_FeatureProfileChanged,
        UserChanged_NameModified,

        /// <summary>
        /// Continuing the count, TrunkChanged_VoiceChannelsModifed is 9 and
        /// TrunkChanged_FaxChannelsModifed is 10. Member names are kept with their spelling as
        /// declared, so code that matches by name must use them exactly.
        /// </summary>
        TrunkChanged_VoiceChannelsModifed,
        TrunkChanged_FaxChannelsModifed,

        ConferenceRoom_Modified,

        FaxChanged_ChannledAdded,
        FaxChanged_ChannelRemoved,

        /// <summary>
        /// This member sits between two groups and has the value 14. Every member declared above it
        /// has a smaller number (1 to 13), and every member below it has a larger one. A check such
        /// as "kind &lt; FirstNotBillingRelevant" therefore selects exactly the thirteen members
        /// above, but only while no member is inserted before this point.
        /// </summary>
        FirstNotBillingRelevant,

        UserChanged_PropertyValue,
        UserChanged_InternalNumberChanged,
        UserChanged_InternalNumberAdded,
        UserChanged_InternalNumberRemoved,
        UserChanged_InternalFaxNumberAdded,
        UserChanged_InternalFaxNumberRemoved,
        UserChanged_SubstituteNumber_Added,
        UserChanged_SubstituteNumber_Removed,
        UserChanged_ParallelCallNumber_Added,
        UserChanged_ParallelCallNumber_Removed,
        UserChanged_NTAccount_Added,
        UserChanged_NTAccount_Removed,
        UserChanged_MIN_Added,
        UserChanged_MIN_Removed,

        GroupChanged_PropertyValue,
        GroupChanged_InternalNumberChanged,
        GroupChanged_InternalNumberAdded,
        GroupChanged_InternalNumberRemoved,
        GroupChanged_InternalFaxNumberAdded,
        GroupChanged_InternalFaxNumberRemoved,
        GroupChanged_Membership_Changed,
        GroupChanged_Membership_Added,
        GroupChanged_Membership_Removed,
        GroupChanged_SubstituteNumber_Added,
        GroupChanged_SubstituteNumber_Removed,

        /// <summary>
        /// Counting on from 15 after the marker, the group members take 29 to 39.
        /// PublicChanged_PropertyValue therefore starts at 40.
        /// </summary>
        PublicChanged_PropertyValue,
        PublicChanged_Added,
        PublicChanged_Removed,

        FeatureProfileChanged_PropertyValue,
        FeatureProfileChanged_Added,
        FeatureProfileChanged_Removed,

        PortChanged_PropertyValue,
        PortChanged_Added,
        PortChanged_Removed,
        PortChanged_NumberRange_Changed,
        PortChanged_NumberRange_Added,
        PortChanged_NumberRange_Removed,

        PortBundle_Property_Changed,
        PortBundle_Added,
        PortBundle_Removed,
        PortBundle_Routing_Changed,
        PortBundle_Routing_Added,
        PortBundle_Routing_Removed,
        PortBundle_NumRepl_Added,
        PortBundle_NumRepl_Removed,
        PortBundle_NumRepl_Changed,

        Signalling_Added,
        Signalling_Removed,


        Location_Added,
        Location_Removed,
        Location_PopertyChanged,
        Location_PublicAccessPrefix_Added,
        Location_PublicAccessPrefix_Removed,

        CallProfile_Added,
        CallProfile_Removed,
        CallProfile_PopertyChanged,
        CallProfile_Entry_Added,
        CallProfile_Entry_Removed,
        CallProfile_Entry_Changed,

        FaxClient_PropertyValue_Changed,
        FaxServer_PropertyValue_Changed,
        FaxChannelChanged_PropertyValue,

        GlobalConfig_PropertyValue_Changed,

        Global_CallRoutingScript_Changed,
        Global_CallRoutingScript_Added,
        Global_CallRoutingScript_Removed,

        User_CallRoutingScript_Changed,
        User_CallRoutingScript_Added,
        User_CallRoutingScript_Removed,

        GroupChanged_Added,
        GroupChanged_Removed,

        /// <summary>
        /// Other has the value 86. It is an ordinary member in the middle of the sequence, so
        /// members declared after it, such as the e-mail address and certificate kinds, still get
        /// larger numbers.
        /// </summary>
        Other,

        UserChanged_UserEmailAddressNumber_Added,
        UserChanged_UserEmailAddressNumber_Removed,
        UserChanged_UserEmailAddressNumber_Changed,

        SDC_Server_Added,
        SDC_Server_Deactivated,

        CertificateThumbprint_Added,
        CertificateThumbprint_Removed,
        CertificateThumbprint_Changed,

        CDR_Download,
        Firmware_Added,
        CDR_Deletion,

        // Kinds the callers of the configuration store and its data layers name.
        GeneralCreated,
        GeneralDeleted,
        Modified,
        /// <summary>
        /// NONE is 101, an ordinary value in the middle of the range rather than zero.
        /// </summary>
        NONE,
        UserChanged_ProfileModified,
        cdr_del,
        cdr_show,
        UCPhoneConfig,
        CallProfileCreated,
        CallProfileDeleted,
        CallprofileEntryAdded,
        CallprofileEntryDeleted,
        UserModify,
        UserAdd,
        UserRemove,
        GroupAdd,
        GroupModify,
        InternalAdd,
        InternalRemove,
        GroupInternalAdd,
        GroupInternalRemove,
        PublicNumberAdd,
        PublicNumberRemove,
        ConferenceAdd,
        FaxInternalAdd,
        GroupFaxInternalAdd,
        FaxInternalRemove,
        GroupFaxInternalRemove,
        GroupMemberRemove,
        GroupMemberAdd,
        GroupMemberModify,
        GroupInternalSubstituteAdd,
        SubstituteAdd,
        GroupInternalSubstituteRemove,
        SubstituteRemove,
        FaxChannelAdd,
        FaxChannelRemove,
        ProfileAdd,
        ProfileRemove,
        ProfileFeatureAdd,
        ProfileFeatureRemove,
        UserScriptAdd,
        ComPortAppsScriptAdd,
        UserScriptRemove,
        ComPortAppsScriptRemove,
        UserScriptModify,
        ComPortAppsScriptModify,
        GlobalSecurityModeSIPChanged,
        GlobalSecurityModeSIPTlsChanged,
        PickUpGroupAdded,
        PickUpGroupRemoved,
        RoomAdded,
        RoomRemoved,
        ConferenceNumberOfRoomsChanged,
        LocationAdded,
        LocationRemoved,
        LocationPapRemoved,
        LocationPapAdded,
        UPortMaxVoiceChannels,
        UPortMaxFaxChannels,
        PortAdded,
        PortRemoved,
        UPortBundleNew,
        UPortBundleRemoved,
        UPortBundleNumberReplacementAdded,
        UPortBundleNumberReplacementRemoved,
        UPortBundleRoutingRuleAdded,
        UPortBundleRoutingRuleRemoved,
        UPortBundleRoutingRuleTimeLimitAdded,
        UPortBundleParameter,
        PortParameter,
        PortNumberRange,
        PortNumberRangeRemoved,
        UAPConnectionsRelationAdded,
        UAPConnectionsRelationRemoved,
        AddedUser,
        RemovedUser,
        AddedParallelCall,
        RemovedParallelCall,
        AddedUserEmailAddress,
        RemovedUserEmailAddress,
        AddedNTAccount,
        RemovedNTAccount,
        RemovedMobileIdentificationNumber,
        AddedMobileIdentificationNumber,
        DeletionCDR,
        ModifyDatabase,
        USERLICENSE_LIMIT,
        DELETE_USER_ADD_ON_FEATURE,
        DISABLE_TRUNK_CHANNEL,
        DISABLE_FAX_CHANNEL,
        DELETE_CONFERENCE_ROOM,
        License,
        Modify,
        Create,
        Delete,
        ConferenceRoom_MaximumNumberChanged,
        AutoLoginPhone,
        ReportingChanged,
        Modification,
        Insert,
        ModifiedGeneral,

        /// <summary>
        /// Last is the final member and has the value 200, one more than ModifiedGeneral at 199.
        /// Every other member is therefore below it, which makes it usable as an exclusive upper
        /// bound, but only while new members are added above this line.
        /// </summary>
        Last
    }
    #endregion


}
