// Written from its caller in RenviLix (CAdminFacadeImpl), which reaches RemoteConnectorDataAdapter through it.
namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>Creates, deletes and hands out the remote connector's root, server and client certificates.</summary>
    public interface IRemoteConnectorCertProvider
    {
        CertificateChangeInfo CreateNewCertificates(string password, bool root, bool server, bool client);

        CertificateChangeInfo DeleteCertificates(bool root, bool server, bool client);

        bool GetRootAndServerCertificate(out string certificates);

        bool IsRootCertificateAvailable();
    }
}
