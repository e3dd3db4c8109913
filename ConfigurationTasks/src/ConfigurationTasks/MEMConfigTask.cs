/*
 * Creates or refreshes the MEMU system user in the configuration data store and records its name
 * for the MEM service. DoWork runs only when the MEM service is installed and a library manager
 * can be obtained for the server named by IpPbxServerName, which ValidateParameter requires.
 * Within one user enumeration it either finds the user by internal name or builds a new entry,
 * overwrites fixed settings, binds one Windows account, and commits with Update. The user's
 * display name is then written to the service's options registry key.
 */
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using Microsoft.Win32;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;
using System.Diagnostics;
using System.ServiceProcess;
using System.Security.Principal;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class MEMConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Internal name used both to find the user and as its ShortName, so a later run finds the
        /// same entry again instead of creating a second one.
        /// </summary>
        private const string UserMEMUInternalName = "MEMU";
        private const string NetworkServiceAccountSid = "S-1-5-20";

        /// <summary>
        /// True only when the optional ContainerInstallation parameter is present and its string
        /// form is exactly lowercase "true"; "True" or any other value gives false.
        /// </summary>
        private bool IsContainerInstallation
        {
            get {
                if (IsParameterPresent("ContainerInstallation", true) && Parameters["ContainerInstallation"].ToString() == "true")
                {
                    return true;
                }
                return false;
            } 
        }
        #region IConfigurationTask Member

        /// <summary>
        /// Succeeds only if the base checks pass and IpPbxServerName is given; each check still
        /// runs, because &amp;= on bool does not short-circuit.
        /// </summary>
        public override bool ValidateParameter()
        {
            bool result = true;

            LogMessage(TraceEventType.Information, "start...");
            result &= base.ValidateParameter();
            result &= IsParameterPresent("IpPbxServerName");
            LogMessage(TraceEventType.Information, "done, result={0}", result);

            return result;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            if (!IpPbxServices.IsInstalled(IpPbxServices.ServiceMEMName))
            {
                LogMessage(TraceEventType.Information, "{0} not installed, nothing to do.", IpPbxServices.ServiceMEMName);
                return;
            }

            LibManager libMgr = null;

            // A connection failure is logged and ends the task without rethrowing, so nothing
            // below runs without a store.
            try
            {
                libMgr = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"]);
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
                return;
            }

            UserEntry ue = null;
            using (UserEnum ul = libMgr.GetUserEnum())
            using (GlobalConfigItems gci = libMgr.GetGlobalConfigItems())
            {
                LogMessage(TraceEventType.Verbose, "Search for MEM user");
                ul.ExecuteInternalNameFilter(UserMEMUInternalName);
                // The result stays in use below: false means the entry is new, which decides
                // whether it is added to the collection and whether the log says created or
                // updated.
                bool result = ul.MoveFirst();
                if (!result)
                {
                    ue = new UserEntry();
                    // The FileStoreHash item for this user is reset to empty only when the user is
                    // first created.
                    gci.WriteGlobalConfigItem("Setup", "FileStoreHash", "UserDefaultMEMUSystem", string.Empty);
                }
                else
                {
                    ue = ul.GetCurrentObject();
                }

                // Fields set without a condition are reapplied on every run and overwrite manual
                // edits; the null-guarded fields below are filled only when empty, so custom
                // values there survive.
                ue.CodecG711 = true;
                ue.CodecG729 = true;
                ue.CodecT38 = false;
                ue.ConferenceUser = false;
                ue.FaxType = FaxType.FAX_PASS_THROUGH;
                ue.Locked = false;
                ue.LoginDeviceType = LoginDeviceType.LoginUserIpPbx;
                ue.Name = Properties.Resources.UserMEMUName;
                ue.ProfileID = gci.ReadGlobalConfigIntItem("Setup", "AccessProfile", "AllCallsId");
                ue.ShortName = UserMEMUInternalName;
                ue.SIPLoginAllowed = false;
                ue.WindowsLoginAllowed = true;
                ue.IpPbxLoginAllowed = false;
                ue.AdminProfileID = gci.DefaultAdminProfileID;
                ue.FeatureProfileID = gci.DefaultEmptyFeatureProfileID;
                ue.SetDefaultFwdNull();
                ue.SetFwdOnBusyNull();
                ue.SetFwdOnNoAnswerNull();
                ue.SetFwdOnNoAnswerTimeoutNull();
                ue.SetFwdSecCallNull();

                if (ue.IsCommentNull)
                {
                    ue.Comment = Properties.Resources.UserMEMUDescription;
                }
                if (ue.IsLocationIDNull)
                {
                    ue.LocationID = gci.DefautLocationID;
                }
                // An existing AES_SRTPphonesAlways setting is changed to NonSRTP just like an
                // unset one; other encryption types are kept.
                if (ue.IsMediaEncryptionTypeNull || ue.MediaEncryptionType == UserMediaEncryptionType.AES_SRTPphonesAlways)
                {
                    ue.MediaEncryptionType = UserMediaEncryptionType.NonSRTP;
                }

                var ntAccount = new UserNTAccountEntry();

                // In a container the fixed SID constant is used; otherwise the account the MEM
                // service runs as is translated to its SID, and that string is stored.
                if(IsContainerInstallation)
                {
                    ntAccount.NTAccount = NetworkServiceAccountSid;
                }
                else
                {
                    using (var ipPbxMEMService = new ServiceController(IpPbxServices.ServiceMEMName))
                    {
                        ntAccount.NTAccount = ipPbxMEMService.GetAccount().Translate(typeof(SecurityIdentifier)).ToString();
                    }
                }

                // Clearing first leaves exactly one account bound to the user, replacing any from
                // earlier runs.
                ue.UserNTAccountEntryCollection.RemoveAll();
                ue.UserNTAccountEntryCollection.Add(ntAccount);

                if (!result)
                {
                    ul.PrimaryCollection.Add(ue);
                }

                // Update writes the changes, including the new entry when one was added;
                // FreeForReuse then releases the enumeration.
                ul.Update();
                ul.FreeForReuse();

                LogMessage(TraceEventType.Information, "MEM user '{0}' {1}", ue.Name, result ? "updated" : "created");
            }

            // Opened for writing; if the call returns null, the name is not stored and the task
            // still finishes normally.
            RegistryKey ipPbxMEMServiceProperties = UtilityMethods.OpenOemServiceOptionsKey(IpPbxServices.ServiceMEMName, true);
            if (ipPbxMEMServiceProperties != null)
            {
                ipPbxMEMServiceProperties.SetValue("MemUser", ue.Name);
                ipPbxMEMServiceProperties.Close();
            }

            LogMessage(TraceEventType.Information, "finished");
        }

        #endregion

        /// <summary>
        /// Turns off console output from the service controller extensions as soon as the task is
        /// loaded.
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();
            IpPbxServiceControllerExtensions.GenerateConsoleOutput = false;
        }
    }
}
