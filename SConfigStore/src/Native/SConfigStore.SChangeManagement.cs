// Stands for the module's missing native side: the SConfigStore.SChangeManagement records that Module1
// copy-assigns. The code uses none of their fields; each starts with its CMObject part, since
// Module1 casts each record pointer to CMObject*.
namespace SConfigStore.SChangeManagement
{
    /// <summary>
    /// Base is the only field, and C# lays out struct fields in order by default, so Base sits at
    /// offset zero and a pointer to this record can also be used as a CMObject pointer.
    /// </summary>
    internal unsafe struct CMCtiEventArgs
    {
        /// <summary>
        /// Keep Base first. A field declared ahead of it would move Base off offset zero, and every
        /// cast of this record's pointer to CMObject* would then read the wrong bytes.
        /// </summary>
        public CMObject Base;
    }

    /// <summary>
    /// This record has the same shape as the event-args record above. With CMObject as its only
    /// field, the record is exactly CMObject's size, so a copy-assignment copies one CMObject and
    /// nothing more.
    /// </summary>
    internal unsafe struct CMCtiSubscription
    {
        public CMObject Base;
    }

    /// <summary>
    /// The event-args and subscription records of a topic share one layout, so a CMObject* cast
    /// cannot tell them apart; only the declared type does.
    /// </summary>
    internal unsafe struct CMGenericCallEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMGenericSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalConfigEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalConfigSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalFtpConfigEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalFtpConfigSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalMediaConfigEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalMediaConfigSubscription
    {
        public CMObject Base;
    }

    /// <summary>
    /// Base is a public field, not a property, so it has an address of its own and can be taken
    /// with &amp; inside unsafe code.
    /// </summary>
    internal unsafe struct CMGlobalRecordingConfigEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMGlobalRecordingConfigSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMInternalNumberEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMInternalNumberSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMMembershipEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMMembershipSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMNumberProfileSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMOfficeUCEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMOfficeUCSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMPhoneControllerSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMPortEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMPortHostEnabledEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMPortHostEnabledSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMPortSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMProviderProfileSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMSignalRelationEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMSignalRelationSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMSubstituteNumberEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMSubstituteNumberSubscription
    {
        public CMObject Base;
    }

    /// <summary>
    /// The CMT records follow the same rule as the event and subscription records: Base must stay
    /// the first field for the CMObject* cast to work.
    /// </summary>
    internal unsafe struct CMTCtiSetting
    {
        /// <summary>
        /// Fields added after Base keep the cast valid but grow the record, and a copy-assignment
        /// then copies the extra bytes too.
        /// </summary>
        public CMObject Base;
    }

    internal unsafe struct CMTForwardingConfig
    {
        public CMObject Base;
    }

    internal unsafe struct CMTGlobalConfig
    {
        public CMObject Base;
    }

    internal unsafe struct CMTGlobalFirmware
    {
        public CMObject Base;
    }

    internal unsafe struct CMTGlobalMediaConfig
    {
        public CMObject Base;
    }

    /// <summary>
    /// The record holds a full CMObject value, not a pointer, so copying the record duplicates the
    /// CMObject rather than sharing it.
    /// </summary>
    internal unsafe struct CMTInternalNumber
    {
        public CMObject Base;
    }

    internal unsafe struct CMTMembership
    {
        public CMObject Base;
    }

    internal unsafe struct CMTPortHostEnabled
    {
        public CMObject Base;
    }

    internal unsafe struct CMTRecordingConfig
    {
        public CMObject Base;
    }

    internal unsafe struct CMTRemoteInquiry
    {
        public CMObject Base;
    }

    internal unsafe struct CMTSignalRelation
    {
        public CMObject Base;
    }

    internal unsafe struct CMTSubstitutedNumber
    {
        public CMObject Base;
    }

    internal unsafe struct CMTUserMediaConfig
    {
        public CMObject Base;
    }

    internal unsafe struct CMTUserStatic
    {
        public CMObject Base;
    }

    internal unsafe struct CMTVoicemailCounter
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserAndInternalsEventArgs
    {
        /// <summary>
        /// Reading Base through this field or through a CMObject* cast of the record's address
        /// reaches the same storage.
        /// </summary>
        public CMObject Base;
    }

    internal unsafe struct CMUserAndInternalsSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserCertificateEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserCertificateSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserMediaEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserMediaSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserRemoteInquiryEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserRemoteInquirySubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserStaticEventArgs
    {
        public CMObject Base;
    }

    internal unsafe struct CMUserStaticSubscription
    {
        public CMObject Base;
    }

    internal unsafe struct CMVoicemailCounterEventArgs
    {
        public CMObject Base;
    }

    /// <summary>
    /// This is the last of the pairs; like every record here, it holds no state of its own beyond
    /// the CMObject it wraps.
    /// </summary>
    internal unsafe struct CMVoicemailCounterSubscription
    {
        public CMObject Base;
    }
}
