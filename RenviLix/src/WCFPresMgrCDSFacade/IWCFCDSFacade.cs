namespace RenviLix.WCFPresMgrCDSFacade {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WCFPresMgrCDSFacade.IWCFCDSFacade")]
    public interface IWCFCDSFacade {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/BroadcastSyncMessage", ReplyAction="http://tempuri.org/IWCFCDSFacade/BroadcastSyncMessageResponse")]
        void BroadcastSyncMessage(IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TSyncMessageReceiver[] aReceivers, string msg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/UpdateRoutingConfig", ReplyAction="http://tempuri.org/IWCFCDSFacade/UpdateRoutingConfigResponse")]
        void UpdateRoutingConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TRouting[] acRoutings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SendAllUserIntersiteStatusOnAllTrunks", ReplyAction="http://tempuri.org/IWCFCDSFacade/SendAllUserIntersiteStatusOnAllTrunksResponse")]
        void SendAllUserIntersiteStatusOnAllTrunks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SendUserBitmapsOnTrunks", ReplyAction="http://tempuri.org/IWCFCDSFacade/SendUserBitmapsOnTrunksResponse")]
        void SendUserBitmapsOnTrunks(IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TAvatarBitmap[] bitmaps);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SetRichStatus", ReplyAction="http://tempuri.org/IWCFCDSFacade/SetRichStatusResponse")]
        void SetRichStatus(int iUserID, bool bIsAway, bool bDoNotDisturb, string sAwayText, System.DateTime dAwayExpirationDate, string sAppointmentText, System.DateTime dAppointmentExpirationDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SetDetectedAwayStatus", ReplyAction="http://tempuri.org/IWCFCDSFacade/SetDetectedAwayStatusResponse")]
        void SetDetectedAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/RegisterMobileDevice", ReplyAction="http://tempuri.org/IWCFCDSFacade/RegisterMobileDeviceResponse")]
        void RegisterMobileDevice(int userID, string deviceName, string deviceSessionId, string ipAddress, string privateIPAddress, long loginTime, string version, string language, string os, string osVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/UnregisterMobileDevice", ReplyAction="http://tempuri.org/IWCFCDSFacade/UnregisterMobileDeviceResponse")]
        void UnregisterMobileDevice(int userId, string deviceSessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/UnregisterAllMobileDevices", ReplyAction="http://tempuri.org/IWCFCDSFacade/UnregisterAllMobileDevicesResponse")]
        void UnregisterAllMobileDevices(int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/ReloadUserAndTrunks", ReplyAction="http://tempuri.org/IWCFCDSFacade/ReloadUserAndTrunksResponse")]
        void ReloadUserAndTrunks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/UpdateUserGroupSignallingConfig", ReplyAction="http://tempuri.org/IWCFCDSFacade/UpdateUserGroupSignallingConfigResponse")]
        void UpdateUserGroupSignallingConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration cConfig);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SetNumberAvailableStatus", ReplyAction="http://tempuri.org/IWCFCDSFacade/SetNumberAvailableStatusResponse")]
        void SetNumberAvailableStatus(int iUserID, string sDeviceSessionID, IpPbxCDSSharedServiceLib.CDS.DataContracts.TNumberStatus[] acNumbers, bool bResetAllOldStatusInformation, int iSecondsToLife);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SetDeviceStateAvailable", ReplyAction="http://tempuri.org/IWCFCDSFacade/SetDeviceStateAvailableResponse")]
        void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/SetBusyLineInfo", ReplyAction="http://tempuri.org/IWCFCDSFacade/SetBusyLineInfoResponse")]
        void SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/UpdateTrunkConfig", ReplyAction="http://tempuri.org/IWCFCDSFacade/UpdateTrunkConfigResponse")]
        void UpdateTrunkConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TTrunk[] aTrunks);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/UpdateSingleUserConfig", ReplyAction="http://tempuri.org/IWCFCDSFacade/UpdateSingleUserConfigResponse")]
        void UpdateSingleUserConfig(IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID cEntityID, int eLoginDeviceType, bool bFwdToVoiceMail, bool bFwdToNum, string sFwdNum);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWCFCDSFacade/AddRegLessPublication", ReplyAction="http://tempuri.org/IWCFCDSFacade/AddRegLessPublicationResponse")]
        void AddRegLessPublication(IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts.TRegLessPublication publication);
    }
}
