using System;
using System.ServiceModel;
using IpPbxPresMgr.WCFFacades;
using IpPbxPresMgr.Main;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using SWConfigDataSharedLib.Tracing;
using System.Diagnostics.Contracts;

namespace IpPbxPresMgr.WCFPresMgrFacade
{
	[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(ConfigurationName = "WCFPresMgrFacade.IWCFPresenceManagerFacade")]
	public interface IWCFPresenceManagerFacade
	{
		[OperationContract]
		TPresenceConfiguration ReadConfiguration();

		[OperationContract]
		void SetMultiplePhonebookStatus(UserPhonebookStatus[] aUserStatusList, UserPhonebookRichStatus[] aRichUserStatusList);

		[OperationContract]
		Version GetVersion();
			
		[OperationContract]
		void ReceiveSyncMessage(int iPortID, string SyncMessage, string CallbackAddress);

		[OperationContract]
		void UpdateCallbackAddress(int portId, string callbackAddress);

		[OperationContract]
		void SetIpPbxSrvRunningState(bool bIsRunning );

        [OperationContract]
        void OnActivate(bool bIsMaster );

        [OperationContract]
        void OnDeactivate();

        [OperationContract]
        void UpdateActiveCallList(TActiveCall[] aNewActiveCalls
                                , int[] aRemovedActiveCalls);

		[OperationContract]
		void AddUserDevice(string sSessionID, TUserDevice tUserDevice);

		[OperationContract]
		void RemoveUserDevice(int  iUserID, string  sIpAddress, string  sSessionID);

		[OperationContract]
		void AddTrunkDevice(string sSessionID, TTrunkDevice tTrunkDevice);

		[OperationContract]
		void RemoveTrunkDevice(int iTrunkID, string sIpAddress, string sSessionID);

		[OperationContract]
		void AnnounceUserPresenceDataChange(int  iUserId);

		[OperationContract]
		void Ping();

		[OperationContract]
		void ResetDeviceLists();

        [OperationContract]
        void ReceiveAvatarBitmapsMessage(int iPortID, TAvatarBitmap[] bitmaps);
	}
}
