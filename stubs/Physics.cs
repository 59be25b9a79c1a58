// Stand-in for UnityEngine.Physics: trigger events between box colliders, and Linecast.
// A trigger collider and another collider, both enabled on active objects, whose boxes overlap
// (touching faces do not count) get OnTriggerEnter once, and OnTriggerExit when they part; a pair
// whose side is disabled, deactivated or destroyed is forgotten with no Exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        const float Skin = 1e-4f;
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => Engine.objects.Where(o => !o.ending && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.dying).ToList();

        internal static void Step()
        {
            List<Collider> colliders = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (!colliders[i].isTrigger)
                    continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (j != i && !(b.isTrigger && j < i) && Overlap(a, b))
                        now.Add((a, b));
                }
            }
            foreach ((Collider a, Collider b) in now.Except(touching).ToArray())
                Tell(a, b, "OnTriggerEnter");
            var live = new HashSet<Collider>(Live());
            foreach ((Collider a, Collider b) in touching.Except(now).ToArray())
            {
                if (live.Contains(a) && live.Contains(b))
                    Tell(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(behaviour, message, b);
            foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(behaviour, message, a);
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 ca, out Vector3 ea);
            b.Box(out Vector3 cb, out Vector3 eb);
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x - Skin && Math.Abs(ca.y - cb.y) < ea.y + eb.y - Skin
                && Math.Abs(ca.z - cb.z) < ea.z + eb.z - Skin;
        }

        /// <summary>
        /// True when the segment from start to end crosses an enabled collider on an active object in
        /// the layer mask, other than one that holds the start point; hit is the nearest.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                collider.Box(out Vector3 center, out Vector3 extents);
                if (Cross(start - center, end - start, extents, out float at) && at < nearest)
                {
                    nearest = at;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Where along the segment (0..1) it enters the open box; false if the box holds its start.</summary>
        static bool Cross(Vector3 from, Vector3 along, Vector3 extents, out float enter)
        {
            float[] o = { from.x, from.y, from.z }, d = { along.x, along.y, along.z }, e = { extents.x, extents.y, extents.z };
            enter = 0;
            float leave = 1;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float half = e[i] - Skin;
                inside &= Math.Abs(o[i]) < half;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) >= half)
                        return false;
                    continue;
                }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return !inside && enter < leave;
        }
    }
}
