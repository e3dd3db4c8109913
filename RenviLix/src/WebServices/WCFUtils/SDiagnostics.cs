/*
 * Gathers per-request diagnostics for the WCF and web services. These are a lazily created request
 * performance counter, trace lines naming the caller's address and identity, the caller's IP
 * address and client version, and a log of web request details with password-like query values
 * masked. HandleException and CreateWebApiFault turn errors into a WebApiFault, and when a web
 * operation context exists they also set the HTTP status code and description of the outgoing
 * response. Most methods read OperationContext.Current or WebOperationContext.Current, so they
 * depend on being called while a request is being served.
 */
using System;
using System.Diagnostics;
using System.Linq;

using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.Net;
using System.ServiceModel.Web;
using IpPbx.Web.Model;
using SWConfigDataSharedLib;
using System.IO;
using System.Text;
using System.IdentityModel;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using System.IdentityModel.Tokens;
using Version = System.Version;

namespace RenviLix.WebServices.WCFUtils
{
    internal class SDiagnostics
    {
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.IpPbxServices, typeof(SDiagnostics));

        #region performance counters

        private static PerformanceCounter ms_CounterRequests;
        private static PerformanceCounter ms_CounterLocalRequests;

        /// <summary>
        /// Lets init run once per process; the remote request counter is checked for null at each
        /// use.
        /// </summary>
        static private bool ms_bInitDone = false;

        static private void init()
        {
            ms_CounterLocalRequests = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.CDSWSLocalRequests,false);
            ms_CounterRequests = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.CDSWSRemoteRequests,false);
            ms_bInitDone = true;
        }

        #endregion

        #region trace

        /// <summary>
        /// Counts every call on the remote request counter, then logs where the call came from, but
        /// only when Info tracing is on. The remote address is read only when the host's first
        /// endpoint uses NetTcpBinding; for any other binding prop stays null and nothing is
        /// logged. noIdentity leaves out ServiceSecurityContext.PrimaryIdentity and prints only the
        /// address and port. ClassTrace's verbose switch chooses between Trace and TraceInfo on the
        /// caller's switch.
        /// </summary>
        static internal void OnCallReceived(STraceInfo cTraceSwitch, String sMethodName, bool noIdentity = false)
        {
            if (!ms_bInitDone)
            {
                init();
            }

            if (ms_CounterRequests != null)
            {
                ms_CounterRequests.Increment();
            }
            if (cTraceSwitch.TraceSwitch.TraceInfo)
            {
                RemoteEndpointMessageProperty prop = null;
                var context = OperationContext.Current;

                if ((OperationContext.Current.Host as ServiceHost).Description.Endpoints.ElementAtOrDefault(0).Binding is NetTcpBinding)
                {
                    prop = context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                }
                if (prop != null)
                {
                    if (noIdentity)
                    {
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            cTraceSwitch.Trace(sMethodName, "Called from {0}:{1}", prop.Address, prop.Port);
                        }
                        else
                        {
                            cTraceSwitch.TraceInfo(sMethodName, "Called from {0}:{1}", prop.Address, prop.Port);
                        }
                    }
                    else
                    {
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            cTraceSwitch.Trace(sMethodName, "Called by {0} from {1}:{2}",
                                context.ServiceSecurityContext.PrimaryIdentity.Name,
                                prop.Address, prop.Port);
                        }
                        else
                        {
                            cTraceSwitch.TraceInfo(sMethodName, "Called by {0} from {1}:{2}",
                                context.ServiceSecurityContext.PrimaryIdentity.Name,
                                prop.Address, prop.Port);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the address source by the binding of the host's first endpoint. NetTcpBinding
        /// and BasicHttpBinding read the remote endpoint property, and NetNamedPipeBinding reports
        /// "localhost". Any other binding, or a missing property, yields an empty string.
        /// </summary>
        static internal string ClientIpAddress()
        {
            if (!ms_bInitDone)
            {
                init();
            }

            var context = OperationContext.Current;
            var serviceHost = (OperationContext.Current.Host as ServiceHost);
            if (serviceHost.Description.Endpoints.ElementAtOrDefault(0).Binding is NetTcpBinding)
            {
                var prop = context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                if (prop != null)
                {
                    return prop.Address;
                }
                return "";
            }
            else
            {
                if (serviceHost.Description.Endpoints.ElementAtOrDefault(0).Binding is BasicHttpBinding)
                {
                    var prop = context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                    if (prop != null)
                    {
                        return prop.Address;
                    }
                    return "";
                }

                if (serviceHost.Description.Endpoints.ElementAtOrDefault(0).Binding is NetNamedPipeBinding)
                {
                    return "localhost";
                }

                return "";
            }
        }

        /// <summary>
        /// Parses the client version carried by the current SServerContext. Version.TryParse needs
        /// at least a major and a minor part, so "4.2.1" gives 4.2.1, while "4", text that is not a
        /// version, or no context at all gives null.
        /// </summary>
        public static Version ClientVersion()
        {
            var ctx = SServerContext.Current;
            if (ctx != null)
            {
                Version result;
                if (Version.TryParse(ctx.ClientVersion, out result))
                {
                    return result;
                }
            }
            return null;
        }

        public static void OnWebMethodInvoked(STraceInfo trace, String methodName)
        {
            // Returns early unless the switch is exactly Verbose, a web operation context exists
            // and the request matched a URI template.
            if (trace.TraceSwitch.Level != TraceLevel.Verbose) { return; }
            var req = WebOperationContext.Current;
            if (req == null) { return; }
            if (req.IncomingRequest.UriTemplateMatch == null) { return; }
            // GetLeftPart(UriPartial.Path) drops the query string, so no parameter values reach
            // this line; they are logged below, with masking.
            trace.TraceVerbose(methodName, "Method: {0}, UserAgent: {1}, Local Path Request Uri: {2}, Original String Request Uri: {3}",
                 req.IncomingRequest.Method, 
                 req.IncomingRequest.UserAgent,
                 req.IncomingRequest.UriTemplateMatch.RequestUri.LocalPath,
                 req.IncomingRequest.UriTemplateMatch.RequestUri.GetLeftPart(UriPartial.Path));
            if (req.IncomingRequest.UriTemplateMatch.QueryParameters != null && req.IncomingRequest.UriTemplateMatch.QueryParameters.HasKeys())
            {
                StringBuilder s = new StringBuilder();
                foreach (String key in req.IncomingRequest.UriTemplateMatch.QueryParameters.AllKeys)
                {
                    // Masks the value of any key that contains "passw" in any case, such as
                    // "Password" or "newPASSWORD"; other keys print their value, each pair on its
                    // own line of the block.
                    if (key.IndexOf("passw", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        s.AppendLine(String.Format("{0}:\t{1}", key, "*****"));
                    }
                    else
                    {
                        s.AppendLine(String.Format("{0}:\t{1}", key, req.IncomingRequest.UriTemplateMatch.QueryParameters[key]));
                    }
                }
                // The block is written at Info level, even though this method only gets this far
                // when the switch is Verbose.
                STrace.WriteBlock(trace, TraceLevel.Info, s.ToString());
            }
        }

        /// <summary>
        /// Both outputs start empty and stay empty when there is no web context or no template
        /// match. userHost comes from the User-Host-Address request header and is null when that
        /// header is absent.
        /// </summary>
        public static void GetWebMethodInfo(out string userAgent, out string userHost)
        {
            var req = WebOperationContext.Current;
            userAgent = string.Empty;
            userHost = string.Empty;
            if (req == null) { return; }
            if (req.IncomingRequest.UriTemplateMatch == null) { return; }

            userAgent = req.IncomingRequest.UserAgent;
            userHost = req.IncomingRequest.Headers["User-Host-Address"];
        }
        #endregion
                        
        /// <summary>
        /// Always returns a fault carrying the exception's type name and message. Without a web
        /// context that is all it sets, and HttpStatusCode keeps its default. With a context, the
        /// response starts as 400 with a description made of the type name and message.
        /// </summary>
        public static WebApiFault HandleException(Exception ex)
        {
            var req = WebOperationContext.Current;
            var wafo = new WebApiFault { ErrorInfo = ex.GetType().Name, ErrorDetails = ex.Message };

            if (req == null)
            {
                return wafo;
            }

            // CR and LF are stripped because an HTTP status description sits on the status line
            // and cannot span lines.
            req.OutgoingResponse.StatusDescription = String.Format("{0}: {1}", ex.GetType().Name, ex.Message).Replace("\r", "").Replace("\n", "");
            req.OutgoingResponse.StatusCode = HttpStatusCode.BadRequest;

            var sae = ex as SSecurityAccessException;
            if (sae != null)
            {
                req.OutgoingResponse.StatusDescription = String.Format("{0}: {1}", sae.ErrorCode.ToString(), ex.Message).Replace("\r", "").Replace("\n", "");
                wafo.HttpStatusReasonPhrase = req.OutgoingResponse.StatusDescription;
                wafo.SecurityErrorCode = sae.ErrorCode.ToString();
                // Unauthorized becomes 401; Forbidden, TooManyAttempts and any other code all
                // become 403.
                switch (sae.ErrorCode)
                {
                    case SSecurityAccessException.AccessErr.Unauthorized:
                        req.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                        break;
                    case SSecurityAccessException.AccessErr.Forbidden:
                        req.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        break;
                    case SSecurityAccessException.AccessErr.TooManyAttempts:
                        req.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        break;
                    default:
                        req.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        break;
                }
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                return wafo;
            }
            // This test also matches subclasses such as ArgumentNullException. ArgumentException
            // and UnauthorizedAccessException both derive from SystemException, so they must be
            // tested before the SystemException branch, which would otherwise map them to 500.
            if (ex is ArgumentException)
            {
                req.OutgoingResponse.StatusCode = HttpStatusCode.BadRequest;
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                return wafo;
            }
            if (ex is UnauthorizedAccessException)
            {
                req.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                wafo.SecurityErrorCode = SSecurityAccessException.AccessErr.Forbidden.ToString();
                // The reason phrase here is still the generic type-and-message text set above.
                wafo.HttpStatusReasonPhrase = req.OutgoingResponse.StatusDescription;
                return wafo;
            }
            var uex = ex as UserDbException;
            if (uex != null)
            {
                req.OutgoingResponse.StatusDescription = String.Format("{0}: {1}", uex.ErrorCode.ToString(), ex.Message).Replace("\r", "").Replace("\n", "");
                wafo.HttpStatusReasonPhrase = req.OutgoingResponse.StatusDescription;
                // Only NotExisting changes the status, to 404; other user database errors keep the
                // earlier 400 but carry their error code in the description.
                if (uex.ErrorCode == UserDbException.Err.NotExisting)
                {
                    req.OutgoingResponse.StatusCode = HttpStatusCode.NotFound;
                }
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                return wafo;
            }
            if (ex is SignatureVerificationFailedException)
            {
                // A signature failure keeps the 400 set above.
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                return wafo;
            }
            if (ex is SecurityTokenExpiredException)
            {
                req.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                return wafo;
            }
            // Any remaining SystemException becomes 500; all other exception types fall through
            // and keep 400.
            if (ex is SystemException)
            {
                req.OutgoingResponse.StatusCode = HttpStatusCode.InternalServerError;
                wafo.HttpStatusCode = req.OutgoingResponse.StatusCode;
                return wafo;
            }
            return wafo;
        }

        /// <summary>
        /// Unlike HandleException, this fault carries the status code and phrase even without a web
        /// context; the response is changed only when a context exists.
        /// </summary>
        public static WebApiFault CreateWebApiFault(HttpStatusCode statusCode, string statusPhrase)
        {
            var req = WebOperationContext.Current;
            var wafo = new WebApiFault();
            wafo.HttpStatusCode = statusCode;
            wafo.HttpStatusReasonPhrase = statusPhrase;
            if (req != null)
            {
                req.OutgoingResponse.StatusCode = statusCode;
                req.OutgoingResponse.StatusDescription = statusPhrase;
            }
            return wafo;
        }
    }
}
