using System;
using System.Collections.Specialized;
using System.Security.Claims;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Security;

namespace RenviLix.Security
{
    /// <summary>
    /// A user who signed in with a security token this server issued (REST and web clients). The
    /// token names the user; the roles are the user's roles in the store, read like those of a
    /// user signed in with a password. A hash of the token is kept, so a cached principal is only
    /// reused for the same token.
    /// </summary>
    public class SFederatedPrincipal : SPrincipal
    {
        protected SIpPbxIndentity m_Identity;
        protected byte[] m_TokenHash;

        public SFederatedPrincipal(ClaimsPrincipal claimsPrincipal, string encodedToken)
            : base(claimsPrincipal.Identity)
        {
            ClassTrace.TraceInfo("SFederatedPrincipal(" + claimsPrincipal.Identity.Name + ")");
            Refresh(claimsPrincipal, encodedToken);
        }

        /// <summary>
        /// Takes over the validated claims of a (new) token.
        /// </summary>
        public void Refresh(ClaimsPrincipal claimsPrincipal, string encodedToken)
        {
            lock (lockThis)
            {
                gc = claimsPrincipal.Identity;
                m_Identity = new SIpPbxIndentity(CalleNex.GetUserID(claimsPrincipal));
                m_TokenHash = SecurityHelper.GetHash(encodedToken);
                LoadRoles();
            }
        }

        /// <summary>
        /// True when the token is the one this principal was made from.
        /// </summary>
        internal bool CheckHash(string encodedToken)
        {
            return SecurityHelper.CompareHash(m_TokenHash, encodedToken);
        }

        /// <summary>
        /// Reads the user's roles again; the token itself stays.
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
            DMSecurity dmSecurity = new DMSecurity();
            DataSetSecurity dataSetSecurity = new DataSetSecurity();
            dmSecurity.fillDataSetWithUserAndRoles(ref dataSetSecurity, m_Identity.Name, false, true);

            StringCollection roleNames = new StringCollection();
            foreach (DataSetSecurity.IppbxUserWithRolesRow row in dataSetSecurity.IppbxUserWithRoles.Rows)
            {
                if (!roleNames.Contains(row.RoleName))
                {
                    roleNames.Add(row.RoleName);
                }
                m_bPasswordExpired = row.PasswordExpired;
                m_bLocked = row.Locked;
            }
            m_RoleNames = roleNames;
            ClassTrace.TraceVerbose("LoadRoles", "User {0} has roles {1}", m_Identity.Name, RolesString());
            m_InitTime = DateTime.Now;
        }

        public override int GetIpPbxUserID()
        {
            return m_Identity.IpPbxUserID;
        }

        public override string GetIpPbxUserName()
        {
            return m_Identity.IpPbxUserName;
        }

        public override string GetUniquePrincipalName()
        {
            return m_Identity.UniquePrincipalName;
        }

        public override string GetTenantDomain()
        {
            return m_Identity.TenantDomain;
        }

        public override string GetAdminProfileName()
        {
            return m_Identity.AdminProfile;
        }

        public override string GetUserEmailAddress()
        {
            return m_Identity.UserEmailAddress;
        }

        public override string[] GetPossibleIpPbxUserNames()
        {
            return new string[] { m_Identity.IpPbxUserName };
        }

        public override SPrincipal SelectedPrincipal(string SelectedIpPbxUserName)
        {
            return this;
        }

        /// <summary>
        /// Forgets the token: the next use with any token builds the principal from it again.
        /// </summary>
        public override void Reset()
        {
            m_TokenHash = new byte[0];
        }
    }
}
