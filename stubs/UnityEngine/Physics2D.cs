// Stand-in for Unity's 2D physics (not Unity's code): no forces, only box colliders, the contacts
// that the engine stand-in reports when two boxes start to overlap, and point queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        private const float Tolerance = 0.01f;

        private (float minX, float minY, float maxX, float maxY) Box()
        {
            Vector3 p = transform.position;
            Vector3 s = transform.localScale;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            float hw = size.x * s.x / 2f, hh = size.y * s.y / 2f;
            return (cx - hw, cy - hh, cx + hw, cy + hh);
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            var a = Box();
            var b = other.Box();
            return a.minX + Tolerance < b.maxX && b.minX + Tolerance < a.maxX && a.minY + Tolerance < b.maxY && b.minY + Tolerance < a.maxY;
        }

        internal bool Holds(Vector2 point)
        {
            var a = Box();
            return point.x >= a.minX && point.x <= a.maxX && point.y >= a.minY && point.y <= a.maxY;
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> Enabled()
        {
            return Engine.Objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Enabled().OfType<BoxCollider2D>().FirstOrDefault(c => c.Holds(point));
        }

        /// <summary>
        /// Only tests whether the origin lies inside an enabled box collider and ignores the
        /// direction. Unity casts the ray along the direction and reports the first collider it
        /// crosses.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = OverlapPoint(origin) };
        }
    }
}
