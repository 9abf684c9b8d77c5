// Stand-in for UnityEngine.Collision and UnityEngine.ContactPoint (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>One point where two colliders touch; normal points from the other collider towards this one.</summary>
    public struct ContactPoint
    {
        Vector3 m_Point;
        Vector3 m_Normal;
        Collider m_ThisCollider;
        Collider m_OtherCollider;
        float m_Separation;

        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation)
        {
            m_Point = point;
            m_Normal = normal;
            m_ThisCollider = thisCollider;
            m_OtherCollider = otherCollider;
            m_Separation = separation;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
    }

    /// <summary>What OnCollisionEnter receives: the other collider (and its body), the contacts and the relative velocity.</summary>
    public class Collision
    {
        readonly Collider m_Collider;
        readonly Rigidbody m_Body;
        readonly Vector3 m_RelativeVelocity;
        readonly ContactPoint[] m_Contacts;

        public Collision() { m_Contacts = new ContactPoint[0]; }

        internal Collision(Collider other, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            m_Collider = other;
            m_Body = (object)other != null ? other.attachedRigidbody : null;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint[] contacts { get { return (ContactPoint[])m_Contacts.Clone(); } }

        /// <summary>The other body's transform if it has a Rigidbody, else the other collider's.</summary>
        public Transform transform
        {
            get
            {
                if (m_Body != null) return m_Body.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }

        public GameObject gameObject
        {
            get
            {
                if (m_Body != null) return m_Body.gameObject;
                return m_Collider != null ? m_Collider.gameObject : null;
            }
        }
    }
}
