using Lanlezo.LaunchOps.Ads;
using UnityEngine;

/// <summary>
/// Has no members; it adds no behaviour but can still be found with GetComponent.
/// </summary>
public class ChairUnlock : MonoBehaviour
{
}
