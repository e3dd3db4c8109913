/*
 * Declares the value types a phone client uses to set or reset user status and number
 * availability. Each operation is overloaded to take a client IP address either with or without an
 * explicit user ID. Arrays of TNumberNotAvailable pair number strings with an availability state
 * and feed SetNumbersNotAvailableStatus, alongside its reset flag and seconds-to-life value.
 */
using System;

// WCF
using System.ServiceModel;
using System.ServiceModel.Description;

using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;


namespace IpPbxCDSSharedServiceLib.CDS
{
  public class PhoneClientFacade
  {
    public enum EUserStatusType
    {
      Away       = 0
    }

    public enum ENumberNotAvailableStatus
    {
      Free     = 0,
      Busy     = 1,
      Disabled = 2
    }

    public class TNumberNotAvailable
    {
      public String sNumber;
      /// <summary>
      /// This field holds an enum despite its s prefix. Free, Busy and Disabled are 0, 1 and 2, so
      /// reordering them changes any integer stored or sent.
      /// </summary>
      public ENumberNotAvailableStatus sNotAvailableStatus;
    }

    private void SetUserStatus(int iUserID, string sIPAddress, PhoneClientFacade.EUserStatusType eType, string sReason, int iSecondsToLife)
    {
    }

    public void SetUserStatus(string sIPAddress, PhoneClientFacade.EUserStatusType eType, bool bValue, string sReason, int iSecondsToLife)
    {
    }

    public void ResetUserStatus(int iUserID, string sIPAddress, PhoneClientFacade.EUserStatusType eType)
    {
    }

    public void ResetUserStatus(string sIPAddress, PhoneClientFacade.EUserStatusType eType)
    {
    }

    public void ResetAllUserStatus(string sIPAddress)
    {
    }

    public void ResetAllUserStatus(Int32 UserID, String sIPAddress)
    {
    }

    public void SetNumbersNotAvailableStatus(int iUserID, string sIPAddress, TNumberNotAvailable[] acNumbers, bool bResetAllOldStatusInformation, int iSecondsToLife)
    {
    }

    public void SetNumbersNotAvailableStatus(string sIPAddress, TNumberNotAvailable[] acNumbers, bool bResetAllOldStatusInformation, int iSecondsToLife)
    {
    }
  }
}
