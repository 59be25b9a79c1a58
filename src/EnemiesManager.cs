/*
 * Spawns at most one enemy into the maze once the current level reaches the configured pack and
 * level thresholds. Spawns are delayed through Invoke, and the enemy field is what keeps a second
 * one from being created. When the enemy reports that it disappeared, the next spawn is scheduled
 * after period seconds.
 */
using UnityEngine;

public class EnemiesManager : Singleton<EnemiesManager>
{
	public GameObject enemyPrefab;
	public Transform player;
	public MazeManager mazeManager;
	public int startFromLevel;
	public int startFromPack;
	private EnemyController enemy;
	public float period = 5;
	public float startDelay = 2;
	public float delay = 2;

	public void Launch() {
		// Element 0 is compared with the pack threshold and element 1 with the level threshold;
		// both must be met.
		int[] numbers = Singleton<LevelsModel>.Instance.GetPackAndLevelFromLevelName(Singleton<MazeManager>.Instance.currentLevelName);
		if(numbers[1] >= startFromLevel && numbers[0] >= startFromPack) {
			Invoke("CreateEnemy", startDelay);
		}
	}

	public void CreateEnemy() {
		int[] numbers = Singleton<LevelsModel>.Instance.GetPackAndLevelFromLevelName(Singleton<MazeManager>.Instance.currentLevelName);
		if(numbers[1] < startFromLevel && numbers[0] < startFromPack) {
			return;
		}
		if(enemy != null) {
			return;
		}
		Vector3 enemyPosition = mazeManager.GetNearestPosition(player.position);
		// A zero vector is taken to mean no position was found, so the spawn is retried after
		// delay seconds.
		if(enemyPosition == Vector3.zero) {
			Invoke("CreateEnemy", delay);
			return;
		}

		GameObject enemyObj = Instantiate(enemyPrefab, enemyPosition, Quaternion.identity);
		enemy = enemyObj.GetComponent<EnemyController>();
		enemy.transform.SetParent(Singleton<MazeManager>.Instance.mazeHolder);
		enemy.InitEnemy(player, mazeManager.GetRandomPosition(player.position), OnEnemyDisappear);
	}

	public void DestroyEnemy() {
		CancelInvoke("CreateEnemy");
		if(enemy == null) {
			return;
		}
		// The callback is cleared before Disappear so this removal does not schedule a new spawn
		// through OnEnemyDisappear.
		enemy.onDisappear = null;
		enemy.Disappear();
		Destroy(enemy);
	}

	void OnEnemyDisappear() {
		Invoke("CreateEnemy", period);
	}
}
