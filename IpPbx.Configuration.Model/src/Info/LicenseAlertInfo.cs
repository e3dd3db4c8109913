// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>
    /// A shortfall of licences from a day on: how many of a feature profile's, tenant feature's or
    /// user add-on feature's licences are missing for what is configured.
    /// </summary>
    public class LicenseAlertInfo
    {
        /// <summary>The global id of the profile or feature.</summary>
        public Guid Id { get; set; }

        public string TargetName { get; set; }

        /// <summary>Target as text.</summary>
        public string TargetType { get; set; }

        public LicenseAlertInfoTarget Target { get; set; }

        public int AmountMissing { get; set; }

        /// <summary>The first day of the shortfall.</summary>
        public DateTime At { get; set; }
    }

    public enum LicenseAlertInfoTarget
    {
        FEATURE_PROFILE,
        TENANT_FEATURE,
        USER_ADD_ON_FEATURE
    }
}
