// Stand-in for UnityEngine.Collider (Unity engine), for running without Unity: an axis-aligned box around the transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static readonly List<Collider> registered = new List<Collider>();

        public bool enabled { get; set; } = true;
        /// <summary>Box center, relative to transform.position.</summary>
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Bounds bounds => new Bounds(transform.position + center, size);

        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);

        // Every instance is listed when made; queries skip destroyed, disabled and inactive ones.
        public Collider() { registered.Add(this); }

        /// <summary>The enabled colliders on active objects whose layer is in the mask.</summary>
        internal static IEnumerable<Collider> Live(int layerMask)
        {
            registered.RemoveAll(c => c == null);
            foreach (var c in registered.ToArray())
                if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                    yield return c;
        }
    }
}
