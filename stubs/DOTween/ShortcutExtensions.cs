// Stand-in for DOTween (DG.Tweening): the Transform and UI Image shortcuts src uses. Each makes a
// tween that reads its start value on its first update and sets the property every frame.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        private static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = default(Vector3);
            return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration,
                () => start = target.position,
                p => target.position = Snap(Vector3.LerpUnclamped(start, endValue, p), snapping)));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => DOMoveAxis(target, endValue, duration, snapping, v => v.x, (v, x) => new Vector3(x, v.y, v.z));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => DOMoveAxis(target, endValue, duration, snapping, v => v.y, (v, y) => new Vector3(v.x, y, v.z));

        // Moves one axis of the position; the other two keep whatever they are on each step.
        private static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveAxis(Transform target, float endValue, float duration, bool snapping,
            Func<Vector3, float> get, Func<Vector3, float, Vector3> with)
        {
            float start = 0f;
            return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration,
                () => start = get(target.position),
                p => target.position = with(target.position, Snap(start + (endValue - start) * p, snapping))));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration,
                () => start = target.localScale,
                p => target.localScale = Vector3.LerpUnclamped(start, endValue, p)));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Adds byValue to the scale over time, by increments, so it combines with other tweens.</summary>
        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = Vector3.zero;
            return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration,
                () => applied = Vector3.zero,
                p =>
                {
                    Vector3 now = byValue * p;
                    target.localScale = target.localScale + (now - applied);
                    applied = now;
                }));
        }

        /// <summary>
        /// Shakes the local rotation around its start: vibrato * duration swings of up to strength
        /// degrees per axis, fading out when fadeOut; ends at the start rotation. (randomness is
        /// not simulated: the swings are regular.)
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Vector3 start = default(Vector3);
            float swings = Math.Max(1f, vibrato * duration);
            return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration,
                () => start = target.localEulerAngles,
                p =>
                {
                    if (p <= 0f || p >= 1f)
                    {
                        target.localEulerAngles = start;
                        return;
                    }
                    float amount = (float)Math.Sin(Math.PI * swings * p) * (fadeOut ? 1f - p : 1f);
                    target.localEulerAngles = start + strength * amount;
                }));
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            float start = 0f;
            return TweenManager.Add(new TweenerCore<Color, Color, ColorOptions>(target, duration,
                () => start = target.color.a,
                p =>
                {
                    Color c = target.color;
                    c.a = start + (endValue - start) * p;
                    target.color = c;
                }));
        }
    }
}
