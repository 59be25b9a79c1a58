// Stand-in for UnityEngine.RaycastHit: what a line cast hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
    }
}
