// Stand-in for UnityEngine.Animator (plain, for running the game's scripts off-engine): keeps its parameters, plays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters written to it and reads them back (unknown ones read as 0/false). There are no clips: the
    /// host fires an animation's event with gameObject.SendMessage(name).
    /// </summary>
    public class Animator : Behaviour
    {
        [Serializable]
        internal sealed class Parameter
        {
            public string name;
            public float floatValue;
            public int intValue;
        }

        [SerializeField] List<Parameter> m_Parameters = new List<Parameter>();

        Parameter Get(string name, bool create)
        {
            foreach (Parameter p in m_Parameters)
                if (p.name == name) return p;
            if (!create) return null;
            Parameter added = new Parameter();
            added.name = name;
            m_Parameters.Add(added);
            return added;
        }

        public void SetInteger(string name, int value) { Get(name, true).intValue = value; }
        public int GetInteger(string name) { Parameter p = Get(name, false); return p == null ? 0 : p.intValue; }
        public void SetFloat(string name, float value) { Get(name, true).floatValue = value; }
        public float GetFloat(string name) { Parameter p = Get(name, false); return p == null ? 0f : p.floatValue; }
    }
}
