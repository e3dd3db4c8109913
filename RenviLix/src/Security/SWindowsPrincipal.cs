using System;
using System.Security.Principal;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using System.Collections.Specialized;
using System.Text;
using static LanvaNex.Datamanager.DataSetSecurity;

namespace RenviLix.Security
{
    /// <summary>
    /// Implementiert einen IpPbx Prinzipal fuer einen Windows User. Die Rollen werden anhand des Windows Accounts und seiner SID
    /// aus der Datenbank geladen. Wird weder ein AdminUser noch ein IpPbx User gefunden, so wird eine Exception
    /// geworfen.
    /// </summary>
    public class SWindowsPrincipal : SPrincipal
    {
        #region Member
        /// <summary>
        /// The IpPbxIdentity
        /// </summary>
        protected SIpPbxIndentity m_IpPbxIdentity;
        /// <summary>
        /// The SecurityIdentifier
        /// </summary>
        protected SecurityIdentifier m_Sid;
        /// <summary>
        /// The selected ippbx user name
        /// </summary>
        protected String m_SelectedIpPbxUserName;
        /// <summary>
        /// Dictionary which holds the selected principles.
        /// </summary>
        protected Dictionary<String, SWindowsPrincipal> m_SelectedPrincipals;
        /// <summary>
        /// Fuer den Fall das ein Windows User keinen IpPbx User besitzt kann er trotzdem Rechte erlangen, wenn
        /// zu seinem Windows Account Rollen in der Datenbank eingetragen sind.
        /// </summary>
        protected bool m_FoundAdminUser;

        /// <summary>
        /// When the WindowsUser can not be mapped to one IpPbx account this flag is set.
        /// </summary>
        protected bool m_WindowsUserIsAmbiguous;

        /// <summary>
        /// When Reset ist called, the Object is suspended to reget all needed information.
        /// </summary>
        protected bool m_Reset;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialisiert einen IpPbx Prinzipal
        /// </summary>
        /// <param name="windowsPrincipal"></param>
        public SWindowsPrincipal(WindowsPrincipal windowsPrincipal)
          : base(windowsPrincipal.Identity)
        {
            ClassTrace.TraceInfo(String.Format("SWindowsPrincipal({0}", windowsPrincipal.Identity.Name));
            m_SelectedIpPbxUserName = "";
            m_SelectedPrincipals = new Dictionary<string, SWindowsPrincipal>();
            // Refresh only reloads when the principal is expired, which the base class is assumed
            // to start as; otherwise no roles or identity are loaded here.
            Refresh();
        }

        /// <summary>
        /// Wird von LoginManager genutzt.
        /// </summary>
        /// <param name="windowsPrincipal"></param>
        /// <param name="SelectedIpPbxUserName"></param>
        public SWindowsPrincipal(WindowsPrincipal windowsPrincipal, string SelectedIpPbxUserName)
          : base(windowsPrincipal.Identity)

        {
            ClassTrace.TraceInfo(String.Format("SWindowsPrincipal({0},{1})", windowsPrincipal.Identity.Name, SelectedIpPbxUserName));
            m_SelectedIpPbxUserName = SelectedIpPbxUserName;
            m_SelectedPrincipals = new Dictionary<string, SWindowsPrincipal>();
            Refresh();
        }
        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="identity"></param>
        protected SWindowsPrincipal(IIdentity identity)
          : base(identity)
        {
            m_SelectedIpPbxUserName = "";
            m_SelectedPrincipals = new Dictionary<string, SWindowsPrincipal>();
        }
        /// <summary>
        /// Initialisiert einen IpPbx Prinzipal fuer den selektierten IpPbx User.
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="SelectedIpPbxUserName"></param>
        public SWindowsPrincipal(IIdentity identity, string SelectedIpPbxUserName)
          : base(identity)
        {
            m_SelectedIpPbxUserName = SelectedIpPbxUserName;
            m_SelectedPrincipals = new Dictionary<string, SWindowsPrincipal>();
            // Forces the following Refresh to run even when the base state is not expired, so a
            // sub principal always loads the selected user.
            Expire();
            Refresh();
        }
        #endregion

        /// <summary>
        /// Refresh the ippbx user info. Is only refreshed if the principal is expired.
        /// </summary>
        public override void Refresh()
        {
            ClassTrace.TraceInfo("Refresh", "()");
            // All state fields are rebuilt under this lock, so readers holding it never see a half
            // loaded role list or identity.
            lock (lockThis)
            {
                // Anti reentranz
                if (!IsExpired)
                {
                    ClassTrace.TraceInfo("Refresh", "Skipped");
                    return;
                }

                ClassTrace.TraceVerbose("Refresh", "Monitor entered");
                try
                {
                    DMSecurity dm = new DMSecurity();
                    DataSetSecurity ds = new DataSetSecurity();

                    // So teuer die SID select, speichern
                    {
                        // Resolving the account to a SID hits the directory, so the result is
                        // cached in m_Sid and reused by SID and GetPossibleIpPbxUserNames.
                        NTAccount account = new NTAccount(gc.Name);
                        if (account.IsValidTargetType(typeof(SecurityIdentifier)))
                        {
                            try
                            {
                                m_Sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
                            }
                            catch (Exception)
                            {
                                ClassTrace.TraceVerbose("Refresh", "Using NullSid");
                                // If translation fails the null SID is stored, so the later
                                // database lookups run with a SID that matches no real account
                                // instead of null.
                                m_Sid = new SecurityIdentifier("S-1-0-0");
                            }
                        }

                        // m_Sid stays null only when the account cannot be translated to a
                        // SecurityIdentifier at all.
                        if (m_Sid == null)
                        {
                            ClassTrace.TraceVerbose("Refresh", "SID: {0}", "S-1-0-0");
                        }
                        else
                        {
                            ClassTrace.TraceVerbose("Refresh", "SID: {0}", m_Sid.ToString());
                        }
                    }

                    // Gehe noch einmal davon aus, dass der aktuelle WindowsUser auch der IpPbxUser ist.
                    dm.fillDataSetWithUserAndRoles(ref ds, gc.Name, m_Sid);

                    ClassTrace.TraceVerbose("Refresh", "User and Roles loaded {0}", ds.AdminUsers.Rows.Count);

                    /* Wird der User nicht gefunden, ist es okay. Es muss nur geprueft werden, ob ein Path AdminUsers
                       rows antworten erhalten hat.*/
                    StringCollection roleNames = new StringCollection();
                    /*Testen ob UserName gefunden wurde.*/

                    if (ds.RolesOfWindowsUser.Rows.Count == 0)
                    {
                        ClassTrace.TraceInfo("Refresh", "User {0} is not an AdminUser.", gc.Name);
                        m_FoundAdminUser = false;
                    }
                    else
                    {
                        m_FoundAdminUser = true;
                        ClassTrace.TraceInfo("Refresh", "User {0} is an AdminUser. Reading roles...", gc.Name);

                        //Lade die Rollen des UserNames.
                        DataSetSecurity.RolesOfWindowsUserRow rou = (DataSetSecurity.RolesOfWindowsUserRow)ds.RolesOfWindowsUser.Rows[0];
                        // Roles may appear in several rows; the Contains check keeps each role
                        // name once in the collection.
                        foreach (RolesOfWindowsUserRow wnrow in ds.RolesOfWindowsUser.Rows)
                            if (!roleNames.Contains(wnrow.RoleName))
                            {
                                roleNames.Add(wnrow.RoleName);
                                ClassTrace.TraceVerbose(String.Format("User {0} has Role {1}", Identity.Name, wnrow.RoleName));
                            }
                    }

                    // A fresh DataSet is needed because the second query fills different tables
                    // and stale admin rows would otherwise leak into the role merge below.
                    ds = new DataSetSecurity();
                    // Nun stellt sich die Frage ob der geladene Windows User ist ein IpPbx User hat.
                    // Nach der SID selecten

                    try
                    {
                        ClassTrace.TraceInfo("Refresh", "Loading matching IpPbxUsers for: {0}", m_Sid);
                        dm.fillDataSetWithUserAndRoles(ref ds, m_Sid);
                    }
                    catch (Exception e)
                    {
                        ClassTrace.TraceError("Refresh", "Error occured by loading matching IpPbxUsers for {0}", m_Sid);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                            ClassTrace.TraceException(e, true);
                        else
                            ClassTrace.TraceException(e, false);

                        // A failed IpPbx lookup is not fatal: the cleared DataSet makes the code
                        // fall through as if no user matched, so admin roles alone can still grant
                        // access.
                        ds.Clear();
                    }

                    // Only the first row defines the identity; further rows of the same user just
                    // add roles in the merge loop below.
                    if (ds.IppbxUserWithRoles.Rows.Count > 0)
                    {
                        ClassTrace.TraceVerbose("Refresh", " {0},{1},{2},{3}",
                          ds.IppbxUserWithRoles.Rows[0][0],
                          ds.IppbxUserWithRoles.Rows[0][1],
                          ds.IppbxUserWithRoles.Rows[0][2],
                          ds.IppbxUserWithRoles.Rows[0][3]
                          );

                        IppbxUserWithRolesRow urow = (IppbxUserWithRolesRow)ds.IppbxUserWithRoles.Rows[0];

                        m_IpPbxIdentity = new SIpPbxIndentity(urow.UserID);
                        m_WindowsUserIsAmbiguous = false;

                        // Lock and password state come from this path and the selected path;
                        // the ambiguous path leaves the previous values untouched.
                        m_bLocked = urow.Locked;
                        m_bPasswordExpired = urow.PasswordExpired;

                        ClassTrace.TraceInfo("Refresh", "User {0} is an IpPbxUser ({1}).", gc.Name, m_IpPbxIdentity.Name);
                    }
                    // Weiteres Beharren auf das Selektieren
                    else if (m_SelectedIpPbxUserName.Length > 0)
                    {
                        m_IpPbxIdentity = null;
                        dm.fillDataSetWithUsersBySID(ref ds, m_Sid);
                        foreach (IpPbxUserNamesRow row in ds.IpPbxUserNames)
                        {
                            // Names are compared case-insensitively, so "Alice" selects a user
                            // stored as "alice".
                            if (row.Name.ToLower().Equals(m_SelectedIpPbxUserName.ToLower()))
                            {
                                m_IpPbxIdentity = new SIpPbxIndentity(row.UserID);

                                ds.Clear();
                                // Reloads the roles of the chosen user into ds, so the merge loop
                                // below picks up that user's roles rather than the SID query's.
                                dm.fillDataSetWithUserAndRoles(ref ds, m_IpPbxIdentity.IpPbxUserName, true, false);
                                if (ds.IppbxUserWithRoles.Rows.Count > 0)
                                {
                                    IppbxUserWithRolesRow srow = (IppbxUserWithRolesRow)ds.IppbxUserWithRoles.Rows[0];
                                    m_bLocked = srow.Locked;
                                    m_bPasswordExpired = srow.PasswordExpired;
                                }


                                ClassTrace.TraceInfo("Refresh", "User {0} is an IpPbxUser ({1}).", gc.Name, m_IpPbxIdentity.Name);

                                // Der user hat sich entschieden.

                                m_WindowsUserIsAmbiguous = false;
                                break;
                            }
                        }
                        // Der Selektierte User wurde nicht gefunden.
                        if (m_IpPbxIdentity == null)
                        {
                            // An explicit selection that no user of this SID matches is rejected,
                            // never silently mapped to another account.
                            throw new SSecurityAccessException(SSecurityAccessException.AccessErr.Rejected
                              , SMessageResources.MsgLoginUserNotFound
                              , m_SelectedIpPbxUserName);
                        }
                    }
                    else
                    {
                        // Schaue ob der SID unique ist. Wenn ja, dann wird es keinen Ambiguity Error geben.
                        dm.fillDataSetWithUsersBySID(ref ds, m_Sid);
                        // Exactly one or zero users for the SID is not ambiguous; with zero the
                        // user can still pass on admin roles only.
                        if (ds.IpPbxUserNames.Rows.Count > 1)
                            m_WindowsUserIsAmbiguous = true;
                        else
                            m_WindowsUserIsAmbiguous = false;

                        m_IpPbxIdentity = null;
                    }

                    // WindowsUser is ambiguous but owns roles by its AdminUsers profile.
                    if (m_WindowsUserIsAmbiguous && roleNames.Count > 0)
                    {
                        ClassTrace.TraceInfo("Refresh", "The windows user {0} is assigned to more than one IpPbx account. The user owns priviliges by its AdminUsers profile. The priviliges from the ippx user AdminProfiles will be ignored.", Identity.Name);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceVerbose("Refresh", "Skipped ippbx users:");
                            StringBuilder s = new StringBuilder(ds.IpPbxUserNames.Rows.Count * 30);
                            try
                            {
                                foreach (IpPbxUserNamesRow row in ds.IpPbxUserNames.Rows)
                                    s.AppendLine(row.Name);
                            }
                            catch
                            {
                                s.AppendLine("verbose tracing broken");
                            }
                            STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, s.ToString());
                        }
                        // Cleared here so the final rejection check and IsWindowsUserAmbiguous
                        // treat this admin user as resolved.
                        m_WindowsUserIsAmbiguous = false;
                    }

                    // Add the AddNewAccounts role if the user connects as normal IpPbxUSer
                    if (m_IpPbxIdentity != null && !m_WindowsUserIsAmbiguous)
                    {
                        // Every resolved IpPbx user gets AddNewAccounts, added once even if an
                        // admin role already supplies it.
                        if (!roleNames.Contains(BuildInRoles.AddNewAccounts.ToString()))
                        {
                            ClassTrace.TraceVerbose(String.Format("User {0} has Role {1}", Identity.Name, BuildInRoles.AddNewAccounts.ToString()));
                            roleNames.Add(BuildInRoles.AddNewAccounts.ToString());
                        }
                    }

                    // Nun wird noch die Rolecollection der IpPbxUserwithRoles aufgebaut.

                    // Jede rolle string sammeln
                    {
                        foreach (IppbxUserWithRolesRow wnrow in ds.IppbxUserWithRoles)
                            if (!roleNames.Contains(wnrow.RoleName))
                            {
                                ClassTrace.TraceVerbose(String.Format("User {0} has Role {1}", Identity.Name, wnrow.RoleName));
                                roleNames.Add(wnrow.RoleName);
                            }
                    }

                    m_RoleNames = roleNames;

                    // Setting the init time marks the principal as fresh, which is what makes
                    // later Refresh calls skip.
                    m_InitTime = System.DateTime.Now;

                    ds.Clear();

                    // Access is rejected only when there is no admin role, no IpPbx user and no
                    // ambiguity; an ambiguous user passes so a choice can be made.
                    if (!m_FoundAdminUser && m_IpPbxIdentity == null && !m_WindowsUserIsAmbiguous)
                    {
                        throw new SSecurityAccessException(
                          SSecurityAccessException.AccessErr.Rejected,
                          SMessageResources.MsgLoginUserNotFound,
                          gc.Name);
                    }

                    if (m_IpPbxIdentity != null)
                    {
                        ClassTrace.TraceInfo("Refresh", "User {0} is an IpPbxUser {1}.", gc.Name, m_IpPbxIdentity.Name);
                    }
                    else
                    {
                        ClassTrace.TraceInfo("Refresh", "User {0} is not an IpPbxUser.", gc.Name);
                    }
                }
                catch (Exception e)
                {
                    ClassTrace.TraceException(e, true);
                    throw;
                }
                // Stays true if an exception escaped, so IsWindowsUserAmbiguous retries the load
                // on the next read.
                m_Reset = false;
            }
        }

        #region Properties
        /// <summary>
        /// Returns true if the windows user is assigned to more than one ippbx user.
        /// </summary>
        public virtual bool IsWindowsUserAmbiguous
        {
            get
            {
                lock (lockThis)
                {
                    // After Reset the flag is recomputed before being returned, so callers never
                    // read the value from before the reset.
                    if (m_Reset)
                        Refresh();

                    return m_WindowsUserIsAmbiguous;
                }
            }
        }

        #endregion Properties

        #region Userinfo operations.

        /// <summary>
        /// returns the users id or zero if no user is found.
        /// </summary>
        /// <returns></returns>
        public override int GetIpPbxUserID()
        {
            lock (lockThis)
            {
                if (m_IpPbxIdentity == null)
                    return 0;

                return m_IpPbxIdentity.IpPbxUserID;
            }
        }

        /// <summary>
        /// Returns users name or null if no user is found.
        /// </summary>
        /// <returns></returns>
        public override string GetIpPbxUserName()
        {
            lock (lockThis)
            {
                return m_IpPbxIdentity?.IpPbxUserName;
            }
        }

        /// <summary>
        /// Returns users UPN or null if no user is found.
        /// </summary>
        /// <returns></returns>
        public override string GetUniquePrincipalName()
        {
            lock (lockThis)
            {
                return m_IpPbxIdentity?.UniquePrincipalName;
            }
        }

        /// <summary>
        /// Returns the domain for the user or null if no tentant is found.
        /// </summary>
        /// <returns></returns>
        public override string GetTenantDomain()
        {
            lock (lockThis)
            {
                return m_IpPbxIdentity?.TenantDomain;
            }
        }

        /// <summary>
        /// Returns admin profile name or null if no user is found.
        /// </summary>
        /// <returns></returns>
        public override string GetAdminProfileName()
        {
            lock (lockThis)
            {
                return m_IpPbxIdentity?.AdminProfile;
            }
        }

        /// <summary>
        /// Returns the user email adress or null if no user is found.
        /// </summary>
        /// <returns></returns>
        public override string GetUserEmailAddress()
        {
            lock (lockThis)
            {
                return m_IpPbxIdentity?.UserEmailAddress;
            }
        }
        /// <summary>
        /// Returns possible ippbx users who have the same windows account.
        /// 
        /// Can be used to display a list after login.
        /// </summary>
        /// <returns></returns>
        public override string[] GetPossibleIpPbxUserNames()
        {
            lock (lockThis)
            {
                if (m_Sid == null)
                    return new string[0];

                DMSecurity dm = new DMSecurity();
                DataSetSecurity ds = new DataSetSecurity();
                dm.fillDataSetWithUsersBySID(ref ds, m_Sid);

                // Sized from the row count so the array holds exactly one name per matching user,
                // or is empty when none match.
                string[] names = new string[ds.IpPbxUserNames.Rows.Count];
                int i = 0;
                foreach (IpPbxUserNamesRow n in ds.IpPbxUserNames)
                    names[i++] = n.Name;

                return names;
            }
        }
        #endregion Operations

        #region Decoration operations

        /// <summary>
        /// Selects the principal for the given ippbx user name.
        /// </summary>
        /// <param name="SelectedIpPbxUserName"></param>
        /// <returns></returns>
        public override SPrincipal SelectedPrincipal(string SelectedIpPbxUserName)
        {
            // When "" (Default) or nothing is given, this is the correct principal because of its id
            if (SelectedIpPbxUserName == null || SelectedIpPbxUserName.Length == 0) { return this; }

            ClassTrace.TraceInfo("SelectedPrincipal", "({0})", SelectedIpPbxUserName);
            SWindowsPrincipal p = null;
            lock (lockThis)
            {
                if (m_SelectedPrincipals.ContainsKey(SelectedIpPbxUserName))
                    p = m_SelectedPrincipals[SelectedIpPbxUserName];
                else
                {
                    // Sub principals are cached per exact name string, so names differing only in
                    // case create separate entries.
                    p = new SWindowsPrincipal(gc, SelectedIpPbxUserName);
                    m_SelectedPrincipals.Add(SelectedIpPbxUserName, p);
                }
            }
            // Examine if the Referred principal expired.
            // Then it must be refreshed.
            if (p.IsExpired)
            {
                ClassTrace.TraceInfo("Sub Principal Expired");
                p.Refresh();
            }

            ClassTrace.TraceInfo("SelectedPrincipal", "done");

            return p;
        }

        #endregion Descoration

        /// <summary>
        /// Expires this principal and all selected principals.
        /// </summary>
        public override void Reset()
        {
            // Not under the lock; m_Reset makes the next IsWindowsUserAmbiguous read reload even
            // if Refresh was skipped meanwhile.
            m_Reset = true;
            Expire();
            // Resets recurse into every cached sub principal, so they reload on next use too.
            foreach (SWindowsPrincipal p in m_SelectedPrincipals.Values)
            {
                p.Reset();
            }
        }

        /// <summary>
        /// Returns the SID of the windows user, null if no sid is defined
        /// </summary>
        public String SID
        {
            get
            {
                if (m_Sid != null)
                    return m_Sid.ToString();

                // So teuer die SID select, speichern
                NTAccount account = new NTAccount(gc.Name);
                if (account.IsValidTargetType(typeof(SecurityIdentifier)))
                {
                    try
                    {
                        m_Sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
                    }
                    catch (Exception)
                    {
                        ClassTrace.TraceVerbose("Refresh", "Using NullSid");
                        m_Sid = new SecurityIdentifier("S-1-0-0");
                    }

                    // Reached with either the translated SID or the null SID, never with null.
                    return m_Sid.ToString();
                }

                return null;
            }
        }
    }
}
