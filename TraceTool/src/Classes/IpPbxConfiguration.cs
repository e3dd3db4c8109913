/*
 * Finds and manages the trace and memory dump folders of an installed product, collects files from
 * them, exports its registry branch and locates its install directory through Windows Installer.
 * Both folder paths come from the TraceLevelSet built in the constructor. The MemoryDumpFolder and
 * TraceFolder getters read each path once and cache a DirectoryInfo, using the InvalidPath
 * sentinel for "not configured", and the Valid properties, size methods and file getters all read
 * that cache. Setting a folder normalizes the path, creates the directory, adds full-control rules
 * for a fixed set of accounts and then stores the path. The static MSI helpers first resolve a
 * product code from a fixed component code, then query product properties or the component's
 * directory.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using TraceTool.Properties;

namespace TraceTool.Classes
{
    class IpPbxConfiguration
    {
        /// <summary>
        /// Directory name cached when no path is configured; the getters and Valid properties
        /// compare DirectoryInfo.Name against it to tell "unset" apart from a real folder.
        /// </summary>
        static string InvalidPath = "PATH_NOT_FOUND";

        /// <summary>
        /// Windows Installer Property Names
        /// </summary>
        public struct INSTALLPROPERTY
        {
            /// <summary>
            /// Property names passed as the property argument of MsiGetProductInfo;
            /// GetInstallationPathIpPbx, for example, asks for INSTALLLOCATION.
            /// </summary>
            public const string INSTALLEDPRODUCTNAME = "InstalledProductName";
            public const string VERSIONSTRING = "VersionString";
            public const string HELPLINK = "HelpLink";
            public const string HELPTELEPHONE = "HelpTelephone";
            public const string INSTALLLOCATION = "InstallLocation";
            public const string INSTALLSOURCE = "InstallSource";
            public const string INSTALLDATE = "InstallDate";
            public const string PUBLISHER = "Publisher";
            public const string LOCALPACKAGE = "LocalPackage";
            public const string URLINFOABOUT = "URLInfoAbout";
            public const string URLUPDATEINFO = "URLUpdateInfo";
            public const string VERSIONMINOR = "VersionMinor";
            public const string VERSIONMAJOR = "VersionMajor";
            public const string PACKAGENAME = "PackageName";
            public const string TRANSFORMS = "Transforms";
            public const string LANGUAGE = "Language";
            public const string PRODUCTNAME = "ProductName";
            public const string ASSIGNMENTTYPE = "AssignmentType";
            public const string PACKAGECODE = "PackageCode";
            public const string VERSION = "Version";
        }

        /// <summary>
        /// Return codes of MsiGetProductInfo. GetMsiProductInfo needs ERROR_MORE_DATA from its
        /// sizing call and ERROR_SUCCESS from its second call, and turns any other result into "".
        /// </summary>
        enum ProductInfoReturn
        {
            ERROR_SUCCESS = 0,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_MORE_DATA = 234,
            ERROR_UNKNOWN_PRODUCT = 1605,
            ERROR_UNKNOWN_PROPERTY = 1608,
            ERROR_BAD_CONFIGURATION = 1610
        }

        /// <summary>
        /// Install states returned by MsiLocateComponent; GetMsiComponentDir accepts only
        /// INSTALLSTATE_LOCAL, meaning the component is installed on the local disk.
        /// </summary>
        enum InstallState
        {
            INSTALLSTATE_NOTUSED = -7,
            INSTALLSTATE_BADCONFIG = -6,
            INSTALLSTATE_INCOMPLETE = -5,
            INSTALLSTATE_SOURCEABSENT = -4,
            INSTALLSTATE_MOREDATA = -3,
            INSTALLSTATE_INVALIDARG = -2,
            INSTALLSTATE_UNKNOWN = -1,
            INSTALLSTATE_BROKEN = 0,
            INSTALLSTATE_ADVERTISED = 1,
            INSTALLSTATE_REMOVED = 1,
            INSTALLSTATE_ABSENT = 2,
            INSTALLSTATE_LOCAL = 3,
            INSTALLSTATE_SOURCE = 4,
            INSTALLSTATE_DEFAULT = 5
        }

        /// <summary>
        /// Both conversions write into a caller buffer of cchBuffer characters and return 0 on
        /// failure; GetNormalizedDirectoryInfo chains them to obtain a path's spelling as stored on
        /// disk.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern UInt32 GetLongPathName
        (
            [In] string lpszShortPath,
            [Out] StringBuilder lpszLongPath,
            [In] UInt32 cchBuffer
        );

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern UInt32 GetShortPathName
        (
            [In] string lpszlongPath,
            [Out] StringBuilder lpszShortPath,
            [In] UInt32 cchBuffer
        );

        /// <summary>
        /// len is a character count in and out: when the buffer is too small the call returns
        /// ERROR_MORE_DATA and sets len to the length without the terminating null, which is why
        /// the second call adds one.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        static extern Int32 MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref Int32 len);

        /// <summary>
        /// Writes the braced product code of the product that owns the component, so the buffer
        /// must hold 38 characters plus the null.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto)] 
        static extern int MsiGetProductCode(string component, [Out] StringBuilder product);

        /// <summary>
        /// Returns the component's install state and writes its key path; pathLength carries the
        /// buffer size in and the written length out.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        static extern InstallState MsiLocateComponent(string component, [Out] StringBuilder path, ref Int32 pathLength);

        /// <summary>
        /// Buffer size in characters for the path and component calls, and the upper length limit
        /// for paths GetNormalizedDirectoryInfo normalizes.
        /// </summary>
        private const int MAX_PATH = 260;

        /// <summary>
        /// Names the key under HKLM\SOFTWARE read by GetServicesGroupSID and exported by
        /// SaveRegistryKey.
        /// </summary>
        private string oemName;
        /// <summary>
        /// Null until MemoryDumpFolder is first read; afterwards it holds either the sentinel or
        /// the configured folder, until the setter replaces it.
        /// </summary>
        private DirectoryInfo diDumpPath;
        private DirectoryInfo diTracePath;
        private bool isCurrentUserAdmin;
        private TraceLevelSet traceLevelSet;
        private readonly string[] featureRegKeys = new string[]
        {
            "ConferenceMgr", "ConfigDataStore", "HwdSrv", "IpPbxFind", "IpPbxGate", "IpPbxIMAP4", "IpPbxMEM",
            "IpPbxSrv", "IpPbxTTSConnector", "LinkMgr", "MEM Line Manager", "PhoneController", "PhoneMgr", "QueueManager"
        };

        public IpPbxConfiguration(string oemName)
        {
            this.oemName = oemName;
            // The trace path, dump path and installed-application count all come from this object,
            // which is keyed by the name from application settings rather than by the oemName
            // argument, so the two names may differ.
            traceLevelSet = new TraceLevelSet(Settings.Default.OemName);
            WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            isCurrentUserAdmin = wp.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public string MemoryDumpFolder
        {
            get
            {
                if (diDumpPath == null)
                {
                    // The sentinel is stored before the setting is read. An empty setting
                    // therefore leaves the cache marked as unset, and later reads return ""
                    // without reading the setting again; an exception from normalizing also leaves
                    // the sentinel behind.
                    diDumpPath = new DirectoryInfo(InvalidPath);
                    string strDumpPath = traceLevelSet.MemoryDumpFilePath;
                    if (string.IsNullOrEmpty(strDumpPath))
                    {
                        return "";
                    }
                    // A configured path that does not exist is still cached, so it counts as
                    // valid; only an existing directory gets its on-disk spelling.
                    diDumpPath = GetNormalizedDirectoryInfo(strDumpPath);
                    return diDumpPath.FullName;
                }
                // The sentinel means no path is configured, so callers get "" instead of the
                // sentinel's full path.
                if (diDumpPath.Name == InvalidPath)
                {
                    return "";
                }
                return diDumpPath.FullName;
            }
            set
            {
                // The cache is replaced before the folder is created and secured, so if
                // SetDefaultAccessRights throws, the cache holds the new folder while the stored
                // setting keeps its old value.
                diDumpPath = GetNormalizedDirectoryInfo(value);
                SetDefaultAccessRights(diDumpPath);
                traceLevelSet.MemoryDumpFilePath = diDumpPath.FullName;
            }
        }

        /// <summary>
        /// Raw byte total of the dump folder's top-level files, or 0 when no folder is configured
        /// or the first read failed.
        /// </summary>
        public long GetSumOfFilesMemoryDumpFolderLong()
        {
            if (!ValidMemoryDumpFolder)
                return 0L;
            
            return GetSumOfFileLength(diDumpPath);
        }

        /// <summary>
        /// The same total as text in KB, MB or GB from GetSumOfFiles, or "" when the folder is not
        /// valid.
        /// </summary>
        public string GetSumOfFilesMemoryDumpFolder()
        {
            if (!ValidMemoryDumpFolder)
                return "";

            return GetSumOfFiles(diDumpPath);
        }

        /// <summary>
        /// Returns true if the setting memory dump path is a valid directory
        /// </summary>
        public bool ValidMemoryDumpFolder
        {
            get
            {
                // Reading MemoryDumpFolder only fills the cache; any exception during that first
                // read makes the result false. Once the cache is set, the result depends only on
                // whether it holds the sentinel, not on whether the directory exists now.
                try
                {
                    if (diDumpPath == null)
                    {
                        string pathtemp = MemoryDumpFolder;
                    }
                }
                catch
                {
                    return false;
                }
                return (diDumpPath.Name != InvalidPath);
            }
        }

        /// <summary>
        /// Same lazy caching and sentinel handling as MemoryDumpFolder, applied to the trace path
        /// setting.
        /// </summary>
        public string TraceFolder
        {
            get
            {
                if (diTracePath == null)
                {
                    diTracePath = new DirectoryInfo(InvalidPath);
                    string strTracePath = traceLevelSet.TraceFilePath;
                    if (string.IsNullOrEmpty(strTracePath))
                    {
                        return "";
                    }
                    diTracePath = GetNormalizedDirectoryInfo(strTracePath);
                    return diTracePath.FullName;
                }
                if (diTracePath.Name == InvalidPath)
                {
                    return "";
                }
                return diTracePath.FullName;
            }
            set
            {
                // Same order as the dump folder setter: the cache changes first and the setting is
                // written only after the folder has been created and secured.
                diTracePath = GetNormalizedDirectoryInfo(value);
                SetDefaultAccessRights(diTracePath);
                traceLevelSet.TraceFilePath = diTracePath.FullName;
            }
        }

        /// <summary>
        /// Returns true if the setting trace path is a valid directory
        /// </summary>
        public bool ValidTraceFolder
        {
            get
            {
                // Same rule as ValidMemoryDumpFolder: only an exception on first read or the
                // cached sentinel gives false.
                try
                {
                    if (diTracePath == null)
                    {
                        string strTracePath = TraceFolder;
                    }
                }
                catch
                {
                    return false;
                }
                return (diTracePath.Name != InvalidPath);
            }
        }

        /// <summary>
        /// Passes through the count kept by TraceLevelSet; nothing in this class changes it.
        /// </summary>
        public int InstalledTraceApplication
        {
            get
            {
                return traceLevelSet.InstalledApplicationCount;
            }
        }

        /// <summary>
        /// Creates the directory if needed and adds allow rules to the security descriptor read
        /// from it, so existing entries stay. Administrators and Local System always get a rule,
        /// Network Service only on newer versions, and the configured services group only when one
        /// is set.
        /// </summary>
        private void SetDefaultAccessRights(DirectoryInfo dir)
        {
            if (!dir.Exists)
                dir.Create();

            // The descriptor is read from the folder itself, so rules added below are merged with
            // what it already has before SetAccessControl writes it back.
            DirectorySecurity dirSec = new DirectorySecurity(dir.FullName, AccessControlSections.All);
            SecurityIdentifier users = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
            FileSystemAccessRule rule = GetDefaultAccessRule(users);
            dirSec.AddAccessRule(rule);
            users = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
            rule = GetDefaultAccessRule(users);
            dirSec.AddAccessRule(rule);
            // Accepts version 5.1 and later: 6.1 passes through Major > 5, 5.1 through the second
            // test, and 5.0 is rejected.
            if (System.Environment.OSVersion.Version.Major > 5 || 
                (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor > 0))
            {
                users = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                rule = GetDefaultAccessRule(users);
                dirSec.AddAccessRule(rule);
            }

            // The group is optional; a null SID from a missing or invalid registry value simply
            // skips this rule.
            SecurityIdentifier serviceGroup = GetServicesGroupSID();
            if (serviceGroup != null)
            {
                rule = GetDefaultAccessRule(serviceGroup);
                dirSec.AddAccessRule(rule);
            }

            dir.SetAccessControl(dirSec);
        }

        /// <summary>
        /// Full control that applies to the folder itself and is inherited by subfolders and files,
        /// because of ContainerInherit | ObjectInherit with PropagationFlags.None.
        /// </summary>
        private FileSystemAccessRule GetDefaultAccessRule(IdentityReference identityReference)
        {
            return new FileSystemAccessRule(
                    identityReference,
                    FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None,
                    AccessControlType.Allow);
        }

        /// <summary>
        /// Reads AdminGroupSID from HKLM\SOFTWARE\&lt;oemName&gt;\General\CurrentVersion\Options
        /// and returns null when the key is missing, the value is empty, or any exception occurs,
        /// for example a string that is not a valid SID.
        /// </summary>
        public SecurityIdentifier GetServicesGroupSID()
        {
            try
            {
                string registryKeyName = String.Format(@"SOFTWARE\{0}\General\CurrentVersion\Options", oemName);
                RegistryKey hklmKey = Registry.LocalMachine.OpenSubKey(registryKeyName, false);
                if (hklmKey == null) return null;

                // The default of "" makes a missing value take the same null path as an empty one.
                string servicesSID = hklmKey.GetValue("AdminGroupSID", "").ToString();
                if (string.IsNullOrEmpty(servicesSID)) 
                    return null;
                return new SecurityIdentifier(servicesSID);
            }
            catch { }

            return null;
        }        

        /// <summary>
        /// Raw byte total of the trace folder's top-level files, or 0 when the trace folder is not
        /// valid.
        /// </summary>
        public long GetSumOfFilesTraceFolderLong()
        {
            if (!ValidTraceFolder)
                return 0L;

            return GetSumOfFileLength(diTracePath);
        }

        /// <summary>
        /// Formatted size of the trace folder, or "" when it is not valid.
        /// </summary>
        public string GetSumOfFilesTraceFolder()
        {
            if (!ValidTraceFolder)
                return "";

            return GetSumOfFiles(diTracePath);
        }

        /// <summary>
        /// this will return the path in the right case (upper/lower) compared to the filesystem.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private DirectoryInfo GetNormalizedDirectoryInfo(string path)
        {
            // Empty input gives null, and a directory that does not exist is wrapped unchanged. An
            // existing one of 2 to 260 characters is converted to its short form and back to its
            // long form, which gives the casing stored on disk; for example "C:\PROGRAM
            // FILES\traces\" becomes "C:\Program Files\traces" when that is how the folders are
            // named.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (!Directory.Exists(path))
            {
                return new DirectoryInfo(path);
            }
            // For an existing directory, lengths outside 2..MAX_PATH give null instead of a
            // DirectoryInfo.
            if ((path.Length > MAX_PATH) || (path.Length < 2))
            {
                return null;
            }
            
            StringBuilder builder = new StringBuilder(MAX_PATH);
            // Converting to the short form first makes GetLongPathName rebuild every component
            // from the file system's own entries.
            GetShortPathName(path, builder, (uint) builder.Capacity); // do both to normalize path
            
            StringBuilder str = new StringBuilder(MAX_PATH);
            GetLongPathName(builder.ToString(), str, (uint) str.Capacity);
            
            // Removes one trailing separator, so "C:\Traces\" is stored as "C:\Traces".
            if (str[str.Length - 1] == Path.DirectorySeparatorChar)
            {
                str.Remove((str.Length - 1), 1);
            }
            return new DirectoryInfo(str.ToString());
        
        }

        /// <summary>
        /// Compares two directories for equality after converting to short paths (i.e. 'PROGRA~1' = 'Program Files')
        /// </summary>
        /// <param name="dir1"></param>
        /// <param name="dir2"></param>
        /// <returns></returns>
        public static bool CompareDirectory(string dir1, string dir2)
        {
            // A case-insensitive match of the raw strings returns true at once; for example
            // "C:\Temp" and "c:\temp" are equal without touching the file system.
            if (string.Compare(dir1, dir2, true) == 0)
                return true;
            
            string path1 = dir1;
            string path2 = dir2;

            // Both paths are turned into short form so that "C:\Program Files" and "C:\PROGRA~1"
            // compare equal when that is the short name on disk.
            StringBuilder sb1 = new StringBuilder(MAX_PATH);
            uint len1 = GetShortPathName(dir1, sb1, (uint)sb1.Capacity);
            StringBuilder sb2 = new StringBuilder(MAX_PATH);
            uint len2 = GetShortPathName(dir2, sb2, (uint)sb2.Capacity);
            // Short forms are used only when both conversions succeed, for instance when both
            // paths exist; otherwise both original strings are compared, so the two sides stay in
            // the same form.
            if (len1 > 0 && len2 > 0)
            {
                path1 = sb1.ToString();
                path2 = sb2.ToString();
            }

            // Upper-casing and trimming every trailing separator makes "c:\progra~1\" and
            // "C:\PROGRA~1" equal.
            path1 = path1.ToUpper().TrimEnd(Path.DirectorySeparatorChar);
            path2 = path2.ToUpper().TrimEnd(Path.DirectorySeparatorChar);
            if (path1 == path2)
                return true;
            return false;
        }

        /// <summary>
        /// Adds up lengths of top-level files only, so subfolders are not counted. A missing
        /// directory gives 0, and a FileNotFoundException while reading a length skips that file.
        /// </summary>
        public long GetSumOfFileLength(DirectoryInfo di)
        {
            if (!di.Exists)
                return 0L;

            long sumBytes = 0;
            foreach (FileInfo fi in di.GetFiles())
            {
                try
                {
                    sumBytes += fi.Length;
                }
                catch (FileNotFoundException)
                { }
            }
            return sumBytes;
        }

        /// <summary>
        /// Picks the largest 1024-based unit the total reaches: 3,221,225,472 bytes gives 3.0 in GB
        /// and 5,242,880 bytes gives 5.0 in MB, while anything under 1 MB, including 0, is shown in
        /// KB using the resource format strings.
        /// </summary>
        public string GetSumOfFiles(DirectoryInfo di)
        {
            long sumBytes = GetSumOfFileLength(di);
            if (sumBytes >= 1024 * 1024 * 1024)
            {
                return string.Format(Resources.StringUsedGB, sumBytes / (1024.0 * 1024.0 * 1024.0));
            }
            if (sumBytes >= 1024 * 1024)
            {
                return string.Format(Resources.StringUsedMB, sumBytes / (1024.0 * 1024.0));
            }
            return string.Format(Resources.StringUsedKB, sumBytes / (1024.0));
        }

        /// <summary>
        /// Retrieves the tracing files from the configured folder.
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public string[] GetTraceFiles(DateTime dateBegin, DateTime dateEnd)
        {
            // Top-level *.log and *.log.zip files of the trace folder within the day range, or an
            // empty array when the trace folder is not valid.
            if (!ValidTraceFolder)
                return new string[] { };

            DirectoryInfo diLogFile = new DirectoryInfo(TraceFolder);
            return GetFiles(diLogFile, "*.log", dateBegin, dateEnd, null);
        }

        /// <summary>
        /// Retrieves the provisioning files from the configured folder.
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public IEnumerable<string> GetProvisioningFiles(DateTime dateBegin, DateTime dateEnd)
        {
            // Unlike the other getters, this checks the directory for existence and not
            // ValidTraceFolder. An empty TraceFolder gives an empty list.
            if (string.IsNullOrEmpty(TraceFolder))
                return new List<string>();

            DirectoryInfo diLogFile = new DirectoryInfo(TraceFolder);

            if (!diLogFile.Exists)
                return new List<string>();

            // GetFiles returns an array, which is handed back through the IEnumerable result.
            return GetFiles(diLogFile, "*.cfg", dateBegin, dateEnd, null);
        }

        /// <summary>
        /// Retrieves the wave files from the configured folder.
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public string[] GetWaveFiles(DateTime dateBegin, DateTime dateEnd)
        {
            if (!ValidTraceFolder)
                return new string[] { };

            DirectoryInfo diLogFile = new DirectoryInfo(TraceFolder);
            return GetFiles(diLogFile, "*.wav", dateBegin, dateEnd, null);
        }

        /// <summary>
        /// Retrieves the memory dump files from the configured folder.
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public string[] GetMemoryDumpFiles(DateTime dateBegin, DateTime dateEnd)
        {
            if (!ValidMemoryDumpFolder)
                return new string[] { };

            DirectoryInfo diLogFile = new DirectoryInfo(MemoryDumpFolder);
            return GetFiles(diLogFile, "*.dmp", dateBegin, dateEnd, null);
        }

        /// <summary>
        /// Retrieves the memory minidump files from the configured folder.
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public string[] GetMemoryMinidumpFiles(DateTime dateBegin, DateTime dateEnd)
        {
            // Same *.dmp and *.dmp.zip search as GetMemoryDumpFiles, but keeps only files of at
            // most 1,048,576 bytes.
            if (!ValidMemoryDumpFolder)
                return new string[] { };

            DirectoryInfo diLogFile = new DirectoryInfo(MemoryDumpFolder);
            return GetFiles(diLogFile, "*.dmp", dateBegin, dateEnd, 1 * 1024 * 1024);
        }

        /// <summary>
        /// Retrieves the event trace log files from the configured folder.
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public string[] GetEventTraceLogFiles(DateTime dateBegin, DateTime dateEnd)
        {
            // Top-level *.etl and *.etl.zip trace files within the day range, or an empty array
            // when the trace folder is not valid.
            if (!ValidTraceFolder)
                return new string[] { };

            DirectoryInfo diLogFile = new DirectoryInfo(TraceFolder);
            return GetFiles(diLogFile, "*.etl", dateBegin, dateEnd, null);
        }

        /// <summary>
        /// Retrieves some files in a specific directory
        /// </summary>
        /// <param name="directory"></param>
        private string[] GetFiles(DirectoryInfo directory, string fileExtension, 
            DateTime dateBegin, DateTime dateEnd, long? maxFileSize)
        {
            // Searches only the top level of directory, once for the pattern and once with ".zip"
            // appended, keeping full names of files inside the date range and within the size
            // limit, in search order.
            List<string> backupFilesList = new List<string>();
            DateTime dateTimeBegin;
            DateTime dateTimeEnd;
            // A null limit becomes long.MaxValue, so any size passes.
            long fileSize = (maxFileSize == null) ? long.MaxValue : (long) maxFileSize;

            // If either bound is open, the whole range is opened, so a fixed begin with an open
            // end still returns older files.
            if ((dateBegin == DateTime.MinValue) || (dateEnd == DateTime.MaxValue))
            {
                dateTimeBegin = DateTime.MinValue;
                dateTimeEnd = DateTime.MaxValue;
            }
            else
            {
                // Bounds widen to whole days: a begin on the 5th at 14:00 and an end on the 7th at
                // 09:00 keep files written from the 5th at 00:00 up to just before 23:59:59.999 on
                // the 7th.
                dateTimeBegin = new DateTime(dateBegin.Year, dateBegin.Month, dateBegin.Day, 0, 0, 0, 0);
                dateTimeEnd = new DateTime(dateEnd.Year, dateEnd.Month, dateEnd.Day, 23, 59, 59, 999);
            }

            // Compressed copies are collected too; for example "*.log" is followed by "*.log.zip".
            // An exact file name works as a pattern as well.
            foreach (string fileType in new string[] { fileExtension, fileExtension + ".zip" })
            {
                FileInfo[] fileInfos = directory.GetFiles(fileType, SearchOption.TopDirectoryOnly);
                if (fileInfos.Length > 0)
                {
                    foreach (FileInfo fi in fileInfos)
                    {
                        try
                        {
                            // A file that vanishes before its time or length is read is skipped by
                            // the catch below.
                            if (fi.LastWriteTime >= dateTimeBegin && fi.LastWriteTime < dateTimeEnd && fi.Length <= fileSize)
                            {
                                backupFilesList.Add(fi.FullName);
                            }
                        }
                        catch (FileNotFoundException)
                        { }
                    }
                }
            }

            string[] backupFiles = new string[backupFilesList.Count];
            for (int i = 0; i < backupFilesList.Count; i++)
            {
                backupFiles[i] = backupFilesList[i];
            }

            return backupFiles;
        }

        /// <summary>
        /// Retrieves the .NET debugging files
        /// </summary>
        /// <returns></returns>
        public string[] GetDotNetFiles()
        {
            // Looks for mscordacwks.dll, and a .zip copy of it, in the directory of the running
            // runtime, with no date or size limit.
            DirectoryInfo diLogFile = new DirectoryInfo(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory());
            return GetFiles(diLogFile, "mscordacwks.dll", DateTime.MinValue, DateTime.MaxValue, null);
        }

        /// <summary>
        /// Gets all the files of the trace and memory dump folders that should be zipped during a collect operation
        /// </summary>
        /// <returns></returns>
        public FileInfo[] GetAllTracingFiles()
        {
            // Pairs of pattern and folder. An unset folder returns "", so its rows are skipped;
            // unlike GetFiles, no date filter or ".zip" doubling applies, and the "*.zip" rows
            // pick up every archive in both folders.
            string[,] arrFolderInfo =
            {
                { "*.log",  TraceFolder         },
                { "*.wav",  TraceFolder         },
                { "*.etl",  TraceFolder         },
                { "*.zip",  TraceFolder         },
                { "*.cfg",  TraceFolder         },
                { "*.dmp",  MemoryDumpFolder    },
                { "*.zip",  MemoryDumpFolder    }
            };

            FileInfo[][] arrFileInfoCollection = new FileInfo[arrFolderInfo.GetLength(0)][];
            int totalFiles = 0;

            for (int i = 0; i < arrFolderInfo.GetLength(0); i++)
            {
                string strExtension = arrFolderInfo[i, 0];
                string strFolder = arrFolderInfo[i, 1];

                // Skipped rows, and rows whose folder does not exist, leave a null slot that the
                // merge loop passes over.
                if (!string.IsNullOrEmpty(strExtension) &&
                    !string.IsNullOrEmpty(strFolder))
                {
                    DirectoryInfo diLogFile = new DirectoryInfo(strFolder);
                    if (diLogFile.Exists)
                    {
                        arrFileInfoCollection[i] = diLogFile.GetFiles(strExtension, SearchOption.TopDirectoryOnly);
                        totalFiles += arrFileInfoCollection[i].Length;
                    }
                }
            }

            // totalFiles from the first pass sizes the array exactly, and the second pass copies
            // row by row, so trace-folder files come before dump-folder files, grouped by pattern.
            FileInfo[] arrAllFiles = new FileInfo[totalFiles];
            if (totalFiles > 0)
            {
                int idx = 0;
                for (int i = 0; i < arrFolderInfo.GetLength(0); i++)
                {
                    if (arrFileInfoCollection[i] != null)
                    {
                        for (int j = 0; j < arrFileInfoCollection[i].Length; j++)
                        {
                            arrAllFiles[idx++] = arrFileInfoCollection[i][j];
                        }
                    }
                }
            }

            return arrAllFiles;
        }

        /// <summary>
        /// Save a registry key to a file
        /// </summary>
        /// <param name="file"></param>
        public void SaveRegistryKey(string file)
        {
            // On a 64-bit OS the System folder is used, otherwise SystemX86, which on a 32-bit OS
            // is the same System32 folder.
            string regedit = Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.System : Environment.SpecialFolder.SystemX86);
            regedit = Path.Combine(regedit, "regedit.exe");
            if (!File.Exists(regedit))
            {
                throw new FileNotFoundException(string.Format(TraceTool.Properties.Resources.StringErrorFileNotFound, regedit));
            }

            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                FileName = regedit,
                Arguments = string.Format("/E \"{0}\" \"HKEY_LOCAL_MACHINE\\SOFTWARE\\{1}\"", file, oemName),
                UseShellExecute = false
            };

            Process p = Process.Start(startInfo);
            if (p == null)
            {
                throw new FileNotFoundException(string.Format(TraceTool.Properties.Resources.StringErrorFileNotFound, startInfo.FileName));
            }
            // Waits at most 15 seconds; a non-zero exit code becomes an InvalidProgramException
            // that names regedit and the code.
            p.WaitForExit(15 * 1000);
            if (p.ExitCode != 0)
            {
                throw new InvalidProgramException(string.Format(TraceTool.Properties.Resources.StringErrorProgramError, startInfo.FileName, p.ExitCode));
            }
            // The output file is checked separately from the exit code, and its absence becomes a
            // FileNotFoundException that carries the file name.
            if (!File.Exists(file))
            {
                throw new FileNotFoundException(string.Format(TraceTool.Properties.Resources.StringErrorExportRegistryToFile, file), file);
            }
        }

        /// <summary>
        /// Builds an exception whose message is the framework's default directory-not-found text,
        /// with the path kept as the message of its inner exception.
        /// </summary>
        private DirectoryNotFoundException GetDirectoryNotFoundException(string path)
        {
            string str =  new DirectoryNotFoundException().Message;

            DirectoryNotFoundException dnfe = new DirectoryNotFoundException(path);
            return new DirectoryNotFoundException(str, dnfe);
        }

        /// <summary>
        /// returns installed IpPbx software installation directory.
        /// </summary>
        public static string GetInstallationPathIpPbx()
        {
            // Uses the product's InstallLocation first and falls back to the directory of the
            // fixed component's key path; returns "" when neither gives an existing directory,
            // since Directory.Exists is false for "".
            string pathName = IpPbxConfiguration.GetMsiProductInfoIpPbx(INSTALLPROPERTY.INSTALLLOCATION);
            if (string.IsNullOrEmpty(pathName))
                pathName = GetMsiComponentDir(new Guid("487A3251-7FC1-440C-B273-F9C9CED0CEC5"));

            if (!Directory.Exists(pathName))
                return "";

            return pathName;
        }

        /// <summary>
        /// Returns the Msi ProductInfo for the current IpPbx application
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static string GetMsiProductInfoIpPbx(string property)
        {
            // The fixed GUID is used as a component code to find its owning product; if the
            // component is unknown, Guid.Empty leads to "".
            Guid productCode = GetMsiProductCode(new Guid("487A3251-7FC1-440C-B273-F9C9CED0CEC5"));
            if (productCode == Guid.Empty)
                return "";

            return GetMsiProductInfo(productCode, property);
        }

        private static string GetMsiProductInfo(Guid productCode, string property)
        {
            // MSI takes codes as upper-case braced strings, while Guid.ToString() gives lower case
            // without braces, so the code is rewritten as
            // "{XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}".
            string strPC = "{" + productCode.ToString().ToUpper() + "}";
            StringBuilder val = new StringBuilder();
            int length = 0;
            // The first call, with a length of 0, is used only to learn the size; for a
            // 20-character value it returns ERROR_MORE_DATA and sets length to 20.
            if (MsiGetProductInfo(strPC, property, val, ref length) != (Int32) ProductInfoReturn.ERROR_MORE_DATA)
                return "";

            // The pre-increment gives room for the terminating null, so a 20-character value gets
            // a 21-character buffer and length 21 on input.
            val = new StringBuilder(++length);
            if (MsiGetProductInfo(strPC, property, val, ref length) != (Int32) ProductInfoReturn.ERROR_SUCCESS)
                return "";
            return val.ToString();
        }

        private static Guid GetMsiProductCode(Guid componentCode)
        {
            string strCC = "{" + componentCode.ToString().ToUpper() + "}";
            // 40 characters hold the 38-character braced code plus the null; any non-zero result
            // means no owning product and gives Guid.Empty.
            StringBuilder sb = new StringBuilder(40);
            if (MsiGetProductCode(strCC, sb) != 0)
                return Guid.Empty;
            // The Guid constructor accepts the braced form that the API writes.
            return new Guid(sb.ToString().ToUpper());
        }

        /// <summary>
        /// Retrieves the component path of the IpPbx application
        /// </summary>
        /// <param name="componentGuid"></param>
        /// <returns></returns>
        public static string GetMsiComponentDir(Guid componentGuid)
        {
            // The code is rewritten into the braced upper-case form MSI expects, and len starts at
            // the buffer capacity of MAX_PATH.
            string strCC = "{" + componentGuid.ToString().ToUpper() + "}";
            StringBuilder path = new StringBuilder(MAX_PATH);
            int len = path.Capacity;
            // Only a locally installed component with a non-empty key path counts; every other
            // state gives "".
            if (MsiLocateComponent(strCC, path, ref len) != InstallState.INSTALLSTATE_LOCAL || len == 0)
                return "";

            try
            {
                // The key path names a file, so its parent directory is returned if it exists; any
                // exception, such as a key path that is not a valid file path, gives "".
                FileInfo fi = new FileInfo(path.ToString());
                if (fi.Directory.Exists)
                    return fi.Directory.FullName;
            }
            catch { }
            return "";
        }
    }
}
