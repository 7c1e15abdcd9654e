// A small working replacement for DOTween, written for this project: the hidden object whose Update
// steps every running tween by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                // First tween, or the host forgot its objects (Host.Reset): the old tweens belong to
                // a scene that is gone, so they stop without callbacks.
                foreach (Tween old in tweens.ToArray()) old.KillInternal(false);
                tweens.Clear();
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

        // The running tweens of this target (not those inside a sequence) end, completing first if asked.
        internal static int Kill(Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.parent == null && !t.killed && t.Target == target) { t.Kill(complete); n++; }
            return n;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (t.parent == null && !t.killed) t.Advance(Time.deltaTime);
        }
    }
}
