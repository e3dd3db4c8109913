/*
 * Serves certificate downloads as password-protected PKCS#12 streams, picking the builder from the
 * requested file name and extension. GetRequestedCertificate tries three public matchers in turn;
 * each returns null unless its exact name and "p12" match, and then calls a private builder. The
 * HTTPS root builder re-wraps certificates read from global config. The client builder joins a
 * user's key and certificate with the connector root certificate. The server builder re-wraps the
 * connector server certificates. All builders save with the shared SecureRandom, and the connector
 * builders turn every failure into a WebFaultException.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Web.Controller;
using Newtonsoft.Json;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.WebServices.WCFUtils;
using WCFUtils = RenviLix.WebServices.WCFUtils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.ServiceModel.Web;
using System.Web;

namespace RenviLix.RestServices
{
    /// <summary>
    /// Holds only static members; the shared state is the SecureRandom and trace source at the
    /// bottom of the class.
    /// </summary>
    public class ProvisioningCertificates
    {
        public static Stream GetRequestedCertificate(string filename, string ext, SDcfPrincipal principal, Dictionary<string, string> parameters)
        {
            // The three matchers check distinct file names, so at most one can return a stream.
            // For example, "trustedrootcertificates.p12" with no root cert configured yields null
            // here, and the other two also return null because the name doesn't match, so the
            // caller gets null.
            var stream = GetHttpsRootCertificate(filename, ext, principal, parameters);
            stream = stream ?? GetConnectorClientCertificate(filename, ext, principal, parameters);
            return stream ?? GetConnectorServerCertificate(filename, ext, principal, parameters);
        }
        /// <summary>
        /// Placeholder to trigger return of temporary generated https root cert file
        /// </summary>
        public static Stream GetHttpsRootCertificate(string filename, string ext, SDcfPrincipal principal, Dictionary<string, string> parameters)
        {
            string salt;
            // Equals is an ordinal, case-sensitive compare, so "TrustedRootCertificates" or "P12"
            // returns null, and a null filename or ext throws before any check.
            if (!filename.Equals("trustedrootcertificates") || !ext.Equals("p12"))
            {
                return null;
            }
            else if (!parameters.TryGetValue("salt", out salt))
            {
                // With no salt the export password is the PIN alone; with salt "ab" and PIN "1234"
                // it becomes "ab1234".
                salt = String.Empty;
            }
            return GetHttpsRootCertificate(salt, principal.Pin);
        }

        /// <summary>
        /// Matches only "sipsclientcertificates.p12"; the user id taken from the principal picks
        /// which stored client certificate is exported.
        /// </summary>
        public static Stream GetConnectorClientCertificate(string filename, string ext, SDcfPrincipal principal, Dictionary<string, string> parameters)
        {
            if (!filename.Equals("sipsclientcertificates") || !ext.Equals("p12"))
            {
                return null;
            }
            else if (parameters.TryGetValue("salt", out string salt))
            {
                salt = salt + principal.Pin;
            }
            else
            {
                salt = principal.Pin;
            }
            // The principal's PIN becomes the password of the returned PKCS#12 file.
            return GetConnectorClientCertificate(principal.GetIpPbxUserID(), principal.Pin);
        }

        /// <summary>
        /// Matches only "sipsservercertificates.p12"; the server certificate isn't tied to the
        /// user, but the PIN still protects the output.
        /// </summary>
        public static Stream GetConnectorServerCertificate(string filename, string ext, SDcfPrincipal principal, Dictionary<string, string> parameters)
        {
            if (!filename.Equals("sipsservercertificates") || !ext.Equals("p12"))
            {
                return null;
            }
            else if (parameters.TryGetValue("salt", out string salt))
            {
                salt = salt + principal.Pin;
            }
            else
            {
                salt = principal.Pin;
            }
            return GetConnectorServerCertificate(principal.GetIpPbxUserID(), principal.Pin);
        }

        private static Stream GetHttpsRootCertificate(string salt, string password)
        {
            var encodePassword = salt + password;
            // The "as byte[]" cast gives null when the stored item isn't a byte array, which is
            // handled the same as an empty value.
            var clientCertificateBytes = new DMGlobalConfig().ReadGlobalConfigItem("DCF", "System", "HttpsRootCert", new byte[0], false) as byte[];
            if (clientCertificateBytes == null || clientCertificateBytes.Length == 0)
            {
                return null; // No connector certificates were found
            }

            X509Certificate2Collection clientCertificates = new X509Certificate2Collection();
            // Exportable is requested at import so the certificates can be read back out for
            // conversion to BouncyCastle objects below.
            clientCertificates.Import(clientCertificateBytes, "", X509KeyStorageFlags.Exportable);

            List<X509Certificate2> clientCertificatesList = new List<X509Certificate2>();

            if (clientCertificates.Count > 0)
            {
                foreach (X509Certificate2 certificate in clientCertificates)
                {
                    clientCertificatesList.Add(certificate);
                }
            }

            Pkcs12StoreBuilder clientBuilder = new Pkcs12StoreBuilder();
            clientBuilder.SetUseDerEncoding(true);
            // Certificate bags and key bags are both encrypted with PBE SHA-1 3-key TripleDES CBC,
            // matching the other two builders.
            clientBuilder.SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc);
            clientBuilder.SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc);
            var clientPkcs12Store = clientBuilder.Build();

            foreach (X509Certificate2 csCertificate in clientCertificates)
            {
                // Only public certificates are copied, each under its FriendlyName as alias, so
                // certificates sharing a friendly name end up under one alias.
                clientPkcs12Store.SetCertificateEntry(csCertificate.FriendlyName, new X509CertificateEntry(Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(csCertificate)));
            }
            MemoryStream s = new MemoryStream();
            clientPkcs12Store.Save(s, encodePassword.ToCharArray(), _random);
            // Rewinds the stream so the caller reads the PKCS#12 data from the start.
            s.Position = 0;
            return s;
        }

        private static Stream GetConnectorClientCertificate(int userId, string pfxPassword)
        {
            try
            {
                ClassTrace.TraceInfo("GetConnectorClientCertificate", "(UserId: {0})",
                    userId);

                var dataAdapter = new UserDataAdapter();
                string certificateThumbprint = dataAdapter.GetUserCertificateThumbprint(userId);

                // This fault is thrown inside the try, so the catch at the end logs it and
                // rebuilds it through SDiagnostics.HandleException before rethrowing.
                if (string.IsNullOrEmpty(certificateThumbprint))
                {
                    ClassTrace.TraceError("GetConnectorClientCertificate", "No client certificate for UserId: {0})", userId);
                    var faultUser = WCFUtils.SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, String.Format("No client certificate for UserId: {0})", userId));
                    throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(faultUser, faultUser.HttpStatusCode);
                }

                var certificateDataAdapter = new CertificateDataAdapter();
                var certificateData = certificateDataAdapter.GetCertificateDataByThumbprint(certificateThumbprint);
                // A null array here throws, and the catch below turns that into a fault like any
                // other error.
                if (certificateData.Length == 0)
                {
                    ClassTrace.TraceError("GetConnectorClientCertificate", "No client certificate for UserId: {0})", userId);
                    var faultUser = WCFUtils.SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, String.Format("No client certificate for UserId: {0})", userId));
                    throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(faultUser, faultUser.HttpStatusCode);
                }
                // The root certificate comes from the remote connector settings, not from the
                // global config item used for the HTTPS root file.
                string serverCertificateThumbprint = new RemoteConnectorDataAdapter().GetRootTumbprint();
                if (string.IsNullOrEmpty(serverCertificateThumbprint))
                {
                    ClassTrace.TraceError("GetConnectorClientCertificate", "No root certificate thumbprint found!");
                    var wc = WebOperationContext.Current;
                    var fault = WCFUtils.SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, "No root certificate thumbprint found!");
                    throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(fault, fault.HttpStatusCode);
                }

                var rootCertificateData = certificateDataAdapter.GetCertificateDataByThumbprint(serverCertificateThumbprint);

                if (rootCertificateData.Length == 0)
                {
                    ClassTrace.TraceError("GetConnectorClientCertificate", "No root certificate found!");
                    var wc = WebOperationContext.Current;
                    var fault = WCFUtils.SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, "No root certificate found!");
                    throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(fault, fault.HttpStatusCode);
                }

                Org.BouncyCastle.Pkcs.X509CertificateEntry rootCertificate = null;
                Org.BouncyCastle.Pkcs.AsymmetricKeyEntry key = null;
                string keyAlias = null;
                Pkcs12Store store = null;

                using (var rootStream = new MemoryStream(rootCertificateData))
                {
                    // Both stored PKCS#12 blobs are opened with the same connector password, not
                    // with the user's PIN.
                    store = new Pkcs12Store(rootStream, RemoteConnectorDataAdapter.ServerAndClientPassword.ToArray());
                }

                ClassTrace.TraceInfo("GetConnectorClientCertificate", "Number of aliases in root cert PKCS for UserId: {0}, #aliases: {1})", userId, store.Count);

                // Takes the first certificate entry in alias order as the root and ignores any key
                // the root store holds.
                foreach (string currentAlias in store.Aliases)
                {
                    if (store.IsCertificateEntry(currentAlias))
                    {
                        rootCertificate = store.GetCertificate(currentAlias);
                        break;
                    }
                }

                X509CertificateEntry userCertificate = null;
                // Clears the reference so the next block loads the user's store into the same
                // variable.
                store = null;

                using (var stream = new MemoryStream(certificateData))
                {
                    store = new Pkcs12Store(stream, RemoteConnectorDataAdapter.ServerAndClientPassword.ToArray());
                }

                ClassTrace.TraceInfo("GetConnectorClientCertificate", "No of aliases in PKCS for UserId: {0}, #aliases: {1})", userId, store.Count);

                // Doesn't stop early, so if several certificate or key entries exist, the last one
                // seen wins.
                foreach (string currentAlias in store.Aliases)
                {
                    if (store.IsCertificateEntry(currentAlias))
                    {
                        userCertificate = store.GetCertificate(currentAlias);
                        ClassTrace.TraceInfo("GetConnectorClientCertificate", "Found cert entry for UserId: {0}, alias: {1})", userId, currentAlias);

                    }
                    if (store.IsKeyEntry(currentAlias))
                    {
                        keyAlias = currentAlias;
                        key = store.GetKey(currentAlias);
                        ClassTrace.TraceInfo("GetConnectorRootCertificate", "Found key entry for UserId: {0}, alias: {1})", userId, currentAlias);
                    }
                }

                // All four parts are needed to build a key entry with a chain; the SystemException
                // raised here is caught below and turned into a fault.
                if (userCertificate == null || key == null || rootCertificate == null || string.IsNullOrEmpty(keyAlias))
                {
                    throw new SystemException("Certificate in database is invalid.");
                }

                Pkcs12StoreBuilder builder = new Pkcs12StoreBuilder();
                builder.SetUseDerEncoding(true);
                builder.SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc);
                builder.SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc);
                var pkcs12Store = builder.Build();
                // Writes a single key entry whose chain lists the user certificate first, then the
                // root, so the output holds one private key and two certificates.
                pkcs12Store.SetKeyEntry(keyAlias, key, new[] { userCertificate, rootCertificate });

                var s = new MemoryStream();
                // The new file is encrypted with the caller's PIN; the connector password used to
                // open the stored blobs isn't carried over.
                pkcs12Store.Save(s, pfxPassword.ToCharArray(), _random);
                ClassTrace.TraceVerbose("GetConnectorClientCertificate", "Returning x509 cert: {0}, Serial: {1}", userCertificate.Certificate.SubjectDN,
                    userCertificate.Certificate.SerialNumber);

                s.Position = 0;
                return s;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetConnectorClientCertificate", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                // HandleException chooses the fault and its HttpStatusCode, so callers see
                // whatever status it maps the exception to, including the 404 faults thrown above.
                var fault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(fault, fault.HttpStatusCode);
            }
        }


        private static Stream GetConnectorServerCertificate(int userId, string pfxPassword)
        {

            try
            {
                ClassTrace.TraceInfo("GetConnectorServerCertificate", "(UserId: {0})",
                    userId);

                // The server certificate is found only through the thumbprint stored in the remote
                // connector settings; the userId is used just for tracing.
                string serverCertificateThumbprint = new RemoteConnectorDataAdapter().GetServerTumbprint();
                if (string.IsNullOrEmpty(serverCertificateThumbprint))
                {
                    ClassTrace.TraceError("GetConnectorServerCertificate", "No server certificate thumbprint found!");
                    var wc = WebOperationContext.Current;
                    var fault = WCFUtils.SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, "No server certificate thumbprint found!");
                    throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(fault, fault.HttpStatusCode);
                }

                var dataAdapter = new CertificateDataAdapter();

                var certificateData = dataAdapter.GetCertificateDataByThumbprint(serverCertificateThumbprint);
                if (certificateData.Length == 0)
                {
                    ClassTrace.TraceError("GetConnectorServerCertificate", "No server certificate found!");
                    var wc = WebOperationContext.Current;
                    var fault = WCFUtils.SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.NotFound, "No server certificate found!");
                    throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(fault, fault.HttpStatusCode);
                }

                X509Certificate2Collection serverCertificates = new X509Certificate2Collection();
                // The stored blob is opened with the shared connector password and Exportable so
                // each certificate can be converted.
                serverCertificates.Import(certificateData, RemoteConnectorDataAdapter.ServerAndClientPassword, X509KeyStorageFlags.Exportable);

                Pkcs12StoreBuilder serverBuilder = new Pkcs12StoreBuilder();
                serverBuilder.SetUseDerEncoding(true);
                serverBuilder.SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc);
                serverBuilder.SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc);
                var serverPkcs12Store = serverBuilder.Build();

                // Only certificates are copied, each under its FriendlyName, so the output file
                // carries no private key even if the stored blob has one.
                foreach (X509Certificate2 csCertificate in serverCertificates)
                {
                    serverPkcs12Store.SetCertificateEntry(csCertificate.FriendlyName, new X509CertificateEntry(Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(csCertificate)));
                    ClassTrace.TraceVerbose("GetConnectorClientCertificate", "Returning x509 cert: {0}, Serial: {1}", csCertificate.SubjectName, csCertificate.SerialNumber);

                }

                var s = new MemoryStream();
                // The output is protected with the caller's PIN and rewound before it is returned.
                serverPkcs12Store.Save(s, pfxPassword.ToCharArray(), _random);
                s.Position = 0;
                return s;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetConnectorClientCertificate", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                var fault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<IpPbx.Web.Model.WebApiFault>(fault, fault.HttpStatusCode);
            }
        }


        /// <summary>
        /// One SecureRandom is shared by every Save call to generate the PKCS#12 salts.
        /// </summary>
        private static readonly SecureRandom _random = new SecureRandom();
        /// <summary>
        /// Trace source for the Rest module, shared by all methods of this class.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Rest, typeof(ProvisioningCertificates));

    }
}
