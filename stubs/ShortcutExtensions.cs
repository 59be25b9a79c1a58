// Stand-in for the tween plug-in's shortcuts that start tweens on engine objects. A path runs
// through its points in straight lines.
using System;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tweener(target, duration, p => target.position = from + (endValue - from) * p);
        }

        /// <summary>
        /// Each Euler angle moves straight to its end value here; the plug-in's default rotate mode
        /// takes the shortest way instead.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.eulerAngles;
            return new Tweener(target, duration, p => target.eulerAngles = from + (endValue - from) * p);
        }

        /// <summary>
        /// pathType and pathMode are ignored here; the plug-in curves a CatmullRom path through its
        /// points.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom, PathMode pathMode = PathMode.Full3D)
        {
            Vector3[] points = new[] { target.position }.Concat(path).ToArray();
            float[] lengths = points.Skip(1).Select((point, i) => Vector3.Distance(points[i], point)).ToArray();
            float total = lengths.Sum();
            return new Tweener(target, duration, p =>
            {
                float along = Math.Min(p, 1f) * total;
                int i = 0;
                while (i < lengths.Length - 1 && along > lengths[i])
                    along -= lengths[i++];
                target.position = lengths.Length == 0 ? points[0]
                    : Vector3.Lerp(points[i], points[i + 1], lengths[i] > 0 ? along / lengths[i] : 1f);
            });
        }

        /// <summary>Shakes the rotation by random angles up to strength, dying down, then puts it back.</summary>
        public static Tweener DOShakeRotation(this Camera target, float duration, float strength, int vibrato, float randomness)
        {
            Transform transform = target.transform;
            Vector3 rest = transform.eulerAngles;
            return new Tweener(target, duration, p =>
            {
                // vibrato and randomness are ignored here, unlike in the plug-in.
                float s = strength * (1 - Math.Min(p, 1f));
                transform.eulerAngles = rest + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), 0);
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = target.volume;
            return new Tweener(target, duration, p => target.volume = from + (endValue - from) * Math.Min(p, 1f));
        }

        /// <summary>Kills the tweens on this target; with complete, they first go to their end.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            Tween[] tweens = Tween.all.Where(t => ReferenceEquals(t.target, target)).ToArray();
            foreach (Tween tween in tweens)
                tween.Kill(complete);
            return tweens.Length;
        }
    }
}
