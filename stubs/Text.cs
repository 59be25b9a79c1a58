// Stand-in for UnityEngine.UI.Text, a UI label: only its text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
