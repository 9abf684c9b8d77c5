// Stand-in for UnityEngine.Ray and UnityEngine.RaycastHit (plain, for running the game's scripts off-engine).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin, m_Direction);
        }
    }

    /// <summary>What a raycast hit. transform is the hit Rigidbody's transform if the collider has one, else the collider's.</summary>
    public struct RaycastHit
    {
        Vector3 m_Point;
        /// <summary>
        /// This stub stores the normal but has no normal getter to read it back, unlike Unity's
        /// RaycastHit.normal.
        /// </summary>
        Vector3 m_Normal;
        float m_Distance;
        Collider m_Collider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Normal = normal;
            m_Distance = distance;
        }

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }

        public Transform transform
        {
            get
            {
                if ((object)m_Collider == null) return null;
                Rigidbody body = m_Collider.attachedRigidbody;
                if (body != null) return body.transform;
                return m_Collider.transform;
            }
        }
    }
}
