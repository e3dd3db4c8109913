/*
 * Command objects that capture arguments when constructed and apply them only when PerformAction
 * is called, forwarding them to a Sync method of a PresentitiyContext, a PresentitiySiteManager or
 * a Subscription. There are two families. Device actions carry a reference ID and a port.
 * Site-manager actions carry a presentity context, which is null only for
 * SendAllStatusInformationAction, whose work spans every user on a port. The PublicateAction
 * subclasses that manage devices and states all pass DateTime.MaxValue as expiration and replace
 * the publication call with their own context method.
 */
using System;

namespace IpPbxPresMgr.PresentityManagement.ActionItems
{
  /// <summary>
  /// Has no members, so it only gives both action families a common base type.
  /// </summary>
  internal abstract class ActionItem
  {
    protected ActionItem()
    {
    }
  }

  /// <summary>
  /// Stores the reference ID for derived device actions. Each derived class supplies its own
  /// PerformAction.
  /// </summary>
  internal abstract class DeviceActionItem : ActionItem
  {
    protected uint m_uiRefID;
    internal DeviceActionItem(uint uiRefID)
    {
      m_uiRefID = uiRefID;
    }
    internal abstract void PerformAction();
  }

  internal class RegisterDeviceActionItem : DeviceActionItem
  {
    protected int m_iPortID;
    internal RegisterDeviceActionItem(int iPortID, uint uiRefID)
      : base(uiRefID)
    {
      m_iPortID = iPortID;
    }

    internal override void PerformAction()
    {
    }
  }

  /// <summary>
  /// Derived PerformAction overrides dereference m_PresentityContext directly. A null context
  /// therefore works only for an action whose PerformAction never touches it.
  /// </summary>
  internal abstract class SiteManagerActionItem : ActionItem
  {
    /// <summary>
    /// note: presentity context can be NULL
    /// </summary>
    protected PresentitiyContext m_PresentityContext;

    internal abstract void PerformAction();

    /// <summary>
    /// Protected, so only derived actions can choose the context, and
    /// SendAllStatusInformationAction passes null through it.
    /// </summary>
    protected SiteManagerActionItem(PresentitiyContext presentityContext)
    {
      m_PresentityContext = presentityContext;
    }
  }

  /// <summary>
  /// Holds the subscription until PerformAction hands it to the context, so the subscribe happens
  /// when the action runs, not when it is built.
  /// </summary>
  internal class SubscribeAction : SiteManagerActionItem
  {
    private Subscription m_Subscription;

    public SubscribeAction(PresentitiyContext presentityContext, Subscription subscription)
      : base(presentityContext)
    {
      m_Subscription = subscription;
    }

    internal override void PerformAction()
    {
      // Assumes a non-null context, which every caller except SendAllStatusInformationAction
      // supplies.
      m_PresentityContext.SubscribeSync(m_Subscription);
    }
  }

  internal class RemoveInvalidSubscriptionsAction : SiteManagerActionItem
  {
    private long m_lSubsID;
    /// <summary>
    /// Set to true only by the constructor that takes a subscription ID. It selects between
    /// removing one subscription and removing every invalid one.
    /// </summary>
    private bool m_bSingleSub;

    /// <summary>
    /// Single-subscription form. The ID is passed unchanged to RemoveInvalidSubscriptionSync, as
    /// EnqueueRemoveInvalidSubscriptions does from SubscriptionForSimpleState.Unsubscribe.
    /// </summary>
    public RemoveInvalidSubscriptionsAction(PresentitiyContext presentityContext, long lSubsID)
      : base(presentityContext)
    {
      m_lSubsID = lSubsID;
      m_bSingleSub = true;
    }

    public RemoveInvalidSubscriptionsAction(PresentitiyContext presentityContext)
      : base(presentityContext)
    {
      // A sentinel only; m_bSingleSub decides which removal runs.
      m_lSubsID = long.MinValue;
      m_bSingleSub = false;
    }

    internal override void PerformAction()
    {
      if (m_bSingleSub)
      {
        m_PresentityContext.RemoveInvalidSubscriptionSync(m_lSubsID);
      }
      else
      {
        m_PresentityContext.RemoveInvalidSubscriptionsSync();
      }
    }
  }

  internal class SendAllStatusInformationAction : SiteManagerActionItem
  {
    private int m_iPortID;
    private PresentitiySiteManager m_cSiteManager;

    /// <summary>
    /// Passes a null context to the base because PerformAction uses only the site manager and the
    /// port.
    /// </summary>
    public SendAllStatusInformationAction(PresentitiySiteManager cSiteManager, int iPortID)
      : base(null)
    {
      m_iPortID = iPortID;
      m_cSiteManager = cSiteManager;
    }

    internal override void PerformAction()
    {
      // Sends the status of every user for the given port; m_PresentityContext is not read.
      m_cSiteManager.SendInterSiteStatusOfAllUsersSync(m_iPortID);
    }
  }

  /// <summary>
  /// Two constructors: one targets a single subscription, the other leaves it null for the context
  /// to handle.
  /// </summary>
  internal class NotifyAction : SiteManagerActionItem
  {
    private Subscription m_cSubscription;
    public NotifyAction(PresentitiyContext presentityContext) : base(presentityContext)
    {
      m_cSubscription = null;
    }

    public NotifyAction(PresentitiyContext presentityContext, Subscription cSubscription)
      : base(presentityContext)
    {
      m_cSubscription = cSubscription;
    }

    internal override void PerformAction()
    {
      // A null subscription is passed through when the single-argument constructor was used.
      m_PresentityContext.NotifySync(m_cSubscription);
    }
  }

  /// <summary>
  /// The work goes to the subscription, not the context. For SubscriptionForSimpleState, a second
  /// call finds m_bValid false and does nothing. The bool result is dropped.
  /// </summary>
  internal class UnSubscribeAction : SiteManagerActionItem
  {
    private Subscription m_Subscription;

    public UnSubscribeAction(PresentitiyContext presentityContext, Subscription subscription)
      : base(presentityContext)
    {
      m_Subscription = subscription;
    }

    internal override void PerformAction()
    {
      // Unsubscribe queues the removal from the context, as a client's unsubscribe does.
      m_Subscription.Unsubscribe(EUnsubscribeReason.Unknown);
    }
  }

  internal class PublicateAction : SiteManagerActionItem
  {
    /// <summary>
    /// Protected so RegLessPublicateAction can reuse the same expiration when it builds its own
    /// publication.
    /// </summary>
    protected DateTime ExpirationDate;

    public PublicateAction(PresentitiyContext presentityContext, DateTime expirationDate)
      : base(presentityContext)
    {
      this.ExpirationDate = expirationDate;
    }

    internal override void PerformAction()
    {
      // Plain publications use the Unknown reg-less type.
      m_PresentityContext.PublicateSync(new Publication(IpPbxCDSSharedServiceLib.Interfaces.PresMgr.ERegLessPublicationType.Unknown, ExpirationDate));
    }

  }

  /// <summary>
  /// Publishes the reg-less data contract, wrapped with the inherited expiration, in place of the
  /// Unknown-type publication of the base class.
  /// </summary>
  internal class RegLessPublicateAction : PublicateAction
  {
    private readonly IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts.TRegLessPublication _regLessPublication;

    public RegLessPublicateAction(PresentitiyContext presentityContext, DateTime expirationDate, IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts.TRegLessPublication publication)
      : base(presentityContext, expirationDate)
    {
      _regLessPublication = publication;
    }

    internal override void PerformAction()
    {
      m_PresentityContext.PublicateSync(new RegLessPublication(_regLessPublication, ExpirationDate));
    }

  }

  /// <summary>
  /// Passes DateTime.MaxValue as expiration and overrides PerformAction, so this action never
  /// publishes; it only registers a device.
  /// </summary>
  internal class RegisterUserDeviceAction : PublicateAction
  {
    private string m_sDeviceSessionID;
    private IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDevice m_tUserDevice;

    public RegisterUserDeviceAction(PresentitiyContext presentityContext, string strDeviceSessionID, IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDevice tUserDevice)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_sDeviceSessionID = strDeviceSessionID;
      this.m_tUserDevice = tUserDevice;
    }

    internal override void PerformAction()
    {
      // Registers the device; the final false is passed unchanged to the context.
      this.m_PresentityContext.AddUserDeviceSync(m_sDeviceSessionID, this.m_tUserDevice, false);
    }
  }

  /// <summary>
  /// Takes no extra arguments; the context decides which of its devices are mobile and removes all
  /// of them.
  /// </summary>
  internal class UnregisterAllMobileDevicesAction : PublicateAction
  {
    public UnregisterAllMobileDevicesAction(PresentitiyContext presentityContext)
      : base(presentityContext, DateTime.MaxValue)
    {
    }

    internal override void PerformAction()
    {
      this.m_PresentityContext.RemoveAllMobileDevicesSync();
    }
  }

  internal class UnregisterUserDeviceAction : PublicateAction
  {
    private string m_strDeviceSessionID;

    public UnregisterUserDeviceAction(PresentitiyContext presentityContext, string strDeviceSessionID)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_strDeviceSessionID = strDeviceSessionID;
    }

    internal override void PerformAction()
    {
      // The device is found by session ID; the trailing false is forwarded unchanged.
      this.m_PresentityContext.RemoveUserDeviceSync(m_strDeviceSessionID, false);
    }
  }


  /// <summary>
  /// Stores one call state for one device session and forwards it together with a fixed false.
  /// </summary>
  internal class SetSpeakingStateAction : PublicateAction
  {
    private string m_strDeviceSessionID;
    private IpPbxCDSSharedServiceLib.CommonModules.SimpleUserCallState m_eState;

    public SetSpeakingStateAction(PresentitiyContext presentityContext, string strDeviceSessionID, IpPbxCDSSharedServiceLib.CommonModules.SimpleUserCallState eState)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_eState = eState;
      this.m_strDeviceSessionID = strDeviceSessionID;
    }

    internal override void PerformAction()
    {
      this.m_PresentityContext.SetInternalUserStateSync(m_strDeviceSessionID, m_eState, false);
    }
  }

  /// <summary>
  /// With the reset flag true, earlier number statuses are cleared before merging.
  /// UserDevice.SetNumberStatus, which takes the same pair, shows this: an existing {"100": Busy}
  /// plus input [200: Accept] gives both entries without reset, and only 200 with reset.
  /// </summary>
  internal class SetNumberStatusAction : PublicateAction
  {
    private string m_strDeviceSessionID;
    private IpPbxCDSSharedServiceLib.CDS.DataContracts.TNumberStatus[] m_acNumbers;
    private bool m_bResetAllOldStatusInformation;

    public SetNumberStatusAction(PresentitiyContext presentityContext, string strDeviceSessionID, IpPbxCDSSharedServiceLib.CDS.DataContracts.TNumberStatus[] acNumbers,
      bool bResetAllOldStatusInformation)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_strDeviceSessionID = strDeviceSessionID;
      this.m_acNumbers = acNumbers;
      this.m_bResetAllOldStatusInformation = bResetAllOldStatusInformation;
    }

    internal override void PerformAction()
    {
      this.m_PresentityContext.SetNumberStatusSync(m_strDeviceSessionID, m_acNumbers, m_bResetAllOldStatusInformation);
    }
  }

  internal class SetBusyLineInfoAction : PublicateAction
  {
    private string m_strDeviceSessionID;
    /// <summary>
    /// Holds the busy-line flag; the field keeps the constructor parameter's name.
    /// </summary>
    private bool value;

    public SetBusyLineInfoAction(PresentitiyContext presentityContext, string strDeviceSessionID, bool value)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_strDeviceSessionID = strDeviceSessionID;
      this.value = value;
    }

    internal override void PerformAction()
    {
      this.m_PresentityContext.SetBusyLineInfoSync(m_strDeviceSessionID, value);
    }
  }

  internal class SetRichStatusAction : PublicateAction
  {
    private string m_strAwayText;
    private string m_strAppointmentText;
    private bool m_bIsAway;
    private bool m_bDoNotDisturb;
    private DateTime m_dAwayExpirationDate;
    private DateTime m_dAppointmentExpirationDate;

    /// <summary>
    /// Constructor parameters are in the same order as the SetAwayStatusSync arguments, so each
    /// text is paired with its own expiration date.
    /// </summary>
    public SetRichStatusAction(PresentitiyContext presentityContext, bool bIsAway, bool bDoNotDisturb, string strAwayText, DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_strAwayText = strAwayText;
      this.m_bIsAway = bIsAway;
      this.m_bDoNotDisturb = bDoNotDisturb;
      this.m_dAwayExpirationDate = dAwayExpirationDate;
      this.m_strAppointmentText = sAppointmentText;
      this.m_dAppointmentExpirationDate = dAppointmentExpirationDate;
    }

    internal override void PerformAction()
    {
      // Away flag, do-not-disturb, away text with its expiry, and appointment text with its expiry
      // are applied in one call rather than one per field.
      this.m_PresentityContext.SetAwayStatusSync(this.m_bIsAway, this.m_bDoNotDisturb, this.m_strAwayText, this.m_dAwayExpirationDate, this.m_strAppointmentText, this.m_dAppointmentExpirationDate);
    }
  }

  /// <summary>
  /// Has the same shape as SetDeviceStateAvailableAction but calls SetDetectedAwayStatusSync. The
  /// two differ only in the context method they reach.
  /// </summary>
  internal class SetDetectedAwayStatusAction : PublicateAction
  {
    private string m_sDeviceSessionId;
    private bool m_bIsAway;

    public SetDetectedAwayStatusAction(PresentitiyContext presentityContext, string sDeviceSessionId, bool bIsAway)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_sDeviceSessionId = sDeviceSessionId;
      this.m_bIsAway = bIsAway;
    }

    internal override void PerformAction()
    {
      m_PresentityContext.SetDetectedAwayStatusSync(m_sDeviceSessionId, m_bIsAway);
    }
  }

  internal class SetDeviceStateAvailableAction : PublicateAction
  {
    private string m_sDeviceSessionId;
    private bool m_bIsAway;

    public SetDeviceStateAvailableAction(PresentitiyContext presentityContext, string sDeviceSessionId, bool bIsAway)
      : base(presentityContext, DateTime.MaxValue)
    {
      this.m_sDeviceSessionId = sDeviceSessionId;
      this.m_bIsAway = bIsAway;
    }

    internal override void PerformAction()
    {
      // Forwards the flag, named m_bIsAway, as the available-state value for this device session.
      m_PresentityContext.SetDeviceStateAvailableSync(this.m_sDeviceSessionId, this.m_bIsAway);
    }
  }

}
