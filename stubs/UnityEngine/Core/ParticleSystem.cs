// Stand-in for UnityEngine.ParticleSystem (plain, for running the game's scripts off-engine): playing state only.
using System;

namespace UnityEngine
{
    /// <summary>Emits nothing; Play and Stop set isPlaying.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }
}
