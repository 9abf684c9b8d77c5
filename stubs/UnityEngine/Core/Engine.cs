// Part of the stand-in for the Unity engine: the object registry, activation (Awake/OnEnable/OnDisable), destroys and the frame loop (internal).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Component> s_PendingStart = new List<Component>();

        /// <summary>While above 0 (a scene builder runs), Awake/OnEnable wait until it ends.</summary>
        internal static int deferDepth;
        internal static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly HashSet<GameObject> s_DeferredSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

        internal static GameObject s_Constructing;
        internal static bool inFrame;
        internal static bool inFixedStep;
        /// <summary>Set once the frame has reached its WaitForEndOfFrame point.</summary>
        internal static bool pastEndOfFrame;
        static bool s_Quiet;
        static readonly HashSet<string> s_Printed = new HashSet<string>();

        // ---------------- creation ----------------

        internal static Component Construct(GameObject owner, Type type)
        {
            GameObject previous = s_Constructing;
            s_Constructing = owner;
            try { return (Component)CreateObject(type); }
            finally { s_Constructing = previous; }
        }

        internal static Object CreateObject(Type type)
        {
            try { return (Object)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        // ---------------- activation ----------------

        /// <summary>Brings every component of go and its children in line with activeInHierarchy and enabled.</summary>
        internal static void Refresh(GameObject go)
        {
            if (deferDepth > 0) { Defer(go); return; }
            List<GameObject> subtree = new List<GameObject>();
            Collect(go, subtree);
            foreach (GameObject g in subtree)
                foreach (Component c in g.m_Components.ToArray())
                    RefreshOne(c);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.m_Children.ToArray()) Collect(child.gameObject, into);
        }

        internal static void RefreshComponent(Component c)
        {
            if (deferDepth > 0) { Defer(c.gameObject); return; }
            RefreshOne(c);
        }

        internal static void Defer(GameObject go)
        {
            if (go != null && s_DeferredSet.Add(go)) deferred.Add(go);
        }

        static void RefreshOne(Component c)
        {
            GameObject go = c.gameObject;
            if (c.m_Destroyed || go == null || go.m_Destroyed) return;
            if (!c.m_Awoken && go.activeInHierarchy)
            {
                c.m_Awoken = true;
                Messages.Call(c, c.m_Messages.Awake);
                if (c.m_Destroyed || go.m_Destroyed) return;
            }
            bool active = go.activeInHierarchy;
            Behaviour b = c as Behaviour;
            bool live = active && c.m_Awoken && (b == null || b.m_Enabled);
            if (live && !c.m_Live)
            {
                c.m_Live = true;
                if (!c.m_Started)
                {
                    if (c.m_Messages.HasFrameMessages) s_PendingStart.Add(c);
                    else c.m_Started = true;
                }
                Messages.Call(c, c.m_Messages.OnEnable);
            }
            else if (!live && c.m_Live)
            {
                c.m_Live = false;
                Messages.Call(c, c.m_Messages.OnDisable);
            }
            if (!active && c is MonoBehaviour) Scheduler.StopAll((MonoBehaviour)c);
        }

        /// <summary>Ends a deferral: wakes what was built, in the order it was made.</summary>
        internal static void EndDefer()
        {
            deferDepth--;
            if (deferDepth > 0) return;
            while (deferred.Count > 0)
            {
                GameObject[] list = deferred.ToArray();
                deferred.Clear();
                s_DeferredSet.Clear();
                foreach (GameObject go in list) Refresh(go);
            }
        }

        internal static void WakeAsset(ScriptableObject so)
        {
            Messages m = Messages.For(so.GetType());
            Messages.Call(so, m.Awake);
            Messages.Call(so, m.OnEnable);
        }

        // ---------------- destroying ----------------

        internal static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100 && pendingDestroy.Count > 0; guard++)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.m_Destroyed) return;
            GameObject go = o as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            if (o is Transform)
            {
                o.m_DestroyQueued = false;
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            Component c = o as Component;
            if (c != null) { DestroyComponent(c); return; }
            o.m_Destroyed = true;
            ScriptableObject so = o as ScriptableObject;
            // A destroyed ScriptableObject gets only OnDestroy here, while Unity calls its
            // OnDisable first.
            if (so != null) Messages.Call(so, Messages.For(so.GetType()).OnDestroy);
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> subtree = new List<GameObject>();
            Collect(go, subtree);
            foreach (GameObject g in subtree)
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c.m_Live)
                    {
                        c.m_Live = false;
                        Messages.Call(c, c.m_Messages.OnDisable);
                    }
                    if (c is MonoBehaviour) Scheduler.StopAll((MonoBehaviour)c);
                }
            foreach (GameObject g in subtree)
                foreach (Component c in g.m_Components.ToArray())
                    if (c.m_Awoken && !c.m_Destroyed) Messages.Call(c, c.m_Messages.OnDestroy);
            foreach (GameObject g in subtree)
            {
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
            if (go.transform.m_Parent != null) go.transform.Attach(null);
            Compact();
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Live)
            {
                c.m_Live = false;
                Messages.Call(c, c.m_Messages.OnDisable);
            }
            if (c is MonoBehaviour) Scheduler.StopAll((MonoBehaviour)c);
            if (c.m_Awoken) Messages.Call(c, c.m_Messages.OnDestroy);
            c.m_Destroyed = true;
            if (c.gameObject != null) c.gameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
            Compact();
        }

        static void Compact()
        {
            gameObjects.RemoveAll(g => g.m_Destroyed);
            components.RemoveAll(c => c.m_Destroyed);
        }

        /// <summary>Host.Reset: destroys everything (OnDisable/OnDestroy run, errors only logged), then forgets it all.</summary>
        internal static void Teardown()
        {
            s_Quiet = true;
            try
            {
                deferDepth = 0;
                deferred.Clear();
                s_DeferredSet.Clear();
                for (int guard = 0; guard < 10 && gameObjects.Count > 0; guard++)
                {
                    foreach (GameObject go in gameObjects.ToArray())
                        if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
                    foreach (GameObject go in gameObjects.ToArray())
                        if (!go.m_Destroyed) DestroyNow(go);
                }
            }
            finally { s_Quiet = false; }
            foreach (GameObject go in gameObjects) go.m_Destroyed = true;
            foreach (Component c in components) c.m_Destroyed = true;
            gameObjects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            s_PendingStart.Clear();
            deferred.Clear();
            s_DeferredSet.Clear();
            deferDepth = 0;
            Scheduler.Clear();
            s_Printed.Clear();
            inFrame = inFixedStep = pastEndOfFrame = false;
        }

        // ---------------- errors ----------------

        internal static void Report(Exception e, Object target, string method)
        {
            string where = (ReferenceEquals(target, null) ? "?" : target.GetType().Name) + "." + method;
            string line = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
            Host.Exceptions.Add(e);
            // Every exception is added to Host.Exceptions, but it is printed to standard error
            // only the first time its text (target type, method, exception type and message)
            // appears, never while Teardown runs, and with at most four stack frames; Unity logs
            // each occurrence with its full trace.
            if (s_Quiet || !s_Printed.Add(line)) return;
            List<string> frames = new List<string>();
            foreach (string f in (e.StackTrace ?? "").Split('\n'))
            {
                if (f.Contains(" System.Reflection.") || f.Contains(" System.RuntimeMethodHandle")) continue;
                if (f.Contains(" UnityEngine.Messages.") || f.Contains(" UnityEngine.Scheduler.") || frames.Count == 4) break;
                frames.Add(f.TrimEnd());
            }
            Console.Error.WriteLine("[stand-in] " + line + (frames.Count > 0 ? "\n" + string.Join("\n", frames) : ""));
        }

        // ---------------- the frame ----------------

        /// <summary>
        /// One frame: Start for the pending, fixed steps (FixedUpdate, then Physics.Simulate) as time accumulates, Start again
        /// for what they made, Update, coroutines, LateUpdate, WaitForEndOfFrame coroutines, deferred destroys, scene loads.
        /// </summary>
        internal static void RunFrame()
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame cannot run inside a frame.");
            inFrame = true;
            pastEndOfFrame = false;
            try
            {
                Time.BeginFrame();
                SceneManager.AdvanceLoads();
                RunStarts();
                while (Time.NextFixedStep())
                {
                    inFixedStep = true;
                    try
                    {
                        Dispatch(2);
                        Physics.Simulate(Time.fixedDeltaTime);
                    }
                    finally { inFixedStep = false; }
                }
                RunStarts();
                Dispatch(1);
                Scheduler.RunFrame();
                Dispatch(3);
                pastEndOfFrame = true;
                Scheduler.RunEndOfFrame();
                ProcessDestroys();
                SceneManager.ProcessLoads();
                ProcessDestroys();
            }
            finally
            {
                inFrame = false;
                inFixedStep = false;
                pastEndOfFrame = false;
            }
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 20 && s_PendingStart.Count > 0; guard++)
            {
                Component[] list = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (Component c in list)
                {
                    if (c.m_Started || !c.m_Live || c.m_Destroyed) continue;
                    c.m_Started = true;
                    Messages.Call(c, c.m_Messages.Start);
                }
            }
        }

        /// <summary>1 Update, 2 FixedUpdate, 3 LateUpdate, to every live, started component that declares it.</summary>
        static void Dispatch(int which)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = which == 1 ? c.m_Messages.Update : which == 2 ? c.m_Messages.FixedUpdate : c.m_Messages.LateUpdate;
                if (m == null || !c.m_Live || !c.m_Started || c.m_Destroyed) continue;
                Messages.Call(c, m);
            }
        }
    }
}
