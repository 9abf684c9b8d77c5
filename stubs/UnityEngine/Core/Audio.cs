// Stand-in for UnityEngine.AudioSource and UnityEngine.AudioClip (plain, for running the game's scripts off-engine): no sound, state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sound asset with no samples (blank placeholder art); make one with AudioClip.Create.</summary>
    public sealed class AudioClip : Object
    {
        [SerializeField] int m_Samples;
        [SerializeField] int m_Channels = 1;
        [SerializeField] int m_Frequency = 44100;

        internal AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.m_Name = name ?? "";
            clip.m_Samples = Math.Max(0, lengthSamples);
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            return clip;
        }
    }

    /// <summary>
    /// Keeps clip, volume and whether it is playing (Play with a clip sets isPlaying until Stop; there
    /// is no playback clock). PlayOneShot adds the clip to PlayedOneShots, so tests can see what was played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [NonSerialized] bool m_Playing;

        /// <summary>Not Unity's: every clip PlayOneShot was given, in order (stand-in record for tests).</summary>
        [NonSerialized] public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();
        /// <summary>Not Unity's: how many times Play started a clip (stand-in record for tests).</summary>
        [NonSerialized] public int PlayCount;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Math.Max(0f, Math.Min(1f, value)); } }
        public bool isPlaying { get { return m_Playing; } }

        public void Play()
        {
            if (Object.IsNullish(m_Clip)) return;
            m_Playing = true;
            PlayCount++;
        }

        public void Stop() { m_Playing = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (Object.IsNullish(clip))
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            PlayedOneShots.Add(clip);
        }

        /// <summary>Plays the clip on a new "One shot audio" object at position; the clips here have no length, so it goes at the frame's end.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            go.AddComponent<AudioSource>().PlayOneShot(clip, volume);
            Object.Destroy(go);
        }
    }
}
