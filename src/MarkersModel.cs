using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Marker
{
	public string blockKey;
	public float colorR;
	public float colorG;
	public float colorB;
	public float colorA;
}

/// <summary>
/// The markers placed in each level, kept in PlayerPrefs so that they come back when the level
/// loads again. None while no level is loaded.
/// </summary>
public class MarkersModel : MonoBehaviour
{
	[System.Serializable]
	public class LevelMarkers
	{
		public List<Marker> markers = new List<Marker>();
	}

	public List<Marker> currentLevelMarkers = new List<Marker>();

	string PrefsKey
	{
		get { return "Markers_" + Singleton<MazeManager>.Instance.currentLevelName; }
	}

	public void LoadMarkersForCurrentLevel()
	{
		string json = string.IsNullOrEmpty(Singleton<MazeManager>.Instance.currentLevelName) ? "" : PlayerPrefs.GetString(PrefsKey, "");
		currentLevelMarkers = json == "" ? new List<Marker>() : JsonUtility.FromJson<LevelMarkers>(json).markers;
	}

	public void AddMarker(string blockKey, Color color)
	{
		Marker marker = new Marker();
		marker.blockKey = blockKey;
		marker.colorR = color.r;
		marker.colorG = color.g;
		marker.colorB = color.b;
		marker.colorA = color.a;
		currentLevelMarkers.Add(marker);
		Save();
	}

	/// <summary>
	/// Forgets the marker stored for the block; false when there was none.
	/// </summary>
	public bool RemoveMarker(string blockKey)
	{
		if (currentLevelMarkers.RemoveAll(m => m.blockKey == blockKey) == 0)
		{
			return false;
		}
		Save();
		return true;
	}

	void Save()
	{
		LevelMarkers levelMarkers = new LevelMarkers();
		levelMarkers.markers = currentLevelMarkers;
		PlayerPrefs.SetString(PrefsKey, JsonUtility.ToJson(levelMarkers));
	}
}
