/*
 * Guards WCF service calls and issues and checks JSON Web Tokens for the caller.
 * GetCurrentPrincipal resolves the caller from the WCF security context, and the role,
 * security-level and user-lookup helpers all go through it. Token issuing builds a claim list from
 * an SPrincipal, takes its lifetime from lazily read config values and signs the token. The
 * readers check signature, issuer and audience, and use a FirstFactor claim to keep first-factor
 * tokens apart from full access tokens. Refresh tokens are signed with a per-user stored token
 * reference, which must be saved before such a token can be checked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using IpPbx.Web.Controller;
using IpPbx.Web.Controller.Entities;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using Microsoft.IdentityModel.Tokens;
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Properties;
using RenviLix.Server;

namespace RenviLix.Security
{
	/// <summary>
	/// Static helpers only; the one piece of shared state is the four cached expiration values
	/// below.
	/// </summary>
	public class CalleNex
	{
		/// <summary>
		/// Trace source shared by every method here; several blocks only build their messages when
		/// its switch allows the matching level.
		/// </summary>
		internal static STraceInfo ClassTrace = new STraceInfo((TraceModules)50, typeof(CalleNex));

		/// <summary>
		/// Cache for AccessTokenExpiration; null until first read, and nothing in this class clears
		/// it, so a config change is seen only by a new process.
		/// </summary>
		private static TimeSpan? _accessTokenExpiration;

		private static TimeSpan? _firstFactorAccessTokenExpiration;

		private static TimeSpan? _firstTimefirstFactorAccessTokenExpiration;

		private static TimeSpan? _refeshTokenExpiration;

		/// <summary>
		/// Lifetime of a normal access token. A positive configured minute count wins; a missing
		/// item (read default -1, not written back) or any value of zero or less gives 60 minutes,
		/// e.g. 0 -&gt; 60 min, 15 -&gt; 15 min.
		/// </summary>
		internal static TimeSpan AccessTokenExpiration
		{
			get
			{
				if (_accessTokenExpiration.HasValue)
				{
					return _accessTokenExpiration.Value;
				}
				int minutes = (int)new DMGlobalConfig().ReadGlobalConfigItem("CDS", "STS", "AccessTokenExpMinutes", -1, false);
				if (minutes > 0)
				{
					_accessTokenExpiration = TimeSpan.FromMinutes(minutes);
				}
				else
				{
					_accessTokenExpiration = TimeSpan.FromMinutes(60.0);
				}
				return _accessTokenExpiration.Value;
			}
		}

		/// <summary>
		/// Lifetime of a first-factor access token. The default of 1 minute is written into config
		/// when absent. Zero or less yields TimeSpan.MaxValue, which GetSecurityToken reads as "no
		/// expiry" and turns into SqlDateTime.MaxValue.
		/// </summary>
		internal static TimeSpan FirstFactorAccessTokenExpiration
		{
			get
			{
				if (_firstFactorAccessTokenExpiration.HasValue)
				{
					return _firstFactorAccessTokenExpiration.Value;
				}
				int minutes = (int)new DMGlobalConfig().ReadGlobalConfigItem("CDS", "STS", "FirstFactorAccessTokenExpMinutes", 1, writeDefault: true);
				if (minutes > 0)
				{
					_firstFactorAccessTokenExpiration = TimeSpan.FromMinutes(minutes);
				}
				else
				{
					// MaxValue is a marker, not a duration to add: adding it to UtcNow would
					// overflow, so callers test for it first.
					_firstFactorAccessTokenExpiration = TimeSpan.MaxValue;
				}
				return _firstFactorAccessTokenExpiration.Value;
			}
		}

		/// <summary>
		/// Same rules as FirstFactorAccessTokenExpiration, but for the first-time first-factor
		/// token, with a default of 30 minutes written back when absent.
		/// </summary>
		internal static TimeSpan FirstTimeFirstFactorAccessTokenExpiration
		{
			get
			{
				if (_firstTimefirstFactorAccessTokenExpiration.HasValue)
				{
					return _firstTimefirstFactorAccessTokenExpiration.Value;
				}
				int minutes = (int)new DMGlobalConfig().ReadGlobalConfigItem("CDS", "STS", "FirstTimeFirstFactorAccessTokenExpMinutes", 30, writeDefault: true);
				if (minutes > 0)
				{
					_firstTimefirstFactorAccessTokenExpiration = TimeSpan.FromMinutes(minutes);
				}
				else
				{
					_firstTimefirstFactorAccessTokenExpiration = TimeSpan.MaxValue;
				}
				return _firstTimefirstFactorAccessTokenExpiration.Value;
			}
		}

		/// <summary>
		/// Refresh token lifetime; the read default of -1 is not written back, so an absent item
		/// means MaxValue, which GetSecurityRefreshToken turns into SqlDateTime.MaxValue.
		/// </summary>
		internal static TimeSpan RefeshTokenExpiration
		{
			get
			{
				if (_refeshTokenExpiration.HasValue)
				{
					return _refeshTokenExpiration.Value;
				}
				int minutes = (int)new DMGlobalConfig().ReadGlobalConfigItem("CDS", "STS", "RefreshTokenExpMinutes", -1, false);
				if (minutes > 0)
				{
					_refeshTokenExpiration = TimeSpan.FromMinutes(minutes);
				}
				else
				{
					_refeshTokenExpiration = TimeSpan.MaxValue;
				}
				return _refeshTokenExpiration.Value;
			}
		}

		/// <summary>
		/// Converts each built-in role to its enum name and defers to the string-array overload, so
		/// the caller passes if it holds any one of them.
		/// </summary>
		public static void AssertCallingPrincipalRole(params LanvaNex.Datamanager.BuildInRoles[] roles)
		{
			string[] roleNames = new string[roles.Length];
			int index = 0;
			foreach (LanvaNex.Datamanager.BuildInRoles role in roles)
			{
				roleNames[index++] = role.ToString();
			}
			AssertCallingPrincipalRole(roleNames);
		}

		public static void AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles role)
		{
			AssertCallingPrincipalRole(role.ToString());
		}

		public static void AssertCallingPrincipalRole(string roleName)
		{
			AssertCallingPrincipalRole(GetCurrentPrincipal(), roleName);
		}

		public static void AssertCallingPrincipalRole(string[] roleNames)
		{
			AssertCallingPrincipalRole(GetCurrentPrincipal(), roleNames);
		}

		/// <summary>
		/// Throws unless the principal holds roleName. An ambiguous Windows user fails before any
		/// role check, with InvalidCredentials rather than Forbidden.
		/// </summary>
		public static void AssertCallingPrincipalRole(IPrincipal principal, string roleName)
		{
			try
			{
				ClassTrace.TraceVerbose("AssertCallingPrincipalRole", "{0}{1}", new object[2] { principal.Identity.Name, roleName });
				if (principal is SWindowsPrincipal && ((SWindowsPrincipal)principal).IsWindowsUserAmbiguous)
				{
					throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.eUserNameAppearIncorrect, new object[1] { principal.Identity.Name });
				}
				// A first miss on an SPrincipal is not final: Expire then Refresh reloads its
				// roles and the check is repeated, so a role granted after the principal was
				// cached is still honoured.
				bool isInRole = principal.IsInRole(roleName);
				if (!isInRole && principal is SPrincipal)
				{
					((SPrincipal)principal).Expire();
					((SPrincipal)principal).Refresh();
					isInRole = principal.IsInRole(roleName);
				}
				if (!isInRole)
				{
					if (ClassTrace.TraceSwitch.TraceInfo)
					{
						StringBuilder stringBuilder = new StringBuilder();
						if (principal is SPrincipal)
						{
							stringBuilder.Append(string.Format("User {0},{1} is not owner of one of role {2}.", principal.Identity.Name, ((SPrincipal)principal).GetIpPbxUserName(), roleName));
						}
						else
						{
							stringBuilder.Append(string.Format("User {0} is not owner of role {1}.", principal.Identity.Name, roleName));
						}
						ClassTrace.TraceInfo((object)stringBuilder.ToString());
					}
					// Denial of the WebInterface role gets its own message; every other role gets
					// the generic access-denied text. Both use the Forbidden code.
					if (roleName.Equals(LanvaNex.Datamanager.BuildInRoles.WebInterface.ToString()))
					{
						throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Forbidden, SMessageResources.SvcPermissionDeniedByAdminRestriction, new object[1] { principal.Identity.Name });
					}
					throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Forbidden, SMessageResources.AccessDenied, new object[1] { principal.Identity.Name });
				}
			}
			catch (Exception ex)
			{
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceVerbose("AssertCallingPrincipalRole", "Failed:", Array.Empty<object>());
					ClassTrace.TraceException(ex, true);
				}
				// Only InvalidCredentials failures write a failure-audit event; Forbidden ones are
				// traced and rethrown without an event.
				if (ex is SSecurityAccessException && ((SSecurityAccessException)ex).ErrorCode == SSecurityAccessException.AccessErr.InvalidCredentials)
				{
					SEventLog.Log(SEventLog.IpPbxService.CDSService, EventLogEntryType.FailureAudit, (EventCategoryConfigDataStore.MessageIDs)12288, new string[1] { principal.Identity.Name });
					// Resetting the Windows principal drops its failed state, so a later call
					// starts over rather than reusing it.
					if (principal is SWindowsPrincipal)
					{
						ClassTrace.TraceWarning("AssertCallingPrincipalRole", "Authentication failed, reset principal", Array.Empty<object>());
						(principal as SWindowsPrincipal).Reset();
					}
				}
				// Plain throw keeps the original stack trace for the caller.
				throw;
			}
		}

		/// <summary>
		/// Passes as soon as any role in roleNames is held. An empty array holds nothing to match,
		/// so it always ends in Forbidden.
		/// </summary>
		public static void AssertCallingPrincipalRole(IPrincipal principal, string[] roleNames)
		{
			try
			{
				if (principal is SWindowsPrincipal && ((SWindowsPrincipal)principal).IsWindowsUserAmbiguous)
				{
					throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.eUserNameAppearIncorrect, new object[1] { principal.Identity.Name });
				}
				foreach (string roleName in roleNames)
				{
					ClassTrace.TraceVerbose("AssertCallingPrincipalRole", "{0},{1}", new object[2] { principal.Identity.Name, roleName });
					if (principal.IsInRole(roleName))
					{
						return;
					}
				}
				// One Expire/Refresh for the whole list, done only after every role missed on the
				// cached roles, then the list is checked again.
				if (principal is SPrincipal)
				{
					ClassTrace.TraceInfo("AssertCallingPrincipalRole", "Expire the principal to force refresh", Array.Empty<object>());
					((SPrincipal)principal).Expire();
					((SPrincipal)principal).Refresh();
					foreach (string roleName in roleNames)
					{
						if (principal.IsInRole(roleName))
						{
							return;
						}
					}
				}
				if (ClassTrace.TraceSwitch.TraceInfo)
				{
					StringBuilder stringBuilder = new StringBuilder();
					if (principal is SPrincipal)
					{
						ClassTrace.TraceInfo("AssertCallingPrincipalRole", "User {0},{1} owns roles: {2}", new object[3]
						{
							principal.Identity,
							((SPrincipal)principal).GetIpPbxUserName(),
							((SPrincipal)principal).RolesString()
						});
						stringBuilder.Append(string.Format("User {0},{1} is not owner of one of the following roles:", principal.Identity.Name, ((SPrincipal)principal).GetIpPbxUserName()));
					}
					else
					{
						stringBuilder.Append(string.Format("User {0} is not owner of one of the following roles:", principal.Identity.Name));
					}
					foreach (string roleName in roleNames)
					{
						stringBuilder.Append(roleName + ", ");
					}
					ClassTrace.TraceInfo((object)stringBuilder.ToString());
				}
				// If WebInterface appears anywhere in the list, its message is used for the
				// denial, even when other roles were also requested.
				foreach (string roleName in roleNames)
				{
					if (roleName.Equals(LanvaNex.Datamanager.BuildInRoles.WebInterface.ToString()))
					{
						throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Forbidden, SMessageResources.SvcPermissionDeniedByAdminRestriction, new object[1] { principal.Identity.Name });
					}
				}
				throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Forbidden, SMessageResources.AccessDenied, new object[1] { principal.Identity.Name });
			}
			catch (Exception ex)
			{
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceVerbose("AssertCallingPrincipalRole", "Failed:", Array.Empty<object>());
					ClassTrace.TraceException(ex, true);
				}
				if (ex is SSecurityAccessException && ((SSecurityAccessException)ex).ErrorCode == SSecurityAccessException.AccessErr.InvalidCredentials)
				{
					SEventLog.Log(SEventLog.IpPbxService.CDSService, EventLogEntryType.FailureAudit, (EventCategoryConfigDataStore.MessageIDs)12288, new string[1] { principal.Identity.Name });
				}
				throw;
			}
		}

		/// <summary>
		/// Returns 0 when the caller is not an SPrincipal; GetStandardClaims treats a user ID of 0
		/// as "no user".
		/// </summary>
		public static int GetCurrentIpPbxUserID()
		{
			IPrincipal currentPrincipal = GetCurrentPrincipal();
			if (currentPrincipal is SPrincipal)
			{
				return ((SPrincipal)currentPrincipal).GetIpPbxUserID();
			}
			return 0;
		}

		public static string GetCurrentIpPbxUserName()
		{
			IPrincipal currentPrincipal = GetCurrentPrincipal();
			if (currentPrincipal is SPrincipal)
			{
				return ((SPrincipal)currentPrincipal).GetIpPbxUserName();
			}
			return null;
		}

		/// <summary>
		/// Empty array, not null, for non-SPrincipal callers, so callers can iterate without a
		/// check.
		/// </summary>
		public static string[] GetCurrentPossibleIpPbxUserNames()
		{
			IPrincipal currentPrincipal = GetCurrentPrincipal();
			if (currentPrincipal is SPrincipal)
			{
				return ((SPrincipal)currentPrincipal).GetPossibleIpPbxUserNames();
			}
			return new string[0];
		}

		/// <summary>
		/// Does nothing for callers that are not SPrincipal. For an SPrincipal it runs an Admin
		/// role check, and the result is not used.
		/// </summary>
		public static void CheckPrincipal()
		{
			IPrincipal currentPrincipal = GetCurrentPrincipal();
			if (currentPrincipal is SPrincipal)
			{
				ClassTrace.TraceInfo("CheckPrincipal", "()", Array.Empty<object>());
				currentPrincipal.IsInRole(LanvaNex.Datamanager.BuildInRoles.Admin.ToString());
			}
		}

		/// <summary>
		/// Level 0 is always allowed. Otherwise the caller's SecurityLevel must be at least Level,
		/// e.g. level 5 passes a request for 3 but fails a request for 6.
		/// </summary>
		public static void CheckForSecurityLevel(short Level)
		{
			if (Level == 0)
			{
				return;
			}
			IPrincipal currentPrincipal = GetCurrentPrincipal();
			if (currentPrincipal is SPrincipal && ((SPrincipal)currentPrincipal).SecurityLevel >= Level)
			{
				return;
			}
			if (((SPrincipal)currentPrincipal).SecurityLevel == 6 && Level == 7)
			{
				if (IsLoopbackRequest)
				{
					return;
				}
				ClassTrace.TraceError("CheckForSecurityLevel", "Function call is only allowed from loopback address (Level: {0})", new object[1] { Level });
			}
			throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Forbidden, SMessageResources.NoPrivilegedCaller, new object[1] { Level });
		}

		/// <summary>
		/// True for calls from the local machine: a remote address that parses to a loopback
		/// address, or, when no remote endpoint is recorded, a named-pipe channel.
		/// </summary>
		public static bool IsLoopbackRequest
		{
			get
			{
				try
				{
					OperationContext context = OperationContext.Current;
					if (context.IncomingMessageProperties.TryGetValue(RemoteEndpointMessageProperty.Name, out object property) && property is RemoteEndpointMessageProperty remoteEndpoint)
					{
						if (!IPAddress.TryParse(remoteEndpoint.Address, out IPAddress address))
						{
							return false;
						}
						if (address.IsIPv4MappedToIPv6)
						{
							address = address.MapToIPv4();
						}
						return IPAddress.IsLoopback(address);
					}
					return context.Channel.LocalAddress.Uri.Scheme == Uri.UriSchemeNetPipe;
				}
				catch
				{
				}
				// Any exception, such as the absence of an OperationContext, ends here and counts
				// as not loopback.
				return false;
			}
		}

		/// <summary>
		/// Only SIpPbxPrincipal callers are refreshed; the true argument is passed on as is, and
		/// other principal types are just traced.
		/// </summary>
		public static void RefreshPasswordExpired()
		{
			IPrincipal currentPrincipal = GetCurrentPrincipal();
			ClassTrace.TraceInfo("RefreshPasswordExpired", "() {0}, Type: {1}", new object[2] { currentPrincipal.Identity.Name, currentPrincipal.GetType().Name });
			if (currentPrincipal is SIpPbxPrincipal)
			{
				((SIpPbxPrincipal)currentPrincipal).Refresh(true);
			}
		}

		/// <summary>
		/// Every caller lookup in this class comes through here. The WCF identity must be present
		/// and authenticated. Without either, or without a principal behind it, the result is
		/// InvalidCredentials.
		/// </summary>
		public static IPrincipal GetCurrentPrincipal()
		{
			if (ServiceSecurityContext.Current.PrimaryIdentity == null)
			{
				ClassTrace.TraceError("GetCurrentPrincipal", "No ServiceSecurityContext.Current.PrimaryIdentity", Array.Empty<object>());
				throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.NoValidUserContext, Array.Empty<object>());
			}
			ClassTrace.TraceVerbose("GetCurrentPrincipal", "WCF {0}", new object[1] { ServiceSecurityContext.Current.PrimaryIdentity.Name });
			if (ServiceSecurityContext.Current.PrimaryIdentity == null || !ServiceSecurityContext.Current.PrimaryIdentity.IsAuthenticated)
			{
				throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.NoValidUserContext, Array.Empty<object>());
			}
			// A principal cached by the login manager comes first; only for a Windows identity
			// with no cached entry is a trusted principal built.
			SPrincipal sPrincipal = SLoginManager.GetCachedPrincipal(ServiceSecurityContext.Current.PrimaryIdentity);
			if (sPrincipal == null && ServiceSecurityContext.Current.PrimaryIdentity is WindowsIdentity)
			{
				sPrincipal = SPrincipal.GetTrustedPrincipal(ServiceSecurityContext.Current.PrimaryIdentity);
			}
			if (sPrincipal == null)
			{
				throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.NoValidUserContext, Array.Empty<object>());
			}
			IPrincipal principal;
			// When the server context names a selected user, the caller acts as that user, and
			// role checks then run against the selected principal rather than the logged-in one.
			if (SServerContext.Current != null && SServerContext.Current.SelectedIpPbxUserName != null && SServerContext.Current.SelectedIpPbxUserName.Length > 0)
			{
				principal = sPrincipal.SelectedPrincipal(SServerContext.Current.SelectedIpPbxUserName);
			}
			else
			{
				principal = sPrincipal;
			}
			ClassTrace.TraceVerbose("GetCurrentPrincipal", "done {0}", new object[1] { principal.Identity.Name });
			return principal;
		}

		/// <summary>
		/// Issues an access token with an explicit lifetime: TimeSpan.MinValue means 12 hours,
		/// TimeSpan.Zero means 1 second, and any other value is added to now, e.g. 30 minutes -&gt;
		/// UtcNow + 30 min. Returns an empty string for non-SPrincipal callers or when no claims
		/// can be built.
		/// </summary>
		public static string GetSecurityToken(IPrincipal principal, TimeSpan validFor)
		{
			if (principal is SPrincipal sPrincipal)
			{
				List<Claim> standardClaims = GetStandardClaims(sPrincipal, AccessTokenType.Default);
				if (standardClaims == null)
				{
					return string.Empty;
				}
				JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
				DateTime dateTime = DateTime.UtcNow;
				if (validFor == TimeSpan.MinValue)
				{
					dateTime = dateTime.AddHours(12.0);
				}
				else if (validFor == TimeSpan.Zero)
				{
					dateTime = dateTime.AddSeconds(1.0);
				}
				else
				{
					dateTime = dateTime.Add(validFor);
				}
				// Signs with the configured certificate when there is one, else with the key for
				// the current time. GetClaimsPrincipal picks its validation key the same way, from
				// the token's ValidFrom.
				SecurityTokenDescriptor tokenDescriptor = new SecurityTokenDescriptor
				{
					Subject = new ClaimsIdentity(standardClaims),
					Issuer = "IpPbxCDS",
					Audience = "http://www.example.com",
					Expires = dateTime,
					SigningCredentials = (StsCertCredentials.IsConfigured() ? StsCertCredentials.GetSigningCredentials() : STSCredentials.GetSigningCredentials(DateTimeOffset.UtcNow))
				};
				SecurityToken securityToken = tokenHandler.CreateToken(tokenDescriptor);
				return tokenHandler.WriteToken(securityToken);
			}
			return string.Empty;
		}

		/// <summary>
		/// Issues an access token whose lifetime follows tokenType. Default uses
		/// AccessTokenExpiration. The two first-factor types use their own settings and get a
		/// FirstFactor claim, which GetClaimsPrincipal rejects.
		/// </summary>
		public static string GetSecurityToken(IPrincipal principal, AccessTokenType tokenType = AccessTokenType.Default)
		{
			if (principal is SPrincipal sPrincipal)
			{
				List<Claim> standardClaims = GetStandardClaims(sPrincipal, tokenType);
				if (standardClaims == null)
				{
					return string.Empty;
				}
				JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
				DateTime dateTime = DateTime.UtcNow.Add(AccessTokenExpiration);
				// SqlDateTime.MaxValue stands in for "never expires" in place of
				// DateTime.MaxValue.
				if (tokenType == AccessTokenType.FirstFactor)
				{
					dateTime = (FirstFactorAccessTokenExpiration == TimeSpan.MaxValue) ? SqlDateTime.MaxValue.Value : DateTime.UtcNow.Add(FirstFactorAccessTokenExpiration);
				}
				if (tokenType == AccessTokenType.FirstTimeFirstFactor)
				{
					dateTime = (FirstTimeFirstFactorAccessTokenExpiration == TimeSpan.MaxValue) ? SqlDateTime.MaxValue.Value : DateTime.UtcNow.Add(FirstTimeFirstFactorAccessTokenExpiration);
				}
				SecurityTokenDescriptor tokenDescriptor = new SecurityTokenDescriptor
				{
					Subject = new ClaimsIdentity(standardClaims),
					Issuer = "IpPbxCDS",
					Audience = "http://www.example.com",
					Expires = dateTime,
					SigningCredentials = (StsCertCredentials.IsConfigured() ? StsCertCredentials.GetSigningCredentials() : STSCredentials.GetSigningCredentials(DateTimeOffset.UtcNow))
				};
				SecurityToken securityToken = tokenHandler.CreateToken(tokenDescriptor);
				return tokenHandler.WriteToken(securityToken);
			}
			return string.Empty;
		}

		/// <summary>
		/// Builds the claims shared by every access token. A null return when the user ID is 0 or
		/// the name is empty makes both GetSecurityToken overloads return an empty string.
		/// </summary>
		private static List<Claim> GetStandardClaims(SPrincipal principal, AccessTokenType tokenType)
		{
			int ipPbxUserID = principal.GetIpPbxUserID();
			string ipPbxUserName = principal.GetIpPbxUserName();
			if (ipPbxUserID == 0 || string.IsNullOrEmpty(ipPbxUserName))
			{
				return null;
			}
			string uniquePrincipalName = principal.GetUniquePrincipalName();
			string adminProfileName = principal.GetAdminProfileName();
			string userEmailAddress = principal.GetUserEmailAddress();
			string tenantDomain = principal.GetTenantDomain();
			string instanceId = LicenseManager.InstanceId;
			// The name identifier is prefixed with the instance ID when one exists, e.g. instance
			// "A1" and user 42 give "A1#42", else just "42". GetUserID takes the part after the
			// last '#'.
			List<Claim> list = new List<Claim>(new Claim[7]
			{
				new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", ipPbxUserName),
				new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier", string.IsNullOrEmpty(instanceId) ? $"{ipPbxUserID}" : $"{instanceId}#{ipPbxUserID}"),
				new Claim("IsAdmin", principal.IsInRole(LanvaNex.Datamanager.BuildInRoles.Admin.ToString()).ToString()),
				new Claim("IsProvider", principal.IsInRole(LanvaNex.Datamanager.BuildInRoles.Admin.ToString()).ToString()),
				new Claim("IsService", principal.IsInRole(LanvaNex.Datamanager.BuildInRoles.Service.ToString()).ToString()),
				new Claim("AdminProfile", adminProfileName),
				new Claim("tenant_domain", tenantDomain)
			});
			// Email, UPN, tenant address and version claims are added only when present, so a
			// token's claim count varies by user.
			if (!string.IsNullOrEmpty(userEmailAddress))
			{
				list.Add(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress", userEmailAddress));
			}
			if (!string.IsNullOrEmpty(uniquePrincipalName))
			{
				list.Add(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn", uniquePrincipalName));
			}
			IPAddress ownIpAddress = LicenseManager.GetOwnIpAddress();
			if (ownIpAddress != null)
			{
				list.Add(new Claim("UCTenantAddress", ownIpAddress.ToString()));
			}
			string productVersion = LicenseManager.GetProductVersion();
			if (!string.IsNullOrEmpty(productVersion))
			{
				list.Add(new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/version", productVersion));
			}
			// The FirstFactor marker is what separates a first-factor token from a full access
			// token at validation time.
			if (tokenType == AccessTokenType.FirstFactor || tokenType == AccessTokenType.FirstTimeFirstFactor)
			{
				list.Add(new Claim("FirstFactor", true.ToString()));
			}
			return list;
		}

		/// <summary>
		/// Issues a refresh token that carries no user claims beyond a reference GUID and the user
		/// ID. It is signed with credentials from the user's stored token reference, and the
		/// reference is created when the user has none yet.
		/// </summary>
		public static string GetSecurityRefreshToken(IPrincipal principal)
		{
			if (principal is SPrincipal sPrincipal)
			{
				int ipPbxUserID = sPrincipal.GetIpPbxUserID();
				SecurityDataAdapter securityDataAdapter = new SecurityDataAdapter();
				UserTokenReference userTokenReference = securityDataAdapter.GetUserTokenReference(ipPbxUserID);
				// An existing reference is reused, so all refresh tokens for one user share the
				// same reference and signing source.
				if (userTokenReference == null)
				{
					userTokenReference = new UserTokenReference
					{
						Reference = Guid.NewGuid(),
						UserID = ipPbxUserID,
						Key = new byte[0]
					};
					ClassTrace.Trace("GetSecurityRefreshToken", "New TokenReference: '{0}' , '{1}'", new object[2] { userTokenReference.Reference, userTokenReference.UserID });
				}
				else
				{
					ClassTrace.Trace("GetSecurityRefreshToken", "TokenReference: '{0}' , '{1}'", new object[2] { userTokenReference.Reference, userTokenReference.UserID });
				}
				JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
				DateTime? dateTime = DateTime.UtcNow;
				TimeSpan refeshTokenExpiration = RefeshTokenExpiration;
				// MinValue or MaxValue both mean no limit; other values are added to now, e.g.
				// 1440 minutes -> UtcNow + 1 day.
				if (refeshTokenExpiration == TimeSpan.MinValue || refeshTokenExpiration == TimeSpan.MaxValue)
				{
					dateTime = SqlDateTime.MaxValue.Value;
				}
				else
				{
					dateTime = dateTime.Value.Add(refeshTokenExpiration);
				}
				List<Claim> list = new List<Claim>(new Claim[2]
				{
					new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", userTokenReference.Reference.ToString()),
					new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier", userTokenReference.UserID.ToString())
				});
				IPAddress ownIpAddress = LicenseManager.GetOwnIpAddress();
				if (ownIpAddress != null)
				{
					list.Add(new Claim("STS", ownIpAddress.ToString()));
				}
				SecurityTokenDescriptor tokenDescriptor = new SecurityTokenDescriptor
				{
					Subject = new ClaimsIdentity(list),
					Issuer = "IpPbxCDS",
					Audience = "http://www.example.com",
					Expires = dateTime,
					SigningCredentials = STSCredentials.GetSigningCredentials(userTokenReference)
				};
				// The reference is stored before the token is returned, since
				// CheckClaimsPrincipalByRefreshToken looks it up by GUID and fails with "Token
				// Reference not found" otherwise.
				securityDataAdapter.PutUserTokenReference(userTokenReference);
				SecurityToken securityToken = tokenHandler.CreateToken(tokenDescriptor);
				return tokenHandler.WriteToken(securityToken);
			}
			return string.Empty;
		}

		/// <summary>
		/// Validates a full access token and returns its claims principal. The issuer is read from
		/// the unvalidated token first to choose the signing key and expected issuer and audience,
		/// then the handler validates the whole token.
		/// </summary>
		public static ClaimsPrincipal GetClaimsPrincipal(string username, string encodedSecurityToken, SPrincipal currentPrincipal = null)
		{
			JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
			JwtSecurityToken jwtToken = tokenHandler.ReadToken(encodedSecurityToken) as JwtSecurityToken;
			if (jwtToken == null)
			{
				throw new SSecurityException("Security Token is null");
			}
			if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
			{
				ClassTrace.TraceVerbose("GetClaimsPrincipal", "Verbose Token:", Array.Empty<object>());
				STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, VerboseJwtSecurityToken(jwtToken));
			}
			TokenValidationParameters validationParameters = new TokenValidationParameters();
			// Tokens from this class's own issuer are checked like GetSecurityToken signs them:
			// certificate key if configured, else the key that matches the token's ValidFrom time.
			if (jwtToken.Issuer.Equals("IpPbxCDS"))
			{
				validationParameters.IssuerSigningKey = (StsCertCredentials.IsConfigured() ? StsCertCredentials.ValidationJsonWebKey : STSCredentials.GetSigningKeyForValidation(jwtToken.ValidFrom));
				validationParameters.ValidIssuer = "IpPbxCDS";
				validationParameters.ValidAudience = "http://www.example.com";
			}
			// The second accepted issuer uses a separate validation key. For any other issuer
			// these parameters stay empty.
			if (jwtToken.Issuer.Equals("PowerCloud.STS"))
			{
				validationParameters.IssuerSigningKey = STSCredentials.GetSigningKeyForValidationOfPowerCloudToken();
				validationParameters.ValidIssuer = "PowerCloud.STS";
				validationParameters.ValidAudience = "http://www.example.com";
			}
			SecurityToken validatedToken;
			ClaimsPrincipal claimsPrincipal = tokenHandler.ValidateToken(encodedSecurityToken, validationParameters, out validatedToken);
			// A validated token with FirstFactor = True is refused here, so a first-factor token
			// cannot stand in for a full one.
			if (claimsPrincipal.Claims.Any((Claim x) => x.Type == "FirstFactor" && x.Value == true.ToString()))
			{
				throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.Invalid_login_credentials, Array.Empty<object>());
			}
			return claimsPrincipal;
		}

		/// <summary>
		/// Counterpart of GetClaimsPrincipal that accepts only tokens from this class's own issuer
		/// and requires the FirstFactor claim instead of rejecting it.
		/// </summary>
		public static ClaimsPrincipal GetClaimsPrincipalByFirstFactorAccessToken(string encodedSecurityToken)
		{
			JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
			JwtSecurityToken jwtToken = tokenHandler.ReadToken(encodedSecurityToken) as JwtSecurityToken;
			if (jwtToken == null)
			{
				throw new SSecurityException("Security Token is null");
			}
			if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
			{
				ClassTrace.TraceVerbose("GetClaimsPrincipalByFirstFactorAccessToken", "Verbose Token:", Array.Empty<object>());
				STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, VerboseJwtSecurityToken(jwtToken));
			}
			TokenValidationParameters validationParameters = new TokenValidationParameters();
			if (jwtToken.Issuer.Equals("IpPbxCDS"))
			{
				validationParameters.IssuerSigningKey = (StsCertCredentials.IsConfigured() ? StsCertCredentials.ValidationJsonWebKey : STSCredentials.GetSigningKeyForValidation(jwtToken.ValidFrom));
				validationParameters.ValidIssuer = "IpPbxCDS";
				validationParameters.ValidAudience = "http://www.example.com";
			}
			SecurityToken validatedToken;
			ClaimsPrincipal claimsPrincipal = tokenHandler.ValidateToken(encodedSecurityToken, validationParameters, out validatedToken);
			if (!claimsPrincipal.Claims.Any((Claim x) => x.Type == "FirstFactor" && x.Value == true.ToString()))
			{
				throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials, SMessageResources.Invalid_login_credentials, Array.Empty<object>());
			}
			return claimsPrincipal;
		}

		/// <summary>
		/// Checks a refresh token and returns its user ID and name. It either returns true or
		/// throws; a missing or malformed reference, an unknown reference and a failed validation
		/// all throw.
		/// </summary>
		public static bool CheckClaimsPrincipalByRefreshToken(string encodedSecurityRefreshToken, out int userId, out string username)
		{
			JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
			JwtSecurityToken jwtToken = tokenHandler.ReadToken(encodedSecurityRefreshToken) as JwtSecurityToken;
			if (jwtToken == null)
			{
				throw new SSecurityException("Security Token is null");
			}
			if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
			{
				ClassTrace.TraceVerbose("GetClaimsPrincipal", "Verbose Token:", Array.Empty<object>());
				STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, VerboseJwtSecurityToken(jwtToken));
			}
			// The handler writes the name claim under the short name "unique_name" by default, so
			// the reference GUID is read back under that type.
			string referenceClaim = jwtToken.Claims.Where((Claim x) => x.Type == "unique_name").Select((Claim x) => x.Value).FirstOrDefault();
			if (string.IsNullOrEmpty(referenceClaim))
			{
				throw new SSecurityException("Refresh Token is invalid. Reference missing");
			}
			if (!Guid.TryParse(referenceClaim, out var reference))
			{
				ClassTrace.TraceError("GetClaimsPrincipal", "Invalid reference in refresh token: {0}", new object[1] { referenceClaim });
				STrace.WriteBlock(ClassTrace, TraceLevel.Error, VerboseJwtSecurityToken(jwtToken));
				throw new SSecurityException("Invalid refresh token");
			}
			SecurityDataAdapter securityDataAdapter = new SecurityDataAdapter();
			// The stored reference supplies the key that the token must have been signed with, so
			// a token whose reference has been removed can no longer be used.
			UserTokenReference userTokenReference = securityDataAdapter.GetUserTokenReference(reference);
			if (userTokenReference == null)
			{
				throw new SSecurityException("Token Reference not found");
			}
			ClassTrace.Trace("CheckRefreshToken", "TokenReference: '{0}' , '{1}'", new object[2] { userTokenReference.Reference, userTokenReference.UserID });
			TokenValidationParameters validationParameters = new TokenValidationParameters();
			if (jwtToken.Issuer.Equals("IpPbxCDS"))
			{
				validationParameters.IssuerSigningKey = STSCredentials.GetSigningKey(userTokenReference);
				validationParameters.ValidIssuer = "IpPbxCDS";
				validationParameters.ValidAudience = "http://www.example.com";
				// Combining with a null validator yields just this delegate. A token with no
				// expiry passes if its not-before time is in the past; otherwise now must also be
				// before expires.
				validationParameters.LifetimeValidator = (LifetimeValidator)Delegate.Combine(validationParameters.LifetimeValidator, (LifetimeValidator)delegate(DateTime? before, DateTime? expires, SecurityToken securityToken, TokenValidationParameters parameters)
				{
					if (!expires.HasValue)
					{
						ClassTrace.TraceVerbose("CheckRefreshToken", "RefreshToken expires = null", Array.Empty<object>());
						return before.HasValue && before.Value < DateTime.UtcNow;
					}
					ClassTrace.TraceVerbose("CheckRefreshToken", "RefreshToken expires = {0}", new object[1] { expires.Value });
					return before.HasValue && before.Value < DateTime.UtcNow && DateTime.UtcNow < expires.Value;
				});
			}
			SecurityToken validatedToken;
			// Only validation counts here; the returned principal is discarded, and the user ID
			// comes from the stored reference rather than from the token's claims.
			tokenHandler.ValidateToken(encodedSecurityRefreshToken, validationParameters, out validatedToken);
			userId = userTokenReference.UserID;
			username = securityDataAdapter.GetUserNameByUserId(userId);
			return true;
		}

		/// <summary>
		/// Dump for tracing only: issuer, the time-of-day parts of ValidFrom and ValidTo, and every
		/// claim type and value.
		/// </summary>
		private static string VerboseJwtSecurityToken(JwtSecurityToken token)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine($"Issuer: {token.Issuer}");
			stringBuilder.AppendLine($"ValidFrom: {token.ValidFrom.ToLongTimeString()}");
			stringBuilder.AppendLine($"ValidFor: {token.ValidTo.ToLongTimeString()}");
			foreach (Claim claim in token.Claims)
			{
				stringBuilder.AppendLine($"{claim.Type}: {claim.Value}");
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reverses the name-identifier format of GetStandardClaims: "A1#42" and "42" both give 42.
		/// A non-numeric tail gives 0, and the claim is expected to be present.
		/// </summary>
		public static int GetUserID(ClaimsPrincipal principal)
		{
			int result = 0;
			int.TryParse(principal.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier").Value.Split('#').Last(), out result);
			return result;
		}

		/// <summary>
		/// After validation the handler maps "unique_name" back to the long name claim type, so
		/// this finds the user name set at issue.
		/// </summary>
		public static string GetUserName(ClaimsPrincipal principal)
		{
			return principal.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name").Value;
		}

		/// <summary>
		/// Returns false and loads nothing when the license server setting is empty. Otherwise it
		/// fetches the second issuer's validation key once and returns true.
		/// </summary>
		public static bool InitializeFederationSecurity()
		{
			if (!string.IsNullOrEmpty(Settings.Default.PowerCloud_LicenseServer))
			{
				STSCredentials.GetSigningKeyForValidationOfPowerCloudToken();
				return true;
			}
			return false;
		}
	}
}
