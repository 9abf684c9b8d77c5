// Stand-in for UnityEngine.ScriptableObject (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>A data asset. CreateInstance gives serialized arrays, lists and [Serializable] fields empty values, then Awake and OnEnable.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("CreateInstance: " + type + " is not a ScriptableObject type that can be created.");
            ScriptableObject so = (ScriptableObject)Engine.CreateObject(type);
            Serialization.InitEmpty(so);
            Engine.WakeAsset(so);
            return so;
        }
    }
}
