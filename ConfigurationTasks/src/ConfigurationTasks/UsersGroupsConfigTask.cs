/*
 * Seeds the phone system's configuration store during setup with built-in groups and users: the
 * everyone group, an optional container administrator, the operator user with sales and support
 * groups, and an administrator account taken from setup parameters. DoWork opens one LibManager
 * connection and passes it to every creation step. Which steps run depends on the installed
 * features, the container flag and the parameters. Each step first looks its entry up, by internal
 * name, short name or the everyone-group filter, and adds it only when absent; an existing admin
 * user instead has its name, login and password overwritten. New users are appended to the
 * everyone group at the next free position, so that group must exist before the user steps run.
 */
namespace ConfigurationTasks
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.ServiceProcess;
    using System.Text.RegularExpressions;
    using System.Security.Principal;
    using Microsoft.Win32;

    using SWConfigDataClientLib;
    using SWConfigDataClientLib.Proxies.AccessProfiles;
    using SWConfigDataClientLib.Proxies.Groups;
    using SWConfigDataClientLib.Proxies.GlobalConfig;
    using SWConfigDataClientLib.Proxies.Users;
    using SWConfigDataClientLib.Proxies.Admin;

    using SWConfigDataSharedLib;

    using SWConfigDataSharedLib.Exceptions;

    using IpPbxConfigurationEngine;
    using System.ComponentModel.DataAnnotations;
    using SWConfigDataSharedLib.Globalization;
    using ZenmeDor.UpdateDACFx;
    using SWConfigDataSharedLib.Security;
    using SWConfigDataClientLib.Data;

    /// <summary>creates IPPBX default users and groups during system setup</summary>
    [ConfigurationTask]
    public class UsersGroupsConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Short name used both to find an existing operator user and to set on a new one, so it is
        /// the key that keeps operator creation from running twice.
        /// </summary>
        private const string UserOperatorInternalName = "operator";

        /// <summary>
        /// Internal names of the predefined groups. CreateGroup looks up the everyone name with the
        /// everyone-group filter rather than by internal name.
        /// </summary>
        private const string GroupEveryoneInternalName = "everyone";
        private const string GroupSalesInternalName = "sales";
        private const string GroupSupportInternalName = "support";

        /// <summary>
        /// Short name of the container administrator. CreateContainerAdminUser searches for it and
        /// skips creation when a user with it already exists.
        /// </summary>
        private const string ContainerAdminInternalName = "cadmin";
        /// <summary>
        /// Fallback name and password for the container administrator, used when the matching
        /// parameter is missing or blank.
        /// </summary>
        internal const string ContainerAdminDefaultName = "Admin";
        internal const string ContainerAdminDefaultPassword = "123456";

        #region Pramater

        /// <summary>
        /// Returns the ContainerAdminUserName parameter when it holds a non-blank string. A missing
        /// parameter, a non-string value (the as cast yields null) or whitespace falls back to
        /// ContainerAdminDefaultName.
        /// </summary>
        private string ContainerAdminUserName
        {
            get
            {
                string userName = string.Empty;
                if (IsParameterPresent("ContainerAdminUserName", true))
                {
                    userName = Parameters["ContainerAdminUserName"] as string;
                }
                if (!string.IsNullOrWhiteSpace(userName))
                {
                    return userName;
                }
                else
                {
                    return ContainerAdminDefaultName;
                }
            }
        }

        /// <summary>
        /// Same rule as ContainerAdminUserName: a non-blank string parameter wins, while a missing,
        /// non-string or whitespace value falls back to ContainerAdminDefaultPassword.
        /// </summary>
        private string ContainerAdminUserPassword
        {
            get
            {
                string userPassword = string.Empty;
                if (IsParameterPresent("ContainerAdminUserPassword", true))
                {
                    userPassword = Parameters["ContainerAdminUserPassword"] as string;
                }
                if (!string.IsNullOrWhiteSpace(userPassword))
                {
                    return userPassword;
                }
                else
                {
                    return ContainerAdminDefaultPassword;
                }
            }
        }

        /// <summary>
        /// True only when the ContainerInstallation parameter's text is exactly "true".
        /// String.Equals here is ordinal and case-sensitive, so "True" or "1" count as false.
        /// </summary>
        private bool IsContainerInstallation
        {
            get
            {
                if (IsParameterPresent("ContainerInstallation", true) && String.Equals(Parameters["ContainerInstallation"].ToString(), "true"))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Defaults to true: the operator is created unless CreateOperatorUser is present and
        /// parses as false. Boolean.TryParse ignores case, so "False" disables it, while an
        /// unparsable value such as "no" keeps the default of true.
        /// </summary>
        private bool IsCreateOperatorUserTrue
        {
            get
            {
                bool CreateOperatorUser;
                if (IsParameterPresent("CreateOperatorUser", true)
               && Boolean.TryParse(Parameters["CreateOperatorUser"].ToString(), out CreateOperatorUser))
                {
                    return CreateOperatorUser;
                }
                return true;
            }
        }


        #endregion


        #region IpPbxConfigurationEngine.ConfigurationTask.IpPbxBaseConfigurationTask Members

        /// <summary>
        /// Validates the parameter.
        /// </summary>
        /// <returns>True if validation of all configuration parameters succeeded, False otherwise</returns>
        public override bool ValidateParameter()
        {
            // Starts true and is ANDed with each check, so every check still runs and logs after
            // an earlier one fails. IpPbxServerName is required because DoWork casts it to string
            // to open the connection.
            bool returnValue = true;

            LogMessage(TraceEventType.Information, "start...");

            // base validation: looks for the presence of all parameters in the 
            // task.Parameters list passed to the constructor of this object,
            // and the type of the parameters
            returnValue &= base.ValidateParameter();

            // Validate IpPbxServerName exist
            returnValue &= IsParameterPresent("IpPbxServerName");

            LogMessage(TraceEventType.Information, "done, result={0}", returnValue);

            return returnValue;
        }

        /// <summary>
        /// Does the actual work.
        /// </summary>
        protected override void DoWork()
        {
            // Steps run in a fixed order: connect, then the everyone group and container admin,
            // then the operator and its groups, then the administrator account. The user steps
            // depend on the everyone group already existing when they add memberships.
            LogMessage(TraceEventType.Information, "starting");

            // Connect to the IPPBX Server to create groups
            LibManager libManager = null;
            try
            {
                // Group creation can only be done by connection to the local SOLRERO DACFx Web Service interface
                // For container installation, use the new admin account to connect to the local SOLRERO DACFx Web Service interface
                // otherwise the default admin account is used.
                if (IsContainerInstallation == true && !UtilityMethods.IsFeatureInstalled("IpPbxSrv"))
                {
                    // Container credentials are used only when the container flag is set and the
                    // IpPbxSrv feature is not installed on this machine. In every other case an
                    // empty user name and password are passed.
                    libManager = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"],
                                                                            ContainerAdminUserName,
                                                                            ContainerAdminUserPassword);
                }
                else
                {
                    libManager = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"], "", "");
                }
            }
            catch (SWConfigDataSharedLib.Exceptions.SBaseException ex)
            {
                // The failure is logged but not rethrown, so the feature checks below still run
                // with libManager as it stands.
                LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
            }
            // The everyone group is created before the container admin because
            // CreateContainerAdminUser appends the new user to that group and only logs a warning
            // if the group is missing.
            if (UtilityMethods.IsFeatureInstalled("IpPbxSrv"))
            {
                // create predefined groups
                CreateGroup(libManager, Properties.Resources.GroupEveryoneName, GroupEveryoneInternalName, Properties.Resources.GroupEveryoneDescription, true, true);
                if (IsContainerInstallation == true)
                {
                    CreateContainerAdminUser(libManager);
                }
            }
            if (UtilityMethods.IsFeatureInstalled("AutoAttendant"))
            {
                // creating the operator user has to by optional due to multiple AA dependencies on that user
                if (IsCreateOperatorUserTrue == true)
                {
                    // create predefined users
                    CreateOperatorUser(libManager);
                }
                // Sales and support groups are created whether or not the operator was, and
                // without status signaling.
                CreateAutoAttendantGroups(libManager);
            }

            // Passed on as ensureAdminProfile. Only in PowerCloud mode may CreateAdministratorUser
            // create the requested admin profile when it does not exist yet.
            bool isFirstGroup = false;
            if (IsPowerCloudMode)
            {
                isFirstGroup = true;
            }

            // The administrator account is handled only when a non-empty AdministratorAccountLogin
            // is supplied. That value becomes the user name, and AdministratorAccountUPNLogin
            // becomes the login. The other three parameters are cast without a presence check of
            // their own.
            if (IsParameterPresent("AdministratorAccountLogin") 
                && !string.IsNullOrEmpty((string)Parameters["AdministratorAccountLogin"]))
            {
                CreateAdministratorUser(libManager,
                                        (string)Parameters["AdministratorAccountLogin"],
                                        (string)Parameters["AdministratorAccountUPNLogin"],
                                        (string)Parameters["AdministratorAccountPassword"],
                                        (string)Parameters["AdministratorAccountProfile"],
                                        isFirstGroup);
            }

            LogMessage(TraceEventType.Information, "finished");

        }
        #endregion

        /// <summary>
        /// Creates the container administrator once, identified by short name cadmin. If that user
        /// already exists, the method returns without changing its name or password and without
        /// touching group membership. Store errors are logged and rethrown.
        /// </summary>
        private void CreateContainerAdminUser(SWConfigDataClientLib.LibManager libManager)
        {
            LogMessage(TraceEventType.Information, "Creating container admin user...");

            try
            {
                UserEnum userEnum = libManager.GetUserEnum();
                LogMessage(TraceEventType.Verbose, "Searching for container admin user...");
                userEnum.ExecuteInternalNameFilter(ContainerAdminInternalName, new OrderByList());

                UserEntry r;
                // A successful MoveFirst means a user with the short name exists, so the whole
                // creation, including the everyone-group membership, is skipped.
                if (userEnum.MoveFirst())
                {
                    r = userEnum.GetCurrentObject();
                    LogMessage(TraceEventType.Information, "Container admin user already exists.");
                    return;
                }

                AdminProfileEntry profileEntry = null;
                LogMessage(TraceEventType.Verbose, "Searching for system admin profile entry...");
                // First throws InvalidOperationException when no admin profile is named
                // IpPbxAdministrator. That exception is not an SBaseException, so it passes the
                // catch below without the error log.
                profileEntry = libManager.GetAdminFacade().GetAdminProfilesView().CreateSortableFilterCollection()
                                         .First(user => user.Name.Equals("IpPbxAdministrator"));
                LogMessage(TraceEventType.Verbose, "System admin profile found. Id: '{0}' / Name: '{1}'", profileEntry.AdminProfileID, profileEntry.Name);

                LogMessage(TraceEventType.Verbose, "Getting global config items...");
                GlobalConfigItems globalConfigItems = libManager.GetGlobalConfigItems();

                LogMessage(TraceEventType.Verbose, "Creating user entry...");
                // The account can log in only to the phone system itself: SIP and Windows logins
                // are off, and it gets the system administrator profile. Its calling rights come
                // from the Setup/AccessProfile/NoCallsId global setting.
                r = new UserEntry();
                r.Name = ContainerAdminUserName;
                r.Comment = "Container System Administrator";
                r.ShortName = ContainerAdminInternalName;
                r.IpPbxPasswordDecrypted = ContainerAdminUserPassword;
                r.Locked = false;
                r.SIPLoginAllowed = false;
                r.WindowsLoginAllowed = false;
                r.IpPbxLoginAllowed = true;
                r.AdminProfileID = profileEntry.AdminProfileID;
                r.ProfileID = globalConfigItems.ReadGlobalConfigIntItem("Setup", "AccessProfile", "NoCallsId");
                r.LocationID = globalConfigItems.DefautLocationID;
                r.FeatureProfileID = globalConfigItems.DefaultEmptyFeatureProfileID;

                LogMessage(TraceEventType.Verbose, "Saving container admin user...");
                // The membership step below reads UserID from this same entry after the save.
                userEnum.PrimaryCollection.Add(r);
                userEnum.Update();

                // add container admin to everyone group
                LogMessage(TraceEventType.Verbose, "Add container admin user to everyone group");
                GroupEnum groupEnum = libManager.GetGroupEnum();
                groupEnum.ExceuteEveryoneGroupFilter(true, new OrderByList());

                if (groupEnum.MoveFirst())
                {
                    var group = groupEnum.GetCurrentObject();
                    var membershipCollection = group.MembershipEntryCollection;
                    // Starting at -1 lets an empty group give the new member position 0. With
                    // existing positions 0, 3 and 1, the new member gets 4, one past the highest,
                    // not the member count.
                    int maxPos = -1;
                    foreach (MembershipEntry membership in membershipCollection)
                    {
                        maxPos = Math.Max(maxPos, membership.Position);
                    }
                    MembershipEntry newMembership = new MembershipEntry();
                    newMembership.UserID = r.UserID;
                    newMembership.Position = maxPos + 1;
                    LogMessage(TraceEventType.Information, "Add container admin user ID={0} to everyone group", r.UserID);
                    membershipCollection.Add(newMembership);
                    groupEnum.Update();
                }
                else
                {
                    LogMessage(TraceEventType.Warning, "Everyone group not found");
                }
            }
            catch (SBaseException ex)
            {
                // Logged and rethrown, so a failure here stops DoWork before the operator and
                // administrator steps.
                LogException(TraceEventType.Error, ex, "Creation of container admin user failed.");
                throw;
            }
        }



        /// <summary>Creates all needed groups for AutoAttendant, supplementing CreateGroup()</summary>
        /// <param name="libManager">Initialized LibManager for accessing dbConfig.</param>
        private void CreateAutoAttendantGroups(LibManager libManager)
        {
            // Both groups get everyoneGroup and enableStatusSignaling set to false. CreateGroup
            // skips any group whose internal name is already present.
            this.CreateGroup(libManager, Properties.Resources.GroupSalesName, GroupSalesInternalName, Properties.Resources.GroupSalesDescription, false, false);
            this.CreateGroup(libManager, Properties.Resources.GroupSupportName, GroupSupportInternalName, Properties.Resources.GroupSupportDescription, false, false);
        }

        /// <summary>
        /// Ensures the operator user exists and has a voicemail file. Unlike the container admin,
        /// an operator that already exists still goes through the voicemail check below.
        /// </summary>
        private void CreateOperatorUser(LibManager libManager)
        {
            try
            {
                UserEnum userEnum = libManager.GetUserEnum();
                LogMessage(TraceEventType.Verbose, "Search for operator user");
                userEnum.ExecuteInternalNameFilter(UserOperatorInternalName, new OrderByList());

                UserEntry r;
                if (userEnum.MoveFirst())
                {
                    r = userEnum.GetCurrentObject();
                    LogMessage(TraceEventType.Verbose, "Ooperator already exists.");
                }
                else
                {
                    GlobalConfigItems gci = libManager.GetGlobalConfigItems();
                    // A non-zero deactivated feature profile ID is preferred. A value of 0 is
                    // taken as none, and the user falls back to the default feature profile.
                    int deactivatedFeatureProfileId = libManager.GetFeatureProfileEnum().GetDeactivatedFeatureProfileId(); // switches all functionality off

                    r = new UserEntry();
                    r.Comment = Properties.Resources.UserOperatorDescription;
                    r.LocationID = gci.DefautLocationID;
                    r.Name = Properties.Resources.UserOperatorName;
                    // The operator gets the internal-calls access profile and no login of any
                    // kind, because SIP, Windows and phone-system logins are all disabled.
                    r.ProfileID = gci.ReadGlobalConfigIntItem("Setup", "AccessProfile", "InternalCallsId");
                    r.ShortName = UserOperatorInternalName;
                    r.SIPLoginAllowed = false;
                    r.AdminProfileID = gci.DefaultAdminProfileID;
                    r.FeatureProfileID = deactivatedFeatureProfileId != 0 ? deactivatedFeatureProfileId : gci.DefaultFeatureProfileID;
                    r.WindowsLoginAllowed = false;
                    r.IpPbxLoginAllowed = false;

                    r.PasswordPolicyEnabled = PasswordPolicyEnabled.Enabled; // For initial install, It will set IPPBX config to false. No new entry will be added in the System Event Logs table

                    LogMessage(TraceEventType.Information, "Create operator user with name '{0}'", r.Name);
                    userEnum.PrimaryCollection.Add(r);
                    userEnum.Update();
                    // Written only right after a new operator is saved, and set to an empty
                    // string. An operator that already exists leaves this setting unchanged.
                    gci.WriteGlobalConfigItem("Setup", "FileStoreHash", "UserDefaultOperatorSystem", string.Empty);

                    // add operator to everyone group
                    LogMessage(TraceEventType.Verbose, "Add operator user to everyone group");
                    GroupEnum groupEnum = libManager.GetGroupEnum();
                    groupEnum.ExceuteEveryoneGroupFilter(true, new OrderByList());

                    if (groupEnum.MoveFirst())
                    {
                        var group = groupEnum.GetCurrentObject();
                        var membershipCollection = group.MembershipEntryCollection;
                        // Same next-position rule as for the container admin: one past the highest
                        // existing position, or 0 in an empty group.
                        int maxPos = -1;
                        foreach (MembershipEntry membership in membershipCollection)
                        {
                            maxPos = Math.Max(maxPos, membership.Position);
                        }
                        MembershipEntry newMembership = new MembershipEntry();
                        newMembership.UserID = r.UserID;
                        newMembership.Position = maxPos + 1;
                        LogMessage(TraceEventType.Information, "Add operator user ID={0} to everyone group", r.UserID);
                        membershipCollection.Add(newMembership);
                        groupEnum.Update();
                    }
                    else
                    {
                        LogMessage(TraceEventType.Warning, "Everyone group not found");
                    }
                }

                /*
                 1.03.07.0     VBD_BZ_TEMP_6383    Missing parameter in user entry during redistribution
                 */
                if (r.IsVoiceMailFileNull || string.IsNullOrEmpty(r.VoiceMailFile))
                {
                    // Reached for both new and existing operators. A null or empty voicemail file
                    // is replaced by the store's default and saved with Update(true); a value that
                    // is already set is kept.
                    GlobalConfigEntry globalConfigEntry = libManager.GetGlobalConfigEntry();
                    r.VoiceMailFile = globalConfigEntry.DefaultVoiceMailFile;
                    LogMessage(TraceEventType.Verbose, "set operator voicemail announcement to '{0}'.", r.VoiceMailFile);
                    r.Update(true);
                }
            }
            catch (SBaseException ex)
            {
                // Rethrown after logging, so an operator failure aborts DoWork before the
                // AutoAttendant groups are created.
                LogException(TraceEventType.Error, ex, "Creation of user 'operator' failed.");
                throw;
            }
        }

        // Character validation - returns true if username or login is valid, false otherwise
        private bool ValidateCharacters(string name, bool isUsername)
        {
            // A user name rejects \ / : * ? " < > | and @, and a login rejects the same characters
            // plus !. So "jo!e" passes as a user name but fails as a login.
            if (isUsername)
                return name.IndexOfAny("\\/:*?\"<>|@".ToCharArray()) == -1;
            else
                return name.IndexOfAny("\\/:*?\"<>|@!".ToCharArray()) == -1;
        }

        // Searches the administrator login - returns true if user found, false if no user found
        private bool UsernameExists(UserEnum userEnum, string name)
        {
            try
            {
                // Re-executes the name filter on the caller's UserEnum, replacing any earlier
                // result set. The return value is whether at least one user has this name.
                LogMessage(TraceEventType.Verbose, "Search for administrator user name");
                userEnum.ExecuteNameFilter(name, new OrderByList());
                return userEnum.MoveFirst();
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Administrator user name search failed.");
                throw;
            }
        }

        // Searches the administrator shortname - returns true if user found, false if no user found
        private bool ShortnameExists(UserEnum userEnum)
        {
            try
            {
                // The administrator account is always identified by short name admin. On success
                // the enum is left on that entry, which UpdateUser and the validation checks read
                // through GetCurrentObject.
                string shortName = "admin";
                LogMessage(TraceEventType.Verbose, "Search for administrator shortname");
                userEnum.ExecuteInternalNameFilter(shortName, new OrderByList());
                return userEnum.MoveFirst();
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Administrator shortname search failed.");
                throw;
            }
        }

        private bool IsUsernameValid(string username, UserEnum userEnum)
        {
            // A blank name, or one containing a forbidden character, fails before any store
            // lookup.
            if (string.IsNullOrWhiteSpace(username) || !ValidateCharacters(username, true))
            {
                LogMessage(TraceEventType.Error, "Administrator user name is not valid. Please follow the requirements in the 'unattended.xml' file.");
                return false;
            }

            // An existing user with this name is accepted only when it is the admin account
            // itself. ShortnameExists re-filters the same enum to short name admin, and
            // GetCurrentObject then returns that entry for the comparison. If no admin exists, or
            // the admin has a different name, the duplicate name fails.
            if (UsernameExists(userEnum, username))
            {
                if (!ShortnameExists(userEnum) || !(userEnum.GetCurrentObject().Name == username))
                {
                    LogMessage(TraceEventType.Error, "Administrator user name already exists.");
                    return false;
                }
            }
            return true;
        }

        private bool IsLoginValid(string login, LibManager libMgr)
        {
            EmailAddressAttribute emailAddress = new EmailAddressAttribute();
            // Besides the character check, the login must form a valid address once @domain.com is
            // appended, so it is validated as the local part of an e-mail address.
            if (string.IsNullOrWhiteSpace(login) || !ValidateCharacters(login, false) || !emailAddress.IsValid(String.Format("{0}@domain.com", login)))
            {
                LogMessage(TraceEventType.Error, "Administrator login name is not valid. Please follow the requirements in the 'unattended.xml' file.");
                return false;
            }

            // A non-zero ID means some user already holds this login. It is allowed only if the
            // admin-shortname user has exactly this login, meaning the update would rewrite that
            // same account.
            int id = libMgr.GetAdminFacade().GetUserIdByLogin(login);
            UserEnum userEnum = libMgr.GetUserEnum();
            if (id != 0)
            {
                if (!ShortnameExists(userEnum) || !(userEnum.GetCurrentObject().Login == login))
                {
                    LogMessage(TraceEventType.Error, "Administrator login name already exists.");
                    return false;
                }
            }
            return true;
        }

        private bool IsPasswordValid(string password)
        {
            // Blank passwords fail first. The remaining rules come from the PasswordPolicy
            // minimum-length and validity checks.
            if (string.IsNullOrWhiteSpace(password) || !PasswordPolicy.HasMinimumLength(password) || !PasswordPolicy.IsValid(password))
            {
                LogMessage(TraceEventType.Error, "Administrator password is not valid. Please follow the requirements in the 'unattended.xml' file.");
                return false;
            }
            return true;
        }

        private bool Validation(LibManager libManager, string name, string login, string password)
        {
            // In PowerCloud mode all checks are skipped, and the caller goes straight on to create
            // or update.
            if (IsPowerCloudMode)
                return true;

            // Checks run in the order name, login, password and stop at the first failure. Each
            // one logs its own reason before the generic message.
            UserEnum userEnum = libManager.GetUserEnum();

            if (!IsUsernameValid(name, userEnum))
            {
                LogMessage(TraceEventType.Error, "Validation failed!");
                return false;
            }

            if (!IsLoginValid(login, libManager))
            {
                LogMessage(TraceEventType.Error, "Validation failed!");
                return false;
            }

            if (!IsPasswordValid(password))
            {
                LogMessage(TraceEventType.Error, "Validation failed!");
                return false;
            }

            return true;
        }

        // Update administrator user (update username, login, password)
        private void UpdateUser(UserEnum userEnum, string username, string login, string password)
        {
            // Overwrites whichever entry the enum is positioned on, so it must follow a successful
            // ShortnameExists on the same enum. Profiles and other fields are left as they are.
            UserEntry userEntry = userEnum.GetCurrentObject();
            userEntry.Name = username;
            userEntry.Login = login;
            userEntry.IpPbxPasswordDecrypted = password;
            userEnum.Update();
        }

        // Creates a new/updates an existing administrator user (username, login, password)
        private void CreateAdministratorUser(LibManager libManager, string name, string login, string password, string profileName, bool ensureAdminProfile)
        {
            // Invalid input ends the method quietly with only logged errors, so DoWork still
            // finishes. SBaseExceptions from the store are logged and rethrown.
            try
            {
                bool returnValue = false; // shortname is needed for login
                UserEnum userEnum = libManager.GetUserEnum();

                if (!Validation(libManager, name, login, password))
                {
                    return;
                }

                try
                {
                    // ShortnameExists rethrows its failures. An SBaseException is downgraded here
                    // to a warning and leaves returnValue false, so the method goes on to create a
                    // new admin user.
                    returnValue = ShortnameExists(userEnum); // shortname 'admin' found, procced with update, otherwise proceed with user creation
                }
                catch (SBaseException ex)
                {
                    LogException(TraceEventType.Warning, ex, "Administrator user not found");
                }

                if (returnValue)
                {
                    // Update path: only name, login and password change. The profile arguments are
                    // ignored for an existing admin.
                    UpdateUser(userEnum, name, login, password);
                    LogMessage(TraceEventType.Verbose, "Administrator already exists and was updated.");
                    return;
                }

                GlobalConfigItems gci = libManager.GetGlobalConfigItems();

                AdminFacade af = libManager.GetAdminFacade();
                var adminProfileList = af.GetAdminProfilesView().Cast<AdminProfileEntry>().ToList();

                // The profile is matched by exact Name first, then by DisplayName ignoring case,
                // so the parameter may give either form.
                AdminProfileEntry profile = adminProfileList.FirstOrDefault(x => x.Name.Equals(profileName));
                if (profile == null)
                {
                    profile = adminProfileList.FirstOrDefault(x => x.DisplayName.Equals(profileName, System.StringComparison.OrdinalIgnoreCase));
                }

                // Only when the caller allows it (PowerCloud mode) is a missing profile created
                // through Setup against the local address. The list is then re-read and matched by
                // Name only. A failure is logged, and the user falls back to the default admin
                // profile ID.
                if (profile == null && ensureAdminProfile == true)
                {
                    try
                    {
                        LogMessage(TraceEventType.Information, "Admin profile {0} not found. Creating temporary profile.", profileName);
                        var setup = new Setup("127.0.0.1");
                        setup.EnsureAdminProfile(profileName);
                        adminProfileList = af.GetAdminProfilesView().Cast<AdminProfileEntry>().ToList();
                        profile = adminProfileList.FirstOrDefault(x => x.Name.Equals(profileName));
                    }
                    catch (SBaseException ex)
                    {
                        LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
                    }
                }

                AccessProfileEnum apEnum = libManager.GetAccessProfileEnum();
                apEnum.ExecuteAllFilter(new OrderByList());
               

                // Looks for the access profile whose name equals the localized all-calls text.
                // When none matches, the InternalCallsId global setting is used instead.
                AccessProfileEntry profileEntry = apEnum.PrimaryCollection.Cast<AccessProfileEntry>().ToList().FirstOrDefault(x => x.Name.Equals(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.AccessProfile_AllCalls)));

                // Reads the feature-profile value list and picks the entry whose display text is
                // exactly Deactivated. Without such an entry, the user gets the default empty
                // feature profile.
                var featureprofileIdList = userEnum.getValueLists(ValueLists.FeatureProfilId)[ValueLists.FeatureProfilId.ToString()].Values.Select(x => new
                {
                    FeatrueProfileID = x.KeyInt,
                    DisplayName = x.Text,
                    Description = x.Description
                }).ToList();
                var result = featureprofileIdList.FirstOrDefault(x => x.DisplayName == "Deactivated");

                UserEntry adminUser = new UserEntry();
                adminUser.Comment = Properties.Resources.UserOperatorDescription;
                adminUser.LocationID = gci.DefautLocationID;
                adminUser.Name = name;
                adminUser.Login = login;
                adminUser.ProfileID = profileEntry != null ? profileEntry.ProfileID : gci.ReadGlobalConfigIntItem("Setup", "AccessProfile", "InternalCallsId");
                // Short name admin is what ShortnameExists finds on later runs, which turns those
                // runs into updates.
                adminUser.ShortName = "admin";
                adminUser.SIPLoginAllowed = false;
                adminUser.AdminProfileID = profile != null ? profile.AdminProfileID : gci.DefaultAdminProfileID;
                if (result !=null )
                {
                    adminUser.FeatureProfileID = result.FeatrueProfileID;
                } else
                {
                    adminUser.FeatureProfileID = gci.DefaultEmptyFeatureProfileID;
                }
                adminUser.WindowsLoginAllowed = false;
                adminUser.IpPbxLoginAllowed = true;
                adminUser.IpPbxPasswordDecrypted = password;
                adminUser.PasswordPolicyEnabled = PasswordPolicyEnabled.Enabled; // For initial install, It will set IPPBX config to false. No new entry will be added in the System Event Logs table

                LogMessage(TraceEventType.Information, "Create administrator user with name '{0}' with admin profile: '{1}'", adminUser.Name, profile != null ? profile.DisplayName : "DefaultAdminProfile");

                userEnum.PrimaryCollection.Add(adminUser);
                // Saves the new user. The lookup that follows fetches the stored entry by name so
                // the membership uses the stored UserID. If the entry is not found, the method
                // only warns and skips the everyone-group membership.
                userEnum.Update();

                // need user with ID
                if (!userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(name))
                {
                    LogMessage(TraceEventType.Warning, "created user with name '{0} not found!'", name);
                    return;
                }

                adminUser = userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(name) as UserEntry;

                // add user to everyone group
                LogMessage(TraceEventType.Verbose, "Add administrator user to everyone group");
                GroupEnum groupEnum = libManager.GetGroupEnum();
                groupEnum.ExceuteEveryoneGroupFilter(true, new OrderByList());
                // The membership uses the same next-position rule as the other user steps.
                if (groupEnum.MoveFirst())
                {
                    var group = groupEnum.GetCurrentObject();
                    var membershipCollection = group.MembershipEntryCollection;
                    int maxPos = -1;
                    foreach (MembershipEntry membership in membershipCollection)
                    {
                        maxPos = Math.Max(maxPos, membership.Position);
                    }
                    MembershipEntry newMembership = new MembershipEntry();
                    newMembership.UserID = adminUser.UserID;
                    newMembership.Position = maxPos + 1;
                    LogMessage(TraceEventType.Information, "Add administrator user ID={0} to everyone group", adminUser.UserID);
                    membershipCollection.Add(newMembership);
                    groupEnum.Update();
                }
                else
                {
                    LogMessage(TraceEventType.Warning, "Everyone group not found");
                }
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Creation of user 'operator' failed.");
                // Rethrown so DoWork stops at this step.
                throw;
            }
        }



        /// <summary>
        /// Creates a group unless it already exists. The everyone name is looked up with the
        /// everyone-group filter, any other name by internal name. The group enum is cleared and
        /// released in finally on every path.
        /// </summary>
        private void CreateGroup(LibManager libManager, string groupName, string groupInternalName, string groupDescription, bool everyoneGroup, bool enableStatusSignaling)
        {
            GroupEnum groupEnum = libManager.GetGroupEnum();
            try
            {
                bool returnValue = false;
                try
                {
                    LogMessage(TraceEventType.Verbose, "Search group '{0}'", groupName);

                    if (groupInternalName == GroupEveryoneInternalName)
                    {
                        groupEnum.ExceuteEveryoneGroupFilter(true, new OrderByList());
                    }
                    else
                    {
                        groupEnum.ExceuteInternalNameFilter(groupInternalName, new OrderByList());
                    }

                    // A lookup that throws is logged as a warning and treated as not found, so
                    // creation is still attempted.
                    returnValue = groupEnum.MoveFirst();
                }
                catch (SBaseException ex)
                {
                    LogException(TraceEventType.Warning, ex, "Group '{0}' not found", groupName);
                }

                if (!returnValue)
                {
                    // Name is set to the localized display text and InternalName to the fixed key.
                    // Later runs find the group by InternalName, while status signaling is enabled
                    // by looking it up by Name.
                    GroupEntry groupEntry = new GroupEntry();
                    groupEntry.Comment = groupDescription;
                    groupEntry.InternalName = groupInternalName;
                    groupEntry.IsEveryoneGroup = everyoneGroup;
                    groupEntry.Name = groupName;
                    LogMessage(TraceEventType.Information, "Create group with name '{0}'", groupEntry.Name);
                    // Any exception while adding, saving or enabling signaling is logged as a
                    // warning and swallowed, including the SBaseException that
                    // EnableGroupStatusSignaling rethrows. A failed group therefore does not stop
                    // the task.
                    try
                    {
                        groupEnum.PrimaryCollection.Add(groupEntry);
                        groupEnum.Update();
                        if (enableStatusSignaling)
                        {
                            EnableGroupStatusSignaling(libManager, groupName);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogException(TraceEventType.Warning, ex, "Group '{0}' cound not be created: {1}", groupName, ex.Message);
                    }
                }
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Creation of group '{0}' failed.", groupName);
                throw;
            }
            finally
            {
                // Runs on every path so the group enum can be reused.
                groupEnum.Clear();
                groupEnum.FreeForReuse();
            }
        }

        /// <summary>
        /// Enables the mutual group status signaling for the specified group.
        /// </summary>
        /// <param name="libManager">The lib manager.</param>
        /// <param name="groupName">Name of the group.</param>
        private void EnableGroupStatusSignaling(LibManager libManager, string groupName)
        {
            // Adds a single mutual status-signaling relation, from the group to itself on the
            // local site, unless the group already has one. Lookup and site errors surface as
            // SBaseException, which is logged and rethrown.
            LogMessage(TraceEventType.Verbose, "Trying to enable mutual status signaling for group '{0}'", groupName);

            AdminFacade af = libManager.GetAdminFacade();
            GroupEnum groupEnum = libManager.GetGroupEnum();
            try
            {
                // The name filter treats % as a wildcard, so such a name could match other groups;
                // it is rejected before the lookup.
                if (groupName.Contains('%'))
                {
                    throw new SBaseException(string.Format("Method cannot be called with wildcard parameter %. Invalid group name: '{0}'.", groupName));
                }

                groupEnum.ExecuteNameFilter(groupName, new OrderByList());
                // Exactly one group must match. Zero or several matches throw, and only the single
                // match at index 0 is used.
                if (groupEnum.PrimaryCollection == null || groupEnum.PrimaryCollection.Count == 0)
                {
                    throw new SBaseException(string.Format("Group '{0}' could not be found.", groupName));
                }
                else if (groupEnum.PrimaryCollection.Count > 1)
                {
                    throw new SBaseException((string.Format("Ambiguous result. Multiple groups with the name '{0}' found.", groupName)));
                }

                GroupEntry groupEntry = groupEnum.PrimaryCollection[0];
                SignalRelationEntryCollection relations = groupEntry.GetSignalRelations();
                // Any existing GroupMutual relation makes the call a no-op, so repeated runs do
                // not add duplicates.
                foreach (object relationAsObject in relations)
                {
                    if (((SignalRelationEntry)relationAsObject).Type == SignalType.GroupMutual)
                    {
                        LogMessage(TraceEventType.Information, "Mutual status signaling is already enabled for group '{0}'", groupName);
                        return;
                    }
                }

                // -1 marks "not found". The first connected site flagged as local supplies the ID
                // used for both ends of the relation.
                Int32 localSiteID = -1;
                foreach (ConnectedSiteEntry connectedSiteEntry in af.GetConnectedSites())
                {
                    if (connectedSiteEntry.IsLocalSite)
                    {
                        localSiteID = connectedSiteEntry.ConnectedIpPbxID;
                        break;
                    }
                }

                if (localSiteID == -1)
                {
                    throw new SBaseException("Could not get local site id via AdminFacade.");
                }

                // Create a new mutual group status (same signal from group member to same group)
                SignalRelationEntry newRelation = new SignalRelationEntry();
                newRelation.Type = SignalType.GroupMutual;
                newRelation.GroupId = groupEntry.GroupID;
                newRelation.SignalToGroupId = groupEntry.GroupID;
                newRelation.SignalToSiteId = localSiteID;
                newRelation.SiteId = localSiteID;

                // Add the new mutual group state, to make sure selected status type is returned when calling GetUserStatusTypeListByGroupId().
                relations.Add(newRelation);

                // Save group status signaling relation configuration
                groupEntry.SetSignalRelations(relations);

                LogMessage(TraceEventType.Information, "Mutual status signaling was enabled for group '{0}'", groupName);
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Mutual status signaling could not be enabled for group '{0}'.", groupName);
                throw;
            }
            finally
            {
                // The admin facade and the group enum are released on every path, including the
                // early return.
                af.FreeForReuse();
                groupEnum.Clear();
                groupEnum.FreeForReuse();
            }
        }
    }
}
