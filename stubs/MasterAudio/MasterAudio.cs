// Stand-in for Master Audio (Dark Tonic, Unity asset): volumes and mutes kept as values; sounds are not played.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static float MasterVolumeLevel { get; set; } = 1f;
        public static bool MixerMuted { get; set; }
        public static float PlaylistMasterVolume { get; set; } = 1f;
        public static bool PlaylistsMuted { get; set; }

        // Plays nothing: there is no sound device.
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null)
        {
        }
    }

    // Marks a string field as naming a sound group.
    public class SoundGroupAttribute : PropertyAttribute
    {
    }
}
