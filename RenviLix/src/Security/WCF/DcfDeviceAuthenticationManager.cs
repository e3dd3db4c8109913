/*
 * Authenticates provisioning devices on incoming WCF web requests by HTTP digest before the
 * service method runs. Help-page requests get an anonymous principal. Other requests may first
 * have their User-Agent replaced by an X-User-Agent header. A missing Authorization header gets a
 * 401 with a digest challenge, and a non-digest header gets a plain 401. A digest header is
 * checked by SLoginManager, and the resulting principal is stored in the message properties for
 * the service to read. A private helper pulls a MAC address from the fourth space-separated token
 * of the User-Agent.
 */
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Collections.Generic;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Security.HTTPDigest;
using IpPbx.DCF.Provisioning.Model.DataAnnotations;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Security.WCF
{
    /// <summary>
    /// Authenticates DCF provisioning devices by HTTP digest authentication.
    /// </summary>
    public class DcfDeviceAuthenticationManager : ServiceAuthenticationManager
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.WEBSERVICE_SVR, typeof(DcfDeviceAuthenticationManager));

        #region Authenticate

        /// <summary>
        /// This method is called prior to the service method being dispatched. It examines the incoming HTTP request and
        /// authenticates the device by its digest authorization header. Without such a header a digest challenge is returned.
        /// </summary>
        /// <param name="authPolicy">Collection of IAuthorizationPolicy objects.</param>
        /// <param name="listenUri">Uri of the incoming message.</param>
        /// <param name="message">The Incoming Message</param>
        /// <returns>A Collection of IAuthorizationPolicy objects.</returns>
        public override ReadOnlyCollection<IAuthorizationPolicy> Authenticate(ReadOnlyCollection<IAuthorizationPolicy> authPolicy, Uri listenUri, ref Message message)
        {
            ClassTrace.TraceInfo(nameof(Authenticate), "Headers count: {0}", message.Headers.Count);
            try
            {
                // Headers and the response status both come from this context; the exception
                // raised here is traced and rethrown by the outer catch.
                if (WebOperationContext.Current == null)
                    throw new InvalidOperationException("No Web Operation");

                var uriTemplateMatch = WebOperationContext.Current.IncomingRequest.UriTemplateMatch;
                // Help-page templates skip digest authentication entirely and run under an
                // anonymous principal.
                if (uriTemplateMatch != null && ("GetHelpPage".Equals(uriTemplateMatch.Data) || "GetOperationHelpPage".Equals(uriTemplateMatch.Data)))
                {
                    message.Properties["Principal"] = new SAnonymousPrincipal();
                    return base.Authenticate(authPolicy, listenUri, ref message);
                }

                var headers = WebOperationContext.Current.IncomingRequest.Headers;

                // Must run before the Authorization header is read so that every later step sees
                // the overridden User-Agent.
                ApplyUserAgentXHeader(headers);

                string authorizationHeader = headers[HttpRequestHeader.Authorization];
                // A null, empty or whitespace-only header counts as missing and triggers the
                // challenge.
                if (string.IsNullOrWhiteSpace(authorizationHeader))
                {
                    ClassTrace.Trace("No authorization header found -> add WWW-Authenticate digest header to response");

                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                    // The unauthorized header text built from the DCFProvisioning string and the
                    // auth qop is sent back so the device can retry with digest credentials.
                    var dh = new DigestHeaderInternal("DCFProvisioning", DigestQop.Auth);
                    WebOperationContext.Current.OutgoingResponse.Headers.Add(DigestHeader.DigestAuthenticationHeaderName, dh.GetUnauthorizedHeader());

                    // Returning an empty policy collection with the 401 status ends the request
                    // here without calling the base implementation.
                    return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                }

                // Any other scheme is rejected with a bare 401 and no new challenge; the prefix
                // test ignores case.
                if (!authorizationHeader.StartsWith(DigestHeader.DigestAutorizationHeaderStart, StringComparison.OrdinalIgnoreCase))
                {
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                    return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                }

                ClassTrace.Trace("Digest authorization header found -> authenticate against username and digest nonce");
                try
                {
                    var dh = new DigestHeaderInternal(WebOperationContext.Current.IncomingRequest.Method, authorizationHeader);
                    // The digest username is used as the device's internal number for the PIN
                    // check.
                    dh.InternalNumber = dh.Username;
                    SPrincipal principal = SLoginManager.VerifyDeviceUserInternalPin(dh);
                    // Service code reads the authenticated principal from this message property.
                    message.Properties["Principal"] = principal;
                }
                catch (SSecurityException e)
                {
                    // Only SSecurityException becomes a 401 response; any other exception reaches
                    // the outer catch and propagates to the caller.
                    ClassTrace.TraceError("Digest authentication failed {0}", e.Message);
                    ClassTrace.TraceException(e, true);

                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;

                    return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(Authenticate), "Failed: {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw;
            }

            // Reached only after a digest header was verified and the principal was stored.
            return base.Authenticate(authPolicy, listenUri, ref message);
        }

        /// <summary>
        /// Overwrites User-Agent in the given header collection with X-User-Agent; an absent or
        /// empty X-User-Agent leaves the headers as they are.
        /// </summary>
        internal static void ApplyUserAgentXHeader(WebHeaderCollection headers)
        {
            string userAgentHeader = headers["X-User-Agent"];
            if (string.IsNullOrEmpty(userAgentHeader))
            {
                return;
            }

            ClassTrace.TraceVerbose(nameof(Authenticate), "Swagger UserAgent: '" + userAgentHeader + "'");
            ClassTrace.TraceVerbose(nameof(Authenticate), "Original UserAgent: '" + headers[HttpRequestHeader.UserAgent] + "'");

            headers.Set(HttpRequestHeader.UserAgent, userAgentHeader);

            ClassTrace.Trace(nameof(Authenticate), "UserAgent set by x-header: '" + headers[HttpRequestHeader.UserAgent] + "'");
        }

        private static string GetNormalizedMacAddressFromUserAgent(WebOperationContext currentWebOperationContext)
        {
            ClassTrace.TraceVerbose(nameof(GetNormalizedMacAddressFromUserAgent), "()", string.Empty);

            if (string.IsNullOrEmpty(currentWebOperationContext.IncomingRequest.UserAgent))
            {
                // no user agent header at all with no user agent prefix
                return string.Empty;
            }

            // Splitting on single spaces means repeated spaces produce empty tokens and change the
            // count; "Dev Model 1.0 001122334455" gives four tokens, with "001122334455" as the
            // candidate.
            var userAgent = currentWebOperationContext.IncomingRequest.UserAgent.Split(' ');

            if (userAgent.Length != 4)
            {
                // needs to have exactly 4 parts otherwise there is no MAC Address
                return string.Empty;
            }

            // A candidate that MacAddress.TryParseFromHexString rejects also yields an empty
            // string.
            string macAddressCandidate = userAgent[3].Trim();
            ClassTrace.TraceVerbose("MAC address of user agent is " + macAddressCandidate);

            // Check MAC formatting
            if (!MacAddress.TryParseFromHexString(macAddressCandidate, out string macAddress))
            {
                // invalid device user agent with invalid MAC address format!
                return string.Empty;
            }

            // Returns the form produced by TryParseFromHexString, not the raw token.
            return macAddress;
        }

        #endregion Authenticate
    }
}
