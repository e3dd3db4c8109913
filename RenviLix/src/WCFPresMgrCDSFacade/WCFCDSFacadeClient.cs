namespace RenviLix.WCFPresMgrCDSFacade {
    
    
    /// <summary>
    /// The client of the presence manager's CDS facade (IWCFCDSFacade): each operation is sent over
    /// the channel of the binding and address it is made with (see ConnectionFactory).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WCFCDSFacadeClient : System.ServiceModel.ClientBase<RenviLix.WCFPresMgrCDSFacade.IWCFCDSFacade>, RenviLix.WCFPresMgrCDSFacade.IWCFCDSFacade {
        
        public WCFCDSFacadeClient() {
        }
        
        public WCFCDSFacadeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WCFCDSFacadeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public void BroadcastSyncMessage(IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TSyncMessageReceiver[] aReceivers, string msg) {
            base.Channel.BroadcastSyncMessage(aReceivers, msg);
        }

        public void UpdateRoutingConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TRouting[] acRoutings) {
            base.Channel.UpdateRoutingConfig(acRoutings);
        }

        public void SendAllUserIntersiteStatusOnAllTrunks() {
            base.Channel.SendAllUserIntersiteStatusOnAllTrunks();
        }

        public void SendUserBitmapsOnTrunks(IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TAvatarBitmap[] bitmaps) {
            base.Channel.SendUserBitmapsOnTrunks(bitmaps);
        }

        public void SetRichStatus(int iUserID, bool bIsAway, bool bDoNotDisturb, string sAwayText, System.DateTime dAwayExpirationDate, string sAppointmentText, System.DateTime dAppointmentExpirationDate) {
            base.Channel.SetRichStatus(iUserID, bIsAway, bDoNotDisturb, sAwayText, dAwayExpirationDate, sAppointmentText, dAppointmentExpirationDate);
        }

        public void SetDetectedAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway) {
            base.Channel.SetDetectedAwayStatus(iUserID, sDeviceSessionID, bIsAway);
        }

        public void RegisterMobileDevice(int userID, string deviceName, string deviceSessionId, string ipAddress, string privateIPAddress, long loginTime, string version, string language, string os, string osVersion) {
            base.Channel.RegisterMobileDevice(userID, deviceName, deviceSessionId, ipAddress, privateIPAddress, loginTime, version, language, os, osVersion);
        }

        public void UnregisterMobileDevice(int userId, string deviceSessionId) {
            base.Channel.UnregisterMobileDevice(userId, deviceSessionId);
        }

        public void UnregisterAllMobileDevices(int userId) {
            base.Channel.UnregisterAllMobileDevices(userId);
        }

        public void ReloadUserAndTrunks() {
            base.Channel.ReloadUserAndTrunks();
        }

        public void UpdateUserGroupSignallingConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration cConfig) {
            base.Channel.UpdateUserGroupSignallingConfig(cConfig);
        }

        public void SetNumberAvailableStatus(int iUserID, string sDeviceSessionID, IpPbxCDSSharedServiceLib.CDS.DataContracts.TNumberStatus[] acNumbers, bool bResetAllOldStatusInformation, int iSecondsToLife) {
            base.Channel.SetNumberAvailableStatus(iUserID, sDeviceSessionID, acNumbers, bResetAllOldStatusInformation, iSecondsToLife);
        }

        public void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable) {
            base.Channel.SetDeviceStateAvailable(iUserID, sSessionID, bAvailable);
        }

        public void SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool value) {
            base.Channel.SetBusyLineInfo(iUserID, sDeviceSessionID, value);
        }

        public void UpdateTrunkConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TTrunk[] aTrunks) {
            base.Channel.UpdateTrunkConfig(aTrunks);
        }

        public void UpdateSingleUserConfig(IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityID cEntityID, int eLoginDeviceType, bool bFwdToVoiceMail, bool bFwdToNum, string sFwdNum) {
            base.Channel.UpdateSingleUserConfig(cEntityID, eLoginDeviceType, bFwdToVoiceMail, bFwdToNum, sFwdNum);
        }

        public void AddRegLessPublication(IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts.TRegLessPublication publication) {
            base.Channel.AddRegLessPublication(publication);
        }
    }
}
