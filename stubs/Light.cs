// Stand-in for UnityEngine.Light: only its intensity.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
