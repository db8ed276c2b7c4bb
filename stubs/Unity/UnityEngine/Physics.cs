// Stand-in for UnityEngine.Physics, Ray, RaycastHit and LayerMask (Unity engine), for running without Unity.
// Queries test the live colliders' axis-aligned boxes.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public const int AllLayers = -1;

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
        {
            int n = 0;
            foreach (var c in Collider.Live(layerMask))
            {
                if (n == results.Length) break;
                if ((c.ClosestPointOnBounds(position) - position).sqrMagnitude <= radius * radius) results[n++] = c;
            }
            return n;
        }

        /// <summary>Approximate: a collider overlaps when its box's point nearest the box center lies in the rotated box.</summary>
        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int layerMask = AllLayers)
        {
            Quaternion inv = Quaternion.Inverse(orientation);
            int n = 0;
            foreach (var c in Collider.Live(layerMask))
            {
                if (n == results.Length) break;
                Vector3 p = inv * (c.ClosestPointOnBounds(center) - center);
                if (Mathf.Abs(p.x) <= halfExtents.x + 1e-4f && Mathf.Abs(p.y) <= halfExtents.y + 1e-4f && Mathf.Abs(p.z) <= halfExtents.z + 1e-4f)
                    results[n++] = c;
            }
            return n;
        }

        /// <summary>The nearest box the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Collider.Live(layerMask))
            {
                if (Enter(ray, c.bounds, out float t) && t <= best)
                {
                    best = t;
                    found = true;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
                }
            }
            return found;
        }

        // Slab test; t is where the ray enters the box (not hit when it starts inside).
        static bool Enter(Ray ray, Bounds b, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (MathF.Abs(di) < 1e-9f)
                {
                    if (oi < l || oi > h) { t = 0; return false; }
                    continue;
                }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            t = near;
            return near <= far && near >= 0f;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        /// <summary>
        /// A value assigned straight to this field keeps its length, because only the constructor
        /// normalizes here. Unity's direction setter normalizes every assignment.
        /// </summary>
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    /// <summary>
    /// Holds only collider, point and distance, so a hit gives no surface normal. Unity's
    /// RaycastHit also reports normal, transform and more.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
