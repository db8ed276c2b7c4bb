// Stand-in for the Unity player loop (Unity engine), for running without Unity: the host's frame loop,
// messages, destruction, scenes and registered resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does around the game code. A frame (Step): Time advances, pending Starts, Updates,
    /// coroutines, LateUpdates, due destroys, pending scene loads.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> s_objects = new();
        internal static readonly List<MonoBehaviour> s_behaviours = new();
        internal static readonly List<Coroutine> s_coroutines = new();
        static readonly List<(Object obj, float time)> s_destroys = new();
        internal static readonly Dictionary<string, Action> s_scenes = new();
        internal static readonly Dictionary<string, Object> s_resources = new();
        internal static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_sceneLoads = new();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new();

        /// <summary>Live objects, in creation order (prefabs included).</summary>
        public static IEnumerable<GameObject> Objects => s_objects.FindAll(o => !o.m_destroyed);

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

        /// <summary>What Resources.Load(path) returns; a GameObject (or a component's) becomes a prefab.</summary>
        public static void RegisterResource(string path, Object obj)
        {
            if (obj is GameObject || obj is Component) Prefab(obj);
            s_resources[path] = obj;
        }

        /// <summary>
        /// Makes the object's root GameObject an asset, as a prefab is: outside the scene (never active, no
        /// messages, not found, kept across scene loads), copied by Instantiate into live objects.
        /// Components added to a prefab get no Awake.
        /// </summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            Transform t = (obj as GameObject)?.transform ?? (obj as Component)?.transform;
            while ((object)t.m_parent != null) t = t.m_parent;
            bool was = t.gameObject.activeInHierarchy;
            t.gameObject.m_prefab = true;
            ActiveChanged(t.gameObject, was);
            return obj;
        }

        /// <summary>One frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            // No FixedUpdate is sent in a frame here, unlike Unity, which calls it at fixed time
            // steps before Update.
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (Runs(mb) && !mb.m_started)
                {
                    mb.m_started = true;
                    if (Send(mb, "Start") is IEnumerator routine && Runs(mb)) mb.StartCoroutine(routine);
                }
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (Runs(mb) && mb.m_started) Send(mb, "Update");
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done) c.Resume();
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (Runs(mb) && mb.m_started) Send(mb, "LateUpdate");
            DestroyDue();
            LoadPendingScenes();
            s_objects.RemoveAll(o => o.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        /// <summary>Steps frames in real time at Application.targetFrameRate (60 when not set) while keepRunning().</summary>
        public static void Run(Func<bool> keepRunning)
        {
            var clock = Stopwatch.StartNew();
            double last = -1;
            while (keepRunning())
            {
                // With targetFrameRate unset, frames here are paced at 60 per second, unlike
                // desktop Unity, which then runs as fast as it can.
                double period = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
                double wait = last + period - clock.Elapsed.TotalSeconds;
                if (last >= 0 && wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                double now = clock.Elapsed.TotalSeconds;
                Step(last < 0 ? (float)period : (float)Math.Min(now - last, 1.0 / 3));
                last = now;
            }
        }

        /// <summary>For tests: destroys everything and clears registrations, scenes, time, the PlayerPrefs cache and a paid next purchase.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if ((object)go.transform.m_parent == null) DestroyNow(go);
            foreach (GameObject go in s_objects.ToArray())   // any made by OnDestroy handlers
            {
                go.m_destroyed = true;
                go.m_components.ForEach(c => c.m_destroyed = true);
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            s_scenes.Clear();
            s_resources.Clear();
            s_sceneLoads.Clear();
            SceneManager.Reset();
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Application.targetFrameRate = -1;
            PlayerPrefs.ResetCache();
            Shader.s_globals.Clear();
            Purchasing.UnityPurchasing.s_PayNext = false;
        }

        static bool Runs(MonoBehaviour mb) => !mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy;

        /// <summary>Calls the parameterless method of this name, whatever its access; logs what it throws.</summary>
        internal static object Send(Component c, string message)
        {
            Type type = c.GetType();
            if (!s_messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                s_messages[(type, message)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        /// <summary>Awake (first time) and OnEnable for one component of an active object.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_destroyed) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Send(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (go.activeInHierarchy) Awaken(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    mb.StopAllCoroutines();
                    if (mb.m_awoken && mb.m_enabled) Send(mb, "OnDisable");
                }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) Deactivate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj) s_destroys.Add((obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            for (int i = 0; i < s_destroys.Count; i++)
                if (s_destroys[i].time <= Time.time)
                {
                    Object obj = s_destroys[i].obj;
                    s_destroys.RemoveAt(i--);
                    DestroyNow(obj);
                }
        }

        /// <summary>Destroys at once: OnDisable and OnDestroy, coroutines stopped, children with their parent.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.m_parent?.m_children.Remove(go.transform);
            }
            else if (obj is Transform)
                Debug.LogError("Destroy: the Transform of " + obj.name + " goes only with its GameObject");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.m_awoken && mb.m_enabled && c.m_gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    if (mb.m_awoken) Send(mb, "OnDestroy");
                }
                c.m_destroyed = true;
                c.m_gameObject.m_components.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.m_awoken) Send(mb, "OnDestroy");
                }
            foreach (Transform child in go.transform.m_children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
        }

        static void LoadPendingScenes()
        {
            var loads = s_sceneLoads.ToArray();
            s_sceneLoads.Clear();
            foreach (var (name, mode, op) in loads)
            {
                if (mode == LoadSceneMode.Single)
                    foreach (GameObject go in s_objects.ToArray())
                        if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroy && !go.m_prefab) DestroyNow(go);
                SceneManager.Loaded(name, mode);
                try { s_scenes[name](); }
                catch (Exception e) { Debug.LogException(e); }
                op.Finish();
            }
        }

        /// <summary>A [Serializable] class of the game's (not an engine object, string, delegate or System type).</summary>
        internal static bool IsPlainSerializable(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !(t.Namespace ?? "").StartsWith("System");

        internal static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>
        /// As Unity's serializer does on AddComponent: null serialized fields (public or [SerializeField]) of
        /// [Serializable] classes get new instances, arrays and lists empty ones.
        /// </summary>
        internal static void InitFields(object obj, int depth)
        {
            if (depth > 7) return;
            for (Type t = obj.GetType(); t != null && !Object.IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(obj) != null) continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (IsPlainSerializable(ft)) InitFields(v = New(ft), depth + 1);
                    if (v != null) f.SetValue(obj, v);
                }
        }
    }
}
