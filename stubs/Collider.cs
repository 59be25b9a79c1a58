// Stand-in for UnityEngine.Collider: takes part in triggers and line casts while enabled on an
// active object.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>The world box: its centre and half its size.</summary>
        internal abstract void Box(out Vector3 center, out Vector3 extents);
    }
}
