using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A licence of the PBX's own (enterprise) licence store, as reported in the usage document.</summary>
    public class EnterpriseLicense {
        public uint LicenseId { get; set; }
        public uint ProductId { get; set; }
        public uint Oemid { get; set; }
        public uint VersionNumber { get; set; }
        public uint SerialNumber { get; set; }
        public uint LicenseCount { get; set; }
        public EnterpriseLicenseType Type { get; set; }
        public EnterpriseLicenseLimitType LimitationType { get; set; }
        public uint ExpirationDays { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime ExpiresOnDate { get; set; }
        public bool Evaluation { get; set; }
        public string FriendlyName { get; set; }
    }

    /// <summary>A feature the enterprise licences enable, in the licence store's feature tree.</summary>
    public class EnterpriseEnabledFeature {
        public Guid FeatureId { get; set; }
        public uint EntryId { get; set; }
        public uint ParentId { get; set; }
    }
}
