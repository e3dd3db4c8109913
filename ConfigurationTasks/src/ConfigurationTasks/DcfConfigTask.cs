/*
 * Makes sure a user with internal name dcfPool exists in the configuration data store and carries
 * a fixed set of pool settings. DoWork connects with the IpPbxServerName parameter, which
 * ValidateParameter requires. It then passes the connection to CreateOrUpdateDcfPoolUser, which
 * loads the existing entry or builds a new one and applies the same values in both cases.
 */
using System.Diagnostics;
using IpPbxConfigurationEngine;
using SWConfigDataClientLib;
using SWConfigDataSharedLib.Exceptions;
using Proxies = SWConfigDataClientLib.Proxies;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class DcfConfigTask : IpPbxBaseConfigurationTask
    {
        const string UserDcfPoolInternalName = "dcfPool";

        /// <summary>
        /// Determines if all parameters needed by the task are available.
        /// </summary>
        /// <returns>true, if all parameters are available, otherwise false.</returns>
        public override bool ValidateParameter()
        {
            bool success = true;

            LogMessage(TraceEventType.Information, "start...");

            success &= base.ValidateParameter();

            success &= IsParameterPresent(ParameterName.IpPbxServerName);

            LogMessage(TraceEventType.Information, "done, result={0}", success);

            return success;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            LibManager libManager = null;
            try
            {
                // An SBaseException during connection ends the task after logging; other exception
                // types are not caught here.
                libManager = UtilityMethods.GetDefaultLibManager(Parameters[ParameterName.IpPbxServerName] as string);
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
                return;
            }

            CreateOrUpdateDcfPoolUser(libManager);

            LogMessage(TraceEventType.Information, "finished");
        }

        private void CreateOrUpdateDcfPoolUser(LibManager libManager)
        {
            Proxies.Users.UserEntry user = null;
            Proxies.Users.UserEnum userEnum = libManager.GetUserEnum();
            Proxies.GlobalConfig.GlobalConfigItems gci = libManager.GetGlobalConfigItems();

            LogMessage(TraceEventType.Verbose, "Search for dcfPool user");
            // Filters by internal name; MoveFirst reports whether any entry matched, and only the
            // first match is used.
            userEnum.ExecuteInternalNameFilter(UserDcfPoolInternalName);
            bool foundUser = userEnum.MoveFirst();

            if (!foundUser)
            {
                user = new Proxies.Users.UserEntry();
                // The FileStoreHash setup item for the pool is cleared to an empty string only
                // when the user is created.
                gci.WriteGlobalConfigItem("Setup", "FileStoreHash", "UserDefaultDcfPoolSystem", string.Empty);
            }
            else
            {
                user = userEnum.GetCurrentObject();
            }

            user.CodecG711 = true;
            user.CodecG729 = true;
            user.CodecT38 = false;
            user.ConferenceUser = false;
            user.FaxType = Proxies.Users.FaxType.OFF;
            user.Locked = false;
            user.LoginDeviceType = Proxies.Users.LoginDeviceType.DcfPool;
            user.Name = UserDcfPoolInternalName;
            // The profile comes from the Setup/AccessProfile/NoCallsId global item and falls back
            // to the built-in NoCalls id when none is stored.
            user.ProfileID = gci.ReadGlobalConfigIntItem("Setup", "AccessProfile", "NoCallsId", (int)Proxies.AccessProfile.DefaultProfileIDs.NoCalls);
            user.ShortName = UserDcfPoolInternalName;
            user.SIPLoginAllowed = true;
            user.WindowsLoginAllowed = false;
            user.IpPbxLoginAllowed = true;
            user.AdminProfileID = gci.DefaultAdminProfileID;
            user.FeatureProfileID = gci.DefaultEmptyFeatureProfileID;
            user.MaxPhoneCallListLen = 0;
            user.MaxRedialListLen = 0;
            user.SetDefaultFwdNull();
            user.SetFwdOnBusyNull();
            user.SetFwdOnNoAnswerNull();
            user.SetFwdOnNoAnswerTimeoutNull();
            user.SetFwdSecCallNull();


            // An existing location is kept; only a user without one gets the default location.
            if (user.IsLocationIDNull)
            {
                user.LocationID = gci.DefautLocationID;
            }

            // A new entry is added to the collection before Update writes it, while a found entry
            // came from the enumerator and is written without being added.
            if (!foundUser)
            {
                userEnum.PrimaryCollection.Add(user);
            }

            userEnum.Update();
            userEnum.FreeForReuse();

            LogMessage(TraceEventType.Information, "dcfPool user '{0}' {1}", user.Name, foundUser ? "updated" : "created");
        }
    }
}
