// Stand-in for UnityEngine.AI.NavMeshAgent, NavMeshPath and NavMeshPathStatus (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathInvalid = 2
    }

    /// <summary>A path as a list of corners. Paths of the stand-in are straight: the start and the end.</summary>
    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        internal NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get { return m_Status; } }

        public void ClearCorners()
        {
            m_Corners = new Vector3[0];
            m_Status = NavMeshPathStatus.PathInvalid;
        }
    }

    /// <summary>
    /// An agent with no navigation mesh: every place can be reached in a straight line. In its Update it walks
    /// along its path's corners at speed (no acceleration), stops stoppingDistance short of the destination,
    /// and turns to face the way it walks at angularSpeed. Paths are computed at once (pathPending is false).
    /// It only answers SetDestination/CalculatePath/SetPath while enabled on an active object, as Unity's.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_AngularSpeed = 120f;
        [SerializeField] float m_StoppingDistance;

        Vector3[] corners = new Vector3[0];          // [0] is where the walk started; replaced, never changed
        int next;                                    // the corner walked to
        Vector3 m_Velocity;
        bool m_IsStopped;
        bool m_UpdatePosition = true;
        bool m_UpdateRotation = true;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }

        Vector3[] Corners { get { return corners ?? (corners = new Vector3[0]); } }

        bool Active { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

        public bool pathPending { get { return false; } }
        public bool hasPath { get { return Corners.Length > 0; } }

        public bool isStopped { get { return m_IsStopped; } set { m_IsStopped = value; if (value) m_Velocity = Vector3.zero; } }

        /// <summary>The distance left along the path (0 without one).</summary>
        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0f;
                Vector3 at = transform.position;
                float d = 0f;
                for (int i = Math.Min(next, Corners.Length - 1); i < Corners.Length; i++)
                {
                    d += Vector3.Distance(at, Corners[i]);
                    at = Corners[i];
                }
                return d;
            }
        }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                p.m_Corners = (Vector3[])Corners.Clone();
                p.m_Status = hasPath ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
                return p;
            }
            set { SetPath(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Active) return false;
            corners = new[] { transform.position, target };
            next = 1;
            return true;
        }

        /// <summary>A straight, complete path from here to the target (invalid when the agent is not active).</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (path == null) return false;
            path.ClearCorners();
            if (!Active) return false;
            path.m_Corners = new[] { transform.position, targetPosition };
            path.m_Status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (!Active || path == null || path.m_Status == NavMeshPathStatus.PathInvalid || path.m_Corners.Length == 0) return false;
            corners = (Vector3[])path.m_Corners.Clone();
            next = corners.Length > 1 ? 1 : 0;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        // Called by the frame loop on the enabled agent.
        void Update()
        {
            if (!hasPath || m_IsStopped)
            {
                m_Velocity = Vector3.zero;
                return;
            }
            float dt = Time.deltaTime;
            Vector3 pos = transform.position;
            float left = remainingDistance;
            float step = Math.Min(m_Speed * dt, Math.Max(0f, left - m_StoppingDistance));
            if (step <= 0f || dt <= 0f)
            {
                m_Velocity = Vector3.zero;
                return;
            }
            Vector3 start = pos;
            while (step > 0f && next < Corners.Length)
            {
                Vector3 to = Corners[next];
                float d = Vector3.Distance(pos, to);
                if (d <= step)
                {
                    pos = to;
                    step -= d;
                    if (next < Corners.Length - 1) next++; else break;
                }
                else
                {
                    pos = Vector3.MoveTowards(pos, to, step);
                    step = 0f;
                }
            }
            m_Velocity = (pos - start) / dt;
            if (m_UpdatePosition) transform.position = pos;
            Vector3 flat = new Vector3(m_Velocity.x, 0f, m_Velocity.z);
            if (m_UpdateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), m_AngularSpeed * dt);
        }
    }
}
