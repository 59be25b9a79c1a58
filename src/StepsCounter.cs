using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Counts the player's steps: one each time they move into another maze cell under their own
/// control, that is while not paused and while their FirstPersonController is enabled.
/// </summary>
public class StepsCounter : MonoBehaviour
{
	public int steps;
	public bool paused;
	Block lastBlock;

	public void ResetSteps()
	{
		steps = 0;
	}

	void Update()
	{
		Block block = Singleton<MazeManager>.Instance.GetBlockByWorldPosition(transform.position);
		if (block != lastBlock && !paused && GetComponent<FirstPersonController>().enabled)
		{
			steps++;
		}
		lastBlock = block;
	}
}
