using UnityEngine;

/// <summary>
/// How the player is posed at a bed: its usual scale and turn, and its scale while treating there.
/// </summary>
public static class GameEventConfig
{
    public static readonly Vector3 DefaultPlayerScale = Vector3.one;
    public static readonly Quaternion DefaultPlayerRotation = Quaternion.identity;
    public static readonly Vector3 BedProcessScale = Vector3.one;
}
