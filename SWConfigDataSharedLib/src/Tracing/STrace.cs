using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace SWConfigDataSharedLib.Tracing
{
    /// <summary>
    /// Static side of the tracing. Trace levels come from the switches of the application's
    /// configuration file (&lt;system.diagnostics&gt;&lt;switches&gt;, one per module); the output goes to
    /// the trace listeners configured there. When none is configured, an <see cref="STraceListener"/>
    /// writes to the default trace folder (see <see cref="DefaultTraceFolder"/>).
    /// </summary>
    public static partial class STrace
    {
        /// <summary>Layers that older callers name instead of a module.</summary>
        public enum Layer
        {
            WEBSERVICES,
        }

        /// <summary>Level of a module whose switch is not configured (3 = Info).</summary>
        public const string DefaultSwitchLevel = "3";

        /// <summary>appSettings key that overrides the default trace folder.</summary>
        public const string TraceFolderSetting = "TraceFolder";

        private static readonly object ms_Lock = new object();
        private static readonly Dictionary<string, TraceSwitch> ms_Switches = new Dictionary<string, TraceSwitch>();
        private static bool ms_ListenerChecked;
        private static FileSystemWatcher ms_ConfigWatcher;

        /// <summary>
        /// The default trace folder: the appSettings value "TraceFolder", else
        /// &lt;common application data&gt;/IpPbx/Traces.
        /// </summary>
        public static string DefaultTraceFolder
        {
            get
            {
                string folder = null;
                try
                {
                    folder = ConfigurationManager.AppSettings[TraceFolderSetting];
                }
                catch (ConfigurationErrorsException)
                {
                }
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IpPbx", "Traces");
                }
                return folder;
            }
        }

        /// <summary>The switch of a module (one instance per name, so reloads reach all users).</summary>
        internal static TraceSwitch GetSwitch(string name)
        {
            lock (ms_Lock)
            {
                TraceSwitch traceSwitch;
                if (!ms_Switches.TryGetValue(name, out traceSwitch))
                {
                    traceSwitch = new TraceSwitch(name, name, DefaultSwitchLevel);
                    ms_Switches.Add(name, traceSwitch);
                }
                return traceSwitch;
            }
        }

        /// <summary>
        /// Adds the default trace file listener when the configuration sets up no listener other
        /// than the default one.
        /// </summary>
        internal static void EnsureListener()
        {
            lock (ms_Lock)
            {
                if (ms_ListenerChecked)
                {
                    return;
                }
                ms_ListenerChecked = true;
                foreach (TraceListener listener in System.Diagnostics.Trace.Listeners)
                {
                    if (!(listener is DefaultTraceListener))
                    {
                        return;
                    }
                }
                string name = Process.GetCurrentProcess().ProcessName;
                System.Diagnostics.Trace.Listeners.Add(new STraceListener(name, DefaultTraceFolder));
                System.Diagnostics.Trace.AutoFlush = true;
            }
        }

        /// <summary>Writes one formatted line when <paramref name="condition"/> holds.</summary>
        public static void Trace(bool condition, string category, string method, string format, params object[] args)
        {
            if (!condition)
            {
                return;
            }
            EnsureListener();
            WriteTraceLine(TraceLevel.Info, category, string.Empty, method, STraceInfo.Format(format, args));
        }

        /// <summary>Writes a line of the module without a level check.</summary>
        public static void WriteLine(STraceInfo traceInfo, object line)
        {
            WriteTraceLine(TraceLevel.Info, traceInfo.Category, traceInfo.ClassName, traceInfo.Function, STraceInfo.ToText(line));
        }

        /// <summary>Writes a multi-line text, each line prefixed with "~", when the level is on.</summary>
        public static void WriteBlock(STraceInfo traceInfo, TraceLevel level, string block)
        {
            if (traceInfo == null || block == null || !traceInfo.IsEnabled(level))
            {
                return;
            }
            foreach (string line in block.Replace("\r\n", "\n").Split('\n'))
            {
                System.Diagnostics.Trace.WriteLine("~" + line);
            }
        }

        /// <summary>The name of the calling method.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCurrentMethodName()
        {
            StackFrame frame = new StackFrame(1, false);
            System.Reflection.MethodBase method = frame.GetMethod();
            return method == null ? string.Empty : method.Name;
        }

        /// <summary>The folder of the trace files, or null when no trace file is written.</summary>
        public static DirectoryInfo GetCurrentTraceFolder()
        {
            EnsureListener();
            foreach (TraceListener listener in System.Diagnostics.Trace.Listeners)
            {
                STraceListener fileListener = listener as STraceListener;
                if (fileListener != null)
                {
                    return new DirectoryInfo(fileListener.Folder);
                }
            }
            return null;
        }

        /// <summary>
        /// Watches the application's configuration file and re-reads the trace switches and
        /// listeners when it changes.
        /// </summary>
        public static void InitConfigFileReloader()
        {
            EnsureListener();
            lock (ms_Lock)
            {
                if (ms_ConfigWatcher != null)
                {
                    return;
                }
                string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                if (string.IsNullOrEmpty(configFile) || !File.Exists(configFile))
                {
                    return;
                }
                ms_ConfigWatcher = new FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(configFile)), Path.GetFileName(configFile));
                ms_ConfigWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size;
                ms_ConfigWatcher.Changed += (sender, e) => ReloadConfiguration();
                ms_ConfigWatcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>Re-reads the diagnostics section: switch levels and listeners.</summary>
        public static void ReloadConfiguration()
        {
            ConfigurationManager.RefreshSection("system.diagnostics");
            System.Diagnostics.Trace.Refresh();
            lock (ms_Lock)
            {
                ms_ListenerChecked = false;
            }
            EnsureListener();
        }

        /// <summary>Line format: "dd HH:mm:ss.fff thread LEVEL [category] class.method: text".</summary>
        internal static void WriteTraceLine(TraceLevel level, string category, string className, string method, string text)
        {
            StringBuilder line = new StringBuilder(150);
            line.Append(DateTime.Now.ToString("dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo));
            line.Append(' ').Append(Thread.CurrentThread.ManagedThreadId.ToString("D4", CultureInfo.InvariantCulture));
            line.Append(' ').Append(LevelText(level));
            line.Append(" [").Append(category).Append("] ");
            if (!string.IsNullOrEmpty(className))
            {
                line.Append(className);
                if (!string.IsNullOrEmpty(method))
                {
                    line.Append('.');
                }
            }
            line.Append(method).Append(": ").Append(text);
            System.Diagnostics.Trace.WriteLine(line.ToString());
        }

        private static string LevelText(TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Error: return "*ERR";
                case TraceLevel.Warning: return "WARN";
                case TraceLevel.Info: return "INFO";
                case TraceLevel.Verbose: return "VERB";
                default: return "    ";
            }
        }
    }
}
