// Stand-in for UnityEngine.GameObject and UnityEngine.SendMessageOptions (plain, for running the game's scripts off-engine).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    /// <summary>
    /// An object in a scene (or an asset, e.g. a prefab, that belongs to no scene: no messages, not found).
    /// Holds a Transform and components. Active when it and all its parents are active (activeInHierarchy).
    /// </summary>
    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        /// <summary>The scene this object belongs to when it is a root (null: an asset). Children follow their root.</summary>
        internal SceneData m_Scene;
        internal readonly List<Component> m_Components = new List<Component>();
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, SceneManager.TargetScene) { }

        internal GameObject(string name, SceneData scene)
        {
            m_Name = name ?? "";
            m_Scene = scene;
            m_Transform = (Transform)Engine.Construct(this, typeof(Transform));
            m_Components.Add(m_Transform);
            Engine.gameObjects.Add(this);
            Engine.components.Add(m_Transform);
            if (scene != null && Engine.deferDepth > 0) Engine.Defer(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        internal SceneData RootScene
        {
            get
            {
                Transform t = m_Transform;
                while (t.m_Parent != null) t = t.m_Parent;
                return t.gameObject.m_Scene;
            }
        }

        // ---------------- activity ----------------

        public bool activeSelf { get { return m_ActiveSelf; } }

        /// <summary>Active itself, every parent active, and in a scene (not an asset), not destroyed.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    if (!t.gameObject.m_ActiveSelf) return false;
                    if (t.m_Parent == null) return t.gameObject.m_Scene != null;
                    t = t.m_Parent;
                }
            }
        }

        /// <summary>It and all its parents are active (activeInHierarchy without the scene test, so it also holds inside a prefab).</summary>
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }

        /// <summary>Activates or deactivates; components get Awake/OnEnable/OnDisable as activeInHierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        // ---------------- components ----------------

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds a component; when the object is active in a scene its Awake and OnEnable run before this returns.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == null) throw new ArgumentNullException("componentType");
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
                throw new ArgumentException("AddComponent: " + componentType + " is not a component type that can be added.");
            if (m_Destroyed) return null;
            Component c = AddComponentInternal(componentType);
            Engine.RefreshComponent(c);
            return c;
        }

        internal Component AddComponentInternal(Type componentType)
        {
            Component c = Engine.Construct(this, componentType);
            m_Components.Add(c);
            Engine.components.Add(c);
            Serialization.InitEmpty(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (go.m_Destroyed || (!includeInactive && !go.ActiveChain)) return;
            foreach (Component c in go.m_Components)
                if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                CollectInChildren(child.gameObject, includeInactive, list);
        }

        /// <summary>This object first, then each parent up to the root; only active objects unless includeInactive.</summary>
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                GameObject go = t.gameObject;
                if (!includeInactive && !go.ActiveChain) continue;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

        // ---------------- messages ----------------

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        /// <summary>
        /// Calls the method of that name (any visibility; with the value as its one argument, or with none) on every
        /// MonoBehaviour of this object, enabled or not. Nothing is sent to an inactive object. This is how the host
        /// fires an animation event by name.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                if (Messages.Send(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        // ---------------- finding ----------------

        /// <summary>The first active object in a loaded scene with that name ("a/b" paths match parents too), or null.</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.gameObjects.ToArray())
            {
                if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = t != null && t.gameObject.m_Name == parts[i];
                }
                if (ok && rooted && t.m_Parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.gameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
