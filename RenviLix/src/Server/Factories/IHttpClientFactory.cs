/*
 * Builds HttpClient instances from ServerConnectionSettings. The two methods share a signature and
 * differ, by name, in whether certificates are validated. Each takes an optional access token that
 * defaults to null.
 */
namespace RenviLix.Server.Factories
{
    using System.Net.Http;

    using RenviLix.Server.Config;

    public interface IHttpClientFactory
    {
        HttpClient MakeClientWithoutCertificateValidation(ServerConnectionSettings settings, string accessToken = null);

        HttpClient MakeClientWithCertificateValidation(ServerConnectionSettings settings, string accessToken = null);
    }
}
