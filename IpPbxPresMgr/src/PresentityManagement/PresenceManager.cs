/*
 * Holds the shared presence state of the process behind one lazily created instance. That state is
 * a site manager per site Guid, a map from addresses to presentity contexts, and subscriptions
 * indexed both by subscriber and by subscription id. Configuration from CDS enters through
 * InitWithConfigurationFromCDS, which resets everything and then adds sites and users. It also
 * enters through UpdateUserGroupSignalRelationConfig, which updates contexts in place, drops users
 * no longer listed and rebuilds the signalling relation manager. Each of the three collection
 * groups has its own lock object. Stop holds the site lock while it takes the subscription lock,
 * so code that needs both should take them in that order. Ten static performance counters are
 * created together by InitAllCounters.
 */
using IpPbxCDSSharedServiceLib;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Config;
using IpPbxPresMgrSubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxPresMgr.PresentityManagement
{
    /// <summary>
    /// class representing the presence manager splitted according to the sites
    /// </summary>
    class PresenceManager
    {
        #region Trace

        /// <summary>
        /// Trace source shared by every method here; the Verbose level of its switch decides
        /// whether exception details are dumped and what TraceToServer forwards.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PresentityManager, typeof(PresenceManager));
        #endregion

        #region singleton

        /// <summary>
        /// This is the singleton object
        /// </summary>
        private static PresenceManager ms_PresenceManager = null;

        #endregion

        #region clases variables
        /// <summary>
        /// Guards m_AddressList. Only GetPresentityContext(string) and the two
        /// SetPresentityContextAdressNumbers overloads take it. The string lookup lowercases the
        /// key while the setters store addresses unchanged, so an address is found only if it was
        /// stored in lower case.
        /// </summary>
        private object m_AdressListMutex = new object();
        /// <summary>
        /// all adresses/context mappped to a address
        /// </summary>
        private Dictionary<string, PresentitiyContext> m_AddressList;

        /// <summary>
        /// All site managers mapped to site id
        /// </summary>
        private Dictionary<System.Guid, PresentitiySiteManager> m_SiteManagerList;
        /// <summary>
        /// Guards m_SiteManagerList. Reset, Stop, ResendUserStatus and the site lookups hold it, so
        /// site managers are never added or enumerated concurrently.
        /// </summary>
        private object m_SiteManagerListMutex = new object();

        /// <summary>
        /// mapps posible subscribers to their subscriptions
        /// </summary>
        private Dictionary<QualilifiedEntityID, Dictionary<long, Subscription>> m_SubscriptionList;

        /// <summary>
        /// mapps subscription id to the subscriptions themselfes
        /// </summary>
        private Dictionary<long, Subscription> m_SubscriptionRefList;
        /// <summary>
        /// Guards both subscription dictionaries together. AddSubscription puts each subscription
        /// into both, keyed by its ID, so they must change under the same lock.
        /// </summary>
        private object m_SubscriptionListMutex = new object();

        /// <summary>
        /// indicates that the presence management is stopped
        /// </summary>
        private bool m_bStopped;

        #region new signalling relation checking

        /// <summary>
        /// Indicates if this site is master or stand alone
        /// </summary>
        private bool m_bIsMasterOrStandalone;

        /// <summary>
        /// object managing the sigrel auth
        /// </summary>
        private SigRelAuthManager m_cSigRelAuthManager;

        #endregion

        /// <summary>
        /// A instance of a intersite subscription manager
        /// </summary>
        private IIntersiteSubscriptionManager m_cIntersiteSubscriptionManager;

        #endregion

        #region accessor methods

        /// <summary>
        /// Get presentity manager object
        /// </summary>
        /// <returns>presentity manager</returns>
        public static PresenceManager GetPresentitiyManager()
        {
            // The instance is created on the first call and the same object is returned
            // afterwards. Reset and InitWithConfigurationFromCDS clear its state but never replace
            // the instance.
            if (ms_PresenceManager == null)
            {
                ms_PresenceManager = new PresenceManager();
            }

            return ms_PresenceManager;
        }

        /// <summary>
        /// true if this site is master or stand alone
        /// </summary>
        internal bool IsMasterOrStandalone
        {
            get
            {
                return m_bIsMasterOrStandalone;
            }
            set
            {
                m_bIsMasterOrStandalone = value;
            }
        }

        /// <summary>
        /// This property delivers access to the signal relation manager
        /// </summary>
        internal SigRelAuthManager SignalRelationManager
        {
            get
            {
                return m_cSigRelAuthManager;
            }
        }

        /// <summary>
        /// A instance of a intersite subscription manager
        /// </summary>
        internal IIntersiteSubscriptionManager cIntersiteSubscriptionManager
        {
            get
            {
                return m_cIntersiteSubscriptionManager;
            }
            set
            {
                m_cIntersiteSubscriptionManager = value;
            }
        }

        #endregion

        #region static methods



        /// <summary>
        /// Simple counter reset method
        /// </summary>
        internal static void ResetAllCounters()
        {
            // Creates the counters first if this is the first use, so the null checks below only
            // skip counters that failed to be created. Only the four count-style counters are
            // zeroed; the per-second rate counters are left as they are.
            InitAllCounters();

            ClassTrace.TraceInfo("ResetAllCounters", "()");

            if (ms_SiteCounter != null)
            {
                ms_SiteCounter.RawValue = 0;
            }
            if (ms_SubsCounter != null)
            {
                ms_SubsCounter.RawValue = 0;
            }
            if (ms_PresentityContextCounter != null)
            {
                ms_PresentityContextCounter.RawValue = 0;
            }
            if (ms_AllActivityQueueLengthCounter != null)
            {
                ms_AllActivityQueueLengthCounter.RawValue = 0;
            }
        }
        
        /// <summary>
        /// Counter fields are static and shared by every instance; they stay null until
        /// InitAllCounters runs, so each user checks for null before touching them.
        /// </summary>
        internal static System.Diagnostics.PerformanceCounter ms_SiteCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_SubsCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_SubsPerSecondsCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_NotifyPerSecondsCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_NotifyDataPerSecondsCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_PresentityContextCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_StatusChangesPerSecondCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_AllActivityQueueLengthCounter = null;
        internal static System.Diagnostics.PerformanceCounter ms_NotifyPhonebookStatePerSecond = null;
        internal static System.Diagnostics.PerformanceCounter ms_IntersiteNotifiesPerSecond = null;


        /// <summary>
        /// Creates all ten counters in one pass, using ms_SiteCounter as the marker that the pass
        /// already ran; later calls only trace "skipped".
        /// </summary>
        internal static void InitAllCounters()
        {

            // The product and file versions of the shared library and of this assembly are traced
            // on every call, including calls that skip counter creation.
            ClassTrace.Trace("***", "IpPbxCDSSharedServiceLib: PV:{0} FV:{1}\n", typeof(EntityID).Assembly.GetName().Version, FileVersionInfo.GetVersionInfo(typeof(EntityID).Assembly.Location).FileVersion);
            ClassTrace.Trace("***", "IpPbxPresMgr: PV:{0} FV:{1}\n", typeof(PresenceManager).Assembly.GetName().Version, FileVersionInfo.GetVersionInfo(typeof(PresenceManager).Assembly.Location).FileVersion);

            ClassTrace.TraceInfo("InitAllCounters", "()");
            if (ms_SiteCounter == null)
            {
                //We need to test counter creation if we delete it before the last worker closes
                //Also the check svc uses the counters
                //So there will always be someone initting the counters
                ms_SiteCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SiteCount, false);
                ms_SubsCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SubscriptionCount, false);
                ms_SubsPerSecondsCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SubscriptionCountPerSecond, false);
                ms_NotifyPerSecondsCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.NotifyCounterPerSeconds, false);
                ms_NotifyDataPerSecondsCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.NotifyDataCountPerSeconds, false);
                ms_PresentityContextCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.PresentityContextCount, false);
                ms_StatusChangesPerSecondCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.StateChangeCounterPerSecond, false);
                ms_AllActivityQueueLengthCounter = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.AllActionQueueLengthCounter, false);
                ms_NotifyPhonebookStatePerSecond = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.NotifyPhoneBookStatePerSecond, false);
                ms_IntersiteNotifiesPerSecond = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.IntersiteNotifyCounterPerSeconds, false);

                ClassTrace.TraceInfo("InitAllCounters", "() done");
            }
            else
            {
                ClassTrace.TraceInfo("InitAllCounters", "() skipped");
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public PresenceManager()
        {
            ClassTrace.TraceInfo("ctor", "()");

            // The initial capacities are only sizing hints; the dictionaries grow beyond them.
            m_AddressList = new Dictionary<string, PresentitiyContext>(1000);
            m_SiteManagerList = new Dictionary<Guid, PresentitiySiteManager>(10);

            // Zeroes counters only if InitAllCounters already ran. ms_SubsCounter is written
            // without its own check because it is created in the same pass as the two counters
            // tested here.
            if ((ms_SiteCounter != null) && (ms_PresentityContextCounter != null))
            {
                ms_SiteCounter.RawValue = 0;
                ms_SubsCounter.RawValue = 0;
                ms_PresentityContextCounter.RawValue = 0;
            }

            // Init my reference to the intersite subscription manager
            m_cIntersiteSubscriptionManager = null;

            m_SubscriptionList = new Dictionary<QualilifiedEntityID, Dictionary<long, Subscription>>(100);
            m_SubscriptionRefList = new Dictionary<long, Subscription>(200);

            m_bStopped = false;

            // Init my sigrel auth manager
            m_cSigRelAuthManager = new SigRelAuthManager();
        }

        /// <summary>
        /// Resets manager state to the state after the constructor
        /// </summary>
        public void Reset()
        {
            // Returns the manager to a freshly constructed state so InitWithConfigurationFromCDS
            // can load a full configuration on top of it.
            ClassTrace.TraceInfo("Reset", "()");

            try
            {
                lock (m_SiteManagerListMutex)
                {
                    foreach (PresentitiySiteManager manager in m_SiteManagerList.Values)
                    {
                        // Each site manager is stopped before it is cleared, so it no longer runs
                        // work against data that Clear is discarding.
                        manager.Stop();
                        manager.Clear();
                    }

                    // The static realm list maps integer site ids to Guids. After clearing it,
                    // GetGuidSiteID only resolves sites that AddSite registers again.
                    SipRealmList.Clear();

                    m_AddressList.Clear();
                    m_SiteManagerList.Clear();

                    // ResetAllCounters zeroes the site, subscription and context counters to match
                    // the now empty collections.
                    ResetAllCounters();

                    m_SubscriptionList.Clear();
                }
            }
            catch (Exception ex)
            {
                // The failure is traced and rethrown, so the caller sees a partially cleared state
                // plus the exception.
                ClassTrace.TraceError("Reset", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw;
            }
        }
        #endregion

        #region presentity contexts management

        /// <summary>
        /// Reads all presentity context ids from all context managers
        /// </summary>
        /// <returns>Alls presentity context ids</returns>
        private Dictionary<QualilifiedEntityID, QualilifiedEntityID> GetAllPresentityContextIds()
        {
            // Used as a set: each key maps to itself. Every site manager adds its context ids into
            // this one dictionary.
            Dictionary<QualilifiedEntityID, QualilifiedEntityID> cResult = new Dictionary<QualilifiedEntityID, QualilifiedEntityID>(200);

            lock (m_SiteManagerListMutex)
            {
                foreach (PresentitiySiteManager manager in m_SiteManagerList.Values)
                {
                    manager.GetAllPresentityContextIds(cResult);
                }
            }

            return cResult;
        }
        
        /// <summary>
        /// Ads a presentity context to the presentity repository of the presentity site manager
        /// </summary>
        /// <param name="context">context to be added</param>
        public void AddPresentityContext(PresentitiyContext context)
        {
            // Declared outside the try so the outer catch can undo the add on the site manager it
            // obtained.
            PresentitiySiteManager presentitiesSiteManager = null;

            try
            {
                ClassTrace.TraceInfo("AddPresentityContext", "({0},{1},{2})", context.iSiteID, context.Name, context.UserID);

                lock (m_SiteManagerListMutex)
                {
                    // A context for an unknown site Guid creates that site manager on demand and
                    // counts it. AddSite may later fill in its hosts and realm.
                    if (m_SiteManagerList.ContainsKey(context.gSiteID))
                    {
                        presentitiesSiteManager = m_SiteManagerList[context.gSiteID];
                    }
                    else
                    {
                        presentitiesSiteManager = new PresentitiySiteManager(this, context.gSiteID);
                        m_SiteManagerList.Add(context.gSiteID, presentitiesSiteManager);
                        if ((ms_SiteCounter != null))
                        {
                            ms_SiteCounter.Increment();
                        }
                    }
                }


                try
                {
                    // Failures of the site manager's Add are traced and swallowed here, so the
                    // caller is not told about them. The outer catch only handles failures while
                    // finding or creating the site manager.
                    presentitiesSiteManager.Add(this, context);
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("AddPresentityContext", "Failed with {0}", ex.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(ex, true);
                    }
                }

            }
            catch (Exception ex)
            {

                ClassTrace.TraceError("AddPresentityContext", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                // Rolls back by removing the user id from the site manager if one was obtained
                // before the failure, then rethrows.
                if (presentitiesSiteManager != null)
                {
                    presentitiesSiteManager.Remove(context.UserID);
                }

                throw;
            }

        }

        
        /// <summary>
        /// Tries to seek a presentity context in the presentity repository of the presentity site manager and removes it if possible
        /// </summary>
        /// <param name="context">presentity context to be removed</param>
        public void RemovePresentityContext(PresentitiyContext context)
        {
            PresentitiySiteManager presentitiesSiteManager = null;

            try
            {
                ClassTrace.TraceInfo("RemovePresentityContext", "({0},{1},{2})", context.iSiteID, context.Name, context.UserID);

                lock (m_SiteManagerListMutex)
                {
                    // Unlike AddPresentityContext, an unknown site is not created here. It raises
                    // ArgumentException, which the catch below traces and rethrows.
                    if (m_SiteManagerList.ContainsKey(context.gSiteID))
                    {
                        presentitiesSiteManager = m_SiteManagerList[context.gSiteID];
                    }
                    else
                    {
                        throw new ArgumentException("Site not found");
                    }
                }

                presentitiesSiteManager.Remove(context.UserID);
            }
            catch (Exception ex)
            {

                ClassTrace.TraceError("AddPresentityContext", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                // When Remove itself threw, this calls Remove again for the same user id before
                // rethrowing.
                if (presentitiesSiteManager != null)
                {
                    presentitiesSiteManager.Remove(context.UserID);
                }

                throw;
            }
        }

        /// <summary>
        /// Seeks either for an existing presnetiy context and changes the data or creates a new one
        /// </summary>
        /// <param name="iSiteID">reference site</param>
        /// <param name="UserID"> reference userid</param>
        /// <param name="Name">new name of the user</param>
        /// <param name="eLoginDeviceType">new logindevice of the user</param>
        /// <param name="bFwdToVoiceMail">new unconditionalfwdflag of the user</param>
        /// <param name="bFwdToNumber">new unconditionalfwdflag of the user</param>
        /// <param name="sFwdNum">new fwd number of the user</param>
        /// <param name="bAway"> bAway property</param>
        /// <param name="bDoNotDisturb"> bDoNotDisturb property</param>
        /// <param name="sAwayText">Text if bAway == true</param>
        /// <param name="dExpirationDate"> Date when bAway ends</param>
        /// <param name="sAppointmentText"> Description of the appointment </param>
        /// <param name="dAppointmentExpirationDate"> Date when the appointment expires</param>
        /// <returns>the found or created context</returns>
        public PresentitiyContext UpdatePresentityContext(
            int iSiteID,
            int UserID,
            string Name,
            LoginDeviceType eLoginDeviceType,
            bool bFwdToVoiceMail,
            bool bFwdToNumber,
            string sFwdNum,
            bool bAway,
            bool bDoNotDisturb,
            string sAwayText,
            DateTime dExpirationDate,
            string sAppointmentText,
            DateTime dAppointmentExpirationDate
            )
        {
            PresentitiySiteManager presentitiesSiteManager = null;
            PresentitiyContext context = null;

            try
            {

                lock (m_SiteManagerListMutex)
                {
                    // The integer site id is mapped to its Guid through the realm list; an unknown
                    // site gets a new site manager, as in AddPresentityContext.
                    if (m_SiteManagerList.ContainsKey(SipRealmList.GetGuidSiteID(iSiteID)))
                    {
                        presentitiesSiteManager = m_SiteManagerList[SipRealmList.GetGuidSiteID(iSiteID)];
                    }
                    else
                    {
                        presentitiesSiteManager = new PresentitiySiteManager(this, SipRealmList.GetGuidSiteID(iSiteID));
                        m_SiteManagerList.Add(SipRealmList.GetGuidSiteID(iSiteID), presentitiesSiteManager);
                        if ((ms_SiteCounter != null))
                        {
                            ms_SiteCounter.Increment();
                        }
                    }


                }

                // An existing context only receives name, login device and forwarding data. The
                // away, do not disturb, text and date arguments are used only when a new context
                // is created. For example, user 5 already present with bAway true passed in keeps
                // its current away state.
                if (presentitiesSiteManager.Contains(UserID))
                {
                    context = presentitiesSiteManager.Get(UserID);
                    context.UpdateConfigData(
                        Name,
                        eLoginDeviceType,
                        bFwdToVoiceMail,
                        bFwdToNumber,
                        sFwdNum);

                    ClassTrace.TraceVerbose("UpdatePresentityContext", "({0},{1},{2} updated)", iSiteID, Name, UserID);

                }
                else
                {
                    ClassTrace.TraceVerbose("UpdatePresentityContext", "({0},{1},{2} adding...)", iSiteID, Name, UserID);
                    context = new PresentitiyContext(
                        iSiteID,
                        UserID,
                        Name,
                        eLoginDeviceType,
                        sAwayText,
                        bFwdToVoiceMail,
                        bFwdToNumber,
                        sFwdNum,
                        bAway,
                        bDoNotDisturb,
                        dExpirationDate,
                        sAppointmentText,
                        dAppointmentExpirationDate);

                    // New contexts go through the site manager's Add with this manager passed in,
                    // the same path AddPresentityContext uses.
                    presentitiesSiteManager.Add(this, context);
                    ClassTrace.TraceVerbose("UpdatePresentityContext", "({0},{1},{2} added)", iSiteID, Name, UserID);
                }

                return context;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UpdatePresentityContext", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                // Removes the user from the site manager before rethrowing, so a failed create or
                // update does not leave the context registered.
                if (presentitiesSiteManager != null)
                {
                    presentitiesSiteManager.Remove(context.UserID);
                }

                throw;
            }
        }

        /// <summary>
        /// Initialises all presencemanagers with a sendallstatusactio
        /// </summary>
        public void EnqueueSendAllStatusInformationActions(int iPortID)
        {
            // Queues one SendAllStatusInformationAction per site manager with the given port id.
            // The work runs later from each manager's queue, not on this call.
            lock (m_SiteManagerListMutex)
            {
                foreach (PresentitiySiteManager manager in m_SiteManagerList.Values)
                {
                    manager.AddAction(new IpPbxPresMgr.PresentityManagement.ActionItems.SendAllStatusInformationAction(manager, iPortID));
                }
            }
        }
        #endregion

        #region sites management

        /// <summary>
        /// Add a new site to the repository
        /// </summary>
        /// <param name="site">site to be added</param>
        /// <param name="iLocalSiteID">the own  id of the site</param>
        public bool AddSite(
            TPresenceConfiguration.TIpPbxSite site,
            int iLocalSiteID)
        {
            PresentitiySiteManager presentitiesSiteManager = null;

            try
            {
                // Returns false instead of throwing, so one bad site in a configuration list does
                // not stop the remaining sites from being added.
                ClassTrace.TraceInfo("AddSite", "({0})", site.sServerHost);

                lock (m_SiteManagerListMutex)
                {
                    // A known site keeps its manager and contexts; only its master and standby
                    // hosts, SIP realm and integer id are refreshed from the configuration.
                    if (m_SiteManagerList.ContainsKey(site.gSiteID))
                    {
                        presentitiesSiteManager = m_SiteManagerList[site.gSiteID];

                        ClassTrace.TraceInfo("AddSite", "Found");

                        presentitiesSiteManager.FQDNMaster = site.sServerHost;
                        presentitiesSiteManager.FQDNStandby = site.sStandbyServerHost;
                        presentitiesSiteManager.SipRealm = site.sSipRealm;
                        presentitiesSiteManager.iSiteID = site.iSiteID;
                    }
                    else
                    {
                        presentitiesSiteManager = new PresentitiySiteManager(this, site.gSiteID);
                        presentitiesSiteManager.FQDNMaster = site.sServerHost;
                        presentitiesSiteManager.FQDNStandby = site.sStandbyServerHost;
                        presentitiesSiteManager.SipRealm = site.sSipRealm;
                        presentitiesSiteManager.iSiteID = site.iSiteID;
                        m_SiteManagerList.Add(site.gSiteID, presentitiesSiteManager);
                        // The counter is used without a null check here, so InitAllCounters must
                        // have run before the first new site is added.
                        ms_SiteCounter.Increment();

                        ClassTrace.TraceInfo("AddSite", "New");
                    }

                    // Registers the site in the realm list so its integer id maps to its Guid for
                    // GetGuidSiteID callers.
                    SipRealmList.AddSite(site);

                    // The manager of the site whose integer id equals iLocalSiteID becomes the
                    // static local manager. GetPresentityContext uses it for an empty site Guid.
                    if (iLocalSiteID == site.iSiteID)
                    {
                        ClassTrace.TraceInfo("AddSite", "Local site Manager set.");
                        PresentitiySiteManager.LocalPresentitySiteManager = presentitiesSiteManager;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddSite", "Adding sSite failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                return false;
            }
        }

        /// <summary>
        /// Get the sdomainname of a site
        /// </summary>
        /// <param name="iSiteID">the site id</param>
        /// <returns></returns>
        public string GetMasterBySiteID(int iSiteID)
        {
            lock (m_SiteManagerListMutex)
            {
                // Maps the integer id to a Guid before the lookup. A site not present as a manager
                // raises ArgumentException instead of returning null.
                System.Guid gSiteID = SipRealmList.GetGuidSiteID(iSiteID);

                if (m_SiteManagerList.ContainsKey(gSiteID))
                {
                    return m_SiteManagerList[gSiteID].FQDNMaster;
                }
                else
                {
                    throw new ArgumentException("Site not found");
                }
            }
        }

        /// <summary>
        /// Get the sdomainname of a site
        /// </summary>
        /// <param name="iSiteID">the site id</param>
        /// <returns></returns>
        public string GetStandbyBySiteID(int iSiteID)
        {
            lock (m_SiteManagerListMutex)
            {
                System.Guid gSiteID = SipRealmList.GetGuidSiteID(iSiteID);

                if (m_SiteManagerList.ContainsKey(gSiteID))
                {
                    return m_SiteManagerList[gSiteID].FQDNStandby;
                }
                else
                {
                    throw new ArgumentException("Site not found");
                }
            }
        }

        /// <summary>
        /// Get presentitycontext for user id
        /// </summary>
        /// <param name="cEntityID">EntityID of the presentitycontext</param>
        /// <returns>presentitiy context mapped to entityid</returns>
        public PresentitiyContext GetPresentityContext(EntityID cEntityID)
        {
            // Converts the entity's integer site id to its Guid and delegates to the Guid
            // overload.
            return this.GetPresentityContext(SipRealmList.GetGuidSiteID(cEntityID.iSiteID), cEntityID.iEntityID);
        }

        /// <summary>
        /// Get presentitycontext for user id
        /// </summary>
        /// <param name="SiteID">SiteID of the presentitycontext</param>
        /// <param name="UserID">UeserID of the presentitycontext</param>
        /// <returns>presentitiy context mapped to site and userid</returns>
        public PresentitiyContext GetPresentityContext(System.Guid SiteID, int UserID)
        {
            PresentitiySiteManager presentitiesSiteManager = null;

            // Guid.Empty selects the local site manager without taking the lock or checking the
            // list. That manager is set by AddSite only when a site matches the local site id.
            if (SiteID == Guid.Empty)
            {
                presentitiesSiteManager = PresentitiySiteManager.LocalPresentitySiteManager;
            }
            else
            {
                lock (m_SiteManagerListMutex)
                {
                    if (m_SiteManagerList.ContainsKey(SiteID))
                    {
                        presentitiesSiteManager = m_SiteManagerList[SiteID];
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Site with id {0} not found", SiteID));

                    }
                }
            }
            // The context itself comes from the site manager's Get for the user id.
            return presentitiesSiteManager.Get(UserID);
        }

        /// <summary>
        /// Get presentitycontext for user id
        /// </summary>
        /// <param name="sAddress">Name of the presentiycontext</param>
        /// <returns>presentitiycontext mapped to name</returns>
        public PresentitiyContext GetPresentityContext(string sAddress)
        {
            lock (m_AdressListMutex)
            {
                PresentitiyContext context = null;

                // there is a address list wich maps addresses to contexts
                if (m_AddressList.TryGetValue(sAddress.ToLowerInvariant(), out context))
                {
                    return context;
                }
                return null;
            }
        }

        /// <summary>
        /// Set a presentity context to a address of the address list
        /// </summary>
        /// <param name="context">the presentity context in question</param>
        internal void SetPresentityContextAdressNumbers(PresentitiyContext context)
        {
            // Adds all or nothing. Every address is checked first, so one duplicate throws before
            // any entry is added. For example, with "100" already mapped, the list ["100","alice"]
            // throws and "alice" stays unmapped.
            List<string> listAddress = context.AdressList;

            lock (m_AdressListMutex)
            {
                foreach (string address in listAddress)
                {
                    if (m_AddressList.ContainsKey(address))
                    {
                        throw new ArgumentException("Context with same address is already in context repository");
                    }
                }

                foreach (string address in listAddress)
                {
                    m_AddressList.Add(address, context);
                }

                // The context receives its address list only after every entry is in the map.
                context.SetAddressNumbers(listAddress);
            }
        }

        /// <summary>
        /// Set a presentity context to a address of the address list
        /// </summary>
        /// <param name="context">the presentity context in question</param>
        internal void SetPresentityContextAdressNumbers(PresentitiyContext context, List<string> NewAddressNumberList)
        {

            lock (m_AdressListMutex)
            {

                // First drops every current address of the context. Each key found is removed
                // whichever context it maps to at that moment.
                foreach (string address in context.CurrentAdressNumbers)
                {
                    if (m_AddressList.ContainsKey(address))
                    {
                        ClassTrace.TraceVerbose("SetPresentityContextAdressNumbers", "Remove Address {0} to {1}", address, context.Name);
                        m_AddressList.Remove(address);
                    }
                }
                try
                {
                    // New addresses are added individually. One already owned by another context
                    // is traced as an error and skipped rather than thrown, so the context may end
                    // up with fewer mapped addresses than requested. An address in both the old
                    // and new lists was just removed, so it is mapped again to this context.
                    foreach (string address in NewAddressNumberList)
                    {
                        if (m_AddressList.ContainsKey(address))
                        {
                            PresentitiyContext exists = m_AddressList[address];
                            ClassTrace.TraceError("SetPresentityContextAdressNumbers", "Add Address {0} to {1} failed because {2} is already owning this address", address, context.Name, exists.Name);
                        }
                        else
                        {
                            m_AddressList.Add(address, context);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions here are traced and swallowed, so the caller never learns that
                    // some addresses were not mapped.
                    ClassTrace.TraceError("SetPresentityContextAdressNumbers", "failed with {0}", ex.Message);
                    ClassTrace.TraceException(ex, true);
                }

            }
        }
        #endregion

        #region helper methods for subscription management

        /// <summary>
        /// Called from the control to stop all timers
        /// </summary>
        internal void Stop()
        {
            // The stopped flag, the site managers and all subscriptions are handled under the site
            // lock. RemoveAllSubscriptions then takes the subscription lock inside it.
            lock (m_SiteManagerListMutex)
            {
                m_bStopped = true;

                // set the site managers to stop and to clear the activity queues
                foreach (PresentitiySiteManager manager in m_SiteManagerList.Values)
                {
                    manager.Stop();
                }

                // stop all subscriptions
                RemoveAllSubscriptions();
            }
        }

        /// <summary>
        /// Indicats if one is stopping
        /// </summary>
        internal bool Stopped
        {
            get
            {
                // Read without a lock; it only goes from false to true through Stop, or back to
                // false through the constructor.
                return m_bStopped;
            }
        }

        #endregion

        #region configuration update

        /// <summary>
        /// Initialises the manager with the configuration
        /// </summary>
        /// <param name="config"></param>
        internal void InitWithConfigurationFromCDS(
            IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration config)
        {
            ClassTrace.TraceInfo("InitWithConfigFromCDS", "()");

            // Starts from an empty state. Sites are then added before users, so the site managers
            // already carry their realm and host data, and the realm list already maps their ids,
            // when the users' contexts are added.
            Reset();

            foreach (TPresenceConfiguration.TIpPbxSite site in config.colSiteList)
            {
                AddSite(site, config.iLocalSiteID);
            }

            // Routing and trunk data are handed to their own managers; the user loop below does
            // not depend on them.
            RoutingManager.InitFromCDS(config.lcRoutings);

            TrunkDeviceManager.InitFromCDS(config.colTrunks);

            foreach (TPresenceConfiguration.TUser user in config.colUserList)
            {
                PresentitiyContext newContext = new PresentitiyContext(
                    user.iSiteID,
                    user.iUserID,
                    user.sName,
                    user.eLoginDeviceType,
                    user.sAwayText,
                    user.bUncondionalForwardingEnabledToVoiceMail,
                    user.bUncondionalForwardingEnabledToNumber,
                    user.sUnconditionalForwadingNumber,
                    user.bIsAway,
                    user.bDoNotDisturb,
                    user.dAwayExpirationDate,
                    user.sAppointmentText,
                    user.dAppointmentExpirationDate
                    );
                // AddPresentityContext creates the site manager if a user's site was not in the
                // site list.
                AddPresentityContext(newContext);

                // A user's addresses are its configured numbers plus its name. For example,
                // numbers ["100","101"] and name "alice" give ["100","101","alice"].
                List<string> asAddressList = new List<string>(user.asNumbers);
                asAddressList.Add(newContext.Name);
                newContext.SetAddressNumbers(asAddressList);
            }

            // The signalling relation manager is replaced by assignment after all users exist.
            // Code that read the old reference keeps using the old object.
            SigRelAuthManager sigRelAuthManager = new SigRelAuthManager(config.colSignalRelationList.ToArray(), config.colGroupList.ToArray(), config.colUserList.Count);
            m_cSigRelAuthManager = sigRelAuthManager;
        }

        /// <summary>
        /// Update the config
        /// </summary>
        /// <param name="config"></param>
        internal void UpdateUserGroupSignalRelationConfig(
            TPresenceConfiguration config)
        {
            // Snapshot of every context id before the update. Each user still in the configuration
            // is struck from it, so what remains is the set of entities to retire.
            Dictionary<QualilifiedEntityID, QualilifiedEntityID> entityIds = GetAllPresentityContextIds();

            ClassTrace.TraceVerbose("UpdateUserGroupSignalRelationConfig","Update users {0}, Relations {1}", config.colUserList.Count, config.colSignalRelationList.Count);

            foreach (TPresenceConfiguration.TIpPbxSite site in config.colSiteList)
            {
                // AddSite refreshes known sites and adds new ones but never removes a site missing
                // from the configuration.
                AddSite(site, config.iLocalSiteID);
            }

            foreach (TPresenceConfiguration.TUser user in config.colUserList)
            {
                // UpdatePresentityContext refreshes only the config fields of existing users;
                // their away and do not disturb state is not overwritten from this configuration.
                PresentitiyContext context = this.UpdatePresentityContext(
                    user.iSiteID,
                    user.iUserID,
                    user.sName,
                    user.eLoginDeviceType,
                    user.bUncondionalForwardingEnabledToVoiceMail,
                    user.bUncondionalForwardingEnabledToNumber,
                    user.sUnconditionalForwadingNumber,
                    user.bIsAway,
                    user.bDoNotDisturb,
                    user.sAwayText,
                    user.dAwayExpirationDate,
                    user.sAppointmentText,
                    user.dAppointmentExpirationDate);

                List<string> asAddressList = new List<string>(user.asNumbers);
                asAddressList.Add(context.Name);
                context.SetAddressNumbers(asAddressList);

                QualilifiedEntityID ID = context.GetEntityID();

                // Removing an id that is not in the snapshot does nothing, so newly created users
                // are harmless here.
                entityIds.Remove(ID);
            }

            // remove all "not in config list anymore" entities
            foreach (QualilifiedEntityID id in entityIds.Keys)
            {
                // Only user entities are retired; other types left in the snapshot stay. For
                // example, a snapshot {U1, U2, G1} with only U1 in the configuration retires U2
                // and keeps G1.
                if (id.eQualilifiedEntityType == QualilifiedEntityType.User)
                {
                    try
                    {
                        // The context's addresses are emptied before it is marked removed and
                        // dropped from its site manager.
                        PresentitiyContext context = GetPresentityContext(id);
                        context.SetAddressNumbers(new List<string>(0));
                        context.MarkRemoved();
                        this.RemovePresentityContext(context);
                    }
                    catch
                    {
                        // A lookup or removal failure is only a warning, so the remaining stale
                        // entities are still processed.
                        ClassTrace.TraceWarning("UpdateUserGroupSignalRelationConfig", "Presentity context {0} has to be removed but could not be found", id);
                    }
                }
            }

            // The signalling relation manager is rebuilt after the user set has changed, because
            // it is built with the user count.
            ClassTrace.TraceVerbose("UpdateUserGroupSignalRelationConfig", "Creating new SigRelAuthManager with {0} signalling relations", config.colSignalRelationList.Count);
            SigRelAuthManager sigRelAuthManager = new SigRelAuthManager(config.colSignalRelationList.ToArray(), config.colGroupList.ToArray(), config.colUserList.Count);
            m_cSigRelAuthManager = sigRelAuthManager;

            //notify the clients who can't see each other because of the signalling relations (offline)
            GetPresentitiyManager().EnqueueSendAllStatusInformationActions(0);

        }

        /// <summary>
        /// Update signal relation config
        /// </summary>
        /// <param name="config"></param>
        internal void UpdateSignalRelationConfig(TPresenceConfiguration config)
        {
            // Only the signalling relation manager is replaced; contexts, sites and addresses stay
            // as they are.
            SigRelAuthManager sigRelAuthManager = new SigRelAuthManager(config.colSignalRelationList.ToArray(), config.colGroupList.ToArray(), config.colUserList.Count);
            ClassTrace.TraceVerbose("UpdateSignalRelationConfig", "Creating new SigRelAuthManager with {0} signalling relations", config.colSignalRelationList.Count);
            m_cSigRelAuthManager = sigRelAuthManager;
        }
        #endregion

        #region subscription management

        /// <summary>
        /// Add a subscription to the subscription handling mechanisms
        /// </summary>
        /// <param name="subs"></param>
        internal void AddSubscription(Subscription subs)
        {

            // A subscriber's bucket is created on its first subscription. A duplicate subscription
            // id makes Dictionary.Add throw ArgumentException.
            lock (m_SubscriptionListMutex)
            {
                // add refid
                if (!(m_SubscriptionList.ContainsKey(subs.SubscriberID)))
                {
                    m_SubscriptionList.Add(subs.SubscriberID, new Dictionary<long, Subscription>(16));
                }
                m_SubscriptionList[subs.SubscriberID].Add(subs.ID, subs);
                m_SubscriptionRefList.Add(subs.ID, subs);

            }
        }

        /// <summary>
        /// Find and return a subscripton object from a reference
        /// </summary>
        /// <param name="lRefID">the reference to the subscription</param>
        /// <returns></returns>
        internal Subscription GetSubscription(long lRefID)
        {

            lock (m_SubscriptionListMutex)
            {
                Subscription subs;

                // Unknown ids return null instead of throwing.
                if (m_SubscriptionRefList.TryGetValue(lRefID, out subs))
                {
                    return subs;
                }

                return null;
            }
        }

        /// <summary>
        /// Remove a subscription object and set it invalid
        /// </summary>
        /// <param name="subs"></param>
        /// <returns>true if unsubscribed, false if already unsubscribed</returns>
        internal bool RemoveSubscription(Subscription subs)
        {
            lock (m_SubscriptionListMutex)
            {
                // Removing ids that are not present is ignored, so calling this twice is allowed.
                // An emptied subscriber bucket stays in m_SubscriptionList.
                m_SubscriptionRefList.Remove(subs.ID);
                if (m_SubscriptionList.ContainsKey(subs.SubscriberID))
                {
                    m_SubscriptionList[subs.SubscriberID].Remove(subs.ID);
                }

                // Unsubscribe runs under the subscription lock with reason Unknown, and its result
                // is returned: false when the subscription was already unsubscribed.
                return subs.Unsubscribe(EUnsubscribeReason.Unknown);
            }
        }

        /// <summary>
        /// Unsubscribes every still valid subscription with reason Shutdown, then empties each
        /// bucket and both indexes. Stop calls it while holding the site lock.
        /// </summary>
        internal void RemoveAllSubscriptions()
        {
            lock (m_SubscriptionListMutex)
            {

                foreach (Dictionary<long, Subscription> subsBySubscriber in m_SubscriptionList.Values)
                {
                    foreach (Subscription subs in subsBySubscriber.Values)
                    {
                        if (subs.IsValid)
                        {
                            subs.Unsubscribe(EUnsubscribeReason.Shutdown);
                        }
                    }

                    subsBySubscriber.Clear();
                }

                m_SubscriptionList.Clear();

                m_SubscriptionRefList.Clear();
            }
        }

        /// <summary>
        /// Remove all subscriptions for a subscriber that has no devices anymore
        /// </summary>
        /// <param name="subscriberID"></param>
        internal void RemoveAllSubscriptionsBySubscriber(QualilifiedEntityID subscriberID)
        {
            lock (m_SubscriptionListMutex)
            {

                // An unknown subscriber is ignored. The bucket is emptied but its key stays in the
                // map.
                if (m_SubscriptionList.ContainsKey(subscriberID))
                {
                    foreach (Subscription subs in m_SubscriptionList[subscriberID].Values)
                    {
                        if (subs.IsValid)
                        {
                            // The reason is stored on the subscription before Unsubscribe is
                            // called with the same reason.
                            subs.UnsubscribeReason = EUnsubscribeReason.SubbscriberHasNoDevices;
                            subs.Unsubscribe(EUnsubscribeReason.SubbscriberHasNoDevices);
                            // Only subscriptions still valid are removed from the id index;
                            // invalid ones in the bucket are left in m_SubscriptionRefList.
                            m_SubscriptionRefList.Remove(subs.ID);
                        }
                    }

                    m_SubscriptionList[subscriberID].Clear();
                }
            }
        }

        #endregion

        #region helper methods for distributed tracing

        internal void TraceToServer(System.Diagnostics.TraceLevel traceLevel, string strModule, string strText, params object[] args)
        {
            try
            {

                // Forwards only when the switch level is at least traceLevel and an intersite
                // manager exists. For example, with the switch at Info (3), a Verbose (4) message
                // is not sent while an Error (1) message is.
                if ((ClassTrace.TraceSwitch.Level >= traceLevel) && (null != cIntersiteSubscriptionManager))
                {
                    cIntersiteSubscriptionManager.TraceString(strModule, String.Format(strText, args));
                }
            }
            catch (Exception ex)
            {

                // Format or send failures are traced locally and swallowed, so tracing never fails
                // the caller.
                ClassTrace.TraceError("TraceToServer", "Failed with {0}", ex.Message);
            }
        }
        #endregion

        #region helper methods for web service

        /// <summary>
        /// Trigger the resending of the usersstatus
        /// </summary>
        public void ResendUserStatus()
        {
            ClassTrace.TraceInfo("ResendUserStatus", "()");

            try
            {
                lock (m_SiteManagerListMutex)
                {
                    // Site managers are told in turn while the site lock is held. An exception
                    // stops the loop, so later managers are skipped before it is rethrown.
                    foreach (PresentitiySiteManager manager in m_SiteManagerList.Values)
                    {
                        manager.ResendUserStatus();
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ResendUserStatus", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw;
            }
        }

        #endregion


    }
}
