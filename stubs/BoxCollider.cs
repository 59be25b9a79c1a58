// Stand-in for UnityEngine.BoxCollider: the unit box of its object, centred on it and scaled by it
// (the code sets no centre or size of its own).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        internal override void Box(out Vector3 worldCenter, out Vector3 extents)
        {
            worldCenter = transform.position;
            extents = transform.localScale / 2;
        }
    }
}
