/*
 * Runs a WCF REST login endpoint. It checks user name and password by building a principal, then
 * issues access and refresh tokens, including a first-factor step that can create a two-factor
 * preshared key. It also reports tenant and remote-connector settings, and changes or resets
 * passwords. Every public operation wraps its work in try/catch and turns failures into a
 * WebFaultException carrying the WebApiFault from SDiagnostics.HandleException; several methods
 * rethrow faults they raised on purpose untouched. Password changes and resets write the encrypted
 * password back through the user dataset and then call NotifyChanges. A reset also mails the new
 * password through an HTML template whose macros are filled in.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Text;
using System.Text.RegularExpressions;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using IpPbxSrvRCW;
using Microsoft.IdentityModel.Tokens;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Security;
using PasswordPolicy = SWConfigDataSharedLib.Security.PasswordPolicy;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Licensing;
using RenviLix.Server.Monitoring;
using RenviLix.WebServices;
using RenviLix.WebServices.WCFUtils;
using SwaggerWcf.Attributes;
using IpPbx.Configuration.Controller.Model;

namespace RenviLix.RestServices
{
    /// <summary>
    /// One instance serves every request (InstanceContextMode.Single), and calls may run in
    /// parallel (ConcurrencyMode.Multiple). The static TenantDomain, DefaultSipRealm and
    /// _buildVersion are therefore read and written by concurrent calls without any lock.
    /// IncludeExceptionDetailInFaults is false, so clients see only the WebApiFault built in each
    /// catch block.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = false, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    [SwaggerWcf("/ippbx/client/v1.0/login")]
    public class LoginService : Interfaces.ILoginService
    {
        /// <summary>
        /// Single trace source used by every method here; its switch level also decides whether
        /// stack traces are written in the two-factor catch blocks.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WebServices, typeof(LoginService));

        /// <summary>
        /// Shared across calls. GetTenantInfo fills it only while it is empty, but ResetPassword
        /// overwrites it on every call; both then use it to split "login@domain" account names.
        /// </summary>
        internal static String TenantDomain { get; set; }
        /// <summary>
        /// Filled once by GetTenantInfo and then reused; it is returned as both the TenantDomain
        /// and the TenantName of TenantInfo.
        /// </summary>
        internal static String DefaultSipRealm { get; set; }

        [SwaggerWcfTag("Login")]
        public AuthenticationResult AcquireToken(Credentials credentials)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "AcquireToken");

                // The null check sits inside the try, so this SArgumentException is mapped to a
                // fault by HandleException rather than escaping raw.
                if (credentials == null)
                {
                    ClassTrace.TraceWarning("AcquireToken", "Missing credentials");
                    throw new SArgumentException("Missing credentials");
                }
                ClassTrace.TraceVerbose("AcquireToken", "UserName:'{0}'", credentials.UserName);

                AuthenticationResult retval = new AuthenticationResult();
                // Building the principal from name and password is where the credentials are
                // checked; a wrong password or unknown user surfaces as an exception that the
                // catch below turns into a fault.
                SIpPbxPrincipal principal = new SIpPbxPrincipal(credentials.UserName, credentials.Password);

                // An expired password stops the login before any token is issued. The exception
                // carries the user id and the password-policy flag, so the resulting fault
                // identifies the user who must change the password.
                if (principal.PasswordExpired)
                {
                    throw new SSecurityAccessException(principal.GetIpPbxUserID(), principal.IsPasswordPolicyEnabled(),
                    SSecurityAccessException.AccessErr.PasswordExpired,
                    SMessageResources.ErrorExchangePasswordUser);
                }

                // The access token is valid for 60 minutes; the refresh token returned with it is
                // what RefreshToken later accepts to issue a new pair.
                retval.AccessToken = CalleNex.GetSecurityToken(principal, TimeSpan.FromMinutes(60));
                retval.UserId = principal.GetIpPbxUserID();
                //change handling for remote connector
                retval.RefreshToken = CalleNex.GetSecurityRefreshToken(principal);

                return retval;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AcquireToken", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionVerbose(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public FirstFactorAuthenticationResult AcquireFirstFactorToken(Credentials credentials)
        {
            try
            {
                // Written null-safe because the null check only comes afterwards.
                ClassTrace.TraceVerbose("AcquireFirstFactorToken", "Username:'{0}'", credentials != null ? credentials.UserName : String.Empty);

                // Unlike AcquireToken, a missing body gives a direct 400 fault, which the first
                // catch rethrows unchanged instead of remapping.
                if (credentials == null)
                {
                    var fault = SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.BadRequest, "missing credentials");
                    throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
                }

                FirstFactorAuthenticationResult retval = new FirstFactorAuthenticationResult();
                SIpPbxPrincipal principal = new SIpPbxPrincipal(credentials.UserName, credentials.Password);

                if (principal.PasswordExpired)
                {
                    // The expired-password block only applies inside an HTTP request. Without a
                    // WebOperationContext, the first-factor token is issued even for an expired
                    // password.
                    if (WebOperationContext.Current != null)
                    {
                        // Throws when the user agent is missing or lacks "VelvodexIt!". For
                        // example, an agent of "Foo/1.0" throws, while any agent containing that
                        // marker continues to token issue despite the expired password.
                        if (String.IsNullOrEmpty(WebOperationContext.Current.IncomingRequest.UserAgent) ||
                                                  !WebOperationContext.Current.IncomingRequest.UserAgent.Contains("VelvodexIt!"))
                        {
                            throw new SSecurityAccessException(principal.GetIpPbxUserID(), principal.IsPasswordPolicyEnabled(),
                            SSecurityAccessException.AccessErr.PasswordExpired,
                            SMessageResources.ErrorExchangePasswordUser);
                        }
                    }
                }

                retval.UserId = principal.GetIpPbxUserID();

                AccessTokenType accessTokenType = AccessTokenType.FirstFactor;

                // Generate the two factor preshared key
                var userDataAccess = new UserDataAdapter();
                // A user without a two-factor key gets a new preshared key, returned once in
                // SharedKey, and the token is issued as FirstTimeFirstFactor. A user who already
                // has a key gets no SharedKey and a plain FirstFactor token.
                if (!userDataAccess.HasTwoFactorAuthKey(retval.UserId))
                {
                    var userTwoFactorAuthKey = TwoFactorAuthenticationProvider.CreateNewTwoFactorPresharedKey(retval.UserId);
                    retval.SharedKey = userTwoFactorAuthKey.PresharedKey;
                    accessTokenType = AccessTokenType.FirstTimeFirstFactor;
                }

                // This overload takes the token type instead of a lifetime, so the type chosen
                // above is carried inside the token.
                retval.AccessToken = CalleNex.GetSecurityToken(principal, accessTokenType);

                ClassTrace.TraceVerbose("AcquireFirstFactorToken", "Upn:'{0}' done", credentials.UserName);

                return retval;
            }
            catch (WebFaultException<WebApiFault>)
            {
                //don't handle webfaults
                throw;
            }
            catch (Exception ex)
            {
                //trace this error as warning, because AcquireFirstFactorToken throws Exception for wrong credentials or inactive user, not needed as error
                ClassTrace.TraceWarning("AcquireFirstFactorToken", "Failed with {0}", ex.Message);
                // The full stack trace is written only when the trace switch is at Verbose;
                // otherwise only the message is logged, as a warning.
                if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
                {
                    ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                }
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public AuthenticationResult AcquireTokenByTwoFactors(TwoFactorCredentials credentials)
        {
            try
            {
                ClassTrace.TraceVerbose("AcquireTokenByTwoFactors", "()");

                if (credentials == null)
                {
                    var fault = SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.BadRequest, "missing credentials");
                    throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
                }

                // All verification of the second factor and token creation happens in
                // TwoFactorAuthenticationProvider; this method only guards against null and maps
                // errors to faults.
                return TwoFactorAuthenticationProvider.AcquireTokenByTwoFactors(credentials);
            }
            catch (WebFaultException<WebApiFault>)
            {
                //don't handle webfaults
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceWarning("AcquireTokenByTwoFactors", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
                {
                    ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                }
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public AuthenticationResult RefreshToken(String token)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "RefreshToken");

                AuthenticationResult retval = new AuthenticationResult();
                var jwtHandler = new JwtSecurityTokenHandler();
                // CanReadToken only checks that the string is shaped like a JWT. Null or malformed
                // input raises an ArgumentException here, which the catch turns into a fault. The
                // content is checked by CheckClaimsPrincipalByRefreshToken, which also yields the
                // user name.
                if (!jwtHandler.CanReadToken(token))
                {
                    throw new ArgumentException("token is not a valid refresh token");
                }
                int tokenVersion;
                String userName;
                CalleNex.CheckClaimsPrincipalByRefreshToken(token, out tokenVersion, out userName);
                SPrincipal principal = null;
                //for remote connector and cached remote connector login only, refresh token doesnt contain password so that unauthorizedpricipal is created
                principal = SLoginManager.GetCachedPrincipal(userName);
                // When no principal is cached for that name, one is built from the name alone. The
                // refresh still succeeds after the cache has dropped the user, because no password
                // is needed.
                if(principal == null)
                {
                    principal = new SUnauthorizedPrincipal(userName);
                }

                // Issues the same 60-minute access token as AcquireToken plus a fresh refresh
                // token, so every refresh rotates both values.
                retval.AccessToken = CalleNex.GetSecurityToken(principal, TimeSpan.FromMinutes(60));
                retval.UserId = principal.GetIpPbxUserID();
                //change handling for remote connector
                retval.RefreshToken = CalleNex.GetSecurityRefreshToken(principal);

                return retval;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RefreshToken", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionVerbose(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public TenantInfo GetTenantInfo(string organizationalAccount)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetTenantInfo");

                var dataAccess = new DMGlobalConfig();
                //the tenant id must be in constant word!!
                var tenantId = SResourceManager.Localize(SStringResources.GCM_cwOemId);

                var globalConfigTable = GetGlobalConfigTable(dataAccess);
                // Both shared values are loaded only once, while empty; later calls reuse them
                // without rereading the config table.
                if (string.IsNullOrEmpty(TenantDomain))
                {
                    TenantDomain = GetTenantDomain(globalConfigTable);
                }
                if (string.IsNullOrEmpty(DefaultSipRealm))
                {
                    DefaultSipRealm = GetDefaultSipRealm(globalConfigTable);
                }

                UserInfo user = null;
                if (!String.IsNullOrEmpty(organizationalAccount))
                {
                    var getUserFromAcctName = new UserDataAdapter();
                    if (organizationalAccount.EndsWith(String.Format("@{0}", TenantDomain)))
                    {
                        user = getUserFromAcctName.GetUserInfoByLogin(organizationalAccount.Substring(0, organizationalAccount.Length - TenantDomain.Length - 1));
                    }
                    else
                    {
                        user = getUserFromAcctName.GetUserInfoByName(organizationalAccount);
                    }
                }

                // display status of two factor auth
                bool tfaEnabled = false;
                // The two-factor flag comes from the found user's admin profile; an empty account
                // or an unknown one starting with "*" keeps it false.
                if (user != null)
                {
                    tfaEnabled = TwoFactorAuthenticationProvider.IsTwoFactorAuthenticationRequiredForAdminProfile(user.AdminProfileId);
                }
                else if (!String.IsNullOrEmpty(organizationalAccount) && !organizationalAccount.StartsWith("*"))
                {
                    throw new UserDbException(UserDbException.Err.NotFound, "User not found");
                }

                //Gets the remote connector configuration
                var remoteConnectorAccess = new RemoteConnectorDataAdapter();
                var remoteConnectorConfig = remoteConnectorAccess.GetRemoteConnectorConfig();

                // With the remote connector disabled, every endpoint is an empty string and every
                // port array is empty. Fallback values also need their endpoint to be non-null. A
                // filled port array always holds exactly one port. DefaultSipRealm fills
                // TenantDomain and TenantName, while the authentication domain goes to
                // TenantAuthenticationDomain.
                var tenantInfo = new TenantInfo()
                {
                    AppUriId = String.Empty,
                    ClientID = String.Empty,
                    ConnectorEndpoint = remoteConnectorConfig.Enabled ? remoteConnectorConfig.ConnectorEndpoint.Host : String.Empty,
                    ConnectorPorts = remoteConnectorConfig.Enabled ? new Int32[] { remoteConnectorConfig.ConnectorEndpoint.Port } : new Int32[] { },
                    FallbackConnectorEndpoint = remoteConnectorConfig.Enabled && remoteConnectorConfig.ConnectorFallbackEndpoint != null ? remoteConnectorConfig.ConnectorFallbackEndpoint.Host : String.Empty,
                    FallbackConnectorPorts = remoteConnectorConfig.Enabled && remoteConnectorConfig.ConnectorFallbackEndpoint != null ? new Int32[] { remoteConnectorConfig.ConnectorFallbackEndpoint.Port } : new Int32[] { },
                    AuthenticationEndpoint = remoteConnectorConfig.Enabled ? remoteConnectorConfig.AuthenticationEndpoint.Host : String.Empty,
                    AuthenticationPorts = remoteConnectorConfig.Enabled ? new Int32[] { remoteConnectorConfig.AuthenticationEndpoint.Port } : new Int32[] { },
                    FallbackAuthenticationEndpoint = remoteConnectorConfig.Enabled && remoteConnectorConfig.AuthenticationFallbackEndpoint != null ? remoteConnectorConfig.AuthenticationFallbackEndpoint.Host : String.Empty,
                    FallbackAuthenticationPorts = remoteConnectorConfig.Enabled && remoteConnectorConfig.AuthenticationFallbackEndpoint != null ? new Int32[] { remoteConnectorConfig.AuthenticationFallbackEndpoint.Port } : new Int32[] { },
                    OnlineHelpUri = String.Empty,
                    TenantDomain = DefaultSipRealm,
                    TenantAuthenticationDomain = TenantDomain,
                    TenantId = 0,
                    UserId = 0,
                    OemId = tenantId,
                    TwoFactorAuthEnabledRequired = tfaEnabled,
                    TenantName = DefaultSipRealm
                };

                return tenantInfo;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTenantInfo", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public void ChangePassword(CredentialChange credentialChange)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "ChangePassword");
                // A null credentialChange fails here with a NullReferenceException, which the
                // general catch converts into a fault.
                ClassTrace.TraceInfo("ChangePassword", "(UserName: {0})", credentialChange.UserName);

                // validate token with followup faults
                var principal = new SIpPbxPrincipal(credentialChange.UserName, credentialChange.OldPassword);

                // The caller must authenticate with the old password, hold the Tenant role, and
                // map to a non-zero user id; any miss gives a 403 fault that the first catch
                // rethrows unchanged.
                if (!principal.IsInRole(BuildInRoles.Tenant.ToString()))
                {
                    var fault = SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.Forbidden, "Invalid user context");
                    throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
                }

                int currentUserId = principal.GetIpPbxUserID();
                if (currentUserId == 0)
                {
                    var fault = SDiagnostics.CreateWebApiFault(System.Net.HttpStatusCode.Forbidden, "Invalid user context");
                    throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
                }

                //select the user from db
                DMPhoneClient dataAccess = new DMPhoneClient();
                var dataSetUsers = new DataSetPhoneClient();
                // Exactly one user row must come back; zero or several rows abort before anything
                // is written.
                dataAccess.fillDataSetWithUser(ref dataSetUsers, currentUserId);
                if (dataSetUsers.Users.Rows.Count != 1)
                {
                    throw new SSystemException("User not found.");
                }
                // This row lives in dataSetUsers and is edited in place; updateDataSetWithUser
                // later writes it back from the same dataset.
                var dataEntryUser = (DataSetPhoneClient.UsersRow)dataSetUsers.Users.Rows[0];

                // verify new password quality against old one
                if (credentialChange.OldPassword.Equals(credentialChange.NewPassword))
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.RecurringPassword,
                                                       SMessageResources.ErrMessageNTPasswordOldPasswordMatch,
                                                       CalleNex.GetCurrentIpPbxUserName());
                }

                // verify new password against policy (if enabled)
                dataAccess.fillDataSetWithPhoneClientView(ref dataSetUsers, currentUserId);
                var phoneClientView = dataSetUsers.PhoneClientView[0];
                if (phoneClientView.PasswordPolicyEnabled == 1)
                {
                    // This call throws exceptions in the case of a policy violation..
                    PasswordPolicy.CheckPasswordPolicy(phoneClientView.Name, credentialChange.NewPassword);
                }

                // invalidate issued user principal
                if (principal != null)
                {
                    // The principal is reset and all stored token references deleted before the
                    // new password is saved. If the later write fails, existing refresh tokens are
                    // already invalid.
                    principal.Reset();
                }

                // Remove all user token references (invalidate all existing refresh tokens)
                var securityDataAdapter = new SecurityDataAdapter();
                securityDataAdapter.DeleteUserTokenReference(currentUserId);

                var encr = new SCrypt();
                // Stored with SCrypt.EncryptDES, the same form that ResetPassword and the reset
                // mail body decrypt.
                dataEntryUser.IpPbxPassword = encr.EncryptDES(credentialChange.NewPassword);
                dataAccess.updateDataSetWithUser(dataSetUsers);
                // Clears the expired flag that ResetPassword sets. After a reset, AcquireToken
                // fails with PasswordExpired until this method has run.
                dataAccess.SetPasswordExpired(currentUserId, false);

                // Raises a change notification for the user once the new password is stored.
                NotifyChanges(currentUserId);
            }
            catch (WebFaultException<WebApiFault>)
            {
                //don't handle webfaults
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ChangePassword", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public IpPbx.Web.Model.Version GetServiceVersion()
        {
            try
            {
                // The version comes from the assembly that defines CUserEnumImpl, not from this
                // service's assembly; GetBuildVersion reads the executing assembly instead.
                var version = typeof(CUserEnumImpl).Assembly.GetName().Version;
                return new IpPbx.Web.Model.Version()
                {
                    Major = version.Major,
                    Minor = version.Minor,
                    Build = version.Build,
                    Revision = version.Revision
                };
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServiceVersion", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public string GetBuildVersion()
        {
            try
            {
                // Cached in the static _buildVersion after the first read. Concurrent first calls
                // may each read the file, but they store the same product version.
                if (!String.IsNullOrEmpty(_buildVersion))
                {
                    return _buildVersion;
                }
                var info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                _buildVersion = info.ProductVersion;
                return _buildVersion;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetBuildVersion", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public IpPbx.Web.Model.Version GetApiVersion()
        {
            return new IpPbx.Web.Model.Version() { Major = 1, Minor = 0, Build = 0, Revision = 6 };
        }

        [SwaggerWcfTag("Login")]
        public void ResetPassword(String username)
        {
            try
            {
                if (String.IsNullOrEmpty(username))
                {
                    throw new ArgumentException("Missing or empty parameter 'username'");
                }
                var dataAccess = new DMGlobalConfig();

                var globalConfigTable = GetGlobalConfigTable(dataAccess);
                // Unlike GetTenantInfo, this always rereads the config and overwrites the shared
                // TenantDomain.
                TenantDomain = GetTenantDomain(globalConfigTable);

                //get user id
                var dmPhoneClient = new DMPhoneClient();
                int userID = 0;
                String[] usernameParts = username.Split('@');
                if (usernameParts.Length == 2 &&
                    !String.IsNullOrEmpty(TenantDomain) &&
                    String.Equals(TenantDomain, usernameParts[1]))
                {
                    userID = dmPhoneClient.GetUserIDByLoginName(usernameParts[0]);
                }
                // An id of 0 means the lookup found nobody.
                if (userID == 0)
                {
                    userID = dmPhoneClient.GetUserIDByEmail(username);
                }
                if (userID == 0)
                {
                    throw new ArgumentException("User not found.");
                }
                var dataSetUsers = new DataSetPhoneClient();

                //select the user from db
                dmPhoneClient.fillDataSetWithUser(ref dataSetUsers, userID);
                if (dataSetUsers.Users.Rows.Count != 1)
                {
                    throw new SSystemException("User not found.");
                }
                var dataEntryUser = (DataSetPhoneClient.UsersRow)dataSetUsers.Users.Rows[0];

                //get the main email
                var userEmail = dmPhoneClient.GetEmailByUserID(userID);
                // The e-mail address is required before anything changes, so no password is
                // replaced for a user who could not be told the new one.
                if (String.IsNullOrEmpty(userEmail))
                {
                    throw new Exception("The user has no email address.");
                }

                //Generate a new password
                var newPassword = SRandomPassword.Generate();
                var encr = new SCrypt();

                //compare with the existing one
                var currentPassword = (!dataEntryUser.IsIpPbxPasswordNull()) ? encr.DecryptDES(dataEntryUser.IpPbxPassword) : String.Empty;
                dataEntryUser.IpPbxPassword = encr.EncryptDES(newPassword);
                dmPhoneClient.updateDataSetWithUser(dataSetUsers);
                // Marks the new password as expired, so the user must change it through
                // ChangePassword before AcquireToken will issue tokens again.
                dmPhoneClient.SetPasswordExpired(userID, true);

                NotifyChanges(userID);

                // Mail is sent only when the generated password differs from the old one. The new
                // password is already stored and expired by now, so a failed mail still leaves it
                // changed.
                if (currentPassword != newPassword)
                {
                    //send email
                    try
                    {
                        this.SendPasswordByEmail(userID, userEmail);
                    }
                    catch (Exception)
                    {
                        // The cause of the mail failure is replaced by a generic message before
                        // the outer catch maps it to a fault.
                        throw new SystemException("Reset password email could not be sent");
                    }
                }
            }
            catch (WebFaultException<WebApiFault>)
            {
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ResetPassword", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public IpPbx.Configuration.Model.Entities.SystemHealthInfo GetSystemHealth()
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetSystemHealth");

                return SystemHealth.GetInfo();
            }
            catch (Exception ex)
            {
                // The failure is written to the event log, as an Information entry with the
                // Err_RestService message id, before being turned into a fault.
                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore,
                      EventLogEntryType.Information,
                      EventCategoryConfigDataStore.MessageIDs.Err_RestService,
                      ex.Message);

                ClassTrace.TraceError("GetSystemHealth", "Failed with {0}", ex.Message);

                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcfTag("Login")]
        public List<FeatureLicenseInfo> GetTenantFeatureLicenseInfo()
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetTenantFeatureLicenseInfo");

                return CloudLicenseBroker.Get().GetTenantFeatureLicenseInfo();
            }
            catch (Exception ex)
            {
                // Logged to the event log with the licensing message id before the fault is built;
                // no exception trace is written here.
                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore,
                      EventLogEntryType.Information,
                      EventCategoryConfigDataStore.MessageIDs.Err_LicenseInformation,
                      ex.Message);

                ClassTrace.TraceError("GetTenantFeatureLicenseInfo", "Failed with {0}", ex.Message);

                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        #region Private

        private String GetTenantDomain(DataSetGlobalConfig.GlobalConfigDataTable globalConfig)
        {
            if (globalConfig.Count < 0)
            {
                return String.Empty;
            }

            // Only the first row of the global config table is used.
            return globalConfig[0].TenantDomain;
        }

        private String GetDefaultSipRealm(DataSetGlobalConfig.GlobalConfigDataTable globalConfig)
        {
            if (globalConfig.Count < 0)
            {
                return String.Empty;
            }

            return globalConfig[0].DefaultSIPRealm;
        }

        /// <summary>
        /// Fills a new dataset on every call; nothing here caches the config.
        /// </summary>
        private DataSetGlobalConfig.GlobalConfigDataTable GetGlobalConfigTable(DMGlobalConfig dm)
        {
            var globalConfig = new DataSetGlobalConfig();
            dm.fillDataSet(ref globalConfig);
            return globalConfig.GlobalConfig;
        }

        private void NotifyChanges(int userId)
        {
            DMUser dataAccess = new DMUser();
            var dataset = new DataSetUser();

            // Loads only the row for userId, which UserStaticConfigChangeDetection turns into the
            // static config sent with the notification.
            dataAccess.fillDataSet(ref dataset, new OrderBy[] { }, true, false,
                                   DMUser.SubtableNames.NotSet, userId, "", "", "",
                                   SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");

            TUserStatic info = ChangeManagement.Detection.UserStaticConfigChangeDetection.getConfig(dataset.Users[0]);
            // Notifies with hasChanged, Created and NotifyPhone all false, so the event carries no
            // user change and no phone is told.
            ChangeManager.NotifyUserStaticChanged(userId, info, /* hasChanged = */ false, Created: false, NotifyPhone: false); //we need a notify event to restart authentication listener
        }

        private void SendPasswordByEmail(int userId, string userEmail)
        {
            DMUserView dataAccess = new DMUserView();
            var dataset = new DataSetUserView();
            // Loads the whole user view and then picks the row by id.
            dataAccess.fillDataSet(dataset);

            if (dataset.Users.Rows.Count == 0)
            {
                throw new SArgumentException("No user could be found (DMUserView).");
            }

            var userEntry = dataset.Users.FindByUserID(userId);
            
            // get mail template
            var filesAccess = new DMFiles();
            var mailTemplateData = filesAccess.GetTemplateFileData("PasswordResetMailTemplate.html");
            // The subject is taken from the template's title tag, so one template file supplies
            // both subject and body.
            var mailSubject = GetPasswordResetMailSubject(mailTemplateData);

            // get product version by asking the DCP server
            var productInfo = GetProductInfoFromServer();
            var productCommunicationsLayerResult = productInfo.Item1;
            var productInformation = productInfo.Item2;
            // A non-zero call result aborts before the body is built or any mail goes out.
            if (productCommunicationsLayerResult != 0) //OALDIS_NOERROR
            {
                throw new SArgumentException("Could not determine product version.");
            }

            // prepare mail body
            var mailBody = GetPasswordResetMailBody(userEntry, userEmail, mailTemplateData, productInformation);

            // send email
            MailManager.SendIpPbxMail(userEmail, mailSubject, mailBody, true);

            ClassTrace.TraceInfo("SendPasswordResetMail", "Mail sent to user '{0}' ({1} / {2})",
                userEntry.Name, userId, userEmail);
        }

        private string GetPasswordResetMailSubject(string mailTemplateData)
        {
            ClassTrace.TraceVerbose("GetPasswordResetMailSubject", "Getting mail subject");

            // Lazy match with surrounding whitespace trimmed. Because '.' does not match a
            // newline, the title text must sit on one line. For example, "<title>  Password reset
            // </title>" gives "Password reset".
            var titleRegexMatch = Regex.Match(mailTemplateData, @"<title>\s*(.+?)\s*</title>");
            if (!titleRegexMatch.Success)
            {
                throw new SArgumentException("Password reset email template does not contain the required title tag.");
            }
            return titleRegexMatch.Groups[1].Value;
        }

        private string GetPasswordResetMailBody(DataSetUserView.UsersRow userEntry, string userEmail, string mailTemplateData,
            TIpPbxProductInformation3 productVersion)
        {
            ClassTrace.TraceVerbose("GetPasswordResetMailBody", "Preparing body for '{0}' ({1})",
                userEntry.Name, userEntry.UserID);

            // get data needed for the email
            var dataAccess = new DMGlobalConfig();
            try
            {
                var globalConfigTable = GetGlobalConfigTable(dataAccess);
                var tenantDomain = GetTenantDomain(globalConfigTable);

                var encryptor = new SCrypt();
                // Placeholders are replaced as literal text. {UserPassword} is the decrypted
                // stored password, and {Upn} is empty when no tenant domain is set.
                var macroDictionary = new Dictionary<string, string>
                {
                    {"{UserId}", userEntry.UserID.ToString()},
                    {"{Username}", userEntry.Name},
                    {"{Upn}", ConstructUserPrincipalName(userEntry.Name, tenantDomain)},
                    {"{UserPassword}", (!userEntry.IsIpPbxPasswordNull()) ? encryptor.DecryptDES(userEntry.IpPbxPassword) : String.Empty},
                    {"{EmailAddress}", userEmail},
                };
                var productVersionMajorString = productVersion.m_sVersionMajor;
                var productVersionMinorString = productVersion.m_sVersionMinor;
                var productVersionFullString = ConstructFullVersionString(productVersionMajorString, productVersionMinorString);
                macroDictionary.Add("{ProductVersion}", productVersionFullString);

                foreach (var pair in macroDictionary)
                {
                    // String.Replace replaces every occurrence of each placeholder, one macro at a
                    // time in dictionary order.
                    mailTemplateData = mailTemplateData.Replace(pair.Key, pair.Value);
                }

                return mailTemplateData;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex);
                throw;
            }
            finally
            {
                // Disposed in finally, so the config data manager is released on both success and
                // failure.
                dataAccess.Dispose();
            }
        }

        private Tuple<int, TIpPbxProductInformation3> GetProductInfoFromServer()
        {
            try
            {
                ClassTrace.TraceInfo("GetProductInfoFromServer", "(...)");

                // Opens a connection to the configured IpPbx server address just for this one
                // query.
                var dcpConnection = new SClPbx(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
                TIpPbxProductInformation3 productInformation = null;
                int dcpCallResult = dcpConnection.GetProductInformation(ref productInformation);
                dcpConnection.Dispose();

                // A null result or an empty major version is treated as a failure even when the
                // call result is 0. Otherwise the raw call result is returned for the caller to
                // check.
                if (productInformation == null)
                {
                    throw new SSystemException("No ProductInformation object created.");
                }
                if (productInformation.m_sVersionMajor.Length == 0)
                {
                    throw new SSystemException("ProductInformation empty.");
                }

                ClassTrace.TraceInfo("GetProductInfo", "done");

                return Tuple.Create(dcpCallResult, productInformation);
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                ClassTrace.TraceWarning("GetProductInfo", "Failed with {0}", cex.Message);
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetProductInfo", "Failed with {0}", ex.Message);
                throw;
            }
        }

        private string ConstructFullVersionString(string major, string minor)
        {
            // The minor part is parsed and padded to two digits: major "12" and minor "5" give
            // "12.05", and minor "123" gives "12.123". A non-numeric minor throws FormatException.
            var minorInt = Convert.ToInt32(minor);
            var minorRevised = minorInt.ToString("00");
            var builder = new StringBuilder(10);
            builder.Append(major);
            builder.Append('.');
            builder.Append(minorRevised);
            return builder.ToString();
        }

        private string ConstructUserPrincipalName(string username, string domainName)
        {
            if (String.IsNullOrEmpty(domainName))
            {
                return String.Empty;
            }
            var builder = new StringBuilder(50);
            builder.Append(username);
            builder.Append('@');
            builder.Append(domainName);
            return builder.ToString();
        }

        #endregion Private

        /// <summary>
        /// Shared cache for GetBuildVersion; null until the first call reads the file version.
        /// </summary>
        private static string _buildVersion = null;
    }
}
