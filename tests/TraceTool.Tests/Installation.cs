/*
 * Builds a throwaway installation for the trace tool tests and tears it down again. The
 * constructor makes a unique temp folder with install, trace and dump subfolders. It writes a
 * service .config whose listener points at the trace folder and writes a component line into the
 * file named by MSI_DATABASE. It also resets the tracing and options keys under HKLM and moves any
 * existing settings file aside. Tests then call Run to start TraceTool.exe under mono and read
 * results back through OpenTracingKey, Switch and the settings file. Dispose must run afterwards
 * to remove the registry tree, restore the saved settings file and delete the temp folder.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace TraceTool.Tests
{
    /// <summary>
    /// A traced product as setup leaves it: the QueueManager's tracing key (log file and dump folder) in the
    /// test registry, the store service's .config with its switches and listener in an installation folder that
    /// the Windows Installer stand-in's database names, and the trace tool's settings file (kept aside and put
    /// back afterwards).
    /// </summary>
    public sealed class Installation : IDisposable
    {
        /// <summary>
        /// Public so tests can refer to the same component ID that the constructor writes into the
        /// MSI_DATABASE file.
        /// </summary>
        public const string ProductComponent = "{487A3251-7FC1-440C-B273-F9C9CED0CEC5}";
        private const string AppKey = @"SOFTWARE\Velvodex\QueueManager";
        private readonly string settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Velvodex", "TraceTool.xml");
        /// <summary>
        /// Null unless a settings file existed at construction; Dispose restores a file only in
        /// that case.
        /// </summary>
        private readonly string settingsBackup;

        public Installation()
        {
            // A fresh GUID in "N" form (32 hex digits, no hyphens) keeps each instance's folder
            // apart, so Dispose can delete the whole tree.
            Root = Path.Combine(Path.GetTempPath(), "tt-" + Guid.NewGuid().ToString("N"));
            InstallFolder = Directory.CreateDirectory(Path.Combine(Root, "install")).FullName;
            TraceFolder = Directory.CreateDirectory(Path.Combine(Root, "traces")).FullName;
            DumpFolder = Directory.CreateDirectory(Path.Combine(Root, "dumps")).FullName;
            File.WriteAllText(Path.Combine(InstallFolder, "IpPbxSrv.exe"), "exe");
            ConfigFile = Path.Combine(InstallFolder, "IpPbxCDSService.exe.config");
            // The module ID switch starts at 4 and CDSWebServices at 1, so tests can see which
            // switches the tool changes or removes. The listener's initializeData names the
            // service and the trace folder, separated by a comma.
            File.WriteAllText(ConfigFile,
                "<configuration><system.diagnostics><switches><add name=\"CDSServiceModuleID\" value=\"4\" /><add name=\"CDSWebServices\" value=\"1\" /></switches>" +
                "<trace><listeners><add name=\"l\" initializeData=\"ConfigDataStoreService, " + TraceFolder + "\" /></listeners></trace></system.diagnostics></configuration>");
            // Overwrites the file that MSI_DATABASE names with one component line:
            // ProductComponent, a second GUID and the path of IpPbxSrv.exe in the install folder.
            // If the variable is unset the path is null and the call throws.
            File.WriteAllText(Environment.GetEnvironmentVariable("MSI_DATABASE"),
                "component " + ProductComponent + " {6F1F4C3A-1D2E-4B5A-9C8D-7E6F5A4B3C2D} " + Path.Combine(InstallFolder, "IpPbxSrv.exe") + "\n");

            // Passing false lets a missing key pass without an exception; clearing leftovers means
            // every test starts from exactly the values set below.
            Registry.LocalMachine.DeleteSubKeyTree(AppKey, false);
            using (RegistryKey tracing = Registry.LocalMachine.CreateSubKey(AppKey + @"\CurrentVersion\Tracing"))
            {
                // Gives the tool known values to replace or delete: an ExpandString log path plus
                // two DWord module levels, QueueMgr 7 and Extra 2.
                tracing.SetValue("LogFile", Path.Combine(TraceFolder, "QueueManager.log"), RegistryValueKind.ExpandString);
                tracing.SetValue("QueueMgr", 7, RegistryValueKind.DWord);
                tracing.SetValue("Extra", 2, RegistryValueKind.DWord);
            }
            using (RegistryKey options = Registry.LocalMachine.CreateSubKey(AppKey + @"\CurrentVersion\Options"))
            {
                options.SetValue("DumpPath", DumpFolder);
            }

            // Ensures the settings folder exists before the backup check below.
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
            // Moving an existing file aside means every test starts without a settings file.
            if (File.Exists(settingsFile))
            {
                settingsBackup = settingsFile + ".test-backup";
                File.Copy(settingsFile, settingsBackup, true);
                File.Delete(settingsFile);
            }
        }

        public string Root { get; private set; }
        public string InstallFolder { get; private set; }
        public string TraceFolder { get; private set; }
        public string DumpFolder { get; private set; }
        public string ConfigFile { get; private set; }

        /// <summary>
        /// The caller owns the returned key and must dispose it; OpenSubKey returns null if the key
        /// is missing.
        /// </summary>
        public RegistryKey OpenTracingKey()
        {
            return Registry.LocalMachine.OpenSubKey(AppKey + @"\CurrentVersion\Tracing");
        }

        /// <summary>
        /// Reloads the .config on every call, so the result reflects what the last Run wrote.
        /// Returns null when no add element has that name; the name is pasted into the XPath as is.
        /// </summary>
        public string Switch(string name)
        {
            System.Xml.XmlDocument config = new System.Xml.XmlDocument();
            config.Load(ConfigFile);
            System.Xml.XmlElement add = (System.Xml.XmlElement)config.SelectSingleNode("/configuration/system.diagnostics/switches/add[@name='" + name + "']");
            return add == null ? null : add.GetAttribute("value");
        }

        /// <summary>
        /// A file in the trace or dump folder, last written the given number of days ago.
        /// </summary>
        public string AddFile(string folder, string name, int daysAgo, string text = "trace line")
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            // Back-dates the file so tests can give it a known age; for example, daysAgo 3 gives a
            // last write time three days before now.
            File.SetLastWriteTime(path, DateTime.Now.AddDays(-daysAgo));
            return path;
        }

        /// <summary>
        /// Runs TraceTool.exe (copied beside the tests with its runtime files) with the arguments, as setup or a
        /// user does; returns its exit code, its output in output.
        /// </summary>
        public int Run(out string output, params string[] args)
        {
            // Expects TraceTool.exe in the same folder as the test assembly.
            string exe = Path.Combine(Path.GetDirectoryName(typeof(Installation).Assembly.Location), "TraceTool.exe");
            // The exe path becomes mono's first argument. Each argument is wrapped in double
            // quotes so that paths with spaces stay one argument.
            System.Text.StringBuilder arguments = new System.Text.StringBuilder("\"" + exe + "\"");
            foreach (string arg in args)
            {
                arguments.Append(" \"").Append(arg).Append('"');
            }
            // The tool is run through mono rather than started directly; redirecting the streams
            // requires UseShellExecute to be false.
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono", arguments.ToString())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
            {
                // Reading stderr asynchronously while stdout is read to the end keeps either pipe
                // from filling and blocking the child. The output is all of stdout followed by
                // stderr, not interleaved.
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Order matters: the settings file the tool wrote is deleted before the backup is moved
        /// back, because File.Move fails if the target exists. File.Delete does nothing when no
        /// settings file was written.
        /// </summary>
        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(AppKey, false);
            File.Delete(settingsFile);
            if (settingsBackup != null)
            {
                File.Move(settingsBackup, settingsFile);
            }
            // Recursively deletes the whole temp tree, including any files added with AddFile.
            Directory.Delete(Root, true);
        }
    }
}
