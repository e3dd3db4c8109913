// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>Column a desk phone list is filtered by.</summary>
    public enum DcfDeviceInfoFilter
    {
        MacAddress,
        Name,
        InternalNumber,
        UserId,
    }
}
