/*
 * Scene-level controller exposed through the static Instance. On Awake it initializes the Facebook
 * SDK and takes the MazeManager and Purchaser from its own GameObject. Starting, restarting and
 * closing a level each reset the points, enemy and marker singletons around a maze setup, restart
 * or teardown.
 */
using Facebook.Unity;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Assigned only in Awake, so it stays null until this object has awoken.
	/// </summary>
	public static GameManager Instance;
	public MazeManager mazeManager;
	public GameMenu gameMenu;
	public GameObject firstPersonCharacter;

	[HideInInspector]
	public Purchaser purchaser { get; private set; }

	void Awake() {
		FB.Init(null, null, null); 

		Instance = this;
		mazeManager = GetComponent<MazeManager>();
		purchaser = GetComponent<Purchaser>();
	}

	/// <summary>
	/// Destroys any leftover enemy before reactivating the enemies manager, then restores markers.
	/// Unlike RestartGame, it does not reset the step counter.
	/// </summary>
	public void InitGame(Level level) {
		Debug.Log("Setup level: " + level.levelNumber + " " + level.packNumber);
		mazeManager.SetupMaze(level);
		Singleton<PointsManager>.Instance.Init();
		Singleton<PointsManager>.Instance.ResetTimer();
		Singleton<EnemiesManager>.Instance.DestroyEnemy();
		Singleton<EnemiesManager>.Instance.gameObject.SetActive(true);
		Singleton<MarkerController>.Instance.RestoreMarkers();
	}

	public void RestartGame() {
		Singleton<PointsManager>.Instance.Init();
		Singleton<PointsManager>.Instance.ResetTimer();
		Singleton<StepsCounter>.Instance.ResetSteps();
		mazeManager.RestartMaze();
		// The enemies manager is deactivated before its enemy is destroyed, so after a restart no
		// enemy exists and the manager stays inactive.
		Singleton<EnemiesManager>.Instance.gameObject.SetActive(false);
		Singleton<EnemiesManager>.Instance.DestroyEnemy();
		Singleton<MarkerController>.Instance.RestoreMarkers();
	}

	public void LaunchLatestLevel() {
		Level currentLevel = Singleton<LevelsModel>.Instance.GetCurrentLevel();
		InitGame(currentLevel);
	}

	/// <summary>
	/// Returns false and leaves the current level running when the model has no level after the
	/// given one.
	/// </summary>
	public bool LaunchNextLevelFromLevel(Level level) {
		Level nextLevel = Singleton<LevelsModel>.Instance.GetNextLevelFromLevel(level);
		if(nextLevel == null) {
			return false;
		}
		InitGame(nextLevel);
		return true;
	}

	public void CloseLevel() {
		Singleton<EnemiesManager>.Instance.DestroyEnemy();
		Singleton<EnemiesManager>.Instance.gameObject.SetActive(false);
		mazeManager.DestroyMaze();
	}

	public void OpenWebsite() {
		Application.OpenURL("http://mazestudio.example/");
	}

	void Update() {
		// The Q key ends the current maze immediately.
		if(Input.GetKeyDown(KeyCode.Q)) {
			mazeManager.FinishMaze();
		}
	}
}
