/*
 * Client-side proxy for the intersite presence sync contract: each method passes its arguments
 * unchanged to the channel that ClientBase creates for the endpoint picked by the constructor. The
 * remote call's result, or its exception, reaches the caller directly. No state is held beyond
 * that channel.
 */
using System;

using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System.Security.Cryptography.X509Certificates;

namespace IpPbxPresMgr
{
    namespace WCFPresenceSyncFacade
    {
        //
        // Client class for WCF
        // ******************************

        // 
        // WCFPresenceSyncFacadeClient makes it easier to call methods on the client side. 
        // In order to call methods, client simply needs to create an instance of 
        // WCFPresenceSyncFacadeClient class and call respective methods
        // e.g. client.IntersiteSyncMessage() to call the method on the service end
        //            

        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public class WCFPresenceSyncFacadeClient : System.ServiceModel.ClientBase<IWCFPresenceSyncFacade>, IWCFPresenceSyncFacade
        {
            /// <summary>
            /// Depends on the application configuration holding an endpoint for the
            /// IWCFPresenceSyncFacade contract.
            /// </summary>
            public WCFPresenceSyncFacadeClient()
            {
            }

            public WCFPresenceSyncFacadeClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
            {
            }

            /// <summary>
            /// Keeps the named configuration's binding but replaces its address with remoteAddress.
            /// </summary>
            public WCFPresenceSyncFacadeClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
            {
            }

            public WCFPresenceSyncFacadeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
            {
            }

            /// <summary>
            /// Needs no configuration file, because the binding and address come entirely from the
            /// caller.
            /// </summary>
            public WCFPresenceSyncFacadeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
            {
            }

            public void IntersiteSyncMessage(string sTrunkName, string sSyncMessage)
            {
                base.Channel.IntersiteSyncMessage(sTrunkName, sSyncMessage);
            }

            /// <summary>
            /// SiteHistory and sTrunkName are forwarded as given; this client neither reads nor
            /// extends them.
            /// </summary>
            public void IntersiteUserStatus(Guid[] SiteHistory, string sTrunkName, TUserStatus[] aUserStatus)
            {
                base.Channel.IntersiteUserStatus(SiteHistory, sTrunkName, aUserStatus);
            }

            /// <summary>
            /// Returns one version and fills cFileVersion with a second one through the out
            /// parameter, both taken from the service's reply.
            /// </summary>
            public Version GetPresMgrVersion(out Version cFileVersion)
            {
                return base.Channel.GetPresMgrVersion(out cFileVersion);
            }

            /// <summary>
            /// Same shape as IntersiteUserStatus, but it carries TRichUserStatus records instead of
            /// TUserStatus.
            /// </summary>
            public void IntersiteUserStatus2(Guid[] SiteHistory, string sTrunkName, TRichUserStatus[] aUserStatus)
            {
                base.Channel.IntersiteUserStatus2(SiteHistory, sTrunkName, aUserStatus);
            }

            public void IntersiteAvatarBitmaps(Guid[] SiteHistory, string sTrunkName, TAvatarBitmap[] bitmaps)
            {
                base.Channel.IntersiteAvatarBitmaps(SiteHistory, sTrunkName, bitmaps);
            }
        }
    }
}
