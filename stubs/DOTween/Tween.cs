// A small working replacement for DOTween, written for this project (DOTween itself can't be had here).
// Tweens play themselves frame by frame on Time.deltaTime, stepped by DOTweenComponent.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    // Every tween plays linearly here; SetEase only accepts the value.
    public enum Ease { Unset, Linear }

    public enum ShakeRandomnessMode { Full }

    public abstract class Tween
    {
        internal const float Eps = 1e-4f;

        internal TweenCallback onComplete, onKill;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Sequence parent;
        internal bool started;   // start values captured (first step)
        internal bool complete;  // reached its end (reset by Restart)
        internal bool killed;
        internal float elapsed;  // time played, over all loops

        protected Tween() { DOTweenComponent.Add(this); }

        internal abstract float LoopDuration { get; }
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : LoopDuration * loops;

        internal virtual UnityEngine.Object Target => null;
        internal virtual bool TargetLost => false;
        internal virtual void Begin() { }
        internal abstract void Render(float time);
        internal abstract void Rewind();

        public bool IsActive() => !killed;

        public CustomYieldInstruction WaitForCompletion() => new EsperaTween(this);

        // Rewinds the targets to the start values and plays again from the beginning.
        public void Restart(bool includeDelay = true)
        {
            if (!killed) Rewind();
        }

        // Ends the tween; with complete it first runs to its end (and OnComplete). OnKill is called last.
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !this.complete)
            {
                if (float.IsInfinity(FullDuration)) onComplete?.Invoke();
                else Advance(FullDuration - elapsed);
            }
            KillInternal(true);
        }

        internal virtual void KillInternal(bool callbacks)
        {
            if (killed) return;
            killed = true;
            DOTweenComponent.Remove(this);
            if (callbacks) onKill?.Invoke();
        }

        internal void Advance(float dt)
        {
            if (killed || complete) return;
            if (TargetLost) { KillInternal(false); return; }
            if (!started) { started = true; Begin(); }
            elapsed += Math.Max(0f, dt);
            float full = FullDuration;
            bool end = elapsed >= full - Eps;
            if (end) elapsed = full;
            Render(elapsed);
            if (!end || killed) return;
            complete = true;
            onComplete?.Invoke();
            // A tween on its own is killed when it completes; one inside a sequence dies with the sequence.
            if (complete && parent == null) KillInternal(true);
        }
    }

    // A tween of one target's value: capture takes the start values, apply shows progress p (0..1).
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action capture;
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.capture = capture;
            this.apply = apply;
        }

        internal override float LoopDuration => duration;
        internal override UnityEngine.Object Target => target;
        internal override bool TargetLost => target == null;
        internal override void Begin() => capture();

        internal override void Render(float time)
        {
            float p;
            if (time >= FullDuration || duration <= 0f)
                p = loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f;
            else
            {
                int loop = (int)(time / duration);
                p = (time - loop * duration) / duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            }
            apply(Math.Clamp(p, 0f, 1f));
        }

        internal override void Rewind()
        {
            if (started && !TargetLost) apply(0f);
            elapsed = 0f;
            complete = false;
        }
    }

    // What WaitForCompletion yields: done once the tween has completed or been killed.
    class EsperaTween : CustomYieldInstruction
    {
        readonly Tween tween;
        public EsperaTween(Tween tween) { this.tween = tween; }
        public override bool keepWaiting => !(tween.complete || tween.killed);
    }
}
