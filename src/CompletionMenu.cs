using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu shown when a level is finished: the level, steps and time against their limits (a
/// limit met is marked with a star), and whether the collectible was found.
/// </summary>
public class CompletionMenu : MonoBehaviour
{
	public Text levelText;
	public Text stepsText;
	public Text timeText;
	public Text collectibleText;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void ShowSteps(string steps, string levelSteps, bool met)
	{
		stepsText.text = Result("Steps", steps, levelSteps, met);
	}

	public void ShowTime(string time, string levelTime, bool met)
	{
		timeText.text = Result("Time", time, levelTime, met);
	}

	/// <summary>
	/// Shown only for a level that has a collectible.
	/// </summary>
	public void SetCollectible(bool haveCollectible, bool collected)
	{
		collectibleText.gameObject.SetActive(haveCollectible);
		collectibleText.text = collected ? "Collectible: found" : "Collectible: missed";
	}

	public void SetLevel(Level level)
	{
		levelText.text = "Level " + level.levelName;
	}

	string Result(string label, string value, string limit, bool met)
	{
		return string.Format("{0}: {1} / {2}{3}", label, value, limit, met ? " *" : "");
	}
}
