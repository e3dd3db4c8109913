using System;
using System.Collections.Specialized;
using System.Security.Principal;

namespace RenviLix.Security
{
    /// <summary>
    /// A desk phone (DCF device) acting for the user it belongs to. It authenticated with a PIN,
    /// which also protects the files handed out to it. Device principals age after
    /// SLoginManager.DcfExpireTimeSpan, much sooner than user principals, so a moved or reassigned
    /// device is seen on its next requests. They hold no roles.
    /// </summary>
    public abstract class SDcfPrincipal : SPrincipal
    {
        protected SIpPbxIndentity m_Identity;
        protected string m_Pin;

        internal SDcfPrincipal(IIdentity identity)
            : base(identity)
        {
        }

        /// <summary>
        /// The PIN the device authenticates with.
        /// </summary>
        public string Pin
        {
            get
            {
                return m_Pin;
            }
        }

        public override bool IsExpired
        {
            get
            {
                return DateTime.Now - m_InitTime > SLoginManager.DcfExpireTimeSpan;
            }
        }

        /// <summary>
        /// Binds the principal to the device's user and PIN as just read.
        /// </summary>
        protected void SetUser(int userId, string pin)
        {
            m_Identity = new SIpPbxIndentity(userId);
            m_Pin = pin;
            m_RoleNames = new StringCollection();
            m_InitTime = DateTime.Now;
        }

        public override int GetIpPbxUserID()
        {
            return m_Identity == null ? 0 : m_Identity.IpPbxUserID;
        }

        public override string GetIpPbxUserName()
        {
            return m_Identity?.IpPbxUserName;
        }

        public override string GetUniquePrincipalName()
        {
            return m_Identity?.UniquePrincipalName;
        }

        public override string GetTenantDomain()
        {
            return m_Identity?.TenantDomain;
        }

        public override string GetAdminProfileName()
        {
            return m_Identity?.AdminProfile;
        }

        public override string GetUserEmailAddress()
        {
            return m_Identity?.UserEmailAddress;
        }

        public override string[] GetPossibleIpPbxUserNames()
        {
            return new string[] { GetIpPbxUserName() };
        }

        public override SPrincipal SelectedPrincipal(string SelectedIpPbxUserName)
        {
            return this;
        }

        /// <summary>
        /// Forgets the PIN; the next use reads the device again.
        /// </summary>
        public override void Reset()
        {
            m_Pin = null;
            Expire();
        }
    }
}
