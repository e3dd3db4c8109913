using System;
using System.Diagnostics;

namespace SWConfigDataSharedLib.Tracing
{
    /// <summary>
    /// Measures how long a piece of work takes: it starts when it is created, and Stop gives the
    /// time since then. The traced form writes the time to the caller's trace, as a warning when
    /// it took longer than the caller allows, else at verbose level.
    /// </summary>
    public class StopWatch
    {
        private readonly Stopwatch m_Watch = Stopwatch.StartNew();

        /// <summary>The time since the watch was created.</summary>
        public TimeSpan Stop()
        {
            m_Watch.Stop();
            return m_Watch.Elapsed;
        }

        public TimeSpan Stop(STraceInfo trace, string method, TimeSpan warnAbove)
        {
            return Stop(trace, method, warnAbove, null);
        }

        /// <param name="trace">the trace of the measured class</param>
        /// <param name="method">the measured method, written in the line</param>
        /// <param name="warnAbove">longer than this is written as a warning</param>
        /// <param name="info">what was done (e.g. "12 Users"), written after the time; may be null</param>
        public TimeSpan Stop(STraceInfo trace, string method, TimeSpan warnAbove, string info)
        {
            TimeSpan elapsed = Stop();
            TraceLevel level = elapsed > warnAbove ? TraceLevel.Warning : TraceLevel.Verbose;
            string text = string.IsNullOrEmpty(info)
                ? string.Format("took {0} ms", (long)elapsed.TotalMilliseconds)
                : string.Format("took {0} ms ({1})", (long)elapsed.TotalMilliseconds, info);
            if (level == TraceLevel.Warning)
            {
                trace.TraceWarning(method, "{0}, more than {1} ms", text, (long)warnAbove.TotalMilliseconds);
            }
            else
            {
                trace.TraceVerbose(method, "{0}", text);
            }
            return elapsed;
        }
    }
}
