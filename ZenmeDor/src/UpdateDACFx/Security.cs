/*
 * Manages administrator and role records in a security database and prepares SQL Server logins and
 * database users for it. The admin-user and install-administrator methods each build a fresh
 * DMSecurity and DataSetSecurity on the stored connection string, load the relevant tables, change
 * rows in memory and write them back with one update call. The two login methods run T-SQL
 * directly over a SqlConnection, passing names and passwords as parameters. Every public method
 * logs a message and the exception text to Trace on failure and then rethrows.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.DirectoryServices;
using System.Security.Principal;

using LanvaNex.Datamanager;
using LanvaNex.Factories;


namespace ZenmeDor.UpdateDACFx
{
	internal class Security
	{
		/// <summary>
		/// Connection string used by every DMSecurity instance and by initializeDBSecurity;
		/// checkSQLLogin takes its own connection string instead.
		/// </summary>
		private string m_dbConnection;
		public Security(string dbConnection)
		{
			m_dbConnection = dbConnection;
		}
        public void addAdminWindowsUser(
            string AdminWindowsUserName,
            bool NameIsSID,
            string AdminProfileName)
        {
            try
            {
                // Quotes in the profile name are doubled because it ends up inside a quoted literal in a
                // DataTable.Select filter; "O'Neil" becomes "O''Neil".
                string profileNameFilter = AdminProfileName.Replace("'", "''");

                DMSecurity dm = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                // The filter below searches this freshly filled AdminProfiles table; nothing is
                // cached between calls.
                dm.fillDataSetWithAdminProfiles(ref ds, AdminWindowsUserName);


                DataRow[] rows = ds.AdminProfiles.Select("Name='" + profileNameFilter + "'");
                DataSetSecurity.AdminProfilesRow adminProfileRow;
                
                // Only an exact single match is reused; zero or several rows with this name lead
                // to a new profile being created through SetProfile.
                if (rows.Length == 1)
                {
                    adminProfileRow = (DataSetSecurity.AdminProfilesRow)rows[0];
                }
                else
                {
                    // The new profile is of the AdminUser class with all permission bits and an
                    // empty list, and its returned row is what the user row links to.
                    adminProfileRow = dm.SetProfile(
                        ref ds,
                        AdminProfileClass.AdminUser,
                        AdminProfileName,
                        "",
                        false,
                        true,
                        "",
                        (short)AdminProfilePermissions.ALL,
                        new System.Collections.Generic.List<string>()
                    );
                }


                // If the filled AdminUsers table already holds a row, only the first one is
                // relinked to the profile and no new user row is added.
                if (ds.AdminUsers.Rows.Count > 0)
                {
                    ((DataSetSecurity.AdminUsersRow)ds.AdminUsers.Rows[0]).AdminProfileID = adminProfileRow.AdminProfileID;
                }
                else if (NameIsSID == true)
                {
                    ds.AdminUsers.AddAdminUsersRow(null, AdminWindowsUserName, adminProfileRow);
                }
                else
                {
                    ds.AdminUsers.AddAdminUsersRow(AdminWindowsUserName, null, adminProfileRow);
                }

                // Single write-back of both the profile and the user change made above.
                dm.updateAdminRows(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Adding AdminWindowsUserFailed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        public void removeAdminWindowsUser(string AdminWindowsUserName, bool NameIsSID)
        {
            try
            {
                // Quotes are doubled so the name can sit inside the quoted Select filter literals
                // below.
                AdminWindowsUserName = AdminWindowsUserName.Replace("'", "''");

                DMSecurity dm = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                dm.fillDataSetWithAdminProfiles(ref ds);
                DataRow[] rows;
                // The flag picks which column is matched: SID for a SID, WindowsIdentitiy for an
                // account name.
                if (NameIsSID == true)
                {
                    rows = ds.AdminUsers.Select("SID='" + AdminWindowsUserName + "'");

                    // A row is deleted only when exactly one matches; with no match or duplicates
                    // the table is left unchanged, but updateAdminRows still runs.
                    if (rows.Length == 1)
                    {
                        ((DataSetSecurity.AdminUsersRow)rows[0]).Delete();
                    }
                }
                else
                {
                    rows = ds.AdminUsers.Select("WindowsIdentitiy='" + AdminWindowsUserName + "'");

                    if (rows.Length == 1)
                    {
                        ((DataSetSecurity.AdminUsersRow)rows[0]).Delete();
                    }
                }

                dm.updateAdminRows(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Adding AdminWindowsUserFailed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        public void GrantRoleInstallAdministrator(IIdentity adminIdentitiy)
        {
            try
            {
                DMSecurity dm = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();
                RoleMembershipType roleType = RoleMembershipType.RoleMembersUser;

                // Loads the System subtables with no ordering, which supplies the Roles and
                // RoleMembers tables used below.
                dm.fillDataSetAll(ref ds, new OrderBy[] { }, DMSecurity.SubtableNames.System);

                DataRow[] rows = ds.Roles.Select("Name='" + BuildInRoles.InstallAdministrator.ToString() + "'");

                DataSetSecurity.RolesRow roleRow;
                // When the InstallAdministrator role is not found exactly once, a role row is
                // added in memory with that name in the first two arguments, so it is written
                // together with the member.
                if (rows.Length == 1)
                {
                    roleRow = (DataSetSecurity.RolesRow)rows[0];
                }
                else
                {
                    roleRow = ds.Roles.AddRolesRow(BuildInRoles.InstallAdministrator.ToString(),
                                                   BuildInRoles.InstallAdministrator.ToString(),
                                                   "",
                                                   true);
                }

                bool memberExists = false;
                DataSetSecurity.RoleMembersRow[] memberRows;

                // A role added just above has no member rows yet, so the loop finds nothing and a
                // member is always added.
                memberRows = roleRow.GetRoleMembersRows();
                for (int i = 0; i < memberRows.Length; i++)
                {
                    if (!memberRows[i].IsMemberStringNull())
                    {
                        // String.Equals here is ordinal and case-sensitive, so a name differing
                        // only in case counts as a different member and a second row is added.
                        if (memberRows[i].MemberString.Equals(adminIdentitiy.Name))
                        {
                            memberExists = true;
                        }
                    }
                }

                if (memberExists == false)
                {
                    // The member row is created detached, filled, and only then added to the table
                    // so RoleID, MemberString and Type are set before it joins RoleMembers.
                    DataSetSecurity.RoleMembersRow memberRow = ds.RoleMembers.NewRoleMembersRow();

                    memberRow.RoleID = roleRow.RoleID;
                    memberRow.MemberString = adminIdentitiy.Name;
                    memberRow.Type = (short)roleType;

                    ds.RoleMembers.AddRoleMembersRow(memberRow);
                }


                // Persists the possibly new role and member in one call.
                dm.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GrantRoleInstallAdministrator Failed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        public void RevokeRoleInstallAdministrator()
        {
            try
            {
                DMSecurity dm = new DMSecurity(m_dbConnection);
                DataSetSecurity ds = new DataSetSecurity();

                dm.fillDataSetAll(ref ds, new OrderBy[] { }, DMSecurity.SubtableNames.System);

                DataRow[] rows = ds.Roles.Select("Name='" + BuildInRoles.InstallAdministrator.ToString() + "'");
                DataSetSecurity.RolesRow roleRow;
                if (rows.Length == 1)
                {
                    roleRow = (DataSetSecurity.RolesRow)rows[0];
                }
                else
                {
                    // If the role is missing it is still added here, so the update below receives
                    // a new role row with no members.
                    roleRow = ds.Roles.AddRolesRow(BuildInRoles.InstallAdministrator.ToString(),
                                                   BuildInRoles.InstallAdministrator.ToString(),
                                                   "",
                                                   true);
                }

                DataSetSecurity.RoleMembersRow[] memberRows = roleRow.GetRoleMembersRows();
                // Every member of the role is marked deleted, not just one identity; the deletions
                // reach the database through updateDataSet.
                for (int i = 0; i < memberRows.Length; i++)
                {
                    memberRows[i].Delete();
                }

                dm.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("RevokeRoleInstallAdministrator");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        [Obsolete("Use class SDBConnection")]
        public bool checkSQLLogin(string strMasterConString, string password)
        {
            try
            {
                // The connection string is supplied by the caller rather than taken from
                // m_dbConnection; the queries name master.dbo explicitly.
                SqlConnection con = new SqlConnection(strMasterConString);
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                con.Open();
                try
                {
                    StringBuilder sbSql = new StringBuilder();
                    // Creates the login IpPbxLogin with the given password when absent; otherwise
                    // sp_password with a null old password sets the new one, so after success the
                    // login exists with this password either way.
                    sbSql.AppendLine("if not exists (select * from master.dbo.syslogins where name = @IpPbxLogin)");
                    sbSql.AppendLine(" EXEC master.dbo.sp_addlogin @IpPbxLogin, @Password");
                    sbSql.AppendLine("else");
                    sbSql.AppendLine(" EXEC master.dbo.sp_password null, @Password, @IpPbxLogin ");

                    cmd.CommandText = sbSql.ToString();
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@IpPbxLogin", "IpPbxLogin"));
                    cmd.Parameters.Add(new SqlParameter("@Password", password));
                    cmd.ExecuteNonQuery();

                    sbSql = new StringBuilder("");
                    sbSql.AppendLine("select count (*) from master.dbo.syslogins where name = @IpPbxLogin");
                    cmd.CommandText = sbSql.ToString();
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@IpPbxLogin", "IpPbxLogin"));
                    // ExecuteScalar returns the count as an int; a null or non-int result is
                    // treated as not found.
                    object o = cmd.ExecuteScalar();
                    if ((o is int) && ((int)o > 0))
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
                    // The connection is closed on both return paths and when a query throws.
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Initializing Security Failed");
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }
        [Obsolete("Use class SDBConnection")]
        public void initializeDBSecurity(bool GrantNetworkServiceDBAccess)
		{
            // Stays empty unless the Network Service account name is resolved below, and its
            // length decides whether the Network Service steps run.
            string NetworkServiceLogin = "";

            #region get UserName of NetworkService

            try
            {
                if (GrantNetworkServiceDBAccess)
                {
                    // S-1-5-20 is the well-known Windows SID of the Network Service account;
                    // translating it yields the local account name, such as a domain-qualified
                    // name.
                    const string NetworkServiceSID = "S-1-5-20";
                    SecurityIdentifier siNetworkService = new SecurityIdentifier(NetworkServiceSID);
                    if (true == siNetworkService.IsValidTargetType(typeof(NTAccount)))
                    {
                        NetworkServiceLogin = ((NTAccount)siNetworkService.Translate(typeof(NTAccount))).Value;
                    }
                }
            }
            catch
            {

            }
            #endregion

            try
            {
                // Uses m_dbConnection, so the unqualified sysusers queries and role procedures act
                // on that database, while the logins are checked in master.
                SqlConnection con = new SqlConnection(m_dbConnection);
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                con.Open();
                try
                {
                    try
                    {
                        StringBuilder sbSql = new StringBuilder();

                        // Server logins must exist before database users can be granted for them,
                        // so they are created first.
                        addLoginAccount(cmd, "IpPbxLogin");

                        if(NetworkServiceLogin.Length > 0)
                        {
                            addLoginAccount(cmd, NetworkServiceLogin);
                        }

                        sbSql = new StringBuilder();
                        // sp_grantdbaccess fails if the database user already exists, so an
                        // existing user is removed first; this also drops its earlier role
                        // memberships, which are re-added below.
                        sbSql.AppendLine("if exists (select * from dbo.sysusers where name = @Login)");
                        sbSql.AppendLine(" EXEC sp_revokedbaccess @Login");
                        cmd.CommandText = sbSql.ToString();
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                        cmd.ExecuteNonQuery();

                        sbSql = new StringBuilder();
                        sbSql.AppendLine("EXEC sp_grantdbaccess @Login");
                        cmd.CommandText = sbSql.ToString();
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                        cmd.ExecuteNonQuery();

                        sbSql = new StringBuilder();
                        // The IpPbxUser role must exist before sp_addrolemember can add anyone to
                        // it; it is created only when missing.
                        sbSql.AppendLine("if not exists (select * from dbo.sysusers where name = N'IpPbxUser')");
                        sbSql.AppendLine("     EXEC sp_addrole N'IpPbxUser'");
                        cmd.CommandText = sbSql.ToString();
                        cmd.Parameters.Clear();
                        cmd.ExecuteNonQuery();

                        sbSql = new StringBuilder();
                        // Gives the recreated user the IpPbxUser role plus read and write access
                        // to all user tables through db_datareader and db_datawriter.
                        sbSql.AppendLine("exec sp_addrolemember N'IpPbxUser', @Login");
                        cmd.CommandText = sbSql.ToString();
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                        cmd.ExecuteNonQuery();

                        sbSql = new StringBuilder();
                        sbSql.AppendLine("exec sp_addrolemember N'db_datareader', @Login");
                        cmd.CommandText = sbSql.ToString();
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                        cmd.ExecuteNonQuery();

                        sbSql = new StringBuilder();
                        sbSql.AppendLine("exec sp_addrolemember N'db_datawriter', @Login");
                        cmd.CommandText = sbSql.ToString();
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Login", "IpPbxLogin"));
                        cmd.ExecuteNonQuery();

                        // The Network Service login gets the same database user and roles.
                        if (NetworkServiceLogin.Length > 0)
                        {
                            // Runs the same revoke, grant and three role steps for the resolved
                            // account, in the same order, with its name bound to @Login; the
                            // IpPbxUser role already exists from the step above.
                            foreach (string statement in new[] {
                                "if exists (select * from dbo.sysusers where name = @Login) EXEC sp_revokedbaccess @Login",
                                "EXEC sp_grantdbaccess @Login",
                                "exec sp_addrolemember N'IpPbxUser', @Login",
                                "exec sp_addrolemember N'db_datareader', @Login",
                                "exec sp_addrolemember N'db_datawriter', @Login" })
                            {
                                cmd.CommandText = statement;
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new SqlParameter("@Login", NetworkServiceLogin));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        throw ex;
                    }
                }
                finally
                {
                    // Closes the connection whether the statements succeed or throw, before the
                    // outer handler logs and rethrows.
                    con.Close();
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
        /// Reuses the caller's open command, clearing its parameters, so it must be called while
        /// the connection is open.
        /// </summary>
        private void addLoginAccount(SqlCommand cmd, string name)
        {
            StringBuilder sbSql = new StringBuilder();
            // Without BEGIN and END only sp_grantlogin depends on the check; sp_defaultdb and
            // sp_defaultlanguage run on every call and set master and us_english as the login's
            // defaults.
            sbSql.AppendLine("if not exists (select * from master.dbo.syslogins where loginname = @Name)");
            sbSql.AppendLine("     exec sp_grantlogin @Name");
            sbSql.AppendLine("     exec sp_defaultdb @Name, N'master'");
            sbSql.AppendLine("     exec sp_defaultlanguage @Name, N'us_english'");
            cmd.CommandText = sbSql.ToString();
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("@Name", name));
            cmd.ExecuteNonQuery();
        }
    }
}
