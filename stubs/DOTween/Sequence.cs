// A small working replacement for DOTween, written for this project: sequences and DOTween.Sequence().
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    // Plays its tweens on its own timeline: Append after everything before, Join with the last appended.
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> offsets = new List<float>();
        float lastOffset;
        float loopStart;

        internal Sequence() { }

        public Sequence Append(Tween t)
        {
            if (!CanAdd(t)) return this;
            lastOffset = LoopDuration;
            Add(t, lastOffset);
            return this;
        }

        public Sequence Join(Tween t)
        {
            if (CanAdd(t)) Add(t, lastOffset);
            return this;
        }

        bool CanAdd(Tween t)
        {
            if (t == null) { Debug.LogWarning("DOTween: no se puede agregar un tween nulo a una secuencia"); return false; }
            if (started || killed || t.killed || t.parent != null || t == this)
            {
                // As DOTween does, a sequence that already started (or a nested/killed tween) takes nothing more.
                Debug.LogWarning("DOTween: la secuencia ya empezó o el tween no se puede agregar");
                return false;
            }
            return true;
        }

        void Add(Tween t, float at)
        {
            DOTweenComponent.Remove(t);
            t.parent = this;
            items.Add(t);
            offsets.Add(at);
        }

        internal override float LoopDuration
        {
            get
            {
                float end = 0f;
                for (int i = 0; i < items.Count; i++) end = Math.Max(end, offsets[i] + items[i].FullDuration);
                return end;
            }
        }

        internal override void Render(float time)
        {
            // Loops of a sequence always restart (Yoyo is played as Restart).
            float d = LoopDuration;
            while (loops != 1 && d > 0f && !float.IsInfinity(d) && time - loopStart >= d - Eps && time < FullDuration - Eps)
            {
                StepItems(d);
                loopStart += d;
                RewindItems();
            }
            StepItems(time - loopStart);
        }

        void StepItems(float time)
        {
            for (int i = 0; i < items.Count && !killed; i++)
            {
                Tween t = items[i];
                if (time >= offsets[i] - Eps) t.Advance(time - offsets[i] - t.elapsed);
            }
        }

        void RewindItems()
        {
            // Backwards, so that a target in several tweens ends at the first one's start value.
            for (int i = items.Count - 1; i >= 0; i--)
                if (!items[i].killed) items[i].Rewind();
        }

        internal override void Rewind()
        {
            RewindItems();
            elapsed = 0f;
            loopStart = 0f;
            complete = false;
        }

        internal override void KillInternal(bool callbacks)
        {
            if (killed) return;
            foreach (Tween t in items) t.KillInternal(callbacks);
            base.KillInternal(callbacks);
        }
    }
}
