/*
 * Builds, caches and reuses principal objects for several kinds of login (password, digest header,
 * MAC address, federated token, trusted identity and Windows principal), and answers role and
 * security-level questions on them. Each static Get method first looks in the SLoginManager cache
 * by name or identity. On a miss it takes the shared StaticLock, looks again, and only then
 * creates and caches a new principal, so a caller that waited on the lock can pick up a principal
 * another thread just cached instead of building its own. The principal it ends up with is then
 * refreshed when IsExpired finds it older than SLoginManager.ExprireTimeSpan; for password, token
 * and digest logins a live principal is also checked against the credential presented. Role names
 * in m_RoleNames drive IsInRole, SecurityLevel and Roles, while SIpPbxIndentity loads user details
 * once through a data adapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Principal;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Security.HTTPDigest;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;

namespace RenviLix.Security
{
    /// <summary>
    /// Abstract base for all principal kinds. Subclasses supply user lookups, refresh and reset
    /// through the abstract members, while this class keeps the role names, the creation time and
    /// the wrapped identity.
    /// </summary>
    public abstract class SPrincipal : IPrincipal
    {
        /// <summary>
        /// Internal static, so subclasses share it; STrustedPrincipal traces through it in its
        /// constructor.
        /// </summary>
        internal static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo((SWConfigDataSharedLib.Tracing.TraceModules)50, typeof(SPrincipal));
        /// <summary>
        /// One lock for every static Get method and every principal kind, so creating principals
        /// for different names or types also waits on one shared lock.
        /// </summary>
        private static object StaticLock = new object();

        /// <summary>
        /// Starts empty in the constructor, so until a subclass fills it a principal has no roles
        /// and a SecurityLevel of 0.
        /// </summary>
        protected StringCollection m_RoleNames;
        /// <summary>
        /// Start of the validity window that IsExpired measures against; Expire and RevokeAllTokens
        /// push it to DateTime.MinValue to force the next Get call to refresh.
        /// </summary>
        protected DateTime m_InitTime;
        /// <summary>
        /// GetIpPbxPrincipal holds this while it decides on and runs Refresh, so two requests for
        /// the same cached user don't refresh it at the same time.
        /// </summary>
        protected object lockThis = new object();

        public abstract void Refresh();
        public abstract int GetIpPbxUserID();
        public abstract string GetIpPbxUserName();
        public abstract string GetUniquePrincipalName();
        public abstract string GetTenantDomain();
        public abstract string GetAdminProfileName();
        public abstract string GetUserEmailAddress();
        public abstract string[] GetPossibleIpPbxUserNames();
        public abstract SPrincipal SelectedPrincipal(string SelectedIpPbxUserName);
        public abstract void Reset();

        /// <summary>
        /// Internal, so only types in this assembly can derive from it. Stamps m_InitTime with
        /// local time, which starts the expiry window at construction.
        /// </summary>
        internal SPrincipal(IIdentity Identity)
        {
            m_RoleNames = new StringCollection();
            m_InitTime = DateTime.Now;
            gc = Identity;
        }


        /// <summary>
        /// Returns the password principal for Username, creating and caching one on first use. The
        /// first lookup runs without the lock to serve the common cache hit cheaply. A cached entry
        /// of another principal type under the same name counts as a miss and leads to a new
        /// SIpPbxPrincipal being created and cached.
        /// </summary>
        internal static SIpPbxPrincipal GetIpPbxPrincipal(string Username, string PlainPassword)
        {
            ClassTrace.TraceInfo("GetIpPbxPrincipal", "({0})", new object[]{Username});
            SIpPbxPrincipal ipPbxPrincipal = null;

            SPrincipal sprincipal = SLoginManager.GetCachedPrincipal(Username);
            if (sprincipal != null && sprincipal is SIpPbxPrincipal)
            {
                ipPbxPrincipal = (SIpPbxPrincipal)sprincipal;
            }
            if (ipPbxPrincipal == null)
            {
                lock (StaticLock)
                {
                    // Repeated under the lock because another thread may have cached the principal
                    // between the first lookup and acquiring StaticLock.
                    sprincipal = SLoginManager.GetCachedPrincipal(Username);
                    if (sprincipal != null && sprincipal is SIpPbxPrincipal)
                    {
                        ipPbxPrincipal = (SIpPbxPrincipal)sprincipal;
                    }
                    if (ipPbxPrincipal == null)
                    {
                        ipPbxPrincipal = new SIpPbxPrincipal(Username, PlainPassword);
                        SLoginManager.CachePrincipal(ipPbxPrincipal);
                    }
                }
            }
            if (ipPbxPrincipal != null)
            {
                lock (ipPbxPrincipal.lockThis)
                {
                    // An expired principal is refreshed with the presented credentials without a
                    // password check. A live one is refreshed only when CheckPassword rejects
                    // PlainPassword, so a mismatch is passed to Refresh rather than turned down
                    // here.
                    if (ipPbxPrincipal.IsExpired)
                    {
                        ClassTrace.TraceInfo((object)"Principal Expired");
                        ipPbxPrincipal.Refresh(Username, PlainPassword);
                    }
                    else if (!ipPbxPrincipal.CheckPassword(PlainPassword))
                    {
                        ClassTrace.TraceInfo((object)"Password mismatch");
                        ipPbxPrincipal.Refresh(Username, PlainPassword);
                    }
                }
            }
            if (ipPbxPrincipal == null)
            {
                ClassTrace.TraceInfo((object)string.Format("done() returning null", new object[0]));
            }
            else
            {
                ClassTrace.TraceInfo((object)string.Format("done() returning {0}", (object)ipPbxPrincipal.Identity.Name));
            }
            return ipPbxPrincipal;
        }

        /// <summary>
        /// Digest login for a MAC-address header, keyed by the header's identity name; the as cast
        /// turns an entry of another type into a miss. Unlike the password path, no per-principal
        /// lock is held around Refresh or Validate.
        /// </summary>
        internal static SDcfPrincipalMacAddress GetDcfPrincipal(DigestHeaderMacAddress digestHeader)
        {
            ClassTrace.TraceInfo("GetDcfPrincipal", "digest ({0})", new object[]{digestHeader.GetIdentityName()});

            SDcfPrincipalMacAddress preturn = null;

            // previous fetched principal
            SDcfPrincipalMacAddress dcfPbxPrincipal = SLoginManager.GetCachedPrincipal(digestHeader.GetIdentityName()) as SDcfPrincipalMacAddress;
            if (dcfPbxPrincipal != null)
            {
                preturn = dcfPbxPrincipal;
            }

            if (preturn == null)
            {
                lock (StaticLock)
                {
                    dcfPbxPrincipal = SLoginManager.GetCachedPrincipal(digestHeader.GetIdentityName()) as SDcfPrincipalMacAddress;
                    if (dcfPbxPrincipal != null)
                    {
                        preturn = dcfPbxPrincipal;
                    }

                    if (preturn == null) // still null
                    {
                        preturn = new SDcfPrincipalMacAddress(digestHeader);
                        SLoginManager.CachePrincipal(preturn);
                    }
                }
            }
            // preturn is non-null here because both branches above assign it. An expired principal
            // is rebuilt from the header; otherwise Validate checks this header against the cached
            // principal on every call.
            if (preturn.IsExpired)
            {
                ClassTrace.TraceInfo((object)"Principal Expired");
                preturn.Refresh(digestHeader);
            }
            else
            {
                ClassTrace.TraceInfo((object)"Principal Validation");
                preturn.Validate(digestHeader);
            }
            ClassTrace.TraceInfo((object)("done() returning " + preturn.Identity.Name));
            return preturn;
        }
        /// <summary>
        /// Same flow as the MAC-address digest overload, but for DigestHeaderInternal; a cached
        /// SDcfPrincipalMacAddress under the same name does not satisfy this lookup and a new
        /// SDcfPrincipalInternal is created.
        /// </summary>
        internal static SDcfPrincipalInternal GetDcfPrincipal(DigestHeaderInternal digestHeader)
        {
            ClassTrace.TraceInfo("GetDcfPrincipal", "digest ({0})", new object[] { digestHeader.GetIdentityName() });

            SDcfPrincipalInternal preturn = null;

            // previous fetched principal
            SDcfPrincipalInternal dcfPbxPrincipal = SLoginManager.GetCachedPrincipal(digestHeader.GetIdentityName()) as SDcfPrincipalInternal;
            if (dcfPbxPrincipal != null)
            {
                preturn = dcfPbxPrincipal;
            }

            if (preturn == null)
            {
                lock (StaticLock)
                {
                    dcfPbxPrincipal = SLoginManager.GetCachedPrincipal(digestHeader.GetIdentityName()) as SDcfPrincipalInternal;
                    if (dcfPbxPrincipal != null)
                    {
                        preturn = dcfPbxPrincipal;
                    }

                    if (preturn == null) // still null
                    {
                        preturn = new SDcfPrincipalInternal(digestHeader);
                        SLoginManager.CachePrincipal(preturn);
                    }
                }
            }
            if (preturn.IsExpired)
            {
                ClassTrace.TraceInfo((object)"Principal Expired");
                preturn.Refresh(digestHeader);
            }
            else
            {
                ClassTrace.TraceInfo((object)"Principal Validation");
                preturn.Validate(digestHeader);
            }
            ClassTrace.TraceInfo((object)("done() returning " + preturn.Identity.Name));
            return preturn;
        }

        /// <summary>
        /// Overload with no credential to check: the normalized MAC address string is used
        /// unchanged as the cache key, and the principal is only refreshed on expiry, never
        /// validated.
        /// </summary>
        internal static SDcfPrincipalMacAddress GetDcfPrincipal(string normalizedMacAddress)
        {
            ClassTrace.TraceInfo("GetDcfPrincipal", "No authentication ({0})", new object[] { normalizedMacAddress });

            SDcfPrincipalMacAddress preturn = null;

            SDcfPrincipalMacAddress dcfPbxPrincipal = SLoginManager.GetCachedPrincipal(normalizedMacAddress) as SDcfPrincipalMacAddress;
            if (dcfPbxPrincipal != null)
            {
                preturn = dcfPbxPrincipal;
            }

            if (preturn == null)
            {
                lock (StaticLock)
                {
                    dcfPbxPrincipal = SLoginManager.GetCachedPrincipal(normalizedMacAddress) as SDcfPrincipalMacAddress;
                    if (dcfPbxPrincipal != null)
                    {
                        preturn = dcfPbxPrincipal;
                    }

                    if (preturn == null) // still null
                    {
                        preturn = new SDcfPrincipalMacAddress(normalizedMacAddress);
                        SLoginManager.CachePrincipal(preturn);
                    }
                }
            }
            if (preturn.IsExpired)
            {
                ClassTrace.TraceInfo((object)"Principal Expired");
                preturn.Refresh();
            }
            ClassTrace.TraceInfo((object)("done() returning " + preturn.Identity.Name));
            return preturn;
        }

        /// <summary>
        /// Token login: a new principal is built from the claims CalleNex.GetClaimsPrincipal
        /// returns for userName and encodedToken, and keeps the token so CheckHash can compare it
        /// later. An expired principal gets fresh claims with null as the third argument, while a
        /// token mismatch passes the current principal as that argument. Both refreshes use the
        /// cached Identity.Name rather than userName.
        /// </summary>
        internal static SFederatedPrincipal GetFederatedPrincipal(string userName, string encodedToken)
        {
            ClassTrace.TraceInfo("GetIpPbxPrincipal", "(claimsPrincipal: {0})", new object[] { userName});
            SFederatedPrincipal claimsPrincipal = null;

            SPrincipal sprincipal = SLoginManager.GetCachedPrincipal(userName);
            if (sprincipal != null && sprincipal is SFederatedPrincipal)
            {
                claimsPrincipal = (SFederatedPrincipal)sprincipal;
            }
            if (claimsPrincipal == null)
            {
                lock (StaticLock)
                {
                    sprincipal = SLoginManager.GetCachedPrincipal(userName);
                    if (sprincipal != null && sprincipal is SFederatedPrincipal)
                    {
                        claimsPrincipal = (SFederatedPrincipal)sprincipal;
                    }
                    if (claimsPrincipal == null)
                    {
                        claimsPrincipal = new SFederatedPrincipal(CalleNex.GetClaimsPrincipal(userName, encodedToken, null), encodedToken);
                        SLoginManager.CachePrincipal(claimsPrincipal);
                    }
                }
            }
            if (claimsPrincipal != null)
            {
                if (claimsPrincipal.IsExpired)
                {
                    ClassTrace.TraceInfo((object)"Principal Expired");
                    claimsPrincipal.Refresh(CalleNex.GetClaimsPrincipal(claimsPrincipal.Identity.Name, encodedToken, null), encodedToken);
                }
                else if (!claimsPrincipal.CheckHash(encodedToken))
                {
                    ClassTrace.TraceInfo((object)"Token mismatch");
                    claimsPrincipal.Refresh(CalleNex.GetClaimsPrincipal(claimsPrincipal.Identity.Name, encodedToken, claimsPrincipal), encodedToken);
                }
            }
            if (claimsPrincipal == null)
            {
                ClassTrace.TraceInfo((object)string.Format("done() returning null", new object[0]));
            }
            else
            {
                ClassTrace.TraceInfo((object)string.Format("done() returning {0}", (object)claimsPrincipal.Identity.Name));
            }
            return claimsPrincipal;
        }
        /// <summary>
        /// Mirrors GetFederatedPrincipal for SPowerCloudPrincipal. Because the cache lookup uses
        /// only userName, an SFederatedPrincipal cached under the same name counts as a miss here,
        /// and the other way round.
        /// </summary>
        internal static SPowerCloudPrincipal GetFederatedPowerCloudPrincipal(string userName, string encodedToken)
        {
            ClassTrace.TraceInfo("GetFederatedPowerCloudPrincipal", "(claimsPrincipal: {0})", new object[] { userName });
            SPowerCloudPrincipal claimsPrincipal = null;

            SPrincipal sprincipal = SLoginManager.GetCachedPrincipal(userName);
            if (sprincipal != null && sprincipal is SPowerCloudPrincipal)
            {
                claimsPrincipal = (SPowerCloudPrincipal)sprincipal;
            }
            if (claimsPrincipal == null)
            {
                lock (StaticLock)
                {
                    sprincipal = SLoginManager.GetCachedPrincipal(userName);
                    if (sprincipal != null && sprincipal is SPowerCloudPrincipal)
                    {
                        claimsPrincipal = (SPowerCloudPrincipal)sprincipal;
                    }
                    if (claimsPrincipal == null)
                    {
                        claimsPrincipal = new SPowerCloudPrincipal(CalleNex.GetClaimsPrincipal(userName, encodedToken, null), encodedToken);
                        SLoginManager.CachePrincipal(claimsPrincipal);
                    }
                }
            }
            if (claimsPrincipal != null)
            {
                if (claimsPrincipal.IsExpired)
                {
                    ClassTrace.TraceInfo((object)"Principal Expired");
                    claimsPrincipal.Refresh(CalleNex.GetClaimsPrincipal(claimsPrincipal.Identity.Name, encodedToken, null), encodedToken);
                }
                else if (!claimsPrincipal.CheckHash(encodedToken))
                {
                    ClassTrace.TraceInfo((object)"Token mismatch");
                    claimsPrincipal.Refresh(CalleNex.GetClaimsPrincipal(claimsPrincipal.Identity.Name, encodedToken, claimsPrincipal), encodedToken);
                }
            }
            if (claimsPrincipal == null)
            {
                ClassTrace.TraceInfo((object)string.Format("done() returning null", new object[0]));
            }
            else
            {
                ClassTrace.TraceInfo((object)string.Format("done() returning {0}", (object)claimsPrincipal.Identity.Name));
            }
            return claimsPrincipal;
        }

        /// <summary>
        /// Keyed by the IIdentity object rather than a name string. No credential is checked: an
        /// existing principal is only refreshed once expired, and a new one refreshes itself in its
        /// constructor.
        /// </summary>
        internal static STrustedPrincipal GetTrustedPrincipal(IIdentity identity)
        {
            ClassTrace.TraceInfo("GetTrustedPrincipal", "({0})", new object[1]
            {
                (object) identity.Name
            });
            STrustedPrincipal strustedPrincipal = null;

            SPrincipal sprincipal = SLoginManager.GetCachedPrincipal(identity);
            if (sprincipal != null && sprincipal is STrustedPrincipal)
            {
                strustedPrincipal = (STrustedPrincipal)sprincipal;
            }
            if (strustedPrincipal == null)
            {
                lock (StaticLock)
                {
                    sprincipal = SLoginManager.GetCachedPrincipal(identity);
                    if (sprincipal != null && sprincipal is STrustedPrincipal)
                    {
                        strustedPrincipal = (STrustedPrincipal)sprincipal;
                    }
                    if (strustedPrincipal == null)
                    {
                        // Verbose trace, so it shows only at a trace level that includes verbose
                        // output, unlike the info traces around it.
                        ClassTrace.TraceVerbose("GetTrustedPrincipal", "Create new for principal for user: {0}", new object[]{identity.Name});
                        strustedPrincipal = new STrustedPrincipal(identity);
                        SLoginManager.CachePrincipal(strustedPrincipal);
                    }
                }
            }
            if (strustedPrincipal != null && strustedPrincipal.IsExpired)
            {
                ClassTrace.TraceInfo((object)"Principal Expired");
                strustedPrincipal.Refresh();
            }
            ClassTrace.TraceInfo((object)"done");
            return strustedPrincipal;
        }

        /// <summary>
        /// Wraps a WindowsPrincipal in an SWindowsPrincipal cached by its Identity and returns it
        /// typed as the base class. The extra braces only scope the first lookup; the flow is the
        /// same double-checked pattern as the other Get methods.
        /// </summary>
        internal static SPrincipal GetWindowsPrincipal(WindowsPrincipal windowsPrincipal)
        {
            ClassTrace.TraceInfo("GetWindowsPrincipal", "({0})", new object[]{windowsPrincipal.Identity.Name});

            SWindowsPrincipal wrappedPrincipal = null;
            {
                SPrincipal principal = SLoginManager.GetCachedPrincipal(windowsPrincipal.Identity);
                if ((principal != null) && (principal is SWindowsPrincipal))
                {
                    wrappedPrincipal = (SWindowsPrincipal)principal;
                }
                if (wrappedPrincipal != null)
                {
                    // Logged only on a hit from the lock-free lookup; a hit from the second lookup
                    // under the lock is not traced.
                    ClassTrace.TraceInfo("GetWindowsPrincipal", "Found cached", new object[0]);
                }
                if (wrappedPrincipal == null)
                {
                    lock (StaticLock)
                    {
                        principal = SLoginManager.GetCachedPrincipal(windowsPrincipal.Identity);
                        if ((principal != null) && (principal is SWindowsPrincipal))
                        {
                            wrappedPrincipal = (SWindowsPrincipal)principal;
                        }
                        if (wrappedPrincipal == null)
                        {
                            wrappedPrincipal = new SWindowsPrincipal(windowsPrincipal);
                            SLoginManager.CachePrincipal(wrappedPrincipal);
                        }
                    }
                }
            }
            if ((wrappedPrincipal != null) && wrappedPrincipal.IsExpired)
            {
                ClassTrace.TraceInfo((object)"Principal Expired");
                wrappedPrincipal.Refresh();
            }
            ClassTrace.TraceVerbose((object)"done");
            return wrappedPrincipal;
        }

        /// <summary>
        /// Valid while the age since m_InitTime is at most SLoginManager.ExprireTimeSpan, so an age
        /// exactly equal to the span still counts as valid. For example, with a 30 minute span a
        /// principal made at 10:00 is valid through 10:30 and expired at 10:30:01. Virtual, so
        /// subclasses may apply their own rule.
        /// </summary>
        public virtual bool IsExpired
        {
            get
            {
                if (DateTime.Now - m_InitTime <= SLoginManager.ExprireTimeSpan)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// DateTime.MinValue makes the age larger than any span, so the next Get call for this
        /// principal refreshes it. Roles and identity stay as they are until that refresh.
        /// </summary>
        public void Expire()
        {
            m_InitTime = DateTime.MinValue;
        }

        /// <summary>
        /// Expires the principal and, when the subclass reports a user id other than 0, deletes
        /// that user's token references through SecurityDataAdapter. Id 0, as the anonymous
        /// SIpPbxIndentity uses, skips the delete. GetIpPbxUserID is called twice, once for the
        /// check and once for the delete.
        /// </summary>
        public void RevokeAllTokens()
        {
            m_InitTime = DateTime.MinValue;
            IpPbx.Web.Controller.SecurityDataAdapter adapter = new IpPbx.Web.Controller.SecurityDataAdapter();
            if (GetIpPbxUserID() != default(int))
            {
                adapter.DeleteUserTokenReference(GetIpPbxUserID());
            }
        }

        /// <summary>
        /// Holds the identity passed to the constructor and is returned by Identity; protected, so
        /// subclasses can set it.
        /// </summary>
        protected IIdentity gc;
        public IIdentity Identity { get { return gc; } }

        /// <summary>
        /// Exact lookup in m_RoleNames using string equality, so case must match. Roles goes
        /// through this method, but SecurityLevel reads m_RoleNames directly, so an override
        /// changes Roles and not SecurityLevel.
        /// </summary>
        public virtual bool IsInRole(string role)
        {
            return m_RoleNames.Contains(role);
        }

        /// <summary>
        /// Set by subclasses; this class only exposes it through PasswordExpired.
        /// </summary>
        protected bool m_bPasswordExpired = false;
        public bool PasswordExpired
        {
            get
            {
                return m_bPasswordExpired;
            }
        }
        /// <summary>
        /// Defaults to false and, like m_bPasswordExpired, is only read here.
        /// </summary>
        protected bool m_bLocked;
        public bool Locked
        {
            get
            {
                return m_bLocked;
            }
        }

        /// <summary>
        /// Highest matching role wins, from 6 for VelvodexITAdmin down to 1 for VelvodexWareUser.
        /// No listed role gives 0. For example, roles VelvodexMgr and VelvodexWareUser give 3.
        /// </summary>
        public short SecurityLevel
        {
            // Reads m_RoleNames directly rather than through IsInRole, and checks from the highest
            // level down so the first match wins.
            get
            {
                if (m_RoleNames.Contains(BuildInRoles.VelvodexITAdmin.ToString()))
                {
                    return (short)6;
                }
                else if (m_RoleNames.Contains(BuildInRoles.VelvodexServerAdmin.ToString()))
                {
                    return (short)5;
                }
                else if (m_RoleNames.Contains(BuildInRoles.VelvodexMgrPro.ToString()))
                {
                    return (short)4;
                }
                else if (m_RoleNames.Contains(BuildInRoles.VelvodexMgr.ToString()))
                {
                    return (short)3;
                }
                else if (m_RoleNames.Contains(BuildInRoles.VelvodexWareSupervisor.ToString()))
                {
                    return (short)2;
                }
                else if (m_RoleNames.Contains(BuildInRoles.VelvodexWareUser.ToString()))
                {
                    return (short)1;
                }
                else
                {
                    return (short)0;
                }
            }
        }

        /// <summary>
        /// Computes the same ladder as SecurityLevel for a user name without needing a principal,
        /// by loading the user's role rows through DMSecurity. Each call queries anew and caches
        /// nothing; the short values widen to the int return type.
        /// </summary>
        internal static int GetSecurityLevel(string userName)
        {
            DMSecurity dMSecurity = new DMSecurity();
            DataSetSecurity dataSet = new DataSetSecurity();
            dMSecurity.fillDataSetWithUserAndRoles(ref dataSet, userName, false, true);
            StringCollection stringCollection = new StringCollection();
            // A user listed with the same role in several rows is collected once, so the
            // collection ends up with one entry per distinct role name.
            foreach (DataSetSecurity.IppbxUserWithRolesRow row in dataSet.IppbxUserWithRoles.Rows)
            {
                if (!stringCollection.Contains(row.RoleName))
                {
                    stringCollection.Add(row.RoleName);
                }
            }
            // A user with no rows, or none of the listed roles, falls through to 0.
            if (stringCollection.Contains(BuildInRoles.VelvodexITAdmin.ToString()))
            {
                return (short)6;
            }
            else if (stringCollection.Contains(BuildInRoles.VelvodexServerAdmin.ToString()))
            {
                return (short)5;
            }
            else if (stringCollection.Contains(BuildInRoles.VelvodexMgrPro.ToString()))
            {
                return (short)4;
            }
            else if (stringCollection.Contains(BuildInRoles.VelvodexMgr.ToString()))
            {
                return (short)3;
            }
            else if (stringCollection.Contains(BuildInRoles.VelvodexWareSupervisor.ToString()))
            {
                return (short)2;
            }
            else if (stringCollection.Contains(BuildInRoles.VelvodexWareUser.ToString()))
            {
                return (short)1;
            }
            else
            {
                return (short)0;
            }
        }

        /// <summary>
        /// Joins role names in stored order with a comma and space; roles A and B give "A, B", and
        /// no roles give an empty string. The per-role factor only sets the starting capacity, and
        /// the builder grows as needed.
        /// </summary>
        public string RolesString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(m_RoleNames.Count * 10);
            foreach (string el in m_RoleNames)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(el);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a new list on every get by testing each BuildInRoles value through IsInRole. Role
        /// names that are not enum values are left out, and the result follows enum order, not the
        /// order in m_RoleNames.
        /// </summary>
        public ICollection<BuildInRoles> Roles
        {
            get
            {
                List<BuildInRoles> userroles = new List<BuildInRoles>();
                var list = Enum.GetValues(typeof(BuildInRoles));
                foreach (BuildInRoles enumElement in list)
                {
                    if (this.IsInRole(enumElement.ToString()))
                    {
                        userroles.Add(enumElement);
                    }
                }
                return userroles;
            }
        }
    }

    /// <summary>
    /// Identity backed by a user record loaded once in the constructor; the getters read from that
    /// snapshot and never reload it.
    /// </summary>
    public class SIpPbxIndentity : IIdentity
    {
        private readonly IpPbx.Configuration.Controller.Model.UserIdentity _identity;
        protected bool m_IsAuthenticated = false;
        /// <summary>
        /// No constructor here assigns another value, so every instance reports this authentication
        /// type.
        /// </summary>
        protected string m_AuthenticationType = @"IpPbx";

        /// <summary>
        /// A non-zero id is treated as authenticated by default.
        /// </summary>
        public SIpPbxIndentity(int userId) : this(userId, true){}

        public SIpPbxIndentity(int userId, bool authenticated)
        {
            // Id 0 never reaches the adapter: it gets a fixed anonymous identity that is
            // unauthenticated whatever the authenticated flag says, and it carries security level
            // 0.
            if (userId == 0)
            {
                m_IsAuthenticated = false;
                _identity = new IpPbx.Configuration.Controller.Model.UserIdentity
                {
                    Login = @"Anonymous",
                    Name = @"Anonymous",
                    TenantDomain = @"velvodex.com",
                    RequiredSecurityLevel = 0,
                    UserId = 0
                };
            }
            else
            {
                IpPbx.Configuration.Controller.UserDataAdapter adapter = new IpPbx.Configuration.Controller.UserDataAdapter();
                // The record is stored as the adapter returns it; the getters below that use ?.
                // return null when it is null.
                _identity = adapter.GetUserIdentity(userId);
                m_IsAuthenticated = authenticated;
            }
        }

        public int IpPbxUserID
        {
            get
            {
                return _identity.UserId;
            }
        }
        public string IpPbxUserName
        {
            get
            {
                return _identity?.Name;
            }
        }
        public string UniquePrincipalName
        {
            get
            {
                return _identity?.UniquePrincipalName;
            }
        }
        public string AuthenticationType
        {
            get
            {
                return m_AuthenticationType;
            }
        }
        public bool IsAuthenticated
        {
            get
            {
                return m_IsAuthenticated;
            }
        }

        public string Name
        {
            get
            {
                return _identity?.Name;
            }
        }

        public string AdminProfile
        {
            get
            {
                return _identity?.AdminProfileName;
            }
        }
        public string UserEmailAddress
        {
            get
            {
                return _identity?.UserEmailAddress;
            }
        }
        public string TenantDomain
        {
            get
            {
                return _identity?.TenantDomain;
            }
        }
    }

    /// <summary>
    /// Calls Expire before Refresh so a new instance loads its state straight away, whatever the
    /// base constructor left in m_InitTime.
    /// </summary>
    public class STrustedPrincipal : SWindowsPrincipal
    {
        public STrustedPrincipal(IIdentity identity) : base(identity)
        {
            ClassTrace.TraceInfo((object)string.Format("STrustedPrincipal({0})", (object)identity.Name));
            Expire();
            Refresh();
        }
    }
}
