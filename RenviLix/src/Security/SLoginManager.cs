/*
 * Central static helper for authentication. The Verify methods hand passwords, digest headers, MAC
 * addresses or JWTs to SPrincipal factory methods and either return the principal or leave failure
 * to exceptions. It also keeps a process-wide principal cache, keyed by lowercased user name and,
 * for Windows or trusted principals, by the lowercased SID as well; the Cache, Remove and
 * GetCached methods access it under m_GetPrincipalMutex. A ConcurrentDictionary counts failed
 * logins per user ID: SIpPbxPrincipal increases the count on a wrong password and resets it on
 * success. LockUser sets or clears a user's Locked flag in the database after checking that the
 * current user may change that record.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Resources;
using System.Security.Principal;

using SWConfigDataSharedLib.Security;

namespace RenviLix.Security
{
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using LanvaNex.Datamanager;
    using RenviLix.ChangeManagement.Detection;

    using System.IdentityModel.Tokens.Jwt;
    using System.Linq;

    using SWConfigDataSharedLib.Globalization;

    /// <summary>
    /// SLoginManager
    /// </summary>
    public class SLoginManager
    {
        /// <summary>
        /// Shared trace source for every static method of this class.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.eSecurity, typeof(SLoginManager));

        /// <summary>
        /// Dictionary of cached principals
        /// </summary>
        private static Dictionary<string, SPrincipal> principalCache = new Dictionary<string, SPrincipal>(100);

        /// <summary>
        /// Guards principalCache in CachePrincipal, RemovePrincipalFromCache and
        /// GetCachedPrincipal. The Dictionary itself is not thread-safe.
        /// </summary>
        private static object m_GetPrincipalMutex = new object();

        /// <summary>
        /// Default expired time span (in minutes) set when a new SPrincipal is created or refreshed.
        /// </summary>
        public static System.TimeSpan ExprireTimeSpan = new System.TimeSpan(0, 5, 0);

        /// <summary>
        /// Default expired time span (in seconds) set when a new SPrincipal for DCF is created or refreshed.
        /// No IP-PBX user interactions between DCF requests, could be in this time span. For this reason this value is quite short. 
        /// Can be configured with PowerManager
        /// </summary>
        public static System.TimeSpan DcfExpireTimeSpan = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Store failed login attempts.
        /// Dictionary store user id and count of failed login attempts.
        /// </summary>
        private static ConcurrentDictionary<int, FailedAttempts> failedLoginAttempts = new ConcurrentDictionary<int, FailedAttempts>();


        /// <summary>
        /// VerifyPassword
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="plainPassword"></param>
        /// <exception cref="SIpPbxException"></exception>
        public static void VerifyPassword(
            string UserName,
            string plainPassword)
        {
            // The password is masked in the trace.
            SLoginManager.ClassTrace.TraceInfo("VerifyPassword", "({0},{1})", UserName, "**************");

            // The returned principal is not used. Reaching the success trace only means
            // GetIpPbxPrincipal returned, so rejections reach the caller as exceptions.
            SPrincipal IpPbxPrincipal = SPrincipal.GetIpPbxPrincipal(UserName, plainPassword);

            SLoginManager.ClassTrace.TraceInfo("VerifyPassword", "succeeded");
        }

        /// <summary>
        /// Verifies signed http request from consumer to WCF service.
        /// </summary>
        /// <param name="digestHeader">contains HTTP headers information</param>
        /// <seealso cref="SWConfigDataSharedLib.Security.HTTPDigest.DigestHeaderMacAddress"/>
        /// <returns>SPrincipal based on HTTP header MAC address</returns>
        internal static SPrincipal VerifyDeviceMacAddressPin(SWConfigDataSharedLib.Security.HTTPDigest.DigestHeaderMacAddress digestHeader)
        {
            SLoginManager.ClassTrace.TraceInfo("VerifyDeviceMacAddressPin", "Digest({0})", digestHeader.MacAddress);

            // Creating the principal, and any checking of the digest, is left to GetDcfPrincipal.
            // The principal is returned as it comes back.
            SPrincipal dcfPrincipal = SPrincipal.GetDcfPrincipal(digestHeader);

            SLoginManager.ClassTrace.TraceInfo("succeeded");

            return dcfPrincipal;
        }

        /// <summary>
        /// Verifies signed http request from consumer to WCF service.
        /// </summary>
        /// <param name="digestHeader">contains information for the user for system internal auth</param>
        /// <seealso cref="SWConfigDataSharedLib.Security.HTTPDigest.DigestHeaderInternal"/>
        /// <returns>SPrincipal based on username from the digest header</returns>
        internal static SPrincipal VerifyDeviceUserInternalPin(SWConfigDataSharedLib.Security.HTTPDigest.DigestHeaderInternal digestHeader)
        {
            SLoginManager.ClassTrace.TraceInfo("VerifyDeviceUserInternalPin", "Digest({0})", digestHeader.InternalNumber);

            // Same flow as the MAC address variant, using the GetDcfPrincipal overload for the
            // internal digest header.
            SPrincipal dcfPrincipal = SPrincipal.GetDcfPrincipal(digestHeader);

            SLoginManager.ClassTrace.TraceInfo("succeeded");

            return dcfPrincipal;
        }

        /// <summary>
        /// Approve the user request for DCF requests. The user is allowed to access the WCF service without pin.
        /// </summary>
        /// <param name="normalizedMacAddress">normalizedMacAddress</param>
        /// <returns>SPrincipal based on MAC address</returns>
        internal static SPrincipal VerifyDeviceMacAddress(string normalizedMacAddress)
        {
            SLoginManager.ClassTrace.TraceInfo("VerifyDeviceMacAddress", "No authentication({0})", normalizedMacAddress);

            // No PIN or digest is checked here. The MAC address alone is handed to
            // GetDcfPrincipal, so callers pass it already normalized.
            SPrincipal dcfPrincipal = SPrincipal.GetDcfPrincipal(normalizedMacAddress);

            SLoginManager.ClassTrace.TraceInfo("succeeded");

            return dcfPrincipal;
        }

        /// <summary>
        /// Verify JasonWebToken
        /// </summary>
        /// <param name="userName">Name of user.</param>
        /// <param name="jwtEncodedString">jwtEncodedString.</param>
        public static void VerifyJasonWebToken(string userName, string jwtEncodedString)
        {
            SLoginManager.ClassTrace.TraceInfo("VerifyJasonWebToken", "({0})", userName);

            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            // ReadToken only parses the encoded string. The as cast gives null when the handler
            // returns another token type, and the next check turns that into SSecurityException.
            JwtSecurityToken tokenS = handler.ReadToken(jwtEncodedString) as JwtSecurityToken;

            if (tokenS == null)
            {
                throw new SSecurityException("Security Token is null");
            }

            // The issuer decides which factory receives the token. The result is discarded, so
            // success means neither factory threw.
            if (tokenS.Issuer.Equals("PowerCloud.STS"))
            {
                SPrincipal.GetFederatedPowerCloudPrincipal(userName, jwtEncodedString);
            }
            else
            {
                SPrincipal.GetFederatedPrincipal(userName, jwtEncodedString);
            }

            SLoginManager.ClassTrace.TraceInfo("VerifyJasonWebToken", "succeeded");
        }

        /// <summary>
        /// Verify JasonWebToken
        /// </summary>
        /// <param name="jwtEncodedString">jwtEncodedString</param>
        public static SPrincipal VerifyJasonWebTokenAndGetPrincipal(string jwtEncodedString)
        {
            SPrincipal IpPbxPrincipal = null;

            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            JwtSecurityToken tokenS = handler.ReadToken(jwtEncodedString) as JwtSecurityToken;

            if (tokenS == null)
            {
                throw new SSecurityException("Security Token is not supported");
            }

            // The user name is the first non-empty value of the upn, unique_name and oid claims,
            // in that order. Example: a token carrying only oid traces both warnings and then uses
            // oid. If all three are missing, the empty name is still passed on.
            string name = tokenS.Claims.Where(x => x.Type == "upn").Select(x => x.Value).FirstOrDefault();

            if (String.IsNullOrEmpty(name))
            {
                name = tokenS.Claims.Where(x => x.Type == "unique_name").Select(x => x.Value).FirstOrDefault();
                ClassTrace.TraceWarning("VerifyJasonWebTokenAndGetPrincipal", "claim upn not set. Using claim unique_name");
            }

            if (String.IsNullOrEmpty(name))
            {
                name = tokenS.Claims.Where(x => x.Type == "oid").Select(x => x.Value).FirstOrDefault();
                ClassTrace.TraceWarning("VerifyJasonWebTokenAndGetPrincipal", "claim unique_name not set. Using claim oid");
            }

            // Same issuer split as VerifyJasonWebToken, but the principal is kept and returned.
            if (tokenS.Issuer.Equals("PowerCloud.STS"))
            {
                ClassTrace.TraceInfo("VerifyJasonWebTokenAndGetPrincipal", "PowerCloud (name: {0})", name);
                IpPbxPrincipal = SPrincipal.GetFederatedPowerCloudPrincipal(name, jwtEncodedString);
            }
            else
            {
                ClassTrace.TraceInfo("VerifyJasonWebTokenAndGetPrincipal", "CPE (upn: {0})", name);
                IpPbxPrincipal = SPrincipal.GetFederatedPrincipal(name, jwtEncodedString);
            }

            // A null from either factory becomes SSecurityAccessException, so callers never
            // receive null.
            if (IpPbxPrincipal == null)
            {
                throw new SSecurityAccessException("Token contains no supported identifier");
            }

            SLoginManager.ClassTrace.TraceInfo("VerifyJasonWebToken", "succeeded");

            return IpPbxPrincipal;
        }

        /// <summary>
        /// CachePrincipal
        /// </summary>
        /// <param name="principal"></param>
        internal static void CachePrincipal(SPrincipal principal)
        {
            SLoginManager.ClassTrace.TraceVerbose("CachePrincipal", "({0})", principal.Identity.Name);
            // The name key and the SID key are written inside one lock, so readers that also lock
            // never see only one of them.
            lock (m_GetPrincipalMutex)
            {
                // Update or add the principal.
                // Update is needed, when expire time is set.
                // Old entries must be overwritten.
                if (!principalCache.ContainsKey(principal.Identity.Name.ToLower()))
                {
                    // Keys are lowercased, so "Alice" and "alice" share one entry. An existing
                    // entry is overwritten, so a principal carrying a new expiry replaces the old
                    // one.
                    principalCache.Add(principal.Identity.Name.ToLower(), principal);
                }
                else
                {
                    principalCache[principal.Identity.Name.ToLower()] = principal;
                }

                // Windows and trusted principals are stored a second time under their SID, giving
                // two keys for the same object. A null SID adds no second key.
                if ((principal is SWindowsPrincipal) || (principal is STrustedPrincipal))
                {
                    // also add the SID; the SID is the unique identifier
                    string sid = ((SWindowsPrincipal)principal).SID;

                    if (sid != null)
                    {
                        // The SID key is trimmed and lowercased, while GetCachedPrincipal only
                        // lowercases, so a SID lookup must be passed already trimmed.
                        sid = sid.Trim().ToLower();

                        if (!principalCache.ContainsKey(sid))
                        {
                            principalCache.Add(sid, principal);
                        }
                        else
                        {
                            principalCache[sid] = principal;
                        }
                    }
                }
            }
            SLoginManager.ClassTrace.TraceVerbose("CachePrincipal", "() done");
        }
        /// <summary>
        /// Remove the principal from the cache by username
        /// </summary>
        /// <param name="userName">user name</param>
        internal static void RemovePrincipalFromCache(string userName)
        {
            // The name is wrapped in a GenericIdentity only to reuse the lookup. The principal
            // found is then removed under its name and, where it applies, its SID. Lookup and
            // removal take the lock separately.
            SPrincipal IpPbxPrincipal = SLoginManager.GetCachedPrincipal(new GenericIdentity(userName));
            if (IpPbxPrincipal != null)
            {
                RemovePrincipalFromCache(IpPbxPrincipal);
            }
        }
        /// <summary>
        /// Remove the principal from the cache.
        /// </summary>
        /// <param name="principal">The principal to remove from the cache</param>
        internal static void RemovePrincipalFromCache(SPrincipal principal)
        {
            lock (m_GetPrincipalMutex)
            {
                // Removal uses the principal's own name, lowercased as in CachePrincipal, so a
                // differently cased request still removes the entry.
                if (principalCache.ContainsKey(principal.Identity.Name.ToLower()))
                {
                    principalCache.Remove(principal.Identity.Name.ToLower());
                }

                // Mirrors CachePrincipal, so both keys of a Windows or trusted principal disappear
                // together.
                if ((principal is SWindowsPrincipal) || (principal is STrustedPrincipal))
                {
                    // also remove the SID; the SID is the unique identifier
                    string sid = ((SWindowsPrincipal)principal).SID;

                    if (sid != null)
                    {
                        sid = sid.Trim().ToLower();
                        if (principalCache.ContainsKey(sid))
                        {
                            principalCache.Remove(sid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// use principal from cache
        /// </summary>
        /// <param name="Identity">principal identity</param>
        /// <returns>principal if it is cached</returns>
        internal static SPrincipal GetCachedPrincipal(IIdentity Identity)
        {
            SLoginManager.ClassTrace.TraceVerbose("GetCachedPrincipal", "({0})", Identity.Name);
            // We do not need the expire and synchronization because,
            // this method do not call any overrided method.
            lock (m_GetPrincipalMutex)
            {
                // Matching ignores case through lowercasing, and a SID passed as the name also
                // finds a Windows or trusted principal. No expiry is checked, so any cached entry
                // is returned.
                if (principalCache.ContainsKey(Identity.Name.ToLower()))
                {
                    SPrincipal principal = (SPrincipal)principalCache[Identity.Name.ToLower()];
                    SLoginManager.ClassTrace.TraceVerbose("GetCachedPrincipal", "() done");
                    return principal;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// read principal from cache
        /// </summary>
        /// <param name="Name">name of IpPbxUser</param>
        /// <returns>principal, if exist else null</returns>
        internal static SPrincipal GetCachedPrincipal(string Name)
        {
            lock (m_GetPrincipalMutex)
            {
                // Same lookup without tracing; returns null when the name is absent.
                if (principalCache.ContainsKey(Name.ToLower()))
                {
                    return (SPrincipal)principalCache[Name.ToLower()];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Print content of principal cache in verbose level.
        /// </summary>
        /// <param name="trace">Trace Output</param>
        public static void TraceVerbosePrincipalCache(SWConfigDataSharedLib.Tracing.STraceInfo trace)
        {
            // The dump is built only when verbose tracing is on. The listed keys include SIDs as
            // well as names.
            if (trace.TraceSwitch.TraceVerbose)
            {
                System.Text.StringBuilder dump = new System.Text.StringBuilder();
                foreach (string name in principalCache.Keys)
                {
                    dump.AppendLine(name);
                }
                trace.TraceVerbose("PrincipalCache", "Verbose:");
                SWConfigDataSharedLib.Tracing.STrace.WriteBlock(trace, System.Diagnostics.TraceLevel.Verbose, dump.ToString());
            }
        }

        /// <summary>
        /// Reset failed login attempts of all users.
        /// </summary>
        public static void ResetFailedLoginAttempts()
        {
            // Drops every counter. A user's next failure adds a new entry and reports 1.
            failedLoginAttempts.Clear();
        }

        /// <summary>
        /// Gets the number of failed login attempts for this user.
        /// </summary>
        public static int GetFailedLoginAttempts(int UserID)
        {
            int result = 0;

            FailedAttempts value;

            // Read the value from thread safe collection.
            if (failedLoginAttempts.TryGetValue(UserID, out value))
            {
                // A user without an entry reports 0. Otherwise the current Value of its
                // FailedAttempts is returned.
                result = value.Value;
            }

            return result;
        }

        /// <summary>
        /// Increase count of failed logins for sprecific UserID
        /// </summary>
        /// <returns>The failed count.</returns>
        public static int IncreaseFailedLoginAttempts(int UserID)
        {
            try
            {
                // The first failure for a user adds a FailedAttempts entry and reports 1 without
                // calling Increase, and later failures return what Increase returns. If two
                // threads race on the first failure, TryAdd keeps one entry and both report 1.
                int result = 1;
                FailedAttempts value;

                // Read the value from thread safe collection.
                if (failedLoginAttempts.TryGetValue(UserID, out value))
                {
                    // Increas value thread safe.
                    result = value.Increase();
                }
                else
                {
                    failedLoginAttempts.TryAdd(UserID, new FailedAttempts(UserID));
                }
                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceException(e, true);
                // Any exception yields 0, which never reaches a positive MaxAttempts, so
                // SIpPbxPrincipal does not lock the user in that case.
                return 0;
            }
        }

        /// <summary>
        /// Reset count of failed logins for sprecific UserID
        /// </summary>
        public static void ResetFailedLoginAttempts(int UserID)
        {
            try
            {
                FailedAttempts value;
                // An existing entry is reset in place, not removed, and a user without an entry
                // gets none.
                if (failedLoginAttempts.TryGetValue(UserID, out value))
                {
                    value.Reset();
                }
            }
            catch (Exception e)
            {
                // Errors are traced and swallowed, so a successful login is never failed by the
                // counter reset.
                ClassTrace.TraceException(e, true);
            }
        }

        /// <summary>
        /// Lock/Unlock User
        /// </summary>
        /// <param name="userID">The user identifier.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="name">(output parameter) used for the event log</param>
        /// <returns>result</returns>
        internal static bool LockUser(int userID, bool value, out string name)
        {
            ClassTrace.TraceInfo("LockUser", "(UserID: {0}, Value: {1})", userID, value);
            bool result = false;
            DMUser dmUser = new DMUser();
            LanvaNex.Datamanager.DataSetUser dataSetUser = new LanvaNex.Datamanager.DataSetUser();
            // The out parameter is assigned up front, so it is set even when no user row is found
            // and false is returned.
            name = "";
            // Only the user ID filter is set, and the comments mark the other arguments as not in
            // use.
            dmUser.fillDataSet(
                ref dataSetUser,
                new LanvaNex.Factories.OrderBy[0], //not in use
                true,//not in use
                false,//not in use
                LanvaNex.Datamanager.DMUser.SubtableNames.None, //not in use
                userID,         //IpPbxUserId
                "",             //UserName
                "",             //not in use
                "",             //not in use
                LanvaNex.Factories.SBoolean.NullBoolean, //not in use
                LanvaNex.Factories.SBoolean.NullBoolean, //not in use
                "",             //not in use
                "");            //IPPBX username (for Cloud)

            if (dataSetUser.Users.Count > 0)
            {
                LanvaNex.Datamanager.DataSetUser.UsersRow user = dataSetUser.Users[0];
                // The detector is created before Locked is changed, and detectChanges runs only
                // after updateDataSet succeeds.
                UserEnumChangeDetector UserEnumChangeDetector = new UserEnumChangeDetector(user);

                // Locked is changed only in the local dataset before the permission checks. If a
                // check throws, updateDataSet is never reached and nothing is persisted.
                user.Locked = value;
                name = user.Name;

                //SecurityManagement
                //Ensure that the current user has the permission to update the record.
                DMSecurity dmSecurity = new DMSecurity();
                // The required levels feed GetMaxSecurityLevelRequired, which is evaluated against
                // the current user from CalleNex.GetCurrentIpPbxUserID.
                System.Collections.Generic.Dictionary<int, Int16> secLevels = dmSecurity.GetRequiredSecurityLevels();

                bool restrajaNotPermitted;
                bool ownProfileNotPermitted;

                Int16 securityLevelRequired = dmUser.GetMaxSecurityLevelRequired(dataSetUser, secLevels, CalleNex.GetCurrentIpPbxUserID(), out restrajaNotPermitted, out ownProfileNotPermitted);

                // Changing one's own profile is refused with PermissionDenied before any level
                // check.
                if (ownProfileNotPermitted)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.PermissionDenied, SWConfigDataSharedLib.Exceptions.SMessageResources.eCannotModifyOwnProfile);
                }

                if (restrajaNotPermitted)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.PermissionDenied, SWConfigDataSharedLib.Exceptions.SMessageResources.eCannotModifyRestraja);
                }

                ClassTrace.TraceVerbose("LockUser", "Required SecurityLevel: {0}", securityLevelRequired);
                // The computed level is checked against the current user before the update is
                // written.
                CalleNex.CheckForSecurityLevel(securityLevelRequired);

                //End of SecurityManagement

                dmUser.updateDataSet(dataSetUser);
                UserEnumChangeDetector.detectChanges(user);
                result = true;
            }

            // True only when a user row was found and updated. An unknown ID returns false without
            // an exception.
            return result;
        }
    }
}
