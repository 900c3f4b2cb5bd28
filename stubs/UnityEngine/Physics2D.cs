// Stand-in of Unity's 2D physics for the headless build: box/circle colliders, raycasts and trigger messages; no solver.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Bounds bounds
        {
            get
            {
                var s = WorldShape();
                float z = transform.position.z;
                var b = new Bounds();
                b.SetMinMax(new Vector3(s.min.x, s.min.y, z), new Vector3(s.max.x, s.max.y, z));
                return b;
            }
        }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract Shape WorldShape();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        // The world box is the axis-aligned box around the transformed corners.
        internal override Shape WorldShape()
        {
            // Unity tests a rotated BoxCollider2D as the rotated box itself; here it becomes the
            // larger axis-aligned box around the four corners, so overlaps and ray hits near its
            // corners that Unity would miss are found.
            var m = transform.localToWorldMatrix;
            var h = size * 0.5f;
            Vector2 a = m.MultiplyPoint3x4(offset + new Vector2(-h.x, -h.y));
            Vector2 b = m.MultiplyPoint3x4(offset + new Vector2(h.x, -h.y));
            Vector2 c = m.MultiplyPoint3x4(offset + new Vector2(-h.x, h.y));
            Vector2 d = m.MultiplyPoint3x4(offset + new Vector2(h.x, h.y));
            return Shape.Box(new Vector2(Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y))),
                             new Vector2(Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x)), Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y))));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            var s = transform.lossyScale;
            return Shape.Circle(transform.TransformPoint(offset), radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    /// <summary>A collider's world shape: an axis-aligned box or a circle (min/max bound both).</summary>
    internal struct Shape
    {
        public bool circle;
        public Vector2 min, max, center;
        public float radius;

        public static Shape Box(Vector2 min, Vector2 max) => new Shape { min = min, max = max, center = (min + max) * 0.5f };
        public static Shape Circle(Vector2 c, float r) => new Shape { circle = true, center = c, radius = r, min = c - new Vector2(r, r), max = c + new Vector2(r, r) };

        public bool Contains(Vector2 p)
        {
            if (circle) return (p - center).sqrMagnitude <= radius * radius;
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        public static bool Overlap(Shape a, Shape b)
        {
            if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) return false;
            if (!a.circle && !b.circle) return true;
            if (a.circle && b.circle) return (a.center - b.center).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
            var box = a.circle ? b : a;
            var c = a.circle ? a : b;
            var nearest = new Vector2(Mathf.Clamp(c.center.x, box.min.x, box.max.x), Mathf.Clamp(c.center.y, box.min.y, box.max.y));
            return (nearest - c.center).sqrMagnitude <= c.radius * c.radius;
        }

        /// <summary>Distance along a unit direction to the shape (0 when the origin is inside) and the point hit.</summary>
        public bool Cast(Vector2 o, Vector2 dir, float maxDistance, out float t, out Vector2 point)
        {
            t = 0; point = o;
            if (Contains(o)) return true;
            if (circle)
            {
                var oc = o - center;
                float bq = Vector2.Dot(oc, dir), cq = oc.sqrMagnitude - radius * radius;
                float disc = bq * bq - cq;
                if (disc < 0) return false;
                t = -bq - (float)Math.Sqrt(disc);
                point = o + dir * t;
                return t >= 0 && t <= maxDistance;
            }
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int axis = -1;
            float face = 0;
            for (int i = 0; i < 2; i++)
            {
                float oi = o[i], di = dir[i], lo = min[i], hi = max[i];
                if (di == 0) { if (oi < lo || oi > hi) return false; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float f = lo;
                if (t1 > t2) { (t1, t2) = (t2, t1); f = hi; }
                if (t1 > tEnter) { tEnter = t1; axis = i; face = f; }
                tExit = Math.Min(tExit, t2);
            }
            if (tEnter > tExit || tEnter < 0 || tEnter > maxDistance) return false;
            t = tEnter;
            point = o + dir * t;
            point[axis] = face;
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        /// <summary>
        /// Unity's solver changes velocity each physics step through gravity, drag and contacts. In
        /// this stub it changes only when code sets it or calls AddForce, which scales by the
        /// frame's Time.deltaTime at once, not by Unity's fixed step.
        /// </summary>
        [NonSerialized] public Vector2 velocity;

        // No solver: a force changes the kept velocity as one step of the frame would; nothing sleeps.
        public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
        public void WakeUp() { }
    }

    /// <summary>
    /// Unlike Unity's joints, this one holds no connected body and constrains nothing.
    /// </summary>
    public class Joint2D : Behaviour { }

    /// <summary>
    /// Unity's RaycastHit2D also converts to bool and carries normal and fraction; this stub has
    /// none of these, so a miss shows as a null collider.
    /// </summary>
    public struct RaycastHit2D
    {
        Collider2D m_Collider;
        Vector2 m_Point;
        float m_Distance;

        internal RaycastHit2D(Collider2D collider, Vector2 point, float distance) { m_Collider = collider; m_Point = point; m_Distance = distance; }

        public Collider2D collider => m_Collider;
        public Vector2 point => m_Point;
        public float distance => m_Distance;
        public Transform transform
        {
            get
            {
                if (m_Collider == null) return null;
                var body = m_Collider.attachedRigidbody;
                return body != null ? body.transform : m_Collider.transform;
            }
        }
    }

    public static class Physics2D
    {
        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        /// <summary>The nearest collider in the mask along the ray; a zero direction tests the point alone.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            // The default layerMask of -1 includes every layer, the Ignore Raycast layer too,
            // while Unity's default leaves that layer out.
            bool pointTest = direction.x == 0 && direction.y == 0;
            var dir = pointTest ? direction : direction.normalized;
            var best = default(RaycastHit2D);
            float bestT = float.PositiveInfinity;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var s = c.WorldShape();
                float t;
                Vector2 p;
                if (pointTest) { if (!s.Contains(origin)) continue; t = 0; p = origin; }
                else if (!s.Cast(origin, dir, distance, out t, out p)) continue;
                if (t < bestT) { bestT = t; best = new RaycastHit2D(c, p, t); }
            }
            return best;
        }

        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D a, b;
            public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) => ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a);
            public override bool Equals(object o) => o is Pair p && Equals(p);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }

        static List<Pair> touching = new();
        static HashSet<Pair> touchingSet = new();

        /// <summary>
        /// Called once a frame: overlapping pairs with a trigger and a Rigidbody2D on either side get
        /// OnTriggerEnter2D, then OnTriggerStay2D while they overlap, and OnTriggerExit2D when they part or one goes.
        /// </summary>
        internal static void TriggerPass()
        {
            // Unity raises trigger callbacks after each fixed physics step, which can run several
            // times or not at all in one frame; here they follow the frame.
            var cols = LiveColliders();
            var bodies = new Rigidbody2D[cols.Count];
            var shapes = new Shape[cols.Count];
            for (int i = 0; i < cols.Count; i++) { bodies[i] = cols[i].attachedRigidbody; shapes[i] = cols[i].WorldShape(); }

            var now = new List<Pair>();
            var nowSet = new HashSet<Pair>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    // Unity would send OnCollisionEnter2D and its kin for a pair with no trigger;
                    // this stub sends no collision messages at all.
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!Shape.Overlap(shapes[i], shapes[j])) continue;
                    var p = new Pair(cols[i], cols[j]);
                    now.Add(p);
                    nowSet.Add(p);
                }

            var before = touchingSet;
            var left = touching;
            touching = now;
            touchingSet = nowSet;
            foreach (var p in now) Send(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in left) if (!nowSet.Contains(p)) Send(p, "OnTriggerExit2D");
        }

        static void Send(Pair p, string message)
        {
            Deliver(p.a, p.b, message);
            Deliver(p.b, p.a, message);
        }

        // To the collider's GameObject, and to its Rigidbody2D's GameObject when that is a parent.
        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self == null || !self.gameObject.activeInHierarchy) return;
            var go = self.gameObject;
            go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }
}
