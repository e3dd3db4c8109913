/*
 * Logging contract with leveled text traces that take arguments, and stream traces tied to a
 * device context.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace IpPbx.DCF.Provisioning.Model
{
    public interface ILog
    {
        void Trace(TraceLevel level, String method, String line, params object[] args);

        void Trace(MemoryStream stream, DeviceContext deviceContext);
    }
}
