/*
 * Checks a one-time PIN as the second login factor and decides which admin profiles must provide
 * one. A caller exchanges a first-factor access token and a PIN through AcquireTokenByTwoFactors.
 * The PIN is recorded against replay, the user's stored preshared key is decrypted with a
 * certificate from the local machine store, and only a PIN valid for that key yields new access
 * and refresh tokens. New preshared keys are encrypted with the same certificate before storage.
 * Whether a profile requires the second factor is read lazily into a static map from global
 * config, or derived from roles on VelvodexITScale servers.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Security.GoogleAuthenticator;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Properties;
using RenviLix.Server;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;

namespace RenviLix.Security
{
    class TwoFactorAuthenticationProvider
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.eBROWSERAUTH, typeof(TwoFactorAuthenticationProvider));

        /// <summary>
        /// Cached after the first successful lookup; while it is null, every call searches the
        /// store again.
        /// </summary>
        private static X509Certificate2 passwdCertificate2 = null;

        private static UsedSeondFactorList usedSeondFactorList = new UsedSeondFactorList();

        /// <summary>
        /// Cache for enabled Profiles. Key: profilid, Value: Enabled = true
        /// </summary>
        private static Dictionary<int, bool> _adminProfileEnabledMap = null;

        /// <summary>
        /// Uses the certificate named by the PasswordCertificateThumbprint setting; the overload
        /// below already traces and returns null on failure.
        /// </summary>
        static X509Certificate2 GetCertificate()
        {

            if (passwdCertificate2 == null)
            {
                try
                {
                    passwdCertificate2 = GetCertificate(Settings.Default.PasswordCertificateThumbprint);
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError(nameof(GetCertificate), "Failed with {0}", ex.Message);
                }
            }
            return passwdCertificate2;
        }

        static X509Certificate2 GetCertificate(string thumbprint)
        {
            try
            {
                return AESEncryption.GetCertificateFromStoreByThumbprint(StoreName.My, StoreLocation.LocalMachine, thumbprint);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetCertificate), "With thumbprint: '{0}' failed with {1}", thumbprint, ex.Message);
            }
            return null;
        }


        /// <summary>
        /// Creates a 30-character random preshared key, encrypts it with the password certificate
        /// and stores it for the user before returning it.
        /// </summary>
        internal static UserTwoFactorAuthKey CreateNewTwoFactorPresharedKey(int userId)
        {
            var  key = new UserTwoFactorAuthKey()
             {
                UserId = userId,
                CreatedAt =DateTimeOffset.UtcNow,
                PresharedKey = SWConfigDataSharedLib.Security.SRandomPassword.Generate(30)
             };

            UserTwoFactorAuthKeyExt.Encrpyt(key, GetCertificate());


            new UserDataAdapter().AddTwoFactorAuthKey(key);
            return key;
        }



        private static Dictionary<int, bool> AdminProfileEnabledMap
        {
            get
            {

                // Built once per process; later config changes reach it only through
                // SetTwoFactorAuthenticationRequiredForAllAdminProfiles.
                if (_adminProfileEnabledMap == null)
                {
                    if (RenviLix.Server.LicenseManager.ServerType == ServerType.eVelvodexITScale)
                    {
                        _adminProfileEnabledMap = GetAdminProfileEnabledMapVelvodexOn();
                    }
                    else
                    {
                        var map = new Dictionary<int, bool>();
                        
                        var da = new UserDataAdapter();
                        var dmc = new DMGlobalConfig();
                        foreach (AdminProfile profile in da.GetAdministratorProfiles(false))
                        {
                            // Profiles with no stored T2A_ entry read as 0 and so do not require
                            // the second factor; any positive value requires it.
                            int value = (int)dmc.ReadGlobalConfigItem("CDS", "STS", string.Format("T2A_{0}", profile.DisplayName), 0, false);
                            map[profile.AdminProfileID] = value > 0;

                            ClassTrace.Trace(nameof(AdminProfileEnabledMap), "{0}{1}:\t{2}",
                                profile.DisplayName, profile.AdminProfileID, map[profile.AdminProfileID]);
                        }
                        _adminProfileEnabledMap = map;

                    }
                }
                return _adminProfileEnabledMap;
            }
        }

        static Dictionary<int, bool> GetAdminProfileEnabledMapVelvodexOn()
        {
            var map = new Dictionary<int, bool>();

            var da = new UserDataAdapter();
            var dmc = new DMGlobalConfig();
            // Derives the setting from roles and writes it back to config, so on these servers the
            // stored T2A_ values follow the VelvodexOn role.
            foreach (AdminProfile profile in da.GetAdministratorProfiles(true))
            {
                // Only profiles holding the VelvodexOn role require the second factor here.
                if (profile.AdminProfileEntries.Any(x => x.APIRoleName == BuildInRoles.eVelvodexOn.ToString()))
                {
                    dmc.WriteGlobalConfigItem("CDS", "STS", "T2A_" + profile.DisplayName, 1);
                    map[profile.AdminProfileID] = true;
                }
                else
                {
                    dmc.WriteGlobalConfigItem("CDS", "STS", "T2A_" + profile.DisplayName, 0);
                    map[profile.AdminProfileID] = false;
                }
            }
            return map;
        }


        public static bool IsTwoFactorAuthenticationRequiredForAdminProfile(int adminProfileId)
        {
            // Profile ids missing from the map, such as profiles added after it was built, require
            // the second factor.
            if (AdminProfileEnabledMap.TryGetValue(adminProfileId, out bool t2ApronIsRequired))
            {
                return t2ApronIsRequired;
            }
            else
            {
                return true;
            }

        }

        internal static AuthenticationResult AcquireTokenByTwoFactors(TwoFactorCredentials credentials)
        {

            if (credentials == null)
            {
                throw new ArgumentException("Parameter credentials is null");
            }


            if (string.IsNullOrEmpty(credentials.FirstFactorAccessToken))
            {
                throw new ArgumentException("FirstFactorAccessToken is null or empty");
            }

            // Resolving the principal from the first-factor token ties the second step to the user
            // who passed the first.
            var principal = new SFederatedPrincipal(CalleNex.GetClaimsPrincipalByFirstFactorAccessToken(credentials.FirstFactorAccessToken), credentials.FirstFactorAccessToken);

            var da = new UserDataAdapter();
            var key = da.GetTwoFactorAuthKey(principal.GetIpPbxUserID());

            
            if (key == null)
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.eACCESSDENIED, SMessageResources.MSG02637);
            }
        
            // The PIN is recorded as used before it is checked, so resubmitting the same PIN
            // within 400 seconds is rejected whether or not it was valid.
            if (!usedSeondFactorList.AddIfUnused(principal.GetIpPbxUserID(), credentials.SecondFactor))
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.eACCESSDENIED, SMessageResources.MSG00871);
            }

            try
            {
               var  cert= GetCertificate();

                // A key encrypted under a different certificate is decrypted with the certificate
                // matching its own stored thumbprint; a missing current certificate or any
                // decryption failure ends in the SSystemException below.
                if (cert.Thumbprint.Equals(key.Thumbprint))
                {
                    UserTwoFactorAuthKeyExt.Decrypyt(key, cert);
                }
                else
                {
                   
                        cert = GetCertificate(key.Thumbprint);
                        UserTwoFactorAuthKeyExt.Decrypyt(key, cert);
                  
                }

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(AcquireTokenByTwoFactors), "Cannot decrypt pre shared key of user {0} with cert thumpbrint: {1}", principal.GetIpPbxUserID(), key.Thumbprint);
                ClassTrace.TraceException(ex, true);
                throw new SSystemException("Two Factor Key is invalid.");
            }

            // A PIN that fails the check against the decrypted key is denied, and it stays
            // recorded as used.
            if (!new TwoFactorAuthenticator().ValidateTwoFactorPIN(key.PresharedKey, credentials.SecondFactor, TimeSpan.FromMinutes(6)))
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.eACCESSDENIED, SMessageResources.MSG00814);
            }

            var authenticationResult = new AuthenticationResult();
            // Tokens are issued only after both factors pass, and the key is then marked as used
            // for the user.
            authenticationResult.AccessToken = CalleNex.GetSecurityToken(principal, AccessTokenType.Default);
            authenticationResult.UserId = principal.GetIpPbxUserID();
            authenticationResult.RefreshToken = CalleNex.GetSecurityRefreshToken(principal);
            da.TwoFactorAuthKeyUserd(authenticationResult.UserId);
            return authenticationResult;
        }



        /// <summary>
        /// Sets the value for all admin profiles holding the VelvodexOn role; two factor authentication is disabled for all other admin profiles.
        /// </summary>
        public static void SetTwoFactorAuthenticationRequiredForAllAdminProfiles(bool value)
        {

            var da = new UserDataAdapter();
            var dmc = new DMGlobalConfig();
            // Reading AdminProfileEnabledMap builds the cache first if needed, so config and cache
            // are updated together here.
            foreach (AdminProfile profile in da.GetAdministratorProfiles(true))
            {
                if (profile.AdminProfileEntries.Any(x => x.APIRoleName == BuildInRoles.eVelvodexOn.ToString()))
                {
                    dmc.WriteGlobalConfigItem("CDS", "STS", $"T2A_{profile.DisplayName}", value ? 1 : 0);
                    AdminProfileEnabledMap[profile.AdminProfileID] = value;
                }
                else
                {
                    dmc.WriteGlobalConfigItem("CDS", "STS", $"T2A_{profile.DisplayName}", 0);
                    AdminProfileEnabledMap[profile.AdminProfileID] = false;
                }
            }
        }

        public static bool GetTwoFactorAuthenticationRequiredForAllAdminProfiles()
        {
            // True when at least one profile in the cached map requires the second factor; an
            // empty map gives false.
            return AdminProfileEnabledMap.Any(x => x.Value);
        }

    }
}
