// Stands in for the desktop client's line manager (the IpPbx.CLMgrLib ClientLineMgr COM server) as the client's
// line-manager wrapper (IpPbx.Client.ClMgr) uses it. Every ClientLineMgrClass is a proxy to one in-memory line manager
// (StandInLineMgrServer.Current), as every new COM object reaches the one running server. The line manager holds
// users, a login, lines with states, a client configuration, audio devices, CTI/CSTA pairing and name-key states,
// and sends the same notifications (message code, parameter) to the subscribers of DispOnLineMgrNotification.
// The host side (a test or example) plays the other end: remote parties, the server, CTI devices.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using IpPbx.CLMgrLib.StandIn;

namespace IpPbx.CLMgrLib
{
    public class ClientLineMgrClass : IClientLineMgrPub, IClientLineMgrEventsDisp_Event
    {
        private readonly StandInLineMgrServer server;

        public ClientLineMgrClass()
        {
            // The server is taken once, when the object is built. After
            // StandInLineMgrServer.Restart, an existing object keeps the earlier line manager and
            // its subscribers; only objects built later reach the new one.
            server = StandInLineMgrServer.Current;
        }

        public event IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler DispOnLineMgrNotification
        {
            // Handlers go into the shared server's list. Notify calls them synchronously, on the
            // thread that caused the change, so a handler added through one object also receives
            // notifications caused through any other object.
            add => server.Subscribe(value);
            remove => server.Unsubscribe(value);
        }

        public object ClientConfig => server.Config;
        public string CloudConnectorServer => server.CloudConnectorServer;
        public string DispDeviceSessionID => server.DeviceSessionID;
        public string DispGetCurrentServer => server.CurrentServer;
        public string DispGetCurrentUser => server.CurrentUser;
        public int DispIsLoggedIn => server.IsLoggedIn ? 1 : 0;
        public int DispIsLoggedInAsCtiMaster => server.IsLoggedIn && server.LoggedInAsCtiMaster ? 1 : 0;
        public string DispPublicAccessPrefix => server.PublicAccessPrefix;

        /// <summary>
        /// In this stub, connectorCertificate, clientThumbprint and reserved are ignored. usernames
        /// stays null after a successful login. It holds a newline-separated list only when a
        /// trusted login without a user name finds several assigned users.
        /// </summary>
        public void RegisterUserConnector4UC(int connectorUsage, int connectorCertificate, string publicServer,
            string publicBackupServer, ref object clientThumbprint, string server, string backupServer, string user,
            string password, int authenticationMode, int runAsCtiMaster, out string usernames, object reserved)
            => usernames = this.server.Register(connectorUsage, publicServer, publicBackupServer, server, backupServer,
                user, password, authenticationMode, runAsCtiMaster == 1);

        public void ReleaseUserEx() => server.Release();
        public void ChangePbxPassword(string oldPassword, string newPassword) => server.ChangePassword(oldPassword, newPassword);
        public void DispSetNumberOfLines(int numberOfLines) => server.SetNumberOfLines(numberOfLines);

        public object DispGetLine(int lineIndex) => server.GetLine(lineIndex);
        public void PubGetNumberOfLines(out int pNumberOfLines) => pNumberOfLines = server.Lines.Count;
        public void PubGetLine(int iLineNumber, out IClientLinePub ppIClientLinePub) => ppIClientLinePub = server.GetLine(iLineNumber);
        public void PubConvertNumber(uint Style, string NumberFrom, out string pNumberTo) => pNumberTo = server.ConvertNumber((int)Style, NumberFrom);
        public void ConvertNumber(int style, string numberFrom, out string numberTo) => numberTo = server.ConvertNumber(style, numberFrom);

        public void SimpleDial(string number, int lineIndex) => server.Dial(number, lineIndex);
        public void VoicemailRemoteInquiry() => server.RemoteInquiry();
        public void JoinAllToConference(int reserved) => server.JoinAllToConference();

        public void GetNamekeyStateEx(int entityIndex, out CLMgrNameKeyStates state, out CLMgrQualifiedEntityID entityId)
            => server.GetNameKeyState(entityIndex, out state, out entityId);

        // Audio: modes are numbered as the client's audio modes (0 handset, 1 headset, 2 handsfree).
        public object DispAudioMode { get => server.CurrentAudioMode; set => server.SetAudioMode(Convert.ToInt32(value)); }
        public int DispDefaultAudioMode { get => server.Config.DefaultAudioMode; set => server.SetDefaultAudioMode(value); }
        public int DispHandsetAvailable => server.HandsetAvailable ? 1 : 0;
        public int DispHeadsetAvailable => server.HeadsetAvailable ? 1 : 0;
        public int DispHandsfreeAvailable => server.HandsfreeAvailable ? 1 : 0;
        public void GetAudioMode(out int audioModeCode) => audioModeCode = server.AudioModeCode;
        public int get_DispVolume(int audioMode) => server.GetVolume(audioMode);
        public void set_DispVolume(int audioMode, int volumeInPercent) => server.SetVolume(audioMode, volumeInPercent);
        public void GetWaveDevicesStates(out int microphoneEnabled, out int speakerEnabled) => server.GetWaveDevices(out microphoneEnabled, out speakerEnabled);
        public void SwitchWaveDevices(int microphoneEnabled, int speakerEnabled) => server.SwitchWaveDevices(microphoneEnabled, speakerEnabled);

        // CTI pairing with a controlled phone and CSTA monitoring of a device.
        public void GetCtiPairingState(out uint state) => state = (uint)server.CtiPairingState;
        /// <summary>
        /// The mode argument is ignored in this stub. Pairing needs a login and a controlled
        /// number, and moves the state from 0 to 1 only when no pairing is running.
        /// </summary>
        public void StartCtiPairing(uint mode) => server.StartCtiPairing();
        public void CancelCtiPairing() => server.CancelCtiPairing();
        public void ReleaseCtiPairing() => server.ReleaseCtiPairing();
        public void SaveCtiSettings() => server.SaveCtiSettings();
        public void SaveCtiPairing(string deviceId) => server.CtiPairingDevice = deviceId;

        public void get_DispCtiSettings(out string controlledNumber, out int enableDeliveryTo3Pcc, out int useAutopairing,
            out int dissociateActiveCall, out int dissociateHeldCall, out int dissociateConnectedCall,
            out int slaveBehaviorOnHold, out int enableAutoAnswer)
        {
            StandInCtiSettings s = server.Cti;
            controlledNumber = s.ControlledNumber;
            enableDeliveryTo3Pcc = s.EnableDeliveryTo3Pcc;
            useAutopairing = s.UseAutopairing;
            dissociateActiveCall = s.DissociateActiveCall;
            dissociateHeldCall = s.DissociateHeldCall;
            dissociateConnectedCall = s.DissociateConnectedCall;
            slaveBehaviorOnHold = s.SlaveBehaviorOnHold;
            enableAutoAnswer = s.EnableAutoAnswer;
        }

        public void put_DispCtiSettings(string controlledNumber, int enableDeliveryTo3Pcc, int useAutopairing)
            => server.PutCtiSettings(controlledNumber, enableDeliveryTo3Pcc, useAutopairing);

        public void StartCstaSession() => server.CstaSessionStarted = true;
        public void StopCstaSession() => server.StopCstaSession();
        public void StartCstaMonitor(string deviceId) => server.StartCstaMonitor(deviceId);
        public void StopCstaMonitor() => server.StopCstaMonitor();
        public int IsCstaMonitorStarted() => server.CstaMonitorDevice != null ? 1 : 0;
        public void SaveCstaPairing(string deviceId) => server.CstaPairing = deviceId;
        public string GetCstaPairing() => server.CstaPairing ?? string.Empty;
        public void CstaPhonePairingList(out object deviceNames, out object deviceIds) => server.CstaDeviceList(out deviceNames, out deviceIds);
    }
}

namespace IpPbx.CLMgrLib.StandIn
{
    /// <summary>Line states with the line manager's numbers (the client's LineState enum mirrors them).</summary>
    public enum StandInLineState
    {
        Inactive = 0, HookOffInternal = 1, HookOffExternal = 2, Ringing = 3, Dialing = 4, Alerting = 5, Knocking = 6,
        Busy = 7, Active = 8, OnHold = 9, ConferenceActive = 10, ConferenceOnHold = 11, Terminated = 12,
        Transferring = 13, Disabled = 14
    }

    /// <summary>Message codes the line manager sends (the client's Message enum mirrors them).</summary>
    public static class StandInMessage
    {
        public const int UserDataChanged = 3, ServerDown = 5, ServerUp = 6, WaveDeviceChanged = 7,
            NameKeyStateChanged = 9, NumberOfLinesChanged = 10, ClientShutDownRequest = 11, PowerSuspend = 12,
            PowerResume = 13, CtiPairingStateChanged = 20, VolumeChanged = 24, AudioModeChanged = 25,
            LineDetailsChanged = 2, LineStateChangedEx = 28, SipRegistrationStateChanged = 30,
            ClientRegisterRequest = 44, CtiDeviceListChanged = 45;

        /// <summary>Bits of the UserDataChanged parameter.</summary>
        public const int UserDataConfig = 1, UserDataRights = 2, UserDataRedialList = 16, UserDataCallList = 32,
            UserDataManualPresence = 0x4000;

        /// <summary>Parameter of NameKeyStateChanged for the user's own key.</summary>
        public const int OwnNameKey = -2;
    }

    /// <summary>Disconnect reasons with the line manager's numbers (the client's DisconnectReason mirrors them).</summary>
    public static class StandInDiscReason
    {
        public const int Disconnected = 0, Busy = 1, Transferred = 4, JoinedConference = 5, CallDiverted = 11;
    }

    public class StandInUser
    {
        public string Name;
        public string Password;
        public string Extension;
        public string WindowsAccount;
        public int UserId;
        /// <summary>Name-key state as other users see it (for users other than the logged-in one).</summary>
        public CLMgrNameKeyStates State = CLMgrNameKeyStates.CLMGR_NK_ABSENT;
    }

    public class StandInCtiSettings
    {
        public string ControlledNumber = string.Empty;
        public int EnableDeliveryTo3Pcc, UseAutopairing, DissociateActiveCall, DissociateHeldCall,
            DissociateConnectedCall, SlaveBehaviorOnHold, EnableAutoAnswer;

        public StandInCtiSettings Copy() => (StandInCtiSettings)MemberwiseClone();
    }

    /// <summary>One line: its state and the call on it.</summary>
    public class ClientLineClass : ClientLine, IClientLinePub3
    {
        private static readonly DateTime NoConnection = new DateTime(1899, 12, 30);
        private readonly StandInLineMgrServer server;

        internal ClientLineClass(StandInLineMgrServer server, int index)
        {
            this.server = server;
            Index = index;
            Clear();
        }

        public int Index { get; }
        public StandInLineState State { get; internal set; }
        public string PeerNumber { get; internal set; }
        public string PeerName { get; internal set; }
        public int PeerSiteId { get; internal set; }
        public int PeerUserId { get; internal set; }
        public string AcknowledgedDialstring { get; internal set; }
        public DateTime ConnectionStartTime { get; internal set; }
        public int DiscReason { get; internal set; }
        public int EncryptionMode { get; set; }
        public bool IsOutgoing { get; internal set; }
        public bool IsInternal { get; internal set; }
        public int ConferenceParticipants { get; internal set; }
        /// <summary>Digits sent as DTMF during the connection.</summary>
        public StringBuilder DtmfSent { get; } = new StringBuilder();
        /// <summary>Where the call was forwarded or transferred to.</summary>
        public string HandedTo { get; internal set; }

        internal bool HasCall => State != StandInLineState.Inactive && State != StandInLineState.Disabled
                                 && State != StandInLineState.HookOffInternal;

        internal void Clear()
        {
            State = StandInLineState.Inactive;
            PeerNumber = PeerName = AcknowledgedDialstring = string.Empty;
            PeerSiteId = PeerUserId = ConferenceParticipants = 0;
            ConnectionStartTime = NoConnection;
            IsOutgoing = IsInternal = false;
            DtmfSent.Clear();
        }

        public string DispPeerNumber => PeerNumber;
        public string DispPeerName => PeerName;
        public int DispPeerSiteId => PeerSiteId;
        public int DispPeerUserId => PeerUserId;
        public string DispAcknowledgedDialstring => AcknowledgedDialstring;
        public DateTime DispConnectionStartTime => ConnectionStartTime;
        public int DispDiscReason => DiscReason;
        public int DispCurrentEncryptionMode => EncryptionMode;
        public void DispActivate() => server.Activate(this);
        public void DispHold() => server.Hold(this);
        public void DispHookOff() => server.HookOff(this);
        public void DispHookOn() => server.HookOn(this);
        public void DispForwardCall(string number) => server.Forward(this, number);
        public void DispDial(string digits) => server.DialOnLine(this, digits);
        public void DispTransferCall(ClientLine line) => server.Transfer(this, (ClientLineClass)line);

        public void PubGetState(out int piState) => piState = (int)State;

        public void PubGetDetails(out PubCLMgrLineDetails pDetails)
        {
            pDetails = new PubCLMgrLineDetails
            {
                m_sAcknowledgedDialstring = AcknowledgedDialstring, m_sPeerNumber = PeerNumber, m_sPeerName = PeerName,
                m_bIsOutgoing = IsOutgoing ? 1 : 0, m_bIsInternalCall = IsInternal ? 1 : 0, m_DiscReason = DiscReason,
                m_iNuberOfConferenceParticipants = ConferenceParticipants
            };
        }

        public void PubGetDetailsEx2(ref PubCLMgrLineDetailsEx2 pDetails)
        {
            pDetails.m_sAcknowledgedDialstring = AcknowledgedDialstring;
            pDetails.m_sPeerNumber = PeerNumber;
            pDetails.m_sPeerName = PeerName;
            pDetails.m_bIsOutgoing = IsOutgoing ? 1 : 0;
            pDetails.m_bIsInternalCall = IsInternal ? 1 : 0;
            pDetails.m_iPeerSiteID = PeerSiteId;
            pDetails.m_iPeerUserID = PeerUserId;
        }
    }

    /// <summary>The logged-in user's configuration; a change of a user-data value notifies UserDataChanged.</summary>
    public class ClientConfigClass : IClientConfig
    {
        private readonly StandInLineMgrServer server;
        private int defaultFwd, secondaryCallEnabled, suppressOwnNumber, newVoicemails;

        internal ClientConfigClass(StandInLineMgrServer server) => this.server = server;

        public int DefaultAudioMode { get; internal set; }
        public int DefaultCheckVoicemail { get; set; }
        public string LastErrorMessage { get; internal set; } = string.Empty;
        public string EmailClient { get; set; } = string.Empty;
        public int PasswordPolicyEnabled { get; set; }
        public int DialHotKey { get; set; }
        public int DialHotKeyModifiers { get; set; }

        public int DefaultFwd { get => defaultFwd; set => Change(ref defaultFwd, value); }
        public int SecondaryCallEnabled { get => secondaryCallEnabled; set => Change(ref secondaryCallEnabled, value); }
        public int SuppressOwnNumber { get => suppressOwnNumber; set => Change(ref suppressOwnNumber, value); }
        public int NumberOfNewVoicemails { get => newVoicemails; set => Change(ref newVoicemails, value); }

        public int VoiceMailSent
        {
            get => newVoicemails > 0 ? 1 : 0;
            set { if (value == 0) NumberOfNewVoicemails = 0; }
        }

        public void SetRichPresenceStatus(int busy, int away, string text) => server.SetManualPresence(busy != 0, away != 0, text);

        private void Change(ref int field, int value)
        {
            if (field == value) return;
            field = value;
            server.Notify(StandInMessage.UserDataChanged, StandInMessage.UserDataConfig);
        }
    }

    /// <summary>The one in-memory line manager all ClientLineMgrClass objects reach.</summary>
    public class StandInLineMgrServer
    {
        private static StandInLineMgrServer current = new StandInLineMgrServer();
        private readonly List<IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler> subscribers =
            new List<IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler>();
        private readonly object sync = new object();
        private CLMgrNameKeyStates ownState = CLMgrNameKeyStates.CLMGR_NK_ABSENT;
        private bool manualBusy, manualAway;
        private readonly int[] volumes = { 50, 50, 50 };
        private bool usingDefaultAudioMode = true;
        private int audioMode;
        private int microphone = 1, speaker = 1;

        public StandInLineMgrServer()
        {
            Config = new ClientConfigClass(this);
        }

        /// <summary>The running line manager that new ClientLineMgrClass objects reach.</summary>
        public static StandInLineMgrServer Current => current;

        /// <summary>Starts a fresh line manager (new ClientLineMgrClass objects reach it).</summary>
        public static StandInLineMgrServer Restart() => current = new StandInLineMgrServer();

        /// <summary>The PBX server this line manager can reach (and its backup).</summary>
        public string ServerName { get; set; } = "localhost";
        /// <summary>The Windows account a trusted login runs as.</summary>
        public string WindowsAccount { get; set; } = Environment.UserName;
        public string CountryCode { get; set; } = "49";
        public string AreaCode { get; set; } = "30";
        /// <summary>The PBX's public number in front of the internal extensions.</summary>
        public string BaseNumber { get; set; } = "1234";
        public string PublicAccessPrefix { get; set; } = "0";
        public bool HandsetAvailable { get; set; } = true;
        public bool HeadsetAvailable { get; set; }
        public bool HandsfreeAvailable { get; set; } = true;

        public List<StandInUser> Users { get; } = new List<StandInUser>();
        /// <summary>The users on the name keys, by entity index.</summary>
        public List<StandInUser> NameKeys { get; } = new List<StandInUser>();
        public List<ClientLineClass> Lines { get; } = new List<ClientLineClass>();
        public List<string> RedialList { get; } = new List<string>();
        public List<string> CallList { get; } = new List<string>();
        public List<Tuple<string, string>> CstaDevices { get; } = new List<Tuple<string, string>>();
        public ClientConfigClass Config { get; }

        public bool IsLoggedIn { get; private set; }
        public bool LoggedInAsCtiMaster { get; private set; }
        public string CurrentUser { get; private set; } = string.Empty;
        public string CurrentServer { get; private set; } = string.Empty;
        public string CloudConnectorServer { get; private set; } = string.Empty;
        public string DeviceSessionID { get; private set; } = string.Empty;
        public string PresenceText { get; private set; }

        public StandInCtiSettings Cti { get; private set; } = new StandInCtiSettings();
        public StandInCtiSettings SavedCti { get; private set; }
        public int CtiPairingState { get; private set; }
        public string CtiPairingDevice { get; set; }
        public bool CstaSessionStarted { get; set; }
        public string CstaMonitorDevice { get; private set; }
        public string CstaPairing { get; set; }

        public StandInUser AddUser(string name, string password, string extension, string windowsAccount = null)
        {
            var user = new StandInUser { Name = name, Password = password, Extension = extension,
                WindowsAccount = windowsAccount, UserId = Users.Count + 1 };
            Users.Add(user);
            return user;
        }

        internal void Subscribe(IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler handler)
        {
            lock (sync) subscribers.Add(handler);
        }

        internal void Unsubscribe(IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler handler)
        {
            lock (sync) subscribers.Remove(handler);
        }

        public int SubscriberCount { get { lock (sync) return subscribers.Count; } }

        /// <summary>Sends a notification to every subscriber.</summary>
        public void Notify(int msg, int param)
        {
            IClientLineMgrEventsDisp_DispOnLineMgrNotificationEventHandler[] targets;
            lock (sync) targets = subscribers.ToArray();
            foreach (var handler in targets) handler(msg, param);
        }

        private static COMException Fail(string message) => new COMException(message, unchecked((int)0x80004005));

        private StandInUser User => Users.FirstOrDefault(u => u.Name == CurrentUser);

        // ---- login ----

        /// <summary>
        /// Mode 1 checks user name and password; mode 2 (trusted) finds the users assigned to the Windows account:
        /// without a user name, one user logs in and several come back as a list (nobody logs in).
        /// </summary>
        internal string Register(int connectorUsage, string publicServer, string publicBackupServer, string server,
            string backupServer, string user, string password, int authenticationMode, bool ctiMaster)
        {
            // server and backupServer may each list several names separated by commas. The first
            // trimmed entry equal to ServerName, ignoring case, becomes CurrentServer. Example:
            // "pbx1, localhost" with ServerName "localhost" reaches "localhost". With no match the
            // login throws before any user is checked.
            string reached = new[] { server, backupServer }.Where(s => !string.IsNullOrEmpty(s))
                .SelectMany(s => s.Split(',')).Select(s => s.Trim())
                .FirstOrDefault(s => string.Equals(s, ServerName, StringComparison.OrdinalIgnoreCase));
            if (reached == null)
            {
                Config.LastErrorMessage = "Server not reachable: " + server;
                throw new COMException(Config.LastErrorMessage, unchecked((int)0x800706BA));
            }

            StandInUser found;
            if (authenticationMode == 2)
            {
                var assigned = Users.Where(u => string.Equals(u.WindowsAccount, WindowsAccount, StringComparison.OrdinalIgnoreCase)).ToList();
                // Two or more users on the Windows account with no user name give back their
                // names, and nobody logs in. With exactly one, that user logs in. A given user
                // name must be one of the assigned users.
                if (string.IsNullOrEmpty(user) && assigned.Count > 1)
                    return string.Join(Environment.NewLine, assigned.Select(u => u.Name));
                found = string.IsNullOrEmpty(user) ? assigned.FirstOrDefault() : assigned.FirstOrDefault(u => u.Name == user);
                if (found == null)
                {
                    Config.LastErrorMessage = "No user is assigned to the Windows account " + WindowsAccount;
                    throw new UnauthorizedAccessException(Config.LastErrorMessage);
                }
            }
            else
            {
                found = Users.FirstOrDefault(u => string.Equals(u.Name, user, StringComparison.OrdinalIgnoreCase));
                // The user name is matched ignoring case, but the password must match exactly. A
                // null password counts as empty.
                if (found == null || found.Password != (password ?? string.Empty))
                {
                    Config.LastErrorMessage = "Wrong user name or password";
                    throw new UnauthorizedAccessException(Config.LastErrorMessage);
                }
            }

            IsLoggedIn = true;
            CurrentUser = found.Name;
            CurrentServer = reached;
            LoggedInAsCtiMaster = ctiMaster;
            CloudConnectorServer = connectorUsage == 1 ? (publicServer ?? string.Empty) : string.Empty;
            DeviceSessionID = Guid.NewGuid().ToString();
            Config.LastErrorMessage = string.Empty;
            Notify(StandInMessage.SipRegistrationStateChanged, 0);
            UpdateOwnState();
            return null;
        }

        /// <summary>Another client (the phone program) logs the user in through this line manager.</summary>
        public void LoginFromOtherClient(string user)
        {
            StandInUser found = Users.First(u => u.Name == user);
            IsLoggedIn = true;
            CurrentUser = found.Name;
            CurrentServer = ServerName;
            DeviceSessionID = Guid.NewGuid().ToString();
            Notify(StandInMessage.ClientRegisterRequest, 0);
            UpdateOwnState();
        }

        internal void Release()
        {
            // Every line that is not Inactive is ended with reason Disconnected before logout.
            // Ended calls therefore reach the redial or call list, and the own name-key state
            // drops to absent.
            foreach (ClientLineClass line in Lines.Where(l => l.State != StandInLineState.Inactive).ToList()) EndCall(line, StandInDiscReason.Disconnected);
            IsLoggedIn = false;
            LoggedInAsCtiMaster = false;
            CurrentUser = CurrentServer = DeviceSessionID = CloudConnectorServer = string.Empty;
            UpdateOwnState();
        }

        internal void ChangePassword(string oldPassword, string newPassword)
        {
            StandInUser user = User ?? throw Fail("Not logged in");
            if (user.Password != oldPassword) throw new UnauthorizedAccessException("The old password is wrong");
            if (Config.PasswordPolicyEnabled != 0 && (newPassword ?? string.Empty).Length < 8)
                throw Fail("The new password does not meet the password policy");
            user.Password = newPassword ?? string.Empty;
        }

        public void ServerDown() => Notify(StandInMessage.ServerDown, 0);
        public void ServerUp() => Notify(StandInMessage.ServerUp, 0);
        public void Suspend() => Notify(StandInMessage.PowerSuspend, 0);
        public void Resume() => Notify(StandInMessage.PowerResume, 0);
        public void ShutDownRequest() => Notify(StandInMessage.ClientShutDownRequest, 0);

        // ---- lines and calls ----

        internal void SetNumberOfLines(int count)
        {
            while (Lines.Count < count) Lines.Add(new ClientLineClass(this, Lines.Count));
            while (Lines.Count > count && !Lines[Lines.Count - 1].HasCall) Lines.RemoveAt(Lines.Count - 1);
            // Shrinking removes only trailing lines without a call, so the count can stay above
            // the request. Example: four lines with a call on index 3 stay four after
            // SetNumberOfLines(2). The notification carries the resulting count.
            Notify(StandInMessage.NumberOfLinesChanged, Lines.Count);
        }

        internal ClientLineClass GetLine(int index) => index >= 0 && index < Lines.Count ? Lines[index] : null;

        private void SetState(ClientLineClass line, StandInLineState state)
        {
            line.State = state;
            Notify(StandInMessage.LineStateChangedEx, ((int)state << 8) | line.Index);
            UpdateOwnState();
        }

        private void RequireLogin()
        {
            if (!IsLoggedIn) throw Fail("Not logged in");
        }

        /// <summary>A connected call on another line goes on hold, as on a phone with several lines.</summary>
        private void HoldOthers(ClientLineClass line)
        {
            foreach (ClientLineClass other in Lines.Where(l => l != line && l.State == StandInLineState.Active).ToList())
                SetState(other, StandInLineState.OnHold);
            foreach (ClientLineClass other in Lines.Where(l => l != line && l.State == StandInLineState.ConferenceActive).ToList())
                SetState(other, StandInLineState.ConferenceOnHold);
        }

        private ClientLineClass FreeLine() =>
            Lines.FirstOrDefault(l => l.State == StandInLineState.Inactive) ?? throw Fail("No free line");

        internal void Dial(string number, int lineIndex)
        {
            RequireLogin();
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentException("No number to dial");
            ClientLineClass line = lineIndex >= 0 ? GetLine(lineIndex) ?? throw Fail("No such line")
                : Lines.FirstOrDefault(l => l.State == StandInLineState.HookOffInternal) ?? FreeLine();
            DialOnLine(line, number);
        }

        internal void DialOnLine(ClientLineClass line, string digits)
        {
            // On a connected or conference line, the digits are only recorded as DTMF. A new call
            // needs an Inactive or off-hook line.
            switch (line.State)
            {
                case StandInLineState.Active:
                case StandInLineState.ConferenceActive:
                    line.DtmfSent.Append(digits);
                    return;
                case StandInLineState.Inactive:
                case StandInLineState.HookOffInternal:
                    break;
                default:
                    throw Fail("The line cannot dial in state " + line.State);
            }

            HoldOthers(line);
            line.Clear();
            line.IsOutgoing = true;
            line.PeerNumber = line.AcknowledgedDialstring = digits;
            StandInUser callee = Users.FirstOrDefault(u => u.Extension == digits);
            if (callee != null)
            {
                line.IsInternal = true;
                line.PeerName = callee.Name;
                line.PeerUserId = callee.UserId;
                line.PeerSiteId = 1;
            }

            SetState(line, StandInLineState.Dialing);
            Notify(StandInMessage.LineDetailsChanged, line.Index);
            // An internal callee whose name-key state is DND makes the call end up Busy. Any other
            // callee leaves it Alerting until the host calls RemoteAnswers.
            if (callee != null && callee.State == CLMgrNameKeyStates.CLMGR_NK_DND)
            {
                line.DiscReason = StandInDiscReason.Busy;
                SetState(line, StandInLineState.Busy);
                return;
            }

            SetState(line, StandInLineState.Alerting);
        }

        internal void RemoteInquiry()
        {
            RequireLogin();
            ClientLineClass line = FreeLine();
            HoldOthers(line);
            line.Clear();
            line.IsOutgoing = line.IsInternal = true;
            line.PeerName = "Voicemail";
            line.PeerNumber = User?.Extension ?? string.Empty;
            SetState(line, StandInLineState.Dialing);
            Connect(line);
            SetState(line, StandInLineState.Active);
        }

        /// <summary>A call comes in on the first free line; returns the line index.</summary>
        public int IncomingCall(string number, string name)
        {
            ClientLineClass line = FreeLine();
            line.Clear();
            line.PeerNumber = number;
            line.PeerName = name ?? string.Empty;
            StandInUser caller = Users.FirstOrDefault(u => u.Extension == number);
            line.IsInternal = caller != null;
            line.PeerUserId = caller?.UserId ?? 0;
            line.PeerSiteId = caller != null ? 1 : 0;
            SetState(line, StandInLineState.Ringing);
            return line.Index;
        }

        /// <summary>The called party answers an outgoing call.</summary>
        public void RemoteAnswers(int lineIndex)
        {
            ClientLineClass line = Lines[lineIndex];
            if (line.State != StandInLineState.Alerting) throw Fail("Line " + lineIndex + " is not alerting");
            Connect(line);
            SetState(line, StandInLineState.Active);
        }

        private void Connect(ClientLineClass line)
        {
            line.ConnectionStartTime = DateTime.Now;
            Notify(StandInMessage.LineDetailsChanged, line.Index);
        }

        /// <summary>The other party hangs up.</summary>
        public void RemoteHangsUp(int lineIndex) => EndCall(Lines[lineIndex], StandInDiscReason.Disconnected);

        private void EndCall(ClientLineClass line, int discReason)
        {
            // Only a line that had a call goes through Terminated and is logged: outgoing calls to
            // RedialList, incoming calls to CallList. An idle or off-hook line is just reset.
            bool hadCall = line.HasCall;
            line.DiscReason = discReason;
            if (hadCall)
            {
                Notify(StandInMessage.LineDetailsChanged, line.Index);
                SetState(line, StandInLineState.Terminated);
                if (line.IsOutgoing)
                {
                    RedialList.Add(line.PeerNumber);
                    Notify(StandInMessage.UserDataChanged, StandInMessage.UserDataRedialList);
                }
                else
                {
                    CallList.Add(line.PeerNumber);
                    Notify(StandInMessage.UserDataChanged, StandInMessage.UserDataCallList);
                }
            }

            // Clear resets neither DiscReason nor HandedTo, so both can still be read after the
            // line is free again.
            line.Clear();
            SetState(line, StandInLineState.Inactive);
        }

        internal void HookOff(ClientLineClass line)
        {
            RequireLogin();
            switch (line.State)
            {
                case StandInLineState.Ringing:
                    HoldOthers(line);
                    Connect(line);
                    SetState(line, StandInLineState.Active);
                    break;
                case StandInLineState.Inactive:
                    HoldOthers(line);
                    SetState(line, StandInLineState.HookOffInternal);
                    break;
            }
        }

        internal void HookOn(ClientLineClass line)
        {
            if (line.State != StandInLineState.Inactive) EndCall(line, StandInDiscReason.Disconnected);
        }

        internal void Hold(ClientLineClass line)
        {
            if (line.State == StandInLineState.Active) SetState(line, StandInLineState.OnHold);
            else if (line.State == StandInLineState.ConferenceActive) SetState(line, StandInLineState.ConferenceOnHold);
            else throw Fail("Only a connected call can be held");
        }

        internal void Activate(ClientLineClass line)
        {
            StandInLineState next;
            switch (line.State)
            {
                case StandInLineState.OnHold: next = StandInLineState.Active; break;
                case StandInLineState.ConferenceOnHold: next = StandInLineState.ConferenceActive; break;
                case StandInLineState.Ringing: next = StandInLineState.Active; Connect(line); break;
                case StandInLineState.Active:
                case StandInLineState.ConferenceActive: return;
                default: throw Fail("The line has no call to activate");
            }

            HoldOthers(line);
            SetState(line, next);
        }

        internal void Forward(ClientLineClass line, string number)
        {
            if (line.State != StandInLineState.Ringing) throw Fail("Only a ringing call can be forwarded");
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentException("No forwarding destination");
            line.HandedTo = number;
            EndCall(line, StandInDiscReason.CallDiverted);
        }

        /// <summary>Connects the parties of two lines with each other; both lines become free.</summary>
        internal void Transfer(ClientLineClass line, ClientLineClass target)
        {
            if (line == target || !IsConnectedOrHeld(line) || !(IsConnectedOrHeld(target) || target.State == StandInLineState.Alerting))
                throw Fail("A transfer needs two calls");
            line.HandedTo = target.PeerNumber;
            target.HandedTo = line.PeerNumber;
            EndCall(line, StandInDiscReason.Transferred);
            EndCall(target, StandInDiscReason.Transferred);
        }

        private static bool IsConnectedOrHeld(ClientLineClass line) =>
            line.State == StandInLineState.Active || line.State == StandInLineState.OnHold;

        /// <summary>Joins all connected and held calls into a conference on the first of their lines.</summary>
        internal void JoinAllToConference()
        {
            List<ClientLineClass> calls = Lines.Where(IsConnectedOrHeld).ToList();
            if (calls.Count < 2) throw Fail("A conference needs at least two calls");
            ClientLineClass conference = calls[0];
            foreach (ClientLineClass other in calls.Skip(1)) EndCall(other, StandInDiscReason.JoinedConference);
            // The own user counts as a participant. Example: three joined calls give 4
            // participants.
            conference.ConferenceParticipants = calls.Count + 1;
            conference.PeerName = "Conference";
            conference.PeerNumber = conference.AcknowledgedDialstring = string.Empty;
            SetState(conference, StandInLineState.ConferenceActive);
            Notify(StandInMessage.LineDetailsChanged, conference.Index);
        }

        /// <summary>
        /// Style 0 (full) and 3 (full public): as given. Style 1 (plain): the digits (and a leading +).
        /// Style 2 (canonical): "+CC (AREA) NUMBER" from an international, national, local or internal number.
        /// </summary>
        internal string ConvertNumber(int style, string number)
        {
            string text = (number ?? string.Empty).Trim();
            string digits = new string(text.Where(char.IsDigit).ToArray());
            bool plus = text.StartsWith("+");
            switch (style)
            {
                case 1: return (plus ? "+" : string.Empty) + digits;
                case 2:
                    // Examples with the default codes: "123" gives "+49 (30) 1234 123", "030 555"
                    // gives "+49 30555", and "0044 20" gives "+4420".
                    if (digits.Length == 0) return string.Empty;
                    if (plus) return "+" + digits;
                    if (digits.StartsWith("00")) return "+" + digits.Substring(2);
                    if (digits.StartsWith("0")) return "+" + CountryCode + " " + digits.Substring(1);
                    if (digits.Length <= 4) return "+" + CountryCode + " (" + AreaCode + ") " + BaseNumber + " " + digits;
                    return "+" + CountryCode + " (" + AreaCode + ") " + digits;
                default: return text;
            }
        }

        // ---- presence ----

        private void UpdateOwnState()
        {
            // Priority: absent when logged out, busy when any line has a call, DND for manual
            // busy, then away, else free. It notifies only when the state changes.
            CLMgrNameKeyStates state = !IsLoggedIn ? CLMgrNameKeyStates.CLMGR_NK_ABSENT
                : Lines.Any(l => l.HasCall) ? CLMgrNameKeyStates.CLMGR_NK_BUSY
                : manualBusy ? CLMgrNameKeyStates.CLMGR_NK_DND
                : manualAway ? CLMgrNameKeyStates.CLMGR_NK_AWAY
                : CLMgrNameKeyStates.CLMGR_NK_FREE;
            if (state == ownState) return;
            ownState = state;
            Notify(StandInMessage.NameKeyStateChanged, StandInMessage.OwnNameKey);
        }

        internal void SetManualPresence(bool busy, bool away, string text)
        {
            manualBusy = busy;
            manualAway = away;
            PresenceText = text;
            Notify(StandInMessage.UserDataChanged, StandInMessage.UserDataManualPresence);
            UpdateOwnState();
        }

        internal void GetNameKeyState(int entityIndex, out CLMgrNameKeyStates state, out CLMgrQualifiedEntityID entityId)
        {
            // Index -1 is the logged-in user, whose state comes from ownState. Other indexes must
            // be valid positions in NameKeys.
            StandInUser user = entityIndex == -1 ? User : entityIndex >= 0 && entityIndex < NameKeys.Count ? NameKeys[entityIndex] : null;
            if (entityIndex != -1 && user == null) throw new ArgumentOutOfRangeException(nameof(entityIndex));
            state = entityIndex == -1 ? ownState : user.State;
            entityId = new CLMgrQualifiedEntityID { m_iSiteID = user != null ? 1 : 0, m_iEntityID = user?.UserId ?? 0 };
        }

        // ---- audio ----

        private static int ModeCode(int mode) => mode == 0 ? 2 : mode == 1 ? 1 : 3;

        private bool IsAvailable(int mode) => mode == 0 ? HandsetAvailable : mode == 1 ? HeadsetAvailable : mode == 2 && HandsfreeAvailable;

        /// <summary>
        /// Until SetAudioMode is called, or again after UseDefaultAudioMode, the configured default
        /// mode is the one in use.
        /// </summary>
        private int EffectiveAudioMode => usingDefaultAudioMode ? Config.DefaultAudioMode : audioMode;

        internal object CurrentAudioMode => EffectiveAudioMode;

        /// <summary>0 while the default mode is in use, else 1 headset, 2 handset, 3 handsfree.</summary>
        internal int AudioModeCode => usingDefaultAudioMode ? 0 : ModeCode(audioMode);

        internal void SetAudioMode(int mode)
        {
            if (!IsAvailable(mode)) throw Fail("Audio mode " + mode + " is not available");
            audioMode = mode;
            usingDefaultAudioMode = false;
            Notify(StandInMessage.AudioModeChanged, ModeCode(mode));
        }

        internal void SetDefaultAudioMode(int mode)
        {
            if (!IsAvailable(mode)) throw Fail("Audio mode " + mode + " is not available");
            Config.DefaultAudioMode = mode;
        }

        /// <summary>Leaves the current mode for the default one.</summary>
        public void UseDefaultAudioMode()
        {
            usingDefaultAudioMode = true;
            Notify(StandInMessage.AudioModeChanged, 0);
        }

        internal int GetVolume(int mode) => mode >= 0 && mode < volumes.Length ? volumes[mode] : throw new ArgumentOutOfRangeException(nameof(mode));

        internal void SetVolume(int mode, int volume)
        {
            if (mode < 0 || mode >= volumes.Length || volume < 0 || volume > 100) throw new ArgumentOutOfRangeException(nameof(volume));
            volumes[mode] = volume;
            // VolumeChanged is sent only when the changed mode is the one currently in use.
            if (mode == EffectiveAudioMode) Notify(StandInMessage.VolumeChanged, volume);
        }

        internal void GetWaveDevices(out int microphoneEnabled, out int speakerEnabled)
        {
            microphoneEnabled = microphone;
            speakerEnabled = speaker;
        }

        internal void SwitchWaveDevices(int microphoneEnabled, int speakerEnabled)
        {
            microphone = microphoneEnabled;
            speaker = speakerEnabled;
            Notify(StandInMessage.WaveDeviceChanged, 0);
        }

        // ---- CTI pairing and CSTA ----

        internal void PutCtiSettings(string controlledNumber, int enableDeliveryTo3Pcc, int useAutopairing)
        {
            Cti.ControlledNumber = controlledNumber ?? string.Empty;
            Cti.EnableDeliveryTo3Pcc = enableDeliveryTo3Pcc;
            Cti.UseAutopairing = useAutopairing;
        }

        internal void SaveCtiSettings() => SavedCti = Cti.Copy();

        private void SetCtiPairingState(int state)
        {
            CtiPairingState = state;
            Notify(StandInMessage.CtiPairingStateChanged, state);
        }

        /// <summary>Pairing asks the controlled number's device; the state waits for its indication (1).</summary>
        internal void StartCtiPairing()
        {
            RequireLogin();
            if (string.IsNullOrEmpty(Cti.ControlledNumber)) throw Fail("No controlled number for CTI pairing");
            if (CtiPairingState != 0) throw Fail("A CTI pairing is already running");
            SetCtiPairingState(1);
        }

        /// <summary>The controlled device accepts the pairing: pairing (2), then paired as master (4).</summary>
        public void CtiDeviceAccepts()
        {
            if (CtiPairingState != 1) throw Fail("No CTI pairing waits for the device");
            SetCtiPairingState(2);
            SetCtiPairingState(4);
        }

        internal void CancelCtiPairing()
        {
            if (CtiPairingState == 1 || CtiPairingState == 2) SetCtiPairingState(0);
        }

        internal void ReleaseCtiPairing()
        {
            if (CtiPairingState == 4 || CtiPairingState == 5) SetCtiPairingState(0);
        }

        /// <summary>A CSTA device appears; several lines of one device have ids "root;x-ippbx-ext=ext".</summary>
        public void AddCstaDevice(string name, string id)
        {
            CstaDevices.Add(Tuple.Create(name, id));
            Notify(StandInMessage.CtiDeviceListChanged, CstaDevices.Count);
        }

        internal void CstaDeviceList(out object names, out object ids)
        {
            if (!CstaSessionStarted) throw Fail("No CSTA session");
            names = CstaDevices.Select(d => d.Item1).ToArray();
            ids = CstaDevices.Select(d => d.Item2).ToArray();
        }

        internal void StartCstaMonitor(string deviceId)
        {
            if (!CstaSessionStarted) throw Fail("No CSTA session");
            // A root id also matches its lines. Example: "dev1" accepts a listed
            // "dev1;x-ippbx-ext=12".
            if (!CstaDevices.Any(d => d.Item2 == deviceId || d.Item2.StartsWith(deviceId + ";")))
                throw Fail("Unknown CSTA device " + deviceId);
            CstaMonitorDevice = deviceId;
            Notify(StandInMessage.CtiPairingStateChanged, CtiPairingState);
        }

        internal void StopCstaMonitor()
        {
            if (CstaMonitorDevice == null) return;
            CstaMonitorDevice = null;
            Notify(StandInMessage.CtiPairingStateChanged, CtiPairingState);
        }

        internal void StopCstaSession()
        {
            StopCstaMonitor();
            CstaSessionStarted = false;
        }
    }
}
