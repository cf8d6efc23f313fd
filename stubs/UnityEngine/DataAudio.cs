// Stand-in for Unity's AudioSource and AudioClip: sources keep their state, nothing is heard (headless; see README).
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }
    }

    // A source plays from Play until Stop, or until a non-looping clip of known length has run out (in unscaled time).
    public class AudioSource : Behaviour
    {
        private bool Playing;
        private bool Paused;
        private float StartedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!Playing || Paused)
                {
                    return false;
                }
                float Length = clip == null ? 0f : clip.length;
                if (!loop && Length > 0f && Time.unscaledTime - StartedAt >= Length)
                {
                    Playing = false;
                }
                return Playing;
            }
        }

        public void Play()
        {
            Playing = true;
            Paused = false;
            StartedAt = Time.unscaledTime;
        }

        public void Stop()
        {
            Playing = false;
            Paused = false;
        }
    }
}
