// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T0>, UnityAction delegates).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners called in the order added; Invoke calls a snapshot, so listeners may add listeners. When a
    /// component holding the event is instantiated, listeners whose target is inside the original point to the clone
    /// (as the Inspector's wiring does).
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

        internal void Add(Delegate d) { if (d != null) m_Calls.Add(d); }
        internal Delegate[] Snapshot() { return m_Calls.ToArray(); }

        internal UnityEventBase CloneRemapped(Dictionary<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.m_Calls = new List<Delegate>();
            foreach (Delegate d in m_Calls) copy.m_Calls.Add(Serialization.Remap(d, map));
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
