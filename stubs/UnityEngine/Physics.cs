// Stand-in for the Unity engine: plain physics. Bodies move by their velocity with a linear drag and no
// gravity; colliders are boxes with no rotation; overlaps send trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody : Component
    {
        public float drag;
        internal Vector3? moveTo;

        public Vector3 velocity { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector3 p) => moveTo = p;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime : force; // a mass of 1
        }
    }

    // A box: centre at the transform, size times the scale
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 min => world(-0.5f);
        internal Vector3 max => world(0.5f);

        Vector3 world(float half)
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return transform.position + Vector3.Scale(center, transform.lossyScale) + s * half;
        }

        internal bool contains(Vector3 p) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        internal static void clear()
        {
            contacts.Clear();
            ignored.Clear();
        }

        static bool live(Component c) => !c.dead && c.gameObject.activeInHierarchy;

        static List<Collider> colliders() =>
            Engine.objects.SelectMany(g => g.components.OfType<Collider>()).Where(live).ToList();

        static bool overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        internal static void step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject g in Engine.scene.ToList())
            {
                foreach (Component c in g.components.ToList())
                {
                    if (!live(c)) continue;
                    if (c is NavMeshAgent agent && agent.enabled) agent.move(dt);
                    if (c is Rigidbody rb)
                    {
                        rb.position += rb.velocity * dt;
                        if (rb.moveTo.HasValue) rb.position = rb.moveTo.Value;
                        rb.moveTo = null;
                        rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                    }
                }
            }
            List<Collider> all = colliders();
            var bounds = all.Select(c => (min: c.min, max: c.max)).ToArray();
            foreach (var pair in contacts.Keys.ToList())
            {
                if (!live(pair.Item1) || !live(pair.Item2)) contacts.Remove(pair);
            }
            // Every pair of live colliders on different objects is tested, with no Rigidbody
            // needed on either, unlike Unity, which sends trigger and collision messages only when
            // at least one of the pair has a Rigidbody.
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((a, b)) || ignored.Contains((b, a))) continue;
                    if (contacts.ContainsKey((b, a))) (a, b) = (b, a);
                    bool touching = overlap(bounds[i].min, bounds[i].max, bounds[j].min, bounds[j].max), known = contacts.ContainsKey((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (touching && !known)
                    {
                        contacts[(a, b)] = trigger;
                        if (trigger) both(a, b, "OnTriggerEnter");
                        else
                        {
                            // Solid boxes that touch are not pushed apart and only
                            // OnCollisionEnter is sent, unlike Unity, which separates them and
                            // also sends OnCollisionStay and OnCollisionExit.
                            if (live(a) && live(b)) Engine.sendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
                            if (live(a) && live(b)) Engine.sendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
                        }
                    }
                    else if (touching && trigger) both(a, b, "OnTriggerStay");
                    else if (!touching && known)
                    {
                        contacts.Remove((a, b));
                        if (trigger) both(a, b, "OnTriggerExit");
                    }
                }
            }
        }

        // An object that goes inactive leaves its contacts with no message
        internal static void drop(GameObject g)
        {
            foreach (var pair in contacts.Keys.ToList())
            {
                if (pair.Item1.gameObject == g || pair.Item2.gameObject == g) contacts.Remove(pair);
            }
        }

        static void both(Collider a, Collider b, string message)
        {
            if (live(a) && live(b)) Engine.sendAll(a.gameObject, message, b);
            if (live(a) && live(b)) Engine.sendAll(b.gameObject, message, a);
        }

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            contacts.Remove((a, b));
            contacts.Remove((b, a));
        }

        // The nearest box along the ray; a box that holds the origin is not hit
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            float best = maxDistance;
            Vector3 d = direction.normalized;
            foreach (Collider c in colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.contains(origin)) continue;
                float t = entry(origin, d, c.min, c.max);
                if (t >= 0 && t <= best)
                {
                    best = t;
                    hit = new RaycastHit { point = origin + d * t, distance = t, collider = c };
                }
            }
            return hit.collider != null;
        }

        static float entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && far >= 0 ? Math.Max(near, 0) : -1;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            colliders().Where(c =>
            {
                Vector3 min = c.min, max = c.max;
                var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
    }
}
