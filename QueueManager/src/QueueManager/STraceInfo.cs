using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using Microsoft.Win32;

namespace QueueManager
{
    /// <summary>
    /// Holds the trace context (module, class and current function) of a component.
    /// Objects of this class are passed to STrace, which writes the trace output
    /// depending on the configured trace level.
    /// 
    /// Usage:
    /// STraceInfo ti = new STraceInfo(TraceModules.QueueMgr, "ClassName");
    /// ti.Function = "MethodName";
    /// ti.TraceInfo("informational");
    /// </summary>
    public class STraceInfo
    {
        protected TraceModules module;                                           // module ( see above )
        protected String function;                                               // function, written in traces
        protected String classType;                                              // class, written in traces
    
        /// <summary>
        /// Function starts empty, so traces written before a method sets it show only "ClassName.".
        /// </summary>
        public STraceInfo(TraceModules module, System.String type)
        {
            this.module = module; // just assign if, no conditions check since is valid after Enumaration
            classType = type;

            function = "";
        }

        public TraceModules Module        // module ( message "channel" )
        {
            get { return module; }
            set { module = value; }         // just assign if, no conditions check since is valid after Enumeration
        }
        /// <summary>
        /// Write-only properties; the values are read back only through getFunctionTrace.
        /// </summary>
        public String ClassType                       // class, will be shown in the trace messages
        {
            set { classType = value; }
        }
        public String Function                        // function, will be shown in the trace messages
        {
            set { function = value; }
        }
        /// <summary>
        /// Prefix written in trace lines, for example "SQueue.AddCall".
        /// </summary>
        public String getFunctionTrace()
        {
            return classType + "." + function;
        }

        public void WriteLineIf(TraceLevel level, Object line)
        {
            STrace.WriteLineIf(this, level, line);
        }

        public void WriteIf(TraceLevel level, Object line)
        {
            STrace.WriteIf(this, level, line);
        }

        /// <summary>
        /// Each wrapper fixes the level passed to STrace.WriteLineIf, which filters against the
        /// configured trace level.
        /// </summary>
        public void TraceError(Object line)
        {
            STrace.WriteLineIf(this, TraceLevel.Error, line);
        }
        public void TraceWarning(Object line)
        {
            STrace.WriteLineIf(this, TraceLevel.Warning, line);
        }
        public void TraceInfo(Object line)
        {
            STrace.WriteLineIf(this, TraceLevel.Info, line);
        }
        public void TraceVerbose(Object line)
        {
            STrace.WriteLineIf(this, TraceLevel.Verbose, line);
        }
        public void TraceException(Exception ex)
        {
            STrace.TraceException(this, ex);
        }

        public void TraceException(Exception ex, bool TraceStack)
        {
            STrace.TraceException(this, ex, TraceStack);
        }

        /// <summary>
        /// Flushes all System.Diagnostics.Trace listeners, not only this module's output.
        /// </summary>
        public void Flush()
        {
            Trace.Flush();
        }
    }
}
