/*
 * Gathers diagnostic material from the local machine into a zip archive, which is either kept on
 * disk or uploaded through BITS. A caller sets the Add* switches, the date range and the upload
 * options, then calls CreateFiles. CreateFiles appends to two lists the paths of existing files
 * and of files it writes into a temp folder. The caller then calls Upload, which can validate the
 * ticket with a web request, zips every listed file that still exists and, if asked, uploads the
 * archive while polling the job state. Output goes only through the Print and Progress delegates,
 * and exceptions are reported through the error delegate instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using SharpBits.Base;
using TraceTool.Classes;
using TraceTool.Properties;
using TraceTool.WebServiceUpload;
using Xceed.FileSystem;
using Xceed.Zip;

namespace TraceTool.CommandLine
{
    /// <summary>
    /// Collects all traces,... and uploads them
    /// </summary>
    public class CommandLineCollector
    {
        #region Properties (prop)
        /// <summary>
        /// Gets or sets a value indicating whether [cancel background worker].
        /// </summary>
        /// <value><c>true</c> if [cancel background worker]; otherwise, <c>false</c>.</value>
        public bool CancelBackgroundWorker { get; set; }

        /// <summary>
        /// Gets and sets the AddTraces property.
        /// </summary>
        public bool AddTraces { get; set; }

        /// <summary>
        /// Gets and sets the AddDumps property.
        /// </summary>
        public bool AddDumps { get; set; }

        /// <summary>
        /// Gets and sets the AddProductInfo property.
        /// </summary>
        public bool AddProductInfo { get; set; }

        /// <summary>
        /// Gets and sets the AddEventLog property.
        /// </summary>
        public bool AddEventLog { get; set; }

        /// <summary>
        /// Gets and sets the AddSystemInfo property.
        /// </summary>
        public bool AddSystemInfo { get; set; }

        /// <summary>
        /// Gets and sets the AddDatabase property.
        /// </summary>
        public bool AddDatabase { get; set; }

        /// <summary>
        /// Gets and sets the UploadZipFile property.
        /// </summary>
        public bool UploadZipFile { get; set; }

        /// <summary>
        /// Gets and sets the IpPbxUpload property.
        /// </summary>
        public bool IpPbxUpload { get; set; }

        /// <summary>
        /// Gets and sets the URLUpload property.
        /// </summary>
        public bool URLUpload { get; set; }

        /// <summary>
        /// Gets and sets the DateBegin property.
        /// </summary>
        public DateTime DateBegin { get; set; }

        /// <summary>
        /// Gets and sets the DateEnd property.
        /// </summary>
        public DateTime DateEnd { get; set; }

        /// <summary>
        /// Gets and sets the Description property.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets and sets the TicketId property.
        /// </summary>
        public string TicketId { get; set; }

        /// <summary>
        /// Gets and sets the FilePath property.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets and sets the URL property.
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// Gets and sets the FileList-property.
        /// </summary>
        public List<string> FileList
        {
            // Returns a new copy each time, so a caller that adds to the returned list does not
            // change what Upload will zip.
            get { return fileList == null ? new List<string>() : new List<string>(fileList); }
            set
            {
                // Stores the caller's list itself, not a copy, so later changes the caller makes
                // to that list are seen here; null becomes an empty list.
                fileList = value ?? new List<string>();
            }
        }

        /// <summary>
        /// Gets and sets the FileCreatedList-property.
        /// </summary>
        public List<string> FileCreatedList
        {
            get { return fileListCreated == null ? new List<string>() : new List<string>(fileListCreated); }
            set
            {
                fileListCreated = value ?? new List<string>();
            }
        }
        #endregion
        #region Class Internal Variables (var)
        /// <summary>
        /// Paths of every file to put into the archive, in the order CreateFiles found them.
        /// CreateFiles only appends and never clears, so calling it twice lists files twice.
        /// </summary>
        private List<string> fileList;
        /// <summary>
        /// Subset of fileList holding the files this class wrote into the temp folder, as opposed
        /// to product files that are only referenced where they lie.
        /// </summary>
        private List<string> fileListCreated;
        /// <summary>
        /// Set once a polled BITS job has been seen in the Transferring state. DispatchBitsJobState
        /// uses it to tell a failed first connection from a dropout in mid-transfer.
        /// </summary>
        private bool bitsStateTransferringPassed;
        /// <summary>
        /// Output callbacks. Message and error are required, because they are called without null
        /// checks; info and success fall back to the message callback.
        /// </summary>
        private Print delPrintMsg;
        private Print delPrintInfo;
        private Print delPrintSucc;
        private Print delPrintError;
        /// <summary>
        /// Optional progress callback set by SetProgressHandler; every call site checks it for null
        /// first.
        /// </summary>
        private Progress delProgress;
        #endregion
        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineCollector"/> class.
        /// </summary>
        /// <param name="printMsg">The PrintMsg callback function.</param>
        /// <param name="printError">The PrintError callback function.</param>
        /// <param name="printSucc">The PrintSucc callback function.</param>
        /// <param name="printInfo">The printInfo callback function.</param>
        public CommandLineCollector(Print printMsg, Print printError, Print printSucc = null, Print printInfo = null)
        {
            // Both lists start empty, so the FileList and FileCreatedList getters never see null
            // after construction.
            fileList = new List<string>();
            fileListCreated = new List<string>();

            delPrintMsg = printMsg;
            delPrintError = printError;
            // Info and success output go to the plain message callback when no separate handler is
            // given.
            delPrintInfo = printInfo ?? printMsg;
            delPrintSucc = printSucc ?? printMsg;

            // Initialize Properties
            CancelBackgroundWorker = false;
            // By default every kind of material except the database backup is collected, and
            // nothing is uploaded. When UploadZipFile is switched on, IpPbxUpload selects the
            // configured endpoints over a caller-supplied URL.
            AddTraces = true;
            AddDumps = true;
            AddProductInfo = true;
            AddEventLog = true;
            AddSystemInfo = true;
            AddDatabase = false;
            UploadZipFile = false;
            IpPbxUpload = true;
            URLUpload = false;
            // The widest possible date range, so the trace, dump and related file queries are not
            // narrowed unless the caller sets these.
            DateBegin = DateTime.MinValue;
            DateEnd = DateTime.MaxValue;
            Description = string.Empty;
            TicketId = string.Empty;
            FilePath = string.Empty;
            URL = string.Empty;

            // Unlock Zip-Library
            global::Xceed.Zip.Licenser.LicenseKey = @"<XCEED_ZIP_LICENSE_KEY>";
        }
        #endregion

        /// <summary>
        /// Sets ProgressHandler.
        /// </summary>
        /// <param name="del">The del.</param>
        public void SetProgressHandler(Progress del)
        {
            // Replaces any earlier handler; passing null turns progress reporting off.
            delProgress = del;
        }

        /// <summary>
        /// Creates the files.
        /// </summary>
        public void CreateFiles()
        {
            // The outer try only catches failures outside the sections, such as creating the temp
            // folder or building the configuration object. Each collection step below has its own
            // try, so one failing step is reported and the next still runs.
            try
            {
                string strInner;
                // All generated files go into a folder named after the application under the
                // user's temp path. Upload derives the same folder again for its staging
                // directory.
                DirectoryInfo tempDir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Settings.Default.ApplicationName));
                if (!tempDir.Exists)
                {
                    tempDir.Create();
                }

                // Shared by the trace, dump and registry sections below; its lookups are keyed by
                // the configured OEM name.
                IpPbxConfiguration configuration = new IpPbxConfiguration(Settings.Default.OemName);

                // Installer component identifiers used to find install folders. The first locates
                // the product folder (config files, driver console tool), the third the tool's own
                // folder, and the fourth the folder where the database backup is written.
                Guid productGuid = new Guid("{487A3251-7FC1-440C-B273-F9C9CED0CEC5}");
                Guid productCdsGuid = new Guid("{74695EB6-E9FF-49C8-8DB3-A50EC426DD08}");
                Guid traceToolGuid = new Guid("{E99F1CA4-A10B-420E-9E60-F31F7930285F}");
                Guid updaterGuid = new Guid("{1C5F914E-03C0-4730-8540-95FF9A1D5474}");

                try
                {
                    // Trace and dump files are listed where they lie, not copied. The date range
                    // is passed through to the configuration queries, except for the .NET files,
                    // which take no range.
                    if (AddTraces || AddDumps)
                    {
                        // Add files
                        if (AddTraces)
                        {
                            delPrintMsg(Resources.StringProgressAddTraceFiles);
                            fileList.AddRange(configuration.GetTraceFiles(DateBegin, DateEnd));
                            // add some special files
                            fileList.AddRange(configuration.GetProvisioningFiles(DateBegin, DateEnd));
                            fileList.AddRange(configuration.GetWaveFiles(DateBegin, DateEnd));
                            fileList.AddRange(configuration.GetEventTraceLogFiles(DateBegin, DateEnd));
                        }
                        if (AddDumps)
                        {
                            delPrintMsg(Resources.StringProgressAddMemoryDumps);
                            fileList.AddRange(configuration.GetMemoryMinidumpFiles(DateBegin, DateEnd));
                            fileList.AddRange(configuration.GetDotNetFiles());
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // Errors are sent as RTF fragments: the message in bold, then the inner
                    // exception's message on a new line. For example, "Access denied" with inner
                    // "Path busy" becomes {\b Access denied}\line Path busy after escaping.
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                // create the trace tool's system info xml 
                try
                {
                    // Builds an XML report of system data, the user's problem description,
                    // installer data and file version listings, and saves it into the temp folder.
                    delPrintMsg(StringConfigParser.Replace(Resources.StringProgressCreateSysinfo));
                    XmlDocTraceToolSysinfo sysinfoXml = new XmlDocTraceToolSysinfo();
                    sysinfoXml.AddSystemInformation();
                    sysinfoXml.AddProblemDescription(Description);
                    sysinfoXml.AddIpPbxMsiInformation();

                    // File listings are added only for those of the two product components whose
                    // install folder can be resolved; an empty result skips that component.
                    foreach (Guid guid in new[] { productGuid, productCdsGuid })
                    {
                        string strMsiDir = IpPbxConfiguration.GetMsiComponentDir(guid);
                        if (!string.IsNullOrEmpty(strMsiDir))
                        {
                            string strFolder = CheckDbUpdate.RtfLineWriter.Escape(strMsiDir);
                            delPrintMsg(string.Format(Resources.StringProgressAddingDir, strFolder));
                            sysinfoXml.AddFileInformation(strMsiDir);
                        }
                    }

                    // Inside this block a 32-bit process on 64-bit Windows sees the real System32
                    // and not its redirected 32-bit copy, so the driver files listed are the
                    // native ones. The block must stay on one thread, since redirection is per
                    // thread.
                    using (new DisableWow64FsRedirection())
                    {
                        // add all driver files
                        string strSystem = Environment.GetFolderPath(Environment.SpecialFolder.System);
                        string strDrivers = Path.Combine(strSystem, "drivers");

                        if (Directory.Exists(strDrivers))
                        {
                            string strFolder = CheckDbUpdate.RtfLineWriter.Escape(strDrivers);
                            delPrintMsg(string.Format(Resources.StringProgressAddingDir, strFolder));
                            // Only driver files matching the sx2*.sys pattern are listed, not the
                            // whole drivers folder.
                            sysinfoXml.AddFileInformation(strDrivers, @"sx2*.sys");
                        }

                        // product system folder
                        string strTracesSystemData = Path.Combine(strSystem, "Velvodex");
                        if (Directory.Exists(strTracesSystemData))
                        {
                            string strFolder = CheckDbUpdate.RtfLineWriter.Escape(strTracesSystemData);
                            delPrintMsg(string.Format(Resources.StringProgressAddingDir, strFolder));
                            sysinfoXml.AddFileInformation(strTracesSystemData, @"*.*");
                        }
                    }

                    delPrintMsg(Resources.StringProgressAddGacFiles);
                    sysinfoXml.AddFileInformationGAC();

                    // The report is both listed for zipping and marked as created, because it
                    // exists only in the temp folder.
                    string strTtXml = Path.Combine(tempDir.FullName, "TraceToolSysinfo.xml");
                    sysinfoXml.Save(strTtXml);
                    fileList.Add(strTtXml);
                    fileListCreated.Add(strTtXml);
                }
                catch (Exception Ex)
                {
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                try
                {
                    // Add config files 
                    // Product Dir is not always the same. Get it directly from the msi
                    if (AddProductInfo)
                    {
                        delPrintMsg(StringConfigParser.Replace(Resources.StringProgressAddConfigFiles));

                        // Config files are taken from the folder the installer reports for the
                        // product component. If none is reported, this part is skipped silently
                        // and only the tool's own files below are tried.
                        string strMsiDir = IpPbxConfiguration.GetMsiComponentDir(productGuid);
                        if (!string.IsNullOrEmpty(strMsiDir))
                        {
                            DirectoryInfo configDir = new DirectoryInfo(strMsiDir);
                            string strConfiguration;

                            foreach (FileInfo fileInfo in configDir.GetFiles("*.exe.config"))
                            {
                                fileList.Add(fileInfo.FullName);
                            }

                            // wse3policy 
                            foreach (FileInfo fileInfo in configDir.GetFiles("wse3policy*.config"))
                            {
                                // Policy files are copied under an "IpPbx_" prefix into the temp
                                // folder, overwriting any earlier copy, and are tracked as
                                // created. The other config files are referenced in place.
                                string strFile = Path.Combine(tempDir.FullName, "IpPbx_" + fileInfo.Name);
                                fileInfo.CopyTo(strFile, true);
                                fileList.Add(strFile);
                                fileListCreated.Add(strFile);
                            }
                            // Default*.xml 
                            foreach (FileInfo fileInfo in configDir.GetFiles("Default*.xml"))
                            {
                                fileList.Add(fileInfo.FullName);
                            }
                            // RecordingCodecs.xml
                            strConfiguration = Path.Combine(configDir.FullName, "RecordingCodecs.xml");
                            if (File.Exists(strConfiguration))
                            {
                                fileList.Add(strConfiguration);
                            }
                        }

                        // Trace tool
                        strMsiDir = IpPbxConfiguration.GetMsiComponentDir(traceToolGuid);
                        if (!string.IsNullOrEmpty(strMsiDir))
                        {
                            // Each of these two files is added only if it exists in the tool's
                            // install folder.
                            string strFile = Path.Combine(strMsiDir, "license.dat");
                            if (File.Exists(strFile))
                            {
                                fileList.Add(strFile);
                            }
                            strFile = Path.Combine(strMsiDir, "TraceTool.xml");
                            if (File.Exists(strFile))
                            {
                                fileList.Add(strFile);
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                try
                {
                    // add IP-PBX registry key
                    if (AddProductInfo)
                    {
                        delPrintMsg(StringConfigParser.Replace(Resources.StringProgressSaveReg));
                        // The configuration writes its registry key to a .reg file in the temp
                        // folder, which is then tracked like any other generated file.
                        string regFile = Path.Combine(tempDir.FullName, "IpPbxRegistry.reg");
                        configuration.SaveRegistryKey(regFile);
                        fileList.Add(regFile);
                        fileListCreated.Add(regFile);
                    }
                }
                catch (Exception Ex)
                {
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                try
                {
                    // add all event logs
                    if (AddEventLog)
                    {
                        // The OEM-specific log comes first, then the three standard Windows logs.
                        // All four share one try, so a failure on one log (for example missing
                        // rights to Security) skips the logs after it.
                        string[] backup = { Settings.Default.OemEventlogCategory, "Application", "System", "Security" };
                        foreach (string strLogName in backup)
                        {
                            EventLogEx evLog = new EventLogEx(strLogName);
                            delPrintMsg(string.Format(Resources.StringProgressEventlog, evLog.LogDisplayName));
                            string strFile = Path.Combine(tempDir.FullName, strLogName + ".evt");
                            // A leftover backup from an earlier run is removed first so that the
                            // backup call writes a fresh file of the same name.
                            if (File.Exists(strFile))
                            {
                                File.Delete(strFile);
                            }
                            evLog.Backup(strFile);
                            fileList.Add(strFile);
                            fileListCreated.Add(strFile);
                        }
                    }
                }
                catch (Exception Ex)
                {
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                // add the CDS database.
                try
                {
                    if (AddDatabase)
                    {
                        // database backup is stored in Updater directory.
                        string strDir = IpPbxConfiguration.GetMsiComponentDir(updaterGuid);
                        // Without the updater folder there is nowhere to write the backup; the
                        // exception is caught and reported by this section's handler.
                        if (string.IsNullOrEmpty(strDir))
                        {
                            throw new ApplicationException(Resources.StringErrorBackupDirNotFound);
                        }

                        // The backup is first written as TraceTool.dat in the updater folder, then
                        // moved into the temp folder as IpPbxBackup.bak.
                        ZenmeDor.UpdateDACFx.Setup dbConfig = new ZenmeDor.UpdateDACFx.Setup();
                        string dbName = dbConfig.ProductionCDSConnection.DBName;
                        FileInfo bakIn = new FileInfo(Path.Combine(strDir, "TraceTool.dat"));
                        FileInfo bakOut = new FileInfo(Path.Combine(tempDir.FullName, "IpPbxBackup.bak"));
                        delPrintMsg(string.Format(Resources.StringProgressBackup, dbName));
                        dbConfig.backupDatabase(dbName, bakIn.FullName);
                        // The old file is deleted because FileInfo.MoveTo fails when the
                        // destination already exists.
                        if (bakOut.Exists)
                        {
                            bakOut.Delete();
                        }
                        bakIn.MoveTo(bakOut.FullName);
                        fileList.Add(bakOut.FullName);
                        fileListCreated.Add(bakOut.FullName);
                    }
                }
                catch (Exception Ex)
                {
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                // run os system commands
                if (AddSystemInfo)
                {
                    // Each row holds the executable, its arguments and the base name of its log
                    // file. For example, the ipconfig row writes ipconfig.output.log in the temp
                    // folder.
                    string[,] cmdLines =
                    {
                        { "systeminfo.exe", "/FO LIST", "systeminfo" },
                        { "netstat.exe", "-abno", "netstat-ports" },
                        { "netstat.exe", "-se", "netstat-stats" },
                        { "ipconfig.exe", "/all", "ipconfig" },
                        { "route.exe", "PRINT", "route" },
                        { "netsh.exe", "-c firewall show config", "netsh-firewall" },
                        { "w32tm.exe", "/monitor", "w32tm-monitor" },
                        { "w32tm.exe", "/stripchart /computer:pool.ntp.org /samples:3", "w32tm-ntp-offset" }
                    };

                    // GetUpperBound(0) is the last row index (7 for eight rows), hence the
                    // inclusive comparison.
                    for (int idx = 0; idx <= cmdLines.GetUpperBound(0); idx++)
                    {
                        try
                        {
                            string strStartInfo = cmdLines[idx, 0] + " " + cmdLines[idx, 1];
                            string strProgress = string.Format(Resources.StringProgressExternalTool, strStartInfo);
                            delPrintMsg(strProgress);

                            // Output file name comes from the row's third column plus
                            // ".output.log", placed in the temp folder.
                            string outFile = cmdLines[idx, 2] + ".output.log";
                            outFile = Path.Combine(tempDir.FullName, outFile);

                            // create process
                            using (Process p = new Process())
                            {
                                p.StartInfo.FileName = cmdLines[idx, 0];
                                p.StartInfo.Arguments = cmdLines[idx, 1];
                                p.StartInfo.WorkingDirectory = tempDir.FullName;
                                p.StartInfo.CreateNoWindow = true;
                                p.StartInfo.UseShellExecute = false;
                                p.StartInfo.RedirectStandardOutput = true;
                                // Standard output is decoded with code page 850 and not the
                                // default encoding, so the tools' console text is read in that
                                // code page.
                                p.StartInfo.StandardOutputEncoding = Encoding.GetEncoding(850);
                                using (StreamWriter outStream = new StreamWriter(outFile))
                                {
                                    string strHeader = new string('=', 40);
                                    outStream.WriteLine(strHeader);
                                    outStream.WriteLine(strStartInfo);
                                    outStream.WriteLine(strHeader);
                                    outStream.WriteLine();
                                    // The log file starts with a header of 40 '=' characters, the
                                    // command line, another '=' line and a blank line, then the
                                    // tool output.
                                    p.Start();
                                    // Output is read to the end before waiting. This avoids a
                                    // deadlock where the child blocks on a full output pipe while
                                    // this thread blocks in WaitForExit.
                                    outStream.Write(p.StandardOutput.ReadToEnd());
                                    // The wait gives up after 30 seconds but does not stop the
                                    // process; the file is then closed with whatever was read.
                                    p.WaitForExit(30000); // wait 30seconds maximum
                                    outStream.Close();
                                }
                            }

                            fileList.Add(outFile);
                            fileListCreated.Add(outFile);
                        }
                        catch (Exception ex)
                        {
                            // Per-command errors drop the RTF bold markup and turn line breaks
                            // into spaces, giving a single escaped line.
                            string strException = CheckDbUpdate.RtfLineWriter.Escape(ex.Message.Replace("\r\n", " "));
                            delPrintError(strException);
                            // Do not rethrow. Collect other logs, if possible
                        }
                    }
                }

                // SX2DriverCon
                try
                {
                    // The tool is looked up in the product's install folder and run only when
                    // product info is wanted and the executable is present.
                    string sx2driverconExe = Path.Combine(IpPbxConfiguration.GetMsiComponentDir(productGuid), "SX2DriverCon.exe");
                    if (AddProductInfo && File.Exists(sx2driverconExe))
                    {
                        delPrintMsg(StringConfigParser.Replace(Resources.StringProgressAddSx2Files));

                        string[,] args = { 
                            { "check", @"SX2DriverCon-Check.output.log" },
                            { "show full", @"SX2DriverCon-Show.output.log" },
                        };

                        for (int iCount = 0; iCount <= args.GetUpperBound(0); iCount++)
                        {
                            // Each row pairs a tool command with the file the tool writes its
                            // result to; the path is passed to the tool, not captured from its
                            // output.
                            string outFile = Path.Combine(tempDir.FullName, args[iCount, 1]);

                            // create process
                            using (Process p = new Process())
                            {
                                p.StartInfo.FileName = sx2driverconExe;
                                // Builds arguments such as
                                // -o:"<temp>\SX2DriverCon-Check.output.log" check, quoting the
                                // path in case it contains spaces.
                                p.StartInfo.Arguments = string.Format("-o:\"{0}\" {1}", outFile, args[iCount, 0]);
                                p.StartInfo.WorkingDirectory = tempDir.FullName;
                                p.StartInfo.CreateNoWindow = true;
                                p.StartInfo.UseShellExecute = false;

                                p.Start();
                                p.WaitForExit(30000); // wait 30seconds max
                            }

                            // A result file is listed only if the tool actually wrote it within
                            // the wait.
                            if (File.Exists(outFile))
                            {
                                fileList.Add(outFile);
                                fileListCreated.Add(outFile);
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    strInner = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                    if (Ex.InnerException != null)
                    {
                        strInner += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                    }
                    delPrintError(strInner);
                }

                try
                {
                    if (AddSystemInfo)
                    {
                        // msinfo32 is expected under Common Program Files; if it is missing, the
                        // thrown exception is reported by this section's catch.
                        string msInfoExe = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Microsoft Shared\MSInfo\msinfo32.exe");

                        if (!File.Exists(msInfoExe))
                        {
                            throw new ApplicationException(Resources.StringErrorMsInfoNotFound);
                        }

                        string strProgress = string.Format(Resources.StringProgressExternalTool, "msinfo32.exe");
                        delPrintMsg(strProgress);

                        string msInfoResult = @"msinfo32.nfo";

                        ProcessStartInfo psi = new ProcessStartInfo(msInfoExe);
                        psi.WorkingDirectory = tempDir.FullName;
                        // The .nfo name is relative, so the report lands in the working directory,
                        // which is the temp folder.
                        psi.Arguments = "/nfo " + msInfoResult + " /categories +all";
                        psi.UseShellExecute = false;

                        // calculate final result path
                        string strFinalMsInfo = Path.Combine(tempDir.FullName, msInfoResult);

                        // Unlike the other tools, msinfo32 is not waited on directly. The loop
                        // below polls it, because a full report can take minutes.
                        Process msInfoProcess = new Process();
                        msInfoProcess.StartInfo = psi;
                        msInfoProcess.Start();

                        // wait and update ProgressLabel
                        for (int i = 0; i < 60; i++)
                        {
                            // Polls every 5 seconds for at most 60 rounds, so up to 300 seconds in
                            // all. A round that does not break adds a dot to the progress text,
                            // such as "...msinfo32.exe....." after five rounds.
                            Thread.Sleep(5000);
                            if (msInfoProcess.HasExited)
                            {
                                try
                                {
                                    // Opening the report for read and write proves that no process
                                    // still holds it. Only then does the loop end early; otherwise
                                    // the IOException is ignored and polling continues.
                                    File.Open(strFinalMsInfo, FileMode.Open, FileAccess.ReadWrite).Close();
                                    break;
                                }
                                catch (IOException)
                                {
                                    // File is used by another process
                                }
                            }
                            strProgress += ".";
                            delPrintMsg(strProgress);
                        }

                        // If msinfo32 is still running after the last round, its report is not
                        // listed and nothing more is done with the process.
                        if (msInfoProcess.HasExited)
                        {
                            // Elapsed whole seconds since the process started; for example, a tick
                            // difference of 950,000,000 divided by 10,000,000 ticks per second
                            // gives 95.
                            long completionTime = (DateTime.Now.Ticks - msInfoProcess.StartTime.Ticks) / TimeSpan.TicksPerSecond;
                            string strComplete = string.Format(Resources.StringProgressMsInfoComplete, completionTime);
                            delPrintMsg(strComplete);

                            fileList.Add(strFinalMsInfo);
                            fileListCreated.Add(strFinalMsInfo);
                        }
                    }
                }
                catch (Exception Ex)
                {
                    string strException = CheckDbUpdate.RtfLineWriter.Escape(Ex.Message.Replace("\r\n", " "));
                    delPrintError(strException);
                }
                // Reached after every section has run, whether or not any of them reported an
                // error.
                delPrintMsg(Resources.StringProgressDone);
            }
            catch (Exception Ex)
            {
                // Same RTF error format as the sections: bold escaped message, plus the inner
                // message on a new line when present.
                string strError = @"{\b " + CheckDbUpdate.RtfLineWriter.Escape(Ex.Message) + "}";
                if (Ex.InnerException != null)
                {
                    strError += @"\line " + CheckDbUpdate.RtfLineWriter.Escape(Ex.InnerException.Message);
                }
                delPrintError(strError);
            }
        }

        /// <summary>
        /// Runs the uploading.
        /// </summary>
        public void Upload()
        {
            // Any exception from validation, zipping or uploading ends the method at the catch
            // below, and only its message is printed.
            try
            {
                // Web service ticket validation
                if (UploadZipFile)
                {
                    string url = null;
                    // IpPbxUpload wins over URLUpload; if neither is set, url stays null and
                    // validation is skipped although upload was requested.
                    if (IpPbxUpload)
                    {
                        url = Settings.Default.TicketValidationUrl;
                    }
                    else if (URLUpload)
                    {
                        url = Settings.Default.TicketValidationPartnerUrl;
                    }

                    if (!string.IsNullOrEmpty(url))
                    {
                        string strResult;
                        string strDetails;
                        string strProgress = string.Format(Resources.StringProgressValidateTicketId, CheckDbUpdate.RtfLineWriter.Escape(TicketId));
                        delPrintMsg(strProgress);
                        if (delProgress != null)
                        {
                            delProgress(0, 100, 0);
                        }

                        UploadRequest uploadRequest = new UploadRequest { Url = url, Timeout = 20000 };
                        // A failed validation still shows the server's reply, if any, and then
                        // throws. The throw leaves Upload before any archive is created.
                        if (!uploadRequest.RequestUpload(TicketId, out strResult, out strDetails))
                        {
                            if (!string.IsNullOrEmpty(strResult))
                            {
                                string respond = string.Format(Resources.StringProgressResponse, CheckDbUpdate.RtfLineWriter.Escape(strResult));
                                delPrintInfo(respond);
                            }
                            throw new ApplicationException(Resources.StringErrorTicketID);
                        }

                        if (!string.IsNullOrEmpty(strResult))
                        {
                            string respond = string.Format(Resources.StringProgressResponse, CheckDbUpdate.RtfLineWriter.Escape(strResult));
                            delPrintInfo(respond);
                        }
                    }
                }

                // The same temp folder CreateFiles used. It serves as the default output folder
                // and as the parent of the staging folder.
                DirectoryInfo tempDir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Settings.Default.ApplicationName));
                DirectoryInfo defPath = tempDir;
                // When uploading, the archive always goes to the temp folder. Otherwise FilePath
                // is used, falling back to the temp folder when it is empty or the DirectoryInfo
                // constructor rejects it.
                if (!UploadZipFile)
                {
                    try
                    {
                        defPath = FilePath == string.Empty ? tempDir : new DirectoryInfo(FilePath);
                    }
                    catch (Exception)
                    {
                        delPrintError("Path: " + FilePath + " is invalid. Zip file path set to " + tempDir);
                        defPath = tempDir;
                    }
                }

                // If the chosen folder cannot be created, output falls back to the temp folder,
                // which CreateFiles should already have made.
                if (!defPath.Exists)
                {
                    try
                    {
                        defPath.Create();
                    }
                    catch (Exception)
                    {
                        delPrintError("Couldn't create output directory: " + FilePath);
                        defPath = tempDir;
                    }
                }

                // Makes TicketId usable in a file name by turning every character that is not a
                // letter, digit or '-' into '-'. Replace changes every occurrence of that
                // character at once, so "AB/12 x" becomes "AB-12-x". The property itself is
                // changed, not a copy.
                for (int i = 0; i < TicketId.Length; i++)
                {
                    if (!Char.IsLetterOrDigit(TicketId[i]) && (!TicketId[i].Equals('-')))
                    {
                        TicketId = TicketId.Replace(TicketId[i], '-'); // repleace ivalid chars in filename
                    }
                }

                // Timestamp in yyMMdd_HHmmss form, twelve digits with an underscore after the
                // sixth. It makes the name Traces_<ticket>_<timestamp>.zip, with an empty ticket
                // giving Traces__<timestamp>.zip.
                string timestamp = String.Format("{0:yy}{0:MM}{0:dd}_{0:HH}{0:mm}{0:ss}", DateTime.Now);
                string zipFilename = String.Format("Traces_{0}_{1}.zip", TicketId, timestamp);
                FileInfo zipfile = new FileInfo(Path.Combine(defPath.FullName, zipFilename));

                delPrintMsg(Resources.StringProgressCompressFiles);
                // Create a temp-directory
                DirectoryInfo tempPath = new DirectoryInfo(Path.Combine(tempDir.FullName, "zip"));
                // The staging folder is created fresh or emptied of files from an earlier run, so
                // a leftover file of the same name cannot block a copy below.
                if (!tempPath.Exists)
                {
                    tempPath.Create();
                }
                else
                {
                    foreach (FileInfo file in tempPath.GetFiles())
                    {
                        file.Delete();
                    }
                }

                // open the zip archive
                ZipArchive zipArchive = new ZipArchive(new DiskFile(zipfile.FullName));
                // The archive comment records a new random ID, the cleaned ticket, the file name
                // and the creation time.
                zipArchive.Comment = "Archive ID: " + Guid.NewGuid() + Environment.NewLine +
                                        "Ticket ID: " + TicketId + Environment.NewLine +
                                        "Original File Name: " + zipfile.Name + Environment.NewLine +
                                        "Created: " + DateTime.Now;
                delPrintInfo("Created zip file: " + zipfile.FullName);

                // Each existing file moves progress three steps (staged, zipped, staging copy
                // deleted). For example, 4 listed files give a maximum of 12; listed files that no
                // longer exist leave the maximum unreached.
                int iZipFiles = 0;
                long iSizeBefore = 0;
                int iProgressMax = fileList.Count * 3;
                int iProgress = 0;

                // copy files in tempPath
                zipArchive.BeginUpdate();
                // Files are copied into the staging folder before being zipped, and only entries
                // that still exist on disk are used; missing ones are skipped without a message.
                foreach (string file in fileList)
                {
                    FileInfo currentfile = new FileInfo(file);
                    if (currentfile.Exists)
                    {
                        DiskFile tmpFile = new DiskFile(Path.Combine(tempPath.FullName, currentfile.Name));
                        currentfile.CopyTo(tmpFile.FullName);
                        // Clearing read-only lets the staging copy be deleted after zipping;
                        // deleting a read-only file would throw.
                        tmpFile.Attributes = FileAttributes.Normal;    // remove read only attribute
                        if (delProgress != null)
                        {
                            delProgress(0, iProgressMax, ++iProgress);
                        }
                        // add file to zip
                        tmpFile.CopyTo(zipArchive, true);
                        if (delProgress != null)
                        {
                            delProgress(0, iProgressMax, ++iProgress);
                        }
                        iZipFiles++;
                        iSizeBefore += tmpFile.Size;
                        // The staging copy is removed right after use, so two listed files with
                        // the same name do not collide in the staging folder.
                        tmpFile.Delete();
                        if (delProgress != null)
                        {
                            delProgress(0, iProgressMax, ++iProgress);
                        }
                    }
                }

                // Changes started by BeginUpdate are grouped and written out here; only after this
                // is the archive checked on disk.
                zipArchive.EndUpdate();
                // A non-recursive delete, which works because every staged file was already
                // deleted in the loop.
                tempPath.Delete();

                if (!zipfile.Exists)
                {
                    throw new FileNotFoundException(Resources.StringErrorZipNotFound, zipfile.Name);
                }

                long iSizeBeforeKb = iSizeBefore / 1024;
                long iSizeAfterKb = zipfile.Length / 1024;
                // Saving in percent, rounded and never below zero. For example, 1000 KB of input
                // zipped to 250 KB gives 100 - 25 = 75. With nothing zipped it is 0 to avoid
                // dividing by zero.
                double iPercent = (iSizeBefore == 0) ? 0 : Math.Max(0, Math.Round((double)(100f - (100f * zipfile.Length / iSizeBefore))));
                delPrintInfo(String.Format(Resources.StringProgressZipDone, iZipFiles, iSizeBeforeKb, iSizeAfterKb, iPercent));

                // upload by bits filecopy
                if (UploadZipFile)
                {
                    delPrintMsg(String.Format(Resources.StringProgressUploadFile, zipfile.Name));
                    if (delProgress != null)
                    {
                        delProgress(0, 100, 0);
                    }
                    // Same endpoint choice as for validation: the configured upload URL for
                    // IpPbxUpload, otherwise the caller's URL.
                    string url = null;
                    if (IpPbxUpload)
                    {
                        url = Settings.Default.UploadUrl;
                    }
                    else if (URLUpload)
                    {
                        url = URL;
                    }

                    if ((!string.IsNullOrEmpty(url)) && zipfile.Exists)
                    {
                        // An UploadReply job sends the file and receives a server reply, which
                        // DispatchBitsJobState reads once the transfer is done. A minimum retry
                        // delay of 60 seconds is set and only job errors are notified.
                        BitsJob bitsJob = new BitsManager().CreateJob(Settings.Default.ApplicationName, JobType.UploadReply);
                        bitsJob.MinimumRetryDelay = 60; // seconds
                        bitsJob.NotificationFlags = NotificationFlags.JobErrorOccured;
                        bitsJob.OnJobError += BitsJob_OnJobError;

                        try
                        {
                            // Normalises the target so the remote name is the URL plus the zip
                            // name. For example, a base with backslashes and no trailing slash
                            // becomes a slash-separated base ending in "/", followed by
                            // Traces_<ticket>_<timestamp>.zip.
                            url = url.Replace('\\', '/');
                            if (!url.EndsWith("/"))
                            {
                                url += "/";
                            }
                            // Reset before each job so an earlier upload's state cannot affect how
                            // this job's transient errors are handled.
                            bitsStateTransferringPassed = false;
                            bitsJob.Priority = JobPriority.ForeGround;
                            bitsJob.AddFile(new BitsFileInfo(url + zipfile.Name, zipfile.FullName));
                            // The job is created suspended, so nothing is sent until Resume is
                            // called after the file is added.
                            bitsJob.Resume();

                            // Polls the job every 10 ms until the transfer is done. Failure states
                            // throw out of the loop and reach the finally block below.
                            while (!DispatchBitsJobState(bitsJob))
                            {
                                // Cancelling the job makes the next poll see the Cancelled state,
                                // which throws the cancel error.
                                if (CancelBackgroundWorker)
                                {
                                    bitsJob.Cancel();
                                }
                                Thread.Sleep(10);
                            }

                            bitsJob.Complete();
                        }
                        finally
                        {
                            // Runs on success and on failure, so the local archive is always
                            // deleted once an upload has been attempted.
                            bitsJob.Cancel();
                            zipfile.Delete();
                        }
                    }
                }

                delPrintSucc(Resources.StringProgressDone);
            }
            catch (Exception Ex)
            {
                // Only the top-level message is shown here, so the BITS description that
                // BitsException puts into the inner exception is not printed.
                delPrintError(Ex.Message);
            }
        }

        /// <summary>
        /// Maps one polled BITS state to the loop's decision: true means the transfer is finished
        /// and the server reply has been handled, false means keep polling, and a throw ends the
        /// upload.
        /// </summary>
        private bool DispatchBitsJobState(BitsJob job)
        {
            switch (job.State)
            {
                case JobState.Acknowledged:   // 7
                    return false;

                    // jobs in these states can make no further progress, so we throw an 
                    // exception to drop out of the loop.
                case JobState.Cancelled:    // 8
                    // A cancelled job can make no further progress, whether it was cancelled by
                    // the caller through CancelBackgroundWorker or from outside.
                    throw new ApplicationException(Resources.StringErrorCancel);

                case JobState.Connecting:   // 1
                    return false;

                case JobState.Error:    // 4
                    // Permanent job error; the BITS error details become the message and inner
                    // exception.
                    throw BitsException(job.Error);

                case JobState.Queued: // 0
                    return false;

                case JobState.Suspended: // 3
                    return false;

                case JobState.Transferred:   // 6
                    {
                        // Reports success, then acknowledges the job so the server reply file
                        // becomes available to read.
                        delPrintSucc(Resources.StringProgressUploadDone);

                        job.Complete();
                        // The reply text has its line breaks turned into spaces and is shown as
                        // one escaped line; the reply file is then deleted.
                        if (File.Exists(job.ReplyFileName))
                        {
                            using (StreamReader streamReader = File.OpenText(job.ReplyFileName))
                            {
                                string strRespone = streamReader.ReadToEnd();
                                streamReader.Close();
                                if (!string.IsNullOrEmpty(strRespone))
                                {
                                    strRespone = strRespone.Replace(Environment.NewLine, " ");
                                    strRespone = string.Format(Resources.StringProgressResponse, CheckDbUpdate.RtfLineWriter.Escape(strRespone));
                                    delPrintInfo(strRespone);
                                }
                            }
                            File.Delete(job.ReplyFileName);
                        }

                        return true;
                    }

                case JobState.Transferring:   // 2

                    // BITS will update job.Progress automatically, but not call 
                    // BitsJob's OnJobModification event when it does, even 
                    // when NotificationFlags is set to NotifyOnJobModification.
                    // That's why we check job.Progress.BytesTransferred here.
                    bitsStateTransferringPassed = true;
                    // Progress is reported in tenths of a percent on a 0 to 1000 scale. For
                    // example, 250 of 1000 bytes gives 0.25 * 1000 = 250.
                    double result = Convert.ToDouble(job.Progress.BytesTransferred) / Convert.ToDouble(job.Progress.BytesTotal) * 1000;
                    if (delProgress != null)
                    {
                        delProgress(0, 1000, Convert.ToInt32(result));
                    }
                    return false;

                case JobState.TransientError: // 5
                    // A transient error before any data moved means the first connection failed,
                    // so the upload is abandoned instead of retried.
                    if (!bitsStateTransferringPassed)
                    {
                        throw new ApplicationException(Resources.StringErrorConnect);
                    }
                    // Note: when connection to the BITS server cannot be established,
                    // the job enters the TRANSIENT_ERROR state, from where it will retry
                    // the connection. Most client code will want to implement a similar
                    // mechanism where the network is compromised (for example in the case 
                    // of a wifi network dropout). Our code below sleeps for 10 seconds, 
                    // then resumes the job, executing the same action that we would have
                    // taken had we been trapped in the CONNECTING state in the loop above.

                    delPrintMsg(Resources.StringProgressWarningTransient);
                    // After data has moved, a transient error is treated as a dropout: wait 10
                    // seconds, then resume the job. This blocks the polling thread during the
                    // wait.
                    Thread.Sleep(10000);    // sleep for 10 seconds
                    delPrintMsg(Resources.StringProgressReconnect);
                    job.Resume();
                    return false;

                // Any other state keeps the loop polling.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Registered for job error notifications; it turns the BITS error into the same exception
        /// as the Error state.
        /// </summary>
        public void BitsJob_OnJobError(object sender, JobErrorNotificationEventArgs e)
        {
            throw BitsException(e.Error);
        }

        /// <summary>
        /// Builds the exception for a BITS failure. With no error object a generic message is used;
        /// otherwise the message holds the context description and error code, and the error
        /// description, with line breaks removed, becomes the inner exception when not empty.
        /// </summary>
        private ApplicationException BitsException(BitsError error)
        {
            ApplicationException ex;
            string strError = null;
            string strInfo = null;
            if (error == null)
            {
                strError = Resources.StringErrorBits;
            }
            else
            {
                strError = string.Format(Resources.StringErrorBitsUpload, error.ContextDescription.Replace(Environment.NewLine, ""), error.ErrorCode);
                strInfo = error.Description.Replace(Environment.NewLine, "");
            }
            if (string.IsNullOrEmpty(strInfo))
            {
                ex = new ApplicationException(strError);
            }
            else
            {
                ex = new ApplicationException(strError, new ApplicationException(strInfo));
            }
            return ex;
        }

        #region Class Internal Functions (func)
        /// <summary>
        /// Class which allows to disable filesystem redirection for 32-bit processes
        /// that run on 64-bit systems.
        /// </summary>
        private class DisableWow64FsRedirection : IDisposable
        {
            /// <summary>
            /// Holds the value returned by the disable call. Non-zero means redirection was turned
            /// off here and must be restored in Dispose.
            /// </summary>
            private IntPtr ptrFsRedirection = IntPtr.Zero;

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

            [DllImport("kernel32.dll", SetLastError = true)]
            static extern bool IsWow64Process([In] IntPtr hProcess, out bool lpSystemInfo);

            public DisableWow64FsRedirection()
            {
                // Redirection is only turned off when the process runs under WOW64. A native
                // 64-bit process leaves the pointer at zero, so Dispose has nothing to undo.
                bool isWow64 = false;
                // Either failing call throws a Win32Exception carrying the last Windows error,
                // since the imports set SetLastError.
                if (!IsWow64Process(Process.GetCurrentProcess().Handle, out isWow64))
                {
                    throw new Win32Exception();
                }
                if (isWow64 && !Wow64DisableWow64FsRedirection(ref ptrFsRedirection))
                {
                    throw new Win32Exception();
                }
            }

            /// <summary>
            /// Reports whether this instance turned redirection off, judged only by the stored
            /// value being non-zero.
            /// </summary>
            public bool IsWow64RedirectionDisabled
            {
                get { return ptrFsRedirection != IntPtr.Zero; }
            }

            /// <summary>
            /// Restores redirection once and clears the stored value, so a second Dispose does
            /// nothing.
            /// </summary>
            public void Dispose()
            {
                if (ptrFsRedirection != IntPtr.Zero)
                {
                    Wow64RevertWow64FsRedirection(ptrFsRedirection);
                    ptrFsRedirection = IntPtr.Zero;
                }
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Print messages to screen (Shell or GUI)
        /// </summary>
        public delegate void Print(string message);

        /// <summary>
        /// Return Progress
        /// </summary>
        public delegate void Progress(int min, int max, int current);
        #endregion
    }
}
