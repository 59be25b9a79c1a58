// Stand-in for UnityEngine.RaycastHit: what a line cast hit and where.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }
}
