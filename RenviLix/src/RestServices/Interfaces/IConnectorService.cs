using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenviLix.RestServices.Interfaces
{
    /// <summary>
    /// REST contract for connector client certificates. The JSON format applies to fault bodies;
    /// the certificates themselves are returned as raw streams.
    /// </summary>
    [ServiceContract]
    public interface IConnectorService
    {

        /// <summary>
        /// Returns the user´s client certificate as a .p12 container secured by the user´s password.
        ///
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="pfxPassword"></param>
        /// <returns>container as stream named as &lt;phoneUser>.p12</returns>
        [OperationContract]
        [Description("Returns client connector certificate of the user. The certificate will be delivered in a " +
                     "Pkcs12 container secured by the given password.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "{userId}/clientcertificate?pfxPassword={pfxPassword}")]
        Stream GetConnectorClientCertificate(string userId, string pfxPassword);

        /// <summary>
        /// Checks wether a client certificate with a given thumbprint is known to the server.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="thumbprint">SHA1 over the DER encoded X509v3 certificate</param>
        /// <returns>OK if known; otherwise WebFaultException with status code NotFound (404)</returns>
        [OperationContract]
        [Description("Returns whether the client certificate is known by thumbprint.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "{userId}/clientcertificate/check?thumbprint={thumbprint}")]
        void CheckClientCertificate(string userId, string thumbprint);

        /// <summary>
        /// Gets the administative client certificate for the user authenticated (can only be called by an administrator).
        /// </summary>
        /// <param name="pfxPassword">The PFX password.</param>
        /// <returns>administrative client certificate</returns>
        [OperationContract]
        [Description("Returns client connector certificate for administrative access. The certificate will " +
                     "be delivered in a Pkcs12 container secured by the given password.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "/clientcertificate?pfxPassword={pfxPassword}")]
        Stream GetConnectorAdminClientCertificate(string pfxPassword);
    }
}
