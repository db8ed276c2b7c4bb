// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine), for running without Unity.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;

        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);
    }

    /// <summary>A component that can be enabled; enabling a MonoBehaviour calls OnEnable/OnDisable.</summary>
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && mb.m_awoken && m_gameObject.activeInHierarchy)
                    Host.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Script base. The host calls Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy by name
    /// whatever their access.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Host.s_coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.s_coroutines)
                if (c.m_owner == this) c.m_done = true;
        }
    }
}
