/*
 * Authenticates HTTP calls from the Authorization header. An optional "Bearer " prefix is removed,
 * and the rest must be readable as a JWT. The token's unique_name claim and the raw token produce
 * an SPrincipal, stored in message.Properties["Principal"], and the token's issuer decides which
 * federated principal factory is used. Requests without the header are rejected unless they target
 * a help page, which gets an anonymous principal. Every exception is logged and rethrown to WCF.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.IdentityModel.Tokens.Jwt;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Net;
using System.Security.Claims;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Security.WCF
{
    /// <summary>
    /// The <see cref="WebServiceAuthenticationManager"/> checks for a valid Json Web Token in the Authentication header.
    /// The service supports only a bearer tokens.
    /// The Jwt is issued by the cloud webservice with and the asymmetric jwt is signed with the public key.
    /// The cloud service posess the private key and is able to create the signature.
    /// After JWT validation the security structures are created.
    /// </summary>
    public class WebServiceAuthenticationManager : ServiceAuthenticationManager
    {
        static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.WCFServiceModule, typeof(WebServiceAuthenticationManager));
        public override ReadOnlyCollection<IAuthorizationPolicy> Authenticate(
            ReadOnlyCollection<IAuthorizationPolicy> authPolicy, Uri listenUri, ref Message message)
        {
            ClassTrace.TraceInfo("Authenticate", "Headers count: {0}", message.Headers.Count);
            try
            {
                if (WebOperationContext.Current == null)
                {
                    throw new InvalidOperationException("No Web Operation");
                }

                string authorizationHeader =
                    WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.Authorization];
                if (string.IsNullOrWhiteSpace(authorizationHeader))
                {
                    // Help pages are exempt only when no header is sent; a help request with a
                    // header goes through token handling like any other request.
                    if ("GetHelpPage".Equals(WebOperationContext.Current.IncomingRequest.UriTemplateMatch.Data)
                        || "GetOperationHelpPage".Equals(
                            WebOperationContext.Current.IncomingRequest.UriTemplateMatch.Data))
                    {
                        message.Properties["Principal"] = new SAnonymousPrincipal();
                        return base.Authenticate(authPolicy, listenUri, ref message);
                    }

                    throw new InvalidMessageContractException("No message authorization");
                }

                // For example, "bearer abc.def.ghi" loses its first 7 characters and becomes
                // "abc.def.ghi"; the prefix is matched ignoring case, and a header without a
                // prefix is used whole after trimming.
                if (authorizationHeader.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                {
                    authorizationHeader = authorizationHeader.Substring(7);
                }
                authorizationHeader = authorizationHeader.Trim();

                var cloudToken = new JwtSecurityTokenHandler();
                if(!cloudToken.CanReadToken(authorizationHeader))
                {
                    throw new InvalidMessageContractException("Only Json Web Tokens allowed authorization header");
                }
                var jsonWebToken = (cloudToken.ReadToken(authorizationHeader) as JwtSecurityToken);
                // "unique_name" is the JWT registered claim name for the unique name; username is
                // null when the claim is absent.
                var username = jsonWebToken.Claims.Where(x => x.Type == "unique_name").Select(x => x.Value).FirstOrDefault();

                SPrincipal principal;
                // The issuer is compared exactly and with case: tokens from this one issuer get
                // GetFederatedPowerCloudPrincipal, and all others get GetFederatedPrincipal.
                if(jsonWebToken.Issuer.Equals("PowerCloud.STS"))
                { 
                    principal = SPrincipal.GetFederatedPowerCloudPrincipal(username, authorizationHeader);
                }
                else
                {
                    principal = SPrincipal.GetFederatedPrincipal(username, authorizationHeader);
                }
                message.Properties["Principal"] = principal;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("Authenticate", "Failed: {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw;
            }

            // Reached only after a principal has been stored, since every failure above throws.
            return base.Authenticate(authPolicy, listenUri, ref message);
        }
    }
}
