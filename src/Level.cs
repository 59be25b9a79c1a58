/// <summary>
/// A level of a pack, as Resources/levels lists it. Its maze is Levels/level_{packNumber}_{levelNumber};
/// finishing within levelTime seconds and within levelSteps steps earns a star each.
/// </summary>
[System.Serializable]
public class Level
{
	public int levelNumber;
	public int packNumber;
	public string levelName;
	public int levelTime;
	public int levelSteps;
	public bool haveCollectible;
}
