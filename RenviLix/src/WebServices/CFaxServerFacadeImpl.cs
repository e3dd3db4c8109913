/*
 * Exposes fax-server operations as a WCF service: client version checks, caller identity and role
 * queries, per-user login IDs and PSKs, fax job deletion, fax server registration, fax number
 * owner lookup, and fax forwarding queries and edits. Nearly every method follows one pattern: it
 * records the call with SDiagnostics, usually asserts the caller's role through CalleNex, then
 * hands the work to a data manager (DM types), LoginIDManager, FaxServerManager or a
 * FaxForwardingDataAdapter. Any exception is logged and rethrown as FaultException<TException>, so
 * clients always receive a typed SOAP fault. One service instance serves all callers concurrently,
 * so the static trace object and the role arrays are shared by every request.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;

using IpPbx.Configuration.Model.Info;
using IpPbx.Model.Info;
using IpPbxCDSSharedServiceLib;
using RenviLix;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport;
using RenviLix.Transport.FaxServer;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using TraceModules = SWConfigDataSharedLib.Tracing.TraceModules;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Factories;

namespace RenviLix.WebServices
{
    /// <summary>
    /// Single instance mode with Multiple concurrency means one object handles all calls on
    /// parallel threads, so no per-call data may be kept in fields. IncludeExceptionDetailInFaults
    /// sends server exception details to clients, and MaxItemsInObjectGraph of int.MaxValue lifts
    /// the serializer's object-count limit for large results.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class CFaxServerFacadeImpl : IFaxServerFacade
    {
        #region Members

        /// <summary>
        /// Static trace source shared by all methods and threads; both SDiagnostics and every catch
        /// block write through it.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WCFDataInterface, typeof(CFaxServerFacadeImpl));

        #endregion

        /// <summary>
        /// Takes no role check and touches no data, so a client can call it only to test that the
        /// endpoint answers.
        /// </summary>
        public void Ping()
        {
            // do nothing only for test
        }

        /// <summary>
        /// Reports the versions accepted for the AdminClient type, while CheckVersion tests against
        /// the ServerClient list.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                // Wrapping the error in FaultException<TException> lets the client catch one typed
                // fault contract instead of a generic communication fault.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // The caller must hold XCFPhoneServices; only then is the IpPbx user ID resolved
                // from the current security context.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.XCFPhoneServices);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.XCFPhoneServices);
                // The ID and name are both read from the caller's context. On failure the method
                // throws, so the out value is never returned unassigned.
                int id = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return id;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The client version from SServerContext is looked up as a key in the
                // supported-version table. If it is absent, an SConfigDataException carrying the
                // supported list and the rejected version is thrown, and the catch below turns it
                // into a fault.
                if (WSConfig.GetSupportedClientVersions(WSConfig.ClientType.ServerClient).ContainsKey(SServerContext.Current.ClientVersion))
                    return;
                throw new SConfigDataException(SMessageResources.ServerVersionNotSupported,
                    WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.ServerClient),
                    SServerContext.Current.ClientVersion);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Turns a failed role assertion (SSecurityAccessException) into false, so probing a role
        /// never faults. Any other exception is still reported as a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                return false;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Guid GetUserLoginID()
        {
            // 0 tells GetUserLoginIDEx to use the calling user.
            return GetUserLoginIDEx(0);
        }

        public Guid GetUserLoginIDEx(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserLoginIDEx", false);
                // A UserID of 0 is replaced by the caller's own ID; if that is also 0, no user
                // context exists and the call fails. Asking for yourself needs accessRoles, while
                // asking for someone else needs Administrators or Supervisors. For example, caller
                // 5 asking for 5 is checked against accessRoles, but caller 5 asking for 7 must be
                // an administrator or supervisor.
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == 0)
                    throw new SSystemException("Missing valid user context");
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrators | BuildInRoles.Supervisors);
                // The login ID is always fetched with the MobileLowSecurity type.
                return LoginIDManager.GetUserLoginID(UserID, LoginIdType.MobileLowSecurity);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserLoginIDEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public byte[] GetCurrentPSK()
        {
            // 0 tells GetCurrentPSKEx to use the calling user.
            return GetCurrentPSKEx(0);
        }

        public byte[] GetCurrentPSKEx(int UserID)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentPSKEx", false);
            try
            {
                // Resolves the user the same way as GetUserLoginIDEx, but reading your own PSK
                // needs XCFPhoneServices instead of accessRoles.
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == 0)
                    throw new SSystemException("Missing valid user context");
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.XCFPhoneServices);
                else
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrators | BuildInRoles.Supervisors);
                return LoginIDManager.GetUserPSK(UserID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserLoginIDEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        
        public void DeleteFaxJobs(int[] jobIDs)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteFaxJobs", false);
                // A null array becomes an SArgumentException and then a fault. An empty array
                // passes, logs "Count: 0" and deletes nothing.
                if (jobIDs == null)
                    throw new SArgumentException("Parameter jobIds is null");
                // A single job is logged by its ID, and larger batches only by their count to keep
                // the trace short.
                if (jobIDs.Length == 1)
                    ClassTrace.TraceInfo("DeleteFaxJobs", "(ID: {0})", jobIDs[0]);
                else
                    ClassTrace.TraceInfo("DeleteFaxJobs", "(Count: {0})", jobIDs.Length);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // One DMFaxJob deletes the jobs in array order. If one deletion throws, jobs
                // already deleted stay deleted and the remaining IDs are not attempted.
                DMFaxJob faxJob = new DMFaxJob();
                foreach (int jobId in jobIDs)
                {
                    faxJob.DeleteFaxJob(ClassTrace, jobId);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteFaxJobs", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void RegisterFaxServer(string szHost, TFaxServerInfo faxServerInfo)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RegisterFaxServer", false);
                ClassTrace.TraceInfo("RegisterFaxServer", "({0})", szHost);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // The duplex callback channel of the current call is stored with the host in
                // FaxServerManager, so the server can later push calls to that fax server. This
                // needs a live OperationContext, which exists only inside a service operation.
                IFaxFacadeCallback callback = OperationContext.Current.GetCallbackChannel<IFaxFacadeCallback>();
                FaxServerManager.RegisterFaxServer(szHost, faxServerInfo, callback);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("RegisterFaxServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
      
        public bool UnregisterFaxServer(string szHost)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "UnregisterFaxServer", false);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // The bool result comes straight from FaxServerManager for the given host.
                return FaxServerManager.UnregisterFaxServer(szHost);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UnregisterFaxServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetRegisteredFaxServer()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRegisteredFaxServer", false);
                ClassTrace.Function = "GetRegisteredFaxServer";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // Returns only the host most recently stored by FaxServerManager, not a list of
                // all registered servers.
                return FaxServerManager.LastRegistredFaxServerHost;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRegisteredFaxServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetInternalFaxNumberOwnerID(string number)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRegisteredFaxServer", false);
                ClassTrace.Function = "GetInternalFaxNumberOwnerID";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // Maps an internal fax number to the ID of the user who owns it, as computed by
                // DMInternalNumbers.
                DMInternalNumbers numbersManager = new DMInternalNumbers();
                return numbersManager.GetInternalFaxNumberOwnerID(number);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetInternalFaxNumberOwnerID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetNumberOfUserWithFaxNumbers()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNumberOfUserWithFaxNumbers", false);
                ClassTrace.TraceInfo("GetNumberOfUserWithFaxNumbers", "()");
                // This count is returned without any role assertion, unlike the other data queries
                // here.
                DMFaxServer DMFaxServer = new DMFaxServer();
                return DMFaxServer.GetFaxUserCountCount();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumberOfUserWithFaxNumbers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TFaxForwardingEnum GetFaxForwardingsForNumber(out int UserID, out string UserName,
            out string EMail, string numberOrName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFaxForwardingsForNumber", false);
                ClassTrace.TraceInfo("GetFaxForwardingsForNumber", "({0})", numberOrName);
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // The out values are set before the lookup, so a call that finds no unique user
                // still returns 0 and empty strings.
                UserID = 0;
                UserName = string.Empty;
                EMail = string.Empty;
                DMUser user = new DMUser();
                DataSetUser ds = new DataSetUser();
                // First searches users by internal number, loading the fax forwarding subtable
                // with them.
                user.fillDataSetByInternalNumber(ref ds, false, numberOrName, DMUser.SubtableNames.UserFaxForwarding);
                // If no user matches the number, the same DataSetUser is filled again through the
                // general query, with numberOrName passed as a filter and no sort order.
                if (ds.Users.Count == 0)
                    user.fillDataSet(ref ds, new OrderBy[] { }, false, false, DMUser.SubtableNames.UserFaxForwarding, 0, numberOrName, "", "",
                        SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");
                // Only exactly one matching user yields data. Zero or several matches return an
                // empty TFaxForwardingEnum, with the out values left at their defaults.
                if (ds.Users.Rows.Count == 1)
                {
                    DataSetUser.UsersRow userRow = ds.Users[0];
                    UserID = userRow.UserID;
                    UserName = userRow.Name;
                    // A null e-mail column is mapped to an empty string, so callers never receive
                    // null.
                    if (!userRow.IsEMailAddrNull())
                    {
                        EMail = userRow.EMailAddr;
                    }
                    else
                    {
                        EMail = "";
                    }
                    // The user's forwarding rows come from the child relation filled along with
                    // DMUser.SubtableNames.UserFaxForwarding.
                    DataRow[] rows = userRow.GetFaxForwardingRows();
                    return new TFaxForwardingEnum(rows);
                }
                else
                {
                    return new TFaxForwardingEnum();
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFaxForwardingsForNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public int GetUserIdByUserName(string userName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetUserIdByUserName", false);
            ClassTrace.TraceInfo("GetUserIdByUserName", "()");
            try
            {
                // An empty or null name is rejected before the role check, as a security exception
                // instead of an argument error.
                if (String.IsNullOrEmpty(userName))
                    throw new SSecurityException("Empty username");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMUserView userManager = new DMUserView();
                DataSetUserView ds = new DataSetUserView();
                userManager.fillDataSet(ds, UserViewQuery.UserName, userName, false);
                // The ID is returned only for a unique match. No match, or several, gives 0, so
                // callers must treat 0 as "not found".
                if (ds.Users.Rows.Count == 1)
                    return ds.Users[0].UserID;
                return 0;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserIdByUserName", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<FaxForwardingEntryInfo> GetFaxForwardingsByUserId(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFaxForwardingsByUserId", false);
                // Reading forwardings uses the broader numbersAccessRoles set, while adding and
                // deleting use numbersRWAccessRoles.
                CalleNex.AssertCallingPrincipalRole(numbersAccessRoles);
                // A new adapter is created on each call, so no adapter state is shared between
                // concurrent requests.
                IpPbx.Configuration.Controller.Adapter.FaxForwardingDataAdapter adapter = new IpPbx.Configuration.Controller.Adapter.FaxForwardingDataAdapter();
                return adapter.GetFaxForwardingEntries(userId);            
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFaxForwardingsByUserId", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int AddFaxForwardingEntry(FaxForwardingEntryInfo entryInfo)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddFaxForwardingEntry", false);
                CalleNex.AssertCallingPrincipalRole(numbersRWAccessRoles);
                IpPbx.Configuration.Controller.Adapter.FaxForwardingDataAdapter adapter = new IpPbx.Configuration.Controller.Adapter.FaxForwardingDataAdapter();
                // The returned int is the value produced by the adapter for the new entry.
                return adapter.AddFaxForwardingEntry(entryInfo);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddFaxForwardingEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void DeleteFaxForwardingEntry(int faxForwardingId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteFaxForwardingEntry", false);
                // Deletion is checked against the same read-write role set as
                // AddFaxForwardingEntry.
                CalleNex.AssertCallingPrincipalRole(numbersRWAccessRoles);
                IpPbx.Configuration.Controller.Adapter.FaxForwardingDataAdapter adapter = new IpPbx.Configuration.Controller.Adapter.FaxForwardingDataAdapter();
                adapter.DeleteFaxForwardingEntry(faxForwardingId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteFaxForwardingEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
                

        #region Helper Methods  
       
        /// <summary>
        /// Role sets passed to CalleNex.AssertCallingPrincipalRole. The first element of
        /// accessRoles joins Administrators and Supervisors into one flag value. These are public
        /// instance fields on the single shared service object, so changing them affects every
        /// caller.
        /// </summary>
        public BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.Administrators | BuildInRoles.Supervisors, BuildInRoles.ProvisioningUtility };
        public BuildInRoles[] numbersAccessRoles = new BuildInRoles[] { BuildInRoles.FaxWebServices, BuildInRoles.MobileWebServices, BuildInRoles.Administrators, BuildInRoles.PhoneWebServicesLowSecurity };
        /// <summary>
        /// The read-write set contains neither Administrators nor FaxWebServices, both of which
        /// appear in the read set above.
        /// </summary>
        public BuildInRoles[] numbersRWAccessRoles = new BuildInRoles[] { BuildInRoles.MobileWebServices, BuildInRoles.PhoneWebServicesLowSecurity };

        #endregion
    }
}
