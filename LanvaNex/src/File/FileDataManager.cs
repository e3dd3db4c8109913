using System;
using System.IO;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    /// <summary>Where a file's data is kept (Files.FileDataLocation).</summary>
    public enum FileDataLocation : byte
    {
        /// <summary>In the database (table FileData).</summary>
        Database = 0,
        /// <summary>In the file store on disk (FileDataManager), as &lt;FileDataID&gt;.dat.</summary>
        Disk = 1,
        File = Disk,
        FileSystem = Disk
    }
}

namespace LanvaNex.File
{
    /// <summary>A file category as the Files table stores it (its name).</summary>
    public struct FileCategory
    {
        private readonly string m_Name;

        private FileCategory(string name)
        {
            m_Name = name;
        }

        public static explicit operator FileCategory(string name)
        {
            return new FileCategory(name);
        }

        public static implicit operator string(FileCategory category)
        {
            return category.m_Name;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    /// <summary>
    /// The file store on disk: the data of one file (FileDataID) kept as &lt;FileDataID&gt;.dat in
    /// the folder of the file data manager's configuration (<see cref="FileDataManagerConfig"/>),
    /// for the categories that configuration lists; all other categories stay in the database.
    /// </summary>
    public class FileDataManager
    {
        private static FileDataManagerConfig ms_Config;
        private static readonly object ms_Lock = new object();
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.DM_Files, typeof(FileDataManager));

        private readonly Guid m_FileDataID;

        public FileDataManager() : this(Guid.Empty)
        {
        }

        public FileDataManager(Guid fileDataID)
        {
            m_FileDataID = fileDataID;
        }

        public Guid FileDataID
        {
            get { return m_FileDataID; }
        }

        private string FileName
        {
            get { return m_FileDataID.ToString() + ".dat"; }
        }

        /// <summary>(Re)reads the configuration from the global configuration store.</summary>
        public static void LoadFileDataManagerConfig()
        {
            SetConfig(new FileDataManagerConfig());
        }

        /// <summary>Uses the given configuration (a configuration made or loaded elsewhere).</summary>
        public static void SetConfig(FileDataManagerConfig config)
        {
            lock (ms_Lock)
                ms_Config = config;
        }

        private static FileDataManagerConfig Config
        {
            get
            {
                lock (ms_Lock)
                {
                    if (ms_Config == null)
                        ms_Config = new FileDataManagerConfig();
                    return ms_Config;
                }
            }
        }

        /// <summary>True when the store has a folder and at least one category.</summary>
        public static bool IsEnabled()
        {
            var config = Config;
            return config.FileDataPath != null && config.CategoryList != null && config.CategoryList.Count > 0;
        }

        /// <summary>True when files of that category are kept on disk (compared without case).</summary>
        public static bool IsResponsibleForCategory(string category)
        {
            if (string.IsNullOrEmpty(category) || !IsEnabled())
                return false;
            foreach (string name in Config.CategoryList)
                if (string.Equals(name.Trim(), category.Trim(), StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public static bool IsResponsibleForCategory(FileCategory category)
        {
            return IsResponsibleForCategory((string)category);
        }

        /// <summary>The IDs of all file data kept on disk.</summary>
        public static Guid[] GetAllFileDataIDs()
        {
            return Config.GetAllCurrentIDs();
        }

        /// <summary>Free bytes on the drive of the store's folder.</summary>
        public static long GetAvailableSpace()
        {
            return new DriveInfo(Path.GetPathRoot(Config.FileDataPath.FullName)).AvailableFreeSpace;
        }

        /// <summary>The kind of drive of the store's folder (System.IO.DriveType as int).</summary>
        public static int GetDriveType()
        {
            return (int)new DriveInfo(Path.GetPathRoot(Config.FileDataPath.FullName)).DriveType;
        }

        /// <summary>Writes data at offset, creating the file; the file's ID is registered.</summary>
        public void WriteChunk(int offset, byte[] data)
        {
            Config.WriteChunk(FileName, offset, data);
            Config.AddFileRef(m_FileDataID, FileName);
        }

        /// <summary>All of the file's data.</summary>
        public byte[] GetFileData()
        {
            return Config.GetFileData(FileName);
        }

        public byte[] GetChunk(int offset, int length)
        {
            return Config.GetChunk(FileName, offset, length);
        }

        public int GetFileSize()
        {
            return Config.GetFileSize(FileName);
        }

        public void DeleteFileData()
        {
            ClassTrace.TraceVerbose("DeleteFileData", "{0}", FileName);
            Config.DeleteFileData(FileName);
            Config.DeleteFileRef(m_FileDataID);
        }
    }
}
