// The scene that the engine would load from the scene file: creates and wires every object and
// field that the code reads, with the values that the engine's inspector would hold. Roots are
// built inactive and switched on at the end, so that Awake runs on wired objects as at a scene load.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class Scene
{
    /// <summary>
    /// World units per maze cell: the block template is scaled to it and Program.Cell divides
    /// positions by it.
    /// </summary>
    public const float BlockSize = 2f;
    /// <summary>
    /// Thirty frames per second of game time.
    /// </summary>
    public const float FrameSeconds = 1 / 30f;

    /// <summary>
    /// The objects Program reads for commands, status and map.
    /// </summary>
    public GameObject player, enemies, completionMenu, collectiblePopup;
    public EnemyController enemyPrefab;

    public Scene()
    {
        Engine.Reset();

        // This template, like the collectible, enemy and environment roots, is never switched on
        // below. Program's FindObjectOfType calls, which skip inactive objects, therefore find
        // only live copies.
        GameObject block = Root("Block");
        block.transform.localScale = new Vector3(BlockSize, BlockSize, BlockSize);
        block.AddComponent<Renderer>();
        block.AddComponent<BoxCollider>();
        // Half a block above the block's centre, that is on its top face, since the block is
        // scaled to 2.
        GameObject marker = Child("Marker", block, new Vector3(0, BlockSize / 2, 0));
        marker.AddComponent<Renderer>();
        // Hidden until a marker is placed on the block.
        marker.SetActive(false);
        block.AddComponent<Block>().markers = new[] { marker };

        GameObject collectible = Root("Collectible");
        // As a trigger the collectible does not block the player, and Unity reports the overlap
        // instead.
        collectible.AddComponent<BoxCollider>().isTrigger = true;
        collectible.AddComponent<CollectibleController>();

        GameObject enemy = Root("Enemy");
        // The same enemy object becomes EnemiesManager.enemyPrefab further down.
        enemyPrefab = enemy.AddComponent<EnemyController>();
        enemyPrefab.enemyAudio = enemy.AddComponent<AudioSource>();
        enemyPrefab.enemyLoopAudio = enemy.AddComponent<AudioSource>();
        enemyPrefab.appearSound = new AudioClip("enemy_appear");
        enemyPrefab.disappearSound = new AudioClip("enemy_disappear");
        enemyPrefab.movingSound = new AudioClip("enemy_moving");
        enemyPrefab.completeMovingSound = new AudioClip("enemy_complete");
        enemyPrefab.hitPlayerSound = new AudioClip("enemy_hit");
        enemyPrefab.minDist = 1f;
        enemyPrefab.rotateWhileMoving = true;
        Child("Particles", enemy, Vector3.zero).AddComponent<ParticleSystem>();

        player = Root("Player");
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<BoxCollider>();
        // The MainCamera tag makes Unity's Camera.main find this camera. The same object goes to
        // GameManager.firstPersonCharacter.
        GameObject view = Child("FirstPersonCharacter", player, Vector3.zero);
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        // Both image effects start off.
        view.AddComponent<ScreenOverlay>().enabled = false;
        BlurOptimized blur = view.AddComponent<BlurOptimized>();
        blur.enabled = false;
        // Inactive until the shield is shown.
        GameObject shield = Child("Shield", player, Vector3.zero);
        shield.SetActive(false);
        CameraAnimation cameraAnimation = player.AddComponent<CameraAnimation>();
        cameraAnimation.animtaionDuration = 6f;
        cameraAnimation.speed = 1.5f;
        player.AddComponent<FirstPersonController>();
        player.AddComponent<PlayerController>().blurEffect = blur;
        StepsCounter stepsCounter = player.AddComponent<StepsCounter>();
        ShieldController shieldController = player.AddComponent<ShieldController>();
        shieldController.shield = shield;
        shieldController.poweredOnSound = new AudioClip("shield");
        CompassController compass = player.AddComponent<CompassController>();
        player.AddComponent<MarkerController>();
        // The compass's PathfindingClient sits on the player beside it.
        compass.pathfinding = player.AddComponent<PathfindingClient>();

        GameObject ui = Root("UI");
        GameMenu gameMenu = Child("GameMenu", ui, Vector3.zero).AddComponent<GameMenu>();
        // The chained assignment gives GameMenu and Scene the same popup object.
        collectiblePopup = gameMenu.collectiblePopup = Label("CollectiblePopup", gameMenu.gameObject, "Collectible found!").gameObject;
        collectiblePopup.SetActive(false);
        completionMenu = Child("CompletionMenu", ui, Vector3.zero);
        CompletionMenu completion = completionMenu.AddComponent<CompletionMenu>();
        completion.levelText = Label("Level", completionMenu, "");
        completion.stepsText = Label("Steps", completionMenu, "");
        completion.timeText = Label("Time", completionMenu, "");
        completion.collectibleText = Label("Collectible", completionMenu, "");
        // Deactivated after its labels are added, so the labels stay active themselves but are
        // hidden in the hierarchy until the menu is shown.
        completionMenu.SetActive(false);
        GameObject compassView = Child("CompassView", ui, Vector3.zero);
        compass.compassView = compassView.AddComponent<CompassView>();
        compass.compassView.arrow = Child("Arrow", compassView, Vector3.zero).transform;
        compassView.SetActive(false);

        GameObject light = Root("Light");
        light.AddComponent<ParticleFlickLight>().partivleFlick = light.AddComponent<Light>();

        // Made directly rather than through Root, so it is active from the start and has no
        // parent.
        GameObject cameraTarget = new GameObject("CameraTarget");

        GameObject game = Root("Game");
        MazeManager maze = game.AddComponent<MazeManager>();
        maze.block = block;
        maze.collectible = collectible;
        maze.player = player;
        maze.finishSound = new AudioClip("finish");
        maze.targetCameraPoint = cameraTarget.transform;
        // Each environment is built inactive by Root and is not in the list switched on at the
        // end.
        maze.packEnviroment = new[] { Environment("Forest"), Environment("Desert") };
        game.AddComponent<Purchaser>();
        GameManager gameManager = game.AddComponent<GameManager>();
        gameManager.gameMenu = gameMenu;
        gameManager.firstPersonCharacter = view;
        PointsManager points = game.AddComponent<PointsManager>();
        points.gameMenu = gameMenu;
        points.completionMenu = completion;
        points.stepsCounter = stepsCounter;
        AudioController audio = game.AddComponent<AudioController>();
        // One clip per name, in this order.
        audio.clips = new[] { "bg_menu", "bg_game", "camera_anim", "camera_zoom", "collectible", "compass", "marker", "elevator", "trapdoor_step", "trapdoor" }
            .Select(n => new AudioClip(n)).ToArray();
        audio.mainAudio = game.AddComponent<AudioSource>();
        audio.bgAudio = game.AddComponent<AudioSource>();
        audio.shieldAudio = game.AddComponent<AudioSource>();
        ControlsManager controls = game.AddComponent<ControlsManager>();
        controls.leftCameraArea = Child("LeftCameraArea", ui, Vector3.zero).AddComponent<ETCButton>();
        controls.rightCameraArea = Child("RightCameraArea", ui, Vector3.zero).AddComponent<ETCButton>();
        controls.forwardArea = Child("ForwardArea", ui, Vector3.zero).AddComponent<ETCButton>();
        controls.leftJoystick = Child("LeftJoystick", ui, Vector3.zero).AddComponent<ETCJoystick>();
        controls.rightJoystick = Child("RightJoystick", ui, Vector3.zero).AddComponent<ETCJoystick>();

        // Pack 2 onwards has the enemy; pack 1 has none.
        enemies = Root("Enemies");
        EnemiesManager enemiesManager = enemies.AddComponent<EnemiesManager>();
        enemiesManager.enemyPrefab = enemy;
        enemiesManager.player = player.transform;
        enemiesManager.mazeManager = maze;
        enemiesManager.startFromPack = 2;
        enemiesManager.startFromLevel = 1;

        // Only these five roots are switched on, in this order. Every other root made with Root
        // stays inactive.
        foreach (GameObject root in new[] { ui, light, player, game, enemies })
            root.SetActive(true);
    }

    /// <summary>The surroundings of a pack: the camera flies over the maze and ends high above it.</summary>
    static PackEnviroment Environment(string packName)
    {
        GameObject root = Root("Environment " + packName);
        EnvironmentController environment = root.AddComponent<EnvironmentController>();
        // Four points named CameraPoint0 to CameraPoint3. Three corners of a square 60 units wide
        // at height 80, then the point 110 up over the centre.
        environment.cameraPath = new[] { new Vector3(-30, 80, -30), new Vector3(30, 80, -30), new Vector3(30, 80, 30), new Vector3(0, 110, 0) }
            .Select((p, i) => Child("CameraPoint" + i, root, p).transform).ToArray();
        environment.forceField = Child("ForceField", root, Vector3.zero).transform;
        // A single cloud layer 40 units up.
        environment.clouds = new[] { Child("Clouds", root, new Vector3(0, 40, 0)).transform };
        environment.forceFieldStartPosition = Child("ForceFieldStart", root, new Vector3(0, -20, 0)).transform;
        return new PackEnviroment { packName = packName, skybox = new Material { name = packName + " sky" }, enviromentPrefab = root };
    }

    static GameObject Root(string name)
    {
        // New objects start inactive so their components can be wired before any Awake runs.
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(string name, GameObject parent, Vector3 offset)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // Set after parenting, this is a world position. The offset is therefore added in world
        // units, whatever the parent's scale: a marker under a block at the origin lands at (0, 1,
        // 0).
        go.transform.position = parent.transform.position + offset;
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        // The text is set right after the component is added.
        Text label = Child(name, parent, Vector3.zero).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
