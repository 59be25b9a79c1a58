// Stand-in for UnityEngine.BoxCollider: a box of the given centre and size, scaled by its object.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override void Box(out Vector3 worldCenter, out Vector3 extents)
        {
            worldCenter = transform.position + Vector3.Scale(center, transform.localScale);
            Vector3 scaled = Vector3.Scale(size, transform.localScale) / 2;
            extents = new Vector3(System.Math.Abs(scaled.x), System.Math.Abs(scaled.y), System.Math.Abs(scaled.z));
        }
    }
}
