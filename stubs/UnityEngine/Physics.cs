// Stand-in for Unity's 2D physics: rigidbodies that move by their velocity, axis-aligned box
// colliders (rotation is not applied), trigger enters and Physics2D.Raycast. Engine.Step runs it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public void AddForce(Vector2 force) => velocity = velocity + force / mass * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal (Vector2 min, Vector2 max) Box()
        {
            Vector2 centre = transform.TransformPoint(offset);
            Vector3 scale = transform.lossyScale;
            var half = new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
            return (centre - half, centre + half);
        }
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// Shaped by the size box like every collider here; in Unity a PolygonCollider2D follows its
    /// points and has no size.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    /// <summary>
    /// Unlike Unity's, this has no bool conversion; a miss shows only as a null collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The nearest box the ray enters; a box holding the origin is hit at the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector2 d = direction.normalized;
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var c in Engine.Colliders())
            {
                var (min, max) = c.Box();
                float enter = 0, leave = float.MaxValue;
                if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref leave) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref leave))
                    continue;
                if (enter < best)
                {
                    best = enter;
                    hit.collider = c;
                    hit.point = origin + d * enter;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float leave)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
        }
    }
}
