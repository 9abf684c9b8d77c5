// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): scenes are what the host builds for their names.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    /// <summary>A loaded scene (internal record behind Scene).</summary>
    internal sealed class SceneData
    {
        static int s_NextHandle;
        internal readonly string name;
        internal readonly int handle = ++s_NextHandle;
        internal bool loaded = true;
        internal SceneData(string name) { this.name = name; }
    }

    public struct Scene
    {
        internal readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data == null ? null : m_Data.name; } }
        public int handle { get { return m_Data == null ? 0 : m_Data.handle; } }

        public static bool operator ==(Scene a, Scene b) { return ReferenceEquals(a.m_Data, b.m_Data); }
        public static bool operator !=(Scene a, Scene b) { return !ReferenceEquals(a.m_Data, b.m_Data); }
        public override bool Equals(object other) { return other is Scene && this == (Scene)other; }
        public override int GetHashCode() { return handle; }
    }

    /// <summary>
    /// Loads scenes by name: a Single load destroys every scene object that DontDestroyOnLoad did not keep, then runs the
    /// builder registered with Host.RegisterScene for that name (or nothing); Awake/OnEnable of what it built run once it
    /// returns. LoadScene happens at the end of the current frame; LoadSceneAsync's progress rises by 0.3 at the start of
    /// each frame to 0.9 and waits there for allowSceneActivation; the load happens at the end of a frame.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static SceneData s_Active = new SceneData("");
        internal static SceneData s_DontDestroy = new SceneData("DontDestroyOnLoad");
        static SceneData s_Loading;
        static readonly List<SceneLoadOperation> s_Operations = new List<SceneLoadOperation>();

        /// <summary>Where a new GameObject goes: the scene being built, else the active scene.</summary>
        internal static SceneData TargetScene { get { return s_Loading ?? s_Active; } }

        public static Scene GetActiveScene() { return new Scene(s_Active); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            SceneLoadOperation op = new SceneLoadOperation(sceneName, mode);
            op.m_Progress = 0.9f; // a plain LoadScene loads at the end of this frame
            s_Operations.Add(op);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            SceneLoadOperation op = new SceneLoadOperation(sceneName, mode);
            s_Operations.Add(op);
            return op;
        }

        /// <summary>Start of frame: the loads' progress rises by 0.3, up to 0.9.</summary>
        internal static void AdvanceLoads()
        {
            foreach (SceneLoadOperation op in s_Operations.ToArray()) op.Advance();
        }

        /// <summary>End of frame: the loads at 0.9 whose activation is allowed happen now.</summary>
        internal static void ProcessLoads()
        {
            foreach (SceneLoadOperation op in s_Operations.ToArray())
            {
                op.Tick();
                if (op.isDone) s_Operations.Remove(op);
            }
        }

        /// <summary>Loads a scene at once.</summary>
        internal static void LoadNow(string sceneName, LoadSceneMode mode)
        {
            SceneData scene = new SceneData(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.gameObjects.ToArray())
                    if (!go.m_Destroyed && go.transform.m_Parent == null && go.m_Scene != null && !ReferenceEquals(go.m_Scene, s_DontDestroy))
                        Engine.DestroyNow(go);
                s_Active.loaded = false;
                s_Active = scene;
                Time.LevelLoaded();
            }
            Action build;
            if (!s_Builders.TryGetValue(sceneName, out build)) return;
            SceneData previous = s_Loading;
            s_Loading = scene;
            Engine.deferDepth++;
            try { build(); }
            finally
            {
                s_Loading = previous;
                Engine.EndDefer();
            }
        }

        internal static void Reset()
        {
            s_Builders.Clear();
            s_Operations.Clear();
            s_Loading = null;
            s_Active = new SceneData("");
            s_DontDestroy = new SceneData("DontDestroyOnLoad");
        }
    }

    internal sealed class SceneLoadOperation : AsyncOperation
    {
        readonly string m_Scene;
        readonly LoadSceneMode m_Mode;

        internal SceneLoadOperation(string scene, LoadSceneMode mode)
        {
            m_Scene = scene;
            m_Mode = mode;
        }

        internal void Advance()
        {
            if (m_IsDone || m_Progress >= 0.9f) return;
            m_Progress = m_Progress + 0.3f > 0.89f ? 0.9f : m_Progress + 0.3f;
        }

        internal override void Tick()
        {
            if (m_IsDone || m_Progress < 0.9f || !allowSceneActivation) return;
            m_IsDone = true;
            m_Progress = 1f;
            SceneManager.LoadNow(m_Scene, m_Mode);
        }
    }
}
