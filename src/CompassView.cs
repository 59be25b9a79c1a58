using UnityEngine;

/// <summary>
/// The compass on screen: an arrow turned by the y angle of the direction it is given.
/// </summary>
public class CompassView : MonoBehaviour
{
	public Transform arrow;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ShowDirection(Vector3 direction)
	{
		arrow.eulerAngles = new Vector3(0, 0, direction.y);
	}
}
