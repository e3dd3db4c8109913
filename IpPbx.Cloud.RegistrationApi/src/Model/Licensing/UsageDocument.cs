using System;
using System.Collections.Generic;
using System.Linq;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>
    /// What a PBX instance reports to the licence server about its use of licences: per licensed
    /// item the amount in use, plus (for enterprise-licensed servers) its enterprise licences.
    /// </summary>
    public class UsageDocument {
        /// <summary>true for the daily upload that counts for accounting.</summary>
        public bool ForAccounting { get; set; }

        public string InstanceId { get; set; }
        public string MachineHash { get; set; }
        public List<Usage> UsageList { get; set; }
        public int NumberConfiguredUsers { get; set; }
        public string LicenseCustomerName { get; set; }
        public string LicenseResellerName { get; set; }
        public string LicenseServerSerial { get; set; }
        public List<EnterpriseLicense> EnterpriseLicenses { get; set; }
        public List<EnterpriseEnabledFeature> EnterpriseEnabledFeatures { get; set; }

        /// <summary>The document in the form it is uploaded in, stamped with the current time (UTC).</summary>
        public UsageDocumentDto ToDocumentDto() {
            return new UsageDocumentDto {
                DocumentDate = DateTime.UtcNow,
                ForAccounting = ForAccounting,
                InstanceId = InstanceId,
                MachineHash = MachineHash,
                NumberConfiguredUsers = NumberConfiguredUsers,
                LicenseCustomerName = LicenseCustomerName,
                LicenseResellerName = LicenseResellerName,
                LicenseServerSerial = LicenseServerSerial,
                Usages = (UsageList ?? new List<Usage>()).Select(u => new UsageDto {
                    ItemType = u.ItemType,
                    ItemId = u.ItemId,
                    ItemName = u.ItemName,
                    CurrentlyUsed = u.CurrentlyUsed,
                    Subscribed = u.Subscribed,
                    Purchased = u.Purchased
                }).ToList(),
                EnterpriseLicenses = EnterpriseLicenses ?? new List<EnterpriseLicense>(),
                EnterpriseEnabledFeatures = EnterpriseEnabledFeatures ?? new List<EnterpriseEnabledFeature>()
            };
        }
    }

    /// <summary>The usage document as uploaded (JSON): usages flattened to one shape.</summary>
    public class UsageDocumentDto {
        public DateTime DocumentDate { get; set; }
        public bool ForAccounting { get; set; }
        public string InstanceId { get; set; }
        public string MachineHash { get; set; }
        public int NumberConfiguredUsers { get; set; }
        public string LicenseCustomerName { get; set; }
        public string LicenseResellerName { get; set; }
        public string LicenseServerSerial { get; set; }
        public List<UsageDto> Usages { get; set; }
        public List<EnterpriseLicense> EnterpriseLicenses { get; set; }
        public List<EnterpriseEnabledFeature> EnterpriseEnabledFeatures { get; set; }
    }

    public class UsageDto {
        public ItemType ItemType { get; set; }
        public Guid ItemId { get; set; }
        public string ItemName { get; set; }
        public int CurrentlyUsed { get; set; }
        public int Subscribed { get; set; }
        public int Purchased { get; set; }
    }
}
