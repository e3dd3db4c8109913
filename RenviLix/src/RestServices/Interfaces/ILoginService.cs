/*
 * Defines the WCF REST contract for sign-in and public service information: token acquisition,
 * token refresh, tenant lookup, password changes and resets, version queries, system health and
 * tenant feature licenses. Tokens can be acquired in one step through AcquireToken. They can also
 * be acquired in two steps: AcquireFirstFactorToken yields a first-factor result, and
 * AcquireTokenByTwoFactors completes it. Credential objects travel as JSON POST bodies, while
 * RefreshToken takes its token from the query string.
 */
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Web.Model;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface ILoginService
    {
        [OperationContract]
        [Description("Returns authentication token")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "acquiretoken", Method = "POST")]
        AuthenticationResult AcquireToken(Credentials credentials);

        [OperationContract]
        [Description("Returns first factor authentication token. This token can be with second factor to get final authentication token")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "acquirefirstfactortoken", Method = "POST")]
        FirstFactorAuthenticationResult AcquireFirstFactorToken(Credentials credentials);

        /// <summary>
        /// Takes TwoFactorCredentials in the body and returns the same AuthenticationResult type as
        /// AcquireToken, so both sign-in paths end in the same result shape.
        /// </summary>
        [OperationContract]
        [Description("Returns first factor authentication token. This token can be with second factor to get final authentication token")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "acquiretokenbytwofactors", Method = "POST")]
        AuthenticationResult AcquireTokenByTwoFactors(TwoFactorCredentials credentials);

        /// <summary>
        /// The token is bound from the token query value to refreshToken even though the method is
        /// POST, and no parameter is read from the body.
        /// </summary>
        [OperationContract]
        [Description("Returns a refreshed authentication token")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "refreshtoken?token={refreshToken}", Method = "POST")]
        AuthenticationResult RefreshToken(string refreshToken);

        /// <summary>
        /// SwaggerWcfPath supplies the summary and description shown for this operation in the
        /// Swagger document that SwaggerWcf generates.
        /// </summary>
        [OperationContract]
        [Description("Returns TenantInfo from the PBX for authentication by organizational account (UniquePrincipalName).")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "tenantinfo?organizationalAccount={organizationalAccount}")]
        [SwaggerWcfPath("Get Tenant Info", "Gets Tenant Info")]
        TenantInfo GetTenantInfo(string organizationalAccount);

        [OperationContract]
        [Description("Changes the password of an user. (Password must have a minimal length of 8 chars. They have to contain character from at least three different classes.")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "credentials", Method = "POST")]
        void ChangePassword(CredentialChange credentialChange);

        [OperationContract]
        [Description("Returns the version of the API.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "apiversion")]
        Version GetApiVersion();

        [OperationContract]
        [Description("Returns the version of the service.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "serviceversion")]
        Version GetServiceVersion();

        /// <summary>
        /// Unlike the two Version operations, this one returns a plain string.
        /// </summary>
        [OperationContract]
        [Description("Returns the version of the service.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "buildversion")]
        string GetBuildVersion();

        /// <summary>
        /// username is the only parameter and does not appear in the template, so WCF reads it from
        /// the request body.
        /// </summary>
        [OperationContract]
        [Description("Resets the password of an user.")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "resetpassword", Method = "POST")]
        void ResetPassword(string username);

        /// <summary>
        /// Uses WebInvoke with Method GET, which routes this operation the same way WebGet would.
        /// </summary>
        [OperationContract]
        [Description("Returns system health info")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "systemhealth", Method = "GET")]
        SystemHealthInfo GetSystemHealth();

        [OperationContract]
        [Description("Returns list of licensed tenant features")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "tenantfeatures", Method = "GET")]
        List<FeatureLicenseInfo> GetTenantFeatureLicenseInfo();
    }
}
