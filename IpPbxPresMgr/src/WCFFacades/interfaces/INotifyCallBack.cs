/*
 * Declares the WCF callback contract that ISubscriberFacade uses to push entity notifications to
 * clients.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using IpPbxPresMgr.WCFFacades;
using IpPbxPresMgr.PresentityManagement;

using IpPbxCDSSharedServiceLib.CommonModules;

namespace IpPbxPresMgr.WCFFacades.interfaces
{
    interface INotifyCallback
    {
        /// <summary>
        /// One-way, so the service sends without waiting for a client reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNotify(QualilifiedEntityID entityID, string strNotiyMessage);
    }
}
