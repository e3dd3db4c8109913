using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using IpPbx.Certificate;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Entities;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;

namespace IpPbx.Configuration.Controller.Adapter
{
  /// <summary>Data adapter for the remote connector configuration and its certificates.<br />
  /// Provides strongly typed access to the RemoteConnector database tables.</summary>
  public class RemoteConnectorDataAdapter : Common.Controller, IRemoteConnectorProvider, IRemoteConnectorCertProvider
  {
    /// <summary>Class tracer.</summary>
    static STraceInfo ClassTrace = new STraceInfo(TraceModules.Controller, typeof(RemoteConnectorDataAdapter));

    /// <summary>Password for server and client certificate.</summary>
    static string _ServerAndClientPassword = string.Empty;

    /// <summary>salt for creation of key.</summary>
    static byte[] _Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

    /// <summary>Standard constructor of the data adapter, used for the standard database context.</summary>
    public RemoteConnectorDataAdapter() {
    } // RemoteConnectorDataAdapter

    /// <summary>
    /// Constructor to create the data adapter for a given database connection string.
    /// </summary>
    public RemoteConnectorDataAdapter(string connectionString)
      : base(connectionString) {
    } // RemoteConnectorDataAdapter

    /// <summary>Gets the password for server and client certificate.</summary>
    public static string ServerAndClientPassword {
      // Lazily derived on first read. If no root thumbprint is stored yet, the field stays empty,
      // so every later read queries the database again until a root exists.
      get {
        if(string.IsNullOrEmpty(_ServerAndClientPassword)) {
          RemoteConnectorDataAdapter remoteService = new RemoteConnectorDataAdapter();
          // A fresh adapter is used because this getter is static and has no connection string of
          // its own, so it always reads through the standard database context.
          SetRootThumbprintAsServerAndClientPassword(remoteService.GetRootTumbprint());
        }

        return _ServerAndClientPassword;
      } // get
    } // ServerAndClientPassword

    /// <summary>Sets root thumbprint as password for server and client certificate.</summary>
    /// <param name="thumbprint">The thumbprint.</param>
    static void SetRootThumbprintAsServerAndClientPassword(string thumbprint) {
      // if no thumbprint exists no action
      if(string.IsNullOrEmpty(thumbprint)) {
        // The previous password is kept when the thumbprint is empty. Deleting the root therefore
        // does not clear the cached server and client password.
        return;
      }

      // secretkey needs thumbprint as password-base and the salt
      using(Rfc2898DeriveBytes pbkdb = new Rfc2898DeriveBytes(thumbprint, _Salt, 997)) {
        // set key as password
        _ServerAndClientPassword = Convert.ToBase64String(pbkdb.GetBytes(32));
      }
    } // SetRootThumbprintAsServerAndClientPassword

    /// <summary>
    /// Gets the remote connector config.
    /// </summary>
    /// <returns></returns>
    public RemoteConnectorConfig GetRemoteConnectorConfig() {
      return GetRemoteConnectorConfig(true, false);
    } // GetRemoteConnectorConfig

    /// <summary>Gets the remote connector configuration.</summary>
    /// <returns>Remote connector configuration.</returns>
    public RemoteConnectorConfig GetRemoteConnectorConfig(bool autoCreate) {
      return GetRemoteConnectorConfig(autoCreate, false);
    } // GetRemoteConnectorConfig

    /// <summary>
    /// Gets the remote connector config.
    /// </summary>
    /// <returns></returns>
    public RemoteConnectorConfig GetRemoteConnectorConfigforTransport() {
      return GetRemoteConnectorConfig(true, true);
    } // GetRemoteConnectorConfigforTransport

    /// <summary>Gets the remote connector configuration.</summary>
    /// <param name="autocreate">if set to <c>true</c> [autocreate].</param>
    /// <param name="removeProxy">If <c>true</c> a clone of original instance returned with removed Proxies.</param>
    /// <returns>Remote connector configuration.</returns>
    RemoteConnectorConfig GetRemoteConnectorConfig(bool autocreate, bool removeProxy) {
      try {
        using(IpPbxContext context = CreateContext()) {
          // Change tracking is switched off because this path only reads and never calls
          // SaveChanges.
          context.Configuration.AutoDetectChangesEnabled = false;
          // Only the first row with a positive Id is read, so the table is treated as holding a
          // single configuration row.
          RemoteConnectorConfig remoteConnectorConfig = context.RemoteConnectorConfig
            .Where(x => x.Id > 0)
            .Include(x => x.AuthenticationEndpoint)
            .Include(x => x.AuthenticationFallbackEndpoint)
            .Include(x => x.ConnectorEndpoint)
            .Include(x => x.ConnectorFallbackEndpoint).FirstOrDefault();

          // if no entry exists autocreate if set
          if(remoteConnectorConfig == null && autocreate) {
            // The default built here is never added to the context or saved. The caller has to
            // save it through SaveRemoteConnectorConfig to make it persistent.
            return new RemoteConnectorConfig() {
              CertificateMode = CertificateMode.Sdk,
              SystemManagedCertificateSecurity = false,
              Enabled = false
            };
          }

          // if exists and proxies should be removed clone
          if(removeProxy && remoteConnectorConfig != null) {
            // With proxy creation off, ToObject returns plain entity instances. These can be
            // serialized for transport without lazy-loading proxies or the context behind them.
            context.Configuration.ProxyCreationEnabled = false;
            // CurrentValues.ToObject copies only scalar properties, so the navigation endpoints
            // come back empty and are copied one by one below.
            RemoteConnectorConfig configClone = context.Entry(remoteConnectorConfig).CurrentValues.ToObject() as RemoteConnectorConfig;
            if(configClone != null) {
              // Each endpoint is checked for null because every endpoint reference is optional.
              // Calling context.Entry on null would throw.
              configClone.AuthenticationEndpoint = remoteConnectorConfig.AuthenticationEndpoint == null ? null : context.Entry(remoteConnectorConfig.AuthenticationEndpoint).CurrentValues.ToObject() as EndPoint;
              configClone.ConnectorEndpoint = remoteConnectorConfig.ConnectorEndpoint == null ? null : context.Entry(remoteConnectorConfig.ConnectorEndpoint).CurrentValues.ToObject() as EndPoint;
              configClone.AuthenticationFallbackEndpoint = remoteConnectorConfig.AuthenticationFallbackEndpoint == null ? null : context.Entry(remoteConnectorConfig.AuthenticationFallbackEndpoint).CurrentValues.ToObject() as EndPoint;
              configClone.ConnectorFallbackEndpoint = remoteConnectorConfig.ConnectorFallbackEndpoint == null ? null : context.Entry(remoteConnectorConfig.ConnectorFallbackEndpoint).CurrentValues.ToObject() as EndPoint;
            }

            return configClone;
          }

          return remoteConnectorConfig;
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetRemoteConnectorConfig

    /// <summary>
    /// Gets the system managed certificate security key.
    /// </summary>
    /// <returns></returns>
    public byte[] GetSystemManagedCertificateSecurityKey() {
      try {
        using(IpPbxContext context = CreateContext()) {
          context.Configuration.AutoDetectChangesEnabled = false;

          // This returns null when system managed certificate security is off or no configuration
          // row exists, so callers cannot tell those two cases apart.
          return context.RemoteConnectorConfig
            .Where(x => x.SystemManagedCertificateSecurity)
            .Select(x => x.SystemManagedCertificateSecurityKey).FirstOrDefault();
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetSystemManagedCertificateSecurityKey

    /// <summary>
    /// Gets the root tumbprint of certificate.
    /// </summary>
    /// <returns></returns>
    public string GetRootTumbprint() {
      try {
        using(IpPbxContext context = CreateContext()) {
          // This returns null when no configuration row exists.
          return context.RemoteConnectorConfig.Select(x => x.RootCertificateThumbprint).FirstOrDefault();
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetRootTumbprint

    /// <summary>
    /// Gets the server tumbprint of certificate.
    /// </summary>
    /// <returns></returns>
    public string GetServerTumbprint() {
      try {
        using(IpPbxContext context = CreateContext()) {
          return context.RemoteConnectorConfig.Select(x => x.ServerCertificateThumbprint).FirstOrDefault();
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetServerTumbprint

    /// <summary>
    /// Gets the client tumbprint of certificate.
    /// </summary>
    /// <returns></returns>
    public string GetClientTumbprint() {
      try {
        using(IpPbxContext context = CreateContext()) {
          return context.RemoteConnectorConfig.Select(x => x.ClientCertificateThumbprint).FirstOrDefault();
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetClientTumbprint

    /// <summary>Writes the remote connector configuration.</summary>
    /// <param name="config">Remote connector configuration.</param>
    /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
    public bool SaveRemoteConnectorConfig(RemoteConnectorConfig config) {
      try {
        using(IpPbxContext context = CreateContext()) {
          RemoteConnectorConfig remoteConnectorConfig = context.RemoteConnectorConfig
            .Include(x => x.AuthenticationEndpoint)
            .Include(x => x.AuthenticationFallbackEndpoint)
            .Include(x => x.ConnectorEndpoint)
            .Include(x => x.ConnectorFallbackEndpoint).FirstOrDefault();

          if(remoteConnectorConfig == null) {
            // On first save the passed instance itself is attached and inserted, including any
            // endpoints it references. Thumbprint validation and the password refresh are skipped
            // on this path.
            context.RemoteConnectorConfig.Add(config);
            return context.SaveChanges() > 0;
          }

          remoteConnectorConfig.Enabled = config.Enabled;
          remoteConnectorConfig.CertificateMode = config.CertificateMode;
          remoteConnectorConfig.RootCertificateThumbprint = config.RootCertificateThumbprint;
          remoteConnectorConfig.ServerCertificateThumbprint = config.ServerCertificateThumbprint;
          remoteConnectorConfig.ClientCertificateThumbprint = config.ClientCertificateThumbprint;
          remoteConnectorConfig.SystemManagedCertificateSecurity = config.SystemManagedCertificateSecurity;
          remoteConnectorConfig.SystemManagedCertificateSecurityKey = config.SystemManagedCertificateSecurityKey;
          // The endpoints are applied after the scalar fields. Each Apply method either removes,
          // attaches or updates an endpoint, depending on which side is null.
          ApplyAuthenticationEndpoint(context, config, remoteConnectorConfig);
          ApplyAuthenticationFallbackEndpoint(context, config, remoteConnectorConfig);
          ApplyConnectorEndpoint(context, config, remoteConnectorConfig);
          ApplyConnectorFallbackEndpoint(context, config, remoteConnectorConfig);
          // Validation runs before SaveChanges. A thumbprint with no stored certificate throws, so
          // nothing is written in that case.
          ValidateThumbprints(context, remoteConnectorConfig);
          // The cached password is refreshed right away, before the save is committed. If
          // SaveChanges then fails, the cache still holds the value derived from the new
          // thumbprint.
          SetRootThumbprintAsServerAndClientPassword(config.RootCertificateThumbprint);

          // This returns false when EF finds nothing changed, even though the call itself
          // succeeded.
          return context.SaveChanges() > 0;
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // SaveRemoteConnectorConfig

    /// <summary>Validates the certificates.</summary>
    /// <param name="context">The context.</param>
    /// <param name="config">The config.</param>
    /// <exception cref="System.ComponentModel.DataAnnotations.ValidationException"><c>ValidationException</c>.</exception>
    void ValidateThumbprints(IpPbxContext context, RemoteConnectorConfig config) {
      // nothing to do if thumbprint is not used
      if(config.CertificateMode != CertificateMode.Sdk) {
        // Thumbprints are only checked against stored certificates in Sdk mode. Any other mode
        // accepts any thumbprint string.
        return;
      }

      // An empty thumbprint counts as "not set" and passes validation.
      if(!string.IsNullOrEmpty(config.RootCertificateThumbprint)) {
        if(!context.Certificates.Any(c => c.CertificateThumbprint == config.RootCertificateThumbprint)) {
          throw new System.ComponentModel.DataAnnotations.ValidationException("No certificate exists for RootCertificateThumbprint '" + config.RootCertificateThumbprint + "'");
        }
      }

      if(!string.IsNullOrEmpty(config.ServerCertificateThumbprint)) {
        if(!context.Certificates.Any(c => c.CertificateThumbprint == config.ServerCertificateThumbprint)) {
          throw new System.ComponentModel.DataAnnotations.ValidationException("No certificate exists for ServerCertificateThumbprint '" + config.ServerCertificateThumbprint + "'");
        }
      }

      if(!string.IsNullOrEmpty(config.ClientCertificateThumbprint)) {
        if(!context.Certificates.Any(c => c.CertificateThumbprint == config.ClientCertificateThumbprint)) {
          throw new System.ComponentModel.DataAnnotations.ValidationException("No certificate exists for ClientCertificateThumbprint '" + config.ClientCertificateThumbprint + "'");
        }
      }
    } // ValidateThumbprints

    /// <summary>
    /// Creates the server and client certificates and saves them encrypted in database.
    /// Overwrites certificates when they exist.
    /// </summary>
    /// <param name="password">The password of server certificates.</param>
    /// <param name="root">Create root certificate.</param>
    /// <param name="server">Create server certificate.</param>
    /// <param name="client">Create client certificate.</param>
    /// <returns>CertificateChangeInfo</returns>
    public CertificateChangeInfo CreateNewCertificates(string password, bool root, bool server, bool client) {
      try {
        using(IpPbxContext context = CreateContext()) {
          CertificateChangeInfo certificateChangeInfo = new CertificateChangeInfo();

          RemoteConnectorConfig config = context.RemoteConnectorConfig
            .Include(x => x.AuthenticationEndpoint)
            .Include(x => x.AuthenticationFallbackEndpoint)
            .Include(x => x.ConnectorEndpoint)
            .Include(x => x.ConnectorFallbackEndpoint).FirstOrDefault();

          // When no configuration row exists, one is created so that the new thumbprints have
          // somewhere to be stored. It is inserted by the SaveChanges call below.
          if(config == null) {
            config = new RemoteConnectorConfig();
            context.RemoteConnectorConfig.Add(config);
          }

          // first create root, since it also deletes server and client
          if(root) {
            // The root has to come first. Creating it deletes the old server and client
            // certificates, and later steps read the new root from changeInfo and sign with it.
            CreateRootCertificate(context, config, password, certificateChangeInfo);
            ClassTrace.Trace("CreateNewCertificates", "New root certificate: {0}", certificateChangeInfo.NewRootThumbprint);
          }

          if(server) {
            // This runs only after a possible root creation, so the server certificate is exported
            // with a password derived from the new root thumbprint.
            CreateServerCertificate(context, config, password, certificateChangeInfo);
            ClassTrace.Trace("CreateNewCertificates", "New server certificate: {0}", certificateChangeInfo.NewServerThumbprint);
          }

          if(client) {
            CreateClientCertificate(context, config, password, certificateChangeInfo);
            ClassTrace.Trace("CreateNewCertificates", "New client admin certificate: {0}", certificateChangeInfo.NewClientThumbprint);
          }

          // This returns null rather than an empty change info when SaveChanges reports no rows
          // written, for example when all three flags are false.
          if(context.SaveChanges() > 0) {
            return certificateChangeInfo;
          }

          return null;
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // CreateNewCertificates

    /// <summary>Creates the user client certificate.</summary>
    /// <param name="userId">The user identifier.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="password">The password.</param>
    /// <param name="newThumbprint">New thumbprint.</param>
    /// <param name="oldThumbprint">Old thumbprint.</param>
    /// <returns>
    ///   <c>true</c> if successful, <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="UserCertificateException"></exception>
    public bool CreateUserClientCertificate(int userId, string userName, string password, out string newThumbprint, out string oldThumbprint) {
      try {
        // The out parameters are set before anything can fail, so they hold empty strings whenever
        // the method returns false.
        newThumbprint = string.Empty;
        oldThumbprint = string.Empty;

        using(IpPbxContext context = CreateContext()) {
          User user = context.Users.FirstOrDefault(u => u.UserID == userId);
          if(user == null) {
            return false;
          }

          // if thumbprint exists remove first
          IpPbx.Configuration.Controller.Model.Certificate oldCertificate = context.Certificates.FirstOrDefault(c => c.CertificateThumbprint == user.CertificateThumbprint);
          // The user's previous certificate row is removed in the same context, so it is only
          // deleted together with the save of the new one.
          if(oldCertificate != null) {
            // The old thumbprint is returned lower-cased, while the new one keeps the case that
            // X509Certificate2.Thumbprint gives, which is upper-case hex.
            oldThumbprint = oldCertificate.CertificateThumbprint.ToLower(CultureInfo.InvariantCulture);
            context.Certificates.Remove(oldCertificate);
          }

          string rootThumbprint = context.RemoteConnectorConfig.Select(x => x.RootCertificateThumbprint).FirstOrDefault();
          // Here the caller's password is used to open the root, while the user certificate below
          // is exported with ServerAndClientPassword. The two are separate secrets.
          X509Certificate2 root = GetCertificate(context, rootThumbprint, password);
          if(root == null) {
            // Returning here leaves the pending removal of the old certificate unsaved, because
            // the context is disposed without SaveChanges.
            return false;
          }

          X509CertGenerator certGenerator = new X509CertGenerator();
          certGenerator.SetDistinguishedNames(userName, string.Empty, string.Empty, string.Empty, SResourceManager.Localize(SStringResources.UserCertificateClientDisplayName), string.Empty, null);
          X509Certificate2 client = certGenerator.CreateClientCert(root, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
          newThumbprint = client.Thumbprint;
          IpPbx.Configuration.Controller.Model.Certificate newCertificate = new IpPbx.Configuration.Controller.Model.Certificate {
            CertificateThumbprint = newThumbprint,
            CertificateData = client.Export(X509ContentType.Pfx, ServerAndClientPassword)
          };

          context.Certificates.Add(newCertificate);
          user.CertificateThumbprint = newThumbprint;
          context.SaveChanges();

          return !string.IsNullOrEmpty(newThumbprint);
        }
      }
      catch(CryptographicException ex) {
        // Crypto failures, such as a wrong root password, are turned into a
        // UserCertificateException instead of going through HandleException.
        throw new UserCertificateException(ex);
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // CreateUserClientCertificate

    /// <summary>
    /// Deletes the certificates.
    /// </summary>
    /// <param name="root">if set to <c>true</c> [root].</param>
    /// <param name="server">if set to <c>true</c> [server].</param>
    /// <param name="client">if set to <c>true</c> [client].</param>
    /// <returns></returns>
    public CertificateChangeInfo DeleteCertificates(bool root, bool server, bool client) {
      try {
        using(IpPbxContext context = CreateContext()) {
          CertificateChangeInfo certificateChangeInfo = new CertificateChangeInfo();

          RemoteConnectorConfig config = context.RemoteConnectorConfig.FirstOrDefault();
          // When no configuration row exists, an empty one is created and saved, even though there
          // is nothing to delete.
          if(config == null) {
            config = new RemoteConnectorConfig();
            context.RemoteConnectorConfig.Add(config);
          }

          if(root) {
            DeleteRootCertificate(context, config, certificateChangeInfo);
          }

          if(server) {
            DeleteServerCertificate(context, config, certificateChangeInfo);
          }

          if(client) {
            DeleteClientCertificate(context, config, certificateChangeInfo);
          }

          // This returns null when nothing was removed or changed.
          if(context.SaveChanges() > 0) {
            return certificateChangeInfo;
          }

          return null;
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // DeleteCertificates

    /// <summary>Gets the root and server certificate.</summary>
    /// <param name="certificates">The certificates.</param>
    /// <returns><c>true</c> if root and server exists, <c>false</c> otherwise.</returns>
    public bool GetRootAndServerCertificate(out string certificates) {
      try {
        certificates = string.Empty;
        using(IpPbxContext context = CreateContext()) {
          RemoteConnectorConfig config = context.RemoteConnectorConfig.FirstOrDefault();
          if(config == null) {
            return false;
          }

          // Despite the method name, only the stored server entry is read. It contains the server
          // certificate together with the root, without the root's private key, as put together in
          // CreateServerCertificate.
          X509Certificate2Collection certificateData = GetServerCertificate(context, config);
          if(certificateData == null) {
            return false;
          }

          // The export happens without a password, so the Base64 result is a PFX with no password
          // protection.
          byte[] certificateBytes = certificateData.Export(X509ContentType.Pfx);
          if(certificateBytes != null) {
            certificates = Convert.ToBase64String(certificateBytes);
          }
        }

        return !string.IsNullOrEmpty(certificates);
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetRootAndServerCertificate

    /// <summary>Gets the client certificate.</summary>
    /// <returns>Certificate with their sensible content.</returns>
    public X509Certificate2 GetClientCertificate() {
      try {
        using(IpPbxContext context = CreateContext()) {

          RemoteConnectorConfig config = context.RemoteConnectorConfig.FirstOrDefault();
          if(config == null) {
            return null;
          }

          // Client certificates are always stored under the password derived from the root
          // thumbprint, never under a password the caller supplies.
          return GetCertificate(context, config.ClientCertificateThumbprint, ServerAndClientPassword);
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetClientCertificate
    
    /// <summary>Gets the client certificate for a user.</summary>
    /// <param name="userId">The user identifier.</param>
    /// <returns>Certificate of the user. Can be null if none exist.</returns>
    public X509Certificate2 GetClientCertificate(int userId) {
      try {
        using(IpPbxContext context = CreateContext()) {
          // read thumbprint
          string thumbprint = context.Users.Where(x => x.UserID == userId).Select(x => x.CertificateThumbprint).FirstOrDefault();
          if(string.IsNullOrEmpty(thumbprint)) {
            return null;
          }

          return GetCertificate(context, thumbprint, ServerAndClientPassword);
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetClientCertificate

    /// <summary>
    /// Gets the client certificate for a user as Base64 encoded string.
    /// </summary>
    /// <param name="userId">The user identifier.</param>
    /// <param name="certificate">User certificate.</param>
    /// <returns><c>true</c> if the user has a certificate, <c>false</c> otherwise.</returns>
    public bool GetClientCertificate(int userId, out string certificate) {
      try {
        using(IpPbxContext context = CreateContext()) {
          certificate = string.Empty;

          // read thumbprint
          string thumbprint = context.Users.Where(x => x.UserID == userId).Select(x => x.CertificateThumbprint).FirstOrDefault();

          // GetCertificate returns null when the thumbprint is null or empty, so a user with no
          // certificate ends up on the false path.
          X509Certificate2 client = GetCertificate(context, thumbprint, ServerAndClientPassword);
          if(client == null) {
            return false;
          }

          // As with the root and server export, this PFX is exported without a password.
          certificate = Convert.ToBase64String(client.Export(X509ContentType.Pfx));
          return !string.IsNullOrEmpty(certificate);
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // GetClientCertificate

    /// <summary>
    /// Gets the number of users which have a certificate.
    /// </summary>
    public int GetUserCertificateCount() {
      using(IpPbxContext context = CreateContext()) {
        // This counts only NULL thumbprints as "no certificate". Users whose thumbprint is an
        // empty string are still counted.
        return context.Users.Count(u => u.CertificateThumbprint != null);
      }
    } // GetUserCertificateCount

    /// <summary>
    /// Determines whether root certificate is available.
    /// </summary>
    public bool IsRootCertificateAvailable() {
      try {
        using(IpPbxContext context = CreateContext()) {
          // With no configuration row or a null thumbprint, the lookup compares against null and
          // normally finds no certificate.
          return CertitificateExists(context, context.RemoteConnectorConfig.Select(x => x.RootCertificateThumbprint).FirstOrDefault());
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // IsRootCertificateAvailable

    /// <summary>
    /// Determines whether server certificate is available.
    /// </summary>
    public bool IsServerCertificateAvailable() {
      try {
        using(IpPbxContext context = CreateContext()) {
          return CertitificateExists(context, context.RemoteConnectorConfig.Select(x => x.ServerCertificateThumbprint).FirstOrDefault());
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // IsServerCertificateAvailable

    /// <summary>
    /// Determines whether client certificate is available.
    /// </summary>
    public bool IsClientCertificateAvailable() {
      try {
        using(IpPbxContext context = CreateContext()) {
          return CertitificateExists(context, context.RemoteConnectorConfig.Select(x => x.ClientCertificateThumbprint).FirstOrDefault());
        }
      }
      catch(Exception ex) {
        throw HandleException(ex);
      }
    } // IsClientCertificateAvailable

    /// <summary>Deletes the root certificate and the root thumbprint.</summary>
    /// <param name="context">Database context.</param>
    /// <param name="config">Config, where thumbprint will be removed.</param>
    static void DeleteRootCertificate(IpPbxContext context, RemoteConnectorConfig config, CertificateChangeInfo certificateChangeInfo) {
      if(!string.IsNullOrEmpty(config.RootCertificateThumbprint)) {
        IpPbx.Configuration.Controller.Model.Certificate certificate = context.Certificates.FirstOrDefault(x => x.CertificateThumbprint == config.RootCertificateThumbprint);
        if(certificate != null) {
          context.Certificates.Remove(certificate);
        }

        // The old thumbprint is reported even when the matching certificate row was already
        // missing.
        certificateChangeInfo.OldRootThumbprint = config.RootCertificateThumbprint;
        config.RootCertificateThumbprint = string.Empty;
      }
    } // DeleteRootCertificate

    /// <summary>Deletes the server certificate and the server thumbprint.</summary>
    /// <param name="context">Database context.</param>
    /// <param name="config">Config, where thumbprint will be removed.</param>
    static void DeleteServerCertificate(IpPbxContext context, RemoteConnectorConfig config, CertificateChangeInfo certificateChangeInfo) {
      if(!string.IsNullOrEmpty(config.ServerCertificateThumbprint)) {
        IpPbx.Configuration.Controller.Model.Certificate certificate = context.Certificates.FirstOrDefault(x => x.CertificateThumbprint == config.ServerCertificateThumbprint);
        if(certificate != null) {
          context.Certificates.Remove(certificate);
        }

        // The server thumbprint is written into OldServerThumbprint, so the old root thumbprint
        // set just before it is kept when a root is recreated.
        certificateChangeInfo.OldServerThumbprint = config.ServerCertificateThumbprint;
        config.ServerCertificateThumbprint = string.Empty;
      }
    } // DeleteServerCertificate

    /// <summary>Deletes the client certificate and the client thumbprint.</summary>
    /// <param name="context">Database context.</param>
    /// <param name="config">Config, where thumbprint will be removed.</param>
    static void DeleteClientCertificate(IpPbxContext context, RemoteConnectorConfig config, CertificateChangeInfo certificateChangeInfo) {
      if(!string.IsNullOrEmpty(config.ClientCertificateThumbprint)) {
        IpPbx.Configuration.Controller.Model.Certificate certificate = context.Certificates.FirstOrDefault(x => x.CertificateThumbprint == config.ClientCertificateThumbprint);
        if(certificate != null) {
          context.Certificates.Remove(certificate);
        }

        // Clearing to an empty string rather than null keeps IsNullOrEmpty checks consistent with
        // the other delete methods.
        certificateChangeInfo.OldClientThumbprint = config.ClientCertificateThumbprint;
        config.ClientCertificateThumbprint = string.Empty;
      }
    } // DeleteClientCertificate

    /// <summary>Gets the server certificate private and public key.</summary>
    /// <param name="context">Datatbase context.</param>
    /// <param name="config">Connector configuration.</param>
    /// <returns>Certificate of server with private key.</returns>
    static X509Certificate2Collection GetServerCertificate(IpPbxContext context, RemoteConnectorConfig config) {
      IpPbx.Configuration.Controller.Model.Certificate root = context.Certificates.FirstOrDefault(x => x.CertificateThumbprint == config.ServerCertificateThumbprint);
      if(root == null) {
        return null;
      }

      X509Certificate2Collection serverCertificate = new X509Certificate2Collection();
      // Import fails with a CryptographicException if the root thumbprint changed after this entry
      // was exported, because the derived password no longer matches.
      serverCertificate.Import(root.CertificateData, ServerAndClientPassword, X509KeyStorageFlags.Exportable);
      foreach(X509Certificate2 certificate in serverCertificate) {
        // The root is recognized as the self-signed entry, where subject equals issuer. Every
        // other entry is labelled as the server certificate.
        certificate.FriendlyName = certificate.Subject.Equals(certificate.Issuer) ? "RootCertificate" : "ServerCertificate";
      }

      return serverCertificate;
    } // GetServerCertificate

    /// <summary>Gets the certificate.</summary>
    /// <param name="context">The context.</param>
    /// <param name="thumbprint">The thumbprint.</param>
    /// <param name="password">The password.</param>
    /// <returns>Sertificate of thumbprint.</returns>
    static X509Certificate2 GetCertificate(IpPbxContext context, string thumbprint, string password) {
      if(string.IsNullOrEmpty(thumbprint)) {
        return null;
      }

      IpPbx.Configuration.Controller.Model.Certificate certificateData = context.Certificates.FirstOrDefault(x => x.CertificateThumbprint == thumbprint);
      if(certificateData == null) {
        return null;
      }

      // Exportable is needed so that callers can export the certificate again as PFX.
      return new X509Certificate2(certificateData.CertificateData, password, X509KeyStorageFlags.Exportable);
    } // GetCertificate

    /// <summary>Creates the root certificate.</summary>
    /// <param name="context">The context.</param>
    /// <param name="config">The configuration.</param>
    /// <param name="password">The password.</param>
    /// <param name="changeInfo">The change info.</param>
    void CreateRootCertificate(IpPbxContext context, RemoteConnectorConfig config, string password, CertificateChangeInfo changeInfo) {
      X509CertGenerator certGenerator = new X509CertGenerator();
      certGenerator.SetDistinguishedNames(SResourceManager.Localize(SStringResources.CertificateRootDisplayName), string.Empty, string.Empty, string.Empty, SResourceManager.Localize(SStringResources.CertificateOrganisationName), string.Empty, null);
      // The root is kept in changeInfo with its private key in memory, so the server and client
      // can be signed without reloading it from the database.
      X509Certificate2 root = certGenerator.CreateRootCert(X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
      changeInfo.RootCertificate = root;

      // delete also old root, server and client
      DeleteRootCertificate(context, config, changeInfo);
      DeleteServerCertificate(context, config, changeInfo);
      DeleteClientCertificate(context, config, changeInfo);

      // create new 
      string rootThumbprint = root.Thumbprint;
      IpPbx.Configuration.Controller.Model.Certificate rootCertificate = new IpPbx.Configuration.Controller.Model.Certificate {
        CertificateThumbprint = root.Thumbprint,
        CertificateData = root.Export(X509ContentType.Pfx, password)
      };

      context.Certificates.Add(rootCertificate);
      config.RootCertificateThumbprint = rootThumbprint;
      changeInfo.NewRootThumbprint = rootThumbprint;

      // update server and client access password
      SetRootThumbprintAsServerAndClientPassword(rootThumbprint);
    } // CreateRootCertificate

    /// <summary>Creates the server certificate.</summary>
    /// <param name="context">The context.</param>
    /// <param name="config">The configuration.</param>
    /// <param name="password">The password.</param>
    /// <param name="changeInfo">The change info.</param>
    void CreateServerCertificate(IpPbxContext context, RemoteConnectorConfig config, string password, CertificateChangeInfo changeInfo) {
      // first delete old certificates (server and client)
      DeleteServerCertificate(context, config, changeInfo);
      // The client is deleted along with the server, so a new server certificate always comes with
      // a missing client until one is created again.
      DeleteClientCertificate(context, config, changeInfo);

      // create new
      X509CertGenerator certGenerator = new X509CertGenerator();
      certGenerator.SetDistinguishedNames(SResourceManager.Localize(SStringResources.CertificateServerDisplayName), string.Empty, string.Empty, string.Empty, SResourceManager.Localize(SStringResources.CertificateOrganisationName), string.Empty, null);
      X509Certificate2 root = changeInfo.RootCertificate;
      // try to load root
      if(root == null || !root.HasPrivateKey) {
        // When the root was not created in this call, it is loaded from the database with the
        // caller's password. That password must match the one used when the root was stored.
        root = GetCertificate(context, config.RootCertificateThumbprint, password);
      }

      // When no root can be loaded, nothing new is created, but the deletes above still take
      // effect on save.
      if(root != null) {
        X509Certificate2Collection serverCertificate = new X509Certificate2Collection();

        // add certificate with key
        X509Certificate2 server = certGenerator.CreateServerCert(root, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
        string serverThumbprint = server.Thumbprint;
        serverCertificate.Add(server);

        // add root without private key
        X509Certificate2 privateRoot = new X509Certificate2(root.RawData.Clone() as byte[]);
        if(privateRoot.HasPrivateKey) privateRoot.PrivateKey = null;
        serverCertificate.Add(privateRoot);

        IpPbx.Configuration.Controller.Model.Certificate serverCertificateDB = new IpPbx.Configuration.Controller.Model.Certificate {
          CertificateThumbprint = serverThumbprint,
          CertificateData = serverCertificate.Export(X509ContentType.Pfx, ServerAndClientPassword)
        };
        context.Certificates.Add(serverCertificateDB);
        config.ServerCertificateThumbprint = serverThumbprint;
        changeInfo.NewServerThumbprint = serverThumbprint;
      }
    } // CreateServerCertificate

    /// <summary>Creates the client certificate.</summary>
    /// <param name="context">The context.</param>
    /// <param name="config">The configuration.</param>
    /// <param name="password">The password.</param>
    /// <param name="changeInfo">The change info.</param>
    void CreateClientCertificate(IpPbxContext context, RemoteConnectorConfig config, string password, CertificateChangeInfo changeInfo) {
      // first delete old certificates
      DeleteClientCertificate(context, config, changeInfo);

      // create new
      X509CertGenerator certGenerator = new X509CertGenerator();
      certGenerator.SetDistinguishedNames(SResourceManager.Localize(SStringResources.CertificateClientDisplayName), string.Empty, string.Empty, string.Empty, SResourceManager.Localize(SStringResources.CertificateOrganisationName), string.Empty, null);
      X509Certificate2 root = changeInfo.RootCertificate;
      // try to load root
      if(root == null || !root.HasPrivateKey) {
        // The same root lookup as for the server: a root from this call is preferred, otherwise
        // the stored root is opened with the caller's password.
        root = GetCertificate(context, config.RootCertificateThumbprint, password);
      }

      if(root != null) {
        X509Certificate2Collection clientCertificate = new X509Certificate2Collection();

        // add certificate with key
        X509Certificate2 client = certGenerator.CreateClientCert(root, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
        string clientThumbprint = client.Thumbprint;
        clientCertificate.Add(client);

        // add root without private key
        X509Certificate2 privateRoot = new X509Certificate2(root.RawData.Clone() as byte[]);
        if(privateRoot.HasPrivateKey) privateRoot.PrivateKey = null;
        clientCertificate.Add(privateRoot);

        IpPbx.Configuration.Controller.Model.Certificate clientCertificateDB = new IpPbx.Configuration.Controller.Model.Certificate {
          CertificateThumbprint = clientThumbprint,
          CertificateData = clientCertificate.Export(X509ContentType.Pfx, ServerAndClientPassword)
        };

        context.Certificates.Add(clientCertificateDB);
        config.ClientCertificateThumbprint  = clientThumbprint;
        changeInfo.NewClientThumbprint      = clientThumbprint;
      }
    } // CreateClientCertificate

    /// <summary>
    /// Checks if a certitificate for the given thumbprint exists.
    /// </summary>
    static bool CertitificateExists(IpPbxContext context, string thumbprint) {
      return context.Certificates.Any(x => x.CertificateThumbprint == thumbprint);
    } // CertitificateExists

    /// <summary>
    /// Apply the authentication endpoint.
    /// </summary>
    void ApplyAuthenticationEndpoint(IpPbxContext context, RemoteConnectorConfig config, RemoteConnectorConfig existingConfig) {
      // remove if no new endpoint is set
      if(config.AuthenticationEndpoint == null) {
        // if one exists remove it
        if(existingConfig.AuthenticationEndpoint != null) {
          // The endpoint row itself is deleted, not just detached, so endpoints are not shared
          // between the reference slots.
          context.EndPoints.Remove(existingConfig.AuthenticationEndpoint);
        }

        existingConfig.AuthenticationEndpoint = null;
        // The foreign key is cleared as well as the navigation property, so the column is set to
        // null even if EF does not fix up the relation.
        existingConfig.AuthenticationEndpointId = null;
      }
      else {
        // no endpoint exist add one
        if(existingConfig.AuthenticationEndpoint == null) {
          // The incoming endpoint instance is attached as a new entity and inserted on save.
          existingConfig.AuthenticationEndpoint = config.AuthenticationEndpoint;
        }
        else {
          // otherwise apply data
          Apply(config.AuthenticationEndpoint, existingConfig.AuthenticationEndpoint);
        }
      }
    } // ApplyAuthenticationEndpoint

    /// <summary>
    /// Apply the authentication fallback endpoint.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="config"></param>
    /// <param name="existingConfig"></param>
    void ApplyAuthenticationFallbackEndpoint(IpPbxContext context, RemoteConnectorConfig config, RemoteConnectorConfig existingConfig) {
      // remove if no new endpoint is set
      if(config.AuthenticationFallbackEndpoint == null) {
        // if one exists remove it
        if(existingConfig.AuthenticationFallbackEndpoint != null) {
          context.EndPoints.Remove(existingConfig.AuthenticationFallbackEndpoint);
        }

        existingConfig.AuthenticationFallbackEndpoint = null;
        existingConfig.AuthenticationFallbackEndpointId = null;
      }
      else {
        // no endpoint exist add one
        if(existingConfig.AuthenticationFallbackEndpoint == null) {
          existingConfig.AuthenticationFallbackEndpoint = config.AuthenticationFallbackEndpoint;
        }
        else {
          // otherwise apply data
          Apply(config.AuthenticationFallbackEndpoint, existingConfig.AuthenticationFallbackEndpoint);
        }
      }
    } // ApplyAuthenticationFallbackEndpoint

    /// <summary>
    /// Applies the connector fallback endpoint.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="config"></param>
    /// <param name="existingConfig"></param>
    void ApplyConnectorFallbackEndpoint(IpPbxContext context, RemoteConnectorConfig config, RemoteConnectorConfig existingConfig) {
      // remove if no new endpoint is set
      if(config.ConnectorFallbackEndpoint == null) {
        // if one exists remove it
        if(existingConfig.ConnectorFallbackEndpoint != null) {
          context.EndPoints.Remove(existingConfig.ConnectorFallbackEndpoint);
        }

        existingConfig.ConnectorFallbackEndpoint = null;
        existingConfig.ConnectorFallbackEndpointId = null;
      }
      else {
        // no endpoint exist add one
        if(existingConfig.ConnectorFallbackEndpoint == null) {
          existingConfig.ConnectorFallbackEndpoint = config.ConnectorFallbackEndpoint;
        }
        else {
          // otherwise apply data
          Apply(config.ConnectorFallbackEndpoint, existingConfig.ConnectorFallbackEndpoint);
        }
      }
    } // ApplyConnectorFallbackEndpoint

    /// <summary>
    /// Apply the connector endpoint.
    /// </summary>
    void ApplyConnectorEndpoint(IpPbxContext context, RemoteConnectorConfig config, RemoteConnectorConfig existingConfig) {
      // remove if no new endpoint is set
      if(config.ConnectorEndpoint == null) {
        // if one exists remove it
        if(existingConfig.ConnectorEndpoint != null) {
          context.EndPoints.Remove(existingConfig.ConnectorEndpoint);
        }

        existingConfig.ConnectorEndpoint = null;
        existingConfig.ConnectorEndpointId = null;
      }
      else {
        // no endpoint exist add one
        if(existingConfig.ConnectorEndpoint == null) {
          existingConfig.ConnectorEndpoint = config.ConnectorEndpoint;
        }
        else {
          // otherwise apply data
          Apply(config.ConnectorEndpoint, existingConfig.ConnectorEndpoint);
        }
      }
    } // ApplyConnectorEndpoint

    /// <summary>
    /// Apply the given data to the existing endpoint.
    /// </summary>
    void Apply(EndPoint source, EndPoint dest) {
      // Only these four fields are copied. Any other endpoint fields keep their stored values.
      dest.Path = source.Path;
      dest.Host = source.Host;
      dest.Port = source.Port;
      dest.Protocol = source.Protocol;
    } // Apply
  } // RemoteConnectorDataAdapter
}
