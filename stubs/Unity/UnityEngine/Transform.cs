// Stand-in for UnityEngine.Transform, RectTransform and RectOffset (Unity engine), for running without Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale relative to the parent; world values follow the parent chain.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_pos;
        internal Quaternion m_rot = Quaternion.identity;
        internal Vector3 m_scale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new();

        protected Transform() { }

        public Transform parent { get => m_parent; set => SetParent(value); }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        /// <summary>
        /// Enumerates a copy of the children taken when the loop starts, so reparenting inside a
        /// foreach skips none. Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        public Vector3 localPosition { get => m_pos; set => m_pos = value; }
        public Quaternion localRotation { get => m_rot; set => m_rot = value; }
        public Vector3 localScale { get => m_scale; set => m_scale = value; }
        public Vector3 localEulerAngles { get => m_rot.eulerAngles; set => m_rot = Quaternion.Euler(value); }
        public Vector3 lossyScale => (object)m_parent == null ? m_scale : Mul(m_parent.lossyScale, m_scale);

        public Vector3 position
        {
            get => (object)m_parent == null ? m_pos : m_parent.position + Rotate(m_parent.rotation, Mul(m_parent.lossyScale, m_pos));
            set => m_pos = (object)m_parent == null ? value : Div(Rotate(Inverse(m_parent.rotation), value - m_parent.position), m_parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => (object)m_parent == null ? m_rot : m_parent.rotation * m_rot;
            set => m_rot = (object)m_parent == null ? value : Inverse(m_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => Rotate(rotation, new Vector3(0, 0, 1)); set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => Rotate(rotation, new Vector3(0, 1, 0));

        public Vector3 right
        {
            get => Rotate(rotation, new Vector3(1, 0, 0));
            set
            {
                // The shortest rotation turning the x axis onto value.
                Vector3 v = value.normalized;
                float angle = (float)(System.Math.Acos(System.Math.Clamp(v.x, -1f, 1f)) * 180 / System.Math.PI);
                Vector3 axis = new Vector3(0, -v.z, v.y);
                rotation = axis.sqrMagnitude < 1e-12f ? (v.x >= 0 ? Quaternion.identity : Quaternion.AngleAxis(180f, new Vector3(0, 1, 0))) : Quaternion.AngleAxis(angle, axis);
            }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = m_gameObject.activeInHierarchy;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                m_scale = (object)m_parent == null ? s : Div(s, m_parent.lossyScale);
            }
            Host.ActiveChanged(m_gameObject, was);
        }

        internal void SetParentRaw(Transform parent)
        {
            if (parent == null) parent = null;
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
            float cx = q.y * v.z - q.z * v.y, cy = q.z * v.x - q.x * v.z, cz = q.x * v.y - q.y * v.x;
            float dx = q.y * cz - q.z * cy, dy = q.z * cx - q.x * cz, dz = q.x * cy - q.y * cx;
            return new Vector3(v.x + 2 * (q.w * cx + dx), v.y + 2 * (q.w * cy + dy), v.z + 2 * (q.w * cz + dz));
        }
    }

    /// <summary>UI transform; rect is a box of sizeDelta around the pivot at its centre.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        /// <summary>
        /// Unity's rect also depends on the anchors and the pivot. Here it is always sizeDelta
        /// centred on the origin, which in Unity holds only for a centre pivot with the anchors at
        /// one point.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}
