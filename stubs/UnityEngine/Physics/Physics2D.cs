// Stand-in for Unity's 2D physics, plain: collider shapes from position, lossyScale and offset (no rotation),
// raycasts and overlaps by layer mask, bodies moved by velocity and gravity that land on solid colliders below,
// two bodies' solid colliders pushed apart sideways, and trigger/collision messages between overlapping colliders
// when one of them has a body; the layers that touch follow the project's layer collision matrix, which the host
// sets (UnityHost.LayerMatrix).
using System.Collections.Generic;
using UnityHost;

namespace UnityHost
{
    // The project's Physics 2D layer collision matrix: Only(layer, partners) lets that layer touch only those layers;
    // two layers touch when each lets the other (a layer given no list lets every layer).
    public static class LayerMatrix
    {
        internal static readonly Dictionary<int, HashSet<int>> pairs = new Dictionary<int, HashSet<int>>();

        public static void Only(int layer, params int[] partners) => pairs[layer] = new HashSet<int>(partners);

        internal static bool Touch(int a, int b) =>
            (!pairs.TryGetValue(a, out HashSet<int> x) || x.Contains(b)) && (!pairs.TryGetValue(b, out HashSet<int> y) || y.Contains(a));
    }
}

namespace UnityEngine
{
    // A collider's world shape: a circle when p is null, else a chain of points, closed for boxes and polygons.
    internal struct Shape2D
    {
        public Vector2 c;
        public float r;
        public Vector2[] p;
        public bool closed;
        public Vector2 min;
        public Vector2 max;

        public static Shape2D Circle(Vector2 c, float r)
        {
            return new Shape2D { c = c, r = r, min = new Vector2(c.x - r, c.y - r), max = new Vector2(c.x + r, c.y + r) };
        }

        public static Shape2D Chain(Vector2[] p, bool closed)
        {
            Shape2D s = new Shape2D { p = p, closed = closed, min = p.Length > 0 ? p[0] : Vector2.zero };
            s.max = s.min;
            foreach (Vector2 v in p)
            {
                s.min = new Vector2(Mathf.Min(s.min.x, v.x), Mathf.Min(s.min.y, v.y));
                s.max = new Vector2(System.Math.Max(s.max.x, v.x), System.Math.Max(s.max.y, v.y));
            }
            s.c = (s.min + s.max) * 0.5f;
            return s;
        }

        int Segments { get { return p.Length < 2 ? 0 : closed ? p.Length : p.Length - 1; } }
        Vector2 A(int i) { return p[i]; }
        Vector2 B(int i) { return p[(i + 1) % p.Length]; }

        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
        static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

        static float PointSegment(Vector2 q, Vector2 a, Vector2 b)
        {
            Vector2 e = b - a;
            float t = e.sqrMagnitude == 0f ? 0f : Mathf.Clamp01(Dot(q - a, e) / e.sqrMagnitude);
            return (q - (a + e * t)).magnitude;
        }

        static float SegmentSegment(Vector2 a0, Vector2 a1, Vector2 b0, Vector2 b1)
        {
            if ((Cross(b1 - b0, a0 - b0) > 0f) != (Cross(b1 - b0, a1 - b0) > 0f)
                && (Cross(a1 - a0, b0 - a0) > 0f) != (Cross(a1 - a0, b1 - a0) > 0f))
                return 0f;
            return Mathf.Min(Mathf.Min(PointSegment(a0, b0, b1), PointSegment(a1, b0, b1)),
                Mathf.Min(PointSegment(b0, a0, a1), PointSegment(b1, a0, a1)));
        }

        bool Inside(Vector2 q)
        {
            if (p == null)
                return (q - c).sqrMagnitude <= r * r;
            if (!closed)
                return false;
            bool inside = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
            {
                if ((p[i].y > q.y) != (p[j].y > q.y) && q.x < (p[j].x - p[i].x) * (q.y - p[i].y) / (p[j].y - p[i].y) + p[i].x)
                    inside = !inside;
            }
            return inside;
        }

        // Distance from a point to the shape's area (0 inside).
        float Distance(Vector2 q)
        {
            if (p == null)
                return System.Math.Max(0f, (q - c).magnitude - r);
            if (Inside(q))
                return 0f;
            float d = p.Length == 1 ? (q - p[0]).magnitude : float.MaxValue;
            for (int i = 0; i < Segments; i++)
                d = Mathf.Min(d, PointSegment(q, A(i), B(i)));
            return d;
        }

        public bool Overlaps(Shape2D o, float margin)
        {
            if (min.x > o.max.x + margin || o.min.x > max.x + margin || min.y > o.max.y + margin || o.min.y > max.y + margin)
                return false;
            if (p == null)
                return o.Distance(c) <= r + margin;
            if (o.p == null)
                return Distance(o.c) <= o.r + margin;
            for (int i = 0; i < Segments; i++)
            {
                for (int j = 0; j < o.Segments; j++)
                {
                    if (SegmentSegment(A(i), B(i), o.A(j), o.B(j)) <= margin)
                        return true;
                }
            }
            return (p.Length > 0 && o.Inside(p[0])) || (o.p.Length > 0 && Inside(o.p[0]));
        }

        // Distance along a unit direction to the shape's edge, 0 from inside, -1 for a miss.
        public float Ray(Vector2 origin, Vector2 dir, float distance)
        {
            if (Inside(origin))
                return 0f;
            float best = -1f;
            if (p == null)
            {
                Vector2 f = origin - c;
                float b = Dot(f, dir), disc = b * b - (f.sqrMagnitude - r * r);
                if (disc >= 0f)
                    best = -b - Mathf.Sqrt(disc);
                return best >= 0f && best <= distance ? best : -1f;
            }
            for (int i = 0; i < Segments; i++)
            {
                Vector2 e = B(i) - A(i), w = A(i) - origin;
                float denom = Cross(dir, e);
                if (Mathf.Abs(denom) < 1e-9f)
                    continue;
                float t = Cross(w, e) / denom, u = Cross(w, dir) / denom;
                if (t >= 0f && t <= distance && u >= 0f && u <= 1f && (best < 0f || t < best))
                    best = t;
            }
            return best;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 World(Vector2 local)
        {
            Vector3 s = transform.lossyScale;
            Vector2 v = offset + local;
            return (Vector2)transform.position + new Vector2(v.x * s.x, v.y * s.y);
        }

        internal virtual Shape2D Shape()
        {
            return Shape2D.Circle(World(Vector2.zero), 0f);
        }

        // The body that carries this collider: on its object or the nearest parent.
        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parentTr)
            {
                Rigidbody2D body = (Rigidbody2D)t.go.Find(typeof(Rigidbody2D));
                if (body != null)
                    return body;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Shape2D Shape()
        {
            float x = size.x / 2f, y = size.y / 2f;
            return Shape2D.Chain(new Vector2[] { World(new Vector2(-x, -y)), World(new Vector2(x, -y)), World(new Vector2(x, y)), World(new Vector2(-x, y)) }, true);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape2D Shape()
        {
            Vector3 s = transform.lossyScale;
            return Shape2D.Circle(World(Vector2.zero), radius * System.Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        internal override Shape2D Shape()
        {
            return Shape2D.Chain(System.Array.ConvertAll(points, World), false);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Shape2D Shape()
        {
            return Shape2D.Chain(System.Array.ConvertAll(points, World), true);
        }
    }

    public sealed class Rigidbody2D : Component
    {
        internal Vector2 force;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        /// <summary>
        /// angularDrag and freezeRotation are only stored: this stub never rotates a body, so
        /// neither has any effect, while in Unity they slow or stop its spin.
        /// </summary>
        public float angularDrag { get; set; } = 0.05f;
        public bool freezeRotation { get; set; }

        // A force acts over the next step.
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public struct ContactPoint2D
    {
        /// <summary>
        /// A contact carries only its normal here; Unity's ContactPoint2D also gives the point, the
        /// colliders and more.
        /// </summary>
        internal Vector2 n;

        public Vector2 normal { get { return n; } }
    }

    public class Collision2D
    {
        internal Collider2D other;
        internal ContactPoint2D[] points;

        public Collider2D collider { get { return other; } }
        public ContactPoint2D[] contacts { get { return points; } }
    }

    public struct RaycastHit2D
    {
        internal Collider2D hitCollider;
        internal Vector2 hitPoint;
        internal float hitDistance;

        public Collider2D collider { get { return hitCollider; } }
        public Vector2 point { get { return hitPoint; } }
        public float distance { get { return hitDistance; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.hitCollider != null;
        }
    }

    public partial class Physics2D
    {
        // Colliders this close count as touching.
        const float Skin = 0.01f;

        static readonly HashSet<long> ignored = new HashSet<long>();
        static Dictionary<long, Collider2D[]> touching = new Dictionary<long, Collider2D[]>();

        static long Key(Collider2D a, Collider2D b)
        {
            int i = a.GetInstanceID(), j = b.GetInstanceID();
            return i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (ignore)
                ignored.Add(Key(collider1, collider2));
            else
                ignored.Remove(Key(collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return collider1 != null && collider2 != null && ignored.Contains(Key(collider1, collider2));
        }

        static List<Collider2D> Live(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Component c in Runtime.components)
            {
                if (c is Collider2D col && col.enabled && !col.destroyed && col.go.activeInHierarchy && (layerMask & (1 << col.go.layer)) != 0)
                    list.Add(col);
            }
            return list;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            Vector2 dir = direction;
            dir.Normalize();
            foreach (Collider2D col in Live(layerMask))
            {
                float t = col.Shape().Ray(origin, dir, distance);
                if (t >= 0f && (hit.hitCollider == null || t < hit.hitDistance))
                {
                    hit.hitCollider = col;
                    hit.hitDistance = t;
                    hit.hitPoint = origin + dir * t;
                }
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            Shape2D circle = Shape2D.Circle(point, radius);
            return Live(layerMask).FindAll(col => col.Shape().Overlaps(circle, 0f)).ToArray();
        }

        static partial void ResetState()
        {
            ignored.Clear();
            touching.Clear();
            LayerMatrix.pairs.Clear();
        }

        // One physics step of the frame loop.
        static partial void SimulateStep(float dt)
        {
            List<Collider2D> all = Live(-1);
            Shape2D[] shapes = new Shape2D[all.Count];
            Rigidbody2D[] bodies = new Rigidbody2D[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                bodies[i] = all[i].Body();
                shapes[i] = all[i].Shape();
            }

            foreach (Component c in Runtime.components.ToArray())
            {
                if (c is Rigidbody2D body && !body.destroyed && body.go.activeInHierarchy)
                    Move(body, dt, all, bodies, shapes);
            }

            for (int i = 0; i < all.Count; i++)
                shapes[i] = all[i].Shape();
            Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || GetIgnoreCollision(all[i], all[j]) || !LayerMatrix.Touch(all[i].go.layer, all[j].go.layer))
                        continue;
                    if (shapes[i].Overlaps(shapes[j], Skin))
                    {
                        if (!all[i].isTrigger && !all[j].isTrigger && bodies[i] != null && bodies[j] != null)
                            Separate(bodies[i], bodies[j], shapes[i], shapes[j]);
                        now[Key(all[i], all[j])] = new Collider2D[] { all[i], all[j] };
                        if (!touching.ContainsKey(Key(all[i], all[j])))
                            Contact(all[i], all[j], shapes[i], shapes[j], "Enter");
                    }
                }
            }
            foreach (KeyValuePair<long, Collider2D[]> pair in touching)
            {
                Collider2D a = pair.Value[0], b = pair.Value[1];
                if (a.isTrigger || b.isTrigger)
                    Contact(a, b, default(Shape2D), default(Shape2D), now.ContainsKey(pair.Key) ? "Stay" : "Exit");
            }
            touching = now;
        }

        // Velocity, gravity and drag move the body; a solid collider of another body below stops its fall.
        static void Move(Rigidbody2D body, float dt, List<Collider2D> all, Rigidbody2D[] bodies, Shape2D[] shapes)
        {
            Vector2 v = body.velocity + body.force * (dt / body.mass);
            body.force = Vector2.zero;
            // Gravity here is always 9.81 straight down times gravityScale, while Unity uses
            // Physics2D.gravity, which a project can change.
            v.y -= 9.81f * body.gravityScale * dt;
            v = v * (1f / (1f + body.drag * dt));
            Vector2 move = v * dt;
            // Only a downward move is checked against colliders; sideways and upward moves pass
            // through them, while Unity's solver stops a body in any direction.
            if (move.y < 0f)
            {
                float fall = -move.y;
                bool landed = false;
                for (int i = 0; i < all.Count; i++)
                {
                    if (bodies[i] != body || all[i].isTrigger)
                        continue;
                    Vector2 foot = new Vector2(shapes[i].c.x, shapes[i].min.y + Skin);
                    for (int j = 0; j < all.Count; j++)
                    {
                        if (bodies[j] == body || all[j].isTrigger || GetIgnoreCollision(all[i], all[j]) || !LayerMatrix.Touch(all[i].go.layer, all[j].go.layer))
                            continue;
                        float t = shapes[j].Ray(foot, new Vector2(0f, -1f), fall + Skin);
                        if (t >= 0f && t - Skin < fall)
                        {
                            fall = System.Math.Max(0f, t - Skin);
                            landed = true;
                        }
                    }
                }
                if (landed)
                {
                    move.y = -fall;
                    v.y = 0f;
                }
            }
            body.velocity = v;
            body.transform.position += (Vector3)move;
        }

        // Two bodies' solid colliders that meet side by side are pushed apart sideways, each by the other's share of
        // the mass (one resting on the other is left to the landing).
        static void Separate(Rigidbody2D a, Rigidbody2D b, Shape2D sa, Shape2D sb)
        {
            float ox = Mathf.Min(sa.max.x, sb.max.x) - System.Math.Max(sa.min.x, sb.min.x);
            float oy = Mathf.Min(sa.max.y, sb.max.y) - System.Math.Max(sa.min.y, sb.min.y);
            if (ox <= 0f || oy <= ox)
                return;
            float push = (sa.c.x >= sb.c.x ? ox : -ox) / (a.mass + b.mass);
            a.transform.position += new Vector3(push * b.mass, 0f, 0f);
            b.transform.position -= new Vector3(push * a.mass, 0f, 0f);
        }

        // Trigger messages when either is a trigger, else OnCollisionEnter2D; both objects hear of the other.
        static void Contact(Collider2D a, Collider2D b, Shape2D sa, Shape2D sb, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Solid contacts only ever get OnCollisionEnter2D here; Unity also sends
            // OnCollisionStay2D while they touch and OnCollisionExit2D when they part.
            if (!trigger && phase != "Enter")
                return;
            string message = trigger ? "OnTrigger" + phase + "2D" : "OnCollisionEnter2D";
            Send(a, message, trigger ? (object)b : Collision(b, sa, sb));
            Send(b, message, trigger ? (object)a : Collision(a, sb, sa));
        }

        // The contact normal points from the other collider to this one, along the axis of least overlap.
        static Collision2D Collision(Collider2D other, Shape2D self, Shape2D them)
        {
            float ox = Mathf.Min(self.max.x, them.max.x) - System.Math.Max(self.min.x, them.min.x);
            float oy = Mathf.Min(self.max.y, them.max.y) - System.Math.Max(self.min.y, them.min.y);
            Vector2 n = oy <= ox ? new Vector2(0f, self.c.y >= them.c.y ? 1f : -1f) : new Vector2(self.c.x >= them.c.x ? 1f : -1f, 0f);
            return new Collision2D { other = other, points = new ContactPoint2D[] { new ContactPoint2D { n = n } } };
        }

        static void Send(Collider2D to, string message, object arg)
        {
            if (to.destroyed)
                return;
            Messages.Send(to.gameObject, message, arg);
            Rigidbody2D body = to.Body();
            if (body != null && body.gameObject != to.gameObject)
                Messages.Send(body.gameObject, message, arg);
        }
    }
}
