// The product's client library (SWConfigDataClientLib), missing from the repository: the file store of
// the store over RenviLix's IFilesFacade, written from the callers in ZenmeDor and DirectoryHelper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenviLix.Transport.Files;
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.Files
{
    /// <summary>The store's files (announcements, avatars, vendor packages, ...).</summary>
    public class FilesFacade : SProxyObject<IFilesFacade>
    {
        /// <summary>Size of the pieces a file is uploaded in when it goes up in chunks.</summary>
        internal const int ChunkSize = 1024 * 1024;

        internal FilesFacade(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>
        /// Stores <paramref name="data"/> as a file of <paramref name="scope"/> and
        /// <paramref name="category"/> (of the user <paramref name="userID"/>, 0 for none) and returns its entry.
        /// </summary>
        public FileListEntry AddIpPbxFile(string name, FileScope scope, PreDefinedFileCategory category, int userID, bool hidden, bool isPrivate, string description, bool systemFile, bool readOnly, string culture, byte[] data, bool overwrite)
        {
            Guid fileID = Guid.Empty;
            DateTime modified;
            Call(c => c.AddFileEx(name, (int)scope, category.ToString(), userID, hidden, isPrivate, description, systemFile, readOnly, false, culture, data, data.Length, overwrite, out fileID, out modified));
            return GetFileListEntry(fileID);
        }

        /// <summary>
        /// Stores the file at <paramref name="path"/>; with <paramref name="chunked"/> its data goes up in
        /// pieces of <see cref="ChunkSize"/> before the file is added.
        /// </summary>
        public FileListEntry AddIpPbxFile(string name, FileScope scope, PreDefinedFileCategory category, int userID, bool hidden, bool isPrivate, string description, bool systemFile, bool readOnly, string culture, string path, bool overwrite, bool chunked = false)
        {
            byte[] data = File.ReadAllBytes(path);
            if (!chunked)
            {
                return AddIpPbxFile(name, scope, category, userID, hidden, isPrivate, description, systemFile, readOnly, culture, data, overwrite);
            }
            Guid fileDataID = Guid.Empty;
            for (int offset = 0; offset == 0 || offset < data.Length; offset += ChunkSize)
            {
                byte[] chunk = data.Skip(offset).Take(ChunkSize).ToArray();
                bool completed = offset + ChunkSize >= data.Length;
                Call(c => c.UploadFileDataWithCategory(ref fileDataID, category.ToString(), offset, chunk, completed));
            }
            Guid fileID = Guid.Empty;
            DateTime modified;
            Call(c => c.AddFileExWithAlreadyUploadedFileData(name, (int)scope, category.ToString(), userID, hidden, isPrivate, description, systemFile, readOnly, false, culture, data.Length, overwrite, fileDataID, out fileID, out modified));
            return GetFileListEntry(fileID);
        }

        /// <summary>The files named like <paramref name="name"/> (% is a wildcard) of two categories.</summary>
        public FileListCollection GetFileList(string name, FileScope scope, PreDefinedFileCategory category1, PreDefinedFileCategory category2, int userID, bool showHidden)
        {
            TFileListEnum files = Call(c => c.GetFileList(name, (int)scope, new[] { category1.ToString(), category2.ToString() }, userID, showHidden, string.Empty));
            FileListCollection result = new FileListCollection();
            result.AddRange(TransportFields.Entries<TFileListEnum.TFileListEntry>(files).Select(e => new FileListEntry(e)));
            return result;
        }

        /// <summary>The data of a file.</summary>
        public byte[] GetIpPbxFileBuffer(FileListEntry file)
        {
            DateTime modified;
            return Call(c => c.GetFile(file.FileID, out modified));
        }

        private FileListEntry GetFileListEntry(Guid fileID)
        {
            return new FileListEntry(Call(c => c.GetFileListByFileID(fileID)));
        }
    }

    /// <summary>A file of the store.</summary>
    public class FileListEntry : SEntry<TFileListEnum.TFileListEntry>
    {
        internal FileListEntry(TFileListEnum.TFileListEntry data) : base(data)
        {
        }

        public Guid FileID { get { return m_Data.m_FileID; } }
        public string Name { get { return m_Data.m_Name; } }
        public string Culture { get { return m_Data.m_Culture; } }
        public string Description { get { return m_Data.m_Description; } }
        public bool Hidden { get { return m_Data.m_Hidden; } }
        public bool Private { get { return m_Data.m_Private; } }
        public bool ReadOnly { get { return m_Data.m_ReadOnly; } }
        public bool SystemFile { get { return m_Data.m_SystemFile; } }

        /// <summary>The file's category (Undefined for one the callers do not name).</summary>
        public PreDefinedFileCategory Category
        {
            get
            {
                PreDefinedFileCategory category;
                return Enum.TryParse(m_Data.m_Category, out category) ? category : PreDefinedFileCategory.Undefined;
            }
        }
    }

    /// <summary>The files a file list returned.</summary>
    public class FileListCollection : List<FileListEntry>
    {
    }

    /// <summary>Whose a file is (the store's numbering, as LanvaNex's FileScope).</summary>
    public enum FileScope
    {
        FileDataFileDCFVendorPackage = 0,
        User = 1,
    }

    /// <summary>The categories of files the callers name; a file's category is the name.</summary>
    public enum PreDefinedFileCategory
    {
        Undefined,
        Builder,
        AnnouncementFile,
        Avatar,
    }
}
