/*
 * Defines a WCF REST contract for phone provisioning files and a per-device call journal. It also
 * defines IProvisioningBase, whose single method builds a file stream from a WebOperationContext.
 * Every call journal route begins with deviceId, and the GET, PUT and DELETE methods on those
 * routes select reading, marking and removing calls.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IProvisioningService
    {
        /// <summary>
        /// A request for phone.xml binds filename "phone" and ext "xml".
        /// </summary>
        [OperationContract]
        [Description("Returns phone provisioning file.")]
        [WebGet(ResponseFormat = WebMessageFormat.Xml,
            UriTemplate = "{filename}.{ext}")]
        Stream GetProvisioningFile(string filename, string ext);

        [OperationContract]
        [Description("Returns phone provisioning file.")]
        [WebGet(ResponseFormat = WebMessageFormat.Xml,
            UriTemplate = "{filename}")]
        Stream GetProvisioningFileNoExtension(string filename);

        /// <summary>
        /// Returning Message lets the operation build the raw response itself, including its
        /// content type.
        /// </summary>
        [OperationContract]
        [Description("Get call journal")]
        [WebGet(UriTemplate = "{deviceId}/calls?setAllViewed={setAllViewed}")]
        Message GetAllCalls(string deviceId, string setAllViewed);

        /// <summary>
        /// viewed is not in the template, so it is read from the request body, while deviceId and
        /// callId come from the path.
        /// </summary>
        [OperationContract]
        [Description("Set the viewed state of a call")]
        [WebInvoke(UriTemplate = "{deviceId}/call/{callId}/viewed", Method = "PUT")]
        void SetCallViewed(string deviceId, string callId, bool viewed);

        [OperationContract]
        [Description("Deletes a single call from call journal")]
        [WebInvoke(UriTemplate = "{deviceId}/call/{callId}", Method = "DELETE")]
        void DeleteCall(string deviceId, string callId);

        [OperationContract]
        [Description("Delete all calls of an users from call journal")]
        [WebInvoke(UriTemplate = "{deviceId}/calls", Method = "DELETE")]
        void DeleteCalls(string deviceId);
    }

    public interface IProvisioningBase
    {
        Stream GetProvisioningFile(WebOperationContext webOperationContext);
    }
}
