/*
 * Defines the payloads that managers pass with their events, plus the small data classes those
 * payloads and interfaces return. Most expose read-only properties filled by a constructor, so a
 * handler sees a snapshot fixed when the event was raised; the audio classes and
 * WaveDeviceStateChangedFromMgrEventArgs use settable properties instead.
 */
using System;
using System.Drawing;

namespace IpPbx.Client.ViewModel.Interfaces
{
    /// <summary>
    /// DeviceStateChanged and VolumeChangedOnly tell a handler how much of AudioModeWithVolume is
    /// new.
    /// </summary>
    public class AudioModeChangedFromMgrEventArgs : EventArgs
    {
        public AudioModeWithVolume AudioModeWithVolume { get; set; }
        public bool DeviceStateChanged { get; set; }

        public bool VolumeChangedOnly { get; set; }

    }

    public class AudioModeWithVolume
    {
        public AudioMode AudioMode { get; set; }
        /// <summary>
        /// Volume in percent for AudioMode, matching IAudioMgr.SetVolume.
        /// </summary>
        public int VolumeInPercent { get; set; }
    }

    public class AvailableAudioModes
    {
        public bool IsHandsetAvailable { get; set; }
        public bool IsHandsfreeAvailable { get; set; }
        public bool IsHeadsetAvailable { get; set; }
    }

    /// <summary>
    /// Carries no data; handlers re-read ICtiMgr.DeviceList.
    /// </summary>
    public class CtiDeviceListChangedFromMgrEventArgs : EventArgs
    {
    }

    public class CtiPairingStateChangedFromMgrEventArgs : EventArgs
    {
        public CtiPairingStateChangedFromMgrEventArgs(Enums.CtiGatheredState ctiGatheredState) =>
            CtiGatheredState = ctiGatheredState;

        public Enums.CtiGatheredState CtiGatheredState { get; }
    }

    public class Device
    {
        public string DeviceName { get; set; }
        public int DeviceType { get; set; }
        public string DeviceDescription { get; set; }
        public string DeviceID { get; set; }
    }

    /// <summary>
    /// Holds only the microphone state, the same value IAudioMgr.IsMicroEnabled reports; it does
    /// not derive from EventArgs.
    /// </summary>
    public class WaveDeviceStateChangedFromMgrEventArgs
    {
        public WaveDeviceStateChangedFromMgrEventArgs(bool isMicroEnabled) => IsMicroEnabled = isMicroEnabled;

        public bool IsMicroEnabled { get; set; }
    }

    public class RdpStateEventArgs : EventArgs
    {
        public RdpStateEventArgs(bool isRemoteDesktopActive) => RemoteDesktopActive = isRemoteDesktopActive;

        public bool RemoteDesktopActive { get; }
    }

    public class UserConfigurationChangedFromMgrEventArgs
    {

        /// <summary>
        /// Each bool tells whether that setting changed, so a handler refreshes only those parts;
        /// newVoicemailsCount is nullable, so a change can be reported without a count.
        /// </summary>
        public UserConfigurationChangedFromMgrEventArgs(bool isSecondaryCallEnabledChanged,
            bool isOwnNumberSupressedChanged, bool isForwardingEnabledChanged, bool isUserRightsChanged,
            int? newVoicemailsCount)
        {
            IsSecondaryCallEnabledChanged = isSecondaryCallEnabledChanged;
            IsOwnNumberSupressedChanged = isOwnNumberSupressedChanged;
            IsForwardingEnabledChanged = isForwardingEnabledChanged;
            IsUserRightsChanged = isUserRightsChanged;
            NewVoicemailsCount = newVoicemailsCount;
        }

        public bool IsForwardingEnabledChanged { get; }

        public bool IsOwnNumberSupressedChanged { get; }

        public bool IsSecondaryCallEnabledChanged { get; }

        public bool IsUserRightsChanged { get; }

        public int? NewVoicemailsCount { get; }

    }

    public class VoiceCallDetailsEventArgs : EventArgs
    {
        /// <summary>
        /// dialedNumber defaults to null, so callers that do not dial through a controlled device
        /// can omit it.
        /// </summary>
        public VoiceCallDetailsEventArgs(string name, string number, string uri, Bitmap photo, string dialedNumber = null)
        {
            Name = name;
            Number = number;
            Uri = uri;
            Photo = photo;
            DialedNumber = dialedNumber;
        }

        public string Name { get; }

        public string Number { get; }

        /// <summary>
        /// Gets the phonenumber (if any) for the CTI-relevant controlled device that dialed a call for callFrom, or null otherwise.
        /// This information is available if the call is dialed from a call list by instrumenting the phone (CTI-relevant controlled device).
        /// </summary>
        public string DialedNumber { get; }

        /// <summary>
        /// Contact photo as a System.Drawing Bitmap; may be whatever the caller passed, including
        /// null.
        /// </summary>
        public Bitmap Photo { get; }

        /// <summary>
        /// Gets the uri needed to call back the person.
        /// </summary>
        public string Uri { get; }

    }

    public class VoiceCallEventArgs : EventArgs
    {
        public VoiceCallEventArgs(IVoiceCall voiceCall) => VoiceCall = voiceCall;

        public IVoiceCall VoiceCall { get; }
    }

    public class VoiceCallStateEventArgs : EventArgs
    {
        public VoiceCallStateEventArgs(VoiceCallState state) => State = state;

        public VoiceCallState State { get; }
    }

    public class LoginStateArgs : EventArgs
    {
        public LoginStateArgs(LoginMgrState s) => State = s;

        public LoginMgrState State { get; }
    }
}
