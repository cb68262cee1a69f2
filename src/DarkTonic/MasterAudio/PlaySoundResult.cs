/*
 * Holds the outcome of a sound request as two flags, played and scheduled, both false until set.
 */
using System;

namespace DarkTonic.MasterAudio {
    [Serializable]
    public class PlaySoundResult {
        public PlaySoundResult() {
            SoundPlayed = false;
            SoundScheduled = false;
        }

        public bool SoundPlayed { get; set; }

        public bool SoundScheduled { get; set; }
    }
}
