// Stand-in for Unity's physics engine: spheres, world-aligned boxes and the character controller's
// upright box; swept rigidbodies with contact messages, the controller's push-out, triggers,
// ray, segment and sphere queries, and the layer table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Center { get { return transform.position; } }
        /// <summary>Half sizes of the box; a sphere has none.</summary>
        internal virtual Vector3 Half { get { return Vector3.zero; } }
        internal virtual float Radius { get { return 0; } }
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        /// <summary>The point of this shape nearest to p.</summary>
        internal Vector3 Nearest(Vector3 p)
        {
            Vector3 c = Center, h = Half;
            if (Radius > 0)
            {
                Vector3 d = p - c;
                return d.magnitude <= Radius ? p : c + d.normalized * Radius;
            }
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }
        internal bool Contains(Vector3 p) { return (Nearest(p) - p).magnitude < 1e-5f; }

        /// <summary>Where a ray from o along unit d first meets this shape grown by r (sphere) or h (box); -1 if never.</summary>
        internal float Cast(Vector3 o, Vector3 d, float r, Vector3 h)
        {
            Vector3 c = Center;
            if (Radius > 0 && h.magnitude == 0)
            {
                float rr = Radius + r;
                Vector3 m = o - c;
                float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - rr * rr;
                if (q <= 0) return 0;
                float disc = b * b - q;
                if (b > 0 || disc < 0) return -1;
                return -b - (float)Math.Sqrt(disc);
            }
            Vector3 e = Half + h + new Vector3(r, r, r) + (Radius > 0 ? new Vector3(Radius, Radius, Radius) : Vector3.zero);
            float tmin = 0, tmax = float.MaxValue;
            float[] oo = { o.x - c.x, o.y - c.y, o.z - c.z }, dd = { d.x, d.y, d.z }, ee = { e.x, e.y, e.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f) { if (Math.Abs(oo[i]) > ee[i]) return -1; continue; }
                float t1 = (-ee[i] - oo[i]) / dd[i], t2 = (ee[i] - oo[i]) / dd[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        /// <summary>Whether the two shapes overlap (boxes by their extents, spheres by their nearest points).</summary>
        internal bool Overlaps(Collider o)
        {
            if (Radius > 0) return (o.Nearest(Center) - Center).magnitude < Radius;
            if (o.Radius > 0) return (Nearest(o.Center) - o.Center).magnitude < o.Radius;
            Vector3 d = o.Center - Center, s = Half + o.Half;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Center { get { return transform.TransformPoint(center); } }
        internal override float Radius { get { return radius; } }
    }

    /// <summary>Axis-aligned in world space; the object's rotation is ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Center { get { return transform.position + center; } }
        internal override Vector3 Half { get { return size * 0.5f; } }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

    /// <summary>An upright box of the given radius and height, moved only by Move.</summary>
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public CollisionFlags collisionFlags;
        /// <summary>
        /// The stub uses this box, while Unity's character controller is a capsule, so corners and
        /// slopes meet it differently.
        /// </summary>
        internal override Vector3 Half { get { return new Vector3(radius, height / 2, radius); } }
        public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            // The stub jumps the whole motion first and then pushes out of each overlap; Unity
            // sweeps along the motion and stops at what it meets, so a long step here can pass
            // through thin colliders.
            transform.position = transform.position + motion;
            CollisionFlags flags = CollisionFlags.None;
            foreach (Collider c in Physics.Solids(transform.root))
            {
                if (c == this || !Overlaps(c)) continue;
                Vector3 d = Center - c.Center, me = Half;
                Vector3 them = c.Radius > 0 ? new Vector3(c.Radius, c.Radius, c.Radius) : c.Half;
                float px = me.x + them.x - Math.Abs(d.x), py = me.y + them.y - Math.Abs(d.y), pz = me.z + them.z - Math.Abs(d.z);
                Vector3 push;
                if (py <= px && py <= pz) { push = new Vector3(0, d.y >= 0 ? py : -py, 0); flags |= d.y >= 0 ? CollisionFlags.Below : CollisionFlags.Above; }
                else { push = px <= pz ? new Vector3(d.x >= 0 ? px : -px, 0, 0) : new Vector3(0, 0, d.z >= 0 ? pz : -pz); flags |= CollisionFlags.Sides; }
                transform.position = transform.position + push;
            }
            collisionFlags = flags;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy" };
        public int value;
        public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); triggers.Clear(); }
        static IEnumerable<Collider> All() { return EngineLoop.LiveComponents().OfType<Collider>().Where(c => c.Live); }
        internal static IEnumerable<Collider> Solids(Transform except)
        {
            return All().Where(c => !c.isTrigger && c.transform.root != except);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Cast(origin, direction.normalized, float.MaxValue, out hit);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
        {
            return Cast(start, (end - start).normalized, (end - start).magnitude, out hit);
        }
        static bool Cast(Vector3 o, Vector3 d, float max, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            // Trigger colliders are skipped and no layer is filtered; Unity's Raycast and Linecast
            // by default hit triggers and ignore the Ignore Raycast layer.
            foreach (Collider c in All().Where(c => !c.isTrigger && !c.Contains(o)))
            {
                float t = c.Cast(o, d, 0, Vector3.zero);
                if (t >= 0 && t <= max && t < hit.distance) hit = new RaycastHit { point = o + d * t, distance = t, collider = c };
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (c.Nearest(position) - position).magnitude <= radius).ToArray();
        }

        /// <summary>Moves the bodies, then sends the trigger messages; once a frame, after Update.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in EngineLoop.LiveComponents().OfType<Rigidbody>().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy).ToList())
                Move(body);
            touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live || !Near(p.Item1, p.Item2));
            var now = new HashSet<(Collider, Collider)>();
            List<Collider> all = All().ToList();
            // Any pair with a trigger counts here, with no Rigidbody needed on either side; Unity
            // sends trigger messages only when one of the pair has a Rigidbody or character
            // controller. No OnTriggerStay is sent here.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].transform.root != all[j].transform.root && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var p in now.Where(p => !triggers.Contains(p)).ToList()) Pair(p, "OnTriggerEnter");
            foreach (var p in triggers.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Pair(p, "OnTriggerExit");
            triggers.Clear();
            triggers.UnionWith(now);
        }

        static void Pair((Collider, Collider) p, string message)
        {
            EngineLoop.Send(p.Item1.gameObject, message, p.Item2);
            EngineLoop.Send(p.Item2.gameObject, message, p.Item1);
        }

        static bool Near(Collider a, Collider b)
        {
            Vector3 o = a.Center;
            float reach = a.Radius > 0 ? a.Radius : a.Half.magnitude;
            return (b.Nearest(o) - o).magnitude <= reach + 0.01f;
        }

        static void Move(Rigidbody body)
        {
            if (body.useGravity) body.velocity = body.velocity + gravity * Time.deltaTime;
            Vector3 step = body.velocity * Time.deltaTime;
            float length = step.magnitude;
            if (length < 1e-6f) return;
            Collider own = body.GetComponents<Collider>().FirstOrDefault(c => !c.isTrigger && c.Live);
            Vector3 dir = step / length;
            Collider first = null;
            float best = length;
            if (own != null)
                foreach (Collider c in Solids(body.transform.root))
                {
                    if (c.GetComponent<Rigidbody>() != null && own.Overlaps(c)) continue; // bodies that start overlapping fly apart
                    float t = c.Cast(own.Center, dir, own.Radius, own.Half);
                    if (t >= 0 && t <= best) { best = t; first = c; }
                }
            body.transform.position = body.transform.position + dir * best;
            if (first == null) return;
            // The body simply stops, with no bounce or sliding, and the stub only ever sends
            // OnCollisionEnter; Unity also sends OnCollisionStay and OnCollisionExit.
            body.velocity = Vector3.zero;
            if (!touching.Add((own, first))) return;
            var point = new ContactPoint { point = first.Nearest(own.Center) };
            EngineLoop.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = first.gameObject, transform = first.transform, collider = first, contacts = new[] { point } });
            EngineLoop.Send(first.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject, transform = body.transform, collider = own, contacts = new[] { point } });
        }
    }
}
