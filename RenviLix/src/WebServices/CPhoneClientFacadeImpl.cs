/*
 * Provides the phone client service operations for security. These cover reporting who the caller
 * is, checking an IpPbx user's password hash against the stored encrypted password, counting
 * failed logins and locking accounts, changing passwords by the user or by an admin, and reporting
 * supported versions, the request timeout and a server identifier. Most operations record the call
 * with SDiagnostics and trace it. They then assert a role on the calling principal through
 * CalleNex and read or update user rows through data manager and typed dataset classes. Exceptions
 * raised inside most operations are wrapped in a FaultException<TException> built by
 * SSoapException, so the client receives them as SOAP faults. A static test hook lets tests inject
 * an action that runs a set number of times.
 */
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Web.Controller;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.WebServices.WCFUtils;
using SWConfigDataSharedLib.Globalization;
using RenviLix.WebServices.Interfaces;

namespace RenviLix.WebServices
{
    /// <summary>
    /// This type needs to be public because the tests use it!
    /// </summary>
    public partial class CPhoneClientFacadeImpl : IPhoneClientFacade
    {
        #region test stuff

        /// <summary>
        /// A null count means no test action is armed; InvokeTestAction sets it back to null once
        /// the count runs out.
        /// </summary>
        private static int? TestActionCount
        {
            get { return fn; }
            set { fn = value; }
        }

        /// <summary>
        /// Arms the test hook so that action runs on up to times later calls to InvokeTestAction.
        /// Example with times 2: the first call runs the action and leaves 1, and the second runs
        /// it, leaves 0 and clears the hook. If times is zero or less, the next call runs nothing
        /// and just clears the hook.
        /// </summary>
        internal static void SetTestAction(System.Action action, int times)
        {
            TestActionCount = times;
            TestAction = action;
        }

        /// <summary>
        /// The count and the action are static, so one armed hook is shared by every instance of
        /// this class. Nothing happens unless both a count and an action are set.
        /// </summary>
        private static void InvokeTestAction()
        {
            if (TestActionCount.HasValue
                && TestAction != null)
            {
                // The count is decremented before the action runs, so an action that throws still
                // uses up one of its runs.
                if (TestActionCount.Value > 0)
                {
                    TestActionCount -= 1;
                    TestAction();
                }

                // Checked again after the decrement so the hook is dropped right after its last
                // run, not on the call after it.
                if (TestActionCount.Value <= 0)
                {
                    TestActionCount = null;
                    TestAction = null;
                }
            }
        }

        #endregion
        #region PhoneClient WCF Service Methods

        #region Security

        /// <summary>
        /// Returns readable lines that describe the caller: the WCF primary identity, the IpPbx
        /// user name selected in the server context, the principal with its name, runtime type and
        /// roles, and for Windows principals the candidate IpPbx user names. No role is asserted,
        /// so it reports whatever identity the call arrived with.
        /// </summary>
        public string[] GetMyRoles()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetMyRoles");
                var strings = new List<string>();
                strings.Add(
                    string.Format(
                        "ServiceSecurityContext.Current.PrimaryIdentity: {0}",
                        ServiceSecurityContext.Current.PrimaryIdentity));
                strings.Add(string.Format("IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.SelectedIpPbxUserName: {0}",
                    SServerContext.Current.SelectedIpPbxUserName));
                var principal = CalleNex.GetCurrentPrincipal();
                strings.Add(string.Format("SPrincipal: {0}", principal));
                strings.Add(string.Format("SPrincipal.Name: {0}", principal.Identity.Name));
                strings.Add(string.Format("SPrincipal.Type: {0}", principal.GetType().Name));
                // The cast throws if the principal is not an SPrincipal, and the catch below turns
                // that into a fault.
                var roles = ((SPrincipal) principal).RolesString();
                strings.Add(string.Format("SPrincipal.RolesString: {0}", roles));

                // A Windows principal can map to several IpPbx user names, so they are joined into
                // one line, e.g. names a and b give "a, b". An empty array gives an empty value.
                if (principal is SWindowsPrincipal)
                {
                    string[] _userNames =
                        ((SWindowsPrincipal) principal).GetPossibleIpPbxUserNames();
                    StringBuilder _displayUserNames = new StringBuilder();
                    foreach (string _userName in _userNames)
                    {
                        // The first name is appended without a separator so the list has no
                        // leading comma.
                        if (_displayUserNames.Length == 0)
                        {
                            _displayUserNames.Append(_userName);
                        }
                        else
                        {
                            _displayUserNames.Append(", " + _userName);
                        }
                    }

                    strings.Add(string.Format("Possible IppbxUserNames: {0}",
                        _displayUserNames.ToString()));
                }

                var result = strings.ToArray();

                return result;
            }
            catch (Exception Ex)
            {
                // Unlike the other operations, this catch wraps the exception without tracing it
                // first.
                throw new FaultException<TException>(
                    SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// checkSecurity
        /// </summary>
        public void checkSecurity()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "checkSecurity");
            ClassTrace.TraceInfo("checkSecurity", "()");
            try
            {
                // A failure from CheckPrincipal is only traced at info level and is not rethrown,
                // so the operation returns normally whether or not the principal check passes. The
                // outer catch sees only failures from other steps.
                try
                {
                    CalleNex.CheckPrincipal();
                }
                catch (Exception Ex)
                {
                    ClassTrace.TraceInfo("checkSecurity", Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceInfo("checkSecurity", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(
                    SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Shared credential check behind both public authentication variants. It requires the
        /// server-admin role and loads the named user. It then decrypts the stored IpPbx password,
        /// hashes it with SHA-256 salted by the nonce (after an optional unsalted SHA-256 pass) and
        /// compares the result with the hash the client sent. On a match it resets the user's
        /// failed-login counter and returns the user ID; every mismatch or lookup problem throws
        /// SSystemException. Failures are not counted here: callers use IncreaseFailedLoginAttempts
        /// for that.
        /// </summary>
        private int CheckIpPbxUserAuthentication(string ipPbxUserName, string ipPbxPassword, string nonce, bool isHashedTwice)
        {
            CalleNex.AssertCallingPrincipalRole(accessRolesServerAdmin);
            var _user = new DMUserView();
            var _ds = new DataSetUserView();
            _user.fillDataSet(_ds, UserViewQuery.UserName, ipPbxUserName);
            // Both zero rows and several rows are rejected: the name must match exactly one user.
            if (_ds.Users.Rows.Count != 1)
            {
                throw new SSystemException("Unknown User: '" + ipPbxUserName + "'");
            }
            // A user with no stored IpPbx password cannot authenticate this way.
            if (_ds.Users[0].IsIpPbxPasswordNull())
            {
                throw new SSystemException("IpPbxPassword is null");
            }

            var _token = new SCrypt().DecryptDES(_ds.Users[0].IpPbxPassword);
            // With isHashedTwice the expected value is SHA256(SHA256(password, empty salt),
            // nonce); otherwise it is SHA256(password, nonce). The server rebuilds whichever form
            // the client used from the decrypted plain value.
            if (isHashedTwice)
            {
                _token = SecurityHelper.GetSha256Hash(_token, string.Empty);
            }
            // The nonce salts the final hash, so the client has to hash with the same nonce string
            // it passes here.
            _token = SecurityHelper.GetSha256Hash(_token, nonce);

            // string.Equals is an ordinal comparison, so the client's hash must match the exact
            // text format GetSha256Hash produces, including letter case. A null ipPbxPassword
            // throws here and ends up as a fault.
            if (!ipPbxPassword.Equals(_token))
            {
                throw new SSystemException("Failed for '" + ipPbxUserName + "'");
            }

            // The reset happens only after a match, so one successful login clears earlier
            // failures.
            SLoginManager.ResetFailedLoginAttempts(_ds.Users[0].UserID);

            return _ds.Users[0].UserID;
        }

        /// <summary>
        /// Records one failed login for the named user and may lock the account. It returns false
        /// without counting when the name does not match exactly one user, and true otherwise.
        /// locked becomes true only when this call locks the user. Locking needs a positive
        /// MaxAttempts, a new count at or above it, and a security level below 6. Example with
        /// MaxAttempts 3: the third failure returns count 3 and a level 2 user is locked.
        /// </summary>
        public bool IncreaseFailedLoginAttempts(string ipPbxUserName, out bool locked)
        {
            // Assigned before the try so the out parameter is set on every path, including the
            // early false return.
            locked = false;
            ClassTrace.TraceInfo("IncFailedLoginAttempts", "({0})", ipPbxUserName);
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IncFailedLoginAttempts");
                CalleNex.AssertCallingPrincipalRole(accessRolesServerAdmin);
                var _user = new DMUserView();
                var _ds = new DataSetUserView();
                _user.fillDataSet(_ds, UserViewQuery.UserName, ipPbxUserName);
                if (_ds.Users.Rows.Count != 1)
                {
                    return false;
                }

                var _userId = _ds.Users[0].UserID;
                // The increment is on the left of the && and so always runs. A MaxAttempts of zero
                // or less therefore still counts failures but never locks.
                if (SLoginManager.IncreaseFailedLoginAttempts(_userId) >= FailedAttempts.MaxAttempts
                    && FailedAttempts.MaxAttempts > 0)
                {
                    // Users at security level 6 or above are not locked by this path even past the
                    // limit; that case is only traced.
                    if (SPrincipal.GetSecurityLevel(ipPbxUserName) < 6)
                    {
                        locked = true;
                        // lock user
                        string _lockReason;
                        SLoginManager.LockUser(_userId, true, out _lockReason);

                        // The counter is read again for the trace, so the message shows the stored
                        // count against the limit.
                        ClassTrace.TraceWarning
                        (
                            "IncFailedLoginAttempts",
                            "User {0} with UserID {1} has been locked after to many failed login attempts. {2}/{3}",
                            ipPbxUserName,
                            _userId,
                            SLoginManager.GetFailedLoginAttempts(_userId),
                            FailedAttempts.MaxAttempts
                        );

                        // The lock is also written to the event log as a warning, so it shows up
                        // outside the trace files.
                        SEventLog.Log
                        (
                            SEventLog.IpPbxService.ConfigDataStore,
                            EventLogEntryType.Warning,
                            EventCategoryConfigDataStore.MessageIDs.UserLoggedInFailedAndLocked,
                            ipPbxUserName, _userId.ToString()
                        );
                    }
                    else
                    {
                        ClassTrace.TraceWarning
                        (
                            "IncFailedLoginAttempts",
                            "User {0} with UserID {1} has reached maximum number of failed login attempts. The user will not be locked.",
                            ipPbxUserName,
                            _userId
                        );
                    }
                }
                else
                {
                    ClassTrace.TraceWarning("IncFailedLoginAttempts", "Done");
                }

                // True means the user was found and counted, whether or not a lock happened;
                // callers read locked for that.
                return true;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceInfo("IncreaseFailedLoginAttempts", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// CheckIpPbxUserAuthentication
        /// </summary>
        /// <param name="ipPbxUserName"></param>
        /// <param name="ipPbxPassword"></param>
        /// <returns></returns>
        public int CheckIpPbxUserAuthentication(string ipPbxUserName, string ipPbxPassword, string nonce)
        {
            // Variant for clients that hash the plain password once with the nonce; it delegates
            // with isHashedTwice false. Errors are traced and returned as faults.
            SDiagnostics.OnCallReceived(ClassTrace, "CheckIpPbxUserAuthentication");
            ClassTrace.TraceInfo("CheckIpPbxUserAuthentication", "({0})", ipPbxUserName);
            try
            {
                return CheckIpPbxUserAuthentication(ipPbxUserName, ipPbxPassword, nonce, false);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("CheckIpPbxUserAuthentication", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// IpPbx Remote Management Console
        /// supports password hashed and nonce only once.
        /// </summary>
        /// <param name="ipPbxUserName"></param>
        /// <param name="ipPbxPassword"></param>
        /// <returns></returns>
        public int CheckIpPbxUserAuthenticationEx(string ipPbxUserName, string ipPbxPassword, string nonce)
        {
            // Passes isHashedTwice true, so the stored password gets an unsalted SHA-256 pass
            // before the nonce hash.
            SDiagnostics.OnCallReceived(ClassTrace, "CheckIpPbxUserAuthenticationEx");
            ClassTrace.TraceInfo("CheckIpPbxUserAuthenticationEx", "({0})", ipPbxUserName);
            try
            {
                return CheckIpPbxUserAuthentication(ipPbxUserName, ipPbxPassword, nonce, true);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("CheckIpPbxUserAuthenticationEx", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// GetSupportedClientVersions
        /// </summary>
        /// <returns>Client version list</returns>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // Returns the version strings configured for the PhoneClient client type.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// CheckVersion
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The version the client reports in the server context must be a key in the
                // PhoneClient supported-version dictionary. If it is not, the thrown
                // SConfigDataException carries both the supported list and the client's version
                // for the message.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient).
                    ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(
                        SMessageResources.SvcWrongClientVers,
                        WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient),
                        SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// GetUserIdByUserName
        /// </summary>
        /// <returns></returns>
        public int GetUserIdByUserName(string userName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetUserIdByUserName");
            ClassTrace.TraceInfo("GetUserIdByUserName", "()");
            try
            {
                // The empty-name check comes before the role assertion, so a null or empty name
                // fails with "Empty username" whatever the caller's roles are.
                if (string.IsNullOrEmpty(userName))
                {
                    throw new SSecurityException("Empty username");
                }

                CalleNex.AssertCallingPrincipalRole(accessRolesServer);

                var _user = new DMUserView();
                var _ds = new DataSetUserView();
                _user.fillDataSet(_ds, UserViewQuery.UserName, userName);
                // Exactly one matching row is required. Zero or several both fail with "User not
                // found."
                if (_ds.Users.Rows.Count != 1)
                {
                    throw new SSystemException("User not found.");
                }

                return _ds.Users[0].UserID;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetUserIdByUserName", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// GetIdOfIpPbxUser
        /// This web service functions returns the id of an ip ipPbxUserName
        /// </summary>
        /// <param name="internalName"></param>
        /// <returns></returns>
        public int GetUserIDByInternalName(string internalName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetUserIDByInternalName");
            ClassTrace.TraceInfo("GetUserIDByInternalName", "() name={0}", internalName);
            try
            {
                // The role is checked before the lookup. The ID returned is whatever
                // GetUserIdByShortname yields for the internal name.
                CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                return new DMPhoneClient().GetUserIdByShortname(internalName);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetUserIDByInternalName", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// SetIpPbxPassword
        /// Removed IpPbxUserName from parameter list since caller's Username isn't verified accurately.
        /// </summary>
        public void SetCryptedPassword(byte[] OldPassword, byte[] NewPassword)
        {
            // Lets the calling user change their own IpPbx password; the user comes from the call
            // context, not from a parameter. Steps in order: resolve the user ID, verify the old
            // password when one is stored, apply the password policy, clear login tokens, save,
            // clear the expired flag, and notify change management. Passwords arrive as
            // DES-encrypted byte arrays, and the new one is stored as received.
            SDiagnostics.OnCallReceived(ClassTrace, "SetCryptedPassword");
            ClassTrace.TraceInfo("SetCryptedPassword", "()");
            try
            {
                int _userID;
                try
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                    _userID = CalleNex.GetCurrentIpPbxUserID();
                    // An ID of 0 means the call has no IpPbx user bound to it.
                    if (_userID == 0)
                    {
                        throw new SSecurityException("No valid user context");
                    }
                }
                catch (SSecurityAccessException Ex)
                {
                    // An expired password would otherwise block the call that renews it, so only
                    // that access error is accepted, and the user ID is taken from the exception.
                    // Every other access error is rethrown.
                    if (Ex.ErrorCode == SSecurityAccessException.AccessErr.UserPasswordExpired)
                    {
                        //Ignore user password expired
                        _userID = Ex.UserID;
                    }
                    else
                    {
                        throw;
                    }
                }

                var _dm = new DMPhoneClient();

                var _ds = new DataSetPhoneClient();
                _dm.fillDataSetWithUser(ref _ds, _userID);

                if (_ds.Users.Rows.Count != 1)
                {
                    throw new SSystemException("User not found.");
                }
                var _userRow = (DataSetPhoneClient.UsersRow) _ds.Users.Rows[0];

                SCrypt crypt = new SCrypt();
                // When no IpPbx password is stored yet, the old password is not checked at all.
                if (!_userRow.IsIpPbxPasswordNull())
                {
                    //in case of a changed windows login without old password the principal's password cannot be checked
                    //and therefore is not compared.
                    if (crypt.DecryptDES(OldPassword).Length > 0
                        || !(CalleNex.GetCurrentPrincipal() is SWindowsPrincipal))
                    {
                        SCrypt ipPbxCrypt = new SCrypt();
                        // The decrypted texts are compared, not the raw encrypted bytes.
                        if (!ipPbxCrypt.DecryptDES(_userRow.IpPbxPassword)
                            .Equals(ipPbxCrypt.DecryptDES(OldPassword)))
                        {
                            throw new SSecurityAccessException(SSecurityAccessException.AccessErr.WrongPassword,
                                SMessageResources.SvcIncorectPass,
                                CalleNex.GetCurrentIpPbxUserName());
                        }
                    }
                }

                //Get admin's password policy data
                _dm.fillDataSetWithPhoneClientView(ref _ds, _userID);
                // If no PhoneClientView row comes back, this index throws and the call fails
                // before anything is changed.
                DataSetPhoneClient.PhoneClientViewRow _phoneClientView = _ds.PhoneClientView[0];

                //CheckPasswordPolicy and throw exception if fails.
                if (_phoneClientView.PasswordPolicyEnabled == 1)
                {
                    // The policy is checked against the user's name and the new password. It
                    // throws on failure, so no tokens or passwords are touched.
                    PasswordPolicy.CheckPasswordPolicy(_phoneClientView.Name, NewPassword);
                }

                //Remove old login token from registered principal
                var _principal = CalleNex.GetCurrentPrincipal();
                // For IpPbx principals the principal's login state is reset. The stored token
                // references for the user are then deleted whatever the principal type, all before
                // the new password is written.
                if (_principal is SIpPbxPrincipal)
                {
                    SCrypt _ipPbxCrypt = new SCrypt();
                    ((SIpPbxPrincipal) _principal).Reset();
                }

                var securityDataAdapter = new SecurityDataAdapter();
                securityDataAdapter.DeleteUserTokenReference(_userID);

                // The new bytes are saved and the expired flag is cleared, so a user who got in
                // through the expired-password exception above is no longer marked expired.
                _userRow.IpPbxPassword = NewPassword;
                _dm.updateDataSetWithUser(_ds);
                _dm.SetPasswordExpired(_userID, false);

                //fire change routines
                var _dmUser = new DMUser();
                // A full user row is loaded after the save. A static config snapshot is built from
                // it and passed to NotifyUserStaticChanged for this user.
                DataSetUser _dsUser = new DataSetUser();
                _dmUser.fillDataSet(ref _dsUser, new OrderBy[0], true, false, DMUser.SubtableNames.None,
                    _userID, string.Empty, string.Empty, string.Empty,
                    SBoolean.NullBoolean, SBoolean.NullBoolean, string.Empty, string.Empty);
                RenviLix.ChangeManagement.TUserStatic _oldConfig =
                    RenviLix.ChangeManagement.Detection.UserStaticConfigChangeDetection.getConfig(
                        _dsUser.Users[0]);

                RenviLix.ChangeManagement.ChangeManager.NotifyUserStaticChanged(_userRow.UserID, _oldConfig,
                    false,false,false);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("SetCryptedPassword", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Set the IpPbx password from admin tool.
        /// </summary>
        public void SetIpPbxPasswordByAdmin(int userID, byte[] newPassword, bool expired)
        {
            // Sets another user's password from the admin tool. It requires the server-admin role,
            // and the caller's security level must also meet the highest level the changed row
            // requires. It applies the user's password policy if enabled, sets the expired flag
            // and new password, saves, runs change detection and revokes the target user's tokens.
            // If no row exists for userID, nothing changes and no error is raised.
            SDiagnostics.OnCallReceived(ClassTrace, "SetIpPbxPwdByAdmin");
            ClassTrace.TraceInfo("SetIpPbxPwdByAdmin", "(UserID:{0},Expired:{1})", userID, expired);
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRolesServerAdmin);
                // The policy flag is read for the target user, not for the calling admin.
                bool isPasswordPolicyEnabled =
                    new DMPhoneClient().GetPasswordPolicyEnabled(userID);

                var _dm = new DMUser();
                var _ds = new DataSetUser();
                _dm.fillDataSet(ref _ds, new OrderBy[0], true, false,
                    DMUser.SubtableNames.None, userID, string.Empty, string.Empty, string.Empty,
                    SBoolean.NullBoolean, SBoolean.NullBoolean,
                    string.Empty, string.Empty);

                if (_ds.Users.Count > 0)
                {
                    DataSetUser.UsersRow _userRow = _ds.Users[0];
                    if (isPasswordPolicyEnabled)
                    {
                        //CheckPasswordPolicy and throw exception if fails.
                        PasswordPolicy.CheckPasswordPolicy(_userRow.Name, newPassword);
                    }

                    // The detector is created from the row before the row is modified, and
                    // detectChanges is called on it after the update.
                    RenviLix.ChangeManagement.Detection.UserEnumChangeDetector _userDetector
                        = new RenviLix.ChangeManagement.Detection.UserEnumChangeDetector(_userRow);

                    _userRow.PasswordExpired = expired;
                    _userRow.IpPbxPassword = newPassword;

                    // The required level is computed on the modified dataset and the current
                    // caller's ID, so it reflects the edit being made. Denial by rule is checked
                    // before plain permission denial, so it wins when both are set.
                    var _securityLevels = new DMSecurity().GetRequiredSecurityLevels();
                    bool isPermissionDenied;
                    bool isDeniedByRule;
                    var _securityLevelRequired = _dm.GetMaxSecurityLevelRequired(_ds, _securityLevels,
                        CalleNex.GetCurrentIpPbxUserID(),
                        out isPermissionDenied, out isDeniedByRule);
                    if (isDeniedByRule)
                    {
                        throw new SSecurityAccessException(
                            SSecurityAccessException.AccessErr.PermissionDenied,
                            SMessageResources.SvcPermissionDeniedByAdminRestriction);
                    }
                    if (isPermissionDenied)
                    {
                        throw new SSecurityAccessException(
                            SSecurityAccessException.AccessErr.PermissionDenied,
                            SMessageResources.SvcPermissionDeniedForChange);
                    }
                    ClassTrace.TraceVerbose("SetIpPbxPwdByAdmin", "Required SecurityLevel: {0}",
                        _securityLevelRequired);
                    // Throws if the caller's security level is too low, so the update below runs
                    // only for authorised callers.
                    CalleNex.CheckForSecurityLevel(_securityLevelRequired);

                    _dm.updateDataSet(_ds);

                    _userDetector.detectChanges(_userRow);

                    // The cached principal is looked up first under the name with the "ippbx:"
                    // prefix, then under the plain name.
                    var _principal = SLoginManager.GetCachedPrincipal(new GenericIdentity("ippbx:" + _userRow.Name));
                    if (_principal == null)
                    {
                        _principal = SLoginManager.GetCachedPrincipal(new GenericIdentity(_userRow.Name));
                    }

                    ClassTrace.TraceInfo("SetIpPbxPwdByAdmin", "User principal of {0} has to be reseted", _userRow.Name);

                    // A cached principal has all its tokens revoked. With none cached, the stored
                    // token references are deleted instead, and the principal cache is traced for
                    // diagnosis.
                    if (_principal != null)
                    {
                        ClassTrace.TraceInfo("SetIpPbxPwdByAdmin", "Principal reseted");
                        _principal.RevokeAllTokens();
                    }
                    else
                    {
                        var securityDataAdapter = new SecurityDataAdapter();
                        securityDataAdapter.DeleteUserTokenReference(_userRow.UserID);
                        ClassTrace.TraceInfo("SetIpPbxPwdByAdmin", "Principal not found");
                        SLoginManager.TraceVerbosePrincipalCache(ClassTrace);
                    }
                }
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("SetIpPbxPwdByAdmin", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// forward to the configDataStore method
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // Requires the built-in User role. Failures trace the full exception as well as
                // its message.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", Ex.Message);
                ClassTrace.TraceException(Ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// forward to the configDataStore method
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                // No role is asserted here, unlike GetCurrentUserID. The ID and name come straight
                // from the call context.
                var C = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return C;
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", Ex.Message);
                ClassTrace.TraceException(Ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }

        /// <summary>
        /// Ping
        /// used for testing purpose only
        /// </summary>
        public void Ping()
        {
        }

        /// <summary>
        /// GetServerRequestTimeOut
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");
                // The timeout comes from SCommon, which is given this class's trace source.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception Ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", Ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(Ex));
            }
        }


        /// <summary>
        /// Resolves and authorises the target user for an operation. An incoming 0 means the
        /// caller, and the resolved ID is written back through ref. Acting on oneself needs
        /// accessRoles; acting on another user needs writeAccessRolesServer. Example: caller 42
        /// passing 0 gets 42 with accessRoles checked, while passing 7 checks the write roles. It
        /// throws if no user can be resolved.
        /// </summary>
        private void CheckUserAndAccessRoles(ref int userId)
        {
            if (userId == 0)
            {
                userId = CalleNex.GetCurrentIpPbxUserID();
            }

            if (userId == 0)
            {
                throw new SSecurityException(SMessageResources.SvcInvalidUserContext);
            }
            else if (userId == CalleNex.GetCurrentIpPbxUserID())
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);
            }
            else
            {
                CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
            }
        }

        /// <summary>
        /// Returns a unique identifier for current ip pbx server instance which
        /// is generated on first access.
        /// </summary>
        /// <returns>Server ID</returns>
        public Guid GetUniqueServerID()
        {
            try
            {
                Guid _server = Guid.Empty;
                // Read from the licensing subsection of the server section with Guid.Empty as the
                // default. The cast throws if the stored item is not a Guid, and the catch turns
                // that into a fault.
                _server = (Guid)new DMGlobalConfig().ReadGlobalConfigItem(
                    DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, DMGlobalConfig.ClientIDKey, Guid.Empty, false);

                ClassTrace.TraceInfo("GetUniqueServerID", "UniqueServerId: '{0}'", _server);
                return _server;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUniqueServerID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
       
        #endregion

        #endregion
    }
}
