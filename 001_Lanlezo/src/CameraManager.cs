/*
 * Runs short camera sequences by disabling the Cinemachine main virtual camera, enabling another,
 * and re-enabling the main one after a timed wait or an external signal. During a sequence
 * _controlLocked is set, and the navigation and queued free-camera sequences also hide the
 * UIManager money and indicator UI, then show it again after a pause scaled by
 * GameStatus.TweenFactor. Opening cameras and free cameras are each used in order through an index
 * that advances after a shot but stops at the last entry. Queued DirectCamera targets are handled
 * one per TriggerFreeCamQueue call, front first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using DG.Tweening;
using System;

/// <summary>
/// Unity runs this script's event methods before scripts at the default order of 0.
/// </summary>
[DefaultExecutionOrder(-1)]
public class CameraManager : Singleton<CameraManager>
{
    [SerializeField] private Camera _cam;
    [SerializeField] private CinemachineVirtualCamera _mainCam;
    [SerializeField] private CinemachineVirtualCamera[] _openGameCams;
    private int _openCamIndex;
    private List<Transform> _toBeUnlocked;

    #region OpenCam Delay Time
    private const float OPEN_CAM_DELAY = 0.5f;
    private const float OPEN_CAM_INTERVAL = 1.25f;
    #endregion

    private bool _firstSpawnCamTrigger;
    private bool _isFocusingUpgradeView;
    [SerializeField] private CinemachineVirtualCamera _firstNurseCam;
    private bool _firstNurseCamTrigger;
    private bool _controlLocked;

    [SerializeField] private CinemachineVirtualCamera[] _freeCams;
    [SerializeField] private int _freeCamIndex;
    private bool _isFreeCamActive;
    [SerializeField] private List<DirectCamera> _camQueue;
    [SerializeField] private CinemachineVirtualCamera _zoneCam;
    /// <summary>
    /// Gets the UnlockCameraDirect of each queued target when its shot reaches it; this class adds
    /// entries but never removes them.
    /// </summary>
    public List<UnlockCameraDirect> _nextUnlocks;

    public Camera Cam { get => _cam; }
    public List<Transform> ToBeUnlocked { get => _toBeUnlocked; }

    public bool ControlLocked
    {
        set
        {
            _controlLocked = value;
        }
    }
    public bool IsFreeCamActive { get => _isFreeCamActive; }

    public void TriggerOpenGameCam()
    {
        StartCoroutine(NaviCam(OPEN_CAM_DELAY, OPEN_CAM_INTERVAL));
    }

    public void TriggerNaviCam(float delay, float interval, Action endCallback = null)
    {
        if (_isFreeCamActive) _isFreeCamActive = false;
        UIManager.Instance.SetMoneyIndicatorVisibility(false);
        UIManager.Instance.ShowIndicators(false);
        StartCoroutine(NaviCam(delay, interval, endCallback));
    }

    private IEnumerator NaviCam(float delay, float interval, Action endCallback = null)
    {
        _controlLocked = true;
        _mainCam.enabled = false;
        _openGameCams[_openCamIndex].enabled = true;
        yield return new WaitForSeconds(delay);
        // Only a target that has an UnlockZoneAnimControl plays its appear animation, and it does
        // so after the delay, while the camera is on it.
        if (_openGameCams[_openCamIndex].Follow.GetComponent<UnlockZoneAnimControl>())
        {
            _openGameCams[_openCamIndex].Follow.GetComponent<UnlockZoneAnimControl>().Appear();
        }
        yield return new WaitForSeconds(interval);
        _openGameCams[_openCamIndex].enabled = false;
        // The index stops at the last camera: with three cameras, successive runs show 0, 1, 2, 2
        // and so on.
        if(_openCamIndex < _openGameCams.Length - 1) _openCamIndex++;
        _mainCam.enabled = true;
        // Waits 1.5 s times GameStatus.TweenFactor, for example 0.6 s at a factor of 0.4, before
        // restoring the UI and unlocking control.
        yield return new WaitForSeconds(1.5f * GameStatus.TweenFactor);
        UIManager.Instance.SetMoneyIndicatorVisibility(true);
        UIManager.Instance.ShowIndicators(true);
        _controlLocked = false;
        endCallback?.Invoke();
    }

    public void TriggerFirstSpawnDelayCam(Transform follow, float delay, float duration, Action callback = null)
    {
        if (_isFreeCamActive) _isFreeCamActive = false;
        StartCoroutine(DelayCam(follow, delay, duration, callback));
    }

    IEnumerator DelayCam(Transform follow, float delay, float duration, Action callback = null)
    {
        // Waits one frame before taking over the camera.
        yield return null;
        _controlLocked = true;
        _mainCam.enabled = false;
        _firstNurseCam.enabled = true;

        yield return new WaitForSeconds(delay);

        // Follow is assigned only after the delay, so during the delay the nurse camera keeps its
        // previous target.
        _firstNurseCam.Follow = follow;

        if (follow.GetComponent<UnlockZoneAnimControl>())
        {
            follow.GetComponent<UnlockZoneAnimControl>().Appear();
        }

        yield return new WaitForSeconds(duration);

        _firstNurseCam.enabled = false;
        _mainCam.enabled = true;
        _controlLocked = false;
        callback?.Invoke();
    }

    public void TriggerFirstSpawnERCam(Transform follow, Action nextAction = null, bool isUpgrade = false)
    {
        if (_isFreeCamActive) _isFreeCamActive = false;
        StartCoroutine(FirstSpawnERCam(follow, nextAction, isUpgrade));
    }

    private IEnumerator FirstSpawnERCam(Transform follow, Action nextAction, bool isUpgrade)
    {
        _controlLocked = true;
        _firstSpawnCamTrigger = true;
        _isFocusingUpgradeView = isUpgrade;

        // Uses the current free camera without advancing _freeCamIndex, so the next queued
        // free-camera shot reuses it with a new Follow.
        CinemachineVirtualCamera cam = GetNextFreeCam();
        cam.Follow = follow;
        _mainCam.enabled = false;
        cam.enabled = true;

        // Holds until TurnOffFirstSpawnCam clears the flag; without that call the main camera
        // stays disabled and control stays locked.
        yield return new WaitUntil(() => !_firstSpawnCamTrigger);

        cam.enabled = false;
        _mainCam.enabled = true;
        _isFocusingUpgradeView = false;
        _controlLocked = false;
        nextAction?.Invoke();
    }

    public void TurnOffFirstSpawnCam()
    {
        _firstSpawnCamTrigger = false;
    }

    public void TriggerFirstNurseCam()
    {
        StartCoroutine(FirstNurseCam());
    }

    private IEnumerator FirstNurseCam()
    {
        _controlLocked = true;
        _firstNurseCamTrigger = true;
        _mainCam.enabled = false;
        _firstNurseCam.enabled = true;

        // Waits for TurnOffFirstNurseCam in the same way.
        yield return new WaitUntil(() => !_firstNurseCamTrigger);

        _firstNurseCam.enabled = false;
        _mainCam.enabled = true;
        _controlLocked = false;
    }

    public void TurnOffFirstNurseCam()
    {
        _firstNurseCamTrigger = false;
    }

    private CinemachineVirtualCamera GetNextFreeCam()
    {
        return _freeCams[_freeCamIndex];
    }

    public void AddFreeCamQueue(DirectCamera nextCam)
    {
        // When the queue is empty, the flag is cleared before the new entry is added, so a fresh
        // queue starts with free-cam inactive.
        if (_camQueue.Count <= 0) _isFreeCamActive = false;
        _camQueue.Add(nextCam);
    }

    public void TriggerFreeCamQueue()
    {
        if (_camQueue.Count <= 0) return;
        // The front entry stays queued until ActivateFreeCam removes it after its shot, so calling
        // this again mid-shot would show the same entry again.
        _freeCams[_freeCamIndex].Follow = _camQueue[0].Follow;
        UIManager.Instance.SetMoneyIndicatorVisibility(false);
        UIManager.Instance.ShowIndicators(false);
        StartCoroutine(ActivateFreeCam(_camQueue[0]));
    }

    private IEnumerator ActivateFreeCam(DirectCamera cam)
    {
        _controlLocked = true;
        _mainCam.enabled = false;
        _freeCams[_freeCamIndex].enabled = true;
        yield return new WaitForSeconds(OPEN_CAM_DELAY);

        // Entries that carry UnlockCameraDirect are recorded here and skip the appear animation at
        // the end of the shot; other entries make their Follow's UnlockZoneAnimControl appear
        // instead.
        if (_camQueue[0].GetComponent<UnlockCameraDirect>())
        {
            _nextUnlocks.Add(_camQueue[0].GetComponent<UnlockCameraDirect>());
        }

        // When audioEmitter is set, treatment audio at the entry's AudioIndex plays only across
        // the shot's interval.
        if (cam.audioEmitter)
        {
            AudioManager.Instance.PlayTreatmentSFX(_camQueue[0].AudioIndex);
        }
        yield return new WaitForSeconds(OPEN_CAM_INTERVAL);

        if (cam.audioEmitter)
        {
            AudioManager.Instance.StopTreatmentAudio();
        }

        if (!_camQueue[0].GetComponent<UnlockCameraDirect>())
        {
            if (_camQueue[0].Follow.GetComponent<UnlockZoneAnimControl>())
            {
                _camQueue[0].Follow.GetComponent<UnlockZoneAnimControl>().Appear();
            }
        }

        _freeCams[_freeCamIndex].enabled = false;
        if(_freeCamIndex < _freeCams.Length - 1) _freeCamIndex++;
        
        // Removing the front entry lets the next TriggerFreeCamQueue call take the following one;
        // the count check prevents RemoveAt on an empty list.
        if(_camQueue.Count > 0) _camQueue.RemoveAt(0);
        // The flag stays true after the shot until another sequence or an AddFreeCamQueue call on
        // an empty queue clears it.
        _isFreeCamActive = true;
        _mainCam.enabled = true;
        yield return new WaitForSeconds(1.5f * GameStatus.TweenFactor);
        UIManager.Instance.SetMoneyIndicatorVisibility(true);
        UIManager.Instance.ShowIndicators(true);
        _controlLocked = false;
    }

    /// <summary>
    /// The zone camera takes over from the main camera while the player works between zones.
    /// </summary>
    public void ChangeCameraBetweenZone()
    {
        _mainCam.enabled = false;
        _zoneCam.enabled = true;
    }

    /// <summary>
    /// Undoes ChangeCameraBetweenZone.
    /// </summary>
    public void ResetCameraPriority()
    {
        _zoneCam.enabled = false;
        _mainCam.enabled = true;
    }

    public void PlayerUnlockResetPos(Action resetPos)
    {
        StartCoroutine(MainCamReset(resetPos));
    }

    private IEnumerator MainCamReset(Action resetPos)
    {
        // Shows the current free camera and plays money clip 6, so resetPos runs half a second in
        // while the main camera is off; one second later the UI and main camera return.
        _isFreeCamActive = true;
        _mainCam.enabled = false;
        _freeCams[_freeCamIndex].enabled = true;
        AudioManager.Instance.PlayMoneySFX(6);

        yield return new WaitForSeconds(0.5f);
        resetPos();

        yield return new WaitForSeconds(1f);
        UIManager.Instance.SetMoneyIndicatorVisibility(true);
        UIManager.Instance.ShowIndicators(true);
        _mainCam.enabled = true;
        _isFreeCamActive = false;
    }
}
