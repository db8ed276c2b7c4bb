// Stand-in for UnityEngine.GameObject (Unity engine), for running without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A named node holding components; its first component is its Transform. UI objects get a RectTransform
    /// instead, by AddComponent&lt;RectTransform&gt;() (or typeof(RectTransform) in the constructor, or a
    /// [RequireComponent(typeof(RectTransform))] on a component's class), which replaces the Transform in place.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new();
        internal bool m_activeSelf = true, m_dontDestroy, m_prefab;

        /// <summary>
        /// Any number is kept here, unlike Unity, which accepts only layers 0 to 31 and logs an
        /// error for others.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            Init(name, typeof(Transform));
            foreach (Type t in components) AddComponent(t);
        }

        GameObject(bool raw) { }

        void Init(string name, Type transformType)
        {
            this.name = name;
            var t = (Transform)Activator.CreateInstance(transformType, true);
            t.m_gameObject = this;
            m_components.Add(t);
            Host.s_objects.Add(this);
        }

        internal static GameObject CreateRaw(string name, Type transformType)
        {
            var go = new GameObject(true);
            go.Init(name, transformType);
            return go;
        }

        public Transform transform => (Transform)m_components[0];
        public bool activeSelf => m_activeSelf;

        /// <summary>False inside a prefab (Host.Prefab), which is outside the scene.</summary>
        public bool activeInHierarchy => activeInTree && !inPrefab;

        /// <summary>Active self and parents, prefab or not (what component searches look at).</summary>
        internal bool activeInTree => !m_destroyed && m_activeSelf && ((object)transform.m_parent == null || transform.m_parent.gameObject.activeInTree);

        internal bool inPrefab
        {
            get
            {
                Transform t = transform;
                while ((object)t.m_parent != null) t = t.m_parent;
                return t.gameObject.m_prefab;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Host.ActiveChanged(this, was);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, unlike Unity, which reads it as a path
            // through the hierarchy.
            foreach (GameObject go in Host.s_objects)
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) UseRectTransform();
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            Component c = AddRaw(type);
            Host.InitFields(c, 0);
            if (activeInHierarchy) Host.Awaken(c);
            return c;
        }

        /// <summary>Adds a component without calling any message.</summary>
        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb) Host.s_behaviours.Add(mb);
            return c;
        }

        void UseRectTransform()
        {
            Transform old = transform;
            var rt = new RectTransform { m_gameObject = this, m_pos = old.m_pos, m_rot = old.m_rot, m_scale = old.m_scale, m_parent = old.m_parent };
            if ((object)old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            rt.m_children.AddRange(old.m_children);
            foreach (Transform child in rt.m_children) child.m_parent = rt;
            m_components[0] = rt;
            old.m_destroyed = true;
        }

        public Component GetComponent(Type type) => m_components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; (object)t != null; t = t.m_parent)
                if (includeInactive || t.gameObject.activeInTree)
                    foreach (Component c in t.gameObject.m_components)
                        if (c is T found) return found;
            return default;
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found, bool first)
        {
            if (includeInactive || go.activeInTree)
                foreach (Component c in go.m_components)
                    if (c is T t) { found.Add(t); if (first) return; }
            foreach (Transform child in go.transform.m_children)
            {
                Collect(child.gameObject, includeInactive, found, first);
                if (first && found.Count > 0) return;
            }
        }
    }
}
