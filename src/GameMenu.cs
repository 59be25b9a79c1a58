using UnityEngine;

/// <summary>
/// The menu over the game; shows a popup when the level's collectible is picked up.
/// </summary>
public class GameMenu : MonoBehaviour
{
	public GameObject collectiblePopup;

	public void ShowCollectiblePopup()
	{
		collectiblePopup.SetActive(true);
	}
}
