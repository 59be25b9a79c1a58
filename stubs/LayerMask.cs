// Stand-in for UnityEngine.LayerMask: the project's layers by name.
namespace UnityEngine
{
    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };

        public static int NameToLayer(string layerName) => System.Array.IndexOf(layers, layerName);
    }
}
