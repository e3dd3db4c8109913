/*
 * Defines a WCF REST contract for file storage on the PBX: listing, downloading, describing,
 * uploading, overwriting and deleting files. New content arrives in two calls. UploadFileData
 * stores the raw stream and returns an upload id. AddFileInformation or OverwriteFile then take
 * that id from the URI, either to attach metadata as a new file or to replace an existing file's
 * content. Routes that share a path are told apart by the fileupload segment and by the HTTP
 * method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Web.Model;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IFileService
    {
        [OperationContract]
        [Description("Returns a list of file information filtered by name and category. The name parameter can be ended by '*'.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "?name={name}&category={category}")]
        ICollection<FileInformation> GetFiles(string name, string category);

        /// <summary>
        /// The Stream result is sent as the raw response body, not serialized to JSON.
        /// </summary>
        [OperationContract]
        [Description("Returns a file.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "{fileId}")]
        Stream GetFile(string fileId);

        [OperationContract]
        [Description("Puts file Information of a file.")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "{fileId}", Method = "PUT")]
        bool PutFileInformation(FileInformation fileInformation, string fileId);

        /// <summary>
        /// The request body is bound to the Stream parameter as raw bytes, while category comes
        /// from the URI path.
        /// </summary>
        [OperationContract]
        [Description("Uploads a new file to the PBX. Returns a FileUploadId Guid.")]
        [WebInvoke(UriTemplate = "fileupload/category/{category}", Method = "POST")]
        Guid UploadFileData(Stream fileData, string category);

        [OperationContract]
        [Description("Adds a new file Information to recently uploaded file. Returns a FileId Guid.")]
        [WebInvoke(UriTemplate = "fileupload/{fileUploadId}", Method = "POST")]
        Guid AddFileInformation(FileInformation fileInformation, string fileUploadId);

        [OperationContract]
        [Description("Overwrites an existing file in database with a recently uploaded file. Returns true, if process succeeded.")]
        [WebInvoke(UriTemplate = "{fileId}/fileupload/{fileUploadId}", Method = "POST")]
        bool OverwriteFile(FileInformation fileInformation, string fileId, string fileUploadId);

        [OperationContract]
        [Description("Deletes a file. Returns true, if process succeeded.")]
        [WebInvoke(UriTemplate = "{fileId}", Method = "DELETE")]
        bool DeleteFile(string fileId);
    }
}
