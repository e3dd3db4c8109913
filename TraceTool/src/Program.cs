using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using TraceTool.Classes;
using TraceTool.CommandLine;
using TraceTool.Properties;

namespace TraceTool
{
    /// <summary>
    /// Start of the trace tool. Without arguments it opens the main window (one instance at a time).
    /// The command line (what setup and the scheduled clean-up run):
    ///   /init          creates the tool's settings, or applies the trace and dump folders kept there
    ///   /default       applies the default trace levels
    ///   /load FILE     applies the trace levels of FILE
    ///   /installTask   creates the daily clean-up task
    ///   /cleanup       deletes the trace and dump files beyond the clean-up limit
    ///   /collect       collects traces, dumps and system information into a zip and uploads it; the
    ///                  collector's properties are its switches: /TicketId:ID /UploadZipFile /FilePath:DIR
    ///                  /DateBegin:DATE /DateEnd:DATE /Description:TEXT /AddDatabase /AddDumps:false ...
    ///   /silent        shows nothing: the exit code tells (0 done, 1 no administrator rights, 2 an
    ///                  error, written to the event log)
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length > 0)
            {
                return RunCommandLine(new List<string>(args));
            }

            SingleApplicationInstance instance = null;
            try
            {
                instance = new SingleApplicationInstance();
            }
            catch (PlatformNotSupportedException)
            {
                // Mono can't secure a named mutex: there the tool runs without the guard.
            }
            if (instance != null && !instance.IsSingleApplicationInstance)
            {
                return 0;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
            GC.KeepAlive(instance);
            return 0;
        }

        private static int RunCommandLine(List<string> args)
        {
            bool silent = HasSwitch(args, "/silent");
            try
            {
                if ((HasSwitch(args, "/init") || HasSwitch(args, "/default") || HasSwitch(args, "/load") || HasSwitch(args, "/installTask"))
                    && !new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    Report(silent, "The trace tool needs administrator rights.", EventLogEntryType.Warning);
                    return 1;
                }

                List<string> done = new List<string>();
                if (HasSwitch(args, "/init"))
                {
                    Init();
                }
                if (HasSwitch(args, "/default"))
                {
                    new TraceTool.Classes.TraceLevel().ResetToDefault();
                    done.Add(Resources.StringInfoSetDefaultTraceLevel);
                }
                int load = args.FindIndex(arg => string.Equals(arg, "/load", StringComparison.OrdinalIgnoreCase));
                if (load >= 0)
                {
                    if (load + 1 >= args.Count)
                    {
                        throw new ApplicationException(Resources.StringErrorNoCustomTraceFile);
                    }
                    string name = new TraceTool.Classes.TraceLevel().Load(args[load + 1]);
                    done.Add(string.Format(Resources.StringInfoTraveLevelLoaded, name));
                }
                if (HasSwitch(args, "/installTask"))
                {
                    new AutoCleanUp().InstallTask();
                }
                if (HasSwitch(args, "/cleanup"))
                {
                    foreach (string file in new AutoCleanUp().CleanUp())
                    {
                        Console.WriteLine(file);
                    }
                }
                if (HasSwitch(args, "/collect"))
                {
                    return Collect(args);
                }

                foreach (string message in done)
                {
                    Console.WriteLine(message);
                }
                if (!silent && done.Count > 0)
                {
                    MessageBox.Show(string.Join(Environment.NewLine, done), Settings.Default.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Report(silent, ex.ToString(), EventLogEntryType.Error);
                return 2;
            }
        }

        /// <summary>
        /// Creates the settings file (and its folder) on the first run; later runs give the traced
        /// applications back the trace and dump folders the user chose.
        /// </summary>
        private static void Init()
        {
            TraceToolSettings traceToolSettings = new TraceToolSettings();
            if (!traceToolSettings.Exists)
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Settings.Default.OemName));
                traceToolSettings.Save();
                return;
            }
            IpPbxConfiguration configuration = new IpPbxConfiguration(Settings.Default.OemName);
            if (!string.IsNullOrEmpty(traceToolSettings.TraceFolder))
            {
                configuration.TraceFolder = traceToolSettings.TraceFolder;
            }
            if (!string.IsNullOrEmpty(traceToolSettings.MemoryDumpFolder))
            {
                configuration.MemoryDumpFolder = traceToolSettings.MemoryDumpFolder;
            }
        }

        /// <summary>
        /// Runs the command-line collector: its files, the zip, and the upload if asked. Exit code 2
        /// when the zip or the upload failed.
        /// </summary>
        private static int Collect(List<string> args)
        {
            bool packing = false;
            bool failed = false;
            CommandLineCollector collect = new CommandLineCollector(Console.WriteLine, delegate(string message)
            {
                failed |= packing;
                Console.Error.WriteLine(message);
            });
            foreach (string arg in args)
            {
                string[] parts = arg.TrimStart('/').Split(new[] { ':' }, 2);
                PropertyInfo property = typeof(CommandLineCollector).GetProperty(parts[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (!arg.StartsWith("/") || property == null || !property.CanWrite || property.PropertyType == typeof(List<string>))
                {
                    continue;
                }
                // A switch without a value sets a flag.
                string value = parts.Length > 1 ? parts[1] : bool.TrueString;
                property.SetValue(collect, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            }

            collect.CreateFiles();
            packing = true;
            collect.Upload();

            foreach (string file in collect.FileCreatedList)
            {
                File.Delete(file);
            }
            return failed ? 2 : 0;
        }

        private static bool HasSwitch(List<string> args, string name)
        {
            return args.Exists(arg => string.Equals(arg, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void Report(bool silent, string message, EventLogEntryType type)
        {
            Console.Error.WriteLine(message);
            if (!silent)
            {
                MessageBox.Show(message, Settings.Default.ApplicationName, MessageBoxButtons.OK, type == EventLogEntryType.Error ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
                return;
            }
            try
            {
                EventLog.WriteEntry(Settings.Default.ApplicationName, message, type);
            }
            catch (Exception)
            {
                // no event log or no right to add the source
            }
        }
    }
}
