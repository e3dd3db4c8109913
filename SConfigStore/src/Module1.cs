internal unsafe partial class Module1
{
    /// <summary>
    /// Forwards both CMUserAndInternalsSubscription pointers to akgb, recast as CMObject pointers,
    /// and then hands back o, the first argument, so the call can sit inside a larger expression
    /// the way an assignment does.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserAndInternalsSubscription * AssignUserAndInternalsSubscription(SConfigStore.SChangeManagement.CMUserAndInternalsSubscription * o, SConfigStore.SChangeManagement.CMUserAndInternalsSubscription * r)
    {
        // A C# pointer cast keeps the address unchanged, so this call reaches the right memory
        // only when the CMObject part sits at the very start of the derived struct; every wrapper
        // in this class relies on that same layout.
        akgb((CMObject*)o, (CMObject*)r);
        // Returning o rather than r lets calls nest:
        // AssignUserAndInternalsSubscription(AssignUserAndInternalsSubscription(a, b), c) first
        // passes a and b to akgb, gets a back, then passes a and c.
        return o;
    }
    /// <summary>
    /// Event-args counterpart of the subscription wrapper above, with the same three steps: cast
    /// both pointers, call akgb, return the destination pointer.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserAndInternalsEventArgs * AssignUserAndInternalsEventArgs(SConfigStore.SChangeManagement.CMUserAndInternalsEventArgs * o, SConfigStore.SChangeManagement.CMUserAndInternalsEventArgs * r)
    {
        // Neither pointer is checked here, so a null pointer, or o equal to r, reaches akgb
        // exactly as given; what happens in those cases depends entirely on akgb.
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// The typed parameter list is the only place where both arguments are held to
    /// CMGlobalConfigSubscription; once they are cast, akgb sees two plain CMObject pointers and
    /// cannot tell the types apart.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalConfigSubscription * AssignGlobalConfigSubscription(SConfigStore.SChangeManagement.CMGlobalConfigSubscription * o, SConfigStore.SChangeManagement.CMGlobalConfigSubscription * r)
    {
        // Argument order matters: o always goes first and is returned, and r goes second; swapping
        // them at a call site changes which object comes back and which position akgb receives
        // each one in.
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMGlobalConfigEventArgs. Like every method in this class, it allocates nothing,
    /// frees nothing and touches no field of Module1, so its whole effect comes from akgb.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalConfigEventArgs * AssignGlobalConfigEventArgs(SConfigStore.SChangeManagement.CMGlobalConfigEventArgs * o, SConfigStore.SChangeManagement.CMGlobalConfigEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMUserCertificateSubscription wrapper; callers must run in an unsafe context, because both
    /// parameters and the result are raw pointers.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserCertificateSubscription * AssignUserCertificateSubscription(SConfigStore.SChangeManagement.CMUserCertificateSubscription * o, SConfigStore.SChangeManagement.CMUserCertificateSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args counterpart of the certificate subscription; the returned pointer is always
    /// identical to o, so comparing the result with the first argument always gives true.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserCertificateEventArgs * AssignUserCertificateEventArgs(SConfigStore.SChangeManagement.CMUserCertificateEventArgs * o, SConfigStore.SChangeManagement.CMUserCertificateEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the media configuration subscription type in SChangeManagement, following the
    /// cast, call and return pattern without change.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalMediaConfigSubscription * AssignGlobalMediaConfigSubscription(SConfigStore.SChangeManagement.CMGlobalMediaConfigSubscription * o, SConfigStore.SChangeManagement.CMGlobalMediaConfigSubscription * r)
    {
        // The explicit casts would compile for any pointer type; the parameter types are what stop
        // an event-args pointer from being passed where a subscription pointer belongs.
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the media subscription wrapper; the result is the first argument,
    /// unchanged.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalMediaConfigEventArgs * AssignGlobalMediaConfigEventArgs(SConfigStore.SChangeManagement.CMGlobalMediaConfigEventArgs * o, SConfigStore.SChangeManagement.CMGlobalMediaConfigEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the recording configuration subscription type.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalRecordingConfigSubscription * AssignGlobalRecordingConfigSubscription(SConfigStore.SChangeManagement.CMGlobalRecordingConfigSubscription * o, SConfigStore.SChangeManagement.CMGlobalRecordingConfigSubscription * r)
    {
        // Only the address of r is forwarded; this method makes no copy of the object r points to.
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args wrapper for recording configuration, with the same pair of casts and the same
    /// return of o.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalRecordingConfigEventArgs * AssignGlobalRecordingConfigEventArgs(SConfigStore.SChangeManagement.CMGlobalRecordingConfigEventArgs * o, SConfigStore.SChangeManagement.CMGlobalRecordingConfigEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMPortHostEnabledSubscription wrapper; akgb receives the two pointers in the order the
    /// caller gave them.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMPortHostEnabledSubscription * AssignPortHostEnabledSubscription(SConfigStore.SChangeManagement.CMPortHostEnabledSubscription * o, SConfigStore.SChangeManagement.CMPortHostEnabledSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the port-host-enabled subscription wrapper.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMPortHostEnabledEventArgs * AssignPortHostEnabledEventArgs(SConfigStore.SChangeManagement.CMPortHostEnabledEventArgs * o, SConfigStore.SChangeManagement.CMPortHostEnabledEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMPortSubscription wrapper. The subscription and event-args wrappers for a topic sit next to
    /// each other, so a topic can be found by its subscription name.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMPortSubscription * AssignPortSubscription(SConfigStore.SChangeManagement.CMPortSubscription * o, SConfigStore.SChangeManagement.CMPortSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of CMPortSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMPortEventArgs * AssignPortEventArgs(SConfigStore.SChangeManagement.CMPortEventArgs * o, SConfigStore.SChangeManagement.CMPortEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the user media subscription type.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserMediaSubscription * AssignUserMediaSubscription(SConfigStore.SChangeManagement.CMUserMediaSubscription * o, SConfigStore.SChangeManagement.CMUserMediaSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the user media subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserMediaEventArgs * AssignUserMediaEventArgs(SConfigStore.SChangeManagement.CMUserMediaEventArgs * o, SConfigStore.SChangeManagement.CMUserMediaEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMUserRemoteInquirySubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserRemoteInquirySubscription * AssignUserRemoteInquirySubscription(SConfigStore.SChangeManagement.CMUserRemoteInquirySubscription * o, SConfigStore.SChangeManagement.CMUserRemoteInquirySubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the remote inquiry subscription, returning o after akgb completes.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserRemoteInquiryEventArgs * AssignUserRemoteInquiryEventArgs(SConfigStore.SChangeManagement.CMUserRemoteInquiryEventArgs * o, SConfigStore.SChangeManagement.CMUserRemoteInquiryEventArgs * r)
    {
        // akgb runs before the return, so the returned pointer refers to the object after akgb has
        // finished with it, not to its state beforehand.
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the voicemail counter subscription type.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMVoicemailCounterSubscription * AssignVoicemailCounterSubscription(SConfigStore.SChangeManagement.CMVoicemailCounterSubscription * o, SConfigStore.SChangeManagement.CMVoicemailCounterSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the voicemail counter subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMVoicemailCounterEventArgs * AssignVoicemailCounterEventArgs(SConfigStore.SChangeManagement.CMVoicemailCounterEventArgs * o, SConfigStore.SChangeManagement.CMVoicemailCounterEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMInternalNumberSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMInternalNumberSubscription * AssignInternalNumberSubscription(SConfigStore.SChangeManagement.CMInternalNumberSubscription * o, SConfigStore.SChangeManagement.CMInternalNumberSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the internal number subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMInternalNumberEventArgs * AssignInternalNumberEventArgs(SConfigStore.SChangeManagement.CMInternalNumberEventArgs * o, SConfigStore.SChangeManagement.CMInternalNumberEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMUserStaticSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserStaticSubscription * AssignUserStaticSubscription(SConfigStore.SChangeManagement.CMUserStaticSubscription * o, SConfigStore.SChangeManagement.CMUserStaticSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the user static subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMUserStaticEventArgs * AssignUserStaticEventArgs(SConfigStore.SChangeManagement.CMUserStaticEventArgs * o, SConfigStore.SChangeManagement.CMUserStaticEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMMembershipSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMMembershipSubscription * AssignMembershipSubscription(SConfigStore.SChangeManagement.CMMembershipSubscription * o, SConfigStore.SChangeManagement.CMMembershipSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the membership subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMMembershipEventArgs * AssignMembershipEventArgs(SConfigStore.SChangeManagement.CMMembershipEventArgs * o, SConfigStore.SChangeManagement.CMMembershipEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMSignalRelationSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMSignalRelationSubscription * AssignSignalRelationSubscription(SConfigStore.SChangeManagement.CMSignalRelationSubscription * o, SConfigStore.SChangeManagement.CMSignalRelationSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the signal relation subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMSignalRelationEventArgs * AssignSignalRelationEventArgs(SConfigStore.SChangeManagement.CMSignalRelationEventArgs * o, SConfigStore.SChangeManagement.CMSignalRelationEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMSubstituteNumberSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMSubstituteNumberSubscription * AssignSubstituteNumberSubscription(SConfigStore.SChangeManagement.CMSubstituteNumberSubscription * o, SConfigStore.SChangeManagement.CMSubstituteNumberSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the substitute number subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMSubstituteNumberEventArgs * AssignSubstituteNumberEventArgs(SConfigStore.SChangeManagement.CMSubstituteNumberEventArgs * o, SConfigStore.SChangeManagement.CMSubstituteNumberEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMPhoneControllerSubscription wrapper; unlike most subscription types above, it has no
    /// event-args wrapper next to it in this class.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMPhoneControllerSubscription * AssignPhoneControllerSubscription(SConfigStore.SChangeManagement.CMPhoneControllerSubscription * o, SConfigStore.SChangeManagement.CMPhoneControllerSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMNumberProfileSubscription wrapper, which also stands alone without a matching event-args
    /// wrapper here.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMNumberProfileSubscription * AssignNumberProfileSubscription(SConfigStore.SChangeManagement.CMNumberProfileSubscription * o, SConfigStore.SChangeManagement.CMNumberProfileSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMProviderProfileSubscription wrapper, a third subscription with no paired event-args method
    /// in this class.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMProviderProfileSubscription * AssignProviderProfileSubscription(SConfigStore.SChangeManagement.CMProviderProfileSubscription * o, SConfigStore.SChangeManagement.CMProviderProfileSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// CMGenericSubscription wrapper; the event-args method after it is named for calls
    /// (CMGenericCallEventArgs) rather than following the Subscription/EventArgs name pattern.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGenericSubscription * AssignGenericSubscription(SConfigStore.SChangeManagement.CMGenericSubscription * o, SConfigStore.SChangeManagement.CMGenericSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMGenericCallEventArgs, with the same pattern: cast, akgb, return o.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGenericCallEventArgs * AssignGenericCallEventArgs(SConfigStore.SChangeManagement.CMGenericCallEventArgs * o, SConfigStore.SChangeManagement.CMGenericCallEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the FTP configuration subscription type.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalFtpConfigSubscription * AssignGlobalFtpConfigSubscription(SConfigStore.SChangeManagement.CMGlobalFtpConfigSubscription * o, SConfigStore.SChangeManagement.CMGlobalFtpConfigSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of the FTP configuration subscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMGlobalFtpConfigEventArgs * AssignGlobalFtpConfigEventArgs(SConfigStore.SChangeManagement.CMGlobalFtpConfigEventArgs * o, SConfigStore.SChangeManagement.CMGlobalFtpConfigEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMCtiSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMCtiSubscription * AssignCtiSubscription(SConfigStore.SChangeManagement.CMCtiSubscription * o, SConfigStore.SChangeManagement.CMCtiSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of CMCtiSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMCtiEventArgs * AssignCtiEventArgs(SConfigStore.SChangeManagement.CMCtiEventArgs * o, SConfigStore.SChangeManagement.CMCtiEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMOfficeUCSubscription.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMOfficeUCSubscription * AssignOfficeUCSubscription(SConfigStore.SChangeManagement.CMOfficeUCSubscription * o, SConfigStore.SChangeManagement.CMOfficeUCSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Event-args partner of CMOfficeUCSubscription; this is the last subscription and event-args
    /// pair in SChangeManagement.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMOfficeUCEventArgs * AssignOfficeUCEventArgs(SConfigStore.SChangeManagement.CMOfficeUCEventArgs * o, SConfigStore.SChangeManagement.CMOfficeUCEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// First of the CMT-prefixed wrappers. Each CMT type appears once, with no subscription or
    /// event-args partner, yet it is handled through akgb in exactly the same way.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTForwardingConfig * AssignTForwardingConfig(SConfigStore.SChangeManagement.CMTForwardingConfig * o, SConfigStore.SChangeManagement.CMTForwardingConfig * r)
    {
        // As with the other wrappers, a CMTForwardingConfig pointer is usable here only if its
        // CMObject part begins at the struct's first byte, because the cast does not shift the
        // address.
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTGlobalConfig.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTGlobalConfig * AssignTGlobalConfig(SConfigStore.SChangeManagement.CMTGlobalConfig * o, SConfigStore.SChangeManagement.CMTGlobalConfig * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTGlobalMediaConfig.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTGlobalMediaConfig * AssignTGlobalMediaConfig(SConfigStore.SChangeManagement.CMTGlobalMediaConfig * o, SConfigStore.SChangeManagement.CMTGlobalMediaConfig * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTRecordingConfig.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTRecordingConfig * AssignTRecordingConfig(SConfigStore.SChangeManagement.CMTRecordingConfig * o, SConfigStore.SChangeManagement.CMTRecordingConfig * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTPortHostEnabled.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTPortHostEnabled * AssignTPortHostEnabled(SConfigStore.SChangeManagement.CMTPortHostEnabled * o, SConfigStore.SChangeManagement.CMTPortHostEnabled * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTUserMediaConfig.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTUserMediaConfig * AssignTUserMediaConfig(SConfigStore.SChangeManagement.CMTUserMediaConfig * o, SConfigStore.SChangeManagement.CMTUserMediaConfig * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTRemoteInquiry.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTRemoteInquiry * AssignTRemoteInquiry(SConfigStore.SChangeManagement.CMTRemoteInquiry * o, SConfigStore.SChangeManagement.CMTRemoteInquiry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTVoicemailCounter.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTVoicemailCounter * AssignTVoicemailCounter(SConfigStore.SChangeManagement.CMTVoicemailCounter * o, SConfigStore.SChangeManagement.CMTVoicemailCounter * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTUserStatic.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTUserStatic * AssignTUserStatic(SConfigStore.SChangeManagement.CMTUserStatic * o, SConfigStore.SChangeManagement.CMTUserStatic * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTInternalNumber.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTInternalNumber * AssignTInternalNumber(SConfigStore.SChangeManagement.CMTInternalNumber * o, SConfigStore.SChangeManagement.CMTInternalNumber * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTMembership.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTMembership * AssignTMembership(SConfigStore.SChangeManagement.CMTMembership * o, SConfigStore.SChangeManagement.CMTMembership * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTSignalRelation.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTSignalRelation * AssignTSignalRelation(SConfigStore.SChangeManagement.CMTSignalRelation * o, SConfigStore.SChangeManagement.CMTSignalRelation * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTSubstitutedNumber; note the type name says Substituted where the subscription
    /// above says Substitute.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTSubstitutedNumber * AssignTSubstitutedNumber(SConfigStore.SChangeManagement.CMTSubstitutedNumber * o, SConfigStore.SChangeManagement.CMTSubstitutedNumber * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTGlobalFirmware.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTGlobalFirmware * AssignTGlobalFirmware(SConfigStore.SChangeManagement.CMTGlobalFirmware * o, SConfigStore.SChangeManagement.CMTGlobalFirmware * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMTCtiSetting, the last of the CMT-prefixed group.
    /// </summary>
    internal static SConfigStore.SChangeManagement.CMTCtiSetting * AssignTCtiSetting(SConfigStore.SChangeManagement.CMTCtiSetting * o, SConfigStore.SChangeManagement.CMTCtiSetting * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// The only method here that breaks the pattern: it takes a single pointer, returns nothing,
    /// and calls akkj instead of akgb, after viewing the pointer as the standard library container
    /// base type _Container_base12.
    /// </summary>
    internal static void ReleaseContainer(std.ei * o)
    {
        // The cast keeps the address, so akkj receives the caller's pointer as it is; as with the
        // other methods, nothing here checks for null, and the caller still holds the pointer when
        // the call returns.
        akkj((std._Container_base12*)o);
    }
    /// <summary>
    /// First of the SEditablePhonebook wrappers; it uses the same CMObject route through akgb as
    /// the change-management types.
    /// </summary>
    internal static SConfigStore.SEditablePhonebook.CMEditablePhonebookEntry * AssignEditablePhonebookEntry(SConfigStore.SEditablePhonebook.CMEditablePhonebookEntry * o, SConfigStore.SEditablePhonebook.CMEditablePhonebookEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the phonebook primary collection type.
    /// </summary>
    internal static SConfigStore.SEditablePhonebook.CMEditablePhonebookPrimaryCollection * AssignEditablePhonebookPrimaryCollection(SConfigStore.SEditablePhonebook.CMEditablePhonebookPrimaryCollection * o, SConfigStore.SEditablePhonebook.CMEditablePhonebookPrimaryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMEditablePhonebookEnum.
    /// </summary>
    internal static SConfigStore.SEditablePhonebook.CMEditablePhonebookEnum * AssignEditablePhonebookEnum(SConfigStore.SEditablePhonebook.CMEditablePhonebookEnum * o, SConfigStore.SEditablePhonebook.CMEditablePhonebookEnum * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the phonebook entry sortable collection type, the last of the phonebook
    /// wrappers.
    /// </summary>
    internal static SConfigStore.SEditablePhonebook.CMEditablePhonebookEntrySortableCollection * AssignEditablePhonebookEntrySortableCollection(SConfigStore.SEditablePhonebook.CMEditablePhonebookEntrySortableCollection * o, SConfigStore.SEditablePhonebook.CMEditablePhonebookEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// First of the SFaxServer wrappers. This method and the next three take facade types, and each
    /// still goes through the shared CMObject cast.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerFacade * AssignFaxServerFacade(SConfigStore.SFaxServer.CMFaxServerFacade * o, SConfigStore.SFaxServer.CMFaxServerFacade * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxAdminFacade.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxAdminFacade * AssignFaxAdminFacade(SConfigStore.SFaxServer.CMFaxAdminFacade * o, SConfigStore.SFaxServer.CMFaxAdminFacade * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxClientFacade.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxClientFacade * AssignFaxClientFacade(SConfigStore.SFaxServer.CMFaxClientFacade * o, SConfigStore.SFaxServer.CMFaxClientFacade * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxPrinterGatewayFacade.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxPrinterGatewayFacade * AssignFaxPrinterGatewayFacade(SConfigStore.SFaxServer.CMFaxPrinterGatewayFacade * o, SConfigStore.SFaxServer.CMFaxPrinterGatewayFacade * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxServerInfo.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerInfo * AssignFaxServerInfo(SConfigStore.SFaxServer.CMFaxServerInfo * o, SConfigStore.SFaxServer.CMFaxServerInfo * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax server callback subscription, which has three event-args wrappers after
    /// it rather than one.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerCallbackSubscription * AssignFaxServerCallbackSubscription(SConfigStore.SFaxServer.CMFaxServerCallbackSubscription * o, SConfigStore.SFaxServer.CMFaxServerCallbackSubscription * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax channel callback event-args type.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMControlFaxChannelCallbackEventArgs * AssignControlFaxChannelCallbackEventArgs(SConfigStore.SFaxServer.CMControlFaxChannelCallbackEventArgs * o, SConfigStore.SFaxServer.CMControlFaxChannelCallbackEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax job callback event-args type.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMControlFaxJobCallbackEventArgs * AssignControlFaxJobCallbackEventArgs(SConfigStore.SFaxServer.CMControlFaxJobCallbackEventArgs * o, SConfigStore.SFaxServer.CMControlFaxJobCallbackEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax server configuration callback event-args type.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerConfigCallbackEventArgs * AssignFaxServerConfigCallbackEventArgs(SConfigStore.SFaxServer.CMFaxServerConfigCallbackEventArgs * o, SConfigStore.SFaxServer.CMFaxServerConfigCallbackEventArgs * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxJobStatusEntry; the entry, sortable collection and primary collection
    /// wrappers for a fax topic usually sit together.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobStatusEntry * AssignFaxJobStatusEntry(SConfigStore.SFaxServer.CMFaxJobStatusEntry * o, SConfigStore.SFaxServer.CMFaxJobStatusEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the job status sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobStatusEntrySortableCollection * AssignFaxJobStatusEntrySortableCollection(SConfigStore.SFaxServer.CMFaxJobStatusEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxJobStatusEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the job status primary collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobStatusPrimaryCollection * AssignFaxJobStatusPrimaryCollection(SConfigStore.SFaxServer.CMFaxJobStatusPrimaryCollection * o, SConfigStore.SFaxServer.CMFaxJobStatusPrimaryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the server configuration primary collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerConfigPrimaryCollection * AssignFaxServerConfigPrimaryCollection(SConfigStore.SFaxServer.CMFaxServerConfigPrimaryCollection * o, SConfigStore.SFaxServer.CMFaxServerConfigPrimaryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the server configuration sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerConfigEntrySortableCollection * AssignFaxServerConfigEntrySortableCollection(SConfigStore.SFaxServer.CMFaxServerConfigEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxServerConfigEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxServerConfigEntry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerConfigEntry * AssignFaxServerConfigEntry(SConfigStore.SFaxServer.CMFaxServerConfigEntry * o, SConfigStore.SFaxServer.CMFaxServerConfigEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax printer sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxPrinterEntrySortableCollection * AssignFaxPrinterEntrySortableCollection(SConfigStore.SFaxServer.CMFaxPrinterEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxPrinterEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxPrinterEntryCollection, a plain collection type distinct from the sortable
    /// one above.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxPrinterEntryCollection * AssignFaxPrinterEntryCollection(SConfigStore.SFaxServer.CMFaxPrinterEntryCollection * o, SConfigStore.SFaxServer.CMFaxPrinterEntryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxPrinterEntry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxPrinterEntry * AssignFaxPrinterEntry(SConfigStore.SFaxServer.CMFaxPrinterEntry * o, SConfigStore.SFaxServer.CMFaxPrinterEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxChannelEntry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxChannelEntry * AssignFaxChannelEntry(SConfigStore.SFaxServer.CMFaxChannelEntry * o, SConfigStore.SFaxServer.CMFaxChannelEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the channel entry collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxChannelEntryCollection * AssignFaxChannelEntryCollection(SConfigStore.SFaxServer.CMFaxChannelEntryCollection * o, SConfigStore.SFaxServer.CMFaxChannelEntryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the channel entry sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxChannelEntrySortableCollection * AssignFaxChannelEntrySortableCollection(SConfigStore.SFaxServer.CMFaxChannelEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxChannelEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxChannelStatusEntry, which has no collection wrapper in this class.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxChannelStatusEntry * AssignFaxChannelStatusEntry(SConfigStore.SFaxServer.CMFaxChannelStatusEntry * o, SConfigStore.SFaxServer.CMFaxChannelStatusEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the forwarding table view entry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxFwdTableViewEntry * AssignFaxFwdTableViewEntry(SConfigStore.SFaxServer.CMFaxFwdTableViewEntry * o, SConfigStore.SFaxServer.CMFaxFwdTableViewEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the forwarding table view sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxFwdTableViewEntrySortableCollection * AssignFaxFwdTableViewEntrySortableCollection(SConfigStore.SFaxServer.CMFaxFwdTableViewEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxFwdTableViewEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the forwarding table view primary collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxFwdTableViewPrimaryCollection * AssignFaxFwdTableViewPrimaryCollection(SConfigStore.SFaxServer.CMFaxFwdTableViewPrimaryCollection * o, SConfigStore.SFaxServer.CMFaxFwdTableViewPrimaryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxJobEntry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobEntry * AssignFaxJobEntry(SConfigStore.SFaxServer.CMFaxJobEntry * o, SConfigStore.SFaxServer.CMFaxJobEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax job sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobEntrySortableCollection * AssignFaxJobEntrySortableCollection(SConfigStore.SFaxServer.CMFaxJobEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxJobEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the fax job primary collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobPrimaryCollection * AssignFaxJobPrimaryCollection(SConfigStore.SFaxServer.CMFaxJobPrimaryCollection * o, SConfigStore.SFaxServer.CMFaxJobPrimaryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxAttachmentEntry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxAttachmentEntry * AssignFaxAttachmentEntry(SConfigStore.SFaxServer.CMFaxAttachmentEntry * o, SConfigStore.SFaxServer.CMFaxAttachmentEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the attachment entry collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxAttachmentEntryCollection * AssignFaxAttachmentEntryCollection(SConfigStore.SFaxServer.CMFaxAttachmentEntryCollection * o, SConfigStore.SFaxServer.CMFaxAttachmentEntryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the attachment entry sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxAttachmentEntrySortableCollection * AssignFaxAttachmentEntrySortableCollection(SConfigStore.SFaxServer.CMFaxAttachmentEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxAttachmentEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxJobAttachmentList.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobAttachmentList * AssignFaxJobAttachmentList(SConfigStore.SFaxServer.CMFaxJobAttachmentList * o, SConfigStore.SFaxServer.CMFaxJobAttachmentList * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for CMFaxJobAttachment.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxJobAttachment * AssignFaxJobAttachment(SConfigStore.SFaxServer.CMFaxJobAttachment * o, SConfigStore.SFaxServer.CMFaxJobAttachment * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the server queue view entry.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerQueueViewEntry * AssignFaxServerQueueViewEntry(SConfigStore.SFaxServer.CMFaxServerQueueViewEntry * o, SConfigStore.SFaxServer.CMFaxServerQueueViewEntry * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Wrapper for the server queue view sortable collection.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerQueueViewEntrySortableCollection * AssignFaxServerQueueViewEntrySortableCollection(SConfigStore.SFaxServer.CMFaxServerQueueViewEntrySortableCollection * o, SConfigStore.SFaxServer.CMFaxServerQueueViewEntrySortableCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
    /// <summary>
    /// Last wrapper in the class, for the server queue view primary collection. As everywhere
    /// above, the caller gets o back after akgb has run on the pair.
    /// </summary>
    internal static SConfigStore.SFaxServer.CMFaxServerQueueViewPrimaryCollection * AssignFaxServerQueueViewPrimaryCollection(SConfigStore.SFaxServer.CMFaxServerQueueViewPrimaryCollection * o, SConfigStore.SFaxServer.CMFaxServerQueueViewPrimaryCollection * r)
    {
        akgb((CMObject*)o, (CMObject*)r);
        return o;
    }
}
