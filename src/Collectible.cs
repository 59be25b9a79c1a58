/// <summary>
/// The pickup of one level, named by the level it lies in.
/// </summary>
[System.Serializable]
public class Collectible
{
	public string levelName;
}
