using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Principal;
using LanvaNex.Config;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Every permission a new administrator profile gets (its required security level).
    /// </summary>
    public enum AdminProfilePermissions : short
    {
        None = 0,
        ALL = short.MaxValue
    }

    /// <summary>
    /// Data manager of <see cref="DataSetSecurity"/>: administrator profiles with their API roles
    /// (AdminProfiles, AdminProfileEntry), the Windows accounts bound to them (AdminUsers), the
    /// roles and their members (Roles, RoleMembers) and the IpPbx users with their roles. Written
    /// from the callers in the setup (ZenmeDor), the service (ConfigDataStoreService) and the server core (RenviLix).
    /// </summary>
    public partial class DMSecurity : System.ComponentModel.Component
    {
        /// <summary>Which child tables a fill takes along with its main table.</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            None = 0,
            Roles = 1,
            RoleMembers = 2,
            AdminProfileEntry = 4,
            AdminUsers = 8,
            /// <summary>The built-in roles with their members.</summary>
            System = Roles | RoleMembers,
            All = 0xFFFFFFFF
        }

        public static SubtableNames embeddedSubTables = SubtableNames.All;

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.Datastore, typeof(DMSecurity));

        private readonly string m_ConnectionString;

        public DMSecurity()
        {
        }

        public DMSecurity(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        public DMSecurity(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }

        private string ConnectionString
        {
            get { return string.IsNullOrEmpty(m_ConnectionString) ? DBConfig.getDBConnectionString() : m_ConnectionString; }
        }

        private const string SelectAdminProfiles = "SELECT * FROM AdminProfiles";
        private const string SelectRoles = "SELECT * FROM Roles";

        #region Roles

        public void fillDataSetAll(ref DataSetSecurity ds, OrderBy[] orderBy, SubtableNames subtables)
        {
            string order = DMSqlHelper.OrderBy(orderBy);
            DMSqlHelper.Fill(ConnectionString, ds.Roles, SelectRoles + order);
            if ((subtables & SubtableNames.RoleMembers) != 0)
                DMSqlHelper.Fill(ConnectionString, ds.RoleMembers, "SELECT * FROM RoleMembers");
        }

        public void fillDataSetByID(ref DataSetSecurity ds, int roleID, SubtableNames subtables)
        {
            DMSqlHelper.Fill(ConnectionString, ds.Roles, SelectRoles + " WHERE RoleID = @RoleID", DMSqlHelper.P("@RoleID", roleID));
            if ((subtables & SubtableNames.RoleMembers) != 0)
                DMSqlHelper.Fill(ConnectionString, ds.RoleMembers, "SELECT * FROM RoleMembers WHERE RoleID = @RoleID", DMSqlHelper.P("@RoleID", roleID));
        }

        /// <summary>The role with the given ID, with its members; null when there is none.</summary>
        public DataSetSecurity.RolesRow selectSingleEntry(int roleID)
        {
            var ds = new DataSetSecurity();
            fillDataSetByID(ref ds, roleID, SubtableNames.All);
            return ds.Roles.Rows.Count == 0 ? null : (DataSetSecurity.RolesRow)ds.Roles.Rows[0];
        }

        /// <summary>Writes roles and role members.</summary>
        public void updateDataSet(DataSetSecurity ds)
        {
            try
            {
                DMSqlHelper.Update(ConnectionString,
                    new DMSqlHelper.TableMap(ds.Roles, null, "RoleID"),
                    new DMSqlHelper.TableMap(ds.RoleMembers, null, "EntryId"));
            }
            catch (Exception e)
            {
                throw new SSystemException("Update Roles / Members failed.", e);
            }
        }

        /// <summary>
        /// Makes sure every built-in role (<see cref="BuildInRoles"/>) exists; existing roles are
        /// left as they are. Returns how many roles were added.
        /// </summary>
        public int CheckStaticRoleConfiguration(SDBConnection connection)
        {
            var dm = new DMSecurity(connection.ConnectionString(false));
            var ds = new DataSetSecurity();
            dm.fillDataSetAll(ref ds, new OrderBy[0], SubtableNames.None);
            int added = AddMissingBuildInRoles(ds);
            if (added > 0)
                dm.updateDataSet(ds);
            ClassTrace.TraceInfo("CheckStaticRoleConfiguration", "{0} built-in roles added", added);
            return added;
        }

        internal static int AddMissingBuildInRoles(DataSetSecurity ds)
        {
            int added = 0;
            foreach (string name in Enum.GetNames(typeof(BuildInRoles)))
            {
                if (ds.Roles.Select("Name='" + name.Replace("'", "''") + "'").Length == 0)
                {
                    ds.Roles.AddRolesRow(name, name, "", true);
                    added++;
                }
            }
            return added;
        }

        #endregion

        #region Administrator profiles

        /// <summary>Every administrator profile with its API roles and Windows accounts.</summary>
        public void fillDataSetWithAdminProfiles(ref DataSetSecurity ds)
        {
            DMSqlHelper.Fill(ConnectionString, ds.AdminProfiles, SelectAdminProfiles);
            DMSqlHelper.Fill(ConnectionString, ds.AdminProfileEntry, "SELECT * FROM AdminProfileEntry");
            DMSqlHelper.Fill(ConnectionString, ds.AdminUsers, "SELECT * FROM AdminUsers");
        }

        /// <summary>
        /// Every administrator profile with its API roles, and the AdminUsers rows of one Windows
        /// account (given by name or SID).
        /// </summary>
        public void fillDataSetWithAdminProfiles(ref DataSetSecurity ds, string windowsUserName)
        {
            DMSqlHelper.Fill(ConnectionString, ds.AdminProfiles, SelectAdminProfiles);
            DMSqlHelper.Fill(ConnectionString, ds.AdminProfileEntry, "SELECT * FROM AdminProfileEntry");
            DMSqlHelper.Fill(ConnectionString, ds.AdminUsers, "SELECT * FROM AdminUsers WHERE WindowsIdentitiy = @Name OR SID = @Name",
                DMSqlHelper.P("@Name", windowsUserName));
        }

        /// <summary>The administrator profile of that name with its API roles and Windows accounts.</summary>
        public void fillDataSetByName(ref DataSetSecurity ds, string name, SubtableNames subtables)
        {
            DMSqlHelper.Fill(ConnectionString, ds.AdminProfiles, SelectAdminProfiles + " WHERE Name = @Name", DMSqlHelper.P("@Name", name));
            const string OfProfile = " WHERE AdminProfileID IN (SELECT AdminProfileID FROM AdminProfiles WHERE Name = @Name)";
            if ((subtables & SubtableNames.AdminProfileEntry) != 0)
                DMSqlHelper.Fill(ConnectionString, ds.AdminProfileEntry, "SELECT * FROM AdminProfileEntry" + OfProfile, DMSqlHelper.P("@Name", name));
            if ((subtables & SubtableNames.AdminUsers) != 0)
                DMSqlHelper.Fill(ConnectionString, ds.AdminUsers, "SELECT * FROM AdminUsers" + OfProfile, DMSqlHelper.P("@Name", name));
        }

        /// <summary>
        /// Adds the profile of that name, or changes it if the DataSet holds it, and makes its API
        /// roles exactly the given ones. Nothing is written until updateAdminRows.
        /// </summary>
        public DataSetSecurity.AdminProfilesRow SetProfile(ref DataSetSecurity ds, AdminProfileClass type, string name, string displayName,
            bool hidden, bool systemProfile, string description, int requiredSecurityLevel, List<string> apiRoleNames)
        {
            DataRow[] found = ds.AdminProfiles.Select("Name='" + name.Replace("'", "''") + "'");
            DataSetSecurity.AdminProfilesRow profile;
            if (found.Length == 0)
            {
                profile = ds.AdminProfiles.AddAdminProfilesRow(name, hidden, (short)type, description, systemProfile, displayName, (short)requiredSecurityLevel);
            }
            else
            {
                profile = (DataSetSecurity.AdminProfilesRow)found[0];
                if (profile.Hidden != hidden) profile.Hidden = hidden;
                if (profile.Type != (short)type) profile.Type = (short)type;
                if (profile.IsDescriptionNull() || profile.Description != description) profile.Description = description;
                if (profile.SystemProfile != systemProfile) profile.SystemProfile = systemProfile;
                if (profile.IsDisplayNameNull() || profile.DisplayName != displayName) profile.DisplayName = displayName;
                if (profile.RequiredSecurityLevel != (short)requiredSecurityLevel) profile.RequiredSecurityLevel = (short)requiredSecurityLevel;
            }

            var wanted = new HashSet<string>(apiRoleNames ?? new List<string>(), StringComparer.OrdinalIgnoreCase);
            foreach (DataSetSecurity.AdminProfileEntryRow entry in profile.GetAdminProfileEntryRows())
            {
                if (!wanted.Remove(entry.APIRoleName))
                    entry.Delete();
            }
            foreach (string role in apiRoleNames ?? new List<string>())
            {
                if (wanted.Remove(role))
                    ds.AdminProfileEntry.AddAdminProfileEntryRow(profile, role);
            }
            return profile;
        }

        /// <summary>Writes administrator profiles, their API roles and Windows accounts.</summary>
        public void updateAdminRows(DataSetSecurity ds)
        {
            try
            {
                DMSqlHelper.Update(ConnectionString,
                    new DMSqlHelper.TableMap(ds.AdminProfiles, null, "AdminProfileID"),
                    new DMSqlHelper.TableMap(ds.AdminProfileEntry, null, "EntryID"),
                    new DMSqlHelper.TableMap(ds.AdminUsers, null, "AdminUserID"));
            }
            catch (Exception e)
            {
                throw new SSystemException("Update AdminProfiles failed.", e);
            }
        }

        /// <summary>The required security level of each administrator profile, by profile ID.</summary>
        public Dictionary<int, short> GetRequiredSecurityLevels()
        {
            var ds = new DataSetSecurity();
            DMSqlHelper.Fill(ConnectionString, ds.AdminProfiles, SelectAdminProfiles);
            var result = new Dictionary<int, short>();
            foreach (DataSetSecurity.AdminProfilesRow row in ds.AdminProfiles.Rows)
                result[row.AdminProfileID] = row.RequiredSecurityLevel;
            return result;
        }

        #endregion

        #region Users and their roles

        private const string SelectUserWithRoles =
            "SELECT u.UserID, u.Name, r.Name AS RoleName, u.IpPbxPassword, u.Locked, u.PasswordExpired FROM Users u" +
            " LEFT JOIN RoleMembers m ON m.MemberID = u.UserID AND m.Type = @MemberType" +
            " LEFT JOIN Roles r ON r.RoleID = m.RoleID";

        /// <summary>
        /// The IpPbx user of that name with each of its roles (IppbxUserWithRoles). byNTAccount
        /// also matches the name among the user's Windows accounts; withPassword keeps the stored
        /// password in the rows (else it is left out).
        /// </summary>
        public void fillDataSetWithUserAndRoles(ref DataSetSecurity ds, string userName, bool byNTAccount, bool withPassword)
        {
            string sql = SelectUserWithRoles + " WHERE u.Name = @Name" +
                (byNTAccount ? " OR u.UserID IN (SELECT UserID FROM UserNTAccounts WHERE NTAccount = @Name)" : "");
            if (!withPassword)
                sql = sql.Replace("u.IpPbxPassword", "NULL AS IpPbxPassword");
            DMSqlHelper.Fill(ConnectionString, ds.IppbxUserWithRoles, sql,
                DMSqlHelper.P("@Name", userName), DMSqlHelper.P("@MemberType", (short)RoleMembershipType.RoleMemberIpPbxUser));
        }

        /// <summary>The roles of a Windows account, through its AdminUsers rows (by name or SID).</summary>
        public void fillDataSetWithUserAndRoles(ref DataSetSecurity ds, string windowsUserName, SecurityIdentifier sid)
        {
            DMSqlHelper.Fill(ConnectionString, ds.AdminUsers, "SELECT * FROM AdminUsers WHERE WindowsIdentitiy = @Name OR SID = @SID",
                DMSqlHelper.P("@Name", windowsUserName), DMSqlHelper.P("@SID", sid == null ? null : sid.Value));
            DMSqlHelper.Fill(ConnectionString, ds.RolesOfWindowsUser,
                "SELECT a.AdminUserID, e.APIRoleName AS RoleName FROM AdminUsers a JOIN AdminProfileEntry e ON e.AdminProfileID = a.AdminProfileID" +
                " WHERE a.WindowsIdentitiy = @Name OR a.SID = @SID",
                DMSqlHelper.P("@Name", windowsUserName), DMSqlHelper.P("@SID", sid == null ? null : sid.Value));
        }

        /// <summary>The IpPbx users bound to the Windows account's SID, with their roles.</summary>
        public void fillDataSetWithUserAndRoles(ref DataSetSecurity ds, SecurityIdentifier sid)
        {
            DMSqlHelper.Fill(ConnectionString, ds.IppbxUserWithRoles,
                SelectUserWithRoles.Replace("u.IpPbxPassword", "NULL AS IpPbxPassword") + " WHERE u.UserID IN (SELECT UserID FROM UserNTAccounts WHERE NTAccount = @SID)",
                DMSqlHelper.P("@SID", sid.Value), DMSqlHelper.P("@MemberType", (short)RoleMembershipType.RoleMemberIpPbxUser));
        }

        /// <summary>The IpPbx users (ID and name) bound to the Windows account's SID.</summary>
        public void fillDataSetWithUsersBySID(ref DataSetSecurity ds, SecurityIdentifier sid)
        {
            DMSqlHelper.Fill(ConnectionString, ds.IpPbxUserNames,
                "SELECT UserID, Name FROM Users WHERE UserID IN (SELECT UserID FROM UserNTAccounts WHERE NTAccount = @SID)",
                DMSqlHelper.P("@SID", sid.Value));
        }

        #endregion
    }
}
