// Stand-in for DG.Tweening (DOTween package: Tween, Tweener, DOTween, DOVirtual, delegates, Ease), for running without Unity.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Unset means DOTween's default, OutQuad.</summary>
    public enum Ease { Unset, Linear, OutQuad, OutExpo, InOutExpo }

    /// <summary>
    /// A tween waits its delay, takes its start value, then sets eased values over its duration and
    /// calls OnComplete at the end; a killed tween stops without OnComplete.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool started, killed;

        internal abstract void Start();
        internal abstract void Apply(float t);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
                default: return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SwapToFrom();
    }

    /// <summary>Tweens a value of type T between the getter's value at start and endValue.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> m_Getter;
        readonly DOSetter<T> m_Setter;
        readonly Func<T, T, float, T> m_Lerp;
        T m_Start, m_End;
        bool m_From;

        public TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_End = endValue;
            this.duration = duration;
            m_Lerp = lerp;
            DOTween.Add(this);
        }

        /// <summary>From: jumps to the given value now and tweens back to the current one.</summary>
        internal override void SwapToFrom()
        {
            m_From = true;
            m_Start = m_End;
            m_End = m_Getter();
            m_Setter(m_Start);
        }

        internal override void Start()
        {
            if (!m_From) m_Start = m_Getter();
        }

        internal override void Apply(float t) { m_Setter(m_Lerp(m_Start, m_End, t)); }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static Runner s_Runner;

        internal static Tweener To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            return new TweenerCore<T>(target, getter, setter, endValue, duration, lerp);
        }

        internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(null, getter, setter, endValue, duration, Lerp);
        }

        internal static void Add(Tween tween)
        {
            s_Tweens.Add(tween);
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<Runner>();
            }
        }

        internal static void Kill(Tween tween, bool complete)
        {
            if (tween.killed) return;
            tween.killed = true;
            s_Tweens.Remove(tween);
            if (!complete) return;
            if (!tween.started) tween.Start();
            tween.Apply(1f);
            tween.onComplete?.Invoke();
        }

        /// <summary>Kills the tweens whose target is target (all tweens for null); returns how many.</summary>
        internal static int KillTarget(object target, bool complete)
        {
            var doomed = s_Tweens.FindAll(t => target == null || ReferenceEquals(t.target, target));
            foreach (var tween in doomed) Kill(tween, complete);
            return doomed.Count;
        }

        public static int KillAll(bool complete = false) { return KillTarget(null, complete); }

        /// <summary>Advances every tween by Time.deltaTime, once per frame.</summary>
        sealed class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in s_Tweens.ToArray())
                {
                    if (tween.killed) continue;
                    // A tween whose target object was destroyed is dropped silently, as DOTween's safe mode does.
                    if (tween.target is Object unityObject && unityObject == null)
                    {
                        tween.killed = true;
                        s_Tweens.Remove(tween);
                        continue;
                    }
                    try { Advance(tween); }
                    catch (Exception e) { Debug.LogError(e); }
                }
            }

            static void Advance(Tween tween)
            {
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.delay) return;
                if (!tween.started)
                {
                    tween.started = true;
                    tween.Start();
                }
                float t = tween.duration <= 0f ? 1f : Math.Min(1f, (tween.elapsed - tween.delay) / tween.duration);
                tween.Apply(Tween.Evaluate(tween.ease, t));
                if (t < 1f) return;
                tween.killed = true;
                s_Tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls onVirtualUpdate with a value going from from to to.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            return DOTween.To(null, () => value, x => { value = x; onVirtualUpdate(x); }, to, duration, DOTween.Lerp);
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class NamespacePlaceholder { }
}
