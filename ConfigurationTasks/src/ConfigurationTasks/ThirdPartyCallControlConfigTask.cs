using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;
using System.ServiceProcess;
using ConfigurationTasks.Properties;
using IpPbxConfigUtility;
using IpPbxConfigurationEngine;
using Microsoft.Win32;
using SWCDSExceptions = SWConfigDataSharedLib.Exceptions;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Users;

namespace ConfigurationTasks
{
    /// <summary>
    /// The ThirdPartyCallControlConfigTask is responsible to assure that the IpPbx 3pcc service user
    /// has the right settings to work properly.
    /// </summary>
    [ConfigurationTask]
    public class ThirdPartyCallControlConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Internal name used to find the predefined 3pcc user in the store; it is also written
        /// back as the user's short name, so a change here makes the next run create a second user
        /// instead of updating.
        /// </summary>
        private const string User3pccInternalName = "3pcc";

        public override void OnLoad()
        {
            base.OnLoad();
            // Switch off console output of the service controller helpers while this task runs.
            IpPbxServiceControllerExtensions.GenerateConsoleOutput = false;
        }

        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start...");

            bool ok = true;

            // Don't do anything if 3pcc service is not installed
            if (!IpPbxServices.IsInstalled("IpPbx3pcc"))
            {
                // no config -> no error
                return true;
            }

            // The base checks run only when the service is installed; if it is not, validation
            // passes without checking any parameter.
            ok &= base.ValidateParameter();
            ok &= IsParameterPresent("IpPbxServerName");

            LogMessage(TraceEventType.Information, "done, result={0}", ok);
            return ok;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            // Don't do anything if 3pcc service is not installed
            if (!IpPbxServices.IsInstalled("IpPbx3pcc"))
            {
                LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "IpPbx3pcc");
                return;
            }

            // connect to CDS
            SWConfigDataClientLib.LibManager libMan = null;
            try
            {
                // The server name comes from the parameters checked in ValidateParameter. A store
                // connection failure is logged and ends the task without throwing, so the
                // remaining tasks still run.
                libMan = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"]);
            }
            catch (SWCDSExceptions.SBaseException e)
            {
                LogException(TraceEventType.Error, e, "Connection to ConfigDataStore failed");
                return;
            }

            // Check if user exists
            UserEntry userEntry = null;
            UserEnum users = libMan.GetUserEnum();
            GlobalConfigItems globalConfigItems = libMan.GetGlobalConfigItems();
            bool updateUser = false;

            // The AllCallsUser MUST NOT be used for 3pcc operation!

            // Check for predefined 3pcc user
            LogMessage(TraceEventType.Verbose, "Search for 3pcc service user");
            // Filter on the internal name; MoveFirst returns false when no such user exists, and
            // that result decides between create and update below.
            users.ExecuteInternalNameFilter(User3pccInternalName);
            updateUser = users.MoveFirst();
            if (!updateUser)
            {
                userEntry = new UserEntry();
                // Since the 3pcc User is a predefined creator will be Setup
                // This will block any changes to the user afterwards.
                globalConfigItems.WriteGlobalConfigItem("Setup", "FileStoreHash", "UserDefault3pccSystem", string.Empty);
            }
            else
            {
                // An existing user is updated in place, so every field set below overwrites what
                // an administrator changed.
                userEntry = users.GetCurrentObject();
            }

            // Change the values used for initial setup
            userEntry.CodecG711 = true;
            userEntry.CodecG729 = true;
            userEntry.CodecT38 = false;
            userEntry.ConferenceUser = false;
            userEntry.FaxType = FaxType.Disabled;
            userEntry.Locked = false;
            userEntry.LoginDeviceType = SWConfigDataClientLib.Proxies.Users.LoginDeviceType.Service_3pcc;
            userEntry.Name = Resources.User3pccName;
            // The profile ID is read from the Setup global settings on each run, not kept on the
            // user.
            userEntry.ProfileID = globalConfigItems.ReadGlobalConfigIntItem("Setup", "AccessProfile", "AllCallsId");
            userEntry.ShortName = User3pccInternalName;
            userEntry.SIPLoginAllowed = false;
            userEntry.WindowsLoginAllowed = true;
            userEntry.IpPbxLoginAllowed = false;

            // Assign a default administration profile because the user may log into the 
            // administration Portal, but being "Not_allowed" to log in to IpPbx.MainSvr.
            userEntry.AdminProfileID = globalConfigItems.DefaultAdminProfileID;

            // Remove any features
            userEntry.FeatureProfileID = globalConfigItems.DefaultEmptyFeatureProfileID;

            // Remove any forwardings 
            userEntry.SetDefaultFwdNull();
            userEntry.SetFwdOnBusyNull();
            userEntry.SetFwdOnNoAnswerNull();
            userEntry.SetFwdOnNoAnswerTimeoutNull();
            userEntry.SetFwdSecCallNull();

            if (userEntry.IsCommentNull)
            {
                userEntry.Comment = Resources.User3pccUserDescription;
            }

            if (userEntry.IsLocationIDNull)
            {
                userEntry.LocationID = globalConfigItems.DefautLocationID;
            }

            var ntUser = new UserNTAccountEntry();
            using (var svc = new ServiceController("IpPbx3pcc"))
            {
                // The store keeps the service account as a SID string, not an account name, so
                // renaming the Windows account does not break the link.
                ntUser.NTAccount = svc.GetAccount().Translate(typeof(SecurityIdentifier)).ToString();
            }
            // Clear the list first so the user only ever keeps the service's current account, not
            // one from an earlier run.
            userEntry.UserNTAccountEntryCollection.RemoveAll();
            userEntry.UserNTAccountEntryCollection.Add(ntUser);

            // Save and finish
            if (!updateUser)
            {
                // Only a new entry is added to the collection; an existing one is already in it
                // and would otherwise be saved twice.
                users.PrimaryCollection.Add(userEntry);
            }
            users.Update();
            // Release the enumerator only after Update, or unsaved changes are lost.
            users.FreeForReuse();

            LogMessage(TraceEventType.Information, "3pcc service user '{0}' {1}", userEntry.Name, updateUser ? "updated" : "created");            

            // A missing options key is skipped without error; the user name is then only in the
            // store.
            RegistryKey serviceOptionsKey = UtilityMethods.OpenOemServiceOptionsKey("IpPbx3pcc", true);
            if (null != serviceOptionsKey)
            {
                serviceOptionsKey.SetValue("3pccServiceUser", userEntry.Name);
                serviceOptionsKey.Close();
            }
            LogMessage(TraceEventType.Information, "finished");
        }
    }
}
