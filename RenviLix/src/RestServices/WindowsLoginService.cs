/*
 * Serves two calls for a caller signed in with a Windows account: listing the PBX user names that
 * account maps to, and issuing an access token, refresh token and user id for one of them. Both
 * calls get the caller through GetWindowsPrincipal, which refuses any current principal that is
 * not an SWindowsPrincipal. AcquireToken picks the principal from an optional user name: a given
 * name is narrowed through SelectedPrincipal, and no name is accepted only when the Windows user
 * is not ambiguous. A principal whose PBX user id is 0 is refused. Every failure is traced, turned
 * into a WebApiFault by SDiagnostics.HandleException and thrown as a WebFaultException carrying
 * that fault's HTTP status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Web.Model;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.RestServices
{
    /// <summary>
    /// Login with the caller's Windows account (the endpoint is bound with Windows authentication):
    /// the Windows user is mapped to its PBX users by its SID, as SWindowsPrincipal does, and gets
    /// the same tokens LoginService issues for a user name and password.
    /// </summary>
    [SwaggerWcf.Attributes.SwaggerWcf("/ippbx/client/v1.0/windowslogin")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class WindowsLoginService : Interfaces.IWindowsLoginService
    {
        /// <summary>
        /// The only field is static. The service attribute makes one instance serve concurrent
        /// calls, so per-call data stays in locals and never in fields.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WebServices, typeof(WindowsLoginService));

        [SwaggerWcf.Attributes.SwaggerWcfTag("Login")]
        public ICollection<string> GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetPossibleIpPbxUserNames");

                // ToList copies the principal's names into a new list, so the caller gets an
                // ICollection<string> that does not share storage with the principal.
                return GetWindowsPrincipal().GetPossibleIpPbxUserNames().ToList();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionVerbose(ex);
                // HandleException decides the fault body and the HTTP status. Throwing
                // WebFaultException<WebApiFault> makes WCF answer with that status and body rather
                // than a generic server fault.
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("Login")]
        public AuthenticationResult AcquireToken(WindowsLoginCredentials credentials = null)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "AcquireToken");

                SWindowsPrincipal windowsPrincipal = GetWindowsPrincipal();
                // The principal starts as the Windows principal itself and is replaced only when a
                // user name is given, so a Windows user with one PBX user logs in without naming
                // it.
                SPrincipal principal = windowsPrincipal;
                // The credentials parameter defaults to null, so a call without a body is handled
                // like a call without a selected name.
                string selectedUserName = credentials != null ? credentials.UserName : null;
                ClassTrace.TraceVerbose("AcquireToken", "Windows user:'{0}', selected:'{1}'", windowsPrincipal.Identity.Name, selectedUserName);

                // An empty name counts as no name. For example, a Windows account mapped to the
                // PBX users "a" and "b" is refused without a name, and gets the tokens of "b" when
                // called with "b".
                if (!String.IsNullOrEmpty(selectedUserName))
                {
                    // Refused when the name is none of the Windows user's PBX users.
                    principal = windowsPrincipal.SelectedPrincipal(selectedUserName);
                }
                else if (windowsPrincipal.IsWindowsUserAmbiguous)
                {
                    // Rejected, not Unauthorized: the Windows caller is known, but the server
                    // cannot choose among its PBX users for it.
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Rejected,
                        String.Format("The Windows user {0} has more than one PBX user; the user name is required", windowsPrincipal.Identity.Name));
                }

                // A user id of 0 is handled as "no PBX user". This covers a selected principal and
                // a Windows user with no mapping alike, and the Windows name goes into the
                // message.
                if (principal.GetIpPbxUserID() == 0)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Rejected,
                        SMessageResources.MsgLoginUserNotFound, windowsPrincipal.Identity.Name);
                }

                AuthenticationResult retval = new AuthenticationResult();
                // The access token is issued for 60 minutes. No lifetime is passed for the refresh
                // token here. All three results come from the same chosen principal.
                retval.AccessToken = CalleNex.GetSecurityToken(principal, TimeSpan.FromMinutes(60));
                retval.UserId = principal.GetIpPbxUserID();
                retval.RefreshToken = CalleNex.GetSecurityRefreshToken(principal);
                return retval;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AcquireToken", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionVerbose(ex);
                var fault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        /// <summary>
        /// The principal of the calling Windows account; a caller that is no Windows user is
        /// refused.
        /// </summary>
        private static SWindowsPrincipal GetWindowsPrincipal()
        {
            // The 'as' cast gives null both for a missing principal and for any other principal
            // type, such as a token or digest login, and both are refused below.
            SWindowsPrincipal principal = CalleNex.GetCurrentPrincipal() as SWindowsPrincipal;
            if (principal == null)
            {
                // Unauthorized, unlike the Rejected errors in AcquireToken: this is the case where
                // the caller could not be identified as a Windows user at all.
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Unauthorized, "No Windows user");
            }
            return principal;
        }
    }
}
