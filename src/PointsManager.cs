/*
 * Tracks score, elapsed time and steps for the current level and converts them into points and
 * stars when the level ends. Init resets the run, StartTimer and StopTimer add up play time across
 * pauses, and FinishMaze stops the timer, awards completion points plus time and steps bonuses
 * when the level's limits are met, stores the stats and fills the completion menu.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PointsManager : Singleton<PointsManager>
{
	//gui in gameMenu
	public GameMenu gameMenu;
	public CompletionMenu completionMenu;
	public StepsCounter stepsCounter;


	/// <summary>
	/// Points per challenge name; any other name throws KeyNotFoundException in CompleteChallenge.
	/// </summary>
	Dictionary<string, int> challengesPoints = new Dictionary<string, int> { { "completeLevel", 100 }, { "time", 200 }, { "collectible", 300 }, { "steps", 400 } };

	int steps
	{
		get
		{
			return stepsCounter.steps;
		}
	}

	int score;
	int stars;

	/// <summary>
	/// Sum of timed spans: start at 10, stop at 25, start at 30, stop at 40 gives 25 seconds.
	/// </summary>
	float levelTime;
	float startTime;

	bool collectibleCollected;

	public void Init ()
	{
		levelTime = 0f;
		startTime = 0;
		stars = 0;
		score = 0;
		collectibleCollected = false;
		stepsCounter.ResetSteps ();
	}

	/// <summary>
	/// Adds the points both to the player's stored total and to this run's score.
	/// </summary>
	public void CompleteChallenge(string challengeName)
	{
		Singleton<PlayerInfoModel>.Instance.AddPoints (challengesPoints [challengeName]);
		score += challengesPoints [challengeName];
	}

	public void CompleteCollectibleChallenge(Collectible coll)
	{
		gameMenu.ShowCollectiblePopup();
		CompleteChallenge ("collectible");
		Singleton<PlayerInfoModel>.Instance.CollectCollectible (coll);
		collectibleCollected = true;
	}


	public void ResetTimer()
	{
		levelTime = 0f;
		startTime = Time.time;
	}

	public void StartTimer()
	{
		startTime = Time.time;
	}

	public void StopTimer()
	{
		levelTime += Time.time - startTime;
	}

	public string GetSteps()
	{
		return steps.ToString();
	}

	public string GetLevelTime()
	{
		return TimeToString (levelTime);
	}

	/// <summary>
	/// Formats minutes and seconds with two digits each: 125.7 seconds gives "02:05".
	/// </summary>
	public string TimeToString(float time)
	{
		System.TimeSpan t = System.TimeSpan.FromSeconds (time);

		int minutes = t.Minutes;
		int seconds = t.Seconds;
		return string.Format("{0}:{1}", minutes > 9? minutes.ToString() : "0" + minutes.ToString(), seconds > 9? seconds.ToString() : "0" + seconds);
	}

	/// <summary>
	/// One star for finishing, plus one each when time and steps are within the level's limits
	/// (inclusive), so at most three. A 60-second limit met in 58.4 seconds earns the time star.
	/// </summary>
	public void FinishMaze(Level level)
	{
		StopTimer ();

		LevelStats stats = new LevelStats ();
		stats.levelName = level.levelName;
		stats.levelTime = (int)levelTime;
		stats.levelSteps = steps;
		stats.stars = 1;
		stats.packNumber = level.packNumber;
		bool stepsCondition = false;
		bool timeCondition = false;

		CompleteChallenge ("completeLevel");

		if (level.levelTime >= levelTime)
		{
			timeCondition = true;
			stats.stars++;
			CompleteChallenge ("time");
		}

		if (level.levelSteps >= steps)
		{
			stepsCondition = true;
			stats.stars++;
			CompleteChallenge ("steps");
		}

		Singleton<PlayerInfoModel>.Instance.SetLevelStat (stats);
		completionMenu.Show ();
		completionMenu.ShowSteps (steps.ToString (), level.levelSteps.ToString (), stepsCondition);
		completionMenu.ShowTime (GetLevelTime (), TimeToString (level.levelTime), timeCondition);
		completionMenu.SetCollectible (level.haveCollectible, collectibleCollected);
		completionMenu.SetLevel (level);
		Singleton<PlayerInfoModel>.Instance.SavePlayerInfo ();
	}

}
