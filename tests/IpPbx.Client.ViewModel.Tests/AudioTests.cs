/*
 * Checks AudioViewModel against Managers, passed as both dependencies, which collects the calls it
 * receives in Log and lets a test raise the manager's audio mode event. Mode and volume set in the
 * view model go to the manager, while changes from the manager are only shown. The third
 * constructor argument starts the view model in remote desktop state.
 */
using System.Collections.Generic;
using System.Windows;
using IpPbx.Client.ViewModel.Interfaces;
using Xunit;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>
    /// The Host fixture provides the X display the view model needs.
    /// </summary>
    [Collection("Host")]
    public class AudioTests
    {
        [Fact]
        public void MirrorsTheManager_AndSendsModeAndVolumeChangesBack()
        {
            var managers = new Managers();

            var audio = new AudioViewModel(managers, managers, false);

            // Starts from the manager's state, handset at 50, and constructing sends nothing.
            Assert.Equal(AudioMode.Handset, audio.AudioMode);
            Assert.Equal(50, audio.VolumeInPercent);
            Assert.True(audio.IsSelectedModeEnabled);
            Assert.Empty(managers.Log);

            audio.AudioMode = AudioMode.Headset;

            // Choosing headset sends the mode, then the headset volume of 20, in that order; the
            // view model then shows 20.
            Assert.Equal(new[] { "SetRequiredAudioMode Headset", "SetVolume 20 Headset" }, managers.Log);
            Assert.Equal(20, audio.VolumeInPercent);
            Assert.False(audio.IsSelectedModeEnabled);
        }

        /// <summary>
        /// Volume moves by 5 and is clamped to 0..100: 97 + 5 = 102 gives 100, and 3 - 5 = -2 gives
        /// 0.
        /// </summary>
        [Theory]
        [InlineData(50, true, 55)]
        [InlineData(97, true, 100)]
        [InlineData(50, false, 45)]
        [InlineData(3, false, 0)]
        public void VolumeButtons_StepByFive_WithinRange(int volume, bool up, int expected)
        {
            var managers = new Managers();
            managers.Volumes[AudioMode.Handset] = volume;
            var audio = new AudioViewModel(managers, managers, false);

            (up ? audio.OnVolumeUp : audio.OnVolumeDown).Execute(null);

            Assert.Equal(expected, audio.VolumeInPercent);
            // The new volume is also written to the manager's handset volume.
            Assert.Equal(expected, managers.Volumes[AudioMode.Handset]);
        }

        [Fact]
        public void ManagerChanges_AreShownButNotSentBack()
        {
            var managers = new Managers();
            var audio = new AudioViewModel(managers, managers, false);
            var changed = new List<string>();
            audio.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // Set before the event, so the device state change reads only headset as available.
            managers.Available = new AvailableAudioModes { IsHeadsetAvailable = true };

            // VolumeChangedOnly keeps the mode at handset but takes volume 70; DeviceStateChanged
            // rereads availability.
            managers.RaiseAudioModeChanged(new AudioModeChangedFromMgrEventArgs { AudioModeWithVolume = new AudioModeWithVolume { AudioMode = AudioMode.Headset, VolumeInPercent = 70 }, VolumeChangedOnly = true, DeviceStateChanged = true });

            Assert.Equal(AudioMode.Handset, audio.AudioMode);
            Assert.Equal(70, audio.VolumeInPercent);
            Assert.False(audio.IsHandsetAvailable);
            Assert.True(audio.IsHeadsetAvailable);
            Assert.Empty(managers.Log);

            // Without VolumeChangedOnly the mode is taken too and AudioMode change is raised,
            // still with nothing sent back.
            managers.RaiseAudioModeChanged(new AudioModeChangedFromMgrEventArgs { AudioModeWithVolume = new AudioModeWithVolume { AudioMode = AudioMode.Headset, VolumeInPercent = 70 } });

            Assert.Equal(AudioMode.Headset, audio.AudioMode);
            Assert.Contains("AudioMode", changed);
            Assert.Empty(managers.Log);
        }

        [Fact]
        public void RemoteDesktop_HidesTheControlAndClearsDevices_UntilItEnds()
        {
            var managers = new Managers();
            // true starts in remote desktop state: hidden, with no device available.
            var audio = new AudioViewModel(managers, managers, true);

            Assert.Equal(Visibility.Hidden, audio.IsVisible);
            Assert.False(audio.IsHandsetAvailable || audio.IsHandsfreeAvailable || audio.IsHeadsetAvailable);

            // Ending remote desktop shows the control again and restores handset and handsfree.
            audio.RdpStateActive = false;

            Assert.Equal(Visibility.Visible, audio.IsVisible);
            Assert.True(audio.IsHandsetAvailable && audio.IsHandsfreeAvailable);
        }
    }
}
