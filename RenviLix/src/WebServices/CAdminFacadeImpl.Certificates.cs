/*
 * Exposes certificate administration for the remote connector and a few certificate-related
 * queries as admin facade operations, plus two paged views of group members and signal relations.
 * Most operations follow one shape: record the call, assert the caller's role, delegate to a data
 * adapter or DMUser, trace the outcome, and turn any exception into FaultException<TException> for
 * the client. Operations that change a thumbprint write a DMChangeLog entry under the caller's
 * identity. That entry is a Modify when an old value existed and a Create when none did, and user
 * thumbprint changes are also reported to ChangeManager. The certificate password can be
 * system-managed: a random password is encrypted with the machine's password certificate and
 * stored in the remote connector configuration, and GetCertificateSecurityPassword later decrypts
 * it so CreateClientCertificate can use it instead of the caller's password.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Helpers;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.WebServices.WCFUtils;
using RenviLix.WebServices.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace RenviLix.WebServices
{
  public partial class CAdminFacadeImpl : IAdminFacade
  {
    /// <summary>
    /// Returns one page of a group's members together with the total across all pages. page and
    /// pageSize are passed unchanged to the user controller, so their null handling and numbering
    /// are decided there. Access is checked against the facade's accessRoles list rather than a
    /// fixed role.
    /// </summary>
    public ICollection<GroupMemberWebInfo> GetGroupMemberWebView(
      int groupId,
      out int count,
      int? page,
      int? pageSize)
    {
      SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (GetGroupMemberWebView));
      try
      {
        // The role check sits inside the try, so a denied caller also reaches the catch and
        // receives the same FaultException<TException> shape as a data error.
        CalleNex.AssertCallingPrincipalRole(this.accessRoles);
        ICollection<GroupMemberWebInfo> groupMemberWebView = ((IUserController) new UserDataAdapter()).GetGroupMemberWebView(groupId, out count, page, pageSize);
        // Both the total in count and the size of the returned page are traced. For a 95-member
        // group with pageSize 20, the first page would trace TotalCount 95 and Returning 20.
        CAdminFacadeImpl.ClassTrace.TraceVerbose(nameof (GetGroupMemberWebView), "(groupId: '{0}') TotalCount: {1}, Returning {2})", (object) groupId, (object) count, (object) groupMemberWebView.Count);
        return groupMemberWebView;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetGroupMemberWebView), "Failed with {0}", (object) ex.Message);
        CAdminFacadeImpl.ClassTrace.TraceExceptionVerbose(ex);
        // SSoapException.CreateTException builds the fault detail from the caught exception, so
        // clients receive a typed fault instead of the raw exception.
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Returns signal relations filtered by user, group and filter text, with paging passed through
    /// as in GetGroupMemberWebView. The role needed depends on which ids are given, and both checks
    /// can apply to one call.
    /// </summary>
    public ICollection<SignalRelationWebInfo> GetSignalRelationsView(
      int? userId,
      int? groupId,
      string filter,
      out int count,
      int? page,
      int? pageSize)
    {
      SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (GetSignalRelationsView));
      try
      {
        // With userId set, a caller asking about its own IpPbx user needs no extra role, while
        // asking about any other user requires ReadOnlyAdministrator. For example, a caller whose
        // own id is 12 skips the check when passing userId 12 and triggers it when passing 13.
        // With userId null, no user check is made.
        if (userId.HasValue)
        {
          int? nullable = userId;
          int currentIpPbxUserId = CalleNex.GetCurrentIpPbxUserID();
          // Inside this branch userId has a value, so the test amounts to comparing it with the
          // caller's own id.
          if (nullable.GetValueOrDefault() != currentIpPbxUserId || !nullable.HasValue)
            CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
            {
              BuildInRoles.ReadOnlyAdministrator
            });
        }
        // Any group query requires UserAdministrator, whether or not userId matched the caller.
        if (groupId.HasValue)
          CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
          {
            BuildInRoles.UserAdministrator
          });
        // count is filled by the controller with the total number of matches before paging.
        ICollection<SignalRelationWebInfo> signalRelationsView = ((IUserController) new UserDataAdapter()).GetSignalRelationsView(userId, groupId, filter, out count, page, pageSize);
        CAdminFacadeImpl.ClassTrace.TraceVerbose(nameof (GetSignalRelationsView), "(userId: {0}, groupId: {1}) TotalCount: {2}, Returning {3})", (object) userId, (object) groupId, (object) count, (object) signalRelationsView.Count);
        return signalRelationsView;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetSignalRelationsView), "Failed with {0}", (object) ex.Message);
        CAdminFacadeImpl.ClassTrace.TraceExceptionVerbose(ex);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Looks up the thumbprint stored for a user through DMUser. The return value says whether one
    /// was found, and both out values are passed back as the manager sets them, also when the
    /// result is false.
    /// </summary>
    public bool GetThumbprint(int UserID, out string Thumbprint, out bool CertificateAvailable)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (GetThumbprint));
        // Two roles are listed here; how the list is evaluated is decided by
        // AssertCallingPrincipalRole.
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[2]
        {
          BuildInRoles.ReadOnlyAdministrator,
          BuildInRoles.Administrator
        });
        bool thumbprintFound = ((IUserManager) new DMUser()).GetThumbprint(UserID, out Thumbprint, out CertificateAvailable);
        if (thumbprintFound)
          CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (GetThumbprint), "UID : {0} Thmprnt: {1} CertAvail: {2}", (object) UserID, (object) Thumbprint, (object) CertificateAvailable);
        else
          CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (GetThumbprint), "No thumbprint for UID:{0} available", (object) UserID);
        return thumbprintFound;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetThumbprint), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Issues a client certificate for one user through the remote connector adapter, then
    /// publishes the thumbprint change and writes a change log entry. It returns false without
    /// creating anything when no root certificate exists, and returns false when the adapter
    /// reports failure.
    /// </summary>
    public bool CreateClientCertificate(int UserID, string Password)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (CreateClientCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.Administrator
        });
        // When a system-managed password is stored and can be decrypted, it replaces the caller's
        // Password. A null or empty result leaves the caller's value as given.
        string certificateSecurityPassword = this.GetCertificateSecurityPassword(nameof (CreateClientCertificate));
        if (!string.IsNullOrEmpty(certificateSecurityPassword))
          Password = certificateSecurityPassword;
        UserDataAdapter userDataAdapter = new UserDataAdapter();
        string oldThumbprint = string.Empty;
        string newThumbprint = string.Empty;
        // The name read here is used only for the trace line below; the certificate name is built
        // from ObjectNames.GetUserName instead.
        string userName = ((IUserController) userDataAdapter).GetUserName(UserID);
        CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (CreateClientCertificate), "For UID: {0} UserName: {1}", (object) UserID, (object) userName);
        RemoteConnectorDataAdapter connectorDataAdapter = new RemoteConnectorDataAdapter();
        // The root certificate must be present before a client certificate is requested. Without
        // it the method returns false and nothing else changes.
        if (!connectorDataAdapter.IsRootCertificateAvailable())
        {
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateClientCertificate), "Root certificate not available!");
          return false;
        }
        // The user name is escaped for use as a distinguished-name value. The mask keeps every
        // escape class except SeparationChars, so characters in that class are left as they are.
        string escapedName = DistinguishedNameParser.EscapeValue(ObjectNames.GetUserName(UserID), DistinguishedNameParser.EscapeChars.All & ~DistinguishedNameParser.EscapeChars.SeparationChars);
        CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (CreateClientCertificate), "For UID: {0} UName (escaped): {1}", (object) UserID, (object) escapedName);
        // The adapter reports both the new thumbprint and the one the user had before, which is
        // empty for a first certificate.
        bool certificateCreated = connectorDataAdapter.CreateUserClientCertificate(UserID, escapedName, Password, out newThumbprint, out oldThumbprint);
        // Notifications and the change log are written only when creation succeeded and the
        // thumbprint actually changed. A successful call that returns the same thumbprint falls
        // into the else branch and is traced as an error.
        if (certificateCreated && oldThumbprint != newThumbprint)
        {
          // The old thumbprint is reported with the flag pair (true, false) before the new one
          // with (false, true), matching the remove and add trace lines.
          if (!string.IsNullOrEmpty(oldThumbprint))
          {
            CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (CreateClientCertificate), "Remove old thumbprint: {0} for UID: {1}", (object) oldThumbprint, (object) UserID);
            ChangeManager.NotifyUserCertificateChanged(UserID, oldThumbprint, true, false);
          }
          if (!string.IsNullOrEmpty(newThumbprint))
          {
            CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (CreateClientCertificate), "Add new thumbprint: {0} for UID: {1}", (object) newThumbprint, (object) UserID);
            ChangeManager.NotifyUserCertificateChanged(UserID, newThumbprint, false, true);
          }
          // Example: a user without a certificate has an empty oldThumbprint, so the entry is a
          // Create with an empty old value. Reissuing for a user who already had one gives a
          // Modify with both thumbprints.
          KindOfChange change = !string.IsNullOrEmpty(oldThumbprint) ? KindOfChange.Modify : KindOfChange.Create;
          // The change log is attributed to the identity name of the calling principal.
          DMChangeLog dmChangeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
          dmChangeLog.AddLogEntry(change, string.Empty, ObjectNames.GetUserName(UserID), "CertificateThumbprint", oldThumbprint, newThumbprint);
          dmChangeLog.WriteLogEntries();
        }
        else
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateClientCertificate), "Could not create client certificate for UID: {0} NewThmprnt: {1} OldThmprnt: {2}", (object) UserID, (object) newThumbprint, (object) oldThumbprint);
        return certificateCreated;
      }
      catch (Exception ex)
      {
        // This catch traces under the label CreateCertificate, not the method name, which matters
        // when searching logs.
        CAdminFacadeImpl.ClassTrace.TraceError("CreateCertificate", "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Stores a thumbprint entered by an administrator for a user, or clears it when an empty
    /// string is passed. Input is validated before anything is written, and invalid input returns
    /// false without a fault.
    /// </summary>
    public bool SetThumbprint(int UserID, string Thumbprint)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (SetThumbprint));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.Administrator
        });
        // Null is rejected here because Regex.IsMatch throws ArgumentNullException on a null
        // input, which would otherwise surface as a fault.
        if (Thumbprint == null)
        {
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (SetThumbprint), "Thumbprint is null!", (object) Thumbprint);
          return false;
        }
        string oldThumbprint = string.Empty;
        // The pattern accepts only hex digits in either case and also matches the empty string, so
        // an empty Thumbprint passes through to the length check.
        if (!Regex.IsMatch(Thumbprint, "^[A-Fa-f0-9]*$"))
        {
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (SetThumbprint), "Thumbprint: {0} contains invalid characters!", (object) Thumbprint);
          return false;
        }
        // Length 40 is the hex form of a 20-byte SHA-1 thumbprint, and length 0 means clearing. A
        // 39-character value is rejected here, and a value containing spaces is already rejected
        // by the pattern above.
        if (Thumbprint.Length != 0 && Thumbprint.Length != 40)
        {
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (SetThumbprint), "Thumbprint: {0} must have length 40!", (object) Thumbprint);
          return false;
        }
        // oldThumbprint receives the value the user had before the update.
        bool thumbprintSet = ((IUserManager) new DMUser()).SetThumbprint(UserID, Thumbprint, out oldThumbprint);
        // This inequality is ordinal and case-sensitive, so a value that differs from the stored
        // one only in letter case is treated as a change, notified and logged.
        if (thumbprintSet && Thumbprint != oldThumbprint)
        {
          if (!string.IsNullOrEmpty(oldThumbprint))
          {
            CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (SetThumbprint), "Remove old thumbprint: {0} for userID: {1}", (object) oldThumbprint, (object) UserID);
            ChangeManager.NotifyUserCertificateChanged(UserID, oldThumbprint, true, false);
          }
          // An empty new thumbprint is a removal only: the old one is withdrawn and nothing is
          // added.
          if (!string.IsNullOrEmpty(Thumbprint))
          {
            CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (SetThumbprint), "Add new thumbprint: {0} for userID: {1}", (object) Thumbprint, (object) UserID);
            ChangeManager.NotifyUserCertificateChanged(UserID, Thumbprint, false, true);
          }
          // The kind is Create when there was no old value and Modify when there was, and Delete
          // overrides both when the new value is empty. For example, an old value with a new empty
          // string logs a Delete that carries the old thumbprint.
          KindOfChange change = !string.IsNullOrEmpty(oldThumbprint) ? KindOfChange.Modify : KindOfChange.Create;
          if (string.IsNullOrEmpty(Thumbprint))
            change = KindOfChange.Delete;
          DMChangeLog dmChangeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
          dmChangeLog.AddLogEntry(change, string.Empty, ObjectNames.GetUserName(UserID), "CertificateThumbprint", oldThumbprint, Thumbprint);
          dmChangeLog.WriteLogEntries();
        }
        else if (thumbprintSet && string.Compare(Thumbprint, oldThumbprint, true) == 0)
          CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (SetThumbprint), "Thumbprint of UID: {0} does not change!", (object) UserID);
        else
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (SetThumbprint), "Failed for UID: {0} NewThmprnt: {1} OldThmprnt: {2}", (object) UserID, (object) Thumbprint, (object) oldThumbprint);
        // The result reflects only the manager's update, not whether notifications or logging
        // happened.
        return thumbprintSet;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (SetThumbprint), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Creates new remote connector certificates with the given password and outputs the new root
    /// thumbprint. Thumbprint is null and the result false when the adapter returns no change info.
    /// </summary>
    public bool CreateRootCertificate(string Password, out string Thumbprint)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (CreateRootCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        // This call passes the same flags that CreateRootAndServerCertificateAsync passes when
        // system-managed security is off.
        CertificateChangeInfo changeInfo = ((IRemoteConnectorCertProvider) new RemoteConnectorDataAdapter()).CreateNewCertificates(Password, true, true, false);
        if (changeInfo != null)
        {
          // The change kind is derived from the old root thumbprint alone and applied to both the
          // root and the server entry.
          KindOfChange change = !string.IsNullOrEmpty(changeInfo.OldRootThumbprint) ? KindOfChange.Modify : KindOfChange.Create;
          DMChangeLog dmChangeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
          dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "RootCertificateThumbprint", changeInfo.OldRootThumbprint, changeInfo.NewRootThumbprint);
          dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "ServerCertificateThumbprint", changeInfo.OldServerThumbprint, changeInfo.NewServerThumbprint);
          dmChangeLog.WriteLogEntries();
          Thumbprint = changeInfo.NewRootThumbprint;
          // Only the root thumbprint is returned; the server thumbprints appear only in the change
          // log.
          return true;
        }
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootCertificate), "Could not create root certificate!");
        Thumbprint = (string) null;
        return false;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Reads the server certificate thumbprint from the stored remote connector configuration; this
    /// call generates no certificate. It returns true whenever a configuration exists, even if its
    /// thumbprint is empty.
    /// </summary>
    public bool CreateServerCertificate(string Password, out string Thumbprint)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (CreateServerCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        RemoteConnectorConfig remoteConnectorConfig = ((IRemoteConnectorProvider) new RemoteConnectorDataAdapter()).GetRemoteConnectorConfig();
        if (remoteConnectorConfig != null)
        {
          Thumbprint = remoteConnectorConfig.ServerCertificateThumbprint;
          return true;
        }
        Thumbprint = (string) null;
        return false;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateServerCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// The certificate that protects stored passwords (setting PasswordCertificateThumbprint, local
    /// machine store); the remote connector's certificate password is kept encrypted with it.
    /// </summary>
    private System.Security.Cryptography.X509Certificates.X509Certificate2 GetEncryptionCertificate()
    {
      // The thumbprint comes from application settings. What the lookup returns when no matching
      // certificate is in the LocalMachine My store is decided by AESEncryption.
      return AESEncryption.GetCertificateFromStoreByThumbprint(System.Security.Cryptography.X509Certificates.StoreName.My,
        System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine, Properties.Settings.Default.PasswordCertificateThumbprint);
    }

    /// <summary>
    /// Returns the system-managed certificate password in clear text, or null when none is stored
    /// or it can't be decrypted. parent serves only as the trace label, so errors appear under the
    /// calling operation.
    /// </summary>
    public string GetCertificateSecurityPassword(string parent)
    {
      string data = (string) null;
      // The stored key holds the encrypted password bytes written by the root and server creation
      // methods below.
      byte[] certificateSecurityKey = ((IRemoteConnectorProvider) new RemoteConnectorDataAdapter()).GetSystemManagedCertificateSecurityKey();
      // A null or zero-length key means system-managed security is not in use. The method then
      // returns null without loading the encryption certificate.
      if (certificateSecurityKey != null && certificateSecurityKey.Length != 0)
      {
        try
        {
          AESEncryption aesEncryption = new AESEncryption(this.GetEncryptionCertificate());
          byte[] bytes = aesEncryption.Decode(certificateSecurityKey);
          // The bytes are decoded as UTF-16 (Encoding.Unicode), the same encoding the create
          // methods use before encrypting. Changing only one side would produce a garbled
          // password.
          data = Encoding.Unicode.GetString(bytes);
        }
        catch (Exception ex)
        {
          // Decryption errors are traced and swallowed, so callers receive null and fall back to a
          // password supplied by the caller.
          CAdminFacadeImpl.ClassTrace.TraceError(parent, "Error on reading password from database: {0}", (object) ex.Message);
        }
      }
      return data;
    }

    /// <summary>
    /// Runs root and server certificate creation on a thread-pool task and returns once the task is
    /// queued, so the caller gets no result and no fault for failures inside the task. The role
    /// check and principal lookup run synchronously before the task starts.
    /// </summary>
    public void CreateRootAndServerCertificateAsync(
      string password,
      bool systemManagedCertificateSecuirty)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, "CreateRootAndServerCertificate");
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        // The caller's name is read before Task.Run so the change log written later by the task is
        // attributed to the requesting principal.
        string principalname = CalleNex.GetCurrentPrincipal().Identity.Name;
        Task.Run((Action) (() =>
        {
          // A local copy lets the task switch to the generated password without changing the
          // captured parameter.
          string Password = password;
          CAdminFacadeImpl.ClassTrace.Trace(nameof (CreateRootAndServerCertificateAsync), "Start Task");
          try
          {
            RemoteConnectorDataAdapter connectorDataAdapter = new RemoteConnectorDataAdapter();
            RemoteConnectorConfig remoteConnectorConfig = connectorDataAdapter.GetRemoteConnectorConfig();
            if (systemManagedCertificateSecuirty)
            {
              try
              {
                // A 20-character random password is generated, encrypted with the password
                // certificate, and stored in the configuration together with the flag.
                // GetCertificateSecurityPassword reverses this later.
                string s = SRandomPassword.Generate(20);
                byte[] data = new AESEncryption(this.GetEncryptionCertificate()).Encode(Encoding.Unicode.GetBytes(s));
                remoteConnectorConfig.SystemManagedCertificateSecurity = true;
                remoteConnectorConfig.SystemManagedCertificateSecurityKey = data;
                // Password is switched only after encryption succeeds. If encryption throws, the
                // configuration keeps its previous flag and key and the caller's password is used,
                // while CreateNewCertificates still receives true as its last argument.
                Password = s;
              }
              catch (Exception ex)
              {
                CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "Cannot write certificate password: {0}", (object) ex.Message);
              }
            }
            else
            {
              // Turning system management off also clears the stored key, so
              // GetCertificateSecurityPassword returns null afterwards.
              remoteConnectorConfig.SystemManagedCertificateSecurity = false;
              remoteConnectorConfig.SystemManagedCertificateSecurityKey = (byte[]) null;
            }
            // The configuration is saved before certificates are created, so the stored key is in
            // place even if creation later fails.
            connectorDataAdapter.SaveRemoteConnectorConfig(remoteConnectorConfig);
            CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "SystemManagedCertificateSecurity: {0}", (object) remoteConnectorConfig.SystemManagedCertificateSecurity);
            CAdminFacadeImpl.ClassTrace.Trace(nameof (CreateRootAndServerCertificateAsync), "Create all certificates...");
            // The last argument is the system-managed flag, which also decides below whether a
            // client thumbprint entry is logged.
            CertificateChangeInfo changeInfo = connectorDataAdapter.CreateNewCertificates(Password, true, true, systemManagedCertificateSecuirty);
            if (changeInfo != null)
            {
              try
              {
                KindOfChange change = !string.IsNullOrEmpty(changeInfo.OldRootThumbprint) ? KindOfChange.Modify : KindOfChange.Create;
                DMChangeLog dmChangeLog = new DMChangeLog(principalname);
                dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "RootCertificateThumbprint", changeInfo.OldRootThumbprint, changeInfo.NewRootThumbprint);
                dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "ServerCertificateThumbprint", changeInfo.OldServerThumbprint, changeInfo.NewServerThumbprint);
                if (systemManagedCertificateSecuirty)
                  dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "ClientCertificateThumbprint", changeInfo.OldClientThumbprint, changeInfo.NewClientThumbprint);
                dmChangeLog.WriteLogEntries();
              }
              catch
              {
              }
            }
            else
              CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "Could not create client certificate!");
          }
          catch (Exception ex)
          {
            // Exceptions are traced and rethrown inside the task. Nothing awaits the task, so they
            // never reach the service caller.
            CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "Failed with: {0}", (object) ex.Message);
            CAdminFacadeImpl.ClassTrace.TraceException(ex, true);
            throw;
          }
        }));
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Synchronous form of the same sequence: it configures system-managed security and saves it,
    /// but creates certificates only when systemManagedCertificateSecuirty is true. With false it
    /// returns right after saving and leaves existing certificates unchanged.
    /// </summary>
    public void CreateRootAndServerCertificate(string password, bool systemManagedCertificateSecuirty)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (CreateRootAndServerCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        string name = CalleNex.GetCurrentPrincipal().Identity.Name;
        string Password = password;
        // Traces in this method use the label CreateRootAndServerCertificateAsync, so a log search
        // for that name finds entries from both methods.
        CAdminFacadeImpl.ClassTrace.Trace("CreateRootAndServerCertificateAsync", "Start Task");
        RemoteConnectorDataAdapter connectorDataAdapter = new RemoteConnectorDataAdapter();
        RemoteConnectorConfig remoteConnectorConfig = connectorDataAdapter.GetRemoteConnectorConfig();
        if (systemManagedCertificateSecuirty)
        {
          try
          {
            string s = SRandomPassword.Generate(20);
            byte[] data = new AESEncryption(this.GetEncryptionCertificate()).Encode(Encoding.Unicode.GetBytes(s));
            remoteConnectorConfig.SystemManagedCertificateSecurity = true;
            remoteConnectorConfig.SystemManagedCertificateSecurityKey = data;
            Password = s;
          }
          catch (Exception ex)
          {
            CAdminFacadeImpl.ClassTrace.TraceError("CreateRootAndServerCertificateAsync", "Cannot write certificate password: {0}", (object) ex.Message);
          }
        }
        else
        {
          remoteConnectorConfig.SystemManagedCertificateSecurity = false;
          remoteConnectorConfig.SystemManagedCertificateSecurityKey = (byte[]) null;
        }
        connectorDataAdapter.SaveRemoteConnectorConfig(remoteConnectorConfig);
        CAdminFacadeImpl.ClassTrace.TraceError("CreateRootAndServerCertificateAsync", "SystemManagedCertificateSecurity: {0}", (object) remoteConnectorConfig.SystemManagedCertificateSecurity);
        // Early return: with system management turned off, no certificates are created and no
        // change log entry is written.
        if (!systemManagedCertificateSecuirty)
          return;
        CAdminFacadeImpl.ClassTrace.Trace("CreateRootAndServerCertificateAsync", "Create all Certificate...");
        // All flags are true here, matching the async path with system management on.
        CertificateChangeInfo changeInfo = connectorDataAdapter.CreateNewCertificates(Password, true, true, true);
        if (changeInfo != null)
        {
          try
          {
            KindOfChange change = !string.IsNullOrEmpty(changeInfo.OldRootThumbprint) ? KindOfChange.Modify : KindOfChange.Create;
            // An exception while writing the change log is swallowed by the empty catch below, and
            // the certificates created above are kept.
            DMChangeLog dmChangeLog = new DMChangeLog(name);
            dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "RootCertificateThumbprint", changeInfo.OldRootThumbprint, changeInfo.NewRootThumbprint);
            dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "ServerCertificateThumbprint", changeInfo.OldServerThumbprint, changeInfo.NewServerThumbprint);
            dmChangeLog.AddLogEntry(change, string.Empty, string.Empty, "ClientCertificateThumbprint", changeInfo.OldClientThumbprint, changeInfo.NewClientThumbprint);
            dmChangeLog.WriteLogEntries();
          }
          catch
          {
          }
        }
        else
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "Could not create client certificate!");
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (CreateRootAndServerCertificateAsync), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Deletes certificates with DeleteCertificates(true, true, true), the widest flag set used
    /// here, but logs only the root thumbprint as deleted. It returns false when the adapter
    /// returns no change info.
    /// </summary>
    public bool DeleteRootCertificate()
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (DeleteRootCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        CertificateChangeInfo changeInfo = ((IRemoteConnectorCertProvider) new RemoteConnectorDataAdapter()).DeleteCertificates(true, true, true);
        if (changeInfo != null)
        {
          DMChangeLog dmChangeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
          dmChangeLog.AddLogEntry(KindOfChange.Delete, string.Empty, string.Empty, "RootCertificateThumbprint", changeInfo.OldRootThumbprint, string.Empty);
          dmChangeLog.WriteLogEntries();
          return true;
        }
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (DeleteRootCertificate), "Could not delete root certificate!");
        return false;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (DeleteRootCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Uses DeleteCertificates(false, true, true) and logs only the server thumbprint as deleted.
    /// </summary>
    public bool DeleteServerCertificate()
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (DeleteServerCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        CertificateChangeInfo changeInfo = ((IRemoteConnectorCertProvider) new RemoteConnectorDataAdapter()).DeleteCertificates(false, true, true);
        if (changeInfo != null)
        {
          DMChangeLog dmChangeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
          dmChangeLog.AddLogEntry(KindOfChange.Delete, string.Empty, string.Empty, "ServerCertificateThumbprint", changeInfo.OldServerThumbprint, string.Empty);
          dmChangeLog.WriteLogEntries();
          return true;
        }
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (DeleteServerCertificate), "Could not delete root certificate!");
        return false;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (DeleteServerCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Uses DeleteCertificates(false, false, true) and logs only the client thumbprint as deleted.
    /// </summary>
    public bool DeleteClientCertificate()
    {
      try
      {
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.OverallAdministrator
        });
        CertificateChangeInfo changeInfo = ((IRemoteConnectorCertProvider) new RemoteConnectorDataAdapter()).DeleteCertificates(false, false, true);
        if (changeInfo != null)
        {
          DMChangeLog dmChangeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
          dmChangeLog.AddLogEntry(KindOfChange.Delete, string.Empty, string.Empty, "ClientCertificateThumbprint", changeInfo.OldClientThumbprint, string.Empty);
          dmChangeLog.WriteLogEntries();
          return true;
        }
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (DeleteClientCertificate), "Could not delete client certificate!");
        return false;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (DeleteClientCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    public bool GetRootAndServerCertificate(out string certificates)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (GetRootAndServerCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        // certificates is filled by the adapter. GetRemoteConnectorCertificateInfo treats the same
        // output as a Base64 string that X509Certificate2Collection.Import accepts.
        bool certificatesFound = ((IRemoteConnectorCertProvider) new RemoteConnectorDataAdapter()).GetRootAndServerCertificate(out certificates);
        if (!certificatesFound)
          CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetRootAndServerCertificate), "Could not get root/server certificate!");
        return certificatesFound;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetRootAndServerCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    public bool IsRootCertificateAvailable()
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (IsRootCertificateAvailable));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        // This pass-through is guarded by the GetCertificates role, as are the server and client
        // checks below.
        return ((IRemoteConnectorCertProvider) new RemoteConnectorDataAdapter()).IsRootCertificateAvailable();
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (IsRootCertificateAvailable), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    public bool IsServerCertificateAvailable()
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (IsServerCertificateAvailable));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        return new RemoteConnectorDataAdapter().IsServerCertificateAvailable();
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (IsServerCertificateAvailable), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    public bool IsClientCertificateAvailable()
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (IsClientCertificateAvailable));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        return new RemoteConnectorDataAdapter().IsClientCertificateAvailable();
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (IsClientCertificateAvailable), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>The user's client certificate (PFX, Base64); false when the user has none.</summary>
    public bool GetClientCertificate(int UserID, out string Certificate)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (GetClientCertificate));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        // Certificate is set by the adapter. A false result is traced at info level rather than as
        // an error.
        bool certificateFound = new RemoteConnectorDataAdapter().GetClientCertificate(UserID, out Certificate);
        if (!certificateFound)
          CAdminFacadeImpl.ClassTrace.TraceInfo(nameof (GetClientCertificate), "No client certificate for UID: {0}", (object) UserID);
        return certificateFound;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetClientCertificate), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Both port methods delegate to GetSslCertificateInfo and pass their own name, so the
    /// call-received record and traces show the public operation.
    /// </summary>
    public Transport.TSslCertificateInfo GetSslCertificateInfoForPort9100()
    {
      return this.GetSslCertificateInfo(nameof (GetSslCertificateInfoForPort9100), 9100);
    }

    public Transport.TSslCertificateInfo GetSslCertificateInfoForPort9101()
    {
      return this.GetSslCertificateInfo(nameof (GetSslCertificateInfoForPort9101), 9101);
    }

    /// <summary>The certificate bound to the port (HTTP.sys binding, machine store); null when none is bound.</summary>
    private Transport.TSslCertificateInfo GetSslCertificateInfo(string method, int port)
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, method);
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        Guid applicationId;
        string answer;
        // HttpConfig supplies the bound certificate, the binding's application id and a text
        // answer. Only the answer is used here, for tracing when nothing is bound.
        X509Certificate2 certificate = SWConfigDataSharedLib.Config.HttpConfig.GetSslCertificate(port, out applicationId, out answer);
        if (certificate == null)
        {
          CAdminFacadeImpl.ClassTrace.TraceInfo(method, "No certificate bound to port {0}: {1}", (object) port, (object) answer);
          return (Transport.TSslCertificateInfo) null;
        }
        // PublicKeyStrength is the key size in bits, for example 2048 for a 2048-bit RSA key.
        return new Transport.TSslCertificateInfo()
        {
          Expires = certificate.NotAfter,
          IssuerName = certificate.Issuer,
          SubjectName = certificate.Subject,
          Thumbprint = certificate.Thumbprint,
          PublicKeyStrength = certificate.PublicKey.Key.KeySize,
          Port = port
        };
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(method, "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Collects the stored root, server and client thumbprints and the user certificate count.
    /// Where the certificates can be loaded, it also adds their expiry dates, and expiry fields
    /// that find no match keep their default values.
    /// </summary>
    public RemoteConnectorCertificateInfo GetRemoteConnectorCertificateInfo()
    {
      try
      {
        SDiagnostics.OnCallReceived(CAdminFacadeImpl.ClassTrace, nameof (GetRemoteConnectorCertificateInfo));
        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]
        {
          BuildInRoles.GetCertificates
        });
        RemoteConnectorDataAdapter connectorDataAdapter = new RemoteConnectorDataAdapter();
        RemoteConnectorCertificateInfo info = new RemoteConnectorCertificateInfo()
        {
          RootCertificateThumbprint = connectorDataAdapter.GetRootTumbprint(),
          ServerCertificateThumbprint = connectorDataAdapter.GetServerTumbprint(),
          ClientCertificateThumbprint = connectorDataAdapter.GetClientTumbprint(),
          UserCertificateCount = connectorDataAdapter.GetUserCertificateCount()
        };
        string certificates;
        if (connectorDataAdapter.GetRootAndServerCertificate(out certificates))
        {
          X509Certificate2Collection collection = new X509Certificate2Collection();
          // The adapter's string is Base64. Decoding and importing it yields every certificate it
          // holds, and each is then matched by thumbprint.
          collection.Import(Convert.FromBase64String(certificates));
          foreach (X509Certificate2 certificate in collection)
          {
            // The comparison ignores letter case, so a stored thumbprint in lower case still
            // matches the upper-case X509Certificate2.Thumbprint. A certificate matching neither
            // thumbprint leaves both dates untouched.
            if (string.Equals(certificate.Thumbprint, info.RootCertificateThumbprint, StringComparison.OrdinalIgnoreCase))
              info.RootCertificateExpires = certificate.NotAfter;
            if (string.Equals(certificate.Thumbprint, info.ServerCertificateThumbprint, StringComparison.OrdinalIgnoreCase))
              info.ServerCertificateExpires = certificate.NotAfter;
          }
        }
        // The client certificate comes from a separate adapter call, and a null result leaves
        // ClientCertificateExpires unset.
        X509Certificate2 client = connectorDataAdapter.GetClientCertificate();
        if (client != null)
          info.ClientCertificateExpires = client.NotAfter;
        return info;
      }
      catch (Exception ex)
      {
        CAdminFacadeImpl.ClassTrace.TraceError(nameof (GetRemoteConnectorCertificateInfo), "Failed with {0}", (object) ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
  }
}
