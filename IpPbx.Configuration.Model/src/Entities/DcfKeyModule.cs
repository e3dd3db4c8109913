// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>Kind of key module attached to a desk phone.</summary>
    public enum DcfKeyModule
    {
        None = 0,
        Confort = 1,
    }
}
