// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    public enum VendorPackageState
    {
        Draft = 0,
        Enabled = 1,
        Active = 2,
    }
}
