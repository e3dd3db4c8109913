/*
 * Declares the COM-visible contract for driving the presence manager: setup and initialization,
 * stop and active state, registering and unregistering user and trunk devices, and queries for
 * busy state, simple user state, free status text and whether a direct call is allowed.
 * ServiceType and BusyStatus give fixed integer values that cross the COM boundary.
 */
using System;
using System.Runtime.InteropServices;
using IpPbxPresMgr.PresentityManagement;

namespace IpPbxPresMgr
{
    /// <summary>
    /// Each nonzero member is a separate bit, so several values can be combined with OR.
    /// </summary>
    [ComVisible(true)]
    public enum ServiceType : int
    {
        None = 0,
        Voice = 0x00000001,
        VoiceMem = 0x00000002,
        IM = 0x00000004
    }

    /// <summary>
    /// The integer values are fixed because GetBusyState returns them to COM callers.
    /// </summary>
    [ComVisible(true)]
    public enum BusyStatus : int
    {
        Free = 0,
        Busy = 1,
        Disabled = 2,
        NotLoggedIn = 3
    }

    /// <summary>
    /// COM callers find this interface by its GUID, so changing the GUID or reordering members
    /// breaks existing clients.
    /// </summary>
    [ComVisible(true), Guid("f8e555bd-4c00-11d3-80bc-00105a653379")]
    public interface IPresenceManager
    {
        bool Setup(bool bReplace);

        /// <summary>
        /// The subscription manager argument is marshaled as an IDispatch pointer, so callers pass
        /// an automation object.
        /// </summary>
        bool Init([MarshalAs(UnmanagedType.IDispatch)]object cIntersiteSubscriptionManager, bool bIsMasterOrStandalone);

        void Stop();

        void SetActiveState(bool bIsActiveState);

        void RegisterTrunkDevice(int iTrunkID, string strDeviceSessionID, string strIPAddress, int iDeviceType, string strVersionString, string MacAddress, long iLoginTimeUTC);

        void UnregisterTrunkDevice(int iTrunkID, string strDeviceSessionID);

        BusyStatus GetBusyState(int iUserID, string sInternalNumber);

        bool IsDeviceInStateAvailable(int iUserID, string sSessionID);

        void CreateTestRepository(int times, out int iPrivateBytes);

        void GetSiteSubscriptionManager([MarshalAs(UnmanagedType.IDispatch)] out object iSiteSubscriptionManager);

        void SetSpeakingState(int iUserID, Guid gDeviceInfoID, int SpeakingState);

        bool IsDirectCallAllowedToUser(int iFromUserID, int iToUserID);

        bool IsDirectCallAllowedToAddress(int iFromUserID, string sNameOrNumber);

        int GetSimpleUserState(string sNameOrNumber);

        int GetSimpleUserStateWithAuthorization(int iRequestingUserID, string sNameOrNumber);

        void RegisterUserDevice(int iUserID, string strDeviceSessionID, string strDeviceName, string strIPAddress, string strPrivateIPAddress, int iDeviceType,
            string strVersion, string MacAddress, bool bIsCTI, long iLoginTimeUTC, string strLanguage, string strOS, string OSVersion, string strPlainUserAgent);

        void UnregisterUserDevice(int iUserID, string strDeviceSessionID);

        void SetSpeakingState2(int iUserID, string strDeviceSessionID, int SpeakingState);


        string GetFreeStatusText(int iRequestingUserID, string sNameOrNumber);

        string GetUserFreeStatusTextByUserID(int iUserID);

        string GetUserFreeStatusTextByNameOrNumber(string sNameOrNumber);
    }
}
