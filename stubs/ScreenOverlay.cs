// Stand-in for the Standard Assets screen overlay image effect: a plain behaviour switched on and off.
namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : UnityEngine.MonoBehaviour { }
}
