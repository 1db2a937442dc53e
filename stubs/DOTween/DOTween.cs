// Stand-in for DOTween (DG.Tweening), the tween library the game imports and no registry serves:
// tweens advance on the engine stand-in's frames with the real easing curves, and run their
// OnComplete at the end. A tween whose target is destroyed stops.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutCubic,
        OutBounce,
    }

    public abstract class Tween
    {
        /// <summary>
        /// Tweens default to Linear here; real DOTween's default ease is OutQuad, which this stub's
        /// Ease does not offer.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal float delay;
        internal float elapsed;
        internal TweenCallback onComplete;
    }

    public sealed class Tweener : Tween
    {
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            World.tweens += Update;
        }

        private void Update()
        {
            if (target == null)
            {
                World.tweens -= Update;
                return;
            }
            elapsed += Time.deltaTime;
            if (elapsed < delay)
            {
                return;
            }
            float t = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
            apply(Evaluate(ease, t));
            if (t >= 1f)
            {
                World.tweens -= Update;
                onComplete?.Invoke();
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutCubic:
                    return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            Vector3 to = Vector3.one * endValue;
            return new Tweener(target, duration, t => target.localScale = from + (to - from) * t);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return new Tweener(target, duration, t => target.localPosition = from + (endValue - from) * t);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return new Tweener(target, duration, t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return new Tweener(target, duration, t => target.alpha = from + (endValue - from) * t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
