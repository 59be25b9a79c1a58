using System;
using UnityEngine;

public class CompassController : Singleton<CompassController>
{
    public float compassDuration = 5f;
    public float reloadTime = 10f;
    public PathfindingClient pathfinding;
    public CompassView compassView;

    private float startTime;
    private bool compassActive;
    public Action onEnd;

    void Awake()
    {
        startTime = -reloadTime;
    }

    public bool ActivateCompass()
    {
        if (Time.time < startTime + reloadTime || compassActive)
        {
            return true;
        }
        if (Singleton<PlayerInfoModel>.Instance.playerInfo.haveCompass)
        {
            Singleton<AudioController>.Instance.PlayOneShotSound("compass");
            compassView.Show();
            startTime = Time.time;
            compassActive = true;
            Invoke("DeactivateCompass", compassDuration);
            return true;
        }
        return false;
    }

    public void DeactivateCompass()
    {
        if (onEnd != null)
            onEnd();
        compassView.Hide();
        compassActive = false;
    }

    public void ResetCooldown()
    {
        startTime = -reloadTime;
    }

    public Quaternion GetCompassRotation()
    {
        Block curBlock = Singleton<MazeManager>.Instance.GetBlockByWorldPosition(transform.position);

        Block nextBlock = pathfinding.GetNextBlock(curBlock);

        if (curBlock == null || nextBlock == null || curBlock == nextBlock)
            return Quaternion.identity;

        Vector3 targetDir = nextBlock.transform.position - curBlock.transform.position;
        return Quaternion.LookRotation(targetDir);
    }

    public float CooldownTimeRemaining()
    {
        return (Time.time >= startTime + reloadTime ? 0f : startTime + reloadTime - Time.time);
    }

    void OnDisable()
    {
        DeactivateCompass();   
    }

    void Update()
    {
#if UNITY_STANDALONE
        if (Input.GetKeyDown(KeyCode.C))
        {
            ActivateCompass();
        }
#endif
        if (compassActive)
        {
            Vector3 targDir = transform.eulerAngles - GetCompassRotation().eulerAngles;
            compassView.ShowDirection(targDir);
        }
    }
}
