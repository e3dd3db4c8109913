/*
 * Keeps the presence state of one user on one site and turns device reports, manual away or
 * do-not-disturb settings and status received from other sites into one rich user state, which is
 * pushed to watchers, to other sites and to the CDS phonebook. The Enqueue methods only hand
 * action items to the owning PresentitiySiteManager, while the methods ending in Sync change the
 * device dictionary, the subscriptions and the flags directly. NotifySync is the hub: it expires
 * away, do-not-disturb and appointment data, derives the state from the device list for a local
 * user or from the cached ExternalUserStatus for a user of another site, notifies subscriptions
 * and queues phonebook updates. A dirty flag decides whether text and forwarding data are resent,
 * and m_bNotifyQueued lets bursts of device or publication changes share one queued notify. The
 * site manager must be assigned before most members run, because they dereference it without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxPresMgr.SyncManagement;
using IpPbxPresMgr.WCFPresMgrFacade;
using IpPbxPresMgrSubs;
using IpPbxPresMgr.PresentityManagement.ActionItems;
namespace IpPbxPresMgr.PresentityManagement {
    class PresentitiyContext {
        /// <summary>
        /// Static tracer shared by every instance; the nested ExternalUserStatus writes through it
        /// as well, so both classes log under the same module and type.
        /// </summary>
        private static readonly SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.PresenceModule, typeof(PresentitiyContext));
        /// <summary>
        /// Owning site manager, null until the PresentitiySiteManager setter runs;
        /// CreateSyncTriggers checks for null, but IsLocalPresentitiy, EnqueueNotify and the device
        /// methods dereference it directly.
        /// </summary>
        private PresentitiySiteManager m_PresentitySiteManager;
        private int m_iSiteID;
        private int m_UserID;
        private string m_Name;
        /// <summary>
        /// Passed to UserDevice.IsUserLoginStateTrueByThisDevice, so it decides which of the user's
        /// devices count when the logged-on state and the phonebook state are worked out.
        /// </summary>
        private LoginDeviceType m_eLoginDeviceType;
        /// <summary>
        /// SetAddressNumbers stores these entries lower-cased; AdressList appends the SIP realm to
        /// each one.
        /// </summary>
        private List<string> m_AddressNumbers;/* contianes all number of an user, WITHOUT the siteid; Sequence -> MainAddress, ShortDialNumber, MainSecondaryNumber, SubNumbers,*/
        /// <summary>
        /// Keyed by the subscription ID (a long), as RemoveInvalidSubscriptionSync shows; the
        /// performance counters follow additions to it and removals from it.
        /// </summary>
        private SubscriptionList m_Subscriptions;
        /// <summary>
        /// The manual do-not-disturb and away flags share one expiry, m_dAwayExpirationDate;
        /// NotifySync and SetAwayStatusSync clear both once it has passed.
        /// </summary>
        private bool m_bDoNotDisturb;
        private bool m_bIsAway;
        /// <summary>
        /// MaxValue means "does not expire": NotifySync resets to it after an expiry, and
        /// CreateSyncTriggers creates no trigger for it.
        /// </summary>
        private DateTime m_dAwayExpirationDate = DateTime.MaxValue;
        /// <summary>
        /// MinValue means "no appointment text": NotifySync only logs or expires the appointment
        /// when the date differs from MinValue, and every text lookup prefers the appointment text
        /// only while this date is in the future.
        /// </summary>
        private DateTime m_dAppointmentExpirationDate = DateTime.MinValue;
        /// <summary>
        /// Guards the away and appointment texts and dates while SetAwayStatusSync changes them and
        /// while GetAwayText, AddInterSiteStatusToListSync and NotifySync read them.
        /// </summary>
        private object m_oLockAwayText = new object();
        private string m_sAwayText = string.Empty;
        private string m_sAppointmentText = string.Empty;
        /// <summary>
        /// Set whenever away text, appointment data or forwarding settings change, and also by the
        /// constructor. It is cleared only in NotifySync's full phonebook send, so the text and
        /// forwarding data reach the CDS at least once after each change.
        /// </summary>
        private bool m_bRichPresenceDataIsDirtyForPhoneBook;
        /// <summary>
        /// True while a notify queued by the device, publication or removal paths is still pending;
        /// NotifySync resets it, so several changes before it runs share one notify. Other paths,
        /// such as the user state setters, enqueue notifies without looking at it.
        /// </summary>
        private bool m_bNotifyQueued;
        private bool m_bFwdToVoicemail;
        private bool m_bFwdToNumber;
        private string m_sFwdNumber;
        /// <summary>
        /// Set by the "reset" branch of SetDetectedAwayStatusSync; the next away report from any
        /// known device then queues a notify even if its own away value did not change, and clears
        /// the flag.
        /// </summary>
        private bool m_bDetectedAwayStateResetDone = false;

        private PublicationList m_PublicationList;
        private Dictionary<string, UserDevice> m_UserDevices; // { DeviceSessionID,   UserDevice }
        /// <summary>
        /// IsDeviceInStateAvailable and GetBusyStatus read this snapshot, so a change of a device's
        /// availability is only seen by them after the next local NotifySync has rebuilt it.
        /// </summary>
        private List<string> m_UserDevicesNotInStateAvailable; // { DeviceSessionID } (only populated during NotifySync()
        /// <summary>
        /// The field initializer is overwritten with NoStatus in the constructor; NotifySync
        /// compares the newly mapped phonebook status with this value to decide whether the CDS
        /// must be told.
        /// </summary>
        private PhonebookStatus m_LastPhonebookStatus = PhonebookStatus.LoggedOff;
        /// <summary>
        /// Last status received for a user of another site. SetExternalUserStateSync updates it
        /// only with newer timestamps, and NotifySync copies its state, text and forwarding fields
        /// into this context.
        /// </summary>
        private ExternalUserStatus m_cExternalUserStatus;
        /// <summary>
        /// Never changed in place: CreateNewNumberStatusList builds a new case-insensitive
        /// dictionary and swaps the reference, so a reader that has taken the reference keeps a
        /// consistent view.
        /// </summary>
        private Dictionary<string, ENumberStatus> m_NumberStatusList; // { Number,       ENumberStatus } // 11.04.2011
        /// <summary>
        /// State computed by the last NotifySync for the rich presence view; a difference from the
        /// newly computed state is what triggers a new TRichUserStatus.
        /// </summary>
        private RichUserState m_LastUserStatus = RichUserState.Unavailable; // 19.10.2010

        internal RichUserState LastUserStatus
        {
            get { return m_LastUserStatus; }
        }


        /// <summary>
        /// Computed alongside m_LastUserStatus, but with GetRichStateFromDeviceListWithAlerting, so
        /// it can report Alerting; for users of another site it simply mirrors the external state.
        /// </summary>
        private RichUserState m_LastUserStatusInclAlerting = RichUserState.Unavailable; // 09.07.2010
        internal RichUserState LastUserStatusInclAlerting
        {
            get { return m_LastUserStatusInclAlerting; }
        }

        /// <summary>
        /// Timestamp taken from the last TRichUserStatus built in NotifySync;
        /// AddInterSiteStatusToListSync sends it with the local state so other sites can order the
        /// updates.
        /// </summary>
        private DateTime m_dLastUserStatusChange = System.DateTime.MinValue;

        /// <summary>flag to mark this PresentityContext as removed</summary>
        private bool m_bRemoved;

        /// <summary>Container for all removed Subscriptions</summary>
        private List<Subscription> m_RemovedSubscriptions;


        /// <summary>
        /// Builds a context from stored configuration. The forwarding settings and the away text
        /// are taken as given, but the away flag, the do-not-disturb flag and the appointment text
        /// are kept only if their expiry is still in the future. The site manager is not known yet,
        /// so timers are created later by the PresentitiySiteManager setter.
        /// </summary>
        public PresentitiyContext(int iSiteID, int UserID, string Name, LoginDeviceType eLoginDeviceType, string sAwayText, bool bFwdToVoicemail, bool bFwdToNumber, string sFwdNumber, bool bIsAway, bool bDoNotDisturb, DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
        {
            ClassTrace.TraceVerbose("PresentitiyContext", "SiteId: {0}, User: {1} ({2}), Away: {3}, DND: {4}, AwayExpDate: {5}, AppointmentExpDate: {6}", iSiteID, Name, UserID, bIsAway, bDoNotDisturb, dAwayExpirationDate.Ticks, dAppointmentExpirationDate.Ticks);
            this.m_bRemoved = false;
            this.m_AddressNumbers = new List<string>(10);
            this.m_iSiteID = iSiteID;
            this.m_UserID = UserID;
            this.m_Name = Name;
            this.m_eLoginDeviceType = eLoginDeviceType;
            this.m_Subscriptions = new SubscriptionList();
            this.m_PublicationList = new PublicationList();
            this.m_bNotifyQueued = false;
            // Device session IDs are compared case-insensitively, so lookups by session ID in any
            // letter case find the same device.
            this.m_UserDevices = new Dictionary<string, UserDevice>(4, StringComparer.InvariantCultureIgnoreCase);
            this.m_UserDevicesNotInStateAvailable = new List<string>();
            // The phonebook status starts as NoStatus rather than the field's LoggedOff, so the
            // first NotifySync that maps the user to LoggedOff still counts as a change.
            this.m_LastPhonebookStatus = PhonebookStatus.NoStatus;
            this.m_cExternalUserStatus = new ExternalUserStatus();
            this.m_RemovedSubscriptions = new List<Subscription>(4);
            this.m_LastUserStatus = RichUserState.Unavailable;
            this.m_LastUserStatusInclAlerting = RichUserState.Unavailable;


            #region Away and AppointmentText redundancy checking
            this.m_sAwayText = sAwayText;
            this.m_bFwdToVoicemail = bFwdToVoicemail;
            this.m_bFwdToNumber = bFwdToNumber;
            this.m_sFwdNumber = sFwdNumber;

            // reset all
            this.m_bIsAway = false;
            this.m_bDoNotDisturb = false;
            this.m_dAwayExpirationDate = System.DateTime.MaxValue;
            this.m_dAppointmentExpirationDate = System.DateTime.MinValue;

            // set only away or DoNotDistub if it's not outdated
            if (bIsAway == true && dAwayExpirationDate > System.DateTime.UtcNow)
            {
                this.m_bIsAway = true;
                this.m_dAwayExpirationDate = dAwayExpirationDate;
            }

            // set only away or DoNotDistub if it's not outdated
            if (bDoNotDisturb == true && dAwayExpirationDate > System.DateTime.UtcNow)
            {
                this.m_bDoNotDisturb = true;
                this.m_dAwayExpirationDate = dAwayExpirationDate;
            }

            // set freetext variable only if it's not outdated
            if (dAppointmentExpirationDate > System.DateTime.UtcNow)
            {
                this.m_sAppointmentText = sAppointmentText;
                this.m_dAppointmentExpirationDate = dAppointmentExpirationDate;
            }
            #endregion

            this.m_NumberStatusList = new Dictionary<string, ENumberStatus>();

            /* Ticket #201005270182: 
             *   Dirty Flag for CDS-UsersLastPhonbookStatus setzen
             *   -> damit der letzte PhonebookStatus auf dem CDS neu gesendet wird :-)
             */
            this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
        }


        /// <summary>Marks this Context as removed. Only used by PresenceManager.GetOrCreatePresentityContext().</summary>
        internal void MarkRemoved()
        {
            this.m_bRemoved = true;
        }


        /// <summary>
        /// Reaches the PresenceManager through the site manager and therefore throws if no site
        /// manager has been assigned yet.
        /// </summary>
        internal PresenceManager PresentitiyManager
        {
            get { return this.m_PresentitySiteManager.PresenceManager; }
        }

        internal PresentitiySiteManager PresentitiySiteManager
        {
            get { return m_PresentitySiteManager; }
            // Assigning the manager is the first point at which CreateSyncTriggers can work,
            // because it needs both the manager and the local-site check; for contexts of other
            // sites it only logs a warning and returns.
            set
            {
                m_PresentitySiteManager = value;
                if (this.IsLocalPresentitiy)
                {
                    /* 16.06.2010
                     *   Ea local PresentityContext was created by the phonebook
                     *   and later on added to the LocalPresentitySiteManager.
                     *   Now we create the triggers, if the LocalPresentitySiteManager
                     *   was set!
                     */
                    CreateSyncTriggers();
                }
            }
        }


        /// <summary>
        /// Applies changed configuration. The name is taken over silently; a new login device type
        /// changes how the state is derived and so queues a notify, but it does not mark the
        /// phonebook data dirty. Each forwarding change does both. A single delayed notify is
        /// queued at the very end, only if something relevant changed.
        /// </summary>
        internal void UpdateConfigData(string Name, LoginDeviceType eDeviceType, bool bFwdToVoiceMail, bool bFwdToNumber, string sFwdNum)
        {
            ClassTrace.TraceInfo("UpdateConfigData", "({0},{1},{2},{3},{4})", Name, (int)eDeviceType, bFwdToVoiceMail, bFwdToNumber, sFwdNum);

            // 24.02.2019: bug fix #201902060114
            // To avoid dead lock a notify action is only added at the end of the method if required!
            bool bDoNotifyAction = false;

            this.m_Name = Name;
            if (this.m_eLoginDeviceType != eDeviceType)
            {
                this.m_eLoginDeviceType = eDeviceType;
                bDoNotifyAction = true;
            }

            if (this.m_bFwdToNumber != bFwdToNumber)
            {
                this.m_bFwdToNumber = bFwdToNumber;
                this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
                bDoNotifyAction = true;
            }

            if (this.m_bFwdToVoicemail != bFwdToVoiceMail)
            {
                this.m_bFwdToVoicemail = bFwdToVoiceMail;
                this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
                bDoNotifyAction = true;
            }
            if (!this.m_sFwdNumber.Equals(sFwdNum))
            {
                this.m_sFwdNumber = sFwdNum;
                this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
                bDoNotifyAction = true;
            }

            // 24.02.2019: To avoid dead lock the notify action is added at the end of the method!
            if (bDoNotifyAction == true)
                this.EnqueueNotify(true);
        }

        /// <summary>
        /// Compares the site of the assigned manager with the static local site manager's site;
        /// both are dereferenced, so this throws while no manager is assigned.
        /// </summary>
        internal bool IsLocalPresentitiy
        {
            get
            {
                if (PresentitiySiteManager.LocalPresentitySiteManager.iSiteID == this.PresentitiySiteManager.iSiteID)
                    return true;

                return false;
            }
        }


        /// <summary>
        /// Lower-cases every number, hands the new list to the PresenceManager so its number index
        /// can be updated, then replaces the local list. The old list object is cleared first, so a
        /// caller still holding it through CurrentAdressNumbers sees it empty.
        /// </summary>
        internal void SetAddressNumbers(List<string> addressNumbers)
        {
            List<string> lowercaseNumbers = new List<string>(addressNumbers.Count);
            foreach (string cur_number in addressNumbers)
                lowercaseNumbers.Add(cur_number.ToLowerInvariant());

            // Without a manager the numbers are only stored locally, and the PresenceManager index
            // is not updated until SetAddressNumbers runs again.
            if (this.m_PresentitySiteManager != null && this.m_PresentitySiteManager.PresenceManager != null)
                this.m_PresentitySiteManager.PresenceManager.SetPresentityContextAdressNumbers(this, lowercaseNumbers);
            this.m_AddressNumbers.Clear();
            this.m_AddressNumbers = new List<string>(lowercaseNumbers);
        }

        /// <summary>
        /// Returns the live list rather than a copy; it is replaced, not reused, on the next
        /// SetAddressNumbers.
        /// </summary>
        internal List<string> CurrentAdressNumbers
        {
            get { return m_AddressNumbers; }
        }

        /// <summary>
        /// Checks for duplicates on the lower-cased form, because stored numbers are lower-case:
        /// adding "ABC" when "abc" exists does nothing. A new number goes through SetAddressNumbers
        /// so that the PresenceManager index is updated too.
        /// </summary>
        internal void AddAddressNumber(string number)
        {
            if (!m_AddressNumbers.Contains(number.ToLowerInvariant()))
            {
                List<string> list = new List<string>(m_AddressNumbers);
                list.Add(number.ToLowerInvariant());
                SetAddressNumbers(list);
            }
        }

        #region Callback and restapi dirctor specific functions
        /// <summary>
        /// Registers or replaces a device under its session ID, queues a delayed notify unless one
        /// is already pending or skipNotify is set, adds the device to the site manager's device
        /// cache, rebuilds the per-number status from all available devices and queues a delayed
        /// CDS update.
        /// </summary>
        internal void AddUserDeviceSync(string sDeviceSessionID, TUserDevice tUserDevice, bool skipNotify = false)
        {
            UserDevice newDevice = new UserDevice(sDeviceSessionID, tUserDevice);

            // A device reported again with the same session ID replaces the old entry, so any
            // state kept on the old UserDevice object, such as call state or away status, starts
            // over.
            if (m_UserDevices.ContainsKey(sDeviceSessionID))
                this.m_UserDevices[sDeviceSessionID] = newDevice;
            else
                this.m_UserDevices.Add(sDeviceSessionID, newDevice);

            // Example: three devices added in quick succession queue only one delayed notify,
            // because the flag stays true until NotifySync resets it.
            if (skipNotify == false && this.m_bNotifyQueued == false)
            {
                this.m_bNotifyQueued = true;
                this.EnqueueNotify(true); // ! DELAY !
            }

            this.PresentitiySiteManager.AddDeviceSync(sDeviceSessionID, this.m_UserID, newDevice);

            // The rebuild makes GetBusyStatus aware of the new device's numbers without waiting
            // for the next NotifySync.
            this.CreateNewNumberStatusList();
            SyncMessageManager.AddActionWithDelay(new AddUserDeviceToCDSAction(sDeviceSessionID, tUserDevice));
        }

        /// <summary>
        /// Drops every publication of this user through m_PublicationList.RemoveAll, removes all
        /// devices of type MobileApplication from the dictionary and from the site cache, queues a
        /// CDS removal for each, queues an immediate notify unless one is pending, and rebuilds the
        /// number status.
        /// </summary>
        internal void RemoveAllMobileDevicesSync()
        {
            // Remove all subscriptions of this user
            m_PublicationList.RemoveAll(this);

            // Remove device from list of all user devices
            foreach (var cur in (from i in m_UserDevices where i.Value.DeviceType == DeviceType.MobileApplication select i).ToList())
            {
                string sessionId = cur.Key;
                string ipAddress = cur.Value.IpAddress;
                m_UserDevices.Remove(sessionId);

                // Remove device to cache list to search quicker for a device
                this.PresentitiySiteManager.RemoveDeviceSync(sessionId);

                // Enqueue to update CDS
                SyncMessageManager.AddActionWithDelay(new RemoveUserDeviceToFromCDSAction(this.UserID, sessionId, ipAddress));
            }

            // Unlike the add path, the notify is queued without delay, so watchers learn of the
            // removal at once.
            if (this.m_bNotifyQueued == false)
            {
                this.m_bNotifyQueued = true;
                this.EnqueueNotify(false);
            }

            this.CreateNewNumberStatusList();
        }

        /// <summary>
        /// Removes one device and queues an immediate notify. The IP address is read before removal
        /// because the CDS action needs it; for an unknown session ID the dictionary removal does
        /// nothing, but the site cache removal and the CDS action still run, with an empty address.
        /// </summary>
        internal void RemoveUserDeviceSync(string sDeviceSessionID, bool skipNotiy = false)
        {
            string ipAddress = string.Empty;
            if (m_UserDevices.ContainsKey(sDeviceSessionID))
                ipAddress = m_UserDevices[sDeviceSessionID].IpAddress;

            // Remove device from list of all user devices
            this.m_UserDevices.Remove(sDeviceSessionID);
            // Remove device to cache list to search quicker for a device
            this.PresentitiySiteManager.RemoveDeviceSync(sDeviceSessionID);            

            if (skipNotiy == false && this.m_bNotifyQueued == false)
            {
                this.m_bNotifyQueued = true;
                this.EnqueueNotify(false);
            }

            this.CreateNewNumberStatusList();
            SyncMessageManager.AddActionWithDelay(new RemoveUserDeviceToFromCDSAction(this.UserID, sDeviceSessionID, ipAddress));
        }
        #endregion


        public string Name
        {
            get { return this.m_Name; }
        }

        public int iSiteID
        {
            get { return this.m_iSiteID; }
        }

        /// <summary>
        /// Maps the numeric site ID to the site GUID through SipRealmList; other sites and the CDS
        /// identify users by this GUID.
        /// </summary>
        public Guid gSiteID
        {
            get { return SipRealmList.GetGuidSiteID(m_iSiteID); }
        }

        /// <summary>
        /// Builds a new ID object on each call from the site, the user and the entity type User.
        /// </summary>
        internal QualilifiedEntityID GetEntityID()
        {
            return new QualilifiedEntityID(this.m_iSiteID, this.m_UserID, QualilifiedEntityType.User);
        }

        public int UserID
        {
            get { return this.m_UserID; }
        }

        /// <summary>
        /// Lists the user's addresses, the login name first and then every stored number, each
        /// lower-cased and joined to the realm with "@". Example: name "A1", numbers ["200"] and
        /// realm r give ["a1@r", "200@r"]; an unknown realm yields "a1@".
        /// </summary>
        public List<string> AdressList
        {
            get
            {
                List<string> q_adresslist = new List<string>(m_AddressNumbers.Count + 4);
                q_adresslist.Add(m_Name.ToLowerInvariant() + "@" + this.SipRealm);
                foreach (string cur_number in m_AddressNumbers)
                {
                    q_adresslist.Add(cur_number.ToLowerInvariant() + "@" + this.SipRealm);
                }
                return q_adresslist;
            }
        }


        /// <summary>
        /// Returns the lower-cased realm of this context's site, or an empty string when the site
        /// is not listed or has no realm.
        /// </summary>
        public string SipRealm
        {
            get
            {
                TPresenceConfiguration.TIpPbxSite tPbxConf = IpPbxPresMgr.PresentityManagement.SipRealmList.GetSite(this.m_iSiteID);
                if ((tPbxConf != null) && (tPbxConf.sSipRealm != null))
                    return tPbxConf.sSipRealm.ToLowerInvariant();
                else
                    return String.Empty;
            }
        }

        /// <summary>
        /// Creates the subscription object at once and returns it to the caller, but it only joins
        /// m_Subscriptions when the queued SubscribeAction runs. A watcher that wants alerting
        /// information gets a CallbackOnBusySubscription; any other watcher gets a
        /// SubscriptionForSimpleState.
        /// </summary>
        public Subscription EnqueueSubscribe(ISubscription iSubscription, int iTimeOutInSeconds, QualilifiedEntityID SubscriberID, bool bSignalAlertingState)
        {
            Subscription cSubscription = null;
            if (bSignalAlertingState == false)
            {
                cSubscription = new SubscriptionForSimpleState(this, iSubscription, iTimeOutInSeconds, SubscriberID);
            }
            else
            {
                cSubscription = new CallbackOnBusySubscription(this, iSubscription, iTimeOutInSeconds, SubscriberID);
            }

            // Bug: #201012260288 using 'delayed enqueued action' sometimes resulted in empty presence docs (the first)
            this.PresentitiySiteManager.AddActionWithDelay(new SubscribeAction(this, cSubscription));
            return cSubscription;
        }

        /// <summary>
        /// Adds the subscription and counts it only when Add reports it as new, then queues an
        /// immediate notify aimed at that single subscription so the watcher receives the current
        /// state.
        /// </summary>
        internal void SubscribeSync(Subscription cSubscription)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SubscribeSync", "Skipped because context has been removed");
                return;
            }
            if (m_Subscriptions.Add(cSubscription))
            {
                // Increment Performance Counter "Presence - Subscriptions/seconds"
                if (PresenceManager.ms_SubsPerSecondsCounter != null)
                    PresenceManager.ms_SubsPerSecondsCounter.Increment();

                // Increment Performance Counter "Presence - Subscriptions"
                if (PresenceManager.ms_SubsCounter != null)
                    PresenceManager.ms_SubsCounter.Increment();
            }
            // The targeted notify is queued even when Add reported false, so a repeated subscribe
            // still gets a fresh state.
            this.EnqueueNotify(cSubscription);
        }

        /// <summary>
        /// Queues a full notify for all subscriptions, delayed or immediate. It does not set
        /// m_bNotifyQueued; callers that want to collapse notifies set the flag themselves.
        /// </summary>
        internal void EnqueueNotify(bool bWithDelay)
        {
            if (bWithDelay)
                this.PresentitiySiteManager.AddActionWithDelay(new NotifyAction(this));
            else
                this.PresentitiySiteManager.AddAction(new NotifyAction(this));
        }

        /// <summary>
        /// Always immediate; NotifySync then notifies only this subscription and skips the
        /// phonebook mapping, although the rich status for other sites is still updated if it
        /// changed.
        /// </summary>
        internal void EnqueueNotify(Subscription cSubscription)
        {
            this.PresentitiySiteManager.AddAction(new NotifyAction(this, cSubscription));
        }

        /// <summary>
        /// Works in two passes, first collecting invalid subscriptions and then removing them,
        /// because removing from m_Subscriptions while enumerating its Values would break the
        /// enumeration. The subscription counter is decremented once for each removed entry.
        /// </summary>
        internal void RemoveInvalidSubscriptionsSync()
        {
            /* 01.10.2010
             *   Bug: Counter computes wrong values
             *   
             *   Beim foreach wird der Iteration intern direkt auf dem Subscription[]-Objekt 
             *   gearbeitet. CopyTo ist ein neuer Aufruf, deshalb kann sich
             *   der Inhalt aenderen bis CopyTo Aufgerufen wurde (parallel Aufrufe).
             */
            this.m_RemovedSubscriptions.Clear();

            foreach (Subscription cur_Subscription in this.m_Subscriptions.Values)
            {
                if (!cur_Subscription.IsValid)
                {
                    this.m_RemovedSubscriptions.Add(cur_Subscription);
                }
            }

            // Remove all
            if (this.m_RemovedSubscriptions.Count > 0)
            {
                foreach (Subscription cur_Subscription in this.m_RemovedSubscriptions)
                {
                    this.m_Subscriptions.Remove(cur_Subscription.ID);

                    // Decrement Performance Counter "Presence - Subscriptions"
                    if (PresenceManager.ms_SubsCounter != null)
                        PresenceManager.ms_SubsCounter.Decrement();
                }
            }
            // The count is traced before the scratch list is cleared, so the log shows how many
            // entries this pass removed.
            ClassTrace.TraceInfo("RemoveInvalidSubsciptionsSync", "[{0},{1}] Count: ({2})", m_iSiteID, m_UserID, m_RemovedSubscriptions.Count);
            this.m_RemovedSubscriptions.Clear();
        }

        /// <summary>
        /// Removes a single subscription, but only if it is still present and still invalid; an ID
        /// that is missing, or a subscription that became valid again, leaves everything unchanged.
        /// </summary>
        internal void RemoveInvalidSubscriptionSync(long lSubsID)
        {
            if (this.m_Subscriptions.ContainsKey(lSubsID))
            {
                Subscription cSub = this.m_Subscriptions[lSubsID];
                if (!cSub.IsValid)
                {
                    this.m_Subscriptions.Remove(cSub.ID);
                    
                    // Decrement Performance Counter "Presence - Subscriptions"
                    if (PresenceManager.ms_SubsCounter != null)
                        PresenceManager.ms_SubsCounter.Decrement();
                    
                    ClassTrace.TraceInfo("RemoveInvalidSubsciptionsSync", "[{0},{1}] SubID: ({2})", m_iSiteID, m_UserID, lSubsID);
                }
            }
        }

        /// <summary>
        /// Queues a delayed sweep over all subscriptions; the overload below targets a single
        /// subscription ID.
        /// </summary>
        internal void EnqueueRemoveInvalidSubscriptions()
        {
            this.PresentitiySiteManager.AddActionWithDelay(new RemoveInvalidSubscriptionsAction(this));
        }

        internal void EnqueueRemoveInvalidSubscriptions(long lSubsID)
        {
            this.PresentitiySiteManager.AddActionWithDelay(new RemoveInvalidSubscriptionsAction(this, lSubsID));
        }

        /// <summary>
        /// Appends this user's status for another site. A local user sends the last rich state and
        /// its timestamp, with the appointment text taking the place of the away text while it has
        /// not expired; a user of another site echoes the cached external state and date with
        /// m_sAwayText, which NotifySync copies from the external cache.
        /// </summary>
        internal void AddInterSiteStatusToListSync(List<TRichUserStatus> list)
        {
            TRichUserStatus s = new TRichUserStatus();
            s.gSiteID = this.gSiteID;
            s.iUserID = this.UserID;
            if (this.IsLocalPresentitiy)
            {
                // Don't use the busy/free/error state, but the state of the user (RichPresence)!
                s.eStatus = this.m_LastUserStatus;

                /* 14.06.2010
                 * Send Status timestamp
                 * Ticket #1006080447-12335 */
                s.cDateTime = this.m_dLastUserStatusChange;

                // add away or appointment text
                lock (this.m_oLockAwayText)
                {
                    // Example: away text "out" with an appointment text valid for another hour
                    // sends the appointment text; once that hour has passed, "out" is sent again.
                    if (this.m_dAppointmentExpirationDate > DateTime.UtcNow)
                    {
                        s.sAwayText = this.m_sAppointmentText;
                    }
                    else
                    {
                        s.sAwayText = this.m_sAwayText;
                    }
                }


            }
            else
            {
                s.eStatus = this.m_cExternalUserStatus.eUserState;

                /* 14.06.2010
                 * Send Status timestamp
                 * Ticket #1006080447-12335 */
                s.cDateTime = this.m_cExternalUserStatus.dStatusDate;

                // add away text
                lock (this.m_oLockAwayText)
                {
                    s.sAwayText = this.m_sAwayText;
                }
            }

            list.Add(s);
        }

        /// <summary>
        /// Recomputes and distributes the user's state. With a null subscription, every valid
        /// subscription is notified and the phonebook status is mapped and sent; otherwise only the
        /// given subscription is notified. In both cases the rich status for other sites is rebuilt
        /// when the state or the rich data changed.
        /// </summary>
        internal void NotifySync(Subscription cSubscription)
        {
            // 2011-10-28
            // avoid NullReferenceException in iteration, return if context was removed!
            #region Nullreference exception fix #201110280324
            if (cSubscription == null)
            {
                ClassTrace.TraceInfo("NotifySync", "All [{0},{1}({2})]", this.iSiteID, this.m_UserID, this.Name);
            }
            else
            {
                ClassTrace.TraceInfo("NotifySync", "Single [{0},{1}({2})]", this.iSiteID, this.m_UserID, this.Name);
            }

            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("NotifySync", "Skipped because context has been removed");
                return;
            }
            #endregion

            /* 03.07.2010
             * Domino 3.3 provoked an exception "Index was out of range. Must be less than 
             *   the size of the list.". In the stacktrace, the last method called was
             *   'PresenceDoc.CreatePresenceTupleAddressField'. The reason was the m_PublicationList,
             *   which wasn't cleaned befor PresenceDoc.CreatePresenceTupleAddressField begin called
             *   two times per loop, which provokes exceptions if a watcher wants 
             *   information about more than one user.
             */
            this.m_PublicationList.RemoveExpired(this);

            // Becomes true only when this run expires an appointment text; it is what causes the
            // self-subscription announcement further down.
            bool bPresDocUpdateRequired = false;
            // The flag is cleared before the state is computed, so a device change made while this
            // method runs queues a new notify instead of being lost.
            this.m_bNotifyQueued = false;
            RichUserState eNewUserState = RichUserState.Unavailable;

            if (this.IsLocalPresentitiy)
            {
                // Once the away expiry has passed, both manual flags are cleared whichever one was
                // set, and the expiry goes back to MaxValue even when neither flag was set, so
                // later runs skip this block.
                if (m_dAwayExpirationDate <= DateTime.UtcNow)
                {
                    if (m_bDoNotDisturb == true)
                    {
                        ClassTrace.TraceInfo("NotifySync", "DoNotDisturb Status of user {0}({1}) timed out", this.m_Name, this.UserID);
                        m_bDoNotDisturb = false;
                        m_bIsAway = false;
                        this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
                    }
                    else if (this.m_bIsAway == true)
                    {
                        ClassTrace.TraceInfo("NotifySync", "Away Status of user {0}({1}) timed out", this.m_Name, this.UserID);
                        m_bDoNotDisturb = false;
                        m_bIsAway = false;
                        this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
                    }
                    this.m_dAwayExpirationDate = System.DateTime.MaxValue;
                }

                // MinValue is excluded so that "no appointment" never counts as expired. On expiry
                // only the date is reset; the text stays stored but is no longer chosen, because
                // every lookup requires a future date.
                if (this.m_dAppointmentExpirationDate <= DateTime.UtcNow && !m_dAppointmentExpirationDate.Equals(DateTime.MinValue))
                {
                    ClassTrace.TraceInfo("NotifySync", "AppointmentText of user {0}({1}) timed out", this.m_Name, this.UserID);
                    m_dAppointmentExpirationDate = DateTime.MinValue;
                    bPresDocUpdateRequired = true;
                    m_bRichPresenceDataIsDirtyForPhoneBook = true; // include all away and app text data
                }
                else if (!m_dAppointmentExpirationDate.Equals(DateTime.MinValue))
                {
                    ClassTrace.TraceVerbose("NotifySync", "AppointmentText of user {0}({1}) is active until {2}", this.m_Name, this.UserID, m_dAppointmentExpirationDate);
                }

                // Collect an update of device list which are not in available state and merge rich state
                this.m_UserDevicesNotInStateAvailable = this.GetDeviceListNotInStateAvailable();
                eNewUserState = this.GetRichUserStateFromDeviceList();
                ClassTrace.TraceVerbose("NotifySync", "UserState from device list of user {0}({1}) is {2}", this.m_Name, this.UserID, eNewUserState);

                // The manual settings refine only a plain logged-on state. Example: the devices
                // give LoggedOn and both away and DND are set, so LoggedOn becomes Away and then
                // DoNotDisturb; with ActiveInternal from the devices, neither setting changes the
                // state.
                if (eNewUserState == RichUserState.LoggedOn && this.m_bIsAway == true)
                {
                    eNewUserState = RichUserState.Away;
                    ClassTrace.TraceVerbose("NotifySync", "UserState of user {0}({1}) is set to 'Away' because away status is manually set.", this.m_Name, this.UserID);
                }

                if ((eNewUserState == RichUserState.LoggedOn || eNewUserState == RichUserState.Away) && this.m_bDoNotDisturb == true)
                {
                    eNewUserState = RichUserState.DoNotDisturb;
                    ClassTrace.TraceVerbose("NotifySync", "UserState of user {0}({1}) is set to 'DoNotDisturb' because do no disturb status is manually set.", this.m_Name, this.UserID);
                }

                // compute rich presence state with alerting state
                this.m_LastUserStatusInclAlerting = this.GetRichStateFromDeviceListWithAlerting();
                if(this.m_LastUserStatusInclAlerting == RichUserState.LoggedOn && this.m_bIsAway == true)
                {
                    this.m_LastUserStatusInclAlerting = RichUserState.Away;
                }
                if((this.m_LastUserStatusInclAlerting == RichUserState.LoggedOn || this.m_LastUserStatusInclAlerting == RichUserState.Away) && this.m_bDoNotDisturb == true)
                {
                    this.m_LastUserStatusInclAlerting = RichUserState.DoNotDisturb;
                }
            }
            else
            {
                // external user
                eNewUserState = this.m_cExternalUserStatus.eUserState;
                this.m_sAwayText = this.m_cExternalUserStatus.sAwayText;
                this.m_sFwdNumber = this.m_cExternalUserStatus.sFwdNumber;
                this.m_bFwdToNumber = this.m_cExternalUserStatus.bFwdToNumber;
                this.m_bFwdToVoicemail = this.m_cExternalUserStatus.bFwdToVoicemail;

                this.m_LastUserStatusInclAlerting = eNewUserState;
            }

            // remove all subscriptions from down users
            if (IsLocalPresentitiy && this.m_UserDevices.Count == 0)
            {
                ClassTrace.TraceInfo("NotifySync", "Removing all subscriptions of user {1}({0}), because the user has no registed devices any more", this.m_Subscriptions.Values.Count, this.m_Name);
                this.PresentitiyManager.RemoveAllSubscriptionsBySubscriber(this.GetEntityID());
            }

            // create rich status and trigger cds info event
            if (this.m_LastUserStatus != eNewUserState || m_bRichPresenceDataIsDirtyForPhoneBook)
            {
                PresenceManager.GetPresentitiyManager().TraceToServer(TraceLevel.Verbose, "PresentityContext", "Rich status changed of user {0}({1}) from {2} to {3}", this.Name, this.GetEntityID(), this.m_LastUserStatus, eNewUserState);
                this.m_LastUserStatus = eNewUserState;

                // Create for each status change a TRichUserStatus
                TRichUserStatus cRichUserStatus = new TRichUserStatus();
                cRichUserStatus.gSiteID = this.gSiteID;
                cRichUserStatus.iUserID = this.UserID;
                cRichUserStatus.eStatus = eNewUserState;

                // add away text
                lock (this.m_oLockAwayText)
                {
                    if (this.m_dAppointmentExpirationDate > DateTime.UtcNow)
                    {
                        cRichUserStatus.sAwayText = this.m_sAppointmentText;
                    }
                    else
                    {
                        cRichUserStatus.sAwayText = this.m_sAwayText;
                    }

                    // add ForwardingConfig
                    cRichUserStatus.bFwdToVoiceMail = this.m_bFwdToVoicemail;
                    cRichUserStatus.bFwdToNumber = this.m_bFwdToNumber;
                    cRichUserStatus.sFwdNumber = this.m_sFwdNumber;
                }

                // 14.06.2010
                // to get same time stamps beween CDS and rest do not use DateTime.Now,
                // but the same value as computed above
                this.m_dLastUserStatusChange = cRichUserStatus.cDateTime;
                
                if (this.IsLocalPresentitiy)
                    SendIntersiteStatusActionWCF.AddStatus(this.GetEntityID(), cRichUserStatus);
            }

            // Notify all subscriptions or the subscription of the ArgsList.
            if (cSubscription == null)
            {
                /* 19.10.2010
                 *   init phonebook rich presence data change event
                 *   Ticket #201010191010-9462
                 *   - just notify the CDS, if this state data has changed and
                 *   - only notify if the local context valids as well
                 */
                foreach (Subscription cur_Subscription in this.m_Subscriptions.Values)
                {
                    if (cur_Subscription.IsValid == true)
                    {
                        // #201112150515 SiteId and EntityId added to verify inter-site subscription
                        if (cur_Subscription.IsValid
                            && cur_Subscription.SubscriberID.iSiteID == this.m_iSiteID
                            && cur_Subscription.SubscriberID.iEntityID == this.m_UserID)
                        {
                            if (bPresDocUpdateRequired == true)
                            {
                                ClassTrace.TraceInfo("NotifySync", "Init UserDataChange event for user {0}({1}) >> RichPresenceData changed", this.m_Name, this.m_UserID);
                                // A facade client is opened and closed for each matching
                                // subscription, so the announcement runs once per
                                // self-subscription.
                                WCFPresenceManagerFacadeClient cClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                                cClient.AnnounceUserPresenceDataChange(this.m_UserID);
                                cClient.Close();
                            }
                        }

                        if (cur_Subscription.IsValid == true)
                            cur_Subscription.Notify(eNewUserState);
                    }
                }
            }
            else
            {
                cSubscription.Notify(eNewUserState);
            }

            /* 05.09.2010
             *   New notification event for 'PresenceManagerSTA.svc' includes the users numbers 
             *   with their status.
             */
            if (cSubscription == null)
            {
                PhonebookStatus newPhonebookStatus = PhonebookStatus.LoggedOff;

                // map the user state to phonebook state
                if (this.IsLocalPresentitiy == true)
                {
                    // A local user counts as LoggedOn if any device gives the login state; an
                    // active call maps to Active even without such a device, and Away or
                    // DoNotDisturb only refine LoggedOn. Example: no device gives login but the
                    // state is ActiveInternal, so Active is sent.
                    foreach (UserDevice cur_device in this.m_UserDevices.Values)
                    {
                        if (cur_device.IsUserLoginStateTrueByThisDevice(this.m_eLoginDeviceType))
                        {
                            newPhonebookStatus = PhonebookStatus.LoggedOn;
                            break;
                        }
                    }

                    if (eNewUserState == RichUserState.ActiveExternal || eNewUserState == RichUserState.ActiveInternal)
                        newPhonebookStatus = PhonebookStatus.Active;

                    if (newPhonebookStatus == PhonebookStatus.LoggedOn && eNewUserState == RichUserState.Away)
                        newPhonebookStatus = PhonebookStatus.Away;

                    if (newPhonebookStatus == PhonebookStatus.LoggedOn && eNewUserState == RichUserState.DoNotDisturb)
                        newPhonebookStatus = PhonebookStatus.DoNotDisturb;
                }
                else
                {
                    // external user
                    newPhonebookStatus = PhonebookStatus.NoStatus;
                    // Maps the external rich state one to one; any value not listed here leaves
                    // NoStatus.
                    switch (eNewUserState)
                    {
                        case RichUserState.LoggedOn:
                        case RichUserState.Alerting:
                            {
                                newPhonebookStatus = PhonebookStatus.LoggedOn;
                                break;
                            }
                        case RichUserState.ActiveInternal:
                        case RichUserState.ActiveExternal:
                            {
                                newPhonebookStatus = PhonebookStatus.Active;
                                break;
                            }
                        case RichUserState.Unavailable:
                            {
                                newPhonebookStatus = PhonebookStatus.NoStatus;
                                break;
                            }
                        case RichUserState.LoggedOff:
                            {
                                newPhonebookStatus = PhonebookStatus.LoggedOff;
                                break;
                            }
                        case RichUserState.Away:
                            {
                                newPhonebookStatus = PhonebookStatus.Away;
                                break;
                            }
                        case RichUserState.DoNotDisturb:
                            {
                                newPhonebookStatus = PhonebookStatus.DoNotDisturb;
                                break;
                            }
                    }
                }

                if (ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    ClassTrace.TraceVerbose("NotifySync", "Forwarding Config: Fwd2VoiceMail={0}, Fwd2Number={1}, FwdNumber={2}", this.m_bFwdToVoicemail, this.m_bFwdToNumber, this.m_sFwdNumber);
                }

                // trigger potential change event
                ClassTrace.TraceInfo("NotifySync", "New Phonebook Status: {0}", newPhonebookStatus.ToString());

                // With dirty data, the full record with text and forwarding settings is sent and
                // the dirty flag is cleared; otherwise only the status pair is sent. In both cases
                // the new status becomes the last one, so the next comparison starts from it.
                if (this.m_LastPhonebookStatus != newPhonebookStatus || this.m_bRichPresenceDataIsDirtyForPhoneBook == true)
                {
                    if (this.m_bRichPresenceDataIsDirtyForPhoneBook == true)
                    {
                        ClassTrace.TraceInfo("NotifySync", "Changed Phonebook Status and Rich Status Data will be send to CDS.");
                        
                        string sAwayText = string.Empty;
                        // Only a local user can have an active appointment text; for a user of
                        // another site the away text copied from the external cache is sent.
                        if (IsLocalPresentitiy && this.m_dAppointmentExpirationDate > System.DateTime.UtcNow)
                            sAwayText = this.m_sAppointmentText;
                        else
                            sAwayText = this.m_sAwayText;
                        NotifyPhonebookStateToCDSAction.EnqueueUserStatus(this.m_iSiteID, this.m_UserID, this.m_LastPhonebookStatus, newPhonebookStatus, sAwayText, this.m_bFwdToVoicemail, this.m_bFwdToNumber, this.m_sFwdNumber);
                        this.m_LastPhonebookStatus = newPhonebookStatus;
                        this.m_bRichPresenceDataIsDirtyForPhoneBook = false;
                    }
                    else
                    {
                        ClassTrace.TraceInfo("NotifySync", "Changed Phonebook Status will be send to CDS.");
                        NotifyPhonebookStateToCDSAction.EnqueueUserStatus(this.m_iSiteID, this.m_UserID, this.m_LastPhonebookStatus, newPhonebookStatus);
                        this.m_LastPhonebookStatus = newPhonebookStatus;
                    }
                }
            }
        }

        /// <summary>
        /// Queues a publication action without delay; only the expiration date is passed on to it.
        /// </summary>
        internal void EnqueuePublication(DateTime ExpirationDate, string irgendwas)
        {
            m_PresentitySiteManager.AddAction(new PublicateAction(this, ExpirationDate));
        }

        /// <summary>
        /// Applies a publication: a publication of type None is rejected with an error trace, any
        /// other type adds itself to this context's PublicationList, and a delayed notify is queued
        /// unless one is already pending.
        /// </summary>
        internal void PublicateSync(Publication publication)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("PublicateSync", "Skipped because context has been removed");
                return;
            }

            if (publication.Type == ERegLessPublicationType.None)
            {
                ClassTrace.TraceError("PublicateSync", "Unknown publication type");
                return;
            }

            publication.OnAddPublication(this, this.PublicationList);

            if (this.m_bNotifyQueued == false)
            {
                this.m_bNotifyQueued = true;
                this.EnqueueNotify(true); // ! DELAY !
            }
        }

        /// <summary>
        /// Records the call state reported by the server for one device. None and Alerting are
        /// folded into None, and the value is stored only when the old or the new value is
        /// restpiCall, disturbed or ActiveExternal. Example: old None and new Alerting stores
        /// nothing; old disturbed and new Alerting stores None, which clears it. Returns false only
        /// for a removed context.
        /// </summary>
        internal bool SetInternalUserStateSync(string strDeviceSessionID, SimpleUserCallState eStatus, bool skipNotify = false)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetInternalUserStateSync", "Skipped because context has been removed");
                return false;
            }

            ClassTrace.TraceInfo("SetInternalUserStateSync", "({0},{1})", strDeviceSessionID, eStatus);

            if (this.m_UserDevices.ContainsKey(strDeviceSessionID))
            {
                // 'idle' and 'alerting' are stored as 'unknown'
                if(eStatus == SimpleUserCallState.None || eStatus == SimpleUserCallState.Alerting)
                {
                    eStatus = SimpleUserCallState.None;
                }
                bool bSaveStatus = false;
                if (this.m_UserDevices[strDeviceSessionID].ServerUserCallState == SimpleUserCallState.restpiCall)
                {
                    bSaveStatus = true;
                }
                else if (this.m_UserDevices[strDeviceSessionID].ServerUserCallState == SimpleUserCallState.disturbed)
                {
                    bSaveStatus = true;
                }
                else if (this.m_UserDevices[strDeviceSessionID].ServerUserCallState == SimpleUserCallState.ActiveExternal)
                {
                    bSaveStatus = true;
                }
                else if (eStatus == SimpleUserCallState.restpiCall)
                {
                    bSaveStatus = true;
                }
                else if (eStatus == SimpleUserCallState.disturbed)
                {
                    bSaveStatus = true;
                }
                else if (eStatus == SimpleUserCallState.ActiveExternal)
                {
                    bSaveStatus = true;
                }
                

                if (bSaveStatus)
                {
                    this.m_UserDevices[strDeviceSessionID].ServerUserCallState = eStatus; // store value
                    if (skipNotify == false)
                        this.EnqueueNotify(false);
                }
            }
            else
            {
                ClassTrace.TraceWarning("SetInternalUserStateSync", "Device not known");
            }
            return true;
        }

        /// <summary>
        /// Unlike the server path, every value except the folded None and Alerting pair is stored
        /// unfiltered into the device's RestApiUserCallState, and a notify follows unless
        /// skipNotify is set. An unknown device only causes a warning, and the result is still
        /// true.
        /// </summary>
        internal bool SetInternalUserStateFromRestpiCallSync(string strDeviceSessionID, SimpleUserCallState eStatus, bool skipNotify = false)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetInternalUserStateFromRestpiCallSync", "Skipped because context has been removed");
                return false;
            }

            ClassTrace.TraceInfo("SetInternalUserStateFromRestpiCallSync", "({0},{1})", strDeviceSessionID, eStatus);

            if (this.m_UserDevices.ContainsKey(strDeviceSessionID))
            {
                // 'idle' and 'alerting' are stored as 'unknown'
                if (eStatus == SimpleUserCallState.None || eStatus == SimpleUserCallState.Alerting)
                {
                    eStatus = SimpleUserCallState.None;
                }
                this.m_UserDevices[strDeviceSessionID].RestApiUserCallState = eStatus; // store value
                if (skipNotify == false)
                    this.EnqueueNotify(false);
            }
            else
            {
                ClassTrace.TraceWarning("SetInternalUserStateFromRestpiCallSync", "Device not known");
            }
            return true;
        }

        /// <summary>
        /// Takes a status from another site. A status that is not newer than the cached one is
        /// ignored and returns false; an accepted one queues an immediate notify and marks the
        /// phonebook data dirty only when text or forwarding changed, so a change of state alone
        /// sends only the status pair.
        /// </summary>
        internal bool SetExternalUserStateSync(TRichUserStatus cUserStatus)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetExternalUserStateSync", "Skipped because context has been removed");
                return false;
            }

            // This branch rebuilds the cache from the incoming values without a date check and
            // always marks the data dirty.
            if (this.m_cExternalUserStatus == null)
            {
                if (PresentitiyContext.ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    PresentitiyContext.ClassTrace.TraceVerbose("SetExternalUserStateSync", "User: {0},State {1}, from {2}, FreeText: {3}, Fwd :{4} ", this.GetEntityID().ToString(), cUserStatus.eStatus, cUserStatus.cDateTime, cUserStatus.sAwayText, (cUserStatus.bFwdToNumber || cUserStatus.bFwdToVoiceMail));
                }
                this.m_cExternalUserStatus = new ExternalUserStatus(cUserStatus.eStatus, cUserStatus.cDateTime, cUserStatus.sAwayText, cUserStatus.bFwdToVoiceMail, cUserStatus.bFwdToNumber, cUserStatus.sFwdNumber);
                this.m_bRichPresenceDataIsDirtyForPhoneBook = true; // #201202060111
                this.EnqueueNotify(false); // ! NO DELAY !
                return true;
            }

            bool bRichPresenceConfigChanged = false;
            if (m_cExternalUserStatus.SetStatus(cUserStatus.eStatus, cUserStatus.cDateTime, cUserStatus.sAwayText, cUserStatus.bFwdToVoiceMail, cUserStatus.bFwdToNumber, cUserStatus.sFwdNumber, out bRichPresenceConfigChanged))
            {
                if (PresentitiyContext.ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    PresentitiyContext.ClassTrace.TraceVerbose("SetExternalUserStateSync", "User: {0},State {1}, from {2}, FreeText: {3}, Fwd :{4} ", this.GetEntityID().ToString(), cUserStatus.eStatus, cUserStatus.cDateTime, cUserStatus.sAwayText, (cUserStatus.bFwdToNumber || cUserStatus.bFwdToVoiceMail));
                }

                // #201202060111
                // manage status changes: set flag to sent to data to phonebook
                if (bRichPresenceConfigChanged == true)
                    m_bRichPresenceDataIsDirtyForPhoneBook = true;
                
                this.EnqueueNotify(false); // ! NO DELAY !
                return true;
            }
            else
            {
                if (PresentitiyContext.ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    PresentitiyContext.ClassTrace.TraceVerbose("SetExternalUserStateSync", "Skipped because incomming status information is outdated.");
                }
            }

            return false;
        }


        /// <summary>
        /// Answers a busy query for one number. The baseline is NotLoggedIn, or Free when at least
        /// one device is missing from the unavailable snapshot; a per-number entry of Busy,
        /// Disabled or Free overrides it. Example: two devices, one unavailable and no entry for
        /// the number gives Free; an entry of Busy gives Busy.
        /// </summary>
        internal BusyStatus GetBusyStatus(string sNumber)
        {
            BusyStatus t_result = BusyStatus.NotLoggedIn;

            if (this.m_UserDevices.Count > this.m_UserDevicesNotInStateAvailable.Count)
                t_result = BusyStatus.Free;

            // The reference is copied once, so a rebuild that swaps the dictionary in between
            // cannot split the ContainsKey check and the read.
            Dictionary<string, ENumberStatus> collection = this.m_NumberStatusList;
            if (collection.ContainsKey(sNumber))
            {
                // A status other than Busy, Disabled or Free leaves the baseline computed above.
                switch (collection[sNumber])
                {
                    case ENumberStatus.Busy:
                        t_result = BusyStatus.Busy;
                        break;

                    case ENumberStatus.Disabled:
                        t_result = BusyStatus.Disabled;
                        break;

                    case ENumberStatus.Free:
                        t_result = BusyStatus.Free;
                        break;
                }
                ClassTrace.TraceInfo("GetBusyStatus", "BusyState for number {0} of user {1} is {2}", sNumber, this.m_Name, t_result);
                return t_result;
            }
            else
            {
                ClassTrace.TraceWarning("GetBusyStatus", "No BusyState for number {0} of user {1} returning {2}", sNumber, this.Name, t_result);
                return t_result;
            }
        }

        /// <summary>
        /// Stores the line states a device reported, then rebuilds the aggregated number list. A
        /// notify is queued only when the device's "all lines disabled" state flips, so busy
        /// queries see line changes at once, while watchers hear about them only through that flag
        /// or other triggers. Returns false for a removed context or an unknown device.
        /// </summary>
        internal bool SetNumberStatusSync(string strDeviceSessionID, TNumberStatus[] acNumbers, bool bResetAllOldStatusInformation)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetNumberStatusSync", "Skipped because context has been removed");
                return false;
            }

            ClassTrace.TraceInfo("SetNumberStatusSync", "({0},...,{1})", strDeviceSessionID, bResetAllOldStatusInformation);

            if (ClassTrace.TraceSwitch.TraceVerbose == true)
            {
                foreach (TNumberStatus cur_status in acNumbers)
                {
                    StringBuilder stbMsg = new StringBuilder();
                    if (stbMsg.Length > 0) stbMsg.Append(", ");
                    stbMsg.Append(String.Format("{0}: {1}", cur_status.sNumber, cur_status.eStatus));
                    STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, stbMsg.ToString());
                }
            }

            UserDevice cDevice = this.GetAdressedDeviceSync(strDeviceSessionID);

            if (cDevice != null)
            {
                cDevice.SetNumberStatus(acNumbers, bResetAllOldStatusInformation);
                this.CreateNewNumberStatusList();

                // Judged from the incoming array alone: an empty array counts as all lines
                // disabled, and any single entry that is not Disabled makes the flag false.
                bool allLinesDisabled = true;
                foreach(var i in acNumbers)
                {
                    if(i.eStatus != ENumberStatus.Disabled)
                    {
                        allLinesDisabled = false;
                        break;
                    }
                }

                if(allLinesDisabled != cDevice.AllLinesDisabled)
                {
                    cDevice.AllLinesDisabled = allLinesDisabled;
                    EnqueueNotify(false);
                }
                return true;
            }
            else
            {
                ClassTrace.TraceWarning("SetNumberStatusSync", "Device not known");
            }

            return false;
        }

        /// <summary>
        /// Stores whether the device has a busy line and queues an immediate notify only when the
        /// value actually changes; GetRichUserStateFromDeviceList turns a busy line into
        /// ActiveInternal.
        /// </summary>
        internal bool SetBusyLineInfoSync(string strDeviceSessionID, bool value)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetBusyLineInfoSync", "Skipped because context has been removed");
                return false;
            }

            ClassTrace.TraceInfo("SetBusyLineInfoSync", "({0},{1})", strDeviceSessionID, value);

            UserDevice cDevice = this.GetAdressedDeviceSync(strDeviceSessionID);

            if (cDevice != null)
            {
                bool notify = cDevice.HasBusyLine != value;
                cDevice.HasBusyLine = value;

                if (notify)
                    EnqueueNotify(false);
                return true;
            }
            else
            {
                ClassTrace.TraceWarning("SetBusyLineInfoSync", "Device not known");
            }

            return false;
        }

        /// <summary>
        /// Applies an automatically detected away state for one device. A notify is queued when the
        /// value changed, when the device had no away status before, or when a reset has happened
        /// since the last notify. Exceptions are traced and turn into false.
        /// </summary>
        internal bool SetDetectedAwayStatusSync(string strDeviceSessionID, bool bIsAway)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetDetectedAwayStatusSync", "Skipped because context has been removed");
                return false;
            }

            ClassTrace.TraceInfo("SetDetectedAwayStatusSync", "({0}({1}),SessionID: {2},Away: {3})", this.m_Name, this.UserID, strDeviceSessionID, bIsAway);

            try
            {
                UserDevice cDevice = this.GetAdressedDeviceSync(strDeviceSessionID);

                if (cDevice != null)
                {
                    ClassTrace.TraceVerbose("SetDetectedAwayStatusSync", "AddressedDevice found");

                    // Read before SetAwayStatus runs, so it reflects whether the device had an
                    // away status before this report.
                    bool IsNewDevice = cDevice.IsAwayStatusSet == false;
                    if (cDevice.SetAwayStatus(bIsAway) || IsNewDevice || m_bDetectedAwayStateResetDone)
                    {
                        ClassTrace.TraceVerbose("SetDetectedAwayStatusSync", "Away Status changed or new device");
                        this.m_bDetectedAwayStateResetDone = false;
                        this.EnqueueNotify(false);
                        return true;
                    }
                }
                else
                {
                    // The method "PresenceManager.ResetDetectedAwayStatus" calls "SetDetectedAwayStatusSync"
                    // with 'reset' for each KeyValuePair of 'ms_UserDeviceDictionary' where SessionId != 'reset'
                    // and with sessionId 'reset' once
                    if (strDeviceSessionID.Equals("reset", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ClassTrace.TraceVerbose("SetDetectedAwayStatusSync", "Reset detected away state for all user devices");
                        this.m_bDetectedAwayStateResetDone = true;
                        foreach (UserDevice cur_udev in this.GetAllUserDevices())
                        {
                            cur_udev.SetAwayStatus(false);
                        }
                        this.EnqueueNotify(false);
                        return true;
                    }

                    ClassTrace.TraceWarning("SetDetectedAwayStatusSync", "Device not known");
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceException(e, true);
            }

            return false;
        }

        /// <summary>
        /// Sets a device's availability and queues an immediate notify; an unknown session ID only
        /// logs a warning. The aggregated number list is not rebuilt here, so it keeps its old
        /// content until the next device or number update rebuilds it.
        /// </summary>
        internal void SetDeviceStateAvailableSync(string strSessionID, bool bAvailable)
        {
            if (!m_UserDevices.ContainsKey(strSessionID))
            {
                ClassTrace.TraceWarning("SetDeviceStateAvailable not possible due to missing device with SessionId:{0}", strSessionID);
                return;
            }

            m_UserDevices[strSessionID].IsDeviceInStateAvailable = bAvailable;
            EnqueueNotify(false);
            ClassTrace.TraceInfo("SetDeviceStateAvailable for device with SessionId:{0} to state:{1}", strSessionID, bAvailable);
        }

        /// <summary>
        /// Reads the snapshot taken by the last local NotifySync; a session ID that is unknown, or
        /// not yet seen by NotifySync, reports as available.
        /// </summary>
        internal bool IsDeviceInStateAvailable(string sSessionID)
        {
            return !m_UserDevicesNotInStateAvailable.Contains(sSessionID);
        }

        /// <summary>
        /// Prefers the appointment text while its expiry is in the future, otherwise returns the
        /// away text, and reads both under the same lock the setters use.
        /// </summary>
        internal string GetAwayText()
        {
            lock (m_oLockAwayText)
            {
                if (m_dAppointmentExpirationDate > DateTime.UtcNow)
                {
                    return this.m_sAppointmentText;
                }
                return this.m_sAwayText;
            }
        }

        /// <summary>
        /// Set away and DoNotDistub information
        /// </summary>
        /// <returns>true if no error occure, false in case of an error</returns>
        internal bool SetAwayStatusSync(bool bIsAway, bool bDoNotDisturb, string strAwayText, DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
        {
            // #201111250204
            // the 'ActionItems.SubscribeAction' check if a context for this context exists and 
            // adds this context to a PresentitiySiteManager
            // e.g. this occures even after during removing a context 
            // The solution is not verry clean but it work as workaround: just return if Remove was called on this context
            if (m_bRemoved)
            {
                ClassTrace.TraceInfo("SetAwayStatusSync", "Skipped because context has been removed");
                return false;
            }

            ClassTrace.TraceInfo("SetAwayStatusSync", "away: {0}, dnd: {1}, awayText: {2}, awayExp: {3}, appointText: {4}, appointExp: {5}",
                bIsAway, bDoNotDisturb, strAwayText, dAwayExpirationDate, sAppointmentText, dAppointmentExpirationDate);

            bool bNotifyUsers = false;
            // Updates each field only when it differs and records whether watchers must hear about
            // it. Changes to the texts and to the appointment date also mark the phonebook data
            // dirty, while a change to the away flags or the away expiry only causes a notify.
            lock (this.m_oLockAwayText)
            {
                if(this.m_bDoNotDisturb != bDoNotDisturb)
                {
                    bNotifyUsers = true;
                    this.m_bDoNotDisturb = bDoNotDisturb;
                }

                if(this.m_bIsAway != bIsAway)
                {
                    bNotifyUsers = true;
                    this.m_bIsAway = bIsAway;
                }

                if(!this.m_dAwayExpirationDate.Equals(dAwayExpirationDate))
                {
                    bNotifyUsers = true;
                     this.m_dAwayExpirationDate = dAwayExpirationDate;
                }

                if (!this.m_dAppointmentExpirationDate.Equals(dAppointmentExpirationDate))
                {
                    bNotifyUsers = true;
                    this.m_dAppointmentExpirationDate = dAppointmentExpirationDate;
                    this.m_bRichPresenceDataIsDirtyForPhoneBook = true;
                }

                // A flag that was set together with an expiry already in the past is cleared right
                // away. Example: DND true with an expiry a minute ago is stored, found expired and
                // cleared, and a notify is queued.
                if(this.m_bDoNotDisturb == true && this.m_dAwayExpirationDate <= System.DateTime.UtcNow)
                {
                    bNotifyUsers = true;
                    this.m_bDoNotDisturb = false;
                    ClassTrace.TraceInfo("SetAwayStatusSync", "{0} ({1}), DND expired: {2}", this.m_Name, this.UserID, this.m_dAwayExpirationDate);
                }

                if(this.m_bIsAway == true && this.m_dAwayExpirationDate <= System.DateTime.UtcNow)
                {
                    bNotifyUsers = true;
                    this.m_bIsAway = false;
                    ClassTrace.TraceInfo("SetAwayStatusSync", "{0} ({1}), away expired: {2}", this.m_Name, this.UserID, this.m_dAwayExpirationDate);
                }

                if (!m_sAppointmentText.Equals(sAppointmentText, StringComparison.InvariantCulture))
                {
                    bNotifyUsers = true;
                    m_sAppointmentText = sAppointmentText;
                    m_bRichPresenceDataIsDirtyForPhoneBook = true;
                }

                if (!m_sAwayText.Equals(strAwayText, StringComparison.InvariantCulture))
                {
                    bNotifyUsers = true;
                    m_sAwayText = strAwayText;
                    m_bRichPresenceDataIsDirtyForPhoneBook = true;
                }
                
                if(bNotifyUsers)
                    EnqueueNotify(false);

                // Timers are recreated whenever something changed or dirty data is still waiting
                // from an earlier change, so a new expiry always gets a trigger.
                if(bNotifyUsers == true || this.m_bRichPresenceDataIsDirtyForPhoneBook == true)
                    CreateSyncTriggers();

                ClassTrace.TraceInfo("SetAwayStatusSync", "{0} ({1}), NotifyRequired: {2}, RPDirty: {3}", this.m_Name, this.UserID, bNotifyUsers, this.m_bRichPresenceDataIsDirtyForPhoneBook);
            }

            ClassTrace.TraceInfo("SetAwayStatusSync", "{0} ({1}), Away: {2}, DND: {3}, FreeText: {4}, AppText: {5}, AppExp: {6}", this.m_Name, this.UserID, this.m_bIsAway, this.m_bDoNotDisturb, this.m_sAwayText, this.m_sAppointmentText, m_dAppointmentExpirationDate);
            return true;
        }

        /// <summary>
        /// Aggregates the number states of devices in the available state only into a fresh
        /// case-insensitive dictionary; unavailable devices therefore contribute nothing to busy
        /// queries.
        /// </summary>
        private void CreateNewNumberStatusList()
        {
            Dictionary<string, ENumberStatus> dictionary = new Dictionary<string, ENumberStatus>(StringComparer.InvariantCultureIgnoreCase);
            foreach (UserDevice cur_udev in this.m_UserDevices.Values)
            {
                if (cur_udev.IsDeviceInStateAvailable)
                    cur_udev.AggregateNumberStatus(ref dictionary);
            }

            if (ClassTrace.TraceSwitch.TraceVerbose == true)
            {
                StringBuilder stbMsg = new StringBuilder();
                foreach (string key in dictionary.Keys)
                    stbMsg.AppendLine(String.Format("{0},{1}", key, dictionary[key]));

                ClassTrace.TraceVerbose("CreateNewNumberStatusList", "{0} ({1}): New Number Status of all {2} devices:", m_Name, m_UserID, this.m_UserDevices.Count);
                STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, stbMsg.ToString());
            }


            this.m_NumberStatusList = dictionary;
        }

        internal PublicationList PublicationList
        {
            get { return this.m_PublicationList; }
        }

        /// <summary>
        /// Serializes a presence document for the site GUID, the user ID and the name of this
        /// context.
        /// </summary>
        internal string CreatePresenceDoc()
        {
            return PresenceDoc.Create(this.gSiteID.ToString(), this.m_UserID, this.m_Name).Serialize();
        }

        /// <summary>
        /// Derives the local state from the devices. Logging on raises LoggedOff to LoggedOn, a
        /// busy line or a restpi call gives ActiveInternal, and ActiveExternal ends the loop.
        /// Afterwards, DoNotDisturb wins if every device has all lines disabled, and Away replaces
        /// LoggedOn when every login-relevant device with an away status is away. Example: two such
        /// devices, both away, give Away; if one is not away the result stays LoggedOn.
        /// </summary>
        private RichUserState GetRichUserStateFromDeviceList()
        {
            StringBuilder stbMsg = null;
            if (ClassTrace.TraceSwitch.TraceVerbose == true)
            {
                stbMsg = new StringBuilder(1000);
            }
            else
            {
                stbMsg = new StringBuilder(0);
            }
            bool bCanBeAway = false; // a user can be away if one device can be away. restapi directors can not be away.
            bool bIsNotAway = true; // stays true only while every relevant away enabled device is away
            bool bNoDeviceActive = this.m_UserDevices.Values.Count > 0; // if no device of the user is online, the user can't be busy, doNotDisturb or away.
            RichUserState uRichState = RichUserState.LoggedOff;
            foreach (UserDevice cur_udev in this.m_UserDevices.Values)
            {
                if (ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    stbMsg.AppendLine(cur_udev.GetDeviceTraceInfo());
                }
                
                if (cur_udev.AllLinesDisabled == false)
                {
                    bNoDeviceActive = false;
                }
                else if (ClassTrace.TraceSwitch.TraceVerbose == true)
                    stbMsg.AppendFormat("All lines are disabled for device {0} are disabled\n", cur_udev.DeviceSessionID);

                // Login can only lift LoggedOff, so a later device never drops an already busy
                // state back to LoggedOn.
                if (cur_udev.IsUserLoginStateTrueByThisDevice(this.m_eLoginDeviceType) && uRichState == RichUserState.LoggedOff)
                {
                    uRichState = RichUserState.LoggedOn;
                    if (ClassTrace.TraceSwitch.TraceVerbose == true)
                    {
                        stbMsg.AppendFormat("User get logged in state from this device\n");
                    }
                }
                
                // A busy line sets ActiveInternal unconditionally, but this step is never reached
                // after ActiveExternal, because the loop stops there.
                if (cur_udev.HasBusyLine == true)
                {
                    uRichState = RichUserState.ActiveInternal;
                    if (ClassTrace.TraceSwitch.TraceVerbose == true)
                    {
                        stbMsg.AppendFormat("device {0} has at least one busy (not ringing, not disabled, not free) line.\n", cur_udev.DeviceSessionID);
                    }
                }

                
                if (cur_udev.UserCallState != SimpleUserCallState.None)
                {
                    if (uRichState != RichUserState.ActiveExternal && cur_udev.UserCallState == SimpleUserCallState.restpiCall)
                        uRichState = RichUserState.ActiveInternal;

                    if (cur_udev.UserCallState == SimpleUserCallState.ActiveExternal)
                    {
                        if (ClassTrace.TraceSwitch.TraceVerbose == true)
                        {
                            stbMsg.AppendFormat("User is active external no further check nessesary.\n");
                        }
                        uRichState = RichUserState.ActiveExternal;
                        // Devices after the external one are not examined, so they cannot clear
                        // the "no device active" check or affect the away evaluation.
                        break; // is external and no further check is nessesary;
                    }
                }
                if (cur_udev.IsUserLoginStateTrueByThisDevice(this.m_eLoginDeviceType) && cur_udev.IsAwayStatusSet == true)
                {
                    if (ClassTrace.TraceSwitch.TraceVerbose == true)
                    {
                        stbMsg.AppendFormat("Device can set away status and device is relevant (LoginDeviceType).\n");
                    }
                    
                    bCanBeAway = true;
                    if (cur_udev.IsAway == false)
                    {
                        bIsNotAway = false;
                        if (ClassTrace.TraceSwitch.TraceVerbose == true)
                        {
                            stbMsg.AppendFormat("User is not away.\n");
                        }
                    }
                }
            }

            // Example: one device whose lines are all disabled gives DoNotDisturb even when that
            // device reported ActiveExternal; with no devices at all the flag starts false, so the
            // result stays LoggedOff.
            if (bNoDeviceActive == true)
            {
                uRichState = RichUserState.DoNotDisturb;
                if (ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    stbMsg.AppendFormat("All lines of all devices are disabled, so state is 'DoNotDisturb'\n");
                }
            }

            if (bCanBeAway == true && bIsNotAway == true && uRichState == RichUserState.LoggedOn)
            {
                uRichState = RichUserState.Away; // all relevant away enabled devices are away.
            }

            #region trace result
            if (ClassTrace.TraceSwitch.TraceVerbose == true)
            {
                ClassTrace.TraceVerbose("GetRichUserStateFromDeviceList", "{0}({1}) returns: {2}", this.m_Name, this.UserID, uRichState);
                SWConfigDataSharedLib.Tracing.STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, stbMsg.ToString());
            }
            #endregion

            return uRichState;
        }

        private List<string> GetDeviceListNotInStateAvailable()
        {
            var result = new List<string>();
            foreach (UserDevice cur_udev in this.m_UserDevices.Values)
            {
                if (cur_udev.IsDeviceInStateAvailable == false)
                    result.Add(cur_udev.DeviceSessionID);
            }

            return result;
        }

        /// <summary>
        /// Works like GetRichUserStateFromDeviceList, but ringing devices (disturbed) yield
        /// Alerting unless a call is already active. Busy lines and disabled lines are not
        /// considered, and every device with an away status counts for Away, not only
        /// login-relevant ones. A restpi call still overrides Alerting with ActiveInternal.
        /// </summary>
        private RichUserState GetRichStateFromDeviceListWithAlerting()
        {
            bool bCanBeAway = false; // a user can be away if one device can be away. restapi directors can not be away.
            bool bIsNotAway = true; // stays true only while every away enabled device is away
            RichUserState uRichState = RichUserState.LoggedOff;
            foreach (UserDevice cur_udev in this.m_UserDevices.Values)
            {
                // search for login/away information
                if (cur_udev.IsUserLoginStateTrueByThisDevice(this.m_eLoginDeviceType) && uRichState == RichUserState.LoggedOff)
                {
                    uRichState = RichUserState.LoggedOn;
                }

                // search for user call state
                if (cur_udev.UserCallState != SimpleUserCallState.None)
                {
                    if (uRichState != RichUserState.ActiveExternal && uRichState != RichUserState.ActiveInternal && cur_udev.UserCallState == SimpleUserCallState.disturbed)
                        uRichState = RichUserState.Alerting;

                    if (uRichState != RichUserState.ActiveExternal && cur_udev.UserCallState == SimpleUserCallState.restpiCall)
                        uRichState = RichUserState.ActiveInternal;

                    if (cur_udev.UserCallState == SimpleUserCallState.ActiveExternal)
                    {
                        uRichState = RichUserState.ActiveExternal; // is external and no further check is nessesary;
                        break;
                    }
                }
                if (cur_udev.IsAwayStatusSet == true)
                {
                    bCanBeAway = true;
                    if (cur_udev.IsAway == false)
                    {
                        bIsNotAway = false;
                    }
                }
            }
            if (bCanBeAway == true && bIsNotAway == true && uRichState == RichUserState.LoggedOn)
            {
                uRichState = RichUserState.Away;
            }

            return uRichState;
        }

        /// <summary>
        /// Returns the device stored under the session ID, or null when there is none; the
        /// Set...Sync methods treat null as "device not known".
        /// </summary>
        private UserDevice GetAdressedDeviceSync(string strDeviceSessionID)
        {
            UserDevice cResult = null;
            if (this.m_UserDevices.ContainsKey(strDeviceSessionID))
            {
                cResult = this.m_UserDevices[strDeviceSessionID];
            }
            return cResult;
        }

        /// <summary>
        /// Copies the devices into a new list, so callers can work on it without touching the
        /// dictionary.
        /// </summary>
        private List<UserDevice> GetAllUserDevices()
        {
            List<UserDevice> cResult = new List<UserDevice>();
            foreach (UserDevice cur_udev in this.m_UserDevices.Values)
            {
                cResult.Add(cur_udev);
            }
            return cResult;
        }

        internal UserDevice GetUserDevice(string sessionId)
        {
            UserDevice cres;
            if(this.m_UserDevices.TryGetValue(sessionId, out cres))
                return cres;
            return null;

        }

        /// <summary>
        /// Hands the site manager a NotifyTrigger at the away expiry while away or DND is active,
        /// and another at the appointment expiry, so the expiry is applied by a later NotifySync
        /// even when no other event arrives. Nothing is created before a manager is assigned, for
        /// users of other sites, for MaxValue expiries or for times already past.
        /// </summary>
        private void CreateSyncTriggers()
        {
            if (this.m_PresentitySiteManager == null)
            {
                ClassTrace.TraceWarning("CreateSyncTriggers", "PresentitySiteManager object was not initialized yet");
                return;
            }

            if (IsLocalPresentitiy == false)
            {
                ClassTrace.TraceWarning("CreateSyncTriggers", "Triggers can only be created for the local site!");
                return;
            }

            if (this.m_bDoNotDisturb == true || this.m_bIsAway == true)
            {
                if (!this.m_dAwayExpirationDate.Equals(System.DateTime.MaxValue))
                {
                    if (this.m_dAwayExpirationDate > System.DateTime.UtcNow) // only create a trigger if awayexpdate > utc now
                    {
                        ClassTrace.TraceInfo("CreateSyncTriggers", "Away or DND for user {0} ({1}) will expire at {2} ({3})", this.m_Name, this.m_UserID, this.m_dAwayExpirationDate, this.m_dAwayExpirationDate.Ticks);
                        this.m_PresentitySiteManager.EnqueueNotifyTrigger(new NotifyTrigger(this.m_dAwayExpirationDate, this));
                    }
                }
            }

            if (this.m_dAppointmentExpirationDate > System.DateTime.UtcNow && !m_dAppointmentExpirationDate.Equals(DateTime.MaxValue))
            {
                ClassTrace.TraceInfo("CreateSyncTriggers", "AppointmentText for user {0} ({1}) will expire at {2}", this.m_Name, this.m_UserID, this.m_dAppointmentExpirationDate);
                this.m_PresentitySiteManager.EnqueueNotifyTrigger(new NotifyTrigger(this.m_dAppointmentExpirationDate, this));
            }
        }


        /// <summary>
        /// Converts every device into its transport form together with its session ID, for callers
        /// outside the presence manager.
        /// </summary>
        public List<KeyValuePair<string, TUserDevice>> GetUserDevices()
        {
            List<KeyValuePair<string, TUserDevice>> cResult = new List<KeyValuePair<string, TUserDevice>>();
            foreach (var cur in m_UserDevices)
                cResult.Add(new KeyValuePair<string, TUserDevice>(cur.Key, cur.Value.CreateTransportObject(this.m_UserID)));


            return cResult;
        }

        /// <summary>
        /// Sends the current phonebook status again as both the old and the new value, with the
        /// away text (not an appointment text) and the forwarding settings, without changing any
        /// state.
        /// </summary>
        public void ResendUserStatus()
        {
            NotifyPhonebookStateToCDSAction.EnqueueUserStatus(this.m_iSiteID, this.m_UserID, this.m_LastPhonebookStatus, this.m_LastPhonebookStatus, m_sAwayText, m_bFwdToVoicemail, m_bFwdToNumber, m_sFwdNumber);            
        }

        /// <summary>
        /// Looks the given ID up among the device session IDs, case-insensitively like every other
        /// lookup in this dictionary.
        /// </summary>
        internal bool IsMobileDeviceRegistered(string applicationId)
        {
            return m_UserDevices.ContainsKey(applicationId);
        }

        /// <summary>
        /// Cache of the status a user of another site last reported; SetStatus accepts an update
        /// only when its timestamp is strictly newer, so updates that arrive out of order cannot
        /// overwrite newer data.
        /// </summary>
        private class ExternalUserStatus
        {
            private object m_LockObj;

            internal RichUserState eUserState;
            internal DateTime dStatusDate;
            internal string sAwayText;
            internal bool bFwdToNumber;
            internal bool bFwdToVoicemail;
            internal string sFwdNumber;

            /// <summary>
            /// Starts as Unavailable with a MinValue date, so the first real status from another
            /// site is always newer and is accepted.
            /// </summary>
            internal ExternalUserStatus()
            {
                this.m_LockObj = new object();
                this.eUserState = RichUserState.Unavailable;
                this.sAwayText = String.Empty;
                this.dStatusDate = DateTime.MinValue;
                this.bFwdToNumber = false;
                this.bFwdToVoicemail = false;
                this.sFwdNumber = String.Empty;
            }

            internal ExternalUserStatus(RichUserState eState, DateTime dDate, string sAwayText, bool bFwdToVoicemail, bool bFwdToNumber, string sFwdNumber)
            {
                this.m_LockObj = new object();
                this.eUserState = eState;
                this.dStatusDate = dDate;
                this.sAwayText = sAwayText;
                this.sFwdNumber = sFwdNumber;
                this.bFwdToVoicemail = bFwdToVoicemail;
                this.bFwdToNumber = bFwdToNumber;
            }

            /// <summary>
            /// Applies a status when its date is newer and reports whether text or forwarding data
            /// changed; the state itself does not count as a configuration change. Example: stored
            /// ticks T, incoming T is rejected and false is returned; incoming T+1 is stored, and a
            /// changed away text sets the out flag.
            /// </summary>
            internal bool SetStatus(RichUserState eState, DateTime dDate, string sAwayText, bool bFwdToVoicemail, bool bFwdToNumber, string sFwdNumber, out bool bRichPresenceConfigChanged)
            {
                bRichPresenceConfigChanged = false;
                if (PresentitiyContext.ClassTrace.TraceSwitch.TraceVerbose == true)
                {
                    PresentitiyContext.ClassTrace.TraceVerbose("SetStatus", "New State: {0}, New Date {1}, Old Date {2}", eState, dDate, this.dStatusDate);
                }

                // check if set status is newer than previous status in the cache
                lock (this.m_LockObj)
                {
                    if (this.dStatusDate < dDate)
                    {
                        // #201202060111
                        // manage that status changes can be detected
                        if (!this.sAwayText.Equals(sAwayText))
                            bRichPresenceConfigChanged = true;
                        else if (!this.sFwdNumber.Equals(sFwdNumber))
                            bRichPresenceConfigChanged = true;
                        else if (!this.bFwdToVoicemail.Equals(bFwdToVoicemail))
                            bRichPresenceConfigChanged = true;
                        else if (!this.bFwdToNumber.Equals(bFwdToNumber))
                            bRichPresenceConfigChanged = true;

                        this.eUserState = eState;
                        this.dStatusDate = dDate;
                        this.sAwayText = sAwayText;
                        this.bFwdToNumber = bFwdToNumber;
                        this.bFwdToVoicemail = bFwdToVoicemail;
                        this.sFwdNumber = sFwdNumber;
                        return true;
                    }
                    return false;
                }
            }
        }
    }
}
