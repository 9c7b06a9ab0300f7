// Stand-in for Unity's physics: axis-aligned box colliders, rigidbodies with gravity, contacts and their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        /// <summary>
        /// The box is axis-aligned and ignores the object's rotation and scale; Unity's BoxCollider
        /// turns and scales with its transform.
        /// </summary>
        internal Vector3 min { get { return transform.position + center - size / 2; } }

        internal Vector3 max { get { return transform.position + center + size / 2; } }

        /// <summary>The Rigidbody on this object or on a parent.</summary>
        internal Rigidbody body
        {
            get
            {
                Rigidbody rb = null;
                for (Transform t = transform; t != null && rb == null; t = t.parent) rb = t.GetComponent<Rigidbody>();
                return rb;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// The object moves by the full motion with no collision test and no slope or step
        /// handling; Unity's CharacterController stops at colliders.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Collision
    {
        public Collider collider;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                Vector3 min = c.min, max = c.max;
                Vector3 d = position - new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return d.magnitude <= radius;
            }).ToArray();
        }

        static List<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>Overlap of two boxes along each axis; all positive means they overlap.</summary>
        static Vector3 Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return new Vector3(Mathf.Min(amax.x - bmin.x, bmax.x - amin.x), Mathf.Min(amax.y - bmin.y, bmax.y - amin.y), Mathf.Min(amax.z - bmin.z, bmax.z - amin.z));
        }

        /// <summary>Moves the bodies, pushes them out of solid static colliders, then sends the new contacts.</summary>
        internal static void Simulate()
        {
            List<Collider> all = Colliders();
            Dictionary<Collider, Rigidbody> body = all.ToDictionary(c => c, c => c.body);
            foreach (Rigidbody rb in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
            {
                // Gravity and motion are stepped by Time.deltaTime once per Simulate call, where
                // Unity steps physics by the fixed timestep.
                if (rb.useGravity) rb.velocity += gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
                foreach (Collider own in rb.gameObject.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger))
                    foreach (Collider wall in all.Where(c => !c.isTrigger && body[c] == null && !ignored.Contains((own, c))))
                    {
                        Vector3 o = Overlap(own, wall);
                        if (o.x <= 0 || o.y <= 0 || o.z <= 0) continue;
                        float side = Mathf.Min(o.x, Mathf.Min(o.y, o.z));
                        Vector3 d = own.transform.position + own.center - wall.transform.position - wall.center;
                        if (side == o.x) { rb.transform.position += new Vector3(d.x < 0 ? -o.x : o.x, 0, 0); rb.velocity.x = 0; }
                        else if (side == o.y) { rb.transform.position += new Vector3(0, d.y < 0 ? -o.y : o.y, 0); rb.velocity.y = 0; }
                        else { rb.transform.position += new Vector3(0, 0, d.z < 0 ? -o.z : o.z); rb.velocity.z = 0; }
                    }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = body[a], rb = body[b];
                    if ((ra == null && rb == null) || ra == rb || ignored.Contains((a, b))) continue;
                    Vector3 o = Overlap(a, b);
                    if (o.x < -1e-3f || o.y < -1e-3f || o.z < -1e-3f) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
                    }
                }
            touching = now;
        }
    }
}
