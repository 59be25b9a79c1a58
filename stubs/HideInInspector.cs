// Stand-in for UnityEngine.HideInInspector: an editor attribute with no effect at run time.
namespace UnityEngine
{
    public class HideInInspector : System.Attribute { }
}
