namespace IpPbx.Cloud.RegistrationApi.Model.Model.Federation {
    /// <summary>A tenant's federation settings as kept by the cloud registration service.</summary>
    public class FederationConfig {
        public string TenantDomain { get; set; }

        public bool FederationEnabled { get; set; }

        /// <summary>true once the tenant domain has been confirmed.</summary>
        public bool Confirmed { get; set; }

        /// <summary>true for the operator's own tenant.</summary>
        public bool OperatorTenant { get; set; }
    }
}
