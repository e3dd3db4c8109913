/*
 * Exposes per-user file storage as a REST service: listing, downloading, renaming or
 * recategorising, uploading, replacing and deleting files. Most operations follow one path: log
 * the call, resolve the caller's user ID, assert the Standard role, load rows through DMFiles into
 * a DataSetFiles, check access, then write metadata back with updateDataSetWithoutFileData.
 * Uploading takes two calls. UploadFileData buffers the body into a FileUploadManager job and
 * returns its Guid. AddFileInformation or OverwriteFile then takes that Guid, copies the job's
 * size and data location into the file row, and commits the job only after the row is written.
 * Failures are traced and rethrown as WebFaultException<WebApiFault>. Some rejections instead set
 * the response status and return false or Guid.Empty.
 */
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.WebServices;
using RenviLix.WebServices.WCFUtils;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using Xceed.Compression;

namespace RenviLix.RestServices
{
    /// <summary>
    /// A single instance serves concurrent calls. Its only field is the static trace object, so
    /// each request works entirely on its own local data sets and rows.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
    [SwaggerWcf("/ippbx/client/v1.0/files")]
    public class FileService : IFileService
    {
        /// <summary>
        /// Lists the file entries matching a name pattern and category, returning one entry per run
        /// of equally named rows. Blank name or category fails with an ArgumentException. Every
        /// failure in this method, validation included, is reported as 404 NotFound, not mapped
        /// through HandleException as in the other methods.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<FileInformation> GetFiles(string name, string category)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFiles");
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new ArgumentException("Missing or empty parameter 'name'");
                }
                if (string.IsNullOrWhiteSpace(category))
                {
                    throw new ArgumentException("Missing or empty parameter 'category'");
                }
                // The caller's ID is passed to the list query, so which rows come back depends on
                // who is asking.
                int ipPbxUserId = CalleNex.GetCurrentIpPbxUserID();
                name = name.Trim();
                if (name.EndsWith("*"))
                {
                    // Only a single trailing asterisk is rewritten, for example "rec*" becomes
                    // "rec%" and "*" becomes "%". Asterisks elsewhere in the name are passed
                    // through unchanged.
                    name = name.Substring(0, name.Length - 1) + "%";
                }

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Standard);

                DMFiles dmFiles = new DMFiles();
                DataSetFiles dataSet = new DataSetFiles();
                // Reads with ReadUncommitted, so the list may include rows from writes that are
                // not yet committed.
                dmFiles.fillDataSetWithFileList(ref dataSet, name, int.MaxValue, category, ipPbxUserId, true, "", IsolationLevel.ReadUncommitted);

                string lastName = "";
                List<FileInformation> result = new List<FileInformation>(dataSet.FileList.Count);
                foreach (DataSetFiles.FileListRow rawRow in dataSet.FileList)
                {
                    // Only compares with the immediately preceding row, so only adjacent
                    // duplicates collapse. Rows named A, A, B, A yield A, B, A, and the first row
                    // of each run supplies the ID and sizes.
                    if (!rawRow.Name.Equals(lastName))
                    {
                        lastName = rawRow.Name;
                        FileInformation f = new FileInformation
                        {
                            FileInformationId = rawRow.FileID,
                            Name = rawRow.Name,
                            Compressed = rawRow.Compressed,
                            OriginalFileSize = rawRow.OriginalFileSize,
                            Scope = (Scope)rawRow.Scope,
                            Category = ParseFileCategory(rawRow.Category)
                        };
                        result.Add(f);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetFiles", "Failed with {0}", e.Message);
                // The status is fixed at NotFound regardless of the exception type.
                var restError = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, e.Message);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// Returns the whole content of one file as a stream, or null with a 404 when no row has
        /// that ID. A malformed ID makes Guid.Parse throw, and that exception is mapped through
        /// HandleException like any other failure.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public Stream GetFile(string fileIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFile");
                int ipPbxUserId = CalleNex.GetCurrentIpPbxUserID();
                Guid fileId = Guid.Parse(fileIdString);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Standard);
                WebOperationContext ctx = WebOperationContext.Current;
                DMFiles dmFiles = new DMFiles();
                DataSetFiles dataSet = new DataSetFiles();
                dmFiles.fillDataSetWithFileList(ref dataSet, fileId, IsolationLevel.ReadUncommitted);
                if (dataSet.FileList.Count > 0)
                {
                    DataSetFiles.FileListRow row = dataSet.FileList[0];
                    // Read access is checked before any file data is fetched. A row without a user
                    // ID is checked as user 0.
                    CFilesFacadeImpl.checkFileAccess(ipPbxUserId, (FileScope)row.Scope, row.IsUserIDNull() ? 0 : row.UserID, 
                                                     CFilesFacadeImpl.FileAcccess.Read, row.Private, row.SystemFile, 
                                                     row.ReadOnly, row.Category);
                    CFilesFacadeImpl impl = new CFilesFacadeImpl();
                    // Fetches the entire file as one chunk from offset 0 with length FileSize, so
                    // the full content sits in memory before the response is sent.
                    MemoryStream stream = new MemoryStream(impl.GetFileChunk(dataSet.FileList[0].FileID, 0, dataSet.FileList[0].FileSize, dataSet.FileList[0].LastModification));
                    stream.Position = 0;
                    if (dataSet.FileList[0].Compressed)
                    {
                        // Rows flagged as compressed are returned wrapped in Xceed's
                        // CompressedStream instead of the raw buffered bytes.
                        return new CompressedStream(stream);
                    }
                    return stream;
                }
                // A missing file is answered with a 404 and an empty body, not with a fault.
                ctx.OutgoingResponse.SetStatusAsNotFound();
                return null;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetFile", "Failed with {0}", e.Message);
                var restError = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// Changes name, scope and category of an existing file, but not its data. Invocation is
        /// logged outside the try block, so a failure there is not turned into a WebApiFault. The
        /// request must name user scope, or the call returns false with 403. The stored file must
        /// be in user scope and owned by the caller. Those two stored-row violations throw
        /// ArgumentException, so their status comes from HandleException rather than a fixed 403.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutFileInformation(FileInformation fileInformation, string fileIdString)
        {
            SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutFileInformation");
            try
            {
                int ipPbxUserId = CalleNex.GetCurrentIpPbxUserID();
                Guid fileId = Guid.Parse(fileIdString);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Standard);
                DMFiles dmFiles = new DMFiles();
                DataSetFiles dataSet = new DataSetFiles();
                dmFiles.fillDataSetWithFile(ref dataSet, fileId, IsolationLevel.ReadCommitted);
                // Anything other than exactly one row, zero or several, is treated as not found.
                if (dataSet.Files.Rows.Count != 1)
                {
                    WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound();
                    return false;
                }
                // The request's scope is checked before the stored row is inspected. That is why
                // the assignment further down always writes user scope.
                if (fileInformation.Scope != Scope.User)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    ctx.OutgoingResponse.StatusDescription = "Files can only be added to user scope";
                    return false;
                }
                DataSetFiles.FilesRow row = (DataSetFiles.FilesRow)dataSet.Files.Rows[0];
                if (row.Scope != (int)FileScope.User)
                {
                    throw new ArgumentException("Only information of files in user scope can ge set.");
                }
                if (row.UserID != ipPbxUserId)
                {
                    throw new ArgumentException("Only information of files assigned to this user can be set.");
                }
                row.Name = fileInformation.Name;
                row.Scope = (int)fileInformation.Scope;
                // Stored as the enum name, the form ParseFileCategory matches exactly when the
                // file is listed again.
                row.Category = fileInformation.Category.ToString();
                // Writes only metadata columns, leaving the stored file data untouched.
                dmFiles.updateDataSetWithoutFileData(dataSet);
                return true;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutFileInformation", "Failed with {0}", e.Message);
                var restError = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// First step of an upload: stores the request body in a new FileUploadManager job and
        /// returns the job's Guid. That Guid is what AddFileInformation or OverwriteFile later
        /// expect as the upload ID. No role is asserted here, and no file row is created. Until one
        /// of those calls commits the job, the data is not attached to any file.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public Guid UploadFileData(Stream fileData, string category)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "UploadFileData");
                CalleNex.GetCurrentIpPbxUserID();
                CalleNex.GetCurrentIpPbxUserName();
                Guid result = Guid.NewGuid();
                long fileSize = 0;
                FileUploadManager.CreateJob(result, category);
                using (var fileInMemory = new MemoryStream())
                {
                    // The whole body is buffered in memory and the incoming stream is closed
                    // before the job sees any data.
                    fileData.CopyTo(fileInMemory);
                    fileData.Close();
                    fileInMemory.Position = 0;
                    // The length is kept only for the trace line after the using block.
                    fileSize = fileInMemory.Length;
                    // ToArray copies exactly Length bytes, so the chunk holds only the uploaded
                    // data.
                    FileUploadManager.GetJob(result).AddChunk(0, fileInMemory.ToArray(), true);
                }
                ClassTrace.TraceInfo("UploadFileData", "UploadJob: {0} Length: {1}", result, fileSize);
                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UploadFileData", "Failed with {0}", e.Message);
                var restError = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// Second step of an upload: creates a new user-scope file row that points at a previously
        /// uploaded job, and returns the new file ID. Rejections return Guid.Empty with a status,
        /// checked in this order: an empty upload, a non-user scope and a compressed flag each give
        /// 403, and an existing file with the same name, category and owner gives 409.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public Guid AddFileInformation(FileInformation fileInformation, string fileUploadIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "AddFileInformation");
                int ipPbxUserId = CalleNex.GetCurrentIpPbxUserID();
                string currentUser = CalleNex.GetCurrentIpPbxUserName();
                Guid fileUploadId = Guid.Parse(fileUploadIdString);
                ClassTrace.TraceInfo("AddFileInformation", "UploadJob: {0}", fileUploadId);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Standard);
                // A job whose FileSize is 0 is refused before any database access.
                if (FileUploadManager.GetJob(fileUploadId).FileSize == 0)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    ctx.OutgoingResponse.StatusDescription = "It is not allowed to add empty files";
                    return Guid.Empty;
                }
                if (fileInformation.Scope != Scope.User)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    ctx.OutgoingResponse.StatusDescription = "Files can only be added to user scope";
                    return Guid.Empty;
                }
                if (fileInformation.Compressed)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    ctx.OutgoingResponse.StatusDescription = "Writing compressed files is not allowed via this API.";
                    return Guid.Empty;
                }
                DMFiles dmFiles = new DMFiles();
                DataSetFiles dataSet = new DataSetFiles();
                // Looks up a row by name, user scope, category and owner, so uniqueness is per
                // user and category, not global.
                dmFiles.fillDataSetWithByMainKey(ref dataSet, fileInformation.Name, FileScope.User, fileInformation.Category.ToString(), ipPbxUserId, "", IsolationLevel.ReadCommitted);
                FileEnumChangeDetection changeDetection;
                DateTime jobstart = DateTime.UtcNow;
                // Drops fractional seconds: 12:30:45.678 UTC becomes 12:30:45. The rebuilt value
                // has DateTimeKind.Unspecified even though it holds UTC time.
                jobstart = new DateTime(jobstart.Year, jobstart.Month, jobstart.Day, jobstart.Hour, jobstart.Minute, jobstart.Second);
                if (dataSet.Files.Rows.Count == 1)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Conflict;
                    ctx.OutgoingResponse.StatusDescription = "File already exists";
                    return Guid.Empty;
                }
                else
                {
                    // Built without a prior row. DeleteFile, by contrast, passes the row before
                    // deletion. DetectChanges receives the stored row after the write.
                    changeDetection = new FileEnumChangeDetection(new FileChangeLog(currentUser));
                }
                // The new file ID is a fresh Guid, and it is what the caller gets back. The upload
                // job's Guid becomes the row's data reference, and the stored size and data
                // location come from the job, not from the request.
                DataSetFiles.FilesRow row = dataSet.Files.AddFilesRow(
                    Guid.NewGuid(), 
                    fileInformation.Name, 
                    (int)FileScope.User,
                    fileInformation.Category.ToString(), 
                    ipPbxUserId, 
                    false, 
                    false, 
                    jobstart, 
                    false, 
                    "", 
                    "", 
                    false, 
                    fileInformation.Compressed, 
                    fileInformation.OriginalFileSize,
                    FileUploadManager.GetJob(fileUploadId).FileSize,
                    (byte)FileUploadManager.GetJob(fileUploadId).FileDataLocation,
                    fileUploadId
                    );
                // Order matters: the row is written first, then the change is logged, and the job
                // is committed last. If the write throws, the job is not committed and no change
                // is logged.
                dmFiles.updateDataSetWithoutFileData(dataSet);
                changeDetection.DetectChanges(dataSet.Files[0]);
                FileUploadManager.GetJob(fileUploadId).Commit();

                return row.FileID;
            }
            catch (WebFaultException<WebApiFault>)
            {
                // Faults already shaped as WebApiFault keep their original status instead of being
                // remapped by HandleException.
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddFileInformation", "Failed with {0}", e.Message);
                var restError = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// Points an existing file at a new upload job and replaces its name, category, size fields
        /// and compressed flag, with scope forced to user. Returns false with 403 for an empty
        /// upload or a non-user scope. Both checks run before the role assertion. Returns false
        /// with 404 when the file ID is unknown. Write access to the stored file is checked before
        /// any field changes.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public bool OverwriteFile(FileInformation fileInformation, string fileIdString, string fileUploadIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "OverwriteFile");
                int ipPbxUserId = CalleNex.GetCurrentIpPbxUserID();
                string currentUser = CalleNex.GetCurrentIpPbxUserName();
                Guid fileUploadId = Guid.Parse(fileUploadIdString);
                Guid fileId = Guid.Parse(fileIdString);

                if (FileUploadManager.GetJob(fileUploadId).FileSize == 0)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    ctx.OutgoingResponse.StatusDescription = "It is not allowed to add empty files";
                    return false;
                }
                if (fileInformation.Scope != Scope.User)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    ctx.OutgoingResponse.StatusDescription = "Files can only be stored in user scope";
                    return false;
                }
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Standard);
                DMFiles dmFiles = new DMFiles();
                DataSetFiles dataSet = new DataSetFiles();
                string newCategory = fileInformation.Category.ToString();

                // The job is fetched once here, so the size and data location written to the row
                // come from the same job that is committed at the end.
                var upload = FileUploadManager.GetJob(fileUploadId);

                dmFiles.fillDataSetWithFile(ref dataSet, fileId, IsolationLevel.ReadCommitted);
                FileEnumChangeDetection changeDetection;
                DateTime jobstart = DateTime.UtcNow;
                jobstart = new DateTime(jobstart.Year, jobstart.Month, jobstart.Day, jobstart.Hour, jobstart.Minute, jobstart.Second);
                if (dataSet.Files.Rows.Count == 0)
                {
                    WebOperationContext ctx = WebOperationContext.Current;
                    ctx.OutgoingResponse.SetStatusAsNotFound();
                    ctx.OutgoingResponse.StatusDescription = "File not found";
                    return false;
                }

                else
                {
                    changeDetection = new FileEnumChangeDetection(new FileChangeLog(currentUser));
                }
                DataSetFiles.FilesRow row = dataSet.Files[0];
                // The access check runs against the stored values, before they are overwritten
                // with the request's values.
                CFilesFacadeImpl.checkFileAccess(ipPbxUserId, (FileScope)row.Scope, row.IsUserIDNull()?0: row.UserID, CFilesFacadeImpl.FileAcccess.Write, row.Private, row.SystemFile, row.ReadOnly, row.Category);
                
                row.Name = fileInformation.Name;
                row.Scope = (int)Scope.User;
                row.Category = fileInformation.Category.ToString();
                row.OriginalFileSize = fileInformation.OriginalFileSize;
                row.Compressed = fileInformation.Compressed;
                // Only the data reference changes. The previously referenced data is not touched
                // here.
                row.FileDataID = fileUploadId;
                row.FileSize = upload.FileSize;
                row.FileDataLocation = (byte)upload.FileDataLocation;
                // As in AddFileInformation, the job is committed only after the row update and
                // change detection succeed.
                dmFiles.updateDataSetWithoutFileData(dataSet);
                changeDetection.DetectChanges(dataSet.Files[0]);
                FileUploadManager.GetJob(fileUploadId).Commit();
                return true;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("OverwriteFile", "Failed with {0}", e.Message);
                var restError = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// Deletes a file row after a write-access check, logging the deletion under the
        /// principal's identity name. Returns false with 404 when no row has the ID.
        /// </summary>
        [SwaggerWcfTag("Files")]
        [SwaggerWcfHeader(HeaderParameterName = "Authorization", Required = true, DefaultValue = "bearer ")]
        public bool DeleteFile(string fileIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteFile");
                int ipPbxUserId = CalleNex.GetCurrentIpPbxUserID();
                string currentUser = CalleNex.GetCurrentIpPbxUserName();
                Guid fileId = Guid.Parse(fileIdString);
                FileChangeLog changeLog = new FileChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Standard);
                DMFiles dmFiles = new DMFiles();
                DataSetFiles dataSet = new DataSetFiles();
                // Reads with ReadUncommitted, while the other write paths read with ReadCommitted.
                dmFiles.fillDataSetWithFile(ref dataSet, fileId, IsolationLevel.ReadUncommitted);
                if (dataSet.Files.Count == 0)
                {
                    WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound();
                    return false;
                }
                // Created before row.Delete() while the row's fields can still be read. Once an
                // ADO.NET row is marked deleted, reading its current values throws.
                FileEnumChangeDetection detection = new FileEnumChangeDetection(changeLog, dataSet.Files[0]);
                DataSetFiles.FilesRow row = dataSet.Files[0];
                CFilesFacadeImpl.checkFileAccess(ipPbxUserId, (FileScope)row.Scope, row.IsUserIDNull()?0:row.UserID, CFilesFacadeImpl.FileAcccess.Write, row.Private, row.SystemFile, row.ReadOnly, row.Category);
                // Only marks the row as deleted. The update call that follows is what removes it
                // from the database.
                row.Delete();
                dmFiles.updateDataSetWithoutFileData(dataSet);
                if (detection != null)
                {
                    // Passing null as the new state records the transition from the captured row
                    // to no row.
                    detection.DetectChanges(null);
                }
                return true;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteFile", "Failed with {0}", e.Message);
                var restError = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(restError, restError.HttpStatusCode);
            }
        }

        /// <summary>
        /// Maps a name to a PreDefinedFileCategory member by exact, case-sensitive comparison with
        /// each member's name. Null, differently cased or unknown text, such as "image" for a
        /// member named Image, yields Unknown.
        /// </summary>
        private static PreDefinedFileCategory ParsePreDefinedFileCategory(string preDefineFileCategory)
        {
            var values = Enum.GetValues(typeof(PreDefinedFileCategory));
            foreach (PreDefinedFileCategory e in values)
            {
                if (e.ToString().Equals(preDefineFileCategory))
                {
                    return (PreDefinedFileCategory)e;
                }
            }
            return PreDefinedFileCategory.Unknown;
        }

        /// <summary>
        /// Same exact, case-sensitive name match for FileCategory, with FileCategory.unknown as the
        /// fallback. GetFiles relies on it so that unexpected stored category strings do not fail
        /// the listing.
        /// </summary>
        private static FileCategory ParseFileCategory(string fileCategory)
        {
            var values = Enum.GetValues(typeof(FileCategory));
            foreach (FileCategory e in values)
            {
                if (e.ToString().Equals(fileCategory))
                {
                    return (FileCategory)e;
                }
            }
            return FileCategory.unknown;
        }

        /// <summary>
        /// Shared by every method for its invocation, info and error traces, tagged with the
        /// DataAccessRestService module.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.DataAccessRestService, typeof(FileService));
    }
}
