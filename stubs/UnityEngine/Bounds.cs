// Stands in for Unity's Bounds: an axis-aligned box, only the members that MathUtils calls.
using System;

namespace UnityEngine {
    public struct Bounds {
        Vector3 center;
        Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) {
            this.center = center;
            this.extents = size * 0.5f;
        }

        // Faces count as inside.
        public bool Contains(Vector3 point) {
            return Math.Abs(point.x - center.x) <= extents.x && Math.Abs(point.y - center.y) <= extents.y && Math.Abs(point.z - center.z) <= extents.z;
        }

        // True when the ray meets the box at some t >= 0; distance is the t of the first crossing,
        // in lengths of the direction, and 0 for an origin inside the box.
        public bool IntersectRay(Ray ray, out float distance) {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            bool hits = Slab(ray.origin.x, ray.direction.x, center.x, extents.x, ref near, ref far)
                && Slab(ray.origin.y, ray.direction.y, center.y, extents.y, ref near, ref far)
                && Slab(ray.origin.z, ray.direction.z, center.z, extents.z, ref near, ref far)
                && far >= 0;
            distance = hits ? Math.Max(near, 0) : 0;
            return hits;
        }

        // Narrows [near, far] to the t where the ray lies between the two faces of one axis.
        static bool Slab(float origin, float direction, float center, float extent, ref float near, ref float far) {
            float low = center - extent - origin;
            float high = center + extent - origin;
            if (direction == 0) {
                return low <= 0 && high >= 0;
            }
            near = Math.Max(near, Math.Min(low / direction, high / direction));
            far = Math.Min(far, Math.Max(low / direction, high / direction));
            return near <= far;
        }
    }
}
