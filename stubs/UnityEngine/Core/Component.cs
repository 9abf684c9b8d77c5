// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (plain, for running the game's scripts off-engine).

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

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(false); }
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
