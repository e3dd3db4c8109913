/*
 * Exposes three REST operations for connector clients. Two of them export a stored X509 client
 * certificate as a password-protected PFX byte stream, and the third compares a caller-supplied
 * thumbprint with the one stored for a user. Each operation first records the call and checks the
 * caller's rights before it touches certificate data: per user through
 * UserService.CheckAccessRights, or by role through CalleNex. Errors reach the client as
 * WebFaultException<WebApiFault> carrying an HTTP status. The two export methods rethrow faults
 * they built themselves unchanged, and they let SDiagnostics.HandleException map every other
 * exception.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.WebServices.WCFUtils;
using SwaggerWcf.Attributes;

namespace RenviLix.RestServices
{
    /// <summary>
    /// The connector service provides functions that are used by the outlook or upload connector.
    /// </summary>
    [ServiceBehavior(
        IncludeExceptionDetailInFaults = false,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single,
        MaxItemsInObjectGraph = 2147483647)]
    [SwaggerWcf("/ippbx/client/v1.0/connector")]
    public class ConnectorService : Interfaces.IConnectorService
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.RestServiceModule, typeof(ConnectorService));

        /// <summary>
        /// These are the only roles accepted by the admin certificate export, checked through
        /// CalleNex.AssertCallingPrincipalRole before any certificate is read.
        /// </summary>
        private static readonly BuildInRoles[] adminCertAccessRoles =
        {
            BuildInRoles.AdministratorCert
        };

        /// <summary>
        /// Returns the client connector certificate to the requester as Stream (application/octet-binary).
        /// If no client connector certificate was found, an 404 http error will be sent to the client.
        /// </summary>
        /// <returns>Stream</returns>
        [SwaggerWcfTag("Connector")]
        [SwaggerWcfHeader("Authorization", required: true, defaultValue: "bearer ")]
        public Stream GetConnectorClientCertificate(string userIdString, string pfxPassword)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetConnectorClientCertificate");

                int userId;
                // Converts the string id into userId and checks that the caller may act for that
                // user; if it throws, the generic catch turns the exception into a fault.
                UserService.CheckAccessRights(userIdString, out userId);
                ClassTrace.TraceInfo("GetConnectorClientCertificate", "(UserID: {0})", userId);
                var certificateAdapter = new RemoteConnectorDataAdapter();
                // A null result means no certificate is stored for this user, which leads to the
                // 404 path below.
                X509Certificate2 connectorClientCert = certificateAdapter.GetClientCertificate(userId);
                if (connectorClientCert != null)
                {
                    ClassTrace.TraceVerbose("GetConnectorClientCertificate", "Returning x509 cert: {0}, Thumbprint: {1}", connectorClientCert.Subject, connectorClientCert.Thumbprint);
                    // Export with X509ContentType.Pfx yields PKCS#12 bytes protected by
                    // pfxPassword, and WCF writes the stream from position 0 as the response body.
                    return new MemoryStream(connectorClientCert.Export(X509ContentType.Pfx, pfxPassword))
                    {
                        Position = 0
                    };
                }

                ClassTrace.TraceInfo("GetConnectorClientCertificate", "No client connector certificate found");
                // This 404 fault is thrown inside the try, so the first catch below passes it
                // through instead of rebuilding it.
                var invalidMacAddressFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "No client connector certificate found");
                throw new WebFaultException<WebApiFault>(invalidMacAddressFault, invalidMacAddressFault.HttpStatusCode);
            }
            catch (WebFaultException<WebApiFault>)
            {
                // Rethrowing keeps the deliberate status, such as the 404, rather than letting the
                // generic handler choose another one.
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetConnectorClientCertificate", "Failed with {0}", e.Message);
                // For any other exception, SDiagnostics.HandleException picks the WebApiFault and
                // the HTTP status sent back.
                var webApiFault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Returns the admin client connector certificate to the requester as Stream (application/octet-binary).
        /// </summary>
        /// <returns>Stream</returns>
        [SwaggerWcfTag("Connector")]
        [SwaggerWcfHeader("Authorization", required: true, defaultValue: "bearer ")]
        public Stream GetConnectorAdminClientCertificate(string pfxPassword)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetConnectorClientCertificate");
                // A role check replaces the per-user check here, and no user id is involved.
                CalleNex.AssertCallingPrincipalRole(adminCertAccessRoles);

                ClassTrace.TraceInfo("GetConnectorClientCertificate", "()");
                var certificateAdapter = new RemoteConnectorDataAdapter();
                // The parameterless overload is used because the admin certificate belongs to no
                // particular user.
                X509Certificate2 connectorClientCert = certificateAdapter.GetClientCertificate();
                if (connectorClientCert != null)
                {
                    ClassTrace.TraceVerbose("GetConnectorClientCertificate", "Returning x509 cert: {0}, Thumbprint: {1}", connectorClientCert.Subject, connectorClientCert.Thumbprint);
                    return new MemoryStream(connectorClientCert.Export(X509ContentType.Pfx, pfxPassword))
                    {
                        Position = 0
                    };
                }

                ClassTrace.TraceInfo("GetConnectorClientCertificate", "No client connector certificate found");
                var invalidMacAddressFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "No client connector certificate found");
                throw new WebFaultException<WebApiFault>(invalidMacAddressFault, invalidMacAddressFault.HttpStatusCode);
            }
            catch (WebFaultException<WebApiFault>)
            {
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetConnectorClientCertificate", "Failed with {0}", e.Message);
                var webApiFault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Check whether the client connector certificate with the given userId and thumbprint 
        /// is registered in the switch database or not
        /// </summary>
        /// <param name="userIdString"></param>
        /// <param name="thumbprint"></param>
        [SwaggerWcfTag("Connector")]
        [SwaggerWcfHeader("Authorization", required: true, defaultValue: "bearer ")]
        public void CheckClientCertificate(string userIdString, string thumbprint)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "CheckClientCertificate");
                int userId;
                UserService.CheckAccessRights(userIdString, out userId);

                ClassTrace.TraceInfo("CheckClientCertificate", "(UserID: {0})", userId);

                string certThumbprint = string.Empty;
                bool certificateExists = false;
                var userDm = new DMUser();
                // GetThumbprint sets both out values; certificateExists is false when the user has
                // no stored certificate.
                userDm.GetThumbprint(userId, out certThumbprint, out certificateExists);

                // The comparison ignores case (the third argument is true), so "AB12" and "ab12"
                // match; a missing certificate and a differing thumbprint both yield 410 Gone
                // rather than a fault.
                if (certificateExists && string.Compare(certThumbprint, thumbprint, true) == 0)
                {
                    ClassTrace.TraceInfo("CheckClientCertificate", "Client connector certificate found");
                    // The operation returns void, so the outcome is carried only by the response
                    // status code.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                }
                else
                {
                    ClassTrace.TraceInfo("CheckClientCertificate", "No client connector certificate found");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Gone;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CheckClientCertificate", "Failed with {0}", e.Message);
                var webApiFault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }
    }
}
