/*
 * Plays an audio attachment from the Outlook item open in an inspector, inside an Add-in Express
 * form region, with play/pause, stop, seek, volume and output-device controls. On load (Outlook 15
 * and later) or on the new-inspector event (earlier versions), the first attachment is saved to a
 * temp folder and an AudioPlayer is built for it with the device and volume held in
 * CommonPlayerController.CurrentInstance. That shared controller also sends window messages to
 * every registered form, so a volume or device change made in one player reaches the others
 * through WndProc and OnAudioPlayerNotification. Button states are kept in flag fields and shown
 * by image-list indexes rather than by the controls' Enabled property, and a timer moves the
 * progress bar while playback runs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IpPbxOutlookAddin.Properties;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;
using NAudio.Wave;
using AddinExpress.OL;
using FontStyle = System.Drawing.FontStyle;
using SWConfigDataSharedLib.Tracing;
using Timer = System.Windows.Forms.Timer;
using Exception = System.Exception;

namespace IpPbxOutlookAddin
{
    public class VoicemailPlayerForm : ADXOlForm
    {
        /// <summary>
        /// Trace output for this form; the switch falls back to level 2 (Warning) when the
        /// application configuration does not set "TraceLevel".
        /// </summary>
        private static readonly STraceInfo Log =
            new STraceInfo(new TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof (VoicemailPlayerForm), false);

        /// <summary>
        /// Form height in pixels at 96 DPI; the constructor scales it by DpiPercent.
        /// </summary>
        private const int DefaultFormHeight = 81;

        /// <summary>
        /// isPlaying and isPaused together give three states: playing (true, false), paused (false,
        /// true) and stopped (both false).
        /// </summary>
        private bool isPlaying;
        private bool isPaused;
        /// <summary>
        /// These flags, not the controls' Enabled property, decide whether mouse handlers react;
        /// the disabled look comes from image index 1 in the image lists.
        /// </summary>
        private bool stopButtonEnabled;
        private bool playButtonEnabled;
        private bool deviceListComboBoxEnabled;
        private bool overComboBoxButtonEnabled;

        /// <summary>
        /// Last device index pushed to the controller; starting at -1 means the first real
        /// selection always differs and is pushed.
        /// </summary>
        private int oldSelectedIndex = -1;
        private AudioPlayer audioPlayer;
        /// <summary>
        /// Set while the mouse button is held on the progress bar so timer ticks do not move the
        /// thumb under the user.
        /// </summary>
        private bool mouseClickMove;

        private IContainer components;
        private Button playButton;
        private Button stopButton;
        private TextBox timeTextBox;
        private ComboBox deviceListComboBox;
        private Timer playTimer;
        private TableLayoutPanel tableLayoutPanel;
        private TextBox textBoxVoicemailTitle;
        private CustomTrackBar progressTrackBar;
        private CustomTrackBar volumeTrackBar;
        private PictureBox volumeLowPictureBox;
        private PictureBox volumeHighPictureBox;
        private ImageList playImageList;
        private ImageList stopImageList;
        private Panel comboBoxPanel;
        private Button overComboBoxButton;

        public bool IsFirstItemVoicemail { get; set; }

        /// <summary>
        /// Screen DPI as a percentage of 96; the cast applies to DpiX before the arithmetic, so 144
        /// DPI gives 144*100/96 = 150.
        /// </summary>
        public int DpiPercent
        {
            get
            {
                int percent;
                using (var graphics = CreateGraphics())
                    percent = (int) graphics.DpiX*100/96;
                return percent;
            }
        }

        public string VoicemailFileName { get; set; }

        public VoicemailPlayerForm()
        {
            InitializeComponent();
            stopButton.FlatAppearance.BorderSize = 0;
            playButton.FlatAppearance.BorderSize = 0;

            // At 150 percent the height becomes 81*150/100 = 121 with integer division.
            var dpi = DpiPercent;
            Height = DefaultFormHeight*dpi/100;
        }

        /// <summary>
        /// Load-time entry point. For Outlook versions below 15 it does nothing, because
        /// VoicemailPlayerForm_ADXNewInspector prepares the item for them instead; otherwise it
        /// loads the attachment or hides the form, depending on whether the inspector player is in
        /// use.
        /// </summary>
        public void InitializeFormVoicemail()
        {
            Log.TraceVerbose("InitializeFormVoicemail", "()");
            var addinModule = AddinModule as AddinModule;

            if (addinModule == null)
            {
                Log.TraceError("InitializeFormVoicemail", "AddinModule is null in InitializeFormVoicemail");
                return;
            }

            if (addinModule.HostMajorVersion < 15)
            {
                Log.TraceVerbose("InitializeFormVoicemail",
                    string.Format("Initializing during Form load is not done for this Outlook HostMajorVersion ({0}).",
                        addinModule.HostMajorVersion));
                return;
            }

            if (addinModule.IsVoicemailPlayerInInspectorUsed())
                PrepareMailItemInInspector(addinModule);
            else
                HideForm();

            Log.TraceVerbose("SecondNewInspectorMethod", "Done");
        }

        /// <summary>
        /// Читает файл из вложения и если он загрузился, инициализирует плеер воспроизведения
        /// </summary>
        /// <param name="attachment">Вложение письма</param>
        public void InitFile(Attachment attachment)
        {
            Log.TraceVerbose("InitFile", "()");
            if (attachment == null)
                return;

            // All saved recordings go to a shared "Voicemails" subfolder of the user's temp
            // directory.
            var path = Path.Combine(Path.GetTempPath(), "Voicemails");
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // A failure to create the folder is only logged; the save below then fails and is
                // handled there.
                Log.TraceException(ex, true);
            }
            // GetFileName strips any directory part, and the full-path check below rejects names
            // that still leave the folder; for example ".." resolves to the temp directory itself,
            // whose parent differs from the voicemail folder, so it is refused.
            var fileName = Path.GetFileName(attachment.FileName);
            var filePath = string.IsNullOrEmpty(fileName) ? null : Path.GetFullPath(Path.Combine(path, fileName));
            if (filePath == null ||
                !string.Equals(Path.GetDirectoryName(filePath), Path.GetFullPath(path),
                    StringComparison.OrdinalIgnoreCase))
            {
                Log.TraceError("InitFile", "Attachment file name is not usable as a file name in the voicemail folder");
                return;
            }
            path = filePath;

            try
            {
                // An existing file with the same name is replaced, so a different message whose
                // attachment has the same name does not play an older recording. This form's own
                // player is closed first, as it may still hold that file open; a file that another
                // open player holds cannot be deleted, and that copy is then reused.
                if (File.Exists(path))
                {
                    audioPlayer?.Dispose();
                    File.Delete(path);
                }
                attachment.SaveAsFile(path);
            }
            catch (IOException ex)
            {
                Log.TraceException(ex, true);
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.TraceException(ex, true);
            }
            finally
            {
                // The finally block runs on every path from the try, including failed saves: the
                // path is recorded and the player is built only if a file is actually present,
                // which may be an earlier copy that could not be deleted. Exceptions other than
                // the two caught types still propagate after this block, and
                // PrepareMailItemInInspector catches them.
                VoicemailFileName = path;
                if (File.Exists(path))
                    InitializeAudioPlayer(CommonPlayerController.CurrentInstance.AudioDeviceIndex);
            }

            Log.TraceVerbose("InitFile", "Done");
        }

        /// <summary>
        /// Лезет во вложения письма для поиска звукового файла
        /// </summary>
        private void PrepareMailItemInInspector(AddinModule addinModule)
        {
            try
            {
                // The inspector comes from the add-in module rather than from event arguments, so
                // both the load path and the new-inspector path read the same source.
                var inspector = addinModule.NewInspector;
                if (inspector == null)
                {
                    Log.TraceVerbose("PrepareMailItemInInspector", "currentInspector is null");
                    return;
                }

                // Each COM object obtained here is wrapped in a using block so its wrapper is
                // disposed as soon as it is no longer needed, in reverse order of acquisition.
                using (var currentItem = new DisposableCom<object>(inspector.CurrentItem))
                {
                    var currentMailItem = !currentItem.Unassigned ? currentItem.Inner as MailItem : null;

                    if (currentMailItem == null)
                    {
                        Log.TraceVerbose("PrepareMailItemInInspector", "current mailItem is null");
                        return;
                    }
                    using (var attachments = new DisposableCom<Attachments>(currentMailItem.Attachments))
                    {
                        // Unassigned marks a wrapper whose COM reference is absent; an empty
                        // attachment collection is treated the same way.
                        if (attachments.Unassigned || attachments.Inner.Count < 1)
                        {
                            Log.TraceVerbose("PrepareMailItemInInspector", "No attachments found");
                            return;
                        }
                        // Outlook collections are 1-based, so index 1 is the first attachment;
                        // only that one is treated as the recording.
                        using (var attachment = new DisposableCom<Attachment>(attachments.Inner[1]))
                        {
                            InitFile(attachment.Inner);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while walking the item is logged and swallowed, leaving the player
                // in whatever state it had.
                Log.TraceException(ex, true);
            }
        }

        #region Events

        /// <summary>
        /// Runs for each new inspector. When the inspector player is not used, the form stops
        /// listening for controller messages and hides; otherwise it registers its window handle
        /// for those messages, and on versions below 15 it also loads the attachment, because
        /// InitializeFormVoicemail skips that there.
        /// </summary>
        private void VoicemailPlayerForm_ADXNewInspector(object sender, ADXNewInspectorEventArgs args)
        {
            Log.TraceVerbose("VoicemailPlayerUIForm_ADXNewInspector", "()");
            var addinModule = AddinModule as AddinModule;

            if (addinModule == null)
            {
                Log.TraceError("VoicemailPlayerForm_ADXNewInspector", "AddInModule is null in ADXNewInspector");
                return;
            }

            if (!addinModule.IsVoicemailPlayerInInspectorUsed())
            {
                DeregisterToAudioMessages();
                HideForm();
                Log.TraceVerbose("VoicemailPlayerUIForm_ADXNewInspector", "Done from hidden");
                return;
            }

            RegisterToAudioMessages();
            if (addinModule.HostMajorVersion < 15)
                PrepareMailItemInInspector(addinModule);
            Log.TraceVerbose("VoicemailPlayerUIForm_ADXNewInspector", "Done");
        }

        private void VoicemailPlayerForm_Load(object sender, EventArgs e)
        {
            InitializeFormVoicemail();
        }

        /// <summary>
        /// Toggles between pause and play; if there is no player yet, only the timer and flags
        /// change.
        /// </summary>
        private void PlayButtonClick(object sender, EventArgs e)
        {
            if (isPlaying)
            {
                PausedUIState();
                return;
            }

            playTimer.Start();
            if (audioPlayer != null)
                audioPlayer.Play();
            isPlaying = true;
            isPaused = false;
        }

        /// <summary>
        /// Shared pause path: stops the timer so the progress bar freezes, pauses the player and
        /// shows the default play image (index 0).
        /// </summary>
        private void PausedUIState()
        {
            Log.TraceVerbose("PausedUIState", "()");
            playTimer.Stop();
            if (audioPlayer != null)
                audioPlayer.Pause();
            isPlaying = false;
            isPaused = true;
            playButton.ImageIndex = 0;
            Log.TraceVerbose("PausedUIState", "Done");
        }

        private void PauseButtonClick(object sender, EventArgs e)
        {
            PausedUIState();
        }

        /// <summary>
        /// Stops the player and returns the flags to the stopped state; the timer is stopped so no
        /// further tick calls UpdateTrackBarControls with stale flags.
        /// </summary>
        public void StopPlayback()
        {
            Log.TraceVerbose("StopPlayback", "()");
            if (audioPlayer != null)
                audioPlayer.Stop();
            isPlaying = false;
            playTimer.Stop();
            isPaused = false;
            StopButtonState(false);
            Log.TraceVerbose("StopPlayback", "Done");
        }

        private void StopButtonClick(object sender, EventArgs e)
        {
            Log.TraceVerbose("StopButtonClick", "()");
            // The flag, not the button's Enabled property, gates the click; after a stop ClearUI
            // shows "0 / duration".
            if (stopButtonEnabled)
            {
                StopPlayback();
                ClearUI();
            }
            Log.TraceVerbose("StopButtonClick", "Done");
        }

        /// <summary>
        /// Syncs the progress bar and time text with the player. The bar value is Maximum scaled by
        /// the player's percentage and rounded away from zero, so with Maximum 1000 and 37.46
        /// percent it becomes 375.
        /// </summary>
        private void UpdateTrackBarControls()
        {
            Log.TraceVerbose("UpdateTrackBarControls", "()");
            if (audioPlayer == null)
                return;
            var currentSeconds = (int) audioPlayer.CurrentTime.TotalSeconds;
            var fileDuration = audioPlayer.FileDuration;
            // Skipped while the user holds the thumb, so the drag position wins until
            // ProgressTrackBarMouseUp seeks.
            if (!mouseClickMove)
                progressTrackBar.Value =
                    (int) Math.Round(progressTrackBar.Maximum*(float) audioPlayer.CurrentTimePercent/100,
                        MidpointRounding.AwayFromZero);

            // When stopped, the elapsed part shows zero whatever position the player reports, so
            // 65 s of a 130 s file reads "00:01:05 / 00:02:10" while playing or paused and
            // "00:00:00 / 00:02:10" once stopped.
            if (isPaused || isPlaying)
                timeTextBox.Text = string.Format("{0} / {1}", TimeSpan.FromSeconds(currentSeconds),
                    TimeSpan.FromSeconds(fileDuration));
            else
                timeTextBox.Text = string.Format("{0} / {1}", TimeSpan.FromSeconds(0),
                    TimeSpan.FromSeconds(fileDuration));
            Log.TraceVerbose("UpdateTrackBarControls", "Done");
        }

        private void PlayTimerTick(object sender, EventArgs e)
        {
            // A Stopped state seen while the timer runs means playback reached its end, so the
            // flags and UI are reset; with no player the null-conditional yields null and the
            // reset is skipped.
            if (audioPlayer?.GetPlaybackState == PlaybackState.Stopped)
            {
                isPlaying = false;
                playTimer.Stop();
                ClearUI();
            }

            UpdateTrackBarControls();
        }

        #endregion

        #region UI Utils

        /// <summary>
        /// Returns the controls to the stopped look: progress at zero, play image shown, stop shown
        /// disabled and the device list usable again.
        /// </summary>
        private void ClearUI()
        {
            Log.TraceVerbose("ClearUI", "()");
            progressTrackBar.Value = 0;
            playButton.ImageIndex = 0;
            StopButtonState(false);
            DeviceListComboBoxState(true);
            UpdateTrackBarControls();
            Log.TraceVerbose("ClearUI", "Done");
        }

        /// <summary>
        /// Brings a hidden region back to Minimized before showing the form; each step logs and
        /// swallows its own exception so a failing region change does not stop Show.
        /// </summary>
        public void ShowForm()
        {
            try
            {
                if (RegionState == ADXRegionState.Hidden)
                {
                    try
                    {
                        RegionState = ADXRegionState.Minimized;
                    }
                    catch (Exception ex)
                    {
                        Log.TraceExceptionVerbose(ex, true);
                    }
                }

                if (Visible)
                    return;
                Show();
            }
            catch (Exception ex)
            {
                Log.TraceExceptionVerbose(ex, true);
            }
        }

        /// <summary>
        /// Hides the form and moves only a Minimized region to Hidden; regions in any other state
        /// are left as they are.
        /// </summary>
        public void HideForm()
        {
            try
            {
                if (Visible)
                    Hide();

                if (RegionState != ADXRegionState.Minimized)
                    return;
                try
                {
                    RegionState = ADXRegionState.Hidden;
                }
                catch (Exception ex)
                {
                    Log.TraceExceptionVerbose(ex, true);
                }
            }
            catch (Exception ex)
            {
                Log.TraceExceptionVerbose(ex, true);
            }
        }

        /// <summary>
        /// The base handler runs first so normal messages are processed; only the controller's
        /// registered notification id is forwarded, with WParam carrying the message kind and
        /// LParam its argument.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != CommonPlayerController.AudioPlayerNotificationProp)
                return;

            OnAudioPlayerNotification(m.WParam, m.LParam);
        }

        /// <summary>
        /// Rebuilds the device list from the controller, so combo indexes line up with
        /// OutputDeviceList indexes.
        /// </summary>
        private void FillComboBox()
        {
            Log.TraceVerbose("FillComboBox", "()");
            deviceListComboBox.Items.Clear();
            var devices = CommonPlayerController.CurrentInstance.OutputDeviceList
                .Select(elem => elem.FriendlyName)
                .ToList();
            foreach (var device in devices)
            {
                deviceListComboBox.Items.Add(device);
            }
            Log.TraceVerbose("FillComboBox", "Done");
        }

        #endregion

        /// <summary>
        /// Обновляет элементы пользовательского интерфейса
        /// </summary>
        /// <param name="index">Индекс устройства воспроизведения</param>
        private bool PreparePlayer(int index)
        {
            // With no output devices it returns false before touching any control, and
            // InitializeAudioPlayer then disables the player.
            if (CommonPlayerController.CurrentInstance.OutputDeviceList.Count == 0)
                return false;

            // Controls are enabled before the combo is filled so deviceListComboBoxEnabled is true
            // when SelectedIndex is set and DevicelistComboBoxSelectionChanged reacts to it.
            EnableAllComponents();
            bool isSuccessful = false;
            try
            {
                // The player object is created once and reused; Stop ends any current playback
                // before the caller loads a file into it again.
                if (audioPlayer == null)
                {
                    audioPlayer = new AudioPlayer();
                }
                audioPlayer.Stop();
                StopButtonState(false);

                FillComboBox();
                // An index outside the list throws here, which the catch turns into a false
                // result.
                deviceListComboBox.SelectedIndex = index;
                // The shared volume is a 0 to 100 percentage mapped onto the bar's range and
                // truncated; with Maximum 10 and volume 45 the bar value is 4.
                volumeTrackBar.Value =
                    (int)(volumeTrackBar.Maximum * ((float)CommonPlayerController.CurrentInstance.Volume / 100));
                isSuccessful = true;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
            return isSuccessful;
        }

        /// <summary>
        /// Builds the player for VoicemailFileName on the given device. The status starts as
        /// FatalError so that any exception or failed preparation reaches the disable path in
        /// finally with that status.
        /// </summary>
        public void InitializeAudioPlayer(int deviceIndex)
        {
            Log.TraceVerbose("InitializeAudioPlayer", "()");
            AudioInitializeStatus initStatus = AudioInitializeStatus.FatalError;
            bool isSuccessful = false;
            try
            {
                initStatus =
                    PreparePlayer(deviceIndex)
                        ? audioPlayer.InitializePlayer(VoicemailFileName,
                            CommonPlayerController.CurrentInstance.OutputDeviceList[deviceIndex].Guid,
                            CommonPlayerController.CurrentInstance.Volume,
                            deviceIndex)
                        : AudioInitializeStatus.FatalError;

                // On success the controls show "0 / duration", as no playback has started yet.
                if (initStatus == AudioInitializeStatus.Success)
                {
                    UpdateTrackBarControls();
                    isSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
            finally
            {
                if (!isSuccessful)
                {
                    Log.TraceError("InitializeAudioPlayer", "Failed to initialize audio player! Disabling player");

                    DisableVoicemailPlayer(initStatus);
                }
            }
            Log.TraceVerbose("InitializeAudioPlayer", "Done");
        }

        /// <summary>
        /// Disables the controls first, then disposes and drops the player so later handlers see a
        /// null player.
        /// </summary>
        public void DisableVoicemailPlayer(AudioInitializeStatus initStatus)
        {
            Log.TraceVerbose("DisableVoicemailPlayer", "()");
            DisableAllComponents(initStatus);
            audioPlayer?.Dispose();
            audioPlayer = null;
            Log.TraceVerbose("DisableVoicemailPlayer", "Done");
        }

        #region UIControls

        /// <summary>
        /// Index 0 is the default stop image and 1 the disabled one; only the flag and image
        /// change, not the button's Enabled property.
        /// </summary>
        private void StopButtonState(bool state)
        {
            Log.TraceVerbose("StopButtonState", "({0})", state);
            stopButtonEnabled = state;
            stopButton.ImageIndex = state ? 0 : 1;
            Log.TraceVerbose("StopButtonState", "Done");
        }

        private void PlayButtonState(bool state)
        {
            Log.TraceVerbose("PlayButtonState", "({0})", state);
            playButtonEnabled = state;
            playButton.ImageIndex = state ? 0 : 1;
            Log.TraceVerbose("PlayButtonState", "Done");
        }

        /// <summary>
        /// One flag covers both the combo and the button laid over it, so both accept or ignore
        /// input together.
        /// </summary>
        private void DeviceListComboBoxState(bool state)
        {
            Log.TraceVerbose("DeviceListComboBoxState", "({0})", state);
            deviceListComboBoxEnabled = state;
            overComboBoxButtonEnabled = state;
            Log.TraceVerbose("DeviceListComboBoxState", "Done");
        }

        public void DisableAllComponents(AudioInitializeStatus initStatus)
        {
            Log.TraceVerbose("DisableAllComponents", "()");

            // Resets the progress bar and disables both track bars; the buttons are greyed only
            // through their flags and images.
            progressTrackBar.Value = 0;
            progressTrackBar.Enabled = false;
            volumeTrackBar.Enabled = false;

            PlayButtonState(false);
            StopButtonState(false);

            var time = TimeSpan.FromSeconds(0).ToString();
            timeTextBox.Text = time + " / " + time;

            // After a wave initialization error with more than one device listed, the list is kept
            // so the user can pick another device; in every other case it is replaced by a single
            // "No device available" entry, with a fixed English text if the resource is missing.
            if (AudioInitializeStatus.WaveInitError != initStatus || deviceListComboBox.Items.Count <= 1)
            {
                // The flag is cleared before the list is changed so the SelectedIndexChanged
                // events raised by Clear and SelectedIndex return early and do not write to the
                // controller.
                DeviceListComboBoxState(false);
                deviceListComboBox.Items.Clear();
                deviceListComboBox.Items.Insert(0,
                    Resources.ResourceManager.GetString("NoDeviceAvailable") ?? "No device available");
                deviceListComboBox.SelectedIndex = 0;
            }
            playTimer.Enabled = false;
        }

        public void EnableAllComponents()
        {
            Log.TraceVerbose("EnableAllComponents", "()");
            progressTrackBar.Enabled = true;
            volumeTrackBar.Enabled = true;

            PlayButtonState(true);
            StopButtonState(true);
            DeviceListComboBoxState(true);
            playTimer.Enabled = true;
        }

        #endregion

        #region Core

        /// <summary>
        /// The new value is read from the controller rather than from the message argument, which
        /// is only logged; the bar and the player are both set from it.
        /// </summary>
        public void OnVolumeChanged(uint vlm)
        {
            Log.TraceVerbose("OnVolumeChanged", "(Volume: {0})", vlm);
            volumeTrackBar.Value = (int) (volumeTrackBar.Maximum*(CommonPlayerController.CurrentInstance.Volume/100f));
            audioPlayer?.SetVolume((float) CommonPlayerController.CurrentInstance.Volume/100);
            Log.TraceVerbose("OnVolumeChanged", "Done");
        }

        /// <summary>
        /// Dispatches controller broadcasts received through WndProc; DeviceStateChanged and any
        /// unlisted value do nothing.
        /// </summary>
        public void OnAudioPlayerNotification(IntPtr wParam, IntPtr lParam)
        {
            var message = (AudioMessage) wParam.ToInt32();
            Log.TraceVerbose("OnAudioPlayerNotification", "(Message: {0} Param:{1})", message.ToString(), lParam);
            switch (message)
            {
                case AudioMessage.VolumeChanged:
                    OnVolumeChanged((uint) lParam.ToInt32());
                    break;
                case AudioMessage.DeviceSelectionChanged:
                    OnDeviceSelectionChanged(lParam.ToInt32());
                    break;
                case AudioMessage.DisableVoicemailPlayer:
                    DisableVoicemailPlayer(AudioInitializeStatus.FatalError);
                    break;
                case AudioMessage.DeviceStateChanged:
                    break;
            }
        }

        /// <summary>
        /// Инициализирует плеер с новым выбранным устройством воспроизведения
        /// </summary>
        /// <param name="deviceIndex">Индекс устройства</param>
        private void OnDeviceSelectionChanged(int deviceIndex)
        {
            // If the index does not match a device, the lookup exception is logged and the
            // comparison below still runs.
            string deviceGuid = "";
            try
            {
                deviceGuid = CommonPlayerController.CurrentInstance.OutputDeviceList[deviceIndex].Guid;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }

            try
            {
                // The player is rebuilt only when its device differs from the selected one, or
                // when there is no player, as null never equals the string; otherwise only the
                // combo is refreshed.
                if (audioPlayer?.CurrentDeviceGuid != deviceGuid)
                    InitializeAudioPlayer(deviceIndex);
                else
                    UpdateDeviceComboBox();
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
        }

        public void UpdateDeviceComboBox()
        {
            FillComboBox();
            try
            {
                // An index outside the refilled list throws and is logged, leaving the combo as
                // FillComboBox left it.
                deviceListComboBox.SelectedIndex = CommonPlayerController.CurrentInstance.AudioDeviceIndex;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }
        }

        /// <summary>
        /// Регистрирует внедренный диалог как приемник сообщений
        /// </summary>
        public void RegisterToAudioMessages()
        {
            // The controller sends its notifications to this window handle; reading Handle creates
            // the window if it does not exist yet.
            CommonPlayerController.CurrentInstance.RegisterMessageTarget(Handle);
        }

        /// <summary>
        /// Убирает внедренный диалог из получателей сообщений 
        /// </summary>
        public void DeregisterToAudioMessages()
        {
            CommonPlayerController.CurrentInstance.DeregisterMessageTarget(Handle);
        }

        #endregion

        /// <summary>
        /// "Доступен список устройств воспроизведения"
        /// </summary>
        private void DevicelistComboBoxSelectionChanged(object sender, EventArgs e)
        {
            // Ignored while the device list is disabled, which covers the list rewrites done in
            // DisableAllComponents.
            if (!deviceListComboBoxEnabled)
                return;

            // Only a real change is pushed to the shared controller, so re-selecting the same
            // index does not write AudioDeviceIndex again.
            if (oldSelectedIndex != deviceListComboBox.SelectedIndex && deviceListComboBox.Enabled)
            {
                oldSelectedIndex = deviceListComboBox.SelectedIndex;
                CommonPlayerController.CurrentInstance.AudioDeviceIndex = deviceListComboBox.SelectedIndex;
            }
        }



        #region ControlEvents

        private void ProgressTrackBarMouseDown(object sender, MouseEventArgs e)
        {
            mouseClickMove = true;
        }

        /// <summary>
        /// Clamps a computed value into the bar's Minimum..Maximum range.
        /// </summary>
        private int ProcessValue(int trackBarValue)
        {
            if (trackBarValue > progressTrackBar.Maximum)
                return progressTrackBar.Maximum;
            if (trackBarValue < progressTrackBar.Minimum)
                return progressTrackBar.Minimum;
            return trackBarValue;
        }

        private void ProgressTrackBarMouseUp(object sender, MouseEventArgs e)
        {
            if (mouseClickMove)
            {
                // Maps the click position to a bar value; with X at 100 of a 200-pixel slider and
                // a range of 1000, the value is 500.
                double newValue = (double) e.X/progressTrackBar.ActualSliderWidth*
                                  (progressTrackBar.Maximum - progressTrackBar.Minimum);
                progressTrackBar.Value = ProcessValue(Convert.ToInt32(newValue));
                // This holds a fraction of the bar, 0 to 1, not a number of seconds.
                var currentSeconds = (float)progressTrackBar.Value / progressTrackBar.Maximum;

                if (audioPlayer != null)
                {
                    // Seeks to the same fraction of the file; at 0.5 of a 120 s recording the
                    // position becomes 60 s, and the time text is updated at once without waiting
                    // for the timer.
                    audioPlayer.CurrentTime = TimeSpan.FromSeconds(audioPlayer.FileDuration*currentSeconds);
                    var doubleFileSec = (double) progressTrackBar.Value/progressTrackBar.Maximum*
                                        audioPlayer.FileDuration;
                    var fileSec = Convert.ToInt32(doubleFileSec);
                    timeTextBox.Text = string.Format("{0} / {1}", TimeSpan.FromSeconds(fileSec),
                        TimeSpan.FromSeconds(audioPlayer.FileDuration));
                }
            }
            // Cleared on every mouse-up so timer ticks move the thumb again.
            mouseClickMove = false;
        }

        /// <summary>
        /// Play-button images follow the state: while playing the pause set is used (4 default, 6
        /// hover, 7 pressed), otherwise the play set (0 default, 2 hover, 3 pressed).
        /// </summary>
        private void PlayButtonMouseEnter(object sender, EventArgs e)
        {
            if (!playButtonEnabled)
                return;

            if (!isPaused && isPlaying)
                playButton.ImageIndex = 6;
            else
                playButton.ImageIndex = 2;
        }

        private void PlayButtonMouseLeave(object sender, EventArgs e)
        {
            if (!playButtonEnabled)
                return;

            if (!isPaused && isPlaying)
                playButton.ImageIndex = 4;
            else
                playButton.ImageIndex = 0;
        }

        private void PlayButtonMouseDown(object sender, MouseEventArgs e)
        {
            if (!playButtonEnabled)
                return;

            if (!isPaused && isPlaying)
                playButton.ImageIndex = 7;
            else
                playButton.ImageIndex = 3;
        }

        private void PlayButtonMouseUp(object sender, MouseEventArgs e)
        {
            if (!playButtonEnabled)
                return;

            if (!isPaused && isPlaying)
                playButton.ImageIndex = 4;
            else
                playButton.ImageIndex = 0;
        }

        /// <summary>
        /// Stop-button images: 0 default, 2 hover, 3 pressed; nothing changes while the stop flag
        /// is off, so the disabled image stays.
        /// </summary>
        private void StopButtonMouseDown(object sender, MouseEventArgs e)
        {
            if (stopButtonEnabled)
                stopButton.ImageIndex = 3;
        }

        private void StopButtonMouseEnter(object sender, EventArgs e)
        {
            if (stopButtonEnabled)
                stopButton.ImageIndex = 2;
        }

        private void StopButtonMouseLeave(object sender, EventArgs e)
        {
            if (stopButtonEnabled)
                stopButton.ImageIndex = 0;
        }

        private void StopButtonMouseUp(object sender, MouseEventArgs e)
        {
            if (stopButtonEnabled)
                stopButton.ImageIndex = 0;
        }

        /// <summary>
        /// The mouse-click handler wired to the play button; starting playback also enables the
        /// stop button.
        /// </summary>
        private void PlayButtonMouseClick(object sender, MouseEventArgs e)
        {
            if (!playButtonEnabled)
                return;

            if (isPlaying)
            {
                PausedUIState();
                return;
            }

            playTimer.Start();
            audioPlayer.Play();
            isPlaying = true;
            isPaused = false;
            StopButtonState(true);
        }

        /// <summary>
        /// Handles changes to the control's own Enabled property, independent of the flag fields.
        /// </summary>
        private void StopButtonEnabledChanged(object sender, EventArgs e)
        {
            stopButton.ImageIndex = ((Button) sender).Enabled ? 0 : 1;
        }

        private void PlayButtonEnabledChanged(object sender, EventArgs e)
        {
            playButton.ImageIndex = ((Button) sender).Enabled ? 0 : 1;
        }

        /// <summary>
        /// The small button sits over the right end of the combo (x 174 of its 198-pixel width) and
        /// opens the list when clicked.
        /// </summary>
        private void OverComboBoxButtonMouseClick(object sender, MouseEventArgs e)
        {
            if (overComboBoxButtonEnabled)
                deviceListComboBox.DroppedDown = true;
        }

        private void OverComboBoxButtonMouseEnter(object sender, EventArgs e)
        {
            if (overComboBoxButtonEnabled)
                deviceListComboBox.Focus();
        }

        /// <summary>
        /// Owner drawing of combo items; an index of -1 means there is no item to draw. The
        /// highlight is drawn only while the list is open, so the closed box always shows a white
        /// background.
        /// </summary>
        private void DeviceListComboBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            var list = (ComboBox)sender;

            using (var brush = new SolidBrush(Color.Black))
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && deviceListComboBox.DroppedDown)
                {
                    e.Graphics.FillRectangle(Brushes.LightBlue, e.Bounds);
                    e.Graphics.DrawString(list.Items[e.Index].ToString(), e.Font, brush, e.Bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                    e.Graphics.DrawString(list.Items[e.Index].ToString(), e.Font, brush, e.Bounds);
                }
        }

        /// <summary>
        /// The border is hidden while enabled and drawn in gray while disabled.
        /// </summary>
        private void OverComboBoxButtonEnabledChanged(object sender, EventArgs e)
        {
            if (((Button) sender).Enabled)
                overComboBoxButton.FlatAppearance.BorderSize = 0;
            else
            {
                overComboBoxButton.FlatAppearance.BorderSize = 1;
                overComboBoxButton.FlatAppearance.BorderColor = Color.Gray;
            }
        }

        private void VolumeTrackBarMouseUp(object sender, MouseEventArgs e)
        {
            Log.TraceVerbose("VolumeTrackBarMouseUp", "()");
            if (volumeTrackBar.Enabled)
            {
                CommonPlayerController.CurrentInstance.Volume = (uint) (((float) volumeTrackBar.Value/volumeTrackBar.Maximum)*100);
                audioPlayer?.SetVolume((float)CommonPlayerController.CurrentInstance.Volume / 100);
            }

            Log.TraceVerbose("VolumeTrackBarMouseUp", "Done");
        }

        /// <summary>
        /// Image-list images must match the button size to fill it. The images are copied to a
        /// temporary list, the list's ImageSize is changed, and the copies are added back; the stop
        /// list is then given the stop button's size.
        /// </summary>
        private void PlayButtonOnResize(object sender, EventArgs e)
        {
            if (playImageList.ImageSize == playButton.Size)
                return;

            using (var t = new ImageList())
            {
                foreach (Image image in playImageList.Images)
                {
                    t.Images.Add(image);
                }
                //размер изображений в playImageList не корректируемый через дизайнер - поэтому изменяем размер импортным способом
                playImageList.ImageSize = playButton.Size;
                playImageList.Images.Clear();
                foreach (Image image in t.Images)
                {
                    playImageList.Images.Add(image);
                }
                //повторяем аналогичную процедуру для другого изображения
                t.Images.Clear();
                foreach (Image image in stopImageList.Images)
                {
                    t.Images.Add(image);
                }
                stopImageList.ImageSize = stopButton.Size;
                foreach (Image image in t.Images)
                {
                    stopImageList.Images.Add(image);
                }
            }
        }

        #endregion

        /// <summary>
        /// components owns the image lists and the timer; the player is disposed and set to null so
        /// a later call finds nothing to dispose again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (audioPlayer != null)
                {
                    audioPlayer.Dispose();
                    audioPlayer = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is a 7-column, 2-row table with rows of 44 and 35 pixels: the title spans columns
        /// 0 to 2 and the device panel columns 4 to 6 on the top row; the bottom row holds play,
        /// stop, progress, time, low-volume icon, volume bar and high-volume icon. The image list
        /// key names fix the index meanings used by the mouse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof (VoicemailPlayerForm));
            playButton = new Button();
            playImageList = new ImageList(components);
            stopButton = new Button();
            stopImageList = new ImageList(components);
            timeTextBox = new TextBox();
            deviceListComboBox = new ComboBox();
            playTimer = new Timer(components);
            tableLayoutPanel = new TableLayoutPanel();
            textBoxVoicemailTitle = new TextBox();
            progressTrackBar = new CustomTrackBar();
            volumeTrackBar = new CustomTrackBar();
            volumeLowPictureBox = new PictureBox();
            volumeHighPictureBox = new PictureBox();
            comboBoxPanel = new Panel();
            overComboBoxButton = new Button();
            tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize) volumeLowPictureBox).BeginInit();
            ((ISupportInitialize) volumeHighPictureBox).BeginInit();
            comboBoxPanel.SuspendLayout();
            SuspendLayout();
            // playButton
            playButton.Anchor = AnchorStyles.None;
            playButton.BackgroundImage = (Image) resources.GetObject("playButton.BackgroundImage");
            playButton.BackgroundImageLayout = ImageLayout.Stretch;
            playButton.FlatAppearance.BorderSize = 0;
            playButton.FlatStyle = FlatStyle.Flat;
            playButton.ForeColor = SystemColors.ControlLightLight;
            playButton.ImageIndex = 0;
            playButton.ImageList = playImageList;
            playButton.Location = new Point(0, 44);
            playButton.Margin = new Padding(0);
            playButton.Name = "playButton";
            playButton.Size = new Size(50, 35);
            playButton.TabIndex = 2;
            playButton.TabStop = false;
            playButton.UseVisualStyleBackColor = false;
            playButton.EnabledChanged += PlayButtonEnabledChanged;
            playButton.MouseClick += PlayButtonMouseClick;
            playButton.MouseDown += PlayButtonMouseDown;
            playButton.MouseEnter += PlayButtonMouseEnter;
            playButton.MouseLeave += PlayButtonMouseLeave;
            playButton.MouseUp += PlayButtonMouseUp;
            playButton.Resize += PlayButtonOnResize;
            // playImageList
            playImageList.ImageStream = (ImageListStreamer) resources.GetObject("playImageList.ImageStream");
            playImageList.TransparentColor = Color.Transparent;
            playImageList.Images.SetKeyName(0, "play_def.png");
            playImageList.Images.SetKeyName(1, "play_disabled.png");
            playImageList.Images.SetKeyName(2, "play_hover.png");
            playImageList.Images.SetKeyName(3, "play_pressed.png");
            playImageList.Images.SetKeyName(4, "pause_def.png");
            playImageList.Images.SetKeyName(5, "pause_disabled.png");
            playImageList.Images.SetKeyName(6, "pause_hover.png");
            playImageList.Images.SetKeyName(7, "pause_pressed.png");
            // stopButton
            stopButton.Anchor = AnchorStyles.None;
            stopButton.BackgroundImageLayout = ImageLayout.Stretch;
            stopButton.FlatAppearance.BorderSize = 0;
            stopButton.FlatStyle = FlatStyle.Flat;
            stopButton.ImageIndex = 1;
            stopButton.ImageList = stopImageList;
            stopButton.Location = new Point(50, 44);
            stopButton.Margin = new Padding(0);
            stopButton.Name = "stopButton";
            stopButton.Size = new Size(50, 35);
            stopButton.TabIndex = 4;
            stopButton.TabStop = false;
            stopButton.UseVisualStyleBackColor = false;
            stopButton.EnabledChanged += StopButtonEnabledChanged;
            stopButton.Click += StopButtonClick;
            stopButton.MouseDown += StopButtonMouseDown;
            stopButton.MouseEnter += StopButtonMouseEnter;
            stopButton.MouseLeave += StopButtonMouseLeave;
            stopButton.MouseUp += StopButtonMouseUp;
            // stopImageList
            stopImageList.ImageStream = (ImageListStreamer) resources.GetObject("stopImageList.ImageStream");
            stopImageList.TransparentColor = Color.Transparent;
            stopImageList.Images.SetKeyName(0, "stop_def.png");
            stopImageList.Images.SetKeyName(1, "stop_disabled.png");
            stopImageList.Images.SetKeyName(2, "stop_hover.png");
            stopImageList.Images.SetKeyName(3, "stop_pressed.png");
            // timeTextBox
            timeTextBox.Anchor = AnchorStyles.None;
            timeTextBox.BackColor = SystemColors.ControlLightLight;
            timeTextBox.BorderStyle = BorderStyle.None;
            timeTextBox.Enabled = false;
            timeTextBox.Location = new Point(336, 55);
            timeTextBox.Name = "timeTextBox";
            timeTextBox.ReadOnly = true;
            timeTextBox.Size = new Size(102, 13);
            timeTextBox.TabIndex = 5;
            timeTextBox.TabStop = false;
            timeTextBox.TextAlign = HorizontalAlignment.Center;
            // deviceListComboBox
            deviceListComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            deviceListComboBox.BackColor = SystemColors.ControlLightLight;
            deviceListComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            deviceListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            deviceListComboBox.FlatStyle = FlatStyle.Flat;
            deviceListComboBox.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
            deviceListComboBox.FormattingEnabled = true;
            deviceListComboBox.Location = new Point(0, 1);
            deviceListComboBox.Margin = new Padding(0);
            deviceListComboBox.Name = "deviceListComboBox";
            deviceListComboBox.Size = new Size(198, 23);
            deviceListComboBox.TabIndex = 6;
            deviceListComboBox.TabStop = false;
            deviceListComboBox.DrawItem += DeviceListComboBoxDrawItem;
            deviceListComboBox.SelectedIndexChanged += DevicelistComboBoxSelectionChanged;
            // playTimer
            playTimer.Tick += PlayTimerTick;
            // tableLayoutPanel
            tableLayoutPanel.AutoScroll = true;
            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.BackColor = SystemColors.ControlLightLight;
            tableLayoutPanel.ColumnCount = 7;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44f));
            tableLayoutPanel.Controls.Add(stopButton, 1, 1);
            tableLayoutPanel.Controls.Add(playButton, 0, 1);
            tableLayoutPanel.Controls.Add(textBoxVoicemailTitle, 0, 0);
            tableLayoutPanel.Controls.Add(progressTrackBar, 2, 1);
            tableLayoutPanel.Controls.Add(volumeTrackBar, 5, 1);
            tableLayoutPanel.Controls.Add(timeTextBox, 3, 1);
            tableLayoutPanel.Controls.Add(volumeLowPictureBox, 4, 1);
            tableLayoutPanel.Controls.Add(volumeHighPictureBox, 6, 1);
            tableLayoutPanel.Controls.Add(comboBoxPanel, 4, 0);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Margin = new Padding(2);
            tableLayoutPanel.MinimumSize = new Size(540, 69);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 44f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            tableLayoutPanel.Size = new Size(650, 72);
            tableLayoutPanel.TabIndex = 7;
            // textBoxVoicemailTitle
            textBoxVoicemailTitle.BackColor = SystemColors.ControlLightLight;
            textBoxVoicemailTitle.BorderStyle = BorderStyle.None;
            tableLayoutPanel.SetColumnSpan(textBoxVoicemailTitle, 3);
            textBoxVoicemailTitle.Cursor = Cursors.Default;
            textBoxVoicemailTitle.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            textBoxVoicemailTitle.ForeColor = SystemColors.GrayText;
            textBoxVoicemailTitle.Location = new Point(3, 3);
            textBoxVoicemailTitle.MinimumSize = new Size(215, 22);
            textBoxVoicemailTitle.Name = "textBoxVoicemailTitle";
            textBoxVoicemailTitle.ReadOnly = true;
            textBoxVoicemailTitle.Size = new Size(264, 22);
            textBoxVoicemailTitle.TabIndex = 7;
            textBoxVoicemailTitle.TabStop = false;
            textBoxVoicemailTitle.Text = Resources.ResourceManager.GetString("VoicemailPlayerName");
            // progressTrackBar
            progressTrackBar.BackTrackBarImage = (Image) resources.GetObject("progressTrackBar.BackTrackBarImage");
            progressTrackBar.Dock = DockStyle.Fill;
            progressTrackBar.FrontTrackBarImage = (Image) resources.GetObject("progressTrackBar.FrontTrackBarImage");
            progressTrackBar.Location = new Point(115, 47);
            progressTrackBar.Margin = new Padding(15, 3, 3, 3);
            progressTrackBar.MinimumSize = new Size(110, 35);
            progressTrackBar.Name = "progressTrackBar";
            progressTrackBar.Size = new Size(214, 35);
            progressTrackBar.TabIndex = 6;
            progressTrackBar.TabStop = false;
            progressTrackBar.ThumbTrackBarImage = (Image) resources.GetObject("progressTrackBar.ThumbTrackBarImage");
            progressTrackBar.MouseDown += ProgressTrackBarMouseDown;
            progressTrackBar.MouseUp += ProgressTrackBarMouseUp;
            // volumeTrackBar
            volumeTrackBar.AutoSize = true;
            volumeTrackBar.BackTrackBarImage = (Image) resources.GetObject("volumeTrackBar.BackTrackBarImage");
            volumeTrackBar.Dock = DockStyle.Fill;
            volumeTrackBar.FrontTrackBarImage = (Image) resources.GetObject("volumeTrackBar.FrontTrackBarImage");
            volumeTrackBar.Location = new Point(493, 48);
            volumeTrackBar.Margin = new Padding(7, 4, 4, 4);
            volumeTrackBar.Name = "volumeTrackBar";
            volumeTrackBar.Size = new Size(109, 27);
            volumeTrackBar.TabIndex = 9;
            volumeTrackBar.TabStop = false;
            volumeTrackBar.ThumbTrackBarImage = (Image) resources.GetObject("volumeTrackBar.ThumbTrackBarImage");
            volumeTrackBar.MouseUp += VolumeTrackBarMouseUp;
            // volumeLowPictureBox
            volumeLowPictureBox.Anchor = AnchorStyles.None;
            volumeLowPictureBox.BackgroundImage = (Image) resources.GetObject("volumeLowPictureBox.BackgroundImage");
            volumeLowPictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            volumeLowPictureBox.Location = new Point(451, 48);
            volumeLowPictureBox.Name = "volumeLowPictureBox";
            volumeLowPictureBox.Size = new Size(26, 26);
            volumeLowPictureBox.TabIndex = 10;
            volumeLowPictureBox.TabStop = false;
            // volumeHighPictureBox
            volumeHighPictureBox.Anchor = AnchorStyles.None;
            volumeHighPictureBox.BackgroundImage = (Image) resources.GetObject("volumeHighPictureBox.BackgroundImage");
            volumeHighPictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            volumeHighPictureBox.Location = new Point(615, 48);
            volumeHighPictureBox.Name = "volumeHighPictureBox";
            volumeHighPictureBox.Size = new Size(26, 26);
            volumeHighPictureBox.TabIndex = 11;
            volumeHighPictureBox.TabStop = false;
            // comboBoxPanel
            comboBoxPanel.Anchor = AnchorStyles.Right;
            tableLayoutPanel.SetColumnSpan(comboBoxPanel, 3);
            comboBoxPanel.Controls.Add(overComboBoxButton);
            comboBoxPanel.Controls.Add(deviceListComboBox);
            comboBoxPanel.Location = new Point(451, 9);
            comboBoxPanel.MinimumSize = new Size(150, 24);
            comboBoxPanel.Name = "comboBoxPanel";
            comboBoxPanel.Size = new Size(196, 26);
            comboBoxPanel.TabIndex = 12;
            // overComboBoxButton
            overComboBoxButton.BackColor = SystemColors.ControlLightLight;
            overComboBoxButton.BackgroundImage = (Image) resources.GetObject("overComboBoxButton.BackgroundImage");
            overComboBoxButton.BackgroundImageLayout = ImageLayout.Zoom;
            overComboBoxButton.FlatStyle = FlatStyle.Flat;
            overComboBoxButton.Location = new Point(174, 1);
            overComboBoxButton.Name = "overComboBoxButton";
            overComboBoxButton.Size = new Size(23, 23);
            overComboBoxButton.TabIndex = 7;
            overComboBoxButton.TabStop = false;
            overComboBoxButton.UseVisualStyleBackColor = false;
            overComboBoxButton.EnabledChanged += OverComboBoxButtonEnabledChanged;
            overComboBoxButton.MouseClick += OverComboBoxButtonMouseClick;
            overComboBoxButton.MouseEnter += OverComboBoxButtonMouseEnter;
            // VoicemailPlayerForm
            AutoScaleDimensions = new SizeF(96f, 96f);
            BackColor = SystemColors.ControlLightLight;
            ClientSize = new Size(650, 72);
            Controls.Add(tableLayoutPanel);
            ForeColor = SystemColors.ControlLightLight;
            Location = new Point(0, 0);
            MinimumSize = new Size(540, 69);
            Name = "VoicemailPlayerForm";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "VoicemailPlayerForm";
            ADXNewInspector += VoicemailPlayerForm_ADXNewInspector;
            Load += VoicemailPlayerForm_Load;
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ((ISupportInitialize) volumeLowPictureBox).EndInit();
            ((ISupportInitialize) volumeHighPictureBox).EndInit();
            comboBoxPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
