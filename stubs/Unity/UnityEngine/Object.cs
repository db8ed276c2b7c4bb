// Stand-in for UnityEngine.Object (Unity engine), for running without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null and converts to false, as in Unity.
    /// </summary>
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component c && (object)c.m_gameObject != null ? c.m_gameObject.name : m_name; }
            set { if (this is Component c && (object)c.m_gameObject != null) c.m_gameObject.name = value; else m_name = value; }
        }

        static bool IsNull(Object o) => (object)o == null || o.m_destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        /// <summary>Copy of a non-GameObject object, for Instantiate.</summary>
        internal virtual Object CloneSelf() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Host.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Host.QueueDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            // Any GameObject is marked here, child or root, with no warning; Unity only keeps root
            // GameObjects or components on them this way and warns for the rest.
            if (go) go.m_dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.s_objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, true, position, rotation);

        /// <summary>
        /// Copies a GameObject hierarchy (or the one holding a component) with its components' fields; references to
        /// objects inside the copied hierarchy point at their copies. Awake/OnEnable run on the copy if it is active.
        /// </summary>
        static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            if (src == null)
            {
                // MemberwiseClone leaves arrays, lists and other reference fields shared between
                // the original and the copy, while Unity copies such an object through
                // serialization, so its serialized lists and arrays become separate instances.
                Object copy = original.CloneSelf();
                copy.m_destroyed = false;
                copy.m_name = original.m_name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            if (parent) root.transform.SetParentRaw(parent);
            if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map, 0);
            if (root.activeInHierarchy) Host.Activate(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = GameObject.CreateRaw(src.name, src.transform.GetType());
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            t.m_pos = st.m_pos; t.m_rot = st.m_rot; t.m_scale = st.m_scale;
            map[st] = t;
            CopyFields(st, t, map, 0);
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component copy = go.AddRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(t);
            return go;
        }

        static readonly object Skip = new object();

        internal static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);

        /// <summary>
        /// Copies the instance fields declared below the engine base types. Engine objects inside the copied
        /// hierarchy are remapped; arrays, lists and [Serializable] classes are copied; other reference types
        /// (dictionaries, delegates, ...) keep what the new instance's constructor gave them, as Unity does.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    object v = CopyValue(f.GetValue(from), map, depth);
                    if (v != Skip) f.SetValue(to, v);
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Delegate) return Skip;
            Type t = v.GetType();
            if (v is Array a && t.GetArrayRank() == 1)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    object c = CopyValue(e, map, depth);
                    if (c != Skip) copy.Add(c);
                }
                return copy;
            }
            // Nested [Serializable] class values stop being copied after eight levels and keep
            // what the constructor gave them; Unity's own serialization depth limit is ten.
            if (Host.IsPlainSerializable(t) && depth < 8)
            {
                object copy = Host.New(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
