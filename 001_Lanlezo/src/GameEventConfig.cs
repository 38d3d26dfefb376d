using UnityEngine;

/// <summary>
/// How the player is posed at a bed: its usual scale and turn, and its scale while treating there.
/// </summary>
public static class GameEventConfig
{
    public static readonly Vector3 DefaultPlayerScale = Vector3.one;
    public static readonly Quaternion DefaultPlayerRotation = Quaternion.identity;
    public static readonly Vector3 BedProcessScale = Vector3.one;

    // The ER bed's gauge: from this stage its patient is treated enough to be taken to a ward
    // bed; at or below the nurse stage a nurse treats her; decor plays under the threshold.
    public const int ERBedZoneStage = 1;
    public const int BedERNurseActiveStage = 0;
    public const float NurseSurgeryDecorThreshold = 1f;
}
