// Stand-in for the touch-controls plug-in's joystick: whether it takes touches and is shown, and the
// release of a press.
public class ETCJoystick : UnityEngine.MonoBehaviour
{
    public bool activated = true;
    public bool visible = true;
    public bool pressed;

    public void OnPointerUp(object eventData) => pressed = false;
}
