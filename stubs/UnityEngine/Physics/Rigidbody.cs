// Stand-in for UnityEngine.Rigidbody and UnityEngine.ForceMode (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        Acceleration = 5
    }

    /// <summary>
    /// A body that Physics.Simulate moves by its velocity each fixed step (gravity added when useGravity;
    /// forces from AddForce are applied at the next step). Kinematic bodies are not moved.
    /// rotation is the transform's.
    /// </summary>
    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;

        Vector3 m_Velocity;
        Vector3 m_AngularVelocity;
        Vector3 pendingVelocityChange;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public float drag { get { return m_Drag; } set { m_Drag = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (m_IsKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: pendingVelocityChange += force / m_Mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: pendingVelocityChange += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: pendingVelocityChange += force / m_Mass; break;
                default: pendingVelocityChange += force; break;
            }
        }

        /// <summary>One fixed step of motion (called by Physics.Simulate).</summary>
        internal void Step(float dt)
        {
            if (m_IsKinematic)
            {
                pendingVelocityChange = Vector3.zero;
                return;
            }
            m_Velocity += pendingVelocityChange;
            pendingVelocityChange = Vector3.zero;
            if (m_UseGravity) m_Velocity += Physics.gravity * dt;
            if (m_Drag > 0f) m_Velocity *= Math.Max(0f, 1f - m_Drag * dt);
            if (m_AngularDrag > 0f) m_AngularVelocity *= Math.Max(0f, 1f - m_AngularDrag * dt);
            if (m_Velocity.sqrMagnitude > 0f)
                transform.position = transform.position + m_Velocity * dt;
            float w = m_AngularVelocity.magnitude;
            if (w > 1e-6f)
                transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity / w) * transform.rotation;
        }
    }
}
