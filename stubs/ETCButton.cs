// Stand-in for the touch-controls plug-in's button: whether it takes touches and is shown. There are
// no touches here, so releasing a press has nothing to release.
public class ETCButton : UnityEngine.MonoBehaviour
{
    public bool activated = true;
    public bool visible = true;

    public void OnPointerUp(object eventData) { }
}
