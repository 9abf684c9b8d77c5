// Stand-in for UnityEngine.MonoBehaviour (plain, for running the game's scripts off-engine): coroutines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts. The engine's messages (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate,
    /// OnDisable, OnDestroy) are found by name, at any visibility. Coroutines run in the frame loop.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal int m_Coroutines; // running coroutines started by this behaviour

        /// <summary>Starts a coroutine; its first step runs before this returns. Not started on an inactive object (returns null).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, this)) Scheduler.Stop(routine);
        }

        public void StopAllCoroutines() { Scheduler.StopAll(this); }
    }
}
