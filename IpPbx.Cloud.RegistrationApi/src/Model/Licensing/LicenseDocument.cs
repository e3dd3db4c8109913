using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>
    /// The licence document the licence server signs for one PBX instance: what is licensed and
    /// until when. It is kept as signed XML and read back only through a signature check.
    /// </summary>
    public class LicenseDocument : XmlSerializable<LicenseDocument> {
        /// <summary>When the licence server issued this document.</summary>
        public DateTimeOffset DocumentDate { get; set; }

        /// <summary>When the PBX asked for this document.</summary>
        public DateTime LicenseRequestDate { get; set; }

        /// <summary>Last day the PBX may run under this document.</summary>
        public DateTime LicensedUntil { get; set; }

        /// <summary>When the PBX has to contact the licence server again.</summary>
        public DateTime NextConnectAt { get; set; }

        public string TenantDomain { get; set; }

        public bool TenantEnabled { get; set; }

        /// <summary>true when the licensed content differs from the previous document.</summary>
        public bool Changed { get; set; }

        public Guid DefaultFeatureProfileId { get; set; }

        /// <summary>The licences: FeatureLicense and ProfileLicense entries.</summary>
        public List<License> Licenses { get; set; } = new List<License>();

        /// <summary>The feature profiles the licences refer to.</summary>
        public List<LicenseFeatureProfile> FeatureProfiles { get; set; } = new List<LicenseFeatureProfile>();

        /// <summary>Profiles to be replaced by others: their users move to the destination profile.</summary>
        public List<LicenseFeatureProfileReplacement> FeatureProfileProfileReplacements { get; set; } = new List<LicenseFeatureProfileReplacement>();

        protected override LicenseDocument GetThis() {
            return this;
        }

        /// <summary>
        /// Reads a signed licence document. The signature is checked first: an unsigned or altered
        /// document throws ArgumentException. signingCertificate is the certificate that signed it.
        /// </summary>
        public static LicenseDocument DeserializeFromXml(string xmlDoc, out X509Certificate2 signingCertificate) {
            return new LicenseDocument().InternalDeserializeFromXml(xmlDoc, out signingCertificate);
        }

        public string ToTraceString() {
            var sb = new StringBuilder();
            sb.AppendLine($"DocumentDate: {DocumentDate:o}");
            sb.AppendLine($"LicenseRequestDate: {LicenseRequestDate:o}");
            sb.AppendLine($"LicensedUntil: {LicensedUntil:o}");
            sb.AppendLine($"NextConnectAt: {NextConnectAt:o}");
            sb.AppendLine($"TenantDomain: {TenantDomain}");
            sb.AppendLine($"TenantEnabled: {TenantEnabled}");
            sb.AppendLine($"Changed: {Changed}");
            sb.Append($"DefaultFeatureProfileId: {DefaultFeatureProfileId}");
            return sb.ToString();
        }
    }
}
