/*
 * Subscriptions here pass a presentity's overall status to a watcher through an
 * IpPbxPresMgrSubs.ISubscription callback, and they send only values that differ from the last one
 * sent. Notify and Unsubscribe both run under the shared m_Sync lock and check m_bValid, so once
 * Unsubscribe has cleared the flag no further status reaches the callback. Unsubscribe tears down
 * the callback object, asks the presentity context to drop the subscription by its ID, then traces
 * the reference count left on the callback. CallbackOnBusySubscription rewrites one status before
 * handing it to the base Notify.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace IpPbxPresMgr.PresentityManagement
{
  /// <summary>
  /// This subscription type delivers an overal presentity status on event notification.
  /// </summary>
  internal class SubscriptionForSimpleState : Subscription
  {
    /// <summary>
    /// Starts as Unavailable, so a first Notify with Unavailable sends nothing; for example,
    /// Unavailable then ActiveInternal yields one callback carrying ActiveInternal.
    /// </summary>
    protected IpPbxCDSSharedServiceLib.CommonModules.RichUserState m_LastNotifiedUserState;
    /// <summary>
    /// Cleared by Unsubscribe, and only used while m_bValid is true.
    /// </summary>
    protected IpPbxPresMgrSubs.ISubscription m_iSubscription;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="iSubscription">The subscription implementation.</param>
    /// <param name="iTimeOutInSeconds">The subscription expiration time in seconds.</param>
    /// <param name="SubscriberID">EntityID of the subscriber, normally a watcher need to add this in subscription</param>
    public SubscriptionForSimpleState(PresentitiyContext cPresentityContext, IpPbxPresMgrSubs.ISubscription iSubscription, int iTimeOutInSeconds, IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID SubscriberID)
      : base(cPresentityContext, iTimeOutInSeconds, SubscriberID)
    {
      m_iSubscription = iSubscription;
      m_LastNotifiedUserState = IpPbxCDSSharedServiceLib.CommonModules.RichUserState.Unavailable;
    }

    /// <summary>
    /// Sends a notification to the watcher (canalso be the CTI master service) via the ISubscription's callback interface.
    /// </summary>
    /// <param name="status">The current Premisness value.</param>
    override public void Notify(IpPbxCDSSharedServiceLib.CommonModules.RichUserState status)
    {
      lock (m_Sync)
      {
        // A call with an unchanged status is dropped, so repeated updates with the same value cost
        // no callback.
        if (m_bValid && status != m_LastNotifiedUserState)
        {
          if (ClassTrace.TraceSwitch.TraceVerbose)
          {
            ClassTrace.TraceVerbose("Notify", "User: {0}, Subs: {1:X}, new Status: {2}, old Status: {3} valid {4}", m_PresentityContext.GetEntityID(), m_iSubscriptionID, status, m_LastNotifiedUserState, m_bValid);
          }
          // The counters are optional, and both are updated only when the notify counter exists.
          if (PresenceManager.ms_NotifyPerSecondsCounter != null)
          {
            PresenceManager.ms_NotifyPerSecondsCounter.Increment();
            PresenceManager.ms_NotifyDataPerSecondsCounter.IncrementBy(2);
          }
          // The status is sent as its integer enum value.
          m_iSubscription.NotifyStatusValue((int)status);
          m_LastNotifiedUserState = status;
        }
      }
    }

    override public bool Unsubscribe(EUnsubscribeReason reason)
    {
      // The unlocked check skips the lock for subscriptions that are already invalid; the second
      // check inside the lock lets only one caller do the teardown and return true.
      if (m_bValid)
      {
        lock (m_Sync)
        {
          if (m_bValid)
          {
            m_eUnsubscribeReason = reason;
            // The flag is cleared before the callback is told, so a Notify waiting on m_Sync then
            // sees an invalid subscription and sends nothing.
            m_bValid = false;

            IntPtr iUnknown;
            int RefCount;
            // The pointer is taken before the wrapper is released, so the Release further down
            // still has a usable interface and returns the count still held on it for the trace.
            iUnknown = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(m_iSubscription);

            ClassTrace.TraceVerbose("Unsubscribe", "{0:X}", m_iSubscriptionID);
            m_iSubscription.UnSubscribeByNotifierWithReason((int)m_eUnsubscribeReason);
            // After this the runtime wrapper is unusable, so the field is cleared straight away. A
            // managed subscriber (no runtime wrapper) has nothing to release.
            if (System.Runtime.InteropServices.Marshal.IsComObject(m_iSubscription))
              System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_iSubscription);
            m_iSubscription = null;
            // The context gets the ID before this object drops its reference to it.
            m_PresentityContext.EnqueueRemoveInvalidSubscriptions(m_iSubscriptionID);
            m_PresentityContext = null;

            RefCount = System.Runtime.InteropServices.Marshal.Release(iUnknown);
            // Only the expected count differs by reason: Unknown expects 3, while Shutdown and
            // SubbscriberHasNoDevices expect 0, and a mismatch is traced as a warning; other
            // reasons are traced without a check.
            switch (m_eUnsubscribeReason)
            {
              case EUnsubscribeReason.Unknown:
                if (RefCount != 3)
                {
                  ClassTrace.TraceWarning("Unsubscribe", "{0:X}, Reason: {1}, RefCount: {2} (should be 3), Type: {3}", m_iSubscriptionID, m_eUnsubscribeReason.ToString(), RefCount, GetType().Name);
                }
                else
                {
                  ClassTrace.TraceInfo("Unsubscribe", "{0:X}, Reason: {1}, RefCount: {2} (should be 3), Type: {3}", m_iSubscriptionID, m_eUnsubscribeReason.ToString(), RefCount, GetType().Name);
                }
                break;
              case EUnsubscribeReason.Shutdown:
              case EUnsubscribeReason.SubbscriberHasNoDevices:
                if (RefCount != 0)
                {
                  ClassTrace.TraceWarning("Unsubscribe", "{0:X}, Reason: {1}, RefCount: {2} (should be 0), Type: {3}", m_iSubscriptionID, m_eUnsubscribeReason.ToString(), RefCount, GetType().Name);
                }
                else
                {
                  ClassTrace.TraceInfo("Unsubscribe", "{0:X}, Reason: {1}, RefCount: {2} (should be 0), Type: {3}", m_iSubscriptionID, m_eUnsubscribeReason.ToString(), RefCount, GetType().Name);
                }
                break;
              default:
                ClassTrace.TraceInfo("Unsubscribe", "{0:X}, Reason: {1}, RefCount: {2}, Type: {3}", m_iSubscriptionID, m_eUnsubscribeReason.ToString(), RefCount, GetType().Name);
                break;
            }
            return true;
          }
        }

      }
      // Also returned when another caller has already unsubscribed.
      return false;
    }
  }

  internal class CallbackOnBusySubscription : SubscriptionForSimpleState
  {
    public CallbackOnBusySubscription(PresentitiyContext cPresentityContext, IpPbxPresMgrSubs.ISubscription iSubscription, int iTimeOutInSeconds, IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID SubscriberID)
      : base(cPresentityContext, iSubscription, iTimeOutInSeconds, SubscriberID)
    {
    }

    /// <summary>
    /// For example, if ActiveInternal arrives while the context's LastUserStatusInclAlerting is
    /// Alerting, the watcher gets AlertingInternal; any other status passes through unchanged.
    /// </summary>
    public override void Notify(IpPbxCDSSharedServiceLib.CommonModules.RichUserState status)
    {
      lock (m_Sync)
      {
        // Unsubscribe nulls the context under this lock, so it is read only while valid.
        if (m_bValid && status == IpPbxCDSSharedServiceLib.CommonModules.RichUserState.ActiveInternal
          && m_PresentityContext.LastUserStatusInclAlerting == IpPbxCDSSharedServiceLib.CommonModules.RichUserState.Alerting)
        {
          ClassTrace.TraceInfo("Notify", "SubscriptionOnBusy modify status to ActiveInternal because user status is Alerting");
          status = IpPbxCDSSharedServiceLib.CommonModules.RichUserState.AlertingInternal;
        }
        // Calling base.Notify while holding m_Sync does not deadlock, because a C# lock is
        // reentrant for the same thread.
        base.Notify(status);
      }
    }
  }

}
