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
            public bool boolValue;
        }

        [SerializeField] List<Parameter> m_Parameters = new List<Parameter>();
        [SerializeField] float m_Speed = 1f;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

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
        public void SetBool(string name, bool value) { Get(name, true).boolValue = value; }
        public bool GetBool(string name) { Parameter p = Get(name, false); return p != null && p.boolValue; }
        /// <summary>Sets the trigger (GetBool reads it as true until ResetTrigger).</summary>
        public void SetTrigger(string name) { Get(name, true).boolValue = true; }
        public void ResetTrigger(string name) { Parameter p = Get(name, false); if (p != null) p.boolValue = false; }
    }
}
