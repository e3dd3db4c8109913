/*
 * Serves the WCF user-administration calls. Most methods check the caller's roles through
 * CalleNex, read or change users and their child data through the DM* managers and data adapters,
 * and turn any failure into a FaultException<TException>. Lookups and add-user calls bind entries
 * to a dataset cached in DataRowStore under a Guid. updateEntry, updateEnum and the child-table
 * getters and setters then work on that bound dataset, so an entry must be fetched before it is
 * saved. A save restores masked secure values, checks security levels and licences, writes, and
 * then revokes tokens and sends sync and change notifications, masking values again on return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Helpers;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Async;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Transport;
using RenviLix.Transport.Users;
using RenviLix.WebServices.WCFUtils;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Controller.Adapter;
using IpPbxCDSSharedServiceLib.Security;
using IpPbxCDSSharedServiceLib;
using System.ServiceModel.Web;
using IpPbx.Configuration.Controller;
using IpPbx.Web.Controller;
using SWConfigDataSharedLib.Enums;
using IpPbx.Configuration.Model.DataAnnotations;
using RenviLix.Server;
using RenviLix.Server.Devices;
using RenviLix.Server.Licensing;
using TUserEntry = RenviLix.Transport.Users.TUserEnum.TUserEntry;

namespace RenviLix.WebServices
{
    /// <summary>
    /// One instance serves every call and calls run concurrently, so per-call data must live in
    /// locals; the static fields below are only read. Every public method turns any exception into
    /// a FaultException&lt;TException&gt; so the client gets a typed fault.
    /// </summary>
    [ServiceBehavior(
        IncludeExceptionDetailInFaults = true,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = 2147483647)]
    public class CUserEnumImpl : RenviLix.WebServices.Interfaces.IUserEnum
    {
        /// <summary>
        /// One trace object shared by every call of the service, tagged with the enMWS module and
        /// this class. Several methods set its Function property around a trace line. Because the
        /// field is static, concurrent calls see the same object and the same Function value.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.enMWS, typeof(CUserEnumImpl));
        /// <summary>
        /// Roles for reading and for preparing edits. The check passes if the caller has any one of
        /// them.
        /// </summary>
        private static BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.Admin, BuildInRoles.ManageUsers_All };
        /// <summary>
        /// Roles for writing. Admin is not in this list, so it can read through accessRoles but
        /// cannot save through the methods that check writeRoles.
        /// </summary>
        private static BuildInRoles[] writeRoles = new BuildInRoles[] { BuildInRoles.ManageUsers_All };

        /// <summary>
        /// Does nothing and has no role check and no fault wrapping, so it can only fail in the WCF
        /// layer itself. A client can call it to see whether the service answers at all.
        /// </summary>
        public void Ping()
        {
        }

        public string[] GetSupportedClientVersions()
        {
            // Reported before the trace line and outside the try, so the diagnostics call is made
            // even when the version lookup below fails.
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // No role is checked here, so any caller that reaches the service can read the
                // list of accepted admin client versions.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public Int32 GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // ReadUserAll is the only role checked here. A caller without it gets the access
                // exception back as a fault, in the same way as any other failure.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ReadUserAll);
                // The id is taken from the calling principal, not from any argument, so a caller
                // can only learn their own id this way.
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", e.Message);
                // Unlike the simpler methods above, the whole exception is traced here as well,
                // not only its message, before the fault is built.
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public Int32 GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ReadUserAll);
                // The id and the name come from the same calling principal. The name leaves
                // through the out parameter and the id through the return value.
                Int32 userID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return userID;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The version the client sent is read from the server context of this call and
                // must be a key of the supported-version map for the admin client type. A missing
                // key throws, and the message carries both the supported list and the version that
                // was sent, so the client can show why it was refused.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.VersionMissMatch, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Only SSecurityAccessException means "role missing" and gives false. Any other failure is
        /// returned to the client as a fault, not as false.
        /// </summary>
        public Boolean HasRole(BuildInRoles role)
        {
            try
            {
                // The inner try singles out the one expected exception. Anything else, including
                // errors from OnCallReceived, goes to the outer catch and becomes a fault.
                try
                {
                    SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                    // The check throws when the role is missing, so reaching the next line means
                    // the caller holds it.
                    CalleNex.AssertCallingPrincipalRole(role);
                    return true;
                }
                catch (SSecurityAccessException)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                // Whatever CalleNex reports for the current caller is returned as it is. No role
                // is checked before the call.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                // The timeout is computed by SCommon, which is given this class's trace object. No
                // role is needed to read it.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Drops the cached dataset kept under RowId. Later calls that pass the same id will not
        /// find it.
        /// </summary>
        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear", false);
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("Clear", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TOrderBy[] getOrderByList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList", false);
                // Every role in accessRoles is offered to the check, so Admin or ManageUsers_All
                // is enough to read the order-by choices.
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // The order-by choices come from the columns of an empty Users table, so no
                // database read is needed.
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetUser().Users));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getOrderByList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TValueList[] getValueLists(UInt32 ValueLists)
        {
            ClassTrace.TraceInfo("getValueLists", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists", false);
                // Read access is enough, because the value lists only describe possible field
                // values and change nothing.
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // The numeric flags from the client are cast straight to DMUser.ValueLists.
                return TValueList.GetTransport(new DMUser().getValueLists((DMUser.ValueLists)ValueLists));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// In write mode (validateAndSave) this checks roles, security levels, licences and
        /// passwords, saves, and returns the saved state in entry. In read mode it only reloads
        /// entry from the database. In both modes the secure values in entry are hidden again
        /// before it goes back.
        /// </summary>
        public void updateEntry(ref TUserEnum.TUserEntry entry, bool validateAndSave)
        {
            ClassTrace.TraceInfo("updateEntry", "(UserID: {0})", entry.m_UserID);
            // Declared before the try so the catch can reject the changes on it. It stays null
            // until a bound dataset is fetched, and a failure before that point has nothing to
            // roll back.
            DataSetUser dataSet = null;
            DataSetUser.UsersRow dataRow = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry", false);
                // Saving needs writeRoles. Only reading back needs accessRoles.
                if (validateAndSave)
                {
                    CalleNex.AssertCallingPrincipalRole(WebServices.CUserEnumImpl.writeRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(WebServices.CUserEnumImpl.accessRoles);
                }

                // The password policy is checked before any branch, so a read-only call also fails
                // on an entry that breaks the policy.
                PasswordPolicy.CheckPasswordPolicy(entry);
                
                // One data manager serves both branches: the write path uses it for the
                // security-level check, the password change set and the save, the read path for
                // selectSingleEntry.
                DMUser dmUser = new DMUser();

                if (validateAndSave)
                {
                    // The login text is checked before secure values are restored or any row is
                    // touched, so a bad login leaves the bound dataset unchanged.
                    ValidateLogin(entry);

                    ClassTrace.TraceInfo("Writing UserEntry");

                    // Undoes the masking done by HideSecureRelevantValues when the entry went out,
                    // so the values copied into the row below are the real ones and not the masked
                    // form the client saw.
                    StringHide.RevertSecureRelevantValues(entry);

                    // GetBoundDataRow(false) returns the cached row without applying the entry to
                    // it. The call with true a few lines down is the one that copies the entry's
                    // values into the row.
                    dataRow = entry.GetBoundDataRow(false);
                    // The flag is captured from the row fetched with false, before the row fetched
                    // with true is read. The password policy check below compares the two values.
                    Byte ppEnabled = dataRow.PasswordPolicyEnabled;

                    // The detector must see the row before this call's changes. It is built before
                    // GetBoundDataRow(true), and detectChanges (further down) compares against this
                    // state after the save.
                    UserEnumChangeDetector cfDetector =
                        new UserEnumChangeDetector(dataRow, entry);
                    // From here dataRow holds the client's edits and dataSet is the whole bound
                    // dataset, so any later failure is rolled back through dataSet in the catch.
                    dataRow = entry.GetBoundDataRow(true);
                    dataSet = entry.GetBoundDataSet();

                    // The table of required levels is read fresh on every save and only passed on
                    // to GetMaxSecurityLevelRequired; this method never reads it itself.
                    Dictionary<Int32, Int16> requiredSecurityLevels = new DMSecurity().GetRequiredSecurityLevels();

                    Boolean isDataSetModifiedAtUnallowedPositions;
                    Boolean isDataRowModifiedAtUnallowedPositions;
                    // This checks every modified position in the whole dataset, not only this row.
                    // It returns the highest security level any change needs, checked against the
                    // current user.
                    Int16 maxSecurityLevelRequired = dmUser.GetMaxSecurityLevelRequired(
                        dataSet, requiredSecurityLevels,
                        CalleNex.GetCurrentIpPbxUserID(),
                        out isDataSetModifiedAtUnallowedPositions, out isDataRowModifiedAtUnallowedPositions);

                    // A forbidden column in this row is reported as AccessToUnallowedColumns.
                    if (isDataRowModifiedAtUnallowedPositions)
                    {
                        throw new SSecurityAccessException(SSecurityAccessException.AccessErr.NotAllowed, SMessageResources.AccessToUnallowedColumns, null);
                    }
                    // A forbidden change elsewhere in the bound dataset rejects the whole save,
                    // because updateDataSet would write those rows too.
                    if (isDataSetModifiedAtUnallowedPositions)
                    {
                        throw new SSecurityAccessException(SSecurityAccessException.AccessErr.NotAllowed, SMessageResources.EntireEnumWillBeRejected, null);
                    }

                    // Runs only after both column checks passed. The caller must meet the highest
                    // level that any change in the dataset needs, not just the level of this row.
                    CalleNex.CheckForSecurityLevel(maxSecurityLevelRequired);
                    // Switching the password policy needs ManageUsers_Enabled, except when the new
                    // value is 2. Example: 0 to 1 needs the role, 1 to 2 does not, and an
                    // unchanged value never does.
                    if (ppEnabled != dataRow.PasswordPolicyEnabled && dataRow.PasswordPolicyEnabled != 2)
                    {
                        CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.ManageUsers_Enabled });
                    }

                    // Licence checks run after every security check and before the write, so a
                    // refused licence leaves the database untouched.
                    ValidateFeatureProfile(entry);
                    // Each internal number of the entry goes through the licence broker, with a
                    // running counter shared across the numbers.
                    ValidateInternalNumbers(entry);


                    // The logins whose passwords change are collected from the unsaved row, before
                    // updateDataSet stores the change.
                    List<String> resetLogins = dmUser.CreateUserPasswordChangeSetForRow(dataRow);

                    // size is the count the data manager reports for this write. It decides below
                    // whether sync and phonebook notifications go out, so a save that changed
                    // nothing stays quiet.
                    Int32 size = dmUser.updateDataSet(dataRow);
                    // This loop runs only after updateDataSet returned. A failed write therefore
                    // throws into the catch first, and no session is touched for a password that
                    // was never stored.
                    foreach (var resetLogin in resetLogins)
                    {
                        // Cached principals may be keyed with or without the "ippbx:" prefix, so
                        // both keys are tried.
                        SPrincipal user = SLoginManager.GetCachedPrincipal(new GenericIdentity("ippbx:" + resetLogin));
                        if (user == null)
                        {
                            user = SLoginManager.GetCachedPrincipal(new GenericIdentity(resetLogin));
                        }

                        ClassTrace.TraceInfo("updateEntry","User principal of {0} has to be reseted", resetLogin);
                        if (user != null)
                        {
                            ClassTrace.TraceInfo("updateEntry","Principal reseted");
                            // Revoking the tokens makes the user log in again with the new
                            // password.
                            user.RevokeAllTokens();
                        }
                        else
                        {
                            // With no cached principal, the stored token references are deleted
                            // instead, so an existing refresh token cannot restore the old
                            // session.
                            new SecurityDataAdapter().DeleteUserTokenReference(dataRow.UserID);
                            ClassTrace.TraceInfo("updateEntry","Principal not found");
                            SLoginManager.TraceVerbosePrincipalCache(ClassTrace);
                        }
                    }

                    // In ADO.NET, reading the fields of a deleted row throws, so a deleted user is
                    // returned as an empty entry.
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        entry = new TUserEnum.TUserEntry();
                    }
                    else
                    {
                        // Init rebuilds the entry from the saved row, so the client gets the row
                        // as it was written, including values set during the save.
                        entry.Init(dataRow);
                    }
                    // detectChanges runs after the save, on the saved row, and compares it with
                    // the state captured before the change.
                    cfDetector.detectChanges(dataRow);
                    // Sync and phonebook notifications are sent only when updateDataSet reports
                    // that something was written.
                    if (size > 0)
                    {
                        Server.SyncManager.SyncManager.EnqueueSendUpdateMessage();
                        Server.PhonebookManager.PhonebookManager.SetDirty();
                        // The phonebook reload notice is sent only when the detector found a
                        // change that needs it. SetDirty above is sent for every write.
                        if (cfDetector.IsPhonebookReloadRequired)
                        {
                            UserNotifyQueue.NotifyPhonebookReload();
                        }
                    }
                }
                else
                {
                    ClassTrace.TraceInfo("Reading UserEntry");
                    // Reuses the dataset bound to the entry if there is one. An entry that was
                    // never bound makes GetBoundDataSet throw, and a fresh dataset is used
                    // instead.
                    try
                    {
                        dataSet = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        dataSet = new DataSetUser();
                    }
                    // selectSingleEntry loads the user with this id into the dataset and returns
                    // its row, which Init copies into the entry. The false flag matches the
                    // refresh in addUserToDataSet, while deleteUserEntry passes true.
                    entry.Init(dmUser.selectSingleEntry(ref dataSet, entry.m_UserID, false));
                }
            }
            catch (Exception e)
            {
                // Undoes the in-memory edits so the cached dataset behind the entry does not keep
                // half-applied values after a failed save.
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("updateEntry", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            finally
            {
                // Runs on success and on failure, so real secure values never go back to the
                // client through the ref parameter.
                if (entry != null)
                {
                    StringHide.HideSecureRelevantValues(entry);
                }
            }
        }

        /// <summary>
        /// A null login is not checked. Only a login that is present must pass LoginAttribute.
        /// </summary>
        private static void ValidateLogin(TUserEnum.TUserEntry entry)
        {
            if (!entry.m_Login_Is_Null)
            {
                // The attribute is built with false and its IsValid decides. Any rejected login
                // gives the LoginInvalidChar message, whatever rule inside LoginAttribute failed.
                var valAtt = new LoginAttribute(false);
                if (!valAtt.IsValid(entry.m_Login))
                {
                    throw new SArgumentException(SMessageResources.LoginInvalidChar);
                }
            }
        }

        /// <summary>
        /// Asks the licence broker whether the user may sit on the entry's feature profile.
        /// updateEntry and updateEnum call it before updateDataSet, so a refusal ends the save
        /// before anything is written.
        /// </summary>
        private static void ValidateFeatureProfile(TUserEnum.TUserEntry entry)
        {
            // Service users (see IsServiceUser) are passed to the licence broker separately, so
            // they can be placed on a feature profile under different rules.
            if (!CloudLicenseBroker.Get().CanAssignUserOnFeatureProfile(entry.m_UserID, entry.m_FeatureProfileID, IsServiceUser(entry)))
            {
                // A refused profile ends the whole save. In updateEnum this also undoes the other
                // entries' changes through RejectChanges in the catch.
                throw new SArgumentException(SMessageResources.FeatureProfile_UserAssignmentNotPossible);
            }
        }

        /// <summary>
        /// Checks every internal number of the entry against the licence broker. The first refused
        /// number throws, and the numbers after it are not asked about.
        /// </summary>
        private static void ValidateInternalNumbers(TUserEnum.TUserEntry entry)
        {
            // The counter is passed by ref through every call, so the broker counts the numbers
            // already approved in this loop. Example: three new numbers reach the broker as the
            // first, second and third extra number, not as three separate first ones.
            Int32 additionalInternalNumbers = 0;
            // An entry whose number list is empty never reaches the broker and always passes.
            foreach (TInternalNumberEnum.TInternalNumberEntry internalNumber in entry.m_TInternalNumberEnum.InternalNumbersEntries)
            {
                SMessageResources? outMessage;
                // outMessage is only read when the broker refuses. A broker that refuses without
                // setting it falls back to the generic message.
                if (!CloudLicenseBroker.Get().CanCreateInternalNumber(entry.m_UserID, internalNumber.m_Number, ref additionalInternalNumbers, out outMessage))
                {
                    // If the broker gives no specific message, the generic one is used.
                    throw new SArgumentException(outMessage ?? SMessageResources.FeatureProfile_InternalNumberCreationNotPossible);
                }
            }
        }

        /// <summary>
        /// Deletes a user and the loaded child rows in one database update, then clears the user's
        /// caches, devices, blob and login state.
        /// </summary>
        public void deleteUserEntry(Int32 UserID)
        {
            ClassTrace.TraceInfo("deleteUserEntry", "invoked");
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "deleteUserEntry", false);
                // Deleting has its own role, separate from writeRoles.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.DeleteUser_Assigned);

                DMUser dmUser = new DMUser();

                // A fresh dataset, not a cached one, so the delete cannot carry along unsaved
                // edits that a client session left in a bound dataset.
                dataSet = new DataSetUser();

                // The returned typed row is the one deleted below. The true flag is what the
                // delete path passes, unlike the read paths, which pass false.
                DataSetUser.UsersRow dataRow = dmUser.selectSingleEntry(ref dataSet, UserID, true);
                // The name is read now because the row's fields cannot be read once it is deleted,
                // and the cleanup below still needs it.
                String userName = dataRow.Name;

                // The child rows must be loaded first, so that they exist in the dataset and can
                // be marked deleted together with the user.
                dmUser.fillDataSetWithChildData(ref dataSet, dataRow, DMUser.SubtableNames.All);

                // GetUserSituationsRows follows the dataset relation, so it only sees rows loaded
                // by fillDataSetWithChildData. This is why the fill must come first.
                foreach (DataSetUser.UserSituationsRow situationRow in dataRow.GetUserSituationsRows())
                {
                    situationRow.Delete();
                }
                foreach (DataSetUser.UserNTAccountsRow ntaccountRow in dataRow.GetUserNTAccountsRows())
                {
                    ntaccountRow.Delete();
                }
                foreach (DataSetUser.PhoneBookRow phoneBookRow in dataRow.GetPhoneBookRows())
                {
                    phoneBookRow.Delete();
                }
                foreach (DataSetUser.SignalRelationsRow signalRelationRow in dataRow.GetSignalRelationsRows())
                {
                    signalRelationRow.Delete();
                }
                // The parent row is deleted last, after its situations, NT accounts, phonebook and
                // signal relations.
                dataRow.Delete();

                // One update sends the deletes of the child rows and of the user together. A
                // failure here throws before any cleanup below runs.
                dmUser.updateDataSet(dataSet);


                ClassTrace.TraceInfo("Done");

                // All cleanup runs only after the database delete has succeeded. A failed delete
                // leaves caches, devices and stored user data untouched.
                UserEnumChangeDetector.OnDeleteUser(ClassTrace, UserID, userName);
                // Uses the name read before the delete. The cached principal is removed by name,
                // while the devices, blob and notifications below use the id.
                SLoginManager.RemovePrincipalFromCache(userName);

                DeviceListManager.RemoveAllUserDevices(UserID);
                Server.PhonebookManager.PhonebookManager.SetDirty();
                Server.SyncManager.SyncManager.EnqueueSendUpdateMessage();
                // BlobManager.Clear drops the data that getUserData and setUserData read and write
                // for this id. updateEnum does the same for each deleted entry.
                BlobManager.Clear(UserID);
                ChangeManager.NotifyUserStaticChanged(UserID, null, true, false, false);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("deleteUserEntry", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }

        }

        /// <summary>
        /// Sets or clears the lock flag. The user's tokens are then revoked, or their stored
        /// references deleted, so the new state applies to any open session. Failed login attempts
        /// are reset as well.
        /// </summary>
        public void LockUser(int userID, bool value)
        {
            // Unlike updateEntry, the lock is not written through a user dataset but through
            // SLoginManager, so it does not depend on any bound entry.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "LockUser", false);
                // Locking needs ManageUsers_All; Admin alone is not enough, the same as for
                // writeRoles.
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.ManageUsers_All });
                ClassTrace.TraceInfo("LockUser", "(UserID: {0}, value: {1})", userID, value);
                
                //Set the locked property
                string userName;
                // The user name comes back from the lock call and is used to find the cached
                // principal.
                SLoginManager.LockUser(userID, value, out userName);
                //Force the user to relogin
                SPrincipal principal = SLoginManager.GetCachedPrincipal(new GenericIdentity("ippbx:" + userName));
                // The same two-key lookup as in updateEntry: first the key with the prefix, then
                // the plain user name.
                if (principal == null)
                {
                    principal = SLoginManager.GetCachedPrincipal(new GenericIdentity(userName));
                }

                ClassTrace.TraceInfo("LockUser","User principal of {0} has to be reseted", userName);
                if (principal != null)
                {
                    ClassTrace.TraceInfo("LockUser","Principal reseted");
                    principal.RevokeAllTokens();
                }
                else
                {
                    // With no cached principal, the stored token references for the id are deleted
                    // instead. Unlike updateEntry, the principal cache is not traced here.
                    new SecurityDataAdapter().DeleteUserTokenReference(userID);
                }
                //Reset login attempts
                SLoginManager.ResetFailedLoginAttempts(userID);

                ClassTrace.TraceInfo("LockUser","done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("LockUser", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Saves a whole set of users in one dataset. Every bound entry must belong to the same
        /// dataset (see CheckEnumDataSet). On return, tEnum holds the saved state with secure
        /// values hidden.
        /// </summary>
        public void updateEnum(ref TUserEnum tEnum)
        {
            // Declared outside the try so the catch can reject the changes on the shared dataset
            // that UpdateDataSet writes into.
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false);
                ClassTrace.TraceInfo("updateEnum", "Writing Enum");
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                
                // Sending any deleted entry also needs the delete role, on top of writeRoles.
                if (tEnum.UsersDeletedEntries.Length != 0)
                {
                    // Checked before anything is loaded, so an enum with deletions is refused as a
                    // whole when the caller lacks the delete role, even if its other entries could
                    // be saved.
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.DeleteUser_Assigned);
                }
                // The password policy is checked for the whole enum before the empty check, so
                // even an enum with nothing to save must pass it.
                PasswordPolicy.CheckPasswordPolicy(tEnum);

                DMUser dmUser = new DMUser();

                // With no entries and no deletions nothing is written and no notification is sent.
                if (getFirstEntry(tEnum) != null)
                {
                    // Real values are restored only for UsersEntries. Deleted entries are not
                    // written back field by field.
                    StringHide.RevertSecureRelevantValues(tEnum.UsersEntries);

                    // With autoCreate true, an enum whose entries are all unbound gets a new
                    // dataset. Entries bound to two different datasets make this throw before the
                    // dataset is changed.
                    dataSet = CheckEnumDataSet(tEnum, true);
                    // The detector takes the dataset before UpdateDataSet applies the client's
                    // changes.
                    UserEnumChangeDetector cfDetector = new UserEnumChangeDetector(dataSet, tEnum);

                    // Writes the client's entries and deletions into the dataset. From here on a
                    // failure is undone by RejectChanges in the catch.
                    tEnum.UpdateDataSet(ref dataSet);

                    Dictionary<Int32, Int16> requiredSecurityLevels = new DMSecurity().GetRequiredSecurityLevels();

                    Boolean isDataSetModifiedAtUnallowedPositions;
                    Boolean isDataRowModifiedAtUnallowedPositions;
                    // The same check as in updateEntry, here over every change the enum wrote into
                    // the dataset, deletions included.
                    Int16 maxSecurityLevelRequired = dmUser.GetMaxSecurityLevelRequired(
                        dataSet, requiredSecurityLevels,
                        CalleNex.GetCurrentIpPbxUserID(),
                        out isDataSetModifiedAtUnallowedPositions, out isDataRowModifiedAtUnallowedPositions);

                    // As in updateEntry, a forbidden column in a row and a forbidden change
                    // elsewhere in the dataset give different messages, and both stop the save.
                    if (isDataRowModifiedAtUnallowedPositions)
                    {
                        throw new SSecurityAccessException(SSecurityAccessException.AccessErr.NotAllowed, SMessageResources.AccessToUnallowedColumns, null);
                    }
                    if (isDataSetModifiedAtUnallowedPositions)
                    {
                        throw new SSecurityAccessException(SSecurityAccessException.AccessErr.NotAllowed, SMessageResources.EntireEnumWillBeRejected, null);
                    }

                    CalleNex.CheckForSecurityLevel(maxSecurityLevelRequired);

                    // Read after UpdateDataSet, so it sees the policy flags the client changed in
                    // this call and not only those already stored.
                    ICollection<Int32> userWithChangedPasswordPolicy = dmUser.GetUsersWithPasswordPolicyChanged(dataSet);

                    foreach (TUserEnum.TUserEntry entry in tEnum.UsersEntries)
                    {
                        // New users (null or zero id) and users whose policy flag changed need
                        // ManageUsers_Enabled, unless the entry's value is 2.
                        if (entry.m_UserID_Is_Null || entry.m_UserID == 0 || userWithChangedPasswordPolicy.Contains(entry.m_UserID))
                        {
                            if (entry.m_PasswordPolicyEnabled != 2)
                            {

                                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageUsers_Enabled);
                            }
                        }

                        // Each entry is validated in turn. The first failing entry rejects the
                        // whole enum, and the catch rolls back the changes already written into
                        // the dataset.
                        ValidateLogin(entry);
                        ValidateFeatureProfile(entry);
                        ValidateInternalNumbers(entry);
                    }


                    // Built before the save, from the dataset that still carries its changes.
                    List<String> resetLogins = dmUser.CreateUserPasswordChangeSet(dataSet);

                    // One write for every entry and deletion in the dataset. Nothing below runs if
                    // it throws.
                    Int32 size = dmUser.updateDataSet(dataSet);

                    // Each deleted user's stored data, devices and cached principal are removed
                    // after the save succeeds.
                    foreach (TUserEnum.TUserEntry deleted in tEnum.UsersDeletedEntries)
                    {
                        // The id and name come from the client's deleted entries and not from the
                        // rows, because the fields of a deleted row can no longer be read.
                        BlobManager.Clear(deleted.m_UserID);
                        DeviceListManager.RemoveAllUserDevices(deleted.m_UserID);
                        SLoginManager.RemovePrincipalFromCache(deleted.m_Name);
                    }

                    // The enum is rebuilt from the saved dataset, so ids assigned by the database
                    // reach the client.
                    tEnum = new TUserEnum(dataSet);

                    // Runs after the enum is rebuilt, because the fallback below looks the login
                    // up among the new entries.
                    foreach (var resetLogin in resetLogins)
                    {
                        // Cached principals may be keyed with or without the "ippbx:" prefix, so
                        // both keys are tried.
                        SPrincipal user = SLoginManager.GetCachedPrincipal(new GenericIdentity("ippbx:" + resetLogin));
                        if (user == null)
                        {
                            user = SLoginManager.GetCachedPrincipal(new GenericIdentity(resetLogin));
                        }

                        ClassTrace.TraceInfo("updateEnum","User principal of {0} has to be reseted", resetLogin);

                        if (user != null)
                        {
                            ClassTrace.TraceInfo("updateEnum","Principal reseted");
                            user.RevokeAllTokens();
                        }
                        else
                        {
                            // Without a cached principal, the user id is found by matching the
                            // login against the names of the rebuilt entries. If no entry has that
                            // name, no token reference is deleted and only the trace line below is
                            // written.
                            TUserEnum.TUserEntry resetEntry = tEnum.UsersEntries.FirstOrDefault(x => !x.m_Name_Is_Null && x.m_Name == resetLogin);
                            if (resetEntry != null)
                            {
                                new SecurityDataAdapter().DeleteUserTokenReference(resetEntry.m_UserID);
                            }
                            ClassTrace.TraceInfo("updateEnum","Principal not found");
                        }
                    }

                    // Compares the saved dataset with the state the detector took before
                    // UpdateDataSet changed it.
                    cfDetector.detectChanges(dataSet);
                    if (size > 0)
                    {
                        Server.PhonebookManager.PhonebookManager.SetDirty();
                        Server.SyncManager.SyncManager.EnqueueSendUpdateMessage();
                        if (cfDetector.IsPhonebookReloadRequired)
                        {
                            UserNotifyQueue.NotifyPhonebookReload();
                        }
                    }
                }
                ClassTrace.TraceInfo("Done");
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    // Rolls back what UpdateDataSet and the failed checks left in the shared
                    // dataset, so the cached dataset behind the entries does not keep half-applied
                    // values.
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("updateEnum", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            finally
            {
                // tEnum may by now be the rebuilt enum or still the client's one. Whichever object
                // it holds is masked before it goes back through the ref parameter.
                if ((tEnum != null) && (tEnum.UsersEntries != null))
                {
                    StringHide.HideSecureRelevantValues(tEnum.UsersEntries);
                }
            }
        }

        /// <summary>
        /// Reloads each listed user from the database into one new dataset. Each fill adds to the
        /// same dataset.
        /// </summary>
        public void reloadEnum(ref TUserEnum tEnum)
        {
            ClassTrace.TraceInfo("reloadEnum", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The new dataset collects every listed user. Entries are refetched by id only, so
                // any unsaved edits the client made are not kept.
                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                foreach (TUserEnum.TUserEntry entry in tEnum.UsersEntries)
                {
                    // Only the user id filters here. The empty strings and NullBoolean values
                    // leave the other filters unset, as in the single-user lookups.
                    dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, false, false, DMUser.embeddedSubTables, entry.m_UserID,
                                       "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");
                }
                // An id that no longer exists adds no row, so that user is simply missing from the
                // reply.
                tEnum = new TUserEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            finally
            {
                if ((tEnum != null) && (tEnum.UsersEntries != null))
                {
                    StringHide.HideSecureRelevantValues(tEnum.UsersEntries);
                }
            }
        }

        /// <summary>
        /// This is the common worker for all the single-filter lookups. With aRowId empty it
        /// queries the database; otherwise it reuses the cached dataset and ignores the filter
        /// arguments. firstRow and maxRows page through the users; maxRows &lt; 0 means "to the
        /// end".
        /// </summary>
        private TUserEnum getEnumFilter(Guid aRowId, Boolean clear, Boolean or, TOrderBy[] orderByList,
            DMUser.SubtableNames sub, Int32 firstRow, Int32 maxRows,
            Int32 UserID, String Name, String ShortName, String H323Alias, SBoolean H323LoginAllowed,
            SBoolean SipLoginAllowed, String ObleRoPin, String AutoLoginPhone, Int32 LocationID, Int32 ProfileID)
        {
            ClassTrace.TraceInfo("getEnumFilter", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumFilter", false);
                // Callers reading their own record need no role. Any other user id, including 0
                // from the name or alias filters, needs accessRoles.
                if (CalleNex.GetCurrentIpPbxUserID() != UserID)
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }

                DMUser dmUser = new DMUser();
                DataSetUser dataSet;
                if (aRowId.Equals(Guid.Empty))
                {
                    dataSet = new DataSetUser();
                    // The or flag chooses how the set filters combine. getEnumByNameOrH323Alias
                    // and getEnumByVanityNumberName pass true so that the same text may match
                    // either the name or the alias.
                    dmUser.fillDataSet(
                        ref dataSet, TOrderBy.FromTransportOrderByList(orderByList), clear, or, sub, UserID, Name,
                        ShortName, H323Alias, H323LoginAllowed, SipLoginAllowed, ObleRoPin, AutoLoginPhone, LocationID, ProfileID);
                }
                else
                {
                    // The cached row only leads to its table's dataset. Every user in that dataset
                    // is paged, not just the row the id names.
                    dataSet = (DataSetUser)DataRowStore.Instance[aRowId].dataRow.Table.DataSet;
                }
                // LoginTime is not taken from the query. It is set from the newest device login,
                // and becomes null when there is none.
                foreach (DataSetUser.UsersRow dataRow in dataSet.Users.Rows)
                {
                    // The login time is looked up per row from the device list, one call for each
                    // user in the dataset.
                    SqlDateTime lastUserLoginTime = DeviceListManager.GetLatestUserLoginTime(dataRow.UserID);
                    if (lastUserLoginTime.IsNull)
                    {
                        // The value is written into the row itself, so it also changes the cached
                        // dataset when a row id was given.
                        dataRow.SetLoginTimeNull();
                    }
                    else
                    {
                        dataRow.LoginTime = lastUserLoginTime.Value;
                    }
                }

                TUserEnum tEnum;
                // all rows needed
                if (firstRow == 0 && maxRows < 0)
                {
                    // firstRow 0 with a negative maxRows returns the whole dataset without copying
                    // rows.
                    tEnum = new TUserEnum(dataSet);
                }
                else
                {
                    if (maxRows < 0)
                    {
                        // maxRows is set so that firstRow + maxRows cannot go past Int32.MaxValue.
                        // Example: firstRow 10 gives maxRows 2147483637, so lastRow is exactly
                        // Int32.MaxValue and is then clamped to the row count.
                        maxRows = Int32.MaxValue - firstRow;
                    }
                    // Check for array overflow
                    Int32 lastRow = firstRow + maxRows;
                    // Clamps the page to the rows present. Example: 25 rows, firstRow 20, maxRows
                    // 10 gives rows 20 to 24.
                    if (lastRow > dataSet.Users.Rows.Count)
                    {
                        lastRow = dataSet.Users.Rows.Count;
                    }
                    // The page length is lastRow minus firstRow. Example: 25 rows and firstRow 25
                    // give an empty page; firstRow 30 gives length -5, which throws and ends in a
                    // fault.
                    DataRow[] subDataRows = new DataRow[lastRow - firstRow];
                    for (Int32 i = firstRow; i < lastRow; i++)
                    {
                        // Rows keep the dataset's order: page slot 0 holds dataset row firstRow.
                        subDataRows[i - firstRow] = dataSet.Users.Rows[i];
                    }
                    // The page is built from the rows alone, but they stay in the same dataset.
                    tEnum = new TUserEnum(subDataRows);
                }
                // Secure values are masked before the result leaves the service.
                StringHide.HideSecureRelevantValues(tEnum.UsersEntries);
                return tEnum;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnumFilter", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Paging works the same way as in getEnumFilter. Users are picked by having a fax number,
        /// with no per-user filters.
        /// </summary>
        private TUserEnum getFaxUserEnumFilter(Guid aRowId, Boolean clear, TOrderBy[] orderByList,
            DMUser.SubtableNames sub, Int32 firstRow, Int32 maxRows)
        {
            ClassTrace.TraceInfo("getFaxUserEnumFilter", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getFaxUserEnumFilter", false);
                // Unlike getEnumFilter, accessRoles is always required here, even for a caller's
                // own record.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet;
                if (aRowId.Equals(Guid.Empty))
                {
                    dataSet = new DataSetUser();
                    // The fill picks the users by existing fax number and orders them by the
                    // client's list.
                    dmUser.fillDataSetByExistingFaxNumber(ref dataSet, clear,
                        TOrderBy.FromTransportOrderByList(orderByList));
                }
                else
                {
                    dataSet = (DataSetUser)DataRowStore.Instance[aRowId].dataRow.Table.DataSet;
                }

                TUserEnum tEnum;
                // all rows needed
                if (firstRow == 0 && maxRows < 0)
                {
                    tEnum = new TUserEnum(dataSet);
                }
                else
                {
                    if (maxRows < 0)
                    {
                        maxRows = Int32.MaxValue - firstRow;
                    }
                    // Check for array overflow
                    Int32 lastRow = firstRow + maxRows;
                    // The same clamping as in getEnumFilter. Example: 8 rows, firstRow 5 and
                    // maxRows 10 give rows 5 to 7.
                    if (lastRow > dataSet.Users.Rows.Count)
                    {
                        lastRow = dataSet.Users.Rows.Count;
                    }
                    DataRow[] subDataRows = new DataRow[lastRow - firstRow];
                    for (Int32 i = firstRow; i < lastRow; i++)
                    {
                        subDataRows[i - firstRow] = dataSet.Users.Rows[i];
                    }
                    tEnum = new TUserEnum(subDataRows);
                }
                // Masked here as in getEnumFilter before the page leaves the service.
                StringHide.HideSecureRelevantValues(tEnum.UsersEntries);
                return tEnum;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getFaxUserEnumFilter", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        // name searching using sql wildcards
        public TUserEnum getEnumByNameFilter(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String szFilter, TOrderBy[] orderByList)
        {
            // UserID 0, so getEnumFilter requires accessRoles. Only the name slot carries the
            // text; clear is true and or is false.
            return getEnumFilter(aRowId, true, false, orderByList, DMUser.embeddedSubTables, firstRow, maxRows,
                0, szFilter, "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0);
        }

        // search by location id
        public TUserEnum getEnumByLocationFilter(Guid aRowId, Int32 firstRow, Int32 maxRows,
            Int32 LocationID, TOrderBy[] orderByList)
        {
            // Only the location slot is set. Every other filter gets the same neutral value as in
            // getEnumByNameFilter.
            return getEnumFilter(aRowId, true, false, orderByList, DMUser.embeddedSubTables, firstRow, maxRows,
                0, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", LocationID, 0);
        }

        // search by feature profile id
        public TUserEnum getEnumByProfileFilter(Guid aRowId, Int32 firstRow, Int32 maxRows,
            Int32 ProfileID, TOrderBy[] orderByList)
        {
            // Only the profile slot is set; the other filters stay neutral, as in
            // getEnumByLocationFilter.
            return getEnumFilter(aRowId, true, false, orderByList, DMUser.embeddedSubTables, firstRow, maxRows,
                0, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, ProfileID);
        }

        // get by internal extension name
        public TUserEnum getEnumByInternalNameFilter(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String szInternalName, TOrderBy[] orderByList)
        {
            // The internal name goes into the ShortName slot of getEnumFilter; the other filters
            // stay neutral.
            return getEnumFilter(aRowId, true, false, orderByList, DMUser.embeddedSubTables, firstRow, maxRows,
                0, "", szInternalName, "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0);
        }

        public TUserEnum getEnumUserIDFilter(Guid aRowId, Int32 firstRow, Int32 maxRows,
            Int32 UserID)
        {
            // No order is applied, and the user id is the filter. A caller asking for their own id
            // passes getEnumFilter without accessRoles.
            return getEnumFilter(aRowId, true, false, new TOrderBy[] { }, DMUser.embeddedSubTables, firstRow, maxRows,
                UserID, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0);
        }

        public TUserEnum getEnumByNameOrH323Alias(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String szFilter)
        {
            // The same text fills both the name slot and the H.323 alias slot, and or is true so
            // that either may match.
            return getEnumFilter(aRowId, true, true, new TOrderBy[] { }, DMUser.embeddedSubTables, firstRow, maxRows,
                0, szFilter, "", szFilter, SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0);
        }

        public TUserEnum getEnumByH323Alias(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String szFilter, Boolean checkLoginPermission)
        {
            // Only true filters on H.323 login permission. false becomes NullBoolean, which
            // applies no filter on login permission.
            SBoolean checkLogin = new SBoolean();
            if (checkLoginPermission)
            {
                checkLogin.Value = true;
            }
            else
            {
                checkLogin = SBoolean.NullBoolean;
            }
            // checkLogin goes into the H323LoginAllowed slot. The SIP login filter stays
            // NullBoolean.
            return getEnumFilter(aRowId, true, false, new TOrderBy[] { }, DMUser.embeddedSubTables, firstRow, maxRows,
                0, "", "", szFilter, checkLogin, SBoolean.NullBoolean, "", "", 0, 0);
        }

        public TUserEnum getEnumByVanityNumberName(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String szFilter)
        {
            // The or mode matches either the vanity-derived name pattern or the raw text as an
            // H.323 alias.
            return getEnumFilter(aRowId, true, true, new TOrderBy[] { }, DMUser.embeddedSubTables, firstRow, maxRows,
                0, NumberHelper.GetVanitySQLFilter(szFilter), "", szFilter, SBoolean.NullBoolean, SBoolean.NullBoolean, "", "", 0, 0);
        }

        public TUserEnum getEnumByUsersWithFaxNumber(Guid aRowId, TOrderBy[] orderByList, Int32 firstRow,
            Int32 maxRows)
        {
            // clear and the embedded sub-tables are fixed here; only the order and the paging come
            // from the client.
            return getFaxUserEnumFilter(aRowId, true, orderByList, DMUser.embeddedSubTables, firstRow,
                maxRows);
        }

        public TUserEnum getEnumByObleRoPin(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String ObleRoPin)
        {
            // The ObleRoPin value fills its own slot. Every other filter gets the neutral value
            // used by the other lookups.
            return getEnumFilter(aRowId, true, false, new TOrderBy[] { }, DMUser.embeddedSubTables, firstRow, maxRows,
                0, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, ObleRoPin, "", 0, 0);
        }

        public TUserEnum getEnumByAutoLoginPhone(Guid aRowId, Int32 firstRow, Int32 maxRows,
            String AutoLoginPhone)
        {
            // AutoLoginPhone fills the last string slot; the rest matches getEnumByObleRoPin.
            return getEnumFilter(aRowId, true, false, new TOrderBy[] { }, DMUser.embeddedSubTables, firstRow, maxRows,
                0, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", AutoLoginPhone, 0, 0);
        }

        /// <summary>
        /// The entry is built before the row is removed, so it still holds the row's values.
        /// Rows.Remove detaches the row from the table rather than marking it deleted, so a later
        /// save does not delete the user from the database.
        /// </summary>
        public TUserEnum.TUserEntry removeUserFromDataSet(Guid aRowId)
        {
            ClassTrace.TraceInfo("removeUserFromDataSet", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "removeUserFromDataSet", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                if (aRowId.Equals(Guid.Empty))
                {
                    // An empty id has no cached dataset, and null is returned.
                    return null;
                }
                // The entry is built from this row while the row is still in its table.
                DataSetUser.UsersRow dataRow = (DataSetUser.UsersRow)DataRowStore.Instance[aRowId].dataRow;
                TUserEnum.TUserEntry tEntry = new TUserEnum.TUserEntry(dataRow);
                ((DataSetUser)DataRowStore.Instance[aRowId].dataRow.Table.DataSet).Users.Rows.Remove(dataRow);
                return tEntry;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("removeUserFromDataSet", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns every user matching the NT account, in a fresh dataset per call, with no paging.
        /// </summary>
        public TUserEnum getEnumByNTAccountName(string ntAccount)
        {
            ClassTrace.TraceInfo("getEnumByNTAccountName", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByNTAccountName", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // Each call starts a new dataset, so the result does not mix with earlier lookups.
                dmUser.fillDataSetByNTAccountName(ref dataSet, true, ntAccount);
                return new TUserEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnumByNTAccountName", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserEnum getEnumByLongestNumber(string number)
        {
            ClassTrace.TraceInfo("getEnumByLongestNumber", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByLongestNumber", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // Every row the fill returns goes to the client; there is no paging and no
                // single-match check.
                dmUser.fillDataSetByLongestNumber(ref dataSet, true, number);
                return new TUserEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnumByLongestNumber", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads every user matching the NT account and adds them all to the dataset named by
        /// DataRowID.
        /// </summary>
        public TUserEnum.TUserEntry[] addUserByNTAccountName(Guid DataRowID, string ntAccount)
        {
            ClassTrace.TraceInfo("addUserByNTAccountName", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addUserByNTAccountName", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.fillDataSetByNTAccountName(ref dataSet, true, ntAccount);
                // No match is an error. Several matches are all added.
                if (dataSet.Users.Rows.Count == 0)
                {
                    throw new UserDbException(UserDbException.Err.NotFound, "User Not Found");
                }
                // All matched rows go into the dataset named by DataRowID; see addUsersToDataSet
                // for an id that cannot be resolved.
                return addUsersToDataSet(DataRowID, dataSet.Users);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addUserByNTAccountName", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserEnum getEnumByGroupID(Int32 GroupID, TOrderBy[] orderBy)
        {
            ClassTrace.TraceInfo("getEnumByGroupID", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByGroupID", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // The order comes from the client's list. Unlike getEnumFilter there is no paging,
                // and the whole group is returned.
                dmUser.fillDataSetByGroupID(ref dataSet, true, GroupID, TOrderBy.FromTransportOrderByList(orderBy));
                return new TUserEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnumByGroupID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Append User by userID to grobal used DataSetUser
        /// </summary>
        /// <param name="DataRowID">The dataset will be always the same if from different calles of functions with the same DataRowID</param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public TUserEnum.TUserEntry addUserByUserID(Guid DataRowID, Int32 UserID)
        {
            ClassTrace.TraceInfo("addUserByUserID", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addUserByUserID", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // A fresh dataset holds only the lookup. addUserToDataSet then copies the found
                // row into the dataset the client is working on.
                dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, true, false, DMUser.embeddedSubTables, UserID,
                                   "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");
                if (dataSet.Users.Rows.Count == 0)
                {
                    throw new UserDbException(UserDbException.Err.NotFound, "User Not Found");
                }
                // Only the first row is used. The name, alias, PIN and phone variants below refuse
                // more than one match instead.
                return addUserToDataSet(DataRowID, dataSet.Users[0]);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addUserByUserID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserEnum.TUserEntry addUserByName(Guid DataRowID, String UserName)
        {
            ClassTrace.TraceInfo("addUserByName", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addUserByName", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // Passes -1 for the user id, where the enum lookups pass 0, and filters by name
                // only.
                dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, true, false, DMUser.embeddedSubTables, -1,
                                   UserName, "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");
                if (dataSet.Users.Rows.Count == 0)
                {
                    throw new UserDbException(UserDbException.Err.NotFound, "User Not Found");
                }
                // Exactly one match is required. Several matches are refused rather than picking
                // one.
                if (dataSet.Users.Rows.Count != 1)
                {
                    throw new UserDbException(UserDbException.Err.MoreThanOne,
                                              "More than one User Found. AddUserByName can only add one User.");
                }
                return addUserToDataSet(DataRowID, dataSet.Users[0]);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addUserByName", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserEnum.TUserEntry addUserByH323Name(Guid DataRowID, String H323Alias, Boolean checkLoginPermission)
        {
            ClassTrace.TraceInfo("addUserByH323Name", "invoked");
            SBoolean checkLogin;
            // The same mapping as in getEnumByH323Alias, done before the try: true filters on
            // login permission, false applies no such filter.
            if (checkLoginPermission)
            {
                checkLogin = new SBoolean(true);
            }
            else
            {
                checkLogin = SBoolean.NullBoolean;
            }
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addUserByH323Name", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, true, false, DMUser.embeddedSubTables, -1,
                                   "", "", H323Alias, checkLogin, SBoolean.NullBoolean, "", "");
                if (dataSet.Users.Rows.Count == 0)
                {
                    throw new UserDbException(UserDbException.Err.NotFound, "User Not Found");
                }
                // Several alias matches are refused, as in addUserByName, rather than one of them
                // being picked.
                if (dataSet.Users.Rows.Count != 1)
                {
                    throw new UserDbException(UserDbException.Err.MoreThanOne,
                                              "More than one User Found. AddUserByH323Name can only add one User.");
                }
                return addUserToDataSet(DataRowID, dataSet.Users[0]);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addUserByH323Name", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserEnum.TUserEntry addUserByObleRoPin(Guid DataRowID, String ObleRoPin)
        {
            ClassTrace.TraceInfo("addUserByObleRoPin", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addUserByObleRoPin", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, true, false, DMUser.embeddedSubTables, -1,
                                   "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, ObleRoPin, "");
                if (dataSet.Users.Rows.Count == 0)
                {
                    throw new UserDbException(UserDbException.Err.NotFound, "User Not Found");
                }
                // The same one-match rule as addUserByName, with a message that names this method.
                if (dataSet.Users.Rows.Count != 1)
                {
                    throw new UserDbException(UserDbException.Err.MoreThanOne,
                                              "More than one User Found. addUserByObleRoPin can only add one User.");
                }
                return addUserToDataSet(DataRowID, dataSet.Users[0]);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addUserByObleRoPin", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserEnum.TUserEntry addUserByAutoLoginPhone(Guid DataRowID, String AutoLoginPhone)
        {
            ClassTrace.TraceInfo("addUserByAutoLoginPhone", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addUserByAutoLoginPhone", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, true, false, DMUser.embeddedSubTables, -1,
                                   "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", AutoLoginPhone);
                if (dataSet.Users.Rows.Count == 0)
                {
                    // This not-found message also names the phone value searched for.
                    throw new UserDbException(UserDbException.Err.NotFound, "User Not Found: " + AutoLoginPhone);
                }
                if (dataSet.Users.Rows.Count != 1)
                {
                    throw new UserDbException(UserDbException.Err.MoreThanOne,
                                              "More than one User Found. addUserByAutoLoginPhone can only add one User.");
                }
                return addUserToDataSet(DataRowID, dataSet.Users[0]);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addUserByAutoLoginPhone", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Adds one user to the dataset cached under DataRowID, or to a new one when the id is
        /// empty or unknown. Later calls with the same id then share that dataset.
        /// </summary>
        private TUserEnum.TUserEntry addUserToDataSet(Guid DataRowID, DataSetUser.UsersRow userRowToBeAdded)
        {
            ClassTrace.TraceVerbose("addUserToDataSet / TUserEntry");
            DataSetUser dataSet = null;
            try
            {
                DMUser dmUser = new DMUser();
                if (DataRowID.Equals(Guid.Empty))
                {
                    dataSet = new DataSetUser();
                    // Function is set only around this trace line and cleared right after it.
                    ClassTrace.Function = "addUserToDataSet";
                    ClassTrace.TraceInfo("Creating new DataSet.");
                    ClassTrace.Function = "";
                }
                else
                {
                    try
                    {
                        // An id that DataRowStore cannot resolve throws here. The catch swallows
                        // it, starts a new dataset and only traces a warning.
                        dataSet = (DataSetUser)DataRowStore.Instance[DataRowID].dataRow.Table.DataSet;
                    }
                    catch
                    {
                        dataSet = new DataSetUser();
                        ClassTrace.Function = "addUserToDataSet";
                        ClassTrace.TraceWarning("DataSet was not found. Creating new One");
                        ClassTrace.Function = "";
                    }
                }

                // Read from the lookup row before merging; the id is the key for both Select calls
                // below.
                Int32 userId = userRowToBeAdded.UserID;
                // A user already in the dataset is refreshed from the database in place, because a
                // second copy would break the one-row-per-UserID lookup below.
                if (dataSet.Users.Select("UserID=" + userId).Length == 1)
                {
                    dmUser.selectSingleEntry(ref dataSet, userId, false);
                }
                else
                {
                    // preserveChanges false lets the incoming values replace matching rows.
                    dataSet.Merge(userRowToBeAdded.Table.DataSet, false);
                }
                // Whether the user was merged or refreshed, the row is taken from the target
                // dataset, so the entry is built from that dataset and not from the lookup one.
                DataSetUser.UsersRow findDataRow = (DataSetUser.UsersRow)dataSet.Users.Select("UserID=" + userId)[0];

                TUserEnum.TUserEntry tEntry = new TUserEnum.TUserEntry(findDataRow);
                // Masked before it leaves the service, as in getEnumFilter.
                StringHide.HideSecureRelevantValues(tEntry);
                return tEntry;
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    // Rolls back the target dataset, which may be a cached one that earlier calls
                    // share.
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("addUserToDataSet", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Same as addUserToDataSet for several users. Here an unknown DataRowID is not replaced
        /// and ends in a fault.
        /// </summary>
        private TUserEnum.TUserEntry[] addUsersToDataSet(Guid DataRowID, DataSetUser.UsersDataTable userTable)
        {
            ClassTrace.TraceVerbose("addUserToDataSet / TUserEntry[]");
            DataSetUser dataSet = null;
            try
            {
                DMUser dmUser = new DMUser();
                if (DataRowID.Equals(Guid.Empty))
                {
                    dataSet = new DataSetUser();
                }
                else
                {
                    dataSet = (DataSetUser)DataRowStore.Instance[DataRowID].dataRow.Table.DataSet;
                }
                // The ids are recorded first so each row can be found again after merging. Entries
                // come back in the order of userTable.
                Int32[] userIds = new Int32[userTable.Rows.Count];
                Int32 inc = 0;
                foreach (DataSetUser.UsersRow userRowToBeAdded in userTable.Rows)
                {
                    userIds[inc++] = userRowToBeAdded.UserID;
                    // The same refresh-or-merge choice as in addUserToDataSet, made for each row
                    // in turn.
                    if (dataSet.Users.Select("UserID=" + userRowToBeAdded.UserID).Length == 1)
                    {
                        dmUser.selectSingleEntry(ref dataSet, userRowToBeAdded.UserID, false);
                    }
                    else
                    {
                        DataRow[] rows = new DataRow[1];
                        rows[0] = userRowToBeAdded;
                        // Merge with a row array copies just this row, while addUserToDataSet
                        // merges the whole lookup dataset.
                        dataSet.Merge(rows);
                    }
                }

                TUserEnum.TUserEntry[] tEntries = new TUserEnum.TUserEntry[userIds.Length];
                inc = 0;
                // Each id is looked up again in the target dataset. A user listed twice in
                // userTable gets two entries built from the same row.
                foreach (Int32 userId in userIds)
                {
                    DataSetUser.UsersRow findDataRow = (DataSetUser.UsersRow)dataSet.Users.Select("UserID=" + userId)[0];
                    tEntries[inc] = new TUserEnum.TUserEntry(findDataRow);
                    inc++;
                }
                // Every entry is masked before the array is returned.
                StringHide.HideSecureRelevantValues(tEntries);
                return tEntries;
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("addUsersToDataSet", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads the redial items for the entry's user into a new dataset. Only the user id of the
        /// entry is used.
        /// </summary>
        public TRedialItemEnum GetRedialItems(TUserEntry tEntry)
        {
            ClassTrace.TraceInfo("GetRedialItems", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRedialItems", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // Only tEntry's user id is read; the entry does not need to be bound to any
                // dataset.
                dmUser.fillDataSetWithRedialItems(ref dataSet, tEntry.m_UserID);
                return new TRedialItemEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRedialItems", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void DeleteRedialItems(Int32 UserID)
        {
            ClassTrace.TraceInfo("DeleteRedialItems", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteRedialItems", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.fillDataSetWithRedialItems(ref dataSet, UserID);

                foreach (DataSetUser.RedialItemsRow redialItemsRow in dataSet.RedialItems.Rows)
                {
                    // The change is reported before Delete, because the row's UserID cannot be
                    // read once the row is deleted.
                    ChangeManager.NotifyChanged(SubscriptionType.RedialItems, redialItemsRow.UserID, true, false);
                    redialItemsRow.Delete();
                }
                // All deletions go out in one update after every row was marked.
                dmUser.updateDataSetWithRedialItems(ref dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteRedialItems", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Adds one redial item for the given user and returns it, as saved, through the ref
        /// parameter.
        /// </summary>
        public void AddRedialItem(TUserEnum.TUserEntry UserEntry, ref TRedialItemEnum.TRedialItemEntry RedialEntry)
        {
            ClassTrace.TraceInfo("AddRedialItem", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddRedialItem", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();

                dmUser.fillDataSetWithRedialItems(ref dataSet, UserEntry.m_UserID);

                // The item always belongs to the given user, whatever UserID the client sent in
                // it.
                RedialEntry.m_UserID = UserEntry.m_UserID;
                // The new row is added to the dataset that already holds the user's redial items.
                DataSetUser.RedialItemsRow redialRow = RedialEntry.AddToDataSet(ref dataSet);

                dmUser.updateDataSetWithRedialItems(ref dataSet);

                // The ref entry is rebuilt from the saved row, so the client sees what was stored.
                RedialEntry = new TRedialItemEnum.TRedialItemEntry(redialRow);
                // The notification is sent after the save, from the saved row.
                ChangeManager.NotifyChanged(SubscriptionType.RedialItems, redialRow.UserID, false, true);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddRedialItem", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void DeleteRedialItem(Int32 RedialItemID)
        {
            ClassTrace.TraceInfo("DeleteRedialItem", "invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteRedialItem", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.fillDataSetWithRedialItem(ref dataSet, RedialItemID);

                // Zero rows means the item id is unknown, which is reported as an argument error.
                if (dataSet.RedialItems.Rows.Count == 0)
                {
                    throw new SArgumentException("RedialItem not found");
                }
                // Only the first loaded row is deleted.
                DataSetUser.RedialItemsRow redialRow = (DataSetUser.RedialItemsRow)dataSet.RedialItems.Rows[0];
                // Reported before Delete, for the same reason as in DeleteRedialItems.
                ChangeManager.NotifyChanged(SubscriptionType.RedialItems, redialRow.UserID, true, false);
                redialRow.Delete();

                dmUser.updateDataSetWithRedialItems(ref dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteRedialItem", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads the situations into the entry's bound dataset and reads them back through the
        /// row's relation. They stay there for a later SetSituations.
        /// </summary>
        public TUserSituationEnum GetSituations(TUserEntry tEntry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSituations", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                // Needs an entry bound to a cached dataset; an unbound entry fails and ends in a
                // fault.
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                DataSetUser dataSet = tEntry.GetBoundDataSet();
                dmUser.fillDataSetWithChildData(
                    ref dataSet, dataRow, DMUser.SubtableNames.UserSituations);
                DataRow[] subDataRows = dataRow.GetUserSituationsRows();
                return new TUserSituationEnum(subDataRows);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSituations", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetSituations(TUserEntry tEntry, TUserSituationEnum situationItemList)
        {
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetSituations", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                dataSet = tEntry.GetBoundDataSet();
                // Applies the client's list to the situation table of the bound dataset.
                situationItemList.UpdateDataSet(ref dataSet);

                // Only the situation rows of this user are written. Changes to other tables in the
                // bound dataset stay unsaved.
                dmUser.updateSubtableDataTable(dataSet.UserSituations, DMUser.SubtableNames.UserSituations, dataRow.UserID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetSituations", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the full list, including entries already viewed.
        /// </summary>
        public TUserPhoneCallListEnum GetUserPhoneCallList(Int32 UserID)
        {
            return this.GetUserPhoneCallListEx(UserID, false);
        }

        /// <summary>
        /// Returns the call list for a user. OnlyNew is handed to the fill, which picks the subset.
        /// </summary>
        public TUserPhoneCallListEnum GetUserPhoneCallListEx(Int32 UserID, Boolean OnlyNew)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserPhoneCallListEx", false);
                // Call history needs CallHistory_Assigned, which is separate from the
                // user-management roles.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);
                ClassTrace.TraceInfo("GetUserPhoneCallListEx", "({0})", UserID);

                DMPhoneCalls dmUser = new DMPhoneCalls();
                DataSetPhoneCalls dataSet = new DataSetPhoneCalls();
                dmUser.fillDataSetUserPhoneCallList(dataSet, UserID, OnlyNew);
                ClassTrace.TraceVerbose("GetUserPhoneCallListEx", "done");
                return new TUserPhoneCallListEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserPhoneCallListEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public bool HasUserNewPhoneCalls(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasUserNewPhoneCalls", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);
                ClassTrace.TraceInfo("HsUserNewPhoneCalls", "({0})", UserID);

                DMPhoneCalls dmUser = new DMPhoneCalls();
                int count = dmUser.GetNewPhoneCallsCount(UserID);
                ClassTrace.TraceVerbose("GetNewPhoneCallsCount", "returned {0}", count);
                // Any count above zero gives true; zero or a negative count gives false.
                return count > 0;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("HasUserNewPhoneCalls", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void DeleteUserPhoneCalls(Int32 UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteUserPhoneCalls", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);
                ClassTrace.TraceInfo("DeleteUserPhoneCalls", "({0})", UserID);

                // Queued to CallEntryManager and not deleted here, so the call returns before the
                // delete has run.
                CallEntryManager.AddAction(new CallEntryDeleteListAction(UserID));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteUserPhoneCalls", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserPhoneCallbackRequestEnum GetUserPhoneCallbackRequests(Int32 UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserPhoneCallbackRequests", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);

                DMPhoneCalls dmUser = new DMPhoneCalls();
                DataSetPhoneCalls dataSet = new DataSetPhoneCalls();
                dmUser.fillDataSetPhoneCallbackRequestForRequester(dataSet, UserID);
                return new TUserPhoneCallbackRequestEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserPhoneCallbackRequests", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        
        /// <summary>
        /// Deletes every callback request loaded for the user in one update.
        /// </summary>
        public void DeleteUserPhoneCallbackRequests(Int32 UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteUserPhoneCallbackRequests", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);

                DMPhoneCalls dmPhoneCalls = new DMPhoneCalls();
                DataSetPhoneCalls dataSet = new DataSetPhoneCalls();
                dmPhoneCalls.fillDataSetCallbackRequestsByUserID(dataSet, UserID);
                foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow callbackRow in dataSet.UserPhoneCallbackRequests.Rows)
                {
                    // Each loaded request is marked deleted. A user with none still reaches
                    // updateDataSet, with nothing to write.
                    callbackRow.Delete();
                }
                dmPhoneCalls.updateDataSet(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteUserPhoneCallbackRequests", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void DeleteUserPhoneCall(Int32 UserID, Int32 PhoneCallID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteUserPhoneCall", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);

                // Queued like DeleteUserPhoneCalls, so the call returns before the delete runs.
                CallEntryManager.AddAction(new CallEntryDeleteAction(UserID, PhoneCallID));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteUserPhoneCall", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetUserPhoneCallbackRequestState(Int32 PhoneCallID, Int16 CallBackState)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserPhoneCallbackRequestState", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);

                DataSetPhoneCalls dataSet = new DataSetPhoneCalls();
                DMPhoneCalls dmPhoneCalls = new DMPhoneCalls();

                // Every request found for the call id gets the new state. Having none is an error.
                dmPhoneCalls.fillDataSetCallbackRequestsIpPbxCallID(dataSet, PhoneCallID, true);
                if (dataSet.UserPhoneCallbackRequests.Rows.Count == 0)
                {
                    throw new SArgumentException("PhoneCallBack not found");
                }

                // PhoneCall
                foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow row in
                    dataSet.UserPhoneCallbackRequests.Rows)
                {
                    // The new state is set on every matched row, including rows that already have
                    // it.
                    row.State = CallBackState;
                }

                dmPhoneCalls.updateDataSet(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetUserPhoneCallbackRequestState", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void DeleteUserPhoneCallbackRequest(Int32 IpPbxPhoneCallID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteUserPhoneCallbackRequest", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);

                DMPhoneCalls dmPhoneCalls = new DMPhoneCalls();
                DataSetPhoneCalls dataSet = new DataSetPhoneCalls();
                // The same lookup as SetUserPhoneCallbackRequestState, with the same not-found
                // rule.
                dmPhoneCalls.fillDataSetCallbackRequestsIpPbxCallID(dataSet, IpPbxPhoneCallID, true);
                if (dataSet.UserPhoneCallbackRequests.Rows.Count == 0)
                {
                    throw new SArgumentException("UserPhoneCallback not found");
                }

                foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow row in
                    dataSet.UserPhoneCallbackRequests.Rows)
                {
                    row.Delete();
                }
                dmPhoneCalls.updateDataSet(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteUserPhoneCallbackRequest", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetUserPhoneCallsViewed(Int32 UserID, Boolean value)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserPhoneCallsViewed", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CallHistory_Assigned);

                // The viewed time is the server's local time when the action is queued.
                CallEntryManager.AddAction(new CallEntryListSetViewdAction(
                    UserID, DateTime.Now, value));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetUserPhoneCallsViewed", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads the phonebook rows into the entry's bound dataset and returns them through the
        /// row's relation, as GetSituations does for situations.
        /// </summary>
        public TPhoneBookEnum GetPhoneBook(TUserEntry tEntry, String name)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPhoneBook", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                DataSetUser dataSet = tEntry.GetBoundDataSet();
                dmUser.fillDataSetWithChildData(
                    ref dataSet, dataRow, DMUser.SubtableNames.PhoneBook);

                DataRow[] subDataRows = dataRow.GetPhoneBookRows();
                return new TPhoneBookEnum(subDataRows);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPhoneBook", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetPhoneBook(TUserEntry tEntry, TPhoneBookEnum tEntries)
        {
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetPhoneBook", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                dataSet = tEntry.GetBoundDataSet();
                // Applies the client's phonebook entries to the dataset bound to tEntry.
                tEntries.UpdateDataSet(ref dataSet);

                // Only phonebook rows are written. On failure the bound dataset is rolled back.
                dmUser.updateSubtableDataTable(dataSet.PhoneBook, DMUser.SubtableNames.PhoneBook, dataRow.UserID);
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("SetPhoneBook", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserFileNameEnum GetUserFileNames(TUserEntry tEntry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserFileNames", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                DataSetUser dataSet = tEntry.GetBoundDataSet();
                dmUser.fillDataSetWithChildData(
                    ref dataSet, dataRow, DMUser.SubtableNames.UserFileNames);
                DataRow[] subDataRows = dataRow.GetUserFileNamesRows();
                return new TUserFileNameEnum(subDataRows);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserFileNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Adds a file to the entry's user and refreshes the entry through the ref parameter.
        /// </summary>
        public void AddUserFile(ref TUserEntry tEntry, String Name, String FileName, TFile tFile)
        {
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddUserFile", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();

                dataSet = tEntry.GetBoundDataSet();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                // The file is stored with the user's row, and the entry is refreshed to list it.
                dmUser.addUserFileEntry(ref dataSet, dataRow, Name, FileName, tFile.fileData);

                // Init rereads the row, so the returned entry includes the new file. On failure
                // the bound dataset is rolled back in the catch.
                tEntry.Init(dataRow);
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("AddUserFile", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public Byte[] GetUserFileData(Int32 FileID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserFileData", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                // Fetched straight by file id, without any bound entry.
                return dmUser.getFileData(FileID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserFileData", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void RemoveFile(ref TUserEntry tEntry, Int32 FileID)
        {
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RemoveFile", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                // The file is removed from the database first. The file-name list is then
                // reloaded, so the entry no longer shows it.
                dmUser.removeFile(FileID);
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                dataSet = tEntry.GetBoundDataSet();

                dmUser.fillDataSetWithChildData(
                    ref dataSet, dataRow, DMUser.SubtableNames.UserFileNames);

                // The entry is rebuilt from the row after the file-name list was reloaded.
                tEntry.Init(dataRow);
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("RemoveFile", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads the signal relations into the bound dataset, following the same pattern as
        /// GetSituations.
        /// </summary>
        public TSignalRelationEnum GetSignalRelations(TUserEntry tEntry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSignalRelations", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                DataSetUser dataSet = tEntry.GetBoundDataSet();
                dmUser.fillDataSetWithChildData(
                    ref dataSet, dataRow, DMUser.SubtableNames.SignalRelations);
                DataRow[] subDataRows = dataRow.GetSignalRelationsRows();
                return new TSignalRelationEnum(subDataRows);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSignalRelations", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetSignalRelations(TUserEntry tEntry, TSignalRelationEnum signalRelationItemList)
        {
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetSignalRelations", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.UsersRow dataRow = tEntry.GetBoundDataRow();
                dataSet = tEntry.GetBoundDataSet();
                signalRelationItemList.UpdateDataSet(ref dataSet);

                // Only signal-relation rows are written, for the user of the bound row.
                dmUser.updateSubtableDataTable(dataSet.SignalRelations, DMUser.SubtableNames.SignalRelations, dataRow.UserID);
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("SetSignalRelations", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Deletes one signal relation through the dataset its entry is bound to.
        /// </summary>
        public void DeleteSignalRelation(TSignalRelationEnum.TSignalRelationEntry tSignalRelationEntry)
        {
            DataSetUser dataSet = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteSignalRelation", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                DataSetUser.SignalRelationsRow signalRow = tSignalRelationEntry.GetBoundDataRow();
                dataSet = tSignalRelationEntry.GetBoundDataSet();
                // The UserId is read before Delete, while the row's fields can still be read.
                Int32 signalUserId = signalRow.UserId;
                signalRow.Delete();

                // The user id read before Delete scopes the subtable write.
                dmUser.updateSubtableDataTable(dataSet.SignalRelations, DMUser.SubtableNames.SignalRelations, signalUserId);
            }
            catch (Exception e)
            {
                if (dataSet != null)
                {
                    dataSet.RejectChanges();
                }
                ClassTrace.TraceError("DeleteSignalRelation", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Deleted entries are checked first. A non-null result only shows that the enum is not
        /// empty.
        /// </summary>
        private TUserEnum.TUserEntry getFirstEntry(TUserEnum tEnum)
        {
            if (tEnum.UsersDeletedEntries.Length != 0)
            {
                return tEnum.UsersDeletedEntries[0];
            }
            if (tEnum.UsersEntries.Length != 0)
            {
                return tEnum.UsersEntries[0];
            }
            // null only when both arrays are empty; updateEnum then skips the save.
            return null;
        }

        /// <summary>
        /// Finds the one dataset that all bound entries of the enum share, or a new one when none
        /// is bound and autoCreate is set.
        /// </summary>
        private DataSetUser CheckEnumDataSet(TUserEnum tEnum, Boolean autoCreate)
        {
            DataSetUser ds = null;
            // Live entries are scanned first and deleted ones second. The first bound entry found
            // fixes the dataset, and every later bound one must match it.
            CheckEnumDataSet(ref ds, tEnum.UsersEntries);
            CheckEnumDataSet(ref ds, tEnum.UsersDeletedEntries);
            // A new dataset is returned only when no entry is bound and autoCreate is true.
            // Example: with autoCreate false and no bound entries, null is returned.
            if (!(ds != null || !autoCreate))
            {
                return new DataSetUser();
            }
            return ds;
        }

        /// <summary>
        /// ds carries the dataset found so far, so the call for deleted entries continues the check
        /// begun with the live ones.
        /// </summary>
        private void CheckEnumDataSet(ref DataSetUser ds, TUserEnum.TUserEntry[] entries)
        {
            foreach (TUserEnum.TUserEntry entry in entries)
            {
                // Unbound entries (empty row id) are skipped. Every bound entry must share one
                // dataset, or the update is refused.
                if (!(entry.m_DataRowId.Equals(Guid.Empty)))
                {
                    if (ds == null)
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    else if (ds != entry.GetBoundDataSet())
                    {
                        throw new SSystemCodeException(
                            "Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    }
                }
            }
        }

        public Byte[] getUserData(TUserEntry tEntry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getUserData", false);
                ClassTrace.TraceInfo("getUserData", "({0})", tEntry.m_UserID);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The blob is stored per user id, apart from the user dataset; the entry only
                // supplies the id.
                Byte[] blob = BlobManager.GetBlob(tEntry.m_UserID);
                ClassTrace.TraceVerbose("getUserData", "Blob Size: {0}", blob.Length);
                return blob;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getUserData", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        // write persistant userdata
        public void setUserData(TUserEntry tEntry, Byte[] userData)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "setUserDataEx", false);
                ClassTrace.TraceInfo("setUserDataEx", "({0}, size: {1})", tEntry.m_UserID, userData.Length);
                // The size is logged before the role check, so a null userData fails there.
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                // Replaces the user's blob with userData. deleteUserEntry and updateEnum clear it
                // through BlobManager.Clear.
                BlobManager.SetBlob(tEntry.m_UserID, userData);

                ClassTrace.TraceVerbose("setUserDataEx", "() Done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("setUserDataEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Offsets are in minutes. Outside the daylight-saving window this is TimeZoneDelta; inside
        /// it the daylight delta is added. Example: 60 and 60 give 120 in summer and 60 otherwise.
        /// The window is compared with the server's local time.
        /// </summary>
        public Int32 getUTCBias(Int32 LocationID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getUTCBias", false);

                DMLocation dmLocation = new DMLocation();
                DataSetLocations dataSet = new DataSetLocations();


                dmLocation.fillDataSetByID(ref dataSet, LocationID, DMLocation.SubtableNames.None);
                // Anything other than exactly one row, whether none or several, is reported as
                // location not found.
                if (dataSet.Locations.Rows.Count != 1)
                {
                    throw new SArgumentException(String.Format("Location not found by ID: {0}", LocationID));
                }
                DataSetLocations.LocationsRow dataRow = (DataSetLocations.LocationsRow)dataSet.Locations.Rows[0];
                DateTime now = DateTime.Now;
                // The bounds are full dates, so their stored years matter. A window stored for an
                // earlier year makes every later date fall past its end.
                if (now < dataRow.BeginDayLightSavingTime)
                {
                    return (Int32)dataRow.TimeZoneDelta;
                }
                if (now > dataRow.EndDayLightSavingTime)
                {
                    return (Int32)dataRow.TimeZoneDelta;
                }
                // Both deltas are minutes, so this sum is the bias in minutes.
                return dataRow.TimeZoneDelta + dataRow.DayLightSavingTimeDelta;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getUTCBias", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Same bias as getUTCBias, but computed against location time rather than server time, and
        /// it also returns the next switch date.
        /// </summary>
        public Int32 getUTCBiasEx(Int32 LocationID, out DateTime nextDLSTSwitchDate)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getUTCBiasEx", false);

                DMLocation dmLocation = new DMLocation();
                DataSetLocations dataSet = new DataSetLocations();


                dmLocation.fillDataSetByID(ref dataSet, LocationID, DMLocation.SubtableNames.None);
                if (dataSet.Locations.Rows.Count != 1)
                {
                    throw new SArgumentException(String.Format("Location not found by ID: {0}", LocationID));
                }
                DataSetLocations.LocationsRow dataRow = (DataSetLocations.LocationsRow)dataSet.Locations.Rows[0];
                // UTC plus TimeZoneDelta gives the location's standard time, which is compared
                // with the start of the window.
                DateTime now = DateTime.Now.ToUniversalTime();
                now = now.Add(new TimeSpan(0, dataRow.TimeZoneDelta, 0));
                // Before the window: standard bias, and the next switch is the stored begin.
                if (now < dataRow.BeginDayLightSavingTime)
                {
                    nextDLSTSwitchDate = dataRow.BeginDayLightSavingTime;
                    return (Int32)dataRow.TimeZoneDelta;
                }
                // The daylight delta is added before comparing with the end, so the end is read as
                // local daylight time. Example: UTC 01:30 with delta 60 and daylight delta 60
                // gives 03:30.
                now = now.Add(new TimeSpan(0, dataRow.DayLightSavingTimeDelta, 0));
                if (now > dataRow.EndDayLightSavingTime)
                {
                    // Past the end, the next switch is taken as the same start date one year
                    // later.
                    nextDLSTSwitchDate = dataRow.BeginDayLightSavingTime.AddYears(1);
                    return (Int32)dataRow.TimeZoneDelta;
                }
                // Inside the window, the next switch is the stored end, and the bias adds the
                // daylight delta.
                nextDLSTSwitchDate = dataRow.EndDayLightSavingTime;
                return dataRow.TimeZoneDelta + dataRow.DayLightSavingTimeDelta;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getUTCBiasEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void CheckUserFolder(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CheckUserFolder", false);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // Uses the same single-user fill as addUserByUserID; only the row count is looked
                // at.
                dmUser.fillDataSet(ref dataSet, new OrderBy[] { }, true, false, DMUser.embeddedSubTables,
                                   UserID, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");
                if (dataSet.Users.Rows.Count == 0)
                {
                    // Fails when the user id is not found, so the client can tell that the user is
                    // missing.
                    throw new SArgumentException("User not found");
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CheckUserFolder", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void CheckAllUsersFolder()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CheckAllUsersFolder", false);

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                // Loads every user; the call fails only when the table is empty.
                dmUser.fillDataSetAll(ref dataSet, true, new OrderBy[] { });
                if (dataSet.Users.Rows.Count == 0)
                {
                    throw new SArgumentException("No User found");
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CheckAllUsersFolder", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #region GetSWUserIntrusionNumbers - String[]

        public String[] getIntrusionNumbers(Guid RowID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getIntrusionNumbers", false);
                DMInternalNumbers dmNumbers = new DMInternalNumbers();

                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // RowID must resolve to a cached user row. The intrusion numbers are read from
                // rows already loaded into that dataset, not reloaded.
                DataSetUser.UsersRow dataRow = (DataSetUser.UsersRow)DataRowStore.Instance[RowID].dataRow;
                // The result keeps the order of the intrusion rows. A row id with no cached
                // dataset ends in a fault.
                String[] stringRows = new String[dataRow.GetUserIntrusionNumbersRows().Length];
                Int32 index = 0;
                foreach (DataSetUser.UserIntrusionNumbersRow intrusionRow in dataRow.GetUserIntrusionNumbersRows())
                {
                    // One lookup per intrusion row turns its internal number id into the number
                    // string.
                    stringRows[index++] = dmNumbers.GetInternalNumberByID(intrusionRow.InternalNumberID);
                }
                return stringRows;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getIntrusionNumbers", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region Special Admin Options - Admin Role Required
        public TPublicNumbersWithOwnersViewEnum GetPublicNumberWithOwnerView()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPublicNumberWithOwnerView", false);
                // Admin only: ManageUsers_All alone is not enough here.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Admin);
                ClassTrace.TraceInfo("GetPublicNumberWithOwnerView", "()");
                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.FillDataSetWithPublicNumberView(dataSet);
                return new TPublicNumbersWithOwnersViewEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPublicNumberWithOwnerView", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TInternalNumbersWithOwnersViewEnum GetInternalNumberWithOwnerView()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetInternalNumberWithOwnerView", false);
                // Here the caller needs any one of the three roles.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Admin,BuildInRoles.ManageUsers_All,BuildInRoles.ReadUserAll);
                ClassTrace.TraceInfo("GetInternalNumberWithOwnerView", "()");

                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.FillDataSetWithInternalNumberView(dataSet);
                return new TInternalNumbersWithOwnersViewEnum(dataSet);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetInternalNumberWithOwnerView", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public int[] GetAssignedUserCountsForFeatureProfile(int[] ProfileIDs)
        {
            ClassTrace.Function = "GetAssignedUserCountsForFeatureProfile";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAssignedUserCountsForFeatureProfile", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMFeatureProfiles dmUser = new DMFeatureProfiles();
                // The profile ids are passed to GetFeatureUsage as sent, and its result is
                // returned unchanged.
                return dmUser.GetFeatureUsage(ProfileIDs);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetAssignedUserCountsForFeatureProfile", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region AD

        /// <summary>
        /// Rewrites a SID string into its standard form so that stored and looked-up SIDs match. An
        /// invalid SID throws and ends in a fault.
        /// </summary>
        private string NormalizeSID(string inputSID)
        {
            return new SecurityIdentifier(inputSID).ToString();
        }

        public Int32 GetIpPbxUserByOwnerSID(String sid,String[] oldSids)
        {
            ClassTrace.Function = "GetIpPbxUserByOwnerSID";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetIpPbxUserByOwnerSID", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUser dmUser = new DMUser();
                Int32 userId = dmUser.GetIpPbxUserBySID(NormalizeSID(sid));
                // 0 means no user is owned by the current SID. The old SIDs are then tried in
                // order, and the first match is moved over to the current SID.
                if (userId == 0)
                {
                    // The first old SID that finds a user wins, and later ones are not tried.
                    // Example: old SIDs A and B, where A owns user 12, give 12, and user 12's
                    // owner becomes the current SID.
                    foreach(String oldSid in oldSids )
                    {
                        userId = dmUser.GetIpPbxUserBySID(NormalizeSID(oldSid));
                        if(userId!=0){
                            dmUser.SetOwnerSID(userId, NormalizeSID(sid));
                            return userId;
                        }
                    }
                }
                // 0 when neither the current SID nor any old one owns a user.
                return userId;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetIpPbxUserByOwnerSID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetADOwner(Int32 UserID, String Sid)
        {
            ClassTrace.Function = "SetADOwner";
            ClassTrace.TraceInfo("invoked", "{0},{1}", UserID, Sid);
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetADOwner", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                // An existing owner is overwritten. Otherwise a new owner row is added.
                if (dmUser.GetIpPbxOwnerSIDByUserID(UserID).Length > 0)
                {
                    dmUser.SetOwnerSID(UserID, NormalizeSID(Sid));
                }
                else
                {
                    dmUser.AddOwnerSID(UserID, NormalizeSID(Sid));
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetADOwner", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void DeleteADOwner(Int32 UserID)
        {
            ClassTrace.Function = "DeleteADOwner";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteADOwner", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                dmUser.DeleteADOwner(UserID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteADOwner", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public String GetADOwner(Int32 UserID)
        {
            ClassTrace.Function = "SetADOwner";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteADOwner", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMUser dmUser = new DMUser();
                // Returns the stored SID string. AutoAssignADOwners treats an empty one as no
                // owner.
                return dmUser.GetIpPbxOwnerSIDByUserID(UserID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteADOwner", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void AutoAssignADOwners(String[] Sids)
        {
            ClassTrace.Function = "AutoAssignADOwners";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AutoAssignADOwners", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMUser dmUser = new DMUser();
                Dictionary<Int32, String> mappings = dmUser.GetUniqueNTAccountMappings();
                List<String> sidList = new List<String>(Sids);

                // Example: Sids {S1}, mappings 3→S1 and 4→S2, neither user owned: only user 3 gets
                // an owner.
                foreach (Int32 id in mappings.Keys)
                {
                    if (dmUser.GetIpPbxOwnerSIDByUserID(id).Length == 0)
                    {
                        // An empty Sids list means every mapping qualifies. Users that already
                        // have an owner are never changed.
                        if (sidList.Count == 0 || sidList.Contains(mappings[id]))
                        {
                            dmUser.AddOwnerSID(id, mappings[id]);
                            ClassTrace.Trace("AutoAssignADOwners", "Ownership added for user {0}", id);
                        }
                    }
                    else
                    {
                        ClassTrace.Trace("AutoAssignADOwners", "User Mapping ignored because User {0} is already owned", id);
                    }
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AutoAssignADOwners", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #region AD User Resolution

        public IList<String> GetADUserSids(String suggestion)
        {
            ClassTrace.Function = "GetADUserSids";
            ClassTrace.TraceInfo("invoked");
            // The search text matches as a prefix through the trailing *. Any * the user types is
            // escaped, so it cannot widen the search.
            String filterFormat = "(&(objectCategory=person)(objectClass=user)(sAMAccountName={0}*))";
            String propertyNameToLoad = "objectSid";

            IList<String> resolvedNames = new List<String>();
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetADUserSids", false);

                // At most ten results come back from AccessActiveDirectory, so a short prefix
                // lists only the first ten matching accounts.
                foreach (SearchResult result in this.AccessActiveDirectory(filterFormat, suggestion, propertyNameToLoad))
                {
                    // Users without an objectSid are skipped.
                    ResultPropertyValueCollection valueCollection = result.Properties[propertyNameToLoad];
                    // objectSid arrives as a byte array, which ConvertToSid turns into its string
                    // form.
                    Byte[] bytes = valueCollection.Count > 0 ? (Byte[])valueCollection[0] : null;
                    if (bytes != null)
                    {
                        resolvedNames.Add(ConvertToSid(bytes));
                    }
                }
                ClassTrace.Trace("GetADUserSids", "Active directory users retrieved.");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetADUserSids", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            // Returned after the try; an empty list when nothing matched.
            return resolvedNames;
        }

        public string GetADUserAccountName(string sid)
        {
            ClassTrace.Function = "GetADUserAccountName";
            ClassTrace.TraceInfo("invoked");
            var filterFormat = "(&(objectCategory=person)(objectClass=user)(objectSid={0}))";
            var propertyNameToLoad = "sAMAccountName";

            // If nothing is found, the SID passed in is returned. An empty string is returned when
            // the entry has no account name.
            var account = sid;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetADUserAccountName", false);

                try
                {
                    // Only the first result is used, even when the filter matched more.
                    var searchResult = this.AccessActiveDirectory(filterFormat, sid, propertyNameToLoad).Cast<SearchResult>().FirstOrDefault();
                    if (searchResult != null)
                    {
                        ResultPropertyValueCollection valueCollection = searchResult.Properties[propertyNameToLoad];
                        account = valueCollection.Count > 0 ? valueCollection[0].ToString() : string.Empty;
                    }
                }
                catch (ActiveDirectoryOperationException) //logging should be enough. In this case, the ds is probably not available for testing and the error is well expected 
                {
                    // The search is then treated as not found, and the SID passed in comes back.
                    ClassTrace.TraceWarning("GetADUserAccountName", $"Could not retrieve the AD user account name for SID {sid}");
                }

                ClassTrace.Trace("GetADUserAccountName", "Active directory user account name retrived.");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetADUserAccountName", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            return account;
        }

        public string GetADUserSid(string samAccountName)
        {
            ClassTrace.Function = "GetADUserSid";
            ClassTrace.TraceInfo("invoked");
            var filterFormat = "(&(objectCategory=person)(objectClass=user)(sAMAccountName={0}))";
            var propertyNameToLoad = "objectSid";

            // If nothing is found, the account name passed in is returned.
            var sid = samAccountName;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetADUserSid", false);

                try
                {
                    // As in GetADUserAccountName, only the first result is used.
                    var searchResult = this.AccessActiveDirectory(filterFormat, samAccountName, propertyNameToLoad).Cast<SearchResult>().FirstOrDefault();
                    if (searchResult != null)
                    {
                        ResultPropertyValueCollection valueCollection = searchResult.Properties[propertyNameToLoad];
                        var bytes = valueCollection.Count > 0 ? (byte[])valueCollection[0] : null;
                        if (bytes != null)
                        {
                            sid = ConvertToSid(bytes);
                        }
                    }
                }
                catch (ActiveDirectoryOperationException) //logging should be enough. In this case, the ds is probably not available for testing and the error is well expected 
                {
                    ClassTrace.TraceWarning("GetADUserAccountName", $"Could not retrieve the AD security Id for the account name {samAccountName}");
                }

                
                ClassTrace.Trace("GetADUserSid", "Active directory user sid retrived.");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetADUserSid", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            return sid;
        }

        /// <summary>
        /// Runs an LDAP search with the given filter template and escaped text, loading one
        /// property, and returns the raw results.
        /// </summary>
        private System.DirectoryServices.SearchResultCollection AccessActiveDirectory(string filterFormat, string searchText, string propertyNameToLoad)
        {
            // Searches the global catalog of the current forest, so accounts from every domain in
            // it are found.
            DirectoryEntry searchRoot = new DirectoryEntry($"GC://{Forest.GetCurrentForest().Name}");
            // The searcher is disposed when the method returns; the result collection is handed to
            // the caller.
            using (DirectorySearcher searcher = new DirectorySearcher(searchRoot))
            {
                // A null search text becomes empty. The text is escaped before it goes into the
                // filter.
                searcher.Filter = string.Format(filterFormat, EscapeLdapFilterValue(searchText ?? string.Empty));
                // At most ten entries are returned.
                searcher.SizeLimit = 10;
                // Only the one property the caller needs is loaded.
                searcher.PropertiesToLoad.Add(propertyNameToLoad);
                return searcher.FindAll();
            }
        }

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP filter value as a
        /// backslash and two hex digits. Example: a*b becomes a\2ab.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    // Each input character is handled once, so the backslashes added by the other
                    // cases are never escaped again. Example: (a) becomes \28a\29.
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        // Every other character, including non-ASCII ones, is kept as it is.
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        private string ConvertToSid(byte[] sidBytes)
        {
            // The SID is read from offset 0 of the bytes; ToString gives the standard S-1-… string
            // form.
            SecurityIdentifier id = new SecurityIdentifier(sidBytes, 0);
            return id.ToString();
        }
        #endregion

        #endregion

        #region NTAccount

        public Boolean AddNtAccount(Int32 userId, String ntAccount)
        {
            ClassTrace.Function = "AddNtAccount";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddNtAccount", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var userDataAdapter = new UserDataAdapter();
                return userDataAdapter.AddNtAccount(userId, ntAccount);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddNtAccount", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public Boolean RemoveNtAccounts(Int32 userId)
        {
            ClassTrace.Function = "RemoveNtAccount";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RemoveNtAccount", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var userDataAdapter = new UserDataAdapter();
                // Removes every NT account of the user in one call; there is no single-account
                // removal here.
                return userDataAdapter.RemoveNtAccounts(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RemoveNtAccount", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public String[] GetNtAccounts(Int32 userId)
        {
            ClassTrace.Function = "GetNtAccounts";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNtAccounts", false);
                // Callers may read their own accounts without a role.
                if (userId != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }


                var userDataAdapter = new UserDataAdapter();
                return userDataAdapter.GetNtAccounts(userId);

            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetNtAccounts", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        #endregion

        public Byte[] GetStaticPSK(int UserID)
        {
            ClassTrace.TraceInfo("GetStaticPSK", "()");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetStaticPSK", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.FillDataSetWithPSK(dataSet, UserID, PSKType.Static);
                if (dataSet.PSK.Rows.Count == 0)
                {
                    throw new SConfigDataException(SMessageResources.StaticPSKNotConfigured);
                }
                // Only the first static PSK row is used.
                Byte[] retVal = dataSet.PSK[0].PSK;
                // The key is masked before it is returned, like the other secure values.
                StringHide.HideSecureRelevantValues(ref retVal);
                return retVal;
            }
            catch (SConfigDataException e)
            {
                ClassTrace.TraceInfo("GetStaticPSK", "No static PSK configured for user {0}.", UserID);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetStaticPSK", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetStaticPSK(int UserID, Byte[] PSK)
        {
            ClassTrace.TraceInfo("SetStaticPSK", "()");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetStaticPSK", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.FillDataSetWithPSK(dataSet, UserID, PSKType.Static);

                // The client's bytes go through RevertSecureRelevantValues with the user id before
                // they are compared or saved, mirroring the masking in GetStaticPSK.
                StringHide.RevertSecureRelevantValues(UserID, ref PSK, false);
                bool changed = false;
                if (dataSet.PSK.Rows.Count == 0)
                {
                    // A user without a static key gets a new row of type Static.
                    dataSet.PSK.AddPSKRow(UserID, (short)PSKType.Static, PSK);
                    changed = true;
                }
                else
                {
                    // The change notification is sent only when the bytes differ. A newly added
                    // key always counts as changed.
                    changed = !Helper.CompareBytes(dataSet.PSK[0].PSK, PSK);
                    dataSet.PSK[0].PSK = PSK;
                }
                // Saved whether or not the bytes changed; only the notification depends on
                // changed.
                dmUser.UpdateDataSetWithPSK(dataSet);
                if(changed)
                {
                    // Listeners get the new key bytes.
                    ChangeManager.NotifyUserStaticPSK(UserID, PSK);
                }

            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetStaticPSK", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public bool DeleteStaticPSK(int UserID)
        {
            ClassTrace.TraceInfo("DeleteStaticPSK", "()");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteStaticPSK", false);
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMUser dmUser = new DMUser();
                DataSetUser dataSet = new DataSetUser();
                dmUser.FillDataSetWithPSK(dataSet, UserID, PSKType.Static);

                if (dataSet.PSK.Rows.Count == 0)
                {
                    // false means no key existed, and nothing is deleted or notified.
                    return false;
                }
                // Only the first row is deleted.
                dataSet.PSK[0].Delete();
                dmUser.UpdateDataSetWithPSK(dataSet);
                // Listeners are sent an empty key to mean it was removed.
                ChangeManager.NotifyUserStaticPSK(UserID, new byte[0]);
                return true;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteStaticPSK", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public int GetLocalSiteID()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetLocalSiteID", false);
                // Reads the site id that SyncManager holds; no role is checked.
                return Server.SyncManager.SyncManager.iSideID;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetLocalSiteID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public string[] GetUserMINs(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserMINs", false);
                // 0 is refused because 0 reads the MINs of all users (see SetUserMINs).
                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPhoneClient dmPhoneCLient = new DMPhoneClient();
                DataSetPhoneClient dataSet = new DataSetPhoneClient();
                dmPhoneCLient.fillDataSetWithMINs(dataSet, UserID);
                List<string> miNs = new List<string>();
                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in dataSet.MobileIdentificationNumbers.Rows)
                {
                    // MINs are returned in the row order of the fill.
                    miNs.Add(row.MIN);
                }
                return miNs.ToArray();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserMINs", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Makes MINs the user's full set. Entries already present stay, new ones are added, and
        /// the rest are removed. Example: stored {A, B} and MINs {B, C} keep B, add C and remove A.
        /// A MIN owned by another user refuses the whole call before anything is saved.
        /// </summary>
        public void SetUserMINs(Int32 UserID, String[] MINs)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserMINs", false);
                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }
                // Builds a comma-separated list of the requested MINs for the trace line only.
                // Example: {A, B} traces as A, B.
                StringBuilder sb = new StringBuilder();
                foreach (string entry in MINs)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(entry);
                }
                ClassTrace.TraceInfo("SetUserMINs", "(UserID: {0}, MINs: {1})", UserID, sb.ToString());
                // The role is checked after tracing, so a refused caller still leaves a trace line
                // with the MINs.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                Dictionary<string, DataSetPhoneClient.MobileIdentificationNumbersRow> rowMappingForIntersection = new Dictionary<string, DataSetPhoneClient.MobileIdentificationNumbersRow>();
                Dictionary<string, Int32> miNsWithOwners = new Dictionary<string, Int32>();
                var dmUser = new DMPhoneClient();
                var dataSetSystem = new DataSetPhoneClient();
                var dataSetUser = new DataSetPhoneClient();

                // User id 0 loads the MINs of every user, for the ownership check.
                dmUser.fillDataSetWithMINs(dataSetSystem, 0);
                dmUser.fillDataSetWithMINs(dataSetUser, UserID);
                // The detector gets the user's rows as loaded, before any add or delete.
                var miNChangeDetector = new MobileIdentificationNumberChangeDetection(dataSetUser);
                
                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in dataSetSystem.MobileIdentificationNumbers.Rows)
                {
                    // Dictionary.Add throws if the same MIN is stored twice, so the call fails in
                    // that case.
                    miNsWithOwners.Add(row.MIN, row.UserID);
                }

                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow miNRow in dataSetUser.MobileIdentificationNumbers.Rows)
                {
                    // If the user has the same MIN twice, only the first row is mapped.
                    if (!rowMappingForIntersection.ContainsKey(miNRow.MIN))
                    {
                        rowMappingForIntersection.Add(miNRow.MIN, miNRow);
                    }
                }

                List<string> removeFromRemoveMap = new List<string>();
                foreach (var miN in MINs)
                {
                    if (rowMappingForIntersection.ContainsKey(miN))
                    {
                        removeFromRemoveMap.Add(miN);
                    }
                    else
                    {
                        // Example: MIN X stored for user 9 and requested for user 4 throws
                        // MINAlreadyExists with X.
                        if (miNsWithOwners.ContainsKey(miN) && miNsWithOwners[miN] != UserID)
                        {
                            throw new SConfigDataException(SMessageResources.MINAlreadyExists, miN);
                        }
                        dataSetUser.MobileIdentificationNumbers.AddMobileIdentificationNumbersRow(UserID, miN);
                        ClassTrace.TraceVerbose("SetUserMINs", "(UserID: {0}) adding: {1}", UserID, miN);
                    }
                }

                // After this, the map holds only the rows the caller did not ask for, and these
                // are deleted.
                foreach (string miN in removeFromRemoveMap)
                {
                    rowMappingForIntersection.Remove(miN);
                }

                foreach (var miN in rowMappingForIntersection.Values)
                {
                    ClassTrace.TraceVerbose("SetUserMINs", "(UserID: {0}) removing: {1}", UserID, miN.MIN);
                    // Removed rows are handed to the detector before Delete, while their values
                    // can still be read.
                    miNChangeDetector.AddRemovedEntry(miN);
                    miN.Delete();
                }

                // One update writes both the additions and the deletions.
                dmUser.updateDataSetWithMINs(dataSetUser);
                // Detection runs after the save, on the saved dataset.
                miNChangeDetector.DetectChanges(dataSetUser);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetUserMINs", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }

        }

        public void RevokeRefreshToken(int? userId)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "RevokeRefreshToken", false);
            ClassTrace.TraceInfo("RevokeRefreshToken", "(userId:{0})", userId);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                //Remove from Database
                var securityAdapter = new SecurityDataAdapter();
                // A null userId is passed on to the adapter as it is.
                securityAdapter.DeleteUserTokenReference(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RevokeRefreshToken", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public bool DeleteTwoFactorAuthKey(int userId)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "DeleteTwoFactorAuthKey", false);
            ClassTrace.TraceInfo("DeleteTwoFactorAuthKey", "(userId:{0})",userId);
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageUsers_All);

                // true when the adapter returns something for the user, false when it returns
                // null.
                bool result = new UserDataAdapter().DeleteTwoFactorAuthKey(userId) != null;

                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteTwoFactorAuthKey", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void SetSipCredentials( int userId, string sipUserId, string sipUserName, string sipPassword)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "SetSipCredentials", false);
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                var globalConfig = new DataSetGlobalConfig();
                // The global config is loaded on every call only to read the default SIP realm
                // from its first row.
                new DMGlobalConfig().fillDataSet(ref globalConfig);
                // The realm from the global config is part of the stored password hash, so hashes
                // made under another realm will not match.
                string sipRealm = globalConfig.GlobalConfig[0].DefaultSIPRealm;

                ClassTrace.TraceInfo("SetSipCredentials", "(UserID: {0}, SipUserId: '{1}', SipUserName: '{2}', DomainName: '{3}')", userId, sipUserId, sipUserName, sipRealm);
                
                // AddOnDevice with an empty device id is the same key used to read the old
                // credentials below, so old and new refer to the same slot.
                var newCredentials = new  IpPbx.Configuration.Model.SipCredentials
                                         {
                                             UserID = userId,
                                             DeviceConfigType = DeviceConfigType.AddOnDevice,
                                             DeviceID = "",
                                             SIPUserID = sipUserId,
                                             SIPUserName = sipUserName,
                                             SipPasswordHash = PasswordHasher.Md5HashPassword(sipUserName, sipRealm, sipPassword)
                                        };

                var dataAdapter = new UserDataAdapter();
                // The old credentials are read before the write, so the change log and the
                // Created/Modified choice can compare with them.
                var oldCredentials = dataAdapter.GetSipCredentials(userId, DeviceConfigType.AddOnDevice, "");
                // The change log and notifications happen only when the adapter reports success; a
                // false result returns quietly.
                bool result = dataAdapter.PutSipCredentials(newCredentials);
                if(result)
                {
                    // The change log is attributed to the caller's identity name.
                    ChangeLog changeLog = new ChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
                    var dm = new DMPhoneClient();
                    changeLog.CurrentName = dm.GetUserNameByID(userId);
                    // No earlier credentials, or an empty id or name, count as Created. Anything
                    // else counts as Modified under the old entry id.
                    if (oldCredentials == null || String.IsNullOrEmpty(oldCredentials.SIPUserID) || String.IsNullOrEmpty(oldCredentials.SIPUserName))
                    {
                        ChangeManager.NotifyUserSipCredentialsChanged(newCredentials.EntryID, newCredentials,RenviLix.ChangeManagement.DataModification.Created);
                        changeLog.Add(KindOfChange.ModifiedGeneral , newCredentials.SIPUserID, "SIPUserID");
                        changeLog.Add(KindOfChange.ModifiedGeneral , newCredentials.SIPUserName, "SIPUserName");
                        // The password is logged only as a mask.
                        changeLog.Add(KindOfChange.ModifiedGeneral, "*****", "SIPUserPassword");
                    }
                    else
                    {
                        ChangeManager.NotifyUserSipCredentialsChanged(oldCredentials.EntryID, newCredentials, RenviLix.ChangeManagement.DataModification.Modified);
                        // Only changed fields are logged with old and new values; the masked
                        // password is always logged.
                        if(!oldCredentials.SIPUserID.Equals(newCredentials.SIPUserID))
                        {
                            changeLog.Add(KindOfChange.ModifiedGeneral, newCredentials.SIPUserID, "SIPUserID", oldCredentials.SIPUserID);
                        }
                        if (!oldCredentials.SIPUserName.Equals(newCredentials.SIPUserName))
                        {
                            changeLog.Add(KindOfChange.ModifiedGeneral , newCredentials.SIPUserName, "SIPUserName", oldCredentials.SIPUserName);
                        }
                        changeLog.Add(KindOfChange.ModifiedGeneral , "*****", "SIPUserPassword");
                    }
                    changeLog.WriteChangeLog();
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetSipCredentials", "Failed with {0}", e.Message);
                // The full exception goes to verbose tracing.
                ClassTrace.TraceExceptionVerbose(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        public ICollection<TUserSipCredentialsShort> GetAllSipCredentials()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSipCredentials", false);
            try
            {
                ClassTrace.TraceInfo("GetSipCredentials");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                ICollection<IpPbx.Configuration.Model.SipCredentials> sipUserList = new UserDataAdapter().GetSipCredentials();

                var globalConfig = new DataSetGlobalConfig();
                new DMGlobalConfig().fillDataSet(ref globalConfig);
                // The realm is one global value, read once and copied into every entry.
                string sipRealm = globalConfig.GlobalConfig[0].DefaultSIPRealm;
                var result = new List<TUserSipCredentialsShort>();
                // A null or empty adapter result gives an empty list, not null.
                if (sipUserList != null && sipUserList.Count != 0)
                {
                    foreach (var credential in sipUserList)
                    {
                        var entry = new TUserSipCredentialsShort
                                        {
                                            UserID = credential.UserID,
                                            SipRealm = sipRealm,
                                            SipUserID = credential.SIPUserID,
                                            SipUserName = credential.SIPUserName
                                        };
                        result.Add(entry);
                    }
                }       
                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSipCredentials", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserSipCredentialsShort GetSipCredentials(Int32 userId)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSipCredentials", false);
            try
            {
                ClassTrace.TraceInfo("GetSipCredentials", "(UserID: {0})", userId);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Looks up the add-on device credentials with an empty device id, the slot
                // SetSipCredentials writes.
                var sipCredentials = new UserDataAdapter().GetSipCredentials(userId, DeviceConfigType.AddOnDevice, string.Empty);
                var globalConfig = new DataSetGlobalConfig();
                new DMGlobalConfig().fillDataSet(ref globalConfig);
                string sipRealm = globalConfig.GlobalConfig[0].DefaultSIPRealm;
                // A user without credentials gets empty fields and an empty realm instead of null.
                if (sipCredentials != null)
                {
                    return new TUserSipCredentialsShort
                               {
                                   UserID = userId,
                                   SipRealm = sipRealm,
                                   SipUserID = sipCredentials.SIPUserID,
                                   SipUserName = sipCredentials.SIPUserName
                               };
                }
                return new TUserSipCredentialsShort
                           {
                               UserID = userId,
                               SipRealm = "",
                               SipUserID = string.Empty,
                               SipUserName = string.Empty
                           };
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSipCredentials", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TUserSipCredentialsShort GetSipCredentialsBySipUserId(String sipUserId)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSipCredentialsBySipUserId", false);
            try
            {
                ClassTrace.TraceInfo("GetSipCredentialsBySipUserId", "(sipUserId: {0})", sipUserId);
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Looked up by SIP user id instead of by user id.
                var sipCredentials = new UserDataAdapter().GetSipCredentials(sipUserId);
                var globalConfig = new DataSetGlobalConfig();
                new DMGlobalConfig().fillDataSet(ref globalConfig);
                string sipRealm = globalConfig.GlobalConfig[0].DefaultSIPRealm;
                if (sipCredentials != null)
                {
                    return new TUserSipCredentialsShort
                               {
                                   UserID = sipCredentials.UserID,
                                   SipRealm = sipRealm,
                                   SipUserID = sipCredentials.SIPUserID,
                                   SipUserName = sipCredentials.SIPUserName
                               };
                }
                // When no credentials match, UserID 0 and empty fields are returned instead of
                // null.
                return new TUserSipCredentialsShort
                {
                    UserID = 0,
                    SipRealm = "",
                    SipUserID = string.Empty,
                    SipUserName = string.Empty
                };
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSipCredentialsBySipUserId", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        [Obsolete("No functionality. Still exists for backwards compablitly with old administrations. (<11.30)")]
        public void RemoveAllThirdPartySipCredentials()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "RemoveAllThirdPartySipCredentials", false);
            // Only records the call; nothing is removed.
            ClassTrace.Trace("RemoveAllThirdPartySipCredentials", "No longer implemented");
        }

        public bool DoesThirdPartySipCredentialsExist()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "DoesThirdPartySipCredentialsExist", false);
            try
            {
                ClassTrace.TraceInfo("DoesThirdPartySipCredentialsExist");
                // Only AddOnDevice credentials count.
                SipCredentials thirdPartyCredentials = new UserDataAdapter().GetSipCredentials().Where(s => s.DeviceConfigType.Equals(DeviceConfigType.AddOnDevice)).FirstOrDefault();
                if (thirdPartyCredentials == null)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DoesThirdPartySipCredentialsExist", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        #region AddOn Features
        public List<Feature> GetPossibleAddOnFeaturesForUser(Int32 userId)
        {
            ClassTrace.TraceInfo("GetPossibleAddOnFeaturesForUser", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Every licensed add-on feature is a candidate, built with both flags true.
                var allPossibleFeatures = CloudLicenseBroker.Get().GetAvailableUserAddOnFeatures().Select(x => new Feature(x, true, true)).ToList();

                AddOnFeatureDataAdapter featureDataAdapter = 
                    new AddOnFeatureDataAdapter();

                var alreadyAssigned = featureDataAdapter.GetAddOnFeatures(userId);

                // Returns the licensed features the user does not have yet.
                return allPossibleFeatures.Where(x => !alreadyAssigned.Contains(x.FeatureID)).ToList();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleAddOnFeaturesForUser", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        public List<Feature> GetCurrentAddOnFeaturesForUser(Int32 userId)
        {
            ClassTrace.TraceInfo("GetCurrentAddOnFeaturesForUser", string.Format("(UserID: {0})", userId));
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Features are built from the stored ids with the single-argument Feature
                // constructor.
                return new AddOnFeatureDataAdapter().GetAddOnFeatures(userId).Select(x => new Feature(x)).ToList();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentAddOnFeaturesForUser", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public bool AssignAddOnFeaturesForUser(Int32 userId, Guid featureId)
        {
            ClassTrace.TraceInfo("AssignAddOnFeaturesForUser", string.Format("(UserId: {0}, Feature: {1})", userId, featureId));
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var changeLog = new UserChangeLog();

                // The licence broker decides per feature whether it can be assigned. Each change
                // is collected in changeLog.
                bool result = new AddOnFeatureDataAdapter().AssignAddOnFeature(userId, featureId,
                                                                               (featureIdCheck, alreadyInUse) => CloudLicenseBroker.Get().CanAssignAddOnFeature(featureIdCheck, alreadyInUse),
                                                                               (info) => changeLog.Add(info));

                // The notification is sent only when something was actually assigned.
                if (changeLog.Count > 0)
                {
                    // Listeners get the one added pair and an empty removed list.
                    ChangeManager.NotifyUserAddOnFeatureIds(new []{ new Tuple<int, Guid>(userId, featureId)}, new Tuple<int, Guid>[0],false);
                }

                // The change log is written even when it is empty.
                changeLog.WriteChangeLog();

                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AssignAddOnFeaturesForUser", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public bool AssignAddOnFeatureToUsers(Guid featureId, List<int> userIds)
        {
            ClassTrace.TraceInfo("AssignAddOnFeaturesForUser", string.Format("(Feature: {0})", featureId));
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var changeLog = new UserChangeLog();
                // Duplicates are removed before the licence count. Example: ids {5, 5, 7} need two
                // licences, not three.
                userIds = userIds.Distinct().ToList();

                // Availability is checked once for the whole list, before any assignment.
                var available = CloudLicenseBroker.Get().GetUserAddOnFeatureAvailableLicenses(featureId);
                // Nothing is assigned unless there are licences for every user in the list.
                if (available < userIds.Count)
                {
                    ClassTrace.TraceWarning("AssignAddOnFeatureToUsers", $"Insufficient license available {available}/{userIds.Count}");
                    return false;
                }

                var result = new AddOnFeatureDataAdapter().AssignFeatureToUsers(featureId,userIds,info => changeLog.Add(info));
                if (changeLog.Count > 0)
                {
                    // Every user in the list is reported, not only those whose change was logged.
                    ChangeManager.NotifyUserAddOnFeatureIds( userIds.Select(x => new Tuple<int, Guid>(x, featureId)).ToList(), new Tuple<int, Guid>[0], false);
                }
                changeLog.WriteChangeLog();

                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AssignAddOnFeaturesForUser", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public List<int> GetUsersWithAddOnFeature(Guid featureId)
        {
            ClassTrace.TraceInfo("GetUsersWithAddOnFeature", $"(featureId: {featureId})");
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                return new AddOnFeatureDataAdapter().GetUsersWithAddOnFeature(featureId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUsersWithAddOnFeature", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        public Int32 RetainAddOnFeaturesForUser(Int32 userId, List<Guid> featureIds)
        {
            ClassTrace.TraceInfo("RetainAddOnFeaturesForUser", string.Format("(UserId: {0}, Features: {1})", userId, string.Join(",", featureIds)));
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var changeLog = new UserChangeLog();

                int result = new AddOnFeatureDataAdapter().DeleteAddOnFeatures(userId, featureIds, info => changeLog.Add(info));
                // Here the change log is written before the notification, the reverse of the
                // assign methods.
                changeLog.WriteChangeLog();
                if (changeLog.Count > 0)
                {
                    // Every id in featureIds is reported to listeners, once any change was logged.
                    ChangeManager.NotifyUserAddOnFeatureIds(new Tuple<int, Guid>[0],featureIds.Select(x=> new Tuple<int, Guid>(userId,x)).ToList(),  false);
                }
                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RetainAddOnFeaturesForUser", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }

        }

        #endregion

        public ICollection<UserInfo> GetUserInfoFromAdministrators()
        {
            ClassTrace.Function = "GetUserInfoFromAdministrators";
            ClassTrace.TraceInfo("invoked");
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var userDataAdapter = new UserDataAdapter();
                var adminProfileId = userDataAdapter.GetAdministratorProfileId("none");
               
                // The result is what GetUserInfoOfUsersNotInProfile gives for that profile id.
                return userDataAdapter.GetUserInfoOfUsersNotInProfile(adminProfileId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserInfoFromAdministrators", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        //HELPER

        /// <summary>
        /// Checks if this is used by a full user, service user or conference
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        internal static bool IsServiceUser(TUserEnum.TUserEntry entry)
        {
            // Conference users always count as service users. Otherwise the short name must be one
            // of the reserved names, compared ignoring case. A null or empty short name never
            // counts.
            if (entry.m_ConferenceUser)
            {
                return true;
            }
            if (entry.m_ShortName_Is_Null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(entry.m_ShortName))
            {
                return false;
            }
            // Example: fax or MemU match, FAX2 does not.
            return
                entry.m_ShortName.Equals("FAX", StringComparison.OrdinalIgnoreCase) ||
                entry.m_ShortName.Equals("3pcc", StringComparison.OrdinalIgnoreCase) ||
                entry.m_ShortName.Equals("MEMU", StringComparison.OrdinalIgnoreCase) ||
                entry.m_ShortName.Equals("visgroup", StringComparison.OrdinalIgnoreCase) ||
                entry.m_ShortName.Equals("dcfPool", StringComparison.OrdinalIgnoreCase);
        }

        List<String> passwordPolicyList = new List<string> { "TGlobalConfig.DefaultPasswordPolicyEnabled" };

    }
}
