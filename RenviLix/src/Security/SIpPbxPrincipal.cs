using System;
using System.Collections.Specialized;

namespace RenviLix.Security
{
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Security;
    using SWConfigDataSharedLib.Tracing;
    using LanvaNex.Datamanager;
    using System.Collections.Concurrent;

    /// <summary>
    /// SIpPbxPrincipal The principal identifies the current user context in the ip-pbx system.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(RenviLix.Security.SDcfPrincipalInternal))]
    [System.Xml.Serialization.XmlInclude(typeof(RenviLix.Security.SDcfPrincipalMacAddress))]
    [System.Xml.Serialization.XmlInclude(typeof(RenviLix.Security.SFacilityPrincipal))]
    public class SIpPbxPrincipal : SPrincipal
    {
        /// <summary>
        /// m_Identity
        /// </summary>
        protected SIpPbxIndentity m_Identity;

        /// <summary>
        /// m_SHA1
        /// </summary>
        protected byte[] m_SHA1;

        /// <summary>
        /// Used to make the authentication a little faster.
        /// Hashcode (int32) of verified cleartext password is stored.
        /// To get GetHashCode for a string is fast.
        /// Memory consumption is minimal, esp. when not used by default in C1k with default userid/password).
        /// The change to get valid problems with the hash function is near to zero (2^32 is big enough).
        /// </summary>
        protected ConcurrentDictionary<int, DateTime> hashesOfOldValidPasswords = new ConcurrentDictionary<int, DateTime>();

        /// <summary>
        /// Initializes a new instance of the SIpPbxPrincipal class.
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="plainPassword"></param>
        /// <exception cref="SIpPbxException"></exception>
        public SIpPbxPrincipal(
            string Username,
            string plainPassword)
            : base(new System.Security.Principal.GenericIdentity(Username))
        {
            ClassTrace.TraceInfo("SIpPbxPrincipal(" + Username + ",****");
            this.Refresh(Username, plainPassword);
        }



        /// <summary>
        /// Refresh with username and password
        /// </summary>
        /// <param name="UserName">user name</param>
        /// <param name="PlainPassword">user's password</param>
        public void Refresh(string UserName, string PlainPassword)
        {
            ClassTrace.TraceVerbose("Refresh", "({0}, *******)", UserName);

            if (string.IsNullOrEmpty(PlainPassword))
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserOrPasswordError, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserNameAppearIncorrect, UserName);
            }

            if (UserName.StartsWith("ippbx:", StringComparison.InvariantCultureIgnoreCase))
            {
                UserName = UserName.Substring(6);
            }

            DMSecurity dmSecurity = new DMSecurity();
            DataSetSecurity dataSetSecurity = new DataSetSecurity();
            dmSecurity.fillDataSetWithUserAndRoles(ref dataSetSecurity, UserName, false, true);

            if (dataSetSecurity.IppbxUserWithRoles.Rows.Count == 0)
            {
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserOrPasswordError, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserNotConfigured, UserName);
            }
            DataSetSecurity.IppbxUserWithRolesRow row = (DataSetSecurity.IppbxUserWithRolesRow)dataSetSecurity.IppbxUserWithRoles.Rows[0];
            if (row.IsIpPbxPasswordNull())
            {
                ClassTrace.TraceVerbose("Refresh", "{0} has no configured IpPbxPassword", UserName);
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserOrPasswordError, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserWithoutPassword, UserName);
            }

            StringCollection StrColl = new StringCollection();

            // Collection contains duplicates, because name of the roles are not
            // unique. e.g. Guest
            // So we need to pick unique rows. This is done by the if statement separating duplicates.
            foreach (DataSetSecurity.IppbxUserWithRolesRow IppbxUserWithRolesRow in dataSetSecurity.IppbxUserWithRoles.Rows)
            {
                if (!StrColl.Contains(IppbxUserWithRolesRow.RoleName))
                {
                    ClassTrace.TraceVerbose($"IpPbxUser {base.Identity.Name} has Role {IppbxUserWithRolesRow.RoleName}");
                    StrColl.Add(IppbxUserWithRolesRow.RoleName);
                }
            }
            m_RoleNames = StrColl;

            string passwordFromDB = (new SCrypt()).DecryptDES(row.IpPbxPassword);
            m_bPasswordExpired = row.PasswordExpired;
            m_bLocked = row.Locked;


            //
            // Default: Require the user to configure a password to access the user interface.
            // Other wise we risk to give administrator access to the user interface (using PHP-PBX).
            // *****************************

            if (this.m_bLocked)
            {
                ClassTrace.TraceWarning("Refresh", "{0} is locked", UserName);
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserLocked, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserLocked, UserName);
            }

            if (!PlainPassword.Equals(passwordFromDB))
            {
                ClassTrace.TraceVerbose("Refresh", "{0} password does not match", UserName);

                // Count the failed login attempts.
                // The caller gets the exception that the authentication has failed.
                // If the max number of attempts is reached after calling IncFailedLoginAttempts(), lock the user.
#pragma warning disable S3877 // Exceptions should not be thrown from unexpected methods
                if (!hashesOfOldValidPasswords.ContainsKey(PlainPassword.GetHashCode()) && SLoginManager.IncreaseFailedLoginAttempts(row.UserID) >= FailedAttempts.MaxAttempts
                    && FailedAttempts.MaxAttempts > 0 && !this.m_bLocked)
                {
                    if (this.SecurityLevel < 6)
                    {
                        this.lockUser(row.UserID, UserName);
                        throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserOrPasswordError, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserIsLocked, UserName);
                    }
                    else
                    {
                        ClassTrace.TraceWarning("Refresh", "User {0} with UserID {1} has reached maximum number of failed login attempts. The user will not be locked.", UserName, row.UserID);
                    }
                }
                throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserOrPasswordError, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserNameAppearIncorrect, UserName);
#pragma warning restore S3877 // Exceptions should not be thrown from unexpected methods
            }

            // Reset the failed login attempts
            SLoginManager.ResetFailedLoginAttempts(row.UserID);

            ClassTrace.TraceVerbose("Refresh", "{0} is authenticated successfully", UserName);

            // Authorized successfully
            m_Identity = new SIpPbxIndentity(row.UserID);

            // Save SHA1 for faster (authenticated) password verification
            m_SHA1 = SecurityHelper.GetHash(PlainPassword);

            // save hash code of valid password. Improves authentication (faster compare of passwords)
            hashesOfOldValidPasswords[PlainPassword.GetHashCode()] = DateTime.Now;

            // Insert current Init-Time
            m_InitTime = System.DateTime.Now;
        }

        /// <summary>
        /// CheckPassword
        /// </summary>
        /// <param name="authenticatedPassword">authenticated password</param>
        /// <returns>
        /// true: the SHA1 encryption for m_Principal.Inent.PasswordHashCode match
        /// false: otherwise
        /// </returns>
        internal bool CheckPassword(string authenticatedPassword)
        {
            bool passwordMatches = SecurityHelper.CompareHash(this.m_SHA1, authenticatedPassword);
            if (passwordMatches == true)
            {
                // Password is correct. Reset the failed attempts counter for the user.
                SLoginManager.ResetFailedLoginAttempts(this.GetIpPbxUserID());
            }
            return passwordMatches;
        }

        /// <summary>
        /// GetIpPbxUserID
        /// </summary>
        /// <returns></returns>
        public override int GetIpPbxUserID()
        {
            return m_Identity.IpPbxUserID;
        }

        /// <summary>
        /// GetIpPbxUserName
        /// </summary>
        /// <returns></returns>
        public override string GetIpPbxUserName()
        {
            return m_Identity.IpPbxUserName;
        }

        /// <summary>
        /// GetUniquePrincipalName
        /// </summary>
        /// <returns></returns>
        public override string GetUniquePrincipalName()
        {
            return m_Identity.UniquePrincipalName;
        }

        /// <summary>
        /// GetUserDomain
        /// </summary>
        /// <returns></returns>
        public override string GetTenantDomain()
        {
            return m_Identity.TenantDomain;
        }

        /// <summary>
        /// GetAdminProfileName
        /// </summary>
        /// <returns></returns>
        public override string GetAdminProfileName()
        {
            return m_Identity.AdminProfile;
        }

        /// <summary>
        /// GetUserEmailAddress
        /// </summary>
        /// <returns></returns>
        public override string GetUserEmailAddress()
        {
            return m_Identity.UserEmailAddress;
        }

        /// <summary>
        /// GetPossibleIpPbxUserNames
        /// </summary>
        /// <returns></returns>
        public override string[] GetPossibleIpPbxUserNames()
        {
            return new string[] { m_Identity.IpPbxUserName };
        }

        /// <summary>
        /// SelectedPrincipal
        /// </summary>
        /// <param name="SelectedIpPbxUserName"></param>
        /// <returns></returns>
        public override SPrincipal SelectedPrincipal(string SelectedIpPbxUserName)
        {
            return this;
        }

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="checkForExpiredPasswod"></param>
        public void Refresh(bool checkForExpiredPasswod)
        {
            lock (this.lockThis)
            {
                ClassTrace.TraceVerbose("Refresh", "()");

                DMSecurity dmSecurity = new DMSecurity();
                DataSetSecurity dataSetSecurity = new DataSetSecurity();
                dmSecurity.fillDataSetWithUserAndRoles(ref dataSetSecurity, this.m_Identity.Name, false, true);

#pragma warning disable S3877 // Exceptions should not be thrown from unexpected methods
                if (dataSetSecurity.IppbxUserWithRoles.Rows.Count == 0)
                {
                    throw new SSecurityAccessException(SSecurityAccessException.AccessErr.UserOrPasswordError, SWConfigDataSharedLib.Exceptions.SMessageResources.eUserNotConfigured, this.m_Identity.Name);
                }
#pragma warning restore S3877 // Exceptions should not be thrown from unexpected methods
                m_RoleNames.Clear();

                // Collection contains duplicates, because name of the roles are not
                // unique. e.g. Guest
                // So we need to pick unique rows. This is done by the if statement separating duplicates.
                foreach (DataSetSecurity.IppbxUserWithRolesRow Row in dataSetSecurity.IppbxUserWithRoles.Rows)
                {
                    if (!m_RoleNames.Contains(Row.RoleName))
                    {
                        m_RoleNames.Add(Row.RoleName);
                        ClassTrace.TraceVerbose("Refresh", "User {0} has Role {1}", base.Identity.Name, Row.RoleName);
                    }
                    if (!(Row.PasswordExpired) || checkForExpiredPasswod)
                    {
                        this.m_bPasswordExpired = Row.PasswordExpired;
                    }
                    this.m_bLocked = Row.Locked;
                }

                ClassTrace.TraceVerbose("Refresh", "Password Expired: {0}, User Locked: {1}", this.m_bPasswordExpired, this.m_bLocked);

                // Insert current Init-Time
                m_InitTime = System.DateTime.Now;
            }
        }

        /// <summary>
        /// Refresh without username and password
        /// </summary>
        public override void Refresh()
        {
            this.Refresh(false);
        }

        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            m_SHA1 = new byte[0];
        }

        /// <summary>
        ///  Function is used to set the user login attempts 
        /// </summary>
        private void lockUser(int userID, string userName)
        {
            try
            {
                DMUser dmUser = new DMUser();
                LanvaNex.Datamanager.DataSetUser dataSetUser = new LanvaNex.Datamanager.DataSetUser();

                dmUser.fillDataSet(
                    ref dataSetUser,
                    new LanvaNex.Factories.OrderBy[0], //not in use
                    true,//not in use
                    false,//not in use
                    LanvaNex.Datamanager.DMUser.SubtableNames.None, //not in use
                    userID,         //IpPbxUserId
                    "",             //UserName
                    "",             //not in use
                    "",             //not in use
                    LanvaNex.Factories.SBoolean.NullBoolean, //not in use
                    LanvaNex.Factories.SBoolean.NullBoolean, //not in use
                    "",             //not in use
                    "");            //IPPBX username (for Cloud)


                if (dataSetUser.Users.Count > 0)
                {
                    LanvaNex.Datamanager.DataSetUser.UsersRow user = dataSetUser.Users[0];
                    ChangeManagement.Detection.UserEnumChangeDetector UserEnumChangeDetector = new ChangeManagement.Detection.UserEnumChangeDetector(user, userName);

                    user.Locked = true;
                    dmUser.updateDataSet(dataSetUser);

                    UserEnumChangeDetector.detectChanges(user);

                    m_bLocked = true;
                }

                // Expire this principal
                this.Expire();

                ClassTrace.TraceWarning("IncFailedLoginAttempts", "User {0} with UserID {1} has been locked after to many failed login attempts. {2}/{3}",
                    userName, userID, SLoginManager.GetFailedLoginAttempts(userID), FailedAttempts.MaxAttempts);
                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, System.Diagnostics.EventLogEntryType.Warning, SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs.eUserIsLocked, userName, userID.ToString());
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("lockUser", "Locking of user {0} failed: {1}", userName, e.Message);
                ClassTrace.TraceException(e, true);
            }
        }

        /// <summary>
        /// Is Password Policy Enabled.
        /// </summary>
        /// <returns>true, when password policy is enabled</returns>
        public bool IsPasswordPolicyEnabled()
        {
            DMPhoneClient dmPhoneClient = new DMPhoneClient();
            DataSetPhoneClient dataSetPhoneClient = new DataSetPhoneClient();
            dmPhoneClient.fillDataSetWithPhoneClientView(ref dataSetPhoneClient, GetIpPbxUserID());
            return dataSetPhoneClient.PhoneClientView[0].PasswordPolicyEnabled == 1;
        }
    }
}
