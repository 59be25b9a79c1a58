/*
 * Each test builds a fresh scene and drives it through the text commands a player would give,
 * using SceneTest.Run, then checks the level, the player and the managers. Timing rests on "wait"
 * commands: "key Space" skips the opening camera flight, and 1.6 seconds later the player has
 * control. Movement strings walk one cell per letter, with d raising x and s raising z, so cells
 * can be traced from the start cell (1, 1).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, as a player plays it.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void PlayingTheLatestLevelBuildsItFromItsFile()
    {
        Run("play");
        Assert.Equal("1-1", Maze.level.levelName);
        // Block keys read x_y_z with y 0 for the ground (see Ground), so the block at 0_1_0 has a
        // solid collider while 1_1_1 holds none.
        Assert.False(Maze.GetBlockByKey("0_1_0").GetComponent<Collider>().isTrigger);
        Assert.Null(Maze.GetBlockByKey("1_1_1"));
        Assert.Equal(Color.red, Ground(1, 1).baseColor);
        Assert.True(Maze.GetBlockByKey("3_3_1").isFinish);
        Assert.True(Maze.GetBlockByKey("5_1_5").isLift);
        Assert.NotNull(Maze.GetBlockByKey("1_1_3").GetComponent<TrapdoorController>());
        // The collectible stands at world (10, 2, 2), which the walk dddd from the start reaches
        // in TheCollectibleGivesItsPointsOnce.
        Assert.Equal(new Vector3(10, 2, 2), Object.FindObjectOfType<CollectibleController>().transform.position);
        Assert.Equal(-10f, Object.FindObjectOfType<EnvironmentController>().transform.position.y);
        Assert.True(Singleton<CameraAnimation>.Instance.startAnimation);

        // Q ends the running level at once, so 1-1 counts as played and the current level moves on
        // to 1-2.
        Run("key Q");
        Assert.Equal("1-2", Singleton<LevelsModel>.Instance.GetCurrentLevel().levelName);
    }

    [Fact]
    public void CameraFlightEndsOrIsSkippedAndPauseSwingsToTheObservePoint()
    {
        // Left alone, the flight still holds control after 5 seconds and has handed it back by 8,
        // with the player on the start cell.
        Run("play", "wait 5");
        Assert.False(HasControl);
        Run("wait 3");
        Assert.True(HasControl);
        Assert.Equal(new Vector3(1, 1, 1), Cell);

        Run("restart", "key Space", "wait 1.6");
        Assert.True(HasControl);
        Assert.Equal(new Vector3(1, 1, 1), Cell);

        // Pausing takes control and moves the player to the last point of the environment's camera
        // path; unpausing returns the player to the cell it left.
        Run("pause", "wait 1.6");
        Assert.False(HasControl);
        Assert.Equal(Object.FindObjectOfType<EnvironmentController>().cameraPath.Last().position, scene.player.transform.position);
        Run("unpause", "wait 1.6");
        Assert.True(HasControl);
        Assert.Equal(new Vector3(1, 1, 1), Cell);
    }

    [Fact]
    public void FinishingStoresStarsShowsTheMenuAndSavesProgress()
    {
        // Ends 1-1 with Q, then plays 1-2 and finishes it with the six steps of ddssaa.
        Run("play", "key Q", "play", "key Space", "wait 1.6", "ddssaa");

        LevelStats stats = Info.levelStats.Single(s => s.levelName == "1-2");
        // Six steps against the level's six, shown as "6 / 6 *", earn three stars;
        // StarsAndPointsAtAndPastTheLimits checks the other side of these limits.
        Assert.Equal(3, stats.stars);
        Assert.Equal(6, stats.levelSteps);
        Assert.Equal(1400, Info.points);
        Assert.True(scene.completionMenu.activeSelf);
        Assert.Equal("Steps: 6 / 6 *", scene.completionMenu.GetComponent<CompletionMenu>().stepsText.text);
        // The finish is also written to the console, which SceneTest captures in output.
        Assert.Contains("levelFinished: level_id=12", output.ToString());

        // A new Scene reads the save back from the same persistentDataPath, so the points survive
        // and 2-1 is current.
        scene = new Scene();
        Assert.Equal(1400, Info.points);
        Assert.Equal("2-1", Singleton<LevelsModel>.Instance.GetCurrentLevel().levelName);
    }

    [Fact]
    public void NextGoesOnIntoTheNextPackAndEndsAtTheLast()
    {
        // next moves from the running level into the following one, crossing from pack 1 into pack
        // 2; 2-1 is the last, so nothing is launched after it.
        Run("play", "key Space", "next");
        Assert.Equal("1-2", Maze.level.levelName);
        Run("key Space", "next");
        Assert.Equal("2-1", Maze.level.levelName);
        Assert.False(GameManager.Instance.LaunchNextLevelFromLevel(Maze.level));
    }

    [Fact]
    public void RestartRebuildsTheLevelAndCloseRemovesIt()
    {
        Info.markersAmount = 1;
        Play();
        // Four steps east reach (5, 1); the marker placed there outlives the restart, while the
        // step count goes back to "0".
        Run("dddd", "marker 1");
        Run("restart", "key Space", "wait 1.6");
        Assert.Equal("0", Singleton<PointsManager>.Instance.GetSteps());
        Assert.True(Ground(5, 1).hasMarker);
        // The pickup made before the restart does not count: ending the rebuilt run with Q reports
        // the collectible missed.
        Run("key Q");
        Assert.Equal("Collectible: missed", scene.completionMenu.GetComponent<CompletionMenu>().collectibleText.text);

        // Two nexts reach 2-1, the enemy level; close then removes the enemy and the maze and
        // hides the player.
        Run("next", "key Space", "next", "key Space", "wait 4");
        Assert.NotNull(Enemy);
        Run("close");
        Assert.Null(Enemy);
        // Uses the engine's == on Object, the check Tween.Step makes to spot a destroyed target,
        // rather than a plain reference test.
        Assert.True(Maze.mazeHolder == null);
        Assert.False(scene.player.activeSelf);
    }

    [Fact]
    public void TheCollectibleGivesItsPointsOnce()
    {
        Play();
        Run("dddd");
        // The collectible is worth 300 points, is recorded under its level's resource path, opens
        // the popup and is destroyed, so it cannot be picked up twice.
        Assert.Equal(300, Info.points);
        Assert.Contains("Levels/level_1_1", Info.collectibles);
        Assert.True(scene.collectiblePopup.activeInHierarchy);
        Assert.Null(Object.FindObjectOfType<CollectibleController>());
    }

    [Fact]
    public void MarkersAreSpentStoredAndForgotten()
    {
        Info.markersAmount = 2;
        Play();
        // Two markers, three tries: marker 1 goes on (1, 1), marker 3 on (2, 1), and marker 2 on
        // (3, 1) fails because none are left.
        Run("marker 1", "d", "marker 3", "d", "marker 2");
        Assert.Equal(0, Info.markersAmount);
        Assert.Equal(Color.blue, Ground(1, 1).markers[0].GetComponent<Renderer>().material.color);
        Assert.True(Ground(2, 1).hasMarker);
        Assert.False(Ground(3, 1).hasMarker);

        Run("restart", "key Space", "wait 1.6");
        Assert.True(Ground(1, 1).hasMarker && Ground(2, 1).hasMarker);
        // unmark on the start cell removes only its marker; the one on (2, 1) survives the next
        // restart.
        Run("unmark", "restart");
        Assert.False(Ground(1, 1).hasMarker);
        Assert.True(Ground(2, 1).hasMarker);
    }

    [Fact]
    public void TheShieldIsSpentAndExpires()
    {
        Play();
        // With no shields the command does nothing; with one and an actionTime of 2, the shield
        // shows, the stock drops to 0 and it ends 2 seconds later.
        Run("shield");
        Assert.False(Singleton<ShieldController>.Instance.IsShieldActive());

        Info.shieldsAmount = 1;
        Singleton<ShieldController>.Instance.actionTime = 2;
        Run("shield");
        Assert.True(Singleton<ShieldController>.Instance.shield.activeSelf);
        Assert.Equal(0, Info.shieldsAmount);
        Run("wait 2");
        Assert.False(Singleton<ShieldController>.Instance.IsShieldActive());
    }

    [Fact]
    public void TheCompassPointsAlongTheShortestRouteThenCoolsDown()
    {
        Play();
        CompassView view = Singleton<CompassController>.Instance.compassView;
        Run("compass");
        Assert.False(view.gameObject.activeSelf);

        Info.haveCompass = true;
        // The arrow's z angle is the player's yaw minus 90, the bearing of +x, where the shortest
        // route starts.
        Run("compass");
        Assert.True(view.gameObject.activeSelf);
        float toEast = scene.player.transform.eulerAngles.y - 90;
        Assert.Equal(toEast, view.arrow.eulerAngles.z, 3);
        // The view hides after 5 seconds and cannot be reopened at once; 10.1 seconds after the
        // first use it opens again.
        Run("wait 5.1");
        Assert.False(view.gameObject.activeSelf);
        Run("compass");
        Assert.False(view.gameObject.activeSelf);
        Run("wait 5", "compass");
        Assert.True(view.gameObject.activeSelf);
    }

    [Fact]
    public void TheEnemyGrabsCarriesAndLetsGoThenComesAgain()
    {
        // On 2-1 the enemy exists by 2.1 seconds without having caught the player; 2 seconds later
        // it carries the player, and 3.5 seconds after that it is gone and the player moves again
        // off the start cell (4, 1, 4).
        PlayEnemyLevel();
        Run("wait 2.1");
        Assert.NotNull(Enemy);
        Assert.Null(scene.player.transform.parent);
        Run("wait 2");
        Assert.Equal(Enemy.transform, scene.player.transform.parent);
        Assert.False(HasControl);
        Run("wait 3.5");
        Assert.Null(Enemy);
        Assert.Null(scene.player.transform.parent);
        Assert.True(HasControl);
        Assert.NotEqual(new Vector3(4, 1, 4), Cell);

        // Steps of d, 4 - x of them, then 4 - z steps of s, lead back to (4, 1, 4), where a new
        // enemy comes within 5 seconds.
        Run(new string('d', 4 - (int)Cell.x) + new string('s', 4 - (int)Cell.z), "wait 5");
        Assert.NotNull(Enemy);
    }

    [Fact]
    public void TheLiftCarriesThePlayerUpAndTheTrapdoorBreaksAndMends()
    {
        Play();
        // The walk goes (1, 1) to (5, 1) to (5, 3) to (1, 3), then d steps off; the trapdoor cell
        // (1, 3) is still whole 1.1 seconds later.
        Run("ddddssaaaa", "d", "wait 1.1");
        Assert.True(Ground(1, 3).gameObject.activeSelf);
        // Stepping back on turns it gray, 1.1 seconds later it is gone, and 2.1 seconds after the
        // player moves to (1, 4) it is back in its base colour.
        Run("a");
        Assert.Equal(Color.gray, Ground(1, 3).GetComponent<Renderer>().material.color);
        Run("wait 1.1");
        Assert.False(Ground(1, 3).gameObject.activeSelf);
        Run("s", "wait 2.1");
        Assert.True(Ground(1, 3).gameObject.activeSelf);
        Assert.Equal(Ground(1, 3).baseColor, Ground(1, 3).GetComponent<Renderer>().material.color);

        // s and dddd reach (5, 5), the lift, which holds control for over a second and by 3
        // seconds sets the player down at (5, 3, 5) on the upper floor.
        Run("sdddd", "wait 1");
        Assert.False(HasControl);
        Run("wait 2");
        Assert.True(HasControl);
        Assert.Equal(new Vector3(5, 3, 5), Cell);
    }

    [Fact]
    public void ControlsShowTheSavedSchemeAndSwitchOff()
    {
        ControlsManager controls = Singleton<ControlsManager>.Instance;
        Run("controls");
        Assert.True(controls.forwardArea.visible && !controls.leftJoystick.visible);
        // Once Joystick is saved as ControllerId, the next controls command shows and activates
        // the left joystick instead of the forward area.
        PlayerPrefs.SetInt("ControllerId", (int)ControlsType.Joystick);
        Run("controls");
        Assert.True(!controls.forwardArea.visible && controls.leftJoystick.visible && controls.leftJoystick.activated);
        controls.DisableControls();
        Assert.False(controls.controlsEnabled || controls.leftJoystick.activated);
        Run("hide");
        Assert.False(controls.rightJoystick.visible);
    }

    [Fact]
    public void SoundVolumeWebsiteAndLight()
    {
        AudioController audio = Singleton<AudioController>.Instance;
        Run("play");
        Assert.Equal("bg_game", audio.bgAudio.clip.name);
        Assert.Equal("camera_anim", audio.mainAudio.clip.name);
        Run("volume 0.3");
        Assert.Equal(0.3f, audio.shieldAudio.volume);
        Assert.Equal(0.3f, audio.Volume());
        // After close, the menu music plays and website writes its address to the console.
        Run("close", "website");
        Assert.Equal("bg_menu", audio.bgAudio.clip.name);
        Assert.Contains("http://mazestudio.example/", output.ToString());

        Light light = Object.FindObjectOfType<Light>();
        float before = light.intensity;
        // The light flickers: within 0.1 seconds its intensity changes and stays between 1 and
        // 1.35.
        Run("wait 0.1");
        Assert.InRange(light.intensity, 1f, 1.35f);
        Assert.NotEqual(before, light.intensity);
    }
}
