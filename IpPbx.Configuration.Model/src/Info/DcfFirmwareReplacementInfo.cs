// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>
    /// What IDcfFacade.GetFirmwareInfoAndReplace answers about an uploaded firmware; the server
    /// answers null so far, and no caller reads a member.
    /// </summary>
    public class DcfFirmwareReplacementInfo
    {
    }
}
