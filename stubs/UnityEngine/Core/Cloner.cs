// Part of the stand-in for UnityEngine.Object.Instantiate: cloning a hierarchy and its serialized fields (internal).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate: new GameObjects with the same names (the root's + "(Clone)"), active flags, tags, layers and local
    /// transforms; each component re-created with its serialized fields deep-copied; references to objects inside the
    /// original hierarchy point to their clones (UnityEvent listeners on them too). Awake/OnEnable run before it returns.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNullish(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (Object.IsNullish(parent)) parent = null;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

            GameObject sourceRoot = original as GameObject;
            if (sourceRoot == null && original is Component) sourceRoot = ((Component)original).gameObject;
            if (sourceRoot == null) return CloneAsset(original, map);

            GameObject root = CloneHierarchy(sourceRoot, null, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                Component to = (Component)pair.Value;
                Serialization.CopyFields(from, to, map);
                Serialization.InitEmpty(to);
                Behaviour b = from as Behaviour;
                if (b != null) ((Behaviour)to).m_Enabled = b.m_Enabled;
            }
            root.m_Name = sourceRoot.m_Name + "(Clone)";

            Transform src = sourceRoot.transform, t = root.transform;
            if (parent != null)
            {
                t.Attach(parent);
                if (placed) { t.position = position; t.rotation = rotation; }
                else if (worldPositionStays) { t.position = src.position; t.rotation = src.rotation; }
            }
            else
            {
                root.m_Scene = SceneManager.TargetScene;
                if (placed) { t.m_LocalPosition = position; t.m_LocalRotation = rotation; }
                else { t.m_LocalPosition = src.position; t.m_LocalRotation = src.rotation; }
            }
            Engine.Refresh(root);
            return (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.m_Name, (SceneData)null);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.m_Tag = source.m_Tag;
            go.m_Layer = source.m_Layer;
            Transform st = source.transform, t = go.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if (parent != null) t.Attach(parent);
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed) continue;
                map[c] = go.AddComponentInternal(c.GetType());
            }
            foreach (Transform child in st.m_Children.ToArray())
                if (!child.m_Destroyed) CloneHierarchy(child.gameObject, t, map);
            return go;
        }

        static Object CloneAsset(Object original, Dictionary<object, object> map)
        {
            Object copy = Engine.CreateObject(original.GetType());
            map[original] = copy;
            Serialization.CopyFields(original, copy, map);
            Serialization.InitEmpty(copy);
            copy.m_Name = original.m_Name + "(Clone)";
            ScriptableObject so = copy as ScriptableObject;
            if (so != null) Engine.WakeAsset(so);
            return copy;
        }
    }
}
