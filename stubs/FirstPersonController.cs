// Stand-in for the Standard Assets first-person controller: a plain behaviour. The code turns it
// off and on; the host walks the player only while it is enabled.
namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : UnityEngine.MonoBehaviour { }
}
