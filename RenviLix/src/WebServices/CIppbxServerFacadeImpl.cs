/*
 * Exposes the PBX server's data access as one WCF service object that every client request shares.
 * Almost every public method runs the same steps in order: it records the call with SDiagnostics
 * and traces it, asserts the caller's role through CalleNex, and then either runs a data-manager
 * or data-adapter query or queues an action with a manager such as CallEntryManager, SyncManager
 * or the presence manager. The query results are wrapped in transport enums or arrays. Writes are
 * bracketed by change detectors or change logs, so that other parts of the server hear about the
 * change. Any exception is traced and rethrown as a FaultException<TException> built by
 * SSoapException.CreateTException, so clients always receive the same fault contract. A static,
 * count-limited test hook can be injected and runs inside a few read methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Threading;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.DCF.Provisioning.Model.DataAnnotations;
using IpPbx.Web.Controller;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Model;
using IpPbxSrvRCW;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using LanvaNex.File;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Helpers;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Async;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Detection.Partials;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server;
using RenviLix.Server.Messages;
using RenviLix.Server.SyncManager;
using RenviLix.Server.SystemPhones;
using RenviLix.Transport;
using RenviLix.Transport.IppbxServer;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using RenviLix.Security;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using Feature = SWConfigDataSharedLib.Config.Feature;
using LoadSettingsSync = RenviLix.Server.LoadSettingsSync;
using LoginDeviceType = LanvaNex.Datamanager.LoginDeviceType;
using MacAddress = IpPbx.Configuration.Controller.Model.MacAddress;
using TSignalRelation = RenviLix.Transport.TSignalRelation;

namespace RenviLix.WebServices
{
    /// <summary>
    /// A single service instance handles every request, and ConcurrencyMode.Multiple lets requests
    /// run on it at the same time. All static fields below, such as the test hook and ClassTrace,
    /// are therefore shared by concurrent calls. IncludeExceptionDetailInFaults passes exception
    /// detail on to clients, in addition to the TException payload that every catch block builds.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode=InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue)]
    public class CIppbxServerFacadeImpl : IIppbxServerFacade
    {
        #region TestAction

        /// <summary>
        /// The hook that InvokeTestAction runs. It is null when no hook is armed, and
        /// InvokeTestAction also resets it to null once its count is used up.
        /// </summary>
        private static Action TestAction { get; set; } = null;  // implementation of action

        /// <summary>
        /// The number of runs left for TestAction. Null means disarmed. InvokeTestAction counts it
        /// down and clears both fields when it reaches zero or below.
        /// </summary>
        private static int? TestActionCount = null; // counter how often this action must be executed

        // external test class action and exeuction time, null stops execution
        internal static void SetTestAction(Action action, int times)
        {
            // The count is stored before the action. Passing times <= 0 arms nothing useful: the
            // first InvokeTestAction call skips the run and clears both fields.
            TestActionCount = times;
            TestAction = action;
        }

        /// <summary>
        /// Runs the armed test action at most once per call. For example, with times = 2 the first
        /// call drops the count to 1 and runs the action, and the second drops it to 0, runs it,
        /// and then clears both fields.
        /// </summary>
        private static void InvokeTestAction()
        {
            // Returns at once unless both the count and the action are set, so production calls
            // pay only this null check.
            if (TestActionCount == null || TestAction == null) return;
            // The count is decremented before the action runs, so a throwing action still uses up
            // one of its runs. The exception then propagates into the caller's catch block and
            // becomes a fault.
            if (TestActionCount > 0)
            {
                TestActionCount -= 1;
                TestAction();
            }
            // Clearing both fields when the count reaches zero makes later calls fall out at the
            // null check.
            if (TestActionCount <= 0)
            {
                TestActionCount = null;
                TestAction = null;
            }
        }

        #endregion TestAction
        
        
        /// <summary>
        /// One trace object is shared by every method. Several methods assign its Function property
        /// before tracing, and that property is shared across concurrent requests too.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.IpPbxDataModule, typeof(CIppbxServerFacadeImpl));
        /// <summary>
        /// Seeded with the hash of the UTC tick count taken when the type is initialized.
        /// </summary>
        private static System.Random m_Random = new System.Random(System.DateTime.UtcNow.Ticks.GetHashCode());

        /// <summary>
        /// The role set that most read and write operations check: UPnP admin or guest with
        /// password. It is passed to AssertCallingPrincipalRole as an array.
        /// </summary>
        private static BuildInRoles[] accessRoles = { BuildInRoles.UpnpAdmin, BuildInRoles.GuestWithPassword };
        /// <summary>
        /// A narrower role set that only includes GuestWithPassword. It guards the bulk ID
        /// listings, the forwarding setters and similar administrative writes.
        /// </summary>
        private static BuildInRoles[] adminRoles = { BuildInRoles.GuestWithPassword };
        
        
        /// <summary>
        /// Does no work and has no role check. A successful return only proves the channel and the
        /// service instance are reachable.
        /// </summary>
        public void Ping()
        {}


        public string[] GetSupportedClientVersions()
        {
            // Recorded before the try block, so the diagnostics entry exists even if the lookup
            // below fails.
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");

            try
            {
                // Returns the version strings that WSConfig lists for the server-client type.
                // CheckVersion validates the caller against the same source.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.ServerClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        
        /// <summary>
        /// Returns current User ID.
        /// </summary>
        /// <returns>Current Users ID</returns>
        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");

            try
            {
                // Only the PhoneClient role may ask for its own ID. Without it, the assertion
                // throws, and the catch block traces the stack and returns a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneClient);
                // The ID is taken from the calling principal's context, not from any parameter, so
                // it always describes the caller.
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (System.Exception ex) { ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message); ClassTrace.TraceException(ex, true); throw new FaultException<TException>(SSoapException.CreateTException(ex)); }
        }

        /// <summary>
        /// Returns current User ID and the UserName
        /// </summary>
        /// <param name="UserName">User Name</param>
        /// <returns>Current Users ID</returns>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");

            try
            {
                // Uses the same PhoneClient gate as GetCurrentUserID. The out parameter is
                // assigned only on success, and a fault is thrown otherwise.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneClient);
                // The ID and the name are read in two separate CalleNex calls against the same
                // caller context.
                int iResult = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return iResult;
            }
            catch (System.Exception ex) { ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message); ClassTrace.TraceException(ex, true); throw new FaultException<TException>(SSoapException.CreateTException(ex)); }
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");

            try
            {
                // The client version comes from the current server call context, not from a
                // parameter.
                var serverContext = SServerContext.Current;
                string clientVersion = serverContext.ClientVersion;
                // The version must appear as an exact key in the supported-versions dictionary.
                // Any other string, including an empty one, is rejected.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.ServerClient).ContainsKey(clientVersion))
                {
                    // The fault message carries both the supported versions and the client's
                    // version, so the client can report the mismatch. The method returns nothing
                    // on success.
                    throw new SConfigDataException(SMessageResources.SMax20Adm0211ClientVersionMismatch, new object[] { WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.ServerClient), clientVersion });
                }

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        /// Check if the current user has a specific role.
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public bool HasRole(BuildInRoles role)
        {
            // Role check used as a query. The calling principal is asserted against the single
            // role that was passed in.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole");
                // Reaching the next line means the assertion did not throw, which HasRole reports
                // as true.
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                // Only SSecurityAccessException counts as "role missing". Any other exception from
                // the assertion is still turned into a fault below.
                return false;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        /// the the possible ip-pbx user names of the current user
        /// </summary>
        /// <returns></returns>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");
                // Runs without a role assertion. The names come straight from the caller's context
                // in CalleNex.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// the the channel request time out
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");
                // Delegates to SCommon and passes the shared trace so that any diagnostics from
                // the lookup land in this class's trace.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetCurrentThreadOwner()
        {
            ClassTrace.Function = "GetCurrentThreadOwner";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentThreadOwner");
                // Reads the identity name of the principal bound to the current thread. No role is
                // asserted, so any caller can learn under which identity its request runs.
                string result = Thread.CurrentPrincipal.Identity.Name;

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentThreadOwner", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TValueList[] getValueLists(uint ValueLists)
        {
            ClassTrace.Function = "getValueLists";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists");
                // Value lists are restricted to the shared access roles.
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMIppbxServer iDM = new DMIppbxServer();
                // The caller's uint is cast straight to the DMIppbxServer.ValueLists enum with no
                // range check. Whatever the data manager returns for that value is converted with
                // TValueList.GetTransport.
                return TValueList.GetTransport(iDM.getValueLists((DMIppbxServer.ValueLists)ValueLists));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TMatchingRoutedNumberEnum GetMatchingRoutedNumberEntries(
            string number,
            string numberServerRepresentation,
            int callingPartyID,
            int callingPartyType,
            string callingPartyNumber,
            DateTime dateTime,
            bool ReturnAllPossible,
            out int PossibleMatchingEntries,
            out int PossibleMatchingPrefixes,
            out string resultingNumber)
        {
            ClassTrace.Function = "GetMatchingRoutedNumberEntries";
            ClassTrace.TraceVerbose("Invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetMatchingRoutedNumberEntries");

                DataSetIppbxServer ds = new DataSetIppbxServer();
                DMIppbxServer iDM = new DMIppbxServer();
                // The start time is always taken, but the duration is only computed and logged
                // when info tracing is on, so the timing costs nothing otherwise.
                DateTime start = DateTime.Now;
                // A single data-manager call fills the dataset and all three out parameters.
                // callingPartyType arrives as an int and is cast to CallingPartyType unchecked.
                iDM.fillDataSetWithMatchingRoutedNumbers(ref ds, callingPartyID, (CallingPartyType)callingPartyType, number, numberServerRepresentation, callingPartyNumber, dateTime, ReturnAllPossible, out PossibleMatchingEntries, out PossibleMatchingPrefixes, out resultingNumber);
                if (ClassTrace.TraceSwitch.TraceInfo)
                {
                    TimeSpan duration = DateTime.Now - start;
                    ClassTrace.TraceInfo("GetMatchingRoutedNumberEntries", "Database query finsihed cost: {0} ms", duration.TotalMilliseconds);
                }

                // The transport enum is built from the filled dataset, which carries the matching
                // routed number rows.
                TMatchingRoutedNumberEnum result = new TMatchingRoutedNumberEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMatchingRoutedNumberEntries", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TNumberOwnerListEnum GetMatchingNumberOwners(
            int callingPartyID,
            int callingPartyType,
            string number,
            bool includePublicNumbers,
            bool includeInternalNumbers,
            out int PossibleHits,
            out bool IsNumberConfiguredOnTrunk)
        {
            // The legacy overload forwards with mobile and external number searches switched off.
            // It returns whatever the extended variant returns, including its out values.
            return GetMatchingNumberOwnersEx(callingPartyID, callingPartyType, number, includePublicNumbers, includeInternalNumbers, false, false, out PossibleHits, out IsNumberConfiguredOnTrunk);
        }

        public TNumberOwnerListEnum GetMatchingNumberOwnersEx(
            int callingPartyID,
            int callingPartyType,
            string number,
            bool includePublicNumbers,
            bool includeInternalNumbers,
            bool includeMobilePhoneNumbers,
            bool includeExternalNumbers,
            out int PossibleHits,
            out bool IsNumberConfiguredOnTrunk)
        {
            ClassTrace.Function = "GetMatchingNumberOwners";
            ClassTrace.TraceVerbose("Invoked");

            try
            {

                SDiagnostics.OnCallReceived(ClassTrace, "GetMatchingNumberOwnersEx");

                DataSetIppbxServer ds = new DataSetIppbxServer();
                DMIppbxServer iDM = new DMIppbxServer();
                DateTime start = DateTime.Now;
                // The four include flags select which number categories the data manager searches.
                // PossibleHits and IsNumberConfiguredOnTrunk come back through the same call.
                iDM.fillDataSetWithNumberOwnerList(ref ds, callingPartyID, (CallingPartyType)callingPartyType, number, includePublicNumbers, includeInternalNumbers, includeMobilePhoneNumbers, includeExternalNumbers, out PossibleHits, out IsNumberConfiguredOnTrunk);
                if (ClassTrace.TraceSwitch.TraceInfo)
                {
                    TimeSpan duration = DateTime.Now - start;
                    ClassTrace.TraceInfo("GetMatchingNumberOwnersEx", "Database query finsihed cost: {0} ms", duration.TotalMilliseconds);
                }

                TNumberOwnerListEnum result = new TNumberOwnerListEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMatchingNumberOwnersEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int[] GetSimpleNumberOwnerList(
            string number,
            bool includePublicNumbers,
            bool includeInternalNumbers,
            bool includeMobilePhoneNumbers)
        {
            ClassTrace.Function = "GetSimpleNumberOwnersList";
            ClassTrace.TraceVerbose("Invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSimpleNumberOwnersList");

                DMIppbxServer iDM = new DMIppbxServer();

                // The data manager yields the owner IDs, which are copied into an array for the
                // wire. This endpoint asserts no role.
                var result = iDM.GetSimpleNumberOwnerList(number, includePublicNumbers, includeInternalNumbers, includeMobilePhoneNumbers).ToArray();

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSimpleNumberOwnersList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public void GetMultipleMatchingNumberOwners(ref TMatchingNumberOwnerRequest[] requests)
        {
            ClassTrace.Function = "GetMultipleMatchingNumberOwners";
            ClassTrace.TraceVerbose("Invoked");

            try
            {

                SDiagnostics.OnCallReceived(ClassTrace, "GetMultipleMatchingNumberOwners");

                DMIppbxServer iDM = new DMIppbxServer();
                // Each request is filled in place. TMatchingNumberOwnerRequest is a class (its
                // fields can be passed as out through the foreach variable), so the changes land
                // in the caller's ref array that WCF sends back.
                foreach (TMatchingNumberOwnerRequest req in requests)
                {
                    // Each request gets a fresh dataset, so results never mix between requests.
                    DataSetIppbxServer ds = new DataSetIppbxServer();
                    // Mobile and external numbers are always excluded here, as in
                    // GetMatchingNumberOwners. If one request throws, the loop stops, earlier
                    // requests stay filled, and the caller receives a fault instead of the array.
                    iDM.fillDataSetWithNumberOwnerList(ref ds, req.callingPartyID, (CallingPartyType)req.callingPartyType, req.number, req.includePublicNumbers, req.includeInternalNumbers, false, false, out req.PossibleHits, out req.IsNumberConfiguredOnTrunk);
                    req.NumberOwnerList = new TNumberOwnerListEnum(ds);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMultipleMatchingNumberOwners", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TSignalRelationForUser GetSignalRelations(int iUserID, bool bOnlyLocal, out int iLocalSiteID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSignalRelations");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                var listSR = new List<TSignalRelation>();
                var listSendersSR = new List<TSignalRelation>();
                // listSR is filled from GetUsersSignalRelationSenders and listSendersSR from
                // GetUsersSignalRelationDestinations. The TSignalRelationForUser constructor below
                // receives listSendersSR first, so the argument order decides how the two sides
                // arrive at the client.
                listSR.Add(new TSignalRelation(SignalType.Signal, iDM.GetUsersSignalRelationSenders(iUserID, SignalType.Signal, bOnlyLocal)));
                listSendersSR.Add(new TSignalRelation(SignalType.Signal, iDM.GetUsersSignalRelationDestinations(iUserID, SignalType.Signal, bOnlyLocal)));
                // The local site ID is taken from SyncManager's static field rather than from the
                // database, so it reflects what SyncManager currently holds.
                iLocalSiteID = SyncManager.iSideID;
                return new TSignalRelationForUser(listSendersSR, listSR);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSignalRelations", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TSignalRelationForUser[] GetMultipleSignalRelations(int[] UserIDs, bool bOnlyLocal, out int iLocalSiteID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetMultipleSignalRelations");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                var results = new List<TSignalRelationForUser>();

                // Each user ID is processed as in GetSignalRelations, and results keep the order
                // of UserIDs. A null UserIDs array throws and ends in a fault.
                foreach (int iUserID in UserIDs)
                {
                    var listSR = new List<TSignalRelation>();
                    var listSendersSR = new List<TSignalRelation>();
                    listSR.Add(new TSignalRelation(SignalType.Signal, iDM.GetUsersSignalRelationSenders(iUserID, SignalType.Signal, bOnlyLocal)));
                    listSendersSR.Add(new TSignalRelation(SignalType.Signal, iDM.GetUsersSignalRelationDestinations(iUserID, SignalType.Signal, bOnlyLocal)));

                    results.Add(new TSignalRelationForUser(listSendersSR, listSR));
                }

                // iLocalSiteID is set once after the loop. An empty UserIDs array still returns
                // the site ID with an empty result.
                iLocalSiteID = SyncManager.iSideID;

                return results.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMultipleSignalRelations", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public void GetAllSignallingData(out LanvaNex.Datamanager.IpPbxServer.Membership[] memberships, out LanvaNex.Datamanager.IpPbxServer.SignalRelation[] relations)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllSignallingData");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // Memberships and relations are fetched in two separate queries, so changes
                // between them can show up in only one of the two arrays.
                var retMemberships = iDM.GetAllGroupMemberships();
                memberships = retMemberships.ToArray();

                var retRelations = iDM.GetAllSignalRelations();
                relations = retRelations.ToArray();

                // The counts are traced from the source lists, which hold the same number of items
                // as the returned arrays.
                ClassTrace.TraceInfo("GetAllSignallingData", "Returning {0} memberships and {1} relations", retMemberships.Count, retRelations.Count);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllAllowedInternalNumbers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TPBXPhonebookEnum GetPBXPhonebook(string nameFilter, bool showHidden)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPBXPhonebook");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // nameFilter and showHidden go unchanged to the data manager, which decides how
                // filtering and hidden entries are handled.
                iDM.fillDataSetWithPBXPhonebook(ref ds, nameFilter, showHidden);

                TPBXPhonebookEnum result = new TPBXPhonebookEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPBXPhonebook", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TNamesByNumberEnum GetNamesByNumber(string numberFilter, bool showHidden, int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNamesByNumber");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // UserID is passed on to the data manager together with the filter. It is not
                // checked against the calling principal here.
                iDM.fillDataSetWithNamesFromNumber(ref ds, numberFilter, showHidden, UserID);

                TNamesByNumberEnum result = new TNamesByNumberEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNamesByNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void InitDatabase()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "InitDatabase");

                DMIppbxServer iDM = new DMIppbxServer();
                // The database's current UTC time is compared with this server's UTC clock before
                // anything is initialized.
                var sqlTimeUtc = iDM.GetNowUTC();
                var serTimeUtc = DateTime.UtcNow;

                // The difference is made absolute, so either clock running ahead counts. For
                // example, a database clock 3 minutes behind gives a delta of 3 minutes.
                var timeDelta = sqlTimeUtc.Subtract(serTimeUtc);
                timeDelta = TimeSpan.FromMilliseconds(Math.Abs(timeDelta.TotalMilliseconds));

                ClassTrace.TraceInfo("Systemtime delta: SQLServer, IppPbxServer: " + timeDelta.ToString());

                // Above 5 minutes the error is written to the event log and initialization is
                // refused by the throw, so initDatabase never runs. Between 60 seconds and 5
                // minutes only a warning is logged. For example, a delta of 3 minutes logs a
                // warning and continues.
                if (timeDelta > TimeSpan.FromMinutes(5))
                {
                    // time delta is far to big, set product in an invalid state
                    SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.W3_I_E002_CWM_TimeDiffentBetweenPBXAndDB, timeDelta.ToString());
                    throw new SSystemException("Systemtime not synchron between VelvodexServer and SQLServer");
                }
                else if (timeDelta > TimeSpan.FromSeconds(60))
                {
                    // time delta is to big, inform administrator
                    SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.W3_I_E002_CWM_TimeDiffentBetweenPBXAndDB, timeDelta.ToString());
                }

                // Reached only when the delta is 5 minutes or less.
                iDM.initDatabase();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("InitDatabase", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void InitLicensing()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "InitLicensing");
                // Licensing setup is fully delegated. No role is asserted for this call.
                LicenseManager.Initialize();
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM failures from the licensing layer are traced at warning level, while any
                // other exception is traced as an error. Both become the same fault for the
                // caller.
                ClassTrace.TraceWarning("InitLicensing", "{0}: {1}", ex.GetType().Name, ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (System.Exception ex) { ClassTrace.TraceError("InitLicensing", "Failed with {0}", ex.Message); throw new FaultException<TException>(SSoapException.CreateTException(ex)); }
        }


        public void SetConfigurationLoadConfirmation(string service, bool withoutErrors)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetConfigConfirm");

                // The confirmation is stamped with local server time in the round-trip "o" format
                // and passed to SystemHealth together with the reporting service name and its
                // error flag.
                RenviLix.Server.Monitoring.SystemHealth.OnServerConfirmation(new ServiceConfigurationLoadedConfirmation
                {
                    DateTime = DateTime.Now.ToString("o"),
                    ServiceName = service,
                    WithoutErrors = withoutErrors
                });
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                ClassTrace.TraceWarning("InitLicensing", "{0}: {1}", ex.GetType().Name, ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("InitLicensing", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TProviderProfileEnum GetAllProviderProfiles()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllProviderProfiles");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // All provider profiles are loaded into the dataset, then wrapped for transport.
                iDM.fillDataSetAllProviderProfiles(ref ds);

                TProviderProfileEnum result = new TProviderProfileEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllProviderProfiles", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TProviderProfileEnum GetProviderProfileByID(string providerID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetProviderProfileByID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // The provider ID is a string key, and the dataset is filled only with profiles
                // that match it.
                iDM.fillDataSetProviderProfilesById(ref ds, providerID);

                TProviderProfileEnum result = new TProviderProfileEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetProviderProfileByID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TProviderProfileEnum GetProviderProfileByPortBundleType(int Type)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetProviderProfileByPortBundleType");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // The int from the wire is cast to PortBundleType unchecked, so an unknown value
                // reaches the data manager as-is.
                iDM.fillDataSetProviderProfilesByPortBundleType(ref ds, (PortBundleType)Type);

                TProviderProfileEnum result = new TProviderProfileEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetProviderProfileByPortBundleType", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TNumberProfileEnum GetAllNumberFormatProfiles()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllNumberFormatProfiles");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                iDM.fillDataSetAllNumberFormatProfiles(ref ds);

                TNumberProfileEnum result = new TNumberProfileEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllNumberFormatProfiles", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TNumberProfileEnum GetNumberFormatProfileByID(string providerID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNumberFormatProfileByID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                iDM.fillDataSetNumberFormatProfilesByProfileID(ref ds, providerID);

                TNumberProfileEnum result = new TNumberProfileEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumberFormatProfileByID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public DateTime GetNextRoutingChangeTime()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNextRoutingChangeTime");
                DMIppbxServer iDM = new DMIppbxServer();
                // The next change time is computed from local DateTime.Now, not UTC, so the
                // returned value is on the server's local clock basis.
                return iDM.GetNextRoutingChangeTime(DateTime.Now);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNextRoutingChangeTime", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public DateTime GetNextRoutingChangeTimeForPort(int PortID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNextRoutingChangeTimeForPort");
                DMIppbxServer iDM = new DMIppbxServer();
                // Same as GetNextRoutingChangeTime, but restricted to routing entries for the
                // given port.
                return iDM.GetNextRoutingChangeTime(DateTime.Now, PortID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNextRoutingChangeTimeForPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public ICollection<int> GetAllPortIds()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetAllPortIds");
            ClassTrace.TraceInfo("GetAllPortIds", "()");

            try
            {
                // Listing all port IDs requires the narrower admin role set, unlike the port
                // detail queries, which use accessRoles.
                CalleNex.AssertCallingPrincipalRole(adminRoles);

                // The test hook runs after the role check and before the query, so an armed action
                // can interpose at this point.
                InvokeTestAction();
                return new PortDataAdapter().GetAllPortIds();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPortIds", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        
        public TPortEnum GetAllPorts()
        {
            // This and the six overloads below all funnel into GetPorts. Each one picks the
            // request type and boxes its single argument into data.
            return GetPorts(PortRequestType.All);
        }

        public TPortEnum GetPortsByName(string Name)
        {
            return GetPorts(PortRequestType.Name, Name);
        }

        public TPortEnum GetPortsBySIPUserID(string SIPUserID)
        {
            return GetPorts(PortRequestType.SIPUserID, SIPUserID);
        }

        public TPortEnum GetPortsBySIPUserName(string SIPUserName)
        {
            return GetPorts(PortRequestType.SIPUsername, SIPUserName);
        }

        public TPortEnum GetPortsByPortID(int PortID)
        {
            return GetPorts(PortRequestType.PortId, PortID);
        }

        public TPortEnum GetPortsByMatchingPublicNumber(string PublicNumber)
        {
            return GetPorts(PortRequestType.PublicNumber, PublicNumber);
        }

        public TPortEnum GetPortsByLoginID(Guid gLoginID)
        {
            return GetPorts(PortRequestType.LoginId, gLoginID);
        }

        /// <summary>
        /// Selects which filter GetPorts applies. Each value matches one public GetPortsBy* entry
        /// point, and the type of the data argument has to match that value.
        /// </summary>
        private enum PortRequestType
        {
            All,
            Name,
            SIPUserID,
            SIPUsername,
            PublicNumber,
            PortId,
            LoginId
        }

        /// <summary>
        /// Shared implementation for all port queries. It checks the role, fills the dataset for
        /// the chosen filter, adds dynamic login values, converts the rows to TPortEnum and masks
        /// secret values. The data argument is unboxed according to requestType, so a mismatched
        /// type throws InvalidCastException and ends in a fault.
        /// </summary>
        private TPortEnum GetPorts(PortRequestType requestType, object data=null)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetPorts");
            ClassTrace.TraceInfo("GetPorts", "Type: {0}", requestType.ToString());

            try
            {
                // Every port query uses the broad accessRoles set, unlike GetAllPortIds, which
                // uses adminRoles.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The test hook fires here for every port query, once per call.
                InvokeTestAction();

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                switch (requestType)
                {
                    case PortRequestType.All:
                        iDM.fillDataSetWithPorts(ref ds);
                        break;

                    case PortRequestType.LoginId:
                        // The login GUID is resolved to a port through LoginIDManager. A result of
                        // 0 means no port owns that login ID.
                        int portId = LoginIDManager.GetPortID((Guid)data);
                        // An unknown login ID becomes an SArgumentException, which the first catch
                        // block traces only as a warning.
                        if (portId == 0) throw new SArgumentException(string.Format("Invalid Port LoginID: {0}", (Guid)data));
                        // A resolved login ID is then queried exactly like a direct port-ID
                        // request.
                        iDM.fillDataSetWithPortsByPortID(ref ds, portId);
                        break;
                    case PortRequestType.Name:
                        iDM.fillDataSetWithPortsByName(ref ds, (string)data);
                        break;

                    case PortRequestType.PortId:
                        iDM.fillDataSetWithPortsByPortID(ref ds, (int)data);
                        break;

                    case PortRequestType.PublicNumber:
                        iDM.fillDataSetWithPortsByMatchingPublicNumber(ref ds, (string)data);
                        break;

                    case PortRequestType.SIPUserID:
                        iDM.fillDataSetWithPortsBySIPUserID(ref ds, (string)data);
                        break;

                    case PortRequestType.SIPUsername:
                        iDM.fillDataSetWithPortsBySIPUserName(ref ds, (string)data);
                        break;

                    // Unreachable with the enum values defined above, but any future value added
                    // without a case here is rejected.
                    default:
                        throw new SArgumentException("Invalid PortRequestType");

                }

                // Dynamic login values are merged into the rows before conversion, so TPortEnum
                // picks them up.
                LoginIDManager.SetDynamicValuesToDataSet(ds);
                TPortEnum result = new TPortEnum(ds);

                // The dataset is cleared and disposed before masking and returning, so everything
                // the caller receives must already have been copied into result.
                ds.Clear();
                ds.Dispose();
                
                // Secure-relevant values in the transport object are masked in place before it
                // leaves the service.
                StringHide.HideSecureRelevantValues(result);
                return result;
            }
            catch(SArgumentException ex)
            {
                // Argument errors, such as an unknown login ID, are expected client mistakes and
                // are traced at warning level rather than as errors.
                ClassTrace.TraceWarning("GetPorts", "{0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPorts", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TPortSelectionEnum GetPortSelection(int PortBundleID, int CallingPartyID, int callingPartyType, string CallingNumber, string CalledParty)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPortSelection");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // The calling party type is cast from the wire int unchecked. All five arguments
                // together drive which ports the data manager selects for the bundle.
                iDM.fillDataSetWithPortSelection(ref ds, PortBundleID, CallingPartyID, (CallingPartyType)callingPartyType, CallingNumber, CalledParty);
                TPortSelectionEnum result = new TPortSelectionEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPortSelection", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TPortSelectionEnum GetPortSelectionEx(int PortBundleID, int OriginatingPartyID, int OriginatingPartyType, string OriginatingNumber, int RedirectingPartyID, string RedirectingNumber, string CalledParty, string NetworkSrcNumber)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPortSelectionEx");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();
                // The extended variant separates the originating party from the redirecting party
                // and passes the network source number, so port selection can account for
                // forwarded calls.
                iDM.fillDataSetWithPortSelectionEx(ref ds,
                    PortBundleID,
                    OriginatingPartyID, (CallingPartyType) OriginatingPartyType, OriginatingNumber,
                    RedirectingPartyID, RedirectingNumber,
                    CalledParty,
                    NetworkSrcNumber);

                TPortSelectionEnum result = new TPortSelectionEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPortSelectionEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool IsPublicNumberConfiguredOnTrunk(string PublicNumber, out bool Ambiguous)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IsPublicNumberConfiguredOnTrunk");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers iDM = new DMPublicNumbers();

                // CheckNewPublicNumber returns whether the number is configured on a trunk and
                // sets Ambiguous through its out parameter. Both are passed through unchanged.
                return iDM.CheckNewPublicNumber(PublicNumber, out Ambiguous);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IsPublicNumberConfiguredOnTrunk", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool SetUserLoginTimeUTC(int UserID, DateTime LoginTimeUTC)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserLoginTimeUTC");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // The success flag from the data manager is returned as-is. No change notification
                // is sent for login times.
                return iDM.setLoginTime(UserID, LoginTimeUTC);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetUserLoginTimeUTC", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public DateTime GetUserLoginTimeUTC(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserLoginTimeUTC");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // The stored value may come back without a UTC kind.
                DateTime timestamp = iDM.getLoginTime(UserID);
                // Only the Kind flag is changed; the ticks stay the same. A stored 09:00 with Kind
                // Unspecified is returned as 09:00 UTC, not converted, which assumes the column
                // already holds UTC.
                if (timestamp.Kind != DateTimeKind.Utc)
                {
                    timestamp = new DateTime(timestamp.Ticks, DateTimeKind.Utc);
                }
                return timestamp;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserLoginTimeUTC", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TUserNTAccountEnum getAllUserNTAccounts()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getAllUserNTAccounts");
                DMIppbxServer iDM = new DMIppbxServer();
                // The data manager is created before the role check, but no query runs until the
                // assertion has passed.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetIppbxServer ds = new DataSetIppbxServer();
                iDM.fillDataSetWithAlluserNTAccounts(ref ds);

                TUserNTAccountEnum result = new TUserNTAccountEnum(ds);

                // Dataset rows are released only after TUserNTAccountEnum has been built from
                // them.
                ds.Clear();
                ds.Dispose();

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getAllUserNTAccounts", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool SetUserAutoLoginPhone(int UserID, string AutoLoginPhone)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserAutoLoginPhone");
                // The change logger is created up front but written only when the update succeeds.
                UserChangeLog logger = new UserChangeLog();
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMIppbxServer iDM = new DMIppbxServer();

                bool result = iDM.setAutoLoginPhone(UserID, AutoLoginPhone);
                // A false result from setAutoLoginPhone means nothing was written, so no
                // change-log entry is produced.
                if (result)
                {
                    // The user's display name is resolved through ObjectNames so that the log
                    // entry names the user, not just the ID.
                    logger.CurrentName = ObjectNames.GetUserName(UserID);

                    // Records the new auto-login phone value under its change kind. WriteChangeLog
                    // then persists the entry.
                    logger.Add(KindOfChange.AutoLoginPhone, AutoLoginPhone, "AutoLoginPhone");
                    logger.WriteChangeLog();

                }

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetUserAutoLoginPhone", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void GetSchemaVersion(out string SchemaVer, out string SchemaDate, out int OldVersions)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSchemaVersion");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // All three out values come from one data-manager call. The fault path leaves them
                // unassigned for the client, which only receives the fault.
                iDM.GetSchemaVersion(out SchemaVer, out SchemaDate, out OldVersions);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSchemaVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        public int GetCurrentDBSchema()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentDBSchema");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMGlobalConfig iDM = new DMGlobalConfig();

                // Returns the numeric schema value read by DMGlobalConfig.
                return iDM.GetDBSchema();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentDBSchema", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        public DateTime GetCurrentDBSchemaDate()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentDBSchemaDate");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMGlobalConfig iDM = new DMGlobalConfig();

                // Returns the date that DMGlobalConfig reads for the current schema, unchanged.
                return iDM.GetDateOfCurrentDBScheme();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentDBSchemaDate", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetDatabaseEngine()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetDatabaseEngine");
                ClassTrace.TraceInfo("GetDatabaseEngine", "");

                CalleNex.AssertCallingPrincipalRole(accessRoles);
                var iDM = new DMGlobalConfig();

                // The engine edition comes back as an int, and its meaning is defined by
                // DMGlobalConfig. It is traced before returning.
                var result = iDM.GetDatabaseEngineEdition();
                ClassTrace.TraceInfo("GetDatabaseEngine", "Returns {0}", result);
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDatabaseEngine", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TNumberMappingEnum getNumberMappings(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getNumberMappings");
                DMIppbxServer iDM = new DMIppbxServer();
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetIppbxServer ds = new DataSetIppbxServer();
                // Number mappings are loaded for the given user ID only.
                iDM.fillDataSetWithNumberMappingByUserID(ref ds, UserID);

                TNumberMappingEnum result = new TNumberMappingEnum(ds);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getNumberMappings", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void GetPublicNumberOwner(string PublicNumber, out bool userFound, out bool groupFound, out int FoundEntryID, out string FoundName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPublicNumberOwner");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var dmPublicNumber = new DMPublicNumbers();
                var dsPublicNumber = new DataSetPublicNumbers();
                // The public number is looked up without any subtables. An empty OrderBy array
                // leaves the ordering to the data manager.
                dmPublicNumber.fillDataSetByNumber(ref dsPublicNumber, new OrderBy[] { }, PublicNumber,
                                        DMPublicNumbers.SubtableNames.NoSubtables);
                // An unknown public number is a normal outcome: all four outputs are reset to "not
                // found" and no fault is raised.
                if (dsPublicNumber.PublicNumbers.Rows.Count == 0)
                {
                    userFound = false; groupFound = false; FoundEntryID = 0; FoundName = "";
                    return;
                }
                // If several rows match, only the first one is used.
                var drPublicNumber = (DataSetPublicNumbers.PublicNumbersRow)dsPublicNumber.PublicNumbers.Rows[0];

                // A public number without a linked internal number has no owner, so it is reported
                // as not found.
                if (drPublicNumber.IsInternalNumberIDNull())
                {
                    userFound = false; groupFound = false; FoundEntryID = 0; FoundName = "";
                    return;
                }
                var dmInternalNumber = new DMInternalNumbers();
                var dsInternalNumber = new DataSetInternalNumbers();
                // The linked internal number is loaded with its users subtable. The first row is
                // read directly, so a dangling InternalNumberID throws and the caller gets a
                // fault.
                dmInternalNumber.fillDataSetByID(ref dsInternalNumber, drPublicNumber.InternalNumberID, DMInternalNumbers.SubtableNames.Users);
                var drInternalNumber = (DataSetInternalNumbers.InternalNumbersRow)dsInternalNumber.InternalNumbers.Rows[0];

                // The user link is checked first, so an internal number that carries both a user
                // and a group is reported as owned by the user.
                if (!drInternalNumber.IsUserIDNull())
                {
                    userFound = true; groupFound = false;

                    var dmUser = new DMUser();
                    var dsUser = new DataSetUser();
                    // The user is fetched by ID with empty name filters and null boolean filters,
                    // so only the ID restricts the query. The first row supplies the ID and the
                    // name.
                    dmUser.fillDataSet(ref dsUser, new OrderBy[] { }, true, false, DMUser.SubtableNames.NoSubtables,
                                       drInternalNumber.UserID, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean,
                                       "", "");
                    var drUser = (DataSetUser.UsersRow)dsUser.Users.Rows[0];

                    FoundEntryID = drUser.UserID;
                    FoundName = drUser.Name;
                }
                else if (!drInternalNumber.IsGroupIDNull())
                {
                    userFound = false; groupFound = true;

                    var dmGroup = new DMGroup();
                    var dsGroup = new DataSetGroups();
                    // The group is loaded by ID, including its members subtable, but only the
                    // group's ID and name are returned.
                    dmGroup.fillDataSetByID(ref dsGroup, new OrderBy[] { }, drInternalNumber.GroupID,
                                            DMGroup.SubtableNames.Members);
                    var drGroup = (DataSetGroups.GroupsRow)dsGroup.Groups.Rows[0];

                    FoundEntryID = drGroup.GroupID;
                    FoundName = drGroup.Name;
                }
                else
                {
                    // An internal number with neither a user nor a group yields the same outputs
                    // as "not found".
                    userFound = false; groupFound = false;
                    FoundEntryID = 0; FoundName = "";
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPublicNumberOwner", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public string GetMatchingPublicNumber(int UserID, int PortID, int PortBundleID, string InternalNumber)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetMatchingPublicNumber");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                // All four identifiers go to the data manager, which chooses the public number
                // that matches them. Its string is returned unchanged.
                string result = iDM.GetMatchingPublicNumber(UserID, PortID, PortBundleID, InternalNumber);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMatchingPublicNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string FillFeatureList(int UserID, ref TFeature[] Features)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "FillFeatureList");
                // Stays empty unless a non-zero UserID reaches LicenseManager.FillFeatureList.
                string emergencyNumberList = "";

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Every incoming feature starts disabled, so anything the license manager does not
                // enable comes back as Enabled = false.
                for (int i = 0; i < Features.Length; i++)
                {
                    Features[i].Enabled = false;
                }

                // Indexes the caller's features by GUID. A duplicate feature GUID makes Add throw,
                // which turns the whole call into a fault.
                Dictionary<Guid, TFeature> featuresToCheck =
                    new Dictionary<Guid, TFeature>();
                // The dictionary holds the array's own TFeature objects (a class, because its
                // members are assigned through the indexer). While it still holds them, changes
                // made through it show up in the ref array.
                foreach (var f in Features)
                {
                    featuresToCheck.Add(f.Feature, f);
                }

                // User 0 has no license context, so its features stay disabled and no emergency
                // numbers are returned.
                if (UserID != 0)
                {
                    LicenseManager.FillFeatureList(UserID, ref featuresToCheck, out emergencyNumberList);
                }
                else
                {
                    // disable all
                    foreach (var key in featuresToCheck.Keys)
                    {
                        // Setting a property on a dictionary value does not modify the dictionary,
                        // so doing it while enumerating Keys is allowed.
                        featuresToCheck[key].Enabled = false;
                    }
                }

                // Licensing is decided for every requested feature, whatever the UserID.
                foreach (var key in featuresToCheck.Keys)
                {
                    // A feature unknown to LicenseManager is reported as unlicensed and logged as
                    // an error. The call does not fail.
                    if (!LicenseManager.LicensedFeatureList.ContainsKey(key))
                    {
                        featuresToCheck[key].Licensed = false;
                        ClassTrace.TraceError("FillFeatureList", "The faeature {0} is not known in the LicenseManager", key);
                        continue;
                    }
                    // The licensed flag is copied from the global licensed-feature table,
                    // independent of the per-user Enabled result.
                    featuresToCheck[key].Licensed = LicenseManager.LicensedFeatureList[key].Licensed;
                }

                return emergencyNumberList;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("FillFeatureList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public List<UserAddOnFeature> GetUserAddOnFeatures(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserAddOnFeatures");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Add-on features come from AddOnFeatureDataAdapter, keyed by the given user ID.
                return new AddOnFeatureDataAdapter().GetUserAddOnFeatures(userId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserAddOnFeatures", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TFeatureProfile[] GetAllFeatureInfo()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllFeatureInfo");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The result always starts with a synthetic profile with ID 0, followed by one
                // entry per stored feature profile.
                List<TFeatureProfile> profiles = new List<TFeatureProfile>();

                // fill featureDefault
                {
                    TFeatureProfile profile = new TFeatureProfile();
                    profile.FeatureProfileID = 0;

                    // A SortedDictionary keeps profile 0's features ordered by GUID, so the client
                    // sees the same order on every call.
                    var defaultTFeatures = new SortedDictionary<Guid, TFeature>();

                    // Every known user feature is listed as disabled. Its licensed flag is true
                    // only when LicenseManager is initialized and reports the feature as licensed.
                    foreach (var gFeaterID in FeatureListBase.AllUserFeatureIDs)
                    {
                        TFeature f = new TFeature();
                        f.Feature = gFeaterID;
                        f.Enabled = false;
                        f.Licensed = false;
                        if (LicenseManager.Initialized && LicenseManager.LicensedFeatureList.ContainsKey(gFeaterID))
                        {
                            f.Licensed = LicenseManager.LicensedFeatureList[gFeaterID].Licensed;
                        }
                        ClassTrace.TraceInfo("GetAllFeatureInfo", "Feature: {0}", new Feature(f.Feature, f.Enabled, f.Licensed).ToString());
                        // A duplicate GUID in AllUserFeatureIDs would make Add throw and fail the
                        // call.
                        defaultTFeatures.Add(gFeaterID, f);
                    }

                    var additionalTFeatures = new List<TFeature>();

                    // Profile 0 also lists licensed features that are not in the user feature
                    // list, but only once LicenseManager is initialized.
                    if (LicenseManager.Initialized)
                    {
                        foreach (var gFeaterID in LicenseManager.LicensedFeatureList.Keys)
                        {
                            if (!defaultTFeatures.ContainsKey(gFeaterID))
                            {
                                TFeature f = new TFeature();
                                f.Feature = gFeaterID;
                                f.Enabled = false;
                                f.Licensed = LicenseManager.LicensedFeatureList[gFeaterID].Licensed;
                                additionalTFeatures.Add(f);
                                ClassTrace.TraceInfo("GetAllFeatureInfo", "Feature: {0}", new Feature(f.Feature, f.Enabled, f.Licensed).ToString());
                            }
                        }
                    }

                    // The extra features are merged after the scan and then take their GUID-sorted
                    // place among the defaults.
                    foreach (var f in additionalTFeatures)
                    {
                        defaultTFeatures.Add(f.Feature, f);
                    }

                    profile.Features = defaultTFeatures.Values.ToArray();
                    profiles.Add(profile);
                }

                // fill featureProfiles
                DataSetFeatureProfile dsResult = new DataSetFeatureProfile();
                // Loads all stored feature profiles together with their entry rows, which mark the
                // enabled features.
                new DMFeatureProfiles().fillDataSetAll(ref dsResult, DMFeatureProfiles.SubtableNames.GetFeatureProfileEntryRows);
                foreach (DataSetFeatureProfile.FeatureProfileRow row in dsResult.FeatureProfile)
                {
                    TFeatureProfile profile = new TFeatureProfile();
                    profile.FeatureProfileID = row.FeatureProfileID;

                    List<TFeature> lFeatures = new List<TFeature>(20);
                    // Stored profiles list only the known user features, in AllUserFeatureIDs
                    // order, not the extra licensed features that profile 0 adds.
                    foreach (Guid gFeaterID in FeatureListBase.AllUserFeatureIDs)
                    {
                        TFeature f = new TFeature();
                        f.Feature = gFeaterID;
                        // A feature counts as enabled when the profile has at least one entry row
                        // for its GUID. For example, entries {A, C} with known features {A, B, C}
                        // enable A and C and leave B off.
                        f.Enabled = (0 < row.GetFeatureProfileEntryRows().Where(row2 => row2.FeatureID == gFeaterID).Count());
                        f.Licensed = false;
                        // Licensing is filled in the same way as for profile 0.
                        if (LicenseManager.Initialized && LicenseManager.LicensedFeatureList.ContainsKey(gFeaterID))
                        {
                            f.Licensed = LicenseManager.LicensedFeatureList[gFeaterID].Licensed;
                        }
                        lFeatures.Add(f);
                    }
                    profile.Features = lFeatures.ToArray();
                    profiles.Add(profile);
                }
                return profiles.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllFeatureInfo", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TUserEnum GetUserEnum()
        {
            // Returns an empty enum instance and runs no query or role check.
            return new TUserEnum();
        }

        public ICollection<int> GetAllUserIds()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GerAllUserIds");
                ClassTrace.TraceInfo("GetUserView", "()");
                
                // The full user ID list requires the narrower admin role set.
                CalleNex.AssertCallingPrincipalRole(adminRoles);

                // The test hook fires after the role check and before the adapter query.
                InvokeTestAction();
                var adapter = new UserDataAdapter();
                return adapter.GetAllUserIds();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserView", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TUserEnum.TUserEntry[] GetUserView(int QueryType, object value, bool CheckPermission)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserView");
                ClassTrace.TraceInfo("GetUserView", "{0},{1}", ((UserViewQuery)QueryType).ToString(), value);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUserView iDM = new DMUserView();

                DataSetUserView ds = new DataSetUserView();

                // QueryType arrives as an int and is cast to UserViewQuery. Unknown values fall
                // through to the default branch, which hands them to the data manager unchanged.
                switch ((UserViewQuery)QueryType)
                {
                    case UserViewQuery.LoginID:

                        // A unit login ID is exchanged for the user ID and invalidated in the same
                        // call, so repeating the query with the same GUID is not expected to find
                        // the user again.
                        int UserID = LoginIDManager.GetUserIDAndInvalidateLoginID((System.Guid)value, IpPbx.Model.Info.LoginIdType.UnitLoginId);
                        // If no user is found, the dataset stays empty and an empty array is
                        // returned rather than a fault.
                        if (UserID > 0)
                        {
                            iDM.fillDataSet(ds, UserViewQuery.UserID, UserID, CheckPermission);
                        }
                        break;

                    case UserViewQuery.UserName:
                        // The PreloadAllUsers setting switches a user-name query to an ALL query,
                        // still passing the value and the permission flag.
                        if (LoadSettingsSync.GetWSLibSettings().PreloadAllUsers)
                        {
                            // Starting the CDS 12.6 it makes no sense to read the users from database.
                            iDM.fillDataSet(ds, UserViewQuery.ALL, value, CheckPermission);
                        }
                        else
                        {
                            iDM.fillDataSet(ds, (UserViewQuery)QueryType, value, CheckPermission);
                        }
                        break;

                    case UserViewQuery.ALL:
                        // The plain ALL query calls the parameterless fill, so value and
                        // CheckPermission are ignored here.
                        iDM.fillDataSet(ds);
                        break;

                    default:
                        iDM.fillDataSet(ds, (UserViewQuery)QueryType, value, CheckPermission);
                        break;
                }

                // Dynamic login values are merged into the user rows before conversion, as in
                // GetPorts.
                LoginIDManager.SetDynamicValuesToDataSet(ds);
                var result = new TUserEnum(ds).UsersEntries;
                // Secure-relevant fields of the returned entries are masked in place before they
                // go on the wire.
                StringHide.HideSecureRelevantValues(result);
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserView", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int[] GetUserByVanitiyNumberAndExistingFile(string VanityNumber, string FileName, string FileCategory, bool bIncludeHiddenFiles, bool bIncludePrivateFiles)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserByVanitiyNumberAndExistingFile");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // The vanity number is converted into an SQL filter by NumberHelper. Users are
                // then matched by that filter together with the file name, the category and the
                // two inclusion flags.
                return iDM.GetUsersByNameAndExistingFile(NumberHelper.GetVanitySQLFilter(VanityNumber), FileName, FileCategory, bIncludeHiddenFiles, bIncludePrivateFiles);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserByVanitiyNumberAndExistingFile", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool[] GetMEUEnabledFlags(int[] UserIDs)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetMEUEnabledFlags");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMUserView iDM = new DMUserView();

                // The data manager returns one flag per user ID, and the array is passed through
                // unchanged.
                return iDM.GetMEUEnabledFlags(UserIDs);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMEUEnabledFlags", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns a list holding the number of new voice mails for every user.
        /// </summary>
        /// <returns>List with new voice mails</returns>
        public List<NumMessages> GetAllMessageCounts()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllMessageCounts");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new UserDataAdapter();
                // Each adapter row is mapped to a NumMessages entry. Missing call counts become 0,
                // while the voicemail count is copied as-is.
                return adapter.GetAllUserMessageCounts().Select(counts => new NumMessages
                {
                    UserId = counts.UserId,
                    NewVoicemails = counts.NumNewVoicemails,
                    NewIncoming = counts.NumNewCallsIncoming ?? 0,
                    Outgoing = counts.NumCallsOutgoing ?? 0,
                    TotalIncoming = counts.NumCallsIncoming ?? 0
                }).ToList();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllMessageCounts", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        
        /// <summary>
        /// Returns number of call entries for a user.
        /// </summary>
        /// <param name="userId">Id of user</param>
        /// <returns></returns>
        public NumMessages GetUserMessageCounts(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserMessageCounts");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new UserDataAdapter();

                var data = adapter.GetUserMessageCount(userId);
                // An unknown user yields null rather than a fault, so callers must handle a null
                // result.
                if (data == null)
                {
                    return null;
                }

                return new NumMessages
                {
                    UserId = data.UserId,
                    NewVoicemails = data.NumNewVoicemails,
                    NewIncoming = data.NumNewCallsIncoming ?? 0,
                    Outgoing = data.NumCallsOutgoing ?? 0,
                    TotalIncoming = data.NumCallsIncoming ?? 0
                };
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserMessageCounts", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public int addEditablePhoneBookEntry(string Name, string Number, string SearchNumber, string Description, bool Hide)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addEditablePhoneBookEntry");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                
                DMEditablePhoneBook iDM = new DMEditablePhoneBook();
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // The row is added to a fresh dataset, so updateDataSet treats it as a new entry.
                DataSetEditablePhoneBook.EditablePhonebookRow newRow = ds.EditablePhonebook.AddEditablePhonebookRow(Name, Number, SearchNumber, Description, Hide);
                iDM.updateDataSet(ds);

                // EntryID is read only after updateDataSet, so the caller gets whatever value the
                // save leaves in the row.
                return newRow.EntryID;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("addEditablePhoneBookEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void modifyEditablePhoneBookEntry(int EntryID, string Name, string Number, string SearchNumber, string Description, bool Hide)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "modifyEditablePhoneBookEntry");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMEditablePhoneBook iDM = new DMEditablePhoneBook();
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // The entry is loaded by ID, and the modification needs exactly one matching row.
                iDM.fillDataSet(ref ds, EntryID, true);

                // Zero rows, or somehow more than one, is reported to the client as "Not Found".
                if (ds.EditablePhonebook.Rows.Count != 1)
                {
                    throw new SArgumentException("Not Found");
                }

                DataSetEditablePhoneBook.EditablePhonebookRow row = (DataSetEditablePhoneBook.EditablePhonebookRow)ds.EditablePhonebook.Rows[0];

                // All five fields are overwritten together, so callers must send the complete
                // entry, not only the changed parts.
                row.Name = Name;
                row.Number = Number;
                row.SearchNumber = SearchNumber;
                row.Description = Description;
                row.Hide = Hide;

                iDM.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("modifyEditablePhoneBookEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void deleteEditablePhoneBookEntry(int EntryID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "OnCallReceived");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMEditablePhoneBook iDM = new DMEditablePhoneBook();
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // Delete works the same way as modify: the entry is loaded by ID and must resolve
                // to exactly one row.
                iDM.fillDataSet(ref ds, EntryID, true);
                if (ds.EditablePhonebook.Rows.Count != 1)
                {
                    throw new SArgumentException("Not Found");
                }
                ((DataSetEditablePhoneBook.EditablePhonebookRow)ds.EditablePhonebook.Rows[0]).Delete();
                // The row was only marked deleted, and updateDataSet is what removes it from the
                // database.
                iDM.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("OnCallReceived", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool AddUserPhoneCall(int IpPbxPhoneCallID, int UserID, string CallingNumber, string CallingName, SPCState State,
                                  System.DateTime DateTime, string CalledNumber, string CalledName, string ConnectedName,
                                  string ConnectedNumber, System.DateTime EndDate)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddUserPhoneCall");
                ClassTrace.TraceInfo("AddUserPhoneCall", "({0},{1},{2})", IpPbxPhoneCallID, UserID, CallingNumber);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The call entry is handed to CallEntryManager as an action rather than written
                // directly.
                CallEntryManager.AddAction(new CallEntryAddAction(
                    UserID,
                    IpPbxPhoneCallID,
                    CalledNumber,
                    CalledName,
                    CallingNumber,
                    CallingName,
                    DateTime,
                    ConnectedName,
                    ConnectedNumber,
                    EndDate,
                    State));
                
                // Returns true once AddAction returns, so the result only means that no exception
                // was thrown while queuing the entry.
                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUserPhoneCall", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void AddUserPhoneCallbackRequest(int IpPbxPhoneCallID, int UserID, string CalledNumber, string CalledName, int CalledUserID, SPCState State)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddUserPhoneCallbackRequest");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The callback request is timestamped with the server's UTC time at the moment of
                // the call, not with a client-supplied time.
                CallEntryManager.AddAction(new CallEntryAddCallbackRequestAction(
                    IpPbxPhoneCallID, UserID, State, CalledNumber, CalledName, CalledUserID, DateTime.UtcNow));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUserPhoneCallbackRequest", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetUserPhoneCallState(int UserID, int IpPbxPhoneCallID, SPCState State)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserPhoneCallState");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // State changes go through the same CallEntryManager action queue as additions.
                CallEntryManager.AddAction(new CallEntrySetStateAction(IpPbxPhoneCallID, UserID, State));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetUserPhoneCallState", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetUserPhoneCallbackRequestState(int IpPbxPhoneCallID, SPCBState State)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserPhoneCallbackRequestState");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Identified only by the PBX call ID, with no user ID, so the action itself has to
                // locate the request.
                CallEntryManager.AddAction(new SetUserPhoneCallbackRequestState(IpPbxPhoneCallID, State));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetUserPhoneCallbackRequestState", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void DeleteUserPhoneCallbackRequest(int IpPbxPhoneCallID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteUserPhoneCallbackRequest");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Deletes a callback request by PBX call ID through the same manager.
                CallEntryManager.AddAction(new CallEntryDeleteCallBackAction(IpPbxPhoneCallID));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteUserPhoneCallbackRequest", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void DeleteUserPhoneCallbackRequestByPeers(int UserID1, int UserID2)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteUserPhoneCallbackRequestByPeers");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Deletes callback requests that involve both given users. The two IDs go to the
                // action in the order received.
                CallEntryManager.AddAction(new CallEntryDeleteCallBackByPeersAction(UserID1, UserID2));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteUserPhoneCallbackRequestByPeers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void GetNewOldPhoneCallCount(int iUserID, out int newCallCount, out int oldCallCount)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNewOldPhoneCallCount");
                ClassTrace.TraceInfo("GetNewOldPhoneCallCount", "({0})", iUserID);

                // 0 stands for "the calling user", so the ID is resolved from the caller's
                // context.
                if (iUserID == 0)
                {
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }
                // If the caller has no PBX user either, the request is rejected with a security
                // exception.
                if (iUserID == 0)
                {
                    throw new SSecurityException(SMessageResources.SWsServerUserUnkownAbort);
                }

                // Callers may read their own counts with accessRoles, but reading another user's
                // counts needs UpnpAdmin.
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);
                }

                DMPhoneCalls iDM = new DMPhoneCalls();
                int iNewCallbackRequests;
                int iTotalSimpleCalls;
                int iNewSimpleCalls;
                int iTotalCallbackRequests;
                int iVoiceMails;
                int iRedialEntris;

                // One query returns six journal counts. Only the new-call count is written
                // directly to an out parameter.
                iDM.GetCallJournalListLengths(iUserID, out newCallCount, out iTotalSimpleCalls, out iNewCallbackRequests,
                                              out iTotalCallbackRequests, out iVoiceMails, out iRedialEntris);

                // Old calls are the seen simple calls plus the redial entries. For example, 10
                // total simple calls, 3 new and 4 redial entries give 10 - 3 + 4 = 11 old calls.
                oldCallCount = iTotalSimpleCalls - newCallCount + iRedialEntris;

                ClassTrace.TraceInfo("GetNewOldPhoneCallCount", "done newCallCount:{0}, iTotalSimpleCalls:{1}, iNewCallbackRequests:{2}, iTotalCallbackRequests: {3}, iVoiceMails: {4}, iRedialEntris: {5}",
                    newCallCount, iTotalSimpleCalls, iNewCallbackRequests, iTotalCallbackRequests, iVoiceMails,
                    iRedialEntris);

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNewOldPhoneCallCount", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TRedialItemEnum GetRedialItemEnum()
        {
            // Returns an empty enum instance, with no query or role check.
            return new TRedialItemEnum();
        }

        public void AddRedialItem(int UserID, ref TRedialItemEnum.TRedialItemEntry RedialEntry)
        {

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddRedialItem");
                ClassTrace.TraceInfo("AddRedialItem", "({0},{1})", UserID, RedialEntry.m_Number);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // An empty number is only traced and skipped. The client gets a normal return, not
                // a fault.
                if (string.IsNullOrEmpty(RedialEntry.m_Number))
                {
                    ClassTrace.TraceError("AddRedialItem", string.Format("({0}, ...) number is empty entry will not be written!", UserID));
                    return;
                }
                // Without an end time, the entry's single DateTime is used as both start and end.
                if (RedialEntry.m_EndTime_Is_Null)
                {
                    CallEntryManager.AddAction(new RedialEntryAddAction(
                        UserID,
                        RedialEntry.m_Number,
                        RedialEntry.m_Name,
                        RedialEntry.m_DateTime,
                        RedialEntry.m_DateTime));
                }
                else
                {
                    // Otherwise the explicit start and end times are queued unchanged.
                    CallEntryManager.AddAction(new RedialEntryAddAction(
                        UserID,
                        RedialEntry.m_Number,
                        RedialEntry.m_Name,
                        RedialEntry.m_StartTime,
                        RedialEntry.m_EndTime));
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddRedialItem", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TLocationEnum GetLocationEnum()
        {
            // Returns an empty enum instance, with no query or role check.
            return new TLocationEnum();
        }

        public TLocationEnum.TLocationEntry[] GetLocationByID(int LocationID)
        {
            ClassTrace.Function = "GetLocationByID";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetLocationByID");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The test hook fires after the role check and before the location lookup.
                InvokeTestAction();

                // Location 0 means the configured default location. The global config item is read
                // with 1 as its fallback value.
                if (LocationID == 0)
                {
                    DMGlobalConfig iDMGlobalConfig = new DMGlobalConfig();
                    LocationID = (int)iDMGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultLocation", 1, false);
                }

                DMLocation iDM = new DMLocation();
                DataSetLocations ds = new DataSetLocations();
                // A positive ID loads that location with its embedded subtables. A negative ID
                // loads every location instead.
                if (LocationID > 0)
                {
                    iDM.fillDataSetByID(ref ds, LocationID, DMLocation.embeddedSubTables);
                }
                else
                {
                    iDM.fillDataSet(ref ds, new OrderBy[] { }, DMLocation.embeddedSubTables);
                }
                return new TLocationEnum(ds).LocationsEntries;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetLocationByID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetLocationUndeliverableCallsNumberByID(int LocationID)
        {
            ClassTrace.Function = "GetLocationUndeliverableCallsNumberByID";
            ClassTrace.TraceInfo("invoked");

            try
            {
                // Stays empty when no location is found, when neither number is set, or when the
                // lookup below throws.
                string undeliverableCallsNumber = string.Empty;
                SDiagnostics.OnCallReceived(ClassTrace, "GetLocationUndeliverableCallsNumberByID");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                if (LocationID == 0)
                {
                    DMGlobalConfig iDMGlobalConfig = new DMGlobalConfig();
                    LocationID = (int)iDMGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "DefaultLocation", 1, false);
                }

                DMLocation iDM = new DMLocation();
                DataSetLocations ds = new DataSetLocations();
                // Negative IDs load nothing here, so the result stays empty.
                if (LocationID > 0)
                {
                    iDM.fillDataSetByID(ref ds, LocationID, DMLocation.SubtableNames.NoSubtables);
                }

                if (ds.Locations.Count > 0)
                {
                    try
                    {
                        // The internal number wins when both the internal and the external number
                        // IDs are set.
                        if (!ds.Locations[0].IsInternalNumberIDForUndeliverableCallsNull())
                        {
                            // Number is an internal number
                            var internalNumberDataManager = new DMInternalNumbers();
                            undeliverableCallsNumber = internalNumberDataManager.GetInternalNumberByID(ds.Locations[0].InternalNumberIDForUndeliverableCalls);
                        }
                        else if (!ds.Locations[0].IsExternalNumberIDForUndeliverableCallsNull())
                        {
                            // Number is an external number
                            var syncManagerDataManager = new DMSyncManager();
                            // An external number is resolved through DMSyncManager rather than
                            // DMInternalNumbers.
                            undeliverableCallsNumber = syncManagerDataManager.GetExternalNumberByID(ds.Locations[0].ExternalNumberIDForUndeliverableCalls);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Lookup failures are traced and swallowed, so the caller gets an empty
                        // string instead of a fault.
                        ClassTrace.TraceError("GetLocationUndeliverableCallsNumberByID", "Exception thrown: {0}", ex.Message);
                        ClassTrace.TraceException(ex, true);
                    }
                }

                return undeliverableCallsNumber;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetLocationByID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public RecordingCodecType[] GetRecordingCodecs()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRecordingCodecs");
                // Codec listing is limited to the UpnpAdmin role.
                CalleNex.AssertCallingPrincipalRole(new[] { BuildInRoles.UpnpAdmin });

                return RecordingCodecManager.GetRecordingCodecList().ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRecordingCodecs", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public String[] GetAllowedInternalNumbers(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllowedInternalNumbers");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);

                DMIppbxServer iDM = new DMIppbxServer();

                // The allowed internal numbers for the user are copied into a string array.
                // UpnpAdmin is required.
                var result = iDM.GetAllowedInternalNumbers(UserID).ToArray();

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllowedInternalNumbers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetUserIDAndInvalidateLoginID(System.Guid LoginID, IpPbx.Model.Info.LoginIdType type)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserIDAndInvalidateLoginID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // Resolving the login ID also invalidates it, as in the LoginID branch of
                // GetUserView.
                return LoginIDManager.GetUserIDAndInvalidateLoginID(LoginID, type);

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserIDAndInvalidateLoginID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetTrunkIDByLoginID(System.Guid LoginID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTrunkIDByLoginID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // Returns the port ID for the login GUID, and 0 when none matches. GetPorts treats
                // 0 as invalid, but here 0 is returned as-is.
                return LoginIDManager.GetPortID(LoginID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTrunkIDByLoginID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Guid ResetPortLoginID(int PortID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ResetPortLoginID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Replaces the port's login ID and returns the new GUID. Earlier GUIDs are no
                // longer meant to resolve.
                return LoginIDManager.ReplacePortLoginID(PortID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ResetPortLoginID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public byte[] ResetDynamicUserPSK(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ResetDynamicUserPSK");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Replaces the user's PSK and returns the new key bytes to the caller.
                return LoginIDManager.ReplaceUserPSK(UserID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ResetDynamicUserPSK", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public byte[] ResetDynamicPortPSK(int PortID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ResetDynamicPortPSK");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The new port key is generated first, and the change is then announced.
                var result = LoginIDManager.ReplacePortPSK(PortID);

                // Subscribers are told that the port's "PortPSK" changed, so other components can
                // pick up the new key.
                ChangeManager.NotifyPortChanged(PortID, "PortPSK");

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ResetDynamicPortPSK", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetFastDialDestination(string mobileId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFastDialDestination");
                CalleNex.AssertCallingPrincipalRole(adminRoles);

                // Looks up the fast-dial destination for the mobile ID.
                var result = FastDialDestinationNumbers.GetDestinationNumber(mobileId);

                // An empty result with verbose tracing on dumps the fast-dial table to the trace,
                // to help explain the miss.
                if (string.IsNullOrEmpty(result) && ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
                {
                    FastDialDestinationNumbers.Verbose(ClassTrace);
                }

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFastDialDestination", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void FullSync(bool Public, bool Internal)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "FullSync");
                // SyncManager is initialized before the action is queued, so a full sync can be
                // requested before anything else has set it up.
                SyncManager.InitStatic();
                // Queues a broadcast sync message with its flag set to true. The Public and
                // Internal arguments are not passed on.
                SyncManager.AddAction(new SyncManager.BroadcastSyncMessageAction(true));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("FullSync", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TSiteContext[] GetAllPresenceContexts()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllPresenceContexts");
                DataSet ds = new DataSet();

                DMUserView iDM = new DMUserView();
                // Reads user rows into an untyped dataset. Columns 0, 1 and 2 are taken as user
                // ID, name and number, and a DBNull in any of them makes the cast throw.
                iDM.fillDataSetWithUserInternals(ds);

                List<TPresenceContext> users = new List<TPresenceContext>(ds.Tables[0].Rows.Count);
                
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    TPresenceContext entry = new TPresenceContext();
                    entry.UserID = (int) row[0];
                    entry.Name = (string) row[1];
                    entry.Numbers = new string[] { (string)row[2] };
                    users.Add(entry);
                }

                // Builds ten site contexts. Each gets a fresh GUID, a realm derived from its
                // index, and a copy of every user cloned with the index as a two-digit prefix, for
                // example "03" for site 3.
                TSiteContext[] result = new TSiteContext[10];
                for (int i = 0; i < 10; i++)
                {
                    result[i] = new TSiteContext();
                    result[i].SipRealm = String.Format("{0}.velvodex.net", i);
                    result[i].SiteID = System.Guid.NewGuid();
                    result[i].contextList = new TPresenceContext[users.Count];
                    for (int j = 0; j < users.Count; j++)
                    {
                        result[i].contextList[j] = users[j].CloneWithPrefix(i.ToString("D2"));
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllPresenceContexts", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetFreeStatusText(int iUserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFreeStatusText");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);

                DMPhoneClient iDM = new DMPhoneClient();

                bool bIsAway;
                bool bDoNotDisturb;
                string text;
                DateTime dCurrentPresenceExpirationDate;
                string secondaryText;
                DateTime dSecondaryPresenceExpirationDate;

                // Reads the stored presence record. Only the text fields and the secondary
                // expiration are used here.
                iDM.GetPresenceData(
                    iUserID,
                    out bIsAway,
                    out bDoNotDisturb,
                    out text,
                    out dCurrentPresenceExpirationDate,
                    out secondaryText,
                    out dSecondaryPresenceExpirationDate);

                // While the secondary presence has not expired, its text overrides the primary
                // text.
                if (dSecondaryPresenceExpirationDate > DateTime.UtcNow)
                {
                    text = secondaryText;
                }
                return text;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetFreeStatusText(int iUserID, string strText)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetFreeStatusText");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);

                DMPhoneClient iDM = new DMPhoneClient();

                bool bIsAway;
                bool bDoNotDisturb;
                string text;
                DateTime dCurrentPresenceExpirationDate;
                string secondaryText;
                DateTime dSecondaryPresenceExpirationDate;

                // The current presence is read first, so the write below keeps the away,
                // do-not-disturb and secondary values.
                iDM.GetPresenceData(
                    iUserID,
                    out bIsAway,
                    out bDoNotDisturb,
                    out text,
                    out dCurrentPresenceExpirationDate,
                    out secondaryText,
                    out dSecondaryPresenceExpirationDate);
                // The database write replaces only the primary text and stores DateTime.MinValue
                // as its expiration.
                iDM.SetPresenceData(
                    iUserID,
                    bIsAway,
                    bDoNotDisturb,
                    strText,
                    DateTime.MinValue,
                    secondaryText,
                    dSecondaryPresenceExpirationDate);

                // The presence manager is sent the same flags and texts, with the expiration read
                // before the write.
                RenviLix.Server.PresMgrManager.PresMgrAPIManager.AddAction(
                        new RenviLix.Server.PresMgrManager.PresMgrAPIManager.SetPersistentRichPresenceInformationAction(
                            iUserID,
                        bIsAway,
                        bDoNotDisturb,
                        strText,
                        dCurrentPresenceExpirationDate,
                        secondaryText,
                        dSecondaryPresenceExpirationDate));

                // Subscribers are notified with the inverse of the away flag as the change's
                // value.
                ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, iUserID, !bIsAway);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetFreeStatusText", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetRichPresenceInfo(int iUserID, bool bIsAway, bool bDoNotDisturb, DateTime dExpirationDate)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "SetRichPresenceInfo");
            try
            {
                ClassTrace.TraceInfo("SetRichPresenceInfo", "({0},{1},{2})", iUserID, bIsAway, bDoNotDisturb);

                // 0 means the calling user, resolved from the caller's context.
                if (iUserID == 0)
                {
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }
                // A request without any PBX user context cannot be served.
                if (iUserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                // Users may change their own presence with the PhoneClient role, but changing
                // another user's presence needs UpnpAdmin.
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneClient);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);
                }

                DMPhoneClient iDM = new DMPhoneClient();

                bool oldIsAway;
                bool oldDoNotDisturb;
                string text;
                DateTime dCurrentPresenceExpirationDate;
                string secondaryText;
                DateTime dSecondaryPresenceExpirationDate;

                // The existing record is read so that the free text and the secondary values
                // survive this update.
                iDM.GetPresenceData(
                    iUserID,
                    out oldIsAway,
                    out oldDoNotDisturb,
                    out text,
                    out dCurrentPresenceExpirationDate,
                    out secondaryText,
                    out dSecondaryPresenceExpirationDate);
                // Away, do-not-disturb and the new expiration replace the stored ones, and text
                // and the secondary values are written back unchanged.
                iDM.SetPresenceData(
                    iUserID,
                    bIsAway,
                    bDoNotDisturb,
                    text,
                    dExpirationDate,
                    secondaryText,
                    dSecondaryPresenceExpirationDate);

                // The presence manager receives exactly the values just stored, so it stays in
                // step with the database.
                RenviLix.Server.PresMgrManager.PresMgrAPIManager.AddAction(
                        new RenviLix.Server.PresMgrManager.PresMgrAPIManager.SetPersistentRichPresenceInformationAction(
                        iUserID,
                        bIsAway,
                        bDoNotDisturb,
                        text,
                        dExpirationDate,
                        secondaryText,
                        dSecondaryPresenceExpirationDate));
                ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, iUserID, !bIsAway);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetRichPresenceInfo", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void GetRichPresenceInfo(int iUserID, out bool bIsAway, out bool bDoNotDisturb)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetRichPresenceInfo");
            try
            {
                ClassTrace.TraceInfo("GetRichPresenceInfo", "({0})", iUserID);

                // Resolves 0 to the caller and applies the same own-or-admin role rule as
                // SetRichPresenceInfo.
                if (iUserID == 0)
                {
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (iUserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneClient);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);
                }

                DMPhoneClient iDM = new DMPhoneClient();

                string text;
                DateTime dCurrentPresenceExpirationDate;
                string secondaryText;
                DateTime dSecondaryPresenceExpirationDate;

                iDM.GetPresenceData(
                    iUserID,
                    out bIsAway,
                    out bDoNotDisturb,
                    out text,
                    out dCurrentPresenceExpirationDate,
                    out secondaryText,
                    out dSecondaryPresenceExpirationDate);

                // An expired presence reads as available. For example, an expiration of yesterday
                // returns both flags false, whatever is stored.
                if (dCurrentPresenceExpirationDate < DateTime.UtcNow && !dCurrentPresenceExpirationDate.Equals(DateTime.MaxValue)) 
                {
                    bIsAway = false;
                    bDoNotDisturb = false;
                }

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRichPresenceInfo", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TUserNumberMapping[] GetAllUserNumberMappings(out TUserInternalNumberMapping[] internalUserMappings)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllUserNumberMappings");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                LanvaNex.Datamanager.DMIppbxServer iDM = new DMIppbxServer();

                LanvaNex.Datamanager.DataSetIppbxServer ds = new DataSetIppbxServer();
                // One fill loads both the public and the internal user number tables.
                iDM.FillDataSetWithUserPublicNumbers(ds);

                // Each public mapping row becomes one transport entry, in row order.
                TUserNumberMapping[] results = new TUserNumberMapping[ds.UserPublicNumbers.Count];
                for (int i = 0; i < ds.UserPublicNumbers.Count; i++)
                {
                    results[i] = new TUserNumberMapping(ds.UserPublicNumbers[i]);
                }

                // The internal mappings are returned through the out parameter, also in row order.
                internalUserMappings = new TUserInternalNumberMapping[ds.UserInternalNumbers.Count];
                for (int i = 0; i < ds.UserInternalNumbers.Count; i++)
                {
                    internalUserMappings[i] = new TUserInternalNumberMapping(ds.UserInternalNumbers[i]);
                }

                ClassTrace.TraceInfo("GetAllUserNumberMappings", "Returning {0} public mappings", results.Length);
                return results;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllUserNumberMappings", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool IsCallAllowed(int iCallingPartyID, int iCallingPartyType, string sNumber, string sPublicAccessPrefix)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IsCallAllowed");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                // The party type is cast from the wire int unchecked. The number and the public
                // access prefix go to the data manager, which decides whether the call is allowed.
                return iDM.IsCallAllowed(iCallingPartyID, (CallingPartyType)iCallingPartyType, sNumber, sPublicAccessPrefix);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IsCallAllowed", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public LanvaNex.Datamanager.IpPbxServer.ixtenex_GetAllowedInternalNumberListResult[] GetAllAllowedInternalNumbers(bool includeGroups)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllAllowedInternalNumbers");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // includeGroups is passed through to the data manager, and the list is copied to
                // an array after its count is traced.
                var result = iDM.GetAllowedInternalNumbers(includeGroups);

                ClassTrace.TraceInfo("GetAllAllowedInternalNumbers", "Returning {0} internals", result.Count);

                return result.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllAllowedInternalNumbers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public String[] GetUserMINs(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserMINs");

                // User 0 is rejected before any role check, because this endpoint does not resolve
                // 0 to the caller.
                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPhoneClient iDM = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();

                // Loads the MIN rows for the user, and each row's MIN string is returned in row
                // order.
                iDM.fillDataSetWithMINs(ds, UserID);

                List<string> mins = new List<string>();
                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in ds.MobileIdentificationNumbers.Rows)
                {
                    mins.Add(row.MIN);
                }

                return mins.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserMINs", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetUserMINs(int UserID, String[] MINs)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserMINs");

                // User 0 is rejected up front, as in GetUserMINs.
                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                // Joins the requested MINs with ", " only for the trace line. A null MINs array
                // throws here and ends in a fault.
                StringBuilder sb = new StringBuilder();
                foreach (var s in MINs)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(s);
                }
                ClassTrace.TraceInfo("SetUserMINs", "(UserID: {0}, MINs: {1})", UserID, sb.ToString());

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                Dictionary<string, DataSetPhoneClient.MobileIdentificationNumbersRow> oldUserValues =
                    new Dictionary<string, DataSetPhoneClient.MobileIdentificationNumbersRow>();
                Dictionary<string, int> allUserValues = new Dictionary<string, int>();
                DMPhoneClient iDM = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                DataSetPhoneClient dsEveryone = new DataSetPhoneClient();

                // The dataset loaded with 0 is treated as every user's MINs and is used to spot
                // numbers already owned by others. The user's own rows are loaded separately for
                // editing.
                iDM.fillDataSetWithMINs(dsEveryone, 0);
                iDM.fillDataSetWithMINs(ds, UserID);
                // The detector is created from the user's rows before any edits, so it can compare
                // them with the final state.
                var detector = new MobileIdentificationNumberChangeDetection(ds);

                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in dsEveryone.MobileIdentificationNumbers.Rows)
                {
                    // Maps each MIN to its owner. A MIN appearing in two rows would make Add throw
                    // and fail the call.
                    allUserValues.Add(row.MIN, row.UserID);
                }

                // The user's current rows are indexed by MIN, and repeated MINs keep only their
                // first row.
                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in ds.MobileIdentificationNumbers.Rows)
                {
                    if (!oldUserValues.ContainsKey(row.MIN))
                    {
                        oldUserValues.Add(row.MIN, row);
                    }
                }

                // Compare old entries with current entries
                List<string> usedItems = new List<string>();
                // Diffs the request against the stored rows. For example, stored {A, B} and
                // requested [B, C] keep B, add C and delete A.
                foreach (string number in MINs)
                {
                    if (oldUserValues.ContainsKey(number))
                    {
                        usedItems.Add(number);
                    }
                    else
                    {
                        // Add new number, check if number is already in use by another user
                        if ((allUserValues.ContainsKey(number)) && (allUserValues[number] != UserID))
                        {
                            throw new SConfigDataException(SMessageResources.SMax20Adm027NumberAlreadyInUse, number);
                        }
                        else
                        {
                            ds.MobileIdentificationNumbers.AddMobileIdentificationNumbersRow(UserID, number);
                            ClassTrace.TraceVerbose("SetUserMINs", "(UserID: {0}) adding: {1}", UserID, number);
                        }
                    }
                }

                // Rows the caller still wants are removed from the map, so the map ends up holding
                // only rows to delete.
                foreach (string number in usedItems)
                {
                    oldUserValues.Remove(number);
                }

                foreach (var value in oldUserValues.Values) //everything still in the list is not used anymore and must be deleted now
                {
                    ClassTrace.TraceVerbose("SetUserMINs", "(UserID: {0}) removing: {1}", UserID, value.MIN);
                    // Each removed row is reported to the detector before Delete, while its values
                    // can still be read.
                    detector.AddRemovedEntry(value);
                    value.Delete();
                }

                // Additions and deletions are saved in one update, and the detector then compares
                // the saved state.
                iDM.updateDataSetWithMINs(ds);

                detector.DetectChanges(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetUserMINs", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public String[] GetUserParallelCalls(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserParallelCalls");

                // User 0 is rejected before the role check, because 0 is not resolved to the
                // caller here.
                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);

                DMPhoneClient iDM = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();

                // Reading parallel-call numbers needs UpnpAdmin, but SetUserParallelCalls accepts
                // accessRoles.
                iDM.fillDataSetWithUserParallelCalls(ds, UserID);

                List<string> lResults = new List<string>();
                foreach (DataSetPhoneClient.ParallelCallsRow row in ds.ParallelCalls.Rows)
                {
                    lResults.Add(row.Number);
                }

                return lResults.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserParallelCalls", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetUserParallelCalls(int UserID, String[] Numbers)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetUserParallelCalls");

                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Maps each stored number to its row. Whatever is left after matching the request
                // gets deleted.
                Dictionary<string, DataSetPhoneClient.ParallelCallsRow> old_user_values = new Dictionary<string, LanvaNex.Datamanager.DataSetPhoneClient.ParallelCallsRow>();

                DMPhoneClient iDM = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();
                iDM.fillDataSetWithUserParallelCalls(ds, UserID);
                UserChangeLog logger = new UserChangeLog(); 
                // The detector is given the unmodified dataset and the change logger. The logger
                // is written only after the save succeeds.
                var detector = new ParallelCallChangeDetection(ds, logger);

                foreach (DataSetPhoneClient.ParallelCallsRow row in ds.ParallelCalls.Rows)
                {
                    if (!old_user_values.ContainsKey(row.Number))
                    {
                        old_user_values.Add(row.Number, row);
                    }
                }

                List<string> usedItems = new List<string>();
                // Numbers not yet stored are added as new rows. Unlike MINs, no check against
                // other users' numbers is made.
                foreach (string number in Numbers)
                {
                    if (old_user_values.ContainsKey(number))
                        usedItems.Add(number);
                    else
                    {
                        ds.ParallelCalls.AddParallelCallsRow(UserID, number);
                    }
                }

                foreach (string number in usedItems)
                {
                    old_user_values.Remove(number);
                }

                // EntryIDs are collected before Delete, because a row marked deleted no longer
                // allows its current values to be read.
                List<int> delete=new List<int>();
                foreach (DataSetPhoneClient.ParallelCallsRow row in old_user_values.Values)
                {
                    delete.Add(row.EntryID);
                    row.Delete();
                }

                // The save runs first, and change detection then receives the saved dataset plus
                // the deleted IDs.
                iDM.updateDataSetWithUserParallelCalls(ds);
                detector.DetectChanges(ds, delete);
                logger.WriteChangeLog();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetUserParallelCalls", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TSyncPortsViewEnum GetSyncPortsView()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSyncPortsView");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMSyncManager iDM = new DMSyncManager();
                DataSetSyncManager ds = new DataSetSyncManager();
                // Loads connected sites together with their sync ports view. The true flag is
                // passed unchanged to the data manager.
                iDM.fillDataSetWithConnectedSitesAndSyncPortsView(ds, true);

                TSyncPortsViewEnum result = new TSyncPortsViewEnum(ds);

                // The dataset is released only after TSyncPortsViewEnum has been built from it.
                ds.Clear();
                ds.Dispose();

                return result;
            }
            catch (SArgumentException ex)
            {
                ClassTrace.TraceWarning("GetSyncPortsView", "{0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSyncPortsView", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetThisSiteID()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetThisSiteID");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMSyncManager iDM = new DMSyncManager();

                // The local site ID is read from the database through DMSyncManager, unlike
                // GetSignalRelations, which uses SyncManager's static field.
                return iDM.GetLocalSiteID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetThisSiteID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TConnectedSiteEnum.TConnectedSiteEntry GetConnectedSiteBySiteGuid(Guid siteGuid)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetConnectedSiteBySiteGuid");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetSyncManager ds = new DataSetSyncManager();
                DMSyncManager iDM = new DMSyncManager();

                // Site 0 with these flags loads all connected sites, which are then searched in
                // memory.
                iDM.fillDataSetWithConnectedSites(ds, 0, false, true, false);
                // Linear scan by GUID. The first matching site is returned, and null comes back
                // when none matches.
                for (int i = 0; i < ds.ConnectedSites.Count; i++)
                {
                    if (ds.ConnectedSites[i].SiteGUID.Equals(siteGuid))
                        return new TConnectedSiteEnum.TConnectedSiteEntry(ds.ConnectedSites[i]);
                }
                return null;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetConnectedSiteBySiteGuid", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TConnectedSiteEnum.TConnectedSiteEntry GetConnectedSiteBySiteId(int siteId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetConnectedSiteBySiteId");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetSyncManager ds = new DataSetSyncManager();
                DMSyncManager iDM = new DMSyncManager();

                // Filtered by site ID in the query. The first row is returned, or null when the
                // site is unknown.
                iDM.fillDataSetWithConnectedSites(ds, siteId, false, true, false);
                if (ds.ConnectedSites.Count > 0)
                {
                    return new TConnectedSiteEnum.TConnectedSiteEntry(ds.ConnectedSites[0]);
                }
                return null;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetConnectedSiteBySiteId", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        public TConnectedSiteEnum GetConnectedSites()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetConnectedSites");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetSyncManager ds = new DataSetSyncManager();
                DMSyncManager iDM = new DMSyncManager();

                // Same query as the GUID lookup, returned whole as an enum.
                iDM.fillDataSetWithConnectedSites(ds, 0, false, true, false);
                return new TConnectedSiteEnum(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetConnectedSites", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TNumberPossibleHitsResult GetNumberPossibleHits(string number, bool searchPublicNumbers, bool searchInternalNumbers, bool searchMobileNumbers, bool searchExternalNumbers)
        {
            // The parameter trace is built only when verbose tracing is on, so the formatting
            // costs nothing otherwise.
            if (ClassTrace.TraceSwitch.TraceVerbose)
            {
                ClassTrace.TraceVerbose("GetNumberPossibleHits", "Number: {0}, SearchPublicNumbers: {1}, SearchInternalNumbers: {2}, SearchMobileNumbers: {3}, SearchExternalNumbers: {4}", number, searchPublicNumbers, searchInternalNumbers, searchMobileNumbers, searchExternalNumbers);
            }

            // An empty or null number is answered with all-zero counts and no exact match, without
            // touching the database.
            if (string.IsNullOrEmpty(number))
            {
                return new TNumberPossibleHitsResult(0, 0, 0, 0, false);
            }

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNumberPossibleHits");

                DMIppbxServer iDM = new DMIppbxServer();
                DataSetIppbxServer ds = new DataSetIppbxServer();

                iDM.fillDataSetWithNumberPossibleHits(ref ds, number, searchPublicNumbers, searchInternalNumbers, searchMobileNumbers, searchExternalNumbers);

                // The query must return exactly one summary row. Anything else is turned into an
                // exception and reported as a fault.
                if (ds.NumberPossibleHits.Rows.Count != 1)
                {
                    throw new Exception("Invalid row count returned (!=1). SQL Query returns an invalid result.");
                }

                var dsRow = (DataSetIppbxServer.NumberPossibleHitsRow)ds.NumberPossibleHits.Rows[0];
                // The single row supplies the four per-category hit counts and the exact-match
                // flag.
                var result = new TNumberPossibleHitsResult(dsRow.PublicNumberHits, dsRow.InternalNumberHits,
                    dsRow.MobileNumberHits, dsRow.ExternalNumberHits, dsRow.IsExactMatch);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceVerbose("GetNumberPossibleHits",
                        "Matches found for public numbers: {0}, internal numbers: {1}, mobile numbers: {2}, external numbers: {3}, exact match found: {4}",
                        result.m_PublicNumberHits, result.m_InternalNumberHits, result.m_MobileNumberHits, result.m_ExternalNumberHits, result.m_IsExactMatch);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Only the exception trace is written here, with no separate error line, before
                // the fault is returned.
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the user's "EnableForwardings" functional permission through
        /// UserProfileDataAdapter, taking the first match or null.
        /// </summary>
        private static void CheckForforwardingEnabled(int userId)
        {
            var parameter = new UserProfileDataAdapter().GetKeyValuePairs(userId, UserProfileDataAdapter.KeyValuePairListName.GetFunctionalPermissions, new [] { "EnableForwardings" }).FirstOrDefault();
            // An explicit Disabled value blocks the change with a security-access exception naming
            // the user.
            if (parameter != null && parameter.ValueInt == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                    SMessageResources.SWsServerUserDoesntHaveValidUserContext,
                    RenviLix.ChangeManagement.ObjectNames.GetUserName(userId));
            }
            // A missing permission is only warned about, and the change is allowed. The inline
            // BlobManager checks elsewhere instead fall back to 1 when the element is missing.
            if (parameter == null)
            {
                ClassTrace.TraceWarning("CheckForforwardingEnabled", "Functional permission 'EnableForwardings' of user {0} not set.", userId);
            }
        }

        public int IncreaseVoicemail(int userID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IncreaseVoicemail");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                // Increments the stored voicemail counter in the database and returns the new
                // value.
                var result = iDM.IncreaseVoicemail(userID);

                // The cached message counts are updated and pushed to subscribers only if the user
                // already has an entry.
                NumMessages numbers = UserMessageCounts.GetMessageCounts(userID);
                if (numbers != null)
                {
                    numbers.NewVoicemails = result;
                    ChangeManager.NotifyMessageCountChanged(userID, new TMessageCount {NumMessages = numbers, VoiceMailChanged = true});
                }
                // The user enum change detector is told about the new counter in every case,
                // cached or not.
                UserEnumChangeDetector.OnChangeVoicemailCounter(userID, result);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IncreaseVoicemail", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int SetNewVoicemailNum(int userID, int number)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetNewVoicemailNum");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                // Stores the given number as the new-voicemail count and returns the stored value,
                // which then drives the same notifications as IncreaseVoicemail.
                var result = iDM.SetNewVoicemailNum(userID, number);

                NumMessages numbers = UserMessageCounts.GetMessageCounts(userID);
                if (numbers != null)
                {
                    numbers.NewVoicemails = result;
                    ChangeManager.NotifyMessageCountChanged(userID, new TMessageCount { NumMessages = numbers, VoiceMailChanged = true });
                }
                UserEnumChangeDetector.OnChangeVoicemailCounter(userID, result);

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetNewVoicemailNum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetDefaultForwardingEnabled(int userID, bool value)
        {
            try
            {
                StopWatch stop = new StopWatch();

                SDiagnostics.OnCallReceived(ClassTrace, "SetDefaultForwardingEnabled");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);

                ClassTrace.TraceInfo("SetDefaultForwardingEnabled", "( userID: {0}, value: {1})", userID, value);

                // Reads "EnableForwardings" from the user profile, with 1 as the fallback. Only an
                // explicit Disabled value blocks the change.
                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                        SMessageResources.SWsServerUserDoesntHaveValidUserContext,
                            RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }

                // The detector is created before the write, so it holds the forwarding state from
                // before the change.
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetDefaultForwardingEnabled(userID, value);

                // DetectChanges compares with the new state and returns the current forwarding
                // destinations used below.
                TForwardingConfig destinations = detect.DetectChanges(userID);
                ClassTrace.TraceInfo("SetDefaultForwardingEnabled", "Presence data changed PresenceManager will be informed");

                // The update message, the phonebook dirty flag and the user-data sync all follow
                // the default forwarding change.
                SyncManager.EnqueueSendUpdateMessage();
                RenviLix.Server.PhonebookManager.PhonebookManager.SetDirty(false);
                // Default forwarding counts as active when DefaultFwd is above 0, and a null
                // forwarding number is sent as an empty string.
                SyncManager.AddAction(new SyncManager.UpdateUserDataAction(destinations.UserID, (LoginDeviceType) destinations.LoginDeviceType,
                           (destinations.DefaultFwd.GetValueOrDefault() > 0), destinations.DefaultFwdNum ?? string.Empty));

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetDefaultForwardingEnabled", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetDefaultForwardingEnabled", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetDefaultForwardingNumber(int userID, String number)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetDefaultForwardingNumber");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.UpnpAdmin);

                StopWatch stop = new StopWatch();

                ClassTrace.TraceInfo("SetDefaultForwardingNumber", "( userID: {0}, number: {1})", userID, number);

                // The same EnableForwardings gate as in SetDefaultForwardingEnabled, checked after
                // the UpnpAdmin role.
                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                        SMessageResources.SWsServerUserDoesntHaveValidUserContext,
                        RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }


                // The state before the write is captured so that DetectChanges can report the
                // number change.
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetDefaultForwardingNumber(userID, number);

                TForwardingConfig destinations = detect.DetectChanges(userID);
                ClassTrace.TraceInfo("SetDefaultForwardingEnabled", "Presence data changed PresenceManager will be informed");

                // Changing the default number triggers the same sync and phonebook steps as
                // toggling default forwarding.
                SyncManager.EnqueueSendUpdateMessage();
                RenviLix.Server.PhonebookManager.PhonebookManager.SetDirty(false);
                SyncManager.AddAction(new SyncManager.UpdateUserDataAction(destinations.UserID, (LoginDeviceType) destinations.LoginDeviceType,
                        (destinations.DefaultFwd.GetValueOrDefault() > 0), destinations.DefaultFwdNum ?? string.Empty));

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetDefaultForwardingNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetDefaultForwardingNumber", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetForwardOnBusyEnabled(int userID, bool value)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardOnBusyEnabled");

                StopWatch stop = new StopWatch();

                ClassTrace.TraceInfo("SetForwardOnBusyEnabled", "( userID: {0}, value: {1})", userID, value);

                // Unlike the default-forwarding setters, the busy and no-answer setters accept the
                // adminRoles set.
                CalleNex.AssertCallingPrincipalRole(adminRoles);

                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                        SMessageResources.SWsServerUserDoesntHaveValidUserContext, 
                        RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }

                // Before-state snapshot. The busy setting is not pushed through SyncManager, only
                // through change detection.
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetForwardOnBusyEnabled(userID, value);

                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetForwardOnBusyEnabled", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardOnBusyEnabled", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetForwardOnBusyNumber(int userID, String number)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardOnBusyNumber");

                StopWatch stop = new StopWatch();

                ClassTrace.TraceInfo("SetForwardOnBusyNumber", "( userID: {0}, number: {1})", userID, number);

                // Here the EnableForwardings check runs before the role assertion.
                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                        SMessageResources.SWsServerUserDoesntHaveValidUserContext,
                            RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);


                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetForwardOnBusyNumber(userID, number);

                // Change detection compares with the snapshot taken before SetForwardOnBusyNumber.
                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetForwardOnBusyNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardOnBusyNumber", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetForwardOnNoAnswerEnabled(int userID, bool value)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardOnNoAnswerEnabled");

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                StopWatch stop = new StopWatch();

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "( userID: {0}, value: {1})", userID, value);

                // Same profile gate. A Disabled value stops the call before any data is written.
                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                         SMessageResources.SWsServerUserDoesntHaveValidUserContext,
                            RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }

                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetForwardOnNoAnswerEnabled(userID, value);

                // Only change detection follows the no-answer toggle, with no SyncManager message.
                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetForwardOnNoAnswerEnabled", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardOnNoAnswerEnabled", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetForwardOnNoAnswerNumber(int userID, String number)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardOnNoAnswerNumber");

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                StopWatch stop = new StopWatch();

                ClassTrace.TraceInfo("SetForwardOnNoAnswerNumber", "( userID: {0}, number: {1})", userID, number);

                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                         SMessageResources.SWsServerUserDoesntHaveValidUserContext, 
                            RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }

                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                // The number is written unchanged. Change detection then reports it against the
                // earlier snapshot.
                iDM.SetForwardOnNoAnswerNumber(userID, number);


                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetForwardOnNoAnswerNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardOnNoAnswerNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetForwardOnNoAnswerTimeout(int userID, int timeout)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardOnNoAnswerTimeout");

                StopWatch stop = new StopWatch();

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerTimeout", "( userID: {0}, timeout: {1})", userID, timeout);

                if (BlobManager.GetUserProfileElementIntValue(userID, "EnableForwardings", 1) == (int) IpPbx.Web.Model.Enum.OperatingMode.Disabled)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UnknownUser,
                        SMessageResources.SWsServerUserDoesntHaveValidUserContext,
                            RenviLix.ChangeManagement.ObjectNames.GetUserName(userID));
                }

                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                // The timeout value is stored as given, with no range check.
                iDM.SetForwardOnNoAnswerTimeout(userID, timeout);

                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetForwardOnNoAnswerTimeout", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardOnNoAnswerTimeout", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
		
		
        public void SetForwardingConfig(int userID, ForwardingConfigParameters parameters)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardingConfig");

                StopWatch stop = new StopWatch();

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                ClassTrace.TraceInfo("SetForwardingConfig", "( userID: {0})", userID);

                // Uses the functional-permission check, so a missing permission lets the change
                // through after a warning.
                CheckForforwardingEnabled(userID);
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                var adapter = new MobileClientDataAdapter();
                var entity = adapter.GetForwardingEntity(userID);
                // The forwarding entity must exist, otherwise the user is reported as not found
                // and nothing is written.
                if (entity == null)
                {
                    throw new UserDbException(UserDbException.Err.UserNotFound, "User not found");
                }

                // Each boolean becomes the OperatingMode Enabled or Disabled value, stored as a
                // short. All seven fields are overwritten together.
                entity.DefaultFwd = (short)(parameters.DefaultForwardingEnabled ? (int)IpPbx.Web.Model.Enum.OperatingMode.Enabled : (int)IpPbx.Web.Model.Enum.OperatingMode.Disabled);
                entity.DefaultFwdNum = parameters.DefaultForwardingNumber;
                entity.FwdOnBusy = (short)(parameters.ForwardOnBusyEnabled ? (int)IpPbx.Web.Model.Enum.OperatingMode.Enabled : (int)IpPbx.Web.Model.Enum.OperatingMode.Disabled);
                entity.FwdOnBusyNumber = parameters.ForwardOnBusyNumber;
                entity.FwdOnNoAnswer = (short)(parameters.ForwardOnNoAnswerEnabled ? (int)IpPbx.Web.Model.Enum.OperatingMode.Enabled : (int)IpPbx.Web.Model.Enum.OperatingMode.Disabled);
                entity.FwdOnNoAnswerNumber = parameters.ForwardOnNoAnswerNumber;
                entity.FwdOnNoAnswerTimeout = parameters.ForwardOnNoAnswerTimeout;

                // The whole entity is written back in one call, and change detection then compares
                // it with the snapshot.
                adapter.PutForwardingEntity(userID, entity);

                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardingConfig", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (SSecurityAccessException ex)
            {
                ClassTrace.TraceWarning("SetForwardOnNoAnswerTimeout", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardOnNoAnswerTimeout", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetVoiceMailFile(int userID, String voiceMailFile)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetVoiceMailFile");

                StopWatch stop = new StopWatch();

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                // Voicemail settings reuse the forwarding change detector around the write, with
                // no EnableForwardings gate.
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetVoiceMailFile(userID, voiceMailFile);

                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetVoiceMailFile", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetVoiceMailRecLen(int userID, int voiceMailRecLen)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetVoiceMailRecLen");

                StopWatch stop = new StopWatch();

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                // Same detector bracket for the recording length, stored without range checks.
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetVoiceMailRecLen(userID, voiceMailRecLen);

                detect.DetectChanges(userID);

                ClassTrace.TraceInfo("SetForwardOnNoAnswerEnabled", "done in {0} ms", stop.Stop().TotalMilliseconds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetVoiceMailRecLen", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetEmailAddress(int userID, String emailAddress)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetEmailAddress");
                CalleNex.AssertCallingPrincipalRole(adminRoles);

                // The email address is bracketed by the forwarding change detector in the same
                // way.
                ForwardingChangeDetection detect = new ForwardingChangeDetection(userID);

                DMIppbxServer iDM = new DMIppbxServer();
                iDM.SetEmailAddress(userID, emailAddress);

                detect.DetectChanges(userID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetEmailAddress", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetObleRoPin(int userID, String pin)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetObleRoPin");

                CalleNex.AssertCallingPrincipalRole(adminRoles);

                DMIppbxServer iDM = new DMIppbxServer();
                // The PIN is written directly, with no change detection or change log.
                iDM.SetObleRoPin(userID, pin);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetObleRoPin", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public LanvaNex.Datamanager.IpPbxServer.Group[] GetAllGroups()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllGroups");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer iDM = new DMIppbxServer();

                // Returns every group as an array, after tracing the count.
                var retMemberships = iDM.GetAllGroups();

                ClassTrace.TraceInfo("GetAllGroups", "Returning {0} groups", retMemberships.Count);

                return retMemberships.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllGroups", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string[] GetThumbprints()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetThumbprints");
                // Only the CcServer or CcConfigAdmin roles may read thumbprints.
                CalleNex.AssertCallingPrincipalRole(new[] { BuildInRoles.CcServer, BuildInRoles.CcConfigAdmin });

                var dataManager = new DMUser();
                var adapter  = new RemoteConnectorDataAdapter();

                // The user thumbprints from the database are combined with the client
                // certificate's thumbprint, which is added only when it is not empty.
                var thumbprints = dataManager.GetThumbprints();
                var fromCert = adapter.GetClientTumbprint();
                if (!string.IsNullOrEmpty(fromCert)) thumbprints.Add(fromCert);
                return thumbprints.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetThumbprints", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool GetRootAndServerCertificate(out string Certificates)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetRootAndServerCertificate");

                // Requires the GuestWithPassword role, checked as a single role rather than as a
                // set.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.GuestWithPassword);

                var adapter = new RemoteConnectorDataAdapter();
                var result = adapter.GetRootAndServerCertificate(out Certificates);

                // A false result is logged as an error but returned normally, with the out string
                // as the adapter set it.
                if (!result) ClassTrace.TraceError("GetRootAndServerCertificate", "Could not get root/server certificate!");
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRootAndServerCertificate", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<SipCredentials> GetAllSipCredentials()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllSipCredentials");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The test hook fires before the credentials are loaded.
                InvokeTestAction();
                var adapter = new UserDataAdapter();
                return adapter.GetSipCredentials();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllSipCredentials", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<SipCredentials> GetUserSipCredentials(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserSipCredentials");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new UserDataAdapter();
                // Credentials for one user, read through the same adapter as the full list.
                return adapter.GetUserSipCredentials(userId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserSipCredentials", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<DcfDeviceInfo> GetDcfDeviceInfos()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetDcfDeviceInfos");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new DcfDataAdapter();
                // A null user filter asks the adapter for the device infos of every user.
                return adapter.GetDcfDeviceInfos(null);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDcfDeviceInfos", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<DcfDeviceInfo> GetDcfDeviceInfosByUserId(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetDcfDeviceInfosByUserId");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new DcfDataAdapter();
                // The same adapter call, restricted to the given user ID.
                return adapter.GetDcfDeviceInfos(userId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDcfDeviceInfosByUserId", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetDcfRegisterFailedContent(string macAddress)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetDcfRegisterFailedContent");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var dataAdapter = new DcfDataAdapter();

                string fixedMacAddress;

                // A MAC that cannot be parsed from hex gives an empty response, not a fault.
                if (!MacAddress.TryParseFromHexString(macAddress, out fixedMacAddress)) return "";

                // The phone registered under the normalized MAC is looked up, and its PhoneID is
                // matched against the generic vendor device types.
                var userDeviceEntry = dataAdapter.GetUserPhoneDevice(fixedMacAddress);
                var vendorDeviceInfo = RenviLix.Server.SystemPhones.Provisioning.GetAllGenericVendorDeviceInfos().FirstOrDefault(x => x.DeviceTypeId == userDeviceEntry.PhoneID);

                // Only devices of one specific vendor get a text screen, and all others receive an
                // empty string.
                if (vendorDeviceInfo == null || !vendorDeviceInfo.VendorName.Equals("Yealink"))
                    return "";

                // The localized login-failed text is used as both the screen title and the body.
                var text = SResourceManager.Localize(SStringResources.LoginFailed);

                return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                    "<YealinkIPPhoneTextScreen Beep=\"no\"defaultInfex=\"2\"Timeout=\"90\"LockIn=\"no\">" +
                    "<Title wrap=\"yes\">" + text + "</Title>" +
                    "<Text>" + text + "</Text>" +
                    "<MenuItem><SoftKey index=\"1\"><URI>SoftKey:Exit</URI></SoftKey></MenuItem>" +
                    "</YealinkIPPhoneTextScreen>";
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDcfDeviceInfosByUserId", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<UserSoftwareDevice> GetUserSoftwareDevices(int? userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserSoftwareDevices");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new UserDataAdapter();
                // A null userId is passed through to the adapter unchanged.
                return adapter.GetUserSoftwareDevices(userId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserSoftwareDevices", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool PutUserSoftwareDevice(UserSoftwareDevice device)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "PutUserSoftwareDevice");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new UserDataAdapter();
                // Returns the adapter's success flag for storing the device.
                return adapter.PutUserSoftwareDevice(device);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("PutUserSoftwareDevice", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<UserEntryUaCsta> GetUserEntriesUaCsta()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserEntriesUaCsta");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The test hook fires before the UA-CSTA infos are loaded.
                InvokeTestAction();
                var adapter = new UserDataAdapter();
                return adapter.GetUaCstaInfos();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserEntriesUaCsta", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public UserEntryUaCsta GetUserEntryUaCstaByUserId(int userId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserEntryUaCstaByUserId");

                ClassTrace.TraceInfo("GetUserEntryUaCstaByUserId", "(UserId: {0})", userId);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new UserDataAdapter();
                // Returns the first matching entry, or null when the user has none.
                return adapter.GetUaCstaInfos(userId).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserEntryUaCstaByUserId", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ServerType GetCurrentServerType()
        {
            // Reads the server type from global config with 0 as the fallback, and casts it to
            // ServerType. There is no role check or fault wrapping, so exceptions propagate as
            // they are.
            return (ServerType) new DMGlobalConfig().ReadGlobalConfigItem("Server", "Licensing", "ServerType", 0, false);
        }

        public void WriteCallDetailRecords(ICollection<CallDetailRecord> records)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "WriteCDRs");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Records are handed over one at a time. If one fails, the earlier ones are
                // already enqueued while the caller still gets a fault.
                foreach (var record in records)
                {
                    CallDetailRecords.AddCallDetailRecord(record);
                }

                ClassTrace.TraceInfo("WriteCDRs", "records enqueued: {0}", records.Count);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("WriteCDRs", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public CallDetailRecordFileMetaData GetCallDetailRecordFileMetaData()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCdrFileMetaData");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Metadata kept by the adapter takes precedence. Only if it is missing is it
                // seeded from the global config columns.
                var adapter = new CdrDataAdapter();
                var result = adapter.GetCallDetailRecordFileMetaData();
                if (result != null)
                    return result;

                result = new CallDetailRecordFileMetaData();
                var dataManager = new DMGlobalConfig();
                DataSetGlobalConfig ds = new DataSetGlobalConfig();
                dataManager.fillDataSet(ref ds);
                if (ds.GlobalConfig.Count > 0)
                {
                    // ToFileTime treats the stored value as local time, and FromFileTimeUtc turns
                    // it into UTC. For example, 10:00 local on a UTC+2 server becomes 08:00 UTC.
                    if (!ds.GlobalConfig[0].IsCDRFileRotationLastWriteNull())
                        result.CdrFileRotationLastWrite = DateTime.FromFileTimeUtc(ds.GlobalConfig[0].CDRFileRotationLastWrite.ToFileTime());
                    if (!ds.GlobalConfig[0].IsCDRFileRotationPostfixNull())
                        result.CdrFileRotationPostfix = DateTime.FromFileTimeUtc(ds.GlobalConfig[0].CDRFileRotationPostfix.ToFileTime());
                    // The last CDR file ID is copied only when the column is not null.
                    if (!ds.GlobalConfig[0].IsLastCDRFileIdNull())
                        result.LastCdrFileId = ds.GlobalConfig[0].LastCDRFileId;
                }
                // The seeded metadata is stored through the adapter, so later calls take the first
                // branch. What the adapter returns is passed back.
                result = adapter.AddCallDetailRecordFileMetaData(result);
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCdrFileMetaData", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void SetCallDetailRecordFileMetaData(CallDetailRecordFileMetaData data)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "PutCdrFileMetaData");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new CdrDataAdapter();
                // Stores the caller's metadata unchanged, with no validation here.
                adapter.SetCallDetailRecordFileMetaData(data);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCdrFileMetaData", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
    }
}
