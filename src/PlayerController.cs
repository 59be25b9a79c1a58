/*
 * Freezes and releases the first-person player. Freezing pauses step counting, enables blur and
 * disables the FirstPersonController; releasing reverses this and also unparents the player and
 * kills its tweens.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;

public class PlayerController : MonoBehaviour
{
    public BlurOptimized blurEffect;


    public void FreezePlayer()
    {
        StepsCounter sc = gameObject.GetComponent<StepsCounter>();
        sc.paused = true;
        blurEffect.enabled = true;
        transform.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
    }

    public void ReleasePlayer()
    {
        StepsCounter sc = gameObject.GetComponent<StepsCounter>();
        sc.paused = false;
        // Stops any tween on the player, such as the spin started when an enemy captures them.
        transform.DOKill();
        transform.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
        transform.SetParent(null);
        blurEffect.enabled = false;
    }

    /// <summary>
    /// Any code that disables the FirstPersonController, the lift included, also makes the player
    /// count as frozen.
    /// </summary>
    public bool IsFrozen()
    {
        return !GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled;
    }

}
