/*
 * Serves the PBX's global configuration over WCF: the main settings, the per-server general,
 * recording and SIP properties, the remote connector endpoints and single section/subsection/key
 * items, plus a few helpers for caller identity and roles. Most public operations record the call
 * with SDiagnostics, check the caller's roles through CalleNex, do their work through
 * DMGlobalConfig or a data adapter, and turn any exception into a FaultException<TException>. The
 * Set operations expect an entry obtained from the matching Get, whose m_DataRowId refers to a row
 * registered in DataRowStore. Saves of the main settings run validation and role checks first,
 * store the data, then run change detection and start background follow-up work when the SIP realm
 * or the tenant domain changes.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IdentityModel.Tokens;
using System.Linq;
using System.ServiceModel;
using System.Data;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading.Tasks;
using IpPbx.Cloud.RegistrationApi;
using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.Security;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.RestServices;
using RenviLix.Security;
using RenviLix.WebServices.Interfaces;
using RenviLix.Server;
using RenviLix.Server.PowerCloud;
using RenviLix.Server.SyncManager;
using RenviLix.Server.SystemPhones;
using RenviLix.Transport;
using RenviLix.Transport.DBChange;
using RenviLix.Transport.GlobalConfig;
using RenviLix.WebServices.WCFUtils;
using static LanvaNex.Config.DBConfig;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using LanvaNex.Datamanager.GlobalConfig;
using Version = System.Version;
using LanvaNex.Factories;
using LanvaNex.File;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Configuration.Controller.Adapter;
using RenviLix.ModelExtensions;
using RenviLix.Server.Licensing;
using RenviLix.Properties;

namespace RenviLix.WebServices
{
    /// <summary>
    /// One service instance handles every call (Single), and calls may run at the same time
    /// (Multiple), so the static and instance fields below are shared by concurrent requests.
    /// IncludeExceptionDetailInFaults lets exception details reach clients inside faults, and
    /// MaxItemsInObjectGraph at int.MaxValue lets large configuration graphs be serialized.
    /// </summary>
    [ServiceBehavior(
        IncludeExceptionDetailInFaults = true,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single,
        MaxItemsInObjectGraph = int.MaxValue)]
    public class CGlobalConfigEnumImpl : IGlobalConfigEnum
    {
        # region static and private members

        /// <summary>
        /// Trace source shared by every method of this class.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(
            TraceModules._SWServiceWebServices,
            typeof(CGlobalConfigEnumImpl));

        #region property list
        /// <summary>
        /// CDR-related setting names in the 'TGlobalConfig.&lt;property&gt;' form that
        /// GlobalConfigChangeDetection.GetChangedProperties reports. When any of them changes,
        /// HandleSpecialPropertyChanges calls CheckAccessForCallDetailRecords.
        /// </summary>
        readonly List<string> cdrPropertyList = new List<string>()
        {
            "TGlobalConfig.LogCDRMode",
            "TGlobalConfig.CDRFileFolder",
            "TGlobalConfig.MaxCDRFileSize",
            "TGlobalConfig.HiddenCDRNumberDigits",
            "TGlobalConfig.CDRRetentionDays"
        };

        /// <summary>
        /// A change to this setting makes HandleSpecialPropertyChanges demand the UsersPwPolicy
        /// role, but only when the new value is 0.
        /// </summary>
        readonly List<string> passwordPolicyList = new List<string>()
        {
            "TGlobalConfig.DefaultPasswordPolicyEnabled"
        };

        /// <summary>
        /// Trunk recording settings. On a cloud server, changing any of them asserts
        /// PerServerTrunkRecordingSettingWrite. On other servers the assert is made with
        /// SystemAdministrator and GeneralTrunkRecordingSettingWrite.
        /// </summary>
        private static List<string> trunkrecordingPropertyList = new List<string>()
        {
            "TGlobalConfig.RecFolder",
            "TGlobalConfig.RecCodec",
            "TGlobalConfig.RecDirections",
            "TGlobalConfig.RecEnabled"
        };

        #endregion

        #region access role list
        /// <summary>
        /// Administrator roles asserted by the enum read and reload, value list and profile import
        /// operations.
        /// </summary>
        public static BuildInRoles[] accessRoles =
            new[] { BuildInRoles.FunctionalAdministrator, BuildInRoles.ToolAdministrator };

        /// <summary>
        /// Roles asserted for reading single config items outside the 'client' section, and for
        /// reading the license server host and port.
        /// </summary>
        public static BuildInRoles[] accessRolesPropRead =
            new[] { BuildInRoles.GeneralSettingsRead, BuildInRoles.GeneralSettingsWrite,
                    BuildInRoles.FunctionalAdministrator, BuildInRoles.ToolAdministrator   };

        /// <summary>
        /// Roles asserted for writes of the main global configuration: updateEntry, updateEnum,
        /// item writes and deletes, and the remote connector save. The reseller update adds
        /// ResellerAdmin to this list.
        /// </summary>
        public static BuildInRoles[] accessRolesPropWrite =
            new[] { BuildInRoles.GeneralSettingsWrite, BuildInRoles.FunctionalAdministrator };

        /// <summary>
        /// Widest read list, including GeneralUserLogin. It is used for items in the 'client'
        /// section and for reading the remote connector config.
        /// </summary>
        public static BuildInRoles[] accessRolesPublicRead =
            new[] { BuildInRoles.GeneralSettingsRead, BuildInRoles.FunctionalAdministrator,
                    BuildInRoles.ToolAdministrator, BuildInRoles.GeneralUserLogin };
        #endregion

        #region configuration properties
        /// <summary>
        /// Client addresses already reported to the event log by onNotSupported. It is replaced by
        /// a new list that includes the extra address, not changed in place, so a concurrent
        /// Contains works on a list that no other call modifies.
        /// </summary>
        private static List<string> outdatedComponentIPs = new List<string>();
        #endregion

        #endregion

        #region IPing Members

        /// <summary>
        /// Does no work; a call that returns shows the service answered.
        /// </summary>
        public void Ping()
        {

        }

        #endregion IPing Members

        #region IWcfGlobalConfigEnum Members

        /// <summary>
        /// Returns the phone-client version strings from WSConfig. No role is asserted here.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");

            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Requires GeneralUserLogin, then returns the PBX user ID that CalleNex resolves for the
        /// calling principal.
        /// </summary>
        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");

            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.GeneralUserLogin);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Makes the same check as GetCurrentUserID. It returns the user ID and passes the user
        /// name back through UserName; both come from the calling principal.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");

            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.GeneralUserLogin);
                int userID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return userID;
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Raises an SConfigDataException, sent as a fault, when the calling client's version from
        /// SServerContext is not a key of the admin-client supported-version map. The message
        /// carries a supported-version string and the rejected version.
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");

            try
            {
                // ContainsKey needs the client's version to appear exactly as a key of the map.
                if(!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.GlobalConfigEnumClientVersionNotSupported,
                        WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient),
                        SServerContext.Current.ClientVersion);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Turns the role assert into a yes/no answer. An SSecurityAccessException from the assert
        /// gives false, while any other failure still reaches the client as a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {

                try
                {
                    SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                    CalleNex.AssertCallingPrincipalRole(role);
                    return true;
                }
                catch(SSecurityAccessException)
                {
                    return false;
                }

            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns CalleNex's list of possible PBX user names for the caller. No role is asserted.
        /// </summary>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the request timeout that SCommon computes. The trace source is passed along so
        /// the lookup traces under this class.
        /// </summary>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        #region Notification

        /// <summary>
        /// Removes the DataSet registered under RowId from DataRowStore.
        /// </summary>
        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear", false);
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Builds the sortable-column list from a new, unfilled DataSetGlobalConfig. The result
        /// therefore depends only on the GlobalConfig table's structure, not on stored data.
        /// </summary>
        public TOrderBy[] getOrderByList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList", false);
                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(ds.GlobalConfig));
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("getOrderByList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Needs a role from accessRoles, then has the provider profile manager import its profile
        /// files.
        /// </summary>
        public void CheckProfileFiles()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CheckProfileFiles", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                LanvaNex.Config.DBConfig.ProviderProfileManager.ImportFiles();
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("CheckProfileFiles", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Logs a call to one of the operations that return without doing any work. Without a
        /// client address, only the error trace is written. With an address, the address is also
        /// traced. If the address is not yet in outdatedComponentIPs, an SWIS_ClientOutDated
        /// event-log entry is written and the address is added, so later calls from that address
        /// are not written to the event log again.
        /// </summary>
        private void onNotSupported(string method)
        {
            string clientIp = SDiagnostics.ClientIpAddress();
            if(string.IsNullOrEmpty(clientIp))
            {
                ClassTrace.TraceError(method, "() no longer supported.");
            }
            else
            {
                ClassTrace.TraceError(method, "() no longer supported.");
                ClassTrace.Trace(method, "The CDS is connected by an outdated server components from {0}", clientIp);
                if(!outdatedComponentIPs.Contains(clientIp))
                {
                    SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.SWIS_ClientOutDated, clientIp);
                    outdatedComponentIPs = new List<string>(outdatedComponentIPs) { clientIp };
                }
            }
        }

        /// <summary>
        /// Logs through onNotSupported and returns an empty array; no interests are stored.
        /// </summary>
        public TInterest[] AddInterests(Guid SubscriberID, TInterest[] interests)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddInterests", false);

                onNotSupported("AddInterests");
                return new TInterest[0];
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("AddInterests", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Logs through onNotSupported; no subscriber is removed.
        /// </summary>
        public void RemoveSubscriber(Guid SubscriberID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddInterests", false);
                onNotSupported("RemoveSubscriber");
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("RemoveSubscriber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Logs through onNotSupported and returns an empty array.
        /// </summary>
        public TInterest[] CheckSubscriberInterests(Guid SubscriberID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CheckSubscriberInterests", false);

                try
                {
                    SDiagnostics.OnCallReceived(ClassTrace, "AddInterests", false);

                    onNotSupported("CheckSubscriberInterests");
                    return new TInterest[0];
                }
                catch(Exception ex)
                {
                    ClassTrace.TraceError("RemoveSubscriber", "Failed with {0}", ex.Message);
                    throw new FaultException<TException>(SSoapException.CreateTException(ex));
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("CheckSubscriberInterests", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Logs through onNotSupported; no triggers are created.
        /// </summary>
        public void InitTriggers()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "InitTriggers", false);
                onNotSupported("InitTriggers");
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("InitTriggers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Logs through onNotSupported; the change table is left as it is.
        /// </summary>
        public void ReinitChangeTable()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ReinitChangeTable", false);
                onNotSupported("ReinitChangeTable");
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("ReinitChangeTable", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        #endregion Notification

        /// <summary>
        /// Adds the calling Windows identity to the InstallAdministrator role. The caller needs
        /// LogonSetupToolUser and must be an SWindowsPrincipal. The role row is looked up by name
        /// and created when the lookup does not give exactly one row. The membership is added only
        /// if the identity name is not already a member, and the DataSet is saved before
        /// CheckPrincipal runs.
        /// </summary>
        public void GrantRoleInstallAdministrator()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GrantRoleInstallAdministrator", false);

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LogonSetupToolUser);

                IPrincipal currentPrincipal = CalleNex.GetCurrentPrincipal();
                if(!(currentPrincipal is SWindowsPrincipal))
                {
                    throw new SSystemException("This method is only avaiable for windows authentication.");
                }

                DMSecurity dm = new DMSecurity();
                DataSetSecurity ds = new DataSetSecurity();
                RoleMembershipType rmtype = RoleMembershipType.RoleMembersUser;

                // Loads the security data selected by SubtableNames.Roles, with no ordering.
                dm.fillDataSetAll(ref ds, new OrderBy[] { }, DMSecurity.SubtableNames.Roles);

                // DataTable.Select filter that matches the role's enum name exactly, here
                // Name='InstallAdministrator'.
                DataRow[] foundRows = ds.Roles.Select("Name='" + BuildInRoles.InstallAdministrator.ToString() + "'");
                DataSetSecurity.RolesRow roletest;

                // Exactly one match reuses that row. No match, or more than one, adds a new role
                // row built from the enum name.
                if(foundRows.Length == 1)
                {
                    roletest = (DataSetSecurity.RolesRow)foundRows[0];
                }
                else
                {
                    roletest = ds.Roles.AddRolesRow(BuildInRoles.InstallAdministrator.ToString(), BuildInRoles.InstallAdministrator.ToString(), "", true);
                }

                bool alreadyMemberOf = false;
                // MemberString is compared to the Windows identity name with case-sensitive
                // ordinal equality, so 'DOMAIN\admin' and 'domain\admin' count as different
                // members. Null member strings are skipped.
                foreach(DataSetSecurity.RoleMembersRow tmprMembers in roletest.GetRoleMembersRows())
                {
                    if(!tmprMembers.IsMemberStringNull() && tmprMembers.MemberString.Equals(currentPrincipal.Identity.Name))
                    {
                        alreadyMemberOf = true;
                    }
                }
                if(!alreadyMemberOf)
                {
                    // The new membership has type RoleMembersUser and is linked to the role by
                    // RoleID.
                    DataSetSecurity.RoleMembersRow rolemember = ds.RoleMembers.NewRoleMembersRow();
                    rolemember.RoleID = roletest.RoleID;
                    rolemember.MemberString = currentPrincipal.Identity.Name;
                    rolemember.Type = (short)rmtype;
                    ds.RoleMembers.AddRoleMembersRow(rolemember);
                }

                // Role and membership changes are saved together; CheckPrincipal is called only
                // after the save.
                dm.updateDataSet(ds);
                CalleNex.CheckPrincipal();

            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GrantRoleInstallAdministrator", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Empties the InstallAdministrator role, with the same caller and Windows checks as the
        /// grant. Every member row of the role is deleted, not only the caller's. A missing role is
        /// created as in the grant before the save.
        /// </summary>
        public void RevokeRoleInstallAdministrator()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RevokeRoleInstallAdministrator", false);

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LogonSetupToolUser);

                IPrincipal currentPrincipal = CalleNex.GetCurrentPrincipal();
                if(!(currentPrincipal is SWindowsPrincipal))
                {
                    throw new SSystemException("This method is only avaiable for windows authentication.");
                }

                DMSecurity dm = new DMSecurity();
                DataSetSecurity ds = new DataSetSecurity();

                dm.fillDataSetAll(ref ds, new OrderBy[] { }, DMSecurity.SubtableNames.Roles);

                DataRow[] foundRows = ds.Roles.Select("Name='" + BuildInRoles.InstallAdministrator.ToString() + "'");
                DataSetSecurity.RolesRow roletest;

                if(foundRows.Length == 1)
                {
                    roletest = (DataSetSecurity.RolesRow)foundRows[0];
                }
                else
                {
                    roletest = ds.Roles.AddRolesRow(BuildInRoles.InstallAdministrator.ToString(),
                                                    BuildInRoles.InstallAdministrator.ToString(), "", true);
                }

                // GetRoleMembersRows returns an array, so marking rows during the loop does not
                // disturb it. Delete only marks each row as deleted in the DataSet; the save below
                // carries the deletions to the store.
                foreach(DataSetSecurity.RoleMembersRow tmprMembers in roletest.GetRoleMembersRows())
                {
                    tmprMembers.Delete();
                }
                dm.updateDataSet(ds);

            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GrantRoleInstallAdministrator", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// With validateAndSave, the client's entry is checked, applied to its bound row and saved,
        /// followed by change detection and follow-up work. Without it, the entry is only refreshed
        /// from the stored configuration. In both cases, finally applies HideSecureRelevantValues
        /// to the ref entry again, on success or failure.
        /// </summary>
        public void updateEntry(ref TGlobalConfigEnum.TGlobalConfigEntry entry, bool validateAndSave)
        {
            DataSetGlobalConfig.GlobalConfigRow globalConfigRow;
            string oldTenantDomain;

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry", false);
                CalleNex.AssertCallingPrincipalRole(accessRolesPropWrite);

                DMGlobalConfig dm = new DMGlobalConfig();
                if (validateAndSave)
                {
                    // The retention limit is checked before anything is bound. With the default
                    // limit of 400, a value of 401 days throws a ValidationException and 400
                    // passes.
                    int maxRetentionDays = GetMaxRetentionDays(dm);
                    if (entry.m_CDRRetentionDays > maxRetentionDays)
                        throw new ValidationException(
                            $"CDRRetentionDays cannot be greater than CDRRetentionMaxDays. " +
                            $"CDRRetentionDays: {entry.m_CDRRetentionDays}, CDRRetentionMaxDays: {maxRetentionDays}");

                    bool resetSipCredentials = false;

                    // Reverses the hiding applied when the entry was sent out (see finally) before
                    // the entry is compared or bound.
                    StringHide.RevertSecureRelevantValues(entry);
                    // With applyChanges: false, the row still has the stored values. It supplies
                    // the old device type and tenant domain, and the baseline for the detector and
                    // for currentConfiguration.
                    globalConfigRow = entry.GetBoundDataRow(applyChanges: false);
                    var oldLoginDeviceType = globalConfigRow.LoginDeviceType;
                    oldTenantDomain = globalConfigRow.TenantDomain;
                    GlobalConfigEnumChangeDetector configDetector = new GlobalConfigEnumChangeDetector(globalConfigRow);
                    var currentConfiguration = GlobalConfigChangeDetection.getGlobalConfig(globalConfigRow);
                    // Validation compares the entry with the stored row, so it must run before the
                    // second GetBoundDataRow call.
                    ValidateGlobalConfigEntry(entry, globalConfigRow);

                    // The row returned by this call is the one that HandleSpecialPropertyChanges
                    // compares against the snapshot taken above.
                    globalConfigRow = entry.GetBoundDataRow();
                    DataSetGlobalConfig ds = entry.GetBoundDataSet();
                    // Role checks for sensitive properties run before updateDataSet, so a failed
                    // assert leaves the store unchanged.
                    HandleSpecialPropertyChanges(globalConfigRow, currentConfiguration, out resetSipCredentials, out bool tenantDomainChanged);
                    dm.updateDataSet(ds);
                    // Re-initializes the entry from the saved row, so the client gets back what
                    // was stored.
                    entry.Init(globalConfigRow);
                    configDetector.DetectChanges(globalConfigRow);
                    // A changed login device type queues the user group signalling update in
                    // SyncManager.
                    if (oldLoginDeviceType != globalConfigRow.LoginDeviceType)
                    {
                        SyncManager.UpdateUserGroupSignallingDataAction.Enqueue();
                    }
                    //Update security manager with new value
                    FailedAttempts.MaxAttempts = ds.GlobalConfig[0].MaxFailedLoginAttempts;

                    // Passes the saved tenant domain and default SIP realm to LoginService.
                    LoginService.TenantDomain = globalConfigRow.TenantDomain;
                    LoginService.DefaultSipRealm = globalConfigRow.DefaultSIPRealm;
                    // The credential reset and the tenant domain sync run on the thread pool. The
                    // call returns without waiting for them, and their exceptions do not reach the
                    // client.
                    if (resetSipCredentials)
                    {
                        Task.Run(() =>
                        {
                            OnSipRealmChanged(globalConfigRow);
                        });
                    }

                    if (tenantDomainChanged)
                    {
                        Task.Run(() =>
                        {
                            OnTenantDomainChanged(globalConfigRow, oldTenantDomain);
                        });
                    }
                }
                else
                {
                    // Read path: reuses the entry's bound DataSet when it can be resolved,
                    // otherwise a new one, then fills it from the store.
                    DataSetGlobalConfig ds;

                    try
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        ds = new DataSetGlobalConfig();
                    }
                    dm.fillDataSet(ref ds);

                    // Exactly one GlobalConfig row is expected; zero or several rows raise a
                    // UserDbException with FoundCountNotOne.
                    if (ds.GlobalConfig.Rows.Count != 1)
                    {
                        throw new UserDbException(UserDbException.Err.FoundCountNotOne,
                                                    "GlobalConfig not initialized.");
                    }

                    entry.Init((DataSetGlobalConfig.GlobalConfigRow)ds.GlobalConfig.Rows[0]);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("updateEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            finally
            {
                StringHide.HideSecureRelevantValues(entry);
            }
        }

        #region Change Management
        /// <summary>
        /// Compares the snapshot taken before the update with the row that now holds the new
        /// values. It asserts extra roles depending on which properties changed, and reports
        /// through the out flags whether the SIP realm or the tenant domain changed. A failed
        /// assert throws out of the caller before its save. With no changed properties, nothing is
        /// asserted and both flags stay false.
        /// </summary>
        private void HandleSpecialPropertyChanges(DataSetGlobalConfig.GlobalConfigRow globalConfigRow, TGlobalConfig currentConfiguration, out bool resetSipCredentials, out bool tenantDomainChanged)
        {
            resetSipCredentials = false;
            tenantDomainChanged = false;
            // Property names come back as 'TGlobalConfig.<name>', matching the lists at the top of
            // the class.
            ICollection<string> changedProperties = GlobalConfigChangeDetection.GetChangedProperties(
                currentConfiguration, globalConfigRow);
            if (changedProperties.Count > 0)
            {
                ClassTrace.TraceInfo("ChangedProperties: ", string.Join(",", changedProperties.ToArray<string>()));
                // Any overlap with the trunk recording names triggers the recording role check.
                // Which roles are asserted depends on whether LicenseManager reports a cloud
                // server.
                if (changedProperties.Intersect(trunkrecordingPropertyList).Any())
                {
                    if (LicenseManager.ServerType == ServerType.Cloud)
                    {
                        CalleNex.AssertCallingPrincipalRole(
                            BuildInRoles.PerServerTrunkRecordingSettingWrite);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemAdministrator,
                            BuildInRoles.GeneralTrunkRecordingSettingWrite);
                    }
                }

                if (changedProperties.Intersect(cdrPropertyList).Any())
                {
                    CheckAccessForCallDetailRecords(globalConfigRow);
                }

                // Only switching the default password policy off (value 0) needs UsersPwPolicy;
                // turning it on needs no extra role. updateEnum sets this value to 1 on its first
                // entry for callers without that role.
                if (changedProperties.Intersect(passwordPolicyList).Any())
                {
                    if (globalConfigRow.DefaultPasswordPolicyEnabled == 0)
                    {
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.UsersPwPolicy);
                    }
                }

                // A realm change sets resetSipCredentials, which makes the caller run
                // OnSipRealmChanged after the save.
                if (changedProperties.Contains("TGlobalConfig." + nameof(globalConfigRow.DefaultSIPRealm)))
                {
                    resetSipCredentials = true;
                }

                if (changedProperties.Contains("TGlobalConfig." + nameof(globalConfigRow.TenantDomain)))
                {
                    tenantDomainChanged = true;
                }
            }
            else
            {
                ClassTrace.TraceInfo("No ChangedProperties");
            }
        }

        /// <summary>
        /// Runs in a background task after a DefaultSIPRealm change. First it removes the SIP
        /// credentials of each DCF device. For each device whose credentials were returned, it
        /// sends deletion and system-phone change notifications and evicts the device's cached SIP
        /// configuration by MAC address. Then it resets the password of all third-party SIP
        /// credentials and notifies each modified one.
        /// </summary>
        private void OnSipRealmChanged(DataSetGlobalConfig.GlobalConfigRow globalConfigRow)
        {
            DcfDataAdapter adapter = new DcfDataAdapter();
            UserDataAdapter ed = new UserDataAdapter();

            ClassTrace.Trace("OnSipRealmChanged", "Remove all existing dcf sip credentials because SipRealm is changing");
            foreach (DcfDeviceInfo dcfDeviceInfo in adapter.GetDcfDeviceInfos())
            {
                SipCredentials sipCredentials = ed.RemoveSipCredentials(dcfDeviceInfo.UserId, DeviceConfigType.VoicemailComfortAndApplicationPhones, dcfDeviceInfo.MacAddress);
                // Notifications and cache eviction happen only when RemoveSipCredentials returns
                // credentials.
                if (sipCredentials != null)
                {
                    DcfProvisioningNotifyInfo dcfProvisioningNotifyInfo = Provisioning.GetDcfProvisioningNotifyInfo(dcfDeviceInfo.UserId, dcfDeviceInfo.MacAddress);
                    ChangeManager.NotifyUserSipCredentialsChanged(sipCredentials.EntryID, sipCredentials, DataModification.Deleted);
                    ChangeManager.NotifyUserSystemPhoneChanged(dcfDeviceInfo.UserId, dcfProvisioningNotifyInfo);
                    SipConfigurationCache.Instance.RemoveSipConfigurations(dcfDeviceInfo.MacAddress);
                }
            }

            ClassTrace.Trace("OnSipRealmChanged", "Reset of password of all existing third party sip credentials because SipRealm is changing");
            // The delegate sets each credential's hash from its SIP user name, passed twice, and
            // the new realm. Because the realm is an input of the hash, every reset hash is
            // computed for the new realm.
            foreach (SipCredentials sipCredentials in ed.ResetPasswordInAllThirdPartySipCredentials(delegate(SipCredentials credentials)
            {
                credentials.SipPasswordHash = PasswordHasher.Md5HashPassword(credentials.SIPUserName, globalConfigRow.DefaultSIPRealm, credentials.SIPUserName);
            }))
            {
                ChangeManager.NotifyUserSipCredentialsChanged(sipCredentials.EntryID, sipCredentials, DataModification.Modified);
            }
        }

        /// <summary>
        /// Pushes a changed tenant domain to the federation config of the registration service, in
        /// the background. A null activation status ends the method at once, without
        /// RemoteStatus.Reset. When activated, a failed or mismatched update sets the row to the
        /// domain the service returned, and an exception restores the old domain.
        /// RemoteStatus.Reset then runs, unless the federation config read returned null.
        /// </summary>
        private void OnTenantDomainChanged(DataSetGlobalConfig.GlobalConfigRow globalConfigRow, string oldTenantDomain)
        {
            var licensingStatus = RemoteStatus.ActivationStatus();
            if (licensingStatus == null)
                return;
            if (licensingStatus.IsActivated)
            {
                try
                {
                    // The API object is disposed at the end of the using block, also on the early
                    // return and on exceptions.
                    using (var registerApi = new PbxRegisterApi(true))
                    {
                        if (!registerApi.Connected)
                        {
                            // An unconnected API throws into the catch below, which restores
                            // oldTenantDomain in the local row.
                            throw new SSystemException("License Service is not available");
                        }

                        // A null config ends the method here, so the local domain stays changed
                        // and RemoteStatus.Reset is skipped.
                        var current = registerApi.GetFederationConfig(out var error);
                        if (current == null)
                        {
                            return;
                        }

                        current.TenantDomain = globalConfigRow.TenantDomain;
                        var updated = registerApi.PutFederationConfig(current, out var putError);
                        // The comparison ignores case, so 'Example.com' returned for 'example.com'
                        // counts as success.
                        if (updated == null ||
                            string.Compare(globalConfigRow.TenantDomain, updated.TenantDomain, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            ClassTrace.TraceError("Update", "Error while changing password in backend: $ " + putError);
                            RevertTenantDomain(globalConfigRow, updated);
                        }
                    }
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("Update", "Exception while changing password in backend: $ " + e.Message);
                    // Restores the domain that updateEntry or updateEnum captured before its save.
                    RevertTenantDomain(globalConfigRow, new FederationConfig{TenantDomain = oldTenantDomain});
                }
            }
            RemoteStatus.Reset();
        }

        /// <summary>
        /// Writes config.TenantDomain into the row and saves the row's whole owning DataSet through
        /// a new DMGlobalConfig.
        /// </summary>
        private static void RevertTenantDomain(DataSetGlobalConfig.GlobalConfigRow globalConfigRow, FederationConfig config)
        {
            var dm = new DMGlobalConfig();
            globalConfigRow.TenantDomain = config.TenantDomain;
            dm.updateDataSet((DataSetGlobalConfig)globalConfigRow.Table.DataSet);
            ClassTrace.Trace("Update", "Cannot change tenant domain. Restore old domain " + config.TenantDomain);
        }
        #endregion

        private void CheckAccessForCallDetailRecords(DataSetGlobalConfig.GlobalConfigRow globalConfigRow)
        {
            if (SDiagnostics.ClientVersion() < new Version(11, 30, 0, 0))
            {
                throw new NotSupportedException("CDR Config not supported by Admin version");
            }

            if (LicenseManager.ServerType == ServerType.Cloud)
            {
                // Example: on a cloud server, LogCDRMode 3 asserts the two roles below, while
                // LogCDRMode 1 asserts only UsersCDR.
                if (globalConfigRow.LogCDRMode == 0 || globalConfigRow.LogCDRMode == 3)
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.UsersCDR,
                                                                            BuildInRoles.PerServerCallDetailRecordWrite);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.UsersCDR);
                }
            }
            else
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemAdministrator,
                                                                        BuildInRoles.UsersCDR);
            }
        }

        /// <summary>
        /// Public wrapper that reads the limit with a new DMGlobalConfig; no call diagnostics or
        /// role check are done here.
        /// </summary>
        public int GetMaxRetentionDays()
        {
            DMGlobalConfig dm = new DMGlobalConfig();
            return GetMaxRetentionDays(dm);
        }

        /// <summary>
        /// Reads the read-only settings and returns CDRRetentionMaxDays from their first row, or
        /// 400 when that table is empty.
        /// </summary>
        private static int GetMaxRetentionDays(DMGlobalConfig dm)
        {
            const int defaultMaxRetentionDays = 400;

            var ds = new DataSetGlobalConfig();
            dm.fillDataSetReadOnlySettings(ref ds);
            int maxRetentionDays = defaultMaxRetentionDays;
            if (ds.GlobalConfigReadOnly.Count > 0)
            {
                maxRetentionDays = ds.GlobalConfigReadOnly[0].CDRRetentionMaxDays;
            }

            return maxRetentionDays;
        }

        /// <summary>
        /// Saves a whole TGlobalConfigEnum. The first entry (a deleted one if any, else the first
        /// current one) drives the checks. The password policy is forced on for callers without
        /// UsersPwPolicy, and the entry is validated against the current row. The enum is then
        /// applied to the DataSet, and the retention limit and special-property roles are checked
        /// before the save. Afterwards tEnum is rebuilt from the saved DataSet, changes are
        /// detected, background work starts and FailedAttempts is updated. An enum with no entries
        /// changes nothing. On failure, pending DataSet changes are rejected.
        /// </summary>
        public void updateEnum(ref TGlobalConfigEnum tEnum)
        {
            ClassTrace.Function = "updateEnum";
            ClassTrace.TraceInfo("invoked");

            DataSetGlobalConfig ds = null;

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false);
                CalleNex.AssertCallingPrincipalRole(accessRolesPropWrite);

                DMGlobalConfig dm = new DMGlobalConfig();

                // See getFirstEntry: a null result means the enum holds no entries, and the whole
                // update block is skipped.
                TGlobalConfigEnum.TGlobalConfigEntry firstEntry = getFirstEntry(tEnum);

                if (firstEntry != null)
                {
                    TGlobalConfig currentConfiguration = null;
                    // IsInRole is tested with the enum name of UsersPwPolicy. Callers without that
                    // role cannot store a disabled policy through this entry.
                    if (!CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.UsersPwPolicy.ToString()))
                    {
                        firstEntry.m_DefaultPasswordPolicyEnabled = 1;
                    }

                    // An empty m_DataRowId means no cached DataSet is referenced, so the current
                    // configuration is loaded from the store. Otherwise the entry's bound DataSet
                    // is edited.
                    if (firstEntry.m_DataRowId.Equals(Guid.Empty))
                    {
                        ds = new DataSetGlobalConfig();
                        dm.fillDataSet(ref ds);
                    }
                    else
                    {
                        ds = firstEntry.GetBoundDataSet();
                    }

                    StringHide.RevertSecureRelevantValues(firstEntry);

                    GlobalConfigEnumChangeDetector configDetector = null;
                    string oldTenantDomain = string.Empty;
                    // With no stored GlobalConfig row there is nothing to compare with.
                    // Validation, change detection and the special-property checks are then
                    // skipped, and a null configDetector marks that case below.
                    if (ds.GlobalConfig.Rows.Count != 0)
                    {
                        configDetector = new GlobalConfigEnumChangeDetector(ds.GlobalConfig[0]);
                        currentConfiguration = GlobalConfigChangeDetection.getGlobalConfig(ds.GlobalConfig[0]);
                        ValidateGlobalConfigEntry(firstEntry, ds.GlobalConfig[0]);
                        oldTenantDomain = ds.GlobalConfig[0].TenantDomain;
                    }

                    // Applies the client's entries to ds; from here on, ds.GlobalConfig[0] holds
                    // the new values.
                    tEnum.UpdateDataSet(ref ds);

                    // Checked after UpdateDataSet but before the save. A value that is too large,
                    // such as 500 against the default of 400, therefore lets the catch reject the
                    // changes already applied to ds.
                    int maxRetentionDays = GetMaxRetentionDays(dm);
                    if (firstEntry.m_CDRRetentionDays > maxRetentionDays)
                        throw new ValidationException(
                            $"CDRRetentionDays cannot be greater than CDRRetentionMaxDays. " +
                            $"CDRRetentionDays: {firstEntry.m_CDRRetentionDays}, CDRRetentionMaxDays: {maxRetentionDays}");

                    bool resetSipCredentials = false;
                    bool tenantDomainChanged = false;
                    if (configDetector != null)
                    {
                        // The special role checks run before updateDataSet. If an assert throws,
                        // nothing is saved.
                        HandleSpecialPropertyChanges(ds.GlobalConfig[0], currentConfiguration, out resetSipCredentials, out tenantDomainChanged);
                    }

                    dm.updateDataSet(ds);
                    // tEnum is replaced with an enum built from the saved DataSet, so the ref
                    // parameter returns the stored state.
                    tEnum = new TGlobalConfigEnum(ds);

                    if (configDetector != null)
                    {
                        // Change detection runs after updateDataSet has stored the values.
                        configDetector.DetectChanges(ds.GlobalConfig[0]);
                    }

                    if (resetSipCredentials)
                    {
                        // The background tasks read ds.GlobalConfig[0] when they run, which may be
                        // after this method has returned.
                        Task.Run(() =>
                        {
                            OnSipRealmChanged(ds.GlobalConfig[0]);
                        });
                    }

                    if (tenantDomainChanged)
                    {
                        Task.Run(() =>
                        {
                            OnTenantDomainChanged(ds.GlobalConfig[0], oldTenantDomain);
                        });
                    }
                    ClassTrace.Trace("updateEnum", "New max login attempts = {0}", ds.GlobalConfig[0].MaxFailedLoginAttempts);
                    //Update security manager with new value
                    FailedAttempts.MaxAttempts = ds.GlobalConfig[0].MaxFailedLoginAttempts;
                }
            }
            catch(Exception ex)
            {
                // Undoes the changes that UpdateDataSet applied, so a cached DataSet from
                // DataRowStore is not left holding rejected values.
                if (ds != null) ds.RejectChanges();
                ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            finally
            {
                // Hides the secure values in whatever tEnum holds at this point: the rebuilt enum
                // on success, the client's enum on failure.
                StringHide.HideSecureRelevantValues(tEnum);
            }
        }

        /// <summary>
        /// Applies a reseller's subset of settings, accepting ResellerAdmin in addition to the
        /// normal write roles. The stored row is validated against the entry and used as the
        /// change-detection baseline. Then the DataSet is cleared, DMGlobalConfig writes the entry,
        /// and the DataSet is refilled so DetectChanges sees the stored result. With no stored row,
        /// the entry is still written but neither validated nor change-detected.
        /// </summary>
        public void UpdateResellerGlobalConfigEntry(ResellerGlobalConfigEntry resellerGlobalConfigEntry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "UpdateResellerGlobalConfigEntry", false);

                CalleNex.AssertCallingPrincipalRole(new[] { BuildInRoles.ResellerAdmin }.Concat(accessRolesPropWrite).ToArray());

                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();

                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                dmGlobalConfig.fillDataSet(ref ds);

                GlobalConfigEnumChangeDetector configDetector = null;

                if (ds.GlobalConfig.Count > 0)
                {
                    ValidateGlobalConfigEntry(resellerGlobalConfigEntry, ds.GlobalConfig[0]);
                    configDetector = new GlobalConfigEnumChangeDetector(ds.GlobalConfig[0]);
                    // Empties ds, so the fill after the write starts from an empty DataSet.
                    ds.Clear();
                }

                dmGlobalConfig.SetResellerGlobalConfigEntry(resellerGlobalConfigEntry);

                dmGlobalConfig.fillDataSet(ref ds);

                if (ds.GlobalConfig.Count > 0 && configDetector != null)
                {
                    configDetector.DetectChanges(ds.GlobalConfig[0]);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("UpdateResellerGlobalConfigEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Loads the stored configuration into a new DataSet and returns it as a new enum with
        /// secure values hidden. Needs a role from accessRoles.
        /// </summary>
        public TGlobalConfigEnum reloadEnum(ref TGlobalConfigEnum tEnum)
        {
            ClassTrace.Function = "reloadEnum";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false);
                // Reading a full enum needs an administrator role from accessRoles, while writing
                // it through updateEnum needs accessRolesPropWrite.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMGlobalConfig dm = new DMGlobalConfig();
                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                dm.fillDataSet(ref ds);
                TGlobalConfigEnum result = new TGlobalConfigEnum(ds);

                StringHide.HideSecureRelevantValues(result);
                return result;

            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Casts the raw number to DMGlobalConfig.ValueLists, so it must be a value that enum
        /// accepts, and returns the selected lists in transport form.
        /// </summary>
        public TValueList[] getValueLists(uint ValueLists)
        {
            ClassTrace.Function = "getValueLists";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMGlobalConfig dm = new DMGlobalConfig();
                DMValueLists valuelist = dm.getValueLists((DMGlobalConfig.ValueLists)ValueLists);
                return TValueList.GetTransport(valuelist);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Editable view of the configuration; GetEnumReadOnly below is the read-only variant.
        /// </summary>
        public TGlobalConfigEnum getEnum(Guid rowID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnum", false);
                return GetEnumWithReadOnlyFlag(rowID, false);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TGlobalConfigEnum GetEnumReadOnly(Guid rowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumReadOnly", false);
                return GetEnumWithReadOnlyFlag(rowId, true);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumReadOnly", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reuses the DataSet cached under rowId when DataRowStore can resolve it, otherwise starts
        /// a new one; any lookup failure falls back without error. The DataSet is then cleared and
        /// refilled from the store. The constructor's second argument is the inverse of readOnly.
        /// </summary>
        private TGlobalConfigEnum GetEnumWithReadOnlyFlag(Guid rowId, bool readOnly)
        {
            CalleNex.AssertCallingPrincipalRole(accessRoles);
            DMGlobalConfig dm = new DMGlobalConfig();
            DataSetGlobalConfig ds;
            if (rowId.Equals(Guid.Empty))
            {
                ds = new DataSetGlobalConfig();
            }
            else
            {
                try
                {
                    ds = (DataSetGlobalConfig)DataRowStore.Instance[rowId].dataRow.Table.DataSet;
                }
                catch
                {
                    ds = new DataSetGlobalConfig();
                }
            }

            // Clearing before the fill means a cached DataSet does not keep earlier client edits;
            // its rows are replaced by the stored ones.
            ds.Clear();
            dm.fillDataSet(ref ds);
            var result = new TGlobalConfigEnum(ds, !readOnly);

            StringHide.HideSecureRelevantValues(result);
            return result;
        }

        /// <summary>
        /// Writes a single item after a write-role check. A change to
        /// Global/ConferenceRooms/MaximumNumber is first recorded in the change log, with
        /// int.MaxValue and a missing old value shown as 'unlimited'. The value then goes to the
        /// model through GlobalConfigItemRedirect when that handles the key, and to the
        /// stored-procedure write otherwise.
        /// </summary>
        public void WriteGlobalConfigItem(string section, string subsection, string key, object value)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists", false);
                CalleNex.AssertCallingPrincipalRole(accessRolesPropWrite);

                DMGlobalConfig dm = new DMGlobalConfig();

                // Only this one key gets a change-log entry here; every key follows the same write
                // path below.
                if (section == "Global" && subsection == "ConferenceRooms" && key == "MaximumNumber")
                {
                    string oldValue;
                    object origValue = dm.ReadGlobalConfigItem(section, subsection, key);
                    // Example: a stored 10 and a new int.MaxValue log '10' to 'unlimited'. A
                    // missing stored value and a new int.MaxValue give 'unlimited' on both sides,
                    // so nothing is logged.
                    if (origValue == null || Convert.ToInt32(origValue) == int.MaxValue)
                    {
                        oldValue = "unlimited";
                    }
                    else
                    {
                        oldValue = origValue.ToString();
                    }

                    // A null value throws at ToString, and non-numeric text throws in
                    // Convert.ToInt32; either way the call ends as a fault before anything is
                    // written.
                    string newValue = value.ToString();
                    if (Convert.ToInt32(value) == int.MaxValue)
                    {
                        newValue = "unlimited";
                    }

                    if (oldValue != newValue)
                    {
                        // The change log entry carries the caller's identity name and is written
                        // before the value itself is stored.
                        DMChangeLog changeLog = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
                        changeLog.AddLogEntry(KindOfChange.ConferenceRoom_MaximumNumberChanged, string.Empty, "Conference Room Limit", "Maximum Number", oldValue, newValue);
                        changeLog.WriteLogEntries();
                    }
                }

                // The redirect returns true when it wrote the value to the model; only otherwise
                // does the stored-procedure write run.
                if (!GlobalConfigItemRedirect.RedirectWriteToModel(CalleNex.GetCurrentPrincipal() as SPrincipal, section, subsection, key, value))
                {
                    dm.WriteGlobalConfigItemSP(section, subsection, key, value);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("WriteGlobalConfigItem", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Binary values take the same path as other items, including its role check.
        /// </summary>
        public void WriteGlobalConfigBinaryItem(string section, string subsection, string key, byte[] value)
        {
            WriteGlobalConfigItem(section, subsection, key, value);
        }

        /// <summary>
        /// Reads one item. Items in the 'client' section, matched without regard to case, need only
        /// a role from accessRolesPublicRead; all other sections need accessRolesPropRead.
        /// Redirected keys are read from the model, the rest from DMGlobalConfig.
        /// </summary>
        public Object ReadGlobalConfigItem(string section, string subsection, string key)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ReadGlobalConfigItem", false);
                if ("client".Equals(section, StringComparison.OrdinalIgnoreCase))
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesPublicRead);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesPropRead);
                }

                if (GlobalConfigItemRedirect.RedirectReadToModel(CalleNex.GetCurrentPrincipal() as SPrincipal, section, subsection, key, out var result))
                {
                    return result;
                }
                DMGlobalConfig dm = new DMGlobalConfig();
                return dm.ReadGlobalConfigItem(section, subsection, key);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("ReadGlobalConfigItem", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads through ReadGlobalConfigItem and accepts only a byte array or null; any other
        /// stored type raises SArgumentException.
        /// </summary>
        public Byte[] ReadGlobalConfigBinaryItem(string section, string subsection, string key)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ReadGlobalConfigBinaryItem", false);

                if ("client".Equals(section, StringComparison.OrdinalIgnoreCase))
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesPublicRead);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesPropRead);
                }

                // ReadGlobalConfigItem repeats the role check and wraps its own failures in a
                // fault.
                Object value = ReadGlobalConfigItem(section, subsection, key);
                return value switch
                       {
                           byte[] result => result,
                           null => null,
                           _ => throw new SArgumentException("GlobalConfigItem has no binary type.")
                       };
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("ReadGlobalConfigBinaryItem", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Deletes one item after the write-role check. Unlike writes, there is no redirect and no
        /// change log step.
        /// </summary>
        public void DeleteGlobalConfigItem(string section, string subsection, string key)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteGlobalConfigItem", false);
                CalleNex.AssertCallingPrincipalRole(accessRolesPropWrite);

                DMGlobalConfig dm = new DMGlobalConfig();
                dm.DeleteGlobalConfigItem(section, subsection, key);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("DeleteGlobalConfigItem", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Deleted entries take precedence, so an enum holding both kinds returns its first deleted
        /// entry. With no entries at all the result is null.
        /// </summary>
        private TGlobalConfigEnum.TGlobalConfigEntry getFirstEntry(TGlobalConfigEnum tEnum)
        {
            if (tEnum.GlobalConfigDeletedEntries.Length > 0)
                return tEnum.GlobalConfigDeletedEntries[0];

            if (tEnum.GlobalConfigEntries.Length > 0)
                return tEnum.GlobalConfigEntries[0];

            return null;
        }

        /// <summary>
        /// Returns the server data directory path from DirectoryHelper; no role is asserted.
        /// </summary>
        public string GetServerDataDirectoryUNC()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerDataDirectoryUNC", false);
                return DirectoryHelper.getServerDataDirectoryUNC();
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetServerDataDirectoryUNC", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the user root directory path from DirectoryHelper; no role is asserted.
        /// </summary>
        public string GetUserRootDirectoryUNC()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserRootDirectoryUNC", false);
                return DirectoryHelper.getUserRootDirectoryUNC();
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetServerDataDirectory", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Only traces the operation as unsupported and returns false; the work list and
        /// subscriptions are not processed.
        /// </summary>
        public bool ProcessCDSWorkItemListAndChangeNotificationSubscriptions(Guid SubScriberID, ref TInterest[] addInterests, Guid[] removeSubscriptionIDs, TCDSWorkItemList workItemList)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ProcessCDSWorkItemListAndChangeNotificationSubscriptions", false);
                ClassTrace.TraceError("ProcessCDSWorkItemListAndChangeNotificationSubscriptions", "() no longer supported.");
                return false;
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("ProcessCDSWorkItemListAndChangeNotificationSubscriptions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Only traces the operation as unsupported and returns false.
        /// </summary>
        public bool ProcessCDSWorkItemList(TCDSWorkItemList workItemList)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ProcessCDSWorkItemList", false);
                ClassTrace.TraceError("ProcessCDSWorkItemList", "() no longer supported.");
                return false;
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("ProcessCDSWorkItemList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetLicenseServer()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ProcessCDSWorkItemList", false);
                CalleNex.AssertCallingPrincipalRole(accessRolesPropRead);
                return (string)new DMGlobalConfig().ReadGlobalConfigItem("Server", "LicenseServer", "Host", "127.0.0.1");
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("ProcessCDSWorkItemList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Stores the host, and calls LicenseManager.Reset only when it differs from the previous
        /// one. The old value defaults to an empty string. The comparison is ordinal and
        /// case-sensitive, so 'Host' and 'host' count as a change.
        /// </summary>
        public void SetLicenseServer(string server)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetLicenseServer", false);
                // Changing the license host needs PerServerSettingsWrite, not the general write
                // roles.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PerServerSettingsWrite);
                DMGlobalConfig dm = new DMGlobalConfig();
                string oldServer = (string)dm.ReadGlobalConfigItem("Server", "LicenseServer", "Host", "");
                dm.WriteGlobalConfigItem("Server", "LicenseServer", "Host", server);
                if (!oldServer.Equals(server))
                {
                    LicenseManager.Reset();
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ProcessCDSWorkItemList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the port with 9091 as the default; unboxing with (int) requires the stored value
        /// to be a boxed int.
        /// </summary>
        public int GetLicenseServerPort()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetLicenseServerPort", false);
                CalleNex.AssertCallingPrincipalRole(accessRolesPropRead);
                return (int)new DMGlobalConfig().ReadGlobalConfigItem("Server", "LicenseServer", "Port", 9091);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetLicenseServerPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Writes the port with no change check and no LicenseManager.Reset, unlike
        /// SetLicenseServer.
        /// </summary>
        public void SetLicenseServerPort(int port)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetLicenseServerPort", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PerServerSettingsWrite);
                new DMGlobalConfig().WriteGlobalConfigItem("Server", "LicenseServer", "Port", port);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetLicenseServerPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Stores the raw type number under Server/Licensing/ServerType; the value is not checked
        /// here.
        /// </summary>
        public void SetServerType(int type)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetServerType", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PerServerSettingsWrite);

                new DMGlobalConfig().WriteGlobalConfigItem("Server", "Licensing", "ServerType", type);
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("SetServerType", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Loads the general server properties, registers the first row in DataRowStore and returns
        /// it with that ID in m_DataRowId. SetServerPropertiesGeneral later uses that ID to reach
        /// the bound row. An empty table makes Rows[0] throw, which reaches the client as a fault.
        /// </summary>
        public TServerPropertiesGeneralEnum.TServerPropertiesGeneralEntry GetServerPropertiesGeneral()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerPropertiesGeneral", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.GeneralSettingsRead);

                DMGlobalConfig dm = new DMGlobalConfig();
                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                dm.fillDataSetWithServerProperties(ds);
                DataSetGlobalConfig.ServerPropertiesGeneralRow data =
                    (DataSetGlobalConfig.ServerPropertiesGeneralRow)ds.ServerPropertiesGeneral.Rows[0];
                Guid id = DataRowStore.Instance.Add(data);

                return new TServerPropertiesGeneralEnum.TServerPropertiesGeneralEntry(data)
                {
                    m_DataRowId = id
                };
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("SetServerType", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Takes the row and DataSet bound to the entry and creates the change detector while the
        /// row still has its old values. It then applies the entry with ExecuteChanges, saves, and
        /// runs change detection on the updated row. The detector exists only when the table holds
        /// exactly one row.
        /// </summary>
        public void SetServerPropertiesGeneral(TServerPropertiesGeneralEnum.TServerPropertiesGeneralEntry entry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetServerPropertiesGeneral", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ServeradminConfigWrite);
                DMGlobalConfig dm = new DMGlobalConfig();

                DataSetGlobalConfig.ServerPropertiesGeneralRow data = entry.GetBoundDataRow();
                DataSetGlobalConfig ds = entry.GetBoundDataSet();

                GlobalConfigEnumChangeDetector configDetector = null;
                if (ds.ServerPropertiesGeneral.Count == 1)
                {
                    configDetector = new GlobalConfigEnumChangeDetector(ds.ServerPropertiesGeneral[0]);
                }

                // The detector above was built before this step, so it compares the values from
                // before and after ExecuteChanges.
                entry.ExecuteChanges(ref data);

                dm.updateDataSetWithServerPropertiesGeneral(ds);

                if (configDetector != null)
                {
                    configDetector.DetectChanges(data);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("SetServerType", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Same pattern as GetServerPropertiesGeneral, for the recording properties.
        /// </summary>
        public TServerPropertiesRecordingEnum.TServerPropertiesRecordingEntry GetServerPropertiesRecording()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetServerPropertiesGeneral", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.GeneralSettingsRead);

                DMGlobalConfig dm = new DMGlobalConfig();
                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                dm.fillDataSetWithServerPropertiesRecording(ds);
                DataSetGlobalConfig.ServerPropertiesRecordingRow data =
                    (DataSetGlobalConfig.ServerPropertiesRecordingRow)ds.ServerPropertiesRecording.Rows[0];
                Guid id = DataRowStore.Instance.Add(data);

                return new TServerPropertiesRecordingEnum.TServerPropertiesRecordingEntry(data)
                {
                    m_DataRowId = id
                };
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("SetServerType", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Same sequence as SetServerPropertiesGeneral for the recording row, requiring
        /// PerServerTrunkRecordingSettingWrite.
        /// </summary>
        public void SetServerPropertiesRecording(TServerPropertiesRecordingEnum.TServerPropertiesRecordingEntry entry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetServerPropertiesGeneral", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PerServerTrunkRecordingSettingWrite);
                DMGlobalConfig dm = new DMGlobalConfig();

                DataSetGlobalConfig.ServerPropertiesRecordingRow data = entry.GetBoundDataRow();
                DataSetGlobalConfig ds = entry.GetBoundDataSet();

                GlobalConfigEnumChangeDetector configDetector = null;
                if (ds.ServerPropertiesRecording.Count == 1)
                {
                    configDetector = new GlobalConfigEnumChangeDetector(ds.ServerPropertiesRecording[0]);
                }

                entry.ExecuteChanges(ref data);
                dm.updateDataSetWithServerPropertiesRecording(ds);

                if (configDetector != null)
                {
                    configDetector.DetectChanges(data);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("SetServerPropertiesRecording", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Same pattern as GetServerPropertiesGeneral, for the SIP properties.
        /// </summary>
        public TServerPropertiesSipEnum.TServerPropertiesSipEntry GetServerPropertiesSip()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerPropertiesSip", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.GeneralSettingsRead);

                DMGlobalConfig dm = new DMGlobalConfig();
                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                dm.fillDataSetWithServerPropertiesSIP(ds);
                DataSetGlobalConfig.ServerPropertiesSIPRow data =
                    (DataSetGlobalConfig.ServerPropertiesSIPRow)ds.ServerPropertiesSIP.Rows[0];
                Guid id = DataRowStore.Instance.Add(data);

                return new TServerPropertiesSipEnum.TServerPropertiesSipEntry(data)
                {
                    m_DataRowId = id
                };
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("GetServerPropertiesSip", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Same sequence as SetServerPropertiesGeneral for the SIP row, requiring
        /// PerServerSipSettingWrite.
        /// </summary>
        public void SetServerPropertiesSip(TServerPropertiesSipEnum.TServerPropertiesSipEntry entry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetServerPropertiesSip", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PerServerSipSettingWrite);
                DMGlobalConfig dm = new DMGlobalConfig();

                DataSetGlobalConfig.ServerPropertiesSIPRow data = entry.GetBoundDataRow();
                DataSetGlobalConfig ds = entry.GetBoundDataSet();

                GlobalConfigEnumChangeDetector configDetector = null;
                if (ds.ServerPropertiesSIP.Count == 1)
                {
                    configDetector = new GlobalConfigEnumChangeDetector(ds.ServerPropertiesSIP[0]);
                }

                entry.ExecuteChanges(ref data);
                dm.updateDataSetWithServerPropertiesSIP(ds);

                if (configDetector != null)
                {
                    configDetector.DetectChanges(data);
                }
            }
            catch(Exception ex)
            {
                ClassTrace.TraceError("SetServerPropertiesSip", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the remote connector config, with missing endpoints filled in by
        /// AddDefaultEndpoints. Any role in accessRolesPublicRead may read it.
        /// </summary>
        public RemoteConnectorConfig GetRemoteConnectorConfig()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRemoteConnectorConfig", false);

                CalleNex.AssertCallingPrincipalRole(accessRolesPublicRead);

                var result = new RemoteConnectorDataAdapter().GetRemoteConnectorConfigforTransport();
                AddDefaultEndpoints(result);
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRemoteConnectorConfig", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Each missing endpoint gets a default that has only a port: 9101 for the two
        /// authentication endpoints, 16203 for the two connector endpoints. The host stays unset,
        /// so RemoveEmptyEndpoints drops these endpoints again if they come back without a host on
        /// save.
        /// </summary>
        private static void AddDefaultEndpoints(RemoteConnectorConfig config)
        {
            if(config.AuthenticationEndpoint == null)
            {
                config.AuthenticationEndpoint = new EndPoint
                {
                    Port = 9101
                };
            }

            if(config.AuthenticationFallbackEndpoint == null)
            {
                config.AuthenticationFallbackEndpoint = new EndPoint
                {
                    Port = 9101
                };
            }

            if(config.ConnectorEndpoint == null)
            {
                config.ConnectorEndpoint = new EndPoint
                {
                    Port = 16203
                };
            }

            if(config.ConnectorFallbackEndpoint == null)
            {
                config.ConnectorFallbackEndpoint = new EndPoint
                {
                    Port = 16203
                };
            }
        }

        /// <summary>
        /// Sets to null every endpoint whose Host is null or empty, undoing AddDefaultEndpoints.
        /// Example: a ConnectorEndpoint with port 16203 and no host becomes null, while one with a
        /// host keeps its port.
        /// </summary>
        internal static void RemoveEmptyEndpoints(RemoteConnectorConfig config)
        {
            if(config.AuthenticationEndpoint != null && string.IsNullOrEmpty(config.AuthenticationEndpoint.Host))
            {
                config.AuthenticationEndpoint = null;
            }
            if(config.AuthenticationFallbackEndpoint != null && string.IsNullOrEmpty(config.AuthenticationFallbackEndpoint.Host))
            {
                config.AuthenticationFallbackEndpoint = null;
            }
            if(config.ConnectorEndpoint != null && string.IsNullOrEmpty(config.ConnectorEndpoint.Host))
            {
                config.ConnectorEndpoint = null;
            }
            if(config.ConnectorFallbackEndpoint != null && string.IsNullOrEmpty(config.ConnectorFallbackEndpoint.Host))
            {
                config.ConnectorFallbackEndpoint = null;
            }
        }

        /// <summary>
        /// Reads the stored config as the detection baseline and strips host-less endpoints from
        /// the caller's config. It then saves that config, detects changes against what was saved,
        /// and returns the adapter's result.
        /// </summary>
        public bool SaveRemoteConnectorConfig(RemoteConnectorConfig config)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SaveRemoteConnectorConfig", false);

                CalleNex.AssertCallingPrincipalRole(accessRolesPropWrite);

                var adapter = new RemoteConnectorDataAdapter();
                // The baseline is read before the save, so DetectChanges compares the stored
                // config with the new one.
                var configDetector = new RemoteConnectorChangeDetection(adapter.GetRemoteConnectorConfig());
                RemoveEmptyEndpoints(config);
                bool result = adapter.SaveRemoteConnectorConfig(config);
                configDetector.DetectChanges(config);
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SaveRemoteConnectorConfig", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        /// Returns an empty enum; no diagnostics are recorded and no role is asserted.
        /// </summary>
        public TServerPropertiesGeneralEnum GetServerPropertiesGeneralEnum()
        {
            return new TServerPropertiesGeneralEnum();
        }

        /// <summary>
        /// Returns an empty enum; no diagnostics are recorded and no role is asserted.
        /// </summary>
        public TServerPropertiesRecordingEnum GetServerPropertiesRecordingEnum()
        {
            return new TServerPropertiesRecordingEnum();
        }
        /// <summary>
        /// Returns an empty enum; no diagnostics are recorded and no role is asserted.
        /// </summary>
        public TServerPropertiesSipEnum GetServerPropertiesSipEnum()
        {
            return new TServerPropertiesSipEnum();
        }

        #region Validation

        /// <summary>
        /// Rejects clearing settings that are set. For each string setting listed below, a value
        /// stored in the row must not become null or empty in the entry, while an empty stored
        /// value allows anything. Example: a stored RecFolder of 'D:\Rec' and an entry of '' throw,
        /// while a stored '' and an entry of '' pass. When the GlobalConfigValidation setting is
        /// on, the entry's entity model is also validated by its data annotations.
        /// </summary>
        private void ValidateGlobalConfigEntry(TGlobalConfigEnum.TGlobalConfigEntry entry,
            DataSetGlobalConfig.GlobalConfigRow globalConfigRow)
        {
            if (!string.IsNullOrEmpty(globalConfigRow.NumberRangeStart))
            {
                if (string.IsNullOrEmpty(entry.m_NumberRangeStart))
                {
                    throw new ValidationException("NumberRangeStart cannot be null or empty");
                }
            }

            if (!string.IsNullOrEmpty(globalConfigRow.NumberRangeEnd))
            {
                if (string.IsNullOrEmpty(entry.m_NumberRangeEnd))
                {
                    throw new ValidationException("NumberRangeEnd cnanot be null or empty");
                }
            }

            // For nullable columns the Is...Null test comes first, because reading a DBNull column
            // of a typed row throws. The entry's _Is_Null flag counts as empty too.
            if (!globalConfigRow.IsHoldMusicFileNull() && !string.IsNullOrEmpty(globalConfigRow.HoldMusicFile))
            {
                if (entry.m_HoldMusicFile_Is_Null || string.IsNullOrEmpty(entry.m_HoldMusicFile))
                {
                    throw new ValidationException("HoldMusicFile cannot be null or empty");
                }
            }

            if (!globalConfigRow.IsDefaultSkinFileNameNull() && !string.IsNullOrEmpty(globalConfigRow.DefaultSkinFileName))
            {
                if (entry.m_DefaultSkinFileName_Is_Null || string.IsNullOrEmpty(entry.m_DefaultSkinFileName))
                {
                    throw new ValidationException("DefaultSkinFileName cannot be null or empty");
                }
            }

            if (!globalConfigRow.IsDefaultSIPRealmNull() && !string.IsNullOrEmpty(globalConfigRow.DefaultSIPRealm))
            {
                if (entry.m_DefaultSIPRealm_Is_Null || string.IsNullOrEmpty(entry.m_DefaultSIPRealm))
                {
                    throw new ValidationException("DefaultSIPRealm cannot be null or empty");
                }
            }

            if (!globalConfigRow.IsRecFolderNull() && !string.IsNullOrEmpty(globalConfigRow.RecFolder))
            {
                if (entry.m_RecFolder_Is_Null || string.IsNullOrEmpty(entry.m_RecFolder))
                {
                    throw new ValidationException("RecFolder cannot be null or empty");
                }
            }

            if (!globalConfigRow.IsDefaultConversationRecordingPathNull() && !string.IsNullOrEmpty(globalConfigRow.DefaultConversationRecordingPath))
            {
                if (entry.m_DefaultConversationRecordingPath_Is_Null || string.IsNullOrEmpty(entry.m_DefaultConversationRecordingPath))
                {
                    throw new ValidationException("DefaultConversationRecordingPathNull cannot be null or empty");
                }
            }

            // Extra validation through ToEntityModel().Validate(), switched on by the
            // GlobalConfigValidation application setting.
            if (Settings.Default.GlobalConfigValidation)
            {
                ClassTrace.Trace("ValidateGlobalConfig", "DataAnnotations");
                var globalConfigExt = entry.ToEntityModel();
                globalConfigExt.Validate();
            }
        }

        /// <summary>
        /// Reseller variant: only HoldMusicFile and DefaultSkinFileName are checked, with the same
        /// rule that a stored value cannot be cleared; the entry has no null flag, so only null or
        /// empty strings count.
        /// </summary>
        private void ValidateGlobalConfigEntry(ResellerGlobalConfigEntry entry, DataSetGlobalConfig.GlobalConfigRow globalConfigRow)
        {
            if (!globalConfigRow.IsHoldMusicFileNull() && !string.IsNullOrEmpty(globalConfigRow.HoldMusicFile)
                && string.IsNullOrEmpty(entry.HoldMusicFile))
            {
                throw new ValidationException("HoldMusicFile cannot be null or empty");
            }

            if (!globalConfigRow.IsDefaultSkinFileNameNull() && !string.IsNullOrEmpty(globalConfigRow.DefaultSkinFileName) &&
                string.IsNullOrEmpty(entry.DefaultSkinFileName))
            {
                throw new ValidationException("DefaultSkinFileName cannot be null or empty");
            }
        }

        #endregion
        #endregion IWcfGlobalConfigEnum Members
    }
}
