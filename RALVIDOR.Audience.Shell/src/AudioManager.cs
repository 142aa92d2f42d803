using System;
using NAudio.CoreAudioApi;

namespace RALVIDOR.Audience.Shell
{
    /// <summary>
    /// Master volume of this machine's default playback device, reported in the audience ping response.
    /// </summary>
    internal static class AudioManager
    {
        public static bool GetMasterVolumeMute()
        {
            using (var enumerator = new MMDeviceEnumerator())
            using (MMDevice device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
            {
                return device.AudioEndpointVolume.Mute;
            }
        }

        public static int GetMasterVolumeOf100()
        {
            using (var enumerator = new MMDeviceEnumerator())
            using (MMDevice device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
            {
                return (int)Math.Round(device.AudioEndpointVolume.MasterVolumeLevelScalar * 100);
            }
        }
    }
}
