// Stand-in for UnityEngine.ParticleSystem: it plays until stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
