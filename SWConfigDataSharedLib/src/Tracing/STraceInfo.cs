using System;
using System.Diagnostics;
using System.Globalization;

namespace SWConfigDataSharedLib.Tracing
{
    /// <summary>
    /// Trace context of one class: its module switch, its class name and an optional category.
    /// Lines go to System.Diagnostics.Trace (see <see cref="STrace"/> and <see cref="STraceListener"/>),
    /// written only when the module's switch allows the level.
    /// </summary>
    public partial class STraceInfo
    {
        private readonly TraceSwitch m_TraceSwitch;
        private readonly string m_ClassName;

        public STraceInfo(TraceModules module, Type type)
            : this(STrace.GetSwitch(module.ToString()), type)
        {
        }

        public STraceInfo(TraceModules module)
            : this(STrace.GetSwitch(module.ToString()), string.Empty)
        {
        }

        public STraceInfo(TraceModules module, string className)
            : this(STrace.GetSwitch(module.ToString()), className)
        {
        }

        public STraceInfo(STrace.Layer layer, string className)
            : this(STrace.GetSwitch(layer.ToString()), className)
        {
        }

        public STraceInfo(TraceSwitch traceSwitch, Type type)
            : this(traceSwitch, type == null ? string.Empty : type.Name)
        {
        }

        /// <param name="traceSwitch">the switch of the module</param>
        /// <param name="type">the traced class</param>
        /// <param name="initTracing">true: make sure the trace output is set up (listener from the
        /// application's configuration, else the default trace file)</param>
        public STraceInfo(TraceSwitch traceSwitch, Type type, bool initTracing)
            : this(traceSwitch, type)
        {
            if (initTracing)
            {
                STrace.EnsureListener();
            }
        }

        private STraceInfo(TraceSwitch traceSwitch, string className)
        {
            m_TraceSwitch = traceSwitch ?? STrace.GetSwitch("Default");
            m_ClassName = className ?? string.Empty;
            Category = m_TraceSwitch.DisplayName;
            Function = string.Empty;
            STrace.EnsureListener();
        }

        /// <summary>The switch that decides which levels are written.</summary>
        public TraceSwitch TraceSwitch
        {
            get { return m_TraceSwitch; }
        }

        /// <summary>The category written in each line (the module's name).</summary>
        public string Category { get; set; }

        /// <summary>The current function, used by the one-argument trace forms.</summary>
        public string Function { get; set; }

        public string ClassName
        {
            get { return m_ClassName; }
        }

        #region Level forms

        public void Trace(object message) { Write(TraceLevel.Info, Function, ToText(message)); }
        public void Trace(string format, params object[] args) { Write(TraceLevel.Info, Function, Format(format, args)); }
        public void Trace(string method, string format, params object[] args) { Write(TraceLevel.Info, method, Format(format, args)); }

        /// <summary>Writes that the calling method runs.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TraceInfo() { Write(TraceLevel.Info, CallerName(), "called"); }
        public void TraceInfo(object message) { Write(TraceLevel.Info, Function, ToText(message)); }
        public void TraceInfo(string format, params object[] args) { Write(TraceLevel.Info, Function, Format(format, args)); }
        public void TraceInfo(string method, string format, params object[] args) { Write(TraceLevel.Info, method, Format(format, args)); }

        /// <summary>Writes that the calling method runs.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TraceVerbose() { Write(TraceLevel.Verbose, CallerName(), "called"); }
        public void TraceVerbose(object message) { Write(TraceLevel.Verbose, Function, ToText(message)); }
        public void TraceVerbose(string format, params object[] args) { Write(TraceLevel.Verbose, Function, Format(format, args)); }
        public void TraceVerbose(string method, string format, params object[] args) { Write(TraceLevel.Verbose, method, Format(format, args)); }

        public void TraceWarning(object message) { Write(TraceLevel.Warning, Function, ToText(message)); }
        public void TraceWarning(string format, params object[] args) { Write(TraceLevel.Warning, Function, Format(format, args)); }
        public void TraceWarning(string method, string format, params object[] args) { Write(TraceLevel.Warning, method, Format(format, args)); }

        public void TraceError(object message) { Write(TraceLevel.Error, Function, ToText(message)); }
        public void TraceError(string format, params object[] args) { Write(TraceLevel.Error, Function, Format(format, args)); }
        public void TraceError(string method, string format, params object[] args) { Write(TraceLevel.Error, method, Format(format, args)); }
        public void TraceError(string method, Exception ex) { Write(TraceLevel.Error, method, ex == null ? string.Empty : ex.Message); }

        #endregion

        #region Exceptions

        /// <summary>Writes the exception (type and message, inner exceptions too) as an error.</summary>
        public void TraceException(Exception ex)
        {
            TraceException(TraceLevel.Error, ex, false);
        }

        /// <summary>Writes the exception as an error, with its stack trace when <paramref name="stackTrace"/> is set.</summary>
        public void TraceException(Exception ex, bool stackTrace)
        {
            TraceException(TraceLevel.Error, ex, stackTrace);
        }

        public void TraceException(TraceLevel level, Exception ex, bool stackTrace)
        {
            if (ex == null || !IsEnabled(level))
            {
                return;
            }
            Write(level, Function, DescribeException(ex));
            if (stackTrace && ex.StackTrace != null)
            {
                STrace.WriteBlock(this, level, ex.StackTrace);
            }
        }

        /// <summary>Writes the exception only at verbose level.</summary>
        public void TraceExceptionVerbose(Exception ex)
        {
            TraceException(TraceLevel.Verbose, ex, false);
        }

        public void TraceExceptionVerbose(Exception ex, bool stackTrace)
        {
            TraceException(TraceLevel.Verbose, ex, stackTrace);
        }

        /// <summary>Writes the exception as an error; its stack trace follows only when verbose tracing is on.</summary>
        public void TraceExceptionStackTraceOnVerbose(Exception ex)
        {
            TraceExceptionStackTraceOnVerbose(TraceLevel.Error, ex);
        }

        public void TraceExceptionStackTraceOnVerbose(TraceLevel level, Exception ex)
        {
            TraceException(level, ex, m_TraceSwitch.TraceVerbose);
        }

        #endregion

        /// <summary>Writes <paramref name="line"/> when the switch allows <paramref name="level"/>; <paramref name="indent"/> spaces go before it.</summary>
        public void WriteLineIf(TraceLevel level, int indent, object line)
        {
            Write(level, Function, new string(' ', Math.Max(0, indent)) + ToText(line));
        }

        /// <summary>Writes a multi-line text, each line prefixed with "~", when the level is on.</summary>
        public void WriteBlock(TraceLevel level, string block)
        {
            STrace.WriteBlock(this, level, block);
        }

        public void Flush()
        {
            System.Diagnostics.Trace.Flush();
        }

        public bool IsEnabled(TraceLevel level)
        {
            return level != TraceLevel.Off && m_TraceSwitch.Level >= level;
        }

        internal void Write(TraceLevel level, string method, string text)
        {
            if (!IsEnabled(level))
            {
                return;
            }
            STrace.WriteTraceLine(level, Category, m_ClassName, method, text);
        }

        private static string CallerName()
        {
            System.Reflection.MethodBase method = new StackFrame(2, false).GetMethod();
            return method == null ? string.Empty : method.Name;
        }

        internal static string Format(string format, object[] args)
        {
            if (format == null)
            {
                return string.Empty;
            }
            if (args == null || args.Length == 0)
            {
                return format;
            }
            try
            {
                return string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(", ", Array.ConvertAll(args, a => ToText(a)));
            }
        }

        internal static string ToText(object message)
        {
            return message == null ? string.Empty : message.ToString();
        }

        internal static string DescribeException(Exception ex)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (text.Length > 0)
                {
                    text.Append(" ---> ");
                }
                text.Append(e.GetType().FullName).Append(": ").Append(e.Message);
            }
            return text.ToString();
        }
    }
}
