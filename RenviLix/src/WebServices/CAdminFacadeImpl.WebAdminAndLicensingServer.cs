using IpPbx.Cloud.RegistrationApi;
using IpPbx.Cloud.RegistrationApi.Domain;
using IpPbx.Cloud.RegistrationApi.Model;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Devices;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices.WCFUtils;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model;
using System.Diagnostics;
using RenviLix.WebServices.Adapters;
using Controller = IpPbx.Configuration.Controller;
using Model = IpPbx.Configuration.Model;

namespace RenviLix.WebServices
{
  /// <summary>
  /// Class AdminFacadeImpl
  /// </summary>
  public partial class CAdminFacadeImpl : Interfaces.IAdminFacade
  {
    /// <summary>
    /// Forces the logoff device.
    /// </summary>
    /// <param name="userId">The user id.</param>
    /// <param name="sipDeviceSession">The SIP device session.</param>
    /// <returns></returns>
    public bool ForceLogoffDevice(int userId, string sipDeviceSession)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "ForceLogoffDevice", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageActivity);
        ClassTrace.TraceInfo("ForceLogoffDevice", "(sipDeviceSession: {0})", sipDeviceSession);

        if (ServerControlCallback != null)
        {
          try
          {
            return ServerControlCallback.OnLogoffDevice(userId, sipDeviceSession);
          }
          catch (CommunicationObjectAbortedException)
          {
            ServerControlCallback = null;
            throw;
          }
        }
        ClassTrace.TraceWarning("ForceLogoffDevice", "No server subscription existing");

        return false;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("ForceLogoffDevice", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

		/// <summary>
		/// Gets the user internal numbers.
		/// </summary>
		/// <returns></returns>
    public IEnumerable<Model.Info.InternalNumberInfo> GetUserInternalNumbers()
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetUserInternalNumbers", false);
				CalleNex.AssertCallingPrincipalRole(accessRoles);

        return new Controller.UserDataAdapter().GetUsersInternalNumbers();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetUserInternalNumbers", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }
    /// <summary>
    /// Gets the internal phones info.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Model.Info.InternalNumberInfo> GetInternalNumberInfos()
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetInternalNumberInfos", false);
				CalleNex.AssertCallingPrincipalRole(accessRoles);

        return new Controller.UserDataAdapter().GetInternalNumberInfos();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetInternalNumberInfos", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets a value indicating whether [two factor authentication required for all admin profiles].
    /// </summary>
    /// <returns></returns>
    public bool GetTwoFactorAuthenticationRequiredForAllAdminProfiles()
    {
      SDiagnostics.OnCallReceived(ClassTrace, "GetTwoFactorAuthenticationRequiredForAllAdminProfiles", false);
      try
      {
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
        return TwoFactorAuthenticationProvider.GetTwoFactorAuthenticationRequiredForAllAdminProfiles();
      }
      catch(Exception ex)
      {
        ClassTrace.TraceError("GetTwoFactorAuthenticationRequiredForAllAdminProfiles", "failed");
        ClassTrace.TraceException(ex, true);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Sets a value indicating whether [two factor authentication required for all admin profiles].
    /// </summary>
    /// <param name="value">if set to <c>true</c> [value].</param>
    public void SetTwoFactorAuthenticationRequiredForAllAdminProfiles(bool value)
    {
      SDiagnostics.OnCallReceived(ClassTrace, "SetTwoFactorAuthenticationRequiredForAllAdminProfiles", false);
      try
      {
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageAuthentication);
        if (LicenseManager.ServerType == ServerType.PowerCloud)
        {
          throw new SSystemCodeException("Two Factor Authentication cannot be configured in VelvodexON.");
        }
        TwoFactorAuthenticationProvider.SetTwoFactorAuthenticationRequiredForAllAdminProfiles(value);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("SetTwoFactorAuthenticationRequiredForAllAdminProfiles", "failed");
        ClassTrace.TraceException(ex, true);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the change log web view.
    /// </summary>
    /// <param name="start">The start.</param>
    /// <param name="end">The end.</param>
    /// <param name="page">if <see cref="System.Int32"/> has a value, contains the numbber of the page from to retrieve</param>
    /// <param name="pageSize">if <see cref="System.Int32"/> has a value, the maximum number of <see cref=" IpPbx.Configuration.Model.ChangeLogEntry"/> that should be returned in one transaction</param>
    /// <param name="totalCount">outbound paramter, contains the total number of entries in the audit trail log.
    /// This value can be greater then the collection length that csan be enumerated by the result list when the optional
    /// paging parameters page and pageSize are set by the caller.</param>
    /// <returns></returns>
    public ICollection<ChangeLogEntry> GetChangeLogWebView(DateTime start, DateTime end, int? page, int? pageSize, out int totalCount)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetChangeLogWebView", false);
        ClassTrace.TraceInfo("GetChangeLogWebView", "({0},{1})", start, end);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewAuditTrail);

        return new PlatformDataAdatper().GetChangeLog(start, end, page, pageSize, out totalCount);

      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetChangeLog", "Failed with {0}", ex.Message);
        if(ClassTrace.TraceSwitch.TraceVerbose)
        {
          ClassTrace.TraceException(ex, true);
        }
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the change log web view.
    /// </summary>
    /// <param name="changeLogId">The change log identifier.</param>
    /// <returns></returns>
    public ChangeLogEntry GetChangeLogWebViewEntry(int changeLogId)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetChangeLogWebViewEntry", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewAuditTrail);
        return new PlatformDataAdatper().GetChangeLog(changeLogId);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetChangeLog", "Failed with {0}", ex.Message);
        if (ClassTrace.TraceSwitch.TraceVerbose)
        {
          ClassTrace.TraceException(ex, true);
        }
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Determines whether a new user can use this email address for his account,
    /// i.e. the email address is not used by an existing user.
    /// </summary>
    /// <param name="userEmailAddress">The user email address.</param>
    /// <returns></returns>
    public bool IsUserEmialAddressFree(string userEmailAddress)
    {
      SDiagnostics.OnCallReceived(ClassTrace, "IsUserEmialAddressFree", false);
      try
      {
        int existingUserId = 
              new Controller.UserDataAdapter().GetUserIdByUserEmailAddress(userEmailAddress);
        return existingUserId == 0;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("IsUserEmialAddressFree", "Failed with {0}", ex.Message);
        ClassTrace.TraceExceptionVerbose(ex);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Determines whether a new user can use this SIP User ID
    /// </summary>
    /// <param name="sipUserId">The sip user id.</param>
    /// <returns></returns>
    public bool IsSipUserIdFree(string sipUserId)
    {
      SDiagnostics.OnCallReceived(ClassTrace, "IsSipUserIdFree", false);
      try
      {
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.AssignPhone);
        return new Controller.UserDataAdapter().GetSipCredentials(sipUserId) == null;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("IsSipUserIdFree", "Failed with {0}", ex.Message);
        ClassTrace.TraceExceptionVerbose(ex);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Called by Administrative Portal to get a collection of  <see cref="LanvaNex.Datamanager.BuildInRoles"/>
    /// for user currently connected to the Administrative Portal. Administrative Portal will decide according to BuildInRoles
    /// which functions are hidden from the current user.
    /// </summary>
    /// <param name="administrativeProfile">The administrative profile.</param>
    /// <param name="isServerAdmin">if set to <c>true</c> [is server admin].</param>
    /// <param name="isProviderAdmin">if set to <c>true</c> [is provider admin].</param>
    /// <param name="isResellerAdmin">if set to <c>true</c> [is reseller admin].</param>
    /// <param name="isTenantAdmin">if set to <c>true</c> [is tenant admin].</param>
    /// <returns></returns>
    public ICollection<BuildInRoles> GetCurrentUserRoles(out string administrativeProfile,
                                                         out bool isServerAdmin,
                                                         out bool isProviderAdmin,
                                                         out bool isResellerAdmin,
                                                         out bool isTenantAdmin)
    {
      try
      {
        administrativeProfile = string.Empty;
        isServerAdmin = false;
        isProviderAdmin = false;
        isResellerAdmin = false;
        isTenantAdmin = false;

        SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserRoles", false);
        SPrincipal principal = CalleNex.GetCurrentPrincipal() as SPrincipal;
        if (principal == null)
        {
          return new List<BuildInRoles>();
        }

        var userDataAdapter = new Controller.UserDataAdapter();

        if (principal is SPowerCloudPrincipal)
        {
          string adminProfileId = ((SPowerCloudPrincipal)principal).AdminProfile;
          administrativeProfile = userDataAdapter.GetAdministratorProfileName(adminProfileId);
        }
        else
        {
          var userInfo = userDataAdapter.GetUserProfileInfo(principal.GetIpPbxUserID());
          administrativeProfile = userDataAdapter.GetAdministratorProfileName(userInfo.AdminProfileId);
        }

        isServerAdmin = ApiRoles.IsServerAdmin(principal);
        isProviderAdmin = ApiRoles.IsProviderAdmin(principal);
        isResellerAdmin = ApiRoles.IsResellerAdmin(principal);
        isTenantAdmin = ApiRoles.IsTenantAdmin(principal);

        return principal.Roles;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetCurrentUserRoles", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the reseller info if this tenant is managed by a reseller.
    /// </summary>
    /// <returns></returns>
    public TenantPbxInstanceResellerInfo GetResellerInfo()
    {
      ClassTrace.TraceVerbose("GetResellerInfo", "()");
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetResellerInfo", false);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
        if (LicenseManager.ServerType == ServerType.WhiteLabel 
         || LicenseManager.ServerType == ServerType.PowerCloud)
        {
          TenantPbxInstanceResellerInfo result = new Controller.LicenseDataAdapter().GetResellerInfoDocument() ?? new TenantPbxInstanceResellerInfo();
          return result;
        }
        return new TenantPbxInstanceResellerInfo();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetResellerInfo", "Failed with: {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    #region Counter For ServiceOverview Page (for now only called by web admin)

    /// <summary>
    /// Gets the entities count info.
    /// </summary>
    /// <returns></returns>
    public EntitiesCountInfo GetEntitiesCountInfo()
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetEntitiesCountInfo", false);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
        var adapter = new Controller.UserDataAdapter();
        var userIds = adapter.GetWebViewUserIds();
        int loginCount = 0;
        foreach (int userId in userIds)
        {
          var lastLogin = Server.Devices.DeviceListManager.GetLatestUserLoginTime(userId);
          if (!lastLogin.IsNull)
          {
            loginCount++;
          }
        }

        return new EntitiesCountInfo()
        {
          UsersCount = adapter.GetUsersCount(),
          UsersLoggedOnCount = loginCount,
          GroupsCount = adapter.GetGroupsCount()
        };
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetEntitiesCountInfo", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    #endregion

    #region EntityIdentifierValidator

    /// <summary>
    /// Determines whether [is name unique within velvodex ware] [the specified name].
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="entityType">Type of the entity.</param>
    /// <param name="id">The id. If id is not set, i.e. not currently available, the specified entity will
    /// be treated as a new entity that is currently not stored in the database.</param>
    /// <returns></returns>
    public bool IsNameUniqueWithinVelvodexWare(string name, EntityIdentifierType entityType, int id = 0)
    {
      ClassTrace.Function = "IsNameUniqueWithinVelvodexWare";
      ClassTrace.TraceInfo((object)"invoked");
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "IsNameUniqueWithinVelvodexWare", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
        Server.EntityIdentifierValidator entityIdentifierValidaator = new EntityIdentifierValidator(entityType, id);
        return entityIdentifierValidaator.IsNameUniqueWithinVelvodexWare(name);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("IsNameUniqueWithinVelvodexWare", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }


    #endregion

    #region Licensing

    /// <summary>
    /// Tries to activate the online key.
    /// </summary>
    /// <returns></returns>
    public string CreateActivationKey()
    {
      ClassTrace.TraceInfo("CreateActivationKey", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "CreateActivationKey", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ProposeLicenseActivation);
				RequestDocumentProvider activationApi = new RequestDocumentProvider( new TraceAdapter(ClassTrace));
        string activationKey = activationApi.CreateNewActivationKey();
				Controller.LicenseDataAdapter dalLicense = new Controller.LicenseDataAdapter();
        dalLicense.SetActivationKey(activationKey);
        return activationKey;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("CreateActivationKey", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Validates the activation key.
    /// </summary>
    /// <param name="key">The key.</param>
    public bool ValidateActivationKey(string key)
    {
      ClassTrace.TraceInfo("ValidateActivationKey", "invoked", null);
      try
      {
				bool crc8Ok = IpPbx.Cloud.RegistrationApi.DataAnnotations.Base58.CeckCrc8(key);
				return crc8Ok;
			}
      catch (Exception ex)
      {
        ClassTrace.TraceError("ValidateActivationKey", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Puts the activation key.
    /// </summary>
    /// <param name="key">The key.</param>
    public void PutActivationKey(string key)
    {
      ClassTrace.TraceInfo("PutActivationKey", "invoked", null);
      try
      {
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ProposeLicenseActivation);
				if (!IpPbx.Cloud.RegistrationApi.DataAnnotations.Base58.CeckCrc8(key))
				{
					throw new SArgumentException("CRC check failed for paramter 'key' failed");
				}
        var dalLicense = new Controller.LicenseDataAdapter();
        dalLicense.SetActivationKey(key);
			}
      catch (Exception ex)
      {
        ClassTrace.TraceError("PutActivationKey", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the activation key.
    /// </summary>
    /// <returns></returns>
    public string GetActivationKey()
    {
      ClassTrace.TraceInfo("GetActivationKey", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetActivationKey", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewLicenseActivation, BuildInRoles.ProposeLicenseActivation);
        string key = new Controller.LicenseDataAdapter().GetActivationKey();
        ClassTrace.TraceVerbose("GetActivationKey", "Key retrieved");
        return key;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetActivationKey", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the activation license server base address.
    /// </summary>
    /// <returns></returns>
    public string GetLicensingServerBaseAddress()
    {
      ClassTrace.TraceInfo("GetLicensingServerBaseAddress", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetLicensingServerBaseAddress", false);
        CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ViewServer);
        return (string)new DMGlobalConfig().ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "LicensingServerBaseAddress", string.Empty, false);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetLicensingServerBaseAddress", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Tests the license server connection.
    /// </summary>
    /// <returns></returns>
    public bool TestLicenseServerConnection()
    {
      ClassTrace.TraceInfo("TestLicenseServerConnection", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "TestLicenseServerConnection", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
        using (Server.Licensing.PublicActivationApi api = new Server.Licensing.PublicActivationApi())
        {
          return api.GetApiVersion() != null;
        }
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("TestLicenseServerConnection", "Failed with {0}", ex.Message);
        return false;
      }
    }

    /// <summary>
    /// Sets the address of the outbound HTTP proxy.
    /// </summary>
    /// <param name="uri">The URI.</param>
    public void SetOutboundHttpProxyAddress(string uri)
    {
      ClassTrace.TraceInfo("SetOutboundHttpProxyAddress", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "SetOutboundHttpProxyAddress", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
        new DMGlobalConfig().WriteGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyAddress", uri);

      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("SetOutboundHttpProxyAddress", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the address of the outbound HTTP proxy.
    /// </summary>
    /// <returns></returns>
    public string GetOutboundHttpProxyAddress()
    {
      ClassTrace.TraceInfo("GetOutboundHttpProxyAddress", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetOutboundHttpProxyAddress", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);

        return (string)new DMGlobalConfig().ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyAddress", string.Empty, false);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetOutboundHttpProxyAddress", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }


    /// <summary>
    /// Sets the outbound HTTP proxy username.
    /// </summary>
    /// <param name="username">The username.</param>
    public void SetOutboundHttpProxyUsername(string username)
    {
      SetOutboundHttpProxyCredentials(username, null);
    }

    /// <summary>
    /// Sets the outbound HTTP proxy credentials.
    /// </summary>
    /// <param name="username">The username.</param>
    /// <param name="password">The password or null for no changing password.</param>
    public void SetOutboundHttpProxyCredentials(string username, string password)
    {
      ClassTrace.TraceInfo("SetOutboundHttpProxyUsername", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "SetOutboundHttpProxyUsername", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);

        var dal = new DMGlobalConfig();
        dal.WriteGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyUser", username);
        if (password != null)
        {
          string protectedPassword = (password == string.Empty) ? string.Empty :
                  IpPbx.Configuration.Controller.Common.ProtectionExtension.Protect(password);
          dal.WriteGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyPassword", protectedPassword);
        }
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("SetOutboundHttpProxyUsername", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Gets the outbound HTTP proxy username.
    /// </summary>
    /// <returns></returns>
    public string GetOutboundHttpProxyCredentials()
    {
      ClassTrace.TraceInfo("GetOutboundHttpProxyCredentials", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetOutboundHttpProxyCredentials", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);

        return (string)new DMGlobalConfig().ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyUser", string.Empty, false);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetOutboundHttpProxyCredentials", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }


    /// <summary>
    /// Deletes the outbound HTTP proxy credentials.
    /// No action if credentials not set.
    /// </summary>
    public void DeleteOutboundHttpProxyCredentials()
    {
      ClassTrace.TraceInfo("DeleteOutboundHttpProxyCredentials", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "SetOutboundHttpProxyUsername", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
        var dal = new DMGlobalConfig();
        dal.TryDeleteGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyUser");
        dal.TryDeleteGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, "OutboundHttpProxyPassword");
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("DeleteOutboundHttpProxyCredentials", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }


    /// <summary>
    /// Gets the instance identifier.
    /// </summary>
    /// <returns></returns>
    public string GetInstanceId()
    {
      ClassTrace.TraceInfo("GetInstanceId", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetInstanceId", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
        string instanceId = GetInstanceIdFromApplicationSettings();
        if (string.IsNullOrEmpty(instanceId))
        {
          RequestDocumentProvider requestDocumentProvider = new RequestDocumentProvider(new TraceAdapter(ClassTrace));
          instanceId = requestDocumentProvider.CreateLocalInstanceId();
          SaveInstanceIdToApplicationSettings(instanceId);
        }
        return instanceId;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetInstanceId", "Failed with {0}", ex.Message);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Clears the instance identifier.
    /// </summary>
    public void ClearInstanceId()
    {
      Properties.Settings.Default.VelvodexWareInstanceId = string.Empty;
      Properties.Settings.Default.Save();
    }

    private string GetInstanceIdFromApplicationSettings()
    {
      var id = Properties.Settings.Default.VelvodexWareInstanceId;
      if (!string.IsNullOrEmpty(id))
      {
        return id;
      }
      return null;
    }

    private void SaveInstanceIdToApplicationSettings(string instanceId)
    {
      Properties.Settings.Default.VelvodexWareInstanceId = instanceId;
      Properties.Settings.Default.Save();
    }

    /// <summary>
    /// Gets the license status, need to know if there is user limit.
    /// </summary>
    /// <returns></returns>
    public LicenseActivationStatus GetActivationStatus()
    {
      ClassTrace.TraceInfo("GetActivationStatus", "invoked", null);
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "GetActivationStatus", false);
        CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewLicenseActivation, BuildInRoles.ProposeLicenseActivation);
        return Server.Licensing.RemoteStatus.ActivationStatus();
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetActivationStatus", "Failed with {0}", ex.Message);
        return new LicenseActivationStatus()
        {
          IsLicensed = false,
          IsEvaluation = false,
          IsActivated = false
        };
      }
    }

    #endregion
  }
}
