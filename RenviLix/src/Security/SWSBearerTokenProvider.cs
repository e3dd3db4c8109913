/*
 * Supplies the keys used to sign and validate security tokens, and a principal built from a stored
 * user record. StsCertCredentials keeps one shared set of RSA signing credentials and a JSON web
 * key built from the license server's client certificate. STSCredentials issues HMAC-SHA256 keys
 * of three kinds: one per UTC month, persisted as random bytes in global config and cached in
 * memory; one per user token reference, made from bytes carried on the reference; and a cached RSA
 * key fetched from the PowerCloud federation metadata. Every symmetric key passes through the same
 * PBKDF2 derivation, so equal stored bytes give equal keys.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Xml;
using IpPbx.Web.Controller;
using IpPbx.Web.Controller.Entities;
using Microsoft.IdentityModel.Tokens;
using LanvaNex.Datamanager;

namespace RenviLix.Security
{
    internal class StsCertCredentials
    {
        private static StsCertCredentials singleton = new StsCertCredentials();

        SigningCredentials _signingCredentials;
        JsonWebKey _webKey;
        string _certificateThumbprint;

        static void Init()
        {

            // Only loads when no credentials exist yet, so a changed license certificate is picked
            // up only through Reset or ApplyCertificate.
            if (singleton._signingCredentials == null)
            {
                // The null-conditional access yields null when no license server address is set,
                // which leaves the class unconfigured.
                var cert = (RenviLix.Server.LicenseManager.LicenseServerAddress?.ClientCertificate);
                if (cert != null)
                {
                    ApplyCertificate(cert);
                }
                else
                {
                    singleton._signingCredentials = null;
                    singleton._webKey = null;
                    singleton._certificateThumbprint = null;
                }
            }

        }

        public static void ApplyCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            // Rebuilds only when no thumbprint is stored or the new one differs, compared without
            // regard to case; applying the same certificate again changes nothing.
            if (string.IsNullOrEmpty(singleton._certificateThumbprint) || !singleton._certificateThumbprint.Equals(certificate.Thumbprint, StringComparison.OrdinalIgnoreCase))
            {
                singleton._signingCredentials = new X509SigningCredentials(certificate);
                // Exports just the public certificate, so the validation key built from it carries
                // no private key.
                var storageCert = certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert);
                var key = new X509SecurityKey(new System.Security.Cryptography.X509Certificates.X509Certificate2(storageCert));
                singleton._webKey = JsonWebKeyConverter.ConvertFromX509SecurityKey(key);
                // The public RSA parameters exported as XML supply the base64 Exponent and
                // Modulus, which are copied into the web key's E and N members.
                var doc = System.Xml.Linq.XDocument.Parse(key.PublicKey.ToXmlString(false));
                singleton._webKey.E = doc.Root?.Elements().Where(x => x.Name == "Exponent").Select(x => x.Value).FirstOrDefault();
                singleton._webKey.N = doc.Root?.Elements().Where(x => x.Name == "Modulus").Select(x => x.Value).FirstOrDefault();
                singleton._certificateThumbprint = certificate.Thumbprint;
            }
        }

        /// <summary>
        /// Clearing the thumbprint forces ApplyCertificate to rebuild even for the same
        /// certificate; the web key stays until it is overwritten or Init finds no certificate.
        /// </summary>
        public static void Reset()
        {
            singleton._signingCredentials = null;
            singleton._certificateThumbprint = null;
            Init();
        }

        internal static SigningCredentials GetSigningCredentials()
        {
            Init();
            return singleton._signingCredentials;
        }

        /// <summary>
        /// Does not call Init, so it stays null until another member has loaded a certificate.
        /// </summary>
        internal static Microsoft.IdentityModel.Tokens.SecurityKey ValidationJsonWebKey
        {
            get { return singleton._webKey; }
        }

        internal static bool IsConfigured()
        {
            Init();
            return singleton._webKey != null && singleton._signingCredentials != null;
        }
    }

    /// <summary>
    /// Static store of symmetric token keys shared by the whole process, plus the PowerCloud
    /// validation key.
    /// </summary>
    internal class STSCredentials
    {
        static STSCredentials singleton = new STSCredentials();

        /// <summary>
        /// Cached after the first successful fetch; it stays null after a failure, so the next call
        /// retries.
        /// </summary>
        static SigningCredentials _powerCloudValidationCredentials;

        private ConcurrentDictionary<int, STSCredential> credentialList = new ConcurrentDictionary<int, STSCredential>();

        private class STSCredential
        {
            /// <summary>
            /// Reads the stored bytes for the month; the first time a month has none, it creates 55
            /// random bytes and persists them, so later reads of the same config produce the same
            /// key.
            /// </summary>
            internal STSCredential(DMGlobalConfig dm, int monthKey)
            {
                byte[] keyBytes = (byte[])dm.ReadGlobalConfigItem("CDS", "STS", "K" + monthKey.ToString(), (object)new byte[0], false);
                if (keyBytes.Length == 0)
                {
                    var s = new RNGCryptoServiceProvider();
                    keyBytes = new byte[55];
                    s.GetBytes(keyBytes);
                    dm.WriteGlobalConfigItem("CDS", "STS", "K" + monthKey.ToString(), (object)keyBytes);
                }

                // PBKDF2 with the fixed salt and 1564 iterations is deterministic: the same stored
                // bytes always yield the same 55-byte HMAC key.
                keyBytes = new Rfc2898DeriveBytes(keyBytes, salt, 1564).GetBytes(55);
                var securityKey = new SymmetricSecurityKey(keyBytes);
                this.SigningCredentials = new SigningCredentials(securityKey, "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256");
            }

            internal static SigningCredentials GetCredentials(byte[] key)
            {
                key = new Rfc2898DeriveBytes(key, salt, 1564).GetBytes(55);
                return new SigningCredentials(new SymmetricSecurityKey(key), "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256");
            }

            /// <summary>
            /// Same derivation as GetCredentials but returns only the key, so for equal input bytes
            /// it matches the key GetCredentials signs with.
            /// </summary>
            internal static SecurityKey GetSecurityKey(byte[] key)
            {
                key = new Rfc2898DeriveBytes(key, salt, 1564).GetBytes(55);
                return (new SigningCredentials(new SymmetricSecurityKey(key), "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256")).Key;
            }

            internal SigningCredentials SigningCredentials { get; private set; }

            internal SecurityKey ValidationKey
            {
                get { return this.SigningCredentials.Key; }
            }

            /// <summary>
            /// Shared by all derivations; changing it changes every derived key, so tokens signed
            /// before would no longer validate.
            /// </summary>
            private static byte[] salt = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
        }

        static void init()
        {

        }


        /// <summary>
        /// Signs with the key of the UTC month that dateTime falls in, creating and storing that
        /// key when missing. On the first call that finds next month's key uncached, it also
        /// prepares that key and deletes the stored key from two months back.
        /// </summary>
        internal static SigningCredentials GetSigningCredentials(DateTimeOffset dateTime)
        {
            init();

            STSCredential sTSCredential = null;

            if (!singleton.credentialList.TryGetValue(GetKey(dateTime), out sTSCredential))
            {
                var dm = new DMGlobalConfig();
                sTSCredential = new STSCredential(dm, GetKey(dateTime));
                // If another thread added the month first, TryAdd fails and the lookup returns the
                // winning instance, so all callers share one credential.
                singleton.credentialList.TryAdd(GetKey(dateTime), sTSCredential);
                singleton.credentialList.TryGetValue(GetKey(dateTime), out sTSCredential);
            }
            try
            {
                // Creating next month's key ahead keeps it ready when the month turns, while
                // deleting the one two months back leaves the current and previous months in
                // config. Example: a call in month 5 adds month 6 and deletes month 3; a call in
                // month 1 adds month 2 and deletes month 11 of the year before.
                if (!singleton.credentialList.ContainsKey(GetNextMonthsKey()))
                {
                    var dm = new DMGlobalConfig();
                    singleton.credentialList.TryAdd(GetNextMonthsKey(), new STSCredential(dm, GetNextMonthsKey()));
                    dm.TryDeleteGlobalConfigItem("CDS", "STS", "K" + GetRemoveMonthsKey());
                }
            }
            catch (Exception ex)
            {
                // Failures here are only traced, so signing with the current month's key still
                // succeeds.
                CalleNex.ClassTrace.TraceError(nameof(GetSigningCredentials), "Error not creating or removing STS credentials: {0}", ex.Message);
                CalleNex.ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
            }

            return sTSCredential == null ? null : sTSCredential.SigningCredentials;
        }

        /// <summary>
        /// A reference without key bytes gets 77 fresh random bytes written onto it; the caller
        /// must keep them, because GetSigningKey needs the same bytes to rebuild the validation
        /// key.
        /// </summary>
        internal static SigningCredentials GetSigningCredentials(UserTokenReference tokenReference)
        {
            if (tokenReference.Key == null || tokenReference.Key.Length == 0)
            {
                var s = new RNGCryptoServiceProvider();
                var keyBytes = new byte[77];
                s.GetBytes(keyBytes);
                tokenReference.Key = keyBytes;
            }

            return STSCredential.GetCredentials(tokenReference.Key);
        }



        /// <summary>
        /// Year * 100 + Month in UTC, so December of a year ends in 12 and January of the next ends
        /// in 01, and servers in different time zones agree on the key.
        /// </summary>
        static int GetKey(DateTimeOffset dateTime)
        {
            var utcDateTime = dateTime.ToUniversalTime();
            return utcDateTime.Year * 100 + utcDateTime.Month;
        }

        static int GetNextMonthsKey()
        {
            // Steps back to day 1 of the current month before shifting months, then builds the
            // same yyyyMM form as GetKey.
            var utcDateTime = DateTimeOffset.UtcNow.Subtract(TimeSpan.FromDays(DateTimeOffset.UtcNow.Day - 1));
            utcDateTime = utcDateTime.AddMonths(1);
            return utcDateTime.Year * 100 + utcDateTime.Month;
        }

        static int GetRemoveMonthsKey()
        {
            var utcDateTime = DateTimeOffset.UtcNow.Subtract(TimeSpan.FromDays(DateTimeOffset.UtcNow.Day - 1));
            utcDateTime = utcDateTime.AddMonths(-2);
            return utcDateTime.Year * 100 + utcDateTime.Month;
        }

        /// <summary>
        /// Unlike the signing overload, it skips the next-month upkeep. If the month's bytes are
        /// absent from config, a new random key is created and stored, and tokens signed with the
        /// earlier key will not validate against it.
        /// </summary>
        internal static SecurityKey GetSigningKeyForValidation(DateTimeOffset dateTime)
        {
            init();
            STSCredential sTSCredential = null;

            if (!singleton.credentialList.TryGetValue(GetKey(dateTime), out sTSCredential))
            {
                var dm = new DMGlobalConfig();
                sTSCredential = new STSCredential(dm, GetKey(dateTime));
                singleton.credentialList.TryAdd(GetKey(dateTime), sTSCredential);
                singleton.credentialList.TryGetValue(GetKey(dateTime), out sTSCredential);
            }
            return sTSCredential == null ? null : sTSCredential.ValidationKey;
        }

        /// <summary>
        /// Fetches the PowerCloud signing certificate from its federation metadata once and caches
        /// RSA-SHA256 credentials built from it; a null certificate or an exception is traced and
        /// returns null without caching.
        /// </summary>
        internal static SecurityKey GetSigningKeyForValidationOfPowerCloudToken()
        {
            if (_powerCloudValidationCredentials == null)
            {
                try
                {
                    using (var api = new RenviLix.Server.PowerCloud.PbxRegisterApi(true))
                    {
                        var x509cert = api.GetFedearationMetadata();

                        if (x509cert == null)
                        {
                            CalleNex.ClassTrace.TraceError(nameof(GetSigningKeyForValidationOfPowerCloudToken), "Cannot get validation key from PowerCloud Backend: {0}", RenviLix.Properties.Settings.Default.PowerCloud_LicenseServer);
                            return null;
                        }
                        _powerCloudValidationCredentials = new SigningCredentials(new X509SecurityKey(x509cert), Microsoft.IdentityModel.Tokens.SecurityAlgorithms.RsaSha256);
                    }
                }
                catch (Exception ex)
                {

                    CalleNex.ClassTrace.TraceError(nameof(GetSigningKeyForValidationOfPowerCloudToken), "Cannot get validation key: {0}", ex.Message);
                    CalleNex.ClassTrace.TraceExceptionStackTraceOnVerbose(ex);

                }


            }
            return _powerCloudValidationCredentials?.Key;
        }

        /// <summary>
        /// Derives the validation key from the reference's stored bytes with the same PBKDF2 step
        /// used for signing.
        /// </summary>
        internal static SecurityKey GetSigningKey(UserTokenReference userTokenReference)
        {
            init();
            return STSCredential.GetSecurityKey(userTokenReference.Key);
        }
    }

    /// <summary>
    /// Principal for a user known only by name; the constructor loads the user's roles and state
    /// through Refresh, so construction throws for unknown or locked users.
    /// </summary>
    internal class SUnauthorizedPrincipal : SPrincipal
    {
        private string _username;
        internal SUnauthorizedPrincipal(string username) : base(new System.Security.Principal.GenericIdentity(username))
        {
            _username = username;
            Refresh();
        }

        public override void Refresh()
        {
            DMSecurity datamanager = new LanvaNex.Datamanager.DMSecurity();
            DataSetSecurity dataSet = new LanvaNex.Datamanager.DataSetSecurity();
            // Fills one row per role of the user; zero rows means no such user, and access is
            // denied.
            datamanager.fillDataSetWithUserAndRoles(ref dataSet, _username, false, false);

            if (dataSet.IppbxUserWithRoles.Rows.Count == 0)
            {
                throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(
                    SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eACCESSDENIED,
                    SWConfigDataSharedLib.Exceptions.SMessageResources.MSG01834,
                    _username);
            }

            DataSetSecurity.IppbxUserWithRolesRow row =
                (DataSetSecurity.IppbxUserWithRolesRow)dataSet.IppbxUserWithRoles.Rows[0];
            System.Collections.Specialized.StringCollection roles =
                new System.Collections.Specialized.StringCollection();

            // User fields come from the first row, while roles are gathered from all rows with
            // duplicates dropped.
            foreach (DataSetSecurity.IppbxUserWithRolesRow checkRow in dataSet.IppbxUserWithRoles.Rows)
            {
                if (!roles.Contains(checkRow.RoleName))
                {
                    ClassTrace.TraceVerbose(
                        string.Format("IpPbxUser {0} has Role {1}", this.Identity.Name, checkRow.RoleName));
                    roles.Add(checkRow.RoleName);
                }
            }

            // These are set before the lock check, so a locked user still leaves updated roles and
            // flags behind when the exception is thrown.
            this.m_RoleNames = roles;
            this.m_bPasswordExpired = row.PasswordExpired;
            this.m_bLocked = row.Locked;

            if (this.m_bLocked)
            {
                ClassTrace.TraceWarning(nameof(Refresh), @"{0} is locked", _username);
                throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(
                    SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eBADLOGON, SWConfigDataSharedLib.Exceptions.SMessageResources.MSG02027,
                    _username);
            }

            // The getters below cast gc back to SIpPbxIndentity, so it must be set here before any
            // of them is called.
            this.gc = new SIpPbxIndentity(row.UserID, false);
            this.m_InitTime = DateTime.Now;
        }

        public override int GetIpPbxUserID()
        {
            return ((SIpPbxIndentity)this.gc).IpPbxUserID;
        }

        public override string GetIpPbxUserName()
        {
            return ((SIpPbxIndentity)this.gc).IpPbxUserName;
        }

        public override string GetUniquePrincipalName()
        {
            return ((SIpPbxIndentity)this.gc).UniquePrincipalName;
        }

        public override string GetTenantDomain()
        {
            return ((SIpPbxIndentity)this.gc).UniquePrincipalName;
        }

        public override string GetAdminProfileName()
        {
            return ((SIpPbxIndentity)this.gc).AdminProfile;
        }

        public override string GetUserEmailAddress()
        {
            return ((SIpPbxIndentity)this.gc).UserEmailAddress;
        }

        /// <summary>
        /// Only the principal's own user name is offered, and SelectedPrincipal ignores its
        /// argument and returns this instance.
        /// </summary>
        public override string[] GetPossibleIpPbxUserNames()
        {
            return new string[] { this.GetIpPbxUserName() };
        }

        public override SPrincipal SelectedPrincipal(string SelectedIpPbxUserName)
        {
            return this;
        }

        public override void Reset()
        {
        }
    }
}
