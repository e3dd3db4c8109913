namespace IpPbxConfigUtility
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.ServiceProcess;
    using System.Threading;
    using IpPbxConfigurationEngine;
    using Microsoft.Win32;
    using WindowsFirewall;

    /// <summary>
    /// Collection of utility methods
    /// </summary>
    public class Utilities
    {
        private const string MachineLaunchRestrictionKeyName = "MachineLaunchRestriction";
        private string firewallRelevantServices;
        private string firewallRuleGroup;

        /// <summary>
        /// Comma separated list of service names
        /// </summary>
        public string FirewallRelevantServices
        {
            get
            {
                return this.firewallRelevantServices;
            }

            set
            {
                this.firewallRelevantServices = value;
            }
        }

        /// <summary>
        /// Windows firewall group for adding/removing rules
        /// </summary>
        public string FirewallRuleGroup
        {
            get
            {
                return this.firewallRuleGroup;
            }

            set
            {
                this.firewallRuleGroup = value;
            }
        }

        /// <summary>
        /// Handler for trace messages
        /// </summary>
        public event EventHandler<LogMessageEventArgs> TraceMessage;

        /// <summary>
        /// COM Permissions constants, see https://msdn.microsoft.com/en-us/library/ms679688.aspx
        /// </summary>
        [Flags]
        private enum ComRights
        {
            /// <summary>
            /// Access rights on machines prior to Windows XP
            /// </summary>
            Execute = 0x01,

            /// <summary>
            /// Local execution rights on Windows XP or newer
            /// </summary>
            ExecuteLocal = 0x02,

            /// <summary>
            /// Remote execution rights on Windows XP or newer
            /// </summary>
            ExecuteRemote = 0x04,

            /// <summary>
            /// Local activation rights on Windows XP or newer
            /// </summary>
            ActivateLocal = 0x08,

            /// <summary>
            /// Remote activation rights on Windows XP or newer
            /// </summary>
            ActivateRemote = 0x10
        }

        /// <summary>
        /// Return the name of the method in the calling stack.
        /// </summary>
        /// <param name="skipFrames">Count of frames on the calling stack to skip. The method name of the most recent stack frame is number 0.</param>
        /// <returns>The name of the method</returns>
        private static string GetMethodName(int skipFrames)
        {
            // The extra frame skips GetMethodName itself, so 0 names the caller. LogMessage and
            // LogException pass 1 to name the method that logged.
            return new StackTrace(true).GetFrame(skipFrames + 1).GetMethod().Name;
        }

        /// <summary>
        /// Log a formatted string message as trace event
        /// </summary>
        /// <param name="eventType">Log level</param>
        /// <param name="message">Message template with placeholders (see String.Format description)</param>
        /// <param name="arguments">Arguments to replace the placeholders in message template</param>
        private void LogMessage(TraceEventType eventType, string message, params object[] arguments)
        {
            // Nothing is formatted or captured when no handler is attached, so a bad template only
            // throws while someone listens.
            if (this.TraceMessage != null)
            {
                LogMessageEventArgs e = new LogMessageEventArgs();
                e.TraceEventType = eventType;
                e.MethodName = GetMethodName(1);
                // A null argument array skips string.Format, so braces in a literal message are
                // not taken as placeholders.
                if (arguments != null)
                {
                    e.Message = string.Format(CultureInfo.InvariantCulture, message, arguments);
                }
                else
                {
                    e.Message = message;
                }

                this.TraceMessage(this, e);
            }
        }

        /// <summary>
        /// Log a formatted string message as trace event along with an exception
        /// </summary>
        /// <param name="eventType">Log level</param>
        /// <param name="exception">Exception object</param>
        /// <param name="message">Message template with placeholders (see String.Format description)</param>
        /// <param name="arguments">Arguments to replace the placeholders in message template</param>
        protected void LogException(TraceEventType eventType, Exception exception, string message, params object[] arguments)
        {
            // Same rules as LogMessage, and the exception travels separately from the formatted
            // text.
            if (this.TraceMessage != null)
            {
                LogMessageEventArgs e = new LogMessageEventArgs();
                e.TraceEventType = eventType;
                e.MethodName = GetMethodName(1);
                if (arguments != null)
                {
                    e.Message = string.Format(CultureInfo.InvariantCulture, message, arguments);
                }
                else
                {
                    e.Message = message;
                }

                e.Exception = exception;
                this.TraceMessage(this, e);
            }
        }

        /// <summary>
        /// Add firewall rules for the services and apply the changes.
        /// </summary>
        /// <returns>True when successful</returns>
        public bool AddFirewallExceptionsVista()
        {
            // Throws when the policy ProgID is not registered. The cast yields null rather than
            // throwing if the object does not implement INetFwPolicy2.
            INetFwPolicy2 firewallPolicy = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2", true)) as INetFwPolicy2;
            bool enableFirewall = false;
            // Stays -1 only if the read fails. Every failure path either returns or rethrows, so
            // -1 never reaches the profile checks.
            int currentFirewallProfileTypes = -1;
            try
            {
                currentFirewallProfileTypes = firewallPolicy.CurrentProfileTypes;
            }
            catch (COMException e)
            {
                // Only this HRESULT counts as an unavailable firewall service and yields false.
                // Any other COM error propagates to the caller.
                if (e.ErrorCode == unchecked((int)0x800706D9))
                {
                    // The Windows Firewall service is not available.
                    this.LogException(TraceEventType.Warning, e, "Cannot configure Windows Firewall rules. Maybe the Windows Firewall is deactivated.", null);
                    return false;
                }
                else
                {
                    throw;
                }
            }

            // Outbound rules are needed if any active profile blocks outbound traffic by default.
            // One blocking profile is enough, hence the OR.
            if ((currentFirewallProfileTypes & (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN) != 0)
            {
                // The domain profile is active too, enable the firewall if any profile is configured to block all outgoing requests by default.
                enableFirewall |= firewallPolicy.DefaultOutboundAction[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN] == NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
            }

            if ((currentFirewallProfileTypes & (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE) != 0)
            {
                // The private profile is active too, enable the firewall if any profile is configured to block all outgoing requests by default.
                enableFirewall |= firewallPolicy.DefaultOutboundAction[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE] == NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
            }

            if ((currentFirewallProfileTypes & (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC) != 0)
            {
                // The public profile is active too, enable the firewall if any profile is configured to block all outgoing requests by default.
                enableFirewall |= firewallPolicy.DefaultOutboundAction[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC] == NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
            }

            // remove all the rules in the rule group which will be handled specifically in this verb
            var ruleNames = new List<string>();
            // Names are collected first and removed afterwards, so the rule collection is not
            // modified while it is being enumerated.
            foreach (INetFwRule rule in firewallPolicy.Rules)
            {
                // Group matching ignores case, so a group whose name differs only in case is also
                // cleared.
                if (string.Compare(rule.Grouping, this.FirewallRuleGroup, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ruleNames.Add(rule.Name);
                }
            }

            foreach (var ruleName in ruleNames)
            {
                // Rules.Remove works by name. Rules outside the group that share a name may be
                // removed too.
                firewallPolicy.Rules.Remove(ruleName);
            }

            // Empty entries are dropped, so ",," or a trailing comma adds nothing. A null
            // FirewallRelevantServices throws here, after the group's rules have already been
            // removed.
            foreach (string serviceName in this.FirewallRelevantServices.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Names are trimmed, so "A, B" resolves both services.
                using (ServiceController controller = new ServiceController(serviceName.Trim()))
                {
                    // Services that are not installed are skipped silently, with no log entry,
                    // unlike the XP path.
                    if (controller.IsInstalled())
                    {
                        string binaryPath = controller.GetPath();
                        // Present means the rule should not be added. Inbound rules are always
                        // added. Outbound rules are added only when enableFirewall is true, i.e.
                        // some active profile blocks outbound by default.
                        RulePresence[] rulePresences = new RulePresence[] {
                            new RulePresence() { Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP, Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN, Present = false },
                            new RulePresence() { Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP, Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN, Present = false },
                            new RulePresence() { Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP, Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, Present = !enableFirewall },
                            new RulePresence() { Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP, Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, Present = !enableFirewall }
                        };

                        foreach (var rule in rulePresences)
                        {
                            if (!rule.Present)
                            {
                                // Example: display name "Svc" with TCP inbound gives "Svc
                                // (TCP-In)".
                                string ruleName = string.Format(CultureInfo.InvariantCulture, "{0} ({1}-{2})", controller.DisplayName, rule.Protocol == NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP ? "TCP" : "UDP", rule.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN ? "In" : "Out");
                                // Rules are scoped to domain and private profiles only, even when
                                // the public profile was the one that blocked outbound.
                                this.FirewallAddAllowedRule(firewallPolicy, (int)(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN | NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE), ruleName, binaryPath, rule.Protocol, rule.Direction);
                            }
                        }
                    }
                }
            }

            // Runs after all adds so the whole group, including rules added earlier by
            // AddFirewallPortException, ends up enabled for the same two profiles.
            firewallPolicy.EnableRuleGroup((int)(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN | NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE), this.FirewallRuleGroup, true);

            return true;
        }

        /// <summary>
        /// Retrieve the active firewall profile/s this machine has.
        /// </summary>
        /// <returns>A set of active firewall profiles. Can be zero (no profile enabled) or any combinations of flags</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "cannot changed API which is already used elsewhere")]
        public NET_FW_PROFILE_TYPE2_ GetFirewallCurrentProfile()
        {
            try
            {
                // The cast preserves raw flag bits, e.g. 3 means domain plus private.
                return (NET_FW_PROFILE_TYPE2_)(Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2", true)) as INetFwPolicy2).CurrentProfileTypes;
            }
            catch (COMException e)
            {
                this.LogException(TraceEventType.Warning, e, "Error while reading the current firewall profile type");
            }

            // Returns 0 on a COM error, which is the same value as "no profile active". Callers
            // cannot tell the two apart.
            return default(NET_FW_PROFILE_TYPE2_);
        }

        /// <summary>
        /// Add a firewall rule to the firewall to allow comma-separated TCP ports
        /// </summary>
        /// <param name="ruleName">Display name of the rule</param>
        /// <param name="ports">Comma-separated list of ports</param>
        public void AddFirewallPortException(string ruleName, string ports)
        {
            // Access the firewall policy.
            INetFwPolicy2 firewallPolicy = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2", true)) as INetFwPolicy2;
            // A new rule object each call. Calling twice with the same name adds a second rule
            // rather than replacing the first.
            INetFwRule firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule", true)) as INetFwRule;
            firewallRule.Profiles = (int)(NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN | NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE);
            firewallRule.Name = ruleName;
            firewallRule.Grouping = this.FirewallRuleGroup;
            firewallRule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
            firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            // The port list is passed to the firewall unparsed. An invalid list fails at Rules.Add
            // with a COM error.
            firewallRule.LocalPorts = ports;
            firewallRule.LocalAddresses = "*";
            firewallRule.RemotePorts = "*";
            firewallRule.RemoteAddresses = "*";
            firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            firewallRule.Enabled = true;
            firewallPolicy.Rules.Add(firewallRule);

            this.LogMessage(TraceEventType.Information, "Added firewall rule for port '{0}', allow protocol '{1}', direction '{2}'", firewallRule.LocalPorts, (NET_FW_IP_PROTOCOL_)firewallRule.Protocol, firewallRule.Direction);
        }

        /// <summary>
        /// Add a firewall rule allowing an application traffic for one protocol and direction
        /// </summary>
        /// <param name="firewallPolicy">Policy object for modification</param>
        /// <param name="profiles">Firewall profiles</param>
        /// <param name="ruleName">Display name for the exception</param>
        /// <param name="applicationPath">Path of the application binary</param>
        /// <param name="protocol">The protocol (TCP or UDP) to use for this firewall rule addition</param>
        /// <param name="direction">The direction (input/output) to use for this firewall rule addition</param>
        private void FirewallAddAllowedRule(INetFwPolicy2 firewallPolicy, int profiles, string ruleName, string applicationPath, NET_FW_IP_PROTOCOL_ protocol, NET_FW_RULE_DIRECTION_ direction)
        {
            // Rules are tied to the binary path with any port. Putting them in FirewallRuleGroup
            // lets AddFirewallExceptionsVista remove them on the next run.
            INetFwRule firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule", true)) as INetFwRule;
            firewallRule.Profiles = profiles;
            firewallRule.Name = ruleName;
            firewallRule.ApplicationName = applicationPath;
            firewallRule.Grouping = this.FirewallRuleGroup;
            firewallRule.Protocol = (int)protocol;
            firewallRule.Direction = direction;
            firewallRule.LocalPorts = "*";
            firewallRule.LocalAddresses = "*";
            firewallRule.RemotePorts = "*";
            firewallRule.RemoteAddresses = "*";
            firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            firewallRule.Enabled = true;
            firewallPolicy.Rules.Add(firewallRule);

            this.LogMessage(TraceEventType.Information, "Added firewall rule for '{0}', allow protocol '{1}', direction '{2}'", applicationPath, protocol, direction);
        }

        /// <summary>
        /// Add firewall rules for the services and apply the changes.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "ServiceController crashes for not installed services and disposing is not that important here")]
        public void AddFirewallExceptionsXP()
        {
            // Both flags record changes made here, so the finally block can restore the service's
            // original start type and state.
            ServiceController firewallController = null;
            bool firewallStopRequired = false, firewallStateRequired = false;
            try
            {
                // (1) Check whether the SharedAccess service is enabled and running.
                firewallController = new ServiceController("SharedAccess");
                // The firewall service must run for FwMgr to accept authorized applications. A
                // disabled service is switched to manual start first, since it cannot be started
                // while disabled.
                if (!firewallController.IsEnabled())
                {
                    // Set the firewall service to start manually.
                    firewallController.SetStartType(ServiceStartType.ServiceDemandStart);
                    firewallStateRequired = true;
                }

                if (firewallController.Status != ServiceControllerStatus.Running)
                {
                    firewallController.StartAndWait();
                    // A fixed wait after the start returns, giving the service time to become
                    // ready before it is used.
                    Thread.Sleep(2000);
                    firewallStopRequired = true;
                }

                // (2) add the applications of the services as allowed apps:
                // good way: http://stackoverflow.com/questions/3707580/how-to-programmatically-add-an-authorized-application-on-windows-firewall
                INetFwMgr firewallManager = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr", true)) as INetFwMgr;
                // Unlike the Vista path, names are not trimmed here, so "A, B" looks up " B".
                string[] firewallServices = this.FirewallRelevantServices.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var appType = Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication");

                foreach (string serviceName in firewallServices)
                {
                    using (ServiceController serviceController = new ServiceController(serviceName))
                    {
                        // This path also skips disabled services and logs the skip.
                        if (serviceController.IsInstalled() && serviceController.IsEnabled())
                        {
                            INetFwAuthorizedApplication newApp = Activator.CreateInstance(appType) as INetFwAuthorizedApplication;
                            newApp.Enabled = true;
                            newApp.Name = serviceController.DisplayName;
                            newApp.ProcessImageFileName = serviceController.GetPath();
                            newApp.RemoteAddresses = "*";
                            newApp.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;

                            // Adds to the current profile only. Other profiles are left unchanged.
                            firewallManager.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(newApp);
                            this.LogMessage(TraceEventType.Verbose, "Service '{0}' allowed incoming network traffic", serviceName);
                        }
                        else
                        {
                            this.LogMessage(TraceEventType.Information, "Service '{0}' either not installed or disabled. Do not add firewall exception", serviceName);
                        }
                    }
                }
            }
            finally
            {
                if (firewallController != null)
                {
                    // The original start type is restored only when it was disabled, and the stop
                    // happens only if this method started the service. Both still run if adding an
                    // application threw.
                    if (firewallStateRequired)
                    {
                        firewallController.SetStartType(ServiceStartType.ServiceDisabled);
                    }

                    if (firewallStopRequired)
                    {
                        firewallController.Stop();
                    }

                    firewallController.Dispose();
                }
            }
        }

        /// <summary>
        /// Allow user to access own process
        /// </summary>
        /// <param name="applicationId">GUID string of the application for the DCOM permissions to adjust</param>
        /// <param name="windowsAccount">The Windows account name to grant process permissions to</param>
        /// <param name="grantLocalLaunch">Whether to allow the account local launch</param>
        /// <param name="grantLocalActivation">Whether to allow the account local activation</param>
        /// <param name="grantLocalAccess">Whether to allow the account local access</param>
        public void SetApplicationDCOMPermissions(string applicationId, IdentityReference windowsAccount, bool grantLocalLaunch, bool grantLocalActivation, bool grantLocalAccess)
        {
            // Remote activation is never granted through this overload.
            this.SetApplicationDCOMPermissions(applicationId, windowsAccount, grantLocalLaunch, grantLocalActivation, grantLocalAccess, false);
        }

        /// <summary>
        /// Allow user to access own process
        /// </summary>
        /// <param name="applicationId">GUID string of the application for the DCOM permissions to adjust</param>
        /// <param name="windowsAccount">The Windows account name to grant process permissions to</param>
        /// <param name="grantLocalLaunch">Whether to allow the account local launch</param>
        /// <param name="grantLocalActivation">Whether to allow the account local activation</param>
        /// <param name="grantLocalAccess">Whether to allow the account local access</param>
        /// <param name="grantRemoteActivation">Whether to allow the account remote activation</param>
        public void SetApplicationDCOMPermissions(string applicationId, IdentityReference windowsAccount, bool grantLocalLaunch, bool grantLocalActivation, bool grantLocalAccess, bool grantRemoteActivation)
        {
            if (windowsAccount == null)
            {
                // The parameter name passed is the method signature text, not "windowsAccount".
                throw new ArgumentNullException(new StackTrace().GetFrame(0).GetMethod().ToString());
            }

            // This copy is used only for logging. The registry path below uses the raw
            // applicationId, braces included.
            string applicationIdCopy = "empty";
            if (!string.IsNullOrWhiteSpace(applicationId))
            {
                applicationIdCopy = applicationId.Replace("{", string.Empty);
                applicationIdCopy = applicationIdCopy.Replace("}", string.Empty);
            }

            this.LogMessage(TraceEventType.Verbose, "AppId: '{0}' / Account: '{1}' / Launch: {2} / Activation: {3} / Access: {4} / RemoteActivation: {5}", applicationIdCopy, string.IsNullOrWhiteSpace(windowsAccount.Value) ? "empty" : windowsAccount.Value, grantLocalLaunch, grantLocalActivation, grantLocalAccess, grantRemoteActivation);

            int activationOrLaunch = (int)ComRights.Execute;
            RegistryKey keyLocal = null;
            try
            {
                // Expects the braced GUID form as it appears under HKCR\AppID. A null or empty id
                // opens the AppID key itself.
                string appIdRegistryPath = string.Format(CultureInfo.InvariantCulture, "AppID\\{0}", applicationId);

                // Open the key for writing
                keyLocal = Registry.ClassesRoot.OpenSubKey(appIdRegistryPath, true);
                if (keyLocal == null)
                {
                    // The key must already exist, because this method never creates an AppID
                    // entry.
                    throw new Win32Exception(string.Format(CultureInfo.InvariantCulture, "Could not open registry key HKCR\\{0} for writing", appIdRegistryPath));
                }

                // Get the current permissions in the registry
                object oldLaunchPermissionsObj = keyLocal.GetValue("LaunchPermission");
                CommonSecurityDescriptor launchPermissions;
                // With no existing value, the start is a default descriptor that grants Builtin
                // Administrators. Newer systems get CC|DC|SW, i.e. 1|2|8 = 11, matching
                // Execute|ExecuteLocal|ActivateLocal.
                if (oldLaunchPermissionsObj == null)
                {
                    launchPermissions = new CommonSecurityDescriptor(
                        true,
                        false,
                        this.IsWindowsXPOrNewer() ? "O:BAG:BAD:(A;;CCDCSW;;;BA)" : "O:BAG:BAD:(A;;CC;;;BA)"
                    );
                }
                else
                {
                    launchPermissions = new CommonSecurityDescriptor(
                        true,
                        false,
                        (byte[])oldLaunchPermissionsObj,
                        0
                    );

                    // An existing descriptor keeps its entries. Administrators get rights 1|2|8 =
                    // 11 added, which merge with any matching entry already present.
                    launchPermissions.DiscretionaryAcl.AddAccess(
                        AccessControlType.Allow,
                        new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
                        (int)ComRights.Execute | (int)ComRights.ExecuteLocal | (int)ComRights.ActivateLocal,
                        InheritanceFlags.None,
                        PropagationFlags.None
                    );
                }

                object oldAccessPermissionsObj = keyLocal.GetValue("AccessPermission");
                CommonSecurityDescriptor accessPermissions;
                if (oldAccessPermissionsObj == null)
                {
                    accessPermissions = new CommonSecurityDescriptor(
                        true,
                        false,
                        this.IsWindowsXPOrNewer() ? "O:BAG:BAD:(A;;CCDC;;;BA)" : "O:BAG:BAD:(A;;CC;;;BA)"
                    );
                }
                else
                {
                    accessPermissions = new CommonSecurityDescriptor(
                        true,
                        false,
                        (byte[])oldAccessPermissionsObj,
                        0
                    );

                    accessPermissions.DiscretionaryAcl.AddAccess(
                        AccessControlType.Allow,
                        new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
                        (int)ComRights.Execute | (int)ComRights.ExecuteLocal | (int)ComRights.ActivateLocal,
                        InheritanceFlags.None,
                        PropagationFlags.None
                    );
                }

                // Add account for launch and activation or access rights
                SecurityIdentifier sidToAdd = (SecurityIdentifier)windowsAccount.Translate(typeof(SecurityIdentifier));
                // Execute is always included. On systems older than XP only Execute (1) is
                // granted. Example: launch plus local activation on XP or newer gives 1|2|8 = 11.
                if (grantLocalLaunch | grantLocalActivation | grantRemoteActivation)
                {
                    if (this.IsWindowsXPOrNewer())
                    {
                        activationOrLaunch = (int)ComRights.Execute;
                        if (grantLocalLaunch)
                        {
                            this.LogMessage(TraceEventType.Verbose, "Adding permission: LocalLaunch (ExecuteLocal)");
                            activationOrLaunch |= (int)ComRights.ExecuteLocal;
                        }

                        // Remote activation alone gives Execute|ActivateRemote = 1|16 = 17.
                        if (grantRemoteActivation)
                        {
                            this.LogMessage(TraceEventType.Verbose, "Adding permission: RemoteActivation (ActivateRemote)");
                            activationOrLaunch |= (int)ComRights.ActivateRemote;
                        }

                        if (grantLocalActivation)
                        {
                            this.LogMessage(TraceEventType.Verbose, "Adding permission: LocalActivation (ActivateLocal)");
                            activationOrLaunch |= (int)ComRights.ActivateLocal;
                        }
                    }

                    launchPermissions.DiscretionaryAcl.AddAccess(AccessControlType.Allow, sidToAdd, activationOrLaunch, InheritanceFlags.None, PropagationFlags.None);
                }

                if (grantLocalAccess)
                {
                    // Reset so launch bits do not leak into access rights. XP or newer gives 1|2 =
                    // 3.
                    activationOrLaunch = (int)ComRights.Execute;
                    if (this.IsWindowsXPOrNewer())
                    {
                        this.LogMessage(TraceEventType.Verbose, "Adding permission: LocalAccess (ExecuteLocal)");
                        activationOrLaunch |= (int)ComRights.ExecuteLocal;
                    }
                    else
                    {
                        this.LogMessage(TraceEventType.Verbose, "Adding permission: LocalAccess (Execute)");
                    }

                    accessPermissions.DiscretionaryAcl.AddAccess(AccessControlType.Allow, sidToAdd, activationOrLaunch, InheritanceFlags.None, PropagationFlags.None);
                }

                // Set new access and launch permissions on CLSID
                if (grantLocalLaunch | grantLocalActivation | grantRemoteActivation)
                {
                    this.LogMessage(TraceEventType.Verbose, "Setting registry value for LaunchPermission");
                    byte[] binaryForm = new byte[launchPermissions.BinaryLength];
                    launchPermissions.GetBinaryForm(binaryForm, 0);
                    keyLocal.SetValue("LaunchPermission", binaryForm);
                }

                // The access value is written only when access was granted, so the administrator
                // entry merged above is discarded otherwise.
                if (grantLocalAccess)
                {
                    this.LogMessage(TraceEventType.Verbose, "Setting registry value for AccessPermission");
                    byte[] binaryForm = new byte[accessPermissions.BinaryLength];
                    accessPermissions.GetBinaryForm(binaryForm, 0);
                    keyLocal.SetValue("AccessPermission", binaryForm);
                }
            }
            catch (System.Security.SecurityException exception)
            {
                this.LogException(TraceEventType.Error, exception, "Error while setting DCOM permissions of '{0}'", applicationId);
                // Only SecurityException is logged before rethrow. Other failures, such as an
                // UnauthorizedAccessException on opening the key, propagate without a log entry.
                throw;
            }
            finally
            {
                if (keyLocal != null)
                {
                    keyLocal.Close();
                }
            }
        }

        /// <summary>
        /// Add machine-wide DCOM activation permissions for authenticated users if not already present.
        /// </summary>
        public void CheckAndSetMachineWideDCOMLimits()
        {
            this.LogMessage(TraceEventType.Information, "Checking and configuring machine-wide DCOM limits...");

            RegistryKey keyLocal = null;
            try
            {
                // Open the key for writing
                keyLocal = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\OLE", true);

                if (keyLocal == null)
                {
                    // Registry key does not exist. Not on a Windows machine? Legacy?
                    string warning = "Windows standard registry key 'HKLM\\Software\\Microsoft\\OLE' does not exist. Nothing to do.";
                    this.LogMessage(TraceEventType.Warning, warning);
                    return;
                }

                // Throws IOException if the value does not exist, so this path requires the value
                // to be present. Any non-binary kind is replaced with a new default descriptor.
                RegistryValueKind valueKind = keyLocal.GetValueKind(Utilities.MachineLaunchRestrictionKeyName);

                if (valueKind != RegistryValueKind.Binary)
                {
                    string warning = string.Format(CultureInfo.InvariantCulture, "Registry value 'HKLM\\Software\\Microsoft\\OLE\\{0}' has wrong type '{1}'. Value will be rewritten", Utilities.MachineLaunchRestrictionKeyName, valueKind);
                    this.LogMessage(TraceEventType.Warning, warning);
                }

                // Get the current permissions in the registry
                CommonSecurityDescriptor permissions = null;
                // A binary value that reads back as null leaves permissions null, and the
                // AddAccess call below then throws NullReferenceException.
                if (valueKind == RegistryValueKind.Binary)
                {
                    // Get the current permissions in the registry
                    byte[] value = (byte[])keyLocal.GetValue(Utilities.MachineLaunchRestrictionKeyName, null);
                    if (value != null)
                    {
                        permissions = new CommonSecurityDescriptor(
                            true,
                            false,
                            value,
                            0
                        );
                    }
                }
                else
                {
                    // Create a new discretionary access control list (DACL)
                    permissions = new CommonSecurityDescriptor(
                        true,
                        false,
                        "O:BAG:BAD:(A;;CCDCLCSWRP;;;BA)(A;;CCDCLCSWRP;;;S-1-5-32-562)"
                    );
                }

                // Add account for launch and activation or access rights
                SecurityIdentifier sidToAdd = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                // ActivateLocal|ExecuteLocal is 8|2 = 10; adding Execute gives 11.
                const int ComRightsLocalActivation = (int)(ComRights.ActivateLocal | ComRights.ExecuteLocal);
                // AddAccess merges with an existing matching entry, so repeated runs do not add
                // duplicate entries for Authenticated Users.
                permissions.DiscretionaryAcl.AddAccess(
                    AccessControlType.Allow,
                    sidToAdd,
                    ComRightsLocalActivation | (int)ComRights.Execute,
                    InheritanceFlags.None,
                    PropagationFlags.None
                );

                // Set new access and launch permissions on CLSID
                byte[] binaryForm = new byte[permissions.BinaryLength];
                permissions.GetBinaryForm(binaryForm, 0);
                // The value is always rewritten, even if the rights were already present.
                keyLocal.SetValue(MachineLaunchRestrictionKeyName, binaryForm);
            }
            catch (System.Security.SecurityException exception)
            {
                this.LogException(TraceEventType.Error, exception, "Error while setting DCOM machine limits");
                throw;
            }
            finally
            {
                if (keyLocal != null)
                {
                    keyLocal.Close();
                }
            }
        }

        /// <summary>
        /// Check whether the current operating system is Version Vista or newer
        /// </summary>
        /// <returns>True when the OS is Windows Vista or newer, false otherwise (e.g. XP)</returns>
        public bool IsWindowsVistaOrNewer()
        {
            // Major version 6 or higher, so any later Windows also counts.
            bool retval = (Environment.OSVersion.Version.Major >= 6); // Vista is OS Version 6.0
            // The message says "Vista or newer" even when retval is false.
            this.LogMessage(TraceEventType.Verbose, "OS version: {0}. Vista or newer", Environment.OSVersion.VersionString);
            return retval;
        }

        /// <summary>
        /// Check whether the current operating system is Version XP or newer
        /// </summary>
        /// <returns>True when the OS is Windows XP or newer, false otherwise (e.g. 2000, NT4)</returns>
        public bool IsWindowsXPOrNewer()
        {
            // Example: 5.0 gives false, 5.1 and 5.2 give true, and anything 6.x or later gives
            // true.
            bool retval = Environment.OSVersion.Version.Major > 5 || (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor > 0); // XP is OS Version 5.1
            this.LogMessage(TraceEventType.Verbose, "OS version: {0}. XP or newer", Environment.OSVersion.VersionString);
            return retval;
        }

        /// <summary>
        /// Desired presence of a firewall rule for a protocol and direction
        /// </summary>
        private class RulePresence
        {
            public NET_FW_IP_PROTOCOL_ Protocol { get; set; }

            public NET_FW_RULE_DIRECTION_ Direction { get; set; }

            public bool Present { get; set; }
        }
    }
}
