/*
 * Drives login and logout against the phone server through a line-manager object, keeps a login
 * state machine, and exposes a few values read from that object's client configuration. The
 * register methods attach to line-manager events, move LoginState to LoggingIn, run the blocking
 * register call on a worker thread and end in LoggedIn or LoggedOut, returning a success flag and
 * an error text. The LoginState setter is the one place that raises LoggedIn and LoggedOut, so
 * every state change in this class goes through it. OnLineMgrNotification updates the sleep,
 * readiness and isSwyxitLoggedIn flags and moves the state on shutdown, register, server-down and
 * server-up messages. Stored values come from a LoginControlSettings instance, and ReadSettings
 * seeds RunAsCtiMaster on its first call, which the register calls then pass on.
 */
namespace IpPbx.Client.ClMgr.Login
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using IpPbx.CLMgrLib;

    using NLog;

    public partial class LoginControl : ILoginControl
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so every LoginControl instance shares one line manager, and each new instance
        /// replaces it for all the others.
        /// </summary>
        private static ClientLineMgrClass clientLineManager;
        /// <summary>
        /// Holds the PBX user name chosen at trusted login or takeover and is compared with the
        /// line manager's current user when a register request arrives; it stays empty until one of
        /// those paths sets it.
        /// </summary>
        private string ipPbxUsernameForWindowsLogin = string.Empty;
        private bool isAttached;
        private bool isLineMgrReadyToLogin;
        /// <summary>
        /// True between a power-suspend and a power-resume notification; while it is set, Logout
        /// does not detach from line-manager events.
        /// </summary>
        private bool isSleeping;
        /// <summary>
        /// Set true by TakeOverPreviousLogin and by a register-request notification, and false by a
        /// shutdown request; Logout releases the user on the line manager only when this is false,
        /// unless a pairing flag is set.
        /// </summary>
        private bool isSwyxitLoggedIn;

        /// <summary>
        /// Lets ReadSettings copy CtiUseEachTime into RunAsCtiMaster only once, so a later change
        /// to RunAsCtiMaster survives further calls to ReadSettings.
        /// </summary>
        private bool firstLogin = true;

        /// <summary>
        /// Backing field for LoginState; assign through the property so that the transition events
        /// fire.
        /// </summary>
        private IpPbxLoginState loginState;

        /// <summary>
        /// Each construction also creates a fresh line manager and stores it in the shared static
        /// field.
        /// </summary>
        public LoginControl()
        {
            Trace.Info(string.Empty);
            clientLineManager = new ClientLineMgrClass();
            this.Settings = new LoginControlSettings();
        }

        public event EventHandler LineMgrLoggedIn;
        public event EventHandler LoggedIn;
        public event EventHandler LoggedOut;
        public event EventHandler<LineMgrReadyToLoginChangedEventArgs> LineMgrReadyToLoginChanged;

        public bool CancelOrReleasePairing { get; set; }

        public bool CtiUseEachTime
        {
            // Converts the stored setting to bool on every read; writes go through
            // SetCtiUseEachTime so the settings object handles storing the value.
            get => Convert.ToBoolean(this.Settings.CtiUseEachTime);
            set
            {
                // The write is dropped without error when there is no settings object.
                if (Settings == null)
                    return;
                Settings.SetCtiUseEachTime(value);
            }
        }

        public bool RunAsCtiMaster { get; set; }

        public bool StartedPairing { get; set; }

        public string DeviceSessionID => clientLineManager.DispDeviceSessionID;

        private string CurrentRcServer => clientLineManager.CloudConnectorServer;

        private string CurrentServer => clientLineManager.DispGetCurrentServer;

        private string CurrentUser => clientLineManager.DispGetCurrentUser;

        private bool IsLineMgrLoggedIn => Convert.ToBoolean(clientLineManager.DispIsLoggedIn);

        public bool IsLoggedInAsCtiMaster => Convert.ToBoolean(clientLineManager.DispIsLoggedInAsCtiMaster);

        /// <summary>
        /// LoggedIn is raised only on entering LoggedIn from some other state, and LoggedOut only
        /// on leaving LoggedIn for LoggedOut or ServerDown; assigning the current value again only
        /// logs. For example, ServerDown to LoggedOut raises nothing, because LoggedOut already
        /// fired when ServerDown was entered, and LoggingIn to LoggedOut raises nothing either.
        /// </summary>
        private IpPbxLoginState LoginState
        {
            get => loginState;
            set
            {
                var oldLoginState = this.loginState;

                Trace.Info($"transition: {loginState} --> {value}");

                this.loginState = value;

                if (oldLoginState != IpPbxLoginState.LoggedIn && value == IpPbxLoginState.LoggedIn)
                {
                    // The line count is set on the line manager before LoggedIn subscribers run,
                    // so they see it already in place.
                    clientLineManager.DispSetNumberOfLines(3);
                    if (this.LoggedIn != null)
                    {
                        this.LoggedIn(this, new EventArgs());
                    }
                }

                // Because && binds tighter than ||, this reads as two complete pairs: LoggedIn to
                // LoggedOut, or LoggedIn to ServerDown.
                if (oldLoginState == IpPbxLoginState.LoggedIn && value == IpPbxLoginState.LoggedOut || oldLoginState == IpPbxLoginState.LoggedIn && value == IpPbxLoginState.ServerDown)
                {
                    if (this.LoggedOut != null)
                    {
                        this.LoggedOut(this, new EventArgs());
                    }
                }
            }
        }
        private LoginControlSettings Settings { get; set; }

        public bool CheckLineMgrLoggedIn()
        {
            return this.IsLineMgrLoggedIn;
        }

        public string GetEmailProgram()
        {
            if (clientLineManager != null)
            {
                if (clientLineManager.ClientConfig is IClientConfig config)
                {
                    return config.EmailClient;
                }
            }

            return null;
        }

        /// <summary>
        /// Never returns null: a missing settings object or a missing thumbprint both give an empty
        /// array.
        /// </summary>
        public byte[] GetCurrentRestProxyThumbPrint()
        {
            if (Settings == null || Settings.RestProxyThumbprint == null)
            {
                return new byte[0];
            }

            return Settings.RestProxyThumbprint;
        }

        public string GetIpPbxUsernameForWindowsLogin()
        {
            return this.ipPbxUsernameForWindowsLogin;
        }

        public void SetRestProxyThumbprint(byte[] newThumbprint)
        {
            if (Settings == null)
                return;
            Settings.SetRestProxyThumbprint(newThumbprint);
        }

        public string GetCurrentServer()
        {
            return CurrentServer;
        }

        public string GetCurrentUser()
        {
            return CurrentUser;
        }

        public bool IsIpPbxServerDown()
        {
            return this.LoginState == IpPbxLoginState.ServerDown;
        }

        /// <summary>
        /// True for every ConnectorUsage value except 2.
        /// </summary>
        public bool IsRemoteConnectorInUse()
        {
            return this.Settings.ConnectorUsage != 2;
        }

        /// <summary>
        /// Always ends in LoggedOut, which raises LoggedOut only if the state was LoggedIn. The
        /// user is released on the line manager when isSwyxitLoggedIn is false or a pairing flag is
        /// set, so a login adopted through a register request or a takeover is left in place
        /// otherwise.
        /// </summary>
        public void Logout()
        {
            Trace.Info(string.Empty);
            if (!this.isSleeping)
            {
                this.DetachFromLineMgrEvents();
            }

            if (!this.isSwyxitLoggedIn || this.StartedPairing || this.CancelOrReleasePairing)
            {
                if (clientLineManager != null)
                {
                    clientLineManager.ReleaseUserEx();
                }
            }

            this.LoginState = IpPbxLoginState.LoggedOut;
        }

        public int GetNewVoicemailsCount()
        {
            if (clientLineManager != null)
            {
                if (clientLineManager.ClientConfig is IClientConfig config)
                {
                    return config.NumberOfNewVoicemails;
                }
            }

            return 0;
        }

        public bool RemoteAudioEnabled()
        {
            if (clientLineManager != null)
            {
                var config = clientLineManager.ClientConfig as IClientConfig;
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when there is no line manager or its config is not an IClientConfig.
        /// </summary>
        public int PasswordPolicyEnabled()
        {
            if (clientLineManager != null)
            {
                var config = clientLineManager.ClientConfig as IClientConfig;
                if (config != null)
                {
                    return config.PasswordPolicyEnabled;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reloads the stored settings before copying them out, so the out values reflect the
        /// current store rather than the values last assigned in SaveSettings.
        /// </summary>
        public void ReadSettings(out string user, out string server, out string backupServer, out bool isTrusted)
        {
            this.Settings.ReadSettings();

            // Happens only on the first call; see firstLogin.
            if (this.firstLogin)
            {
                this.RunAsCtiMaster = Convert.ToBoolean(this.Settings.CtiUseEachTime);
                this.firstLogin = false;
            }

            user = this.Settings.User;
            server = this.Settings.Server;
            backupServer = this.Settings.BackupServer;
            isTrusted = this.Settings.TrustedAuthentication;

            Trace.Error("------------------------------------------------------------");
            Trace.Error("User:                   {0}", this.Settings.User);
            Trace.Error("Server:                 {0}", this.Settings.Server);
            Trace.Error("Backup Server:          {0}", this.Settings.BackupServer);
            Trace.Error("Trusted Authentication: {0}", this.Settings.TrustedAuthentication);
            // Cast to the enum type so the log shows the enum form instead of the raw number.
            Trace.Error("Remote Connector Usage: {0}", (CloudConnectorConnection)this.Settings.ConnectorUsage);
            Trace.Error("Public Server:          {0}", this.Settings.PublicServer);
            Trace.Error("Public Backup Server:   {0}", this.Settings.PublicBackupServer);
            Trace.Error("Cti use each time:      {0}", this.Settings.CtiUseEachTime);
            Trace.Error("------------------------------------------------------------");
        }

        /// <summary>
        /// First registers with an empty user name and password. If the call leaves usernames null,
        /// the login is complete; otherwise one name is picked from the returned newline-separated
        /// list and the register call runs again with it. Any exception gives (false, message) and
        /// LoggedOut; success gives (true, empty string).
        /// </summary>
        public async Task<Tuple<bool, string>> RegisterByTrusted(string server, string backupServer)
        {
            Trace.Info("RegisterByTrusted(" + server + "," + backupServer + ")");
            
            // Called before the try, so an exception from it reaches the caller instead of
            // becoming a false result.
            AttachToLineMgrEvents();

            try
            {
                string usernames = string.Empty;

                // Entering LoggingIn raises no event, and a failure moving from LoggingIn to
                // LoggedOut raises no LoggedOut either.
                LoginState = IpPbxLoginState.LoggingIn;

                // The blocking register call runs on the thread pool so the caller's thread is not
                // held; an exception thrown inside resurfaces at the await and reaches the catch
                // blocks below.
                await Task.Run(() =>
                {
                    // Copied into a local because the ref parameter needs a variable; anything the
                    // call writes back is not stored into Settings.
                    object clientThumbprint = Settings.ClientThumbprint;
                    clientLineManager.RegisterUserConnector4UC(
                        Settings.ConnectorUsage,
                        Settings.ConnectorCertificate,
                        Settings.PublicServer,
                        Settings.PublicBackupServer,
                        ref clientThumbprint,
                        server,
                        backupServer,
                        string.Empty,
                        string.Empty,
                        2,
                        RunAsCtiMaster ? 1 : 0,
                        out usernames,
                        null);
                });

                // A null list is the success signal for this first call.
                if (usernames == null)
                {
                    // name is found
                    Trace.Info("RegisterByTrusted() IpPbx Login successful");
                    ipPbxUsernameForWindowsLogin = GetCurrentUser();
                    LoginState = IpPbxLoginState.LoggedIn;

                    return new Tuple<bool, string>(true, string.Empty);
                }

                // string.Contains on the whole list string is a substring test, so a stored user
                // "userA" also matches a list whose only entry is "userAB".
                if (!string.IsNullOrEmpty(Settings.User) && usernames.Contains(Settings.User))
                {
                    ipPbxUsernameForWindowsLogin = Settings.User;
                }
                else
                {
                    // take the first username on duplicity
                    ipPbxUsernameForWindowsLogin = usernames.Split(Environment.NewLine.ToCharArray())
                        .First();
                }

                Trace.Info("RegisterByTrusted() Ambiguous Usernames - take first one: " + ipPbxUsernameForWindowsLogin);

                // register
                await Task.Run(() =>
                {
                    object clientThumbprint = Settings.ClientThumbprint;
                    clientLineManager.RegisterUserConnector4UC(
                        Settings.ConnectorUsage,
                        Settings.ConnectorCertificate,
                        Settings.PublicServer,
                        Settings.PublicBackupServer,
                        ref clientThumbprint,
                        server,
                        backupServer,
                        ipPbxUsernameForWindowsLogin,
                        string.Empty,
                        2,
                        RunAsCtiMaster ? 1 : 0,
                        out usernames,
                        null);
                });

                // name is found
                Trace.Info("RegisterByTrusted()  IpPbx Login successful");
                LoginState = IpPbxLoginState.LoggedIn;

                return new Tuple<bool, string>(true, string.Empty);
            }
            catch (UnauthorizedAccessException UnauthorizedEx)
            {
                // Returns the line manager's own last error text rather than the exception
                // message.
                var lastErrorMessage = ((IClientConfig)clientLineManager.ClientConfig).LastErrorMessage;
                LoginState = IpPbxLoginState.LoggedOut;

                Trace.Warn("RegisterByTrusted() UnauthorizedAccessException thrown with message: " + UnauthorizedEx.Message);
                return new Tuple<bool, string>(false, lastErrorMessage);
            }
            catch (Exception userEx)
            {
                var errorMessage = userEx.Message;
                LoginState = IpPbxLoginState.LoggedOut;

                Trace.Warn("RegisterByTrusted() Exception thrown with message: " + userEx.Message);
                return new Tuple<bool, string>(false, errorMessage);
            }
        }

        /// <summary>
        /// A single register call with the given credentials, passing 1 in the position where the
        /// trusted path passes 2. It returns (true, empty string) on success and (false, message)
        /// with LoggedOut on any exception.
        /// </summary>
        public async Task<Tuple<bool, string>> RegisterByUsername(string username, string password, string server, string backupServer)
        {
            // The password shows as five asterisks when present and as nothing when empty, so
            // neither its text nor its length reaches the log.
            Trace.Info("RegisterByUsername(username: " + username + " servename: " + server + " password: " + new string('*', string.IsNullOrEmpty(password) ? 0 : 5) + ")");
            
            AttachToLineMgrEvents();

            try
            {
                // Required by the call's signature; the value is not used on this path.
                string usernames;

                LoginState = IpPbxLoginState.LoggingIn;

                await Task.Run(() =>
                {
                    object clientThumbprint = Settings.ClientThumbprint;
                    clientLineManager.RegisterUserConnector4UC(
                        Settings.ConnectorUsage,
                        Settings.ConnectorCertificate,
                        Settings.PublicServer,
                        Settings.PublicBackupServer,
                        ref clientThumbprint,
                        server,
                        backupServer,
                        username,
                        password,
                        1,
                        RunAsCtiMaster ? 1 : 0,
                        out usernames,
                        null);
                });

                Trace.Info("RegisterByUsername() IpPbx Login successful");
                LoginState = IpPbxLoginState.LoggedIn;

                return new Tuple<bool, string>(true, string.Empty);
            }
            catch (UnauthorizedAccessException UnauthorizedEx)
            {
                var clientConfig = clientLineManager.ClientConfig as IClientConfig;
                // Falls back to the exception message when the config is not an IClientConfig.
                var lastErrorMessage = clientConfig != null ? clientConfig.LastErrorMessage : UnauthorizedEx.Message;
                LoginState = IpPbxLoginState.LoggedOut;

                Trace.Warn("RegisterByUsername() UnauthorizedAccessException thrown with message: " + UnauthorizedEx.Message);
                return new Tuple<bool, string>(false, lastErrorMessage);
            }
            catch (Exception userEx)
            {
                var errorMessage = userEx.Message;
                LoginState = IpPbxLoginState.LoggedOut;

                Trace.Warn("RegisterByUsername() Exception thrown with message: " + userEx.Message);
                return new Tuple<bool, string>(false, errorMessage);
            }
        }

        /// <summary>
        /// True only if ChangePbxPassword returns without throwing. It returns false when there is
        /// no line manager or on any exception, which is logged; a null old password is sent as an
        /// empty string, and newpw is passed unchanged.
        /// </summary>
        public bool SavePbxPassword(string oldpw, string newpw)
        {
            if (clientLineManager != null)
            {
                try
                {
                    if (oldpw == null)
                        oldpw = string.Empty;
                    clientLineManager.ChangePbxPassword(oldpw, newpw);
                    return true;
                }
                catch (Exception e)
                {
                    Trace.Error(e.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns the four values and persists them in one SaveSettings call; other stored
        /// settings keep whatever the settings object holds.
        /// </summary>
        public void SaveSettings(string user, string server, string backupServer, bool isTrusted)
        {
            Settings.User = user;
            Settings.Server = server;
            Settings.BackupServer = backupServer;
            Settings.TrustedAuthentication = isTrusted;

            Settings.SaveSettings();
        }

        /// <summary>
        /// Resets VoiceMailSent to 0 on the client config; does nothing without a line manager or
        /// an IClientConfig.
        /// </summary>
        public void SetVoicemailRead()
        {
            if (clientLineManager != null)
            {
                if (clientLineManager.ClientConfig is IClientConfig config)
                {
                    config.VoiceMailSent = 0;
                }
            }
        }

        /// <summary>
        /// Adopts a login that already exists on the line manager without any register call. It
        /// attaches to events, takes the current user name under trusted authentication, marks
        /// isSwyxitLoggedIn, and sets LoggedIn, which raises LoggedIn unless that was already the
        /// state.
        /// </summary>
        public void TakeOverPreviousLogin()
        {
            AttachToLineMgrEvents();

            if (this.Settings.TrustedAuthentication)
            {
                this.ipPbxUsernameForWindowsLogin = this.GetCurrentUser();
            }

            this.isSwyxitLoggedIn = true;
            this.LoginState = IpPbxLoginState.LoggedIn;
        }

        private void OnLineMgrNotification(int msg, int param)
        {
            // The raw int is cast to Message; param is only read by the default branch, for
            // tracing.
            var lmclMessage = (Message)msg;

            switch (lmclMessage)
            {
                // Resume and suspend set the readiness and sleep flags to opposite values and
                // report the new readiness through LineMgrReadyToLoginChanged.
                case Message.PowerResumeMessage:
                    this.isLineMgrReadyToLogin = true;
                    this.isSleeping = false;
                    if (this.LineMgrReadyToLoginChanged != null)
                    {
                        Trace.Info("Throwing LineMgrReadyToLoginChanged, isLineMgrReadyForLogin= " + this.isLineMgrReadyToLogin.ToString());
                        this.LineMgrReadyToLoginChanged(this, new LineMgrReadyToLoginChangedEventArgs(this.isLineMgrReadyToLogin));
                    }

                    break;
                case Message.PowerSuspendMessage:
                    this.isLineMgrReadyToLogin = false;
                    this.isSleeping = true;
                    if (this.LineMgrReadyToLoginChanged != null)
                    {
                        Trace.Info("Throwing LineMgrReadyToLoginChanged, isLineMgrReadyForLogin= " + this.isLineMgrReadyToLogin.ToString());
                        this.LineMgrReadyToLoginChanged(this, new LineMgrReadyToLoginChangedEventArgs(this.isLineMgrReadyToLogin));
                    }

                    break;
                // Logs out only from LoggedIn or ServerDown; from LoggedIn the setter raises
                // LoggedOut, and from ServerDown it raises nothing.
                case Message.ClientShutDownRequest:
                    Trace.Info("Message ClientShutDownRequest");
                    this.isSwyxitLoggedIn = false;
                    if (this.LoginState == IpPbxLoginState.LoggedIn || this.LoginState == IpPbxLoginState.ServerDown)
                    {
                        this.LoginState = IpPbxLoginState.LoggedOut;
                    }

                    break;
                case Message.ClientRegisterRequest:
                    Trace.Info("Message ClientRegisterRequest");
                    this.isSwyxitLoggedIn = true;
                    // From LoggedOut or ServerDown, LineMgrLoggedIn is raised before the state
                    // changes, so its handlers still see the old state, and the setter then raises
                    // LoggedIn. From LoggingIn this message changes only the flag.
                    if (this.LoginState == IpPbxLoginState.LoggedOut || this.LoginState == IpPbxLoginState.ServerDown)
                    {
                        if (this.LineMgrLoggedIn != null)
                        {
                            this.LineMgrLoggedIn(this, new EventArgs());
                        }

                        this.LoginState = IpPbxLoginState.LoggedIn;
                    }
                    else if (this.LoginState == IpPbxLoginState.LoggedIn && this.ipPbxUsernameForWindowsLogin != this.GetCurrentUser())
                    {
                        if (this.Settings.TrustedAuthentication)
                        {
                            this.ipPbxUsernameForWindowsLogin = this.GetCurrentUser();
                        }

                        if (this.LineMgrLoggedIn != null)
                        {
                            this.LineMgrLoggedIn(this, new EventArgs());
                        }
                    }

                    break;
                case Message.ServerDown:
                    Trace.Info("Message ServerDown");
                    // Only LoggedIn moves to ServerDown, and that transition raises LoggedOut.
                    if (this.LoginState == IpPbxLoginState.LoggedIn)
                    {
                        this.LoginState = IpPbxLoginState.ServerDown;
                    }

                    break;
                // Always ends in LoggedIn, whatever the prior state. From LoggedIn it passes
                // through ServerDown first, so subscribers get LoggedOut and then LoggedIn; from
                // ServerDown, LoggedOut or LoggingIn they get only LoggedIn.
                case Message.ServerUp:
                    Trace.Info("Message ServerUp");
                    if (this.LoginState == IpPbxLoginState.LoggedIn)
                    {
                        this.LoginState = IpPbxLoginState.ServerDown;
                    }

                    this.LoginState = IpPbxLoginState.LoggedIn;
                    break;
                // Every other message is only traced with its raw param.
                default:
                    Trace.Trace("msg={0} param={1}", lmclMessage, param);
                    break;
            }
        }
    }
}
