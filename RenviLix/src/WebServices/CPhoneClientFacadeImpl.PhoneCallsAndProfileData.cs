using System;
using System.Collections.Generic;
using System.Linq;
using RenviLix.WebServices.Interfaces;
using System.ServiceModel;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using IpPbx.Configuration.Model;

using LanvaNex.Datamanager;

using SWConfigDataSharedLib.Exceptions;

using RenviLix.Async;
using RenviLix.Transport;
using RenviLix.Transport.PhoneClient;

using SWConfigDataSharedLib.Tracing;

using System.Runtime.InteropServices;
using RenviLix.WebServices.WCFUtils;
using RenviLix.Security;

namespace RenviLix.WebServices
{
    public partial class CPhoneClientFacadeImpl : IPhoneClientFacade
    {

        #region IPhoneClientFacade Members

        /// <summary>
        /// Method checks if user has new CallList entries (if unauthenticated returns false always)
        /// </summary>
        /// <remarks>
        /// NOTE: if UserID is not zero and not user's ipPbxUserId-> the client must have Role "Server" to be able to get the value
        /// </remarks>
        /// <param name="UserID">ipPbxUserId of requested user</param>
        /// <returns>true if there are new entries</returns>
        public bool HasUserNewPhoneCallsEx(int UserID) 
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "HasUserNewPhoneCallsEx");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("HasUserNewPhoneCallsEx", "({0})", UserID);

                // A UserID of 0 means the signed-in user; if there is none the id stays 0 and the
                // USER_REQUIRED check below rejects the call.
                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    // Acting on another user's journal needs the Server role alone; FullUser is
                    // not enough here.
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        // A user acting on their own journal needs FullUser.
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }

                // count and quit
                DMPhoneCalls phoneCalls = new DMPhoneCalls();
                // This data set is created but never filled; only the count below decides the
                // result.
                DataSetPhoneCalls dsPhoneCalls = new DataSetPhoneCalls();

                int amountOfNewEntryWithPhoneCallDirectionUnknown = phoneCalls.GetNewPhoneCallsCount(UserID);
                CPhoneClientFacadeImpl.ClassTrace.TraceVerbose("GetNewPhoneCallsCount", "returned {0}", amountOfNewEntryWithPhoneCallDirectionUnknown);
                // Any positive count of new entries gives true; zero gives false.
                return (amountOfNewEntryWithPhoneCallDirectionUnknown > 0);
            }
            catch(System.Exception e)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("HasUserNewPhoneCallsEx", "Failed with {0}", e.Message);
                // Every failure, including the role and user checks above, reaches the client as a
                // FaultException carrying a TException.
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// deletes CallList of authenticted user. Must be called with Role = Server to get other userid then current
        /// </summary>
        public void DeleteUserPhoneCalls()
        {
            // Passing 0 makes the Ex method use the signed-in user.
            this.DeleteUserPhoneCallsEx(0);
        }

        public void DeleteUserPhoneCallsEx(int UserID)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "DeleteUserPhoneCallsEx");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("DeleteUserPhoneCallsEx", "({0})", UserID);
                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("DeleteUserPhoneCallsEx", "UserID: {0}", UserID);
                // The delete is queued on the CallEntryManager and is not run here, so the call
                // returns before the entries are gone and a later failure in the action does not
                // come back to this caller.
                CallEntryDeleteListAction DataAction = new CallEntryDeleteListAction(UserID);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
                CPhoneClientFacadeImpl.ClassTrace.TraceVerbose("DeleteUserPhoneCalls", "Done");

            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("DeleteUserPhoneCallsEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Set "Viewd" flag of all CallList entries of authenticted user. Must be called with Role = Server to get other userid then current
        /// </summary>
        /// <param name="value">value of flag to be set</param>
        public void SetUserPhoneCallsViewed(bool value)
        {
            this.SetUserPhoneCallsViewedEx(0, value);
        }

        /// <summary>
        /// Set "Viewd" flag of CallList for user
        /// </summary>
        /// <param name="value">value of flag to be set</param>
        /// <param name="UserID">ipPbxUserId of requested user</param>
        public void SetUserPhoneCallsViewedEx(int UserID, bool value)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "SetUserPhoneCallsViewedEx");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("SetUserPhoneCallsViewed", "({0},{1})", UserID, value);

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                // The time stamp is the server's local time at the moment of queuing, not when the
                // queued action runs.
                RenviLix.Async.CallEntryListSetViewdAction DataAction = new CallEntryListSetViewdAction(UserID, System.DateTime.Now, value);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("SetUserPhoneCallsViewed", "done");
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("SetUserPhoneCallsViewedEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Get phonecall entries with callback requests. done either by arguments.
        /// </summary>
        /// <remarks>if UserID is not user's ipPbxUserId-> the client must have Role "Server" to be able to get the value</remarks>
        /// <returns>PhoneCallbackRequests as array. may be null</returns>
        public TUserPhoneCallbackRequestEnum GetUserPhoneCallbackRequests()
        {
            return this.GetUserPhoneCallbackRequestsEx(0);
        }
        public TUserPhoneCallbackRequestEnum GetUserPhoneCallbackRequestsEx(int UserID)
        {

            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "GetUserPhoneCallbackRequestsEx");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("GetUserPhoneCallbackRequestsEx", "({0})", UserID);
                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                DMPhoneCalls phoneCalls = new DMPhoneCalls();
                DataSetPhoneCalls phoneCallsEntries = new DataSetPhoneCalls();
                // The result is read synchronously, so deletes or state changes still waiting in
                // the CallEntryManager queue may not show in it yet.
                phoneCalls.fillDataSetCallbackRequestsByUserID(phoneCallsEntries, UserID);

                return new TUserPhoneCallbackRequestEnum(phoneCallsEntries);
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("GetUserPhoneCallbackRequestsEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Delete all PhoneCallbackRequests (=all) in phone manager journal
        /// </summary>
        public void DeleteUserPhoneCallbackRequests()
        {
            this.DeleteUserPhoneCallbackRequestsEx(0);
        }

        /// <summary>
        /// Delete all PhoneCallbackRequests (=all) in phone manager journal for user
        /// </summary>
        /// <param name="UserID">ipPbxUserId (of not zero) of requested user. 0 = myself</param>
        public void DeleteUserPhoneCallbackRequestsEx(int UserID)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "DeleteUserPhoneCallbackRequestsEx");
                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("DeleteUserPhoneCallbackRequestsEx", "({0})", UserID);
                
                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                // Queued like the other journal changes; removes all callback requests of the
                // user, not a single one.
                RenviLix.Async.CallEntryDeleteCallBackRequestListAction DataAction = new Async.CallEntryDeleteCallBackRequestListAction(UserID);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("DeleteUserPhoneCallbackRequestsEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// deletes one entry in call list (report) of authenticated user
        /// </summary>
        /// <param name="PhoneCallID">callID of PhoneCall-Entry to be removed</param>
        public void DeleteUserPhoneCall(int PhoneCallID)
        {
            this.DeleteUserPhoneCallEx(0, PhoneCallID);
        }
        /// <summary>
        /// deletes one entry in call list (report)
        /// </summary>      
        /// <remarks>if UserID is not user's ipPbxUserId-> the client must have Role "Server" to be able to get the value</remarks>
        /// <param name="UserID">user to get request for. (0 = me)</param>
        /// <param name="PhoneCallID">callID of PhoneCall-Entry to be removed</param>
        public void DeleteUserPhoneCallEx(int UserID, int PhoneCallID)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "DeleteUserPhoneCallEx");
                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("DeleteUserPhoneCallEx", "({0},{1})", UserID, PhoneCallID);
                                
                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                // Queued; PhoneCallID is passed on unchecked, so whether it belongs to UserID is
                // left to the action.
                RenviLix.Async.CallEntryDeleteAction DataAction = new Async.CallEntryDeleteAction(UserID, PhoneCallID);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("DeleteUserPhoneCallEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        public void SetUserPhoneCallbackRequestState(int PhoneCallID, short CallBackState)
        {
            this.SetUserPhoneCallbackRequestStateEx(0, PhoneCallID, CallBackState);
        }
        /// <summary>
        /// This method writes no TraceInfo line with its arguments, unlike most methods in this
        /// class.
        /// </summary>
        public void SetUserPhoneCallbackRequestStateEx(int UserID, int PhoneCallID, short CallBackState)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "SetUserPhoneCallbackRequestStateEx");

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                // The short is cast to SPCBState without a range check; a value that names no
                // member is still passed on.
                RenviLix.Async.SetUserPhoneCallbackRequestState DataAction = new Async.SetUserPhoneCallbackRequestState(UserID, PhoneCallID, (SPCBState)CallBackState);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("SetUserPhoneCallbackRequestStateEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// deletes PhoneCallbackRequests of authenticated user
        /// </summary>
        /// <param name="IpPbxPhoneCallID">Caller ID to CallBackRequest to be removed</param>
        public void DeleteUserPhoneCallbackRequest(int IpPbxPhoneCallID)
        {
            this.DeleteUserPhoneCallbackRequestEx(0, IpPbxPhoneCallID);
        }
        /// <summary>
        /// deletes PhoneCallbackRequests of authenticated user
        /// </summary>
        /// <param name="UserID">user to get request for. (0 = me)</param>
        /// <param name="IpPbxPhoneCallID">Caller ID to CallBackRequest to be removed</param>
        public void DeleteUserPhoneCallbackRequestEx(int UserID, int IpPbxPhoneCallID)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "DeleteUserPhoneCallbackRequestEx");

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                // The delete action gets UserIDInternal, which is left at 0 when a Server-role
                // caller names another user; it carries the UserID only when the caller acts on
                // their own entries.
                int UserIDInternal = 0;
                if (UserID != CalleNex.GetCurrentIpPbxUserID())
                {
                    // only allowed with role server
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                }
                else
                {
                    UserIDInternal = UserID;
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                }
                RenviLix.Async.CallEntryDeleteCallBackAction DataAction = new Async.CallEntryDeleteCallBackAction(UserIDInternal, IpPbxPhoneCallID);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("DeleteUserPhoneCallbackRequestEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Set "Viewd" flag of all CallList entries of CallIDs. Must be called with Role = Server to get other userid then current
        /// </summary>
        /// <param name="value">value of flag to be set</param>
        public void SetUserPhoneCallsViewedEx2(int UserID, int[] iCallIDs, bool value)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "SetUserPhoneCallsViewedEx2");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("SetUserPhoneCallsViewed", "({0},{1})", UserID, value);

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                // iCallIDs is handed on unchecked, so a null or empty array reaches the queued
                // action as is.
                RenviLix.Async.CallEntryListSetViewdbyCallIDListAction DataAction = new CallEntryListSetViewdbyCallIDListAction(UserID, iCallIDs, value);
                RenviLix.Async.CallEntryManager.AddAction(DataAction);
                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("SetUserPhoneCallsViewed", "done");
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("SetUserPhoneCallsViewedEx", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }



        public void GetCallListStatistics(int iUserID, out int iNewSimpleCalls, out int iTotalSimpleCalls, out int iNewCallbackRequests, out int iTotalCallbackRequests, out int iVoiceMails, out int iRedialEntries)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "GetCallListStatistics");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("GetCallListStatistics", "({0})", iUserID);

                if (iUserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (iUserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }
                else
                {
                    if (iUserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // only allowed with role server
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.Server);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }

                // All six counts come from one call; they are only set when it succeeds, and
                // otherwise the fault is thrown.
                new DMPhoneCalls().GetCallJournalListLengths(iUserID, out iNewSimpleCalls, out iTotalSimpleCalls, out iNewCallbackRequests, out iTotalCallbackRequests, out iVoiceMails, out iRedialEntries);

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("SetUserPhoneCallsViewed", "done iNewSimpleCalls:{0}, iTotalSimpleCalls:{1}, iNewCallbackRequests:{2}, iTotalCallbackRequests: {3}, iVoiceMails: {4}, iRedialEntris: {5}", iNewSimpleCalls, iTotalSimpleCalls, iNewCallbackRequests, iTotalCallbackRequests, iVoiceMails, iRedialEntries);


            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("GetCallListStatistics", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Features is updated in place through its items; the returned string is the Feedback from
        /// the LicenseManager and is empty when no per-user fill ran.
        /// </summary>
        public string FillFeatureList(int UserID, ref TFeature[] Features)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "FillFeatureList");

                string Feedback = "";
                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID != 0)
                {
                    if (UserID != CalleNex.GetCurrentIpPbxUserID())
                    {
                        // Another user's features may be read with FullUser or Server, a wider
                        // rule than the journal methods apply.
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRolesServer);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                else
                {
                    // A caller with no IpPbx user id is admitted here with the IpPbxUser role
                    // alone, not FullUser.
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUser);
                }
                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("FillFeatureList", "({0})", UserID);

                // Every feature is reset to disabled before the per-user fill, so anything the
                // LicenseManager does not switch on stays off; with UserID 0 all features come
                // back disabled.
                for (int i = 0; i < Features.Length; i++)
                {   // First set everything to disabled/unlinced
                    Features[i].Enabled = false;
                }

                Dictionary<Guid, TFeature> FeatureDict = new Dictionary<Guid, TFeature>();
                // Dictionary.Add throws on a repeated Guid, so a caller sending the same feature
                // twice gets a fault instead of a result.
                foreach (TFeature F in Features)
                {
                    FeatureDict.Add(F.Feature, F);
                }

                // With UserID still 0 after the lookup, only the caller's IpPbxUser role is
                // checked and the per-user fill is skipped, so the Feedback stays empty and only
                // the Licensed flags are set.
                if (UserID != 0)
                {
                    RenviLix.Server.LicenseManager.FillFeatureList(UserID, ref FeatureDict, out Feedback);
                }

                // compare the list of available features and add status from the licensedFeatureList
                foreach (Guid guid in FeatureDict.Keys)
                {
                    // Features the LicenseManager has never heard of are forced to Licensed =
                    // false and logged as errors, so a caller's list may name features the server
                    // does not know without the call failing.
                    if (!(RenviLix.Server.LicenseManager.LicensedFeatureList.ContainsKey(guid)))
                    {
                        FeatureDict[guid].Licensed = false;
                        CPhoneClientFacadeImpl.ClassTrace.TraceError("FillFeatureList", "The feature {0} is not known in the LicenseManager", guid);
                        continue;
                    }
                    // Set Licensed if available in the default set (derived from the Active Server/License)
                    FeatureDict[guid].Licensed = RenviLix.Server.LicenseManager.LicensedFeatureList[guid].Licensed;
                }
                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("FillFeatureList", "done");

                return Feedback;
            }
            catch(COMException e)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceWarning("FillFeatureList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("FillFeatureList", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }

        }

        /// <summary>
        /// Access follows the same rules as FillFeatureList, including the IpPbxUser-only case when
        /// no user id is known.
        /// </summary>
        public FeatureProfile GetFeatureProfile(int userId)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "GetFeatureProfile");

                if (userId == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId != 0)
                {
                    if (userId != CalleNex.GetCurrentIpPbxUserID())
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRolesServer);
                    }
                    else
                    {
                        CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                    }
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUser);
                }

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("GetFeatureProfile", "({0})", userId);

                // A new adapter is created on each call and never kept in a field.
                MobileClientDataAdapter clientDataAdapter = new MobileClientDataAdapter(); // Due to the webservices having problems caching - create each time
                return clientDataAdapter.GetFeatureProfile(userId);

            }
            catch (System.Exception exc)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("GetFeatureProfile", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }

        }
        #endregion

        #region UI
        public byte[] getUserProfileData(int UserID)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "getUserProfileData");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("getUserProfileData", "invoked");

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                // Unlike the journal methods, the role check comes before the zero test, so with
                // no signed-in user the zero id equals the current id and the FullUser check
                // decides first; USER_REQUIRED is thrown only if that check passes.
                if (UserID != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRolesServer);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                }

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("getUserProfileData", "({0})", UserID);


                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }


                System.Version clientVersion = SDiagnostics.ClientVersion();

                // Clients below major version 9 read the older per-user data blob from DMUser, not
                // the BlobManager blob; when the version is unknown (null) the newer blob is used.
                if ((clientVersion != null) && (clientVersion.Major < 9))
                {
                    byte[] tmpBlob = new DMUser().getUserData(UserID);
                    CPhoneClientFacadeImpl.ClassTrace.Trace("getUserProfileData", "Getting 'old' ({0}) blob by legacy client with length {1}", clientVersion, tmpBlob.Length);
                    return tmpBlob;
                }

                // The length is read without a null check, so a null blob ends in the catch and
                // reaches the client as a fault.
                byte[] userData = RenviLix.Server.BlobManager.GetBlob(UserID);
                CPhoneClientFacadeImpl.ClassTrace.TraceVerbose("getUserProfileData", "size: {0}", userData.Length);
                return userData;
            }
            catch(System.Exception e)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("getUserProfileData", "Failed with {0}", e.Message);
                CPhoneClientFacadeImpl.ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
    
        }

        public void setUserProfileData(int UserID, byte[] userData)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "setUserProfileData");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("setUserProfileData", "invoked");
                // The null and empty checks run before the user id is resolved and the role is
                // checked, so a bad payload faults even for a caller who would be refused.
                if (userData == null)
                {
                    throw new SArgumentException("ConfigData should not be null");
                }
                if (userData.Length == 0)
                {
                    throw new SArgumentException("ConfigData should not be empty");
                }

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                // Writing another user's profile also admits the Configuration role, which the
                // read path in getUserProfileData does not.
                if (UserID != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.writeAccessRolesServer);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                }

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("setUserProfileData", "({0}, size: {1})", UserID, userData.Length);

                // Checked after the role assertion, so a zero id only reaches this throw when the
                // FullUser check let it through.
                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }

                System.Version clientVersion = SDiagnostics.ClientVersion();

                // Writes from clients below major version 9 are dropped without an error, so a
                // legacy client sees success while nothing is stored.
                if ((clientVersion != null) && (clientVersion.Major < 9))
                {
                    CPhoneClientFacadeImpl.ClassTrace.Trace("setUserProfileData", "Setting 'old' ({0}) blob by legacy client not supported", clientVersion);
                    return;
                }

                RenviLix.Server.BlobManager.SetBlob(UserID, userData);
                CPhoneClientFacadeImpl.ClassTrace.TraceVerbose("setUserProfileData", "done", UserID, userData.Length);
            }
            catch (System.Exception e)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("setUserProfileData", "Failed with {0}", e.Message);
                CPhoneClientFacadeImpl.ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        public void setUserProfileDataWithElements(int UserID, byte[] userData, TUserProfileElement[] elements)
        {
            try
            {
                // track incomming call (auditing)
                SDiagnostics.OnCallReceived(CPhoneClientFacadeImpl.ClassTrace, "setUserProfileDataWithElements");

                CPhoneClientFacadeImpl.ClassTrace.TraceInfo("setUserProfileDataWithElements", "invoked");
                if (userData == null)
                {
                    throw new SArgumentException("ConfigData should not be null");
                }
                if (userData.Length == 0)
                {
                    throw new SArgumentException("ConfigData should not be empty");
                }

                if (UserID == 0)
                {
                    // when unauthenticated -> UserID will be 0
                    // in this case we want information of the signed in "User"
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }
                if (UserID != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.writeAccessRolesServer);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(CPhoneClientFacadeImpl.accessRoles);
                }
                // elements may be null; only the trace differs, and the null is handed on to
                // SetBlob as given.
                if (elements != null)
                {
                    CPhoneClientFacadeImpl.ClassTrace.TraceInfo("setUserProfileDataWithElements", "({0}, size: {1}, elements: {2})", UserID, userData.Length, elements.Length);
                }
                else
                {
                    CPhoneClientFacadeImpl.ClassTrace.TraceInfo("setUserProfileDataWithElements", "({0}, size: {1})", UserID, userData.Length);
                }

                // This variant has no client-version check, so legacy clients also write the blob
                // together with its elements.
                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.USER_REQUIRED, Array.Empty<object>());
                }

                RenviLix.Server.BlobManager.SetBlob(UserID, userData, elements);
                CPhoneClientFacadeImpl.ClassTrace.TraceVerbose("setUserProfileDataWithElements", "done", UserID, userData.Length);
            }
            catch (System.Exception e)
            {
                CPhoneClientFacadeImpl.ClassTrace.TraceError("setUserProfileDataWithElements", "Failed with {0}", e.Message);
                CPhoneClientFacadeImpl.ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }

        }

        #endregion
    }
}
