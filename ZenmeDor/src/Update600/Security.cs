/*
 * Sets up and maintains access control for one database, whose connection string is given to the
 * constructor and reused by every method. The admin and role methods each build a fresh DMSecurity
 * helper and typed DataSetSecurity, fill it, change rows in memory, and hand the whole data set
 * back for saving in one call. The two obsolete methods instead run T-SQL directly over a
 * SqlCommand. One creates the IpPbxLogin server login or resets its password. The other grants
 * that login, and optionally the Network Service account, database access and role membership.
 * Every public method writes a failure to Trace and rethrows it.
 */
using LanvaNex.Datamanager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Security.Permissions;
using LanvaNex;
using System.Text;

namespace ZenmeDor.Update600
{
    class Security
    {
        private string m_dbConnection;

        public Security(string dbConnection)
        {
            m_dbConnection = dbConnection;
        }

        /// <summary>
        /// Gives a Windows user, identified by account name or by SID, the named admin profile,
        /// creating the profile when it is missing. The fill is passed the user name, and the first
        /// AdminUsers row it yields is treated as this user's entry, so that row is reassigned
        /// rather than a second row being added. When NameIsSID is true the value goes into the
        /// second column of the new row, otherwise into the first.
        /// </summary>
        public void addAdminWindowsUser(string AdminWindowsUserName, bool NameIsSID, string AdminProfileName)
        {
            try
            {
                // Single quotes in the profile name are doubled because it is placed inside quoted
                // DataTable.Select filter text, where a bare quote would end the string.
                string profileNameFilter = AdminProfileName.Replace("'", "''");
                DMSecurity m_Security = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                m_Security.fillDataSetWithAdminProfiles(ref ds,AdminWindowsUserName);
                DataSetSecurity.AdminProfilesRow profile;
                DataRow[] foundrows = ds.AdminProfiles.Select("Name='" + profileNameFilter + "'");
                // Exactly one match reuses that profile; zero or several matches create a new
                // Local profile with the given name.
                if (foundrows.Length == 1)
                {
                    profile = (DataSetSecurity.AdminProfilesRow)foundrows[0];
                }
                else
                {
                    List<string> CodecsIDs = new List<string>();
                    profile = m_Security.SetProfile(ref ds, AdminProfileClass.Local, AdminProfileName, "",
                                false, true, "", 6, CodecsIDs);
                }
                DataSetSecurity.AdminUsersRow row;
                if (ds.AdminUsers.Rows.Count > 0)
                {
                    row = (DataSetSecurity.AdminUsersRow)ds.AdminUsers.Rows[0];
                    row.AdminProfileID = profile.AdminProfileID;
                }
                else
                {
                    if (NameIsSID)
                        row = ds.AdminUsers.AddAdminUsersRow(null,AdminWindowsUserName,profile);
                    else
                        row = ds.AdminUsers.AddAdminUsersRow(AdminWindowsUserName,null,profile);
                }

                // The new or changed profile and user rows live in the same data set and are saved
                // together by this single call.
                m_Security.updateAdminRows(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Adding AdminWindowsUserFailed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Removes the admin entry for a Windows user matched by SID or by account name. The full
        /// admin set is loaded, not a per-user one. A row is deleted only when exactly one row
        /// matches. With no match or with duplicates nothing is marked, yet updateAdminRows still
        /// runs.
        /// </summary>
        public void removeAdminWindowsUser(string AdminWindowsUserName, bool NameIsSID)
        {
            try
            {
                // Quotes are doubled because the name is embedded in quoted Select filter text.
                // The parameter itself is overwritten, so the escaped form is what the rest of the
                // method uses.
                AdminWindowsUserName = AdminWindowsUserName.Replace("'", "''");
                DMSecurity m_Security = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                m_Security.fillDataSetWithAdminProfiles(ref ds);

                DataRow[] foundrows;
                DataSetSecurity.AdminUsersRow row;
                if (NameIsSID)
                {
                    foundrows = ds.AdminUsers.Select("SID='" + AdminWindowsUserName + "'");
                    if (foundrows.Length == 1)
                    {
                        row = (DataSetSecurity.AdminUsersRow)foundrows[0];
                        // Delete marks the row as Deleted rather than dropping it from the table,
                        // so the change is still present when the set is handed to
                        // updateAdminRows.
                        row.Delete();
                    }

                }
                else
                {
                    foundrows = ds.AdminUsers.Select("WindowsIdentitiy='" + AdminWindowsUserName + "'");
                    if (foundrows.Length == 1)
                    {
                        row = (DataSetSecurity.AdminUsersRow)foundrows[0];
                        row.Delete();
                    }

                }
                m_Security.updateAdminRows(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Adding AdminWindowsUserFailed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Adds the given identity's name as a member of the built-in install-administrator role,
        /// adding the role row when the loaded set has none. Membership is checked by an exact,
        /// case-sensitive comparison of the stored member string with IIdentity.Name. Calling twice
        /// with the same identity therefore adds only one row, but a name that differs only in case
        /// gets a second row.
        /// </summary>
        public void GrantRoleInstallAdministrator(IIdentity adminIdentitiy)
        {
            try
            {
                DMSecurity m_Security = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                RoleMembershipType Type = RoleMembershipType.WindowsGroup;
                // The Members subtable is requested so that GetRoleMembersRows below has the
                // existing members to compare against.
                m_Security.fillDataSetAll(ref ds, new LanvaNex.Factories.OrderBy[0],
                                (DMSecurity.SubtableNames)(DMSecurity.SubtableNames.Members));
                // The role name comes from an enum member name, which cannot contain a quote, so
                // this filter needs no escaping.
                DataRow[] foundrows = ds.Roles.Select("Name='" + BuildInRoles.RoleInstallAdministrator.ToString() + "'");
                DataSetSecurity.RolesRow roleRow;
                if (foundrows.Length == 1)
                {
                    roleRow = (DataSetSecurity.RolesRow)foundrows[0];
                }
                else
                {
                    roleRow = ds.Roles.AddRolesRow(
                        BuildInRoles.RoleInstallAdministrator.ToString(),
                        BuildInRoles.RoleInstallAdministrator.ToString(), "", true);
                }
                Boolean isMember = false;
                foreach (DataSetSecurity.RoleMembersRow member in roleRow.GetRoleMembersRows())
                {
                    // IsMemberStringNull is checked first because reading a null column through
                    // the typed property throws.
                    if (!member.IsMemberStringNull() && member.MemberString.Equals(adminIdentitiy.Name))
                    {
                        isMember = true;
                    }
                }
                if (!isMember)
                {
                    DataSetSecurity.RoleMembersRow row;
                    row = ds.RoleMembers.NewRoleMembersRow();
                    row.RoleID = roleRow.RoleID;
                    row.MemberString = adminIdentitiy.Name;
                    // Every member this method adds is stored with the WindowsGroup membership
                    // type.
                    row.Type = (short)Type;
                    ds.RoleMembers.AddRoleMembersRow(row);
                }
                m_Security.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GrantRoleInstallAdministrator Failed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Removes every member of the install-administrator role, whoever was granted it. The role
        /// row itself is kept, and when it is absent it is added to the data set with no members.
        /// </summary>
        public void RevokeRoleInstallAdministrator()
        {
            try
            {
                DMSecurity m_Security = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                m_Security.fillDataSetAll(ref ds, new LanvaNex.Factories.OrderBy[0],
                                (DMSecurity.SubtableNames)(DMSecurity.SubtableNames.Members));
                DataRow[] foundrows = ds.Roles.Select("Name='" + BuildInRoles.RoleInstallAdministrator.ToString() + "'");
                DataSetSecurity.RolesRow roleRow;
                if (foundrows.Length == 1)
                {
                    roleRow = (DataSetSecurity.RolesRow)foundrows[0];
                }
                else
                {
                    roleRow = ds.Roles.AddRolesRow(
                        BuildInRoles.RoleInstallAdministrator.ToString(),
                        BuildInRoles.RoleInstallAdministrator.ToString(), "", true);
                }

                foreach (DataSetSecurity.RoleMembersRow member in roleRow.GetRoleMembersRows())
                {
                    // Deleting inside the loop works because GetRoleMembersRows returns an array,
                    // and Delete only marks each row.
                    member.Delete();
                }
                m_Security.updateDataSet(ds);
            }

            catch (Exception ex)
            {
                Trace.WriteLine("RevokeRoleInstallAdministrator");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Makes sure the server login IpPbxLogin exists with the given password, creating it with
        /// sp_addlogin or resetting its password with sp_password. It then returns whether
        /// master.dbo.syslogins lists that login. The master.dbo prefixes let the statements work
        /// whichever database the connection string opens.
        /// </summary>
        [Obsolete("Use class SDBConnection")]
        public bool checkSQLLogin(string strMasterConString, string password)
        {
            try
            {
                SqlConnection dbcon = new SqlConnection(strMasterConString);
                SqlCommand dbcmd = new SqlCommand();
                dbcmd.Connection = dbcon;
                dbcon.Open();
                try
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("if not exists (select * from master.dbo.syslogins where name = @IpPbxLogin)");
                    query.AppendLine(" EXEC master.dbo.sp_addlogin @IpPbxLogin, @Password");
                    query.AppendLine("else");
                    query.AppendLine(" EXEC master.dbo.sp_password null, @Password, @IpPbxLogin ");

                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@IpPbxLogin", "IpPbxLogin"));
                    dbcmd.Parameters.Add(new SqlParameter("@Password", password));
                    dbcmd.ExecuteNonQuery();
                    query = new StringBuilder("");
                    query.AppendLine("select count (*) from master.dbo.syslogins where name = @IpPbxLogin");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@IpPbxLogin", "IpPbxLogin"));
                    object result = dbcmd.ExecuteScalar();
                    // COUNT(*) arrives as a boxed Int32, and the type test turns a null or other
                    // result into false. Any count above zero means the login exists, so a count
                    // of 1 returns true.
                    if (result is Int32 && (Int32)result > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                finally
                {
                    // The connection is closed on every path out of the inner block, including
                    // both returns and any failure.
                    dbcon.Close();
            }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Initializing Security Failed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Prepares the database for the IpPbxLogin account and, when asked, for the Network
        /// Service account. Each gets a server login if missing, a database user dropped and
        /// granted again, and membership in IpPbxUser, db_datareader and db_datawriter. The Network
        /// Service name is looked up first and on its own, so a failure there only drops that
        /// account from the later steps.
        /// </summary>
        [Obsolete("Use class SDBConnection")]
        public void initializeDBSecurity(bool GrantNetworkServiceDBAccess)
        {
            String NetworkServiceAccount = "";
            try
            {
                if (GrantNetworkServiceDBAccess)
                {
                    // S-1-5-20 is the well-known SID of the Network Service account. Translating
                    // it yields the account name as the local system spells it, which is the form
                    // the SQL procedures are given.
                    SecurityIdentifier netWorkServiceSecurityIdentifier
                        = new SecurityIdentifier("S-1-5-20");

                    // is the security identifier represent a NT account or Window user
                    if (netWorkServiceSecurityIdentifier.IsValidTargetType(
                            typeof(NTAccount)))
                    {
                        NTAccount neTAccount
                            = (NTAccount)(netWorkServiceSecurityIdentifier.Translate(
                                typeof(NTAccount)));

                        NetworkServiceAccount = neTAccount.Value;
                    }
                }
            }
            catch {}

            try
            {
                SqlConnection dbcon = new SqlConnection(m_dbConnection);
                SqlCommand dbcmd = new SqlCommand();
                dbcmd.Connection = dbcon;
                dbcon.Open();
                try
                {
                    StringBuilder query = new StringBuilder();
                    // Logins are created before database access is granted, because
                    // sp_grantdbaccess needs an existing login.
                    addLoginAccount(dbcmd, "IpPbxLogin");
                    if (NetworkServiceAccount.Length > 0)
                    {
                        addLoginAccount(dbcmd, NetworkServiceAccount);
                    }


                    // An existing database user for the login is revoked first, so that the
                    // following sp_grantdbaccess creates it fresh instead of failing on a
                    // duplicate.
                    query = new StringBuilder();
                    query.AppendLine("if exists (select * from dbo.sysusers where name = @Login)");
                    query.AppendLine(" EXEC sp_revokedbaccess @Login");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                    dbcmd.ExecuteNonQuery();

                    query = new StringBuilder();
                    query.AppendLine("EXEC sp_grantdbaccess @Login");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                    
                    dbcmd.ExecuteNonQuery();

                    // The IpPbxUser role must exist before any sp_addrolemember call names it. The
                    // sysusers check keeps a rerun from adding it twice.
                    query = new StringBuilder();
                    query.AppendLine("if not exists (select * from dbo.sysusers where name = N'IpPbxUser')");
                    query.AppendLine("     EXEC sp_addrole N'IpPbxUser'");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.ExecuteNonQuery();

                    query = new StringBuilder();
                    query.AppendLine("exec sp_addrolemember N'IpPbxUser', @Login");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                    dbcmd.ExecuteNonQuery();

                    query = new StringBuilder();
                    query.AppendLine("exec sp_addrolemember N'db_datareader', @Login");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                    dbcmd.ExecuteNonQuery();

                    query = new StringBuilder();
                    query.AppendLine("exec sp_addrolemember N'db_datawriter', @Login");
                    dbcmd.CommandText = query.ToString();
                    dbcmd.Parameters.Clear();
                    dbcmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                    dbcmd.ExecuteNonQuery();

                    // This runs last so that the IpPbxUser role created above is already there for
                    // grantDBAccess to add the account to.
                    if (NetworkServiceAccount.Length > 0)
                    {
                        grantDBAccess(dbcmd, NetworkServiceAccount);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    dbcon.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Initializing Security Failed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Runs, for any name, the same revoke, grant and role-membership sequence that
        /// initializeDBSecurity applies to IpPbxLogin, on a command whose connection is already
        /// open. The order matters: the user is dropped and granted again before role memberships
        /// are added, and the IpPbxUser role must already exist.
        /// </summary>
        private void grantDBAccess(SqlCommand cmd, string name)
        {
            string[] statements = {
                "if exists (select * from dbo.sysusers where name = @Login) EXEC sp_revokedbaccess @Login",
                "EXEC sp_grantdbaccess @Login",
                "exec sp_addrolemember N'IpPbxUser', @Login",
                "exec sp_addrolemember N'db_datareader', @Login",
                "exec sp_addrolemember N'db_datawriter', @Login" };
            foreach (string statement in statements)
            {
                cmd.CommandText = statement;
                // The same command object is reused for every statement, so clearing first leaves
                // each statement with exactly one @Login value.
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@Login", name));
                cmd.ExecuteNonQuery();
            }
        }
        private void addLoginAccount(SqlCommand cmd, string name)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("if not exists (select * from master.dbo.syslogins where loginname = @Name)");
            query.AppendLine("     exec sp_grantlogin @Name");
            query.AppendLine("     exec sp_defaultdb @Name, N'master'");
            query.AppendLine("     exec sp_defaultlanguage @Name, N'us_english'");
            cmd.CommandText = query.ToString();
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("@Name", name));
            cmd.ExecuteNonQuery();
            
        }
    }
}
