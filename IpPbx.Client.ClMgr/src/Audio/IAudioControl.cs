/*
 * Declares the audio operations callers may use: reading the mode, volumes and available modes,
 * and setting the mode or one mode's volume.
 */
using IpPbx.Client.ViewModel.Interfaces;

namespace IpPbx.Client.ClMgr.Audio
{
    public interface IAudioControl
    {
        AudioModeWithVolume GetAudioModeWithVolume();

        AvailableAudioModes GetAvailableAudioModes();

        int GetVolume(AudioMode audioMode);

        void SetRequiredAudioMode(AudioMode audioMode);

        void SetVolume(int volumeInPercent, AudioMode audioMode);
    }
}
