namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The reseller that looks after a PBX instance, as the licence server reports it.</summary>
    public class TenantPbxInstanceResellerInfo {
        public string Name { get; set; }
        public string EMail { get; set; }
        public string PhoneNumber { get; set; }
        public string WebSite { get; set; }
    }
}
