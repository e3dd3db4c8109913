/*
 * Represents an administrator whose claims token names an administrator profile. The roles are
 * rebuilt from that profile's API roles in the security store on every refresh. The principal
 * keeps a hash of the encoded token, not the token itself, and CheckHash lets a caller confirm
 * that a presented token is the one this principal was built from. The PBX user id and name come
 * from CalleNex reading the claims, and the other identity values are read straight from claims.
 * Refreshes run under the base lockThis, so identity, profile, hash and roles are replaced
 * together.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Claims;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Security;

namespace RenviLix.Security
{
    /// <summary>
    /// An administrator of the cloud back end (token issued by PowerCloud.STS) managing this
    /// instance. The token names the administrator profile; the roles are the API roles of that
    /// profile in the store. A hash of the token is kept, so a cached principal is only reused for
    /// the same token.
    /// </summary>
    public class SPowerCloudPrincipal : SPrincipal
    {
        /// <summary>
        /// Kept so the getters below can read claims at call time instead of copying them at
        /// construction.
        /// </summary>
        protected ClaimsPrincipal m_ClaimsPrincipal;
        /// <summary>
        /// Hash of the encoded token. Set on each token refresh and replaced by an empty array in
        /// Reset.
        /// </summary>
        protected byte[] m_TokenHash;

        public SPowerCloudPrincipal(ClaimsPrincipal claimsPrincipal, string encodedToken)
            : base(claimsPrincipal.Identity)
        {
            ClassTrace.TraceInfo("SPowerCloudPrincipal(" + claimsPrincipal.Identity.Name + ")");
            // The constructor goes through the same Refresh used for a new token, so both paths
            // fill the state in one place.
            Refresh(claimsPrincipal, encodedToken);
        }

        /// <summary>
        /// The internal name of the administrator profile the token grants.
        /// </summary>
        public string AdminProfile { get; private set; }

        public void Refresh(ClaimsPrincipal claimsPrincipal, string encodedToken)
        {
            lock (lockThis)
            {
                // The base's gc is replaced along with the claims, so the base identity follows
                // the newest token.
                gc = claimsPrincipal.Identity;
                m_ClaimsPrincipal = claimsPrincipal;
                AdminProfile = claimsPrincipal.FindFirst("AdminProfile")?.Value;
                m_TokenHash = SecurityHelper.GetHash(encodedToken);
                // Roles are loaded last, after AdminProfile has been read from the new token.
                LoadRoles();
            }
        }

        /// <summary>
        /// Compares a presented token against the stored hash, so a cached principal is reused only
        /// for the same token.
        /// </summary>
        internal bool CheckHash(string encodedToken)
        {
            return SecurityHelper.CompareHash(m_TokenHash, encodedToken);
        }

        /// <summary>
        /// Reloads roles for the current profile without touching the token, its hash or the
        /// claims, so role changes in the store take effect on the next refresh.
        /// </summary>
        public override void Refresh()
        {
            lock (lockThis)
            {
                LoadRoles();
            }
        }

        private void LoadRoles()
        {
            StringCollection roleNames = new StringCollection();
            // Without a profile claim the store is not queried and the principal ends up with no
            // roles.
            if (!string.IsNullOrEmpty(AdminProfile))
            {
                DMSecurity dmSecurity = new DMSecurity();
                DataSetSecurity dataSetSecurity = new DataSetSecurity();
                dmSecurity.fillDataSetWithAdminProfiles(ref dataSetSecurity);
                // Profile names match without regard to case, and the first match wins.
                var profile = dataSetSecurity.AdminProfiles.FirstOrDefault(x => string.Equals(x.Name, AdminProfile, StringComparison.OrdinalIgnoreCase));
                if (profile != null)
                {
                    foreach (var entry in profile.GetAdminProfileEntryRows())
                    {
                        // Several entries of a profile can name the same API role, so each role
                        // name is kept once.
                        if (!roleNames.Contains(entry.APIRoleName))
                        {
                            roleNames.Add(entry.APIRoleName);
                        }
                    }
                }
                else
                {
                    // An unknown profile gives an empty role list rather than an error.
                    ClassTrace.TraceWarning("LoadRoles", "Unknown administrator profile {0}", AdminProfile);
                }
            }
            // The role list is built in full first and then assigned whole. m_InitTime is set on
            // every load, even when the list is empty.
            m_RoleNames = roleNames;
            m_InitTime = DateTime.Now;
        }

        public override int GetIpPbxUserID()
        {
            return CalleNex.GetUserID(m_ClaimsPrincipal);
        }

        public override string GetIpPbxUserName()
        {
            return CalleNex.GetUserName(m_ClaimsPrincipal);
        }

        public override string GetUniquePrincipalName()
        {
            return m_ClaimsPrincipal.FindFirst(ClaimTypes.Upn)?.Value;
        }

        public override string GetTenantDomain()
        {
            return m_ClaimsPrincipal.FindFirst("tenant_domain")?.Value;
        }

        public override string GetAdminProfileName()
        {
            return AdminProfile;
        }

        public override string GetUserEmailAddress()
        {
            return m_ClaimsPrincipal.FindFirst(ClaimTypes.Email)?.Value;
        }

        public override string[] GetPossibleIpPbxUserNames()
        {
            // A cloud administrator has exactly one user name, taken from the claims.
            return new string[] { GetIpPbxUserName() };
        }

        public override SPrincipal SelectedPrincipal(string SelectedIpPbxUserName)
        {
            // Any name is accepted and this principal is returned unchanged, so a selection never
            // switches users.
            return this;
        }

        public override void Reset()
        {
            // The hash is replaced by an empty array, so the principal no longer holds the hash of
            // its token.
            m_TokenHash = new byte[0];
        }
    }
}
