using System.Collections;
using System.Collections.Generic;

using Agate.MoreMountains.NiceVibrations;
using DG.Tweening;
using DoozyUI;
using Firebase.Analytics;
using Obvious.Soap;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;

public class PharmacyZone : GaugeZone
{
    IEnumerator Start()
    {
        // Only waits a single frame, then finishes without setting anything up.
        yield return null;
    }
}
