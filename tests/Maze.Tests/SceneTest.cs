using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene of examples/Play for each test, with PlayerPrefs in a new temporary folder, driven
/// by the start's commands. A test fails when the engine counted an exception.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected Scene scene;
    protected StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        scene = new Scene();
        Engine.Frame(Scene.FrameSeconds);
    }

    public void Dispose() => Assert.Equal(0, Engine.Errors);

    /// <summary>Runs the commands; a command of single letters walks them one by one.</summary>
    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            if (command.Length > 1 && command.Trim("wasd".ToCharArray()) == "")
                Run(Array.ConvertAll(command.ToCharArray(), c => c.ToString()));
            else
                Program.Run(scene, command);
        }
    }

    /// <summary>Plays the latest level and skips the camera flight until the player has control.</summary>
    protected void Play() => Run("play", "key Space", "wait 1.6");

    /// <summary>Plays 2-1, the level with the enemy, as a player who has finished the others.</summary>
    protected void PlayEnemyLevel()
    {
        Info.levelStats.Add(new LevelStats { levelName = "1-1" });
        Info.levelStats.Add(new LevelStats { levelName = "1-2" });
        Play();
    }

    protected PlayerInfo Info => Singleton<PlayerInfoModel>.Instance.playerInfo;
    protected MazeManager Maze => Singleton<MazeManager>.Instance;
    protected Vector3 Cell => Program.Cell(scene.player.transform.position);
    protected bool HasControl => scene.player.GetComponent<FirstPersonController>().enabled;
    protected EnemyController Enemy => UnityEngine.Object.FindObjectOfType<EnemyController>();

    protected Block Ground(int x, int z, int floor = 1) => Maze.GetBlockByKey($"{x}_{floor * 2 - 2}_{z}");
}
