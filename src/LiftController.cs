/*
 * Elevator triggered by the player. Entering schedules Move after delay, and leaving before it
 * fires cancels both the pending call and the coroutine. The coroutine waits until the player is
 * no longer frozen, then locks movement, parents the player to liftBlock and tweens it to
 * goalPosition. FreePlayer undoes each step and snaps the lift back.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
public class LiftController : MonoBehaviour
{
    public float duration = 2f;
    public float delay = 0.5f;
    public Vector3 goalPosition;
    public Transform liftBlock;
    private Transform blockAbove;

    private Transform target;
    private Vector3 startPosition;


    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // The block at the destination is looked up once and cached for all later rides.
            if (blockAbove == null)
            {
                blockAbove = Singleton<MazeManager>.Instance.GetBlockByWorldPosition(goalPosition).transform;
            }
            target = col.transform;
            Invoke("Move", delay);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            target = null;
            CancelInvoke("Move");
            StopCoroutine("MoveCoroutine");
        }
    }

    private void Move()
    {
        StartCoroutine("MoveCoroutine");
    }

    private IEnumerator MoveCoroutine()
    {
        var pc = target.GetComponent<PlayerController>();

        // Waits while the first-person controller is disabled, for example while an enemy is
        // carrying the player.
        while (pc.IsFrozen())
        {
            yield return null;
        }

        Singleton<AudioController>.Instance.PlayOneShotSound("elevator");
        StopPlayer();
        startPosition = liftBlock.position;
        target.SetParent(liftBlock);
        liftBlock.DOMove(goalPosition, duration).OnComplete(FreePlayer);
    }

    private void StopPlayer()
    {
        // The destination block is hidden so the rising lift and player can pass into its space.
        blockAbove.gameObject.SetActive(false);
        target.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
        Singleton<ControlsManager>.Instance.DisableControls();
    }

    private void FreePlayer()
    {
        // The compass path is reset because the player now stands on a different block.
        Singleton<CompassController>.Instance.pathfinding.ResetPath();
        target.SetParent(null);
        // The lift returns instantly to where it started, ready for the next ride.
        liftBlock.transform.position = startPosition;
        blockAbove.gameObject.SetActive(true);
        target.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
        Singleton<ControlsManager>.Instance.ReloadControls();
    }
}
