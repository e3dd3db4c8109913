/*
 * Holds the settings for storing file data in one directory: the root path, a category list and an
 * optional Windows account whose identity is taken on for file access. The settings are either
 * loaded from the global configuration store under the CDS/FileDataManager keys or passed to the
 * second constructor. SaveDataManagerConfig writes them back to the same keys. Each file method
 * impersonates the stored identity when impersonation is on, works on a file named relative to the
 * root path, and undoes the impersonation in a finally block. An in-memory map of GUIDs to file
 * names tracks known data files, and GetAllCurrentIDs fills it from the directory's .dat files
 * when it is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using IpPbx.Win32;
using LanvaNex.Datamanager.Extensions;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.File
{
    /// <summary>
    /// The constructor that reads the store never lets an exception escape; a failure is kept in
    /// LastErrorMessage and leaves Connected false.
    /// </summary>
    public class FileDataManagerConfig
    {
        /// <summary>
        /// Logged-on account used for impersonation; it is null when no user is set or the logon
        /// returned no identity.
        /// </summary>
        private WindowsIdentity m_cIdentitiy;
        /// <summary>
        /// Set true only after a logon returned an identity; every file method checks it before
        /// calling Impersonate on m_cIdentitiy.
        /// </summary>
        private bool m_bImpersonate;
        private DirectoryInfo m_cRootPath;
        private List <string> m_CategoryList;

        /// <summary>
        /// Password in the form returned by SCrypt.EncryptDES, so SaveDataManagerConfig can write
        /// it back unchanged; it is decrypted only when handed to the logon call.
        /// </summary>
        private byte[] m_PasswordCrypted;

        /// <summary>
        /// Maps a file data GUID to its file name; AddFileRef, DeleteFileRef, GetAllCurrentIDs and
        /// ReadDirectoryContent each touch it only inside lock(this).
        /// </summary>
        private Dictionary <Guid, string> m_FileRefList;
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.DM_Files, typeof (FileDataManagerConfig));

        /// <summary>
        /// Set from the Configured key or by SaveDataManagerConfig, and exposed as bIsConfigured.
        /// </summary>
        private bool m_bHasAlreadyBeenConfigured;
        /// <summary>
        /// Set true only by the store-reading constructor, and only after every setting has loaded
        /// and the root directory exists or was created.
        /// </summary>
        public bool Connected { get; private set; }
        /// <summary>
        /// A non-empty value makes ValidateConnection return false without touching the disk; no
        /// method other than the constructors clears it.
        /// </summary>
        public string LastErrorMessage { get; private set; }

        /// <summary>
        /// Default data folder under the application data root; used when the Path key is absent
        /// and by SetFileDataPathToDefault.
        /// </summary>
        private static string ms_strDefaultPath
        {
            get
            {
                return SWConfigDataSharedLib.Config.Config.ApplicationDataRootPath + "\\IpPbxServer\\Data\\FileData";
            }
        }

        public FileDataManagerConfig(SDBConnection connection = null)
        {
            try
            {
                // With no connection the store object uses its own default connection; otherwise
                // the connection string from connection.ConnectionString(true) is used.
                var configDM = connection == null ? new Datamanager.DMGlobalConfig() : new Datamanager.DMGlobalConfig(connection.ConnectionString(true));
                ClassTrace.TraceInfo("FileDataManagerConfig", "FileDataManagerConfig");
                m_FileRefList = new Dictionary<Guid, string>(1000);
                // Categories are stored as one semicolon-separated string, e.g. "docs;img;" splits
                // into "docs", "img" and "", and the Remove below drops the first empty entry.
                var strCategoryList = (string)configDM.ReadGlobalConfigItem("CDS", "FileDataManager", "Categories", "", false);
                m_CategoryList = new List<string>(strCategoryList.Split(new[] {';'}));
                m_CategoryList.Remove(string.Empty);

                // The category block is built only when verbose tracing is on, so the
                // StringBuilder work is skipped otherwise.
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    var sBuilder = new StringBuilder(200);
                    ClassTrace.TraceVerbose("FileDataManagerConfig", "Categories");
                    foreach (string sCategory in m_CategoryList)
                    {
                        sBuilder.AppendLine(sCategory);
                    }
                    STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sBuilder.ToString());
                }
                var strImpersonateUser = (string)configDM.ReadGlobalConfigItem("CDS", "FileDataManager", "User", "", false);
                var strImpersonateUserDomain = (string)configDM.ReadGlobalConfigItem("CDS", "FileDataManager", "Domain", "", false);
                // A missing Password key gives an empty byte array rather than null.
                m_PasswordCrypted = (byte[])configDM.ReadGlobalConfigItem("CDS", "FileDataManager", "Password", new byte[0], false);
                
                var crypt = new SCrypt();
                
                // Impersonation is tried only when both user and domain are non-empty; otherwise
                // the stored password is not used.
                if ((strImpersonateUser.Length > 0) && (strImpersonateUserDomain.Length > 0))
                {
                    m_bImpersonate = true;
                    // The stored bytes are decrypted just for the logon. A null identity is traced
                    // and turns impersonation off, so file access then runs under the caller's own
                    // identity.
                    m_cIdentitiy = Security.GetLogonUser(strImpersonateUser, strImpersonateUserDomain, crypt.DecryptDES(m_PasswordCrypted));
                    if (m_cIdentitiy == null)
                    {
                        ClassTrace.TraceError("FileDataManagerConfig", "Impersonation user '{0}' cannot be found or authenticated", strImpersonateUser);
                        m_bImpersonate = false;
                    }
                }
                else
                {
                    m_cIdentitiy = null;
                    m_bImpersonate = false;
                }
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    if (m_cIdentitiy != null)
                        ClassTrace.TraceVerbose("FileDataManagerConfig", "Impersonation User: {0}", m_cIdentitiy.Name);
                }
                // The Path key falls back to the default data folder.
                m_cRootPath = new DirectoryInfo((string)configDM.ReadGlobalConfigItem("CDS", "FileDataManager", "Path", ms_strDefaultPath, false));
                
                // Runs after the impersonation fields are set, so the directory is created as the
                // configured user. An exception here skips Connected = true and lands in the catch
                // below.
                CheckFileDataPath(m_cRootPath);
                
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceVerbose("FileDataManagerConfig", "Path: {0}", m_cRootPath);
                }
                Connected = true;
                // Configured is stored as an int and any value above zero counts as configured,
                // e.g. the 1 written by SaveDataManagerConfig.
                m_bHasAlreadyBeenConfigured = (int) configDM.ReadGlobalConfigItem("CDS", "FileDataManager", "Configured", 0, false) > 0;
                LastErrorMessage = "";
            }
            catch (Exception E)
            {
                // Settings read before the failure stay in place; the message is kept so that
                // ValidateConnection reports it.
                LastErrorMessage = E.Message;
                ClassTrace.TraceError("FileDataManagerConfig", "Failed with {0}", E.Message);
                ClassTrace.TraceException(E, true);
            }
        }

        /// <summary>
        /// Builds the settings from explicit values without reading the store. Connected stays
        /// false and the category list stays null, and the root directory is neither checked nor
        /// created here; ValidateConnection does that for this instance.
        /// </summary>
        public FileDataManagerConfig(string path, string domain, string userName, string password)
        {
            // A user given as "SITE\admin" with no separate domain is split at the backslash into
            // domain "SITE" and user "admin"; for "a\b\c" First and Last give domain "a" and user
            // "c".
            if (string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(userName) && userName.Contains("\\"))
            {
                domain = userName.Split('\\').First();
                userName = userName.Split('\\').Last();
            }
            var crypt = new SCrypt();
            m_cRootPath = new DirectoryInfo(path);
            m_FileRefList = new Dictionary<Guid, string>(1000);

            // All three of user, password and domain must be non-empty. The password is encrypted
            // and then decrypted again, so m_PasswordCrypted is ready for SaveDataManagerConfig.
            if( !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(domain) )
            {
                m_bImpersonate = true;
                m_PasswordCrypted = crypt.EncryptDES(password);
                m_cIdentitiy = Security.GetLogonUser(userName,domain,crypt.DecryptDES(m_PasswordCrypted) );
                if(m_cIdentitiy == null)
                {
                    ClassTrace.TraceError("FileDataManagerConfig", "Impersonation user '{0}' cannot be found or authenticated", userName);
                    m_bImpersonate = false;
                    // This message makes every later ValidateConnection call return false.
                    LastErrorMessage = "Impersonation user '" + userName + "' cannot be found or authenticated";
                }
            }
            else
            {
                m_cIdentitiy = null;
                m_bImpersonate = false;
                // A null message lets ValidateConnection go on to check the directory.
                LastErrorMessage = null;
            }
        }

        /// <summary>
        /// Returns false at once if an error was recorded; otherwise it creates the root directory
        /// if needed, under the configured identity, and records any exception as the new error.
        /// Once set, that error stays, so later calls return false without retrying.
        /// </summary>
        public bool ValidateConnection()
        {
            if(!string.IsNullOrEmpty(LastErrorMessage))
                return false;
            try
            {                
                CheckFileDataPath(m_cRootPath);
                return true;
            }
            catch (Exception e)
            {
                LastErrorMessage = e.Message;
                ClassTrace.Trace("ValidateConnection", "Failed with {0}", e.Message);
                return false;
            }
        }

        public bool bIsConfigured
        {
           get { return m_bHasAlreadyBeenConfigured;  }
        }

        /// <summary>
        /// Writes each setting back under the keys the first constructor reads. It always uses a
        /// new store object on the default connection, even when this instance was loaded through
        /// another connection.
        /// </summary>
        public void  SaveDataManagerConfig()
        {
            var configDM = new Datamanager.DMGlobalConfig();
            // Categories are written only when a list exists, so an instance from the second
            // constructor leaves the stored categories as they are unless CategoryList was set.
            if( m_CategoryList != null )
            {
                var sBuilder = new StringBuilder(100);
                foreach(var strCategory in m_CategoryList)
                {
                    if (sBuilder.Length > 0) sBuilder.Append(";");
                    // Entries are lower-cased and trimmed and joined by ';', e.g. [" Docs ",
                    // "img"] becomes "docs;img".
                    sBuilder.Append(strCategory.ToLower().Trim());
                }
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Categories", sBuilder.ToString());
            }
            // User and domain are read back from the logged-on identity rather than kept as given,
            // and the password is written still encrypted.
            if(m_bImpersonate)
            {
                var strImpersonateUser = Security.GetUserName(m_cIdentitiy);
                var strImpersonateUserDomain =Security.GetDomainName(m_cIdentitiy);
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "User",strImpersonateUser );
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Domain",strImpersonateUserDomain );
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Password", m_PasswordCrypted);
            }
            else
            {
                // Clearing all three keys makes the next load skip impersonation.
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "User","" );
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Domain","" );
                configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Password", new byte[0]);
            }
            configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Path", m_cRootPath.FullName);
            // Marks the store as configured, so later loads report bIsConfigured as true.
            configDM.WriteGlobalConfigItem("CDS", "FileDataManager", "Configured", 1 );
            m_bHasAlreadyBeenConfigured = true;
        }

        /// <summary>
        /// Logs on with the plain password. Only when an authenticated identity results does it
        /// turn impersonation on, keep the encrypted password and create the root directory as that
        /// user; otherwise it throws. An empty user or domain turns impersonation off without
        /// clearing the stored identity or password.
        /// </summary>
        public void SetImpersonationConfig(string userName, string domain, string password)
        {
            if((userName.Length > 0) && (domain.Length > 0) )
            {
                m_cIdentitiy = Security.GetLogonUser(userName,domain,password);
                if( (m_cIdentitiy != null) && m_cIdentitiy.IsAuthenticated)
                {
                    m_bImpersonate = true;

                    var crypt = new SCrypt ();
                    m_PasswordCrypted = crypt.EncryptDES(password);

                    CheckFileDataPath(m_cRootPath);
                }
                else
                    throw new SArgumentException(
                        SMessageResources.Datamanager_FileDataManagerAccess_ImpersonationUserNotFound);
            }
            else
            {
                m_bImpersonate = false;
            }
        }

        /// <summary>
        /// When impersonating, gives the identity's user and domain names and returns true;
        /// otherwise gives empty strings and returns false.
        /// </summary>
        public bool GetImpersonationConfig(out string userName, out string domain)
        {
            if( m_bImpersonate)
            {
                userName = Security.GetUserName(m_cIdentitiy);
                domain = Security.GetDomainName(m_cIdentitiy);
                return true;
            }
            userName = "";
            domain = "";
            return false;
        }


        /// <summary>
        /// The setter creates the directory, as the impersonated user when that is on, before
        /// storing it. A path that cannot be created throws and leaves the old path in place.
        /// </summary>
        public DirectoryInfo FileDataPath
        {
            get
            {
                return m_cRootPath;
            }
            set
            {
                CheckFileDataPath(value);
                m_cRootPath = value;
            }
        }

        /// <summary>
        /// Goes through the FileDataPath setter, so the default folder is created as well.
        /// </summary>
        public void SetFileDataPathToDefault()
        {           
            FileDataPath = new DirectoryInfo(ms_strDefaultPath);
        }

        /// <summary>
        /// The getter hands out the live list, so changes made to it show up in the next
        /// SaveDataManagerConfig.
        /// </summary>
        public List<string> CategoryList
        {
            get
            {
                return m_CategoryList;
            }
            set
            {
                // If any entry passes IsCallRoutingScriptFile, the whole list is rejected and the
                // previous list is kept.
                foreach(var StrCategory in value)
                    if(StrCategory.IsCallRoutingScriptFile())
                        throw new SArgumentException("CallRoutingScripts have to be kept in database.");
                m_CategoryList = value;
            }
        }

        /// <summary>
        /// Returns false and keeps the existing name when the GUID is already known.
        /// </summary>
        internal bool AddFileRef(Guid FileDataID, string FileName)
        {
            lock(this)
            {
                if(m_FileRefList.ContainsKey(FileDataID))
                    return false;                
                m_FileRefList.Add(FileDataID, FileName);
                return true;
            }
        }

        /// <summary>
        /// Returns false when the GUID is not in the map.
        /// </summary>
        internal bool DeleteFileRef(Guid FileDataID)
        {
            lock(this)
            {
                if(!m_FileRefList.ContainsKey(FileDataID))
                    return false;
                m_FileRefList.Remove(FileDataID);
                return true;
            }
        }

        /// <summary>
        /// An empty map is filled from disk first. ReadDirectoryContent takes the same lock, which
        /// Monitor allows on the same thread. The returned array is a snapshot of the keys.
        /// </summary>
        public Guid[] GetAllCurrentIDs()
        {
            lock (this)
            {
                if (m_FileRefList.Count == 0)
                    ReadDirectoryContent();
                var array = new Guid[m_FileRefList.Count];
                m_FileRefList.Keys.CopyTo(array, 0);
                return array;
            }
        }

        /// <summary>
        /// Adds an entry for each .dat file whose name before ".dat" parses as a GUID, mapping that
        /// GUID to the full file name. A name that does not parse throws a FormatException. Entries
        /// already present are kept, and nothing is ever removed here.
        /// </summary>
        public void ReadDirectoryContent()
        {
            lock (this)
            {
                WindowsImpersonationContext impContext = null;
                // Impersonation starts before any disk access and is undone in finally, so the
                // thread's identity is restored even when listing fails.
                if (m_bImpersonate)
                    impContext = m_cIdentitiy.Impersonate();
                try
                {
                    FileInfo[] Files = m_cRootPath.GetFiles();
                    foreach (FileInfo file in Files)
                    {
                        if (file.Name.EndsWith(".dat"))
                        {
                            var guid = new Guid(file.Name.Substring(0, file.Name.IndexOf(".dat")));
                            if (!m_FileRefList.ContainsKey(guid))
                                m_FileRefList.Add(guid, file.Name);
                        }
                    }
                }
                finally
                {
                    if (impContext != null)
                        impContext.Undo();
                }
            }
        }

        /// <summary>
        /// Creates the directory, with any missing parent folders, only if it does not exist yet,
        /// running as the impersonated user when that is on.
        /// </summary>
        public void CheckFileDataPath(DirectoryInfo dirInfo)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                if (!dirInfo.Exists)
                    dirInfo.Create();
            }
                finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }

        /// <summary>
        /// Reads up to Length bytes from Offset. A request running past the end is cut to the bytes
        /// left, e.g. Offset 900 and Length 200 on a 1000-byte file returns 100 bytes.
        /// </summary>
        internal byte[] GetChunk(string FileName, int Offset, int Length)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                var dirInfo = new FileInfo(m_cRootPath.FullName + "\\" + FileName);
                if (!dirInfo.Exists)
                    throw new SArgumentException(SMessageResources.Datamanager_FileDataManagerAccess_FileNotFound);                
                int dataSize;
                if (Offset + Length > dirInfo.Length)
                    dataSize = (int) dirInfo.Length - Offset;
                else
                    dataSize = Length;
                var fileData = new byte[dataSize];

                FileStream fs = System.IO.File.OpenRead(dirInfo.FullName);
                fs.Seek(Offset, SeekOrigin.Begin);                
                fs.Read(fileData, 0, dataSize);
                fs.Close();
                return fileData;
            }
                finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }

        /// <summary>
        /// Reads the whole file into memory in one call.
        /// </summary>
        internal byte[] GetFileData(string fileName)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                var dirInfo = new FileInfo(m_cRootPath.FullName + "\\" + fileName);
                if (!dirInfo.Exists)
                    throw new SArgumentException(SMessageResources.Datamanager_FileDataManagerAccess_FileNotFound);
                return System.IO.File.ReadAllBytes(dirInfo.FullName);
            }
            finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }

        /// <summary>
        /// OpenWrite opens or creates the file without truncating, so bytes after Offset plus
        /// FileData.Length keep their values, e.g. 10 bytes written at offset 0 into a 100-byte
        /// file leave it 100 bytes long. Writing past the end extends the file.
        /// </summary>
        internal void WriteChunk(string FileName, int Offset, byte[] FileData)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                var dirInfo = new FileInfo(m_cRootPath.FullName + "\\" + FileName);
 
                FileStream fs = System.IO.File.OpenWrite(dirInfo.FullName);                
                fs.Seek(Offset, SeekOrigin.Begin);
                fs.Write(FileData, 0, FileData.Length);
                fs.Close();
            }
            finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }
        /// <summary>
        /// Deletes only the file on disk; m_FileRefList is left unchanged.
        /// </summary>
        internal void DeleteFileData(string FileName)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                var dirInfo = new FileInfo(m_cRootPath.FullName + "\\" + FileName);
                if (!dirInfo.Exists)
                    throw new SArgumentException(SMessageResources.Datamanager_FileDataManagerAccess_FileNotFound);
                dirInfo.Delete();
            }
            finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }

        /// <summary>
        /// Returns the file length in bytes, cast to int.
        /// </summary>
        internal int GetFileSize(string FileName)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                var dirInfo = new FileInfo(m_cRootPath.FullName + "\\" + FileName);
                if (!dirInfo.Exists)
                    throw new SArgumentException(SMessageResources.Datamanager_FileDataManagerAccess_FileNotFound);
                return (int)dirInfo.Length;
            }
            finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }

        /// <summary>
        /// Unlike the other file methods, it traces failures and returns false instead of throwing.
        /// That includes a missing source and an existing destination, which is refused rather than
        /// overwritten.
        /// </summary>
        internal bool CopyFile(string sourceFileName, string destinationFileName)
        {
            WindowsImpersonationContext impContext = null;
            if (m_bImpersonate)
                impContext = m_cIdentitiy.Impersonate();
            try
            {
                var sourceDirInfo = new FileInfo(m_cRootPath.FullName + "\\" + sourceFileName);
                if (!sourceDirInfo.Exists)
                    throw new SArgumentException(SMessageResources.Datamanager_FileDataManagerAccess_FileNotFound);
                var destinationDirInfo = new FileInfo(m_cRootPath.FullName + "\\" + destinationFileName);
                if (destinationDirInfo.Exists)
                    throw new SArgumentException("File " + destinationDirInfo.FullName +" already exists");
                System.IO.File.Copy(sourceDirInfo.FullName,destinationDirInfo.FullName);
                return true;
            }
            catch (Exception E)
            {
                ClassTrace.TraceError("CopyFile" , "Failed: " + E.Message);
                return false;
            }
            finally
            {
                if (impContext != null)
                    impContext.Undo();
            }
        }

        /// <summary>
        /// Returns the stored identity even when impersonation is off, so the result may be null.
        /// </summary>
        internal WindowsIdentity GetWindowsIdentity()
        {
            return m_cIdentitiy;
        }
    }

}
