/*
 * Trapdoor over a block. When the player steps on it, the block greys, the camera shakes and
 * BreakBlock runs after delay; leaving first cancels the break and restores the colour. A broken
 * block is hidden, with its trigger off, for repairTime seconds and then restored.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using DG.Tweening;

public class TrapdoorController : MonoBehaviour
{

    public Block trapBlock;
    public float delay = 1f;
    public float repairTime = 2f;
    private Color baseTrapColor;

    public Action<Vector3> onDestroy;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Singleton<AudioController>.Instance.PlayOneShotSound("trapdoor_step");
            // The colour is saved before greying so RepairBlock can restore it.
            baseTrapColor = trapBlock.GetComponent<Renderer>().material.color;
            trapBlock.GetComponent<Renderer>().material.color = Color.gray;
            Camera.main.DOShakeRotation(1f, 5f, 10, 5f);
            Invoke("BreakBlock", delay);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            CancelInvoke("BreakBlock");
            RepairBlock();
        }
    }

    private void BreakBlock()
    {
        Singleton<AudioController>.Instance.PlayOneShotSound("trapdoor");
        Singleton<CompassController>.Instance.pathfinding.ResetPath();
        if(onDestroy != null)
            onDestroy(trapBlock.normolizedPosition);
        // Clearing the callback means onDestroy fires for the first break only, not for later
        // ones.
        onDestroy = null;
        // With the trigger off, the player cannot re-arm the trapdoor until RepairBlock turns it
        // back on.
        GetComponent<Collider>().enabled = false;
        trapBlock.gameObject.SetActive(false);
        Invoke("RepairBlock", repairTime);
    }

    private void RepairBlock()
    {
        trapBlock.gameObject.SetActive(true);
        trapBlock.GetComponent<Renderer>().material.color = baseTrapColor;
        GetComponent<Collider>().enabled = true;
    }
}
