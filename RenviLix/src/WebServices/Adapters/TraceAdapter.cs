/*
 * Adapts the project's STraceInfo tracing to the cloud registration API's ITrace interface,
 * forwarding every call to one STraceInfo chosen at construction. Without an argument it uses a
 * single static STraceInfo for the CloudRegistrationApi module, shared by all adapters built that
 * way.
 */
using System;
using SWConfigDataSharedLib;
using System.Diagnostics;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.WebServices.Adapters
{
    public class TraceAdapter : IpPbx.Cloud.RegistrationApi.Interfaces.ITrace
    {
        static readonly STraceInfo _traceNone = new STraceInfo(TraceModules.CloudRegistrationApi);
        private readonly STraceInfo _traceInfo;

        public TraceAdapter() : this(_traceNone)
        {
            
        }
        public TraceAdapter(STraceInfo trace)
        {
            _traceInfo = trace;
        }

        public void TraceLine(string method, string message)
        {
            _traceInfo.Trace(method, message);
        }
        public void TraceLine(TraceLevel level, string method, string message)
        {
            // TraceLevel.Off, like any other value not listed here, falls to the default case and
            // writes nothing.
            switch (level)
            {
                case TraceLevel.Error:
                    _traceInfo.TraceError(method, message);
                    break;
                case TraceLevel.Warning:
                    _traceInfo.TraceWarning(method, message);
                    break;
                case TraceLevel.Info:
                    _traceInfo.TraceInfo(method, message);
                    break;
                case TraceLevel.Verbose:
                    _traceInfo.TraceVerbose(method, message);
                    break;
                default:
                    break;
            }
        }
        public void TraceBlock(TraceLevel level, string method, string message, string messageBlock)
        {
            STrace.WriteBlock(_traceInfo, level, messageBlock);
        }

        /// <summary>
        /// Writes two entries: first the exception message as a line at the given level, then the
        /// exception itself through STraceInfo.TraceException.
        /// </summary>
        public void TraceException(TraceLevel level, string method, Exception ex)
        {
            TraceLine(level,method,ex.Message);
            _traceInfo.TraceException(level, ex, true);
        }
    }
}
