// Stand-in for UnityEngine.Resources (plain, for running the game's scripts off-engine): data files and placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Load(path): an object registered with Host.RegisterResource for the path; else the data file
    /// Resources/&lt;path&gt;.json beside the program (a ScriptableObject of the asked type, filled from the JSON; a
    /// TextAsset otherwise); else a blank placeholder: an asset GameObject named after the path's last part (missing art). Results are cached per path, so loading twice gives the same object.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            Object found;
            if (s_Registered.TryGetValue(path, out found) && !Object.IsNullish(found)) return Fit(found, type);
            string key = path + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out found) && !Object.IsNullish(found)) return found;
            found = LoadNew(path, type);
            if (!ReferenceEquals(found, null)) s_Cache[key] = found;
            return found;
        }

        static Object Fit(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        static Object LoadNew(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar) + ".json");
            if (File.Exists(file))
            {
                string text = File.ReadAllText(file);
                using (JsonDocument doc = JsonDocument.Parse(text))
                {
                    if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        ScriptableObject so = ScriptableObject.CreateInstance(type);
                        Serialization.FillFromJson(so, doc.RootElement);
                        so.m_Name = name;
                        return so;
                    }
                }
                if (type.IsAssignableFrom(typeof(TextAsset)))
                {
                    TextAsset asset = new TextAsset(text);
                    asset.m_Name = name;
                    return asset;
                }
                return null;
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                string placeholderKey = path + "|" + typeof(GameObject).FullName;
                Object cached;
                if (s_Cache.TryGetValue(placeholderKey, out cached) && !Object.IsNullish(cached)) return cached;
                GameObject go = new GameObject(name, (SceneManagement.SceneData)null);
                s_Cache[placeholderKey] = go;
                return go;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogWarning("Resources.Load: nothing at '" + path + "' for " + type.Name + ".");
                return null;
            }
            Object blank = Engine.CreateObject(type); // a blank Sprite, AudioClip, Material... (missing art)
            blank.m_Name = name;
            return blank;
        }

        internal static void Reset()
        {
            s_Registered.Clear();
            s_Cache.Clear();
        }
    }
}
