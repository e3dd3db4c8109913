/*
 * Authenticates requests to the device provisioning endpoint and stores the resulting principal in
 * message.Properties["Principal"] before handing over to the base ServiceAuthenticationManager.
 * Help pages get an anonymous principal. Otherwise an X-User-Agent header may first replace
 * User-Agent, and the global setting DCF/Provisioning/Auth_Enabled chooses the mode. With
 * authentication off, the device is identified only by the MAC address in its User-Agent. With it
 * on, an HTTP Digest Authorization header is required and verified against the device's MAC
 * address and PIN. Rejections set 401 or 403 on the outgoing response and return an empty policy
 * collection instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.ServiceModel.Channels;
using System.Security.Claims;
using System.Net;
using System.Linq;
using System.ServiceModel.Web;
using IpPbx.DCF.Provisioning.Model.DataAnnotations;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security.HTTPDigest;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Security.WCF
{
    /// <summary>
    ///     Manages authentication for incoming messages based on an HTTP authentication scheme
    ///     defined by http://tools.ietf.org/html/rfc2617. The basic scheme requires clients to send
    ///     a Base64 encoded user name and clear password combination,
    ///     separated by a colon, as an Authorization header, while the digest scheme requires
    ///     an HTTP Authorization header that contains computed digests.
    /// </summary>
    public class DcfProvisioningAuthenticationManager : ServiceAuthenticationManager
    {
        static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.WCFServiceModule,
                                                               typeof(DcfProvisioningAuthenticationManager));

        /// <summary>
        ///     When overridden in a derived class, authenticates a WCF request and returns the authorization policies.
        /// </summary>
        /// <returns>
        ///     Returns a read-only collection of authorization policies.
        /// </returns>
        /// <param name="listenUri">The <see cref="T:System.Uri" /> where the incoming message is received.</param>
        /// <param name="authPolicy">A read-only collection of authoriztion policies to be evaluated.</param>
        /// <param name="message">Request message</param>
        /// <exception cref="T:System.InvalidOperationException" />
        /// <exception cref="T:System.Exception" />
        public override ReadOnlyCollection<IAuthorizationPolicy> Authenticate(
            ReadOnlyCollection<IAuthorizationPolicy> authPolicy, Uri listenUri, ref Message message)
        {
            ClassTrace.TraceInfo("Authenticate", "Headers count: {0}", message.Headers.Count);
            try
            {
                // Everything below reads the HTTP request through WebOperationContext; this
                // exception is caught by the outer handler, logged and rethrown.
                if (WebOperationContext.Current == null)
                {
                    throw new InvalidOperationException("No Web Operation");
                }

                // UriTemplateMatch is null when no template matched, and the null check keeps
                // .Data from being read then; help pages skip every check.
                if (WebOperationContext.Current.IncomingRequest.UriTemplateMatch != null
                    && ("GetHelpPage".Equals(WebOperationContext.Current.IncomingRequest
                                                 .UriTemplateMatch
                                                 .Data)
                        || "GetOperationHelpPage".Equals(WebOperationContext
                                                             .Current
                                                             .IncomingRequest
                                                             .UriTemplateMatch.Data)))
                {
                    message.Properties["Principal"] = new SAnonymousPrincipal();
                    return base.Authenticate(authPolicy, listenUri, ref message);
                }

                WebHeaderCollection header = WebOperationContext.Current.IncomingRequest.Headers;
                // This must run before any MAC address is read from User-Agent, because it may
                // overwrite that header.
                ApplyUserAgentXHeader(header);
                // The default is 1; the `as int?` cast yields null for a non-integer value, so
                // only a stored 0 switches to MAC-only identification and anything else falls
                // through to digest authentication.
                int? authEnabled = new LanvaNex.Datamanager.DMGlobalConfig().ReadGlobalConfigItem(
                    "DCF", "Provisioning", "Auth_Enabled", 1, false) as int?;
                if (authEnabled != null && 0 == authEnabled)
                {
                    ClassTrace.Trace("Http authentication on provisioning endpoint is disabled");
                    string macAddress =
                        GetNormalizedMacAddressFromUserAgent(WebOperationContext.Current);
                    if (string.IsNullOrEmpty(macAddress))
                    {
                        ClassTrace.Trace(
                            "No mac address given in user agent of http request ->  send 403 forbidden!");
                        WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        // An empty policy collection with status 403 ends the request here, and
                        // base.Authenticate is never called.
                        return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                    }

                    try
                    {
                        // An SSecurityException here means the MAC address is not accepted as a
                        // device, which is answered with 403.
                        SPrincipal principal = SLoginManager.VerifyDeviceMacAddress(macAddress);
                        message.Properties["Principal"] = principal;
                        return base.Authenticate(authPolicy, listenUri, ref message);
                    }
                    catch (SSecurityException e)
                    {
                        ClassTrace.TraceError("Verifying mac address failed {0}", e.Message);
                        ClassTrace.TraceException(e, true);
                        WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                    }
                }

                string authorizationHeader = header[HttpRequestHeader.Authorization];
                // A missing header starts the digest challenge: status 401 plus a WWW-Authenticate
                // header built from "DCFProvisioning" and QopAuthentication, so the device can
                // retry with credentials.
                if (string.IsNullOrWhiteSpace(authorizationHeader))
                {
                    ClassTrace.Trace("No authorization header found -> add WWW-Authenticate digest header to response");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                    var digestHeader =
                        new DigestHeaderMacAddress("DCFProvisioning", DigestQop.QopAuthentication);
                    WebOperationContext.Current.OutgoingResponse.Headers.Add(
                        DigestHeader.DigestAuthenticationHeaderName, digestHeader.GetUnauthorizedHeader());
                    return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                }

                // Any other scheme, such as a Basic header, gets a plain 401 without a new
                // challenge; the prefix is compared ignoring case.
                if (!authorizationHeader.StartsWith(DigestHeader.DigestAutorizationHeaderStart,
                                                    StringComparison.OrdinalIgnoreCase))
                {
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                    return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                }

                ClassTrace.Trace(
                    "Digest authorization header found -> authenticate against username and digest nonce");
                try
                {
                    // The request method is passed in because HTTP Digest includes it in the
                    // hashed request data.
                    var digestHeader =
                        new DigestHeaderMacAddress(
                            WebOperationContext.Current.IncomingRequest.Method,
                            authorizationHeader);
                    // A user name that parses as a MAC address takes priority; otherwise the MAC
                    // address comes from User-Agent and may be empty.
                    if (MacAddress.TryParseFromHexString(digestHeader.Username, out string macAddress))
                    {
                        // if the username is given as mac address value-> use it
                        digestHeader.MacAddress = macAddress;
                    }
                    else
                    {
                        ClassTrace.TraceVerbose(
                            "Username in authorization header does not represent mac address -> Take mac address from user agent");
                        string userAgentMacAddress = GetNormalizedMacAddressFromUserAgent(
                            WebOperationContext.Current);
                        digestHeader.MacAddress = userAgentMacAddress;
                    }

                    // Verifies the digest against the device identified by MAC address and its
                    // PIN; a failure raises SSecurityException, which is answered with 401.
                    SPrincipal principal = SLoginManager.VerifyDeviceMacAddressPin(digestHeader);
                    message.Properties["Principal"] = principal;
                }
                catch (SSecurityException e)
                {
                    ClassTrace.TraceError("Digest authentication failed {0}", e.Message);
                    ClassTrace.TraceException(e, true);
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                    return new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>());
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("Authenticate", "Failed: {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw;
            }

            // Only the successful digest path reaches this call; the help-page and MAC-only paths
            // call the base method themselves.
            return base.Authenticate(authPolicy, listenUri, ref message);
        }

        /// <summary>
        /// When X-User-Agent is present and non-empty, it replaces User-Agent in the given
        /// collection; otherwise the headers stay unchanged.
        /// </summary>
        internal static void ApplyUserAgentXHeader(WebHeaderCollection headers)
        {
            string swaggerUserAgent = headers["X-User-Agent"];
            if (string.IsNullOrEmpty(swaggerUserAgent))
            {
                return;
            }

            ClassTrace.TraceVerbose("Authenticate", "Swagger UserAgent: '" + swaggerUserAgent + "'");
            ClassTrace.TraceVerbose("Authenticate",
                                    "Original UserAgent: '" + headers[HttpRequestHeader.UserAgent] + "'");
            headers.Set(HttpRequestHeader.UserAgent, swaggerUserAgent);
            ClassTrace.Trace("Authenticate",
                             "UserAgent set by x-header: '" + headers[HttpRequestHeader.UserAgent] + "'");
        }

        /// <summary>
        /// Expects exactly four space-separated tokens and takes the fourth as the MAC address. For
        /// example, "Vendor Phone 1.0 001122AABBCC" splits into four tokens and "001122AABBCC" is
        /// parsed. Any other count, including one raised by a double space that creates an empty
        /// token, returns string.Empty, as does a token that does not parse.
        /// </summary>
        private static string GetNormalizedMacAddressFromUserAgent(
            WebOperationContext currentWebOperationContext)
        {
            ClassTrace.TraceVerbose("GetNormalizedMacAddressFromUserAgent", "()", string.Empty);
            if (string.IsNullOrEmpty(currentWebOperationContext.IncomingRequest.UserAgent))
            {
                return string.Empty;
            }

            string[] valuePairs =
                    currentWebOperationContext.IncomingRequest.UserAgent.Split(
                    new[] { ' ' });
            if (valuePairs.Length != 4)
            {
                return string.Empty;
            }

            string macAddressStringValue = valuePairs[3].Trim();
            ClassTrace.TraceVerbose("MAC address of user agent is " + macAddressStringValue);
            if (!MacAddress.TryParseFromHexString(macAddressStringValue, out string normalizedMacAddress))
            {
                return string.Empty;
            }

            return normalizedMacAddress;
        }
    }
}
