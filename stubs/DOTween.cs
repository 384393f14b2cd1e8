// A small replacement for DOTween (DG.Tweening), written for the calls the game makes: tweens run in scaled
// time, each frame, from the target's value when they start to the end value; a shake wanders round the start value.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        InExpo,
        OutExpo,
        InFlash,
        OutBounce,
        InOutElastic
    }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal bool eased;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                // A plain quadratic ease-in with no flashing; DOTween's flash eases instead blink
                // back and forth a number of times set by the tween's overshoot value.
                case Ease.InFlash: return t * t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    float wave = Mathf.Sin((20 * t - 11.125f) * 2 * Mathf.PI / 4.5f);
                    return t < 0.5f ? -Mathf.Pow(2, 20 * t - 10) * wave / 2 : Mathf.Pow(2, -20 * t + 10) * wave / 2 + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = getter();
            return Add(null, duration, t => setter(start + (endValue - start) * t));
        }

        public static bool IsTweening(object target) => tweens.Any(t => t.target == target);

        internal static Tween Add(object target, float duration, Action<float> apply, bool eased = true)
        {
            Tween tween = new Tween { target = target, duration = duration, apply = apply, eased = eased };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (tween.target is UnityEngine.Object o && !o)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed = Math.Min(tween.elapsed + deltaTime, tween.duration);
                float t = tween.elapsed / tween.duration;
                tween.apply(tween.eased ? tween.Eased(t) : t);
                if (tween.elapsed >= tween.duration && tweens.Remove(tween)) tween.onComplete?.Invoke();
            }
        }

        // Falls from full strength to nothing, swinging vibrato times over the tween.
        internal static float Swing(float t, int vibrato) => Mathf.Sin(t * vibrato * 2 * Mathf.PI) * (1 - t);
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(target, duration, t => target.localScale = start + (endValue - start) * t);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.Add(target, duration, t => target.position = start + (endValue - start) * t);
        }

        /// <summary>
        /// Here and in the two shakes below, randomness and fadeOut are ignored: the shake always
        /// dies away along one fixed direction, while DOTween shakes in random directions within
        /// randomness and fades out only when fadeOut is true.
        /// </summary>
        public static Tween DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(target, duration, t => target.localScale = start + Vector3.one * strength * DOTween.Swing(t, vibrato), false);
        }

        public static Tween DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            float start = target.angle;
            return DOTween.Add(target, duration, t => target.angle = start + strength.z * DOTween.Swing(t, vibrato), false);
        }

        public static Tween DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut) =>
            target.DOShakeRotation(duration, Vector3.forward * strength, vibrato, randomness, fadeOut);

        public static Tween DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Transform transform = target.transform;
            Vector3 start = transform.position;
            return DOTween.Add(target, duration, t => transform.position = start + new Vector3(1, 0.6f) * strength * DOTween.Swing(t, vibrato), false);
        }

        public static Tween DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float start = target.orthographicSize;
            return DOTween.Add(target, duration, t => target.orthographicSize = start + (endValue - start) * t);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tween DOFade(this Image target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tween DOFade(this TMP_Text target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        static Tween Fade(object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            Color start = get();
            return DOTween.Add(target, duration, t => set(new Color(start.r, start.g, start.b, start.a + (endValue - start.a) * t)));
        }
    }
}
