using System;
using System.ServiceModel;
using IpPbxPresMgr.WCFFacades;
using IpPbxPresMgr.Main;
using IpPbxPresMgr.Config ;
using IpPbxPresMgrSubs;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using SWConfigDataSharedLib.Tracing;
using System.Diagnostics.Contracts;

namespace IpPbxPresMgr.WCFPresenceSyncFacade
{
	[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(ConfigurationName = "WCFPresenceSyncFacade.IWCFPresenceSyncFacade")]
	public interface IWCFPresenceSyncFacade
	{
		[OperationContract]
		void IntersiteSyncMessage(string sTrunkName, string sSyncMessage);

		[OperationContract]
		void IntersiteUserStatus(Guid [] SiteHistory, string sTrunkName, TUserStatus[] aUserStatus);

        [OperationContract]
        [return: MessageParameter( Name = "cAssemblyVersion")]
        System.Version GetPresMgrVersion(out System.Version cFileVersion );

        [OperationContract]
        void IntersiteUserStatus2(Guid[] SiteHistory, string sTrunkName, TRichUserStatus[] aUserStatus);

        [OperationContract]
        void IntersiteAvatarBitmaps(Guid[] SiteHistory, string sTrunkName, TAvatarBitmap[] bitmaps);
	}
}
