// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>Vendor and model family of a desk phone.</summary>
    public enum VendorType
    {
        DinstarT41S = 0,
    }
}
