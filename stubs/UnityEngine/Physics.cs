// Stand-in for Unity's 2D physics: box colliders for point queries, Rigidbody2D that takes forces and drops them.
namespace UnityEngine
{
    /// <summary>A box (size, default 1x1, around the transform position plus offset, scaled by the transform) for OverlapPoint.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset = Vector2.zero;
        public Vector2 size = Vector2.one;

        internal bool Contains(Vector2 p)
        {
            var s = transform.lossyScale;
            var c = transform.position;
            float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
            float hx = System.Math.Abs(size.x * s.x) / 2f, hy = System.Math.Abs(size.y * s.y) / 2f;
            return p.x >= cx - hx && p.x <= cx + hx && p.y >= cy - hy && p.y <= cy + hy;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        /// <summary>There is no simulation: the force is dropped.</summary>
        public void AddForce(Vector2 force) { }
    }

    public class Collision2D { }

    public static class Physics2D
    {
        /// <summary>The first enabled collider on an active object whose box holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (var g in EngineLoop.AllObjects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components)
                {
                    if (c is Collider2D col && col.enabled && !col.destroyed && col.Contains(point)) return col;
                }
            }
            return null;
        }
    }
}
