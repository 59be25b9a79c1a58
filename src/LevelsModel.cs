using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Pack
{
	public string packName;
	public Level[] levels;
}

/// <summary>
/// The packs and their levels, in order, read from Resources/levels.
/// </summary>
public class LevelsModel : MonoBehaviour
{
	[System.Serializable]
	public class LevelsData
	{
		public Pack[] packs;
	}

	Pack[] packs;

	void Awake()
	{
		TextAsset asset = Resources.Load("levels") as TextAsset;
		packs = JsonUtility.FromJson<LevelsData>(asset.text).packs;
	}

	IEnumerable<Level> AllLevels
	{
		get { return packs.SelectMany(p => p.levels); }
	}

	/// <summary>
	/// The first level, in pack order, that the player has no stats for; the last when all have.
	/// </summary>
	public Level GetCurrentLevel()
	{
		List<LevelStats> stats = Singleton<PlayerInfoModel>.Instance.playerInfo.levelStats;
		return AllLevels.FirstOrDefault(l => !stats.Any(s => s.levelName == l.levelName)) ?? AllLevels.Last();
	}

	/// <summary>
	/// The next level of the pack, else the first of the next pack, else null.
	/// </summary>
	public Level GetNextLevelFromLevel(Level level)
	{
		return AllLevels.SkipWhile(l => l.packNumber != level.packNumber || l.levelNumber != level.levelNumber).Skip(1).FirstOrDefault();
	}

	public Level GetLevel(int packNumber, int levelNumber)
	{
		return AllLevels.FirstOrDefault(l => l.packNumber == packNumber && l.levelNumber == levelNumber);
	}

	public string GetPackName(int index)
	{
		return packs[index].packName;
	}

	/// <summary>
	/// "Levels/level_2_3" gives { 2, 3 }: the pack, then the level.
	/// </summary>
	public int[] GetPackAndLevelFromLevelName(string levelName)
	{
		string[] parts = levelName.Split('_');
		return new int[] { int.Parse(parts[parts.Length - 2]), int.Parse(parts[parts.Length - 1]) };
	}
}
