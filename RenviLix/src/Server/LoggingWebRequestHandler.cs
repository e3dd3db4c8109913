/*
 * Adds a step to the HttpClient handler pipeline that traces a warning with the request URI and
 * reason phrase for every non-success status code. The response is returned unchanged to the
 * caller. Exceptions thrown by the base handler pass through uncaught.
 */
using SWConfigDataSharedLib.Tracing;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RenviLix.Server
{
    public class LoggingWebRequestHandler : WebRequestHandler
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.ModHttpClient, typeof(LoggingWebRequestHandler));
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);

            if (!response.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("SendAsync", string.Format("Request '{0}' failed with {1} ", request.RequestUri, response.ReasonPhrase));
            }

            return response;
        }
    }
}
