/*
 * Keeps the state of one registered device of a user. It is built from a TUserDevice contract and
 * turned back into one by CreateTransportObject. The constructor fixes the device type and derives
 * the service type from it. After that, setters and methods update call state, away state and
 * per-number status. Call state has two sources, and UserCallState prefers the REST API value.
 * Number statuses recorded per device through SetNumberStatus are merged across devices by
 * AggregateNumberStatus into a dictionary the caller supplies. IsUserLoginStateTrueByThisDevice
 * maps the device type onto a login-type bit mask.
 */
#region Usings

using System;
using System.Collections.Generic;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using SWConfigDataSharedLib.Tracing;

#endregion

namespace IpPbxPresMgr.PresentityManagement
{
  /// <summary>
  /// Mutable fields with no locking; any synchronization is left to the code that owns the device.
  /// </summary>
  class UserDevice
  {
    private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ePresenceEntityTM, typeof(UserDevice));
    private PublicationList m_PublicationList;
    private string m_sDeviceSessionID;
    private string m_sIPAddress;
    private string m_sMacAddress;
    private string m_sDeviceName;
    private string m_sLanguage;
    private string m_sOS;
    private string m_sOSVersion;
    private string m_sPrivateIPAddress;
    /// <summary>
    /// Set only in the constructor. GetServiceType and IsUserLoginStateTrueByThisDevice both read
    /// it, so it must be assigned before either runs.
    /// </summary>
    internal DeviceType DeviceType { get; private set; }
    private bool m_bIsCTI;
    private ServiceType m_eServiceType;
    private DateTime m_dLoginTimeUTC;
    /// <summary>
    /// Reported by the server. It counts only while the REST API state is None, as UserCallState
    /// shows.
    /// </summary>
    private SimpleUserCallState m_eServerUserCallState;
    private SimpleUserCallState m_eRestApiUserCallState;
    private string m_sVersionString;

    //Saves the status of the device individuall.
    private Dictionary<string, ENumberStatus> m_dictNumberStatusList;

    /// <summary>
    /// Meaningful only together with m_bAwayStatusSet, since a device that never had SetAwayStatus
    /// called also reads false here.
    /// </summary>
    private bool m_bIsAway;
    private bool m_bAwayStatusSet;
    /// <summary>
    /// DeviceInStateAvailable for this DeviceType
    /// </summary>
    private bool m_bIsDeviceInStateAvailable;
    private bool hasBusyLine;
    private bool m_bAllLinesDisabled;

    ///////////////////////////////////////////////////////////////////////////
    #region Properties
    ///////////////////////////////////////////////////////////////////////////

    public bool IsDeviceInStateAvailable
    {
      get { return m_bIsDeviceInStateAvailable; }
      set { m_bIsDeviceInStateAvailable = value; }
    }

    public string DeviceSessionID
    {
      get
      {
        return m_sDeviceSessionID;
      }
    }

    public SimpleUserCallState ServerUserCallState
    {
      get
      {
        return m_eServerUserCallState;
      }
      set
      {
        m_eServerUserCallState = value;
      }
    }

    public SimpleUserCallState RestApiUserCallState
    {
      get
      {
        return m_eRestApiUserCallState;
      }
      set
      {
        m_eRestApiUserCallState = value;
      }
    }

    /// <summary>
    /// Example: REST state None and server state S gives S. Any REST state other than None hides
    /// the server state completely.
    /// </summary>
    public SimpleUserCallState UserCallState
    {
      get
      {
        // A REST API state other than None takes precedence over the server-reported call state.
        if (this.m_eRestApiUserCallState == SimpleUserCallState.None)
        {
          return this.m_eServerUserCallState;
        }
        else
        {
          return this.m_eRestApiUserCallState;
        }
      }
    }

    public bool HasBusyLine
    {
      get { return this.hasBusyLine; }
      set { this.hasBusyLine = value; }
    }

    public bool AllLinesDisabled
    {
      get
      {
        return this.m_bAllLinesDisabled;
      }
      set
      {
        this.m_bAllLinesDisabled = value;
      }
    }
    #endregion
    ///////////////////////////////////////////////////////////////////////////

    ///////////////////////////////////////////////////////////////////////////
    #region Constructor + Destructor
    ///////////////////////////////////////////////////////////////////////////

    internal UserDevice(string sDeviceSessionID, TUserDevice tUserDevice)
    {
      this.m_sDeviceSessionID = sDeviceSessionID;

      // An integer with no matching enum member still casts, and it then matches no case in either
      // switch. GetServiceType returns None and the login check returns false.
      this.DeviceType = (DeviceType)tUserDevice.m_iDeviceType;
      this.m_eServiceType = GetServiceType();
      this.m_sIPAddress = tUserDevice.m_sIPAddress;
      this.m_sMacAddress = tUserDevice.m_sMacAddress;
      this.m_bIsCTI = tUserDevice.m_bIsCTIMaster;
      this.m_sVersionString = tUserDevice.m_sVersion;
      this.m_dLoginTimeUTC = tUserDevice.m_dLoginTime;
      this.m_sDeviceName = tUserDevice.m_sDeviceName;
      this.m_sLanguage = tUserDevice.m_sLanguage;
      this.m_sOS = tUserDevice.m_sOS;
      this.m_sOSVersion = tUserDevice.m_sOSVersion;
      this.m_sPrivateIPAddress = tUserDevice.m_sPrivateIPAddress;
      tUserDevice = null;
      this.m_PublicationList = new PublicationList();
      this.m_eServerUserCallState = SimpleUserCallState.None;
      this.m_eRestApiUserCallState = SimpleUserCallState.None;
      // Phone numbers are matched case-insensitively using invariant culture.
      m_dictNumberStatusList = new Dictionary<string, ENumberStatus>(2, StringComparer.InvariantCultureIgnoreCase);
      m_bAwayStatusSet = false;
      m_bIsAway = false;
      // Devices begin available and not away; away counts only once SetAwayStatus has run.
      m_bIsDeviceInStateAvailable = true;
      this.hasBusyLine = false;
      this.m_bAllLinesDisabled = false;
    }
    #endregion
    ///////////////////////////////////////////////////////////////////////////

    //Mapping from Device to ServiceType.
    private ServiceType GetServiceType()
    {
      ServiceType eServiceType = ServiceType.None;
      switch (this.DeviceType)
      {
        // VelvodexIt is the only type that gets both IM and Voice.
        case DeviceType.VelvodexIt:
          // The bit-OR combines services. Device types not listed fall through with
          // ServiceType.None.
          eServiceType = eServiceType | ServiceType.IM | ServiceType.Voice;
          break;
        case DeviceType.COMClient:
        case DeviceType.H323Client:
        case DeviceType.ISDN:
        case DeviceType.PhoneL6xx:
        case DeviceType.PhoneL6x:
        case DeviceType.VelvodexItNow:
        case DeviceType.S315:
        case DeviceType.PhoneDCF:
        case DeviceType.DesktopAppMacOS:
        case DeviceType.MobileAppAndroid:
        case DeviceType.MobileAppIOS:
        case DeviceType.Dect5xx:
        case DeviceType.Dect8xx:
        case DeviceType.SIPClient3rdPty:
        case DeviceType.SIPClient3rdPtyExtended:
        case DeviceType.SIPClient3rdPtyNotMEMCompatible:
        case DeviceType.SIPClient3rdPtyDualModeCompatible:
          eServiceType = eServiceType | ServiceType.Voice;
          break;
      }
      return eServiceType;
    }

    /// <summary>
    /// Checks whether this device's type falls within the categories flagged in the login mask. MEM
    /// and 3pcc always count as logged in; unlisted types never count.
    /// </summary>
    public bool IsUserLoginStateTrueByThisDevice(LoginDeviceType userLoginDeviceType)
    {
      bool bLoginState = false;

      // Example: a mask with only LoginDeviceTypePhone set returns true for H323Client and IP600,
      // and false for PhoneL6x, which is tested against LoginDeviceTypeMobile.
      switch (this.DeviceType)
      {
        case DeviceType.COMClient:
        case DeviceType.VelvodexIt:
        case DeviceType.VelvodexItCTIMaster:
        case DeviceType.MobileApplication:
          // Bitwise test: any overlapping flag is enough.
          if ((userLoginDeviceType & LoginDeviceType.LoginDeviceTypeCOMClient) > 0)
          {
            bLoginState = true;
          }
          break;
        case DeviceType.IP600:
        case DeviceType.H323Client:
          if ((userLoginDeviceType & LoginDeviceType.LoginDeviceTypePhone) > 0)
          {
            bLoginState = true;
          }
          break;
        case DeviceType.PhoneL6x:
        case DeviceType.PhoneL6xx:
          if ((userLoginDeviceType & LoginDeviceType.LoginDeviceTypeMobile) > 0)
          {
            bLoginState = true;
          }
          break;
        case DeviceType.Dect5xx:
        case DeviceType.Dect8xx:
        case DeviceType.DesktopAppMacOS:
        case DeviceType.MobileAppAndroid:
        case DeviceType.MobileAppIOS:
        case DeviceType.PhoneDCF:
        case DeviceType.S315:
        case DeviceType.SIPClient3rdPty:
        case DeviceType.SIPClient3rdPtyExtended:
        case DeviceType.SIPClient3rdPtyNotMEMCompatible:
        case DeviceType.SIPClient3rdPtyDualModeCompatible:
        case DeviceType.VelvodexItNow:
          if ((userLoginDeviceType & LoginDeviceType.LoginDeviceTypeSIP) > 0)
          {
            bLoginState = true;
          }
          break;
        case DeviceType.MEM:
        case DeviceType._3pccService:
          bLoginState = true;
          break;
        // Conference is tested against the same SIP flag as the group above.
        case DeviceType.Conference:
          if ((userLoginDeviceType & LoginDeviceType.LoginDeviceTypeSIP) > 0)
          {
            bLoginState = true;
          }
          break;
        case DeviceType.Gateway:
        case DeviceType.Link:
        case DeviceType.SIPGateway3rdPty:
          if ((userLoginDeviceType & LoginDeviceType.LoginDeviceTypePort) > 0)
          {
            bLoginState = true;
          }
          break;
        // Reg-less applications have a mask flag of their own, separate from SIP and port.
        case DeviceType.RegLessApplication:
          if ((userLoginDeviceType & LoginDeviceType.RegLessApplication) > 0)
          {
            bLoginState = true;
          }
          break;
      }
      // Logged at info level on every call, with the mask shown as its integer value.
      ClassTrace.TraceInfo("IsUserLoginStateTrueByThisDevice", "({0}), this type is {1}, result={2}",
        (int)userLoginDeviceType, this.DeviceType.ToString(), bLoginState);

      return bLoginState;
    }
    #region CreateTransportObject

    /// <summary>
    /// Reverses the constructor's field copy. The user ID comes from the caller because the device
    /// does not store it. Call states, away flags and number statuses are not carried over.
    /// </summary>
    internal TUserDevice CreateTransportObject(int iUserID)
    {
      TUserDevice tUserDevice = new TUserDevice();
      tUserDevice.m_iUserID = iUserID;
      tUserDevice.m_dLoginTime = this.m_dLoginTimeUTC;
      tUserDevice.m_sIPAddress = this.m_sIPAddress;
      tUserDevice.m_sVersion = this.m_sVersionString;
      tUserDevice.m_iDeviceType = (int)this.DeviceType;
      tUserDevice.m_bIsCTIMaster = this.m_bIsCTI;
      tUserDevice.m_sMacAddress = this.m_sMacAddress;
      tUserDevice.m_sOS = this.m_sOS;
      tUserDevice.m_sOSVersion = this.m_sOSVersion;
      tUserDevice.m_sPrivateIPAddress = this.m_sPrivateIPAddress;
      tUserDevice.m_sDeviceName = this.m_sDeviceName;
      tUserDevice.m_sLanguage = this.m_sLanguage;

      return tUserDevice;
    }
    #endregion

    /// <summary>
    /// Without a reset the new entries are merged, and a repeated number overwrites its earlier
    /// status. A null array throws.
    /// </summary>
    internal void SetNumberStatus(TNumberStatus[] acNumbers, bool bResetAllOldStatusInformation)
    {
      // Clearing before the loop makes the input the complete new set. Without the reset, numbers
      // absent from the input keep their old status.
      if (bResetAllOldStatusInformation)
        m_dictNumberStatusList.Clear();

      foreach (TNumberStatus tStatus in acNumbers)
      {
        // The indexer adds or overwrites, so a number repeated in the input keeps its last status.
        m_dictNumberStatusList[tStatus.sNumber] = tStatus.eStatus;
      }
    }


    /// <summary>
    /// Merges this device's number states into a status list shared across devices. Deny always
    /// wins and, once set, never changes. Accept replaces any state other than Deny. Busy does not
    /// replace Accept. Any other state overwrites the existing one.
    /// </summary>
    internal void AggregateNumberStatus(ref Dictionary<string, ENumberStatus> dictStatusList)
    {
      // The result depends on device order for states other than Deny, Accept and Busy. Example:
      // shared {"200": Accept}. This device's Busy leaves Accept, and its Deny turns it into Deny,
      // which later devices cannot change. Accept and Busy give Accept in either order.
      foreach (string sNumber in m_dictNumberStatusList.Keys)
      {
        // The lookup uses the shared dictionary's own comparer, which may differ from this
        // device's case-insensitive one.
        if (dictStatusList.ContainsKey(sNumber))
        {
          if (dictStatusList[sNumber] != ENumberStatus.Deny)
          {
            if (m_dictNumberStatusList[sNumber] == ENumberStatus.Deny)
            {
              dictStatusList[sNumber] = ENumberStatus.Deny;
            }
            else if (m_dictNumberStatusList[sNumber] == ENumberStatus.Busy
              && dictStatusList[sNumber] == ENumberStatus.Accept)
            { /* do nothing */ }
            else if (m_dictNumberStatusList[sNumber] == ENumberStatus.Accept)
            {
              dictStatusList[sNumber] = ENumberStatus.Accept;
            }
            else
            {
              dictStatusList[sNumber] = m_dictNumberStatusList[sNumber];
            }
          }
        }
        else
        {
          // A number not yet in the shared list takes this device's status as is, even Busy.
          dictStatusList[sNumber] = m_dictNumberStatusList[sNumber];
        }
      }
    }

    internal string IpAddress
    {
      get
      {
        return m_sIPAddress;
      }
    }

    /// <summary>
    /// Returns true only if the away flag actually changed. Even a call that changes nothing marks
    /// the flag as set.
    /// </summary>
    internal bool SetAwayStatus(bool bIsAway)
    {
      // Computed before the assignment. Example: a new device holds false, so SetAwayStatus(false)
      // returns false but still sets IsAwayStatusSet.
      bool bReturnValue = bIsAway != m_bIsAway;
      m_bAwayStatusSet = true;
      m_bIsAway = bIsAway;
      return bReturnValue;
    }

    internal bool IsAwayStatusSet
    {
      get
      {
        return m_bAwayStatusSet;
      }
    }

    internal bool IsAway
    {
      get
      {
        return m_bIsAway;
      }
    }

    internal string GetDeviceTraceInfo()
    { 
      // One line for tracing. It omits the MAC address, the per-number statuses and
      // IsDeviceInStateAvailable.
      return string.Format("Device: {0}({1},{2}), IsCTI: {3}, IsAway: {4}, AwayHasBeenSet: {5}, CallState: {6}, RestApiCallState: {7}, AllLinesDisabled: {8}",
       this.m_sIPAddress, this.DeviceType, m_sDeviceSessionID, m_bIsCTI, m_bIsAway, m_bAwayStatusSet, this.m_eServerUserCallState, this.m_eRestApiUserCallState, this.m_bAllLinesDisabled);
    }
  }
}
