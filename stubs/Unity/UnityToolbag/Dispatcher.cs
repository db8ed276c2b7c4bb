// Stand-in for UnityToolbag.Dispatcher (UnityToolbag library), for running without Unity.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace UnityToolbag
{
    /// <summary>
    /// Runs actions on the main thread: the thread that awoke the Dispatcher. InvokeAsync runs at once
    /// there and queues from any other thread; Update runs the queue, and an action that throws is
    /// logged while the rest still run.
    /// </summary>
    public class Dispatcher : MonoBehaviour
    {
        static readonly object s_Lock = new object();
        static readonly Queue<Action> s_Actions = new Queue<Action>();
        static volatile Dispatcher s_Instance;
        static volatile Thread s_MainThread;

        public static bool exists { get { return s_Instance != null; } }

        public static bool isMainThread { get { return Thread.CurrentThread == s_MainThread; } }

        public static void InvokeAsync(Action action)
        {
            if (isMainThread)
                action();
            else
                lock (s_Lock) s_Actions.Enqueue(action);
        }

        void Awake()
        {
            if (s_Instance != null)
            {
                DestroyImmediate(this);
                return;
            }
            s_Instance = this;
            s_MainThread = Thread.CurrentThread;
        }

        void OnDestroy()
        {
            if (ReferenceEquals(s_Instance, this)) s_Instance = null;
        }

        void Update()
        {
            Action[] actions;
            lock (s_Lock)
            {
                actions = s_Actions.ToArray();
                s_Actions.Clear();
            }
            foreach (var action in actions)
            {
                try { action(); }
                catch (Exception e) { Debug.LogError(e); }
            }
        }
    }
}
