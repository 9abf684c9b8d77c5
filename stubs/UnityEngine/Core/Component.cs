// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>A part of a GameObject. Its name and tag are its GameObject's.</summary>
    public class Component : Object
    {
        GameObject m_GameObject;
        // Lifecycle state kept by the engine's frame loop.
        internal bool m_Awoken;
        internal bool m_Live;      // OnEnable has run and OnDisable has not
        internal bool m_Started;
        internal Messages m_Messages;

        public Component()
        {
            m_GameObject = Engine.s_Constructing;
            m_Messages = Messages.For(GetType());
        }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject == null ? m_Name : m_GameObject.name; }
            set { if (m_GameObject == null) m_Name = value; else m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive) { return m_GameObject.GetComponentInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
    }

    /// <summary>A component that can be enabled and disabled (OnEnable/OnDisable follow).</summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!m_Destroyed) Engine.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Live; } }
    }
}
