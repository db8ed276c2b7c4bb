// Stand-in for UnityEngine.Bounds (Unity engine), for running without Unity.
using System;

namespace UnityEngine
{
    /// <summary>An axis-aligned box.</summary>
    [Serializable]
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        /// <summary>
        /// Read-only here, unlike Unity, where extents can also be set; it is always half of size.
        /// </summary>
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
        }

        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }
}
