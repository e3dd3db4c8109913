/*
 * Returns the receive timeout of the current WCF service host, read from its first endpoint's
 * binding, or the shared TCP default when the host has no endpoints, and traces the value in
 * milliseconds.
 */
using System;

using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;
using System.Runtime.Versioning;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using System.Runtime.Remoting.Messaging;
using IpPbxCDSSharedServiceLib.Services;

namespace RenviLix.WebServices.WCFUtils
{
    class SCommon
    {
        internal static TimeSpan GetServerRequestTimeOut(SWConfigDataSharedLib.Tracing.STraceInfo traceSwitch)
        {
            // Must be called inside a WCF operation hosted by a ServiceHost; otherwise Current or
            // the cast result is null.
            var host = OperationContext.Current.Host as ServiceHost;
            TimeSpan result;
            if (host.Description.Endpoints.Count > 0)
            {
                result = host.Description.Endpoints[0].Binding.ReceiveTimeout;
            }
            else
            {
                result = WCFHosting.tTcpReceiveTimeout;
            }
            traceSwitch.TraceVerbose("GetServerRequestTimeOut", "{0}", result.TotalMilliseconds);

            return result;
        }
    }
}
