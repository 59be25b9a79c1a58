/*
 * Timed shield. Activation spends one shield from PlayerInfoModel, shows the shield object and
 * schedules Expire after actionTime seconds. Expire and Deactivate both stop the sound and switch
 * the shield off.
 */
using UnityEngine;

public class ShieldController : Singleton<ShieldController>
{
    public GameObject shield;
    public float actionTime = 30f;
    public AudioClip poweredOnSound;
    private bool activated;

    public bool ActivateShield()
    {
        // Activating while already active reports success without spending another shield.
        if (activated)
            return true;
        if (!Singleton<PlayerInfoModel>.Instance.UseShield())
        {
            Debug.Log("Not Enough shields");
            return false;
        }
        Singleton<AudioController>.Instance.PlayShieldSound(poweredOnSound);
        activated = true;
        Invoke("Expire", actionTime);
        shield.SetActive(true);
        return true;
    }

    public void PoweredOffShield()
    {
        if (!activated)
            return;
        // Cancelling the pending Expire keeps an old timer from cutting short a later activation.
        CancelInvoke("Expire");
        activated = false;
        shield.SetActive(false);
    }

    public bool IsShieldActive()
    {
        return activated;
    }

    public void Expire()
    {
        Singleton<AudioController>.Instance.StopShieldSound();
        PoweredOffShield();
    }

    public void Deactivate()
    {
        Singleton<AudioController>.Instance.StopShieldSound();
        PoweredOffShield();
    }

}
