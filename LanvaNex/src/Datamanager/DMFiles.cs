using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanvaNex.Config;
using LanvaNex.File;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the store's files (<see cref="DataSetFiles"/>): the file entries (table
    /// Files: name, scope, category, owner, flags) and their data, kept in the database (table
    /// FileData) or, for the categories the file data manager is responsible for, on disk
    /// (<see cref="FileDataManager"/>). Written from the callers in the setup (ZenmeDor) and the server
    /// core (RenviLix).
    /// </summary>
    public partial class DMFiles : System.ComponentModel.Component
    {
        /// <summary>What GetFileSize sums up.</summary>
        public enum FileSizeSources
        {
            /// <summary>Stored size of the user files (scope User).</summary>
            Raw,
            /// <summary>Stored size of the system files (all other scopes).</summary>
            Fac,
            RawUncompressed,
            FacUncompressed,
            /// <summary>Stored size of one category's files.</summary>
            FileDataCategory,
            TotalOiginalFileSize,
            TotalOiginalFileSizeCategory
        }

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.DM_Files, typeof(DMFiles));

        private readonly string m_ConnectionString;
        private readonly bool m_UseFileDataManager = true;
        private int m_CommandTimeout;

        public DMFiles()
        {
        }

        /// <summary>
        /// useFileDataManager: data of the categories the file data manager is responsible for
        /// goes to disk; false keeps every file's data in the database.
        /// </summary>
        public DMFiles(SDBConnection connection, bool useFileDataManager)
        {
            m_ConnectionString = connection.ConnectionString(false);
            m_UseFileDataManager = useFileDataManager;
        }

        private string ConnectionString
        {
            get { return string.IsNullOrEmpty(m_ConnectionString) ? DBConfig.getDBConnectionString() : m_ConnectionString; }
        }

        /// <summary>Seconds each command may take (0: the provider's default).</summary>
        public void SetCommandTimeout(int seconds)
        {
            m_CommandTimeout = seconds;
        }

        private const string SelectFiles = "SELECT * FROM Files";

        private void FillFiles(DataTable table, string where, IsolationLevel level, params System.Data.SqlClient.SqlParameter[] parameters)
        {
            DMSqlHelper.Fill(ConnectionString, table, SelectFiles + where, level, m_CommandTimeout, parameters);
        }

        #region Fill

        /// <summary>The file with that ID; Guid.Empty: every file.</summary>
        public void fillDataSetWithFile(ref DataSetFiles ds, Guid fileID, IsolationLevel level)
        {
            if (fileID == Guid.Empty)
                FillFiles(ds.Files, "", level);
            else
                FillFiles(ds.Files, " WHERE FileID = @FileID", level, DMSqlHelper.P("@FileID", fileID));
        }

        public void fillDataSetWithFile(ref DataSetFiles ds, Guid fileID)
        {
            fillDataSetWithFile(ref ds, fileID, IsolationLevel.ReadCommitted);
        }

        public void fillDataSetWithFileByCategory(ref DataSetFiles ds, string category, IsolationLevel level)
        {
            FillFiles(ds.Files, " WHERE Category = @Category", level, DMSqlHelper.P("@Category", category));
        }

        public void fillDataSetWithFileByCategoryAndName(ref DataSetFiles ds, string category, string name, IsolationLevel level)
        {
            FillFiles(ds.Files, " WHERE Category = @Category AND Name = @Name", level, DMSqlHelper.P("@Category", category), DMSqlHelper.P("@Name", name));
        }

        /// <summary>The file entries of one name, scope, category, owner and culture (its main key).</summary>
        public void fillDataSetWithByMainKey(ref DataSetFiles ds, string name, FileScope scope, string category, int userID, string culture, IsolationLevel level)
        {
            FillFiles(ds.Files, " WHERE Name = @Name AND Scope = @Scope AND Category = @Category AND ISNULL(UserID, 0) = @UserID AND ISNULL(Culture, '') = @Culture", level,
                DMSqlHelper.P("@Name", name), DMSqlHelper.P("@Scope", (int)scope), DMSqlHelper.P("@Category", category),
                DMSqlHelper.P("@UserID", userID), DMSqlHelper.P("@Culture", culture ?? ""));
        }

        public void fillDataSetWithFileList(ref DataSetFiles ds, IsolationLevel level)
        {
            FillFiles(ds.FileList, "", level);
        }

        public void fillDataSetWithFileList(ref DataSetFiles ds, Guid fileID, IsolationLevel level)
        {
            FillFiles(ds.FileList, " WHERE FileID = @FileID", level, DMSqlHelper.P("@FileID", fileID));
        }

        public void fillDataSetWithCategoryFileList(ref DataSetFiles ds, string category, IsolationLevel level)
        {
            FillFiles(ds.FileList, " WHERE Category = @Category", level, DMSqlHelper.P("@Category", category));
        }

        /// <summary>
        /// The files of a name (empty: any), scope, category (empty: any) and owner (0: any);
        /// hidden files only with includeHidden; culture (empty: any).
        /// </summary>
        public void fillDataSetWithFileList(ref DataSetFiles ds, string name, int scope, string category, int userID, bool includeHidden, string culture, IsolationLevel level)
        {
            FillFiles(ds.FileList,
                " WHERE (@Name = '' OR Name = @Name) AND Scope = @Scope AND (@Category = '' OR Category = @Category)" +
                " AND (@UserID = 0 OR UserID = @UserID) AND (@IncludeHidden = 1 OR Hidden = 0) AND (@Culture = '' OR Culture = @Culture)", level,
                DMSqlHelper.P("@Name", name ?? ""), DMSqlHelper.P("@Scope", scope), DMSqlHelper.P("@Category", category ?? ""),
                DMSqlHelper.P("@UserID", userID), DMSqlHelper.P("@IncludeHidden", includeHidden), DMSqlHelper.P("@Culture", culture ?? ""));
        }

        public void fillDataSetWithFileList(ref DataSetFiles ds, string name, int scope, string category, int userID, bool includeHidden, string culture)
        {
            fillDataSetWithFileList(ref ds, name, scope, category, userID, includeHidden, culture, IsolationLevel.ReadCommitted);
        }

        #endregion

        #region File data

        public DataSetFiles.FileDataRow GetFileDataRow(Guid fileDataID)
        {
            var ds = new DataSetFiles();
            DMSqlHelper.Fill(ConnectionString, ds.FileData, "SELECT * FROM FileData WHERE FileDataID = @FileDataID", IsolationLevel.ReadCommitted, m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID));
            return ds.FileData.Rows.Count == 0 ? null : (DataSetFiles.FileDataRow)ds.FileData.Rows[0];
        }

        public DataSetFiles.FileDataRow GetFileDataRowByFileID(Guid fileID)
        {
            var ds = new DataSetFiles();
            DMSqlHelper.Fill(ConnectionString, ds.FileData, "SELECT * FROM FileData WHERE FileDataID = (SELECT FileDataID FROM Files WHERE FileID = @FileID)",
                IsolationLevel.ReadCommitted, m_CommandTimeout, DMSqlHelper.P("@FileID", fileID));
            return ds.FileData.Rows.Count == 0 ? null : (DataSetFiles.FileDataRow)ds.FileData.Rows[0];
        }

        /// <summary>Size, upload time and valid flag of file data, without the data.</summary>
        public DataSetFiles.FileDataInfoRow GetFileDataInfoRow(Guid fileDataID)
        {
            var ds = new DataSetFiles();
            DMSqlHelper.Fill(ConnectionString, ds.FileDataInfo,
                "SELECT FileDataID, ISNULL(DATALENGTH(FileData), 0) AS FileSize, LastUploadTime, Valid FROM FileData WHERE FileDataID = @FileDataID",
                IsolationLevel.ReadCommitted, m_CommandTimeout, DMSqlHelper.P("@FileDataID", fileDataID));
            if (ds.FileDataInfo.Rows.Count == 0)
                throw new SArgumentException("File data not found: " + fileDataID);
            return (DataSetFiles.FileDataInfoRow)ds.FileDataInfo.Rows[0];
        }

        /// <summary>Starts new, not yet valid file data in the database.</summary>
        public void CreateFileData(Guid fileDataID, byte[] data)
        {
            DMSqlHelper.Execute(ConnectionString,
                "INSERT INTO FileData (FileDataID, FileData, LastUploadTime, Valid) VALUES (@FileDataID, @FileData, GETUTCDATE(), 0)", m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID), DMSqlHelper.P("@FileData", data ?? new byte[0]));
        }

        /// <summary>Writes a chunk at offset into file data in the database.</summary>
        public void AppendChunkToFileData(Guid fileDataID, int offset, byte[] data)
        {
            DMSqlHelper.Execute(ConnectionString,
                "UPDATE FileData SET FileData.WRITE(@Chunk, @Offset, NULL), LastUploadTime = GETUTCDATE() WHERE FileDataID = @FileDataID", m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID), DMSqlHelper.P("@Offset", offset), DMSqlHelper.P("@Chunk", data));
        }

        public void SetFileDataValidFlag(Guid fileDataID, bool valid)
        {
            DMSqlHelper.Execute(ConnectionString, "UPDATE FileData SET Valid = @Valid WHERE FileDataID = @FileDataID", m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID), DMSqlHelper.P("@Valid", valid));
        }

        /// <summary>Deletes file data from the database; returns the number of rows deleted.</summary>
        public int DeleteFileData(Guid fileDataID)
        {
            return DMSqlHelper.Execute(ConnectionString, "DELETE FROM FileData WHERE FileDataID = @FileDataID", m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID));
        }

        /// <summary>Deletes file data last uploaded before olderThan; returns the number of rows deleted.</summary>
        public int DeleteFileData(Guid fileDataID, DateTime olderThan)
        {
            return DMSqlHelper.Execute(ConnectionString, "DELETE FROM FileData WHERE FileDataID = @FileDataID AND LastUploadTime < @OlderThan", m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID), DMSqlHelper.P("@OlderThan", olderThan));
        }

        /// <summary>File data in the database that no file entry refers to.</summary>
        public Guid[] GetAbandonedFileDataIds()
        {
            var ds = new DataSetFiles();
            DMSqlHelper.Fill(ConnectionString, ds.FileDataInfo,
                "SELECT FileDataID, 0 AS FileSize, LastUploadTime, Valid FROM FileData WHERE FileDataID NOT IN (SELECT FileDataID FROM Files)",
                IsolationLevel.ReadCommitted, m_CommandTimeout);
            var result = new List<Guid>();
            foreach (DataSetFiles.FileDataInfoRow row in ds.FileDataInfo.Rows)
                result.Add(row.FileDataID);
            return result.ToArray();
        }

        /// <summary>FileDataID to FileID of the files whose data is kept at location.</summary>
        public Dictionary<Guid, Guid> GetAllFileDataIDs(FileDataLocation location)
        {
            var ds = new DataSetFiles();
            FillFiles(ds.Files, " WHERE FileDataLocation = @Location", IsolationLevel.ReadCommitted, DMSqlHelper.P("@Location", (byte)location));
            var result = new Dictionary<Guid, Guid>();
            foreach (DataSetFiles.FilesRow row in ds.Files.Rows)
                result[row.FileDataID] = row.FileID;
            return result;
        }

        /// <summary>
        /// At most size bytes of a file's data from offset, wherever the data is kept. The file
        /// must not have changed since lastModification.
        /// </summary>
        public byte[] GetFileChunk(Guid fileID, int offset, int size, DateTime lastModification, IsolationLevel level,
            out FileDataLocation location, out Guid fileDataID)
        {
            var ds = new DataSetFiles();
            fillDataSetWithFile(ref ds, fileID, level);
            if (ds.Files.Rows.Count == 0)
                throw new SArgumentException("File not found: " + fileID);
            var file = (DataSetFiles.FilesRow)ds.Files.Rows[0];
            if (file.LastModification != lastModification)
                throw new SArgumentException("File has changed since " + lastModification.ToString("o"));
            location = (FileDataLocation)file.FileDataLocation;
            fileDataID = file.FileDataID;
            if (location != FileDataLocation.Database)
                return null;
            return (byte[])DMSqlHelper.Scalar(ConnectionString,
                "SELECT SUBSTRING(FileData, @Offset + 1, @Size) FROM FileData WHERE FileDataID = @FileDataID",
                DMSqlHelper.P("@FileDataID", fileDataID), DMSqlHelper.P("@Offset", offset), DMSqlHelper.P("@Size", size)) ?? new byte[0];
        }

        /// <summary>Stored bytes of all file data.</summary>
        public long GetFileSize(IsolationLevel level)
        {
            return Convert.ToInt64(DMSqlHelper.Scalar(ConnectionString, "SELECT ISNULL(SUM(CAST(FileSize AS bigint)), 0) FROM Files") ?? 0L);
        }

        /// <summary>Summed file size of the given source, in bytes (category for the per-category sources).</summary>
        public long GetFileSize(FileSizeSources source, string category, IsolationLevel level)
        {
            string sql;
            switch (source)
            {
                case FileSizeSources.Raw: sql = "SELECT SUM(CAST(FileSize AS bigint)) FROM Files WHERE Scope = @UserScope"; break;
                case FileSizeSources.Fac: sql = "SELECT SUM(CAST(FileSize AS bigint)) FROM Files WHERE Scope <> @UserScope"; break;
                case FileSizeSources.RawUncompressed: sql = "SELECT SUM(CAST(OriginalFileSize AS bigint)) FROM Files WHERE Scope = @UserScope"; break;
                case FileSizeSources.FacUncompressed: sql = "SELECT SUM(CAST(OriginalFileSize AS bigint)) FROM Files WHERE Scope <> @UserScope"; break;
                case FileSizeSources.FileDataCategory: sql = "SELECT SUM(CAST(FileSize AS bigint)) FROM Files WHERE Category = @Category"; break;
                case FileSizeSources.TotalOiginalFileSize: sql = "SELECT SUM(CAST(OriginalFileSize AS bigint)) FROM Files"; break;
                default: sql = "SELECT SUM(CAST(OriginalFileSize AS bigint)) FROM Files WHERE Category = @Category"; break;
            }
            object result = DMSqlHelper.Scalar(ConnectionString, sql, DMSqlHelper.P("@UserScope", (int)FileScope.User), DMSqlHelper.P("@Category", category ?? ""));
            return result == null ? 0L : Convert.ToInt64(result);
        }

        #endregion

        #region Add, change, move, delete

        /// <summary>
        /// Adds the file read from sourceFileName, or, with overwrite, replaces the data of the
        /// file of the same name, scope, category, owner and culture. Without overwrite an existing
        /// file makes it fail. The data goes to disk when the file data manager is responsible for
        /// the category, else into the database.
        /// </summary>
        public void AddFileEx(string name, int scope, string category, int userID, bool hidden, bool isPrivate, string description,
            bool systemFile, bool readOnly, bool compressed, string culture, string sourceFileName, bool overwrite,
            out Guid fileID, out DateTime lastChange)
        {
            byte[] data = System.IO.File.ReadAllBytes(sourceFileName);
            var ds = new DataSetFiles();
            fillDataSetWithByMainKey(ref ds, name, (FileScope)scope, category, userID, culture, IsolationLevel.ReadCommitted);
            DataSetFiles.FilesRow file;
            Guid oldDataID = Guid.Empty;
            FileDataLocation oldLocation = FileDataLocation.Database;
            if (ds.Files.Rows.Count > 0)
            {
                if (!overwrite)
                    throw new SArgumentException("File already exists: " + name);
                file = (DataSetFiles.FilesRow)ds.Files.Rows[0];
                oldDataID = file.FileDataID;
                oldLocation = (FileDataLocation)file.FileDataLocation;
            }
            else
            {
                file = ds.Files.NewFilesRow();
                file.FileID = Guid.NewGuid();
                file.Name = name;
                file.Scope = scope;
                file.Category = category;
                if (userID != 0) file.UserID = userID; else file.SetUserIDNull();
                ds.Files.AddFilesRow(file);
            }
            file.Hidden = hidden;
            file.Private = isPrivate;
            file.Description = description;
            file.SystemFile = systemFile;
            file.ReadOnly = readOnly;
            file.Compressed = compressed;
            file.Culture = culture;
            file.FileSize = data.Length;
            file.OriginalFileSize = data.Length;
            file.LastModification = DateTime.UtcNow;

            Guid dataID = Guid.NewGuid();
            FileDataLocation location = m_UseFileDataManager && FileDataManager.IsResponsibleForCategory(category) ? FileDataLocation.Disk : FileDataLocation.Database;
            WriteData(dataID, data, location);
            file.FileDataID = dataID;
            file.FileDataLocation = (byte)location;
            updateDataSetWithoutFileData(ds);
            if (oldDataID != Guid.Empty)
                RemoveData(oldDataID, oldLocation);

            fileID = file.FileID;
            lastChange = file.LastModification;
        }

        /// <summary>
        /// Adds a file entry with its data to ds (data kept where the category says); update
        /// writes both at once.
        /// </summary>
        public DataSetFiles.FilesRow AddNewFile(DataSetFiles ds, Guid fileID, string name, int scope, string category, int userID, bool hidden, bool isPrivate,
            DateTime lastModification, string description, bool systemFile, bool readOnly, string culture, bool compressed, byte[] data, int originalFileSize, bool update)
        {
            var file = ds.Files.NewFilesRow();
            file.FileID = fileID;
            file.Name = name;
            file.Scope = scope;
            file.Category = category;
            if (userID != 0) file.UserID = userID; else file.SetUserIDNull();
            file.ReadOnly = readOnly;
            file.FileDataID = Guid.NewGuid();
            file.FileDataLocation = (byte)(m_UseFileDataManager && FileDataManager.IsResponsibleForCategory(category) ? FileDataLocation.Disk : FileDataLocation.Database);
            ds.Files.AddFilesRow(file);
            return SetFile(ds, file, hidden, isPrivate, lastModification, description, systemFile, culture, compressed, data, originalFileSize, update);
        }

        /// <summary>
        /// Gives the file entry new flags and new data (kept where the entry's data is kept);
        /// update writes them at once.
        /// </summary>
        public DataSetFiles.FilesRow SetFile(DataSetFiles ds, DataSetFiles.FilesRow file, bool hidden, bool isPrivate, DateTime lastModification,
            string description, bool systemFile, string culture, bool compressed, byte[] data, int originalFileSize, bool update)
        {
            file.Hidden = hidden;
            file.Private = isPrivate;
            file.LastModification = lastModification;
            file.Description = description;
            file.SystemFile = systemFile;
            file.Culture = culture;
            file.Compressed = compressed;
            file.FileSize = data.Length;
            file.OriginalFileSize = originalFileSize;
            if (update)
            {
                WriteData(file.FileDataID, data, (FileDataLocation)file.FileDataLocation);
                updateDataSetWithoutFileData(ds);
            }
            return file;
        }

        /// <summary>Deletes a file's entry and its data.</summary>
        public static void DeleteFile(Guid fileID)
        {
            var dm = new DMFiles();
            var ds = new DataSetFiles();
            dm.fillDataSetWithFile(ref ds, fileID, IsolationLevel.ReadCommitted);
            dm.DeleteRows(ds);
        }

        /// <summary>The text (UTF-8) of the file of that name, a global one first; null when there is none.</summary>
        public string GetTemplateFileData(string name)
        {
            var ds = new DataSetFiles();
            FillFiles(ds.Files, " WHERE Name = @Name ORDER BY CASE WHEN Scope = @Global THEN 0 ELSE 1 END", IsolationLevel.ReadCommitted,
                DMSqlHelper.P("@Name", name), DMSqlHelper.P("@Global", (int)FileScope.Global));
            if (ds.Files.Rows.Count == 0)
                return null;
            var file = (DataSetFiles.FilesRow)ds.Files.Rows[0];
            return System.Text.Encoding.UTF8.GetString(ReadData(file.FileDataID, (FileDataLocation)file.FileDataLocation));
        }

        /// <summary>
        /// Moves the file's data to location (database or disk). An unchanged location is left as
        /// it is unless checkUnchanged, which checks that the data is really there.
        /// </summary>
        public void SetDataLocation(Guid fileID, FileDataLocation location, bool checkUnchanged)
        {
            var ds = new DataSetFiles();
            fillDataSetWithFile(ref ds, fileID, IsolationLevel.ReadCommitted);
            if (ds.Files.Rows.Count == 0)
                throw new SArgumentException("File not found: " + fileID);
            var file = (DataSetFiles.FilesRow)ds.Files.Rows[0];
            var current = (FileDataLocation)file.FileDataLocation;
            if (current == location)
            {
                if (checkUnchanged)
                    ReadData(file.FileDataID, current);
                return;
            }
            byte[] data = ReadData(file.FileDataID, current);
            WriteData(file.FileDataID, data, location);
            file.FileDataLocation = (byte)location;
            updateDataSetWithoutFileData(ds);
            RemoveData(file.FileDataID, current);
            ClassTrace.TraceInfo("SetDataLocation", "File {0} data {1} moved to {2}", fileID, file.FileDataID, location);
        }

        private byte[] ReadData(Guid fileDataID, FileDataLocation location)
        {
            if (location != FileDataLocation.Database)
                return new FileDataManager(fileDataID).GetFileData();
            var row = GetFileDataRow(fileDataID);
            if (row == null || row.IsFileDataNull())
                throw new SArgumentException("File data not found: " + fileDataID);
            return row.FileData;
        }

        private void WriteData(Guid fileDataID, byte[] data, FileDataLocation location)
        {
            if (location != FileDataLocation.Database)
            {
                new FileDataManager(fileDataID).WriteChunk(0, data);
                return;
            }
            DMSqlHelper.Execute(ConnectionString,
                "IF EXISTS (SELECT * FROM FileData WHERE FileDataID = @FileDataID) UPDATE FileData SET FileData = @FileData, LastUploadTime = GETUTCDATE(), Valid = 1 WHERE FileDataID = @FileDataID" +
                " ELSE INSERT INTO FileData (FileDataID, FileData, LastUploadTime, Valid) VALUES (@FileDataID, @FileData, GETUTCDATE(), 1)", m_CommandTimeout,
                DMSqlHelper.P("@FileDataID", fileDataID), DMSqlHelper.P("@FileData", data));
        }

        private void RemoveData(Guid fileDataID, FileDataLocation location)
        {
            if (location != FileDataLocation.Database)
                new FileDataManager(fileDataID).DeleteFileData();
            else
                DeleteFileData(fileDataID);
        }

        /// <summary>
        /// Deletes the system files (their entries and data): those of the user, or with userID 0
        /// those of no user.
        /// </summary>
        public void DeleteAllSystemFiles(int userID)
        {
            var ds = new DataSetFiles();
            FillFiles(ds.Files, " WHERE SystemFile = 1 AND ISNULL(UserID, 0) = @UserID", IsolationLevel.ReadCommitted, DMSqlHelper.P("@UserID", userID));
            DeleteRows(ds);
        }

        /// <summary>Deletes every file of the user (entries and data); returns the IDs of the deleted files.</summary>
        public List<Guid> DeleteFilesByUser(int userID)
        {
            var ds = new DataSetFiles();
            FillFiles(ds.Files, " WHERE UserID = @UserID", IsolationLevel.ReadCommitted, DMSqlHelper.P("@UserID", userID));
            List<Guid> fileIDs = ds.Files.Select(file => file.FileID).ToList();
            DeleteRows(ds);
            return fileIDs;
        }

        private void DeleteRows(DataSetFiles ds)
        {
            var data = new List<KeyValuePair<Guid, FileDataLocation>>();
            foreach (DataSetFiles.FilesRow file in ds.Files.Rows)
            {
                data.Add(new KeyValuePair<Guid, FileDataLocation>(file.FileDataID, (FileDataLocation)file.FileDataLocation));
                file.Delete();
            }
            updateDataSetWithoutFileData(ds);
            foreach (var d in data)
            {
                try
                {
                    RemoveData(d.Key, d.Value);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceWarning("DeleteRows", "Data {0} not removed: {1}", d.Key, e.Message);
                }
            }
        }

        /// <summary>Writes the file entries (Files, FileList, the scripts' FileIncludes), not the data.</summary>
        public void updateDataSetWithoutFileData(DataSetFiles ds)
        {
            List<Guid> deleted = DeletedFileIDs(ds);
            DMSqlHelper.Update(ConnectionString, m_CommandTimeout, new DMSqlHelper.TableMap(ds.Files), new DMSqlHelper.TableMap(ds.FileList, "Files"));
            WriteIncludes(ds, deleted);
        }

        /// <summary>Writes the data (FileData) and then the file entries.</summary>
        public void updateDataSetWithFileData(DataSetFiles ds)
        {
            List<Guid> deleted = DeletedFileIDs(ds);
            DMSqlHelper.Update(ConnectionString, m_CommandTimeout, new DMSqlHelper.TableMap(ds.FileData),
                new DMSqlHelper.TableMap(ds.Files), new DMSqlHelper.TableMap(ds.FileList, "Files"));
            WriteIncludes(ds, deleted);
        }

        #endregion
    }
}
