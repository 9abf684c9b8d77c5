// The host API of the engine stand-in (not Unity's): runs frames, sets input and screen, builds scenes, resets everything; for the example and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
    /// <summary>
    /// Drives the engine stand-in in place of Unity's player loop. A test calls Reset (with its own PlayerPrefs file),
    /// registers scene builders, loads the first scene, then runs frames and sets input between them.
    /// </summary>
    public static class Host
    {
        static float s_FrameTime = 1f / 30f;
        static SystemLanguage s_Language = SystemLanguage.English;

        /// <summary>Raised first by Reset, so stand-ins and game code with static state can clear it.</summary>
        public static event Action Resetting;

        /// <summary>Exceptions thrown by scripts inside engine calls (messages, coroutines, SendMessage); the frame went on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<(string name, IDictionary<string, object> data)> AnalyticsEvents = new List<(string name, IDictionary<string, object> data)>();
        public static readonly List<(string id, double progress)> AchievementReports = new List<(string id, double progress)>();
        public static readonly List<(string board, long score)> ScoreReports = new List<(string board, long score)>();
        /// <summary>How many times Social.ShowAchievementsUI opened the platform's achievements screen.</summary>
        public static int AchievementsUIShown;
        /// <summary>What EventSystem.IsPointerOverGameObject answers.</summary>
        public static bool PointerOverUI;

        static Host() { PlayerPrefs.Open(NewPrefsPath()); }

        static string NewPrefsPath() { return Path.Combine(Path.GetTempPath(), "standin-prefs-" + Guid.NewGuid().ToString("N") + ".json"); }

        // ---------------- lifetime ----------------

        /// <summary>
        /// Back to a fresh start: raises Resetting, destroys every object (DontDestroyOnLoad ones and assets too; their
        /// OnDisable/OnDestroy run, errors only logged), forgets scene builders and resources, sets time, input, screen
        /// (1024x576), language (English) and the records back, then opens PlayerPrefs at prefsPath (null: a new temp file).
        /// </summary>
        public static void Reset(string prefsPath = null)
        {
            if (Resetting != null) Resetting();
            Engine.Teardown();
            SceneManager.Reset();
            UnityEngine.Resources.Reset();
            UnityEngine.Time.Reset();
            Input.Reset();
            EventSystem.Reset();
            s_FrameTime = 1f / 30f;
            Screen.s_Width = 1024;
            Screen.s_Height = 576;
            s_Language = SystemLanguage.English;
            PointerOverUI = false;
            Exceptions.Clear();
            OpenedUrls.Clear();
            AnalyticsEvents.Clear();
            AchievementReports.Clear();
            ScoreReports.Clear();
            AchievementsUIShown = 0;
            PlayerPrefs.Open(prefsPath ?? NewPrefsPath());
        }

        /// <summary>The PlayerPrefs file in use.</summary>
        public static string PrefsPath { get { return PlayerPrefs.s_Path; } }

        // ---------------- scenes ----------------

        /// <summary>What a scene holds: build runs when the scene loads; Awake/OnEnable of what it made run after it returns.</summary>
        public static void RegisterScene(string name, Action build) { SceneManager.s_Builders[name] = build; }

        /// <summary>Loads that scene now (a Single load).</summary>
        public static void LoadFirstScene(string name) { SceneManager.LoadNow(name, LoadSceneMode.Single); }

        // ---------------- frames ----------------

        /// <summary>Seconds per frame (default 1/30).</summary>
        public static float FrameTime
        {
            get { return s_FrameTime; }
            set { if (value <= 0f) throw new ArgumentOutOfRangeException("value"); s_FrameTime = value; }
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Engine.RunFrame();
        }

        /// <summary>Runs enough frames for s seconds of unscaled time to pass.</summary>
        public static void Seconds(float s)
        {
            int frames = (int)Math.Ceiling(s / s_FrameTime - 1e-4);
            Frame(Math.Max(0, frames));
        }

        // ---------------- input, screen, language ----------------

        public static Vector3 MousePosition
        {
            get { return Input.s_MousePosition; }
            set { Input.s_MousePosition = value; }
        }

        /// <summary>Presses a mouse button: held from now, GetMouseButtonDown true during the next frame.</summary>
        public static void MouseDown(int button = 0)
        {
            Input.s_Held[button] = true;
            Input.s_DownFrame[button] = UnityEngine.Time.frameCount + 1;
        }

        /// <summary>Releases a mouse button: GetMouseButtonUp true during the next frame.</summary>
        public static void MouseUp(int button = 0)
        {
            Input.s_Held[button] = false;
            Input.s_UpFrame[button] = UnityEngine.Time.frameCount + 1;
        }

        /// <summary>The touches Input reports from now on (until set again; none clears them).</summary>
        public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        public static void SetAxis(string name, float value) { Input.s_Axes[name] = value; }

        public static void SetScreen(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        /// <summary>What Application.systemLanguage answers.</summary>
        public static SystemLanguage SystemLanguage
        {
            get { return s_Language; }
            set { s_Language = value; }
        }

        // ---------------- assets ----------------

        /// <summary>A new asset GameObject (a prefab): in no scene, so it gets no messages and is not found; Instantiate it.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, (SceneData)null); }

        /// <summary>A blank asset of type T (Sprite, AudioClip, Material, a ScriptableObject, or a prefab GameObject) with that name.</summary>
        public static T Asset<T>(string name) where T : UnityEngine.Object
        {
            if (typeof(T) == typeof(GameObject)) return (T)(UnityEngine.Object)Prefab(name);
            UnityEngine.Object o = typeof(ScriptableObject).IsAssignableFrom(typeof(T))
                ? ScriptableObject.CreateInstance(typeof(T))
                : Engine.CreateObject(typeof(T));
            o.m_Name = name ?? "";
            return (T)o;
        }

        /// <summary>Resources.Load(path) gives this object from now on (until Reset).</summary>
        public static void RegisterResource(string path, UnityEngine.Object o) { UnityEngine.Resources.s_Registered[path] = o; }

        /// <summary>
        /// Fills the component's still-empty (null) serialized fields, as a scene holds them: a GameObject field gets an
        /// inactive blank child named after the field, a Transform field an active child's Transform, an engine component
        /// field (Text, Image, Animator, AudioSource, Slider, Camera...) an active child holding a new one; AudioClip and
        /// Sprite fields get blank assets named after the field. Game scripts, ScriptableObjects and arrays are left alone.
        /// </summary>
        public static void Fill(Component c)
        {
            if (UnityEngine.Object.IsNullish(c)) return;
            foreach (FieldInfo f in Serialization.Fields(c.GetType()))
            {
                if (!ReferenceEquals(f.GetValue(c), null)) continue;
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(GameObject))
                {
                    GameObject go = Child(c, f.Name);
                    go.SetActive(false);
                    value = go;
                }
                else if (t == typeof(Transform)) value = Child(c, f.Name).transform;
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(GameObject).Assembly)
                    value = Child(c, f.Name).AddComponent(t);
                else if (t == typeof(AudioClip) || t == typeof(Sprite))
                {
                    UnityEngine.Object asset = Engine.CreateObject(t);
                    asset.m_Name = f.Name;
                    value = asset;
                }
                if (value != null) f.SetValue(c, value);
            }
        }

        static GameObject Child(Component c, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(c.transform, false);
            return go;
        }
    }
}
