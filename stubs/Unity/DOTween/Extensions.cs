// Stand-in for DOTween's extension classes (DOTween package: ShortcutExtensions, DOTweenModuleUI, ShortcutExtensionsTMPText, TweenExtensions, TweenSettingsExtensions), for running without Unity.
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here, unlike DOTween, which rounds the tweened values to whole
            // numbers when it is true.
            return DOTween.To(target, () => target.position, x => target.position = x, endValue, duration, Vector3.Lerp);
        }

        /// <summary>Turns the shortest way to the given euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.rotation, x => target.rotation = x, Quaternion.Euler(endValue), duration, Quaternion.Slerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, x => target.localScale = x, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here too, unlike DOTween, which rounds the anchored position to
            // whole numbers when it is true.
            return DOTween.To(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration,
                (a, b, t) => new Vector2(DOTween.Lerp(a.x, b.x, t), DOTween.Lerp(a.y, b.y, t)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, x => target.alpha = x, endValue, duration, DOTween.Lerp);
        }
    }

    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, x => target.alpha = x, endValue, duration, DOTween.Lerp);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            DOTween.Kill(t, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener From(this Tweener t)
        {
            t.SwapToFrom();
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
