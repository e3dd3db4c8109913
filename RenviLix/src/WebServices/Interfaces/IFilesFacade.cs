/*
 * Declares the WCF service contract through which clients list, store, copy, rename, delete and
 * read files kept by the server, alongside the account, role and version queries that the other
 * contracts in this project also repeat. File contents travel either whole, as one byte array per
 * message, or in pieces: uploads carry a FileDataID Guid shared by UploadFileData,
 * UploadFileDataWithCategory, CancelUploadJob and the WithAlreadyUploadedFileData adds, and
 * downloads begin with GetFirstFileChunk and continue with GetFileChunk. Extra results such as new
 * file IDs, modification dates and sizes come back as out parameters in the reply message. Every
 * operation except Ping declares TException as its typed fault.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.Files;
using System;
using System.ServiceModel;
namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel.None sets no minimum of signing or encryption for this contract's messages,
    /// so WCF does not demand message protection from the binding that hosts it.
    /// </summary>
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IFilesFacade
    {
        /// <summary>
        /// Unlike the other operations, Ping declares no FaultContract, so a server-side TException
        /// cannot reach the client as a typed FaultException&lt;TException&gt;; callers see a plain
        /// fault instead.
        /// </summary>
        [OperationContract]
        /// <summary>
        /// Simple ping to determine if the server facade is available and if the connection is ok
        /// </summary>
        void Ping();

        /// <summary>
        /// Get a list of all client version numbers that are able to access this server
        /// </summary>
        /// <returns>List of supported version numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(BuildInRoles role);
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();
        [OperationContract]
        [FaultContract(typeof(TException))]
        System.TimeSpan GetServerRequestTimeOut();

        /// <summary>
        /// Besides the returned list, IncludesNotFound is written into the reply as a separate
        /// string array, so callers must read both to get the full result.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TFileListEnum GetScriptFileList(string Name, int UserID, bool bShowHidden, string Culture, out string[] IncludesNotFound);

	    [OperationContract]
        [FaultContract(typeof(TException))]
        TFileListEnum GetCompleteFileList();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFileListEnum GetFileList(string Name, int Scope, string[] Categories, int UserID, bool bShowHidden, string Culture);


        [OperationContract]
        [FaultContract(typeof(TException))]
        TFileListEnum GetUserFileList(string Name, int Scope, string[] Categories, bool bShowHidden, string Culture);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFileListEnum.TFileListEntry GetFileListByFileID(Guid FileID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void ParseAllIncludeStatements();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void ParseIncludeStatements(Guid FileID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void RenameFile(Guid FileID, string Name, int Scope, string Category, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, string Culture);

        /// <summary>
        /// WCF requires operation names within a contract to be unique, which is why variants such
        /// as AddFileEx add a new name instead of overloading AddFile. AddFileEx extends this
        /// signature with bCompressed and OriginalFileSize, both needed whenever FileData is sent
        /// compressed.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void  AddFile(string Name, int Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, string Culture, byte[] FileData, bool Overwrite, out Guid FileID, out DateTime ModificationDate);

	    [OperationContract]
		[FaultContract(typeof(TException))]
        void AddFileEx(string Name, int Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, bool bCompressed, string Culture, byte[] FileData, int OriginalFileSize, bool Overwrite, out Guid FileID, out DateTime ModificationDate);

		/// <summary>
		/// Takes a FileDataID in place of the FileData byte array, so the content is referenced by
		/// the same kind of Guid that the upload calls below carry rather than being sent in this
		/// message.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void AddFileExWithAlreadyUploadedFileData(string Name, int Scope, string Category, int UserID, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bReadOnly, bool bCompressed, string Culture, int OriginalFileSize, bool Overwrite, Guid FileDataID, out Guid FileID, out DateTime ModificationDate);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void  CopyFile(Guid SourceFileID, string DestName, int DestScope, string DestCategory, int DestUserID, bool bDestHidden, bool bDestPrivate, string DestDescription, bool bDestSystem, bool bDestReadOnly, string DestCulture, bool Overwrite, out Guid FileID, out DateTime ModificationDate);

        /// <summary>
        /// Differs from AddFile: there is no UserID input and no bReadOnly flag, and the UserID
        /// comes back as an out parameter instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddUserFile(string Name, int Scope, string Category, bool bHidden, bool bPrivate, string Description, bool bSystem, string Culture, byte[] FileData, bool Overwrite, out Guid FileID, out DateTime ModificationDate, out int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddUserFileEx(string Name, int Scope, string Category, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bCompressed, string Culture, byte[] FileData, int OriginalFileSize, bool Overwrite, out Guid FileID, out DateTime ModificationDate, out int UserID);

		[OperationContract]
		[FaultContract(typeof(TException))]
		void AddUserFileExWithAlreadyUploadedFileData(string Name, int Scope, string Category, bool bHidden, bool bPrivate, string Description, bool bSystem, bool bCompressed, Guid FileDataID, string Culture, int OriginalFileSize, bool Overwrite, out Guid FileID, out DateTime ModificationDate, out int UserID);

		[OperationContract]
		[FaultContract(typeof(TException))]
		void CancelUploadJob(Guid FileDataID);

        /// <summary>
        /// Because FileDataID is ref, its value is sent in the request and whatever the service
        /// leaves in it is returned in the reply, so the caller must keep the returned Guid for the
        /// following chunks. Offset is Int32, so positions in a file addressed this way top out at
        /// 2,147,483,647 bytes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void UploadFileData(ref Guid FileDataID, Int32 Offset, byte[] data, bool UploadCompleted);

		[OperationContract]
		[FaultContract(typeof(TException))]
		void UploadFileDataWithCategory(ref Guid FileDataID, string Category, Int32 Offset, byte[] data, bool UploadCompleted);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteFile(Guid FileID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteAllSystemFiles();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteAllSystemFilesForUser(Int32 UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        Int64 GetTotalFileSize();

	    [OperationContract]
		[FaultContract(typeof(TException))]
		Int64 GetTotalFileSizeEx(out Int64 TotalOriginalFileSize);

		[OperationContract]
        [FaultContract(typeof(TException))]
        Int64 GetCategoryFileSize(string[] Categories, out Int64 TotalOriginalFileSize);

	    /// <summary>
	    /// Returns the summed size and fills four further out values in the same reply, including
	    /// free space and a drive type given as a plain int.
	    /// </summary>
	    [OperationContract]
	    [FaultContract(typeof(TException))]
	    Int64 GetCategoryFileSizeEx(string[] Categories, out Int64 TotalOriginalFileSize, out int numCategoriesInFS, out Int64 lAvailableSpaceInBytes, out int iDriveType);

        [OperationContract]
        [FaultContract(typeof(TException))]
        Guid[] DeleteFileOfUser(Int32 UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetFile(Guid FileID, byte[] FileData, out DateTime ModificationDate);

	    [OperationContract]
	    [FaultContract(typeof(TException))]
	    void SetFileEx(Guid FileID, bool bCompressed, byte[] FileData, Int32 OriginalFileSize, out DateTime ModificationDate);

        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] GetFile(Guid FileID, out DateTime modificationDate);

	    [OperationContract]
	    [FaultContract(typeof(TException))]
	    byte[] GetFileEx(Guid FileID, out DateTime modificationDate, out bool bCompressed, out int iOriginalFileSize);

		/// <summary>
		/// Only this first chunk call returns modificationDate, bCompressed and iOriginalFileSize;
		/// GetFileChunk below takes modificationDate as input, so a client reading later chunks
		/// passes back the date received here.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		byte[] GetFirstFileChunk(Guid FileID, Int32 Offset, Int32 ChunkSize, out DateTime modificationDate, out bool bCompressed, out int iOriginalFileSize);

        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] GetFileChunk(Guid FileID, Int32 Offset, Int32 ChunkSize, DateTime modificationDate);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFileListEnum GetAvatarFileList(out int iLocalSiteID);
    }
}
