// Stand-in for UnityEngine.Physics and UnityEngine.QueryTriggerInteraction (plain, for running the game's scripts off-engine).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        /// <summary>
        /// Unity's enum also has Ignore = 1, which this stub does not define, so a query can only
        /// follow queriesHitTriggers or force triggers on with Collide.
        /// </summary>
        Collide = 2
    }

    /// <summary>
    /// Raycasts against the enabled colliders of active scene objects (nearest hit first; triggers are hit, as
    /// Unity's default), and Simulate, which the frame loop calls once per fixed step: it moves the Rigidbodies,
    /// pushes dynamic bodies out of the solid colliders they sink into (a plain contact, so a body rests on a
    /// floor), and sends OnTriggerEnter/OnTriggerExit and OnCollisionEnter/OnCollisionExit to both objects.
    /// A collider that is disabled, deactivated or destroyed while touching is dropped without an exit message.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
        static Vector3 s_Gravity = defaultGravity;

        public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }
        public static bool queriesHitTriggers = true;

        static Physics()
        {
            UnityStandIn.Host.Resetting += delegate
            {
                touching.Clear();
                s_Gravity = defaultGravity;
                queriesHitTriggers = true;
            };
        }

        // ---------------- raycasts ----------------

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, true);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask,
            QueryTriggerInteraction query, bool nearestOnly)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float len = direction.magnitude;
            if (len < 1e-12f || maxDistance < 0f || float.IsNaN(maxDistance)) return hits;
            Vector3 dir = direction / len;
            bool hitTriggers = query == QueryTriggerInteraction.Collide || (query == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (Collider c in LiveColliders())
            {
                if (c.isTrigger && !hitTriggers) continue;
                int layer = c.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0) continue;
                float distance;
                Vector3 normal;
                if (!c.GetShape().Raycast(origin, dir, maxDistance, out distance, out normal)) continue;
                RaycastHit hit = new RaycastHit(c, origin + dir * distance, normal, distance);
                if (nearestOnly)
                {
                    if (hits.Count == 0) hits.Add(hit);
                    else if (distance < hits[0].distance) hits[0] = hit;
                }
                else hits.Add(hit);
            }
            if (!nearestOnly) hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        /// <summary>Enabled colliders of active scene objects.</summary>
        static List<Collider> LiveColliders()
        {
            Collider[] found = Object.FindObjectsOfType<Collider>();
            List<Collider> live = new List<Collider>(found.Length);
            foreach (Collider c in found)
                if (IsLive(c)) live.Add(c);
            return live;
        }

        static bool IsLive(Collider c)
        {
            return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
        }

        // ---------------- simulation ----------------

        sealed class Touch
        {
            public Collider a, b;
            public bool trigger;
        }

        sealed class Entry
        {
            public Collider collider;
            public Rigidbody body;
            public bool dynamic;
            public bool hasShape;
            public PhysicsShape shape;

            public PhysicsShape Shape()
            {
                if (!hasShape) { shape = collider.GetShape(); hasShape = true; }
                return shape;
            }

            public Vector3 Velocity() { return dynamic ? body.velocity : Vector3.zero; }
        }

        sealed class Contact
        {
            public Entry a, b;
            public bool trigger;
            public Vector3 normal, point;
            public float depth;
            public Vector3 relativeVelocity; // a's velocity minus b's, before the contact
        }

        /// <summary>An unordered pair of colliders, compared by reference.</summary>
        struct PairKey : IEquatable<PairKey>
        {
            readonly Collider a, b;
            public PairKey(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(PairKey o)
            {
                return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }
            public override bool Equals(object o) { return o is PairKey && Equals((PairKey)o); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        static readonly Dictionary<PairKey, Touch> touching = new Dictionary<PairKey, Touch>();

        static PairKey Key(Collider a, Collider b) { return new PairKey(a, b); }

        /// <summary>One fixed step of the plain physics (the frame loop calls it after FixedUpdate).</summary>
        public static void Simulate(float step)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            if (bodies.Length == 0 && touching.Count == 0) return;

            foreach (Rigidbody body in bodies)
                if (body != null && body.gameObject.activeInHierarchy) body.Step(step);

            List<Entry> entries = new List<Entry>();
            foreach (Collider c in LiveColliders())
            {
                Entry e = new Entry();
                e.collider = c;
                e.body = c.attachedRigidbody;
                e.dynamic = e.body != null && !e.body.isKinematic;
                entries.Add(e);
            }

            // Contacts between colliders that may talk: one is a trigger and one has a Rigidbody, or neither is a
            // trigger and one has a non-kinematic Rigidbody. Colliders of the same body never touch each other.
            List<Contact> contacts = new List<Contact>();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry a = entries[i];
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry b = entries[j];
                    if ((object)a.body == null && (object)b.body == null) continue;
                    if ((object)a.body != null && ReferenceEquals(a.body, b.body)) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    if (!trigger && !a.dynamic && !b.dynamic) continue;
                    Vector3 normal, point;
                    float depth;
                    if (!PhysicsShape.Contact(a.Shape(), b.Shape(), out normal, out depth, out point)) continue;
                    Contact k = new Contact();
                    k.a = a; k.b = b; k.trigger = trigger;
                    k.normal = normal; k.point = point; k.depth = depth;
                    k.relativeVelocity = a.Velocity() - b.Velocity();
                    contacts.Add(k);
                }
            }

            // Plain contact response: push a dynamic body out of what it sank into and stop its motion into it.
            foreach (Contact k in contacts)
            {
                if (k.trigger || k.depth <= 0f) continue;
                if (k.a.dynamic && k.b.dynamic)
                {
                    // Each dynamic body takes half the depth whatever its mass, unlike Unity's
                    // solver, which shares the correction by mass, so there a light body gives way
                    // more than a heavy one.
                    Separate(k.a.body, k.normal, k.depth * 0.5f);
                    Separate(k.b.body, -k.normal, k.depth * 0.5f);
                }
                else if (k.a.dynamic) Separate(k.a.body, k.normal, k.depth);
                else if (k.b.dynamic) Separate(k.b.body, -k.normal, k.depth);
            }

            // Messages: enter for new contacts, exit for ended ones whose colliders still live.
            Dictionary<PairKey, Touch> now = new Dictionary<PairKey, Touch>();
            List<Contact> entered = new List<Contact>();
            foreach (Contact k in contacts)
            {
                PairKey key = Key(k.a.collider, k.b.collider);
                if (now.ContainsKey(key)) continue;
                Touch t = new Touch();
                t.a = k.a.collider; t.b = k.b.collider; t.trigger = k.trigger;
                now[key] = t;
                Touch before;
                if (!touching.TryGetValue(key, out before) || before.trigger != k.trigger) entered.Add(k);
            }
            List<Touch> exited = new List<Touch>();
            foreach (KeyValuePair<PairKey, Touch> pair in touching)
            {
                Touch t;
                if (now.TryGetValue(pair.Key, out t) && t.trigger == pair.Value.trigger) continue;
                if (IsLive(pair.Value.a) && IsLive(pair.Value.b)) exited.Add(pair.Value);
            }
            touching.Clear();
            foreach (KeyValuePair<PairKey, Touch> pair in now) touching[pair.Key] = pair.Value;

            foreach (Touch t in exited)
            {
                if (t.trigger)
                {
                    Send(t.a, "OnTriggerExit", t.b);
                    Send(t.b, "OnTriggerExit", t.a);
                }
                else
                {
                    Send(t.a, "OnCollisionExit", new Collision(t.b, Vector3.zero, null));
                    Send(t.b, "OnCollisionExit", new Collision(t.a, Vector3.zero, null));
                }
            }
            // This stub sends no OnTriggerStay or OnCollisionStay, unlike Unity, which sends them
            // on each step that a pair keeps touching.
            foreach (Contact k in entered)
            {
                Collider a = k.a.collider, b = k.b.collider;
                if (k.trigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    // Each Collision carries exactly one ContactPoint here. Unity can report
                    // several for one pair, such as the corners of a box lying flat on a floor.
                    Send(a, "OnCollisionEnter", new Collision(b, k.relativeVelocity,
                        new[] { new ContactPoint(k.point, k.normal, a, b, -k.depth) }));
                    Send(b, "OnCollisionEnter", new Collision(a, -k.relativeVelocity,
                        new[] { new ContactPoint(k.point, -k.normal, b, a, -k.depth) }));
                }
            }
        }

        /// <summary>
        /// Unity's solver also applies friction, bounciness and mass. Here the body is only moved
        /// out along the normal and the part of its velocity going into the surface is cut, so it
        /// stops against the surface without bouncing and slides on without friction.
        /// </summary>
        static void Separate(Rigidbody body, Vector3 normal, float distance)
        {
            body.transform.position = body.transform.position + normal * distance;
            Vector3 v = body.velocity;
            float into = Vector3.Dot(v, normal);
            if (into < 0f) body.velocity = v - normal * into;
        }

        /// <summary>The message goes to the collider's object, and to its Rigidbody's object when that is another one.</summary>
        static void Send(Collider to, string message, object argument)
        {
            if (to == null) return;
            GameObject go = to.gameObject;
            if (go == null) return;
            Rigidbody body = to.attachedRigidbody;
            go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != null && body.gameObject != go)
                body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
