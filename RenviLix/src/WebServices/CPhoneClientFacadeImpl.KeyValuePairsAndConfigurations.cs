/*
 * Serves a calling phone client's per-user settings over WCF: profile key/value lists, groups,
 * tenant realm, remote inquiry configuration and credentials, call forwarding, default media
 * encryption type, federation and chat configuration. Most operations follow one path: a userId of
 * 0 is replaced by the caller's own IpPbx user ID, a role check is chosen by whether the caller
 * acts on itself or on another user, and the work goes to a data adapter created for that call.
 * Write operations that report a change then notify ChangeManager, PhonebookManager or SyncManager
 * and may write a change log. Every public method catches all exceptions, traces them and rethrows
 * them as FaultException<TException>. The service runs as one instance with concurrent calls, so
 * the only state shared between calls is the static fields.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Controller.Model.Extensions;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Controller;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Model;
using Group = IpPbx.Web.Model.Group;
using Microsoft.Win32;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection.RestServices;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Server.Licensing;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Permissions;
using System.ServiceModel;
using System.Text;
using System.Timers;
using System.Web;
using BuildInRoles = LanvaNex.Datamanager.BuildInRoles;

namespace RenviLix.WebServices
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,
                     ConcurrencyMode                 = ConcurrencyMode.Multiple,
                     InstanceContextMode             = InstanceContextMode.Single,
                     MaxItemsInObjectGraph           = 2147483647)]
    public partial class CPhoneClientFacadeImpl : IPhoneClientFacade
    {
        #region //// members ////

        /// <summary>
        /// Trace source for every method here; its TraceSwitch.Level is also read directly to
        /// decide whether the costly per-entry dumps are built.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WEBSERVICE, typeof(CPhoneClientFacadeImpl));

        /// <summary>
        /// Roles asserted whenever the target user is the caller's own IpPbx user, in every method
        /// that distinguishes self from other.
        /// </summary>
        private static BuildInRoles[] accessRoles            = new BuildInRoles[] { BuildInRoles.User, BuildInRoles.System };
        /// <summary>
        /// Roles asserted when a caller reads another user's data, for example in GetGroups,
        /// GetTenantInfo and GetRemoteInquiryConfiguration.
        /// </summary>
        private static BuildInRoles[] accessRolesServer      = new BuildInRoles[] { BuildInRoles.System, BuildInRoles.Reporting };
        private static BuildInRoles[] accessRolesServerAdmin = new BuildInRoles[] { BuildInRoles.Administrator, BuildInRoles.Reporting };
        /// <summary>
        /// Roles asserted when a caller changes another user's data. GetKeyValuePairs also uses
        /// this set for reads of another user.
        /// </summary>
        private static BuildInRoles[] writeAccessRolesServer = new BuildInRoles[] { BuildInRoles.SystemConfig, BuildInRoles.Reporting };

        private static object ms_PresenceDataLock = new object();

        #endregion //// members ////


        private static Action TestAction { get; set; } = null;

        private static int? fn = new System.Nullable<int>();


        #region //// GetKeyValuePairs ////

        /// <summary>
        /// Returns the named profile list of a user, filtered by keys, as the adapter builds it. A
        /// userId of 0 means the caller itself.
        /// </summary>
        public ICollection<ProfileEntry> GetKeyValuePairs(int userId,
                                                          UserProfileDataAdapter.KeyValuePairListName name,
                                                          ICollection<string> keys)
        {
            try
            {
                // Called before the authorization check, so rejected calls are recorded as well.
                SDiagnostics.OnCallReceived(ClassTrace, "GetKeyValuePairs");

                #region //// Check authorization ////

                // for compatibilty reasons with non-verified requests
                if (userId == 0)
                {
                    // A 0 ID is mapped to the caller's own user. If the caller has no IpPbx user,
                    // this also yields 0, and the next check rejects it.
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }

                // The role set depends on the target. For example, a caller with user ID 42
                // passing 0 or 42 needs accessRoles, while passing 17 needs
                // writeAccessRolesServer.
                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                #endregion //// Check authorization ////

                ClassTrace.TraceInfo("GetKeyValuePairs", "UserID: {0}, Name: {1}", userId, name);

                var result = new UserProfileDataAdapter().GetKeyValuePairs(userId, name, keys);
                // The dump is built only when the level is exactly Verbose. Each entry prints its
                // integer value if set, otherwise its string, so an entry with ValueInt 5 logs
                // "Key: k, Value='5'".
                if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
                {
                    var sb = new StringBuilder();

                    result.ToList().ForEach(x =>
                                            {
                                                sb.AppendLine(string.Format("Key: {0}, Value='{1}'", x.Key,
                                                                            x.ValueInt.HasValue ? x.ValueInt.Value.ToString() : x.ValueString));
                                            });

                    STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, sb.ToString());
                }

                return result;
            }
            catch (Exception e)
            {
                // Only the message is traced at error level; the stack trace follows only at
                // verbose level. The exception is then wrapped so the client gets a typed SOAP
                // fault instead of an unhandled service error.
                ClassTrace.TraceError("GetKeyValuePairs", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// GetKeyValuePairs ////

        #region //// PutKeyValuePair ////

        /// <summary>
        /// Stores the given entries in the named profile list of a user. The same self-or-other
        /// authorization as GetKeyValuePairs applies.
        /// </summary>
        public void PutKeyValuePairs(int                                    userId,
                                     UserProfileDataAdapter.KeyValuePairListName name,
                                     ICollection<ProfileEntry>                  keyValuePairs)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "PutKeyValuePairs");

                #region //// Check authorization ////

                // for compatibilty reasons with non-verified requests
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                #endregion //// Check authorization ////

                ClassTrace.TraceInfo("PutKeyValuePairs", "UserID: {0}, Name: {1}", userId, name);
                if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
                {
                    var sb = new StringBuilder();

                    // The incoming entries are dumped before the write, so the trace shows what
                    // was requested even if the adapter then fails.
                    keyValuePairs.ToList().ForEach(x =>
                                                   {
                                                       sb.AppendLine(string.Format("Key: {0}, Value='{1}'",
                                                                                   x.Key,
                                                                                   x.ValueInt.HasValue
                                                                                       ? x.ValueInt.Value.ToString()
                                                                                       : x.ValueString));
                                                   });

                    STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, sb.ToString());
                }

                // The adapter reports whether anything actually changed; an unchanged write
                // produces no change notification.
                var dirty = new UserProfileDataAdapter().PutKeyValuePairs(userId, name, keyValuePairs);

                if (dirty)
                {
                    // Subscribers to user profile changes are told which user changed. The two
                    // false flags are passed through as they stand.
                    ChangeManager.NotifyChanged(SubscriptionType.UserProfile, userId, false, false);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutKeyValuePairs", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// PutKeyValuePair ////


        #region //// GetGroups ////

        /// <summary>
        /// Returns the groups the adapter lists for a user.
        /// </summary>
        public ICollection<Group> GetGroups(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetGroups");

                #region //// Check authorization ////

                // for compatibilty reasons with non-verified requests
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                // Unlike the profile methods, a user ID that stays 0 is not rejected here. Instead
                // the caller must hold Administrator, and 0 is passed on to the adapter.
                if (userId != 0)
                {
                    if (userId == CalleNex.GetCurrentIpPbxUserID())
                    {
                        CalleNex.AssertCallingPrincipalRole(accessRoles);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                    }
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);
                }

                #endregion //// Check authorization ////

                ClassTrace.TraceInfo("GetGroups", "({0})", userId);

                return new MobileClientDataAdapter().GetGroups(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetGroups", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// GetGroups ////



        #region //// GetTenantData ////

        /// <summary>
        /// Builds tenant info from the global configuration rather than from anything
        /// user-specific. The userId only selects the authorization path.
        /// </summary>
        public Tenant GetTenantInfo(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTenantInfo");

                #region //// Check authorization ////

                // for compatibilty reasons with non-verified requests
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId != 0)
                {
                    if (userId == CalleNex.GetCurrentIpPbxUserID())
                    {
                        CalleNex.AssertCallingPrincipalRole(accessRoles);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                    }
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);
                }

                #endregion //// Check authorization ////

                ClassTrace.TraceInfo("GetTenantInfo", "({0})", userId);

                // The whole global config data set is filled, and only its first row is read.
                var dataSetGlobalConfig = new DataSetGlobalConfig();
                (new DMGlobalConfig()).fillDataSet(ref dataSetGlobalConfig);

                // An empty GlobalConfig table makes this index throw, which reaches the client as
                // a fault.
                var row = dataSetGlobalConfig.GlobalConfig[0];

                // Both name and domain name carry the default SIP realm.
                return new Tenant() { DomainName = row.DefaultSIPRealm, Name = row.DefaultSIPRealm };
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetTenantInfo", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// GetTenantData ////


        #region //// SetRemoteInquiryConfiguration ////

        /// <summary>
        /// Replaces the enabled flag, PIN usage flag and PIN of a user's remote inquiry. When
        /// something changed, it notifies change management and writes a change log.
        /// </summary>
        public void SetRemoteInquiryConfiguration(Int32 userId, Boolean enabled, Boolean usePin, String pin)
        {
            // Unlike most methods here, the call is recorded outside the try, so a failure in this
            // call is not turned into a fault.
            SDiagnostics.OnCallReceived(ClassTrace, "SetRemoteInqConf");
            try
            {
                #region //// Check authorization ////

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                #endregion //// Check authorization ////

                var ctrl = new UserDataAdapter();
                var conf = ctrl.GetRemoteInquiryConfiguration(userId);
                var cred = new MobileClientDataAdapter().GetRemoteInquiryCredentialsEntity(userId);
                // Both the configuration and the credentials entity must exist, because the change
                // snapshot below needs fields from each. If either is missing, the call fails with
                // USER_NOT_FOUND.
                if (conf == null || cred == null)
                {
                    throw new UserDbException(UserDbException.Err.USER_NOT_FOUND, "User not found");
                }

                var log = new UserChangeLog();

                // The snapshot is filled from the stored values and carries the change log object.
                // It is the record later passed to NotifyUserRemoteInquiryChanged.
                var rawOldRemoteInquiry = new TRemoteInquiry()
                                          {
                                              RIEnabled        = conf.Enabled,
                                              RIUsePIN         = conf.UsePIN,
                                              UserID           = userId,
                                              RIFolder         = cred.Folder,
                                              RIPassword       = cred.Password,
                                              RIServername     = cred.ServerName,
                                              RIUseFromAddress = cred.UseFromAddress,
                                              RIUseSSL         = cred.UseSsl,
                                              RIUsername       = cred.UserName,
                                              RIPIN            = conf.PIN,
                                              Log              = log
                                          };


                conf.Enabled = enabled;
                conf.UsePIN = usePin;
                SCrypt crypt = new SCrypt();
                // The PIN is DES-encrypted with SCrypt before storage, so conf.PIN and the
                // snapshot's RIPIN hold the encrypted form.
                conf.PIN     = crypt.EncryptDES(pin);
                var dirty = ctrl.SetRemoteInquiryConfiguration(userId, conf);

                // Only after a real change are the snapshot's configuration fields replaced by the
                // new values. Its credential fields keep what was read at the start.
                if (dirty)
                {
                    rawOldRemoteInquiry.RIEnabled = conf.Enabled;
                    rawOldRemoteInquiry.RIUsePIN  = conf.UsePIN;
                    rawOldRemoteInquiry.RIPIN     = conf.PIN;
                    ChangeManager.NotifyUserRemoteInquiryChanged(userId, rawOldRemoteInquiry);

                    // The log is written after the notification has received the snapshot holding
                    // the same log object.
                    log.WriteChangeLog();
                }

                // The PIN itself is never traced. A non-empty PIN shows as "****" and a null or
                // empty one as ''.
                string logPin = String.IsNullOrEmpty(pin) ? String.Empty : "****";
                ClassTrace.TraceInfo("SetRemoteInqConf", "( userId: {0}, pin: '{1}')", userId, logPin);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetRemoteInqConf", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// SetRemoteInquiryConfiguration ////


        #region //// GetRemoteInquiryConfiguration ////

        /// <summary>
        /// Reads the remote inquiry configuration through MobileClientDataAdapter. The setter above
        /// reads and writes it through UserDataAdapter.
        /// </summary>
        public RemoteInquiryConfiguration GetRemoteInquiryConfiguration(int userId)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetRemoteInqConf");
            try
            {
                #region //// Check authorization ////

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                }

                #endregion //// Check authorization ////

                return new MobileClientDataAdapter().GetRemoteInquiryConfiguration(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRemoteInqConf", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// RemoteInquiryConfiguration ////


        #region //// GetRemoteInquiryCredentials ////

        /// <summary>
        /// Returns a user's remote inquiry credentials. Reading another user's credentials requires
        /// accessRolesServer.
        /// </summary>
        public RemoteInquiryCredentials GetRemoteInquiryCredentials(int userId)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetRemoteInquiryCredentials");
            try
            {
                CheckPermissions(userId, accessRolesServer);
                // CheckPermissions gets userId by value, so its own 0 replacement does not reach
                // this method; the mapping is repeated here before the lookup.
                userId = userId == 0 ? CalleNex.GetCurrentIpPbxUserID() : userId;

                return new MobileClientDataAdapter().GetRemoteInquiryCredentials(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRemoteInquiryCredentials", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// GetRemoteInquiryCredentials ////


        #region //// SetRemoteInquiryCredentials ////

        /// <summary>
        /// Stores new remote inquiry credentials for a user. When the adapter reports a change, it
        /// notifies change management with the updated credential fields and writes a change log.
        /// </summary>
        public void SetRemoteInquiryCredentials(int userId, RemoteInquiryCredentials remoteInquiryCredentials)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "SetRemoteInquiryCredentials");
            try
            {
                // Writes to another user require writeAccessRolesServer; writes to the caller's
                // own user require accessRoles.
                CheckPermissions(userId, writeAccessRolesServer);
                userId = userId == 0 ? CalleNex.GetCurrentIpPbxUserID() : userId;

                var conf = new UserDataAdapter().GetRemoteInquiryConfiguration(userId);

                var ctrl = new MobileClientDataAdapter();
                var cred = ctrl.GetRemoteInquiryCredentialsEntity(userId);
                // Unlike SetRemoteInquiryConfiguration, a missing configuration or credentials
                // entity ends the call silently, without storing anything or raising a fault.
                if (conf == null || cred == null)
                {
                    return;
                }

                var log = new UserChangeLog();

                var rawOldRemoteInquiry = new TRemoteInquiry()
                                          {
                                              RIEnabled        = conf.Enabled,
                                              RIUsePIN         = conf.UsePIN,
                                              UserID           = userId,
                                              RIFolder         = cred.Folder,
                                              RIPassword       = cred.Password,
                                              RIServername     = cred.ServerName,
                                              RIUseFromAddress = cred.UseFromAddress,
                                              RIUseSSL         = cred.UseSsl,
                                              RIUsername       = cred.UserName,
                                              RIPIN            = conf.PIN,
                                              Log              = log
                                          };


                // The incoming DTO goes to the adapter as is. The snapshot is refreshed below only
                // if this reports a change.
                var dirty = ctrl.PutRemoteInquiryCredentials(userId, remoteInquiryCredentials);

                if (dirty)
                {
                    // The entity is read again after the write, so the snapshot carries the
                    // credentials as stored rather than as sent. Its configuration fields stay as
                    // first read.
                    cred = ctrl.GetRemoteInquiryCredentialsEntity(userId);

                    rawOldRemoteInquiry.RIFolder         = cred.Folder;
                    rawOldRemoteInquiry.RIPassword       = cred.Password;
                    rawOldRemoteInquiry.RIServername     = cred.ServerName;
                    rawOldRemoteInquiry.RIUseFromAddress = cred.UseFromAddress;
                    rawOldRemoteInquiry.RIUseSSL         = cred.UseSsl;
                    rawOldRemoteInquiry.RIUsername       = cred.UserName;
                    ChangeManager.NotifyUserRemoteInquiryChanged(userId, rawOldRemoteInquiry);

                    log.WriteChangeLog();
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetRemoteInquiryCredentials", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// SetRemoteInquiryCredentials ////


        #region //// private ////

        /// <summary>
        /// Shared authorization for the credential methods. A userId of 0 resolves to the caller,
        /// and fails if the caller has no IpPbx user. Acting on oneself requires accessRoles;
        /// acting on another user requires the passed set. For example, caller 42 with userId 17
        /// and writeAccessRolesServer must hold that set.
        /// </summary>
        private void CheckPermissions(int userId, BuildInRoles[] requiredAccessRoles)
        {
            // for compatibilty reasons with non-verified requests
            if (userId == 0)
            {
                userId = CalleNex.GetCurrentIpPbxUserID();

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }
            }

            // For a userId of 0, this compares the resolved ID, which always equals the caller's,
            // so the self branch is taken.
            if (userId == CalleNex.GetCurrentIpPbxUserID())
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);
            }
            else
            {
                CalleNex.AssertCallingPrincipalRole(requiredAccessRoles);
            }
        }

        #endregion //// private ////


        #region //// Forwarding Configuration ////

        #region //// GetForwardingConfiguration ////

        /// <summary>
        /// Returns a user's forwarding configuration. This method records the call with
        /// OnWebMethodInvoked instead of OnCallReceived.
        /// </summary>
        public ForwardingConfiguration GetForwardingConfiguration(Int32 userId)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetForwardingConfiguration");

                #region //// Autorisation ////

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }
                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }
                // Reading one's own forwarding asserts no role at all. Reading another user's
                // forwarding requires System.
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.System);
                }

                #endregion

                return new MobileClientDataAdapter().GetForwardingConfiguration(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetForwardingConfiguration", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// GetForwardingConfiguration ////


        #region //// SetForwardingConfiguration ////

        /// <summary>
        /// Stores a user's forwarding configuration and returns the adapter's result unchanged.
        /// Writing another user's forwarding requires SystemConfig.
        /// </summary>
        public bool PutForwardingConfiguration(int userId, ForwardingConfiguration forwardingconfiguration)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutForwardingConfiguration");

                #region //// Autorisation ////

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }
                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemConfig);
                }

                #endregion

                // The detector is created with the caller's identity name before the write, and
                // DetectChanges is called after it, so the two calls bracket the adapter write.
                var detect = new UserServiceChangeDetection(userId, CalleNex.GetCurrentPrincipal()
                                                                                     .Identity.Name);
                var ret = new MobileClientDataAdapter().PutForwardingConfiguration(userId, forwardingconfiguration);
                
                detect.DetectChanges();

                return ret;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutForwardingConfiguration", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// SetForwardingConfiguration ///

        #endregion //// ForwardingConfiguration ////

        #region //// Media Encryption Type ////

        /// <summary>
        /// Returns a user's default media encryption type as the stored integer.
        /// </summary>
        public int GetDefaultMediaEncryptionType(int userId)
        {
            // Traced before the try, with the userId as passed in, before 0 is replaced.
            ClassTrace.TraceVerbose("GetDefaultMediaEncryptionType", "Get DefaultMediaEncryptionType for {0} user", userId);
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetDefaultMediaEncryptionType");
                #region //// Autorisation ////
                
                // for compatibilty reasons with non-verified requests
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                // There is no rejection of a user ID that stays 0. If the caller has no IpPbx
                // user, both sides are 0, no role is asserted, and the adapter is called with 0.
                if (CalleNex.GetCurrentIpPbxUserID() != userId)
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                }
                #endregion

                return new UserDataAdapter().GetDefaultMediaEncryptionType(userId);
            }
            catch (Exception e)
            {
                // Only the message is traced here; no stack trace is written, even at verbose
                // level.
                ClassTrace.TraceError("GetDefaultMediaEncryptionType", "Failed with: {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Stores a user's default media encryption type. It follows the same authorization shape
        /// as the getter, but requires writeAccessRolesServer for other users.
        /// </summary>
        public void SetDefaultMediaEncryptionType(int userId, int defaultMediaEncryptionType)
        {
            ClassTrace.TraceVerbose("SetDefaultMediaEncryptionType", "Set DefaultMediaEncryptionType for {0} user", userId);
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetDefaultMediaEncryptionType");
                #region //// Autorisation ////
                // for compatibilty reasons with non-verified requests
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }
                
                if (CalleNex.GetCurrentIpPbxUserID() != userId)
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }
                #endregion
                new UserDataAdapter().PutDefaultMediaEncryptionType(userId, defaultMediaEncryptionType);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetDefaultMediaEncryptionType", "Failed with: {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion //// Media Encryption Type ////

        /// <summary>
        /// Returns the federation configuration as an info object to any caller holding the User
        /// role. It returns null when RemoteStatus.FederationConfig() returns null.
        /// </summary>
        public FederationConfigInfo GetFederationConfig()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetFederationConfig");

            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);

                return RemoteStatus.FederationConfig()?.ToInfo();
            }
            catch (Exception ex)
            {
                // The error message is fixed, so the exception trace with its stack is what shows
                // the cause.
                ClassTrace.TraceError("GetFederationConfig", "Failure on sending federation config");
                ClassTrace.TraceException(ex, stackTrace: true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #region //// Chat Configuration ////

        /// <summary>
        /// Stores a user's chat configuration and returns whether it changed.
        /// </summary>
        public bool PutChatConfiguration(int userId, ChatConfiguration chatConfiguration)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "PutChatConfiguration");

                #region //// Authorization/Authentication ////

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.ACCESS_DENIED);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }
                #endregion

                var result = new MobileClientDataAdapter().PutChatConfiguration(userId, chatConfiguration);

                // Only on a real change are the phonebook marked dirty, the new chat user ID
                // announced, and a sync update message queued. An unchanged write triggers none of
                // these.
                if (result)
                {
                    PhonebookManager.SetDirty();
                    // ChatUserId is read from the incoming configuration, so it is the value the
                    // client sent, not one reread from storage.
                    PhonebookManager.NotifyChatUserIdChangedChanged(userId, chatConfiguration.ChatUserId);
                    SyncManager.EnqueueSendUpdateMessage();
                }

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("PutChatConfiguration", "Failure on saving chat configuration");
                ClassTrace.TraceException(ex, stackTrace: true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #endregion //// Chat Configuration ////
    }
}
