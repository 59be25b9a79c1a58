/*
 * Drives the camera through an intro fly-through and through pause transitions. Init turns the
 * given points into a Catmull-Rom path, plays it while the first-person controller is disabled,
 * and keeps the camera facing the centre point. When the path ends or a key skips it, the camera
 * tweens back to the player and EnemiesManager is launched. Pause saves the player's spot and
 * glides to the observe point, which is the last path point. UnPause tweens back and re-enables
 * the controller on arrival.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class CameraAnimation : Singleton<CameraAnimation>
{
    public float animtaionDuration;
    public float speed;
    public Transform lookAtPoint;
    private Transform observerPoint;
    private Tweener tweener;
    private Tweener moveTweener;

    private Vector3 startPosition;
    private Vector3 currentPlayerPosition;
    private Quaternion currentPlayerRotation;
    private Quaternion startRotation;

    public bool startAnimation;
    public bool isActive;
    private FirstPersonController fps;

    private List<Vector3> path = new List<Vector3>();

    public void Init(Transform[] points, Transform centerPoint, Vector3 playerStartPosition)
    {
        SetPath(points);
        // Snaps to the first point so the path starts without a jump.
        transform.position = points[0].position;
        lookAtPoint = centerPoint;
        AnimatePath();
        fps = GetComponentInChildren<FirstPersonController>();
        fps.enabled = false;
        startRotation = fps.transform.rotation;
        // Only the cached rotation survives here, because the next line overwrites the cached
        // position with playerStartPosition.
        CachePlayerPosition();
        currentPlayerPosition = playerStartPosition;
        SetObservePoint(points[points.Length - 1]);
        startPosition = playerStartPosition;
    }

    public void SetPath(Transform[] points)
    {
        path = points.Select(x => x.position).ToList();
    }
    public void SetFinalePos(Vector3 pos)
    {
        // Only affects a later AnimatePath call, because AnimatePath copies the path with ToArray.
        path.Add(pos);
    }

    public void AnimatePath()
    {
        Singleton<AudioController>.Instance.PlaySound("camera_anim");
        startAnimation = true;
        isActive = true;
        // OnComplete hands control to FinishBeginingAnimation, which returns the camera to the
        // player and launches the enemies.
        tweener = transform.DOPath(path.ToArray(), animtaionDuration, PathType.CatmullRom, PathMode.Full3D).OnUpdate(LookAtPoint).OnComplete(FinishBeginingAnimation);
    }

    public void StopAnimation()
    {
        Singleton<AudioController>.Instance.StopSound();
        startAnimation = false;
        // Kill(true) completes the tween before killing it, so skipping still fires
        // FinishBeginingAnimation.
        if (!tweener.IsComplete())
            tweener.Kill(true);
    }

    public void SetObservePoint(Transform point)
    {
        observerPoint = point;
    }

    public void MoveCameraToObservePoint()
    {
        // Records where the camera stands now so MoveCameraToPlayerPosition can return there.
        currentPlayerPosition = transform.position;
        moveTweener.Kill();
        // SetUpdate(true) runs the tween on unscaled time, so it keeps moving while Time.timeScale
        // is zero.
        moveTweener = transform.DOMove(observerPoint.position, speed).OnUpdate(LookAtPoint).SetUpdate(true);
    }

    public void MoveCameraToPlayerPosition()
    {
        Singleton<AudioController>.Instance.PlayOneShotSound("camera_zoom");
        moveTweener.Kill();
        moveTweener = transform.DOMove(currentPlayerPosition, speed).OnComplete(ActivatePlayer).SetUpdate(true);
    }

    public void Pause()
    {
        isActive = true;
        CachePlayerPosition();
        fps.enabled = false;
        // If a move was still running, the player spot falls back to startPosition instead of a
        // point halfway along the move.
        if (moveTweener.IsPlaying())
        {
            moveTweener.Kill();
            transform.position = startPosition;
            currentPlayerPosition = startPosition;
            currentPlayerRotation = startRotation;
        }
        MoveCameraToObservePoint();
    }

    public void UnPause()
    {
        // Ends the intro path first if it is still running, before heading back to the player.
        StopAnimation();
        MoveCameraToPlayerPosition();
    }

    public void ResetPause()
    {
        moveTweener.Kill();
    }

    public void ActivatePlayer()
    {
        fps.enabled = true;
        isActive = false;
    }

    public void FinishBeginingAnimation()
    {
        MoveCameraToPlayerPosition();
        Singleton<EnemiesManager>.Instance.Launch();
    }

    private void CachePlayerPosition()
    {
        currentPlayerRotation = fps.transform.rotation;
        currentPlayerPosition = fps.transform.position;
    }

    void LookAtPoint()
    {
        transform.LookAt(lookAtPoint);
    }

    void Update()
    {
        // Pressing any key during the intro skips it.
        if (startAnimation && Input.anyKeyDown)
            StopAnimation();
    }
}
