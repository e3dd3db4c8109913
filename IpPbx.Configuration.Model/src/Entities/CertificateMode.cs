// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>Where the remote connector's certificates come from.</summary>
    public enum CertificateMode
    {
        /// <summary>Created and kept by the configuration store.</summary>
        Sdk = 0,
        Auto = 1,
        Manual = 2,
    }
}
