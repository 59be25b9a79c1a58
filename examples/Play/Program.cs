// The start: builds the scene, then plays the engine's part on typed commands, one a line, and
// after each prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class Program
{
    /// <summary>
    /// Printed once at start and again for any command the switch does not take. That includes a
    /// known word whose argument fails its guard, such as "marker 4" or "volume x".
    /// </summary>
    const string Help = "commands: play | next | restart | close | website | pause | unpause | shield | compass | marker 1|2|3 | unmark"
        + " | volume V | controls | hide | key K | w | a | s | d | wait SECONDS | map | quit";

    /// <summary>
    /// Reading stops at end of input or at a line that is exactly "quit" once trimmed; "quit now"
    /// falls through to the help text instead. The status is printed after every other line,
    /// including mistyped ones.
    /// </summary>
    public static void Main()
    {
        var scene = new Scene();
        // One frame runs before the first command is read.
        Engine.Frame(Scene.FrameSeconds);
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(scene, line);
            Console.WriteLine(Status(scene));
        }
    }

    /// <summary>Does what the command says, then runs a frame; a mistyped command prints the list.</summary>
    public static void Run(Scene scene, string command)
    {
        // Runs of spaces collapse, so "  marker   2" gives "marker" and "2". A blank line gives an
        // empty array, whose FirstOrDefault is null and reaches default, which returns before
        // words[0] is read below.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : null;
        GameManager game = GameManager.Instance;
        // Taken before the command runs so the check after the switch can tell whether a marker
        // command changed the stock.
        int markers = Singleton<PlayerInfoModel>.Instance.playerInfo.markersAmount;
        float number;
        KeyCode key;
        switch (words.FirstOrDefault())
        {
            // Level commands first hide the completion menu and collectible popup, as the menus'
            // buttons would.
            case "play": CloseMenus(scene); game.LaunchLatestLevel(); break;
            case "next":
                CloseMenus(scene);
                if (!game.LaunchNextLevelFromLevel(game.mazeManager.level))
                    Debug.Log("There is no next level.");
                break;
            case "restart": CloseMenus(scene); game.RestartGame(); break;
            case "close": CloseMenus(scene); game.CloseLevel(); break;
            case "website": game.OpenWebsite(); break;
            case "pause": Singleton<CameraAnimation>.Instance.Pause(); break;
            case "unpause": Singleton<CameraAnimation>.Instance.UnPause(); break;
            case "shield": Singleton<ShieldController>.Instance.ActivateShield(); break;
            case "compass":
                if (!Singleton<CompassController>.Instance.ActivateCompass())
                    Debug.Log("No compass.");
                break;
            // The guards make "marker" with any argument other than 1, 2 or 3 fall to default.
            case "marker" when argument == "1": Singleton<MarkerController>.Instance.PlaceMarkerColor1(); break;
            case "marker" when argument == "2": Singleton<MarkerController>.Instance.PlaceMarkerColor2(); break;
            case "marker" when argument == "3": Singleton<MarkerController>.Instance.PlaceMarkerColor3(); break;
            case "unmark": Singleton<MarkerController>.Instance.DestroyMarker(); break;
            case "volume" when float.TryParse(argument, out number): Singleton<AudioController>.Instance.SetVolume(number); break;
            case "controls": Singleton<ControlsManager>.Instance.ReloadControls(); break;
            case "hide": Singleton<ControlsManager>.Instance.HideControls(); break;
            // Parsing ignores case, so "key space" and "key Space" both give KeyCode.Space.
            case "key" when Enum.TryParse(argument, true, out key): Input.PressKey(key); break;
            // The level file's rows run along z, so one row up is z minus one.
            case "w": Walk(scene, 0, -1); break;
            case "s": Walk(scene, 0, 1); break;
            case "a": Walk(scene, -1, 0); break;
            case "d": Walk(scene, 1, 0); break;
            // The loop runs one frame per FrameSeconds after the first, and the frame at the end
            // of Run adds one more. "wait 1" thus comes to about 30 frames, while "wait 0" or a
            // negative value gives only the final frame.
            case "wait" when float.TryParse(argument, out number):
                for (float t = Scene.FrameSeconds; t < number; t += Scene.FrameSeconds)
                    Engine.Frame(Scene.FrameSeconds);
                break;
            case "map": Console.WriteLine(Map(scene)); break;
            // Returning here skips the frame at the end, so a mistyped command leaves the game
            // where it was.
            default: Console.WriteLine(Help); return;
        }
        // The marker stock is counted down by PlayerInfoModel.UseMarker, so an unchanged count
        // means no marker went down.
        if (words[0] == "marker" && Singleton<PlayerInfoModel>.Instance.playerInfo.markersAmount == markers)
            Debug.Log("No marker placed.");
        Engine.Frame(Scene.FrameSeconds);
    }

    /// <summary>What the menus' buttons do besides their call: the menus close.</summary>
    static void CloseMenus(Scene scene)
    {
        scene.completionMenu.SetActive(false);
        scene.collectiblePopup.SetActive(false);
    }

    /// <summary>
    /// One cell along the rows of the level file (w up a row, s down, a left, d right), while the
    /// player has control and the cell is walkable.
    /// </summary>
    static void Walk(Scene scene, int dx, int dz)
    {
        Transform player = scene.player.transform;
        // The target is the centre of the neighbouring cell in world units. For example, a player
        // at world (4, 2, 6) is in cell (2, 1, 3), and "d" gives (3, 1, 3) times 2, that is (6, 2,
        // 6).
        Vector3 target = (Cell(player.position) + new Vector3(dx, 0, dz)) * Scene.BlockSize;
        MazeManager maze = Singleton<MazeManager>.Instance;
        // Control is checked before the wall, so a frozen player always gets "You can't move now".
        // The move sets the position outright; StepsCounter counts it on its next Update because
        // the controller is enabled.
        if (!scene.player.activeSelf || !player.GetComponent<FirstPersonController>().enabled)
            Debug.Log("You can't move now.");
        else if (!maze.IsBlockWalkable(maze.GetBlockByWorldPosition(target)))
            Debug.Log("A wall is in the way.");
        else
            player.position = target;
    }

    public static Vector3 Cell(Vector3 position)
    {
        // Mathf.Round sends halves to the even integer. So world x 3 (1.5) gives cell 2, while
        // world x 1 (0.5) gives cell 0.
        return new Vector3(Mathf.Round(position.x / Scene.BlockSize), Mathf.Round(position.y / Scene.BlockSize), Mathf.Round(position.z / Scene.BlockSize));
    }

    public static string Status(Scene scene)
    {
        MazeManager maze = Singleton<MazeManager>.Instance;
        PointsManager points = Singleton<PointsManager>.Instance;
        PlayerInfo info = Singleton<PlayerInfoModel>.Instance.playerInfo;
        CameraAnimation cameraAnimation = Singleton<CameraAnimation>.Instance;
        CompassController compass = Singleton<CompassController>.Instance;
        EnemyController enemy = UnityEngine.Object.FindObjectOfType<EnemyController>();
        Vector3 cell = Cell(scene.player.transform.position);
        // Block keys are "x_y_z" in cell units. Content is the block in the player's own cell and
        // ground the block one level below, which for a trapdoor is the floor that breaks.
        Block content = maze.GetBlockByKey($"{cell.x}_{cell.y}_{cell.z}"), ground = maze.GetBlockByKey($"{cell.x}_{cell.y - 1}_{cell.z}");
        // A trapdoor is recognised by its TrapdoorController on the content block. Its state is
        // then read from the ground block: inactive means broken, and a gray material means
        // cracking.
        string on = content == null ? "" : content.isLift ? " on the lift" : content.isFinish ? " on the finish"
            : content.GetComponent<TrapdoorController>() == null ? "" : !ground.gameObject.activeSelf ? " on a broken trapdoor"
            : ground.GetComponent<Renderer>().material.color.Equals(Color.gray) ? " on a cracking trapdoor" : " on a trapdoor";
        // The checks run in order: no level first, then the two camera states, and only then the
        // cell. The floor is (cell.y + 1) / 2 in float arithmetic, so cell y 1 gives floor 1 and
        // cell y 3 gives floor 2.
        string where = !scene.player.activeSelf || maze.level == null ? "no level" : cameraAnimation.startAnimation ? "camera flight"
            : cameraAnimation.isActive ? "camera moving" : $"cell ({cell.x}, {cell.z}) floor {(cell.y + 1) / 2}{on}";
        string[] lines =
        {
            $"level {maze.level?.levelName ?? "-"} | {where} | steps {points.GetSteps()} | time {points.GetLevelTime()}"
                + $" | points {info.points} | markers {info.markersAmount} | shields {info.shieldsAmount}",
            $"shield {(Singleton<ShieldController>.Instance.IsShieldActive() ? "on" : "off")}"
                + $" | compass {(compass.compassView.gameObject.activeSelf ? "arrow " + compass.compassView.arrow.eulerAngles.z.ToString("0") : "off")}"
                + $" (cooldown {compass.CooldownTimeRemaining():0}s)"
                + $" | enemy {(enemy == null ? "none" : scene.player.transform.parent == enemy.transform ? "carrying you" : "coming at " + Cell(enemy.transform.position))}",
        };
        CompletionMenu completion = scene.completionMenu.GetComponent<CompletionMenu>();
        // The collectible line is hidden by CompletionMenu.SetCollectible for a level without one.
        Text[] texts = { completion.levelText, completion.stepsText, completion.timeText, completion.collectibleText, scene.collectiblePopup.GetComponent<Text>() };
        // A text counts only while active in the hierarchy, so the completion texts appear only
        // while their menu is shown. The "menu:" line is added only when at least one text is
        // visible.
        string menus = string.Join(" / ", texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.text));
        return string.Join("\n", lines) + (menus == "" ? "" : "\nmenu: " + menus);
    }

    /// <summary>
    /// The player's floor in the rows of the level file: # wall, P player, E enemy, F finish,
    /// U lift, D trapdoor (O once broken), C collectible, m marker.
    /// </summary>
    public static string Map(Scene scene)
    {
        MazeManager maze = Singleton<MazeManager>.Instance;
        Vector3 player = Cell(scene.player.transform.position);
        EnemyController enemy = UnityEngine.Object.FindObjectOfType<EnemyController>();
        CollectibleController collectible = UnityEngine.Object.FindObjectOfType<CollectibleController>();
        // Rows are counted along x 0 and columns along z 0 on the floor below the player, each
        // until the first missing key. The map thus covers a rectangle starting at cell 0.
        int y = (int)player.y, rows = 0, columns = 0;
        while (maze.GetBlockByKey($"0_{y - 1}_{rows}") != null) rows++;
        while (maze.GetBlockByKey($"{columns}_{y - 1}_0") != null) columns++;
        var map = new System.Text.StringBuilder();
        for (int z = 0; z < rows; z++)
        {
            for (int x = 0; x < columns; x++)
            {
                var here = new Vector3(x, y, z);
                Block content = maze.GetBlockByKey($"{x}_{y}_{z}");
                Block ground = maze.GetBlockByKey($"{x}_{y - 1}_{z}");
                // Earlier cases win: the player hides an enemy or collectible in the same cell. An
                // empty cell shows m when its ground block has a marker.
                map.Append(here == player ? 'P'
                    : enemy != null && Cell(enemy.transform.position) == here ? 'E'
                    : collectible != null && Cell(collectible.transform.position) == here ? 'C'
                    : content == null ? (ground.hasMarker ? 'm' : ' ')
                    : content.isFinish ? 'F' : content.isLift ? 'U'
                    : content.GetComponent<TrapdoorController>() != null ? (ground.gameObject.activeSelf ? 'D' : 'O') : '#');
            }
            map.AppendLine();
        }
        // Drops the line break after the last row.
        return map.ToString().TrimEnd();
    }
}
