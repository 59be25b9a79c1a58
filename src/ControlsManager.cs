/*
 * Switches the on-screen input between two schemes: three touch areas or two joysticks. The scheme
 * index comes from the saved "ControllerId" preference, defaulting to Touch (0). Each switch
 * toggles the activated and visible flags of all five controls. It then sends each a pointer-up
 * with no event data, so a press held during the switch does not stay pressed. Disabling and
 * hiding are separate calls that leave the saved scheme untouched.
 */
using UnityEngine;

public enum ControlsType {
	Touch,
	Joystick
}

public class ControlsManager : Singleton<ControlsManager>
{
	public ETCButton leftCameraArea;
	public ETCButton rightCameraArea;
	public ETCButton forwardArea;
	public ETCJoystick leftJoystick;
	public ETCJoystick rightJoystick;
	public bool controlsEnabled;
	static ControlsType defaultControlsType = ControlsType.Touch;

	/// <summary>
	/// An index matching neither case, for example 5, only sets controlsEnabled to true and leaves
	/// every control as it was.
	/// </summary>
	void LoadControls(ControlsType controlsType) {
		controlsEnabled = true;
		switch(controlsType) {
		case ControlsType.Touch : {
			leftCameraArea.activated = true;
			rightCameraArea.activated = true;
			forwardArea.activated = true;
			leftCameraArea.visible = true;
			rightCameraArea.visible = true;
			forwardArea.visible = true;

			leftJoystick.activated = false;
			rightJoystick.activated = false;
			leftJoystick.visible = false;
			rightJoystick.visible = false;

			leftCameraArea.OnPointerUp(null);
			rightCameraArea.OnPointerUp(null);
			forwardArea.OnPointerUp(null);
			leftJoystick.OnPointerUp(null);
			rightJoystick.OnPointerUp(null);
			break;
		}
		case ControlsType.Joystick: {
			leftCameraArea.activated = false;
			rightCameraArea.activated = false;
			forwardArea.activated = false;
			leftCameraArea.visible = false;
			rightCameraArea.visible = false;
			forwardArea.visible = false;

			leftJoystick.activated = true;
			rightJoystick.activated = true;
			leftJoystick.visible = true;
			rightJoystick.visible = true;

			leftCameraArea.OnPointerUp(null);
			rightCameraArea.OnPointerUp(null);
			forwardArea.OnPointerUp(null);
			leftJoystick.OnPointerUp(null);
			rightJoystick.OnPointerUp(null);
			break;
		}}
	}

	public void ReloadControls() {
		int controlsIndex = PlayerPrefs.GetInt("ControllerId", (int)defaultControlsType);
		LoadControls((ControlsType)controlsIndex);
	}

	/// <summary>
	/// Deactivates only the forward area and left joystick; the camera areas and right joystick
	/// stay active and every control stays visible.
	/// </summary>
	public void DisableControls() {
		controlsEnabled = false;
		forwardArea.activated = false;
		leftJoystick.activated = false;

		forwardArea.OnPointerUp(null);
		leftJoystick.OnPointerUp(null);
		rightJoystick.OnPointerUp(null);
	}

	/// <summary>
	/// Deactivates and hides all five controls but does not change controlsEnabled.
	/// </summary>
	public void HideControls() {
		leftCameraArea.activated = false;
		rightCameraArea.activated = false;
		forwardArea.activated = false;
		leftCameraArea.visible = false;
		rightCameraArea.visible = false;
		forwardArea.visible = false;
		leftJoystick.activated = false;
		rightJoystick.activated = false;
		leftJoystick.visible = false;
		rightJoystick.visible = false;

		leftCameraArea.OnPointerUp(null);
		rightCameraArea.OnPointerUp(null);
		forwardArea.OnPointerUp(null);
		leftJoystick.OnPointerUp(null);
		rightJoystick.OnPointerUp(null);
	}
}
