// Stand-in for the Unity engine: plain 2D physics. Boxes are axis-aligned and scaled by their
// object's scale; bodies move by velocity with gravity and land on solid boxes (a body already a
// little inside a box, as after a collider change, stays where it was); trigger pairs get enter and
// exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Bounds WorldBounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Bounds WorldBounds
        {
            get
            {
                // Only the absolute scale is used, so a negative scale does not mirror the offset
                // to the other side as it does in Unity.
                Vector3 s = transform.localScale;
                float sx = Math.Abs(s.x), sy = Math.Abs(s.y);
                return new Bounds(transform.position + new Vector3(offset.x * sx, offset.y * sy), new Vector3(size.x * sx, size.y * sy));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Vector2 point;
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.objects
            .Where(g => g.activeInHierarchy && !Engine.pendingDestroy.Contains(g))
            .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        /// <summary>
        /// This overload tests all layers, while Unity's default mask leaves out the Ignore Raycast
        /// layer.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, -1);

        /// <summary>The nearest box along the ray; a start inside a box hits at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Colliders())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Bounds b = c.WorldBounds;
                float tMin = 0, tMax = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref tMin, ref tMax)) continue;
                if (!Slab(origin.y, d.y, b.min.y, b.max.y, ref tMin, ref tMax)) continue;
                if (tMin <= distance && tMin < bestT)
                {
                    bestT = tMin;
                    best = new RaycastHit2D { collider = c, distance = tMin, point = origin + d * tMin };
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }

        /// <summary>
        /// The angle is ignored and the box stays axis-aligned, whereas Unity rotates the box by
        /// it.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            var box = new Bounds(point, size);
            return Colliders().Where(c => Overlap(box, c.WorldBounds)).ToArray();
        }

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D rb in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                if (dt <= 0) continue;
                Vector2 v = rb.velocity;
                v.y -= Gravity * rb.gravityScale * dt;
                BoxCollider2D own = rb.GetComponent<BoxCollider2D>();
                float bottomBefore = own != null ? own.WorldBounds.min.y : 0;
                rb.transform.position += new Vector3(v.x * dt, v.y * dt);
                if (own != null && own.enabled && !own.isTrigger && v.y < 0)
                {
                    Bounds mine = own.WorldBounds;
                    float? landing = null;
                    foreach (Collider2D c in colliders)
                    {
                        if (c.isTrigger || c.gameObject == rb.gameObject) continue;
                        Bounds b = c.WorldBounds;
                        bool across = mine.min.x < b.max.x && b.min.x < mine.max.x;
                        if (across && b.max.y < bottomBefore + mine.size.y && b.max.y >= mine.min.y && (landing == null || b.max.y > landing))
                            landing = b.max.y;
                    }
                    if (landing.HasValue)
                    {
                        rb.transform.position += new Vector3(0, Math.Min(landing.Value, bottomBefore) - mine.min.y);
                        v.y = 0;
                    }
                }
                rb.velocity = v;
            }

            // Only trigger pairs are tracked, so solid contacts never send OnCollisionEnter2D or
            // the other collision messages that Unity sends.
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (Overlap(a.WorldBounds, b.WorldBounds)) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Except(now).ToList())
            {
                if (a.destroyed || b.destroyed) continue;
                Message(a, b, "OnTriggerExit2D");
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(contacts).ToList())
            {
                Message(a, b, "OnTriggerEnter2D");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Message(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.GetComponents<MonoBehaviour>()) if (!a.destroyed) mb.Send(message, b);
            foreach (MonoBehaviour mb in b.gameObject.GetComponents<MonoBehaviour>()) if (!b.destroyed) mb.Send(message, a);
        }
    }
}
