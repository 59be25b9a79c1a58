using UnityEngine;

/// <summary>
/// The collectibles: a level has one when its entry in Resources/levels says so.
/// </summary>
public class CollectibleModel : MonoBehaviour
{
	public Collectible GetCollectibleByLevel(string levelName)
	{
		LevelsModel levels = Singleton<LevelsModel>.Instance;
		int[] numbers = levels.GetPackAndLevelFromLevelName(levelName);
		Level level = levels.GetLevel(numbers[0], numbers[1]);
		if (level == null || !level.haveCollectible)
		{
			return null;
		}
		Collectible collectible = new Collectible();
		collectible.levelName = levelName;
		return collectible;
	}
}
