/*
 * Defines a WCF REST contract with one GET operation that returns the phonebook as JSON. The
 * phonebook is keyed by the clientTimestamp query value, so a client can sync step by step by
 * sending back the timestamp from each earlier reply.
 */
using IpPbx.Web.Model;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IPhonebookService
    {
        [OperationContract]
        [Description("Returns the changed phonebook entries since last timestamp. Use 0 as clientTimestamp to get complete list. To get only updated status, use timstamp returned by the last request. If the the returned value of ServerProcessRef is different from the value returned in the last request, the complete list has to be fetched using clientTimestamp = 0")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "?clientTimestamp={clientTimestamp}")]
        Phonebook GetPhonebook(long clientTimestamp = 0);
    }
}
