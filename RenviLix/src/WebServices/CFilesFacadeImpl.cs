/*
 * Exposes file storage as a WCF service. Callers can list, read, add, overwrite, copy, rename and
 * delete file records, upload content in chunks, read it back in chunks, and query storage sizes.
 * Most public operations follow one path: record the call, assert the caller's roles, load rows
 * into a fresh DataSetFiles through a new DMFiles, change them, and write them back. They then
 * report the change through FileEnumChangeDetection or ChangeManager. Per-file rights come from
 * checkFileAccess, which turns scope, owner, private, system and read-only flags into role
 * assertions. Content either arrives as a byte array saved with the record, or through an upload
 * job keyed by FileDataID that UploadFileData fills and that is committed after the record is
 * saved.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.ServiceModel;

using SWSFilesFacadeLib = RenviLix.WebServices.Interfaces.IFilesFacade;

using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;

using LanvaNex.Datamanager;
using LanvaNex.File;

using RenviLix.Transport.Files;
using RenviLix.WebServices.WCFUtils;
using RenviLix.Server;
using RenviLix.Server.SyncManager;
using RenviLix.Security;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement;

namespace RenviLix.WebServices
{
    /// <summary>
    /// One instance serves every call, and calls may run in parallel (WCF Single instance mode with
    /// Multiple concurrency). For that reason the class keeps no per-call state in fields; its only
    /// fields are static and set at declaration. Exception details are sent to clients inside
    /// faults. The object-graph limit is raised to Int32.MaxValue, which lets large file lists and
    /// byte arrays be serialized.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single,
        MaxItemsInObjectGraph = Int32.MaxValue)]
    public class CFilesFacadeImpl : SWSFilesFacadeLib
	{
		/// <summary>
		/// Does no work; a normal return tells the client that the service endpoint answered.
		/// </summary>
		public void Ping()
		{
		}

		#region IFileFacadeLib

        #region Common Methods

        // not add to documentation 
        public string[] GetSupportedClientVersions() 
        {
            // Answers without any role assertion and returns the client versions supported for the
            // phone client type as strings. Unlike CheckVersion, it does not look at the version
            // the caller itself sent.
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try 
            {          
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
            }
            catch (Exception e) 
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", e.Message);
                // Every catch in this class turns the exception into a TException payload through
                // CreateTException and throws it as a typed WCF fault. Clients therefore see one
                // fault contract whatever the original exception type was.
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get information about the IpPbxUserID of the current login user.</summary>
        public int GetCurrentUserID() 
        {
            // Only a caller that passes the Administrator assertion gets its IpPbx user id back. A
            // failed assertion is traced with its full exception below and returned as a fault.
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try 
            {            
                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);

                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch(Exception e) 
            {
                // This method and GetCurrentUserName also write the whole exception to the trace,
                // not just its message as most other methods here do.
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get information about the IpPbxUserID and UserName of the current login user.</summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try 
            {
                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);

                // The id and the name come from two separate CalleNex calls. The id is the return
                // value and the name goes to the out parameter; on failure neither reaches the
                // client, because the catch throws.
                int iReturn = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return iReturn;
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Check if the client version which is used currently fits the server version</summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");
            try 
            {
                // The version the client sent in the current server context must be a key of the
                // supported-versions map for the phone client. A missing version raises
                // SConfigDataException with the supported list and the client's version as message
                // arguments, and the catch below turns it into a fault.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient).ContainsKey(IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.WrongClientVersion, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient), IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion);
                }
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Verify that the calling user is a member of one specific role</summary>
        public bool HasRole(BuildInRoles role) 
        {
            // The role is tested by asserting and catching. SSecurityAccessException from the
            // assertion means the caller lacks the role and becomes false. Any other exception is
            // still traced and reported as a fault.
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);

                //Assert principal role to the specified build in role
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch(SSecurityAccessException)  
            {
                return false;
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get information about any variant of the clients user name in a specific format</summary>
        public string[] GetPossibleIpPbxUserNames()
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                // Returns the name variants exactly as CalleNex builds them for the current
                // caller; no role is asserted first.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get suggestion for a server request client timeout.</summary>
        public TimeSpan GetServerRequestTimeOut()
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                // The suggested timeout is worked out by SCommon, which receives this facade's
                // trace object; no role assertion guards this call.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        #endregion 

        #region Files


        // <summary>Get a list with all files in the database.</summary>
        // <remarks>
        //    Der Server Helper-Service kann diese Methode verwenden.
        // </remarks>
        // <returns>Liste aller Files</returns>
        public TFileListEnum GetCompleteFileList()
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCompleteFileList", false);
                // Only the SystemService role may read the full list. Rows are loaded into the
                // FileList table at the level from GetReadIsoationLevel, which drops to
                // ReadUncommitted while uploads have pending changes, and the result is wrapped in
                // TFileListEnum for the client.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService);
              
                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                dm.fillDataSetWithFileList(ref fileDs, GetReadIsoationLevel());

			    return new TFileListEnum(fileDs);
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetCompleteFileList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get a list with avatar files in the database.</summary>
        // <remarks>
        //    Der Server Helper-Service kann diese Methode verwenden.
        // </remarks>
        // <returns>Liste aller Files</returns>
        public TFileListEnum GetAvatarFileList(out int iLocalSiteID)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAvatarFileList", false);
                // SystemService and Administrator are passed together to one assertion, the same
                // pair the general file list uses for non-foreign requests.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService, BuildInRoles.Administrator);

                // The local site id is copied from SyncManager.iSideID into the out parameter
                // before the query runs, so it is set even when the list turns out empty.
                iLocalSiteID = SyncManager.iSideID;

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                // Avatars are the rows whose category equals the name of the predefined Picture
                // category, passed to the data manager as a plain string.
                dm.fillDataSetWithCategoryFileList(ref fileDs, PreDefinedFileCategory.Picture.ToString(), GetReadIsoationLevel());

                return new TFileListEnum(fileDs);
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetAvatarFileList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get a list with the files in the database.</summary>
        // <param name="Culture">culture</param>
        public TFileListEnum GetFileList(string Name, int Scope, string[] Categories, int UserID, 
            bool bShowHidden, string Culture)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFileList", false);
                int iDoingUserID = CalleNex.GetCurrentIpPbxUserID();
                // The stricter ManageOtherUser assertion applies only when caller and requested
                // owner are both real users (ids above 0) and differ. Example: caller 5 asking for
                // UserID 7 needs ManageOtherUser. Caller 5 asking for 5 or for 0, or a caller with
                // id 0 asking for anything, takes the SystemService/Administrator branch instead.
                if ((iDoingUserID > 0) && (iDoingUserID != UserID) && (UserID > 0))
                {
                    // Access rights assertion
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageOtherUser);
                }
                else
                {
                    // Access rights assertion
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService, BuildInRoles.Administrator);
                }

                // All filtering, including the bShowHidden flag as given, is done by _GetFileList
                // after the role check has passed.
                return _GetFileList(Name, Scope, Categories, UserID, bShowHidden, Culture);
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetCompleteFileList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get a list with the files in the database.</summary>
        // <param name="Culture">culture</param>
        public TFileListEnum GetUserFileList(string Name, int Scope, string[] Categories, bool bShowHidden, string Culture)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserFileList", false);
                // The owner filter comes from the caller's context rather than from a parameter,
                // so this list is always scoped to the caller's own id.
                int UserID = CalleNex.GetCurrentIpPbxUserID();

                // An id of 0 means no user context. It is refused before any role assertion, with
                // a system exception that the catch turns into a fault.
                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The caller's own list always includes hidden files: true is passed on whatever
                // bShowHidden the request held.
                return _GetFileList(Name, Scope, Categories, UserID, true, Culture);
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetUserFileList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get file entry by fileID</summary>
        public TFileListEnum.TFileListEntry GetFileListByFileID(Guid FileID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserFileList", false);
                // strict Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService, BuildInRoles.Administrator);

                DMFiles dm            = new DMFiles();
                DataSetFiles fileDs   = new DataSetFiles();

                // This lookup always reads uncommitted data instead of taking the level from
                // GetReadIsoationLevel.
                dm.fillDataSetWithFileList(ref fileDs, FileID, IsolationLevel.ReadUncommitted);
                // An unknown id yields an empty FileList and a FileDontExist argument error, which
                // reaches the client as a fault.
                if (fileDs.FileList.Count == 0)
                {
                    throw new SArgumentException(SMessageResources.FileDontExist);
                }
                // A row with no owner, or an owner id of 0 or below, needs only the assertion made
                // above. For another user's file, SystemService is asserted as well. Example: a
                // file owned by 12 read by caller 12 passes, while caller 4 also needs
                // SystemService.
                if ((!fileDs.FileList[0].IsUserIDNull()) && (fileDs.FileList[0].UserID > 0))
                {
                    int iCurUserID = CalleNex.GetCurrentIpPbxUserID();
                    if (fileDs.FileList[0].UserID != iCurUserID)
                    {
                        // strict Access rights assertion
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService);
                    }
                }
                return new TFileListEnum.TFileListEntry(fileDs.FileList[0]);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetFileListByFileID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get a list with the script files in the database.</summary>
        // <param name="Culture">culture</param>
        public TFileListEnum GetScriptFileList(string Name, int UserID, 
            bool bShowHidden, string Culture, out string[] IncludesNotFound)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetScriptFileList", false);
                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ScriptService);

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                // The start time is taken just before the query so that the elapsed query time can
                // be traced afterwards.
                DateTime dtStart = DateTime.Now;

                // The data manager fills the script rows and returns the array that is handed to
                // the caller as IncludesNotFound.
                IncludesNotFound = dm.fillDataSetWithScriptFileList(ref fileDs, Name, UserID, bShowHidden, Culture, GetReadIsoationLevel());

                // The elapsed time is computed and written only when info tracing is switched on.
                if (ClassTrace.TraceSwitch.TraceInfo)
                {
                    TimeSpan ttotalProcTime = DateTime.Now - dtStart;
                    ClassTrace.TraceInfo("GetScriptFileList", "Database query finsihed cost: {0} ms", ttotalProcTime.TotalMilliseconds);
                }
                return new TFileListEnum(fileDs);
            }
            catch(Exception e) 
            {
                ClassTrace.TraceError("GetScriptFileList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Parses all incluse statemends in all Scripts to update the file dependecy information in the 
        public void ParseAllIncludeStatements()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ParseAllIncludeStatements", false);
                // Reparsing needs AdministrateOtherUserScript; no per-file access check follows.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript);

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();
                
                // All rows of the predefined Script category are loaded with committed reads,
                // without their content.
                dm.fillDataSetWithFileByCategory(ref fileDs, PreDefinedFileCategory.Script.ToString(), IsolationLevel.ReadCommitted);

                // Only names ending in .vbs, compared in lower case, are reparsed: Main.VBS
                // qualifies, lib.js does not. Each reparsed file fetches its content row
                // separately. A ScriptFiles change notification is sent once per reparsed file,
                // before the rows are saved.
                foreach (DataSetFiles.FilesRow file in fileDs.Files.Rows)
                {
                    if (file.Name.ToLower().EndsWith(".vbs"))
                    {
                        DataSetFiles.FileDataRow dataRow = dm.GetFileDataRow(file.FileDataID);
                        DMFiles.ParseIncludes(file, dataRow);
                        ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);
                    }
                }
                // The loaded rows are written back in one update that leaves file content
                // untouched.
                dm.updateDataSetWithoutFileData(fileDs);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("ParseAllIncludeStatements", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }
        // <summary>Parses all incluse statemends in all Scripts to update the file dependecy information in the 
        public void ParseIncludeStatements(Guid FileID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ParseIncludeStatements", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript);

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                // Loads a single file by id. Unlike ParseAllIncludeStatements, the category is not
                // checked, only the .vbs ending. An unknown id leaves nothing to parse, and the
                // update below still runs on the empty set.
                dm.fillDataSetWithFile(ref fileDs, FileID, IsolationLevel.ReadCommitted);
                foreach (DataSetFiles.FilesRow file in fileDs.Files.Rows)
                {
                    if (file.Name.ToLower().EndsWith(".vbs"))
                    {
                        DataSetFiles.FileDataRow dataRow = dm.GetFileDataRow(file.FileDataID);
                        DMFiles.ParseIncludes(file, dataRow);
                        ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);
                    }
                }
                dm.updateDataSetWithoutFileData(fileDs);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("ParseAllIncludeStatements", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>a file list with one or more cofigurable filters</summary>
        // <param name="Culture">culture</param>
        private TFileListEnum _GetFileList(string name, int scope,
                    string[] Categories, int UserID,
                    bool bShowHidden, string Culture)
        {
            // Categories must not be null: its Length is read for this trace line before anything
            // else.
            ClassTrace.TraceInfo("_GetFileList", "(Name:{0},Scope:{1},Cat:Count:{2},UserID:{3},{4},{5})", name, scope, Categories.Length, UserID, bShowHidden, Culture);

            // The category array is joined into one comma-separated string, with each entry
            // trimmed. For example, ["Script", " Picture "] becomes "Script,Picture". An empty
            // array leaves the filter as an empty string, and duplicate entries are kept as they
            // are.
            string FileCategorySearch = "";
            if (Categories.Length > 0)
            {
                StringBuilder sCategory = new StringBuilder("");
                foreach (string c in Categories)
                {
                    if (sCategory.Length > 0)
                        sCategory.Append(",");
                    sCategory.Append(String.Format("{0}", c.Trim()));
                }
                FileCategorySearch = sCategory.ToString();
            }

            DMFiles dm = new DMFiles();
            DataSetFiles fileDs = new DataSetFiles();

            // The joined categories and the other filter values are passed to the data manager in
            // a single query call, with the read level from GetReadIsoationLevel.
            dm.fillDataSetWithFileList(ref fileDs, name, scope,
                FileCategorySearch, UserID,
                bShowHidden, Culture,
                GetReadIsoationLevel());

            return new TFileListEnum(fileDs);
        }

        // <summary>Update a file entry in the database.</summary>
        // <param name="Culture">culture</param>
        public void RenameFile(Guid FileID, String Name,
                               int Scope, String Category,
                               bool bHidden, bool bPrivate, String Description, 
                               bool bSystem, bool bReadOnly,
                               string Culture)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RenameFile", false);
                ClassTrace.TraceInfo("RenameFile", "({0},{1})", FileID, Name);
            
                // Access rights assertion and
                // State assertion
                if (Name.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    // Reached when Name holds any character from Path.GetInvalidFileNameChars,
                    // such as a slash. For example, "a/b.vbs" is refused before the database is
                    // touched.
                    throw new SArgumentException("The filename is containing invalid characters.");
                }

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                dm.fillDataSetWithFile(ref fileDs, FileID, IsolationLevel.ReadCommitted);

                // Exactly one row must come back for the id. Zero rows is reported as a missing
                // file.
                if(fileDs.Files.Rows.Count != 1)
                {
                    throw new SArgumentException("File does not exist.");
                }

                DataSetFiles.FilesRow fRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                // A null owner column counts as user id 0 in the access checks that follow.
                int iFileUserID = 0;
                if (!fRow.IsUserIDNull()) { iFileUserID = fRow.UserID; }
                // stricted Access rights assertion for the used file
                checkFileAccess((FileScope)fRow.Scope, iFileUserID, FileAcccess.Write, fRow.Private, fRow.SystemFile, fRow.ReadOnly, fRow.Category);
                // strict Access rights assertion for the new file properties
                checkFileAccess((FileScope)Scope, iFileUserID, FileAcccess.Write, bPrivate, bSystem, bReadOnly, String.Empty);

                // Both checks above run before any column changes. The first uses the stored scope
                // and flags; the second uses the requested ones with the stored owner. Its empty
                // category is harmless, because checkFileAccess reads the category only on the
                // Read path and this is a Write.
                fRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
				fRow.Name        = Name;
				fRow.Scope       = Scope;
				fRow.Category    = Category;
				fRow.Hidden      = bHidden;
				fRow.Private     = bPrivate;
                fRow.Description = Description;
				fRow.SystemFile  = bSystem;
				fRow.Culture     = Culture;
                fRow.ReadOnly    = bReadOnly;

                // Only metadata changes, so the update skips file content. Name, Scope, Category
                // and Culture are all rewritten, so this call can also move a file to another
                // scope or category.
                dm.updateDataSetWithoutFileData(fileDs);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RenameFile", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        public void AddFile(String Name, 
                            int Scope, String Category, 
                            int UserID, bool bHidden, bool bPrivate, 
                            String Description, bool bSystem, bool bReadOnly,
                            string Culture, byte[] FileData,
                            bool Overwrite, out Guid FileID, out DateTime ModificationDate)
        {
            // Forwards to AddFileEx with the data marked uncompressed and its length as the
            // original size. FileData.Length is read here, outside AddFileEx's try block, so a
            // null array fails with a NullReferenceException instead of a fault.
            AddFileEx(
                Name, Scope, Category, 
                UserID, bHidden, bPrivate, 
                Description, bSystem, bReadOnly, false,
                Culture, FileData, (int)FileData.Length,
                Overwrite, out FileID, out ModificationDate);
        }
        // <summary>Add a new file or overwrite an existing file and update the other attribute.</summary>
        // <param name="Culture">culture</param>
        public void AddFileEx(String Name, 
                            int Scope, String Category, 
                            int UserID, bool bHidden, bool bPrivate, 
                            String Description, bool bSystem, bool  bReadOnly,
                            bool bCompressed, string Culture, byte[] FileData,
                            int OriginalFileSize,
                            bool Overwrite, out Guid FileID, out DateTime ModificationDate)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddFileEx", false);
                ClassTrace.TraceInfo("AddFileEx", "({0},{1},{2})", Name, Scope, Category);
            
                // Access rights assertion and
                // Name assertion
                if (Name.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new SArgumentException("The filename is containing invalid characters.");
                }

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();
                // The main-key lookup loads the record that matches name, scope, category, owner
                // and culture. Whether a row comes back decides if this call overwrites or
                // creates.
                dm.fillDataSetWithByMainKey(ref fileDs, Name, (FileScope)Scope, Category, UserID, Culture, IsolationLevel.ReadCommitted);
                // State assertion
                ModificationDate = DateTime.Now.ToUniversalTime();

                DataSetFiles.FilesRow fileRow = null;
                FileEnumChangeDetection changed = null;
                // Exactly one match means overwrite. With Overwrite false the call fails;
                // otherwise the row is kept and its change snapshot is taken. Any other row count,
                // normally zero, creates a new record with a fresh FileID.
                if (fileDs.Files.Rows.Count == 1)
                {
                    if (Overwrite == false)    
                    {
                        throw new SArgumentException("File already exists.");
                    }
                    fileRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    // The snapshot must be taken before SetFile alters the row, or the later
                    // comparison would see no difference.
                    changed = new FileEnumChangeDetection(fileRow);

                    FileID = fileRow.FileID;
                    SetFile(fileDs, fileRow,
                        bHidden, bPrivate, ModificationDate,
                        Description, bSystem,
                        Culture,
                        bCompressed, FileData, OriginalFileSize);
                }
                else
                {
                    changed = new FileEnumChangeDetection();
                    FileID = Guid.NewGuid();
                    AddNewFile(fileDs, FileID, Name, Scope, Category,
                        UserID, bHidden, bPrivate, ModificationDate, Description, bSystem, bReadOnly, Culture,
                        bCompressed, FileData, OriginalFileSize);
                }
                // Saved together with file content, because SetFile and AddNewFile both added a
                // new FileData row that holds the bytes.
                dm.updateDataSetWithFileData(fileDs);
                // The snapshot taken before the change is compared with the saved row. A new file
                // starts from the parameterless snapshot.
                changed.DetectChanges(fileDs.Files[0]);
                ClassTrace.TraceInfo("AddFileEx", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Add a new file or overwrite an existing file and update the other attribute.</summary>
        // <param name="Culture">culture</param>
        public void AddFileExWithAlreadyUploadedFileData(String Name,
                            int Scope, String Category,
                            int UserID, bool bHidden, bool bPrivate, 
                            String Description, bool bSystem, bool  bReadOnly,
                            bool bCompressed, string Culture,
                            int OriginalFileSize,
                            bool Overwrite,
                            Guid FileDataID,
			                out Guid FileID, out DateTime ModificationDate)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddFileExWithAlreadyUploadedFileData", false);
                ClassTrace.TraceInfo("AddFileExWithAlreadyUploadedFileData", "({0},{1},{2},{3})", Name, Scope, Category, FileDataID);
            
                // Access rights assertion and
                // Name assertion
                if (Name.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new SArgumentException("The filename is containing invalid characters.");
                }

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();
                dm.fillDataSetWithByMainKey(ref fileDs, Name, (FileScope)Scope, Category, UserID, Culture, IsolationLevel.ReadCommitted);
                // State assertion
                ModificationDate = DateTime.Now.ToUniversalTime();
                // The UTC timestamp is cut to whole seconds, so 10:15:42.738 becomes 10:15:42.000.
                // The rebuilt DateTime has DateTimeKind.Unspecified, even though it holds a UTC
                // time.
                ModificationDate = new DateTime(ModificationDate.Year, ModificationDate.Month, ModificationDate.Day, ModificationDate.Hour, ModificationDate.Minute, ModificationDate.Second, 0);

                DataSetFiles.FilesRow fileRow = null;
                FileEnumChangeDetection changed = null;
                if (fileDs.Files.Rows.Count == 1)
                {
                    if (Overwrite == false)
                    {        
                        throw new SArgumentException("File already exists.");
                    }
                    fileRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    changed = new FileEnumChangeDetection(fileRow);

                    FileID = fileRow.FileID;
                    // This overload points the row at the already uploaded FileDataID instead of
                    // creating a new content row.
                    SetFile(fileRow,
                        bHidden, bPrivate, ModificationDate,
                        Description, bSystem,
                        Culture,
                        bCompressed, FileDataID, OriginalFileSize);
                }
                else
                {
                    changed = new FileEnumChangeDetection();
                    FileID = Guid.NewGuid();
                    AddNewFile(fileDs, FileID, Name, Scope, Category,
                        UserID, bHidden, bPrivate, ModificationDate, Description, bSystem, bReadOnly, Culture,
                        bCompressed, FileDataID, OriginalFileSize);
                }
                // The content was stored through the upload job, so only the Files row is saved
                // here.
                dm.updateDataSetWithoutFileData(fileDs);
                // The upload job is committed only after the record is saved and its change
                // detected. If saving throws, the job is left uncommitted.
                changed.DetectChanges(fileDs.Files[0]);
                // files uploaded and set valid
                FileUploadManager.GetJob(FileDataID).Commit();

                // handle Picture/Avatar changes
                if (PreDefinedFileCategory.Picture.ToString().Equals(Category))
                {
                    // For Picture uploads, the phonebook is marked dirty and an avatar update is
                    // handed to SyncManager.
                    Server.PhonebookManager.PhonebookManager.SetDirty();

                    DateTime LastModification;
                    bool bCompressedInDB;
                    int iOriginalFileSizeInDB = 0;
                    // The stored content is read back through GetFileEx. That call checks read
                    // access again and also supplies the stored modification time, compression
                    // flag and original size sent with the avatar.
                    byte [] filebytes = GetFileEx(FileID, out LastModification, out bCompressedInDB, out iOriginalFileSizeInDB);
                    // We need the size of the original fileData
                
                    string FileType="";
                    // FileType is the extension, including its dot, taken after the last dot:
                    // "me.photo.png" gives ".png". A name without a dot gives an empty string.
                    if (Name.LastIndexOf(".") >= 0)
                    {
                        FileType = Name.Substring(Name.LastIndexOf("."));
                    }

                    // The avatar message carries the UserID parameter as owner, the site id from
                    // SyncManager.gSideID, the stored bytes, the modification time, the extension
                    // and the original size.
                    SyncManager.AddAction(new SyncManager.SendAvatarUpdateMessageAction(new IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TAvatarBitmap(UserID, SyncManager.gSideID, filebytes,LastModification,FileType,iOriginalFileSizeInDB)));
                }
                ClassTrace.TraceInfo("AddFileExWithAlreadyUploadedFileData", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Copy an existing file to a new file or overwrite an existing destination file.</summary>
        // <param name="DestCulture">culture</param>
        public void CopyFile(Guid SourceFileID, String DestName,
                            int DestScope, String DestCategory,
                            int DestUserID, bool bDestHidden, bool bDestPrivate,
                            String DestDescription, bool bDestSystem, bool bDestReadOnly,
                            string DestCulture,
                            bool Overwrite, out Guid FileID, out DateTime ModificationDate)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CopyFile", false);
                ClassTrace.TraceInfo("CopyFile", "({0},{1},{2},{3})", SourceFileID, DestName, DestScope, DestCategory);

                // Name assertion
                if (DestName.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new SArgumentException("The filename is containing invalid characters.");
                }

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();
                // The source row is loaded with committed reads. Exactly one row must match, or
                // the id is reported as unknown.
                dm.fillDataSetWithFile(ref fileDs, SourceFileID, IsolationLevel.ReadCommitted);

                if (fileDs.Files.Rows.Count != 1)
                {
                    throw new SArgumentException("SourceFileID is unknown");
                }

                // A null source owner counts as 0. The caller then needs Read rights on the
                // source, checked against its stored scope, private flag, system flag and
                // category.
                DataSetFiles.FilesRow sourceRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                int iSourceUserID = 0;
                if (!sourceRow.IsUserIDNull()) { iSourceUserID = sourceRow.UserID; }
                // stricted Access rights assertion for the source file
                checkFileAccess((FileScope)sourceRow.Scope, iSourceUserID, FileAcccess.Read, sourceRow.Private, sourceRow.SystemFile, sourceRow.ReadOnly, sourceRow.Category);

                // The source content row is fetched by FileDataID. Its bytes, compression flag and
                // original size are kept in locals for the destination.
                DataSetFiles.FileDataRow sourceDataRow = dm.GetFileDataRow(sourceRow.FileDataID);
                bool bCompressed = sourceRow.Compressed;
                byte[] sourceFileData = sourceDataRow.FileData;
                int iOriginalFileSize = sourceRow.OriginalFileSize;

                // The dataset is cleared so that the same instance can hold the destination
                // lookup. The source bytes survive in sourceFileData.
                fileDs.Clear();
                dm.fillDataSetWithByMainKey(ref fileDs, DestName, (FileScope)DestScope, DestCategory, DestUserID, DestCulture, IsolationLevel.ReadCommitted);
                // State assertion
                ModificationDate = DateTime.Now.ToUniversalTime();

                FileEnumChangeDetection changed = null;
                if (fileDs.Files.Rows.Count == 1)
                {
                    if (Overwrite == false)
                    {
                        throw new SArgumentException("File already exists.");
                    }
                    // An existing destination keeps its name, scope, category and owner. SetFile
                    // checks Write rights on it, replaces its content with the source bytes and
                    // applies the destination flags.
                    DataSetFiles.FilesRow fileRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    changed = new FileEnumChangeDetection(fileRow);

                    FileID = fileRow.FileID;
                    SetFile(fileDs, fileRow,
                        bDestHidden, bDestPrivate, ModificationDate,
                        DestDescription, bDestSystem,
                        DestCulture,
                        bCompressed, sourceFileData, iOriginalFileSize);
                }
                else
                {
                    changed = new FileEnumChangeDetection();
                    FileID = Guid.NewGuid();
                    // A new destination is checked for Write rights inside AddNewFile, against the
                    // requested destination attributes.
                    AddNewFile(fileDs, FileID, DestName, DestScope, DestCategory,
                        DestUserID, bDestHidden, bDestPrivate, ModificationDate, DestDescription, bDestSystem, bDestReadOnly, DestCulture,
                        bCompressed, sourceFileData, iOriginalFileSize);
                }
                // Saved with file content. The copy gets its own new FileData row and never shares
                // the source's FileDataID.
                dm.updateDataSetWithFileData(fileDs);
                changed.DetectChanges(fileDs.Files[0]);
                ClassTrace.TraceInfo("CopyFile", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CopyFile", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        public void AddUserFile(String Name,
                            int Scope, String Category,
                            bool bHidden, bool bPrivate,
                            String Description, bool bSystem,
                            string Culture, byte[] FileData,
                            bool Overwrite, out Guid FileID, out DateTime ModificationDate, out int UserID)
        {
            // Forwards to AddUserFileEx as uncompressed data with its length as the original size.
            // A null FileData fails here, before any try block.
            AddUserFileEx(
                Name, Scope, Category,
                bHidden, bPrivate,
                Description, bSystem, false,
                Culture, FileData, FileData.Length,
                Overwrite, out FileID, out ModificationDate, out UserID);
        }

        // <summary>Add a new file of the calling user or overwrite an existing file and update the other attribute.</summary>
        // <param name="Culture">culture</param>
        public void AddUserFileEx(String Name,
                            int Scope, String Category,
                            bool bHidden, bool bPrivate,
                            String Description, bool bSystem,
                            bool bCompressed, string Culture, byte[] FileData,
                            int OriginalFileSize,
                            bool Overwrite, out Guid FileID, out DateTime ModificationDate, out int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddUserFileEx", false);
                // The owner is always the calling user; the id also goes back to the client
                // through the out parameter.
                UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }
                ClassTrace.TraceInfo("AddUserFileEx", "({0},{1},{2},{3})", UserID, Name, Scope, Category);

                // Name assertion
                if (Name.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new SArgumentException("The filename is containing invalid characters.");
                }

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();
                // The main-key lookup uses the caller's id as owner, so an overwrite can only hit
                // a record filed under that id.
                dm.fillDataSetWithByMainKey(ref fileDs, Name, (FileScope)Scope, Category, UserID, Culture, IsolationLevel.ReadCommitted);
                // State assertion
                ModificationDate = DateTime.Now.ToUniversalTime();

                DataSetFiles.FilesRow fileRow = null;
                FileEnumChangeDetection changed = null;
                // No role is asserted up front. Rights are checked inside SetFile or AddNewFile
                // through checkFileAccess, against the stored or requested attributes.
                if (fileDs.Files.Rows.Count == 1)
                {
                    if (Overwrite == false)
                    {
                        throw new SArgumentException("File already exists.");
                    }
                    fileRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    changed = new FileEnumChangeDetection(fileRow);

                    FileID = fileRow.FileID;
                    SetFile(fileDs, fileRow,
                        bHidden, bPrivate, ModificationDate,
                        Description, bSystem,
                        Culture,
                        bCompressed, FileData, OriginalFileSize);
                }
                else
                {
                    changed = new FileEnumChangeDetection();
                    FileID = Guid.NewGuid();
                    // New files created through this path are never read-only.
                    AddNewFile(fileDs, FileID, Name, Scope, Category,
                        UserID, bHidden, bPrivate, ModificationDate, Description, bSystem, false, Culture,
                        bCompressed, FileData, OriginalFileSize);
                }
                dm.updateDataSetWithFileData(fileDs);
                changed.DetectChanges(fileDs.Files[0]);
                ClassTrace.TraceInfo("AddUserFileEx", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddUserFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Add a new file of the calling user with already uploaded file data or overwrite an existing file.</summary>
        // <param name="Culture">culture</param>
        public void AddUserFileExWithAlreadyUploadedFileData(String Name,
                            int Scope, String Category,
                            bool bHidden, bool bPrivate,
                            String Description, bool bSystem,
                            bool bCompressed, Guid FileDataID, string Culture,
                            int OriginalFileSize,
                            bool Overwrite, out Guid FileID, out DateTime ModificationDate, out int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddUserFileExWithAlreadyUploadedFileData", false);
                UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                {
                    throw new SSystemException("Missing valid user context");
                }

                // Name assertion
                if (Name.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new SArgumentException("The filename is containing invalid characters.");
                }

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();
                dm.fillDataSetWithByMainKey(ref fileDs, Name, (FileScope)Scope, Category, UserID, Culture, IsolationLevel.ReadCommitted);
                // State assertion
                ModificationDate = DateTime.Now.ToUniversalTime();
                // Cut to whole seconds as in AddFileExWithAlreadyUploadedFileData, for example
                // 08:00:05.912 to 08:00:05.000.
                ModificationDate = new DateTime(ModificationDate.Year, ModificationDate.Month, ModificationDate.Day, ModificationDate.Hour, ModificationDate.Minute, ModificationDate.Second, 0);

                DataSetFiles.FilesRow fileRow = null;
                FileEnumChangeDetection changed = null;
                if (fileDs.Files.Rows.Count == 1)
                {
                    if (Overwrite == false)
                    {
                        throw new SArgumentException("File already exists.");
                    }
                    fileRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    changed = new FileEnumChangeDetection(fileRow);

                    FileID = fileRow.FileID;
                    // The overwrite reuses the uploaded FileDataID. Size and location come from
                    // the upload job inside SetFile.
                    SetFile(fileRow,
                        bHidden, bPrivate, ModificationDate,
                        Description, bSystem,
                        Culture,
                        bCompressed, FileDataID, OriginalFileSize);
                }
                else
                {
                    FileID = Guid.NewGuid();
                    changed = new FileEnumChangeDetection();
                    AddNewFile(fileDs, FileID, Name, Scope, Category,
                        UserID, bHidden, bPrivate, ModificationDate, Description, bSystem, false, Culture,
                        bCompressed, FileDataID, OriginalFileSize);
                }
                // Only the record is saved, because the content already exists under FileDataID.
                // The job is committed after change detection.
                dm.updateDataSetWithoutFileData(fileDs);
                changed.DetectChanges(fileDs.Files[0]);
                // files uploaded and set valid
                FileUploadManager.GetJob(FileDataID).Commit();

                // handle Picture/Avatar changes
                if (PreDefinedFileCategory.Picture.ToString().Equals(Category))
                {
                    Server.PhonebookManager.PhonebookManager.SetDirty();

                    DateTime LastModification;
                    bool bCompressedInDB;
                    int iOriginalFileSizeInDB = 0;
                    byte[] filebytes = GetFileEx(FileID, out LastModification, out bCompressedInDB, out iOriginalFileSizeInDB);

                    string FileType = "";
                    if (Name.LastIndexOf(".") >= 0)
                    {
                        FileType = Name.Substring(Name.LastIndexOf("."));
                    }

                    // The avatar message uses the caller's own id as owner, together with the
                    // stored bytes and original size read back above.
                    SyncManager.AddAction(new SyncManager.SendAvatarUpdateMessageAction(new IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TAvatarBitmap(UserID, SyncManager.gSideID, filebytes, LastModification, FileType, iOriginalFileSizeInDB)));
                }
                ClassTrace.TraceInfo("AddUserFileExWithAlreadyUploadedFileData", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddUserFileExWithAlreadyUploadedFileData", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Cancels the upload for a uploadjob identified by it's FileDataID</summary>
        public void CancelUploadJob(Guid FileDataID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CancelUploadJob", false);
                // strict Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator,  BuildInRoles.ProvisioningService);
                // The job registered under FileDataID is cancelled once the assertion against
                // Administrator and ProvisioningService has passed.
                FileUploadManager.GetJob(FileDataID).Cancel();
                ClassTrace.TraceInfo("CancelUploadJob", "({0})", FileDataID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddUserFileExWithAlreadyUploadedFileData", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Upload a filedata to the server. Repeat this <see cref="UploadFileData"/> method 
        // till all data are uploaded using the FileUploadManger</summary>
        public void UploadFileData(ref Guid FileDataID, int Offset, byte[] data, bool UploadCompleted)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "UploadFileData", false);

                // An empty id starts a new upload. A fresh id is created, registered as a job with
                // an empty category, and returned through the ref parameter. The client sends that
                // id with every later chunk and finally passes it to an
                // AddFileExWithAlreadyUploadedFileData call or to CancelUploadJob.
                if (FileDataID == Guid.Empty)
                {
                    FileDataID = Guid.NewGuid();
                    FileUploadManager.CreateJob(FileDataID, "");
                }

                // strict Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator,  BuildInRoles.ProvisioningService);

                // A null chunk is only logged as a warning, and the call still returns normally.
                if(data != null)
                {
                    ClassTrace.TraceInfo("UploadFileData", "({0},Length:{1},{2})", FileDataID, data.Length, UploadCompleted);
                    // The offset and completion flag are passed unchanged to the job's AddChunk.
                    // GetJob looks the job up by the id, so the id must name a job created
                    // earlier.
                    FileUploadManager.GetJob(FileDataID).AddChunk(Offset, data, UploadCompleted);
                }
                else
                {
                    ClassTrace.TraceWarning("UploadFileDirect", "parameter data is null");
                }
                ClassTrace.TraceInfo("UploadFileDirect", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UploadFileData", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ClassTrace.TraceSwitch.Level, e);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Upload a filedata to the server. Repeat this <see cref="UploadFileData"/> method 
        // till all data are uploaded using the FileUploadManger</summary>
        public void UploadFileDataWithCategory(ref Guid FileDataID, String Category, int Offset, byte[] data, bool UploadCompleted)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "UploadFileDataWithCategory", false);

                if (FileDataID == Guid.Empty)
                {
                    FileDataID = Guid.NewGuid();
                    FileUploadManager.CreateJob(FileDataID, Category);
                }

                // strict Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator, BuildInRoles.ProvisioningService);

                // Unlike UploadFileData, a null data array is not tolerated. Reading data.Length
                // throws, and the failure comes back as a fault.
                ClassTrace.TraceInfo("UploadFileDataWithCategory", "({0},Length:{1},{2})", FileDataID, data.Length, UploadCompleted);
                FileUploadManager.GetJob(FileDataID).AddChunk(Offset, data, UploadCompleted);
                ClassTrace.TraceInfo("UploadFileDirect", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UploadFileDataWithCategory", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ClassTrace.TraceSwitch.Level, e);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Delete a file entry in the database.</summary>
		// <remarks>LOG recipients of ALARM LOG</remarks>
        public void DeleteFile(Guid FileID)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteFile", false);
                // The accessRoles list is the first gate. The per-file Write check below then
                // applies the rules for the stored scope and flags.
                ClassTrace.TraceInfo("DeleteFile", "{0}", FileID);
                // Strict Access rights assertion
                CalleNex.AssertCallingPrincipalRole(accessRoles);
            
                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                dm.fillDataSetWithFile(ref fileDs, FileID, IsolationLevel.ReadCommitted);
                FileEnumChangeDetection changed = null;

                if(fileDs.Files.Rows.Count == 1)
                {            
                    DataSetFiles.FilesRow fRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    // The snapshot is taken before the row is deleted so that the removal can be
                    // reported afterwards.
                    changed = new FileEnumChangeDetection(fRow);
                    ClassTrace.TraceInfo("DeleteFile", "{0}", FileID);
                    int iFileUserID = 0;
                    if (!fRow.IsUserIDNull()) { iFileUserID = fRow.UserID; }
                    // stricted Access rights assertion
                    checkFileAccess((FileScope)fRow.Scope, iFileUserID, FileAcccess.Write, fRow.Private, fRow.SystemFile, fRow.ReadOnly, fRow.Category);
                    // Delete only marks the row. Nothing is removed from the database until the
                    // update below runs.
                    fRow.Delete();
                }
                else
                { 
                    // An unknown id throws before any update, so nothing is written.
                    throw new SArgumentException("File not found.");
                }
                dm.updateDataSetWithoutFileData(fileDs);

				// DetectChanges with null reports the file as gone. changed stays null only when
				// no row was found, and that case already threw above.
				if (changed != null)
					changed.DetectChanges(null);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteFile", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }        
        }

        // <summary>Delete all system files.</summary>
        public void DeleteAllSystemFiles()
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteAllSystemFiles", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);

                DMFiles dm = new DMFiles();
                // Restricted to DataManagerService. It passes user id 0 to the same
                // DMFiles.DeleteAllSystemFiles call that DeleteAllSystemFilesForUser gives a real
                // id. One ScriptFiles notification follows, whatever was deleted.
                dm.DeleteAllSystemFiles(0);
                ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteAllSystemFiles", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }        
        }
 		// <summary>Delete all system files by userid.</summary>
        public void DeleteAllSystemFilesForUser(int UserID)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteAllSystemFilesForUser", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);

                DMFiles dm = new DMFiles();
                // Same steps as DeleteAllSystemFiles, with the caller-supplied user id passed to
                // the data manager.
                dm.DeleteAllSystemFiles(UserID);
                ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteAllSystemFilesForUser", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }        
        }

        // <summary>Gets the total size of filedata in bytes.</summary>
        public long GetTotalFileSize()
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTotalFileSize", false);
                ClassTrace.TraceInfo("GetTotalFileSize", "()");
            
                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService);

                // Both size queries in this region use a fixed ReadUncommitted level rather than
                // GetReadIsoationLevel.
                DMFiles dm = new DMFiles();

                // We must return the compressed file size 
                return dm.GetFileSize(IsolationLevel.ReadUncommitted);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetTotalFileSize", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Gets the total size of filedata and the orignal FileSize in bytes.</summary>
        public long GetTotalFileSizeEx(out long TotalOriginalFileSize)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTotalFileSizeEx", false);
                ClassTrace.TraceInfo("GetTotalFileSizeEx", "()");

                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService);

                DMFiles dm = new DMFiles();

                // Two separate queries: first the total of original sizes, then the total of
                // stored sizes, which is returned.
                TotalOriginalFileSize = dm.GetFileSize(DMFiles.FileSizeSources.TotalOiginalFileSize,
                    "",
                    IsolationLevel.ReadUncommitted);

                // We must return the compressed file size 
                return dm.GetFileSize(IsolationLevel.ReadUncommitted);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetTotalFileSizeEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Gets the total size of filedata per category.</summary>
        public long GetCategoryFileSize(string[] Categories, out long TotalOriginalFileSize)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCategoryFileSize", false);
                ClassTrace.TraceInfo("GetCategoryFileSize", "(....)");
            
                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService);

                DMFiles dm = new DMFiles();
                // Both totals start at zero and add one query result per category, so an empty
                // array returns 0 and 0, and a category listed twice is counted twice. Example:
                // Script (stored 300, original 900) and Picture (stored 200, original 200) give a
                // return value of 500 and a TotalOriginalFileSize of 1100.
                TotalOriginalFileSize = 0;
                long iFileSize = 0;
                foreach (string sCat in Categories)
                {                                          
                    // We must return the compressed file size 
                    iFileSize += dm.GetFileSize(
                        DMFiles.FileSizeSources.FileDataCategory,
                        sCat,
                        IsolationLevel.ReadUncommitted);
                    TotalOriginalFileSize += dm.GetFileSize(
                        DMFiles.FileSizeSources.TotalOiginalFileSizeCategory,
                        sCat,
                        IsolationLevel.ReadUncommitted);
                }
                return iFileSize;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCategoryFileSize", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        public long GetCategoryFileSizeEx(string[] Categories, 
            out long TotalOriginalFileSize, 
            out int numCategoriesInFS,             
            out long lAvailableSpaceInBytes,
            out int iDriveType)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCategoryFileSizeEx", false);
                ClassTrace.TraceInfo("GetCategoryFileSize", "(....)");

                // Access rights assertion
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemService);

                DMFiles dm = new DMFiles();
                TotalOriginalFileSize = 0;
                long iFileSize = 0;
                numCategoriesInFS = 0;
                lAvailableSpaceInBytes = 0;
                iDriveType = 0;
                foreach (string sCat in Categories)
                {
                    // numCategoriesInFS counts the requested categories for which FileDataManager
                    // reports itself responsible.
                    if (FileDataManager.IsResponsibleForCategory(sCat))
                    {
                        numCategoriesInFS++;
                    }
                    // We must return the compressed file size 
                    iFileSize += dm.GetFileSize(
                        DMFiles.FileSizeSources.FileDataCategory,
                        sCat,
                        IsolationLevel.ReadUncommitted);
                    TotalOriginalFileSize += dm.GetFileSize(
                        DMFiles.FileSizeSources.TotalOiginalFileSizeCategory,
                        sCat,
                        IsolationLevel.ReadUncommitted);
                }

                // If at least one requested category is handled by FileDataManager, the free space
                // comes from it. Otherwise the storage figure from DBMaintenanceManager is
                // multiplied by 1024, so 2048 becomes 2,097,152. The DB size and data path that
                // call also returns are not used.
                if (numCategoriesInFS > 0)
                {
                    lAvailableSpaceInBytes = FileDataManager.GetAvailableSpace();
                }
                else
                {
                    long lCurrentDBSize=0;
                    long lsizeAvailableFileStorage = 0;
                    string dataPath;
                    DBMaintenanceManager.GetCurrentDBSize(out lCurrentDBSize, out lsizeAvailableFileStorage, out dataPath);
                    lAvailableSpaceInBytes = lsizeAvailableFileStorage * 1024;
                }
                // The drive type is read from FileDataManager in both cases.
                iDriveType = FileDataManager.GetDriveType();
                return iFileSize;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCategoryFileSizeEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Kills file entries.</summary>
        public Guid[] DeleteFileOfUser(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteFileOfUser", false);
                // ManageHisOwnUserFile is asserted for every caller. A caller deleting another
                // user's files must also pass the second assertion. Example: caller 3 deleting for
                // user 3 needs only the first; caller 3 deleting for user 8 needs both.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserFile);
                if (CalleNex.GetCurrentIpPbxUserID() != UserID)
                {
                    // Access rights assertion for files of another user
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageOtherUser, BuildInRoles.AdministrateOtherUserFile, BuildInRoles.DataManagerService);
                }

                DMFiles dm  = new DMFiles();
                // The data manager deletes the user's files and returns a list of ids. One
                // ScriptFiles notification follows.
                List<Guid> dGuid = dm.DeleteFilesByUser(UserID);

				ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);

                return dGuid.ToArray();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteFileOfUser", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        public void SetFile(Guid FileID, byte[] FileData, out DateTime ModificationDate)
        {
            // Forwards as uncompressed data with the array length as the original size. A null
            // FileData fails here, outside SetFileEx's try block.
            SetFileEx(FileID, false, FileData, FileData.Length, out ModificationDate);
        }

        // <summary>Set the file to to the fileRecord with FileID.</summary>
        public void SetFileEx(Guid FileID,
            bool bCompressed, byte[] FileData, int OriginalFileSize,
            out DateTime ModificationDate)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetFileEx", false);
                ClassTrace.TraceInfo("SetFileEx", "()");

                // The first gate is the assertion against AdministrateOtherUserScript and
                // AuthorizedUser. Per-file Write rights are checked after the row is loaded, and
                // again inside SetFile.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript, BuildInRoles.AuthorizedUser);

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                // The record is loaded with committed reads. Exactly one row must match, or the
                // file is reported as not found.
                dm.fillDataSetWithFile(ref fileDs, FileID, IsolationLevel.ReadCommitted);

                // State assertion
                ModificationDate = DateTime.Now.ToUniversalTime();
  
                if(fileDs.Files.Rows.Count == 1)
                {
                    DataSetFiles.FilesRow fRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    FileEnumChangeDetection changed = new FileEnumChangeDetection(fRow);
                    int iFileUserID = 0;
                    if (!fRow.IsUserIDNull()) { iFileUserID = fRow.UserID; }
                    // stricted Access rights assertion
                    checkFileAccess((FileScope)fRow.Scope, iFileUserID, FileAcccess.Write, fRow.Private, fRow.SystemFile, fRow.ReadOnly, fRow.Category);
                    // The row's own hidden, private, description, system and culture values are
                    // passed back in. As a result only the content, compression flag, sizes,
                    // FileDataID and modification time change.
                    SetFile(fileDs , fRow, 
                        fRow.Hidden, fRow.Private, ModificationDate,
                        fRow.Description, fRow.SystemFile, 
                        fRow.Culture,
                        bCompressed, FileData, OriginalFileSize);
                    dm.updateDataSetWithFileData(fileDs);
                    changed.DetectChanges(fileDs.Files[0]);
                }
                else
                {
                    throw new SArgumentException("File not found.");
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get a file from the fileRecord with FileID.</summary>
        public byte[] GetFile(Guid FileID, out DateTime modificationDate)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFile", false);
                ClassTrace.TraceInfo("GetFile", "({0})", FileID);

                bool bCompressed;
                int iOriginalFileSize;
                // GetFileEx performs the lookup and the Read access check. This entry point
                // refuses compressed content because its signature has no way to report
                // compression or the original size.
                byte[] files = GetFileEx(FileID, out modificationDate, 
                    out bCompressed, out iOriginalFileSize);
                if (bCompressed)
                {
                    throw new SSystemCodeException("Compressed FileData is not supported by this action. Check your Client API version");
                }

                ClassTrace.TraceInfo("GetFile", "done");
                return files;
            }
            catch (SSystemCodeException e)
            {
                // Only SSystemCodeException is wrapped here. Failures inside GetFileEx already
                // arrive as FaultException.
                ClassTrace.TraceError("SetFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get a file (including compressed fileData) with the given FileID.</summary>
        public byte[] GetFileEx(Guid FileID, out DateTime modificationDate,
            out bool bCompressed, out int iOriginalFileSize)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFileEx", false);
                ClassTrace.TraceInfo("GetFileEx", "({0})", FileID);

                DMFiles dm = new DMFiles();
                DataSetFiles fileDs = new DataSetFiles();

                // The read level follows pending uploads through GetReadIsoationLevel.
                dm.fillDataSetWithFile(ref fileDs, FileID, GetReadIsoationLevel());

                if(fileDs.Files.Rows.Count == 1)
                {
                    DataSetFiles.FilesRow fRow = (DataSetFiles.FilesRow)fileDs.Files.Rows[0];
                    int iFileUserID = 0;
                    if (!fRow.IsUserIDNull()) { iFileUserID = fRow.UserID; }
                    // stricted Access rights assertion for the used file
                    checkFileAccess((FileScope)fRow.Scope, iFileUserID, FileAcccess.Read, fRow.Private, fRow.SystemFile, fRow.ReadOnly, fRow.Category);
                    // The outputs are set only after the Read access check has passed.
                    modificationDate = fRow.LastModification;
                    bCompressed = fRow.Compressed;
                    iOriginalFileSize = fRow.OriginalFileSize;
                    ClassTrace.TraceInfo("GetFileEx", "done");
                    // The content comes from the FileData row that the file row's FileDataID
                    // refers to.
                    return dm.GetFileDataRow(fRow.FileDataID).FileData;
                }
                throw new SArgumentException("File not found.");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get the first chunk of an file. Call <see cref="GetFileChunk"/> to receive the
        // rest of the filedata.</summary>
        public byte[] GetFirstFileChunk(Guid FileID, int Offset, int ChunkSize, 
            out DateTime modificationDate,
            out bool bCompressed, out int iOriginalFileSize)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFirstFileChunk", false);
                ClassTrace.TraceInfo("GetFirstFileChunk", "({0},{1},{2})", FileID, Offset, ChunkSize);
                DMFiles dm = new DMFiles();

                Guid DataFileId;
                FileDataLocation FileDataLocation;

                DataSetFiles fileDs = new DataSetFiles();

                // Metadata comes from the FileList table. Its scope, owner and flags drive the
                // Read check before any content is touched.
                dm.fillDataSetWithFileList(ref fileDs, FileID, GetReadIsoationLevel());

                if (fileDs.FileList.Rows.Count == 1)
                {
                    DataSetFiles.FileListRow fRow = (DataSetFiles.FileListRow)fileDs.FileList.Rows[0];
                    int iFileUserID = 0;
                    if (!fRow.IsUserIDNull()) { iFileUserID = fRow.UserID; }
                    // stricted Access rights assertion for the used file
                    checkFileAccess((FileScope)fRow.Scope, iFileUserID, FileAcccess.Read, fRow.Private, fRow.SystemFile, fRow.ReadOnly, fRow.Category);
                    // The modification time read here is returned to the client and also passed to
                    // the data manager's chunk read below.
                    modificationDate = fRow.LastModification;
                    bCompressed = fRow.Compressed;
                    iOriginalFileSize = fRow.OriginalFileSize;
                }
                else
                {
                    throw new SArgumentException("File not found.");
                }
                // The data manager returns a chunk and reports where the content lives. When it
                // lives in File storage, the chunk is read again from FileDataManager by
                // DataFileId with the same offset and size, and that result replaces the first
                // one.
                byte[] fileArrayChunk = dm.GetFileChunk(FileID, Offset, ChunkSize, modificationDate, GetReadIsoationLevel(), out FileDataLocation, out DataFileId);
                if (FileDataLocation == FileDataLocation.File)
                {
                    FileDataManager fileStorage = new FileDataManager(DataFileId);
                    fileArrayChunk = fileStorage.GetChunk(Offset, ChunkSize);
                }
				ClassTrace.TraceInfo("GetFirstFileChunk", "done");
                return fileArrayChunk;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }

        // <summary>Get the the next chunk of a file with FileID.</summary>
        public byte[] GetFileChunk(Guid FileID, int Offset, int ChunkSize, DateTime modificationDate)
        {
            try 
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFileChunk", false);
                // Continuation call. The client sends back the modification date it got from
                // GetFirstFileChunk along with the next offset, and Read access is checked again
                // on every call.
                ClassTrace.TraceInfo("GetFileChunk", "({0},{1},{2},{3})", FileID, Offset, ChunkSize, modificationDate);

                Guid DataFileId;
                FileDataLocation FileDataLocation;
                DMFiles dm  = new DMFiles();                
                DataSetFiles fileDs = new DataSetFiles();

                dm.fillDataSetWithFileList(ref fileDs, FileID, GetReadIsoationLevel());

                if (fileDs.FileList.Rows.Count == 1)
                {
                    DataSetFiles.FileListRow fRow = (DataSetFiles.FileListRow)fileDs.FileList.Rows[0];
                    int iFileUserID = 0;
                    if (!fRow.IsUserIDNull()) { iFileUserID = fRow.UserID; }
                    // stricted Access rights assertion for the used file
                    checkFileAccess((FileScope)fRow.Scope, iFileUserID, FileAcccess.Read, fRow.Private, fRow.SystemFile, fRow.ReadOnly, fRow.Category);
                }
                else
                {
                    throw new SArgumentException("File not found.");
                }
                byte[] fileArrayChunk = dm.GetFileChunk(FileID, Offset, ChunkSize, modificationDate, GetReadIsoationLevel(), out FileDataLocation, out DataFileId);
                // Any location other than Database is read from FileDataManager by DataFileId,
                // with the same offset and chunk size.
                if (FileDataLocation != FileDataLocation.Database)
                {
                    FileDataManager fileStorage = new FileDataManager(DataFileId);
                    fileArrayChunk = fileStorage.GetChunk(Offset, ChunkSize);
                }
				ClassTrace.TraceInfo("GetFileChunk", "done");
                return fileArrayChunk;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetFileEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(e.CreateTException());
            }
        }
        #endregion


        #region Security checks

        // <summary>Add a new file entry in the database useing fileData.</summary>
        // <param name="Culture">culture</param>
        private void AddNewFile(DataSetFiles ds, Guid FileID, string name,
                               int scope, string Category,
                               int UserID, bool bHidden, bool bPrivate,
                               DateTime modificationTime, string Description, bool bSystem, bool bReadOnly,
                               string Culture,
                               bool bCompressed, byte[] FileData,
                               int iOriginalFileSize)
        {
            ClassTrace.TraceInfo("AddNewFileA", "()");
			
            // FileScope.ALL cannot be stored on a new record and is refused before the access
            // check.
            if (scope == (int)FileScope.ALL) 
            {
                throw new SArgumentException("Value FileScope.ALL not allowed for creating new file entry.");
            }

            // Strict Access rights assertion
            checkFileAccess((FileScope)scope, UserID, FileAcccess.Write, bPrivate, bSystem, bReadOnly, String.Empty);

                // Write rights were checked against the requested attributes with an empty
                // category, which checkFileAccess reads only on Read.
                DataSetFiles.FilesRow newFile = ds.Files.NewFilesRow();
                DataSetFiles.FileDataRow newFileData = ds.FileData.NewFileDataRow();
                newFile.FileID = FileID;
                newFile.Name = name;
                newFile.Scope = scope;
                newFile.Category = Category;
                // An owner id of 0 or below leaves UserID null, so the file has no owner. Later
                // checks then treat its owner as 0.
                if (UserID > 0)
                {
                    newFile.UserID = UserID;
                }
                newFile.Hidden = bHidden;
                newFile.Private = bPrivate;
                newFile.LastModification = modificationTime;
                newFile.Description = Description;
                newFile.SystemFile = bSystem;
                newFile.ReadOnly = bReadOnly;
                newFile.Culture = Culture;
                newFile.Compressed = bCompressed;
            // Each new record gets a new FileDataID that links it to the content row built below.
            // FileSize is the stored byte count, OriginalFileSize is the caller's figure, and the
            // location is Database.
            newFile.FileDataID = Guid.NewGuid();
            newFile.OriginalFileSize = iOriginalFileSize;
            newFile.FileSize = FileData.Length;
            newFile.FileDataLocation = (byte)FileDataLocation.Database;

            // The content row is marked valid at once and stamped with local time, unlike the UTC
            // modification time on the file row.
            newFileData.FileData = FileData;
            newFileData.FileDataID = newFile.FileDataID;
            newFileData.Valid = true;
            newFileData.LastUploadTime = DateTime.Now;
            // The content row is added before the file row that refers to it through FileDataID.
            ds.FileData.AddFileDataRow(newFileData);
            ds.Files.AddFilesRow(newFile);
            // Includes are parsed only for Script-category files whose lower-cased name ends in
            // .vbs; every other file has its include data cleared. Example: "Start.VBS" in Script
            // is parsed, while "start.vbs" in Picture is cleared.
            if ((newFile.Category.Equals(PreDefinedFileCategory.Script.ToString()))
                && (newFile.Name.ToLower().EndsWith(".vbs")))
            {
                DMFiles.ParseIncludes(newFile, newFileData);
            }
            else
            {
                DMFiles.ClearIncludes(newFile);
            }
        }

        // <summary>Add a new file entry in the database useing fileData.</summary>
        // <param name="Culture">culture</param>
        private void AddNewFile(DataSetFiles ds, Guid FileID, string name,
                               int scope, string Category,
                               int UserID, bool bHidden, bool bPrivate,
                               DateTime modificationTime, string Description, bool bSystem, bool  bReadOnly,
                               string Culture,
                               bool bCompressed, Guid FileDataID,
                               int iOriginalFileSize)
        {
            ClassTrace.TraceInfo("AddNewFileB", "()");

            if (scope == (int)FileScope.ALL)
            {
                throw new SArgumentException("Value FileScope.ALL not allowed for creating new file entry.");
            }
            // Strict Access rights assertion
            checkFileAccess((FileScope)scope, UserID, FileAcccess.Write, bPrivate, bSystem, bReadOnly, String.Empty);
       
            DMFiles dm = new DMFiles();
            // For the Script category, a caller outside the FileContentAccessServiceScript role
            // may only add content that DMFiles.IsUploadableScript accepts. That test looks at the
            // lower-cased name, the compression flag, the original size and the uploaded bytes.
            // Rejected content falls through to an assertion of that role.
            if (Category.Equals(PreDefinedFileCategory.Script.ToString()))
            {
                if (!(CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.FileContentAccessServiceScript.ToString())))
                {
                    if (!DMFiles.IsUploadableScript(name.ToLower(), bCompressed, iOriginalFileSize, dm.GetFileDataRow(FileDataID).FileData))
                    {
                        CalleNex.AssertCallingPrincipalRole( BuildInRoles.FileContentAccessServiceScript);
                    }
                }
            }
                DataSetFiles.FilesRow newFile = ds.Files.NewFilesRow();
            // The upload job supplies the stored size and data location. No FileData row is added,
            // because the content already exists under FileDataID.
            FileUploadManager.UploadJob job = FileUploadManager.GetJob(FileDataID);

                newFile.FileID = FileID;
                newFile.Name = name;
                newFile.Scope = scope;
                newFile.Category = Category;
                if (UserID > 0)
                {
                    newFile.UserID = UserID;
                }
                newFile.Hidden = bHidden;
                newFile.Private = bPrivate;
                newFile.LastModification = modificationTime;
                newFile.Description = Description;
                newFile.SystemFile = bSystem;
                newFile.ReadOnly = bReadOnly;
                newFile.Culture = Culture;
                newFile.Compressed = bCompressed;
                newFile.FileDataID = FileDataID;
				newFile.OriginalFileSize = iOriginalFileSize;
                newFile.FileSize = job.FileSize;
            newFile.FileDataLocation = (byte)job.FileDataLocation;
            ds.Files.AddFilesRow(newFile);
            if ((newFile.Category.Equals(PreDefinedFileCategory.Script.ToString()))
                && (newFile.Name.ToLower().EndsWith(".vbs")))
            {
                DataSetFiles.FileDataRow fileData = dm.GetFileDataRow(FileDataID);
                DMFiles.ParseIncludes(newFile, fileData);
            }
            else
            {
                DMFiles.ClearIncludes(newFile);
            }
        }

        // <summary>Set the file to to the fileRecord with FileID.</summary>
        // <param name="Culture">culture</param>
        private void SetFile(DataSetFiles ds, DataSetFiles.FilesRow fileRow,
            bool bHidden, bool bPrivate,
            DateTime modificationTime, string Description, bool bSystem,
            string Culture,
            bool bCompressed, byte [] FileData, int iOriginalFileSize)
        {
            ClassTrace.TraceInfo("SetFileA", "()");
    
            // Access rights assertion
            int iFileUserID = 0;
            if (!fileRow.IsUserIDNull()) { iFileUserID = fileRow.UserID; }
            // Write rights are checked on the stored record. The system flag counts as set if
            // either the stored row or the request marks it, so keeping or setting a system file
            // needs DataManagerService in User, Site and IpPbx scope. The private flag, read-only
            // flag and category come from the stored row.
            checkFileAccess((FileScope)fileRow.Scope, iFileUserID, FileAcccess.Write, 
                fileRow.Private, fileRow.SystemFile || bSystem,fileRow.ReadOnly, fileRow.Category);

                // Name, scope, category, owner and the read-only flag stay as stored. Only the
                // listed attributes and the content reference change.
                DataSetFiles.FileDataRow newFileData = ds.FileData.NewFileDataRow();
                fileRow.Hidden           = bHidden;
                fileRow.Private          = bPrivate;
                fileRow.LastModification = modificationTime;
                fileRow.Description      = Description;
                fileRow.SystemFile      = bSystem;
                fileRow.Culture          = Culture;
            // A fresh FileDataID and content row replace the record's content reference. The
            // previous FileData row is no longer referenced by this record.
            fileRow.FileDataID       = Guid.NewGuid();
                fileRow.Compressed       = bCompressed;
                fileRow.OriginalFileSize = iOriginalFileSize;
            fileRow.FileSize         = FileData.Length;
            fileRow.FileDataLocation = (byte)FileDataLocation.Database;

            newFileData.FileData = FileData;
            newFileData.FileDataID = fileRow.FileDataID;
            newFileData.Valid = true;
            newFileData.LastUploadTime = DateTime.Now;
            ds.FileData.AddFileDataRow(newFileData);
            if ((fileRow.Category.Equals(PreDefinedFileCategory.Script.ToString()))
                && (fileRow.Name.ToLower().EndsWith(".vbs")))
            {
                DMFiles.ParseIncludes(fileRow, newFileData);
            }
            else
            {
                DMFiles.ClearIncludes(fileRow);
            }
        }

        // <summary>Set the file to to the fileRecord with FileID.</summary>
        // <param name="Culture">culture</param>
        private void SetFile(DataSetFiles.FilesRow fileRow,
            bool bHidden, bool bPrivate,
            DateTime modificationTime, string Description, bool bSystem, 
            string Culture,
            bool bCompressed, Guid FileDataID, int iOriginalFileSize)
        {
            ClassTrace.TraceInfo("SetFileB", "()");

            // Access rights assertion
            int iFileUserID = 0;
            if (!fileRow.IsUserIDNull()) { iFileUserID = fileRow.UserID; }
            checkFileAccess((FileScope)fileRow.Scope, iFileUserID, FileAcccess.Write,
                fileRow.Private, fileRow.SystemFile || bSystem, fileRow.ReadOnly, fileRow.Category);

            DMFiles dm = new DMFiles();
            
            // The same script content rule as in AddNewFile, except that the stored name is passed
            // without lower-casing.
            if (fileRow.Category.Equals(PreDefinedFileCategory.Script.ToString()))
            {
                if (!(CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.FileContentAccessServiceScript.ToString())))
                {
                    if (!DMFiles.IsUploadableScript(fileRow.Name, bCompressed, iOriginalFileSize, dm.GetFileDataRow(FileDataID).FileData))
                    {
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.FileContentAccessServiceScript);
                    }
                }
            }
            // Size and location come from the upload job registered under FileDataID.
            FileUploadManager.UploadJob job = FileUploadManager.GetJob(FileDataID);
                fileRow.Hidden = bHidden;
                fileRow.Private = bPrivate;
                fileRow.LastModification = modificationTime;
                fileRow.Description = Description;
                fileRow.SystemFile = bSystem;
                fileRow.Culture = Culture;
            fileRow.FileDataID = FileDataID;
                fileRow.Compressed = bCompressed;
                fileRow.OriginalFileSize = iOriginalFileSize;
                fileRow.FileSize = job.FileSize;
            fileRow.FileDataLocation = (byte)job.FileDataLocation;

            // Unlike the byte-array overload, this overload sends a ScriptFiles notification
            // itself, once for each reparsed .vbs script.
            if ((fileRow.Category.Equals(PreDefinedFileCategory.Script.ToString()))
                && (fileRow.Name.ToLower().EndsWith(".vbs")))
            {
                DataSetFiles.FileDataRow newFileData = dm.GetFileDataRow(FileDataID);
                DMFiles.ParseIncludes(fileRow, newFileData);
                ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);
            }
            else
            {
                DMFiles.ClearIncludes(fileRow);
            }
        }



        /// <summary>
        /// Selects which branch of checkFileAccess applies: reading content or changing a record.
        /// </summary>
        internal enum FileAcccess
        {
            Read,
            Write
        }

        // <summary>assert the the current calling user has the right to access this file</summary>
        private void checkFileAccess(FileScope Scope, int FileUserID, 
            FileAcccess access, bool filePrivate, bool fileSystem, bool fileReadOnly, String sFileCategory)
        {
            // Each case ends in zero, one or two role assertions; a failing assertion ends the
            // call with its exception. Scopes without a case, such as FileScope.ALL, pass with no
            // assertion, and so does Read in System scope.
            int iDoingUserID = CalleNex.GetCurrentIpPbxUserID();
            switch (Scope)
            {
                    
                case FileScope.User:
                    // User scope Read. An owner reading their own file needs the own-file roles.
                    // Another user's non-private file is checked against AuthorizedUser and the
                    // manage-other roles. Another user's private file needs
                    // AdministrateOtherUserFile, unless it is in the Picture category, which
                    // passes with no assertion.
                    if (access == FileAcccess.Read)
                    {
                        if (FileUserID == iDoingUserID)
                        {
                        // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserScript, BuildInRoles.ManageHisOwnUserFile);
                        }
                        else if (!filePrivate)
                            {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthorizedUser, BuildInRoles.ManageOtherUserScript, BuildInRoles.ManageOtherUserFile);
                        }
                        else if (!sFileCategory.Equals(PreDefinedFileCategory.Picture.ToString()))
                            {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserFile);
                        }
                    }
                    if (access == FileAcccess.Write)
				    {
						// User scope Write. A system file first needs DataManagerService, and then
						// one of four cases also applies, tested in order: read-only, owned by the
						// caller, not private, private. Example: a read-only system file owned by
						// the caller needs DataManagerService and AdministrateOtherUserScript,
						// because ownership is not consulted for read-only files.
						if (fileSystem)
						{
							// Access rights assertion
							CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);
						}
                        // is not page script category
                        if (fileReadOnly)
                        {
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript);
					    }
                        else if (FileUserID == iDoingUserID)
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserFile, BuildInRoles.AdministrateOtherUserScript);
                        }
                        else if (!filePrivate)
                        {
						    // Access rights assertion
						    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript, BuildInRoles.ManageOtherUserFile);
					    }
                        else
                        {
						    // Access rights assertion
						    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserFile, BuildInRoles.AdministrateOtherUserScript, BuildInRoles.ManageOtherUserFile);
					    }
                    }
                    break;
                case FileScope.Site:
                case FileScope.IpPbx:
                    if (access == FileAcccess.Read)
                    {
                        // Site and IpPbx Read. The own-file roles apply only when the file has a
                        // real owner equal to the caller. Ownerless files (id 0) use
                        // AuthorizedUser, even when the caller's id is also 0.
                        if ((FileUserID == iDoingUserID) && (FileUserID != 0))
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserScript, BuildInRoles.ManageHisOwnUserFile);
                    }
                        else
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthorizedUser);
                        }
                    }
                    if (access == FileAcccess.Write)
                    {
                        // Site and IpPbx Write: system files need DataManagerService and all
                        // others need AdministrateOtherUserScript, whoever owns them.
                        if (fileSystem)
                    {
                        // Access rights assertion
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);
                    }
                    else
                    {
                        // Access rights assertion
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript);
                    }
                    }
                    break;
                case FileScope.System:
                    // System scope guards only Write, with DataManagerService; reads pass without
                    // any assertion.
                    if (access == FileAcccess.Write)
                    {
                    // Access rights assertion
                                CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);
                    }
                    break;
            }
        }

        internal static void checkFileAccess(int currentUserId, FileScope Scope, int FileUserID,
            FileAcccess access, bool filePrivate, bool fileSystem, bool fileReadOnly, String sFileCategory)
        {
            // Same rules as the instance version, but the caller supplies the current user id
            // instead of it being read from CalleNex. The assertions still go through CalleNex, so
            // both copies have to stay in line when the rules change.
            switch (Scope)
            {
                
                case FileScope.User:
                    if (access == FileAcccess.Read)
                    {
                        if (FileUserID == currentUserId)
                        {
                        // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserScript, BuildInRoles.ManageHisOwnUserFile);
                    }
                        else if (!filePrivate)
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthorizedUser, BuildInRoles.ManageOtherUserScript, BuildInRoles.ManageOtherUserFile);
                        }
                        else if (!sFileCategory.Equals(PreDefinedFileCategory.Picture.ToString()))
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserFile);
                        }
                    }
                    if (access == FileAcccess.Write)
				    {
						if (fileSystem)
						{
							// Access rights assertion
							CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);
						}
                        // is not page script category
                        if (fileReadOnly)
                        {
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript);
					    }
                        else if (FileUserID == currentUserId)
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserFile, BuildInRoles.AdministrateOtherUserScript);
                        }
                        else if (!filePrivate)
                        {
						    // Access rights assertion
						    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript, BuildInRoles.ManageOtherUserFile);
					    }
                        else
                        {
						    // Access rights assertion
						    CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserFile, BuildInRoles.AdministrateOtherUserScript, BuildInRoles.ManageOtherUserFile);
					    }
                    }
                    break;
                case FileScope.Site:
                case FileScope.IpPbx:
                    if (access == FileAcccess.Read)
                    {
                        if ((FileUserID == currentUserId) && (FileUserID != 0))
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.ManageHisOwnUserScript, BuildInRoles.ManageHisOwnUserFile);
                    }
                        else
                        {
                            // Access rights assertion
                            CalleNex.AssertCallingPrincipalRole(BuildInRoles.AuthorizedUser);
                        }
                    }
                    if (access == FileAcccess.Write)
                    {
                        if (fileSystem)
                    {
                        // Access rights assertion
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);
                    }
                    else
                    {
                        // Access rights assertion
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdministrateOtherUserScript);
                    }
                    }
                    break;
                case FileScope.System:
                    if (access == FileAcccess.Write)
                    {
                        // Access rights assertion
                        CalleNex.AssertCallingPrincipalRole(BuildInRoles.DataManagerService);
                    }
                    break;
            }
        }

        // <summary>Gets iso level for file read operation</summary>
        private IsolationLevel GetReadIsoationLevel()
        {
            // Reads drop to ReadUncommitted while FileUploadManager reports pending changes, and
            // use ReadCommitted otherwise. The level is chosen per call, so a first chunk read and
            // a later one can run at different levels.
            if (FileUploadManager.HasPendingChnages())
            {
                return IsolationLevel.ReadUncommitted;
            }
            return IsolationLevel.ReadCommitted;
        }

        /// <summary>
        /// Shared by all calls on the single service instance and tagged with the FilesFacade
        /// module and this type.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.FilesFacade, typeof(CFilesFacadeImpl));

		/// <summary>
		/// The broad first gate that GetUserFileList and DeleteFile pass to one assertion before
		/// any per-file check.
		/// </summary>
		private static BuildInRoles[] accessRoles = {
		                          BuildInRoles.SystemService,
								  BuildInRoles.AuthorizedUser,
								  BuildInRoles.AdministrateOtherUserScript,
								  BuildInRoles.ManageOtherUser,
								  BuildInRoles.ManageHisOwnUserFile,
								  BuildInRoles.ManageHisOwnUserScript,
								  };

        #endregion
        #endregion
	}
}
