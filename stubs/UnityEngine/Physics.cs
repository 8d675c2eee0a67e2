// Stand-in for the Unity engine (UnityEngine): a small 2D physics with boxes, and the collider the
// buttons carry.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Bodies have no mass here: AddForce adds the force times 0.02 to the velocity, while Unity
    /// first divides the force by the body's mass.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public bool isKinematic;
        public Vector2 velocity { get; set; }
        /// <summary>A force acting over one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    /// <summary>The 3D collider that makes a button take touches.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>An axis-aligned box of size around the object's position plus offset.</summary>
    public class Collider2D : Component
    {
        public bool enabled = true, isTrigger;
        public Vector2 size = new Vector2(1, 1), offset;
        /// <summary>
        /// The box ignores the transform's scale and rotation, which Unity's box collider follows.
        /// </summary>
        internal Vector2 Min => (Vector2)transform.position + offset - size / 2;
        internal Vector2 Max => (Vector2)transform.position + offset + size / 2;
        internal bool Touches(Collider2D o, float margin) =>
            Min.x < o.Max.x + margin && o.Min.x < Max.x + margin && Min.y < o.Max.y + margin && o.Min.y < Max.y + margin;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>
    /// Unlike Unity's, this struct has no conversion to bool, so a miss shows only as a null
    /// collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy" };
        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
    }

    public static class Physics2D
    {
        /// <summary>
        /// This is a single float here; in Unity, Physics2D.gravity is a settable vector.
        /// </summary>
        public const float gravity = -9.81f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        /// <summary>Moves the bodies, rests them on colliders that have no body, and sends the new contacts.</summary>
        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            List<Collider2D> all = Colliders();
            var moving = new HashSet<Collider2D>(all.Where(c => c.GetComponent<Rigidbody2D>() != null));
            var statics = new HashSet<Collider2D>(all.Where(c => !c.isTrigger && !moving.Contains(c)));
            foreach (Rigidbody2D body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => !b.destroyed).ToList())
            {
                if (!body.isKinematic) body.velocity += new Vector2(0, gravity * body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
                if (body.isKinematic) continue;
                foreach (Collider2D box in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (Collider2D wall in statics.Where(s => box.Touches(s, 0)))
                        PushOut(body, box, wall, dt);
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in moving)
                foreach (Collider2D b in all)
                {
                    if (a.gameObject == b.gameObject) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if ((!moving.Contains(b) || a.GetHashCode() < b.GetHashCode()) && a.Touches(b, 0)) overlapping.Add((a, b));
                    }
                    else if (statics.Contains(b) && a.Touches(b, 0.01f)) touching.Add((a, b));
                }
            // Only Enter messages are sent; Unity also sends Stay and Exit messages.
            foreach (var (a, b) in touching.Except(contacts).ToList())
            {
                Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
            foreach (var (a, b) in overlapping.Except(triggers).ToList())
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            contacts = touching;
            triggers = overlapping;
        }

        /// <summary>Moves the body out of the wall; resting on it, it loses sideways speed as the default friction (0.4) would.</summary>
        static void PushOut(Rigidbody2D body, Collider2D box, Collider2D wall, float dt)
        {
            float up = wall.Max.y - box.Min.y, down = box.Max.y - wall.Min.y;
            float right = wall.Max.x - box.Min.x, left = box.Max.x - wall.Min.x;
            float least = new[] { up, down, right, left }.Min();
            Vector2 v = body.velocity;
            if (least == up)
            {
                body.transform.position += new Vector3(0, up);
                if (v.y < 0) v.y = 0;
                float slow = 0.4f * -gravity * body.gravityScale * dt;
                v.x = v.x > 0 ? System.Math.Max(0, v.x - slow) : System.Math.Min(0, v.x + slow);
            }
            else if (least == down) { body.transform.position -= new Vector3(0, down); if (v.y > 0) v.y = 0; }
            else if (least == right) { body.transform.position += new Vector3(right, 0); if (v.x < 0) v.x = 0; }
            else { body.transform.position -= new Vector3(left, 0); if (v.x > 0) v.x = 0; }
            body.velocity = v;
        }

        static void Send(GameObject go, string message, object arg)
        {
            if (!go.destroyed) go.SendMessage(message, arg);
        }

        /// <summary>The nearest box the ray meets within distance, on the layers of layerMask.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hit = new RaycastHit2D();
            float best = distance;
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = best;
                if (!Slab(origin.x, d.x, c.Min.x, c.Max.x, ref near, ref far) || !Slab(origin.y, d.y, c.Min.y, c.Max.y, ref near, ref far)) continue;
                best = near;
                hit = new RaycastHit2D { collider = c, point = origin + d * near };
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }
}
