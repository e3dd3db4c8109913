namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The licence server's answer to a registration: the signed licence document and the call-detail retention it allows.</summary>
    public class TenantPbxInstanceRegistrationInfoV2 {
        /// <summary>The signed licence document (XML).</summary>
        public string LicenseXmlDocument { get; set; }

        /// <summary>Most days call-detail records may be kept; null when the server sets no limit.</summary>
        public long? CdrRetentionMaxDays { get; set; }
    }
}
