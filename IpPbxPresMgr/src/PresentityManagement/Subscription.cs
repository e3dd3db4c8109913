using System;
using System.Threading;

namespace IpPbxPresMgr.PresentityManagement
{
  internal abstract class Subscription
  {
    protected long m_iSubscriptionID;
    protected static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.ePresenceDataTM, typeof(Subscription));

    /// <summary>
    /// Starts at Int64.MinValue and is only advanced through Interlocked.Increment, so IDs are
    /// unique across threads; the first subscription gets MinValue + 1.
    /// </summary>
    protected static System.Int64 ms_NextSubscriptionID = System.Int64.MinValue;
    /// <summary>
    /// Local time, computed once from the timeout passed to the constructor; nothing here renews
    /// it.
    /// </summary>
    protected DateTime m_dTimeOutDate;
    /// <summary>
    /// Specifies whether the subscription is still valid.
    /// </summary>
    protected bool m_bValid;

    /// <summary>
    /// Is used to ensure that the subscription donn't get notified after it has ben unsubscribed
    /// </summary>
    protected object m_Sync;

    /// <summary>
    /// Holds the context of the subscription (Presentity)
    /// </summary>
    protected PresentitiyContext m_PresentityContext;

    /// <summary>
    /// Holds the subscriber's (watcher's) EntityID
    /// </summary>
    protected IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID m_SubscriberID;

    /// <summary>
    /// Unknown until Unsubscribe or the setter records the actual reason.
    /// </summary>
    protected EUnsubscribeReason m_eUnsubscribeReason;

    ///////////////////////////////////////////////////////////////////////////
    #region Operations
    ///////////////////////////////////////////////////////////////////////////

    public Subscription(PresentitiyContext PresentityContext, int iTimeOutInSeconds, IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID SubscriberID)
    {
      m_PresentityContext = PresentityContext;
      // A zero timeout makes the subscription expire at creation time; a negative one dates it in
      // the past.
      m_dTimeOutDate = DateTime.Now.AddSeconds(iTimeOutInSeconds);
      // The ID is assigned here and never changed, so it can serve as a dictionary key for as long
      // as the object lives.
      m_iSubscriptionID = System.Threading.Interlocked.Increment(ref Subscription.ms_NextSubscriptionID);
      m_bValid = true;
      m_Sync = new object();
      m_SubscriberID = SubscriberID;
      m_eUnsubscribeReason = EUnsubscribeReason.Unknown;
    }

    /// <summary>
    /// Notifies the watcher (Browser or Server) about the status.
    /// </summary>
    /// <param name="status">The new status of the Presentity.</param>
    abstract public void Notify(IpPbxCDSSharedServiceLib.CommonModules.RichUserState status);
    /// <summary>
    /// Returns true only for the call that actually invalidates the subscription.
    /// </summary>
    abstract public bool Unsubscribe(EUnsubscribeReason reason);
    #endregion
    ///////////////////////////////////////////////////////////////////////////

    ///////////////////////////////////////////////////////////////////////////
    #region Accessors
    ///////////////////////////////////////////////////////////////////////////

    public EUnsubscribeReason UnsubscribeReason
    {
      set
      {
        m_eUnsubscribeReason = value;
      }
    }


    public IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID SubscriberID
    {
      get
      {
        return m_SubscriberID;
      }
    }
    public Int64 ID
    {
      get
      {
        return m_iSubscriptionID;
      }
    }

    /// <summary>
    /// Read without taking m_Sync, so a caller can still see true while an unsubscribe is under
    /// way.
    /// </summary>
    public bool IsValid
    {
      get
      {
        return m_bValid;
      }
    }

    #endregion
    ///////////////////////////////////////////////////////////////////////////

  }

}
