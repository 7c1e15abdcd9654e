// A small working replacement for DOTween, written for this project: the DO... shortcuts the scripts
// call on Transform, Material and Image. Start values are taken on the tween's first step; the end
// value is set exactly at completion; a shake wobbles deterministically and ends on its start value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut builds a Tweener on its target from two lambdas: one captures the start value,
    /// and the other maps progress p (0 to 1) to a value on that target. Wobble supplies the offset
    /// for the three shakes.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTweenComponent.Kill(target, complete);

        /// <summary>
        /// The snapping argument is ignored in this stub, whereas DOTween rounds the tweened
        /// position to whole values when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = default;
            return new Tweener(t, duration, () => start = t.position,
                p => t.position = p >= 1f ? endValue : Vector3.Lerp(start, endValue, p));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(t, duration, () => start = t.position.y, p =>
            {
                Vector3 pos = t.position;
                t.position = new Vector3(pos.x, p >= 1f ? endValue : start + (endValue - start) * p, pos.z);
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return new Tweener(t, duration, () => start = t.localScale,
                p => t.localScale = p >= 1f ? endValue : Vector3.Lerp(start, endValue, p));
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Quaternion start = default;
            Quaternion end = Quaternion.Euler(endValue);
            return new Tweener(t, duration, () => start = t.rotation,
                p => t.rotation = p <= 0f ? start : p >= 1f ? end : Quaternion.Slerp(start, end, p));
        }

        // Returns a Tweener (DOTween's gives a Sequence); it lands exactly on endValue.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = default;
            return new Tweener(t, duration, () => start = t.position, p =>
            {
                if (p >= 1f) { t.position = endValue; return; }
                float height = jumpPower * (float)Math.Abs(Math.Sin(Math.PI * numJumps * p));
                t.position = Vector3.Lerp(start, endValue, p) + new Vector3(0f, height, 0f);
            });
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10)
        {
            Vector3 start = default;
            return new Tweener(t, duration, () => start = t.position,
                p => t.position = start + Wobble(p, strength, vibrato, true));
        }

        /// <summary>
        /// randomness and randomnessMode are ignored in this stub; DOTween uses them to pick random
        /// shake directions.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
        {
            Quaternion start = default;
            return new Tweener(t, duration, () => start = t.rotation,
                p => t.rotation = p <= 0f || p >= 1f ? start : Quaternion.Euler(start.eulerAngles + Wobble(p, strength, vibrato, fadeOut)));
        }

        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
        {
            Vector3 start = default;
            return new Tweener(t, duration, () => start = t.localScale,
                p => t.localScale = start + Wobble(p, strength, vibrato, fadeOut));
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            Color start = default;
            return new Tweener(m, duration, () => start = m.color,
                p => m.color = p >= 1f ? endValue : Color.Lerp(start, endValue, p));
        }

        public static Tweener DOColor(this Image image, Color endValue, float duration)
        {
            Color start = default;
            return new Tweener(image, duration, () => start = image.color,
                p => image.color = p >= 1f ? endValue : Color.Lerp(start, endValue, p));
        }

        // vibrato swings over the tween, fading out if asked; exactly zero at both ends.
        static Vector3 Wobble(float p, float strength, int vibrato, bool fadeOut)
        {
            if (p <= 0f || p >= 1f) return Vector3.zero;
            float a = strength * (fadeOut ? 1f - p : 1f);
            float w = 2f * (float)Math.PI * vibrato * p;
            return new Vector3(a * (float)Math.Sin(w), a * (float)Math.Sin(w + 2f), a * (float)Math.Sin(w + 4f));
        }
    }
}
