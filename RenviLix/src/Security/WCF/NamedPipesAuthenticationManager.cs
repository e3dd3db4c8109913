/*
 * Authenticates messages whose token travels in a custom message header rather than in HTTP
 * headers. SCustomHeader.ReadHeader extracts the header data, and its AccessToken must be readable
 * as a JWT. The token's unique-name claim and the raw token then build a federated SPrincipal,
 * which is stored in message.Properties["Principal"]. Any failure is logged, with the user name
 * once it is known, and rethrown, so no principal is set and base.Authenticate is not reached.
 */
using System;
using System.ServiceModel;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.ServiceModel.Channels;
using IpPbx.Cloud.RegistrationApi.Model;
using SWConfigDataSharedLib.Tracing;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using SWConfigDataSharedLib.WCFUtils;
using System.Linq;

namespace RenviLix.Security.WCF
{
    /// <summary>
    /// The <see cref="NamedPipesAuthenticationManager"/> checks for a valid Json Web Token in the custom header.
    /// The service supports only  bearer tokens.
    /// After JWT validation the security structures are created.
    /// </summary>
    public class NamedPipesAuthenticationManager : ServiceAuthenticationManager
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WCFServiceModule, typeof(NamedPipesAuthenticationManager));

        public override ReadOnlyCollection<IAuthorizationPolicy> Authenticate(
            ReadOnlyCollection<IAuthorizationPolicy> authPolicy, Uri listenUri, ref Message message)
        {
            ClassTrace.TraceInfo("Authenticate", "Headers count: {0}", message.Headers.Count);
            string userName = string.Empty;
            try
            {
                SCustomHeaderData operationContext = SCustomHeader.ReadHeader(message);
                // A null result means the message carries no readable custom header.
                if (operationContext == null)
                {
                    throw new InvalidOperationException("No valid Operation context");
                }
                if (String.IsNullOrEmpty(operationContext.AccessToken))
                {
                    throw new InvalidMessageContractException("Missing access token");
                }
                var cloudToken = new JwtSecurityTokenHandler();
                // CanReadToken checks only that the string has JWT form; ReadToken below decodes
                // the token so its claims can be read.
                if (!cloudToken.CanReadToken(operationContext.AccessToken))
                {
                    throw new InvalidMessageContractException("Only Json Web Tokens allowed authorization header");
                }
                    
                // FirstOrDefault yields null when the token has no unique-name claim; userName is
                // the value the catch uses to choose its trace message.
                userName = (cloudToken.ReadToken(operationContext.AccessToken) as JwtSecurityToken)
                    .Claims.Where(x => x.Type == JwtRegisteredClaimNames.UniqueName)
                    .Select(x => x.Value)
                    .FirstOrDefault();
                SPrincipal principal = SPrincipal.GetFederatedPrincipal(userName, operationContext.AccessToken);
                message.Properties["Principal"] = principal;
            }
            catch (Exception e)
            {
                // userName is still empty when the failure happened before the claim was read, and
                // the shorter message is then used.
                if(!string.IsNullOrEmpty(userName))
                {
                    ClassTrace.TraceError("Authenticate", "Authentication of user {0} failed with: {1}", userName, e.Message);
                }
                else
                {
                    ClassTrace.TraceError("Authenticate", "Failed: {0}", e.Message);
                }
                ClassTrace.TraceException(e, true);
                throw;
            }

            return base.Authenticate(authPolicy, listenUri, ref message);
        }
    }
}
