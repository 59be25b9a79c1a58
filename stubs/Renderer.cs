// Stand-in for UnityEngine.Renderer: draws its object with a material; as in the engine, reading
// material gives this renderer its own copy the first time.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        bool own;
        public bool enabled = true;

        public Material material
        {
            get
            {
                if (!own)
                {
                    shared = shared == null ? new Material() : new Material(shared);
                    own = true;
                }
                return shared;
            }
        }

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (Renderer)base.CopyFor(owner);
            copy.own = false;
            return copy;
        }
    }
}
