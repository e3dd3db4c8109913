/*
 * Keeps the phone's audio controls in step with an audio manager. It reads the available devices,
 * the current mode and the volume from the manager, sends the user's changes of mode and volume
 * back to it, and listens to the manager's AudioModeChanged event for changes made elsewhere.
 * Values that come from the manager are written straight into the backing fields, while user
 * changes go through the property setters that call the manager, so a change the manager reported
 * is not sent back to it. An active RDP session marks every device unavailable, and an active RDP
 * or CTI session hides the controls.
 */
namespace IpPbx.Client.ViewModel
{
    using System.Windows;
    using System.Windows.Input;

    using IpPbx.Client.ViewModel.Interfaces;
    using NLog;

    public class AudioViewModel : BaseViewModel
    {
        /// <summary>
        /// Only the public setters pass a change to the manager. The event handler and
        /// ConfigureAudioModes write audioMode and volumeInPercent directly.
        /// </summary>
        private AudioMode audioMode;
        private bool isHandsetAvailable;
        private bool isHandsfreeAvailable;
        private bool isHeadsetAvailable;
        private int volumeInPercent;
        private bool rdpStateActive;
        private bool isCtiActive;

        public AudioViewModel(ICallMgr callMgr, IAudioMgr audioMgr, bool rdpStateActive)
            : base(callMgr)
        {
            Trace.Info(string.Empty);
            this.AudioMgr = audioMgr;

            if (AudioMgr != null)
            {
                // When audioMgr is null, the constructor only logs an error: nothing is loaded, no
                // handler is attached, and every flag stays false. ConfigureAudioModes runs before
                // RdpStateActive is set. At that point the RDP flag is still false, so the device
                // values are stored; setting it to true afterwards clears them, while false
                // returns early because it equals the default.
                this.ConfigureAudioModes();
                this.RdpStateActive = rdpStateActive;
                this.AudioMgr.AudioModeChanged += this.OnAudioMgrAudioModeChanged;
            }
            else
            {
                Trace.Error("AudioManager is null");
            }
        }

        /// <summary>
        /// Gets or sets the AudioMode.
        /// </summary>
        public AudioMode AudioMode
        {
            get { return this.audioMode; }
            set
            {
                if (this.audioMode == value)
                {
                    return;
                }

                // The field is updated before SetAudioMode runs, so the SetVolume call made inside
                // it through VolumeInPercent already passes the new mode.
                this.audioMode = value;
                this.SetAudioMode(value);
                this.OnPropertyChanged("AudioMode");
                this.OnPropertyChanged("IsSelectedModeEnabled");
            }
        }

        public Visibility IsVisible
        {
            get
            {
                // Visibility.Hidden, unlike Collapsed, keeps the controls' layout space while they
                // are not shown.
                if (!this.IsCtiActive && !this.RdpStateActive)
                {
                    return Visibility.Visible;
                }

                return Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets or sets the IsCtiActive.
        /// </summary>
        public bool IsCtiActive
        {
            get { return this.isCtiActive; }
            set
            {
                if (this.isCtiActive == value)
                {
                    return;
                }

                this.isCtiActive = value;
                this.OnPropertyChanged("IsCtiActive");
                this.OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets or sets the RdpStateActive.
        /// </summary>
        public bool RdpStateActive
        {
            get { return this.rdpStateActive; }
            set
            {
                if (this.rdpStateActive == value)
                {
                    return;
                }

                this.rdpStateActive = value;
                // IsVisible is announced before the availability flags change, and RdpStateActive
                // is announced last in both branches.
                this.OnPropertyChanged("IsVisible");
                if (this.rdpStateActive)
                {
                    // The availability setters combine every value with the negated RDP flag, so
                    // no device can be marked available while RDP is active.
                    this.IsHandsetAvailable = this.IsHandsfreeAvailable = this.IsHeadsetAvailable = false;
                    this.OnPropertyChanged("RdpStateActive");
                }
                else
                {
                    // The flags were cleared when RDP started, so leaving RDP reloads
                    // availability, mode and volume from the manager.
                    this.ConfigureAudioModes();
                    this.OnPropertyChanged("RdpStateActive");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selected AudioMode is available.
        /// </summary>
        public bool IsSelectedModeEnabled
        {
            get
            {
                // Any mode other than the three devices counts as enabled.
                switch (this.AudioMode)
                {
                    case AudioMode.Handset:
                        return this.IsHandsetAvailable;
                    case AudioMode.Headset:
                        return this.IsHeadsetAvailable;
                    case AudioMode.Handsfree:
                        return this.IsHandsfreeAvailable;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsHandsetAvailable.
        /// </summary>
        public bool IsHandsetAvailable
        {
            get { return this.isHandsetAvailable; }
            set
            {
                if (this.isHandsetAvailable == value)
                {
                    return;
                }

                // The equality check runs against the incoming value before masking. Under RDP, a
                // request for true therefore stores false but still raises both notifications.
                this.isHandsetAvailable = !this.rdpStateActive && value;
                this.OnPropertyChanged("IsHandsetAvailable");
                this.OnPropertyChanged("IsSelectedModeEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the IsHandsfreeAvailable.
        /// </summary>
        public bool IsHandsfreeAvailable
        {
            get { return this.isHandsfreeAvailable; }
            set
            {
                if (this.isHandsfreeAvailable == value)
                {
                    return;
                }

                this.isHandsfreeAvailable = !this.rdpStateActive && value;
                this.OnPropertyChanged("IsHandsfreeAvailable");
                this.OnPropertyChanged("IsSelectedModeEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the IsHeadsetAvailable.
        /// </summary>
        public bool IsHeadsetAvailable
        {
            get { return this.isHeadsetAvailable; }
            set
            {
                if (this.isHeadsetAvailable == value)
                {
                    return;
                }

                this.isHeadsetAvailable = !this.rdpStateActive && value;
                this.OnPropertyChanged("IsHeadsetAvailable");
                this.OnPropertyChanged("IsSelectedModeEnabled");
            }
        }

        /// <summary>
        /// Gets the OnVolumeDown command.
        /// </summary>
        public ICommand OnVolumeDown
        {
            get
            {
                // Each read builds a new command without a predicate, so RelayCommand.CanExecute
                // returns true and the button stays enabled.
                return new RelayCommand<object>(param => this.SetVolumeDown());
            }
        }

        /// <summary>
        /// Gets the OnVolumeUp command.
        /// </summary>
        public ICommand OnVolumeUp
        {
            get
            {
                return new RelayCommand<object>(param => this.SetVolumeUp());
            }
        }

        /// <summary>
        /// Gets or sets the VolumeInPercent.
        /// </summary>
        public int VolumeInPercent
        {
            get { return this.volumeInPercent; }
            set
            {
                if (this.volumeInPercent == value)
                {
                    return;
                }

                // An out-of-range value is only logged and changes neither the volume nor the
                // manager.
                if (value < 0 || value > 100)
                {
                    Trace.Error("Volume must be in Range 0-100.");
                    return;
                }

                this.volumeInPercent = value;
                if (this.AudioMgr != null)
                {
                    this.AudioMgr.SetVolume(this.VolumeInPercent, this.AudioMode);
                }

                this.OnPropertyChanged("VolumeInPercent");
            }
        }

        /// <summary>
        /// Gets or sets the AudioMgr.
        /// </summary>
        private IAudioMgr AudioMgr { get; set; }

        /// <summary>
        /// Availability is read again only when the event reports a device state change. Volume and
        /// mode go straight into the fields, so SetVolume and SetRequiredAudioMode are not sent
        /// back for a change the manager reported itself.
        /// </summary>
        private void OnAudioMgrAudioModeChanged(object sender, AudioModeChangedFromMgrEventArgs e)
        {
            if (e.DeviceStateChanged)
            {
                var availableModes = this.AudioMgr.GetAvailableAudioModes();
                this.IsHandsetAvailable = availableModes.IsHandsetAvailable;
                this.IsHandsfreeAvailable = availableModes.IsHandsfreeAvailable;
                this.IsHeadsetAvailable = availableModes.IsHeadsetAvailable;
            }

            this.volumeInPercent = e.AudioModeWithVolume.VolumeInPercent;
            this.OnPropertyChanged("VolumeInPercent");
            // A volume-only change keeps the current mode and skips the mode notifications.
            if (e.VolumeChangedOnly)
            {
                return;
            }

            this.audioMode = e.AudioModeWithVolume.AudioMode;
            this.OnPropertyChanged("AudioMode");
            this.OnPropertyChanged("IsSelectedModeEnabled");
        }

        private void SetAudioMode(AudioMode value)
        {
            // The mode is set first, and then the volume is fetched for that mode. Assigning it
            // through VolumeInPercent sends it back with SetVolume unless it equals the current
            // volume.
            this.AudioMgr.SetRequiredAudioMode(value);
            this.VolumeInPercent = this.AudioMgr.GetVolume(value);
        }

        private void SetVolumeDown()
        {
            // The step is 5, clamped at 0 because the setter rejects negative values. For example,
            // 3 goes to 0 instead of -2, and 50 becomes 45.
            if (this.VolumeInPercent <= 5)
            {
                this.VolumeInPercent = 0;
            }
            else
            {
                this.VolumeInPercent -= 5;
            }
        }

        private void SetVolumeUp()
        {
            // The step is 5, clamped at 100. For example, 97 would become 102 and be rejected, so
            // it is set to 100 instead, and 50 becomes 55.
            if (this.VolumeInPercent >= 95)
            {
                this.VolumeInPercent = 100;
            }
            else
            {
                this.VolumeInPercent += 5;
            }
        }

        /// <summary>
        /// Mode and volume are written to the fields without calling the manager, so the
        /// notifications are raised by hand afterwards.
        /// </summary>
        private void ConfigureAudioModes()
        {
            var availableModes = this.AudioMgr.GetAvailableAudioModes();
            this.IsHandsetAvailable = availableModes.IsHandsetAvailable;
            this.IsHandsfreeAvailable = availableModes.IsHandsfreeAvailable;
            this.IsHeadsetAvailable = availableModes.IsHeadsetAvailable;

            var audioModeWithVolume = this.AudioMgr.GetAudioModeWithVolume();
            this.audioMode = audioModeWithVolume.AudioMode;
            this.volumeInPercent = audioModeWithVolume.VolumeInPercent;
            this.OnPropertyChanged("AudioMode");
            this.OnPropertyChanged("IsSelectedModeEnabled");
            this.OnPropertyChanged("VolumeInPercent");
        }

        /// <summary>
        /// Gets the NLog logger.
        /// </summary>
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
    }
}
