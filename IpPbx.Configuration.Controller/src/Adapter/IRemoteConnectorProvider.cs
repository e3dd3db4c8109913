// Written from its caller in RenviLix (CAdminFacadeImpl), which reaches RemoteConnectorDataAdapter through it.
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>The remote connector's stored configuration and its system-managed certificate key.</summary>
    public interface IRemoteConnectorProvider
    {
        RemoteConnectorConfig GetRemoteConnectorConfig();

        byte[] GetSystemManagedCertificateSecurityKey();
    }
}
