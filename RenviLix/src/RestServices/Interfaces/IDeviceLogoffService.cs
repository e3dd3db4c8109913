/*
 * REST contract with one POST operation that takes a device ID from the URI path and, per its
 * description, unassigns that DCF device.
 */
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IDeviceLogoffService
    {

        [OperationContract]
        [Description("request moves the DCF device to the unassigned state")]
        [WebInvoke(UriTemplate = "{deviceId}", Method = "POST")]
        void Logoff(string deviceId);
    }
}
