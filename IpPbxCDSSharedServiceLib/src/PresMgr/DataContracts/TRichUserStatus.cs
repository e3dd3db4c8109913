/*
 * Carries a user's detailed presence state, including away text and forwarding settings, and
 * converts it to and from the simpler TUserStatus. ToUserStatus and ToSimpleUserState collapse the
 * richer states. FromUserStatus and FromUserStatusArray lift simple states back with empty away
 * and forwarding fields. Every conversion builds a new object, so cDateTime is always the time of
 * conversion, not the source's timestamp.
 */
using System;
using System.Runtime.Serialization;

using IpPbxCDSSharedServiceLib.CommonModules;

/*
 TRichUserStatus: Contract used to transport User status information between CDS and it's clients.
*/

namespace IpPbxCDSSharedServiceLib.PresMgr.DataContracts
{
  [DataContract]
  public class TRichUserStatus
  {
    #region Member variables

    [DataMember]
    public Guid gSiteID;
    [DataMember]
    public int iUserID;
    [DataMember]
    public DateTime cDateTime;
    [DataMember]
    public RichUserState eStatus;
    [DataMember]
    public string sAwayText;
    [DataMember]
    public bool bFwdToNumber;
    [DataMember]
    public bool bFwdToVoiceMail;
    [DataMember]
    public string sFwdNumber;


    #endregion

    /// <summary>
    /// The bFwdToVoicemail parameter comes before bFwdToNumber, the reverse of field order, so
    /// swapping the two bools at a call site still compiles.
    /// </summary>
    public TRichUserStatus(Guid gSiteID, int iUserID, RichUserState eStatus, 
      string sAwayText, bool bFwdToVoicemail, bool bFwdToNumber, string sFwdNumber)
    {
      this.gSiteID = gSiteID;
      this.iUserID = iUserID;
      this.eStatus = eStatus;
      this.sAwayText = sAwayText;
      this.cDateTime = DateTime.UtcNow;
      this.bFwdToNumber = bFwdToNumber;
      this.bFwdToVoiceMail = bFwdToVoicemail;
      this.sFwdNumber = sFwdNumber;
    }

    public TRichUserStatus(Guid gSiteID, int iUserID, RichUserState eStatus)
    {
      this.gSiteID = gSiteID;
      this.iUserID = iUserID;
      this.eStatus = eStatus;
      this.sAwayText = string.Empty;
      this.cDateTime = DateTime.UtcNow;
      this.sFwdNumber = string.Empty;
      this.bFwdToNumber = false;
      this.bFwdToVoiceMail = false;
    }

    /// <summary>
    /// Defaults to Unavailable with Guid.Empty and user ID 0, so an object not yet filled in
    /// reports Unavailable.
    /// </summary>
    public TRichUserStatus()
    {
      this.gSiteID = System.Guid.Empty;
      this.iUserID = 0;
      this.eStatus = RichUserState.Unavailable;
      this.cDateTime = DateTime.UtcNow;
      this.sAwayText = string.Empty;
      this.sFwdNumber = string.Empty;
      this.bFwdToNumber = false;
      this.bFwdToVoiceMail = false;
    }

    /// <summary>
    /// Starts from Unavailable and then overwrites eStatus with the mapped state, so away text,
    /// forwarding fields and the original timestamp are dropped.
    /// </summary>
    public TUserStatus ToUserStatus()
    {
      TUserStatus userStatus = new TUserStatus(this.gSiteID, this.iUserID, SimpleUserState.Unavailable);
      userStatus.eStatus = ToSimpleUserState(this.eStatus);
      return userStatus;
    }

    /// <summary>
    /// Maps element by element in the same order. An empty array gives an empty array, while a null
    /// array or a null element throws NullReferenceException.
    /// </summary>
    public static TUserStatus[] ToUserStatusArray(TRichUserStatus[] userStatusList)
    {
      TUserStatus[] curStatus = new TUserStatus[userStatusList.Length];

      for (int i = 0; i < userStatusList.Length; i++)
      {
        curStatus[i] = userStatusList[i].ToUserStatus();
      }

      return curStatus;
    }


    /// <summary>
    /// Only site, user and state are carried over. A state not listed in the switch keeps the
    /// Unavailable set by the constructor; for example, LoggedOn maps to LoggedOn with empty
    /// sAwayText and both forwarding flags false.
    /// </summary>
    public static TRichUserStatus FromUserStatus(TUserStatus userStatus)
    {
      TRichUserStatus newRichStatus = new TRichUserStatus(userStatus.gSiteID, 
        userStatus.iUserID, RichUserState.Unavailable);

      switch (userStatus.eStatus)
      {
        case SimpleUserState.ActiveExternal:
          newRichStatus.eStatus = RichUserState.ActiveExternal;
          break;
        case SimpleUserState.ActiveInternal:
          newRichStatus.eStatus = RichUserState.ActiveInternal;
          break;
        case SimpleUserState.Alerting:
          newRichStatus.eStatus = RichUserState.Alerting;
          break;
        case SimpleUserState.LoggedOff:
          newRichStatus.eStatus = RichUserState.LoggedOff;
          break;
        case SimpleUserState.LoggedOn:
          newRichStatus.eStatus = RichUserState.LoggedOn;
          break;
        case SimpleUserState.Unavailable:
          newRichStatus.eStatus = RichUserState.Unavailable;
          break;
      }
 
      return newRichStatus;
    }

    /// <summary>
    /// Uses the same order-preserving loop as ToUserStatusArray, with the same behaviour on null
    /// array or null element.
    /// </summary>
    public static TRichUserStatus[] FromUserStatusArray(TUserStatus[] userStatusList)
    {
      TRichUserStatus[] curStatus = new TRichUserStatus[userStatusList.Length];

      for (int i = 0; i < userStatusList.Length; i++)
      {
        curStatus[i] = FromUserStatus(userStatusList[i]);
      }

      return curStatus;
    }

    /// <summary>
    /// Rich states with no simple counterpart collapse: Away and DoNotDisturb both become LoggedOn,
    /// so Away taken through ToUserStatus and then FromUserStatus comes back as LoggedOn. Any other
    /// unlisted value falls back to Unavailable.
    /// </summary>
    public static SimpleUserState ToSimpleUserState(RichUserState eUserState)
    {
      SimpleUserState retState = SimpleUserState.Unavailable;

      switch (eUserState)
      {
        case RichUserState.ActiveExternal:
          retState = SimpleUserState.ActiveExternal;
          break;
        case RichUserState.ActiveInternal:
          retState = SimpleUserState.ActiveInternal;
          break;
        case RichUserState.Alerting:
          retState = SimpleUserState.Alerting;
          break;
        case RichUserState.LoggedOff:
          retState = SimpleUserState.LoggedOff;
          break;
        case RichUserState.LoggedOn:
          retState = SimpleUserState.LoggedOn;
          break;
        case RichUserState.Unavailable:
          retState = SimpleUserState.Unavailable;
          break;
        case RichUserState.Away:
          retState = SimpleUserState.LoggedOn;
          break;
        case RichUserState.DoNotDisturb:
          retState = SimpleUserState.LoggedOn;
          break;
      }

      return retState;

    }
  }
}
