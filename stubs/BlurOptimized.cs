// Stand-in for the Standard Assets blur image effect: a plain behaviour switched on and off.
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
