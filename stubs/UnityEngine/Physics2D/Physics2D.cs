// Stand-in for UnityEngine (Unity engine): Physics2D. A plain per-frame step: bodies move by velocity, colliders overlap by
// their axis-aligned world bounds, trigger and collision messages are sent, and moving bodies are pushed out of solids.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>Gap within which two solid colliders still count as touching.</summary>
        public const float ContactOffset = 0.01f;
        public static bool queriesHitTriggers = true;
        public static bool queriesStartInColliders = true;

        private static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        private static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        private static Dictionary<Pair, bool> s_Pairs = new Dictionary<Pair, bool>();
        private static bool s_Hooked;

        private struct Pair : System.IEquatable<Pair>
        {
            public Collider2D A, B;
            public Pair(Collider2D a, Collider2D b) { A = a; B = b; }
            public bool Equals(Pair o) { return ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B); }
            public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(A) * 397 ^ RuntimeHelpers.GetHashCode(B); }
        }

        private struct Message
        {
            public Collider2D Self;
            public string Name;
            public object Arg;
            public Message(Collider2D self, string name, object arg) { Self = self; Name = name; Arg = arg; }
        }

        internal static void Register(Collider2D c) { Hook(); s_Colliders.Add(c); }
        internal static void Register(Rigidbody2D b) { Hook(); s_Bodies.Add(b); }

        private static void Hook()
        {
            if (s_Hooked) return;
            s_Hooked = true;
            Engine.PhysicsStep += Step;
        }

        private static bool Live(Component c) { return c != null && c.gameObject != null && c.gameObject.activeInHierarchy; }

        private static List<Collider2D> ActiveColliders()
        {
            s_Colliders.RemoveAll(c => c == null);
            var list = new List<Collider2D>();
            foreach (var c in s_Colliders)
                if (c.enabled && Live(c)) list.Add(c);
            return list;
        }

        /// <summary>One physics step, run by the engine at the start of each frame.</summary>
        public static void Step()
        {
            // The step runs once per frame using that frame's Time.deltaTime, whereas Unity steps
            // 2D physics at fixed Time.fixedDeltaTime intervals, which can run several times or
            // not at all in one frame.
            float dt = Time.deltaTime;
            if (dt <= 0f) return;

            s_Bodies.RemoveAll(b => b == null);
            foreach (var b in s_Bodies.ToArray())
            {
                if (!Live(b) || b.bodyType == RigidbodyType2D.Static) continue;
                Vector2 v = b.velocity;
                if (v.x != 0f || v.y != 0f) b.transform.position += new Vector3(v.x * dt, v.y * dt, 0f);
                if (b.angularVelocity != 0f) b.transform.rotation = Quaternion.Euler(0f, 0f, b.angularVelocity * dt) * b.transform.rotation;
            }

            var cols = ActiveColliders();
            int n = cols.Count;
            var bodies = new Rigidbody2D[n];
            var bounds = new Bounds[n];
            for (int i = 0; i < n; i++) { bodies[i] = cols[i].attachedRigidbody; bounds[i] = cols[i].bounds; }

            var current = new Dictionary<Pair, bool>();
            var messages = new List<Message>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null) continue;
                    // Colliders on different bodies go on to the overlap test even when both
                    // bodies are Static, so two static bodies still get collision messages here;
                    // Unity gives no contacts between two static bodies.
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    Collider2D a = cols[i], b = cols[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    Bounds ba = bounds[i], bb = bounds[j];
                    float ox = Mathf.Min(ba.max.x, bb.max.x) - Mathf.Max(ba.min.x, bb.min.x);
                    float oy = Mathf.Min(ba.max.y, bb.max.y) - Mathf.Max(ba.min.y, bb.min.y);
                    float limit = trigger ? 0f : -ContactOffset;
                    if (!(ox > limit && oy > limit)) continue;
                    if (trigger && (ox <= 0f || oy <= 0f)) continue;

                    var key = new Pair(a, b);
                    bool known = s_Pairs.ContainsKey(key);
                    current[key] = trigger;
                    if (trigger)
                    {
                        string name = known ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        messages.Add(new Message(a, name, b));
                        messages.Add(new Message(b, name, a));
                        continue;
                    }

                    // Normal out of b toward a along the axis of least overlap; contact point on b's face.
                    Vector2 ca = ba.center, cb = bb.center;
                    Vector2 normal;
                    float depth;
                    Vector2 point;
                    if (ox < oy)
                    {
                        normal = new Vector2(ca.x >= cb.x ? 1f : -1f, 0f);
                        depth = ox;
                        float y = (Mathf.Max(ba.min.y, bb.min.y) + Mathf.Min(ba.max.y, bb.max.y)) * 0.5f;
                        point = new Vector2(normal.x > 0f ? bb.max.x : bb.min.x, y);
                    }
                    else
                    {
                        normal = new Vector2(0f, ca.y >= cb.y ? 1f : -1f);
                        depth = oy;
                        float x = (Mathf.Max(ba.min.x, bb.min.x) + Mathf.Min(ba.max.x, bb.max.x)) * 0.5f;
                        point = new Vector2(x, normal.y > 0f ? bb.max.y : bb.min.y);
                    }

                    // Push the moving body out of the other one.
                    bool aMoves = Movable(ra), bMoves = Movable(rb);
                    // When both bodies can move, only the faster one is pushed out and has its
                    // velocity into the face cut, regardless of mass or bounciness; Unity resolves
                    // the contact on both dynamic bodies according to their masses.
                    if (aMoves && bMoves)
                    {
                        if (rb.velocity.sqrMagnitude > ra.velocity.sqrMagnitude) aMoves = false; else bMoves = false;
                    }
                    if (depth > 0f && (aMoves || bMoves))
                    {
                        Rigidbody2D mover = aMoves ? ra : rb;
                        Vector2 push = aMoves ? normal * depth : -normal * depth;
                        mover.transform.position += new Vector3(push.x, push.y, 0f);
                        Vector2 dir = push.normalized;
                        float into = Vector2.Dot(mover.velocity, dir);
                        if (into < 0f) mover.velocity = mover.velocity - dir * into;
                        for (int k = 0; k < n; k++)
                            if (ReferenceEquals(bodies[k], mover)) bounds[k] = cols[k].bounds;
                    }

                    Vector2 va = ra != null ? ra.velocity : Vector2.zero, vb = rb != null ? rb.velocity : Vector2.zero;
                    string cname = known ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    messages.Add(new Message(a, cname, MakeCollision(a, b, point, normal, -depth, vb - va)));
                    messages.Add(new Message(b, cname, MakeCollision(b, a, point, -normal, -depth, va - vb)));
                }
            }

            foreach (var kv in s_Pairs)
            {
                if (current.ContainsKey(kv.Key)) continue;
                Collider2D a = kv.Key.A, b = kv.Key.B;
                if (kv.Value)
                {
                    messages.Add(new Message(a, "OnTriggerExit2D", b));
                    messages.Add(new Message(b, "OnTriggerExit2D", a));
                }
                else
                {
                    messages.Add(new Message(a, "OnCollisionExit2D", new Collision2D { collider = b, otherCollider = a }));
                    messages.Add(new Message(b, "OnCollisionExit2D", new Collision2D { collider = a, otherCollider = b }));
                }
            }
            s_Pairs = current;

            foreach (var m in messages) Send(m.Self, m.Name, m.Arg);
        }

        /// <summary>
        /// Kinematic bodies count as movable, so an overlap pushes them out and cuts their velocity
        /// here; in Unity contacts never move a Kinematic body.
        /// </summary>
        private static bool Movable(Rigidbody2D b) { return b != null && b.bodyType != RigidbodyType2D.Static; }

        private static Collision2D MakeCollision(Collider2D self, Collider2D other, Vector2 point, Vector2 normal, float separation, Vector2 relVel)
        {
            var c = new Collision2D { collider = other, otherCollider = self, relativeVelocity = relVel };
            // Each contact gets a single point at the middle of the overlap; Unity can report two
            // points for a box resting flat on another box.
            c.m_Contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self, separation = separation } };
            return c;
        }

        /// <summary>Sends a message to every MonoBehaviour on the collider's object, if it is still alive and active.</summary>
        private static void Send(Collider2D self, string name, object arg)
        {
            if (!Live(self)) return;
            foreach (var mb in self.gameObject.GetComponents<MonoBehaviour>())
                if (mb != null) Messages.SendMessageTo(mb, name, arg);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return Raycast(origin, direction, distance, DefaultRaycastLayers);
        }

        /// <summary>
        /// Casts a ray against the bounds of the active colliders on the mask's layers and returns the nearest hit with the
        /// normal of the face it enters. A ray starting inside a collider hits it at distance 0 with the normal against the ray.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            if (direction.sqrMagnitude == 0f) return best;
            Vector2 dir = direction.normalized;
            float bestT = float.PositiveInfinity;
            foreach (var c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                Bounds b = c.bounds;
                Vector2 min = b.min, max = b.max;
                float t;
                Vector2 normal;
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
                {
                    if (!queriesStartInColliders) continue;
                    t = 0f;
                    normal = -dir;
                }
                else if (!Slab(origin, dir, min, max, out t, out normal)) continue;
                if (t > distance || t >= bestT) continue;
                bestT = t;
                best = new RaycastHit2D
                {
                    collider = c, point = origin + dir * t, normal = normal, distance = t,
                    fraction = float.IsInfinity(distance) ? 0f : (distance > 0f ? t / distance : 0f)
                };
            }
            return best;
        }

        private static bool Slab(Vector2 o, Vector2 d, Vector2 min, Vector2 max, out float tEnter, out Vector2 normal)
        {
            tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (da == 0f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                float near = Mathf.Min(t1, t2), far = Mathf.Max(t1, t2);
                if (near > tEnter)
                {
                    tEnter = near;
                    float s = da > 0f ? -1f : 1f;
                    normal = axis == 0 ? new Vector2(s, 0f) : new Vector2(0f, s);
                }
                tExit = Mathf.Min(tExit, far);
            }
            return tEnter >= 0f && tEnter <= tExit;
        }
    }
}
