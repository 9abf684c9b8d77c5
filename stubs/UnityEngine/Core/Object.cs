// Stand-in for UnityEngine.Object (plain, for running the game's scripts off-engine): names, fake null, Destroy, Instantiate.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and is false as a
    /// bool ("fake null"). Destroy is deferred to the end of the frame; Instantiate clones a whole hierarchy.
    /// </summary>
    public class Object
    {
        static int s_NextId;

        internal string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;
        readonly int m_InstanceId = --s_NextId;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return (IsNullish(this) ? "null" : name) + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other == null) return IsNullish(this);
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return m_InstanceId; }

        internal static bool IsNullish(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNullish(x), yNull = IsNullish(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !IsNullish(o); }

        // ---------------- lifetime ----------------

        /// <summary>Destroys obj at the end of the frame (a GameObject with its children and coroutines). Null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNullish(obj) || obj.m_DestroyQueued) return;
            obj.m_DestroyQueued = true;
            Engine.pendingDestroy.Add(obj);
        }

        /// <summary>Keeps a root GameObject (or the root a component sits on) across Single scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (IsNullish(go)) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            if (go.m_Scene == null) return; // an asset
            go.m_Scene = SceneManager.s_DontDestroy;
        }

        // ---------------- finding ----------------

        /// <summary>Components (or GameObjects) of type T on active objects in loaded scenes; Behaviours only when enabled.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
            {
                foreach (GameObject go in Engine.gameObjects.ToArray())
                    if (!go.m_Destroyed && go.activeInHierarchy && go is T) found.Add((T)(Object)go);
                if (typeof(T) == typeof(GameObject)) return found.ToArray();
            }
            foreach (Component c in Engine.components.ToArray())
            {
                T t = c as T;
                if (t == null || c.m_Destroyed || c.gameObject == null || !c.gameObject.activeInHierarchy) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled) continue;
                found.Add(t);
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // ---------------- Instantiate ----------------

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, false, default(Vector3), default(Quaternion)); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, false, default(Vector3), default(Quaternion)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, true, position, rotation); }
    }
}
