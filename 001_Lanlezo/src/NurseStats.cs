using UnityEngine;

/// <summary>
/// A nurse's walking speed and how many items she carries, by kind.
/// </summary>
public class NurseStats : MonoBehaviour
{
    [SerializeField] private float[] _speeds = { 3f };
    [SerializeField] private int[] _capacities = { 4 };

    public float Speed(SpeedType type) => _speeds[(int)type];

    public int Capacity(CapacityType type) => _capacities[(int)type];
}
