/*
 * Declares a duplex WCF service contract. Clients subscribe for an entity's user state and get the
 * notifications back through INotifyCallback, and it also offers test device registration, a
 * presentity check by number and a reset.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.CommonModules;
using System.Net.Security;

namespace IpPbxPresMgr.WCFFacades.interfaces
{
    /// <summary>
    /// ProtectionLevel.None asks for no signing or encryption of the messages in this contract.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None, CallbackContract = typeof(INotifyCallback))]
    public interface ISubscriberFacade
    {

        [OperationContract]
        void SubscribeForUserState(QualilifiedEntityID entityID);

        [OperationContract]
        void TestRegisterDevice(int userId, string deviceSessionId, int deviceType);

        [OperationContract]
        bool IsPresentity(string number);
        
        [OperationContract]
        void Reset();
    }
}
