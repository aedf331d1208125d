// Stand-in for the engine's physics, plain: bodies move by their velocity (with gravity), colliders
// are boxes, a moving body that starts to overlap a collider sends trigger or collision messages and
// bounces; Raycast, OverlapSphere and explosion forces. No physics engine is used.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 currentVelocity;
        internal Vector3 force;
        internal bool sleeping;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;

        public Vector3 velocity { get { return currentVelocity; } set { currentVelocity = value; sleeping = false; } }

        public void AddForce(Vector3 f) { force += f; sleeping = false; }

        public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForce(f); }

        /// <summary>Pushes away from position, falling off with distance to nothing at radius; the
        /// upwards modifier moves the centre of the blast that far down.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 position, float radius, float upwardsModifier = 0)
        {
            if (isKinematic) return;
            Vector3 from = transform.position - position;
            float distance = from.magnitude;
            if (distance > radius) return;
            Vector3 dir = (from + Vector3.up * upwardsModifier).normalized;
            if (dir == Vector3.zero) dir = Vector3.up;
            AddForce(dir * explosionForce * (1 - distance / radius));
        }

        public void Sleep() { sleeping = true; currentVelocity = Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        /// <summary>The box, scaled and turned by its transform, as an axis-aligned box.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Quaternion r = transform.rotation;
                Vector3 half = Vector3.Scale(size, scale) * 0.5f;
                Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
                var b = new Bounds(transform.position + r * Vector3.Scale(center, scale), Vector3.zero);
                b.extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return b;
            }
        }
    }

    public class HingeJoint : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>The project's layer collision settings: these two layers pass through each other.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }
        private const float Skin = 0.02f, MaxMove = 0.2f;

        private static List<Collider> Colliders() { return Host.FindAll(typeof(Collider)).Cast<Collider>().ToList(); }

        /// <summary>One fixed step: each awake, non-kinematic body moves and meets what it overlaps.</summary>
        internal static void Step(float dt)
        {
            var touching = new HashSet<(Collider, Collider)>();
            var colliders = Colliders();
            foreach (var body in Host.FindAll(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
            {
                if (body.isKinematic || body.sleeping)
                {
                    body.force = Vector3.zero;
                    continue;
                }
                Vector3 v = body.velocity + (body.force / body.mass + (body.useGravity ? gravity : Vector3.zero)) * dt;
                body.force = Vector3.zero;
                body.velocity = v;
                int steps = Math.Max(1, (int)Math.Ceiling((v * dt).magnitude / MaxMove));
                for (int i = 0; i < steps; i++)
                {
                    if (body.destroyed || body.gameObject.dying || body.isKinematic || !body.gameObject.activeInHierarchy) break;
                    body.transform.position += body.velocity * (dt / steps);
                    Meet(body, colliders, touching);
                }
            }
            contacts = touching;
        }

        private static Transform Root(Transform t) { return t.parent == null ? t : Root(t.parent); }

        private static void Meet(Rigidbody body, List<Collider> colliders, HashSet<(Collider, Collider)> touching)
        {
            Transform root = Root(body.transform);
            foreach (var own in body.gameObject.components.OfType<Collider>().ToList())
            {
                foreach (var other in colliders)
                {
                    if (own.destroyed || body.gameObject.dying) return;
                    if (other.destroyed || other.gameObject.dying || !other.gameObject.activeInHierarchy || Root(other.transform) == root
                        || ignored.Contains((own.gameObject.layer, other.gameObject.layer))) continue;
                    Bounds a = own.bounds, b = other.bounds;
                    if (!a.Intersects(b, Skin)) continue;
                    var pair = (own, other);
                    bool entered = !Touching(contacts, pair) && !Touching(touching, pair);
                    touching.Add(pair);
                    if (own.isTrigger || other.isTrigger)
                    {
                        if (!entered) continue;
                        Host.SendToObject(own.gameObject, "OnTriggerEnter", other);
                        Host.SendToObject(other.gameObject, "OnTriggerEnter", own);
                        continue;
                    }
                    if (a.Intersects(b)) Bounce(body, a, b, other.rigidbody);
                    if (!entered) continue;
                    Host.SendToObject(own.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                    Host.SendToObject(other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                }
            }
        }

        /// <summary>A contact is kept under either order of its two colliders.</summary>
        private static bool Touching(HashSet<(Collider, Collider)> set, (Collider, Collider) pair)
        {
            return set.Contains(pair) || set.Contains((pair.Item2, pair.Item1));
        }

        /// <summary>Pushes the body out along the shallower axis and reflects its velocity there;
        /// bodies without gravity bounce fully, others lose some speed. Where the other body is
        /// free too, the push and the change of velocity are shared by their masses, so a heavy
        /// body goes on through a light one; a body that is hit wakes.</summary>
        private static void Bounce(Rigidbody body, Bounds a, Bounds b, Rigidbody other)
        {
            float px = a.extents.x + b.extents.x - Math.Abs(a.center.x - b.center.x);
            float py = a.extents.y + b.extents.y - Math.Abs(a.center.y - b.center.y);
            Vector3 n = px < py ? new Vector3(a.center.x < b.center.x ? -1 : 1, 0, 0) : new Vector3(0, a.center.y < b.center.y ? -1 : 1, 0);
            bool free = other != null && !other.isKinematic;
            float share = free ? other.mass / (body.mass + other.mass) : 1;
            Vector3 push = n * Math.Min(px, py);
            body.transform.position += push * share;
            if (free) other.transform.position -= push * (1 - share);
            float vn = Vector3.Dot(body.velocity - (free ? other.velocity : Vector3.zero), n);
            if (vn >= 0) return;
            float e = body.useGravity ? 0.6f : 1f;
            if (other != null) other.sleeping = false;
            float after = -vn * e;
            if (body.useGravity && after < 0.5f) after = 0;
            Vector3 change = n * (after - vn);
            body.velocity += change * share;
            if (free) other.velocity -= change * (1 - share);
        }

        /// <summary>The nearest collider (triggers too) on a layer in the mask along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            float best = distance;
            bool found = false;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float near = 0, far = best;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (Math.Abs(d) < 1e-8f)
                    {
                        miss = o < b.min[i] || o > b.max[i];
                        continue;
                    }
                    float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || near > best) continue;
                best = near;
                found = true;
                hit = new RaycastHit { collider = c };
            }
            return found;
        }

        /// <summary>Every collider (triggers too) within radius of center, on a layer in the mask.</summary>
        public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask = -1)
        {
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.bounds.ClosestPoint(center) - center).magnitude <= radius).ToArray();
        }
    }
}
