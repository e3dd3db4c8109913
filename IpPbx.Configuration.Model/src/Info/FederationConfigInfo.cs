// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A tenant's federation settings as the configuration store passes them on.</summary>
    public class FederationConfigInfo
    {
        public string TenantDomain { get; set; }
        public bool FederationEnabled { get; set; }
        public bool Confirmed { get; set; }
        public bool OperatorTenant { get; set; }
    }
}
