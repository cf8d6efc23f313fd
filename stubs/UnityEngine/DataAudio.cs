// Stand-in for Unity's AudioSource and AudioClip: sources keep their state, nothing is heard (headless; see README).
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip Clip = new AudioClip();
            Clip.name = name;
            Clip.samples = lengthSamples;
            Clip.channels = channels;
            Clip.frequency = frequency;
            return Clip;
        }
    }

    // A source plays from Play until Stop, or until a non-looping clip of known length has run out (in unscaled time).
    public class AudioSource : Behaviour
    {
        private bool Playing;
        private bool Paused;
        private float StartedAt;
        private float PausedAt;

        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }

        public float time
        {
            get
            {
                if (!Playing)
                {
                    return 0f;
                }
                float Elapsed = (Paused ? PausedAt : Time.unscaledTime) - StartedAt;
                float Length = clip == null ? 0f : clip.length;
                return loop && Length > 0f ? Elapsed % Length : Elapsed;
            }
            set
            {
                float Now = Paused ? PausedAt : Time.unscaledTime;
                StartedAt = Now - value;
            }
        }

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

        public void Pause()
        {
            if (Playing && !Paused)
            {
                Paused = true;
                PausedAt = Time.unscaledTime;
            }
        }

        public void UnPause()
        {
            if (Paused)
            {
                Paused = false;
                StartedAt += Time.unscaledTime - PausedAt;
            }
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }
}
