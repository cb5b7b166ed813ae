// Stand-in for the Unity engine: 2D physics with axis-aligned boxes only. Bodies fall under gravity
// and touching colliders get OnCollisionEnter2D; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component { }

    /// <summary>A box of the given size, centred on the transform.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Min => new Vector2(transform.position.x - size.x / 2, transform.position.y - size.y / 2);
        internal Vector2 Max => new Vector2(transform.position.x + size.x / 2, transform.position.y + size.y / 2);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Colliders(layerMask).FirstOrDefault(box =>
        {
            float dx = point.x - Math.Clamp(point.x, box.Min.x, box.Max.x), dy = point.y - Math.Clamp(point.y, box.Min.y, box.Max.y);
            return dx * dx + dy * dy <= radius * radius;
        });

        /// <summary>
        /// Takes the first crossed box in scene order; Unity's Linecast reports the hit nearest to
        /// start.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => new RaycastHit2D
        {
            collider = Colliders(layerMask).FirstOrDefault(box =>
            {
                float enter = 0, leave = 1;
                return Clip(start.x, end.x - start.x, box.Min.x, box.Max.x, ref enter, ref leave)
                    && Clip(start.y, end.y - start.y, box.Min.y, box.Max.y, ref enter, ref leave);
            })
        };

        /// <summary>Narrows the share of the segment that lies between min and max on one axis.</summary>
        static bool Clip(float from, float delta, float min, float max, ref float enter, ref float leave)
        {
            if (delta == 0) return from >= min && from <= max;
            float a = (min - from) / delta, b = (max - from) / delta;
            enter = Math.Max(enter, Math.Min(a, b));
            leave = Math.Min(leave, Math.Max(a, b));
            return enter <= leave;
        }

        static IEnumerable<BoxCollider2D> Colliders(int layerMask) => Engine.Live<BoxCollider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        internal static void Reset() => contacts.Clear();

        /// <summary>One physics step: moves the bodies, then tells both sides of each new contact.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
            }
            List<BoxCollider2D> boxes = Engine.Live<BoxCollider2D>();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.Min.x >= b.Max.x || b.Min.x >= a.Max.x || a.Min.y >= b.Max.y || b.Min.y >= a.Max.y) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Unity also sends OnCollisionStay2D while an overlap lasts and
                    // OnCollisionExit2D when it ends; here only enter is sent, once per new
                    // overlap.
                    Engine.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            contacts = touching;
        }
    }
}
