using System;
using UnityEngine;

/// <summary>
/// A button that shows the camera an unlock zone; its contribution counts towards the star level.
/// </summary>
public class DirectCamUnlockZoneButton : MonoBehaviour
{
    public static event Action Contribution;
}
