using UnityEngine;

/// <summary>
/// A piece of equipment: each use wears it a little.
/// </summary>
public class EquipmentData : ScriptableObject
{
    public float Wear;

    public void Interact(float wear)
    {
        Wear += wear;
    }
}
