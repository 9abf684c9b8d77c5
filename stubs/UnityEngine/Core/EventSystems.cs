// Stand-in for UnityEngine.EventSystems (UIBehaviour, EventSystem, EventTrigger, EventTriggerType, BaseEventData, PointerEventData).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityStandIn;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>EventSystem.current always exists; IsPointerOverGameObject answers Host.PointerOverUI.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        public static EventSystem current
        {
            get
            {
                // Makes and keeps an EventSystem when none is set, while Unity's current stays
                // null until one is enabled.
                if (IsNullish(s_Current)) s_Current = new EventSystem();
                return s_Current;
            }
            set { s_Current = value; }
        }

        void OnEnable() { s_Current = this; }

        public bool IsPointerOverGameObject() { return Host.PointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return Host.PointerOverUI; }

        internal static void Reset() { s_Current = null; }
    }

    public class BaseEventData
    {
        readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public enum EventTriggerType
    {
        PointerDown = 2, PointerClick = 4
    }

    /// <summary>
    /// Calls the entries of a pointer event's type. There is no pointer: a test fires one by calling the event's method,
    /// e.g. OnPointerDown(new PointerEventData(EventSystem.current)).
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
            set { m_Delegates = value; }
        }

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e != null && e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }

        /// <summary>
        /// This is the only handler, unlike Unity's EventTrigger, which also has OnPointerClick and
        /// others, so PointerClick entries (the default eventID) are never run here.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
    }
}
