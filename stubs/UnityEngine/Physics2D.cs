// Stand-in for the Unity engine: simple 2D motion, box casts and triggers. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, drag, angularDrag, angularVelocity;
        public void AddTorque(float torque) => angularVelocity += torque;
    }

    // A box of the given size around its object, turning ignored.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// The size is not scaled by the transform's localScale, unlike Unity's colliders.
        /// </summary>
        public Vector2 size = Vector2.one;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 gap = transform.position - other.transform.position;
            return Math.Abs(gap.x) <= (size.x + other.size.x) / 2 && Math.Abs(gap.y) <= (size.y + other.size.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D body, Collider2D trigger)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
            => BoxCast(origin, new Vector2(0, 0), 0, direction, distance);

        // The nearest active collider that the box meets on its way.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance)
        {
            RaycastHit2D hit = default;
            float nearest = float.MaxValue;
            foreach (var c in Engine.Active<Collider2D>())
            {
                Vector2 half = (c.size + size) / 2, centre = (Vector2)c.transform.position - origin;
                float from = 0, to = distance;
                if (Slab(centre.x, half.x, direction.x, ref from, ref to) && Slab(centre.y, half.y, direction.y, ref from, ref to) && from < nearest)
                {
                    nearest = from;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float centre, float half, float direction, ref float from, ref float to)
        {
            if (direction == 0)
                return Math.Abs(centre) <= half;
            float a = (centre - half) / direction, b = (centre + half) / direction;
            from = Math.Max(from, Math.Min(a, b));
            to = Math.Min(to, Math.Max(a, b));
            return from <= to;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var body in Engine.Active<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.velocity = body.velocity / (1 + body.drag * dt);
                body.angularVelocity /= 1 + body.angularDrag * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                body.transform.eulerAngles += new Vector3(0, 0, body.angularVelocity * dt);
            }
            var colliders = Engine.Active<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Only OnTriggerEnter2D is sent, and solid colliders never push bodies apart; Unity
            // also sends OnTriggerStay2D, OnTriggerExit2D and collision messages and resolves
            // contacts.
            foreach (var body in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject && body.Overlaps(c)))
                {
                    now.Add((body, trigger));
                    if (touching.Contains((body, trigger)))
                        continue;
                    Engine.SendAll(body.gameObject, "OnTriggerEnter2D", trigger);
                    Engine.SendAll(trigger.gameObject, "OnTriggerEnter2D", body);
                }
            touching = now;
        }
    }
}
