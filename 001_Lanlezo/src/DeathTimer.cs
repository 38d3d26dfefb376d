using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class DeathTimer : MonoBehaviour
{
    [SerializeField] Canvas _canvas;
    /// <summary>
    /// Fill is remaining time divided by this, e.g. 5 s left shows 0.25.
    /// </summary>
    float MAX_TIMER = 20;
    float _timer = 20;
    [SerializeField] Image _timerFill;
    public event Action OnDeath;
    bool _timerActive;

    public float TimeLeft => _timer;
    private BedER _bed;

    void OnEnable()
    {
        _timer = MAX_TIMER;
        _timerFill.fillAmount = 1;
    }


    void Update()
    {
        if (_timerActive)
        {
            ProcessTimer();
        }
    }

    public void ActivateTimer()
    {
        _timerActive = true;
    }

    public void DeathInit(BedER bed)
    {
        _bed = bed;
    }

    /// <summary>
    /// The timer shows above the bed it counts for.
    /// </summary>
    public void ObjectInit(Transform bed)
    {
        transform.position = bed.position + Vector3.up * 2f;
    }

    /// <summary>
    /// Runs the timer again from a new time left out of a new full time.
    /// </summary>
    public void SetDeathTimerToPower(float timeLeft, float maxTime)
    {
        _timer = timeLeft;
        MAX_TIMER = maxTime;
    }

    public void DeactivateTimer()
    {

        _timerActive = false;
    }

    private void ProcessTimer()
    {
        _timer -= Time.deltaTime;

        // OnDeath fires every frame while the timer is active and at or below zero, until it is
        // deactivated.
        if (_timer <= 0)
        {
            OnDeath?.Invoke();
        }

        // A negative timer is harmless here because Image clamps fillAmount to 0..1.
        _timerFill.fillAmount = _timer / MAX_TIMER;
    }
}
