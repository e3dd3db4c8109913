/*
 * Wraps the framework's RegistrySecurity and RegistryAccessRule so that callers of this library
 * only use these types. Each wrapper holds the framework object in Inner, which only this assembly
 * can read when it applies the list to a key. Adding and removing rules pass straight through to
 * the wrapped list.
 */
using System.Security.AccessControl;
using System.Security.Principal;

namespace IpPbx.Win32.AccessControl
{
    /// <summary>
    /// Access control list of a key opened through IpPbx.Win32.RegistryKey (any registry view).
    /// </summary>
    public class RegistrySecurity
    {
        internal System.Security.AccessControl.RegistrySecurity Inner { get; private set; }

        /// <summary>
        /// Starts from an empty framework access list, so it holds no rules until AddAccessRule is
        /// called.
        /// </summary>
        public RegistrySecurity()
            : this(new System.Security.AccessControl.RegistrySecurity())
        {
        }

        internal RegistrySecurity(System.Security.AccessControl.RegistrySecurity cInner)
        {
            Inner = cInner;
        }

        public void AddAccessRule(RegistryAccessRule cRule)
        {
            Inner.AddAccessRule(cRule.Inner);
        }

        public bool RemoveAccessRule(RegistryAccessRule cRule)
        {
            // Returns the framework's result, which is false when no matching rule was removed.
            return Inner.RemoveAccessRule(cRule.Inner);
        }

        /// <summary>One allow or deny entry for an account on a key.</summary>
        public class RegistryAccessRule
        {
            internal System.Security.AccessControl.RegistryAccessRule Inner { get; private set; }

            /// <summary>
            /// The framework resolves the identity from the account name string.
            /// </summary>
            public RegistryAccessRule(string sIdentity, RegistryRights eRights, InheritanceFlags eInheritance,
                PropagationFlags ePropagation, AccessControlType eType)
            {
                Inner = new System.Security.AccessControl.RegistryAccessRule(sIdentity, eRights, eInheritance, ePropagation, eType);
            }

            /// <summary>
            /// This overload takes an identity that is already resolved, such as a
            /// SecurityIdentifier.
            /// </summary>
            public RegistryAccessRule(IdentityReference cIdentity, RegistryRights eRights, InheritanceFlags eInheritance,
                PropagationFlags ePropagation, AccessControlType eType)
            {
                Inner = new System.Security.AccessControl.RegistryAccessRule(cIdentity, eRights, eInheritance, ePropagation, eType);
            }
        }
    }
}
