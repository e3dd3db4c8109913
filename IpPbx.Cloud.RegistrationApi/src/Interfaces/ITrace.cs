using System;
using System.Diagnostics;

namespace IpPbx.Cloud.RegistrationApi.Interfaces {
    /// <summary>Tracing of the registration API, supplied by the host (e.g. into its trace switches).</summary>
    public interface ITrace {
        void TraceLine(string method, string message);
        void TraceLine(TraceLevel level, string method, string message);
        void TraceBlock(TraceLevel level, string method, string message, string messageBlock);
        void TraceException(TraceLevel level, string method, Exception ex);
    }
}
