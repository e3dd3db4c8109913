// The configuration store model (IpPbx.Configuration.Model), written from its callers (011).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>
    /// What IAdminFacade.GetRemoteConnectorCertificateInfo answers about the remote connector's
    /// certificates; no caller reads a member of it yet.
    /// </summary>
    public class RemoteConnectorCertificateInfo
    {
    }
}
