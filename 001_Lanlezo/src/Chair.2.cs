using UnityEngine;
using Unity.Mathematics;
using DG.Tweening;
using Lanlezo.LaunchOps.Ads;
using Lanlezo.Statics;

/// <summary>
/// Has no members; it adds no behaviour but can still be found with GetComponent.
/// </summary>
public class Chair : MonoBehaviour
{
}
