/*
 * Provides a WCF login service for phone clients: it reports and checks supported client versions,
 * issues access and refresh tokens from a user name and password, checks access tokens for a
 * required role, and renews tokens from a refresh token. The service behavior makes one shared
 * instance serve concurrent calls, and the class holds no instance fields, only the static trace
 * object. Most methods trace a failure and rethrow it as a FaultException<TException> built by
 * SSoapException. ValidateAccessToken instead reports failure through its return value and the
 * details text.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.WebServices.Interfaces;
using LanvaNex.Datamanager;
using RenviLix.WebServices.WCFUtils;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;

namespace RenviLix.WebServices
{
  /// <summary> 
  /// Implementation of the ILogin interface
  /// </summary>            
  [ServiceBehavior(MaxItemsInObjectGraph = Int32.MaxValue, IncludeExceptionDetailInFaults=true, InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
  public class CLoginImpl : ILogin
  {
    /// <summary>
    /// Plain reachability test, just returns.
    /// </summary>
    public void Ping()
    {
    }

    /// <summary>
    /// Returns all client versions supported for the phone client
    /// </summary>
    public string[] GetSupportedClientVersions()
    {
      ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
      try
      {
        // Only the versions registered for the phone client type are returned.
        return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
        ClassTrace.TraceException(ex);
        // Wrapping the exception lets the SOAP client receive a typed fault, and
        // IncludeExceptionDetailInFaults adds server exception detail to it.
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Verifies if the clientversion is one of the supported client versions
    /// </summary>
    public void CheckVersion()
    {
      ClassTrace.TraceInfo("CheckVersion", "()");
      try
      {
        // The version being checked comes from SServerContext.Current, so it is the version of the
        // client making this call.
        if (WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient).ContainsKey(SServerContext.Current.ClientVersion) == false)
        {
          // This exception is thrown inside the try, so the catch below also traces it and turns
          // it into a fault.
          throw new SConfigDataException(SMessageResources.SWConfigDataServiceWrongVersion, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient), SServerContext.Current.ClientVersion);
        }
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
        ClassTrace.TraceException(ex);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Autheticates a user and returns a token
    /// </summary>
    public AuthenticationResult AcquireToken(Credentials credentials)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "AcquireToken", true);
        // Null credentials are rejected before anything is traced, so the null checks in the trace
        // calls below always take the UserName branch.
        if (credentials == null) { throw new ArgumentException("Parameter credentials is null"); }
        ClassTrace.TraceInfo("AcquireToken", "username:'{0}'", credentials != null ? credentials.UserName : String.Empty);
        AuthenticationResult result = new AuthenticationResult();
        SIpPbxPrincipal principal = new SIpPbxPrincipal(credentials.UserName, credentials.Password);
        // The expiry check runs before any token is made, so a user with an expired password gets
        // a fault and no tokens.
        if (principal.PasswordExpired)
        {
          throw new SSecurityAccessException(principal.GetIpPbxUserID(), principal.IsPasswordPolicyEnabled(), SSecurityAccessException.AccessErr.AccountPasswordExpired, SMessageResources.UserPasswordExpiredButMustBeSet);
        }
        // The access token, user id and refresh token all come from the same principal.
        result.AccessToken = CalleNex.GetSecurityToken(principal);
        result.UserId = principal.GetIpPbxUserID();
        result.RefreshToken = CalleNex.GetSecurityRefreshToken(principal);
        ClassTrace.TraceVerbose("AcquireToken", "username:'{0}' Done", credentials != null ? credentials.UserName : String.Empty);
        return result;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("AcquireToken", "Failed with {0}", ex.Message);
        ClassTrace.TraceException(ex);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// Verifies an access token for access of the API
    /// </summary>
    public bool ValidateAccessToken(string accessToken, out string details)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "ValidateAccessToken", true);
        // A null principal means the token did not resolve to a known user.
        SPrincipal principal = SLoginManager.VerifyJasonWebTokenAndGetPrincipal(accessToken);
        if (principal == null)
        {
          details = "User not known";
          return false;
        }
        // The token is accepted if the principal has the Mapp role or, failing that, the Admin
        // role. A principal with neither role gets false and "Insufficient rights".
        if (!principal.IsInRole(BuildInRoles.Mapp.ToString()))
        {
          if (!principal.IsInRole(BuildInRoles.Admin.ToString()))
          {
            details = "Insufficient rights";
            return false;
          }
        }
        details = "";
        return true;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("ValidateAccessToken", "Failed with {0}", ex.Message);
        ClassTrace.TraceException(ex);
        // Exceptions are not rethrown here: the caller gets false, and the exception message is
        // placed in details.
        details = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Issues a new access token and a new refresh token for the user named in a refresh token.
    /// </summary>
    public AuthenticationResult RefreshToken(string token)
    {
      try
      {
        SDiagnostics.OnCallReceived(ClassTrace, "RefreshToken", true);
        if (String.IsNullOrEmpty(token)) { throw new ArgumentException("Parameter token is empty or null"); } 
        AuthenticationResult result = new AuthenticationResult();
        JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
        // CanReadToken only checks that the string is in JWT form, so a malformed string is
        // rejected here with an ArgumentException.
        if (!tokenHandler.CanReadToken(token))
        {
          throw new ArgumentException("Token is not a valid refresh token");
        }
        // ReadToken parses the token without checking its signature. The issuer test therefore
        // only rejects tokens from other issuers before CheckClaimsPrincipalByRefreshToken is
        // called.
        JwtSecurityToken tokenS = tokenHandler.ReadToken(token) as JwtSecurityToken;
        if (tokenS == null || !tokenS.Issuer.Equals("IpPbxCDS"))
        {
          throw new ArgumentException("Token is not a valid CDS refresh token");
        }

        int ippbxuserid; string userName;
        CalleNex.CheckClaimsPrincipalByRefreshToken(token, out ippbxuserid, out userName);
        ClassTrace.TraceVerbose("RefreshToken", "username:'{0}'", userName);
        // A cached principal is used if one exists. Otherwise an SUnauthorizedPrincipal is built
        // from the user name, and tokens are still issued for it.
        SPrincipal principal = SLoginManager.GetCachedPrincipal(userName);
        if (principal == null)
        { 
          principal = new SUnauthorizedPrincipal(userName);
        }
        result.AccessToken = CalleNex.GetSecurityToken(principal);
        result.UserId = principal.GetIpPbxUserID();
        result.RefreshToken = CalleNex.GetSecurityRefreshToken(principal);
        return result;
      }
      catch (Exception ex)
      {
        ClassTrace.TraceError("RefreshToken", "Failed with {0}", ex.Message);
        ClassTrace.TraceException(ex);
        throw new FaultException<TException>(SSoapException.CreateTException(ex));
      }
    }

    /// <summary>
    /// The STraceInfo instance for this class
    /// </summary>
    private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SWConfigDataWS, typeof(CLoginImpl));
  }
}
