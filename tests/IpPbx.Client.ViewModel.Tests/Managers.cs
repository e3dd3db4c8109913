/*
 * Stands in for every host manager a view model talks to, in one object that is also the voice
 * call it hands out. Calls that matter to a test append a text line to the shared Log, so a test
 * can assert what was called and in which order across managers; the rest return fixed values.
 * Public fields such as Mode, Volumes, Settings and OnShow set the starting state, and the Raise
 * methods fire manager events on demand, since nothing here raises them by itself.
 */
using System;
using System.Collections.Generic;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Model;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>The host program's managers, as the client hands them in; each records what it was asked.</summary>
    public class Managers : ICallMgr, IAudioMgr, ICtiMgr, ILoginMgr, INotificationMgr, INavigationHelper, IVoiceCall
    {
        /// <summary>
        /// One list serves all interfaces, so entries from different managers interleave in call
        /// order; no method here clears it, so a test starts from an empty log only with a fresh
        /// instance.
        /// </summary>
        public readonly List<string> Log = new List<string>();

        // ICallMgr: numbers are converted to the full form the server knows.
        public event EventHandler<VoiceCallEventArgs> IncomingCallReceived;
        public event EventHandler DialCstaHookOffInternal;
        public bool Conference() => true;
        /// <summary>
        /// Only a leading zero is replaced: "0123" becomes "+4930123", while "123" or "+49123" come
        /// back unchanged; an empty string is returned as is, and a null number throws on
        /// StartsWith.
        /// </summary>
        public string ConvertNumber(string number) => number.StartsWith("0") ? "+4930" + number.Substring(1) : number;
        public string ConvertNumberNationalFormat(string number, bool addPlap) => number;
        /// <summary>
        /// Logs the number as given, not passed through ConvertNumber, and always reports success;
        /// uriId is ignored.
        /// </summary>
        public bool Dial(string number, string uriId) { Log.Add("Dial " + number); return true; }
        public void QueueCallForAssociation(string uriId, IVoiceCall call) { }
        public IVoiceCall RemoveQueuedCallForAssociation(string uriId) => null;
        public bool ToggleMuteActive() => true;
        public void HoldAllCalls() { }

        // IAudioMgr
        public event EventHandler<AudioModeChangedFromMgrEventArgs> AudioModeChanged;
        public event EventHandler<WaveDeviceStateChangedFromMgrEventArgs> WaveDeviceStateChanged;
        public AudioMode Mode = AudioMode.Handset;
        /// <summary>
        /// Seeded for these three modes only; GetVolume and GetAudioModeWithVolume throw
        /// KeyNotFoundException for any other mode until SetVolume adds it.
        /// </summary>
        public Dictionary<AudioMode, int> Volumes = new Dictionary<AudioMode, int> { [AudioMode.Handset] = 50, [AudioMode.Headset] = 20, [AudioMode.Handsfree] = 80 };
        public AvailableAudioModes Available = new AvailableAudioModes { IsHandsetAvailable = true, IsHeadsetAvailable = false, IsHandsfreeAvailable = true };
        /// <summary>
        /// Pairs the current Mode with that mode's volume, so by default Handset at 50, and after
        /// SetRequiredAudioMode(Headset) Headset at 20.
        /// </summary>
        public AudioModeWithVolume GetAudioModeWithVolume() => new AudioModeWithVolume { AudioMode = Mode, VolumeInPercent = Volumes[Mode] };
        public AvailableAudioModes GetAvailableAudioModes() => Available;
        public int GetVolume(AudioMode audioMode) => Volumes[audioMode];
        public bool IsMicroEnabled() => true;
        /// <summary>
        /// Changes Mode but raises no AudioModeChanged; a test that needs the view model to react
        /// calls RaiseAudioModeChanged itself.
        /// </summary>
        public void SetRequiredAudioMode(AudioMode audioMode) { Log.Add("SetRequiredAudioMode " + audioMode); Mode = audioMode; }
        public void SetVolume(int volumeInPercent, AudioMode audioMode) { Log.Add("SetVolume " + volumeInPercent + " " + audioMode); Volumes[audioMode] = volumeInPercent; }
        /// <summary>
        /// The null-conditional call does nothing while no handler is subscribed, so an event
        /// raised before the view model attaches is lost.
        /// </summary>
        public void RaiseAudioModeChanged(AudioModeChangedFromMgrEventArgs e) => AudioModeChanged?.Invoke(this, e);

        // ICtiMgr (and ILoginMgr's CTI members)
        public event EventHandler<CtiPairingStateChangedFromMgrEventArgs> CtiPairingStateChanged;
        public event EventHandler<CtiDeviceListChangedFromMgrEventArgs> CtiDeviceListChanged;
        public bool CtiUseEachTime { get; set; }
        public CtiGatheredState CurrentCtiGatheredState { get; set; }
        public bool IsLoggedInAsCtiMaster { get; set; }
        public bool RunAsCtiMaster { get; set; }
        public List<Device> DeviceList { get; set; } = new List<Device>();
        public bool IsCstaMonitorStarted { get; set; }
        public CtiSettings Settings = new CtiSettings("", false, false, true, false, CtiSlaveType.CtiSlaveTypeNotSpecified, true, true);
        public string CstaPairing = "";
        public void StartCstaSession() => Log.Add("StartCstaSession");
        public void StopCstaSession() => Log.Add("StopCstaSession");
        public void StartCstaMonitor(string deviceId) => Log.Add("StartCstaMonitor " + deviceId);
        public void StopCstaMonitor() => Log.Add("StopCstaMonitor");
        public void RequestDeviceList() { }
        public void CancelCtiPairing() => Log.Add("CancelCtiPairing");
        public CtiGatheredState GetCtiGatherState() => CurrentCtiGatheredState;
        public CtiSettings GetCtiSettings() => Settings;
        public void ReleaseCtiPairing() => Log.Add("ReleaseCtiPairing");
        /// <summary>
        /// Logs the three values joined by slashes, with the bool printed as True or False;
        /// GetCtiSettings then returns this same instance.
        /// </summary>
        public void SetCtiSettings(CtiSettings ctiSettings) { Settings = ctiSettings; Log.Add("SetCtiSettings " + ctiSettings.PhoneDeviceId + "/" + ctiSettings.ControlledNumber + "/" + ctiSettings.EnableDeliveryTo3Pcc); }
        /// <summary>
        /// Ignores its settings argument and only logs; pairing progress reaches the view model
        /// solely through RaiseCtiPairingStateChanged.
        /// </summary>
        public void StartCtiPairing(CtiSettings ctiSettings) => Log.Add("StartCtiPairing");
        public void SaveCstaPairing(string deviceId) { CstaPairing = deviceId; Log.Add("SaveCstaPairing " + deviceId); }
        public string GetCstaPairing() => CstaPairing;
        public void RaiseCtiPairingStateChanged(CtiGatheredState state) => CtiPairingStateChanged?.Invoke(this, new CtiPairingStateChangedFromMgrEventArgs(state));
        public void RaiseCtiDeviceListChanged() => CtiDeviceListChanged?.Invoke(this, new CtiDeviceListChangedFromMgrEventArgs());

        // ILoginMgr
        public event EventHandler<LoginStateArgs> LoginStateChanged;
        public event EventHandler<RdpStateEventArgs> RdpStateChanged;
        public bool CancelOrReleasePairing { get; set; }
        public LoginSettings LoginSettings => new LoginSettings();
        public int NewVoicemailsCount => 0;
        public bool RdpState => false;
        public bool StartedPairing { get; set; }
        public string DeviceSessionID => "";
        public LoginMgrState State { get; set; } = LoginMgrState.LoggedIn;
        public void ChangePassword() { }
        public string GetCurrentUser() => "bob";
        public string GetEmailProgram() => "";
        POCOs.HotKeySettings ILoginMgr.GetHotKeySettings() => null;
        public void SetVoicemailRead() { }
        public void Start() { }
        public void Stop() { }
        public void RaiseLoginStateChanged(LoginMgrState state) => LoginStateChanged?.Invoke(this, new LoginStateArgs(state));

        // INotificationMgr
        public event EventHandler IncomingCallListChanged;
        public event EventHandler RedialListChanged;
        public event EventHandler<UserConfigurationChangedFromMgrEventArgs> UserConfigurationChanged;
        public void RaiseIncomingCallListChanged() => IncomingCallListChanged?.Invoke(this, EventArgs.Empty);

        // INavigationHelper: the dialog shown is "used" by OnShow (the user's input), then Show returns.
        public Action<object> OnShow = vm => { };
        /// <summary>
        /// Logs only the runtime type's simple name after "Close "; a null viewModel throws
        /// NullReferenceException.
        /// </summary>
        public void Close(object viewModel) => Log.Add("Close " + viewModel.GetType().Name);
        public void OnWindowClosed(object sender, EventArgs e) { }
        public bool Show<T>() => true;
        /// <summary>
        /// The log line names T and the dialog flag, e.g. "Show String True" for
        /// Show&lt;string&gt;(vm, true); ownerViewModel is ignored and the result is always true.
        /// </summary>
        public bool Show<T>(object viewModel, bool showAsDialog = false, object ownerViewModel = null) { Log.Add("Show " + typeof(T).Name + " " + showAsDialog); OnShow(viewModel); return true; }
        public bool ShowOrActivate<T>(object viewModel, bool showAsDialog = false, object ownerViewModel = null) => Show<T>(viewModel, showAsDialog, ownerViewModel);

        // IVoiceCall
        public event EventHandler<VoiceCallDetailsEventArgs> DetailsChanged;
        public event EventHandler<VoiceCallStateEventArgs> StateChanged;
        public event EventHandler VoiceCallRemoved;
        public DateTime? ConnectionStartTime => null;
        public DisconnectReason DisconnectReason => DisconnectReason.Disconnected;
        public string Name { get; set; }
        public string Number => "200";
        /// <summary>
        /// Explicit because the class also has ILoginMgr's State property of another type; this one
        /// is seen only through an IVoiceCall reference.
        /// </summary>
        VoiceCallState IVoiceCall.State => VoiceCallState.Active;
        public string Email => "";
        public bool IsConference { get; set; }
        public bool IsEncryptionEnabled => false;
        public bool IsRemoved { get; set; }
        public bool IsOpenedWithoutSearch { get; set; }
        /// <summary>
        /// The only call action that logs; the others report success without leaving a trace.
        /// </summary>
        public bool ForwardToNumber(string number) { Log.Add("ForwardToNumber " + number); return true; }
        public bool ForwardToVoicemail() => true;
        public bool HookOff() => true;
        public bool HookOn() => true;
        public bool SendDtmf(string character) => true;
        public bool ToggleHoldActive() => true;
        public bool Hold() => true;
        public bool TransferToCall(IVoiceCall call) => true;
    }
}
