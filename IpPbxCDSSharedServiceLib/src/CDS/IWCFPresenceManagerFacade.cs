using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System;
using System.ServiceModel;


namespace IpPbxCDSSharedServiceLib.CDS
{
    /// <summary>
    /// This interface is the callback interface defining the methods that are supplied to the service by the
    /// management instance in order to be able to call back and supply data to the management instance.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IWCFPresenceManagerFacade
    {
        /// <summary>
        /// Read back the configuration 
        /// </summary>
        [OperationContract]
        IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration ReadConfiguration();

        /// <summary>
        /// Both arrays are sent in one call. Their relationship to each other is defined by the
        /// implementing service.
        /// </summary>
        [OperationContract]
        void SetMultiplePhonebookStatus(UserPhonebookStatus[] aUserStatusList,
            UserPhonebookRichStatus[] aRichUserStatusList);




        /// <summary>
        /// System.Version has to serialize through WCF on both ends of this contract.
        /// </summary>
        [OperationContract]
        System.Version GetVersion();


        /// <summary>
        /// Send a message to a destination on one port. This can be used to issue notes
        /// etc. to users at a remote site
        /// </summary>
        /// <param name="iPortID">Port ID to send the message on</param>
        /// <param name="SyncMessage">The message to send</param>
        /// <param name="CallbackAddress">The callback address of the sender</param>
        [OperationContract]
        void ReceiveSyncMessage(int iPortID, string SyncMessage, string CallbackAddress);


        /// <summary>
        /// We're changing from 1.5 format to 2.0 format where the management instance must thell the CDS at which address
        /// it's listening for intersite messages and user status
        /// </summary>
        /// <param name="portId">The port the callback address belongs to</param>
        /// <param name="callbackAddress">The address to use for the callback</param>
        [OperationContract]
        void UpdateCallbackAddress(int portId, string callbackAddress);


        /// <summary>
        /// Indicate whether the ipPBXSrv is running and ready to be contacted
        /// </summary>
        /// <param name="bIsRunning">Whether ipPBXSrv is running</param>
        [OperationContract]
        void SetIpPbxSrvRunningState(bool bIsRunning);


        /// <summary>
        /// Indicate that the management instance has become active
        /// </summary>
        [OperationContract]
        void OnActivate(bool bIsMaster);


        /// <summary>
        /// Indicate that the management instance  has stopped working
        /// </summary>
        [OperationContract]
        void OnDeactivate();


        /// <summary>
        /// Update the list of active calls
        /// </summary>
        /// <param name="aNewActiveCalls">New or update active calls</param>
        /// <param name="aRemovedActiveCalls">Removed active calls (call ID's only)</param>
        [OperationContract]
        void UpdateActiveCallList(IpPbxCDSSharedServiceLib.CDS.DataContracts.TActiveCall[] aNewActiveCalls, int[] aRemovedActiveCalls);
        

        /// <summary>
        /// Add IP addresses devices owned by a user
        /// </summary>
        /// <param name="sSessionID">Login device identifica, i.e. "OPC#COMPUTERNAME"</param>
        /// <param name="tUserDevice">User device to add</param>
        [OperationContract]
        void AddUserDevice(
            string sSessionID,
            IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDevice tUserDevice);


        /// <summary>
        /// Remove a user device
        /// </summary>
        /// <param name="iUserID">User ID of the device owner</param>
        /// <param name="sIpAddress">IP address of the device going away</param>
        [OperationContract]
        void RemoveUserDevice(
            int iUserID,
            string sIpAddress,
            string sSessionID);


        /// <summary>
        /// When a new trunk connection is established this will be reported upon. We will send out the local users as we have 
        /// no trunk filters in this version
        /// </summary>
        /// <param name="tTrunkDevice">Trunk device to add</param>
        [OperationContract]
        void AddTrunkDevice(
            string sSessionID,
            IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TTrunkDevice tTrunkDevice);


        /// <summary>
        /// A trunk going away implies that all users associated will no longer be available so filtering is not a requirement
        /// </summary>
        /// <param name="iTrunkID">ID of the trunk going away</param>
        /// <param name="sIpAddress">Thr IP address of the trunk going away</param>
        [OperationContract]
        void RemoveTrunkDevice(
            int iTrunkID,
            string sIpAddress,
            string sSessionID);


        /// <summary>
        /// Upon user reconnect, we send a new presence update to all peers as that's the only API we have. Nothing
        /// important in the structure of the data is changed.
        /// </summary>
        /// <param name="iUserId">ID of the user whose presence data changed</param>
        [OperationContract]
        void AnnounceUserPresenceDataChange(int iUserId);


        /// <summary>
        /// Enables explicit polling of the availability of the IWCFPresenceManagerFacade interface. Does not test certain 
        /// services exposed.
        /// </summary>
        [OperationContract]
        void Ping();


        /// <summary>
        /// Reset the lists of all user, terminal and trunk devices
        /// </summary>
        [OperationContract]
        void ResetDeviceLists();


        /// <summary>
        /// Sends an avatar bitmap to each destination
        /// </summary>
        /// <param name="iPortID">Port ID to send the message on</param>
        /// <param name="bitmaps">Avatar bitmaps to send</param>
        [OperationContract]
        void ReceiveAvatarBitmapsMessage(int iPortID, TAvatarBitmap[] bitmaps);
    }
}
