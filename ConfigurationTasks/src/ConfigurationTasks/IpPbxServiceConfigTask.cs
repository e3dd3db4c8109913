/*
 * Configures the Windows services of an IP PBX installation as one configuration task.
 * ValidateParameter checks the unattended parameters first. DoWork then picks or creates a logon
 * account and puts it into a group. In a fixed order it applies service accounts, dependencies,
 * DCOM rights, folder and registry ACLs, database admin rights, firewall rules and recovery
 * options. A container installation takes a shorter path through DoWorkInContainer, which uses the
 * Network Service account and the Authenticated Users group instead of a named account and group.
 * DoWork creates the Utilities helper that most later steps call, and the lazily created machine
 * and domain principal contexts are shared by every account and group lookup and released in
 * Dispose.
 */
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using Microsoft.Win32;
using SWConfigDataSharedLib.Config;
using ZenmeDor.UpdateDACFx;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Globalization;
using System.ComponentModel;

namespace ConfigurationTasks
{
    /// <summary>
    /// Runs as a configuration task. When it runs outside a container it replaces the ACL of the
    /// application folder and changes service accounts. It also edits group membership and service
    /// dependencies, so running it again re-applies those settings rather than adding to them.
    /// </summary>
    [ConfigurationTask]
    public sealed class IpPbxServiceConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Logon account given to every reconfigured service in container mode. It is also the
        /// identity granted DCOM and database rights there.
        /// </summary>
        private const string NetworkServiceAccountName = @"NT AUTHORITY\Network Service";
        /// <summary>
        /// Written to the registry as AdminGroupName in container mode. It is also given full
        /// control of the application folder there.
        /// </summary>
        private const string AuthenticatedUsersGroupName = @"NT AUTHORITY\Authenticated Users";
        /// <summary>
        /// Well-known SID of the Authenticated Users group, written as AdminGroupSID in container
        /// mode so that any signed-in user counts as an admin group member.
        /// </summary>
        private const string AuthenticatedUsersGroupSid = "S-1-5-11";

        /// <summary>
        /// False until DoWork assigns it. It is true for a first installation or a non-standalone
        /// server, and a local account is then rejected both in DoWork and in ValidateCredentials.
        /// </summary>
        private bool acceptDomainAccountOnly;
        /// <summary>
        /// Created in DoWork, and its TraceMessage event is routed into this task's log. Firewall,
        /// DCOM and OS-version calls all go through it, so they need DoWork to have started.
        /// </summary>
        private Utilities utils;
        /// <summary>
        /// Backing field for MachinePrincipalContext. It stays null until first use and is disposed
        /// in Dispose.
        /// </summary>
        private PrincipalContext machinePrincipalContext;
        /// <summary>
        /// Backing field for DomainPrincipalContext. It is built only on demand, so a path that
        /// never touches the domain never opens a domain connection.
        /// </summary>
        private PrincipalContext domainPrincipalContext;
        /// <summary>
        /// Guards Dispose so the principal contexts are released only once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Local SAM context, created on first access and then reused. Group lookups by SID, local
        /// groups and local accounts all share this one instance.
        /// </summary>
        public PrincipalContext MachinePrincipalContext
        {
            get
            {
                if (this.machinePrincipalContext == null)
                {
                    machinePrincipalContext = new PrincipalContext(ContextType.Machine);
                }
                return machinePrincipalContext;
            }
        }

        /// <summary>
        /// Domain context of the machine's domain, created on first access. It is reached only from
        /// GetPrincipalContexts for domain members with a domain account, and on domain
        /// controllers.
        /// </summary>
        public PrincipalContext DomainPrincipalContext
        {
            get
            {
                if (this.domainPrincipalContext == null)
                {
                    this.domainPrincipalContext = new PrincipalContext(ContextType.Domain);
                }
                return this.domainPrincipalContext;
            }
        }

        /// <summary>
        /// Checks the unattended parameters before work starts. The return value reports whether
        /// all checks passed.
        /// </summary>
        public override bool ValidateParameter()
        {
            bool result = true;

            this.LogMessage(TraceEventType.Information, "start...");

            // A container installation needs no account parameters, because DoWorkInContainer
            // always uses Network Service.
            if (IsContainerInstallation)
            {
                this.LogMessage(TraceEventType.Information, "This is a container installation. Skipping validation...");
                return true;
            }

            // The results are combined with &= so that every check still runs and logs its own
            // problem after an earlier one fails.
            result &= base.ValidateParameter();
            result &= this.IsParameterBoolean("AutoCreateServiceAccount");
            result &= this.IsParameterPresent("IpPbxServicesAccountName");
            result &= this.IsParameterPresent("IpPbxServicesAccountPassword");
            result &= this.IsParameterPresent("IpPbxServicesGroupName");
            result &= this.IsParameterBoolean("IpPbxServicesAddFireWallExceptions");

            // Credentials are tested only for an existing account. With auto-create on, the
            // account may not exist yet, and its password is set later by
            // FindOrCreateServiceAccount.
            if (!(bool)this.Parameters["AutoCreateServiceAccount"])
            {
                string accountName = (string)this.Parameters["IpPbxServicesAccountName"];
                // Validation goes through ValidateCredentials, which strips any prefix and chooses
                // the machine or domain context the same way DoWork does.
                if (!this.ValidateCredentials(accountName, (string)this.Parameters["IpPbxServicesAccountPassword"]))
                {
                    this.LogMessage(TraceEventType.Error, "Account '{0}' and password in parameter 'IpPbxServicesAccountPassword' failed to validate. Check account name and password.", accountName);
                    result = false;
                }
            }

            this.LogMessage(TraceEventType.Information, "done, result={0}", result);

            return result;
        }

        /// <summary>
        /// Stores the configured local IP address and netmask under the OEM General options key, or
        /// removes both values when they are not both given.
        /// </summary>
        public void ConfigureLocalIpAddress()
        {
            if (this.IsParameterPresent("IpPbxServicesLocalIpAddress"))
            {
                string ipAddress = this.Parameters["IpPbxServicesLocalIpAddress"] as string;
                string ipNetmask = this.Parameters["IpPbxServicesLocalIpNetmask"] as string;
                // Both values must be non-blank to be written. An address with no netmask falls
                // through to the deletion below and clears both values.
                if (!string.IsNullOrWhiteSpace(ipAddress) && !string.IsNullOrWhiteSpace(ipNetmask))
                {
                    // Logs the pair in address/netmask form before writing.
                    this.LogMessage(TraceEventType.Information, "Configure local ipaddress: {0}/{1}", ipAddress, ipNetmask);
                    using (RegistryKey serversKey = UtilityMethods.OpenOEMServiceOptionsKey("General"))
                    {
                        serversKey.SetValue("LocalIpAddress", ipAddress.Trim());
                        serversKey.SetValue("LocalIpNetMask", ipNetmask.Trim());
                    }
                    // Returns early so the deletion block below runs only when the pair is missing
                    // or incomplete.
                    return;
                }
            }

            // If not configured, try to delete existing values
            using (RegistryKey serversKey = UtilityMethods.OpenOEMServiceOptionsKey("General"))
            {
                // Each value is checked first because RegistryKey.DeleteValue(name) throws when
                // the value does not exist, and that would abort the task on a machine that never
                // had the setting.
                if (serversKey.GetValue("LocalIpAddress") != null)
                {
                    serversKey.DeleteValue("LocalIpAddress");
                }
                if (serversKey.GetValue("LocalIpNetMask") != null)
                {
                    serversKey.DeleteValue("LocalIpNetMask");
                }
            }
        }

        /// <summary>
        /// Runs the base load step first, then turns off console output. The flag is set on the
        /// extensions type itself, so it applies to every service-controller extension call that
        /// follows.
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();
            IpPbxServiceControllerExtensions.GenerateConsoleOutput = false;   // Disable console output of ServiceController to reduce log size
        }

        /// <summary>
        /// Main sequence for a normal installation. It chooses the account, group membership,
        /// service accounts, dependencies, DCOM rights, local IP, trace tool, database grant and
        /// ACLs, then stops the services, starts CDS and sets recovery and gate settings. Later
        /// steps read the group and user chosen in earlier ones, so the order matters.
        /// </summary>
        protected override void DoWork()
        {
            this.LogMessage(TraceEventType.Information, "starting");

            // Created before the container branch because DoWorkInContainer also calls the utility
            // methods.
            this.utils = new Utilities();
            this.utils.TraceMessage += this.Utilities_TraceMessage;

            if (IsContainerInstallation)
            {
                DoWorkInContainer();
                return;
            }

            // Defaults to domain-only. The registry check below may relax it only for an existing
            // standalone server.
            this.acceptDomainAccountOnly = true;
            // Builds the options key from the OEM parameter. For OEM "X" the path is
            // SOFTWARE\X\IpPbxSrv\CurrentVersion\Options under HKLM.
            string ippbxServerOptionKey = string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\{0}\{1}\CurrentVersion\Options", this.Parameters["OEM"], "IpPbxSrv");
            using (var ippbxServerOptionsRegKey = Registry.LocalMachine.OpenSubKey(ippbxServerOptionKey, false))
            {
                // A missing options key is taken as a first installation.
                if (ippbxServerOptionsRegKey == null)
                {
                    // A new, first installation is assumed.
                    // The service account can only be a domain account here, because we don't have a local ippbxsrv installation yet.
                    this.acceptDomainAccountOnly = true;
                }
                else
                {
                    // With an existing installation, a local account is allowed only when the
                    // server type is Standalone.
                    this.acceptDomainAccountOnly = UtilityMethods.GetServerType(string.Empty) != UtilityMethodsTask.ServerType.Standalone;
                }
            }

            this.LogMessage(TraceEventType.Information, "Domain accounts only: {0}", this.acceptDomainAccountOnly);

            // Get parameters
            string servicesAccountName = this.Parameters["IpPbxServicesAccountName"] as string;
            // The account name is required. A null name stops the task with an exception instead
            // of carrying on without an account.
            if (servicesAccountName == null)
            {
                this.LogMessage(TraceEventType.Error, "Installation requires a name for the IpPbx Service account, but it could not be retrieved from the \"unattended.xml\" file");
                throw new IpPbxConfigTaskException("Not able to retrieve name for the IpPbx Service account");
            }

            // Splits on backslash or slash. "CORP\svc" gives two parts, so the name becomes "svc".
            // "svc" gives one part, and "a\b\c" gives three parts, which keeps the full string as
            // the name.
            string[] accountSplit = servicesAccountName.Split('\\', '/');
            if (accountSplit.Length == 2)
            {
                // domain or machine name given. Use account name
                servicesAccountName = accountSplit[1];
            }

            // The account counts as local when there is no prefix, the prefix is ".", or the
            // prefix equals the machine name ignoring case. So ".\svc" and "HOST\svc" on machine
            // HOST are local, while "CORP\svc" is not.
            bool localAccountSpecified =
                accountSplit.Length == 1 ||
                accountSplit[0] == "." ||
                String.Compare(accountSplit[0], Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0;

            // Check integrity of parameters: installation may require domain accounts only
            if (localAccountSpecified && this.acceptDomainAccountOnly)
            {
                this.LogMessage(TraceEventType.Error, "Installation allows domain accounts only, but a local account has been specified");
                throw new IpPbxConfigTaskException("Only domain accounts allowed");
            }

            // Determine account logon principal context (machine or domain) and group principal context
            PrincipalContext userPrincipalContext = null;
            // Filled from the domain role. The group context can differ from the user context: a
            // domain member uses a domain user in a machine group.
            PrincipalContext groupPrincipalContext = null;
            this.GetPrincipalContexts(localAccountSpecified, out userPrincipalContext, out groupPrincipalContext);
            // Logs which context types were chosen, so the account lookup below can be traced.
            this.LogMessage(TraceEventType.Verbose, "User PrincipalContext.ContextType = {0}", userPrincipalContext.ContextType);
            this.LogMessage(TraceEventType.Verbose, "Group PrincipalContext.ContextType = {0}", groupPrincipalContext.ContextType);

            // create or find ippbxuser account
            this.LogMessage(TraceEventType.Information, "Services account name to use: '{0}'", servicesAccountName);
            // Auto-create also decides whether an existing account's password is reset.
            var createUser = (bool)this.Parameters["AutoCreateServiceAccount"];
            // Either returns the account or throws NoMatchingPrincipalException when it is missing
            // and auto-create is off.
            UserPrincipal ippbxUser = this.FindOrCreateServiceAccount(userPrincipalContext, servicesAccountName, createUser);

            // Grant logon as service right to ippbxuser
            NativeMethods.AddAccountRight(new NTAccount(ippbxUser.SamAccountName), "SeServiceLogonRight");

            // Create or find group for ippbxuser
            var groupName = this.Parameters["IpPbxServicesGroupName"] as string;
            // The same password is later handed to ConfigureServices for each service logon.
            var ippbxUserPassword = this.Parameters["IpPbxServicesAccountPassword"] as string;

            this.LogMessage(TraceEventType.Information, "Now trying to add service user to Performance Log Users group.");
            // The group is found by its well-known SID, so the step works whatever the group is
            // called in the system language.
            this.AddUserToLocalGroup(ippbxUser, WellKnownSidType.BuiltinPerformanceLoggingUsersSid);
            this.LogMessage(TraceEventType.Information, "Successfully added service user to Performance Log Users group.");

            Principal cdsServicePrincipal;
            GroupPrincipal ippbxSrvGroup;
            // Checks whether the CDS service exists, to decide whether its account also joins the
            // services group.
            using (var ippbxCdsService = new ServiceController("IpPbxCDS"))
            {
                // Check if we are installing a separate IpPbxSrv without IpPbxCDS
                if (ippbxCdsService.IsInstalled())
                {
                    // The CDS principal depends on the OS version: a virtual service account,
                    // Network Service or LocalSystem.
                    cdsServicePrincipal = this.GetCDSServicePrincipal();
                    // The service user and the CDS principal both become members of the services
                    // group, in that order.
                    ippbxSrvGroup = this.CreateServicesLocalGroup(groupPrincipalContext, groupName, ippbxUser, cdsServicePrincipal);
                }
                else
                {
                    // Without CDS only the service user is added to the group.
                    ippbxSrvGroup = this.CreateServicesLocalGroup(groupPrincipalContext, groupName, ippbxUser);
                }
            }

            // Write GroupSIDs to registry for plugins
            this.WriteAccountSIDs(ippbxSrvGroup);

            // Configure the services to run under ippbxuser account
            this.ConfigureServices(ippbxUser, ippbxUserPassword);

            // Configure service dependencies
            this.ConfigureServiceDependencies();

            // Check and set dcom limitations
            this.utils.CheckAndSetMachineWideDCOMLimits();

            // Configure service DCOM permissions
            this.SetServiceDCOMPermissions(ippbxSrvGroup);

            // Set local IP address for IP-PBX
            this.ConfigureLocalIpAddress();

            // Configure trace tool
            this.LogMessage(TraceEventType.Information, "Configure trace file cleanup scheduled task");
            // Runs the trace tool setup. A missing tool or a timeout only logs, and never stops
            // the task.
            this.ConfigureTraceTool();

            // Let the service account have admin rights in ippbx database
            using (var ippbxService = new ServiceController("IpPbxSrv"))
            {
                // The database grant is needed only where the IpPbxSrv service itself is
                // installed.
                if (ippbxService.IsInstalled())
                {
                    try
                    {
                        // Connects the database setup to the server named in the IpPbxServerName
                        // parameter.
                        Setup databaseSetup = new Setup((string)this.Parameters["IpPbxServerName"]);

                        // grant to domain account
                        this.LogMessage(TraceEventType.Information, "Grant service account '{0}' admin access to ippbx database", servicesAccountName);
                        GenericIdentity serviceUser = null;
                        // Covers all three ContextType values. Domain and ApplicationDirectory
                        // prefix the running user's domain name, and Machine prefixes the local
                        // machine name, so "svc" becomes "HOST\svc".
                        switch (userPrincipalContext.ContextType)
                        {
                            case ContextType.ApplicationDirectory:
                                serviceUser = new GenericIdentity(Environment.UserDomainName + "\\" + ippbxUser.SamAccountName);
                                break;
                            case ContextType.Domain:
                                serviceUser = new GenericIdentity(Environment.UserDomainName + "\\" + ippbxUser.SamAccountName);
                                break;
                            case ContextType.Machine:
                                // IImportant: must use local machine name, otherwise the localadmin user won't be found!
                                serviceUser = new GenericIdentity(Environment.MachineName + "\\" + ippbxUser.SamAccountName);
                                break;
                        }
                        // Grants admin access in the database under the IpPbxSrv profile to the
                        // Windows identity built above.
                        databaseSetup.GrantAdminAccessToWindowsUser(serviceUser, Setup.IpPbxSrvProfile);
                    }
                    catch (SWConfigDataSharedLib.Exceptions.SBaseException ex)
                    {
                        // Logs the failure and rethrows, so the task stops before any ACLs are
                        // changed or services restarted.
                        this.LogException(TraceEventType.Error, ex, "Granting admin access to '{0}' failed. Cannot continue", servicesAccountName);
                        throw;
                    }
                }
            }

            // Fix permissions on application data directory
            this.SetFilePermissions(ippbxSrvGroup);

            // Stop all rest relevant ippbx services, because we will manipulate the ippbx database in next step
            IpPbxServices ippbxServices = new IpPbxServices();
            // Waits for each stop; the stopped services are not remembered for a restart.
            ippbxServices.Stop(rememberStoppedServices: false);

            // Start ippbxcds
            var ippbxCdsStartService = new ServiceController("IpPbxCDS");
            // CDS is started again right after the stop so that the steps that follow can reach
            // it. Other services stay stopped.
            if (ippbxCdsStartService.IsInstalled())
            {
                ippbxCdsStartService.StartAndWait();
            }

            // Configure the service recovery options
            this.ConfigureServiceRecoveryOptions();

            // Configure IpPbxGate
            if (new ServiceController("IpPbxGate").IsInstalled())
            {
                // Gate setup runs only when that service is installed, and may swap the given
                // account for the gate's own service SID.
                this.ConfigureIpPbxGate(ippbxUser);
            }

            // Reached only when every earlier step finished without throwing.
            this.LogMessage(TraceEventType.Information, "finished");
        }

        /// <summary>
        /// Returns whether the name and password log on to the machine or domain context that
        /// DoWork would use for this account.
        /// </summary>
        private bool ValidateCredentials(string accountName, string password)
        {
            // Parses the prefix the same way DoWork does, so validation and configuration agree on
            // whether the account is local.
            string[] accountSplit = accountName.Split('\\', '/');
            if (accountSplit.Length == 2)
            {
                // domain or machine name given. Use account name
                accountName = accountSplit[1];
            }

            bool localAccountSpecified =
                accountSplit.Length == 1 ||
                accountSplit[0] == "." ||
                String.Compare(accountSplit[0], Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0;

            // Check integrity of parameters: installation may require domain accounts only
            if (localAccountSpecified && this.acceptDomainAccountOnly)
            {
                this.LogMessage(TraceEventType.Error, "Installation allows domain accounts only, but a local account has been specified");
                return false;
            }

            // Only the user context is used here. The group context is filled but not needed.
            PrincipalContext userPrincipalContext = null;
            PrincipalContext groupPrincipalContext = null;
            this.GetPrincipalContexts(localAccountSpecified, out userPrincipalContext, out groupPrincipalContext);

            // Only the bare name is passed, so "CORP\svc" is checked as "svc" inside the chosen
            // context.
            return userPrincipalContext.ValidateCredentials(accountName, password, ContextOptions.Negotiate);
        }

        /// <summary>
        /// Container path. It writes Authenticated Users as the admin group and runs every
        /// reconfigured service as Network Service. It skips account creation, group membership,
        /// the local IP address and the gate setup, and otherwise keeps the same order as DoWork.
        /// </summary>
        private void DoWorkInContainer()
        {
            this.LogMessage(TraceEventType.Information, "Writing AdminGroupSID and AdminGroupName to registry...");
            // Writes the same two values that WriteAccountSIDs writes on a normal installation,
            // but as fixed constants, since no group is looked up here.
            using (RegistryKey serversKey = UtilityMethods.OpenOEMServiceOptionsKey("General"))
            {
                serversKey.SetValue("AdminGroupSID", AuthenticatedUsersGroupSid);
                serversKey.SetValue("AdminGroupName", AuthenticatedUsersGroupName);
            }

            // Configure the services to run under network service account
            this.ConfigureServices(null, string.Empty);

            // Configure service dependencies
            this.ConfigureServiceDependencies();

            // Check and set dcom limitations
            this.utils.CheckAndSetMachineWideDCOMLimits();

            // Configure service DCOM permissions
            this.SetServiceDCOMPermissionsInContainer();

            // Configure trace tool only inside the image
            this.ConfigureTraceTool();

            // Let the service account have admin rights in ippbx database
            this.GrantAccessToDatabaseInContainer();

            // Fix permissions on application data directory
            this.SetFilePermissions(null);

            // Stop all rest relevant ippbx services, because we will manipulate the ippbx database in next step
            this.LogMessage(TraceEventType.Information, "Stopping IpPbx Services...");
            // Stops the services without remembering them for a restart. Only CDS is started again
            // below.
            IpPbxServices ippbxServices = new IpPbxServices();
            ippbxServices.Stop(rememberStoppedServices: false);

            // Start ippbxcds
            this.LogMessage(TraceEventType.Information, "Starting ConfigDataStore...");
            var ippbxCdsService = new ServiceController("IpPbxCDS");
            // CDS is started only when installed.
            if (ippbxCdsService.IsInstalled())
            {
                ippbxCdsService.StartAndWait();
            }

            // Configure the service recovery options
            this.ConfigureServiceRecoveryOptions();

            // Logged only after recovery options are set, so its absence in the log marks where a
            // container run stopped.
            this.LogMessage(TraceEventType.Information, "Work completed");
        }

        /// <summary>
        /// Container version of the database grant: Network Service receives admin access under the
        /// IpPbxSrv profile.
        /// </summary>
        private void GrantAccessToDatabaseInContainer()
        {
            this.LogMessage(TraceEventType.Information, "Grant service account '{0}' admin access to ippbx database", NetworkServiceAccountName);
            using (var ippbxService = new ServiceController("IpPbxSrv"))
            {
                // Without the IpPbxSrv service there is no database to grant on, so this returns
                // without connecting.
                if (!ippbxService.IsInstalled())
                {
                    this.LogMessage(TraceEventType.Information, "IpPbxSrv not Installed, nothing to do.");
                    return;
                }

                try
                {
                    // Uses the same server-name parameter as the normal path.
                    Setup databaseSetup = new Setup((string)this.Parameters["IpPbxServerName"]);

                    // grant to user
                    databaseSetup.GrantAdminAccessToWindowsUser(
                        new GenericIdentity(NetworkServiceAccountName),
                        Setup.IpPbxSrvProfile);
                }
                catch (SWConfigDataSharedLib.Exceptions.SBaseException ex)
                {
                    // Rethrown so the container run stops here as well.
                    this.LogException(TraceEventType.Error, ex, "Granting admin access to '{0}' failed. Cannot continue", NetworkServiceAccountName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the account that runs the gate service to Performance Log Users. On newer systems
        /// this is the gate's per-service SID instead of the given service account.
        /// </summary>
        private void ConfigureIpPbxGate(Principal serviceAccount)
        {
            // The per-service SID exists only when the service SID type is set, so the SID type is
            // changed before the name is translated.
            if (this.utils.IsWindowsVistaOrNewer())
            {
                // Best practice: use virtual service account to let service run IpPbxGate
                new ServiceController("IpPbxGate").SetSidType(IpPbxConfigUtility.ServiceSidType.SERVICE_SID_TYPE_UNRESTRICTED);
                // Translating "NT Service\IpPbxGate" gives the SID that Windows assigns to that
                // service.
                var serviceSID = new NTAccount("NT Service\\IpPbxGate").Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
                // The passed account is replaced, so on these systems the named service user is
                // not put into the group by this method.
                serviceAccount = GroupPrincipal.FindByIdentity(this.MachinePrincipalContext, IdentityType.Sid, serviceSID.ToString());
            }

            // Older systems fall through with the original service account.
            this.AddUserToLocalGroup(serviceAccount, WellKnownSidType.BuiltinPerformanceLoggingUsersSid);
        }

        /// <summary>
        /// Retrieves the CDS Service account within the running or installed IpPbxCDS service.
        /// </summary>
        private Principal GetCDSServicePrincipal()
        {
            // Stays null only if FindByIdentity finds nothing.
            Principal result = null;
            if (this.utils.IsWindowsVistaOrNewer())
            {
                // Best practice: use virtual service account to let service run IpPbxCDS
                SecurityIdentifier serviceSID = new NTAccount("NT Service\\IpPbxCDS").Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
                // The virtual account is found by SID, so the name translation and the lookup must
                // both succeed.
                result = Principal.FindByIdentity(this.MachinePrincipalContext, IdentityType.Sid, serviceSID.ToString());
            }
            else if (this.utils.IsWindowsXPOrNewer())
            {
                // if > Windows XP: Local Service is enough, it needs to write to HKLM
                SecurityIdentifier serviceSID = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                // Looked up by the Network Service well-known SID.
                result = Principal.FindByIdentity(this.MachinePrincipalContext, IdentityType.Sid, serviceSID.ToString());
            }
            else
            {
                // if <= Windows XP: we must use LocalSystem, otherwise 'IpPbx - DB Connection Error' will occur
                SecurityIdentifier serviceSID = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                // LocalSystem is found the same way, by its well-known SID.
                result = Principal.FindByIdentity(this.MachinePrincipalContext, IdentityType.Sid, serviceSID.ToString());
            }

            return result;
        }

        /// <summary>
        /// Returns the folder that contains an installed MSI component's key path. "C:\App\x.exe"
        /// gives "C:\App".
        /// </summary>
        private string GetMsiComponentLocation(string componentID)
        {
            this.LogMessage(TraceEventType.Information, "ComponentId: {0}", componentID);

            // Asks Windows Installer for the component's install state and location.
            var localizeResult = NativeMethods.MsiLocateComponent(componentID);
            // Throws only when the state is not Local and the location is blank. A non-local state
            // that still reports a location is accepted.
            if (localizeResult.State != NativeMethods.InstallState.Local && string.IsNullOrWhiteSpace(localizeResult.Location))
            {
                throw new IpPbxConfigTaskException(string.Format(CultureInfo.InvariantCulture, "Could not locate component '{0}' (InstallState: {1})", componentID, localizeResult.State));
            }

            this.LogMessage(TraceEventType.Information, "ComponentLocation: '{0}' / InstallState: {1}", localizeResult.Location, localizeResult.State);
            // Drops the file name so that callers receive a directory for ACL work.
            return Path.GetDirectoryName(localizeResult.Location);
        }

        /// <summary>
        /// Sets ACLs in three stages: the application folder, then the SQL backup and trace folders
        /// when IpPbxSrv is installed, then the gate's registry key. Any exception is logged once
        /// and rethrown.
        /// </summary>
        private void SetFilePermissions(GroupPrincipal groupPrincipal)
        {
            this.LogMessage(TraceEventType.Information, "Configuring file permissions...");

            try
            {
                // Both locations are resolved first, so a missing component throws before any ACL
                // has been changed.
                string appFolder = this.GetMsiComponentLocation("{E99F1CA4-A10B-420E-9E60-F31F7930285F}");
                string traceFolder = this.GetMsiComponentLocation("{74A749FE-6341-4F2C-B7C5-D0282E3BB21C}");

                if (!string.IsNullOrEmpty(appFolder))
                {
                    this.LogMessage(TraceEventType.Information, "Setting access permission on application folder '{0}'", appFolder);

                    // Reset permissions
                    var appDirSecurity = new DirectorySecurity();
                    // Turns off inheritance and drops inherited rules. Writing this object
                    // replaces the folder's ACL with only the rules added below.
                    appDirSecurity.SetAccessRuleProtection(true, false);

                    List<IdentityReference> accountList = new List<IdentityReference>();
                    // Container mode grants Network Service and Authenticated Users. A normal
                    // installation grants the services group instead.
                    if (this.IsContainerInstallation)
                    {
                        accountList.Add(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null));
                        accountList.Add(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null));
                        accountList.Add(new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null));
                        accountList.Add(new NTAccount(AuthenticatedUsersGroupName));
                    }
                    else
                    {
                        accountList.Add(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null));
                        accountList.Add(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null));
                        // The group is passed in by DoWork on this path. DoWorkInContainer passes
                        // null but never reaches this branch.
                        accountList.Add(new NTAccount(groupPrincipal.SamAccountName));
                    }

                    foreach (var account in accountList)
                    {
                        this.LogMessage(TraceEventType.Verbose, "Setting permissions for identity: '{0}'", account.Value);
                        // Full control inherits to all subfolders and files.
                        appDirSecurity.AddAccessRule(new FileSystemAccessRule(
                            account,
                            FileSystemRights.FullControl,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    }

                    // The report service account gets read access only when IpPbxSrv exists and
                    // the OS check passes.
                    if (IpPbxServices.IsInstalled("IpPbxSrv") && this.utils.IsWindowsXPOrNewer())
                    {
                        // grant ippbxreport account read access to application directory (readme)
                        NTAccount account = null;
                        // Reads the logon account configured for the report service.
                        using (ServiceController service = new ServiceController("IpPbxReport"))
                        {
                            account = service.GetAccount();
                        }
                        // Translated to a SID before the rule is built.
                        IdentityReference accountSid = account.Translate(typeof(SecurityIdentifier));
                        // ObjectInherit with NoPropagateInherit applies the read rule to files
                        // directly in the folder but not to subfolders or their contents.
                        appDirSecurity.AddAccessRule(new FileSystemAccessRule(
                                                    accountSid,
                                                    FileSystemRights.ReadAndExecute,
                                                    InheritanceFlags.ObjectInherit,
                                                    PropagationFlags.NoPropagateInherit,
                                                    AccessControlType.Allow));
                    }

                    // The whole rule set is written in one call, so the folder never holds a
                    // partial ACL from this step.
                    Directory.SetAccessControl(appFolder, appDirSecurity);
                    this.LogMessage(TraceEventType.Information, "Permissions set.");
                }

                if (IpPbxServices.IsInstalled("IpPbxSrv"))
                {
                    // Check if server is local installation
                    SDBConnection databaseClientSettings = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.ADONET);
                    // True when the database server's machine name matches this machine ignoring
                    // case. Only then is a local SQL Server service expected.
                    var dbInstallFlag = string.Compare(databaseClientSettings.GetServerPropertyMachineName(), Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0;

                    // Grant SQL Server Account modify access to database backup folder
                    var databaseBackupFolder = this.GetMsiComponentLocation("{1C5F914E-03C0-4730-8540-95FF9A1D5474}");
                    // Both checks are required: a located backup folder and a database on this
                    // machine.
                    if (!string.IsNullOrEmpty(databaseBackupFolder) & dbInstallFlag)
                    {
                        var dbInstance = "MSSQLServer";

                        // "HOST\INST" splits into two parts and selects the service "MSSQL$INST".
                        // "HOST" alone keeps the default instance service "MSSQLServer".
                        string[] databaseInstanceSplit = databaseClientSettings.DBInstance.Split('\\', '/');
                        if (databaseInstanceSplit.Count() == 2)
                        {
                            // Is there a separate instance name?
                            dbInstance = @"MSSQL$" + databaseInstanceSplit[1];
                        }

                        NTAccount account = null;
                        using (ServiceController service = new ServiceController(dbInstance))
                        {
                            // The SQL Server service's logon account is the one that writes backup
                            // files.
                            account = service.GetAccount();
                        }
                        var sqlAccount = account.Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
                        // LocalSystem already has access, so no rule is written for it.
                        if (!sqlAccount.IsWellKnown(WellKnownSidType.LocalSystemSid))
                        {
                            this.LogMessage(TraceEventType.Information, "Grant account '{0}' access to SQL Server backup folder '{1}'", account.ToString(), databaseBackupFolder);

                            // Reset inheritance
                            var bakDirSecurity = new DirectorySecurity();
                            // Keeps inheritance and inherited rules. Writing this object replaces
                            // any explicit rules on the backup folder with the single rule added
                            // below.
                            bakDirSecurity.SetAccessRuleProtection(false, true);

                            // Set only new ACL
                            bakDirSecurity.AddAccessRule(new FileSystemAccessRule(
                                sqlAccount,
                                FileSystemRights.FullControl,
                                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Allow));
                            Directory.SetAccessControl(databaseBackupFolder, bakDirSecurity);
                        }
                    }

                    // Grant CDS service account modify access to trace folder
                    IdentityReference cdsServiceAccount;
                    // The CDS logon account is read even when no trace folder is set.
                    using (ServiceController service = new ServiceController("IpPbxCDS"))
                    {
                        cdsServiceAccount = service.GetAccount();
                    }
                    if (!string.IsNullOrEmpty(traceFolder))
                    {
                        this.LogMessage(TraceEventType.Information, "Grant CDS service modify access to trace folder: '{0}'", traceFolder);
                        var dirInfo = new DirectoryInfo(traceFolder);
                        // Unlike the other folders, the current ACL is read and extended, so
                        // existing explicit rules on the trace folder are kept.
                        var dirSecurity = dirInfo.GetAccessControl();
                        dirSecurity.AddAccessRule(new FileSystemAccessRule(
                            cdsServiceAccount,
                            FileSystemRights.FullControl,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                        // Writes the extended ACL back to the trace folder.
                        Directory.SetAccessControl(traceFolder, dirSecurity);
                    }
                }

                // grant IpPbxGate modify access to its special REG key
                using (ServiceController service = new ServiceController("IpPbxGate"))
                {
                    // The gate key is changed only when the gate service is installed.
                    if (service.IsInstalled())
                    {
                        // The key path is built from the OEM parameter as SOFTWARE\<OEM>\IpPbxGate
                        // under HKLM.
                        this.LogMessage(TraceEventType.Information, "Set access permissions on registry key: '{0}'", string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\{0}\IpPbxGate", this.Parameters["OEM"]));
                        // Opened writable, because the ACL is changed through this handle.
                        var regKeyGateCfg = Registry.LocalMachine.OpenSubKey(string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\{0}\IpPbxGate", this.Parameters["OEM"]), true);
                        if (regKeyGateCfg == null)
                        {
                            // A missing key is logged as an error without throwing, and the rest
                            // of the task continues.
                            this.LogMessage(TraceEventType.Error, "Cannot access : HKLM\\{0}", string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\{0}\IpPbxGate", this.Parameters["OEM"]));
                        }
                        else
                        {
                            // Full control goes to whatever account the gate service currently
                            // runs under.
                            IdentityReference iprefServiceGate = service.GetAccount();
                            var regSecGate = new RegistrySecurity();
                            // Inheritance stays on, and the new explicit rule replaces any earlier
                            // explicit rules on the key.
                            regSecGate.SetAccessRuleProtection(false, true);
                            regSecGate.AddAccessRule(
                                    new RegistryAccessRule(
                                            iprefServiceGate,
                                            RegistryRights.FullControl,
                                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                            PropagationFlags.None,
                                            AccessControlType.Allow));

                            // Applies the registry ACL, and the handle is closed after the write.
                            regKeyGateCfg.SetAccessControl(regSecGate);
                            regKeyGateCfg.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the method ends here: it is logged once with its context and
                // rethrown.
                this.LogException(TraceEventType.Error, ex, "Setting access permissions failed");
                throw;
            }
        }

        /// <summary>
        /// Resets a folder tree depth-first so that each folder keeps only inherited rules. Files
        /// are not touched. A failure at depth two is logged three times, once at each level, as it
        /// is rethrown upward.
        /// </summary>
        private void RecursiveRemoveAllAccessRules(string folderPath)
        {
            try
            {
                this.LogMessage(TraceEventType.Information, "Remove all explicit access rules from folder: {0}", folderPath);
                var dirInfo = new DirectoryInfo(folderPath);
                var dirSec = new DirectorySecurity();
                // Inheritance on, inherited rules kept, no explicit rules, so writing it clears
                // the explicit entries.
                dirSec.SetAccessRuleProtection(false, true);
                dirInfo.SetAccessControl(dirSec);

                // Subfolders are reset after their parent has been written.
                foreach (var subDirInfo in dirInfo.GetDirectories())
                {
                    this.RecursiveRemoveAllAccessRules(subDirInfo.FullName);
                }
            }
            catch (Exception ex)
            {
                this.LogException(TraceEventType.Error, ex, "Cannot reset acces rights on folder '{0}'", folderPath);
                throw;
            }
        }

        /// <summary>
        /// Grants DCOM launch and access rights per application ID. Each right goes to the account
        /// that calls into that application, and nothing is done when IpPbxSrv is not installed.
        /// </summary>
        private void SetServiceDCOMPermissions(GroupPrincipal serviceAccountGroup)
        {
            this.LogMessage(TraceEventType.Information, "Setting service DCOM permissions...");

            using (ServiceController ippbxService = new ServiceController("IpPbxSrv"))
            {
                if (!ippbxService.IsInstalled())
                {
                    return;
                }

                using (ServiceController hwdsrvService = new ServiceController("HwDSrv"))
                {
                    if (hwdsrvService.IsInstalled())
                    {
                        this.LogMessage(TraceEventType.Information, "Service: '{0}'", "HwDSrv");
                        // The hardware service's AppID is granted to the account IpPbxSrv runs
                        // under.
                        this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDHwdSrv, ippbxService.GetAccount(), false, true, false);
                    }
                }

                using (ServiceController ippbxCdsService = new ServiceController("IpPbxCDS"))
                {
                    this.LogMessage(TraceEventType.Information, "Service: '{0}'", "IpPbxCDS");
                    // The CDS logon account is granted on the same AppID resource that IpPbxSrv
                    // uses below.
                    this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDIpPbxSrv, ippbxCdsService.GetAccount(), false, true, false);
                }

                // Now configure itself
                this.LogMessage(TraceEventType.Information, "Service: '{0}'", "IpPbxSrv");
                // In a container, Network Service replaces the group, since no services group
                // exists there.
                if (this.IsContainerInstallation)
                {
                    this.LogMessage(TraceEventType.Information, "Running in container -> using network service account.");
                    this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDIpPbxSrv, new NTAccount(NetworkServiceAccountName), false, true, false);
                }
                else
                {
                    // Granting the group covers every member, so all service accounts added to it
                    // by CreateServicesLocalGroup can reach IpPbxSrv.
                    this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDIpPbxSrv, new NTAccount(serviceAccountGroup.SamAccountName), false, true, false);
                }

                using (ServiceController queueManagerService = new ServiceController("QueueManager"))
                {
                    if (queueManagerService.IsInstalled())
                    {
                        this.LogMessage(TraceEventType.Information, "Service: '{0}'", "QueueManager");
                        // The QueueManager AppID is granted to the IpPbxSrv logon account.
                        this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDQueueMgr, ippbxService.GetAccount(), false, true, false);
                    }
                }

                using (ServiceController memService = new ServiceController("IpPbxMEM"))
                {
                    if (memService.IsInstalled())
                    {
                        this.LogMessage(TraceEventType.Information, "Service: '{0}'", "IpPbxMEM");
                        // This is the only call that passes true for all three flags, and it uses
                        // the MEM service's own account.
                        this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDMemLineMgr, memService.GetAccount(), true, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Grants every AppID to Network Service, because in a container all reconfigured services
        /// run under that account.
        /// </summary>
        private void SetServiceDCOMPermissionsInContainer()
        {
            this.LogMessage(TraceEventType.Information, "Setting service DCOM permissions in container...");

            // Note: normally, ippbx will do this by undocumented RPC call 'InitiatePermissions' into HwDSrv.
            // In the special case of container installation we we must take care ourself.
            NTAccount networkServiceAccount = new NTAccount(NetworkServiceAccountName);

            // Returns before any grant when IpPbxSrv is absent, so HwDSrv and the other services
            // get no rights either.
            using (ServiceController ippbxService = new ServiceController("IpPbxSrv"))
            {
                if (!ippbxService.IsInstalled())
                {
                    return;
                }

                this.LogMessage(TraceEventType.Information, "Services: '{0}'", "IpPbxSrv");
                this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDIpPbxSrv, networkServiceAccount, false, true, false);
            }

            using (ServiceController hwdsrvService = new ServiceController("HwDSrv"))
            {
                if (hwdsrvService.IsInstalled())
                {
                    this.LogMessage(TraceEventType.Information, "Service: '{0}'", "HwDSrv");
                    this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDHwdSrv, networkServiceAccount, false, true, false);
                }
            }

            using (ServiceController ippbxCdsService = new ServiceController("IpPbxCDS"))
            {
                this.LogMessage(TraceEventType.Information, "Service: '{0}'", "IpPbxCDS");
                // CDS is again granted on the IpPbxSrv AppID, this time as Network Service.
                this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDIpPbxSrv, networkServiceAccount, false, true, false);
            }

            using (ServiceController queueManagerService = new ServiceController("QueueManager"))
            {
                if (queueManagerService.IsInstalled())
                {
                    this.LogMessage(TraceEventType.Information, "Service: '{0}'", "QueueManager");
                    this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDQueueMgr, networkServiceAccount, false, true, false);
                }
            }

            using (ServiceController memService = new ServiceController("IpPbxMEM"))
            {
                if (memService.IsInstalled())
                {
                    this.LogMessage(TraceEventType.Information, "Service: '{0}'", "IpPbxMEM");
                    this.utils.SetApplicationDCOMPermissions(Properties.Resources.AppIDMemLineMgr, networkServiceAccount, true, true, true);
                }
            }
        }

        /// <summary>
        /// Runs the locally installed trace tool with arguments that install its scheduled cleanup
        /// task, waits up to 60000 ms, which is 60 seconds, and logs the exit code.
        /// </summary>
        private void ConfigureTraceTool()
        {
            this.LogMessage(TraceEventType.Information, "Configuring trace tool...");

            // locate trace tool msi and launch it with special arguments
            MsiLocateComponentResult locateResult = NativeMethods.MsiLocateComponent("{80AB13BA-C68D-45D1-984A-768A8F51A5A6}");  // IPPBX Trace Tool
            // Only a locally installed component counts. Any other state skips the task without
            // failing.
            if (locateResult.State != NativeMethods.InstallState.Local)
            {
                this.LogMessage(TraceEventType.Information, "Trace tool not installed (installstate={0}). Won't create scheduled task", locateResult.State);
                return;
            }

            // The component's key path is started directly, with no window.
            var info = new ProcessStartInfo(locateResult.Location)
            {
                Arguments = "/installTask /init /default /silent",
                CreateNoWindow = true,
                UseShellExecute = true,
            };
            var p = Process.Start(info);
            // On timeout the task only warns and returns. The tool process is not stopped and no
            // exit code is read.
            if (!p.WaitForExit(60000))
            {
                this.LogMessage(TraceEventType.Warning, "time out while creating scheduled task");
                return;
            }

            // Exit code 0 is success, 1 is insufficient rights and 2 is an exception. Any other
            // value is logged as unknown, and every non-zero code is a warning.
            switch (p.ExitCode)
            {
                case 0: this.LogMessage(TraceEventType.Information, "Result: Success"); break;
                case 1: this.LogMessage(TraceEventType.Warning, "Result: User has insufficient rights."); break;
                case 2: this.LogMessage(TraceEventType.Warning, "Result: An exception occurred. Check Windows event log for details."); break;
                default: this.LogMessage(TraceEventType.Warning, "Result: unknown"); break;
            }
        }

        /// <summary>
        /// Maps the domain role to user and group contexts. On standalone machines both are the
        /// machine context. On domain members the group is on the machine and the user is local or
        /// domain. On domain controllers both are the domain context.
        /// </summary>
        private void GetPrincipalContexts(bool localAccountSpecified, out PrincipalContext userPrincipalContext, out PrincipalContext groupPrincipalContext)
        {
            // Preset to null so that a role not listed below leaves both outputs null.
            userPrincipalContext = null;
            groupPrincipalContext = null;

            switch (UtilityMethodsTask.ComputerDomainRole)
            {
                case UtilityMethodsTask.DomainRole.StandaloneWorkstation:
                case UtilityMethodsTask.DomainRole.StandaloneServer:
                // Unknown is treated like a standalone machine.
                case UtilityMethodsTask.DomainRole.Unknown: // stand alone networking
                    userPrincipalContext = this.MachinePrincipalContext;
                    groupPrincipalContext = this.MachinePrincipalContext;
                    break;
                case UtilityMethodsTask.DomainRole.MemberWorkstation:
                case UtilityMethodsTask.DomainRole.MemberServer:
                    // domain member
                    userPrincipalContext = localAccountSpecified ? this.MachinePrincipalContext : this.DomainPrincipalContext;
                    groupPrincipalContext = this.MachinePrincipalContext;
                    break;
                case UtilityMethodsTask.DomainRole.BackupDomainController:
                case UtilityMethodsTask.DomainRole.PrimaryDomainController:
                    // active directory domain controller
                    userPrincipalContext = this.DomainPrincipalContext;
                    groupPrincipalContext = this.DomainPrincipalContext;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the services group's SID and display name under the OEM General key as
        /// AdminGroupSID and AdminGroupName.
        /// </summary>
        private void WriteAccountSIDs(GroupPrincipal group)
        {
            NTAccount ntAccount = new NTAccount(group.SamAccountName);
            using (RegistryKey serversKey = UtilityMethods.OpenOEMServiceOptionsKey("General"))
            {
                // The SID is resolved by translating the group's account name, not read from the
                // principal.
                var groupSID = ntAccount.Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
                serversKey.SetValue("AdminGroupSID", groupSID.ToString());

                var groupName = group.SamAccountName;
                if (group.ContextType == ContextType.Machine)
                {
                    // For a machine group, Name is stored instead, while a domain group keeps its
                    // SamAccountName.
                    groupName = group.Name;   // SamAccountName doesnt include the machine name. Must use name!
                }
                serversKey.SetValue("AdminGroupName", groupName);
            }
        }

        /// <summary>
        /// Finds the group or creates and saves it, then adds each given member that is not already
        /// in it. It saves after every single add and returns the group.
        /// </summary>
        private GroupPrincipal CreateServicesLocalGroup(PrincipalContext principalContext, string groupName, params Principal[] memberPrincipals)
        {
            // Check for existing group
            GroupPrincipal result = GroupPrincipal.FindByIdentity(principalContext, groupName);
            // The group is created in the given context only when it cannot be found there.
            if (result == null)
            {
                this.LogMessage(TraceEventType.Verbose, "Group '{0}' not found, create it", groupName);
                result = new GroupPrincipal(principalContext, groupName);
                try
                {
                    result.Description = Properties.Resources.IpPbxServicesGroupDescription;
                }
                catch (InvalidOperationException)
                {
                    // e.g. some Domain Controllers do not allow this property to be set
                    this.LogMessage(TraceEventType.Information, "Cannot set description for group '{0}'", groupName);
                }

                // Saved before any member is added, because members can only be added to a group
                // that exists.
                result.Save();
            }
            else
            {
                this.LogMessage(TraceEventType.Verbose, "Group '{0}' already exists", groupName);
            }

            // With no members passed, the group is only ensured to exist.
            foreach (var memberPrincipal in memberPrincipals)
            {
                bool isMember = false;
                try
                {
                    // If Contains throws, isMember stays false and an add is tried anyway.
                    isMember = result.Members.Contains(memberPrincipal);
                }
                catch (PrincipalOperationException ex)
                {
                    // The member primary group is not a member of the group and may not be a valid SID
                    this.LogException(TraceEventType.Information, ex, "checking group member failed {0}", memberPrincipal.ToString());

                    // continue anyway!
                }

                // Check for current user
                if (!isMember)
                {
                    this.LogMessage(TraceEventType.Verbose, "User '{0}' not yet member of group '{1}', add it", memberPrincipal.Name, result.Name);
                    result.Members.Add(memberPrincipal);
                    // Saved after each add, so a later failure does not lose the members already
                    // added.
                    result.Save();
                }
                else
                {
                    this.LogMessage(TraceEventType.Verbose, "User '{0}' already member of group '{1}'", memberPrincipal.Name, result.Name);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the account. If it is missing and auto-create is on, it creates the account as
        /// enabled, with a password that never expires. If it exists and auto-create is on, its
        /// password is reset. If auto-create is off, an existing account is left as it is and a
        /// missing one throws.
        /// </summary>
        private UserPrincipal FindOrCreateServiceAccount(PrincipalContext principalContext, string accountName, bool createAccount)
        {
            // The password comes straight from the parameters and is used for both creation and
            // reset.
            var password = this.Parameters["IpPbxServicesAccountPassword"] as string;

            // Check for existing account
            UserPrincipal result = UserPrincipal.FindByIdentity(principalContext, accountName);
            if (result == null && createAccount)
            {
                // The final argument enables the new account.
                result = new UserPrincipal(principalContext, accountName, password, true);
                result.PasswordNeverExpires = true;
                result.Description = Properties.Resources.IpPbxServicesUserDescription;
                // Saved before the caller grants rights or adds it to groups.
                result.Save();

                this.LogMessage(TraceEventType.Verbose, "Account '{0}' created.", accountName);
            }
            else
            {
                if (result == null)
                {
                    // Thrown so that DoWork stops before any service is reconfigured.
                    throw new NoMatchingPrincipalException("User account not found and auto-create = false");
                }

                this.LogMessage(TraceEventType.Verbose, "Account '{0}' already exists.", accountName);
                if (createAccount) // unnatended.xml may contain false.
                {
                    // Resetting keeps the account's password equal to the one the services are
                    // about to be configured with.
                    result.SetPassword(password);
                }
            }

            return result;
        }

        /// <summary>
        /// Forwards each Utilities trace message into this task's log at the same level.
        /// </summary>
        private void Utilities_TraceMessage(object sender, LogMessageEventArgs e)
        {
            this.LogMessage(e.TraceEventType, e.Message);
        }

        /// <summary>
        /// Sets the logon account of every installed service except HwDSrv, IpPbxCDS and
        /// IpPbxReport. It stores the server name for every service except IpPbxSrv, sets all
        /// enabled services to start automatically, and optionally adds firewall rules.
        /// </summary>
        private void ConfigureServices(UserPrincipal userAccount, string password)
        {
            // Set the service account for our services
            string[] ignoreServiceList = new string[] { "HwDSrv", "IpPbxCDS", "IpPbxReport" };

            // "." is stored as an empty string. Any other server name is stored as it is.
            string serverName = (string)this.Parameters["IpPbxServerName"];
            if (serverName == ".")
            {
                serverName = string.Empty;
            }

            var ippbxServices = new IpPbxServices();

            // configure service logon account
            var availableServices = ippbxServices.GetInstalledServices(includeDisabled: true);
            // Disabled services are included, so they also get the new account.
            foreach (string serviceName in availableServices)
            {
                // The skip list is compared ignoring case.
                if (ignoreServiceList.Contains(serviceName, StringComparer.InvariantCultureIgnoreCase))
                {
                    this.LogMessage(TraceEventType.Information, "Service skipped: '{0}'", serviceName);
                    continue;
                }

                // Network Service is the account in container mode. There userAccount is null and
                // is not read.
                string serviceUser = NetworkServiceAccountName;
                if (!this.IsContainerInstallation)
                {
                    // The domain and directory cases use the running user's domain, so "svc"
                    // becomes "CORP\svc". A machine account becomes ".\svc".
                    switch (userAccount.ContextType)
                    {
                        case ContextType.ApplicationDirectory:
                            serviceUser = Environment.UserDomainName + "\\" + userAccount.SamAccountName;
                            break;
                        case ContextType.Domain:
                            serviceUser = Environment.UserDomainName + "\\" + userAccount.SamAccountName;
                            break;
                        case ContextType.Machine:
                            serviceUser = ".\\" + userAccount.SamAccountName;
                            break;
                        default:
                            serviceUser = userAccount.SamAccountName;
                            break;
                    }
                }

                this.LogMessage(TraceEventType.Information, "Configure service '{0}': account='{1}'", serviceName, serviceUser);
                try
                {
                    using (ServiceController service = new ServiceController(serviceName))
                    {
                        // The same password is applied to every service. In container mode it is
                        // the empty string passed by DoWorkInContainer.
                        service.SetAccount(serviceUser, password);
                    }
                }
                catch (Win32Exception wx)
                {
                    // Logs the native error code in hex before rethrowing, which stops the task on
                    // the first service that fails.
                    this.LogMessage(
                        TraceEventType.Error,
                        "Error setting service account, native error: 0x{0:x}, {1}",
                        wx.ErrorCode,
                        wx.Message);
                    throw;
                }

                // Configure the IPPBX service managers to store there service names (needed especially for software update)
                if (string.Compare(serviceName, "IpPbxSrv", true) != 0)
                {
                    // Writes IpPbxServer into each other service's own options key.
                    this.LogMessage(TraceEventType.Verbose, "Configure service '{0}': ippbx server name ='{1}'", serviceName, serverName);
                    UtilityMethods.OpenOemServiceOptionsKey(serviceName, true).SetValue("IpPbxServer", serverName, RegistryValueKind.String);
                }
            }

            // This second pass covers only enabled services and has no skip list, so the three
            // skipped services are also set to automatic start when enabled.
            availableServices = ippbxServices.GetInstalledServices(includeDisabled: false);
            foreach (string serviceName in availableServices)
            {
                this.LogMessage(TraceEventType.Verbose, "Configure service '{0}': start mode = 'Auto'", serviceName);
                using (ServiceController service = new ServiceController(serviceName))
                {
                    service.SetStartType(ServiceStartType.Automatic);
                    // Delayed auto-start is turned on exactly when IsPowerCloudMode is true and
                    // turned off otherwise.
                    service.ChangeDelayedAutoStart(this.IsPowerCloudMode);
                }
            }

            // Support creation of firewall exceptions
            var addFirewallExceptions = this.Parameters["IpPbxServicesAddFireWallExceptions"] as bool?;
            // Read as a nullable bool, so a missing or non-boolean value takes the warning branch.
            if (addFirewallExceptions == true)
            {
                // The rule group is named after the ProductName parameter, and the resource names
                // the services that get rules.
                this.utils.FirewallRuleGroup = (string)this.Parameters["ProductName"];
                this.utils.FirewallRelevantServices = Properties.Resources.FirewallRelevantServices;

                if (this.utils.IsWindowsVistaOrNewer())
                {
                    this.utils.AddFirewallExceptionsVista();
                }
                else if (this.utils.IsWindowsXPOrNewer())
                {
                    this.utils.AddFirewallExceptionsXP();
                }
                else
                {
                    this.LogMessage(TraceEventType.Verbose, "OS version has no built-in firewall to configure");
                }

                // The REST port rule depends on CDS being an enabled installed service, since
                // availableServices now holds the second list.
                if (availableServices.Contains("IpPbxCDS"))
                {
                    try
                    {
                        // Opens ports 9100, 9101 and 9200. A failure here only warns, unlike the
                        // OS-level rules above.
                        this.utils.AddFirewallPortException("Rest API", "9100,9101,9200");
                    }
                    catch (Exception ex)
                    {
                        this.LogException(TraceEventType.Warning, ex, "Cannot configure Windows Firewall global rule. Maybe the Windows Firewall is deactivated.");
                    }
                }
            }
            else
            {
                this.LogMessage(TraceEventType.Warning, "IpPbxServicesAddFireWallExceptions is false or invalid.");
            }
        }

        /// <summary>
        /// Sets start dependencies. With IpPbxSrv installed, it depends on HwDSrv, RPC and CDS, and
        /// the listed managers depend on HwDSrv and IpPbxSrv. Without it, the listed services
        /// depend on HwDSrv only. Fax and uaCSTA depend on CDS when both are present.
        /// </summary>
        private void ConfigureServiceDependencies()
        {
            this.LogMessage(TraceEventType.Information, "Configuring service dependencies...");

            using (ServiceController ippbxService = new ServiceController("IpPbxSrv"))
            {
                if (ippbxService.IsInstalled())
                {
                    // IpPbxSrv starts only after the hardware service, RPC and CDS.
                    string[] dependencyServices = {
                            "HwDSrv", "RpcSS", "IpPbxCDS" };

                    ippbxService.SetDependencies(dependencyServices);

                    // Every service needs 'hwdsrv' and 'ippbxsrv'
                    string[] ippbxServices =
                    {
                        "PhoneMgr", "LinkMgr", "IpPbxGate",
                        "QueueManager", "IpPbxMEM", "ConferenceMgr", "IpPbx3pcc",
                        "IpPbxConnectSrv", "IpPbxFaxPrtGate"
                    };

                    // Only installed services are changed. A missing name in the list is skipped.
                    foreach (string service in ippbxServices)
                    {
                        using (ServiceController serviceController = new ServiceController(service))
                        {
                            if (serviceController.IsInstalled())
                            {
                                serviceController.SetDependencies(new string[] { "HwDSrv", "IpPbxSrv" });
                            }
                        }
                    }
                }
                else
                {
                    // This list also contains IpPbxFaxSrv, which gets the HwDSrv-only dependency
                    // here.
                    string[] ippbxServices =
                    {
                        "PhoneMgr", "LinkMgr", "IpPbxGate",
                        "QueueManager", "IpPbxMEM", "ConferenceMgr", "IpPbxFaxSrv", "IpPbxFaxPrtGate",
                        "IpPbx3pcc", "IpPbxConnectSrv"
                    };

                    foreach (string service in ippbxServices)
                    {
                        using (ServiceController serviceController = new ServiceController(service))
                        {
                            if (serviceController.IsInstalled())
                            {
                                serviceController.SetDependencies(new string[] { "HwDSrv" });
                            }
                        }
                    }
                }
            }

            // Every service needs 'hwdsrv'
            using (ServiceController hwdsrvService = new ServiceController("HwDSrv"))
            {
                // HwDSrv itself depends on RPC and the management service.
                if (hwdsrvService.IsInstalled())
                {
                    hwdsrvService.SetDependencies(new string[] { "RpcSs", "WinMgmt" }); // RPCSS=DCOM activation server.
                }
            }

            // local fax server
            using (ServiceController faxsrv = new ServiceController("IpPbxFaxSrv"))
            using (ServiceController ippbxCdsService = new ServiceController("IpPbxCDS"))
            {
                // Runs after the loops above, so for IpPbxFaxSrv it is the later of the two
                // dependency calls.
                if (faxsrv.IsInstalled() && ippbxCdsService.IsInstalled())
                {
                    faxsrv.SetDependencies(new string[] { "IpPbxCDS" });
                }
            }

            // OpenScape CSTA connector depends on CDS
            using (var uacstaConnect = new ServiceController("IpPbx.uaCSTA"))
            using (var ippbxCdsService = new ServiceController("IpPbxCDS"))
            {
                // The uaCSTA connector is tied to CDS only when both services exist.
                if (uacstaConnect.IsInstalled() && ippbxCdsService.IsInstalled())
                {
                    uacstaConnect.SetDependencies(new string[] { "IpPbxCDS" });
                }
            }
        }

        /// <summary>
        /// Applies default recovery options to each installed service in the list. IpPbxSrv also
        /// has its failure flag set through sc.exe.
        /// </summary>
        private void ConfigureServiceRecoveryOptions()
        {
            this.LogMessage(TraceEventType.Information, "Configuring service restart options...");

            string[] restartableServices =
            {
                "HwDSrv", "IpPbxSrv", "IpPbxCDS", "IpPbxReport",
                "PhoneMgr", "LinkMgr", "IpPbxGate",
                "QueueManager", "IpPbxMEM", "ConferenceMgr", "IpPbxFaxSrv", "IpPbxFaxPrtGate",
                "IpPbx3pcc", "IpPbxConnectSrv", "IpPbx.uaCSTA"
            };

            foreach (string service in restartableServices)
            {
                using (ServiceController con = new ServiceController(service))
                {
                    if (con.IsInstalled())
                    {
                        // Each installed service in the list gets the same default restart
                        // behavior.
                        con.SetDefaultRecoveryOptions();
                        if (service.Equals("IpPbxSrv", StringComparison.OrdinalIgnoreCase))
                        {
                            //with windows server 2011 sc commands for recovery are not saved in registry.
                            //We are using extra settings
                            string result = ExecuteCommand("sc.exe", "failureflag " + service + " 1");
                            // Only the command's standard error text is logged, so an empty result
                            // follows a command that wrote no errors.
                            this.LogMessage(TraceEventType.Information, "Setting failure flag for IpPbxSrv result: " + result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a principal to a local group that is found by well-known SID in the machine
        /// context, unless it is already a member.
        /// </summary>
        private void AddUserToLocalGroup(Principal userAccount, WellKnownSidType GroupSid)
        {
            // Check for current user
            SecurityIdentifier groupSID = new SecurityIdentifier(GroupSid, null);
            // The group principal is disposed after use. The member principal passed in is not
            // disposed.
            using (GroupPrincipal userGroup =
                GroupPrincipal.FindByIdentity(
                    this.MachinePrincipalContext,
                    IdentityType.Sid,
                    groupSID.ToString()))
            {
                // The membership check avoids a duplicate add, which would fail on Save.
                if (!userGroup.Members.Contains(userAccount))
                {
                    this.LogMessage(TraceEventType.Verbose, "User '{0}' not yet member of group '{1}', add it", userAccount.Name, userGroup.Name);
                    userGroup.Members.Add(userAccount);
                    userGroup.Save();
                }
                else
                {
                    this.LogMessage(TraceEventType.Verbose, "User '{0}' already member of group '{1}'", userAccount.Name, userGroup.Name);
                }
            }
        }

        /// <summary>
        /// Runs a program with no window and returns only its standard error text. Standard output
        /// is read and discarded.
        /// </summary>
        private string ExecuteCommand(string filename, string arguments)
        {
            // UseShellExecute must be false for output redirection to be allowed.
            using (Process p = Process.Start(new ProcessStartInfo
            {
                FileName = filename,
                Arguments = arguments,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            }))
            {
                p.StandardOutput.ReadToEnd();
                string stdErrOutput = p.StandardError.ReadToEnd();
                // Waits for the process to exit after both streams have been read to the end.
                p.WaitForExit();
                return stdErrOutput;
            }
        }

        /// <summary>
        /// Disposes the principal contexts that were created, once only, before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // The null-conditional skips any context that was never accessed.
                this.machinePrincipalContext?.Dispose();
                this.domainPrincipalContext?.Dispose();
            }

            base.Dispose(disposing);

            // Set last, so that a second call returns at the guard at the top.
            this.disposed = true;
        }
    }
}
