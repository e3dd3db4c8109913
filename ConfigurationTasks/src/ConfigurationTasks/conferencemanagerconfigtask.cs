/*
 * Makes sure the conference manager service has a matching user in the configuration data store
 * and records that user's name in the service's options registry key. When the ConferenceMgr
 * service is not installed, ValidateParameter and DoWork both return early without error.
 * Otherwise DoWork connects through GetDefaultLibManager and looks up users with the internal name
 * "conf". It then picks or creates one entry, overwrites its codec, login and forwarding settings,
 * and binds it to the service's Windows account SID. Finally it commits the entry and writes the
 * name to the registry.
 */
using System;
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
    /// The ConferenceManagerConfigTask is responsible to assure that the Conference Mgr
    /// has the right settings to work properly.
    /// </summary>
    [ConfigurationTask]
    public class ConferenceManagerConfigTask : IpPbxBaseConfigurationTask
    {
        private const string UserConferenceMgrInternalName = "conf";

        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start...");

            bool ok = true;

            // Don't do anything if service is not installed
            if (!IpPbxServices.IsInstalled("ConferenceMgr"))
            {
                // no config -> no error
                return true;
            }

            // Both checks use &=, so each one runs and logs regardless of the other's result.
            ok &= IsParameterPresent("IpPbxServerName");
            ok &= IsParameterPresent("ConferenceMgrUsername");

            LogMessage(TraceEventType.Information, "done, result={0}", ok);
            return ok;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CDS objects cannot be reliably disposed :-( But disposing is not that important here.")]
        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            // Don't do anything if service is not installed
            if (!IpPbxServices.IsInstalled("ConferenceMgr"))
            {
                LogMessage(TraceEventType.Information, "{0} not installed, nothing to do.", "ConferenceMgr");
                return;
            }

            // connect to CDS
            SWConfigDataClientLib.LibManager libMan = null;
            // A connection failure is logged and DoWork returns without throwing, leaving the user
            // and the registry unchanged.
            try
            {
                libMan = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"]);
            }
            catch (SWCDSExceptions.SBaseException e)
            {
                LogException(TraceEventType.Error, e, "Connection to ConfigDataStore failed");
                return;
            }

            UserEnum users = libMan.GetUserEnum();
            UserEntry userEntry = null;
            bool updateUser = false;
            // Default name for a new user; it is replaced by the existing user's name when exactly
            // one "conf" user is found.
            string userName = (string)Parameters["ConferenceMgrUserName"];

            // Check for predefined conference manager user
            try
            {
                // Selection rule: a single "conf" user is reused; with several, the first whose
                // name equals the parameter ignoring case is reused; otherwise userEntry stays
                // null and a new user is created. Example: with users ConfA and ConfB and
                // parameter "confb", ConfB is updated.
                users.ExecuteInternalNameFilter(UserConferenceMgrInternalName);

                // If we find a previously created Conference User we use them.
                if (users.Count() == 1)
                {
                    users.MoveFirst();
                    userEntry = users.GetCurrentObject();
                    updateUser = true;
                    userName = userEntry.Name;
                }
                else if (users.Count() > 1)
                {
                    foreach (UserEntry uEntry in users.PrimaryCollection)
                    {
                        if (string.Compare(uEntry.Name, userName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            userEntry = uEntry;
                            updateUser = true;
                            break;
                        }
                    }
                }
            }
            catch (SWCDSExceptions.SBaseException e)
            {
                // Lookup errors are logged and rethrown, so nothing is saved and no registry value
                // is written.
                LogException(TraceEventType.Information, e, "Conference user not found, will create one");
                throw;
            }

            // Lets start with a new one in any other case
            if (null == userEntry)
            {
                userEntry = new UserEntry();
            }

            GlobalConfigItems globalConfigItems = libMan.GetGlobalConfigItems();

            // Change the values used for initial setup
            userEntry.CodecG711 = true;
            userEntry.CodecG729 = true;
            userEntry.CodecT38 = false;
            // The entry is marked as a conference user and given the access profile whose id is
            // stored in the NoCallsId global setting.
            userEntry.ConferenceUser = true;
            userEntry.FaxType = FaxType.Disabled;
            userEntry.Locked = false;
            userEntry.Name = userName;
            userEntry.ProfileID = globalConfigItems.ReadGlobalConfigIntItem("Setup", "AccessProfile", "NoCallsId");
            userEntry.ShortName = UserConferenceMgrInternalName;
            userEntry.SIPLoginAllowed = false;
            userEntry.WindowsLoginAllowed = true;
            userEntry.IpPbxLoginAllowed = false;
            // Assign a default administration profile because the user may log into the 
            // administration Portal, but being "Not_allowed" to log in to IpPbx.MainSvr.
            userEntry.AdminProfileID = globalConfigItems.DefaultAdminProfileID;

            // Remove forwardings
            userEntry.DefaultFwd = (short)IpPbx.Configuration.Model.FwdDestinationType.NONE;
            // Every forwarding type is reset to NONE and the no-answer timeout to its default, on
            // reused entries as well.
            userEntry.FwdOnBusy = (short)IpPbx.Configuration.Model.FwdDestinationType.NONE;
            userEntry.FwdOnNoAnswer = (short)IpPbx.Configuration.Model.FwdDestinationType.NONE;
            userEntry.SetFwdOnNoAnswerTimeoutDefaultValue();
            userEntry.FwdSecCall = (short)IpPbx.Configuration.Model.FwdDestinationType.NONE;

            // Comment, location and feature profile are filled only when empty, so values already
            // set on a reused user are kept, unlike the fields above, which are always
            // overwritten.
            if (userEntry.IsCommentNull)
            {
                userEntry.Comment = Resources.UserConferenceDescription;
            }

            if (userEntry.IsLocationIDNull)
            {
                userEntry.LocationID = globalConfigItems.DefautLocationID;
            }

            if (userEntry.IsFeatureProfileIDNull)
            {
                userEntry.FeatureProfileID = globalConfigItems.DefaultEmptyFeatureProfileID;
            }

            // Get the right name of the conference service from the ServiceController            
            using (var ntAccountEntry = new UserNTAccountEntry())
            {
                using (var svc = new ServiceController("ConferenceMgr"))
                {
                    // The service's logon account is translated to a SID and stored in its string
                    // form.
                    ntAccountEntry.NTAccount = svc.GetAccount().Translate(typeof(SecurityIdentifier)).ToString();
                }
                // Clearing first leaves the service account as the user's only NT account mapping.
                userEntry.UserNTAccountEntryCollection.RemoveAll();
                userEntry.UserNTAccountEntryCollection.Add(ntAccountEntry);
            }

            // Save and we're done...
            if (!updateUser)
            {
                // Only a new entry is added to the collection; a reused entry came from the
                // enumeration, and Update commits either case before FreeForReuse.
                users.PrimaryCollection.Add(userEntry);
            }
            users.Update();
            users.FreeForReuse();

            RegistryKey serviceOptionsKey = UtilityMethods.OpenOEMServiceOptionsKey("ConferenceMgr");
            if (null != serviceOptionsKey)
            {
                // The name written is userName, which is also the saved user's Name; if the
                // options key cannot be opened, this registry step is skipped.
                serviceOptionsKey.SetValue("ConferenceUser", userName);
            }            

            LogMessage(TraceEventType.Information, "finished");
        }
    }
}
