/*
 * Checks the rules behind the jobs in JobTests at and past their edges: route finding, stars and
 * points, enemy timing, level order across packs and the time format.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void TheShortestRouteGoesAroundWallsAndNeverThroughThem()
    {
        Run("play");
        ShortestPathGraphSearch<Block, Block> finder = Maze.finder;
        // The same block gives an empty route rather than null; null means there is no route, as
        // to Ground(5, 5, 2) (key 5_2_5) or between the two world points.
        Assert.Equal(16, finder.GetShortestPath(Ground(1, 1), Ground(5, 5)).Count);
        Assert.Empty(finder.GetShortestPath(Ground(1, 1), Ground(1, 1)));
        Assert.Null(finder.GetShortestPath(Ground(1, 1), Ground(5, 5, 2)));
        Assert.Null(scene.player.GetComponent<PathfindingClient>().GetVector3Path(new Vector3(2, 2, 2), new Vector3(10, 6, 10)));
    }

    [Fact]
    public void StarsAndPointsAtAndPastTheLimits()
    {
        Run("play", "key Q", "play", "key Space", "wait 1.6");
        // levelTime 0 leaves no time, and in ddadssaa the a and d cancel, so the six-step finish
        // takes 8; the result is 1 star, 800 points and no * after "8 / 6".
        Maze.level.levelTime = 0;
        Run("ddadssaa");
        LevelStats stats = Info.levelStats.Find(s => s.levelName == "1-2");
        Assert.Equal(1, stats.stars);
        Assert.Equal(700 + 100, Info.points);
        Assert.Equal("Steps: 8 / 6", scene.completionMenu.GetComponent<CompletionMenu>().stepsText.text);
    }

    [Fact]
    public void EnemyThresholdsShieldAndLifetime()
    {
        Play();
        Run("wait 4");
        Assert.Null(Enemy);

        Info.shieldsAmount = 1;
        // On 2-1 the shield, raised before the flight is skipped, keeps the player uncarried on
        // the start cell (4, 1, 4) for the 6 seconds, by which time it has run out.
        Run("key Q", "play", "key Q", "play", "shield", "key Space", "wait 6");
        Assert.False(Singleton<ShieldController>.Instance.IsShieldActive());
        Assert.Null(scene.player.transform.parent);
        Assert.Equal(new Vector3(4, 1, 4), Cell);

        // With the prefab's minDist at 0 an enemy exists 4.5 seconds after the restart and is gone
        // on its own 6 seconds later.
        scene.enemyPrefab.minDist = 0;
        Run("restart", "key Space", "wait 4.5");
        Assert.NotNull(Enemy);
        Run("wait 6");
        Assert.Null(Enemy);
    }

    [Fact]
    public void LevelsModelAcrossAPacksEndAndWithAllDone()
    {
        LevelsModel levels = Singleton<LevelsModel>.Instance;
        // After 1-2 comes 2-1 across the pack boundary, and after 2-1 null; once all three levels
        // are done, the current level stays 2-1.
        Assert.Equal("2-1", levels.GetNextLevelFromLevel(levels.GetLevel(1, 2)).levelName);
        Assert.Null(levels.GetNextLevelFromLevel(levels.GetLevel(2, 1)));
        Assert.Equal(new[] { 2, 1 }, levels.GetPackAndLevelFromLevelName("Levels/level_2_1"));
        Assert.Equal("Desert", levels.GetPackName(1));
        foreach (string name in new[] { "1-1", "1-2", "2-1" })
            Info.levelStats.Add(new LevelStats { levelName = name });
        Assert.Equal("2-1", levels.GetCurrentLevel().levelName);
    }

    [Fact]
    public void TimeIsShownAsMinutesAndSeconds()
    {
        PointsManager points = Singleton<PointsManager>.Instance;
        // 5.4 gives 00:05, so fractions are dropped, and 4320 seconds gives 12:00, so whole hours
        // are not shown.
        Assert.Equal("01:15", points.TimeToString(75));
        Assert.Equal("00:05", points.TimeToString(5.4f));
        Assert.Equal("12:00", points.TimeToString(3600 + 720));
    }
}
