using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System;
using System.Collections.Generic;
using System.ServiceModel;


namespace IpPbxCDSSharedServiceLib.PresMgr
{
    /// <summary>
    /// The values are implicit (0, 1, 2), so inserting a member in the middle renumbers those that
    /// follow.
    /// </summary>
    public enum CallForwardingType
    {
        None,
        Unconditional,
        Busy
    }


    /// <summary>
    /// SessionMode.Allowed means the contract works with both sessionful and sessionless bindings.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IWCFCDSFacade
    {
        /// <summary>
        /// Broadcast a synchronization message out to all listed destinations. This supports audit trailing from a 
        /// remote site when a policy is issued
        /// </summary>
        /// <param name="aReceivers">List of all destinations, i.e. the descriptor to broadcast to</param>
        /// <param name="msg">The message in string form</param>        
        [OperationContract]
        void BroadcastSyncMessage(TSyncMessageReceiver[] aReceivers, string msg);

        /// <summary>
        /// Update the routing configuration when a change in the routing data is made
        /// </summary>
        [OperationContract]
        void UpdateRoutingConfig(TPresenceConfiguration.TRouting[] acRoutings);


        /// <summary>
        /// When a new peer address gets on line it no longer receives the initial status message of all local users
        /// if the trunks are alredy connected. This command resends that information providing the roster to new peers.
        /// </summary>
        [OperationContract]
        void SendAllUserIntersiteStatusOnAllTrunks();


        /// <summary>
        /// Immediate transmission of updated bitmaps to remote clients.
        /// </summary>
        /// <param name="bitmaps">New bitmaps of the users whose bitmap has been updated</param>
        [OperationContract]
        void SendUserBitmapsOnTrunks(TAvatarBitmap[] bitmaps);


        /// <summary>
        /// Instruct the CDS to forward the away state to all terminals associated with the user
        /// </summary>
        /// <param name="iUserID">ID of the user to forward away state declarations from</param>
        /// <param name="bIsAway">True if this user is away from the desk</param>
        /// <param name="bDoNotDisturb">True if this user does not want to be disturbed</param>
        /// <param name="sAwayText">Explanation text</param>
        /// <param name="dAwayExpirationDate">Point in time the away will be reset, if not reset manually in advance.</param>
        /// <param name="sAppointmentText">Appointment text</param>
        /// <param name="dAppointmentExpirationDate">Point in time the appointment ends</param>
        [OperationContract]
        void SetRichStatus(
            int iUserID, bool bIsAway, bool bDoNotDisturb, string sAwayText, DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate);


        /// <summary>
        /// Instruct the CDS to forward away state determined at a certain device to all terminals associated
        /// </summary>
        /// <param name="iUserID">ID of the user to forward the away state declaration from</param>
        /// <param name="sDeviceSessionID">SessionID of the device that has detected the away state</param>
        /// <param name="bIsAway">True / false</param>
        [OperationContract]
        void SetDetectedAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway);
        
        /// <summary>
        /// The login time is passed as a long. How it is encoded is up to the caller and the
        /// service implementation.
        /// </summary>
        [OperationContract]
        void RegisterMobileDevice(int userID, string deviceName, string deviceSessionId, string ipAddress, string privateIPAddress, long loginTime, string version, string language, string os, string osVersion);

        [OperationContract]
        void UnregisterMobileDevice(int userId, string deviceSessionId);

        [OperationContract]
        void UnregisterAllMobileDevices(int userId);

        /// <summary>
        /// This call can only be made when all users are completely inactive / logged off. Call this method to reload
        /// the user and trunk information to ensure the configuration data is updated.
        /// Performance may be poor.
        /// </summary>
        [OperationContract]
        void ReloadUserAndTrunks();


        /// <summary>
        /// When a group configuration changes, this call is issued to update the internal configuration of the 
        /// presence manager.
        /// </summary>
        [OperationContract]
        void UpdateUserGroupSignallingConfig(TPresenceConfiguration cConfig);


        /// <summary>
        /// Instruct the CDS to set a list of numbers in the free/ busy state
        /// </summary>
        /// <param name="bResetAllOldStatusInformation">
        /// Delete all available numbers previously declared as available for the specified device and replace with the given list.
        /// This is used to reset the available numbers in one single step.
        /// </param>
        [OperationContract]
        void SetNumberAvailableStatus(int iUserID, string sDeviceSessionID, TNumberStatus[] acNumbers, Boolean bResetAllOldStatusInformation, int iSecondsToLife);

        /// <summary>
        /// Instruct the CDS to set a device away / availabe
        /// 
        /// This call is specifically for COM clients that don't use incall / outcall monitoring to determine
        /// whether a device is available / ready to establish calls or not. In most cases, this data is inferred from
        /// the call states of all terminals.
        /// </summary>
        /// <param name="iUserID">ID of the user to forward the away state</param>
        /// <param name="sSessionID">SessionID of the device that has detected the away state</param>
        /// <param name="bAvailable">True / false</param>
        [OperationContract]
        void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable);


        /// <summary>
        /// This API call enbales the device or user to set a general "busy" condition, i.e. only when idle incoming or outgoing
        /// calls are being accepted. This call strictly overrides any line number settings as it's the ultimate reason for setting a status.
        /// </summary>
        /// <param name="iUserID">ID of the user</param>
        /// <param name="sDeviceSessionID">SessionID of the device</param>
        /// <param name="value">True to set the busy condition</param>
        [OperationContract]
        void SetBusyLineInfo(int iUserID, string sDeviceSessionID, Boolean value);


        /// <summary>
        /// Update the trunk configuration of all items configured to be listening for buddy updates
        /// in the system
        /// </summary>
        [OperationContract]
        void UpdateTrunkConfig(TPresenceConfiguration.TTrunk[] aTrunks);

        
        /// <summary>
        /// When user preferences regarding call forwarding is changed the updated values are sent to CDS.
        /// </summary>
        /// <param name="cEntityID">User to change settings for</param>
        /// <param name="eLoginDeviceType">Login terminal type, main or COM client.</param>
        /// <param name="bFwdToVoiceMail">Set this user forwarded to voicemail</param>
        /// <param name="bFwdToNum">Set this user forwarded to a telephone number</param>
        /// <param name="sFwdNum">Telephone number to forward to if forwarding is set to telephone number</param>
        [OperationContract]
        void UpdateSingleUserConfig(
            QualilifiedEntityID cEntityID, int eLoginDeviceType, Boolean bFwdToVoiceMail, Boolean bFwdToNum, string sFwdNum);
        
        /// <summary>
        /// Publish a registerless information about a publication given.
        /// </summary>
        /// <param name="publication">ERegLessPublicationType {None, LoggedIn, Speaking}
        /// !!ATTENTION!!
        /// Only LoggedIn and Speaking will be stored in UserStateTable, if you want to publish anything else, you will have to write the code first!</param>
        [OperationContract]
        void AddRegLessPublication(TRegLessPublication publication);
    }
}
