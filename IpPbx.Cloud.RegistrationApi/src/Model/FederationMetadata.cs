namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The federation metadata the licence server publishes: its certificate (PKCS#12, base64).</summary>
    public class FederationMetadata {
        public string Certificate { get; set; }
    }
}
