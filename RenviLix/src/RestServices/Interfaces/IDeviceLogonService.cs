/*
 * REST contract with one POST operation that takes a device ID from the URI path. The target user
 * comes from the digest-authentication credentials, not from a parameter.
 */
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IDeviceLogonService
    {
        [OperationContract]
        [Description("Request moves the DCF device to the user described by the credentials " +
          "used in digest authentication")]
        [WebInvoke(UriTemplate = "{deviceId}", Method = "POST")]
        void Logon(string deviceId);
    }
}
