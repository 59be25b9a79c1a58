// Stand-in for UnityEngine.RenderSettings: the scene's skybox.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Material skybox;
    }
}
