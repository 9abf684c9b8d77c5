// Stand-in for UnityEngine.Collider (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A volume in world space (from the transform's position, rotation and lossyScale) that raycasts hit and
    /// that Physics.Simulate tests for trigger and collision contacts.
    /// </summary>
    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The Rigidbody on this object or the nearest parent, or null.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                    t = t.parent;
                }
                return null;
            }
        }

        internal abstract PhysicsShape GetShape();

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    /// <summary>Stand-in for UnityEngine.BoxCollider: a box of size around center, in the object's local space.</summary>
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override PhysicsShape GetShape()
        {
            Transform t = transform;
            Vector3 half = Abs(Vector3.Scale(m_Size, t.lossyScale)) * 0.5f;
            return PhysicsShape.Box(t.TransformPoint(m_Center), t.rotation, half);
        }
    }

    /// <summary>Stand-in for UnityEngine.SphereCollider: a sphere of radius around center (radius scaled by the largest scale axis).</summary>
    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;

        internal override PhysicsShape GetShape()
        {
            Transform t = transform;
            Vector3 s = Abs(t.lossyScale);
            float r = Math.Abs(m_Radius) * Math.Max(s.x, Math.Max(s.y, s.z));
            Vector3 c = t.TransformPoint(m_Center);
            return PhysicsShape.Round(c, c, r);
        }
    }

    /// <summary>Stand-in for UnityEngine.CapsuleCollider: height along direction (0 X, 1 Y, 2 Z) with round ends of radius.</summary>
    public class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] int m_Direction = 1;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        internal override PhysicsShape GetShape()
        {
            Transform t = transform;
            Vector3 s = Abs(t.lossyScale);
            int dir = m_Direction < 0 || m_Direction > 2 ? 1 : m_Direction;
            float along = s[dir];
            float across = Math.Max(s[(dir + 1) % 3], s[(dir + 2) % 3]);
            float r = Math.Abs(m_Radius) * across;
            float halfHeight = Math.Max(Math.Abs(m_Height) * along * 0.5f, r);
            Vector3 axis = Vector3.zero;
            axis[dir] = 1f;
            axis = t.rotation * axis;
            Vector3 c = t.TransformPoint(m_Center);
            Vector3 off = axis * (halfHeight - r);
            return PhysicsShape.Round(c - off, c + off, r);
        }
    }
}
