// Stand-in of Unity's audio for the headless build: sources keep their settings and record what they play; no sound.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A placeholder: the build carries no sounds.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        [System.NonSerialized] bool playing;

        /// <summary>What the sources played, oldest first (clip name, volume; the last 100), for tests to read.</summary>
        public static readonly List<(string clip, float volume)> played = new();

        public bool isPlaying => playing;

        public void Play()
        {
            playing = clip != null;
            Record(clip, volume);
        }
        public void Pause() => playing = false;
        public void UnPause() => playing = clip != null;
        public void PlayOneShot(AudioClip clip, float volumeScale) => Record(clip, volume * volumeScale);

        static void Record(AudioClip clip, float volume)
        {
            lock (played)
            {
                played.Add((clip != null ? clip.name : null, volume));
                if (played.Count > 100) played.RemoveAt(0);
            }
        }
    }
}
