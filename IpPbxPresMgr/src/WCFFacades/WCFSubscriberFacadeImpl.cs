using System;
using System.Collections.Generic;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxPresMgr.PresentityManagement;
using IpPbxPresMgr.PresentityManagement.ActionItems;
using IpPbxPresMgr.WCFFacades.interfaces;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxPresMgr.WCFFacades
{
    /// <summary>
    /// WCF subscriber facade: a watcher process subscribes to the state of users and gets each
    /// new state through its INotifyCallback channel. One instance per session; the session's
    /// subscriptions end with Reset or when the callback channel fails.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WCFSubscriberFacadeImpl : ISubscriberFacade
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.PresenceManager, typeof(WCFSubscriberFacadeImpl));

        /// <summary>Lifetime of a subscription made through this facade (one day; Reset ends it sooner).</summary>
        internal const int SubscriptionTimeoutInSeconds = 86400;

        private readonly List<Subscription> m_Subscriptions = new List<Subscription>();

        /// <summary>
        /// Subscribes the calling session to the state of a user; the current state and every
        /// change arrive through OnNotify. An unknown user or site ends in a fault.
        /// </summary>
        public void SubscribeForUserState(QualilifiedEntityID entityID)
        {
            ClassTrace.TraceInfo("SubscribeForUserState", "({0})", entityID);
            if (entityID == null)
            {
                throw new FaultException("entityID is missing");
            }
            INotifyCallback callback = OperationContext.Current.GetCallbackChannel<INotifyCallback>();
            PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
            PresentitiyContext cContext;
            try
            {
                cContext = cPresenceManager.GetPresentityContext(entityID);
            }
            catch (ArgumentException ex)
            {
                throw new FaultException(ex.Message);
            }

            // The watcher is no user of the site: it is named by the local site and entity 0, so
            // the subscription is never taken for the user's own one.
            QualilifiedEntityID cSubscriberID = new QualilifiedEntityID(cContext.GetEntityID().iSiteID, 0, QualilifiedEntityType.User);
            WCFCallbackSubscription cSubscription = new WCFCallbackSubscription(cContext, callback, entityID, SubscriptionTimeoutInSeconds, cSubscriberID);
            lock (m_Subscriptions)
            {
                m_Subscriptions.Add(cSubscription);
            }
            cPresenceManager.AddSubscription(cSubscription);
            cContext.PresentitiySiteManager.AddAction(new SubscribeAction(cContext, cSubscription));
        }

        /// <summary>
        /// Registers a device of the given type for a user of the local site, as the telephony
        /// server does on a login (session id, loopback address, login time now).
        /// </summary>
        public void TestRegisterDevice(int userId, string deviceSessionId, int deviceType)
        {
            ClassTrace.TraceInfo("TestRegisterDevice", "({0},{1},{2})", userId, deviceSessionId, deviceType);
            try
            {
                new PresenceManagerImpl().RegisterUserDevice(userId, deviceSessionId, "TestDevice", "127.0.0.1", "127.0.0.1",
                    deviceType, "0.0.0.0", string.Empty, false, DateTime.UtcNow.ToFileTimeUtc(), "en", string.Empty, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                throw new FaultException(ex.Message);
            }
        }

        /// <summary>True when the name or number belongs to a user the presence manager knows.</summary>
        public bool IsPresentity(string number)
        {
            ClassTrace.TraceVerbose("IsPresentity", "({0})", number);
            return !string.IsNullOrEmpty(number) && PresenceManager.GetPresentitiyManager().GetPresentityContext(number) != null;
        }

        /// <summary>Ends every subscription this session made.</summary>
        public void Reset()
        {
            Subscription[] aSubscriptions;
            lock (m_Subscriptions)
            {
                aSubscriptions = m_Subscriptions.ToArray();
                m_Subscriptions.Clear();
            }
            ClassTrace.TraceInfo("Reset", "{0} subscriptions", aSubscriptions.Length);
            foreach (Subscription cSubscription in aSubscriptions)
            {
                PresenceManager.GetPresentitiyManager().RemoveSubscription(cSubscription);
            }
        }
    }

    /// <summary>
    /// A subscription whose watcher is a WCF client: each new state goes to its callback channel as
    /// OnNotify(subscribed user, state name). A failing channel ends the subscription.
    /// </summary>
    internal class WCFCallbackSubscription : Subscription
    {
        private readonly INotifyCallback m_Callback;
        private readonly QualilifiedEntityID m_SubscribedID;
        private RichUserState? m_LastNotifiedUserState;

        public WCFCallbackSubscription(PresentitiyContext cPresentityContext, INotifyCallback callback, QualilifiedEntityID subscribedID, int iTimeOutInSeconds, QualilifiedEntityID SubscriberID)
            : base(cPresentityContext, iTimeOutInSeconds, SubscriberID)
        {
            m_Callback = callback;
            m_SubscribedID = subscribedID;
        }

        public override void Notify(RichUserState status)
        {
            lock (m_Sync)
            {
                if (!m_bValid || status == m_LastNotifiedUserState)
                {
                    return;
                }
                try
                {
                    m_Callback.OnNotify(m_SubscribedID, status.ToString());
                    m_LastNotifiedUserState = status;
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceWarning("Notify", "Watcher {0:X} not reachable ({1}), subscription ends", m_iSubscriptionID, ex.Message);
                    m_bValid = false;
                    PresentitiyContext cContext = m_PresentityContext;
                    m_PresentityContext = null;
                    if (cContext != null)
                    {
                        cContext.EnqueueRemoveInvalidSubscriptions(m_iSubscriptionID);
                    }
                }
            }
        }

        public override bool Unsubscribe(EUnsubscribeReason reason)
        {
            lock (m_Sync)
            {
                if (!m_bValid)
                {
                    return false;
                }
                m_bValid = false;
                m_eUnsubscribeReason = reason;
                ClassTrace.TraceVerbose("Unsubscribe", "{0:X}, Reason: {1}", m_iSubscriptionID, reason);
                if (m_PresentityContext != null)
                {
                    m_PresentityContext.EnqueueRemoveInvalidSubscriptions(m_iSubscriptionID);
                    m_PresentityContext = null;
                }
                return true;
            }
        }
    }
}
