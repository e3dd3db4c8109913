namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {

    /// <summary>
    /// Members in these enums have no explicit values and number from 0 in declaration order.
    /// Reordering or inserting members changes the numeric value of every member after the change.
    /// </summary>
    public enum ActivationType {
        Standard,
        Evaluation,
        TrustedRelation,
        Remote,
        Renewal
    }

    /// <summary>How an activated PBX instance gets its licences: downloaded from the licence server (Cloud) or entered as an enterprise licence.</summary>
    public enum ActivationMode {
        Cloud,
        Enterprise
    }

    public enum EnterpriseLicenseLimitType { 
        Unlimited,
        ByNumberOfDays,
        ByDate,
        Unknown
    }

    public enum EnterpriseLicenseType { 
        Permanent,
        Limited,
        InvalidLicense,
        PermanentChangedHw,
        LimitedExpired,
        PermanentExpired,
        Unknown
    }

    public enum ItemType {
        FeatureBundle,
        Feature,
        ConferenceRooms,
        FaxServerChannel,
    }
    public enum LicenseType {
        Subscription,
        Perpetual,
        EndDate,
        Unlimited
    }
}
