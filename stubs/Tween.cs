// Stand-in for the tween plug-in's DG.Tweening.Tween and Tweener: a change of a target over a
// duration, advanced linearly in time by the frame loop, with its callbacks. OnComplete fires once
// at the end; a tween whose target was destroyed is dropped with no callback.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static List<Tween> all = new List<Tween>();

        internal object target;
        internal float duration;
        internal int loops = 1;
        float elapsed;
        /// <summary>Sets the target at a progress counted in loops: 0 at the start, 1 at the end of the first.</summary>
        internal Action<float> apply;
        internal TweenCallback onUpdate, onComplete;
        internal bool complete, killed;

        internal Tween(object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            all.Add(this);
        }

        internal static void Step(float seconds)
        {
            foreach (Tween tween in all.ToArray())
            {
                if (tween.killed)
                    continue;
                if (tween.target is UnityEngine.Object o && o == null)
                {
                    tween.killed = true;
                    all.Remove(tween);
                    continue;
                }
                tween.elapsed += seconds;
                float end = tween.duration * tween.loops;
                tween.apply(tween.duration <= 0 ? tween.loops : Math.Min(tween.elapsed, end) / tween.duration);
                Call(tween.onUpdate);
                if (tween.elapsed >= end)
                    tween.Finish();
            }
        }

        internal void Finish()
        {
            if (killed)
                return;
            complete = killed = true;
            all.Remove(this);
            Call(onComplete);
        }

        internal void Stop()
        {
            killed = true;
            all.Remove(this);
        }

        static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                UnityEngine.Engine.Report(e);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action<float> apply) : base(target, duration, apply) { }
    }
}
