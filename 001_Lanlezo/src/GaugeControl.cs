using System;
using UnityEngine;

/// <summary>
/// The gauge a zone fills: its value rises at its speed up to its max, and it shows while enabled.
/// </summary>
[Serializable]
public class GaugeControl
{
    public float GaugeValue;
    public float GaugeIncreaseSpeed = 1f;
    public float GaugeMaxValue = 1f;
    [SerializeField] private GameObject _gauge;

    /// <summary>
    /// Shows the gauge, over the target if one is given, from zero if asked.
    /// </summary>
    public void EnableGauge(Transform target, bool reset)
    {
        if (target != null)
            _gauge.transform.position = target.position;
        if (reset)
            GaugeValue = 0;
        _gauge.SetActive(true);
    }

    public void DisableGauge()
    {
        _gauge.SetActive(false);
    }
}
