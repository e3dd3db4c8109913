/*
 * Exposes presence management to a COM host by translating each call into work on the shared
 * PresenceManager singleton, TrunkDeviceManager, SyncMessageManager and WCFManager. Init must
 * succeed first. It resets counters, validates the intersite subscription manager object, starts
 * the WCF service, records the master/standalone role, tells CDS the server is running and starts
 * the sync message manager. Device registrations and speaking-state changes are not applied
 * directly: they are queued as action objects, mostly with delay, on a presentity's site manager
 * or on SyncMessageManager. Queries read a presentity context, and some check signal relations.
 * Exceptions are reported to COM as E_INVALIDARG or E_FAIL.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Config;

using IpPbxPresMgr.Config;
using IpPbxPresMgr.SyncManagement;

using IpPbxPresMgr.WCFFacades;
using IpPbxPresMgr.PresentityManagement;
using IpPbxPresMgr.PresentityManagement.ActionItems;

using IpPbxPresMgr.WCFPresMgrFacade;

namespace IpPbxPresMgr
{

    [ComVisible(true), Guid("f8e555cf-4c00-11d3-80bc-00105a653379"), ProgId("IpPbxPresMgr.PresenceManagerImpl")]
    public partial class PresenceManagerImpl : IPresenceManager
    {
        #region Public Interface of Presence Manager

        #region Management

        #region Init
        /// <summary>
        /// Only delegates to the performance counter manager and passes bReplace through; there is
        /// no COMException wrapping here, so whatever it throws reaches the COM caller unchanged.
        /// </summary>
        public bool Setup(bool bReplace)
        {
            // The boolean result is returned as is, so a false from the counter manager is the
            // caller's only sign of failure.
            return SPerformanceCounterManager.Setup(bReplace);
        }
        /// <summary>
        /// Must be called before the presentity and device methods. The steps run in a fixed order:
        /// WCF service, role flag, CDS notification, sync manager. Any failing step ends Init with
        /// an exception rather than a false return, so a true result means every step completed.
        /// </summary>
        public bool Init(object cIntersiteSubscriptionManagerDisp, bool bIsMasterOrStandalone)
        {
            ClassTrace.Trace("Init", "()");
            try
            {
                // Counters are cleared before argument validation, so even a call rejected for a
                // bad argument leaves the counters at zero.
                PresenceManager.ResetAllCounters();

                // These COMExceptions are thrown inside the outer try but pass through the catch
                // (COMException) clause unchanged, so the caller receives E_INVALIDARG rather than
                // E_FAIL.
                if (cIntersiteSubscriptionManagerDisp == null)
                {
                    throw new COMException("Argument cIntersiteSubscriptionManager is null", Hresult.E_INVALIDARG);
                }
                // A non-null object of any other COM or managed type fails this check and is
                // rejected the same way as null.
                if ((cIntersiteSubscriptionManagerDisp is IpPbxPresMgrSubs.IIntersiteSubscriptionManager) == false)
                {
                    throw new COMException("Argument cIntersiteSubscriptionManager is from invalid type", Hresult.E_INVALIDARG);
                }
                IpPbxPresMgrSubs.IIntersiteSubscriptionManager cIntersiteSubscriptionManager =
                    (IpPbxPresMgrSubs.IIntersiteSubscriptionManager)cIntersiteSubscriptionManagerDisp;


                try
                {
                    // The WCF host is started before CDS is told the server runs, so the service
                    // endpoint is already listening when CDS learns of it.
                    WCFManager.Start();
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("Init", "Failed starting WCF Service: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e);
                    }
                    // The rethrown exception is not a COMException, so the outer general catch
                    // wraps it as E_FAIL.
                    throw;
                }

                // Recorded on the shared manager before the sync manager starts. SetActiveState
                // later reads this flag when it queues the IFB state action.
                PresenceManager.GetPresentitiyManager().IsMasterOrStandalone = bIsMasterOrStandalone;

                try
                {
                    ClassTrace.TraceInfo("Init", "Sending server started...started.");
                    // A new facade client is obtained for this notification. Marking the server as
                    // running and resetting the device lists happen in that order, the reverse of
                    // Stop.
                    WCFPresenceManagerFacadeClient wcfClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    wcfClient.SetIpPbxSrvRunningState(true);
                    wcfClient.ResetDeviceLists();
                    ClassTrace.TraceInfo("Init", "Sending server started...done.");
                    wcfClient.Close();
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("Init", "Failed Sending running state with {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e);
                    }
                    // A failure here ends Init before SyncMessageManager is started.
                    throw;
                }

                try
                {
                    ClassTrace.TraceInfo("Init", "Starting SyncMessageManager...");
                    // Started last, after CDS has reset its device lists.
                    SyncMessageManager.Start();
                    ClassTrace.TraceInfo("Init", "Starting SyncMessageManager...done");
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("Init", "Failed starting SyncMessageManager with {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e);
                    }
                    throw;
                }

                ClassTrace.TraceInfo("Init", "() done, returning true");
                return true;
            }
            catch (COMException)
            {
                // Keeps the HRESULT already chosen, for example E_INVALIDARG from the argument
                // checks above.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure becomes E_FAIL with a message built from the type name,
                // message and stack trace, e.g. "Exception: InvalidOperationException with
                // <message> at <stack>". The same format is used by every method below.
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region Shut down
        /// <summary>
        /// Best-effort shutdown. A failure to notify CDS is only traced as a warning, and the local
        /// components are stopped afterwards in every case. Nothing is rethrown from the
        /// notification step.
        /// </summary>
        public void Stop()
        {
            ClassTrace.TraceInfo("Stop", "()");
            try
            {
                // The facade is requested with the flag set to true here, unlike the call in Init.
                WCFPresenceManagerFacadeClient wcfClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS(true);
                // Device lists are reset before the running state is cleared, the opposite order
                // to Init.
                wcfClient.ResetDeviceLists();
                wcfClient.SetIpPbxSrvRunningState(false);
                wcfClient.Close();
                ClassTrace.TraceInfo("Stop", "CDS notified");
            }
            catch (Exception e)
            {
                ClassTrace.TraceWarning("Stop", "Notify CDS failed:", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
            }
            // The WCF service is stopped first, then counters, the presentity manager and finally
            // the sync manager.
            WCFManager.Stop();
            PresenceManager.ResetAllCounters();
            PresenceManager.GetPresentitiyManager().Stop();
            SyncMessageManager.Stop();
            ClassTrace.TraceInfo("Stop", "() done");
        }
        #endregion

        #endregion

        #region Trunk Devices

        /// <summary>
        /// Registers a trunk device in two stages. TrunkDeviceManager is updated synchronously,
        /// then a delayed action is queued for SyncMessageManager that carries a TTrunkDevice
        /// record to CDS.
        /// </summary>
        public void RegisterTrunkDevice(int iTrunkID, string strDeviceSessionID, string strIPAddress, int iDeviceType, string strVersionString, string MacAddress, long iLoginTimeUTC)
        {
            // The login time is a Windows file time: 100-nanosecond ticks since the file-time
            // epoch, so 36000000000 is one hour after that epoch. This conversion runs before the
            // try block. An out-of-range value, such as a negative one, therefore raises
            // ArgumentOutOfRangeException here without COMException wrapping.
            ClassTrace.TraceInfo("RegisterTrunkDevice", "({0},{1},{2},{3},{4},{5})", iTrunkID, strDeviceSessionID, strIPAddress, strVersionString, MacAddress, DateTime.FromFileTimeUtc(iLoginTimeUTC));
            try
            {
                TrunkDeviceManager.RegisterTrunkDevice(strDeviceSessionID,
                                                       iTrunkID, strIPAddress,
                                                       strVersionString,
                                                       DateTime.FromFileTimeUtc(iLoginTimeUTC));

                // The record is filled separately from the local registration and is handed to the
                // action, which sends it later.
                TTrunkDevice cNewTrunkDevice = new TTrunkDevice();
                cNewTrunkDevice.m_iTrunkID = iTrunkID;
                cNewTrunkDevice.m_dLoginTime = DateTime.FromFileTimeUtc(iLoginTimeUTC);
                cNewTrunkDevice.m_sIPAddress = strIPAddress;
                cNewTrunkDevice.m_sVersion = strVersionString;
                // Keyed by the device session ID; the record itself holds the trunk ID, login
                // time, IP address and version.
                SyncMessageManager.AddActionWithDelay(new AddTrunkDeviceToCDSAction(strDeviceSessionID, cNewTrunkDevice));
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }

        public void UnregisterTrunkDevice(int iTrunkID, string sDeviceSessionID)
        {
            ClassTrace.TraceInfo("UnregisterTrunkDevice", "()");
            try
            {
                TrunkDeviceManager.GetTrunkDevice(sDeviceSessionID, iTrunkID);

                // The result only selects the trace line. The CDS removal below is queued whether
                // or not the local unregistration succeeded.
                if (TrunkDeviceManager.UnregisterTrunkDevice(sDeviceSessionID, iTrunkID))
                {
                    ClassTrace.TraceInfo("UnregisterTrunkDevice", "Succeeded");
                }
                else
                {
                    ClassTrace.TraceWarning("UnregisterTrunkDevice", "Failed");
                }                
                // Queued with delay on SyncMessageManager, like the add action in
                // RegisterTrunkDevice.
                SyncMessageManager.AddActionWithDelay(new RemoveTrunkDeviceToFromCDSAction(iTrunkID, sDeviceSessionID));
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }

        #endregion

        #region Presentity

        #region SpeakingState
        /// <summary>
        /// Looks up the user with Guid.Empty as the first key. The device GUID is turned into its
        /// string form and used as the device session key, so this queues the same action as
        /// SetSpeakingState2. The integer state is cast to SimpleUserCallState without a range
        /// check, so any int value is passed on.
        /// </summary>
        public void SetSpeakingState(int iUserID, Guid gDeviceInfoID, int iSpeakingState)
        {
            ClassTrace.TraceInfo("SetSpeakingState", "({0},{1},{2})", iUserID, gDeviceInfoID, iSpeakingState);
            try
            {
                // There is no null check here, unlike the query methods. If no presentity is
                // found, the dereference below throws and the caller gets E_FAIL.
                PresentitiyContext cPresentity = PresenceManager.GetPresentitiyManager().GetPresentityContext(Guid.Empty, iUserID);

                // The change is queued with delay on the presentity's own site manager, not
                // applied before the method returns.
                cPresentity.PresentitiySiteManager.AddActionWithDelay(new SetSpeakingStateAction(cPresentity, gDeviceInfoID.ToString(), (SimpleUserCallState)iSpeakingState));
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region GetBusyState
        /// <summary>
        /// Returns the presentity's busy status for one of its internal numbers. A stopped manager
        /// raises a SystemException that ends up as E_FAIL. An unknown user ID raises an
        /// ArgumentException that is reported as E_INVALIDARG.
        /// </summary>
        public BusyStatus GetBusyState(int iUserID, string sInternalNumber)
        {
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    // SystemException is not an ArgumentException, so it skips the E_INVALIDARG
                    // clause and is wrapped by the general catch.
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(Guid.Empty, iUserID);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by id: {0}", iUserID));
                }

                return cPresentity.GetBusyStatus(sInternalNumber);
            }
            catch (COMException)
            {
                ClassTrace.TraceError("GetSimpleUserState", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                // Only the message is kept, and the HRESULT marks the input as invalid.
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSimpleUserState", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region IsDeviceInStateAvailable
        /// <summary>
        /// Follows the same stop check, lookup and error mapping as GetBusyState, then asks the
        /// presentity whether the device with the given session ID is in the available state.
        /// </summary>
        public bool IsDeviceInStateAvailable(int iUserID, string sSessionID)
        {
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(Guid.Empty, iUserID);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by id: {0}", iUserID));
                }

                return cPresentity.IsDeviceInStateAvailable(sSessionID);
            }
            catch (COMException)
            {
                ClassTrace.TraceError("IsDeviceInStateAvailable", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("IsDeviceInStateAvailable", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region GetSimpleUserState
        /// <summary>
        /// Resolves the presentity by name or number instead of by user ID. It returns its last
        /// status, alerting included, as a plain int, and performs no authorization check.
        /// GetSimpleUserStateWithAuthorization adds that check.
        /// </summary>
        public int GetSimpleUserState(string sNameOrNumber)
        {
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(sNameOrNumber);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by number or name: {0}", sNameOrNumber));
                }

                // The enum value is cast to int for the COM interface.
                return (int)cPresentity.LastUserStatusInclAlerting;
            }
            catch (COMException)
            {
                ClassTrace.TraceError("GetSimpleUserState", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSimpleUserState", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region GetFreeStatusText
        /// <summary>
        /// Returns the away text only when the requesting user may receive status from the queried
        /// user. If the relation is missing, the result is an empty string rather than an error, so
        /// callers cannot tell "not allowed" from an empty text.
        /// </summary>
        public string GetFreeStatusText(int iRequestingUserID, string sNameOrNumber)
        {
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(sNameOrNumber);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by number or name: {0}", sNameOrNumber));
                }

                EntityID cUserThatIsBeeingQueried = cPresentity.GetEntityID();
                // The requester is always placed on the local site's ID, so a user ID is
                // interpreted as a local user.
                EntityID cRequestingUser = new EntityID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID, iRequestingUserID);
                // Argument order matters: A is the receiver (the requester) and B is the source
                // (the queried user).
                if (cPresenceManager.SignalRelationManager.IsUserAAllowedToReceiveStatusFromUserB(cRequestingUser, cUserThatIsBeeingQueried, SignalType.Status) == false)
                {
                    ClassTrace.TraceInfo("GetFreeStatusText", "No Status signalling from user {0} to user {1} configured", cUserThatIsBeeingQueried, cRequestingUser);
                    return string.Empty;
                }

                return cPresentity.GetAwayText();
            }
            catch (COMException)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }

        /// <summary>
        /// Same lookup and error mapping as GetFreeStatusText, but without the signal relation
        /// check, so the away text is returned to any caller.
        /// </summary>
        public string GetUserFreeStatusTextByNameOrNumber(string sNameOrNumber)
        {
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(sNameOrNumber);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by number or name: {0}", sNameOrNumber));
                }

                return cPresentity.GetAwayText();
            }
            catch (COMException)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }

        /// <summary>
        /// Looks the user up by ID with Guid.Empty instead of by name or number. Like the
        /// name-or-number variant, it applies no authorization check.
        /// </summary>
        public string GetUserFreeStatusTextByUserID(int iUserID)
        {
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(Guid.Empty, iUserID);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by id: {0}", iUserID));
                }

                return cPresentity.GetAwayText();
            }
            catch (COMException)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetFreeStatusText", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region SetActive
        /// <summary>
        /// Switches the manager between the active and inactive state. The CDS configuration step
        /// and the WCF state change each trace their failures and swallow them, so the method
        /// carries on and always queues the IFB state action. Only failures outside those inner
        /// blocks reach the caller as COMException.
        /// </summary>
        public void SetActiveState(bool bIsActiveState)
        {
            try
            {
                ClassTrace.TraceInfo("SetActiveState", "({0})", bIsActiveState);
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                // When activating, the configuration is read from CDS and applied before the
                // device lists are reset. If reading fails, the manager keeps whatever
                // configuration it already had and activation continues.
                if (bIsActiveState == true)
                {
                    IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration cConfig = null;
                    try
                    {
                        using (WCFPresenceManagerFacadeClient wcfPresenceManager = ConnectionFactory.GetPresencePresMgrFacadeFromCDS(true))
                        {
                            cConfig = wcfPresenceManager.ReadConfiguration();
                            cPresenceManager.InitWithConfigurationFromCDS(cConfig);
                            ClassTrace.TraceInfo("SetActiveState", "Reading Configuration from CDS...done.");
                            wcfPresenceManager.ResetDeviceLists();
                        }
                        ClassTrace.TraceInfo("SetActiveState", "True, Resetting Device Lists in CDS done");
                    }
                    catch (Exception e)
                    {
                        ClassTrace.TraceError("SetActiveState", "Reading Configuration failed with:", e.Message);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceException(e);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // When deactivating, no configuration is read; only the device lists in
                        // CDS are reset.
                        using (WCFPresenceManagerFacadeClient wcfPresenceManager = ConnectionFactory.GetPresencePresMgrFacadeFromCDS(true))
                        {
                            wcfPresenceManager.ResetDeviceLists();
                            wcfPresenceManager.Close();

                            ClassTrace.TraceInfo("SetActiveState", "False, Resetting Device Lists in CDS done");
                        }
                    }
                    catch (Exception e)
                    {
                        ClassTrace.TraceError("SetActiveState", "Reading Configuration failed with:", e.Message);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceException(e);
                        }
                    }
                }

                try
                {
                    // Runs for both states and after the CDS step, so the WCF service changes
                    // state even when CDS could not be reached.
                    WCFManager.SetActivStatus(bIsActiveState);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("SetActiveState", "Setting WCF Service state failed with {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e);
                    }
                }

                // Queued with AddAction, not AddActionWithDelay. It carries the master/standalone
                // flag set in Init together with the new active state.
                SyncMessageManager.AddAction(new SetIFBStateAction(cPresenceManager.IsMasterOrStandalone, bIsActiveState));
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetActiveState", "Setting WCF Service state failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(
                    string.Format("Exception: {0} with {1} at {2}", 
                    e.GetType().Name, e.Message, e.StackTrace), 
                    Hresult.E_FAIL);
            }
        }
        #endregion

        #region GetSiteSubscriptionManager
        /// <summary>
        /// Hands out the single static SiteSubscriptionManagerImpl, so every caller and every
        /// instance of this class receives the same object.
        /// </summary>
        public void GetSiteSubscriptionManager(out object iSiteSubscriptionManager)
        {
            ClassTrace.TraceInfo("GetSiteSubscriptionManager", "()");
            try
            {
                iSiteSubscriptionManager = mc_cSiteSubscriptionManager;
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region IsDirectCallAllowedToUser
        /// <summary>
        /// Answers whether the caller may receive status from the target user. Any failure inside,
        /// including a user ID with no presentity, yields false instead of an error. The Stopped
        /// flag is not checked here.
        /// </summary>
        public bool IsDirectCallAllowedToUser(int iFromUserID, int iToUserID)
        {
            ClassTrace.TraceInfo("IsDirectCallAllowedToUser", "({0},{1})", iFromUserID, iToUserID);
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                try
                {
                    // Both users are resolved by ID with Guid.Empty. If either lookup yields null,
                    // the GetEntityID call throws and the inner catch turns that into false.
                    PresentitiyContext FromPresentity = cPresenceManager.GetPresentityContext(Guid.Empty, iFromUserID);
                    PresentitiyContext ToPresentity = cPresenceManager.GetPresentityContext(Guid.Empty, iToUserID);

                    // The calling user is A, the receiver, and the target is B, the source. The
                    // relation is checked in that one direction only.
                    bool bResult = 
                        cPresenceManager.SignalRelationManager.IsUserAAllowedToReceiveStatusFromUserB(FromPresentity.GetEntityID(), ToPresentity.GetEntityID(), SignalType.Status);

                    ClassTrace.TraceInfo("IsDirectCallAllowedToAddress", "Return {0}", bResult);

                    return bResult;
                }
                catch (Exception)
                {
                    // This swallows every exception from the lookup and the check. The outer catch
                    // clauses only see failures from obtaining the manager itself.
                    return false;
                }
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }

        }

        /// <summary>
        /// Works like IsDirectCallAllowedToUser, but the target is resolved by name or number. An
        /// unresolved target returns false through the null check, without an exception. An
        /// unresolved caller still throws and is turned into false by the inner catch.
        /// </summary>
        public bool IsDirectCallAllowedToAddress(int iFromUserID, string sNameOrNumber)
        {
            ClassTrace.TraceInfo("IsDirectCallAllowedToAddress", "({0},{1})", iFromUserID, sNameOrNumber);
            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                try
                {
                    bool bResult = false;
                    PresentitiyContext FromPresentity = cPresenceManager.GetPresentityContext(Guid.Empty, iFromUserID);
                    PresentitiyContext toPresentity = cPresenceManager.GetPresentityContext(sNameOrNumber);
                    if (toPresentity != null)
                    {
                        bResult = cPresenceManager.SignalRelationManager.IsUserAAllowedToReceiveStatusFromUserB(FromPresentity.GetEntityID(), toPresentity.GetEntityID(), SignalType.Status);
                    }

                    ClassTrace.TraceInfo("IsDirectCallAllowedToAddress", "Return {0}", bResult);

                    return bResult;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region GetSimpleUserStateWithAuthorization
        /// <summary>
        /// Combines GetSimpleUserState with the signal relation check from GetFreeStatusText. The
        /// status is returned only when the requesting local user may receive status from the
        /// queried user; otherwise the result is 0.
        /// </summary>
        public int GetSimpleUserStateWithAuthorization(int iRequestingUserID, string sNameOrNumber)
        {
            try
            {
                ClassTrace.TraceInfo("GetSimpleUserStateWithAuthorization", "({0},{1})", iRequestingUserID, sNameOrNumber);
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                PresentitiyContext cPresentity = cPresenceManager.GetPresentityContext(sNameOrNumber);
                if (cPresentity == null)
                {
                    throw new ArgumentException(string.Format("Presentity Context could not be found by number or name: {0}", sNameOrNumber));
                }

                EntityID cUserThatIsBeeingQueried = cPresentity.GetEntityID();
                // The requester is built on the local site's ID, as in GetFreeStatusText.
                EntityID cRequestingUser = new EntityID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID, iRequestingUserID);
                if (cPresenceManager.SignalRelationManager.IsUserAAllowedToReceiveStatusFromUserB(cRequestingUser, cUserThatIsBeeingQueried, SignalType.Status) == false)
                {
                    ClassTrace.TraceInfo("GetSimpleUserState", "No Status signalling from user {0} to user {1} configured", cUserThatIsBeeingQueried, cRequestingUser);
                    // A denied request returns 0 rather than raising an error.
                    return 0;
                }

                return (int)cPresentity.LastUserStatusInclAlerting;
            }
            catch (COMException)
            {
                ClassTrace.TraceError("GetSimpleUserState", "Failed");
                throw;
            }
            catch (ArgumentException e)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(e.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSimpleUserState", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region RegisterUserDevice

        /// <summary>
        /// Copies the parameters into a TUserDevice record and queues a delayed registration action
        /// on the user's site manager. The device type is stored as its integer value; the enum
        /// cast is only used to label the trace block. The login time is a Windows file time,
        /// converted inside the try, so an out-of-range value ends as E_FAIL.
        /// </summary>
        public void RegisterUserDevice(int iUserID,
            string strDeviceSessionID,
            string strDeviceName,
            string strIPAddress,
            string strPrivateIPAddress,
            int iDeviceType,
            string strVersion,
            string strMacAddress,
            bool bIsCTI,
            long iLoginTimeUTC,
            string strLanguage,
            string strOS,
            string strOSVersion,
            string strPlainUserAgent)
        {
            try
            {
                ClassTrace.TraceInfo("RegisterUserDevice", "({0},{1}...)", iUserID, strDeviceSessionID);
                DeviceType eDeviceType = (DeviceType)iDeviceType;
                // There is no null check. An unknown user ID throws on the site manager access
                // below and is reported as E_FAIL.
                PresentitiyContext cPresentity = PresenceManager.GetPresentitiyManager().GetPresentityContext(Guid.Empty, iUserID);

                TUserDevice cDevice = new TUserDevice();
                cDevice.m_bIsCTIMaster = bIsCTI;
                cDevice.m_dLoginTime = DateTime.FromFileTimeUtc(iLoginTimeUTC);
                cDevice.m_iDeviceType = iDeviceType;
                cDevice.m_iUserID = iUserID;
                cDevice.m_sIPAddress = strIPAddress;
                cDevice.m_sMacAddress = strMacAddress;
                cDevice.m_sVersion = strVersion;
                cDevice.m_sOS = strOS;
                cDevice.m_sOSVersion = strOSVersion;
                cDevice.m_sDeviceName = strDeviceName;
                cDevice.m_sLanguage = strLanguage;
                cDevice.m_sPrivateIPAddress = strPrivateIPAddress;
                cDevice.m_sPlainUserAgent = strPlainUserAgent;
                // The block trace is built only when info-level tracing is on, so Verbose() is not
                // called otherwise.
                if (ClassTrace.TraceSwitch.TraceInfo)
                {
                    STrace.WriteBlock(ClassTrace, TraceLevel.Info, cDevice.Verbose(eDeviceType.ToString()));
                }
                // The action receives the session ID separately from the record, so the
                // registration is keyed by that ID.
                cPresentity.PresentitiySiteManager.AddActionWithDelay(new RegisterUserDeviceAction(cPresentity, strDeviceSessionID, cDevice));
                // Clears only the local reference; the queued action keeps its own.
                cDevice = null;
            }
            catch (COMException)
            {
                ClassTrace.TraceError("RegisterUserDevice2", "Failed");
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RegisterUserDevice", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region UnregisterUserDevice5
        /// <summary>
        /// Queues a delayed unregistration for the session ID on the user's site manager, so the
        /// device is still registered when this returns. An unknown user ID ends as E_FAIL through
        /// the general catch.
        /// </summary>
        public void UnregisterUserDevice(int iUserID, string strDeviceSessionID)
        {
            try
            {
                // The format string swaps the arguments, so the user ID is printed first.
                ClassTrace.TraceInfo("UnregisterUserDevice2", "({1},{0})", strDeviceSessionID, iUserID);
                PresentitiyContext cPresentity = PresenceManager.GetPresentitiyManager().GetPresentityContext(Guid.Empty, iUserID);

                cPresentity.PresentitiySiteManager.AddActionWithDelay(new UnregisterUserDeviceAction(cPresentity, strDeviceSessionID));
            }
            catch (COMException)
            {
                ClassTrace.TraceError("UnregisterUserDevice2", "Failed");
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UnrregisterUserDevice2", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion

        #region SetSpeakingState5
        /// <summary>
        /// Same as SetSpeakingState, except the device is identified directly by its session ID
        /// string. The cast and trace run before the try; an int cast to an enum does not throw, so
        /// no input fails there.
        /// </summary>
        public void SetSpeakingState2(int iUserID, string strDeviceSessionID, int iSpeakingState)
        {
            SimpleUserCallState eSimpleUserCallState = (SimpleUserCallState)iSpeakingState;
            ClassTrace.TraceInfo("SetSpeakingState2", "({0},{1},{2})", iUserID, strDeviceSessionID, eSimpleUserCallState);
            try
            {
                PresentitiyContext cPresentity = PresenceManager.GetPresentitiyManager().GetPresentityContext(Guid.Empty, iUserID);

                cPresentity.PresentitiySiteManager.AddActionWithDelay(new SetSpeakingStateAction(cPresentity, strDeviceSessionID, eSimpleUserCallState));
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }
        #endregion
        #endregion
        #endregion

        #region Members
        /// <summary>
        /// Shared by all instances and created at type initialization. Every method traces through
        /// it under the presence manager module.
        /// </summary>
        static private STraceInfo ClassTrace = new STraceInfo(TraceModules.PresenceManager, typeof(PresenceManagerImpl));
        /// <summary>
        /// One instance per type, created at type initialization and returned unchanged by
        /// GetSiteSubscriptionManager.
        /// </summary>
        static private SiteSubscriptionManagerImpl mc_cSiteSubscriptionManager = new SiteSubscriptionManagerImpl();

        #endregion
    }
}
