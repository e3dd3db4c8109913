// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Model.Info
{
    /// <summary>What a login id a user is given is for (LoginIDManager keeps one per user and kind).</summary>
    public enum LoginIdType
    {
        SIP,
        SIPMD5,
        CSTA,
        MobileLowSecurity,
        SystemManager,
        UcApplicationService,
        UnitLoginId
    }
}
