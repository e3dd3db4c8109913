/*
 * Declares the WCF REST contract for Windows-based sign-in. A client can list the IpPbx user names
 * linked to its Windows identity, then post to acquiretoken for an authentication result, naming
 * one account when there are several.
 */
namespace RenviLix.RestServices.Interfaces
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    using IpPbx.Web.Model;

    [ServiceContract]
    public interface IWindowsLoginService
    {
        /// <summary>
        /// Has no parameters, so this POST reads no request body.
        /// </summary>
        [OperationContract]
        [Description("A windows user can be assigned to more than one ipbx user. This POST method returns all possible ippbx user names of a windows user.")]
        [WebInvoke(UriTemplate = "usernames", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        ICollection<string> GetPossibleIpPbxUserNames();

        /// <summary>
        /// The = null default only affects direct C# calls; over HTTP, the credentials come from
        /// the request body.
        /// </summary>
        [OperationContract]
        [Description("Returns authentication token. The user will be authenticated by windows. If the windows user has more than one ippbx account, the account name has to specified in the credentials content.")]
        [WebInvoke(UriTemplate = "acquiretoken", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        AuthenticationResult AcquireToken(WindowsLoginCredentials credentials = null);
    }
}
