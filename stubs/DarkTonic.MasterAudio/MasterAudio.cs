// Stand-in for the Master Audio plug-in (not rebuilt here; there is no sound device): each call
// prints what it would play or stop; the volumes are kept in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static PlaySoundResult PlaySound(string sType)
        {
            Debug.Log("[audio] play " + sType);
            return new PlaySoundResult { SoundPlayed = true };
        }
        public static void StopAllOfSound(string sType) { Debug.Log("[audio] stop " + sType); }
        public static void StopAllPlaylists() { Debug.Log("[audio] stop playlists"); }
        public static void StopMixer() { Debug.Log("[audio] stop mixer"); }
        public static void ChangePlaylistByName(string playlistName) { Debug.Log("[audio] playlist " + playlistName); }
        public static void TriggerRandomPlaylistClip() { Debug.Log("[audio] random playlist clip"); }
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume
        {
            get { return PlayerPrefs.GetFloat("MA_mixerVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_mixerVolume", value); }
        }
        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat("MA_musicVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_musicVolume", value); }
        }
    }
}
