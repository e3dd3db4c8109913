using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System;
using System.ServiceModel;


namespace IpPbxCDSSharedServiceLib.PresMgr
{
    /// <summary>
    /// This interface is used to communicate between sites. 
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IWCFPresenceSyncFacade
    {
        /// <summary>
        /// When the status of a user at another location has requested to be broadcast over this connection, we'll
        /// receive the sync message from the remote site. Since our intersite status messages are used
        /// for multiple purposed including the audit trailing capability we have a mechanism to determine whether or 
        /// not a broadcast recipient is the target of a sync message or not.
        /// This command forwards the data to the management instance that then asserts whether the message is meant for this
        /// port or not. If so it is shipped onto the TAPI server residing at that particular site.
        /// </summary>
        /// <param name="sTrunkName">Name of the trunk the message arrived on (required for best effort response on the correct line).</param>
        /// <param name="sSyncMessage">Message to forward</param>        
        [OperationContract]
        void IntersiteSyncMessage(string sTrunkName, string sSyncMessage);


        /// <summary>
        /// Admit status of user identified by the list usual sites to the remote listener
        /// </summary>
        /// <param name="aUserStatus">All the user status.</param>
        /// <param name="SiteHistory">Site history of the site requesting the user status</param>
        /// <param name="sTrunkName">The trunk name of the remote site seeking user status</param>
        [OperationContract]
        void IntersiteUserStatus(Guid[] SiteHistory, string sTrunkName, TUserStatus[] aUserStatus);


        /// <summary>
        /// Get back the presence manager version and the .NET file versions on the runtime.
        /// </summary>
        [OperationContract]
        void GetPresMgrVersion(out Version cAssemblyVersion, out Version cFileVersion);

        /// <summary>
        /// Admit status of user identified by the list usual sites to the remote listener
        /// </summary>
        /// <param name="aUserStatus">All the rich user status.</param>
        [OperationContract]
        void IntersiteUserStatus2(Guid[] SiteHistory, string sTrunkName, TRichUserStatus[] aUserStatus);

        /// <summary>
        /// Admit avatar bitmaps of user identified by the list usual sites to the remote listener
        /// </summary>
        /// <param name="SiteHistory">List of all sites having processed this message in order from most resent to oldest</param>
        /// <param name="sTrunkName">Name of the trunk the user(s) status arrived on</param>
        /// <param name="bitmaps">User avatar bitmaps as synchronized from the remote CDS instance</param>
        [OperationContract]
        void IntersiteAvatarBitmaps(Guid[] SiteHistory, string sTrunkName, TAvatarBitmap[] bitmaps);
    }


}
