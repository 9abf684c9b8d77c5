// Part of the stand-in for the Unity engine: finding and calling the engine's messages by name (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The lifecycle methods a type declares (any visibility, inherited too, no parameters), cached per type, and
    /// SendMessage's lookup by name. A call that throws is logged (Host.Exceptions) and the frame goes on, as in Unity.
    /// </summary>
    internal sealed class Messages
    {
        internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;
        internal bool HasFrameMessages;

        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
        static readonly Dictionary<string, MethodInfo[]> s_Named = new Dictionary<string, MethodInfo[]>();

        internal static Messages For(Type type)
        {
            Messages m;
            if (s_Cache.TryGetValue(type, out m)) return m;
            m = new Messages();
            m.Awake = Find(type, "Awake");
            m.OnEnable = Find(type, "OnEnable");
            m.Start = Find(type, "Start");
            m.Update = Find(type, "Update");
            m.FixedUpdate = Find(type, "FixedUpdate");
            m.LateUpdate = Find(type, "LateUpdate");
            m.OnDisable = Find(type, "OnDisable");
            m.OnDestroy = Find(type, "OnDestroy");
            m.HasFrameMessages = m.Start != null || m.Update != null || m.FixedUpdate != null || m.LateUpdate != null;
            s_Cache[type] = m;
            return m;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (mi != null && !mi.IsGenericMethodDefinition) return mi;
            }
            return null;
        }

        /// <summary>Calls a lifecycle method; an IEnumerator result (e.g. IEnumerator Start) runs as a coroutine.</summary>
        internal static void Call(Object target, MethodInfo method)
        {
            if (method == null) return;
            Invoke(target, method, null);
        }

        static void Invoke(Object target, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                // Any lifecycle method that returns an IEnumerator is started as a coroutine in
                // this stub, including Awake, Update and OnEnable. Unity only accepts that from
                // Start and refuses it for methods like Update with an error.
                if (routine != null && mb != null) mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Engine.Report(e, target, method.Name);
            }
        }

        /// <summary>SendMessage to one MonoBehaviour: a method of that name taking the value (or taking nothing). True if one was found.</summary>
        internal static bool Send(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo[] candidates = Named(target.GetType(), methodName);
            MethodInfo withArg = null, noArg = null;
            foreach (MethodInfo mi in candidates)
            {
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length == 0) { if (noArg == null) noArg = mi; }
                else if (ps.Length == 1 && withArg == null)
                {
                    Type pt = ps[0].ParameterType;
                    if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) withArg = mi;
                }
            }
            if (withArg != null && (value != null || noArg == null))
            {
                Invoke(target, withArg, new object[] { value });
                return true;
            }
            if (noArg != null)
            {
                Invoke(target, noArg, null);
                return true;
            }
            return false;
        }

        static MethodInfo[] Named(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "|" + name;
            MethodInfo[] found;
            if (s_Named.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(Declared))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1) list.Add(mi);
            found = list.ToArray();
            s_Named[key] = found;
            return found;
        }
    }
}
