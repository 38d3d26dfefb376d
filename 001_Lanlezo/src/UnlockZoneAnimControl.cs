/*
 * Spawns a copy of an unlock zone under this object, timed by the sibling UnlockCameraDirect's
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class UnlockZoneAnimControl : MonoBehaviour
{
    [SerializeField] private GameObject _unlockZone;
    private float _delay;
    private UnlockCameraDirect _unlockCameraDirect;
    private UnlockCheck _unlockCheck;

    private void Awake()
    {
        _unlockCameraDirect = GetComponent<UnlockCameraDirect>();
        _unlockCheck = GetComponent<UnlockCheck>();
    }

    private void Start()
    {
        // A fully unlocked area hides its unlock zone; otherwise the camera delay is kept.
        if (_unlockCheck.IsFullUnlocked)
        {
            _unlockZone.SetActive(false);
        }
        else
        {
            _delay = _unlockCameraDirect.Delay;
        }
    }

    public void Appear()
    {
        Instantiate(_unlockZone, transform.position, Quaternion.Euler(0, 0, 0), transform)?.SetActive(true);
        StartCoroutine(TurnOnAnimator());
    }

    private IEnumerator TurnOnAnimator()
    {
        // Waits delay plus one second, e.g. 1.5 s for 0.5.
        yield return DOVirtual.DelayedCall(_delay + 1, () => { });
    }
}
