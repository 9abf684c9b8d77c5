// Part of the stand-in for the Unity engine: Unity's serialization rules, used for empty defaults, Instantiate's copy and data files (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// A field is serialized as Unity does: public or [SerializeField], not static, readonly, const or [NonSerialized], of a
    /// serializable type (primitive, string, enum, UnityEngine.Object, an engine value type, a [Serializable] class or
    /// struct, a UnityEvent, or a 1-D array or List of those). The same rules hold for the stand-in components.
    /// </summary>
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject);
        }

        /// <summary>The serialized fields of a type, base classes first.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            List<Type> chain = new List<Type>();
            for (Type t = type; !IsEngineBase(t); t = t.BaseType) chain.Insert(0, t);
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (IsSerialized(f)) list.Add(f);
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (IsList(t)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        static bool IsSerializableElement(Type t)
        {
            if (t.IsArray || IsList(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return !t.IsAbstract;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer || t == typeof(object)) return false;
            if (IsFramework(t)) return false; // Dictionary, HashSet, DateTime...: [Serializable] in .NET, not in Unity
            if (t.IsValueType) return t.Assembly == s_Engine || IsMarkedSerializable(t);
            return !t.IsAbstract && IsMarkedSerializable(t);
        }

        static bool IsMarkedSerializable(Type t) { return !t.IsGenericTypeDefinition && (t.IsGenericType ? t.GetGenericTypeDefinition() : t).IsDefined(typeof(SerializableAttribute), false); }

        static bool IsFramework(Type t)
        {
            return t.Assembly == typeof(object).Assembly || (t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")));
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static object NewInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        // ---------------- empty defaults ----------------

        /// <summary>Null serialized arrays become empty arrays, Lists empty lists, [Serializable] classes new instances (recursively).</summary>
        internal static void InitEmpty(object target) { InitEmpty(target, 0); }

        static void InitEmpty(object target, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                object value = f.GetValue(target);
                Type t = f.FieldType;
                if (value == null)
                {
                    value = EmptyValue(t, depth);
                    if (value != null) f.SetValue(target, value);
                }
                else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && !t.IsArray && !IsList(t) && t != typeof(string)
                    && !typeof(UnityEventBase).IsAssignableFrom(t))
                {
                    InitEmpty(value, depth + 1);
                }
            }
        }

        static object EmptyValue(Type t, int depth)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return null;
            if (depth >= MaxDepth) return null;
            object value = NewInstance(t);
            if (!typeof(UnityEventBase).IsAssignableFrom(t)) InitEmpty(value, depth + 1);
            return value;
        }

        // ---------------- copying (Instantiate) ----------------

        /// <summary>Copies every serialized field of source into target, deep, mapping Object references through map.</summary>
        internal static void CopyFields(object source, object target, Dictionary<object, object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        internal static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            UnityEventBase ev = value as UnityEventBase;
            if (ev != null) return ev.CloneRemapped(map);
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (IsList(t))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in source) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (depth >= MaxDepth || !IsSerializableElement(t)) return null;
            object result = NewInstance(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        /// <summary>Rebinds a delegate whose target is an object that was cloned to the clone.</summary>
        internal static Delegate Remap(Delegate d, Dictionary<object, object> map)
        {
            if (d == null) return null;
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate one = single;
                object mapped;
                if (single.Target != null && map.TryGetValue(single.Target, out mapped))
                    one = Delegate.CreateDelegate(single.GetType(), mapped, single.Method);
                result = Delegate.Combine(result, one);
            }
            return result;
        }

        // ---------------- data files ----------------

        /// <summary>Sets the serialized fields of target from a JSON object (property names are the field names).</summary>
        internal static void FillFromJson(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                JsonElement e;
                if (!TryGet(json, f.Name, out e)) continue;
                f.SetValue(target, FromJson(e, f.FieldType, 0));
            }
        }

        static bool TryGet(JsonElement json, string name, out JsonElement value)
        {
            // When the exact name is missing, a property whose name differs only in case still
            // matches, and the first such property wins; Unity's JsonUtility matches field names
            // exactly.
            if (json.TryGetProperty(name, out value)) return true;
            foreach (JsonProperty p in json.EnumerateObject())
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) { value = p.Value; return true; }
            return false;
        }

        static object FromJson(JsonElement e, Type t, int depth)
        {
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
                return t.IsValueType ? Activator.CreateInstance(t) : EmptyValue(t, MaxDepth);
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
            {
                double d = e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), System.Globalization.CultureInfo.InvariantCulture) : e.GetDouble();
                if (t == typeof(float)) return (float)d;
                if (t == typeof(double)) return d;
                return Convert.ChangeType(Math.Round(d), t, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(t))
                return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), t) : null;
            if (t.IsArray || IsList(t))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                List<object> items = new List<object>();
                if (e.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in e.EnumerateArray()) items.Add(FromJson(item, element, depth + 1));
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (depth >= MaxDepth) return null;
            object value = NewInstance(t);
            if (!t.IsValueType) InitEmpty(value, depth + 1);
            FillFromJson(value, e);
            return value;
        }
    }
}
