// Stand-in for the touch-controls plug-in's joystick: whether it takes touches and is shown. There are
// no touches here, so releasing a press has nothing to release.
public class ETCJoystick : UnityEngine.MonoBehaviour
{
    public bool activated = true;
    public bool visible = true;

    public void OnPointerUp(object eventData) { }
}
