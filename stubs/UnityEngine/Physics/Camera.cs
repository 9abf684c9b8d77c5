// Stand-in for UnityEngine.Camera (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A camera with no rendering: the projection maths between the world, the viewport (0..1) and the screen
    /// (pixels, from Screen.width/height), perspective (fieldOfView, vertical, degrees) or orthographic
    /// (orthographicSize, half the view's height), looking along the transform's forward.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        float m_Aspect = -1f;

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        /// <summary>Width over height: the screen's unless set.</summary>
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / Math.Max(1, pixelHeight); }
            set { m_Aspect = value; }
        }

        public int pixelWidth { get { return Math.Max(1, Screen.width); } }
        public int pixelHeight { get { return Math.Max(1, Screen.height); } }

        /// <summary>The first enabled camera of an active object tagged "MainCamera", else the first enabled camera, else null.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        float TanHalfFov { get { return (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>Viewport (x, y in 0..1; z the distance along forward) to a camera-local point.</summary>
        Vector3 ViewportToLocal(Vector3 v)
        {
            float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
            if (m_Orthographic)
                return new Vector3(nx * m_OrthographicSize * aspect, ny * m_OrthographicSize, v.z);
            float t = TanHalfFov;
            return new Vector3(nx * t * aspect * v.z, ny * t * v.z, v.z);
        }

        Vector3 LocalToWorld(Vector3 l) { return transform.position + transform.rotation * l; }
        Vector3 WorldToLocal(Vector3 w) { return Quaternion.Inverse(transform.rotation) * (w - transform.position); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 nearPoint = ViewportToLocal(new Vector3(position.x, position.y, m_NearClipPlane));
            Vector3 dir = m_Orthographic ? Vector3.forward : nearPoint;
            return new Ray(LocalToWorld(nearPoint), transform.rotation * dir);
        }

        /// <summary>A ray from the near plane through the screen point (pixels; z ignored).</summary>
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        /// <summary>x, y in 0..1 inside the view; z the distance in front of the camera (negative behind).</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = WorldToLocal(position);
            if (m_Orthographic)
                return new Vector3((l.x / (m_OrthographicSize * aspect) + 1f) * 0.5f, (l.y / m_OrthographicSize + 1f) * 0.5f, l.z);
            float t = TanHalfFov;
            float z = Math.Abs(l.z) < 1e-7f ? 1e-7f : l.z;
            return new Vector3((l.x / (z * t * aspect) + 1f) * 0.5f, (l.y / (z * t) + 1f) * 0.5f, l.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }
    }
}
