using System;
using System.Security.Principal;

namespace RenviLix.Security
{
    /// <summary>
    /// A caller that did not authenticate and asks only for what needs no identity (the help pages
    /// of the REST endpoints). It stands for no user and holds no roles.
    /// </summary>
    public class SAnonymousPrincipal : SPrincipal
    {
        public SAnonymousPrincipal()
            : base(new GenericIdentity(string.Empty))
        {
        }

        public override void Refresh()
        {
            m_InitTime = DateTime.Now;
        }

        public override int GetIpPbxUserID()
        {
            return 0;
        }

        public override string GetIpPbxUserName()
        {
            return null;
        }

        public override string GetUniquePrincipalName()
        {
            return null;
        }

        public override string GetTenantDomain()
        {
            return null;
        }

        public override string GetAdminProfileName()
        {
            return null;
        }

        public override string GetUserEmailAddress()
        {
            return null;
        }

        public override string[] GetPossibleIpPbxUserNames()
        {
            return new string[0];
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
