// Part of the stand-in for UnityEngine.Physics: collider volumes in world space, their overlap and ray tests (internal).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A collider's volume in world space: an oriented box, or a "round" shape (a segment swept by a radius:
    /// a sphere when the segment is a point, else a capsule).
    /// </summary>
    internal struct PhysicsShape
    {
        public bool isBox;
        public Vector3 center;
        public Quaternion rotation;   // box axes
        public Vector3 half;          // box half extents
        public Vector3 p0, p1;        // round: segment ends
        public float radius;          // round: radius
        public Bounds bounds;

        public static PhysicsShape Box(Vector3 center, Quaternion rotation, Vector3 half)
        {
            PhysicsShape s = new PhysicsShape();
            s.isBox = true;
            s.center = center;
            s.rotation = rotation;
            s.half = half;
            Vector3 ax = rotation * new Vector3(half.x, 0f, 0f);
            Vector3 ay = rotation * new Vector3(0f, half.y, 0f);
            Vector3 az = rotation * new Vector3(0f, 0f, half.z);
            Vector3 ext = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            s.bounds = new Bounds(center, ext * 2f);
            return s;
        }

        public static PhysicsShape Round(Vector3 p0, Vector3 p1, float radius)
        {
            PhysicsShape s = new PhysicsShape();
            s.isBox = false;
            s.p0 = p0;
            s.p1 = p1;
            s.radius = radius;
            s.center = (p0 + p1) * 0.5f;
            s.rotation = Quaternion.identity;
            Bounds b = new Bounds(p0, Vector3.zero);
            b.Encapsulate(p1);
            b.extents = b.extents + new Vector3(radius, radius, radius);
            s.bounds = b;
            return s;
        }

        // ---- points and boxes ----

        Vector3 ToLocal(Vector3 p) { return Quaternion.Inverse(rotation) * (p - center); }
        Vector3 ToWorld(Vector3 l) { return center + rotation * l; }

        Vector3 ClosestOnBox(Vector3 p)
        {
            Vector3 l = ToLocal(p);
            l = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
            return ToWorld(l);
        }

        static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            if (len2 < 1e-12f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
            return a + ab * t;
        }

        // Closest points of segments p1q1 and p2q2 (Ericson, Real-Time Collision Detection 5.1.9).
        static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s, t;
            const float eps = 1e-12f;
            if (a <= eps && e <= eps) { c1 = p1; c2 = p2; return; }
            if (a <= eps) { s = 0f; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e <= eps) { t = 0f; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2);
                    float denom = a * e - b * b;
                    s = denom != 0f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        // The point of segment ab nearest to the box (distance to a convex set is convex along a line).
        Vector3 SegmentPointNearestBox(Vector3 a, Vector3 b)
        {
            if ((b - a).sqrMagnitude < 1e-12f) return a;
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                Vector3 x1 = Vector3.LerpUnclamped(a, b, m1), x2 = Vector3.LerpUnclamped(a, b, m2);
                if ((x1 - ClosestOnBox(x1)).sqrMagnitude <= (x2 - ClosestOnBox(x2)).sqrMagnitude) hi = m2; else lo = m1;
            }
            return Vector3.LerpUnclamped(a, b, (lo + hi) * 0.5f);
        }

        // ---- overlap ----

        /// <summary>
        /// Whether the two volumes overlap; normal points from b towards a (the way to push a out of b),
        /// depth is how far, point is a contact point.
        /// </summary>
        public static bool Contact(PhysicsShape a, PhysicsShape b, out Vector3 normal, out float depth, out Vector3 point)
        {
            normal = Vector3.up; depth = 0f; point = a.center;
            // Only a real overlap counts here. Unity's physics starts contacts within each
            // collider's contact offset (Physics.defaultContactOffset, 0.01 by default), so there
            // a body can report a collision a little before the volumes meet.
            if (!a.bounds.Intersects(b.bounds)) return false;
            if (!a.isBox && !b.isBox) return RoundRound(a, b, out normal, out depth, out point);
            if (a.isBox && b.isBox) return BoxBox(a, b, out normal, out depth, out point);
            if (!a.isBox) return RoundBox(a, b, out normal, out depth, out point);
            bool hit = RoundBox(b, a, out normal, out depth, out point);
            normal = -normal;
            return hit;
        }

        static bool RoundRound(PhysicsShape a, PhysicsShape b, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 ca, cb;
            ClosestSegmentSegment(a.p0, a.p1, b.p0, b.p1, out ca, out cb);
            Vector3 d = ca - cb;
            float dist = d.magnitude, r = a.radius + b.radius;
            normal = dist > 1e-6f ? d / dist : Vector3.up;
            depth = r - dist;
            point = cb + normal * b.radius;
            return dist < r;
        }

        // a round, b box
        static bool RoundBox(PhysicsShape a, PhysicsShape b, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 s = b.SegmentPointNearestBox(a.p0, a.p1);
            Vector3 q = b.ClosestOnBox(s);
            Vector3 d = s - q;
            float dist = d.magnitude;
            if (dist > 1e-6f)
            {
                normal = d / dist;
                depth = a.radius - dist;
                point = q;
                return dist < a.radius;
            }
            // The segment reaches inside the box: push out through the nearest face.
            Vector3 l = b.ToLocal(s);
            float best = float.MaxValue;
            Vector3 nl = Vector3.up;
            for (int i = 0; i < 3; i++)
            {
                float pen = b.half[i] - Math.Abs(l[i]);
                if (pen < best)
                {
                    best = pen;
                    nl = Vector3.zero;
                    nl[i] = l[i] >= 0f ? 1f : -1f;
                }
            }
            normal = b.rotation * nl;
            depth = best + a.radius;
            point = s;
            return true;
        }

        static bool BoxBox(PhysicsShape a, PhysicsShape b, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3[] ua = { a.rotation * Vector3.right, a.rotation * Vector3.up, a.rotation * Vector3.forward };
            Vector3[] ub = { b.rotation * Vector3.right, b.rotation * Vector3.up, b.rotation * Vector3.forward };
            Vector3 t = a.center - b.center;
            normal = Vector3.up; depth = float.MaxValue; point = a.center;
            for (int k = 0; k < 15; k++)
            {
                Vector3 axis;
                if (k < 3) axis = ua[k];
                else if (k < 6) axis = ub[k - 3];
                else axis = Vector3.Cross(ua[(k - 6) / 3], ub[(k - 6) % 3]);
                float len = axis.magnitude;
                if (len < 1e-6f) continue;
                axis = axis / len;
                float ra = a.half.x * Math.Abs(Vector3.Dot(ua[0], axis)) + a.half.y * Math.Abs(Vector3.Dot(ua[1], axis)) + a.half.z * Math.Abs(Vector3.Dot(ua[2], axis));
                float rb = b.half.x * Math.Abs(Vector3.Dot(ub[0], axis)) + b.half.y * Math.Abs(Vector3.Dot(ub[1], axis)) + b.half.z * Math.Abs(Vector3.Dot(ub[2], axis));
                float dist = Vector3.Dot(t, axis);
                float overlap = ra + rb - Math.Abs(dist);
                if (overlap <= 0f) return false;
                // prefer face axes a little over edge axes, for stable normals
                float weighted = k < 6 ? overlap : overlap * 1.001f + 1e-5f;
                if (weighted < depth)
                {
                    depth = overlap;
                    normal = dist >= 0f ? axis : -axis;
                }
            }
            // One point stands for the whole overlap, midway between each box's point nearest the
            // other's centre. For a box resting flat on another, Unity reports several contact
            // points along the touching face.
            point = (b.ClosestOnBox(a.center) + a.ClosestOnBox(b.center)) * 0.5f;
            return true;
        }

        // ---- rays ----

        /// <summary>The ray's first entry into the volume (dir normalized). A ray that starts inside does not hit.</summary>
        public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            return isBox ? RayBox(origin, dir, maxDistance, out distance, out normal) : RayRound(origin, dir, maxDistance, out distance, out normal);
        }

        bool RayBox(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Vector3 o = ToLocal(origin);
            Vector3 d = Quaternion.Inverse(rotation) * dir;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -half[i] || o[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tmin) { tmin = near; axis = i; sign = d[i] > 0f ? -1f : 1f; }
                if (far < tmax) tmax = far;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f || tmin > maxDistance) return false;
            distance = tmin;
            Vector3 nl = Vector3.zero;
            nl[axis] = sign;
            normal = rotation * nl;
            return true;
        }

        bool RayRound(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            float r = radius;
            if ((origin - ClosestOnSegment(p0, p1, origin)).sqrMagnitude <= r * r) return false; // starts inside
            Vector3 ba = p1 - p0, oa = origin - p0;
            float baba = Vector3.Dot(ba, ba);
            float t = -1f;
            if (baba < 1e-12f)
            {
                t = RaySphere(origin, dir, p0, r);
            }
            else
            {
                float bard = Vector3.Dot(ba, dir), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(dir, oa), oaoa = Vector3.Dot(oa, oa);
                float a = baba - bard * bard;
                float b = baba * rdoa - baoa * bard;
                float c = baba * oaoa - baoa * baoa - r * r * baba;
                float h = b * b - a * c;
                if (a > 1e-9f && h >= 0f)
                {
                    float tc = (-b - (float)Math.Sqrt(h)) / a;
                    float y = baoa + tc * bard;
                    if (y > 0f && y < baba && tc >= 0f) t = tc;
                }
                if (t < 0f)
                {
                    float t0 = RaySphere(origin, dir, p0, r), t1 = RaySphere(origin, dir, p1, r);
                    if (t0 >= 0f && (t1 < 0f || t0 < t1)) t = t0; else t = t1;
                }
            }
            if (t < 0f || t > maxDistance) return false;
            distance = t;
            Vector3 p = origin + dir * t;
            normal = (p - ClosestOnSegment(p0, p1, p)).normalized;
            return true;
        }

        static float RaySphere(Vector3 origin, Vector3 dir, Vector3 c, float r)
        {
            Vector3 oc = origin - c;
            float b = Vector3.Dot(oc, dir);
            float cc = Vector3.Dot(oc, oc) - r * r;
            float h = b * b - cc;
            if (h < 0f) return -1f;
            float t = -b - (float)Math.Sqrt(h);
            return t >= 0f ? t : -1f;
        }
    }
}
