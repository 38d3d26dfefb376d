using UnityEngine;
using Lanlezo.LaunchOps.Ads;

/// <summary>
/// Has no members; it adds no behaviour but can still be found with GetComponent.
/// </summary>
public class AttachBed : MonoBehaviour
{
}
