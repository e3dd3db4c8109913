/*
 * Declares the contracts through which view models reach the audio, call, configuration, CTI,
 * login, navigation and notification managers, and the calls they hand out. Managers report
 * changes by raising events whose argument classes carry the new state, and view models then act
 * through the methods shown here. Several members of DisconnectReason, VoiceCallState and
 * VoicemailButtonAction line up with each other by value, so reordering or inserting members
 * changes numbers that other members and callers rely on. The remaining enums and LoginSettings
 * are small value types passed across these interfaces.
 */
using IpPbx.Client.ViewModel.POCOs;

namespace IpPbx.Client.ViewModel.Interfaces
{
    /// <summary>
    /// Members are numbered from 0, so Unknown is 5.
    /// </summary>
    public enum AudioMode
    {
        Handset,
        Headset,
        Handsfree,
        OpenListening,
        Ringing,
        Unknown
    }

    /// <summary>
    /// Unknown is -1 so that Disconnected starts at 0; each reason from Disconnected to
    /// SubstituteNumberDenied (0 to 20) has a TonesAvailable twin further down.
    /// </summary>
    public enum DisconnectReason
    {
        Unknown = -1,
        Disconnected,
        Busy,
        Rejected,
        Canceled,
        Transferred,
        JoinedConference,
        NoAnswer,
        TooLate,
        DirectCallImpossible,
        WrongNumber,
        Unreachable,
        CallDiverted,
        CallRoutingFailed,
        PermissionDenied,
        NetworkCongestion,
        NoChannelAvailable,
        NumberChanged,
        IncompatibleDestination,
        BadAddressFormat,
        SecurityNegotiationFailed,
        SubstituteNumberDenied,
        /// <summary>
        /// The TonesAvailable block starts at 21, so each twin is its base reason plus 21: Busy 1
        /// becomes BusyTonesAvailable 22. The offset only holds while both blocks keep the same
        /// order and length.
        /// </summary>
        DisconnectedTonesAvailable,
        BusyTonesAvailable,
        RejectedTonesAvailable,
        CancelledTonesAvailable,
        TransferredTonesAvailable,
        JoinedConferenceTonesAvailable,
        NoAnswerTonesAvailable,
        TooLateTonesAvailable,
        DirectCallImpossibleTonesAvailable,
        WrongNumberTonesAvailable,
        UnreachableTonesAvailable,
        CallDivertedTonesAvailable,
        CallRoutingFailedTonesAvailable,
        PermissionDeniedTonesAvailable,
        NetworkCongestionTonesAvailable,
        NoChannelAvailableTonesAvailable,
        NumberChangedTonesAvailable,
        IncompatibleDestinationTonesAvailable,
        BadAddressFormatTonesAvailable,
        SecurityNegotiationFailedTonesAvailable,
        SubstituteNumberDeniedTonesAvailable,
        /// <summary>
        /// Follows SubstituteNumberDeniedTonesAvailable (41), so its value is 42.
        /// </summary>
        WaitingForControlledDevice
    }

    /// <summary>
    /// Volumes are exchanged in percent and always per audio mode; AudioModeChanged reports mode
    /// and volume together.
    /// </summary>
    public interface IAudioMgr
    {
        event System.EventHandler<AudioModeChangedFromMgrEventArgs> AudioModeChanged;
        event System.EventHandler<WaveDeviceStateChangedFromMgrEventArgs> WaveDeviceStateChanged;
        AudioModeWithVolume GetAudioModeWithVolume();
        AvailableAudioModes GetAvailableAudioModes();
        int GetVolume(AudioMode audioMode);
        bool IsMicroEnabled();
        void SetRequiredAudioMode(AudioMode audioMode);
        void SetVolume(int volumeInPercent, AudioMode audioMode);
    }

    /// <summary>
    /// Dial and the call actions return bool for success; QueueCallForAssociation and
    /// RemoveQueuedCallForAssociation pair calls with a uriId, so removal must use the same uriId
    /// that was queued.
    /// </summary>
    public interface ICallMgr
    {
        event System.EventHandler<VoiceCallEventArgs> IncomingCallReceived;

        event System.EventHandler DialCstaHookOffInternal;
        /// <summary>
        /// Conference calls, just applied to Lync.
        /// </summary>
        /// <returns>Success.</returns>
        bool Conference();
        string ConvertNumber(string number);
        string ConvertNumberNationalFormat(string number, bool addPlap);
        /// <summary>
        /// Dial a contact or if null dial a generic Sip-Uri.
        /// </summary>
        bool Dial(string number, string uriId);

        void QueueCallForAssociation(string uriId, IVoiceCall call);
        IVoiceCall RemoveQueuedCallForAssociation(string uriId);
        bool ToggleMuteActive();
        void HoldAllCalls();
    }

    public interface IConfigMgr
    {
        VoicemailButtonAction GetVoicemailButtonAction();
        void SetVoicemailButtonAction(VoicemailButtonAction action);
    }

    /// <summary>
    /// CtiPairingStateChanged carries a CtiGatheredState, while CtiDeviceListChanged carries no
    /// data, so a handler has to read DeviceList itself. CtiUseEachTime, IsLoggedInAsCtiMaster and
    /// RunAsCtiMaster repeat members of ILoginMgr.
    /// </summary>
    public interface ICtiMgr
    {
        event System.EventHandler<CtiPairingStateChangedFromMgrEventArgs> CtiPairingStateChanged;
        event System.EventHandler<CtiDeviceListChangedFromMgrEventArgs> CtiDeviceListChanged;
        bool CtiUseEachTime { get; set; }
        Enums.CtiGatheredState CurrentCtiGatheredState { get; }
        bool IsLoggedInAsCtiMaster { get; }
        bool RunAsCtiMaster { get; set; }

        void StartCstaSession();
        void StopCstaSession();
        void StartCstaMonitor(string deviceId);
        void StopCstaMonitor();
        void RequestDeviceList();

        System.Collections.Generic.List<Device> DeviceList { get; }
        bool IsCstaMonitorStarted { get; }

        void CancelCtiPairing();
        Enums.CtiGatheredState GetCtiGatherState();
        Model.CtiSettings GetCtiSettings();
        void ReleaseCtiPairing();
        void SetCtiSettings(Model.CtiSettings ctiSettings);
        void StartCtiPairing(Model.CtiSettings ctiSettings);
        void SaveCstaPairing(string deviceId);
        string GetCstaPairing();
    }

    /// <summary>
    /// State walks the LoginMgrState values, and LoginStateChanged passes the new value in
    /// LoginStateArgs; RdpStateChanged does the same for RdpState.
    /// </summary>
    public interface ILoginMgr
    {
        event System.EventHandler<LoginStateArgs> LoginStateChanged;
        event System.EventHandler<RdpStateEventArgs> RdpStateChanged;
        bool CancelOrReleasePairing { get; set; }
        bool CtiUseEachTime { get; set; }
        bool IsLoggedInAsCtiMaster { get; }
        LoginSettings LoginSettings { get; }
        int NewVoicemailsCount { get; }
        bool RdpState { get; }
        bool RunAsCtiMaster { get; set; }
        bool StartedPairing { get; set; }
        string DeviceSessionID { get; }
        LoginMgrState State { get; }
        void ChangePassword();
        string GetCurrentUser();
        string GetEmailProgram();
        HotKeySettings GetHotKeySettings();
        void SetVoicemailRead();
        void Start();
        void Stop();
    }

    public interface INavigationHelper
    {
        void Close(object viewModel);
        void OnWindowClosed(object sender, System.EventArgs e);
        bool Show<T>();
        /// <summary>
        /// showAsDialog and ownerViewModel default to false and null, so a plain call shows an
        /// unowned window.
        /// </summary>
        bool Show<T>(object viewModel, bool showAsDialog = false, object ownerViewModel = null);
        bool ShowOrActivate<T>(object viewModel, bool showAsDialog = false, object ownerViewModel = null);
    }

    public interface INotificationMgr
    {
        /// <summary>
        /// Occurs, when incoming call entity is changed in db.
        /// Actual action could be: create | remove | update | conversate (move to redial).
        /// </summary>
        event System.EventHandler IncomingCallListChanged;
        /// <summary>
        /// Occurs, when redial call entity is changed in db.
        /// Actual action could be: create | remove | update.
        /// </summary>
        event System.EventHandler RedialListChanged;
        /// <summary>
        /// Occurs, when user is logged in and user configuration data is changed in Db.
        /// </summary>
        event System.EventHandler<UserConfigurationChangedFromMgrEventArgs> UserConfigurationChanged;
    }

    /// <summary>
    /// Each action method returns bool for success, and StateChanged passes the new VoiceCallState;
    /// DetailsChanged passes name, number, uri and photo.
    /// </summary>
    public interface IVoiceCall
    {
        event System.EventHandler<VoiceCallDetailsEventArgs> DetailsChanged;
        event System.EventHandler<VoiceCallStateEventArgs> StateChanged;
        event System.EventHandler VoiceCallRemoved;
        System.Nullable<System.DateTime> ConnectionStartTime { get; }
        DisconnectReason DisconnectReason { get; }
        string Name { get; set; }
        string Number { get; }
        VoiceCallState State { get; }
        string Email { get; }
        bool IsConference { get; set; }
        bool IsEncryptionEnabled { get; }
        bool IsRemoved { get; set; }
        bool IsOpenedWithoutSearch { get; set; }
        bool ForwardToNumber(string number);
        bool ForwardToVoicemail();
        bool HookOff();
        bool HookOn();
        bool SendDtmf(string character);
        bool ToggleHoldActive();
        bool Hold();
        bool TransferToCall(IVoiceCall call);
    }

    /// <summary>
    /// Values run 0 to 4 in the order a login proceeds, from Idle to LoggedIn.
    /// </summary>
    public enum LoginMgrState
    {
        Idle,
        CheckingPassword,
        LoggingInLineMgr,
        LoggingInRest,
        LoggedIn
    }

    /// <summary>
    /// Being a struct, LoginSettings is copied on assignment, but a copy still refers to the same
    /// SecureString for Password.
    /// </summary>
    public struct LoginSettings
    {
        public string BackupServer;
        public bool IsTrusted;
        public System.Security.SecureString Password;
        public string Server;
        public string Username;
    }

    /// <summary>
    /// Incoming to Terminated are numbered 0 to 8; the line below adds alias names for these.
    /// </summary>
    public enum VoiceCallState
    {
        Incoming,
        WaitingForControlledDev,
        Outgoing,
        Alerting,
        Active,
        ConferenceActive,
        Hold,
        ConferenceOnHold,
        Terminated,
        /// <summary>
        /// Each alias shares its target's value (Ringing is 0, CallEnded is 8), so a switch cannot
        /// list both names and ToString may return either name. ConnectionEstablished follows
        /// CallEnded and so is 9, and None is 10.
        /// </summary>
        Ringing = Incoming, Dialing = Outgoing, Talking = Active, Holding = Hold, HeldConference = ConferenceOnHold, PrimaryCallOnHold = ConferenceActive, HookOffInternal = WaitingForControlledDev, CallEnded = Terminated, ConnectionEstablished,
        None
    }

    /// <summary>
    /// CheckVoiceMail equals OpenEmailApplication (0) and DialVoicemailNumber equals RemoteInquiry
    /// (1), so stored values read the same under either name.
    /// </summary>
    public enum VoicemailButtonAction
    {
        OpenEmailApplication = 0,
        RemoteInquiry,
        CheckVoiceMail = OpenEmailApplication, DialVoicemailNumber = RemoteInquiry
    }
}
