/*
 * Wraps a ClientLineMgrClass instance to read and change the audio mode, the volume of each mode
 * and the microphone state, and turns its raw integer notifications into typed events.
 * OnLineMgrNotification decodes each message as a Message value and compares it with cached fields
 * (selected mode, last volume, microphone flag), so most events fire only on a real change.
 * InitializeConfiguration fills those caches from the manager and should run before notifications
 * arrive, or the first comparisons are made against 0 and false. Getters query the manager live,
 * while setters write its Disp properties and leave reporting to later notifications.
 */
using System;
using IpPbx.CLMgrLib;
using IpPbx.Client.ViewModel.Interfaces;
using NLog;
using Interfaces = IpPbx.Client.ViewModel.Interfaces;

namespace IpPbx.Client.ClMgr.Audio
{
    public class AudioControl : IAudioControl
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so every AudioControl shares whichever manager the most recently run constructor
        /// created and subscribed to.
        /// </summary>
        private static ClientLineMgrClass clientLineManager;

        /// <summary>
        /// Flipped when a headset or handset mode notification repeats the mode already selected;
        /// no event is raised for that.
        /// </summary>
        private bool isOpenListeningActive;

        public event EventHandler<AudioModeChangedFromControlEventArgs> AudioModeChanged;

        public event EventHandler<WaveDeviceStateChangedFromControlEventArgs> WaveDeviceStateChanged;

        /// <summary>
        /// Last volume reported by a VolumeChanged notification, 0 until one arrives; SetVolume and
        /// the headset, handset and handsfree mode events use it.
        /// </summary>
        private int currentVolumeInPercent;

        /// <summary>
        /// Cached microphone flag, set by InitializeConfiguration and by WaveDeviceChanged
        /// notifications, so repeats of the same state raise nothing.
        /// </summary>
        private bool isMicroEnabled;

        /// <summary>
        /// Raw mode number from the manager: 0 default, 1 headset, 2 handset, 3 handsfree, as the
        /// case comments below label them. It decides whether SetRequiredAudioMode writes the
        /// default mode or the current mode.
        /// </summary>
        private int selectedAudioMode;

        public AudioControl()
        {
            Trace.Info(string.Empty);
            clientLineManager = new ClientLineMgrClass();
            // Subscribing in the constructor means notifications can arrive before
            // InitializeConfiguration has filled the caches.
            clientLineManager.DispOnLineMgrNotification += OnLineMgrNotification;
        }

        /// <summary>
        /// param carries the value for the message: the new volume, the new mode number, or nothing
        /// used. Message numbers with no case here are ignored.
        /// </summary>
        private void OnLineMgrNotification(int message, int param)
        {
            switch ((Message) message)
            {
                case Message.VolumeChanged:
                {
                    Trace.Debug("Message VolumeChanged");
                    // The same volume twice raises nothing. The event's volume is read back from
                    // the manager for the current mode rather than taken from param.
                    if (currentVolumeInPercent != param)
                    {
                        currentVolumeInPercent = param;
                        if (AudioModeChanged != null)
                        {
                            AudioModeChanged(this, new AudioModeChangedFromControlEventArgs
                            {
                                AudioModeWithVolume = GetAudioModeWithVolume(),
                                VolumeChangedOnly = true,
                                DeviceStateChanged = true
                            });
                        }
                    }
                    break;
                }

                case Message.DeviceStateChanged:
                {
                    Trace.Debug("Message DeviceStateChanged");
                    // Raised on every such message, with no cache check.
                    if (AudioModeChanged != null)
                    {
                        AudioModeChanged(this, new AudioModeChangedFromControlEventArgs
                        {
                            AudioModeWithVolume = GetAudioModeWithVolume(),
                            DeviceStateChanged = true
                        });
                    }
                    break;
                }

                case Message.AudioModeChanged:
                {
                    Trace.Debug("Message AudioModeChanged");
                    switch (param)
                    {
                            //Default
                        case 0:

                            // Switching to default reports the configured default mode and that
                            // mode's volume, not the cached volume.
                            if (selectedAudioMode != 0)
                            {
                                selectedAudioMode = 0;

                                AudioModeWithVolume audioModeWithVolume = GetDefaultAudioModeWithVolume();
                                ThrowAudioSettingsEventIfNecessary(audioModeWithVolume.AudioMode,
                                    audioModeWithVolume.VolumeInPercent);
                            }
                            break;

                            //Headset
                        case 1:
                            
                            // A repeat of the selected mode only toggles open listening; e.g. two
                            // messages with param 1 in a row: the first selects headset and raises
                            // the event, the second flips the flag.
                            if (selectedAudioMode == 1)
                            {
                                isOpenListeningActive = !isOpenListeningActive;
                            }
                            else
                            {
                                selectedAudioMode = 1;

                                // Reports the last cached volume, not a value read for this mode.
                                ThrowAudioSettingsEventIfNecessary(Interfaces.AudioMode.Headset,
                                    currentVolumeInPercent);
                            }
                            break;

                            //Handset
                        case 2:

                            if (selectedAudioMode == 2)
                            {
                                isOpenListeningActive = !isOpenListeningActive;
                            }
                            else
                            {
                                selectedAudioMode = 2;

                                ThrowAudioSettingsEventIfNecessary(Interfaces.AudioMode.Handset,
                                    currentVolumeInPercent);
                            }
                            break;

                            //Handsfree
                        case 3:
                            // Unlike headset and handset, a repeated handsfree message does
                            // nothing.
                            if (selectedAudioMode != 3)
                            {
                                selectedAudioMode = 3;

                                ThrowAudioSettingsEventIfNecessary(Interfaces.AudioMode.Handsfree,
                                    currentVolumeInPercent);
                            }
                            break;

                        default:
                            // Unknown mode numbers leave selectedAudioMode unchanged.
                            return;
                    }
                    break;
                }

                case Message.WaveDeviceChanged:
                {
                    Trace.Debug("Message WaveDeviceChanged");
                    Int32 microIsEnabled;
                    Int32 speakerIsEnabled;
                    // Only the microphone flag is compared; the speaker state is read and not
                    // used. Convert.ToBoolean treats any nonzero value as true.
                    clientLineManager.GetWaveDevicesStates(out microIsEnabled, out speakerIsEnabled);

                    if (isMicroEnabled != Convert.ToBoolean(microIsEnabled))
                    {
                        isMicroEnabled = Convert.ToBoolean(microIsEnabled);

                        if (WaveDeviceStateChanged != null)
                        {
                            WaveDeviceStateChanged(this, new WaveDeviceStateChangedFromControlEventArgs(isMicroEnabled));
                        }
                    }
                    break;
                }
            }
        }


        public void InitializeConfiguration()
        {
            // Without an IClientConfig both caches stay at their defaults, 0 (default mode) and
            // false.
            if (!(clientLineManager.ClientConfig is IClientConfig)) return;

            clientLineManager.GetAudioMode(out selectedAudioMode);

            //GetIsMicroEnabled
            Int32 isMicroEnabled;
            Int32 isSpeakerEnabled;
            clientLineManager.GetWaveDevicesStates(out isMicroEnabled, out isSpeakerEnabled);
            this.isMicroEnabled = Convert.ToBoolean(isMicroEnabled);
        }

        public void SetRequiredAudioMode(Interfaces.AudioMode audioMode)
        {
            Trace.Info(string.Empty);

            // While the default mode is selected the default setting is written; otherwise the
            // current mode is overwritten directly. E.g. selectedAudioMode 2 with any requested
            // mode goes to SetCurrentAudioMode.
            if (selectedAudioMode == 0)
            {
                SetDefaultAudioMode(audioMode);
            }
            else
            {
                SetCurrentAudioMode(audioMode);
            }
        }

        public AudioModeWithVolume GetAudioModeWithVolume()
        {
            Trace.Info(string.Empty);

            var audioModeWithCurrentVolume = new AudioModeWithVolume
            {
                AudioMode = (Interfaces.AudioMode) clientLineManager.DispAudioMode
            };
            // Volume is kept per mode, so it is looked up with the mode's integer value.
            audioModeWithCurrentVolume.VolumeInPercent = clientLineManager.get_DispVolume((int)audioModeWithCurrentVolume.AudioMode);

            return audioModeWithCurrentVolume;
        }

        public AudioModeWithVolume GetDefaultAudioModeWithVolume()
        {
            Trace.Info(string.Empty);
            // When no IClientConfig is available, this falls back to the current mode and its
            // volume.
            var clientConfig = clientLineManager.ClientConfig as IClientConfig;
            if (clientConfig != null)
            {
                return new AudioModeWithVolume
                {
                    AudioMode = (Interfaces.AudioMode) clientConfig.DefaultAudioMode,
                    VolumeInPercent = clientLineManager.get_DispVolume(clientConfig.DefaultAudioMode)
                };
            }
            
            var audioModeWithCurrentVolume = new AudioModeWithVolume
            {
                AudioMode = (Interfaces.AudioMode) clientLineManager.DispAudioMode
            };
            audioModeWithCurrentVolume.VolumeInPercent = clientLineManager.get_DispVolume((int)audioModeWithCurrentVolume.AudioMode);

            return audioModeWithCurrentVolume;
        }

        public AvailableAudioModes GetAvailableAudioModes()
        {
            Trace.Info(string.Empty);

            // Each availability flag is an integer from the manager; nonzero means available.
            return new AvailableAudioModes
            {
                IsHandsetAvailable = Convert.ToBoolean(clientLineManager.DispHandsetAvailable),
                IsHandsfreeAvailable =  Convert.ToBoolean(clientLineManager.DispHandsfreeAvailable),
                IsHeadsetAvailable = Convert.ToBoolean(clientLineManager.DispHeadsetAvailable)
            };
        }

        public int GetVolume(Interfaces.AudioMode audioMode)
        {
            Trace.Info(string.Empty);
            return clientLineManager.get_DispVolume((int) audioMode);
        }

        public bool IsMicroEnabled()
        {
            Trace.Info(string.Empty);

            Int32 isMicroEnabled;
            Int32 isSpeakerEnabled;
            // Reads the live state rather than the isMicroEnabled cache.
            clientLineManager.GetWaveDevicesStates(out isMicroEnabled, out isSpeakerEnabled);

            return Convert.ToBoolean(isMicroEnabled);
        }

        public void SetCurrentAudioMode(Interfaces.AudioMode audioMode)
        {
            Trace.Info(string.Empty);
            try
            {
                clientLineManager.DispAudioMode = (int)audioMode;
            }
            catch (Exception)
            {
                Trace.Error("Set CurrentAudio threw error.");
                // After logging, the exception is rethrown with its original stack, so callers
                // still see the failure.
                throw;
            }
        }

        public void SetDefaultAudioMode(Interfaces.AudioMode audioMode)
        {
            Trace.Info(string.Empty);
            try
            {
                clientLineManager.DispDefaultAudioMode = (int)audioMode;
            }
            catch (Exception)
            {
                Trace.Error("Set DefaultAudio threw error.");
                throw;
            }
        }

        public void SetVolume(int volumeInPercent, Interfaces.AudioMode audioMode)
        {
            Trace.Info(string.Empty);

            // Out-of-range values are logged and dropped without throwing.
            if (volumeInPercent < 0 || volumeInPercent > 100)
            {
                Trace.Error("Volume must be in Range 0-100.");
                return;
            }

            // Compared against the cached volume from the last VolumeChanged notification,
            // whatever mode is passed: e.g. with a cache of 40, a request of 40 for any mode sends
            // nothing.
            if (currentVolumeInPercent != volumeInPercent)
            {
                clientLineManager.set_DispVolume((int)audioMode,volumeInPercent);
            }
        }

        /// <summary>
        /// Raises AudioModeChanged for a mode switch. VolumeChangedOnly and DeviceStateChanged stay
        /// false, which sets it apart from the volume and device-state notifications.
        /// </summary>
        private void ThrowAudioSettingsEventIfNecessary(Interfaces.AudioMode audioMode, int volumeInPercent)
        {
            Trace.Info(string.Empty);

            if (AudioModeChanged == null)
            {
                return;
            }

            var audioModeWithCurrentVolume = new AudioModeWithVolume
            {
                AudioMode = audioMode,
                VolumeInPercent = volumeInPercent
            };


            AudioModeChanged(this, new AudioModeChangedFromControlEventArgs
            {
                AudioModeWithVolume = audioModeWithCurrentVolume
            });
        }
    }

    /// <summary>
    /// Payload of AudioModeChanged: mode switches leave both flags false, device-state changes set
    /// DeviceStateChanged, and volume changes set both flags.
    /// </summary>
    public class AudioModeChangedFromControlEventArgs : EventArgs
    {
        public AudioModeWithVolume AudioModeWithVolume { get; set; }
        public bool VolumeChangedOnly { get; set; }
        public bool DeviceStateChanged { get; set; }
    }

    /// <summary>
    /// Carries the new microphone state after a WaveDeviceChanged notification changed it.
    /// </summary>
    public class WaveDeviceStateChangedFromControlEventArgs
    {
        public WaveDeviceStateChangedFromControlEventArgs(bool isMicroEnabled)
        {
            IsMicroEnabled = isMicroEnabled;
        }

        public bool IsMicroEnabled { get; set; }
    }
}
