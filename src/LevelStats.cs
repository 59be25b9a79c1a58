/// <summary>
/// How the player finished a level: time in seconds, steps, and the stars they earned.
/// </summary>
[System.Serializable]
public class LevelStats
{
	public string levelName;
	public int levelTime;
	public int levelSteps;
	public int stars;
	public int packNumber;
}
