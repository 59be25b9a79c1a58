using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerInfo
{
	public bool haveCompass;
	public int markersAmount;
	public int shieldsAmount;
	public int points;
	public List<LevelStats> levelStats = new List<LevelStats>();
	public List<string> collectibles = new List<string>();
}

/// <summary>
/// What the player has and has done, kept in PlayerPrefs. A new player has no compass, markers,
/// shields or points: those come from the game's shop.
/// </summary>
public class PlayerInfoModel : MonoBehaviour
{
	const string prefsKey = "PlayerInfo";

	public PlayerInfo playerInfo;

	void Awake()
	{
		string json = PlayerPrefs.GetString(prefsKey, "");
		playerInfo = json == "" ? new PlayerInfo() : JsonUtility.FromJson<PlayerInfo>(json);
	}

	public void UseMarker()
	{
		playerInfo.markersAmount--;
	}

	/// <summary>
	/// Spends a shield; false when none is left.
	/// </summary>
	public bool UseShield()
	{
		if (playerInfo.shieldsAmount <= 0)
		{
			return false;
		}
		playerInfo.shieldsAmount--;
		return true;
	}

	public void AddPoints(int points)
	{
		playerInfo.points += points;
	}

	public void CollectCollectible(Collectible collectible)
	{
		if (!playerInfo.collectibles.Contains(collectible.levelName))
		{
			playerInfo.collectibles.Add(collectible.levelName);
		}
	}

	/// <summary>
	/// Keeps one LevelStats per level: the latest replaces the one before.
	/// </summary>
	public void SetLevelStat(LevelStats stats)
	{
		playerInfo.levelStats.RemoveAll(s => s.levelName == stats.levelName);
		playerInfo.levelStats.Add(stats);
	}

	public void SavePlayerInfo()
	{
		PlayerPrefs.SetString(prefsKey, JsonUtility.ToJson(playerInfo));
	}
}
