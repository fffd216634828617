// Stand-in for UnityEngine (the engine host): colliders as shapes for EngineHost.Pick (no physics):
// BoxCollider, MeshCollider, BoxCollider2D, CircleCollider2D. A point is inside when it lies within the x/y
// bounds of the collider's shape placed by its transform (position, rotation, lossyScale).
using System;

namespace UnityEngine
{
    public abstract class Collider : Behaviour, IPickable
    {
        internal abstract Vector3 LocalCenter { get; }
        internal abstract Vector3 LocalSize { get; }

        bool IPickable.Contains(Vector3 worldPos, out float z) => Shapes.InBox(transform, LocalCenter, LocalSize, worldPos, out z);
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    // Shaped as the mesh it was made for: a unit box, or CreatePrimitive's plane (10 x 10 in x/z).
    public sealed class MeshCollider : Collider
    {
        /// <summary>
        /// The shape is a box of this size rather than the mesh's own triangles, which Unity's
        /// MeshCollider uses.
        /// </summary>
        internal Vector3 m_size = Vector3.one;
        internal override Vector3 LocalCenter => Vector3.zero;
        internal override Vector3 LocalSize => m_size;
    }

    public abstract class Collider2D : Behaviour, IPickable
    {
        public Vector2 offset { get; set; }
        public abstract Bounds bounds { get; }
        internal abstract bool Hit(Vector3 worldPos, out float z);
        bool IPickable.Contains(Vector3 worldPos, out float z) => Hit(worldPos, out z);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds => Shapes.BoxBounds(transform, offset, new Vector3(size.x, size.y, 0));
        internal override bool Hit(Vector3 worldPos, out float z) =>
            Shapes.InBox(transform, offset, new Vector3(size.x, size.y, 0), worldPos, out z);
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.one * (2 * WorldRadius));
        float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override bool Hit(Vector3 worldPos, out float z)
        {
            var c = transform.TransformPoint(offset);
            float r = WorldRadius, dx = worldPos.x - c.x, dy = worldPos.y - c.y;
            z = c.z;
            return dx * dx + dy * dy <= r * r;
        }
    }

    static class Shapes
    {
        // World-space box around the shape's eight corners.
        internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
        {
            var m = t.localToWorldMatrix;
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + new Vector3(((i & 1) == 0 ? -0.5f : 0.5f) * size.x, ((i & 2) == 0 ? -0.5f : 0.5f) * size.y, ((i & 4) == 0 ? -0.5f : 0.5f) * size.z);
                var w = m.MultiplyPoint3x4(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Only x and y are tested, against the axis-aligned world box around the transformed
        /// corners, so a rotated box also takes points in its corners' empty margin; Unity's point
        /// tests use the real shape and its depth.
        /// </summary>
        internal static bool InBox(Transform t, Vector3 center, Vector3 size, Vector3 p, out float z)
        {
            var b = BoxBounds(t, center, size);
            z = b.center.z;
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }
    }
}
