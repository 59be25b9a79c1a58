/*
 * Enemy that chases a target and, on reaching it, either spends its shield or carries the player
 * away. InitEnemy must run first: it sets the target, goal and callback, adds a PathfindingClient
 * and schedules the camera effect. After the start delay, Update steers straight at the target
 * each frame until the target is within minDist, lifetime runs out, or line of sight is lost.
 * Capture is tracked only through the target being parented to this enemy. While captured, the
 * enemy tweens along a path to goalPosition and then releases the player. onDisappear is called at
 * most once, because every path that calls it clears it afterwards.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;

public class EnemyController : MonoBehaviour
{
    public float lifetime = 5f;
    public float delay = 1f;
    public float minDist = 3f;
    public float rotationDuration = 1f;
    public float speed = 10f;
    public Vector2 randomRotationSpeed = new Vector2(0.5f, 1f);
    public Transform target;
    public Vector3 goalPosition;

    public AudioClip appearSound;
    public AudioClip disappearSound;
    public AudioClip movingSound;
    public AudioClip completeMovingSound;
    public AudioClip hitPlayerSound;
    public float movingPlayerDuration = 3f;
    public Action onDisappear;
    public bool rotateWhileMoving;
    public float followTime = 2;

    private float startTime;
    public AudioSource enemyAudio;
    public AudioSource enemyLoopAudio;
    private float startDistanceToPlayer;
    private PathfindingClient pathClient;
    private float defaultVolume;

    /// <summary>
    /// startTime includes the delay, so Update does not follow for the first delay seconds and
    /// lifetime is counted from then.
    /// </summary>
    public void InitEnemy(Transform target, Vector3 goalPosition, Action onDisappear)
    {
        this.target = target;
        startTime = Time.time + delay;
        this.goalPosition = goalPosition;
        Invoke("EnableCameraEffect", 0.5f);
        this.onDisappear = onDisappear;
        this.pathClient = gameObject.AddComponent<PathfindingClient>();
        this.defaultVolume = Singleton<AudioController>.Instance.Volume();
    }

    void DisableCameraEffect()
    {
        GameManager.Instance.firstPersonCharacter.GetComponent<ScreenOverlay>().enabled = false;
    }

    void EnableCameraEffect()
    {
        PlayLoopSound(appearSound);
        GameManager.Instance.firstPersonCharacter.GetComponent<ScreenOverlay>().enabled = true;
        Invoke("DisableCameraEffect", 0.5f);
        startDistanceToPlayer = Vector3.Distance(transform.position, target.position);
        // Speed is set so a still target would be reached in followTime seconds; for example, 20
        // units away with followTime 2 gives a speed of 10 units per second.
        speed = startDistanceToPlayer / followTime;
        GameManager.Instance.firstPersonCharacter.GetComponent<Camera>().DOShakeRotation(1f, 10f, 10, 10f);
    }

    /// <summary>
    /// Moves speed * deltaTime towards the target each frame, so the gap closes at a steady speed.
    /// </summary>
    void FollowTarget()
    {
        if (TargetCaptured())
            return;

        // With delay 1 and lifetime 5, the enemy gives up 6 seconds after InitEnemy if it has not
        // captured anything.
        if (Time.time > startTime + lifetime)
        {
            Disappear();
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        var curDistance = Vector3.Distance(transform.position, target.position);

        if (curDistance < minDist)
        {
            OnCaptureTarget();
        }
    }

    void OnCaptureTarget()
    {
        FadeLoopSound();
        var shield = target.GetComponent<ShieldController>();
        // An active shield absorbs the capture: the shield is used up and the enemy vanishes
        // without touching the player.
        if (shield.IsShieldActive())
        {
            shield.Deactivate();
            Disappear();
            return;
        }
        Singleton<ControlsManager>.Instance.DisableControls();
        // Parenting the player is what makes TargetCaptured true, and it makes the player ride
        // along with this transform's path tween.
        target.SetParent(transform);
        target.GetComponent<PlayerController>().FreezePlayer();
        if (rotateWhileMoving)
        {
            var curRotationDuration = UnityEngine.Random.Range(randomRotationSpeed.x, randomRotationSpeed.y);
            // Each incremental loop adds another 180 degrees around Y, so the player keeps
            // spinning until PlayerController.ReleasePlayer kills the player's tweens.
            target.DORotate(target.eulerAngles + new Vector3(0, 180, 0), curRotationDuration).SetEase(Ease.Linear).SetLoops(1000, LoopType.Incremental);
        }

        MovingPlayerToGoalRandomPosition();
        Singleton<AudioController>.Instance.PlaySound(movingSound);
    }

    private void MovingPlayerToGoalRandomPosition()
    {
        Vector3[] path = pathClient.GetVector3Path(transform.position, goalPosition);

        // A null or empty path, or a DOPath call that throws, falls back to a straight move; both
        // routes end in Disappear.
        if(path != null && path.Length > 0)
        {
            try
            {
                transform.DOPath(path, movingPlayerDuration).OnComplete(Disappear);
            }catch(Exception)
            {
                transform.DOMove(goalPosition, movingPlayerDuration).OnComplete(Disappear);
            }
        }
        else
        {
            transform.DOMove(goalPosition, movingPlayerDuration).OnComplete(Disappear);
        }
        
    }

    void Update()
    {
        // A free target hidden behind geometry ends the chase at once, and the callback still runs
        // before destruction.
        if (!TargetCaptured() && !TargetVisible())
        {
            if (onDisappear != null)
                onDisappear();
            onDisappear = null;
            Destroy(gameObject);
        }
        if (!target)
            return;
        if (startTime > Time.time)
            return;

        FollowTarget();
    }

    public void Disappear()
    {
        // Kills this transform's running tweens, so the carry movement stops where it is.
        transform.DOKill();
        // The player is unparented before Destroy, because destroying this object would also
        // destroy its children.
        if (TargetCaptured())
        {
            ReleasePlayer();
        }
        FadeLoopSound();
        if (onDisappear != null)
            onDisappear();
        onDisappear = null;
        enabled = false;
        target = null;
        GetComponentInChildren<ParticleSystem>().Stop();
        Destroy(gameObject);
    }

    public void ReleasePlayer()
    {
        if (!TargetCaptured())
            return;
        FadeLoopSound();

        target.GetComponent<PlayerController>().ReleasePlayer();
        Camera.main.GetComponent<BlurOptimized>().enabled = false;
        Singleton<ControlsManager>.Instance.ReloadControls();
    }

    private System.Collections.IEnumerator DestroyCoroutine()
    {
        while (enemyLoopAudio.isPlaying)
        {
            yield return null;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Capture is inferred purely from the hierarchy, so anything that unparents the player ends
    /// the captured state.
    /// </summary>
    private bool TargetCaptured()
    {
        return (target.parent == transform);
    }

    /// <summary>
    /// The linecast ignores only the Player layer, so a hit on any other collider between enemy and
    /// target means the target is not visible.
    /// </summary>
    private bool TargetVisible()
    {
        RaycastHit hit;
        int layerMask = 1 << LayerMask.NameToLayer("Player");
        layerMask = ~layerMask;
        if (target == null)
            return false;
        if (Physics.Linecast(transform.position, target.position, out hit, layerMask))
        { 
            return false;
        }
        return true;
    }

    /// <summary>
    /// Controls and the overlay are restored here however the enemy ends, whether by Disappear or
    /// by losing sight.
    /// </summary>
    void OnDestroy()
    {
        Singleton<ControlsManager>.Instance.ReloadControls();
        DisableCameraEffect();
    }

    private void PlayOneShotSound(AudioClip clip)
    {
        enemyAudio.volume = defaultVolume;
        enemyAudio.clip = clip;
        enemyAudio.loop = false;
        enemyAudio.Play();
    }

    /// <summary>
    /// The loop starts silent and fades up to the volume captured at init over 0.1 seconds, which
    /// avoids an abrupt start.
    /// </summary>
    private void PlayLoopSound(AudioClip clip)
    {
        enemyLoopAudio.volume = 0;
        enemyLoopAudio.clip = clip;
        enemyLoopAudio.loop = true;
        enemyLoopAudio.Play();
        enemyLoopAudio.DOFade(defaultVolume, 0.1f);
    }

    /// <summary>
    /// The fade takes half a second; the clip stops only when the fade completes.
    /// </summary>
    private void FadeLoopSound()
    {
        enemyLoopAudio.DOFade(0, 0.5f).OnComplete(StopLoopSound);
    }

    private void StopLoopSound()
    {
        enemyLoopAudio.Stop();
    }

}
