using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Win32;
using NAudio.Wave;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxOutlookAddin
{
    public enum AudioInitializeStatus
    {
        Success = 0,
        /// <summary>The output device could not be opened.</summary>
        WaveInitError = 1,
        /// <summary>The file could not be read, or nothing can be played at all.</summary>
        FatalError = 2
    }

    /// <summary>The notifications the player controller sends to the player forms (wParam of its window message).</summary>
    public enum AudioMessage
    {
        VolumeChanged = 1,
        DeviceSelectionChanged = 2,
        DisableVoicemailPlayer = 3,
        DeviceStateChanged = 4
    }

    /// <summary>An audio output device: its GUID (as the sound API names it) and its name.</summary>
    public class AudioOutputDevice
    {
        public AudioOutputDevice(string guid, string friendlyName)
        {
            Guid = guid;
            FriendlyName = friendlyName;
        }

        public string Guid { get; }
        public string FriendlyName { get; }
    }

    /// <summary>
    /// Plays one voicemail file (WAV or MP3) on one output device with its own volume, and reports position and
    /// duration for the player form.
    /// </summary>
    public sealed class AudioPlayer : IDisposable
    {
        private static readonly STraceInfo Log = new STraceInfo(new System.Diagnostics.TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof(AudioPlayer), false);

        private WaveStream reader;
        private WaveChannel32 channel;
        private IWavePlayer output;

        public string CurrentDeviceGuid { get; private set; }

        /// <summary>Length of the file in seconds.</summary>
        public int FileDuration => reader == null ? 0 : (int)Math.Round(reader.TotalTime.TotalSeconds);

        public TimeSpan CurrentTime
        {
            get => reader?.CurrentTime ?? TimeSpan.Zero;
            set { if (reader != null) reader.CurrentTime = value < TimeSpan.Zero ? TimeSpan.Zero : (value > reader.TotalTime ? reader.TotalTime : value); }
        }

        /// <summary>Position in percent of the file's length.</summary>
        public double CurrentTimePercent => reader == null || reader.TotalTime.Ticks == 0 ? 0 : 100.0 * reader.CurrentTime.Ticks / reader.TotalTime.Ticks;

        public PlaybackState GetPlaybackState => output?.PlaybackState ?? PlaybackState.Stopped;

        /// <summary>
        /// Opens the file and the output device; volume in percent. FatalError when the file cannot be read,
        /// WaveInitError when the device cannot be opened.
        /// </summary>
        public AudioInitializeStatus InitializePlayer(string fileName, string deviceGuid, uint volume, int deviceIndex)
        {
            Close();
            try
            {
                reader = string.Equals(Path.GetExtension(fileName), ".mp3", StringComparison.OrdinalIgnoreCase)
                    ? (WaveStream)new Mp3FileReader(fileName)
                    : new WaveFileReader(fileName);
                channel = new WaveChannel32(reader) { Volume = Math.Min(volume, 100u) / 100f, PadWithZeroes = false };
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
                Close();
                return AudioInitializeStatus.FatalError;
            }

            try
            {
                output = Guid.TryParse(deviceGuid, out Guid device) ? new DirectSoundOut(device) : new DirectSoundOut();
                output.Init(channel);
                CurrentDeviceGuid = deviceGuid;
                return AudioInitializeStatus.Success;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
                output?.Dispose();
                output = null;
                return AudioInitializeStatus.WaveInitError;
            }
        }

        public void Play()
        {
            if (output == null) return;
            if (reader != null && reader.Position >= reader.Length) reader.Position = 0;
            output.Play();
        }

        public void Pause() => output?.Pause();

        public void Stop()
        {
            output?.Stop();
            if (reader != null) reader.Position = 0;
        }

        /// <summary>Volume from 0 to 1.</summary>
        public void SetVolume(float volume)
        {
            if (channel != null) channel.Volume = Math.Max(0f, Math.Min(1f, volume));
        }

        private void Close()
        {
            output?.Dispose();
            output = null;
            channel?.Dispose();
            channel = null;
            reader?.Dispose();
            reader = null;
            CurrentDeviceGuid = null;
        }

        public void Dispose() => Close();
    }

    /// <summary>
    /// What all player forms share: the output devices, the chosen device and its volume (kept per device in the
    /// registry), and the forms that are told of changes by the window message AudioPlayerNotificationProp.
    /// </summary>
    public sealed class CommonPlayerController
    {
        private static readonly STraceInfo Log = new STraceInfo(new System.Diagnostics.TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof(CommonPlayerController), false);

        /// <summary>The window message of the notifications (WM_APP + 0x100).</summary>
        public const int AudioPlayerNotificationProp = 0x8000 + 0x100;

        public static CommonPlayerController CurrentInstance { get; } = new CommonPlayerController();

        private readonly List<IntPtr> targets = new List<IntPtr>();
        private readonly Dictionary<string, uint> deviceVolumes = new Dictionary<string, uint>();
        private int audioDeviceIndex;

        private CommonPlayerController()
        {
        }

        public List<AudioOutputDevice> OutputDeviceList { get; private set; } = new List<AudioOutputDevice>();

        public static string RegistryKeyPath => AddinOptionsProvider.GetRegKeyPathAddInOptions() + "\\VoicemailPlayer";

        /// <summary>Index of the chosen device in OutputDeviceList; setting it tells the forms.</summary>
        public int AudioDeviceIndex
        {
            get => audioDeviceIndex;
            set
            {
                if (value < 0 || value >= OutputDeviceList.Count || value == audioDeviceIndex) return;
                audioDeviceIndex = value;
                Notify(AudioMessage.DeviceSelectionChanged, value);
            }
        }

        /// <summary>Volume of the chosen device in percent; setting it tells the forms.</summary>
        public uint Volume
        {
            get => CurrentDevice != null && deviceVolumes.TryGetValue(CurrentDevice.Guid, out uint v) ? v : 100;
            set
            {
                if (CurrentDevice == null) return;
                deviceVolumes[CurrentDevice.Guid] = Math.Min(value, 100u);
                Notify(AudioMessage.VolumeChanged, (int)Math.Min(value, 100u));
            }
        }

        private AudioOutputDevice CurrentDevice => audioDeviceIndex >= 0 && audioDeviceIndex < OutputDeviceList.Count ? OutputDeviceList[audioDeviceIndex] : null;

        /// <summary>Reads the output devices and the saved volumes; without devices the forms are told to disable the player.</summary>
        public void InitializeAudioDeviceConfiguration()
        {
            var devices = new List<AudioOutputDevice>();
            try
            {
                devices.AddRange(DirectSoundOut.Devices.Select(d => new AudioOutputDevice(d.Guid.ToString(), d.Description)));
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
            SetOutputDevices(devices);
        }

        /// <summary>Takes the given devices as the output devices and restores their saved volumes and the chosen device.</summary>
        public void SetOutputDevices(List<AudioOutputDevice> devices)
        {
            OutputDeviceList = devices ?? new List<AudioOutputDevice>();
            deviceVolumes.Clear();
            audioDeviceIndex = 0;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
                {
                    if (key != null)
                    {
                        foreach (AudioOutputDevice device in OutputDeviceList)
                            if (key.GetValue(device.Guid) is int volume) deviceVolumes[device.Guid] = (uint)Math.Min(Math.Max(volume, 0), 100);
                        int index = OutputDeviceList.FindIndex(d => d.Guid == key.GetValue("Device") as string);
                        if (index >= 0) audioDeviceIndex = index;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
            Notify(OutputDeviceList.Count == 0 ? AudioMessage.DisableVoicemailPlayer : AudioMessage.DeviceStateChanged, 0);
        }

        public void SaveDeviceVolumesToRegistry()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
                {
                    foreach (KeyValuePair<string, uint> volume in deviceVolumes)
                        key.SetValue(volume.Key, (int)volume.Value, RegistryValueKind.DWord);
                    if (CurrentDevice != null) key.SetValue("Device", CurrentDevice.Guid);
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
        }

        public void RegisterMessageTarget(IntPtr handle)
        {
            lock (targets) if (!targets.Contains(handle)) targets.Add(handle);
        }

        public void DeregisterMessageTarget(IntPtr handle)
        {
            lock (targets) targets.Remove(handle);
        }

        /// <summary>Posts the notification to every registered form's window (delivered on its UI thread).</summary>
        private void Notify(AudioMessage message, int param)
        {
            IntPtr[] current;
            lock (targets) current = targets.ToArray();
            foreach (IntPtr handle in current)
            {
                Control control = Control.FromHandle(handle);
                if (control == null || control.IsDisposed) continue;
                control.BeginInvoke((MethodInvoker)(() =>
                {
                    Message m = Message.Create(handle, AudioPlayerNotificationProp, (IntPtr)(int)message, (IntPtr)param);
                    control.WindowTarget.OnMessage(ref m);
                }));
            }
        }
    }
}
