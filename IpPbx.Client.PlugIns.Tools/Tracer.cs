/*
 * Formats trace messages and hands them to System.Diagnostics.Trace when their level passes one
 * process-wide threshold. Every public method goes through Write, which checks the level and then
 * adds a local time stamp and the level name. The exception variants first build the caller's
 * message and join it to the exception text with " > ".
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace IpPbx.Client.PlugIns.Tools
{
    /// <summary>
    /// Trace output of the plug-ins, through System.Diagnostics.Trace. CurrentTraceLevel holds a
    /// System.Diagnostics.TraceLevel value (Off = 0 ... Verbose = 4); a message is written when its level is at or
    /// below the current level.
    /// </summary>
    public static class Tracer
    {
        /// <summary>
        /// Starts at Warning (2), so Info messages are dropped until a caller raises the level; the
        /// setter accepts any int, so 10 lets everything through and 0 or below drops even errors.
        /// </summary>
        private static int currentTraceLevel = (int)TraceLevel.Warning;

        public static int CurrentTraceLevel
        {
            get { return currentTraceLevel; }
            set { currentTraceLevel = value; }
        }

        public static void TraceInformation(string format, params object[] args)
        {
            Write(TraceLevel.Info, format, args);
        }

        public static void TraceWarning(string format, params object[] args)
        {
            Write(TraceLevel.Warning, format, args);
        }

        public static void TraceError(string format, params object[] args)
        {
            Write(TraceLevel.Error, format, args);
        }

        public static void TraceException(Exception ex, string format, params object[] args)
        {
            Write(TraceLevel.Error, "{0} > {1}", Format(format, args), Describe(ex));
        }

        public static void TraceExceptionAsWarning(Exception ex, string format, params object[] args)
        {
            Write(TraceLevel.Warning, "{0} > {1}", Format(format, args), Describe(ex));
        }

        private static string Describe(Exception ex)
        {
            // A null exception still yields text, so the exception methods do not fail on null.
            return ex == null ? "(no exception)" : string.Format("{0}: {1}\n{2}", ex.GetType(), ex.Message, ex.StackTrace);
        }

        private static string Format(string format, object[] args)
        {
            if (format == null) return string.Empty;
            // With no arguments the text is returned as it is, so literal braces in a plain
            // message never throw.
            if (args == null || args.Length == 0) return format;
            try
            {
                return string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                // A format that does not match its arguments is written raw, and the caller does
                // not fail.
                return format;
            }
        }

        private static void Write(TraceLevel level, string format, params object[] args)
        {
            // With the level at Warning (2), an Info message (3) returns here, while an Error
            // message (1) prints like "14:05:09.123 [Error] text".
            if ((int)level > currentTraceLevel) return;
            var text = string.Format("{0:HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, Format(format, args));
            Trace.WriteLine(text);
        }
    }
}
